/*
 * Three WinForms user controls whose visuals are resource images laid out in code.
 * CustomProgressBar shows progress by stretching a foreground image across a fraction of a
 * background bar's width. AgreeOrIngore shows a friend-request prompt with two image buttons and
 * raises ClickSend with the chosen action. DanXuanKuang is an 18x18 image check box driven by a
 * six-state mouse state machine. The progress and title setters move their work onto the UI thread
 * with Invoke when called from another thread, and the Load and Paint handlers override the
 * designer positions.
 */
using System;
using System.Drawing;

namespace solnotra.CustomControl{
    /// <summary>
    /// Two stacked picture boxes. The background box sets the full length and height, and the
    /// foreground box is resized to the current fraction of it.
    /// </summary>
    public class CustomProgressBar : System.Windows.Forms.UserControl{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBoxtotal;
        private System.Windows.Forms.PictureBox pictureBoxactual;

        public CustomProgressBar(){
            InitializeComponent();
            // pictureBoxtotal is added to Controls first, so it sits on top of the z-order.
            // Bringing the fill to the front keeps it visible over the frame.
            pictureBoxactual.BringToFront();
        }

        /// <summary>
        /// Runs on Load, after InitializeComponent. It shrinks the control to the background bar
        /// (250x4 from the designer) and stacks both boxes at the origin. The fill starts at zero
        /// width, so nothing shows until the first SetProgressValue.
        /// </summary>
        private void UserControl2_Load(object sender, System.EventArgs e)
        {
            this.Size = new System.Drawing.Size(pictureBoxtotal.Width, pictureBoxtotal.Height);
            pictureBoxtotal.Location = new System.Drawing.Point(0, 0);
            pictureBoxtotal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            pictureBoxactual.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            pictureBoxactual.Location = new System.Drawing.Point(0, 0);
            pictureBoxactual.Size = new System.Drawing.Size(0, 4);
        }

        //设置当前进度
        public void SetProgressValue(double value){
            // value is a fraction of the bar width and is not clamped. For example, 0.5 with a
            // 250-pixel bar gives 125, and the cast truncates 0.999 to 249. The width is computed
            // on the calling thread, before any marshaling.
            int v = (int)(value * pictureBoxtotal.Width);
            // Invoke is synchronous, so a worker-thread caller blocks until the UI thread has
            // resized the fill.
            if (this.InvokeRequired){//如果调用控件的线程和创建创建控件的线程不是同一个则为True
                this.Invoke(new EventHandler(delegate{
                    // The fill takes its height from the background bar, so both strips stay the
                    // same height.
                    pictureBoxactual.Size = new System.Drawing.Size(v, pictureBoxtotal.Height);
                    pictureBoxactual.Invalidate();//刷新
                }));
            }else{
                pictureBoxactual.Size = new System.Drawing.Size(v, pictureBoxtotal.Height);
                pictureBoxactual.Invalidate();//刷新
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)){
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pictureBoxtotal = new System.Windows.Forms.PictureBox();
            pictureBoxactual = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxtotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxactual)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxtotal
            // 
            this.pictureBoxtotal.Image = solnotra.Properties.Resources.xia_zai_jin_du_tiao_di_kuang;
            this.pictureBoxtotal.Location = new System.Drawing.Point(64, 51);
            this.pictureBoxtotal.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxtotal.Name = "pictureBoxtotal";
            this.pictureBoxtotal.Size = new System.Drawing.Size(250, 4);
            this.pictureBoxtotal.TabIndex = 10;
            this.pictureBoxtotal.TabStop = false;
            // 
            // pictureBoxactual
            // 
            this.pictureBoxactual.Image = solnotra.Properties.Resources.xia_zai_jin_du_tiao;
            this.pictureBoxactual.Location = new System.Drawing.Point(64, 100);
            this.pictureBoxactual.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxactual.Name = "pictureBoxactual";
            this.pictureBoxactual.Size = new System.Drawing.Size(130, 4);
            this.pictureBoxactual.TabIndex = 9;
            this.pictureBoxactual.TabStop = false;
            // 
            // UserControl2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxtotal);
            this.Controls.Add(this.pictureBoxactual);
            this.Name = "UserControl2";
            this.Size = new System.Drawing.Size(377, 150);
            this.Load += new System.EventHandler(this.UserControl2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxtotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxactual)).EndInit();
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// A friend-request prompt: a divider line, a title naming the requester, and agree/ignore
    /// buttons, each made of a label docked inside a panel with a background image.
    /// </summary>
    public class AgreeOrIngore : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labeltitle;
        private System.Windows.Forms.Panel panelagree;
        private System.Windows.Forms.Panel panelingore;
        private System.Windows.Forms.Label labelagree;
        private System.Windows.Forms.Label labelingore;
        private System.Windows.Forms.PictureBox pictureBox1;
        public AgreeOrIngore(){
            InitializeComponent();
        }
        /// <summary>
        /// Both buttons pass false as the second argument of the event args, and differ only in the
        /// ClickMoreType they report.
        /// </summary>
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        public event AgreeOrIngore.ClickEventHandler ClickSend;
        /// <summary>
        /// Only this constructor sets the button text colors and the real title. The parameterless
        /// one keeps the designer's placeholder title.
        /// </summary>
        public AgreeOrIngore(string name) {
            InitializeComponent();
            this.labeltitle.Text = name + "想添加您为好友,是否同意？";
            this.labelagree.ForeColor = System.Drawing.Color.White;
            this.labelingore.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        /// <summary>
        /// Replaces the title text. It can be called from a non-UI thread because it marshals
        /// through Invoke first.
        /// </summary>
        public void Init(string name)
        {
            if (this.InvokeRequired){
                this.Invoke(new EventHandler(delegate
                {
                    this.labeltitle.Text = name + "想添加您为好友,是否同意？";
                }));
            }else{
                this.labeltitle.Text = name + "想添加您为好友,是否同意？";
            }
        }

        /// <summary>
        /// Lays out the children on every Paint, so any resize is re-centered. With the designer
        /// width of 351, agree X is (351-24-188)/2 = 69 and ignore X is 69+94+24 = 187. Both
        /// buttons sit at Y 48+18 = 66, with a 24-pixel gap between them.
        /// </summary>
        private void AgreeOrIngore_Paint(object sender, System.Windows.Forms.PaintEventArgs e){
            this.pictureBox1.Size = new System.Drawing.Size(this.Width, 1);
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.labeltitle.Size = new System.Drawing.Size(this.Width, 18);
            this.labeltitle.Location = new System.Drawing.Point(0, 24);
            this.panelagree.Size = new System.Drawing.Size(94, 30);
            this.panelingore.Size = new System.Drawing.Size(94, 30);
            this.panelagree.Location = new System.Drawing.Point((this.Width - 24 - this.panelagree.Width * 2) / 2, (48 + this.labeltitle.Height));
            this.panelingore.Location = new System.Drawing.Point(this.panelagree.Location.X + this.panelagree.Width + 24, this.panelagree.Location.Y);

        }

        /// <summary>
        /// Each button swaps its panel image among three states: _1 normal, _2 hover, _3 pressed.
        /// </summary>
        private void labelagree_MouseEnter(object sender, System.EventArgs e) {
            this.panelagree.BackgroundImage = Properties.Resources.fa_song_ti_jiao_2;
        }

        private void labelagree_MouseLeave(object sender, System.EventArgs e)
        {
            this.panelagree.BackgroundImage = Properties.Resources.fa_song_ti_jiao_1;
        }

        private void labelagree_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.panelagree.BackgroundImage = Properties.Resources.fa_song_ti_jiao_3;
        }

        /// <summary>
        /// Releasing the button restores the normal image and then reports AgreeAddFriend. With no
        /// subscribers, nothing is raised.
        /// </summary>
        private void labelagree_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.panelagree.BackgroundImage = Properties.Resources.fa_song_ti_jiao_1;
            if (ClickSend != null)
            {
                ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.AgreeAddFriend, false));
            }
        }

        private void labelingore_MouseEnter(object sender, System.EventArgs e)
        {
            this.panelingore.BackgroundImage = Properties.Resources.qu_xiao_2;
        }

        private void labelingore_MouseLeave(object sender, System.EventArgs e)
        {
            this.panelingore.BackgroundImage = Properties.Resources.qu_xiao_1;
        }

        private void labelingore_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.panelingore.BackgroundImage = Properties.Resources.qu_xiao_3;
        }

        /// <summary>
        /// Same as the agree button, but reports IngoreAddFriend.
        /// </summary>
        private void labelingore_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.panelingore.BackgroundImage = Properties.Resources.qu_xiao_1;
            if (ClickSend != null)
            {
                ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.IngoreAddFriend, false));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labeltitle = new System.Windows.Forms.Label();
            this.panelagree = new System.Windows.Forms.Panel();
            this.labelagree = new System.Windows.Forms.Label();
            this.panelingore = new System.Windows.Forms.Panel();
            this.labelingore = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelagree.SuspendLayout();
            this.panelingore.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // labeltitle
            // 
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 10.0F);
            this.labeltitle.Location = new System.Drawing.Point(46, 15);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(214, 18);
            this.labeltitle.TabIndex = 0;
            this.labeltitle.Text = "Bill想添加您为好友，是否同意？";
            this.labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelagree
            // 
            this.panelagree.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_1;
            this.panelagree.Controls.Add(this.labelagree);
            this.panelagree.Location = new System.Drawing.Point(50, 89);
            this.panelagree.Margin = new System.Windows.Forms.Padding(0);
            this.panelagree.Name = "panelagree";
            this.panelagree.Size = new System.Drawing.Size(94, 30);
            this.panelagree.TabIndex = 1;
            // 
            // labelagree
            // 
            this.labelagree.BackColor = System.Drawing.Color.Transparent;
            this.labelagree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelagree.Location = new System.Drawing.Point(0, 0);
            this.labelagree.Margin = new System.Windows.Forms.Padding(0);
            this.labelagree.Name = "labelagree";
            this.labelagree.Size = new System.Drawing.Size(94, 30);
            this.labelagree.TabIndex = 0;
            this.labelagree.Text = "同  意";
            this.labelagree.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelagree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelagree_MouseDown);
            this.labelagree.MouseEnter += new System.EventHandler(this.labelagree_MouseEnter);
            this.labelagree.MouseLeave += new System.EventHandler(this.labelagree_MouseLeave);
            this.labelagree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelagree_MouseUp);
            // 
            // panelingore
            // 
            this.panelingore.BackgroundImage = global::solnotra.Properties.Resources.qu_xiao_1;
            this.panelingore.Controls.Add(this.labelingore);
            this.panelingore.Location = new System.Drawing.Point(200, 89);
            this.panelingore.Margin = new System.Windows.Forms.Padding(0);
            this.panelingore.Name = "panelingore";
            this.panelingore.Size = new System.Drawing.Size(94, 30);
            this.panelingore.TabIndex = 1;
            // 
            // labelingore
            // 
            this.labelingore.BackColor = System.Drawing.Color.Transparent;
            this.labelingore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelingore.Location = new System.Drawing.Point(0, 0);
            this.labelingore.Margin = new System.Windows.Forms.Padding(0);
            this.labelingore.Name = "labelingore";
            this.labelingore.Size = new System.Drawing.Size(94, 30);
            this.labelingore.TabIndex = 0;
            this.labelingore.Text = "忽  略";
            this.labelingore.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelingore.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelingore_MouseDown);
            this.labelingore.MouseEnter += new System.EventHandler(this.labelingore_MouseEnter);
            this.labelingore.MouseLeave += new System.EventHandler(this.labelingore_MouseLeave);
            this.labelingore.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelingore_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::solnotra.Properties.Resources.fen_ge_xian_4;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(351, 2);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // AgreeOrIngore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panelingore);
            this.Controls.Add(this.panelagree);
            this.Controls.Add(this.labeltitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AgreeOrIngore";
            this.Size = new System.Drawing.Size(351, 143);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AgreeOrIngore_Paint);
            this.panelagree.ResumeLayout(false);
            this.panelingore.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// An image check box. Statuses 1 to 3 are the unselected states and 4 to 6 the selected ones;
    /// GetSelected depends on that split.
    /// </summary>
    public class DanXuanKuang : System.Windows.Forms.UserControl
    {
        private bool selected;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBoxauto;
        public Image ImageStatus1 = Properties.Resources.dan_xuan_kuang_1;
        public Image ImageStatus2 = Properties.Resources.dan_xuan_kuang_2;
        public Image ImageStatus3 = Properties.Resources.dan_xuan_kuang_3;
        public Image ImageStatus4 = Properties.Resources.dan_xuan_kuang_4;
        public Image ImageStatus5 = Properties.Resources.dan_xuan_kuang_5;
        public Image ImageStatus6 = Properties.Resources.dan_xuan_kuang_6;
        private int status = 1; //初始状态为1 . 2鼠标悬浮状态 3鼠标按下状态 4选中状态 5选中悬浮状态 6选中按下状态
        /// <summary>
        /// With no argument, the box starts selected (status 4).
        /// </summary>
        public DanXuanKuang(){
            InitializeComponent();
            this.pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_4;
            this.status = 4;
        }
        public DanXuanKuang(bool selected)
        {
            InitializeComponent();
            if (selected)
            {
                this.pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_4;
                this.status = 4;
            }
            else
            {
                this.pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_1;
                this.status = 1;
            }
        }

        /// <summary>
        /// Write-only. It resets to plain selected (4) or plain unselected (1) whatever the hover
        /// state. GetSelected reads status, not the selected field.
        /// </summary>
        public bool Selected
        {
            set
            {
                this.selected = value;
                if (value == true)
                {
                    this.pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_4;
                    this.status = 4;
                }
                else
                {
                    this.pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_1;
                    this.status = 1;
                }
            }
        }


        /// <summary>
        /// Hover maps 1 to 2 and 4 to 5. The new values fail the later test, so at most one branch
        /// applies.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, System.EventArgs e)
        {
            if (this.status == 1)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_2;
                this.status = 2;
            }
            if (this.status == 4)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_5;
                status = 5;
            }
        }

        /// <summary>
        /// Leaving maps 5 to 4 and both 2 and 3 to 1. Status 6 has no branch, so it is kept if the
        /// pointer leaves while the selected box is pressed.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, System.EventArgs e)
        {
            if (status == 5)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_4;
                status = 4;
            }
            if (status == 3)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_1;
                status = 1;
            }
            if (status == 2)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_1;
                status = 1;
            }
        }

        /// <summary>
        /// A press only registers from a hover state: 2 becomes 3 and 5 becomes 6.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (status == 2)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_3;
                status = 3;
            }
            if (status == 5)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_6;
                status = 6;
            }
        }

        /// <summary>
        /// Release toggles the selection. 3 becomes 5 (now selected, hovered) and 6 becomes 3. The
        /// order of the tests matters: checking 6 first would turn 6 into 3 and then into 5,
        /// undoing the toggle.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (status == 3)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_5;
                status = 5;
            }
            if (status == 6)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_3;
                status = 3;
            }
        }

        /// <summary>
        /// Selected means status 4 or above, whatever the hover or pressed state.
        /// </summary>
        public  bool GetSelected() {
            if(this.status < 4){
                return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBoxauto = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxauto)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxauto
            // 
            this.pictureBoxauto.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxauto.BackgroundImage = solnotra.Properties.Resources.dan_xuan_kuang_1;
            this.pictureBoxauto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxauto.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxauto.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxauto.Name = "pictureBoxauto";
            this.pictureBoxauto.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxauto.TabIndex = 0;
            this.pictureBoxauto.TabStop = false;
            this.pictureBoxauto.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBoxauto.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBoxauto.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBoxauto.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // DanXuanKuang
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxauto);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DanXuanKuang";
            this.Size = new System.Drawing.Size(18, 18);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxauto)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

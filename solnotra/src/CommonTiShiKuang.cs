/*
 * A confirmation dialog built on CCWin.SkinMain: it shows a question label above an OK and a
 * Cancel image button. Each constructor stores a DeleteType code and the ids that action needs.
 * Releasing the mouse on OK packs the code and ids into an About.ClickMoreItemEventArgs, raises
 * ClickSend, then closes with DialogResult.OK. Cancel only closes. The button and title positions
 * are recomputed on Load and on every Resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace solnotra
{
    public class CommonTiShiKuang : CCWin.SkinMain
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelcancel;
        private System.Windows.Forms.Label labelcancel;
        private System.Windows.Forms.Panel panelok;
        private System.Windows.Forms.Label labelok;
        private System.Windows.Forms.Label labeltitle;
        /// <summary>
        /// Picks which ids go into the event: 0 and 1 use companyid/robotid/isrobot, 2 and 3 use
        /// groupid only, 4 and 5 use groupid plus memid.
        /// </summary>
        /// <summary>
        /// 确认后要做的操作（DeleteType）
        /// </summary>
        public static class TishiType
        {
            public const int DeleteMessageRecord = 0;
            public const int DeleteFriend = 1;
            public const int EndGroup = 2;
            public const int ExitGroup = 3;
            public const int DeleteMemFromGroup = 4;
        }
        /// <summary>
        /// Selects which ids go into the OK event; it stays 0 unless a constructor sets it.
        /// </summary>
        private int DeleteType = 0;
        private bool isrobot = false;
        /// <summary>
        /// Copied into the event's IsQun for every DeleteType. Only the six-argument constructor
        /// sets it, so it stays false otherwise.
        /// </summary>
        bool isqun = false;
        string companyid = "";
        string robotid = "";
        string groupid = "";
        string memid = "";

        public CommonTiShiKuang()
        {
            InitializeComponent();
            SetUIFont();
        }

        private void SetUIFont()
        {
            // Scaling is turned off first so the designer's Font-based autoscale does not resize
            // the form once the 14-pixel fonts below replace the 10-point designer fonts.
            AutoScaleMode = AutoScaleMode.None;
            labelcancel.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            labeltitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            labelok.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));         
         }

        /// <summary>
        /// 来自关系链中的删除人员提示窗口
        /// </summary>
        public CommonTiShiKuang(string title,int DeleteType1, string companyid1, string robotid1, bool isrobot1,bool isqun1)
        {
            // Used for codes 0 and 1. groupid and memid keep their empty defaults here.
            InitializeComponent();
            SetUIFont();

            labeltitle.Text = title;
            // Each hex pair is parsed base 16: "99" is 153, which gives the gray RGB(153,153,153).
            // The cancel text below becomes RGB(30,201,213).
            labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            labelcancel.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

            Size = new System.Drawing.Size(500, 166);
            this.ShowInTaskbar = false;
            DeleteType = DeleteType1;

            companyid = companyid1;
            robotid = robotid1;
            isrobot = isrobot1;
            isqun = isqun1;
        }



        /// <summary>
        /// 来自关系链中的删除群成员提示窗口
        /// </summary>
        public CommonTiShiKuang(string title, int DeleteType1, string groupid1, string memid1)
        {
            // Used for codes 2 to 5. companyid and robotid stay empty, and isrobot and isqun stay
            // false.
            InitializeComponent();
            SetUIFont();

            labeltitle.Text = title;
            labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            labelcancel.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

            Size = new System.Drawing.Size(500, 166);
            this.ShowInTaskbar = false;
            DeleteType = DeleteType1;

            groupid = groupid1;
            memid = memid1;
        }

        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        /// <summary>
        /// Raised at most once per OK release and before the form closes, so handlers still see it
        /// open.
        /// </summary>
        public event ClickEventHandler ClickSend;

        private void CommonTiShiKuang_Load(object sender, EventArgs e)
        {
            // Example at the 166-pixel height with 30-pixel buttons: OK sits at y = 166-20-30 =
            // 116. Cancel goes to x = 144+94+24 = 262. A 114×20 title is centered at x =
            // (500-114)/2 = 193 and y = (166-60-30-20)/2+20 = 48.
            panelok.Location = new Point(144, Height - 20 - panelok.Height);
            panelcancel.Location = new Point(144 + panelok.Width + 24, panelok.Location.Y);
            labeltitle.Location = new Point((Int32)((Width - labeltitle.Width) / 2), (Int32)((Height - 60 - panelok.Height - labeltitle.Height) / 2) + 20);
        }

        /// <summary>
        /// 确定
        /// </summary>
        private void labelok_MouseEnter(object sender, EventArgs e)
        {
            // The panel and its docked label are wired to the same handlers, so hovering anywhere
            // on the button swaps the image. Image 1 is normal, 2 is hover and 3 is pressed.
            panelok.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_2;

        }

        private void labelok_MouseLeave(object sender, EventArgs e)
        {
            panelok.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_1;
        }

        private void labelok_MouseDown(object sender, MouseEventArgs e)
        {
            panelok.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_3;

        }

        private void labelok_MouseUp(object sender, MouseEventArgs e)
        {
            panelok.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_1;
            // With no subscriber, no event args are built, but the dialog still closes with OK.
            if (this.ClickSend != null)
            {
                // Stays null for any code other than 0 to 5, so no event is raised while the
                // dialog still reports OK.
                About.ClickMoreItemEventArgs a=null;
                if (this.DeleteType == 2 || this.DeleteType == 3)
                {
                    // Codes 2 and 3 send only groupid, with empty and false placeholders in the
                    // other slots.
                    a = new About.ClickMoreItemEventArgs(About.ClickMoreType.CloseCommonTiShiKuang, groupid, "", false, "", this.DeleteType);
                }
                else if (this.DeleteType == 0 || this.DeleteType == 1)
                {
                    a = new About.ClickMoreItemEventArgs(About.ClickMoreType.CloseCommonTiShiKuang, companyid, robotid, isrobot, "", this.DeleteType);
                }
                else if (this.DeleteType == 4)
                {
                    a = new About.ClickMoreItemEventArgs(About.ClickMoreType.CloseCommonTiShiKuang, groupid, "", false, "", this.DeleteType);
                    // memid is not a constructor argument of the event args, so it is set
                    // afterwards. Codes 4 and 5 build identical events.
                    a.memid = memid;
                }
                else if (this.DeleteType == 5)
                {
                    a = new About.ClickMoreItemEventArgs(About.ClickMoreType.CloseCommonTiShiKuang, groupid, "", false, "", this.DeleteType);
                    a.memid = memid;
                }

                if (a != null)
                {
                    a.IsQun = isqun;
                    this.ClickSend(this, a);
                }
            }
            // Set after the handlers run, so a caller using ShowDialog gets OK only after
            // ClickSend has finished.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void labelcancel_MouseEnter(object sender, EventArgs e)
        {
            panelcancel.BackgroundImage = global::solnotra.Properties.Resources.qu_xiao_2;
        }

        private void labelcancel_MouseLeave(object sender, EventArgs e)
        {
            panelcancel.BackgroundImage = global::solnotra.Properties.Resources.qu_xiao_1;
        }

        private void labelcancel_MouseDown(object sender, MouseEventArgs e)
        {
            panelcancel.BackgroundImage = global::solnotra.Properties.Resources.qu_xiao_3;
        }


        private void labelcancel_MouseUp(object sender, MouseEventArgs e)
        {
            panelcancel.BackgroundImage = global::solnotra.Properties.Resources.qu_xiao_1;
            // DialogResult is not set here, so a modal caller sees Cancel and ClickSend is never
            // raised.
            this.Close();
        }

        private void CommonTiShiKuang_Resize(object sender, EventArgs e)
        {
            // Same formulas as in Load, so the buttons stay 20 pixels above the bottom and the
            // title stays centered in the space above them at any size.
            panelok.Location = new Point(144, Height - 20 - panelok.Height);
            panelcancel.Location = new Point(144 + panelok.Width + 24, panelok.Location.Y);
            labeltitle.Location = new Point((Int32)((Width - labeltitle.Width) / 2), (Int32)((Height - 60 - panelok.Height - labeltitle.Height) / 2) + 20);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed resources held in components are released, and only when called with
            // disposing true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelcancel = new System.Windows.Forms.Panel();
            this.labelcancel = new System.Windows.Forms.Label();
            this.panelok = new System.Windows.Forms.Panel();
            this.labelok = new System.Windows.Forms.Label();
            this.labeltitle = new System.Windows.Forms.Label();
            this.panelcancel.SuspendLayout();
            this.panelok.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelcancel
            // 
            this.panelcancel.BackgroundImage = global::solnotra.Properties.Resources.qu_xiao_1;
            this.panelcancel.Controls.Add(this.labelcancel);
            this.panelcancel.Location = new System.Drawing.Point(233, 128);
            this.panelcancel.Margin = new System.Windows.Forms.Padding(0);
            this.panelcancel.Name = "panelcancel";
            this.panelcancel.Size = new System.Drawing.Size(94, 30);
            this.panelcancel.TabIndex = 42;
            this.panelcancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseDown);
            this.panelcancel.MouseEnter += new System.EventHandler(this.labelcancel_MouseEnter);
            this.panelcancel.MouseLeave += new System.EventHandler(this.labelcancel_MouseLeave);
            this.panelcancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseUp);
            // 
            // labelcancel
            // 
            this.labelcancel.BackColor = System.Drawing.Color.Transparent;
            this.labelcancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelcancel.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelcancel.Location = new System.Drawing.Point(0, 0);
            this.labelcancel.Margin = new System.Windows.Forms.Padding(0);
            this.labelcancel.Name = "labelcancel";
            this.labelcancel.Size = new System.Drawing.Size(94, 30);
            this.labelcancel.TabIndex = 0;
            this.labelcancel.Text = "取    消";
            this.labelcancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelcancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseDown);
            this.labelcancel.MouseEnter += new System.EventHandler(this.labelcancel_MouseEnter);
            this.labelcancel.MouseLeave += new System.EventHandler(this.labelcancel_MouseLeave);
            this.labelcancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseUp);
            // 
            // panelok
            // 
            this.panelok.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_1;
            this.panelok.Controls.Add(this.labelok);
            this.panelok.Location = new System.Drawing.Point(131, 127);
            this.panelok.Margin = new System.Windows.Forms.Padding(0);
            this.panelok.Name = "panelok";
            this.panelok.Size = new System.Drawing.Size(94, 30);
            this.panelok.TabIndex = 41;
            this.panelok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelok_MouseDown);
            this.panelok.MouseEnter += new System.EventHandler(this.labelok_MouseEnter);
            this.panelok.MouseLeave += new System.EventHandler(this.labelok_MouseLeave);
            this.panelok.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelok_MouseUp);
            // 
            // labelok
            // 
            this.labelok.BackColor = System.Drawing.Color.Transparent;
            this.labelok.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelok.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelok.ForeColor = System.Drawing.Color.White;
            this.labelok.Location = new System.Drawing.Point(0, 0);
            this.labelok.Margin = new System.Windows.Forms.Padding(0);
            this.labelok.Name = "labelok";
            this.labelok.Size = new System.Drawing.Size(94, 30);
            this.labelok.TabIndex = 0;
            this.labelok.Text = "确    定";
            this.labelok.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelok_MouseDown);
            this.labelok.MouseEnter += new System.EventHandler(this.labelok_MouseEnter);
            this.labelok.MouseLeave += new System.EventHandler(this.labelok_MouseLeave);
            this.labelok.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelok_MouseUp);
            // 
            // labeltitle
            // 
            this.labeltitle.AutoSize = true;
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltitle.Location = new System.Drawing.Point(135, 61);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(114, 20);
            this.labeltitle.TabIndex = 43;
            this.labeltitle.Text = "确定删除好友吗?";
            // 
            // CommonTiShiKuang
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(500, 166);
            this.Controls.Add(this.labeltitle);
            this.Controls.Add(this.panelcancel);
            this.Controls.Add(this.panelok);
            this.Name = "CommonTiShiKuang";
            this.Text = "CommonTiShiKuang";
            this.Load += new System.EventHandler(this.CommonTiShiKuang_Load);
            this.Resize += new System.EventHandler(this.CommonTiShiKuang_Resize);
            this.panelcancel.ResumeLayout(false);
            this.panelok.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}

namespace solnotra
{
    partial class GroupNoticeSlide
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labeltitle = new System.Windows.Forms.Label();
            this.pictureBoxnoresult = new System.Windows.Forms.PictureBox();
            this.labelnoresult = new System.Windows.Forms.Label();
            this.paneledit = new System.Windows.Forms.Panel();
            this.labeledit = new System.Windows.Forms.Label();
            this.panelsend = new System.Windows.Forms.Panel();
            this.labelsend = new System.Windows.Forms.Label();
            this.panelcancel = new System.Windows.Forms.Panel();
            this.labelcancel = new System.Windows.Forms.Label();
            this.groupNotice1 = new _ChatPanel.ChatSet.GroupNotice();
            this.textBox1 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnoresult)).BeginInit();
            this.paneledit.SuspendLayout();
            this.panelsend.SuspendLayout();
            this.panelcancel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::solnotra.Properties.Resources.guan_bi_4;
            this.pictureBox1.Location = new System.Drawing.Point(310, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(30, 30);
            this.pictureBox1.TabIndex = 52;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // labeltitle
            // 
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltitle.Location = new System.Drawing.Point(0, 0);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.labeltitle.Size = new System.Drawing.Size(150, 30);
            this.labeltitle.TabIndex = 51;
            this.labeltitle.Text = "群公告";
            this.labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBoxnoresult
            // 
            this.pictureBoxnoresult.Image = global::solnotra.Properties.Resources.zan_wu_jie_guo_wu_zi;
            this.pictureBoxnoresult.Location = new System.Drawing.Point(150, 228);
            this.pictureBoxnoresult.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxnoresult.Name = "pictureBoxnoresult";
            this.pictureBoxnoresult.Size = new System.Drawing.Size(88, 88);
            this.pictureBoxnoresult.TabIndex = 54;
            this.pictureBoxnoresult.TabStop = false;
            // 
            // labelnoresult
            // 
            this.labelnoresult.AutoSize = true;
            this.labelnoresult.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelnoresult.Location = new System.Drawing.Point(157, 316);
            this.labelnoresult.Margin = new System.Windows.Forms.Padding(0);
            this.labelnoresult.Name = "labelnoresult";
            this.labelnoresult.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.labelnoresult.Size = new System.Drawing.Size(74, 20);
            this.labelnoresult.TabIndex = 53;
            this.labelnoresult.Text = "暂无公告";
            this.labelnoresult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // paneledit
            // 
            this.paneledit.BackColor = System.Drawing.Color.Transparent;
            this.paneledit.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
            this.paneledit.Controls.Add(this.labeledit);
            this.paneledit.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.paneledit.Location = new System.Drawing.Point(58, 398);
            this.paneledit.Margin = new System.Windows.Forms.Padding(0);
            this.paneledit.Name = "paneledit";
            this.paneledit.Size = new System.Drawing.Size(118, 30);
            this.paneledit.TabIndex = 55;
            // 
            // labeledit
            // 
            this.labeledit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labeledit.Location = new System.Drawing.Point(0, 0);
            this.labeledit.Margin = new System.Windows.Forms.Padding(0);
            this.labeledit.Name = "labeledit";
            this.labeledit.Size = new System.Drawing.Size(118, 30);
            this.labeledit.TabIndex = 0;
            this.labeledit.Text = "编辑公告";
            this.labeledit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labeledit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labeledit_MouseDown);
            this.labeledit.MouseEnter += new System.EventHandler(this.labeledit_MouseEnter);
            this.labeledit.MouseLeave += new System.EventHandler(this.labeledit_MouseLeave);
            this.labeledit.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labeledit_MouseUp);
            // 
            // panelsend
            // 
            this.panelsend.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_1;
            this.panelsend.Controls.Add(this.labelsend);
            this.panelsend.Location = new System.Drawing.Point(222, 398);
            this.panelsend.Margin = new System.Windows.Forms.Padding(0);
            this.panelsend.Name = "panelsend";
            this.panelsend.Size = new System.Drawing.Size(94, 30);
            this.panelsend.TabIndex = 55;
            // 
            // labelsend
            // 
            this.labelsend.BackColor = System.Drawing.Color.Transparent;
            this.labelsend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelsend.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelsend.ForeColor = System.Drawing.Color.White;
            this.labelsend.Location = new System.Drawing.Point(0, 0);
            this.labelsend.Margin = new System.Windows.Forms.Padding(0);
            this.labelsend.Name = "labelsend";
            this.labelsend.Size = new System.Drawing.Size(94, 30);
            this.labelsend.TabIndex = 0;
            this.labelsend.Text = "发    布";
            this.labelsend.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelsend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelsend_MouseDown);
            this.labelsend.MouseEnter += new System.EventHandler(this.labelsend_MouseEnter);
            this.labelsend.MouseLeave += new System.EventHandler(this.labelsend_MouseLeave);
            this.labelsend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelsend_MouseUp);
            // 
            // panelcancel
            // 
            this.panelcancel.BackgroundImage = global::solnotra.Properties.Resources.qu_xiao_1;
            this.panelcancel.Controls.Add(this.labelcancel);
            this.panelcancel.Location = new System.Drawing.Point(222, 460);
            this.panelcancel.Margin = new System.Windows.Forms.Padding(0);
            this.panelcancel.Name = "panelcancel";
            this.panelcancel.Size = new System.Drawing.Size(94, 30);
            this.panelcancel.TabIndex = 55;
            // 
            // labelcancel
            // 
            this.labelcancel.BackColor = System.Drawing.Color.Transparent;
            this.labelcancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelcancel.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelcancel.ForeColor = System.Drawing.Color.Black;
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
            // groupNotice1
            // 
            this.groupNotice1.BackColor = System.Drawing.Color.White;
            this.groupNotice1.Location = new System.Drawing.Point(23, 141);
            this.groupNotice1.Name = "groupNotice1";
            this.groupNotice1.NoticeText = "";
            this.groupNotice1.ScrollBackColor = System.Drawing.Color.Empty;
            this.groupNotice1.ScrollSliderDefaultColor = System.Drawing.Color.Empty;
            this.groupNotice1.ScrollSliderDownColor = System.Drawing.Color.Empty;
            this.groupNotice1.ScrollSliderInColor = System.Drawing.Color.Gray;
            this.groupNotice1.Size = new System.Drawing.Size(281, 55);
            this.groupNotice1.TabIndex = 56;
            this.groupNotice1.Text = "groupNotice1";
            this.groupNotice1.Title = "";
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBox1.Location = new System.Drawing.Point(62, 56);
            this.textBox1.Margin = new System.Windows.Forms.Padding(0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(149, 79);
            this.textBox1.TabIndex = 57;
            // 
            // GroupNoticeSlide
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(360, 564);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.groupNotice1);
            this.Controls.Add(this.panelcancel);
            this.Controls.Add(this.panelsend);
            this.Controls.Add(this.paneledit);
            this.Controls.Add(this.pictureBoxnoresult);
            this.Controls.Add(this.labelnoresult);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labeltitle);
            this.Name = "GroupNoticeSlide";
            this.Text = "GroupNotice";
            this.Load += new System.EventHandler(this.Form18_Load);
            this.Resize += new System.EventHandler(this.GroupDetailRight_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnoresult)).EndInit();
            this.paneledit.ResumeLayout(false);
            this.panelsend.ResumeLayout(false);
            this.panelcancel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labeltitle;
        private System.Windows.Forms.PictureBox pictureBoxnoresult;
        private System.Windows.Forms.Label labelnoresult;
        private System.Windows.Forms.Panel paneledit;
        private System.Windows.Forms.Label labeledit;
        private System.Windows.Forms.Panel panelsend;
        private System.Windows.Forms.Label labelsend;
        private System.Windows.Forms.Panel panelcancel;
        private System.Windows.Forms.Label labelcancel;
        private _ChatPanel.ChatSet.GroupNotice groupNotice1;
        private System.Windows.Forms.TextBox textBox1;
    }
}

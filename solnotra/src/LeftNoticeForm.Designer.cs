namespace solnotra
{
    partial class LeftNoticeForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeftNoticeForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelnoresult = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSaveImg = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.newMessageNotice1 = new _ChatPanel.NewMessageNotice.NewMessageNotice();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox3);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 40);
            this.panel1.TabIndex = 0;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::solnotra.Properties.Resources.tongzhishuaxin;
            this.pictureBox3.Location = new System.Drawing.Point(302, 10);
            this.pictureBox3.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(20, 20);
            this.pictureBox3.TabIndex = 1;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseClick);
            this.pictureBox3.MouseEnter += new System.EventHandler(this.pictureBox3_MouseEnter);
            this.pictureBox3.MouseLeave += new System.EventHandler(this.pictureBox3_MouseLeave);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::solnotra.Properties.Resources.tongzhiyinbo;
            this.pictureBox2.Location = new System.Drawing.Point(45, 10);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(20, 20);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::solnotra.Properties.Resources.tongzhishengyinguan;
            this.pictureBox1.Location = new System.Drawing.Point(20, 10);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.Location = new System.Drawing.Point(323, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 40);
            this.label1.TabIndex = 0;
            this.label1.Text = "全部清除";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.label1_MouseClick);
            this.label1.MouseEnter += new System.EventHandler(this.label1_MouseEnter);
            this.label1.MouseLeave += new System.EventHandler(this.label1_MouseLeave);
            // 
            // labelnoresult
            // 
            this.labelnoresult.AutoSize = true;
            this.labelnoresult.Location = new System.Drawing.Point(149, 72);
            this.labelnoresult.Name = "labelnoresult";
            this.labelnoresult.Size = new System.Drawing.Size(77, 12);
            this.labelnoresult.TabIndex = 2;
            this.labelnoresult.Text = "暂无在线消息";
            this.labelnoresult.Visible = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCopy,
            this.ToolStripMenuItemSaveImg,
            this.ToolStripMenuItemOpen,
            this.ToolStripMenuItemOpenFolder});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 114);
            this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Closed);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // ToolStripMenuItemCopy
            // 
            this.ToolStripMenuItemCopy.Name = "ToolStripMenuItemCopy";
            this.ToolStripMenuItemCopy.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemCopy.Text = "复制";
            this.ToolStripMenuItemCopy.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemSaveImg
            // 
            this.ToolStripMenuItemSaveImg.Name = "ToolStripMenuItemSaveImg";
            this.ToolStripMenuItemSaveImg.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemSaveImg.Text = "图片另存为...";
            this.ToolStripMenuItemSaveImg.Click += new System.EventHandler(this.ToolStripMenuItemSaveImg_Click);
            // 
            // ToolStripMenuItemOpen
            // 
            this.ToolStripMenuItemOpen.Name = "ToolStripMenuItemOpen";
            this.ToolStripMenuItemOpen.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemOpen.Text = "打开";
            this.ToolStripMenuItemOpen.Click += new System.EventHandler(this.ToolStripMenuItemOpen_Click);
            // 
            // ToolStripMenuItemOpenFolder
            // 
            this.ToolStripMenuItemOpenFolder.Name = "ToolStripMenuItemOpenFolder";
            this.ToolStripMenuItemOpenFolder.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemOpenFolder.Text = "打开文件夹";
            this.ToolStripMenuItemOpenFolder.Click += new System.EventHandler(this.ToolStripMenuItemOpenFolder_Click);
            // 
            // newMessageNotice1
            // 
            this.newMessageNotice1.BackColor = System.Drawing.Color.White;
            this.newMessageNotice1.ContextMenuStrip = this.contextMenuStrip1;
            this.newMessageNotice1.EnterFocus = true;
            this.newMessageNotice1.ForeColor = System.Drawing.Color.DarkOrange;
            this.newMessageNotice1.ImageAgree1 = null;
            this.newMessageNotice1.ImageAgree2 = null;
            this.newMessageNotice1.ImageAlarm = null;
            this.newMessageNotice1.ImageDeny1 = null;
            this.newMessageNotice1.ImageDeny2 = null;
            this.newMessageNotice1.ImagePlay = null;
            this.newMessageNotice1.ImageQingChu = null;
            this.newMessageNotice1.ImageReply = null;
            this.newMessageNotice1.ImageSplit = null;
            this.newMessageNotice1.ImageTongZhi = null;
            this.newMessageNotice1.ImageWeiDuYuanDian = null;
            this.newMessageNotice1.ImageYuanChengZhuoMian = null;
            this.newMessageNotice1.LinkImage = null;
            this.newMessageNotice1.Location = new System.Drawing.Point(63, 104);
            this.newMessageNotice1.MaxMessageCout = 20;
            this.newMessageNotice1.Name = "newMessageNotice1";
            this.newMessageNotice1.ScrollBackColor = System.Drawing.Color.Empty;
            this.newMessageNotice1.ScrollSliderDefaultColor = System.Drawing.Color.Empty;
            this.newMessageNotice1.ScrollSliderDownColor = System.Drawing.Color.Empty;
            this.newMessageNotice1.ScrollSliderInColor = System.Drawing.Color.Gray;
            this.newMessageNotice1.Size = new System.Drawing.Size(150, 250);
            this.newMessageNotice1.TabIndex = 1;
            this.newMessageNotice1.Text = "newMessageNotice1";
            // 
            // LeftNoticeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(404, 565);
            this.Controls.Add(this.labelnoresult);
            this.Controls.Add(this.newMessageNotice1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LeftNoticeForm";
            this.Text = "LeftNoticeForm";
            this.Load += new System.EventHandler(this.LeftNoticeForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.LeftNoticeForm_Paint);
            this.Resize += new System.EventHandler(this.LeftNoticeForm_Resize);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private _ChatPanel.NewMessageNotice.NewMessageNotice newMessageNotice1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label labelnoresult;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSaveImg;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOpen;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOpenFolder;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
    }
}

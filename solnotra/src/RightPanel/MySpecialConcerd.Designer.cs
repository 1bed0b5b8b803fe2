namespace solnotra.RightPanel
{
    partial class MySpecialConcerd
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelsearch;
        private System.Windows.Forms.Panel panelsearchsub;
        private System.Windows.Forms.TextBox textBoxsearch;
        private System.Windows.Forms.PictureBox pictureBoxsearch;
        private _CUSTOM_CONTROLS.ChatListBox chatListBox1;
        private System.Windows.Forms.Label labelnoresult;
        private System.Windows.Forms.PictureBox pictureBoxnoresult;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.PictureBox pictureBoxfailed;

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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MySpecialConcerd));
            this.panelsearch = new System.Windows.Forms.Panel();
            this.panelsearchsub = new System.Windows.Forms.Panel();
            this.textBoxsearch = new System.Windows.Forms.TextBox();
            this.pictureBoxsearch = new System.Windows.Forms.PictureBox();
            this.chatListBox1 = new _CUSTOM_CONTROLS.ChatListBox();
            this.labelnoresult = new System.Windows.Forms.Label();
            this.pictureBoxnoresult = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pictureBoxfailed = new System.Windows.Forms.PictureBox();
            this.panelsearch.SuspendLayout();
            this.panelsearchsub.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnoresult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfailed)).BeginInit();
            this.SuspendLayout();
            // 
            // panelsearch
            // 
            this.panelsearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelsearch.Controls.Add(this.panelsearchsub);
            this.panelsearch.Location = new System.Drawing.Point(0, 0);
            this.panelsearch.Margin = new System.Windows.Forms.Padding(0);
            this.panelsearch.Name = "panelsearch";
            this.panelsearch.Size = new System.Drawing.Size(600, 36);
            this.panelsearch.TabIndex = 3;
            this.panelsearch.Resize += new System.EventHandler(this.panelsearch_Resize);
            // 
            // panelsearchsub
            // 
            this.panelsearchsub.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelsearchsub.BackColor = System.Drawing.Color.White;
            this.panelsearchsub.Controls.Add(this.textBoxsearch);
            this.panelsearchsub.Controls.Add(this.pictureBoxsearch);
            this.panelsearchsub.Location = new System.Drawing.Point(13, 6);
            this.panelsearchsub.Margin = new System.Windows.Forms.Padding(0);
            this.panelsearchsub.Name = "panelsearchsub";
            this.panelsearchsub.Size = new System.Drawing.Size(574, 24);
            this.panelsearchsub.TabIndex = 0;
            this.panelsearchsub.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxsearch_MouseClick);
            // 
            // textBoxsearch
            // 
            this.textBoxsearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxsearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxsearch.Location = new System.Drawing.Point(31, 2);
            this.textBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxsearch.Name = "textBoxsearch";
            this.textBoxsearch.Size = new System.Drawing.Size(543, 18);
            this.textBoxsearch.TabIndex = 2;
            this.textBoxsearch.Text = "搜索人员";
            this.textBoxsearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxsearch_MouseClick);
            this.textBoxsearch.TextChanged += new System.EventHandler(this.textBoxsearch_TextChanged);
            this.textBoxsearch.MouseEnter += new System.EventHandler(this.textBoxsearch_MouseEnter);
            this.textBoxsearch.MouseLeave += new System.EventHandler(this.textBoxsearch_MouseLeave);
            // 
            // pictureBoxsearch
            // 
            this.pictureBoxsearch.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxsearch.Image")));
            this.pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
            this.pictureBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsearch.Name = "pictureBoxsearch";
            this.pictureBoxsearch.Size = new System.Drawing.Size(13, 14);
            this.pictureBoxsearch.TabIndex = 1;
            this.pictureBoxsearch.TabStop = false;
            this.pictureBoxsearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxsearch_MouseClick);
            // 
            // chatListBox1
            // 
            this.chatListBox1.Add1 = null;
            this.chatListBox1.Add2 = null;
            this.chatListBox1.Add3 = null;
            this.chatListBox1.Agree1 = null;
            this.chatListBox1.Agree2 = null;
            this.chatListBox1.Agree3 = null;
            this.chatListBox1.BackColor = System.Drawing.Color.White;
            this.chatListBox1.ColorLetterFore = System.Drawing.Color.Gainsboro;
            this.chatListBox1.ColorLineetter = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.chatListBox1.DoNotConcerd = null;
            this.chatListBox1.EnablePressDown = true;
            this.chatListBox1.ForeColor = System.Drawing.Color.DarkOrange;
            this.chatListBox1.Guanzhu1 = null;
            this.chatListBox1.GuanZhu2 = null;
            this.chatListBox1.GuanZhu3 = null;
            this.chatListBox1.HaveAdded = null;
            this.chatListBox1.HaveConcerd = null;
            this.chatListBox1.HaveSended = null;
            this.chatListBox1.ImageChatTop = null;
            this.chatListBox1.ImageDepartment = null;
            this.chatListBox1.ImageNotDisturb = null;
            this.chatListBox1.ImageSpecial = null;
            this.chatListBox1.ItemColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.chatListBox1.ItemMouseDownColor = System.Drawing.Color.Empty;
            this.chatListBox1.ItemMouseOnColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(243)))), ((int)(((byte)(246)))));
            this.chatListBox1.ItemSelectColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(233)))), ((int)(((byte)(238)))));
            this.chatListBox1.LeaveEnabled = true;
            this.chatListBox1.Location = new System.Drawing.Point(0, 36);
            this.chatListBox1.Margin = new System.Windows.Forms.Padding(0);
            this.chatListBox1.Name = "chatListBox1";
            this.chatListBox1.ScrollBackColor = System.Drawing.Color.Empty;
            this.chatListBox1.ScrollChannelColor = System.Drawing.Color.White;
            this.chatListBox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.chatListBox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.chatListBox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.chatListBox1.Size = new System.Drawing.Size(600, 219);
            this.chatListBox1.SlectedStatus1 = null;
            this.chatListBox1.SlectedStatus2 = null;
            this.chatListBox1.SlectedStatus3 = null;
            this.chatListBox1.SlectedStatus4 = null;
            this.chatListBox1.SlectedStatus5 = null;
            this.chatListBox1.SlectedStatus6 = null;
            this.chatListBox1.TabIndex = 4;
            this.chatListBox1.Text = "chatListBox1";
            this.chatListBox1.MouseLeave += new System.EventHandler(this.chatListBox1_MouseLeave);
            // 
            // labelnoresult
            // 
            this.labelnoresult.AutoSize = true;
            this.labelnoresult.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelnoresult.Location = new System.Drawing.Point(193, 407);
            this.labelnoresult.Margin = new System.Windows.Forms.Padding(0);
            this.labelnoresult.Name = "labelnoresult";
            this.labelnoresult.Size = new System.Drawing.Size(149, 20);
            this.labelnoresult.TabIndex = 10;
            this.labelnoresult.Text = "暂无特别关注人员信息";
            // 
            // pictureBoxnoresult
            // 
            this.pictureBoxnoresult.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxnoresult.Image = global::solnotra.Properties.Resources.huo_qu_mo_kuai_shi_bai;
            this.pictureBoxnoresult.Location = new System.Drawing.Point(235, 281);
            this.pictureBoxnoresult.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxnoresult.Name = "pictureBoxnoresult";
            this.pictureBoxnoresult.Size = new System.Drawing.Size(88, 88);
            this.pictureBoxnoresult.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxnoresult.TabIndex = 9;
            this.pictureBoxnoresult.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(38, 38);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pictureBoxfailed
            // 
            this.pictureBoxfailed.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxfailed.Image = global::solnotra.Properties.Resources.huo_qu_lie_biao_shi_bai;
            this.pictureBoxfailed.Location = new System.Drawing.Point(81, 281);
            this.pictureBoxfailed.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxfailed.Name = "pictureBoxfailed";
            this.pictureBoxfailed.Size = new System.Drawing.Size(98, 110);
            this.pictureBoxfailed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxfailed.TabIndex = 9;
            this.pictureBoxfailed.TabStop = false;
            // 
            // MySpecialConcerd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelnoresult);
            this.Controls.Add(this.pictureBoxfailed);
            this.Controls.Add(this.pictureBoxnoresult);
            this.Controls.Add(this.chatListBox1);
            this.Controls.Add(this.panelsearch);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MySpecialConcerd";
            this.Size = new System.Drawing.Size(600, 542);
            this.Load += new System.EventHandler(this.SwitchMyCompany_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MySpecialConcerd_Paint);
            this.panelsearch.ResumeLayout(false);
            this.panelsearchsub.ResumeLayout(false);
            this.panelsearchsub.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnoresult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfailed)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}

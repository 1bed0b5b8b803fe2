namespace solnotra.RightPanel
{
    partial class ProductClassifySearch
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductClassifySearch));
            this.panelsearchsub = new System.Windows.Forms.Panel();
            this.textBoxsearch = new System.Windows.Forms.TextBox();
            this.pictureBoxsearch = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplit = new System.Windows.Forms.PictureBox();
            this.chatListBox1 = new _CUSTOM_CONTROLS.ChatListBox();
            this.Loading = new solnotra.CustomControl.LoadingCircle();
            this.companyCloudSearch1 = new _CustomChatPanel.CompanyCloudSearch();
            this.pathExpandControl1 = new _ChatPanel.PathExpand.PathExpandControl();
            this.pictureBoxnoresult = new System.Windows.Forms.PictureBox();
            this.pictureBoxfailed = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelsearchsub.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnoresult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfailed)).BeginInit();
            this.SuspendLayout();
            // 
            // panelsearchsub
            // 
            this.panelsearchsub.BackColor = System.Drawing.Color.White;
            this.panelsearchsub.Controls.Add(this.textBoxsearch);
            this.panelsearchsub.Controls.Add(this.pictureBoxsearch);
            this.panelsearchsub.Location = new System.Drawing.Point(354, 20);
            this.panelsearchsub.Margin = new System.Windows.Forms.Padding(0);
            this.panelsearchsub.Name = "panelsearchsub";
            this.panelsearchsub.Size = new System.Drawing.Size(204, 24);
            this.panelsearchsub.TabIndex = 0;
            this.panelsearchsub.MouseEnter += new System.EventHandler(this.textBoxsearch_MouseEnter);
            this.panelsearchsub.MouseLeave += new System.EventHandler(this.textBoxsearch_MouseLeave);
            this.panelsearchsub.Resize += new System.EventHandler(this.panelsearch_Resize);
            // 
            // textBoxsearch
            // 
            this.textBoxsearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxsearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxsearch.Location = new System.Drawing.Point(21, 2);
            this.textBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxsearch.Name = "textBoxsearch";
            this.textBoxsearch.Size = new System.Drawing.Size(115, 18);
            this.textBoxsearch.TabIndex = 2;
            this.textBoxsearch.Text = "搜索";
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
            // 
            // pictureBoxsplit
            // 
            this.pictureBoxsplit.Image = solnotra.Properties.Resources.biao_ti_lan_fen_ge_xian;
            this.pictureBoxsplit.Location = new System.Drawing.Point(25, 46);
            this.pictureBoxsplit.Name = "pictureBoxsplit";
            this.pictureBoxsplit.Size = new System.Drawing.Size(100, 50);
            this.pictureBoxsplit.TabIndex = 3;
            this.pictureBoxsplit.TabStop = false;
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
            this.chatListBox1.ColorLineetter = System.Drawing.Color.FromArgb(140, 140, 140);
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
            this.chatListBox1.ItemColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.chatListBox1.ItemMouseDownColor = System.Drawing.Color.Empty;
            this.chatListBox1.ItemMouseOnColor = System.Drawing.Color.FromArgb(206, 243, 246);
            this.chatListBox1.ItemSelectColor = System.Drawing.Color.FromArgb(165, 233, 238);
            this.chatListBox1.LeaveEnabled = true;
            this.chatListBox1.Location = new System.Drawing.Point(73, 353);
            this.chatListBox1.Name = "chatListBox1";
            this.chatListBox1.ScrollBackColor = System.Drawing.Color.Empty;
            this.chatListBox1.ScrollChannelColor = System.Drawing.Color.White;
            this.chatListBox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.chatListBox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(219, 219, 219);
            this.chatListBox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.chatListBox1.Size = new System.Drawing.Size(150, 155);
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
            // Loading
            // 
            this.Loading.Active = false;
            this.Loading.Color = System.Drawing.Color.DarkGray;
            this.Loading.InnerCircleRadius = 5;
            this.Loading.Location = new System.Drawing.Point(304, 401);
            this.Loading.Name = "Loading";
            this.Loading.NumberSpoke = 12;
            this.Loading.OuterCircleRadius = 11;
            this.Loading.RotationSpeed = 100;
            this.Loading.Size = new System.Drawing.Size(75, 23);
            this.Loading.SpokeThickness = 2;
            this.Loading.StylePreset = solnotra.CustomControl.LoadingCircle.StylePresets.MacOSX;
            this.Loading.TabIndex = 2;
            this.Loading.Text = "loadingCircle1";
            // 
            // companyCloudSearch1
            // 
            this.companyCloudSearch1.BackColor = System.Drawing.Color.White;
            this.companyCloudSearch1.ForeColor = System.Drawing.Color.DarkOrange;
            this.companyCloudSearch1.Location = new System.Drawing.Point(131, 65);
            this.companyCloudSearch1.Name = "companyCloudSearch1";
            this.companyCloudSearch1.ScrollBackColor = System.Drawing.Color.Empty;
            this.companyCloudSearch1.ScrollSliderDefaultColor = System.Drawing.Color.Empty;
            this.companyCloudSearch1.ScrollSliderDownColor = System.Drawing.Color.Empty;
            this.companyCloudSearch1.ScrollSliderInColor = System.Drawing.Color.Gray;
            this.companyCloudSearch1.Size = new System.Drawing.Size(450, 250);
            this.companyCloudSearch1.TabIndex = 1;
            this.companyCloudSearch1.Text = "companyCloudSearch1";
            // 
            // pathExpandControl1
            // 
            this.pathExpandControl1.Companyid = "";
            this.pathExpandControl1.DrawSplitLine = false;
            this.pathExpandControl1.FirstFlag = true;
            this.pathExpandControl1.ImageNext = null;
            this.pathExpandControl1.ListHeight = 22;
            this.pathExpandControl1.Location = new System.Drawing.Point(131, 20);
            this.pathExpandControl1.Margin = new System.Windows.Forms.Padding(0);
            this.pathExpandControl1.Name = "pathExpandControl1";
            this.pathExpandControl1.Size = new System.Drawing.Size(75, 23);
            this.pathExpandControl1.TabIndex = 0;
            this.pathExpandControl1.Text = "pathExpandControl1";
            this.pathExpandControl1.TopMargin = 13;
            // 
            // pictureBoxnoresult
            // 
            this.pictureBoxnoresult.Image = solnotra.Properties.Resources.zan_wu_jie_guo;
            this.pictureBoxnoresult.Location = new System.Drawing.Point(402, 352);
            this.pictureBoxnoresult.Name = "pictureBoxnoresult";
            this.pictureBoxnoresult.Size = new System.Drawing.Size(88, 110);
            this.pictureBoxnoresult.TabIndex = 5;
            this.pictureBoxnoresult.TabStop = false;
            // 
            // pictureBoxfailed
            // 
            this.pictureBoxfailed.Image = solnotra.Properties.Resources.huo_qu_lie_biao_shi_bai;
            this.pictureBoxfailed.Location = new System.Drawing.Point(455, 468);
            this.pictureBoxfailed.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxfailed.Name = "pictureBoxfailed";
            this.pictureBoxfailed.Size = new System.Drawing.Size(98, 110);
            this.pictureBoxfailed.TabIndex = 5;
            this.pictureBoxfailed.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(38, 38);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ProductClassifySearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxfailed);
            this.Controls.Add(this.pictureBoxnoresult);
            this.Controls.Add(this.chatListBox1);
            this.Controls.Add(this.pictureBoxsplit);
            this.Controls.Add(this.Loading);
            this.Controls.Add(this.panelsearchsub);
            this.Controls.Add(this.companyCloudSearch1);
            this.Controls.Add(this.pathExpandControl1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ProductClassifySearch";
            this.Size = new System.Drawing.Size(600, 542);
            this.Load += new System.EventHandler(this.ProductClassifySearch_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ProductClassifySearch_Paint);
            this.Resize += new System.EventHandler(this.ProductClassifySearch_Resize);
            this.panelsearchsub.ResumeLayout(false);
            this.panelsearchsub.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnoresult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfailed)).EndInit();
            this.ResumeLayout(false);

        }

        private _ChatPanel.PathExpand.PathExpandControl pathExpandControl1;
        private _CustomChatPanel.CompanyCloudSearch companyCloudSearch1;
        private System.Windows.Forms.Panel panelsearchsub;
        private System.Windows.Forms.TextBox textBoxsearch;
        private System.Windows.Forms.PictureBox pictureBoxsearch;
        private solnotra.CustomControl.LoadingCircle Loading;
        private System.Windows.Forms.PictureBox pictureBoxsplit;
        private _CUSTOM_CONTROLS.ChatListBox chatListBox1;
        private System.Windows.Forms.PictureBox pictureBoxnoresult;
        private System.Windows.Forms.PictureBox pictureBoxfailed;
        private System.Windows.Forms.ImageList imageList1;
    }
}

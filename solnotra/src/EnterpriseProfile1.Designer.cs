namespace solnotra
{
    partial class EnterpriseProfile1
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelid = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.pictureBoxspliturl = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplitzuoji = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplitphone = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplitaddress = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplitdetail = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplitrenzheng = new System.Windows.Forms.PictureBox();
            this.labeldetail1 = new System.Windows.Forms.Label();
            this.labelzuoji1 = new System.Windows.Forms.Label();
            this.labelphone1 = new System.Windows.Forms.Label();
            this.labelzuoji = new System.Windows.Forms.Label();
            this.labelphone = new System.Windows.Forms.Label();
            this.labeldetail = new System.Windows.Forms.Label();
            this.labelrenzheng = new System.Windows.Forms.Label();
            this.labeladdress1 = new System.Windows.Forms.Label();
            this.pictureBoxrenzheng = new System.Windows.Forms.PictureBox();
            this.labeladdress = new System.Windows.Forms.Label();
            this.richRextBox1 = new _ChatPanel.RichTextBoxEX.RichRextBox();
            this.buttonenterapply = new solnotra.CustomControl.ButtonEx();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.labelurl1 = new System.Windows.Forms.Label();
            this.labelurl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxspliturl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitzuoji)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitphone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitaddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitdetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitrenzheng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxrenzheng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // labelid
            // 
            this.labelid.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelid.Location = new System.Drawing.Point(151, 124);
            this.labelid.Margin = new System.Windows.Forms.Padding(0);
            this.labelid.Name = "labelid";
            this.labelid.Size = new System.Drawing.Size(308, 18);
            this.labelid.TabIndex = 1;
            this.labelid.Text = "900025247";
            this.labelid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::solnotra.Properties.Resources.qi_ye_icon_big;
            this.pictureBox1.Location = new System.Drawing.Point(274, 36);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(52, 52);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBox1.Location = new System.Drawing.Point(151, 102);
            this.textBox1.Margin = new System.Windows.Forms.Padding(0);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(308, 18);
            this.textBox1.TabIndex = 41;
            this.textBox1.Text = "百度(中国有限公司)";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // pictureBoxspliturl
            // 
            this.pictureBoxspliturl.Image = global::solnotra.Properties.Resources.fen_ge_xian;
            this.pictureBoxspliturl.Location = new System.Drawing.Point(55, 373);
            this.pictureBoxspliturl.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxspliturl.Name = "pictureBoxspliturl";
            this.pictureBoxspliturl.Size = new System.Drawing.Size(494, 1);
            this.pictureBoxspliturl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxspliturl.TabIndex = 62;
            this.pictureBoxspliturl.TabStop = false;
            // 
            // pictureBoxsplitzuoji
            // 
            this.pictureBoxsplitzuoji.Image = global::solnotra.Properties.Resources.fen_ge_xian;
            this.pictureBoxsplitzuoji.Location = new System.Drawing.Point(55, 340);
            this.pictureBoxsplitzuoji.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsplitzuoji.Name = "pictureBoxsplitzuoji";
            this.pictureBoxsplitzuoji.Size = new System.Drawing.Size(494, 1);
            this.pictureBoxsplitzuoji.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxsplitzuoji.TabIndex = 57;
            this.pictureBoxsplitzuoji.TabStop = false;
            // 
            // pictureBoxsplitphone
            // 
            this.pictureBoxsplitphone.Image = global::solnotra.Properties.Resources.fen_ge_xian;
            this.pictureBoxsplitphone.Location = new System.Drawing.Point(55, 296);
            this.pictureBoxsplitphone.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsplitphone.Name = "pictureBoxsplitphone";
            this.pictureBoxsplitphone.Size = new System.Drawing.Size(494, 1);
            this.pictureBoxsplitphone.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxsplitphone.TabIndex = 56;
            this.pictureBoxsplitphone.TabStop = false;
            // 
            // pictureBoxsplitaddress
            // 
            this.pictureBoxsplitaddress.Image = global::solnotra.Properties.Resources.fen_ge_xian;
            this.pictureBoxsplitaddress.Location = new System.Drawing.Point(55, 255);
            this.pictureBoxsplitaddress.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsplitaddress.Name = "pictureBoxsplitaddress";
            this.pictureBoxsplitaddress.Size = new System.Drawing.Size(494, 1);
            this.pictureBoxsplitaddress.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxsplitaddress.TabIndex = 55;
            this.pictureBoxsplitaddress.TabStop = false;
            // 
            // pictureBoxsplitdetail
            // 
            this.pictureBoxsplitdetail.Image = global::solnotra.Properties.Resources.fen_ge_xian;
            this.pictureBoxsplitdetail.Location = new System.Drawing.Point(55, 200);
            this.pictureBoxsplitdetail.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsplitdetail.Name = "pictureBoxsplitdetail";
            this.pictureBoxsplitdetail.Size = new System.Drawing.Size(494, 1);
            this.pictureBoxsplitdetail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxsplitdetail.TabIndex = 54;
            this.pictureBoxsplitdetail.TabStop = false;
            // 
            // pictureBoxsplitrenzheng
            // 
            this.pictureBoxsplitrenzheng.Image = global::solnotra.Properties.Resources.fen_ge_xian;
            this.pictureBoxsplitrenzheng.Location = new System.Drawing.Point(55, 157);
            this.pictureBoxsplitrenzheng.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsplitrenzheng.Name = "pictureBoxsplitrenzheng";
            this.pictureBoxsplitrenzheng.Size = new System.Drawing.Size(494, 1);
            this.pictureBoxsplitrenzheng.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxsplitrenzheng.TabIndex = 53;
            this.pictureBoxsplitrenzheng.TabStop = false;
            // 
            // labeldetail1
            // 
            this.labeldetail1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeldetail1.Location = new System.Drawing.Point(55, 218);
            this.labeldetail1.Margin = new System.Windows.Forms.Padding(0);
            this.labeldetail1.Name = "labeldetail1";
            this.labeldetail1.Size = new System.Drawing.Size(80, 22);
            this.labeldetail1.TabIndex = 45;
            this.labeldetail1.Text = "单位详情";
            this.labeldetail1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelzuoji1
            // 
            this.labelzuoji1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelzuoji1.Location = new System.Drawing.Point(51, 353);
            this.labelzuoji1.Margin = new System.Windows.Forms.Padding(0);
            this.labelzuoji1.Name = "labelzuoji1";
            this.labelzuoji1.Size = new System.Drawing.Size(80, 22);
            this.labelzuoji1.TabIndex = 47;
            this.labelzuoji1.Text = "座机";
            this.labelzuoji1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelphone1
            // 
            this.labelphone1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelphone1.Location = new System.Drawing.Point(55, 312);
            this.labelphone1.Margin = new System.Windows.Forms.Padding(0);
            this.labelphone1.Name = "labelphone1";
            this.labelphone1.Size = new System.Drawing.Size(80, 22);
            this.labelphone1.TabIndex = 46;
            this.labelphone1.Text = "联系方式";
            this.labelphone1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelzuoji
            // 
            this.labelzuoji.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelzuoji.Location = new System.Drawing.Point(176, 341);
            this.labelzuoji.Margin = new System.Windows.Forms.Padding(0);
            this.labelzuoji.Name = "labelzuoji";
            this.labelzuoji.Size = new System.Drawing.Size(326, 22);
            this.labelzuoji.TabIndex = 52;
            this.labelzuoji.Text = "www.baidu.com";
            this.labelzuoji.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelphone
            // 
            this.labelphone.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelphone.Location = new System.Drawing.Point(176, 312);
            this.labelphone.Margin = new System.Windows.Forms.Padding(0);
            this.labelphone.Name = "labelphone";
            this.labelphone.Size = new System.Drawing.Size(326, 22);
            this.labelphone.TabIndex = 51;
            this.labelphone.Text = "13000000000";
            this.labelphone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labeldetail
            // 
            this.labeldetail.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeldetail.Location = new System.Drawing.Point(221, 223);
            this.labeldetail.Margin = new System.Windows.Forms.Padding(0);
            this.labeldetail.Name = "labeldetail";
            this.labeldetail.Size = new System.Drawing.Size(326, 22);
            this.labeldetail.TabIndex = 50;
            this.labeldetail.Text = "北京市海淀区上地十街10号(百度大厦)";
            this.labeldetail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelrenzheng
            // 
            this.labelrenzheng.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelrenzheng.ForeColor = System.Drawing.Color.Black;
            this.labelrenzheng.Location = new System.Drawing.Point(67, 171);
            this.labelrenzheng.Margin = new System.Windows.Forms.Padding(0);
            this.labelrenzheng.Name = "labelrenzheng";
            this.labelrenzheng.Size = new System.Drawing.Size(80, 22);
            this.labelrenzheng.TabIndex = 49;
            this.labelrenzheng.Text = "认证";
            this.labelrenzheng.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labeladdress1
            // 
            this.labeladdress1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeladdress1.Location = new System.Drawing.Point(55, 272);
            this.labeladdress1.Margin = new System.Windows.Forms.Padding(0);
            this.labeladdress1.Name = "labeladdress1";
            this.labeladdress1.Size = new System.Drawing.Size(80, 22);
            this.labeladdress1.TabIndex = 48;
            this.labeladdress1.Text = "单位地址";
            this.labeladdress1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBoxrenzheng
            // 
            this.pictureBoxrenzheng.Image = global::solnotra.Properties.Resources.yi_reng_zheng_icon;
            this.pictureBoxrenzheng.Location = new System.Drawing.Point(257, 171);
            this.pictureBoxrenzheng.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxrenzheng.Name = "pictureBoxrenzheng";
            this.pictureBoxrenzheng.Size = new System.Drawing.Size(71, 22);
            this.pictureBoxrenzheng.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxrenzheng.TabIndex = 44;
            this.pictureBoxrenzheng.TabStop = false;
            // 
            // labeladdress
            // 
            this.labeladdress.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeladdress.Location = new System.Drawing.Point(221, 272);
            this.labeladdress.Margin = new System.Windows.Forms.Padding(0);
            this.labeladdress.Name = "labeladdress";
            this.labeladdress.Size = new System.Drawing.Size(326, 22);
            this.labeladdress.TabIndex = 50;
            this.labeladdress.Text = "北京市海淀区上地十街10号(百度大厦)";
            this.labeladdress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // richRextBox1
            // 
            this.richRextBox1.BackColor = System.Drawing.Color.White;
            this.richRextBox1.ForeColor = System.Drawing.Color.DarkOrange;
            this.richRextBox1.Location = new System.Drawing.Point(189, 218);
            this.richRextBox1.Margin = new System.Windows.Forms.Padding(0);
            this.richRextBox1.MessageContent = "";
            this.richRextBox1.Name = "richRextBox1";
            this.richRextBox1.PanelName = "";
            this.richRextBox1.ScrollBackColor = System.Drawing.Color.Empty;
            this.richRextBox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.richRextBox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.richRextBox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.richRextBox1.Size = new System.Drawing.Size(70, 27);
            this.richRextBox1.TabIndex = 61;
            this.richRextBox1.Text = "richRextBox1";
            // 
            // buttonenterapply
            // 
            this.buttonenterapply.BaseColor = System.Drawing.Color.DarkTurquoise;
            this.buttonenterapply.Content = "进入企业应用";
            this.buttonenterapply.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.buttonenterapply.ForeColor = System.Drawing.Color.White;
            this.buttonenterapply.Location = new System.Drawing.Point(184, 432);
            this.buttonenterapply.Margin = new System.Windows.Forms.Padding(0);
            this.buttonenterapply.Name = "buttonenterapply";
            this.buttonenterapply.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.buttonenterapply.Size = new System.Drawing.Size(118, 30);
            this.buttonenterapply.TabIndex = 43;
            this.buttonenterapply.Text = "进入企业应用";
            this.buttonenterapply.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonenterapply_MouseDown);
            this.buttonenterapply.MouseEnter += new System.EventHandler(this.buttonenterapply_MouseEnter);
            this.buttonenterapply.MouseLeave += new System.EventHandler(this.buttonenterapply_MouseLeave);
            this.buttonenterapply.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonenterapply_MouseUp);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::solnotra.Properties.Resources.fen_ge_xian;
            this.pictureBox2.Location = new System.Drawing.Point(53, 409);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(494, 1);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 62;
            this.pictureBox2.TabStop = false;
            // 
            // labelurl1
            // 
            this.labelurl1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelurl1.Location = new System.Drawing.Point(51, 388);
            this.labelurl1.Margin = new System.Windows.Forms.Padding(0);
            this.labelurl1.Name = "labelurl1";
            this.labelurl1.Size = new System.Drawing.Size(80, 22);
            this.labelurl1.TabIndex = 47;
            this.labelurl1.Text = "网址";
            this.labelurl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelurl
            // 
            this.labelurl.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelurl.Location = new System.Drawing.Point(185, 387);
            this.labelurl.Margin = new System.Windows.Forms.Padding(0);
            this.labelurl.Name = "labelurl";
            this.labelurl.Size = new System.Drawing.Size(326, 22);
            this.labelurl.TabIndex = 52;
            this.labelurl.Text = "www.baidu.com";
            this.labelurl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // EnterpriseProfile1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBoxspliturl);
            this.Controls.Add(this.richRextBox1);
            this.Controls.Add(this.pictureBoxsplitzuoji);
            this.Controls.Add(this.pictureBoxsplitphone);
            this.Controls.Add(this.pictureBoxsplitaddress);
            this.Controls.Add(this.pictureBoxsplitdetail);
            this.Controls.Add(this.pictureBoxsplitrenzheng);
            this.Controls.Add(this.labeldetail1);
            this.Controls.Add(this.labelurl1);
            this.Controls.Add(this.labelzuoji1);
            this.Controls.Add(this.labelphone1);
            this.Controls.Add(this.labelurl);
            this.Controls.Add(this.labelzuoji);
            this.Controls.Add(this.labelphone);
            this.Controls.Add(this.labeladdress);
            this.Controls.Add(this.labeldetail);
            this.Controls.Add(this.labelrenzheng);
            this.Controls.Add(this.labeladdress1);
            this.Controls.Add(this.pictureBoxrenzheng);
            this.Controls.Add(this.buttonenterapply);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.labelid);
            this.Controls.Add(this.pictureBox1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "EnterpriseProfile1";
            this.Size = new System.Drawing.Size(600, 542);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.EnterpriseProfile1_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxspliturl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitzuoji)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitphone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitaddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitdetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitrenzheng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxrenzheng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelid;
        private System.Windows.Forms.TextBox textBox1;
        private solnotra.CustomControl.ButtonEx buttonenterapply;
        private System.Windows.Forms.PictureBox pictureBoxspliturl;
        private _ChatPanel.RichTextBoxEX.RichRextBox richRextBox1;
        private System.Windows.Forms.PictureBox pictureBoxsplitzuoji;
        private System.Windows.Forms.PictureBox pictureBoxsplitphone;
        private System.Windows.Forms.PictureBox pictureBoxsplitaddress;
        private System.Windows.Forms.PictureBox pictureBoxsplitdetail;
        private System.Windows.Forms.PictureBox pictureBoxsplitrenzheng;
        private System.Windows.Forms.Label labeldetail1;
        private System.Windows.Forms.Label labelzuoji1;
        private System.Windows.Forms.Label labelphone1;
        private System.Windows.Forms.Label labelzuoji;
        private System.Windows.Forms.Label labelphone;
        private System.Windows.Forms.Label labeldetail;
        private System.Windows.Forms.Label labelrenzheng;
        private System.Windows.Forms.Label labeladdress1;
        private System.Windows.Forms.PictureBox pictureBoxrenzheng;
        private System.Windows.Forms.Label labeladdress;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label labelurl1;
        private System.Windows.Forms.Label labelurl;
    }
}

namespace solnotra
{
    partial class ScanForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanForm));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.loadingCircle1 = new solnotra.CustomControl.LoadingCircle();
            this.pictureBoxsplit = new System.Windows.Forms.PictureBox();
            this.labelzhanghao = new System.Windows.Forms.Label();
            this.labelsaoma = new System.Windows.Forms.Label();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.labelrefresh = new System.Windows.Forms.Label();
            this.pictureBoxlogin = new System.Windows.Forms.PictureBox();
            this.pictureBoxrefresh = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.labelregister = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxrefresh)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.loadingCircle1);
            this.panel1.Location = new System.Drawing.Point(97, 108);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(178, 178);
            this.panel1.TabIndex = 31;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label2.Location = new System.Drawing.Point(12, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(149, 20);
            this.label2.TabIndex = 31;
            this.label2.Text = "请点击下方的刷新按钮";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.Location = new System.Drawing.Point(26, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(135, 20);
            this.label1.TabIndex = 31;
            this.label1.Text = "您的二维码已经失效";
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = false;
            this.loadingCircle1.BackColor = System.Drawing.Color.Transparent;
            this.loadingCircle1.Color = System.Drawing.Color.Maroon;
            this.loadingCircle1.ForeColor = System.Drawing.Color.Transparent;
            this.loadingCircle1.InnerCircleRadius = 5;
            this.loadingCircle1.Location = new System.Drawing.Point(66, 78);
            this.loadingCircle1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 12;
            this.loadingCircle1.OuterCircleRadius = 11;
            this.loadingCircle1.RotationSpeed = 100;
            this.loadingCircle1.Size = new System.Drawing.Size(30, 30);
            this.loadingCircle1.SpokeThickness = 2;
            this.loadingCircle1.StylePreset = solnotra.CustomControl.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle1.TabIndex = 30;
            this.loadingCircle1.Text = "loadingCircle1";
            // 
            // pictureBoxsplit
            // 
            this.pictureBoxsplit.Image = global::solnotra.Properties.Resources.qie_huan_tiao_zuo;
            this.pictureBoxsplit.Location = new System.Drawing.Point(0, 70);
            this.pictureBoxsplit.Name = "pictureBoxsplit";
            this.pictureBoxsplit.Size = new System.Drawing.Size(372, 4);
            this.pictureBoxsplit.TabIndex = 29;
            this.pictureBoxsplit.TabStop = false;
            // 
            // labelzhanghao
            // 
            this.labelzhanghao.AutoSize = true;
            this.labelzhanghao.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labelzhanghao.Location = new System.Drawing.Point(242, 44);
            this.labelzhanghao.Margin = new System.Windows.Forms.Padding(0);
            this.labelzhanghao.Name = "labelzhanghao";
            this.labelzhanghao.Size = new System.Drawing.Size(74, 21);
            this.labelzhanghao.TabIndex = 0;
            this.labelzhanghao.Text = "账号登录";
            this.labelzhanghao.MouseClick += new System.Windows.Forms.MouseEventHandler(this.zhanghao_MouseClick);
            this.labelzhanghao.MouseEnter += new System.EventHandler(this.zhanghao_MouseEnter);
            this.labelzhanghao.MouseLeave += new System.EventHandler(this.zhanghao_MouseLeave);
            // 
            // labelsaoma
            // 
            this.labelsaoma.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelsaoma.AutoSize = true;
            this.labelsaoma.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labelsaoma.Location = new System.Drawing.Point(56, 44);
            this.labelsaoma.Margin = new System.Windows.Forms.Padding(100, 0, 100, 0);
            this.labelsaoma.Name = "labelsaoma";
            this.labelsaoma.Size = new System.Drawing.Size(74, 21);
            this.labelsaoma.TabIndex = 0;
            this.labelsaoma.Text = "扫码登录";
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Image = global::solnotra.Properties.Resources.guan_bi_4;
            this.pictureBoxClose.Location = new System.Drawing.Point(336, 0);
            this.pictureBoxClose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxClose.TabIndex = 20;
            this.pictureBoxClose.TabStop = false;
            this.pictureBoxClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxClose_MouseClick);
            this.pictureBoxClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxClose_MouseDown);
            this.pictureBoxClose.MouseEnter += new System.EventHandler(this.pictureBoxClose_MouseEnter);
            this.pictureBoxClose.MouseLeave += new System.EventHandler(this.pictureBoxClose_MouseLeave);
            // 
            // labelrefresh
            // 
            this.labelrefresh.AutoSize = true;
            this.labelrefresh.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelrefresh.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelrefresh.Location = new System.Drawing.Point(292, 300);
            this.labelrefresh.Margin = new System.Windows.Forms.Padding(0);
            this.labelrefresh.Name = "labelrefresh";
            this.labelrefresh.Size = new System.Drawing.Size(37, 20);
            this.labelrefresh.TabIndex = 2;
            this.labelrefresh.Text = "刷新";
            this.labelrefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseDown);
            this.labelrefresh.MouseEnter += new System.EventHandler(this.pictureBoxrefresh_MouseEnter);
            this.labelrefresh.MouseLeave += new System.EventHandler(this.pictureBoxrefresh_MouseLeave);
            this.labelrefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseUp);
            // 
            // pictureBoxlogin
            // 
            this.pictureBoxlogin.Image = global::solnotra.Properties.Resources.san_ge_dian;
            this.pictureBoxlogin.Location = new System.Drawing.Point(294, 201);
            this.pictureBoxlogin.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxlogin.Name = "pictureBoxlogin";
            this.pictureBoxlogin.Size = new System.Drawing.Size(60, 16);
            this.pictureBoxlogin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxlogin.TabIndex = 2;
            this.pictureBoxlogin.TabStop = false;
            // 
            // pictureBoxrefresh
            // 
            this.pictureBoxrefresh.Image = global::solnotra.Properties.Resources.shua_xin_1;
            this.pictureBoxrefresh.Location = new System.Drawing.Point(279, 304);
            this.pictureBoxrefresh.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxrefresh.Name = "pictureBoxrefresh";
            this.pictureBoxrefresh.Size = new System.Drawing.Size(14, 14);
            this.pictureBoxrefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxrefresh.TabIndex = 1;
            this.pictureBoxrefresh.TabStop = false;
            this.pictureBoxrefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseDown);
            this.pictureBoxrefresh.MouseEnter += new System.EventHandler(this.pictureBoxrefresh_MouseEnter);
            this.pictureBoxrefresh.MouseLeave += new System.EventHandler(this.pictureBoxrefresh_MouseLeave);
            this.pictureBoxrefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseUp);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label5.Location = new System.Drawing.Point(44, 300);
            this.label5.Margin = new System.Windows.Forms.Padding(0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(219, 20);
            this.label5.TabIndex = 0;
            this.label5.Text = "请使用电子人App扫描二维码登录";
            // 
            // labelregister
            // 
            this.labelregister.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelregister.Location = new System.Drawing.Point(141, 333);
            this.labelregister.Margin = new System.Windows.Forms.Padding(0);
            this.labelregister.Name = "labelregister";
            this.labelregister.Size = new System.Drawing.Size(90, 18);
            this.labelregister.TabIndex = 17;
            this.labelregister.Text = "新用户注册";
            this.labelregister.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelregister.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelregister_MouseClick);
            this.labelregister.MouseEnter += new System.EventHandler(this.labelregister_MouseEnter);
            this.labelregister.MouseLeave += new System.EventHandler(this.labelregister_MouseLeave);
            // 
            // ScanForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(372, 373);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBoxsplit);
            this.Controls.Add(this.labelzhanghao);
            this.Controls.Add(this.labelsaoma);
            this.Controls.Add(this.pictureBoxClose);
            this.Controls.Add(this.labelrefresh);
            this.Controls.Add(this.pictureBoxlogin);
            this.Controls.Add(this.pictureBoxrefresh);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelregister);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ScanForm";
            this.Text = "电子人";
            this.Load += new System.EventHandler(this.ScanForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxrefresh)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelregister;
        private System.Windows.Forms.Label labelzhanghao;
        private System.Windows.Forms.Label labelsaoma;
        private System.Windows.Forms.PictureBox pictureBoxlogin;
        private System.Windows.Forms.Label labelrefresh;
        private System.Windows.Forms.PictureBox pictureBoxrefresh;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.PictureBox pictureBoxsplit;
        private solnotra.CustomControl.LoadingCircle loadingCircle1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}

namespace solnotra.RightPanel
{
    partial class QuickEntry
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
            this.label1 = new System.Windows.Forms.Label();
            this.labelguanliyuan = new System.Windows.Forms.Label();
            this.labelrefresh = new System.Windows.Forms.Label();
            this.labelnomodule = new System.Windows.Forms.Label();
            this.pictureBoxrefresh = new System.Windows.Forms.PictureBox();
            this.pictureBoxnomodule = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplitheng = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.quickEntryControl1 = new _ChatPanel.QuickEntryControl();
            this.pictureBoxfailed = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxrefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnomodule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitheng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfailed)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.Location = new System.Drawing.Point(235, 8);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 50);
            this.label1.TabIndex = 1;
            this.label1.Text = "示例(中国)有限公司";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelguanliyuan
            // 
            this.labelguanliyuan.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelguanliyuan.Location = new System.Drawing.Point(533, 16);
            this.labelguanliyuan.Margin = new System.Windows.Forms.Padding(0);
            this.labelguanliyuan.Name = "labelguanliyuan";
            this.labelguanliyuan.Size = new System.Drawing.Size(44, 17);
            this.labelguanliyuan.TabIndex = 3;
            this.labelguanliyuan.Text = "管理员";
            this.labelguanliyuan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelguanliyuan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.labelguanliyuan.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.labelguanliyuan.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.labelguanliyuan.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // labelrefresh
            // 
            this.labelrefresh.AutoSize = true;
            this.labelrefresh.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelrefresh.ForeColor = System.Drawing.Color.Black;
            this.labelrefresh.Location = new System.Drawing.Point(30, 18);
            this.labelrefresh.Margin = new System.Windows.Forms.Padding(0);
            this.labelrefresh.Name = "labelrefresh";
            this.labelrefresh.Size = new System.Drawing.Size(32, 17);
            this.labelrefresh.TabIndex = 7;
            this.labelrefresh.Text = "刷新";
            this.labelrefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseDown);
            this.labelrefresh.MouseEnter += new System.EventHandler(this.pictureBoxrefresh_MouseEnter);
            this.labelrefresh.MouseLeave += new System.EventHandler(this.pictureBoxrefresh_MouseLeave);
            this.labelrefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseUp);
            // 
            // labelnomodule
            // 
            this.labelnomodule.AutoSize = true;
            this.labelnomodule.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelnomodule.Location = new System.Drawing.Point(138, 350);
            this.labelnomodule.Margin = new System.Windows.Forms.Padding(0);
            this.labelnomodule.Name = "labelnomodule";
            this.labelnomodule.Size = new System.Drawing.Size(233, 20);
            this.labelnomodule.TabIndex = 8;
            this.labelnomodule.Text = "无可见应用，请联系企业管理员授权";
            // 
            // pictureBoxrefresh
            // 
            this.pictureBoxrefresh.Image = solnotra.Properties.Resources.ying_yong_shua_xin_11;
            this.pictureBoxrefresh.Location = new System.Drawing.Point(16, 19);
            this.pictureBoxrefresh.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxrefresh.Name = "pictureBoxrefresh";
            this.pictureBoxrefresh.Size = new System.Drawing.Size(14, 14);
            this.pictureBoxrefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxrefresh.TabIndex = 6;
            this.pictureBoxrefresh.TabStop = false;
            this.pictureBoxrefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseDown);
            this.pictureBoxrefresh.MouseEnter += new System.EventHandler(this.pictureBoxrefresh_MouseEnter);
            this.pictureBoxrefresh.MouseLeave += new System.EventHandler(this.pictureBoxrefresh_MouseLeave);
            this.pictureBoxrefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseUp);
            // 
            // pictureBoxnomodule
            // 
            this.pictureBoxnomodule.Image = solnotra.Properties.Resources.huo_qu_mo_kuai_shi_bai;
            this.pictureBoxnomodule.Location = new System.Drawing.Point(180, 224);
            this.pictureBoxnomodule.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxnomodule.Name = "pictureBoxnomodule";
            this.pictureBoxnomodule.Size = new System.Drawing.Size(88, 88);
            this.pictureBoxnomodule.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxnomodule.TabIndex = 5;
            this.pictureBoxnomodule.TabStop = false;
            // 
            // pictureBoxsplitheng
            // 
            this.pictureBoxsplitheng.Image = solnotra.Properties.Resources.biao_ti_lan_fen_ge_xian;
            this.pictureBoxsplitheng.Location = new System.Drawing.Point(15, 61);
            this.pictureBoxsplitheng.Name = "pictureBoxsplitheng";
            this.pictureBoxsplitheng.Size = new System.Drawing.Size(515, 25);
            this.pictureBoxsplitheng.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxsplitheng.TabIndex = 4;
            this.pictureBoxsplitheng.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = solnotra.Properties.Resources.guan_li_yuan_1;
            this.pictureBox1.Location = new System.Drawing.Point(505, 11);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(25, 25);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(52, 52);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // quickEntryControl1
            // 
            this.quickEntryControl1.Location = new System.Drawing.Point(352, 170);
            this.quickEntryControl1.Name = "quickEntryControl1";
            this.quickEntryControl1.ScrollSliderDefaultColor = System.Drawing.Color.Empty;
            this.quickEntryControl1.ScrollSliderDownColor = System.Drawing.Color.Empty;
            this.quickEntryControl1.ScrollSliderInColor = System.Drawing.Color.Gray;
            this.quickEntryControl1.Size = new System.Drawing.Size(157, 125);
            this.quickEntryControl1.TabIndex = 9;
            this.quickEntryControl1.Text = "quickEntryControl1";
            // 
            // pictureBoxfailed
            // 
            this.pictureBoxfailed.Image = solnotra.Properties.Resources.zan_wu_ke_jian_mo_kuai;
            this.pictureBoxfailed.Location = new System.Drawing.Point(411, 350);
            this.pictureBoxfailed.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxfailed.Name = "pictureBoxfailed";
            this.pictureBoxfailed.Size = new System.Drawing.Size(88, 88);
            this.pictureBoxfailed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxfailed.TabIndex = 5;
            this.pictureBoxfailed.TabStop = false;
            // 
            // QuickEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.quickEntryControl1);
            this.Controls.Add(this.labelnomodule);
            this.Controls.Add(this.labelrefresh);
            this.Controls.Add(this.pictureBoxrefresh);
            this.Controls.Add(this.pictureBoxfailed);
            this.Controls.Add(this.pictureBoxnomodule);
            this.Controls.Add(this.pictureBoxsplitheng);
            this.Controls.Add(this.labelguanliyuan);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "QuickEntry1";
            this.Size = new System.Drawing.Size(600, 542);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.QuickEntry3_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxrefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnomodule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitheng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfailed)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelguanliyuan;
        private System.Windows.Forms.PictureBox pictureBoxsplitheng;
        private System.Windows.Forms.PictureBox pictureBoxnomodule;
        private System.Windows.Forms.Label labelrefresh;
        private System.Windows.Forms.PictureBox pictureBoxrefresh;
        private System.Windows.Forms.Label labelnomodule;
        private System.Windows.Forms.ImageList imageList1;
        private _ChatPanel.QuickEntryControl quickEntryControl1;
        private System.Windows.Forms.PictureBox pictureBoxfailed;
    }
}

namespace solnotra
{
    partial class RawImageShow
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timShowTools = new System.Windows.Forms.Timer(this.components);
            this.pictureBoxsave = new System.Windows.Forms.PictureBox();
            this.pictureBoxrotate = new System.Windows.Forms.PictureBox();
            this.pictureBoxsmall = new System.Windows.Forms.PictureBox();
            this.pictureBoxbig = new System.Windows.Forms.PictureBox();
            this.pictureBoxnext = new System.Windows.Forms.PictureBox();
            this.pictureBoxclose = new System.Windows.Forms.PictureBox();
            this.pictureBoxlast = new System.Windows.Forms.PictureBox();
            this.pictureBoxraw = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSaveImg = new System.Windows.Forms.ToolStripMenuItem();
            this.AddEmotionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxrotate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxbig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxraw)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timShowTools
            // 
            this.timShowTools.Interval = 5;
            this.timShowTools.Tick += new System.EventHandler(this.timShowTools_Tick);
            // 
            // pictureBoxsave
            // 
            this.pictureBoxsave.Image = global::solnotra.Properties.Resources.tu_pian_bao_chun_dao_dian_nao_1;
            this.pictureBoxsave.Location = new System.Drawing.Point(363, 366);
            this.pictureBoxsave.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsave.Name = "pictureBoxsave";
            this.pictureBoxsave.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxsave.TabIndex = 8;
            this.pictureBoxsave.TabStop = false;
            this.pictureBoxsave.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxsave_MouseDown);
            this.pictureBoxsave.MouseEnter += new System.EventHandler(this.pictureBoxsave_MouseEnter);
            this.pictureBoxsave.MouseLeave += new System.EventHandler(this.pictureBoxsave_MouseLeave);
            this.pictureBoxsave.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxsave_MouseUp);
            // 
            // pictureBoxrotate
            // 
            this.pictureBoxrotate.Image = global::solnotra.Properties.Resources.xuan_zhuan_1;
            this.pictureBoxrotate.Location = new System.Drawing.Point(319, 366);
            this.pictureBoxrotate.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxrotate.Name = "pictureBoxrotate";
            this.pictureBoxrotate.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxrotate.TabIndex = 9;
            this.pictureBoxrotate.TabStop = false;
            this.pictureBoxrotate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrotate_MouseDown);
            this.pictureBoxrotate.MouseEnter += new System.EventHandler(this.pictureBoxrotate_MouseEnter);
            this.pictureBoxrotate.MouseLeave += new System.EventHandler(this.pictureBoxrotate_MouseLeave);
            this.pictureBoxrotate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrotate_MouseUp);
            // 
            // pictureBoxsmall
            // 
            this.pictureBoxsmall.Image = global::solnotra.Properties.Resources.suo_xiao_1;
            this.pictureBoxsmall.Location = new System.Drawing.Point(275, 366);
            this.pictureBoxsmall.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsmall.Name = "pictureBoxsmall";
            this.pictureBoxsmall.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxsmall.TabIndex = 7;
            this.pictureBoxsmall.TabStop = false;
            this.pictureBoxsmall.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxsmall_MouseDown);
            this.pictureBoxsmall.MouseEnter += new System.EventHandler(this.pictureBoxsmall_MouseEnter);
            this.pictureBoxsmall.MouseLeave += new System.EventHandler(this.pictureBoxsmall_MouseLeave);
            this.pictureBoxsmall.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxsmall_MouseUp);
            // 
            // pictureBoxbig
            // 
            this.pictureBoxbig.Image = global::solnotra.Properties.Resources.fang_da_1;
            this.pictureBoxbig.Location = new System.Drawing.Point(231, 366);
            this.pictureBoxbig.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxbig.Name = "pictureBoxbig";
            this.pictureBoxbig.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxbig.TabIndex = 5;
            this.pictureBoxbig.TabStop = false;
            this.pictureBoxbig.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxbig_MouseDown);
            this.pictureBoxbig.MouseEnter += new System.EventHandler(this.pictureBoxbig_MouseEnter);
            this.pictureBoxbig.MouseLeave += new System.EventHandler(this.pictureBoxbig_MouseLeave);
            this.pictureBoxbig.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxbig_MouseUp);
            // 
            // pictureBoxnext
            // 
            this.pictureBoxnext.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxnext.Image = global::solnotra.Properties.Resources.tu_pian_xia_fan_ye_1;
            this.pictureBoxnext.Location = new System.Drawing.Point(502, 162);
            this.pictureBoxnext.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxnext.Name = "pictureBoxnext";
            this.pictureBoxnext.Size = new System.Drawing.Size(66, 44);
            this.pictureBoxnext.TabIndex = 6;
            this.pictureBoxnext.TabStop = false;
            this.pictureBoxnext.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxnext_MouseDown);
            this.pictureBoxnext.MouseEnter += new System.EventHandler(this.pictureBoxnext_MouseEnter);
            this.pictureBoxnext.MouseLeave += new System.EventHandler(this.pictureBoxnext_MouseLeave);
            this.pictureBoxnext.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxnext_MouseUp);
            // 
            // pictureBoxclose
            // 
            this.pictureBoxclose.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxclose.Image = global::solnotra.Properties.Resources.zhao_pian_guan_bi_1;
            this.pictureBoxclose.Location = new System.Drawing.Point(555, 9);
            this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxclose.Name = "pictureBoxclose";
            this.pictureBoxclose.Size = new System.Drawing.Size(36, 36);
            this.pictureBoxclose.TabIndex = 6;
            this.pictureBoxclose.TabStop = false;
            this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseDown);
            this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBoxclose_MouseEnter);
            this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBoxclose_MouseLeave);
            this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseUp);
            // 
            // pictureBoxlast
            // 
            this.pictureBoxlast.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxlast.Image = global::solnotra.Properties.Resources.tu_pian_shang_fan_ye_1;
            this.pictureBoxlast.Location = new System.Drawing.Point(34, 162);
            this.pictureBoxlast.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxlast.Name = "pictureBoxlast";
            this.pictureBoxlast.Size = new System.Drawing.Size(66, 44);
            this.pictureBoxlast.TabIndex = 6;
            this.pictureBoxlast.TabStop = false;
            this.pictureBoxlast.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxlast_MouseDown);
            this.pictureBoxlast.MouseEnter += new System.EventHandler(this.pictureBoxlast_MouseEnter);
            this.pictureBoxlast.MouseLeave += new System.EventHandler(this.pictureBoxlast_MouseLeave);
            this.pictureBoxlast.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxlast_MouseUp);
            // 
            // pictureBoxraw
            // 
            this.pictureBoxraw.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxraw.Image = global::solnotra.Properties.Resources.yuan_chi_chun_icon_1;
            this.pictureBoxraw.Location = new System.Drawing.Point(187, 366);
            this.pictureBoxraw.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxraw.Name = "pictureBoxraw";
            this.pictureBoxraw.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxraw.TabIndex = 6;
            this.pictureBoxraw.TabStop = false;
            this.pictureBoxraw.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxraw_MouseDown);
            this.pictureBoxraw.MouseEnter += new System.EventHandler(this.pictureBoxraw_MouseEnter);
            this.pictureBoxraw.MouseLeave += new System.EventHandler(this.pictureBoxraw_MouseLeave);
            this.pictureBoxraw.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxraw_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.ToolStripMenuItemSaveImg,
            this.AddEmotionToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(146, 70);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.copyToolStripMenuItem.Text = "复制";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemSaveImg
            // 
            this.ToolStripMenuItemSaveImg.Name = "ToolStripMenuItemSaveImg";
            this.ToolStripMenuItemSaveImg.Size = new System.Drawing.Size(145, 22);
            this.ToolStripMenuItemSaveImg.Text = "图片另存为...";
            this.ToolStripMenuItemSaveImg.Click += new System.EventHandler(this.ToolStripMenuItemSaveImg_Click);
            // 
            // AddEmotionToolStripMenuItem
            // 
            this.AddEmotionToolStripMenuItem.Name = "AddEmotionToolStripMenuItem";
            this.AddEmotionToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.AddEmotionToolStripMenuItem.Text = "添加到表情";
            this.AddEmotionToolStripMenuItem.Click += new System.EventHandler(this.AddEmotionToolStripMenuItem_Click);
            // 
            // RawImageShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.pictureBoxsave);
            this.Controls.Add(this.pictureBoxrotate);
            this.Controls.Add(this.pictureBoxsmall);
            this.Controls.Add(this.pictureBoxbig);
            this.Controls.Add(this.pictureBoxnext);
            this.Controls.Add(this.pictureBoxclose);
            this.Controls.Add(this.pictureBoxlast);
            this.Controls.Add(this.pictureBoxraw);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "RawImageShow";
            this.Opacity = 0.5D;
            this.Text = "RawImageShow";
            this.Load += new System.EventHandler(this.RawImageShow_Load);
            this.LocationChanged += new System.EventHandler(this.RawImageShow_LocationChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RawImageShow_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RawImageShow_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RawImageShow_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxrotate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxbig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxraw)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxsave;
        private System.Windows.Forms.PictureBox pictureBoxrotate;
        private System.Windows.Forms.PictureBox pictureBoxsmall;
        private System.Windows.Forms.PictureBox pictureBoxbig;
        private System.Windows.Forms.PictureBox pictureBoxraw;
        private System.Windows.Forms.PictureBox pictureBoxlast;
        private System.Windows.Forms.PictureBox pictureBoxnext;
        private System.Windows.Forms.PictureBox pictureBoxclose;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timShowTools;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSaveImg;
        private System.Windows.Forms.ToolStripMenuItem AddEmotionToolStripMenuItem;
    }
}

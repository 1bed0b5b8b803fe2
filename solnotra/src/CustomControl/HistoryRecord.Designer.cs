namespace solnotra.CustomControl
{
    partial class HistoryRecord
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxclose = new System.Windows.Forms.PictureBox();
            this.labeltitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBoxlast = new System.Windows.Forms.PictureBox();
            this.pictureBoxnext = new System.Windows.Forms.PictureBox();
            this.pictureBoxprevious = new System.Windows.Forms.PictureBox();
            this.pictureBoxfirst = new System.Windows.Forms.PictureBox();
            this.panelright = new System.Windows.Forms.Panel();
            this.histortMessage1 = new _ChatPanel.HistortMessage();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxprevious)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfirst)).BeginInit();
            this.panelright.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxclose
            // 
            this.pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_4;
            this.pictureBoxclose.Location = new System.Drawing.Point(312, 11);
            this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxclose.Name = "pictureBoxclose";
            this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxclose.TabIndex = 3;
            this.pictureBoxclose.TabStop = false;
            this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // labeltitle
            // 
            this.labeltitle.BackColor = System.Drawing.Color.Transparent;
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltitle.Location = new System.Drawing.Point(4, 7);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.labeltitle.Size = new System.Drawing.Size(150, 30);
            this.labeltitle.TabIndex = 2;
            this.labeltitle.Text = "历史记录";
            this.labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.pictureBoxlast);
            this.panel1.Controls.Add(this.pictureBoxnext);
            this.panel1.Controls.Add(this.pictureBoxprevious);
            this.panel1.Controls.Add(this.pictureBoxfirst);
            this.panel1.Location = new System.Drawing.Point(2, 502);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(353, 38);
            this.panel1.TabIndex = 5;
            // 
            // pictureBoxlast
            // 
            this.pictureBoxlast.Image = global::solnotra.Properties.Resources.liao_tian_ji_lu_mo_ye_1;
            this.pictureBoxlast.Location = new System.Drawing.Point(270, 3);
            this.pictureBoxlast.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxlast.Name = "pictureBoxlast";
            this.pictureBoxlast.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxlast.TabIndex = 0;
            this.pictureBoxlast.TabStop = false;
            // 
            // pictureBoxnext
            // 
            this.pictureBoxnext.Image = global::solnotra.Properties.Resources.liao_tian_ji_lu_xia_fan_ye_1;
            this.pictureBoxnext.Location = new System.Drawing.Point(183, 5);
            this.pictureBoxnext.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxnext.Name = "pictureBoxnext";
            this.pictureBoxnext.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxnext.TabIndex = 0;
            this.pictureBoxnext.TabStop = false;
            // 
            // pictureBoxprevious
            // 
            this.pictureBoxprevious.Image = global::solnotra.Properties.Resources.liao_tian_ji_lu_shang_fan_ye_1;
            this.pictureBoxprevious.Location = new System.Drawing.Point(110, 3);
            this.pictureBoxprevious.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxprevious.Name = "pictureBoxprevious";
            this.pictureBoxprevious.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxprevious.TabIndex = 0;
            this.pictureBoxprevious.TabStop = false;
            // 
            // pictureBoxfirst
            // 
            this.pictureBoxfirst.Image = global::solnotra.Properties.Resources.liao_tian_ji_lu_shou_ye_1;
            this.pictureBoxfirst.Location = new System.Drawing.Point(35, 3);
            this.pictureBoxfirst.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxfirst.Name = "pictureBoxfirst";
            this.pictureBoxfirst.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxfirst.TabIndex = 0;
            this.pictureBoxfirst.TabStop = false;
            // 
            // panelright
            // 
            this.panelright.BackColor = System.Drawing.Color.White;
            this.panelright.Controls.Add(this.labeltitle);
            this.panelright.Controls.Add(this.panel1);
            this.panelright.Controls.Add(this.pictureBoxclose);
            this.panelright.Controls.Add(this.histortMessage1);
            this.panelright.Location = new System.Drawing.Point(9, 0);
            this.panelright.Name = "panelright";
            this.panelright.Size = new System.Drawing.Size(355, 539);
            this.panelright.TabIndex = 6;
            this.panelright.Resize += new System.EventHandler(this.panelright_Resize);
            // 
            // histortMessage1
            // 
            this.histortMessage1.BackColor = System.Drawing.Color.White;
            this.histortMessage1.ForeColor = System.Drawing.Color.DarkOrange;
            this.histortMessage1.Location = new System.Drawing.Point(3, 54);
            this.histortMessage1.Myname = "*1";
            this.histortMessage1.Name = "histortMessage1";
            this.histortMessage1.Size = new System.Drawing.Size(349, 444);
            this.histortMessage1.TabIndex = 4;
            this.histortMessage1.Text = "histortMessage1";
            this.histortMessage1.YourName = "Alisa";
            // 
            // HistoryRecord
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelright);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "HistoryRecord";
            this.Size = new System.Drawing.Size(367, 542);
            this.Load += new System.EventHandler(this.HistoryRecord_Load);
            this.LocationChanged += new System.EventHandler(this.HistoryRecord_LocationChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HistoryRecord_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxprevious)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfirst)).EndInit();
            this.panelright.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


        private System.Windows.Forms.PictureBox pictureBoxclose;

        private System.Windows.Forms.Label labeltitle;
        private _ChatPanel.HistortMessage histortMessage1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBoxlast;
        private System.Windows.Forms.PictureBox pictureBoxnext;
        private System.Windows.Forms.PictureBox pictureBoxprevious;
        private System.Windows.Forms.PictureBox pictureBoxfirst;
        private System.Windows.Forms.Panel panelright;
    }
}

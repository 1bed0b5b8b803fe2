namespace solnotra
{
    partial class SearchBy2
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
            this.pictureBoxsplitheng = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplit = new System.Windows.Forms.PictureBox();
            this.searchComBox2 = new solnotra.CustomControl.SearchComBox();
            this.searchComBox1 = new solnotra.CustomControl.SearchComBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitheng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).BeginInit();
            this.SuspendLayout();
            this.pictureBoxsplitheng.Image = global::solnotra.Properties.Resources.fen_ge_xian_2;
            this.pictureBoxsplitheng.Location = new System.Drawing.Point(0, 36);
            this.pictureBoxsplitheng.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsplitheng.Name = "pictureBoxsplitheng";
            this.pictureBoxsplitheng.Size = new System.Drawing.Size(600, 1);
            this.pictureBoxsplitheng.TabIndex = 2;
            this.pictureBoxsplitheng.TabStop = false;
            this.pictureBoxsplit.Image = global::solnotra.Properties.Resources.fen_ge_xian_1;
            this.pictureBoxsplit.Location = new System.Drawing.Point(301, 7);
            this.pictureBoxsplit.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsplit.Name = "pictureBoxsplit";
            this.pictureBoxsplit.Size = new System.Drawing.Size(1, 22);
            this.pictureBoxsplit.TabIndex = 1;
            this.pictureBoxsplit.TabStop = false;
            this.searchComBox2.BackColor = System.Drawing.Color.White;
            this.searchComBox2.Location = new System.Drawing.Point(304, 0);
            this.searchComBox2.MainTitle = "二级地区";
            this.searchComBox2.Margin = new System.Windows.Forms.Padding(0);
            this.searchComBox2.Name = "searchComBox2";
            this.searchComBox2.Size = new System.Drawing.Size(299, 36);
            this.searchComBox2.TabIndex = 3;
            this.searchComBox1.BackColor = System.Drawing.Color.White;
            this.searchComBox1.Location = new System.Drawing.Point(0, 0);
            this.searchComBox1.MainTitle = "全部地区";
            this.searchComBox1.Margin = new System.Windows.Forms.Padding(0);
            this.searchComBox1.Name = "searchComBox1";
            this.searchComBox1.Size = new System.Drawing.Size(299, 36);
            this.searchComBox1.TabIndex = 3;
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(38, 38);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.searchComBox2);
            this.Controls.Add(this.searchComBox1);
            this.Controls.Add(this.pictureBoxsplitheng);
            this.Controls.Add(this.pictureBoxsplit);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SearchBy2";
            this.Size = new System.Drawing.Size(600, 542);
            this.Load += new System.EventHandler(this.SearchByArea_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SearchByArea_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SearchBy_MouseClick);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitheng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBoxsplit;
        private System.Windows.Forms.PictureBox pictureBoxsplitheng;
        private solnotra.CustomControl.SearchComBox searchComBox1;
        private solnotra.CustomControl.SearchComBox searchComBox2;
        private System.Windows.Forms.ImageList imageList1;
    }
}

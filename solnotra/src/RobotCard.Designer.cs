namespace solnotra
{
    partial class RobotCard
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
            this.pictureBoxtouxiang = new System.Windows.Forms.PictureBox();
            this.personCard1 = new _ChatPanel.PersonCard.PersonCard();
            this.pictureBoxclose = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxtouxiang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxtouxiang
            // 
            this.pictureBoxtouxiang.Image = global::solnotra.Properties.Resources.qi_ye_zhi_neng_ji_qi_ren1;
            this.pictureBoxtouxiang.Location = new System.Drawing.Point(196, 30);
            this.pictureBoxtouxiang.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxtouxiang.Name = "pictureBoxtouxiang";
            this.pictureBoxtouxiang.Size = new System.Drawing.Size(52, 52);
            this.pictureBoxtouxiang.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxtouxiang.TabIndex = 1;
            this.pictureBoxtouxiang.TabStop = false;
            // 
            // personCard1
            // 
            this.personCard1.BackColor = System.Drawing.Color.White;
            this.personCard1.BackColorRenZhengZhong = null;
            this.personCard1.BackColorWeiRenZheng = null;
            this.personCard1.BackColorYiRenZheng = null;
            this.personCard1.Concerd = "";
            this.personCard1.ForeColor = System.Drawing.Color.DarkOrange;
            this.personCard1.ImageDropDown1 = null;
            this.personCard1.ImageDropDown2 = null;
            this.personCard1.ImageDropDown3 = null;
            this.personCard1.ImageFinish1 = null;
            this.personCard1.ImageFinish2 = null;
            this.personCard1.ImageFinish3 = null;
            this.personCard1.ImageSplitLine = null;
            this.personCard1.ImageXiuGai = null;
            this.personCard1.Location = new System.Drawing.Point(13, 200);
            this.personCard1.Name = "personCard1";
            this.personCard1.OwnerState = default(_ChatPanel.PersonCard.PersonCard.ShowState);
            this.personCard1.RenZheng = null;
            this.personCard1.ScrollBackColor = System.Drawing.Color.Empty;
            this.personCard1.ScrollSliderDefaultColor = System.Drawing.Color.Empty;
            this.personCard1.ScrollSliderDownColor = System.Drawing.Color.Empty;
            this.personCard1.ScrollSliderInColor = System.Drawing.Color.Gray;
            this.personCard1.Size = new System.Drawing.Size(414, 160);
            this.personCard1.TabIndex = 49;
            this.personCard1.Text = "personCard1";
            // 
            // pictureBoxclose
            // 
            this.pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_4;
            this.pictureBoxclose.Location = new System.Drawing.Point(386, 9);
            this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxclose.Name = "pictureBoxclose";
            this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxclose.TabIndex = 50;
            this.pictureBoxclose.TabStop = false;
            this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseDown);
            this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBoxclose_MouseEnter);
            this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBoxclose_MouseLeave);
            this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseUp);
            // 
            // RobotCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(440, 560);
            this.Controls.Add(this.pictureBoxclose);
            this.Controls.Add(this.personCard1);
            this.Controls.Add(this.pictureBoxtouxiang);
            this.Name = "RobotCard";
            this.Text = "RobotCard";
            this.Load += new System.EventHandler(this.RobotCard_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RobotCard_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxtouxiang)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBoxtouxiang;
        private _ChatPanel.PersonCard.PersonCard personCard1;
        private System.Windows.Forms.PictureBox pictureBoxclose;
    }
}

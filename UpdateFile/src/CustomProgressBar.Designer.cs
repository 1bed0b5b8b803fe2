namespace UpdateFile
{
    partial class CustomProgressBar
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
            this.pictureBoxtotal = new System.Windows.Forms.PictureBox();
            this.pictureBoxactual = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxtotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxactual)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxtotal
            // 
            this.pictureBoxtotal.BackgroundImage = global::UpdateFile.Properties.Resources.xia_zai_jin_du_tiao_di_kuang;
            this.pictureBoxtotal.Location = new System.Drawing.Point(64, 51);
            this.pictureBoxtotal.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxtotal.Name = "pictureBoxtotal";
            this.pictureBoxtotal.Size = new System.Drawing.Size(250, 4);
            this.pictureBoxtotal.TabIndex = 10;
            this.pictureBoxtotal.TabStop = false;
            // 
            // pictureBoxactual
            // 
            this.pictureBoxactual.BackgroundImage = global::UpdateFile.Properties.Resources.xia_zai_jin_du_tiao;
            this.pictureBoxactual.Location = new System.Drawing.Point(64, 100);
            this.pictureBoxactual.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxactual.Name = "pictureBoxactual";
            this.pictureBoxactual.Size = new System.Drawing.Size(130, 4);
            this.pictureBoxactual.TabIndex = 9;
            this.pictureBoxactual.TabStop = false;
            // 
            // CustomProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxtotal);
            this.Controls.Add(this.pictureBoxactual);
            this.Name = "CustomProgressBar";
            this.Size = new System.Drawing.Size(377, 150);
            this.Load += new System.EventHandler(this.UserControl2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxtotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxactual)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxtotal;
        private System.Windows.Forms.PictureBox pictureBoxactual;
    }
}

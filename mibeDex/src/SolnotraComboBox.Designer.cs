namespace mibeDex
{
    partial class SolnotraComboBox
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
            this.pbDropButton = new System.Windows.Forms.PictureBox();
            this.lbInputBox = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbDropButton)).BeginInit();
            this.SuspendLayout();
            // 
            // pbDropButton
            // 
            this.pbDropButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.pbDropButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.pbDropButton.Image = mibeDex.Properties.Resources.deng_lu_xia_la_1;
            this.pbDropButton.Location = new System.Drawing.Point(178, 0);
            this.pbDropButton.Margin = new System.Windows.Forms.Padding(0);
            this.pbDropButton.Name = "pbDropButton";
            this.pbDropButton.Size = new System.Drawing.Size(38, 40);
            this.pbDropButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbDropButton.TabIndex = 29;
            this.pbDropButton.TabStop = false;
            this.pbDropButton.Click += new System.EventHandler(this.pbDropButton_Click);
            this.pbDropButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbDropButton_MouseDown);
            this.pbDropButton.MouseEnter += new System.EventHandler(this.pbDropButton_MouseEnter);
            this.pbDropButton.MouseLeave += new System.EventHandler(this.pbDropButton_MouseLeave);
            this.pbDropButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbDropButton_MouseUp);
            // 
            // lbInputBox
            // 
            this.lbInputBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.lbInputBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbInputBox.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lbInputBox.Location = new System.Drawing.Point(0, 0);
            this.lbInputBox.Margin = new System.Windows.Forms.Padding(0);
            this.lbInputBox.Name = "lbInputBox";
            this.lbInputBox.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.lbInputBox.Size = new System.Drawing.Size(178, 40);
            this.lbInputBox.TabIndex = 28;
            this.lbInputBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SolnotraComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbInputBox);
            this.Controls.Add(this.pbDropButton);
            this.Name = "SolnotraComboBox";
            this.Size = new System.Drawing.Size(216, 40);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SolnotraComboBox_MouseDown);
            this.MouseEnter += new System.EventHandler(this.SolnotraComboBox_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.SolnotraComboBox_MouseLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SolnotraComboBox_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.pbDropButton)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.PictureBox pbDropButton;
        private System.Windows.Forms.Label lbInputBox;
    }
}

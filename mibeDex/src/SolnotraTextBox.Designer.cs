namespace mibeDex
{
    partial class SolnotraTextBox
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
            this.textBox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.BackColor = System.Drawing.Color.DarkGray;
            this.textBox.Border.BorderColor = System.Drawing.Color.Gainsboro;
            this.textBox.Border.Class = "TextBoxBorder";
            this.textBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.textBox.ButtonCustom.Tooltip = "";
            this.textBox.ButtonCustom2.Tooltip = "";
            this.textBox.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.textBox.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox.ForeColor = System.Drawing.Color.Black;
            this.textBox.Location = new System.Drawing.Point(13, 7);
            this.textBox.Name = "textBox";
            this.textBox.PreventEnterBeep = true;
            this.textBox.Size = new System.Drawing.Size(322, 26);
            this.textBox.TabIndex = 0;
            this.textBox.Enter += new System.EventHandler(this.textBox_Enter);
            this.textBox.Leave += new System.EventHandler(this.textBox_Leave);
            this.textBox.MouseLeave += new System.EventHandler(this.textBox_MouseLeave);
            // 
            // SolnotraTextBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.textBox);
            this.DoubleBuffered = true;
            this.Name = "SolnotraTextBox";
            this.Size = new System.Drawing.Size(348, 40);
            this.MouseEnter += new System.EventHandler(this.SolnotraTextBox_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.SolnotraTextBox_MouseLeave);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Controls.TextBoxX textBox;
    }
}

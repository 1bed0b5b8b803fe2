namespace solnotra
{
    partial class ModifyPassword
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

        private void InitializeComponent()
        {
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.textBoxPhoneNum = new System.Windows.Forms.TextBox();
            this.ButtonSend = new System.Windows.Forms.Button();
            this.TextVerificationCode = new System.Windows.Forms.TextBox();
            this.TextPassword = new System.Windows.Forms.TextBox();
            this.TextPasswordAgain = new System.Windows.Forms.TextBox();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.comboBox1.ForeColor = System.Drawing.Color.DarkGray;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(14, 40);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(60, 27);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.Text = "+86";
            // 
            // textBoxPhoneNum
            // 
            this.textBoxPhoneNum.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxPhoneNum.ForeColor = System.Drawing.Color.DarkGray;
            this.textBoxPhoneNum.Location = new System.Drawing.Point(75, 41);
            this.textBoxPhoneNum.Name = "textBoxPhoneNum";
            this.textBoxPhoneNum.Size = new System.Drawing.Size(157, 25);
            this.textBoxPhoneNum.TabIndex = 1;
            this.textBoxPhoneNum.Text = "请输入手机号";
            // 
            // ButtonSend
            // 
            this.ButtonSend.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.ButtonSend.Location = new System.Drawing.Point(235, 39);
            this.ButtonSend.Name = "ButtonSend";
            this.ButtonSend.Size = new System.Drawing.Size(90, 30);
            this.ButtonSend.TabIndex = 2;
            this.ButtonSend.Text = "发送验证码";
            this.ButtonSend.UseVisualStyleBackColor = true;
            // 
            // TextVerificationCode
            // 
            this.TextVerificationCode.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.TextVerificationCode.ForeColor = System.Drawing.Color.DarkGray;
            this.TextVerificationCode.Location = new System.Drawing.Point(14, 93);
            this.TextVerificationCode.Name = "TextVerificationCode";
            this.TextVerificationCode.Size = new System.Drawing.Size(307, 25);
            this.TextVerificationCode.TabIndex = 3;
            this.TextVerificationCode.Text = "请输入验证码";
            // 
            // TextPassword
            // 
            this.TextPassword.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.TextPassword.ForeColor = System.Drawing.Color.DarkGray;
            this.TextPassword.Location = new System.Drawing.Point(14, 135);
            this.TextPassword.Name = "TextPassword";
            this.TextPassword.Size = new System.Drawing.Size(307, 25);
            this.TextPassword.TabIndex = 3;
            this.TextPassword.Text = "请输入新密码";
            // 
            // TextPasswordAgain
            // 
            this.TextPasswordAgain.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.TextPasswordAgain.ForeColor = System.Drawing.Color.DarkGray;
            this.TextPasswordAgain.Location = new System.Drawing.Point(14, 183);
            this.TextPasswordAgain.Name = "TextPasswordAgain";
            this.TextPasswordAgain.Size = new System.Drawing.Size(307, 25);
            this.TextPasswordAgain.TabIndex = 3;
            this.TextPasswordAgain.Text = "请再次输入新密码";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.ButtonOK.Location = new System.Drawing.Point(108, 227);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 27);
            this.ButtonOK.TabIndex = 4;
            this.ButtonOK.Text = "确定";
            this.ButtonOK.UseVisualStyleBackColor = true;
            // 
            // ModifyPassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.TextPasswordAgain);
            this.Controls.Add(this.TextPassword);
            this.Controls.Add(this.TextVerificationCode);
            this.Controls.Add(this.ButtonSend);
            this.Controls.Add(this.textBoxPhoneNum);
            this.Controls.Add(this.comboBox1);
            this.Name = "ModifyPassword";
            this.Size = new System.Drawing.Size(330, 275);
            this.Load += new System.EventHandler(this.ModifyPassword_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.TextBox textBoxPhoneNum;
        private System.Windows.Forms.Button ButtonSend;
        private System.Windows.Forms.TextBox TextVerificationCode;
        private System.Windows.Forms.TextBox TextPassword;
        private System.Windows.Forms.TextBox TextPasswordAgain;
        private System.Windows.Forms.Button ButtonOK;
    }
}

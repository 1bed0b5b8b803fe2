namespace solnotra
{
    partial class UpdateMore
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateMore));
            this.labeltitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panelingore = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.panelnexttime = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.panelupdatenow = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBoxlogo = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panelingore.SuspendLayout();
            this.panelnexttime.SuspendLayout();
            this.panelupdatenow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlogo)).BeginInit();
            this.SuspendLayout();
            // 
            // labeltitle
            // 
            this.labeltitle.AutoSize = true;
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labeltitle.Location = new System.Drawing.Point(230, 156);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(93, 21);
            this.labeltitle.TabIndex = 1;
            this.labeltitle.Text = "电子人1.0.0";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.Location = new System.Drawing.Point(216, 187);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "1.修复了一些bug";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label2.Location = new System.Drawing.Point(216, 232);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "2.优化了用户体验 ";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelingore
            // 
            this.panelingore.BackColor = System.Drawing.Color.Transparent;
            this.panelingore.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
            this.panelingore.Controls.Add(this.label5);
            this.panelingore.Location = new System.Drawing.Point(55, 363);
            this.panelingore.Margin = new System.Windows.Forms.Padding(0);
            this.panelingore.Name = "panelingore";
            this.panelingore.Size = new System.Drawing.Size(118, 30);
            this.panelingore.TabIndex = 2;
            this.panelingore.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label5_MouseDown);
            this.panelingore.MouseEnter += new System.EventHandler(this.label5_MouseEnter);
            this.panelingore.MouseLeave += new System.EventHandler(this.label5_MouseLeave);
            this.panelingore.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label5_MouseUp);
            // 
            // label5
            // 
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label5.Location = new System.Drawing.Point(0, 0);
            this.label5.Margin = new System.Windows.Forms.Padding(0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(118, 30);
            this.label5.TabIndex = 0;
            this.label5.Text = "忽略此版本";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label5_MouseDown);
            this.label5.MouseEnter += new System.EventHandler(this.label5_MouseEnter);
            this.label5.MouseLeave += new System.EventHandler(this.label5_MouseLeave);
            this.label5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label5_MouseUp);
            // 
            // panelnexttime
            // 
            this.panelnexttime.BackColor = System.Drawing.Color.Transparent;
            this.panelnexttime.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
            this.panelnexttime.Controls.Add(this.label6);
            this.panelnexttime.Location = new System.Drawing.Point(196, 363);
            this.panelnexttime.Margin = new System.Windows.Forms.Padding(0);
            this.panelnexttime.Name = "panelnexttime";
            this.panelnexttime.Size = new System.Drawing.Size(118, 30);
            this.panelnexttime.TabIndex = 2;
            this.panelnexttime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label6_MouseDown);
            this.panelnexttime.MouseEnter += new System.EventHandler(this.label6_MouseEnter);
            this.panelnexttime.MouseLeave += new System.EventHandler(this.label6_MouseLeave);
            this.panelnexttime.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label6_MouseUp);
            // 
            // label6
            // 
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Margin = new System.Windows.Forms.Padding(0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(118, 30);
            this.label6.TabIndex = 0;
            this.label6.Text = "下次再说";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label6_MouseDown);
            this.label6.MouseEnter += new System.EventHandler(this.label6_MouseEnter);
            this.label6.MouseLeave += new System.EventHandler(this.label6_MouseLeave);
            this.label6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label6_MouseUp);
            // 
            // panelupdatenow
            // 
            this.panelupdatenow.BackgroundImage = global::solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_1;
            this.panelupdatenow.Controls.Add(this.label7);
            this.panelupdatenow.Location = new System.Drawing.Point(403, 363);
            this.panelupdatenow.Margin = new System.Windows.Forms.Padding(0);
            this.panelupdatenow.Name = "panelupdatenow";
            this.panelupdatenow.Size = new System.Drawing.Size(118, 30);
            this.panelupdatenow.TabIndex = 2;
            this.panelupdatenow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label7_MouseDown);
            this.panelupdatenow.MouseEnter += new System.EventHandler(this.label7_MouseEnter);
            this.panelupdatenow.MouseLeave += new System.EventHandler(this.label7_MouseLeave);
            this.panelupdatenow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label7_MouseUp);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(0, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(118, 30);
            this.label7.TabIndex = 0;
            this.label7.Text = "现在更新";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label7_MouseDown);
            this.label7.MouseEnter += new System.EventHandler(this.label7_MouseEnter);
            this.label7.MouseLeave += new System.EventHandler(this.label7_MouseLeave);
            this.label7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label7_MouseUp);
            // 
            // pictureBoxlogo
            // 
            this.pictureBoxlogo.Image = global::solnotra.Properties.Resources._90x90;
            this.pictureBoxlogo.Location = new System.Drawing.Point(238, 54);
            this.pictureBoxlogo.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxlogo.Name = "pictureBoxlogo";
            this.pictureBoxlogo.Size = new System.Drawing.Size(90, 90);
            this.pictureBoxlogo.TabIndex = 0;
            this.pictureBoxlogo.TabStop = false;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label3.Location = new System.Drawing.Point(216, 280);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 20);
            this.label3.TabIndex = 1;
            this.label3.Text = "2.优化了用户体验 ";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label4.Location = new System.Drawing.Point(216, 314);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(118, 20);
            this.label4.TabIndex = 1;
            this.label4.Text = "2.优化了用户体验 ";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UpdateMore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(630, 430);
            this.Controls.Add(this.panelnexttime);
            this.Controls.Add(this.panelingore);
            this.Controls.Add(this.panelupdatenow);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labeltitle);
            this.Controls.Add(this.pictureBoxlogo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UpdateMore";
            this.Text = "Update";
            this.Load += new System.EventHandler(this.Update_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Update_Paint);
            this.panelingore.ResumeLayout(false);
            this.panelnexttime.ResumeLayout(false);
            this.panelupdatenow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox pictureBoxlogo;
        private System.Windows.Forms.Label labeltitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelupdatenow;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panelingore;
        private System.Windows.Forms.Panel panelnexttime;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
    }
}

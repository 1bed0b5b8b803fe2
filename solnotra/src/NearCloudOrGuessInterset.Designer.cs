namespace solnotra
{
    partial class NearCloudOrGuessInterset
    {
        private static string Labelname = "";
        private static int currentpage = 1;
        private static int pageSize = 20;
        private static string searchname = "重庆";
        private static bool Querying = false;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private _CUSTOM_CONTROLS.ChatListBox chatListBox1;
        private System.Windows.Forms.ImageList imageList1;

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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.chatListBox1 = new _CUSTOM_CONTROLS.ChatListBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(600, 36);
            this.label1.TabIndex = 1;
            this.label1.Text = "附近云企业";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chatListBox1
            // 
            this.chatListBox1.Add1 = null;
            this.chatListBox1.Add2 = null;
            this.chatListBox1.Add3 = null;
            this.chatListBox1.Agree1 = null;
            this.chatListBox1.Agree2 = null;
            this.chatListBox1.Agree3 = null;
            this.chatListBox1.BackColor = System.Drawing.Color.White;
            this.chatListBox1.ColorLetterFore = System.Drawing.Color.Gainsboro;
            this.chatListBox1.ColorLineetter = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.chatListBox1.DoNotConcerd = null;
            this.chatListBox1.EnablePressDown = true;
            this.chatListBox1.ForeColor = System.Drawing.Color.DarkOrange;
            this.chatListBox1.Guanzhu1 = null;
            this.chatListBox1.GuanZhu2 = null;
            this.chatListBox1.GuanZhu3 = null;
            this.chatListBox1.HaveAdded = null;
            this.chatListBox1.HaveConcerd = null;
            this.chatListBox1.HaveSended = null;
            this.chatListBox1.ImageChatTop = null;
            this.chatListBox1.ImageDepartment = null;
            this.chatListBox1.ImageNotDisturb = null;
            this.chatListBox1.ImageSpecial = null;
            this.chatListBox1.ItemColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.chatListBox1.ItemMouseDownColor = System.Drawing.Color.Empty;
            this.chatListBox1.ItemMouseOnColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(243)))), ((int)(((byte)(246)))));
            this.chatListBox1.ItemSelectColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(233)))), ((int)(((byte)(238)))));
            this.chatListBox1.LeaveEnabled = true;
            this.chatListBox1.Location = new System.Drawing.Point(0, 36);
            this.chatListBox1.Margin = new System.Windows.Forms.Padding(0);
            this.chatListBox1.Name = "chatListBox1";
            this.chatListBox1.ScrollBackColor = System.Drawing.Color.Empty;
            this.chatListBox1.ScrollChannelColor = System.Drawing.Color.White;
            this.chatListBox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.chatListBox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.chatListBox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.chatListBox1.Size = new System.Drawing.Size(600, 506);
            this.chatListBox1.SlectedStatus1 = null;
            this.chatListBox1.SlectedStatus2 = null;
            this.chatListBox1.SlectedStatus3 = null;
            this.chatListBox1.SlectedStatus4 = null;
            this.chatListBox1.SlectedStatus5 = null;
            this.chatListBox1.SlectedStatus6 = null;
            this.chatListBox1.TabIndex = 2;
            this.chatListBox1.Text = "chatListBox1";
            this.chatListBox1.MouseLeave += new System.EventHandler(this.chatListBox1_MouseLeave);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(38, 38);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // NearCloudOrGuessInterset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chatListBox1);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "NearCloudOrGuessInterset";
            this.Size = new System.Drawing.Size(600, 542);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SearchByArea_Paint);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

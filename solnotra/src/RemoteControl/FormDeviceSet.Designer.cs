namespace solnotra.RemoteControl
{
    partial class FormDeviceSet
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDeviceSet));
            this.lbCaption = new System.Windows.Forms.Label();
            this.lbCommType = new System.Windows.Forms.Label();
            this.panelDevice = new DevComponents.DotNetBar.PanelEx();
            this.lbSeriPort = new System.Windows.Forms.Label();
            this.lbSeriBaud = new System.Windows.Forms.Label();
            this.lbDataBit = new System.Windows.Forms.Label();
            this.lbParity = new System.Windows.Forms.Label();
            this.lbStop = new System.Windows.Forms.Label();
            this.btCancel = new mibeDex.SolnotraButton();
            this.btOK = new mibeDex.SolnotraButton();
            this.btClose = new mibeDex.SolnotraCloseButton();
            this.cbStopBit = new mibeDex.SolnotraComboBox();
            this.cbParity = new mibeDex.SolnotraComboBox();
            this.cbDataBit = new mibeDex.SolnotraComboBox();
            this.cbSeriBaud = new mibeDex.SolnotraComboBox();
            this.cbSeriPort = new mibeDex.SolnotraComboBox();
            this.cbCommType = new mibeDex.SolnotraComboBox();
            this.tbIP = new mibeDex.SolnotraTextBox();
            this.cbVirtualPort = new mibeDex.SolnotraComboBox();
            this.lbVirtualPort = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.White;
            this.lbCaption.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCaption.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Margin = new System.Windows.Forms.Padding(15, 0, 3, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.lbCaption.Size = new System.Drawing.Size(385, 30);
            this.lbCaption.TabIndex = 5;
            this.lbCaption.Text = "通讯设置";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbCommType
            // 
            this.lbCommType.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCommType.Location = new System.Drawing.Point(33, 36);
            this.lbCommType.Name = "lbCommType";
            this.lbCommType.Size = new System.Drawing.Size(95, 40);
            this.lbCommType.TabIndex = 6;
            this.lbCommType.Text = "通讯模式";
            this.lbCommType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelDevice
            // 
            this.panelDevice.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelDevice.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelDevice.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelDevice.Location = new System.Drawing.Point(26, 95);
            this.panelDevice.Name = "panelDevice";
            this.panelDevice.Size = new System.Drawing.Size(387, 10);
            this.panelDevice.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDevice.Style.BackColor1.Color = System.Drawing.Color.White;
            this.panelDevice.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelDevice.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panelDevice.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Top;
            this.panelDevice.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelDevice.Style.GradientAngle = 90;
            this.panelDevice.TabIndex = 7;
            // 
            // lbSeriPort
            // 
            this.lbSeriPort.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSeriPort.Location = new System.Drawing.Point(33, 119);
            this.lbSeriPort.Name = "lbSeriPort";
            this.lbSeriPort.Size = new System.Drawing.Size(95, 40);
            this.lbSeriPort.TabIndex = 6;
            this.lbSeriPort.Text = "设备串口号";
            this.lbSeriPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbSeriBaud
            // 
            this.lbSeriBaud.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSeriBaud.Location = new System.Drawing.Point(33, 235);
            this.lbSeriBaud.Name = "lbSeriBaud";
            this.lbSeriBaud.Size = new System.Drawing.Size(95, 40);
            this.lbSeriBaud.TabIndex = 6;
            this.lbSeriBaud.Text = "波特率";
            this.lbSeriBaud.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbDataBit
            // 
            this.lbDataBit.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbDataBit.Location = new System.Drawing.Point(33, 293);
            this.lbDataBit.Name = "lbDataBit";
            this.lbDataBit.Size = new System.Drawing.Size(95, 40);
            this.lbDataBit.TabIndex = 6;
            this.lbDataBit.Text = "数据位";
            this.lbDataBit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbParity
            // 
            this.lbParity.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbParity.Location = new System.Drawing.Point(33, 409);
            this.lbParity.Name = "lbParity";
            this.lbParity.Size = new System.Drawing.Size(95, 40);
            this.lbParity.TabIndex = 6;
            this.lbParity.Text = "校验位";
            this.lbParity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbStop
            // 
            this.lbStop.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbStop.Location = new System.Drawing.Point(33, 351);
            this.lbStop.Name = "lbStop";
            this.lbStop.Size = new System.Drawing.Size(95, 40);
            this.lbStop.TabIndex = 6;
            this.lbStop.Text = "停止位";
            this.lbStop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btCancel
            // 
            this.btCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btCancel.ButtonForeColor = System.Drawing.Color.Turquoise;
            this.btCancel.ButtonText = "取    消";
            this.btCancel.ImageButtonHot = global::solnotra.Properties.Resources.qu_xiao_2;
            this.btCancel.ImageButtonNormal = global::solnotra.Properties.Resources.qu_xiao_1;
            this.btCancel.ImageButtonPress = global::solnotra.Properties.Resources.qu_xiao_3;
            this.btCancel.Location = new System.Drawing.Point(110, 487);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 30);
            this.btCancel.TabIndex = 0;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOK
            // 
            this.btOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btOK.ButtonForeColor = System.Drawing.Color.White;
            this.btOK.ButtonText = "保    存";
            this.btOK.ImageButtonHot = global::solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_2;
            this.btOK.ImageButtonNormal = global::solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_1;
            this.btOK.ImageButtonPress = global::solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_3;
            this.btOK.Location = new System.Drawing.Point(235, 487);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(80, 30);
            this.btOK.TabIndex = 0;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.BackColor = System.Drawing.Color.White;
            this.btClose.Location = new System.Drawing.Point(397, 0);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(30, 30);
            this.btClose.TabIndex = 4;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // cbStopBit
            // 
            this.cbStopBit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.cbStopBit.BackColorCur = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbStopBit.BackColorEdit = System.Drawing.Color.FromArgb(227, 227, 227);
            this.cbStopBit.BackColorEnter = System.Drawing.Color.FromArgb(247, 247, 247);
            this.cbStopBit.BackColorNormal = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbStopBit.DropListItemHeight = 36;
            this.cbStopBit.DropListMaxItemCount = 10;
            this.cbStopBit.DropListOffsetX = 0;
            this.cbStopBit.DropListOffsetY = 10;
            this.cbStopBit.DropListWidth = 216;
            this.cbStopBit.ImageDropButtonHot = ((System.Drawing.Image)(resources.GetObject("cbStopBit.ImageDropButtonHot")));
            this.cbStopBit.ImageDropButtonNormal = ((System.Drawing.Image)(resources.GetObject("cbStopBit.ImageDropButtonNormal")));
            this.cbStopBit.ImageDropButtonPress = ((System.Drawing.Image)(resources.GetObject("cbStopBit.ImageDropButtonPress")));
            this.cbStopBit.Location = new System.Drawing.Point(140, 351);
            this.cbStopBit.Name = "cbStopBit";
            this.cbStopBit.Size = new System.Drawing.Size(216, 40);
            this.cbStopBit.TabIndex = 1;
            // 
            // cbParity
            // 
            this.cbParity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.cbParity.BackColorCur = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbParity.BackColorEdit = System.Drawing.Color.FromArgb(227, 227, 227);
            this.cbParity.BackColorEnter = System.Drawing.Color.FromArgb(247, 247, 247);
            this.cbParity.BackColorNormal = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbParity.DropListItemHeight = 36;
            this.cbParity.DropListMaxItemCount = 10;
            this.cbParity.DropListOffsetX = 0;
            this.cbParity.DropListOffsetY = 10;
            this.cbParity.DropListWidth = 216;
            this.cbParity.ImageDropButtonHot = ((System.Drawing.Image)(resources.GetObject("cbParity.ImageDropButtonHot")));
            this.cbParity.ImageDropButtonNormal = ((System.Drawing.Image)(resources.GetObject("cbParity.ImageDropButtonNormal")));
            this.cbParity.ImageDropButtonPress = ((System.Drawing.Image)(resources.GetObject("cbParity.ImageDropButtonPress")));
            this.cbParity.Location = new System.Drawing.Point(140, 409);
            this.cbParity.Name = "cbParity";
            this.cbParity.Size = new System.Drawing.Size(216, 40);
            this.cbParity.TabIndex = 1;
            // 
            // cbDataBit
            // 
            this.cbDataBit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.cbDataBit.BackColorCur = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbDataBit.BackColorEdit = System.Drawing.Color.FromArgb(227, 227, 227);
            this.cbDataBit.BackColorEnter = System.Drawing.Color.FromArgb(247, 247, 247);
            this.cbDataBit.BackColorNormal = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbDataBit.DropListItemHeight = 36;
            this.cbDataBit.DropListMaxItemCount = 10;
            this.cbDataBit.DropListOffsetX = 0;
            this.cbDataBit.DropListOffsetY = 10;
            this.cbDataBit.DropListWidth = 216;
            this.cbDataBit.ImageDropButtonHot = ((System.Drawing.Image)(resources.GetObject("cbDataBit.ImageDropButtonHot")));
            this.cbDataBit.ImageDropButtonNormal = ((System.Drawing.Image)(resources.GetObject("cbDataBit.ImageDropButtonNormal")));
            this.cbDataBit.ImageDropButtonPress = ((System.Drawing.Image)(resources.GetObject("cbDataBit.ImageDropButtonPress")));
            this.cbDataBit.Location = new System.Drawing.Point(140, 293);
            this.cbDataBit.Name = "cbDataBit";
            this.cbDataBit.Size = new System.Drawing.Size(216, 40);
            this.cbDataBit.TabIndex = 1;
            // 
            // cbSeriBaud
            // 
            this.cbSeriBaud.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.cbSeriBaud.BackColorCur = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbSeriBaud.BackColorEdit = System.Drawing.Color.FromArgb(227, 227, 227);
            this.cbSeriBaud.BackColorEnter = System.Drawing.Color.FromArgb(247, 247, 247);
            this.cbSeriBaud.BackColorNormal = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbSeriBaud.DropListItemHeight = 36;
            this.cbSeriBaud.DropListMaxItemCount = 10;
            this.cbSeriBaud.DropListOffsetX = 0;
            this.cbSeriBaud.DropListOffsetY = 10;
            this.cbSeriBaud.DropListWidth = 216;
            this.cbSeriBaud.ImageDropButtonHot = ((System.Drawing.Image)(resources.GetObject("cbSeriBaud.ImageDropButtonHot")));
            this.cbSeriBaud.ImageDropButtonNormal = ((System.Drawing.Image)(resources.GetObject("cbSeriBaud.ImageDropButtonNormal")));
            this.cbSeriBaud.ImageDropButtonPress = ((System.Drawing.Image)(resources.GetObject("cbSeriBaud.ImageDropButtonPress")));
            this.cbSeriBaud.Location = new System.Drawing.Point(140, 235);
            this.cbSeriBaud.Name = "cbSeriBaud";
            this.cbSeriBaud.Size = new System.Drawing.Size(216, 40);
            this.cbSeriBaud.TabIndex = 1;
            // 
            // cbSeriPort
            // 
            this.cbSeriPort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.cbSeriPort.BackColorCur = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbSeriPort.BackColorEdit = System.Drawing.Color.FromArgb(227, 227, 227);
            this.cbSeriPort.BackColorEnter = System.Drawing.Color.FromArgb(247, 247, 247);
            this.cbSeriPort.BackColorNormal = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbSeriPort.DropListItemHeight = 36;
            this.cbSeriPort.DropListMaxItemCount = 10;
            this.cbSeriPort.DropListOffsetX = 0;
            this.cbSeriPort.DropListOffsetY = 10;
            this.cbSeriPort.DropListWidth = 216;
            this.cbSeriPort.ImageDropButtonHot = ((System.Drawing.Image)(resources.GetObject("cbSeriPort.ImageDropButtonHot")));
            this.cbSeriPort.ImageDropButtonNormal = ((System.Drawing.Image)(resources.GetObject("cbSeriPort.ImageDropButtonNormal")));
            this.cbSeriPort.ImageDropButtonPress = ((System.Drawing.Image)(resources.GetObject("cbSeriPort.ImageDropButtonPress")));
            this.cbSeriPort.Location = new System.Drawing.Point(140, 119);
            this.cbSeriPort.Name = "cbSeriPort";
            this.cbSeriPort.Size = new System.Drawing.Size(216, 40);
            this.cbSeriPort.TabIndex = 1;
            // 
            // cbCommType
            // 
            this.cbCommType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.cbCommType.BackColorCur = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbCommType.BackColorEdit = System.Drawing.Color.FromArgb(227, 227, 227);
            this.cbCommType.BackColorEnter = System.Drawing.Color.FromArgb(247, 247, 247);
            this.cbCommType.BackColorNormal = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbCommType.DropListItemHeight = 36;
            this.cbCommType.DropListMaxItemCount = 10;
            this.cbCommType.DropListOffsetX = 0;
            this.cbCommType.DropListOffsetY = 10;
            this.cbCommType.DropListWidth = 216;
            this.cbCommType.ImageDropButtonHot = ((System.Drawing.Image)(resources.GetObject("cbCommType.ImageDropButtonHot")));
            this.cbCommType.ImageDropButtonNormal = ((System.Drawing.Image)(resources.GetObject("cbCommType.ImageDropButtonNormal")));
            this.cbCommType.ImageDropButtonPress = ((System.Drawing.Image)(resources.GetObject("cbCommType.ImageDropButtonPress")));
            this.cbCommType.Location = new System.Drawing.Point(140, 36);
            this.cbCommType.Name = "cbCommType";
            this.cbCommType.Size = new System.Drawing.Size(216, 40);
            this.cbCommType.TabIndex = 1;
            this.cbCommType.OnSelect += new mibeDex.SolnotraComboBox.OnSelectHandle(this.cbCommType_OnSelect);
            // 
            // tbIP
            // 
            this.tbIP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.tbIP.BackColorCur = System.Drawing.Color.FromArgb(238, 238, 238);
            this.tbIP.BackColorEdit = System.Drawing.Color.FromArgb(227, 227, 227);
            this.tbIP.BackColorEnter = System.Drawing.Color.FromArgb(247, 247, 247);
            this.tbIP.BackColorNormal = System.Drawing.Color.FromArgb(238, 238, 238);
            this.tbIP.Location = new System.Drawing.Point(140, 119);
            this.tbIP.Name = "tbIP";
            this.tbIP.Size = new System.Drawing.Size(216, 40);
            this.tbIP.TabIndex = 10;
            this.tbIP.Visible = false;
            // 
            // cbVirtualPort
            // 
            this.cbVirtualPort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.cbVirtualPort.BackColorCur = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbVirtualPort.BackColorEdit = System.Drawing.Color.FromArgb(227, 227, 227);
            this.cbVirtualPort.BackColorEnter = System.Drawing.Color.FromArgb(247, 247, 247);
            this.cbVirtualPort.BackColorNormal = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cbVirtualPort.DropListItemHeight = 36;
            this.cbVirtualPort.DropListMaxItemCount = 10;
            this.cbVirtualPort.DropListOffsetX = 0;
            this.cbVirtualPort.DropListOffsetY = 10;
            this.cbVirtualPort.DropListWidth = 216;
            this.cbVirtualPort.ImageDropButtonHot = ((System.Drawing.Image)(resources.GetObject("cbVirtualPort.ImageDropButtonHot")));
            this.cbVirtualPort.ImageDropButtonNormal = ((System.Drawing.Image)(resources.GetObject("cbVirtualPort.ImageDropButtonNormal")));
            this.cbVirtualPort.ImageDropButtonPress = ((System.Drawing.Image)(resources.GetObject("cbVirtualPort.ImageDropButtonPress")));
            this.cbVirtualPort.Location = new System.Drawing.Point(140, 177);
            this.cbVirtualPort.Name = "cbVirtualPort";
            this.cbVirtualPort.Size = new System.Drawing.Size(216, 40);
            this.cbVirtualPort.TabIndex = 1;
            // 
            // lbVirtualPort
            // 
            this.lbVirtualPort.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbVirtualPort.Location = new System.Drawing.Point(12, 177);
            this.lbVirtualPort.Name = "lbVirtualPort";
            this.lbVirtualPort.Size = new System.Drawing.Size(116, 40);
            this.lbVirtualPort.TabIndex = 6;
            this.lbVirtualPort.Text = "本机虚拟串口号";
            this.lbVirtualPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormDeviceSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(439, 546);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.panelDevice);
            this.Controls.Add(this.lbStop);
            this.Controls.Add(this.lbParity);
            this.Controls.Add(this.lbDataBit);
            this.Controls.Add(this.lbSeriBaud);
            this.Controls.Add(this.lbVirtualPort);
            this.Controls.Add(this.lbSeriPort);
            this.Controls.Add(this.lbCommType);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.cbStopBit);
            this.Controls.Add(this.cbParity);
            this.Controls.Add(this.cbDataBit);
            this.Controls.Add(this.cbSeriBaud);
            this.Controls.Add(this.cbVirtualPort);
            this.Controls.Add(this.cbSeriPort);
            this.Controls.Add(this.cbCommType);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.tbIP);
            this.Name = "FormDeviceSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormDeviceSet";
            this.Load += new System.EventHandler(this.FormDeviceSet_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private mibeDex.SolnotraComboBox cbCommType;
        private mibeDex.SolnotraCloseButton btClose;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Label lbCommType;
        private DevComponents.DotNetBar.PanelEx panelDevice;
        private mibeDex.SolnotraButton btOK;
        private mibeDex.SolnotraButton btCancel;
        private mibeDex.SolnotraComboBox cbSeriPort;
        private System.Windows.Forms.Label lbSeriPort;
        private mibeDex.SolnotraComboBox cbSeriBaud;
        private System.Windows.Forms.Label lbSeriBaud;
        private mibeDex.SolnotraComboBox cbDataBit;
        private System.Windows.Forms.Label lbDataBit;
        private mibeDex.SolnotraComboBox cbParity;
        private System.Windows.Forms.Label lbParity;
        private mibeDex.SolnotraComboBox cbStopBit;
        private System.Windows.Forms.Label lbStop;
        private mibeDex.SolnotraTextBox tbIP;
        private mibeDex.SolnotraComboBox cbVirtualPort;
        private System.Windows.Forms.Label lbVirtualPort;

    }
}

namespace solnotra.RemoteControl
{
    partial class FormLogInfo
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
            DevComponents.DotNetBar.SuperGrid.Style.Padding padding1 = new DevComponents.DotNetBar.SuperGrid.Style.Padding();
            DevComponents.DotNetBar.SuperGrid.Style.Background background1 = new DevComponents.DotNetBar.SuperGrid.Style.Background();
            DevComponents.DotNetBar.SuperGrid.Style.Background background2 = new DevComponents.DotNetBar.SuperGrid.Style.Background();
            DevComponents.DotNetBar.SuperGrid.Style.BorderColor borderColor1 = new DevComponents.DotNetBar.SuperGrid.Style.BorderColor();
            DevComponents.DotNetBar.SuperGrid.Style.BorderColor borderColor2 = new DevComponents.DotNetBar.SuperGrid.Style.BorderColor();
            DevComponents.DotNetBar.SuperGrid.Style.Background background3 = new DevComponents.DotNetBar.SuperGrid.Style.Background();
            DevComponents.DotNetBar.SuperGrid.Style.Background background4 = new DevComponents.DotNetBar.SuperGrid.Style.Background();
            DevComponents.DotNetBar.SuperGrid.Style.BorderColor borderColor3 = new DevComponents.DotNetBar.SuperGrid.Style.BorderColor();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLogInfo));
            this.panelMenuDC = new DevComponents.DotNetBar.ItemPanel();
            this.btClearLog = new DevComponents.DotNetBar.ButtonItem();
            this.sgDevice = new DevComponents.DotNetBar.SuperGrid.SuperGridControl();
            this.gclLogType = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.gclLogTime = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.gclLogInfo = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.gridRow1 = new DevComponents.DotNetBar.SuperGrid.GridRow();
            this.gridCell1 = new DevComponents.DotNetBar.SuperGrid.GridCell();
            this.gridCell2 = new DevComponents.DotNetBar.SuperGrid.GridCell();
            this.ilLogType = new System.Windows.Forms.ImageList(this.components);
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMenuDC
            // 
            this.panelMenuDC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMenuDC.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelMenuDC.BackgroundStyle.BorderBottomWidth = 1;
            this.panelMenuDC.BackgroundStyle.BorderColor = System.Drawing.Color.White;
            this.panelMenuDC.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelMenuDC.BackgroundStyle.BorderLeftWidth = 1;
            this.panelMenuDC.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelMenuDC.BackgroundStyle.BorderRightColor = System.Drawing.Color.White;
            this.panelMenuDC.BackgroundStyle.BorderRightWidth = 1;
            this.panelMenuDC.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelMenuDC.BackgroundStyle.BorderTopWidth = 1;
            this.panelMenuDC.BackgroundStyle.Class = "ItemPanel";
            this.panelMenuDC.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.panelMenuDC.ContainerControlProcessDialogKey = true;
            this.panelMenuDC.DragDropSupport = true;
            this.panelMenuDC.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.panelMenuDC.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Right;
            this.panelMenuDC.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btClearLog});
            this.panelMenuDC.Location = new System.Drawing.Point(469, 1);
            this.panelMenuDC.Margin = new System.Windows.Forms.Padding(0);
            this.panelMenuDC.Name = "panelMenuDC";
            this.panelMenuDC.Size = new System.Drawing.Size(130, 32);
            this.panelMenuDC.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelMenuDC.TabIndex = 3;
            this.panelMenuDC.Text = "itemPanel1";
            // 
            // btClearLog
            // 
            this.btClearLog.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(200)))), ((int)(((byte)(220)))));
            this.btClearLog.HotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(200)))), ((int)(((byte)(220)))));
            this.btClearLog.Name = "btClearLog";
            this.btClearLog.Text = "清空";
            this.btClearLog.Tooltip = "清空日志";
            this.btClearLog.Click += new System.EventHandler(this.btClearLog_Click);
            // 
            // sgDevice
            // 
            this.sgDevice.BackColor = System.Drawing.Color.White;
            this.sgDevice.DefaultVisualStyles.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleLeft;
            this.sgDevice.DefaultVisualStyles.CellStyles.Default.Font = new System.Drawing.Font("微软雅黑", 11F);
            padding1.Left = 8;
            padding1.Right = 8;
            this.sgDevice.DefaultVisualStyles.CellStyles.Default.Margin = padding1;
            this.sgDevice.DefaultVisualStyles.CellStyles.Default.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            background1.Color1 = System.Drawing.Color.White;
            background1.Color2 = System.Drawing.Color.White;
            this.sgDevice.DefaultVisualStyles.CellStyles.MouseOver.Background = background1;
            background2.Color1 = System.Drawing.Color.White;
            background2.Color2 = System.Drawing.Color.White;
            this.sgDevice.DefaultVisualStyles.CellStyles.SelectedMouseOver.Background = background2;
            borderColor1.Left = System.Drawing.Color.White;
            borderColor1.Right = System.Drawing.Color.White;
            this.sgDevice.DefaultVisualStyles.ColumnHeaderStyles.Default.BorderColor = borderColor1;
            this.sgDevice.DefaultVisualStyles.ColumnHeaderStyles.Default.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.sgDevice.DefaultVisualStyles.ColumnHeaderStyles.Default.TextColor = System.Drawing.Color.Gray;
            borderColor2.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            borderColor2.Left = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            borderColor2.Right = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            borderColor2.Top = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.sgDevice.DefaultVisualStyles.GridPanelStyle.BorderColor = borderColor2;
            this.sgDevice.DefaultVisualStyles.GridPanelStyle.HeaderLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            background3.Color1 = System.Drawing.Color.White;
            background3.Color2 = System.Drawing.Color.White;
            this.sgDevice.DefaultVisualStyles.RowStyles.MouseOver.Background = background3;
            background4.Color1 = System.Drawing.Color.White;
            background4.Color2 = System.Drawing.Color.White;
            this.sgDevice.DefaultVisualStyles.RowStyles.SelectedMouseOver.Background = background4;
            this.sgDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sgDevice.FilterExprColors.SysFunction = System.Drawing.Color.DarkRed;
            this.sgDevice.ForeColor = System.Drawing.Color.Black;
            this.sgDevice.Location = new System.Drawing.Point(0, 36);
            this.sgDevice.Margin = new System.Windows.Forms.Padding(0);
            this.sgDevice.Name = "sgDevice";
            this.sgDevice.PrimaryGrid.AutoGenerateColumns = false;
            this.sgDevice.PrimaryGrid.AutoSelectDeleteBoundRows = false;
            this.sgDevice.PrimaryGrid.AutoSelectNewBoundRows = false;
            this.sgDevice.PrimaryGrid.ColumnGroupHeaderClickBehavior = DevComponents.DotNetBar.SuperGrid.ColumnHeaderClickBehavior.None;
            this.sgDevice.PrimaryGrid.ColumnHeaderClickBehavior = DevComponents.DotNetBar.SuperGrid.ColumnHeaderClickBehavior.None;
            this.sgDevice.PrimaryGrid.Columns.Add(this.gclLogType);
            this.sgDevice.PrimaryGrid.Columns.Add(this.gclLogTime);
            this.sgDevice.PrimaryGrid.Columns.Add(this.gclLogInfo);
            this.sgDevice.PrimaryGrid.DefaultRowHeight = 35;
            this.sgDevice.PrimaryGrid.DefaultVisualStyles.GridPanelStyle.HorizontalLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.sgDevice.PrimaryGrid.DefaultVisualStyles.GridPanelStyle.HorizontalLinePattern = DevComponents.DotNetBar.SuperGrid.Style.LinePattern.None;
            this.sgDevice.PrimaryGrid.DefaultVisualStyles.GridPanelStyle.VerticalLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.sgDevice.PrimaryGrid.DefaultVisualStyles.GridPanelStyle.VerticalLinePattern = DevComponents.DotNetBar.SuperGrid.Style.LinePattern.None;
            this.sgDevice.PrimaryGrid.FocusCuesEnabled = false;
            this.sgDevice.PrimaryGrid.MultiSelect = false;
            this.sgDevice.PrimaryGrid.SelectionGranularity = DevComponents.DotNetBar.SuperGrid.SelectionGranularity.Row;
            this.sgDevice.PrimaryGrid.ShowRowHeaders = false;
            this.sgDevice.Size = new System.Drawing.Size(604, 362);
            this.sgDevice.TabIndex = 4;
            this.sgDevice.Text = "superGridControl1";
            // 
            // gclLogType
            // 
            this.gclLogType.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridImageEditControl);
            this.gclLogType.FillWeight = 60;
            this.gclLogType.FilterPopupMaxItems = 60;
            borderColor3.Left = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            borderColor3.Right = System.Drawing.Color.Lime;
            this.gclLogType.HeaderStyles.Default.BorderColor = borderColor3;
            this.gclLogType.HeaderText = "类型";
            this.gclLogType.Name = "gclLogType";
            this.gclLogType.Width = 60;
            // 
            // gclLogTime
            // 
            this.gclLogTime.HeaderText = "时间";
            this.gclLogTime.Name = "gclLogTime";
            this.gclLogTime.Width = 160;
            // 
            // gclLogInfo
            // 
            this.gclLogInfo.AutoSizeMode = DevComponents.DotNetBar.SuperGrid.ColumnAutoSizeMode.Fill;
            this.gclLogInfo.HeaderText = "信息";
            this.gclLogInfo.Name = "gclLogInfo";
            this.gclLogInfo.Width = 380;
            // 
            // gridRow1
            // 
            this.gridRow1.Cells.Add(this.gridCell1);
            this.gridRow1.Cells.Add(this.gridCell2);
            // 
            // ilLogType
            // 
            this.ilLogType.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLogType.ImageStream")));
            this.ilLogType.TransparentColor = System.Drawing.Color.Transparent;
            this.ilLogType.Images.SetKeyName(0, "OK");
            this.ilLogType.Images.SetKeyName(1, "Error");
            // 
            // panelEx1
            // 
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.panelEx1.Controls.Add(this.panelMenuDC);
            this.panelEx1.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(604, 36);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.Color.White;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.Color = System.Drawing.Color.Gainsboro;
            this.panelEx1.Style.ForeColor.Color = System.Drawing.Color.DimGray;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 5;
            this.panelEx1.Text = "日志";
            // 
            // FormLogInfo
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(604, 398);
            this.Controls.Add(this.sgDevice);
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormLogInfo";
            this.Text = "FormDeviceMap";
            this.Load += new System.EventHandler(this.FormDeviceMapping_Load);
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.ItemPanel panelMenuDC;
        private DevComponents.DotNetBar.ButtonItem btClearLog;
        private DevComponents.DotNetBar.SuperGrid.SuperGridControl sgDevice;
        private DevComponents.DotNetBar.SuperGrid.GridColumn gclLogType;
        private DevComponents.DotNetBar.SuperGrid.GridColumn gclLogTime;
        private DevComponents.DotNetBar.SuperGrid.GridColumn gclLogInfo;
        private DevComponents.DotNetBar.SuperGrid.GridRow gridRow1;
        private DevComponents.DotNetBar.SuperGrid.GridCell gridCell1;
        private DevComponents.DotNetBar.SuperGrid.GridCell gridCell2;
        private System.Windows.Forms.ImageList ilLogType;
        private DevComponents.DotNetBar.PanelEx panelEx1;
    }
}

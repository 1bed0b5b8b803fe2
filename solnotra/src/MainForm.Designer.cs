namespace solnotra
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.paneltop = new System.Windows.Forms.Panel();
            this.LeftpictureBoxtouxiang = new System.Windows.Forms.PictureBox();
            this.pictureBoxMin = new System.Windows.Forms.PictureBox();
            this.pictureBoxMax = new System.Windows.Forms.PictureBox();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.panelleft = new System.Windows.Forms.Panel();
            this.pictureBoxxiaoxi = new System.Windows.Forms.PictureBox();
            this.pictureBoxtongxunlu = new System.Windows.Forms.PictureBox();
            this.pictureBoxwode = new System.Windows.Forms.PictureBox();
            this.pictureBoxchangyong = new System.Windows.Forms.PictureBox();
            this.pictureBoxyun = new System.Windows.Forms.PictureBox();
            this.pictureBoxMore = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelsearch = new System.Windows.Forms.Panel();
            this.panelsearchsub = new System.Windows.Forms.Panel();
            this.pictureBoxsearch = new System.Windows.Forms.PictureBox();
            this.textBoxsearch = new System.Windows.Forms.TextBox();
            this.chatListBox1 = new _CUSTOM_CONTROLS.ChatListBox();
            this.panelnavigation = new System.Windows.Forms.Panel();
            this.labelcommonly = new System.Windows.Forms.Label();
            this.labelcloud = new System.Windows.Forms.Label();
            this.labelconcerd = new System.Windows.Forms.Label();
            this.pictureBoxbaioxianxuan = new System.Windows.Forms.PictureBox();
            this.panelnetwork = new System.Windows.Forms.Panel();
            this.labelnetwork = new System.Windows.Forms.Label();
            this.LeftLoading = new solnotra.CustomControl.LoadingCircle();
            this.LeftPic = new System.Windows.Forms.PictureBox();
            this.LeftFirstRow = new System.Windows.Forms.Label();
            this.LeftSecondRow1 = new System.Windows.Forms.Label();
            this.LeftSecondRow2 = new System.Windows.Forms.Label();
            this.pictureBoxshousuo = new System.Windows.Forms.PictureBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tooltip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.icontimer = new System.Windows.Forms.Timer(this.components);
            this.myIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.myMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStripdelete = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStrichattop = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenunotdisturb = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripspecialconcerd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripdeletechat = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripdeleterecord = new System.Windows.Forms.ToolStripMenuItem();
            this.paneltop.SuspendLayout();
            this.panelleft.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelsearch.SuspendLayout();
            this.panelsearchsub.SuspendLayout();
            this.panelnavigation.SuspendLayout();
            this.panelnetwork.SuspendLayout();
            this.myMenu.SuspendLayout();
            this.MenuStripdelete.SuspendLayout();
            this.SuspendLayout();
            // 
            // paneltop
            // 
            this.paneltop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.paneltop.Controls.Add(this.LeftpictureBoxtouxiang);
            this.paneltop.Controls.Add(this.pictureBoxMin);
            this.paneltop.Controls.Add(this.pictureBoxMax);
            this.paneltop.Controls.Add(this.pictureBoxClose);
            this.paneltop.Location = new System.Drawing.Point(3, 3);
            this.paneltop.Name = "paneltop";
            this.paneltop.Size = new System.Drawing.Size(994, 55);
            this.paneltop.TabIndex = 0;
            this.paneltop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // LeftpictureBoxtouxiang
            // 
            this.LeftpictureBoxtouxiang.Location = new System.Drawing.Point(12, 8);
            this.LeftpictureBoxtouxiang.Name = "LeftpictureBoxtouxiang";
            this.LeftpictureBoxtouxiang.Size = new System.Drawing.Size(40, 40);
            this.LeftpictureBoxtouxiang.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.LeftpictureBoxtouxiang.TabIndex = 0;
            this.LeftpictureBoxtouxiang.TabStop = false;
            this.LeftpictureBoxtouxiang.MouseEnter += new System.EventHandler(this.LeftpictureBoxtouxiang_MouseEnter);
            this.LeftpictureBoxtouxiang.MouseLeave += new System.EventHandler(this.LeftpictureBoxtouxiang_MouseLeave);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxMin.Image = global::solnotra.Properties.Resources.zui_xiao_hua_1;
            this.pictureBoxMin.Location = new System.Drawing.Point(898, 0);
            this.pictureBoxMin.Name = "pictureBoxMin";
            this.pictureBoxMin.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxMin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxMin.TabIndex = 1;
            this.pictureBoxMin.TabStop = false;
            this.pictureBoxMin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxMin_MouseDown);
            this.pictureBoxMin.MouseEnter += new System.EventHandler(this.pictureBoxMin_MouseEnter);
            this.pictureBoxMin.MouseLeave += new System.EventHandler(this.pictureBoxMin_MouseLeave);
            this.pictureBoxMin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxMin_MouseUp);
            // 
            // pictureBoxMax
            // 
            this.pictureBoxMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxMax.Image = global::solnotra.Properties.Resources.zui_da_hua_1;
            this.pictureBoxMax.Location = new System.Drawing.Point(930, 0);
            this.pictureBoxMax.Name = "pictureBoxMax";
            this.pictureBoxMax.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxMax.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxMax.TabIndex = 2;
            this.pictureBoxMax.TabStop = false;
            this.pictureBoxMax.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxMax_MouseDown);
            this.pictureBoxMax.MouseEnter += new System.EventHandler(this.pictureBoxMax_MouseEnter);
            this.pictureBoxMax.MouseLeave += new System.EventHandler(this.pictureBoxMax_MouseLeave);
            this.pictureBoxMax.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxMax_MouseUp);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxClose.Image = global::solnotra.Properties.Resources.guan_bi_1;
            this.pictureBoxClose.Location = new System.Drawing.Point(962, 0);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxClose.TabIndex = 3;
            this.pictureBoxClose.TabStop = false;
            this.pictureBoxClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxClose_MouseDown);
            this.pictureBoxClose.MouseEnter += new System.EventHandler(this.pictureBoxClose_MouseEnter);
            this.pictureBoxClose.MouseLeave += new System.EventHandler(this.pictureBoxClose_MouseLeave);
            this.pictureBoxClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxClose_MouseUp);
            // 
            // panelleft
            // 
            this.panelleft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelleft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(46)))), ((int)(((byte)(52)))));
            this.panelleft.Controls.Add(this.pictureBoxxiaoxi);
            this.panelleft.Controls.Add(this.pictureBoxtongxunlu);
            this.panelleft.Controls.Add(this.pictureBoxwode);
            this.panelleft.Controls.Add(this.pictureBoxchangyong);
            this.panelleft.Controls.Add(this.pictureBoxyun);
            this.panelleft.Controls.Add(this.pictureBoxMore);
            this.panelleft.Location = new System.Drawing.Point(3, 58);
            this.panelleft.Name = "panelleft";
            this.panelleft.Size = new System.Drawing.Size(60, 619);
            this.panelleft.TabIndex = 1;
            // 
            // pictureBoxxiaoxi
            // 
            this.pictureBoxxiaoxi.Image = global::solnotra.Properties.Resources.xiao_xi_1;
            this.pictureBoxxiaoxi.Location = new System.Drawing.Point(0, 10);
            this.pictureBoxxiaoxi.Name = "pictureBoxxiaoxi";
            this.pictureBoxxiaoxi.Size = new System.Drawing.Size(60, 50);
            this.pictureBoxxiaoxi.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxxiaoxi.TabIndex = 0;
            this.pictureBoxxiaoxi.TabStop = false;
            this.pictureBoxxiaoxi.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxxiaoxi_MouseClick);
            // 
            // pictureBoxtongxunlu
            // 
            this.pictureBoxtongxunlu.Image = global::solnotra.Properties.Resources.tong_xun_lu_1;
            this.pictureBoxtongxunlu.Location = new System.Drawing.Point(0, 60);
            this.pictureBoxtongxunlu.Name = "pictureBoxtongxunlu";
            this.pictureBoxtongxunlu.Size = new System.Drawing.Size(60, 50);
            this.pictureBoxtongxunlu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxtongxunlu.TabIndex = 1;
            this.pictureBoxtongxunlu.TabStop = false;
            this.pictureBoxtongxunlu.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxtongxunlu_MouseClick);
            // 
            // pictureBoxwode
            // 
            this.pictureBoxwode.Image = global::solnotra.Properties.Resources.wo_de_qi_ye_1;
            this.pictureBoxwode.Location = new System.Drawing.Point(0, 110);
            this.pictureBoxwode.Name = "pictureBoxwode";
            this.pictureBoxwode.Size = new System.Drawing.Size(60, 50);
            this.pictureBoxwode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxwode.TabIndex = 2;
            this.pictureBoxwode.TabStop = false;
            this.pictureBoxwode.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxwode_MouseClick);
            // 
            // pictureBoxchangyong
            // 
            this.pictureBoxchangyong.Image = global::solnotra.Properties.Resources.ye_wu_quan_1;
            this.pictureBoxchangyong.Location = new System.Drawing.Point(0, 160);
            this.pictureBoxchangyong.Name = "pictureBoxchangyong";
            this.pictureBoxchangyong.Size = new System.Drawing.Size(60, 50);
            this.pictureBoxchangyong.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxchangyong.TabIndex = 3;
            this.pictureBoxchangyong.TabStop = false;
            this.pictureBoxchangyong.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxchangyong_MouseClick);
            // 
            // pictureBoxyun
            // 
            this.pictureBoxyun.Image = global::solnotra.Properties.Resources.yun_qi_ye_ku_jia_zai_icon;
            this.pictureBoxyun.Location = new System.Drawing.Point(0, 210);
            this.pictureBoxyun.Name = "pictureBoxyun";
            this.pictureBoxyun.Size = new System.Drawing.Size(60, 50);
            this.pictureBoxyun.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxyun.TabIndex = 4;
            this.pictureBoxyun.TabStop = false;
            this.pictureBoxyun.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxyun_MouseClick);
            // 
            // pictureBoxMore
            // 
            this.pictureBoxMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBoxMore.Image = global::solnotra.Properties.Resources.geng_duo_an_niu_1;
            this.pictureBoxMore.Location = new System.Drawing.Point(0, 559);
            this.pictureBoxMore.Name = "pictureBoxMore";
            this.pictureBoxMore.Size = new System.Drawing.Size(60, 50);
            this.pictureBoxMore.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxMore.TabIndex = 5;
            this.pictureBoxMore.TabStop = false;
            this.pictureBoxMore.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxMore_MouseClick);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(63, 58);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelsearch);
            this.splitContainer1.Panel1.Controls.Add(this.chatListBox1);
            this.splitContainer1.Panel1.Resize += new System.EventHandler(this.splitContainer1_Panel1_Resize);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Size = new System.Drawing.Size(934, 619);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 2;
            // 
            // panelsearch
            // 
            this.panelsearch.Controls.Add(this.panelsearchsub);
            this.panelsearch.Location = new System.Drawing.Point(0, 0);
            this.panelsearch.Name = "panelsearch";
            this.panelsearch.Size = new System.Drawing.Size(250, 36);
            this.panelsearch.TabIndex = 0;
            // 
            // panelsearchsub
            // 
            this.panelsearchsub.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelsearchsub.Controls.Add(this.pictureBoxsearch);
            this.panelsearchsub.Controls.Add(this.textBoxsearch);
            this.panelsearchsub.Location = new System.Drawing.Point(10, 6);
            this.panelsearchsub.Name = "panelsearchsub";
            this.panelsearchsub.Size = new System.Drawing.Size(230, 24);
            this.panelsearchsub.TabIndex = 0;
            // 
            // pictureBoxsearch
            // 
            this.pictureBoxsearch.Image = global::solnotra.Properties.Resources.search;
            this.pictureBoxsearch.Location = new System.Drawing.Point(8, 4);
            this.pictureBoxsearch.Name = "pictureBoxsearch";
            this.pictureBoxsearch.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxsearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxsearch.TabIndex = 0;
            this.pictureBoxsearch.TabStop = false;
            // 
            // textBoxsearch
            // 
            this.textBoxsearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxsearch.Location = new System.Drawing.Point(31, 3);
            this.textBoxsearch.Name = "textBoxsearch";
            this.textBoxsearch.Size = new System.Drawing.Size(199, 18);
            this.textBoxsearch.TabIndex = 1;
            this.textBoxsearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxsearch_MouseClick);
            this.textBoxsearch.MouseEnter += new System.EventHandler(this.textBoxsearch_MouseEnter);
            this.textBoxsearch.MouseLeave += new System.EventHandler(this.textBoxsearch_MouseLeave);
            this.textBoxsearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxsearch_KeyDown);
            // 
            // chatListBox1
            // 
            this.chatListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chatListBox1.Location = new System.Drawing.Point(0, 36);
            this.chatListBox1.Name = "chatListBox1";
            this.chatListBox1.Size = new System.Drawing.Size(250, 583);
            this.chatListBox1.TabIndex = 1;
            this.chatListBox1.ClickImage += new _CUSTOM_CONTROLS.ChatListBox.ClickEventHandler(this.ClickItem);
            this.chatListBox1.MouseLeave += new System.EventHandler(this.chatListBox1_MouseLeave);
            // 
            // panelnavigation
            // 
            this.panelnavigation.BackColor = System.Drawing.Color.White;
            this.panelnavigation.Controls.Add(this.labelcommonly);
            this.panelnavigation.Controls.Add(this.labelcloud);
            this.panelnavigation.Controls.Add(this.labelconcerd);
            this.panelnavigation.Controls.Add(this.pictureBoxbaioxianxuan);
            this.panelnavigation.Location = new System.Drawing.Point(0, 0);
            this.panelnavigation.Name = "panelnavigation";
            this.panelnavigation.Size = new System.Drawing.Size(250, 36);
            this.panelnavigation.TabIndex = 0;
            // 
            // labelcommonly
            // 
            this.labelcommonly.Location = new System.Drawing.Point(0, 8);
            this.labelcommonly.Name = "labelcommonly";
            this.labelcommonly.Size = new System.Drawing.Size(83, 20);
            this.labelcommonly.TabIndex = 0;
            this.labelcommonly.Text = "常用";
            this.labelcommonly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelcommonly.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelcommonly_MouseClick);
            this.labelcommonly.MouseEnter += new System.EventHandler(this.labelcommonly_MouseEnter);
            this.labelcommonly.MouseLeave += new System.EventHandler(this.labelcommonly_MouseLeave);
            // 
            // labelcloud
            // 
            this.labelcloud.Location = new System.Drawing.Point(83, 8);
            this.labelcloud.Name = "labelcloud";
            this.labelcloud.Size = new System.Drawing.Size(83, 20);
            this.labelcloud.TabIndex = 1;
            this.labelcloud.Text = "云企业库";
            this.labelcloud.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelcloud.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelcloud_MouseClick);
            this.labelcloud.MouseEnter += new System.EventHandler(this.labelcommonly_MouseEnter);
            this.labelcloud.MouseLeave += new System.EventHandler(this.labelcommonly_MouseLeave);
            // 
            // labelconcerd
            // 
            this.labelconcerd.Location = new System.Drawing.Point(166, 8);
            this.labelconcerd.Name = "labelconcerd";
            this.labelconcerd.Size = new System.Drawing.Size(84, 20);
            this.labelconcerd.TabIndex = 2;
            this.labelconcerd.Text = "我的关注";
            this.labelconcerd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelconcerd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelconcerd_MouseClick);
            this.labelconcerd.MouseEnter += new System.EventHandler(this.labelcommonly_MouseEnter);
            this.labelconcerd.MouseLeave += new System.EventHandler(this.labelcommonly_MouseLeave);
            // 
            // pictureBoxbaioxianxuan
            // 
            this.pictureBoxbaioxianxuan.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(201)))), ((int)(((byte)(213)))));
            this.pictureBoxbaioxianxuan.Location = new System.Drawing.Point(17, 34);
            this.pictureBoxbaioxianxuan.Name = "pictureBoxbaioxianxuan";
            this.pictureBoxbaioxianxuan.Size = new System.Drawing.Size(49, 2);
            this.pictureBoxbaioxianxuan.TabIndex = 3;
            this.pictureBoxbaioxianxuan.TabStop = false;
            // 
            // panelnetwork
            // 
            this.panelnetwork.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelnetwork.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.panelnetwork.Controls.Add(this.labelnetwork);
            this.panelnetwork.Location = new System.Drawing.Point(63, 58);
            this.panelnetwork.Name = "panelnetwork";
            this.panelnetwork.Size = new System.Drawing.Size(934, 24);
            this.panelnetwork.TabIndex = 3;
            this.panelnetwork.Visible = false;
            // 
            // labelnetwork
            // 
            this.labelnetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelnetwork.ForeColor = System.Drawing.Color.Red;
            this.labelnetwork.Name = "labelnetwork";
            this.labelnetwork.TabIndex = 0;
            this.labelnetwork.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LeftLoading
            // 
            this.LeftLoading.Active = false;
            this.LeftLoading.Name = "LeftLoading";
            this.LeftLoading.Size = new System.Drawing.Size(40, 40);
            this.LeftLoading.TabIndex = 0;
            // 
            // LeftPic
            // 
            this.LeftPic.Image = global::solnotra.Properties.Resources.gantanhao;
            this.LeftPic.Name = "LeftPic";
            this.LeftPic.Size = new System.Drawing.Size(40, 40);
            this.LeftPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.LeftPic.TabIndex = 0;
            this.LeftPic.TabStop = false;
            // 
            // LeftFirstRow
            // 
            this.LeftFirstRow.Name = "LeftFirstRow";
            this.LeftFirstRow.TabIndex = 0;
            // 
            // LeftSecondRow1
            // 
            this.LeftSecondRow1.Name = "LeftSecondRow1";
            this.LeftSecondRow1.TabIndex = 0;
            // 
            // LeftSecondRow2
            // 
            this.LeftSecondRow2.Name = "LeftSecondRow2";
            this.LeftSecondRow2.TabIndex = 0;
            // 
            // pictureBoxshousuo
            // 
            this.pictureBoxshousuo.Image = global::solnotra.Properties.Resources.zuoshensuo1;
            this.pictureBoxshousuo.Name = "pictureBoxshousuo";
            this.pictureBoxshousuo.Size = new System.Drawing.Size(12, 40);
            this.pictureBoxshousuo.TabIndex = 0;
            this.pictureBoxshousuo.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.Name = "textBox1";
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "1";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(40, 40);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageList2
            // 
            this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList2.ImageSize = new System.Drawing.Size(40, 40);
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // icontimer
            // 
            this.icontimer.Interval = 400;
            this.icontimer.Tick += new System.EventHandler(this.icontimer_Tick);
            // 
            // myIcon
            // 
            this.myIcon.Icon = global::solnotra.Properties.Resources.dzrnewnobackcolor;
            this.myIcon.Visible = true;
            this.myIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.myIcon_MouseClick);
            // 
            // myMenu
            // 
            this.myMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemExit});
            this.myMenu.Name = "myMenu";
            this.myMenu.Size = new System.Drawing.Size(125, 26);
            // 
            // ToolStripMenuItemExit
            // 
            this.ToolStripMenuItemExit.Name = "ToolStripMenuItemExit";
            this.ToolStripMenuItemExit.Size = new System.Drawing.Size(124, 22);
            this.ToolStripMenuItemExit.Text = "退出";
            this.ToolStripMenuItemExit.Click += new System.EventHandler(this.ToolStripMenuItemExit_Click);
            // 
            // MenuStripdelete
            // 
            this.MenuStripdelete.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStrichattop,
            this.ToolStripMenunotdisturb,
            this.ToolStripspecialconcerd,
            this.toolStripdeletechat,
            this.ToolStripdeleterecord});
            this.MenuStripdelete.Name = "MenuStripdelete";
            this.MenuStripdelete.Size = new System.Drawing.Size(161, 114);
            this.MenuStripdelete.Opening += new System.ComponentModel.CancelEventHandler(this.MenuStripdelete_Opening);
            this.MenuStripdelete.Opened += new System.EventHandler(this.MenuStripdelete_Opened);
            // 
            // toolStrichattop
            // 
            this.toolStrichattop.Name = "toolStrichattop";
            this.toolStrichattop.Size = new System.Drawing.Size(160, 22);
            this.toolStrichattop.Text = "置顶";
            this.toolStrichattop.Click += new System.EventHandler(this.toolStrichattop_Click);
            // 
            // ToolStripMenunotdisturb
            // 
            this.ToolStripMenunotdisturb.Name = "ToolStripMenunotdisturb";
            this.ToolStripMenunotdisturb.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenunotdisturb.Text = "免打扰设置";
            this.ToolStripMenunotdisturb.Click += new System.EventHandler(this.ToolStripMenunotdisturb_Click);
            // 
            // ToolStripspecialconcerd
            // 
            this.ToolStripspecialconcerd.Name = "ToolStripspecialconcerd";
            this.ToolStripspecialconcerd.Size = new System.Drawing.Size(160, 22);
            this.ToolStripspecialconcerd.Text = "特别关注";
            this.ToolStripspecialconcerd.Click += new System.EventHandler(this.ToolStripspecialconcerd_Click);
            // 
            // toolStripdeletechat
            // 
            this.toolStripdeletechat.Name = "toolStripdeletechat";
            this.toolStripdeletechat.Size = new System.Drawing.Size(160, 22);
            this.toolStripdeletechat.Text = "删除聊天";
            // 
            // ToolStripdeleterecord
            // 
            this.ToolStripdeleterecord.Name = "ToolStripdeleterecord";
            this.ToolStripdeleterecord.Size = new System.Drawing.Size(160, 22);
            this.ToolStripdeleterecord.Text = "删除聊天记录";
            this.ToolStripdeleterecord.Click += new System.EventHandler(this.ToolStripMenuItem2_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.panelnetwork);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelleft);
            this.Controls.Add(this.paneltop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(800, 560);
            this.Name = "MainForm";
            this.Text = "SOLNOTRA";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
            this.paneltop.ResumeLayout(false);
            this.panelleft.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panelsearch.ResumeLayout(false);
            this.panelsearchsub.ResumeLayout(false);
            this.panelsearchsub.PerformLayout();
            this.panelnavigation.ResumeLayout(false);
            this.panelnetwork.ResumeLayout(false);
            this.myMenu.ResumeLayout(false);
            this.MenuStripdelete.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel paneltop;
        private System.Windows.Forms.PictureBox LeftpictureBoxtouxiang;
        private System.Windows.Forms.PictureBox pictureBoxMin;
        private System.Windows.Forms.PictureBox pictureBoxMax;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.Panel panelleft;
        private System.Windows.Forms.PictureBox pictureBoxxiaoxi;
        private System.Windows.Forms.PictureBox pictureBoxtongxunlu;
        private System.Windows.Forms.PictureBox pictureBoxwode;
        private System.Windows.Forms.PictureBox pictureBoxchangyong;
        private System.Windows.Forms.PictureBox pictureBoxyun;
        private System.Windows.Forms.PictureBox pictureBoxMore;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panelsearch;
        private System.Windows.Forms.Panel panelsearchsub;
        private System.Windows.Forms.PictureBox pictureBoxsearch;
        private System.Windows.Forms.TextBox textBoxsearch;
        private _CUSTOM_CONTROLS.ChatListBox chatListBox1;
        private System.Windows.Forms.Panel panelnavigation;
        private System.Windows.Forms.Label labelcommonly;
        private System.Windows.Forms.Label labelcloud;
        private System.Windows.Forms.Label labelconcerd;
        private System.Windows.Forms.PictureBox pictureBoxbaioxianxuan;
        private System.Windows.Forms.Panel panelnetwork;
        private System.Windows.Forms.Label labelnetwork;
        private solnotra.CustomControl.LoadingCircle LeftLoading;
        private System.Windows.Forms.PictureBox LeftPic;
        private System.Windows.Forms.Label LeftFirstRow;
        private System.Windows.Forms.Label LeftSecondRow1;
        private System.Windows.Forms.Label LeftSecondRow2;
        private System.Windows.Forms.PictureBox pictureBoxshousuo;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ToolTip tooltip1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Timer icontimer;
        private System.Windows.Forms.NotifyIcon myIcon;
        private System.Windows.Forms.ContextMenuStrip myMenu;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExit;
        private System.Windows.Forms.ContextMenuStrip MenuStripdelete;
        private System.Windows.Forms.ToolStripMenuItem toolStrichattop;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenunotdisturb;
        private System.Windows.Forms.ToolStripMenuItem ToolStripspecialconcerd;
        private System.Windows.Forms.ToolStripMenuItem toolStripdeletechat;
        private System.Windows.Forms.ToolStripMenuItem ToolStripdeleterecord;
    }
}

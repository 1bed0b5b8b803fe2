namespace solnotra
{
    partial class FriendPersonCard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FriendPersonCard));
            this.panelxiugai = new System.Windows.Forms.Panel();
            this.textBoxbeuizhu = new System.Windows.Forms.TextBox();
            this.paneltop = new System.Windows.Forms.Panel();
            this.pictureBoxtouxiang = new System.Windows.Forms.PictureBox();
            this.labelnickname = new System.Windows.Forms.Label();
            this.pictureBoxsex = new System.Windows.Forms.PictureBox();
            this.pictureBoxtebie = new System.Windows.Forms.PictureBox();
            this.pictureBoxfasongmingpian = new System.Windows.Forms.PictureBox();
            this.pictureBoxclose = new System.Windows.Forms.PictureBox();
            this.labelconcerd = new System.Windows.Forms.Label();
            this.panelyirenzheng = new System.Windows.Forms.Panel();
            this.labelrenzheng = new System.Windows.Forms.Label();
            this.panelshuoming = new System.Windows.Forms.Panel();
            this.textBoxshuoming = new System.Windows.Forms.TextBox();
            this.panelsend = new System.Windows.Forms.Panel();
            this.labelsend = new System.Windows.Forms.Label();
            this.labelpersonarea = new System.Windows.Forms.Label();
            this.labeldianzirenhao = new System.Windows.Forms.Label();
            this.labelpersonphone = new System.Windows.Forms.Label();
            this.labelemail = new System.Windows.Forms.Label();
            this.labelbeizhu1 = new System.Windows.Forms.Label();
            this.labelbeizhu = new System.Windows.Forms.Label();
            this.labelpersonarea1 = new System.Windows.Forms.Label();
            this.labeldianzirenhao1 = new System.Windows.Forms.Label();
            this.labelpersonphone1 = new System.Windows.Forms.Label();
            this.labelemail1 = new System.Windows.Forms.Label();
            this.labelqiyeshuoming = new System.Windows.Forms.Label();
            this.labelshuoming = new System.Windows.Forms.Label();
            this.labelpersoninfo = new System.Windows.Forms.Label();
            this.pictureBoxfengexian = new System.Windows.Forms.PictureBox();
            this.pictureBoxxiugai = new System.Windows.Forms.PictureBox();
            this.labelqiyeinfo = new System.Windows.Forms.Label();
            this.labelname = new System.Windows.Forms.Label();
            this.labelname1 = new System.Windows.Forms.Label();
            this.labeldepartment = new System.Windows.Forms.Label();
            this.labeldepartment1 = new System.Windows.Forms.Label();
            this.labelposition = new System.Windows.Forms.Label();
            this.labelposition1 = new System.Windows.Forms.Label();
            this.labeladdress = new System.Windows.Forms.Label();
            this.labeladdress1 = new System.Windows.Forms.Label();
            this.labeltelephone = new System.Windows.Forms.Label();
            this.labeltelephone1 = new System.Windows.Forms.Label();
            this.labelcompanyphone = new System.Windows.Forms.Label();
            this.labelcompanyphone1 = new System.Windows.Forms.Label();
            this.labelwww = new System.Windows.Forms.Label();
            this.labelwww1 = new System.Windows.Forms.Label();
            this.paneldelete = new System.Windows.Forms.Panel();
            this.labeldeletefriend = new System.Windows.Forms.Label();
            this.panelcancel = new System.Windows.Forms.Panel();
            this.labelcancel = new System.Windows.Forms.Label();
            this.panelsendmessage = new System.Windows.Forms.Panel();
            this.labelsendmessage = new System.Windows.Forms.Label();
            this.paneladdfriend = new System.Windows.Forms.Panel();
            this.labeladdfriend = new System.Windows.Forms.Label();
            this.panelperosnal = new System.Windows.Forms.Panel();
            this.panelcompany = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.danXuanKuang1 = new solnotra.CustomControl.DanXuanKuang();
            this.labelshophone = new System.Windows.Forms.Label();
            this.companyCombox1 = new solnotra.CustomControl.CompanyCombox();
            this.panelxiugai.SuspendLayout();
            this.paneltop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxtouxiang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxtebie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfasongmingpian)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
            this.panelyirenzheng.SuspendLayout();
            this.panelshuoming.SuspendLayout();
            this.panelsend.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfengexian)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxxiugai)).BeginInit();
            this.paneldelete.SuspendLayout();
            this.panelcancel.SuspendLayout();
            this.panelsendmessage.SuspendLayout();
            this.paneladdfriend.SuspendLayout();
            this.panelperosnal.SuspendLayout();
            this.panelcompany.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelxiugai
            // 
            this.panelxiugai.BackgroundImage = global::solnotra.Properties.Resources.ge_ren_bei_zhu_kuang;
            this.panelxiugai.Controls.Add(this.textBoxbeuizhu);
            this.panelxiugai.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.panelxiugai.Location = new System.Drawing.Point(89, 10);
            this.panelxiugai.Margin = new System.Windows.Forms.Padding(0);
            this.panelxiugai.Name = "panelxiugai";
            this.panelxiugai.Size = new System.Drawing.Size(140, 22);
            this.panelxiugai.TabIndex = 44;
            // 
            // textBoxbeuizhu
            // 
            this.textBoxbeuizhu.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxbeuizhu.Location = new System.Drawing.Point(26, 2);
            this.textBoxbeuizhu.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxbeuizhu.Name = "textBoxbeuizhu";
            this.textBoxbeuizhu.Size = new System.Drawing.Size(100, 18);
            this.textBoxbeuizhu.TabIndex = 0;
            this.textBoxbeuizhu.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxbeuizhu_MouseClick);
            // 
            // paneltop
            // 
            this.paneltop.Controls.Add(this.pictureBoxtouxiang);
            this.paneltop.Controls.Add(this.labelnickname);
            this.paneltop.Controls.Add(this.pictureBoxsex);
            this.paneltop.Controls.Add(this.pictureBoxtebie);
            this.paneltop.Controls.Add(this.pictureBoxfasongmingpian);
            this.paneltop.Controls.Add(this.pictureBoxclose);
            this.paneltop.Location = new System.Drawing.Point(0, 0);
            this.paneltop.Margin = new System.Windows.Forms.Padding(0);
            this.paneltop.Name = "paneltop";
            this.paneltop.Size = new System.Drawing.Size(440, 120);
            this.paneltop.TabIndex = 43;
            // 
            // pictureBoxtouxiang
            // 
            this.pictureBoxtouxiang.Image = global::solnotra.Properties.Resources.img1;
            this.pictureBoxtouxiang.Location = new System.Drawing.Point(37, 44);
            this.pictureBoxtouxiang.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxtouxiang.Name = "pictureBoxtouxiang";
            this.pictureBoxtouxiang.Size = new System.Drawing.Size(52, 52);
            this.pictureBoxtouxiang.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxtouxiang.TabIndex = 0;
            this.pictureBoxtouxiang.TabStop = false;
            // 
            // labelnickname
            // 
            this.labelnickname.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelnickname.Location = new System.Drawing.Point(108, 55);
            this.labelnickname.Margin = new System.Windows.Forms.Padding(0);
            this.labelnickname.Name = "labelnickname";
            this.labelnickname.Size = new System.Drawing.Size(110, 18);
            this.labelnickname.TabIndex = 1;
            this.labelnickname.Text = "王";
            // 
            // pictureBoxsex
            // 
            this.pictureBoxsex.Image = global::solnotra.Properties.Resources.xing_bie_nv;
            this.pictureBoxsex.Location = new System.Drawing.Point(108, 76);
            this.pictureBoxsex.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsex.Name = "pictureBoxsex";
            this.pictureBoxsex.Size = new System.Drawing.Size(17, 17);
            this.pictureBoxsex.TabIndex = 2;
            this.pictureBoxsex.TabStop = false;
            // 
            // pictureBoxtebie
            // 
            this.pictureBoxtebie.Image = global::solnotra.Properties.Resources.te_bie_guan_zhu_icon_1;
            this.pictureBoxtebie.Location = new System.Drawing.Point(228, 52);
            this.pictureBoxtebie.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxtebie.Name = "pictureBoxtebie";
            this.pictureBoxtebie.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxtebie.TabIndex = 2;
            this.pictureBoxtebie.TabStop = false;
            this.pictureBoxtebie.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxtebie_MouseDown);
            this.pictureBoxtebie.MouseEnter += new System.EventHandler(this.pictureBoxtebie_MouseEnter);
            this.pictureBoxtebie.MouseLeave += new System.EventHandler(this.pictureBoxtebie_MouseLeave);
            this.pictureBoxtebie.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxtebie_MouseUp);
            // 
            // pictureBoxfasongmingpian
            // 
            this.pictureBoxfasongmingpian.Image = global::solnotra.Properties.Resources.fa_song_ming_pian_icon_1;
            this.pictureBoxfasongmingpian.Location = new System.Drawing.Point(273, 52);
            this.pictureBoxfasongmingpian.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxfasongmingpian.Name = "pictureBoxfasongmingpian";
            this.pictureBoxfasongmingpian.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxfasongmingpian.TabIndex = 2;
            this.pictureBoxfasongmingpian.TabStop = false;
            this.pictureBoxfasongmingpian.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxfasongmingpian_MouseDown);
            this.pictureBoxfasongmingpian.MouseEnter += new System.EventHandler(this.pictureBoxfasongmingpian_MouseEnter);
            this.pictureBoxfasongmingpian.MouseLeave += new System.EventHandler(this.pictureBoxfasongmingpian_MouseLeave);
            this.pictureBoxfasongmingpian.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxfasongmingpian_MouseUp);
            // 
            // pictureBoxclose
            // 
            this.pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_4;
            this.pictureBoxclose.Location = new System.Drawing.Point(410, 0);
            this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxclose.Name = "pictureBoxclose";
            this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxclose.TabIndex = 36;
            this.pictureBoxclose.TabStop = false;
            this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseDown);
            this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBoxclose_MouseEnter);
            this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBoxclose_MouseLeave);
            this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseUp);
            // 
            // labelconcerd
            // 
            this.labelconcerd.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelconcerd.Location = new System.Drawing.Point(132, 9);
            this.labelconcerd.Margin = new System.Windows.Forms.Padding(0);
            this.labelconcerd.Name = "labelconcerd";
            this.labelconcerd.Size = new System.Drawing.Size(51, 22);
            this.labelconcerd.TabIndex = 38;
            this.labelconcerd.Text = "未关注";
            this.labelconcerd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelconcerd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelconcerd_MouseClick);
            this.labelconcerd.MouseEnter += new System.EventHandler(this.labelconcerd_MouseEnter);
            this.labelconcerd.MouseLeave += new System.EventHandler(this.labelconcerd_MouseLeave);
            // 
            // panelyirenzheng
            // 
            this.panelyirenzheng.BackgroundImage = global::solnotra.Properties.Resources._10px_zi_ti_di_kuang_huang;
            this.panelyirenzheng.Controls.Add(this.labelrenzheng);
            this.panelyirenzheng.Location = new System.Drawing.Point(89, 11);
            this.panelyirenzheng.Margin = new System.Windows.Forms.Padding(0);
            this.panelyirenzheng.Name = "panelyirenzheng";
            this.panelyirenzheng.Size = new System.Drawing.Size(41, 16);
            this.panelyirenzheng.TabIndex = 37;
            // 
            // labelrenzheng
            // 
            this.labelrenzheng.AutoSize = true;
            this.labelrenzheng.BackColor = System.Drawing.Color.Transparent;
            this.labelrenzheng.Font = new System.Drawing.Font("微软雅黑", 8F);
            this.labelrenzheng.ForeColor = System.Drawing.Color.White;
            this.labelrenzheng.Location = new System.Drawing.Point(0, 0);
            this.labelrenzheng.Margin = new System.Windows.Forms.Padding(0);
            this.labelrenzheng.Name = "labelrenzheng";
            this.labelrenzheng.Size = new System.Drawing.Size(41, 16);
            this.labelrenzheng.TabIndex = 38;
            this.labelrenzheng.Text = "已认证";
            this.labelrenzheng.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelshuoming
            // 
            this.panelshuoming.Controls.Add(this.textBoxshuoming);
            this.panelshuoming.Location = new System.Drawing.Point(22, 48);
            this.panelshuoming.Margin = new System.Windows.Forms.Padding(0);
            this.panelshuoming.Name = "panelshuoming";
            this.panelshuoming.Size = new System.Drawing.Size(336, 40);
            this.panelshuoming.TabIndex = 41;
            this.panelshuoming.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxshuoming_MouseClick);
            this.panelshuoming.MouseEnter += new System.EventHandler(this.textBoxshuoming_MouseEnter);
            this.panelshuoming.MouseLeave += new System.EventHandler(this.textBoxshuoming_MouseLeave);
            // 
            // textBoxshuoming
            // 
            this.textBoxshuoming.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxshuoming.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxshuoming.Location = new System.Drawing.Point(10, 14);
            this.textBoxshuoming.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxshuoming.Name = "textBoxshuoming";
            this.textBoxshuoming.Size = new System.Drawing.Size(314, 18);
            this.textBoxshuoming.TabIndex = 5;
            this.textBoxshuoming.TabStop = false;
            this.textBoxshuoming.Text = "我是";
            this.textBoxshuoming.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxshuoming_MouseClick);
            this.textBoxshuoming.TextChanged += new System.EventHandler(this.textBoxshuoming_TextChanged);
            this.textBoxshuoming.MouseEnter += new System.EventHandler(this.textBoxshuoming_MouseEnter);
            this.textBoxshuoming.MouseLeave += new System.EventHandler(this.textBoxshuoming_MouseLeave);
            // 
            // panelsend
            // 
            this.panelsend.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_1;
            this.panelsend.Controls.Add(this.labelsend);
            this.panelsend.Location = new System.Drawing.Point(4, 520);
            this.panelsend.Margin = new System.Windows.Forms.Padding(0);
            this.panelsend.Name = "panelsend";
            this.panelsend.Size = new System.Drawing.Size(94, 30);
            this.panelsend.TabIndex = 39;
            this.panelsend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelsend_MouseDown);
            this.panelsend.MouseEnter += new System.EventHandler(this.labelsend_MouseEnter);
            this.panelsend.MouseLeave += new System.EventHandler(this.labelsend_MouseLeave);
            this.panelsend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelsend_MouseUp);
            // 
            // labelsend
            // 
            this.labelsend.BackColor = System.Drawing.Color.Transparent;
            this.labelsend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelsend.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelsend.ForeColor = System.Drawing.Color.White;
            this.labelsend.Location = new System.Drawing.Point(0, 0);
            this.labelsend.Margin = new System.Windows.Forms.Padding(0);
            this.labelsend.Name = "labelsend";
            this.labelsend.Size = new System.Drawing.Size(94, 30);
            this.labelsend.TabIndex = 0;
            this.labelsend.Text = "发送";
            this.labelsend.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelsend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelsend_MouseDown);
            this.labelsend.MouseEnter += new System.EventHandler(this.labelsend_MouseEnter);
            this.labelsend.MouseLeave += new System.EventHandler(this.labelsend_MouseLeave);
            this.labelsend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelsend_MouseUp);
            // 
            // labelpersonarea
            // 
            this.labelpersonarea.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelpersonarea.Location = new System.Drawing.Point(8, 151);
            this.labelpersonarea.Margin = new System.Windows.Forms.Padding(0);
            this.labelpersonarea.Name = "labelpersonarea";
            this.labelpersonarea.Size = new System.Drawing.Size(70, 22);
            this.labelpersonarea.TabIndex = 3;
            this.labelpersonarea.Text = "地区";
            this.labelpersonarea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labeldianzirenhao
            // 
            this.labeldianzirenhao.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeldianzirenhao.Location = new System.Drawing.Point(8, 125);
            this.labeldianzirenhao.Margin = new System.Windows.Forms.Padding(0);
            this.labeldianzirenhao.Name = "labeldianzirenhao";
            this.labeldianzirenhao.Size = new System.Drawing.Size(75, 22);
            this.labeldianzirenhao.TabIndex = 3;
            this.labeldianzirenhao.Text = "电子人号";
            this.labeldianzirenhao.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelpersonphone
            // 
            this.labelpersonphone.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelpersonphone.Location = new System.Drawing.Point(8, 102);
            this.labelpersonphone.Margin = new System.Windows.Forms.Padding(0);
            this.labelpersonphone.Name = "labelpersonphone";
            this.labelpersonphone.Size = new System.Drawing.Size(75, 22);
            this.labelpersonphone.TabIndex = 3;
            this.labelpersonphone.Text = "手机";
            this.labelpersonphone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelemail
            // 
            this.labelemail.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelemail.Location = new System.Drawing.Point(8, 77);
            this.labelemail.Margin = new System.Windows.Forms.Padding(0);
            this.labelemail.Name = "labelemail";
            this.labelemail.Size = new System.Drawing.Size(75, 22);
            this.labelemail.TabIndex = 3;
            this.labelemail.Text = "邮箱";
            this.labelemail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelbeizhu1
            // 
            this.labelbeizhu1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelbeizhu1.Location = new System.Drawing.Point(100, 43);
            this.labelbeizhu1.Margin = new System.Windows.Forms.Padding(0);
            this.labelbeizhu1.Name = "labelbeizhu1";
            this.labelbeizhu1.Size = new System.Drawing.Size(107, 22);
            this.labelbeizhu1.TabIndex = 3;
            this.labelbeizhu1.Text = "暂无备注";
            this.labelbeizhu1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelbeizhu
            // 
            this.labelbeizhu.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelbeizhu.Location = new System.Drawing.Point(8, 46);
            this.labelbeizhu.Margin = new System.Windows.Forms.Padding(0);
            this.labelbeizhu.Name = "labelbeizhu";
            this.labelbeizhu.Size = new System.Drawing.Size(75, 22);
            this.labelbeizhu.TabIndex = 3;
            this.labelbeizhu.Text = "备注";
            this.labelbeizhu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelpersonarea1
            // 
            this.labelpersonarea1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelpersonarea1.Location = new System.Drawing.Point(118, 151);
            this.labelpersonarea1.Margin = new System.Windows.Forms.Padding(0);
            this.labelpersonarea1.Name = "labelpersonarea1";
            this.labelpersonarea1.Size = new System.Drawing.Size(89, 22);
            this.labelpersonarea1.TabIndex = 3;
            this.labelpersonarea1.Text = "重庆市渝北区";
            this.labelpersonarea1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labeldianzirenhao1
            // 
            this.labeldianzirenhao1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeldianzirenhao1.Location = new System.Drawing.Point(114, 121);
            this.labeldianzirenhao1.Margin = new System.Windows.Forms.Padding(0);
            this.labeldianzirenhao1.Name = "labeldianzirenhao1";
            this.labeldianzirenhao1.Size = new System.Drawing.Size(93, 22);
            this.labeldianzirenhao1.TabIndex = 3;
            this.labeldianzirenhao1.Text = "100000";
            this.labeldianzirenhao1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelpersonphone1
            // 
            this.labelpersonphone1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelpersonphone1.Location = new System.Drawing.Point(110, 101);
            this.labelpersonphone1.Margin = new System.Windows.Forms.Padding(0);
            this.labelpersonphone1.Name = "labelpersonphone1";
            this.labelpersonphone1.Size = new System.Drawing.Size(97, 22);
            this.labelpersonphone1.TabIndex = 3;
            this.labelpersonphone1.Text = "13800000000";
            this.labelpersonphone1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelemail1
            // 
            this.labelemail1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelemail1.Location = new System.Drawing.Point(98, 76);
            this.labelemail1.Margin = new System.Windows.Forms.Padding(0);
            this.labelemail1.Name = "labelemail1";
            this.labelemail1.Size = new System.Drawing.Size(109, 22);
            this.labelemail1.TabIndex = 3;
            this.labelemail1.Text = "user@mail.example";
            this.labelemail1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelqiyeshuoming
            // 
            this.labelqiyeshuoming.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelqiyeshuoming.Location = new System.Drawing.Point(184, 10);
            this.labelqiyeshuoming.Margin = new System.Windows.Forms.Padding(0);
            this.labelqiyeshuoming.Name = "labelqiyeshuoming";
            this.labelqiyeshuoming.Size = new System.Drawing.Size(159, 32);
            this.labelqiyeshuoming.TabIndex = 3;
            this.labelqiyeshuoming.Text = "向对方展示企业信息：";
            this.labelqiyeshuoming.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelshuoming
            // 
            this.labelshuoming.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelshuoming.Location = new System.Drawing.Point(9, 8);
            this.labelshuoming.Margin = new System.Windows.Forms.Padding(0);
            this.labelshuoming.Name = "labelshuoming";
            this.labelshuoming.Size = new System.Drawing.Size(148, 32);
            this.labelshuoming.TabIndex = 3;
            this.labelshuoming.Text = "请输入好友请求说明:";
            this.labelshuoming.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelpersoninfo
            // 
            this.labelpersoninfo.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelpersoninfo.Location = new System.Drawing.Point(8, 10);
            this.labelpersoninfo.Margin = new System.Windows.Forms.Padding(0);
            this.labelpersoninfo.Name = "labelpersoninfo";
            this.labelpersoninfo.Size = new System.Drawing.Size(75, 22);
            this.labelpersoninfo.TabIndex = 3;
            this.labelpersoninfo.Text = "个人信息";
            // 
            // pictureBoxfengexian
            // 
            this.pictureBoxfengexian.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxfengexian.Image")));
            this.pictureBoxfengexian.Location = new System.Drawing.Point(-4, 6);
            this.pictureBoxfengexian.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxfengexian.Name = "pictureBoxfengexian";
            this.pictureBoxfengexian.Size = new System.Drawing.Size(440, 2);
            this.pictureBoxfengexian.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxfengexian.TabIndex = 2;
            this.pictureBoxfengexian.TabStop = false;
            // 
            // pictureBoxxiugai
            // 
            this.pictureBoxxiugai.Image = global::solnotra.Properties.Resources.bei_zu_an_niu;
            this.pictureBoxxiugai.Location = new System.Drawing.Point(214, 50);
            this.pictureBoxxiugai.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxxiugai.Name = "pictureBoxxiugai";
            this.pictureBoxxiugai.Size = new System.Drawing.Size(15, 14);
            this.pictureBoxxiugai.TabIndex = 2;
            this.pictureBoxxiugai.TabStop = false;
            this.pictureBoxxiugai.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxxiugai_MouseDown);
            this.pictureBoxxiugai.MouseEnter += new System.EventHandler(this.pictureBoxxiugai_MouseEnter);
            this.pictureBoxxiugai.MouseLeave += new System.EventHandler(this.pictureBoxxiugai_MouseLeave);
            this.pictureBoxxiugai.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxxiugai_MouseUp);
            // 
            // labelqiyeinfo
            // 
            this.labelqiyeinfo.AutoSize = true;
            this.labelqiyeinfo.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelqiyeinfo.Location = new System.Drawing.Point(17, 9);
            this.labelqiyeinfo.Margin = new System.Windows.Forms.Padding(0);
            this.labelqiyeinfo.Name = "labelqiyeinfo";
            this.labelqiyeinfo.Size = new System.Drawing.Size(65, 20);
            this.labelqiyeinfo.TabIndex = 3;
            this.labelqiyeinfo.Text = "示例科技";
            // 
            // labelname
            // 
            this.labelname.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelname.Location = new System.Drawing.Point(31, 31);
            this.labelname.Margin = new System.Windows.Forms.Padding(0);
            this.labelname.Name = "labelname";
            this.labelname.Size = new System.Drawing.Size(37, 22);
            this.labelname.TabIndex = 3;
            this.labelname.Text = "姓名";
            this.labelname.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelname1
            // 
            this.labelname1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelname1.Location = new System.Drawing.Point(118, 27);
            this.labelname1.Margin = new System.Windows.Forms.Padding(0);
            this.labelname1.Name = "labelname1";
            this.labelname1.Size = new System.Drawing.Size(37, 22);
            this.labelname1.TabIndex = 3;
            this.labelname1.Text = "张三";
            this.labelname1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labeldepartment
            // 
            this.labeldepartment.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeldepartment.Location = new System.Drawing.Point(31, 53);
            this.labeldepartment.Margin = new System.Windows.Forms.Padding(0);
            this.labeldepartment.Name = "labeldepartment";
            this.labeldepartment.Size = new System.Drawing.Size(37, 22);
            this.labeldepartment.TabIndex = 3;
            this.labeldepartment.Text = "部门";
            this.labeldepartment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labeldepartment1
            // 
            this.labeldepartment1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeldepartment1.Location = new System.Drawing.Point(102, 50);
            this.labeldepartment1.Margin = new System.Windows.Forms.Padding(0);
            this.labeldepartment1.Name = "labeldepartment1";
            this.labeldepartment1.Size = new System.Drawing.Size(59, 22);
            this.labeldepartment1.TabIndex = 3;
            this.labeldepartment1.Text = "销售部";
            this.labeldepartment1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelposition
            // 
            this.labelposition.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelposition.Location = new System.Drawing.Point(31, 75);
            this.labelposition.Margin = new System.Windows.Forms.Padding(0);
            this.labelposition.Name = "labelposition";
            this.labelposition.Size = new System.Drawing.Size(37, 22);
            this.labelposition.TabIndex = 3;
            this.labelposition.Text = "职位";
            this.labelposition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelposition1
            // 
            this.labelposition1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelposition1.Location = new System.Drawing.Point(91, 71);
            this.labelposition1.Margin = new System.Windows.Forms.Padding(0);
            this.labelposition1.Name = "labelposition1";
            this.labelposition1.Size = new System.Drawing.Size(73, 22);
            this.labelposition1.TabIndex = 3;
            this.labelposition1.Text = "销售主管";
            this.labelposition1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labeladdress
            // 
            this.labeladdress.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeladdress.Location = new System.Drawing.Point(29, 97);
            this.labeladdress.Margin = new System.Windows.Forms.Padding(0);
            this.labeladdress.Name = "labeladdress";
            this.labeladdress.Size = new System.Drawing.Size(73, 22);
            this.labeladdress.TabIndex = 3;
            this.labeladdress.Text = "地址";
            this.labeladdress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labeladdress1
            // 
            this.labeladdress1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeladdress1.Location = new System.Drawing.Point(102, 96);
            this.labeladdress1.Margin = new System.Windows.Forms.Padding(0);
            this.labeladdress1.Name = "labeladdress1";
            this.labeladdress1.Size = new System.Drawing.Size(73, 22);
            this.labeladdress1.TabIndex = 3;
            this.labeladdress1.Text = "重庆市渝北";
            this.labeladdress1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labeltelephone
            // 
            this.labeltelephone.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltelephone.Location = new System.Drawing.Point(18, 119);
            this.labeltelephone.Margin = new System.Windows.Forms.Padding(0);
            this.labeltelephone.Name = "labeltelephone";
            this.labeltelephone.Size = new System.Drawing.Size(73, 22);
            this.labeltelephone.TabIndex = 3;
            this.labeltelephone.Text = "电话";
            this.labeltelephone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labeltelephone1
            // 
            this.labeltelephone1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltelephone1.Location = new System.Drawing.Point(91, 117);
            this.labeltelephone1.Margin = new System.Windows.Forms.Padding(0);
            this.labeltelephone1.Name = "labeltelephone1";
            this.labeltelephone1.Size = new System.Drawing.Size(73, 22);
            this.labeltelephone1.TabIndex = 3;
            this.labeltelephone1.Text = "023123456";
            this.labeltelephone1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelcompanyphone
            // 
            this.labelcompanyphone.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelcompanyphone.Location = new System.Drawing.Point(18, 139);
            this.labelcompanyphone.Margin = new System.Windows.Forms.Padding(0);
            this.labelcompanyphone.Name = "labelcompanyphone";
            this.labelcompanyphone.Size = new System.Drawing.Size(73, 22);
            this.labelcompanyphone.TabIndex = 3;
            this.labelcompanyphone.Text = "手机";
            this.labelcompanyphone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelcompanyphone1
            // 
            this.labelcompanyphone1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelcompanyphone1.Location = new System.Drawing.Point(82, 139);
            this.labelcompanyphone1.Margin = new System.Windows.Forms.Padding(0);
            this.labelcompanyphone1.Name = "labelcompanyphone1";
            this.labelcompanyphone1.Size = new System.Drawing.Size(73, 22);
            this.labelcompanyphone1.TabIndex = 3;
            this.labelcompanyphone1.Text = "13800000000";
            this.labelcompanyphone1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelwww
            // 
            this.labelwww.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelwww.Location = new System.Drawing.Point(17, 163);
            this.labelwww.Margin = new System.Windows.Forms.Padding(0);
            this.labelwww.Name = "labelwww";
            this.labelwww.Size = new System.Drawing.Size(73, 22);
            this.labelwww.TabIndex = 3;
            this.labelwww.Text = "网址";
            this.labelwww.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelwww1
            // 
            this.labelwww1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelwww1.Location = new System.Drawing.Point(88, 163);
            this.labelwww1.Margin = new System.Windows.Forms.Padding(0);
            this.labelwww1.Name = "labelwww1";
            this.labelwww1.Size = new System.Drawing.Size(73, 22);
            this.labelwww1.TabIndex = 3;
            this.labelwww1.Text = "www.baidu.com";
            this.labelwww1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelwww1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelwww1_MouseClick);
            this.labelwww1.MouseEnter += new System.EventHandler(this.labelwww1_MouseEnter);
            this.labelwww1.MouseLeave += new System.EventHandler(this.labelwww1_MouseLeave);
            // 
            // paneldelete
            // 
            this.paneldelete.BackgroundImage = global::solnotra.Properties.Resources.hong_xian_an_niu_1;
            this.paneldelete.Controls.Add(this.labeldeletefriend);
            this.paneldelete.Location = new System.Drawing.Point(318, 521);
            this.paneldelete.Margin = new System.Windows.Forms.Padding(0);
            this.paneldelete.Name = "paneldelete";
            this.paneldelete.Size = new System.Drawing.Size(94, 30);
            this.paneldelete.TabIndex = 40;
            // 
            // labeldeletefriend
            // 
            this.labeldeletefriend.BackColor = System.Drawing.Color.Transparent;
            this.labeldeletefriend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labeldeletefriend.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeldeletefriend.Location = new System.Drawing.Point(0, 0);
            this.labeldeletefriend.Margin = new System.Windows.Forms.Padding(0);
            this.labeldeletefriend.Name = "labeldeletefriend";
            this.labeldeletefriend.Size = new System.Drawing.Size(94, 30);
            this.labeldeletefriend.TabIndex = 0;
            this.labeldeletefriend.Text = "删除好友";
            this.labeldeletefriend.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labeldeletefriend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labeldeletefriend_MouseDown);
            this.labeldeletefriend.MouseEnter += new System.EventHandler(this.labeldeletefriend_MouseEnter);
            this.labeldeletefriend.MouseLeave += new System.EventHandler(this.labeldeletefriend_MouseLeave);
            this.labeldeletefriend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labeldeletefriend_MouseUp);
            // 
            // panelcancel
            // 
            this.panelcancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelcancel.BackgroundImage")));
            this.panelcancel.Controls.Add(this.labelcancel);
            this.panelcancel.Location = new System.Drawing.Point(106, 521);
            this.panelcancel.Margin = new System.Windows.Forms.Padding(0);
            this.panelcancel.Name = "panelcancel";
            this.panelcancel.Size = new System.Drawing.Size(94, 30);
            this.panelcancel.TabIndex = 40;
            this.panelcancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseDown);
            this.panelcancel.MouseEnter += new System.EventHandler(this.labelcancel_MouseEnter);
            this.panelcancel.MouseLeave += new System.EventHandler(this.labelcancel_MouseLeave);
            this.panelcancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseUp);
            // 
            // labelcancel
            // 
            this.labelcancel.BackColor = System.Drawing.Color.Transparent;
            this.labelcancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelcancel.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelcancel.Location = new System.Drawing.Point(0, 0);
            this.labelcancel.Margin = new System.Windows.Forms.Padding(0);
            this.labelcancel.Name = "labelcancel";
            this.labelcancel.Size = new System.Drawing.Size(94, 30);
            this.labelcancel.TabIndex = 0;
            this.labelcancel.Text = "取消";
            this.labelcancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelcancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseDown);
            this.labelcancel.MouseEnter += new System.EventHandler(this.labelcancel_MouseEnter);
            this.labelcancel.MouseLeave += new System.EventHandler(this.labelcancel_MouseLeave);
            this.labelcancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseUp);
            // 
            // panelsendmessage
            // 
            this.panelsendmessage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelsendmessage.BackgroundImage")));
            this.panelsendmessage.Controls.Add(this.labelsendmessage);
            this.panelsendmessage.Location = new System.Drawing.Point(209, 521);
            this.panelsendmessage.Margin = new System.Windows.Forms.Padding(0);
            this.panelsendmessage.Name = "panelsendmessage";
            this.panelsendmessage.Size = new System.Drawing.Size(94, 30);
            this.panelsendmessage.TabIndex = 40;
            this.panelsendmessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseDown);
            this.panelsendmessage.MouseEnter += new System.EventHandler(this.labelcancel_MouseEnter);
            this.panelsendmessage.MouseLeave += new System.EventHandler(this.labelcancel_MouseLeave);
            this.panelsendmessage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelsendmessage_MouseUp);
            // 
            // labelsendmessage
            // 
            this.labelsendmessage.BackColor = System.Drawing.Color.Transparent;
            this.labelsendmessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelsendmessage.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelsendmessage.Location = new System.Drawing.Point(0, 0);
            this.labelsendmessage.Margin = new System.Windows.Forms.Padding(0);
            this.labelsendmessage.Name = "labelsendmessage";
            this.labelsendmessage.Size = new System.Drawing.Size(94, 30);
            this.labelsendmessage.TabIndex = 0;
            this.labelsendmessage.Text = "发消息";
            this.labelsendmessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelsendmessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseDown);
            this.labelsendmessage.MouseEnter += new System.EventHandler(this.labelcancel_MouseEnter);
            this.labelsendmessage.MouseLeave += new System.EventHandler(this.labelcancel_MouseLeave);
            this.labelsendmessage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelsendmessage_MouseUp);
            // 
            // paneladdfriend
            // 
            this.paneladdfriend.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("paneladdfriend.BackgroundImage")));
            this.paneladdfriend.Controls.Add(this.labeladdfriend);
            this.paneladdfriend.Location = new System.Drawing.Point(273, 482);
            this.paneladdfriend.Margin = new System.Windows.Forms.Padding(0);
            this.paneladdfriend.Name = "paneladdfriend";
            this.paneladdfriend.Size = new System.Drawing.Size(94, 30);
            this.paneladdfriend.TabIndex = 40;
            this.paneladdfriend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseDown);
            this.paneladdfriend.MouseEnter += new System.EventHandler(this.labelcancel_MouseEnter);
            this.paneladdfriend.MouseLeave += new System.EventHandler(this.labelcancel_MouseLeave);
            this.paneladdfriend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labeladd_MouseUp);
            // 
            // labeladdfriend
            // 
            this.labeladdfriend.BackColor = System.Drawing.Color.Transparent;
            this.labeladdfriend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labeladdfriend.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeladdfriend.Location = new System.Drawing.Point(0, 0);
            this.labeladdfriend.Margin = new System.Windows.Forms.Padding(0);
            this.labeladdfriend.Name = "labeladdfriend";
            this.labeladdfriend.Size = new System.Drawing.Size(94, 30);
            this.labeladdfriend.TabIndex = 0;
            this.labeladdfriend.Text = "添加好友";
            this.labeladdfriend.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labeladdfriend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseDown);
            this.labeladdfriend.MouseEnter += new System.EventHandler(this.labelcancel_MouseEnter);
            this.labeladdfriend.MouseLeave += new System.EventHandler(this.labelcancel_MouseLeave);
            this.labeladdfriend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labeladd_MouseUp);
            // 
            // panelperosnal
            // 
            this.panelperosnal.Controls.Add(this.labelbeizhu);
            this.panelperosnal.Controls.Add(this.labelpersoninfo);
            this.panelperosnal.Controls.Add(this.labelemail1);
            this.panelperosnal.Controls.Add(this.labelpersonphone1);
            this.panelperosnal.Controls.Add(this.labeldianzirenhao1);
            this.panelperosnal.Controls.Add(this.panelxiugai);
            this.panelperosnal.Controls.Add(this.labelpersonarea1);
            this.panelperosnal.Controls.Add(this.labelbeizhu1);
            this.panelperosnal.Controls.Add(this.labelpersonarea);
            this.panelperosnal.Controls.Add(this.labelemail);
            this.panelperosnal.Controls.Add(this.labeldianzirenhao);
            this.panelperosnal.Controls.Add(this.labelpersonphone);
            this.panelperosnal.Controls.Add(this.pictureBoxxiugai);
            this.panelperosnal.Location = new System.Drawing.Point(196, 123);
            this.panelperosnal.Name = "panelperosnal";
            this.panelperosnal.Size = new System.Drawing.Size(232, 203);
            this.panelperosnal.TabIndex = 45;
            // 
            // panelcompany
            // 
            this.panelcompany.Controls.Add(this.labelconcerd);
            this.panelcompany.Controls.Add(this.labelqiyeinfo);
            this.panelcompany.Controls.Add(this.panelyirenzheng);
            this.panelcompany.Controls.Add(this.labelname1);
            this.panelcompany.Controls.Add(this.labelname);
            this.panelcompany.Controls.Add(this.labeldepartment);
            this.panelcompany.Controls.Add(this.labeldepartment1);
            this.panelcompany.Controls.Add(this.labelposition);
            this.panelcompany.Controls.Add(this.labelposition1);
            this.panelcompany.Controls.Add(this.labeladdress1);
            this.panelcompany.Controls.Add(this.labeladdress);
            this.panelcompany.Controls.Add(this.labeltelephone);
            this.panelcompany.Controls.Add(this.labeltelephone1);
            this.panelcompany.Controls.Add(this.labelwww1);
            this.panelcompany.Controls.Add(this.labelcompanyphone1);
            this.panelcompany.Controls.Add(this.labelwww);
            this.panelcompany.Controls.Add(this.labelcompanyphone);
            this.panelcompany.Location = new System.Drawing.Point(-8, 136);
            this.panelcompany.Name = "panelcompany";
            this.panelcompany.Size = new System.Drawing.Size(188, 190);
            this.panelcompany.TabIndex = 46;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.danXuanKuang1);
            this.panel1.Controls.Add(this.labelshuoming);
            this.panel1.Controls.Add(this.labelshophone);
            this.panel1.Controls.Add(this.labelqiyeshuoming);
            this.panel1.Controls.Add(this.panelshuoming);
            this.panel1.Controls.Add(this.companyCombox1);
            this.panel1.Controls.Add(this.pictureBoxfengexian);
            this.panel1.Location = new System.Drawing.Point(-5, 332);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(440, 141);
            this.panel1.TabIndex = 47;
            // 
            // danXuanKuang1
            // 
            this.danXuanKuang1.Location = new System.Drawing.Point(389, 62);
            this.danXuanKuang1.Margin = new System.Windows.Forms.Padding(0);
            this.danXuanKuang1.Name = "danXuanKuang1";
            this.danXuanKuang1.Size = new System.Drawing.Size(18, 18);
            this.danXuanKuang1.TabIndex = 43;
            // 
            // labelshophone
            // 
            this.labelshophone.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelshophone.Location = new System.Drawing.Point(305, 8);
            this.labelshophone.Margin = new System.Windows.Forms.Padding(0);
            this.labelshophone.Name = "labelshophone";
            this.labelshophone.Size = new System.Drawing.Size(160, 32);
            this.labelshophone.TabIndex = 3;
            this.labelshophone.Text = "向对方展示手机号：";
            this.labelshophone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // companyCombox1
            // 
            this.companyCombox1.BackColor = System.Drawing.Color.White;
            this.companyCombox1.Content = "示例智能科技有限公司";
            this.companyCombox1.ImageDropDown1 = ((System.Drawing.Image)(resources.GetObject("companyCombox1.ImageDropDown1")));
            this.companyCombox1.ImageDropDown2 = ((System.Drawing.Image)(resources.GetObject("companyCombox1.ImageDropDown2")));
            this.companyCombox1.ImageDropDown3 = ((System.Drawing.Image)(resources.GetObject("companyCombox1.ImageDropDown3")));
            this.companyCombox1.Items = ((System.Collections.Generic.List<string>)(resources.GetObject("companyCombox1.Items")));
            this.companyCombox1.LeftMargin = 10;
            this.companyCombox1.Location = new System.Drawing.Point(13, 95);
            this.companyCombox1.Margin = new System.Windows.Forms.Padding(0);
            this.companyCombox1.Name = "companyCombox1";
            this.companyCombox1.RightMargin = 0;
            this.companyCombox1.Size = new System.Drawing.Size(360, 40);
            this.companyCombox1.SizeDropDown = new System.Drawing.Size(38, 40);
            this.companyCombox1.TabIndex = 42;
            // 
            // FriendPersonCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(440, 560);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.paneladdfriend);
            this.Controls.Add(this.panelsendmessage);
            this.Controls.Add(this.panelcompany);
            this.Controls.Add(this.panelperosnal);
            this.Controls.Add(this.paneltop);
            this.Controls.Add(this.paneldelete);
            this.Controls.Add(this.panelcancel);
            this.Controls.Add(this.panelsend);
            this.Name = "FriendPersonCard";
            this.Text = "PersonCard";
            this.Load += new System.EventHandler(this.PersonCard_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AddFriendPersonCard_MouseClick);
            this.panelxiugai.ResumeLayout(false);
            this.panelxiugai.PerformLayout();
            this.paneltop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxtouxiang)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxtebie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfasongmingpian)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
            this.panelyirenzheng.ResumeLayout(false);
            this.panelyirenzheng.PerformLayout();
            this.panelshuoming.ResumeLayout(false);
            this.panelshuoming.PerformLayout();
            this.panelsend.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfengexian)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxxiugai)).EndInit();
            this.paneldelete.ResumeLayout(false);
            this.panelcancel.ResumeLayout(false);
            this.panelsendmessage.ResumeLayout(false);
            this.paneladdfriend.ResumeLayout(false);
            this.panelperosnal.ResumeLayout(false);
            this.panelcompany.ResumeLayout(false);
            this.panelcompany.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox pictureBoxtouxiang;
        private System.Windows.Forms.Label labelnickname;
        private System.Windows.Forms.PictureBox pictureBoxsex;
        private System.Windows.Forms.PictureBox pictureBoxtebie;
        private System.Windows.Forms.PictureBox pictureBoxfasongmingpian;
        private System.Windows.Forms.Label labelpersoninfo;
        private System.Windows.Forms.Label labelbeizhu;
        private System.Windows.Forms.Label labelemail;
        private System.Windows.Forms.Label labelpersonphone;
        private System.Windows.Forms.Label labeldianzirenhao;
        private System.Windows.Forms.Label labelpersonarea;
        private System.Windows.Forms.Label labelemail1;
        private System.Windows.Forms.Label labelpersonphone1;
        private System.Windows.Forms.Label labeldianzirenhao1;
        private System.Windows.Forms.Label labelpersonarea1;
        private System.Windows.Forms.PictureBox pictureBoxclose;
        private System.Windows.Forms.Label labelbeizhu1;
        private System.Windows.Forms.Panel panelsend;
        private System.Windows.Forms.Label labelsend;
        private System.Windows.Forms.Label labelshuoming;
        private System.Windows.Forms.TextBox textBoxshuoming;
        private System.Windows.Forms.Panel panelshuoming;
        private System.Windows.Forms.Label labelqiyeshuoming;
        private solnotra.CustomControl.CompanyCombox companyCombox1;
        private System.Windows.Forms.PictureBox pictureBoxxiugai;
        private System.Windows.Forms.PictureBox pictureBoxfengexian;
        private System.Windows.Forms.Panel paneltop;
        private System.Windows.Forms.Panel panelxiugai;
        private System.Windows.Forms.TextBox textBoxbeuizhu;
        private System.Windows.Forms.Label labelqiyeinfo;
        private System.Windows.Forms.Label labelname;
        private System.Windows.Forms.Label labelname1;
        private System.Windows.Forms.Label labeldepartment;
        private System.Windows.Forms.Label labeldepartment1;
        private System.Windows.Forms.Label labelposition;
        private System.Windows.Forms.Label labelposition1;
        private System.Windows.Forms.Label labeladdress;
        private System.Windows.Forms.Label labeladdress1;
        private System.Windows.Forms.Label labeltelephone;
        private System.Windows.Forms.Label labeltelephone1;
        private System.Windows.Forms.Label labelcompanyphone;
        private System.Windows.Forms.Label labelcompanyphone1;
        private System.Windows.Forms.Label labelwww;
        private System.Windows.Forms.Label labelwww1;
        private System.Windows.Forms.Panel paneldelete;
        private System.Windows.Forms.Label labeldeletefriend;
        private System.Windows.Forms.Panel panelcancel;
        private System.Windows.Forms.Label labelcancel;
        private System.Windows.Forms.Panel panelsendmessage;
        private System.Windows.Forms.Label labelsendmessage;
        private System.Windows.Forms.Panel paneladdfriend;
        private System.Windows.Forms.Label labeladdfriend;
        private System.Windows.Forms.Panel panelperosnal;
        private System.Windows.Forms.Panel panelcompany;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelyirenzheng;
        private System.Windows.Forms.Label labelrenzheng;
        private System.Windows.Forms.Label labelconcerd;
        private solnotra.CustomControl.DanXuanKuang danXuanKuang1;
        private System.Windows.Forms.Label labelshophone;
    }
}

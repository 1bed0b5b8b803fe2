namespace solnotra
{
    partial class GroupInfoForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupInfoForm));
            this.labeltitle = new System.Windows.Forms.Label();
            this.labelgroupname = new System.Windows.Forms.Label();
            this.labelcompanyname = new System.Windows.Forms.Label();
            this.Groupnickname = new System.Windows.Forms.Label();
            this.labelgroupmanger = new System.Windows.Forms.Label();
            this.labelonlygroupmanger = new System.Windows.Forms.Label();
            this.labelnotdisturb = new System.Windows.Forms.Label();
            this.labelzhiding = new System.Windows.Forms.Label();
            this.labelyanzheng = new System.Windows.Forms.Label();
            this.labelnewview = new System.Windows.Forms.Label();
            this.labelgroupnum = new System.Windows.Forms.Label();
            this.labeladnew = new System.Windows.Forms.Label();
            this.panelsearch = new System.Windows.Forms.Panel();
            this.panelsearchsub = new System.Windows.Forms.Panel();
            this.textBoxsearch = new System.Windows.Forms.TextBox();
            this.pictureBoxsearch = new System.Windows.Forms.PictureBox();
            this.panelexit = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.paneldepartment = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBoxxiugaiqun = new System.Windows.Forms.PictureBox();
            this.panelxiugainickname = new System.Windows.Forms.Panel();
            this.textBoxxiugainickname = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panelxiugaiqun = new System.Windows.Forms.Panel();
            this.textBoxxiugaiqun = new System.Windows.Forms.TextBox();
            this.pictureBoxgroup = new System.Windows.Forms.PictureBox();
            this.pictureBoxclose = new System.Windows.Forms.PictureBox();
            this.pictureBoxxiunickname = new System.Windows.Forms.PictureBox();
            this.notdisturb1 = new solnotra.CustomControl.DanXuanKuang();
            this.newview1 = new solnotra.CustomControl.DanXuanKuang();
            this.yanzheng1 = new solnotra.CustomControl.DanXuanKuang();
            this.zhiding1 = new solnotra.CustomControl.DanXuanKuang();
            this.onlygroupmanger1 = new solnotra.CustomControl.DanXuanKuang();
            this.labelGroupnickname1 = new System.Windows.Forms.Label();
            this.groupImage2 = new _CustomChatPanel.GroupImage.GroupImage();
            this.panelsearch.SuspendLayout();
            this.panelsearchsub.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).BeginInit();
            this.panelexit.SuspendLayout();
            this.paneldepartment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxxiugaiqun)).BeginInit();
            this.panelxiugainickname.SuspendLayout();
            this.panelxiugaiqun.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxgroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxxiunickname)).BeginInit();
            this.SuspendLayout();
            // 
            // labeltitle
            // 
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltitle.ForeColor = System.Drawing.Color.Black;
            this.labeltitle.Location = new System.Drawing.Point(0, 0);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.labeltitle.Size = new System.Drawing.Size(150, 30);
            this.labeltitle.TabIndex = 0;
            this.labeltitle.Text = "群详情";
            this.labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelgroupname
            // 
            this.labelgroupname.AutoSize = true;
            this.labelgroupname.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelgroupname.ForeColor = System.Drawing.Color.Black;
            this.labelgroupname.Location = new System.Drawing.Point(62, 30);
            this.labelgroupname.Margin = new System.Windows.Forms.Padding(0);
            this.labelgroupname.Name = "labelgroupname";
            this.labelgroupname.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.labelgroupname.Size = new System.Drawing.Size(60, 20);
            this.labelgroupname.TabIndex = 0;
            this.labelgroupname.Text = "销售部";
            this.labelgroupname.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelcompanyname
            // 
            this.labelcompanyname.AutoSize = true;
            this.labelcompanyname.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelcompanyname.ForeColor = System.Drawing.Color.Black;
            this.labelcompanyname.Location = new System.Drawing.Point(51, 58);
            this.labelcompanyname.Margin = new System.Windows.Forms.Padding(0);
            this.labelcompanyname.Name = "labelcompanyname";
            this.labelcompanyname.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.labelcompanyname.Size = new System.Drawing.Size(186, 20);
            this.labelcompanyname.TabIndex = 0;
            this.labelcompanyname.Text = "示例企业名称";
            this.labelcompanyname.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Groupnickname
            // 
            this.Groupnickname.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Groupnickname.ForeColor = System.Drawing.Color.Black;
            this.Groupnickname.Location = new System.Drawing.Point(37, 151);
            this.Groupnickname.Margin = new System.Windows.Forms.Padding(0);
            this.Groupnickname.Name = "Groupnickname";
            this.Groupnickname.Size = new System.Drawing.Size(100, 30);
            this.Groupnickname.TabIndex = 48;
            this.Groupnickname.Text = "我在本群的昵称";
            this.Groupnickname.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelgroupmanger
            // 
            this.labelgroupmanger.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelgroupmanger.ForeColor = System.Drawing.Color.Black;
            this.labelgroupmanger.Location = new System.Drawing.Point(46, 110);
            this.labelgroupmanger.Margin = new System.Windows.Forms.Padding(0);
            this.labelgroupmanger.Name = "labelgroupmanger";
            this.labelgroupmanger.Size = new System.Drawing.Size(200, 30);
            this.labelgroupmanger.TabIndex = 48;
            this.labelgroupmanger.Text = "群主";
            this.labelgroupmanger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelonlygroupmanger
            // 
            this.labelonlygroupmanger.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelonlygroupmanger.ForeColor = System.Drawing.Color.Black;
            this.labelonlygroupmanger.Location = new System.Drawing.Point(37, 202);
            this.labelonlygroupmanger.Margin = new System.Windows.Forms.Padding(0);
            this.labelonlygroupmanger.Name = "labelonlygroupmanger";
            this.labelonlygroupmanger.Size = new System.Drawing.Size(100, 30);
            this.labelonlygroupmanger.TabIndex = 48;
            this.labelonlygroupmanger.Text = "仅群主可管理";
            this.labelonlygroupmanger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelnotdisturb
            // 
            this.labelnotdisturb.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelnotdisturb.ForeColor = System.Drawing.Color.Black;
            this.labelnotdisturb.Location = new System.Drawing.Point(37, 241);
            this.labelnotdisturb.Margin = new System.Windows.Forms.Padding(0);
            this.labelnotdisturb.Name = "labelnotdisturb";
            this.labelnotdisturb.Size = new System.Drawing.Size(100, 30);
            this.labelnotdisturb.TabIndex = 48;
            this.labelnotdisturb.Text = "消息免打扰";
            this.labelnotdisturb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelzhiding
            // 
            this.labelzhiding.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelzhiding.ForeColor = System.Drawing.Color.Black;
            this.labelzhiding.Location = new System.Drawing.Point(37, 265);
            this.labelzhiding.Margin = new System.Windows.Forms.Padding(0);
            this.labelzhiding.Name = "labelzhiding";
            this.labelzhiding.Size = new System.Drawing.Size(100, 30);
            this.labelzhiding.TabIndex = 48;
            this.labelzhiding.Text = "群置顶";
            this.labelzhiding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelyanzheng
            // 
            this.labelyanzheng.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelyanzheng.ForeColor = System.Drawing.Color.Black;
            this.labelyanzheng.Location = new System.Drawing.Point(37, 295);
            this.labelyanzheng.Margin = new System.Windows.Forms.Padding(0);
            this.labelyanzheng.Name = "labelyanzheng";
            this.labelyanzheng.Size = new System.Drawing.Size(100, 30);
            this.labelyanzheng.TabIndex = 48;
            this.labelyanzheng.Text = "入群验证";
            this.labelyanzheng.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelnewview
            // 
            this.labelnewview.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelnewview.ForeColor = System.Drawing.Color.Black;
            this.labelnewview.Location = new System.Drawing.Point(37, 334);
            this.labelnewview.Margin = new System.Windows.Forms.Padding(0);
            this.labelnewview.Name = "labelnewview";
            this.labelnewview.Size = new System.Drawing.Size(126, 30);
            this.labelnewview.TabIndex = 48;
            this.labelnewview.Text = "新成员可看聊天记录";
            this.labelnewview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelgroupnum
            // 
            this.labelgroupnum.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelgroupnum.ForeColor = System.Drawing.Color.Black;
            this.labelgroupnum.Location = new System.Drawing.Point(37, 373);
            this.labelgroupnum.Margin = new System.Windows.Forms.Padding(0);
            this.labelgroupnum.Name = "labelgroupnum";
            this.labelgroupnum.Size = new System.Drawing.Size(100, 34);
            this.labelgroupnum.TabIndex = 48;
            this.labelgroupnum.Text = "群成员：8人";
            this.labelgroupnum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labeladnew
            // 
            this.labeladnew.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labeladnew.ForeColor = System.Drawing.Color.Black;
            this.labeladnew.Location = new System.Drawing.Point(202, 361);
            this.labeladnew.Margin = new System.Windows.Forms.Padding(0);
            this.labeladnew.Name = "labeladnew";
            this.labeladnew.Size = new System.Drawing.Size(68, 34);
            this.labeladnew.TabIndex = 48;
            this.labeladnew.Text = "添加新成员";
            this.labeladnew.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labeladnew.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labeladnew_MouseClick);
            this.labeladnew.MouseEnter += new System.EventHandler(this.labeladnew_MouseEnter);
            this.labeladnew.MouseLeave += new System.EventHandler(this.labeladnew_MouseLeave);
            // 
            // panelsearch
            // 
            this.panelsearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelsearch.Controls.Add(this.panelsearchsub);
            this.panelsearch.Location = new System.Drawing.Point(14, 403);
            this.panelsearch.Margin = new System.Windows.Forms.Padding(0);
            this.panelsearch.Name = "panelsearch";
            this.panelsearch.Size = new System.Drawing.Size(288, 24);
            this.panelsearch.TabIndex = 49;
            // 
            // panelsearchsub
            // 
            this.panelsearchsub.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelsearchsub.BackColor = System.Drawing.Color.White;
            this.panelsearchsub.Controls.Add(this.textBoxsearch);
            this.panelsearchsub.Controls.Add(this.pictureBoxsearch);
            this.panelsearchsub.Location = new System.Drawing.Point(13, 0);
            this.panelsearchsub.Margin = new System.Windows.Forms.Padding(0);
            this.panelsearchsub.Name = "panelsearchsub";
            this.panelsearchsub.Size = new System.Drawing.Size(262, 24);
            this.panelsearchsub.TabIndex = 0;
            // 
            // textBoxsearch
            // 
            this.textBoxsearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxsearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxsearch.Location = new System.Drawing.Point(31, 2);
            this.textBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxsearch.Name = "textBoxsearch";
            this.textBoxsearch.Size = new System.Drawing.Size(231, 18);
            this.textBoxsearch.TabIndex = 2;
            this.textBoxsearch.Text = "搜索";
            this.textBoxsearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxsearch_MouseClick);
            this.textBoxsearch.TextChanged += new System.EventHandler(this.textBoxsearch_TextChanged);
            this.textBoxsearch.MouseEnter += new System.EventHandler(this.textBoxsearch_MouseEnter);
            this.textBoxsearch.MouseLeave += new System.EventHandler(this.textBoxsearch_MouseLeave);
            // 
            // pictureBoxsearch
            // 
            this.pictureBoxsearch.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxsearch.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxsearch.Image")));
            this.pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
            this.pictureBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsearch.Name = "pictureBoxsearch";
            this.pictureBoxsearch.Size = new System.Drawing.Size(13, 14);
            this.pictureBoxsearch.TabIndex = 1;
            this.pictureBoxsearch.TabStop = false;
            // 
            // panelexit
            // 
            this.panelexit.BackgroundImage = solnotra.Properties.Resources.duan_kai_1;
            this.panelexit.Controls.Add(this.label10);
            this.panelexit.Location = new System.Drawing.Point(145, 202);
            this.panelexit.Margin = new System.Windows.Forms.Padding(0);
            this.panelexit.Name = "panelexit";
            this.panelexit.Size = new System.Drawing.Size(118, 30);
            this.panelexit.TabIndex = 50;
            this.panelexit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label10_MouseDown);
            this.panelexit.MouseEnter += new System.EventHandler(this.label10_MouseEnter);
            this.panelexit.MouseLeave += new System.EventHandler(this.label10_MouseLeave);
            this.panelexit.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label10_MouseUp);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label10.ForeColor = System.Drawing.Color.Maroon;
            this.label10.Location = new System.Drawing.Point(0, 0);
            this.label10.Margin = new System.Windows.Forms.Padding(0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(118, 30);
            this.label10.TabIndex = 0;
            this.label10.Text = "退出群聊";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label10_MouseDown);
            this.label10.MouseEnter += new System.EventHandler(this.label10_MouseEnter);
            this.label10.MouseLeave += new System.EventHandler(this.label10_MouseLeave);
            this.label10.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label10_MouseUp);
            // 
            // paneldepartment
            // 
            this.paneldepartment.BackgroundImage = solnotra.Properties.Resources._10px_zi_ti_di_kuang_huang;
            this.paneldepartment.Controls.Add(this.label1);
            this.paneldepartment.Location = new System.Drawing.Point(205, 81);
            this.paneldepartment.Margin = new System.Windows.Forms.Padding(0);
            this.paneldepartment.Name = "paneldepartment";
            this.paneldepartment.Size = new System.Drawing.Size(30, 16);
            this.paneldepartment.TabIndex = 47;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 16);
            this.label1.TabIndex = 48;
            this.label1.Text = "部门";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBoxxiugaiqun
            // 
            this.pictureBoxxiugaiqun.Image = solnotra.Properties.Resources.bei_zu_an_niu;
            this.pictureBoxxiugaiqun.Location = new System.Drawing.Point(310, 34);
            this.pictureBoxxiugaiqun.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxxiugaiqun.Name = "pictureBoxxiugaiqun";
            this.pictureBoxxiugaiqun.Size = new System.Drawing.Size(15, 14);
            this.pictureBoxxiugaiqun.TabIndex = 46;
            this.pictureBoxxiugaiqun.TabStop = false;
            this.pictureBoxxiugaiqun.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxxiugaiqun_MouseDown);
            this.pictureBoxxiugaiqun.MouseEnter += new System.EventHandler(this.pictureBoxxiugaiqun_MouseEnter);
            this.pictureBoxxiugaiqun.MouseLeave += new System.EventHandler(this.pictureBoxxiugaiqun_MouseLeave);
            this.pictureBoxxiugaiqun.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxxiugaiqun_MouseUp);
            // 
            // panelxiugainickname
            // 
            this.panelxiugainickname.BackgroundImage = solnotra.Properties.Resources.bei_zhu_kuang_3;
            this.panelxiugainickname.Controls.Add(this.textBoxxiugainickname);
            this.panelxiugainickname.Controls.Add(this.textBox1);
            this.panelxiugainickname.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.panelxiugainickname.Location = new System.Drawing.Point(129, 271);
            this.panelxiugainickname.Margin = new System.Windows.Forms.Padding(0);
            this.panelxiugainickname.Name = "panelxiugainickname";
            this.panelxiugainickname.Size = new System.Drawing.Size(124, 22);
            this.panelxiugainickname.TabIndex = 45;
            // 
            // textBoxxiugainickname
            // 
            this.textBoxxiugainickname.BackColor = System.Drawing.Color.White;
            this.textBoxxiugainickname.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxxiugainickname.ForeColor = System.Drawing.Color.Black;
            this.textBoxxiugainickname.Location = new System.Drawing.Point(7, 4);
            this.textBoxxiugainickname.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxxiugainickname.Name = "textBoxxiugainickname";
            this.textBoxxiugainickname.Size = new System.Drawing.Size(87, 18);
            this.textBoxxiugainickname.TabIndex = 1;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(26, 30);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 18);
            this.textBox1.TabIndex = 0;
            // 
            // panelxiugaiqun
            // 
            this.panelxiugaiqun.BackgroundImage = solnotra.Properties.Resources.bei_zhu_kuang_2;
            this.panelxiugaiqun.Controls.Add(this.textBoxxiugaiqun);
            this.panelxiugaiqun.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.panelxiugaiqun.Location = new System.Drawing.Point(129, 30);
            this.panelxiugaiqun.Margin = new System.Windows.Forms.Padding(0);
            this.panelxiugaiqun.Name = "panelxiugaiqun";
            this.panelxiugaiqun.Size = new System.Drawing.Size(172, 20);
            this.panelxiugaiqun.TabIndex = 45;
            // 
            // textBoxxiugaiqun
            // 
            this.textBoxxiugaiqun.BackColor = System.Drawing.Color.White;
            this.textBoxxiugaiqun.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxxiugaiqun.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxxiugaiqun.ForeColor = System.Drawing.Color.Black;
            this.textBoxxiugaiqun.Location = new System.Drawing.Point(16, 0);
            this.textBoxxiugaiqun.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxxiugaiqun.Name = "textBoxxiugaiqun";
            this.textBoxxiugaiqun.Size = new System.Drawing.Size(134, 18);
            this.textBoxxiugaiqun.TabIndex = 1;
            // 
            // pictureBoxgroup
            // 
            this.pictureBoxgroup.Image = solnotra.Properties.Resources.qun_mo_ren_38X38;
            this.pictureBoxgroup.Location = new System.Drawing.Point(13, 34);
            this.pictureBoxgroup.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxgroup.Name = "pictureBoxgroup";
            this.pictureBoxgroup.Size = new System.Drawing.Size(38, 38);
            this.pictureBoxgroup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxgroup.TabIndex = 2;
            this.pictureBoxgroup.TabStop = false;
            // 
            // pictureBoxclose
            // 
            this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_4;
            this.pictureBoxclose.Location = new System.Drawing.Point(310, 0);
            this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxclose.Name = "pictureBoxclose";
            this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxclose.TabIndex = 1;
            this.pictureBoxclose.TabStop = false;
            this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // pictureBoxxiunickname
            // 
            this.pictureBoxxiunickname.Image = solnotra.Properties.Resources.bei_zu_an_niu;
            this.pictureBoxxiunickname.Location = new System.Drawing.Point(334, 154);
            this.pictureBoxxiunickname.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxxiunickname.Name = "pictureBoxxiunickname";
            this.pictureBoxxiunickname.Size = new System.Drawing.Size(15, 14);
            this.pictureBoxxiunickname.TabIndex = 46;
            this.pictureBoxxiunickname.TabStop = false;
            this.pictureBoxxiunickname.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxxiuninicheng_MouseDown);
            this.pictureBoxxiunickname.MouseEnter += new System.EventHandler(this.pictureBoxxiuninicheng_MouseEnter);
            this.pictureBoxxiunickname.MouseLeave += new System.EventHandler(this.pictureBoxxiuninicheng_MouseLeave);
            this.pictureBoxxiunickname.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxxiuninicheng_MouseUp);
            // 
            // notdisturb1
            // 
            this.notdisturb1.Location = new System.Drawing.Point(284, 232);
            this.notdisturb1.Margin = new System.Windows.Forms.Padding(0);
            this.notdisturb1.Name = "notdisturb1";
            this.notdisturb1.Size = new System.Drawing.Size(18, 18);
            this.notdisturb1.TabIndex = 55;
            // 
            // newview1
            // 
            this.newview1.Location = new System.Drawing.Point(296, 334);
            this.newview1.Margin = new System.Windows.Forms.Padding(0);
            this.newview1.Name = "newview1";
            this.newview1.Size = new System.Drawing.Size(18, 18);
            this.newview1.TabIndex = 54;
            // 
            // yanzheng1
            // 
            this.yanzheng1.Location = new System.Drawing.Point(296, 307);
            this.yanzheng1.Margin = new System.Windows.Forms.Padding(0);
            this.yanzheng1.Name = "yanzheng1";
            this.yanzheng1.Size = new System.Drawing.Size(18, 18);
            this.yanzheng1.TabIndex = 53;
            // 
            // zhiding1
            // 
            this.zhiding1.Location = new System.Drawing.Point(296, 265);
            this.zhiding1.Margin = new System.Windows.Forms.Padding(0);
            this.zhiding1.Name = "zhiding1";
            this.zhiding1.Size = new System.Drawing.Size(18, 18);
            this.zhiding1.TabIndex = 52;
            // 
            // onlygroupmanger1
            // 
            this.onlygroupmanger1.Location = new System.Drawing.Point(296, 214);
            this.onlygroupmanger1.Margin = new System.Windows.Forms.Padding(0);
            this.onlygroupmanger1.Name = "onlygroupmanger1";
            this.onlygroupmanger1.Size = new System.Drawing.Size(18, 18);
            this.onlygroupmanger1.TabIndex = 51;
            // 
            // labelGroupnickname1
            // 
            this.labelGroupnickname1.AutoSize = true;
            this.labelGroupnickname1.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.labelGroupnickname1.ForeColor = System.Drawing.Color.Black;
            this.labelGroupnickname1.Location = new System.Drawing.Point(152, 151);
            this.labelGroupnickname1.Margin = new System.Windows.Forms.Padding(0);
            this.labelGroupnickname1.Name = "labelGroupnickname1";
            this.labelGroupnickname1.Size = new System.Drawing.Size(46, 19);
            this.labelGroupnickname1.TabIndex = 48;
            this.labelGroupnickname1.Text = "用户昵称";
            this.labelGroupnickname1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupImage2
            // 
            this.groupImage2.BackColor = System.Drawing.Color.White;
            this.groupImage2.ForeColor = System.Drawing.Color.DarkOrange;
            this.groupImage2.IsGuanLiYuan = true;
            this.groupImage2.Location = new System.Drawing.Point(-2, 441);
            this.groupImage2.Name = "groupImage2";
            this.groupImage2.QingChuStatus1 = null;
            this.groupImage2.QingChuStatus2 = null;
            this.groupImage2.QingChuStatus3 = null;
            this.groupImage2.Size = new System.Drawing.Size(340, 103);
            this.groupImage2.TabIndex = 56;
            this.groupImage2.MouseEnter += new System.EventHandler(this.groupImage2_MouseEnter);
            this.groupImage2.MouseLeave += new System.EventHandler(this.groupImage2_MouseLeave);
            // 
            // GroupInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(358, 542);
            this.Controls.Add(this.groupImage2);
            this.Controls.Add(this.notdisturb1);
            this.Controls.Add(this.newview1);
            this.Controls.Add(this.yanzheng1);
            this.Controls.Add(this.zhiding1);
            this.Controls.Add(this.onlygroupmanger1);
            this.Controls.Add(this.panelexit);
            this.Controls.Add(this.panelsearch);
            this.Controls.Add(this.labelgroupmanger);
            this.Controls.Add(this.labeladnew);
            this.Controls.Add(this.labelgroupnum);
            this.Controls.Add(this.labelnewview);
            this.Controls.Add(this.labelyanzheng);
            this.Controls.Add(this.labelzhiding);
            this.Controls.Add(this.labelnotdisturb);
            this.Controls.Add(this.labelonlygroupmanger);
            this.Controls.Add(this.labelGroupnickname1);
            this.Controls.Add(this.Groupnickname);
            this.Controls.Add(this.paneldepartment);
            this.Controls.Add(this.pictureBoxxiunickname);
            this.Controls.Add(this.pictureBoxxiugaiqun);
            this.Controls.Add(this.panelxiugainickname);
            this.Controls.Add(this.panelxiugaiqun);
            this.Controls.Add(this.pictureBoxgroup);
            this.Controls.Add(this.pictureBoxclose);
            this.Controls.Add(this.labelcompanyname);
            this.Controls.Add(this.labelgroupname);
            this.Controls.Add(this.labeltitle);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "GroupInfoForm";
            this.Text = "HistoryMessage";
            this.Activated += new System.EventHandler(this.HistoryMessageForm_Activated);
            this.Load += new System.EventHandler(this.HistoryMessage_Load);
            this.Resize += new System.EventHandler(this.GroupInfoForm_Resize);
            this.panelsearch.ResumeLayout(false);
            this.panelsearchsub.ResumeLayout(false);
            this.panelsearchsub.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).EndInit();
            this.panelexit.ResumeLayout(false);
            this.paneldepartment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxxiugaiqun)).EndInit();
            this.panelxiugainickname.ResumeLayout(false);
            this.panelxiugainickname.PerformLayout();
            this.panelxiugaiqun.ResumeLayout(false);
            this.panelxiugaiqun.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxgroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxxiunickname)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labeltitle;
        private System.Windows.Forms.PictureBox pictureBoxclose;
        private System.Windows.Forms.PictureBox pictureBoxgroup;
        private System.Windows.Forms.Panel panelxiugaiqun;
        private System.Windows.Forms.PictureBox pictureBoxxiugaiqun;
        private System.Windows.Forms.Panel panelxiugainickname;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label labelgroupname;
        private System.Windows.Forms.Label labelcompanyname;
        private System.Windows.Forms.TextBox textBoxxiugaiqun;
        private System.Windows.Forms.TextBox textBoxxiugainickname;
        private System.Windows.Forms.Panel paneldepartment;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label Groupnickname;
        private System.Windows.Forms.Label labelgroupmanger;
        private System.Windows.Forms.Label labelonlygroupmanger;
        private System.Windows.Forms.Label labelnotdisturb;
        private System.Windows.Forms.Label labelzhiding;
        private System.Windows.Forms.Label labelyanzheng;
        private System.Windows.Forms.Label labelnewview;
        private System.Windows.Forms.Label labelgroupnum;
        private System.Windows.Forms.Label labeladnew;
        private System.Windows.Forms.Panel panelsearch;
        private System.Windows.Forms.Panel panelsearchsub;
        private System.Windows.Forms.TextBox textBoxsearch;
        private System.Windows.Forms.PictureBox pictureBoxsearch;
        private System.Windows.Forms.Panel panelexit;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.PictureBox pictureBoxxiunickname;
        private solnotra.CustomControl.DanXuanKuang onlygroupmanger1;
        private solnotra.CustomControl.DanXuanKuang zhiding1;
        private solnotra.CustomControl.DanXuanKuang yanzheng1;
        private solnotra.CustomControl.DanXuanKuang newview1;
        private solnotra.CustomControl.DanXuanKuang notdisturb1;
        private System.Windows.Forms.Label labelGroupnickname1;
        private _CustomChatPanel.GroupImage.GroupImage groupImage2;
    }
}

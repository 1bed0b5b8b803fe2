namespace solnotra.RightPanel
{
    partial class RobotChat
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RobotChat));
            this.labeltitle = new System.Windows.Forms.Label();
            this.panelhistory = new System.Windows.Forms.Panel();
            this.screenShotControl2 = new solnotra.CustomControl.ScreenShotControl();
            this.pictureBoxheng = new System.Windows.Forms.PictureBox();
            this.pictureBoxbiaoqing = new System.Windows.Forms.PictureBox();
            this.pictureBoxyuyin = new System.Windows.Forms.PictureBox();
            this.pictureBoxzhaopian = new System.Windows.Forms.PictureBox();
            this.pictureBoxpaishe = new System.Windows.Forms.PictureBox();
            this.pictureBoxfenlei = new System.Windows.Forms.PictureBox();
            this.pictureBoxshuru = new System.Windows.Forms.PictureBox();
            this.pictureBoxHistorylInfor = new System.Windows.Forms.PictureBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSaveImg = new System.Windows.Forms.ToolStripMenuItem();
            this.清屏ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelinput = new System.Windows.Forms.Panel();
            this.pictureBoxhengshang = new System.Windows.Forms.PictureBox();
            this.pictureBoxmodule = new System.Windows.Forms.PictureBox();
            this.pictureBoxhengyou = new System.Windows.Forms.PictureBox();
            this.pictureBoxshu = new System.Windows.Forms.PictureBox();
            this.pictureBoxsend = new System.Windows.Forms.PictureBox();
            this.panelNoMenu = new System.Windows.Forms.Panel();
            this.labelnomenu = new System.Windows.Forms.Label();
            this.pictureBoxnomenu = new System.Windows.Forms.PictureBox();
            this.relatedIssues2 = new _ChatPanel.RelatedIssues.RelatedIssues();
            this.relatedIssues1 = new _ChatPanel.RelatedIssues.RelatedIssues();
            this._ChatPanel1 = new _CustomChatPanel._ChatPanel11();
            this.labelshuoming = new System.Windows.Forms.Label();
            this.panelhistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxheng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxbiaoqing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxyuyin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxzhaopian)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxpaishe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfenlei)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshuru)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistorylInfor)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panelinput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxhengshang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxmodule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxhengyou)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsend)).BeginInit();
            this.panelNoMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnomenu)).BeginInit();
            this.SuspendLayout();
            // 
            // labeltitle
            // 
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltitle.Location = new System.Drawing.Point(0, 0);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.labeltitle.Size = new System.Drawing.Size(422, 50);
            this.labeltitle.TabIndex = 0;
            this.labeltitle.Text = "企业智能机器人";
            this.labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labeltitle.MouseClick += new System.Windows.Forms.MouseEventHandler(this.label1_MouseClick);
            // 
            // panelhistory
            // 
            this.panelhistory.Controls.Add(this.screenShotControl2);
            this.panelhistory.Controls.Add(this.pictureBoxheng);
            this.panelhistory.Controls.Add(this.pictureBoxbiaoqing);
            this.panelhistory.Controls.Add(this.pictureBoxyuyin);
            this.panelhistory.Controls.Add(this.pictureBoxzhaopian);
            this.panelhistory.Controls.Add(this.pictureBoxpaishe);
            this.panelhistory.Controls.Add(this.pictureBoxfenlei);
            this.panelhistory.Controls.Add(this.pictureBoxshuru);
            this.panelhistory.Controls.Add(this.pictureBoxHistorylInfor);
            this.panelhistory.Location = new System.Drawing.Point(0, 398);
            this.panelhistory.Margin = new System.Windows.Forms.Padding(0);
            this.panelhistory.Name = "panelhistory";
            this.panelhistory.Size = new System.Drawing.Size(422, 36);
            this.panelhistory.TabIndex = 5;
            this.panelhistory.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelhistory_MouseClick);
            // 
            // screenShotControl2
            // 
            this.screenShotControl2.BackColor = System.Drawing.Color.White;
            this.screenShotControl2.Location = new System.Drawing.Point(234, 4);
            this.screenShotControl2.Margin = new System.Windows.Forms.Padding(0);
            this.screenShotControl2.Name = "screenShotControl2";
            this.screenShotControl2.Showfuhao = false;
            this.screenShotControl2.Size = new System.Drawing.Size(26, 26);
            this.screenShotControl2.TabIndex = 5;
            // 
            // pictureBoxheng
            // 
            this.pictureBoxheng.Image = global::solnotra.Properties.Resources.fen_ge_xian_4;
            this.pictureBoxheng.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxheng.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxheng.Name = "pictureBoxheng";
            this.pictureBoxheng.Size = new System.Drawing.Size(422, 1);
            this.pictureBoxheng.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxheng.TabIndex = 4;
            this.pictureBoxheng.TabStop = false;
            // 
            // pictureBoxbiaoqing
            // 
            this.pictureBoxbiaoqing.Image = global::solnotra.Properties.Resources.biao_qing_1;
            this.pictureBoxbiaoqing.Location = new System.Drawing.Point(210, 4);
            this.pictureBoxbiaoqing.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxbiaoqing.Name = "pictureBoxbiaoqing";
            this.pictureBoxbiaoqing.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxbiaoqing.TabIndex = 1;
            this.pictureBoxbiaoqing.TabStop = false;
            this.pictureBoxbiaoqing.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxbiaoqing_MouseClick);
            this.pictureBoxbiaoqing.MouseEnter += new System.EventHandler(this.pictureBoxbiaoqing_MouseEnter);
            this.pictureBoxbiaoqing.MouseLeave += new System.EventHandler(this.pictureBoxbiaoqing_MouseLeave);
            // 
            // pictureBoxyuyin
            // 
            this.pictureBoxyuyin.Image = global::solnotra.Properties.Resources.yu_yin_1;
            this.pictureBoxyuyin.Location = new System.Drawing.Point(170, 4);
            this.pictureBoxyuyin.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxyuyin.Name = "pictureBoxyuyin";
            this.pictureBoxyuyin.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxyuyin.TabIndex = 1;
            this.pictureBoxyuyin.TabStop = false;
            this.pictureBoxyuyin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxyuyin_MouseClick);
            this.pictureBoxyuyin.MouseEnter += new System.EventHandler(this.pictureBoxyuyin_MouseEnter);
            this.pictureBoxyuyin.MouseLeave += new System.EventHandler(this.pictureBoxyuyin_MouseLeave);
            // 
            // pictureBoxzhaopian
            // 
            this.pictureBoxzhaopian.Image = global::solnotra.Properties.Resources.zhao_pian_1;
            this.pictureBoxzhaopian.Location = new System.Drawing.Point(90, 4);
            this.pictureBoxzhaopian.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxzhaopian.Name = "pictureBoxzhaopian";
            this.pictureBoxzhaopian.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxzhaopian.TabIndex = 1;
            this.pictureBoxzhaopian.TabStop = false;
            this.pictureBoxzhaopian.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxzhaopian_MouseDown);
            this.pictureBoxzhaopian.MouseEnter += new System.EventHandler(this.pictureBoxzhaopian_MouseEnter);
            this.pictureBoxzhaopian.MouseLeave += new System.EventHandler(this.pictureBoxzhaopian_MouseLeave);
            this.pictureBoxzhaopian.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxzhaopian_MouseUp);
            // 
            // pictureBoxpaishe
            // 
            this.pictureBoxpaishe.Image = global::solnotra.Properties.Resources.pai_she_1;
            this.pictureBoxpaishe.Location = new System.Drawing.Point(130, 4);
            this.pictureBoxpaishe.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxpaishe.Name = "pictureBoxpaishe";
            this.pictureBoxpaishe.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxpaishe.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxpaishe.TabIndex = 1;
            this.pictureBoxpaishe.TabStop = false;
            this.pictureBoxpaishe.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxpaishe_MouseDown);
            this.pictureBoxpaishe.MouseEnter += new System.EventHandler(this.pictureBoxpaishe_MouseEnter);
            this.pictureBoxpaishe.MouseLeave += new System.EventHandler(this.pictureBoxpaishe_MouseLeave);
            this.pictureBoxpaishe.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxpaishe_MouseUp);
            // 
            // pictureBoxfenlei
            // 
            this.pictureBoxfenlei.Image = global::solnotra.Properties.Resources.fen_lei_1;
            this.pictureBoxfenlei.Location = new System.Drawing.Point(50, 4);
            this.pictureBoxfenlei.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxfenlei.Name = "pictureBoxfenlei";
            this.pictureBoxfenlei.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxfenlei.TabIndex = 1;
            this.pictureBoxfenlei.TabStop = false;
            this.pictureBoxfenlei.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxfenlei_MouseClick);
            this.pictureBoxfenlei.MouseEnter += new System.EventHandler(this.pictureBoxfenlei_MouseEnter);
            this.pictureBoxfenlei.MouseLeave += new System.EventHandler(this.pictureBoxfenlei_MouseLeave);
            // 
            // pictureBoxshuru
            // 
            this.pictureBoxshuru.Image = global::solnotra.Properties.Resources.shu_ru_1;
            this.pictureBoxshuru.Location = new System.Drawing.Point(12, 4);
            this.pictureBoxshuru.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxshuru.Name = "pictureBoxshuru";
            this.pictureBoxshuru.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxshuru.TabIndex = 1;
            this.pictureBoxshuru.TabStop = false;
            this.pictureBoxshuru.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxshuru_MouseClick);
            this.pictureBoxshuru.MouseEnter += new System.EventHandler(this.pictureBoxshuru_MouseEnter);
            this.pictureBoxshuru.MouseLeave += new System.EventHandler(this.pictureBoxshuru_MouseLeave);
            // 
            // pictureBoxHistorylInfor
            // 
            this.pictureBoxHistorylInfor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxHistorylInfor.Image = global::solnotra.Properties.Resources.li_shi_ji_lu_1;
            this.pictureBoxHistorylInfor.Location = new System.Drawing.Point(385, 5);
            this.pictureBoxHistorylInfor.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxHistorylInfor.Name = "pictureBoxHistorylInfor";
            this.pictureBoxHistorylInfor.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxHistorylInfor.TabIndex = 1;
            this.pictureBoxHistorylInfor.TabStop = false;
            this.pictureBoxHistorylInfor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxHistorylInfor_MouseDown);
            this.pictureBoxHistorylInfor.MouseEnter += new System.EventHandler(this.pictureBoxHistorylInfor_MouseEnter);
            this.pictureBoxHistorylInfor.MouseLeave += new System.EventHandler(this.pictureBoxHistorylInfor_MouseLeave);
            this.pictureBoxHistorylInfor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxHistorylInfor_MouseUp);
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.ContextMenuStrip = this.contextMenuStrip2;
            this.richTextBox1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.richTextBox1.Location = new System.Drawing.Point(0, 8);
            this.richTextBox1.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(377, 56);
            this.richTextBox1.TabIndex = 6;
            this.richTextBox1.Text = "";
            this.richTextBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseClick);
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            this.richTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyDown);
            this.richTextBox1.MouseEnter += new System.EventHandler(this.richTextBox1_MouseEnter);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Size = new System.Drawing.Size(101, 48);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(100, 22);
            this.toolStripMenuItem1.Text = "复制";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(100, 22);
            this.toolStripMenuItem2.Text = "粘贴";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.粘贴ToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.ToolStripMenuItemSaveImg,
            this.清屏ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(146, 70);
            this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Closed);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.copyToolStripMenuItem.Text = "复制";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemSaveImg
            // 
            this.ToolStripMenuItemSaveImg.Name = "ToolStripMenuItemSaveImg";
            this.ToolStripMenuItemSaveImg.Size = new System.Drawing.Size(145, 22);
            this.ToolStripMenuItemSaveImg.Text = "图片另存为...";
            this.ToolStripMenuItemSaveImg.Click += new System.EventHandler(this.ToolStripMenuItemSaveImg_Click);
            // 
            // 清屏ToolStripMenuItem
            // 
            this.清屏ToolStripMenuItem.Name = "清屏ToolStripMenuItem";
            this.清屏ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.清屏ToolStripMenuItem.Text = "清屏";
            this.清屏ToolStripMenuItem.Click += new System.EventHandler(this.清屏ToolStripMenuItem_Click);
            // 
            // panelinput
            // 
            this.panelinput.Controls.Add(this.richTextBox1);
            this.panelinput.Location = new System.Drawing.Point(0, 432);
            this.panelinput.Margin = new System.Windows.Forms.Padding(0);
            this.panelinput.Name = "panelinput";
            this.panelinput.Size = new System.Drawing.Size(422, 72);
            this.panelinput.TabIndex = 7;
            this.panelinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelinput_MouseClick);
            // 
            // pictureBoxhengshang
            // 
            this.pictureBoxhengshang.Image = global::solnotra.Properties.Resources.fen_ge_xian_4;
            this.pictureBoxhengshang.Location = new System.Drawing.Point(0, 50);
            this.pictureBoxhengshang.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxhengshang.Name = "pictureBoxhengshang";
            this.pictureBoxhengshang.Size = new System.Drawing.Size(370, 1);
            this.pictureBoxhengshang.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxhengshang.TabIndex = 10;
            this.pictureBoxhengshang.TabStop = false;
            // 
            // pictureBoxmodule
            // 
            this.pictureBoxmodule.Location = new System.Drawing.Point(550, 0);
            this.pictureBoxmodule.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxmodule.Name = "pictureBoxmodule";
            this.pictureBoxmodule.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxmodule.TabIndex = 9;
            this.pictureBoxmodule.TabStop = false;
            this.pictureBoxmodule.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxmodule_MouseDown);
            this.pictureBoxmodule.MouseEnter += new System.EventHandler(this.pictureBoxmodule_MouseEnter);
            this.pictureBoxmodule.MouseLeave += new System.EventHandler(this.pictureBoxmodule_MouseLeave);
            this.pictureBoxmodule.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxmodule_MouseUp);
            // 
            // pictureBoxhengyou
            // 
            this.pictureBoxhengyou.Image = global::solnotra.Properties.Resources.fen_ge_xian_4;
            this.pictureBoxhengyou.Location = new System.Drawing.Point(434, 289);
            this.pictureBoxhengyou.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxhengyou.Name = "pictureBoxhengyou";
            this.pictureBoxhengyou.Size = new System.Drawing.Size(210, 1);
            this.pictureBoxhengyou.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxhengyou.TabIndex = 8;
            this.pictureBoxhengyou.TabStop = false;
            // 
            // pictureBoxshu
            // 
            this.pictureBoxshu.Image = global::solnotra.Properties.Resources.fen_ge_xian_5;
            this.pictureBoxshu.Location = new System.Drawing.Point(421, 51);
            this.pictureBoxshu.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxshu.Name = "pictureBoxshu";
            this.pictureBoxshu.Size = new System.Drawing.Size(1, 339);
            this.pictureBoxshu.TabIndex = 4;
            this.pictureBoxshu.TabStop = false;
            // 
            // pictureBoxsend
            // 
            this.pictureBoxsend.Image = global::solnotra.Properties.Resources.fa_song_1;
            this.pictureBoxsend.Location = new System.Drawing.Point(319, 512);
            this.pictureBoxsend.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsend.Name = "pictureBoxsend";
            this.pictureBoxsend.Size = new System.Drawing.Size(94, 30);
            this.pictureBoxsend.TabIndex = 0;
            this.pictureBoxsend.TabStop = false;
            this.pictureBoxsend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxsend_MouseDown);
            this.pictureBoxsend.MouseEnter += new System.EventHandler(this.pictureBoxsend_MouseEnter);
            this.pictureBoxsend.MouseLeave += new System.EventHandler(this.pictureBoxsend_MouseLeave);
            this.pictureBoxsend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxsend_MouseUp);
            // 
            // panelNoMenu
            // 
            this.panelNoMenu.Controls.Add(this.labelnomenu);
            this.panelNoMenu.Controls.Add(this.pictureBoxnomenu);
            this.panelNoMenu.Location = new System.Drawing.Point(6, 506);
            this.panelNoMenu.Margin = new System.Windows.Forms.Padding(0);
            this.panelNoMenu.Name = "panelNoMenu";
            this.panelNoMenu.Size = new System.Drawing.Size(160, 36);
            this.panelNoMenu.TabIndex = 12;
            // 
            // labelnomenu
            // 
            this.labelnomenu.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelnomenu.Location = new System.Drawing.Point(30, 8);
            this.labelnomenu.Margin = new System.Windows.Forms.Padding(0);
            this.labelnomenu.Name = "labelnomenu";
            this.labelnomenu.Size = new System.Drawing.Size(125, 20);
            this.labelnomenu.TabIndex = 1;
            this.labelnomenu.Text = "暂无一级菜单信息";
            // 
            // pictureBoxnomenu
            // 
            this.pictureBoxnomenu.Image = global::solnotra.Properties.Resources.wu_fa_huo_qu_lie_biao_qi_ye;
            this.pictureBoxnomenu.Location = new System.Drawing.Point(0, 7);
            this.pictureBoxnomenu.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxnomenu.Name = "pictureBoxnomenu";
            this.pictureBoxnomenu.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxnomenu.TabIndex = 0;
            this.pictureBoxnomenu.TabStop = false;
            // 
            // relatedIssues2
            // 
            this.relatedIssues2.BackColor = System.Drawing.Color.White;
            this.relatedIssues2.ForeColor = System.Drawing.Color.DarkOrange;
            this.relatedIssues2.Location = new System.Drawing.Point(443, 328);
            this.relatedIssues2.MainTitle = "";
            this.relatedIssues2.Name = "relatedIssues2";
            this.relatedIssues2.QuestionImage1 = ((System.Drawing.Image)(resources.GetObject("relatedIssues2.QuestionImage1")));
            this.relatedIssues2.QuestionImage2 = ((System.Drawing.Image)(resources.GetObject("relatedIssues2.QuestionImage2")));
            this.relatedIssues2.QuestionImage3 = ((System.Drawing.Image)(resources.GetObject("relatedIssues2.QuestionImage3")));
            this.relatedIssues2.Size = new System.Drawing.Size(152, 194);
            this.relatedIssues2.TabIndex = 11;
            this.relatedIssues2.Text = "relatedIssues2";
            // 
            // relatedIssues1
            // 
            this.relatedIssues1.BackColor = System.Drawing.Color.White;
            this.relatedIssues1.ForeColor = System.Drawing.Color.DarkOrange;
            this.relatedIssues1.Location = new System.Drawing.Point(443, 50);
            this.relatedIssues1.MainTitle = "";
            this.relatedIssues1.Name = "relatedIssues1";
            this.relatedIssues1.QuestionImage1 = ((System.Drawing.Image)(resources.GetObject("relatedIssues1.QuestionImage1")));
            this.relatedIssues1.QuestionImage2 = ((System.Drawing.Image)(resources.GetObject("relatedIssues1.QuestionImage2")));
            this.relatedIssues1.QuestionImage3 = ((System.Drawing.Image)(resources.GetObject("relatedIssues1.QuestionImage3")));
            this.relatedIssues1.Size = new System.Drawing.Size(152, 194);
            this.relatedIssues1.TabIndex = 11;
            this.relatedIssues1.Text = "relatedIssues2";
            // 
            // _ChatPanel1
            // 
            this._ChatPanel1.BackColor = System.Drawing.Color.White;
            this._ChatPanel1.ColorReceiveContent1 = System.Drawing.Color.Black;
            this._ChatPanel1.ColorSendContent1 = System.Drawing.Color.White;
            this._ChatPanel1.DianZanImage = null;
            this._ChatPanel1.EnableDropDown = false;
            this._ChatPanel1.EnterFocus = true;
            this._ChatPanel1.FirstLoad = true;
            this._ChatPanel1.ForeColor = System.Drawing.Color.DarkOrange;
            this._ChatPanel1.ImageFaile = null;
            this._ChatPanel1.ImageWidth = 38;
            this._ChatPanel1.LinkImage = null;
            this._ChatPanel1.LoadingActive = false;
            this._ChatPanel1.Location = new System.Drawing.Point(0, 86);
            this._ChatPanel1.Margin = new System.Windows.Forms.Padding(0);
            this._ChatPanel1.Name = "_ChatPanel1";
            this._ChatPanel1.RealVScrollPos = "";
            this._ChatPanel1.ReceiveYuYinImage1 = null;
            this._ChatPanel1.ReceiveYuYinImage2 = null;
            this._ChatPanel1.ReceiveYuYinImage3 = null;
            this._ChatPanel1.ScrollBackColor = System.Drawing.Color.Empty;
            this._ChatPanel1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this._ChatPanel1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this._ChatPanel1.ScrollSliderInColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this._ChatPanel1.SelectText = "";
            this._ChatPanel1.SendYuYinImage1 = null;
            this._ChatPanel1.SendYuYinImage2 = null;
            this._ChatPanel1.SendYuYinImage3 = null;
            this._ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.show_loading;
            this._ChatPanel1.ShowNickName = true;
            this._ChatPanel1.ShowRightMenu = _ChatPanel.RightMenuState.Hide;
            this._ChatPanel1.Size = new System.Drawing.Size(421, 306);
            this._ChatPanel1.TabIndex = 3;
            this._ChatPanel1.Text = "_ChatPanel1";
            this._ChatPanel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this._ChatPanel1_MouseClick);
            // 
            // labelshuoming
            // 
            this.labelshuoming.AutoSize = true;
            this.labelshuoming.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelshuoming.Location = new System.Drawing.Point(164, 520);
            this.labelshuoming.Name = "labelshuoming";
            this.labelshuoming.Size = new System.Drawing.Size(157, 17);
            this.labelshuoming.TabIndex = 17;
            this.labelshuoming.Text = "Enter发送，Ctrl+Enter换行";
            // 
            // Chat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelshuoming);
            this.Controls.Add(this.panelNoMenu);
            this.Controls.Add(this.relatedIssues2);
            this.Controls.Add(this.relatedIssues1);
            this.Controls.Add(this.pictureBoxhengshang);
            this.Controls.Add(this.pictureBoxmodule);
            this.Controls.Add(this.pictureBoxhengyou);
            this.Controls.Add(this.panelinput);
            this.Controls.Add(this.panelhistory);
            this.Controls.Add(this.pictureBoxshu);
            this.Controls.Add(this.pictureBoxsend);
            this.Controls.Add(this._ChatPanel1);
            this.Controls.Add(this.labeltitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "Chat4";
            this.Size = new System.Drawing.Size(647, 542);
            this.Load += new System.EventHandler(this.Chat4_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Chat_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Chat4_MouseClick);
            this.Resize += new System.EventHandler(this.Chat_Resize);
            this.panelhistory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxheng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxbiaoqing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxyuyin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxzhaopian)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxpaishe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfenlei)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshuru)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistorylInfor)).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panelinput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxhengshang)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxmodule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxhengyou)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsend)).EndInit();
            this.panelNoMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnomenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

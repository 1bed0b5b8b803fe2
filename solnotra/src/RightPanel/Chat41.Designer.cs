using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using solnotra.Properties;
namespace solnotra.RightPanel
{
    partial class Chat41
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Chat41));
            labeltitle = new System.Windows.Forms.Label();
            panelhistory = new System.Windows.Forms.Panel();
            screenShotControl2 = new solnotra.CustomControl.ScreenShotControl();
            pictureBoxheng = new System.Windows.Forms.PictureBox();
            pictureBoxbiaoqing = new System.Windows.Forms.PictureBox();
            pictureBoxyuyin = new System.Windows.Forms.PictureBox();
            pictureBoxzhaopian = new System.Windows.Forms.PictureBox();
            pictureBoxpaishe = new System.Windows.Forms.PictureBox();
            pictureBoxfenlei = new System.Windows.Forms.PictureBox();
            pictureBoxshuru = new System.Windows.Forms.PictureBox();
            pictureBoxHistorylInfor = new System.Windows.Forms.PictureBox();
            richTextBox1 = new System.Windows.Forms.RichTextBox();
            contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(components);
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemSaveImg = new System.Windows.Forms.ToolStripMenuItem();
            清屏ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            panelinput = new System.Windows.Forms.Panel();
            pictureBoxhengshang = new System.Windows.Forms.PictureBox();
            pictureBoxmodule = new System.Windows.Forms.PictureBox();
            pictureBoxhengyou = new System.Windows.Forms.PictureBox();
            pictureBoxshu = new System.Windows.Forms.PictureBox();
            pictureBoxsend = new System.Windows.Forms.PictureBox();
            panelNoMenu = new System.Windows.Forms.Panel();
            labelnomenu = new System.Windows.Forms.Label();
            pictureBoxnomenu = new System.Windows.Forms.PictureBox();
            relatedIssues2 = new _ChatPanel.RelatedIssues.RelatedIssues();
            relatedIssues1 = new _ChatPanel.RelatedIssues.RelatedIssues();
            _ChatPanel1 = new _CustomChatPanel._ChatPanel11();
            labelshuoming = new System.Windows.Forms.Label();
            panelhistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxheng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxbiaoqing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxyuyin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxzhaopian)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxpaishe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxfenlei)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxshuru)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxHistorylInfor)).BeginInit();
            contextMenuStrip2.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            panelinput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxhengshang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxmodule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxhengyou)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxshu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxsend)).BeginInit();
            panelNoMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxnomenu)).BeginInit();
            SuspendLayout();
            // 
            // labeltitle
            // 
            labeltitle.Font = new Font("微软雅黑", 10F, FontStyle.Regular, GraphicsUnit.Point);
            labeltitle.Location = new System.Drawing.Point(0, 0);
            labeltitle.Margin = new Padding(0);
            labeltitle.Name = "labeltitle";
            labeltitle.Padding = new Padding(6, 0, 0, 0);
            labeltitle.Size = new System.Drawing.Size(422, 50);
            labeltitle.TabIndex = 0;
            labeltitle.Text = "企业智能机器人";
            labeltitle.TextAlign = ContentAlignment.MiddleLeft;
            labeltitle.MouseClick += label1_MouseClick;
            // 
            // panelhistory
            // 
            panelhistory.Controls.Add(screenShotControl2);
            panelhistory.Controls.Add(pictureBoxheng);
            panelhistory.Controls.Add(pictureBoxbiaoqing);
            panelhistory.Controls.Add(pictureBoxyuyin);
            panelhistory.Controls.Add(pictureBoxzhaopian);
            panelhistory.Controls.Add(pictureBoxpaishe);
            panelhistory.Controls.Add(pictureBoxfenlei);
            panelhistory.Controls.Add(pictureBoxshuru);
            panelhistory.Controls.Add(pictureBoxHistorylInfor);
            panelhistory.Location = new System.Drawing.Point(0, 398);
            panelhistory.Margin = new Padding(0);
            panelhistory.Name = "panelhistory";
            panelhistory.Size = new System.Drawing.Size(422, 36);
            panelhistory.TabIndex = 5;
            panelhistory.MouseClick += panelhistory_MouseClick;
            // 
            // screenShotControl2
            // 
            screenShotControl2.BackColor = Color.White;
            screenShotControl2.Location = new System.Drawing.Point(234, 4);
            screenShotControl2.Margin = new Padding(0);
            screenShotControl2.Name = "screenShotControl2";
            screenShotControl2.Showfuhao = false;
            screenShotControl2.Size = new System.Drawing.Size(26, 26);
            screenShotControl2.TabIndex = 5;
            // 
            // pictureBoxheng
            // 
            pictureBoxheng.Image = Resources.fen_ge_xian_4;
            pictureBoxheng.Location = new System.Drawing.Point(0, 0);
            pictureBoxheng.Margin = new Padding(0);
            pictureBoxheng.Name = "pictureBoxheng";
            pictureBoxheng.Size = new System.Drawing.Size(422, 1);
            pictureBoxheng.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxheng.TabIndex = 4;
            pictureBoxheng.TabStop = false;
            // 
            // pictureBoxbiaoqing
            // 
            pictureBoxbiaoqing.Image = Resources.biao_qing_1;
            pictureBoxbiaoqing.Location = new System.Drawing.Point(210, 4);
            pictureBoxbiaoqing.Margin = new Padding(0);
            pictureBoxbiaoqing.Name = "pictureBoxbiaoqing";
            pictureBoxbiaoqing.Size = new System.Drawing.Size(26, 26);
            pictureBoxbiaoqing.TabIndex = 1;
            pictureBoxbiaoqing.TabStop = false;
            pictureBoxbiaoqing.MouseClick += pictureBoxbiaoqing_MouseClick;
            pictureBoxbiaoqing.MouseEnter += pictureBoxbiaoqing_MouseEnter;
            pictureBoxbiaoqing.MouseLeave += pictureBoxbiaoqing_MouseLeave;
            // 
            // pictureBoxyuyin
            // 
            pictureBoxyuyin.Image = Resources.yu_yin_1;
            pictureBoxyuyin.Location = new System.Drawing.Point(170, 4);
            pictureBoxyuyin.Margin = new Padding(0);
            pictureBoxyuyin.Name = "pictureBoxyuyin";
            pictureBoxyuyin.Size = new System.Drawing.Size(26, 26);
            pictureBoxyuyin.TabIndex = 1;
            pictureBoxyuyin.TabStop = false;
            pictureBoxyuyin.MouseClick += pictureBoxyuyin_MouseClick;
            pictureBoxyuyin.MouseEnter += pictureBoxyuyin_MouseEnter;
            pictureBoxyuyin.MouseLeave += pictureBoxyuyin_MouseLeave;
            // 
            // pictureBoxzhaopian
            // 
            pictureBoxzhaopian.Image = Resources.zhao_pian_1;
            pictureBoxzhaopian.Location = new System.Drawing.Point(90, 4);
            pictureBoxzhaopian.Margin = new Padding(0);
            pictureBoxzhaopian.Name = "pictureBoxzhaopian";
            pictureBoxzhaopian.Size = new System.Drawing.Size(26, 26);
            pictureBoxzhaopian.TabIndex = 1;
            pictureBoxzhaopian.TabStop = false;
            pictureBoxzhaopian.MouseDown += pictureBoxzhaopian_MouseDown;
            pictureBoxzhaopian.MouseEnter += pictureBoxzhaopian_MouseEnter;
            pictureBoxzhaopian.MouseLeave += pictureBoxzhaopian_MouseLeave;
            pictureBoxzhaopian.MouseUp += pictureBoxzhaopian_MouseUp;
            // 
            // pictureBoxpaishe
            // 
            pictureBoxpaishe.Image = Resources.pai_she_1;
            pictureBoxpaishe.Location = new System.Drawing.Point(130, 4);
            pictureBoxpaishe.Margin = new Padding(0);
            pictureBoxpaishe.Name = "pictureBoxpaishe";
            pictureBoxpaishe.Size = new System.Drawing.Size(26, 26);
            pictureBoxpaishe.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxpaishe.TabIndex = 1;
            pictureBoxpaishe.TabStop = false;
            pictureBoxpaishe.MouseDown += pictureBoxpaishe_MouseDown;
            pictureBoxpaishe.MouseEnter += pictureBoxpaishe_MouseEnter;
            pictureBoxpaishe.MouseLeave += pictureBoxpaishe_MouseLeave;
            pictureBoxpaishe.MouseUp += pictureBoxpaishe_MouseUp;
            // 
            // pictureBoxfenlei
            // 
            pictureBoxfenlei.Image = Resources.fen_lei_1;
            pictureBoxfenlei.Location = new System.Drawing.Point(50, 4);
            pictureBoxfenlei.Margin = new Padding(0);
            pictureBoxfenlei.Name = "pictureBoxfenlei";
            pictureBoxfenlei.Size = new System.Drawing.Size(26, 26);
            pictureBoxfenlei.TabIndex = 1;
            pictureBoxfenlei.TabStop = false;
            pictureBoxfenlei.MouseClick += pictureBoxfenlei_MouseClick;
            pictureBoxfenlei.MouseEnter += pictureBoxfenlei_MouseEnter;
            pictureBoxfenlei.MouseLeave += pictureBoxfenlei_MouseLeave;
            // 
            // pictureBoxshuru
            // 
            pictureBoxshuru.Image = Resources.shu_ru_1;
            pictureBoxshuru.Location = new System.Drawing.Point(12, 4);
            pictureBoxshuru.Margin = new Padding(0);
            pictureBoxshuru.Name = "pictureBoxshuru";
            pictureBoxshuru.Size = new System.Drawing.Size(26, 26);
            pictureBoxshuru.TabIndex = 1;
            pictureBoxshuru.TabStop = false;
            pictureBoxshuru.MouseClick += pictureBoxshuru_MouseClick;
            pictureBoxshuru.MouseEnter += pictureBoxshuru_MouseEnter;
            pictureBoxshuru.MouseLeave += pictureBoxshuru_MouseLeave;
            // 
            // pictureBoxHistorylInfor
            // 
            pictureBoxHistorylInfor.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_1;
            pictureBoxHistorylInfor.Location = new System.Drawing.Point(385, 5);
            pictureBoxHistorylInfor.Margin = new Padding(0);
            pictureBoxHistorylInfor.Name = "pictureBoxHistorylInfor";
            pictureBoxHistorylInfor.Size = new System.Drawing.Size(24, 24);
            pictureBoxHistorylInfor.TabIndex = 1;
            pictureBoxHistorylInfor.TabStop = false;
            pictureBoxHistorylInfor.MouseDown += pictureBoxHistorylInfor_MouseDown;
            pictureBoxHistorylInfor.MouseEnter += pictureBoxHistorylInfor_MouseEnter;
            pictureBoxHistorylInfor.MouseLeave += pictureBoxHistorylInfor_MouseLeave;
            pictureBoxHistorylInfor.MouseUp += pictureBoxHistorylInfor_MouseUp;
            // 
            // richTextBox1
            // 
            richTextBox1.BorderStyle = BorderStyle.None;
            richTextBox1.ContextMenuStrip = contextMenuStrip2;
            richTextBox1.Font = new Font("微软雅黑", 10F, FontStyle.Regular, GraphicsUnit.Point);
            richTextBox1.Location = new System.Drawing.Point(0, 8);
            richTextBox1.Margin = new Padding(8, 0, 0, 0);
            richTextBox1.Name = "richTextBox1";
            richTextBox1.Size = new System.Drawing.Size(377, 56);
            richTextBox1.TabIndex = 6;
            richTextBox1.Text = "";
            richTextBox1.MouseClick += richTextBox1_MouseClick;
            richTextBox1.TextChanged += richTextBox1_TextChanged;
            richTextBox1.KeyDown += richTextBox1_KeyDown;
            richTextBox1.MouseEnter += richTextBox1_MouseEnter;
            // 
            // contextMenuStrip2
            // 
            contextMenuStrip2.Items.AddRange(new ToolStripItem[] { toolStripMenuItem1, toolStripMenuItem2 });
            contextMenuStrip2.Name = "contextMenuStrip1";
            contextMenuStrip2.Size = new System.Drawing.Size(101, 48);
            contextMenuStrip2.Opening += contextMenuStrip2_Opening;
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new System.Drawing.Size(100, 22);
            toolStripMenuItem1.Text = "复制";
            toolStripMenuItem1.Click += toolStripMenuItem1_Click;
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new System.Drawing.Size(100, 22);
            toolStripMenuItem2.Text = "粘贴";
            toolStripMenuItem2.Click += 粘贴ToolStripMenuItem_Click;
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { copyToolStripMenuItem, ToolStripMenuItemSaveImg, 清屏ToolStripMenuItem });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new System.Drawing.Size(153, 92);
            contextMenuStrip1.Closed += contextMenuStrip1_Closed;
            contextMenuStrip1.Opening += contextMenuStrip1_Opening;
            // 
            // copyToolStripMenuItem
            // 
            copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            copyToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            copyToolStripMenuItem.Text = "复制";
            copyToolStripMenuItem.Click += 复制ToolStripMenuItem_Click;
            // 
            // ToolStripMenuItemSaveImg
            // 
            ToolStripMenuItemSaveImg.Name = "ToolStripMenuItemSaveImg";
            ToolStripMenuItemSaveImg.Size = new System.Drawing.Size(152, 22);
            ToolStripMenuItemSaveImg.Text = "图片另存为...";
            ToolStripMenuItemSaveImg.Click += ToolStripMenuItemSaveImg_Click;
            // 
            // 清屏ToolStripMenuItem
            // 
            清屏ToolStripMenuItem.Name = "清屏ToolStripMenuItem";
            清屏ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            清屏ToolStripMenuItem.Text = "清屏";
            清屏ToolStripMenuItem.Click += 清屏ToolStripMenuItem_Click;
            // 
            // panelinput
            // 
            panelinput.Controls.Add(richTextBox1);
            panelinput.Location = new System.Drawing.Point(0, 432);
            panelinput.Margin = new Padding(0);
            panelinput.Name = "panelinput";
            panelinput.Size = new System.Drawing.Size(422, 72);
            panelinput.TabIndex = 7;
            panelinput.MouseClick += panelinput_MouseClick;
            // 
            // pictureBoxhengshang
            // 
            pictureBoxhengshang.Image = Resources.fen_ge_xian_4;
            pictureBoxhengshang.Location = new System.Drawing.Point(0, 50);
            pictureBoxhengshang.Margin = new Padding(0);
            pictureBoxhengshang.Name = "pictureBoxhengshang";
            pictureBoxhengshang.Size = new System.Drawing.Size(370, 1);
            pictureBoxhengshang.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxhengshang.TabIndex = 10;
            pictureBoxhengshang.TabStop = false;
            // 
            // pictureBoxmodule
            // 
            pictureBoxmodule.Location = new System.Drawing.Point(550, 0);
            pictureBoxmodule.Margin = new Padding(0);
            pictureBoxmodule.Name = "pictureBoxmodule";
            pictureBoxmodule.Size = new System.Drawing.Size(30, 30);
            pictureBoxmodule.TabIndex = 9;
            pictureBoxmodule.TabStop = false;
            pictureBoxmodule.MouseDown += pictureBoxmodule_MouseDown;
            pictureBoxmodule.MouseEnter += pictureBoxmodule_MouseEnter;
            pictureBoxmodule.MouseLeave += pictureBoxmodule_MouseLeave;
            pictureBoxmodule.MouseUp += pictureBoxmodule_MouseUp;
            // 
            // pictureBoxhengyou
            // 
            pictureBoxhengyou.Image = Resources.fen_ge_xian_4;
            pictureBoxhengyou.Location = new System.Drawing.Point(434, 289);
            pictureBoxhengyou.Margin = new Padding(0);
            pictureBoxhengyou.Name = "pictureBoxhengyou";
            pictureBoxhengyou.Size = new System.Drawing.Size(210, 1);
            pictureBoxhengyou.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxhengyou.TabIndex = 8;
            pictureBoxhengyou.TabStop = false;
            // 
            // pictureBoxshu
            // 
            pictureBoxshu.Image = Resources.fen_ge_xian_5;
            pictureBoxshu.Location = new System.Drawing.Point(421, 51);
            pictureBoxshu.Margin = new Padding(0);
            pictureBoxshu.Name = "pictureBoxshu";
            pictureBoxshu.Size = new System.Drawing.Size(1, 339);
            pictureBoxshu.TabIndex = 4;
            pictureBoxshu.TabStop = false;
            // 
            // pictureBoxsend
            // 
            pictureBoxsend.Image = Resources.fa_song_1;
            pictureBoxsend.Location = new System.Drawing.Point(319, 512);
            pictureBoxsend.Margin = new Padding(0);
            pictureBoxsend.Name = "pictureBoxsend";
            pictureBoxsend.Size = new System.Drawing.Size(94, 30);
            pictureBoxsend.TabIndex = 0;
            pictureBoxsend.TabStop = false;
            pictureBoxsend.MouseDown += pictureBoxsend_MouseDown;
            pictureBoxsend.MouseEnter += pictureBoxsend_MouseEnter;
            pictureBoxsend.MouseLeave += pictureBoxsend_MouseLeave;
            pictureBoxsend.MouseUp += pictureBoxsend_MouseUp;
            // 
            // panelNoMenu
            // 
            panelNoMenu.Controls.Add(labelnomenu);
            panelNoMenu.Controls.Add(pictureBoxnomenu);
            panelNoMenu.Location = new System.Drawing.Point(6, 506);
            panelNoMenu.Margin = new Padding(0);
            panelNoMenu.Name = "panelNoMenu";
            panelNoMenu.Size = new System.Drawing.Size(160, 36);
            panelNoMenu.TabIndex = 12;
            // 
            // labelnomenu
            // 
            labelnomenu.Font = new Font("微软雅黑", 10F, FontStyle.Regular, GraphicsUnit.Point);
            labelnomenu.Location = new System.Drawing.Point(30, 8);
            labelnomenu.Margin = new Padding(0);
            labelnomenu.Name = "labelnomenu";
            labelnomenu.Size = new System.Drawing.Size(125, 20);
            labelnomenu.TabIndex = 1;
            labelnomenu.Text = "暂无一级菜单信息";
            // 
            // pictureBoxnomenu
            // 
            pictureBoxnomenu.Image = Resources.wu_fa_huo_qu_lie_biao_qi_ye;
            pictureBoxnomenu.Location = new System.Drawing.Point(0, 7);
            pictureBoxnomenu.Margin = new Padding(0);
            pictureBoxnomenu.Name = "pictureBoxnomenu";
            pictureBoxnomenu.Size = new System.Drawing.Size(24, 24);
            pictureBoxnomenu.TabIndex = 0;
            pictureBoxnomenu.TabStop = false;
            // 
            // relatedIssues2
            // 
            relatedIssues2.BackColor = Color.White;
            relatedIssues2.ForeColor = Color.DarkOrange;
            relatedIssues2.Location = new System.Drawing.Point(443, 328);
            relatedIssues2.MainTitle = "";
            relatedIssues2.Name = "relatedIssues2";
            relatedIssues2.QuestionImage1 = ((Image)(resources.GetObject("relatedIssues2.QuestionImage1")));
            relatedIssues2.QuestionImage2 = ((Image)(resources.GetObject("relatedIssues2.QuestionImage2")));
            relatedIssues2.QuestionImage3 = ((Image)(resources.GetObject("relatedIssues2.QuestionImage3")));
            relatedIssues2.Size = new System.Drawing.Size(152, 194);
            relatedIssues2.TabIndex = 11;
            relatedIssues2.Text = "relatedIssues2";
            // 
            // relatedIssues1
            // 
            relatedIssues1.BackColor = Color.White;
            relatedIssues1.ForeColor = Color.DarkOrange;
            relatedIssues1.Location = new System.Drawing.Point(443, 50);
            relatedIssues1.MainTitle = "";
            relatedIssues1.Name = "relatedIssues1";
            relatedIssues1.QuestionImage1 = ((Image)(resources.GetObject("relatedIssues1.QuestionImage1")));
            relatedIssues1.QuestionImage2 = ((Image)(resources.GetObject("relatedIssues1.QuestionImage2")));
            relatedIssues1.QuestionImage3 = ((Image)(resources.GetObject("relatedIssues1.QuestionImage3")));
            relatedIssues1.Size = new System.Drawing.Size(152, 194);
            relatedIssues1.TabIndex = 11;
            relatedIssues1.Text = "relatedIssues2";
            // 
            // _ChatPanel1
            // 
            _ChatPanel1.BackColor = Color.White;
            _ChatPanel1.ColorReceiveContent1 = Color.Black;
            _ChatPanel1.ColorSendContent1 = Color.White;
            _ChatPanel1.DianZanImage = null;
            _ChatPanel1.EnableDropDown = false;
            _ChatPanel1.EnterFocus = true;
            _ChatPanel1.FirstLoad = true;
            _ChatPanel1.ForeColor = Color.DarkOrange;
            _ChatPanel1.ImageFaile = null;
            _ChatPanel1.ImageWidth = 38;
            _ChatPanel1.LinkImage = null;
            _ChatPanel1.LoadingActive = false;
            _ChatPanel1.Location = new System.Drawing.Point(0, 86);
            _ChatPanel1.Margin = new Padding(0);
            _ChatPanel1.Name = "_ChatPanel1";
            _ChatPanel1.RealVScrollPos = "";
            _ChatPanel1.ReceiveYuYinImage1 = null;
            _ChatPanel1.ReceiveYuYinImage2 = null;
            _ChatPanel1.ReceiveYuYinImage3 = null;
            _ChatPanel1.ScrollBackColor = Color.Empty;
            _ChatPanel1.ScrollSliderDefaultColor = Color.FromArgb(229, 229, 229);
            _ChatPanel1.ScrollSliderDownColor = Color.FromArgb(235, 235, 235);
            _ChatPanel1.ScrollSliderInColor = Color.FromArgb(235, 235, 235);
            _ChatPanel1.SelectText = "";
            _ChatPanel1.SendYuYinImage1 = null;
            _ChatPanel1.SendYuYinImage2 = null;
            _ChatPanel1.SendYuYinImage3 = null;
            _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.ShowMore;
            _ChatPanel1.ShowNickName = true;
            _ChatPanel1.ShowRightMenu = _ChatPanel.RightMenuState.system;
            _ChatPanel1.Size = new System.Drawing.Size(421, 306);
            _ChatPanel1.TabIndex = 3;
            _ChatPanel1.Text = "_ChatPanel1";
            _ChatPanel1.MouseClick += _ChatPanel1_MouseClick;
            // 
            // labelshuoming
            // 
            labelshuoming.AutoSize = true;
            labelshuoming.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            labelshuoming.Location = new System.Drawing.Point(164, 520);
            labelshuoming.Name = "labelshuoming";
            labelshuoming.Size = new System.Drawing.Size(157, 17);
            labelshuoming.TabIndex = 17;
            labelshuoming.Text = "Enter发送，Ctrl+Enter换行";
            // 
            // Chat41
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(labelshuoming);
            Controls.Add(panelNoMenu);
            Controls.Add(relatedIssues2);
            Controls.Add(relatedIssues1);
            Controls.Add(pictureBoxhengshang);
            Controls.Add(pictureBoxmodule);
            Controls.Add(pictureBoxhengyou);
            Controls.Add(panelinput);
            Controls.Add(panelhistory);
            Controls.Add(pictureBoxshu);
            Controls.Add(pictureBoxsend);
            Controls.Add(_ChatPanel1);
            Controls.Add(labeltitle);
            Margin = new Padding(0);
            Name = "Chat41";
            Size = new System.Drawing.Size(647, 542);
            Load += Chat4_Load;
            Paint += Chat_Paint;
            MouseClick += Chat4_MouseClick;
            Resize += Chat_Resize;
            panelhistory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBoxheng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxbiaoqing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxyuyin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxzhaopian)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxpaishe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxfenlei)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxshuru)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxHistorylInfor)).EndInit();
            contextMenuStrip2.ResumeLayout(false);
            contextMenuStrip1.ResumeLayout(false);
            panelinput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBoxhengshang)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxmodule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxhengyou)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxshu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxsend)).EndInit();
            panelNoMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBoxnomenu)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}

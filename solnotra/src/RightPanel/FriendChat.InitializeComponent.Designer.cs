using System;
using System.Collections.Generic;

namespace solnotra.RightPanel
{
    public partial class FriendChat
    {
        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FriendChat));
            this.panelhistory = new System.Windows.Forms.Panel();
            this.pictureBoxfontset = new System.Windows.Forms.PictureBox();
            this.sendFile1 = new solnotra.CustomControl.SendFileControl();
            this.screenShotControl1 = new solnotra.CustomControl.ScreenShotControl();
            this.pictureBoxheng = new System.Windows.Forms.PictureBox();
            this.pictureBoxbiaoqing = new System.Windows.Forms.PictureBox();
            this.pictureBoxyuyin = new System.Windows.Forms.PictureBox();
            this.pictureBoxzhaopian = new System.Windows.Forms.PictureBox();
            this.pictureBoxpaishe = new System.Windows.Forms.PictureBox();
            this.pictureBoxshuru = new System.Windows.Forms.PictureBox();
            this.pictureBoxHistorylInfor = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.清空内容ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSaveImg = new System.Windows.Forms.ToolStripMenuItem();
            this.清屏ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AddEmotionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.opendirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelinput = new System.Windows.Forms.Panel();
            this.chatBox1 = new JustLib.Controls.ChatBox();
            this.pictureBoxhengshang = new System.Windows.Forms.PictureBox();
            this.pictureBoxshu = new System.Windows.Forms.PictureBox();
            this.pictureBoxsend = new System.Windows.Forms.PictureBox();
            this.pictureBoxmingpian = new System.Windows.Forms.PictureBox();
            this.pictureBoxzhuomian = new System.Windows.Forms.PictureBox();
            this._ChatPanel1 = new _CustomChatPanel._ChatPanel11();
            this.panelcancel = new System.Windows.Forms.Panel();
            this.labelcancel = new System.Windows.Forms.Label();
            this.panellabel = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBoxshezhi = new System.Windows.Forms.PictureBox();
            this.pictureBoxduoren = new System.Windows.Forms.PictureBox();
            this.pictureBoxqunxiangqing = new System.Windows.Forms.PictureBox();
            this.pictureBoxqungonggao = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.panelremote = new System.Windows.Forms.Panel();
            this.paneldisconnect = new System.Windows.Forms.Panel();
            this.labeldisconnect = new System.Windows.Forms.Label();
            this.paneldeny = new System.Windows.Forms.Panel();
            this.labeldeny = new System.Windows.Forms.Label();
            this.panelaccept = new System.Windows.Forms.Panel();
            this.labelaccept = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.labelshuoming = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.pictureBoxyuancheng = new solnotra.CustomControl.RemoteDeskControl();
            this.panelhistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfontset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxheng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxbiaoqing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxyuyin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxzhaopian)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxpaishe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshuru)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistorylInfor)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panelinput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxhengshang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxmingpian)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxzhuomian)).BeginInit();
            this.panelcancel.SuspendLayout();
            this.panellabel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshezhi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxduoren)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxqunxiangqing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxqungonggao)).BeginInit();
            this.panelremote.SuspendLayout();
            this.paneldisconnect.SuspendLayout();
            this.paneldeny.SuspendLayout();
            this.panelaccept.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelhistory
            // 
            this.panelhistory.Controls.Add(this.sendFile1);
            this.panelhistory.Controls.Add(this.pictureBoxfontset);
            this.panelhistory.Controls.Add(this.screenShotControl1);
            this.panelhistory.Controls.Add(this.pictureBoxheng);
            this.panelhistory.Controls.Add(this.pictureBoxbiaoqing);
            this.panelhistory.Controls.Add(this.pictureBoxyuyin);
            this.panelhistory.Controls.Add(this.pictureBoxzhaopian);
            this.panelhistory.Controls.Add(this.pictureBoxpaishe);
            this.panelhistory.Controls.Add(this.pictureBoxshuru);
            this.panelhistory.Controls.Add(this.pictureBoxHistorylInfor);
            this.panelhistory.Location = new System.Drawing.Point(0, 398);
            this.panelhistory.Margin = new System.Windows.Forms.Padding(0);
            this.panelhistory.Name = "panelhistory";
            this.panelhistory.Size = new System.Drawing.Size(422, 36);
            this.panelhistory.TabIndex = 5;
            this.panelhistory.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelhistory_MouseClick);
            // 
            // pictureBoxfontset
            // 
            this.pictureBoxfontset.Image = global::solnotra.Properties.Resources.FontSet;
            this.pictureBoxfontset.Location = new System.Drawing.Point(280, 8);
            this.pictureBoxfontset.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxfontset.Name = "pictureBoxfontset";
            this.pictureBoxfontset.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxfontset.TabIndex = 7;
            this.pictureBoxfontset.TabStop = false;
            this.pictureBoxfontset.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBoxfontset.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBoxfontset.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxfontset_MouseUp);
            // 
            // sendFile1
            // 
            this.sendFile1.BackColor = System.Drawing.Color.White;
            this.sendFile1.Location = new System.Drawing.Point(236, 5);
            this.sendFile1.Margin = new System.Windows.Forms.Padding(0);
            this.sendFile1.Name = "sendFile1";
            this.sendFile1.Showfuhao = false;
            this.sendFile1.Size = new System.Drawing.Size(26, 26);
            this.sendFile1.TabIndex = 8;
            this.sendFile1.ClickDropUp += new solnotra.CustomControl.SendFileControl.ClickEventHandler(this.SendFile);
            // 
            // screenShotControl1
            // 
            this.screenShotControl1.BackColor = System.Drawing.Color.White;
            this.screenShotControl1.Location = new System.Drawing.Point(207, 4);
            this.screenShotControl1.Margin = new System.Windows.Forms.Padding(0);
            this.screenShotControl1.Name = "screenShotControl1";
            this.screenShotControl1.Showfuhao = false;
            this.screenShotControl1.Size = new System.Drawing.Size(26, 26);
            this.screenShotControl1.TabIndex = 5;
            // 
            // pictureBoxheng
            // 
            this.pictureBoxheng.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxheng.Image")));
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
            this.pictureBoxbiaoqing.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxbiaoqing.Image")));
            this.pictureBoxbiaoqing.Location = new System.Drawing.Point(168, 4);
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
            this.pictureBoxyuyin.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxyuyin.Image")));
            this.pictureBoxyuyin.Location = new System.Drawing.Point(127, 4);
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
            this.pictureBoxzhaopian.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxzhaopian.Image")));
            this.pictureBoxzhaopian.Location = new System.Drawing.Point(50, 4);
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
            this.pictureBoxpaishe.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxpaishe.Image")));
            this.pictureBoxpaishe.Location = new System.Drawing.Point(89, 4);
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
            // pictureBoxshuru
            // 
            this.pictureBoxshuru.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxshuru.Image")));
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
            this.pictureBoxHistorylInfor.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxHistorylInfor.Image")));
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
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.清空内容ToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Size = new System.Drawing.Size(125, 70);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem1.Text = "复制";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem2.Text = "粘贴";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.粘贴ToolStripMenuItem_Click);
            // 
            // 清空内容ToolStripMenuItem
            // 
            this.清空内容ToolStripMenuItem.Name = "清空内容ToolStripMenuItem";
            this.清空内容ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.清空内容ToolStripMenuItem.Text = "清空内容";
            this.清空内容ToolStripMenuItem.Click += new System.EventHandler(this.清空内容ToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.ToolStripMenuItemSaveImg,
            this.清屏ToolStripMenuItem,
            this.AddEmotionToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.openToolStripMenuItem,
            this.opendirectoryToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 180);
            this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Closed);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.copyToolStripMenuItem.Text = "复制";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemSaveImg
            // 
            this.ToolStripMenuItemSaveImg.Name = "ToolStripMenuItemSaveImg";
            this.ToolStripMenuItemSaveImg.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemSaveImg.Text = "图片另存为...";
            this.ToolStripMenuItemSaveImg.Click += new System.EventHandler(this.ToolStripMenuItemSaveImg_Click);
            // 
            // 清屏ToolStripMenuItem
            // 
            this.清屏ToolStripMenuItem.Name = "清屏ToolStripMenuItem";
            this.清屏ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.清屏ToolStripMenuItem.Text = "清屏";
            this.清屏ToolStripMenuItem.Click += new System.EventHandler(this.清屏ToolStripMenuItem_Click);
            // 
            // AddEmotionToolStripMenuItem
            // 
            this.AddEmotionToolStripMenuItem.Name = "AddEmotionToolStripMenuItem";
            this.AddEmotionToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.AddEmotionToolStripMenuItem.Text = "添加到表情";
            this.AddEmotionToolStripMenuItem.Click += new System.EventHandler(this.AddEmotionToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.deleteToolStripMenuItem.Text = "删除";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.openToolStripMenuItem.Text = "打开";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // opendirectoryToolStripMenuItem
            // 
            this.opendirectoryToolStripMenuItem.Name = "opendirectoryToolStripMenuItem";
            this.opendirectoryToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.opendirectoryToolStripMenuItem.Text = "打开文件夹";
            this.opendirectoryToolStripMenuItem.Click += new System.EventHandler(this.opendirectoryToolStripMenuItem_Click);
            // 
            // panelinput
            // 
            this.panelinput.Controls.Add(this.chatBox1);
            this.panelinput.Location = new System.Drawing.Point(0, 432);
            this.panelinput.Margin = new System.Windows.Forms.Padding(0);
            this.panelinput.Name = "panelinput";
            this.panelinput.Size = new System.Drawing.Size(422, 72);
            this.panelinput.TabIndex = 7;
            this.panelinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelinput_MouseClick);
            // 
            // chatBox1
            // 
            this.chatBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.chatBox1.ContextMenuStrip = this.contextMenuStrip2;
            this.chatBox1.Location = new System.Drawing.Point(12, 5);
            this.chatBox1.Name = "chatBox1";
            this.chatBox1.Size = new System.Drawing.Size(397, 14);
            this.chatBox1.TabIndex = 0;
            this.chatBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseClick);
            this.chatBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            this.chatBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyDown);
            this.chatBox1.MouseEnter += new System.EventHandler(this.richTextBox1_MouseEnter);
            // 
            // pictureBoxhengshang
            // 
            this.pictureBoxhengshang.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxhengshang.Image")));
            this.pictureBoxhengshang.Location = new System.Drawing.Point(0, 50);
            this.pictureBoxhengshang.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxhengshang.Name = "pictureBoxhengshang";
            this.pictureBoxhengshang.Size = new System.Drawing.Size(647, 1);
            this.pictureBoxhengshang.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxhengshang.TabIndex = 10;
            this.pictureBoxhengshang.TabStop = false;
            // 
            // pictureBoxshu
            // 
            this.pictureBoxshu.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxshu.Image")));
            this.pictureBoxshu.Location = new System.Drawing.Point(421, 51);
            this.pictureBoxshu.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxshu.Name = "pictureBoxshu";
            this.pictureBoxshu.Size = new System.Drawing.Size(1, 339);
            this.pictureBoxshu.TabIndex = 4;
            this.pictureBoxshu.TabStop = false;
            // 
            // pictureBoxsend
            // 
            this.pictureBoxsend.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxsend.Image")));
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
            // pictureBoxmingpian
            // 
            this.pictureBoxmingpian.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxmingpian.Image")));
            this.pictureBoxmingpian.Location = new System.Drawing.Point(607, 12);
            this.pictureBoxmingpian.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxmingpian.Name = "pictureBoxmingpian";
            this.pictureBoxmingpian.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxmingpian.TabIndex = 1;
            this.pictureBoxmingpian.TabStop = false;
            this.pictureBoxmingpian.Visible = false;
            this.pictureBoxmingpian.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxmingpian_MouseDown);
            this.pictureBoxmingpian.MouseEnter += new System.EventHandler(this.pictureBoxmingpian_MouseEnter);
            this.pictureBoxmingpian.MouseLeave += new System.EventHandler(this.pictureBoxmingpian_MouseLeave);
            this.pictureBoxmingpian.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxmingpian_MouseUp);
            // 
            // pictureBoxzhuomian
            // 
            this.pictureBoxzhuomian.Image = global::solnotra.Properties.Resources.yuanchengdonghuaxiao;
            this.pictureBoxzhuomian.Location = new System.Drawing.Point(26, 0);
            this.pictureBoxzhuomian.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxzhuomian.Name = "pictureBoxzhuomian";
            this.pictureBoxzhuomian.Size = new System.Drawing.Size(178, 94);
            this.pictureBoxzhuomian.TabIndex = 1;
            this.pictureBoxzhuomian.TabStop = false;
            this.pictureBoxzhuomian.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxbiaoqing_MouseClick);
            this.pictureBoxzhuomian.MouseEnter += new System.EventHandler(this.pictureBoxbiaoqing_MouseEnter);
            this.pictureBoxzhuomian.MouseLeave += new System.EventHandler(this.pictureBoxbiaoqing_MouseLeave);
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
            this._ChatPanel1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this._ChatPanel1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this._ChatPanel1.ScrollSliderInColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this._ChatPanel1.SelectText = "";
            this._ChatPanel1.SendYuYinImage1 = null;
            this._ChatPanel1.SendYuYinImage2 = null;
            this._ChatPanel1.SendYuYinImage3 = null;
            this._ChatPanel1.ShowLoadingOrMore = ((_CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType)(1));
            this._ChatPanel1.ShowNickName = true;
            this._ChatPanel1.ShowRightMenu = ((_ChatPanel.RightMenuState)(0));
            this._ChatPanel1.Size = new System.Drawing.Size(421, 306);
            this._ChatPanel1.TabIndex = 3;
            this._ChatPanel1.Text = "_ChatPanel1";
            this._ChatPanel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this._ChatPanel1_MouseClick);
            // 
            // panelcancel
            // 
            this.panelcancel.BackgroundImage = global::solnotra.Properties.Resources.qu_xiao_1;
            this.panelcancel.Controls.Add(this.labelcancel);
            this.panelcancel.Location = new System.Drawing.Point(53, 255);
            this.panelcancel.Name = "panelcancel";
            this.panelcancel.Size = new System.Drawing.Size(94, 30);
            this.panelcancel.TabIndex = 11;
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
            this.labelcancel.Text = "取  消";
            this.labelcancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelcancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseDown);
            this.labelcancel.MouseEnter += new System.EventHandler(this.labelcancel_MouseEnter);
            this.labelcancel.MouseLeave += new System.EventHandler(this.labelcancel_MouseLeave);
            this.labelcancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseUp);
            // 
            // panellabel
            // 
            this.panellabel.BackColor = System.Drawing.Color.Transparent;
            this.panellabel.Controls.Add(this.label3);
            this.panellabel.Controls.Add(this.label2);
            this.panellabel.Controls.Add(this.label1);
            this.panellabel.Location = new System.Drawing.Point(3, 138);
            this.panellabel.Name = "panellabel";
            this.panellabel.Size = new System.Drawing.Size(219, 76);
            this.panellabel.TabIndex = 12;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.label3.Location = new System.Drawing.Point(52, 50);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "请等待对方回应";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.label2.Location = new System.Drawing.Point(54, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "alice的电脑";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.label1.Location = new System.Drawing.Point(52, 4);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "您正在请求控制";
            // 
            // pictureBoxshezhi
            // 
            this.pictureBoxshezhi.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxshezhi.Image")));
            this.pictureBoxshezhi.Location = new System.Drawing.Point(465, 12);
            this.pictureBoxshezhi.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxshezhi.Name = "pictureBoxshezhi";
            this.pictureBoxshezhi.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxshezhi.TabIndex = 1;
            this.pictureBoxshezhi.TabStop = false;
            this.pictureBoxshezhi.Visible = false;
            this.pictureBoxshezhi.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxshezhi_MouseDown);
            this.pictureBoxshezhi.MouseEnter += new System.EventHandler(this.pictureBoxshezhi_MouseEnter);
            this.pictureBoxshezhi.MouseLeave += new System.EventHandler(this.pictureBoxshezhi_MouseLeave);
            this.pictureBoxshezhi.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxshezhi_MouseUp);
            // 
            // pictureBoxduoren
            // 
            this.pictureBoxduoren.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxduoren.Image")));
            this.pictureBoxduoren.Location = new System.Drawing.Point(515, 12);
            this.pictureBoxduoren.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxduoren.Name = "pictureBoxduoren";
            this.pictureBoxduoren.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxduoren.TabIndex = 1;
            this.pictureBoxduoren.TabStop = false;
            this.pictureBoxduoren.Visible = false;
            this.pictureBoxduoren.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxduoren_MouseDown);
            this.pictureBoxduoren.MouseEnter += new System.EventHandler(this.pictureBoxduoren_MouseEnter);
            this.pictureBoxduoren.MouseLeave += new System.EventHandler(this.pictureBoxduoren_MouseLeave);
            this.pictureBoxduoren.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxduoren_MouseUp);
            // 
            // pictureBoxqunxiangqing
            // 
            this.pictureBoxqunxiangqing.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxqunxiangqing.Image")));
            this.pictureBoxqunxiangqing.Location = new System.Drawing.Point(430, 12);
            this.pictureBoxqunxiangqing.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxqunxiangqing.Name = "pictureBoxqunxiangqing";
            this.pictureBoxqunxiangqing.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxqunxiangqing.TabIndex = 1;
            this.pictureBoxqunxiangqing.TabStop = false;
            this.pictureBoxqunxiangqing.Visible = false;
            this.pictureBoxqunxiangqing.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxqunxiangqing_MouseDown);
            this.pictureBoxqunxiangqing.MouseEnter += new System.EventHandler(this.pictureBoxqunxiangqing_MouseEnter);
            this.pictureBoxqunxiangqing.MouseLeave += new System.EventHandler(this.pictureBoxqunxiangqing_MouseLeave);
            this.pictureBoxqunxiangqing.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxqunxiangqing_MouseUp);
            // 
            // pictureBoxqungonggao
            // 
            this.pictureBoxqungonggao.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxqungonggao.Image")));
            this.pictureBoxqungonggao.Location = new System.Drawing.Point(451, 0);
            this.pictureBoxqungonggao.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxqungonggao.Name = "pictureBoxqungonggao";
            this.pictureBoxqungonggao.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxqungonggao.TabIndex = 1;
            this.pictureBoxqungonggao.TabStop = false;
            this.pictureBoxqungonggao.Visible = false;
            this.pictureBoxqungonggao.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxqungonggao_MouseDown);
            this.pictureBoxqungonggao.MouseEnter += new System.EventHandler(this.pictureBoxqungonggao_MouseEnter);
            this.pictureBoxqungonggao.MouseLeave += new System.EventHandler(this.pictureBoxqungonggao_MouseLeave);
            this.pictureBoxqungonggao.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxqungonggao_MouseUp);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(38, 38);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageList2
            // 
            this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList2.ImageSize = new System.Drawing.Size(52, 52);
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panelremote
            // 
            this.panelremote.Controls.Add(this.pictureBoxzhuomian);
            this.panelremote.Controls.Add(this.panellabel);
            this.panelremote.Controls.Add(this.paneldisconnect);
            this.panelremote.Controls.Add(this.paneldeny);
            this.panelremote.Controls.Add(this.panelaccept);
            this.panelremote.Controls.Add(this.panelcancel);
            this.panelremote.Location = new System.Drawing.Point(425, 54);
            this.panelremote.Margin = new System.Windows.Forms.Padding(0);
            this.panelremote.Name = "panelremote";
            this.panelremote.Size = new System.Drawing.Size(226, 485);
            this.panelremote.TabIndex = 13;
            // 
            // paneldisconnect
            // 
            this.paneldisconnect.BackgroundImage = global::solnotra.Properties.Resources.hong_xian_an_niu_1;
            this.paneldisconnect.Controls.Add(this.labeldisconnect);
            this.paneldisconnect.Location = new System.Drawing.Point(53, 420);
            this.paneldisconnect.Margin = new System.Windows.Forms.Padding(0);
            this.paneldisconnect.Name = "paneldisconnect";
            this.paneldisconnect.Size = new System.Drawing.Size(94, 30);
            this.paneldisconnect.TabIndex = 11;
            // 
            // labeldisconnect
            // 
            this.labeldisconnect.BackColor = System.Drawing.Color.Transparent;
            this.labeldisconnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labeldisconnect.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeldisconnect.Location = new System.Drawing.Point(0, 0);
            this.labeldisconnect.Margin = new System.Windows.Forms.Padding(0);
            this.labeldisconnect.Name = "labeldisconnect";
            this.labeldisconnect.Size = new System.Drawing.Size(94, 30);
            this.labeldisconnect.TabIndex = 0;
            this.labeldisconnect.Text = "断  开";
            this.labeldisconnect.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labeldisconnect.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labeldisconnect_MouseDown);
            this.labeldisconnect.MouseEnter += new System.EventHandler(this.labeldisconnect_MouseEnter);
            this.labeldisconnect.MouseLeave += new System.EventHandler(this.labeldisconnect_MouseLeave);
            this.labeldisconnect.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labeldisconnect_MouseUp);
            // 
            // paneldeny
            // 
            this.paneldeny.BackgroundImage = global::solnotra.Properties.Resources.hong_xian_an_niu_1;
            this.paneldeny.Controls.Add(this.labeldeny);
            this.paneldeny.Location = new System.Drawing.Point(53, 366);
            this.paneldeny.Margin = new System.Windows.Forms.Padding(0);
            this.paneldeny.Name = "paneldeny";
            this.paneldeny.Size = new System.Drawing.Size(94, 30);
            this.paneldeny.TabIndex = 11;
            // 
            // labeldeny
            // 
            this.labeldeny.BackColor = System.Drawing.Color.Transparent;
            this.labeldeny.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labeldeny.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeldeny.Location = new System.Drawing.Point(0, 0);
            this.labeldeny.Margin = new System.Windows.Forms.Padding(0);
            this.labeldeny.Name = "labeldeny";
            this.labeldeny.Size = new System.Drawing.Size(94, 30);
            this.labeldeny.TabIndex = 0;
            this.labeldeny.Text = "拒  绝";
            this.labeldeny.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labeldeny.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labeldeny_MouseDown);
            this.labeldeny.MouseEnter += new System.EventHandler(this.labeldeny_MouseEnter);
            this.labeldeny.MouseLeave += new System.EventHandler(this.labeldeny_MouseLeave);
            this.labeldeny.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labeldeny_MouseUp);
            // 
            // panelaccept
            // 
            this.panelaccept.BackgroundImage = global::solnotra.Properties.Resources.qu_xiao_1;
            this.panelaccept.Controls.Add(this.labelaccept);
            this.panelaccept.Location = new System.Drawing.Point(58, 306);
            this.panelaccept.Name = "panelaccept";
            this.panelaccept.Size = new System.Drawing.Size(94, 30);
            this.panelaccept.TabIndex = 11;
            // 
            // labelaccept
            // 
            this.labelaccept.BackColor = System.Drawing.Color.Transparent;
            this.labelaccept.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelaccept.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelaccept.Location = new System.Drawing.Point(0, 0);
            this.labelaccept.Margin = new System.Windows.Forms.Padding(0);
            this.labelaccept.Name = "labelaccept";
            this.labelaccept.Size = new System.Drawing.Size(94, 30);
            this.labelaccept.TabIndex = 0;
            this.labelaccept.Text = "接  受";
            this.labelaccept.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelaccept.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelaccept_MouseDown);
            this.labelaccept.MouseEnter += new System.EventHandler(this.labelaccept_MouseEnter);
            this.labelaccept.MouseLeave += new System.EventHandler(this.labelaccept_MouseLeave);
            this.labelaccept.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelaccept_MouseUp);
            // 
            // timer1
            // 
            this.timer1.Interval = 1500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(-4, 518);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 21);
            this.textBox1.TabIndex = 7;
            this.textBox1.Text = "0";
            this.textBox1.Visible = false;
            // 
            // labelshuoming
            // 
            this.labelshuoming.AutoSize = true;
            this.labelshuoming.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelshuoming.Location = new System.Drawing.Point(159, 518);
            this.labelshuoming.Name = "labelshuoming";
            this.labelshuoming.Size = new System.Drawing.Size(157, 17);
            this.labelshuoming.TabIndex = 16;
            this.labelshuoming.Text = "Enter发送，Ctrl+Enter换行";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(101, 516);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 17;
            this.button1.Text = "更新文件传输状态";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pictureBoxyuancheng
            // 
            this.pictureBoxyuancheng.BackColor = System.Drawing.Color.White;
            this.pictureBoxyuancheng.Location = new System.Drawing.Point(559, 12);
            this.pictureBoxyuancheng.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxyuancheng.Name = "pictureBoxyuancheng";
            this.pictureBoxyuancheng.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxyuancheng.TabIndex = 14;
            // 
            // FriendChat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.labelshuoming);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.pictureBoxyuancheng);
            this.Controls.Add(this.panelremote);
            this.Controls.Add(this.pictureBoxqungonggao);
            this.Controls.Add(this.pictureBoxqunxiangqing);
            this.Controls.Add(this.pictureBoxshezhi);
            this.Controls.Add(this.pictureBoxduoren);
            this.Controls.Add(this.pictureBoxmingpian);
            this.Controls.Add(this.pictureBoxhengshang);
            this.Controls.Add(this.panelinput);
            this.Controls.Add(this.panelhistory);
            this.Controls.Add(this.pictureBoxshu);
            this.Controls.Add(this.pictureBoxsend);
            this.Controls.Add(this._ChatPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FriendChat";
            this.Size = new System.Drawing.Size(647, 542);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.chatBox1_DragEnter);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.chatBox1_DropFiles);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FriendChat2_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Chat4_MouseClick);
            this.panelhistory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfontset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxheng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxbiaoqing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxyuyin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxzhaopian)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxpaishe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshuru)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistorylInfor)).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panelinput.ResumeLayout(false);
            this.panelinput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxhengshang)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxmingpian)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxzhuomian)).EndInit();
            this.panelcancel.ResumeLayout(false);
            this.panellabel.ResumeLayout(false);
            this.panellabel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshezhi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxduoren)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxqunxiangqing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxqungonggao)).EndInit();
            this.panelremote.ResumeLayout(false);
            this.paneldisconnect.ResumeLayout(false);
            this.paneldeny.ResumeLayout(false);
            this.panelaccept.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

/*
 * Declares the nested data types the chat control passes around (queued tasks, query parameters,
 * menu question lists and URL queries) and builds the control's layout. InitializeComponent
 * creates the title label, chat panel, icon strip, input box with its copy and paste menu, send
 * button and two related-issue panels. It then hooks their mouse, text and menu events to this
 * class's handlers. Positions and sizes are absolute pixels within a 647 by 542 control, and only
 * pictureBoxHistorylInfor is anchored, to the top right.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using _ChatPanel;
using _CustomChatPanel;
using SuperGrid;

namespace solnotra.RightPanel {
	public partial class Chat4 : UserControl {
		public delegate void ClickEventHandler (object sender, About.ClickMoreItemEventArgs e);
		/// <summary>
		/// Unlike ClickEventHandler, this carries no event arguments, so subscribers get only the
		/// sender.
		/// </summary>
		public delegate void ClearResourceEventHandler (object sender);

		#region  枚举
		enum ShowType {
			ShowFenlei,
			ShowShuru,
			ShowPaiZhao,
			ShowYuYin,
			ShowBiaoQing,
			ShowJieTu
		}
		#endregion
		#region  类声明
		class Task {
			/// <summary>
			/// Both constructors overwrite this, so the GetAnswer default never survives
			/// construction.
			/// </summary>
			public TaskType mTaskType = TaskType.GetAnswer;
			public string question = null;
			public string MenuFirstName = "";
			public string Menuid = "";
			/// <summary>
			/// Leaves MenuFirstName and Menuid as empty strings, not null.
			/// </summary>
			public Task(TaskType mTaskType1, string question1) {
				mTaskType = mTaskType1;
				question = question1;
			}
			/// <summary>
			/// This overload leaves question null, so code that reads a task's question must allow
			/// for menu tasks.
			/// </summary>
			public Task (TaskType mTaskType1, string MenuFirstName1, string Menuid1) {
				mTaskType = mTaskType1;
				MenuFirstName = MenuFirstName1;
				Menuid = Menuid1;
			}
		}
		public class QueryPara {
			public string url = "", para = "", pubActId = "", name = "";
			public int TaskID = 0, SearchResult = 0;
			public string fianlanswer = "";
			public QueryPara(string url1, string para1, string pubActId1, string name1, int taskid1) {
				this.url = url1;
				this.para = para1;
				this.pubActId = pubActId1;
				this.name = name1;
				this.TaskID = taskid1;
			}
			/// <summary>
			/// The parameterless constructor leaves every string empty and both TaskID and
			/// SearchResult at zero.
			/// </summary>
			public QueryPara() {

			}
		}

		public class MenuQuestion {
			public String menuname = "";
			public String questionname = "";
			public List<string> QuestionID = null;
			public List<string> QuestionName = null;
			public MenuQuestion(string menuname1, string questionname1, string Question1) {
				this.menuname = menuname1;
				this.questionname = questionname1;
				this.QuestionID = new List<string>();
				// Split(',') always returns at least one element, so an empty Question1 yields a
				// single empty ID rather than an empty list; a trailing comma likewise adds an
				// empty ID. QuestionName is never filled here and stays null.
				string[] str = Question1.Split(',');
				if (str != null && str.Length > 0) {
					for (int i = 0; i < str.Length; i++) {
						QuestionID.Add(str[i]);
					}
				}
			}

		}


		public class UrlQueryPara {
			public string url = "";
			/// <summary>
			/// SearchResult starts at -1, unlike QueryPara where it starts at 0, so the two cannot
			/// share a "not yet searched" check.
			/// </summary>
			public int SearchResult = -1;
			public string para = "";
			public string code = "";//标识什么返回的
			/// <summary>
			/// Only url and para are set here; code keeps its empty default until assigned.
			/// </summary>
			public UrlQueryPara(string url1, string para1) {
				this.url = url1;
				this.para = para1;
			}
		}
		#endregion

		#region  私有字段及属性

		#region  菜单
		enum MenuStatus { Init, NoResult, Normal, GetFailed };
		#endregion

		#endregion

		#region  Form

		/// <summary>
		/// Every BeginInit and SuspendLayout here needs its matching EndInit or ResumeLayout at the
		/// end, or layout stays suspended.
		/// </summary>
		void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Chat4));
			this.labeltitle = new System.Windows.Forms.Label();
			this.panelhistory = new System.Windows.Forms.Panel();
			this.pictureBoxjietu = new System.Windows.Forms.PictureBox();
			this.pictureBoxheng = new System.Windows.Forms.PictureBox();
			this.pictureBoxbiaoqing = new System.Windows.Forms.PictureBox();
			this.pictureBoxyuyin = new System.Windows.Forms.PictureBox();
			this.pictureBoxzhaopian = new System.Windows.Forms.PictureBox();
			this.pictureBoxpaishe = new System.Windows.Forms.PictureBox();
			this.pictureBoxfenlei = new System.Windows.Forms.PictureBox();
			this.pictureBoxshuru = new System.Windows.Forms.PictureBox();
			this.pictureBoxHistorylInfor = new System.Windows.Forms.PictureBox();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.粘贴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panelhistory.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxjietu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxheng)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxbiaoqing)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxyuyin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxzhaopian)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxpaishe)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxfenlei)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxshuru)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistorylInfor)).BeginInit();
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
			this.panelhistory.Controls.Add(this.pictureBoxjietu);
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
			// pictureBoxjietu
			// 
			this.pictureBoxjietu.Image = global::solnotra.Properties.Resources.jie_tu_1;
			this.pictureBoxjietu.Location = new System.Drawing.Point(250, 4);
			this.pictureBoxjietu.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxjietu.Name = "pictureBoxjietu";
			this.pictureBoxjietu.Size = new System.Drawing.Size(26, 26);
			this.pictureBoxjietu.TabIndex = 5;
			this.pictureBoxjietu.TabStop = false;
			this.pictureBoxjietu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxjietu_MouseDown);
			this.pictureBoxjietu.MouseEnter += new System.EventHandler(this.pictureBoxjietu_MouseEnter);
			this.pictureBoxjietu.MouseLeave += new System.EventHandler(this.pictureBoxjietu_MouseLeave);
			this.pictureBoxjietu.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxjietu_MouseUp);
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
			this.richTextBox1.ContextMenuStrip = this.contextMenuStrip1;
			this.richTextBox1.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.richTextBox1.Location = new System.Drawing.Point(0, 8);
			this.richTextBox1.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(377, 56);
			this.richTextBox1.TabIndex = 6;
			this.richTextBox1.Text = "";
			this.richTextBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseClick);
			this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
			this.richTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.richTextBox1_KeyPress);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.复制ToolStripMenuItem,
            this.粘贴ToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(101, 48);
			this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Closed);
			this.contextMenuStrip1.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.contextMenuStrip1_Closing);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// 复制ToolStripMenuItem
			// 
			this.复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
			this.复制ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
			this.复制ToolStripMenuItem.Text = "复制";
			this.复制ToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
			// 
			// 粘贴ToolStripMenuItem
			// 
			this.粘贴ToolStripMenuItem.Name = "粘贴ToolStripMenuItem";
			this.粘贴ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
			this.粘贴ToolStripMenuItem.Text = "粘贴";
			this.粘贴ToolStripMenuItem.Click += new System.EventHandler(this.粘贴ToolStripMenuItem_Click);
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
			this.panelNoMenu.Location = new System.Drawing.Point(38, 506);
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
			this._ChatPanel1.ForeColor = System.Drawing.Color.DarkOrange;
			this._ChatPanel1.ImageWidth = 38;
			this._ChatPanel1.LinkImage = null;
			this._ChatPanel1.LoadingActive = false;
			this._ChatPanel1.Location = new System.Drawing.Point(0, 86);
			this._ChatPanel1.Margin = new System.Windows.Forms.Padding(0);
			this._ChatPanel1.Name = "_ChatPanel1";
			this._ChatPanel1.ScrollBackColor = System.Drawing.Color.Empty;
			this._ChatPanel1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
			this._ChatPanel1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this._ChatPanel1.ScrollSliderInColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this._ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.Loading;
			this._ChatPanel1.ShowNickName = true;
			this._ChatPanel1.Size = new System.Drawing.Size(421, 306);
			this._ChatPanel1.TabIndex = 3;
			this._ChatPanel1.Text = "_ChatPanel1";
			this._ChatPanel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this._ChatPanel1_MouseClick);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(38, 38);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// Chat4
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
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
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxjietu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxheng)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxbiaoqing)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxyuyin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxzhaopian)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxpaishe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxfenlei)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxshuru)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistorylInfor)).EndInit();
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
		}


		#endregion
	}
}

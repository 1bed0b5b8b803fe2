/*
 * Shows the members in MyFriendInfoList as a single-choice list with a search box. On confirm it
 * raises ClickSend with a ZhuanRangQunZhuRequest that carries the chosen member id and Groupid,
 * then closes. The three-argument constructor stores the list, the group id and an initial id in
 * currentid. Load then lays out the search box and builds the list, marking the member whose id
 * equals currentid. currentid is the shared selection: item clicks set it, clicks on empty list
 * area and every non-empty search clear it, and confirm will not send while it is empty.
 */
using _CUSTOM_CONTROLS;
using AForge.Controls;
using CCWin;
using static solnotra.Func;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using solnotra.Properties;
using _ChatListBox = _CUSTOM_CONTROLS._ChatListBox;

namespace solnotra
{
	public class TransferManager : SkinMain
	{
		/// <summary>
		/// Signature of ClickSend; the args carry a ClickMoreType plus an id, and for a transfer
		/// request also companyid.
		/// </summary>
		public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);

		/// <summary>
		/// The member source for both the full list and search results; the constructor assigns the
		/// caller's list reference, and the parameterless constructor leaves it null.
		/// </summary>
		private List<MyFriendInfo> MyFriendInfoList;

		/// <summary>
		/// Clear button for the search box, created on the first non-empty text and set back to
		/// null when clicked, so null means no clear button is shown.
		/// </summary>
		private PictureBox qingchu;

		private IContainer components;

		private PictureBox pictureBoxclose;

		private Panel panelsend;

		private Label labelsend;

		private Panel panelsearch;

		private Panel panelsearchsub;

		private TextBox textBoxsearch;

		private PictureBox pictureBoxsearch;

		private ChatListBox chatListBox1;

		private Label labeltitle;

		private PictureBox pictureBox1;

		/// <summary>
		/// Scratch store for avatars during a list build; emptied before and after each full
		/// rebuild.
		/// </summary>
		private ImageList imageList1;

		private string Groupid = "";

		/// <summary>
		/// Id of the member to transfer to; empty means nothing is chosen.
		/// </summary>
		private string currentid = "";

		/// <summary>
		/// Raised with ZhuanRangQunZhuRequest on confirm, or FormVeilClick with an empty id when
		/// either close picture is released.
		/// </summary>
		public event ClickEventHandler ClickSend;

		[DllImport("user32 ", EntryPoint = "FindWindow")]
		private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32 ", EntryPoint = "SetParent")]
		private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

		/// <summary>
		/// Designer-only construction: no member list, group id or list-box styling is set here.
		/// </summary>
		public TransferManager()
		{
			InitializeComponent();
			SetUIFont();
		}

		private void SetUIFont()
		{
			// Turning off auto scaling keeps the pixel-unit fonts below from being rescaled
			// against the designer's font-based dimensions.
			base.AutoScaleMode = AutoScaleMode.None;
			labelsend.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			labeltitle.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			textBoxsearch.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		}

		/// <summary>
		/// Sets the selection id to mymemid, so that member shows as chosen when Load builds the
		/// list; without a click it is also what confirm would send.
		/// </summary>
		public TransferManager(List<MyFriendInfo> myfriendinfo, string mymemid, string groupid1)
		{
			InitializeComponent();
			SetUIFont();
			base.ShowInTaskbar = false;
			Groupid = groupid1;
			((Control)(object)chatListBox1).Size = new Size(334, 375);
			((Control)(object)chatListBox1).Location = new Point(13, 72);
			((Control)(object)chatListBox1).BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
			// 0xf7 is 247 per channel, matching the gray background that BuildGroup_Paint fills
			// behind the list.
			chatListBox1.ScrollChannelColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
			chatListBox1.SlectedStatus1 = Resources.dan_xuan_kuang_1;
			chatListBox1.SlectedStatus2 = Resources.dan_xuan_kuang_2;
			chatListBox1.SlectedStatus3 = Resources.dan_xuan_kuang_3;
			chatListBox1.SlectedStatus4 = Resources.dan_xuan_kuang_4;
			chatListBox1.SlectedStatus5 = Resources.dan_xuan_kuang_5;
			chatListBox1.SlectedStatus6 = Resources.dan_xuan_kuang_6;
			((Control)(object)chatListBox1).MouseEnter += ChatListBox_MouseEnter;
			((Control)(object)chatListBox1).MouseLeave += ChatListBox_MouseLeave;
			// Item and chat-area clicks arrive in ClickItem, which keeps currentid in step with
			// the list's selection.
			chatListBox1.ClickImage += ClickItem;
			currentid = mymemid;
			labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
			MyFriendInfoList = myfriendinfo;
		}

		private void ChatListBox_MouseEnter(object sender, EventArgs e)
		{
		}

		private void ChatListBox_MouseLeave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Failures are only logged, with a HH:mm:ss prefix, when Func.LogErrorWrite is on;
		/// currentid then keeps its previous value.
		/// </summary>
		private void ClickItem(object sender, _ChatListBox.ClickItemEventArgs e)
		{
			try
			{
				_ChatListBox.ClickType type = e.Type;
				if (type == _ChatListBox.ClickType.ItemClick)
				{
					string robotID = e.RobotID;
					// Passes the clicked id to ClearSelectSingle before recording it as the
					// current choice.
					chatListBox1.ClearSelectSingle(robotID);
					currentid = robotID;
				}
				else if (type == _ChatListBox.ClickType.ChatAreaClick)
				{
					// A click on empty list area drops the choice, so confirm will show the prompt
					// instead of sending.
					currentid = "";
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   TransferManagerClickItem:" + ex.Message);
				}
			}
		}

		private void panelsend_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				panelsend.BackgroundImage = Resources.fa_song_ti_jiao_1;
				// An empty choice shows a prompt and returns, leaving the dialog open.
				if (string.IsNullOrEmpty(currentid))
				{
					ShowTiShiKuang("转让群主人员信息不能为空");
					return;
				}
				// The form closes even with no subscriber, in which case nothing is sent.
				if (this.ClickSend != null)
				{
					About.ClickMoreItemEventArgs clickMoreItemEventArgs = new About.ClickMoreItemEventArgs(About.ClickMoreType.ZhuanRangQunZhuRequest, currentid);
					clickMoreItemEventArgs.companyid = Groupid;
					this.ClickSend(this, clickMoreItemEventArgs);
				}
				Close();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Rebuilds the full, unfiltered list from MyFriendInfoList, running the same steps through
		/// Invoke when called off the UI thread. A non-empty note replaces the nickname as the
		/// display name. The item whose memId equals currentid starts in state 4 with the fourth
		/// check image, and all other items start with the first check image. If MyFriendInfoList
		/// is null, the exception is logged and the list box stays removed from the form.
		/// </summary>
		private void ShowMyFriendInfo()
		{
			try
			{
				imageList1.Images.Clear();
				if (InvokeRequired)
				{
					Invoke((EventHandler)delegate
					{
						// The list box is taken off the form while its items are replaced and
						// added back once filled.
						if (Controls.Contains(chatListBox1))
						{
							Controls.Remove(chatListBox1);
						}
						chatListBox1.Items.Clear();
						for (int i = 0; i < MyFriendInfoList.Count; i++)
						{
							string nickName = MyFriendInfoList[i].NickName;
							if (!string.IsNullOrEmpty(MyFriendInfoList[i].note))
							{
								nickName = MyFriendInfoList[i].note;
							}
							bool imageFound = false;
							// GetUserImage reports through imageFound whether a stored avatar
							// exists; otherwise the default image passed in is used as is.
							Image userImage = Func.GetUserImage(MyFriendInfoList[i].memId, Resources.tou_xiang_te_xiao, ref imageFound);
							if (imageFound)
							{
								if (imageList1.Images.ContainsKey(MyFriendInfoList[i].memId))
								{
									imageList1.Images.RemoveByKey(MyFriendInfoList[i].memId);
								}
								// A found avatar is stored under the member id, replacing any
								// earlier entry, then read back so the item gets the ImageList's
								// 38x38, 32-bit version.
								imageList1.Images.Add(MyFriendInfoList[i].memId, userImage);
								userImage = imageList1.Images[MyFriendInfoList[i].memId];
							}
							_ChatListBox.ChatListItem tmp = new _ChatListBox.ChatListItem(nickName, userImage, Resources.dan_xuan_kuang_1, _ChatListBox.ListItemState.Origin, MyFriendInfoList[i].memId, 1, false);
							tmp.ParentID = MyFriendInfoList[i].memId;
							if (MyFriendInfoList[i].memId == currentid)
							{
								tmp.Selectedstate = 4;
								tmp.ImageClick = Resources.dan_xuan_kuang_4;
							}
							chatListBox1.Items.Add(tmp);
						}
						Controls.Add(chatListBox1);
						// Leaves 72 px above for title and search and 52 px below for the confirm
						// button: a height of 542 gives a 418 px list spanning y 72 to 490, just
						// above the button at y 503.
						chatListBox1.Size = new Size(334, base.Height - 72 - 52);
						chatListBox1.Location = new Point(13, 72);
					});
				}
				else
				{
					if (Controls.Contains(chatListBox1))
					{
						Controls.Remove(chatListBox1);
					}
					chatListBox1.Items.Clear();
					// This branch also calls Init on the list box after clearing its items.
					chatListBox1.Init();
					for (int i = 0; i < MyFriendInfoList.Count; i++)
					{
						string nickName = MyFriendInfoList[i].NickName;
						if (!string.IsNullOrEmpty(MyFriendInfoList[i].note))
						{
							nickName = MyFriendInfoList[i].note;
						}
						bool imageFound = false;
						Image userImage2 = Func.GetUserImage(MyFriendInfoList[i].memId, Resources.tou_xiang_te_xiao, ref imageFound);
						if (imageFound)
						{
							if (imageList1.Images.ContainsKey(MyFriendInfoList[i].memId))
							{
								imageList1.Images.RemoveByKey(MyFriendInfoList[i].memId);
							}
							imageList1.Images.Add(MyFriendInfoList[i].memId, userImage2);
							userImage2 = imageList1.Images[MyFriendInfoList[i].memId];
						}
						_ChatListBox.ChatListItem tmp2 = new _ChatListBox.ChatListItem(nickName, userImage2, Resources.dan_xuan_kuang_1, _ChatListBox.ListItemState.Origin, MyFriendInfoList[i].memId, 1, false);
						tmp2.ParentID = MyFriendInfoList[i].memId;
						if (MyFriendInfoList[i].memId == currentid)
						{
							tmp2.Selectedstate = 4;
							tmp2.ImageClick = Resources.dan_xuan_kuang_4;
						}
						chatListBox1.Items.Add(tmp2);
					}
					Controls.Add(chatListBox1);
					chatListBox1.Size = new Size(334, base.Height - 72 - 52);
					chatListBox1.Location = new Point(13, 72);
				}
				// The avatars only need to live in the ImageList while the items are being built.
				imageList1.Images.Clear();
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   TransferManagerShowMyFriendInfo:" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Search layout must come before the list build. On NT platforms it then re-parents the
		/// form's window under the window FindWindow returns for the given class and title.
		/// </summary>
		private void BuildGroup_Load(object sender, EventArgs e)
		{
			InitPanelSearch();
			ShowMyFriendInfo();
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				IntPtr intPtr = FindWindow("Progman ", "Program   Manager ");
				SetParent(base.Handle, intPtr);
			}
		}

		/// <summary>
		/// Fills the list background in gray 247 and outlines the search panel one pixel outside it
		/// in gray 238. With the panel at (20,37) and 320x28, the outline rectangle is (19,36) and
		/// 321x29.
		/// </summary>
		private void BuildGroup_Paint(object sender, PaintEventArgs e)
		{
			Rectangle rectangle = new Rectangle(13, 30, 334, 460);
			SolidBrush brush = new SolidBrush(Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16)));
			e.Graphics.FillRectangle(brush, rectangle);
			float width = 1f;
			Pen pen = new Pen(Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16)), width);
			rectangle = new Rectangle(panelsearch.Location.X - 1, panelsearch.Location.Y - 1, panelsearch.Width + 1, panelsearch.Height + 1);
			e.Graphics.DrawRectangle(pen, rectangle);
		}

		/// <summary>
		/// Restores the idle search look: placeholder text in gray 187, magnifier shown, and the
		/// text box indented 31 px to make room for it.
		/// </summary>
		private void InitPanelSearch()
		{
			panelsearch.Size = new Size(320, 28);
			panelsearch.Location = new Point(20, 37);
			panelsearch.BackColor = Color.White;
			panelsearchsub.BackColor = Color.White;
			panelsearchsub.Size = new Size(panelsearch.Width, 28);
			panelsearchsub.Location = new Point(0, 0);
			textBoxsearch.Text = "搜索";
			textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
			// Puts the caret at the start so nothing in the placeholder is selected.
			textBoxsearch.Select(0, 0);
			textBoxsearch.Size = new Size(panelsearchsub.Width - 31, 18);
			textBoxsearch.Location = new Point(31, 5);
			pictureBoxsearch.Visible = true;
			pictureBoxsearch.Location = new Point(13, 7);
		}

		private void textBoxsearch_MouseClick(object sender, MouseEventArgs e)
		{
			// Only while the placeholder is showing: it hides the magnifier, widens the box and
			// empties it. The empty text raises TextChanged, which does nothing for empty input,
			// and focus then moves to the list.
			if (textBoxsearch.Text.Contains("搜索"))
			{
				pictureBoxsearch.Visible = false;
				textBoxsearch.Size = new Size(panelsearchsub.Width - 13, 18);
				textBoxsearch.Location = new Point(13, 5);
				textBoxsearch.Text = "";
				chatListBox1.Focus();
			}
		}

		private void textBoxsearch_MouseEnter(object sender, EventArgs e)
		{
			base.Cursor = Cursors.IBeam;
			if (qingchu != null)
			{
				qingchu.Image = Resources.sheng_qing_chu_2;
			}
		}

		private void textBoxsearch_MouseLeave(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Arrow;
			if (qingchu != null)
			{
				qingchu.Image = Resources.sheng_qing_chu_1;
			}
		}

		private void PictureBoxqingchu_MouseClick(object sender, MouseEventArgs e)
		{
			// The placeholder is set while qingchu still exists, so the TextChanged it raises
			// takes the existing-button branch. Removing the button first would make that event
			// create a new one, because the text is non-empty.
			textBoxsearch.Text = "搜索";
			InitPanelSearch();
			if (qingchu != null && panelsearchsub.Controls.IndexOf(qingchu) != -1)
			{
				qingchu.MouseClick -= PictureBoxqingchu_MouseClick;
				qingchu.MouseEnter -= textBoxsearch_MouseEnter;
				qingchu.MouseLeave -= textBoxsearch_MouseLeave;
				panelsearchsub.Controls.Remove(qingchu);
				qingchu = null;
			}
			// A cleared search always returns to the full list; emptying the box by typing does
			// not.
			ShowMyFriendInfo();
		}

		/// <summary>
		/// Reacts to every text change: it trims the placeholder, shows the clear button, and
		/// filters the list. A filter match is a case-sensitive substring hit on memId or NickName.
		/// Results show the nickname rather than the note and carry no ParentID or preselection.
		/// Exceptions are swallowed silently.
		/// </summary>
		private void textBoxsearch_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Typing in front of the placeholder leaves it trailing, so "ab" plus the
				// placeholder becomes "ab". The assignment re-enters this handler, which then sees
				// no placeholder.
				if (textBoxsearch.Text.Contains("搜索") && textBoxsearch.Text != "搜索")
				{
					int placeholderIndex = textBoxsearch.Text.IndexOf("搜索");
					textBoxsearch.Text = textBoxsearch.Text.Substring(0, placeholderIndex);
					textBoxsearch.Select(textBoxsearch.TextLength, 0);
					textBoxsearch.ScrollToCaret();
				}
				// The clear button sits 29 px from the right edge, and the text box narrows by 55
				// px so the typed text does not run under it.
				if (qingchu == null)
				{
					if (!string.IsNullOrEmpty(textBoxsearch.Text))
					{
						textBoxsearch.ForeColor = Color.Black;
						qingchu = new PictureBox();
						qingchu.Size = new Size(16, 16);
						qingchu.Image = Resources.qing_chu_1;
						qingchu.Margin = new Padding(0, 0, 0, 0);
						panelsearchsub.Controls.Add(qingchu);
						qingchu.Location = new Point(panelsearchsub.Width - 29, 7);
						qingchu.Visible = true;
						qingchu.MouseClick += PictureBoxqingchu_MouseClick;
						qingchu.MouseEnter += textBoxsearch_MouseEnter;
						qingchu.MouseLeave += textBoxsearch_MouseLeave;
						textBoxsearch.Size = new Size(panelsearchsub.Width - 55, 18);
						textBoxsearch.Location = new Point(13, 5);
					}
				}
				else
				{
					textBoxsearch.ForeColor = Color.Black;
					if (panelsearchsub.Controls.IndexOf(qingchu) == -1)
					{
						panelsearchsub.Controls.Add(qingchu);
					}
					qingchu.Location = new Point(panelsearchsub.Width - 29, 7);
					qingchu.Visible = true;
					textBoxsearch.Size = new Size(panelsearchsub.Width - 55, 18);
					textBoxsearch.Location = new Point(13, 5);
				}
				if (!textBoxsearch.Text.Contains("搜索") && !string.IsNullOrEmpty(textBoxsearch.Text))
				{
					string findstring = textBoxsearch.Text;
					// Any old selection is dropped because the chosen member may not be among the
					// results.
					currentid = "";
					if (Controls.Contains(chatListBox1))
					{
						Controls.Remove(chatListBox1);
					}
					chatListBox1.Items.Clear();
					chatListBox1.Init();
					// With a null or empty list the list box has already been removed and is not
					// added back.
					if (MyFriendInfoList != null && MyFriendInfoList.Count > 0)
					{
						for (int i = 0; i < MyFriendInfoList.Count; i++)
						{
							if (MyFriendInfoList[i].memId.Contains(findstring) || MyFriendInfoList[i].NickName.Contains(findstring))
							{
								bool flag = false;
								Image userImage = Func.GetUserImage(MyFriendInfoList[i].memId, Resources.tou_xiang_te_xiao, ref flag);
								if (flag)
								{
									if (imageList1.Images.ContainsKey(MyFriendInfoList[i].memId))
									{
										imageList1.Images.RemoveByKey(MyFriendInfoList[i].memId);
									}
									imageList1.Images.Add(MyFriendInfoList[i].memId, userImage);
									userImage = imageList1.Images[MyFriendInfoList[i].memId];
								}
								_ChatListBox.ChatListItem item = new _ChatListBox.ChatListItem(MyFriendInfoList[i].NickName, userImage, Resources.dan_xuan_kuang_1, _ChatListBox.ListItemState.Origin, MyFriendInfoList[i].memId, 1, false);
								chatListBox1.Items.Add(item);
							}
						}
						Controls.Add(chatListBox1);
						chatListBox1.Size = new Size(334, base.Height - 72 - 52);
						chatListBox1.Location = new Point(13, 72);
					}
				}
			}
			catch
			{
			}
		}

		private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
		{
			// Hides rather than closes, so the form and its state can be shown again; pictureBox1
			// closes instead.
			if (this.ClickSend != null)
			{
				this.ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.FormVeilClick, ""));
			}
			Hide();
		}

		private void panelsend_MouseEnter(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Hand;
			panelsend.BackgroundImage = Resources.fa_song_ti_jiao_2;
		}

		private void panelsend_MouseDown(object sender, MouseEventArgs e)
		{
			panelsend.BackgroundImage = Resources.fa_song_ti_jiao_3;
		}

		private void panelsend_MouseLeave(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Arrow;
			panelsend.BackgroundImage = Resources.fa_song_ti_jiao_1;
		}

		private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
		{
			pictureBoxclose.Image = Resources.guan_bi_5;
		}

		private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
		{
			pictureBoxclose.Image = Resources.guan_bi_4;
		}

		private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
		{
			pictureBoxclose.Image = Resources.guan_bi_6;
		}

		/// <summary>
		/// Shows a small topmost TiShikuag, centered across the form and 14 px above the confirm
		/// button. For a form at Left 100 and width 360, x is 100 + (360 - 186) / 2 = 187.
		/// </summary>
		private void ShowTiShiKuang(string title)
		{
			try
			{
				if (InvokeRequired)
				{
					Invoke((EventHandler)delegate
					{
						TiShikuag tiShikuag = new TiShikuag();
						tiShikuag.StartPosition = FormStartPosition.Manual;
						tiShikuag.Size = new Size(186, 34);
						tiShikuag.SetTitle(title);
						tiShikuag.Location = new Point(base.Left + (base.Width - tiShikuag.Width) / 2, panelsend.Location.Y - 14 + base.Top);
						tiShikuag.TopMost = true;
						tiShikuag.Show();
					});
				}
				else
				{
					TiShikuag tiShikuag2 = new TiShikuag();
					tiShikuag2.StartPosition = FormStartPosition.Manual;
					tiShikuag2.Size = new Size(186, 34);
					tiShikuag2.SetTitle(title);
					tiShikuag2.Location = new Point(base.Left + (base.Width - tiShikuag2.Width) / 2, panelsend.Location.Y - 14 + base.Top);
					tiShikuag2.TopMost = true;
					tiShikuag2.Show();
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   BuildGroupShowTiShiKuang:" + ex.Message);
				}
			}
		}

		private void pictureBox1_MouseEnter(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Hand;
			pictureBox1.Image = Resources.guan_bi_5;
		}

		private void pictureBox1_MouseLeave(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Arrow;
			pictureBox1.Image = Resources.guan_bi_4;
		}

		private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			pictureBox1.Image = Resources.guan_bi_6;
		}

		/// <summary>
		/// Same notice as the other close picture, but this disposes the form through Close instead
		/// of hiding it.
		/// </summary>
		private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
		{
			pictureBox1.Image = Resources.guan_bi_4;
			if (this.ClickSend != null)
			{
				this.ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.FormVeilClick, ""));
			}
			Close();
		}

		/// <summary>
		/// Releases the designer container, and with it imageList1, which was created on that
		/// container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout; the constructor, InitPanelSearch and ShowMyFriendInfo later override
		/// the list and search-panel sizes, positions and colors set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labeltitle = new System.Windows.Forms.Label();
			this.chatListBox1 = new _CUSTOM_CONTROLS.ChatListBox();
			this.panelsearch = new System.Windows.Forms.Panel();
			this.panelsearchsub = new System.Windows.Forms.Panel();
			this.textBoxsearch = new System.Windows.Forms.TextBox();
			this.pictureBoxsearch = new System.Windows.Forms.PictureBox();
			this.panelsend = new System.Windows.Forms.Panel();
			this.labelsend = new System.Windows.Forms.Label();
			this.pictureBoxclose = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panelsearch.SuspendLayout();
			this.panelsearchsub.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).BeginInit();
			this.panelsend.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
			base.SuspendLayout();
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(38, 38);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = solnotra.Properties.Resources.guan_bi_4;
			this.pictureBox1.Location = new System.Drawing.Point(324, 0);
			this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(30, 30);
			this.pictureBox1.TabIndex = 53;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
			this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
			this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
			this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.labeltitle.Location = new System.Drawing.Point(19, 0);
			this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
			this.labeltitle.Name = "labeltitle";
			this.labeltitle.Size = new System.Drawing.Size(251, 30);
			this.labeltitle.TabIndex = 52;
			this.labeltitle.Text = "转让群主";
			this.labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.chatListBox1.Add1 = null;
			this.chatListBox1.Add2 = null;
			this.chatListBox1.Add3 = null;
			this.chatListBox1.Agree1 = null;
			this.chatListBox1.Agree2 = null;
			this.chatListBox1.Agree3 = null;
			this.chatListBox1.BackColor = System.Drawing.Color.White;
			this.chatListBox1.ColorLetterFore = System.Drawing.Color.Gainsboro;
			this.chatListBox1.ColorLineetter = System.Drawing.Color.FromArgb(140, 140, 140);
			this.chatListBox1.DoNotConcerd = null;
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
			this.chatListBox1.ItemColor = System.Drawing.Color.FromArgb(247, 247, 247);
			this.chatListBox1.ItemMouseDownColor = System.Drawing.Color.Empty;
			this.chatListBox1.ItemMouseOnColor = System.Drawing.Color.FromArgb(206, 243, 246);
			this.chatListBox1.ItemSelectColor = System.Drawing.Color.FromArgb(165, 233, 238);
			this.chatListBox1.LeaveEnabled = true;
			this.chatListBox1.Location = new System.Drawing.Point(19, 138);
			this.chatListBox1.Name = "chatListBox1";
			this.chatListBox1.ScrollBackColor = System.Drawing.Color.Empty;
			this.chatListBox1.ScrollChannelColor = System.Drawing.Color.White;
			this.chatListBox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(229, 229, 229);
			this.chatListBox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(219, 219, 219);
			this.chatListBox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(235, 235, 235);
			this.chatListBox1.Size = new System.Drawing.Size(210, 358);
			this.chatListBox1.SlectedStatus1 = null;
			this.chatListBox1.SlectedStatus2 = null;
			this.chatListBox1.SlectedStatus3 = null;
			this.chatListBox1.SlectedStatus4 = null;
			this.chatListBox1.SlectedStatus5 = null;
			this.chatListBox1.SlectedStatus6 = null;
			this.chatListBox1.TabIndex = 51;
			this.chatListBox1.Text = "chatListBox1";
			this.panelsearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelsearch.Controls.Add(this.panelsearchsub);
			this.panelsearch.Location = new System.Drawing.Point(19, 30);
			this.panelsearch.Margin = new System.Windows.Forms.Padding(0);
			this.panelsearch.Name = "panelsearch";
			this.panelsearch.Size = new System.Drawing.Size(251, 28);
			this.panelsearch.TabIndex = 50;
			this.panelsearchsub.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelsearchsub.BackColor = System.Drawing.Color.White;
			this.panelsearchsub.Controls.Add(this.textBoxsearch);
			this.panelsearchsub.Controls.Add(this.pictureBoxsearch);
			this.panelsearchsub.Location = new System.Drawing.Point(13, 0);
			this.panelsearchsub.Margin = new System.Windows.Forms.Padding(0);
			this.panelsearchsub.Name = "panelsearchsub";
			this.panelsearchsub.Size = new System.Drawing.Size(225, 24);
			this.panelsearchsub.TabIndex = 0;
			this.textBoxsearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.textBoxsearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.textBoxsearch.Location = new System.Drawing.Point(31, 1);
			this.textBoxsearch.Margin = new System.Windows.Forms.Padding(0);
			this.textBoxsearch.Name = "textBoxsearch";
			this.textBoxsearch.Size = new System.Drawing.Size(181, 18);
			this.textBoxsearch.TabIndex = 2;
			this.textBoxsearch.Text = "搜索";
			this.textBoxsearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxsearch_MouseClick);
			this.textBoxsearch.TextChanged += new System.EventHandler(this.textBoxsearch_TextChanged);
			this.textBoxsearch.MouseEnter += new System.EventHandler(this.textBoxsearch_MouseEnter);
			this.textBoxsearch.MouseLeave += new System.EventHandler(this.textBoxsearch_MouseLeave);
			this.pictureBoxsearch.Image = solnotra.Properties.Resources.fang_da_jing;
			this.pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
			this.pictureBoxsearch.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxsearch.Name = "pictureBoxsearch";
			this.pictureBoxsearch.Size = new System.Drawing.Size(13, 14);
			this.pictureBoxsearch.TabIndex = 1;
			this.pictureBoxsearch.TabStop = false;
			this.panelsend.BackgroundImage = solnotra.Properties.Resources.fa_song_ti_jiao_1;
			this.panelsend.Controls.Add(this.labelsend);
			this.panelsend.Location = new System.Drawing.Point(133, 503);
			this.panelsend.Margin = new System.Windows.Forms.Padding(0);
			this.panelsend.Name = "panelsend";
			this.panelsend.Size = new System.Drawing.Size(94, 30);
			this.panelsend.TabIndex = 49;
			this.panelsend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelsend_MouseDown);
			this.panelsend.MouseEnter += new System.EventHandler(this.panelsend_MouseEnter);
			this.panelsend.MouseLeave += new System.EventHandler(this.panelsend_MouseLeave);
			this.panelsend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelsend_MouseUp);
			this.labelsend.BackColor = System.Drawing.Color.Transparent;
			this.labelsend.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelsend.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.labelsend.ForeColor = System.Drawing.Color.White;
			this.labelsend.Location = new System.Drawing.Point(0, 0);
			this.labelsend.Margin = new System.Windows.Forms.Padding(0);
			this.labelsend.Name = "labelsend";
			this.labelsend.Size = new System.Drawing.Size(94, 30);
			this.labelsend.TabIndex = 0;
			this.labelsend.Text = "确定";
			this.labelsend.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelsend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelsend_MouseDown);
			this.labelsend.MouseEnter += new System.EventHandler(this.panelsend_MouseEnter);
			this.labelsend.MouseLeave += new System.EventHandler(this.panelsend_MouseLeave);
			this.labelsend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelsend_MouseUp);
			this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_4;
			this.pictureBoxclose.Location = new System.Drawing.Point(566, 0);
			this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxclose.Name = "pictureBoxclose";
			this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
			this.pictureBoxclose.TabIndex = 48;
			this.pictureBoxclose.TabStop = false;
			this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseDown);
			this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBoxclose_MouseEnter);
			this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBoxclose_MouseLeave);
			this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseUp);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			base.ClientSize = new System.Drawing.Size(360, 542);
			base.Controls.Add(this.pictureBox1);
			base.Controls.Add(this.labeltitle);
			base.Controls.Add(this.chatListBox1);
			base.Controls.Add(this.panelsearch);
			base.Controls.Add(this.panelsend);
			base.Controls.Add(this.pictureBoxclose);
			base.Name = "TransferManager";
			this.Text = "BuildGroup";
			base.Load += new System.EventHandler(this.BuildGroup_Load);
			base.Paint += new System.Windows.Forms.PaintEventHandler(this.BuildGroup_Paint);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panelsearch.ResumeLayout(false);
			this.panelsearchsub.ResumeLayout(false);
			this.panelsearchsub.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).EndInit();
			this.panelsend.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
			base.ResumeLayout(false);
		}
	}
}

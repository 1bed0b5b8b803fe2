/*
 * A user control that lists a user's friends under initial-letter headers, with a search bar above
 * and separate views for loading, load failure and an empty list. The constructor and Init pass a
 * raw list to ConstructPara, which groups the friends by letter into MyFriendInfo, then set
 * UIState and Rawstate and call ShowUI to fill chatListBox1 or show the matching picture. Typing
 * in the search bar goes through textBoxsearch_TextChanged, which filters MyFriendInfo into the
 * list. Emptying the box or clicking the clear button returns to the Rawstate view through
 * BackToRaw. Clicks on items reach ClickSend subscribers as person-card requests, and the Paint
 * and Resize handlers redo the layout from the current UIState.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using System.Text.RegularExpressions;
using System.IO;
using solnotra.CustomControl;

namespace solnotra.RightPanel
{
	public partial class MyFriend : UserControl
	{
		/// <summary>
		/// Handler type for ClickSend; it receives the About.ClickMoreItemEventArgs that ClickItem
		/// builds.
		/// </summary>
		public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);

		/// <summary>
		/// Friends grouped by initial key. ConstructPara rebuilds it on construction and on every
		/// Init, and ShowUI, BackToRaw and the search handler all read it, so it must be filled
		/// before any of them run.
		/// </summary>
		private Dictionary<string, List<Func.MyFriendInfo>> MyFriendInfo;
		/// <summary>
		/// Raised by ClickItem only when a handler is attached; the args carry the clicked item's
		/// pubActId as memid.
		/// </summary>
		public event ClickEventHandler ClickSend;
		/// <summary>
		/// Side length in pixels of the square loading spinner. It is used both when the spinner is
		/// created and when Paint centres it again.
		/// </summary>
		private int LoadingSize = 25;
		/// <summary>
		/// ShowUI creates this the first time the Loading view is shown and reuses it afterwards.
		/// Code outside ShowUI checks it for null, except the Paint Loading branch, which only runs
		/// after ShowUI has created it.
		/// </summary>
		private LoadingCircle Loading;
		/// <summary>
		/// The four views the panel can show. UIState holds the one on screen and Rawstate the one
		/// to return to when a search is cleared.
		/// </summary>
		private enum ShowState
		{
			NoResult = 0,
			GetFailed = 1,
			Normal = 2,
			Loading = 3,
		}
		private Dictionary<string, Image> Listimage = new Dictionary<string, Image>();
		/// <summary>
		/// textBoxsearch_TextChanged creates this on the first edit and
		/// PictureBoxqingchu_MouseClick sets it back to null. Paint and Resize use null versus
		/// non-null to choose between the two search-bar layouts.
		/// </summary>
		private PictureBox qingchu = null;//清除文本框后面的按钮
		private ShowState UIState = ShowState.Normal;//当前和面板正在展示的UI状态（"类型变化"，"被搜索"，"没有搜索结果","加载中"）
		private ShowState Rawstate = ShowState.Normal;//初始化Init时设置的UI状态的类型（"全部"，"类型变化","没有搜索结果","加载中"），即非搜索状态下面板的UI状态
		/// <summary>
		/// textBoxsearch_MouseClick sets this just before it empties the placeholder, so the
		/// TextChanged that follows is not treated as the user clearing a search. TextChanged
		/// resets it on that same run.
		/// </summary>
		bool Click1 = false;

		/// <summary>
		/// showstate picks the view: negative means Loading, zero means GetFailed and any positive
		/// value means Normal. Only Init ever chooses NoResult.
		/// </summary>
		public MyFriend(List<Func.MyFriendInfo> MyFriendInfo12, int showstate)
		{
			// This must run first, because every line below uses controls that the designer code
			// creates.
			InitializeComponent();

			SetUIFont();

			// The control repaints on every resize and draws through a double buffer. This matters
			// because the Paint handler moves child controls on each paint.
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);// 双缓冲  
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);// 禁止擦除背景
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);//支持背景颜色透明属性

			// Each channel is a two-digit hex string parsed in base 16, so "bb" gives 187 per
			// channel, a mid grey. The list colours below follow the same pattern.
			labelnoresult.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
			chatListBox1.BackColor = System.Drawing.Color.White;
			chatListBox1.ItemColor = System.Drawing.Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
			chatListBox1.ItemMouseOnColor = System.Drawing.Color.FromArgb(Convert.ToInt32("f1", 16), Convert.ToInt32("fb", 16), Convert.ToInt32("fd", 16));
			chatListBox1.ItemSelectColor = System.Drawing.Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f9", 16));
			chatListBox1.ColorLineetter = System.Drawing.Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
			chatListBox1.ColorLetterFore = System.Drawing.Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
			// ClickItem turns these item clicks into ClickSend events.
			chatListBox1.ClickImage += ClickItem;
			chatListBox1.ItemMouseDownColor = System.Drawing.Color.FromArgb(Convert.ToInt32("d6", 16), Convert.ToInt32("e0", 16), Convert.ToInt32("e1", 16));
			chatListBox1.ImageSpecial = solnotra.Properties.Resources.te_bie_guan_zu_icon;
			chatListBox1.EnterFocus = true;
			imageList1.Images.Clear();
			if (showstate < 0)
			{
				UIState = ShowState.Loading;
				Rawstate = ShowState.Loading;
			}
			else if (showstate == 0)
			{
				UIState = ShowState.GetFailed;
				Rawstate = ShowState.GetFailed;
			}
			else
			{
				UIState = ShowState.Normal;
				Rawstate = ShowState.Normal;
			}
			// The dictionary must be built before ShowUI, whose Normal branch walks it. An empty
			// search text makes ShowUI show the grouped list rather than search results.
			ConstructPara(MyFriendInfo12);
			ShowUI("");
			imageList1.Images.Clear();
		}
		/// <summary>
		/// 获取面板当前UI状态
		/// </summary>
		/// <returns>面板当前UI状态-负数：加载中，0：获取失败，正数：有结果</returns>
		public int GetQuerying()
		{
			// NoResult and Normal both return 1, so callers can only tell loading, failed and "has
			// data" apart. The return values follow the same convention as the state argument of
			// the constructor and Init.
			if (UIState == ShowState.Loading)
			{
				return -1;
			}
			else if (UIState == ShowState.GetFailed)
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}
		/// <summary>
		/// 重新整理面板数据
		/// </summary>
		/// <param name="MyFriendInfo12">消息列表及配置信息</param>
		/// <param name="state">UI状态</param>
		public void Init(List<Func.MyFriendInfo> MyFriendInfo12 ,int state)
		{
			// Any exception is caught here and only logged when Func.LogErrorWrite is set, so the
			// panel keeps whatever partial state it had reached.
			try
			{
				imageList1.Images.Clear();
				ConstructPara(MyFriendInfo12);
				String searchtext = "";
				// Items are cleared before the state is chosen, because ShowUI only appends and
				// must start from an empty list.
				chatListBox1.Items.Clear();
				chatListBox1.EnterFocus = true;

				if (state < 0)
				{
					UIState = ShowState.Loading;
					Rawstate = ShowState.Loading;
				}
				else if (state == 0)
				{
					// Rawstate records the view for a panel with no search, while UIState also
					// depends on whether a search is in progress. If loading failed but there is
					// search text, the search view is still shown.
					Rawstate = ShowState.GetFailed;
					// Any text containing the placeholder substring counts as no search, so only
					// real input is carried into searchtext.
					if (!string.IsNullOrEmpty(textBoxsearch.Text) && !textBoxsearch.Text.Contains("搜索"))
					{
						searchtext = textBoxsearch.Text;
					}
					if (string.IsNullOrEmpty(searchtext))
					{
						UIState = ShowState.GetFailed;
					}
					else
					{
						UIState = ShowState.Normal;
					}
				}
				else
				{
					// A null or empty list makes Rawstate NoResult. Example: state 1, an empty
					// list and "abc" in the box give Rawstate NoResult and UIState Normal. ShowUI
					// then lists only the search prompt row, and clearing the box later shows the
					// no-result picture through BackToRaw.
					if (MyFriendInfo12 == null || MyFriendInfo12.Count == 0)
					{
						Rawstate = ShowState.NoResult;
					}
					else
					{
						Rawstate = ShowState.Normal;
					}
					if (!string.IsNullOrEmpty(textBoxsearch.Text) && !textBoxsearch.Text.Contains("搜索"))
					{
						searchtext = textBoxsearch.Text;
					}
					if (string.IsNullOrEmpty(searchtext))
					{
						if (MyFriendInfo12 == null || MyFriendInfo12.Count == 0)
						{
							UIState = ShowState.NoResult;
						}
						else
						{
							UIState = ShowState.Normal;
						}
					}
					else
					{
						UIState = ShowState.Normal;
					}
				}

				ShowUI(searchtext);
				imageList1.Images.Clear();
			}
			catch (System.Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   MyFriendInit:" + ex.Message);
				}
			}
		}
		/// <summary>
		/// 初始化搜索框
		/// </summary>
		public void Init()
		{
			InitPanelSearch();
		}
		/// <summary>
		/// 刷新昵称
		/// </summary>
		/// <param name="memid">电子人编号</param>
		/// <param name="name">昵称</param>
		/// <param name="firstname">显示名</param>
		public void UpdateNickName(string memid, string name, string firstname)
		{
			// Only chatListBox1's items change here. MyFriendInfo is not touched, and BackToRaw
			// and searches rebuild the list from it.
			chatListBox1.UpdateNickName(memid, name, firstname);
		}
		/// <summary>
		/// 刷新头像
		/// </summary>
		/// <param name="listimg">电子人编号及对应头像</param>
		public void UpdateMyFriendImage(Dictionary<String, Image> listimg)
		{
			// Any exception is swallowed, so a failure leaves the head images unchanged without
			// notice.
			try
			{
				Dictionary<String, Image> listimg1 = new Dictionary<string, Image>();
				if (imageList1 == null)
				{
					imageList1 = new ImageList();
				}
				else
				{
					// Starting from an empty list makes the ContainsKey check below pass for every
					// key of listimg, because dictionary keys are already unique.
					imageList1.Images.Clear();
				}
				foreach (string a1 in listimg.Keys)
				{
					if (!imageList1.Images.ContainsKey(a1))
					{
						// Each image goes into imageList1 and is read back. chatListBox1 therefore
						// gets the image as the 38x38, 32-bit list returns it, under the same id,
						// rather than the caller's Image object.
						imageList1.Images.Add(a1, listimg[a1]);
						Image ss = imageList1.Images[a1];
						listimg1.Add(a1, ss);
					}
				}
				chatListBox1.UpdateHeadImage(listimg1);
				// The list is emptied again so that no image stays in it between calls.
				imageList1.Images.Clear();
			}
			catch
			{ }
		}
		/// <summary>
		/// 设置各控件字体大小
		/// </summary>
		private void SetUIFont()
		{
			// Automatic scaling is turned off and the fonts are given in pixels, so their sizes do
			// not follow the designer's font-based scaling.
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			labelnoresult.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
		}
		/// <summary>
		/// 根据当前UI状态改变UI
		/// </summary>
		/// <param name="searchtext">搜索文本</param>
		private void ShowUI(string searchtext)
		{
			// Each branch sets the visibility of every state control, so ShowUI works from any
			// previous state. It never clears chatListBox1.Items, so callers that refill the list
			// clear it first.
			if (UIState == ShowState.Loading)
			{   //显示加载中
				panelsearch.Visible = false;
				chatListBox1.Visible = false;
				pictureBoxfailed.Visible = false;
				pictureBoxnoresult.Visible = false;
				labelnoresult.Visible = false;

				// The spinner is built once. Later calls only restart it and centre it again.
				if (Loading == null)
				{
					Loading = new LoadingCircle();
					Loading.Size = new Size(LoadingSize, LoadingSize);
					Loading.StylePreset = LoadingCircle.StylePresets.IE7;
					Loading.OuterCircleRadius = 10;
					Loading.NumberSpoke = 10;
					Loading.InnerCircleRadius = 8;
					Controls.Add(Loading);
				}
				Loading.Active = true;
				Loading.Visible = true;
				// The spinner is centred in the whole control; for 600x542 and size 25 it lands at
				// (287, 258).
				Loading.Location = new Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height) / 2);
			}
			else if (UIState == ShowState.GetFailed)
			{   //显示获取失败
				if (Loading != null)
				{
					Loading.Active = false;
					Loading.Visible = false;
				}
				pictureBoxnoresult.Visible = false;
				labelnoresult.Visible = false;
				chatListBox1.Visible = false;
				pictureBoxfailed.Visible = true;
				panelsearch.Visible = true;
			}
			else if (UIState == ShowState.NoResult)
			{   //显示暂无好友
				if (Loading != null)
				{
					Loading.Active = false;
					Loading.Visible = false;
				}
				panelsearch.Visible = true;
				pictureBoxnoresult.Visible = true;
				labelnoresult.Visible = true;
				chatListBox1.Visible = false;
				pictureBoxfailed.Visible = false;
			}
			else if (UIState == ShowState.Normal)
			{   //显示好友列表
				if (Loading != null)
				{
					Loading.Active = false;
					Loading.Visible = false;
				}
				pictureBoxnoresult.Visible = false;
				labelnoresult.Visible = false;
				pictureBoxfailed.Visible = false;
				chatListBox1.Visible = true;
				panelsearch.Visible = true;
				// A non-empty searchtext shows search results instead of letter groups: first a
				// fixed prompt row that carries the search text, then every friend that matches.
				if (!string.IsNullOrEmpty(searchtext))
				{
					ChatListItem subject1 = new ChatListItem("搜索电子人号/手机号：" + searchtext, solnotra.Properties.Resources.search, ListItemState.LetterSerach, searchtext);
					chatListBox1.Items.Add(subject1);
					if (MyFriendInfo != null)
					{
						foreach (string b in MyFriendInfo.Keys)
						{
							if (MyFriendInfo[b].Count > 0)
							{
								for (int i = 0; i < MyFriendInfo[b].Count; i++)
								{
									Boolean search = false;

									// Matching reads textBoxsearch.Text, which is the same text
									// Init passes in as searchtext. A friend matches when memId
									// starts with it, when no note is set and the nickname
									// contains it, or when the note contains it. These comparisons
									// are case-sensitive, while textBoxsearch_TextChanged compares
									// upper-cased text.
									if (MyFriendInfo[b][i].memId.Contains(textBoxsearch.Text) && (MyFriendInfo[b][i].memId.IndexOf(textBoxsearch.Text) == 0))
									{
										search = true;
									}
									if (string.IsNullOrEmpty(MyFriendInfo[b][i].note) && MyFriendInfo[b][i].NickName.Contains(textBoxsearch.Text))
									{
										search = true;
									}
									if (MyFriendInfo[b][i].note.Contains(textBoxsearch.Text))
									{
										search = true;
									}
									if (search)
									{
										// The display text is "note(NickName)" when a note exists,
										// otherwise the nickname alone. FirstName gets the note,
										// falling back to the nickname.
										string nickname = "";
										if (!string.IsNullOrEmpty(MyFriendInfo[b][i].note))
										{
											nickname = MyFriendInfo[b][i].note + "(" + MyFriendInfo[b][i].NickName + ")";
										}
										else
										{
											nickname = MyFriendInfo[b][i].NickName;
										}
										bool cache = false;
										// The ref flag set by Func.GetUserImage decides whether
										// the image passes through imageList1, and it is also
										// stored on the item.
										var img = Func.GetUserImage(MyFriendInfo[b][i].memId, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref cache);
										if (cache)
										{
											if (imageList1.Images.ContainsKey(MyFriendInfo[b][i].memId))
											{
												imageList1.Images.RemoveByKey(MyFriendInfo[b][i].memId);
											}
											// An existing entry under the same memId is removed
											// first, so the key stays unique. The item then gets
											// the image as read back from the list.
											imageList1.Images.Add(MyFriendInfo[b][i].memId, img);
											img = imageList1.Images[MyFriendInfo[b][i].memId] as System.Drawing.Image;
										}
										ChatListItem subject = new ChatListItem(nickname, "", img, ListItemState.custom, MyFriendInfo[b][i].memId, cache);
										if (!string.IsNullOrEmpty(MyFriendInfo[b][i].note))
										{
											subject.FirstName = MyFriendInfo[b][i].note;
										}
										else
										{
											subject.FirstName = MyFriendInfo[b][i].NickName;
										}
										subject.SpecialFriend = MyFriendInfo[b][i].Special;
										chatListBox1.Items.Add(subject);
									}
								}
							}
						}
					}
				}
				else
				{
					// With no search text, each non-empty group gets a header row followed by its
					// friends, in the key order ConstructPara left in MyFriendInfo.
					string ff = "";
					foreach (string b in MyFriendInfo.Keys)
					{
						if (MyFriendInfo[b].Count > 0)
						{
							ChatListItem subject0 = new ChatListItem(b, ListItemState.LetterNormal);
							chatListBox1.Items.Add(subject0);
							if (string.IsNullOrEmpty(ff))
							{
								ff = b;
							}
						}
						for (int i = 0; i < MyFriendInfo[b].Count; i++)
						{
							string nickname = MyFriendInfo[b][i].NickName;
							// Here FirstName is the note as it is, which is empty when no note is
							// set.
							string firstname = MyFriendInfo[b][i].note;
							if (!string.IsNullOrEmpty(firstname))
							{
								nickname = firstname + "(" + nickname + ")";
							}

							bool cache = false;
							var img = Func.GetUserImage(MyFriendInfo[b][i].memId, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref cache);
							if (cache)
							{
								if (imageList1.Images.ContainsKey(MyFriendInfo[b][i].memId))
								{
									imageList1.Images.RemoveByKey(MyFriendInfo[b][i].memId);
								}
								imageList1.Images.Add(MyFriendInfo[b][i].memId, img);
								img = imageList1.Images[MyFriendInfo[b][i].memId] as System.Drawing.Image;
							}
							ChatListItem subject = new ChatListItem(nickname, "", img, ListItemState.custom, MyFriendInfo[b][i].memId, cache);
							subject.FirstName = firstname;
							subject.SpecialFriend = MyFriendInfo[b][i].Special;
							chatListBox1.Items.Add(subject);
						}
					}
				}
				// The list fills everything under the 36-pixel search bar, for example 600x506 in
				// a 600x542 control.
				chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36);
				chatListBox1.Location = new System.Drawing.Point(0, 36);
			}
		}
		/// <summary>
		/// 从服务器获取的原始数据进行排序整理
		/// </summary>
		/// <param name="MyFriendInfo12">数据</param>
		private void ConstructPara(List<Func.MyFriendInfo> MyFriendInfo12)
		{
			// The existing instance is cleared if there is one. The field is reassigned anyway by
			// the sort further down.
			if (MyFriendInfo == null)
			{
				MyFriendInfo = new Dictionary<string, List<Func.MyFriendInfo>>();
			}
			else
			{
				MyFriendInfo.Clear();
			}

			PinYin objPinYin = new PinYin();
			var MyFriendInfo34 = new List<Func.MyFriendInfo>();//存储不是中文、字母开头的电子人
			// A null or empty input leaves MyFriendInfo empty, so ShowUI adds no friend rows.
			if (MyFriendInfo12 != null && MyFriendInfo12.Count > 0)
			{

				for (Int32 j = 0; j < MyFriendInfo12.Count; j++)
				{
					// The key comes from the note when one is set, otherwise from the nickname. An
					// ASCII letter as first character is upper-cased ("bob" gives "B"). Otherwise
					// the first character of the PinYin string is used, and if that string is
					// empty the friend goes to "#".
					string keyword = null;
					string nickname = MyFriendInfo12[j].NickName;
					if (!string.IsNullOrEmpty(MyFriendInfo12[j].note))
					{
						nickname = MyFriendInfo12[j].note;
					}
					string pinyinstring = objPinYin.MkPinyinString(nickname);
					if (Regex.Matches(nickname.Substring(0, 1), "[a-zA-Z]").Count > 0)
					{
						keyword = Convert.ToString(Char.ToUpper(nickname.ToCharArray()[0]));
					}
					else if (!string.IsNullOrEmpty(pinyinstring))
					{
						keyword = pinyinstring.Substring(0, 1);
					}
					else
					{
						keyword = "#";
					}
					// Friends keyed "#" are held aside so they can be appended after the other
					// keys are sorted.
					if (keyword != "#")
					{
						if (!MyFriendInfo.ContainsKey(keyword))
						{
							MyFriendInfo.Add(keyword, new List<Func.MyFriendInfo>());
						}

						Func.MyFriendInfo dd = new Func.MyFriendInfo(MyFriendInfo12[j]);
						MyFriendInfo[keyword].Add(dd);
					}
					else
					{
						Func.MyFriendInfo dd = new Func.MyFriendInfo(MyFriendInfo12[j]);
						MyFriendInfo34.Add(dd);
					}
				}

				//Sort by key
				MyFriendInfo = MyFriendInfo.OrderBy(item => item.Key).ToDictionary(item => item.Key, item => item.Value);
				// "#" is added only after the OrderBy, so it never takes part in the key sort, and
				// its friends keep their input order.
				string symbol = "#";
				if (MyFriendInfo34 != null && MyFriendInfo34.Count > 0)
				{
					if (!MyFriendInfo.ContainsKey(symbol))
					{
						MyFriendInfo.Add(symbol, new List<Func.MyFriendInfo>());
					}
					for (int i = 0; i < MyFriendInfo34.Count; i++)
					{
						MyFriendInfo[symbol].Add(MyFriendInfo34[i]);
					}
				}
			}
		}
		private void ClickItem(object sender, ClickItemEventArgs e)//处理用户点击列表项的事件
		{
			// Claim, Deal, ClickImage and Mouseon all raise the same QueryPersonInfoAndShowCard
			// request for the item's pubActId. Other click types are ignored.
			switch (e.Type)
			{
				case ClickType.Claim:
					if (ClickSend != null)
					{
						About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryPersonInfoAndShowCard, "");
						args.memid = e.EnterInfo.pubActId;
						ClickSend(this, args);
					}
					break;
				case ClickType.Deal:
					if (ClickSend != null)
					{
						About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryPersonInfoAndShowCard, "");
						args.memid = e.EnterInfo.pubActId;
						ClickSend(this, args);
					}
					break;
				case ClickType.ClickImage:
					if (ClickSend != null)
					{
						About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryPersonInfoAndShowCard, "");
						args.memid = e.EnterInfo.pubActId;
						ClickSend(this, args);
					}
					break;
				case ClickType.Mouseon:
					if (ClickSend != null)
					{
						About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryPersonInfoAndShowCard, "");
						args.memid = e.EnterInfo.pubActId;
						// Only Mouseon also clears EnterFocus before raising. The constructor,
						// Init, the clear button and an emptied search box set it back to true.
						chatListBox1.EnterFocus = false;
						ClickSend(this, args);
					}
					break;
			}
		}
		/// <summary>
		/// 初始化搜索框
		/// </summary>
		private void InitPanelSearch()
		{
			// This resets the search bar to its idle layout: 13-pixel margins, the icon at x 13
			// and the text box after it. For a width of 600, the inner panel is 574 wide and the
			// box 543 wide at x 31.
			panelsearch.Size = new System.Drawing.Size(this.Width, 36);
			panelsearch.Location = new System.Drawing.Point(0, 0);
			panelsearch.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));

			panelsearchsub.BackColor = System.Drawing.Color.White;
			panelsearchsub.Size = new System.Drawing.Size(panelsearch.Width - 26, 24);
			panelsearchsub.Location = new System.Drawing.Point(13, 6);

			textBoxsearch.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
			textBoxsearch.Text = "搜索人员";
			textBoxsearch.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
			// The caret goes to position 0, so keys typed without clicking first land before the
			// placeholder. textBoxsearch_TextChanged then trims the placeholder away.
			textBoxsearch.Select(0, 0);
			textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 31, 18);
			textBoxsearch.Location = new System.Drawing.Point(31, 3);

			pictureBoxsearch.Visible = true;
			pictureBoxsearch.Location = new Point(13, 5);
		}
		/// <summary>
		/// 点击搜索框触发的函数，清空提示文字并隐藏搜索图标
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxsearch_MouseClick(object sender, MouseEventArgs e)//搜索框中搜索图标
		{
			// Only the placeholder is cleared; clicking on real search text changes nothing. The
			// designer also wires this handler to panelsearchsub and pictureBoxsearch, so a click
			// anywhere on the bar starts editing.
			if (textBoxsearch.Text == "搜索人员")
			{
				pictureBoxsearch.Visible = false;
				// Click1 must be set before Text is emptied, because that assignment raises
				// TextChanged at once.
				Click1 = true;
				textBoxsearch.Text = "";
				// Without the icon, the box starts at x 13 and takes the inner width minus 13.
				textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 13, 18);
				textBoxsearch.Location = new System.Drawing.Point(13, 3);
			}
		}
		/// <summary>
		/// 鼠标放入搜索框触发函数，修改窗口鼠标样式
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxsearch_MouseEnter(object sender, EventArgs e)
		{
			// While the pointer is over the box, an existing clear button shows its second image;
			// MouseLeave switches it back.
			this.Cursor = System.Windows.Forms.Cursors.IBeam;
			if (qingchu != null)
			{
				qingchu.Image = solnotra.Properties.Resources.qing_chu_2;
			}
		}
		/// <summary>
		/// 鼠标离开搜索框触发函数，修改窗口鼠标样式
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxsearch_MouseLeave(object sender, EventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			if (qingchu != null)
			{
				qingchu.Image = solnotra.Properties.Resources.qing_chu_1;
			}
		}
		/// <summary>
		/// 鼠标放入清除文本框后面的按钮，修改窗口鼠标样式
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void qingchu_MouseEnter(object sender, EventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.Hand;
		}
		/// <summary>
		/// 鼠标离开清除文本框后面的按钮，修改窗口鼠标样式
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void qingchu_MouseLeave(object sender, EventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
		}
		/// <summary>
		/// 添加单击右侧关闭搜索窗口时间，用于关闭搜索框的显示。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PictureBoxqingchu_MouseClick(object sender, MouseEventArgs e)//添加单击右侧关闭搜索窗口时间
		{
			// Setting the placeholder raises TextChanged, which finds the placeholder at index 0
			// and so runs no search. InitPanelSearch then restores the idle layout.
			textBoxsearch.Text = "搜索人员";
			InitPanelSearch();
			if (qingchu != null && panelsearchsub.Controls.IndexOf(qingchu) != -1)
			{
				// The handlers are detached and the field set to null, so the next edit builds a
				// fresh button and Paint and Resize go back to the idle layout.
				qingchu.MouseClick -= PictureBoxqingchu_MouseClick;
				qingchu.MouseEnter -= qingchu_MouseEnter;
				qingchu.MouseLeave -= qingchu_MouseLeave;
				panelsearchsub.Controls.Remove(qingchu);
				qingchu = null;
			}
			// BackToRaw shows the view saved in Rawstate, with no search applied.
			BackToRaw();
			chatListBox1.EnterFocus = true;
		}
		/// <summary>
		/// 清除搜索文本后恢复原来的状态
		/// </summary>
		private void BackToRaw()//删除文本内容，恢复原来状态
		{
			// This restores the view recorded in Rawstate and hides the spinner if one exists.
			imageList1.Images.Clear();
			if (Loading != null)
			{
				Loading.Visible = false;
				Loading.Active = false;
			}
			if (Rawstate == ShowState.NoResult)
			{
				UIState = ShowState.NoResult;
				pictureBoxfailed.Visible = false;
				chatListBox1.Visible = false;
				pictureBoxnoresult.Visible = true;
				labelnoresult.Visible = true;
			}
			else if (Rawstate == ShowState.GetFailed)
			{
				UIState = ShowState.GetFailed;
				pictureBoxfailed.Visible = true;
				chatListBox1.Visible = false;
				pictureBoxnoresult.Visible = false;
				labelnoresult.Visible = false;
			}
			else if (Rawstate == ShowState.Normal)
			{
				UIState = ShowState.Normal;
				// The list is detached while its items are rebuilt, then added back at the end of
				// Controls.
				this.Controls.Remove(chatListBox1);
				chatListBox1.Items.Clear();
				imageList1.Images.Clear();

				chatListBox1.Init();
				if (MyFriendInfo != null)
				{
					foreach (string b in MyFriendInfo.Keys)
					{
						if (MyFriendInfo[b].Count > 0)
						{
							ChatListItem subject0 = new ChatListItem(b, ListItemState.LetterNormal);
							chatListBox1.Items.Add(subject0);
						}
						for (int i = 0; i < MyFriendInfo[b].Count; i++)
						{
							string nickname = "";
							if (!string.IsNullOrEmpty(MyFriendInfo[b][i].note))
							{
								nickname = MyFriendInfo[b][i].note + "(" + MyFriendInfo[b][i].NickName + ")";
							}
							else
							{
								nickname = MyFriendInfo[b][i].NickName;
							}

							string firstname = "";
							// Unlike the no-search path in ShowUI, FirstName here falls back to
							// the nickname when no note is set.
							if (!string.IsNullOrEmpty(MyFriendInfo[b][i].note))
							{
								firstname = MyFriendInfo[b][i].note;
							}
							else
							{
								firstname = MyFriendInfo[b][i].NickName;
							}

							bool cache = false;
							var img = Func.GetUserImage(MyFriendInfo[b][i].memId, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref cache);
							if (cache)
							{
								if (imageList1.Images.ContainsKey(MyFriendInfo[b][i].memId))
								{
									imageList1.Images.RemoveByKey(MyFriendInfo[b][i].memId);
								}
								imageList1.Images.Add(MyFriendInfo[b][i].memId, img);
								img = imageList1.Images[MyFriendInfo[b][i].memId] as System.Drawing.Image;
							}

							ChatListItem subject = new ChatListItem(nickname, "", img, ListItemState.custom, MyFriendInfo[b][i].memId, cache);
							subject.SpecialFriend = MyFriendInfo[b][i].Special;
							subject.FirstName = firstname;
							chatListBox1.Items.Add(subject);
						}
					}
				}
				imageList1.Images.Clear();

				chatListBox1.Visible = true;
				this.Controls.Add(chatListBox1);
			}
		}
		/// <summary>
		/// 从临时文件中读取图片
		/// </summary>
		/// <param name="path">图片路径名称</param>
		/// <returns></returns>
		public System.Drawing.Bitmap ReadImageFile(string path)
		{
			// The decoded image is copied into a new Bitmap so the stream can be closed, because
			// an Image made from a stream needs that stream to stay open. A missing or locked file
			// throws here, and the exception reaches the caller.
			FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
			System.Drawing.Image backgroundimage = System.Drawing.Image.FromStream(fileStream);
			System.Drawing.Bitmap back = new System.Drawing.Bitmap(backgroundimage);
			fileStream.Close();
			fileStream.Dispose();
			backgroundimage.Dispose();
			GC.Collect();
			return back;
		}
		private void textBoxsearch_TextChanged(object sender, EventArgs e)
		{
			// An empty box that textBoxsearch_MouseClick did not cause returns the panel to the
			// raw view.
			if (string.IsNullOrEmpty(textBoxsearch.Text) && !Click1)
			{
				chatListBox1.EnterFocus = true;
				BackToRaw();
				Click1 = false;
				return;
			}
			// From here Click1 is always false, so it only affects the one event raised by the
			// click.
			Click1 = false;
			// The first change after the click, or the first key typed, builds the clear button at
			// the right of the inner panel. With an inner width of 574 it sits at x 545, and the
			// box shrinks to 519 pixels from x 13. This also happens when the text is empty right
			// after the placeholder click.
			if (qingchu == null)
			{
				textBoxsearch.ForeColor = System.Drawing.Color.Black;
				qingchu = new PictureBox();
				qingchu.Size = new System.Drawing.Size(16, 16);
				qingchu.Image = solnotra.Properties.Resources.qing_chu_1;
				qingchu.Margin = new Padding(0, 0, 0, 0);//设置控件边框到相邻控件(或窗体边缘)的距离
				panelsearchsub.Controls.Add(qingchu);
				qingchu.Location = new Point(panelsearchsub.Width - 29, 4);
				qingchu.Visible = true;
				qingchu.MouseClick += PictureBoxqingchu_MouseClick;
				qingchu.MouseEnter += qingchu_MouseEnter;
				qingchu.MouseLeave += qingchu_MouseLeave;

				textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 55, 18);
				textBoxsearch.Location = new System.Drawing.Point(13, 3);
			}
			else if (!textBoxsearch.Text.Contains("搜索人员") && !string.IsNullOrEmpty(textBoxsearch.Text))
			{
				textBoxsearch.ForeColor = System.Drawing.Color.Black;

				if (panelsearchsub.Controls.IndexOf(qingchu) == -1)
				{
					panelsearchsub.Controls.Add(qingchu);
				}
				qingchu.Location = new Point(panelsearchsub.Width - 29, 4);
				qingchu.Visible = true;
				textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 55, 18);
				textBoxsearch.Location = new System.Drawing.Point(13, 3);
			}
			// Keys typed while the placeholder is still there land before it: "a" gives "a"
			// followed by the placeholder at index 1. The text is cut to "a", which raises
			// TextChanged again and runs the search, so this call returns. A placeholder at index
			// 0 is the idle text and falls through without a search.
			if (textBoxsearch.Text.Contains("搜索人员"))
			{
				int index = textBoxsearch.Text.IndexOf("搜索人员");
				if (index != 0)
				{
					textBoxsearch.Text = textBoxsearch.Text.Substring(0, index);
					textBoxsearch.Select(textBoxsearch.TextLength, 0);
					textBoxsearch.ScrollToCaret();
					return;
				}
			}

			string ss = textBoxsearch.Text;
			imageList1.Images.Clear();

			if ((!textBoxsearch.Text.Contains("搜索人员")) && !string.IsNullOrEmpty(textBoxsearch.Text))
			{
				pictureBoxfailed.Visible = false;
				pictureBoxnoresult.Visible = false;
				labelnoresult.Visible = false;
				chatListBox1.Visible = true;
				// chatListBox1 is reset, emptied and detached before the prompt row and the
				// matches are added. It is then added back at the end of Controls.
				chatListBox1.Init();
				chatListBox1.Items.Clear();
				this.Controls.Remove(chatListBox1);
				ChatListItem subject1 = new ChatListItem("搜索电子人号/手机号：" + ss, solnotra.Properties.Resources.search, ListItemState.LetterSerach, ss);
				chatListBox1.Items.Add(subject1);
				if (MyFriendInfo != null)
				{
					foreach (string b in MyFriendInfo.Keys)
					{
						if (MyFriendInfo[b].Count > 0)
						{
							for (int i = 0; i < MyFriendInfo[b].Count; i++)
							{
								bool search = false;
								// The match rules are the same as in ShowUI, but nickname and note
								// are compared upper-cased, so "BOB" finds "bob". The memId prefix
								// test stays case-sensitive.
								if (MyFriendInfo[b][i].memId.Contains(textBoxsearch.Text) && (MyFriendInfo[b][i].memId.IndexOf(textBoxsearch.Text) == 0))
								{
									search = true;
								}
								if (string.IsNullOrEmpty(MyFriendInfo[b][i].note) && MyFriendInfo[b][i].NickName.ToUpper().Contains(textBoxsearch.Text.ToUpper()))
								{
									search = true;
								}
								if (MyFriendInfo[b][i].note.ToUpper().Contains(textBoxsearch.Text.ToUpper()))
								{
									search = true;
								}
								if (search)
								{
									string nickname = "";
									if (!string.IsNullOrEmpty(MyFriendInfo[b][i].note))
									{
										nickname = MyFriendInfo[b][i].note + "(" + MyFriendInfo[b][i].NickName + ")";
									}
									else
									{
										nickname = MyFriendInfo[b][i].NickName;
									}
									bool cache = false;
									var img = Func.GetUserImage(MyFriendInfo[b][i].memId, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref cache);
									if (cache)
									{
										if (imageList1.Images.ContainsKey(MyFriendInfo[b][i].memId))
										{
											imageList1.Images.RemoveByKey(MyFriendInfo[b][i].memId);
										}
										imageList1.Images.Add(MyFriendInfo[b][i].memId, img);
										img = imageList1.Images[MyFriendInfo[b][i].memId] as System.Drawing.Image;
									}
									ChatListItem subject = new ChatListItem(nickname, "", img, ListItemState.custom, MyFriendInfo[b][i].memId, cache);
									if (!string.IsNullOrEmpty(MyFriendInfo[b][i].note))
									{
										subject.FirstName = MyFriendInfo[b][i].note;
									}
									else
									{
										subject.FirstName = MyFriendInfo[b][i].NickName;
									}
									subject.SpecialFriend = MyFriendInfo[b][i].Special;
									chatListBox1.Items.Add(subject);
								}
							}
						}
					}
				}
				chatListBox1.Visible = true;
				this.Controls.Add(chatListBox1);
			}
			// The image list is left empty once the search list is built.
			imageList1.Images.Clear();
		}
		/// <summary>
		/// 为了避免第一个搜索图标消失面板被拉大
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panelsearch_Resize(object sender, EventArgs e)
		{
			// Keeps the clear button 29 pixels in from the right edge of the inner panel while the
			// bar resizes.
			if (qingchu != null)
			{
				qingchu.Location = new Point(panelsearchsub.Width - 29, 4);
			}
		}

		private void SwitchMyCompany_Load(object sender, EventArgs e)
		{
			// The search bar gets its idle layout once the control is loaded and its width is
			// known.
			InitPanelSearch();
		}
		/// <summary>
		/// 面板大小划变化时重新绘制控件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SwitchMyCompany_Paint(object sender, PaintEventArgs e)
		{
			// Layout is recomputed on every paint from qingchu and UIState, repeating
			// SwitchMyCompany_Resize. The search bar is only laid out while it is visible.
			if (panelsearch.Visible)
			{
				//已有搜索，转为搜索
				if (qingchu != null)
				{
					qingchu.Size = new System.Drawing.Size(16, 16);
					qingchu.Margin = new Padding(0, 0, 0, 0);//设置控件边框到相邻控件(或窗体边缘)的距离
					qingchu.Location = new Point(panelsearchsub.Width - 29, 4);

					textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 55, 18);
					textBoxsearch.Location = new System.Drawing.Point(13, 3);
				}
				//不是搜索，"搜索登记"
				else
				{
					panelsearch.Size = new System.Drawing.Size(this.Width, 36);
					panelsearch.Location = new System.Drawing.Point(0, 0);
					panelsearchsub.Size = new System.Drawing.Size(panelsearch.Width - 26, 24);
					panelsearchsub.Location = new System.Drawing.Point(13, 6);

					textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 31, 18);
					textBoxsearch.Location = new System.Drawing.Point(31, 3);
					pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
				}
			}

			if (UIState == ShowState.Normal)
			{
				chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36);
				chatListBox1.Location = new System.Drawing.Point(0, 36);
			}
			else if (UIState == ShowState.GetFailed)
			{
				pictureBoxfailed.Size = new System.Drawing.Size(98, 110);
				// The failure picture is centred in the area below the search bar; in a 600x542
				// control it lands at (251, 234).
				pictureBoxfailed.Location = new System.Drawing.Point((this.Width - pictureBoxfailed.Width) / 2, (this.Height - panelsearch.Height - pictureBoxfailed.Height) / 2 + panelsearch.Height);
			}
			else if (UIState == ShowState.NoResult)
			{
				pictureBoxnoresult.Size = new System.Drawing.Size(88, 88);
				// The picture, a 10-pixel gap and the label are centred together below the bar.
				// With a 20-pixel label in a 600x542 control, the picture sits at (256, 230) and
				// the label's top at 328.
				pictureBoxnoresult.Location = new System.Drawing.Point((this.Width - pictureBoxnoresult.Width) / 2, (this.Height - panelsearch.Height - pictureBoxnoresult.Height - labelnoresult.Height - 10) / 2 + panelsearch.Height);
				labelnoresult.Location = new System.Drawing.Point((this.Width - labelnoresult.Width) / 2, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + 10);
			}
			else if (UIState == ShowState.Loading)
			{
				// Loading hides everything except the spinner. Loading is not null here, because
				// every path that sets UIState to Loading calls ShowUI, which creates it.
				panelsearch.Visible = false;
				chatListBox1.Visible = false;
				pictureBoxfailed.Visible = false;
				pictureBoxnoresult.Visible = false;
				labelnoresult.Visible = false;

				Loading.Size = new Size(LoadingSize, LoadingSize);
				Loading.Location = new Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height) / 2);
			}
		}
		/// <summary>
		/// 面板放大缩小重新绘制控件才能够美观
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SwitchMyCompany_Resize(object sender, EventArgs e)
		{
			// Same layout as Paint, except that it runs whether or not the search bar is visible
			// and has no Loading branch.
			if (qingchu != null)
			{
				qingchu.Size = new System.Drawing.Size(16, 16);
				qingchu.Margin = new Padding(0, 0, 0, 0);//设置控件边框到相邻控件(或窗体边缘)的距离
				qingchu.Location = new Point(panelsearchsub.Width - 29, 4);

				textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 55, 18);
				textBoxsearch.Location = new System.Drawing.Point(13, 3);
			}
			else
			{
				panelsearch.Size = new System.Drawing.Size(this.Width, 36);
				panelsearch.Location = new System.Drawing.Point(0, 0);
				panelsearchsub.Size = new System.Drawing.Size(panelsearch.Width - 26, 24);
				panelsearchsub.Location = new System.Drawing.Point(13, 6);

				textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 31, 18);
				textBoxsearch.Location = new System.Drawing.Point(31, 3);
				pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
			}

			if (UIState == ShowState.Normal)
			{
				chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36);
				chatListBox1.Location = new System.Drawing.Point(0, 36);
			}
			else if (UIState == ShowState.GetFailed)
			{
				pictureBoxfailed.Size = new System.Drawing.Size(98, 110);
				pictureBoxfailed.Location = new System.Drawing.Point((this.Width - pictureBoxfailed.Width) / 2, (this.Height - panelsearch.Height - pictureBoxfailed.Height) / 2 + panelsearch.Height);
			}
			else if (UIState == ShowState.NoResult)
			{
				pictureBoxnoresult.Size = new System.Drawing.Size(88, 88);
				pictureBoxnoresult.Location = new System.Drawing.Point((this.Width - pictureBoxnoresult.Width) / 2, (this.Height - panelsearch.Height - pictureBoxnoresult.Height - labelnoresult.Height - 10) / 2 + panelsearch.Height);
				labelnoresult.Location = new System.Drawing.Point((this.Width - labelnoresult.Width) / 2, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + 10);
			}
		}

		private void chatListBox1_MouseLeave(object sender, EventArgs e)
		{
			this.chatListBox1.ClearPressDown();
		}
	}
}

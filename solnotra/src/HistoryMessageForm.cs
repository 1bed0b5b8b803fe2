/*
 * Shows one conversation's chat history (a bot under a company, a person or a group) in pages.
 * Pages are read from local tables through XmlHelper4, and server pages are requested from the
 * owner through the ClickSend event. HistoryMessage_Load calls GetLocalHistory, which either shows
 * a local page at once or raises a query and arms timer1. The owner's answer arrives in
 * UpdateHistoryMessage, which stores, merges, filters and shows it. FirstMsgid and LastMsgid hold
 * the edges of the page on screen and anchor every paging step, while ConstructRecord turns
 * records into panel items and ClickVScroll11 turns item clicks into file, browser and card
 * requests.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Windows.Forms;
using _ChatPanel;
using _ChatPanel.HistoryMessage;
using _ChatPanel.ResourceTool;
using _CustomChatPanel;
using static _CustomChatPanel._ChatPanel11;
using solnotra.CustomControl;
using solnotra.Properties;
using solnotra.RightPanel;
using solnotra.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace solnotra
{
	public partial class HistoryMessageForm : CCWin.SkinMainSingle
	{
		/// <summary>
		/// Which of the four views is on screen. Resize uses it to lay out only the controls of
		/// that view, and the delete button ignores the mouse while it is NoResult.
		/// </summary>
		private enum UIResultShowState
		{
			Loading,
			NoResult,
			QueryFailed,
			Normal
		}

		/// <summary>
		/// Signature of ClickSend. Every request leaving this form travels as an
		/// About.ClickMoreItemEventArgs whose type field tells the owner what to do.
		/// </summary>
		public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);

		/// <summary>
		/// Starts as HaveClosed. The close button sets it to Closing so the owner can tell the
		/// panel is on its way out.
		/// </summary>
		public MainForm.ShowUI ShowState { get; set; } = MainForm.ShowUI.HaveClosed;

		/// <summary>
		/// Shows a hint over the message panel when a WhetherVideoExit click carries text.
		/// AutoPopDelay is raised to 10 s in the full constructor.
		/// </summary>
		private ToolTip tooltipmain = new ToolTip();
		/// <summary>
		/// Created in ConstructMediaPlayer and kept hidden. It is removed from Controls in the
		/// empty and failed views and added back, still hidden, when the list is shown.
		/// </summary>
		private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;

		/// <summary>
		/// False while a server page is awaited. GetLocalHistory clears it just before raising the
		/// query, and timer1_Tick shows the failed view only while it is still false.
		/// </summary>
		private bool m_QueryFinish = false;

		/// <summary>
		/// Only a reply for this window's company and bot counts, so replies for other windows do
		/// not stop this timeout.
		/// </summary>
		public void SetQueryFinish(string companyid1, string robotid1)
		{
			if (companyid == companyid1 && robotid == robotid1)
			{
				// Setting the flag does not stop timer1; the next tick simply finds it true and
				// skips the failure view.
				m_QueryFinish = true;
			}
		}

		/// <summary>
		/// Date of the last date row added by ConstructRecord. The first record of every rebuild
		/// resets it, so rows from an earlier page do not affect the next one.
		/// </summary>
		private DateTime LastAddTime = DateTime.Now;

		/// <summary>
		/// Records per page. The default 10 is replaced by the constructor argument, and lookups
		/// that must tell whether another page exists ask for OnceLoadNum + 1.
		/// </summary>
		private int OnceLoadNum = 10;

		/// <summary>
		/// Company id for bot conversations. Bot table lookups and the cloud office status filter
		/// key on it together with robotid.
		/// </summary>
		private string companyid = "";

		/// <summary>
		/// Display name of the other side. It becomes the panel's YourName and the sender name of
		/// incoming one-to-one records.
		/// </summary>
		private string robotname = "";

		/// <summary>
		/// Id of the other side. For bots it pairs with companyid; for people and groups it is the
		/// person or group id that table lookups, memid values and transfer updates are matched
		/// against.
		/// </summary>
		private string robotid = "";

		/// <summary>
		/// Edge length in pixels of the square loading spinner. ShowLoading and Resize both centre
		/// it using this size.
		/// </summary>
		private int LoadingSize = 25;

		/// <summary>
		/// Starts as Normal and is moved by ShowLoading, ShowNoResult, ShowFailed, ShowNoraml and
		/// DeleteHistoryRecord.
		/// </summary>
		private UIResultShowState UIState = UIResultShowState.Normal;

		/// <summary>
		/// Start of the current wait. timer1_Tick measures the 10 s timeout from here, and both
		/// ShowLoading and GetLocalHistory reset it.
		/// </summary>
		private DateTime QueryTime = DateTime.Now;

		/// <summary>
		/// The owner's channel for queries, downloads, prompts and closing. When no handler is
		/// attached, GetLocalHistory raises no server query and the click actions that need a
		/// handler do nothing.
		/// </summary>
		public event ClickEventHandler ClickSend;

		/// <summary>
		/// Used without a conversation: no ids are set, the delete cut-off is not read and panel
		/// clicks are not hooked to ClickVScroll11.
		/// </summary>
		public HistoryMessageForm()
		{
			InitializeComponent();
			ConstructMediaPlayer();
			SetUIFont();
			// Convert.ToInt32("aa", 16) is 170, so the title is drawn in the gray RGB(170, 170,
			// 170).
			labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
		}

		/// <summary>
		/// Newest record time removed by the last clear, read once in the constructor.
		/// UpdateHistoryMessage drops server records at or before it; an empty value turns that
		/// filter off.
		/// </summary>
		private string deleteRecordTime = "";

		/// <summary>
		/// Selects the bot table keyed by companyid and robotid. Bot conversations skip the local
		/// gap check, so every page request for them goes to the server.
		/// </summary>
		private bool IsRobot;

		/// <summary>
		/// Selects the group table over the person table when IsRobot is false. It also adds sender
		/// names and the system-notice layout for group records.
		/// </summary>
		private bool IsQun;

		/// <summary>
		/// Sets up the voice and link images, spinner and colours, stores the conversation
		/// identity, hooks panel clicks and reads the clear cut-off. No records are read here;
		/// loading begins in HistoryMessage_Load.
		/// </summary>
		public HistoryMessageForm(string companyid1, string robotname1, int OnceLoadNum1, string myname, string robotid1, bool IsRobot1, bool isqun)
		{
			InitializeComponent();
			ConstructMediaPlayer();
			// Three frames each for incoming and own voice notes. ConstructRecord builds voice
			// items with the third frame of the matching set.
			histortMessage1.ReceiveYuYinImage1 = Resources.dui_fang_yu_yin_1;
			histortMessage1.ReceiveYuYinImage2 = Resources.dui_fang_yu_yin_2;
			histortMessage1.ReceiveYuYinImage3 = Resources.dui_fang_yu_yin_3;
			histortMessage1.SendYuYinImage1 = Resources.liao_tian_ji_lu_wo_fang_yu_yin_1;
			histortMessage1.SendYuYinImage2 = Resources.liao_tian_ji_lu_wo_fang_yu_yin_2;
			histortMessage1.SendYuYinImage3 = Resources.liao_tian_ji_lu_wo_fang_yu_yin_3;
			histortMessage1.LinkImage = Resources.cha_kan_xiang_qing_jian_tou;
			// These values replace the designer's spinner settings (a MacOSX preset with 12
			// spokes) with a 25 px square IE7 preset. The spinner stays inactive until
			// ShowLoading.
			Loading.Size = new Size(LoadingSize, LoadingSize);
			Loading.StylePreset = LoadingCircle.StylePresets.IE7;
			Loading.OuterCircleRadius = 10;
			Loading.NumberSpoke = 10;
			Loading.InnerCircleRadius = 8;
			Loading.Active = false;
			// A 10000 ms AutoPopDelay keeps a long hint visible for 10 seconds.
			tooltipmain.AutoPopDelay = 10000;
			tooltipmain.IsBalloon = false;
			SetUIFont();
			IsQun = isqun;
			labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
			companyid = companyid1;
			robotname = robotname1;
			OnceLoadNum = OnceLoadNum1;
			robotid = robotid1;
			histortMessage1.Myname = myname;
			histortMessage1.YourName = robotname;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			IsRobot = IsRobot1;
			// Every click inside the message list reaches ClickVScroll11 through this event.
			histortMessage1.ClickVScroll += ClickVScroll11;
			// "bb" is 187, so the empty and failed messages use RGB(187, 187, 187), a lighter gray
			// than the title.
			labelnoresult.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
			labelfailed.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
			// deleteRecordTime is the cut-off from an earlier clear. Any record at or before it is
			// never shown, even when the server returns it.
			XmlHelper4.GetEarliest(Func.Deletetabelname, Func.database, companyid, robotid, ref deleteRecordTime, IsQun);
		}

		/// <summary>
		/// Hands the conversation identity back through ref parameters, so a caller holding only
		/// the form can tell which conversation it shows.
		/// </summary>
		public void GetHistroyPara(ref bool isrobot, ref bool isqun, ref string companyid1, ref string robotid1)
		{
			isrobot = IsRobot;
			isqun = IsQun;
			companyid1 = companyid;
			robotid1 = robotid;
		}

		/// <summary>
		/// Clears the stored history for this conversation, then locks every paging button and
		/// hides the form. Before deleting, the newest record's time is written to deletime so the
		/// caller can keep a cut-off. Server pages that still contain older records are filtered
		/// against that value through deleteRecordTime. deletime is left unchanged when nothing was
		/// stored.
		/// </summary>
		public void DeleteHistoryRecord(ref string deletime)
		{
			try
			{
				// Receives the time of the newest stored record for this conversation; it stays
				// empty when nothing is stored.
				string DeleteHistory = "";
				if (!IsRobot)
				{
					if (IsQun)
					{
						// The newest record is read before the delete. In the other order the
						// table would already be empty and no cut-off could be returned.
						XmlHelper4.GetLastRecordForGroup(Func.database, Func.grouptabelname, robotid, ref DeleteHistory);
						XmlHelper4.DeleteRecordToGroup(Func.grouptabelname, robotid, Func.database);
						// Group and person clears also remove the conversation's entry in
						// GroupAndPersonInfoTabelName; the bot clear leaves that table alone.
						XmlHelper4.DeltePersonOrGroupHistory(Func.GroupAndPersonInfoTabelName, Func.database, robotid);
					}
					else
					{
						XmlHelper4.GetLastRecordForPerson(Func.database, Func.persontabelname, robotid, ref DeleteHistory);
						XmlHelper4.DeltePersonOrGroupHistory(Func.GroupAndPersonInfoTabelName, Func.database, robotid);
						XmlHelper4.DeleteRecordToPerson(Func.persontabelname, robotid, Func.database);
					}
				}
				else
				{
					// A bot conversation's records are keyed by company and bot together.
					XmlHelper4.GetLastRecordForCompany(Func.database, Func.robottabelname, companyid, robotid, ref DeleteHistory);
					XmlHelper4.DeleteRecordToCompany(Func.robottabelname, companyid, robotid, Func.database);
				}
				if (!string.IsNullOrEmpty(DeleteHistory))
				{
					deletime = DeleteHistory;
				}
				// Items are cleared and UIState is set before the UI work, so the delete button
				// ignores the mouse from here on.
				histortMessage1.Items.Clear();
				UIState = UIResultShowState.NoResult;
				// DeleteHistoryRecord can be called from another thread, so the redraw, the button
				// images and Hide run through Invoke when needed. The same steps run inline on the
				// UI thread.
				if (InvokeRequired)
				{
					Invoke(new EventHandler(delegate
					{
						histortMessage1.Invalidate();
						pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_suo_ding;
						pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_suo_ding;
						pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_suo_ding;
						pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_suo_ding;
						pictureBoxdelete.Image = Resources.shan_chu_liao_tian_ji_lu_3;
						Hide();
					}));
				}
				else
				{
					histortMessage1.Invalidate();
					pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_suo_ding;
					pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_suo_ding;
					pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_suo_ding;
					pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_suo_ding;
					pictureBoxdelete.Image = Resources.shan_chu_liao_tian_ji_lu_3;
					Hide();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Forwards a send result to the panel item msgid, passing newmsgid along with it, and
		/// marshals to the UI thread when needed.
		/// </summary>
		public void UpdateSendMessageStatue(int success, string msgid, string newmsgid)
		{
			if (InvokeRequired)
			{
				Invoke(new EventHandler(delegate
				{
					histortMessage1.UpdateSendMessageSuccess(success, msgid, newmsgid);
				}));
			}
			else
			{
				histortMessage1.UpdateSendMessageSuccess(success, msgid, newmsgid);
			}
		}

		/// <summary>
		/// Forwards a finished image, location, voice, video, file or business-card payload to the
		/// panel item msgid. Any other message type is ignored, on either thread.
		/// </summary>
		public void UpdateConetntImageOrVoice(FriendChat.NewMessageType type, string msgid, Image img, int voicetime, string fullpath)
		{
			if (InvokeRequired)
			{
				Invoke(new EventHandler(delegate
				{
					if (type == FriendChat.NewMessageType.AddBussinessCard)
					{
						histortMessage1.UpdateConetntImageOrVoice(msgid, img, voicetime, fullpath);
					}
					else
					{
						if (type == FriendChat.NewMessageType.AddImage || type == FriendChat.NewMessageType.AddLocation || type == FriendChat.NewMessageType.AddVoice || type == FriendChat.NewMessageType.AddVideo || type == FriendChat.NewMessageType.AddFile)
						{
							histortMessage1.UpdateConetntImageOrVoice(msgid, img, voicetime, fullpath);
						}
					}
				}));
			}
			else
			{
				if (type == FriendChat.NewMessageType.AddBussinessCard)
				{
					histortMessage1.UpdateConetntImageOrVoice(msgid, img, voicetime, fullpath);
				}
				else
				{
					if (type == FriendChat.NewMessageType.AddImage || type == FriendChat.NewMessageType.AddLocation || type == FriendChat.NewMessageType.AddVoice || type == FriendChat.NewMessageType.AddVideo || type == FriendChat.NewMessageType.AddFile)
					{
						histortMessage1.UpdateConetntImageOrVoice(msgid, img, voicetime, fullpath);
					}
				}
			}
		}

		/// <summary>
		/// Read only by UpdateHistoryMessage, where it cuts a merged result down to one page. The
		/// parameters named BackQuery in ShowNoResult, ShowFailed, ShowUnlockButton and
		/// ConstructRecord hide this field inside those methods.
		/// </summary>
		private bool BackQuery = true;

		/// <summary>
		/// Oldest edge of the page on screen and the anchor for loading the page before it. "" or
		/// "0" means no page yet, so the next load starts from the newest record.
		/// </summary>
		private string FirstMsgid = "";

		/// <summary>
		/// Newest edge of the page on screen; the next-page button reads forward from it.
		/// </summary>
		private string LastMsgid = "";

		/// <summary>
		/// Loads the page that ends just before FirstMsgid from local storage, then decides whether
		/// the server must be asked instead. It reads one record more than a page (OnceLoadNum +
		/// 1); if that extra record exists, older pages exist too. firstorlast is true when showing
		/// the newest page.
		/// </summary>
		public void GetLocalHistory(bool firstorlast)
		{
			try
			{
				string msgtime = FirstMsgid;
				// An empty or "0" FirstMsgid means "start from the newest". The anchor is set one
				// minute ahead of now so records written in the current second are still included.
				if (string.IsNullOrEmpty(FirstMsgid) || FirstMsgid == "0")
				{
					DateTime now = DateTime.Now;
					now = now.AddMinutes(1.0);
					msgtime = now.ToString("yyyy-MM-dd HH:mm:ss");
				}
				// Bot conversations leave this list empty and skip GetIfBreak, so sendquery stays
				// true and their pages always come from the server.
				List<XmlHelper4.ChatRecord> listhistory = new List<XmlHelper4.ChatRecord>();
				// Conversation type code handed to the gap table: "0" for a person, "1" for a
				// group.
				string owntypename = "0";
				if (!IsRobot)
				{
					if (IsQun)
					{
						owntypename = "1";
						listhistory = XmlHelper4.GetGroupRecord(Func.grouptabelname, robotid, Func.database, msgtime, OnceLoadNum + 1, true, false);
					}
					else
					{
						listhistory = XmlHelper4.GetPersonRecord(Func.persontabelname, robotid, Func.database, msgtime, OnceLoadNum + 1, true);
					}
				}
				bool sendquery = true;
				string firstrecord = "";
				string lastrecord = "";
				// Count before the probe record is removed. With OnceLoadNum 10, finding 11
				// records means an older page exists, and ShowUnlockButton unlocks previous and
				// first for that count.
				int recordcout = 0;
				bool backquery = true;
				if (!IsRobot)
				{
					// An empty local page sends empty edges to GetIfBreak.
					if (listhistory.Count == 0)
					{
						firstrecord = "";
						lastrecord = "";
					}
					else
					{
						recordcout = listhistory.Count;
						// MsgID holds a "yyyy-MM-dd HH:mm:ss" style time, so string ordering is
						// time ordering. After sorting, index 0 is the oldest. The extra probe
						// record is dropped from that end, which keeps the newest OnceLoadNum.
						listhistory = listhistory.OrderBy((XmlHelper4.ChatRecord item) => item.MsgID).ToList<XmlHelper4.ChatRecord>();
						if (recordcout > OnceLoadNum)
						{
							listhistory.RemoveAt(0);
						}
						// A short page means the local store has nothing older, so GetIfBreak is
						// told this is not a backward query that could have more data behind it.
						if (listhistory.Count != OnceLoadNum)
						{
							backquery = false;
						}
						// The edges passed to GetIfBreak are NewMsgId values, while the sort above
						// used MsgID.
						firstrecord = listhistory[0].NewMsgId;
						lastrecord = listhistory[listhistory.Count - 1].NewMsgId;
					}
					// GetIfBreak compares the page edges with the recorded gaps and sets
					// sendquery. When it stays true, the local page cannot be trusted and the
					// server is asked.
					XmlHelper4.GetIfBreak(Func.LoginTableName, Func.database, firstrecord, lastrecord, FirstMsgid, robotid, owntypename, backquery, ref sendquery);
				}
				if (sendquery)
				{
					if (ClickSend != null)
					{
						About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryHistoryFormHistory, false);
						// Cleared before the query goes out, so a true left over from a previous
						// query does not hide this one's timeout.
						m_QueryFinish = false;
						// Bot queries name company and bot. Person and group queries leave those
						// empty and carry the id in memid, with IsQun telling the two apart.
						if (IsRobot)
						{
							args.companyid = companyid;
							args.robotid = robotid;
						}
						else
						{
							args.companyid = "";
							args.robotid = "";
							args.memid = robotid;
							args.IsQun = IsQun;
						}
						// The page size travels in Imagename; the receiver reads it as the count
						// to fetch.
						args.Imagename = Convert.ToString(OnceLoadNum);
						// "0" asks for the newest page.
						if (string.IsNullOrEmpty(FirstMsgid) || FirstMsgid == "0")
						{
							args.submitcontent = "0";
						}
						else
						{
							// The server wants milliseconds since 1970-01-01 08:00 local time,
							// which is the Unix epoch shifted by UTC+8. The +1 ms makes the
							// boundary record itself part of the reply. Example: FirstMsgid
							// "1970-01-01 08:00:01" gives 1000 + 1 = "1001".
							DateTime dt1970 = new DateTime(1970, 1, 1, 8, 0, 0);
							long sub = Convert.ToInt64((Convert.ToDateTime(FirstMsgid) - dt1970).TotalMilliseconds + 1.0);
							args.submitcontent = Convert.ToString(sub);
						}
						// memid is set to robotid on both paths, so bot queries carry it as well.
						args.memid = robotid;
						QueryTime = DateTime.Now;
						// The timer is started before ClickSend so a handler that answers at once
						// still finds the timeout armed, and a reply that never comes turns into
						// ShowFailed after 10 s.
						timer1.Start();
						ClickSend(this, args);
						// The reply comes back later through UpdateHistoryMessage, which draws the
						// page.
						return;
					}
				}
				else
				{
					// A local page needs no reply, so the timeout armed by ShowLoading is stopped.
					timer1.Enabled = false;
					if (listhistory.Count > 0)
					{
						// The window edges are taken here only on the local path. The server path
						// sets them in UpdateHistoryMessage.
						FirstMsgid = listhistory[0].NewMsgId;
						LastMsgid = listhistory[listhistory.Count - 1].MsgID;
					}
					// ConstructRecord swaps the spinner for the list, or for the empty view when
					// the page is empty.
					ConstructRecord(true, listhistory);
					// recordcout is the count before trimming, so the probe record still decides
					// whether previous and first unlock.
					ShowUnlockButton(true, recordcout, firstorlast);
					// After the first page the flag is false, so ShowUnlockButton treats later
					// backward pages as not the newest.
					FirstLoad = false;
				}
			}
			catch (Exception ee)
			{
				// Errors are logged only when Func.LogErrorWrite is on; the view is left as it
				// was, spinner included.
				if (Func.LogErrorWrite)
				{
					DateTime now = DateTime.Now;
					Log.ErrorWrite(now.ToString("HH:mm:ss") + "   FriendInitFinished:" + ee.Message);
				}
			}
		}

		/// <summary>
		/// Receives the server's page (oldest first). It records gap markers, stores the records
		/// locally, merges them with the local page and shows the result. recordcout keeps the
		/// server's count before any trimming, because the paging buttons need it.
		/// </summary>
		public void UpdateHistoryMessage(List<XmlHelper4.ChatRecord> listrobotrecord)
		{
			int recordcout = listrobotrecord.Count;
			// Any reply stops the timeout, whether or not SetQueryFinish was called for it.
			timer1.Enabled = false;
			List<XmlHelper4.ChatRecord> listhistory = new List<XmlHelper4.ChatRecord>();
			if (!IsRobot)
			{
				// Gap records are keyed by conversation type: "0" person, "1" group.
				string typename = "0";
				if (IsQun)
				{
					typename = "1";
				}
				// When asking from the newest page: a reply of at most one page means history is
				// complete down to its oldest record. That record becomes the gap boundary and is
				// removed so it is not stored twice. A longer reply is handed over whole so the
				// gap can be recorded inside it.
				if (string.IsNullOrEmpty(FirstMsgid) || FirstMsgid == "0")
				{
					if (listrobotrecord.Count <= OnceLoadNum)
					{
						DateTime now = DateTime.Now;
						now = now.AddMinutes(1.0);
						string msgtime = now.ToString("yyyy-MM-dd HH:mm:ss");
						if (listrobotrecord.Count > 0)
						{
							msgtime = listrobotrecord[0].MsgID;
							listrobotrecord.RemoveAt(0);
						}
						// With an empty reply the boundary falls back to now + 1 minute, the same
						// anchor used for the request.
						XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, robotid, typename, msgtime, false);
					}
					else
					{
						XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, robotid, typename, listrobotrecord);
					}
				}
				else
				{
					// On an older page the boundary is the oldest returned record, or FirstMsgid
					// when the reply is empty.
					if (listrobotrecord.Count <= OnceLoadNum)
					{
						string boundaryMsgid = FirstMsgid;
						if (listrobotrecord.Count != 0)
						{
							boundaryMsgid = listrobotrecord[0].MsgID;
						}
						XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, robotid, typename, boundaryMsgid, false);
					}
					else
					{
						XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, robotid, typename, listrobotrecord);
					}
					// The newest record in an older-page reply is the one the request was anchored
					// on (the +1 ms boundary). It already exists locally, so it is dropped before
					// storing.
					if (listrobotrecord.Count >= 1)
					{
						listrobotrecord.RemoveAt(listrobotrecord.Count - 1);
					}
				}
				// The trimmed server page is written to the local table before the local read
				// below, so that read sees it.
				if (IsQun)
				{
					XmlHelper4.UpdateNewRecrdToGroup(Func.grouptabelname, Func.database, robotid, listrobotrecord);
				}
				else
				{
					XmlHelper4.UpdateNewRecrdToPerson(Func.persontabelname, Func.database, robotid, listrobotrecord);
				}
			}
			// The local read uses the same anchor as the request, so it covers the same window the
			// server was asked about.
			string msgtime3 = FirstMsgid;
			if (string.IsNullOrEmpty(FirstMsgid) || FirstMsgid == "0")
			{
				DateTime now = DateTime.Now;
				now = now.AddMinutes(1.0);
				msgtime3 = now.ToString("yyyy-MM-dd HH:mm:ss");
			}
			// This read takes exactly OnceLoadNum records with no probe, since the paging state
			// comes from the server count.
			if (IsRobot)
			{
				listhistory = XmlHelper4.GetRobotRecord(Func.robottabelname, companyid, robotid, Func.database, msgtime3, OnceLoadNum, true);
			}
			else if (IsQun)
			{
				listhistory = XmlHelper4.GetGroupRecord(Func.grouptabelname, robotid, Func.database, msgtime3, OnceLoadNum, true, false);
			}
			else
			{
				listhistory = XmlHelper4.GetPersonRecord(Func.persontabelname, robotid, Func.database, msgtime3, OnceLoadNum, true);
			}
			// Group senders are looked up once per sender id and cached for this call. Ids with no
			// stored nickname are not cached, so they are looked up again on every occurrence.
			if (IsQun)
			{
				Dictionary<string, string> SenderNameDict = new Dictionary<string, string>();
				for (int i = 0; i < listrobotrecord.Count; i++)
				{
					if (SenderNameDict.ContainsKey(listrobotrecord[i].sender))
					{
						listrobotrecord[i].SenderName = SenderNameDict[listrobotrecord[i].sender];
					}
					else
					{
						string sendername = "";
						XmlHelper4.GetGroupSenderNickName(Func.grouptabelname, Func.database, robotid, listrobotrecord[i].sender, ref sendername);
						if (!string.IsNullOrEmpty(sendername))
						{
							SenderNameDict.Add(listrobotrecord[i].sender, sendername);
							listrobotrecord[i].SenderName = sendername;
						}
					}
				}
			}
			// Merge step. A local record with the same id as a server record replaces only the
			// server copy's send state and text, so local edits such as read flags survive. Local
			// records the server did not return are added.
			for (int j = 0; j < listhistory.Count; j++)
			{
				// Server records are matched on MsgID against the local record's NewMsgId.
				XmlHelper4.ChatRecord ChatRecordResult = listrobotrecord.Where((XmlHelper4.ChatRecord record) => record.MsgID == listhistory[j].NewMsgId).FirstOrDefault<XmlHelper4.ChatRecord>();
				if (ChatRecordResult != null)
				{
					int UpdateIndex = listrobotrecord.IndexOf(ChatRecordResult);
					listrobotrecord[UpdateIndex].success = listhistory[j].success;
					listrobotrecord[UpdateIndex].chatrecord = listhistory[j].chatrecord;
				}
				else if (!IsRobot)
				{
					listrobotrecord.Add(listhistory[j]);
				}
				else if (listrobotrecord.Where((XmlHelper4.ChatRecord record) => Convert.ToDateTime(record.MsgID).Subtract(Convert.ToDateTime(listhistory[j].NewMsgId)).TotalMilliseconds < 1000.0 && Convert.ToDateTime(record.MsgID).Subtract(Convert.ToDateTime(listhistory[j].NewMsgId)).TotalMilliseconds > 0.0).FirstOrDefault<XmlHelper4.ChatRecord>() == null && listrobotrecord.Where((XmlHelper4.ChatRecord record) => Convert.ToDateTime(record.MsgID).Subtract(Convert.ToDateTime(listhistory[j].NewMsgId)).TotalMilliseconds > -1000.0 && Convert.ToDateTime(record.MsgID).Subtract(Convert.ToDateTime(listhistory[j].NewMsgId)).TotalMilliseconds < 0.0).FirstOrDefault<XmlHelper4.ChatRecord>() == null)
				{
					listrobotrecord.Add(listhistory[j]);
				}
			}
			for (int k = 0; k < listrobotrecord.Count; k++)
			{
				bool add = true;
				// Records at or before the clear-history time are dropped. The string comparison
				// relies on both values using the same fixed-width date format, so "2020-01-02
				// 10:00:00" sorts after "2020-01-01 23:59:59".
				if (!string.IsNullOrEmpty(listrobotrecord[k].NewMsgId) && !string.IsNullOrEmpty(deleteRecordTime) && deleteRecordTime.CompareTo(listrobotrecord[k].NewMsgId) >= 0)
				{
					add = false;
				}
				if (!add)
				{
					// After RemoveAt the next item moves into slot k, so k is stepped back to
					// avoid skipping it.
					listrobotrecord.RemoveAt(k);
					k--;
				}
			}
			// Sorted oldest first by MsgID, the order ConstructRecord expects.
			listrobotrecord = listrobotrecord.OrderBy((XmlHelper4.ChatRecord item) => item.MsgID).ToList<XmlHelper4.ChatRecord>();
			// Merging can push the list past one page. The oldest surplus records are removed so
			// the newest OnceLoadNum stay on screen.
			if (BackQuery)
			{
				while (listrobotrecord.Count > OnceLoadNum)
				{
					listrobotrecord.RemoveAt(0);
				}
			}
			// FirstMsgid comes from MsgID and LastMsgid from NewMsgId here, so the next backward
			// load starts before the oldest shown record.
			if (listrobotrecord.Count > 0)
			{
				FirstMsgid = listrobotrecord[0].MsgID;
				LastMsgid = listrobotrecord[listrobotrecord.Count - 1].NewMsgId;
			}
			// Called from the network side, so every control change is marshalled to the UI
			// thread.
			if (InvokeRequired)
			{
				Invoke(new EventHandler(delegate
				{
					// The server count is used, so with OnceLoadNum 10 a reply of 11 or more
					// unlocks previous and first.
					ShowUnlockButton(true, recordcout, FirstLoad);
					if (Controls.Contains(pictureBoxnoresult))
					{
						Controls.Remove(pictureBoxnoresult);
					}
					if (Controls.Contains(pictureBoxnoresult))
					{
						Controls.Remove(pictureBoxnoresult);
					}
					if (Controls.Contains(Loading))
					{
						Controls.Remove(Loading);
					}
					if (!Controls.Contains(histortMessage1))
					{
						Controls.Add(histortMessage1);
					}
					// The player is re-added hidden because the empty and failed views take it out
					// of Controls.
					if (!Controls.Contains(axWindowsMediaPlayer1))
					{
						axWindowsMediaPlayer1.Visible = false;
						Controls.Add(axWindowsMediaPlayer1);
					}
					histortMessage1.Visible = true;
					// The list fills the space below the title, minus the close button's height
					// and the bottom panel. With the 542 px design height, a 30 px close button
					// and a 36 px panel, it is 476 px tall.
					histortMessage1.Size = new Size(Width, Height - pictureBox1.Height - panel1.Height);
					histortMessage1.Location = new Point(0, labeltitle.Height);
					Loading.Active = false;
					// ConstructRecord may still switch to the empty view when deletions or the
					// cut-off left nothing.
					ConstructRecord(true, listrobotrecord);
				}));
			}
			else
			{
				ShowUnlockButton(true, recordcout, FirstLoad);
				if (Controls.Contains(pictureBoxnoresult))
				{
					Controls.Remove(pictureBoxnoresult);
				}
				if (Controls.Contains(pictureBoxnoresult))
				{
					Controls.Remove(pictureBoxnoresult);
				}
				if (Controls.Contains(Loading))
				{
					Controls.Remove(Loading);
				}
				if (!Controls.Contains(histortMessage1))
				{
					Controls.Add(histortMessage1);
				}
				if (!Controls.Contains(axWindowsMediaPlayer1))
				{
					axWindowsMediaPlayer1.Visible = false;
					Controls.Add(axWindowsMediaPlayer1);
				}
				histortMessage1.Visible = true;
				histortMessage1.Size = new Size(Width, Height - pictureBox1.Height - panel1.Height);
				histortMessage1.Location = new Point(0, labeltitle.Height);
				Loading.Active = false;
				ConstructRecord(true, listrobotrecord);
			}
			// Cleared after the first server page, so later ShowUnlockButton calls treat pages as
			// not the newest.
			FirstLoad = false;
		}

		/// <summary>
		/// Only updates for this form's company and bot reach the panel; both ids must match.
		/// </summary>
		public void UpdateCloudOfficeStatus(string pubid, string robotid1, string flowApplicationFormId, string content)
		{
			if (companyid != pubid || robotid1 != robotid)
			{
				return;
			}
			if (InvokeRequired)
			{
				Invoke(new EventHandler(delegate
				{
					histortMessage1.UpdateCloudOfficeStatus(pubid, robotid1, flowApplicationFormId, content);
				}));
			}
			else
			{
				histortMessage1.UpdateCloudOfficeStatus(pubid, robotid1, flowApplicationFormId, content);
			}
		}

		/// <summary>
		/// Returns null instead of throwing when the file cannot be opened or decoded, so callers
		/// can fall back to a placeholder image.
		/// </summary>
		private Image ReadImageFile(string path)
		{
			try
			{
				// The file is read fully into memory before decoding, so the image does not keep
				// the file open or locked.
				FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
				int length = (int)fs.Length;
				byte[] buffer = new byte[length];
				fs.Read(buffer, 0, length);
				fs.Close();
				return Image.FromStream(new MemoryStream(buffer));
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Same as the one-argument overload, with defaultimg returned in place of null.
		/// </summary>
		private Image ReadImageFile(string path, Image defaultimg)
		{
			return ReadImageFile(path) ?? defaultimg;
		}

		/// <summary>
		/// BeginInit and EndInit must wrap the Add call so the ActiveX player is created before its
		/// properties are set. The player stays hidden and is used only to play voice notes.
		/// </summary>
		private void ConstructMediaPlayer()
		{
			try
			{
				axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
				((ISupportInitialize)axWindowsMediaPlayer1).BeginInit();
				Controls.Add(axWindowsMediaPlayer1);
				((ISupportInitialize)axWindowsMediaPlayer1).EndInit();
				axWindowsMediaPlayer1.Enabled = true;
				// Position and size are never seen, since the player stays hidden and only its
				// URL, volume and play control are used.
				axWindowsMediaPlayer1.Location = new Point(210, 6);
				axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
				axWindowsMediaPlayer1.Size = new Size(75, 23);
				axWindowsMediaPlayer1.TabIndex = 13;
				axWindowsMediaPlayer1.Visible = false;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Swaps in the empty view. The spinner, failed message, list and player leave Controls,
		/// and the empty picture and label come in, centred with an 8 px gap.
		/// </summary>
		private void ShowNoResult(bool BackQuery)
		{
			UIState = UIResultShowState.NoResult;
			Loading.Active = false;
			if (Controls.Contains(Loading))
			{
				Controls.Remove(Loading);
			}
			if (Controls.Contains(pictureBoxfailed))
			{
				Controls.Remove(pictureBoxfailed);
			}
			if (Controls.Contains(labelfailed))
			{
				Controls.Remove(labelfailed);
			}
			if (Controls.Contains(histortMessage1))
			{
				Controls.Remove(histortMessage1);
			}
			if (Controls.Contains(axWindowsMediaPlayer1))
			{
				Controls.Remove(axWindowsMediaPlayer1);
			}
			if (!Controls.Contains(pictureBoxnoresult))
			{
				Controls.Add(pictureBoxnoresult);
			}
			if (!Controls.Contains(labelnoresult))
			{
				Controls.Add(labelnoresult);
			}
			int picturelabeldistance = 8;
			int picturelabelheight = pictureBoxnoresult.Height + labelnoresult.Height;
			pictureBoxnoresult.Size = new Size(88, 88);
			// With the 358 px design width the 88 px picture lands at x = (358 - 88) / 2 = 135.
			pictureBoxnoresult.Location = new Point((Width - pictureBoxnoresult.Width) / 2, (Height - picturelabelheight) / 2);
			labelnoresult.Location = new Point((Width - labelnoresult.Width) / 2, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + picturelabeldistance);
			// A count of 0 is below every threshold in ShowUnlockButton, so buttons unlock only
			// toward pages that were already seen.
			ShowUnlockButton(BackQuery, 0, FirstLoad);
		}

		/// <summary>
		/// Same swap as ShowNoResult, but for the failed picture and label.
		/// </summary>
		private void ShowFailed(bool BackQuery)
		{
			UIState = UIResultShowState.QueryFailed;
			Loading.Active = false;
			if (Controls.Contains(Loading))
			{
				Controls.Remove(Loading);
			}
			if (Controls.Contains(pictureBoxnoresult))
			{
				Controls.Remove(pictureBoxnoresult);
			}
			if (Controls.Contains(labelnoresult))
			{
				Controls.Remove(labelnoresult);
			}
			if (Controls.Contains(histortMessage1))
			{
				Controls.Remove(histortMessage1);
			}
			if (Controls.Contains(axWindowsMediaPlayer1))
			{
				Controls.Remove(axWindowsMediaPlayer1);
			}
			if (!Controls.Contains(pictureBoxfailed))
			{
				Controls.Add(pictureBoxfailed);
			}
			if (!Controls.Contains(labelfailed))
			{
				Controls.Add(labelfailed);
			}
			int picturelabeldistance = 8;
			int picturelabelheight = pictureBoxfailed.Height + labelfailed.Height;
			pictureBoxfailed.Size = new Size(88, 88);
			pictureBoxfailed.Location = new Point((Width - pictureBoxfailed.Width) / 2, (Height - picturelabelheight) / 2);
			labelfailed.Location = new Point((Width - labelfailed.Width) / 2, pictureBoxfailed.Location.Y + pictureBoxfailed.Height + picturelabeldistance);
			// A failure unlocks paging as if more pages existed (OnceLoadNum + 1), so the user can
			// retry.
			ShowUnlockButton(BackQuery, OnceLoadNum + 1, FirstLoad);
		}

		/// <summary>
		/// Swaps the list and the hidden player back in; the paging buttons are left to the caller.
		/// </summary>
		private void ShowNoraml()
		{
			UIState = UIResultShowState.Normal;
			Loading.Active = false;
			if (Controls.Contains(Loading))
			{
				Controls.Remove(Loading);
			}
			if (Controls.Contains(pictureBoxnoresult))
			{
				Controls.Remove(pictureBoxnoresult);
			}
			if (Controls.Contains(labelnoresult))
			{
				Controls.Remove(labelnoresult);
			}
			if (Controls.Contains(pictureBoxfailed))
			{
				Controls.Remove(pictureBoxfailed);
			}
			if (Controls.Contains(labelfailed))
			{
				Controls.Remove(labelfailed);
			}
			if (!Controls.Contains(histortMessage1))
			{
				Controls.Add(histortMessage1);
			}
			if (!Controls.Contains(axWindowsMediaPlayer1))
			{
				axWindowsMediaPlayer1.Visible = false;
				Controls.Add(axWindowsMediaPlayer1);
			}
			histortMessage1.Size = new Size(Width, Height - pictureBox1.Height - panel1.Height);
			histortMessage1.Location = new Point(0, labeltitle.Height);
		}

		/// <summary>
		/// Showing the spinner restarts the timeout clock, so each load gets its own 10 seconds.
		/// </summary>
		private void ShowLoading()
		{
			UIState = UIResultShowState.Loading;
			if (Controls.Contains(histortMessage1))
			{
				Controls.Remove(histortMessage1);
			}
			if (Controls.Contains(axWindowsMediaPlayer1))
			{
				Controls.Remove(axWindowsMediaPlayer1);
			}
			if (Controls.Contains(pictureBoxnoresult))
			{
				Controls.Remove(pictureBoxnoresult);
			}
			if (Controls.Contains(labelnoresult))
			{
				Controls.Remove(labelnoresult);
			}
			if (Controls.Contains(pictureBoxfailed))
			{
				Controls.Remove(pictureBoxfailed);
			}
			if (Controls.Contains(labelfailed))
			{
				Controls.Remove(labelfailed);
			}
			if (!Controls.Contains(Loading))
			{
				Controls.Add(Loading);
			}
			QueryTime = DateTime.Now;
			// The timer ticks every second from here until a page is shown or the timeout fires.
			timer1.Enabled = true;
			Loading.Active = true;
			Loading.Visible = true;
			Loading.Size = new Size(LoadingSize, LoadingSize);
			// The spinner is centred between the title and the bottom panel. With the design size
			// 358 x 542, a 30 px title, a 36 px panel and a 25 px spinner: x = (358 - 25) / 2 =
			// 166 and y = 30 + (542 - 30 - 36 - 25) / 2 = 255.
			Loading.Location = new Point((Width - Loading.Width) / 2, labeltitle.Height + (Height - labeltitle.Height - panel1.Height - Loading.Height) / 2);
		}

		/// <summary>
		/// Puts all four paging buttons in the suo_ding state before a load, so previous, next and
		/// last ignore clicks until ShowUnlockButton runs.
		/// </summary>
		private void ShowButtonSuoDing()
		{
			pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_suo_ding;
			pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_suo_ding;
			pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_suo_ding;
			pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_suo_ding;
			FirstSuoDing = true;
			LastSuoDing = true;
			PerviousSuoDing = true;
			NextSuoDing = true;
		}

		/// <summary>
		/// Sets the four paging buttons. An OnceLoadNum + 1 count means another page exists past
		/// the current one; a smaller count means this is the end in that direction. BackQuery is
		/// true when paging toward older records; firstorlast is true at the newest page for
		/// backward paging, or the oldest page for forward paging.
		/// </summary>
		private void ShowUnlockButton(bool BackQuery, int cout, bool firstorlast)
		{
			if (BackQuery)
			{
				if (firstorlast)
				{
					pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_suo_ding;
					pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_suo_ding;
					LastSuoDing = true;
					NextSuoDing = true;
					// Example with OnceLoadNum 10: a count of 11 unlocks previous and first, and
					// 10 or fewer locks them.
					if (cout < OnceLoadNum + 1)
					{
						pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_suo_ding;
						pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_suo_ding;
						PerviousSuoDing = true;
						FirstSuoDing = true;
					}
					else
					{
						pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_1;
						pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_1;
						FirstSuoDing = false;
						PerviousSuoDing = false;
					}
				}
				else if (cout <= OnceLoadNum)
				{
					pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_1;
					pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_1;
					NextSuoDing = false;
					LastSuoDing = false;
					pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_suo_ding;
					pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_suo_ding;
					PerviousSuoDing = true;
					FirstSuoDing = true;
				}
				else
				{
					pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_1;
					pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_1;
					pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_1;
					pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_1;
					FirstSuoDing = false;
					NextSuoDing = false;
					LastSuoDing = false;
					PerviousSuoDing = false;
				}
			}
			else if (firstorlast)
			{
				pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_suo_ding;
				pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_suo_ding;
				FirstSuoDing = true;
				PerviousSuoDing = true;
				// Forward paging uses a different threshold. With OnceLoadNum 10, exactly 10
				// records already keeps next and last unlocked, while 9 locks them.
				if (cout < OnceLoadNum)
				{
					pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_suo_ding;
					pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_suo_ding;
					LastSuoDing = true;
					NextSuoDing = true;
				}
				else
				{
					pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_1;
					pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_1;
					NextSuoDing = false;
					LastSuoDing = false;
				}
			}
			else if (cout <= OnceLoadNum)
			{
				pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_1;
				pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_1;
				FirstSuoDing = false;
				PerviousSuoDing = false;
				pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_suo_ding;
				pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_suo_ding;
				LastSuoDing = true;
				NextSuoDing = true;
			}
			else
			{
				pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_1;
				pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_1;
				pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_1;
				pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_1;
				FirstSuoDing = false;
				NextSuoDing = false;
				LastSuoDing = false;
				PerviousSuoDing = false;
			}
		}

		/// <summary>
		/// Returns the browser path in chrompath, or "" when none is usable. On systems that are
		/// not XP, the browser shipped with the app is used once the VC runtime is present;
		/// otherwise the user is offered the installer. On XP an installed browser is searched for
		/// and a download is offered when none is found.
		/// </summary>
		private void JudgeInstalledBrowerRequired(ref string chrompath)
		{
			// Cleared first, so every exit path that finds nothing returns "".
			chrompath = "";
			if (!Func.IsXp)
			{
				// Outside XP the bundled path is returned only when InstallVCRunTime reports true.
				if (Func.InstallVCRunTime())
				{
					chrompath = Func.ChromeExePath;
					return;
				}
				if (InvokeRequired)
				{
					Invoke(new EventHandler(delegate
					{
						CommonTiShiKuang TiShiKuang = new CommonTiShiKuang("检测到您的系统未安装VC2015及以上运行库,是否需要安装？", 6, "", "");
						TiShiKuang.StartPosition = FormStartPosition.Manual;
						// The prompt is centred on Owner, so this path needs Owner to be set.
						TiShiKuang.Location = new Point(Owner.Left + (Owner.Width - TiShiKuang.Width) / 2, Owner.Top + (Owner.Height - TiShiKuang.Height) / 2);
						TiShiKuang.Owner = Owner;
						if (TiShiKuang.ShowDialog() == DialogResult.OK)
						{
							Process.Start(Path.Combine(Func.SOLNOTRAExePath, "vcredist_x86.exe"));
						}
					}));
				}
				else
				{
					CommonTiShiKuang TiShiKuang2 = new CommonTiShiKuang("检测到您的系统未安装VC2015及以上运行库,是否需要安装？", 6, "", "");
					TiShiKuang2.StartPosition = FormStartPosition.Manual;
					TiShiKuang2.Location = new Point(Owner.Left + (Owner.Width - TiShiKuang2.Width) / 2, Owner.Top + (Owner.Height - TiShiKuang2.Height) / 2);
					TiShiKuang2.Owner = Owner;
					if (TiShiKuang2.ShowDialog() == DialogResult.OK)
					{
						Process.Start(Path.Combine(Func.SOLNOTRAExePath, "vcredist_x86.exe"));
					}
				}
				// After the prompt the method returns with an empty path, so the caller opens
				// nothing this time.
				return;
			}
			// Two executable names are tried in turn. Each result must be non-empty and point to
			// an existing file.
			chrompath = Func.CheckChrome("chrome");
			if (string.IsNullOrEmpty(chrompath) || !File.Exists(chrompath))
			{
				chrompath = Func.CheckChrome("TSBrowser");
				if (string.IsNullOrEmpty(chrompath) || !File.Exists(chrompath))
				{
					chrompath = "";
					if (InvokeRequired)
					{
						Invoke(new EventHandler(delegate
						{
							CommonTiShiKuang TiShiKuang3 = new CommonTiShiKuang("检测到您的系统未安装Google Chrome浏览器,是否需要安装？", 6, "", "");
							TiShiKuang3.StartPosition = FormStartPosition.Manual;
							TiShiKuang3.Location = new Point(Owner.Left + (Owner.Width - TiShiKuang3.Width) / 2, Owner.Top + (Owner.Height - TiShiKuang3.Height) / 2);
							TiShiKuang3.Owner = Owner;
							// Accepting the prompt asks the owner, through ClickSend, to start the
							// DownGooleChrome action.
							if (TiShiKuang3.ShowDialog() == DialogResult.OK && ClickSend != null)
							{
								ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.DownGooleChrome, false));
							}
						}));
					}
					else
					{
						CommonTiShiKuang TiShiKuang4 = new CommonTiShiKuang("检测到您的系统未安装Google Chrome浏览器,是否需要安装？", 6, "", "");
						TiShiKuang4.StartPosition = FormStartPosition.Manual;
						TiShiKuang4.Location = new Point(Owner.Left + (Owner.Width - TiShiKuang4.Width) / 2, Owner.Top + (Owner.Height - TiShiKuang4.Height) / 2);
						TiShiKuang4.Owner = Owner;
						if (TiShiKuang4.ShowDialog() == DialogResult.OK && ClickSend != null)
						{
							ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.DownGooleChrome, false));
						}
					}
				}
			}
		}

		/// <summary>
		/// memid1 is "group,member" for groups or ",person" for one-to-one, matching the memid
		/// built when a transfer starts. The first non-empty part must equal robotid, otherwise the
		/// update belongs to another window. With no comma the update is ignored.
		/// </summary>
		public void UpdateDownLoadPercent(string memid1, double percent, string msgid, TransferState state, RecordFileInfo fileinfo)
		{
			string[] memids = memid1.Split(new char[]
			{
				','
			});
			string mymemid = "";
			// Examples: "g7,m3" gives "g7" and ",p5" gives "p5". A value with no comma splits into
			// one part and leaves mymemid empty.
			if (memids.Length > 1)
			{
				if (!string.IsNullOrEmpty(memids[0]))
				{
					mymemid = memids[0];
				}
				else
				{
					mymemid = memids[1];
				}
			}
			if (mymemid != robotid)
			{
				return;
			}
			try
			{
				if (InvokeRequired)
				{
					Invoke(new EventHandler(delegate
					{
						// fileinfo is read inside the delegate; any exception from it or from the
						// panel is swallowed by the catch below.
						histortMessage1.UpdateDownLoadPercent(msgid, percent, fileinfo.SavePath, fileinfo.FileName, state);
					}));
				}
				else
				{
					histortMessage1.UpdateDownLoadPercent(msgid, percent, fileinfo.SavePath, fileinfo.FileName, state);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Unlike UpdateDownLoadPercent, memid1 is compared whole with robotid, with no comma
		/// splitting.
		/// </summary>
		public void UpdateFileTransferState(string memid1, string msgid, bool cancel)
		{
			try
			{
				if (memid1 == robotid)
				{
					if (InvokeRequired)
					{
						Invoke(new EventHandler(delegate
						{
							histortMessage1.UpdateFileTransferState(msgid, cancel);
						}));
					}
					else
					{
						histortMessage1.UpdateFileTransferState(msgid, cancel);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// 断点续传
		/// </summary>
		private void TriggerDownloadEvent(string msgid)
		{
			try
			{
				string Tablename = Func.persontabelname;
				if (IsQun)
				{
					Tablename = Func.grouptabelname;
				}
				// The stored text of the failed record; an empty result means there is nothing to
				// resume.
				string FileRecord = XmlHelper4.GetFailedRecord(Tablename, Func.database, msgid);
				if (string.IsNullOrEmpty(FileRecord))
				{
					return;
				}
				// Drops the three-character tag and the closing "]" so only the JSON is left.
				string json = FileRecord.Substring(3, FileRecord.Length - 4);
				// Parsing once with JObject throws on malformed JSON before deserialising; the
				// catch below logs it.
				JObject.Parse(json);
				RecordFileInfo fileinfo = JsonConvert.DeserializeObject<RecordFileInfo>(json);
				if (string.IsNullOrEmpty(fileinfo.SavePath))
				{
					return;
				}
				// State "0" puts the record back to the start state before the request is rebuilt.
				fileinfo.State = "0";
				// The temporary file sits next to the save path and is named after FilePath.
				// Example: SavePath D:\recv\a.txt and FilePath f1 give D:\recv\f1.tmp.
				fileinfo.Operationfilepath = Path.Combine(Path.GetDirectoryName(fileinfo.SavePath), fileinfo.FilePath + ".tmp");
				// Resets the item's progress at once, before the owner starts the transfer.
				histortMessage1.UpdateDownLoadPercent(msgid, 0.0, "", "", TransferState.已取消);
				if (ClickSend != null)
				{
					About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownloadFile, false);
					args.submitcontent = JsonConvert.SerializeObject(fileinfo);
					if (IsQun)
					{
						// Here the group form has an empty member part, "group,", while the
						// panel-driven requests add the member id after the comma.
						args.memid = robotid + ",";
					}
					else
					{
						args.memid = "," + robotid;
					}
					args.IsQun = IsQun;
					args.time = msgid;
					// companyname carries the conversation type for file requests: "0" person, "1"
					// group.
					string companyname = "0";
					if (IsQun)
					{
						companyname = "1";
					}
					args.companyname = companyname;
					args.IsRobot = false;
					ClickSend(this, args);
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   HistoryMessageFormTriggerDownloadEvent:" + ex.Message);
				}
			}
		}

		/// <summary>
		/// The third argument reaches TriggerDownloadEvent as a record id. ClickVScroll11 passes
		/// the item's msgid, while the menu handlers pass the text after the last '|' of the
		/// selection.
		/// </summary>
		private void ShowDirectoryNotExit(string tishicontent, bool showdownload, string msgid)
		{	
			try
			{
				if (InvokeRequired)
				{
					Invoke(new EventHandler(delegate
					{
						DirectoryNotExit TiShiKuang = new DirectoryNotExit(tishicontent);
						TiShiKuang.Showdownload = showdownload;
						TiShiKuang.StartPosition = FormStartPosition.Manual;
						TiShiKuang.Location = new Point(Owner.Left + (Owner.Width - TiShiKuang.Width) / 2, Owner.Top + (Owner.Height - TiShiKuang.Height) / 2);
						TiShiKuang.Owner = Owner;
						TiShiKuang.ShowDialog();
						// A re-download starts only when the dialog offered it, an id is present
						// and the user chose OK.
						if (showdownload && !string.IsNullOrEmpty(msgid) && TiShiKuang.DialogResult == DialogResult.OK)
						{
							TriggerDownloadEvent(msgid);
						}
					}));
				}
				else
				{
					DirectoryNotExit TiShiKuang2 = new DirectoryNotExit(tishicontent);
					TiShiKuang2.StartPosition = FormStartPosition.Manual;
					TiShiKuang2.Location = new Point(Owner.Left + (Owner.Width - TiShiKuang2.Width) / 2, Owner.Top + (Owner.Height - TiShiKuang2.Height) / 2);
					TiShiKuang2.Owner = Owner;
					TiShiKuang2.Showdownload = showdownload;
					TiShiKuang2.ShowDialog();
					if (showdownload && !string.IsNullOrEmpty(msgid) && TiShiKuang2.DialogResult == DialogResult.OK)
					{
						TriggerDownloadEvent(msgid);
					}
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					DateTime now = DateTime.Now;
					Log.ErrorWrite(now.ToString("HH:mm:ss") + "   ShowDirectoryNotExit:" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Dispatches clicks from the message panel. Missing files or folders lead to a prompt, and
		/// file actions are passed to the owner through ClickSend with memid in the same
		/// "group,member" or ",person" form as the progress updates.
		/// </summary>
		private void ClickVScroll11(object sender, ChatPanelClickEventArgs e)
		{
			if (e.clicktype == ChatPanelClickType.OpenFile)
			{
				// This local named Path hides System.IO.Path for the rest of the method, which is
				// why later branches spell out System.IO.Path.
				string Path = e.Args;
				if (File.Exists(Path))
				{
					// Process.Start on a file path opens it with its associated program.
					Process.Start(Path);
				}
				else
				{
					string tishicontent = "此文件不存在，已经被删除或者移动，是否需要重新下载?";
					ShowDirectoryNotExit(tishicontent, true, e.msgid);
				}
			}
			else if (e.clicktype == ChatPanelClickType.OpenFolder)
			{
				if (Directory.Exists(e.Args))
				{
					Process.Start(e.Args);
				}
				else
				{
					string tishicontent2 = "此目录不存在，可能被删除或移动到其它位置。";
					ShowDirectoryNotExit(tishicontent2, false, "");
				}
			}
			else if (e.clicktype == ChatPanelClickType.DownLoad)
			{
				string FileRecord = "";
				// The file record is read by msgid from the group or person table. The JSON sits
				// between the three-character tag and the closing "]".
				XmlHelper4.GetOneMessage(IsQun ? Func.grouptabelname : Func.persontabelname, Func.database, e.msgid, ref FileRecord);
				string json = FileRecord.Substring(3, FileRecord.Length - 4);
				JObject.Parse(json);
				RecordFileInfo fileinfo = JsonConvert.DeserializeObject<RecordFileInfo>(json);
				if (string.IsNullOrEmpty(fileinfo.SavePath))
				{
					// A record with no save path is saved under Func.FileRecv with its original
					// file name.
					fileinfo.SavePath = System.IO.Path.Combine(Func.FileRecv, fileinfo.FileName);
				}
				fileinfo.Operationfilepath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fileinfo.SavePath), fileinfo.FilePath + ".tmp");
				if (ClickSend != null)
				{
					About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownloadFile, false);
					args.submitcontent = JsonConvert.SerializeObject(fileinfo);
					if (IsQun)
					{
						// Group requests carry "group,member" so the progress reply can be routed
						// back; one-to-one requests use ",person".
						args.memid = robotid + "," + e.memid;
					}
					else
					{
						args.memid = "," + robotid;
					}
					args.IsRobot = false;
					args.IsQun = IsQun;
					args.time = e.msgid;
					args.companyname = "";
					ClickSend(this, args);
				}
				// The progress is reset after the request so the item leaves its failed look at
				// once.
				histortMessage1.UpdateDownLoadPercent(e.msgid, 0.0, "", "", TransferState.已取消);
			}
			else if (e.clicktype == ChatPanelClickType.CancelFileTransfer)
			{
				if (ClickSend != null)
				{
					// Cancelling only asks the owner; no local state changes here.
					About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.CancelFileTransfer, false);
					if (IsQun)
					{
						args.memid = robotid + "," + e.memid;
					}
					else
					{
						args.memid = "," + robotid;
					}
					args.time = e.msgid;
					args.IsQun = IsQun;
					ClickSend(this, args);
				}
			}
			else if (e.clicktype == ChatPanelClickType.ContinueUpload)
			{
				// Only file records ("[文件") can be uploaded again. Other records are ignored.
				string tablename = Func.persontabelname;
				if (IsQun)
				{
					tablename = Func.grouptabelname;
				}
				string filejson = XmlHelper4.GetFailedRecord(tablename, Func.database, e.msgid);
				if (filejson.Contains("[文件"))
				{
					string json = filejson.Substring(3, filejson.Length - 4);
					JObject.Parse(json);
					RecordFileInfo fileinfo = JsonConvert.DeserializeObject<RecordFileInfo>(json);
					// For an upload the local source file is SavePath itself, so no temporary path
					// is built.
					fileinfo.Operationfilepath = fileinfo.SavePath;
					string companyname = "0";
					if (IsQun)
					{
						companyname = "1";
					}
					if (ClickSend != null)
					{
						About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.UploadFile, false);
						args.submitcontent = JsonConvert.SerializeObject(fileinfo);
						if (IsQun)
						{
							args.memid = robotid + "," + e.memid;
						}
						else
						{
							args.memid = "," + robotid;
						}
						args.IsQun = IsQun;
						args.time = e.msgid;
						args.companyname = companyname;
						ClickSend(this, args);
					}
				}
			}
			else if (e.clicktype == ChatPanelClickType.SaveAs)
			{
				// e.cardname supplies the suggested file name.
				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				saveFileDialog1.Title = "请选择要保存的位置";
				saveFileDialog1.Filter = "All|*.";
				saveFileDialog1.FileName = e.cardname;
				saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
				// e.IsFile picks between a file save dialog and a folder picker.
				if (e.IsFile)
				{
					if (saveFileDialog1.ShowDialog() == DialogResult.OK && ClickSend != null)
					{
						string FileRecord = "";
						XmlHelper4.GetOneMessage(IsQun ? Func.grouptabelname : Func.persontabelname, Func.database, e.msgid, ref FileRecord);
						string json = FileRecord.Substring(3, FileRecord.Length - 4);
						JObject.Parse(json);
						RecordFileInfo fileinfo = JsonConvert.DeserializeObject<RecordFileInfo>(json);
						fileinfo.SavePath = saveFileDialog1.FileName;
						fileinfo.Operationfilepath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fileinfo.SavePath), fileinfo.FilePath + ".tmp");
						About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownloadFile, false);
						args.submitcontent = JsonConvert.SerializeObject(fileinfo);
						// This memid is replaced a few lines below by the "group,member" or
						// ",person" form.
						args.memid = robotid;
						args.IsQun = IsQun;
						args.time = e.msgid;
						// Save-as downloads are flagged with IsRobot true, while the plain
						// DownLoad branch sends false.
						args.IsRobot = true;
						if (IsQun)
						{
							args.memid = robotid + "," + e.memid;
						}
						else
						{
							args.memid = "," + robotid;
						}
						args.companyname = "";
						ClickSend(this, args);
					}
				}
				else
				{
					FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
					folderBrowserDialog1.ShowNewFolderButton = true;
					if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
					{
						string FileRecord = "";
						XmlHelper4.GetOneMessage(IsQun ? Func.grouptabelname : Func.persontabelname, Func.database, e.msgid, ref FileRecord);
						string json = FileRecord.Substring(3, FileRecord.Length - 4);
						JObject.Parse(json);
						RecordFileInfo fileinfo = JsonConvert.DeserializeObject<RecordFileInfo>(json);
						fileinfo.SavePath = System.IO.Path.Combine(folderBrowserDialog1.SelectedPath, fileinfo.FileName);
						fileinfo.Operationfilepath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fileinfo.SavePath), fileinfo.FilePath + ".tmp");
						string fullpath = fileinfo.SavePath;
						// When the chosen target already exists as a folder, the user must
						// confirm; anything but OK stops the request.
						if (Directory.Exists(fullpath))
						{
							DirectoryExitTiShiKuang TiShi = new DirectoryExitTiShiKuang(System.IO.Path.GetFileName(fullpath));
							TiShi.StartPosition = FormStartPosition.Manual;
							TiShi.Location = new Point(Owner.Left + (Owner.Width - TiShi.Width) / 2, Owner.Top + (Owner.Height - TiShi.Height) / 2);
							TiShi.Owner = Owner;
							if (TiShi.ShowDialog() != DialogResult.OK)
							{
								return;
							}
						}
						About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownloadFile, false);
						args.IsRobot = true;
						args.submitcontent = JsonConvert.SerializeObject(fileinfo);
						if (IsQun)
						{
							args.memid = robotid + "," + e.memid;
						}
						else
						{
							args.memid = "," + robotid;
						}
						args.IsQun = IsQun;
						args.time = e.msgid;
						string companyname = "0";
						if (IsQun)
						{
							companyname = "1";
						}
						args.companyname = companyname;
						ClickSend(this, args);
						// A tiny non-zero progress marks the item as started before the first real
						// update arrives.
						histortMessage1.UpdateDownLoadPercent(e.msgid, 0.0001, "", "", TransferState.已取消);
					}
				}
			}
			else if (e.clicktype == ChatPanelClickType.PlayVideo)
			{
				string PlayPath = e.Args;
				// Spaces are encoded as "@#@" because the player takes the path as a single
				// unquoted argument. The receiving side is expected to decode it.
				PlayPath = PlayPath.Replace(" ", "@#@");
				// The encoded path goes to the program at Func.VLCMediaPlayerPath as its only
				// argument.
				Process.Start(Func.VLCMediaPlayerPath, PlayPath);
			}
			else if (e.clicktype == ChatPanelClickType.WhetherVideoExit)
			{
				// Empty text hides the hint. Other text is set only when it differs from the
				// current hint.
				if (string.IsNullOrEmpty(e.Args))
				{
					tooltipmain.Hide(histortMessage1);
				}
				else if (tooltipmain.GetToolTip(histortMessage1) != e.Args)
				{
					tooltipmain.SetToolTip(histortMessage1, e.Args);
				}
			}
			// A second if chain starts here. Types handled by the chain above also reach its final
			// else, where they match none of the remaining types.
			if (e.clicktype == ChatPanelClickType.FileCopy)
			{
				if (Directory.Exists(e.Args))
				{
					Clipboard.SetFileDropList(new StringCollection
					{
						e.Args
					});
					return;
				}
				string tishicontent3 = "此目录不存在，可能被删除或移动到其它位置。";
				ShowDirectoryNotExit(tishicontent3, false, "");
				return;
			}
			else
			{
				if (e.clicktype == ChatPanelClickType.PlaySound)
				{
					// e.Args holds the voice file path; a missing file is simply not played.
					string path = e.Args;
					if (File.Exists(path))
					{
						try
						{
							// Play errors are ignored. The read flag is still stored below.
							axWindowsMediaPlayer1.URL = path;
							axWindowsMediaPlayer1.settings.volume = 100;
							axWindowsMediaPlayer1.Ctlcontrols.play();
						}
						catch
						{
						}
					}
					// Only voice notes from the other side carry a read flag. Playing one marks it
					// read in the table for this conversation type.
					if (!e.IsMyself)
					{
						// Person, group and bot conversations each keep the read flag in their own
						// table. Group updates also pass the sender's memid and name.
						if (!IsRobot)
						{
							if (IsQun)
							{
								string RecordPerson = e.memid;
								string name = e.cardname;
								XmlHelper4.ModifyGroupVoiceRead(Func.grouptabelname, robotid, e.msgid, Func.database, e.Args, Convert.ToString(e.ImageIndex), RecordPerson, name);
								return;
							}
							XmlHelper4.ModifyFriendVoiceRead(Func.persontabelname, robotid, e.msgid, Func.database, e.Args, Convert.ToString(e.ImageIndex));
							return;
						}
						else
						{
							XmlHelper4.ModifRobotVoiceRead(Func.robottabelname, companyid, robotid, e.msgid, Func.database);
						}
					}
				}
				else
				{
					if (e.clicktype == ChatPanelClickType.Copy)
					{
						// Copy reuses the menu handler, which works from the panel's SelectText
						// and ignores its arguments.
						复制ToolStripMenuItem_Click(null, null);
						return;
					}
					if (e.clicktype == ChatPanelClickType.QueryAndShowCard)
					{
						if (ClickSend != null)
						{
							// e.Args goes into the event args, with the card name in companyname
							// and the phone in submitcontent.
							About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryPersonInfoAndShowCard, e.Args);
							args.companyname = e.cardname;
							args.submitcontent = e.cardphone;
							args.memid = e.memid;
							ClickSend(this, args);
							return;
						}
					}
					else
					{
						if (e.clicktype == ChatPanelClickType.ClickCompanyHeadImage)
						{
							if (ClickSend != null)
							{
								// Same packing as the person card, with the company query type.
								About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryCompanyInfoAndShowCard, e.Args);
								args.companyname = e.cardname;
								args.submitcontent = e.cardphone;
								args.memid = e.memid;
								ClickSend(this, args);
								return;
							}
						}
						else
						{
							if (e.clicktype == ChatPanelClickType.ViewMap)
							{
								if (ClickSend != null)
								{
									// The map request carries e.memid in notename.
									About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.ViewMap, e.Args);
									args.notename = e.memid;
									ClickSend(this, args);
									return;
								}
							}
							else
							{
								if (e.clicktype == ChatPanelClickType.RawImageShow)
								{
									if (ClickSend != null)
									{
										// The form hides before the viewer opens. Every image in
										// the panel and its path are sent along with the clicked
										// index, path and image.
										base.Hide();
										List<string> pathlist = new List<string>();
										List<Image> listimg = histortMessage1.GetAllImage(ref pathlist);
										About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.RawImageShow, listimg, pathlist, e.ImageIndex, e.ImgPath, e.img);
										ClickSend(this, args);
										return;
									}
								}
								else
								{
									if (e.clicktype == ChatPanelClickType.OpenUrl)
									{
										string CompanyOrRobotLink = "";
										// This may show an install prompt and return an empty
										// path, in which case nothing opens.
										JudgeInstalledBrowerRequired(ref CompanyOrRobotLink);
										if (!string.IsNullOrEmpty(CompanyOrRobotLink))
										{
											string BrowserArgument = ToBrowserArgument(e.Args);
											// A null argument means the link could not be turned
											// into a quoted http or https URL, so nothing is
											// launched.
											if (BrowserArgument != null)
											{
												Process.Start(CompanyOrRobotLink, BrowserArgument);
											}
											return;
										}
									}
									else
									{
										if (e.clicktype == ChatPanelClickType.OpenExamApproveDetail)
										{
											string CompanyOrRobotLink2 = "";
											JudgeInstalledBrowerRequired(ref CompanyOrRobotLink2);
											if (!string.IsNullOrEmpty(CompanyOrRobotLink2))
											{
												if (!string.IsNullOrEmpty(e.Args))
												{
													string[] dd = e.Args.Split(new char[]
													{
													';'
													});
													string OfficeTitle = "[审批3";
													// An unread approval ("[审批0" with flag field "1") is
													// rewritten as type 3 when opened, which marks it as
													// read in the bot table.
													if (!e.Args.Contains(OfficeTitle) && e.Args.Contains("[审批0"))
													{
														string[] officearray = e.Args.Split(new char[]
														{
														';'
														});
														// Example: "[审批0;a;b;c;d;9;1" splits into seven
														// parts and part 6 is "1", so the record is
														// rewritten as "[审批3;a;b;c;d;9;1".
														if (officearray.Length > 6 && officearray[6] == "1")
														{
															for (int i = 1; i < dd.Length; i++)
															{
																OfficeTitle = OfficeTitle + ";" + dd[i];
															}
															XmlHelper4.UpdateRobotOfficeRead(Func.robottabelname, companyid, robotid, e.msgid, Func.database, OfficeTitle);
														}
													}
												}
												if (e.Args.Length > 3)
												{
													string[] dd = e.Args.Split(new char[]
													{
													';'
													});
													string[] CloudOfficeArray = null;
													if (dd.Length > 1)
													{
														// CloudOfficeArray is dd without its first part. For
														// "[审批0;a;b;c;d;9;1" it is a, b, c, d, 9, 1, which
														// gives approval id "9" and status "1".
														CloudOfficeArray = new string[dd.Length - 1];
														for (int j = 1; j < dd.Length; j++)
														{
															CloudOfficeArray[j - 1] = dd[j];
														}
														if (CloudOfficeArray.Length > 5)
														{
															string CloudOfficeStatus = CloudOfficeArray[5];
															string CloudApprolId = CloudOfficeArray[4];
															// The approval id and status are fields 4 and 5 of
															// the text after its first ';'. The rawurl chosen
															// below is the one actually opened; the first URL is
															// only kept in the Task.
															HistoryMessageForm.Task OpenCloudOffice = new HistoryMessageForm.Task("http://ec.approval.example//lg/workflow/application/approvalDetail?id=" + CloudApprolId + "&flowApplicationFormStatus=" + CloudOfficeStatus, "", companyid, CompanyOrRobotLink2, HistoryMessageForm.TaskType.OpenExamApproveDetail);
															// Func.Local picks which server the opened page
															// comes from.
															if (Func.Local)
															{
																OpenCloudOffice.rawurl = "http://203.0.113.10:8080/flow/lg/workflow/application/approvalDetail?id=" + CloudApprolId + "&flowApplicationFormStatus=" + CloudOfficeStatus;
															}
															else
															{
																OpenCloudOffice.rawurl = "http://www.approval.example/flow/lg/workflow/application/approvalDetail?id=" + CloudApprolId + "&flowApplicationFormStatus=" + CloudOfficeStatus;
															}
															// The auth-code request is a blocking HTTP call, so
															// it runs on a thread-pool thread through
															// BeginInvoke. The browser is launched from the
															// callback.
															new HistoryMessageForm.QueryHandler(HistoryMessageForm.Query.QueryResult).BeginInvoke(OpenCloudOffice, new AsyncCallback(CallBackUpdateUI), OpenCloudOffice);
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. It only starts a process and touches no controls. Errors
		/// are swallowed so a failed launch cannot break the pool thread.
		/// </summary>
		private void CallBackUpdateUI(IAsyncResult result)
		{
			try
			{
				QueryHandler handler = (QueryHandler)((AsyncResult)result).AsyncDelegate;
				HistoryMessageForm.Task ts = (HistoryMessageForm.Task)result.AsyncState;
				// urltemp is filled by Query.QueryResult before this callback runs; an empty value
				// opens nothing.
				if (!string.IsNullOrEmpty(ts.urltemp))
				{
					// Spaces are removed from the URL before it is checked and quoted.
					string GoToBroweUrl = ToBrowserArgument(ts.urltemp.Replace(" ", ""));
					if (GoToBroweUrl != null)
					{
						Process.Start(ts.BrowserPath, GoToBroweUrl);
					}
				}
			}
			catch
			{
			}
		}

		private static string ToBrowserArgument(string link)
		{
			if (string.IsNullOrEmpty(link))
			{
				return null;
			}
			string trimmed = link.Trim();
			Uri uri;
			if (!Uri.TryCreate(trimmed, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
			{
				if (!Uri.TryCreate("http://" + trimmed, UriKind.Absolute, out uri))
				{
					return null;
				}
			}
			string absolute = uri.AbsoluteUri;
			if (absolute.IndexOf('"') >= 0 || absolute.Any(char.IsWhiteSpace))
			{
				return null;
			}
			return "\"" + absolute + "\"";
		}

		/// <summary>
		/// Scaling is turned off and sizes are given in pixels with the GB2312 character set (134),
		/// so the layout numbers hold on any DPI setting.
		/// </summary>
		private void SetUIFont()
		{
			AutoScaleMode = AutoScaleMode.None;
			labeltitle.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			labelnoresult.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		}

		/// <summary>
		/// Rebuilds the list from ss, which must be sorted oldest first. A date row is inserted
		/// before the first item and wherever the calendar day changes. An empty list switches to
		/// the no-result view.
		/// </summary>
		private void ConstructRecord(bool BackQuery, List<XmlHelper4.ChatRecord> ss)
		{
			ShowNoraml();
			// Bot conversations have no per-record delete list, so only person and group pages are
			// filtered here.
			if (!IsRobot && ss.Count > 0)
			{
				string owntype = "";
				string sendpersonstr = "";
				string accounterStr = "";
				// Single deleted messages are found by time. The window is widened by 1 ms on each
				// side so records exactly at the page edges are included. Example: edges
				// 10:00:00.000 and 10:05:00.000 give 09:59:59.999 to 10:05:00.001.
				DateTime dt = Convert.ToDateTime(ss[0].MsgID);
				dt = dt.AddMilliseconds(-1.0);
				string mintime = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
				dt = Convert.ToDateTime(ss[ss.Count - 1].MsgID);
				dt = dt.AddMilliseconds(1.0);
				string maxtime = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
				if (IsQun)
				{
					owntype = "1";
					sendpersonstr = robotid;
				}
				else
				{
					owntype = "0";
					accounterStr = robotid;
				}
				// Returns the MsgIDs deleted one by one within that window. Each match is removed
				// from ss, and ids not on the page are ignored.
				List<string> listdelet = XmlHelper4.GetDeleteAllRecord(Func.DeleteOneRecord, Func.database, owntype, sendpersonstr, accounterStr, mintime, maxtime);
				if (listdelet != null && listdelet.Count > 0)
				{
					for (int j = 0; j < listdelet.Count; j++)
					{
						XmlHelper4.ChatRecord ChatRecordResult = ss.Where((XmlHelper4.ChatRecord record) => record.MsgID == listdelet[j]).FirstOrDefault<XmlHelper4.ChatRecord>();
						if (ChatRecordResult != null)
						{
							ss.Remove(ChatRecordResult);
						}
					}
				}
			}
			histortMessage1.Items.Clear();
			string message = "";
			// Deletions can empty the page, which switches to the empty view.
			if (ss.Count == 0)
			{
				ShowNoResult(BackQuery);
				return;
			}
			if (ss != null && ss.Count > 0)
			{
				for (int i = 0; i < ss.Count; i++)
				{
					// Date rows use chattime, while ordering and item ids use MsgID.
					DateTime dttemp = Convert.ToDateTime(ss[i].chattime);
					string datestr = dttemp.ToString("yyyy-MM-dd");
					string timestr = dttemp.ToString("HH:mm:ss");
					ChatHistoryMessageItem.HistoryMessageType type = ChatHistoryMessageItem.HistoryMessageType.Time;
					ChatHistoryMessageItem item = null;
					message = ss[i].chatrecord;
					string robotnickname = "";
					// The first record always gets a date row and resets LastAddTime.
					if (i == 0)
					{
						item = new ChatHistoryMessageItem(datestr, ChatHistoryMessageItem.HistoryMessageType.Time, datestr, datestr);
						histortMessage1.Items.Add(item);
						LastAddTime = dttemp;
					}
					else
					{
						// A new date row is needed when more than a day has passed, or when less
						// than a day has passed but the day of month changed (23:50 followed by
						// 00:10).
						if ((dttemp - LastAddTime).TotalDays > 1.0 || ((dttemp - LastAddTime).TotalDays < 1.0 && dttemp.Day != LastAddTime.Day))
						{
							item = new ChatHistoryMessageItem(datestr, type, datestr, datestr);
							histortMessage1.Items.Add(item);
							LastAddTime = dttemp;
						}
					}
					// Cleared so a date row built above is not treated as this record's item.
					item = null;
					// RecordType1 0 is the other side, 2 is a bot reply with its own nickname, and
					// any other value is the user's own message.
					type = ChatHistoryMessageItem.HistoryMessageType.Own;
					if (ss[i].RecordType1 == 0)
					{
						type = ChatHistoryMessageItem.HistoryMessageType.Others;
					}
					if (ss[i].RecordType1 == 2)
					{
						type = ChatHistoryMessageItem.HistoryMessageType.Others;
						robotnickname = ss[i].Robotname;
						if (string.IsNullOrEmpty(ss[i].Robotname))
						{
							// Fallback nickname when a bot record carries none.
							robotnickname = "知识机器人";
						}
					}
					// Location text is "[地理定位" (5 characters) followed by "image:x:y:label" and
					// "]". The fields are split on ':' and used as image file, coordinates and
					// label.
					if (message.Contains("[地理定位") && message.Contains("]"))
					{
						// Example: "[地理定位a.jpg:1.5:2.5:Park]" gives the fields a.jpg, 1.5, 2.5 and
						// Park.
						string[] locationFields = message.Substring(5, message.IndexOf("]") - 5).Split(new char[]
						{
							':'
						});
						string imagepath = Path.Combine(Func.ChatPersonImagePath, locationFields[0]);
						// Placeholder image used when the map file is missing.
						Image tempimg = Resources.tu_pian_yi_shi_xiao;
						Bitmap bm = new Bitmap(tempimg);
						ChatHistoryMessageItem.ContentType ItemType = ChatHistoryMessageItem.ContentType.地理位置_本地图片存在;
						if (File.Exists(imagepath))
						{
							try
							{
								FileStream open = File.Open(imagepath, FileMode.Open);
								tempimg = Image.FromStream(open);
								open.Close();
								if (tempimg != null)
								{
									// The decoded image is copied into a new Bitmap and the
									// original is disposed, so only the copy stays in memory.
									bm.Dispose();
									bm = new Bitmap(tempimg);
									tempimg.Dispose();
									GC.Collect();
								}
								ItemType = ChatHistoryMessageItem.ContentType.地理位置_本地图片存在;
							}
							catch
							{
								tempimg = Resources.jia_zai_shi_bai;
								bm = new Bitmap(tempimg);
								ItemType = ChatHistoryMessageItem.ContentType.地理位置_加载图片失败;
							}
						}
						else
						{
							tempimg = Resources.tu_pian_yi_shi_xiao;
							bm = new Bitmap(tempimg);
						}
						PointF point = new PointF((float)Convert.ToDouble(locationFields[1]), (float)Convert.ToDouble(locationFields[2]));
						item = new ChatHistoryMessageItem(bm, type, timestr, point, locationFields[3], ItemType, ss[i].MsgID);
						histortMessage1.Items.Add(item);
					}
					else if (message.Contains("[文件"))
					{
						// File records are "[文件" (3 characters), then JSON, then a closing "]".
						// Substring(3, Length - 4) leaves only the JSON.
						string json = message.Substring(3, message.Length - 4);
						JObject.Parse(json);
						RecordFileInfo fileinfo = JsonConvert.DeserializeObject<RecordFileInfo>(json);
						string filename = fileinfo.FileName;
						// State "3" shows the saved file's own name, because the file may have
						// been renamed when it was saved.
						if (fileinfo.State == "3")
						{
							filename = Path.GetFileName(fileinfo.SavePath);
						}
						// The icon is chosen from the file type and image name.
						Image img = Func.GetFileImg(fileinfo.FileType, fileinfo.ImageName);
						ChatHistoryMessageItem.ContentType CurrentContentType = ChatHistoryMessageItem.ContentType.普通文本;
						// Folders, videos and pictures get their own content type; any other file
						// keeps 普通文本.
						if (fileinfo.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
						{
							CurrentContentType = ChatHistoryMessageItem.ContentType.文件夹_打开目录;
						}
						else
						{
							if (fileinfo.FileType == _ChatPanel.ResourceTool.FileType.video.ToString())
							{
								CurrentContentType = ChatHistoryMessageItem.ContentType.视频_本地图片存在;
							}
							else
							{
								if (fileinfo.FileType == _ChatPanel.ResourceTool.FileType.pic.ToString())
								{
									CurrentContentType = ChatHistoryMessageItem.ContentType.图片_本地图片存在;
								}
							}
						}
						item = new ChatHistoryMessageItem(ss[i].sender, type, ss[i].MsgID, CurrentContentType, filename, fileinfo.SavePath, img, fileinfo.FileSize, fileinfo.FilePath);
						if (fileinfo.FileType == _ChatPanel.ResourceTool.FileType.pic.ToString())
						{
							// Picture files also carry the image's full path under
							// ChatPersonImagePath and its bare name.
							item.ImgName = Path.Combine(Func.ChatPersonImagePath, fileinfo.ImageName);
							item.CardName = fileinfo.ImageName;
						}
						if (fileinfo.PcSend == "1")
						{
							item.PcSend = true;
						}
						else
						{
							item.PcSend = false;
						}
						// The same state code means different things for files this PC sent
						// (PcSend "1") and files it received. For example, "-1" is a send failure
						// on one side and a save failure on the other. Unknown codes fall back to
						// the start state.
						TransferState transferstate = TransferState.开始;
						if (fileinfo.PcSend == "1")
						{
							if (fileinfo.State == "-2")
							{
								transferstate = TransferState.PC终端正在发送;
							}
							else if (fileinfo.State == "-1")
							{
								transferstate = TransferState.发送失败;
							}
							else if (fileinfo.State == "0")
							{
								transferstate = TransferState.开始;
							}
							else if (fileinfo.State == "1")
							{
								transferstate = TransferState.发送失败;
							}
							else if (fileinfo.State == "2")
							{
								transferstate = TransferState.发送被拒绝;
							}
							else if (fileinfo.State == "4")
							{
								transferstate = TransferState.发送完成;
							}
							else
							{
								transferstate = TransferState.开始;
							}
						}
						else
						{
							if (fileinfo.State == "-2")
							{
								transferstate = TransferState.PC终端正在发送;
							}
							else if (fileinfo.State == "-1")
							{
								transferstate = TransferState.保存失败;
							}
							else if (fileinfo.State == "0")
							{
								transferstate = TransferState.开始;
							}
							else if (fileinfo.State == "1")
							{
								transferstate = TransferState.保存失败;
							}
							else if (fileinfo.State == "2" || fileinfo.State == "3")
							{
								transferstate = TransferState.接收被拒绝;
							}
							else if (fileinfo.State == "4")
							{
								transferstate = TransferState.下载完成;
							}
							else
							{
								transferstate = TransferState.开始;
							}
						}
						item.FileTransferState = transferstate;
						histortMessage1.Items.Add(item);
					}
					else if (message.Contains("[审批"))
					{
						// Approval text is "[审批" (3 characters) followed by ';'-separated fields.
						// The first field is the type, fields 1 to 4 are the display text, field 5
						// is the form id and field 6 is a flag. Records with fewer than 7 fields
						// are skipped.
						string[] messageList = message.Substring(3, message.Length - 3).Split(new char[]
						{
							';'
						});
						if (messageList.Length > 6)
						{
							string OfficeType = messageList[0];
							string OtherInfo = messageList[1] + ";" + messageList[2] + ";" + messageList[3] + ";" + messageList[4];
							string OfficeId = messageList[5];
							string Flag = messageList[6];
							// Type "1" or "2" gives 审批_1已阅, "3" gives 审批_3未读, and anything else
							// 审批_1未读.
							ChatHistoryMessageItem.ContentType officeItemType = ChatHistoryMessageItem.ContentType.审批_1未读;
							if (OfficeType == "1")
							{
								officeItemType = ChatHistoryMessageItem.ContentType.审批_1已阅;
							}
							else if (OfficeType == "2")
							{
								officeItemType = ChatHistoryMessageItem.ContentType.审批_1已阅;
							}
							else if (OfficeType == "3")
							{
								officeItemType = ChatHistoryMessageItem.ContentType.审批_3未读;
							}
							// Flag "1" means a newer status may exist, so the latest stored record
							// for this form id supplies the type and text instead.
							if (Flag == "1")
							{
								string Result = "";
								// The lookup is by form id. An empty result keeps the fields
								// parsed from this record.
								XmlHelper4.GetRobotRecord(Func.robottabelname, companyid, robotid, Func.database, OfficeId, ref Result);
								if (!string.IsNullOrEmpty(Result))
								{
									messageList = Result.Substring(3, Result.Length - 3).Split(new char[]
									{
										';'
									});
									if (messageList.Length > 6)
									{
										OfficeType = messageList[0];
										OtherInfo = messageList[1] + ";" + messageList[2] + ";" + messageList[3] + ";" + messageList[4];
										officeItemType = OfficeType == "3" ? ChatHistoryMessageItem.ContentType.审批_3未读 : (OfficeType == "1" || OfficeType == "2") ? ChatHistoryMessageItem.ContentType.审批_1已阅 : ChatHistoryMessageItem.ContentType.审批_1未读;
									}
								}
							}
							// The display link is built from the form id and Flag.
							string cloudoffice = "http://ec.approval.example//lg/workflow/application/approvalDetail?id=" + OfficeId + "&flowApplicationFormStatus=" + Flag;
							// The item keeps the raw text in OfficetTitle alongside the parsed
							// display text and form id.
							item = new ChatHistoryMessageItem(type, officeItemType, OtherInfo, cloudoffice, timestr, ss[i].MsgID, OfficeId)
							{
								OfficetTitle = message
							};
							histortMessage1.Items.Add(item);
						}
					}
					else if (message.Contains("[表情包"))
					{
						// "[表情包" has to be tested before the "[图片"/"[表情" branch below, because
						// "[表情" is a prefix of it. The tag is 4 characters, so "[表情包x.gif]" gives
						// x.gif.
						string imagename = message.Substring(4, message.IndexOf("]") - 4);
						string imagePath = Path.Combine(Func.ChatRobotImagePath, imagename);
						// Sticker files are looked up in the person image folder for person and
						// group chats, and in the robot folder for bots.
						if (!IsRobot)
						{
							imagePath = Path.Combine(Func.ChatPersonImagePath, imagename);
						}
						Image imgaddress = Resources.tu_pian_yi_shi_xiao;
						if (File.Exists(imagePath))
						{
							imgaddress = ReadImageFile(imagePath);
							if (imgaddress == null)
							{
								imgaddress = Resources.jia_zai_shi_bai;
							}
						}
						else
						{
							imgaddress = Resources.tu_pian_yi_shi_xiao;
						}
						item = new ChatHistoryMessageItem(imgaddress, type, timestr, imagePath, ss[i].MsgID);
						histortMessage1.Items.Add(item);
					}
					else if ((message.Contains("[图片") || message.Contains("[表情")) && message.Contains("]"))
					{
						// Both tags are 3 characters, so "[图片p.jpg]" gives p.jpg.
						string NewImage = message.Substring(3, message.IndexOf("]") - 3);
						Image img = Resources.tu_pian_yi_shi_xiao;
						string imagefile = "";
						if (message.Contains("[图片"))
						{
							imagefile = Path.Combine(Func.ChatRobotImagePath, NewImage);
							if (!IsRobot)
							{
								imagefile = Path.Combine(Func.ChatPersonImagePath, NewImage);
							}
							if (File.Exists(imagefile))
							{
								img = ReadImageFile(imagefile);
								if (img == null)
								{
									img = Resources.jia_zai_shi_bai;
								}
							}
							else
							{
								// A missing picture clears imagefile, so the item has no original
								// to open.
								imagefile = "";
								img = Resources.tu_pian_yi_shi_xiao;
							}
						}
						else
						{
							// Built-in expressions are looked up by name in embedded resources,
							// not on disk, so imagefile stays empty and there is no original to
							// open.
							string NewImagename = Path.GetFileNameWithoutExtension(NewImage);
							img = solnotra.Properties.Emoji.ResourceManager.GetObject(NewImagename) as Image;
							if (img == null)
							{
								img = Resources.tu_pian_yi_shi_xiao;
							}
						}
						item = new ChatHistoryMessageItem(img, type, timestr, imagefile, ss[i].MsgID);
						histortMessage1.Items.Add(item);
					}
					else if (message.Contains("[公告") && message.Contains("]"))
					{
						// Drops the three-character tag and the closing "]".
						string NewMessage = message.Substring(3, message.Length - 4);
						// The check matches "Emoji" without a bracket, but only "[Emoji" and
						// "[Expression" tags are replaced below.
						if (NewMessage.Contains("Emoji") || NewMessage.Contains("[Expression"))
						{
							List<Image> GroupEmoji = new List<Image>();
							int Emojiindex = 0;
							Assembly assembly = Assembly.GetEntryAssembly();
							// Emoji names are resolved from the solnotra.Properties.Emoji
							// resources of the entry assembly. A name that is not found falls back
							// to bells_01_01.
							ResourceManager rm = new ResourceManager("solnotra.Properties.Emoji", assembly);
							while (NewMessage.Contains("[Emoji"))
							{
								int Emojifirst = NewMessage.IndexOf("[Emoji");
								int Emojiendpos = NewMessage.IndexOf("]", Emojifirst);
								if (Emojiendpos != -1 && Emojiendpos > Emojifirst)
								{
									string OldEmojiStr = NewMessage.Substring(Emojifirst, Emojiendpos - Emojifirst + 1);
									// "[Emoji" is 6 characters; skipping 7 also drops the one
									// separator character that follows it. "[Expression" is 11
									// characters and is followed directly by the name.
									string EmojiName = OldEmojiStr.Substring(7, OldEmojiStr.Length - 1 - 7);
									EmojiName = Path.GetFileNameWithoutExtension(EmojiName);
									Image Emojiimgaddress = (Image)rm.GetObject(EmojiName);
									if (Emojiimgaddress == null)
									{
										Emojiimgaddress = Emoji.bells_01_01;
									}
									GroupEmoji.Add(Emojiimgaddress);
									// Each emoji tag is replaced by "[表情符号n]", where n is the
									// index in ListEmoji. The index must keep counting across both
									// loops so the placeholders and the image list stay aligned.
									NewMessage = NewMessage.Replace(OldEmojiStr, "[表情符号" + Emojiindex.ToString() + "]");
									Emojiindex++;
								}
								else
								{
									break;
								}
							}
							// The second loop reads the IosExpression resources but keeps counting
							// from Emojiindex.
							rm = new ResourceManager("solnotra.Properties.IosExpression", assembly);
							while (NewMessage.Contains("[Expression"))
							{
								int Emojifirst2 = NewMessage.IndexOf("[Expression");
								int Emojiendpos2 = NewMessage.IndexOf("]", Emojifirst2);
								if (Emojiendpos2 != -1 && Emojiendpos2 > Emojifirst2)
								{
									string OldEmojiStr2 = NewMessage.Substring(Emojifirst2, Emojiendpos2 - Emojifirst2 + 1);
									string EmojiName2 = OldEmojiStr2.Substring(11, OldEmojiStr2.Length - 1 - 11);
									EmojiName2 = Path.GetFileNameWithoutExtension(EmojiName2);
									Image Emojiimgaddress2 = (Image)rm.GetObject(EmojiName2);
									if (Emojiimgaddress2 == null)
									{
										Emojiimgaddress2 = Emoji.bells_01_01;
									}
									GroupEmoji.Add(Emojiimgaddress2);
									NewMessage = NewMessage.Replace(OldEmojiStr2, "[表情符号" + Emojiindex.ToString() + "]");
									Emojiindex++;
								}
								else
								{
									break;
								}
							}
							NewMessage += "(公告)";
							// This constructor form is used whenever ListEmoji is set, and
							// ListEmoji holds the images in placeholder order.
							item = new ChatHistoryMessageItem(NewMessage, type, timestr, ss[i].MsgID, true);
							item.ListEmoji = GroupEmoji;
						}
						else
						{
							NewMessage += "(公告)";
							item = new ChatHistoryMessageItem(NewMessage, type, timestr, ss[i].MsgID);
						}
						histortMessage1.Items.Add(item);
					}
					else if (message.Contains("[名片") && message.Contains(","))
					{
						// Card fields are comma-separated. Part 1 names the photo file, parts 1 to
						// 3 are passed to the item, and part 5 "1" marks a company card.
						string[] strNameCardList = message.Split(new char[]
						{
							','
						});
						Image img = Resources.tou_xiang;
						// Cards with fewer than three parts or an empty part 1 produce no item.
						if (strNameCardList.Length > 2 && !string.IsNullOrEmpty(strNameCardList[1]))
						{
							// The photo is looked for as part 1 + ".jpg", first in
							// Func.imagetemppath and then in Func.imgpath. If neither opens, the
							// default head image stays.
							string strNameCardImageName = strNameCardList[1] + ".jpg";
							string strNameCardImage = Path.Combine(Func.imagetemppath, strNameCardImageName);
							string strNameCardImage2 = Path.Combine(Func.imgpath, strNameCardImageName);
							bool HasImageName = false;
							string FullFileName = "";
							if (File.Exists(strNameCardImage))
							{
								HasImageName = true;
								FullFileName = strNameCardImage;
							}
							else if (File.Exists(strNameCardImage2))
							{
								HasImageName = true;
								FullFileName = strNameCardImage2;
							}
							if (HasImageName)
							{
								try
								{
									FileStream stream = File.Open(FullFileName, FileMode.Open);
									img = Image.FromStream(stream);
									stream.Close();
								}
								catch
								{
									img = Resources.tou_xiang;
								}
							}
							bool hascorpname = false;
							// A company card with no photo gets the company icon; hascorpname is
							// passed to the item either way.
							if (strNameCardList != null && strNameCardList.Length > 5 && strNameCardList[5] == "1")
							{
								hascorpname = true;
								if (!HasImageName)
								{
									img = Resources.qi_ye_icon_big;
								}
							}
							item = new ChatHistoryMessageItem(img, type, timestr, strNameCardList[1], strNameCardList[2], strNameCardList[3], ChatHistoryMessageItem.ContentType.名片_不显示企名称, ss[i].MsgID, hascorpname);
							histortMessage1.Items.Add(item);
						}
					}
					else if (message.Contains("[语音消息"))
					{
						// Voice text is "[语音消息" (5 characters), then "file;played;...;seconds",
						// then "]". The character after the first ';' is "0" when the message is
						// unplayed. A duration that does not parse stays 0.
						if (message.Length > 5)
						{
							// Example: "[语音消息v1.amr;0;x;12]" gives the file v1.amr, the played
							// flag "0" (unplayed) and 12 seconds.
							string voiceInfo = message.Substring(5, message.IndexOf("]") - 5);
							string voicefilename = voiceInfo.Substring(0, voiceInfo.IndexOf(";"));
							int firstpos = voiceInfo.IndexOf(";");
							int lastpos = voiceInfo.LastIndexOf(";");
							string hasplay = voiceInfo.Substring(firstpos + 1, 1);
							string RawTime = voiceInfo.Substring(lastpos + 1, voiceInfo.Length - lastpos - 1);
							int voicetime = 0;
							bool hasread = true;
							if (hasplay == "0")
							{
								hasread = false;
							}
							try
							{
								voicetime = Convert.ToInt32(RawTime);
							}
							catch
							{
							}
							// Stored voice names are relative to Func.VoicePath.
							voicefilename = Path.Combine(Func.VoicePath, voicefilename);
							// The user's own voice notes always show as played.
							if (type == ChatHistoryMessageItem.HistoryMessageType.Own)
							{
								item = new ChatHistoryMessageItem(Resources.liao_tian_ji_lu_wo_fang_yu_yin_3, type, timestr, voicetime, voicefilename, true, Resources.wei_du_yu_yin, ss[i].MsgID);
								histortMessage1.Items.Add(item);
							}
							else
							{
								item = new ChatHistoryMessageItem(Resources.dui_fang_yu_yin_3, type, timestr, voicetime, voicefilename, hasread, Resources.wei_du_yu_yin, ss[i].MsgID);
								histortMessage1.Items.Add(item);
							}
						}
					}
					else if (message.Contains("link={") && message.Contains("title"))
					{
						try
						{
							// "link={".Length - 1 is 5, so the cut keeps the opening brace of the
							// JSON.
							message = message.Substring("link={".Length - 1);
							// Escaped quotes are unescaped so the text parses as JSON.
							message = message.Replace("\\\"", "\"");
							ConstructPara.ContentShare contentshare = JsonConvert.DeserializeObject<ConstructPara.ContentShare>(message);
							string title = contentshare.title;
							string content = contentshare.content;
							string imageurl = contentshare.imageUrl;
							string url = contentshare.url;
							Image img = Resources.fen_xiang_lian_jie_tu_pian;
							if (!string.IsNullOrEmpty(imageurl))
							{
								// Shared-link thumbnails come from the person folder, or from the
								// robot folder for bots. A missing or unreadable file keeps the
								// default link image.
								string imagePath = Path.Combine(Func.ChatPersonImagePath, imageurl);
								if (IsRobot)
								{
									imagePath = Path.Combine(Func.ChatRobotImagePath, imageurl);
								}
								if (File.Exists(imagePath))
								{
									try
									{
										FileStream stream = File.Open(imagePath, FileMode.Open);
										img = Image.FromStream(stream);
										stream.Close();
									}
									catch
									{
										img = Resources.fen_xiang_lian_jie_tu_pian;
									}
								}
							}
							// This item is added by the common code after the branches. Any parse
							// error leaves item null, so the record is skipped.
							item = new ChatHistoryMessageItem(img, type, timestr, url, content, title, ss[i].MsgID);
						}
						catch
						{
						}
					}
					else
					{
						// Plain text with emoji tags gets the same placeholder rewriting as
						// notices, without the notice suffix.
						if (message.Contains("[Emoji") || message.Contains("[Expression"))
						{
							List<Image> MyGroupEmoji = new List<Image>();
							int Emojiindex2 = 0;
							Assembly assembly2 = Assembly.GetEntryAssembly();
							ResourceManager rm2 = new ResourceManager("solnotra.Properties.Emoji", assembly2);
							while (message.Contains("[Emoji"))
							{
								int Emojifirst3 = message.IndexOf("[Emoji");
								int Emojiendpos3 = message.IndexOf("]", Emojifirst3);
								if (Emojiendpos3 != -1 && Emojiendpos3 > Emojifirst3)
								{
									string OldEmojiStr3 = message.Substring(Emojifirst3, Emojiendpos3 - Emojifirst3 + 1);
									string EmojiName3 = OldEmojiStr3.Substring(7, OldEmojiStr3.Length - 1 - 7);
									EmojiName3 = Path.GetFileNameWithoutExtension(EmojiName3);
									Image Emojiimgaddress3 = (Image)rm2.GetObject(EmojiName3);
									if (Emojiimgaddress3 == null)
									{
										Emojiimgaddress3 = Emoji.bells_01_01;
									}
									MyGroupEmoji.Add(Emojiimgaddress3);
									message = message.Replace(OldEmojiStr3, "[表情符号" + Emojiindex2.ToString() + "]");
									Emojiindex2++;
								}
								else
								{
									break;
								}
							}
							rm2 = new ResourceManager("solnotra.Properties.IosExpression", assembly2);
							while (message.Contains("[Expression"))
							{
								int Emojifirst4 = message.IndexOf("[Expression");
								int Emojiendpos4 = message.IndexOf("]", Emojifirst4);
								if (Emojiendpos4 != -1 && Emojiendpos4 > Emojifirst4)
								{
									string OldEmojiStr4 = message.Substring(Emojifirst4, Emojiendpos4 - Emojifirst4 + 1);
									string EmojiName4 = OldEmojiStr4.Substring(11, OldEmojiStr4.Length - 1 - 11);
									EmojiName4 = Path.GetFileNameWithoutExtension(EmojiName4);
									Image Emojiimgaddress4 = (Image)rm2.GetObject(EmojiName4);
									if (Emojiimgaddress4 == null)
									{
										Emojiimgaddress4 = Emoji.bells_01_01;
									}
									MyGroupEmoji.Add(Emojiimgaddress4);
									message = message.Replace(OldEmojiStr4, "[表情符号" + Emojiindex2.ToString() + "]");
									Emojiindex2++;
								}
								else
								{
									break;
								}
							}
							item = new ChatHistoryMessageItem(message, type, timestr, ss[i].MsgID, true);
							item.ListEmoji = MyGroupEmoji;
						}
						else
						{
							// Group records with sender "-1" or no sender are system notices and
							// get the notice layout.
							if (IsQun && (ss[i].sender == "-1" || string.IsNullOrEmpty(ss[i].sender)))
							{
								// Notice items show the raw record text with the notice icon.
								item = new ChatHistoryMessageItem(ss[i].chatrecord, Resources.tongzhixiaoxi);
							}
							else
							{
								item = new ChatHistoryMessageItem(message, type, timestr, ss[i].MsgID);
								// An outside link stored with the record is attached to the item.
								if (!string.IsNullOrEmpty(ss[i].OutUrl))
								{
									item.LinkUrl = ss[i].OutUrl;
								}
							}
						}
						// Set for plain text only. It holds the bot nickname for RecordType1 2 and
						// is empty otherwise.
						item.NickName = robotnickname;
					}
					// A branch that built no item leaves nothing to add, for example an approval
					// with too few fields, a short card or a failed link parse.
					if (item == null)
					{
						continue;
					}
					if (IsQun)
					{
						// Group sender names are those filled in by UpdateHistoryMessage or
						// already present on the record.
						item.sendername = ss[i].SenderName;
					}
					else
					{
						if (item.MessageType == ChatHistoryMessageItem.HistoryMessageType.Own)
						{
							// One-to-one items use the signed-in user's name for own messages and
							// robotname for the other side.
							item.sendername = Func.PersonInfo.name;
						}
						else
						{
							item.sendername = robotname;
						}
					}
					histortMessage1.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// The four SuoDing flags: true means the button shows no hover or press image and the No
		/// cursor. Previous, next and last also ignore MouseUp while their flag is true.
		/// </summary>
		private bool FirstSuoDing = false;

		private bool LastSuoDing = false;

		private bool PerviousSuoDing = false;

		private bool NextSuoDing = false;

		private void pictureBoxfirst_MouseEnter(object sender, EventArgs e)
		{
			if (!FirstSuoDing)
			{
				pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_2;
				Cursor = Cursors.Hand;
			}
			else
			{
				Cursor = Cursors.No;
			}
		}

		private void pictureBoxfirst_MouseLeave(object sender, EventArgs e)
		{
			if (!FirstSuoDing)
			{
				pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_1;
				Cursor = Cursors.Arrow;
			}
		}

		private void pictureBoxfirst_MouseDown(object sender, MouseEventArgs e)
		{
			if (!FirstSuoDing)
			{
				pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_3;
			}
		}

		/// <summary>
		/// Jumps to the oldest stored record and reads forward from it. When nothing is stored, the
		/// empty view is shown and all paging is locked.
		/// </summary>
		private void pictureBoxfirst_MouseUp(object sender, MouseEventArgs e)
		{
			// Only first and previous are set to suo_ding here; next and last keep their images
			// until ShowUnlockButton below.
			pictureBoxfirst.Image = Resources.liao_tian_ji_lu_shou_ye_suo_ding;
			pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_suo_ding;
			List<XmlHelper4.ChatRecord> listrobotrecord = new List<XmlHelper4.ChatRecord>();
			// LastMsgid is only the starting value; every branch below replaces it with the oldest
			// stored record time.
			string lastoldtime = LastMsgid;
			if (IsRobot)
			{
				lastoldtime = XmlHelper4.GetRobotFirstRecord(Func.robottabelname, companyid, robotid, Func.database);
			}
			else
			{
				if (IsQun)
				{
					lastoldtime = XmlHelper4.GetGroupFirstRecord(Func.grouptabelname, robotid, Func.database);
				}
				else
				{
					lastoldtime = XmlHelper4.GetPersonFirstRecord(Func.persontabelname, robotid, Func.database);
				}
			}
			// An empty result means the table holds nothing for this conversation.
			if (string.IsNullOrEmpty(lastoldtime))
			{
				ConstructRecord(false, listrobotrecord);
				ShowButtonSuoDing();
			}
			else
			{
				if (IsRobot)
				{
					// The last argument false reads forward from the anchor, the opposite of the
					// true used for backward pages.
					listrobotrecord = XmlHelper4.GetRobotRecord(Func.robottabelname, companyid, robotid, Func.database, lastoldtime, OnceLoadNum, false);
				}
				else
				{
					if (IsQun)
					{
						listrobotrecord = XmlHelper4.GetGroupRecord(Func.grouptabelname, robotid, Func.database, lastoldtime, OnceLoadNum, false, false);
					}
					else
					{
						listrobotrecord = XmlHelper4.GetPersonRecord(Func.persontabelname, robotid, Func.database, lastoldtime, OnceLoadNum, false);
					}
				}
				if (listrobotrecord.Count > 0)
				{
					listrobotrecord = listrobotrecord.OrderBy((XmlHelper4.ChatRecord item) => item.MsgID).ToList<XmlHelper4.ChatRecord>();
					LastMsgid = listrobotrecord[listrobotrecord.Count - 1].MsgID;
					FirstMsgid = listrobotrecord[0].MsgID;
				}
				// FirstLoad true with forward paging locks previous and first, since this is the
				// oldest page.
				FirstLoad = true;
				ConstructRecord(false, listrobotrecord);
				// Here the count has no probe record, so with OnceLoadNum 10 a full page of 10
				// keeps next and last unlocked.
				ShowUnlockButton(false, listrobotrecord.Count, FirstLoad);
			}
		}

		private void pictureBoxprevious_MouseEnter(object sender, EventArgs e)
		{
			if (!PerviousSuoDing)
			{
				Cursor = Cursors.Hand;
				pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_2;
			}
			else
			{
				Cursor = Cursors.No;
			}
		}

		private void pictureBoxprevious_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Arrow;
			if (!PerviousSuoDing)
			{
				pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_1;
			}
		}

		private void pictureBoxprevious_MouseDown(object sender, MouseEventArgs e)
		{
			if (!PerviousSuoDing)
			{
				pictureBoxprevious.Image = Resources.liao_tian_ji_lu_shang_fan_ye_3;
			}
		}

		/// <summary>
		/// 加载上一页数据
		/// </summary>
		private void pictureBoxprevious_MouseUp(object sender, MouseEventArgs e)
		{
			if (!PerviousSuoDing)
			{
				// The buttons lock and the spinner shows before the load, which may end in a
				// server query.
				ShowButtonSuoDing();
				ShowLoading();
				FirstLoad = false;
				// GetLocalHistory anchors at FirstMsgid, so it reads the page just before the one
				// on screen.
				GetLocalHistory(false);
			}
		}

		private void pictureBoxnext_MouseEnter(object sender, EventArgs e)
		{
			if (!NextSuoDing)
			{
				Cursor = Cursors.Hand;
				pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_2;
			}
			else
			{
				Cursor = Cursors.No;
			}
		}

		private void pictureBoxnext_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Arrow;
			if (!NextSuoDing)
			{
				pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_1;
			}
		}

		private void pictureBoxnext_MouseDown(object sender, MouseEventArgs e)
		{
			if (!NextSuoDing)
			{
				pictureBoxnext.Image = Resources.liao_tian_ji_lu_xia_fan_ye_3;
			}
		}

		/// <summary>
		/// Reads forward from LastMsgid with one extra record to tell whether a further page
		/// exists. The surplus is removed from the newest end, so the page directly after the
		/// current one is shown.
		/// </summary>
		private void pictureBoxnext_MouseUp(object sender, MouseEventArgs e)
		{
			if (!NextSuoDing)
			{
				List<XmlHelper4.ChatRecord> listrobotrecord = new List<XmlHelper4.ChatRecord>();
				if (IsRobot)
				{
					listrobotrecord = XmlHelper4.GetRobotRecord(Func.robottabelname, companyid, robotid, Func.database, LastMsgid, OnceLoadNum + 1, false);
				}
				else
				{
					if (IsQun)
					{
						listrobotrecord = XmlHelper4.GetGroupRecord(Func.grouptabelname, robotid, Func.database, LastMsgid, OnceLoadNum + 1, false, false);
					}
					else
					{
						listrobotrecord = XmlHelper4.GetPersonRecord(Func.persontabelname, robotid, Func.database, LastMsgid, OnceLoadNum + 1, false);
					}
				}
				// Count including the probe. With OnceLoadNum 10, a count of 11 unlocks all four
				// buttons, and 10 or fewer locks next and last.
				int recordcout = listrobotrecord.Count;
				ShowUnlockButton(false, recordcout, false);
				if (listrobotrecord.Count > 0)
				{
					listrobotrecord = listrobotrecord.OrderBy((XmlHelper4.ChatRecord item) => item.MsgID).ToList<XmlHelper4.ChatRecord>();
					if (listrobotrecord.Count > OnceLoadNum)
					{
						listrobotrecord.RemoveAt(listrobotrecord.Count - 1);
					}
					if (listrobotrecord.Count > 0)
					{
						FirstMsgid = listrobotrecord[0].MsgID;
						LastMsgid = listrobotrecord[listrobotrecord.Count - 1].MsgID;
					}
				}
				FirstLoad = false;
				// This path reads only the local table; no server query is made for newer pages.
				ConstructRecord(false, listrobotrecord);
			}
		}

		private void pictureBoxlast_MouseEnter(object sender, EventArgs e)
		{
			if (!LastSuoDing)
			{
				Cursor = Cursors.Hand;
				pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_2;
			}
			else
			{
				Cursor = Cursors.No;
			}
		}

		private void pictureBoxlast_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Arrow;
			if (!LastSuoDing)
			{
				pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_1;
			}
		}

		private void pictureBoxlast_MouseDown(object sender, MouseEventArgs e)
		{
			if (!LastSuoDing)
			{
				pictureBoxlast.Image = Resources.liao_tian_ji_lu_mo_ye_3;
			}
		}

		/// <summary>
		/// Passed to ShowUnlockButton as firstorlast. It is true while the newest page loads from
		/// Load or the last button, and on the oldest page reached through the first button.
		/// </summary>
		private bool FirstLoad = true;

		/// <summary>
		/// Setting FirstMsgid to "0" makes GetLocalHistory anchor at now, which is the newest page.
		/// </summary>
		private void pictureBoxlast_MouseUp(object sender, MouseEventArgs e)
		{
			if (!LastSuoDing)
			{
				ShowButtonSuoDing();
				FirstMsgid = "0";
				FirstLoad = true;
				GetLocalHistory(true);
			}
		}

		private void pictureBoxdelete_MouseEnter(object sender, EventArgs e)
		{
			// Hover and press effects on the delete button are off in the empty view.
			if (UIState != UIResultShowState.NoResult)
			{
				Cursor = Cursors.Hand;
				pictureBoxdelete.Image = Resources.shan_chu_liao_tian_ji_lu_2;
			}
		}

		private void pictureBoxdelete_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Arrow;
			if (UIState != UIResultShowState.NoResult)
			{
				pictureBoxdelete.Image = Resources.shan_chu_liao_tian_ji_lu_1;
			}
		}

		private void pictureBoxdelete_MouseDown(object sender, MouseEventArgs e)
		{
			if (UIState != UIResultShowState.NoResult)
			{
				pictureBoxdelete.Image = Resources.shan_chu_liao_tian_ji_lu_3;
			}
		}

		private void pictureBoxdelete_MouseUp(object sender, MouseEventArgs e)
		{
			// Clearing is not done here. The handler shows a confirm box and calls
			// DeleteHistoryRecord if the user agrees. It is blocked while the empty view is shown.
			if (UIState != UIResultShowState.NoResult)
			{
				pictureBoxdelete.Image = Resources.shan_chu_liao_tian_ji_lu_1;
				if (ClickSend != null)
				{
					About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenCommonTiShiKuang, companyid, robotid, IsRobot, "确定清除聊天记录吗?", 0);
					args.IsQun = IsQun;
					ClickSend(this, args);
				}
			}
		}

		private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
		{
			// The close button only notifies the owner and marks ShowState; the form is not hidden
			// here.
			pictureBox1.Image = Resources.guan_bi_4;
			if (ClickSend != null)
			{
				ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.CloseRightSlide));
			}
			ShowState = MainForm.ShowUI.Closing;
		}

		private void pictureBox1_MouseEnter(object sender, EventArgs e)
		{
			pictureBox1.Image = Resources.guan_bi_5;
			Cursor = Cursors.Hand;
		}

		private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			pictureBox1.Image = Resources.guan_bi_6;
		}

		private void pictureBox1_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Arrow;
			pictureBox1.Image = Resources.guan_bi_4;
		}

		/// <summary>
		/// Layout is set before ShowLoading, because the spinner is centred from the current size.
		/// </summary>
		private void HistoryMessage_Load(object sender, EventArgs e)
		{
			axWindowsMediaPlayer1.Visible = false;
			labeltitle.Size = new Size(150, 30);
			labeltitle.Location = new Point(0, 0);
			pictureBox1.Size = new Size(30, 30);
			pictureBox1.Location = new Point(Width - pictureBox1.Width - 6, 0);
			panel1.Size = new Size(Width, 36);
			panel1.Location = new Point(0, Height - panel1.Height);
			ShowButtonSuoDing();
			// Buttons are placed from x 112 with gaps of 14, 34 and 14 px. With 18 px buttons that
			// gives first 112, previous 144, next 196 and last 228. Delete sits 12 px from the
			// right edge, at 328 for a 358 px panel.
			pictureBoxfirst.Location = new Point(112, 9);
			pictureBoxprevious.Location = new Point(pictureBoxfirst.Location.X + pictureBoxfirst.Width + 14, 9);
			pictureBoxnext.Location = new Point(pictureBoxprevious.Location.X + pictureBoxprevious.Width + 34, 9);
			pictureBoxlast.Location = new Point(pictureBoxnext.Location.X + pictureBoxnext.Width + 14, 9);
			pictureBoxdelete.Location = new Point(panel1.Width - pictureBoxdelete.Width - 12, 9);
			ShowLoading();
			// FirstLoad is true, so the first page is treated as the newest one.
			FirstLoad = true;
			GetLocalHistory(true);
		}

		/// <summary>
		/// Only the controls of the current view are repositioned, because the others are removed
		/// from Controls.
		/// </summary>
		private void HistoryMessageForm_Resize(object sender, EventArgs e)
		{
			labeltitle.Size = new Size(150, 30);
			labeltitle.Location = new Point(0, 0);
			pictureBox1.Size = new Size(30, 30);
			pictureBox1.Location = new Point(Width - pictureBox1.Width - 6, 0);
			panel1.Size = new Size(Width, 36);
			panel1.Location = new Point(0, Height - panel1.Height);
			// The sizes match ShowNoraml, ShowLoading, ShowNoResult and ShowFailed, so a resize
			// keeps each view as it was first placed.
			if (UIState == UIResultShowState.Normal)
			{
				histortMessage1.Size = new Size(Width, Height - pictureBox1.Height - panel1.Height);
				histortMessage1.Location = new Point(0, labeltitle.Height);
			}
			else
			{
				if (UIState == UIResultShowState.Loading)
				{
					Loading.Size = new Size(LoadingSize, LoadingSize);
					Loading.Location = new Point((Width - Loading.Width) / 2, labeltitle.Height + (Height - labeltitle.Height - panel1.Height - Loading.Height) / 2);
				}
				else
				{
					if (UIState == UIResultShowState.NoResult)
					{
						int picturelabeldistance = 8;
						int picturelabelheight = pictureBoxnoresult.Height + labelnoresult.Height;
						pictureBoxnoresult.Size = new Size(88, 88);
						pictureBoxnoresult.Location = new Point((Width - pictureBoxnoresult.Width) / 2, (Height - picturelabelheight) / 2);
						labelnoresult.Location = new Point((Width - labelnoresult.Width) / 2, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + picturelabeldistance);
					}
					else
					{
						if (UIState == UIResultShowState.QueryFailed)
						{
							int picturelabeldistance2 = 8;
							int picturelabelheight2 = pictureBoxfailed.Height + labelfailed.Height;
							pictureBoxfailed.Size = new Size(88, 88);
							pictureBoxfailed.Location = new Point((Width - pictureBoxfailed.Width) / 2, (Height - picturelabelheight2) / 2);
							labelfailed.Location = new Point((Width - labelfailed.Width) / 2, pictureBoxfailed.Location.Y + pictureBoxfailed.Height + picturelabeldistance2);
						}
					}
				}
			}
			pictureBoxfirst.Location = new Point(112, 9);
			pictureBoxprevious.Location = new Point(pictureBoxfirst.Location.X + pictureBoxfirst.Width + 14, 9);
			pictureBoxnext.Location = new Point(pictureBoxprevious.Location.X + pictureBoxprevious.Width + 34, 9);
			pictureBoxlast.Location = new Point(pictureBoxnext.Location.X + pictureBoxnext.Width + 14, 9);
			pictureBoxdelete.Location = new Point(panel1.Width - pictureBoxdelete.Width - 12, 9);
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// The timer ticks every second (Interval 1000) but only gives up after 10 seconds.
			// m_QueryFinish is reset when a request goes out and set by SetQueryFinish, so a late
			// reply for this contact stops the failure view from showing.
			if ((DateTime.Now.Subtract(QueryTime).TotalSeconds > 10.0 && !m_QueryFinish))
			{
				// ShowFailed unlocks paging as if more pages existed, and stopping the timer sets
				// that view only once.
				ShowFailed(true);
				timer1.Enabled = false;
			}
		}

		/// <summary>
		/// The menu opens only over a selection. The tag at the start of the selected text decides
		/// which items are shown. The panel is told whether the menu is open so it keeps its
		/// selection.
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			histortMessage1.ShowRightMenu = RightMenuState.设置右键菜单;
			string SelectText = histortMessage1.SelectText;
			if (string.IsNullOrEmpty(SelectText))
			{
				e.Cancel = true;
				histortMessage1.ShowRightMenu = RightMenuState.取消菜单;
				return;
			}
			// The tag at the start of the selection decides the menu. Images get save and copy;
			// images with a download path add open and open folder; files get copy, open and open
			// folder; folders get copy and open folder.
			if (SelectText.Contains("[复制图片]"))
			{
				ToolStripMenuItemSaveImg.Visible = true;
				ToolStripMenuItemCopy.Visible = true;
				ToolStripMenuItemOpen.Visible = false;
				ToolStripMenuItemOpenFolder.Visible = false;
				return;
			}
			if (SelectText.Contains("[复制打开图片]"))
			{
				ToolStripMenuItemSaveImg.Visible = true;
				ToolStripMenuItemCopy.Visible = true;
				ToolStripMenuItemOpen.Visible = true;
				ToolStripMenuItemOpenFolder.Visible = true;
				return;
			}
			if (SelectText.Contains("[打开文件]"))
			{
				ToolStripMenuItemSaveImg.Visible = false;
				ToolStripMenuItemCopy.Visible = true;
				ToolStripMenuItemOpen.Visible = true;
				ToolStripMenuItemOpenFolder.Visible = true;
				return;
			}
			if (SelectText.Contains("[打开目录]"))
			{
				ToolStripMenuItemSaveImg.Visible = false;
				ToolStripMenuItemOpen.Visible = false;
				ToolStripMenuItemOpenFolder.Visible = true;
				ToolStripMenuItemCopy.Visible = true;
				return;
			}
			// Selections without a tag hide every item.
			ToolStripMenuItemCopy.Visible = false;
			ToolStripMenuItemSaveImg.Visible = false;
			ToolStripMenuItemOpen.Visible = false;
			ToolStripMenuItemOpenFolder.Visible = false;
		}

		/// <summary>
		/// Holds the timer and the menu created in InitializeComponent, so Dispose releases them.
		/// </summary>
		IContainer components = null;

		/// <summary>
		/// Disposes the designer container, then lets the base form release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void ToolStripMenuItemSaveImg_Click(object sender, EventArgs e)
		{
			try
			{
				string SelectText = histortMessage1.SelectText;
				// SelectText starts with a tag: "[复制图片]" is 6 characters and "[复制打开图片]" is 8. An
				// optional "|savepath" follows, split off at the last '|'.
				string path = SelectText.Substring(6);
				if (SelectText.Contains("[复制打开图片]"))
				{
					path = SelectText.Substring(8);
				}
				// Example: "[复制打开图片]D:\a.png|D:\b" gives D:\a.png.
				int pos = path.LastIndexOf("|");
				if (pos != -1)
				{
					path = path.Substring(0, pos);
				}
				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				saveFileDialog1.Title = "";
				string InitialPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
				if (string.IsNullOrEmpty(InitialPath))
				{
					InitialPath = "C:\\";
				}
				saveFileDialog1.InitialDirectory = InitialPath;
				// The default name is the current time in yyyyMMddHHmmss form after a fixed
				// prefix.
				saveFileDialog1.FileName = DateTime.Now.ToString("图片yyyyMMddHHmmss");
				if (File.Exists(path))
				{
					string extension = Path.GetExtension(path);
					// Example: a .png source gives the filter "图像文件(*.png)|.png".
					string filter = "图像文件(*" + extension + ")|" + extension;
					saveFileDialog1.Filter = filter;
					if (saveFileDialog1.ShowDialog() == DialogResult.OK)
					{
						// The copy overwrites an existing target, since the save dialog has
						// already asked the user about that.
						File.Copy(path, saveFileDialog1.FileName, true);
					}
				}
				else
				{
					string tishicontent = "此文件不存在，已经被删除或者移动到其它位置。";
					ShowDirectoryNotExit(tishicontent, false, "");
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies a "[复制图片]" selection as bitmap data, falling back to the placeholder image when
		/// the file cannot be read. Any other selection is copied as text.
		/// </summary>
		private void 复制ToolStripMenuItem_Click1(object sender, EventArgs e)
		{
			string selectedText = histortMessage1.SelectText;
			if (selectedText.Contains("[复制图片]"))
			{
				Clipboard.Clear();
				string path = selectedText.Substring(6);
				Image img = ReadImageFile(path, Resources.tu_pian_yi_shi_xiao);
				IDataObject data = new DataObject(DataFormats.Bitmap, img);
				if (InvokeRequired)
				{
					Invoke(new EventHandler(delegate
					{
						Clipboard.Clear();
						Clipboard.SetDataObject(data);
					}));
				}
				else
				{
					Clipboard.Clear();
					Clipboard.SetDataObject(data);
				}
			}
			else
			{
				if (InvokeRequired)
				{
					Invoke(new EventHandler(delegate
					{
						Clipboard.Clear();
						Clipboard.SetDataObject(selectedText);
					}));
				}
				else
				{
					Clipboard.Clear();
					Clipboard.SetDataObject(selectedText);
				}
			}
		}

		/// <summary>
		/// Wraps an HTML fragment in the clipboard HTML format, whose header gives byte offsets.
		/// Every offset is printed as 8 digits, so the header length is fixed at 97 characters.
		/// With the 32-character prefix, StartFragment is 129, and EndFragment adds the fragment's
		/// UTF-8 byte count.
		/// </summary>
		private static string BuildHtmlClipboard(string fragment)
		{
			string header = "Version:0.9\r\nStartHTML:{0:00000000}\r\nEndHTML:{1:00000000}\r\nStartFragment:{2:00000000}\r\nEndFragment:{3:00000000}\r\n";
			string pre = "<html><body><!--StartFragment-->";
			string post = "<!--EndFragment--></body></html>";
			int startHtml = string.Format(header, 0, 0, 0, 0).Length;
			int startFragment = startHtml + Encoding.UTF8.GetByteCount(pre);
			int endFragment = startFragment + Encoding.UTF8.GetByteCount(fragment);
			int endHtml = endFragment + Encoding.UTF8.GetByteCount(post);
			return string.Format(header, startHtml, endHtml, startFragment, endFragment) + pre + fragment + post;
		}

		/// <summary>
		/// Copies the selection according to its tag: an existing image as an HTML img element, an
		/// existing file or folder as a file drop list, and untagged text as text. A missing target
		/// shows a prompt instead.
		/// </summary>
		private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string SelectText = histortMessage1.SelectText;
				string path = "";
				string errortext = "";
				string savepath = "";
				bool OpenDownloadFile = false;
				if (SelectText.Contains("[复制图片]") || SelectText.Contains("[复制打开图片]"))
				{
					path = SelectText.Substring(6);
					if (SelectText.Contains("[复制打开图片]"))
					{
						path = SelectText.Substring(8);
					}
					// Only the open variant keeps the text after the last '|' as savepath, which
					// later decides whether a re-download is offered.
					int pos = path.LastIndexOf("|");
					if (pos != -1)
					{
						if (SelectText.Contains("[复制打开图片]"))
						{
							savepath = path.Substring(pos + 1);
						}
						path = path.Substring(0, pos);
					}
					if (File.Exists(path))
					{
						if (!string.IsNullOrEmpty(path))
						{
							string content = BuildHtmlClipboard(string.Format("<img src=\"file:///{0}\" />", path.Replace("\\", "/")));
							Clipboard.Clear();
							Clipboard.SetText(content, TextDataFormat.Html);
						}
					}
					else
					{
						if (!string.IsNullOrEmpty(savepath))
						{
							errortext = "此文件不存在，已经被删除或者移动，是否需要重新下载?";
							OpenDownloadFile = true;
						}
						else
						{
							errortext = "此文件不存在，已经被删除或者移动到其它位置。";
							OpenDownloadFile = false;
						}
					}
				}
				else
				{
					if (SelectText.Contains("[打开目录]"))
					{
						// "[打开目录]" and "[打开文件]" are both 6 characters, so Substring(6) leaves the
						// path and the optional "|savepath".
						path = SelectText.Substring(6);
						int pos = path.LastIndexOf("|");
						if (pos != -1)
						{
							savepath = path.Substring(pos + 1);
							path = path.Substring(0, pos);
						}
						if (Directory.Exists(path))
						{
							Clipboard.SetFileDropList(new StringCollection
							{
								path
							});
						}
						else
						{
							errortext = "此目录不存在，已经被删除或者移动到其它位置。";
							OpenDownloadFile = false;
						}
					}
					else
					{
						if (SelectText.Contains("[打开文件]"))
						{
							path = SelectText.Substring(6);
							int pos = path.LastIndexOf("|");
							if (pos != -1)
							{
								savepath = path.Substring(pos + 1);
								path = path.Substring(0, pos);
							}
							if (File.Exists(path))
							{
								Clipboard.SetFileDropList(new StringCollection
								{
									path
								});
							}
							else
							{
								errortext = "此文件不存在，已经被删除或者移动，是否需要重新下载?";
								OpenDownloadFile = true;
							}
						}
						else
						{
							// Untagged text is copied as plain text.
							Clipboard.Clear();
							Clipboard.SetDataObject(SelectText);
						}
					}
				}
				if (!string.IsNullOrEmpty(errortext))
				{
					// savepath is passed in as the record id for a possible re-download.
					ShowDirectoryNotExit(errortext, OpenDownloadFile, savepath);
				}
			}
			catch (Exception ee)
			{
				if (Func.LogErrorWrite)
				{
					DateTime now = DateTime.Now;
					Log.ErrorWrite(now.ToString("HH:mm:ss") + "   HistoryMessageFormToolStripMenuItem_Click:" + ee.Message);
				}
			}
		}

		private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			// Tells the panel the menu has closed, pairing with the state set in
			// contextMenuStrip1_Opening.
			histortMessage1.ShowRightMenu = RightMenuState.取消右键菜单;
		}

		/// <summary>
		/// Opens the selected image, file or folder. Video files go to the player at
		/// Func.VLCMediaPlayerPath with spaces encoded as "@#@".
		/// </summary>
		private void ToolStripMenuItemOpen_Click(object sender, EventArgs e)
		{
			try
			{
				string SelectText = histortMessage1.SelectText;
				string path = "";
				string errortext = "";
				bool OpenDownloadFile = false;
				string savepath = "";
				if (SelectText.Contains("[复制图片]") || SelectText.Contains("[复制打开图片]"))
				{
					path = SelectText.Substring(6);
					if (SelectText.Contains("[复制打开图片]"))
					{
						path = SelectText.Substring(8);
					}
					int pos = path.LastIndexOf("|");
					if (pos != -1)
					{
						savepath = path.Substring(pos + 1);
						path = path.Substring(0, pos);
					}
					if (File.Exists(path))
					{
						Process.Start(path);
					}
					else
					{
						errortext = "此文件不存在，已经被删除或者移动,是否需要重新下载?";
						OpenDownloadFile = true;
					}
				}
				else
				{
					if (SelectText.Contains("[打开文件]"))
					{
						path = SelectText.Substring(6);
						int pos = path.LastIndexOf("|");
						if (pos != -1)
						{
							savepath = path.Substring(pos + 1);
							path = path.Substring(0, pos);
						}
						if (File.Exists(path))
						{
							// Func.JudgeFileType decides which files go to the external player.
							if (Func.JudgeFileType(path) == _ChatPanel.ResourceTool.FileType.video)
							{
								try
								{
									path = path.Replace(" ", "@#@");
									Process.Start(Func.VLCMediaPlayerPath, path);
								}
								catch
								{
								}
							}
							else
							{
								Process.Start(path);
							}
						}
						else
						{
							errortext = "此文件不存在，已经被删除或者移动,是否需要重新下载?";
							OpenDownloadFile = true;
						}
					}
					else
					{
						if (SelectText.Contains("[打开目录]"))
						{
							path = SelectText.Substring(6);
							int pos = path.LastIndexOf("|");
							if (pos != -1)
							{
								savepath = path.Substring(pos + 1);
								path = path.Substring(0, pos);
							}
							if (Directory.Exists(path))
							{
								Process.Start(path);
							}
							else
							{
								errortext = "此目录不存在，已经被删除或者移动到其它位置。";
								OpenDownloadFile = false;
							}
						}
					}
				}
				if (!string.IsNullOrEmpty(errortext))
				{
					ShowDirectoryNotExit(errortext, OpenDownloadFile, savepath);
				}
			}
			catch (Exception ee)
			{
				if (Func.LogErrorWrite)
				{
					DateTime now = DateTime.Now;
					Log.ErrorWrite(now.ToString("HH:mm:ss") + "   HistoryMessageFormToolStripMenuItemOpen_Click:" + ee.Message);
				}
			}
		}

		/// <summary>
		/// Opens the folder that holds a selected image or file, or a selected folder itself.
		/// </summary>
		private void ToolStripMenuItemOpenFolder_Click(object sender, EventArgs e)
		{
			try
			{
				string SelectText = histortMessage1.SelectText;
				string path = "";
				string errortext = "";
				if (SelectText.Contains("[复制图片]") || SelectText.Contains("[复制打开图片]"))
				{
					path = SelectText.Substring(6);
					if (SelectText.Contains("[复制打开图片]"))
					{
						path = SelectText.Substring(8);
					}
					int pos = path.LastIndexOf("|");
					if (pos != -1)
					{
						path = path.Substring(0, pos);
					}
					// Path.GetDirectoryName turns the file path into its folder.
					path = Path.GetDirectoryName(path);
					if (Directory.Exists(path))
					{
						Process.Start(path);
					}
					else
					{
						errortext = "此目录不存在，已经被删除或者移动到其它位置。";
					}
				}
				else
				{
					if (SelectText.Contains("[打开文件]"))
					{
						path = SelectText.Substring(6);
						int pos = path.LastIndexOf("|");
						if (pos != -1)
						{
							path = path.Substring(0, pos);
						}
						path = Path.GetDirectoryName(path);
						if (Directory.Exists(path))
						{
							Process.Start(path);
						}
						else
						{
							errortext = "此目录不存在，已经被删除或者移动到其它位置。";
						}
					}
					else
					{
						if (SelectText.Contains("[打开目录]"))
						{
							path = SelectText.Substring(6);
							int pos = path.LastIndexOf("|");
							if (pos != -1)
							{
								path = path.Substring(0, pos);
							}
							if (Directory.Exists(path))
							{
								Process.Start(path);
							}
							else
							{
								errortext = "此目录不存在，已经被删除或者移动到其它位置。";
							}
						}
					}
				}
				if (!string.IsNullOrEmpty(errortext))
				{
					ShowDirectoryNotExit(errortext, false, "");
				}
			}
			catch (Exception ee)
			{
				if (Func.LogErrorWrite)
				{
					DateTime now = DateTime.Now;
					Log.ErrorWrite(now.ToString("HH:mm:ss") + "   HistoryMessageFormToolStripMenuItemOpenFolder_Click:" + ee.Message);
				}
			}
		}

		/// <summary>
		/// Designer layout. Several values set here are replaced later: SetUIFont sets
		/// AutoScaleMode to None and new fonts, the constructor restyles the spinner, and Load and
		/// Resize reposition every control.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			panel1 = new System.Windows.Forms.Panel();
			pictureBoxdelete = new System.Windows.Forms.PictureBox();
			pictureBoxlast = new System.Windows.Forms.PictureBox();
			pictureBoxnext = new System.Windows.Forms.PictureBox();
			pictureBoxprevious = new System.Windows.Forms.PictureBox();
			pictureBoxfirst = new System.Windows.Forms.PictureBox();
			labeltitle = new System.Windows.Forms.Label();
			histortMessage1 = new _ChatPanel.HistortMessage();
			contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
			ToolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
			ToolStripMenuItemSaveImg = new System.Windows.Forms.ToolStripMenuItem();
			pictureBox1 = new System.Windows.Forms.PictureBox();
			pictureBoxnoresult = new System.Windows.Forms.PictureBox();
			labelnoresult = new System.Windows.Forms.Label();
			pictureBoxfailed = new System.Windows.Forms.PictureBox();
			timer1 = new System.Windows.Forms.Timer(components);
			labelfailed = new System.Windows.Forms.Label();
			ToolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
			ToolStripMenuItemOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
			Loading = new solnotra.CustomControl.LoadingCircle();
			panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pictureBoxdelete).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBoxlast).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBoxnext).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBoxprevious).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBoxfirst).BeginInit();
			contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBoxnoresult).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBoxfailed).BeginInit();
			SuspendLayout();
			panel1.Controls.Add(pictureBoxdelete);
			panel1.Controls.Add(pictureBoxlast);
			panel1.Controls.Add(pictureBoxnext);
			panel1.Controls.Add(pictureBoxprevious);
			panel1.Controls.Add(pictureBoxfirst);
			panel1.Location = new System.Drawing.Point(0, 475);
			panel1.Margin = new System.Windows.Forms.Padding(0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(353, 38);
			panel1.TabIndex = 3;
			pictureBoxdelete.Image = global::solnotra.Properties.Resources.shan_chu_liao_tian_ji_lu_1;
			pictureBoxdelete.Location = new System.Drawing.Point(322, 3);
			pictureBoxdelete.Margin = new System.Windows.Forms.Padding(0);
			pictureBoxdelete.Name = "pictureBoxdelete";
			pictureBoxdelete.Size = new System.Drawing.Size(18, 18);
			pictureBoxdelete.TabIndex = 0;
			pictureBoxdelete.TabStop = false;
			pictureBoxdelete.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBoxdelete_MouseDown);
			pictureBoxdelete.MouseEnter += new System.EventHandler(pictureBoxdelete_MouseEnter);
			pictureBoxdelete.MouseLeave += new System.EventHandler(pictureBoxdelete_MouseLeave);
			pictureBoxdelete.MouseUp += new System.Windows.Forms.MouseEventHandler(pictureBoxdelete_MouseUp);
			pictureBoxlast.Image = global::solnotra.Properties.Resources.liao_tian_ji_lu_mo_ye_1;
			pictureBoxlast.Location = new System.Drawing.Point(270, 3);
			pictureBoxlast.Margin = new System.Windows.Forms.Padding(0);
			pictureBoxlast.Name = "pictureBoxlast";
			pictureBoxlast.Size = new System.Drawing.Size(18, 18);
			pictureBoxlast.TabIndex = 0;
			pictureBoxlast.TabStop = false;
			pictureBoxlast.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBoxlast_MouseDown);
			pictureBoxlast.MouseEnter += new System.EventHandler(pictureBoxlast_MouseEnter);
			pictureBoxlast.MouseLeave += new System.EventHandler(pictureBoxlast_MouseLeave);
			pictureBoxlast.MouseUp += new System.Windows.Forms.MouseEventHandler(pictureBoxlast_MouseUp);
			pictureBoxnext.Image = global::solnotra.Properties.Resources.liao_tian_ji_lu_xia_fan_ye_1;
			pictureBoxnext.Location = new System.Drawing.Point(183, 5);
			pictureBoxnext.Margin = new System.Windows.Forms.Padding(0);
			pictureBoxnext.Name = "pictureBoxnext";
			pictureBoxnext.Size = new System.Drawing.Size(18, 18);
			pictureBoxnext.TabIndex = 0;
			pictureBoxnext.TabStop = false;
			pictureBoxnext.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBoxnext_MouseDown);
			pictureBoxnext.MouseEnter += new System.EventHandler(pictureBoxnext_MouseEnter);
			pictureBoxnext.MouseLeave += new System.EventHandler(pictureBoxnext_MouseLeave);
			pictureBoxnext.MouseUp += new System.Windows.Forms.MouseEventHandler(pictureBoxnext_MouseUp);
			pictureBoxprevious.Image = global::solnotra.Properties.Resources.liao_tian_ji_lu_shang_fan_ye_1;
			pictureBoxprevious.Location = new System.Drawing.Point(110, 3);
			pictureBoxprevious.Margin = new System.Windows.Forms.Padding(0);
			pictureBoxprevious.Name = "pictureBoxprevious";
			pictureBoxprevious.Size = new System.Drawing.Size(18, 18);
			pictureBoxprevious.TabIndex = 0;
			pictureBoxprevious.TabStop = false;
			pictureBoxprevious.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBoxprevious_MouseDown);
			pictureBoxprevious.MouseEnter += new System.EventHandler(pictureBoxprevious_MouseEnter);
			pictureBoxprevious.MouseLeave += new System.EventHandler(pictureBoxprevious_MouseLeave);
			pictureBoxprevious.MouseUp += new System.Windows.Forms.MouseEventHandler(pictureBoxprevious_MouseUp);
			pictureBoxfirst.Image = global::solnotra.Properties.Resources.liao_tian_ji_lu_shou_ye_1;
			pictureBoxfirst.Location = new System.Drawing.Point(35, 3);
			pictureBoxfirst.Margin = new System.Windows.Forms.Padding(0);
			pictureBoxfirst.Name = "pictureBoxfirst";
			pictureBoxfirst.Size = new System.Drawing.Size(18, 18);
			pictureBoxfirst.TabIndex = 0;
			pictureBoxfirst.TabStop = false;
			pictureBoxfirst.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBoxfirst_MouseDown);
			pictureBoxfirst.MouseEnter += new System.EventHandler(pictureBoxfirst_MouseEnter);
			pictureBoxfirst.MouseLeave += new System.EventHandler(pictureBoxfirst_MouseLeave);
			pictureBoxfirst.MouseUp += new System.Windows.Forms.MouseEventHandler(pictureBoxfirst_MouseUp);
			labeltitle.Font = new System.Drawing.Font("微软雅黑", 10f);
			labeltitle.Location = new System.Drawing.Point(0, 0);
			labeltitle.Margin = new System.Windows.Forms.Padding(0);
			labeltitle.Name = "labeltitle";
			labeltitle.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
			labeltitle.Size = new System.Drawing.Size(150, 30);
			labeltitle.TabIndex = 0;
			labeltitle.Text = "历史记录";
			labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			histortMessage1.BackColor = System.Drawing.Color.White;
			histortMessage1.ContextMenuStrip = contextMenuStrip1;
			histortMessage1.ForeColor = System.Drawing.Color.DarkOrange;
			histortMessage1.LinkImage = null;
			histortMessage1.Location = new System.Drawing.Point(35, 50);
			histortMessage1.Myname = "*1";
			histortMessage1.Name = "histortMessage1";
			histortMessage1.Size = new System.Drawing.Size(263, 271);
			histortMessage1.TabIndex = 4;
			histortMessage1.Text = "histortMessage1";
			histortMessage1.YourName = "Nova";
			contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[]{ToolStripMenuItemCopy, ToolStripMenuItemSaveImg, ToolStripMenuItemOpen, ToolStripMenuItemOpenFolder});
			contextMenuStrip1.Name = "contextMenuStrip1";
			contextMenuStrip1.Size = new System.Drawing.Size(153, 114);
			contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(contextMenuStrip1_Closed);
			contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(contextMenuStrip1_Opening);
			ToolStripMenuItemCopy.Name = "ToolStripMenuItemCopy";
			ToolStripMenuItemCopy.Size = new System.Drawing.Size(152, 22);
			ToolStripMenuItemCopy.Text = "复制";
			ToolStripMenuItemCopy.Click += new System.EventHandler(复制ToolStripMenuItem_Click);
			ToolStripMenuItemSaveImg.Name = "ToolStripMenuItemSaveImg";
			ToolStripMenuItemSaveImg.Size = new System.Drawing.Size(152, 22);
			ToolStripMenuItemSaveImg.Text = "图片另存为...";
			ToolStripMenuItemSaveImg.Click += new System.EventHandler(ToolStripMenuItemSaveImg_Click);
			pictureBox1.Image = global::solnotra.Properties.Resources.guan_bi_4;
			pictureBox1.Location = new System.Drawing.Point(310, 0);
			pictureBox1.Margin = new System.Windows.Forms.Padding(0);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(30, 30);
			pictureBox1.TabIndex = 1;
			pictureBox1.TabStop = false;
			pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBox1_MouseDown);
			pictureBox1.MouseEnter += new System.EventHandler(pictureBox1_MouseEnter);
			pictureBox1.MouseLeave += new System.EventHandler(pictureBox1_MouseLeave);
			pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(pictureBox1_MouseUp);
			pictureBoxnoresult.Image = global::solnotra.Properties.Resources.zan_wu_jie_guo_wu_zi;
			pictureBoxnoresult.Location = new System.Drawing.Point(166, 347);
			pictureBoxnoresult.Margin = new System.Windows.Forms.Padding(0);
			pictureBoxnoresult.Name = "pictureBoxnoresult";
			pictureBoxnoresult.Size = new System.Drawing.Size(88, 88);
			pictureBoxnoresult.TabIndex = 5;
			pictureBoxnoresult.TabStop = false;
			labelnoresult.AutoSize = true;
			labelnoresult.Font = new System.Drawing.Font("微软雅黑", 10f);
			labelnoresult.Location = new System.Drawing.Point(138, 435);
			labelnoresult.Margin = new System.Windows.Forms.Padding(0);
			labelnoresult.Name = "labelnoresult";
			labelnoresult.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
			labelnoresult.Size = new System.Drawing.Size(102, 20);
			labelnoresult.TabIndex = 0;
			labelnoresult.Text = "暂无聊天记录";
			labelnoresult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			pictureBoxfailed.Image = global::solnotra.Properties.Resources.zan_wu_jie_guo_wu_zi;
			pictureBoxfailed.Location = new System.Drawing.Point(9, 298);
			pictureBoxfailed.Margin = new System.Windows.Forms.Padding(0);
			pictureBoxfailed.Name = "pictureBoxfailed";
			pictureBoxfailed.Size = new System.Drawing.Size(88, 88);
			pictureBoxfailed.TabIndex = 5;
			pictureBoxfailed.TabStop = false;
			timer1.Interval = 1000;
			timer1.Tick += new System.EventHandler(timer1_Tick);
			labelfailed.AutoSize = true;
			labelfailed.Font = new System.Drawing.Font("微软雅黑", 10f);
			labelfailed.Location = new System.Drawing.Point(-5, 392);
			labelfailed.Margin = new System.Windows.Forms.Padding(0);
			labelfailed.Name = "labelfailed";
			labelfailed.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
			labelfailed.Size = new System.Drawing.Size(130, 20);
			labelfailed.TabIndex = 0;
			labelfailed.Text = "查询历史记录失败";
			labelfailed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			ToolStripMenuItemOpen.Name = "ToolStripMenuItemOpen";
			ToolStripMenuItemOpen.Size = new System.Drawing.Size(152, 22);
			ToolStripMenuItemOpen.Text = "打开";
			ToolStripMenuItemOpen.Click += new System.EventHandler(ToolStripMenuItemOpen_Click);
			ToolStripMenuItemOpenFolder.Name = "ToolStripMenuItemOpenFolder";
			ToolStripMenuItemOpenFolder.Size = new System.Drawing.Size(152, 22);
			ToolStripMenuItemOpenFolder.Text = "打开文件夹";
			ToolStripMenuItemOpenFolder.Click += new System.EventHandler(ToolStripMenuItemOpenFolder_Click);
			Loading.Active = false;
			Loading.Color = System.Drawing.Color.DarkGray;
			Loading.InnerCircleRadius = 5;
			Loading.Location = new System.Drawing.Point(50, 432);
			Loading.Name = "Loading";
			Loading.NumberSpoke = 12;
			Loading.OuterCircleRadius = 11;
			Loading.RotationSpeed = 100;
			Loading.Size = new System.Drawing.Size(75, 23);
			Loading.SpokeThickness = 2;
			Loading.StylePreset = solnotra.CustomControl.LoadingCircle.StylePresets.MacOSX;
			Loading.TabIndex = 6;
			Loading.Text = "loadingCircle1";
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			ClientSize = new System.Drawing.Size(358, 542);
			Controls.Add(Loading);
			Controls.Add(pictureBoxfailed);
			Controls.Add(pictureBoxnoresult);
			Controls.Add(histortMessage1);
			Controls.Add(panel1);
			Controls.Add(pictureBox1);
			Controls.Add(labelfailed);
			Controls.Add(labelnoresult);
			Controls.Add(labeltitle);
			Name = "HistoryMessageForm";
			Text = "HistoryMessage";
			Load += new System.EventHandler(HistoryMessage_Load);
			Resize += new System.EventHandler(HistoryMessageForm_Resize);
			panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)pictureBoxdelete).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBoxlast).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBoxnext).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBoxprevious).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBoxfirst).EndInit();
			contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBoxnoresult).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBoxfailed).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		private System.Windows.Forms.Label labeltitle;

		private System.Windows.Forms.PictureBox pictureBox1;

		private System.Windows.Forms.Panel panel1;

		private System.Windows.Forms.PictureBox pictureBoxlast;

		private System.Windows.Forms.PictureBox pictureBoxnext;

		private System.Windows.Forms.PictureBox pictureBoxprevious;

		private System.Windows.Forms.PictureBox pictureBoxfirst;

		private System.Windows.Forms.PictureBox pictureBoxdelete;

		private System.Windows.Forms.PictureBox pictureBoxnoresult;

		private System.Windows.Forms.Label labelnoresult;

		private LoadingCircle Loading;

		private System.Windows.Forms.PictureBox pictureBoxfailed;

		private System.Windows.Forms.Timer timer1;

		private System.Windows.Forms.Label labelfailed;

		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;

		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCopy;

		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSaveImg;

		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOpen;

		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOpenFolder;

		private HistortMessage histortMessage1;

		/// <summary>
		/// Only OpenExamApproveDetail triggers the auth-code request in Query.QueryResult; any
		/// other type opens rawurl unchanged.
		/// </summary>
		public enum TaskType
		{
			OpenExamApproveDetail,
			OpenChrome
		}

		/// <summary>
		/// Holds the worker run through QueryHandler.BeginInvoke.
		/// </summary>
		private class Query
		{
			/// <summary>
			/// Adds an auth code to the approval URL when the service returns one. On any failure
			/// urltemp falls back to rawurl, so the page still opens, just without the code.
			/// </summary>
			public static void QueryResult(HistoryMessageForm.Task task)
			{
				string UrlPath = task.rawurl;
				try
				{
					if (task.tasktype == HistoryMessageForm.TaskType.OpenExamApproveDetail)
					{
						// The request body carries memId as an integer, ppId as the company id and
						// the session token, posted as JSON.
						string path = Func.Search + "/webPP/api/getAuthCode";
						Dictionary<object, object> dict = new Dictionary<object, object>();
						dict.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
						dict.Add("ppId", task.companyid);
						dict.Add("token", Func.PersonInfo.token);
						string data = JsonConvert.SerializeObject(dict);
						string result = http.HttpPost(path, data);
						if (!string.IsNullOrEmpty(result) && result.Contains("authCode"))
						{
							// The reply nests the code: "params" is read as a JSON string and
							// parsed again for authCode.
							result = JObject.Parse(result)["params"].ToString();
							string authcode = JObject.Parse(result)["authCode"].ToString();
							UrlPath = task.rawurl + "&authcode=" + authcode;
						}
					}
				}
				catch
				{
				}
				// urltemp is always set, so CallBackUpdateUI has a URL to open whatever the
				// outcome.
				task.urltemp = UrlPath;
			}
		}

		/// <summary>
		/// Carries the URLs, company id and browser path across the thread-pool call. QueryResult
		/// writes urltemp and CallBackUpdateUI reads it.
		/// </summary>
		public class Task
		{
			public HistoryMessageForm.TaskType tasktype;

			public string rawurl = "";

			public string urltemp = "";

			public string companyid = "";

			public string BrowserPath = "";

			public Task(string rawurl1, string urltemp1, string companyid1, string BrowserPath1, HistoryMessageForm.TaskType tasktype1)
			{
				rawurl = rawurl1;
				urltemp = urltemp1;
				companyid = companyid1;
				BrowserPath = BrowserPath1;
				tasktype = tasktype1;
			}
		}

		/// <summary>
		/// BeginInvoke on this delegate runs QueryResult on a thread-pool thread and calls
		/// CallBackUpdateUI when it ends.
		/// </summary>
		private delegate void QueryHandler(HistoryMessageForm.Task task);
	}
}

using solnotra.Properties;
using solnotra.Tool;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using solnotra.RightPanel;

namespace solnotra
{
	public partial class MainForm : CCWin.SkinMain
	{
		/// <summary>
		/// Dispatches one incoming group event by Standby1Type: "quit", "dismiss"/"groupDelete",
		/// "notify", "admin", "rcved", and empty or "101" for ordinary messages. Any other type is
		/// ignored. Any exception is swallowed and logged only when LogErrorWrite is set, so a
		/// failure midway leaves the in-memory lists and the local store partly updated.
		/// </summary>
		private void HandleGroupMessage(solnotra.Func.SendNewMessage message)
		{
			try
			{
				if (message.Standby1Type == "quit")
				{
					// A quit event may arrive without commonlyid. The left notice UI needs it, so
					// the group id is copied in before the notice is drawn.
					if (string.IsNullOrEmpty(message.commonlyid))
					{
						message.commonlyid = message.recver;
					}
					HandleMessageLeftNoticeUI(message, null, "", "", false, false);
					string groupId = message.recver;
					solnotra.Func.GroupInfo groupInfo = MyGroupInfo.Where((solnotra.Func.GroupInfo item) => item.groupId == groupId).FirstOrDefault();
					if (groupInfo != null)
					{
						MyGroupInfo.Remove(groupInfo);
					}
					XmlHelper.CommonlyFriend commonlyFriend = CommonlyFriend.Where((XmlHelper.CommonlyFriend item1) => item1.id == groupId).FirstOrDefault();
					if (commonlyFriend != null)
					{
						CommonlyFriend.Remove(commonlyFriend);
					}
					UpdateWeiDuFriendList(groupId, true);
					UpdateLeftButton(SelectedIndex);
					// The session list is rebuilt only when the messages tab is showing, and the
					// right panel falls back to the company logo since the removed group may have
					// been open.
					if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
					{
						InitCommonlyFriend(CommonlyFriend);
						Control logoPanel = RightPanelForm[PanelName.CompanyLogo];
						UpdateRightPanel(false, logoPanel);
					}
					if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
					{
						string selectedItem = chatListBox1.GetSelectedItem();
						// "1" is the contacts list item whose right panel shows My Groups. That
						// view is refreshed only when it is the one on screen.
						if (selectedItem != null && selectedItem == "1")
						{
							UpdateUIRightTongXunLu(PanelName.MyGroup);
						}
					}
					solnotra.Tool.XmlHelper4.ExitGroup(Func.GroupAndPersonInfoTabelName, Func.database, groupId);
					solnotra.Tool.XmlHelper4.DeleteRecordToGroup(Func.grouptabelname, groupId, Func.database);
					// The quit path stamps the session and break records with the local clock,
					// because the dismiss path's message.msgId is not used here. Both records get
					// the same stamp.
					string msgId = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
					solnotra.Tool.XmlHelper4.UpdateDeleteHuiHua(Func.Deletetabelname, Func.database, groupId, false, true, msgId);
					if (leftnotice != null && !leftnotice.IsDisposed)
					{
						leftnotice.DeleteGroupItem(groupId);
					}
					solnotra.Tool.XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, groupId, "1", msgId, true);
				}
				else if (message.Standby1Type == "dismiss" || message.Standby1Type == "groupDelete")
				{
					HandleMessageLeftNoticeUI(message, null, "", "", false, false);
					string groupId2 = message.recver;
					solnotra.Func.GroupInfo groupInfo2 = MyGroupInfo.Where((solnotra.Func.GroupInfo item) => item.groupId == groupId2).FirstOrDefault();
					if (groupInfo2 != null)
					{
						MyGroupInfo.Remove(groupInfo2);
					}
					XmlHelper.CommonlyFriend commonlyFriend2 = CommonlyFriend.Where((XmlHelper.CommonlyFriend item1) => item1.id == groupId2).FirstOrDefault();
					if (commonlyFriend2 != null)
					{
						CommonlyFriend.Remove(commonlyFriend2);
					}
					UpdateWeiDuFriendList(groupId2, true);
					UpdateLeftButton(SelectedIndex);
					if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
					{
						InitCommonlyFriend(CommonlyFriend);
						Control logoPanel = RightPanelForm[PanelName.CompanyLogo];
						UpdateRightPanel(false, logoPanel);
					}
					if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
					{
						string selectedItem2 = chatListBox1.GetSelectedItem();
						if (selectedItem2 != null && selectedItem2 == "1")
						{
							UpdateUIRightTongXunLu(PanelName.MyGroup);
						}
					}
					// Unlike quit, this path writes the break record before deleting the group's
					// records, and it stamps both rows with the event's msgId instead of the local
					// time.
					solnotra.Tool.XmlHelper4.ExitGroup(Func.GroupAndPersonInfoTabelName, Func.database, groupId2);
					solnotra.Tool.XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, groupId2, "1", message.msgId, true);
					solnotra.Tool.XmlHelper4.DeleteRecordToGroup(Func.grouptabelname, groupId2, Func.database);
					solnotra.Tool.XmlHelper4.UpdateDeleteHuiHua(Func.Deletetabelname, Func.database, groupId2, false, true, message.msgId);
					if (leftnotice != null && !leftnotice.IsDisposed)
					{
						leftnotice.DeleteGroupItem(groupId2);
					}
				}
				else if (message.Standby1Type == "notify")
				{
					// The display text is taken from content before the notice is drawn. A notify
					// event's group is addressed by recver, while the lookup below uses groupId.
					message.contmsg = message.content;
					message.commonlyid = message.recver;
					HandleMessageLeftNoticeUI(message, null, "", "", false, false);
					HandelGroupNotice(message, "");
					solnotra.Func.GroupInfo groupInfo3 = MyGroupInfo.Where((solnotra.Func.GroupInfo item) => item.groupId == message.groupId).FirstOrDefault();
					// The group is created locally only when it is not yet known, e.g. on a first
					// notice after being invited. Later notices for a known group do not insert
					// another notice row.
					if (groupInfo3 == null)
					{
						solnotra.Func.GroupInfo newGroup = new solnotra.Func.GroupInfo(message.groupId, message.groupName);
						MyGroupInfo.Add(newGroup);
						// msgId carries a timestamp. Convert.ToDateTime throws on a non-date
						// value, and the catch then drops the whole event. Example: "2024-01-05
						// 09:30:12.345" becomes "2024-01-05 09:30:12".
						string chattoptime = Convert.ToDateTime(message.msgId).ToString("yyyy-MM-dd HH:mm:ss");
						UpdateGroupNewMessageNoticeUI(message);
						solnotra.Tool.XmlHelper4.InsertGroupNotice(Func.GroupAndPersonInfoTabelName, Func.database, message.commonlyid, message.groupName, message.content, chattoptime, message.ndisturb);
						// Notice texts containing "删除" (removed) or "邀请" (invited) change
						// membership. The My Groups view is refreshed only then.
						if ((message.content.Contains("删除") || message.content.Contains("邀请")) && SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
						{
							string selectedItem3 = chatListBox1.GetSelectedItem();
							if (selectedItem3 != null && selectedItem3 == "1")
							{
								UpdateUIRightTongXunLu(PanelName.MyGroup);
							}
						}
					}
				}
				else if (message.Standby1Type == "admin")
				{
					message.commonlyid = message.recver;
					// The admin's name is prefixed to the notice text. Running this twice on the
					// same object would prefix it twice.
					message.content = message.name + message.content;
					HandleMessageLeftNoticeUI(message, null, "", "", false, false);
					HandelGroupNotice(message, "");
				}
				else if (message.Standby1Type == "rcved")
				{
					if (string.IsNullOrEmpty(message.standby1))
					{
						return;
					}
					// The read receipt carries the group id as JSON in standby1, e.g. {"id":"g1"}.
					// A missing "id" key makes ToString throw a NullReferenceException, which the
					// catch swallows.
					string readGroupId = JObject.Parse(message.standby1)["id"].ToString();
					if (FriendWeiDuList.ContainsKey(readGroupId))
					{
						chatListBox1.UpdateFriendWeiDuInfo(readGroupId);
					}
					message.groupId = readGroupId;
					UpdateWeiDuFriendList(readGroupId, true);
					UpdateLeftButton(SelectedIndex);
					// The taskbar flash stops only while the window is hidden or minimised and the
					// tray popup reports it changed that conversation's item.
					if ((base.WindowState == FormWindowState.Minimized || !base.Visible) && form.UpdateItemView(message.groupId, ""))
					{
						StopFlash();
					}
				}
				else if (string.IsNullOrEmpty(message.Standby1Type) || message.Standby1Type == "101")
				{
					string chattoptime2 = Convert.ToDateTime(message.msgId).ToString("yyyy-MM-dd HH:mm:ss");
					HandelGroupMessageType(message, chattoptime2);
				}
			}
			catch (Exception ex)
			{
				if (solnotra.Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   HandleGroupMessage:" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Handles one private message. commonlyid is the other party in both directions: recver
		/// for our own messages, sender for others. commonlyname prefers the sender's note over
		/// their name.
		/// </summary>
		private void HandelPersonMessageType(solnotra.Func.SendNewMessage message, string chattoptime)
		{
			try
			{
				bool isOwnMessage = false;
				bool hasName = false;
				message.commonlyname = "";
				if (message.sender == solnotra.Func.PersonInfo.memId)
				{
					message.commonlyid = message.recver;
					isOwnMessage = true;
				}
				else
				{
					hasName = true;
					message.commonlyid = message.sender;
					message.commonlyname = message.name;
					if (!string.IsNullOrEmpty(message.note))
					{
						message.commonlyname = message.note;
					}
				}
				if (isOwnMessage)
				{
					// For our own messages the display name comes from the session list first,
					// then from the friend list (note before nickname). If neither has it, hasName
					// stays false and a profile lookup is queued below.
					XmlHelper.CommonlyFriend commonlyFriend = this.CommonlyFriend.Where((XmlHelper.CommonlyFriend item) => (item.id == message.commonlyid)).FirstOrDefault();
					if (commonlyFriend != null)
					{
						if (!string.IsNullOrEmpty(commonlyFriend.name))
						{
							message.commonlyname = commonlyFriend.name;
							hasName = true;
						}
						else
						{
							hasName = false;
						}
					}
					if (!hasName)
					{
						solnotra.Func.MyFriendInfo myFriendInfo = this.MyFriend.Where((solnotra.Func.MyFriendInfo item) => (item.memId == message.commonlyid)).FirstOrDefault();
						if (myFriendInfo != null)
						{
							if (!string.IsNullOrEmpty(myFriendInfo.note))
							{
								message.commonlyname = myFriendInfo.note;
							}
							else
							{
								message.commonlyname = myFriendInfo.NickName;
							}
							hasName = true;
						}
					}
				}
				MainForm.QueryTcpParaType type = MainForm.QueryTcpParaType.None;
				string befiletoken = "";
				string fileName = "";
				string title = "";
				int voiceTime = 0;
				bool isImage = false;
				Image contentfilethumbnail = null;
				solnotra.RightPanel.FriendChat.NewMessageType newMessageType = solnotra.RightPanel.FriendChat.NewMessageType.AddText;
				// Parses content into display text and, for media, a download type, token and file
				// name. The message fields are filled through ref.
				newMessageType = MessagePersonConvertSub(message.content, out message.commonlycontent, out message.contmsg, out type, out befiletoken, out fileName, out title, out voiceTime, message.msgId, out isImage, out contentfilethumbnail);
				FriendChat control = (FriendChat)RightPanelForm[PanelName.FriendChat];
				if (type != MainForm.QueryTcpParaType.None)
				{
					MainForm.QueryTcpPara downloadTask = new MainForm.QueryTcpPara(type, message, befiletoken, fileName);
					downloadTask.voicetime = voiceTime;
					downloadTask.addtype = newMessageType;
					this.TcpTask.Enqueue(downloadTask);
				}
				MainForm.QueryTcpPara tcpTaskItem = new MainForm.QueryTcpPara();
				bool timeStat = false;
				bool isPersonalFriend = false;
				tcpTaskItem.Contentimg = contentfilethumbnail;
				tcpTaskItem.voicetime = voiceTime;
				tcpTaskItem.contentfilename = fileName;
				if (type == MainForm.QueryTcpParaType.DownVoiceFile)
				{
					// Voice files are shown under their converted .wav name, e.g. "a1b2.amr"
					// becomes "a1b2.wav".
					tcpTaskItem.contentfilename = Path.GetFileNameWithoutExtension(fileName) + ".wav";
				}
				UpdatePersonNewMessageUI(newMessageType, message, tcpTaskItem, ref timeStat, ref isPersonalFriend, control);
				Image image = null;
				if (contentfilethumbnail != null)
				{
					// The thumbnail is cloned so the left notice gets its own Image, separate from
					// the one held by tcpTaskItem.
					image = (Image)contentfilethumbnail.Clone();
				}
				HandleMessageLeftNoticeUI(message, image, Path.Combine(Func.ChatPersonImagePath, tcpTaskItem.contentfilename), tcpTaskItem.contentfilename, timeStat, isPersonalFriend);
				bool hasUserImage = false;
				Func.GetUserImage(message.commonlyid, Resources.tou_xiang, ref hasUserImage);
				if (!hasUserImage || !hasName)
				{
					// Queues a profile lookup when either the avatar or the display name is
					// missing. tcpTaskItem is reused only after the UI call has consumed it.
					tcpTaskItem = new MainForm.QueryTcpPara(message.commonlyid, "", "", MainForm.QueryTcpParaType.QueryPersonInfo);
					tcpTaskItem.SendNewMessageInfo = new solnotra.Func.SendNewMessage();
					tcpTaskItem.SendNewMessageInfo.msgId = message.msgId;
					this.TcpTask.Enqueue(tcpTaskItem);
				}
				string chattime = Convert.ToDateTime(message.msgId).ToString("yyyy-MM-dd HH:mm:ss");
				// "inst" messages update the temporary session entry keyed by raw msgId. Other
				// messages update the regular entry with the second-precision time.
				if (message.Standby1Type == "inst")
				{
					if (message.sender == solnotra.Func.PersonInfo.memId)
					{
						solnotra.Tool.XmlHelper4.UpdateTempCommonlyFriend(Func.GroupAndPersonInfoTabelName, Func.database, message.commonlyid, message.commonlycontent, message.msgId);
					}
					else
					{
						solnotra.Tool.XmlHelper4.UpdateTempCommonlyFriend(Func.GroupAndPersonInfoTabelName, Func.database, message.commonlyid, message.name, message.note, message.commonlycontent, message.msgId);
					}
				}
				else if (message.sender == solnotra.Func.PersonInfo.memId)
				{
					solnotra.Tool.XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, message.commonlyid, message.commonlycontent, chattime);
				}
				else
				{
					solnotra.Tool.XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, message.commonlyid, message.name, message.note, message.commonlycontent, chattime, message.ndisturb);
				}
				int pagerecord = 0;
				if (isOwnMessage)
				{
					// pagerecord marks direction in the stored history: 1 for our own message, 0
					// for an incoming one.
					pagerecord = 1;
				}
				// Content holding "remote={" is a remote-control message and is not written to
				// chat history.
				if (!message.content.Contains("remote={"))
				{
					solnotra.Tool.XmlHelper4.PersonChatRecord ar = new solnotra.Tool.XmlHelper4.PersonChatRecord(message.commonlyid, message.contmsg, message.msgId, pagerecord, "1");
					solnotra.Tool.XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, ar);
				}
			}
			catch (Exception ex)
			{
				if (solnotra.Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   HandelPersonMessageType:" + ex.Message);
				}
			}
		}
	}
}

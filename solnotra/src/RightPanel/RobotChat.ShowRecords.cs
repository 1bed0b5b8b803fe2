using _ChatPanel.Chatpanel11;
using _CUSTOM_CONTROLS;
using DevComponents.DotNetBar;
using solnotra.Properties;
using solnotra.Tool;
using mibeDex;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;

namespace solnotra.RightPanel;

public partial class RobotChat : UserControl
{
	/// <summary>
	/// Resolves a file name stored in a chat record against a base folder, returning the combined
	/// path only when its full form stays inside that folder; otherwise, or when resolving throws,
	/// it returns an empty string, which callers pass to File.Exists and so fall back to a
	/// placeholder image.
	/// </summary>
	private static string CombineWithinFolder(string baseFolder, string name)
	{
		string combined = Path.Combine(baseFolder, name);
		try
		{
			// An empty base folder is treated as the current directory so GetFullPath does not
			// throw on it.
			string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
			// The trailing separator stops a sibling folder that shares the prefix, such as
			// "Images2" next to "Images", from passing the StartsWith test.
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				root += Path.DirectorySeparatorChar;
			}
			string full = Path.GetFullPath(combined);
			// The comparison ignores case because Windows paths are case-insensitive; the
			// unnormalised combined path is what gets returned.
			return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? combined : string.Empty;
		}
		catch (Exception)
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Rebuilds the chat panel from a page of records placed ahead of the items already shown. New
	/// records go into Chatitem first and the previous items are appended after them, so each call
	/// adds an older page above the existing history.
	/// </summary>
	private void Contrust(List<XmlHelper4.ChatRecord> ss)
	{
		ChatListItem11.MessageType messageType = ChatListItem11.MessageType.EmptyMessage;
		ChatListItem11 chatListItem11_ = new ChatListItem11(messageType, "", null, "", "", "", 1);
		// The current items are kept so they can be re-appended after the new page; Chatitem is
		// then replaced with a fresh list.
		ChatListItem11[] array = Chatitem.ToArray();
		Chatitem = new List<ChatListItem11>();
		DateTime t = DateTime.Now;
		int num = 0;
		string empty = string.Empty;
		for (int i = 0; i < ss.Count; i++)
		{
			Image image = null;
			ChatListItem11.MessageType messageType2 = ChatListItem11.MessageType.SendMessage;
			string text = Func.PersonInfo.memId;
			string answerUrl = "";
			// RecordType1 of 0 is a reply from the knowledge robot, 1 is the local user, and 2 is
			// a bot that carries its own name in Robotname. Any other value keeps the SendMessage
			// defaults with the user's id and the nickname left over from the previous record.
			if (ss[i].RecordType1 == 0)
			{
				messageType2 = ChatListItem11.MessageType.ReceiveMessage;
				image = robotimage;
				empty = robotname;
				answerUrl = ss[i].Answerurl;
				text = robotid;
			}
			else if (ss[i].RecordType1 == 1)
			{
				messageType2 = ChatListItem11.MessageType.SendMessage;
				text = Func.PersonInfo.memId;
				image = personimage;
				empty = "";
			}
			else if (ss[i].RecordType1 == 2)
			{
				messageType2 = ChatListItem11.MessageType.ReceiveMessage;
				text = robotid;
				empty = ss[i].Robotname;
				answerUrl = ss[i].Answerurl;
				image = Resources.mo_kuai_ji_qi_ren_yujing;
				// The bot name picks the avatar: a name containing "预警" keeps the default icon,
				// and "告警" switches to the other one.
				if (empty.Contains("预警"))
				{
					image = Resources.mo_kuai_ji_qi_ren_yujing;
				}
				else if (empty.Contains("告警"))
				{
					image = Resources.mo_kuai_ji_qi_ren_gaojing;
				}
				// A record with no Robotname is shown as the knowledge robot, overriding the icon
				// chosen above.
				if (string.IsNullOrEmpty(ss[i].Robotname))
				{
					empty = "知识机器人";
					image = robotimage;
				}
			}
			string text2 = ss[i].chattime;
			// Convert.ToDateTime throws on an unparsable chattime, which aborts the whole rebuild
			// before the panel is touched.
			DateTime dateTime = Convert.ToDateTime(text2);
			// The first record of a page always gets a time separator. Inside this loop Chatitem
			// is empty only at i == 0, so the "else if (i == 0)" branch below is never reached;
			// the first separator therefore shows chattime exactly as stored rather than
			// reformatted.
			if (Chatitem.Count == 0)
			{
				string messageContent = text2;
				messageType = ChatListItem11.MessageType.TimeMessage;
				chatListItem11_ = new ChatListItem11(messageType, messageContent, null, "", "", "", 1);
				t = dateTime;
				Chatitem.Add(chatListItem11_);
				num++;
			}
			else if (i == 0)
			{
				string messageContent = Convert.ToDateTime(text2).ToString("yyyy-MM-dd HH:mm:ss");
				messageType = ChatListItem11.MessageType.TimeMessage;
				chatListItem11_ = new ChatListItem11(messageType, messageContent, null, "", "", "", 1);
				Chatitem.Add(chatListItem11_);
				LastChatTime = dateTime;
				t = dateTime;
				num++;
			}
			else
			{
				string messageContent = Convert.ToDateTime(text2).ToString("yyyy-MM-dd HH:mm:ss");
				// Later records get a new separator only when more than 60 seconds have passed
				// since the previous record, for example 10:00:00 then 10:00:59 share one
				// separator, while 10:02:00 gets its own.
				if (dateTime.Subtract(LastChatTime).TotalSeconds > 60.0)
				{
					messageType = ChatListItem11.MessageType.TimeMessage;
					chatListItem11_ = new ChatListItem11(messageType, messageContent, null, "", "", "", 1);
					Chatitem.Add(chatListItem11_);
					t = dateTime;
					num++;
				}
			}
			ChatListItem11 chatListItem = new ChatListItem11(messageType2, ss[i].chatrecord, image, text, robotname, ss[i].MsgID, 1);
			chatListItem.Nickname = empty;
			chatListItem.AnswerUrl = answerUrl;
			chatListItem.LinkUrl = ss[i].OutUrl;
			Chatitem.Add(chatListItem);
			num++;
			// LastChatTime is updated after every message, so the 60-second gap is measured
			// between neighbours, not from the last separator. A long run of closely spaced
			// messages can therefore stay under a single separator.
			LastChatTime = dateTime;
		}
		int num2 = 0;
		// If the first old item is a time separator less than 60 seconds after the last separator
		// of the new page, it is dropped so two nearly equal times do not appear back to back. A
		// first item that does not parse as a date throws, and it is kept.
		if (array.Length != 0)
		{
			try
			{
				// The subtraction is signed, so any old separator earlier than t also counts as
				// within 60 seconds and is dropped.
				if (Convert.ToDateTime(array[0].MessageContent) - t < TimeSpan.FromSeconds(60.0))
				{
					num2 = 1;
				}
			}
			catch (Exception)
			{
			}
		}
		for (int j = num2; j < array.Length; j++)
		{
			Chatitem.Add(array[j]);
		}
		// Rebuilding the panel must run on the UI thread, so a caller on a worker thread marshals
		// the rest through Invoke. The two branches below repeat the same work; a change to one
		// has to be made to the other as well.
		if (InvokeRequired)
		{
			Invoke((Action)delegate
			{
				panelNoMenu.Visible = false;
				_ChatPanel1.Items.Clear();
				// RealVScrollPos tells the panel where to scroll after the rebuild: "1" on the
				// first page, otherwise the MsgID of the last record of the new page, which is the
				// one directly above the previously shown items.
				if (CurrentShowPage == 1)
				{
					_ChatPanel1.RealVScrollPos = "1";
				}
				else if (ss.Count > 0)
				{
					_ChatPanel1.RealVScrollPos = ss[ss.Count - 1].MsgID;
				}
				else
				{
					_ChatPanel1.RealVScrollPos = "";
				}
				if (ss.Count != 0)
				{
					// A page shorter than OnceNum means the history is exhausted. A full page
					// offers "load more" until maxshowpage is reached, and after that shows the
					// no-more state.
					if (ss.Count < OnceNum)
					{
						_ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.NoLoadingMore;
					}
					else if (CurrentShowPage < maxshowpage)
					{
						_ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.LoadingMore;
					}
					else
					{
						_ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.LoadingMoreNoMore;
					}
				}
				else
				{
					_ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.NoLoadingMore;
				}
				// Every rebuild starts with an empty spacer item followed by the "查看更多消息" entry,
				// so both stay above all history.
				messageType = ChatListItem11.MessageType.EmptyMessage;
				chatListItem11_ = new ChatListItem11(messageType, "", null, "", "", "", 1);
				_ChatPanel1.Items.Add(chatListItem11_);
				messageType = ChatListItem11.MessageType.ShowMoreMessage;
				chatListItem11_ = new ChatListItem11(messageType, "查看更多消息", Resources.cha_kan_geng_duo_xiao_xi, "", "", "", 1);
				_ChatPanel1.Items.Add(chatListItem11_);
				for (int k = 0; k < Chatitem.Count; k++)
				{
					string text6 = "";
					if (Chatitem[k].messageType == ChatListItem11.MessageType.SendMessage || Chatitem[k].messageType == ChatListItem11.MessageType.ReceiveMessage)
					{
						ChatListItem11 chatListItem = Chatitem[k];
						string text3 = Chatitem[k].MessageContent;
						// Image and sticker tokens are parsed as "[图片name]" or "[表情name]": the
						// name runs from index 3 up to the first "]". A message without "]" is a text.
						if ((text3.Contains("[图片") || text3.Contains("[表情")) && text3.Contains("]"))
						{
							string text5 = text3.Substring(3, text3.IndexOf("]") - 3);
							Image image2 = Resources.tu_pian_yi_shi_xiao;
							if (text3.Contains("[图片"))
							{
								// A missing or unreadable picture falls back to the broken-image
								// placeholder, and the item still keeps its resolved path in
								// text6.
								text6 = CombineWithinFolder(Func.ChatRobotImagePath, text5);
								if (File.Exists(text6))
								{
									image2 = ReadImageFile(text6);
									if (image2 == null)
									{
										image2 = Resources.tu_pian_yi_shi_xiao;
									}
								}
							}
							else
							{
								// Stickers are looked up by file name without extension in the
								// ExpressionPackage resources.
								string name = Path.GetFileNameWithoutExtension(text5);
								image2 = (solnotra.Properties.Emoji.ResourceManager.GetObject(name) as Image);
								if (image2 == null)
								{
									image2 = Resources.tu_pian_yi_shi_xiao;
								}
							}
							ChatListItem11.SendOrReceiveContentType contentType = ChatListItem11.SendOrReceiveContentType.Img;
							chatListItem = new ChatListItem11(Chatitem[k].messageType, Chatitem[k].HeadImage, image2, text6, Chatitem[k].Memid, contentType, Chatitem[k].Nickname, Chatitem[k].MsgID, 1);
							chatListItem.Nickname = Chatitem[k].Nickname;
							_ChatPanel1.Items.Add(chatListItem);
						}
						else if (text3.Contains("[审批"))
						{
							// An approval card needs at least seven ';' fields after the
							// 3-character prefix: status, four content parts joined back with ';',
							// the flow record id, and the form status. Shorter cards are skipped
							// without adding an item.
							string[] array2 = text3.Substring(3, text3.Length - 3).Split(';');
							if (array2.Length > 6)
							{
								string flowStatus = array2[0];
								string content = array2[1] + ";" + array2[2] + ";" + array2[3] + ";" + array2[4];
								string flowRecordID = array2[5];
								string text7 = array2[6];
								ChatListItem11.SendOrReceiveContentType contentType2 = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItem;
								// Status "1" and "2" both map to the confirmed card type, "3" to
								// unconfirmed, and anything else to the plain card.
								if (flowStatus == "1")
								{
									contentType2 = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm;
								}
								else if (flowStatus == "2")
								{
									contentType2 = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm;
								}
								else if (flowStatus == "3")
								{
									contentType2 = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemUnconfirm;
								}
								// When the form status is "1", the card text is refreshed from the
								// stored robot record for the same flow id. flowStatus and
								// content are replaced here, and contentType2 is chosen again
								// from the refreshed status.
								if (text7 == "1")
								{
									string text8 = "";
									XmlHelper4.GetRobotRecord(Func.robottabelname, companyid, robotid, Func.database, flowRecordID, ref text8);
									if (!string.IsNullOrEmpty(text8))
									{
										array2 = text8.Substring(3, text8.Length - 3).Split(';');
										if (array2.Length > 6)
										{
											flowStatus = array2[0];
											content = array2[1] + ";" + array2[2] + ";" + array2[3] + ";" + array2[4];
											contentType2 = (flowStatus == "1" || flowStatus == "2") ? ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm : (flowStatus == "3" ? ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemUnconfirm : ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItem);
										}
									}
								}
								ChatListItem11 chatListItem2 = new ChatListItem11(ChatListItem11.MessageType.ReceiveMessage, contentType2, content, "", Chatitem[k].HeadImage, robotid, robotname, 0, Chatitem[k].MsgID, flowRecordID);
								chatListItem2.CardMemid = "http://ec.workflow-portal.example//lg/workflow/application/approvalDetail?id=" + flowRecordID + "&flowApplicationFormStatus=" + text7;
								chatListItem2.OfficetTitle = text3;
								// The nickname is set on the original item, not on the new card
								// that gets added.
								chatListItem.Nickname = Chatitem[k].Nickname;
								_ChatPanel1.Items.Add(chatListItem2);
							}
						}
						else if (text3.Contains("[语音消息"))
						{
							// Voice tokens have the form "[语音消息file;r...;seconds]". The text after
							// the first ';' decides the read state, where only "0" means unread,
							// and the part after the last ';' is the duration in seconds. A
							// duration that fails to parse leaves 0.
							if (text3.Length <= 5)
							{
								continue;
							}
							string text14 = text3.Substring(5, text3.IndexOf("]") - 5);
							string text15 = text14.Substring(0, text14.IndexOf(";"));
							text15 = CombineWithinFolder(Func.VoicePath, text15);
							int num3 = text14.IndexOf(";");
							int num4 = text14.LastIndexOf(";");
							string text16 = text14.Substring(num3 + 1, 1);
							string s = text14.Substring(num4 + 1, text14.Length - num4 - 1);
							int num5 = 0;
							bool hasRaed = true;
							if (text16 == "0")
							{
								hasRaed = false;
							}
							try
							{
								num5 = Convert.ToInt32(s);
							}
							catch
							{
							}
							if (Chatitem[k].messageType == ChatListItem11.MessageType.SendMessage)
							{
								// Voice notes sent by the local user are always shown as read.
								chatListItem = new ChatListItem11(Chatitem[k].messageType, Chatitem[k].HeadImage, Resources.wo_fang_yu_yin_3, num5, Resources.wei_du_yu_yin, hasRaed: true, text15, Func.PersonInfo.memId, Chatitem[k].Nickname, Chatitem[k].MsgID, 1);
							}
							else
							{
								chatListItem = new ChatListItem11(Chatitem[k].messageType, Chatitem[k].HeadImage, Resources.dui_fang_yu_yin_3, num5, Resources.wei_du_yu_yin, hasRaed, text15, robotid, Chatitem[k].Nickname, Chatitem[k].MsgID, 1);
							}
							chatListItem.Nickname = Chatitem[k].Nickname;
							_ChatPanel1.Items.Add(chatListItem);
						}
						else if (text3.Contains("[地理定位"))
						{
							// Location tokens read "[地理定位file:x:y:label]". The map picture is
							// shown only when its file exists, otherwise a placeholder image is
							// used. Fewer than four ':' fields, or non-numeric coordinates, throw.
							string[] array3 = text3.Substring(5, text3.IndexOf("]") - 5).Split(':');
							text6 = CombineWithinFolder(Func.ChatRobotImagePath, array3[0]);
							Image image3 = Resources.tu_pian_yi_shi_xiao;
							Bitmap bitmap = Resources.tu_pian_yi_shi_xiao;
							ChatListItem11.SendOrReceiveContentType contentType3 = ChatListItem11.SendOrReceiveContentType.Img;
							if (File.Exists(text6))
							{
								image3 = ReadImageFile(text6, bitmap);
								contentType3 = ChatListItem11.SendOrReceiveContentType.Map;
							}
							else
							{
								contentType3 = ChatListItem11.SendOrReceiveContentType.Img;
								image3 = Resources.tu_pian_yi_shi_xiao;
							}
							PointF p = new PointF((float)Convert.ToDouble(array3[1]), (float)Convert.ToDouble(array3[2]));
							ChatListItem11 chatListItem3 = new ChatListItem11(Chatitem[k].messageType, Chatitem[k].HeadImage, image3, Chatitem[k].Memid, contentType3, p, array3[3], Chatitem[k].Nickname, Chatitem[k].MsgID);
							chatListItem.Nickname = Chatitem[k].Nickname;
							_ChatPanel1.Items.Add(chatListItem3);
						}
						else if (text3.Contains("link={") && text3.Contains("title"))
						{
							// "link={".Length - 1 is 5, so the substring starts at index 5. This
							// works for the message only when "link={" sits at the very start,
							// leaving "{...}" as JSON. Escaped quotes are unescaped before
							// deserialising.
							text3 = text3.Substring("link={".Length - 1);
							text3 = text3.Replace("\\\"", "\"");
							ConstructPara.ContentShare contentShare = JsonConvert.DeserializeObject<ConstructPara.ContentShare>(text3);
							string title = contentShare.title;
							string content2 = contentShare.content;
							string imageUrl = contentShare.imageUrl;
							string url = contentShare.url;
							Image image4 = Resources.fen_xiang_lian_jie_tu_pian;
							Bitmap image4_ = Resources.fen_xiang_lian_jie_tu_pian;
							if (!string.IsNullOrEmpty(imageUrl))
							{
								string path = CombineWithinFolder(Func.ChatRobotImagePath, imageUrl);
								if (File.Exists(path))
								{
									image4 = ReadImageFile(path, image4_);
								}
							}
							chatListItem = new ChatListItem11(Chatitem[k].messageType, Chatitem[k].HeadImage, image4, Chatitem[k].Memid, title, content2, url, imageUrl, Chatitem[k].Nickname, Chatitem[k].MsgID);
							chatListItem.Nickname = Chatitem[k].Nickname;
							_ChatPanel1.Items.Add(chatListItem);
						}
						else
						{
							// Each "[Emoji...]" token is swapped for "[表情符号N]", with N its index
							// in ListEmoji. Names missing from the Emoji resources get a default
							// icon. A "[Emoji" with no closing "]" stops the loop and is left in
							// the text.
							if (text3.Contains("[Emoji"))
							{
								List<Image> list = new List<Image>();
								int num6 = 0;
								Assembly entryAssembly = Assembly.GetEntryAssembly();
								ResourceManager resourceManager = new ResourceManager("solnotra.Properties.Emoji", entryAssembly);
								while (text3.Contains("[Emoji"))
								{
									int num7 = text3.IndexOf("[Emoji");
									int num8 = text3.IndexOf("]", num7);
									if (num8 != -1 && num8 > num7)
									{
										string text9 = text3.Substring(num7, num8 - num7 + 1);
										string name2 = text9.Substring(7, text9.Length - 1 - 7);
										name2 = Path.GetFileNameWithoutExtension(name2);
										Image image5 = (Image)resourceManager.GetObject(name2);
										if (image5 == null)
										{
											image5 = Emoji.bells_01_01;
										}
										list.Add(image5);
										// Replace changes every identical occurrence at once, so
										// repeated tokens share one index and the loop goes on to
										// the next different token.
										text3 = text3.Replace(text9, "[表情符号" + num6 + "]");
										num6++;
									}
									else
									{
										break;
									}
								}
								// This forces a garbage collection after the emoji images are
								// loaded from resources.
								GC.Collect();
								Dictionary<int, int> dictionary = new Dictionary<int, int>();
								List<string> list2 = new List<string>();
								// URL positions are found on the text that already has the
								// replacements, so the indexes match the content the item
								// displays.
								GetUrlForFuHao(text3, ref dictionary, ref list2);
								chatListItem.ContentType = ChatListItem11.SendOrReceiveContentType.TextEmoji;
								chatListItem.ListEmoji = list;
								chatListItem.ReleatedUrl = list2;
								chatListItem.MessageContent = text3;
								chatListItem.ReleatedUrlLocationIndex = dictionary;
							}
							else
							{
								List<string> list3 = new List<string>();
								JudgeUrl(text3, ref list3);
								if (list3.Count > 0)
								{
									if (list3 != null && list3.Count > 0)
									{
										Dictionary<int, int> dictionary2 = new Dictionary<int, int>();
										string text10 = text3;
										if (!string.IsNullOrEmpty(text3))
										{
											// Positions come from a copy with '\n' removed, and
											// the substrings are later cut from that same copy.
											// A URL that is not found gives -1, and a URL found
											// again takes its next occurrence.
											text10 = text3.Replace("\n", "");
										}
										for (int l = 0; l < list3.Count; l++)
										{
											int num9 = text10.IndexOf(list3[l]);
											while (num9 >= 0 && dictionary2.ContainsKey(num9))
											{
												num9 = text10.IndexOf(list3[l], num9 + 1);
											}
											int length = list3[l].Length;
											dictionary2.Add(num9, length + num9 - 1);
										}
										// The URL spans are ordered by start index, and
										// ReleatedUrl is rebuilt in that same order so both
										// collections line up.
										Dictionary<int, int> dictionary3 = dictionary2.OrderBy((KeyValuePair<int, int> o) => o.Key).ToDictionary((KeyValuePair<int, int> o) => o.Key, (KeyValuePair<int, int> p) => p.Value);
										chatListItem.ReleatedUrlLocationIndex = dictionary3;
										list3.Clear();
										foreach (int key in dictionary3.Keys)
										{
											string item = text10.Substring(key, dictionary3[key] - key + 1);
											list3.Add(item);
										}
									}
									chatListItem.ReleatedUrl = list3;
								}
								chatListItem.LinkUrl = Chatitem[k].LinkUrl;
								chatListItem.AnswerUrl = Chatitem[k].AnswerUrl;
							}
							chatListItem.Nickname = Chatitem[k].Nickname;
							_ChatPanel1.Items.Add(chatListItem);
						}
					}
					else
					{
						_ChatPanel1.Items.Add(Chatitem[k]);
					}
				}
			});
		}
		else
		{
			panelNoMenu.Visible = false;
			_ChatPanel1.Items.Clear();
			if (CurrentShowPage == 1)
			{
				_ChatPanel1.RealVScrollPos = "1";
			}
			else if (ss.Count > 0)
			{
				_ChatPanel1.RealVScrollPos = ss[ss.Count - 1].MsgID;
			}
			else
			{
				_ChatPanel1.RealVScrollPos = "";
			}
			if (ss.Count == 0)
			{
				_ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.NoLoadingMore;
			}
			else if (ss.Count < OnceNum)
			{
				_ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.NoLoadingMore;
			}
			else if (CurrentShowPage < maxshowpage)
			{
				_ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.LoadingMore;
			}
			else
			{
				_ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.LoadingMoreNoMore;
			}
			messageType = ChatListItem11.MessageType.EmptyMessage;
			chatListItem11_ = new ChatListItem11(messageType, "", null, "", "", "", 1);
			_ChatPanel1.Items.Add(chatListItem11_);
			messageType = ChatListItem11.MessageType.ShowMoreMessage;
			chatListItem11_ = new ChatListItem11(messageType, "查看更多消息", Resources.cha_kan_geng_duo_xiao_xi, "", "", "", 1);
			_ChatPanel1.Items.Add(chatListItem11_);
			for (int m = 0; m < Chatitem.Count; m++)
			{
				string text11 = "";
				if (Chatitem[m].messageType == ChatListItem11.MessageType.SendMessage || Chatitem[m].messageType == ChatListItem11.MessageType.ReceiveMessage)
				{
					ChatListItem11 chatListItem = Chatitem[m];
					string text4 = Chatitem[m].MessageContent;
					// On the direct path only "[图片" is handled here; "[表情" stickers fall through
					// to plain text. Images are read using the placeholder as a fallback argument.
					if (text4.Contains("[图片"))
					{
						string text12 = text4.Substring(3, text4.IndexOf("]") - 3);
						text11 = CombineWithinFolder(Func.ChatRobotImagePath, text12);
						Image image6 = Resources.tu_pian_yi_shi_xiao;
						Bitmap bitmap2 = Resources.tu_pian_yi_shi_xiao;
						if (File.Exists(text11))
						{
							image6 = ReadImageFile(text11, bitmap2);
						}
						ChatListItem11.SendOrReceiveContentType contentType = ChatListItem11.SendOrReceiveContentType.Img;
						chatListItem = new ChatListItem11(Chatitem[m].messageType, Chatitem[m].HeadImage, image6, text11, Chatitem[m].Memid, contentType, Chatitem[m].Nickname, Chatitem[m].MsgID, 1);
						chatListItem.Nickname = Chatitem[m].Nickname;
						_ChatPanel1.Items.Add(chatListItem);
					}
					else if (text4.Contains("[审批"))
					{
						string[] array4 = text4.Substring(3, text4.Length - 3).Split(';');
						if (array4.Length > 6)
						{
							string flowStatus2 = array4[0];
							string content3 = array4[1] + ";" + array4[2] + ";" + array4[3] + ";" + array4[4];
							string flowRecordID2 = array4[5];
							string text17 = array4[6];
							ChatListItem11.SendOrReceiveContentType contentType4 = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItem;
							if (flowStatus2 == "1")
							{
								contentType4 = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm;
							}
							else if (flowStatus2 == "2")
							{
								contentType4 = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm;
							}
							else if (flowStatus2 == "3")
							{
								contentType4 = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemUnconfirm;
							}
							if (text17 == "1")
							{
								string text18 = "";
								XmlHelper4.GetRobotRecord(Func.robottabelname, companyid, robotid, Func.database, flowRecordID2, ref text18);
								if (!string.IsNullOrEmpty(text18))
								{
									array4 = text18.Substring(3, text18.Length - 3).Split(';');
									if (array4.Length > 6)
									{
										flowStatus2 = array4[0];
										content3 = array4[1] + ";" + array4[2] + ";" + array4[3] + ";" + array4[4];
										contentType4 = (flowStatus2 == "1" || flowStatus2 == "2") ? ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm : (flowStatus2 == "3" ? ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemUnconfirm : ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItem);
									}
								}
							}
							ChatListItem11 chatListItem4 = new ChatListItem11(ChatListItem11.MessageType.ReceiveMessage, contentType4, content3, "", Chatitem[m].HeadImage, robotid, robotname, 0, Chatitem[m].MsgID, flowRecordID2);
							chatListItem4.CardMemid = "http://ec.workflow-portal.example//lg/workflow/application/approvalDetail?id=" + flowRecordID2 + "&flowApplicationFormStatus=" + text17;
							chatListItem4.OfficetTitle = text4;
							chatListItem.Nickname = Chatitem[m].Nickname;
							_ChatPanel1.Items.Add(chatListItem4);
						}
					}
					else if (text4.Contains("[语音消息"))
					{
						if (text4.Length <= 5)
						{
							continue;
						}
						string text19 = text4.Substring(5, text4.IndexOf("]") - 5);
						string text20 = text19.Substring(0, text19.IndexOf(";"));
						text20 = CombineWithinFolder(Func.VoicePath, text20);
						int num10 = text19.IndexOf(";");
						int num11 = text19.LastIndexOf(";");
						string text21 = text19.Substring(num10 + 1, 1);
						string s2 = text19.Substring(num11 + 1, text19.Length - num11 - 1);
						int num12 = 0;
						bool hasRaed2 = true;
						if (text21 == "0")
						{
							hasRaed2 = false;
						}
						try
						{
							num12 = Convert.ToInt32(s2);
						}
						catch
						{
						}
						if (Chatitem[m].messageType == ChatListItem11.MessageType.SendMessage)
						{
							chatListItem = new ChatListItem11(Chatitem[m].messageType, Chatitem[m].HeadImage, Resources.wo_fang_yu_yin_3, num12, Resources.wei_du_yu_yin, hasRaed: true, text20, Func.PersonInfo.memId, Chatitem[m].Nickname, Chatitem[m].MsgID, 1);
						}
						else
						{
							chatListItem = new ChatListItem11(Chatitem[m].messageType, Chatitem[m].HeadImage, Resources.dui_fang_yu_yin_3, num12, Resources.wei_du_yu_yin, hasRaed2, text20, robotid, Chatitem[m].Nickname, Chatitem[m].MsgID, 1);
						}
						chatListItem.Nickname = Chatitem[m].Nickname;
						_ChatPanel1.Items.Add(chatListItem);
					}
					else if (text4.Contains("[地理定位"))
					{
						string[] array5 = text4.Substring(5, text4.IndexOf("]") - 5).Split(':');
						text11 = CombineWithinFolder(Func.ChatRobotImagePath, array5[0]);
						Image image7 = Resources.tu_pian_yi_shi_xiao;
						Bitmap bitmap3 = Resources.tu_pian_yi_shi_xiao;
						ChatListItem11.SendOrReceiveContentType contentType5 = ChatListItem11.SendOrReceiveContentType.Img;
						if (File.Exists(text11))
						{
							// On this path, a location or shared-link image that fails to load
							// falls back to an error image instead of letting the exception
							// escape.
							try
							{
								image7 = ReadImageFile(text11, bitmap3);
								contentType5 = ChatListItem11.SendOrReceiveContentType.Map;
							}
							catch
							{
								image7 = Resources.jia_zai_shi_bai;
								contentType5 = ChatListItem11.SendOrReceiveContentType.Img;
							}
						}
						else
						{
							contentType5 = ChatListItem11.SendOrReceiveContentType.Img;
							image7 = Resources.tu_pian_yi_shi_xiao;
						}
						PointF p2 = new PointF((float)Convert.ToDouble(array5[1]), (float)Convert.ToDouble(array5[2]));
						ChatListItem11 chatListItem5 = new ChatListItem11(Chatitem[m].messageType, Chatitem[m].HeadImage, image7, Chatitem[m].Memid, contentType5, p2, array5[3], Chatitem[m].Nickname, Chatitem[m].MsgID);
						chatListItem.Nickname = Chatitem[m].Nickname;
						_ChatPanel1.Items.Add(chatListItem5);
					}
					else if (text4.Contains("link={") && text4.Contains("title"))
					{
						text4 = text4.Substring("link={".Length - 1);
						text4 = text4.Replace("\\\"", "\"");
						ConstructPara.ContentShare contentShare2 = JsonConvert.DeserializeObject<ConstructPara.ContentShare>(text4);
						string title2 = contentShare2.title;
						string content4 = contentShare2.content;
						string imageUrl2 = contentShare2.imageUrl;
						string url2 = contentShare2.url;
						Image image8 = Resources.fen_xiang_lian_jie_tu_pian;
						Bitmap image4_2 = Resources.fen_xiang_lian_jie_tu_pian;
						if (!string.IsNullOrEmpty(imageUrl2))
						{
							string path2 = CombineWithinFolder(Func.ChatRobotImagePath, imageUrl2);
							if (File.Exists(path2))
							{
								try
								{
									image8 = ReadImageFile(path2, image4_2);
								}
								catch
								{
									image8 = Resources.fen_xiang_lian_jie_tu_pian;
								}
							}
						}
						chatListItem = new ChatListItem11(Chatitem[m].messageType, Chatitem[m].HeadImage, image8, Chatitem[m].Memid, title2, content4, url2, imageUrl2, Chatitem[m].Nickname, Chatitem[m].MsgID);
						chatListItem.Nickname = Chatitem[m].Nickname;
						_ChatPanel1.Items.Add(chatListItem);
					}
					else
					{
						if (text4.Contains("[Emoji"))
						{
							List<Image> list4 = new List<Image>();
							int num13 = 0;
							Assembly entryAssembly2 = Assembly.GetEntryAssembly();
							ResourceManager resourceManager2 = new ResourceManager("solnotra.Properties.Emoji", entryAssembly2);
							while (text4.Contains("[Emoji"))
							{
								int num14 = text4.IndexOf("[Emoji");
								int num15 = text4.IndexOf("]", num14);
								if (num15 != -1 && num15 > num14)
								{
									string text13 = text4.Substring(num14, num15 - num14 + 1);
									string name3 = text13.Substring(7, text13.Length - 1 - 7);
									name3 = Path.GetFileNameWithoutExtension(name3);
									Image image9 = (Image)resourceManager2.GetObject(name3);
									if (image9 == null)
									{
										image9 = Emoji.bells_01_01;
									}
									list4.Add(image9);
									text4 = text4.Replace(text13, "[表情符号" + num13 + "]");
									num13++;
								}
								else
								{
									break;
								}
							}
							GC.Collect();
							Dictionary<int, int> dictionary4 = new Dictionary<int, int>();
							List<string> list5 = new List<string>();
							GetUrlForFuHao(text4, ref dictionary4, ref list5);
							chatListItem.ContentType = ChatListItem11.SendOrReceiveContentType.TextEmoji;
							chatListItem.ListEmoji = list4;
							chatListItem.ReleatedUrl = list5;
							chatListItem.MessageContent = text4;
							chatListItem.ReleatedUrlLocationIndex = dictionary4;
						}
						// Unlike on the Invoke path, URL detection also runs after emoji
						// replacement here, so it can overwrite the URL spans that GetUrlForFuHao
						// already set.
						List<string> list6 = new List<string>();
						JudgeUrl(text4, ref list6);
						if (list6.Count > 0)
						{
							if (list6 != null && list6.Count > 0)
							{
								Dictionary<int, int> dictionary5 = new Dictionary<int, int>();
								string text22 = text4;
								if (!string.IsNullOrEmpty(text4))
								{
									text22 = text4.Replace("\n", "");
								}
								for (int n = 0; n < list6.Count; n++)
								{
									int num16 = text22.IndexOf(list6[n]);
									while (num16 >= 0 && dictionary5.ContainsKey(num16))
									{
										num16 = text22.IndexOf(list6[n], num16 + 1);
									}
									int length2 = list6[n].Length;
									dictionary5.Add(num16, length2 + num16 - 1);
								}
								Dictionary<int, int> dictionary6 = dictionary5.OrderBy((KeyValuePair<int, int> o) => o.Key).ToDictionary((KeyValuePair<int, int> o) => o.Key, (KeyValuePair<int, int> p) => p.Value);
								chatListItem.ReleatedUrlLocationIndex = dictionary6;
								list6.Clear();
								foreach (int key2 in dictionary6.Keys)
								{
									string item2 = text22.Substring(key2, dictionary6[key2] - key2 + 1);
									list6.Add(item2);
								}
							}
							chatListItem.ReleatedUrl = list6;
						}
						chatListItem.LinkUrl = Chatitem[m].LinkUrl;
						chatListItem.AnswerUrl = Chatitem[m].AnswerUrl;
						chatListItem.Nickname = Chatitem[m].Nickname;
						_ChatPanel1.Items.Add(chatListItem);
					}
				}
				else
				{
					_ChatPanel1.Items.Add(Chatitem[m]);
				}
			}
		}
	}
}

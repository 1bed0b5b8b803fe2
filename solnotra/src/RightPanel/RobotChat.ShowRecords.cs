/*
 * Rebuilds the robot chat panel from a page of stored chat records and puts that page ahead of the
 * items already shown. Contrust first turns each record into a sender-styled item and adds time
 * separators when the gap from the previous record is over a minute. It then appends the earlier
 * items, dropping their leading separator if it falls within a minute of this batch. Last, it
 * clears the panel and re-adds every item on the UI thread, parsing each message body into its
 * kind: picture, sticker, approval card, voice, location, share link, inline emoji or text with
 * URLs. CombineWithinFolder keeps file names from records inside their base folder.
 */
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
	/// Joins a record-supplied name to a base folder and returns the joined path only if its full
	/// form stays inside that folder, otherwise an empty string. For example, base "C:\img" with
	/// "..\x.png" resolves to "C:\x.png", which does not start with "C:\img\", so the result is "".
	/// An absolute name also fails, because Path.Combine returns it unchanged. Callers then pass ""
	/// to File.Exists, which is false, so they show a placeholder image.
	/// </summary>
	private static string CombineWithinFolder(string baseFolder, string name)
	{
		string combined = Path.Combine(baseFolder, name);
		try
		{
			// An empty base folder is treated as the current directory. The trailing separator
			// stops a sibling such as "C:\imgs" from matching the root "C:\img".
			string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				root += Path.DirectorySeparatorChar;
			}
			string full = Path.GetFullPath(combined);
			// The comparison ignores case, and the unresolved combined path is returned rather
			// than the full one. Any exception from GetFullPath, such as invalid path characters,
			// also yields an empty string.
			return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? combined : string.Empty;
		}
		catch (Exception)
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Expects the records in display order. Each record's chattime must parse with
	/// Convert.ToDateTime; one that does not throws out of the first loop before the panel is
	/// touched. The Chatitem field is replaced with this batch followed by the earlier items.
	/// LastChatTime is left at the time of the last record in the batch.
	/// </summary>
	private void Contrust(List<XmlHelper4.ChatRecord> ss)
	{
		// The first loop reuses this variable and chatListItem11_ for separator items, and the UI
		// pass reuses them again for the fixed header items.
		ChatListItem11.MessageType messageType = ChatListItem11.MessageType.EmptyMessage;
		ChatListItem11 chatListItem11_ = new ChatListItem11(messageType, "", null, "", "", "", 1);
		// The current items are saved before Chatitem is replaced, so they can be appended after
		// the new page.
		ChatListItem11[] previousItems = Chatitem.ToArray();
		Chatitem = new List<ChatListItem11>();
		DateTime t = DateTime.Now;
		int itemCount = 0;
		// nickname is declared outside the loop, so a record whose RecordType1 is not 0, 1 or 2
		// keeps the nickname of the previous record. Such a record also keeps the defaults:
		// SendMessage, the user's memId and no head image.
		string nickname = string.Empty;
		for (int i = 0; i < ss.Count; i++)
		{
			Image image = null;
			ChatListItem11.MessageType messageType2 = ChatListItem11.MessageType.SendMessage;
			string senderId = Func.PersonInfo.memId;
			string answerUrl = "";
			// Type 0 is a reply from this robot and carries its answer URL. Type 1 is the user's
			// own message, shown with no nickname.
			if (ss[i].RecordType1 == 0)
			{
				messageType2 = ChatListItem11.MessageType.ReceiveMessage;
				image = robotimage;
				nickname = robotname;
				answerUrl = ss[i].Answerurl;
				senderId = robotid;
			}
			else if (ss[i].RecordType1 == 1)
			{
				messageType2 = ChatListItem11.MessageType.SendMessage;
				senderId = Func.PersonInfo.memId;
				image = personimage;
				nickname = "";
			}
			else if (ss[i].RecordType1 == 2)
			{
				messageType2 = ChatListItem11.MessageType.ReceiveMessage;
				senderId = robotid;
				nickname = ss[i].Robotname;
				answerUrl = ss[i].Answerurl;
				image = Resources.mo_kuai_ji_qi_ren_yujing;
				if (nickname.Contains("预警"))
				{
					image = Resources.mo_kuai_ji_qi_ren_yujing;
				}
				else if (nickname.Contains("告警"))
				{
					image = Resources.mo_kuai_ji_qi_ren_gaojing;
				}
				if (string.IsNullOrEmpty(ss[i].Robotname))
				{
					nickname = "知识机器人";
					image = robotimage;
				}
			}
			string chatTime = ss[i].chattime;
			// The parsed time drives both separator placement and LastChatTime.
			DateTime dateTime = Convert.ToDateTime(chatTime);
			// Chatitem was emptied above, so this branch always runs for the first record. The
			// first separator shows the raw chattime text, while later separators use the
			// "yyyy-MM-dd HH:mm:ss" format.
			if (Chatitem.Count == 0)
			{
				string messageContent = chatTime;
				messageType = ChatListItem11.MessageType.TimeMessage;
				chatListItem11_ = new ChatListItem11(messageType, messageContent, null, "", "", "", 1);
				t = dateTime;
				Chatitem.Add(chatListItem11_);
				itemCount++;
			}
			else if (i == 0)
			{
				string messageContent = Convert.ToDateTime(chatTime).ToString("yyyy-MM-dd HH:mm:ss");
				messageType = ChatListItem11.MessageType.TimeMessage;
				chatListItem11_ = new ChatListItem11(messageType, messageContent, null, "", "", "", 1);
				Chatitem.Add(chatListItem11_);
				LastChatTime = dateTime;
				t = dateTime;
				itemCount++;
			}
			else
			{
				string messageContent = Convert.ToDateTime(chatTime).ToString("yyyy-MM-dd HH:mm:ss");
				// The gap is measured from the previous record, not from the last separator. With
				// records at 10:00:00, 10:00:30 and 10:02:00, the first gets a separator and the
				// second does not. The third is 90 seconds after 10:00:30, so it gets one. t
				// tracks the time of the latest separator.
				if (dateTime.Subtract(LastChatTime).TotalSeconds > 60.0)
				{
					messageType = ChatListItem11.MessageType.TimeMessage;
					chatListItem11_ = new ChatListItem11(messageType, messageContent, null, "", "", "", 1);
					Chatitem.Add(chatListItem11_);
					t = dateTime;
					itemCount++;
				}
			}
			// The record text is stored unparsed as the message content. The UI pass later decides
			// from its markers what kind of item to build.
			ChatListItem11 chatListItem = new ChatListItem11(messageType2, ss[i].chatrecord, image, senderId, robotname, ss[i].MsgID, 1);
			chatListItem.Nickname = nickname;
			chatListItem.AnswerUrl = answerUrl;
			chatListItem.LinkUrl = ss[i].OutUrl;
			Chatitem.Add(chatListItem);
			itemCount++;
			LastChatTime = dateTime;
		}
		// When the first earlier item is a time separator less than 60 seconds after t, it is
		// skipped so two separators do not stand together. A negative difference also counts as
		// less than 60 seconds. If that item's content is not a date, Convert throws, the
		// exception is swallowed and every earlier item is kept.
		int firstKeptIndex = 0;
		if (previousItems.Length != 0)
		{
			try
			{
				if (Convert.ToDateTime(previousItems[0].MessageContent) - t < TimeSpan.FromSeconds(60.0))
				{
					firstKeptIndex = 1;
				}
			}
			catch (Exception)
			{
			}
		}
		for (int j = firstKeptIndex; j < previousItems.Length; j++)
		{
			Chatitem.Add(previousItems[j]);
		}
		// Both branches rebuild the panel the same way. The Invoke path runs it on the control's
		// UI thread when Contrust is called from another thread.
		if (InvokeRequired)
		{
			Invoke((Action)delegate
			{
				panelNoMenu.Visible = false;
				_ChatPanel1.Items.Clear();
				// Page 1 sets the scroll marker to "1". Later pages set it to the MsgID of the
				// last record in this batch, or to "" when the batch is empty.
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
				// A batch smaller than OnceNum means the history is exhausted, so no loading
				// control is shown. A full batch shows LoadingMore while CurrentShowPage is below
				// maxshowpage, otherwise LoadingMoreNoMore. For example, with OnceNum 20 and
				// maxshowpage 5, 20 records on page 2 give LoadingMore.
				if (ss.Count != 0)
				{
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
				// The panel always starts with an empty item followed by the "查看更多消息" item, before
				// any chat items.
				messageType = ChatListItem11.MessageType.EmptyMessage;
				chatListItem11_ = new ChatListItem11(messageType, "", null, "", "", "", 1);
				_ChatPanel1.Items.Add(chatListItem11_);
				messageType = ChatListItem11.MessageType.ShowMoreMessage;
				chatListItem11_ = new ChatListItem11(messageType, "查看更多消息", Resources.cha_kan_geng_duo_xiao_xi, "", "", "", 1);
				_ChatPanel1.Items.Add(chatListItem11_);
				for (int k = 0; k < Chatitem.Count; k++)
				{
					string imagePath = "";
					// Only send and receive items are parsed. Separators and other items are added
					// as they are.
					if (Chatitem[k].messageType == ChatListItem11.MessageType.SendMessage || Chatitem[k].messageType == ChatListItem11.MessageType.ReceiveMessage)
					{
						ChatListItem11 chatListItem = Chatitem[k];
						string recordText = Chatitem[k].MessageContent;
						// Image and sticker tokens are parsed as "[图片name]" or "[表情name]": the
						// name runs from index 3 up to the first "]". A message without "]" is a text.
						if ((recordText.Contains("[图片") || recordText.Contains("[表情")) && recordText.Contains("]"))
						{
							string imageName = recordText.Substring(3, recordText.IndexOf("]") - 3);
							Image contentImage = Resources.tu_pian_yi_shi_xiao;
							if (recordText.Contains("[图片"))
							{
								// A missing or unreadable picture falls back to the broken-image
								// placeholder, and the item still keeps its resolved path in
								// imagePath.
								imagePath = CombineWithinFolder(Func.ChatRobotImagePath, imageName);
								if (File.Exists(imagePath))
								{
									contentImage = ReadImageFile(imagePath);
									if (contentImage == null)
									{
										contentImage = Resources.tu_pian_yi_shi_xiao;
									}
								}
							}
							else
							{
								// A sticker name is looked up in the Emoji resources without its
								// extension, so "smile.png" looks up "smile". Sticker items keep
								// an empty imagePath.
								string name = Path.GetFileNameWithoutExtension(imageName);
								contentImage = (solnotra.Properties.Emoji.ResourceManager.GetObject(name) as Image);
								if (contentImage == null)
								{
									contentImage = Resources.tu_pian_yi_shi_xiao;
								}
							}
							ChatListItem11.SendOrReceiveContentType contentType = ChatListItem11.SendOrReceiveContentType.Img;
							chatListItem = new ChatListItem11(Chatitem[k].messageType, Chatitem[k].HeadImage, contentImage, imagePath, Chatitem[k].Memid, contentType, Chatitem[k].Nickname, Chatitem[k].MsgID, 1);
							chatListItem.Nickname = Chatitem[k].Nickname;
							_ChatPanel1.Items.Add(chatListItem);
						}
						else if (recordText.Contains("[审批"))
						{
							// The first three characters, the "[审批" marker, are skipped and the
							// rest is split on ';'. Records with seven or more fields are shown: 0
							// is the flow status, 1 to 4 rejoin as the card text, 5 is the flow
							// record id and 6 is the form status. For example, "[审批1;a;b;c;d;42;0"
							// gives Confirm, text "a;b;c;d" and id 42. Fewer fields add no item.
							string[] cardFields = recordText.Substring(3, recordText.Length - 3).Split(';');
							if (cardFields.Length > 6)
							{
								string flowStatus = cardFields[0];
								string content = cardFields[1] + ";" + cardFields[2] + ";" + cardFields[3] + ";" + cardFields[4];
								string flowRecordID = cardFields[5];
								string formStatus = cardFields[6];
								ChatListItem11.SendOrReceiveContentType cardContentType = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItem;
								// Status "1" or "2" gives the Confirm card, "3" gives the
								// Unconfirm card, and any other value gives the plain card.
								if (flowStatus == "1")
								{
									cardContentType = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm;
								}
								else if (flowStatus == "2")
								{
									cardContentType = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm;
								}
								else if (flowStatus == "3")
								{
									cardContentType = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemUnconfirm;
								}
								// When the form status is "1", the card text is refreshed from the
								// stored robot record for the same flow id. flowStatus and
								// content are replaced here, and cardContentType is chosen again
								// from the refreshed status.
								if (formStatus == "1")
								{
									string storedRecord = "";
									XmlHelper4.GetRobotRecord(Func.robottabelname, companyid, robotid, Func.database, flowRecordID, ref storedRecord);
									if (!string.IsNullOrEmpty(storedRecord))
									{
										cardFields = storedRecord.Substring(3, storedRecord.Length - 3).Split(';');
										if (cardFields.Length > 6)
										{
											flowStatus = cardFields[0];
											content = cardFields[1] + ";" + cardFields[2] + ";" + cardFields[3] + ";" + cardFields[4];
											cardContentType = (flowStatus == "1" || flowStatus == "2") ? ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm : (flowStatus == "3" ? ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemUnconfirm : ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItem);
										}
									}
								}
								// Cards are always shown as received from this robot, whatever the
								// stored direction. The card's CardMemid is built from the flow id
								// and form status.
								ChatListItem11 cardItem = new ChatListItem11(ChatListItem11.MessageType.ReceiveMessage, cardContentType, content, "", Chatitem[k].HeadImage, robotid, robotname, 0, Chatitem[k].MsgID, flowRecordID);
								cardItem.CardMemid = "http://ec.workflow-portal.example//lg/workflow/application/approvalDetail?id=" + flowRecordID + "&flowApplicationFormStatus=" + formStatus;
								cardItem.OfficetTitle = recordText;
								chatListItem.Nickname = Chatitem[k].Nickname;
								_ChatPanel1.Items.Add(cardItem);
							}
						}
						else if (recordText.Contains("[语音消息"))
						{
							// A record of five characters or fewer, just the marker, is skipped
							// and adds no item.
							if (recordText.Length <= 5)
							{
								continue;
							}
							// The token after the five-character marker has the form
							// "path;flag;...;seconds". For example, "[语音消息a.amr;0;12]" gives path
							// "a.amr", unread flag "0" and 12 seconds. The path goes through
							// CombineWithinFolder under the voice folder.
							string voiceToken = recordText.Substring(5, recordText.IndexOf("]") - 5);
							string voicePath = voiceToken.Substring(0, voiceToken.IndexOf(";"));
							voicePath = CombineWithinFolder(Func.VoicePath, voicePath);
							int firstSemicolon = voiceToken.IndexOf(";");
							int lastSemicolon = voiceToken.LastIndexOf(";");
							// Only the single character after the first ';' is read as the flag. A
							// duration that fails to parse leaves 0 seconds.
							string readFlag = voiceToken.Substring(firstSemicolon + 1, 1);
							string durationText = voiceToken.Substring(lastSemicolon + 1, voiceToken.Length - lastSemicolon - 1);
							int voiceSeconds = 0;
							bool hasRaed = true;
							if (readFlag == "0")
							{
								hasRaed = false;
							}
							try
							{
								voiceSeconds = Convert.ToInt32(durationText);
							}
							catch
							{
							}
							// The user's own voice messages are always shown as read. Received
							// ones use the stored flag.
							if (Chatitem[k].messageType == ChatListItem11.MessageType.SendMessage)
							{
								chatListItem = new ChatListItem11(Chatitem[k].messageType, Chatitem[k].HeadImage, Resources.wo_fang_yu_yin_3, voiceSeconds, Resources.wei_du_yu_yin, hasRaed: true, voicePath, Func.PersonInfo.memId, Chatitem[k].Nickname, Chatitem[k].MsgID, 1);
							}
							else
							{
								chatListItem = new ChatListItem11(Chatitem[k].messageType, Chatitem[k].HeadImage, Resources.dui_fang_yu_yin_3, voiceSeconds, Resources.wei_du_yu_yin, hasRaed, voicePath, robotid, Chatitem[k].Nickname, Chatitem[k].MsgID, 1);
							}
							chatListItem.Nickname = Chatitem[k].Nickname;
							_ChatPanel1.Items.Add(chatListItem);
						}
						else if (recordText.Contains("[地理定位"))
						{
							string[] locationFields = recordText.Substring(5, recordText.IndexOf("]") - 5).Split(':');
							imagePath = CombineWithinFolder(Func.ChatRobotImagePath, locationFields[0]);
							Image mapImage = Resources.tu_pian_yi_shi_xiao;
							Bitmap placeholder = Resources.tu_pian_yi_shi_xiao;
							ChatListItem11.SendOrReceiveContentType locationContentType = ChatListItem11.SendOrReceiveContentType.Img;
							// Only an existing image file gives a Map item. Otherwise the item is
							// a plain image showing the placeholder.
							if (File.Exists(imagePath))
							{
								mapImage = ReadImageFile(imagePath, placeholder);
								locationContentType = ChatListItem11.SendOrReceiveContentType.Map;
							}
							else
							{
								locationContentType = ChatListItem11.SendOrReceiveContentType.Img;
								mapImage = Resources.tu_pian_yi_shi_xiao;
							}
							PointF mapPoint = new PointF((float)Convert.ToDouble(locationFields[1]), (float)Convert.ToDouble(locationFields[2]));
							ChatListItem11 locationItem = new ChatListItem11(Chatitem[k].messageType, Chatitem[k].HeadImage, mapImage, Chatitem[k].Memid, locationContentType, mapPoint, locationFields[3], Chatitem[k].Nickname, Chatitem[k].MsgID);
							chatListItem.Nickname = Chatitem[k].Nickname;
							_ChatPanel1.Items.Add(locationItem);
						}
						else if (recordText.Contains("link={") && recordText.Contains("title"))
						{
							// This cut starts at index 5, which is the "{" when the text begins
							// with "link={". Escaped quotes are then unescaped so the rest parses
							// as JSON.
							recordText = recordText.Substring("link={".Length - 1);
							recordText = recordText.Replace("\\\"", "\"");
							ConstructPara.ContentShare contentShare = JsonConvert.DeserializeObject<ConstructPara.ContentShare>(recordText);
							string title = contentShare.title;
							string shareContent = contentShare.content;
							string imageUrl = contentShare.imageUrl;
							string url = contentShare.url;
							Image shareImage = Resources.fen_xiang_lian_jie_tu_pian;
							Bitmap defaultShareImage = Resources.fen_xiang_lian_jie_tu_pian;
							// The share image is read only when imageUrl names a file inside the
							// robot image folder. Otherwise the default share picture stays.
							if (!string.IsNullOrEmpty(imageUrl))
							{
								string path = CombineWithinFolder(Func.ChatRobotImagePath, imageUrl);
								if (File.Exists(path))
								{
									shareImage = ReadImageFile(path, defaultShareImage);
								}
							}
							chatListItem = new ChatListItem11(Chatitem[k].messageType, Chatitem[k].HeadImage, shareImage, Chatitem[k].Memid, title, shareContent, url, imageUrl, Chatitem[k].Nickname, Chatitem[k].MsgID);
							chatListItem.Nickname = Chatitem[k].Nickname;
							_ChatPanel1.Items.Add(chatListItem);
						}
						else
						{
							// Emoji tokens are swapped one by one for numbered placeholders. For
							// example, "hi[Emoji_smile.png]" takes the name after the seventh
							// character, "smile.png", looks up "smile" and becomes "hi[表情符号0]".
							// Index 0 refers to the first image in ListEmoji. Replace swaps every
							// identical token at once, so repeats share one index. A token with no
							// closing "]" stops the loop.
							if (recordText.Contains("[Emoji"))
							{
								List<Image> emojiImages = new List<Image>();
								int emojiIndex = 0;
								Assembly entryAssembly = Assembly.GetEntryAssembly();
								ResourceManager resourceManager = new ResourceManager("solnotra.Properties.Emoji", entryAssembly);
								while (recordText.Contains("[Emoji"))
								{
									int tokenStart = recordText.IndexOf("[Emoji");
									int tokenEnd = recordText.IndexOf("]", tokenStart);
									if (tokenEnd != -1 && tokenEnd > tokenStart)
									{
										string emojiToken = recordText.Substring(tokenStart, tokenEnd - tokenStart + 1);
										string emojiName = emojiToken.Substring(7, emojiToken.Length - 1 - 7);
										emojiName = Path.GetFileNameWithoutExtension(emojiName);
										Image emojiImage = (Image)resourceManager.GetObject(emojiName);
										if (emojiImage == null)
										{
											// A name missing from the resources still adds an
											// image, so placeholder indexes stay aligned with the
											// list.
											emojiImage = Emoji.bells_01_01;
										}
										emojiImages.Add(emojiImage);
										recordText = recordText.Replace(emojiToken, "[表情符号" + emojiIndex + "]");
										emojiIndex++;
									}
									else
									{
										break;
									}
								}
								GC.Collect();
								Dictionary<int, int> urlLocations = new Dictionary<int, int>();
								List<string> urls = new List<string>();
								// URL positions for emoji text are taken from the substituted
								// text, so they match the placeholders the panel draws. On this
								// path, emoji text skips the JudgeUrl step and keeps its own
								// LinkUrl and AnswerUrl unset.
								GetUrlForFuHao(recordText, ref urlLocations, ref urls);
								chatListItem.ContentType = ChatListItem11.SendOrReceiveContentType.TextEmoji;
								chatListItem.ListEmoji = emojiImages;
								chatListItem.ReleatedUrl = urls;
								chatListItem.MessageContent = recordText;
								chatListItem.ReleatedUrlLocationIndex = urlLocations;
							}
							else
							{
								// Plain text is scanned for URLs. Each found URL is mapped to a
								// start index and an inclusive end index. For example, a
								// 10-character URL at index 4 gives 4 → 13.
								List<string> foundUrls = new List<string>();
								JudgeUrl(recordText, ref foundUrls);
								if (foundUrls.Count > 0)
								{
									if (foundUrls != null && foundUrls.Count > 0)
									{
										Dictionary<int, int> urlSpans = new Dictionary<int, int>();
										string flatText = recordText;
										if (!string.IsNullOrEmpty(recordText))
										{
											// Positions come from a copy with '\n' removed, and
											// the substrings are later cut from that same copy.
											// A URL that is not found gives -1, and a URL found
											// again takes its next occurrence.
											flatText = recordText.Replace("\n", "");
										}
										for (int l = 0; l < foundUrls.Count; l++)
										{
											int urlStart = flatText.IndexOf(foundUrls[l]);
											// When the same URL text appears twice, the second
											// lookup skips positions already taken and uses the
											// next occurrence.
											while (urlStart >= 0 && urlSpans.ContainsKey(urlStart))
											{
												urlStart = flatText.IndexOf(foundUrls[l], urlStart + 1);
											}
											int length = foundUrls[l].Length;
											urlSpans.Add(urlStart, length + urlStart - 1);
										}
										// Spans are ordered by start, and the URL list is rebuilt
										// from the text in that same order, so ReleatedUrl and
										// ReleatedUrlLocationIndex line up entry for entry.
										Dictionary<int, int> sortedUrlSpans = urlSpans.OrderBy((KeyValuePair<int, int> o) => o.Key).ToDictionary((KeyValuePair<int, int> o) => o.Key, (KeyValuePair<int, int> p) => p.Value);
										chatListItem.ReleatedUrlLocationIndex = sortedUrlSpans;
										foundUrls.Clear();
										foreach (int key in sortedUrlSpans.Keys)
										{
											string item = flatText.Substring(key, sortedUrlSpans[key] - key + 1);
											foundUrls.Add(item);
										}
									}
									chatListItem.ReleatedUrl = foundUrls;
								}
								// Only the text path copies the record's link and answer URLs onto
								// the displayed item.
								chatListItem.LinkUrl = Chatitem[k].LinkUrl;
								chatListItem.AnswerUrl = Chatitem[k].AnswerUrl;
							}
							chatListItem.Nickname = Chatitem[k].Nickname;
							_ChatPanel1.Items.Add(chatListItem);
						}
					}
					else
					{
						// Separator, empty and show-more items from the merged list are added
						// unchanged.
						_ChatPanel1.Items.Add(Chatitem[k]);
					}
				}
			});
		}
		else
		{
			// This repeats the Invoke path on the calling thread. The message parsing below
			// differs in places, as noted.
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
				string imagePath = "";
				if (Chatitem[m].messageType == ChatListItem11.MessageType.SendMessage || Chatitem[m].messageType == ChatListItem11.MessageType.ReceiveMessage)
				{
					ChatListItem11 chatListItem = Chatitem[m];
					string recordText = Chatitem[m].MessageContent;
					// As on the Invoke path, "[图片" pictures and "[表情" stickers become images;
					// pictures are read using the placeholder as a fallback argument.
					if (recordText.Contains("[图片") || (recordText.Contains("[表情") && recordText.Contains("]")))
					{
						// Here a "[图片" marker alone is enough, with no closing "]" check. A
						// sticker still needs "]".
						string imageName = recordText.Substring(3, recordText.IndexOf("]") - 3);
						imagePath = CombineWithinFolder(Func.ChatRobotImagePath, imageName);
						Image contentImage = Resources.tu_pian_yi_shi_xiao;
						Bitmap placeholder = Resources.tu_pian_yi_shi_xiao;
						// Stickers resolve from the Emoji resources and fall back to the
						// placeholder. Pictures are read only when the file exists, with the
						// placeholder passed in as the fallback.
						if (!recordText.Contains("[图片"))
						{
							imagePath = "";
							contentImage = (solnotra.Properties.Emoji.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(imageName)) as Image) ?? placeholder;
						}
						else if (File.Exists(imagePath))
						{
							contentImage = ReadImageFile(imagePath, placeholder);
						}
						ChatListItem11.SendOrReceiveContentType contentType = ChatListItem11.SendOrReceiveContentType.Img;
						chatListItem = new ChatListItem11(Chatitem[m].messageType, Chatitem[m].HeadImage, contentImage, imagePath, Chatitem[m].Memid, contentType, Chatitem[m].Nickname, Chatitem[m].MsgID, 1);
						chatListItem.Nickname = Chatitem[m].Nickname;
						_ChatPanel1.Items.Add(chatListItem);
					}
					else if (recordText.Contains("[审批"))
					{
						string[] cardFields = recordText.Substring(3, recordText.Length - 3).Split(';');
						if (cardFields.Length > 6)
						{
							string flowStatus = cardFields[0];
							string content = cardFields[1] + ";" + cardFields[2] + ";" + cardFields[3] + ";" + cardFields[4];
							string flowRecordID = cardFields[5];
							string formStatus = cardFields[6];
							ChatListItem11.SendOrReceiveContentType cardContentType = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItem;
							if (flowStatus == "1")
							{
								cardContentType = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm;
							}
							else if (flowStatus == "2")
							{
								cardContentType = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm;
							}
							else if (flowStatus == "3")
							{
								cardContentType = ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemUnconfirm;
							}
							if (formStatus == "1")
							{
								string storedRecord = "";
								XmlHelper4.GetRobotRecord(Func.robottabelname, companyid, robotid, Func.database, flowRecordID, ref storedRecord);
								if (!string.IsNullOrEmpty(storedRecord))
								{
									cardFields = storedRecord.Substring(3, storedRecord.Length - 3).Split(';');
									if (cardFields.Length > 6)
									{
										flowStatus = cardFields[0];
										content = cardFields[1] + ";" + cardFields[2] + ";" + cardFields[3] + ";" + cardFields[4];
										cardContentType = (flowStatus == "1" || flowStatus == "2") ? ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm : (flowStatus == "3" ? ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemUnconfirm : ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItem);
									}
								}
							}
							ChatListItem11 cardItem = new ChatListItem11(ChatListItem11.MessageType.ReceiveMessage, cardContentType, content, "", Chatitem[m].HeadImage, robotid, robotname, 0, Chatitem[m].MsgID, flowRecordID);
							cardItem.CardMemid = "http://ec.workflow-portal.example//lg/workflow/application/approvalDetail?id=" + flowRecordID + "&flowApplicationFormStatus=" + formStatus;
							cardItem.OfficetTitle = recordText;
							chatListItem.Nickname = Chatitem[m].Nickname;
							_ChatPanel1.Items.Add(cardItem);
						}
					}
					else if (recordText.Contains("[语音消息"))
					{
						if (recordText.Length <= 5)
						{
							continue;
						}
						string voiceToken = recordText.Substring(5, recordText.IndexOf("]") - 5);
						string voicePath = voiceToken.Substring(0, voiceToken.IndexOf(";"));
						voicePath = CombineWithinFolder(Func.VoicePath, voicePath);
						int firstSemicolon = voiceToken.IndexOf(";");
						int lastSemicolon = voiceToken.LastIndexOf(";");
						string readFlag = voiceToken.Substring(firstSemicolon + 1, 1);
						string durationText = voiceToken.Substring(lastSemicolon + 1, voiceToken.Length - lastSemicolon - 1);
						int voiceSeconds = 0;
						bool hasRaed = true;
						if (readFlag == "0")
						{
							hasRaed = false;
						}
						try
						{
							voiceSeconds = Convert.ToInt32(durationText);
						}
						catch
						{
						}
						if (Chatitem[m].messageType == ChatListItem11.MessageType.SendMessage)
						{
							chatListItem = new ChatListItem11(Chatitem[m].messageType, Chatitem[m].HeadImage, Resources.wo_fang_yu_yin_3, voiceSeconds, Resources.wei_du_yu_yin, hasRaed: true, voicePath, Func.PersonInfo.memId, Chatitem[m].Nickname, Chatitem[m].MsgID, 1);
						}
						else
						{
							chatListItem = new ChatListItem11(Chatitem[m].messageType, Chatitem[m].HeadImage, Resources.dui_fang_yu_yin_3, voiceSeconds, Resources.wei_du_yu_yin, hasRaed, voicePath, robotid, Chatitem[m].Nickname, Chatitem[m].MsgID, 1);
						}
						chatListItem.Nickname = Chatitem[m].Nickname;
						_ChatPanel1.Items.Add(chatListItem);
					}
					else if (recordText.Contains("[地理定位"))
					{
						string[] locationFields = recordText.Substring(5, recordText.IndexOf("]") - 5).Split(':');
						imagePath = CombineWithinFolder(Func.ChatRobotImagePath, locationFields[0]);
						Image mapImage = Resources.tu_pian_yi_shi_xiao;
						Bitmap placeholder = Resources.tu_pian_yi_shi_xiao;
						ChatListItem11.SendOrReceiveContentType locationContentType = ChatListItem11.SendOrReceiveContentType.Img;
						if (File.Exists(imagePath))
						{
							// Here a read that throws shows the load-failure image as a plain
							// image, instead of leaving the exception unhandled.
							try
							{
								mapImage = ReadImageFile(imagePath, placeholder);
								locationContentType = ChatListItem11.SendOrReceiveContentType.Map;
							}
							catch
							{
								mapImage = Resources.jia_zai_shi_bai;
								locationContentType = ChatListItem11.SendOrReceiveContentType.Img;
							}
						}
						else
						{
							locationContentType = ChatListItem11.SendOrReceiveContentType.Img;
							mapImage = Resources.tu_pian_yi_shi_xiao;
						}
						PointF mapPoint = new PointF((float)Convert.ToDouble(locationFields[1]), (float)Convert.ToDouble(locationFields[2]));
						ChatListItem11 locationItem = new ChatListItem11(Chatitem[m].messageType, Chatitem[m].HeadImage, mapImage, Chatitem[m].Memid, locationContentType, mapPoint, locationFields[3], Chatitem[m].Nickname, Chatitem[m].MsgID);
						chatListItem.Nickname = Chatitem[m].Nickname;
						_ChatPanel1.Items.Add(locationItem);
					}
					else if (recordText.Contains("link={") && recordText.Contains("title"))
					{
						recordText = recordText.Substring("link={".Length - 1);
						recordText = recordText.Replace("\\\"", "\"");
						ConstructPara.ContentShare contentShare = JsonConvert.DeserializeObject<ConstructPara.ContentShare>(recordText);
						string title = contentShare.title;
						string shareContent = contentShare.content;
						string imageUrl = contentShare.imageUrl;
						string url = contentShare.url;
						Image shareImage = Resources.fen_xiang_lian_jie_tu_pian;
						Bitmap defaultShareImage = Resources.fen_xiang_lian_jie_tu_pian;
						if (!string.IsNullOrEmpty(imageUrl))
						{
							string path = CombineWithinFolder(Func.ChatRobotImagePath, imageUrl);
							if (File.Exists(path))
							{
								// A read that throws keeps the default share picture.
								try
								{
									shareImage = ReadImageFile(path, defaultShareImage);
								}
								catch
								{
									shareImage = Resources.fen_xiang_lian_jie_tu_pian;
								}
							}
						}
						chatListItem = new ChatListItem11(Chatitem[m].messageType, Chatitem[m].HeadImage, shareImage, Chatitem[m].Memid, title, shareContent, url, imageUrl, Chatitem[m].Nickname, Chatitem[m].MsgID);
						chatListItem.Nickname = Chatitem[m].Nickname;
						_ChatPanel1.Items.Add(chatListItem);
					}
					else
					{
						// Unlike the Invoke path, emoji text then goes through the URL scan below
						// as well. That scan overwrites ReleatedUrl and ReleatedUrlLocationIndex
						// when it finds any URL. Every text item, emoji or not, also gets its
						// LinkUrl and AnswerUrl copied.
						if (recordText.Contains("[Emoji"))
						{
							List<Image> emojiImages = new List<Image>();
							int emojiIndex = 0;
							Assembly entryAssembly = Assembly.GetEntryAssembly();
							ResourceManager resourceManager = new ResourceManager("solnotra.Properties.Emoji", entryAssembly);
							while (recordText.Contains("[Emoji"))
							{
								int tokenStart = recordText.IndexOf("[Emoji");
								int tokenEnd = recordText.IndexOf("]", tokenStart);
								if (tokenEnd != -1 && tokenEnd > tokenStart)
								{
									string emojiToken = recordText.Substring(tokenStart, tokenEnd - tokenStart + 1);
									string emojiName = emojiToken.Substring(7, emojiToken.Length - 1 - 7);
									emojiName = Path.GetFileNameWithoutExtension(emojiName);
									Image emojiImage = (Image)resourceManager.GetObject(emojiName);
									if (emojiImage == null)
									{
										emojiImage = Emoji.bells_01_01;
									}
									emojiImages.Add(emojiImage);
									recordText = recordText.Replace(emojiToken, "[表情符号" + emojiIndex + "]");
									emojiIndex++;
								}
								else
								{
									break;
								}
							}
							GC.Collect();
							Dictionary<int, int> urlLocations = new Dictionary<int, int>();
							List<string> urls = new List<string>();
							GetUrlForFuHao(recordText, ref urlLocations, ref urls);
							chatListItem.ContentType = ChatListItem11.SendOrReceiveContentType.TextEmoji;
							chatListItem.ListEmoji = emojiImages;
							chatListItem.ReleatedUrl = urls;
							chatListItem.MessageContent = recordText;
							chatListItem.ReleatedUrlLocationIndex = urlLocations;
						}
						List<string> foundUrls = new List<string>();
						JudgeUrl(recordText, ref foundUrls);
						if (foundUrls.Count > 0)
						{
							if (foundUrls != null && foundUrls.Count > 0)
							{
								Dictionary<int, int> urlSpans = new Dictionary<int, int>();
								string flatText = recordText;
								if (!string.IsNullOrEmpty(recordText))
								{
									flatText = recordText.Replace("\n", "");
								}
								for (int n = 0; n < foundUrls.Count; n++)
								{
									// As on the Invoke path, positions are found in a copy with
									// '\n' removed, and a repeated URL takes its next free
									// occurrence.
									int urlStart = flatText.IndexOf(foundUrls[n]);
									while (urlStart >= 0 && urlSpans.ContainsKey(urlStart))
									{
										urlStart = flatText.IndexOf(foundUrls[n], urlStart + 1);
									}
									int length = foundUrls[n].Length;
									urlSpans.Add(urlStart, length + urlStart - 1);
								}
								// The spans are sorted by start, and the URL list is rebuilt from
								// the flattened text in that order.
								Dictionary<int, int> sortedUrlSpans = urlSpans.OrderBy((KeyValuePair<int, int> o) => o.Key).ToDictionary((KeyValuePair<int, int> o) => o.Key, (KeyValuePair<int, int> p) => p.Value);
								chatListItem.ReleatedUrlLocationIndex = sortedUrlSpans;
								foundUrls.Clear();
								foreach (int key2 in sortedUrlSpans.Keys)
								{
									string item = flatText.Substring(key2, sortedUrlSpans[key2] - key2 + 1);
									foundUrls.Add(item);
								}
							}
							chatListItem.ReleatedUrl = foundUrls;
						}
						chatListItem.LinkUrl = Chatitem[m].LinkUrl;
						chatListItem.AnswerUrl = Chatitem[m].AnswerUrl;
						chatListItem.Nickname = Chatitem[m].Nickname;
						_ChatPanel1.Items.Add(chatListItem);
					}
				}
				else
				{
					// Non-message items from the merged list are added unchanged.
					_ChatPanel1.Items.Add(Chatitem[m]);
				}
			}
		}
	}
}

/*
 * Turns one incoming conversation message into chat-list entries and appends them to the chat
 * panel, ignoring messages whose memid does not belong to this control. The type argument selects
 * the entry kind. File, video, location, card, share-link and text entries are parsed out of the
 * content string, while image and voice entries use the supplied images. Before dispatch it
 * records mention details and caches the sender's avatar in imageList1. When a minute or more has
 * passed since LatestRecord, it also adds a time tip. The same body runs inside Invoke when called
 * off the UI thread and directly otherwise, so the two copies must be changed together.
 */
using static solnotra.ConstructPara;
using solnotra.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using _ChatPanel.Chatpanel11;
using _ChatPanel.ResourceTool;

namespace solnotra.RightPanel
{
	public partial class FriendChat : UserControl
	{
		/// <summary>
		/// The content argument carries the serialized payload for every kind except image and
		/// voice. The success argument is forwarded only to card and announcement entries; every
		/// other entry is built with a literal 1 or none.
		/// </summary>
		public void AddNewMessage(string memid11, solnotra.RightPanel.FriendChat.NewMessageType type, string content, string sendfilename, int time, Image Contentimg, string datetime, bool IsMySelf, string sendeinickname, string sender, string phone, int success, Dictionary<string, string> atitem, string atmyself)
		{
			// Each control instance serves one conversation, so a message for any other memid
			// returns before any state or UI changes.
			if (this.memid != memid11)
			{
				return;
			}
			// Mention details are stored only when the mention map is non-empty and atmyself is
			// non-empty. The message datetime is what gets kept in AtMsgid.
			if (atitem != null && atitem.Count > 0 && !string.IsNullOrEmpty(atmyself))
			{
				this.AtMsgid = datetime;
				this.AtSender = sender;
				this.AtSenderName = sendeinickname;
				this.AtChatContent = content;
				this.UpdateAtForm(true);
			}
			DateTime now = DateTime.Now;
			// The gap is measured from the current clock, not from the message's own time, back to
			// LatestRecord. For LatestRecord 10:00:00 and a call at 10:01:30 the gap is 90
			// seconds, so a time tip is added.
			double totalSeconds = now.Subtract(this.LatestRecord).TotalSeconds;
			bool imageExists = false;
			// The avatar lookup falls back to the default resource image and reports through
			// imageExists whether a stored avatar was found; only a found avatar is cached.
			Image userImage = Func.GetUserImage(sender, Resources.yong_hu_tou_xiang_xiao, ref imageExists);
			if (imageExists && !string.IsNullOrEmpty(sender))
			{
				// Any earlier image under this sender key is removed first, so the list keeps only
				// the newest avatar. Reading it back through the list yields the copy at the
				// list's 38×38 ImageSize.
				if (this.imageList1.Images.Keys.Contains(sender))
				{
					this.imageList1.Images.RemoveByKey(sender);
				}
				this.imageList1.Images.Add(sender, userImage);
				userImage = this.imageList1.Images[sender];
			}
			// Chat panel items must be touched on the UI thread, so a call from another thread
			// runs the whole body through Invoke, which waits for it to finish, and then returns.
			if (this.InvokeRequired)
			{
				base.Invoke(new EventHandler((object invokeSender, EventArgs invokeArgs) =>
				{
					this._ChatPanel1.RealVScrollPos = "1";
					if (totalSeconds >= 60)
					{
						// The tip shows the message time reformatted as yyyy-MM-dd HH:mm:ss.
						// LatestRecord then moves to that message time, so the next check compares
						// the clock with this message's timestamp.
						ChatListItem11 timeItem = new ChatListItem11(ChatListItem11.MessageType.SystemTip, Convert.ToDateTime(datetime).ToString("yyyy-MM-dd HH:mm:ss"));
						this._ChatPanel1.Items.Add(timeItem);
						if (!string.IsNullOrEmpty(datetime))
						{
							this.LatestRecord = Convert.ToDateTime(datetime);
						}
					}
					// Messages from the current user become Send entries with an empty nickname.
					// The UpdatenNickName call at the end also receives that empty string.
					ChatListItem11.MessageType messageType = ChatListItem11.MessageType.Receive;
					if (IsMySelf)
					{
						messageType = ChatListItem11.MessageType.Send;
						sendeinickname = "";
					}
					if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddFile)
					{
						// The JSON payload is taken by dropping the first three characters and the
						// last one. For a 30-character content it parses the 26 characters at
						// positions 3 through 28; content shorter than four characters throws.
						RecordFileInfo recordFileInfo = JsonConvert.DeserializeObject<RecordFileInfo>(content.Substring(3, content.Length - 4));
						ChatListItem11.SendOrReceiveContentType fileContentType = ChatListItem11.SendOrReceiveContentType.File;
						// Folder and picture-file kinds are recognised by comparing FileType with
						// the enum member names as strings; any other value stays a plain File
						// entry.
						if (recordFileInfo.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
						{
							fileContentType = ChatListItem11.SendOrReceiveContentType.Folder;
						}
						else if (recordFileInfo.FileType == _ChatPanel.ResourceTool.FileType.pic.ToString())
						{
							fileContentType = ChatListItem11.SendOrReceiveContentType.PictureFile;
						}
						// File and video entries are always marked Success = 1 and carry this
						// control's fName, whatever the success argument says.
						ChatListItem11 fileItem = new ChatListItem11(messageType, datetime, fileContentType, recordFileInfo.FileName, "", Contentimg, recordFileInfo.FilePath, userImage, recordFileInfo.FileSize, this.fName, "0")
						{
							Memid = sender,
							Success = 1,
							Nickname = sendeinickname
						};
						this._ChatPanel1.Items.Add(fileItem);
					}
					else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddVideo)
					{
						RecordFileInfo videoFileInfo = JsonConvert.DeserializeObject<RecordFileInfo>(content.Substring(3, content.Length - 4));
						ChatListItem11 videoItem = new ChatListItem11(messageType, datetime, ChatListItem11.SendOrReceiveContentType.Video, videoFileInfo.FileName, "", Contentimg, videoFileInfo.FilePath, userImage, videoFileInfo.FileSize, this.fName, "0")
						{
							Memid = sender,
							Success = 1,
							Nickname = sendeinickname
						};
						this._ChatPanel1.Items.Add(videoItem);
					}
					else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddImage)
					{
						ChatListItem11.SendOrReceiveContentType imageContentType = ChatListItem11.SendOrReceiveContentType.Image;
						// Image entries take Contentimg and sendfilename as supplied; content is
						// not read for this kind.
						ChatListItem11 imageItem = new ChatListItem11(messageType, userImage, Contentimg, sendfilename, sender, imageContentType, sendeinickname, datetime, 1);
						this._ChatPanel1.Items.Add(imageItem);
					}
					else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddLocation)
					{
						ChatListItem11.SendOrReceiveContentType locationContentType = ChatListItem11.SendOrReceiveContentType.Location;
						// The location text is cut from index 5 up to the first ']' and split on
						// ':'. Parts 1 and 2 become X and Y and part 3 the label; part 0 is
						// ignored. A body 'abcdeq:116.4:39.9:P1]' yields X 116.4, Y 39.9 and label
						// 'P1', while fewer than four parts throws.
						string[] locationParts = content.Substring(5, content.IndexOf("]") - 5).Split(new char[]
						{
							':'
						});
						PointF point = new PointF((float)Convert.ToDouble(locationParts[1]), (float)Convert.ToDouble(locationParts[2]));
						ChatListItem11 locationItem = new ChatListItem11(messageType, userImage, Contentimg, sender, locationContentType, point, locationParts[3], sendeinickname, datetime);
						this._ChatPanel1.Items.Add(locationItem);
					}
					else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddNoticeInfo)
					{
						// Notice info ignores the sender's direction and always becomes a
						// SystemTip entry holding content unchanged.
						messageType = ChatListItem11.MessageType.SystemTip;
						ChatListItem11 noticeItem = new ChatListItem11(messageType, content)
						{
							Nickname = sendeinickname
						};
						this._ChatPanel1.Items.Add(noticeItem);
					}
					else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddBussinessCard)
					{
						// Card fields are comma-separated. At least three parts with a non-empty
						// part 1 are required, otherwise nothing is added. Part 3 replaces the
						// phone argument, and part 5 equal to '1' sets the card flag. For
						// 'u,n1,x,555,y,1' the file is 'n1.jpg', phone is '555' and the flag is
						// set.
						string[] cardParts = content.Split(new char[]
						{
							','
						});
						if (cardParts.Length > 2 && !string.IsNullOrEmpty(cardParts[1]))
						{
							string fileName = cardParts[1] + ".jpg";
							phone = "";
							if (cardParts.Length > 3)
							{
								phone = cardParts[3];
							}
							// imageList2 is emptied for every card, and imageExists is reset, so
							// each card entry is built with imageExists false.
							this.imageList2.Images.Clear();
							imageExists = false;
							bool cardMarked = false;
							if (cardParts != null && cardParts.Length > 5 && cardParts[5] == "1")
							{
								cardMarked = true;
							}
							ChatListItem11 cardItem = new ChatListItem11(messageType, userImage, Contentimg, sender, cardParts[1], cardParts[2], phone, sendeinickname, fileName, ChatListItem11.SendOrReceiveContentType.BusinessCard, datetime, 1, imageExists, cardMarked)
							{
								Success = success
							};
							this._ChatPanel1.Items.Add(cardItem);
						}
					}
					else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddText)
					{
						// Text kinds are tested in this order, and the first match wins:
						// announcement marker with a closing bracket, share link with a title, the
						// notice= prefix, then plain text.
						if (content.Contains("[公告") && content.Contains("]"))
						{
							ChatListItem11 announcementItem = null;
							// Like the file payload, the body drops three leading characters and
							// one trailing one. For content made of the marker, the text and a
							// closing ']', this leaves only the text.
							string announcement = content.Substring(3, content.Length - 4);
							// This branch is triggered by the word Emoji anywhere in the text, but
							// only '[Emoji' tokens are replaced; expression tokens are not handled
							// for announcements.
							if (announcement.Contains("Emoji"))
							{
								List<Image> emojiList = new List<Image>();
								int emojiIndex = 0;
								Assembly entryAssembly = Assembly.GetEntryAssembly();
								ResourceManager resourceManager = new ResourceManager("solnotra.Properties.Emoji", entryAssembly);
								// Each pass takes the first '[Emoji' token through the next ']',
								// loads its image by name and replaces every identical token with
								// a numbered placeholder. Repeats therefore share one list entry
								// whose index matches the placeholder number. '[Emoji_smile.png]'
								// skips seven characters and the bracket to give 'smile.png', then
								// 'smile'. A token without a closing bracket ends the loop and
								// stays in the text.
								while (announcement.Contains("[Emoji"))
								{
									int start = announcement.IndexOf("[Emoji");
									int end = announcement.IndexOf("]", start);
									if (end != -1 && end > start)
									{
										string token = announcement.Substring(start, end - start + 1);
										string name = token.Substring(7, token.Length - 1 - 7);
										name = Path.GetFileNameWithoutExtension(name);
										Image image = (Image)resourceManager.GetObject(name);
										// A name with no matching resource still gets an image,
										// Emoji.bells_01_01, so placeholder numbers and list
										// positions never drift apart.
										if (image == null)
										{
											image = Emoji.bells_01_01;
										}
										emojiList.Add(image);
										announcement = announcement.Replace(token, "[表情符号" + emojiIndex.ToString() + "]");
										emojiIndex++;
									}
									else
									{
										break;
									}
								}
								announcementItem = new ChatListItem11(messageType, announcement, userImage, sender, ChatListItem11.SendOrReceiveContentType.NoticeWithEmoji, sendeinickname, datetime, 1)
								{
									ListEmoji = emojiList
								};
							}
							else
							{
								announcementItem = new ChatListItem11(messageType, announcement, userImage, sender, ChatListItem11.SendOrReceiveContentType.Notice, sendeinickname, datetime, 1);
							}
							// Announcement entries take the caller's success value after being
							// constructed with 1.
							announcementItem.Success = success;
							this._ChatPanel1.Items.Add(announcementItem);
						}
						else if (content.Contains("link={") && content.Contains("title"))
						{
							try
							{
								// "link={".Length - 1 is 5, so the text from index 5 on is kept.
								// When content starts with that prefix, this leaves JSON beginning
								// at its '{'. Escaped quotes are unescaped before deserializing.
								content = content.Substring("link={".Length - 1);
								content = content.Replace("\\\"", "\"");
								ContentShare contentShare = JsonConvert.DeserializeObject<ContentShare>(content);
								string title = contentShare.title;
								string shareContent = contentShare.content;
								string imageUrl = contentShare.imageUrl;
								string url = contentShare.url;
								// A missing preview image falls back to the share-link resource.
								// Any parse or construction exception is swallowed, so a malformed
								// share adds no entry at all.
								if (Contentimg == null)
								{
									Contentimg = Resources.fen_xiang_lian_jie_tu_pian;
								}
								ChatListItem11 shareItem = new ChatListItem11(messageType, userImage, Contentimg, sender, title, shareContent, url, imageUrl, sendeinickname, datetime);
								this._ChatPanel1.Items.Add(shareItem);
							}
							catch
							{
							}
						}
						else if (content.Contains("notice="))
						{
							// The prefix is cut by length alone, so 'notice=abc' yields 'abc'.
							// Contains matches the prefix anywhere, but the cut assumes it starts
							// at index 0.
							int prefixLength = "notice=".Length;
							string noticeText = content.Substring(prefixLength);
							ChatListItem11 noticeTextItem = new ChatListItem11(messageType, noticeText, userImage, sender, ChatListItem11.SendOrReceiveContentType.Notice, sendeinickname, datetime, 1);
							this._ChatPanel1.Items.Add(noticeTextItem);
						}
						else
						{
							ChatListItem11 chatListItem = null;
							// Emoji tokens are replaced before expression tokens, and both share
							// one counter. Placeholder numbers therefore index the combined
							// ListEmoji in replacement order.
							if (content.Contains("[Emoji") || content.Contains("[Expression"))
							{
								List<Image> emojiList = new List<Image>();
								int emojiIndex = 0;
								Assembly entryAssembly = Assembly.GetEntryAssembly();
								ResourceManager resourceManager = new ResourceManager("solnotra.Properties.Emoji", entryAssembly);
								while (content.Contains("[Emoji"))
								{
									int start = content.IndexOf("[Emoji");
									int end = content.IndexOf("]", start);
									if (end != -1 && end > start)
									{
										string token = content.Substring(start, end - start + 1);
										string name = token.Substring(7, token.Length - 1 - 7);
										name = Path.GetFileNameWithoutExtension(name);
										Image image = (Image)resourceManager.GetObject(name);
										if (image == null)
										{
											image = Emoji.bells_01_01;
										}
										emojiList.Add(image);
										content = content.Replace(token, "[表情符号" + emojiIndex.ToString() + "]");
										emojiIndex++;
									}
									else
									{
										break;
									}
								}
								// Expression names start right after the 11-character
								// '[Expression' marker. '[Expressiona1.png]' gives 'a1.png', then
								// 'a1', which is looked up in the IosExpression resources.
								resourceManager = new ResourceManager("solnotra.Properties.IosExpression", entryAssembly);
								while (content.Contains("[Expression"))
								{
									int start = content.IndexOf("[Expression");
									int end = content.IndexOf("]", start);
									if (end != -1 && end > start)
									{
										string token = content.Substring(start, end - start + 1);
										string name = token.Substring(11, token.Length - 1 - 11);
										name = Path.GetFileNameWithoutExtension(name);
										Image image = (Image)resourceManager.GetObject(name);
										if (image == null)
										{
											image = Emoji.bells_01_01;
										}
										emojiList.Add(image);
										content = content.Replace(token, "[表情符号" + emojiIndex.ToString() + "]");
										emojiIndex++;
									}
									else
									{
										break;
									}
								}
								GC.Collect();
								Dictionary<int, int> urlInfos = new Dictionary<int, int>();
								List<string> releatedUrls = new List<string>();
								// URLs are located after placeholder substitution, so the
								// positions put into urlInfos refer to the text the entry
								// displays.
								this.GetUrlForFuHao(content, ref urlInfos, ref releatedUrls);
								chatListItem = new ChatListItem11(messageType, content, userImage, sender, sendeinickname, datetime)
								{
									ListEmoji = emojiList,
									ReleatedUrl = releatedUrls,
									ReleatedUrlLocationIndex = urlInfos
								};
							}
							else
							{
								chatListItem = new ChatListItem11(messageType, content, userImage, sender, sendeinickname, datetime, 1);
								List<string> urls = new List<string>();
								this.JudgeUrl(content, ref urls);
								if (urls.Count > 0)
								{
									if (urls != null && urls.Count > 0)
									{
										Dictionary<int, int> urlIndexes = new Dictionary<int, int>();
										// Each URL maps its start index to its inclusive end
										// index. A start already taken by an identical earlier URL
										// makes the search continue past it. For 'see a.com and
										// a.com' with two 'a.com' hits the map becomes 4→8 and
										// 14→18.
										for (int i = 0; i < urls.Count; i++)
										{
											int urlStart = content.IndexOf(urls[i]);
											while (urlStart != -1 && urlIndexes.ContainsKey(urlStart))
											{
												urlStart = content.IndexOf(urls[i], urlStart + 1);
											}
											int urlLength = urls[i].Length;
											urlIndexes.Add(urlStart, urlLength + urlStart - 1);
										}
										// The map is rebuilt in ascending start order, and the URL
										// list is refilled from content in that order.
										// ReleatedUrl[i] and the i-th location entry then describe
										// the same link.
										Dictionary<int, int> reIndexDic = (from o in urlIndexes
										orderby o.Key
										select o).ToDictionary((KeyValuePair<int, int> o) => o.Key, (KeyValuePair<int, int> p) => p.Value);
										chatListItem.ReleatedUrlLocationIndex = reIndexDic;
										urls.Clear();
										foreach (int key in reIndexDic.Keys)
										{
											string foundUrl = content.Substring(key, reIndexDic[key] - key + 1);
											urls.Add(foundUrl);
										}
									}
									chatListItem.ReleatedUrl = urls;
								}
							}
							// Mention data is attached only to plain and emoji text entries, never
							// to the other kinds.
							chatListItem.AtItem = atitem;
							chatListItem.AtMySelf = atmyself;
							this._ChatPanel1.Items.Add(chatListItem);
						}
					}
					else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddVoice)
					{
						// The voice icon depends on whether sender equals the logged-in member id,
						// not on IsMySelf, so the icon and the bubble side come from different
						// inputs.
						Image voiceImage = Resources.dui_fang_yu_yin_3;
						if (sender == Func.PersonInfo.memId)
						{
							voiceImage = Resources.wo_fang_yu_yin_3;
						}
						ChatListItem11 voiceItem = new ChatListItem11(messageType, userImage, voiceImage, time, Resources.wei_du_yu_yin, false, "", sender, sendeinickname, datetime, 1);
						this._ChatPanel1.Items.Add(voiceItem);
					}
					// This runs after every type, including branches that added nothing, and
					// refreshes the panel's nickname for this sender with the possibly blanked
					// nickname.
					this._ChatPanel1.UpdatenNickName(sender, sendeinickname);
				}));
				return;
			}
			// The direct path for callers already on the UI thread repeats the invoked body step
			// by step. It differs only in where some entries get their Nickname assigned.
			this._ChatPanel1.RealVScrollPos = "1";
			if (totalSeconds >= 60)
			{
				ChatListItem11 timeItem = new ChatListItem11(ChatListItem11.MessageType.SystemTip, Convert.ToDateTime(datetime).ToString("yyyy-MM-dd HH:mm:ss"));
				this._ChatPanel1.Items.Add(timeItem);
				if (!string.IsNullOrEmpty(datetime))
				{
					this.LatestRecord = Convert.ToDateTime(datetime);
				}
			}
			// messageKind changes again only in the notice-info branch, where it becomes
			// SystemTip.
			ChatListItem11.MessageType messageKind = ChatListItem11.MessageType.Receive;
			if (IsMySelf)
			{
				messageKind = ChatListItem11.MessageType.Send;
				sendeinickname = "";
			}
			if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddFile)
			{
				RecordFileInfo recordFileInfo = JsonConvert.DeserializeObject<RecordFileInfo>(content.Substring(3, content.Length - 4));
				ChatListItem11.SendOrReceiveContentType fileContentType = ChatListItem11.SendOrReceiveContentType.File;
				if (recordFileInfo.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
				{
					fileContentType = ChatListItem11.SendOrReceiveContentType.Folder;
				}
				else if (recordFileInfo.FileType == _ChatPanel.ResourceTool.FileType.pic.ToString())
				{
					fileContentType = ChatListItem11.SendOrReceiveContentType.PictureFile;
				}
				ChatListItem11 fileItem = new ChatListItem11(messageKind, datetime, fileContentType, recordFileInfo.FileName, "", Contentimg, recordFileInfo.FilePath, userImage, recordFileInfo.FileSize, this.fName, "0")
				{
					Memid = sender,
					Success = 1
				};
				fileItem.Nickname = sendeinickname;
				this._ChatPanel1.Items.Add(fileItem);
			}
			else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddVideo)
			{
				RecordFileInfo videoFileInfo = JsonConvert.DeserializeObject<RecordFileInfo>(content.Substring(3, content.Length - 4));
				ChatListItem11 videoItem = new ChatListItem11(messageKind, datetime, ChatListItem11.SendOrReceiveContentType.Video, videoFileInfo.FileName, "", Contentimg, videoFileInfo.FilePath, userImage, videoFileInfo.FileSize, this.fName, "0")
				{
					Memid = sender,
					Success = 1,
					Nickname = sendeinickname
				};
				this._ChatPanel1.Items.Add(videoItem);
			}
			else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddImage)
			{
				ChatListItem11.SendOrReceiveContentType imageContentType = ChatListItem11.SendOrReceiveContentType.Image;
				ChatListItem11 imageItem = new ChatListItem11(messageKind, userImage, Contentimg, sendfilename, sender, imageContentType, sendeinickname, datetime, 1);
				this._ChatPanel1.Items.Add(imageItem);
			}
			else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddLocation)
			{
				ChatListItem11.SendOrReceiveContentType locationContentType = ChatListItem11.SendOrReceiveContentType.Location;
				string[] locationParts = content.Substring(5, content.IndexOf("]") - 5).Split(new char[]
				{
					':'
				});
				PointF point = new PointF((float)Convert.ToDouble(locationParts[1]), (float)Convert.ToDouble(locationParts[2]));
				ChatListItem11 locationItem = new ChatListItem11(messageKind, userImage, Contentimg, sender, locationContentType, point, locationParts[3], sendeinickname, datetime);
				this._ChatPanel1.Items.Add(locationItem);
			}
			else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddBussinessCard)
			{
				string[] cardParts = content.Split(new char[]
				{
					','
				});
				if (cardParts.Length > 2 && !string.IsNullOrEmpty(cardParts[1]))
				{
					string fileName = cardParts[1] + ".jpg";
					// The phone argument is always overwritten here, and it becomes empty when the
					// card has exactly three parts.
					phone = "";
					if (cardParts.Length > 3)
					{
						phone = cardParts[3];
					}
					this.imageList2.Images.Clear();
					imageExists = false;
					bool cardMarked = false;
					if (cardParts != null && cardParts.Length > 5 && cardParts[5] == "1")
					{
						cardMarked = true;
					}
					ChatListItem11 cardItem = new ChatListItem11(messageKind, userImage, Contentimg, sender, cardParts[1], cardParts[2], phone, sendeinickname, fileName, ChatListItem11.SendOrReceiveContentType.BusinessCard, datetime, 1, imageExists, cardMarked)
					{
						Success = success
					};
					this._ChatPanel1.Items.Add(cardItem);
				}
			}
			else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddNoticeInfo)
			{
				messageKind = ChatListItem11.MessageType.SystemTip;
				ChatListItem11 noticeItem = new ChatListItem11(messageKind, content)
				{
					Nickname = sendeinickname
				};
				this._ChatPanel1.Items.Add(noticeItem);
			}
			else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddText)
			{
				if (content.Contains("[公告") && content.Contains("]"))
				{
					string announcement = content.Substring(3, content.Length - 4);
					ChatListItem11 announcementItem = null;
					// An announcement containing the word Emoji becomes a NoticeWithEmoji entry;
					// otherwise it becomes a plain Notice entry.
					if (announcement.Contains("Emoji"))
					{
						List<Image> emojiList = new List<Image>();
						int emojiIndex = 0;
						Assembly entryAssembly = Assembly.GetEntryAssembly();
						ResourceManager resourceManager = new ResourceManager("solnotra.Properties.Emoji", entryAssembly);
						while (announcement.Contains("[Emoji"))
						{
							int start = announcement.IndexOf("[Emoji");
							int end = announcement.IndexOf("]", start);
							if (end != -1 && end > start)
							{
								string token = announcement.Substring(start, end - start + 1);
								string name = token.Substring(7, token.Length - 1 - 7);
								name = Path.GetFileNameWithoutExtension(name);
								Image image = (Image)resourceManager.GetObject(name);
								if (image == null)
								{
									image = Emoji.bells_01_01;
								}
								emojiList.Add(image);
								announcement = announcement.Replace(token, "[表情符号" + emojiIndex.ToString() + "]");
								emojiIndex++;
							}
							else
							{
								break;
							}
						}
						announcementItem = new ChatListItem11(messageKind, announcement, userImage, sender, ChatListItem11.SendOrReceiveContentType.NoticeWithEmoji, sendeinickname, datetime, 1)
						{
							ListEmoji = emojiList
						};
					}
					else
					{
						announcementItem = new ChatListItem11(messageKind, announcement, userImage, sender, ChatListItem11.SendOrReceiveContentType.Notice, sendeinickname, datetime, 1);
					}
					announcementItem.Success = success;
					this._ChatPanel1.Items.Add(announcementItem);
				}
				else if (content.Contains("link={") && content.Contains("title"))
				{
					// Nothing inside the try touches the panel until the entry is fully built, so
					// a failing parse leaves the list unchanged.
					try
					{
						content = content.Substring("link={".Length - 1);
						content = content.Replace("\\\"", "\"");
						ContentShare contentShare = JsonConvert.DeserializeObject<ContentShare>(content);
						string title = contentShare.title;
						string shareContent = contentShare.content;
						string imageUrl = contentShare.imageUrl;
						string url = contentShare.url;
						if (Contentimg == null)
						{
							Contentimg = Resources.fen_xiang_lian_jie_tu_pian;
						}
						ChatListItem11 shareItem = new ChatListItem11(messageKind, userImage, Contentimg, sender, title, shareContent, url, imageUrl, sendeinickname, datetime);
						this._ChatPanel1.Items.Add(shareItem);
					}
					catch
					{
					}
				}
				else if (content.Contains("notice="))
				{
					int prefixLength = "notice=".Length;
					string noticeText = content.Substring(prefixLength);
					ChatListItem11 noticeTextItem = new ChatListItem11(messageKind, noticeText, userImage, sender, ChatListItem11.SendOrReceiveContentType.Notice, sendeinickname, datetime, 1)
					{
						Nickname = sendeinickname
					};
					this._ChatPanel1.Items.Add(noticeTextItem);
				}
				else
				{
					ChatListItem11 chatListItem = null;
					// Text holding only '[Expression' tokens also takes this branch. The Emoji
					// loop then does nothing, and the list holds only expression images.
					if (content.Contains("[Emoji") || content.Contains("[Expression"))
					{
						List<Image> emojiList = new List<Image>();
						int emojiIndex = 0;
						Assembly entryAssembly = Assembly.GetEntryAssembly();
						ResourceManager resourceManager = new ResourceManager("solnotra.Properties.Emoji", entryAssembly);
						while (content.Contains("[Emoji"))
						{
							int start = content.IndexOf("[Emoji");
							int end = content.IndexOf("]", start);
							if (end != -1 && end > start)
							{
								string token = content.Substring(start, end - start + 1);
								string name = token.Substring(7, token.Length - 1 - 7);
								name = Path.GetFileNameWithoutExtension(name);
								Image image = (Image)resourceManager.GetObject(name);
								if (image == null)
								{
									image = Emoji.bells_01_01;
								}
								emojiList.Add(image);
								content = content.Replace(token, "[表情符号" + emojiIndex.ToString() + "]");
								emojiIndex++;
							}
							else
							{
								break;
							}
						}
						resourceManager = new ResourceManager("solnotra.Properties.IosExpression", entryAssembly);
						while (content.Contains("[Expression"))
						{
							int start = content.IndexOf("[Expression");
							int end = content.IndexOf("]", start);
							if (end != -1 && end > start)
							{
								string token = content.Substring(start, end - start + 1);
								string name = token.Substring(11, token.Length - 1 - 11);
								name = Path.GetFileNameWithoutExtension(name);
								Image image = (Image)resourceManager.GetObject(name);
								if (image == null)
								{
									image = Emoji.bells_01_01;
								}
								emojiList.Add(image);
								content = content.Replace(token, "[表情符号" + emojiIndex.ToString() + "]");
								emojiIndex++;
							}
							else
							{
								break;
							}
						}
						GC.Collect();
						Dictionary<int, int> urlInfos = new Dictionary<int, int>();
						List<string> releatedUrls = new List<string>();
						this.GetUrlForFuHao(content, ref urlInfos, ref releatedUrls);
						chatListItem = new ChatListItem11(messageKind, content, userImage, sender, sendeinickname, datetime)
						{
							ListEmoji = emojiList,
							ReleatedUrl = releatedUrls,
							ReleatedUrlLocationIndex = urlInfos
						};
					}
					else
					{
						chatListItem = new ChatListItem11(messageKind, content, userImage, sender, sendeinickname, datetime, 1);
						List<string> urls = new List<string>();
						this.JudgeUrl(content, ref urls);
						// When JudgeUrl finds nothing, urls stays empty and ReleatedUrl and its
						// location map are left unset on the entry.
						if (urls.Count > 0)
						{
							if (urls != null && urls.Count > 0)
							{
								Dictionary<int, int> urlIndexes = new Dictionary<int, int>();
								for (int i = 0; i < urls.Count; i++)
								{
									int urlStart = content.IndexOf(urls[i]);
									while (urlStart != -1 && urlIndexes.ContainsKey(urlStart))
									{
										urlStart = content.IndexOf(urls[i], urlStart + 1);
									}
									int urlLength = urls[i].Length;
									urlIndexes.Add(urlStart, urlLength + urlStart - 1);
								}
								Dictionary<int, int> reIndexDic = (from o in urlIndexes
								orderby o.Key
								select o).ToDictionary((KeyValuePair<int, int> o) => o.Key, (KeyValuePair<int, int> p) => p.Value);
								chatListItem.ReleatedUrlLocationIndex = reIndexDic;
								urls.Clear();
								foreach (int key in reIndexDic.Keys)
								{
									string foundUrl = content.Substring(key, reIndexDic[key] - key + 1);
									urls.Add(foundUrl);
								}
							}
							chatListItem.ReleatedUrl = urls;
						}
						chatListItem.Nickname = sendeinickname;
					}
					chatListItem.AtItem = atitem;
					chatListItem.AtMySelf = atmyself;
					this._ChatPanel1.Items.Add(chatListItem);
				}
			}
			else if (type == solnotra.RightPanel.FriendChat.NewMessageType.AddVoice)
			{
				// Own-side and other-side voice icons are chosen by member id, while the entry's
				// Send or Receive kind comes from IsMySelf.
				Image voiceImage = Resources.dui_fang_yu_yin_3;
				if (sender == Func.PersonInfo.memId)
				{
					voiceImage = Resources.wo_fang_yu_yin_3;
				}
				ChatListItem11 voiceItem = new ChatListItem11(messageKind, userImage, voiceImage, time, Resources.wei_du_yu_yin, false, "", sender, sendeinickname, datetime, 1);
				voiceItem.Nickname = sendeinickname;
				this._ChatPanel1.Items.Add(voiceItem);
			}
			// This runs for every type on this path too, after zero or one message entry has been
			// added, plus a possible time tip.
			this._ChatPanel1.UpdatenNickName(sender, sendeinickname);
		}
	}
}

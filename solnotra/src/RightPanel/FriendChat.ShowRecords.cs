/*
 * Rebuilds the chat panel from one page of stored chat records, merged with whatever was already
 * shown. Records deleted in the database within the page's time range are dropped first. The
 * remaining records become raw list items in Chatitem, with time separators and sender head
 * images. The items shown before are appended after them. The panel is then cleared and refilled:
 * each incoming or System item is turned into a typed item (picture, file, location, voice, card,
 * link or text) according to the markers in its content, and every other item is added as it is.
 * State shared across calls lives in Chatitem, LastChatTime, imageList1, imageList2, _ChatPanel1
 * and Func.ListOssFileTask, and head images that could not be served from cache are refreshed by
 * asynchronous queries at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using solnotra.Properties;
using solnotra.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace solnotra.RightPanel
{
	public partial class FriendChat : UserControl
	{
		/// <summary>
		/// Expects ss in ascending time order, with each MsgID parseable as a timestamp, because
		/// the first and last records bound the deletion query. Deleted records are removed from
		/// the caller's list itself, not from a copy.
		/// </summary>
		private void Contrust(List<XmlHelper4.ChatRecord> ss)
		{
			// Any exception in the rebuild is swallowed by the outer catch and the rest is
			// skipped. After _ChatPanel1.Items.Clear the panel keeps only the items added before
			// the failure.
			try
			{
				if (ss.Count > 0)
				{
					// The range runs from 1 ms before the first record's MsgID to 1 ms after the
					// last, written with milliseconds. For example, 10:00:00.500 and 10:05:00.200
					// give the bounds 10:00:00.499 and 10:05:00.201.
					var dateTime = Convert.ToDateTime(ss[0].MsgID);
					dateTime = dateTime.AddMilliseconds(-1.0);
					var minvalue = dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
					dateTime = Convert.ToDateTime(ss[ss.Count - 1].MsgID);
					dateTime = dateTime.AddMilliseconds(1.0);
					var maxvalue = dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
					var groupFlag = "";
					var groupId = "";
					var friendId = "";
					if (IsQun)
					{
						groupFlag = "1";
						groupId = memid;
					}
					else
					{
						groupFlag = "0";
						friendId = memid;
					}
					// groupFlag "1" with the group id, or "0" with the friend id, selects which
					// conversation's deleted MsgIDs are returned for that range.
					var deleteAllRecord =
						XmlHelper4.GetDeleteAllRecord(Func.DeleteOneRecord, Func.database, groupFlag, groupId, friendId,
							minvalue, maxvalue);
					// Only the first record whose MsgID equals each deleted ID is removed.
					for (var i = 0; i < deleteAllRecord.Count; i++)
					{
						var chatRecord = ss.Where(delegate(XmlHelper4.ChatRecord item1)
							{
								return item1.MsgID == deleteAllRecord[i];
							})
							.FirstOrDefault();
						if (chatRecord != null)
						{
							ss.Remove(chatRecord);
						}
					}
				}

				// The head-image cache is emptied on every rebuild, so it only saves repeat
				// lookups within one page.
				imageList1.Images.Clear();
				_ChatPanel1.FirstLoad = true;
				var chatListItem = new _ChatPanel.Chatpanel11.ChatListItem11(
					_ChatPanel.Chatpanel11.ChatListItem11.MessageType.End, "", null, "", "", "", 1);
				// Items already on screen are kept so they can be appended after this page, which
				// sits earlier in time.
				// The messages sent and received since the chat was opened (Send/Receive) are on the panel only, not in
				// Chatitem: they stay after it too, unless this page holds their records.
				var pageIds = new HashSet<string>(ss.Select(r => r.MsgID).Concat(ss.Select(r => r.NewMsgId)));
				// The previous Chatitem entries come first, then the live Send/Receive panel
				// items, and they are appended in that order after the new page.
				var oldItems = Chatitem.Concat(_ChatPanel1.Items.Cast<_ChatPanel.Chatpanel11.ChatListItem11>().Where(item =>
					(item.messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Send || item.messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive)
					&& !Chatitem.Contains(item) && !pageIds.Contains(item.MsgID))).ToArray();
				// Chatitem is replaced only after oldItems has taken a snapshot of its old
				// contents.
				Chatitem = new List<_ChatPanel.Chatpanel11.ChatListItem11>();
				// lastTimeMark tracks the most recent separator added for this page. When ss is
				// empty it stays at the current time, which the merge step below relies on.
				DateTime lastTimeMark = DateTime.Now;
				var itemCount = 0;
				var missingHeadIds = new List<string>();
				for (var i = 0; i < ss.Count; i++)
				{
					var isCacheImg = false;
					Image image = null;
					var otherName = ss[i].SenderName;
					var headMemid = "";
					// RecordType1 0 takes the head of the sender in a group or of the friend in a
					// private chat, and 1 takes the user's own head. Any other value leaves
					// headMemid empty, so no image is looked up.
					if (ss[i].RecordType1 == 0)
					{
						if (IsQun)
						{
							headMemid = ss[i].sender;
						}
						else
						{
							headMemid = memid;
							otherName = "";
						}
					}
					else if (ss[i].RecordType1 == 1)
					{
						headMemid = Func.PersonInfo.memId;
						otherName = "";
					}
					else if (ss[i].RecordType1 == -2)
					{
						headMemid = "";
					}

					if (!string.IsNullOrEmpty(headMemid))
					{
						// A head already fetched earlier in this page is reused from imageList1,
						// and the item is marked as holding a cached image.
						if (imageList1.Images.ContainsKey(headMemid))
						{
							image = imageList1.Images[headMemid];
							isCacheImg = true;
						}
						else
						{
							// GetUserImage reports through isCacheImg whether a real image was
							// found. A cached image is stored under its member id, while a missing
							// one gets the default image and its id is queued once for a refresh
							// at the end.
							image = Func.GetUserImage(headMemid, Resources.yong_hu_tou_xiang_xiao, ref isCacheImg);
							if (isCacheImg)
							{
								imageList1.Images.Add(headMemid, image);
								image = imageList1.Images[headMemid];
							}
							else if (!missingHeadIds.Contains(headMemid))
							{
								missingHeadIds.Add(headMemid);
							}
						}
					}

					var chattime = ss[i].chattime;
					var chatDateTime = Convert.ToDateTime(chattime);
					// Chatitem is empty only for the first record, since every iteration adds at
					// least the record item. The first record therefore always gets a time
					// separator.
					if (Chatitem.Count == 0)
					{
						var dateTime = Convert.ToDateTime(chattime);
						var timeText = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
						chatListItem = new _ChatPanel.Chatpanel11.ChatListItem11(
							_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Time, timeText, null, "", "", "", 1);
						lastTimeMark = chatDateTime;
						Chatitem.Add(chatListItem);
						itemCount++;
					}
					else if (i == 0)
					{
						var dateTime = Convert.ToDateTime(chattime);
						var timeText = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
						chatListItem = new _ChatPanel.Chatpanel11.ChatListItem11(
							_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Time, timeText, null, "", "", "", 1);
						Chatitem.Add(chatListItem);
						LastChatTime = chatDateTime;
						lastTimeMark = chatDateTime;
						itemCount++;
					}
					else
					{
						var dateTime = Convert.ToDateTime(chattime);
						var timeText = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
						// The gap is measured from the previous record, not from the last
						// separator, so a chain of replies each under a minute apart gets no new
						// separator. For example, records at 10:00:00 and 10:01:30 are 90 s apart,
						// which is more than 60, so a separator is added.
						if (chatDateTime.Subtract(LastChatTime).TotalSeconds > 60.0)
						{
							chatListItem = new _ChatPanel.Chatpanel11.ChatListItem11(
								_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Time, timeText, null, "", "", "", 1);
							chatListItem.HeadImage = image;
							Chatitem.Add(chatListItem);
							lastTimeMark = chatDateTime;
							itemCount++;
						}
					}

					// Records of type 0 become Other, with the group sender or the friend as
					// sender, and -2 becomes a Time item. Every other type stays System with the
					// user's own memId.
					var messageType = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.System;
					var senderMemid = Func.PersonInfo.memId;
					if (ss[i].RecordType1 == 0)
					{
						messageType = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Other;
						if (IsQun)
						{
							senderMemid = ss[i].sender;
						}
						else
						{
							senderMemid = memid;
						}
					}
					else if (ss[i].RecordType1 == -2)
					{
						messageType = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Time;
					}

					var recordItem = new _ChatPanel.Chatpanel11.ChatListItem11(messageType, ss[i].chatrecord, image,
						senderMemid, ss[i].SenderName, ss[i].MsgID, ss[i].success);
					recordItem.LinkUrl = ss[i].OutUrl;
					recordItem.Nickname = otherName;
					recordItem.HeadImageProcess = isCacheImg;
					// Memid is taken from the record's sender field even though the constructor
					// was given senderMemid.
					recordItem.Memid = ss[i].sender;
					if (!string.IsNullOrEmpty(ss[i].AtItem))
					{
						recordItem.AtItem = new Dictionary<string, string>();
						var atNames = ss[i].AtItem;
						var atMemids = ss[i].AtItemMemid;
						var separator = new[] {'{', '#'};
						// Both strings are split on '{' and '#' and paired by index. For example,
						// "{m1#m2" and "{n1#n2" both give three parts, the empty first part is
						// skipped, and the result maps m1 to n1 and m2 to n2.
						var memidParts = atMemids.Split(separator);
						var nameParts = atNames.Split(separator);
						// If the part counts differ, the @ dictionary stays empty, but AtMySelf is
						// still copied.
						if (nameParts.Length == memidParts.Length)
						{
							for (var j = 0; j < memidParts.Length; j++)
							{
								if (!string.IsNullOrEmpty(memidParts[j]))
								{
									recordItem.AtItem.Add(memidParts[j], nameParts[j]);
								}
							}
						}

						recordItem.AtMySelf = ss[i].AtMySelf;
					}

					Chatitem.Add(recordItem);
					itemCount++;
					// Updating LastChatTime after each record is what makes the 60-second check
					// above compare neighbouring records.
					LastChatTime = chatDateTime;
				}

				// If the first carried-over item is a time separator less than 60 s after this
				// page's last separator, it is left out so that two labels do not stand side by
				// side. For example, with lastTimeMark at 10:00:00 and an old separator at
				// 10:00:40, the gap is 40 s and the separator is skipped.
				var skipCount = 0;
				if (oldItems.Length != 0)
				{
					try
					{
						// Only a separator's content parses as a date. For any other item the
						// parse throws, the catch leaves skipCount at 0 and every old item is
						// kept. When ss was empty, lastTimeMark is the current time, so the gap is
						// negative and a leading old separator is dropped.
						var time = Convert.ToDateTime(oldItems[0].MessageContent);
						var gap = time - lastTimeMark;
						if (gap.TotalSeconds < 60.0)
						{
							skipCount = 1;
						}
					}
					catch
					{
					}
				}

				for (var i = skipCount; i < oldItems.Length; i++)
				{
					Chatitem.Add(oldItems[i]);
				}

				_ChatPanel1.Items.Clear();
				// A page that is empty or holds fewer than OnceNum records hides the "more"
				// control. A full page shows ViewShowMore while CurrentShowPage is below
				// maxshowpage, and NoMore after that.
				if (ss.Count == 0)
				{
					_ChatPanel1.ShowLoadingOrMore =
						_CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.None;
				}
				else if (ss.Count < OnceNum)
				{
					_ChatPanel1.ShowLoadingOrMore =
						_CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.None;
				}
				else if (CurrentShowPage < maxshowpage)
				{
					_ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType
						.ViewShowMore;
				}
				else
				{
					_ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType
						.NoMore;
				}

				// Page 1 uses the marker "1". A later page points at its last record's MsgID,
				// which marks where the earlier page ends and the previously shown content
				// resumes.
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

				// The End item and the "more" Tip item are added before any message, so they head
				// the panel's item list.
				chatListItem = new _ChatPanel.Chatpanel11.ChatListItem11(
					_ChatPanel.Chatpanel11.ChatListItem11.MessageType.End, "", null, "", "", "", 1);
				_ChatPanel1.Items.Add(chatListItem);
				chatListItem = new _ChatPanel.Chatpanel11.ChatListItem11(
					_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Tip, "查看更多消息",
					Resources.cha_kan_geng_duo_xiao_xi, "", "", "", 1);
				_ChatPanel1.Items.Add(chatListItem);
				// The content checks run in this order and the first match wins. For example, a
				// content holding both "[图片" and "[文件" is treated as a picture.
				for (var i = 0; i < Chatitem.Count; i++)
				{
					if (Chatitem[i].messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Other ||
					    Chatitem[i].messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.System)
					{
						var sourceItem = Chatitem[i];
						var messageContent = Chatitem[i].MessageContent;
						var imagePath = "";
						// "[表情" also matches "[表情包", which is excluded here so that custom
						// stickers reach their own branch further down.
						if ((messageContent.Contains("[图片") ||
						    (messageContent.Contains("[表情") && !messageContent.Contains("[表情包"))) && messageContent.Contains("]"))
						{
							// Offset 3 assumes the content starts with the three-character marker.
							// For example, "[图片abc.jpg]" has its "]" at index 10, so Substring(3,
							// 7) gives "abc.jpg".
							var textToFind = messageContent.Substring(3, messageContent.IndexOf("]") - 3);
							Image img = Resources.tu_pian_yi_shi_xiao;
							if (messageContent.Contains("[图片"))
							{
								imagePath = Path.Combine(Func.ChatPersonImagePath, textToFind);
								img = File.Exists(imagePath)
									? Func.ReadImageFile(imagePath)
									: Resources.tu_pian_yi_shi_xiao;
							}
							else
							{
								var expressionName = Path.GetFileNameWithoutExtension(textToFind);
								// A built-in expression is looked up in the Emoji resources by
								// file name without extension, and a missing name falls back to
								// the placeholder picture. imagePath stays empty for expressions.
								img = solnotra.Properties.Emoji.ResourceManager.GetObject(expressionName) as Image;
								if (img == null)
								{
									img = Resources.tu_pian_yi_shi_xiao;
								}
							}

							var contentType =
								_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType
									.PictureMessage;
							var pictureItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
								Chatitem[i].HeadImage, img, imagePath, Chatitem[i].Memid, contentType, Chatitem[i].Nickname,
								Chatitem[i].MsgID, Chatitem[i].Success);
							pictureItem.HeadImageProcess = Chatitem[i].HeadImageProcess;
							_ChatPanel1.Items.Add(pictureItem);
						}
						else if (messageContent.Contains("[文件") && messageContent.Contains("]"))
						{
							try
							{
								// This strips the three-character marker and the final character,
								// leaving the JSON between them. Malformed JSON throws, is logged
								// below, and no item is added for this record.
								var fileJson = messageContent.Substring(3, messageContent.Length - 4);
								var jobject = JObject.Parse(fileJson);
								var recordFileInfo =
									JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(fileJson);
								var displayName = recordFileInfo.FileName;
								// For state "3" the name is taken from SavePath instead of
								// FileName.
								if (recordFileInfo.State == "3")
								{
									displayName = Path.GetFileName(recordFileInfo.SavePath);
								}

								var transferState = _ChatPanel.ResourceTool.TransferState.Normal;
								// The same state code maps differently depending on PcSend. With
								// PcSend "1", "1" means Loadfail and "2" means Complete. Otherwise
								// "1" means SendFail and "2" or "3" means SendSuccess. Unlisted
								// codes map to Normal.
								if (recordFileInfo.PcSend == "1")
								{
									if (recordFileInfo.State == "-2")
									{
										transferState = _ChatPanel.ResourceTool.TransferState.Cancel;
									}
									else if (recordFileInfo.State == "-1")
									{
										transferState = _ChatPanel.ResourceTool.TransferState.Loadfail;
									}
									else if (recordFileInfo.State == "0")
									{
										transferState = _ChatPanel.ResourceTool.TransferState.Normal;
									}
									else if (recordFileInfo.State == "1")
									{
										transferState = _ChatPanel.ResourceTool.TransferState.Loadfail;
									}
									else if (recordFileInfo.State == "2")
									{
										transferState = _ChatPanel.ResourceTool.TransferState.Complete;
									}
									else if (recordFileInfo.State == "4")
									{
										transferState = _ChatPanel.ResourceTool.TransferState.Transfering;
									}
									else
									{
										transferState = _ChatPanel.ResourceTool.TransferState.Normal;
									}
								}
								else if (recordFileInfo.State == "-2")
								{
									transferState = _ChatPanel.ResourceTool.TransferState.Cancel;
								}
								else if (recordFileInfo.State == "-1")
								{
									transferState = _ChatPanel.ResourceTool.TransferState.SendFail;
								}
								else if (recordFileInfo.State == "0")
								{
									transferState = _ChatPanel.ResourceTool.TransferState.Normal;
								}
								else if (recordFileInfo.State == "1")
								{
									transferState = _ChatPanel.ResourceTool.TransferState.SendFail;
								}
								else if (recordFileInfo.State == "2" || recordFileInfo.State == "3")
								{
									transferState = _ChatPanel.ResourceTool.TransferState.SendSuccess;
								}
								else if (recordFileInfo.State == "4")
								{
									transferState = _ChatPanel.ResourceTool.TransferState.UploadFail;
								}
								else
								{
									transferState = _ChatPanel.ResourceTool.TransferState.Normal;
								}

								// A folder record gets the folder icon and FolderMessage. Every
								// other file type is handled in the else branch.
								if (recordFileInfo.FileType == Convert.ToString(_ChatPanel.ResourceTool.FileType.wjj))
								{
									var fileItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
										Chatitem[i].MsgID,
										_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.FolderMessage, displayName,
										recordFileInfo.SavePath, Resources.wjj, recordFileInfo.FilePath,
										Chatitem[i].HeadImage, recordFileInfo.FileSize, "", recordFileInfo.PcSend);
									fileItem.HeadImageProcess = Chatitem[i].HeadImageProcess;
									fileItem.Memid = Chatitem[i].Memid;
									fileItem.FileTransferState = transferState;
									fileItem.Success = Chatitem[i].Success;
									// A failed record whose message still has a pending entry in
									// Func.ListOssFileTask is shown as successful, since its
									// transfer is still tracked.
									if (fileItem.Success != 1 && recordFileInfo.PcSend == "1" &&
									    Chatitem[i].Success != 1 &&
									    Func.ListOssFileTask.FindIndex(delegate(Func.OssFileTask item12)
									    {
										    return item12.msgid == Chatitem[i].MsgID;
									    }) != -1)
									{
										fileItem.Success = 1;
									}

									// Live progress is copied from the matching upload task only
									// when the source item already shows Uploading or Sending. The
									// task key is memid plus "," plus the sender in a group, for
									// example "g1,u2", and "," plus memid in a private chat, for
									// example ",u3".
									if (sourceItem.FileTransferState ==
									    _ChatPanel.ResourceTool.TransferState.Uploading ||
									    sourceItem.FileTransferState == _ChatPanel.ResourceTool.TransferState.Sending)
									{
										string taskMemid = memid + "," + Chatitem[i].Memid;
										if (IsQun)
										{
											taskMemid = memid + "," + Chatitem[i].Memid;
										}
										else
										{
											taskMemid = "," + memid;
										}

										var ossFileTask = Func.ListOssFileTask.Where(delegate(Func.OssFileTask ossitem)
											{
												return ossitem.memid == taskMemid && ossitem.msgid == Chatitem[i].MsgID;
											})
											.FirstOrDefault();
										if (ossFileTask != null)
										{
											fileItem.FileTransferState = ossFileTask.FileTransferState;
											fileItem.LoadingPercent = ossFileTask.percent;
										}
									}

									_ChatPanel1.Items.Add(fileItem);
								}
								else
								{
									// The icon comes from the file type and image name. Video and
									// pic types then replace FileMessage with their own content
									// types.
									var fileImg = Func.GetFileImg(recordFileInfo.FileType, recordFileInfo.ImageName);
									var fileItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
										Chatitem[i].MsgID,
										_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.FileMessage, displayName,
										recordFileInfo.SavePath, fileImg, recordFileInfo.FilePath, Chatitem[i].HeadImage,
										recordFileInfo.FileSize, "", recordFileInfo.PcSend);
									fileItem.HeadImageProcess = Chatitem[i].HeadImageProcess;
									fileItem.Memid = Chatitem[i].Memid;
									fileItem.FileTransferState = transferState;
									if (recordFileInfo.FileType == _ChatPanel.ResourceTool.FileType.video.ToString())
									{
										fileItem.ContentType =
											_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.VideoMessage;
									}

									if (recordFileInfo.FileType == _ChatPanel.ResourceTool.FileType.pic.ToString())
									{
										fileItem.ContentType =
											_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.ImageFileMessage;
									}

									fileItem.Success = Chatitem[i].Success;
									if (fileItem.Success != 1 && recordFileInfo.PcSend == "1" &&
									    Chatitem[i].Success != 1 &&
									    Func.ListOssFileTask.FindIndex(delegate(Func.OssFileTask item12)
									    {
										    return item12.msgid == Chatitem[i].MsgID;
									    }) != -1)
									{
										fileItem.Success = 1;
									}

									if (sourceItem.FileTransferState ==
									    _ChatPanel.ResourceTool.TransferState.Uploading ||
									    sourceItem.FileTransferState == _ChatPanel.ResourceTool.TransferState.Sending)
									{
										string taskMemid = memid + "," + Chatitem[i].Memid;
										if (IsQun)
										{
											taskMemid = memid + "," + Chatitem[i].Memid;
										}
										else
										{
											taskMemid = "," + memid;
										}

										var ossFileTask = Func.ListOssFileTask.Where(delegate(Func.OssFileTask ossitem)
											{
												return ossitem.memid == taskMemid && ossitem.msgid == Chatitem[i].MsgID;
											})
											.FirstOrDefault();
										if (ossFileTask != null)
										{
											fileItem.FileTransferState = ossFileTask.FileTransferState;
											fileItem.LoadingPercent = ossFileTask.percent;
										}
									}

									_ChatPanel1.Items.Add(fileItem);
								}
							}
							catch (Exception ex)
							{
								// The error is written only when Func.LogErrorWrite is set, and in
								// either case this record gets no panel item.
								if (Func.LogErrorWrite)
								{
									DateTime now = DateTime.Now;
									Log.ErrorWrite(now.ToString("HH:mm:ss") + "   " + "Contrust" + ":" + ex.Message);
								}
							}
						}
						else if (messageContent.Contains("[表情包") && messageContent.Contains("]"))
						{
							// The sticker marker is four characters long. For example,
							// "[表情包s.gif]" yields "s.gif", which is looked up under
							// ChatPersonImagePath.
							var fileName = messageContent.Substring(4, messageContent.IndexOf("]") - 4);
							imagePath = Path.Combine(Func.ChatPersonImagePath, fileName);
							Image emojiImage = Resources.tu_pian_yi_shi_xiao;
							if (File.Exists(imagePath))
							{
								emojiImage = Func.ReadImageFile(imagePath);
							}
							else
							{
								emojiImage = Resources.tu_pian_yi_shi_xiao;
							}

							var contentType =
								_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.CustomEmojiMessage;
							var emojiItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
								Chatitem[i].HeadImage, emojiImage, imagePath, Chatitem[i].Memid, contentType, Chatitem[i].Nickname,
								Chatitem[i].MsgID, Chatitem[i].Success);
							emojiItem.HeadImageProcess = Chatitem[i].HeadImageProcess;
							_ChatPanel1.Items.Add(emojiItem);
						}
						else if (messageContent.Contains("[地理定位") && messageContent.Contains("]"))
						{
							// The text between the five-character marker and "]" must hold at
							// least four colon-separated parts: image file, two numbers and a
							// label. For example, "map.png:1.5:2.5:Home" gives the point (1.5,
							// 2.5) with the label "Home". A label that contains ':' is cut at that
							// colon.
							var locationParts = messageContent.Substring(5, messageContent.IndexOf("]") - 5).Split(':');
							imagePath = Path.Combine(Func.ChatPersonImagePath, locationParts[0]);
							Image locationImage = Resources.tu_pian_yi_shi_xiao;
							var contentType =
								_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.PictureMessage;
							// LocationMessage is used only when the map image exists on disk.
							// Otherwise the item falls back to a PictureMessage with the
							// placeholder image.
							if (File.Exists(imagePath))
							{
								locationImage = ReadImageFile(imagePath, Resources.tu_pian_yi_shi_xiao);
								contentType =
									_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.LocationMessage;
							}
							else
							{
								contentType =
									_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.PictureMessage;
								locationImage = Resources.tu_pian_yi_shi_xiao;
							}

							var point = new PointF((float) Convert.ToDouble(locationParts[1]),
								(float) Convert.ToDouble(locationParts[2]));
							var locationItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
								Chatitem[i].HeadImage, locationImage, Chatitem[i].Memid, contentType, point, locationParts[3],
								Chatitem[i].Nickname, Chatitem[i].MsgID);
							locationItem.HeadImageProcess = Chatitem[i].HeadImageProcess;
							_ChatPanel1.Items.Add(locationItem);
						}
						else if (messageContent.Contains("[公告") && messageContent.Contains("]"))
						{
							// This strips the three-character marker and the final character. Any
							// content containing the word "Emoji" goes through the emoji path,
							// even if it has no token.
							var noticeContent = messageContent.Substring(3, messageContent.Length - 4);
							_ChatPanel.Chatpanel11.ChatListItem11 noticeItem = null;
							if (noticeContent.Contains("Emoji") || messageContent.Contains("[Expression"))
							{
								var emojiImages = new List<Image>();
								var emojiIndex = 0;
								var entryAssembly = Assembly.GetEntryAssembly();
								var resourceManager = new ResourceManager("solnotra.Properties.Emoji", entryAssembly);
								// Each "[Emoji…]" token is replaced with an indexed placeholder,
								// and its image is added to the list at that index. string.Replace
								// changes every identical copy at once, so two identical tokens
								// both become "[表情符号0]" and add one image. The loop stops when no
								// "]" follows a token.
								while (noticeContent.Contains("[Emoji"))
								{
									var start = noticeContent.IndexOf("[Emoji");
									var end = noticeContent.IndexOf("]", start);
									if (end != -1 && end > start)
									{
										var token = noticeContent.Substring(start, end - start + 1);
										// The name skips the six-character marker plus one more
										// character and drops the closing "]". A name not found in
										// the resources falls back to Emoji.bells_01_01.
										var emojiName = token.Substring(7, token.Length - 1 - 7);
										emojiName = Path.GetFileNameWithoutExtension(emojiName);
										var emoji = (Image) resourceManager.GetObject(emojiName);
										if (emoji == null)
										{
											emoji = Emoji.bells_01_01;
										}

										emojiImages.Add(emoji);
										noticeContent = noticeContent.Replace(token, "[表情符号" + emojiIndex + "]");
										emojiIndex++;
									}
									else
									{
										break;
									}
								}

								// "[Expression" tokens are resolved from the IosExpression
								// resources. The marker is 11 characters with no extra skip, and
								// numbering continues from the Emoji tokens.
								resourceManager = new ResourceManager("solnotra.Properties.IosExpression", entryAssembly);
								while (noticeContent.Contains("[Expression"))
								{
									var start = noticeContent.IndexOf("[Expression");
									var end = noticeContent.IndexOf("]", start);
									if (end != -1 && end > start)
									{
										var token = noticeContent.Substring(start, end - start + 1);
										var emojiName = token.Substring(11, token.Length - 1 - 11);
										emojiName = Path.GetFileNameWithoutExtension(emojiName);
										var emoji = (Image) resourceManager.GetObject(emojiName);
										if (emoji == null)
										{
											emoji = Emoji.bells_01_01;
										}

										emojiImages.Add(emoji);
										noticeContent = noticeContent.Replace(token, "[表情符号" + emojiIndex + "]");
										emojiIndex++;
									}
									else
									{
										break;
									}
								}

								noticeItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
									noticeContent, Chatitem[i].HeadImage, Chatitem[i].Nickname,
									_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.FuhaoMessage,
									Chatitem[i].Nickname, Chatitem[i].MsgID, Chatitem[i].Success);
								noticeItem.ListEmoji = emojiImages;
							}
							else
							{
								noticeItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
									noticeContent, Chatitem[i].HeadImage, Chatitem[i].Nickname,
									_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.TextMessage,
									Chatitem[i].Nickname, Chatitem[i].MsgID, Chatitem[i].Success);
							}

							noticeItem.Memid = Chatitem[i].Memid;
							noticeItem.HeadImageProcess = Chatitem[i].HeadImageProcess;
							_ChatPanel1.Items.Add(noticeItem);
						}
						else if (messageContent.Contains("[名片") && messageContent.Contains(","))
						{
							// Card fields are comma-separated: [1] is the card's member id, [2]
							// and [3] are passed into the item, and [5] equal to "1" sets
							// isQiyeZhanghao. A card with fewer than three parts or an empty id
							// adds no item.
							var cardParts = messageContent.Split(',');
							Image cardHeadImage = Resources.tou_xiang;
							Image shownHeadImage = Resources.tou_xiang;
							var isCachedHead = false;
							if (cardParts.Length > 2 && !string.IsNullOrEmpty(cardParts[1]))
							{
								cardHeadImage = Func.GetUserImage(cardParts[1], Resources.tou_xiang, ref isCachedHead);
								var imageKey = cardParts[1] + ".jpg";
								var cardExtra = "";
								if (cardParts.Length > 3)
								{
									cardExtra = cardParts[3];
								}

								if (isCachedHead)
								{
									// imageList2 is cleared on each card, so it holds only the
									// current card's head image.
									imageList2.Images.Clear();
									if (!imageList2.Images.ContainsKey(cardParts[1]))
									{
										imageList2.Images.Add(cardParts[1], cardHeadImage);
									}

									shownHeadImage = imageList2.Images[cardParts[1]];
								}

								bool isQiyeZhanghao = false;
								if (cardParts != null && cardParts.Length > 5 && cardParts[5] == "1")
								{
									isQiyeZhanghao = true;
									// The big enterprise icon replaces the head image only when no
									// cached head was found.
									if (!isCachedHead)
									{
										shownHeadImage = Resources.qi_ye_icon_big;
									}
								}

								var cardItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
									Chatitem[i].HeadImage, shownHeadImage, Chatitem[i].Memid, cardParts[1], cardParts[2],
									cardExtra, Chatitem[i].Nickname, imageKey,
									_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.CommendCardMessage,
									Chatitem[i].MsgID, Chatitem[i].Success, isCachedHead, isQiyeZhanghao);
								cardItem.HeadImageProcess = Chatitem[i].HeadImageProcess;
								_ChatPanel1.Items.Add(cardItem);
							}
						}
						else if (messageContent.Contains("[语音消息"))
						{
							if (messageContent.Length > 5)
							{
								// The layout is file;flag;…;duration. For example, "v1;0;12" gives
								// the file v1 under Func.VoicePath, a play flag of "0" (so
								// playstate is false) and a duration of 12. The flag is the single
								// character after the first ';' and the duration is the text after
								// the last ';'.
								var voiceInfo = messageContent.Substring(5, messageContent.IndexOf("]") - 5);
								var voicePath = voiceInfo.Substring(0, voiceInfo.IndexOf(";"));
								voicePath = Path.Combine(Func.VoicePath, voicePath);
								var startIndex = voiceInfo.IndexOf(";");
								var lastIndex = voiceInfo.LastIndexOf(";");
								var playFlag = voiceInfo.Substring(startIndex + 1, 1);
								var durationText = voiceInfo.Substring(lastIndex + 1, voiceInfo.Length - lastIndex - 1);
								var duration = 0;
								var playstate = true;
								if (playFlag == "0")
								{
									playstate = false;
								}

								try
								{
									// A duration that does not parse stays 0.
									duration = Convert.ToInt32(durationText);
								}
								catch
								{
								}

								// System items use the own-side voice image with playstate true
								// and keep their Success value. Other items use the other-side
								// image, the play flag from the content and Success 1.
								if (Chatitem[i].messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.System)
								{
									var voiceItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
										Chatitem[i].HeadImage, Resources.wo_fang_yu_yin_3, duration, Resources.wei_du_yu_yin,
										true, voicePath, Chatitem[i].Memid, Chatitem[i].Nickname, Chatitem[i].MsgID,
										Chatitem[i].Success);
									voiceItem.HeadImageProcess = Chatitem[i].HeadImageProcess;
									_ChatPanel1.Items.Add(voiceItem);
								}
								else
								{
									var voiceItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
										Chatitem[i].HeadImage, Resources.dui_fang_yu_yin_3, duration, Resources.wei_du_yu_yin,
										playstate, voicePath, Chatitem[i].Memid, Chatitem[i].Nickname, Chatitem[i].MsgID, 1);
									voiceItem.HeadImageProcess = Chatitem[i].HeadImageProcess;
									_ChatPanel1.Items.Add(voiceItem);
								}
							}
						}
						else if (messageContent.Contains("link={") && messageContent.Contains("title"))
						{
							try
							{
								// "link={".Length - 1 is 5, so "link=" is cut off and the leading
								// "{" is kept. For example, link={"title":"a"} becomes
								// {"title":"a"}, and its escaped quotes are then unescaped before
								// deserializing. Any failure drops the record from the panel.
								messageContent = messageContent.Substring("link={".Length - 1);
								messageContent = messageContent.Replace("\\\"", "\"");
								var contentShare = JsonConvert.DeserializeObject<ConstructPara.ContentShare>(messageContent);
								var title = contentShare.title;
								var content = contentShare.content;
								var imageUrl = contentShare.imageUrl;
								var url = contentShare.url;
								Image shareImage = Resources.fen_xiang_lian_jie_tu_pian;
								if (!string.IsNullOrEmpty(imageUrl))
								{
									var shareImagePath = Path.Combine(Func.ChatPersonImagePath, imageUrl);
									if (File.Exists(shareImagePath))
									{
										shareImage = ReadImageFile(shareImagePath, Resources.fen_xiang_lian_jie_tu_pian);
									}
								}

								var shareItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
									Chatitem[i].HeadImage, shareImage, Chatitem[i].Memid, title, content, url, imageUrl,
									Chatitem[i].Nickname, Chatitem[i].MsgID);
								shareItem.HeadImageProcess = Chatitem[i].HeadImageProcess;
								_ChatPanel1.Items.Add(shareItem);
							}
							catch
							{
							}
						}
						else
						{
							_ChatPanel.Chatpanel11.ChatListItem11 textItem = null;
							// Content with emoji tokens goes through the same placeholder
							// replacement as announcements. GetUrlForFuHao then finds URLs in the
							// replaced text, so their positions match what is displayed.
							if (Chatitem[i].MessageContent.Contains("Emoji") ||
							    Chatitem[i].MessageContent.Contains("[Expression"))
							{
								var emojiImages = new List<Image>();
								var emojiIndex = 0;
								var entryAssembly = Assembly.GetEntryAssembly();
								var resourceManager = new ResourceManager("solnotra.Properties.Emoji", entryAssembly);
								while (messageContent.Contains("[Emoji"))
								{
									var start = messageContent.IndexOf("[Emoji");
									var end = messageContent.IndexOf("]", start);
									if (end != -1 && end > start)
									{
										var token = messageContent.Substring(start, end - start + 1);
										var emojiName = token.Substring(7, token.Length - 1 - 7);
										emojiName = Path.GetFileNameWithoutExtension(emojiName);
										var emoji = (Image) resourceManager.GetObject(emojiName);
										if (emoji == null)
										{
											emoji = Emoji.bells_01_01;
										}

										emojiImages.Add(emoji);
										messageContent = messageContent.Replace(token, "[表情符号" + emojiIndex + "]");
										emojiIndex++;
									}
									else
									{
										break;
									}
								}

								resourceManager = new ResourceManager("solnotra.Properties.IosExpression", entryAssembly);
								while (messageContent.Contains("[Expression"))
								{
									var start = messageContent.IndexOf("[Expression");
									var end = messageContent.IndexOf("]", start);
									if (end != -1 && end > start)
									{
										var token = messageContent.Substring(start, end - start + 1);
										var emojiName = token.Substring(11, token.Length - 1 - 11);
										emojiName = Path.GetFileNameWithoutExtension(emojiName);
										var emoji = (Image) resourceManager.GetObject(emojiName);
										if (emoji == null)
										{
											emoji = Emoji.bells_01_01;
										}

										emojiImages.Add(emoji);
										messageContent = messageContent.Replace(token, "[表情符号" + emojiIndex + "]");
										emojiIndex++;
									}
									else
									{
										break;
									}
								}

								Dictionary<int, int> urlLocations = new Dictionary<int, int>();
								List<string> listUrl = new List<string>();
								GetUrlForFuHao(messageContent, ref urlLocations, ref listUrl);
								textItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
									messageContent, Chatitem[i].HeadImage, Chatitem[i].Memid, "", Chatitem[i].MsgID);
								textItem.AtItem = Chatitem[i].AtItem;
								textItem.AtMySelf = Chatitem[i].AtMySelf;
								textItem.ListEmoji = emojiImages;
								textItem.ReleatedUrl = listUrl;
								textItem.ReleatedUrlLocationIndex = urlLocations;
							}
							else
							{
								var urls = new List<string>();
								// Without emoji, JudgeUrl collects the URLs, and the item keeps
								// the original content together with the record's nickname and
								// Success.
								JudgeUrl(messageContent, ref urls);
								textItem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType,
									Chatitem[i].MessageContent, Chatitem[i].HeadImage, Chatitem[i].Memid,
									Chatitem[i].Nickname, Chatitem[i].MsgID, Chatitem[i].Success);
								textItem.AtItem = Chatitem[i].AtItem;
								textItem.AtMySelf = Chatitem[i].AtMySelf;
								if (urls.Count > 0)
								{
									if (urls != null && urls.Count > 0)
									{
										Dictionary<int, int> locations = new Dictionary<int, int>();
										// Positions are searched in the text as shown, newlines
										// included, and each URL is then cut back out of that
										// same text at those positions.
										for (int k = 0; k < urls.Count; k++)
										{
											int index = messageContent.IndexOf(urls[k]);
											while (index != -1 && locations.ContainsKey(index))
											{
												index = messageContent.IndexOf(urls[k], index + 1);
											}
											int length = urls[k].Length;
											// The value is the inclusive end index. For example, a
											// 10-character URL at index 4 maps 4 to 13. A URL text
											// that repeats is placed at its next occurrence.
											locations.Add(index, length + index - 1);
										}

										// The positions are sorted by start index, and the URL
										// list is rebuilt from the text in that order, so
										// ReleatedUrl[k] corresponds to the k-th entry of
										// ReleatedUrlLocationIndex.
										var sortedLocations = (from o in locations
												orderby o.Key
												select o)
											.ToDictionary(o => o.Key, p => p.Value);
										textItem.ReleatedUrlLocationIndex = sortedLocations;
										urls.Clear();
										foreach (var position in sortedLocations.Keys)
										{
											string url = messageContent.Substring(position,
												sortedLocations[position] - position + 1);
											urls.Add(url);
										}
									}

									textItem.ReleatedUrl = urls;
								}
							}

							// In a group, every message not sent by the current user shows the
							// sender's nickname.
							if (IsQun && textItem.Memid != Func.PersonInfo.memId)
							{
								textItem.Nickname = Chatitem[i].Nickname;
							}

							textItem.HeadImageProcess = Chatitem[i].HeadImageProcess;
							_ChatPanel1.Items.Add(textItem);
						}
					}
					else
					{
						// Time, End and carried-over Send/Receive items are added without
						// conversion.
						_ChatPanel1.Items.Add(Chatitem[i]);
					}
				}

				// The page-1 marker is set again once all items have been added.
				if (CurrentShowPage == 1)
				{
					_ChatPanel1.RealVScrollPos = "1";
				}
				// Each member whose head was not cached gets one UpdateHeadImage query. It is
				// started asynchronously through the delegate's BeginInvoke, with
				// CallBackUpdateHeadImage as the callback and the task itself as its state.
				if (missingHeadIds != null && missingHeadIds.Count > 0)
				{
					for (var i = 0; i < missingHeadIds.Count; i++)
					{
						var task = new Task(TaskType.UpdateHeadImage, "", missingHeadIds[i], "", "", "");
						new QueryHandler(Query.QueryResult).BeginInvoke(task, CallBackUpdateHeadImage, task);
					}
				}
			}
			catch
			{
			}
		}
	}
}

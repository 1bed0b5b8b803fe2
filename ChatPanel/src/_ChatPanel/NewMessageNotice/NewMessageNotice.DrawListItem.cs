using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using _ChatPanel;
using _ChatPanel.ResourceTool;
using ImageOperation = _CUSTOM_CONTROLS.ImageOperation1;

namespace _ChatPanel.NewMessageNotice
{
    /// <summary>
    /// 消息界面
    /// </summary>
    public partial class NewMessageNotice : Control
    {
        #region 绘制代码
	/// <summary>
	/// Paints one notice row. The split line, title and background come first, then a content block
	/// chosen by Mseeage.msgType (0, 1 or 2) and Standby1Type, then the clear, reply and play
	/// buttons. While painting, it stores the hit rectangles the mouse code reads (AcceptRect,
	/// DenyRect, ClickRect, FirstClickRect, SecondClickRect, QingChuRect, ReplyRect, PlayRect).
	/// Those rectangles are current only after the item has been painted at its present position.
	/// </summary>
	protected virtual void DrawListItem(Graphics g, MessageNoticeItem item, Rectangle rectItem)
	{
		this.DrawSplitLine(g, rectItem);
		this.DrawTitle(g, item, rectItem);
		this.DrawBackColor(g, item, rectItem);
		if (item.Mseeage.msgType == 0)
		{
			if (item.Mseeage.Standby1Type == "21")
			{
				// The vertical offset uses ImageSize.Width where a height would be expected, so
				// the avatar is centered only when it is square. For a 60 px row and a 40 px
				// avatar the offset is 10.
				RectangleF destRect = new RectangleF((float)(item.TextRect.Location.X + 10), (float)(item.TextRect.Location.Y + (item.TextRect.Height - item.ImageSize.Width) / 2), (float)item.ImageSize.Width, (float)item.ImageSize.Height);
				if (item.ContentImage != null)
				{
					// The corner passes run on a clone, so item.ContentImage itself is never
					// handed to CreateRoundedCorner.
					Image image = (Image)item.ContentImage.Clone();
					Color receivedmessageBoxcol = this._receivedmessageBoxcol;
					image = ImageOperation.CreateRoundedCorner(image, ImageOperation.RoundRectanglePosition.TopLeft, 2, receivedmessageBoxcol);
					image = ImageOperation.CreateRoundedCorner(image, ImageOperation.RoundRectanglePosition.TopRight, 2, receivedmessageBoxcol);
					image = ImageOperation.CreateRoundedCorner(image, ImageOperation.RoundRectanglePosition.BottomLeft, 2, receivedmessageBoxcol);
					image = ImageOperation.CreateRoundedCorner(image, ImageOperation.RoundRectanglePosition.BottomRight, 2, receivedmessageBoxcol);
					// If any corner pass returned null, an unrounded copy of the original is drawn
					// instead.
					if (image == null)
					{
						image = new Bitmap(item.ContentImage);
					}
					g.DrawImage(image, destRect);
				}
				SolidBrush solidBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16)));
				SizeF sizeF = g.MeasureString("请求添加您为好友", this.FontContent);
				// The request line goes in the first row (top + 10) and the requester name in the
				// second row (top + 30). Each is centered in OneRowHeight.
				PointF point = new PointF((float)(item.TextRect.Location.X + 10) + (float)item.ImageSize.Width + 10f, (float)(item.TextRect.Location.Y + 10) + ((float)this.OneRowHeight - sizeF.Height) / 2f);
				g.DrawString("请求添加您为好友", this.FontContent, solidBrush, point);
				point = new PointF((float)(item.TextRect.Location.X + 10) + (float)item.ImageSize.Width + 10f, (float)(item.TextRect.Location.Y + 30) + ((float)this.OneRowHeight - sizeF.Height) / 2f);
				solidBrush.Color = Color.FromArgb(Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16));
				// The name width is the row width minus the avatar, the button and three 10 px
				// gaps. A 300 px row with a 40 px avatar and a 60 px button leaves 170 px.
				int maxWidth = item.TextRect.Width - item.ImageSize.Width - 10 - this.m_ImageAgree1.Width - 10 - 10;
				string name = "";
				this.GetTitleName(g, (string)item.MessageContent, maxWidth, this.FontContent, ref name);
				g.DrawString(name, this.FontContent, solidBrush, point);
				// An empty HandleEventstate means the request is still open, so accept and deny
				// buttons are shown. Otherwise the state text replaces them. AcceptRect and
				// DenyRect are assigned only on this path, so a handled item keeps whatever
				// rectangles it had before.
				if (string.IsNullOrEmpty(item.HandleEventstate))
				{
					Rectangle rectangle = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 10 - this.m_ImageAgree1.Width, item.TextRect.Location.Y + 10, this.m_ImageAgree1.Width, this.m_ImageAgree1.Height);
					item.AcceptRect = rectangle;
					// The hover image is shown only when this is the hovered item and the pointer
					// is inside the button.
					if (item.Equals(this.m_mouseOnItem))
					{
						if (rectangle.Contains(this.m_ptMousePos))
						{
							g.DrawImage(this.m_ImageAgree2, rectangle);
						}
						else
						{
							g.DrawImage(this.m_ImageAgree1, rectangle);
						}
					}
					else
					{
						g.DrawImage(this.m_ImageAgree1, rectangle);
					}
					// The deny button is positioned and sized with the accept image's dimensions,
					// 10 px above the bottom edge, so both image pairs are expected to share one
					// size.
					rectangle = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 10 - this.m_ImageAgree1.Width, item.TextRect.Location.Y + item.TextRect.Height - 10 - this.m_ImageAgree1.Height, this.m_ImageAgree1.Width, this.m_ImageAgree1.Height);
					item.DenyRect = rectangle;
					if (item.Equals(this.m_mouseOnItem))
					{
						if (rectangle.Contains(this.m_ptMousePos))
						{
							g.DrawImage(this.m_ImageDeny2, rectangle);
						}
						else
						{
							g.DrawImage(this.m_ImageDeny1, rectangle);
						}
					}
					else
					{
						g.DrawImage(this.m_ImageDeny1, rectangle);
					}
				}
				else
				{
					sizeF = g.MeasureString(item.HandleEventstate, this.FontContent);
					// The handled-state text is right-aligned 10 px from the edge and vertically
					// centered in the row.
					PointF point2 = new PointF((float)item.TextRect.Location.X + (float)item.TextRect.Width - 10f - sizeF.Width, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - sizeF.Height) / 2f);
					solidBrush.Color = Color.FromArgb(Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16));
					g.DrawString(item.HandleEventstate, this.FontContent, solidBrush, point2);
				}
			}
			else if (item.Mseeage.Standby1Type == "22")
			{
				// The icon's offset uses m_ImageTongZhi while its size uses the ImageTongZhi
				// property.
				Rectangle rectangle2 = new Rectangle(rectItem.Location.X + 10, item.TextRect.Location.Y + (item.TextRect.Height - this.m_ImageTongZhi.Height) / 2, ImageTongZhi.Width, ImageTongZhi.Height);
				g.DrawImage(ImageTongZhi, rectangle2);
				SolidBrush solidBrush2 = new SolidBrush(this.ColorFontNoticeAndAlarm);
				// SubContent must hold at least one entry here, or indexing [0] throws.
				SizeF sizeF2 = g.MeasureString(item.SubContent[0], this.TimeFont);
				g.DrawString(item.SubContent[0], this.TimeFont, solidBrush2, (float)item.TextRect.Location.X + this.ContentMargin, (float)item.TextRect.Location.Y + 10f + (20f - sizeF2.Height) / 2f);
			}
			else if (item.Mseeage.Standby1Type != "23" && item.Mseeage.Standby1Type != "friDel" && item.Mseeage.Standby1Type != "friAdd" && (item.Mseeage.Standby1Type != "rcved" && (string.IsNullOrEmpty(item.Mseeage.Standby1Type) || item.Mseeage.Standby1Type == "inst")))
			{
				if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Text)
				{
					string text = "";
					MessageNoticeItem messageNoticeItem = item;
					int x = item.TextRect.X;
					int y = item.TextRect.Y + 8;
					int width = item.TextRect.Width;
					int height = item.TextRect.Height;
					// Text is inset 8 px at top and bottom, hence height - 16. ContentRect is
					// assigned before the draw call.
					messageNoticeItem.ContentRect = new Rectangle(x, y, width, height - 16);
					this.DrawText(g, item, rectItem, ref text);
					// For the selected item, the text that was actually drawn becomes SelectText.
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = text;
					}
				}
				// This is a separate if, not an else-if. The else chain below attaches to this
				// FuHaoAndText test, and a Text item falls through it without matching.
				if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FuHaoAndText)
				{
					string text2 = "";
					MessageNoticeItem messageNoticeItem2 = item;
					int x2 = item.TextRect.X;
					int y2 = item.TextRect.Y + 8;
					int width2 = item.TextRect.Width;
					int height2 = item.TextRect.Height;
					messageNoticeItem2.ContentRect = new Rectangle(x2, y2, width2, height2 - 16);
					this.DrawMessageFuHaoContent(g, item, rectItem, ref text2);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = text2;
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.RemoteDeskRequest)
				{
					RectangleF destRect2 = new RectangleF((float)(item.TextRect.Location.X + 10), (float)(item.TextRect.Location.Y + (item.TextRect.Height - item.ImageSize.Width) / 2), (float)item.ImageSize.Width, (float)item.ImageSize.Height);
					// The clone is taken before the null check, so a null m_ImageYuanChengZhuoMian
					// throws here rather than skipping the image.
					Image image2 = (Image)this.m_ImageYuanChengZhuoMian.Clone();
					if (this.m_ImageYuanChengZhuoMian != null)
					{
						Color receivedmessageBoxcol2 = this._receivedmessageBoxcol;
						image2 = ImageOperation.CreateRoundedCorner(image2, ImageOperation.RoundRectanglePosition.TopLeft, 2, receivedmessageBoxcol2);
						image2 = ImageOperation.CreateRoundedCorner(image2, ImageOperation.RoundRectanglePosition.TopRight, 2, receivedmessageBoxcol2);
						image2 = ImageOperation.CreateRoundedCorner(image2, ImageOperation.RoundRectanglePosition.BottomLeft, 2, receivedmessageBoxcol2);
						image2 = ImageOperation.CreateRoundedCorner(image2, ImageOperation.RoundRectanglePosition.BottomRight, 2, receivedmessageBoxcol2);
						if (image2 == null)
						{
							image2 = new Bitmap(this.m_ImageYuanChengZhuoMian);
						}
						g.DrawImage(image2, destRect2);
					}
					SolidBrush solidBrush3 = new SolidBrush(Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16)));
					string text3 = item.Mseeage.FirstSenderName;
					SizeF sizeF3 = g.MeasureString(item.Mseeage.FirstSenderName, this.FontContent);
					// The sender name's width budget is the row width minus the avatar, the button
					// and four 10 px gaps.
					int num = item.TextRect.Width - 10 - item.ImageSize.Width - 10 - 10 - this.ImageAgree1.Width - 10;
					// The name is shortened only when its measured width exceeds the budget, then
					// measured again for vertical centering.
					if (sizeF3.Width > (float)num)
					{
						string text4 = "";
						this.GetTitleName(g, text3, num, this.FontContent, ref text4);
						text3 = text4;
					}
					sizeF3 = g.MeasureString(text3, this.FontContent);
					PointF point3 = new PointF((float)(item.TextRect.Location.X + 10) + (float)item.ImageSize.Width + 10f, (float)(item.TextRect.Location.Y + 10) + ((float)this.OneRowHeight - sizeF3.Height) / 2f);
					g.DrawString(text3, this.FontContent, solidBrush3, point3);
					// The second line shows SubContent[0], so SubContent must not be empty.
					sizeF3 = g.MeasureString(item.SubContent[0], this.FontContent);
					point3 = new PointF((float)(item.TextRect.Location.X + 10) + (float)item.ImageSize.Width + 10f, (float)(item.TextRect.Location.Y + 30) + ((float)this.OneRowHeight - sizeF3.Height) / 2f);
					solidBrush3.Color = Color.FromArgb(Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16));
					g.DrawString(item.SubContent[0], this.FontContent, solidBrush3, point3);
					if (string.IsNullOrEmpty(item.HandleEventstate))
					{
						Rectangle rectangle3 = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 10 - this.m_ImageAgree1.Width, item.TextRect.Location.Y + 10, this.m_ImageAgree1.Width, this.m_ImageAgree1.Height);
						item.AcceptRect = rectangle3;
						if (item.Equals(this.m_mouseOnItem))
						{
							if (rectangle3.Contains(this.m_ptMousePos))
							{
								g.DrawImage(this.m_ImageAgree2, rectangle3);
							}
							else
							{
								g.DrawImage(this.m_ImageAgree1, rectangle3);
							}
						}
						else
						{
							g.DrawImage(this.m_ImageAgree1, rectangle3);
						}
						rectangle3 = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 10 - this.m_ImageAgree1.Width, item.TextRect.Location.Y + item.TextRect.Height - 10 - this.m_ImageAgree1.Height, this.m_ImageAgree1.Width, this.m_ImageAgree1.Height);
						item.DenyRect = rectangle3;
						if (item.Equals(this.m_mouseOnItem))
						{
							if (rectangle3.Contains(this.m_ptMousePos))
							{
								g.DrawImage(this.m_ImageDeny2, rectangle3);
							}
							else
							{
								g.DrawImage(this.m_ImageDeny1, rectangle3);
							}
						}
						else
						{
							g.DrawImage(this.m_ImageDeny1, rectangle3);
						}
					}
					else
					{
						sizeF3 = g.MeasureString(item.HandleEventstate, this.FontContent);
						PointF point4 = new PointF((float)item.TextRect.Location.X + (float)item.TextRect.Width - 10f - sizeF3.Width, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - sizeF3.Height) / 2f);
						solidBrush3.Color = Color.FromArgb(Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16));
						g.DrawString(item.HandleEventstate, this.FontContent, solidBrush3, point4);
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FilePic)
				{
					if (item.ContentImage != null)
					{
						// The thumbnail fills a fixed 180×290 frame inset by Imagemargin on each
						// side. A margin of 5 gives 170×280.
						Rectangle rectangle4 = new Rectangle(item.TextRect.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, 180 - 2 * this.Imagemargin, 290 - 2 * this.Imagemargin);
						g.DrawImage(item.ContentImage, rectangle4);
						item.ClickRect = rectangle4;
						Color white = Color.White;
						Brush brush = new SolidBrush(Color.White);
						Font font = new Font("微软雅黑", 13f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						string fileOrFolderName = this.GetFileOrFolderName(g, item, item.FileName, 160, font);
						SizeF sizeF4 = g.MeasureString("已下载", font);
						// The height of "已下载" serves as the line height. The file name is drawn
						// two lines above the bottom pad and the size one line above it.
						g.DrawString(fileOrFolderName, font, brush, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - 2f * sizeF4.Height)));
						string text5 = item.SizeFile;
						// Parentheses are stripped from SizeFile, so "(1.2MB)" is shown as
						// "1.2MB".
						text5 = text5.Replace("(", "");
						text5 = text5.Replace(")", "");
						g.DrawString(text5, font, brush, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - sizeF4.Height)));
						fileOrFolderName = "";
						// The right-hand label follows the transfer state. Any state not listed
						// leaves it empty, and nothing is drawn.
						if (item.FileTransferState == TransferState.DownloadSuccess)
						{
							fileOrFolderName = "已下载";
						}
						else if (item.FileTransferState == TransferState.Downloading)
						{
							fileOrFolderName = "取消接收";
						}
						else if (item.FileTransferState == TransferState.StopDownloading)
						{
							fileOrFolderName = "继续接收";
						}
						else if (item.FileTransferState == TransferState.FileExpiry)
						{
							fileOrFolderName = "已过期";
						}
						if (!string.IsNullOrEmpty(fileOrFolderName))
						{
							sizeF4 = g.MeasureString(fileOrFolderName, font);
							PointF pointF = new PointF((float)item.TextRect.X + (float)item.TextRect.Width - 10f - sizeF4.Width, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - sizeF4.Height));
							g.DrawString(fileOrFolderName, font, brush, pointF);
							// SecondClickRect is cleared first and set again only when the label
							// is an action: resume (继续), cancel (取消) or retry (重新). The finished
							// and expired labels stay unclickable. This branch never produces a
							// retry label.
							item.SecondClickRect = new RectangleF(0f, 0f, 0f, 0f);
							if (fileOrFolderName.Contains("继续") || fileOrFolderName.Contains("取消") || fileOrFolderName.Contains("重新"))
							{
								item.SecondClickRect = new RectangleF(pointF.X, pointF.Y, sizeF4.Width, sizeF4.Height);
							}
						}
						// When nothing has been downloaded or the download failed, a 20×20
						// download icon sits 10 px inside the bottom-right corner of the 290-high
						// frame. Its rectangle overrides any SecondClickRect set above.
						if (item.FileTransferState == TransferState.NonDownload || item.FileTransferState == TransferState.DownloadFailed)
						{
							Rectangle destRect3 = new Rectangle(item.TextRect.X + item.TextRect.Width - 10 - 20, item.TextRect.Y + 290 - 10 - 20, 20, 20);
							g.DrawImage(Properties.Resources.loaddown, destRect3);
							item.SecondClickRect = new RectangleF((float)(item.TextRect.X + item.TextRect.Width - 10 - 20), (float)(item.TextRect.Y + 290 - 10 - 20), 20f, 20f);
						}
						if (item.FileTransferState == TransferState.Downloading)
						{
							Color color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
							Pen pen = new Pen(color, 0.5f);
							color = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
							// LoadingPercent is a fraction from 0 to 1. The bar length is the row
							// width times that fraction, so 200 px at 0.35 gives 70 px.
							double num2 = (double)item.TextRect.Width * item.LoadingPercent;
							pen = new Pen(color, 1.5f);
							// A floor of 1.5 keeps a visible stub at 0%. Convert.ToInt32 rounds
							// 1.5 half to even, so the stub ends up 2 px long.
							if (num2 < 1.0)
							{
								num2 = 1.5;
							}
							g.DrawLine(pen, item.TextRect.X, item.TextRect.Y + item.TextRect.Height + 5, item.TextRect.X + Convert.ToInt32(num2), item.TextRect.Y + item.TextRect.Height + 5);
							string text6 = "已下载";
							// The fraction is turned into a percent with two decimals, so 0.3456
							// is shown as "已下载34.56%".
							num2 = item.LoadingPercent * 100.0;
							string s = text6 + num2.ToString("0.00") + "%";
							PointF point5 = new PointF((float)item.TextRect.X, (float)(item.TextRect.Y + item.TextRect.Height + 6));
							font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
							sizeF4 = g.MeasureString(s, font);
							SolidBrush solidBrush4 = new SolidBrush(Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
							g.DrawString(s, font, solidBrush4, point5);
						}
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Video)
				{
					if (item.ContentImage != null)
					{
						Image image3 = (Image)item.ContentImage.Clone();
						// The video thumbnail fills the full 180×290 frame with no margin. Unlike
						// the other image branches, there is no unrounded fallback when rounding
						// yields null.
						Rectangle rectangle5 = new Rectangle(item.TextRect.X, item.TextRect.Location.Y, 180, 290);
						Color white2 = Color.White;
						image3 = ImageOperation.CreateRoundedCorner(image3, ImageOperation.RoundRectanglePosition.TopLeft, 1, white2);
						image3 = ImageOperation.CreateRoundedCorner(image3, ImageOperation.RoundRectanglePosition.TopRight, 1, white2);
						image3 = ImageOperation.CreateRoundedCorner(image3, ImageOperation.RoundRectanglePosition.BottomLeft, 1, white2);
						image3 = ImageOperation.CreateRoundedCorner(image3, ImageOperation.RoundRectanglePosition.BottomRight, 1, white2);
						if (image3 != null)
						{
							g.DrawImage(image3, rectangle5);
						}
						// A 64×64 play icon is centered in the row. For a 180×290 row it sits at
						// offsets 58 and 113. This icon is the FirstClickRect.
						rectangle5 = new Rectangle(item.TextRect.X + (item.TextRect.Width - 64) / 2, item.TextRect.Location.Y + (item.TextRect.Height - 64) / 2, 64, 64);
						g.DrawImage(Properties.Resources.bf, rectangle5);
						Brush brush2 = new SolidBrush(Color.White);
						item.FirstClickRect = rectangle5;
						Font font2 = new Font("微软雅黑", 13f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						string fileOrFolderName2 = this.GetFileOrFolderName(g, item, item.FileName, 160, font2);
						SizeF sizeF5 = g.MeasureString("已下载", font2);
						g.DrawString(fileOrFolderName2, font2, brush2, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - 2f * sizeF5.Height)));
						string text7 = item.SizeFile;
						text7 = text7.Replace("(", "");
						text7 = text7.Replace(")", "");
						g.DrawString(text7, font2, brush2, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - sizeF5.Height)));
						fileOrFolderName2 = "";
						if (item.FileTransferState == TransferState.DownloadSuccess)
						{
							fileOrFolderName2 = "已下载";
						}
						else if (item.FileTransferState == TransferState.Downloading)
						{
							fileOrFolderName2 = "取消接收";
						}
						else if (item.FileTransferState == TransferState.StopDownloading)
						{
							fileOrFolderName2 = "继续接收";
						}
						else if (item.FileTransferState == TransferState.FileExpiry)
						{
							fileOrFolderName2 = "已过期";
						}
						if (!string.IsNullOrEmpty(fileOrFolderName2))
						{
							sizeF5 = g.MeasureString(fileOrFolderName2, font2);
							PointF pointF2 = new PointF((float)item.TextRect.X + (float)item.TextRect.Width - 10f - sizeF5.Width, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - sizeF5.Height));
							g.DrawString(fileOrFolderName2, font2, brush2, pointF2);
							item.SecondClickRect = new RectangleF(0f, 0f, 0f, 0f);
							if (fileOrFolderName2.Contains("继续") || fileOrFolderName2.Contains("取消") || fileOrFolderName2.Contains("重新"))
							{
								item.SecondClickRect = new RectangleF(pointF2.X, pointF2.Y, sizeF5.Width, sizeF5.Height);
							}
						}
						if (item.FileTransferState == TransferState.NonDownload || item.FileTransferState == TransferState.DownloadFailed)
						{
							rectangle5 = new Rectangle(item.TextRect.X + item.TextRect.Width - 10 - 20, item.TextRect.Y + 290 - 10 - 20, 20, 20);
							g.DrawImage(Properties.Resources.loaddown, rectangle5);
							item.SecondClickRect = new RectangleF((float)(item.TextRect.X + item.TextRect.Width - 10 - 20), (float)(item.TextRect.Y + 290 - 10 - 20), 20f, 20f);
						}
						if (item.FileTransferState == TransferState.Downloading)
						{
							Color color2 = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
							Pen pen2 = new Pen(color2, 0.5f);
							color2 = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
							double num3 = (double)item.TextRect.Width * item.LoadingPercent;
							pen2 = new Pen(color2, 1.5f);
							if (num3 < 1.0)
							{
								num3 = 1.5;
							}
							g.DrawLine(pen2, item.TextRect.X, item.TextRect.Y + item.TextRect.Height + 5, item.TextRect.X + Convert.ToInt32(num3), item.TextRect.Y + item.TextRect.Height + 5);
							string text8 = "已下载";
							num3 = item.LoadingPercent * 100.0;
							string s2 = text8 + num3.ToString("0.00") + "%";
							PointF point6 = new PointF((float)item.TextRect.X, (float)(item.TextRect.Y + item.TextRect.Height + 6));
							font2 = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
							sizeF5 = g.MeasureString(s2, font2);
							SolidBrush solidBrush5 = new SolidBrush(Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
							g.DrawString(s2, font2, solidBrush5, point6);
						}
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
				{
					if (item.ContentImage != null)
					{
						// The file icon is 40×40 at a 13 px inset. The 18×18 status badge starts
						// 40 px in, so it overlaps the icon's bottom-right corner by 13 px.
						Rectangle rectangle6 = new Rectangle(item.TextRect.X + 13, item.TextRect.Location.Y + 13, 40, 40);
						g.DrawImage(item.ContentImage, rectangle6);
						rectangle6 = new Rectangle(item.TextRect.X + 13 + 40 - 13, item.TextRect.Location.Y + 13 + 40 - 13, 18, 18);
						if (item.FileTransferState == TransferState.DownloadSuccess)
						{
							g.DrawImage(Properties.Resources.filesuccess, rectangle6);
						}
						else if (item.FileTransferState == TransferState.DownloadFailed)
						{
							rectangle6 = new Rectangle(item.TextRect.X + 13 + 40 - 13, item.TextRect.Location.Y + 13 + 40 - 13, 18, 18);
							g.DrawImage(Properties.Resources.filefailed, rectangle6);
						}
					}
					int maxWidthBit = 150;
					Font font3 = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
					string fileOrFolderName3 = this.GetFileOrFolderName(g, item, item.FullFilePath, maxWidthBit, font3);
					SolidBrush solidBrush6 = new SolidBrush(Color.Black);
					// The name starts after the 13 px inset, the 40 px icon and a 6 px gap, 3 px
					// below the icon top.
					PointF point7 = new PointF((float)item.TextRect.X + 13f + 40f + 6f, (float)(item.TextRect.Location.Y + 13 + 3));
					g.DrawString(fileOrFolderName3, font3, solidBrush6, point7);
					float x2 = point7.X;
					SizeF sizeF6 = g.MeasureString(fileOrFolderName3, font3);
					// The size text follows the name with a 3 px gap.
					float x3 = x2 + sizeF6.Width + 3f;
					point7 = new PointF(x3, (float)(item.TextRect.Location.Y + 13 + 3));
					solidBrush6.Color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
					g.DrawString(item.SizeFile, font3, solidBrush6, point7);
					int num5 = 13;
					fileOrFolderName3 = "";
					if (item.FileTransferState == TransferState.DownloadSuccess)
					{
						string text9 = "成功保存至" + item.FullFilePath;
						sizeF6 = g.MeasureString(text9, font3);
						// The width budget is the row width minus 65 (13 margin, 40 icon, 6 gap, 6
						// right pad). A 300 px row leaves 235 px for "成功保存至" plus the path.
						if (sizeF6.Width < (float)item.TextRect.Width - 13f - 40f - 6f - 6f)
						{
							fileOrFolderName3 = text9;
						}
						else
						{
							// The loop grows the path prefix one character at a time until the
							// label no longer fits, then steps back one character and adds "...".
							// Starting at 1 keeps Substring(0, i - 1) at length zero or more. If
							// no prefix ever exceeds the width, the label stays empty and is not
							// drawn.
							for (int i = 1; i < item.FullFilePath.Length; i++)
							{
								string text10 = "成功保存至" + item.FullFilePath.Substring(0, i) + "...";
								sizeF6 = g.MeasureString(text10, font3);
								string text11;
								if (sizeF6.Width > (float)item.TextRect.Width - 13f - 40f - 6f - 6f)
								{
									fileOrFolderName3 = (text11 = "成功保存至" + item.FullFilePath.Substring(0, i - 1) + "...");
									break;
								}
							}
						}
					}
					else if (item.FileTransferState == TransferState.DownloadFailed)
					{
						fileOrFolderName3 = "文件下载失败";
						if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
						{
							fileOrFolderName3 = "文件夹下载失败";
						}
					}
					else if (item.FileTransferState == TransferState.StopDownloading)
					{
						fileOrFolderName3 = "已取消下载";
					}
					else if (item.FileTransferState == TransferState.FileExpiry)
					{
						fileOrFolderName3 = "已过期";
					}
					if (!string.IsNullOrEmpty(fileOrFolderName3))
					{
						PointF point8 = new PointF((float)item.TextRect.X + 13f + 40f + 6f, (float)(item.TextRect.Location.Y + 13) + 40f);
						sizeF6 = g.MeasureString(fileOrFolderName3, font3);
						// The status line is bottom-aligned with the icon, whose bottom is at top
						// + 53.
						point8 = new PointF(point8.X, point8.Y - sizeF6.Height);
						g.DrawString(fileOrFolderName3, font3, solidBrush6, point8);
					}
					solidBrush6.Color = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
					font3 = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Pixel, 134);
					string text12 = "";
					string text13 = "";
					// Up to two bold action labels are drawn. text12 is right-aligned 6 px from
					// the edge and becomes SecondClickRect. text13, when present, sits 13 px to
					// its left and becomes FirstClickRect.
					if (item.FileTransferState == TransferState.NonDownload)
					{
						text12 = "另存为";
						text13 = "下载";
					}
					else if (item.FileTransferState == TransferState.DownloadSuccess)
					{
						if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File)
						{
							text12 = "打开文件夹";
							text13 = "打开";
						}
						else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
						{
							text12 = "复制";
							text13 = "打开文件夹";
						}
					}
					else if (item.FileTransferState == TransferState.DownloadFailed)
					{
						text12 = "重新下载";
					}
					else if (item.FileTransferState == TransferState.Downloading)
					{
						text12 = "取消接收";
					}
					else if (item.FileTransferState == TransferState.StopDownloading)
					{
						text12 = "继续接收";
					}
					if (!string.IsNullOrEmpty(text12))
					{
						SizeF sizeF7 = g.MeasureString(text12, font3);
						// The action labels are vertically centered in a 34 px band that starts 66
						// px below the row top.
						PointF point9 = new PointF((float)item.TextRect.X + (float)item.TextRect.Width - 6f - sizeF7.Width, (float)item.TextRect.Location.Y + 66f + (34f - sizeF7.Height) / 2f);
						g.DrawString(text12, font3, solidBrush6, point9);
						item.SecondClickRect = new RectangleF(point9.X, point9.Y, sizeF7.Width, sizeF7.Height);
						if (!string.IsNullOrEmpty(text13))
						{
							sizeF7 = g.MeasureString(text13, font3);
							sizeF7 = g.MeasureString(text13, font3);
							point9 = new PointF(point9.X - (float)num5 - sizeF7.Width, (float)item.TextRect.Location.Y + 66f + (34f - sizeF7.Height) / 2f);
							g.DrawString(text13, font3, solidBrush6, point9);
							item.FirstClickRect = new RectangleF(point9.X, point9.Y, sizeF7.Width, sizeF7.Height);
						}
					}
					if (item.FileTransferState == TransferState.Downloading)
					{
						Color color3 = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
						Pen pen3 = new Pen(color3, 0.5f);
						color3 = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
						double num6 = (double)item.LoadingPercent;
						// For folders the percent text is scaled so separate phases can share one
						// scale: Zip maps LoadingPercent to 0–10%, Downloading to 0–90%, Unzip to
						// 90–100%, and Uploading to 10–100%. The enclosing check admits only
						// Downloading, so only the Downloading branch runs here. For a folder at
						// 0.5 the text reads 45.00%.
						if (item.FileTransferState == TransferState.Uploading)
						{
							if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
							{
								num6 = (double)item.LoadingPercent * 0.9 + 0.1;
							}
							else
							{
								num6 = (double)item.LoadingPercent;
							}
						}
						if (item.FileTransferState == TransferState.Downloading)
						{
							if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
							{
								num6 = (double)item.LoadingPercent * 0.9;
							}
							else
							{
								num6 = (double)item.LoadingPercent;
							}
						}
						else if (item.FileTransferState == TransferState.Zip)
						{
							num6 = (double)item.LoadingPercent * 0.1;
						}
						else if (item.FileTransferState == TransferState.Unzip)
						{
							num6 = (double)item.LoadingPercent * 0.1 + 0.9;
						}
						// The bar length uses the unscaled LoadingPercent, while the percent text
						// below uses num6. For a folder at 0.5 on a 200 px row, the bar is 100 px
						// long and the text reads 45.00%.
						double num7 = (double)item.TextRect.Width * item.LoadingPercent;
						pen3 = new Pen(color3, 1.5f);
						if (num7 < 1.0)
						{
							num7 = 1.5;
						}
						g.DrawLine(pen3, item.TextRect.X, item.TextRect.Y + item.TextRect.Height + 5, item.TextRect.X + Convert.ToInt32(num7), item.TextRect.Y + item.TextRect.Height + 5);
						string text14 = "已下载";
						num6 *= 100.0;
						string s3 = text14 + num6.ToString("0.00") + "%";
						PointF point10 = new PointF((float)item.TextRect.X, (float)(item.TextRect.Y + item.TextRect.Height + 6));
						font3 = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						g.MeasureString(s3, font3);
						g.DrawString(s3, font3, solidBrush6, point10);
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureContent)
				{
					// ContentImage must be non-null here. There is no null check in this branch.
					g.DrawImage(item.ContentImage, new Rectangle(item.TextRect.Location.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, item.ImageSize.Width, item.ImageSize.Height));
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Gif)
				{
					// This locks the current frame image while it is drawn. It serializes against
					// frame updates only if the code that advances the animation locks the same
					// Image object.
					Image image4 = item.ImgAnimate.Image;
					lock (image4)
					{
						g.DrawImage(item.ImgAnimate.Image, new Rectangle(item.TextRect.Location.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, item.ImageSize.Width - 2, item.ImageSize.Height));
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureMap)
				{
					Color color4 = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
					// Map images are rounded directly from item.ContentImage, with no clone taken
					// first.
					Image image5 = ImageOperation.CreateRoundedCorner(item.ContentImage, ImageOperation.RoundRectanglePosition.TopLeft, 2, color4);
					image5 = ImageOperation.CreateRoundedCorner(image5, ImageOperation.RoundRectanglePosition.TopRight, 2, color4);
					image5 = ImageOperation.CreateRoundedCorner(image5, ImageOperation.RoundRectanglePosition.BottomLeft, 2, color4);
					image5 = ImageOperation.CreateRoundedCorner(image5, ImageOperation.RoundRectanglePosition.BottomRight, 2, color4);
					g.DrawImage(image5, new Rectangle(item.TextRect.Location.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, item.ImageSize.Width, item.ImageSize.Height));
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.VoiceContent)
				{
					if (!item.YuYinYiDu)
					{
						// The unread dot is placed 12 px to the right of the bubble, level with
						// its top.
						g.DrawImage(this.m_ImageWeiDuYuanDian, new Rectangle(item.TextRect.Location.X + item.TextRect.Width + 12, item.TextRect.Location.Y, this.m_ImageWeiDuYuanDian.Width, this.m_ImageWeiDuYuanDian.Height));
					}
					// The voice icon is centered vertically, and its native size is used.
					int num8 = (item.TextRect.Height - item.ContentImage.Height) / 2;
					SolidBrush solidBrush7 = new SolidBrush(Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16)));
					float height3 = (float)item.TextRect.Height;
					SizeF sizeF8 = g.MeasureString(item.VoiceTimer, this.TimeFont);
					float num9 = (height3 - sizeF8.Height) / 2f;
					sizeF8 = g.MeasureString(item.VoiceTimer, this.TimeFont);
					float width2 = sizeF8.Width;
					// The duration is drawn to the right of the bubble, 6 px below vertical
					// center.
					g.DrawString(item.VoiceTimer, this.TimeFont, solidBrush7, new PointF((float)item.TextRect.Location.X + (float)item.TextRect.Width + 10f, (float)item.TextRect.Location.Y + num9 + 6f));
					g.DrawImage(item.ContentImage, new Rectangle(item.TextRect.Location.X + 12, item.TextRect.Location.Y + num8, item.ContentImage.Width, item.ContentImage.Height));
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Card)
				{
					Color color5 = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
					// The clone is taken only when ContentImage is set.
					Image image6 = null;
					if (item.ContentImage != null)
					{
						image6 = (Image)item.ContentImage.Clone();
						Color receivedmessageBoxcol3 = this._receivedmessageBoxcol;
						image6 = ImageOperation.CreateRoundedCorner(image6, ImageOperation.RoundRectanglePosition.TopLeft, 2, receivedmessageBoxcol3);
						image6 = ImageOperation.CreateRoundedCorner(image6, ImageOperation.RoundRectanglePosition.TopRight, 2, receivedmessageBoxcol3);
						image6 = ImageOperation.CreateRoundedCorner(image6, ImageOperation.RoundRectanglePosition.BottomLeft, 2, receivedmessageBoxcol3);
						image6 = ImageOperation.CreateRoundedCorner(image6, ImageOperation.RoundRectanglePosition.BottomRight, 2, receivedmessageBoxcol3);
						if (image6 == null)
						{
							image6 = new Bitmap(item.ContentImage);
						}
						g.DrawImage(image6, new Rectangle(item.TextRect.Location.X + 10, item.TextRect.Location.Y + 10, item.ImageSize.Width, item.ImageSize.Height));
					}
					SolidBrush solidBrush8 = new SolidBrush(Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16)));
					string text15 = "";
					// Card content is a comma-separated list. Only field index 2 is drawn, and
					// only when there are more than three fields; otherwise only the "名片" tag
					// appears.
					string[] array = item.MessageContent.Split(new char[]
					{
						','
					});
					if (array.Length > 3)
					{
						text15 = array[2];
						SizeF sizeF9 = g.MeasureString(text15, this.FontContent);
						PointF point11 = new PointF((float)item.TextRect.Location.X + 13f + (float)item.ImageSize.Width + 13f, (float)item.TextRect.Location.Y + 13f + ((float)item.ImageSize.Height - sizeF9.Height) / 2f);
						// The text width is the row width minus 26 of padding and the avatar
						// width. A 300 px row with a 50 px avatar leaves 224 px.
						int maxTextWidth = item.TextRect.Width - 26 - item.ImageSize.Width;
						if (g.MeasureString(text15, this.FontContent).Width > (float)maxTextWidth)
						{
							string firstLine = text15;
							string secondLine = "";
							// This splits the card name at the first prefix that overflows. The
							// first line keeps the characters that fit and the rest goes to the
							// second line. If no prefix overflows, firstLine holds the whole name
							// and secondLine stays empty.
							for (int n = 1; n <= text15.Length; n++)
							{
								firstLine = text15.Substring(0, n);
								if (g.MeasureString(firstLine, this.FontContent).Width > (float)maxTextWidth)
								{
									firstLine = text15.Substring(0, n - 1);
									secondLine = text15.Substring(n - 1);
									break;
								}
							}
							// With two lines, the text block is centered on the avatar height
							// using twice the single-line height. The second line starts one line
							// height lower.
							point11 = new PointF((float)item.TextRect.Location.X + 13f + (float)item.ImageSize.Width + 13f, (float)item.TextRect.Location.Y + 13f + ((float)item.ImageSize.Height - sizeF9.Height * 2f) / 2f);
							g.DrawString(firstLine, this.FontContent, solidBrush8, point11);
							if (!string.IsNullOrEmpty(secondLine))
							{
								string lastLine = secondLine;
								float lastLineWidth = g.MeasureString(lastLine, this.FontContent).Width;
								point11 = new PointF((float)item.TextRect.Location.X + 13f + (float)item.ImageSize.Width + 13f, (float)item.TextRect.Location.Y + 13f + ((float)item.ImageSize.Height - sizeF9.Height * 2f) / 2f + sizeF9.Height);
								if (lastLineWidth > (float)maxTextWidth)
								{
									// The loop measures "..." plus the prefix, but on overflow it
									// keeps the prefix minus one character with "..." after it. If
									// nothing overflows, lastLine ends as "..." followed by the
									// whole second line.
									for (int m = 1; m <= secondLine.Length; m++)
									{
										lastLine = "..." + secondLine.Substring(0, m);
										if (g.MeasureString(lastLine, this.FontContent).Width > (float)maxTextWidth)
										{
											lastLine = secondLine.Substring(0, m - 1) + "...";
											break;
										}
									}
								}
								g.DrawString(lastLine, this.FontContent, solidBrush8, point11);
							}
						}
						else
						{
							g.DrawString(text15, this.FontContent, solidBrush8, point11);
						}
					}
					color5 = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
					solidBrush8.Color = color5;
					SizeF sizeF10 = g.MeasureString("名片", this.TimeFont);
					// The "名片" tag sits 7 px right of the bubble, its bottom 4 px below the
					// bubble's bottom.
					PointF point12 = new PointF((float)item.TextRect.Location.X + (float)item.TextRect.Width + 7f, (float)item.TextRect.Location.Y + (float)item.TextRect.Height - sizeF10.Height + 4f);
					g.DrawString("名片", this.TimeFont, solidBrush8, point12);
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ContentShare)
				{
					Image image7 = null;
					if (item.ContentImage != null)
					{
						image7 = (Image)item.ContentImage.Clone();
						Color receivedmessageBoxcol4 = this._receivedmessageBoxcol;
						image7 = ImageOperation.CreateRoundedCorner(image7, ImageOperation.RoundRectanglePosition.TopLeft, 2, receivedmessageBoxcol4);
						image7 = ImageOperation.CreateRoundedCorner(image7, ImageOperation.RoundRectanglePosition.TopRight, 2, receivedmessageBoxcol4);
						image7 = ImageOperation.CreateRoundedCorner(image7, ImageOperation.RoundRectanglePosition.BottomLeft, 2, receivedmessageBoxcol4);
						image7 = ImageOperation.CreateRoundedCorner(image7, ImageOperation.RoundRectanglePosition.BottomRight, 2, receivedmessageBoxcol4);
					}
					if (image7 == null && item.ContentImage != null)
					{
						image7 = new Bitmap(item.ContentImage);
					}
					if (image7 != null)
					{
						// A one-line title puts the thumbnail 32 px down. Two lines move it 20 px
						// lower. Width is used for both sides, so it is drawn square.
						if (item.ContentShareTitle.Length == 1)
						{
							Rectangle destRect4 = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 54 - 12, item.TextRect.Location.Y + 32, item.ImageSize.Width, item.ImageSize.Width);
							g.DrawImage(image7, destRect4);
						}
						else
						{
							Rectangle destRect4 = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 54 - 12, item.TextRect.Location.Y + 32 + 20, item.ImageSize.Width, item.ImageSize.Width);
							g.DrawImage(image7, destRect4);
						}
					}
					SolidBrush solidBrush9 = new SolidBrush(Color.Black);
					SizeF sizeF11 = g.MeasureString(item.ContentShareTitle[0], this.FontContent);
					// Title rows are 20 px high starting 8 px down, and the first SubContent line
					// starts about 5 px below the last title. When the first title is empty,
					// SubContent starts at the unshifted position.
					PointF point13 = new PointF((float)item.TextRect.Location.X + 12f, (20f - sizeF11.Height) / 2f + (float)item.TextRect.Location.Y);
					if (!string.IsNullOrEmpty(item.ContentShareTitle[0]))
					{
						point13 = new PointF((float)item.TextRect.Location.X + 12f, (20f - sizeF11.Height) / 2f + (float)item.TextRect.Location.Y + 8f);
						g.DrawString(item.ContentShareTitle[0], this.FontContent, solidBrush9, point13);
						point13 = new PointF((float)item.TextRect.Location.X + 12f, (18f - sizeF11.Height) / 2f + (float)item.TextRect.Location.Y + 20f + 8f + 5f);
						if (item.ContentShareTitle.Length == 2)
						{
							point13 = new PointF((float)item.TextRect.Location.X + 12f, (20f - sizeF11.Height) / 2f + (float)item.TextRect.Location.Y + 8f + 20f);
							g.DrawString(item.ContentShareTitle[1], this.FontContent, solidBrush9, point13);
							point13 = new PointF((float)item.TextRect.Location.X + 12f, (18f - sizeF11.Height) / 2f + (float)item.TextRect.Location.Y + 40f + 8f + 5f);
						}
					}
					if (item.SubContent.Length != 0)
					{
						solidBrush9.Color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
						// SubContent lines are measured with FontContent but drawn with TimeFont.
						// Each next line moves down 19 px plus half the gap between 19 and its
						// measured height.
						for (int i = 0; i < item.SubContent.Length; i++)
						{
							sizeF11 = g.MeasureString(item.SubContent[i], this.FontContent);
							g.DrawString(item.SubContent[i], this.TimeFont, solidBrush9, point13);
							if (i + 1 < item.SubContent.Length)
							{
								sizeF11 = g.MeasureString(item.SubContent[i + 1], this.FontContent);
								point13 = new PointF((float)(item.TextRect.Location.X + 12), point13.Y + 19f + (19f - sizeF11.Height) / 2f);
							}
						}
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementText)
				{
					string text16 = "";
					MessageNoticeItem messageNoticeItem3 = item;
					int x4 = item.TextRect.X;
					int y3 = item.TextRect.Y + 8;
					int width3 = item.TextRect.Width;
					int height4 = item.TextRect.Height;
					messageNoticeItem3.ContentRect = new Rectangle(x4, y3, width3, height4 - 16);
					this.DrawText(g, item, rectItem, ref text16);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = text16;
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementFuHao)
				{
					string text17 = "";
					MessageNoticeItem messageNoticeItem4 = item;
					int x5 = item.TextRect.X;
					int y4 = item.TextRect.Y + 8;
					int width4 = item.TextRect.Width;
					int height5 = item.TextRect.Height;
					messageNoticeItem4.ContentRect = new Rectangle(x5, y4, width4, height5 - 16);
					this.DrawMessageFuHaoContent(g, item, rectItem, ref text17);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = text17;
					}
				}
			}
		}
		// Group notices whose type is quit, dismiss or groupDelete get no content drawn. The
		// clear, reply and play buttons below are still painted for them.
		if (item.Mseeage.msgType == 1 && item.Mseeage.Standby1Type != "quit" && item.Mseeage.Standby1Type != "dismiss" && item.Mseeage.Standby1Type != "groupDelete")
		{
			if (item.Mseeage.Standby1Type == "notify")
			{
				Rectangle rectangle7 = new Rectangle(rectItem.Location.X + 10, item.TextRect.Location.Y + (item.TextRect.Height - this.m_ImageTongZhi.Height) / 2, ImageTongZhi.Width, ImageTongZhi.Height);
				g.DrawImage(ImageTongZhi, rectangle7);
				SolidBrush solidBrush10 = new SolidBrush(Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16)));
				SizeF sizeF12 = g.MeasureString(item.SubContent[0], this.TimeFont);
				string text18 = "";
				MessageNoticeItem messageNoticeItem5 = item;
				int x6 = item.TextRect.X;
				int y5 = item.TextRect.Y + 10;
				int width5 = item.TextRect.Width;
				int height6 = item.TextRect.Height;
				// Here the text is inset 10 px at the top and the height reduced by 20. The admin
				// branch below reduces it by only 10.
				messageNoticeItem5.ContentRect = new Rectangle(x6, y5, width5, height6 - 20);
				this.DrawText(g, item, item.TextRect, ref text18);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = text18;
				}
			}
			else if (item.Mseeage.Standby1Type == "admin")
			{
				Rectangle rectangle8 = new Rectangle(rectItem.Location.X + 10, item.TextRect.Location.Y + (item.TextRect.Height - this.m_ImageTongZhi.Height) / 2, ImageTongZhi.Width, ImageTongZhi.Height);
				g.DrawImage(ImageTongZhi, rectangle8);
				SolidBrush solidBrush11 = new SolidBrush(Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16)));
				SizeF sizeF13 = g.MeasureString(item.SubContent[0], this.TimeFont);
				string text19 = "";
				MessageNoticeItem messageNoticeItem6 = item;
				int x7 = item.TextRect.X;
				int y6 = item.TextRect.Y + 10;
				int width6 = item.TextRect.Width;
				int height7 = item.TextRect.Height;
				messageNoticeItem6.ContentRect = new Rectangle(x7, y6, width6, height7 - 10);
				this.DrawText(g, item, item.TextRect, ref text19);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = text19;
				}
			}
			else if (item.Mseeage.Standby1Type != "rcved" && (string.IsNullOrEmpty(item.Mseeage.Standby1Type) || item.Mseeage.Standby1Type == "101"))
			{
				int imagemargin;
				int maxWidthBit;
				if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Text)
				{
					string text20 = "";
					MessageNoticeItem messageNoticeItem7 = item;
					int x8 = item.TextRect.X;
					int y7 = item.TextRect.Y + 8;
					int width7 = item.TextRect.Width;
					int height8 = item.TextRect.Height;
					messageNoticeItem7.ContentRect = new Rectangle(x8, y7, width7, height8 - 16);
					this.DrawText(g, item, rectItem, ref text20);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = text20;
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureContent)
				{
					g.DrawImage(item.ContentImage, new Rectangle(item.TextRect.Location.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, item.ImageSize.Width, item.ImageSize.Height));
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Gif)
				{
					// In this branch Play is called on every paint before drawing. The msgType 0
					// Gif branch only draws the current frame.
					item.ImgAnimate.Play();
					Image image8 = item.ImgAnimate.Image;
					lock (image8)
					{
						g.DrawImage(item.ImgAnimate.Image, new Rectangle(item.TextRect.Location.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, item.ImageSize.Width - 2, item.ImageSize.Height));
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FilePic)
				{
					if (item.ContentImage != null)
					{
						// FirstClickRect is assigned twice with the same rectangle. No ClickRect
						// is set in this msgType 1 branch.
						Rectangle destRect5 = new Rectangle(item.TextRect.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, 180 - 2 * this.Imagemargin, 290 - 2 * this.Imagemargin);
						g.DrawImage(item.ContentImage, destRect5);
						item.FirstClickRect = destRect5;
						Color white3 = Color.White;
						Brush brush3 = new SolidBrush(Color.White);
						item.FirstClickRect = destRect5;
						Font font4 = new Font("微软雅黑", 13f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						string fileOrFolderName4 = this.GetFileOrFolderName(g, item, item.FileName, 160, font4);
						SizeF sizeF14 = g.MeasureString("已下载", font4);
						g.DrawString(fileOrFolderName4, font4, brush3, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - 2f * sizeF14.Height)));
						string text21 = item.SizeFile;
						text21 = text21.Replace("(", "");
						text21 = text21.Replace(")", "");
						g.DrawString(text21, font4, brush3, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - sizeF14.Height)));
						fileOrFolderName4 = "";
						if (item.FileTransferState == TransferState.DownloadSuccess)
						{
							fileOrFolderName4 = "已下载";
						}
						else if (item.FileTransferState == TransferState.Downloading)
						{
							fileOrFolderName4 = "取消接收";
						}
						else if (item.FileTransferState == TransferState.StopDownloading)
						{
							fileOrFolderName4 = "继续接收";
						}
						if (!string.IsNullOrEmpty(fileOrFolderName4))
						{
							sizeF14 = g.MeasureString(fileOrFolderName4, font4);
							PointF point14 = new PointF((float)item.TextRect.X + (float)item.TextRect.Width - 10f - sizeF14.Width, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - sizeF14.Height));
							g.DrawString(fileOrFolderName4, font4, brush3, point14);
							item.SecondClickRect = new RectangleF(0f, 0f, 0f, 0f);
							if (fileOrFolderName4.Contains("继续") || fileOrFolderName4.Contains("取消") || fileOrFolderName4.Contains("重新"))
							{
								item.SecondClickRect = new RectangleF(point14.X, point14.Y, sizeF14.Width, sizeF14.Height);
							}
						}
						if (item.FileTransferState == TransferState.NonDownload || item.FileTransferState == TransferState.DownloadFailed)
						{
							Rectangle destRect6 = new Rectangle(item.TextRect.X + item.TextRect.Width - 10 - 20, item.TextRect.Y + 290 - 10 - 20, 20, 20);
							g.DrawImage(Properties.Resources.loaddown, destRect6);
							item.SecondClickRect = new RectangleF((float)(item.TextRect.X + item.TextRect.Width - 10 - 20), (float)(item.TextRect.Y + 290 - 10 - 20), 20f, 20f);
						}
						if (item.FileTransferState == TransferState.Downloading)
						{
							Color color6 = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
							Pen pen4 = new Pen(color6, 0.5f);
							color6 = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
							double num10 = (double)item.TextRect.Width * item.LoadingPercent;
							pen4 = new Pen(color6, 1.5f);
							if (num10 < 1.0)
							{
								num10 = 1.5;
							}
							g.DrawLine(pen4, item.TextRect.X, item.TextRect.Y + item.TextRect.Height + 5, item.TextRect.X + Convert.ToInt32(num10), item.TextRect.Y + item.TextRect.Height + 5);
							string text22 = "已下载";
							num10 = item.LoadingPercent * 100.0;
							string s4 = text22 + num10.ToString("0.00") + "%";
							PointF point15 = new PointF((float)item.TextRect.X, (float)(item.TextRect.Y + item.TextRect.Height + 6));
							font4 = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
							sizeF14 = g.MeasureString(s4, font4);
							SolidBrush solidBrush12 = new SolidBrush(Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
							g.DrawString(s4, font4, solidBrush12, point15);
						}
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Video)
				{
					if (item.ContentImage != null)
					{
						Image image9 = (Image)item.ContentImage.Clone();
						Rectangle rectangle9 = new Rectangle(item.TextRect.X, item.TextRect.Location.Y, 180, 290);
						Color white4 = Color.White;
						image9 = ImageOperation.CreateRoundedCorner(image9, ImageOperation.RoundRectanglePosition.TopLeft, 1, white4);
						image9 = ImageOperation.CreateRoundedCorner(image9, ImageOperation.RoundRectanglePosition.TopRight, 1, white4);
						image9 = ImageOperation.CreateRoundedCorner(image9, ImageOperation.RoundRectanglePosition.BottomLeft, 1, white4);
						image9 = ImageOperation.CreateRoundedCorner(image9, ImageOperation.RoundRectanglePosition.BottomRight, 1, white4);
						if (image9 != null)
						{
							g.DrawImage(image9, rectangle9);
						}
						rectangle9 = new Rectangle(item.TextRect.X + (item.TextRect.Width - 64) / 2, item.TextRect.Location.Y + (item.TextRect.Height - 64) / 2, 64, 64);
						g.DrawImage(Properties.Resources.bf, rectangle9);
						Brush brush4 = new SolidBrush(Color.White);
						item.FirstClickRect = rectangle9;
						Font font5 = new Font("微软雅黑", 13f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						string fileOrFolderName5 = this.GetFileOrFolderName(g, item, item.FileName, 160, font5);
						SizeF sizeF15 = g.MeasureString("已下载", font5);
						g.DrawString(fileOrFolderName5, font5, brush4, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - 2f * sizeF15.Height)));
						string text23 = item.SizeFile;
						text23 = text23.Replace("(", "");
						text23 = text23.Replace(")", "");
						g.DrawString(text23, font5, brush4, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - sizeF15.Height)));
						fileOrFolderName5 = "";
						if (item.FileTransferState == TransferState.DownloadSuccess)
						{
							fileOrFolderName5 = "已下载";
						}
						else if (item.FileTransferState == TransferState.Downloading)
						{
							fileOrFolderName5 = "取消接收";
						}
						else if (item.FileTransferState == TransferState.StopDownloading)
						{
							fileOrFolderName5 = "继续接收";
						}
						if (!string.IsNullOrEmpty(fileOrFolderName5))
						{
							sizeF15 = g.MeasureString(fileOrFolderName5, font5);
							PointF point16 = new PointF((float)item.TextRect.X + (float)item.TextRect.Width - 10f - sizeF15.Width, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - sizeF15.Height));
							g.DrawString(fileOrFolderName5, font5, brush4, point16);
							item.SecondClickRect = new RectangleF(0f, 0f, 0f, 0f);
							item.SecondClickRect = new RectangleF(0f, 0f, 0f, 0f);
							if (fileOrFolderName5.Contains("继续") || fileOrFolderName5.Contains("取消") || fileOrFolderName5.Contains("重新"))
							{
								item.SecondClickRect = new RectangleF(point16.X, point16.Y, sizeF15.Width, sizeF15.Height);
							}
						}
						if (item.FileTransferState == TransferState.NonDownload || item.FileTransferState == TransferState.DownloadFailed)
						{
							// Here the download icon is anchored to TextRect.Height, while the
							// msgType 0 branch uses a fixed 290.
							rectangle9 = new Rectangle(item.TextRect.X + item.TextRect.Width - 10 - 20, item.TextRect.Y + item.TextRect.Height - 10 - 20, 20, 20);
							g.DrawImage(Properties.Resources.loaddown, rectangle9);
							item.SecondClickRect = new RectangleF((float)(item.TextRect.X + item.TextRect.Width - 10 - 20), (float)(item.TextRect.Y + item.TextRect.Height - 10 - 20), 20f, 20f);
						}
						if (item.FileTransferState == TransferState.Downloading)
						{
							Color color7 = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
							Pen pen5 = new Pen(color7, 0.5f);
							color7 = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
							double num11 = (double)item.TextRect.Width * item.LoadingPercent;
							pen5 = new Pen(color7, 1.5f);
							if (num11 < 1.0)
							{
								num11 = 1.5;
							}
							g.DrawLine(pen5, item.TextRect.X, item.TextRect.Y + item.TextRect.Height + 5, item.TextRect.X + Convert.ToInt32(num11), item.TextRect.Y + item.TextRect.Height + 5);
							string text24 = "已下载";
							num11 = item.LoadingPercent * 100.0;
							string s5 = text24 + num11.ToString("0.00") + "%";
							PointF point17 = new PointF((float)item.TextRect.X, (float)(item.TextRect.Y + item.TextRect.Height + 6));
							font5 = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
							sizeF15 = g.MeasureString(s5, font5);
							SolidBrush solidBrush13 = new SolidBrush(Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
							g.DrawString(s5, font5, solidBrush13, point17);
						}
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
				{
					if (item.ContentImage != null)
					{
						Rectangle rectangle10 = new Rectangle(item.TextRect.X + 13, item.TextRect.Location.Y + 13, 40, 40);
						g.DrawImage(item.ContentImage, rectangle10);
						rectangle10 = new Rectangle(item.TextRect.X + 13 + 40 - 13, item.TextRect.Location.Y + 13 + 40 - 13, 18, 18);
						if (item.FileTransferState == TransferState.DownloadSuccess)
						{
							g.DrawImage(Properties.Resources.filesuccess, rectangle10);
						}
						else if (item.FileTransferState == TransferState.DownloadFailed)
						{
							rectangle10 = new Rectangle(item.TextRect.X + 13 + 40 - 13, item.TextRect.Location.Y + 13 + 40 - 13, 18, 18);
							g.DrawImage(Properties.Resources.filefailed, rectangle10);
						}
					}
					maxWidthBit = 150;
					Font font6 = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
					string fileOrFolderName6 = this.GetFileOrFolderName(g, item, item.FullFilePath, maxWidthBit, font6);
					SolidBrush solidBrush14 = new SolidBrush(Color.Black);
					PointF point18 = new PointF((float)item.TextRect.X + 13f + 40f + 6f, (float)(item.TextRect.Location.Y + 13 + 3));
					g.DrawString(fileOrFolderName6, font6, solidBrush14, point18);
					float x9 = point18.X;
					SizeF sizeF16 = g.MeasureString(fileOrFolderName6, font6);
					float x10 = x9 + sizeF16.Width + 3f;
					point18 = new PointF(x10, (float)(item.TextRect.Location.Y + 13 + 3));
					solidBrush14.Color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
					g.DrawString(item.SizeFile, font6, solidBrush14, point18);
					imagemargin = 13;
					fileOrFolderName6 = "";
					if (item.FileTransferState == TransferState.DownloadSuccess)
					{
						string text25 = "成功保存至" + item.FullFilePath;
						sizeF16 = g.MeasureString(text25, font6);
						if (sizeF16.Width < (float)item.TextRect.Width - 13f - 40f - 6f - 6f)
						{
							fileOrFolderName6 = text25;
						}
						else
						{
							for (int j = 1; j < item.FullFilePath.Length; j++)
							{
								string text26 = "成功保存至" + item.FullFilePath.Substring(0, j) + "...";
								sizeF16 = g.MeasureString(text26, font6);
								string text27;
								if (sizeF16.Width > (float)item.TextRect.Width - 13f - 40f - 6f - 6f)
								{
									fileOrFolderName6 = (text27 = "成功保存至" + item.FullFilePath.Substring(0, j - 1) + "...");
									break;
								}
							}
						}
					}
					else if (item.FileTransferState == TransferState.DownloadFailed)
					{
						fileOrFolderName6 = "文件下载失败";
						if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
						{
							fileOrFolderName6 = "文件夹下载失败";
						}
					}
					if (!string.IsNullOrEmpty(fileOrFolderName6))
					{
						PointF point19 = new PointF((float)item.TextRect.X + 13f + 40f + 6f, (float)(item.TextRect.Location.Y + 13) + 40f);
						sizeF16 = g.MeasureString(fileOrFolderName6, font6);
						point19 = new PointF(point19.X, point19.Y - sizeF16.Height);
						g.DrawString(fileOrFolderName6, font6, solidBrush14, point19);
					}
					solidBrush14.Color = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
					font6 = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Pixel, 134);
					string text28 = "";
					string text29 = "";
					if (item.FileTransferState == TransferState.NonDownload)
					{
						text28 = "另存为";
						text29 = "下载";
					}
					else if (item.FileTransferState == TransferState.DownloadSuccess)
					{
						if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File)
						{
							text28 = "打开文件夹";
							text29 = "打开";
						}
						else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
						{
							text28 = "复制";
							text29 = "打开文件夹";
						}
					}
					else if (item.FileTransferState == TransferState.DownloadFailed)
					{
						// A failed download in a group offers save-as plus retry, and the retry
						// label is the left, FirstClickRect action.
						text28 = "另存为";
						text29 = "重新下载";
					}
					if (!string.IsNullOrEmpty(text28))
					{
						SizeF sizeF17 = g.MeasureString(text28, font6);
						PointF point20 = new PointF((float)item.TextRect.X + (float)item.TextRect.Width - 6f - sizeF17.Width, (float)item.TextRect.Location.Y + 66f + (34f - sizeF17.Height) / 2f);
						g.DrawString(text28, font6, solidBrush14, point20);
						item.SecondClickRect = new RectangleF(point20.X, point20.Y, sizeF17.Width, sizeF17.Height);
						if (!string.IsNullOrEmpty(text29))
						{
							sizeF17 = g.MeasureString(text29, font6);
							point20 = new PointF(point20.X - (float)imagemargin - sizeF17.Width, (float)item.TextRect.Location.Y + 66f + (34f - sizeF17.Height) / 2f);
							g.DrawString(text29, font6, solidBrush14, point20);
							item.FirstClickRect = new RectangleF(point20.X, point20.Y, sizeF17.Width, sizeF17.Height);
						}
					}
					if (item.FileTransferState == TransferState.Downloading)
					{
						Color color8 = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
						Pen pen6 = new Pen(color8, 0.5f);
						color8 = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
						double num12 = (double)item.TextRect.Width * item.LoadingPercent;
						pen6 = new Pen(color8, 1.5f);
						if (num12 < 1.0)
						{
							num12 = 1.5;
						}
						g.DrawLine(pen6, item.TextRect.X, item.TextRect.Y + item.TextRect.Height + 5, item.TextRect.X + Convert.ToInt32(num12), item.TextRect.Y + item.TextRect.Height + 5);
						string text30 = "已下载";
						num12 = item.LoadingPercent * 100.0;
						string s6 = text30 + num12.ToString("0.00") + "%";
						PointF point21 = new PointF((float)item.TextRect.X, (float)(item.TextRect.Y + item.TextRect.Height + 6));
						font6 = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						g.MeasureString(s6, font6);
						g.DrawString(s6, font6, solidBrush14, point21);
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureMap)
				{
					Color color9 = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
					// Group map images use a corner radius of 4, where the private branch uses 2.
					Image image11 = ImageOperation.CreateRoundedCorner(item.ContentImage, ImageOperation.RoundRectanglePosition.TopLeft, 4, color9);
					image11 = ImageOperation.CreateRoundedCorner(image11, ImageOperation.RoundRectanglePosition.TopRight, 4, color9);
					image11 = ImageOperation.CreateRoundedCorner(image11, ImageOperation.RoundRectanglePosition.BottomLeft, 4, color9);
					image11 = ImageOperation.CreateRoundedCorner(image11, ImageOperation.RoundRectanglePosition.BottomRight, 4, color9);
					g.DrawImage(image11, new Rectangle(item.TextRect.Location.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, item.ImageSize.Width, item.ImageSize.Height));
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.VoiceContent)
				{
					if (!item.YuYinYiDu)
					{
						g.DrawImage(this.m_ImageWeiDuYuanDian, new Rectangle(item.TextRect.Location.X + item.TextRect.Width + 12, item.TextRect.Location.Y, this.m_ImageWeiDuYuanDian.Width, this.m_ImageWeiDuYuanDian.Height));
					}
					int num13 = (item.TextRect.Height - item.ContentImage.Height) / 2;
					SolidBrush solidBrush15 = new SolidBrush(Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16)));
					float height9 = (float)item.TextRect.Height;
					SizeF sizeF18 = g.MeasureString(item.VoiceTimer, this.TimeFont);
					float num14 = (height9 - sizeF18.Height) / 2f;
					sizeF18 = g.MeasureString(item.VoiceTimer, this.TimeFont);
					float width3 = sizeF18.Width;
					g.DrawString(item.VoiceTimer, this.TimeFont, solidBrush15, new PointF((float)item.TextRect.Location.X + (float)item.TextRect.Width + 10f, (float)item.TextRect.Location.Y + num14 + 6f));
					g.DrawImage(item.ContentImage, new Rectangle(item.TextRect.Location.X + 12, item.TextRect.Location.Y + num13, item.ContentImage.Width, item.ContentImage.Height));
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Card)
				{
					Color color10 = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
					Image image12 = null;
					if (item.ContentImage != null)
					{
						image12 = (Image)item.ContentImage.Clone();
						Color receivedmessageBoxcol5 = this._receivedmessageBoxcol;
						image12 = ImageOperation.CreateRoundedCorner(image12, ImageOperation.RoundRectanglePosition.TopLeft, 2, receivedmessageBoxcol5);
						image12 = ImageOperation.CreateRoundedCorner(image12, ImageOperation.RoundRectanglePosition.TopRight, 2, receivedmessageBoxcol5);
						image12 = ImageOperation.CreateRoundedCorner(image12, ImageOperation.RoundRectanglePosition.BottomLeft, 2, receivedmessageBoxcol5);
						image12 = ImageOperation.CreateRoundedCorner(image12, ImageOperation.RoundRectanglePosition.BottomRight, 2, receivedmessageBoxcol5);
						if (image12 == null)
						{
							image12 = new Bitmap(item.ContentImage);
						}
						g.DrawImage(image12, new Rectangle(item.TextRect.Location.X + 10, item.TextRect.Location.Y + 10, item.ImageSize.Width, item.ImageSize.Height));
					}
					color10 = Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16));
					SolidBrush solidBrush16 = new SolidBrush(color10);
					string text31 = "";
					string[] array2 = item.MessageContent.Split(new char[]
					{
						','
					});
					// This uses the same comma-separated layout as the other card branch but draws
					// field 2 on one line with no wrapping or truncation.
					if (array2.Length > 3)
					{
						text31 = array2[2];
						SizeF sizeF19 = g.MeasureString(text31, this.FontContent);
						PointF point22 = new PointF((float)item.TextRect.Location.X + 13f + (float)item.ImageSize.Width + 13f, (float)item.TextRect.Location.Y + 13f + ((float)item.ImageSize.Height - sizeF19.Height) / 2f);
						g.DrawString(text31, this.FontContent, solidBrush16, point22);
					}
					color10 = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
					solidBrush16.Color = color10;
					SizeF sizeF20 = g.MeasureString("名片", this.TimeFont);
					PointF point23 = new PointF((float)item.TextRect.Location.X + (float)item.TextRect.Width + 7f, (float)item.TextRect.Location.Y + (float)item.TextRect.Height - sizeF20.Height + 4f);
					g.DrawString("名片", this.TimeFont, solidBrush16, point23);
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ContentShare)
				{
					// The clone is taken only when ContentImage is set.
					Image image13 = null;
					if (item.ContentImage != null)
					{
						image13 = (Image)item.ContentImage.Clone();
						Color receivedmessageBoxcol6 = this._receivedmessageBoxcol;
						image13 = ImageOperation.CreateRoundedCorner(image13, ImageOperation.RoundRectanglePosition.TopLeft, 2, receivedmessageBoxcol6);
						image13 = ImageOperation.CreateRoundedCorner(image13, ImageOperation.RoundRectanglePosition.TopRight, 2, receivedmessageBoxcol6);
						image13 = ImageOperation.CreateRoundedCorner(image13, ImageOperation.RoundRectanglePosition.BottomLeft, 2, receivedmessageBoxcol6);
						image13 = ImageOperation.CreateRoundedCorner(image13, ImageOperation.RoundRectanglePosition.BottomRight, 2, receivedmessageBoxcol6);
					}
					if (image13 == null && item.ContentImage != null)
					{
						image13 = new Bitmap(item.ContentImage);
					}
					if (image13 != null)
					{
						if (item.ContentShareTitle.Length == 1)
						{
							Rectangle destRect7 = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 54 - 12, item.TextRect.Location.Y + 32, item.ImageSize.Width, item.ImageSize.Width);
							g.DrawImage(image13, destRect7);
						}
						else
						{
							Rectangle destRect7 = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 54 - 12, item.TextRect.Location.Y + 32 + 20, item.ImageSize.Width, item.ImageSize.Width);
							g.DrawImage(image13, destRect7);
						}
					}
					SolidBrush solidBrush17 = new SolidBrush(Color.Black);
					SizeF sizeF21 = g.MeasureString(item.ContentShareTitle[0], this.FontContent);
					PointF point24 = new PointF((float)item.TextRect.Location.X + 12f, (20f - sizeF21.Height) / 2f + (float)item.TextRect.Location.Y);
					if (!string.IsNullOrEmpty(item.ContentShareTitle[0]))
					{
						point24 = new PointF((float)item.TextRect.Location.X + 12f, (20f - sizeF21.Height) / 2f + (float)item.TextRect.Location.Y + 8f);
						g.DrawString(item.ContentShareTitle[0], this.FontContent, solidBrush17, point24);
						point24 = new PointF((float)item.TextRect.Location.X + 12f, (18f - sizeF21.Height) / 2f + (float)item.TextRect.Location.Y + 20f + 8f + 5f);
						if (item.ContentShareTitle.Length == 2)
						{
							point24 = new PointF((float)item.TextRect.Location.X + 12f, (20f - sizeF21.Height) / 2f + (float)item.TextRect.Location.Y + 8f + 20f);
							g.DrawString(item.ContentShareTitle[1], this.FontContent, solidBrush17, point24);
							point24 = new PointF((float)item.TextRect.Location.X + 12f, (18f - sizeF21.Height) / 2f + (float)item.TextRect.Location.Y + 40f + 8f + 5f);
						}
					}
					if (item.SubContent.Length != 0)
					{
						solidBrush17.Color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
						for (int j = 0; j < item.SubContent.Length; j++)
						{
							sizeF21 = g.MeasureString(item.SubContent[j], this.FontContent);
							g.DrawString(item.SubContent[j], this.TimeFont, solidBrush17, point24);
							if (j + 1 < item.SubContent.Length)
							{
								sizeF21 = g.MeasureString(item.SubContent[j + 1], this.FontContent);
								point24 = new PointF((float)(item.TextRect.Location.X + 12), point24.Y + 19f + (19f - sizeF21.Height) / 2f);
							}
						}
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FuHaoAndText)
				{
					string text32 = "";
					MessageNoticeItem messageNoticeItem8 = item;
					int x11 = item.TextRect.X;
					int y8 = item.TextRect.Y + 8;
					int width8 = item.TextRect.Width;
					int height10 = item.TextRect.Height;
					messageNoticeItem8.ContentRect = new Rectangle(x11, y8, width8, height10 - 16);
					this.DrawMessageFuHaoContent(g, item, rectItem, ref text32);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = text32;
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementText)
				{
					string text33 = "";
					MessageNoticeItem messageNoticeItem9 = item;
					int x12 = item.TextRect.X;
					int y9 = item.TextRect.Y + 8;
					int width9 = item.TextRect.Width;
					int height11 = item.TextRect.Height;
					messageNoticeItem9.ContentRect = new Rectangle(x12, y9, width9, height11 - 16);
					this.DrawText(g, item, rectItem, ref text33);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = text33;
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementFuHao)
				{
					string text34 = "";
					MessageNoticeItem messageNoticeItem10 = item;
					int x13 = item.TextRect.X;
					int y10 = item.TextRect.Y + 8;
					int width10 = item.TextRect.Width;
					int height12 = item.TextRect.Height;
					messageNoticeItem10.ContentRect = new Rectangle(x13, y10, width10, height12 - 16);
					this.DrawMessageFuHaoContent(g, item, rectItem, ref text34);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = text34;
					}
				}
			}
		}
		if (item.Mseeage.msgType == 2)
		{
			if (item.Mseeage.Standby1Type == "8")
			{
				if (this.m_ImageAlarm != null)
				{
					// The alarm icon is aligned to LeftMargin and centered vertically in the text
					// area.
					RectangleF destRect8 = new RectangleF((float)rectItem.X + this.LeftMargin, (float)(item.TextRect.Location.Y + (item.TextRect.Height - this.m_ImageAlarm.Height) / 2), (float)this.m_ImageAlarm.Width, (float)this.m_ImageAlarm.Height);
					g.DrawImage(this.m_ImageAlarm, destRect8);
				}
				string text35 = "";
				MessageNoticeItem messageNoticeItem11 = item;
				int x14 = item.TextRect.X;
				int y11 = item.TextRect.Y + 10;
				int width11 = item.TextRect.Width;
				int height13 = item.TextRect.Height;
				messageNoticeItem11.ContentRect = new Rectangle(x14, y11, width11, height13 - 20);
				this.DrawText(g, item, item.TextRect, ref text35);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = text35;
				}
			}
			else if (item.Mseeage.Standby1Type == "10")
			{
				// Standby1Type values "10", "11", "12" and "16" all share the DrawExamAnd layout.
				this.DrawExamAnd(g, item, rectItem);
			}
			else if (item.Mseeage.Standby1Type == "11")
			{
				this.DrawExamAnd(g, item, rectItem);
			}
			else if (item.Mseeage.Standby1Type == "12")
			{
				this.DrawExamAnd(g, item, rectItem);
			}
			else if (item.Mseeage.Standby1Type == "16")
			{
				this.DrawExamAnd(g, item, rectItem);
			}
			// This is a new if rather than part of the else chain above. It still fires at most
			// once, because Standby1Type has a single value.
			if (item.Mseeage.Standby1Type == "13")
			{
				Image image14 = null;
				if (item.ContentImage != null)
				{
					image14 = (Image)item.ContentImage.Clone();
					Color receivedmessageBoxcol7 = this._receivedmessageBoxcol;
					image14 = ImageOperation.CreateRoundedCorner(image14, ImageOperation.RoundRectanglePosition.TopLeft, 2, receivedmessageBoxcol7);
					image14 = ImageOperation.CreateRoundedCorner(image14, ImageOperation.RoundRectanglePosition.TopRight, 2, receivedmessageBoxcol7);
					image14 = ImageOperation.CreateRoundedCorner(image14, ImageOperation.RoundRectanglePosition.BottomLeft, 2, receivedmessageBoxcol7);
					image14 = ImageOperation.CreateRoundedCorner(image14, ImageOperation.RoundRectanglePosition.BottomRight, 2, receivedmessageBoxcol7);
				}
				// If ContentImage is null, image14 stays null and no image is drawn.
				if (image14 == null && item.ContentImage != null)
				{
					image14 = new Bitmap(item.ContentImage);
				}
				if (image14 != null)
				{
					if (item.ContentShareTitle.Length == 1)
					{
						Rectangle destRect7 = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 54 - 12, item.TextRect.Location.Y + 32, item.ImageSize.Width, item.ImageSize.Width);
						g.DrawImage(image14, destRect7);
					}
					else
					{
						Rectangle destRect7 = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 54 - 12, item.TextRect.Location.Y + 32 + 20, item.ImageSize.Width, item.ImageSize.Width);
						g.DrawImage(image14, destRect7);
					}
				}
				SolidBrush solidBrush18 = new SolidBrush(Color.Black);
				SizeF sizeF22 = g.MeasureString(item.ContentShareTitle[0], this.FontContent);
				PointF point25 = new PointF((float)item.TextRect.Location.X + 12f, (20f - sizeF22.Height) / 2f + (float)item.TextRect.Location.Y);
				if (!string.IsNullOrEmpty(item.ContentShareTitle[0]))
				{
					point25 = new PointF((float)item.TextRect.Location.X + 12f, (20f - sizeF22.Height) / 2f + (float)item.TextRect.Location.Y + 8f);
					g.DrawString(item.ContentShareTitle[0], this.FontContent, solidBrush18, point25);
					point25 = new PointF((float)item.TextRect.Location.X + 12f, (18f - sizeF22.Height) / 2f + (float)item.TextRect.Location.Y + 20f + 8f + 5f);
					if (item.ContentShareTitle.Length == 2)
					{
						point25 = new PointF((float)item.TextRect.Location.X + 12f, (20f - sizeF22.Height) / 2f + (float)item.TextRect.Location.Y + 8f + 20f);
						g.DrawString(item.ContentShareTitle[1], this.FontContent, solidBrush18, point25);
						point25 = new PointF((float)item.TextRect.Location.X + 12f, (18f - sizeF22.Height) / 2f + (float)item.TextRect.Location.Y + 40f + 8f + 5f);
					}
				}
				if (item.SubContent.Length != 0)
				{
					solidBrush18.Color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
					for (int k = 0; k < item.SubContent.Length; k++)
					{
						sizeF22 = g.MeasureString(item.SubContent[k], this.FontContent);
						g.DrawString(item.SubContent[k], this.TimeFont, solidBrush18, point25);
						if (k + 1 < item.SubContent.Length)
						{
							sizeF22 = g.MeasureString(item.SubContent[k + 1], this.FontContent);
							point25 = new PointF((float)(item.TextRect.Location.X + 12), point25.Y + 19f + (19f - sizeF22.Height) / 2f);
						}
					}
				}
			}
			else if (item.Mseeage.Standby1Type == "15")
			{
				string text36 = "";
				// ContentRect is refreshed only for Text items. Other types reach DrawText with
				// whatever ContentRect they already carried.
				if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Text)
				{
					MessageNoticeItem messageNoticeItem12 = item;
					int x15 = item.TextRect.X;
					int y12 = item.TextRect.Y + 8;
					int width12 = item.TextRect.Width;
					int height14 = item.TextRect.Height;
					messageNoticeItem12.ContentRect = new Rectangle(x15, y12, width12, height14 - 16);
				}
				this.DrawText(g, item, item.TextRect, ref text36);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = text36;
				}
				if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ViewOutUrl)
				{
					// The "查看详情" link strip takes the bottom LinkHeight pixels of the text area.
					Rectangle rectangle11 = new Rectangle(item.TextRect.X, item.TextRect.Location.Y + item.TextRect.Height - this.LinkHeight, item.TextRect.Width, this.LinkHeight);
					Color receivedmessageBoxcol8 = this._receivedmessageBoxcol;
					this.DrawLinkBackColor(g, rectangle11, receivedmessageBoxcol8, false);
					SizeF sizeF23 = g.MeasureString("查看详情", this.FontContent);
					PointF point26 = new PointF((float)item.TextRect.X + this.ContentMargin, (float)item.TextRect.Location.Y + (float)item.TextRect.Height - (float)this.LinkHeight + ((float)this.LinkHeight - sizeF23.Height) / 2f);
					SolidBrush solidBrush19 = new SolidBrush(this.ColorLink);
					g.DrawString("查看详情", this.FontContent, solidBrush19, point26);
					if (this.m_LinkImage != null)
					{
						int num15 = (this.LinkHeight - this.m_LinkImage.Height) / 2;
						// The arrow is positioned using the link image's real width but drawn at a
						// fixed 6×10.
						Point location8 = new Point(item.TextRect.Right - 12 - this.m_LinkImage.Width, item.TextRect.Location.Y + item.TextRect.Height - this.LinkHeight + num15);
						g.DrawImage(this.m_LinkImage, new Rectangle(location8, new Size(6, 10)));
					}
				}
			}
			else if (item.Mseeage.Standby1Type == "30")
			{
				string text37 = "";
				MessageNoticeItem messageNoticeItem13 = item;
				int x16 = item.TextRect.X;
				int y13 = item.TextRect.Y + 10;
				int width13 = item.TextRect.Width;
				int height15 = item.TextRect.Height;
				messageNoticeItem13.ContentRect = new Rectangle(x16, y13, width13, height15 - 10);
				this.DrawText(g, item, item.TextRect, ref text37);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = text37;
				}
			}
		}
		// The clear button shows only on the hovered item. Other items get an empty QingChuRect,
		// so clicks on them never match.
		if (item.Equals(this.m_mouseOnItem))
		{
			Rectangle rectangle12 = new Rectangle(rectItem.Location.X + rectItem.Width - 24, rectItem.Location.Y + 10 + 5, 10, 10);
			item.QingChuRect = rectangle12;
			g.DrawImage(this.m_ImageQingChu, rectangle12);
		}
		else
		{
			item.QingChuRect = new Rectangle(0, 0, 0, 0);
		}
		// Reply is hidden only for a friend request whose handled state is "已拒绝". Its ReplyRect is
		// then emptied.
		bool flag = true;
		if (item.Mseeage.msgType == 0 && item.Mseeage.Standby1Type == "21" && item.HandleEventstate == "已拒绝")
		{
			flag = false;
		}
		// Reply is anchored 30 px from the right edge and 10 px from the bottom of the row.
		Point point27 = new Point(rectItem.Location.X + rectItem.Width - 30 - this.m_ImageReply.Width, rectItem.Location.Y + rectItem.Height - this.m_ImageReply.Height - 10);
		if (flag)
		{
			g.DrawImage(this.m_ImageReply, point27);
			item.ReplyRect = new Rectangle(point27.X, point27.Y, this.m_ImageReply.Width, this.m_ImageReply.Height);
		}
		else
		{
			item.ReplyRect = new Rectangle(0, 0, 0, 0);
		}
		if (this.m_ImagePlay != null)
		{
			// Play sits 10 px left of the reply position even when reply is hidden. It is drawn
			// for every item whenever m_ImagePlay is set.
			Point location9 = new Point(point27.X - this.m_ImagePlay.Width - 10, point27.Y);
			g.DrawImage(this.m_ImagePlay, location9);
			item.PlayRect = new Rectangle(location9.X, location9.Y, this.m_ImagePlay.Width, this.m_ImagePlay.Height);
		}
	}

        #endregion

    }
}

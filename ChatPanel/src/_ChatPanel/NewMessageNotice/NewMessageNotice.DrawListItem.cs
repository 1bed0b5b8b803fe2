/*
 * Paints a single notice row of the NewMessageNotice control, choosing the layout from the
 * message's msgType (0, 1 or 2), then its Standby1Type string, then the item's ContentType. Each
 * branch draws images, text, file cards, progress lines or action labels relative to
 * item.TextRect. Plain and mixed text go to DrawText and DrawMessageFuHaoContent, and some msgType
 * 2 rows go to DrawExamAnd. Drawing also writes hit areas back onto the item (AcceptRect,
 * DenyRect, ClickRect, FirstClickRect, SecondClickRect, ContentRect, QingChuRect, ReplyRect,
 * PlayRect), so these only match the screen once the row has been painted. Hover state in
 * m_mouseOnItem and m_ptMousePos picks normal or pressed button images, and the selected text of
 * textsleectitem is copied into SelectText.
 */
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
	/// Draws one row. rectItem is the full row bounds, while item.TextRect is the content area that
	/// nearly every offset below is measured from. item.Mseeage must be set, and branches that
	/// index SubContent or ContentShareTitle need at least one entry there. The msgType tests are
	/// separate if statements, but each asks for a different value, so at most one content block
	/// runs. The clear, reply and play icons at the end are handled after the content blocks for
	/// every row.
	/// </summary>
	protected virtual void DrawListItem(Graphics g, MessageNoticeItem item, Rectangle rectItem)
	{
		// The three shared helpers run before any branch, so everything drawn below is painted on
		// top of what they produce.
		this.DrawSplitLine(g, rectItem);
		this.DrawTitle(g, item, rectItem);
		this.DrawBackColor(g, item, rectItem);
		// msgType 0 branches on Standby1Type. "21" and "22" have fixed layouts, and only an empty
		// Standby1Type or "inst" reaches the per-ContentType drawing. Any other value draws no
		// content in this block.
		if (item.Mseeage.msgType == 0)
		{
			// A "21" row shows an image, a fixed caption and a fitted line of MessageContent. It
			// then shows either accept and deny buttons or the HandleEventstate text in their
			// place.
			if (item.Mseeage.Standby1Type == "21")
			{
				// The image sits 10 px inside the left of TextRect and is centred vertically by
				// ImageSize.Width, so the centring assumes a square image. With TextRect.Y 100,
				// height 80 and a 40 px image, the top is 100 + (80 - 40) / 2 = 120.
				RectangleF avatarRect = new RectangleF((float)(item.TextRect.Location.X + 10), (float)(item.TextRect.Location.Y + (item.TextRect.Height - item.ImageSize.Width) / 2), (float)item.ImageSize.Width, (float)item.ImageSize.Height);
				if (item.ContentImage != null)
				{
					// The corner passes run on a clone, so item.ContentImage itself is never
					// handed to CreateRoundedCorners, which releases its input.
					Image roundedImage = (Image)item.ContentImage.Clone();
					// The corner fill colour and a radius argument of 2 are passed to
					// CreateRoundedCorners; the card and share branches use the same pair.
					Color cornerColor = this._receivedmessageBoxcol;
					roundedImage = ImageOperation.CreateRoundedCorners(roundedImage, 2, cornerColor);
					// If rounding yields nothing, a plain Bitmap copy of ContentImage is drawn
					// instead, so the image still appears, only without rounded corners.
					if (roundedImage == null)
					{
						roundedImage = new Bitmap(item.ContentImage);
					}
					g.DrawImage(roundedImage, avatarRect);
					// The copy is disposed right after drawing and a new one is made on every
					// paint, while item.ContentImage stays with the item.
					roundedImage.Dispose();
				}
				// All three channels are parsed from the same hex text, which gives a grey. The
				// second line later switches this brush to a lighter grey.
				SolidBrush textBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16)));
				// The caption's measured height centres both lines inside a OneRowHeight band; the
				// second line reuses it instead of measuring its own text.
				SizeF textSize = g.MeasureString("请求添加您为好友", this.FontContent);
				// Text starts 10 px right of the image: x = TextRect.X + 10 + ImageSize.Width +
				// 10, so with TextRect.X 50 and a 40 px image it is 110. The first line's band
				// begins 10 px below the TextRect top and the second line's at 30 px.
				PointF textPos = new PointF((float)(item.TextRect.Location.X + 10) + (float)item.ImageSize.Width + 10f, (float)(item.TextRect.Location.Y + 10) + ((float)this.OneRowHeight - textSize.Height) / 2f);
				g.DrawString("请求添加您为好友", this.FontContent, textBrush, textPos);
				textPos = new PointF((float)(item.TextRect.Location.X + 10) + (float)item.ImageSize.Width + 10f, (float)(item.TextRect.Location.Y + 30) + ((float)this.OneRowHeight - textSize.Height) / 2f);
				textBrush.Color = Color.FromArgb(Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16));
				// This is the width left between the image and the button column: TextRect.Width
				// minus the image, the button width and three 10 px gaps. For example, 300 - 40 -
				// 60 - 30 = 170.
				int maxWidth = item.TextRect.Width - item.ImageSize.Width - 10 - this.m_ImageAgree1.Width - 10 - 10;
				string name = "";
				// GetTitleName hands back the text to draw through the ref argument. name starts
				// empty, so whatever the call leaves there is exactly what is drawn.
				this.GetTitleName(g, item.MessageContent, maxWidth, this.FontContent, ref name);
				g.DrawString(name, this.FontContent, textBrush, textPos);
				// An empty HandleEventstate draws both buttons; any other value is drawn as text
				// in the place of the buttons.
				if (string.IsNullOrEmpty(item.HandleEventstate))
				{
					// The accept button is pinned 10 px in from the right edge and 10 px below the
					// top of TextRect. Its rectangle is stored on the item on every paint, so the
					// item always carries the last painted position.
					Rectangle buttonRect = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 10 - this.m_ImageAgree1.Width, item.TextRect.Location.Y + 10, this.m_ImageAgree1.Width, this.m_ImageAgree1.Height);
					item.AcceptRect = buttonRect;
					// The second image is used only when this row is the hovered item and the
					// mouse point lies inside the button; every other case draws the first image.
					if (item.Equals(this.m_mouseOnItem))
					{
						if (buttonRect.Contains(this.m_ptMousePos))
						{
							g.DrawImage(this.m_ImageAgree2, buttonRect);
						}
						else
						{
							g.DrawImage(this.m_ImageAgree1, buttonRect);
						}
					}
					else
					{
						g.DrawImage(this.m_ImageAgree1, buttonRect);
					}
					// The deny button shares the accept button's column and reuses m_ImageAgree1's
					// size, but sits 10 px above the bottom of TextRect. With a TextRect 80 px
					// tall at Y 100 and a 24 px button, its top is 100 + 80 - 10 - 24 = 146.
					buttonRect = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 10 - this.m_ImageAgree1.Width, item.TextRect.Location.Y + item.TextRect.Height - 10 - this.m_ImageAgree1.Height, this.m_ImageAgree1.Width, this.m_ImageAgree1.Height);
					// DenyRect, like AcceptRect, is refreshed on each paint that draws the
					// buttons.
					item.DenyRect = buttonRect;
					if (item.Equals(this.m_mouseOnItem))
					{
						if (buttonRect.Contains(this.m_ptMousePos))
						{
							g.DrawImage(this.m_ImageDeny2, buttonRect);
						}
						else
						{
							g.DrawImage(this.m_ImageDeny1, buttonRect);
						}
					}
					else
					{
						g.DrawImage(this.m_ImageDeny1, buttonRect);
					}
				}
				else
				{
					// The state text is right-aligned 10 px from the TextRect edge. It is centred
					// vertically in the whole TextRect, not in one of the two line bands.
					textSize = g.MeasureString(item.HandleEventstate, this.FontContent);
					PointF statePos = new PointF((float)item.TextRect.Location.X + (float)item.TextRect.Width - 10f - textSize.Width, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - textSize.Height) / 2f);
					textBrush.Color = Color.FromArgb(Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16));
					g.DrawString(item.HandleEventstate, this.FontContent, textBrush, statePos);
				}
			}
			else if (item.Mseeage.Standby1Type == "22")
			{
				// This icon is placed from rectItem's left edge, not TextRect's. It is centred
				// vertically on TextRect using m_ImageTongZhi's height, while the drawn size comes
				// from ImageTongZhi.
				Rectangle iconRect = new Rectangle(rectItem.Location.X + 10, item.TextRect.Location.Y + (item.TextRect.Height - this.m_ImageTongZhi.Height) / 2, ImageTongZhi.Width, ImageTongZhi.Height);
				g.DrawImage(ImageTongZhi, iconRect);
				SolidBrush textBrush = new SolidBrush(this.ColorFontNoticeAndAlarm);
				// Only SubContent[0] is drawn, so the array must hold at least one entry. It is
				// centred in a 20 px band starting 10 px below the TextRect top and indented by
				// ContentMargin.
				SizeF textSize = g.MeasureString(item.SubContent[0], this.TimeFont);
				g.DrawString(item.SubContent[0], this.TimeFont, textBrush, (float)item.TextRect.Location.X + this.ContentMargin, (float)item.TextRect.Location.Y + 10f + (20f - textSize.Height) / 2f);
			}
			else if (item.Mseeage.Standby1Type != "23" && item.Mseeage.Standby1Type != "friDel" && item.Mseeage.Standby1Type != "friAdd" && (item.Mseeage.Standby1Type != "rcved" && (string.IsNullOrEmpty(item.Mseeage.Standby1Type) || item.Mseeage.Standby1Type == "inst")))
			{
				// The enclosing condition's inequality tests are all implied by its last clause,
				// so this block runs exactly when Standby1Type is null, empty or "inst". This Text
				// test also stands apart from the else-if chain that follows; a Text item matches
				// none of the chain's cases, so only DrawText runs for it.
				if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Text)
				{
					string selectedText = "";
					// ContentRect is TextRect inset 8 px at top and bottom, so a TextRect at (10,
					// 100, 200, 60) gives (10, 108, 200, 44). It is set on every paint before the
					// helper is called.
					item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 8, item.TextRect.Width, item.TextRect.Height - 16);
					// DrawText fills selectedText through ref. The result only reaches SelectText
					// when this item is textsleectitem, so painting other rows leaves SelectText
					// unchanged.
					this.DrawText(g, item, rectItem, ref selectedText);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = selectedText;
					}
				}
				// The chain that decides every other content type starts here.
				if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FuHaoAndText)
				{
					string selectedText = "";
					item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 8, item.TextRect.Width, item.TextRect.Height - 16);
					// This follows the Text pattern, with DrawMessageFuHaoContent doing the
					// drawing and reporting the selected text.
					this.DrawMessageFuHaoContent(g, item, rectItem, ref selectedText);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = selectedText;
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.RemoteDeskRequest)
				{
					// The icon uses the same placement as the "21" image: 10 px inside TextRect
					// and centred vertically by ImageSize.Width.
					RectangleF iconRect = new RectangleF((float)(item.TextRect.Location.X + 10), (float)(item.TextRect.Location.Y + (item.TextRect.Height - item.ImageSize.Width) / 2), (float)item.ImageSize.Width, (float)item.ImageSize.Height);
					Image roundedImage = (Image)this.m_ImageYuanChengZhuoMian.Clone();
					if (this.m_ImageYuanChengZhuoMian != null)
					{
						// m_ImageYuanChengZhuoMian is rounded from a copy with the same colour and
						// radius as the request image. A plain Bitmap is the fallback, and the
						// drawn copy is disposed afterwards.
						Color cornerColor = this._receivedmessageBoxcol;
						roundedImage = ImageOperation.CreateRoundedCorners(roundedImage, 2, cornerColor);
						if (roundedImage == null)
						{
							roundedImage = new Bitmap(this.m_ImageYuanChengZhuoMian);
						}
						g.DrawImage(roundedImage, iconRect);
						roundedImage.Dispose();
					}
					SolidBrush textBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16)));
					string senderName = item.Mseeage.FirstSenderName;
					SizeF textSize = g.MeasureString(item.Mseeage.FirstSenderName, this.FontContent);
					// This is the room for the sender name after the icon and before the button
					// column: TextRect.Width minus the icon, the ImageAgree1 width and four 10 px
					// gaps. With 300, 40 and 60 that is 160.
					int nameMaxWidth = item.TextRect.Width - 10 - item.ImageSize.Width - 10 - 10 - this.ImageAgree1.Width - 10;
					// The name is only shortened when its full measured width exceeds the limit; a
					// name that fits is drawn unchanged.
					if (textSize.Width > (float)nameMaxWidth)
					{
						string shortName = "";
						this.GetTitleName(g, senderName, nameMaxWidth, this.FontContent, ref shortName);
						senderName = shortName;
					}
					// The name is measured again because shortening may have changed the string,
					// and the new height centres it in the OneRowHeight band.
					textSize = g.MeasureString(senderName, this.FontContent);
					PointF textPos = new PointF((float)(item.TextRect.Location.X + 10) + (float)item.ImageSize.Width + 10f, (float)(item.TextRect.Location.Y + 10) + ((float)this.OneRowHeight - textSize.Height) / 2f);
					g.DrawString(senderName, this.FontContent, textBrush, textPos);
					textSize = g.MeasureString(item.SubContent[0], this.FontContent);
					textPos = new PointF((float)(item.TextRect.Location.X + 10) + (float)item.ImageSize.Width + 10f, (float)(item.TextRect.Location.Y + 30) + ((float)this.OneRowHeight - textSize.Height) / 2f);
					textBrush.Color = Color.FromArgb(Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16));
					g.DrawString(item.SubContent[0], this.FontContent, textBrush, textPos);
					// The button layout, the hover images and the HandleEventstate text below
					// follow the same rules as in the "21" branch.
					if (string.IsNullOrEmpty(item.HandleEventstate))
					{
						Rectangle buttonRect = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 10 - this.m_ImageAgree1.Width, item.TextRect.Location.Y + 10, this.m_ImageAgree1.Width, this.m_ImageAgree1.Height);
						item.AcceptRect = buttonRect;
						if (item.Equals(this.m_mouseOnItem))
						{
							if (buttonRect.Contains(this.m_ptMousePos))
							{
								g.DrawImage(this.m_ImageAgree2, buttonRect);
							}
							else
							{
								g.DrawImage(this.m_ImageAgree1, buttonRect);
							}
						}
						else
						{
							g.DrawImage(this.m_ImageAgree1, buttonRect);
						}
						buttonRect = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 10 - this.m_ImageAgree1.Width, item.TextRect.Location.Y + item.TextRect.Height - 10 - this.m_ImageAgree1.Height, this.m_ImageAgree1.Width, this.m_ImageAgree1.Height);
						item.DenyRect = buttonRect;
						if (item.Equals(this.m_mouseOnItem))
						{
							if (buttonRect.Contains(this.m_ptMousePos))
							{
								g.DrawImage(this.m_ImageDeny2, buttonRect);
							}
							else
							{
								g.DrawImage(this.m_ImageDeny1, buttonRect);
							}
						}
						else
						{
							g.DrawImage(this.m_ImageDeny1, buttonRect);
						}
					}
					else
					{
						textSize = g.MeasureString(item.HandleEventstate, this.FontContent);
						PointF statePos = new PointF((float)item.TextRect.Location.X + (float)item.TextRect.Width - 10f - textSize.Width, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - textSize.Height) / 2f);
						textBrush.Color = Color.FromArgb(Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16), Convert.ToInt32("9d", 16));
						g.DrawString(item.HandleEventstate, this.FontContent, textBrush, statePos);
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FilePic)
				{
					if (item.ContentImage != null)
					{
						// The picture fills a fixed 180 by 290 card inset by Imagemargin on every
						// side. With Imagemargin 5 it is drawn 170 by 280 at (TextRect.X + 5,
						// TextRect.Y + 5).
						Rectangle frameRect = new Rectangle(item.TextRect.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, 180 - 2 * this.Imagemargin, 290 - 2 * this.Imagemargin);
						g.DrawImage(item.ContentImage, frameRect);
						// In this block the picture frame is recorded as ClickRect; the msgType 1
						// copy records it as FirstClickRect instead.
						item.ClickRect = frameRect;
						Brush whiteBrush = new SolidBrush(Color.White);
						Font labelFont = new Font("微软雅黑", 13f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						// The file name is fitted to 160 px by GetFileOrFolderName and drawn in
						// white over the picture.
						string fileOrFolderName = this.GetFileOrFolderName(g, item, item.FileName, 160, labelFont);
						// The measured height of a fixed label serves as the line height for the
						// white captions. The name sits two lines, and the size one line, above a
						// 10 px bottom margin.
						SizeF textSize = g.MeasureString("已下载", labelFont);
						g.DrawString(fileOrFolderName, labelFont, whiteBrush, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - 2f * textSize.Height)));
						// Parentheses are stripped from SizeFile before it is drawn, so a value
						// wrapped in brackets loses them on the card.
						string fileSize = item.SizeFile;
						fileSize = fileSize.Replace("(", "");
						fileSize = fileSize.Replace(")", "");
						g.DrawString(fileSize, labelFont, whiteBrush, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - textSize.Height)));
						// The name variable is reused for the state label. Each of the four mapped
						// states gets a fixed text, and other states leave it empty.
						fileOrFolderName = "";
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
						// The state label is right-aligned 10 px in from the TextRect edge on the
						// bottom caption line.
						if (!string.IsNullOrEmpty(fileOrFolderName))
						{
							textSize = g.MeasureString(fileOrFolderName, labelFont);
							PointF statePos = new PointF((float)item.TextRect.X + (float)item.TextRect.Width - 10f - textSize.Width, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - textSize.Height));
							g.DrawString(fileOrFolderName, labelFont, whiteBrush, statePos);
							// SecondClickRect is cleared first and set only for labels containing
							// "继续", "取消" or "重新". Here that makes "取消接收" and "继续接收" clickable,
							// while "已下载" and "已过期" are not.
							item.SecondClickRect = new RectangleF(0f, 0f, 0f, 0f);
							if (fileOrFolderName.Contains("继续") || fileOrFolderName.Contains("取消") || fileOrFolderName.Contains("重新"))
							{
								item.SecondClickRect = new RectangleF(statePos.X, statePos.Y, textSize.Width, textSize.Height);
							}
						}
						// These two states get no label above, so the 20 px download icon takes
						// SecondClickRect. Its position uses the fixed 290 card height, so its top
						// is TextRect.Y + 290 - 30 = TextRect.Y + 260.
						if (item.FileTransferState == TransferState.NonDownload || item.FileTransferState == TransferState.DownloadFailed)
						{
							Rectangle downloadIconRect = new Rectangle(item.TextRect.X + item.TextRect.Width - 10 - 20, item.TextRect.Y + 290 - 10 - 20, 20, 20);
							g.DrawImage(Properties.Resources.loaddown, downloadIconRect);
							item.SecondClickRect = new RectangleF((float)(item.TextRect.X + item.TextRect.Width - 10 - 20), (float)(item.TextRect.Y + 290 - 10 - 20), 20f, 20f);
						}
						// The progress line runs along TextRect.Bottom + 5 from the left edge. Its
						// length is TextRect.Width times LoadingPercent, e.g. 180 * 0.25 = 45 px.
						if (item.FileTransferState == TransferState.Downloading)
						{
							Color barColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
							Pen barPen = new Pen(barColor, 0.5f);
							barColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
							double progress = item.TextRect.Width * item.LoadingPercent;
							barPen = new Pen(barColor, 1.5f);
							// A length under 1 px is raised to 1.5, which Convert.ToInt32 rounds
							// to 2, so a started download always shows a short visible line.
							if (progress < 1.0)
							{
								progress = 1.5;
							}
							g.DrawLine(barPen, item.TextRect.X, item.TextRect.Y + item.TextRect.Height + 5, item.TextRect.X + Convert.ToInt32(progress), item.TextRect.Y + item.TextRect.Height + 5);
							// The label scales LoadingPercent to a percentage with two decimals,
							// so 0.25 becomes "已下载25.00%". It is drawn just under the line in the
							// line's colour.
							progress = item.LoadingPercent * 100.0;
							string percentText = "已下载" + progress.ToString("0.00") + "%";
							PointF percentPos = new PointF((float)item.TextRect.X, (float)(item.TextRect.Y + item.TextRect.Height + 6));
							labelFont = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
							textSize = g.MeasureString(percentText, labelFont);
							SolidBrush percentBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
							g.DrawString(percentText, labelFont, percentBrush, percentPos);
						}
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Video)
				{
					if (item.ContentImage != null)
					{
						// The video thumbnail is rounded from a copy with radius 1 and white
						// corners and drawn at a fixed 180 by 290. When rounding yields nothing,
						// no thumbnail is drawn, because this branch has no plain fallback.
						Image roundedImage = (Image)item.ContentImage.Clone();
						Rectangle imageRect = new Rectangle(item.TextRect.X, item.TextRect.Location.Y, 180, 290);
						Color cornerColor = Color.White;
						roundedImage = ImageOperation.CreateRoundedCorners(roundedImage, 1, cornerColor);
						if (roundedImage != null)
						{
							g.DrawImage(roundedImage, imageRect);
							roundedImage.Dispose();
						}
						// A 64 px play icon is centred in TextRect and becomes FirstClickRect. For
						// a 180 by 290 TextRect it sits at offsets (58, 113).
						imageRect = new Rectangle(item.TextRect.X + (item.TextRect.Width - 64) / 2, item.TextRect.Location.Y + (item.TextRect.Height - 64) / 2, 64, 64);
						g.DrawImage(Properties.Resources.bf, imageRect);
						Brush whiteBrush = new SolidBrush(Color.White);
						item.FirstClickRect = imageRect;
						Font labelFont = new Font("微软雅黑", 13f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						// The captions, state label, clickable areas and progress line below
						// repeat the picture-file layout step for step.
						string fileOrFolderName = this.GetFileOrFolderName(g, item, item.FileName, 160, labelFont);
						SizeF textSize = g.MeasureString("已下载", labelFont);
						g.DrawString(fileOrFolderName, labelFont, whiteBrush, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - 2f * textSize.Height)));
						string fileSize = item.SizeFile;
						fileSize = fileSize.Replace("(", "");
						fileSize = fileSize.Replace(")", "");
						g.DrawString(fileSize, labelFont, whiteBrush, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - textSize.Height)));
						fileOrFolderName = "";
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
							textSize = g.MeasureString(fileOrFolderName, labelFont);
							PointF statePos = new PointF((float)item.TextRect.X + (float)item.TextRect.Width - 10f - textSize.Width, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - textSize.Height));
							g.DrawString(fileOrFolderName, labelFont, whiteBrush, statePos);
							item.SecondClickRect = new RectangleF(0f, 0f, 0f, 0f);
							if (fileOrFolderName.Contains("继续") || fileOrFolderName.Contains("取消") || fileOrFolderName.Contains("重新"))
							{
								item.SecondClickRect = new RectangleF(statePos.X, statePos.Y, textSize.Width, textSize.Height);
							}
						}
						if (item.FileTransferState == TransferState.NonDownload || item.FileTransferState == TransferState.DownloadFailed)
						{
							imageRect = new Rectangle(item.TextRect.X + item.TextRect.Width - 10 - 20, item.TextRect.Y + 290 - 10 - 20, 20, 20);
							g.DrawImage(Properties.Resources.loaddown, imageRect);
							item.SecondClickRect = new RectangleF((float)(item.TextRect.X + item.TextRect.Width - 10 - 20), (float)(item.TextRect.Y + 290 - 10 - 20), 20f, 20f);
						}
						if (item.FileTransferState == TransferState.Downloading)
						{
							Color barColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
							Pen barPen = new Pen(barColor, 0.5f);
							barColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
							double progress = item.TextRect.Width * item.LoadingPercent;
							barPen = new Pen(barColor, 1.5f);
							if (progress < 1.0)
							{
								progress = 1.5;
							}
							g.DrawLine(barPen, item.TextRect.X, item.TextRect.Y + item.TextRect.Height + 5, item.TextRect.X + Convert.ToInt32(progress), item.TextRect.Y + item.TextRect.Height + 5);
							progress = item.LoadingPercent * 100.0;
							string percentText = "已下载" + progress.ToString("0.00") + "%";
							PointF percentPos = new PointF((float)item.TextRect.X, (float)(item.TextRect.Y + item.TextRect.Height + 6));
							labelFont = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
							textSize = g.MeasureString(percentText, labelFont);
							SolidBrush percentBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
							g.DrawString(percentText, labelFont, percentBrush, percentPos);
						}
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
				{
					if (item.ContentImage != null)
					{
						// A 40 px file icon sits 13 px in from the top-left of TextRect.
						Rectangle iconRect = new Rectangle(item.TextRect.X + 13, item.TextRect.Location.Y + 13, 40, 40);
						g.DrawImage(item.ContentImage, iconRect);
						// The 18 px status badge starts at offset 40 on both axes, so it overlaps
						// the icon's lower-right corner (icon 13..53, badge 40..58). It is drawn
						// only for the success and failure states.
						iconRect = new Rectangle(item.TextRect.X + 13 + 40 - 13, item.TextRect.Location.Y + 13 + 40 - 13, 18, 18);
						if (item.FileTransferState == TransferState.DownloadSuccess)
						{
							g.DrawImage(Properties.Resources.filesuccess, iconRect);
						}
						else if (item.FileTransferState == TransferState.DownloadFailed)
						{
							iconRect = new Rectangle(item.TextRect.X + 13 + 40 - 13, item.TextRect.Location.Y + 13 + 40 - 13, 18, 18);
							g.DrawImage(Properties.Resources.filefailed, iconRect);
						}
					}
					// The path is fitted to 150 px for the first line, and the size text follows
					// in grey 3 px after the name's measured width.
					int maxWidthBit = 150;
					Font labelFont = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
					string fileOrFolderName = this.GetFileOrFolderName(g, item, item.FullFilePath, maxWidthBit, labelFont);
					SolidBrush textBrush = new SolidBrush(Color.Black);
					// The text column starts 59 px in (13 + 40 + 6), just right of the icon, and
					// 16 px below the top.
					PointF textPos = new PointF((float)item.TextRect.X + 13f + 40f + 6f, (float)(item.TextRect.Location.Y + 13 + 3));
					g.DrawString(fileOrFolderName, labelFont, textBrush, textPos);
					float nameX = textPos.X;
					SizeF textSize = g.MeasureString(fileOrFolderName, labelFont);
					float sizeX = nameX + textSize.Width + 3f;
					textPos = new PointF(sizeX, (float)(item.TextRect.Location.Y + 13 + 3));
					textBrush.Color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
					g.DrawString(item.SizeFile, labelFont, textBrush, textPos);
					// This is the gap between the two action labels, used when the first action is
					// placed left of the second.
					int actionGap = 13;
					fileOrFolderName = "";
					// On success the status reads "成功保存至" plus the full path if that fits within
					// TextRect.Width - 65 px; with a width of 300 the limit is 235.
					if (item.FileTransferState == TransferState.DownloadSuccess)
					{
						string savedText = "成功保存至" + item.FullFilePath;
						textSize = g.MeasureString(savedText, labelFont);
						if (textSize.Width < (float)item.TextRect.Width - 13f - 40f - 6f - 6f)
						{
							fileOrFolderName = savedText;
						}
						else
						{
							// Otherwise prefixes of the path grow one character at a time until
							// prefix plus "..." overflows, and the prefix one character shorter is
							// used. An overflow at i = 1 leaves only the fixed text and "...". If
							// no prefix up to the last but one character overflows, the status
							// stays empty and is not drawn.
							for (int i = 1; i < item.FullFilePath.Length; i++)
							{
								string candidate = "成功保存至" + item.FullFilePath.Substring(0, i) + "...";
								textSize = g.MeasureString(candidate, labelFont);
								if (textSize.Width > (float)item.TextRect.Width - 13f - 40f - 6f - 6f)
								{
									fileOrFolderName = "成功保存至" + item.FullFilePath.Substring(0, i - 1) + "...";
									break;
								}
							}
						}
					}
					else if (item.FileTransferState == TransferState.DownloadFailed)
					{
						// The failure text names the file or the folder according to ContentType.
						fileOrFolderName = "文件下载失败";
						if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
						{
							fileOrFolderName = "文件夹下载失败";
						}
					}
					else if (item.FileTransferState == TransferState.StopDownloading)
					{
						fileOrFolderName = "已取消下载";
					}
					else if (item.FileTransferState == TransferState.FileExpiry)
					{
						fileOrFolderName = "已过期";
					}
					if (!string.IsNullOrEmpty(fileOrFolderName))
					{
						// The status line is bottom-aligned with the icon: its top is TextRect.Y +
						// 53 minus its own height. It keeps the grey brush set for the size text.
						PointF statusPos = new PointF((float)item.TextRect.X + 13f + 40f + 6f, (float)(item.TextRect.Location.Y + 13) + 40f);
						textSize = g.MeasureString(fileOrFolderName, labelFont);
						statusPos = new PointF(statusPos.X, statusPos.Y - textSize.Height);
						g.DrawString(fileOrFolderName, labelFont, textBrush, statusPos);
					}
					// Action labels switch the shared brush to the bar colour and use a bold 12 px
					// font.
					textBrush.Color = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
					labelFont = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Pixel, 134);
					// NonDownload and DownloadSuccess give two actions. Failure, downloading and
					// stopped give only the right-hand one, and any other state gives none, so no
					// action rectangle is set.
					string secondAction = "";
					string firstAction = "";
					// Up to two bold action labels are drawn. secondAction is right-aligned 6 px from
					// the edge and becomes SecondClickRect. firstAction, when present, sits 13 px to
					// its left and becomes FirstClickRect.
					if (item.FileTransferState == TransferState.NonDownload)
					{
						secondAction = "另存为";
						firstAction = "下载";
					}
					else if (item.FileTransferState == TransferState.DownloadSuccess)
					{
						if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File)
						{
							secondAction = "打开文件夹";
							firstAction = "打开";
						}
						else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
						{
							// For a folder, the success actions are copy on the right and open
							// folder on the left, instead of the file's open folder and open.
							secondAction = "复制";
							firstAction = "打开文件夹";
						}
					}
					else if (item.FileTransferState == TransferState.DownloadFailed)
					{
						secondAction = "重新下载";
					}
					else if (item.FileTransferState == TransferState.Downloading)
					{
						secondAction = "取消接收";
					}
					else if (item.FileTransferState == TransferState.StopDownloading)
					{
						secondAction = "继续接收";
					}
					if (!string.IsNullOrEmpty(secondAction))
					{
						SizeF actionSize = g.MeasureString(secondAction, labelFont);
						// Labels are centred in a 34 px band starting 66 px below the TextRect
						// top, so a 16 px tall label gets y = TextRect.Y + 66 + 9.
						PointF actionPos = new PointF((float)item.TextRect.X + (float)item.TextRect.Width - 6f - actionSize.Width, (float)item.TextRect.Location.Y + 66f + (34f - actionSize.Height) / 2f);
						g.DrawString(secondAction, labelFont, textBrush, actionPos);
						item.SecondClickRect = new RectangleF(actionPos.X, actionPos.Y, actionSize.Width, actionSize.Height);
						if (!string.IsNullOrEmpty(firstAction))
						{
							actionSize = g.MeasureString(firstAction, labelFont);
							actionSize = g.MeasureString(firstAction, labelFont);
							// The first action is placed 13 px left of where the second label
							// starts, so its position depends on the second label's measured
							// width.
							actionPos = new PointF(actionPos.X - (float)actionGap - actionSize.Width, (float)item.TextRect.Location.Y + 66f + (34f - actionSize.Height) / 2f);
							g.DrawString(firstAction, labelFont, textBrush, actionPos);
							item.FirstClickRect = new RectangleF(actionPos.X, actionPos.Y, actionSize.Width, actionSize.Height);
						}
					}
					// Only the Downloading state reaches the progress drawing in this branch.
					if (item.FileTransferState == TransferState.Downloading)
					{
						Color barColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
						Pen barPen = new Pen(barColor, 0.5f);
						barColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
						double percent = item.LoadingPercent;
						if (item.FileTransferState == TransferState.Uploading)
						{
							if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
							{
								percent = item.LoadingPercent * 0.9 + 0.1;
							}
							else
							{
								percent = item.LoadingPercent;
							}
						}
						// Within this block the state is Downloading, so a folder's text percent
						// is LoadingPercent times 0.9 and a file's is LoadingPercent unchanged.
						if (item.FileTransferState == TransferState.Downloading)
						{
							if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
							{
								percent = item.LoadingPercent * 0.9;
							}
							else
							{
								percent = item.LoadingPercent;
							}
						}
						else if (item.FileTransferState == TransferState.Zip)
						{
							percent = item.LoadingPercent * 0.1;
						}
						else if (item.FileTransferState == TransferState.Unzip)
						{
							percent = item.LoadingPercent * 0.1 + 0.9;
						}
						// The bar length uses the unscaled LoadingPercent, while the percent text
						// below uses percent. For a folder at 0.5 on a 200 px row, the bar is 100 px
						// long and the text reads 45.00%.
						double barLength = item.TextRect.Width * item.LoadingPercent;
						barPen = new Pen(barColor, 1.5f);
						if (barLength < 1.0)
						{
							barLength = 1.5;
						}
						g.DrawLine(barPen, item.TextRect.X, item.TextRect.Y + item.TextRect.Height + 5, item.TextRect.X + Convert.ToInt32(barLength), item.TextRect.Y + item.TextRect.Height + 5);
						// percent becomes a two-decimal percentage and is drawn with the action
						// brush, so it shares the labels' colour.
						percent *= 100.0;
						string percentText = "已下载" + percent.ToString("0.00") + "%";
						PointF percentPos = new PointF((float)item.TextRect.X, (float)(item.TextRect.Y + item.TextRect.Height + 6));
						labelFont = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						g.MeasureString(percentText, labelFont);
						g.DrawString(percentText, labelFont, textBrush, percentPos);
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureContent)
				{
					// The picture is drawn at ImageSize, inset by Imagemargin. ContentImage must
					// be set, since this branch draws it without a null test.
					g.DrawImage(item.ContentImage, new Rectangle(item.TextRect.Location.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, item.ImageSize.Width, item.ImageSize.Height));
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Gif)
				{
					Image frameImage = item.ImgAnimate.Image;
					// The current frame of ImgAnimate is locked while it is drawn, so other code
					// that locks the same Image object waits until drawing is done. The frame is
					// drawn 2 px narrower than ImageSize. This copy does not call Play, while the
					// msgType 1 copy does.
					lock (frameImage)
					{
						g.DrawImage(item.ImgAnimate.Image, new Rectangle(item.TextRect.Location.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, item.ImageSize.Width - 2, item.ImageSize.Height));
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureMap)
				{
					// Map images get a radius of 2 with the bar colour as the corner fill. There
					// is no fallback, so both ContentImage and the rounded result must exist.
					Color cornerColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
					// Map images are rounded from a clone, as CreateRoundedCorners releases its input.
					Image roundedImage = ImageOperation.CreateRoundedCorners((Image)item.ContentImage.Clone(), 2, cornerColor);
					g.DrawImage(roundedImage, new Rectangle(item.TextRect.Location.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, item.ImageSize.Width, item.ImageSize.Height));
					roundedImage.Dispose();
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.VoiceContent)
				{
					// When YuYinYiDu is false, m_ImageWeiDuYuanDian is drawn 12 px past the right
					// edge of TextRect, level with its top.
					if (!item.YuYinYiDu)
					{
						g.DrawImage(this.m_ImageWeiDuYuanDian, new Rectangle(item.TextRect.Location.X + item.TextRect.Width + 12, item.TextRect.Location.Y, this.m_ImageWeiDuYuanDian.Width, this.m_ImageWeiDuYuanDian.Height));
					}
					// The voice icon is centred vertically in TextRect, so a 40 px tall TextRect
					// with a 20 px icon gives iconTop = 10. It is drawn at its own size 12 px in
					// from the left.
					int iconTop = (item.TextRect.Height - item.ContentImage.Height) / 2;
					SolidBrush textBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16)));
					float bubbleHeight = (float)item.TextRect.Height;
					SizeF textSize = g.MeasureString(item.VoiceTimer, this.TimeFont);
					// The duration text goes 10 px right of TextRect. It is centred on the
					// TextRect height and then moved down 6 px.
					float timerTop = (bubbleHeight - textSize.Height) / 2f;
					textSize = g.MeasureString(item.VoiceTimer, this.TimeFont);
					g.DrawString(item.VoiceTimer, this.TimeFont, textBrush, new PointF((float)item.TextRect.Location.X + (float)item.TextRect.Width + 10f, (float)item.TextRect.Location.Y + timerTop + 6f));
					g.DrawImage(item.ContentImage, new Rectangle(item.TextRect.Location.X + 12, item.TextRect.Location.Y + iconTop, item.ContentImage.Width, item.ContentImage.Height));
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Card)
				{
					Color textColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
					// The clone is taken only when ContentImage is set.
					Image roundedImage = null;
					// A card image is drawn at (TextRect.X + 10, TextRect.Y + 10) at ImageSize. It
					// is rounded like the request image, with a plain fallback, and the drawn copy
					// is disposed.
					if (item.ContentImage != null)
					{
						roundedImage = (Image)item.ContentImage.Clone();
						Color cornerColor = this._receivedmessageBoxcol;
						roundedImage = ImageOperation.CreateRoundedCorners(roundedImage, 2, cornerColor);
						if (roundedImage == null)
						{
							roundedImage = new Bitmap(item.ContentImage);
						}
						g.DrawImage(roundedImage, new Rectangle(item.TextRect.Location.X + 10, item.TextRect.Location.Y + 10, item.ImageSize.Width, item.ImageSize.Height));
						roundedImage.Dispose();
					}
					SolidBrush textBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16)));
					string cardName = "";
					// MessageContent is split on commas and the name is the third field. More than
					// three fields are required, so "a,b,Name,d" shows "Name" while "a,b,Name"
					// shows no name at all.
					string[] fields = item.MessageContent.Split(new char[]
					{
						','
					});
					if (fields.Length > 3)
					{
						cardName = fields[2];
						SizeF textSize = g.MeasureString(cardName, this.FontContent);
						// The name's x is TextRect.X + 26 + ImageSize.Width. A single line is
						// centred on the image height, starting 13 px below the top.
						PointF textPos = new PointF((float)item.TextRect.Location.X + 13f + (float)item.ImageSize.Width + 13f, (float)item.TextRect.Location.Y + 13f + ((float)item.ImageSize.Height - textSize.Height) / 2f);
						// The width limit for the name is TextRect.Width - 26 - ImageSize.Width,
						// e.g. 240 - 26 - 40 = 174.
						int maxTextWidth = item.TextRect.Width - 26 - item.ImageSize.Width;
						if (g.MeasureString(cardName, this.FontContent).Width > (float)maxTextWidth)
						{
							string firstLine = cardName;
							string secondLine = "";
							// The whole name already overflows, so this loop always breaks by n =
							// cardName.Length at the latest. The first overflowing prefix minus
							// its last character becomes line one and the rest becomes line two.
							// If even one character overflows, line one is empty and the whole
							// name moves to line two.
							for (int n = 1; n <= cardName.Length; n++)
							{
								firstLine = cardName.Substring(0, n);
								if (g.MeasureString(firstLine, this.FontContent).Width > (float)maxTextWidth)
								{
									firstLine = cardName.Substring(0, n - 1);
									secondLine = cardName.Substring(n - 1);
									break;
								}
							}
							// With two lines the pair is centred on the image height, using the
							// single-line height measured for the whole name; line two sits one
							// line height lower.
							textPos = new PointF((float)item.TextRect.Location.X + 13f + (float)item.ImageSize.Width + 13f, (float)item.TextRect.Location.Y + 13f + ((float)item.ImageSize.Height - textSize.Height * 2f) / 2f);
							g.DrawString(firstLine, this.FontContent, textBrush, textPos);
							if (!string.IsNullOrEmpty(secondLine))
							{
								string lastLine = secondLine;
								float lastLineWidth = g.MeasureString(lastLine, this.FontContent).Width;
								textPos = new PointF((float)item.TextRect.Location.X + 13f + (float)item.ImageSize.Width + 13f, (float)item.TextRect.Location.Y + 13f + ((float)item.ImageSize.Height - textSize.Height * 2f) / 2f + textSize.Height);
								// When line two also overflows, it is cut down to fit with a
								// trailing "...". The test string puts "..." in front while the
								// drawn string puts it at the end; both hold the same characters.
								// The loop always breaks, because "..." plus the whole line is
								// wider than a line that already overflowed.
								if (lastLineWidth > (float)maxTextWidth)
								{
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
								g.DrawString(lastLine, this.FontContent, textBrush, textPos);
							}
						}
						else
						{
							g.DrawString(cardName, this.FontContent, textBrush, textPos);
						}
					}
					textColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
					textBrush.Color = textColor;
					// The "名片" tag is drawn in TimeFont outside the bubble, 7 px right of
					// TextRect, with its bottom 4 px below the TextRect's lower edge.
					SizeF tagSize = g.MeasureString("名片", this.TimeFont);
					PointF tagPos = new PointF((float)item.TextRect.Location.X + (float)item.TextRect.Width + 7f, (float)item.TextRect.Location.Y + (float)item.TextRect.Height - tagSize.Height + 4f);
					g.DrawString("名片", this.TimeFont, textBrush, tagPos);
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ContentShare)
				{
					// A share thumbnail is rounded from a copy when ContentImage is set, and a
					// null rounding result falls back to a plain Bitmap copy. A missing
					// ContentImage draws no thumbnail.
					Image roundedImage = null;
					if (item.ContentImage != null)
					{
						roundedImage = (Image)item.ContentImage.Clone();
						Color cornerColor = this._receivedmessageBoxcol;
						roundedImage = ImageOperation.CreateRoundedCorners(roundedImage, 2, cornerColor);
					}
					if (roundedImage == null && item.ContentImage != null)
					{
						roundedImage = new Bitmap(item.ContentImage);
					}
					if (roundedImage != null)
					{
						// The thumbnail is a square of side ImageSize.Width, 66 px in from the
						// right edge of TextRect. It starts 32 px below the top for a one-line
						// title and 52 px for any other title count.
						if (item.ContentShareTitle.Length == 1)
						{
							Rectangle thumbRect = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 54 - 12, item.TextRect.Location.Y + 32, item.ImageSize.Width, item.ImageSize.Width);
							g.DrawImage(roundedImage, thumbRect);
						}
						else
						{
							Rectangle thumbRect = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 54 - 12, item.TextRect.Location.Y + 32 + 20, item.ImageSize.Width, item.ImageSize.Width);
							g.DrawImage(roundedImage, thumbRect);
						}
						roundedImage.Dispose();
					}
					SolidBrush textBrush = new SolidBrush(Color.Black);
					// ContentShareTitle must hold at least one element. The first title line is
					// centred in a 20 px band 8 px below the TextRect top, and the second line,
					// drawn only when the array has exactly two entries, sits 20 px lower.
					SizeF textSize = g.MeasureString(item.ContentShareTitle[0], this.FontContent);
					PointF textPos = new PointF((float)item.TextRect.Location.X + 12f, (20f - textSize.Height) / 2f + (float)item.TextRect.Location.Y);
					if (!string.IsNullOrEmpty(item.ContentShareTitle[0]))
					{
						textPos = new PointF((float)item.TextRect.Location.X + 12f, (20f - textSize.Height) / 2f + (float)item.TextRect.Location.Y + 8f);
						g.DrawString(item.ContentShareTitle[0], this.FontContent, textBrush, textPos);
						// The sub content start is set after the title: centred in an 18 px band
						// at offset 33, or at offset 53 with two titles. With an empty first title
						// the start stays in the unshifted top band.
						textPos = new PointF((float)item.TextRect.Location.X + 12f, (18f - textSize.Height) / 2f + (float)item.TextRect.Location.Y + 20f + 8f + 5f);
						if (item.ContentShareTitle.Length == 2)
						{
							textPos = new PointF((float)item.TextRect.Location.X + 12f, (20f - textSize.Height) / 2f + (float)item.TextRect.Location.Y + 8f + 20f);
							g.DrawString(item.ContentShareTitle[1], this.FontContent, textBrush, textPos);
							textPos = new PointF((float)item.TextRect.Location.X + 12f, (18f - textSize.Height) / 2f + (float)item.TextRect.Location.Y + 40f + 8f + 5f);
						}
					}
					// Sub content lines are grey and drawn in TimeFont, though each is measured
					// with FontContent. Each next line moves down 19 px plus half of (19 minus its
					// measured height), so a 16 px line height gives steps of 20.5 px.
					if (item.SubContent.Length != 0)
					{
						textBrush.Color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
						for (int i = 0; i < item.SubContent.Length; i++)
						{
							textSize = g.MeasureString(item.SubContent[i], this.FontContent);
							g.DrawString(item.SubContent[i], this.TimeFont, textBrush, textPos);
							if (i + 1 < item.SubContent.Length)
							{
								textSize = g.MeasureString(item.SubContent[i + 1], this.FontContent);
								textPos = new PointF((float)(item.TextRect.Location.X + 12), textPos.Y + 19f + (19f - textSize.Height) / 2f);
							}
						}
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementText)
				{
					string selectedText = "";
					// Group announcements use the same ContentRect inset and DrawText call as the
					// plain Text case.
					item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 8, item.TextRect.Width, item.TextRect.Height - 16);
					this.DrawText(g, item, rectItem, ref selectedText);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = selectedText;
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementFuHao)
				{
					string selectedText = "";
					// This variant uses the same inset, but DrawMessageFuHaoContent draws the
					// content and reports the selection.
					item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 8, item.TextRect.Width, item.TextRect.Height - 16);
					this.DrawMessageFuHaoContent(g, item, rectItem, ref selectedText);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = selectedText;
					}
				}
			}
		}
		// msgType 1 skips "quit", "dismiss" and "groupDelete" entirely. Only "notify", "admin", an
		// empty value or "101" draw content below.
		if (item.Mseeage.msgType == 1 && item.Mseeage.Standby1Type != "quit" && item.Mseeage.Standby1Type != "dismiss" && item.Mseeage.Standby1Type != "groupDelete")
		{
			if (item.Mseeage.Standby1Type == "notify")
			{
				// As in the "22" branch, the icon is placed from the row's left edge and centred
				// on TextRect.
				Rectangle iconRect = new Rectangle(rectItem.Location.X + 10, item.TextRect.Location.Y + (item.TextRect.Height - this.m_ImageTongZhi.Height) / 2, ImageTongZhi.Width, ImageTongZhi.Height);
				g.DrawImage(ImageTongZhi, iconRect);
				SolidBrush textBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16)));
				SizeF textSize = g.MeasureString(item.SubContent[0], this.TimeFont);
				string selectedText = "";
				// Here ContentRect is inset 10 px at top and bottom. DrawText receives TextRect
				// rather than the row rectangle used by the msgType 0 text cases.
				item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 10, item.TextRect.Width, item.TextRect.Height - 20);
				this.DrawText(g, item, item.TextRect, ref selectedText);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = selectedText;
				}
			}
			else if (item.Mseeage.Standby1Type == "admin")
			{
				Rectangle iconRect = new Rectangle(rectItem.Location.X + 10, item.TextRect.Location.Y + (item.TextRect.Height - this.m_ImageTongZhi.Height) / 2, ImageTongZhi.Width, ImageTongZhi.Height);
				g.DrawImage(ImageTongZhi, iconRect);
				SolidBrush textBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16)));
				SizeF textSize = g.MeasureString(item.SubContent[0], this.TimeFont);
				string selectedText = "";
				// The admin variant trims only 10 px from the height, so its ContentRect reaches
				// 10 px further down than notify's. For a TextRect at Y 100 that is 60 px tall,
				// notify gives Y 110 with height 40 and admin gives Y 110 with height 50.
				item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 10, item.TextRect.Width, item.TextRect.Height - 10);
				this.DrawText(g, item, item.TextRect, ref selectedText);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = selectedText;
				}
			}
			else if (item.Mseeage.Standby1Type != "rcved" && (string.IsNullOrEmpty(item.Mseeage.Standby1Type) || item.Mseeage.Standby1Type == "101"))
			{
				// This block runs when Standby1Type is null, empty or "101", since the "rcved"
				// test is implied. The two locals are declared here and assigned only in the file
				// and folder case.
				int actionGap;
				int maxWidthBit;
				// Unlike the msgType 0 block, Text heads a single else-if chain here, so exactly
				// one content case can be drawn.
				if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Text)
				{
					string selectedText = "";
					item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 8, item.TextRect.Width, item.TextRect.Height - 16);
					this.DrawText(g, item, rectItem, ref selectedText);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = selectedText;
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureContent)
				{
					g.DrawImage(item.ContentImage, new Rectangle(item.TextRect.Location.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, item.ImageSize.Width, item.ImageSize.Height));
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Gif)
				{
					// This copy starts the animation with Play on every paint before it draws the
					// locked current frame.
					item.ImgAnimate.Play();
					Image frameImage = item.ImgAnimate.Image;
					lock (frameImage)
					{
						g.DrawImage(item.ImgAnimate.Image, new Rectangle(item.TextRect.Location.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, item.ImageSize.Width - 2, item.ImageSize.Height));
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FilePic)
				{
					if (item.ContentImage != null)
					{
						// The layout matches the msgType 0 picture file, except that the frame is
						// stored as FirstClickRect rather than ClickRect and FileExpiry gets no
						// state label.
						Rectangle frameRect = new Rectangle(item.TextRect.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, 180 - 2 * this.Imagemargin, 290 - 2 * this.Imagemargin);
						g.DrawImage(item.ContentImage, frameRect);
						item.FirstClickRect = frameRect;
						Brush whiteBrush = new SolidBrush(Color.White);
						item.FirstClickRect = frameRect;
						Font labelFont = new Font("微软雅黑", 13f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						string fileOrFolderName = this.GetFileOrFolderName(g, item, item.FileName, 160, labelFont);
						SizeF textSize = g.MeasureString("已下载", labelFont);
						g.DrawString(fileOrFolderName, labelFont, whiteBrush, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - 2f * textSize.Height)));
						string fileSize = item.SizeFile;
						fileSize = fileSize.Replace("(", "");
						fileSize = fileSize.Replace(")", "");
						g.DrawString(fileSize, labelFont, whiteBrush, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - textSize.Height)));
						fileOrFolderName = "";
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
						if (!string.IsNullOrEmpty(fileOrFolderName))
						{
							textSize = g.MeasureString(fileOrFolderName, labelFont);
							PointF statePos = new PointF((float)item.TextRect.X + (float)item.TextRect.Width - 10f - textSize.Width, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - textSize.Height));
							g.DrawString(fileOrFolderName, labelFont, whiteBrush, statePos);
							item.SecondClickRect = new RectangleF(0f, 0f, 0f, 0f);
							if (fileOrFolderName.Contains("继续") || fileOrFolderName.Contains("取消") || fileOrFolderName.Contains("重新"))
							{
								item.SecondClickRect = new RectangleF(statePos.X, statePos.Y, textSize.Width, textSize.Height);
							}
						}
						if (item.FileTransferState == TransferState.NonDownload || item.FileTransferState == TransferState.DownloadFailed)
						{
							Rectangle downloadIconRect = new Rectangle(item.TextRect.X + item.TextRect.Width - 10 - 20, item.TextRect.Y + 290 - 10 - 20, 20, 20);
							g.DrawImage(Properties.Resources.loaddown, downloadIconRect);
							item.SecondClickRect = new RectangleF((float)(item.TextRect.X + item.TextRect.Width - 10 - 20), (float)(item.TextRect.Y + 290 - 10 - 20), 20f, 20f);
						}
						if (item.FileTransferState == TransferState.Downloading)
						{
							Color barColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
							Pen barPen = new Pen(barColor, 0.5f);
							barColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
							double progress = item.TextRect.Width * item.LoadingPercent;
							barPen = new Pen(barColor, 1.5f);
							if (progress < 1.0)
							{
								progress = 1.5;
							}
							g.DrawLine(barPen, item.TextRect.X, item.TextRect.Y + item.TextRect.Height + 5, item.TextRect.X + Convert.ToInt32(progress), item.TextRect.Y + item.TextRect.Height + 5);
							progress = item.LoadingPercent * 100.0;
							string percentText = "已下载" + progress.ToString("0.00") + "%";
							PointF percentPos = new PointF((float)item.TextRect.X, (float)(item.TextRect.Y + item.TextRect.Height + 6));
							labelFont = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
							textSize = g.MeasureString(percentText, labelFont);
							SolidBrush percentBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
							g.DrawString(percentText, labelFont, percentBrush, percentPos);
						}
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Video)
				{
					// The thumbnail, play icon, captions and progress line repeat the msgType 0
					// video layout, again without a FileExpiry label.
					if (item.ContentImage != null)
					{
						Image roundedImage = (Image)item.ContentImage.Clone();
						Rectangle imageRect = new Rectangle(item.TextRect.X, item.TextRect.Location.Y, 180, 290);
						Color cornerColor = Color.White;
						roundedImage = ImageOperation.CreateRoundedCorners(roundedImage, 1, cornerColor);
						if (roundedImage != null)
						{
							g.DrawImage(roundedImage, imageRect);
							roundedImage.Dispose();
						}
						imageRect = new Rectangle(item.TextRect.X + (item.TextRect.Width - 64) / 2, item.TextRect.Location.Y + (item.TextRect.Height - 64) / 2, 64, 64);
						g.DrawImage(Properties.Resources.bf, imageRect);
						Brush whiteBrush = new SolidBrush(Color.White);
						item.FirstClickRect = imageRect;
						Font labelFont = new Font("微软雅黑", 13f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						string fileOrFolderName = this.GetFileOrFolderName(g, item, item.FileName, 160, labelFont);
						SizeF textSize = g.MeasureString("已下载", labelFont);
						g.DrawString(fileOrFolderName, labelFont, whiteBrush, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - 2f * textSize.Height)));
						string fileSize = item.SizeFile;
						fileSize = fileSize.Replace("(", "");
						fileSize = fileSize.Replace(")", "");
						g.DrawString(fileSize, labelFont, whiteBrush, new PointF((float)item.TextRect.X + 10f, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - textSize.Height)));
						fileOrFolderName = "";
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
						if (!string.IsNullOrEmpty(fileOrFolderName))
						{
							textSize = g.MeasureString(fileOrFolderName, labelFont);
							PointF statePos = new PointF((float)item.TextRect.X + (float)item.TextRect.Width - 10f - textSize.Width, (float)item.TextRect.Location.Y + ((float)item.TextRect.Height - 10f - textSize.Height));
							g.DrawString(fileOrFolderName, labelFont, whiteBrush, statePos);
							item.SecondClickRect = new RectangleF(0f, 0f, 0f, 0f);
							item.SecondClickRect = new RectangleF(0f, 0f, 0f, 0f);
							if (fileOrFolderName.Contains("继续") || fileOrFolderName.Contains("取消") || fileOrFolderName.Contains("重新"))
							{
								item.SecondClickRect = new RectangleF(statePos.X, statePos.Y, textSize.Width, textSize.Height);
							}
						}
						// Unlike the other card branches, the download icon's top comes from
						// TextRect.Height rather than a fixed 290, so it follows the actual card
						// height.
						if (item.FileTransferState == TransferState.NonDownload || item.FileTransferState == TransferState.DownloadFailed)
						{
							imageRect = new Rectangle(item.TextRect.X + item.TextRect.Width - 10 - 20, item.TextRect.Y + item.TextRect.Height - 10 - 20, 20, 20);
							g.DrawImage(Properties.Resources.loaddown, imageRect);
							item.SecondClickRect = new RectangleF((float)(item.TextRect.X + item.TextRect.Width - 10 - 20), (float)(item.TextRect.Y + item.TextRect.Height - 10 - 20), 20f, 20f);
						}
						if (item.FileTransferState == TransferState.Downloading)
						{
							Color barColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
							Pen barPen = new Pen(barColor, 0.5f);
							barColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
							double progress = item.TextRect.Width * item.LoadingPercent;
							barPen = new Pen(barColor, 1.5f);
							if (progress < 1.0)
							{
								progress = 1.5;
							}
							g.DrawLine(barPen, item.TextRect.X, item.TextRect.Y + item.TextRect.Height + 5, item.TextRect.X + Convert.ToInt32(progress), item.TextRect.Y + item.TextRect.Height + 5);
							progress = item.LoadingPercent * 100.0;
							string percentText = "已下载" + progress.ToString("0.00") + "%";
							PointF percentPos = new PointF((float)item.TextRect.X, (float)(item.TextRect.Y + item.TextRect.Height + 6));
							labelFont = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
							textSize = g.MeasureString(percentText, labelFont);
							SolidBrush percentBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
							g.DrawString(percentText, labelFont, percentBrush, percentPos);
						}
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
				{
					// The icon, badge, name, size and success text follow the msgType 0 file
					// layout. This copy shows status text only for success and failure.
					if (item.ContentImage != null)
					{
						Rectangle iconRect = new Rectangle(item.TextRect.X + 13, item.TextRect.Location.Y + 13, 40, 40);
						g.DrawImage(item.ContentImage, iconRect);
						iconRect = new Rectangle(item.TextRect.X + 13 + 40 - 13, item.TextRect.Location.Y + 13 + 40 - 13, 18, 18);
						if (item.FileTransferState == TransferState.DownloadSuccess)
						{
							g.DrawImage(Properties.Resources.filesuccess, iconRect);
						}
						else if (item.FileTransferState == TransferState.DownloadFailed)
						{
							iconRect = new Rectangle(item.TextRect.X + 13 + 40 - 13, item.TextRect.Location.Y + 13 + 40 - 13, 18, 18);
							g.DrawImage(Properties.Resources.filefailed, iconRect);
						}
					}
					maxWidthBit = 150;
					Font labelFont = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
					string fileOrFolderName = this.GetFileOrFolderName(g, item, item.FullFilePath, maxWidthBit, labelFont);
					SolidBrush textBrush = new SolidBrush(Color.Black);
					PointF textPos = new PointF((float)item.TextRect.X + 13f + 40f + 6f, (float)(item.TextRect.Location.Y + 13 + 3));
					g.DrawString(fileOrFolderName, labelFont, textBrush, textPos);
					float nameX = textPos.X;
					SizeF textSize = g.MeasureString(fileOrFolderName, labelFont);
					float sizeX = nameX + textSize.Width + 3f;
					textPos = new PointF(sizeX, (float)(item.TextRect.Location.Y + 13 + 3));
					textBrush.Color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
					g.DrawString(item.SizeFile, labelFont, textBrush, textPos);
					actionGap = 13;
					fileOrFolderName = "";
					if (item.FileTransferState == TransferState.DownloadSuccess)
					{
						string savedText = "成功保存至" + item.FullFilePath;
						textSize = g.MeasureString(savedText, labelFont);
						if (textSize.Width < (float)item.TextRect.Width - 13f - 40f - 6f - 6f)
						{
							fileOrFolderName = savedText;
						}
						else
						{
							for (int j = 1; j < item.FullFilePath.Length; j++)
							{
								string candidate = "成功保存至" + item.FullFilePath.Substring(0, j) + "...";
								textSize = g.MeasureString(candidate, labelFont);
								if (textSize.Width > (float)item.TextRect.Width - 13f - 40f - 6f - 6f)
								{
									fileOrFolderName = "成功保存至" + item.FullFilePath.Substring(0, j - 1) + "...";
									break;
								}
							}
						}
					}
					else if (item.FileTransferState == TransferState.DownloadFailed)
					{
						fileOrFolderName = "文件下载失败";
						if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
						{
							fileOrFolderName = "文件夹下载失败";
						}
					}
					if (!string.IsNullOrEmpty(fileOrFolderName))
					{
						PointF statusPos = new PointF((float)item.TextRect.X + 13f + 40f + 6f, (float)(item.TextRect.Location.Y + 13) + 40f);
						textSize = g.MeasureString(fileOrFolderName, labelFont);
						statusPos = new PointF(statusPos.X, statusPos.Y - textSize.Height);
						g.DrawString(fileOrFolderName, labelFont, textBrush, statusPos);
					}
					textBrush.Color = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
					labelFont = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Pixel, 134);
					string secondAction = "";
					string firstAction = "";
					// The action mapping differs from msgType 0. A failed transfer shows two
					// actions, with "重新下载" on the left and "另存为" on the right, and downloading or
					// stopped transfers show no action labels.
					if (item.FileTransferState == TransferState.NonDownload)
					{
						secondAction = "另存为";
						firstAction = "下载";
					}
					else if (item.FileTransferState == TransferState.DownloadSuccess)
					{
						if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File)
						{
							secondAction = "打开文件夹";
							firstAction = "打开";
						}
						else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
						{
							secondAction = "复制";
							firstAction = "打开文件夹";
						}
					}
					else if (item.FileTransferState == TransferState.DownloadFailed)
					{
						secondAction = "另存为";
						firstAction = "重新下载";
					}
					if (!string.IsNullOrEmpty(secondAction))
					{
						SizeF actionSize = g.MeasureString(secondAction, labelFont);
						PointF actionPos = new PointF((float)item.TextRect.X + (float)item.TextRect.Width - 6f - actionSize.Width, (float)item.TextRect.Location.Y + 66f + (34f - actionSize.Height) / 2f);
						g.DrawString(secondAction, labelFont, textBrush, actionPos);
						item.SecondClickRect = new RectangleF(actionPos.X, actionPos.Y, actionSize.Width, actionSize.Height);
						if (!string.IsNullOrEmpty(firstAction))
						{
							actionSize = g.MeasureString(firstAction, labelFont);
							actionPos = new PointF(actionPos.X - (float)actionGap - actionSize.Width, (float)item.TextRect.Location.Y + 66f + (34f - actionSize.Height) / 2f);
							g.DrawString(firstAction, labelFont, textBrush, actionPos);
							item.FirstClickRect = new RectangleF(actionPos.X, actionPos.Y, actionSize.Width, actionSize.Height);
						}
					}
					// Here the percent text uses the unscaled LoadingPercent for files and folders
					// alike and is drawn with the action brush.
					if (item.FileTransferState == TransferState.Downloading)
					{
						Color barColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
						Pen barPen = new Pen(barColor, 0.5f);
						barColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
						double progress = item.TextRect.Width * item.LoadingPercent;
						barPen = new Pen(barColor, 1.5f);
						if (progress < 1.0)
						{
							progress = 1.5;
						}
						g.DrawLine(barPen, item.TextRect.X, item.TextRect.Y + item.TextRect.Height + 5, item.TextRect.X + Convert.ToInt32(progress), item.TextRect.Y + item.TextRect.Height + 5);
						progress = item.LoadingPercent * 100.0;
						string percentText = "已下载" + progress.ToString("0.00") + "%";
						PointF percentPos = new PointF((float)item.TextRect.X, (float)(item.TextRect.Y + item.TextRect.Height + 6));
						labelFont = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						g.MeasureString(percentText, labelFont);
						g.DrawString(percentText, labelFont, textBrush, percentPos);
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureMap)
				{
					Color cornerColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
					// Map images in this block use a corner radius of 4 instead of 2, again with
					// no fallback.
					Image roundedImage = ImageOperation.CreateRoundedCorners((Image)item.ContentImage.Clone(), 4, cornerColor);
					g.DrawImage(roundedImage, new Rectangle(item.TextRect.Location.X + this.Imagemargin, item.TextRect.Location.Y + this.Imagemargin, item.ImageSize.Width, item.ImageSize.Height));
					roundedImage.Dispose();
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.VoiceContent)
				{
					// Voice rows use the same dot, duration and icon placement as in msgType 0.
					if (!item.YuYinYiDu)
					{
						g.DrawImage(this.m_ImageWeiDuYuanDian, new Rectangle(item.TextRect.Location.X + item.TextRect.Width + 12, item.TextRect.Location.Y, this.m_ImageWeiDuYuanDian.Width, this.m_ImageWeiDuYuanDian.Height));
					}
					int iconTop = (item.TextRect.Height - item.ContentImage.Height) / 2;
					SolidBrush textBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16)));
					float bubbleHeight = (float)item.TextRect.Height;
					SizeF textSize = g.MeasureString(item.VoiceTimer, this.TimeFont);
					float timerTop = (bubbleHeight - textSize.Height) / 2f;
					textSize = g.MeasureString(item.VoiceTimer, this.TimeFont);
					g.DrawString(item.VoiceTimer, this.TimeFont, textBrush, new PointF((float)item.TextRect.Location.X + (float)item.TextRect.Width + 10f, (float)item.TextRect.Location.Y + timerTop + 6f));
					g.DrawImage(item.ContentImage, new Rectangle(item.TextRect.Location.X + 12, item.TextRect.Location.Y + iconTop, item.ContentImage.Width, item.ContentImage.Height));
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Card)
				{
					Color textColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
					Image roundedImage = null;
					if (item.ContentImage != null)
					{
						roundedImage = (Image)item.ContentImage.Clone();
						Color cornerColor = this._receivedmessageBoxcol;
						roundedImage = ImageOperation.CreateRoundedCorners(roundedImage, 2, cornerColor);
						if (roundedImage == null)
						{
							roundedImage = new Bitmap(item.ContentImage);
						}
						g.DrawImage(roundedImage, new Rectangle(item.TextRect.Location.X + 10, item.TextRect.Location.Y + 10, item.ImageSize.Width, item.ImageSize.Height));
						roundedImage.Dispose();
					}
					textColor = Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16));
					SolidBrush textBrush = new SolidBrush(textColor);
					string cardName = "";
					string[] fields = item.MessageContent.Split(new char[]
					{
						','
					});
					// In this copy the card name from the third comma field is drawn on one line;
					// a long name is neither wrapped nor shortened.
					if (fields.Length > 3)
					{
						cardName = fields[2];
						SizeF textSize = g.MeasureString(cardName, this.FontContent);
						PointF textPos = new PointF((float)item.TextRect.Location.X + 13f + (float)item.ImageSize.Width + 13f, (float)item.TextRect.Location.Y + 13f + ((float)item.ImageSize.Height - textSize.Height) / 2f);
						g.DrawString(cardName, this.FontContent, textBrush, textPos);
					}
					textColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
					textBrush.Color = textColor;
					SizeF tagSize = g.MeasureString("名片", this.TimeFont);
					PointF tagPos = new PointF((float)item.TextRect.Location.X + (float)item.TextRect.Width + 7f, (float)item.TextRect.Location.Y + (float)item.TextRect.Height - tagSize.Height + 4f);
					g.DrawString("名片", this.TimeFont, textBrush, tagPos);
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ContentShare)
				{
					// The clone is taken only when ContentImage is set.
					Image roundedImage = null;
					if (item.ContentImage != null)
					{
						roundedImage = (Image)item.ContentImage.Clone();
						Color cornerColor = this._receivedmessageBoxcol;
						roundedImage = ImageOperation.CreateRoundedCorners(roundedImage, 2, cornerColor);
					}
					if (roundedImage == null && item.ContentImage != null)
					{
						roundedImage = new Bitmap(item.ContentImage);
					}
					if (roundedImage != null)
					{
						// The thumbnail position, title lines and sub content stepping match the
						// msgType 0 share layout.
						if (item.ContentShareTitle.Length == 1)
						{
							Rectangle thumbRect = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 54 - 12, item.TextRect.Location.Y + 32, item.ImageSize.Width, item.ImageSize.Width);
							g.DrawImage(roundedImage, thumbRect);
						}
						else
						{
							Rectangle thumbRect = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 54 - 12, item.TextRect.Location.Y + 32 + 20, item.ImageSize.Width, item.ImageSize.Width);
							g.DrawImage(roundedImage, thumbRect);
						}
						roundedImage.Dispose();
					}
					SolidBrush textBrush = new SolidBrush(Color.Black);
					SizeF textSize = g.MeasureString(item.ContentShareTitle[0], this.FontContent);
					PointF textPos = new PointF((float)item.TextRect.Location.X + 12f, (20f - textSize.Height) / 2f + (float)item.TextRect.Location.Y);
					if (!string.IsNullOrEmpty(item.ContentShareTitle[0]))
					{
						textPos = new PointF((float)item.TextRect.Location.X + 12f, (20f - textSize.Height) / 2f + (float)item.TextRect.Location.Y + 8f);
						g.DrawString(item.ContentShareTitle[0], this.FontContent, textBrush, textPos);
						textPos = new PointF((float)item.TextRect.Location.X + 12f, (18f - textSize.Height) / 2f + (float)item.TextRect.Location.Y + 20f + 8f + 5f);
						if (item.ContentShareTitle.Length == 2)
						{
							textPos = new PointF((float)item.TextRect.Location.X + 12f, (20f - textSize.Height) / 2f + (float)item.TextRect.Location.Y + 8f + 20f);
							g.DrawString(item.ContentShareTitle[1], this.FontContent, textBrush, textPos);
							textPos = new PointF((float)item.TextRect.Location.X + 12f, (18f - textSize.Height) / 2f + (float)item.TextRect.Location.Y + 40f + 8f + 5f);
						}
					}
					if (item.SubContent.Length != 0)
					{
						textBrush.Color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
						for (int j = 0; j < item.SubContent.Length; j++)
						{
							textSize = g.MeasureString(item.SubContent[j], this.FontContent);
							g.DrawString(item.SubContent[j], this.TimeFont, textBrush, textPos);
							if (j + 1 < item.SubContent.Length)
							{
								textSize = g.MeasureString(item.SubContent[j + 1], this.FontContent);
								textPos = new PointF((float)(item.TextRect.Location.X + 12), textPos.Y + 19f + (19f - textSize.Height) / 2f);
							}
						}
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FuHaoAndText)
				{
					string selectedText = "";
					item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 8, item.TextRect.Width, item.TextRect.Height - 16);
					this.DrawMessageFuHaoContent(g, item, rectItem, ref selectedText);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = selectedText;
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementText)
				{
					string selectedText = "";
					item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 8, item.TextRect.Width, item.TextRect.Height - 16);
					this.DrawText(g, item, rectItem, ref selectedText);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = selectedText;
					}
				}
				else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementFuHao)
				{
					string selectedText = "";
					item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 8, item.TextRect.Width, item.TextRect.Height - 16);
					this.DrawMessageFuHaoContent(g, item, rectItem, ref selectedText);
					if (item.Equals(this.textsleectitem))
					{
						this.SelectText = selectedText;
					}
				}
			}
		}
		if (item.Mseeage.msgType == 2)
		{
			// msgType 2 picks the layout from Standby1Type alone. "8", "13", "15" and "30" are
			// drawn here, and "10", "11", "12" and "16" are handed to DrawExamAnd.
			if (item.Mseeage.Standby1Type == "8")
			{
				if (this.m_ImageAlarm != null)
				{
					// The alarm image is drawn only if loaded. It is placed LeftMargin from the
					// row's left edge and centred vertically on TextRect.
					RectangleF alarmRect = new RectangleF((float)rectItem.X + this.LeftMargin, (float)(item.TextRect.Location.Y + (item.TextRect.Height - this.m_ImageAlarm.Height) / 2), (float)this.m_ImageAlarm.Width, (float)this.m_ImageAlarm.Height);
					g.DrawImage(this.m_ImageAlarm, alarmRect);
				}
				string selectedText = "";
				// The text then fills TextRect inset 10 px at top and bottom, as in the notify
				// case.
				item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 10, item.TextRect.Width, item.TextRect.Height - 20);
				this.DrawText(g, item, item.TextRect, ref selectedText);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = selectedText;
				}
			}
			else if (item.Mseeage.Standby1Type == "10")
			{
				// Four Standby1Type values share this helper, which gets the item and the row
				// rectangle.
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
			// This is a separate if, but its values never overlap those in the chain above, so a
			// row takes only one path.
			if (item.Mseeage.Standby1Type == "13")
			{
				// The share-style layout is identical to ContentShare: a thumbnail on the right,
				// up to two title lines, then grey sub content lines.
				Image roundedImage = null;
				if (item.ContentImage != null)
				{
					roundedImage = (Image)item.ContentImage.Clone();
					Color cornerColor = this._receivedmessageBoxcol;
					roundedImage = ImageOperation.CreateRoundedCorners(roundedImage, 2, cornerColor);
				}
				// If ContentImage is null, roundedImage stays null and no image is drawn.
				if (roundedImage == null && item.ContentImage != null)
				{
					roundedImage = new Bitmap(item.ContentImage);
				}
				if (roundedImage != null)
				{
					if (item.ContentShareTitle.Length == 1)
					{
						Rectangle thumbRect = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 54 - 12, item.TextRect.Location.Y + 32, item.ImageSize.Width, item.ImageSize.Width);
						g.DrawImage(roundedImage, thumbRect);
					}
					else
					{
						Rectangle thumbRect = new Rectangle(item.TextRect.Location.X + item.TextRect.Width - 54 - 12, item.TextRect.Location.Y + 32 + 20, item.ImageSize.Width, item.ImageSize.Width);
						g.DrawImage(roundedImage, thumbRect);
					}
					roundedImage.Dispose();
				}
				SolidBrush textBrush = new SolidBrush(Color.Black);
				SizeF textSize = g.MeasureString(item.ContentShareTitle[0], this.FontContent);
				PointF textPos = new PointF((float)item.TextRect.Location.X + 12f, (20f - textSize.Height) / 2f + (float)item.TextRect.Location.Y);
				if (!string.IsNullOrEmpty(item.ContentShareTitle[0]))
				{
					textPos = new PointF((float)item.TextRect.Location.X + 12f, (20f - textSize.Height) / 2f + (float)item.TextRect.Location.Y + 8f);
					g.DrawString(item.ContentShareTitle[0], this.FontContent, textBrush, textPos);
					textPos = new PointF((float)item.TextRect.Location.X + 12f, (18f - textSize.Height) / 2f + (float)item.TextRect.Location.Y + 20f + 8f + 5f);
					if (item.ContentShareTitle.Length == 2)
					{
						textPos = new PointF((float)item.TextRect.Location.X + 12f, (20f - textSize.Height) / 2f + (float)item.TextRect.Location.Y + 8f + 20f);
						g.DrawString(item.ContentShareTitle[1], this.FontContent, textBrush, textPos);
						textPos = new PointF((float)item.TextRect.Location.X + 12f, (18f - textSize.Height) / 2f + (float)item.TextRect.Location.Y + 40f + 8f + 5f);
					}
				}
				if (item.SubContent.Length != 0)
				{
					textBrush.Color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
					for (int k = 0; k < item.SubContent.Length; k++)
					{
						textSize = g.MeasureString(item.SubContent[k], this.FontContent);
						g.DrawString(item.SubContent[k], this.TimeFont, textBrush, textPos);
						if (k + 1 < item.SubContent.Length)
						{
							textSize = g.MeasureString(item.SubContent[k + 1], this.FontContent);
							textPos = new PointF((float)(item.TextRect.Location.X + 12), textPos.Y + 19f + (19f - textSize.Height) / 2f);
						}
					}
				}
			}
			else if (item.Mseeage.Standby1Type == "15")
			{
				string selectedText = "";
				// ContentRect is refreshed only for Text content. For other types the item keeps
				// whatever ContentRect it already had, while DrawText is still called.
				if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Text)
				{
					item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 8, item.TextRect.Width, item.TextRect.Height - 16);
				}
				this.DrawText(g, item, item.TextRect, ref selectedText);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = selectedText;
				}
				// A ViewOutUrl row adds a link strip of LinkHeight along the bottom of TextRect.
				// The strip is painted after the text, so it covers the text's lower part.
				if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ViewOutUrl)
				{
					Rectangle linkRect = new Rectangle(item.TextRect.X, item.TextRect.Location.Y + item.TextRect.Height - this.LinkHeight, item.TextRect.Width, this.LinkHeight);
					this.DrawLinkBackColor(g, linkRect, this._receivedmessageBoxcol, false);
					SizeF textSize = g.MeasureString("查看详情", this.FontContent);
					// The "查看详情" label sits ContentMargin in and is centred in the strip. With
					// LinkHeight 30 and a 16 px label, its top is 7 px below the strip top.
					PointF linkTextPos = new PointF((float)item.TextRect.X + this.ContentMargin, (float)item.TextRect.Location.Y + (float)item.TextRect.Height - (float)this.LinkHeight + ((float)this.LinkHeight - textSize.Height) / 2f);
					SolidBrush textBrush = new SolidBrush(this.ColorLink);
					g.DrawString("查看详情", this.FontContent, textBrush, linkTextPos);
					if (this.m_LinkImage != null)
					{
						// The arrow is positioned from m_LinkImage's own width and height but
						// drawn at a fixed 6 by 10 size, 12 px in from the right of TextRect.
						int arrowTop = (this.LinkHeight - this.m_LinkImage.Height) / 2;
						Point arrowPos = new Point(item.TextRect.Right - 12 - this.m_LinkImage.Width, item.TextRect.Location.Y + item.TextRect.Height - this.LinkHeight + arrowTop);
						g.DrawImage(this.m_LinkImage, new Rectangle(arrowPos, new Size(6, 10)));
					}
				}
			}
			else if (item.Mseeage.Standby1Type == "30")
			{
				string selectedText = "";
				// This uses the same inset rule as the admin case: 10 px off the top and 10 px in
				// total off the height.
				item.ContentRect = new Rectangle(item.TextRect.X, item.TextRect.Y + 10, item.TextRect.Width, item.TextRect.Height - 10);
				this.DrawText(g, item, item.TextRect, ref selectedText);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = selectedText;
				}
			}
		}
		// The clear icon appears only on the hovered row, as a 10 px square 24 px from the row's
		// right edge and 15 px below its top.
		if (item.Equals(this.m_mouseOnItem))
		{
			Rectangle clearRect = new Rectangle(rectItem.Location.X + rectItem.Width - 24, rectItem.Location.Y + 10 + 5, 10, 10);
			item.QingChuRect = clearRect;
			g.DrawImage(this.m_ImageQingChu, clearRect);
		}
		else
		{
			// A zero-sized rectangle contains no point, so the hidden clear icon cannot be hit on
			// rows that are not hovered.
			item.QingChuRect = new Rectangle(0, 0, 0, 0);
		}
		// Reply is shown on every row except a msgType 0 "21" row whose HandleEventstate is "已拒绝";
		// that row gets an empty ReplyRect.
		bool showReply = true;
		if (item.Mseeage.msgType == 0 && item.Mseeage.Standby1Type == "21" && item.HandleEventstate == "已拒绝")
		{
			showReply = false;
		}
		// The reply position is worked out even when the icon is hidden, because the play icon is
		// placed from it: 30 px from the right and 10 px above the bottom of the row.
		Point replyPos = new Point(rectItem.Location.X + rectItem.Width - 30 - this.m_ImageReply.Width, rectItem.Location.Y + rectItem.Height - this.m_ImageReply.Height - 10);
		if (showReply)
		{
			g.DrawImage(this.m_ImageReply, replyPos);
			item.ReplyRect = new Rectangle(replyPos.X, replyPos.Y, this.m_ImageReply.Width, this.m_ImageReply.Height);
		}
		else
		{
			item.ReplyRect = new Rectangle(0, 0, 0, 0);
		}
		// The play icon sits 10 px left of the reply slot at the same height. It is drawn whenever
		// its image is loaded, even when the reply icon is hidden.
		if (this.m_ImagePlay != null)
		{
			Point playPos = new Point(replyPos.X - this.m_ImagePlay.Width - 10, replyPos.Y);
			g.DrawImage(this.m_ImagePlay, playPos);
			item.PlayRect = new Rectangle(playPos.X, playPos.Y, this.m_ImagePlay.Width, this.m_ImagePlay.Height);
		}
	}

        #endregion

    }
}

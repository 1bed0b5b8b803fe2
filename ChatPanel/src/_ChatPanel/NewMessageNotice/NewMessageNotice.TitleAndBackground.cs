/*
 * Paints one notice item at a time, and repaints only the rectangle of a single item when its
 * selection or voice animation changes. DrawTitle draws an optional coloured label, the first and
 * second titles, and a right-aligned time parsed from Mseeage.msgId. DrawBackColor chooses a
 * bubble rectangle for each content type and stores it in item.TextRect, and in most branches in
 * item.ClickRect. It then passes the rectangle to FillRoundRectangle, which draws either a plain
 * rounded shape or a link shape whose lower strip is left open. DrawLinkBackColor paints a white
 * shape with square top corners and rounded bottom corners, the mirror of that link shape's upper
 * part.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using _CustomChatPanel;
using Image = System.Drawing.Image;

namespace _ChatPanel.NewMessageNotice
{
   public partial class NewMessageNotice : Control
   {
       /// <summary>
       /// Does nothing when no item is selected. Otherwise it asks for a repaint of the selected
       /// item's area and then clears the selection. Invalidate must run first, because it still
       /// reads textsleectitem.Bounds.
       /// </summary>
       private void ClearItemSelect()
       {
           if (textsleectitem != null)
           {
               // Item bounds include the scroll offset, so subtracting chatVScroll.Value gives
               // client coordinates. For example, Bounds.Y 500 with a scroll value of 300
               // invalidates from Y 200.
               Invalidate(new Rectangle(textsleectitem.Bounds.X, textsleectitem.Bounds.Y - chatVScroll.Value,
                   textsleectitem.Bounds.Width, textsleectitem.Bounds.Height));
               textsleectitem = null;
           }
       }

       /// <summary>
       /// Cycles CurrentPlayingitem's icon through three images and stops once VoiceTimer seconds
       /// have passed since LastPlayingTime. CurrentPlayingitem must be non-null on every tick
       /// until that point, since each step below dereferences it.
       /// </summary>
       private void timer1_Tick(object sender, EventArgs e)
       {
           // cout modulo 3 picks the frame, so each frame lasts one tick: 0 shows
           // ReceiveYuYinImage1, 1 shows Image2, 2 shows Image3, and 3 wraps back to Image1.
           if (cout%3 == 0)
           {
               CurrentPlayingitem.ContentImage = ReceiveYuYinImage1;
            }
           if (cout%3 == 1)
           {
               CurrentPlayingitem.ContentImage = ReceiveYuYinImage2;

           }
           if (cout%3 == 2)
           {
               CurrentPlayingitem.ContentImage = ReceiveYuYinImage3;

           }
            cout++;
           // Elapsed time is measured from the wall clock rather than by counting ticks. With a
           // VoiceTimer of 4, a tick 4.1 seconds after LastPlayingTime ends the animation.
           var checkTime = (DateTime.Now - LastPlayingTime).TotalSeconds;
           if (checkTime >= Convert.ToDouble(CurrentPlayingitem.VoiceTimer))
           {
               YuYinTimer.Enabled = false;
               // Replaces whichever frame was just chosen, so the icon comes to rest on the third
               // image.
               CurrentPlayingitem.ContentImage = ReceiveYuYinImage3;
           }
           // The repaint is requested on every tick, including the final one, so the resting frame
           // is drawn as well.
           Invalidate(new Rectangle(CurrentPlayingitem.Bounds.X, CurrentPlayingitem.Bounds.Y - chatVScroll.Value,
               CurrentPlayingitem.Bounds.Width, CurrentPlayingitem.Bounds.Height));
           // The same elapsed check is repeated here so that the item is cleared only after
           // Invalidate above has used its Bounds. Clearing it earlier would throw on that call.
           if (checkTime >= Convert.ToDouble(CurrentPlayingitem.VoiceTimer))
           {
               CurrentPlayingitem = null;
           }
       }

       /// <summary>
       ///     画聊天气泡间分割线
       /// </summary>
       /// <param name="g"></param>
       /// <param name="rectItem"></param>
       private void DrawSplitLine(Graphics g, Rectangle rectItem)
       {
           // The strip is a fixed 400 by 1 pixels at the item's top-left corner, whatever
           // rectItem.Width is, and ImageSplit is stretched into it.
           RectangleF rect = new RectangleF(rectItem.Location.X, rectItem.Location.Y, 400, 1);
           g.DrawImage(ImageSplit, rect);
       }

       /// <summary>
       ///     画标题
       /// </summary>
       /// <param name="g"></param>
       /// <param name="item"></param>
       /// <param name="rectItem"></param>
       private void DrawTitle(Graphics g, MessageNoticeItem item, Rectangle rectItem)
       {
           //画背景色
           if (item.Equals(textsleectitem) && item.Equals(textsleectitem))
           {
               // The fill starts one pixel below the item's top and is one pixel shorter, which
               // leaves the row DrawSplitLine paints untouched.
               SolidBrush b = new SolidBrush(ColorTextSelectFill);
               g.FillRectangle(b,
                   new RectangleF(rectItem.X, rectItem.Y + 1, rectItem.Width, rectItem.Height - 1));
           }

           // There are two layouts. With BiaoJiText, a coloured label box comes first and the
           // titles start at X+65. Without it, the titles start at X+10.
           if (!String.IsNullOrEmpty(item.BiaoJiText))
           {
               // The label box sits LeftMargin in and FirstMargin down, sized MaxBiaoJiWidth by
               // TitleHeight.
               Rectangle rectBiaoJi = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Location.Y + FirstMargin,
                   MaxBiaoJiWidth, TitleHeight);
               // This default colour is kept for content types no branch below matches, and for
               // ModuleAlarm items whose robotname contains neither keyword.
               SolidBrush b = new SolidBrush(ColorOfficeBiaoJi);
               if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementText)
               {
                   b.Color = ColorGroupNoticeBiaoJi;
               }
                else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.AuditCommentOrConcerd || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ExamineAndApprove || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ExamineAndHaveRead)
                {
                    b.Color = ColorOfficeBiaoJi;
                }
               else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ModuleAlarm)
               {
                   // "告警" is tested before "预警", so a robotname containing both gets
                   // ColorGaojingBiaoJi. Mseeage and robotname must be non-null in this case.
                   if (item.Mseeage.robotname.Contains("告警"))
                   {
                       b.Color = ColorGaojingBiaoJi;
                   }
                   else if (item.Mseeage.robotname.Contains("预警"))
                   {
                       b.Color = ColorYujingBiaoJi;
                   }
               }
               g.FillRectangle(b, rectBiaoJi);
               // The text is centred inside the box. With MaxBiaoJiWidth 50 and a text width of
               // 30, it starts 10 px in. Text wider than the box gets a negative offset and spills
               // out on both sides.
               SizeF sizeBiaoJiText = g.MeasureString(item.BiaoJiText, FontContent);
               PointF ptBiaoJi = new PointF(rectBiaoJi.Location.X + (MaxBiaoJiWidth - sizeBiaoJiText.Width)/2,
                   rectBiaoJi.Location.Y + (TitleHeight - sizeBiaoJiText.Height)/2);
               // One brush is reused for the label text and both titles, with its colour switched
               // before each DrawString.
               b.Color = Color.White;
               g.DrawString(item.BiaoJiText, FontContent, b, ptBiaoJi);

               b.Color = ColorFirstTitle;
               sizeBiaoJiText = g.MeasureString(item.FirstTitle, FontContent);
               // The first title starts at a fixed X+65 whatever the label's width, and is centred
               // vertically within the label box's height.
               g.DrawString(item.FirstTitle, FontContent, b, rectItem.Location.X + 65,
                   rectBiaoJi.Location.Y + (TitleHeight - sizeBiaoJiText.Height)/2);
               b.Color = ColorSecondTitle;
               SizeF firstTitleSize = g.MeasureString(item.FirstTitle, FontContent);
               SizeF secondTitleSize = g.MeasureString(item.SecondTitle, FontContent);
               // The second title starts 10 px after the first title's measured end (75 = 65 +
               // 10). Its Y is based on rectItem.Y + 10 rather than on the label top, so the two
               // titles share a line only when FirstMargin is 10.
               g.DrawString(item.SecondTitle, FontContent, b, rectItem.Location.X + 75 + firstTitleSize.Width,
                   rectItem.Location.Y + 10 + (TitleHeight - secondTitleSize.Height)/2);
            }
           else
           {
               SolidBrush b = new SolidBrush(ColorFirstTitle);
               SizeF sizeBiaoJiText = g.MeasureString(item.FirstTitle, FontContent);
               // Without a label, the first title is centred within a TitleHeight band that starts
               // 10 px below the item's top.
               g.DrawString(item.FirstTitle, FontContent, b, rectItem.Location.X + 10,
                   rectItem.Location.Y + 10 + (TitleHeight - sizeBiaoJiText.Height)/2);
               b.Color = ColorSecondTitle;
               SizeF firstTitleSize = g.MeasureString(item.FirstTitle, FontContent);
               SizeF secondTitleSize = g.MeasureString(item.SecondTitle, FontContent);
               // Here too, the second title starts 10 px after the first title ends (20 = 10 +
               // 10).
               g.DrawString(item.SecondTitle, FontContent, b, rectItem.Location.X + 20 + firstTitleSize.Width,
                   rectItem.Location.Y + 10 + (TitleHeight - secondTitleSize.Height)/2);
           }
           // Convert.ToDateTime throws FormatException on text it cannot parse, so any non-empty
           // msgId must hold a date-time string.
           if (!String.IsNullOrEmpty(item.Mseeage.msgId))
           {
               String strDatetime = "";
               DateTime now = DateTime.Now;
               DateTime sentTime = Convert.ToDateTime(item.Mseeage.msgId);
               // A message younger than a day that falls on the same day of the month shows
               // "HH:mm", and anything else shows "yy/M/d". For example, with now at 09:00, a
               // message from 08:00 shows its time, but one from 23:00 the evening before shows
               // its date even though only 10 hours have passed. Within 24 hours, an equal day of
               // the month means the same calendar date.
               if (DateTime.Now.Subtract(Convert.ToDateTime(item.Mseeage.msgId)).Days < 1)
               {
                   if (now.Day == Convert.ToDateTime(item.Mseeage.msgId).Day)
                   {
                       strDatetime = sentTime.ToString("HH:mm");
                   }
                   else
                   {
                       strDatetime = sentTime.ToString("yy/M/d");
                   }
               }
               else
               {
                   strDatetime = sentTime.ToString("yy/M/d");
               }
               SizeF size = g.MeasureString(strDatetime, FontContent);
               SolidBrush b = new SolidBrush(ColorSecondTitle);
               // The time is right-aligned with a 30 px margin. For example, a 400 px wide item
               // with a 40 px wide string places it at X+330.
               g.DrawString(strDatetime, FontContent, b, rectItem.Location.X + rectItem.Width - 30 - size.Width,
                   rectItem.Location.Y + 10 + (TitleHeight - size.Height)/2);
           }
       }

       /// <summary>
       ///     描绘聊天框背景色
       /// </summary>
       /// <param name="g"></param>
       /// <param name="item"></param>
       /// <param name="rectItem"></param>
       private void DrawBackColor(Graphics g, MessageNoticeItem item, Rectangle rectItem)
       {
           // col stays the original colour and is passed on as the link-outline colour, while sb
           // may be recoloured by a branch below.
           Color col = _receivedmessageBoxcol;
           SolidBrush sb = new SolidBrush(col);
           Boolean DrawRoundRectangle = false;
           // Each branch sets item.TextRect, the bubble rectangle. Bubbles start at rectItem.Top +
           // 40, below the title row, or at Top + 60 in branches that make room for a ThirdTitle.
           if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ViewOutUrl)
           {
               DrawRoundRectangle = true;
               // The width of the link text "查看详情" sets the narrowest bubble this branch produces.
               SizeF sizec = g.MeasureString("查看详情", FontContent);
               if (item.SubContent != null && item.SubContent.Length > 0)
               {
                   // An empty first line gives a bubble just wide enough for the link text plus
                   // ContentMargin on both sides.
                   if (String.IsNullOrEmpty(item.SubContent[0]))
                   {
                       item.TextRect =
                           new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, (int) sizec.Width + ContentMargin*2,
                               item.ControlHeight - 40 - ButtomMargin);
                   }
                   else
                   {
                       int releWidth = 0;
                       if (item.SubContent.Length > 1)
                       {
                           // Multi-line content uses the control's own Width minus 38, not
                           // rectItem.Width.
                           releWidth = Width - 38;
                       }
                       else
                       {
                           float subcontenwidth = g.MeasureString(item.SubContent[0], FontContent).Width;
                           float ckxqwidth = g.MeasureString("查看详情", FontContent).Width;
                           // The bubble takes the wider of the line and the link text, adding 20
                           // px when the link text is wider. For example, a 40 px line, a 60 px
                           // link and a ContentMargin of 8 give 60 + 20 + 16 = 96.
                           if (subcontenwidth < ckxqwidth)
                           {
                               releWidth = (int) ckxqwidth + 20 + ContentMargin * 2;
                           }
                           else
                           {
                               releWidth = (int) subcontenwidth + ContentMargin * 2;
                           }
                        }
                       item.TextRect =
                           new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, releWidth,
                               item.ControlHeight - 40 - ButtomMargin);
                   }
               }
               else
               {
                   item.TextRect =
                           new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, (int)sizec.Width + ContentMargin * 2,
                               item.ControlHeight - 40 - ButtomMargin);
               }
               // Only the bottom LinkHeight strip is clickable. For example, TextRect Y 140 with
               // height 100 and a LinkHeight of 30 gives a click strip covering Y 210 to 240.
               Rectangle rectLink = new Rectangle(item.TextRect.X, item.TextRect.Location.Y + item.TextRect.Height-LinkHeight, item.TextRect.Width, LinkHeight);
               item.ClickRect = rectLink;
            }
            else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ModuleAlarm)
            {
               DrawRoundRectangle = true;
                int releWidth = 0;
                // SubContent must be non-null here, since it is not checked as it is in the
                // ViewOutUrl branch. One line fits its measured width plus padding. More lines
                // fill rectItem's width minus LeftMargin and 53 (15 + 10 + 28).
                if (item.SubContent.Length == 1)
                {
                    releWidth = Convert.ToInt32(g.MeasureString(item.SubContent[0], FontContent).Width) + ContentMargin * 2;
                }
                else
                {
                    releWidth = rectItem.Width - LeftMargin - 15 - 10 - 28;
                }
                sb.Color = ColorbackNoticeAndAlarm;
                   // The bubble is shifted right by the alarm image's width plus a 10 px gap,
                   // which leaves room for that icon on its left.
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin + m_ImageAlarm.Width + 10, rectItem.Top + 40, releWidth,
                   item.ControlHeight - ButtomMargin - 40);
               item.ClickRect = item.TextRect;
            }
            else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.MessageNotice)
            {
               DrawRoundRectangle = true;
                int releWidth = 0;
                if (item.SubContent.Length == 1)
                {
                    // Unlike the ModuleAlarm branch, a single line adds ContentMargin only once.
                    releWidth = Convert.ToInt32(g.MeasureString(item.SubContent[0], FontContent).Width) + ContentMargin;
                }
                else
                {
                    releWidth = rectItem.Width - LeftMargin - 15 - 10 - 28;
                }
                   sb.Color = ColorbackNoticeAndAlarm;
                   // The bubble is offset by m_ImageTongZhi.Width + 10 for this type's icon.
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin + m_ImageTongZhi.Width + 10, rectItem.Top + 40, releWidth,
                   item.ControlHeight - ButtomMargin - 40);
               item.ClickRect = item.TextRect;
            }
            else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Text)
           {
               DrawRoundRectangle = true;
               int releWidth = 0;
               if (item.SubContent.Length == 1)
               {
                   releWidth = Convert.ToInt32(g.MeasureString(item.SubContent[0], FontContent).Width) + ContentMargin*2;
               }
               else
               {
                   releWidth = rectItem.Width - LeftMargin - 30;
               }
               // A ThirdTitle moves the bubble down 20 px to Top + 60, but its height shrinks by
               // 45 rather than 40, so its bottom edge lies 15 px lower.
               if (String.IsNullOrEmpty(item.ThirdTitle))
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, releWidth,
                       item.ControlHeight - 40 - ButtomMargin);
               }
               else
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 60, releWidth,
                       item.ControlHeight - 45 - ButtomMargin);
               }
               item.ClickRect = item.TextRect;
            }
            else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File ||
                    item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
           {
               if (!String.IsNullOrEmpty(item.ThirdTitle))
               {
                   // File and folder cards have a fixed size of 295 by 100, shifted down 20 px
                   // when a ThirdTitle is present.
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 60, 295, 100);
               }
               else
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, 295, 100);
               }

               // Only the top 66 px of the card are clickable. This matches the divider
               // FillRoundRectangle draws at rect.Y + 66 for these types.
               item.ClickRect = new Rectangle(item.TextRect.X, item.TextRect.Y, item.TextRect.Width, 66);
               DrawRoundRectangle = true;
            }
           else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Video || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FilePic)
           {
                // The bubble has a fixed size of 180 by 290. ClickRect is not assigned in this
                // branch, so it keeps whatever value the item already had.
                if (!String.IsNullOrEmpty(item.ThirdTitle))
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 60, 180, 290);
               }
               else
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, 180, 290);
               }
               // The fill is replaced by a fixed colour parsed from hexadecimal strings with
               // Convert.ToInt32(text, 16).
               sb.Color = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
               DrawRoundRectangle = true;
           }
           else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FuHaoAndText)
           {
               DrawRoundRectangle = true;
               int releWidth = 0;
               if (item.SubContent.Length == 1)
               {
                   // Single-line width comes from item.FirstRowWidth plus 30, instead of being
                   // measured here as the Text branch does.
                   releWidth = item.FirstRowWidth + 30;
               }
               else
               {
                   releWidth = rectItem.Width - LeftMargin - 30;
               }
               if (String.IsNullOrEmpty(item.ThirdTitle))
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, releWidth,
                       item.ControlHeight - 40 - ButtomMargin);
               }
               else
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 60, releWidth,
                       item.ControlHeight - 45 - ButtomMargin);
               }
               item.ClickRect = item.TextRect;
           }
            else if (
               item.ContentType == MessageNoticeItem.SendOrReceiveContentType.AuditCommentOrConcerd || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ExamineAndApprove || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ExamineAndHaveRead)
           {
               DrawRoundRectangle = true;
               // These approval types ignore ThirdTitle and use a fixed width of 246, with a
               // height 80 px less than ControlHeight.
               item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40,
                   246, item.ControlHeight - 80);
               item.ClickRect = item.TextRect;
           }
           else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.RemoteDeskRequest)
           {
               // The bubble has a fixed size of 300 by 86, and ClickRect is left unchanged.
               item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, 300, 86);
               DrawRoundRectangle = true;
           }
           else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ContentShare)
           {
               // A ContentShareTitle of length 2 gives a taller card, 122 px high instead of 98.
               if (item.ContentShareTitle.Length == 2)
               {
                   if (!String.IsNullOrEmpty(item.ThirdTitle))
                   {
                       item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 60, 242, 122);
                   }
                   else
                   {
                       item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, 242, 122);
                   }
               }
               else
               {
                   if (!String.IsNullOrEmpty(item.ThirdTitle))
                   {
                       item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 60, 242, 98);
                   }
                   else
                   {
                       item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, 242, 98);
                   }
               }
               item.ClickRect = item.TextRect;
               DrawRoundRectangle = true;
           }
           else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementText ||
                    item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementFuHao)
           {
               // Announcements span the item width minus LeftMargin and 30. DrawRoundRectangle
               // stays false, so this method paints no background for them.
               int releWidth = rectItem.Width - LeftMargin - 30;
               if (!String.IsNullOrEmpty(item.ThirdTitle))
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 60, releWidth,
                       item.ControlHeight - 60 - ButtomMargin);
               }
               else
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, releWidth,
                       item.ControlHeight - 40 - ButtomMargin);
               }
                // A zero-sized rectangle contains no point, so Rectangle.Contains is false for
                // every location.
                item.ClickRect = new Rectangle(0, 0, 0, 0);
            }
           else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureContent ||
                    item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Gif)
           {
               if (!String.IsNullOrEmpty(item.ThirdTitle))
               {
                   // The bubble is the image size padded by Imagemargin on each side. For example,
                   // a 100 by 80 image with an Imagemargin of 4 gives 108 by 88.
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 60,
                       item.ImageSize.Width + 2*Imagemargin, item.ImageSize.Height + 2*Imagemargin);
               }
               else
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40,
                       item.ImageSize.Width + 2*Imagemargin, item.ImageSize.Height + 2*Imagemargin);
               }

               sb.Color = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
               DrawRoundRectangle = true;
               item.ClickRect = item.TextRect;
               // A Gif keeps the same rectangles and colour but gets no rounded background.
               if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Gif)
               {
                   DrawRoundRectangle = false;
               }
            }
           else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureMap)
           {
               if (!String.IsNullOrEmpty(item.ThirdTitle))
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 60,
                       item.ImageSize.Width + 2 * Imagemargin, item.ImageSize.Height + 2 * Imagemargin);
               }
               else
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40,
                       item.ImageSize.Width + 2 * Imagemargin, item.ImageSize.Height + 2 * Imagemargin);
               }
               item.ClickRect = item.TextRect;
               sb.Color = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
               DrawRoundRectangle = true;
           }
           else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Card)
           {
               if (!String.IsNullOrEmpty(item.ThirdTitle))
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 60, 245, 78);
               }
               else
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, 245, 78);
               }
               item.ClickRect = item.TextRect;
               DrawRoundRectangle = true;
            }
            else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.VoiceContent)
           {
               DrawRoundRectangle = true;
               if (!String.IsNullOrEmpty(item.ThirdTitle))
               {
                   // Voice bubbles are exactly ImageSize, with no Imagemargin padding.
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 60, item.ImageSize.Width,
                       item.ImageSize.Height);
               }
               else
               {
                   item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, item.ImageSize.Width,
                       item.ImageSize.Height);
               }
               item.ClickRect = item.TextRect;
            }
            else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.SenAddFriendRequest)
           {
               // The bubble has a fixed size of 300 by 86 at Top + 40 whatever the ThirdTitle is,
               // and ClickRect is not set.
               item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 40, 300, 86);
               DrawRoundRectangle = true;
            }
            else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.RemoteDeskRequest)
           {
               item.TextRect = new Rectangle(rectItem.Location.X + LeftMargin, rectItem.Top + 60, 245, 90);
               DrawRoundRectangle = true;
                item.ClickRect = new Rectangle(0, 0, 0, 0);
            }
           // A non-empty OutUrl switches FillRoundRectangle to the link shape for any content
           // type, not only ViewOutUrl.
           Boolean drawLink = false;
           if (!String.IsNullOrEmpty(item.OutUrl))
           {
               drawLink = true;
           }
           if (DrawRoundRectangle)
           {
               // Only branches that set DrawRoundRectangle reach this call. TextRect and ClickRect
               // were already updated either way.
               FillRoundRectangle(g, sb, item.TextRect, cornerRadius, col, drawLink, LinkHeight,
                   String.IsNullOrEmpty(item.MessageContent), item);
            }
       }

       /// <summary>
       ///     画有长方形+圆角的消息背景色
       /// </summary>
       /// <param name="g"></param>
       /// <param name="brush"></param>
       /// <param name="rect"></param>
       /// <param name="cornerRadius"></param>
       /// <param name="col"></param>
       /// <param name="exitlink"></param>
       /// <param name="LinkHeight"></param>
       /// <param name="contentempty"></param>
       private static void FillRoundRectangle(Graphics g, Brush brush, Rectangle rect, int cornerRadius, Color col,
           bool exitlink, int LinkHeight, bool contentempty, MessageNoticeItem item)
       {
           // Three shapes are possible: a thin outline for File and Folder, a filled rounded
           // rectangle for other types without a link, and a filled shape with an open lower strip
           // when a link exists.
           if (!exitlink)
           {
               if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File ||
                   item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
               {
                   GraphicsPath path = new GraphicsPath();
                   int b = 3;
                   // Corners use a fixed radius of 3, so each arc fits a 6 by 6 box. GraphicsPath
                   // joins each added arc or line to the end of the previous segment.
                   path.AddArc(rect.X, rect.Y, b*2, b*2, 180, 90);
                   path.AddLine(rect.X + b, rect.Y, rect.Right - b*2, rect.Y);
                   path.AddArc(rect.X + rect.Width - b*2, rect.Y, b*2, b*2, 270, 90);
                   path.AddLine(rect.Right, rect.Y + b*2, rect.Right, rect.Y + rect.Height - b*2);
                   path.AddArc(rect.X + rect.Width - b*2, rect.Y + rect.Height - b*2, b*2, b*2, 0, 90);
                   path.AddLine(rect.Right - b*2, rect.Bottom, rect.X + b*2, rect.Bottom);
                   path.AddArc(rect.X, rect.Bottom - b*2, b*2, b*2, 90, 90);
                   path.AddLine(rect.X, rect.Bottom - b*2, rect.X, rect.Y + b);
                   Pen p = new Pen(Color.FromArgb(Convert.ToInt32("CF", 16), Convert.ToInt32("DB", 16),
                       Convert.ToInt32("E2", 16)));
                   p.Width = 0.5f;
                   // Antialiasing gives the 0.5-wide pen a soft edge. These settings remain on g
                   // after the method returns.
                   g.SmoothingMode = SmoothingMode.AntiAlias;
                   g.PixelOffsetMode = PixelOffsetMode.Default;
                   g.DrawPath(p, path);
                   // This divider marks the bottom of the 66 px clickable header that
                   // DrawBackColor sets for files and folders. In this branch only the outline is
                   // drawn, and brush goes unused.
                   g.DrawLine(p, rect.X, rect.Y + 66, rect.X + rect.Width, rect.Y + 66);
                   path.CloseFigure();
               }
               else
               {
                   GraphicsPath path = new GraphicsPath();
                   // Each corner arc sits in a box twice cornerRadius across. For example, a
                   // radius of 5 gives a 10 by 10 box at the top-left corner, starting at 180
                   // degrees and sweeping 90.
                   path.AddArc(rect.X, rect.Y, cornerRadius*2, cornerRadius*2, 180, 90);
                   path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius*2, rect.Y);
                   path.AddArc(rect.X + rect.Width - cornerRadius*2, rect.Y, cornerRadius*2, cornerRadius*2, 270, 90);
                   path.AddLine(rect.Right, rect.Y + cornerRadius*2, rect.Right, rect.Y + rect.Height - cornerRadius*2);
                   path.AddArc(rect.X + rect.Width - cornerRadius*2, rect.Y + rect.Height - cornerRadius*2,
                       cornerRadius*2, cornerRadius*2, 0, 90);
                   path.AddLine(rect.Right - cornerRadius*2, rect.Bottom, rect.X + cornerRadius*2, rect.Bottom);
                   path.AddArc(rect.X, rect.Bottom - cornerRadius*2, cornerRadius*2, cornerRadius*2, 90, 90);
                   path.AddLine(rect.X, rect.Bottom - cornerRadius*2, rect.X, rect.Y + cornerRadius*2);
                   PixelOffsetMode old = g.PixelOffsetMode;
                   g.SmoothingMode = SmoothingMode.HighQuality;
                   g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                   // Only this branch fills the full rectangle with the brush DrawBackColor chose.
                   g.FillPath(brush, path);
                   path.CloseFigure();
               }
           }
           else
           {
               // Only the top corners are rounded. The bottom edge is a flat line at Bottom -
               // LinkHeight, which leaves the link strip below unpainted.
               GraphicsPath path = new GraphicsPath();
               path.AddArc(rect.X, rect.Y, cornerRadius*2, cornerRadius*2, 180, 90);
               path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius*2, rect.Y);
               path.AddArc(rect.X + rect.Width - cornerRadius*2, rect.Y, cornerRadius*2, cornerRadius*2, 270, 90);
               path.AddLine(rect.Right, rect.Y + cornerRadius*2, rect.Right, rect.Y + rect.Height - LinkHeight);
               path.AddLine(rect.Right - cornerRadius*2, rect.Bottom - LinkHeight, rect.X + cornerRadius*2,
                   rect.Bottom - LinkHeight);
               path.AddLine(rect.X, rect.Bottom - LinkHeight, rect.X, rect.Y + cornerRadius*2);
               PixelOffsetMode old = g.PixelOffsetMode;
               g.SmoothingMode = SmoothingMode.HighQuality;
               g.PixelOffsetMode = PixelOffsetMode.HighQuality;
               g.FillPath(brush, path);
               //画外面细粒子线
               Pen p = new Pen(col, 1F);
               // Smoothing is turned off so the 1 px outline in col lands on whole pixels.
               g.SmoothingMode = SmoothingMode.None;
               g.PixelOffsetMode = PixelOffsetMode.Default;
               // The outline covers the top, right and left sides only. There is no bottom line,
               // because the sides continue into the link strip below.
               g.DrawLine(p, rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius, rect.Y);
               // The right edge is drawn at Right - 1, which keeps it inside the filled area.
               g.DrawLine(p, rect.Right - 1, rect.Y + cornerRadius, rect.Right - 1,
                   rect.Y + rect.Height - LinkHeight);
               g.DrawLine(p, rect.X, rect.Bottom - LinkHeight, rect.X, rect.Y + cornerRadius);
               path.CloseFigure();
           }
       }

       /// <summary>
       ///     绘制有链接正方形+圆角背景色
       /// </summary>
       /// <param name="g"></param>
       /// <param name="rect"></param>
       /// <param name="col"></param>
       /// <param name="contentempty"></param>
       private void DrawLinkBackColor(Graphics g, Rectangle rect, Color col, bool contentempty)
       {
           // The shape is filled white with square top corners and rounded bottom corners. This
           // mirrors the link variant of FillRoundRectangle, whose upper part has rounded top
           // corners and a flat bottom.
           SolidBrush brush = new SolidBrush(Color.White);
           Pen p = new Pen(col, 1F);
           GraphicsPath path = new GraphicsPath();
           path.AddLine(rect.X, rect.Y, rect.Right, rect.Y);
           path.AddLine(rect.Right, rect.Y, rect.Right, rect.Bottom - 2*cornerRadius);
           path.AddArc(rect.X + rect.Width - cornerRadius*2, rect.Y + rect.Height - cornerRadius*2, cornerRadius*2,
               cornerRadius*2, 0, 90);
           path.AddLine(rect.Right - cornerRadius*2, rect.Bottom, rect.X + cornerRadius*2, rect.Bottom);
           path.AddArc(rect.X, rect.Bottom - cornerRadius*2, cornerRadius*2, cornerRadius*2, 90, 90);
           path.AddLine(rect.X, rect.Bottom - cornerRadius*2, rect.X, rect.Y + cornerRadius*2);
           path.CloseFigure();
           g.FillPath(brush, path);
           // When contentempty is true, the full border is drawn, including the top edge.
           // Otherwise the top edge is left out and the sides start 2 px above rect.Y so they meet
           // the outline of the shape above.
           if (contentempty)
           {
               g.DrawLine(p, rect.X, rect.Y, rect.Right, rect.Y);
               // The side lines stop at Bottom - cornerRadius, where the corner arcs begin.
               g.DrawLine(p, rect.Right, rect.Y, rect.Right, rect.Bottom - cornerRadius);
               g.DrawLine(p, rect.X, rect.Y, rect.X, rect.Bottom - cornerRadius);
               g.DrawLine(p, rect.Right - cornerRadius, rect.Bottom, rect.X + cornerRadius, rect.Bottom);
               g.DrawArc(p, rect.X + rect.Width - cornerRadius*2, rect.Y + rect.Height - cornerRadius*2, cornerRadius*2,
                   cornerRadius*2, 0, 90);
               g.DrawArc(p, rect.X, rect.Bottom - cornerRadius*2, cornerRadius*2, cornerRadius*2, 90, 90);
           }
           else
           {
               // The right side and its corner arc shift 1 px left here, matching the Right - 1
               // line FillRoundRectangle draws for the link shape.
               g.DrawLine(p, rect.Right - 1, rect.Y - 2, rect.Right - 1, rect.Bottom - cornerRadius);
               g.DrawLine(p, rect.X, rect.Y - 2, rect.X, rect.Bottom - cornerRadius);
               g.DrawLine(p, rect.Right - cornerRadius, rect.Bottom, rect.X + cornerRadius, rect.Bottom);
               g.DrawArc(p, rect.X + rect.Width - cornerRadius*2 - 1, rect.Y + rect.Height - cornerRadius*2,
                   cornerRadius*2, cornerRadius*2, 0, 90);
               g.DrawArc(p, rect.X, rect.Bottom - cornerRadius*2, cornerRadius*2, cornerRadius*2, 90, 90);
           }
       }
   }
}

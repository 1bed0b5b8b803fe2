/*
 * Draws a vertically scrolling list of new-message notices and turns mouse input into hover
 * feedback, tooltip requests, caret placement, selection state and right-click menu text. OnPaint
 * lays out every item from top to bottom in content coordinates, storing each item's Bounds and
 * the total height in chatVScroll.VirtualHeight. The mouse handlers then hit-test against those
 * stored rectangles after adding chatVScroll.Value to client coordinates. Slider dragging spans
 * three handlers: OnMouseDown sets chatVScroll.IsMouseDown, OnMouseMove moves the slider while it
 * is set, and OnMouseUp clears it. Tooltip show and hide requests leave the control through the
 * ClickNewMessage event, and right-click choices are passed on as a prefixed string in SelectText.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using _CustomChatPanel;

using _ChatPanel.ResourceTool;

namespace _ChatPanel.NewMessageNotice
{
    /// <summary>
    /// 新消息通知的控件
    /// </summary>
    public partial class NewMessageNotice : Control
    {
        /// <summary>
        /// 面板重绘函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Layout happens here during painting, so item Bounds and VirtualHeight are only
            // current after a paint. Any exception in the block is caught and discarded, so
            // base.OnPaint still runs.
            try
            {

                // Shifting the origin up by the scroll value lets every item be laid out and drawn
                // at its content position, so only the visible part lands in the client area. With
                // Value 100, an item at content Y 150 is drawn at client Y 50.
                Graphics g = e.Graphics;
                //判断滚动的位置
                g.TranslateTransform(0, -chatVScroll.Value);
                // This rectangle stays empty when there are no items. In that case the loop draws
                // nothing and VirtualHeight keeps its previous value.
                Rectangle drawRectangle = new Rectangle(0, 0, 0, 0);


                //第一个聊天记录
                if (items.Count > 0)
                {
                    // GetItemHeight is called before ControlHeight is read, so the first item's
                    // height is measured against the current Width, font and margins on every
                    // paint.
                    items[0].GetItemHeight(g, FontContent, items[0].MessageContent, ContentBorderMargin, LeftMargin, Width, MaxFirstWidth);
                    drawRectangle = new System.Drawing.Rectangle(0, 0, Width, items[0].ControlHeight);
                }

                //循环绘制
                for (int i = 0, length = items.Count; i < length; i++)
                {
                    //绘制聊天时间和聊天内容
                    DrawListItem(g, items[i], drawRectangle);
                    // Bounds are stored in content coordinates, not client coordinates. The mouse
                    // handlers add chatVScroll.Value to the pointer before testing against them,
                    // and subtract it again when invalidating.
                    items[i].Bounds = new Rectangle(drawRectangle.Location, drawRectangle.Size);
                    // Items are stacked with no gap, each starting at the previous Bottom. For
                    // heights 40, 60 and 50, the Bounds Y values become 0, 40 and 100, and the
                    // last Bottom is 150.
                    if (i + 1 < items.Count)
                    {
                        //计算下一个item的绘出区域
                        drawRectangle.Y = drawRectangle.Bottom;
                        items[i + 1].GetItemHeight(g, FontContent, items[i + 1].MessageContent, ContentBorderMargin, LeftMargin, Width, MaxFirstWidth);
                        drawRectangle.Height = items[i + 1].ControlHeight;
                        drawRectangle.Width = Width;
                    }
                }
                // The transform is cleared before the scrollbar is drawn, so the scrollbar stays
                // fixed in client coordinates instead of scrolling with the content.
                g.ResetTransform();

                if (items != null)
                {
                    if (items.Count > 0)
                    {
                        // The scrollbar's virtual height is the Bottom of the last item laid out,
                        // which is 150 in the example above. This gives chatVScroll the full
                        // content height to scroll over.
                        chatVScroll.VirtualHeight = drawRectangle.Bottom;
                    }

                }

                // The scrollbar is drawn on top of the content, and only when chatVScroll reports
                // that it should be drawn.
                if (chatVScroll.ShouldBeDraw)
                {
                    chatVScroll.ReDrawScroll(g);
                }
            }
            catch (Exception ed)
            {

            }
            base.OnPaint(e);
        }




        /// <summary>
        /// windows消息
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            //判断方向滚动轴的滚动方向和范围
            if (e.Delta > 0)
            {
                // The wheel distance is scaled by the control height, so one notch moves the same
                // fraction of the view whatever its size. Delta 120 with Height 300 gives 120 ×
                // 300 / 360 = 100 pixels upward.
                int delta = Math.Abs((int)((double)e.Delta * 1.0 * this.Height / 360.00));
                chatVScroll.Value -= delta;

            }
            if (e.Delta < 0)
            {
                // A negative delta gives the same magnitude through Math.Abs. Delta -120 with
                // Height 300 therefore adds 100 to the scroll value.
                int delta = Math.Abs((int)((double)e.Delta * 1.0 * this.Height / 360.00));
                chatVScroll.Value += delta;
            }
            //选中的文本的话
            if (this.IsShowCaret)
            {
                // CaretPos is kept in content coordinates, so after the scroll value changes, the
                // on-screen caret is moved to CaretPos.Y minus the new Value. OnMouseMove makes
                // the same adjustment.
                SetCaretPos(CaretPos.X, CaretPos.Y - chatVScroll.Value);
            }
            // The whole control is repainted, because every visible item moves when the scroll
            // value changes.
            Invalidate();
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// 鼠标移动函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {


                // The position is first stored in client coordinates for the scrollbar checks
                // below. It is only converted to content coordinates once the pointer is known to
                // be outside the scrollbar, and OnMouseDown later hit-tests items against whatever
                // value is left here.
                m_ptMousePos = e.Location;
                // While a slider drag started in OnMouseDown is active, every move only drags the
                // slider and repositions the caret. Item hover is skipped until OnMouseUp clears
                // IsMouseDown.
                if (chatVScroll.IsMouseDown)
                {
                    // MoveSliderFromLocation receives the client Y. The drag origin was recorded
                    // as MouseDownY when the slider was pressed.
                    chatVScroll.MoveSliderFromLocation(e.Y);
                    if (this.IsShowCaret)
                    {
                        SetCaretPos(CaretPos.X, CaretPos.Y - chatVScroll.Value);
                    }
                    return;
                }
                if (chatVScroll.ShouldBeDraw)
                {
                    // Over the scrollbar, item hover is cleared, and the slider hover flag is set
                    // only when the pointer is on the slider itself. The method then returns
                    // before any item is tested.
                    if (chatVScroll.Bounds.Contains(m_ptMousePos))
                    {
                        ClearItemMouseOn();
                        if (chatVScroll.SliderBounds.Contains(m_ptMousePos))
                        {
                            chatVScroll.IsMouseOnSlider = true;
                        }
                        return;
                    }
                    else
                    {
                        // Leaving the scrollbar area clears the scrollbar's hover state before the
                        // items are tested.
                        chatVScroll.ClearAllMouseOn();
                        if (this.IsShowCaret)
                        {
                            SetCaretPos(CaretPos.X, CaretPos.Y - chatVScroll.Value);
                        }
                    }
                }
                // From here on, m_ptMousePos is in content coordinates, matching the Bounds stored
                // in OnPaint. With Value 100, a pointer at client Y 50 is tested against content Y
                // 150.
                m_ptMousePos.Y += chatVScroll.Value;
                for (int i = 0, length = items.Count; i < length; i++)
                {
                    if (items[i].Bounds.Contains(m_ptMousePos))
                    {
                        // Moving from one item to another clears the hover state of the previous
                        // item before the new one becomes m_mouseOnItem.
                        if (!items[i].Equals(m_mouseOnItem))
                        {
                            ClearItemMouseOn();
                        }
                        m_mouseOnItem = items[i];
                        // The invalidated rectangle is the item's Bounds shifted back into client
                        // coordinates by subtracting the scroll value.
                        this.Invalidate(new Rectangle(items[i].Bounds.X,
                             items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                        // The clear, reply and play rectangles are tested first, in that order,
                        // for every content type. A hit sets the hand cursor, raises
                        // ClickNewMessage with ShowToolTrip and that button's tooltip text in
                        // Args, and returns.
                        if (items[i].QingChuRect.Contains(m_ptMousePos))
                        {
                            this.Cursor = Cursors.Hand;
                            // The event arguments carry the message type, message id, both sender
                            // ids and names, and the item's file path, so a handler can tell which
                            // notice the tooltip belongs to.
                            var currentEvetnArgs = new MessageNoticeClickEventArgs(MessageNoticeClickType.ShowToolTrip, items[i].Mseeage.msgType
                               , items[i].Mseeage.msgId
                               , items[i].Mseeage.FirstSenderID, items[i].Mseeage.SecondSenderID, items[i].Mseeage.FirstSenderName, items[i].Mseeage.SecondSenderName
                               , items[i].FullFilePath);
                            currentEvetnArgs.Args = "清除";
                            if (this.ClickNewMessage != null)
                            {
                                ClickNewMessage(this, currentEvetnArgs);
                            }
                            return;
                        }
                        if (items[i].ReplyRect.Contains(m_ptMousePos))
                        {
                            this.Cursor = Cursors.Hand;
                            var currentEvetnArgs = new MessageNoticeClickEventArgs(MessageNoticeClickType.ShowToolTrip, items[i].Mseeage.msgType
                               , items[i].Mseeage.msgId
                               , items[i].Mseeage.FirstSenderID, items[i].Mseeage.SecondSenderID, items[i].Mseeage.FirstSenderName, items[i].Mseeage.SecondSenderName
                               , items[i].FullFilePath);
                            currentEvetnArgs.Args = "回复";
                            if (this.ClickNewMessage != null)
                            {
                                ClickNewMessage(this, currentEvetnArgs);
                            }
                            return;
                        }
                        if (items[i].PlayRect.Contains(m_ptMousePos))
                        {
                            this.Cursor = Cursors.Hand;
                            var currentEvetnArgs = new MessageNoticeClickEventArgs(MessageNoticeClickType.ShowToolTrip, items[i].Mseeage.msgType
                                      , items[i].Mseeage.msgId
                                      , items[i].Mseeage.FirstSenderID, items[i].Mseeage.SecondSenderID, items[i].Mseeage.FirstSenderName, items[i].Mseeage.SecondSenderName
                                      , items[i].FullFilePath);
                            currentEvetnArgs.Args = "播放";
                            if (this.ClickNewMessage != null)
                            {
                                ClickNewMessage(this, currentEvetnArgs);
                            }
                            return;
                        }
                        // Remote desk and add-friend requests have accept and deny rectangles. A
                        // hit on accept returns at once, while a hit on deny, or a miss on both,
                        // only changes the cursor and repaint area and then falls through to the
                        // hide-tooltip request below.
                        if (items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.RemoteDeskRequest || items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.SenAddFriendRequest)
                        {
                            if (items[i].AcceptRect.Contains(m_ptMousePos))
                            {
                                this.Invalidate(new Rectangle(items[i].AcceptRect.X,
                                               items[i].AcceptRect.Y - chatVScroll.Value, items[i].AcceptRect.Width, items[i].AcceptRect.Height));
                                this.Cursor = Cursors.Hand;
                                return;
                            }
                            if (items[i].DenyRect.Contains(m_ptMousePos))
                            {
                                this.Cursor = Cursors.Hand;
                                this.Invalidate(new Rectangle(items[i].DenyRect.X,
                                               items[i].DenyRect.Y - chatVScroll.Value, items[i].DenyRect.Width, items[i].DenyRect.Height));
                            }
                            else
                            {
                                // Outside both buttons the whole item is repainted, which removes
                                // any hover drawing left on a button.
                                this.Cursor = Cursors.Arrow;
                                this.Invalidate(new Rectangle(items[i].Bounds.X,
                                    items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                            }
                        }
                        else
                        {
                            //图片类型的
                            if (items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.FilePic)
                            {
                                // For FilePic items, the second rectangle shows the hand cursor
                                // and the first shows the arrow. A pointer in neither falls
                                // through to the hide-tooltip request.
                                var second = items[i].SecondClickRect;
                                if (second.Contains(m_ptMousePos))
                                {
                                    this.Cursor = Cursors.Hand;
                                    return;
                                }
                                var firstRect = items[i].FirstClickRect;
                                if (firstRect.Contains(m_ptMousePos))
                                {
                                    this.Cursor = Cursors.Arrow;
                                    return;
                                }

                            }
                            else if (items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.Video)
                            {
                                // The video tooltip text depends on where the pointer is and
                                // whether the file exists. The first rectangle gives the play text
                                // only when FullFilePath names an existing file, and the not-found
                                // text when it does not. The second rectangle gives the download
                                // text, and an empty FullFilePath gives no text at all.
                                var toolTripString = "";
                                var first = items[i].FirstClickRect;
                                if (first.Contains(m_ptMousePos))
                                {
                                    if (!string.IsNullOrEmpty(items[i].FullFilePath))
                                    {
                                        if (System.IO.File.Exists(items[i].FullFilePath))
                                        {
                                            this.Cursor = Cursors.Hand;
                                            toolTripString = "播放视频";
                                        }
                                        else
                                        {
                                            toolTripString = "该视频不存在或被删除，无法播放";
                                        }
                                    }
                                }
                                else
                                {
                                    var second = items[i].SecondClickRect;
                                    if (second.Contains(m_ptMousePos))
                                    {
                                        toolTripString = "下载视频";
                                        this.Cursor = Cursors.Hand;
                                    }
                                }
                                // Only non-empty text is sent as ShowToolTrip. With no text, the
                                // video branch falls through to the hide-tooltip request, where
                                // the cursor is reset to the arrow if a handler is attached.
                                if (!string.IsNullOrEmpty(toolTripString))
                                {
                                    if (ClickNewMessage != null)
                                    {
                                        var currentEvetnArgs = new MessageNoticeClickEventArgs(MessageNoticeClickType.ShowToolTrip, items[i].Mseeage.msgType
                                       , items[i].Mseeage.msgId
                                       , items[i].Mseeage.FirstSenderID, items[i].Mseeage.SecondSenderID, items[i].Mseeage.FirstSenderName, items[i].Mseeage.SecondSenderName
                                       , items[i].FullFilePath);
                                        currentEvetnArgs.Args = toolTripString;
                                        ClickNewMessage(this, currentEvetnArgs);
                                    }
                                    return;
                                }
                            }
                            else if (items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.File
                                || items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
                            {
                                // File and folder items always send HideToolTrip first and then
                                // set the cursor: hand over either click rectangle, unchanged over
                                // ClickRect, and arrow elsewhere. Every path in this branch
                                // returns.
                                var currentEvetnArgs = new MessageNoticeClickEventArgs(MessageNoticeClickType.HideToolTrip, items[i].Mseeage.msgType
                                     , items[i].Mseeage.msgId
                                     , items[i].Mseeage.FirstSenderID, items[i].Mseeage.SecondSenderID, items[i].Mseeage.FirstSenderName, items[i].Mseeage.SecondSenderName
                                     , items[i].FullFilePath);
                                if (this.ClickNewMessage != null)
                                {
                                    ClickNewMessage(this, currentEvetnArgs);
                                }
                                var firstRect = items[i].FirstClickRect;
                                if (firstRect.Contains(m_ptMousePos))
                                {
                                    this.Cursor = Cursors.Hand;
                                    return;
                                }
                                var second = items[i].SecondClickRect;
                                if (second.Contains(m_ptMousePos))
                                {
                                    this.Cursor = Cursors.Hand;
                                    return;
                                }
                                // Over ClickRect but outside both click rectangles, the cursor is
                                // left as it was.
                                if (items[i].ClickRect.Contains(m_ptMousePos))
                                {
                                    return;
                                }
                                this.Cursor = Cursors.Arrow;
                                return;
                            }
                            else
                            {
                                // All other content types also send HideToolTrip and return.
                                // ClickRect shows the hand cursor except for PictureContent, which
                                // keeps the current cursor.
                                var currentEvetnArgs = new MessageNoticeClickEventArgs(MessageNoticeClickType.HideToolTrip, items[i].Mseeage.msgType
                                    , items[i].Mseeage.msgId
                                    , items[i].Mseeage.FirstSenderID, items[i].Mseeage.SecondSenderID, items[i].Mseeage.FirstSenderName, items[i].Mseeage.SecondSenderName
                                    , items[i].FullFilePath);
                                if (this.ClickNewMessage != null)
                                {
                                    ClickNewMessage(this, currentEvetnArgs);
                                }
                                if (items[i].ClickRect.Contains(m_ptMousePos))
                                {
                                    if (items[i].ContentType != MessageNoticeItem.SendOrReceiveContentType.PictureContent)
                                    {
                                        this.Cursor = Cursors.Hand;
                                    }
                                    return;
                                }
                                this.Cursor = Cursors.Arrow;
                                return;
                            }
                        }

                        // This is reached only by request items whose accept rectangle was not
                        // hit, FilePic items outside both click rectangles, and video items with
                        // no tooltip text. It sends an empty HideToolTrip request and returns.
                        MessageNoticeClickEventArgs hide = new MessageNoticeClickEventArgs(MessageNoticeClickType.HideToolTrip, 0, "", "", "", "", "", "");
                        if (this.ClickNewMessage != null)
                        {
                            if (items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.Video)
                            {
                                this.Cursor = Cursors.Arrow;
                            }
                            ClickNewMessage(this, hide);
                        }
                        return;
                    }
                }
                // This is reached only when no item contains the pointer. It drops the hover state
                // and restores the arrow cursor.
                ClearItemMouseOn();
                this.Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
            }
            // Every branch above that finds an item, the scrollbar or an active drag returns
            // early. As a result, base.OnMouseMove, and the MouseMove event it raises, runs only
            // after the no-item path or a swallowed exception.
            base.OnMouseMove(e);
        }

        /// <summary>
        /// 鼠标按下函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A left press on the slider starts a drag: IsMouseDown and the press Y are recorded
            // for OnMouseMove, and item selection is skipped. The slider test uses client
            // coordinates from e.Location.
            if (e.Button == MouseButtons.Left)
            {
                var sliderRect = chatVScroll.SliderBounds;
                if (sliderRect.Contains(e.Location))
                {
                    chatVScroll.IsMouseDown = true;
                    chatVScroll.MouseDownY = e.Y;
                    this.Invalidate();
                    this.Focus();
                    base.OnMouseDown(e);
                    return;
                }
            }
            // Items are hit-tested against m_ptMousePos as last stored by OnMouseMove, not against
            // e.Location. The result therefore depends on the preceding move having converted it
            // to content coordinates.
            bool IsItemSelect = false;
            foreach (MessageNoticeItem item in items)
            {
                var rect = item.Bounds;
                if (rect.Contains(m_ptMousePos))
                {
                    IsItemSelect = true;
                    //选中文本
                    if (e.Button == MouseButtons.Left)
                    {

                        //点击时可以选择输入点击区域
                        if (this.ShowRightMenu == RightMenuState.Init ||
                            this.ShowRightMenu == RightMenuState.Close)
                        {
                            // A left press starts a new selection only when the right-click menu
                            // state is Init or Close. In any other state, the press leaves
                            // selection and caret untouched, and because IsItemSelect is already
                            // true, nothing is cleared below.
                            this.ClearItemSelect();
                            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                                HideCaret(this.Handle);
                            IsShowCaret = false;
                            this.ShowRightMenu = RightMenuState.Init;
                            this.SelectText = "";
                            // The pressed item becomes textsleectitem, the item that the
                            // right-click branch later compares against.
                            textsleectitem = item;
                            PointF ptPos = new PointF(0, 0);
                            // The press point is converted to content coordinates here, so the
                            // cursor-position lookups work in the same space as the item layout.
                            Point tempPoint = new Point(e.Location.X, e.Location.Y + chatVScroll.Value);
                            rect = item.ContentRect;
                            // Only a press inside the content rectangle places the caret.
                            // Elsewhere, ptPos stays at (0, 0), and the selection start and end
                            // below are both set to that point.
                            if (rect.Contains(m_ptMousePos))
                            {
                                if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Text ||
                                    item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementText ||
                               item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ModuleAlarm)
                                {
                                    // Text, announcement text and alarm items are measured with
                                    // FontContent, and message-notice items use TimeFont. Any
                                    // other content type leaves ptPos at (0, 0) but still gets a
                                    // caret on Win32NT.
                                    this.GetCursorPos(item, tempPoint, this.FontContent, ref ptPos);
                                }
                                else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FuHaoAndText ||
                                    item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementFuHao)
                                {
                                    // Mixed symbol-and-text items use a separate lookup that takes
                                    // no font argument.
                                    this.GetFuHaoCursorPos(item, tempPoint, ref ptPos);
                                }
                                else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.MessageNotice)
                                {
                                    //涉密助手消息提醒内容都使用时间字体绘制
                                    this.GetCursorPos(item, tempPoint, this.TimeFont, ref ptPos);
                                }
                                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                                {
                                    // The caret is one pixel wide and two pixels taller than a
                                    // text row, placed one pixel right of the computed position.
                                    // The screen position subtracts the scroll value, while
                                    // CaretPos keeps the content position for later scroll
                                    // adjustments.
                                    CreateCaret(this.Handle, (IntPtr)0, 1, OneRowHeight + 2);
                                    SetCaretPos((int)(ptPos.X + 1), (int)ptPos.Y - chatVScroll.Value);
                                    CaretPos = new Point((int)(ptPos.X + 1), (int)ptPos.Y);
                                    ShowCaret(this.Handle);
                                    this.IsShowCaret = true;
                                }

                            }
                            // Start and end are set to the same point, which gives an empty
                            // selection at the press point.
                            item.SelectStartPos = new PointF(ptPos.X, ptPos.Y);
                            item.SelectEndPos = new PointF(ptPos.X, ptPos.Y);
                            // Only the pressed item is repainted, at its Bounds shifted into
                            // client coordinates.
                            this.Invalidate(new Rectangle(textsleectitem.Bounds.X,
                                textsleectitem.Bounds.Y - chatVScroll.Value,
                                textsleectitem.Bounds.Width,
                                textsleectitem.Bounds.Height));
                            this.Focus();
                            base.OnMouseDown(e);
                            return;
                        }

                    }
                    //显示右键菜单
                    else if (e.Button == MouseButtons.Right)
                    {
                        //判断是否选中的图片类型的，允许进行复制操作
                        if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureContent ||
                      item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Gif)
                        {

                            // Picture and GIF items prepare copy text only when the menu state is
                            // Init or Close and the item has a FileName. Selection on other items
                            // is not cleared in this branch.
                            if (this.ShowRightMenu == RightMenuState.Init ||
                                this.ShowRightMenu == RightMenuState.Close)
                            {
                                this.ShowRightMenu = RightMenuState.Init;
                                //目的是把图片复制到剪切板，设置选中的时候传入的值---->发送人消息id|
                                if (!string.IsNullOrEmpty(item.FileName))
                                {
                                    // The prefix ends in 0 when msgType is 2 and in 1 otherwise,
                                    // and is followed by the file name, message id and type joined
                                    // by '|'. For FileName a.png, msgId 7 and msgType 2, the text
                                    // is [复制图片0]a.png|7|2.
                                    if (item.Mseeage.msgType == 2)
                                    {
                                        this.SelectText = "[复制图片0]" + item.FileName + "|" + item.Mseeage.msgId + "|" + item.Mseeage.msgType;
                                    }
                                    else
                                    {
                                        this.SelectText = "[复制图片1]" + item.FileName + "|" + item.Mseeage.msgId + "|" + item.Mseeage.msgType;

                                    }
                                }
                            }
                        }
                        //文件类型需要打开文件功能
                        else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File ||
                                   item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Video
                            )
                        {
                            this.SelectText = "";
                            // File and video items clear SelectText first. They offer the
                            // open-file text only after a successful download and in the Init or
                            // Close menu state; otherwise SelectText stays empty.
                            if (item.FileTransferState == TransferState.DownloadSuccess)
                            {
                                if (this.ShowRightMenu == RightMenuState.Init ||
                                this.ShowRightMenu == RightMenuState.Close)
                                {
                                    this.ClearItemSelect();
                                    this.ShowRightMenu = RightMenuState.Init;
                                    if (!string.IsNullOrEmpty(item.FullFilePath))
                                    {
                                        this.SelectText = "[打开文件]" + item.FullFilePath + "|" + item.Mseeage.msgId + "|" + item.Mseeage.msgType;
                                    }
                                }
                            }

                        }
                        //文件夹类型需要能显示右键
                        else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
                        {
                            this.SelectText = "";
                            if (item.FileTransferState == TransferState.DownloadSuccess)
                            {
                                if (this.ShowRightMenu == RightMenuState.Init ||
                                this.ShowRightMenu == RightMenuState.Close)
                                {
                                    this.ClearItemSelect();
                                    this.ShowRightMenu = RightMenuState.Init;
                                    if (!string.IsNullOrEmpty(item.FullFilePath))
                                    {
                                        // Folders follow the same rule as files, with a different
                                        // prefix for opening the directory.
                                        this.SelectText = "[打开目录]" + item.FullFilePath + "|" + item.Mseeage.msgId + "|" + item.Mseeage.msgType;
                                    }
                                }
                            }
                        }
                        //图文混排类型图片需要右键打开功能
                        else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FilePic)
                        {

                            this.SelectText = "";
                            if (item.FileTransferState == TransferState.DownloadSuccess)
                            {
                                if (this.ShowRightMenu == RightMenuState.Init ||
                                this.ShowRightMenu == RightMenuState.Close)
                                {
                                    this.ClearItemSelect();
                                    this.ShowRightMenu = RightMenuState.Init;
                                    //目的是把图片复制到剪切板，设置选中的时候传入的值---->发送人消息id|
                                    if (!string.IsNullOrEmpty(item.FullFilePath))
                                    {
                                        // Mixed text-and-picture items put the full file path, not
                                        // FileName, after the prefix.
                                        this.SelectText = "[复制打开图片]" + item.FullFilePath + "|" + item.Mseeage.msgId + "|" + item.Mseeage.msgType;
                                    }
                                }
                            }

                        }
                        //在其他条目上进行右键操作时，需要取消之前item右键选中
                        else if (!item.Equals(textsleectitem))
                        {
                            // Right-clicking any other content type on an item other than
                            // textsleectitem drops the previous selection, menu text and caret.
                            // Right-clicking that same item keeps them.
                            this.ClearItemSelect();
                            this.ShowRightMenu = RightMenuState.Init;
                            this.SelectText = "";
                            this.IsShowCaret = false;
                            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                                HideCaret(this.Handle);
                        }
                    }

                }
            }
            // A press that lands on no item resets the menu state, selection, menu text and caret,
            // whichever button was pressed.
            if (!IsItemSelect)
            {

                this.ShowRightMenu = RightMenuState.Init;
                this.ClearItemSelect();
                this.SelectText = "";
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    HideCaret(this.Handle);
                IsShowCaret = false;
            }
            // Focus is taken on every press that reaches here, including presses on no item.
            this.Focus();
            base.OnMouseDown(e);
        }
        /// <summary>
        /// 鼠标释放
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing the left button anywhere ends a slider drag. Other buttons leave
                // IsMouseDown as it is.
                chatVScroll.IsMouseDown = false;
            }
            base.OnMouseUp(e);
        }
    }

}

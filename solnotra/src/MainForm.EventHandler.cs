/*
 * Handles the main window's mouse, paint, resize, tray-icon, exit and window-message events. It
 * also builds and resets the left-hand search panel and list. A click on the form is checked
 * against each floating popup and chat member list to decide whether to hide it, close it or show
 * it again. Panel1 resizing lays out the loading indicator, the placeholder picture rows, the
 * navigation labels, the search box and chatListBox1 according to the selected left tab. The
 * clear-search handler rebuilds Panel1 from scratch: it calls InitPanelSearch, then adds the
 * navigation and list for the current tab. Window dragging and edge resizing come from WndProc and
 * panel1_MouseDown, which rewrite or send window messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using solnotra.RightPanel;

namespace solnotra
{
    partial class MainForm
    {
        /// <summary>
        /// 鼠标指针点击其他区域关闭最近最爱 创建群组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mouse_OnMouseClick(object sender, MouseEventArgs e)
        {
            // p is the click passed through PointToClient, and every header and left-panel test
            // below uses p.
            Point p = this.PointToClient(e.Location);
            ///获取头像区域
            Rectangle headRect = new Rectangle(paneltop.Location.X, paneltop.Location.Y, paneltop.Width,
                paneltop.Height);
            ///获取LeftPanel
            Rectangle leftRect = new Rectangle(panelleft.Location.X, panelleft.Location.Y, panelleft.Width,
                panelleft.Height);
            // The controlQun check runs before all the others. A click inside its bounds returns
            // at once, so none of the popups or member lists below is touched.
            if (controlQun != null && !controlQun.IsDisposed && controlQun.Visible)
            {
                // This rectangle is tested against e.X/e.Y rather than p.
                Rectangle qunliaoRect = new Rectangle(controlQun.Location.X, controlQun.Location.Y, controlQun.Width,
                    controlQun.Height);
                if (qunliaoRect.Contains(new Point(e.X, e.Y)))
                {
                    return;
                }

                // Any click outside controlQun hides it but keeps the instance, unlike the popups
                // below, which are closed and dropped.
                controlQun.Hide();
            }

            ///处理 最近最爱 
            if (history != null && history.Visible && headRect.Contains(p) == false && leftRect.Contains(p))
            {
                // Each popup block below only runs when the click is outside paneltop and inside
                // panelleft. GetChildAtPoint returns only a direct child of the form (or null), so
                // nested hits are found by the loop that follows.
                Control control = this.GetChildAtPoint(p);
                if (control != null)
                {
                    string name = control.GetType().ToString();
                    // Shifts p into the found child's coordinate space so it can be compared with
                    // the Location of that child's own children. For example, with p=(30,200) and
                    // a child at (0,60), MyP is (30,140).
                    Point MyP = new Point(p.X - control.Location.X, p.Y - control.Location.Y);
                    bool haveChild = false;

                    // Stops at the first grandchild whose bounds contain MyP; a child with no
                    // controls leaves haveChild false.
                    for (int i = 0; i < control.Controls.Count; i++)
                    {
                        Rectangle rect = new Rectangle(control.Controls[i].Location.X, control.Controls[i].Location.Y, control.Controls[i].Width, control.Controls[i].Height);
                        if (rect.Contains(MyP))
                        {
                            haveChild = true;
                            break;
                        }
                    }
                    // A hit on a grandchild closes the popup and clears the field, so the next
                    // open must create a new instance. A click on empty space in the child only
                    // re-shows the popup anchored right.
                    if (haveChild)
                    {
                        history.Close();
                        history = null;
                    }
                    else
                    {
                        ShowControl(history, true, AnchorStyles.Right);
                    }
                }
                else
                {
                    // No direct child under the click also re-shows the popup rather than closing
                    // it.
                    ShowControl(history, true, AnchorStyles.Right);
                }
            }
            ///处理 完善
            if (ChatSetForm != null && ChatSetForm.Visible == true && headRect.Contains(p) == false && leftRect.Contains(p))
            {
                // Same hit-test and close/re-show rule as the history popup, applied to
                // ChatSetForm.
                Control control = this.GetChildAtPoint(p);
                ///配置信息窗口
                if (control != null)
                {
                    string name = control.GetType().ToString();
                    Point MyP = new Point(p.X - control.Location.X, p.Y - control.Location.Y);
                    bool haveChild = false;

                    // Grandchild scan identical to the one above; a hit decides whether
                    // ChatSetForm is closed.
                    for (int i = 0; i < control.Controls.Count; i++)
                    {
                        Rectangle rect = new Rectangle(control.Controls[i].Location.X, control.Controls[i].Location.Y, control.Controls[i].Width, control.Controls[i].Height);
                        if (rect.Contains(MyP))
                        {
                            haveChild = true;
                            break;
                        }
                    }
                    ///子控件
                    if (haveChild)
                    {
                        // Nulling the field after Close keeps the Visible check at the top of this
                        // block from reaching the closed form on later clicks.
                        ChatSetForm.Close();
                        ChatSetForm = null;
                    }
                    else
                    {
                        ShowControl(ChatSetForm, true, AnchorStyles.Right);
                    }
                }
                else
                {
                    ShowControl(ChatSetForm, true, AnchorStyles.Right);
                }
            }

            ///处理 群信息 
            if (GroupInfo != null && GroupInfo.Visible == true && headRect.Contains(p) == false && leftRect.Contains(p))
            {
                // Same hit-test and close/re-show rule, applied to GroupInfo.
                Control control = this.GetChildAtPoint(p);
                ///群信息窗口
                if (control != null)
                {
                    string name = control.GetType().ToString();
                    Point MyP = new Point(p.X - control.Location.X, p.Y - control.Location.Y);
                    bool haveChild = false;

                    for (int i = 0; i < control.Controls.Count; i++)
                    {
                        Rectangle rect = new Rectangle(control.Controls[i].Location.X, control.Controls[i].Location.Y, control.Controls[i].Width, control.Controls[i].Height);
                        if (rect.Contains(MyP))
                        {
                            haveChild = true;
                            break;
                        }
                    }
                    ///子控件
                    if (haveChild)
                    {
                        // Closed and cleared only when the click landed on a grandchild of the
                        // control under the pointer.
                        GroupInfo.Close();
                        GroupInfo = null;
                    }
                    else
                    {
                        ShowControl(GroupInfo, true, AnchorStyles.Right);
                    }
                }
                else
                {
                    ShowControl(GroupInfo, true, AnchorStyles.Right);
                }
            }
            ///处理 群公告
            if (GroupNoticeForm != null && GroupNoticeForm.Visible == true && headRect.Contains(p) == false && leftRect.Contains(p))
            {
                // Same hit-test and close/re-show rule, applied to GroupNoticeForm.
                Control control = this.GetChildAtPoint(p);
                ///群公告窗口
                if (control != null)
                {
                    string name = control.GetType().ToString();
                    Point MyP = new Point(p.X - control.Location.X, p.Y - control.Location.Y);
                    bool haveChild = false;

                    for (int i = 0; i < control.Controls.Count; i++)
                    {
                        Rectangle rect = new Rectangle(control.Controls[i].Location.X, control.Controls[i].Location.Y, control.Controls[i].Width, control.Controls[i].Height);
                        if (rect.Contains(MyP))
                        {
                            haveChild = true;
                            break;
                        }
                    }
                    ///子控件
                    if (haveChild)
                    {
                        // Closed and cleared only when the click landed on a grandchild of the
                        // control under the pointer.
                        GroupNoticeForm.Close();
                        GroupNoticeForm = null;
                    }
                    else
                    {
                        ShowControl(GroupNoticeForm, true, AnchorStyles.Right);
                    }
                }
                else
                {
                    ShowControl(GroupNoticeForm, true, AnchorStyles.Right);
                }
            }


            ///消息界面群列表
            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi) && splitContainer1.Panel2.Controls.Count > 0 && splitContainer1.Panel2.Controls[0].Name == "好友聊天窗口")
            {
                // GetRegion fills the rectangle passed by ref and also returns one. Only the
                // return value is used here, and its origin is converted with PointToClient before
                // the test against p.
                Rectangle rr = new Rectangle(0, 0, 0, 0);
                // The friend-chat member list is handled only on the pictureBoxxiaoxi tab, and
                // only while the first control in Panel2 is named as the friend chat window; the
                // cast assumes that panel is a FriendChat.
                Rectangle lai = ((FriendChat)RightPanelForm[PanelName.FriendChat]).GetRegion(ref rr);
                Point clientPoint = this.PointToClient(new Point(lai.X, lai.Y));
                lai = new Rectangle(clientPoint.X, clientPoint.Y, lai.Width, lai.Height);
                // A click anywhere outside the converted region hides the group member list on the
                // right of the friend chat.
                if (lai.Contains(p) == false)
                {
                    ((FriendChat)RightPanelForm[PanelName.FriendChat]).HideRightListGroupMember();
                }

            }

            ///常用情报群列表
            if ((SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong) && NavigationIndex == panelnavigation.Controls.IndexOf(labelcommonly)) || SelectedIndex == panelleft.Controls.IndexOf(pictureBoxwode))
            {
                string id = "";
                string Type = "";
                // Fills id and Type from the item currently selected in chatListBox1. Both stay
                // empty when the list returns nothing, and the hide step below is then skipped.
                chatListBox1.GetSelectedItem(ref id, ref Type);
                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxwode))
                {
                    // On the pictureBoxwode tab the id comes from Func.Mylistitem instead of the
                    // list selection, but Type is still the one read from chatListBox1, so both
                    // must be non-empty to continue.
                    id = Func.Mylistitem.pubActId;
                }
                if (string.IsNullOrEmpty(id) == false && string.IsNullOrEmpty(Type) == false && splitContainer1.Panel2.Controls.Count > 0 && splitContainer1.Panel2.Controls[0].Name == "聊天窗口")
                {
                    Rectangle r = new Rectangle(0, 0, 0, 0);
                    // Same region test as the friend chat, but against the RobotChat panel, and
                    // only while Panel2's first control carries the chat window name.
                    Rectangle lai = ((RobotChat)RightPanelForm[PanelName.RobotChat]).GetRegion(ref r);
                    Point clientPoint = this.PointToClient(new Point(lai.X, lai.Y));
                    lai = new Rectangle(clientPoint.X, clientPoint.Y, lai.Width, lai.Height);
                    if (lai.Contains(p) == false)
                    {
                        ((RobotChat)RightPanelForm[PanelName.RobotChat]).HideRightListGroupMember();
                    }
                }
            }
        }
        /// <summary>
        /// 绘制窗体周边3像素的边框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_Paint(object sender, PaintEventArgs e)
        {
            // Paints a 3-pixel strip across the full width of the top edge in RGB 0x1e/0xc9/0xd5
            // (30, 201, 213).
            Rectangle rect = new Rectangle(0, 0, this.Width, 3);
            SolidBrush sb = new SolidBrush(Color.FromArgb(Convert.ToInt32("1e", 16),
                Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
            e.Graphics.FillRectangle(sb, rect);

            // Left strip: 3 pixels wide, starting under the top strip at y=3 and running 55 pixels
            // down, so it does not cover the whole side.
            rect = new Rectangle(0, 3, 3, 55);
            e.Graphics.FillRectangle(sb, rect);

            // Right strip, mirrored at x = Width - 3 with the same 55-pixel height.
            rect = new Rectangle(this.Width - 3, 3, 3, 55);
            e.Graphics.FillRectangle(sb, rect);

            if (leftnotice != null && leftnotice.Visible)
            {
                // Each repaint stretches leftnotice to the form's height and resets its Region to
                // its full bounds, so the side notice follows the form's size.
                leftnotice.Size = new Size(leftnotice.Width, this.Height);
                leftnotice.Region = new Region(new Rectangle(0, 0, leftnotice.Width, leftnotice.Height));
                leftnotice.Invalidate();
            }

            // A repaint while icontimer runs stops the timer and restores the normal tray icon,
            // which is the same reset a left tray click performs.
            if (icontimer.Enabled)
            {
                icontimer.Enabled = false;
                myIcon.Icon = solnotra.Properties.Resources.dzrnewnobackcolor;
            }

        }

        /// <summary>
        /// splitContainer1.Panel1大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void splitContainer1_Panel1_Resize(object sender, EventArgs e)
        {
            try
            {
                // Centres LeftLoading horizontally, and vertically in the space left after
                // subtracting the search and navigation heights, offset to start below
                // panelnavigation. For example, Panel1 height 600, search 36, navigation 36 at y=0
                // and size 40 give y=(600-36-36-40)/2+0+36=280.
                if (splitContainer1.Panel1.Controls.Contains(LeftLoading))
                {
                    LeftLoading.Active = true;
                    LeftLoading.Size = new Size(LoadingSize, LoadingSize);
                    LeftLoading.Location = new Point((splitContainer1.Panel1.Width - LeftLoading.Width) / 2,
                        (splitContainer1.Panel1.Height - panelsearch.Height - panelnavigation.Height -
                         LeftLoading.Height) / 2 + panelnavigation.Location.Y + panelnavigation.Height);
                }
                if (splitContainer1.Panel1.Controls.Contains(LeftFirstRow))
                {
                    if (splitContainer1.Panel1.Controls.Contains(LeftSecondRow1))
                    {
                        // With both second-row labels present, the picture, a 4-pixel gap,
                        // LeftFirstRow, another 4-pixel gap and the two labels form a block
                        // centred in Panel1. The vertical centre subtracts 8 plus twice
                        // LeftSecondRow2's height for the rows below the picture.
                        if (splitContainer1.Panel1.Controls.Contains(LeftPic) && LeftPic != null)
                        {
                            LeftPic.Location =
                                new Point((splitContainer1.Panel1.Width - LeftPic.Width) / 2,
                                    (splitContainer1.Panel1.Height - LeftPic.Height - 8 -
                                     LeftSecondRow2.Height * 2) / 2);
                            LeftFirstRow.Width = splitContainer1.Panel1.Width;
                            LeftFirstRow.Location = new Point(0, LeftPic.Location.Y + LeftPic.Height + 4);
                            // The two second-row labels sit side by side, and LocationX centres
                            // their combined width. For example, Panel1 width 300 and widths 80
                            // and 60 give x=80 and x=160.
                            int LocationX = (splitContainer1.Panel1.Width - LeftSecondRow1.Width -
                                             LeftSecondRow2.Width) / 2;
                            LeftSecondRow1.Location = new Point(LocationX,
                                LeftPic.Location.Y + LeftPic.Height + 4 + 4 +
                                LeftFirstRow.Height);
                            LeftSecondRow2.Location = new Point(LocationX + LeftSecondRow1.Width,
                                LeftPic.Location.Y + LeftPic.Height + 4 + 4 +
                                LeftFirstRow.Height);
                        }
                    }
                    else
                    {
                        // Without a second row, only the picture, a 4-pixel gap and LeftFirstRow
                        // are centred vertically.
                        LeftPic.Location = new Point((splitContainer1.Panel1.Width - LeftPic.Width) / 2,
                            (splitContainer1.Panel1.Height - LeftPic.Height - 4 - LeftFirstRow.Height) / 2);
                        LeftFirstRow.Width = splitContainer1.Panel1.Width;
                        LeftFirstRow.Location = new Point(0, LeftPic.Location.Y + LeftPic.Height + 4);
                    }
                }
                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong))
                {
                    panelnavigation.Width = splitContainer1.Panel1.Width;
                    // The navigation bar is split into thirds by integer division, and the last
                    // label takes the remainder so the three fill the width exactly. For example,
                    // width 301 gives 100, 100 and 101.
                    int XX = splitContainer1.Panel1.Width / 3;
                    labelcommonly.Size = new Size(XX, 20);
                    labelcloud.Size = new Size(XX, 20);
                    labelconcerd.Size = new Size(panelnavigation.Width - 2 * XX, 20);
                    labelcommonly.Location = new Point(0, 8);
                    labelcloud.Location = new Point(XX, 8);
                    labelconcerd.Location = new Point(2 * XX, 8);
                    // The 2-pixel underline is 49 pixels wide and is centred under whichever label
                    // NavigationIndex selects, at the bottom edge of panelnavigation.
                    pictureBoxbaioxianxuan.Size = new Size(49, 2);
                    if (NavigationIndex == panelnavigation.Controls.IndexOf(labelcommonly))
                    {
                        pictureBoxbaioxianxuan.Location = new Point((XX - pictureBoxbaioxianxuan.Width) / 2,
                            panelnavigation.Height - pictureBoxbaioxianxuan.Height);
                    }
                    if (NavigationIndex == panelnavigation.Controls.IndexOf(labelcloud))
                    {
                        pictureBoxbaioxianxuan.Location =
                            new Point(XX + (XX - pictureBoxbaioxianxuan.Width) / 2,
                                panelnavigation.Height - pictureBoxbaioxianxuan.Height);
                    }
                    if (NavigationIndex == panelnavigation.Controls.IndexOf(labelconcerd))
                    {
                        pictureBoxbaioxianxuan.Location = new Point(XX * 2 + (panelnavigation.Width - 2 * XX -
                                                                              pictureBoxbaioxianxuan.Width) / 2,
                            panelnavigation.Height - pictureBoxbaioxianxuan.Height);
                    }

                    // On this tab the search panel sits at y=36, directly under the navigation
                    // bar, and the list is placed below both.
                    panelsearch.Size = new Size(splitContainer1.Panel1.Width, 36);
                    panelsearch.Location = new Point(0, 36);
                    // A value other than -1 in Func.YuanChengInIndex means remoteHeader is laid
                    // out at the top with the search panel's height, and the list is sized from
                    // Panel1's height minus that header.
                    if (Func.YuanChengInIndex != -1)
                    {
                        remoteHeader.Size = new Size(splitContainer1.Panel1.Width, panelsearch.Height);
                        remoteHeader.Location = new Point(0, 0);
                        chatListBox1.Size = new Size(splitContainer1.Panel1.Width,
                            splitContainer1.Panel1.Height - remoteHeader.Height);
                        chatListBox1.Location = new Point(0, panelsearch.Height);
                    }
                    else
                    {
                        chatListBox1.Size = new Size(splitContainer1.Panel1.Width,
                            this.Height - panelnavigation.Height - panelsearch.Height);
                        chatListBox1.Location = new Point(0, panelnavigation.Height + panelsearch.Height);
                    }

                }
                else if (splitContainer1.Panel1.Controls.Contains(panelsearch))
                {
                    // On the other tabs, when the search panel is present, it sits at the top and
                    // the list fills the rest of the form's height.
                    panelsearch.Size = new Size(splitContainer1.Panel1.Width, 36);
                    panelsearch.Location = new Point(0, 0);
                    chatListBox1.Size = new Size(splitContainer1.Panel1.Width, this.Height - panelsearch.Height);
                    chatListBox1.Location = new Point(0, panelsearch.Height);
                }
                else if (Func.YuanChengInIndex != -1)
                {
                    remoteHeader.Size = new Size(splitContainer1.Panel1.Width, panelsearch.Height);
                    remoteHeader.Location = new Point(0, 0);
                    chatListBox1.Size = new Size(splitContainer1.Panel1.Width,
                        splitContainer1.Panel1.Height - remoteHeader.Height);
                    chatListBox1.Location = new Point(0, panelsearch.Height);
                }
                else
                {
                    // Without search panel or remote header, the list starts at the top and takes
                    // the full form height.
                    chatListBox1.Size = new Size(splitContainer1.Panel1.Width, this.Height);
                    chatListBox1.Location = new Point(0, 0);
                }
                // Repeats the leftnotice stretch from the paint handler so a resize updates it
                // without waiting for a repaint.
                if (leftnotice != null && leftnotice.Visible)
                {
                    leftnotice.Size = new Size(leftnotice.Width, this.Height);
                    leftnotice.Region = new Region(new Rectangle(0, 0, leftnotice.Width, leftnotice.Height));
                    leftnotice.Invalidate();
                }
            }
            catch (System.Exception ex)
            {
                // Layout errors are only logged, and only when Func.LogErrorWrite is set; the
                // handler never rethrows.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   splitContainer1_Panel1_Resize:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 鼠标指针形状
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftpictureBoxtouxiang_MouseEnter(object sender, EventArgs e)
        {
            // The pointer changes to a hand while over the avatar picture and goes back to the
            // arrow on leave.
            this.Cursor = Cursors.Hand;
        }

        private void LeftpictureBoxtouxiang_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void myIcon_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Every tray click, from either button, first resets the tray icon to the normal
                // image.
                myIcon.Icon = solnotra.Properties.Resources.dzrnewnobackcolor;
                if (e.Button == MouseButtons.Right)
                {
                    this.myMenu.Show();
                }

                if (e.Button == MouseButtons.Left)
                {
                    // While icontimer is enabled, a left click opens the chat behind the pending
                    // notification instead of restoring the window. GetLatest fills every value by
                    // ref.
                    if (icontimer.Enabled)
                    {
                        icontimer.Enabled = false;
                        string CurrentQunId = "";
                        string OrganId = "";
                        string organName = "";
                        string oemId = "";
                        Dictionary<string, int> cmdR = null;
                        Dictionary<string, Dictionary<string, int>> botR = null;
                        form.GetLatest(ref CurrentQunId, ref OrganId, ref organName, ref oemId, ref cmdR, ref botR);
                        form.Hide();
                        // An empty OrganId routes to the friend view; otherwise the organisation
                        // name, id and oemId go to the company view, along with the id and the two
                        // dictionaries returned.
                        if (string.IsNullOrEmpty(OrganId))
                        {
                            EnterCommonlyFrinend(CurrentQunId, cmdR, botR);
                        }
                        else
                        {
                            EnterCommonlyCompany(CurrentQunId, organName, OrganId, oemId, cmdR, botR);
                        }
                    }
                    else
                    {
                        // Restores the window. Setting TopMost to true and straight back to false
                        // brings it to the front without leaving it always on top.
                        if (LeftNoticeFormVisible)
                        {
                            leftnotice.Show();
                        }
                        this.WindowState = FormWindowState.Normal;
                        this.Show();
                        this.Refresh();
                        this.TopMost = true;
                        this.TopMost = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   myIcon_MouseClick:" + ex.Message);
                }
            }
        }

        private void ToolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            //websocket结束是接受线程会出错
            isClosing = true;
            // Each shutdown step has its own try so that one failing does not stop the steps after
            // it.
            try
            {
                ((IDisposable)Func.multimediaManager).Dispose();
            }
            catch { }
            try
            {
                // Remote help is only ended when a remote id exists, Func.Control is set and the
                // remote form is still alive.
                if (string.IsNullOrEmpty(Func.RemoteID) == false)
                {
                    if (Func.Control)
                    {
                        if (Func.remoteform != null && Func.remoteform.IsDisposed == false)
                        {
                            Func.remoteform.OwnerTeminateHelp();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   OwnerTeminateHelp2:" + ex.Message);
                }
            }
            try
            {
                //CefSharp崩溃后 关闭其子进程
                Process[] processes = Process.GetProcessesByName("CEFSHARP.BROWSERSUBPROCESS");
                foreach (var process in processes)
                {
                    process.Kill();
                }
                processes = Process.GetProcessesByName("CUSTOMCHROME");
                foreach (var process in processes)
                {
                    process.Kill();
                }
                processes = Process.GetProcessesByName("OPENMAP");
                foreach (var process in processes)
                {
                    process.Kill();
                }
            }
            catch
            {
            }
            // When ExitRemoteApp returns false the exit is abandoned, after the steps above have
            // already run.
            if (ExitRemoteApp() == false)
            {
                return;
            }
            // The websocket is closed only if it exists and IsAlive reports it open.
            if (Func.websocket != null && Func.websocket.IsAlive)
            {
                Func.websocket.Close();
            }
            // The tray icon is hidden before it is disposed, and Environment.Exit(0) then ends the
            // process even if other threads are still running.
            this.myIcon.Visible = false;
            this.myIcon.Dispose();
            this.Close();
            this.Dispose();
            Environment.Exit(0);
        }

        /// <summary>
        /// Win32 hit-test codes returned from WM_NCHITTEST so that the borderless form can be
        /// resized from its edges.
        /// </summary>
        private const int HTLEFT = 10; // Left border
        private const int HTRIGHT = 11; // Right border
        private const int HTTOP = 12; // Upper-horizontal border
        private const int HTTOPLEFT = 13; // Upper-left corner
        private const int HTTOPRIGHT = 14; // Upper-right corner
        private const int HTBOTTOM = 15; // Lower-horizontal border
        private const int HTBOTTOMLEFT = 16; // Lower-left corner
        private const int HTBOTTOMRIGHT = 17; // Lower-right corner
        /// <summary>
        /// Turns window messages into edge resizing and client-area dragging, blocks maximize and
        /// minimize, and hides from the taskbar on close.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            int Msg = m.Msg;

            switch (Msg)
            {
                case WM_NCHITTEST:
                    // The base hit test runs first, so any point outside the 5-pixel border keeps
                    // the default result.
                    base.WndProc(ref m);
                    // LParam holds screen x in the low word and y in the high word. The short
                    // casts keep negative coordinates, such as those on a monitor left of the
                    // primary one.
                    Point vPoint = new Point((short)((int)m.LParam & 0xFFFF),
                        (short)((int)m.LParam >> 16 & 0xFFFF));
                    vPoint = this.PointToClient(vPoint);
                    // Within 5 client pixels of an edge, a resize code is returned, with corners
                    // winning over sides. For example, with ClientSize 800x600, (2,300) gives
                    // HTLEFT and (797,598) gives HTBOTTOMRIGHT.
                    if (vPoint.X <= 5)
                        if (vPoint.Y <= 5)
                            m.Result = (System.IntPtr)HTTOPLEFT;
                        else if (vPoint.Y >= ClientSize.Height - 5)
                            m.Result = (IntPtr)HTBOTTOMLEFT;
                        else m.Result = (IntPtr)HTLEFT;
                    else if (vPoint.X >= ClientSize.Width - 5)
                        if (vPoint.Y <= 5)
                            m.Result = (IntPtr)HTTOPRIGHT;
                        else if (vPoint.Y >= ClientSize.Height - 5)
                            m.Result = (IntPtr)HTBOTTOMRIGHT;
                        else
                            m.Result = (System.IntPtr)HTRIGHT;
                    else if (vPoint.Y <= 5)
                        m.Result = (IntPtr)HTTOP;
                    else if (vPoint.Y >= ClientSize.Height - 5)
                        m.Result = (IntPtr)HTBOTTOM;
                    break;

                case 0x0201: // WM_LBUTTONDOWN
                    // Change the message to WM_NCLBUTTONDOWN
                    // and set wParam to an unused value, so
                    // that Windows believes the mouse click
                    // was on the caption.
                    m.Msg = WM_NCLBUTTONDOWN;
                    // Rewriting the message this way makes a left press anywhere in the client
                    // area start a window drag. LParam is cleared before the message goes to the
                    // base handler.
                    m.LParam = IntPtr.Zero;
                    m.WParam = new IntPtr(HTCAPTION);
                    base.WndProc(ref m);
                    break;

                case WM_SYSCOMMAND:
                    #region 自定义最大、最小按钮
                    // Maximize and minimize system commands return without reaching the base
                    // handler, so neither takes effect.
                    if (m.WParam.ToInt64() == SC_MAXIMIZE)//屏蔽最大化
                    {
                        return;
                    }
                    else if (m.WParam.ToInt64() == SC_MINIMIZE)
                    {
                        return;
                    }
                    else  //关闭
                    {
                        // Close never reaches the base handler, so the window is not closed here;
                        // it only drops out of the taskbar. Exit goes through the tray menu
                        // handler instead.
                        if (m.WParam.ToInt64() == SC_CLOSE)//如果是关闭
                        {
                            this.ShowInTaskbar = false;
                        }
                        else
                        {
                            base.WndProc(ref m);
                        }
                    }
                    #endregion
                    break;
                default:

                    // All other messages get the default handling.
                    base.WndProc(ref m);
                    break;

            }
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                //使该窗体可随鼠标的按下并拖动而移动
                ReleaseCapture();
                // Releasing mouse capture and then sending the move system command with the
                // caption hit code lets a press on this panel drag the window. Any error is
                // ignored.
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 初始化搜索面板
        /// </summary>
        private void InitPanelSearch()
        {
            // Removes the clear button so the search box starts out without it.
            if (qingchu != null && panelsearchsub.Controls.Contains(qingchu))
            {
                panelsearchsub.Controls.Remove(qingchu);
            }
            panelsearch.Size = new Size(splitContainer1.Panel1.Width, 36);
            // On the pictureBoxchangyong tab the search panel sits at y=36, under the navigation
            // bar; on every other tab it is at the top.
            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong))
            {
                panelsearch.Location = new Point(0, 36);
            }
            else
            {
                panelsearch.Location = new Point(0, 0);
            }
            // The placeholder text depends on the tab. textBoxsearch_MouseClick and
            // textBoxsearch_KeyDown compare against these exact strings, so changing them here
            // means changing them there too.
            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))//个人 群 全文搜索
            {
                this.textBoxsearch.Text = "搜索群组及人员";
            }
            else//公司搜索
            {
                this.textBoxsearch.Text = "搜索企业";
            }
            
            panelsearch.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16),
                Convert.ToInt32("ee", 16));
            panelsearchsub.BackColor = Color.White;
            // Grey placeholder text on a white box inside a lighter grey panel. The text box
            // starts at x=31, leaving room for the pictureBoxsearch icon.
            textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16),
                Convert.ToInt32("bb", 16));
            textBoxsearch.Select(0, 0);
            textBoxsearch.Size = new Size(panelsearchsub.Width - 31, 18);
            textBoxsearch.Location = new Point(31, 3);
            this.pictureBoxsearch.Visible = true;
            // Moving focus to the avatar picture takes it away from the text box, so the
            // placeholder is not edited by the next keystroke.
            LeftpictureBoxtouxiang.Focus();
            // Adds the panel only if it is not already in Panel1, so repeated calls do not try to
            // add it twice.
            if (!splitContainer1.Panel1.Controls.Contains(panelsearch))
            {
                splitContainer1.Panel1.Controls.Add(panelsearch);
            }
        }

        /// <summary>
        /// 点击搜索框时清除提示文字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxsearch_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the placeholder is cleared; text the user typed survives a click. Hiding the
            // search icon lets the box move left to x=13 and widen by 18 pixels.
            if (textBoxsearch.Text == "搜索群组及人员" || textBoxsearch.Text == "搜索企业")
            {
                textBoxsearch.Text = "";
                this.pictureBoxsearch.Visible = false;
                textBoxsearch.Size = new Size(panelsearchsub.Width - 13, 18);
                textBoxsearch.Location = new Point(13, 3);
            }
        }

        /// <summary>
        /// 云企业搜索：回车后按名称查询第一页，滚动到底时再查下一页(ClickVScroll)
        /// </summary>
        private void textBoxsearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter on the cloud navigation label of the pictureBoxchangyong tab, with real
            // text rather than the placeholder, starts a query. Any other key or tab is ignored
            // here.
            if (e.KeyCode == Keys.Enter && SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong)
                && NavigationIndex == panelnavigation.Controls.IndexOf(labelcloud)
                && !string.IsNullOrEmpty(textBoxsearch.Text) && textBoxsearch.Text.Contains("搜索企业") == false)
            {
                // A new search resets paging to 1, so later next-page queries count from the first
                // page of this search.
                currentpage = 1;
                Task.Enqueue(new QueryPara("", currentpage, "", textBoxsearch.Text, SearchQueryType.FirstSearch));
            }
        }

        /// <summary>
        /// 鼠标指针样式
        /// </summary>
        private void textBoxsearch_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // While the pointer is over the text box, the clear button shows its hover image;
                // leaving swaps back to the first image. Both are skipped when qingchu does not
                // exist.
                this.Cursor = Cursors.IBeam;
                if (qingchu != null)
                {
                    qingchu.Image = solnotra.Properties.Resources.qing_chu_2;
                }
            }
            catch { }
        }
        private void qingchu_MouseEnter(object sender, EventArgs e)
        {
            // Hand cursor over the clear button; the leave handler below restores the arrow.
            this.Cursor = Cursors.Hand;
        }

        private void qingchu_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void textBoxsearch_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Arrow;
                if (qingchu != null)
                {
                    qingchu.Image = solnotra.Properties.Resources.qing_chu_1;
                }
            }
            catch { }
        }

        /// <summary>
        /// 清除搜索结果
        /// </summary>
        private void PictureBoxqingchu_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Empties Panel1 and rebuilds it. InitPanelSearch re-adds the search panel, and
                // the navigation bar and list are then added back for the current tab.
                splitContainer1.Panel1.Controls.Clear();
                InitPanelSearch();
                splitContainer1.Panel1.Controls.Add(panelsearch);
                // The event handlers are detached before the clear button is removed, so the
                // control no longer calls into this form, and the field is nulled so the hover
                // handlers skip it.
                if (qingchu != null && panelsearchsub.Controls.IndexOf(qingchu) != -1)
                {
                    qingchu.MouseClick -= PictureBoxqingchu_MouseClick;
                    qingchu.MouseEnter -= qingchu_MouseEnter;
                    qingchu.MouseLeave -= qingchu_MouseLeave;
                    panelsearchsub.Controls.Remove(qingchu);
                    qingchu = null;
                }
                // On the pictureBoxchangyong tab the navigation bar goes back at the top with
                // height 36, which matches the search panel's y=36.
                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong))//情报界面下侧边导航
                {
                    panelnavigation.Size = new Size(splitContainer1.Panel1.Width, 36);
                    panelnavigation.Location = new Point(0, 0);
                    splitContainer1.Panel1.Controls.Add(panelnavigation);
                    if (NavigationIndex == panelnavigation.Controls.IndexOf(labelcommonly))
                    {
                        // Rebuilds the commonly-used list from Commonly. Each entry's Msgid is
                        // parsed as a date and time, so a value Convert.ToDateTime cannot parse
                        // throws and aborts the whole rebuild into the catch.
                        chatListBox1.Items.Clear();
                        for (int i = 0; i < Commonly.Count; ++i)
                        {
                            string currenttime = Commonly[i].Msgid;
                            DateTime time = Convert.ToDateTime(currenttime);
                            DateTime NowTime = DateTime.Now;
                            // Entries less than one day old show the time as hour:minute; older
                            // ones show a two-digit year, month and day.
                            if (DateTime.Now.Subtract(Convert.ToDateTime(currenttime)).Days < 1)
                            {
                                currenttime = time.ToString("HH:mm");
                            }
                            else
                            {
                                currenttime = time.ToString("yy/M/d");
                            }
                            string id = Commonly[i].pubActId;
                            bool tag = true;
                            // Looks up the matching followed-enterprise record by pubActId; its
                            // Module list, if any, becomes the sub-items of this entry.
                            Func.MyConcerdEnterPriseInfo info = MyConcerd.Where(item12 => item12.pubActId == id)
                                .FirstOrDefault();
                            // tag starts true and is set false when the enterprise id is a key in
                            // YeWuQuanWeiDuList; it is passed to the list item.
                            if (YeWuQuanWeiDuList.ContainsKey(Commonly[i].pubActId))
                            {
                                tag = false;
                            }
                            bool flag = false;
                            // GetUserImage falls back to the enterprise icon and sets flag. When
                            // flag is true the image is cached in imageList1 under the enterprise
                            // id, replacing any earlier entry, and the cached copy is used.
                            Image HeadImage = Func.GetUserImage(Commonly[i].pubActId,
                                solnotra.Properties.Resources.qi_ye_icon, ref flag);
                            if (flag)
                            {
                                if (imageList1.Images.ContainsKey(Commonly[i].pubActId))
                                {
                                    imageList1.Images.RemoveByKey(Commonly[i].pubActId);
                                }
                                imageList1.Images.Add(Commonly[i].pubActId, HeadImage);
                                HeadImage = imageList1.Images[Commonly[i].pubActId];
                            }
                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem Item = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(Commonly[i].pubActName, Commonly[i].chatcontent, currenttime, HeadImage, (_CUSTOM_CONTROLS._ChatListBox.ListItemState)1, Commonly[i].pubActId, tag, flag);
                            if (info != null && info.Module != null)
                            {
                                for (int j = 0; j < info.Module.Count; ++j)
                                {
                                    Image img = solnotra.Properties.Resources.qi_ye_zhi_neng_ji_qi_ren;
                                    string name = info.Module[j].text;
                                    string moduleId = info.Module[j].id;
                                    // A module id of "-1" gets its own image, and every other id
                                    // gets the small robot image.
                                    if (moduleId == "-1")
                                    {
                                        img = solnotra.Properties.Resources.zheng_zai_huo_qu_ji_qi_ren_lie_biao;
                                    }
                                    else
                                    {
                                        img = solnotra.Properties.Resources.xiao_ji_qi_ren;
                                    }
                                    // tag is reset for each module. It is set false only when
                                    // YeWuQuanWeiDuList has this enterprise and its inner
                                    // dictionary contains the module id.
                                    tag = true;
                                    if (YeWuQuanWeiDuList.ContainsKey(Commonly[i].pubActId))
                                    {
                                        if (YeWuQuanWeiDuList[Commonly[i].pubActId].ContainsKey(moduleId))
                                        {
                                            tag = false;
                                        }
                                    }
                                    _CUSTOM_CONTROLS._ChatListBox.ChatListSubItem frinedModuleItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListSubItem(name, img, moduleId, tag, Commonly[i].pubActId);
                                    Item.SubItems.Add(frinedModuleItem);
                                }
                            }
                            chatListBox1.Items.Add(Item);
                        }
                        splitContainer1.Panel1.Controls.Add(chatListBox1);
                    }
                    // The cloud and followed views are rebuilt by their own construct methods
                    // before the list is added back.
                    if (NavigationIndex == panelnavigation.Controls.IndexOf(labelcloud))
                    {
                        ConstructYun();
                        splitContainer1.Panel1.Controls.Add(chatListBox1);
                    }
                    if (NavigationIndex == panelnavigation.Controls.IndexOf(labelconcerd))
                    {
                        ConstructMyConcerd();
                        splitContainer1.Panel1.Controls.Add(chatListBox1);
                    }
                }
                // On the message tab the list is refilled from CommonlyFriend, dropping the search
                // results.
                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))//消息界面进行搜索
                {
                    InitCommonlyFriend(CommonlyFriend);
                    splitContainer1.Panel1.Controls.Add(chatListBox1);
                }
            }
            catch (System.Exception ex)
            {
                // Any failure during the rebuild is only logged, and only when Func.LogErrorWrite
                // is set; Panel1 may then be left partly rebuilt.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   PictureBoxqingchu_MouseClick:" + ex.Message);
                }
            }
        }
    }
}

/*
 * Switches the bottom area of the RobotChat control between three layouts chosen by ShowType1: the
 * panelinput, pictureBoxsend and labelshuoming group for ShowShuru; a freshly built MenuClassify1
 * driven by FirstMenuStatus, SecondMenuStatus and Menu for ShowFenlei; and the record control for
 * ShowYuYin. ShowPanel first takes the other layouts' controls out of this.Controls, then adds the
 * current mode's controls and pins them to the control's bottom edge. When called from a thread
 * other than the UI thread, it runs the same logic through Invoke, so the layout code exists twice
 * and both copies must be kept in step. A mouse-enter handler moves focus into richTextBox1 when
 * _ChatPanel1 allows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace solnotra.RightPanel
{
    public partial class RobotChat : UserControl
    {
        /// <summary>
        /// Reads ShowType1, FirstMenuStatus, SecondMenuStatus, Menu and MenuRelation at the moment
        /// of the call, so callers must set those fields first. A ShowType1 value other than the
        /// three handled leaves the child controls untouched.
        /// </summary>
        private void ShowPanel()
        {
            // WinForms controls may only be changed from the thread that owns them, so a call from
            // any other thread is redirected onto the UI thread before this.Controls is touched.
            if (this.InvokeRequired)
            {
                // The delegate repeats the direct-path layout below almost line for line; the two
                // copies differ only in small details of the menu-building branches, which are
                // noted where they occur.
                EventHandler eventHanlder = delegate
                {
                    // Each mode removes the other modes' controls before adding its own, so
                    // switching from any mode leaves only the current set. The Contains guards
                    // make repeated calls with the same mode leave the set unchanged.
                    if (ShowType1 == ShowType.ShowShuru)
                    {
                        if (MenuClassify1 != null)
                        {
                            if (this.Controls.Contains(MenuClassify1))
                            {
                                this.Controls.Remove(MenuClassify1);
                            }
                        }
                        if (record != null)
                        {
                            if (this.Controls.Contains(record))
                            {
                                this.Controls.Remove(record);
                            }
                        }

                        // panelinput, pictureBoxsend and labelshuoming are long-lived fields that
                        // are re-added here rather than recreated, so their state survives a
                        // switch to another mode and back.
                        if (!this.Controls.Contains(panelinput))
                        {
                            this.Controls.Add(panelinput);

                        }
                        if (!this.Controls.Contains(pictureBoxsend))
                        {
                            this.Controls.Add(pictureBoxsend);
                        }
                        if (!this.Controls.Contains(labelshuoming))
                        {
                            this.Controls.Add(labelshuoming);
                        }
                        panelNoMenu.Visible = false;

                        // panelinput spans the width minus ReleatedIssueWidth and one pixel, and
                        // its bottom edge sits 36 px above the control's bottom. For example, with
                        // Height 600 it starts at Y 492 and ends at 564, leaving a 36 px strip for
                        // the send button.
                        panelinput.Size = new System.Drawing.Size(Width - ReleatedIssueWidth - 1, 72);
                        panelinput.Location = new System.Drawing.Point(0, Height - 36 - panelinput.Height);

                        pictureBoxsend.Size = new System.Drawing.Size(94, 30);
                        // The button's right edge lands 6 px inside panelinput's right edge, and
                        // it ends 3 px above the bottom. For example, Width 800 and
                        // ReleatedIssueWidth 200 give panelinput width 599, button X 499 and right
                        // edge 593.
                        pictureBoxsend.Location = new System.Drawing.Point(Width - ReleatedIssueWidth - 1 - 94 - 6, Height - 33);

                        // labelshuoming ends exactly where the button starts and is centred
                        // vertically on it; with a 30 px button and an 18 px label, its Y is
                        // buttonY + 6 (integer division).
                        labelshuoming.Location = new System.Drawing.Point(pictureBoxsend.Location.X - labelshuoming.Width, pictureBoxsend.Location.Y + (pictureBoxsend.Height - labelshuoming.Height) / 2);

                        // richTextBox1 is 16 px smaller than panelinput in each dimension and
                        // placed at (8,8), with its margin cleared so no extra spacing is added.
                        // For example, 599×72 becomes 583×56.
                        richTextBox1.Size = new System.Drawing.Size(panelinput.Width - 16, panelinput.Height - 16);
                        richTextBox1.Location = new System.Drawing.Point(8, 8);
                        richTextBox1.Margin = new System.Windows.Forms.Padding(0);


                    }
                    // This is a separate if rather than an else-if of the ShowShuru test, but
                    // ShowType1 holds one value, so only one mode's block runs.
                    if (ShowType1 == ShowType.ShowFenlei)
                    {
                        if (this.Controls.Contains(panelinput))
                        {
                            this.Controls.Remove(panelinput);

                        }
                        if (this.Controls.Contains(pictureBoxsend))
                        {
                            this.Controls.Remove(pictureBoxsend);
                        }
                        if (this.Controls.Contains(labelshuoming))
                        {
                            this.Controls.Remove(labelshuoming);
                        }
                        if (record != null)
                        {
                            if (this.Controls.Contains(record))
                            {
                                this.Controls.Remove(record);
                            }
                        }
                        if (MenuClassify1 != null)
                        {
                            if (this.Controls.Contains(MenuClassify1))
                            {
                                this.Controls.Remove(MenuClassify1);
                            }
                        }
                        // For any first-level status other than Normal, no menu control is added;
                        // display is left to ShowMenuStatus, with Init passed for the second
                        // level.
                        if (FirstMenuStatus == MenuStatus.Init || FirstMenuStatus == MenuStatus.NoResult||FirstMenuStatus==MenuStatus.GetFailed)
                        {
                            ShowMenuStatus(FirstMenuStatus, MenuStatus.Init);
                        }
                        else if (FirstMenuStatus == MenuStatus.Normal)
                        {
                            // The first entry of Menu in enumeration order is taken as the
                            // selected first-level menu. Its entry in SecondMenuStatus picks one
                            // of three layouts, and nothing is built when that entry is absent.
                            string FirstselectedMenuName = Menu.FirstOrDefault().Key;
                            if (SecondMenuStatus.ContainsKey(FirstselectedMenuName))
                            {
                                // In this state no second-level names are available, so the menu
                                // is built with an empty list, and panelNoMenu is shown alongside
                                // it.
                                if (SecondMenuStatus[FirstselectedMenuName] == MenuStatus.Init || SecondMenuStatus[FirstselectedMenuName] == MenuStatus.GetFailed)
                                {
                                    //二级菜单未初始化，显示loading界面

                                    List<string> SecondMenuNameList = new List<string>();
                                    // A new MenuClassify1 is created on each call, and the earlier
                                    // instance was already taken out of this.Controls above.
                                    // ClickMenu is subscribed once per new instance, so handlers
                                    // do not pile up on one object.
                                    MenuClassify1 = new _CustomChatPanel.MenuClassify(MenuRelation, SecondMenuNameList);
                                    MenuClassify1.ClickMenu += new _CustomChatPanel.MenuClassify.ClickEmptytHandler(HandleClickMenu);
                                    MenuClassify1.Size = new System.Drawing.Size(_ChatPanel1.Width, 40);
                                    // The menu is pinned to the bottom edge: with Height 600 and a
                                    // 40 px menu, Y becomes 560. Its width follows _ChatPanel1
                                    // rather than the Width - ReleatedIssueWidth used by the input
                                    // layout.
                                    MenuClassify1.Location = new System.Drawing.Point(0, this.Height - MenuClassify1.Height);
                                    if (!this.Controls.Contains(MenuClassify1))
                                    {
                                        this.Controls.Add(MenuClassify1);
                                    }
                                    panelNoMenu.Visible = true;
                                    ShowMenuStatus(FirstMenuStatus, MenuStatus.Init);
                                }
                                // This test is a plain if rather than an else-if, but a status can
                                // match only one of these branches, so at most one menu layout is
                                // built per call.
                                if (SecondMenuStatus[FirstselectedMenuName] == MenuStatus.NoResult)
                                {
                                    //二级菜单无数据，显示一级菜单
                                    List<string> SecondMenuNameList = new List<string>();

                                    MenuClassify1 = new _CustomChatPanel.MenuClassify(MenuRelation, SecondMenuNameList);
                                    // Every other first-level menu whose own second-level status
                                    // is Normal is added as a subitem carrying its question names.
                                    // Menus in any other state are skipped.
                                    foreach (var item in Menu.Keys)
                                    {
                                        //显示非一级菜单中，带有查询结果的菜单
                                        if (item != FirstselectedMenuName && SecondMenuStatus[item] == MenuStatus.Normal)
                                        {
                                            List<string> name = new List<string>();
                                            // In this marshalled copy, names for the other menus
                                            // are gathered only when MenuRelation is also
                                            // non-empty, whereas the direct copy checks Menu
                                            // alone.
                                            if (MenuRelation != null && MenuRelation.Count > 0
                                                && Menu != null && Menu.Count > 0)
                                            {
                                                // Finds the Menu entry by a linear scan over its
                                                // pairs. If no key matches, FirstOrDefault yields a
                                                // default pair whose Value is null, which the next
                                                // check absorbs.
                                                List<MenuQuestion> questions = Menu.Where(obj => obj.Key == item).FirstOrDefault().Value;
                                                if (questions != null && questions.Count > 0)
                                                {
                                                    for (int i = 0; i < questions.Count; i++)
                                                    {
                                                        name.Add(questions[i].menuname);
                                                    }

                                                }
                                            }
                                            // A menu whose question list is null or empty
                                            // contributes no names and is not added as a subitem.
                                            if (name.Count > 0)
                                                MenuClassify1.AddSubitem(item, name);
                                        }
                                    }
                                    // In this copy ClickMenu is subscribed after the subitems are
                                    // added; the direct copy subscribes before adding them.
                                    MenuClassify1.ClickMenu += new _CustomChatPanel.MenuClassify.ClickEmptytHandler(HandleClickMenu);
                                    // The menu stays 40 px high in this branch, the same as the
                                    // loading layout, even when other menus were added as
                                    // subitems.
                                    MenuClassify1.Size = new System.Drawing.Size(_ChatPanel1.Width, 40);
                                    MenuClassify1.Location = new System.Drawing.Point(0, this.Height - MenuClassify1.Height);
                                    if (!this.Controls.Contains(MenuClassify1))
                                    {
                                        this.Controls.Add(MenuClassify1);
                                    }
                                    panelNoMenu.Visible = true;

                                    // Unlike the loading branch, the second-level state passed on
                                    // here is NoResult, so ShowMenuStatus can tell an empty result
                                    // apart from one still loading.
                                    ShowMenuStatus(FirstMenuStatus, MenuStatus.NoResult);
                                }
                                else if (SecondMenuStatus[FirstselectedMenuName] == MenuStatus.Normal)
                                {
                                    //菜单正常，显示二级菜单界面和一级菜单界面
                                    panelNoMenu.Visible = false;

                                    // Fills the second-level list with the menuname of each
                                    // question under the selected menu, keeping the list's order.
                                    // With three questions named a, b and c, the list becomes [a,
                                    // b, c].
                                    List<string> SecondMenuNameList = new List<string>();
                                    if (MenuRelation != null && MenuRelation.Count > 0
                                        && Menu != null && Menu.Count > 0)
                                    {
                                        List<MenuQuestion> questions = Menu.Where(obj => obj.Key == FirstselectedMenuName).FirstOrDefault().Value;
                                        if (questions != null && questions.Count > 0)
                                        {
                                            for (int i = 0; i < questions.Count; i++)
                                            {
                                                SecondMenuNameList.Add(questions[i].menuname);
                                            }
                                        }
                                    }
                                    // Unlike the other two branches, the menu here is built with
                                    // real second-level names, and panelNoMenu stays hidden.
                                    MenuClassify1 = new _CustomChatPanel.MenuClassify(MenuRelation, SecondMenuNameList);
                                    foreach (var item in Menu.Keys)
                                    {
                                        //显示非一级菜单中，带有查询结果的菜单
                                        if (item != FirstselectedMenuName && SecondMenuStatus[item] == MenuStatus.Normal)
                                        {
                                            List<string> name = new List<string>();
                                            if (MenuRelation != null && MenuRelation.Count > 0
                                                && Menu != null && Menu.Count > 0)
                                            {
                                                List<MenuQuestion> questions = Menu.Where(obj => obj.Key == item).FirstOrDefault().Value;
                                                if (questions != null && questions.Count > 0)
                                                {
                                                    for (int i = 0; i < questions.Count; i++)
                                                    {
                                                        name.Add(questions[i].menuname);
                                                    }

                                                }
                                            }
                                            if (name.Count > 0)
                                                MenuClassify1.AddSubitem(item, name);
                                        }
                                    }
                                    MenuClassify1.ClickMenu += new _CustomChatPanel.MenuClassify.ClickEmptytHandler(HandleClickMenu);
                                    // This layout is 108 px high instead of 40, so with Height 600
                                    // the menu starts at Y 492.
                                    MenuClassify1.Size = new System.Drawing.Size(_ChatPanel1.Width, 108);
                                    MenuClassify1.Location = new System.Drawing.Point(0, this.Height - MenuClassify1.Height);
                                    if (!this.Controls.Contains(MenuClassify1))
                                    {
                                        this.Controls.Add(MenuClassify1);
                                    }
                                }
                            }
                        }
                    }
                    else if (ShowType1 == ShowType.ShowYuYin)
                    {
                        // The same removal pattern as the other modes; panelNoMenu is hidden
                        // because it only accompanies the menu layouts.
                        if (this.Controls.Contains(panelinput))
                        {
                            this.Controls.Remove(panelinput);

                        }
                        if (this.Controls.Contains(pictureBoxsend))
                        {
                            this.Controls.Remove(pictureBoxsend);
                        }
                        if (this.Controls.Contains(labelshuoming))
                        {
                            this.Controls.Remove(labelshuoming);
                        }
                        panelNoMenu.Visible = false;

                        if (MenuClassify1 != null)
                        {
                            if (this.Controls.Contains(MenuClassify1))
                            {
                                this.Controls.Remove(MenuClassify1);
                            }
                        }

                        // record is created only once and ClickSend is wired to HandelClickMore at
                        // that point. Later calls reuse the object and call Init on it, so the
                        // handler is never attached twice.
                        if (record == null)
                        {
                            record = new CustomControl.Record(true);
                            record.ClickSend += new CustomControl.Record.ClickEventHandler(HandelClickMore);
                        }
                        else
                        {
                            record.Init();
                        }
                        if (!this.Controls.Contains(record))
                        {
                            this.Controls.Add(record);
                        }
                        // record uses the same 108 px bottom-aligned box as the full menu layout
                        // and also takes _ChatPanel1's width.
                        record.Size = new System.Drawing.Size(_ChatPanel1.Width, 108);
                        record.Location = new System.Drawing.Point(0, this.Height - record.Height);
                    }
                };
                // Invoke blocks until the delegate has finished on the UI thread.
                Invoke(eventHanlder);
                // Without this return, the direct-path code below would also run on the calling
                // thread and touch the controls a second time.
                return;
            }
            // From here on, the direct path used when the caller is already on the UI thread; its
            // layout numbers match the marshalled copy above.
            if (ShowType1 == ShowType.ShowShuru)
            {
                if (MenuClassify1 != null)
                {
                    if (this.Controls.Contains(MenuClassify1))
                    {
                        this.Controls.Remove(MenuClassify1);
                    }
                }
          
                if (record!=null)
                {
                    if (this.Controls.Contains(record))
                    {
                        this.Controls.Remove(record);
                    }
                }

                // panelinput and its companions are re-added only if missing, so calling ShowPanel
                // again in this mode only re-applies the sizes below.
                if (!this.Controls.Contains(panelinput))
                {
                    this.Controls.Add(panelinput);

                }
                if (!this.Controls.Contains(pictureBoxsend))
                {
                    this.Controls.Add(pictureBoxsend);
                }
                if (!this.Controls.Contains(labelshuoming))
                {
                    this.Controls.Add(labelshuoming);
                }
                panelNoMenu.Visible = false;

                // The input box height stays at 72 px; only its width tracks the control, so
                // resizing the control and calling ShowPanel again re-fits it.
                panelinput.Size = new System.Drawing.Size(Width - ReleatedIssueWidth - 1, 72);
                panelinput.Location = new System.Drawing.Point(0, Height - 36 - panelinput.Height);

                pictureBoxsend.Size = new System.Drawing.Size(94, 30);
                pictureBoxsend.Location = new System.Drawing.Point(Width - ReleatedIssueWidth - 1 - 94 - 6, Height - 33);

                labelshuoming.Location = new System.Drawing.Point(pictureBoxsend.Location.X - labelshuoming.Width, pictureBoxsend.Location.Y + (pictureBoxsend.Height - labelshuoming.Height) / 2);

                richTextBox1.Size = new System.Drawing.Size(panelinput.Width - 16, panelinput.Height - 16);
                richTextBox1.Location = new System.Drawing.Point(8, 8);
                richTextBox1.Margin = new System.Windows.Forms.Padding(0);

            }
            // Everything is cleared first so that the branches below only add the one menu layout
            // that fits the current statuses.
            if (ShowType1 == ShowType.ShowFenlei)
            {
                if (this.Controls.Contains(panelinput))
                {
                    this.Controls.Remove(panelinput);

                }
                if (this.Controls.Contains(pictureBoxsend))
                {
                    this.Controls.Remove(pictureBoxsend);
                }
                if (this.Controls.Contains(labelshuoming))
                {
                    this.Controls.Remove(labelshuoming);
                }
                if (record != null)
                {
                    if (this.Controls.Contains(record))
                    {
                        this.Controls.Remove(record);
                    }
                }
                if (MenuClassify1 != null)
                {
                    if (this.Controls.Contains(MenuClassify1))
                    {
                        this.Controls.Remove(MenuClassify1);
                    }
                }
                // A first-level failure, empty result or pending load takes the same route as in
                // the marshalled copy, with Init passed for the second level.
                if (FirstMenuStatus == MenuStatus.Init || FirstMenuStatus ==MenuStatus.NoResult || FirstMenuStatus == MenuStatus.GetFailed)
                {
                    ShowMenuStatus(FirstMenuStatus, MenuStatus.Init);
                }
                else if (FirstMenuStatus == MenuStatus.Normal)
                {
                    // The selected first-level menu is again the first entry of Menu; every later
                    // lookup in this branch keys on this name.
                    string FirstselectedMenuName = Menu.FirstOrDefault().Key;
                    if (SecondMenuStatus.ContainsKey(FirstselectedMenuName))
                    {
                        // Loading state: an empty MenuClassify1 plus the visible panelNoMenu, both
                        // 40 px at the bottom.
                        if (SecondMenuStatus[FirstselectedMenuName] == MenuStatus.Init || SecondMenuStatus[FirstselectedMenuName] == MenuStatus.GetFailed)
                        {
                            //二级菜单未初始化，显示loading界面
                            List<string> SecondMenuNameList = new List<string>();
                            MenuClassify1 = new _CustomChatPanel.MenuClassify(MenuRelation, SecondMenuNameList);
                            MenuClassify1.ClickMenu += new _CustomChatPanel.MenuClassify.ClickEmptytHandler(HandleClickMenu);
                            MenuClassify1.Size = new System.Drawing.Size(_ChatPanel1.Width, 40);
                            MenuClassify1.Location = new System.Drawing.Point(0, this.Height - MenuClassify1.Height);
                            if (!this.Controls.Contains(MenuClassify1))
                            {
                                this.Controls.Add(MenuClassify1);
                            }
                            panelNoMenu.Visible = true;

                            ShowMenuStatus(FirstMenuStatus, MenuStatus.Init);
                        }
                        // NoResult for the selected menu still lists the other menus that did
                        // return data, so the user can reach them.
                        if (SecondMenuStatus[FirstselectedMenuName] == MenuStatus.NoResult)
                        {
                            List<string> SecondMenuNameList = new List<string>();
                            MenuClassify1 = new _CustomChatPanel.MenuClassify(MenuRelation, SecondMenuNameList);
                            // Here ClickMenu is subscribed before the subitems are added, the
                            // reverse of the marshalled copy.
                            MenuClassify1.ClickMenu += new _CustomChatPanel.MenuClassify.ClickEmptytHandler(HandleClickMenu);

                            foreach (var item in Menu.Keys)
                            {
                                //显示非一级菜单中，带有查询结果的菜单
                                if (item != FirstselectedMenuName && SecondMenuStatus[item] == MenuStatus.Normal)
                                {
                                    List<string> name = new List<string>();
                                    // This copy does not require MenuRelation to be non-empty
                                    // before gathering the other menus' names.
                                    if (Menu != null && Menu.Count > 0)
                                    {
                                        List<MenuQuestion> questions = Menu.Where(obj => obj.Key == item).FirstOrDefault().Value;
                                        if (questions != null && questions.Count > 0)
                                        {
                                            for (int i = 0; i < questions.Count; i++)
                                            {
                                                name.Add(questions[i].menuname);
                                            }

                                        }
                                    }
                                    // Only menus that produced at least one name become subitems;
                                    // the rest are left out.
                                    if (name.Count > 0)
                                        MenuClassify1.AddSubitem(item, name);
                                }
                            }
                            // The height is fixed at 40 px whatever the number of subitems.
                            MenuClassify1.Size = new System.Drawing.Size(_ChatPanel1.Width, 40);
                            MenuClassify1.Location = new System.Drawing.Point(0, this.Height - MenuClassify1.Height);
                            if (!this.Controls.Contains(MenuClassify1))
                            {
                                this.Controls.Add(MenuClassify1);
                            }
                            panelNoMenu.Visible = true;

                            // Passes NoResult as the second-level state, matching the marshalled
                            // copy.
                            ShowMenuStatus(FirstMenuStatus, MenuStatus.NoResult);
                        }
                        else if (SecondMenuStatus[FirstselectedMenuName] == MenuStatus.Normal)
                        {
                            // With a Normal second level, the full menu stands on its own, so the
                            // placeholder panel is hidden.
                            panelNoMenu.Visible = false;
                            List<string> SecondMenuNameList = new List<string>();
                            if (MenuRelation != null && MenuRelation.Count > 0
                                && Menu != null && Menu.Count > 0)
                            {
                                // A missing key yields a null Value, which leaves
                                // SecondMenuNameList empty rather than throwing.
                                List<MenuQuestion> questions = Menu.Where(obj => obj.Key == FirstselectedMenuName).FirstOrDefault().Value;
                                if (questions != null && questions.Count > 0)
                                {

                                    for (int i = 0; i < questions.Count; i++)
                                    {
                                        SecondMenuNameList.Add(questions[i].menuname);
                                    }
                                }
                            }
                            // The menu is built with the selected menu's names, then the other
                            // Normal menus are appended as subitems.
                            MenuClassify1 = new _CustomChatPanel.MenuClassify(MenuRelation, SecondMenuNameList);
                            foreach (var item in Menu.Keys)
                            {
                                //显示非一级菜单中，带有查询结果的菜单
                                if (item != FirstselectedMenuName && SecondMenuStatus[item] == MenuStatus.Normal)
                                {
                                    List<string> name = new List<string>();
                                    if (Menu != null && Menu.Count > 0)
                                    {
                                        List<MenuQuestion> questions = Menu.Where(obj => obj.Key == item).FirstOrDefault().Value;
                                        if (questions != null && questions.Count > 0)
                                        {
                                            for (int i = 0; i < questions.Count; i++)
                                            {
                                                name.Add(questions[i].menuname);
                                            }

                                        }
                                    }
                                    if (name.Count > 0)
                                        MenuClassify1.AddSubitem(item, name);
                                }
                            }
                            MenuClassify1.ClickMenu += new _CustomChatPanel.MenuClassify.ClickEmptytHandler(HandleClickMenu);
                            // 108 px tall and bottom-aligned, the same box the record control
                            // uses.
                            MenuClassify1.Size = new System.Drawing.Size(_ChatPanel1.Width, 108);
                            MenuClassify1.Location = new System.Drawing.Point(0, this.Height - MenuClassify1.Height);
                            if (!this.Controls.Contains(MenuClassify1))
                            {
                                this.Controls.Add(MenuClassify1);
                            }
                        }
                    }
                }
            }
            else if (ShowType1 == ShowType.ShowYuYin)
            {
                if (this.Controls.Contains(panelinput))
                {
                    this.Controls.Remove(panelinput);

                }
                if (this.Controls.Contains(pictureBoxsend))
                {
                    this.Controls.Remove(pictureBoxsend);
                }
                if (this.Controls.Contains(labelshuoming))
                {
                    this.Controls.Remove(labelshuoming);
                }
                // panelNoMenu is hidden here, so leaving a menu mode does not leave the
                // placeholder on screen.
                panelNoMenu.Visible = false;

                if (MenuClassify1 != null)
                {
                    if (this.Controls.Contains(MenuClassify1))
                    {
                        this.Controls.Remove(MenuClassify1);
                    }
                }
                // Lazy creation with a single ClickSend subscription; later switches into this
                // mode only call Init on the existing record.
                if (record == null)
                {
                    record = new CustomControl.Record(true);
                    record.ClickSend += new CustomControl.Record.ClickEventHandler(HandelClickMore);
                }
                else
                {
                    record.Init();
                }
                if (!this.Controls.Contains(record))
                {
                    this.Controls.Add(record);
                }
                // The size is re-applied on every call, so a record created under an earlier size
                // is re-fitted to the current _ChatPanel1 width and Height.
                record.Size = new System.Drawing.Size(_ChatPanel1.Width, 108);
                record.Location = new System.Drawing.Point(0, this.Height - record.Height);
            }
        }

        /// <summary>
        /// Moves keyboard focus into richTextBox1 when the pointer enters, but only while
        /// _ChatPanel1.EnterFocus is true; otherwise hovering leaves focus where it was.
        /// </summary>
        private void richTextBox1_MouseEnter(object sender, EventArgs e)
        {
            if (_ChatPanel1.EnterFocus)
            {
                richTextBox1.Focus();
            }
        }
        
    }
}

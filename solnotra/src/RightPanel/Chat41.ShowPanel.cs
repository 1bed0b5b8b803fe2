/*
 * Lays out the bottom strip of the chat control for one of three modes held in ShowType1: a
 * text-entry area with a send button and hint label, a question menu built from Menu, MenuRelation
 * and the two menu-status fields, or a voice-recording control. ShowPanel first removes the
 * controls that belong to the other modes, then adds and sizes the ones for the current mode,
 * anchoring each to the bottom edge of the control. When it is called off the UI thread it runs
 * the same steps through Invoke, so the mode logic is written out twice. In menu mode, the
 * first-level status decides whether ShowMenuStatus shows a placeholder instead of a menu. The
 * second-level status of the first category then picks between a 40-pixel collapsed menu and a
 * 108-pixel full menu.
 */
using _CustomChatPanel;
using AForge.Controls;
using AForge.Video.DirectShow;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using solnotra.CustomControl;

namespace solnotra.RightPanel
{
    public partial class Chat41 : UserControl
    {
        /// <summary>
        /// 提供常见问题的菜单显示初始状态
        /// </summary>
        void ShowPanel()
        {
            // InvokeRequired is true when the call comes from a thread other than the one that
            // created the control. Invoke blocks the caller until the delegate has run on the UI
            // thread, because Controls must only be changed there.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    // Text-entry mode takes the menu and the recorder out first, so they don't
                    // share the bottom strip with the input panel.
                    if (this.ShowType1 == Chat41.ShowType.ShowShuru)
                    {
                        // MenuClassify1 and record are only created by the menu and voice modes,
                        // so either can still be null here; the null check comes before Contains.
                        if (this.MenuClassify1 != null)
                        {
                            if (this.Controls.Contains(this.MenuClassify1))
                            {
                                this.Controls.Remove(MenuClassify1);
                            }
                        }
                        if (this.record != null)
                        {
                            if (this.Controls.Contains(this.record))
                            {
                                this.Controls.Remove(this.record);
                            }
                        }
                        // These Contains checks make repeated calls idempotent: a control already
                        // on the panel stays in place and is only resized below.
                        if (!this.Controls.Contains(this.panelinput))
                        {
                            this.Controls.Add(this.panelinput);
                        }
                        if (!this.Controls.Contains(this.pictureBoxsend))
                        {
                            this.Controls.Add(this.pictureBoxsend);
                        }
                        if (!this.Controls.Contains(this.labelshuoming))
                        {
                            this.Controls.Add(this.labelshuoming);
                        }
                        // panelNoMenu belongs only to the menu mode's empty and no-result layouts,
                        // so it is hidden here.
                        this.panelNoMenu.Visible = false;
                        // Example: with Width 600, ReleatedIssueWidth 200 and Height 500, the
                        // panel is 399x72 at (0, 392). Its top sits 108 pixels above the bottom
                        // edge, which leaves a 36-pixel strip beneath it for the send button and
                        // label.
                        this.panelinput.Size = new System.Drawing.Size(this.Width - this.ReleatedIssueWidth - 1, 72);
                        this.panelinput.Location = new System.Drawing.Point(0, this.Height - 36 - this.panelinput.Height);
                        this.pictureBoxsend.Size = new System.Drawing.Size(94, 30);
                        // The button's right edge ends 6 pixels inside the input panel's right
                        // edge. With the numbers above, X = 600-200-1-94-6 = 299 and Y = 467, so
                        // the 30-pixel button stops 3 pixels above the bottom.
                        this.pictureBoxsend.Location = new System.Drawing.Point(this.Width - this.ReleatedIssueWidth - 1 - 94 - 6, this.Height - 33);
                        // The label sits flush against the button's left side and is centred on it
                        // vertically. For a 20-pixel-high label, Y = 467 + (30-20)/2 = 472.
                        this.labelshuoming.Location = new System.Drawing.Point(this.pictureBoxsend.Location.X - this.labelshuoming.Width, this.pictureBoxsend.Location.Y + (this.pictureBoxsend.Height - this.labelshuoming.Height) / 2);
                        // The rich text box is inset 8 pixels on every side of the input panel:
                        // 383x56 at (8,8) inside the 399x72 panel. A zero Margin keeps the inset
                        // exact.
                        this.richTextBox1.Size = new System.Drawing.Size(this.panelinput.Width - 16, this.panelinput.Height - 16);
                        this.richTextBox1.Location = new System.Drawing.Point(8, 8);
                        this.richTextBox1.Margin = new System.Windows.Forms.Padding(0);
                    }
                    // Menu mode removes the text-entry and voice controls and the previous
                    // MenuClassify1. A fresh menu instance is built below for the current
                    // statuses.
                    if (this.ShowType1 == Chat41.ShowType.ShowBasic)
                    {
                        if (this.Controls.Contains(this.panelinput))
                        {
                            this.Controls.Remove(this.panelinput);
                        }
                        if (this.Controls.Contains(this.pictureBoxsend))
                        {
                            this.Controls.Remove(this.pictureBoxsend);
                        }
                        if (this.Controls.Contains(this.labelshuoming))
                        {
                            this.Controls.Remove(this.labelshuoming);
                        }
                        if (this.record != null)
                        {
                            if (this.Controls.Contains(this.record))
                            {
                                this.Controls.Remove(this.record);
                            }
                        }
                        if (this.MenuClassify1 != null)
                        {
                            if (this.Controls.Contains(this.MenuClassify1))
                            {
                                this.Controls.Remove(this.MenuClassify1);
                            }
                        }
                        // If the first-level menu is not usable yet (Init, NoResult or GetFailed),
                        // no menu control is added. ShowMenuStatus gets the first-level status and
                        // Init for the second level.
                        if (this.FirstMenuStatus == Chat41.MenuStatus.Init || this.FirstMenuStatus == Chat41.MenuStatus.NoResult || this.FirstMenuStatus == Chat41.MenuStatus.GetFailed)
                        {
                            this.ShowMenuStatus(this.FirstMenuStatus, Chat41.MenuStatus.Init);
                        }
                        else if (this.FirstMenuStatus == Chat41.MenuStatus.Normal)
                        {
                            // The first key of Menu counts as the selected first-level category,
                            // and its second-level status picks one of three layouts. If
                            // SecondMenuStatus has no entry for it, nothing is added and the area
                            // stays empty.
                            string FirstselectedMenuName = this.Menu.FirstOrDefault().Key;
                            if (this.SecondMenuStatus.ContainsKey(FirstselectedMenuName))
                            {
                                // Second level not loaded or failed: an empty 40-pixel menu is
                                // built from MenuRelation alone. panelNoMenu is shown, and
                                // ShowMenuStatus reports the second level as Init.
                                if (this.SecondMenuStatus[FirstselectedMenuName] == Chat41.MenuStatus.Init || this.SecondMenuStatus[FirstselectedMenuName] == Chat41.MenuStatus.GetFailed)
                                {
                                    List<string> _listsubitem = new List<string>();
                                    // Each call replaces MenuClassify1 with a new instance; the
                                    // earlier one was already taken out of Controls above.
                                    this.MenuClassify1 = new MenuClassify(this.MenuRelation, _listsubitem);
                                    MenuClassify1.ClickMenu += HandleClickMenu;
                                    this.MenuClassify1.Size = new System.Drawing.Size(this._ChatPanel1.Width, 40);
                                    // Anchored to the bottom edge: with Height 500 the 40-pixel
                                    // menu starts at Y = 460.
                                    this.MenuClassify1.Location = new Point(0, this.Height - this.MenuClassify1.Height);
                                    if (!this.Controls.Contains(this.MenuClassify1))
                                    {
                                        this.Controls.Add(this.MenuClassify1);
                                    }
                                    this.panelNoMenu.Visible = true;
                                    this.ShowMenuStatus(this.FirstMenuStatus, Chat41.MenuStatus.Init);
                                }
                                // This is a separate if, not an else-if. A value that matched Init
                                // or GetFailed above cannot equal NoResult, so at most one of the
                                // three layouts runs.
                                if (this.SecondMenuStatus[FirstselectedMenuName] == Chat41.MenuStatus.NoResult)
                                {
                                    List<string> _listsubitem = new List<string>();
                                    // The selected category has no second-level items, so the menu
                                    // starts with an empty top list. Other categories whose second
                                    // level loaded normally still contribute their question names
                                    // as sub-items.
                                    this.MenuClassify1 = new MenuClassify(this.MenuRelation, _listsubitem);
                                    foreach (string key in this.Menu.Keys)
                                    {
                                        // Example: keys A, B and C with A first, B Normal and C
                                        // NoResult. Only B passes. If B holds questions q1 and q2,
                                        // AddSubitem("B", [q1, q2]) is called. A is skipped
                                        // because it is the selected category.
                                        if (key != FirstselectedMenuName && this.SecondMenuStatus[key] == Chat41.MenuStatus.Normal)
                                        {
                                            List<string> _list = new List<string>();
                                            if (this.MenuRelation != null && this.MenuRelation.Count > 0)
                                            {
                                                if (this.Menu != null && this.Menu.Count > 0)
                                                {
                                                    // Finds the pair whose key matches. If none matches,
                                                    // FirstOrDefault returns a default pair whose Value
                                                    // is null, which the next check absorbs.
                                                    List<MenuQuestion> listMenuQuestion = this.Menu.Where((KeyValuePair<string, List<MenuQuestion>> item) => item.Key == key).FirstOrDefault<KeyValuePair<string, List<MenuQuestion>>>().Value;
                                                    if (listMenuQuestion != null && listMenuQuestion.Count > 0)
                                                    {
                                                        for (int i = 0; i < listMenuQuestion.Count; i++)
                                                        {
                                                            _list.Add(listMenuQuestion[i].menuname);
                                                        }
                                                    }
                                                }
                                            }
                                            // Categories with no question names are skipped, so
                                            // AddSubitem never receives an empty list.
                                            if (_list.Count > 0)
                                            {
                                                this.MenuClassify1.AddSubitem(key, _list);
                                            }
                                        }
                                    }
                                    this.MenuClassify1.ClickMenu += HandleClickMenu;
                                    this.MenuClassify1.Size = new System.Drawing.Size(this._ChatPanel1.Width, 40);
                                    this.MenuClassify1.Location = new Point(0, this.Height - this.MenuClassify1.Height);
                                    if (!this.Controls.Contains(this.MenuClassify1))
                                    {
                                        this.Controls.Add(this.MenuClassify1);
                                    }
                                    // The collapsed menu stays at 40 pixels. panelNoMenu is shown,
                                    // and ShowMenuStatus is told the second level returned no
                                    // result.
                                    this.panelNoMenu.Visible = true;
                                    this.ShowMenuStatus(this.FirstMenuStatus, Chat41.MenuStatus.NoResult);
                                }
                                else if (this.SecondMenuStatus[FirstselectedMenuName] == Chat41.MenuStatus.Normal)
                                {
                                    // Second level loaded normally: the full menu is shown and the
                                    // placeholder panel hidden.
                                    this.panelNoMenu.Visible = false;
                                    List<string> _listUp = new List<string>();
                                    if (this.MenuRelation != null && this.MenuRelation.Count > 0)
                                    {
                                        if (this.Menu != null && this.Menu.Count > 0)
                                        {
                                            // This copy fills the top row from the Menu entry
                                            // whose key equals the first key of MenuRelation. The
                                            // direct copy below uses FirstselectedMenuName
                                            // instead; the two pick the same entry only when both
                                            // collections start with the same key.
                                            List<MenuQuestion> listMenuQuestion = this.Menu.Where((KeyValuePair<string, List<MenuQuestion>> item) => item.Key == this.MenuRelation.FirstOrDefault().Key).FirstOrDefault<KeyValuePair<string, List<MenuQuestion>>>().Value;
                                            if (listMenuQuestion != null && listMenuQuestion.Count > 0)
                                            {
                                                for (int i = 0; i < listMenuQuestion.Count; i++)
                                                {
                                                    _listUp.Add(listMenuQuestion[i].menuname);
                                                }
                                            }
                                        }
                                    }
                                    // The constructor gets the relation map and the top-row
                                    // question names. Every other Normal category is appended
                                    // afterwards as a sub-item, by the same filter as the NoResult
                                    // layout.
                                    this.MenuClassify1 = new MenuClassify(this.MenuRelation, _listUp);
                                    foreach (string key in this.Menu.Keys)
                                    {
                                        if (key != FirstselectedMenuName && this.SecondMenuStatus[key] == Chat41.MenuStatus.Normal)
                                        {
                                            List<string> _list = new List<string>();
                                            if (this.MenuRelation != null && this.MenuRelation.Count > 0)
                                            {
                                                if (this.Menu != null && this.Menu.Count > 0)
                                                {
                                                    List<MenuQuestion> listMenuQuestion = this.Menu.Where((KeyValuePair<string, List<MenuQuestion>> item) => item.Key == key).FirstOrDefault<KeyValuePair<string, List<MenuQuestion>>>().Value;
                                                    if (listMenuQuestion != null && listMenuQuestion.Count > 0)
                                                    {
                                                        for (int i = 0; i < listMenuQuestion.Count; i++)
                                                        {
                                                            _list.Add(listMenuQuestion[i].menuname);
                                                        }
                                                    }
                                                }
                                            }
                                            if (_list.Count > 0)
                                            {
                                                this.MenuClassify1.AddSubitem(key, _list);
                                            }
                                        }
                                    }
                                    this.MenuClassify1.ClickMenu += HandleClickMenu;
                                    // The full menu is 108 pixels tall, the same height as the
                                    // 72-pixel input panel plus its 36-pixel button strip, so
                                    // switching modes keeps the bottom area the same height.
                                    this.MenuClassify1.Size = new System.Drawing.Size(this._ChatPanel1.Width, 108);
                                    this.MenuClassify1.Location = new Point(0, this.Height - this.MenuClassify1.Height);
                                    if (!this.Controls.Contains(this.MenuClassify1))
                                    {
                                        this.Controls.Add(this.MenuClassify1);
                                    }
                                }
                            }
                        }
                    }
                    // Voice mode removes the text-entry controls, the placeholder and the menu,
                    // leaving only the recorder.
                    if (this.ShowType1 == Chat41.ShowType.ShowYuYin)
                    {
                        if (this.Controls.Contains(this.panelinput))
                        {
                            this.Controls.Remove(this.panelinput);
                        }
                        if (this.Controls.Contains(this.pictureBoxsend))
                        {
                            this.Controls.Remove(this.pictureBoxsend);
                        }
                        if (this.Controls.Contains(this.labelshuoming))
                        {
                            this.Controls.Remove(this.labelshuoming);
                        }
                        this.panelNoMenu.Visible = false;
                        if (this.MenuClassify1 != null)
                        {
                            if (this.Controls.Contains(this.MenuClassify1))
                            {
                                this.Controls.Remove(this.MenuClassify1);
                            }
                        }
                        // The recorder is created once and its ClickSend handler attached once.
                        // Later calls reuse it and call Init, so the handler is never attached a
                        // second time.
                        if (this.record == null)
                        {
                            this.record = new Record(true);
                            this.record.ClickSend += HandelClickMore;
                        }
                        else
                        {
                            this.record.Init();
                        }
                        if (!this.Controls.Contains(this.record))
                        {
                            this.Controls.Add(this.record);
                        }
                        // The recorder fills the chat panel's width and takes the same 108-pixel
                        // bottom band as the full menu. With Height 500 it starts at Y = 392.
                        this.record.Size = new System.Drawing.Size(this._ChatPanel1.Width, 108);
                        this.record.Location = new Point(0, this.Height - this.record.Height);
                    }
                }));
            }
            else
            {
                // Already on the UI thread, so the same layout steps run directly without
                // marshalling.
                if (this.ShowType1 == Chat41.ShowType.ShowShuru)
                {
                    if (this.MenuClassify1 != null)
                    {
                        if (this.Controls.Contains(this.MenuClassify1))
                        {
                            this.Controls.Remove(this.MenuClassify1);
                        }
                    }
                    if (this.record != null)
                    {
                        if (this.Controls.Contains(this.record))
                        {
                            this.Controls.Remove(this.record);
                        }
                    }
                    // Only adds the controls that are missing, so calling this again in text mode
                    // just re-applies sizes and positions.
                    if (!this.Controls.Contains(this.panelinput))
                    {
                        this.Controls.Add(this.panelinput);
                    }
                    if (!this.Controls.Contains(this.pictureBoxsend))
                    {
                        this.Controls.Add(this.pictureBoxsend);
                    }
                    if (!this.Controls.Contains(this.labelshuoming))
                    {
                        this.Controls.Add(this.labelshuoming);
                    }
                    this.panelNoMenu.Visible = false;
                    // Same layout as the invoked copy: 72-pixel input panel above a 36-pixel
                    // strip, 108 pixels in total, narrowed by ReleatedIssueWidth plus one pixel.
                    this.panelinput.Size = new System.Drawing.Size(this.Width - this.ReleatedIssueWidth - 1, 72);
                    this.panelinput.Location = new System.Drawing.Point(0, this.Height - 36 - this.panelinput.Height);
                    this.pictureBoxsend.Size = new System.Drawing.Size(94, 30);
                    this.pictureBoxsend.Location = new System.Drawing.Point(this.Width - this.ReleatedIssueWidth - 1 - 94 - 6, this.Height - 33);
                    this.labelshuoming.Location = new System.Drawing.Point(this.pictureBoxsend.Location.X - this.labelshuoming.Width, this.pictureBoxsend.Location.Y + (this.pictureBoxsend.Height - this.labelshuoming.Height) / 2);
                    this.richTextBox1.Size = new System.Drawing.Size(this.panelinput.Width - 16, this.panelinput.Height - 16);
                    this.richTextBox1.Location = new System.Drawing.Point(8, 8);
                    this.richTextBox1.Margin = new System.Windows.Forms.Padding(0);
                }
                // Menu mode clears every other bottom control first, so the menu built below is
                // the only one on the panel.
                if (this.ShowType1 == Chat41.ShowType.ShowBasic)
                {
                    if (this.Controls.Contains(this.panelinput))
                    {
                        this.Controls.Remove(this.panelinput);
                    }
                    if (this.Controls.Contains(this.pictureBoxsend))
                    {
                        this.Controls.Remove(this.pictureBoxsend);
                    }
                    if (this.Controls.Contains(this.labelshuoming))
                    {
                        this.Controls.Remove(this.labelshuoming);
                    }
                    if (this.record != null)
                    {
                        if (this.Controls.Contains(this.record))
                        {
                            this.Controls.Remove(this.record);
                        }
                    }
                    if (this.MenuClassify1 != null)
                    {
                        if (this.Controls.Contains(this.MenuClassify1))
                        {
                            this.Controls.Remove(this.MenuClassify1);
                        }
                    }
                    // When the first-level status is not Normal, only ShowMenuStatus runs and no
                    // MenuClassify is added.
                    if (this.FirstMenuStatus == Chat41.MenuStatus.Init || this.FirstMenuStatus == Chat41.MenuStatus.NoResult || this.FirstMenuStatus == Chat41.MenuStatus.GetFailed)
                    {
                        this.ShowMenuStatus(this.FirstMenuStatus, Chat41.MenuStatus.Init);
                    }
                    else if (this.FirstMenuStatus == Chat41.MenuStatus.Normal)
                    {
                        // The selected category is the first key of Menu; the layout chosen
                        // depends on that key's second-level status.
                        string FirstselectedMenuName = this.Menu.FirstOrDefault().Key;
                        if (this.SecondMenuStatus.ContainsKey(FirstselectedMenuName))
                        {
                            // Not loaded or failed: an empty 40-pixel menu is shown together with
                            // panelNoMenu.
                            if (this.SecondMenuStatus[FirstselectedMenuName] == Chat41.MenuStatus.Init || this.SecondMenuStatus[FirstselectedMenuName] == Chat41.MenuStatus.GetFailed)
                            {
                                List<string> _listsubitem = new List<string>();
                                this.MenuClassify1 = new MenuClassify(this.MenuRelation, _listsubitem);
                                MenuClassify1.ClickMenu += HandleClickMenu;
                                this.MenuClassify1.Size = new System.Drawing.Size(this._ChatPanel1.Width, 40);
                                this.MenuClassify1.Location = new Point(0, this.Height - this.MenuClassify1.Height);
                                if (!this.Controls.Contains(this.MenuClassify1))
                                {
                                    this.Controls.Add(this.MenuClassify1);
                                }
                                this.panelNoMenu.Visible = true;
                                this.ShowMenuStatus(this.FirstMenuStatus, Chat41.MenuStatus.Init);
                            }
                            // No second-level result for the selected category. Here the click
                            // handler is attached before the sub-items are added, while the
                            // invoked copy attaches it afterwards.
                            if (this.SecondMenuStatus[FirstselectedMenuName] == Chat41.MenuStatus.NoResult)
                            {
                                List<string> _listsubitem = new List<string>();
                                this.MenuClassify1 = new MenuClassify(this.MenuRelation, _listsubitem);
                                MenuClassify1.ClickMenu += HandleClickMenu;
                                foreach (string key in this.Menu.Keys)
                                {
                                    if (key != FirstselectedMenuName && this.SecondMenuStatus[key] == Chat41.MenuStatus.Normal)
                                    {
                                        List<string> _list = new List<string>();
                                        // Unlike the invoked copy, this loop does not require
                                        // MenuRelation to be non-empty before collecting question
                                        // names.
                                        if (this.Menu != null && this.Menu.Count > 0)
                                        {
                                            List<MenuQuestion> listMenuQuestion = this.Menu.Where((KeyValuePair<string, List<MenuQuestion>> item) => item.Key == key).FirstOrDefault<KeyValuePair<string, List<MenuQuestion>>>().Value;
                                            if (listMenuQuestion != null && listMenuQuestion.Count > 0)
                                            {
                                                for (int i = 0; i < listMenuQuestion.Count; i++)
                                                {
                                                    _list.Add(listMenuQuestion[i].menuname);
                                                }
                                            }
                                        }
                                        // Empty categories are left out, so only categories that
                                        // have question names appear as sub-items.
                                        if (_list.Count > 0)
                                        {
                                            this.MenuClassify1.AddSubitem(key, _list);
                                        }
                                    }
                                }
                                this.MenuClassify1.Size = new System.Drawing.Size(this._ChatPanel1.Width, 40);
                                this.MenuClassify1.Location = new Point(0, this.Height - this.MenuClassify1.Height);
                                if (!this.Controls.Contains(this.MenuClassify1))
                                {
                                    this.Controls.Add(this.MenuClassify1);
                                }
                                // The placeholder is shown over the collapsed menu, and
                                // ShowMenuStatus is told the second level returned no result.
                                this.panelNoMenu.Visible = true;
                                this.ShowMenuStatus(this.FirstMenuStatus, Chat41.MenuStatus.NoResult);
                            }
                            else if (this.SecondMenuStatus[FirstselectedMenuName] == Chat41.MenuStatus.Normal)
                            {
                                this.panelNoMenu.Visible = false;
                                List<string> _listUp = new List<string>();
                                if (this.MenuRelation != null && this.MenuRelation.Count > 0)
                                {
                                    if (this.Menu != null && this.Menu.Count > 0)
                                    {
                                        // The top row here comes from the selected category's own
                                        // questions, matched by FirstselectedMenuName.
                                        List<MenuQuestion> listMenuQuestion = this.Menu.Where((KeyValuePair<string, List<MenuQuestion>> item) => item.Key == FirstselectedMenuName).FirstOrDefault<KeyValuePair<string, List<MenuQuestion>>>().Value;
                                        if (listMenuQuestion != null && listMenuQuestion.Count > 0)
                                        {
                                            for (int i = 0; i < listMenuQuestion.Count; i++)
                                            {
                                                _listUp.Add(listMenuQuestion[i].menuname);
                                            }
                                        }
                                    }
                                }
                                this.MenuClassify1 = new MenuClassify(this.MenuRelation, _listUp);
                                // Adds every other category that loaded normally and has at least
                                // one question. The selected category is excluded because its
                                // names are already in the top row.
                                foreach (string key in this.Menu.Keys)
                                {
                                    if (key != FirstselectedMenuName && this.SecondMenuStatus[key] == Chat41.MenuStatus.Normal)
                                    {
                                        List<string> _list = new List<string>();
                                        if (this.Menu != null && this.Menu.Count > 0)
                                        {
                                            List<MenuQuestion> listMenuQuestion = this.Menu.Where((KeyValuePair<string, List<MenuQuestion>> item) => item.Key == key).FirstOrDefault<KeyValuePair<string, List<MenuQuestion>>>().Value;
                                            if (listMenuQuestion != null && listMenuQuestion.Count > 0)
                                            {
                                                for (int i = 0; i < listMenuQuestion.Count; i++)
                                                {
                                                    _list.Add(listMenuQuestion[i].menuname);
                                                }
                                            }
                                        }
                                        if (_list.Count > 0)
                                        {
                                            this.MenuClassify1.AddSubitem(key, _list);
                                        }
                                    }
                                }
                                MenuClassify1.ClickMenu += HandleClickMenu;
                                // Full menu height of 108 pixels, bottom-anchored: with Height 500
                                // it starts at Y = 392.
                                this.MenuClassify1.Size = new System.Drawing.Size(this._ChatPanel1.Width, 108);
                                this.MenuClassify1.Location = new Point(0, this.Height - this.MenuClassify1.Height);
                                if (!this.Controls.Contains(this.MenuClassify1))
                                {
                                    this.Controls.Add(this.MenuClassify1);
                                }
                            }
                        }
                    }
                }
                if (this.ShowType1 == Chat41.ShowType.ShowYuYin)
                {
                    if (this.Controls.Contains(this.panelinput))
                    {
                        this.Controls.Remove(this.panelinput);
                    }
                    if (this.Controls.Contains(this.pictureBoxsend))
                    {
                        this.Controls.Remove(this.pictureBoxsend);
                    }
                    if (this.Controls.Contains(this.labelshuoming))
                    {
                        this.Controls.Remove(this.labelshuoming);
                    }
                    this.panelNoMenu.Visible = false;
                    if (this.MenuClassify1 != null)
                    {
                        if (this.Controls.Contains(this.MenuClassify1))
                        {
                            this.Controls.Remove(this.MenuClassify1);
                        }
                    }
                    // The recorder is reused across calls. Init resets an existing one, and the
                    // send handler is only attached when the recorder is first created.
                    if (this.record == null)
                    {
                        this.record = new Record(true);
                        this.record.ClickSend += HandelClickMore;
                    }
                    else
                    {
                        this.record.Init();
                    }
                    if (!this.Controls.Contains(this.record))
                    {
                        this.Controls.Add(this.record);
                    }
                    // The recorder is sized to the chat panel's width and sits flush with the
                    // bottom edge.
                    this.record.Size = new System.Drawing.Size(this._ChatPanel1.Width, 108);
                    this.record.Location = new Point(0, this.Height - this.record.Height);
                }
            }
        }
    }
}

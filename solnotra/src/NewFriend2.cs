/*
 * A user control that shows friend entries from a List<NewFriendInfo> in a ChatListBox under a
 * 36-pixel search strip, or a centred empty-state picture and label when the list is null or
 * empty. ShowUI, BackToRaw and the clear-button handler each rebuild rows the same way: choose an
 * action image from the entry's state, load an avatar from disk through GetUserImage, cache it in
 * imageList1 under the memid, and add a ChatListItem. Typing in the search box creates a clear
 * button (qingchu) and refills the list with a search row plus the entries whose memid or name
 * matches. Row clicks come back through ClickItem and are passed to listeners as ClickSend events.
 * The Paint handler re-applies the layout on every repaint, choosing the body layout from UIState.
 */
using static solnotra.About;
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using static solnotra.Func;
using solnotra.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace solnotra
{
    /// <summary>
    /// Holds ListItem by reference: Init and the list constructor store the caller's list itself,
    /// so changes the caller makes to it appear at the next rebuild or search.
    /// </summary>
    public class NewFriend2 : UserControl
    {
        /// <summary>
        /// Signature of ClickSend; the args carry a ClickMoreType telling the host which action to
        /// take, such as showing a person card or agreeing to a request.
        /// </summary>
        public delegate void ClickEventHandler(object sender, ClickMoreItemEventArgs e);

        /// <summary>
        /// Entries to show. It may be null, and every rebuild treats null the same as empty by
        /// showing the empty-state view. Searching only reads it and never filters it in place.
        /// </summary>
        private List<NewFriendInfo> ListItem;

        /// <summary>
        /// Clear button, created by the first TextChanged that gets past the early returns, and
        /// removed with its handlers unhooked by its own click. Null means no clear button exists,
        /// and NewFriend_Paint picks the text box layout from that.
        /// </summary>
        private PictureBox qingchu;

        /// <summary>
        /// Set by a placeholder click just before Text is emptied, so the TextChanged that follows
        /// does not take the empty text as the user deleting the query. It is reset on the next
        /// TextChanged.
        /// </summary>
        private bool Clicked;

        /// <summary>
        /// Body layout that NewFriend_Paint re-applies. Normal sizes the list under the search
        /// strip, and NoResult re-centres the empty-state picture and label. Only ShowUI sets it,
        /// so search, BackToRaw and the clear button leave whatever value it last held.
        /// </summary>
        private NewFriend2.ShowState UIState = NewFriend2.ShowState.Normal;

        private IContainer components;

        /// <summary>
        /// Raised from ClickItem only when at least one listener is attached.
        /// </summary>
        public event NewFriend2.ClickEventHandler ClickSend;

        private ChatListBox chatListBox1;

        /// <summary>
        /// Shared picture box. The rebuilds use it for the 88 by 88 empty-state image, and the
        /// magnifier release handler uses it for a 60 by 16 image.
        /// </summary>
        private PictureBox pictureBoxnofriend;

        private Label label1;

        /// <summary>
        /// Gray band 36 pixels high across the top. Every body layout starts below that height.
        /// </summary>
        private Panel panelsearch;

        /// <summary>
        /// White inner box holding the text box, the magnifier and, while it exists, the clear
        /// button.
        /// </summary>
        private Panel panelsearchsub;

        private TextBox textBoxsearch;

        private PictureBox pictureBoxsearch;

        /// <summary>
        /// Caches loaded avatars keyed by memid. The designer sets it to 38 by 38 at 32-bit depth,
        /// and images read back from it come out at that size.
        /// </summary>
        private ImageList imageList1;

        /// <summary>
        /// Parameterless form. The list starts empty, so the closing ShowUI always ends in the
        /// NoResult view until Init supplies entries.
        /// </summary>
        public NewFriend2()
        {
            this.InitializeComponent();
            this.SetUIFont();
            // Every click the list box reports through ClickImage is handled in ClickItem.
            this.chatListBox1.ClickImage += new ChatListBox.ClickEventHandler(this.ClickItem);
            this.chatListBox1.BackColor = Color.White;
            // Each colour channel is parsed from a hex pair: "ff" gives 255, so items are white,
            // and the hover colour below gives 241, 251, 253.
            this.chatListBox1.ItemColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            this.chatListBox1.ItemMouseOnColor = Color.FromArgb(Convert.ToInt32("f1", 16), Convert.ToInt32("fb", 16), Convert.ToInt32("fd", 16));
            this.chatListBox1.ItemSelectColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f9", 16));
            this.chatListBox1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.chatListBox1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            this.chatListBox1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            this.chatListBox1.ItemMouseDownColor = Color.FromArgb(Convert.ToInt32("d6", 16), Convert.ToInt32("e0", 16), Convert.ToInt32("e1", 16));
            this.ListItem = new List<NewFriendInfo>();
            this.BackColor = Color.White;
            // Action images the list box draws. The state switch in each rebuild picks one of
            // tian_jia_hao_you_1, tong_yi_1, yi_tian_jia or yi_fa_song per row.
            this.chatListBox1.Add1 = Resources.tian_jia_hao_you_1;
            this.chatListBox1.Add2 = Resources.tian_jia_hao_you_2;
            this.chatListBox1.Add3 = Resources.tian_jia_hao_you_3;
            this.chatListBox1.Agree1 = Resources.tong_yi_1;
            this.chatListBox1.Agree2 = Resources.tong_yi_2;
            this.chatListBox1.Agree3 = Resources.tong_yi_3;
            this.chatListBox1.HaveSended = Resources.yi_fa_song;
            this.chatListBox1.HaveAdded = Resources.yi_tian_jia;
            // The search box starts in gray 136, 136, 136 ("88" hex) with a 187 gray label.
            // InitPanelSearch, run on Load and by Init, switches the box to white with a lighter
            // placeholder colour.
            this.panelsearchsub.BackColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
            this.textBoxsearch.BackColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
            this.textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
            this.label1.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            this.ShowUI();
        }

        /// <summary>
        /// Stores the given list and sets visibility from it, but does not call ShowUI. Rows are
        /// added only when Init, a search or the clear button rebuilds the list.
        /// </summary>
        public NewFriend2(List<NewFriendInfo> listitem)
        {
            this.InitializeComponent();
            this.SetUIFont();
            // Only this constructor assigns HaveConcerd.
            this.chatListBox1.HaveConcerd = Resources.guan_zhu_4;
            this.chatListBox1.ClickImage += new ChatListBox.ClickEventHandler(this.ClickItem);
            this.chatListBox1.BackColor = Color.White;
            this.chatListBox1.ItemColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            this.chatListBox1.ItemMouseOnColor = Color.FromArgb(Convert.ToInt32("f1", 16), Convert.ToInt32("fb", 16), Convert.ToInt32("fd", 16));
            this.chatListBox1.ItemSelectColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f9", 16));
            this.chatListBox1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.chatListBox1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            this.chatListBox1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            this.ListItem = listitem;
            this.BackColor = Color.White;
            // A null or empty list shows the empty-state picture and label in place of the list.
            if (listitem != null && listitem.Count != 0)
            {
                this.pictureBoxnofriend.Visible = false;
                this.label1.Visible = false;
                this.chatListBox1.Visible = true;
            }
            else
            {
                this.pictureBoxnofriend.Visible = true;
                this.label1.Visible = true;
                this.chatListBox1.Visible = false;
            }
            this.chatListBox1.Add1 = Resources.tian_jia_hao_you_1;
            this.chatListBox1.Add2 = Resources.tian_jia_hao_you_2;
            this.chatListBox1.Agree1 = Resources.tong_yi_1;
            this.chatListBox1.Agree2 = Resources.tong_yi_2;
            this.chatListBox1.HaveSended = Resources.yi_fa_song;
            this.chatListBox1.HaveAdded = Resources.yi_tian_jia;
            this.panelsearchsub.BackColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
            this.textBoxsearch.BackColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
            this.textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
            this.label1.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
        }

        /// <summary>
        /// Re-lays out the search strip, replaces the list reference and rebuilds through ShowUI.
        /// Call it whenever the entries change, because nothing here watches the list. ShowUI sets
        /// the same visibility flags again.
        /// </summary>
        public void Init(List<NewFriendInfo> listitem)
        {
            // Runs first so the strip is sized to the current Width before the body is laid out.
            this.InitPanelSearch();
            this.ListItem = listitem;
            this.BackColor = Color.White;
            if (listitem != null && listitem.Count != 0)
            {
                this.pictureBoxnofriend.Visible = false;
                this.label1.Visible = false;
                this.chatListBox1.Visible = true;
            }
            else
            {
                this.pictureBoxnofriend.Visible = true;
                this.label1.Visible = true;
                this.chatListBox1.Visible = false;
            }
            this.ShowUI();
        }

        /// <summary>
        /// Rebuilds every row from ListItem in order and records the view in UIState for the Paint
        /// handler. In the Normal view the list fills the area under the strip: a 600 by 542
        /// control gives a 600 by 506 list at y 36.
        /// </summary>
        private void ShowUI()
        {
            if (this.ListItem != null && this.ListItem.Count > 0)
            {
                this.chatListBox1.Items.Clear();
                for (int i = 0; i < this.ListItem.Count; i++)
                {
                    // Action image by request state. Any state not listed falls back to the same
                    // image as canadd.
                    Image image = Resources.tian_jia_hao_you_1;
                    switch (ListItem[i].state)
                    {
                        case ChatListItem.NewFriendStatus.canadd:
                            image = Resources.tian_jia_hao_you_1;
                            break;
                        case ChatListItem.NewFriendStatus.canagree:
                            image = Resources.tong_yi_1;
                            break;
                        case ChatListItem.NewFriendStatus.haveAdded:
                            image = Resources.yi_tian_jia;
                            break;
                        case ChatListItem.NewFriendStatus.havesend:
                            image = Resources.yi_fa_song;
                            break;
                        default:
                            image = Resources.tian_jia_hao_you_1;
                            break;
                    }

                    string memid = ListItem[i].memid;
                    bool exit = false;
                    // exit comes back true only when a file was found and decoded. Otherwise the
                    // shared default avatar is used and is not put in the image list.
                    Image userImage = GetUserImage(memid, Resources.yong_hu_tou_xiang_xiao, ref exit);
                    if (exit)
                    {
                        // Removing first replaces any avatar cached earlier for this memid.
                        // Otherwise the keyed lookup below could return the older image.
                        if (imageList1.Images.ContainsKey(ListItem[i].memid))
                        {
                            this.imageList1.Images.RemoveByKey(ListItem[i].memid);
                        }

                        this.imageList1.Images.Add(ListItem[i].memid, userImage);
                        // The row uses the image read back from the ImageList at its 38 by 38
                        // size, not the bitmap as loaded.
                        userImage = this.imageList1.Images[ListItem[i].memid];
                    }

                    // The last argument tells the row whether a real avatar was found.
                    ChatListItem chatListItem = new ChatListItem(ListItem[i].Name, ListItem[i].chatrecord, userImage, image, ListItemState.NewFriend, ListItem[i].memid, ListItem[i].state, exit);
                    this.chatListBox1.Items.Add(chatListItem);
                    // Set once per row, so with at least one entry the list ends visible and the
                    // empty-state view hidden.
                    this.chatListBox1.Visible = true;
                    this.pictureBoxnofriend.Visible = false;
                    this.label1.Visible = false;
                }

                UIState = ShowState.Normal;
                this.chatListBox1.Size = new Size(this.Width, this.Height - 36);
                this.chatListBox1.Location = new Point(0, 36);
            }
            else
            {
                // Empty case: an 88 by 88 picture centred in the body and the label 10 pixels
                // below it. For 600 by 542 the picture sits at x (600-88)/2 = 256 and y
                // (542-36-88)/2+36 = 245, with the label top at 245+88+10 = 343.
                UIState = ShowState.NoResult;
                this.pictureBoxnofriend.Size = new Size(88, 88);
                this.pictureBoxnofriend.Image = Resources.zan_wu_jie_guo_wu_zi;
                this.pictureBoxnofriend.SizeMode = PictureBoxSizeMode.CenterImage;
                this.pictureBoxnofriend.Location = new Point((this.Width - this.pictureBoxnofriend.Width) / 2, (this.Height - 36 - this.pictureBoxnofriend.Height) / 2 + 36);
                this.label1.Location = new Point((this.Width - this.label1.Width) / 2, this.pictureBoxnofriend.Location.Y + this.pictureBoxnofriend.Height + 10);
                this.chatListBox1.Visible = false;
                this.pictureBoxnofriend.Visible = true;
                this.label1.Visible = true;
            }
        }

        /// <summary>
        /// Turns off automatic scaling and gives the search box and label pixel-unit fonts, so
        /// their size ignores the point sizes set in InitializeComponent and stays in step with the
        /// fixed pixel layout.
        /// </summary>
        private void SetUIFont()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            this.textBoxsearch.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.label1.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        }

        /// <summary>
        /// Turns list box clicks into ClickSend events, and most click types do nothing. Any
        /// exception, including one thrown by a listener, is caught here. When Func.LogErrorWrite
        /// is on it is logged with an HH:mm:ss time stamp and is not rethrown.
        /// </summary>
        private void ClickItem(object sender, ClickItemEventArgs e)
        {
            try
            {
                switch (e.Type)
                {
                    // Avatar click: asks the host to look up and show the card for the row's
                    // pubActId.
                    case ClickType.HeadImage:
                        if (this.ClickSend != null)
                        {
                            string owner = e.EnterInfo.pubActId;
                            this.ClickSend(this, new ClickMoreItemEventArgs(ClickMoreType.QueryPersonInfoAndShowCard)
                            {
                                memid = owner
                            });
                        }
                        break;
                    case ClickType.Add1:
                        break;
                    case ClickType.Add2:
                        // Add2 also asks for the card, by RobotID. It sets HaveViewMingPian only
                        // when some ListItem entry has that memid, so an id not in the list leaves
                        // the flag false.
                        if (this.ClickSend != null)
                        {
                            ClickMoreItemEventArgs clickMoreItemEventArgs = new ClickMoreItemEventArgs(ClickMoreType.QueryPersonInfoAndShowCard);
                            clickMoreItemEventArgs.memid = e.RobotID;
                            if (this.ListItem.Where((NewFriendInfo request) => request.memid == e.RobotID).FirstOrDefault() != null)
                            {
                                clickMoreItemEventArgs.HaveViewMingPian = true;
                            }
                            this.ClickSend(this, clickMoreItemEventArgs);
                        }
                        break;
                    case ClickType.Add3:
                        break;
                    case ClickType.Nothing:
                        break;
                    case ClickType.Agree1:
                        break;
                    case ClickType.Agree2:
                        // Agree2 finds the entry whose memid equals the row's pubActId and raises
                        // AgreeAddFriend with that entry's memid, name and msgid. If no entry
                        // matches, nothing is raised.
                        if (this.ClickSend != null)
                        {
                            NewFriendInfo newFriendInfo = this.ListItem.Where((NewFriendInfo request) => request.memid == e.EnterInfo.pubActId).FirstOrDefault();
                            if (newFriendInfo != null)
                            {
                                ClickMoreItemEventArgs e2 = new ClickMoreItemEventArgs(ClickMoreType.AgreeAddFriend, "", "", newFriendInfo.memid, newFriendInfo.Name, "", "", false, true, true, newFriendInfo.msgid, "", "");
                                this.ClickSend(this, e2);
                            }
                        }
                        break;
                    case ClickType.Agree3:
                        break;
                    case ClickType.SlectedStatus1:
                        break;
                    case ClickType.SlectedStatus2:
                        break;
                    case ClickType.SlectedStatus3:
                        break;
                    case ClickType.SlectedStatus4:
                        break;
                    case ClickType.SlectedStatus5:
                        break;
                    case ClickType.SlectedStatus6:
                        break;
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   NreadCloudClickItem:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Resets the search strip to its idle look: a full-width gray band, a white inner box
        /// inset 13 pixels on each side, light-gray placeholder text, and the magnifier shown with
        /// the text box moved to x 31. For a 600-wide control the inner box is 574 wide and the
        /// text box 574-31 = 543.
        /// </summary>
        private void InitPanelSearch()
        {
            this.panelsearch.Size = new Size(this.Width, 36);
            this.panelsearch.Location = new Point(0, 0);
            this.panelsearch.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.panelsearchsub.BackColor = Color.White;
            this.panelsearchsub.Size = new Size(this.Width - 26, 24);
            this.panelsearchsub.Location = new Point(13, 6);
            this.textBoxsearch.BackColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            // Setting Text fires TextChanged, which returns at once because the text equals the
            // placeholder.
            this.textBoxsearch.Text = "请输入对方电子人号或手机号进行搜索";
            this.textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            // Caret at the start with nothing selected, so the placeholder is not highlighted.
            this.textBoxsearch.Select(0, 0);
            this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 31, 18);
            this.textBoxsearch.Location = new Point(31, 3);
            this.pictureBoxsearch.Visible = true;
            this.pictureBoxsearch.Location = new Point(13, 5);
        }

        /// <summary>
        /// The first click on the placeholder hides the magnifier and widens the text box to start
        /// at x 13. Clicks after that leave the typed text alone.
        /// </summary>
        private void textBoxsearch_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.textBoxsearch.Text == "请输入对方电子人号或手机号进行搜索")
            {
                this.pictureBoxsearch.Visible = false;
                // Must come before emptying Text. The TextChanged that follows then skips
                // BackToRaw, but it still goes on to create the clear button.
                this.Clicked = true;
                this.textBoxsearch.Text = "";
                this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 13, 18);
                this.textBoxsearch.Location = new Point(13, 3);
            }
        }

        /// <summary>
        /// Changes the clear button's image only while it exists.
        /// </summary>
        private void textBoxsearch_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (this.qingchu != null)
            {
                this.qingchu.Image = Resources.sheng_qing_chu_2;
            }
        }

        private void textBoxsearch_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (this.qingchu != null)
            {
                this.qingchu.Image = Resources.sheng_qing_chu_1;
            }
        }

        private void qingchu_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void qingchu_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Looks for memid.jpg in Func.imgpath first, then in Func.imagetemppath. A found file is
        /// decoded and copied into a new Bitmap inside using blocks, so the copy stays valid after
        /// the stream is closed. If opening or decoding fails, the default is returned and exit
        /// stays false.
        /// </summary>
        private Image GetUserImage(string memid, Image defaultiamge, ref bool exit)
        {
            exit = false;
            Image image = null;
            string filename = memid + ".jpg";
            bool imageFound = false;
            string path = System.IO.Path.Combine(Func.imgpath, filename);
            string path2 = System.IO.Path.Combine(Func.imagetemppath, filename);
            string imagePath = "";
            if (System.IO.File.Exists(path))
            {
                imageFound = true;
                imagePath = path;
            }
            else if (System.IO.File.Exists(path2))
            {
                imageFound = true;
                imagePath = path2;
            }

            if (imageFound)
            {
                try
                {
                    using (FileStream fileStream = System.IO.File.Open(imagePath, FileMode.Open))
                    using (Image loaded = Image.FromStream(fileStream))
                    {
                        image = new Bitmap(loaded);
                    }
                    exit = true;
                }
                catch
                {
                    image = defaultiamge;
                }
            }
            else
            {
                image = defaultiamge;
            }

            return image;
        }

        /// <summary>
        /// Restores the full list after the user empties the search text. Removing and re-adding
        /// chatListBox1 puts it at the end of Controls. Rows are rebuilt as in ShowUI, but UIState
        /// and the list's size and position are left as they are.
        /// </summary>
        private void BackToRaw()
        {
            this.Controls.Remove(this.chatListBox1);
            this.chatListBox1.Items.Clear();
            this.Controls.Add(this.chatListBox1);
            if (this.ListItem != null && this.ListItem.Count > 0)
            {
                this.chatListBox1.Items.Clear();
                for (int i = 0; i < this.ListItem.Count; i++)
                {
                    Image image = Resources.tian_jia_hao_you_1;
                    switch (ListItem[i].state)
                    {
                        case ChatListItem.NewFriendStatus.canadd:
                            image = Resources.tian_jia_hao_you_1;
                            break;
                        case ChatListItem.NewFriendStatus.canagree:
                            image = Resources.tong_yi_1;
                            break;
                        case ChatListItem.NewFriendStatus.haveAdded:
                            image = Resources.yi_tian_jia;
                            break;
                        case ChatListItem.NewFriendStatus.havesend:
                            image = Resources.yi_fa_song;
                            break;
                        default:
                            image = Resources.tian_jia_hao_you_1;
                            break;
                    }

                    string memid = ListItem[i].memid;
                    bool exit = false;
                    Image userImage = GetUserImage(memid, Resources.yong_hu_tou_xiang_xiao, ref exit);
                    if (exit)
                    {
                        if (imageList1.Images.ContainsKey(ListItem[i].memid))
                        {
                            this.imageList1.Images.RemoveByKey(ListItem[i].memid);
                        }

                        this.imageList1.Images.Add(ListItem[i].memid, userImage);
                        userImage = this.imageList1.Images[ListItem[i].memid];
                    }

                    ChatListItem chatListItem = new ChatListItem(ListItem[i].Name, ListItem[i].chatrecord, userImage, image, ListItemState.NewFriend, ListItem[i].memid, ListItem[i].state, exit);
                    this.chatListBox1.Items.Add(chatListItem);
                    this.chatListBox1.Visible = true;
                    this.pictureBoxnofriend.Visible = false;
                    this.label1.Visible = false;
                }
            }
            else
            {
                this.pictureBoxnofriend.Size = new Size(88, 88);
                this.pictureBoxnofriend.Image = Resources.zan_wu_jie_guo_wu_zi;
                this.pictureBoxnofriend.SizeMode = PictureBoxSizeMode.CenterImage;
                this.pictureBoxnofriend.Location = new Point((this.Width - this.pictureBoxnofriend.Width) / 2, (this.Height - 36 - this.pictureBoxnofriend.Height) / 2 + 36);
                this.label1.Location = new Point((this.Width - this.label1.Width) / 2, this.pictureBoxnofriend.Location.Y + this.pictureBoxnofriend.Height + 10);
                this.chatListBox1.Visible = false;
                this.pictureBoxnofriend.Visible = true;
                this.label1.Visible = true;
            }
        }

        /// <summary>
        /// Restores the placeholder and idle strip, detaches the clear button so qingchu is null
        /// again, then rebuilds the full list the same way as BackToRaw.
        /// </summary>
        private void PictureBoxqingchu_MouseClick(object sender, MouseEventArgs e)
        {
            // InitPanelSearch sets the same text again. Both assignments make TextChanged return
            // early, so no search runs.
            this.textBoxsearch.Text = "请输入对方电子人号或手机号进行搜索";
            this.InitPanelSearch();
            // The handlers are unhooked before removal so the dropped PictureBox keeps no
            // delegates pointing back at this control.
            if (this.qingchu != null && this.panelsearchsub.Controls.IndexOf(this.qingchu) != -1)
            {
                this.qingchu.MouseClick -= new MouseEventHandler(this.PictureBoxqingchu_MouseClick);
                this.qingchu.MouseEnter -= new EventHandler(this.qingchu_MouseEnter);
                this.qingchu.MouseLeave -= new EventHandler(this.qingchu_MouseLeave);
                this.panelsearchsub.Controls.Remove(this.qingchu);
                this.qingchu = null;
            }
            this.Controls.Remove(this.chatListBox1);
            this.chatListBox1.Items.Clear();
            this.Controls.Add(this.chatListBox1);
            if (this.ListItem != null && this.ListItem.Count > 0)
            {
                this.chatListBox1.Items.Clear();
                for (int i = 0; i < this.ListItem.Count; i++)
                {
                    Image image = Resources.tian_jia_hao_you_1;
                    switch (ListItem[i].state)
                    {
                        case ChatListItem.NewFriendStatus.canadd:
                            image = Resources.tian_jia_hao_you_1;
                            break;
                        case ChatListItem.NewFriendStatus.canagree:
                            image = Resources.tong_yi_1;
                            break;
                        case ChatListItem.NewFriendStatus.haveAdded:
                            image = Resources.yi_tian_jia;
                            break;
                        case ChatListItem.NewFriendStatus.havesend:
                            image = Resources.yi_fa_song;
                            break;
                        default:
                            image = Resources.tian_jia_hao_you_1;
                            break;
                    }

                    string memid = ListItem[i].memid;
                    bool exit = false;
                    Image userImage = GetUserImage(memid, Resources.yong_hu_tou_xiang_xiao, ref exit);
                    if (exit)
                    {
                        if (imageList1.Images.ContainsKey(ListItem[i].memid))
                        {
                            this.imageList1.Images.RemoveByKey(ListItem[i].memid);
                        }

                        this.imageList1.Images.Add(ListItem[i].memid, userImage);
                        userImage = this.imageList1.Images[ListItem[i].memid];
                    }

                    ChatListItem chatListItem = new ChatListItem(ListItem[i].Name, ListItem[i].chatrecord, userImage, image, ListItemState.NewFriend, ListItem[i].memid, ListItem[i].state, exit);
                    this.chatListBox1.Items.Add(chatListItem);
                    this.chatListBox1.Visible = true;
                    this.pictureBoxnofriend.Visible = false;
                    this.label1.Visible = false;
                }
            }
            else
            {
                this.pictureBoxnofriend.Size = new Size(88, 88);
                this.pictureBoxnofriend.Image = Resources.zan_wu_jie_guo_wu_zi;
                this.pictureBoxnofriend.SizeMode = PictureBoxSizeMode.CenterImage;
                this.pictureBoxnofriend.Location = new Point((this.Width - this.pictureBoxnofriend.Width) / 2, (this.Height - 36 - this.pictureBoxnofriend.Height) / 2 + 36);
                this.label1.Location = new Point((this.Width - this.label1.Width) / 2, this.pictureBoxnofriend.Location.Y + this.pictureBoxnofriend.Height + 10);
                this.chatListBox1.Visible = false;
                this.pictureBoxnofriend.Visible = true;
                this.label1.Visible = true;
            }
        }

        /// <summary>
        /// Drives the search. The placeholder is ignored, and empty text typed by the user brings
        /// back the full list. Any other text makes sure the clear button exists, then shows a
        /// search row followed by the matching entries.
        /// </summary>
        private void textBoxsearch_TextChanged(object sender, EventArgs e)
        {
            if (this.textBoxsearch.Text == "请输入对方电子人号或手机号进行搜索")
            {
                return;
            }
            // Empty text with Clicked unset means the user deleted the query rather than clicking
            // the placeholder away.
            if (string.IsNullOrEmpty(this.textBoxsearch.Text) && !this.Clicked)
            {
                this.Clicked = false;
                this.BackToRaw();
                return;
            }
            this.Clicked = false;
            // The clear button sits 29 pixels in from the inner box's right edge: x 545 in a
            // 574-wide box. The text box narrows to 574-55 = 519 so it does not run under the
            // button.
            if (this.qingchu == null)
            {
                this.textBoxsearch.ForeColor = Color.Black;
                this.qingchu = new PictureBox();
                this.qingchu.Size = new Size(16, 16);
                this.qingchu.Image = Resources.sheng_qing_chu_1;
                this.qingchu.Margin = new Padding(0, 0, 0, 0);
                this.panelsearchsub.Controls.Add(this.qingchu);
                this.qingchu.Location = new Point(this.panelsearchsub.Width - 29, 4);
                this.qingchu.Visible = true;
                this.qingchu.MouseClick += new MouseEventHandler(this.PictureBoxqingchu_MouseClick);
                this.qingchu.MouseEnter += new EventHandler(this.qingchu_MouseEnter);
                this.qingchu.MouseLeave += new EventHandler(this.qingchu_MouseLeave);
                this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new Point(13, 3);
            }
            // If text is typed in front of the placeholder, for example "ab" followed by the
            // placeholder, everything from the first "请输入" on is cut, leaving "ab", and the caret
            // moves to the end. Setting Text re-enters this handler with the trimmed text. When
            // "请输入" is at index 0 nothing is trimmed and the whole text is searched.
            if (this.textBoxsearch.Text.Contains("请输入"))
            {
                int placeholderIndex = this.textBoxsearch.Text.IndexOf("请输入");
                if (placeholderIndex != 0)
                {
                    this.textBoxsearch.Text = this.textBoxsearch.Text.Substring(0, placeholderIndex);
                    this.textBoxsearch.Select(this.textBoxsearch.TextLength, 0);
                    this.textBoxsearch.ScrollToCaret();
                }
            }
            string keyword = this.textBoxsearch.Text;
            if (!string.IsNullOrEmpty(keyword))
            {
                this.textBoxsearch.ForeColor = Color.Black;
                if (this.panelsearchsub.Controls.IndexOf(this.qingchu) == -1)
                {
                    this.panelsearchsub.Controls.Add(this.qingchu);
                }
                this.qingchu.Location = new Point(this.panelsearchsub.Width - 29, 4);
                this.qingchu.Visible = true;
                this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new Point(13, 3);
                // The first row is always the search entry carrying the keyword, whether or not
                // any entries match after it.
                this.chatListBox1.Items.Clear();
                this.chatListBox1.Init();
                this.chatListBox1.Init();
                ChatListItem chatListItem = new ChatListItem("搜索电子人号/手机号：" + keyword, Resources.search, ListItemState.Search, keyword);
                this.chatListBox1.Items.Add(chatListItem);
                if (this.ListItem != null && this.ListItem.Count > 0)
                {
                    for (int i = 0; i < this.ListItem.Count; i++)
                    {
                        // The memid must contain the keyword exactly as typed, but the name match
                        // ignores case through ToUpper: keyword "ab" matches the name "xAB1".
                        if (this.ListItem[i].memid.Contains(keyword) || this.ListItem[i].Name.ToUpper().Contains(keyword.ToUpper()))
                        {
                            Image image = Resources.tian_jia_hao_you_1;
                            switch (ListItem[i].state)
                            {
                                case ChatListItem.NewFriendStatus.canadd:
                                    image = Resources.tian_jia_hao_you_1;
                                    break;
                                case ChatListItem.NewFriendStatus.canagree:
                                    image = Resources.tong_yi_1;
                                    break;
                                case ChatListItem.NewFriendStatus.haveAdded:
                                    image = Resources.yi_tian_jia;
                                    break;
                                case ChatListItem.NewFriendStatus.havesend:
                                    image = Resources.yi_fa_song;
                                    break;
                                default:
                                    image = Resources.tian_jia_hao_you_1;
                                    break;
                            }

                            string memid = ListItem[i].memid;
                            bool exit = false;
                            Image userImage = GetUserImage(memid, Resources.yong_hu_tou_xiang_xiao, ref exit);
                            if (exit)
                            {
                                if (imageList1.Images.ContainsKey(ListItem[i].memid))
                                {
                                    this.imageList1.Images.RemoveByKey(ListItem[i].memid);
                                }

                                this.imageList1.Images.Add(ListItem[i].memid, userImage);
                                userImage = this.imageList1.Images[ListItem[i].memid];
                            }

                            ChatListItem chatListItem2 = new ChatListItem(ListItem[i].Name, ListItem[i].chatrecord, userImage, image, ListItemState.NewFriend, ListItem[i].memid, ListItem[i].state, exit);
                            this.chatListBox1.Items.Add(chatListItem2);
                        }
                    }
                }
                // The list is shown even when it holds only the search row. UIState is not
                // changed, so Paint keeps the body layout ShowUI last chose.
                this.chatListBox1.Visible = true;
                this.chatListBox1.Size = new Size(this.Width, this.Height - 36);
                this.chatListBox1.Location = new Point(0, 36);
                this.pictureBoxnofriend.Visible = false;
                this.label1.Visible = false;
            }
        }

        /// <summary>
        /// Re-applies positions on every repaint, which is how the layout follows resizes. With a
        /// clear button the text box leaves room for it. Without one, a hidden magnifier gives the
        /// text box the wide x 13 layout and empties it, and a visible magnifier restores the idle
        /// x 31 layout.
        /// </summary>
        private void NewFriend_Paint(object sender, PaintEventArgs e)
        {
            this.panelsearch.Size = new Size(this.Width, 36);
            this.panelsearch.Location = new Point(0, 0);
            this.panelsearchsub.Size = new Size(this.Width - 26, 24);
            this.panelsearchsub.Location = new Point(13, 6);
            if (this.qingchu != null)
            {
                this.qingchu.Size = new Size(16, 16);
                this.qingchu.Margin = new Padding(0, 0, 0, 0);
                this.qingchu.Location = new Point(this.panelsearchsub.Width - 29, 4);
                this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new Point(13, 3);
            }
            else
            {
                if (!this.pictureBoxsearch.Visible)
                {
                    this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 13, 18);
                    this.textBoxsearch.Location = new Point(13, 3);
                    this.textBoxsearch.Text = "";
                }
                else
                {
                    this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 31, 18);
                    this.textBoxsearch.Location = new Point(31, 3);
                    this.pictureBoxsearch.Location = new Point(13, 5);
                }
            }
            // Only the view named by UIState is laid out again. NoResult returns before the list
            // box is touched.
            if (UIState == NewFriend2.ShowState.NoResult)
            {
                this.pictureBoxnofriend.Size = new Size(88, 88);
                this.pictureBoxnofriend.SizeMode = PictureBoxSizeMode.CenterImage;
                this.pictureBoxnofriend.Location = new Point((this.Width - this.pictureBoxnofriend.Width) / 2, (this.Height - 36 - this.pictureBoxnofriend.Height) / 2 + 36);
                this.label1.Location = new Point((this.Width - this.label1.Width) / 2, this.pictureBoxnofriend.Location.Y + this.pictureBoxnofriend.Height + 10);
                return;
            }
            if (UIState == NewFriend2.ShowState.Normal)
            {
                this.chatListBox1.Size = new Size(this.Width, this.Height - 36);
                this.chatListBox1.Location = new Point(0, 36);
            }
        }

        /// <summary>
        /// Hover, press and release switch the magnifier between three resource images.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxsearch.Image = Resources.tong_xun_lu_sou_suo_an_niu_2;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxsearch.Image = Resources.tong_xun_lu_sou_suo_an_niu_1;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxsearch.Image = Resources.tong_xun_lu_sou_suo_an_niu_3;
        }

        /// <summary>
        /// On release the body becomes a 60 by 16 picture centred under the strip. For 600 by 542
        /// it sits at x 270, y (542-36-16)/2+36 = 281. The list box, label and picture are taken
        /// out of Controls and only the picture is added back. BackToRaw and the clear button
        /// re-add the list box, but nothing here re-adds the label.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxsearch.Image = Resources.tong_xun_lu_sou_suo_an_niu_1;
            if (this.Controls.Contains(this.chatListBox1))
            {
                this.Controls.Remove(this.chatListBox1);
            }
            if (this.Controls.Contains(this.label1))
            {
                this.Controls.Remove(this.label1);
            }
            if (this.Controls.Contains(this.pictureBoxnofriend))
            {
                this.Controls.Remove(this.pictureBoxnofriend);
            }
            this.pictureBoxnofriend.Image = Resources.san_ge_dian;
            this.pictureBoxnofriend.Visible = true;
            this.pictureBoxnofriend.Size = new Size(60, 16);
            this.pictureBoxnofriend.Location = new Point((this.Width - this.pictureBoxnofriend.Width) / 2, (this.Height - this.panelsearch.Height - this.pictureBoxnofriend.Height) / 2 + this.panelsearch.Location.Y + this.panelsearch.Height);
            this.Controls.Add(this.pictureBoxnofriend);
        }

        /// <summary>
        /// Runs InitPanelSearch once the control loads, so the strip uses the final Width and the
        /// designer's text is replaced by the placeholder.
        /// </summary>
        private void NewFriend_Load(object sender, EventArgs e)
        {
            this.InitPanelSearch();
        }

        /// <summary>
        /// components owns imageList1, so disposing it also releases the cached avatars. The base
        /// class disposes child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls, sets design-time values for a 600 by 542 control, and wires
        /// the text box, Load and Paint handlers. The constructors, SetUIFont and InitPanelSearch
        /// later override many of these sizes, colours, fonts and texts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(NewFriend2));
            this.label1 = new Label();
            this.pictureBoxnofriend = new PictureBox();
            this.chatListBox1 = new ChatListBox();
            this.panelsearch = new Panel();
            this.panelsearchsub = new Panel();
            this.textBoxsearch = new TextBox();
            this.pictureBoxsearch = new PictureBox();
            this.imageList1 = new ImageList(this.components);
            ((ISupportInitialize)this.pictureBoxnofriend).BeginInit();
            this.panelsearch.SuspendLayout();
            this.panelsearchsub.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxsearch).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 10f);
            this.label1.Location = new Point(168, 519);
            this.label1.Margin = new Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(348, 20);
            this.label1.TabIndex = 6;
            this.label1.Text = "暂无手机联系人和好友申请,不如主动去搜索一下吧：）";
            this.pictureBoxnofriend.Image = Resources.fang_da_jing;
            this.pictureBoxnofriend.Location = new Point(106, 509);
            this.pictureBoxnofriend.Name = "pictureBoxnofriend";
            this.pictureBoxnofriend.Size = new Size(37, 30);
            this.pictureBoxnofriend.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxnofriend.TabIndex = 5;
            this.pictureBoxnofriend.TabStop = false;
            this.chatListBox1.Add1 = null;
            this.chatListBox1.Add2 = null;
            this.chatListBox1.Add3 = null;
            this.chatListBox1.Agree1 = null;
            this.chatListBox1.Agree2 = null;
            this.chatListBox1.Agree3 = null;
            this.chatListBox1.BackColor = Color.White;
            this.chatListBox1.ColorLetterFore = Color.Gainsboro;
            this.chatListBox1.ColorLineetter = Color.FromArgb(140, 140, 140);
            this.chatListBox1.DoNotConcerd = null;
            this.chatListBox1.ForeColor = Color.DarkOrange;
            this.chatListBox1.Guanzhu1 = null;
            this.chatListBox1.GuanZhu2 = null;
            this.chatListBox1.GuanZhu3 = null;
            this.chatListBox1.HaveAdded = null;
            this.chatListBox1.HaveConcerd = null;
            this.chatListBox1.HaveSended = null;
            this.chatListBox1.ImageChatTop = null;
            this.chatListBox1.ImageDepartment = null;
            this.chatListBox1.ImageNotDisturb = null;
            this.chatListBox1.ImageSpecial = null;
            this.chatListBox1.ItemColor = Color.FromArgb(247, 247, 247);
            this.chatListBox1.ItemMouseDownColor = Color.Empty;
            this.chatListBox1.ItemMouseOnColor = Color.FromArgb(206, 243, 246);
            this.chatListBox1.ItemSelectColor = Color.FromArgb(165, 233, 238);
            this.chatListBox1.LeaveEnabled = true;
            this.chatListBox1.Location = new Point(0, 97);
            this.chatListBox1.Margin = new Padding(0);
            this.chatListBox1.Name = "chatListBox1";
            this.chatListBox1.ScrollBackColor = Color.Empty;
            this.chatListBox1.ScrollChannelColor = Color.White;
            this.chatListBox1.ScrollSliderDefaultColor = Color.FromArgb(229, 229, 229);
            this.chatListBox1.ScrollSliderDownColor = Color.FromArgb(219, 219, 219);
            this.chatListBox1.ScrollSliderInColor = Color.FromArgb(235, 235, 235);
            this.chatListBox1.Size = new Size(600, 409);
            this.chatListBox1.SlectedStatus1 = null;
            this.chatListBox1.SlectedStatus2 = null;
            this.chatListBox1.SlectedStatus3 = null;
            this.chatListBox1.SlectedStatus4 = null;
            this.chatListBox1.SlectedStatus5 = null;
            this.chatListBox1.SlectedStatus6 = null;
            this.chatListBox1.TabIndex = 2;
            this.chatListBox1.Text = "chatListBox1";
            this.panelsearch.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.panelsearch.Controls.Add(this.panelsearchsub);
            this.panelsearch.Location = new Point(0, 0);
            this.panelsearch.Margin = new Padding(0);
            this.panelsearch.Name = "panelsearch";
            this.panelsearch.Size = new Size(600, 36);
            this.panelsearch.TabIndex = 7;
            this.panelsearchsub.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.panelsearchsub.BackColor = Color.White;
            this.panelsearchsub.Controls.Add(this.textBoxsearch);
            this.panelsearchsub.Controls.Add(this.pictureBoxsearch);
            this.panelsearchsub.Location = new Point(13, 6);
            this.panelsearchsub.Margin = new Padding(0);
            this.panelsearchsub.Name = "panelsearchsub";
            this.panelsearchsub.Size = new Size(574, 24);
            this.panelsearchsub.TabIndex = 0;
            this.textBoxsearch.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.textBoxsearch.BorderStyle = BorderStyle.None;
            this.textBoxsearch.Font = new Font("微软雅黑", 10f);
            this.textBoxsearch.Location = new Point(31, 2);
            this.textBoxsearch.Margin = new Padding(0);
            this.textBoxsearch.Name = "textBoxsearch";
            this.textBoxsearch.Size = new Size(543, 18);
            this.textBoxsearch.TabIndex = 2;
            this.textBoxsearch.Text = "搜索人员";
            this.textBoxsearch.MouseClick += new MouseEventHandler(this.textBoxsearch_MouseClick);
            this.textBoxsearch.TextChanged += new EventHandler(this.textBoxsearch_TextChanged);
            this.textBoxsearch.MouseEnter += new EventHandler(this.textBoxsearch_MouseEnter);
            this.textBoxsearch.MouseLeave += new EventHandler(this.textBoxsearch_MouseLeave);
            this.pictureBoxsearch.Image = (Image)componentResourceManager.GetObject("pictureBoxsearch.Image");
            this.pictureBoxsearch.Location = new Point(13, 5);
            this.pictureBoxsearch.Margin = new Padding(0);
            this.pictureBoxsearch.Name = "pictureBoxsearch";
            this.pictureBoxsearch.Size = new Size(13, 14);
            this.pictureBoxsearch.TabIndex = 1;
            this.pictureBoxsearch.TabStop = false;
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new Size(38, 38);
            this.imageList1.TransparentColor = Color.Transparent;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            base.Controls.Add(this.panelsearch);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.pictureBoxnofriend);
            base.Controls.Add(this.chatListBox1);
            base.Margin = new Padding(0);
            base.Name = "NewFriend2";
            base.Size = new Size(600, 542);
            base.Load += new EventHandler(this.NewFriend_Load);
            base.Paint += new PaintEventHandler(this.NewFriend_Paint);
            ((ISupportInitialize)this.pictureBoxnofriend).EndInit();
            this.panelsearch.ResumeLayout(false);
            this.panelsearchsub.ResumeLayout(false);
            this.panelsearchsub.PerformLayout();
            ((ISupportInitialize)this.pictureBoxsearch).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The two body layouts the control can be in; UIState holds the current one.
        /// </summary>
        private enum ShowState
        {
            NoResult,
            Normal
        }
    }
}

/*
 * Shows the user's groups as a panel with four display states: a loading spinner, a failure
 * picture, an empty notice with a create link, or a searchable list. The constructor and Init turn
 * an integer state and the group list into UIState, and InitUI then shows the controls for that
 * state and fills chatListBox1. Type "1" groups go under one header item and type "0" groups under
 * another. Typing in textBoxsearch filters the list by id or name, while the clear button or an
 * emptied box rebuilds the full list through BackToRaw. Clicks on items, the create link or the
 * create panel are raised as ClickSend, and the Paint handler lays the controls out again on every
 * paint according to UIState.
 */
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using solnotra.CustomControl;
using solnotra.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace solnotra.RightPanel
{
    public class MyGroup : UserControl
    {
        /// <summary>
        /// The state argument means: negative is still loading, zero is fetch failed, positive is
        /// data received. A positive state with a null or empty list becomes NoResult. For example,
        /// state 1 with three groups gives Normal and a full, unfiltered list, because InitUI is
        /// given an empty keyword.
        /// </summary>
        public MyGroup(List<Func.GroupInfo> groupinfo, int state)
        {
            this.InitializeComponent();
            this.SetUIFont();
            // These styles make the control paint itself double-buffered. ResizeRedraw repaints on
            // every resize, so MyGroup_Paint, which repositions all children, runs after each size
            // change.
            base.SetStyle(ControlStyles.ResizeRedraw, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Each colour channel is parsed from a two-digit hex string; for example "1e" parses
            // to 30. label2_MouseLeave restores this same colour after hover.
            this.label2.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.labelnogroup.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            this.chatListBox1.BackColor = Color.White;
            this.chatListBox1.ItemColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            this.chatListBox1.ItemMouseOnColor = Color.FromArgb(Convert.ToInt32("f1", 16), Convert.ToInt32("fb", 16), Convert.ToInt32("fd", 16));
            this.chatListBox1.ItemSelectColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f9", 16));
            this.chatListBox1.ColorLineetter = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.chatListBox1.ColorLetterFore = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            // ClickItem is the only path from list item clicks to the ClickSend event.
            this.chatListBox1.ClickImage += new ChatListBox.ClickEventHandler(this.ClickItem);
            this.chatListBox1.ItemMouseDownColor = Color.FromArgb(Convert.ToInt32("d6", 16), Convert.ToInt32("e0", 16), Convert.ToInt32("e1", 16));
            this.chatListBox1.SlectedStatus1 = Resources.lie_biao_xin_zheng_1;
            this.chatListBox1.SlectedStatus2 = Resources.lie_biao_xin_zheng_2;
            this.chatListBox1.SlectedStatus3 = Resources.lie_biao_xin_zheng_3;
            this.chatListBox1.EnterFocus = true;
            // The field holds the caller's list reference. Every later rebuild (InitUI, BackToRaw,
            // search filtering) reads from it.
            this.MyGroupInfo = groupinfo;
            if (state < 0)
            {
                this.UIState = MyGroup.ShowState.Loading;
            }
            else if (state == 0)
            {
                this.UIState = MyGroup.ShowState.GetFailed;
            }
            else if (groupinfo == null || groupinfo.Count == 0)
            {
                this.UIState = MyGroup.ShowState.NoResult;
            }
            else
            {
                this.UIState = MyGroup.ShowState.Normal;
            }
            this.InitUI("");
        }

        /// <summary>
        /// Every raise in this class checks for null first, so having no subscribers only means
        /// clicks do nothing.
        /// </summary>
        public event MyGroup.ClickEventHandler ClickSend;

        /// <summary>
        /// Re-applies the same state mapping as the constructor but keeps any real search text, so
        /// new data arrives already filtered. Exceptions are written to the log only when
        /// Func.LogErrorWrite is set; otherwise they are swallowed.
        /// </summary>
        public void Init(List<Func.GroupInfo> groupinfo, int state)
        {
            try
            {
                this.imageList1.Images.Clear();
                string keyword = "";
                this.MyGroupInfo = groupinfo;
                if (state < 0)
                {
                    this.UIState = MyGroup.ShowState.Loading;
                }
                else if (state == 0)
                {
                    this.UIState = MyGroup.ShowState.GetFailed;
                }
                else if (groupinfo == null || groupinfo.Count == 0)
                {
                    this.UIState = MyGroup.ShowState.NoResult;
                }
                else
                {
                    // Text that contains the first two characters of the placeholder counts as the
                    // placeholder still showing, so no keyword is kept.
                    if (!string.IsNullOrEmpty(this.textBoxsearch.Text) && !this.textBoxsearch.Text.Contains("搜索"))
                    {
                        keyword = this.textBoxsearch.Text;
                    }
                    this.UIState = MyGroup.ShowState.Normal;
                }
                this.InitUI(keyword);
                // imageList1 only passes images through to resize them and is emptied after every
                // rebuild.
                this.imageList1.Images.Clear();
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   MyGroupInit:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Only resets the search bar to its placeholder look; the list and UIState are left
        /// unchanged.
        /// </summary>
        public void Init()
        {
            this.InitPanelSearch();
        }

        /// <summary>
        /// This is the inverse of the state mapping: Loading gives -1 and GetFailed gives 0. Both
        /// NoResult and Normal give 1, so passing the result back into Init lets the list itself
        /// decide between them.
        /// </summary>
        public int GetQuerying()
        {
            if (this.UIState == MyGroup.ShowState.Loading)
            {
                return -1;
            }
            if (this.UIState == MyGroup.ShowState.GetFailed)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Each incoming image is sent through imageList1, which scales it to 38x38 at 32-bit
        /// depth, and then passed to chatListBox1 under its original key. Any exception, including
        /// a null dictionary, is silently ignored.
        /// </summary>
        public void UpdateMyGroupImage(Dictionary<string, Image> listimg)
        {
            try
            {
                // Maps each key to its scaled image. Dictionary keys are unique, so the
                // ContainsKey check below never skips an entry after the Clear.
                Dictionary<string, Image> dictionary = new Dictionary<string, Image>();
                if (this.imageList1 == null)
                {
                    this.imageList1 = new ImageList();
                }
                else
                {
                    this.imageList1.Images.Clear();
                }
                foreach (string imageKey in listimg.Keys)
                {
                    if (!this.imageList1.Images.ContainsKey(imageKey))
                    {
                        this.imageList1.Images.Add(imageKey, listimg[imageKey]);
                        Image image = this.imageList1.Images[imageKey];
                        dictionary.Add(imageKey, image);
                    }
                }
                this.chatListBox1.UpdateHeadImage(dictionary);
                this.imageList1.Images.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// AutoScaleMode is turned off so that the pixel-based layout in this class is not
        /// rescaled. The fonts are given in pixels, not points, so 12 and 14 are exact pixel
        /// heights.
        /// </summary>
        private void SetUIFont()
        {
            base.AutoScaleMode = AutoScaleMode.None;
            this.textBoxsearch.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.labelnogroup.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.label2.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        }

        /// <summary>
        /// Enables scrolling and gives the list focus while the pointer moves over it, so mouse
        /// wheel input reaches the list.
        /// </summary>
        private void ChatListBox_MouseMove(object sender, MouseEventArgs e)
        {
            this.chatListBox1.VScrollEnabled = true;
            if (!this.chatListBox1.Focused)
            {
                this.chatListBox1.Focus();
            }
        }

        /// <summary>
        /// Exactly one of the four state branches runs. Each branch hides the controls of the other
        /// states before showing its own. The Loading, GetFailed and NoResult branches return
        /// early, after the list and images were already cleared at the top.
        /// </summary>
        private void InitUI(string searchtext)
        {
            this.chatListBox1.Items.Clear();
            this.imageList1.Images.Clear();
            if (this.UIState == MyGroup.ShowState.Loading)
            {
                this.panelsearch.Visible = false;
                this.chatListBox1.Visible = false;
                this.pictureBoxfailed.Visible = false;
                this.labelnogroup.Visible = false;
                this.pictureBoxnogroup.Visible = false;
                this.panelcreate.Visible = false;
                // The spinner is created once and kept; later Loading states only reactivate and
                // recenter it.
                if (this.Loading == null)
                {
                    this.Loading = new LoadingCircle();
                    this.Loading.Size = new Size(this.LoadingSize, this.LoadingSize);
                    this.Loading.StylePreset = LoadingCircle.StylePresets.IE7;
                    this.Loading.OuterCircleRadius = 10;
                    this.Loading.NumberSpoke = 10;
                    this.Loading.InnerCircleRadius = 8;
                    base.Controls.Add(this.Loading);
                }
                this.Loading.Active = true;
                this.Loading.Visible = true;
                // Centred in the whole control; at the designer size of 600x542 a 25 px spinner
                // lands at (287, 258).
                this.Loading.Location = new Point((base.Width - this.Loading.Width) / 2, (base.Height - this.Loading.Height) / 2);
                return;
            }
            if (this.UIState == MyGroup.ShowState.GetFailed)
            {
                if (this.Loading != null)
                {
                    this.Loading.Active = false;
                    this.Loading.Visible = false;
                }
                this.pictureBoxfailed.Visible = true;
                this.chatListBox1.Visible = false;
                this.pictureBoxnogroup.Visible = false;
                this.panelcreate.Visible = false;
                this.labelnogroup.Visible = false;
                this.panelsearch.Visible = false;
                return;
            }
            if (this.UIState == MyGroup.ShowState.NoResult)
            {
                if (this.Loading != null)
                {
                    this.Loading.Active = false;
                    this.Loading.Visible = false;
                }
                this.pictureBoxfailed.Visible = false;
                this.pictureBoxnogroup.Visible = true;
                this.labelnogroup.Visible = true;
                this.panelcreate.Visible = true;
                // Positions are centred in the area below the 36 px search bar. At 600x542 the 88
                // px picture sits at x 256, y (542-36-88)/2+36 = 245. The label then goes 10 px
                // below the picture, and the create panel 5 px below the label.
                this.pictureBoxnogroup.Size = new Size(88, 88);
                this.pictureBoxnogroup.Image = Resources.zan_wu_jie_guo_wu_zi;
                this.pictureBoxnogroup.SizeMode = PictureBoxSizeMode.CenterImage;
                this.pictureBoxnogroup.Location = new Point((base.Width - this.pictureBoxnogroup.Width) / 2, (base.Height - 36 - this.pictureBoxnogroup.Height) / 2 + 36);
                this.labelnogroup.Location = new Point((base.Width - this.labelnogroup.Width) / 2, this.pictureBoxnogroup.Location.Y + this.pictureBoxnogroup.Height + 10);
                this.chatListBox1.Visible = false;
                this.panelsearch.Visible = false;
                this.panelcreate.Visible = true;
                this.panelcreate.Location = new Point((base.Width - this.panelcreate.Width) / 2, this.labelnogroup.Location.Y + this.labelnogroup.Height + 5);
                return;
            }
            if (this.UIState == MyGroup.ShowState.Normal)
            {
                if (this.Loading != null)
                {
                    this.Loading.Active = false;
                    this.Loading.Visible = false;
                }
                this.panelsearch.Visible = true;
                this.pictureBoxfailed.Visible = false;
                this.pictureBoxnogroup.Visible = false;
                this.labelnogroup.Visible = false;
                this.panelcreate.Visible = false;
                this.chatListBox1.Visible = true;
                // The list fills everything under the 36 px search bar, so 600x542 gives a 600x506
                // list.
                this.chatListBox1.Size = new Size(base.Width, base.Height - 36);
                this.chatListBox1.Location = new Point(0, 36);
                this.chatListBox1.Items.Clear();
                // The search branch adds matching groups with no header items. It matches the
                // current box text, not the parameter, so the two must agree, which Init ensures.
                // The matching is case-sensitive for both the id and the name.
                if (!string.IsNullOrEmpty(searchtext))
                {
                    foreach (Func.GroupInfo item in this.MyGroupInfo)
                    {
                        if (item.groupId.Contains(this.textBoxsearch.Text) || item.groupName.Contains(this.textBoxsearch.Text))
                        {
                            bool HaveHead = false;
                            // Func.GetUserImage gets the group id and the default group picture,
                            // and reports through HaveHead whether it found a real one. Only a
                            // real picture is sent through imageList1 to be scaled to 38x38.
                            Image userImage = Func.GetUserImage(item.groupId, Resources.qun_mo_ren_38X38, ref HaveHead);
                            if (HaveHead)
                            {
                                // Removing an existing entry first keeps one image per key. The
                                // lookup on the next line then returns this group's image even if
                                // the same id appears twice in MyGroupInfo.
                                if (this.imageList1.Images.ContainsKey(item.groupId))
                                {
                                    this.imageList1.Images.RemoveByKey(item.groupId);
                                }
                                this.imageList1.Images.Add(item.groupId, userImage);
                                userImage = this.imageList1.Images[item.groupId];
                            }
                            ChatListItem chatListItem = new ChatListItem(item.groupName, item.groupId, userImage, ListItemState.Enter, item.groupId, HaveHead);
                            this.chatListBox1.Items.Add(chatListItem);
                        }
                    }
                }
                else
                {
                    // The first header is added only when at least one type "1" group exists.
                    if (this.MyGroupInfo.Where((Func.GroupInfo item) => item.type == "1").FirstOrDefault<Func.GroupInfo>() != null)
                    {
                        ChatListItem item2 = new ChatListItem("部门群", ListItemState.EnterState1);
                        this.chatListBox1.Items.Add(item2);
                    }
                    this.imageList1.Images.Clear();
                    // The unfiltered view lists only types "1" and "0"; a group of any other type
                    // appears only in search results.
                    for (int i = 0; i < this.MyGroupInfo.Count; i++)
                    {
                        if (this.MyGroupInfo[i].type == "1")
                        {
                            bool HaveHead2 = false;
                            Image userImage2 = Func.GetUserImage(this.MyGroupInfo[i].groupId, Resources.qun_mo_ren_38X38, ref HaveHead2);
                            if (HaveHead2)
                            {
                                if (this.imageList1.Images.ContainsKey(this.MyGroupInfo[i].groupId))
                                {
                                    this.imageList1.Images.RemoveByKey(this.MyGroupInfo[i].groupId);
                                }
                                this.imageList1.Images.Add(this.MyGroupInfo[i].groupId, userImage2);
                                userImage2 = this.imageList1.Images[this.MyGroupInfo[i].groupId];
                            }
                            ChatListItem chatListItem2 = new ChatListItem(this.MyGroupInfo[i].groupName, this.MyGroupInfo[i].groupId, userImage2, ListItemState.Enter, this.MyGroupInfo[i].groupId, HaveHead2);
                            this.chatListBox1.Items.Add(chatListItem2);
                        }
                    }
                    // Unlike the first header, this header is added even when no type "0" group
                    // exists. Its ImageClick picture is the same resource set as SlectedStatus1 in
                    // the constructor.
                    ChatListItem chatListItem3 = new ChatListItem("普通群", ListItemState.EnterState2);
                    chatListItem3.ImageClick = Resources.lie_biao_xin_zheng_1;
                    this.chatListBox1.Items.Add(chatListItem3);
                    for (int j = 0; j < this.MyGroupInfo.Count; j++)
                    {
                        if (this.MyGroupInfo[j].type == "0")
                        {
                            bool HaveHead3 = false;
                            Image userImage3 = Func.GetUserImage(this.MyGroupInfo[j].groupId, Resources.qun_mo_ren_38X38, ref HaveHead3);
                            if (HaveHead3)
                            {
                                if (this.imageList1.Images.ContainsKey(this.MyGroupInfo[j].groupId))
                                {
                                    this.imageList1.Images.RemoveByKey(this.MyGroupInfo[j].groupId);
                                }
                                this.imageList1.Images.Add(this.MyGroupInfo[j].groupId, userImage3);
                                userImage3 = this.imageList1.Images[this.MyGroupInfo[j].groupId];
                            }
                            ChatListItem chatListItem4 = new ChatListItem(this.MyGroupInfo[j].groupName, this.MyGroupInfo[j].groupId, userImage3, ListItemState.Enter, this.MyGroupInfo[j].groupId, HaveHead3);
                            this.chatListBox1.Items.Add(chatListItem4);
                        }
                    }
                }
            }
            this.imageList1.Images.Clear();
        }

        /// <summary>
        /// Puts the search bar back into placeholder mode: grey placeholder text, a visible search
        /// icon, and a text box shifted 31 px right to make room for the icon. With a 600 px
        /// control, the inner panel is 574 wide at x 13 and the text box is 543 wide. If Text
        /// changes here, TextChanged runs, but it does no filtering because the text contains the
        /// placeholder.
        /// </summary>
        private void InitPanelSearch()
        {
            this.panelsearch.Size = new Size(base.Width, 36);
            this.panelsearch.Location = new Point(0, 0);
            this.panelsearch.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.panelsearchsub.BackColor = Color.White;
            this.panelsearchsub.Size = new Size(base.Width - 26, 24);
            this.panelsearchsub.Location = new Point(13, 6);
            this.textBoxsearch.BackColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            this.textBoxsearch.Text = "搜索群组";
            this.textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            this.textBoxsearch.Select(0, 0);
            this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 31, 18);
            this.textBoxsearch.Location = new Point(31, 3);
            this.pictureBoxsearch.Visible = true;
            this.pictureBoxsearch.Location = new Point(13, 5);
        }

        /// <summary>
        /// Acts only while the placeholder is showing. Click1 is set before the text is emptied, so
        /// the TextChanged raised for "" skips the BackToRaw path and creates the clear button
        /// instead. The same handler is wired to clicks on panelsearchsub and pictureBoxsearch.
        /// </summary>
        private void textBoxsearch_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.textBoxsearch.Text == "搜索群组")
            {
                this.pictureBoxsearch.Visible = false;
                this.Click1 = true;
                this.textBoxsearch.Text = "";
                this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 13, 18);
                this.textBoxsearch.Location = new Point(13, 3);
            }
        }

        private void textBoxsearch_MouseEnter(object sender, EventArgs e)
        {
            base.Cursor = Cursors.IBeam;
            // qingchu exists only while a search is active, so the hover picture swap is skipped
            // otherwise.
            if (this.qingchu != null)
            {
                this.qingchu.Image = Resources.qing_chu_2;
            }
        }

        private void textBoxsearch_MouseLeave(object sender, EventArgs e)
        {
            base.Cursor = Cursors.Arrow;
            if (this.qingchu != null)
            {
                this.qingchu.Image = Resources.qing_chu_1;
            }
        }

        private void qingchu_MouseEnter(object sender, EventArgs e)
        {
            base.Cursor = Cursors.Hand;
        }

        private void qingchu_MouseLeave(object sender, EventArgs e)
        {
            base.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// InitPanelSearch must run while qingchu is still set. Otherwise the TextChanged raised by
        /// restoring the placeholder would find qingchu null and build a new clear button. Its
        /// handlers are then detached and it is removed, so the next edit creates a fresh one.
        /// </summary>
        private void PictureBoxqingchu_MouseClick(object sender, MouseEventArgs e)
        {
            this.InitPanelSearch();
            if (this.qingchu != null)
            {
                if (this.panelsearchsub.Controls.IndexOf(this.qingchu) != -1)
                {
                    this.qingchu.MouseClick -= this.PictureBoxqingchu_MouseClick;
                    this.qingchu.MouseEnter -= this.qingchu_MouseEnter;
                    this.qingchu.MouseLeave -= this.qingchu_MouseLeave;
                    this.panelsearchsub.Controls.Remove(this.qingchu);
                    this.qingchu = null;
                }
            }
            this.BackToRaw();
        }

        /// <summary>
        /// Rebuilds the full grouped list, the same way as the unfiltered branch of InitUI, but
        /// leaves UIState and the visibility of the other controls unchanged. chatListBox1 is taken
        /// out of the Controls collection while it is refilled and added back at the end.
        /// </summary>
        private void BackToRaw()
        {
            if (base.Controls.Contains(this.chatListBox1))
            {
                base.Controls.Remove(this.chatListBox1);
            }
            this.chatListBox1.Items.Clear();
            this.chatListBox1.Init();
            this.imageList1.Images.Clear();
            if (this.MyGroupInfo.Where((Func.GroupInfo item) => item.type == "1").FirstOrDefault<Func.GroupInfo>() != null)
            {
                ChatListItem item = new ChatListItem("部门群", ListItemState.EnterState1);
                this.chatListBox1.Items.Add(item);
            }
            for (int i = 0; i < this.MyGroupInfo.Count; i++)
            {
                if (this.MyGroupInfo[i].type == "1")
                {
                    bool HaveHead = false;
                    Image userImage = Func.GetUserImage(this.MyGroupInfo[i].groupId, Resources.qun_mo_ren_38X38, ref HaveHead);
                    if (HaveHead)
                    {
                        if (this.imageList1.Images.ContainsKey(this.MyGroupInfo[i].groupId))
                        {
                            this.imageList1.Images.RemoveByKey(this.MyGroupInfo[i].groupId);
                        }
                        this.imageList1.Images.Add(this.MyGroupInfo[i].groupId, userImage);
                        userImage = this.imageList1.Images[this.MyGroupInfo[i].groupId];
                    }
                    ChatListItem chatListItem = new ChatListItem(this.MyGroupInfo[i].groupName, this.MyGroupInfo[i].groupId, userImage, ListItemState.Enter, this.MyGroupInfo[i].groupId, HaveHead);
                    this.chatListBox1.Items.Add(chatListItem);
                }
            }
            ChatListItem chatListItem2 = new ChatListItem("普通群", ListItemState.EnterState2);
            chatListItem2.ImageClick = Resources.lie_biao_xin_zheng_1;
            this.chatListBox1.Items.Add(chatListItem2);
            for (int j = 0; j < this.MyGroupInfo.Count; j++)
            {
                if (this.MyGroupInfo[j].type == "0")
                {
                    bool HaveHead2 = false;
                    Image userImage2 = Func.GetUserImage(this.MyGroupInfo[j].groupId, Resources.qun_mo_ren_38X38, ref HaveHead2);
                    if (HaveHead2)
                    {
                        if (this.imageList1.Images.ContainsKey(this.MyGroupInfo[j].groupId))
                        {
                            this.imageList1.Images.RemoveByKey(this.MyGroupInfo[j].groupId);
                        }
                        this.imageList1.Images.Add(this.MyGroupInfo[j].groupId, userImage2);
                        userImage2 = this.imageList1.Images[this.MyGroupInfo[j].groupId];
                    }
                    ChatListItem chatListItem3 = new ChatListItem(this.MyGroupInfo[j].groupName, this.MyGroupInfo[j].groupId, userImage2, ListItemState.Enter, this.MyGroupInfo[j].groupId, HaveHead2);
                    this.chatListBox1.Items.Add(chatListItem3);
                }
            }
            this.imageList1.Images.Clear();
            if (!base.Controls.Contains(this.chatListBox1))
            {
                base.Controls.Add(this.chatListBox1);
            }
        }

        /// <summary>
        /// When the text was emptied by typing (Click1 false), the full list comes back. For any
        /// other change, the clear button is created on first use or shown again, and the text
        /// turns black. Text that ends in the placeholder is cut back to what the user typed.
        /// Finally, a non-placeholder, non-empty text filters the list.
        /// </summary>
        private void textBoxsearch_TextChanged(object sender, EventArgs e)
        {
            // Click1 is a one-shot flag: the empty text set by textBoxsearch_MouseClick must not
            // trigger BackToRaw, and the flag is reset on every pass.
            if (string.IsNullOrEmpty(this.textBoxsearch.Text) && !this.Click1)
            {
                this.Click1 = false;
                this.BackToRaw();
                return;
            }
            this.Click1 = false;
            // The 16x16 button sits 29 px from the right edge of panelsearchsub, and the text box
            // shrinks to width minus 55. For a 574 px panel that puts the button at x 545 and
            // makes the box 519 wide.
            if (this.qingchu == null)
            {
                this.textBoxsearch.ForeColor = Color.Black;
                this.qingchu = new PictureBox();
                this.qingchu.Size = new Size(16, 16);
                this.qingchu.Image = Resources.qing_chu_1;
                this.qingchu.Margin = new Padding(0, 0, 0, 0);
                this.panelsearchsub.Controls.Add(this.qingchu);
                this.qingchu.Location = new Point(this.panelsearchsub.Width - 29, 4);
                this.qingchu.Visible = true;
                this.qingchu.MouseClick += this.PictureBoxqingchu_MouseClick;
                this.qingchu.MouseEnter += this.qingchu_MouseEnter;
                this.qingchu.MouseLeave += this.qingchu_MouseLeave;
                this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new Point(13, 3);
            }
            else if (!this.textBoxsearch.Text.Contains("搜索群组") && !string.IsNullOrEmpty(this.textBoxsearch.Text))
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
            }
            // If the user types in front of the placeholder, for example "abc" before it, IndexOf
            // returns 3 and the text becomes "abc". That assignment raises TextChanged again, and
            // the nested call filters on "abc". An index of 0 leaves the text as it is.
            if (this.textBoxsearch.Text.Contains("搜索群组"))
            {
                int placeholderIndex = this.textBoxsearch.Text.IndexOf("搜索群组");
                if (placeholderIndex != 0)
                {
                    this.textBoxsearch.Text = this.textBoxsearch.Text.Substring(0, placeholderIndex);
                    this.textBoxsearch.Select(this.textBoxsearch.TextLength, 0);
                    this.textBoxsearch.ScrollToCaret();
                }
            }
            this.imageList1.Images.Clear();
            // Filtering rebuilds from MyGroupInfo each time with no header items. The id match is
            // case-sensitive, while the name match compares upper-cased strings, so "ab" finds a
            // group named "Abc".
            if (!this.textBoxsearch.Text.Contains("搜索群组") && !string.IsNullOrEmpty(this.textBoxsearch.Text))
            {
                this.chatListBox1.Items.Clear();
                this.chatListBox1.Init();
                base.Controls.Remove(this.chatListBox1);
                for (int i = 0; i < this.MyGroupInfo.Count; i++)
                {
                    if (this.MyGroupInfo[i].groupId.Contains(this.textBoxsearch.Text) || this.MyGroupInfo[i].groupName.ToUpper().Contains(this.textBoxsearch.Text.ToUpper()))
                    {
                        bool HaveHead = false;
                        Image userImage = Func.GetUserImage(this.MyGroupInfo[i].groupId, Resources.qun_mo_ren_38X38, ref HaveHead);
                        if (HaveHead)
                        {
                            if (this.imageList1.Images.ContainsKey(this.MyGroupInfo[i].groupId))
                            {
                                this.imageList1.Images.RemoveByKey(this.MyGroupInfo[i].groupId);
                            }
                            this.imageList1.Images.Add(this.MyGroupInfo[i].groupId, userImage);
                            userImage = this.imageList1.Images[this.MyGroupInfo[i].groupId];
                        }
                        ChatListItem chatListItem = new ChatListItem(this.MyGroupInfo[i].groupName, this.MyGroupInfo[i].groupId, userImage, ListItemState.Enter, this.MyGroupInfo[i].groupId, HaveHead);
                        this.chatListBox1.Items.Add(chatListItem);
                    }
                }
                base.Controls.Add(this.chatListBox1);
            }
            this.imageList1.Images.Clear();
        }

        /// <summary>
        /// Keeps the clear button pinned to the right edge whenever the search bar changes width
        /// through its anchors.
        /// </summary>
        private void panelsearch_Resize(object sender, EventArgs e)
        {
            if (this.qingchu != null)
            {
                this.qingchu.Location = new Point(this.panelsearchsub.Width - 29, 4);
            }
        }

        /// <summary>
        /// Runs the search bar layout again once the control exists with its real Width; the
        /// constructor ran before the final size was known.
        /// </summary>
        private void MyGroup_Load(object sender, EventArgs e)
        {
            this.InitPanelSearch();
        }

        /// <summary>
        /// BTN_IMAGE and BTN_OPEN_MESSAGE both raise SendMessage with the item's pubActId and
        /// pubActName and IsQun set. OpenNewGroup raises OpenCreateGroup, and any other click type
        /// is ignored. Exceptions, such as one from a missing EnterInfo, are logged only when
        /// Func.LogErrorWrite is set.
        /// </summary>
        private void ClickItem(object sender, ClickItemEventArgs e)
        {
            try
            {
                ClickType type = e.Type;
                if (type != ClickType.BTN_IMAGE)
                {
                    if (type != ClickType.BTN_OPEN_MESSAGE)
                    {
                        if (type == ClickType.OpenNewGroup)
                        {
                            if (this.ClickSend != null)
                            {
                                About.ClickMoreItemEventArgs e2 = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenCreateGroup, false);
                                e2.IsQun = true;
                                this.ClickSend(this, e2);
                            }
                        }
                    }
                    else if (this.ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs clickMoreItemEventArgs = new About.ClickMoreItemEventArgs(About.ClickMoreType.SendMessage, "", "", e.EnterInfo.pubActId, e.EnterInfo.pubActName, "");
                        clickMoreItemEventArgs.IsQun = true;
                        this.ClickSend(this, clickMoreItemEventArgs);
                    }
                }
                else if (this.ClickSend != null)
                {
                    About.ClickMoreItemEventArgs clickMoreItemEventArgs2 = new About.ClickMoreItemEventArgs(About.ClickMoreType.SendMessage, "", "", e.EnterInfo.pubActId, e.EnterInfo.pubActName, "");
                    clickMoreItemEventArgs2.IsQun = true;
                    this.ClickSend(this, clickMoreItemEventArgs2);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   MyGroupClickItem:" + ex.Message);
                }
            }
        }

        private void panelcreate_MouseEnter(object sender, EventArgs e)
        {
            base.Cursor = Cursors.Hand;
        }

        private void panelcreate_MouseLeave(object sender, EventArgs e)
        {
            base.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// This raises OpenCreateGroup without setting IsQun, while label2_MouseClick sets IsQun to
        /// true for the same request.
        /// </summary>
        private void panelcreate_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.ClickSend != null)
            {
                About.ClickMoreItemEventArgs e2 = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenCreateGroup, false);
                this.ClickSend(this, e2);
            }
        }

        /// <summary>
        /// Brightens the link colour while hovered; label2_MouseLeave restores the colour set in
        /// the constructor.
        /// </summary>
        private void label2_MouseEnter(object sender, EventArgs e)
        {
            this.label2.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
            base.Cursor = Cursors.Hand;
        }

        private void label2_MouseLeave(object sender, EventArgs e)
        {
            this.label2.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            base.Cursor = Cursors.Arrow;
        }

        private void label2_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.ClickSend != null)
            {
                About.ClickMoreItemEventArgs clickMoreItemEventArgs = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenCreateGroup, false);
                clickMoreItemEventArgs.IsQun = true;
                this.ClickSend(this, clickMoreItemEventArgs);
            }
        }

        /// <summary>
        /// Recomputes the layout on every paint and relies on ResizeRedraw to run after each
        /// resize. The text box takes one of three layouts: narrowed for the clear button, full
        /// width at x 13 (which also empties the text) when the icon is hidden and there is no
        /// clear button, or shifted to x 31 beside the icon.
        /// </summary>
        private void MyGroup_Paint(object sender, PaintEventArgs e)
        {
            this.panelsearch.Size = new Size(base.Width, 36);
            this.panelsearch.Location = new Point(0, 0);
            this.panelsearchsub.Size = new Size(base.Width - 26, 24);
            this.panelsearchsub.Location = new Point(13, 6);
            if (this.qingchu != null)
            {
                this.qingchu.Size = new Size(16, 16);
                this.qingchu.Margin = new Padding(0, 0, 0, 0);
                this.qingchu.Location = new Point(this.panelsearchsub.Width - 29, 4);
                this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new Point(13, 3);
            }
            else if (!this.pictureBoxsearch.Visible)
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
            // This vertical formula differs from the one in InitUI. At a height of 542 with a 20
            // px label, (542-88-10-88-20-5)/2 = 165, so the picture goes to y 165, the label to y
            // 263 and the panel to y 288.
            if (this.UIState == MyGroup.ShowState.NoResult)
            {
                this.pictureBoxnogroup.Size = new Size(88, 88);
                this.pictureBoxnogroup.Image = Resources.zan_wu_jie_guo_wu_zi;
                this.pictureBoxnogroup.SizeMode = PictureBoxSizeMode.CenterImage;
                this.pictureBoxnogroup.Location = new Point((base.Width - this.pictureBoxnogroup.Width) / 2, (base.Height - this.pictureBoxnogroup.Height - 10 - this.pictureBoxnogroup.Height - this.labelnogroup.Height - 5) / 2);
                this.labelnogroup.Location = new Point((base.Width - this.labelnogroup.Width) / 2, this.pictureBoxnogroup.Location.Y + this.pictureBoxnogroup.Height + 10);
                this.panelcreate.Location = new Point((base.Width - this.panelcreate.Width) / 2, this.labelnogroup.Location.Y + this.labelnogroup.Height + 5);
                return;
            }
            if (this.UIState == MyGroup.ShowState.Normal)
            {
                this.chatListBox1.Size = new Size(base.Width, base.Height - 36);
                this.chatListBox1.Location = new Point(0, 36);
                return;
            }
            // Loading is non-null here because InitUI creates it whenever UIState is set to
            // Loading.
            if (this.UIState == MyGroup.ShowState.Loading)
            {
                this.Loading.Size = new Size(this.LoadingSize, this.LoadingSize);
                this.Loading.Location = new Point((base.Width - this.Loading.Width) / 2, (base.Height - this.Loading.Height) / 2);
                return;
            }
            // Only GetFailed reaches this point. The 98x110 picture is centred below the search
            // bar, which gives (251, 234) at 600x542.
            this.pictureBoxfailed.Size = new Size(98, 110);
            this.pictureBoxfailed.Location = new Point((base.Width - this.pictureBoxfailed.Width) / 2, (base.Height - 36 - this.pictureBoxfailed.Height) / 2 + 36);
        }

        private void chatListBox1_MouseLeave(object sender, EventArgs e)
        {
            // chatListBox1 has EnablePressDown set, so its pressed-item state is cleared when the
            // pointer leaves the list.
            this.chatListBox1.ClearPressDown();
        }

        /// <summary>
        /// components owns imageList1, which was created with it, so disposing components also
        /// disposes imageList1. Child controls, including Loading and any qingchu still attached,
        /// are disposed by base.Dispose.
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
        /// These are the designer defaults for a 600x542 control. The constructor later replaces
        /// the fonts, colours and AutoScaleMode. Text gets the placeholder before TextChanged is
        /// attached, so setting it here does not run the search handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MyGroup));
            this.panelsearch = new Panel();
            this.panelsearchsub = new Panel();
            this.textBoxsearch = new TextBox();
            this.pictureBoxsearch = new PictureBox();
            this.labelnogroup = new Label();
            this.pictureBoxnogroup = new PictureBox();
            this.panelcreate = new Panel();
            this.label2 = new Label();
            this.chatListBox1 = new ChatListBox();
            this.imageList1 = new ImageList(this.components);
            this.pictureBoxfailed = new PictureBox();
            this.panelsearch.SuspendLayout();
            this.panelsearchsub.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxsearch).BeginInit();
            ((ISupportInitialize)this.pictureBoxnogroup).BeginInit();
            this.panelcreate.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxfailed).BeginInit();
            base.SuspendLayout();
            this.panelsearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelsearch.Controls.Add(this.panelsearchsub);
            this.panelsearch.Location = new Point(0, 0);
            this.panelsearch.Margin = new Padding(0);
            this.panelsearch.Name = "panelsearch";
            this.panelsearch.Size = new Size(600, 36);
            this.panelsearch.TabIndex = 3;
            this.panelsearch.Resize += new EventHandler(this.panelsearch_Resize);
            this.panelsearchsub.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelsearchsub.BackColor = Color.White;
            this.panelsearchsub.Controls.Add(this.textBoxsearch);
            this.panelsearchsub.Controls.Add(this.pictureBoxsearch);
            this.panelsearchsub.Location = new Point(13, 6);
            this.panelsearchsub.Margin = new Padding(0);
            this.panelsearchsub.Name = "panelsearchsub";
            this.panelsearchsub.Size = new Size(574, 24);
            this.panelsearchsub.TabIndex = 0;
            this.panelsearchsub.MouseClick += new MouseEventHandler(this.textBoxsearch_MouseClick);
            this.textBoxsearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxsearch.BorderStyle = BorderStyle.None;
            this.textBoxsearch.Font = new Font("微软雅黑", 10f);
            this.textBoxsearch.Location = new Point(31, 2);
            this.textBoxsearch.Margin = new Padding(0);
            this.textBoxsearch.Name = "textBoxsearch";
            this.textBoxsearch.Size = new Size(543, 18);
            this.textBoxsearch.TabIndex = 2;
            this.textBoxsearch.Text = "搜索群组";
            this.textBoxsearch.MouseClick += new MouseEventHandler(this.textBoxsearch_MouseClick);
            this.textBoxsearch.TextChanged += new EventHandler(this.textBoxsearch_TextChanged);
            this.textBoxsearch.MouseEnter += new EventHandler(this.textBoxsearch_MouseEnter);
            this.textBoxsearch.MouseLeave += new EventHandler(this.textBoxsearch_MouseLeave);
            this.pictureBoxsearch.Image = (Image)resources.GetObject("pictureBoxsearch.Image");
            this.pictureBoxsearch.Location = new Point(13, 5);
            this.pictureBoxsearch.Margin = new Padding(0);
            this.pictureBoxsearch.Name = "pictureBoxsearch";
            this.pictureBoxsearch.Size = new Size(13, 14);
            this.pictureBoxsearch.TabIndex = 1;
            this.pictureBoxsearch.TabStop = false;
            this.pictureBoxsearch.MouseClick += new MouseEventHandler(this.textBoxsearch_MouseClick);
            this.labelnogroup.AutoSize = true;
            this.labelnogroup.Font = new Font("微软雅黑", 10f);
            this.labelnogroup.Location = new Point(88, 519);
            this.labelnogroup.Margin = new Padding(0);
            this.labelnogroup.Name = "labelnogroup";
            this.labelnogroup.Size = new Size(79, 20);
            this.labelnogroup.TabIndex = 8;
            this.labelnogroup.Text = "暂无群信息";
            this.pictureBoxnogroup.Image = Resources.fang_da_jing;
            this.pictureBoxnogroup.Location = new Point(26, 515);
            this.pictureBoxnogroup.Name = "pictureBoxnogroup";
            this.pictureBoxnogroup.Size = new Size(37, 24);
            this.pictureBoxnogroup.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxnogroup.TabIndex = 7;
            this.pictureBoxnogroup.TabStop = false;
            this.panelcreate.Controls.Add(this.label2);
            this.panelcreate.Location = new Point(439, 516);
            this.panelcreate.Name = "panelcreate";
            this.panelcreate.Size = new Size(99, 23);
            this.panelcreate.TabIndex = 9;
            this.panelcreate.MouseEnter += new EventHandler(this.panelcreate_MouseEnter);
            this.panelcreate.MouseLeave += new EventHandler(this.panelcreate_MouseLeave);
            this.panelcreate.MouseUp += new MouseEventHandler(this.panelcreate_MouseUp);
            this.label2.Dock = DockStyle.Fill;
            this.label2.Font = new Font("微软雅黑", 10f);
            this.label2.Location = new Point(0, 0);
            this.label2.Margin = new Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(99, 23);
            this.label2.TabIndex = 0;
            this.label2.Text = "创建群聊";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            this.label2.MouseClick += new MouseEventHandler(this.label2_MouseClick);
            this.label2.MouseEnter += new EventHandler(this.label2_MouseEnter);
            this.label2.MouseLeave += new EventHandler(this.label2_MouseLeave);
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
            this.chatListBox1.EnablePressDown = true;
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
            this.chatListBox1.Location = new Point(0, 36);
            this.chatListBox1.Margin = new Padding(0);
            this.chatListBox1.Name = "chatListBox1";
            this.chatListBox1.ScrollBackColor = Color.Empty;
            this.chatListBox1.ScrollChannelColor = Color.White;
            this.chatListBox1.ScrollSliderDefaultColor = Color.FromArgb(229, 229, 229);
            this.chatListBox1.ScrollSliderDownColor = Color.FromArgb(219, 219, 219);
            this.chatListBox1.ScrollSliderInColor = Color.FromArgb(235, 235, 235);
            this.chatListBox1.Size = new Size(600, 347);
            this.chatListBox1.SlectedStatus1 = null;
            this.chatListBox1.SlectedStatus2 = null;
            this.chatListBox1.SlectedStatus3 = null;
            this.chatListBox1.SlectedStatus4 = null;
            this.chatListBox1.SlectedStatus5 = null;
            this.chatListBox1.SlectedStatus6 = null;
            this.chatListBox1.TabIndex = 4;
            this.chatListBox1.Text = "chatListBox1";
            this.chatListBox1.MouseLeave += new EventHandler(this.chatListBox1_MouseLeave);
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new Size(38, 38);
            this.imageList1.TransparentColor = Color.Transparent;
            this.pictureBoxfailed.BackColor = Color.Transparent;
            this.pictureBoxfailed.Image = Resources.huo_qu_lie_biao_shi_bai;
            this.pictureBoxfailed.Location = new Point(234, 405);
            this.pictureBoxfailed.Margin = new Padding(0);
            this.pictureBoxfailed.Name = "pictureBoxfailed";
            this.pictureBoxfailed.Size = new Size(98, 110);
            this.pictureBoxfailed.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxfailed.TabIndex = 10;
            this.pictureBoxfailed.TabStop = false;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.pictureBoxfailed);
            base.Controls.Add(this.panelcreate);
            base.Controls.Add(this.labelnogroup);
            base.Controls.Add(this.pictureBoxnogroup);
            base.Controls.Add(this.chatListBox1);
            base.Controls.Add(this.panelsearch);
            base.Margin = new Padding(0);
            base.Name = "MyGroup";
            base.Size = new Size(600, 542);
            base.Load += new EventHandler(this.MyGroup_Load);
            base.Paint += new PaintEventHandler(this.MyGroup_Paint);
            this.panelsearch.ResumeLayout(false);
            this.panelsearchsub.ResumeLayout(false);
            this.panelsearchsub.PerformLayout();
            ((ISupportInitialize)this.pictureBoxsearch).EndInit();
            ((ISupportInitialize)this.pictureBoxnogroup).EndInit();
            this.panelcreate.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBoxfailed).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Created lazily by the first Loading state and then reused.
        /// </summary>
        private LoadingCircle Loading;

        /// <summary>
        /// The spinner is a square of this many pixels; InitUI and MyGroup_Paint both apply it.
        /// </summary>
        private int LoadingSize = 25;

        /// <summary>
        /// Decides which branch runs in InitUI and MyGroup_Paint. It is set only by the constructor
        /// and Init, and each of them calls InitUI right after setting it.
        /// </summary>
        private ShowState UIState = ShowState.Normal;

        private List<Func.GroupInfo> MyGroupInfo;

        /// <summary>
        /// The clear button exists only while a search is active and is null otherwise.
        /// </summary>
        private PictureBox qingchu;

        /// <summary>
        /// Set by a click that empties the placeholder and reset on the next TextChanged.
        /// </summary>
        private bool Click1;

        private IContainer components;

        private Panel panelsearch;

        private Panel panelsearchsub;

        private TextBox textBoxsearch;

        private PictureBox pictureBoxsearch;

        private ChatListBox chatListBox1;

        private Label labelnogroup;

        private PictureBox pictureBoxnogroup;

        private Panel panelcreate;

        private Label label2;

        /// <summary>
        /// Used only to scale images to 38x38 at 32-bit depth, and emptied after each use.
        /// </summary>
        private ImageList imageList1;

        private PictureBox pictureBoxfailed;

        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);

        /// <summary>
        /// GetFailed matches state 0, Loading matches a negative state, and NoResult and Normal
        /// match a positive state with an empty or non-empty list.
        /// </summary>
        private enum ShowState
        {
            GetFailed,
            NoResult,
            Normal,
            Loading
        }
    }
}

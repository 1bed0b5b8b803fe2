/*
 * Shows a borderless group-details window: avatar, group name, an optional company line and
 * department tag, the owner, the user's nickname in the group, a column of switches, the member
 * count, a searchable member grid, and an exit button. Three constructors fill it. The
 * GroupCardInfo constructor works out admin rights itself and loads every member except the user
 * into the grid, while the loose-value constructor takes the admin flag from its caller. Layout is
 * computed in code and replaces the designer positions: InitVisible runs on Load, and Resize
 * repeats most of it. User actions never contact a server directly; each raises ClickSend with an
 * About.ClickMoreItemEventArgs carrying a ClickMoreType and the group id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using _CustomChatPanel.GroupImage;


namespace solnotra
{
    public partial class GroupInfoForm : CCWin.SkinMain
    {
        /// <summary>
        /// Group id for every request this form raises through ClickSend. The GroupCardInfo and
        /// loose-value constructors set it; the bare constructor leaves it empty.
        /// </summary>
        private string groupid = "";
        /// <summary>
        /// Public size slot for the owning window; nothing in this class reads or writes it after
        /// initialization.
        /// </summary>
        public Size MainFormSize = new System.Drawing.Size(0, 0);
        /// <summary>
        /// Starts as HaveClosed; the close button sets it to Closing before the form closes.
        /// </summary>
        public ShowUI ShowState = ShowUI.HaveClosed;
        private DateTime LastAddTime = System.DateTime.Now;

        public string logpath = "";
        public string companyid = "";
        public string robotname = "";
        public string robotid = "";


        /// <summary>
        /// Card used to fill the form and passed on whole by the add-member request. Only the
        /// GroupCardInfo constructor sets it, so it stays null on the other two paths.
        /// </summary>
        Func.GroupCardInfo GroupInfo;
        public Rectangle MainFormClientRectangle = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Bare constructor: the form keeps the designer's sample texts, gets no members, has an
        /// empty groupid, and isDepartment stays false, so Load lays it out as a non-department
        /// group.
        /// </summary>
        public GroupInfoForm()
        {
            InitializeComponent();
            // All three channels are parsed from the same hex pair, so the result is a neutral
            // gray; the same pattern is used for every colour below.
            this.labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa",16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None; // 无边框

            this.ShowInTaskbar = false;
        }
        /// <summary>
        /// Fills the form from a GroupCardInfo. Admin status is derived rather than passed in, and
        /// the member grid is populated here. Layout is left to the Load handler.
        /// </summary>
        public GroupInfoForm(bool isDepartment1,string companyname,Func.GroupCardInfo GroupInfo1)
        {
            InitializeComponent();
         
            this.GroupInfo = GroupInfo1;

            this.labelcompanyname.Text = companyname;
            this.labelgroupname.Text = GroupInfo.groupname;
            this.pictureBoxgroup.Image = GroupInfo.GroupImage; 
            
            this.labelgroupmanger.Text = "群主：" + GroupInfo.ManagerName;
            // Counts every key in the member dictionary, the user included, while the loop below
            // skips the user. If the dictionary holds the user and 7 others, the label reads 8 and
            // the grid gets 7 tiles.
            this.labelgroupnum.Text = "群成员:" + GroupInfo1.Groupmemeber.Count.ToString() + "人";
            this.labelGroupnickname1.Text = GroupInfo.MyNickName;
            this.labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            this.labelcompanyname.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            
            this.labelgroupnum.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            this.labeladnew.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None; // 无边框

            this.ShowInTaskbar = false;


            // isDepartment must be stored here because Load reads it to choose between the
            // department and plain layouts.
            this.isDepartment = isDepartment1;
            this.IsGuanLiYuan = false;

            this.groupid = GroupInfo.groupid;
            // The user is treated as admin only when their memId equals the card's manager memid;
            // every other member gets the non-admin layout and exit payload.
            if (Func.PersonInfo.memId == GroupInfo.ManagerMemid)
            {
                this.IsGuanLiYuan = true;
            }
            // The grid receives the admin flag and the three removal images before any item is
            // added, so each tile is created under the final settings.
            groupImage2.IsGuanLiYuan = IsGuanLiYuan;
            groupImage2.QingChuStatus1 = solnotra.Properties.Resources.ti_chu_qun_liao_ren_1;
            groupImage2.QingChuStatus2 = solnotra.Properties.Resources.ti_chu_qun_liao_ren_2;
            groupImage2.QingChuStatus3 = solnotra.Properties.Resources.ti_chu_qun_liao_ren_3;

            // Clicks on the grid's removal affordance or on an avatar arrive in
            // ClickVScrollHandler, which turns them into ClickSend requests.
            groupImage2.ClickVScroll += new _CustomChatPanel.GroupImage.GroupImage.ClickVScrollHandler(ClickVScrollHandler);

            foreach (string memid in GroupInfo.Groupmemeber.Keys)
            {
                if (memid != Func.PersonInfo.memId) //将成员列表中的自己去掉再加入
                {
                    bool IsNeedRefreshAgain = false;
                    // Looks up each member's avatar and passes the bundled default image for
                    // GetUserImage to use in its place.
                    Image memImage = Func.GetUserImage(memid, solnotra.Properties.Resources.tou_xiang_te_xiao, ref IsNeedRefreshAgain);
                    // Each tile pairs the member id with the dictionary's value for that id and
                    // the avatar found above.
                    _CustomChatPanel.GroupImage.GroupImageItem item = new _CustomChatPanel.GroupImage.GroupImageItem(memid, GroupInfo.Groupmemeber[memid], memImage);
                    groupImage2.Items.Add(item);
                }
            }
        }
        /// <summary>
        /// Fills the form from loose values with a caller-supplied admin flag. listmember is only
        /// tested for emptiness and its entries are never added to the grid. InitVisible runs here,
        /// and Load runs it again.
        /// </summary>
        public GroupInfoForm(bool isDepartment1, string companyname, string groupid1, string groupname,Image group, string GroupManger1, string mynickname, bool IsGuanLiYuan1,List<Func.MemberList> listmember)
        {
            InitializeComponent();
            this.groupid = groupid1;
            this.labelcompanyname.Text = companyname;
            this.labelgroupname.Text = groupname;
            this.pictureBoxgroup.Image = group;
            this.labelgroupmanger.Text = "群主：" + GroupManger1;
            this.labelGroupnickname1.Text = mynickname;
            this.labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            this.labelcompanyname.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
           
            this.labelgroupnum.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            this.labeladnew.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None; // 无边框

            this.ShowInTaskbar = false;


            this.isDepartment = isDepartment1;
            this.IsGuanLiYuan = IsGuanLiYuan1;
            
            groupImage2.IsGuanLiYuan = IsGuanLiYuan;
            groupImage2.QingChuStatus1 = solnotra.Properties.Resources.ti_chu_qun_liao_ren_1;
            groupImage2.QingChuStatus2 = solnotra.Properties.Resources.ti_chu_qun_liao_ren_2;
            groupImage2.QingChuStatus3 = solnotra.Properties.Resources.ti_chu_qun_liao_ren_3;

            // A null or empty member list hides the whole grid rather than showing an empty one.
            if (listmember == null || listmember.Count <= 0)
            {
                groupImage2.Visible = false;
            }

            InitVisible(isDepartment1);
        }

        /// <summary>
        /// Admin flag. It decides whether the rename pencil is shown and whether the exit request
        /// carries the user's memId, so it must be set before InitVisible runs.
        /// </summary>
        private bool IsGuanLiYuan = false;

        /// <summary>
        /// Places every control relative to the form's current Width and Height and sets the
        /// visibility of the header parts for the given department flag. It also closes both edit
        /// boxes and resets the search strip, so calling it again discards any rename in progress.
        /// </summary>
        private void InitVisible(bool isDepartment1)
        {
            this.labeltitle.Location = new Point(0, 0);
            // Right-aligns the close box with a 6 px margin. For example, if Width is 358, the 30
            // px box goes to x = 358 − 30 − 6 = 322.
            this.pictureBoxclose.Location =new Point( this.Width - this.pictureBoxclose.Width - 6, 0);


            this.pictureBoxgroup.Location = new Point(13, 41);

            if (isDepartment1)
            {
                this.labelcompanyname.Visible = true;
                // The name sits 12 px right of the 38 px avatar, at x = 13 + 38 + 12 = 63 and y =
                // 41, level with the avatar's top.
                this.labelgroupname.Location = new Point(this.pictureBoxgroup.Location.X + this.pictureBoxgroup.Width + 12, this.pictureBoxgroup.Location.Y);
                // Bottom-aligns the company line with the avatar. With a 20 px label, y = 41 + 38
                // − 20 = 59.
                this.labelcompanyname.Location = new Point(this.labelgroupname.Location.X, this.pictureBoxgroup.Location.Y + this.pictureBoxgroup.Height - this.labelcompanyname.Height);


                this.paneldepartment.Visible = true;
                if (IsGuanLiYuan)
                {
                    // The pencil goes 8 px after the name and is centred on it vertically. A 20 px
                    // label and a 14 px icon give an offset of (20 − 14) / 2 = 3.
                    this.pictureBoxxiugaiqun.Location = new Point(this.labelgroupname.Location.X + 8 + this.labelgroupname.Width, this.labelgroupname.Location.Y + (this.labelgroupname.Height - this.pictureBoxxiugaiqun.Height) / 2);
                    this.paneldepartment.Location = new Point(this.pictureBoxxiugaiqun.Location.X + this.pictureBoxxiugaiqun.Width + 8, this.labelgroupname.Location.Y + (this.labelgroupname.Height - this.paneldepartment.Height) / 2);
                    
                }
                else
                {
                    this.pictureBoxxiugaiqun.Visible = false;
                    // Without the pencil, the department tag moves up to sit 8 px after the name.
                    this.paneldepartment.Location = new Point(this.labelgroupname.Location.X + this.labelgroupname.Width + 8, this.labelgroupname.Location.Y + (this.labelgroupname.Height - this.paneldepartment.Height) / 2);
                    
                }
                
            }
            else
            {
                this.labelcompanyname.Visible = false;
                this.paneldepartment.Visible = false;
                // For a plain group the name is centred vertically on the avatar, since no company
                // line shares the space.
                this.labelgroupname.Location = new Point(this.pictureBoxgroup.Location.X + this.pictureBoxgroup.Width + 12, this.pictureBoxgroup.Location.Y + (this.pictureBoxgroup.Height - this.labelgroupname.Height) / 2);
                if (IsGuanLiYuan)
                {
                    this.pictureBoxxiugaiqun.Visible = true;
                    this.pictureBoxxiugaiqun.Location = new Point(this.labelgroupname.Location.X + 8 + this.labelgroupname.Width, this.labelgroupname.Location.Y + (this.labelgroupname.Height - this.pictureBoxxiugaiqun.Height) / 2);
                }
                else
                    this.pictureBoxxiugaiqun.Visible = false;
            }
            // Both edit panels are hidden, and each text box is inset 12 px so it sits inside the
            // panel's background frame; the nickname box is 124 − 24 = 100 px wide.
            this.panelxiugainickname.Size = new Size(124, 22);
            this.panelxiugainickname.Visible = false;
            this.panelxiugaiqun.Visible = false;
            this.textBoxxiugainickname.Size = new Size(panelxiugainickname.Width-24, 25);
            this.textBoxxiugainickname.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            
            this.textBoxxiugainickname.Location = new Point(12, 2);

            this.panelxiugaiqun.Size = new Size(172, 20);

            this.textBoxxiugaiqun.BackColor= Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.textBoxxiugaiqun.Location = new Point(12, 1);




            this.labelgroupmanger.Location = new Point(50, 109);


            this.Groupnickname.Location = new Point(50, 139);

            // Right-aligns the nickname 50 px from the form edge (plus 2). Its pencil follows 8 px
            // to the right.
            this.labelGroupnickname1.Location = new Point(this.Width - 50 - labelGroupnickname1.Width+2, this.Groupnickname.Location.Y + (this.Groupnickname.Height - labelGroupnickname1.Height) / 2);

            this.pictureBoxxiunickname.Location = new Point(this.labelGroupnickname1.Location.X + this.labelGroupnickname1.Width+8, this.Groupnickname.Location.Y + (this.Groupnickname.Height - this.pictureBoxxiunickname.Height) / 2);


            this.labelonlygroupmanger.Location = new Point(50, 169);
            // Each switch is right-aligned 50 px from the edge and centred on its 30 px label, so
            // an 18 px switch sits (30 − 18) / 2 = 6 px below the label's top. The rows are 30 px
            // apart, starting at y = 169.
            this.onlygroupmanger1.Location = new Point(this.Width - 50 - this.onlygroupmanger1.Width, this.labelonlygroupmanger.Location.Y + (this.labelonlygroupmanger.Height - this.onlygroupmanger1.Height)/2 );

            this.labelnotdisturb.Location = new Point(50, 199);
            this.notdisturb1.Location = new Point(this.Width - 50 - this.notdisturb1.Width, this.labelnotdisturb.Location.Y + (this.labelnotdisturb.Height - this.notdisturb1.Height) / 2);

            this.labelzhiding.Location = new Point(50, 229);
            this.zhiding1.Location = new Point(this.Width - 50 - this.zhiding1.Width, this.labelzhiding.Location.Y + (this.labelzhiding.Height - this.zhiding1.Height)/2);

            this.labelyanzheng.Location = new Point(50, 259);
            this.yanzheng1.Location = new Point(this.Width - 50 - this.yanzheng1.Width, this.labelyanzheng.Location.Y + (this.labelyanzheng.Height - this.yanzheng1.Height) / 2);

            this.labelnewview.Location = new Point(50, 289);
            this.newview1.Location = new Point(this.Width - 50 - this.newview1.Width, this.labelnewview.Location.Y + (this.labelnewview.Height - this.newview1.Height) / 2);


            this.labelgroupnum.Location = new Point(13, 343);

            // Right-aligns the add-member label with a 13 px margin on the same row as the member
            // count.
            this.labeladnew.Location = new Point(this.Width - labeladnew.Width-13, 343);

            // This must run before the grid is sized, because the grid's top and height come from
            // panelsearch's location and height.
            InitPanelSearch();
            // Centres the exit button inside a 52 px band at the bottom. A 30 px button lands at y
            // = Height − 52 + 11 = Height − 41.
            this.panelexit.Location = new Point((this.Width - this.panelexit.Width)/2, this.Height - 52 +(52-this.panelexit.Height)/2);

            // The grid fills the space from 12 px below the search strip down to the exit band:
            // height = Height − 377 − 24 − 12 − 52 = Height − 465, at a fixed width of 340.
            this.groupImage2.Size = new Size(340, this.Height - panelsearch.Location.Y - panelsearch.Height - 12 - 52);
            this.groupImage2.Location = new Point(9, panelsearch.Location.Y + panelsearch.Height + 12);

        }
        /// <summary>
        /// Puts the search strip back into its placeholder state: gray placeholder text with the
        /// caret at the start, the magnifier icon shown, and the text box starting 31 px in so it
        /// clears the icon. The clear button's click handler also calls this.
        /// </summary>
        private void InitPanelSearch()
        {
            this.panelsearch.Size = new Size(this.Width - 26, 24);
            this.panelsearch.Location = new Point(13, 377);
            this.panelsearch.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
            this.panelsearchsub.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
            this.panelsearchsub.Size = new Size(panelsearch.Width, 24);
            this.panelsearchsub.Location = new Point(13, 0);

            
            this.textBoxsearch.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
            this.textBoxsearch.Text = "搜索";
            this.textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            this.textBoxsearch.Select(0, 0);
            this.textBoxsearch.Size = new Size(panelsearchsub.Width - 31, 18);
            this.textBoxsearch.Location = new Point(31, 3);

            this.pictureBoxsearch.Visible = true;
            this.pictureBoxsearch.Location = new Point(13, 5);

        }

        /// <summary>
        /// The first click while the magnifier is showing enters typing mode. The icon is hidden,
        /// the box widens to start at 13 px, and the placeholder is erased; the empty text makes
        /// TextChanged return at once. Later clicks do nothing because the icon stays hidden.
        /// </summary>
        private void textBoxsearch_MouseClick(object sender, MouseEventArgs e)
        {
            if (!this.pictureBoxsearch.Visible)
                return;
            this.pictureBoxsearch.Visible = false;
            this.textBoxsearch.Size = new Size(panelsearchsub.Width - 13, 18);
            this.textBoxsearch.Location = new Point(13, 3);
            this.textBoxsearch.Text = "";
        }
        /// <summary>
        /// Clear button. TextChanged creates it on the first non-empty text, it lives inside
        /// panelsearchsub, and its own click removes it and sets this back to null.
        /// </summary>
        PictureBox qingchu = null;
        /// <summary>
        /// Wired to both the search box and the clear button, so hovering either one highlights the
        /// clear button whenever it exists.
        /// </summary>
        private void textBoxsearch_MouseEnter(object sender, EventArgs e)
        {
            if (qingchu != null)
            {
                qingchu.Image = solnotra.Properties.Resources.qing_chu_2;
            }
        }

        private void textBoxsearch_MouseLeave(object sender, EventArgs e)
        {
            if (qingchu != null)
            {
                qingchu.Image = solnotra.Properties.Resources.qing_chu_1;
            }
        }

        

        /// <summary>
        /// InitPanelSearch runs before the clear button is removed. Setting the placeholder text
        /// fires TextChanged, and because qingchu is still non-null at that moment no new button is
        /// built. Reversing the order would leave a fresh clear button behind.
        /// </summary>
        private void PictureBoxqingchu_MouseClick(object sender, MouseEventArgs e)
        {
            InitPanelSearch();
            if (qingchu != null && panelsearchsub.Controls.IndexOf(qingchu) != -1)
            {
                qingchu.MouseClick -= new MouseEventHandler(PictureBoxqingchu_MouseClick);
                qingchu.MouseEnter -= new EventHandler(textBoxsearch_MouseEnter);
                qingchu.MouseLeave -= new EventHandler(textBoxsearch_MouseLeave);
                panelsearchsub.Controls.Remove(qingchu);
                qingchu = null;
            }
        }

        /// <summary>
        /// Empty text, as set by the first click, is ignored. The first non-empty text creates the
        /// clear button. After that, text other than the placeholder re-shows and re-places the
        /// button.
        /// </summary>
        private void textBoxsearch_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.textBoxsearch.Text))
                return;

            if (qingchu == null)
            {
                this.textBoxsearch.ForeColor = Color.Black;

                qingchu = new PictureBox();
                qingchu.Size = new Size(16, 16);
                qingchu.Image = solnotra.Properties.Resources.qing_chu_1;
                qingchu.Margin = new Padding(0, 0, 0, 0);
                panelsearchsub.Controls.Add(qingchu);
                // The 16 px button sits 13 px from the strip's right edge at x = width − 29. The
                // text box shrinks to width − 55 so typed text stops before the button.
                qingchu.Location = new Point(this.panelsearchsub.Width - 16 - 13, 4);

                qingchu.Visible = true;
                qingchu.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PictureBoxqingchu_MouseClick);
                qingchu.MouseEnter += new EventHandler(textBoxsearch_MouseEnter);
                qingchu.MouseLeave += new EventHandler(textBoxsearch_MouseLeave);

                this.textBoxsearch.Size = new Size(panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new Point(13, 3);
            }
            else if (textBoxsearch.Text.Contains("搜索") == false && string.IsNullOrEmpty(textBoxsearch.Text) == false)
            {
                this.textBoxsearch.ForeColor = Color.Black;
                if (this.panelsearchsub.Controls.IndexOf(this.qingchu) == -1)
                    panelsearchsub.Controls.Add(qingchu);

                qingchu.Location = new Point(this.panelsearchsub.Width - 16 - 13, 4);
                qingchu.Visible = true;

                this.textBoxsearch.Size = new Size(panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new Point(13, 3);
            }
            // Cuts the text back to just before the placeholder when it appears after the first
            // character; "ab" followed by the placeholder becomes "ab". Setting Text raises
            // TextChanged again, but the shortened text no longer contains the placeholder, so the
            // cut happens only once. Text that starts with the placeholder is left alone.
            if (this.textBoxsearch.Text.Contains("搜索"))
            {
                int lastindex = this.textBoxsearch.Text.IndexOf("搜索");

                if (lastindex != 0)//不在开头
                {
                    this.textBoxsearch.Text = this.textBoxsearch.Text.Substring(0, lastindex);
                    this.textBoxsearch.Select(this.textBoxsearch.TextLength, 0);
                    this.textBoxsearch.ScrollToCaret();
                }
            }
        }

        private void panelsearch_Resize(object sender, EventArgs e)
        {
            if (qingchu != null)
            {
                qingchu.Location = new Point(this.panelsearchsub.Width - 16 - 13, 4);
            }
        }



        /// <summary>
        /// Turns grid clicks into ClickSend requests. In both cases the member id goes to the
        /// event-args constructor, memid is then overwritten with this form's group id, and
        /// companyname carries the clicked member's name. Other click types are ignored.
        /// </summary>
        public void ClickVScrollHandler(object sender, GroupImage.GroupImageClickEventArgs e)
        {
            if (e.clicktype == _CustomChatPanel.GroupImage.GroupImage.GroupImageClickType.ClickQingChuQunLiaoItem)
            {
                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs item = new About.ClickMoreItemEventArgs(About.ClickMoreType.DeleteMemberAccordGroupRequest, e.memid);
                    item.memid = this.groupid;
                    item.companyname = e.name;
                    this.ClickSend(this, item);
                }
            }
            else if (e.clicktype == _CustomChatPanel.GroupImage.GroupImage.GroupImageClickType.ClickHeaderImage)
            {
                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs item = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryPersonInfoAndShowCard, e.memid);
                    item.memid = this.groupid;
                    item.companyname = e.name;
                    this.ClickSend(this, item);
                }
            }
        }

        /// <summary>
        /// Restores the title and close-box geometry, then lays out everything through InitVisible
        /// using the department flag the constructor stored; after the bare constructor that flag
        /// is false.
        /// </summary>
        private void HistoryMessage_Load(object sender, EventArgs e)
        {
            this.labeltitle.Size = new Size(150, 30);
            this.labeltitle.Location = new Point(0, 0);
            this.pictureBoxclose.Size = new Size(30, 30);
            this.pictureBoxclose.Location = new Point(this.Width - this.pictureBoxclose.Width - 6, 0);

            InitVisible(isDepartment);
        }

        private void pictureBoxfirst_MouseUp(object sender, MouseEventArgs e)
        {

        }

        private void pictureBoxprevious_MouseUp(object sender, MouseEventArgs e)
        {

        }

        private void pictureBoxnext_MouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Every outgoing request checks for a subscriber first. With none attached, nothing is
        /// sent, but the exit and add-member handlers still close the form.
        /// </summary>
        public event ClickEventHandler ClickSend;
        bool isDepartment = false;

        /// <summary>
        /// Restores the normal close image, marks the form as Closing, then closes it, so ShowState
        /// already reads Closing while the close proceeds.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_4;
            this.ShowState = ShowUI.Closing;
            this.Close();
        }

        /// <summary>
        /// Hover and press only swap the close box's image; the close itself happens on MouseUp.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_5;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_6;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_4;
        }

        private void HistoryMessageForm_Activated(object sender, EventArgs e)
        {

        }
        public void DeleteHistoryRecord()
        {

        }
   
        /// <summary>
        /// Rename mode for the group name: false shows the small pencil, true shows the edit box
        /// with a larger confirm button.
        /// </summary>
        bool xiugaiqun = false;
        /// <summary>
        /// The hover and press images for the confirm button apply only in rename mode, so the
        /// pencil keeps its image otherwise.
        /// </summary>
        private void pictureBoxxiugaiqun_MouseEnter(object sender, EventArgs e)
        {
            if (xiugaiqun)
            {
                this.pictureBoxxiugaiqun.Image = solnotra.Properties.Resources.bei_zhu_que_reng_2;
            }
        }

        private void pictureBoxxiugaiqun_MouseLeave(object sender, EventArgs e)
        {
            if (xiugaiqun)
            {
                this.pictureBoxxiugaiqun.Image = solnotra.Properties.Resources.bei_zhu_que_reng_1;
            }
        }

        private void pictureBoxxiugaiqun_MouseDown(object sender, MouseEventArgs e)
        {
            if (xiugaiqun)
            {
                this.pictureBoxxiugaiqun.Image = solnotra.Properties.Resources.bei_zhu_que_reng_3;
            }
        }

        /// <summary>
        /// Each release toggles rename mode. Entering it is the else branch below. Confirming
        /// copies the box text to the label with no check, so an empty box produces an empty name;
        /// the label returns to x 63, the icon shrinks back to the 15 × 14 pencil, the department
        /// tag reappears only for department groups, and a ModifyGroupName request goes out with
        /// the new name in submitcontent.
        /// </summary>
        private void pictureBoxxiugaiqun_MouseUp(object sender, MouseEventArgs e)
        {
            if (xiugaiqun)
            {
                this.pictureBoxxiugaiqun.Size = new Size(15, 14);
                this.panelxiugaiqun.Visible = false;
                this.labelgroupname.Text = textBoxxiugaiqun.Text;
                this.labelgroupname.Visible = true;
                // The vertical position follows the InitVisible rule: top-aligned with the avatar
                // for department groups, centred on it otherwise.
                labelgroupname.Location = new Point(63, isDepartment ? pictureBoxgroup.Location.Y : pictureBoxgroup.Location.Y + (pictureBoxgroup.Height - labelgroupname.Height) / 2);
                this.pictureBoxxiugaiqun.Location = new Point(this.labelgroupname.Location.X + this.labelgroupname.Width + 8, this.labelgroupname.Location.Y + (this.labelgroupname.Height - this.pictureBoxxiugaiqun.Height) / 2);
                this.paneldepartment.Visible = isDepartment;
                if (isDepartment)
                {
                    this.paneldepartment.Location = new Point(this.pictureBoxxiugaiqun.Location.X + this.pictureBoxxiugaiqun.Width + 8, this.labelgroupname.Location.Y + (this.labelgroupname.Height - this.pictureBoxxiugaiqun.Height) / 2);

                }

                this.pictureBoxxiugaiqun.Image = solnotra.Properties.Resources.bei_zu_an_niu;
                pictureBoxxiugaiqun.SizeMode = PictureBoxSizeMode.StretchImage;

                this.labelGroupnickname1.Visible = true;
                xiugaiqun = false;
                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs item = new About.ClickMoreItemEventArgs(About.ClickMoreType.ModifyGroupName, groupid);
                    item.memid = this.groupid;
                    item.submitcontent = labelgroupname.Text;
                    this.ClickSend(this, item);

                }
            }
            else
            {
                // Hides the name, shows the edit box where the name was, and enlarges the icon
                // into a confirm button 6 px to its right. The box starts out holding the current
                // name.
                this.labelgroupname.Visible = false;
                this.panelxiugaiqun.Visible = true;
                this.panelxiugaiqun.Location = new Point(this.pictureBoxgroup.Location.X + this.pictureBoxgroup.Width + 12, this.pictureBoxgroup.Location.Y);
            

                this.pictureBoxxiugaiqun.Size = new Size(24, 22);
                this.pictureBoxxiugaiqun.Image = solnotra.Properties.Resources.bei_zhu_que_reng_1;
                this.pictureBoxxiugaiqun.Location = new Point(this.panelxiugaiqun.Location.X + this.panelxiugaiqun.Width + 6, this.panelxiugaiqun.Location.Y + (this.panelxiugaiqun.Height - this.pictureBoxxiugaiqun.Height) / 2);
                xiugaiqun = true;
                textBoxxiugaiqun.Text = this.labelgroupname.Text;
                this.paneldepartment.Visible = false;

            }
        }
        /// <summary>
        /// Edit mode for the user's nickname in this group, toggled by the pencil beside it.
        /// </summary>
        bool xiugainicheng = false;
        private void pictureBoxxiuninicheng_MouseEnter(object sender, EventArgs e)
        {
            if (xiugainicheng)
            {
                this.pictureBoxxiunickname.Image = solnotra.Properties.Resources.bei_zhu_que_reng_2;
            }
        }

        private void pictureBoxxiuninicheng_MouseLeave(object sender, EventArgs e)
        {
            if (xiugainicheng)
            {
                this.pictureBoxxiunickname.Image = solnotra.Properties.Resources.bei_zhu_que_reng_1;
            }
        }

        private void pictureBoxxiuninicheng_MouseDown(object sender, MouseEventArgs e)
        {
            if (xiugainicheng)
            {
                this.pictureBoxxiunickname.Image = solnotra.Properties.Resources.bei_zhu_que_reng_3;
            }
        }

        /// <summary>
        /// Toggles nickname editing. Confirming copies the box text into the nickname label and
        /// puts the pencil back at x 316; unlike the group rename, it raises no ClickSend. Entering
        /// edit mode places the 124 px box so that it ends at x 310 (starting at 186) and the 24 ×
        /// 22 confirm button 6 px later at 316, and it empties the box.
        /// </summary>
        private void pictureBoxxiuninicheng_MouseUp(object sender, MouseEventArgs e)
        {
            if (xiugainicheng)
            {
                
                this.pictureBoxxiunickname.Size = new Size(15, 14);
                
                this.pictureBoxxiunickname.Location = new Point(316, this.Groupnickname.Location.Y + (this.Groupnickname.Height - this.pictureBoxxiunickname.Height) / 2);
                
                this.pictureBoxxiunickname.Image = solnotra.Properties.Resources.bei_zu_an_niu;
                pictureBoxxiunickname.SizeMode = PictureBoxSizeMode.StretchImage;

                this.labelGroupnickname1.Visible = true;
                this.labelGroupnickname1.Text = textBoxxiugainickname.Text;
                this.panelxiugainickname.Visible = false;
                xiugainicheng = false;
            }
            else
            {
                this.panelxiugainickname.Visible = true;
                this.panelxiugainickname.Location = new Point(310 - this.panelxiugainickname.Width, this.Groupnickname.Location.Y + (this.Groupnickname.Height - this.panelxiugainickname.Height) / 2);
                this.pictureBoxxiunickname.Size = new Size(24, 22);
                this.pictureBoxxiunickname.Image = solnotra.Properties.Resources.bei_zhu_que_reng_1;
                this.pictureBoxxiunickname.Location = new Point(this.panelxiugainickname.Location.X + this.panelxiugainickname.Width + 6, this.Groupnickname.Location.Y + (this.Groupnickname.Height - this.pictureBoxxiunickname.Height) / 2);
                xiugainicheng = true;
                this.labelGroupnickname1.Visible = false;
                textBoxxiugainickname.Text = "";
            }
        }

        private void groupImage2_MouseEnter(object sender, EventArgs e)
        {


        }

        private void groupImage2_MouseLeave(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Repeats the InitVisible placement for the header, nickname, switch rows, member count
        /// and exit button at the new size. It changes no visibility and leaves the search strip
        /// and member grid where they were.
        /// </summary>
        private void GroupInfoForm_Resize(object sender, EventArgs e)
        {
            this.labeltitle.Location = new Point(0, 0);
            this.pictureBoxclose.Location = new Point(this.Width - this.pictureBoxclose.Width - 6, 0);
            

            this.pictureBoxgroup.Location = new Point(13, 41);

            if (isDepartment)
            {
                this.labelgroupname.Location = new Point(this.pictureBoxgroup.Location.X + this.pictureBoxgroup.Width + 12, this.pictureBoxgroup.Location.Y);
                this.labelcompanyname.Location = new Point(this.labelgroupname.Location.X, this.pictureBoxgroup.Location.Y + this.pictureBoxgroup.Height - this.labelcompanyname.Height);

                this.pictureBoxxiugaiqun.Location = new Point(this.labelgroupname.Location.X + 8 + this.labelgroupname.Width, this.labelgroupname.Location.Y + (this.labelgroupname.Height - this.pictureBoxxiugaiqun.Height) / 2);

                this.paneldepartment.Location = new Point(this.pictureBoxxiugaiqun.Location.X + this.pictureBoxxiugaiqun.Width + 8, this.labelgroupname.Location.Y + (this.labelgroupname.Height - this.paneldepartment.Height) / 2);
            }
            else
            {
                this.labelgroupname.Location = new Point(this.pictureBoxgroup.Location.X + this.pictureBoxgroup.Width + 12, this.pictureBoxgroup.Location.Y + (this.pictureBoxgroup.Height - this.labelgroupname.Height) / 2);
                this.pictureBoxxiugaiqun.Location = new Point(this.labelgroupname.Location.X + 8, this.labelgroupname.Location.Y + (this.labelgroupname.Height - this.pictureBoxxiugaiqun.Height) / 2);
            }
            this.panelxiugainickname.Size = new Size(124, 22);
            
            this.textBoxxiugainickname.Size = new Size(panelxiugainickname.Width - 24, 25);
            this.textBoxxiugainickname.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));

            this.textBoxxiugainickname.Location = new Point(12, 2);

            this.panelxiugaiqun.Size = new Size(172, 20);

            this.textBoxxiugaiqun.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.textBoxxiugaiqun.Location = new Point(12, 1);

            this.labelgroupmanger.Location = new Point(50, 109);


            this.Groupnickname.Location = new Point(50, 139);

            this.labelGroupnickname1.Location = new Point(this.Width - 50 - labelGroupnickname1.Width + 2, this.Groupnickname.Location.Y + (this.Groupnickname.Height - labelGroupnickname1.Height) / 2);

            this.pictureBoxxiunickname.Location = new Point(this.labelGroupnickname1.Location.X + this.labelGroupnickname1.Width + 8, this.Groupnickname.Location.Y + (this.Groupnickname.Height - this.pictureBoxxiunickname.Height) / 2);


            this.labelonlygroupmanger.Location = new Point(50, 169);
            this.onlygroupmanger1.Location = new Point(this.Width - 50 - this.onlygroupmanger1.Width, this.labelonlygroupmanger.Location.Y + (this.labelonlygroupmanger.Height - this.onlygroupmanger1.Height) / 2);

            this.labelnotdisturb.Location = new Point(50, 199);
            this.notdisturb1.Location = new Point(this.Width - 50 - this.notdisturb1.Width, this.labelnotdisturb.Location.Y + (this.labelnotdisturb.Height - this.notdisturb1.Height) / 2);

            this.labelzhiding.Location = new Point(50, 229);
            this.zhiding1.Location = new Point(this.Width - 50 - this.zhiding1.Width, this.labelzhiding.Location.Y + (this.labelzhiding.Height - this.zhiding1.Height) / 2);

            this.labelyanzheng.Location = new Point(50, 259);
            this.yanzheng1.Location = new Point(this.Width - 50 - this.yanzheng1.Width, this.labelyanzheng.Location.Y + (this.labelyanzheng.Height - this.yanzheng1.Height) / 2);

            this.labelnewview.Location = new Point(50, 289);
            this.newview1.Location = new Point(this.Width - 50 - this.newview1.Width, this.labelnewview.Location.Y + (this.labelnewview.Height - this.newview1.Height) / 2);


            this.labelgroupnum.Location = new Point(13, 343);

            this.labeladnew.Location = new Point(this.Width - labeladnew.Width - 13, 343);
            this.panelexit.Location = new Point((this.Width - this.panelexit.Width) / 2, this.Height - 52 + (52 - this.panelexit.Height) / 2);
        }

        /// <summary>
        /// Hover, press and release swap the exit button's background; the release also sends the
        /// request.
        /// </summary>
        private void label10_MouseEnter(object sender, EventArgs e)
        {
            this.panelexit.BackgroundImage = solnotra.Properties.Resources.duan_kai_2;
        }

        private void label10_MouseLeave(object sender, EventArgs e)
        {
            this.panelexit.BackgroundImage = solnotra.Properties.Resources.duan_kai_1;
        }

        private void label10_MouseDown(object sender, MouseEventArgs e)
        {
            this.panelexit.BackgroundImage = solnotra.Properties.Resources.duan_kai_3;
        }
   
        /// <summary>
        /// Sends ExitGroupRequest with the group id as both the id and submitcontent. For an admin,
        /// companyname carries the user's own memId; for anyone else it is empty. The form closes
        /// whether or not anyone subscribed.
        /// </summary>
        private void label10_MouseUp(object sender, MouseEventArgs e)
        {
            this.panelexit.BackgroundImage = solnotra.Properties.Resources.duan_kai_1;
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs item = new About.ClickMoreItemEventArgs(About.ClickMoreType.ExitGroupRequest, groupid);
                item.submitcontent = groupid;
                if (IsGuanLiYuan)
                {
                    item.companyname = Func.PersonInfo.memId;

                }
                else
                {
                    item.companyname = "";
                }
                this.ClickSend(this, item);
            }
            this.Close();
        }

        /// <summary>
        /// The hand cursor is set on the whole form and put back on leave, so it shows only while
        /// the pointer is over the add-member label.
        /// </summary>
        private void labeladnew_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void labeladnew_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Hands the whole group card to the subscriber with an AddNewMemberToGroup request, then
        /// closes the form. After either non-card constructor the card is null.
        /// </summary>
        private void labeladnew_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs item = new About.ClickMoreItemEventArgs(About.ClickMoreType.AddNewMemberToGroup, groupid);
                item.GroupInfo = GroupInfo;
                this.ClickSend(this, item);

            }
            this.Close();
        }

        public class ChatMessage
        {
            public string content = "";
            public string chattime = "";
            public bool Myselsef = true;
        }

        /// <summary>
        /// Signature of ClickSend; every request this form raises is an
        /// About.ClickMoreItemEventArgs.
        /// </summary>
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);

        /// <summary>
        /// Display lifecycle of the form. Within this class, ShowState starts as HaveClosed and
        /// becomes Closing only when the close box is released.
        /// </summary>
        public enum ShowUI
        {
            HaveOpened,
            Opening,
            HaveClosed,
            Closing
        }
    }
}

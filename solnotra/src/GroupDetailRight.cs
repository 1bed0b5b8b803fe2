/*
 * Shows one group's details in a scrollable GroupDeatail list and turns clicks on that list into
 * requests raised through the ClickSend event. The main constructor copies the GroupCardInfo and
 * GroupChatSet flags into fields and then calls Construct. Construct adds rows in a fixed order:
 * title, owner, my nickname, checkbox rows (two of them only for the group's manager), a member
 * label, a search box, one head-image row per member and an exit row. ClickVScrollHandler receives
 * every list click. It either places the inline edit panels over the clicked row or builds a
 * ClickMoreItemEventArgs for the owner of this form. Typing in the search overlay rebuilds the
 * list from a copy of GroupInfo, and the clear button rebuilds it from GroupInfo itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using solnotra.Tool;
using _ChatPanel;
using ChatSet = _ChatPanel.ChatSet;
using static solnotra.Func;
using static solnotra.About;
using System.Drawing.Drawing2D;
using System.Net.NetworkInformation;
using AForge.Video.DirectShow;
using AForge.Controls;
using AForge.Video;
using solnotra.Properties;
using System.Collections.Concurrent;

namespace solnotra
{
    public class GroupDetailRight : CCWin.SkinMainSingle
    {
        /// <summary>
        /// These four flag strings and NotDisturb are copied from GroupChatSet before Construct
        /// runs. Construct treats exactly "1" as checked (flag 4, image dan_xuan_kuang_4). Any
        /// other value, including the empty default, counts as unchecked (flag 1, image
        /// dan_xuan_kuang_1).
        /// </summary>
        private string OnlyManager1 = "";
        private string GroupTop1 = "";
        private string AddVrfify1 = "";
        private string NewView1 = "";
        /// <summary>
        /// Unlike the four fields above, this one starts as "0". Construct reads only whether it
        /// equals "1", so "0" and "" both produce an unchecked row.
        /// </summary>
        private string NotDisturb = "0";
        public MainForm.ShowUI ShowState = MainForm.ShowUI.HaveClosed;
        /// <summary>
        /// The group card shared by Construct, both inline editors, the search rebuild and the
        /// event payloads. Only the parameterized constructor assigns it, so after the
        /// parameterless constructor it stays null.
        /// </summary>
        private GroupCardInfo GroupInfo;
        /// <summary>
        /// A copy of GroupInfo.groupid. It is the imageList1 key for the group image and the id
        /// sent in most ClickSend payloads.
        /// </summary>
        public string Groupid = "";
        /// <summary>
        /// True only when the group's ManagerMemid equals PersonInfo.memId. It decides which
        /// checkbox rows appear, the exit row's label and the member id sent with an exit request.
        /// </summary>
        private bool IsGuanLiYuan = false;
        /// <summary>
        /// The clear button of the search overlay. It is created on the first non-empty search text
        /// and set back to null by PictureBoxqingchu_MouseClick, so null means no clear button is
        /// on the panel.
        /// </summary>
        private PictureBox qingchu;

        /// <summary>
        /// Configures the list with fixed display values but never calls Construct, so the list
        /// gets no items and GroupInfo stays null.
        /// </summary>
        public GroupDetailRight()
        {
            InitializeComponent();
            SetUIFont();
            // Each Convert.ToInt32("aa", 16) is 170, so the title text is the gray (170, 170,
            // 170).
            labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            // The slider colors work out to 238, 221 and 204 per channel, for the default, hover
            // and pressed states.
            groupDeatail1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            groupDeatail1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            groupDeatail1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            groupDeatail1.CloseStatus1 = solnotra.Properties.Resources.guan_bi_4;
            groupDeatail1.CloseStatus2 = solnotra.Properties.Resources.guan_bi_5;
            groupDeatail1.CloseStatus3 = solnotra.Properties.Resources.guan_bi_6;
            groupDeatail1.SlectedStatus1 = solnotra.Properties.Resources.dan_xuan_kuang_1;
            groupDeatail1.SlectedStatus2 = solnotra.Properties.Resources.dan_xuan_kuang_2;
            groupDeatail1.SlectedStatus3 = solnotra.Properties.Resources.dan_xuan_kuang_3;
            groupDeatail1.SlectedStatus4 = solnotra.Properties.Resources.dan_xuan_kuang_4;
            groupDeatail1.SlectedStatus5 = solnotra.Properties.Resources.dan_xuan_kuang_5;
            groupDeatail1.SlectedStatus6 = solnotra.Properties.Resources.dan_xuan_kuang_6;
            groupDeatail1.Companyname1 = "示例单位";

            groupDeatail1.Edit1 = solnotra.Properties.Resources.bei_zu_an_niu;
            groupDeatail1.DepartMentImage = solnotra.Properties.Resources._10px_zi_ti_di_kuang_huang;

            groupDeatail1.GroupImage = solnotra.Properties.Resources.qun_mo_ren_38X38;
            groupDeatail1.GroupName = "APP群聊";
            groupDeatail1.IsGuanLiYuan = true;

            groupDeatail1.IsDepartment = false;
            groupDeatail1.QunZhuName = "张三";

            groupDeatail1.MyNickName = "李四";
            groupDeatail1.GroupID = "123456";
            groupDeatail1.QingChuStatus1 = solnotra.Properties.Resources.ti_chu_qun_liao_ren_1;
            groupDeatail1.QingChuStatus2 = solnotra.Properties.Resources.ti_chu_qun_liao_ren_2;
            groupDeatail1.QingChuStatus3 = solnotra.Properties.Resources.ti_chu_qun_liao_ren_3;
            groupDeatail1.DuanKai1 = solnotra.Properties.Resources.duan_kai_1;
            groupDeatail1.DuanKai2 = solnotra.Properties.Resources.duan_kai_2;
            groupDeatail1.DuanKai3 = solnotra.Properties.Resources.duan_kai_3;
            // All interaction with the list reaches this form through ClickVScrollHandler, so this
            // subscription has to stay in place for any row to respond.
            groupDeatail1.ClickVScroll += new _ChatPanel.ChatSet.GroupDeatail.ClickVScrollHandler(ClickVScrollHandler);
            this.panelxiugainickname.Visible = false;
            this.panelxiugaiqun.Visible = false;
            this.pictureBoxxiunickname.Visible = false;
            this.pictureBoxxiugaiqun.Visible = false;
            // The nickname editor is 124 by 22. Its text box is inset 12 pixels and is 24 pixels
            // narrower, which leaves 100 pixels.
            panelxiugainickname.Size = new Size(124, 22);
            textBoxxiugainickname.Size = new Size(panelxiugainickname.Width - 24, 25);
            textBoxxiugainickname.Location = new Point(12, 2);
            textBoxxiugainickname.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));

            panelxiugaiqun.Size = new Size(172, 20);
            textBoxxiugainickname.Size = new Size(panelxiugaiqun.Width - 24, 25);
            textBoxxiugaiqun.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            textBoxxiugaiqun.Location = new Point(12, 1);

            this.panelsearch.Visible = false;
            // The search overlay is 26 pixels narrower than the form; for a Width of 360 it is 334
            // wide. InitPanelSearch sets the same width again.
            this.panelsearch.Size = new Size(this.Width - 20-6, 24);
            InitPanelSearch();
            // Double buffering plus painting only in WM_PAINT keeps the form from flickering while
            // the list is removed and re-added during search rebuilds.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);     // 双缓冲
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);     // 禁止擦除背景.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// Gives the title and the three text boxes pixel-sized fonts, so their size does not
        /// follow the system DPI setting.
        /// </summary>
        private void SetUIFont()
        { 
            // AutoScaleMode is switched off here because InitializeComponent set it to Font. With
            // Font mode, the font assignments below could rescale the child controls.
            this.AutoScaleMode = AutoScaleMode.None;

            labeltitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            textBoxxiugainickname.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            textBoxxiugaiqun.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
        }

        /// <summary>
        /// The order of steps matters. GroupInfo, Groupid, IsGuanLiYuan and the five setting flags
        /// must all be set before Construct, which is the last call, because Construct reads them.
        /// </summary>
        public GroupDetailRight(bool isdepartment, string companyname, GroupCardInfo GroupInfo1, GroupChatSet chatsetpara)
        {
            InitializeComponent();
            SetUIFont();

           
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);     // 双缓冲
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);     // 禁止擦除背景.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            this.ShowInTaskbar = false;
            IsGuanLiYuan = false;
        
            // Only the group's manager gets the extra checkbox rows and the dissolve label on the
            // exit row. Every other member sees the plain member view.
            if (GroupInfo1.ManagerMemid == PersonInfo.memId)
            {
                IsGuanLiYuan = true;
            }
            GroupInfo = GroupInfo1;
            Groupid = GroupInfo.groupid;
            // GroupChatSet.type "1" marks a department group. Any other value leaves IsDepartment
            // at the false set by InitializeComponent.
            if (chatsetpara.type == "1")
            {
                groupDeatail1.IsDepartment = true;
            }
            groupDeatail1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            groupDeatail1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            groupDeatail1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            groupDeatail1.CloseStatus1 = solnotra.Properties.Resources.guan_bi_4;
            groupDeatail1.CloseStatus2 = solnotra.Properties.Resources.guan_bi_5;
            groupDeatail1.CloseStatus3 = solnotra.Properties.Resources.guan_bi_6;
            groupDeatail1.SlectedStatus1 = solnotra.Properties.Resources.dan_xuan_kuang_1;
            groupDeatail1.SlectedStatus2 = solnotra.Properties.Resources.dan_xuan_kuang_2;
            groupDeatail1.SlectedStatus3 = solnotra.Properties.Resources.dan_xuan_kuang_3;
            groupDeatail1.SlectedStatus4 = solnotra.Properties.Resources.dan_xuan_kuang_4;
            groupDeatail1.SlectedStatus5 = solnotra.Properties.Resources.dan_xuan_kuang_5;
            groupDeatail1.SlectedStatus6 = solnotra.Properties.Resources.dan_xuan_kuang_6;
            groupDeatail1.MemberCout = GroupInfo1.Groupmemeber.Count;
            groupDeatail1.Companyname1 = companyname;
            groupDeatail1.Edit1 = solnotra.Properties.Resources.bei_zu_an_niu;
            groupDeatail1.DepartMentImage = solnotra.Properties.Resources._10px_zi_ti_di_kuang_huang;

            // The group image is added under Groupid and read back. The list's 38×38 ImageSize
            // means the control receives a 38×38 bitmap, not the caller's original image.
            imageList1.Images.Clear();
            imageList1.Images.Add(Groupid, GroupInfo1.GroupImage);
            groupDeatail1.GroupImage = imageList1.Images[Groupid];
            groupDeatail1.GroupName = GroupInfo1.groupname;
            groupDeatail1.IsGuanLiYuan = IsGuanLiYuan;
            groupDeatail1.QunZhuName = GroupInfo1.ManagerName;
            groupDeatail1.MyNickName = GroupInfo1.MyNickName;
            // A GroupInfo1 with MyNickName "" makes the nickname row show "暂无备注", while
            // GroupInfo1.MyNickName itself stays "".
            string _mynickname = "";
            // "暂无备注" is only a display fallback. The edit box below still gets the raw, possibly
            // empty, nickname.
            if (string.IsNullOrEmpty(groupDeatail1.MyNickName))
            {
                _mynickname = "暂无备注";
            }
            else {
                _mynickname = groupDeatail1.MyNickName ;
            }
            groupDeatail1.MyNickName = _mynickname;
            groupDeatail1.GroupID = GroupInfo1.groupid;
            groupDeatail1.QingChuStatus1 = solnotra.Properties.Resources.ti_chu_qun_liao_ren_1;
            groupDeatail1.QingChuStatus2 = solnotra.Properties.Resources.ti_chu_qun_liao_ren_2;
            groupDeatail1.QingChuStatus3 = solnotra.Properties.Resources.ti_chu_qun_liao_ren_3;
            groupDeatail1.DuanKai1 = solnotra.Properties.Resources.duan_kai_1;
            groupDeatail1.DuanKai2 = solnotra.Properties.Resources.duan_kai_2;
            groupDeatail1.DuanKai3 = solnotra.Properties.Resources.duan_kai_3;
            groupDeatail1.ClickVScroll += new _ChatPanel.ChatSet.GroupDeatail.ClickVScrollHandler(ClickVScrollHandler);
            this.panelxiugainickname.Visible = false;
            this.panelxiugaiqun.Visible = false;
            this.pictureBoxxiunickname.Visible = false;
            this.pictureBoxxiugaiqun.Visible = false;
            panelxiugainickname.Size = new Size(124, 22);
            panelxiugaiqun.Size = new Size(172, 20);
            textBoxxiugainickname.Size = new Size(panelxiugaiqun.Width - 24, 25);
            textBoxxiugainickname.Location = new Point(12, 2);
            textBoxxiugainickname.BackColor =Color.FromArgb(Convert.ToInt32("ee",16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            textBoxxiugaiqun.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            textBoxxiugaiqun.Location = new Point(12, 1);
            // The edit box gets the raw nickname, so an empty nickname opens the editor blank
            // rather than with the fallback text.
            textBoxxiugainickname.Text = GroupInfo1.MyNickName;

            this.panelsearch.Visible = false;
            this.panelsearch.Size = new Size(this.Width - 20-6, 24);
            InitPanelSearch();
            // These copies are what Construct reads. Changing chatsetpara after construction has
            // no effect on the rows.
            OnlyManager1 = chatsetpara.onlyadmin;
            GroupTop1 = chatsetpara.top;
            AddVrfify1 = chatsetpara.verify;
            NewView1 = chatsetpara.history;
            NotDisturb = chatsetpara.notdisturb;
            Construct(GroupInfo);
        }
        /// <summary>
        /// Updates only the stored card. The displayed row is not rebuilt here. The new name shows
        /// up the next time the group-name editor opens or the list is rebuilt from GroupInfo.
        /// </summary>
        public void SetGroupName(string value)
        {
            GroupInfo.groupname = value;
        }
        /// <summary>
        /// Every user action leaves this form through this event, with a ClickMoreType that says
        /// what was requested. Most raises check first that a handler is attached.
        /// </summary>
        public event GroupDetailRight.ClickEventHandler ClickSend;
        public delegate void ClickEventHandler(object sender, ClickMoreItemEventArgs e);

        /// <summary>
        /// Appends rows to groupDeatail1.Items without clearing it first. Both rebuild paths call
        /// Items.Clear before calling Construct, and the constructor relies on the list starting
        /// empty.
        /// </summary>
        private void Construct(GroupCardInfo GroupInfo1)
        {
            // imageList1 is cleared at the start and again at the end. Rows keep the bitmaps read
            // back from the list, so the final Clear leaves them intact.
            imageList1.Images.Clear();
            Font font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            Color color = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            // The title row has empty text. The values 38 and 11 passed to the control are its
            // height and gap, going by how the other rows vary them.
            _ChatPanel.ChatSet.GroupDetailItem item = new _ChatPanel.ChatSet.GroupDetailItem("", 38, 11, font, color, 1, solnotra.Properties.Resources.dan_xuan_kuang_1, ChatSet.GroupDeatail.GroupDetailItemState.QunTitle);
            groupDeatail1.Items.Add(item);

            font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            color = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));

            System.Drawing.Image image = solnotra.Properties.Resources.dan_xuan_kuang_1;
            _ChatPanel.ChatSet.GroupDetailItem groupitem = new _ChatPanel.ChatSet.GroupDetailItem("群主", 30, 30, font, color, 1, null, ChatSet.GroupDeatail.GroupDetailItemState.QunZhu);
            groupDeatail1.Items.Add(groupitem);

            _ChatPanel.ChatSet.GroupDetailItem groupitem1 = new _ChatPanel.ChatSet.GroupDetailItem("我在本群的昵称", 30, 0, font, color, 1, solnotra.Properties.Resources.dan_xuan_kuang_1, ChatSet.GroupDeatail.GroupDetailItemState.MyNickName);
            groupDeatail1.Items.Add(groupitem1);

            // flag is reused for every checkbox row: 1 means unchecked and 4 means checked. Each
            // branch sets both flag and image so that one row's state cannot leak into the next.
            int flag = 1;
            image = solnotra.Properties.Resources.dan_xuan_kuang_1;
            color = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            if (IsGuanLiYuan)
            {
                if (OnlyManager1 == "1")
                {
                    flag = 4;
                    image = solnotra.Properties.Resources.dan_xuan_kuang_4;
                }
                else
                {
                    flag = 1;
                    image = solnotra.Properties.Resources.dan_xuan_kuang_1;
                }
                _ChatPanel.ChatSet.GroupDetailItem groupitem5 = new _ChatPanel.ChatSet.GroupDetailItem("仅群主可管理", 30, 0, font, color, flag, image, ChatSet.GroupDeatail.GroupDetailItemState.Check);
                groupDeatail1.Items.Add(groupitem5);
                // The control receives the current user's id as ManagerMemid only when that user
                // manages the group. Otherwise it gets an empty string.
                groupDeatail1.ManagerMemid = PersonInfo.memId;
            }
            else {
                groupDeatail1.ManagerMemid = "";
            }
            // The do-not-disturb and top rows are added for every member, manager or not.
            if (NotDisturb == "1")
            {
                flag = 4;
                image = solnotra.Properties.Resources.dan_xuan_kuang_4;
            }
            else
            {
                flag = 1;
                image = solnotra.Properties.Resources.dan_xuan_kuang_1;
            }
            _ChatPanel.ChatSet.GroupDetailItem groupitem3 = new _ChatPanel.ChatSet.GroupDetailItem("消息免打扰", 30, 0, font, color, flag, image, ChatSet.GroupDeatail.GroupDetailItemState.Check);
            groupDeatail1.Items.Add(groupitem3);

            if (GroupTop1 == "1")
            {
                flag = 4;
                image = solnotra.Properties.Resources.dan_xuan_kuang_4;
            }
            else
            {
                flag = 1;
                image = solnotra.Properties.Resources.dan_xuan_kuang_1;
            }
            _ChatPanel.ChatSet.GroupDetailItem groupitem4 = new _ChatPanel.ChatSet.GroupDetailItem("群置顶", 30, 0, font, color, flag, image, ChatSet.GroupDeatail.GroupDetailItemState.Check);
            groupDeatail1.Items.Add(groupitem4);

            // The verification and history rows, like the first checkbox row, exist only for the
            // manager. The number of rows therefore differs between roles, and nothing can rely on
            // row positions.
            if (IsGuanLiYuan)
            {
                if (AddVrfify1 == "1")
                {
                    flag = 4;
                    image = solnotra.Properties.Resources.dan_xuan_kuang_4;
                }
                else
                {
                    flag = 1;
                    image = solnotra.Properties.Resources.dan_xuan_kuang_1;
                }
                _ChatPanel.ChatSet.GroupDetailItem groupitem6 = new _ChatPanel.ChatSet.GroupDetailItem("入群验证", 30, 0, font, color, flag, image, ChatSet.GroupDeatail.GroupDetailItemState.Check);
                groupDeatail1.Items.Add(groupitem6);
                if (NewView1 == "1")
                {
                    flag = 4;
                    image = solnotra.Properties.Resources.dan_xuan_kuang_4;
                }
                else
                {
                    flag = 1;
                    image = solnotra.Properties.Resources.dan_xuan_kuang_1;
                }
                _ChatPanel.ChatSet.GroupDetailItem groupitem7 = new _ChatPanel.ChatSet.GroupDetailItem("新成员可查看聊天记录", 30, 0, font, color, flag, image, ChatSet.GroupDeatail.GroupDetailItemState.Check);
                groupDeatail1.Items.Add(groupitem7);
            }

            // Gray (153, 153, 153) for the member label. The search row that follows uses (247,
            // 247, 247), the same color as the search overlay panel.
            color = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            _ChatPanel.ChatSet.GroupDetailItem groupitem2 = new _ChatPanel.ChatSet.GroupDetailItem("群成员：", 34, 24, font, color, 1, null, ChatSet.GroupDeatail.GroupDetailItemState.Label);
            groupDeatail1.Items.Add(groupitem2);
            color = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
            _ChatPanel.ChatSet.GroupDetailItem groupitem9 = new _ChatPanel.ChatSet.GroupDetailItem("群成员：", 24, 0, font, color, 1, solnotra.Properties.Resources.fang_da_jing, ChatSet.GroupDeatail.GroupDetailItemState.SearchBox);
            groupDeatail1.Items.Add(groupitem9);

            // Member rows follow the enumeration order of the Groupmemeber dictionary. A null card
            // or null member dictionary skips the rows but still adds the exit row.
            if (GroupInfo1 != null && GroupInfo1.Groupmemeber != null)
            {
                foreach (string memid in GroupInfo1.Groupmemeber.Keys)
                {
                    bool imageFound = false;
                    // GetUserImage returns the default avatar passed in when it finds no picture,
                    // and reports through imageFound whether a real picture was found.
                    System.Drawing.Image image1 = GetUserImage(memid, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref imageFound);
                    if (imageFound)
                    {
                        // The old entry under this member id is removed before adding, so the
                        // indexer read back below returns this image rather than an earlier one
                        // with the same key.
                        if (imageList1.Images.ContainsKey(memid))
                        {
                            imageList1.Images.RemoveByKey(memid);
                        }
                        imageList1.Images.Add(memid, image1);
                        image1 = imageList1.Images[memid]; 
                    }
                    string notestr = "";
                    string gnote = "";
                    // The display name comes from note first, then gnote, then the member
                    // dictionary. For example, note "", gnote "G" and a dictionary value "N" give
                    // "G".
                    if (GroupInfo1.note.ContainsKey(memid))
                    {
                        notestr = GroupInfo1.note[memid];
                    }
                    if (GroupInfo1.gnote.ContainsKey(memid))
                    {
                        gnote = GroupInfo1.gnote[memid];
                    }
                    string personname = GroupInfo1.Groupmemeber[memid];
                    if (!string.IsNullOrEmpty(notestr))
                    {
                        personname = notestr;
                    }
                    else if (!string.IsNullOrEmpty(gnote))
                    {
                        personname = gnote;
                    }
                    // The head-image row carries the member id, so clicks on it come back with
                    // e.memid set to that member.
                    _ChatPanel.ChatSet.GroupDetailItem ditem = new _ChatPanel.ChatSet.GroupDetailItem(memid, personname, image1, ChatSet.GroupDeatail.GroupDetailItemState.HeadImage, 60, imageFound);
                    groupDeatail1.Items.Add(ditem);
                }
            }

            // (252, 48, 48) is a red for the exit row. The manager sees "解散群聊" and everyone else
            // "退出群聊".
            color = Color.FromArgb(Convert.ToInt32("fc", 16), Convert.ToInt32("30", 16), Convert.ToInt32("30", 16));
            string remark = "退出群聊";
            if (IsGuanLiYuan)
            {
                remark = "解散群聊";
            }
            _ChatPanel.ChatSet.GroupDetailItem outitem = new _ChatPanel.ChatSet.GroupDetailItem(remark, 30, 24, font, color, 1, solnotra.Properties.Resources.duan_kai_1, ChatSet.GroupDeatail.GroupDetailItemState.Exit);
            groupDeatail1.Items.Add(outitem);
            imageList1.Images.Clear();
        }

        /// <summary>
        /// Dispatches on e.clicktype. Any exception thrown while handling a click is caught and,
        /// when LogErrorWrite is set, logged with an HH:mm:ss prefix, so a failing handler never
        /// reaches the list control.
        /// </summary>
        public void ClickVScrollHandler(object sender, _ChatPanel.ChatSet.GroupDeatail.GroupDetailItemClickEventArgs e)
        {
            try
            {
                switch (e.clicktype)
                {
                    case _ChatPanel.ChatSet.GroupDeatail.GroupImageClickType.ClickCheck:
                        {
                            // The checkbox rows are told apart by substrings of their row text, so
                            // changing the labels in Construct changes which branch runs. e.memid
                            // is passed on as companyid.
                            string type = e.name;
                            string groupid = e.memid;
                            if (type.Contains("仅群主"))
                            { 
                            }
                            else if (type.Contains("免打扰"))
                            {
                                if (ClickSend != null)
                                {
                                    ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.ChatGroupNotDisturb, "");
                                    e1.submitcontent = Groupid;
                                    e1.companyid = groupid;
                                    ClickSend(this, e1);
                                }
                            }
                            else if (type.Contains("群置顶"))
                            {
                                // The top row is saved to local storage first, with the current
                                // time as text such as yyyy-MM-dd HH:mm:ss in 24-hour form. Only
                                // after that is the event raised.
                                string time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                XmlHelper4.UpdateChatTop(GroupAndPersonInfoTabelName, database, Groupid, groupid, time);
                                if (ClickSend != null)
                                {
                                    ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.ChatChatTopper, "");
                                    e1.submitcontent = Groupid;
                                    e1.companyid = groupid;
                                    ClickSend(this, e1);
                                }
                            }
                            else if (type.Contains("入群验证"))
                            {
                                
                            }
                            else if (type.Contains("新成员"))
                            {
                                
                            }
                        }
                        break;
                    // Any scroll of the list hides both inline editors, both confirm icons and the
                    // search overlay, because their fixed positions would no longer match the row
                    // they belong to.
                    case _ChatPanel.ChatSet.GroupDeatail.GroupImageClickType.Move: 
                        {
                            this.panelxiugaiqun.Visible = false;
                            this.pictureBoxxiugaiqun.Visible = false;
                            this.panelxiugainickname.Visible = false;
                            this.pictureBoxxiunickname.Visible = false;
                            this.panelsearch.Visible = false;
                        }
                        break;
                    case _ChatPanel.ChatSet.GroupDeatail.GroupImageClickType.XiuGaiQunBeiZhu:
                        {
                            // Department groups center the editor within 20 pixels instead of the
                            // row height, since their row layout differs.
                            Rectangle rect = e.Qunrect;
                            int itemheight = rect.Height;
                            if (e.isdepartment)
                            {
                                itemheight = 20;
                            }
                            // x skips 13 + 38 + 12 = 63 pixels for the group image. y centers the
                            // 20-pixel panel and then adds the 30-pixel title bar above the list.
                            // For example, a row at (0, 10) with height 60 gives (63, 60).
                            panelxiugaiqun.Location = new Point(rect.Location.X + 13 + 38 + 12, rect.Y + (itemheight - panelxiugaiqun.Height) / 2  +pictureBox1.Height );
                            this.panelxiugaiqun.Visible = true;
                            // The confirm icon sits 6 pixels right of the panel: 63 + 172 + 6 =
                            // 241. Centering its 22-pixel height in the same example row gives y =
                            // 10 + 19 + 30 = 59.
                            pictureBoxxiugaiqun.Location = new Point(panelxiugaiqun.Location.X + panelxiugaiqun.Width + 6, rect.Y + (itemheight - pictureBoxxiunickname.Height) / 2 + pictureBox1.Height);
                            this.pictureBoxxiugaiqun.Visible = true;
                            textBoxxiugaiqun.Text = GroupInfo.groupname;
                        }
                        break;
                    case _ChatPanel.ChatSet.GroupDeatail.GroupImageClickType.XiuGaiMyNickName:
                        {
                            Rectangle rect = e.Qunrect;
                            // The editor is filled from GroupInfo, not from the row text, so an
                            // empty nickname opens blank instead of with the fallback.
                            textBoxxiugainickname.Text = GroupInfo.MyNickName;
                            // The nickname editor is right-aligned, 50 pixels from the row's right
                            // edge. A row at (0, 100) that is 360 by 30 gives x = 360 − 50 − 124 =
                            // 186 and y = 100 + 4 + 30 = 134. The icon then goes to x = 186 + 124
                            // + 6 = 316.
                            panelxiugainickname.Location = new Point(rect.Location.X + rect.Width - 50 - panelxiugainickname.Width, rect.Y + ( rect.Height - panelxiugainickname.Height) / 2 + pictureBox1.Height);
                            this.panelxiugainickname.Visible = true;
                            pictureBoxxiunickname.Location = new Point(panelxiugainickname.Location.X + panelxiugainickname.Width + 6, rect.Y + (rect.Height - pictureBoxxiunickname.Height) / 2 + pictureBox1.Height);
                            this.pictureBoxxiunickname.Visible = true;
                        }
                        break;
                    // This is the same request that the title bar's close button raises in
                    // pictureBox1_MouseUp.
                    case _ChatPanel.ChatSet.GroupDeatail.GroupImageClickType.Close:
                        if (ClickSend != null)
                        {
                            ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.CloseRightGroupCard, false);
                            ClickSend(this, e1);
                        }
                        break;
                    case _ChatPanel.ChatSet.GroupDeatail.GroupImageClickType.Exit:
                        if (ClickSend != null)
                        {
                            // companyname carries the current user's id only when that user
                            // manages the group. The receiver can therefore tell a dissolve
                            // request (non-empty) from a leave request (empty).
                            ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.ExitGroupRequest, e.GroupID);
                            e1.submitcontent = e.GroupID;
                            if (IsGuanLiYuan)
                            {
                                e1.companyname = PersonInfo.memId;
                            }
                            else
                            {
                                e1.companyname = "";
                            }
                            if (IsGuanLiYuan)
                            {
                                e1.companyname = PersonInfo.memId;
                            }
                            else
                            {
                                e1.companyname = "";
                            }
                            ClickSend(this, e1);
                        }
                        break;
                    case _ChatPanel.ChatSet.GroupDeatail.GroupImageClickType.ClickQingChu:
                        if (ClickSend != null)
                        {
                            // The removal request names the member both as the main argument and
                            // in memid, with the group id in companyid.
                            ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.DeleteMemberAccordGroupRequest, e.memid);
                            e1.memid = e.memid;
                            e1.companyid = e.GroupID;
                            ClickSend(this, e1);
                        }
                        break;
                    case _ChatPanel.ChatSet.GroupDeatail.GroupImageClickType.ClickCard:
                        {
                            // Opens the card of the clicked member. The group id travels in
                            // companyname, not in companyid.
                            About.ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.ClickPersonHeadImage, e.memid);
                            e1.memid = e.memid;
                            e1.companyname = e.GroupID;
                            ClickSend(this, e1);
                        }
                        break;
                    case _ChatPanel.ChatSet.GroupDeatail.GroupImageClickType.AddMember:
                        if (ClickSend != null)
                        {
                            // The whole GroupInfo goes with the add-member request, so the
                            // receiver sees the current member dictionary.
                            ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.AddNewMemberToGroup, e.GroupID);
                            e1.GroupInfo = GroupInfo;
                            ClickSend(this, e1);
                        }
                        break;
                    // Places the overlay over the search row, 13 pixels in and shifted down by the
                    // title bar. The MouseClick handler is called directly to clear the
                    // placeholder; passing nulls works because that handler ignores its arguments.
                    case _ChatPanel.ChatSet.GroupDeatail.GroupImageClickType.ClickSearchBox:
                        {
                            this.panelsearch.Visible = true;

                            Rectangle rect = e.Qunrect;
                            panelsearch.Location = new Point(rect.Location.X + 13, rect.Location.Y + pictureBox1.Height);
                            textBoxsearch.Focus();
                            textBoxsearch_MouseClick(null, null);
                        }
                        break;
                    case _ChatPanel.ChatSet.GroupDeatail.GroupImageClickType.ZhuanRangQunZhu:
                        if (ClickSend != null)
                        {
                            // Carries the group id, the full member dictionary and the group name,
                            // which is what an ownership-transfer picker needs.
                            ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.ZhuanRangQunZhu, e.GroupID);
                            e1.companyid = GroupInfo.groupid;
                            e1.GroupMemberName = GroupInfo.Groupmemeber;
                            e1.submitcontent = GroupInfo.groupname;
                            if (e1 != null)
                            {
                                ClickSend(this, e1);
                            }
                        }
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                if (LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GroupDetailRightClickVScrollHandler:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// The load handler and the resize handler lay out the form the same way. On a form 360
        /// wide, the 30×30 close button lands at x = 324 and the list fills everything below the
        /// 30-pixel title.
        /// </summary>
        private void Form18_Load(object sender, EventArgs e)
        {
            labeltitle.Size = new Size(150, 30);
            labeltitle.Location = new Point(0, 0);
            pictureBox1.Size = new Size(30, 30);
            pictureBox1.Location = new Point(this.Width - pictureBox1.Width - 6, 0);
            this.groupDeatail1.Size = new Size(this.Width, this.Height - pictureBox1.Height);
            this.groupDeatail1.Location = new Point(0, labeltitle.Height);
        }

        private void GroupDetailRight_Resize(object sender, EventArgs e)
        {
            labeltitle.Size = new Size(150, 30);
            labeltitle.Location = new Point(0, 0);
            pictureBox1.Size = new Size(30, 30);
            pictureBox1.Location = new Point(this.Width - pictureBox1.Width - 6, 0);
            this.groupDeatail1.Size = new Size(this.Width, this.Height - pictureBox1.Height);
            this.groupDeatail1.Location = new Point(0, labeltitle.Height);
        }

        private void panelxiugaiqun_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxxiunickname.Image = solnotra.Properties.Resources.bei_zhu_que_reng_1;
        }

        /// <summary>
        /// The confirm icons use three background images: 1 for normal, 2 for hover and 3 for
        /// pressed. MouseUp returns them to 1.
        /// </summary>
        private void pictureBoxxiugaiqun_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxxiugaiqun.BackgroundImage = solnotra.Properties.Resources.bei_zhu_que_reng_2;
        }

        private void pictureBoxxiugaiqun_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxxiugaiqun.BackgroundImage = solnotra.Properties.Resources.bei_zhu_que_reng_1;
        }

        private void pictureBoxxiugaiqun_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxxiugaiqun.BackgroundImage = solnotra.Properties.Resources.bei_zhu_que_reng_3;
        }

        /// <summary>
        /// Releasing the confirm icon commits the group name. The editor is hidden in every case,
        /// even when the request is turned into a notice.
        /// </summary>
        private void pictureBoxxiugaiqun_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxxiugaiqun.BackgroundImage = solnotra.Properties.Resources.bei_zhu_que_reng_1;

            this.pictureBoxxiugaiqun.Visible = false;
            this.panelxiugaiqun.Visible = false;
            ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.ModifyGroupName, Groupid);
            e1.memid = Groupid;
            e1.submitcontent = textBoxxiugaiqun.Text;
            // An empty name does not become a rename. The same event is raised as ShowTiShiContent
            // with "群名称不能为空", and the row stays as it was.
            if (string.IsNullOrEmpty(e1.submitcontent))
            {
                e1.ClickType = ClickMoreType.ShowTiShiContent;
                e1.submitcontent = "群名称不能为空";
            }
            else {               
                // A non-empty name updates only the displayed row. GroupInfo.groupname is left to
                // SetGroupName.
                groupDeatail1.ClearSelected(true, textBoxxiugaiqun.Text);
            }
            if (ClickSend != null)
            {
                ClickSend(this, e1);
            }
        }

        private void pictureBoxxiunickname_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxxiunickname.BackgroundImage = solnotra.Properties.Resources.bei_zhu_que_reng_2;
        }

        private void pictureBoxxiunickname_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxxiunickname.BackgroundImage = solnotra.Properties.Resources.bei_zhu_que_reng_1;
        }

        private void pictureBoxxiunickname_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxxiunickname.BackgroundImage = solnotra.Properties.Resources.bei_zhu_que_reng_3;
        }

        /// <summary>
        /// Commits the nickname. Empty input shows the stored nickname, or "暂无备注" when that is
        /// empty too, and leaves GroupInfo unchanged. Non-empty input such as "abc" is stored in
        /// GroupInfo and shown.
        /// </summary>
        private void pictureBoxxiunickname_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxxiunickname.BackgroundImage = solnotra.Properties.Resources.bei_zhu_que_reng_1;
            this.pictureBoxxiunickname.Visible = false;
            this.panelxiugainickname.Visible = false;
            
            string mynickname = textBoxxiugainickname.Text;

            if (string.IsNullOrEmpty(textBoxxiugainickname.Text))
            {
                if (string.IsNullOrEmpty(GroupInfo.MyNickName))
                {
                    mynickname = "暂无备注";
                }
                else { mynickname = GroupInfo.MyNickName; }
            }
            else
            {
                GroupInfo.MyNickName = mynickname;
            }
            groupDeatail1.ClearSelected(false, mynickname);
            if (ClickSend != null)
            {
                // companyname carries the raw box text, not the display fallback. Empty text turns
                // the request into a ShowTiShiContent notice with "昵称不能为空".
                ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.ModifyMyNickNameInGroup, Groupid);
                e1.companyid = Groupid;
                e1.companyname = textBoxxiugainickname.Text;
                if (string.IsNullOrEmpty(textBoxxiugainickname.Text))
                {
                    e1.ClickType = ClickMoreType.ShowTiShiContent;
                    e1.submitcontent = "昵称不能为空";
                }
                ClickSend(this, e1);
            }
        }
        /// <summary>
        /// 初始化搜索面板
        /// </summary>
        private void InitPanelSearch()
        {
            // Restores the placeholder state: the gray (187) "搜索" text, the visible magnifier at
            // (13, 5) and a text box starting at x 31. With a sub-panel 334 wide the box is 334 −
            // 31 = 303 wide. Setting Text raises TextChanged whenever the box held different text.
            this.panelsearch.Size = new Size(this.Width - 20-6, 24);
            panelsearch.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));

            panelsearchsub.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
            panelsearchsub.Size = new Size(panelsearch.Width, 24);
            panelsearchsub.Location = new Point(0, 0);
            pictureBoxsearch.Visible = true;
            pictureBoxsearch.Location = new Point(13, 5);
            textBoxsearch.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
            textBoxsearch.Text = "搜索";
            textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            textBoxsearch.Select(0, 0);
            textBoxsearch.Size = new Size(panelsearchsub.Width -13-18, 18);
            textBoxsearch.Location = new Point(31, 3);
        }

        private void textBoxsearch_MouseClick(object sender, MouseEventArgs e)
        {
            // The magnifier is hidden on the first click, and the box moves to x 13 and takes its width.
            if (!pictureBoxsearch.Visible)
                return;
            pictureBoxsearch.Visible = false;
            textBoxsearch.Size = new Size(panelsearchsub.Width - 13, 18);
            textBoxsearch.Location = new Point(13 , 3);
            textBoxsearch.Text = "";
        }

        /// <summary>
        /// The clear button brightens while the pointer is over the text box and returns to its
        /// normal image when the pointer leaves.
        /// </summary>
        private void textBoxsearch_MouseEnter(object sender, EventArgs e)
        {
            if (qingchu!=null)
            {
                qingchu.Image = solnotra.Properties.Resources.qing_chu_2;
            }
            this.Cursor = Cursors.IBeam;
        }

        private void textBoxsearch_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (qingchu != null)
            {
                qingchu.Image = solnotra.Properties.Resources.qing_chu_1;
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
        /// Clearing the search resets the overlay and detaches and disposes of the clear button
        /// reference, so the next typing creates a fresh button with fresh handlers. It then
        /// rebuilds the full list from GroupInfo.
        /// </summary>
        private void PictureBoxqingchu_MouseClick(object sender, MouseEventArgs e)
        {
            InitPanelSearch();
            if (qingchu != null)
            {
                if (this.panelsearchsub.Controls.IndexOf(this.qingchu) != -1)
                {
                    qingchu.MouseClick -= PictureBoxqingchu_MouseClick;
                    qingchu.MouseEnter -= qingchu_MouseEnter;
                    qingchu.MouseLeave -= qingchu_MouseLeave;
                    this.panelsearchsub.Controls.Remove(qingchu);
                    qingchu = null;
                }
            }
         

           
            // The list is taken out of Controls while its rows are cleared and rebuilt, and then
            // added back. Adding it back places it last in the Controls collection.
            this.Controls.Remove(this.groupDeatail1);
            this.groupDeatail1.Items.Clear();
            Construct(GroupInfo);
           
           
            this.Controls.Add(this.groupDeatail1);
        }

        /// <summary>
        /// An empty text returns before any rebuild. Otherwise the clear button is created or
        /// reattached, a trailing placeholder is cut off, and the list is rebuilt.
        /// </summary>
        private void textBoxsearch_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBoxsearch.Text))
            {
                return;
            }
            if (qingchu==null)
            {
                textBoxsearch.ForeColor = Color.Black;
                qingchu = new PictureBox();
                qingchu.Size = new Size(16, 16);
                qingchu.Image = solnotra.Properties.Resources.qing_chu_1;
                qingchu.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                this.panelsearchsub.Controls.Add(qingchu);
                // The clear button sits 29 pixels from the sub-panel's right edge, and the text
                // box shrinks to width − 55. For a width of 334 that puts the button at x 305 with
                // a box 279 wide.
                qingchu.Location = new Point(panelsearchsub.Width-29, 4);
                qingchu.Visible = true;

                qingchu.MouseClick += PictureBoxqingchu_MouseClick;
                qingchu.MouseEnter += qingchu_MouseEnter;
                qingchu.MouseLeave += qingchu_MouseLeave;
                textBoxsearch.Size = new Size(panelsearchsub.Width - 55, 18);
                textBoxsearch.Location = new Point(13, 3);
            }
            else if (!(textBoxsearch.Text.Contains("搜索")) && !string.IsNullOrEmpty(textBoxsearch.Text))
            {
                textBoxsearch.ForeColor = Color.Black;
                if (this.panelsearchsub.Controls.IndexOf(this.qingchu) == -1)
                {
                    this.panelsearchsub.Controls.Add(qingchu);
                }
                qingchu.Location = new Point(panelsearchsub.Width - 29, 4);
                qingchu.Visible = true;
                textBoxsearch.Size = new Size(panelsearchsub.Width - 55, 18);
                textBoxsearch.Location = new Point(13, 3);
            }
            if (textBoxsearch.Text.Contains("搜索"))
            {
                // Typing in front of the placeholder yields text such as "a搜索". The index is 1, so
                // the text becomes "a", and that assignment raises TextChanged again for "a". Text
                // that starts with "搜索" is left as it is.
                int selectsingnindex = textBoxsearch.Text.IndexOf("搜索");
                if (selectsingnindex!= 0)
                {
                    textBoxsearch.Text = textBoxsearch.Text.Substring(0, selectsingnindex);
                    textBoxsearch.Select(textBoxsearch.TextLength, 0);
                    textBoxsearch.ScrollToCaret();
                }
            }
            if (!string.IsNullOrEmpty(textBoxsearch.Text))
            {
                Dictionary<string, string> memeber = new Dictionary<string, string>();
                // The copy gets a new, empty member dictionary and no note maps. Construct
                // therefore adds no member rows for it.
                GroupCardInfo Group = new GroupCardInfo();
                Group.companyname = GroupInfo.companyname;
                Group.Department = GroupInfo.Department;
                Group.groupid = GroupInfo.groupid;
                Group.GroupImage = GroupInfo.GroupImage;
                Group.Groupmemeber = memeber;
                Group.groupname = GroupInfo.groupname;
                Group.ManagerMemid = GroupInfo.ManagerMemid;
                Group.ManagerName = GroupInfo.ManagerName;
                Group.MyNickName = GroupInfo.MyNickName;
                Group.newview = GroupInfo.newview;
                Group.Notdisturb = GroupInfo.Notdisturb;
                Group.OnlyManage = GroupInfo.OnlyManage;
                Group.YanZheng = GroupInfo.YanZheng;

                this.Controls.Remove(this.groupDeatail1);
                this.groupDeatail1.Items.Clear();
                Construct(Group);
                this.Controls.Add(this.groupDeatail1);
            }
        }
        
        /// <summary>
        /// panelsearchsub is anchored left and right, so its width follows the overlay. This keeps
        /// the clear button 29 pixels from the new right edge.
        /// </summary>
        private void panelsearch_Resize(object sender, EventArgs e)
        {
            if (qingchu!=null)
            {
                qingchu.Location = new Point(panelsearchsub.Width - 29, 4);
            }
        }

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            pictureBox1.Image = solnotra.Properties.Resources.guan_bi_5;
            this.Cursor = Cursors.Hand;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            pictureBox1.Image = solnotra.Properties.Resources.guan_bi_4;
            this.Cursor = Cursors.Arrow;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBox1.Image = solnotra.Properties.Resources.guan_bi_6;
        }

        /// <summary>
        /// Releasing the close button restores its normal image and asks the owner to close the
        /// group card, with false as the second argument.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBox1.Image = solnotra.Properties.Resources.guan_bi_4;
            if (ClickSend != null)
            {
                ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.CloseRightGroupCard, false);
                ClickSend(this, e1);
            }
        }

        private System.ComponentModel.IContainer components = null;
        private _ChatPanel.ChatSet.GroupDeatail groupDeatail1;
        private System.Windows.Forms.Panel panelxiugaiqun;
        private System.Windows.Forms.TextBox textBoxxiugaiqun;
        private System.Windows.Forms.Panel panelxiugainickname;
        private System.Windows.Forms.TextBox textBoxxiugainickname;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.PictureBox pictureBoxxiunickname;
        private System.Windows.Forms.PictureBox pictureBoxxiugaiqun;
        private System.Windows.Forms.Panel panelsearch;
        private System.Windows.Forms.Panel panelsearchsub;
        private System.Windows.Forms.TextBox textBoxsearch;
        private System.Windows.Forms.PictureBox pictureBoxsearch;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labeltitle;
        /// <summary>
        /// The list is set to 38×38 at 32-bit depth. Construct uses it only for the moment images
        /// are added and read back, and clears it afterwards.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;

        /// <summary>
        /// Disposes the component container, which holds imageList1, before the base class disposes
        /// the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The sizes and positions set here are mostly replaced by the constructors, SetUIFont, the
        /// load handler and the resize handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupDetailRight));
            this.panelxiugaiqun = new System.Windows.Forms.Panel();
            this.textBoxxiugaiqun = new System.Windows.Forms.TextBox();
            this.panelxiugainickname = new System.Windows.Forms.Panel();
            this.textBoxxiugainickname = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.pictureBoxxiunickname = new System.Windows.Forms.PictureBox();
            this.pictureBoxxiugaiqun = new System.Windows.Forms.PictureBox();
            this.groupDeatail1 = new _ChatPanel.ChatSet.GroupDeatail();
            this.panelsearch = new System.Windows.Forms.Panel();
            this.panelsearchsub = new System.Windows.Forms.Panel();
            this.textBoxsearch = new System.Windows.Forms.TextBox();
            this.pictureBoxsearch = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labeltitle = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelxiugaiqun.SuspendLayout();
            this.panelxiugainickname.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxxiunickname)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxxiugaiqun)).BeginInit();
            this.panelsearch.SuspendLayout();
            this.panelsearchsub.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelxiugaiqun
            // 
            this.panelxiugaiqun.BackgroundImage = solnotra.Properties.Resources.bei_zhu_kuang_2;
            this.panelxiugaiqun.Controls.Add(this.textBoxxiugaiqun);
            this.panelxiugaiqun.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.panelxiugaiqun.Location = new System.Drawing.Point(94, 100);
            this.panelxiugaiqun.Margin = new System.Windows.Forms.Padding(0);
            this.panelxiugaiqun.Name = "panelxiugaiqun";
            this.panelxiugaiqun.Size = new System.Drawing.Size(172, 20);
            this.panelxiugaiqun.TabIndex = 46;
            this.panelxiugaiqun.MouseEnter += new System.EventHandler(this.panelxiugaiqun_MouseEnter);
            // 
            // textBoxxiugaiqun
            // 
            this.textBoxxiugaiqun.BackColor = System.Drawing.Color.White;
            this.textBoxxiugaiqun.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxxiugaiqun.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxxiugaiqun.ForeColor = System.Drawing.Color.Black;
            this.textBoxxiugaiqun.Location = new System.Drawing.Point(16, 0);
            this.textBoxxiugaiqun.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxxiugaiqun.Name = "textBoxxiugaiqun";
            this.textBoxxiugaiqun.Size = new System.Drawing.Size(134, 18);
            this.textBoxxiugaiqun.TabIndex = 1;
            // 
            // panelxiugainickname
            // 
            this.panelxiugainickname.BackgroundImage = solnotra.Properties.Resources.bei_zhu_kuang_3;
            this.panelxiugainickname.Controls.Add(this.textBoxxiugainickname);
            this.panelxiugainickname.Controls.Add(this.textBox1);
            this.panelxiugainickname.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.panelxiugainickname.Location = new System.Drawing.Point(110, 340);
            this.panelxiugainickname.Margin = new System.Windows.Forms.Padding(0);
            this.panelxiugainickname.Name = "panelxiugainickname";
            this.panelxiugainickname.Size = new System.Drawing.Size(124, 22);
            this.panelxiugainickname.TabIndex = 47;
            // 
            // textBoxxiugainickname
            // 
            this.textBoxxiugainickname.BackColor = System.Drawing.Color.White;
            this.textBoxxiugainickname.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxxiugainickname.ForeColor = System.Drawing.Color.Black;
            this.textBoxxiugainickname.Location = new System.Drawing.Point(7, 4);
            this.textBoxxiugainickname.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxxiugainickname.Name = "textBoxxiugainickname";
            this.textBoxxiugainickname.Size = new System.Drawing.Size(87, 18);
            this.textBoxxiugainickname.TabIndex = 1;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(26, 30);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 18);
            this.textBox1.TabIndex = 0;
            // 
            // pictureBoxxiunickname
            // 
            this.pictureBoxxiunickname.Image = solnotra.Properties.Resources.bei_zhu_que_reng_1;
            this.pictureBoxxiunickname.Location = new System.Drawing.Point(261, 340);
            this.pictureBoxxiunickname.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxxiunickname.Name = "pictureBoxxiunickname";
            this.pictureBoxxiunickname.Size = new System.Drawing.Size(24, 22);
            this.pictureBoxxiunickname.TabIndex = 48;
            this.pictureBoxxiunickname.TabStop = false;
            this.pictureBoxxiunickname.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxxiunickname_MouseDown);
            this.pictureBoxxiunickname.MouseEnter += new System.EventHandler(this.pictureBoxxiunickname_MouseEnter);
            this.pictureBoxxiunickname.MouseLeave += new System.EventHandler(this.pictureBoxxiunickname_MouseLeave);
            this.pictureBoxxiunickname.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxxiunickname_MouseUp);
            // 
            // pictureBoxxiugaiqun
            // 
            this.pictureBoxxiugaiqun.Image = solnotra.Properties.Resources.bei_zhu_que_reng_1;
            this.pictureBoxxiugaiqun.Location = new System.Drawing.Point(300, 100);
            this.pictureBoxxiugaiqun.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxxiugaiqun.Name = "pictureBoxxiugaiqun";
            this.pictureBoxxiugaiqun.Size = new System.Drawing.Size(24, 22);
            this.pictureBoxxiugaiqun.TabIndex = 48;
            this.pictureBoxxiugaiqun.TabStop = false;
            this.pictureBoxxiugaiqun.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxxiugaiqun_MouseDown);
            this.pictureBoxxiugaiqun.MouseEnter += new System.EventHandler(this.pictureBoxxiugaiqun_MouseEnter);
            this.pictureBoxxiugaiqun.MouseLeave += new System.EventHandler(this.pictureBoxxiugaiqun_MouseLeave);
            this.pictureBoxxiugaiqun.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxxiugaiqun_MouseUp);
            // 
            // groupDeatail1
            // 
            this.groupDeatail1.CloseStatus1 = null;
            this.groupDeatail1.CloseStatus2 = null;
            this.groupDeatail1.CloseStatus3 = null;
            this.groupDeatail1.Companyname1 = "";
            this.groupDeatail1.DepartMentImage = null;
            this.groupDeatail1.DuanKai1 = null;
            this.groupDeatail1.DuanKai2 = null;
            this.groupDeatail1.DuanKai3 = null;
            this.groupDeatail1.Edit1 = null;
            this.groupDeatail1.GroupImage = null;
            this.groupDeatail1.GroupName = "";
            this.groupDeatail1.IsDepartment = false;
            this.groupDeatail1.IsGuanLiYuan = false;
            this.groupDeatail1.Location = new System.Drawing.Point(0, 83);
            this.groupDeatail1.ManagerMemid = "";
            this.groupDeatail1.MemberCout = 0;
            this.groupDeatail1.MyNickName = "";
            this.groupDeatail1.Name = "groupDeatail1";
            this.groupDeatail1.QingChuStatus1 = null;
            this.groupDeatail1.QingChuStatus2 = null;
            this.groupDeatail1.QingChuStatus3 = null;
            this.groupDeatail1.QunZhuName = "";
            this.groupDeatail1.ScrollBackColor = System.Drawing.Color.Empty;
            this.groupDeatail1.ScrollSliderDefaultColor = System.Drawing.Color.Empty;
            this.groupDeatail1.ScrollSliderDownColor = System.Drawing.Color.Empty;
            this.groupDeatail1.ScrollSliderInColor = System.Drawing.Color.Gray;
            this.groupDeatail1.Size = new System.Drawing.Size(360, 481);
            this.groupDeatail1.SlectedStatus1 = null;
            this.groupDeatail1.SlectedStatus2 = null;
            this.groupDeatail1.SlectedStatus3 = null;
            this.groupDeatail1.SlectedStatus4 = null;
            this.groupDeatail1.SlectedStatus5 = null;
            this.groupDeatail1.SlectedStatus6 = null;
            this.groupDeatail1.TabIndex = 0;
            this.groupDeatail1.Text = "groupDeatail1";
            // 
            // panelsearch
            // 
            this.panelsearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelsearch.Controls.Add(this.panelsearchsub);
            this.panelsearch.Location = new System.Drawing.Point(36, 270);
            this.panelsearch.Margin = new System.Windows.Forms.Padding(0);
            this.panelsearch.Name = "panelsearch";
            this.panelsearch.Size = new System.Drawing.Size(288, 24);
            this.panelsearch.TabIndex = 50;
            this.panelsearch.Resize += new System.EventHandler(this.panelsearch_Resize);
            // 
            // panelsearchsub
            // 
            this.panelsearchsub.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelsearchsub.BackColor = System.Drawing.Color.White;
            this.panelsearchsub.Controls.Add(this.textBoxsearch);
            this.panelsearchsub.Controls.Add(this.pictureBoxsearch);
            this.panelsearchsub.Location = new System.Drawing.Point(13, 0);
            this.panelsearchsub.Margin = new System.Windows.Forms.Padding(0);
            this.panelsearchsub.Name = "panelsearchsub";
            this.panelsearchsub.Size = new System.Drawing.Size(262, 24);
            this.panelsearchsub.TabIndex = 0;
            // 
            // textBoxsearch
            // 
            this.textBoxsearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxsearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxsearch.Location = new System.Drawing.Point(31, 2);
            this.textBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxsearch.Name = "textBoxsearch";
            this.textBoxsearch.Size = new System.Drawing.Size(231, 18);
            this.textBoxsearch.TabIndex = 2;
            this.textBoxsearch.Text = "搜索";
            this.textBoxsearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxsearch_MouseClick);
            this.textBoxsearch.TextChanged += new System.EventHandler(this.textBoxsearch_TextChanged);
            this.textBoxsearch.MouseEnter += new System.EventHandler(this.textBoxsearch_MouseEnter);
            this.textBoxsearch.MouseLeave += new System.EventHandler(this.textBoxsearch_MouseLeave);
            // 
            // pictureBoxsearch
            // 
            this.pictureBoxsearch.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxsearch.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxsearch.Image")));
            this.pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
            this.pictureBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsearch.Name = "pictureBoxsearch";
            this.pictureBoxsearch.Size = new System.Drawing.Size(13, 14);
            this.pictureBoxsearch.TabIndex = 1;
            this.pictureBoxsearch.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = solnotra.Properties.Resources.guan_bi_4;
            this.pictureBox1.Location = new System.Drawing.Point(310, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(30, 30);
            this.pictureBox1.TabIndex = 52;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // labeltitle
            // 
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltitle.Location = new System.Drawing.Point(0, 0);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.labeltitle.Size = new System.Drawing.Size(150, 30);
            this.labeltitle.TabIndex = 51;
            this.labeltitle.Text = "群详情";
            this.labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(38, 38);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // GroupDetailRight
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(360, 564);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labeltitle);
            this.Controls.Add(this.panelsearch);
            this.Controls.Add(this.pictureBoxxiugaiqun);
            this.Controls.Add(this.pictureBoxxiunickname);
            this.Controls.Add(this.panelxiugainickname);
            this.Controls.Add(this.panelxiugaiqun);
            this.Controls.Add(this.groupDeatail1);
            this.Name = "GroupDetailRight";
            this.Text = "GroupDetailRight";
            this.Load += new System.EventHandler(this.Form18_Load);
            this.Resize += new System.EventHandler(this.GroupDetailRight_Resize);
            this.panelxiugaiqun.ResumeLayout(false);
            this.panelxiugaiqun.PerformLayout();
            this.panelxiugainickname.ResumeLayout(false);
            this.panelxiugainickname.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxxiunickname)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxxiugaiqun)).EndInit();
            this.panelsearch.ResumeLayout(false);
            this.panelsearchsub.ResumeLayout(false);
            this.panelsearchsub.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

/*
 * Shows a list window of group members built on a CustomAtControl, filled from Func.MemberList
 * entries and sized to at most five 30-pixel rows. One constructor either starts with a loading
 * spinner or fills the list at once. UpdateAtGroupMember later replaces the spinner or the current
 * list when member data arrives, and shows a message panel when there are no members or loading
 * failed. pMemList caches the shown members without the Func.PersonInfo.memId member, and
 * RefreshItem filters that cache by text. Item clicks are re-raised through ClickItem and keys are
 * passed in through UpdateOnKeyDown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace solnotra
{
    public partial class ListGroupMember : CCWin.SkinMain
    {
        /// <summary>
        /// Created only by the constructor with showloading true and null otherwise, so
        /// UpdateAtGroupMember switches to the message panel only when a spinner exists.
        /// </summary>
        private CustomControl.LoadingCircle Loading;
        /// <summary>
        /// Width and height of the square spinner, in pixels.
        /// </summary>
        private int LoadingSize = 25;

        /// <summary>
        /// Raised for each click on a list item, with this form as sender instead of the inner
        /// CustomAtControl.
        /// </summary>
        public delegate void ClickItemHandler(object sender, _ChatPanel.CustomAtControl.CustomAtControl.CustomAtControlArgs e);
        public event ClickItemHandler ClickItem;
        private void HandleClickItem(object sender, _ChatPanel.CustomAtControl.CustomAtControl.CustomAtControlArgs e)
        {
            // Skipped when nobody has subscribed, since invoking a null event would throw.
            if (ClickItem != null)
            {
                ClickItem(this, e);
            }
        }

        /// <summary>
        /// Builds the window without members; pMemList keeps its empty initial list, so RefreshItem
        /// shows nothing until UpdateAtGroupMember fills it.
        /// </summary>
        public ListGroupMember()
        {
            InitializeComponent();
            // Automatic scaling is switched off after the designer code has run, so the pixel
            // sizes set in this class are not rescaled.
            this.AutoScaleMode = AutoScaleMode.None;

            // The hex pairs give grey levels 238, 221 and 204 for ScrollSliderDefaultColor,
            // ScrollSliderInColor and ScrollSliderDownColor.
            customAtControl1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            customAtControl1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            customAtControl1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            customAtControl1.ClickItem += new _ChatPanel.CustomAtControl.CustomAtControl.ClickItemHandler(this.HandleClickItem);
            // A 14-pixel font replaces the 10-point designer font.
            labelnomenu.Font = new System.Drawing.Font("微软雅黑", (float)14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// Builds the window either in loading state or straight from ss; with ss null and
        /// showloading false, neither branch runs and the designer layout stays as it is.
        /// </summary>
        public ListGroupMember(bool showloading, List<Func.MemberList> ss)
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
            this.AutoScaleMode = AutoScaleMode.None;

            customAtControl1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            customAtControl1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            customAtControl1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            customAtControl1.ClickItem += new _ChatPanel.CustomAtControl.CustomAtControl.ClickItemHandler(this.HandleClickItem);
            // Label text grey of 187, set only by this constructor.
            labelnomenu.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            labelnomenu.Font = new System.Drawing.Font("微软雅黑", (float)14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            if (showloading)
            {

                // The message panel and the list are both hidden so the spinner is all that shows
                // until UpdateAtGroupMember runs.
                panelNoMenu.Visible = false;
                customAtControl1.Visible = false;
                Loading = new CustomControl.LoadingCircle();
                Loading.Active = true;
                Loading.Size = new System.Drawing.Size(LoadingSize, LoadingSize);
                Loading.StylePreset = CustomControl.LoadingCircle.StylePresets.IE7;
                Loading.OuterCircleRadius = 10;
                Loading.NumberSpoke = 10;
                Loading.InnerCircleRadius = 8;

                // Centred from the current window size; with a width of 166 and a height of 150
                // the spinner lands at (70, 62).
                Loading.Location = new System.Drawing.Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height) / 2);
                this.Controls.Add(Loading);
                // Returning here ignores ss, so members passed together with showloading are not
                // shown.
                return;
            }
            if(ss != null)
            {
                if(ss.Count == 0)
                {
                    panelNoMenu.Visible = true;
                    labelnomenu.Text = "暂无成员列表";
                    // Called after the text is set because the label auto-sizes and the panel
                    // width is derived from the label width.
                    InitPanelNoMenu();
                    customAtControl1.Visible = false;
                }
                else
                {
                    panelNoMenu.Visible = false;
                    customAtControl1.Visible = true;
                    if (pMemList == null)
                    {
                        pMemList = new List<_ChatPanel.CustomAtControl.ChatListAtItem>();
                    }

                    for (int i = 0; i < ss.Count; i++)
                    {
                        // The Func.PersonInfo.memId member is left out of both pMemList and the
                        // list.
                        if(ss[i].memId != Func.PersonInfo.memId)
                        {
                            bool modified = false;
                            // GetUserImage sets modified. When it is true, the picture goes
                            // through imageList1, whose Images indexer returns it redrawn at the
                            // list's 30x30, 32-bit size; clearing first keeps only the latest
                            // picture in the image list.
                            Image head = Func.GetUserImage(ss[i].memId, Properties.Resources.tou_xiang_te_xiao, ref modified);
                            if (modified)
                            {
                                imageList1.Images.Clear();
                                imageList1.Images.Add(ss[i].memId, head);
                                head = imageList1.Images[ss[i].memId];
                            }
                            // The same item object goes into pMemList and into the control here,
                            // whereas RefreshItem adds copies.
                            _ChatPanel.CustomAtControl.ChatListAtItem p = new _ChatPanel.CustomAtControl.ChatListAtItem(ss[i].name, head, ss[i].memId, ss[i].gnote, ss[i].note);
                            pMemList.Add(p);
                            this.customAtControl1.Items.Add(p);
                        }                        
                    }
                    // Height is rows times 30 pixels. Count - 1 matches the shown rows when the
                    // Func.PersonInfo.memId member is among the entries, so 4 entries give 3 rows
                    // and 90 pixels. Above 6 entries it stops at 5 rows, 150 pixels, the designer
                    // height, so exactly 6 needs no change.
                    if(ss.Count !=6)
                    {
                        int visibleRows = ss.Count > 6 ? 5 : ss.Count-1;
                        this.Size = new System.Drawing.Size(this.Width, visibleRows * 30);
                    }
                    customAtControl1.InitSelected("");
                }

            }
            
        }

        /// <summary>
        /// Wired to Load in the designer; it does nothing, so all setup is in the constructors.
        /// </summary>
        private void Form3_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Rebuilds the list from pMemList and returns how many entries are shown. When name is
        /// non-empty, it keeps entries whose NickName, Gnote or Note contains name, using an
        /// ordinal, case-sensitive match; when name is null or empty, it keeps all entries.
        /// reslocation is true only when the count differs from what was shown before and the
        /// height was changed.
        /// </summary>
        public int RefreshItem(string name, ref bool reslocation)
        {
            int cnt = 0;
            int preitems = this.customAtControl1.Items.Count;
            reslocation = false;
            customAtControl1.Items.Clear();
            if (!string.IsNullOrEmpty(name))
            {
                for (int i = 0; i < pMemList.Count; i++)
                {
                    if(pMemList[i].Memid != Func.PersonInfo.memId)
                    {
                        if(pMemList[i].NickName.Contains(name)||
                            pMemList[i].Gnote.Contains(name)||
                            pMemList[i].Note.Contains(name))
                        {
                            // A fresh copy is added, so pMemList keeps its own objects between
                            // calls.
                            _ChatPanel.CustomAtControl.ChatListAtItem item = new _ChatPanel.CustomAtControl.ChatListAtItem(pMemList[i].NickName, pMemList[i].HeadImage, pMemList[i].Memid, pMemList[i].Gnote, pMemList[i].Note);
                            this.customAtControl1.Items.Add(item);
                            cnt++;
                        }
                    }
                    
                }
                // With no match the list is left empty, and neither the height nor reslocation
                // changes; the caller only sees the returned 0.
                if (cnt > 0)
                {
                    customAtControl1.InitSelected("");

                    if (preitems != cnt)
                    {
                        // No row is subtracted here because pMemList already excludes the
                        // Func.PersonInfo.memId member. For example, 8 shown before and 2 matches
                        // give 60 pixels and reslocation true, while 8 matches after 8 shown leave
                        // the size alone.
                        int visibleRows = cnt >= 5 ? 5 : cnt;
                        this.Size = new System.Drawing.Size(this.Width, visibleRows * 30);
                        reslocation = true;
                    }
                }
            }
            else
            {
                //默认值
                for (int i = 0; i < pMemList.Count; i++)
                {
                    // The empty-name path shows every cached entry without rechecking memId.
                    cnt++;
                    _ChatPanel.CustomAtControl.ChatListAtItem item = new _ChatPanel.CustomAtControl.ChatListAtItem(pMemList[i].NickName, pMemList[i].HeadImage, pMemList[i].Memid, pMemList[i].Gnote, pMemList[i].Note);
                    this.customAtControl1.Items.Add(item);
                }
                if (cnt > 0)
                {
                    customAtControl1.InitSelected("");

                    if(preitems != cnt)
                    {
                        int visibleRows = cnt >= 5 ? 5 : cnt;
                        this.Size = new System.Drawing.Size(this.Width, visibleRows * 30);
                        reslocation = true;
                    }
                }
            }
            return cnt;
        }
        /// <summary>
        /// Passes the caller's key events straight to the list control.
        /// </summary>
        public void UpdateOnKeyDown(KeyEventArgs e)
        {
            this.customAtControl1.UpdateOnKeyDown(e);
        }

        /// <summary>
        /// Applies a member load result. On success with members it rebuilds pMemList and the list;
        /// on success with none, or on failure, it can swap the spinner for the message panel.
        /// relocation tells the caller whether the height changed.
        /// </summary>
        public void UpdateAtGroupMember(bool success,List<Func.MemberList> ss, ref bool relocation)
        {
            relocation = false;
            if (success && ss!=null)
            {
                // An empty result changes the view only when a spinner exists; a window built
                // without one keeps what it shows.
                if(ss.Count == 0)
                {
                    if (Loading != null)
                    {
                        Loading.Active = false;
                        Loading.Visible = false;
                        customAtControl1.Visible = false;
                        panelNoMenu.Visible = true;
                        labelnomenu.Text = "暂无成员列表信息";
                        InitPanelNoMenu();
                    }
                }
                else if(customAtControl1.Visible)
                {
                    // Compares the number of shown items with the incoming entry count, which
                    // still includes the Func.PersonInfo.memId member if present.
                    if (customAtControl1.Items.Count != ss.Count)
                    {
                        relocation = true;
                    }
                    // The selected name is read before clearing and handed back to InitSelected
                    // after the rebuild.
                    string selectname = customAtControl1.GetSelectedItem();
                    customAtControl1.Items.Clear();
                    if (pMemList == null)
                    {
                        pMemList = new List<_ChatPanel.CustomAtControl.ChatListAtItem>();
                    }
                    else
                    {
                        // Cleared rather than replaced, so the cached list object stays the same.
                        pMemList.Clear();
                    }

                    for (int i = 0; i < ss.Count; i++)
                    {
                        if (ss[i].memId != Func.PersonInfo.memId)
                        {
                            bool modified = false;
                            Image head = Func.GetUserImage(ss[i].memId, Properties.Resources.tou_xiang_te_xiao, ref modified);
                            if (modified)
                            {
                                imageList1.Images.Clear();
                                imageList1.Images.Add(ss[i].memId, head);
                                head = imageList1.Images[ss[i].memId];
                            }

                            _ChatPanel.CustomAtControl.ChatListAtItem p = new _ChatPanel.CustomAtControl.ChatListAtItem(ss[i].name, head, ss[i].memId, ss[i].gnote, ss[i].note);
                            pMemList.Add(p);
                            this.customAtControl1.Items.Add(p);
                        }
                    }
                    customAtControl1.InitSelected(selectname);
                    if (relocation)
                    {
                        // Same row rule as the constructor, except that 6 or more entries set 5
                        // rows, 150 pixels, directly.
                        int visibleRows = ss.Count >= 6 ? 5 : ss.Count - 1;
                        this.Size = new System.Drawing.Size(this.Width, visibleRows * 30);
                    }
                }
                else
                {
                    // Reached while the list is still hidden, as after the loading constructor;
                    // the spinner is stopped before the list is filled.
                    if (Loading != null)
                    {
                        //colse loading show list items
                        Loading.Active = false;
                        Loading.Visible = false;
                    }
                    
                    if (pMemList == null)
                    {
                        pMemList = new List<_ChatPanel.CustomAtControl.ChatListAtItem>();
                    }
                    else
                    {
                        pMemList.Clear();
                    }

                    for (int i = 0; i < ss.Count; i++)
                    {
                        if (ss[i].memId != Func.PersonInfo.memId)
                        {
                            bool modified = false;
                            Image head = Func.GetUserImage(ss[i].memId, Properties.Resources.tou_xiang_te_xiao, ref modified);
                            if (modified)
                            {
                                imageList1.Images.Clear();
                                imageList1.Images.Add(ss[i].memId, head);
                                head = imageList1.Images[ss[i].memId];
                            }

                            _ChatPanel.CustomAtControl.ChatListAtItem p = new _ChatPanel.CustomAtControl.ChatListAtItem(ss[i].name, head, ss[i].memId, ss[i].gnote, ss[i].note);
                            pMemList.Add(p);
                            this.customAtControl1.Items.Add(p);
                        }
                    }
                    customAtControl1.InitSelected("");
                    // Exactly 6 entries leave the height unchanged and relocation false.
                    if (ss.Count != 6)
                    {
                        relocation = true;
                        int visibleRows = ss.Count >= 6 ? 5 : ss.Count - 1;
                        this.Size = new System.Drawing.Size(this.Width, visibleRows * 30);
                    }
                    // The list is shown only after it has been filled and sized.
                    customAtControl1.Visible = true;
                }
            }
            else
            {
                // A failure or a null ss changes the view only while the list is hidden and a
                // spinner exists; a list already shown is kept unchanged.
                if (!customAtControl1.Visible)
                {
                    if(Loading != null)
                    {
                        Loading.Active = false;
                        Loading.Visible = false;
                        customAtControl1.Visible = false;
                        panelNoMenu.Visible = true;
                        labelnomenu.Text = "获取群成员失败";
                        InitPanelNoMenu();
                    }
                }
            }
        }

        /// <summary>
        /// Centres the icon-and-label panel in the window. Its width is 30 plus the label width,
        /// and the label sits 3 pixels right of the 24-pixel icon. With a 166 by 150 window and a
        /// 93-pixel label, the panel is 123 wide at (23, 57), the icon is at y 6 and the label at x
        /// 27.
        /// </summary>
        private void InitPanelNoMenu()
        {
            pictureBoxnomenu.Size = new System.Drawing.Size(24, 24);
            panelNoMenu.Size = new System.Drawing.Size(30 + labelnomenu.Width, 36);
            panelNoMenu.Location = new System.Drawing.Point(3 + ((this.Width - panelNoMenu.Width-3) / 2), (this.Height - panelNoMenu.Height) / 2);
            pictureBoxnomenu.Location = new System.Drawing.Point(0, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
            labelnomenu.Location = new System.Drawing.Point(pictureBoxnomenu.Location.X + pictureBoxnomenu.Width + 3, (panelNoMenu.Height - labelnomenu.Height) / 2);
        }

        /// <summary>
        /// Cache of member items, filled by the second constructor and UpdateAtGroupMember and read
        /// by RefreshItem. It starts as an empty list, so the null checks elsewhere only matter if
        /// the field were set to null.
        /// </summary>
        List<_ChatPanel.CustomAtControl.ChatListAtItem> pMemList = new List<_ChatPanel.CustomAtControl.ChatListAtItem>();
        /// <summary>
        /// Resets pMemList to seven fixed entries with ids 100001 to 100007, adds a copy of each to
        /// the list and initialises the selection; nothing is filtered by memId and no resizing
        /// happens here.
        /// </summary>
        private void ConstructPara()
        {
            if (pMemList == null)
            {
                pMemList = new List<_ChatPanel.CustomAtControl.ChatListAtItem>();
            }
            else
            {
                pMemList.Clear();
            }
            _ChatPanel.CustomAtControl.ChatListAtItem citem1 = new _ChatPanel.CustomAtControl.ChatListAtItem("好孩子1", Properties.Resources.img1, "100001", "安全证书是在进行网上交易时的身份证，或者说是私人钥匙，您的安全证书是唯一的，与任何其他人的证书都不相同。为了防止复制，我们{在将安全证书发给您#时，我们自己是不进行保存的，因而您一定要保管好您的安全证书。在进行交易时，您的交易1", "安全证书是在进行网上交易时的身份证，或者说是私人钥匙，您的安全证书是唯一的，与任何其他人的证书都不相同。为了防止复制，我们在将安全证书发给您时，我们自己是不进行保存的，因而您一定要保管好您的安全证书。在进行交易时，您的交易");
            pMemList.Add(citem1);
            _ChatPanel.CustomAtControl.ChatListAtItem citem2 = new _ChatPanel.CustomAtControl.ChatListAtItem("好孩子2", Properties.Resources.img1, "100002", "sunny2{", "安全证书是在进行网上交易时的身份证，或者说是私人钥匙，您的安全证书是唯一的，与任何其他人的证书都不相同。为");
            pMemList.Add(citem2);
            _ChatPanel.CustomAtControl.ChatListAtItem citem3 = new _ChatPanel.CustomAtControl.ChatListAtItem("安全证书是在进行网上交易时的身份证，或者说是私人钥匙，您的安全证书是唯一的，与任何其他人的证书都不相同。为", Properties.Resources.img1, "100003", "", "好");
            pMemList.Add(citem3);
            _ChatPanel.CustomAtControl.ChatListAtItem citem4 = new _ChatPanel.CustomAtControl.ChatListAtItem("", Properties.Resources.img1, "100004", "sunny3#", "好先生");
            pMemList.Add(citem4);
            _ChatPanel.CustomAtControl.ChatListAtItem citem5 = new _ChatPanel.CustomAtControl.ChatListAtItem("好孩子5", Properties.Resources.img1, "100005", "", "");
            pMemList.Add(citem5);
            _ChatPanel.CustomAtControl.ChatListAtItem citem6 = new _ChatPanel.CustomAtControl.ChatListAtItem("", Properties.Resources.img1, "100006", "sunny6", "");
            pMemList.Add(citem6);
            _ChatPanel.CustomAtControl.ChatListAtItem citem7 = new _ChatPanel.CustomAtControl.ChatListAtItem("好孩子7", Properties.Resources.img1, "100007", "sunny7", "");
            pMemList.Add(citem7);

            for(int i=0;i< pMemList.Count;i++)
            {
                _ChatPanel.CustomAtControl.ChatListAtItem p = new _ChatPanel.CustomAtControl.ChatListAtItem(pMemList[i].NickName, pMemList[i].HeadImage, pMemList[i].Memid, pMemList[i].Gnote, pMemList[i].Note);
                this.customAtControl1.Items.Add(p);
            }
            customAtControl1.InitSelected("");
        }
    }
}

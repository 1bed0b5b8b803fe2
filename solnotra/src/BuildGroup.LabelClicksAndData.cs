/*
 * Builds the contact-picker lists of a group-building form and defines the data holders that its
 * queries fill. Each label handler checks a load flag: when it equals 2 it rebuilds chatListBox1
 * from a list already held in memory. Otherwise it starts Query.QueryResult asynchronously,
 * passing the form's result fields by ref, and shows the loading view; CallBackQuery receives the
 * TaskData as the async state. While items are built, selection state is read from HaveSelected,
 * FinalSelectID and selectedListBox1, and new ids are recorded in CurrentItemName and
 * CurrentItemId.
 */
namespace solnotra
{
    using _ChatPanel.HaveSelectedItem;
    using _ChatPanel.PathExpand;
    using _CUSTOM_CONTROLS;
    using _CUSTOM_CONTROLS._ChatListBox;
    using CCWin;
    using CCWin.SkinControl;
    using solnotra.CustomControl;
    using solnotra.Properties;
    using static solnotra.Func;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Versioning;
    using System.Windows.Forms;

    public partial class BuildGroup : SkinMain
    {
        /// <summary>
        /// Shows the friend list. When GetMyFriendFlag is 2 the list is rebuilt from
        /// MyFriendInfoList. For any other value a GetMyFriend query is dispatched instead.
        /// </summary>
        private void ClickLableGetMyFriend(object sender, EventArgs e)
        {
            if (GetMyFriendFlag == 2)
            {
                ChatListItem item;
                // Every content control is taken off the form, chatListBox1 included, so only the
                // view picked at the end is shown. chatListBox1 is added back only when at least
                // one member was listed.
                if (base.Controls.Contains(this.label1))
                {
                    base.Controls.Remove(this.label1);
                }
                if (base.Controls.Contains(this.pictureBox1))
                {
                    base.Controls.Remove(this.pictureBox1);
                }
                if (base.Controls.Contains(this.Loading))
                {
                    base.Controls.Remove(this.Loading);
                }
                if (base.Controls.Contains(this.pathExpandControl1))
                {
                    base.Controls.Remove(this.pathExpandControl1);
                }
                if (base.Controls.Contains(this.chatListBox1))
                {
                    base.Controls.Remove(this.chatListBox1);
                }
                // Items are cleared and Init is called before anything is added, so a repeat click
                // never stacks rows from an earlier build.
                this.chatListBox1.Items.Clear();
                this.chatListBox1.Init();
                int itemCount = 0;
                // The select-all row comes first and has an empty id. itemCount does not count it,
                // so a list holding only this row still counts as empty.
                ChatListItem selectAllItem = new ChatListItem("全选", null, Resources.dan_xuan_kuang_1, ListItemState.MouseDown, "", 1, false);
                this.chatListBox1.Items.Add(selectAllItem);
                for (int i = 0; i < this.MyFriendInfoList.Count; i++)
                {
                    bool changed = false;
                    // A non-empty note takes the place of the nickname as the caption.
                    string caption = this.MyFriendInfoList[i].NickName;
                    if (!string.IsNullOrEmpty(this.MyFriendInfoList[i].note))
                    {
                        caption = this.MyFriendInfoList[i].note;
                    }
                    // GetUserImage falls back to the default avatar and sets changed. When changed
                    // is true, the image is stored in imageList1 under memId, replacing any
                    // earlier entry, and the row then uses the copy read back from imageList1.
                    Image userImage = Func.GetUserImage(this.MyFriendInfoList[i].memId, Resources.tou_xiang_te_xiao, ref changed);
                    if (changed)
                    {
                        if (this.imageList1.Images.ContainsKey(this.MyFriendInfoList[i].memId))
                        {
                            this.imageList1.Images.RemoveByKey(this.MyFriendInfoList[i].memId);
                        }
                        this.imageList1.Images.Add(this.MyFriendInfoList[i].memId, userImage);
                        userImage = this.imageList1.Images[this.MyFriendInfoList[i].memId];
                    }
                    item = new ChatListItem(caption, userImage, Resources.dan_xuan_kuang_1, ListItemState.MouseDown, this.MyFriendInfoList[i].memId, 1, false);
                    // Members in HaveSelected get state 7 with its matching image. Members found
                    // only in FinalSelectID get state 4.
                    if (this.HaveSelected.Contains(this.MyFriendInfoList[i].memId))
                    {
                        item.Selectedstate = 7;
                        item.ImageClick = Resources.dan_xuan_kuang_7;
                    }
                    else
                    {
                        if (this.FinalSelectID.Contains(this.MyFriendInfoList[i].memId))
                        {
                            item.Selectedstate = 4;
                            item.ImageClick = Resources.dan_xuan_kuang_4;
                            List<string> allitem = new List<string>();
                            // The state-4 mark drops to 7 only when selectedListBox1 has items and
                            // this id is not among them. For example, with FinalSelectID {A} and
                            // selectedListBox1 holding {B}, A gets 7; with selectedListBox1 empty,
                            // A keeps 4.
                            this.selectedListBox1.GetAllItem(ref allitem);
                            if ((allitem != null) && ((allitem.Count > 0) && !allitem.Contains(this.MyFriendInfoList[i].memId)))
                            {
                                item.Selectedstate = 7;
                                item.ImageClick = Resources.dan_xuan_kuang_7;
                            }
                        }
                        // Only members not in HaveSelected are recorded. Each id is added once,
                        // and an existing entry keeps its value. The name stored is NickName, even
                        // when the caption came from the note.
                        if (!this.CurrentItemName.ContainsKey(this.MyFriendInfoList[i].memId))
                        {
                            this.CurrentItemName.Add(this.MyFriendInfoList[i].memId, this.MyFriendInfoList[i].NickName);
                        }
                        if (!this.CurrentItemId.ContainsKey(this.MyFriendInfoList[i].memId))
                        {
                            this.CurrentItemId.Add(this.MyFriendInfoList[i].memId, false);
                        }
                    }
                    this.chatListBox1.Items.Add(item);
                    itemCount++;
                }
                // With no members the no-result view shows this message, and chatListBox1 stays
                // off the form.
                if (itemCount == 0)
                {
                    this.UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无好友信息");
                    this.imageList1.Images.Clear();
                }
                else
                {
                    base.Controls.Add(this.chatListBox1);
                    // Width is 0x14e (334) and the top is 0x6c (108). Height is the form height
                    // minus 108 and minus a further 0x34 (52); a 600-pixel form gives 440.
                    this.chatListBox1.Size = new Size(0x14e, (base.Height - 0x6c) - 0x34);
                    this.chatListBox1.Location = new Point(13, 0x6c);
                    // imageList1 is emptied in both branches once the rows are built, so it holds
                    // images only while a list is being built.
                    this.imageList1.Images.Clear();
                }
            }
            else
            {
                // The TaskData carries the query type and ShowDetail with an empty company id. It
                // is passed both by ref and as the async state object, and CallBackQuery receives
                // it. ShowLoading runs here after the dispatch.
                TaskData data = new TaskData(QueryType.GetMyFriend, ClickType.ShowDetail, "", null, null, null);
                new QueryHandler(Query.QueryResult).BeginInvoke(ref data, ref this.CompanyConcerdInfo, ref this.ExternalContactInfo, ref this.infolist, ref this.AllMemidInDepartment, ref this.MyFriendInfoList, ref this.listconcerd11, ref this.ListGroupInfo1, new AsyncCallback(this.CallBackQuery), data);
                ShowLoading();
            }
        }

        /// <summary>
        /// Same flow as the friend handler, but it reads listconcerd11 and is gated by
        /// GetMySpecialConcerdFlag. In its query branch ShowLoading runs before the dispatch.
        /// </summary>
        private void ClickLableGetMySpecialConcerd(object sender, EventArgs e)
        {
            if (GetMySpecialConcerdFlag == 2)
            {
                ChatListItem item;
                if (base.Controls.Contains(this.label1))
                {
                    base.Controls.Remove(this.label1);
                }
                if (base.Controls.Contains(this.pictureBox1))
                {
                    base.Controls.Remove(this.pictureBox1);
                }
                if (base.Controls.Contains(this.Loading))
                {
                    base.Controls.Remove(this.Loading);
                }
                if (base.Controls.Contains(this.pathExpandControl1))
                {
                    base.Controls.Remove(this.pathExpandControl1);
                }
                if (base.Controls.Contains(this.chatListBox1))
                {
                    base.Controls.Remove(this.chatListBox1);
                }
                this.chatListBox1.Items.Clear();
                this.chatListBox1.Init();
                int itemCount = 0;
                ChatListItem selectAllItem = new ChatListItem("全选", null, Resources.dan_xuan_kuang_1, ListItemState.MouseDown, "", 1, false);
                this.chatListBox1.Items.Add(selectAllItem);
                // The default avatar is read once into a local and reused for every member in the
                // loop.
                Image defaultAvatar = Resources.tou_xiang_te_xiao;
                for (int i = 0; i < this.listconcerd11.Count; i++)
                {
                    bool changed = false;
                    // Entries whose memId is "-1" get no row and are not counted, so a list
                    // holding only such entries ends in the no-result view.
                    if (this.listconcerd11[i].memId != "-1")
                    {
                        string caption = this.listconcerd11[i].name;
                        if (!string.IsNullOrEmpty(this.listconcerd11[i].note))
                        {
                            caption = this.listconcerd11[i].note;
                        }
                        Image userImage = Func.GetUserImage(this.listconcerd11[i].memId, defaultAvatar, ref changed);
                        if (changed)
                        {
                            if (this.imageList1.Images.ContainsKey(this.listconcerd11[i].memId))
                            {
                                this.imageList1.Images.RemoveByKey(this.listconcerd11[i].memId);
                            }
                            this.imageList1.Images.Add(this.listconcerd11[i].memId, userImage);
                            userImage = this.imageList1.Images[this.listconcerd11[i].memId];
                        }
                        item = new ChatListItem(caption, userImage, Resources.dan_xuan_kuang_1, ListItemState.MouseDown, this.listconcerd11[i].memId, 1, false);
                        if (this.HaveSelected.Contains(this.listconcerd11[i].memId))
                        {
                            item.Selectedstate = 7;
                            item.ImageClick = Resources.dan_xuan_kuang_7;
                        }
                        else
                        {
                            if (this.FinalSelectID.Contains(this.listconcerd11[i].memId))
                            {
                                item.Selectedstate = 4;
                                item.ImageClick = Resources.dan_xuan_kuang_4;
                                List<string> allitem = new List<string>();
                                this.selectedListBox1.GetAllItem(ref allitem);
                                if ((allitem != null) && ((allitem.Count > 0) && !allitem.Contains(this.listconcerd11[i].memId)))
                                {
                                    item.Selectedstate = 7;
                                    item.ImageClick = Resources.dan_xuan_kuang_7;
                                }
                            }
                            if (!this.CurrentItemName.ContainsKey(this.listconcerd11[i].memId))
                            {
                                // Unlike the friend handler, this stores the displayed caption,
                                // which is the note when one exists.
                                this.CurrentItemName.Add(this.listconcerd11[i].memId, caption);
                            }
                            if (!this.CurrentItemId.ContainsKey(this.listconcerd11[i].memId))
                            {
                                this.CurrentItemId.Add(this.listconcerd11[i].memId, false);
                            }
                        }
                        this.chatListBox1.Items.Add(item);
                        itemCount++;
                    }
                }
                if (itemCount == 0)
                {
                    // Here imageList1 is cleared before UpdateUI, the reverse of the order in the
                    // friend handler.
                    this.imageList1.Images.Clear();
                    this.UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无特别关注人员信息");
                }
                else
                {
                    base.Controls.Add(this.chatListBox1);
                    this.chatListBox1.Size = new Size(0x14e, (base.Height - 0x6c) - 0x34);
                    this.chatListBox1.Location = new Point(13, 0x6c);
                    this.imageList1.Images.Clear();
                }
            }
            else
            {
                ShowLoading();
                TaskData data = new TaskData(QueryType.GetMySpecialFriend, ClickType.ShowDetail, "", null, null, null);
                new QueryHandler(Query.QueryResult).BeginInvoke(ref data, ref this.CompanyConcerdInfo, ref this.ExternalContactInfo, ref this.infolist, ref this.AllMemidInDepartment, ref this.MyFriendInfoList, ref this.listconcerd11, ref this.ListGroupInfo1, new AsyncCallback(this.CallBackQuery), data);
            }
        }

        /// <summary>
        /// Retry only calls ShowLoading; this handler starts no query itself.
        /// </summary>
        private void LableRetryClick(object sender, EventArgs e)
        {
            this.ShowLoading();
        }

        /// <summary>
        /// Paging and result holder for a department's members. MemberInfo maps string keys to
        /// string values, page starts at 1, errnum at 0, and QueryFinished at false.
        /// </summary>
        public class DepartmentMemberInfo
        {
            public int page;
            public int errnum;
            public Dictionary<string, string> MemberInfo;
            public bool QueryFinished;

            public DepartmentMemberInfo()
            {
                this.MemberInfo = new Dictionary<string, string>();
                this.page = 1;
                this.errnum = 0;
                this.QueryFinished = false;
            }
        }

        /// <summary>
        /// Holder for a list of PersonInDepartment entries. Page and QueryFinished are ints that
        /// the constructor leaves at 0; only the list is created.
        /// </summary>
        public class ConcerdPersonInfo
        {
            public List<PersonInDepartment> PersonInfo;
            public int Page;
            public int QueryFinished;

            public ConcerdPersonInfo()
            {
                this.PersonInfo = new List<PersonInDepartment>();
            }
        }

        /// <summary>
        /// Holder for one group. MembermMemid and MemberName are two separate lists that start
        /// empty, and QueryFinished starts false because the constructor does not set it.
        /// </summary>
        public class GroupInfo1
        {
            public string groupid;
            public string GroupNmae;
            public List<string> MembermMemid;
            public List<string> MemberName;
            public bool QueryFinished;

            public GroupInfo1(string groupid1, string GroupNmae1)
            {
                this.groupid = groupid1;
                this.GroupNmae = GroupNmae1;
                this.MembermMemid = new List<string>();
                this.MemberName = new List<string>();
            }
        }

        /// <summary>
        /// Pairs a member id with a nickname, both taken as given by the constructor.
        /// </summary>
        public class MemberInfo
        {
            public string MemberId;
            public string NickName;

            public MemberInfo(string MemberId1, string NickName1)
            {
                this.MemberId = MemberId1;
                this.NickName = NickName1;
            }
        }

        /// <summary>
        /// State handed to each async query. The constructor sets the query type, click type,
        /// company id, query id, right id and name. The remaining fields keep their initialisers:
        /// select true, fromstructure false, e1 null, and ParentId and showdepartmentid as empty
        /// strings.
        /// </summary>
        private class TaskData
        {
            public BuildGroup.ClickType clicktype;
            public string rightid;
            public string name;
            public string queryid;
            public bool fromstructure;
            /// <summary>
            /// The constructor always overwrites this initial value with its QueryType argument.
            /// </summary>
            public BuildGroup.QueryType QueryType11 = BuildGroup.QueryType.GetCompanyConcerdPerson;
            public string companyid = "";
            public string ParentId = "";
            public string showdepartmentid = "";
            public bool select = true;
            public About.ClickMoreItemEventArgs e1 = null;

            /// <summary>
            /// rightid and name default to null when left out, as in both label handlers, which
            /// pass null for them explicitly.
            /// </summary>
            public TaskData(BuildGroup.QueryType QueryType, BuildGroup.ClickType clicktype, string companyid, string queryid, string rightid = null, string name = null)
            {
                this.QueryType11 = QueryType;
                this.companyid = companyid;
                this.clicktype = clicktype;
                this.rightid = rightid;
                this.name = name;
                this.queryid = queryid;
            }
        }
    }
}

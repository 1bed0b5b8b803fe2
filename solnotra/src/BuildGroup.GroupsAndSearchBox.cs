/*
 * Builds the group-picking lists on the BuildGroup form: the user's group chats, a company's
 * first-level entries (组织架构, 关注用户, 外部联系人), the members of one group, and the search box's idle and
 * active looks. Every view is drawn into chatListBox1, which is removed from Controls, refilled
 * and then re-added below pathExpandControl1, the breadcrumb. Each view also rebuilds
 * CurrentItemId and CurrentItemName for the rows it shows. Rows are ticked by comparing their keys
 * with the keys held in selectedListBox1. imageList1 is only scratch space for avatars and is
 * cleared after each build. PictureBoxqingchu_MouseClick and BackToRaw choose which view to redraw
 * from companyCombox1.Content and the last breadcrumb item, so the breadcrumb must already hold
 * the right path when they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data;
using System.Drawing;
using System.Data.Sql;
using System.Data.SqlClient;
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using solnotra.CustomControl;
using solnotra.Properties;
using _ChatPanel.PathExpand;
using _ChatPanel.HaveSelectedItem;



using CCWin;
using CCWin.SkinControl;

namespace solnotra
{
    public partial class BuildGroup : SkinMain
    {
        /// <summary>
        /// 显示群组信息，该部分信息较少，不再下载界面省却图片的下载过程
        /// </summary>
        private void ShowMyGroupInfo()
        {
            try
            {//GetMyGroupFlag=2时刷新界面
               // Unless GetMyGroupFlag is 2, the group list is not ready yet, so nothing is built
               // on this call. The loading view is shown, QueryResult is started asynchronously
               // for GetMyGroup with CallBackQuery as its completion, and the method returns. The
               // ref arguments hand the form's shared collections to the query.
               if(GetMyGroupFlag!=2)
                {
                   // ShowLoading touches controls, so it is marshalled to the UI thread through
                   // Invoke when this runs on a worker thread.
                   if(InvokeRequired)
				   {
					   Invoke(new EventHandler(delegate{ShowLoading();}));
				   }
                   else
				   {
					   ShowLoading();
				   }

                    // The same TaskData instance is passed both by ref to the query and as the
                    // async state that CallBackQuery receives.
                    TaskData td = new TaskData(QueryType.GetMyGroup, ClickType.ShowDetail, "", null, null, null);
                    new QueryHandler(Query.QueryResult).BeginInvoke(ref td, ref CompanyConcerdInfo,ref ExternalContactInfo,
                        ref infolist, ref AllMemidInDepartment, ref MyFriendInfoList, ref listconcerd11, ref ListGroupInfo1,
                        new AsyncCallback(CallBackQuery), td);
                    imageList1.Images.Clear();
                    return;
                }

                // A null or empty group list shows the no-result view with the message 无群组信息 and
                // adds no rows.
                if (ListGroupInfo1 == null || ListGroupInfo1.Count == 0)
                {
                    UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "无群组信息");
                    return;
                }
                // The id and name maps are rebuilt from scratch for the rows about to be shown.
                // Group rows are stored with the value true, while member rows further down use
                // false.
                CurrentItemId.Clear();
                CurrentItemName.Clear();
                imageList1.Images.Clear();
                List<string> FinalSelectCombination = new List<string>();
                // FinalSelectCombination receives every key in the selected list box. Group rows
                // whose id is in it start ticked.
                selectedListBox1.GetAllItem(ref FinalSelectCombination);
                // The two branches below perform the same build. The first runs it through Invoke
                // from a worker thread, the second runs it directly on the UI thread, so an edit
                // to one has to be repeated in the other.
                if (InvokeRequired)
                {
                    Invoke(new EventHandler(delegate
                    {
                       // The placeholder label, picture and loading indicator are removed so that
                       // only the breadcrumb and the list remain.
                       if(this.Controls.Contains(label1))
				        {
					        this.Controls.Remove(label1);
				        }
				        if(this.Controls.Contains(pictureBox1))
				        {
					        this.Controls.Remove(pictureBox1);
				        }
				        if(this.Controls.Contains(Loading))
				        {
					        this.Controls.Remove(Loading);
				        }

                        // The list and the breadcrumb are both taken out here and added back after
                        // refilling, which puts them back in Controls in a known order.
                        if (this.Controls.Contains(chatListBox1))
                        {
                            this.Controls.Remove(chatListBox1);
                        }
                        if (this.Controls.Contains(pathExpandControl1))
                        {
                            this.Controls.Remove(pathExpandControl1);
                        }
                        pathExpandControl1.Items.Clear();
                        // The breadcrumb is reset to one root item with id "-1". The group branch
                        // of PictureBoxqingchu_MouseClick and BackToRaw compares the last
                        // breadcrumb id with "-1" to decide whether to call this method again.
                        PathExpandItem pathItem = new PathExpandItem("-1", "群聊", "-5");
                        pathExpandControl1.Items.Add(pathItem);
                        pathExpandControl1.FirstFlag = false;
                        this.Controls.Add(pathExpandControl1);

                        chatListBox1.Items.Clear();
                        chatListBox1.Init();
                        // Check states used in this file: 1 with dan_xuan_kuang_1 means unticked,
                        // 4 with dan_xuan_kuang_4 means ticked, and 7 with dan_xuan_kuang_7 is set
                        // only on member rows.
                        Image checkImage = Properties.Resources.dan_xuan_kuang_1;
                        int checkState = 1;
                        // allSelected stays true only if every group is already selected. It decides
                        // whether the "select all" row starts ticked.
                        bool allSelected = true;
                        // Every pass of the loop adds one row, so HaveShowGroup equals
                        // ListGroupInfo1.Count once the loop ends.
                        int HaveShowGroup = 0;
                        for (int i = 0; i < ListGroupInfo1.Count; i++)
                        {
                            // Example: for groups A, B and C, with A and C in the selected list, A
                            // and C get state 4 and B gets state 1. allSelected turns false
                            // because of B.
                            if (FinalSelectCombination.Contains(ListGroupInfo1[i].groupid))
                            {
                                checkImage = Properties.Resources.dan_xuan_kuang_4;
                                checkState = 4;
                            }
                            else
                            {
                                allSelected = false;
                                checkImage = Properties.Resources.dan_xuan_kuang_1;
                                checkState = 1;
                            }
                            // The ContainsKey guards keep a repeated groupid from throwing on Add.
                            // The first name seen for an id is the one kept, although a row is
                            // still added for each repeat.
                            if (!CurrentItemId.ContainsKey(ListGroupInfo1[i].groupid))
                            { CurrentItemId.Add(ListGroupInfo1[i].groupid, true); }
                            if (!CurrentItemName.ContainsKey(ListGroupInfo1[i].groupid))
                            { CurrentItemName.Add(ListGroupInfo1[i].groupid, ListGroupInfo1[i].GroupNmae); }


                            bool changed = false;
                            // changed comes back true only when a real picture was found;
                            // otherwise the default group icon is used.
                            Image userImage = Func.GetUserImage(ListGroupInfo1[i].groupid, Properties.Resources.qun_mo_ren_30X30, ref changed);
                            // A found picture is stored in imageList1 under the group id,
                            // replacing any older entry. The row then gets a new Bitmap built from
                            // that entry, so it carries the image list's image size and an image
                            // of its own that outlives the clearing of imageList1.
                            if (changed)
                            {
                                if (imageList1.Images.Keys.Contains(ListGroupInfo1[i].groupid))
                                {
                                    imageList1.Images.RemoveByKey(ListGroupInfo1[i].groupid);
                                }
                                imageList1.Images.Add(ListGroupInfo1[i].groupid, userImage);
                                userImage = new Bitmap(imageList1.Images[ListGroupInfo1[i].groupid]);
                            }

                            // Group rows pass true as the last constructor argument. The 全选 row
                            // and the member rows pass false.
                            ChatListItem listItem = new ChatListItem(ListGroupInfo1[i].GroupNmae, userImage, checkImage, ListItemState.Normal_Selected, ListGroupInfo1[i].groupid, checkState, true);
                            chatListBox1.Items.Add(listItem);
                            HaveShowGroup++;
                        }

                        // Only when State is 4 or 5 is a 全选 row with an empty id inserted at index
                        // 0. It is ticked only if allSelected stayed true through the loop. An
                        // empty group list never reaches this point because it returned earlier.
                        if (State == 4 || State == 5)
                        {
                            if (allSelected)
                            {
                                checkImage = Properties.Resources.dan_xuan_kuang_4;
                                checkState = 4;
                            }
                            else
                            {
                                checkImage = Properties.Resources.dan_xuan_kuang_1;
                                checkState = 1;
                            }
                            ChatListItem listItem = new ChatListItem("全选", null, checkImage, ListItemState.Normal_Selected, "", checkState, false);
                            chatListBox1.Items.Insert(0, listItem);
                        }
                        // With no rows added, the no-result view is shown instead and the list is
                        // not put back into Controls.
                        if (HaveShowGroup == 0)
                        {
                            imageList1.Images.Clear();
                            UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无群组信息");
                            return;
                        }
                        // The list sits under the breadcrumb and its bottom edge stays 52 pixels
                        // above the form's bottom. Example: a form height of 600 and a breadcrumb
                        // height of 30 give a 334×410 list at (13, 138).
                        this.Controls.Add(chatListBox1);
                        int pathHeight = pathExpandControl1.GetHeight();
                        chatListBox1.Size = new Size(334, this.Height - 108 - 52 - pathHeight);
                        chatListBox1.Location = new Point(13, 108 + pathHeight);
                        // The rows hold their own Bitmap copies, so the scratch image list can be
                        // emptied here.
                        imageList1.Images.Clear();
                    }));
                }
                else
                {
                  // This is the same build as the Invoke branch above, run directly because the
                  // caller is already on the UI thread.
                  if(this.Controls.Contains(label1))
				    {
					    this.Controls.Remove(label1);
				    }
				    if(this.Controls.Contains(pictureBox1))
				    {
					    this.Controls.Remove(pictureBox1);
				    }
				    if(this.Controls.Contains(Loading))
				    {
					    this.Controls.Remove(Loading);
				    }
                    if (this.Controls.Contains(chatListBox1))
                    {
                        this.Controls.Remove(chatListBox1);
                    }
                    if (this.Controls.Contains(pathExpandControl1))
                    {
                        this.Controls.Remove(pathExpandControl1);
                    }
                    pathExpandControl1.Items.Clear();
                    PathExpandItem pathItem = new PathExpandItem("-1", "群聊", "-5");
                    pathExpandControl1.Items.Add(pathItem);
                    pathExpandControl1.FirstFlag = false;
                    this.Controls.Add(pathExpandControl1);

                    chatListBox1.Items.Clear();
                    chatListBox1.Init();
                    Image checkImage = Properties.Resources.dan_xuan_kuang_1;
                    int checkState = 1;
                    int HaveShowGroup = 0;
                    bool allSelected = true;
                    for (int i = 0; i < ListGroupInfo1.Count; i++)
                    {
                        if (FinalSelectCombination.Contains(ListGroupInfo1[i].groupid))
                        {
                            checkImage = Properties.Resources.dan_xuan_kuang_4;
                            checkState = 4;
                        }
                        else
                        {
                            allSelected = false;
                            checkImage = Properties.Resources.dan_xuan_kuang_1;
                            checkState = 1;
                        }
                        if (!CurrentItemId.ContainsKey(ListGroupInfo1[i].groupid))
                        { CurrentItemId.Add(ListGroupInfo1[i].groupid, true); }
                        if (!CurrentItemName.ContainsKey(ListGroupInfo1[i].groupid))
                        { CurrentItemName.Add(ListGroupInfo1[i].groupid, ListGroupInfo1[i].GroupNmae); }


                        bool changed = false;
                        Image userImage = Func.GetUserImage(ListGroupInfo1[i].groupid, Properties.Resources.qun_mo_ren_30X30, ref changed);
                        if (changed)
                        {
                            if (imageList1.Images.Keys.Contains(ListGroupInfo1[i].groupid))
                            {
                                imageList1.Images.RemoveByKey(ListGroupInfo1[i].groupid);
                            }
                            imageList1.Images.Add(ListGroupInfo1[i].groupid, userImage);
                            userImage = new Bitmap(imageList1.Images[ListGroupInfo1[i].groupid]);
                        }

                        ChatListItem listItem = new ChatListItem(ListGroupInfo1[i].GroupNmae, userImage, checkImage, ListItemState.Normal_Selected, ListGroupInfo1[i].groupid, checkState, true);
                        chatListBox1.Items.Add(listItem);
                        HaveShowGroup++;
                    }

                    if (State == 4 || State == 5)
                    {
                        if (allSelected)
                        {
                            checkImage = Properties.Resources.dan_xuan_kuang_4;
                            checkState = 4;
                        }
                        else
                        {
                            checkImage = Properties.Resources.dan_xuan_kuang_1;
                            checkState = 1;
                        }
                        ChatListItem listItem = new ChatListItem("全选", null, checkImage, ListItemState.Normal_Selected, "", checkState, false);
                        chatListBox1.Items.Insert(0, listItem);
                    }
                    // Here the empty case is an if/else instead of an early return, so the final
                    // imageList1 clear below still runs on both outcomes.
                    if (HaveShowGroup == 0)
                    {
                        imageList1.Images.Clear();
                        UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无群组信息");
                    }
                    else
                    {
                        imageList1.Images.Clear();
                        this.Controls.Add(chatListBox1);
                        int pathHeight = pathExpandControl1.GetHeight();
                        chatListBox1.Size = new Size(334, this.Height - 108 - 52 - pathHeight);
                        chatListBox1.Location = new Point(13, 108 + pathHeight);
                    }
                }
                // This runs on every path that gets this far. In the Invoke branch it runs after
                // the delegate has finished, because Invoke waits for it.
                imageList1.Images.Clear();

            }
            catch (Exception ex)
            {
                // Exceptions stop the build and are not rethrown. A timestamped message is written
                // only when Func.LogErrorWrite is set.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ShowMyGroupInfo:" + ex.Message);
                }
            }
        }


        /// <summary>
        /// 用于显示公司第一层的简易界面,显示特别关注，外部联系人
        /// </summary>
        private void ShowFirstGroup(string companyid)
        {
            try
            {
                // Both maps are cleared first, so the three Add calls below cannot hit an existing
                // key. The entries are stored under the bare ids -1, -3 and -4, while the rows
                // carry company-prefixed keys.
                CurrentItemId.Clear();
                CurrentItemName.Clear();

                // Row keys join the company id and a fixed suffix with '|'. Example: companyid
                // "c7" gives "c7|-1", "c7|-3" and "c7|-4", and these exact strings are matched
                // against the selected list box.
                string orgKey = companyid + "|-1";//组织架构
                string followedKey = companyid + "|-3";
                string externalKey = companyid + "|-4";

                CurrentItemId.Add("-1", true);
                CurrentItemId.Add("-3", true);
                CurrentItemId.Add("-4", true);

                CurrentItemName.Add("-1", "组织架构");
                CurrentItemName.Add("-3", "关注用户");
                CurrentItemName.Add("-4", "外部联系人");



                // Each of the three entries starts unticked (state 1) and is ticked (state 4) on
                // its own when its key is in the selected list. One entry being ticked has no
                // effect on the others.
                List<string> FinalSelectCombination = new List<string>();
                selectedListBox1.GetAllItem(ref FinalSelectCombination);
                Image orgCheckImage = Properties.Resources.dan_xuan_kuang_1;
                int orgCheckState = 1;
                Image followedCheckImage = Properties.Resources.dan_xuan_kuang_1;
                int followedCheckState = 1;
                Image externalCheckImage = Properties.Resources.dan_xuan_kuang_1;
                int externalCheckState = 1;
                if (FinalSelectCombination.Contains(orgKey))
                {
                    orgCheckImage = Properties.Resources.dan_xuan_kuang_4;
                    orgCheckState = 4;
                }
                if (FinalSelectCombination.Contains(followedKey))
                {
                    followedCheckImage = Properties.Resources.dan_xuan_kuang_4;
                    followedCheckState = 4;
                }

                if (FinalSelectCombination.Contains(externalKey))
                {
                    externalCheckImage = Properties.Resources.dan_xuan_kuang_4;
                    externalCheckState = 4;
                }
                // Both branches remove the placeholders, refill the list with the three rows in a
                // fixed order and lay it out with the same formula as ShowMyGroupInfo. Unlike that
                // method, this one leaves the breadcrumb's items untouched.
                if(InvokeRequired)
				{
					Invoke(new EventHandler(delegate
					{
				if(this.Controls.Contains(label1))
				{
					    this.Controls.Remove(label1);
				}
				if(this.Controls.Contains(pictureBox1))
				{
					    this.Controls.Remove(pictureBox1);
				}
				if(this.Controls.Contains(Loading))
				{
					    this.Controls.Remove(Loading);
				}

                if (this.Controls.Contains(chatListBox1))
                {
                    this.Controls.Remove(chatListBox1);
                }
                
                chatListBox1.Items.Clear();
                chatListBox1.Init();

                // The row order, org structure then followed users then external contacts, is the
                // display order. No avatar is set for these rows.
                ChatListItem titem = new ChatListItem("组织架构", null, orgCheckImage, ListItemState.Normal_Selected, orgKey, orgCheckState, true);
                chatListBox1.Items.Add(titem);

                titem = new ChatListItem("关注用户", null, followedCheckImage, ListItemState.Normal_Selected, followedKey, followedCheckState, true);
                chatListBox1.Items.Add(titem);

                titem = new ChatListItem("外部联系人", null, externalCheckImage, ListItemState.Normal_Selected, externalKey, externalCheckState, true);
                chatListBox1.Items.Add(titem);
                
                // The list is re-added only after all three rows exist. Its height uses the
                // breadcrumb's current height.
                this.Controls.Add(chatListBox1);
                int pathHeight = pathExpandControl1.GetHeight();
                chatListBox1.Size = new Size(334, this.Height - 108 - 52 - pathHeight);
                chatListBox1.Location = new Point(13, 108 + pathHeight);
					}));
				}
				else
				{
					// This is the same build as the Invoke branch, run directly on the UI thread.
					if(this.Controls.Contains(label1))
				{
					    this.Controls.Remove(label1);
				}
				if(this.Controls.Contains(pictureBox1))
				{
					    this.Controls.Remove(pictureBox1);
				}
				if(this.Controls.Contains(Loading))
				{
					    this.Controls.Remove(Loading);
				}
				
					if (this.Controls.Contains(chatListBox1))
					{
						this.Controls.Remove(chatListBox1);
					}
					
					chatListBox1.Items.Clear();
					chatListBox1.Init();

					ChatListItem titem = new ChatListItem("组织架构", null, orgCheckImage, ListItemState.Normal_Selected, orgKey, orgCheckState, true);
					chatListBox1.Items.Add(titem);

					titem = new ChatListItem("关注用户", null, followedCheckImage, ListItemState.Normal_Selected, followedKey, followedCheckState, true);
					chatListBox1.Items.Add(titem);
	
					titem = new ChatListItem("外部联系人", null, externalCheckImage, ListItemState.Normal_Selected, externalKey, externalCheckState, true);
					chatListBox1.Items.Add(titem);
					
					this.Controls.Add(chatListBox1);
					int pathHeight = pathExpandControl1.GetHeight();
					chatListBox1.Size = new Size(334, this.Height - 108 - 52 - pathHeight);
					chatListBox1.Location = new Point(13, 108 + pathHeight);
				}
            }
            catch (Exception ex)
            {
                // As in ShowMyGroupInfo, failures are only logged, and only when
                // Func.LogErrorWrite is set.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ShowFirstGroup:" + ex.Message);
                }
            }
        }


        #region 查询功能

        /// <summary>
        /// QQ数据显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BuildGroup_Load(object sender, EventArgs e)
        {
            //查询显示状态页面
            InitPanelSearch();
            // The search area is laid out before the first list, the friend list, is shown on
            // load.
            ShowMyFriendInfo();
            // On Win32NT platforms the form is given a new parent with SetParent, using the handle
            // FindWindow returns for the class and title strings passed here.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                IntPtr windowHandle = FindWindow("Progman ", "Program   Manager ");
                SetParent(this.Handle, windowHandle);
            }
        }



        #region 查询功能
        /// <summary>
        /// 初始化查询区域
        /// </summary>
        private void InitPanelSearch()
        {
            // Returns the search area to its idle look: placeholder text, grey text colour,
            // magnifier icon visible, and the text box shifted right to leave room for the icon.
            panelsearch.Size = new Size(320, 28);
            panelsearch.Location = new System.Drawing.Point(20, 73);
            panelsearch.BackColor = Color.White;

            panelsearchsub.BackColor = Color.White;
            panelsearchsub.Size = new Size(panelsearch.Width, 28);
            panelsearchsub.Location = new Point(0, 0);

            textBoxsearch.Text = "搜索";
            // Each channel is hex bb, which is 187, so the placeholder is drawn in the grey
            // RGB(187, 187, 187).
            textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            // Puts the caret at the start with nothing selected.
            textBoxsearch.Select(0, 0);
            // Example: panelsearch is 320 wide, so panelsearchsub is 320 and the text box is 289
            // wide starting at x 31, just right of the icon at x 13.
            textBoxsearch.Size = new Size(panelsearchsub.Width - 31, 18);
            textBoxsearch.Location = new Point(31, 5);
            pictureBoxsearch.Visible = true;
            pictureBoxsearch.Location = new Point(13, 8);
        }




        private void textBoxsearch_MouseClick(object sender, MouseEventArgs e)
        {
            // This only acts while the placeholder is showing. The first click hides the icon,
            // sets Click1 to true, empties the box and widens it to 307 pixels starting at x 13.
            // Clicks on real text change nothing.
            if (textBoxsearch.Text == "搜索")
            {
                pictureBoxsearch.Visible = false;
                Click1 = true;
                textBoxsearch.Text = "";
                textBoxsearch.Size = new Size(panelsearchsub.Width - 13, 18);
                textBoxsearch.Location = new Point(13, 5);
            }
        }

        /// <summary>
        /// qingchu can be null when no clear button is on the panel, hence the checks. Entering the
        /// text box gives the clear button its second image, and leaving restores the first.
        /// </summary>
        private void textBoxsearch_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (qingchu != null)
            {
                qingchu.Image = Properties.Resources.sheng_qing_chu_2;
            }
        }
        private void textBoxsearch_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (qingchu != null)
            {
                qingchu.Image = Properties.Resources.sheng_qing_chu_1;
            }
        }

        /// <summary>
        /// Over the clear button the cursor becomes a hand, and it returns to an arrow on leave.
        /// </summary>
        private void qingchu_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }
        private void qingchu_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }


        #endregion

   
		#region 点击清除区域触发的函数
		/// <summary>
		/// Clearing the search resets the box to its placeholder, moves focus to companyCombox1 and
		/// removes the clear button. It then redraws the list for whatever the combo box and
		/// breadcrumb currently point to, using the same dispatch as BackToRaw.
		/// </summary>
		private void PictureBoxqingchu_MouseClick(object sender, MouseEventArgs e)
        {
            textBoxsearch.Text = "搜索";
            InitPanelSearch();
            companyCombox1.Focus();

            //由于在有查询按钮的界面里，点了清除按钮就会触发新的结果，所以点了清除按钮后应该把它从界面上清除掉

            if (qingchu != null && (panelsearchsub.Controls.IndexOf(qingchu) != -1))
            {
                // The three handlers are detached before the control is removed and the field is
                // set to null. The null is what the text box enter and leave handlers check.
                qingchu.MouseClick -= new MouseEventHandler(PictureBoxqingchu_MouseClick);
                qingchu.MouseEnter -= new EventHandler(qingchu_MouseEnter);
                qingchu.MouseLeave -= new EventHandler(qingchu_MouseLeave);
                panelsearchsub.Controls.Remove(qingchu);
                qingchu = null;
            }

            // The current list is taken off the form and emptied before any view is rebuilt.
            this.Controls.Remove(chatListBox1);
            chatListBox1.Items.Clear();
            imageList1.Images.Clear();
            // companyCombox1.Content picks the view. 我的好友, 群聊 and 特别关注 are fixed names, and any
            // other value is treated as a company.
            string companyname = companyCombox1.Content;
            if (companyname == "我的好友")
            {
                ShowMyFriendInfo();
            }
            else if (companyname == "群聊")
            {
                //得到的ID可能为根节点的idfdfd-000，也可能为 djfdjfd-000|起始id，应该针对不同情况进行切换
                //也可能为默认群组，当它为-1时候还是显示群组信息
                string tttname = "";
                string ppid = "";
                // When the last breadcrumb id is "-1", the root item added by ShowMyGroupInfo, the
                // group list is rebuilt. Any other id is taken as a group id, and that group's
                // members are listed.
                string lastid = pathExpandControl1.GetLastDepartment(ref tttname, ref ppid);
                if (lastid == "-1")
                {
                    ShowMyGroupInfo();
                }
                else
                {
                    CurrentItemId.Clear();
                    CurrentItemName.Clear();
                    // If no group has this id, or it has no members, no rows are added and the
                    // empty list is still put back on the form.
                    GroupInfo1 groupInfo = ListGroupInfo1.Where(item => item.groupid == lastid).FirstOrDefault();
                    if (groupInfo != null && groupInfo.MembermMemid != null && groupInfo.MembermMemid.Count > 0)
                    {
                        List<string> selectedItem = new List<string>();
                        // selectedItem holds the keys currently in the selected list box. It
                        // separates state 4 from state 7 below.
                        selectedListBox1.GetAllItem(ref selectedItem);
                        for (int i = 0; i < groupInfo.MembermMemid.Count; i++)
                        {
                            bool changed = false;
                            // Members use the tou_xiang_te_xiao default avatar. Unlike group rows,
                            // the imageList1 entry is assigned to the row without wrapping it in a
                            // new Bitmap.
                            Image userImage = Func.GetUserImage(groupInfo.MembermMemid[i], Properties.Resources.tou_xiang_te_xiao, ref changed);
                            if (changed)
                            {
                                if (imageList1.Images.ContainsKey(groupInfo.MembermMemid[i]))
                                {
                                    imageList1.Images.RemoveByKey(groupInfo.MembermMemid[i]);
                                }
                                imageList1.Images.Add(groupInfo.MembermMemid[i], userImage);
                                userImage = imageList1.Images[groupInfo.MembermMemid[i]];
                            }
                            // MemberName is read at the same index as MembermMemid, so the two
                            // lists must match in length and order.
                            ChatListItem listItem = new ChatListItem(groupInfo.MemberName[i], userImage, Properties.Resources.dan_xuan_kuang_1, ListItemState.Normal_Selected, groupInfo.MembermMemid[i], 1, false);
                            // The state is 7 if the member is in HaveSelected, or is in
                            // FinalSelectID but missing from the selected list box. It is 4 if the
                            // member is in FinalSelectID and also in the list box, and 1
                            // otherwise. Example: a member found only in FinalSelectID gets state
                            // 7.
                            if (HaveSelected.Contains(groupInfo.MembermMemid[i]))//已选择
                            {
                                listItem.Selectedstate = 7;
                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                            }
                            else if (FinalSelectID.Contains(groupInfo.MembermMemid[i]))
                            {
                                if (!selectedItem.Contains(groupInfo.MembermMemid[i]))
                                {
                                    listItem.Selectedstate = 7;
                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                }
                                else
                                {
                                    listItem.Selectedstate = 4;
                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_4;
                                }
                            }
                            else
                            {
                                listItem.Selectedstate = 1;
                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_1;
                            }

                            // Member ids map to false, unlike the true stored for group and entry
                            // rows. A repeated member id makes Add throw, and since this handler
                            // has no try block the exception leaves it.
                            CurrentItemId.Add(groupInfo.MembermMemid[i], false);
                            CurrentItemName.Add(groupInfo.MembermMemid[i], groupInfo.MemberName[i]);
                            chatListBox1.Items.Add(listItem);
                        }
                    }
                    // Same layout formula as the other views, measured against the breadcrumb's
                    // current height.
                    this.Controls.Add(chatListBox1);
                    int pathHeight = pathExpandControl1.GetHeight();
                    chatListBox1.Size = new Size(334, this.Height - 108 - 52 - pathHeight);
                    chatListBox1.Location = new Point(13, 108 + pathHeight);
                }
            }
            else if (companyname == "特别关注")
            {
                ShowMyConcerd();
            }
            else
            {
                //得到的ID可能为根节点的idfdfd-000，也可能为 djfdjfd-000|起始id，应该针对不同情况进行切换
                string typeName = "";
                string StartName = "";
                string CompanyID = "";
                // This overload also fills typeName, StartName and CompanyID from the last
                // breadcrumb item. These three values decide the company sub-view below.
                string lastid = pathExpandControl1.GetLastDepartment(ref typeName, ref StartName, ref CompanyID);

                // When the last id equals StartName, the breadcrumb is at a company's first level
                // and the three fixed entries are shown. The exception is a 组织架构 type, which goes
                // on to the organisation view.
                if (lastid == StartName && typeName != "组织架构")
                {
                    ShowFirstGroup(CompanyID);
                }
                else
                {
                    if (typeName == "组织架构")
                    {
                        CurrentItemId.Clear();
                        CurrentItemName.Clear();
                        // The organisation view starts from the id stored for the company in
                        // CompanyPPIDAndDepIDInfo. If the company has no entry there, nothing is
                        // drawn and the list stays off the form.
                        if (CompanyPPIDAndDepIDInfo.ContainsKey(CompanyID))
                        {
                            string PPID = CompanyPPIDAndDepIDInfo[CompanyID];
                            ShowCompanyInfoUI(PPID, CompanyID);
                        }
                    }
                    else if (typeName == "关注用户")
                    {
                        // Shows the followed users stored for this company through the person-list
                        // overload of UpdateUI.
                        UpdateUI(CompanyConcerdInfo[CompanyID].PersonInfo);
                    }
                    else if (typeName == "外部联系人")
                    {
                        // After the contacts are shown, the maps hold one entry keyed CompanyID +
                        // "|2", for example "c7|2". This differs from the "|-4" row key built in
                        // ShowFirstGroup.
                        UpdateUI(ExternalContactInfo[CompanyID].PersonInfo);
                        string externalID = CompanyID + "|2";
                        CurrentItemId.Clear();
                        CurrentItemName.Clear();
                        CurrentItemId.Add(externalID, true);
                        CurrentItemName.Add(externalID, "外部联系人");
                    }
                    else
                    {
                        // Any other type is an ordinary department, and lastid itself is the id
                        // handed to ShowCompanyInfoUI.
                        ShowCompanyInfoUI(lastid, CompanyID);
                    }
                }
            }
            // The scratch avatars are dropped once whichever view was chosen has been built.
            imageList1.Images.Clear();
        }

        /// <summary>
        /// 前一级界面，用于队列判断的回退线路
        /// </summary>
        private void BackToRaw()
        {
            // Redraws the previous level with the same dispatch as the clear-button handler. It
            // leaves the search box and focus alone, but it calls Init on the list and clears
            // imageList1 before dispatching.
            this.Controls.Remove(chatListBox1);
            chatListBox1.Items.Clear();
            chatListBox1.Init();
            string companyname = companyCombox1.Content;
            imageList1.Images.Clear();
            if (companyname == "我的好友")
            {
                ShowMyFriendInfo();
            }
            else if (companyname == "群聊")
            {
                string tttname = "";
                string ppid = "";
                // As in the clear handler, "-1" means the group root, and any other value is a
                // group id whose members are listed.
                string lastid = pathExpandControl1.GetLastDepartment(ref tttname, ref ppid);
                if (lastid == "-1")
                {
                    ShowMyGroupInfo();
                }
                else
                {
                    CurrentItemId.Clear();
                    CurrentItemName.Clear();
                    // If the group is not found or has no members, an empty list is placed on the
                    // form.
                    GroupInfo1 groupInfo = ListGroupInfo1.Where(item => item.groupid == lastid).FirstOrDefault();
                    if (groupInfo != null && groupInfo.MembermMemid != null && groupInfo.MembermMemid.Count > 0)
                    {
                        List<string> selectedItem = new List<string>();
                        selectedListBox1.GetAllItem(ref selectedItem);
                        for (int i = 0; i < groupInfo.MembermMemid.Count; i++)
                        {
                            bool changed = false;
                            Image userImage = Func.GetUserImage(groupInfo.MembermMemid[i], Properties.Resources.tou_xiang_te_xiao, ref changed);
                            if (changed)
                            {
                                if (imageList1.Images.ContainsKey(groupInfo.MembermMemid[i]))
                                {
                                    imageList1.Images.RemoveByKey(groupInfo.MembermMemid[i]);
                                }
                                imageList1.Images.Add(groupInfo.MembermMemid[i], userImage);
                                userImage = imageList1.Images[groupInfo.MembermMemid[i]];
                            }

                            ChatListItem listItem = new ChatListItem(groupInfo.MemberName[i], userImage, Properties.Resources.dan_xuan_kuang_1, ListItemState.Normal_Selected, groupInfo.MembermMemid[i], 1, false);
                            // Same three-way state rule as in the clear handler: 7 for
                            // HaveSelected, 7 or 4 for FinalSelectID depending on the selected
                            // list box, and 1 otherwise.
                            if (HaveSelected.Contains(groupInfo.MembermMemid[i]))//已选择
                            {
                                listItem.Selectedstate = 7;
                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                            }
                            else if (FinalSelectID.Contains(groupInfo.MembermMemid[i]))
                            {
                                if (!selectedItem.Contains(groupInfo.MembermMemid[i]))
                                {
                                    listItem.Selectedstate = 7;
                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                }
                                else
                                {
                                    listItem.Selectedstate = 4;
                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_4;
                                }
                            }
                            else
                            {
                                listItem.Selectedstate = 1;
                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_1;
                            }

                            // A repeated member id throws here as well, because nothing catches it
                            // in this method.
                            CurrentItemId.Add(groupInfo.MembermMemid[i], false);
                            CurrentItemName.Add(groupInfo.MembermMemid[i], groupInfo.MemberName[i]);
                            chatListBox1.Items.Add(listItem);
                        }
                    }
                    this.Controls.Add(chatListBox1);
                    int pathHeight = pathExpandControl1.GetHeight();
                    chatListBox1.Size = new Size(334, this.Height - 108 - 52 - pathHeight);
                    chatListBox1.Location = new Point(13, 108 + pathHeight);
                }
            }
            else if (companyname == "特别关注")
            {
                ShowMyConcerd();
            }
            else
            {
                //得到的ID可能为根节点的idfdfd-000，也可能为 djfdjfd-000|起始id，应该针对不同情况进行切换
                string typeName = "";
                string StartName = "";
                string CompanyID = "";
                string lastid = pathExpandControl1.GetLastDepartment(ref typeName, ref StartName, ref CompanyID);

                // The first company level shows the three fixed entries, except for the 组织架构 type.
                if (lastid == StartName && typeName != "组织架构")
                {
                    ShowFirstGroup(CompanyID);
                }
                else
                {
                    if (typeName == "组织架构")
                    {
                        CurrentItemId.Clear();
                        CurrentItemName.Clear();
                        // Without a CompanyPPIDAndDepIDInfo entry for the company, nothing is
                        // drawn.
                        if (CompanyPPIDAndDepIDInfo.ContainsKey(CompanyID))
                        {
                            string PPID = CompanyPPIDAndDepIDInfo[CompanyID];
                            ShowCompanyInfoUI(PPID, CompanyID);
                        }
                    }
                    else if (typeName == "关注用户")
                    {
                        UpdateUI(CompanyConcerdInfo[CompanyID].PersonInfo);
                    }
                    else if (typeName == "外部联系人")
                    {
                        // The maps end up with the single "|2" entry for external contacts, not
                        // the contact rows themselves.
                        UpdateUI(ExternalContactInfo[CompanyID].PersonInfo);
                        string externalID = CompanyID + "|2";
                        CurrentItemId.Clear();
                        CurrentItemName.Clear();
                        CurrentItemId.Add(externalID, true);
                        CurrentItemName.Add(externalID, "外部联系人");
                    }
                    else
                    {
                        ShowCompanyInfoUI(lastid, CompanyID);
                    }
                }

            }
            // The image list is cleared again after the rebuild, whichever branch ran.
            imageList1.Images.Clear();
        }
        #endregion
    }
}
#endregion

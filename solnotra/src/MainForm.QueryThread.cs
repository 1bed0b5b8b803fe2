/*
 * Drains a queue of QueryPara requests in an endless loop. For each request it picks an action by
 * SearchType11, posts JSON carrying the member id and token to an endpoint under Func.Search, and
 * writes the parsed reply into shared lists, the XmlHelper4 store, image caches and the window's
 * controls. Most branches treat a reply containing ErrorInfo as a lost session, so they clear the
 * queue and call FormBackToLogin. Some branches enqueue follow-up tasks, such as a head-image
 * refresh, that run on a later pass. Commonly, imageList1 and chatListBox1 are written under
 * LockCommonly, LockImageList and chatlistboxobject.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using System.Security.Cryptography;
using CCWin.SkinControl;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MemberInfo = solnotra.DataType.MemberInfo;
using _CUSTOM_CONTROLS;
using DevComponents.DotNetBar;
using solnotra.Model;
using solnotra.Tool;
using _CUSTOM_CONTROLS._ChatListBox;
using DevComponents.DotNetBar.Controls;
using solnotra.RightPanel;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// Never returns. Each pass dequeues at most one QueryPara and runs the branch that matches
        /// its SearchType11. Any result reaches the window only through the calls made inside that
        /// branch. Because everything runs in order on this one loop, a slow HTTP call or an open
        /// modal dialog holds up every task queued behind it.
        /// </summary>
        private void QueryThread()
        {
            // There is no break or return, so the loop only ends when its thread ends. A continue
            // inside a branch skips the rest of that task and goes back to the top for the next
            // one.
            while (true)
            {
                // The try wraps a single pass. A parse error, a failed Convert.ToInt32 or a null
                // reply in one task is caught below and logged, and the next pass picks up the
                // next task instead of the thread dying.
                try
                {
                    // When there is nothing to do the loop polls every 500 ms rather than
                    // spinning. A null queue is treated the same as an empty one.
                    if (Task == null || Task.Count == 0)
                    {
                        Thread.Sleep(500);
                        continue;
                    }
                    // TaskQueueUpdate runs before anything is dequeued. Work done in that call
                    // therefore applies to the queue before this pass takes its task.
                    TaskQueueUpdate();
                    // The count is checked again because TaskQueueUpdate runs between the first
                    // check and this point. Without the check, Dequeue could be reached on an
                    // empty queue.
                    if (Task != null && Task.Count > 0)
                    {
                        // A 100 ms pause before every task spaces out consecutive server requests.
                        // A burst of ten queued tasks therefore takes at least one second before
                        // their HTTP time is even counted.
                        Thread.Sleep(100);
                        // The task leaves the queue before it is processed. A failure inside a
                        // branch loses it, unless that branch enqueues it again, as the material
                        // retry below does.
                        QueryPara task = Task.Dequeue();
                        // Robot push path. The company is marked as fully paid up (FullAmount).
                        // Its module list and first material are then refreshed when needed, and
                        // the waiting robot message is handed to the UI handler that matches
                        // task.pushtype.
                        if (task.SearchType11 == SearchQueryType.QueryCommonlyMuduleByRobot)
                        {
                            //1.设置为满额
                            if (Func.Mylistitem.pubActId == task.pubActId)
                            {
                                // Func.Mylistitem is updated alongside the matching Commonly entry
                                // so that both hold the same FullAmount value for this pubActId.
                                Func.Mylistitem.FullAmount = true;
                            }
                            // The lookup runs outside the lock and only the write is locked. If no
                            // Commonly entry has this pubActId, FirstOrDefault gives null and
                            // nothing is changed.
                            XmlHelper.CommonlyCompany needupdatemodel = Commonly.Where(item11 => item11.pubActId == task.pubActId).FirstOrDefault();
                            if (needupdatemodel != null)
                            {
                                lock (LockCommonly)
                                {
                                    // IndexOf finds the same object that Where returned, because
                                    // it compares by reference or by the type's Equals. The
                                    // assignment therefore lands on that entry even when the list
                                    // holds several items.
                                    int index = Commonly.IndexOf(needupdatemodel);
                                    Commonly[index].FullAmount = true;
                                }
                            }
                            // The module and material requests are skipped only when the company
                            // is already in MyConcerd with ModuleStatus 2. A company missing from
                            // MyConcerd, or one with any other status, is fetched.
                            Func.MyConcerdEnterPriseInfo myconcermodel = MyConcerd.Where(item12 => item12.pubActId == task.pubActId).FirstOrDefault();
                            if (myconcermodel == null || myconcermodel.ModuleStatus != 2)
                            {
                                List<Func.ModuleResult> tempmyconcemodule = null;
                                // Every endpoint in this loop is the base address in Func.Search
                                // plus a fixed path. Changing that base moves all of these
                                // requests together.
                                string url = Func.Search + "/webPP/module/selectModuleList";
                                Dictionary<Object, Object> m_args = new Dictionary<Object, Object>();
                                // memId is sent twice, as an int under memId and as the raw string
                                // under solnotraId. Convert.ToInt32 throws on a value that is not
                                // numeric, and the outer catch drops the task.
                                m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                // pubActId must hold digits here. A non-numeric value makes
                                // Convert.ToInt32 throw, and the catch below drops the task before
                                // any request is sent.
                                m_args.Add("ppId", Convert.ToInt32(task.pubActId));
                                m_args.Add("token", Func.PersonInfo.token);
                                m_args.Add("solnotraId", Func.PersonInfo.memId);

                                // The dictionary is serialized into a flat JSON object, so its
                                // keys become the field names the endpoint reads. For example,
                                // memId 12 and ppId 34 give
                                // {"memId":12,"ppId":34,"token":...,"solnotraId":"12"}.
                                string strUrlArgs = JsonConvert.SerializeObject(m_args);
                                string resultValue = http.HttpPost(url, strUrlArgs);

                                if (!string.IsNullOrEmpty(resultValue))
                                {
                                    // A reply containing ErrorInfo means the session is no longer
                                    // valid. The rest of the queue is discarded so no further
                                    // requests go out with the old token, and the user is sent
                                    // back to login.
                                    if (resultValue.Contains(ErrorInfo))
                                    {
                                        Task.Clear();
                                        FormBackToLogin();
                                        continue;
                                    }
                                    // The module list reply is parsed here with an empty second
                                    // argument. The list may come back empty or null, and the
                                    // ordering step below checks for both.
                                    tempmyconcemodule = Func.InitModuleResult(resultValue, "");
                                    // These defaults stand when the material request fails or
                                    // returns no entries. The stores are then updated with
                                    // materialflag false and an empty short code.
                                    bool materialflag = false;
                                    string materialshortcode = "";
                                    //获取素材的url
                                    url = Func.Search + "/mtc/tMtcMaterial/getPage2";
                                    // m_args is reused for the second call, so it is cleared first
                                    // to drop solnotraId and keep it from leaking into the
                                    // material request.
                                    m_args.Clear();
                                    // The second request asks for the company's materials with the
                                    // same member, company and token.
                                    m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                    m_args.Add("ppId", Convert.ToInt32(task.pubActId));
                                    m_args.Add("token", Func.PersonInfo.token);
                                    // Only page 1 with up to 20 entries is requested, and only the
                                    // first entry's shortCode is read below. The other 19 do not
                                    // affect the result.
                                    m_args.Add("usages", 0);
                                    m_args.Add("accessType", 2);
                                    m_args.Add("page", 1);
                                    m_args.Add("pageSize", 20);
                                    strUrlArgs = JsonConvert.SerializeObject(m_args);
                                    resultValue = http.HttpPost(url, strUrlArgs);
                                    // An empty material reply counts as a failure of the task, and
                                    // the task's own counter decides whether it gets another try.
                                    if (string.IsNullOrEmpty(resultValue))
                                    {
                                        // cout rises once per empty material reply. If it starts
                                        // at 0, the first failure makes it 1 and the task is
                                        // queued again; a second failure makes it 2 and the loop
                                        // moves on.
                                        task.cout++;
                                        if (task.cout < 2)
                                        {
                                            // The task goes to the back of the queue, so any tasks
                                            // already waiting run before the retry. This pass
                                            // carries on to the updates below with no material
                                            // data.
                                            Task.Enqueue(task);
                                        }
                                        else
                                        {
                                            // After a second failure the task is dropped without
                                            // touching MyConcerd, the XML store or the message UI.
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        if (resultValue.Contains(ErrorInfo))
                                        {
                                            Task.Clear();
                                            FormBackToLogin();
                                            continue;
                                        }
                                        // materialflag becomes true only when every level of the
                                        // reply is present and the list has at least one entry. A
                                        // reply that deserializes to null, or an empty list,
                                        // leaves the defaults set above.
                                        DeviceResponseInfo deviceindo = Newtonsoft.Json.JsonConvert.DeserializeObject<DeviceResponseInfo>(resultValue);
                                        if (deviceindo != null && deviceindo.@params != null && deviceindo.@params.pageInfo != null && deviceindo.@params.pageInfo.list != null && deviceindo.@params.pageInfo.list.Length > 0)
                                        {
                                            materialflag = true;
                                            // The first material's shortCode is kept and stored
                                            // with the modules, so it goes both into memory and
                                            // into the XML table.
                                            materialshortcode = deviceindo.@params.pageInfo.list[0].shortCode;
                                        }
                                    }

                                    //更新到我的关注和常用中去。由于只有企业机器人，所以这里可以不需要复写，另外一个地方主要是考虑文体旅游没有子菜单的原因。
                                    if (tempmyconcemodule != null && tempmyconcemodule.Count > 0)
                                    {
                                        // Modules are sorted ascending by order_id before they are
                                        // stored. For example, order_id values 3, 1, 2 are saved
                                        // as 1, 2, 3. A null or empty list is passed on unchanged.
                                        tempmyconcemodule = tempmyconcemodule.OrderBy(item1 => item1.order_id).ToList();
                                    }
                                    // The display name comes from the pending message when there
                                    // is one. Otherwise an empty name goes to
                                    // UpdateMyConcerAndMydModule.
                                    string name = "";
                                    if (task.newmessage != null)
                                    {
                                        name = task.newmessage.commonlyname;
                                    }
                                    // The in-memory followed-company and commonly-used lists are
                                    // updated first, and then the same modules, material flag and
                                    // short code are written to the MyConcerd table. The literal
                                    // "1" goes into the slot that the GetCommonlyModule branch
                                    // fills with isuse1, which is also "1" on that path.
                                    UpdateMyConcerAndMydModule(task.pubActId, name, tempmyconcemodule, materialflag?true:false, true, materialshortcode);
                                    XmlHelper4.UpdateModule(Func.MyConcerdCompanyTabelName, Func.database, task.pubActId, tempmyconcemodule, materialflag ? true : false, "1", materialshortcode);
                                    // relationid and relationtype start empty and are passed by
                                    // ref, so the handlers below can fill them in.
                                    string relationid = "";
                                    string relationtype = "";
                                    // Only the handler whose RobotPushType equals task.pushtype
                                    // runs. task.newmessage is passed by ref, so a handler can
                                    // replace the message held on the task. A pushtype not listed
                                    // here updates the stores but shows nothing.
                                    if (task.pushtype == RobotPushType.Contenthare)
                                    {
                                        UpdateRobotShareEventNewMessageUI(ref task.newmessage, ref relationid, ref relationtype, false);
                                    }
                                    if (task.pushtype == RobotPushType.CloudOffice)
                                    {
                                        UpdateOfficeEventNewMessageUI(ref task.newmessage, ref relationid, ref relationtype, false);
                                    }
                                    if (task.pushtype == RobotPushType.ModuleAlrm1)
                                    {
                                        // First-level alarm messages use
                                        // UpdateAlarmNewMessageUI13, and second-level ones use
                                        // UpdateAlarmNewMessageUI2 below. Both get false as the
                                        // second argument.
                                        UpdateAlarmNewMessageUI13(ref task.newmessage, false);
                                    }
                                    //预警预报二级托管的处理方式
                                    if (task.pushtype == RobotPushType.ModuleAlrm2)
                                    {
                                        UpdateAlarmNewMessageUI2(ref task.newmessage, false);
                                    }
                                    if (task.pushtype == RobotPushType.OnLineMessage)
                                    {
                                        // Online chat messages go to
                                        // HandleCompanyRobotChatMessageType. It receives the
                                        // message by value but fills relationid and relationtype
                                        // by ref.
                                        HandleCompanyRobotChatMessageType(task.newmessage, ref relationid, ref relationtype);
                                    }
                                }
                            }
                        }
                        else if (task.SearchType11 == SearchQueryType.QueryCompanyInfoAndShowCardByPPID)
                        {
                            // Looks a company up by its numeric id and opens a DetailInformation
                            // card centered on the window. On failure it hides the loading overlay
                            // and shows a prompt.
                            string url = Func.Search + "/webPP/api/pubAct/FindById2";
                            Dictionary<Object, Object> m_args = new Dictionary<Object, Object>();
                            m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            m_args.Add("ppId", Convert.ToInt32(task.pubActId));
                            m_args.Add("token", Func.PersonInfo.token);
                            string strUrlArgs = JsonConvert.SerializeObject(m_args);
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            // An empty reply ends the task with the loading overlay hidden and a
                            // failure prompt shown, so the user is not left waiting on the
                            // spinner.
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                HideLoadingForm();
                                ShowTiShiContent("查询数据失败", true);
                                continue;
                            }
                            else
                            {
                                // Unlike most branches, this path hides the overlay and goes back
                                // to login without clearing the queue.
                                if (resultValue.Contains(ErrorInfo))
                                {
                                    HideLoadingForm();
                                    FormBackToLogin();
                                    continue;
                                }
                                HideLoadingForm();
                                // The reply may list several cards, but only the first one is
                                // shown. An empty list ends the task with the overlay already
                                // hidden and no prompt.
                                List<Func.EnterpriseCard> enterpriseinfolist = Func.InitEnterpriseCard(resultValue);
                                if (enterpriseinfolist.Count > 0)
                                {
                                    Func.EnterpriseCard enterpriseinfo = enterpriseinfolist[0];
                                    // imageList2 is cleared before the logo is added, so it only
                                    // ever holds the image for the card being shown.
                                    imageList2.Images.Clear();
                                    bool success = false;
                                    // GetUserImage falls back to the bundled company icon and
                                    // reports through success whether a real logo was found. Only
                                    // a real logo is stored and given rounded corners; the
                                    // fallback icon is shown as it is.
                                    Image img = Func.GetUserImage(task.pubActId, Properties.Resources.qi_ye_icon_big, ref success);
                                    Image fimg = img;
                                    if (success)
                                    {
                                        imageList2.Images.Add(task.pubActId, img);
                                        // The corners are rounded on a clone of the stored image.
                                        // The image list entry keeps its original form.
                                        fimg = (Image)imageList2.Images[task.pubActId].Clone();
                                        Color backcolor = Color.White;
                                        // Each call feeds its output into the next. Rounding
                                        // TopLeft, then BottomLeft, BottomRight and TopRight, each
                                        // with radius 1 on a white background, yields an image
                                        // with all four corners trimmed.
                                        fimg = ImageOperation1.CreateRoundedCorner(fimg, ImageOperation1.RoundRectanglePosition.TopLeft, 1, backcolor);
                                        fimg = ImageOperation1.CreateRoundedCorner(fimg, ImageOperation1.RoundRectanglePosition.BottomLeft, 1, backcolor);
                                        fimg = ImageOperation1.CreateRoundedCorner(fimg, ImageOperation1.RoundRectanglePosition.BottomRight, 1, backcolor);
                                        fimg = ImageOperation1.CreateRoundedCorner(fimg, ImageOperation1.RoundRectanglePosition.TopRight, 1, backcolor);
                                    }
                                    enterpriseinfo.img = fimg;
                                    //这里要跳出来显示一个提示语
                                    if (this.InvokeRequired)
                                    {

                                        this.Invoke(new EventHandler(delegate
                                        {
                                            DetailInformation detailinformationtempform = new DetailInformation(enterpriseinfo);
                                            // Clicks inside the card are routed to the form's
                                            // ClickItem handler, the same one used for list
                                            // clicks.
                                            detailinformationtempform.ClickDetail += new DetailInformation.ClickEventHandler(ClickItem);
                                            detailinformationtempform.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                                            // Centers the dialog over this window. For a window
                                            // 900 wide and 600 high and a card 400 by 300, the
                                            // client point is (250, 150), which PointToScreen then
                                            // turns into screen coordinates.
                                            Point tempchat1point = new Point((this.Width - detailinformationtempform.Width) / 2, (this.Height - detailinformationtempform.Height) / 2);
                                            detailinformationtempform.Location = this.PointToScreen(tempchat1point);
                                            detailinformationtempform.ShowDialog();
                                        }));
                                    }
                                    else
                                    {
                                        DetailInformation detailinformationtempform = new DetailInformation(enterpriseinfo);
                                        detailinformationtempform.ClickDetail += new DetailInformation.ClickEventHandler(ClickItem);
                                        detailinformationtempform.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                                        Point tempchat1point = new Point((this.Width - detailinformationtempform.Width) / 2, (this.Height - detailinformationtempform.Height) / 2);
                                        detailinformationtempform.Location = this.PointToScreen(tempchat1point);
                                        detailinformationtempform.ShowDialog();
                                    }
                                }
                            }
                        }
                        else if (task.SearchType11 == SearchQueryType.QueryCompanyInfoAndShowCard)
                        {
                            // Company search by name for a card. task.pubActId carries the typed
                            // name here, not an id, and is sent as the name field.
                            string url = Func.Search + "/webPP/api/pubAct/FindByName";
                            Dictionary<Object, Object> m_args = new Dictionary<Object, Object>();
                            m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            m_args.Add("ppId", 900000000);//不能为0
                            m_args.Add("token", Func.PersonInfo.token);
                            m_args.Add("name", task.pubActId);
                            m_args.Add("page", 1);
                            // Up to five matches are requested, but only cloudlist[0] is used for
                            // the card.
                            m_args.Add("pageSize", 5);
                            string strUrlArgs = JsonConvert.SerializeObject(m_args);
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            // error starts out non-empty and is cleared only when a match is
                            // found. The dialog further down is therefore shown only on success.
                            string error = "查询失败";
                            ClickItemEventArgs tempargs = null;
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                error = "查询失败";
                                HideLoadingForm();
                                ShowTiShiContent("查询数据失败", true);
                            }
                            else
                            {
                                if (resultValue.Contains(ErrorInfo))
                                {
                                    // A lost session here clears the queue before returning to
                                    // login, like most branches.
                                    Task.Clear();
                                    FormBackToLogin();
                                    continue;
                                }
                                List<Func.MyConcerdEnterPriseInfo> cloudlist = Func.InitByNameCloudSearch(resultValue);
                                // No match shows the not-found prompt. error keeps its message, so
                                // the dialog step further down is skipped.
                                if (cloudlist.Count == 0)
                                {
                                    error = "无法找到该企业,请检查输入的企业信息是否正确";
                                    HideLoadingForm();
                                    if (!string.IsNullOrEmpty(error))
                                    {
                                        ShowTiShiContent(error, true);
                                    }
                                }
                                else
                                {
                                    error = "";
                                    // GetUserImage is first called with the logo address and
                                    // false. The next call, with a fallback icon and a ref flag,
                                    // reads back the image and reports whether a real one was
                                    // found.
                                    Func.GetUserImage(cloudlist[0].pubActId, cloudlist[0].logo, false);
                                    // The click arguments are built from the first match, with
                                    // ClickType.EnterpriseCardQuery and a visible item state, and
                                    // they carry the logo address. DetailInformation is then built
                                    // from these arguments rather than from an EnterpriseCard.
                                    tempargs = new ClickItemEventArgs(null,cloudlist[0].intro,cloudlist[0].is_Attent,
                                        cloudlist[0].pubActId,cloudlist[0].pubActName,cloudlist[0].telephone,cloudlist[0].verified,
                                        ClickType.EnterpriseCardQuery,cloudlist[0].addr,ListItemState.Visible,cloudlist[0].logo);
                                    bool success = false;
                                    Image img = Func.GetUserImage(cloudlist[0].pubActId, Properties.Resources.qi_ye_icon_big, ref success);
                                    if (success)
                                    {
                                        // imageList2 is reset and the logo is stored under the
                                        // company id. The image is then read back from the list
                                        // before its corners are rounded, as in the by-id card
                                        // branch.
                                        imageList2.Images.Clear();
                                        if (imageList2.Images.ContainsKey(tempargs.EnterInfo.pubActId))
                                        {
                                            imageList2.Images.RemoveByKey(tempargs.EnterInfo.pubActId);
                                        }
                                        imageList2.Images.Add(tempargs.EnterInfo.pubActId, img);
                                        img = imageList2.Images[tempargs.EnterInfo.pubActId];
                                        //头像为正方形的时候需要这种处理方式
                                        Color dd = Color.White;
                                        img = ImageOperation1.CreateRoundedCorner(img, ImageOperation1.RoundRectanglePosition.TopLeft, 1, dd);
                                        img = ImageOperation1.CreateRoundedCorner(img, ImageOperation1.RoundRectanglePosition.BottomLeft, 1, dd);
                                        img = ImageOperation1.CreateRoundedCorner(img, ImageOperation1.RoundRectanglePosition.BottomRight, 1, dd);
                                        img = ImageOperation1.CreateRoundedCorner(img, ImageOperation1.RoundRectanglePosition.TopRight, 1, dd);
                                    }
                                    // The card's image is either the rounded logo or, when no logo
                                    // was found, the bundled company icon.
                                    tempargs.EnterInfo.img = img;
                                }
                            }
                            // The card opens only when error was cleared by a successful lookup.
                            if (string.IsNullOrEmpty(error))
                            {
                                if (this.InvokeRequired)
                                {

                                    this.Invoke(new EventHandler(delegate
                                    {
                                        DetailInformation detailinformationtempform = new DetailInformation(tempargs);
                                        detailinformationtempform.ClickDetail += new DetailInformation.ClickEventHandler(ClickItem);
                                        detailinformationtempform.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                                        Point tempchat1point = new Point((this.Width - detailinformationtempform.Width) / 2, (this.Height - detailinformationtempform.Height) / 2);
                                        detailinformationtempform.Location = this.PointToScreen(tempchat1point);
                                        // The loading overlay is hidden just before the modal
                                        // dialog opens, so it does not stay over the card while
                                        // the dialog blocks this loop.
                                        HideLoadingForm();
                                        detailinformationtempform.ShowDialog();
                                    }));
                                }
                                else
                                {
                                    DetailInformation detailinformationtempform = new DetailInformation(tempargs);
                                    detailinformationtempform.ClickDetail += new DetailInformation.ClickEventHandler(ClickItem);
                                    detailinformationtempform.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                                    Point tempchat1point = new Point((this.Width - detailinformationtempform.Width) / 2, (this.Height - detailinformationtempform.Height) / 2);
                                    detailinformationtempform.Location = this.PointToScreen(tempchat1point);
                                    HideLoadingForm();
                                    detailinformationtempform.ShowDialog();
                                }
                            }
                        }
                        //获取常用服务
                        else if (task.SearchType11 == SearchQueryType.GetCommonlyMenu)
                        {
                            // Fetches the commonly-used service menu. type 1 and number 6 go to
                            // the endpoint, and the member id is sent twice, as an int under memId
                            // and as the string under mem_id.
                            string url = Func.Search + "/webPP/api/cloud/provider/QueryProviderTypeByMenIdInterface";

                            Dictionary<Object, Object> m_args = new Dictionary<Object, Object>();
                            m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            m_args.Add("ppId", 0);
                            m_args.Add("token", Func.PersonInfo.token);
                            m_args.Add("type", 1);
                            m_args.Add("number", 6);
                            m_args.Add("mem_id", Func.PersonInfo.memId);
                            string strUrlArgs = JsonConvert.SerializeObject(m_args);
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                // A failure row is drawn only when the user is on the cloud view
                                // of the commonly-used panel and no menu has been loaded yet. A
                                // menu already on screen is not replaced by the error.
                                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong) && NavigationIndex == panelnavigation.Controls.IndexOf(labelcloud)
                                           && (CommonMenuMenu == null || CommonMenuMenu.Count == 0))
                                {
                                    // The first argument "0" names the row this menu occupies in
                                    // chatListBox1. The first-level menu branch writes row "1".
                                    chatListBox1.UpdateMenu("0", "获取常用服务失败", Properties.Resources.gantanhao, "猜你喜欢", "附近云企业", true, false);
                                }
                            }
                            else
                            {
                                if (resultValue.Contains(ErrorInfo))
                                {
                                    Task.Clear();
                                    FormBackToLogin();
                                    continue;
                                }
                                 // The same parser is used as for the first-level menu. The result
                                 // replaces CommonMenuMenu and is saved through
                                 // UpdateSecondMenuInCloud.
                                 CommonMenuMenu = Func.InitFirstMenuInCloud(resultValue);
                                XmlHelper4.UpdateSecondMenuInCloud(Func.PersonCompanyInfoTabelName, Func.database, CommonMenuMenu);
                                // Four parallel arrays hold the name, id, image and image-found
                                // flag of each menu item at the same index, which is the shape
                                // UpdateMenu takes.
                                string[] tempstr = new string[CommonMenuMenu.Count];
                                Image[] tempimg = new Image[CommonMenuMenu.Count];
                                string[] tempn = new string[CommonMenuMenu.Count];
                                bool[] tempb = new bool[CommonMenuMenu.Count];
                                for (int i = 0; i < CommonMenuMenu.Count; i++)
                                {
                                    tempstr[i] = CommonMenuMenu[i].name;
                                    tempn[i] = CommonMenuMenu[i].id;
                                    
                                    // tempb[i] records whether a real icon was found. Items
                                    // without one keep the bundled placeholder and are not put
                                    // into imageList1.
                                    tempimg[i] = Func.GetUserImage(CommonMenuMenu[i].id, Properties.Resources.yun_qi_ye_ku_jia_zai_icon_hui_di_ban, ref tempb[i]);
                                    if(tempb[i])
                                    {
                                        // imageList1 is also used from other threads, so adding
                                        // and replacing its entries happens under LockImageList.
                                        lock (LockImageList)
                                        {
                                            // Any old entry under this id is removed before the
                                            // add, so a changed icon replaces the previous one.
                                            // The array slot is then pointed at the image held by
                                            // the list.
                                            if (imageList1.Images.ContainsKey(CommonMenuMenu[i].id))
                                            {
                                                imageList1.Images.RemoveByKey(CommonMenuMenu[i].id);
                                            }
                                            imageList1.Images.Add(CommonMenuMenu[i].id, tempimg[i]);
                                            tempimg[i] = imageList1.Images[CommonMenuMenu[i].id];
                                        }
                                    }
                                }
                                // The menu is pushed to the list box only when the search box is
                                // empty or still shows its placeholder text. Search results on
                                // screen are not overwritten by a menu refresh.
                                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong) && NavigationIndex == panelnavigation.Controls.IndexOf(labelcloud)
                                          && (string.IsNullOrEmpty(textBoxsearch.Text) || textBoxsearch.Text == "搜索企业"))
                                {
                                    lock (chatlistboxobject)
                                    {

                                        chatListBox1.UpdateMenu("0", tempn, tempstr, tempimg, "猜你喜欢", "附近云企业", tempb);
                                    }
                                }
                            }
                        }
                        //获取一级菜单
                        else if (task.SearchType11 == SearchQueryType.GetFirstMenuInCloud)
                        {
                            // Fetches the first-level cloud menu with type 6 and fills row "1" of
                            // the list box the same way the commonly-used menu fills row "0".
                            Dictionary<Object, Object> m_args = new Dictionary<Object, Object>();
                            string url = Func.Search + "/webPP/api/cloud/provider/QueryRecommendForYouInterface";
                            m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            m_args.Add("ppId", 0);
                            m_args.Add("token", Func.PersonInfo.token);
                            m_args.Add("type", 6);
                            string strUrlArgs = JsonConvert.SerializeObject(m_args);
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong) && NavigationIndex == panelnavigation.Controls.IndexOf(labelcloud)
                                           && (FirstMenuInCloud == null || FirstMenuInCloud.Count == 0))
                                {
                                    chatListBox1.UpdateMenu("1", "获取一级菜单失败", Properties.Resources.gantanhao, "猜你喜欢", "附近云企业", true, false);
                                }
                            }
                            else
                            {
                                if (resultValue.Contains(ErrorInfo))
                                {
                                    Task.Clear();
                                    FormBackToLogin();
                                    continue;
                                }
                                //成功获取然后修改状态
                                UpdateDataFlag.GetFirstMenuFlag = "2";
                                // FirstMenuInCloud is replaced outright by the parsed reply. An
                                // empty reply list leaves it empty and draws an empty menu.
                                FirstMenuInCloud = Func.InitFirstMenuInCloud(resultValue);

                                XmlHelper4.UpdateGetDataFlag(Func.UpdatedDataTabel, Func.database, "GetFirstMenuFlag");
                                XmlHelper4.UpdateFirstMenuInCloud(Func.PersonCompanyInfoTabelName, Func.database, FirstMenuInCloud);
                                string[] tempstr = new string[FirstMenuInCloud.Count];
                                Image[] tempimg = new Image[FirstMenuInCloud.Count];
                                string[] tempn = new string[FirstMenuInCloud.Count];
                                bool[] tempb = new bool[FirstMenuInCloud.Count];
                                for (int i = 0; i < FirstMenuInCloud.Count; i++)
                                {
                                    tempstr[i] = FirstMenuInCloud[i].name;
                                    tempn[i] = FirstMenuInCloud[i].id;
                                    tempimg[i] = Func.GetUserImage(FirstMenuInCloud[i].id, Properties.Resources.yun_qi_ye_ku_jia_zai_icon_hui_di_ban, ref tempb[i]);
                                    if (tempb[i])
                                    {
                                        lock (LockImageList)
                                        {
                                            if (imageList1.Images.ContainsKey(FirstMenuInCloud[i].id))
                                            {
                                                imageList1.Images.RemoveByKey(FirstMenuInCloud[i].id);
                                            }
                                            // Same replace-then-read-back step as for the
                                            // commonly-used menu, done under LockImageList.
                                            imageList1.Images.Add(FirstMenuInCloud[i].id, tempimg[i]);
                                            tempimg[i] = imageList1.Images[FirstMenuInCloud[i].id];
                                        }
                                    }
                                }
                                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong) && NavigationIndex == panelnavigation.Controls.IndexOf(labelcloud)
                                          && (string.IsNullOrEmpty(textBoxsearch.Text) || textBoxsearch.Text == "搜索企业"))
                                {
                                    lock (chatlistboxobject)
                                    {

                                        chatListBox1.UpdateMenu("1", tempn, tempstr, tempimg, "猜你喜欢", "附近云企业", tempb);
                                    }
                                }
                            }
                        }
                        //查询个人信息，并显示名片。
                        else if (task.SearchType11 == SearchQueryType.ClickPersonHeadImage)
                        {
                            // Person card opened from a head image. The member is looked up by
                            // task.pubActId, any avatar is downloaded fresh into the temp image
                            // folder, an optional company lookup adds a department, and the card
                            // is shown.
                            string url = Func.Search + "/memberProxy/zb/api/friend/getMemberByKey";
                            string strUrlArgs = JsonConvert.SerializeObject(new Dictionary<Object, Object>() { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "key", task.pubActId }, { "token", Func.PersonInfo.token } });
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                HideLoadingForm();
                                ShowTiShiContent("查询数据失败", true);
                            }
                            if (resultValue.Contains(ErrorInfo))
                            {
                                Task.Clear();
                                FormBackToLogin();
                                continue;
                            }
                            // result comes back as a JSON array. Removing the brackets turns an
                            // empty array "[]" into "", which is treated as "person not found",
                            // the same as error "1".
                            JObject o = JObject.Parse(resultValue);
                            string resultstate = o["result"].ToString();
                            resultstate = resultstate.Replace("[", "");
                            resultstate = resultstate.Replace("]", "");
                            if (o["error"].ToString() == "1" || string.IsNullOrEmpty(resultstate))
                            {
                                HideLoadingForm();
                                ShowTiShiContent("该人员不存在", true);
                            }
                            else
                            {
                                //先从返回结果中我看看是否能获取到头像地址，如果能，下载并刷新本地图片存储。
                                MemberInfo membermodel = new MemberInfo(resultValue);
                                string headid = membermodel.avatar;
                                string note = membermodel.note;
                                Image headDefault = Properties.Resources.tou_xiang;
                                bool isupdate = false;
                                // The avatar is downloaded on every view. If the download gives
                                // null, the default head is used and isupdate stays false.
                                if (!string.IsNullOrEmpty(headid))
                                {
                                    string filename = task.pubActId + ".jpg";
                                    string savePath = System.IO.Path.Combine(Func.imagetemppath, filename);
                                    headDefault = Func.UriConverToImage(headid);
                                    if(headDefault == null)
                                    {
                                        headDefault = Properties.Resources.tou_xiang;
                                    }
                                    else
                                    {
                                        //判断有没有被修改
                                        isupdate = true;
                                        try
                                        {
                                            if (File.Exists(savePath))
                                            {
                                                File.Delete(savePath);
                                            }
                                            headDefault.Save(savePath);
                                        }
                                        catch
                                        {
                                            headDefault = Properties.Resources.tou_xiang;
                                        }
                                    }
                                }

                                bool isFriend = false;
                                // Any isFriend value other than "0", including an empty one,
                                // counts as a friend.
                                if (membermodel.isFriend != "0")
                                {
                                    isFriend = true;
                                }
                                Func.MyFriendInfo friendInfo = null;
                                // The list holds the name of each company the user has joined, in
                                // AllMyCompany order, and always ends with the "do not show
                                // company info" option.
                                List<string> CompanyNameList = new List<string>();
                                if (AllMyCompany != null && AllMyCompany.Count > 0)
                                {
                                    //执行个人名片操作可以显示自己的加入企业列表
                                    for (int i = 0; i < AllMyCompany.Count; i++)
                                    {
                                        CompanyNameList.Add(AllMyCompany[i].companyName);
                                    }
                                }
                                CompanyNameList.Add("不显示企业信息");
                               
                                string ppid = "";
                                // When the card is the user's own, the company shown is the
                                // current list item, and only when that company is among the
                                // joined ones. For anyone else, the company comes from the
                                // member's p field, and "0" means none.
                                if (Func.PersonInfo.memId == task.pubActId)
                                {
                                    //验证是否在加入企业列表中
                                    var comapny = AllMyCompany.Where(item => item.ppId == Func.Mylistitem.pubActId).FirstOrDefault();
                                    if(comapny != null)
                                    {
                                        ppid = Func.Mylistitem.pubActId;
                                    }
                                }
                                else
                                {
                                    //查看自己账号时候不能显示要，所以不需要显示那个企业信息
                                    if(membermodel.p != "0")
                                    {
                                        ppid = membermodel.p;
                                    }
                                }


                                Func.PersonInOneCompany personincompany = null;
                                if (!string.IsNullOrEmpty(ppid))
                                {
                                    url = Func.Search + "/webPP/api/cloud/colleagePhone/FindByMemId";
                                    // solnotraId carries the viewed person's id here, and ppId the
                                    // company chosen above.
                                    strUrlArgs = JsonConvert.SerializeObject(new Dictionary<Object, Object>() { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", Convert.ToInt32(ppid) }, { "solnotraId", task.pubActId }, { "token", Func.PersonInfo.token } });
                                    resultValue = http.HttpPost(url, strUrlArgs);
                                    if (string.IsNullOrEmpty(resultValue))
                                    {
                                        HideLoadingForm();
                                        ShowTiShiContent("查询数据失败", true);
                                        // A failed company lookup ends the task with a prompt and
                                        // no card.
                                        continue;
                                    }
                                    else
                                    {
                                        if (resultValue.Contains(ErrorInfo))
                                        {
                                            Task.Clear();
                                            FormBackToLogin();
                                            continue;
                                        }
                                        List<Func.PersonInOneCompany> list = Func.InitPersonInOneCompany(resultValue);
                                        // The member's fields are copied into a MyFriendInfo with
                                        // the friend flag computed above. Company data then sets
                                        // whether the department appears in place of a phone.
                                        friendInfo = new Func.MyFriendInfo(membermodel.addr, membermodel.email, membermodel.memId, membermodel.name, membermodel.phone, membermodel.sex, isFriend, true, false, "", membermodel.note, membermodel.sp);
                                        personincompany = list.Count > 0 ? list[0] : null;
                                        if (personincompany != null)
                                        {
                                            personincompany.companyid = ppid;
                                        }
                                        // On this path the phone is always hidden. Without company
                                        // data it is shown only when the member's s field is "1".
                                        friendInfo.ShowPhone = false;
                                        if (list.Count > 0)
                                        {
                                            friendInfo.ShowPPID = true;
                                            // showppid holds the first record's department name,
                                            // so the card shows a department line only when the
                                            // company lookup returned a record.
                                            friendInfo.showppid = list[0].deptName;
                                        }
                                        else
                                        {
                                            friendInfo.ShowPPID = false;
                                        }
                                        //纠正一下关注属性
                                        if (personincompany != null && Func.PersonInfo.memId != task.pubActId)
                                        {
                                            //纠正一下关注属性
                                            personincompany.isConcern = "0";
                                            if (MyConcerd != null)
                                            {
                                                Func.MyConcerdEnterPriseInfo concern = MyConcerd.Where(item => item.pubActId == ppid).FirstOrDefault();
                                                if (concern != null)
                                                {
                                                    personincompany.isConcern = "1";
                                                }
                                            }
                                        }
                                    }

                      
                                }
                                else
                                {
                                    friendInfo = new Func.MyFriendInfo(membermodel.addr, membermodel.email, membermodel.memId, membermodel.name, membermodel.phone, membermodel.sex, isFriend, true, false, "", membermodel.note, membermodel.sp);
                                    friendInfo.ShowPhone = false;
                                    friendInfo.avatar = membermodel.avatar;
                                    if (membermodel.s == "1")
                                    {
                                        friendInfo.ShowPhone = true;
                                    }
                                    friendInfo.ShowPPID = false;
                                }
                                FriendPersonCard.CardState tempstate = FriendPersonCard.CardState.Normal;
                                if (isFriend)
                                {
                                    tempstate = FriendPersonCard.CardState.Normal;
                                }
                                else if (friendInfo.memId == Func.PersonInfo.memId)
                                {
                                    tempstate = FriendPersonCard.CardState.Normal;
                                }
                                bool showloading = false;
                                // A loading indicator is requested on the card only when the task
                                // carries a url and the person is not a friend.
                                if (!string.IsNullOrEmpty(task.url))
                                {
                                    if (!friendInfo.IsFriend)
                                    {
                                        showloading = true;
                                    }
                                }
                                // Friend head images are refreshed only after a new avatar was
                                // actually downloaded. Otherwise the file on disk did not change.
                                if (isupdate)
                                {
                                    UpdateFriendImg(friendInfo.memId); 
                                }
                                ShowCard(friendInfo, CompanyNameList, showloading, note, personincompany, tempstate);
                            }
                        }
                        //查询个人信息，并显示名片。
                        else if (task.SearchType11 == SearchQueryType.QueryPersonInfoAndShowCard)
                        {
                            // Person card from a query. Unlike the head-click branch it prefers a
                            // cached avatar, looking in the temp image folder first and the older
                            // image folder second, and only downloads when neither file can be
                            // read.
                            string url = Func.Search + "/memberProxy/zb/api/friend/getMemberByKey";
                            Dictionary<Object, Object> m_args = new Dictionary<Object, Object>();
                            m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            m_args.Add("key", task.pubActId);
                            m_args.Add("token", Func.PersonInfo.token);
                            string strUrlArgs = JsonConvert.SerializeObject(m_args);
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                HideLoadingForm();
                                ShowTiShiContent("查询数据失败", true);
                            }
                            if (resultValue.Contains(ErrorInfo))
                            {
                                Task.Clear();
                                FormBackToLogin();
                                continue;
                            }
                            JObject o = JObject.Parse(resultValue);
                            string resultstate = o["result"].ToString();
                            resultstate = resultstate.Replace("[", "");
                            resultstate = resultstate.Replace("]", "");
                            if (o["error"].ToString() == "1" || string.IsNullOrEmpty(resultstate))
                            {
                                HideLoadingForm();
                                ShowTiShiContent("该人员不存在", true);
                            }
                            else
                            {
                                //先从返回结果中我看看是否能获取到头像地址，如果能，下载并刷新本地图片存储。
                                MemberInfo membermodel = new MemberInfo(resultValue);
                                string headid = membermodel.avatar;
                                string note = membermodel.note;
                                Image headDefault = Properties.Resources.yong_hu_tou_xiang_xiao;
                                bool downloadnew = false;
                                if (!string.IsNullOrEmpty(headid))
                                {
                                    string filename = task.pubActId + ".jpg";
                                    string savePath = System.IO.Path.Combine(Func.imagetemppath, filename);
                                    string saveOldPath = System.IO.Path.Combine(Func.imgpath, filename);
                                    string tempsave = savePath;
                                    bool exists = false;
                                    // The temp folder wins when both files exist. The older folder
                                    // is used only as a fallback.
                                    if (File.Exists(savePath))
                                    {
                                        exists = true;
                                        tempsave = savePath;
                                    }
                                    else if (File.Exists(saveOldPath))
                                    {
                                        exists = true;
                                        tempsave = saveOldPath;
                                    }
                                    if (exists)
                                    {
                                        try
                                        {
                                            FileStream fs4 = File.Open(tempsave, FileMode.Open);
                                            headDefault = Image.FromStream(fs4);
                                            fs4.Close();
                                        }
                                        catch
                                        {
                                            // A cached file that cannot be read is treated as
                                            // missing, so the avatar is downloaded below instead.
                                            exists = false;
                                            headDefault = Properties.Resources.yong_hu_tou_xiang_xiao;
                                        }
                                    }
                                    if (!exists)
                                    {
                                        // Only a successful download sets downloadnew, which
                                        // triggers the friend image refresh before the card is
                                        // shown. A failed save is ignored and the new image is
                                        // still shown.
                                        headDefault = Func.UriConverToImage(headid);
                                        if (headDefault == null)
                                        {
                                            headDefault = Properties.Resources.yong_hu_tou_xiang_xiao;
                                        }
                                        else
                                        {
                                            downloadnew = true;
                                            try
                                            {
                                                if (File.Exists(savePath))
                                                {
                                                    File.Delete(savePath);
                                                }
                                                headDefault.Save(savePath);

                                            }
                                            catch
                                            {
                                             
                                            }

                                        }
                                    }
                                    else
                                    {
                                        //与软件端面显示不一致的时候需要页面
                                        QueryPara headQuery = new QueryPara(headid, 1, task.pubActId, "", SearchQueryType.UpdateHeadImage);
                                        // A cached avatar is shown at once, and an UpdateHeadImage
                                        // task is queued with the avatar address to fetch the
                                        // current one later. The card appears without waiting for
                                        // the download, and any change arrives on a later pass.
                                        Task.Enqueue(headQuery);
                                    }
                                }

                                bool isFriend = false;
                                if (membermodel.isFriend != "0")
                                {
                                    isFriend = true;
                                }
                                Func.MyFriendInfo friendInfo = null;
                                List<string> CompanyNameList = new List<string>();
                                if (AllMyCompany != null && AllMyCompany.Count > 0)
                                {
                                    //执行个人名片操作可以显示自己的加入企业列表
                                    for (int i = 0; i < AllMyCompany.Count; i++)
                                    {
                                        CompanyNameList.Add(AllMyCompany[i].companyName);
                                    }
                                }
                                CompanyNameList.Add("不显示企业信息");
                                string ppid = "";
                                if (Func.PersonInfo.memId == task.pubActId)
                                {
                                    //验证是否在加入企业列表中
                                    var comapny = AllMyCompany.Where(item => item.ppId == Func.Mylistitem.pubActId).FirstOrDefault();
                                    if (comapny != null)
                                    {
                                        ppid = Func.Mylistitem.pubActId;
                                    }
                                }
                                else
                                {
                                    //查看自己账号时候不能显示要，所以不需要显示那个企业信息
                                    if (membermodel.p != "0")
                                    {
                                        ppid = membermodel.p;
                                    }
                                }
                                Func.PersonInOneCompany personincompany = null;
                                if (!string.IsNullOrEmpty(ppid))
                                {
                                    url = Func.Search + "/webPP/api/cloud/colleagePhone/FindByMemId";
                                    // The same dictionary is cleared and refilled for the company
                                    // lookup, so no key from the member request is carried over.
                                    m_args.Clear();
                                    m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                    m_args.Add("ppId", Convert.ToInt32(ppid));
                                    m_args.Add("solnotraId", task.pubActId);
                                    m_args.Add("token", Func.PersonInfo.token);
                                    strUrlArgs = JsonConvert.SerializeObject(m_args);
                                    resultValue = http.HttpPost(url, strUrlArgs);
                                    if (string.IsNullOrEmpty(resultValue))
                                    {
                                        HideLoadingForm();
                                        ShowTiShiContent("查询数据失败", true);
                                        continue;
                                    }
                                    else
                                    {
                                        if (resultValue.Contains(ErrorInfo))
                                        {
                                            Task.Clear();
                                            FormBackToLogin();
                                            continue;
                                        }
                                        List<Func.PersonInOneCompany> list = Func.InitPersonInOneCompany(resultValue);
                                        friendInfo = new Func.MyFriendInfo(membermodel.addr, membermodel.email, membermodel.memId, membermodel.name, membermodel.phone, membermodel.sex, isFriend, true, false, "", membermodel.note, membermodel.sp);
                                        // Unlike the head-click branch, this path also copies the
                                        // avatar address onto friendInfo when company data is
                                        // present.
                                        friendInfo.avatar = membermodel.avatar;
                                        friendInfo.ShowPhone = false;
                                        if (list.Count > 0)
                                        {
                                            friendInfo.ShowPPID = true;
                                            friendInfo.showppid = list[0].deptName;
                                        }
                                        else
                                        {
                                            friendInfo.ShowPPID = false;
                                        }
                                        if (list.Count > 0)
                                        {
                                            // personincompany is set only when the company lookup
                                            // returned at least one record. The card then carries
                                            // the company id that was used for the query.
                                            personincompany = list[0];
                                            personincompany.companyid = ppid;
                                            //纠正一下关注属性
                                            if (Func.PersonInfo.memId != task.pubActId)
                                            {
                                                //纠正一下关注属性
                                                personincompany.isConcern = "0";
                                                if (MyConcerd != null)
                                                {
                                                    Func.MyConcerdEnterPriseInfo concern = MyConcerd.Where(item => item.pubActId == ppid).FirstOrDefault();
                                                    if (concern != null)
                                                    {
                                                        personincompany.isConcern = "1";
                                                    }
                                                }

                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    friendInfo = new Func.MyFriendInfo(membermodel.addr, membermodel.email, membermodel.memId, membermodel.name, membermodel.phone, membermodel.sex, isFriend, true, false, "", membermodel.note, membermodel.sp);
                                    friendInfo.ShowPhone = false;
                                    friendInfo.avatar = membermodel.avatar;
                                    if (membermodel.s == "1")
                                    {
                                        friendInfo.ShowPhone = true;
                                    }
                                    friendInfo.ShowPPID = false;
                                }
                                FriendPersonCard.CardState tempstate = FriendPersonCard.CardState.Normal;
                                if (isFriend)
                                {
                                    tempstate = FriendPersonCard.CardState.Normal;
                                }
                                else if (friendInfo.memId == Func.PersonInfo.memId)
                                {
                                    tempstate = FriendPersonCard.CardState.Normal;
                                }
                                bool showloading = false;
                                if (!string.IsNullOrEmpty(task.url))
                                {
                                    if (!friendInfo.IsFriend)
                                    {
                                        showloading = true;
                                    }
                                }
                                if (downloadnew)
                                {
                                    UpdateFriendImg(friendInfo.memId);
                                }
                                ShowCard(friendInfo, CompanyNameList, showloading, note, personincompany, tempstate);
                            }
                        }
                        //更新个人头像
                        else if (task.SearchType11 == SearchQueryType.UpdateHeadImage)
                        {
                            // Downloads the avatar from task.url and overwrites the cached file
                            // named after task.pubActId. Both values must be non-empty, and a
                            // failed download changes nothing.
                            if (!string.IsNullOrEmpty(task.url) && !string.IsNullOrEmpty(task.pubActId))
                            {
                                Image headDefault1 = Func.UriConverToImage(task.url);
                                if (headDefault1 != null)
                                {
                                    string filename = task.pubActId + ".jpg";
                                    string savePath = System.IO.Path.Combine(Func.imagetemppath, filename);
                                    // When the file exists, deleting and saving are guarded and
                                    // any error is ignored, but friend images are refreshed either
                                    // way. When it does not exist, a failed save goes to the outer
                                    // catch and the refresh is skipped.
                                    if (File.Exists(savePath))
                                    {
                                        try
                                        {
                                            File.Delete(savePath);
                                            headDefault1.Save(savePath);
                                        }
                                        catch
                                        {

                                        }
                                        UpdateFriendImg(task.pubActId);
                                    }
                                    else
                                    {
                                        headDefault1.Save(savePath);
                                        UpdateFriendImg(task.pubActId);
                                    }
                                }
                            }
                        }
                        else if (task.SearchType11 == SearchQueryType.UpdateHeadImageToken)
                        {
                            // Group image refresh. The image is fetched by POSTing the group id
                            // and token to GetImg instead of reading a plain address, and the
                            // result is cached and refreshed the same way as a person's avatar.
                            string url = Func.Search + "/memberProxy/zb/api/img/GetImg";
                            string strUrlArgs = JsonConvert.SerializeObject(new Dictionary<Object, Object>() { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "groupId", task.pubActId }, { "token", Func.PersonInfo.token } });
                            Image headDefault1 = Func.UriConverToImage(url, strUrlArgs);
                            if (headDefault1 != null)
                            {
                                string filename = task.pubActId + ".jpg";
                                string savePath = System.IO.Path.Combine(Func.imagetemppath, filename);
                                if (File.Exists(savePath))
                                {
                                    try
                                    {
                                        File.Delete(savePath);
                                        headDefault1.Save(savePath);

                                    }
                                    catch
                                    {
                                     
                                    }
                                    UpdateFriendImg(task.pubActId);
                                }
                                else
                                {
                                    headDefault1.Save(savePath);
                                    UpdateFriendImg(task.pubActId);
                                }
                            }
                        }
                        //查询群
                        else if (task.SearchType11 == SearchQueryType.QueryGroupInfoAndShowCard)
                        {
                            // QueryGroupInfo returns 0 for a failed query and -1 for a lost
                            // session. Any other value means the group card was handled, and a
                            // group image refresh is then queued.
                            int result = QueryGroupInfo(task.pubActId,task.pubActName);
                            if (result == 0)
                            {
                                HideLoadingForm();
                                ShowTiShiContent("查询数据失败", true);
                            }
                            else
                            {
                                if (result == -1)
                                {
                                    Task.Clear();
                                    FormBackToLogin();
                                    continue;
                                }
                                //更新群头像
                                QueryPara headQuery = new QueryPara("", 1, task.pubActId, "", SearchQueryType.UpdateHeadImageToken);
                                Task.Enqueue(headQuery);
                            }
                            
                        }
                        //群成员数量
                        else if (task.SearchType11 == SearchQueryType.QueryAtGroupMember)
                        {
                            // The group id and the user's own member id are sent as path segments,
                            // for example .../myGroupFriends/55/12, while the body carries only
                            // memId and token.
                            string url = Func.Search + "/memberProxy/zb/api/friend/myGroupFriends";
                            url = url + "/" + task.pubActId + "/" + Func.PersonInfo.memId;

                            string strUrlArgs = JsonConvert.SerializeObject(new Dictionary<Object, Object>() { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "token", Func.PersonInfo.token } });
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            // Either way the FriendChat panel is told the outcome. On failure it
                            // gets false and a null list, on success true and the parsed members.
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                (RightPanelForm[PanelName.FriendChat] as FriendChat).UpdateAtGroupMember(task.pubActId, false, null);
                            }
                            else
                            {
                                if (resultValue.Contains(ErrorInfo))
                                {
                                    Task.Clear();
                                    FormBackToLogin();
                                    continue;
                                }
                                List<Func.MemberList> memberlist = Func.InitGroupMember(resultValue);
                                (RightPanelForm[PanelName.FriendChat] as FriendChat).UpdateAtGroupMember(task.pubActId, true, memberlist);
                            }
                        }
                        else if (task.SearchType11 == SearchQueryType.QueryChatSet)
                        {
                            // Loads the chat settings for the friend in task.pubActId. The first
                            // settings record opens the chat settings slide, and an empty list
                            // opens nothing.
                            string url = Func.Search + "/memberProxy/zb/api/friend/getMemberConfig";
                            string strUrlArgs = JsonConvert.SerializeObject(new Dictionary<Object, Object>() { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "token", Func.PersonInfo.token }, { "friId", task.pubActId } });
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                HideLoadingForm();
                                ShowTiShiContent("查询数据失败", true);
                            }
                            else
                            {
                                if (resultValue.Contains(ErrorInfo))
                                {
                                    Task.Clear();
                                    FormBackToLogin();
                                    continue;
                                }
                                List<Func.SingleChatSet> setlist = Func.InitChatSet(resultValue);
                                if (setlist.Count > 0)
                                {
                                    OpenRightSlide(RightShowPanelName.ChatSetForm.ToString(), setlist[0], "", "", "", task.pubActId);
                                }
                            }
                        }
                        else if (task.SearchType11 == SearchQueryType.QueryGroupNotice)
                        {
                            // Group notice slide. The first request finds the group creator among
                            // the members and the second fetches the notice. The results are
                            // collected in temparg and passed to OpenRightSlide.
                            About.ClickMoreItemEventArgs temparg = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenGroupNoticeSlide, "");
                            string url = Func.Search + "/memberProxy/zb/api/friend/myGroupFriends";
                            url = url + "/" + task.pubActId + "/" + Func.PersonInfo.memId;

                            Dictionary<Object, Object> m_args = new Dictionary<Object, Object>();
                            m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            m_args.Add("token", Func.PersonInfo.token);
                            string strUrlArgs = JsonConvert.SerializeObject(m_args);
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                HideLoadingForm();
                                ShowTiShiContent("查询数据失败", true);
                            }
                            else
                            {
                                if (resultValue.Contains(ErrorInfo))
                                {
                                    Task.Clear();
                                    FormBackToLogin();
                                    continue;
                                }
                                // The creator is the member whose isCreateMem is "1". Their memId
                                // and name are stored in the companyid and companyname fields of
                                // temparg, and only companyid is passed to the slide.
                                Func.MemberList isCreateModule = Func.InitGroupMember(resultValue).Where(item => item.isCreateMem == "1").FirstOrDefault();
                                string companyid = "";
                                string creatorName = "";
                                if (isCreateModule != null)
                                {
                                    companyid = isCreateModule.memId;
                                    creatorName = isCreateModule.name;
                                }
                                temparg.companyid = companyid;
                                temparg.companyname = creatorName;
                                temparg.submitcontent = "";
                                temparg.url = "";
                            }
                            // The notice is requested even when the member request failed. In that
                            // case the slide gets an empty creator id.
                            url = Func.Search + "/memberProxy/zb/api/friend/getGroupNotice";
                            m_args.Clear();
                            m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            m_args.Add("token", Func.PersonInfo.token);
                            m_args.Add("groupId", task.pubActId);
                            strUrlArgs = JsonConvert.SerializeObject(m_args);
                            resultValue = http.HttpPost(url, strUrlArgs);
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                HideLoadingForm();
                                ShowTiShiContent("查询数据失败", true);

                            }
                            else
                            {
                                if (resultValue.Contains(ErrorInfo))
                                {
                                    Task.Clear();
                                    FormBackToLogin();
                                    continue;
                                }
                                List<Func.GroupNoticeDate> grouplist = Func.InitGroupNotice(resultValue);
                                if (grouplist.Count > 0)
                                {
                                    temparg.submitcontent = grouplist[0].notice;
                                    // The url field carries a display line instead of an address,
                                    // built as sender name + "更新于" + time. For sender "A" and time
                                    // "T" it becomes "A更新于T". With no notice the slide opens with
                                    // empty text.
                                    temparg.url = grouplist[0].notice_sname + "更新于" + grouplist[0].notice_time;
                                }
                                OpenRightSlide(RightShowPanelName.GroupNoticeSlide.ToString(), null, temparg.companyid, temparg.url, temparg.submitcontent, task.pubActId);
                            }
                        }
                        //云搜索企业
                        else if (task.SearchType11 == SearchQueryType.FirstSearch || task.SearchType11 == SearchQueryType.SearchCloudCompany || task.SearchType11 == SearchQueryType.AddSearch)
                        {
                            // First search, paging search and added results all use this one
                            // request. Only task.currentpage and the SearchType11 passed to
                            // UpdateUILeftCloudSearch tell them apart.
                            List<Func.MyConcerdEnterPriseInfo> tempforsearchcoud = null;
                            string url = Func.Search + "/webPP/api/pubAct/FindByName";
                            string strUrlArgs = JsonConvert.SerializeObject(new Dictionary<Object, Object>() { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", 0 }, { "token", Func.PersonInfo.token }, { "name", task.pubActName }, { "page", task.currentpage }, { "pageSize", 20 } });
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            bool failed = false;
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                failed = true;

                            }
                            else
                            {
                                if (resultValue.Contains(ErrorInfo))
                                {
                                    Task.Clear();
                                    FormBackToLogin();
                                    continue;
                                }
                                tempforsearchcoud = Func.InitByNameCloudSearch(resultValue);
                            }

                            // Results are drawn only while the cloud view of the commonly-used
                            // panel is showing. A search that finishes after the user has left the
                            // view changes nothing.
                            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong) && NavigationIndex == panelnavigation.Controls.IndexOf(labelcloud))
                            {
                                if (failed)
                                {
                                    // A failure is shown only when the list box holds one item or
                                    // none. A failed paging request therefore leaves earlier
                                    // results on screen.
                                    if (chatListBox1.Items.Count <= 1)
                                    {
                                        UpdateUILeftQueryFailed();
                                    }
                                }
                                else
                                {
                                    UpdateUILeftCloudSearch(task.SearchType11, task.pubActName, tempforsearchcoud);
                                }
                            }
                        }
                        //获取我自己的个人信息 以及头像 这里去自己的头像原因在于可能自己的头像会变化
                        else if (task.SearchType11 == SearchQueryType.GetMyInfo)
                        {
                            // Refreshes the user's own profile by looking up their own member id,
                            // stores it through Func.UpdateMyInfo, then downloads and caches the
                            // avatar and pushes it to the window.
                            string url = Func.Search + "/memberProxy/zb/api/friend/getMemberByKey";
                            string strUrlArgs = JsonConvert.SerializeObject(new Dictionary<Object, Object>() { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "key", Func.PersonInfo.memId }, { "token", Func.PersonInfo.token } });
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            string imgurl = "";
                            if (!string.IsNullOrEmpty(resultValue))
                            {
                                MemberInfo membermodel = new MemberInfo(resultValue);
                                imgurl = membermodel.avatar;
                                Func.UpdateMyInfo(membermodel);
                            }
                            // An empty reply leaves imgurl empty, so neither the stored profile
                            // nor the picture is touched. Errors while saving or updating the
                            // picture are swallowed.
                            if (!string.IsNullOrEmpty(imgurl))
                            {
                                Image graphics = Func.UriConverToImage(imgurl);
                                if (graphics != null)
                                {
                                    try
                                    {
                                        string tempsavepath = Func.PersonInfo.memId + ".jpg";
                                        tempsavepath = System.IO.Path.Combine(Func.imagetemppath, tempsavepath);
                                        if (File.Exists(tempsavepath))
                                        {
                                            File.Delete(tempsavepath);
                                        }
                                        graphics.Save(tempsavepath);
                                        //获取我的图片
                                        UpdateMyPicture(graphics);
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                        }
                        // 通讯录组织
                        else if (task.SearchType11 == SearchQueryType.GetGroup)
                        { }
                        else if (task.SearchType11 == SearchQueryType.GetSpecialConcerd)
                        { }
                        else if (task.SearchType11 == SearchQueryType.GetMyFriend)
                        { }
                        else if (task.SearchType11 == SearchQueryType.GetMyConcerd)
                        { }
                        else if (task.SearchType11 == SearchQueryType.IPAnalyze)//IP解析
                        { }
                        //更新常用服务
                        else if (task.SearchType11 == SearchQueryType.UpdateCommonlyModule)
                        {
                            // Refreshes one company's modules and first material, saves them in
                            // memory and in the XML table, and redraws it through RefreshCommonly.
                            // error1 reports to RefreshCommonly whether the material request
                            // failed.
                            List<Func.ModuleResult> tempmyconcemodule = null;
                            bool materialflag = false;
                            string materialshortcode = "";
                            bool error1 = false;

                            string url = Func.Search + "/webPP/module/selectModuleList";
                            Dictionary<string, object> m_args = new Dictionary<string, object>();
                            m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            m_args.Add("ppId", Convert.ToInt32(task.pubActId));
                            m_args.Add("token", Func.PersonInfo.token);
                            m_args.Add("solnotraId", Func.PersonInfo.memId);
                            string strUrlArgs = JsonConvert.SerializeObject(m_args);
                            string resultValue = http.HttpPost(url, strUrlArgs);

                            // If the module request itself gives nothing, the task ends here
                            // without any store update or RefreshCommonly call.
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                error1 = true;
                            }
                            else
                            {
                                if (resultValue.Contains(ErrorInfo))
                                {
                                    Task.Clear();
                                    FormBackToLogin();
                                    continue;
                                }
                                // This module parse passes true as a third argument, which the
                                // robot branch does not.
                                tempmyconcemodule = Func.InitModuleResult(resultValue, "", true);
                                //获取素材的url
                                url = Func.Search + "/mtc/tMtcMaterial/getPage2";
                                m_args.Clear();
                                m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                m_args.Add("ppId", Convert.ToInt32(task.pubActId));
                                m_args.Add("token", Func.PersonInfo.token);
                                m_args.Add("usages", 0);
                                m_args.Add("accessType", 2);
                                m_args.Add("page", 1);
                                m_args.Add("pageSize", 20);
                                strUrlArgs = JsonConvert.SerializeObject(m_args);
                                resultValue = http.HttpPost(url, strUrlArgs);
                                if (string.IsNullOrEmpty(resultValue))
                                {
                                    error1 = true;
                                }
                                else
                                {
                                    if (resultValue.Contains(ErrorInfo))
                                    {
                                        Task.Clear();
                                        FormBackToLogin();
                                        continue;
                                    }
                                    DeviceResponseInfo deviceindo = Newtonsoft.Json.JsonConvert.DeserializeObject<DeviceResponseInfo>(resultValue);
                                    if (deviceindo != null && deviceindo.@params != null && deviceindo.@params.pageInfo != null && deviceindo.@params.pageInfo.list != null && deviceindo.@params.pageInfo.list.Length > 0)
                                    {
                                        materialflag = true;
                                        materialshortcode = deviceindo.@params.pageInfo.list[0].shortCode;
                                    }
                                }
                                if (tempmyconcemodule != null && tempmyconcemodule.Count > 0)
                                {
                                    tempmyconcemodule = tempmyconcemodule.OrderBy(item1 => item1.order_id).ToList();
                                }

                                //更新到我的关注和常用中去。
                                UpdateMyConcerAndMydModule(task.pubActId, "", tempmyconcemodule, materialflag?true:false, false, materialshortcode);
                                XmlHelper4.UpdateModule(Func.MyConcerdCompanyTabelName, Func.database, task.pubActId, tempmyconcemodule, materialflag ? true : false, "1", materialshortcode);
                                // RefreshCommonly gets the sorted modules, the material flag, the
                                // error flag, true and the short code for this company.
                                RefreshCommonly(tempmyconcemodule, task.pubActId, task.pubActName, materialflag ? true : false, error1, true, materialshortcode);
                            }
                        }
                        //获取常用服务的模块
                        else if (task.SearchType11 == SearchQueryType.GetCommonlyModule)
                        {
                            // Checks whether the company's service is paid up through isUse. "0"
                            // clears the full-amount state, empties the unread counts, saves the
                            // state and shows the arrears dialog. "1" sets the full-amount state
                            // and, when the role check passes, reloads modules and materials.
                            string isuse1 = "";
                            string url = Func.Search + "/webPP/api/cloud/module/FindPayLast";
                            Dictionary<string, object> m_args = new Dictionary<string, object>();
                            m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            m_args.Add("ppId", task.pubActId);
                            m_args.Add("token", Func.PersonInfo.token);
                            string strUrlArgs = JsonConvert.SerializeObject(m_args);
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                // An empty reply goes to UpdateUIQueryCompanyAmountFailed with the
                                // company id and name.
                                UpdateUIQueryCompanyAmountFailed(task.pubActId, task.pubActName);
                            }
                            else
                            {
                                if (resultValue.Contains(ErrorInfo))
                                {
                                    Task.Clear();
                                    FormBackToLogin();
                                    continue;
                                }
                                // isUse sits inside the params object, so the reply is parsed once
                                // and then its params text is parsed again. For
                                // {"params":{"isUse":"1"}} isuse1 becomes "1". A reply without
                                // isUse leaves isuse1 empty, and then neither branch below runs.
                                if (resultValue.Contains("isUse"))
                                {
                                    isuse1 = JObject.Parse(JObject.Parse(resultValue)["params"].ToString())["isUse"].ToString();
                                }
                                if (isuse1 == "0")
                                {
                                    if (Func.Mylistitem.pubActId == task.pubActId)
                                    {
                                        Func.Mylistitem.FullAmount = false;
                                    }
                                    XmlHelper.CommonlyCompany needupdatemodel = Commonly.Where(item => item.pubActId == task.pubActId).FirstOrDefault();
                                    if (needupdatemodel != null)
                                    {
                                        lock (LockCommonly)
                                        {
                                            int index = Commonly.IndexOf(needupdatemodel);
                                            Commonly[index].FullAmount = false;
                                        }
                                    }
                                    // Only a company present in YeWuQuanWeiDuList gets its counts
                                    // replaced with an empty map and the left button redrawn for
                                    // the current selection.
                                    if (YeWuQuanWeiDuList.ContainsKey(task.pubActId))
                                    {
                                        UpdateQiYeWeiDuList(task.pubActId, new Dictionary<string, int>());
                                        UpdateLeftButton(SelectedIndex);
                                    }
                                    XmlHelper4.UpdateCompanyAmount(Func.MyConcerdCompanyTabelName, Func.database, Func.Mylistitem.pubActId, isuse1);
                                    // RefreshCommonly is called with no modules and every flag
                                    // false, so the company is redrawn without module or material
                                    // data.
                                    RefreshCommonly(null, task.pubActId, task.pubActName,  false, false, false, "");
                                    QianFeiTiShiKuang tishikuang = new QianFeiTiShiKuang();
                                    // This dialog is modal as well. Through Invoke, the loop waits
                                    // until the user closes it.
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler(delegate
                                        {
                                            tishikuang.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                                            Point tempchat1point = new Point((this.Width - tishikuang.Width) / 2, (this.Height - tishikuang.Height) / 2);
                                            tishikuang.Location = this.PointToScreen(tempchat1point);
                                            tishikuang.ShowDialog();
                                        }));
                                    }
                                    else
                                    {
                                        tishikuang.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                                        Point tempchat1point = new Point((this.Width - tishikuang.Width) / 2, (this.Height - tishikuang.Height) / 2);
                                        tishikuang.Location = this.PointToScreen(tempchat1point);
                                        tishikuang.ShowDialog();
                                    }
                                   

                                }
                                else if (isuse1 == "1")
                                {
                                    //1.设置为满额
                                    if (Func.Mylistitem.pubActId == task.pubActId)
                                    {
                                        Func.Mylistitem.FullAmount = true;
                                    }
                                    XmlHelper.CommonlyCompany needupdatemodel = Commonly.Where(item11 => item11.pubActId == task.pubActId).FirstOrDefault();
                                    if (needupdatemodel != null)
                                    {
                                        lock (LockCommonly)
                                        {
                                            int index = Commonly.IndexOf(needupdatemodel);
                                            Commonly[index].FullAmount = true;
                                        }
                                    }
                                    // Before modules are reloaded, the member's role list for this
                                    // company is requested. Only a reply whose state is "0" goes
                                    // on to the module and material requests.
                                    url = Func.Search + "/webPP/api/getMemRoleList";
                                    m_args.Clear();
                                    m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                    m_args.Add("ppId", Convert.ToInt32(task.pubActId));
                                    m_args.Add("token", Func.PersonInfo.token);
                                    m_args.Add("solnotraId", Func.PersonInfo.memId);
                                    strUrlArgs = JsonConvert.SerializeObject(m_args);
                                    resultValue = http.HttpPost(url, strUrlArgs);
                                    List<Func.ModuleResult> tempcommonly = null;
                                    bool error1_1 = false;
                                    bool materialflag = false;
                                    string materialshortcode = "";
                                    if (string.IsNullOrEmpty(resultValue))
                                    {
                                        error1_1 = true;
                                    }
                                    else
                                    {
                                        if (resultValue.Contains(ErrorInfo))
                                        {
                                            Task.Clear();
                                            FormBackToLogin();
                                            continue;
                                        }
                                        JObject o = JObject.Parse(resultValue);
                                        // If state is anything but "0", tempcommonly stays null
                                        // and error1_1 stays false. RefreshCommonly below still
                                        // runs, with no modules.
                                        string resultstate = o["state"].ToString();
                                        if (resultstate == "0")
                                        {
                                            url = Func.Search + "/webPP/module/selectModuleList";
                                            m_args.Clear();
                                            m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                            m_args.Add("ppId", Convert.ToInt32(task.pubActId));
                                            m_args.Add("token", Func.PersonInfo.token);
                                            m_args.Add("solnotraId", Func.PersonInfo.memId);
                                            strUrlArgs = JsonConvert.SerializeObject(m_args);
                                            // The module reply goes into a separate variable, so
                                            // resultValue still holds the role reply until the
                                            // material request replaces it.
                                            string tempresultValue = http.HttpPost(url, strUrlArgs);
                                            if (string.IsNullOrEmpty(tempresultValue))
                                            {
                                                // A failed module request sets error1_1, but the
                                                // material request is still made.
                                                error1_1 = true;
                                            }
                                            else
                                            {
                                                if (tempresultValue.Contains(ErrorInfo))
                                                {
                                                    Task.Clear();
                                                    FormBackToLogin();
                                                    continue;
                                                }
                                                tempcommonly = Func.InitModuleResult(tempresultValue, "");
                                            }

                                            //获取素材的url
                                            url = Func.Search + "/mtc/tMtcMaterial/getPage2";
                                            m_args.Clear();
                                            m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                            m_args.Add("ppId", Convert.ToInt32(task.pubActId));
                                            m_args.Add("token", Func.PersonInfo.token);
                                            m_args.Add("usages", 0);
                                            m_args.Add("accessType", 2);
                                            m_args.Add("page", 1);
                                            m_args.Add("pageSize", 20);
                                            strUrlArgs = JsonConvert.SerializeObject(m_args);
                                            resultValue = http.HttpPost(url, strUrlArgs);
                                            if (string.IsNullOrEmpty(resultValue))
                                            {
                                                error1_1 = true;
                                            }
                                            else
                                            {
                                                if (resultValue.Contains(ErrorInfo))
                                                {
                                                    Task.Clear();
                                                    FormBackToLogin();
                                                    continue;
                                                }
                                                DeviceResponseInfo deviceindo = Newtonsoft.Json.JsonConvert.DeserializeObject<DeviceResponseInfo>(resultValue);
                                                if (deviceindo != null && deviceindo.@params != null && deviceindo.@params.pageInfo != null && deviceindo.@params.pageInfo.list != null && deviceindo.@params.pageInfo.list.Length > 0)
                                                {
                                                    materialflag = true;
                                                    materialshortcode = deviceindo.@params.pageInfo.list[0].shortCode;
                                                }
                                            }
                                            if (tempcommonly != null && tempcommonly.Count > 0)
                                            {
                                                tempcommonly = tempcommonly.OrderBy(item1 => item1.order_id).ToList();
                                            }

                                            //更新到我的关注和常用中去。
                                            UpdateMyConcerAndMydModule(task.pubActId, "", tempcommonly, materialflag?true:false, false, materialshortcode);
                                            // Here isuse1 is "1", because only that branch reaches
                                            // this call. The company's amount state is saved
                                            // together with its modules.
                                            XmlHelper4.UpdateModule(Func.MyConcerdCompanyTabelName, Func.database, task.pubActId, tempcommonly, materialflag ? true : false, isuse1, materialshortcode);
                                        }
                                    }
                                    // RefreshCommonly runs on every path of the "1" branch, with
                                    // whatever modules were loaded and the combined error flag.
                                    RefreshCommonly(tempcommonly, task.pubActId, task.pubActName, materialflag ? true : false, error1_1, true,materialshortcode);
                                    if (tempcommonly != null && tempcommonly.Count > 0)
                                    {
                                        // UpdateModulePic takes the list by ref, so the list
                                        // stored in MyConcerd and sent to QuickEntry below is the
                                        // one it leaves.
                                        UpdateModulePic(ref tempcommonly);
                                        for (int j = 0; j < tempcommonly.Count; j++)
                                        {
                                            // The company's MyConcerd entry, if there is one, gets
                                            // the new module list, which ties the followed-company
                                            // view to the same list object.
                                            Func.MyConcerdEnterPriseInfo comcernmodle = MyConcerd.Where(item1 => item1.pubActId == task.pubActId)
                                                                                                      .FirstOrDefault();
                                            if(comcernmodle != null)
                                            {
                                                int index = MyConcerd.IndexOf(comcernmodle);
                                                MyConcerd[index].Module = tempcommonly;
                                            }
                                        }
                                        (RightPanelForm[PanelName.QuickEntry] as QuickEntry).UpdateHeadImage(task.pubActId, tempcommonly);
                                    }

                                }
                            }
                        }
                        //更新VPN服务
                        else if (task.SearchType11 == SearchQueryType.GetVPNServer)
                        {
                            // Loads up to 100 VPN servers from the first page. The reply is parsed
                            // into Func.ListVPNServer with no empty check, and formVPN then
                            // rebuilds its list from that field.
                            string url = Func.Search + "/iot/tIotVpnServer/getPage";
                            Dictionary<Object, Object> m_args = new Dictionary<Object, Object>();
                            m_args.Add("pageSize", 100);
                            m_args.Add("page", 1);
                            m_args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            m_args.Add("token", Func.PersonInfo.token);
                            string strUrlArgs = JsonConvert.SerializeObject(m_args);
                            string resultValue = http.HttpPost(url, strUrlArgs);
                            Func.ListVPNServer = Func.InitVPNServer(resultValue);
                            formVPN.InitVpnList();
                        }

                    }
                }
                catch (Exception err)
                {
                    // Errors are logged with only the time of day and the message, and only when
                    // Func.LogErrorWrite is on. The failed task is gone either way.
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   QueryThread:" + err.Message);
                    }
                }

            }
        }
    }
}

/*
 * Fetches contact, organisation and group data from the backend for one queued task and merges the
 * results into caches the caller passes by reference, plus a few static fields of BuildGroup.
 * QueryResult checks task.QueryType11 against each query type in turn. A matching branch builds a
 * JSON body carrying the signed-in user's token and memId, posts it with http.HttpPost and parses
 * the reply with a Func helper. Paged branches read the page stored in the cache, request the
 * following page, then record that page and flag the cache finished once a short page arrives.
 * Avatars are requested through Func.GetUserImage as rows come in, and the raw response text is
 * handed back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using mibeDex;
using Newtonsoft.Json;
using _ChatPanel.HaveSelectedItem;
using static solnotra.About;
using solnotra.Tool;
using CCWin.SkinControl;
namespace solnotra
{
    public partial class BuildGroup : CCWin.SkinMain
    {
        #region "发起多人对话" "选择要保存的组" "添加特别关注"、检索、数据查询
        /// <summary>
        /// Stateless helper nested in BuildGroup; it keeps no fields of its own and works only on
        /// its arguments and on BuildGroup's static members such as pageSize, GetDepartment,
        /// AllCompanyInfo and the Get...Flag markers.
        /// </summary>
        private class Query
        {
            /// <summary>
            /// Runs the request sequence selected by task.QueryType11 and returns the server's raw
            /// response. The ref parameters are the caches it fills. Lists that a branch replaces
            /// wholesale, such as listconcerd11, MyFriendInfoList1, or a newly created
            /// ListGroupInfo1, reach the caller through ref. It returns "" when no branch matches,
            /// when a required id on the task is empty, or when any step throws. A null or
            /// login-required response is returned unchanged, so the caller can tell the cases
            /// apart.
            /// </summary>
            public static string QueryResult(ref TaskData task, ref Dictionary<string, ConcerdPersonInfo> CompanyConcerdInfo1, ref Dictionary<string, ConcerdPersonInfo> ExternalContactInfo1
        , ref Dictionary<string, Dictionary<string, Func.SubCompanyStructure>> infolist1, ref Dictionary<string, DepartmentMemberInfo> AllMemidInDepartment1 , ref List<Func.MyFriendInfo> MyFriendInfoList1 ,ref List<Func.SpecialConcerd> listconcerd11,ref List<GroupInfo1> ListGroupInfo1 )
            {
                // Stays "" unless a branch stores a response, so an early jump to outresult yields
                // an empty string.
                string strResult = "";
                // Holds the page number to request for the two colleague-list branches, which page
                // through the same endpoint with different type codes.
                int prevpage;


                // Every branch sits inside this try. A missing dictionary key, such as a companyid
                // absent from infolist1, or a non-numeric id passed to Convert.ToInt32 lands in
                // the catch and makes the method return "".
                try
                { 
                // Loads colleagues of task.companyid one page at a time with type 2 and appends
                // them to CompanyConcerdInfo1.
                if(task.QueryType11==QueryType.GetCompanyConcerdPerson)
                    {
                    string url = Func.Search + "/contacts/general/tPubActColleague/queryListByApp";
                     // A company with no cache entry starts at page 1.
                     prevpage = 1;
                        //如果ConattsInfo指定的公司里已经包含当前某页的联系人，则更新需要请求的页数  以实现上滑加载功能

                        if (CompanyConcerdInfo1.ContainsKey(task.companyid))
                        {
                            // Continues from the last stored page. A stored Page of 3 sends
                            // current = 4, which lets scrolling down load the next block.
                            prevpage = CompanyConcerdInfo1[task.companyid].Page;
                            prevpage++;
                        }

                    // The company id is sent as ppId. Convert.ToInt32 throws on a non-numeric
                    // companyid, and the catch below turns that into an empty result.
                    string requestJson = JsonConvert.SerializeObject(new Dictionary<object, object>() {
                    { "token",Func.PersonInfo.token}, {"memId",Convert.ToInt32(Func.PersonInfo.memId )}  , { "ppId" ,Convert.ToInt32(task.companyid)},{"current",prevpage },{"size",pageSize },{"type",2 }
                });
                    string response = http.HttpPost(url, requestJson);
                    // Checked before the cache is touched, so a failed or login-required call
                    // leaves Page unchanged and the same page is asked for on the next attempt.
                    if (string.IsNullOrEmpty(response) || response.Contains("需要登录")) { strResult = response;goto outresult; }

                    if (!CompanyConcerdInfo1.ContainsKey(task.companyid))
                    {
                        // The cache entry is created only after a usable response, so a failed
                        // first request leaves no empty entry behind.
                        CompanyConcerdInfo1.Add(task.companyid, new ConcerdPersonInfo());
                    }
                    List<Func.PersonInDepartment> listperson;
                    listperson = Func.InitDepartmentPersonInfo(response);
                    // The page is recorded even when it brought no rows, so the next call moves
                    // past it.
                    CompanyConcerdInfo1[task.companyid].Page = prevpage;
                    //存储查询出的联系人信息
                    for (int i = 0; i < listperson.Count; i++)
                    {
                        // Each parsed row is copied through the PersonInDepartment constructor and
                        // appended with no duplicate check.
                        Func.PersonInDepartment en = new Func.PersonInDepartment(listperson[i]);
                        CompanyConcerdInfo1[task.companyid].PersonInfo.Add(en);
                    }

                    //查询完毕
                    if (listperson.Count < pageSize)
                    {
                        // QueryFinished 2 means no more pages and 1 means more may follow. For
                        // example, if pageSize were 20, a reply of 7 rows sets 2 and a reply of 20
                        // rows sets 1.
                        CompanyConcerdInfo1[task.companyid].QueryFinished = 2;
                    }
                    
                    //查询没有完毕
                    else {
                        CompanyConcerdInfo1[task.companyid].QueryFinished = 1;
                    }
                        //显示头像
                    if (listperson.Count > 0)
                    {
                        for(int j=0;j<listperson.Count;j++)
                        {
                                Func.GetUserImage(listperson[j].memId, listperson[j].image, false);
                            }
                    }
                            strResult = response;
                            goto outresult; 
                 }
                    // Same paging as the colleague branch but with type 3, storing into
                    // ExternalContactInfo1.
                    if(task.QueryType11==QueryType.GetCompanyExternalContact)
                    {
                        string url = Func.Search + "/contacts/general/tPubActColleague/queryListByApp";
               prevpage = 1;
                        //如果ConattsInfo指定的公司里已经包含当前某页的联系人，则更新需要请求的页数  以实现上滑加载功能

                        if(ExternalContactInfo1.ContainsKey(task.companyid))
                        {
                            // A stored Page of 2 makes this request page 3. Without a cache entry,
                            // page 1 is requested.
                            prevpage = ExternalContactInfo1[task.companyid].Page;
                            prevpage++;
                        }
                    string requestJson = JsonConvert.SerializeObject(new Dictionary<object, object>() {
                    { "token",Func.PersonInfo.token}, {"memId",Convert.ToInt32(Func.PersonInfo.memId )}  , { "ppId" ,Convert.ToInt32(task.companyid)},{"current",prevpage },{"size",pageSize },{"type",3 }
                });
                        var response = http.HttpPost(url, requestJson);
                        // A failed or login-required reply returns before the entry or its Page
                        // changes.
                        if (string.IsNullOrEmpty(response) || response.Contains("需要登录")) { strResult = response;goto outresult; }

                        //没有ExternalContactInfo  info里包含tasktop指定的公司了，新建一个字典对应公司
                        if(!ExternalContactInfo1.ContainsKey(task.companyid))
                        {ExternalContactInfo1.Add(task.companyid,new ConcerdPersonInfo());}
                        List<Func.PersonInDepartment> listperson;
                listperson = Func.InitDepartmentPersonInfo(response);
                //查询完成
                if (listperson.Count < pageSize)
                {
                        // The finished flag is decided from the row count before the rows are
                        // stored. A short page, including an empty one, marks the list complete.
                        ExternalContactInfo1[task.companyid].QueryFinished = 2;}
                    else { ExternalContactInfo1[task.companyid].QueryFinished = 1; }

                //存数据
                if(listperson.Count>0)
                    {                   
                    for (int i = 0; i < listperson.Count; i++)
                    {
                            Func.PersonInDepartment person = new Func.PersonInDepartment(listperson[i]);
                            //外部联系人有冲突数据，如果已经存储该ID则跳过不存储。
                            if (ExternalContactInfo1[task.companyid].PersonInfo.Where(item => item.memId == person.memId).FirstOrDefault() == null)
                            {
                                ExternalContactInfo1[task.companyid].PersonInfo.Add(person);
                            }

                    //显示头像
                    if (!string.IsNullOrEmpty(listperson[i].image))
                    {
                            // Requests the avatar only for rows that carry an image value.
                            Func.GetUserImage(listperson[i].memId, listperson[i].image, false);
                        }
                    }
                    
                }
                        // The page advances after the rows are stored, and also when the reply
                        // held none.
                        ExternalContactInfo1[task.companyid].Page = prevpage;
                            //显示头像
                    if (listperson.Count>0)
                    {
                        for (int j = 0; j < listperson.Count; j++)
                        {
                            Func.GetUserImage(listperson[j].memId, listperson[j].image, false);
                        }
                    }
                    strResult = response;
                    goto outresult;




                }
                string requestBody;
                // Loads the sub-departments under task.queryid into infolist1[task.companyid]. For
                // a real department it then also loads the next page of that department's members.
                if (task.QueryType11 == QueryType.GetDepartmentDetail)
                {
                    // Without a department id nothing is requested and "" is returned.
                    if(string.IsNullOrEmpty(task.queryid))  { goto outresult; }
                    string queryid = task.queryid;
                    // Asking for the company itself is sent as parentId "-1", which the rest of
                    // this branch treats as the company root.
                    if (queryid == task.companyid) { queryid = "-1"; }

                    string url = Func.Search + "/contacts/general/tDept/queryDeptByApp";
requestBody = JsonConvert.SerializeObject(new Dictionary<object, object>() {

                    {"memId",Convert.ToInt32(Func.PersonInfo.memId )}  , { "ppId" ,Convert.ToInt32(task.companyid)},{ "token",Func.PersonInfo.token},{ "parentId" ,queryid},{"deptType",1 }
                });
                    string response = http.HttpPost(url, requestBody);
                    if (string.IsNullOrEmpty(response) || response.Contains("需要登录")) { strResult = response;goto outresult; }
                    List<Func.CompanyStructureInfo> listcompany;
                    // The department tree for the company must already exist in infolist1. An
                    // absent companyid throws here and the method returns "".
                    listcompany = Func.InitCompanyStructure(response);
                    for (int i = 0; i < listcompany.Count; i++)
                    {
                        Func.SubCompanyStructure department = new Func.SubCompanyStructure(listcompany[i]);
                        // Existing departments are left in place, so their Page, MemberList and
                        // flags survive a repeated request. Only departments not seen before are
                        // added.
                        if (!infolist1[task.companyid].ContainsKey(listcompany[i].id))
                        {
                            infolist1[task.companyid].Add(listcompany[i].id, department);
                        }
                    }
                    // Marks the queried department as having its children loaded. For the root
                    // "-1" this applies only if such a key exists.
                    if (infolist1[task.companyid].ContainsKey(queryid)) { infolist1[task.companyid][queryid].GetSubdepartment = true; }



                    List<Func.PersonInDepartment> listperson = new List<Func.PersonInDepartment>();
                    // A root request records the company in the static GetDepartment map, creating
                    // the map on first use. No member page is fetched for the root.
                    if (queryid == "-1") { if (GetDepartment == null) { GetDepartment = new Dictionary<string, bool>(); }
                        if (!GetDepartment.ContainsKey(task.companyid))
                        {

                            GetDepartment.Add(task.companyid, true);
                        }
                    }
                    if (queryid != "-1")
                    {



                        // The next member page follows the department's stored Page. A department
                        // with Page 0 requests page 1. A queryid not present in the tree throws
                        // and ends the call with "".
                        int nextPage = infolist1[task.companyid][queryid].Page + 1;
                        url = Func.Search + "/contacts/general/tPubActColleague/queryListBySqlPageNoChildByRight";



                        // Lists members of one department only, with isJob "1" and type 1, in
                        // pages of pageSize.
                        requestBody = JsonConvert.SerializeObject
                            (new Dictionary<object, object>() {
                    {"token",Func.PersonInfo.token }, {"memId",Convert.ToInt32(Func.PersonInfo.memId )}  , { "ppId" ,Convert.ToInt32(task.companyid)},{"current",nextPage },{"size",pageSize },{"deptId",Convert.ToInt32(queryid )},{"isJob","1" },{"type",1 }
                             });
                        response = http.HttpPost(url, requestBody);

                        if (string.IsNullOrEmpty(response) || response.Contains("需要登录")) { strResult = response;goto outresult; }
                        // Page advances only after a usable response, so a failed call retries the
                        // same page.
                        infolist1[task.companyid][queryid].Page = nextPage;


                        listperson = Func.InitDepartmentPersonInfo(response);
                        for (int j = 0; j < listperson.Count; j++)
                        {
                            Func.PersonInDepartment person = new Func.PersonInDepartment(listperson[j]);

                            if (infolist1[task.companyid].ContainsKey(queryid))
                            {
                                infolist1[task.companyid][queryid].MemberList.Add(person);

                            }
                            if (!string.IsNullOrEmpty(listperson[j].image))
                            {
                                Func.GetUserImage(listperson[j].memId, listperson[j].image, false);
                            }
                        }
                        // Only a short page marks members as finished (2). A full page leaves
                        // GetMemberFinished as it was, so more can be requested.
                        if (listperson.Count < pageSize)
                        {
                            infolist1[task.companyid][queryid].GetMemberFinished = 2;
                        }

                    }

                    // Tells the caller which department to display; for the company root this is
                    // "-1".
                    task.showdepartmentid = queryid;
                    // When a department was queried, this is the member-page response, because
                    // response was reassigned. For the root it is the department-list response.
                    strResult = response;
                    goto outresult;
                }

                // Fetches all of the user's groups, saves them locally and rebuilds ListGroupInfo1
                // from the result.
                if(task.QueryType11==QueryType.GetMyGroup)
                {
                    //我的群组
                    string url = Func.Search + "/memberProxy/zb/api/friend/allGroups";
                    string requestJson = JsonConvert.SerializeObject(new Dictionary<object, object>() { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "token", Func.PersonInfo.token } });
                    string response = http.HttpPost(url, requestJson);
                    if (string.IsNullOrEmpty(response) || response.Contains("需要登录")) { strResult = response;goto outresult; }               

                    List<Func.GroupInfo> mygrouplist;
                    mygrouplist = Func.InitListGroupResult(response);

                    // Persists the fetched groups before the in-memory list is replaced.
                    SaveMyGroupToXml(mygrouplist);

                    // A null list is replaced by a new one, and because it is passed by ref the
                    // caller receives it.
                    if (ListGroupInfo1 == null) { ListGroupInfo1 = new List<GroupInfo1>(); }
                    // Clearing drops any member details loaded earlier on group entries; a later
                    // GetGroupDetail query fills them again.
                    ListGroupInfo1.Clear();
                    for (int i = 0; i < mygrouplist.Count; i++)
                    {

                        GroupInfo1 groupInfo = new GroupInfo1(mygrouplist[i].groupId, mygrouplist[i].groupName);
                        Func.GetUserImage(mygrouplist[i].groupId, mygrouplist[i].avatar, false);
                        ListGroupInfo1.Add(groupInfo);
                    }
                    // The value 2 is stored in the static GetMyGroupFlag once the group list has
                    // been loaded.
                    GetMyGroupFlag = 2;
                    strResult = response;
                    goto outresult;
                }


                // Fetches the user's special-attention list, replaces listconcerd11 through ref
                // and stores it with XmlHelper4.
                if (task.QueryType11 == QueryType.GetMySpecialFriend)
                {
                    string url = Func.Search + "/memberProxy/zb/api/friend/allSpecialAttent";
                        string requestJson = JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "token", Func.PersonInfo.token } });
                        string response =http.HttpPost(url, requestJson);
                        if (string.IsNullOrEmpty(response )|| response.Contains("需要登录")) { strResult = response;goto outresult; }
                        
                        listconcerd11 = Func.InitListSpecialConcerdResult(response);
                        XmlHelper4.UpdateSpecialConcerd(Func.GroupAndPersonInfoTabelName, Func.database, listconcerd11);

                        // The value 2 is stored in the static GetMySpecialConcerdFlag after a
                        // successful load.
                        GetMySpecialConcerdFlag = 2;
                    strResult = response;
                    goto outresult;
                }

                // Fetches the user's contacts, replaces MyFriendInfoList1 through ref, saves them
                // locally and requests each avatar.
                if (task.QueryType11 == QueryType.GetMyFriend)
                {
                        string url = Func.Search + "/memberProxy/zb/api/friend/getMyContacts";
                        string requestJson = JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "token", Func.PersonInfo.token } });
                        string response =http.HttpPost(url, requestJson);
                        if (string.IsNullOrEmpty(response )|| response.Contains("需要登录"))
                    {strResult = response;goto outresult; }
                        
                        MyFriendInfoList1 = Func.InitListMyFriend(response);
                    SaveMyFriendToMyXml(MyFriendInfoList1);
                        for (int i = 0; i < MyFriendInfoList1.Count; i++)
                        {
                        Func.GetUserImage(MyFriendInfoList1[i].memId, MyFriendInfoList1[i].avatar, false);
                    }

                        // The value 2 is stored in the static GetMyFriendFlag after a successful
                        // load.
                        GetMyFriendFlag = 2; 
                    strResult = response;
                    }

                    // Loads the next page of members for department task.queryid when the member
                    // list is scrolled, requesting 10 rows per page.
                    if (task.QueryType11 == QueryType.GetDepartmentPersonDropDown)
                    {
                    if(string.IsNullOrEmpty(task.queryid))  { goto outresult; }
                    string id = task.queryid;
                    // The department must already be in infolist1[task.companyid]; otherwise the
                    // lookup throws and the method returns "".
                    int nextPage = infolist1[task.companyid][id].Page + 1;
                    string url = Func.Search + "/contacts/general/tPubActColleague/queryListBySqlPageNoChildByRight";

                    string requestJson = JsonConvert.SerializeObject
                        (new Dictionary<object, object>() {
                    {"token",Func.PersonInfo.token }, {"memId",Convert.ToInt32(Func.PersonInfo.memId )}  , { "ppId" ,Convert.ToInt32(task.companyid)},{"current",nextPage },{"size",10 },{"deptId",Convert.ToInt32(id )},{"isJob","1" },{"type",1 }
                         });
                    string response =http.HttpPost(url, requestJson);
                    if (string.IsNullOrEmpty(response )|| response.Contains("需要登录")) { strResult = response;goto outresult; }
                        // Page advances only after a usable response.
                        infolist1[task.companyid][id].Page = nextPage;


                        List<Func.PersonInDepartment> listperson = Func.InitDepartmentPersonInfo(response);
                    for (int j = 0; j < listperson.Count; j++)
                    {
                        Func.PersonInDepartment person = new Func.PersonInDepartment(listperson[j]);
                            Func.GetUserImage(listperson[j].memId, listperson[j].image, false);
                            // Each member row is appended to the department's MemberList, and each
                            // avatar is requested regardless of whether an image value is present.
                            if (infolist1[task.companyid].ContainsKey(id))
                        {
                                infolist1[task.companyid][id].MemberList.Add(person);
                            }

                    }
                        //如果当前页小于一页的数据量，必定是查询完毕了
                        if (listperson.Count < pageSize) { infolist1[task.companyid][id].GetMemberFinished = 2; }
                        
                    // An empty page also marks the department's members as fully loaded.
                    if(listperson.Count == 0 ){infolist1[task.companyid][id].GetMemberFinished = 2;}
                    else
                    {
                   List<Func.CompanyStructureInfo> subcompany = new List<Func.CompanyStructureInfo>();
                        foreach (string key in infolist1[task.companyid].Keys)
                        {

                            if (infolist1[task.companyid][key].parentId == id)
                            {
                                Func.CompanyStructureInfo subDepartment = new Func.CompanyStructureInfo(infolist1[task.companyid][key]);

                                subcompany.Add(subDepartment);
                            }
                        }
                            // The department to show is updated only when this page returned rows.
                            task.showdepartmentid = id;
                    }


                    strResult = response;
                    goto outresult;
                    }


                // Query type value 0 loads every company the user belongs to, sent with ppId 0 and
                // the user's own memId as solnotraId. The parsed result replaces the static
                // AllCompanyInfo.
                if ((int)task.QueryType11 == 0)
                {
                    string url = Func.Search + "/contacts/general/tCompany/queryListBySqlForAll";

                    string requestJson = JsonConvert.SerializeObject(new Dictionary<object, object>() {
                    { "memId",Convert.ToInt32(Func.PersonInfo.memId )}  , { "ppId" ,0},{ "token",Func.PersonInfo.token },{"solnotraId" ,Convert.ToInt32(Func.PersonInfo.memId )}
                });
                    string response =http.HttpPost(url, requestJson);
                    if (string.IsNullOrEmpty(response )|| response.Contains("需要登录")) { strResult = response;goto outresult; }
                    AllCompanyInfo = Func.InitPersonInAllCompany(response);
                  
                
                    strResult = response;
                    goto outresult;
                    
                }

                // Loads the member list of group task.queryid, stores it locally as comma-joined
                // strings and adds the members to the matching ListGroupInfo1 entry.
                if (task.QueryType11 == QueryType.GetGroupDetail)
                {
                    // Set before the empty-id check, so showdepartmentid takes the task's queryid
                    // even when no request is made.
                    task.showdepartmentid = task.queryid;
                    if(string.IsNullOrEmpty(task.queryid ))  { goto outresult; }
                    {
                        string url = Func.Search + "/memberProxy/zb/api/friend/myGroupFriends";
                        string id = task.queryid;
                            // The group id and the user's memId are appended to the URL path, and
                            // the JSON body still carries memId and token.
                            url = url +"/"+ id + "/" + Func.PersonInfo.memId;
                            string requestJson = JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "token", Func.PersonInfo.token } });
                        string response =http.HttpPost(url, requestJson);
                        if (string.IsNullOrEmpty(response )|| response.Contains("需要登录")) { strResult = response;goto outresult; }
                     


                        List<Func.MemberList> gmemberlist = Func.InitGroupMember(response);
                        // These four strings become comma-separated lists in member order. Members
                        // with ids 5 and 9 give memberid "5,9", and an empty member list leaves
                        // all four as "".
                        string memberid = "";
                        string membername = "";
                        string membernote = "";
                        string memberfnote = "";
                        for (int i = 0; i < gmemberlist.Count; i++)
                        {
                            if (i == 0)
                            {
                                memberid = gmemberlist[i].memId;
                                membername = gmemberlist[i].name;
                                membernote = gmemberlist[i].note;
                                memberfnote = gmemberlist[i].gnote;

                            }
                            else
                            {
                                memberid = memberid + "," + gmemberlist[i].memId;
                                membername = membername + "," + gmemberlist[i].name;
                                membernote = membernote + "," + gmemberlist[i].note;
                                memberfnote = memberfnote + "," + gmemberlist[i].gnote;
                            }
                        }

                        // Saves the joined id, name, note and group-note lists for this group id.
                        XmlHelper4.UpdateGroupDeatilInfo(Func.GroupAndCompanyMemberInfo, Func.database, id, memberid, membername, membernote, memberfnote);
                        // Member details are added only if the group was already loaded into
                        // ListGroupInfo1, for example by a GetMyGroup query.
                        GroupInfo1 oneinfo = ListGroupInfo1.Where(delegate (GroupInfo1 item) { return item.groupid == id; }).FirstOrDefault();
                        if (oneinfo != null)
                        {
                            int index = ListGroupInfo1.IndexOf(oneinfo);
                            if (index > -1)
                            {


                                // MemberName and MembermMemid are appended in step, so position i
                                // in both lists refers to the same member.
                                for (int member = 0; member < gmemberlist.Count; member++)
                                {
                                    // The displayed name is the member's note when one is set, and
                                    // otherwise the member's name.
                                    if (!string.IsNullOrEmpty(gmemberlist[member].note))
                                    {
                                        ListGroupInfo1[index].MemberName.Add(gmemberlist[member].note);
                                    }
                                    else
                                    {
                                        string shownName = gmemberlist[member].name;
                                        if (!string.IsNullOrEmpty(gmemberlist[member].note))
                                        {
                                            shownName = gmemberlist[member].note;
                                        }
                                        ListGroupInfo1[index].MemberName.Add(shownName );
                                    }
                                    ListGroupInfo1[index].MembermMemid.Add(gmemberlist[member].memId);
                                    Func.GetUserImage(gmemberlist[member].memId, gmemberlist[member].avatar, false);
                                }
                                // Marks this group's member list as loaded.
                                ListGroupInfo1[index].QueryFinished = true;
                            }
                        }
                        strResult = response;
                    }
                    goto outresult;
                }
                // Collects memId-to-called pairs for a department into AllMemidInDepartment1,
                // keyed by task.rightid rather than by the department id.
                if(task.QueryType11==QueryType.GetNumInDeaprtment)
                {
                    if(string.IsNullOrEmpty(task.rightid )) { goto outresult; }
                    string departmentid = task.queryid;
                    string id = task.rightid;

                    string url = Func.Search + "/contacts/general/tPubActColleague/queryListByApp";

                    var dic = new Dictionary<object, object>();
                    dic.Add("token", Func.PersonInfo.token);
                    dic.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                    dic.Add("ppId", Convert.ToInt32(task.companyid));
                    // A new DepartmentMemberInfo starts from its own default page, and that page
                    // is sent as is.
                    if (!AllMemidInDepartment1.ContainsKey (id))
                    {
                        AllMemidInDepartment1.Add(id, new DepartmentMemberInfo());
                    }
                    int page = AllMemidInDepartment1[id].page;
                    dic.Add("current", page);
                    dic.Add("size", pageSize);
                    dic.Add("isJob", "1");
                    dic.Add("type", 1);
                    // When no department id is given, deptId is omitted and the request covers the
                    // whole company.
                    if (!string.IsNullOrEmpty(departmentid))
                    {
                        dic.Add("deptId", departmentid);
                    }
                    string requestJson = JsonConvert.SerializeObject(dic);

                    string response =http.HttpPost(url, requestJson);
                    if (string.IsNullOrEmpty(response )|| response.Contains("需要登录")) { strResult = response;goto outresult; }
                    List<Func.PersonInDepartment> listmem = Func.InitDepartmentPersonInfo(response);
                        // Unlike the other paged branches, the stored value is the next page to
                        // send, incremented after each usable reply.
                        AllMemidInDepartment1[id].page++;
                        for (int k = 0; k < listmem.Count; k++)
                        {
                            // Keeps the first called value seen for each memId, so rows repeated
                            // across pages do not overwrite or duplicate an entry.
                            if (!AllMemidInDepartment1[id].MemberInfo.ContainsKey(listmem[k].memId))
                            {
                                string called = listmem[k].called;
                                AllMemidInDepartment1[id].MemberInfo.Add(listmem[k].memId, called);
                            }

                        }
                        // A short page marks the member map as complete.
                        if (listmem.Count < pageSize)
                        {
                            AllMemidInDepartment1[id].QueryFinished = true;
                        }

                    task.showdepartmentid = id;
                    strResult = response;
                    goto outresult;
                }
                // Looks up one member by task.queryid and packages the profile as
                // ClickMoreItemEventArgs for the caller on task.e1.
                if (task.QueryType11==QueryType.QueryPersonInfo && !string.IsNullOrEmpty(task.queryid ))
                {

                    string memid = task.queryid;
                    string url = Func.Search + "/memberProxy/zb/api/friend/getMemberByKey";

                    Dictionary<object, object> dic = new Dictionary<object, object>();
                    dic.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                    dic.Add("key", memid);
                    dic.Add("token", Func.PersonInfo.token);
                    requestBody = JsonConvert.SerializeObject(dic);

                    string response =http.HttpPost(url, requestBody);
                    if (string.IsNullOrEmpty(response )|| response.Contains("需要登录"))
                    { strResult = response;goto outresult; }

                    // MemberInfo parses its fields from the raw response, and the avatar is
                    // requested straight away.
                    DataType.MemberInfo searchresult = new DataType.MemberInfo(response);
                    Func.GetUserImage(searchresult.memId, searchresult.avatar, false);
                        
                    bool isfriend = false;
                    // Any isFriend value other than "0" counts as a friend.
                    if (searchresult.isFriend != "0") { isfriend = true; }

                    string querypaid = "";
                    ClickMoreItemEventArgs profileArgs = new About.ClickMoreItemEventArgs(ClickMoreType.ViewPersonalInfo, searchresult.addr, searchresult.email,
                            searchresult.memId, searchresult.name, searchresult.phone, searchresult.sex,isfriend , false, false,"", searchresult.note, searchresult.sp);

                    // A p value of "1" makes the profile show the member's pname under the company
                    // field.
                    if (searchresult.p == "1")
                    {
                        profileArgs.personinfo.ShowPPID = true;
                        profileArgs.personinfo.showppid = searchresult.pname;

                     }
                     else { querypaid = ""; }
                    // The phone is hidden by default and shown only when s is "1".
                    profileArgs.personinfo.ShowPhone = false;
                    if (searchresult.s == "1")
                    {
                        profileArgs.personinfo.ShowPhone = true;
                    }
                    //从公司组织结构里查询出来的，填1个默认参数标志
                    if (task.fromstructure) { profileArgs.IsTemp = true; }
                    if (!string.IsNullOrEmpty(querypaid))
                    {
                        string colleagueUrl = Func.Search + "/webPP/api/cloud/colleagePhone/FindByMemId";



                        dic.Clear();
                        dic.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                        dic.Add("ppId", querypaid);
                        dic.Add("solnotraId", memid);
                        dic.Add("token", Func.PersonInfo.token);
                        requestBody = JsonConvert.SerializeObject(dic);

                        response =http.HttpPost(colleagueUrl, requestBody);

                        if (string.IsNullOrEmpty(response)|| response.Contains("需要登录"))
                        { strResult = response;goto outresult; }
                        List<Func.PersonInOneCompany> listinfo = Func.InitPersonInOneCompany(response);
                        if (listinfo.Count > 0)
                        {
                            profileArgs.PersonInEnterpriseInfo = listinfo[0];
                            
                            profileArgs.PersonInEnterpriseInfo.companyid = querypaid;
                        }
                    }
                    
                    
                    // The caller reads the built profile from task.e1; the return value is the
                    // lookup response.
                    task.e1 = profileArgs;
                    strResult = response;
                    goto outresult;
                }

                


                }
                catch
                { strResult = ""; }
                // Single exit point that each branch jumps to, so only the matched branch's
                // request sequence runs.
                outresult:
                return strResult;
            }

            
        }

        #endregion
    }
}

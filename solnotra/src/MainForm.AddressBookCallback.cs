/*
 * Downloads the user's company address books through a chain of asynchronous queries, where each
 * answer comes back into CallBackAdressBookUpdateUI and that callback issues the next request. The
 * order is: list of companies, then each company's department tree, then paged members of every
 * department, then paged concerned persons per company, and finally paged external contacts per
 * company. Between phases the results go to the XmlHelper4 store and the in-memory collections are
 * cleared. The shared fields AllMyCompany, companyid, CompanyInfolist, concerdlist and
 * ExternalContactlist carry progress from one callback to the next. An empty answer resends the
 * same request, and an answer containing ErrorInfo sends the form back to login.
 */
using CCWin;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.SuperGrid.Style;
using solnotra.Model;
using solnotra.Tool;
using static solnotra.Func;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        #region 获取公司的基本组织架构
        /// <summary>
        /// Completion callback for every QueryAdressBookHandler.BeginInvoke in this chain, so it
        /// runs once per answered request. It reads the answer, stores it, picks the next query
        /// from the shared state and starts it with itself as the callback again.
        /// </summary>
        private void CallBackAdressBookUpdateUI(IAsyncResult result)
        {
            try
            {
                // Each BeginInvoke here passes the same para object both as the query argument and
                // as the async state, so AsyncState is the para that produced resultdata.
                string resultdata = ((QueryAdressBookHandler)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate).EndInvoke(result);
                QueryCompanyAdressBookPara para = (QueryCompanyAdressBookPara)result.AsyncState;

                // Each branch below handles one QueryType. All of them treat an empty answer and
                // an ErrorInfo answer the same way and differ only in what they store and which
                // query comes next.
                if (para.QueryType == QueryCompanyAdressBookType.GetALLCompany)
                {
                    // An empty answer is not counted: the identical para is sent again, as many
                    // times as answers keep coming back empty.
                    if (string.IsNullOrEmpty(resultdata))
                    {
                        //重新获取
                        new QueryAdressBookHandler(QueryAdressBook.QueryResult).BeginInvoke(para, new AsyncCallback(CallBackAdressBookUpdateUI), para);
                    }
                    else if (resultdata.Contains(MainForm.ErrorInfo))
                    {
                        // Any answer that merely contains the ErrorInfo text ends the whole chain
                        // here, because no further request is started on this path.
                        FormBackToLogin();
                    }
                    else
                    {
                        AllMyCompany = Func.InitPersonInAllCompany(resultdata);
                        if (AllMyCompany != null && AllMyCompany.Count > 0)
                        {
                            // Keyed by ppId, so only the first companyName seen for an id is kept;
                            // for entries A, B, A the dictionary holds A and B.
                            Dictionary<string, string> mycompanyinfo = new Dictionary<string, string>();
                            for (int i = 0; i < AllMyCompany.Count; i++)
                            {
                                if (!mycompanyinfo.ContainsKey(AllMyCompany[i].ppId))
                                {
                                    mycompanyinfo.Add(AllMyCompany[i].ppId, AllMyCompany[i].companyName);
                                }
                            }
                            //为了去除重复的
                            //更新数据库相对应的数据
                            solnotra.Tool.XmlHelper4.UpdateAllMyCompanyListData(Func.PersonCompanyInfoTabelName, Func.database, mycompanyinfo);
                            // Rebuilds AllMyCompany with one entry per distinct ppId, taking the
                            // first matching list entry for each key, so the later steps can
                            // compare AllMyCompany.Count with counts of distinct ids.
                            List<PersonInAllCompany> mycompanyinfo2 = new List<PersonInAllCompany>();
                            foreach (string mycompanyinfokey in mycompanyinfo.Keys)
                            {
                                PersonInAllCompany item = AllMyCompany.Where(item1 => item1.ppId == mycompanyinfokey).FirstOrDefault();
                                mycompanyinfo2.Add(item);
                            }
                            AllMyCompany = mycompanyinfo2;

                            if (AllMyCompany.Count > 0)
                            {
                                // companyid starts this phase holding the first company; the
                                // company's own id is used as both department id and company id,
                                // so the company's top level acts as the root department.
                                companyid.Add(AllMyCompany[0].ppId);
                                // Constructor arguments are query type, department id, company id
                                // and page, matching how para.departmentid and para.companyid are
                                // read below.
                                QueryCompanyAdressBookPara queryCompanyPara = new QueryCompanyAdressBookPara(
                                                                                                    QueryCompanyAdressBookType.GetSubDepartment,
                                                                                                    companyid[0],
                                                                                                    companyid[0],
                                                                                                    1);
                                new QueryAdressBookHandler(QueryAdressBook.QueryResult).BeginInvoke(queryCompanyPara, new AsyncCallback(CallBackAdressBookUpdateUI), queryCompanyPara);
                            }
                        }

                    }
                }
                else if (para.QueryType == QueryCompanyAdressBookType.GetSubDepartment)
                {
                    if (string.IsNullOrEmpty(resultdata))
                    {
                        //重新获取
                        new QueryAdressBookHandler(QueryAdressBook.QueryResult).BeginInvoke(para, new AsyncCallback(CallBackAdressBookUpdateUI), para);
                    }
                    else if (resultdata.Contains(ErrorInfo))
                    {
                        FormBackToLogin();
                    }
                    else
                    {
                        // The answer lists the departments under para.departmentid within
                        // para.companyid.
                        List<CompanyStructureInfo> departments = Func.InitCompanyStructure(resultdata);
                        //保存公司前面的内容
                        if (!CompanyInfolist.ContainsKey(para.companyid))
                        {
                            // CompanyInfolist holds one bucket per company, keyed by department
                            // id; the bucket is created on that company's first answer.
                            CompanyInfolist.Add(para.companyid, new Dictionary<string, SubCompanyStructure>());
                        }

                        for (int i = 0; i < departments.Count; i++)
                        {
                            SubCompanyStructure obj = new SubCompanyStructure(departments[i]);
                            // A department already in the bucket keeps its existing object, so a
                            // repeated id in later answers does not replace members or flags.
                            if (!CompanyInfolist[para.companyid].ContainsKey(departments[i].id))
                            {
                                CompanyInfolist[para.companyid].Add(departments[i].id, obj);
                            }
                            // Departments whose isParentId equals "0" are marked as already
                            // expanded, so no GetSubDepartment query is ever sent for them.
                            if (departments[i].isParentId == "0")
                            {
                                CompanyInfolist[para.companyid][departments[i].id].GetSubdepartment = true;
                            }
                        }
                        // Marks the department just queried as expanded. For the company-level
                        // query the department id is the company id, which is not a bucket key, so
                        // nothing is marked.
                        if (CompanyInfolist.ContainsKey(para.companyid) && CompanyInfolist[para.companyid].ContainsKey(para.departmentid))
                        {
                            CompanyInfolist[para.companyid][para.departmentid].GetSubdepartment = true;
                        }

                        string querycompanyid = para.companyid;
                        string querydepartmentid = "";
                        string querykey = "";
                        // Searches all buckets for the first department not yet expanded. When
                        // nothing matches, FirstOrDefault returns a default pair whose Key is
                        // null, which the IsNullOrEmpty test catches.
                        foreach (string companyinfolistkey in CompanyInfolist.Keys)
                        {
                            querykey = CompanyInfolist[companyinfolistkey].Where(item => item.Value.GetSubdepartment == false).FirstOrDefault().Key;

                            if (!string.IsNullOrEmpty(querykey))
                            {
                                querycompanyid = companyinfolistkey;
                                querydepartmentid = querykey;
                                break;
                            }
                        }

                        QueryCompanyAdressBookPara companyPara = null;

                        // Every department in every loaded company is expanded. The next step
                        // depends on whether every company has a bucket yet.
                        if (string.IsNullOrEmpty(querykey))
                        {
                            querydepartmentid = "";

                            // Only when every company has been loaded does the member phase start;
                            // otherwise the else branch loads the next company's top level.
                            if (CompanyInfolist.Keys.Count == AllMyCompany.Count)
                            {
                                foreach (string companyinfolistkey in CompanyInfolist.Keys)
                                {
                                    // First department in any company whose members are not fully
                                    // fetched; GetMemberFinished equal to 2 marks a finished
                                    // department.
                                    querykey = CompanyInfolist[companyinfolistkey].Where(item => item.Value.GetMemberFinished != 2).FirstOrDefault().Key;

                                    if (!string.IsNullOrEmpty(querykey))
                                    {
                                        querycompanyid = companyinfolistkey;
                                        querydepartmentid = querykey;
                                        break;
                                    }
                                }

                                if (!string.IsNullOrEmpty(querydepartmentid))
                                {
                                    // Member queries always begin at page 1. Paging works by
                                    // re-sending the same para with its page advanced by one.
                                    companyPara = new QueryCompanyAdressBookPara(QueryCompanyAdressBookType.GetDepartmentMember, querydepartmentid, querycompanyid, 1);
                                }
                                else
                                {
                                    //保存
                                    companyid.Clear();
                                    // companyid is reset to the first company because the
                                    // concerned-person phase uses it as its list of companies
                                    // already visited.
                                    companyid.Add(AllMyCompany[0].ppId);
                                    // Every company bucket is written to the member table before
                                    // CompanyInfolist is cleared, so the data exists only in the
                                    // store afterwards.
                                    foreach (string companyinfolistkey in CompanyInfolist.Keys)
                                    {
                                        //保存账号数据库
                                        solnotra.Tool.XmlHelper4.UpdateCompanyAdressBook(Func.CompanyAddressMemberInfoTabelName, Func.database, companyinfolistkey, CompanyInfolist[companyinfolistkey]);
                                    }
                                    //清除数据，保持内存益致
                                    CompanyInfolist.Clear();

                                    // Starts the concerned-person phase at the first company, page
                                    // 1.
                                    companyPara = new QueryCompanyAdressBookPara(QueryCompanyAdressBookType.GetCompanyConcerd, AllMyCompany[0].ppId, AllMyCompany[0].ppId, 1);
                                }
                            }
                            else
                            {
                                // Picks the first company that has no bucket yet and queries its
                                // top level with the company id as the department id, as on the
                                // first call.
                                for (int i = 0; i < AllMyCompany.Count; i++)
                                {
                                    if (!CompanyInfolist.ContainsKey(AllMyCompany[i].ppId))
                                    {
                                        querycompanyid = AllMyCompany[i].ppId;
                                        break;
                                    }
                                }

                                if (!string.IsNullOrEmpty(querycompanyid))
                                {
                                    companyPara = new QueryCompanyAdressBookPara(QueryCompanyAdressBookType.GetSubDepartment, querycompanyid, querycompanyid, 1);
                                }
                            }
                        }
                        else
                        {
                            // Expands the pending department found above; it stays in
                            // querycompanyid, which may be a different company from
                            // para.companyid.
                            companyPara = new QueryCompanyAdressBookPara(QueryCompanyAdressBookType.GetSubDepartment, querydepartmentid, querycompanyid, 1);
                        }
                        if (companyPara != null)
                        {
                            new QueryAdressBookHandler(QueryAdressBook.QueryResult).BeginInvoke(companyPara, new AsyncCallback(CallBackAdressBookUpdateUI), companyPara);
                        }
                    }
                }
                else if (para.QueryType == QueryCompanyAdressBookType.GetDepartmentMember)
                {
                    if (string.IsNullOrEmpty(resultdata))
                    {
                        //重新获取
                        new QueryAdressBookHandler(QueryAdressBook.QueryResult).BeginInvoke(para, new AsyncCallback(CallBackAdressBookUpdateUI), para);
                    }
                    else if (resultdata.Contains(ErrorInfo))
                    {
                        FormBackToLogin();
                    }
                    else
                    {
                        // nextflag "0" means another page of this department is expected; "1"
                        // means the department is finished.
                        string nextflag = "0";
                        string addressDepartid = para.departmentid;

                        List<PersonInDepartment> people = Func.InitDepartmentPersonInfo(resultdata);
                        if (people != null && people.Count > 0)
                        {
                            for (int i = 0; i < people.Count; i++)
                            {
                                PersonInDepartment person = new PersonInDepartment(people[i]);
                                // Members are stored only when the department's bucket exists;
                                // when it does not, the members are dropped but their avatars are
                                // still cached.
                                if (CompanyInfolist.ContainsKey(para.companyid) && CompanyInfolist[para.companyid].ContainsKey(addressDepartid))
                                {
                                    CompanyInfolist[para.companyid][addressDepartid].MemberList.Add(person);
                                }

                                if (!string.IsNullOrEmpty(people[i].image) && people[i].image.Contains("http://"))
                                {
                                    string filepath = people[i].memId + ".jpg";
                                    string filepath1 = Path.Combine(Func.imagetemppath, filepath);

                                    if (!File.Exists(filepath1))
                                    {
                                        Image bitmap = Func.UriConverToImage(people[i].image);
                                        if (bitmap != null)
                                        {
                                            try
                                            {
                                                // Any existing file is removed before Save, and
                                                // every failure in this block is swallowed so that
                                                // one bad image never stops the member loop.
                                                if (File.Exists(filepath1))
                                                {
                                                    File.Delete(filepath1);
                                                }
                                                bitmap.Save(filepath1);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // A short page is the last one. If pageSize were 20, a page of 20 asks for
                        // page 2, while a page of 7 finishes the department.
                        if (people.Count < pageSize)
                        {
                            nextflag = "1";
                            // Indexes the bucket directly, unlike the guarded add above, so a
                            // department missing from CompanyInfolist throws here and the catch
                            // below ends the chain.
                            CompanyInfolist[para.companyid][para.departmentid].GetMemberFinished = 2;
                        }
                        if (nextflag == "0")
                        {
                            //部门成员重新获取
                            para.page++;
                            new QueryAdressBookHandler(QueryAdressBook.QueryResult).BeginInvoke(para, new AsyncCallback(CallBackAdressBookUpdateUI), para);
                        }
                        else
                        {
                            string querycompanyid = para.companyid;
                            string querydepartmentid = "";
                            string querykey = "";

                            // Prefers an unfinished department in the same company before
                            // searching the other companies.
                            querykey = CompanyInfolist[querycompanyid].Where(item => item.Value.GetMemberFinished != 2).FirstOrDefault().Key;

                            QueryCompanyAdressBookPara companyPara = null;

                            if (string.IsNullOrEmpty(querykey))
                            {
                                querydepartmentid = "";
                                // The current company is finished, so every bucket is searched for
                                // a department whose members are not yet complete.
                                foreach (string companyinfolistkey in CompanyInfolist.Keys)
                                {
                                    querykey = CompanyInfolist[companyinfolistkey].Where(item => item.Value.GetMemberFinished != 2).FirstOrDefault().Key;

                                    if (!string.IsNullOrEmpty(querykey))
                                    {
                                        querycompanyid = companyinfolistkey;
                                        querydepartmentid = querykey;
                                        break;
                                    }
                                }

                                if (!string.IsNullOrEmpty(querydepartmentid))
                                {
                                    companyPara = new QueryCompanyAdressBookPara(QueryCompanyAdressBookType.GetDepartmentMember, querydepartmentid, querycompanyid, 1);
                                }
                                else
                                {
                                    //保存
                                    companyid.Clear();
                                    // Same hand-off as in the department branch: reset companyid,
                                    // persist each bucket, clear memory, then start concerned
                                    // persons at the first company.
                                    companyid.Add(AllMyCompany[0].ppId);

                                    foreach (string companyinfolistkey in CompanyInfolist.Keys)
                                    {
                                        //保存账号数据库
                                        solnotra.Tool.XmlHelper4.UpdateCompanyAdressBook(Func.CompanyAddressMemberInfoTabelName, Func.database, companyinfolistkey, CompanyInfolist[companyinfolistkey]);
                                    }
                                    //清除数据，保持内存益致
                                    CompanyInfolist.Clear();

                                    companyPara = new QueryCompanyAdressBookPara(QueryCompanyAdressBookType.GetCompanyConcerd, AllMyCompany[0].ppId, AllMyCompany[0].ppId, 1);
                                }
                            }
                            else
                            {
                                querydepartmentid = querykey;
                                // Next unfinished department of the same company, starting from
                                // page 1.
                                companyPara = new QueryCompanyAdressBookPara(QueryCompanyAdressBookType.GetDepartmentMember, querydepartmentid, querycompanyid, 1);
                            }
                            if (companyPara != null)
                            {
                                new QueryAdressBookHandler(QueryAdressBook.QueryResult).BeginInvoke(companyPara, new AsyncCallback(CallBackAdressBookUpdateUI), companyPara);
                            }
                        }
                    }
                }
                else if (para.QueryType == QueryCompanyAdressBookType.GetCompanyConcerd)
                {
                    if (string.IsNullOrEmpty(resultdata))
                    {
                        //重新获取
                        new QueryAdressBookHandler(QueryAdressBook.QueryResult).BeginInvoke(para, new AsyncCallback(CallBackAdressBookUpdateUI), para);
                    }
                    else if (resultdata.Contains(ErrorInfo))
                    {
                        FormBackToLogin();
                    }
                    else
                    {
                        // Concerned persons of one company build up in concerdlist across its
                        // pages until a short page ends that company.
                        List<PersonInDepartment> people = Func.InitDepartmentPersonInfo(resultdata);
                        for (int i = 0; i < people.Count; i++)
                        {
                            PersonInDepartment person = new PersonInDepartment(people[i]);
                            concerdlist.Add(person);
                        }

                        QueryCompanyAdressBookPara concerdPara = null;

                        // On the last page this company's concerned list is saved under
                        // para.companyid and cleared before moving on.
                        if (people.Count < pageSize)
                        {
                            //更新数据库相应数据
                            solnotra.Tool.XmlHelper4.UpdateCompanyConcerdPersonInfo(Func.GroupAndCompanyMemberInfo, Func.database,
                                                                    para.companyid, concerdlist);
                            //清除尽力
                            concerdlist.Clear();
                            // companyid lists the companies already visited in this phase. With
                            // companies A, B and C and companyid [A], B is appended and queried
                            // next.
                            if (companyid.Count != AllMyCompany.Count)
                            {
                                for (int i = 0; i < AllMyCompany.Count; i++)
                                {
                                    if (!companyid.Contains(AllMyCompany[i].ppId))
                                    {
                                        companyid.Add(AllMyCompany[i].ppId);
                                        concerdPara = new QueryCompanyAdressBookPara(QueryCompanyAdressBookType.GetCompanyConcerd, AllMyCompany[i].ppId, AllMyCompany[i].ppId, 1);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // All companies are visited, so companyid is reset to the first
                                // company and the external-contact phase starts there.
                                if (AllMyCompany.Count > 0)
                                {
                                    companyid.Clear();
                                    companyid.Add(AllMyCompany[0].ppId);

                                    concerdPara = new QueryCompanyAdressBookPara(QueryCompanyAdressBookType.GetCompanyExternalContact, AllMyCompany[0].ppId, AllMyCompany[0].ppId, 1);
                                }
                            }
                        }
                        else
                        {
                            // Unlike the member branch, a new para is built with page + 1 instead
                            // of changing the old one.
                            concerdPara = new QueryCompanyAdressBookPara(QueryCompanyAdressBookType.GetCompanyConcerd, para.companyid, para.companyid, para.page + 1);
                        }
                        if (concerdPara != null)
                        {
                            new QueryAdressBookHandler(QueryAdressBook.QueryResult).BeginInvoke(concerdPara, new AsyncCallback(CallBackAdressBookUpdateUI), concerdPara);
                        }
                    }
                }
                else if (para.QueryType == QueryCompanyAdressBookType.GetCompanyExternalContact)
                {
                    if (string.IsNullOrEmpty(resultdata))
                    {
                        //重新获取
                        new QueryAdressBookHandler(QueryAdressBook.QueryResult).BeginInvoke(para, new AsyncCallback(CallBackAdressBookUpdateUI), para);
                    }
                    else if (resultdata.Contains(ErrorInfo))
                    {
                        FormBackToLogin();
                    }
                    else
                    {
                        // External contacts build up in ExternalContactlist across the pages of
                        // one company, the same way as concerned persons.
                        List<PersonInDepartment> people = Func.InitDepartmentPersonInfo(resultdata);
                        for (int i = 0; i < people.Count; i++)
                        {
                            PersonInDepartment person = new PersonInDepartment(people[i]);
                            ExternalContactlist.Add(person);
                        }

                        // On a short page this company's contacts are saved and cleared before the
                        // next company is chosen.
                        if (people.Count < pageSize)
                        {
                            //更新数据库相应数据
                            solnotra.Tool.XmlHelper4.UpdateCompanyExternalContactPersonInfo(Func.GroupAndCompanyMemberInfo, Func.database,
                                                                    para.companyid, ExternalContactlist);
                            //清除尽力
                            ExternalContactlist.Clear();
                            // When every company is already in companyid, no further request is
                            // started, and the whole chain ends at this point.
                            if (companyid.Count != AllMyCompany.Count)
                            {
                                for (int i = 0; i < AllMyCompany.Count; i++)
                                {
                                    if (!companyid.Contains(AllMyCompany[i].ppId))
                                    {
                                        companyid.Add(AllMyCompany[i].ppId);
                                        // The company just appended is the last element of
                                        // companyid, so it is queried from page 1.
                                        QueryCompanyAdressBookPara concerdPara = new QueryCompanyAdressBookPara(QueryCompanyAdressBookType.GetCompanyExternalContact, companyid[companyid.Count - 1], companyid[companyid.Count - 1], 1);
                                        new QueryAdressBookHandler(QueryAdressBook.QueryResult).BeginInvoke(concerdPara, new AsyncCallback(CallBackAdressBookUpdateUI), concerdPara);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // More pages remain, so para is advanced in place and sent again.
                            QueryAdressBookHandler qh = new QueryAdressBookHandler(QueryAdressBook.QueryResult);
                            para.page++;
                            qh.BeginInvoke(para, new AsyncCallback(CallBackAdressBookUpdateUI), para);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception thrown before a follow-up BeginInvoke leaves the chain with no next
                // request; it is logged only when LogErrorWrite is set.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   MainCallBackUpdateUI:" + ex.Message);
                }
            }
        }
        #endregion
    }
}

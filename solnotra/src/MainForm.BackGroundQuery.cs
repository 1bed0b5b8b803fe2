/*
 * Builds and sends the POST requests for MainForm's post-login loading and its address book. Every
 * request starts from the member id and token in Func.PersonInfo, adds the fields of the chosen
 * query type, and returns the server's reply text unparsed. QueryModule is the one case that
 * chains requests. It asks for the payment state first and fetches the modules and remote material
 * only when that state is "1". It then packs the three replies into one JSON object, so the caller
 * still receives a single string.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace solnotra
{
    // The web requests behind MainForm's background chains; each answer goes back to
    // CallBackGroundUpdateUI or CallBackAdressBookUpdateUI as the reply text.
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// 登录后的数据加载
        /// </summary>
        private static class BackGroundQuery
        {
            /// <summary>
            /// Every request body carries memId converted to int plus the token; Convert.ToInt32
            /// throws if memId is not numeric. Cases that set url all end at the single HttpPost
            /// below.
            /// </summary>
            public static string QueryResult(QueryPara para)
            {
                string url = "";
                Dictionary<object, object> args = new Dictionary<object, object>();
                args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                args.Add("token", Func.PersonInfo.token);
                switch (para.SearchType11)
                {
                    case SearchQueryType.GetMyConcerd:
                        // Same endpoint and fields as GetALLCompany in QueryAdressBook: ppId 0
                        // with solnotraId set to the member's own id.
                        url = Func.Search + "/contacts/general/tCompany/queryListBySqlForAll";
                        args.Add("ppId", 0);
                        args.Add("solnotraId", Convert.ToInt32(Func.PersonInfo.memId));
                        break;
                    case SearchQueryType.GetMyInfo:
                        url = Func.Search + "/memberProxy/zb/api/friend/getMemberByKey";
                        // key is the member id passed as the raw string, unlike memId, which is
                        // converted to int.
                        args.Add("key", Func.PersonInfo.memId);
                        break;
                    case SearchQueryType.GetMyFriend:
                        url = Func.Search + "/memberProxy/zb/api/friend/getMyContacts";
                        break;
                    case SearchQueryType.GetGroup:
                        url = Func.Search + "/memberProxy/zb/api/friend/allGroups";
                        break;
                    case SearchQueryType.GetSpecialConcerd:
                        url = Func.Search + "/memberProxy/zb/api/friend/allSpecialAttent";
                        break;
                    case SearchQueryType.GetCommonlyModule:
                        // Returns early because QueryModule builds its own request bodies; the
                        // memId and token added above are not sent on this path.
                        return QueryModule(para.pubActId);
                    default:
                        // LoginRemotedesktopServer, IPAnalyze and UpdateMyConcerdHeadImage only move
                        // the chain on; their answer is not read.
                        return "";
                }
                // The args dictionary is serialized as a flat JSON object, e.g.
                // {"memId":5,"token":"…"} plus the case's extra keys.
                return http.HttpPost(url, JsonConvert.SerializeObject(args));
            }

            /// <summary>
            /// 企业的付费状态、模块和远程调试素材，合在一个回复里：{isUse, Module, YuanCheng}
            /// </summary>
            private static string QueryModule(string ppId)
            {
                // Each part stays an empty string unless its step is reached; an empty ppId
                // returns {"isUse":"","Module":"","YuanCheng":""} without any request.
                string isUse = "";
                string module = "";
                string yuancheng = "";
                if (!string.IsNullOrEmpty(ppId))
                {
                    // ppId is sent here as the string it arrived as, while the next two requests
                    // convert it to int.
                    string pay = http.HttpPost(Func.Search + "/webPP/api/cloud/module/FindPayLast", JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", ppId }, { "token", Func.PersonInfo.token } }));
                    // A reply containing ErrorInfo is kept whole as isUse instead of being parsed.
                    if (pay.Contains(ErrorInfo))
                    {
                        isUse = pay;
                    }
                    else if (pay.Contains("isUse"))
                    {
                        // Reads params.isUse from the reply, e.g. {"params":{"isUse":1}} gives
                        // "1".
                        isUse = JObject.Parse(pay)["params"]["isUse"].ToString();
                    }
                    else
                    {
                        // -1 marks a reply that has neither the error text nor an isUse field.
                        isUse = "-1";
                    }
                    // Only "1" leads to the module and material requests. Any other value,
                    // including the error text or "-1", leaves Module and YuanCheng empty.
                    if (isUse == "1")
                    {
                        module = http.HttpPost(Func.Search + "/webPP/module/selectModuleList", JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", Convert.ToInt32(ppId) }, { "token", Func.PersonInfo.token }, { "solnotraId", Func.PersonInfo.memId } }));
                        // Asks for the first page of 20 material entries with usages 0 and
                        // accessType 2.
                        yuancheng = http.HttpPost(Func.Search + "/mtc/tMtcMaterial/getPage2", JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", Convert.ToInt32(ppId) }, { "token", Func.PersonInfo.token }, { "usages", 0 }, { "accessType", 2 }, { "page", 1 }, { "pageSize", 20 } }));
                    }
                }
                // All three parts travel as strings, so Module and YuanCheng are raw reply texts
                // nested inside this JSON, not parsed objects.
                return JsonConvert.SerializeObject(new Dictionary<string, string> { { "isUse", isUse }, { "Module", module }, { "YuanCheng", yuancheng } });
            }
        }

        /// <summary>
        /// 通讯录：所在企业、部门、部门成员、关注用户、外部联系人
        /// </summary>
        public static class QueryAdressBook
        {
            /// <summary>
            /// Same base body as BackGroundQuery.QueryResult: memId as int plus token, then fields
            /// chosen by para.QueryType.
            /// </summary>
            public static string QueryResult(QueryCompanyAdressBookPara para)
            {
                string url = "";
                Dictionary<object, object> args = new Dictionary<object, object>();
                args.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                args.Add("token", Func.PersonInfo.token);
                switch (para.QueryType)
                {
                    case QueryCompanyAdressBookType.GetALLCompany:
                        url = Func.Search + "/contacts/general/tCompany/queryListBySqlForAll";
                        args.Add("ppId", 0);
                        args.Add("solnotraId", Convert.ToInt32(Func.PersonInfo.memId));
                        break;
                    case QueryCompanyAdressBookType.GetSubDepartment:
                        url = Func.Search + "/contacts/general/tDept/queryDeptByApp";
                        // companyid and departmentid are strings converted to int; a non-numeric
                        // id throws before any request is sent.
                        args.Add("ppId", Convert.ToInt32(para.companyid));
                        // the company itself stands for the top level, which the server names parentId -1
                        args.Add("parentId", para.departmentid == para.companyid ? -1 : Convert.ToInt32(para.departmentid));
                        args.Add("deptType", 1);
                        break;
                    case QueryCompanyAdressBookType.GetDepartmentMember:
                        url = Func.Search + "/contacts/general/tPubActColleague/queryListBySqlPageNoChildByRight";
                        args.Add("ppId", Convert.ToInt32(para.companyid));
                        args.Add("current", para.page);
                        // The three paged queries share the form's pageSize and take the page
                        // number from para.page as current.
                        args.Add("size", pageSize);
                        args.Add("deptId", Convert.ToInt32(para.departmentid));
                        // isJob is sent as the string "1", while type is an int.
                        args.Add("isJob", "1");
                        args.Add("type", 1);
                        break;
                    case QueryCompanyAdressBookType.GetCompanyConcerd:
                        url = Func.Search + "/contacts/general/tPubActColleague/queryListByApp";
                        args.Add("ppId", Convert.ToInt32(para.companyid));
                        args.Add("current", para.page);
                        args.Add("size", pageSize);
                        // This endpoint also serves external contacts; type 2 asks for followed
                        // users, and type 3 below asks for external contacts.
                        args.Add("type", 2);
                        break;
                    case QueryCompanyAdressBookType.GetCompanyExternalContact:
                        url = Func.Search + "/contacts/general/tPubActColleague/queryListByApp";
                        args.Add("ppId", Convert.ToInt32(para.companyid));
                        args.Add("current", para.page);
                        args.Add("size", pageSize);
                        args.Add("type", 3);
                        break;
                }
                // For a QueryType with no case, url stays empty and HttpPost is still called with
                // it.
                return http.HttpPost(url, JsonConvert.SerializeObject(args));
            }
        }
    }
}

// Stands in for the SOLNOTRA server's HTTP side: the JSON API under Func.Search (http://www.portal.example/apis,
// POST JSON), the robot API under Func.Chat (http://ec.portal.example:10000, GET), the device calls, the
// downloads (version XML, update packages), the outside IP location lookup (/location/ip) and one test-only path.
// Answers are built from the data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp.Server;

namespace SolnotraServer
{
    public static class HttpApi
    {
        public static string DownloadsDir;
        public static bool TestOnlyPaid;

        // The text the client looks for ("需要登录") when a token is not one this server issued.
        static readonly JObject NeedLogin = Store.Reply("-1", "需要登录", null);

        public static void OnRequest(object sender, HttpRequestEventArgs e)
        {
            var req = e.Request;
            var res = e.Response;
            string path = req.Url.AbsolutePath;
            try
            {
                if (path.StartsWith("/download/"))
                {
                    byte[] file = Download(Path.GetFileName(path));
                    if (file == null) { res.StatusCode = 404; res.Close(); return; }
                    res.ContentType = path.EndsWith(".xml") ? "text/xml" : "application/octet-stream";
                    res.ContentLength64 = file.Length;
                    res.OutputStream.Write(file, 0, file.Length);
                    res.Close();
                    Console.WriteLine("[download] {0} ({1} bytes)", path, file.Length);
                    return;
                }
                string text = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
                JObject body = text.TrimStart().StartsWith("{") ? JObject.Parse(text) : new JObject();
                foreach (string key in req.QueryString.AllKeys.Where(k => k != null)) body[key] = req.QueryString[key];
                if (text.Length > 0 && !text.TrimStart().StartsWith("{"))
                {
                    foreach (var pair in text.Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)) body[Uri.UnescapeDataString(pair[0])] = Uri.UnescapeDataString(pair[1]);
                }
                if (path.StartsWith("/apis")) path = path.Substring(5);
                if (path == "/location/ip" && S(body, "ip") == "") body["ip"] = req.RemoteEndPoint.Address.ToString();
                JObject reply;
                lock (Store.Lock)
                {
                    reply = Route(req.HttpMethod, path, body);
                }
                Console.WriteLine("[http] {0} {1} -> {2}", req.HttpMethod, path, reply == null ? "404" : (string)reply["info"] ?? "");
                if (reply == null) { res.StatusCode = 404; res.Close(); return; }
                byte[] data = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                res.ContentType = "application/json; charset=utf-8";
                res.ContentLength64 = data.Length;
                res.OutputStream.Write(data, 0, data.Length);
                res.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("[http] {0} failed: {1}", path, ex.Message);
                res.StatusCode = 500;
                res.Close();
            }
        }

        static string S(JToken t, string key) { return Store.S(t, key); }

        static JObject List(IEnumerable<JToken> items)
        {
            var list = new JArray(items);
            return Store.Ok(new JObject { ["resultList"] = list, ["total"] = list.Count });
        }

        static JObject Page(IEnumerable<JToken> items, JObject body)
        {
            var all = items.ToList();
            int page = Math.Max(1, (int?)body["page"] ?? (int?)body["current"] ?? 1);
            int size = Math.Max(1, (int?)body["pageSize"] ?? (int?)body["size"] ?? 20);
            var list = new JArray(all.Skip((page - 1) * size).Take(size));
            return Store.Ok(new JObject { ["pageInfo"] = new JObject { ["total"] = all.Count, ["pageNum"] = page, ["pageSize"] = size, ["list"] = list }, ["resultList"] = list, ["total"] = all.Count });
        }

        static JObject Route(string method, string path, JObject body)
        {
            if (path == "/test-only/set-paid" && TestOnlyPaid)
            {
                // Test-only (exists only when started with --test-only-paid): lets a test's own call
                // mark a company paid. The client never calls it.
                if (Store.Company(S(body, "ppId")) == null) return Store.Reply("1", "企业不存在", null);
                if (S(body, "paid") == "0") Store.PaidCompanies.Remove(S(body, "ppId"));
                else Store.PaidCompanies.Add(S(body, "ppId"));
                return Store.Ok(new JObject { ["ppId"] = S(body, "ppId"), ["isUse"] = Store.PaidCompanies.Contains(S(body, "ppId")) ? "1" : "0" });
            }
            if (path.StartsWith("/Robot/")) return RobotGet(path, body);
            if (path == "/location/ip")
            {
                // Stands for the outside IP location service (no login): the place of the caller's address, or of the
                // "ip" asked, from the data's ipLocations (the first whose prefix the address starts with).
                JToken at = Store.Arr("ipLocations").FirstOrDefault(l => S(body, "ip").StartsWith(S(l, "prefix")));
                if (at == null) return Store.Reply("1", "未知地址", null);
                return Store.Ok(new JObject { ["ip"] = S(body, "ip"), ["area"] = S(at, "area"), ["lat"] = S(at, "lat"), ["lng"] = S(at, "lng") });
            }

            JObject me = Store.MemberByToken(S(body, "token"));
            if (me == null) return NeedLogin;
            string myId = S(me, "memId");
            JObject company = Store.Company(S(body, "ppId"));

            if (path.StartsWith("/memberProxy/zb/api/friend/myGroupFriends/"))
            {
                JObject g = Store.Group(path.Split('/')[6]);
                if (g == null || Store.GroupMember(g, myId) == null) return Store.Reply("1", "不是群成员", null);
                return List(((JArray)g["members"]).Select(x => GroupMemberCard(g, (JObject)x, myId)));
            }
            switch (path)
            {
                case "/webPP/api/cloud/module/FindPayLast":
                    // Billing check: unpaid unless a test set the company paid.
                    if (company == null) return Store.Reply("1", "企业不存在", null);
                    return Store.Ok(new JObject { ["ppId"] = S(company, "ppId"), ["isUse"] = Store.PaidCompanies.Contains(S(company, "ppId")) ? "1" : "0" });
                case "/webPP/api/getMemRoleList":
                    if (company == null || !((JArray)company["roles"]).Any(r => (string)r == myId)) return Store.Reply("1", "无权限", null);
                    return List(new[] { new JObject { ["memId"] = myId, ["ppId"] = S(company, "ppId"), ["roleName"] = "员工" } });
                case "/webPP/module/selectModuleList":
                    if (company == null || !((JArray)company["roles"]).Any(r => (string)r == myId)) return Store.Reply("1", "无权限", null);
                    return List(((JArray)company["modules"]).Select(m => { var x = (JObject)m.DeepClone(); x["memid"] = myId; x["ppId"] = S(company, "ppId"); return x; }));
                case "/mtc/tMtcMaterial/getPage2":
                case "/mtc/tMtcMaterial/getListByParam2":
                    return Page(Store.Arr("devices").Where(d => S(d, "ppId") == S(body, "ppId")), body);
                case "/iot/tIotVpnServer/getPage":
                    return Page(Store.Arr("vpnServers"), body);
                case "/memberProxy/zb/api/friend/getMemberByKey":
                    {
                        JObject m = Store.Member(S(body, "key"));
                        var reply = Store.Reply(m == null ? "1" : "0", m == null ? "该人员不存在" : "成功", null);
                        reply["error"] = m == null ? "1" : "0";
                        reply["result"] = m == null ? new JArray() : new JArray(MemberCard(m, myId));
                        return reply;
                    }
                case "/memberProxy/zb/api/friend/getMyContacts":
                    return List(Store.Arr("friendships").Where(f => S(f, "memId") == myId).Select(f => MemberCard(Store.Member(S(f, "friId")), myId)));
                case "/memberProxy/zb/api/friend/allSpecialAttent":
                    return List(Store.Arr("friendships").Where(f => S(f, "memId") == myId && S(f, "special") == "1").Select(f => MemberCard(Store.Member(S(f, "friId")), myId)));
                case "/memberProxy/zb/api/friend/allGroups":
                    return List(Store.Arr("groups").Cast<JObject>().Where(g => Store.GroupMember(g, myId) != null).Select(g => GroupCard(g, myId)));
                case "/memberProxy/zb/api/friend/getMemberConfig":
                    {
                        JObject f = Store.Friendship(myId, S(body, "friId"));
                        if (f == null) return Store.Reply("1", "对方不是您的好友", null);
                        return List(new[] { f.DeepClone() });
                    }
                case "/memberProxy/zb/api/friend/getGroupConfig":
                    {
                        JObject g = Store.Group(S(body, "groupId"));
                        JObject gm = g == null ? null : Store.GroupMember(g, myId);
                        if (gm == null) return Store.Reply("1", "不是群成员", null);
                        var set = (JObject)g["settings"].DeepClone();
                        set["notdisturb"] = S(gm, "notDisturb");
                        set["top"] = S(gm, "top");
                        set["type"] = S(g, "type");
                        set["gid"] = S(g, "id");
                        set["gname"] = S(g, "name");
                        return List(new[] { set });
                    }
                case "/memberProxy/zb/api/friend/getGroupNotice":
                    {
                        JObject g = Store.Group(S(body, "groupId"));
                        if (g == null || Store.GroupMember(g, myId) == null) return Store.Reply("1", "不是群成员", null);
                        return List(((JArray)g["notices"]).OrderByDescending(n => S(n, "notice_time")));
                    }
                case "/memberProxy/zb/api/img/GetImg":
                    {
                        string id = S(body, "groupId");
                        JObject g = Store.Group(id);
                        JObject m = Store.Member(id);
                        if (g == null && m == null) return Store.Reply("1", "不存在", null);
                        return Store.Ok(new JObject { ["id"] = id, ["avatar"] = g != null ? S(g, "avatar") : S(m, "avatar") });
                    }
                case "/webPP/api/getAuthCode":
                    if (company == null) return Store.Reply("1", "企业不存在", null);
                    return Store.Ok(new JObject { ["authCode"] = Store.IssueToken(myId), ["ppId"] = S(company, "ppId") });
                case "/webPP/api/pubAct/FindById2":
                    if (company == null) return Store.Reply("1", "企业不存在", null);
                    return List(new[] { CompanyCard(company, myId) });
                case "/webPP/api/pubAct/FindByName":
                    return List(Store.Arr("companies").Where(c => S(body, "name") == "" || S(c, "pubActName").Contains(S(body, "name"))).Select(c => CompanyCard((JObject)c, myId)));
                case "/webPP/api/pubAct/getNearbyPubAct":
                    {
                        double lat = ToDouble(S(body, "lat")), lng = ToDouble(S(body, "lng"));
                        return List(Store.Arr("companies").OrderBy(c => Math.Pow(ToDouble(S(c, "lat")) - lat, 2) + Math.Pow(ToDouble(S(c, "lng")) - lng, 2)).Select(c => CompanyCard((JObject)c, myId)));
                    }
                case "/webPP/api/cloud/pubAct/FindAllCityIndustry":
                case "/api/cloud/pubAct/FindAllCityIndustry":
                    {
                        string key = S(body, "pCode") == "area" ? "province" : "industry";
                        return List(Store.Arr("companies").Select(c => S(c, key)).Distinct().Select(v => Level(v, S(body, "pCode"), "1")));
                    }
                case "/webPP/api/cloud/pubAct/FindSecondCity":
                case "/api/cloud/pubAct/FindSecondCity":
                    return List(Store.Arr("companies").Where(c => S(c, "province") == S(body, "pCode")).Select(c => S(c, "city")).Distinct().Select(v => Level(v, "area", "2")));
                case "/webPP/api/cloud/pubAct/FindSecondLevelIndustry":
                case "/api/cloud/pubAct/FindSecondLevelIndustry":
                    return List(Store.Arr("companies").Where(c => S(c, "industry") == S(body, "pCode")).Select(c => S(c, "industry2")).Distinct().Select(v => Level(v, "industry", "2")));
                case "/webPP/api/cloud/pubAct/FindProdType":
                case "/api/cloud/pubAct/FindProdType":
                    if (S(body, "pCode") == "" || S(body, "pCode") == "product")
                        return List(Store.Arr("companies").Select(c => S(c, "productType")).Distinct().Select(v => Level(v, "product", "1")));
                    return List(Store.Arr("companies").Where(c => S(c, "productType") == S(body, "pCode")).SelectMany(c => c["products"].Select(p => (string)p)).Distinct().Select(v => Level(v, "product", "2")));
                case "/webPP/api/cloud/pubAct/FindPubact":
                case "/api/cloud/pubAct/FindPubact":
                    return Page(Store.Arr("companies").Where(c => Filter(c, body)).Select(c => CompanyCard((JObject)c, myId)), body);
                case "/webPP/api/cloud/provider/QueryProviderTypeByMenIdInterface":
                case "/webPP/api/cloud/provider/QueryChildTypeInterface":
                    {
                        string parent = S(body, "typeName") != "" ? S(body, "typeName") : S(body, "pCode") != "" ? S(body, "pCode") : S(body, "id");
                        if (parent == "")
                            return List(Store.Arr("companies").Select(c => S(c, "productType")).Distinct().Select(v => Level(v, "product", "1")));
                        return List(Store.Arr("companies").Where(c => S(c, "productType") == parent).SelectMany(c => c["products"].Select(p => (string)p)).Distinct().Select(v => Level(v, "product", "2")));
                    }
                case "/webPP/api/cloud/provider/QueryRecommendForYouInterface":
                    // 为您推荐: menu entries {id, name}, the product classes of the other companies (a row opens its class)
                    return List(Store.Arr("companies").Where(c => S(c, "ppId") != S(me, "ppId")).Select(c => S(c, "productType")).Distinct().Select(v => Level(v, "product", "1")));
                case "/webPP/api/cloud/provider/QueryProviderPerTypeInterface":
                case "/webPP/api/cloud/provider/OperatorDataInterface":
                    // the product classes panel names the class group_id
                    body["typeName"] = S(body, "group_id");
                    goto case "/webPP/api/cloud/provider/QueryProviderByTypeNameInterface";
                case "/webPP/api/cloud/provider/QueryProviderByTypeNameInterface":
                    {
                        string type = S(body, "typeName") != "" ? S(body, "typeName") : S(body, "name");
                        return List(Store.Arr("companies").Where(c => type == "" || S(c, "productType") == type || c["products"].Any(p => (string)p == type)).Select(c => CompanyCard((JObject)c, myId)));
                    }
                case "/webPP/api/cloud/colleagePhone/FindByMemId":
                    {
                        JObject m = Store.Member(S(body, "solnotraId"));
                        if (company == null || m == null) return Store.Reply("1", "不存在", null);
                        return List(((JArray)company["colleagues"]).Where(x => S(x, "memId") == S(m, "memId")).Select(x => Colleague(company, (JObject)x, myId)));
                    }
                case "/contacts/general/tPubActColleague/queryListByApp":
                case "/contacts/general/tPubActColleague/queryListBySqlPageNoChildByRight":
                    {
                        if (company == null) return Store.Reply("1", "企业不存在", null);
                        string dept = S(body, "deptId");
                        // queryListByApp takes a department with its sub-departments; queryListBySqlPageNoChildByRight its own members only
                        var depts = new List<string> { dept };
                        for (int i = 0; path.EndsWith("queryListByApp") && i < depts.Count; i++)
                            depts.AddRange(company["departments"].Where(d => S(d, "parentId") == depts[i]).Select(d => S(d, "id")));
                        // queryListByApp's type: 2 the company's followers (关注用户), 3 its external contacts (外部联系人)
                        string people = S(body, "type") == "2" ? "followers" : S(body, "type") == "3" ? "externals" : "colleagues";
                        var list = ((JArray)company[people] ?? new JArray()).Where(x => dept == "" || dept == "0" || depts.Contains(S(x, "deptId"))).Select(x => Colleague(company, (JObject)x, myId));
                        return Page(list, body);
                    }
                case "/contacts/general/tPubActColleague/addPhone":
                    {
                        if (company == null) return Store.Reply("1", "企业不存在", null);
                        string phone = S(body, "phone");
                        var colleague = ((JArray)company["colleagues"]).FirstOrDefault(x => S(x, "phone") == phone);
                        if (colleague == null)
                        {
                            JObject m = Store.Member(phone);
                            colleague = new JObject { ["memId"] = S(m, "memId"), ["name"] = S(body, "name") != "" ? S(body, "name") : S(m, "name"), ["phone"] = phone, ["deptId"] = S(body, "deptId"), ["jobLevel"] = "" };
                            ((JArray)company["colleagues"]).Add(colleague);
                        }
                        return Store.Ok(colleague.DeepClone());
                    }
                case "/contacts/general/tDept/queryDeptByApp":
                    if (company == null) return Store.Reply("1", "企业不存在", null);
                    // the departments under parentId ("-1": the top level); isParentId "0" = no sub-departments
                    return List(((JArray)company["departments"]).Where(d => body["parentId"] == null || S(d, "parentId") == S(body, "parentId")).Select(d =>
                    {
                        var x = (JObject)d.DeepClone();
                        x["ppId"] = S(company, "ppId");
                        x["memberCount"] = ((JArray)company["colleagues"]).Count(c => S(c, "deptId") == S(d, "id")).ToString();
                        x["isParentId"] = company["departments"].Any(c => S(c, "parentId") == S(d, "id")) ? "1" : "0";
                        return x;
                    }));
                case "/contacts/general/tCompany/queryListBySqlForAll":
                    return List(Store.Arr("companies").Where(c => ((JArray)c["colleagues"]).Any(x => S(x, "memId") == myId)).Select(c => { var x = CompanyCard((JObject)c, myId); x["companyName"] = S(c, "pubActName"); return x; }));
                case "/robot/general/tAiRobotMenu/windows/queryRobotMenuListThroughModuleIdBySql":
                    {
                        if (company?["robot"] == null) return Store.Reply("1", "企业不存在", null);
                        string pid = S(body, "pid") == "" ? "0" : S(body, "pid");
                        return List(company["robot"]["menus"].Where(x => S(x, "pid") == pid).Select(x => MenuItem(company, (JObject)x)));
                    }
                case "/robot/general/tAiRobot/queryQuestionByBrain":
                    return Answers(company, S(body, "text"));
                case "/robot/general/tAiQuestion/windows/queryQuestionByTopListBySql":
                    {
                        if (company?["robot"] == null) return Store.Reply("1", "企业不存在", null);
                        int num = (int?)body["num"] ?? 10;
                        return QuestionList(company["robot"]["questions"].OrderByDescending(x => S(x, "top")).ThenByDescending(x => (int?)x["likeNum"] ?? 0).Take(num));
                    }
                case "/robot/general/tAiQuestion/windows/addLikeNum":
                    {
                        var q = company?["robot"]?["questions"]?.FirstOrDefault(x => S(x, "id") == S(body, "id") || S(x, "question") == S(body, "question"));
                        if (q == null) return Store.Reply("1", "问题不存在", null);
                        q["likeNum"] = ((int?)q["likeNum"] ?? 0) + 1;
                        return Store.Ok(new JObject { ["id"] = S(q, "id"), ["likeNum"] = q["likeNum"] });
                    }
            }
            return null;
        }

        // Func.Chat calls (GET, query string); they carry a token only in listQuestionByBrainModel.
        static JObject RobotGet(string path, JObject body)
        {
            if (body["token"] != null && Store.MemberByToken(S(body, "token")) == null) return NeedLogin;
            JObject company = Store.Company(S(body, "ppId") != "" ? S(body, "ppId") : S(body, "userId"));
            if (company == null) company = Store.Arr("companies").Cast<JObject>().FirstOrDefault(c => S(c["robot"], "moduleId") == S(body, "modelId") || S(c["robot"], "moduleId") == S(body, "mId"));
            switch (path)
            {
                case "/Robot/robot/listRobotMenuByModel":
                    {
                        if (company?["robot"] == null) return Store.Reply("1", "企业不存在", null);
                        string pid = S(body, "pid") == "" ? "0" : S(body, "pid");
                        return List(company["robot"]["menus"].Where(x => S(x, "pid") == pid).Select(x => MenuItem(company, (JObject)x)));
                    }
                case "/Robot/question/listQuestionByMenuIds":
                    {
                        var ids = S(body, "questions").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                        var questions = Store.Arr("companies").Where(c => c["robot"] != null).SelectMany(c => c["robot"]["questions"]).Where(q => ids.Contains(S(q, "id")));
                        return QuestionList(questions);
                    }
                case "/Robot/question/listQuestionByTopModel":
                    {
                        if (company?["robot"] == null) return Store.Reply("1", "企业不存在", null);
                        int num = (int?)body["num"] ?? 10;
                        return QuestionList(company["robot"]["questions"].OrderByDescending(x => S(x, "top")).Take(num));
                    }
                case "/Robot/robot/listQuestionByBrainModel":
                    return Answers(company, S(body, "text"));
            }
            return null;
        }

        // Question lists as the client reads them: status "1" and param, the list as JSON text.
        static JObject QuestionList(IEnumerable<JToken> questions)
        {
            var list = new JArray(questions.Select(q => new JObject { ["id"] = S(q, "id"), ["question"] = S(q, "question"), ["answer"] = S(q, "answer"), ["outUrl"] = S(q, "outUrl") }));
            var reply = Store.Ok(new JObject { ["resultList"] = list });
            // the 常用问题 list reads "records", a menu's question "status" and "param"
            reply["records"] = list;
            reply["status"] = list.Count > 0 ? "1" : "0";
            reply["param"] = list.ToString(Formatting.None);
            return reply;
        }

        // An answer as the client reads it: "answers", JSON text of [best answer, related questions...].
        static JObject Answers(JObject company, string text)
        {
            if (company?["robot"] == null) return Store.Reply("1", "企业不存在", null);
            JObject best = Robot.Match(company, text);
            var list = new JArray();
            if (best != null)
            {
                list.Add(new JObject { ["id"] = S(best, "id"), ["question"] = S(best, "question"), ["answer"] = Robot.AnswerText(best), ["outUrl"] = S(best, "outUrl") });
                foreach (var q in company["robot"]["questions"].Where(q => q != best && S(q, "question").Any(ch => text.IndexOf(ch) >= 0)).Take(3))
                    list.Add(new JObject { ["id"] = S(q, "id"), ["question"] = S(q, "question") });
            }
            var reply = Store.Ok(new JObject { ["resultList"] = list });
            reply["answers"] = list.ToString(Formatting.None);
            return reply;
        }

        static JObject MenuItem(JObject company, JObject menu)
        {
            var x = (JObject)menu.DeepClone();
            var ids = S(menu, "questions").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // a menu's question is the text of its first question, whose answer the client asks for
            x["question"] = S(company["robot"]["questions"].FirstOrDefault(q => ids.Length > 0 && S(q, "id") == ids[0]), "question");
            x["moduleId"] = S(company["robot"], "moduleId");
            return x;
        }

        static JObject MemberCard(JObject m, string myId)
        {
            JObject f = Store.Friendship(myId, S(m, "memId"));
            return new JObject
            {
                ["memId"] = S(m, "memId"), ["id"] = S(m, "memId"), ["name"] = S(m, "name"), ["phone"] = S(m, "phone"), ["avatar"] = S(m, "avatar"),
                ["sex"] = S(m, "sex"), ["email"] = S(m, "email"), ["addr"] = S(m, "addr"), ["note"] = S(f, "note"),
                ["isFriend"] = f != null ? "1" : "0", ["special"] = S(f, "special"), ["p"] = S(m, "ppId"), ["s"] = S(f, "showPhone"), ["sp"] = S(f, "special"),
                ["pubActName"] = S(Store.Company(S(m, "ppId")), "pubActName"), ["pname"] = S(Store.Company(S(m, "ppId")), "pubActName"), ["companyid"] = S(m, "ppId")
            };
        }

        static JObject GroupCard(JObject g, string myId)
        {
            JObject gm = Store.GroupMember(g, myId);
            return new JObject
            {
                ["groupId"] = S(g, "id"), ["id"] = S(g, "id"), ["groupName"] = S(g, "name"), ["name"] = S(g, "name"), ["avatar"] = S(g, "avatar"),
                ["memId"] = S(g, "ownerId"), ["note"] = S(gm, "gnote"), ["type"] = S(g, "type"), ["count"] = ((JArray)g["members"]).Count
            };
        }

        static JObject GroupMemberCard(JObject g, JObject gm, string myId)
        {
            JObject m = Store.Member(S(gm, "memId"));
            return new JObject
            {
                ["memId"] = S(m, "memId"), ["name"] = S(m, "name"), ["avatar"] = S(m, "avatar"), ["gnote"] = S(gm, "gnote"),
                ["note"] = S(Store.Friendship(myId, S(m, "memId")), "note"), ["isCreateMem"] = S(g, "ownerId") == S(m, "memId") ? "1" : "0",
                ["isAdmin"] = g["admins"].Any(a => (string)a == S(m, "memId")) ? "1" : "0"
            };
        }

        static JObject CompanyCard(JObject c, string myId)
        {
            return new JObject
            {
                ["pubActId"] = S(c, "ppId"), ["ppId"] = S(c, "ppId"), ["pubActName"] = S(c, "pubActName"), ["intro"] = S(c, "intro"), ["addr"] = S(c, "addr"),
                ["detailedAddr"] = S(c, "detailedAddr"), ["telephone"] = S(c, "telephone"), ["tel"] = S(c, "telephone"), ["website"] = S(c, "website"),
                ["c_tel"] = S(c, "telephone"), ["web"] = S(c, "website"),
                ["verified"] = S(c, "verified"), ["avatar"] = S(c, "logo"), ["logo"] = S(c, "logo"), ["lat"] = S(c, "lat"), ["lng"] = S(c, "lng"),
                ["industry"] = S(c, "industry"), ["province"] = S(c, "province"), ["city"] = S(c, "city"), ["products"] = c["products"].DeepClone(),
                ["isAttent"] = ((JArray)c["colleagues"]).Any(x => S(x, "memId") == myId) ? "1" : "0"
            };
        }

        static JObject Colleague(JObject c, JObject x, string myId)
        {
            // as the person card reads it: deptName the company's name, tdeptName the list of the person's departments
            var dept = c["departments"].FirstOrDefault(d => S(d, "id") == S(x, "deptId"));
            return new JObject
            {
                ["memId"] = S(x, "memId"), ["id"] = S(x, "memId"), ["name"] = S(x, "name"), ["called"] = S(x, "name"), ["phone"] = S(x, "phone"), ["deptId"] = S(x, "deptId"),
                ["deptName"] = S(c, "pubActName"), ["tdeptName"] = dept == null ? new JArray() : new JArray(S(dept, "deptName")), ["jobLevel"] = S(x, "jobLevel"), ["ppId"] = S(c, "ppId"), ["companyid"] = S(c, "ppId"),
                ["pubActName"] = S(c, "pubActName"), ["tel"] = S(c, "telephone"), ["website"] = S(c, "website"), ["verified"] = S(c, "verified"),
                ["detailedAddr"] = S(c, "detailedAddr"), ["image"] = S(Store.Member(S(x, "memId")), "avatar"),
                ["isConcern"] = Store.Friendship(myId, S(x, "memId")) != null ? "1" : "0"
            };
        }

        static JObject Level(string name, string type, string flag)
        {
            return new JObject { ["id"] = name, ["code"] = name, ["name"] = name, ["type"] = type, ["flag"] = flag };
        }

        static bool Filter(JToken c, JObject body)
        {
            foreach (var pair in new[] { new[] { "province", "province" }, new[] { "industry1", "industry" }, new[] { "industry2", "industry2" }, new[] { "prod_type1", "productType" } })
            {
                string v = S(body, pair[0]);
                if (v != "" && !v.Contains("全部") && S(c, pair[1]) != v) return false;
            }
            string city = S(body, "pCode");
            if (S(body, "type") == "area" && city != "" && !city.Contains("全部") && S(c, "city") != city && S(c, "province") != city) return false;
            string prod = S(body, "prod_type2");
            if (prod != "" && !prod.Contains("全部") && !c["products"].Any(p => (string)p == prod)) return false;
            return true;
        }

        static double ToDouble(string s)
        {
            double d;
            return double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        // Files of downloads/; an update package <name>.zip is packed on request from the folder
        // downloads/updatefile, under a top folder <name> as the updater unpacks it.
        static byte[] Download(string name)
        {
            string file = Path.Combine(DownloadsDir, name);
            if (File.Exists(file)) return File.ReadAllBytes(file);
            string source = Path.Combine(DownloadsDir, "updatefile");
            if (!name.EndsWith(".zip") || !name.Contains("update") || !Directory.Exists(source)) return null;
            string top = Path.GetFileNameWithoutExtension(name);
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    foreach (string f in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                    {
                        string rel = f.Substring(source.Length + 1).Replace('\\', '/');
                        var entry = zip.CreateEntry(top + "/" + rel);
                        using (var s = entry.Open())
                        {
                            byte[] data = File.ReadAllBytes(f);
                            s.Write(data, 0, data.Length);
                        }
                    }
                }
                return ms.ToArray();
            }
        }
    }
}

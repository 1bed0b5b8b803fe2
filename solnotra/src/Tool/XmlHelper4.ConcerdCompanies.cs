/*
 * Keeps a SQLite table of followed accounts in step with what the server sends, and reads it back
 * into display objects; rows are keyed by pubActId and hold comma-joined menu columns, remote
 * flags and a last-chat preview. Every method that touches the database wraps its statements in
 * the same XmlHelper.m_Object lock. C# locks are reentrant, so GetMyConcerdCompany can call
 * GetaAllMyConcerdCompany while already holding that lock. Database calls report failure as a
 * returned non-empty string rather than an exception; that string and any caught exception are
 * logged only when Func.LogErrorWrite is set and are never passed back to the caller. Menu data
 * goes one way: UpdateModule or SwitchMyCommapny joins ModuleResult fields with commas, and
 * GetMyConcerdCompany splits them back by position and attaches icons from disk. IsConcerd moves
 * rows between '0', '1' and '2'; SwitchMyCommapny changes it and GetaAllMyConcerdCompany filters
 * on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using solnotra.Properties;

namespace solnotra.Tool
{
    public static partial class XmlHelper4
    {
        #region 通用企业功能

        //获取Sql表里的msgid
        public static void GetLastRecordForCompany(databasetool database, string tabelname,string pubActId,string robotid,ref string delettime)
        {
            // Reads the newest row for one pubActId, optionally narrowed to one RobotID, and
            // copies its MsgId into delettime. On a query error, an exception or no matching row,
            // delettime keeps whatever the caller passed in, so the caller's preset value is the
            // fallback.
            try
        {
            // Shared lock object, so this read cannot interleave with deletes or inserts issued
            // through other methods that take the same lock.
            lock (XmlHelper.m_Object)
            {
                    // SQLite parameters bind only values, so the table name is concatenated while
                    // pubActId is bound. "limit 0,1" skips none and takes one row, so only the row
                    // with the highest msgid comes back.
                    string sql = "select * from " + tabelname + " where pubActId=@pubActId order by msgid desc limit 0,1";
                    System.Data.SQLite.SQLiteParameter[] parameters = new System.Data.SQLite.SQLiteParameter[] { new System.Data.SQLite.SQLiteParameter("@pubActId", pubActId) };
                    // A null or empty robotid keeps the query across all robots. Otherwise the SQL
                    // and the parameter array are replaced together, so the @RobotID placeholder
                    // always has a value.
                    if (!string.IsNullOrEmpty(robotid))
                    {
                        sql = "select * from " + tabelname + " where pubActId=@pubActId and RobotID=@RobotID order by msgid  desc limit 0,1";
                        parameters = new System.Data.SQLite.SQLiteParameter[] { new System.Data.SQLite.SQLiteParameter("@pubActId", pubActId), new System.Data.SQLite.SQLiteParameter("@RobotID", robotid) };
                    }

                    System.Data.DataTable dt = new System.Data.DataTable();
                    // ExecuteQuery signals failure with a non-empty message rather than an
                    // exception; dt is read only when that message is empty.
                    string info = database.ExecuteQuery(sql, parameters,out dt);

                    if (!string.IsNullOrEmpty(info))
                    {
                        // Logging is opt-in through Func.LogErrorWrite; with it off, a failed
                        // query leaves no trace and the method simply returns.
                        if (solnotra.Func.LogErrorWrite)
                    {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetLastRecordForCompany:" + info);;
                        }
                    }
                    else
                    {
                        // Zero rows means nothing is stored for this pubActId (and RobotID), so
                        // delettime is left untouched.
                        if (dt.Rows.Count>0)
                        {
                            delettime = dt.Rows[0]["MsgId"].ToString();
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                // Exceptions are caught and optionally logged, so the caller cannot tell a failure
                // from an empty result.
                if (solnotra.Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetLastRecordForCompany:" + err.Message);
                }
            }
        }

        //修改最近聊天的公众号
       public static void UpdateCommlyCompanyNode(databasetool database, string tabelname, string pubActId, string content, string time)
        {
                // Refreshes the last-chat preview of an existing row and sets FullAmount to '1'.
                // It never inserts, so when no row has this pubActId the UPDATE changes nothing.
                try
                {
                    lock (XmlHelper.m_Object)
                    {

                        // The preview is capped at 30 UTF-16 characters: a 45-character message
                        // keeps characters 0 to 29. A null content throws here and ends in the
                        // catch below, so nothing is written.
                        if (content.Length > 30)
                        {
                            content = content.Substring(0, 30);
                        }

                     // Only three columns change. ChatContent and ChatTime are bound as
                     // parameters, so quotes or commas in the text need no escaping.
                     string sql = "UPDATE " + tabelname + " SET ChatContent = @ChatContent, ChatTime=@ChatTime, FullAmount='1' WHERE pubActId =@pubActId";
                     System.Data.SQLite.SQLiteParameter[] parameters = new System.Data.SQLite.SQLiteParameter[]
                     {
                         new System.Data.SQLite.SQLiteParameter("@ChatContent", content),
                         new System.Data.SQLite.SQLiteParameter("@ChatTime", time),
                         new System.Data.SQLite.SQLiteParameter("@pubActId", pubActId)
                     };
                     System.Data.DataTable dt = new System.Data.DataTable();
                     // ExecuteQuery runs the UPDATE; the returned table is not read, only the
                     // error string.
                     string info = database.ExecuteQuery(sql, parameters,out dt);
    
                    if (!string.IsNullOrEmpty(info))
                      {
                          if (solnotra.Func.LogErrorWrite)
                          {
                              Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNewCommlyNode:");
                          }
                      }
                    }
                }
                catch (System.Exception err)
                {
                    if (solnotra.Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNewCommlyNode:" + err.Message);
                    }
                }
          }

        //插入新的最近聊天的用户
        public static void InsertNewConcerd(databasetool database, string tabelname, string pubActId, string pubActName, string content, string time)
        {
            // Replaces any existing row for pubActId with a fresh one: IsConcerd '2', ModuleCout
            // '-1', empty menu lists, EnableRemote '0,0', FullAmount '1' and an empty
            // FirstShortCode.
            try
            {
                lock (XmlHelper.m_Object)
                {

                  
                    // The delete runs first so the insert below does not add a second row for the
                    // same pubActId.
                    string sql = "delete from " + tabelname + " where pubActId=@pubActId";
                    string info = database.ExecuteNonQuery(sql, new System.Data.SQLite.SQLiteParameter[] { new System.Data.SQLite.SQLiteParameter("@pubActId", pubActId) });
                    // A failed delete is only logged; the insert below still runs.
                    if (!string.IsNullOrEmpty(info))
                     {
                         if (solnotra.Func.LogErrorWrite)
                         {
                             Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   InsertNewConcerd:" + info);
                         }
                     }



                    // ConstructModulePara overwrites both sql and parameters through ref, so the
                    // delete text is replaced here. Its argument order is id, name, ModuleCout,
                    // the four menu lists, EnableRemote, FullAmount, IsConcerd, FirstShortCode.
                    System.Data.SQLite.SQLiteParameter[] parameters = null;
                    ConstructModulePara(tabelname,ref sql, ref parameters, pubActId, pubActName, "-1", "", "","", "", "0,0", "1", "2", "");

                    // The insert's column list leaves out ChatContent and ChatTime, so the new row
                    // gets the table's defaults for them.
                    info = database.ExecuteNonQuery(sql,parameters);
                     if (!string.IsNullOrEmpty(info))
                     {
                         if (solnotra.Func.LogErrorWrite)
                         {
                             Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   InsertNewConcerd:" + info);
                         }
                     }
                }



            }
            catch (System.Exception err)
            {
                if (solnotra.Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   InsertNewConcerd:" + err.Message);
                }
            }
        }

        //修改数据库中公众号模块的数据,服务器发来企业号菜单列表
        public static void UpdateModule(string tabelname,databasetool database, string pubActId,List<Func.ModuleResult> Module,bool enableyuancheng,string isuse,string FirstShortCode)
        {
            // Stores one account's menu list from the server. When no row exists, it inserts one
            // with IsConcerd '0' and an empty pubActName. Otherwise it rewrites only the menu
            // columns, EnableRemote, FirstShortCode and FullAmount, leaving IsConcerd, pubActName
            // and the chat fields as they are.
            try
            {
                lock (XmlHelper.m_Object)
                {
         
                    #region 判断是否已存在
                    // A null list means no menu data arrived, and the table is left untouched. An
                    // empty list is different: it stores ModuleCout '0'.
                    if (Module == null)
                    {
                        return;
                    }
                    // Taking the same lock again does not block, because C# locks are reentrant
                    // for the thread that already holds them.
                    lock (XmlHelper.m_Object)
                    { 
                        string sql = "";
                       
                        // EnableRemote holds a single '1' or '0' here, while SwitchMyCommapny
                        // writes '1,' plus a short code or '0,0'. GetMyConcerdCompany compares
                        // only the part before the first comma, so both shapes read the same.
                        string EnableYuanCheng="1";
                        if (!enableyuancheng)
                        {
                            EnableYuanCheng = "0";
                        }
                        // This read only decides between insert and update; on error the method
                        // returns before writing anything.
                        sql = "select *from " + tabelname + " WHERE pubActId =@pubActId";
                        DataTable dt = new System.Data.DataTable();
                        string info = database.ExecuteQuery(sql, new System.Data.SQLite.SQLiteParameter[] { new System.Data.SQLite.SQLiteParameter("@pubActId", pubActId) },out dt);
                        if (!string.IsNullOrEmpty(info))
                        {
                            if (solnotra.Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateModule:");
                            }
                            return;
                        }


                        // Four parallel comma-joined lists, one entry per module in the order the
                        // list arrives (not sorted by order_id here). For modules (A,10,u1,1) and
                        // (B,11,u2,3) the columns become 'A,B', '10,11', 'u1,u2' and '1,3'. A
                        // comma inside any value shifts positions when GetMyConcerdCompany splits
                        // them back.
                        string ModuleName = "";
                        string ModuleCode = "";
                        string ModuleUrl = "";
                        string Classfiy = "";

                        if (Module != null && Module.Count > 0)
                        {
                            for (int i = 0; i < Module.Count; i++)
                            {
                                // The first module starts each list without a leading comma; each
                                // later module is appended after one.
                                if (string.IsNullOrEmpty(ModuleName))
                                {
                                    ModuleName = Module[i].text;
                                    ModuleCode = Module[i].id;
                                    ModuleUrl = Module[i].url;
                                    Classfiy = Module[i].classfiy.ToString();
                                }
                                else
                                {
                                    ModuleName = ModuleName + "," + Module[i].text;

                                    ModuleCode = ModuleCode + "," + Module[i].id;
                                    ModuleUrl = ModuleUrl + "," + Module[i].url;
                                    Classfiy = Classfiy + "," + Module[i].classfiy;
                                }
                            }
                        }
                        System.Data.SQLite.SQLiteParameter[] parameters = null;
                        // No stored row, so the row is inserted. ModuleCout is '0' for an empty
                        // list and '2' when menus are present, IsConcerd starts at '0', and isuse
                        // goes into FullAmount.
                        if (dt.Rows.Count==0)
                        {
                            parameters = new System.Data.SQLite.SQLiteParameter[12];
                            if (Module.Count == 0)
                            {
                                ConstructModulePara(tabelname,ref sql, ref parameters, pubActId, "", "0", "", "", "", "", EnableYuanCheng, isuse, "0", FirstShortCode);
                            }
                            else
                          {
                              ConstructModulePara(tabelname,ref sql, ref parameters, pubActId, "", "2", ModuleName, ModuleCode, ModuleUrl, Classfiy, EnableYuanCheng, isuse, "0", FirstShortCode);
                            }
                        }
                        else
                        {
                            // Existing row with an empty list: all four menu columns are cleared
                            // to '', so menus stored by an earlier call do not survive.
                            if (Module.Count == 0)
                            {
                                sql = "UPDATE " + tabelname + " SET ModuleCout = '0', ModuleName='',ModuleCode='',ModuleUrl='',Classfiy='',EnableRemote=@EnableRemote,FirstShortCode=@FirstShortCode,FullAmount=@FullAmount WHERE pubActId =@pubActId";
                                parameters = new System.Data.SQLite.SQLiteParameter[]
                                {
                                    new System.Data.SQLite.SQLiteParameter("@EnableRemote", EnableYuanCheng),
                                    new System.Data.SQLite.SQLiteParameter("@FirstShortCode", FirstShortCode),
                                    new System.Data.SQLite.SQLiteParameter("@FullAmount", isuse),
                                    new System.Data.SQLite.SQLiteParameter("@pubActId", pubActId)
                                };
                            }
                            else
                            {
                                // Existing row with menus: ModuleCout becomes '2' and the joined
                                // lists are written as bound parameters.
                                sql = "UPDATE " + tabelname + " SET ModuleCout = '2', ModuleName=@ModuleName,ModuleCode=@ModuleCode,ModuleUrl=@ModuleUrl,Classfiy=@Classfiy,EnableRemote =@EnableRemote,FirstShortCode=@FirstShortCode,FullAmount=@FullAmount WHERE pubActId =@pubActId";
                                parameters = new System.Data.SQLite.SQLiteParameter[]
                                {
                                    new System.Data.SQLite.SQLiteParameter("@ModuleName", ModuleName),
                                    new System.Data.SQLite.SQLiteParameter("@ModuleCode", ModuleCode),
                                    new System.Data.SQLite.SQLiteParameter("@ModuleUrl", ModuleUrl),
                                    new System.Data.SQLite.SQLiteParameter("@Classfiy", Classfiy),
                                    new System.Data.SQLite.SQLiteParameter("@EnableRemote", EnableYuanCheng),
                                    new System.Data.SQLite.SQLiteParameter("@FirstShortCode", FirstShortCode),
                                    new System.Data.SQLite.SQLiteParameter("@FullAmount", isuse),
                                    new System.Data.SQLite.SQLiteParameter("@pubActId", pubActId)
                                };
                            }
                        }


                        DataTable ASJDT = new DataTable();
                        // Runs whichever insert or update was chosen above; only the returned
                        // error string is checked.
                        info=database.ExecuteQuery(sql,parameters, out ASJDT);
                      
                        if (!string.IsNullOrEmpty(info))
                        {
                            if (solnotra.Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateModule:" + info);
                            }
                        }
                   }
                    #endregion
                }
            }
            catch (System.Exception err)
            {
                if (solnotra.Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateModule:" + err.Message);
                }
            }
        }

        //修改是否获取全部菜单状态
        public static void UpdateCompanyAmount(string tabelname,databasetool database, string pubActId, string isuse)
        {
            // Changes only FullAmount for one pubActId, setting it to isuse. If no row matches,
            // the update changes nothing.
            try
            {
                lock (XmlHelper.m_Object)
                {

                   
                    string sql = "UPDATE " + tabelname + " SET  FullAmount=@FullAmount WHERE pubActId =@pubActId";
                    System.Data.SQLite.SQLiteParameter[] parameters = new System.Data.SQLite.SQLiteParameter[]
                    {
                        new System.Data.SQLite.SQLiteParameter("@FullAmount", isuse),
                        new System.Data.SQLite.SQLiteParameter("@pubActId", pubActId)
                    };


                    DataTable ASJDT = new DataTable();
                   string info= database.ExecuteQuery(sql,parameters, out ASJDT);
                   if (!string.IsNullOrEmpty(info))
                    {
                        if (solnotra.Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyAmount:");
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                if (solnotra.Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyAmount:" + err.Message);
                }
            }
        }

        //删除最近和该公众号聊天的记录
        public static void DeleteCommonlyCompanyHistory(string tabelname, databasetool database, string pubActId)
        {
            // Clears the chat preview for one account but keeps the row and its menu data, unlike
            // InsertNewConcerd, which deletes and recreates the row.
            try
            {
                lock (XmlHelper.m_Object)
                {

                   
                        string sql = "UPDATE " + tabelname + " SET ChatContent = '',ChatTime='' WHERE pubActId =@pubActId";


                        DataTable ASJDT = new DataTable();
                      string info =database.ExecuteQuery(sql,new System.Data.SQLite.SQLiteParameter[] { new System.Data.SQLite.SQLiteParameter("@pubActId", pubActId) }, out ASJDT);
                      if (!string.IsNullOrEmpty(info))
                       {
                           if (solnotra.Func.LogErrorWrite)
                           {
                               Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteCommonlyCompanyHistory:");
                           }
                       }

                }
            }
            catch (System.Exception err)
            {
                if (solnotra.Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteCommonlyCompanyHistory:" + err.Message);
                }
            }
        }



        //清除退出聊天的机器人或设备
        public static void ClearRobotDevice(string tabelname, databasetool database)
        {
            // Blanks the chat preview on every row that has one, in a single statement with no
            // parameters.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    
                  
                    // NULL fails the "is not NULL" test, and ltrim turns text made only of leading
                    // spaces into ''. Rows whose ChatTime is NULL, '' or only spaces are therefore
                    // skipped; ltrim strips spaces only, not tabs.
                    string sql = "update " + tabelname + " set ChatTime='',ChatContent='' where ChatTime is not NULL and ltrim(ChatTime) != ''";
                    string info = database.ExecuteNonQuery(sql, null);
                    if (!string.IsNullOrEmpty(info))
                 {
                     if (solnotra.Func.LogErrorWrite)
                     {
                         Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClearRobotDevice:" + info);
                     }
                 }
                }
            }
            catch (System.Exception err)
            {
                if (solnotra.Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClearRobotDevice:" + err.Message);
                }
            }
        }

        //判断最近聊天列表删除相应的公众号,每次进入我的公众号进入聊天时候调用
        public static void SwitchMyCommapny(string tabelname, databasetool database, string name,string pubActId, List<Func.ModuleResult> Module,bool yuancheng,string FirstShortCode)
        {
            // Makes pubActId the current account. Every row at IsConcerd '0' is deleted, every row
            // at '1' drops to '2', and then the target row is set to '1' with FullAmount '1' and
            // fresh menu data. After a run with no errors, at most one row holds '1'.
            try
         {
             lock (XmlHelper.m_Object)
             {


               // EnableRemote packs a flag and a short code. With yuancheng true and
               // FirstShortCode 'k9' it is '1,k9'; with yuancheng false it is '0,0' and the code
               // is ignored. GetMyConcerdCompany reads only the part before the comma.
               string EnableYuanCheng = "0,0";
                 if (yuancheng)
                 {
                     EnableYuanCheng = "1," + FirstShortCode;
                 }
                 

                     // Fetches every row in state '0' or '1'. Rows at '2' or any other value are
                     // not touched by the loop below.
                     string sql = "Select * from " + tabelname + " where IsConcerd='0' or IsConcerd='1' ";
                    
                     DataTable dt = new System.Data.DataTable();
                     string info = database.ExecuteQuery(sql, null, out dt);
                     if (!string.IsNullOrEmpty(info))
                    {
                        if (solnotra.Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SwitchMyCommapny:" + info);
                        }
                        // A failed read aborts before any delete or update, so the table stays as
                        // it was.
                        return;
                    }

                     if (dt.Rows.Count>0)
                    {

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string Concerd = dt.Rows[i]["IsConcerd"].ToString();
                            string id = dt.Rows[i]["pubActId"].ToString();
                            // Rows at '0' are deleted one statement per id. A failed statement is
                            // logged and the loop moves on to the next row.
                            if (Concerd=="0")
                          {
                              sql = "Delete from " + tabelname + " where pubActId=@pubActId";
                              info = database.ExecuteNonQuery(sql, new System.Data.SQLite.SQLiteParameter[] { new System.Data.SQLite.SQLiteParameter("@pubActId", id) });
                              if (!string.IsNullOrEmpty(info))
                            {
                                if (solnotra.Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SwitchMyCommapny:" + info);
                                }
                            }
                          }
                          else if (Concerd=="1")
                          {
                              // Rows at '1' are demoted to '2' rather than deleted, so they still
                              // pass the '1' or '2' filter used when listing followed accounts.
                              sql = "UPDATE " + tabelname + " SET IsConcerd='2' where pubActId=@pubActId";
                              info = database.ExecuteNonQuery(sql, new System.Data.SQLite.SQLiteParameter[] { new System.Data.SQLite.SQLiteParameter("@pubActId", id) });
                              if (!string.IsNullOrEmpty(info))
                                {
                                    if (solnotra.Func.LogErrorWrite)
                                    {
                                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SwitchMyCommapny:" + info);
                                    }
                                }

                          }


                        }


                    }
                    sql = "";
                    System.Data.SQLite.SQLiteParameter[] parameters = null;
                    // Null and empty Module both store ModuleCout '0' and clear the menu columns.
                    // They differ only in ModuleCode: '-1' for null and '0' for an empty list.
                    if (Module == null)
                    {
                        sql = "UPDATE " + tabelname + " SET ModuleCout = '0', IsConcerd='1',ModuleName='',ModuleCode='-1',ModuleUrl='',Classfiy='',EnableRemote=@EnableRemote,FullAmount='1' WHERE pubActId =@pubActId";
                        parameters = new System.Data.SQLite.SQLiteParameter[]
                        {
                            new System.Data.SQLite.SQLiteParameter("@EnableRemote", EnableYuanCheng),
                            new System.Data.SQLite.SQLiteParameter("@pubActId", pubActId)
                        };


                    }
                    else if (Module != null && Module.Count == 0)
                    {
                        sql = "UPDATE " + tabelname + " SET ModuleCout = '0', IsConcerd='1',ModuleName='',ModuleCode='0',ModuleUrl='',Classfiy='',EnableRemote=@EnableRemote,FullAmount='1' WHERE pubActId =@pubActId";
                        parameters = new System.Data.SQLite.SQLiteParameter[]
                        {
                            new System.Data.SQLite.SQLiteParameter("@EnableRemote", EnableYuanCheng),
                            new System.Data.SQLite.SQLiteParameter("@pubActId", pubActId)
                        };
                    }
                    // OrderBy is a stable sort, so modules with equal order_id keep the order the
                    // server sent. The list is sorted here, while UpdateModule stores its input
                    // order as received.
                    if (Module != null && Module.Count > 0)
                    {
                       Module = Module.OrderBy(item => item.order_id).ToList();

                        string ModuleName="";
                        string ModuleCode="";
                        string ModuleUrl="";
                        string Classfiy="";
                        // Same comma joining as UpdateModule. For sorted modules (A,10) and
                        // (B,11), ModuleName becomes 'A,B' and ModuleCode '10,11'.
                        for (int i = 0; i < Module.Count; i++)
                        {
                            if (string.IsNullOrEmpty(ModuleName))
                            {
                                ModuleName = Module[i].text;
                                ModuleCode = Module[i].id;
                                ModuleUrl = Module[i].url;
                                Classfiy = Module[i].classfiy.ToString();
                            }
                            else
                            {
                                ModuleName = ModuleName + "," + Module[i].text;

                                ModuleCode = ModuleCode + "," + Module[i].id;
                                ModuleUrl = ModuleUrl + "," + Module[i].url;
                                Classfiy = Classfiy + "," + Module[i].classfiy;
                            }
                        }
                        // Unlike UpdateModule, this statement also sets IsConcerd '1' and
                        // FullAmount '1' and leaves the FirstShortCode column alone; the short
                        // code travels inside EnableRemote instead.
                        sql = "UPDATE " + tabelname + " SET ModuleCout = '2',IsConcerd='1', ModuleName=@ModuleName,ModuleCode=@ModuleCode,ModuleUrl=@ModuleUrl,Classfiy=@Classfiy,EnableRemote =@EnableRemote,FullAmount='1' WHERE pubActId =@pubActId";
                        parameters = new System.Data.SQLite.SQLiteParameter[]
                        {
                            new System.Data.SQLite.SQLiteParameter("@ModuleName", ModuleName),
                            new System.Data.SQLite.SQLiteParameter("@ModuleCode", ModuleCode),
                            new System.Data.SQLite.SQLiteParameter("@ModuleUrl", ModuleUrl),
                            new System.Data.SQLite.SQLiteParameter("@Classfiy", Classfiy),
                            new System.Data.SQLite.SQLiteParameter("@EnableRemote", EnableYuanCheng),
                            new System.Data.SQLite.SQLiteParameter("@pubActId", pubActId)
                        };

                    }
                    if (!string.IsNullOrEmpty(sql))
                    {
                        // If no row is stored for pubActId, this UPDATE matches nothing and
                        // changes nothing.
                        info = database.ExecuteNonQuery(sql, parameters);
                        if (!string.IsNullOrEmpty(info))
                        {
                            if (solnotra.Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SwitchMyCommapny:" + info);
                            }
                        }
                   }
                   

               }
            }
            catch (System.Exception err)
            {
                if (solnotra.Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SwitchMyCommapny:" + err.Message);
                }
            }
   
        }

        /// <summary>
        /// Picks the one-character index letter for a name. A null or empty name gives '#'. If the
        /// first character is an ASCII letter, it is upper-cased and returned, so 'abc' gives 'A'.
        /// Otherwise the result is the first character of the string from PinYin.MkPinyinString, or
        /// '#' when that string is empty; three two-character name prefixes then override it.
        /// </summary>
        public static void GetFirstPinYin(string pubActName,ref string FirstLetter)
        {
            PinYin pinyin = new PinYin();
            string firstpin = pinyin.MkPinyinString(pubActName);
            // FirstLetter is reset so no caller value leaks through; every path below assigns it.
            FirstLetter = null;
            if (string.IsNullOrEmpty(pubActName) || pubActName.Length < 1)
            {
                FirstLetter = "#";
                return;
            }

            // The regex tests only the first character and only ASCII letters. A name starting
            // with 'é' or a digit falls through to the pinyin path.
            int ismuchsign = System.Text.RegularExpressions.Regex.Matches(pubActName.Substring(0,1), @"[a-zA-Z]").Count;
            if (ismuchsign > 0)
            {
                FirstLetter = Convert.ToString(Char.ToUpper(pubActName.ToCharArray()[0]));
                return;
            }

            if (!string.IsNullOrEmpty(firstpin))
            {
                // The first character of the pinyin string is taken as it is, with no
                // upper-casing.
                FirstLetter = firstpin.Substring(0, 1);
            }
            else
            {
                FirstLetter = "#";
            }
            #region MyRegion

            // Each override applies only when the pinyin contains the given letter pair and the
            // name starts with the matching two characters. The else-if chain tests only the first
            // pair found, so a pinyin holding both 'CQ' and 'XY' is checked only against the first
            // prefix.
            if (firstpin.Contains("CQ"))
            {
                // Substring(0, 2) requires a name of at least two characters.
                if (pubActName.Substring(0, 2) == "重庆")
                {
                    FirstLetter = "C";
                    return;
                }
            }
            else if (firstpin.Contains("XY"))
            {
                if (pubActName.Substring(0, 2) == "行业")
                {
                    FirstLetter = "H";
                    return;
                }
            }
            else if (firstpin.Contains("LS"))
            {
                if (pubActName.Substring(0, 2) == "乐山")
                {
                    FirstLetter = "L";
                    return;
                }
            }  
	        #endregion
        }

        //获取用户头像
        private static System.Drawing.Image GetUserImage(string memid, System.Drawing.Image defaultiamge)
        {

            // Looks for memid plus '.jpg' in Func.imagetemppath first, then in Func.imgpath, so a
            // copy in the temp folder wins. A missing file or a failed load returns defaultiamge.
            System.Drawing.Image img = null;
            string imagename = memid + ".jpg";
            bool haveimage = false;
            string tempImagePath = Path.Combine(Func.imagetemppath, imagename);
            string mainImagePath = Path.Combine(Func.imgpath, imagename);
            string getimag = "";
            if (File.Exists(tempImagePath))
            {
                haveimage = true;
                getimag = tempImagePath;
            }
            else if (File.Exists(mainImagePath))
            {
                haveimage = true;
                getimag = mainImagePath;
            }

            if (haveimage)
            {
                try
                {

                    // A file that exists but cannot be opened or decoded as an image throws here,
                    // and the default image is returned.
                    FileStream stream = File.Open(getimag, FileMode.Open);
                    img = Image.FromStream(stream);
                    stream.Close();

                }
                catch
                {
                    img = defaultiamge;
                }
            }
            else
            {
                img = defaultiamge;
            }
            return img;
        }

        //构造添加公众号菜单添加sql命令
        private static void ConstructModulePara(string tabelname, ref string sql, ref System.Data.SQLite.SQLiteParameter[] parameters, string pubActId1, string pubActName1, string ModuleCout1, string ModuleName1, string ModuleCode1, string ModuleUrl1, string Classfiy1, string EnableRemote1, string FullAmount1, string IsConcerd1, string FirstShortCode1)
        {

            // Builds an 11-column INSERT whose parameter names carry a '1' suffix; array index i
            // matches the i-th column. FirstShortCode sits before FullAmount in the array,
            // although it comes last in the argument list. ChatContent and ChatTime are not
            // listed, so inserted rows take the table's defaults for them.
            parameters = new System.Data.SQLite.SQLiteParameter[11];
            sql = "Insert Into " + tabelname + "(pubActId,pubActName,ModuleCout, ModuleName,ModuleCode,ModuleUrl,Classfiy,EnableRemote,FirstShortCode,FullAmount,IsConcerd)VALUES(@pubActId1,@pubActName1,@ModuleCout1,@ModuleName1,@ModuleCode1,@ModuleUrl1,@Classfiy1,@EnableRemote1,@FirstShortCode1,@FullAmount1,@IsConcerd1)";



            parameters[0] = new System.Data.SQLite.SQLiteParameter("@pubActId1", pubActId1);
            parameters[1] = new System.Data.SQLite.SQLiteParameter("@pubActName1", pubActName1);
            parameters[2] = new System.Data.SQLite.SQLiteParameter("@ModuleCout1", ModuleCout1);
            parameters[3] = new System.Data.SQLite.SQLiteParameter("@ModuleName1", ModuleName1);
            parameters[4] = new System.Data.SQLite.SQLiteParameter("@ModuleCode1", ModuleCode1);
            parameters[5] = new System.Data.SQLite.SQLiteParameter("@ModuleUrl1", ModuleUrl1);
            parameters[6] = new System.Data.SQLite.SQLiteParameter("@Classfiy1", Classfiy1);
            parameters[7] = new System.Data.SQLite.SQLiteParameter("@EnableRemote1", EnableRemote1);
            parameters[8] = new System.Data.SQLite.SQLiteParameter("@FirstShortCode1", FirstShortCode1);
            parameters[9] = new System.Data.SQLite.SQLiteParameter("@FullAmount1", FullAmount1);
            parameters[10] = new System.Data.SQLite.SQLiteParameter("@IsConcerd1", IsConcerd1);
        }

        //构造最近聊天的公众号sql命令

        private static void ConstructConcerdCompanyPara(string tabelname,ref string sql, ref DataSet DT, ref System.Data.SQLite.SQLiteParameter[] parameters, List<XmlHelper.Commonly> listitem)
        {
            // Builds a one-table DataSet with one row per list item, using empty menu fields,
            // FullAmount '1' and IsConcerd '1'. Alongside it comes an INSERT whose 12 parameters
            // all hold empty values, so executing it unchanged would insert empty strings; each
            // row's values must be copied into the parameters first. Table column i and parameter
            // i share a name apart from the '1' suffix.
            DT = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("pubActId");
            table.Columns.Add("pubActName");
            table.Columns.Add("ModuleCout");
            table.Columns.Add("ModuleName");
            table.Columns.Add("ModuleCode");
            table.Columns.Add("ModuleUrl");
            table.Columns.Add("Classfiy");
            table.Columns.Add("EnableRemote");

            table.Columns.Add("FullAmount");
            table.Columns.Add("ChatContent");
            table.Columns.Add("ChatTime");
            table.Columns.Add("IsConcerd");
            // listitem must not be null; an empty list produces a table with columns but no rows.
            for (int i = 0; i < listitem.Count; i++)
            {
                DataRow row = table.NewRow();
                row["pubActId"] = listitem[i].pubActId;
                row["pubActName"] = listitem[i].name;
                row["ModuleCout"] = "";
                row["ModuleName"] = "";
                row["ModuleCode"] = "";
                row["ModuleUrl"] = "";
                row["Classfiy"] = "";
                row["EnableRemote"] = "";
                row["FullAmount"] = "1";
                row["ChatContent"] = listitem[i].chatcontent;
                row["ChatTime"] = listitem[i].chattime;
                row["IsConcerd"] = "1";
                table.Rows.Add(row);
            }
            DT.Tables.Add(table);
       
            parameters = new System.Data.SQLite.SQLiteParameter[12];
            sql = "Insert Into "+tabelname + "(pubActId,pubActName,ModuleCout, ModuleName,ModuleCode,ModuleUrl,Classfiy,EnableRemote,FullAmount,ChatContent,ChatTime,IsConcerd)VALUES(@pubActId1,@pubActName1,@ModuleCout1,@ModuleName1,@ModuleCode1,@ModuleUrl1,@Classfiy1,@EnableRemote1,@FullAmount1,@ChatContent1,@ChatTime1,@IsConcerd1)";
            parameters[0] = new System.Data.SQLite.SQLiteParameter("@pubActId1", "");
            parameters[1] = new System.Data.SQLite.SQLiteParameter("@pubActName1", "");
            parameters[2] = new System.Data.SQLite.SQLiteParameter("@ModuleCout1", "");
            parameters[3] = new System.Data.SQLite.SQLiteParameter("@ModuleName1", "");
            parameters[4] = new System.Data.SQLite.SQLiteParameter("@ModuleCode1", "");
            parameters[5] = new System.Data.SQLite.SQLiteParameter("@ModuleUrl1", "");
            parameters[6] = new System.Data.SQLite.SQLiteParameter("@Classfiy1", "");
            parameters[7] = new System.Data.SQLite.SQLiteParameter("@EnableRemote1", "");
            parameters[8] = new System.Data.SQLite.SQLiteParameter("@FullAmount1", "");
            parameters[9] = new System.Data.SQLite.SQLiteParameter("@ChatContent1", "");
            parameters[10] = new System.Data.SQLite.SQLiteParameter("@ChatTime1", "");
            parameters[11] = new System.Data.SQLite.SQLiteParameter("@IsConcerd1", "");

        }
        
        //构造最近聊天人物或者群组sql命令
        private static void ConstructGroupAndPersonPara(string tabelname,ref string sql, ref DataSet DT, ref System.Data.SQLite.SQLiteParameter[] parameters, List<XmlHelper.Commonly> listitem)
        {
            // Turns recent-chat items into a DataSet table of people or groups, plus an INSERT
            // with nine parameters that hold empty values, in the same shape as
            // ConstructConcerdCompanyPara.
            DT = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("MemidOrGroupID");//人物id或者群id
            table.Columns.Add("NickName");//人物名称或者群名称
            table.Columns.Add("NoteName");//备注
            table.Columns.Add("ChatTime");//最近聊天时间
            table.Columns.Add("ChatContent");//最近聊天的内容
            table.Columns.Add("ChatType");//最近聊天类型
            table.Columns.Add("NotDisturb");//是否免打扰 0 不免扰 1免扰
            table.Columns.Add("TopTime");//是否置顶 有时间的是置顶，没有的则非
            table.Columns.Add("IsDepartment");//是否部门群 有为部门群 没有为自建或者代表译
            for (int i = 0; i < listitem.Count; i++)
            {
                DataRow row = table.NewRow();
                row["MemidOrGroupID"] =listitem[i].pubActId;
                row["NickName"] = listitem[i].name;
                row["NoteName"] = "";
                row["ChatTime"] = listitem[i].chattime;
                row["ChatContent"] = listitem[i].chatcontent;
                
                // ChatType is chosen by priority: '2' for a group, then '5' when addfriendmsgid is
                // set, then '4' for a temporary session, otherwise '0'. An item that is both a
                // group and temporary is stored as '2'.
                if (listitem[i].IsQun)//群
                {
                    row["ChatType"] = "2";
                }
                else if (!string.IsNullOrEmpty(listitem[i].addfriendmsgid))//代表译
                {
                    // For type '5', the ChatTime column holds addfriendmsgid, overwriting the
                    // chattime value set above.
                    row["ChatTime"] = listitem[i].addfriendmsgid;
                    row["ChatType"] = "5";
                }
                else if (listitem[i].istemp)//临时会话
                {
                    row["ChatType"] = "4";
                }
                else//个人
                {
                    row["ChatType"] = "0";
                }

                // NotDisturb and IsDepartment are written as '1' or an empty string; '0' is never
                // written by this method.
                if (listitem[i].NotDisturb)
                {
                    row["NotDisturb"] = "1";
                }
                else
                {
                    row["NotDisturb"] = "";
                }
                // TopTime carries the pin time itself; an empty or null ChatTopTime is stored as
                // ''.
                if (!string.IsNullOrEmpty(listitem[i].ChatTopTime))
                {
                    row["TopTime"] = listitem[i].ChatTopTime;
                }
                else
                {
                    row["TopTime"] = "";
                }

                if (listitem[i].IsDepartment)
                {
                    row["IsDepartment"] = "1";
                }
                else
                {
                    row["IsDepartment"] = "";
                }
                
                table.Rows.Add(row);
            }
            DT.Tables.Add(table);
            
            // Parameter order differs from the table's column order: TopTime is parameter 6 and
            // NotDisturb parameter 7, while the table has NotDisturb before TopTime. Row values
            // must therefore be matched to parameters by name, not by position.
            parameters = new System.Data.SQLite.SQLiteParameter[9];
            sql = "Insert into " + tabelname + " (MemidOrGroupID,NickName,NoteName,ChatTime,ChatContent,ChatType,TopTime,NotDisturb,IsDepartment)VALUES(@MemidOrGroupID1, @NickName1,@NoteName1,@ChatTime1,@ChatContent1,@ChatType1,@TopTime1,@NotDisturb1,@IsDepartment1)";

            parameters[0] = new System.Data.SQLite.SQLiteParameter("@MemidOrGroupID1", "");
            parameters[1] = new System.Data.SQLite.SQLiteParameter("@NickName1", "");
            parameters[2] = new System.Data.SQLite.SQLiteParameter("@NoteName1", "");
            parameters[3] = new System.Data.SQLite.SQLiteParameter("@ChatTime1", "");
            parameters[4] = new System.Data.SQLite.SQLiteParameter("@ChatContent1", "");
            parameters[5] = new System.Data.SQLite.SQLiteParameter("@ChatType1", "");
            parameters[6] = new System.Data.SQLite.SQLiteParameter("@TopTime1", "");
            parameters[7] = new System.Data.SQLite.SQLiteParameter("@NotDisturb1", "");
            parameters[8] = new System.Data.SQLite.SQLiteParameter("@IsDepartment1", "");
            
        }

       //读取数据库中所有公众号或者最近聊天的公众号
        private static void GetaAllMyConcerdCompany(databasetool database, string tabelname, bool isconcerd, ref List<DatsbaseConcerdInfo> info)
        {
            // Reads every row of the table and turns each into a DatsbaseConcerdInfo. With
            // isconcerd true, only rows whose IsConcerd is '1' or '2' are kept, so '0' rows and
            // any other values are dropped.
            try
            {
                #region 取数据库中的我的订阅公众号数据

                lock (XmlHelper.m_Object)
                {
                    string sql = "select* from " +tabelname;
                    DataTable dt = new DataTable();
                    string query = database.ExecuteQuery(sql, null,out dt);

                    // info is replaced with a new list before the error check, so a query error
                    // leaves the caller with an empty list. An exception thrown by ExecuteQuery
                    // happens before this line and leaves the caller's list as it was passed in.
                    info = new List<DatsbaseConcerdInfo>();
                    if (!string.IsNullOrEmpty(query))
                   {
                       if (solnotra.Func.LogErrorWrite)
                       {
                           Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetaAllMyConcerdCompany:" + query);
                       }
                    }
                   else
                    {
                        // An exception part-way through, such as a missing column, leaves info
                        // holding only the rows added before it.
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {

                            string pubActId = dt.Rows[i]["pubActId"].ToString();
                            string pubActName =dt.Rows[i]["pubActName"].ToString();
                            string ModuleCout =dt.Rows[i]["ModuleCout"].ToString();
                            string ModuleName = dt.Rows[i]["ModuleName"].ToString();
                            string ModuleCode =dt.Rows[i]["ModuleCode"].ToString();
                            string ModuleUrl = dt.Rows[i]["ModuleUrl"].ToString();
                            string Classfiy =dt.Rows[i]["Classfiy"].ToString();
                            string EnableRemote = dt.Rows[i]["EnableRemote"].ToString();
                            string FirstShortCode = dt.Rows[i]["FirstShortCode"].ToString();
                            string FullAmount = dt.Rows[i]["FullAmount"].ToString();

                            string ChatContent = dt.Rows[i]["ChatContent"].ToString();
                            string ChatTime = dt.Rows[i]["ChatTime"].ToString();
                            string IsConcerd = dt.Rows[i]["IsConcerd"].ToString();
                            if (isconcerd)
                            {
                                if (IsConcerd == "1" || IsConcerd=="2")
                                {
                                    // Constructor order differs from column order: FirstShortCode
                                    // is passed last, after ChatContent and ChatTime, and
                                    // IsConcerd is not passed.
                                    DatsbaseConcerdInfo con = new DatsbaseConcerdInfo(pubActId, pubActName, ModuleCout, ModuleName, ModuleCode, ModuleUrl, Classfiy, EnableRemote, FullAmount, ChatContent, ChatTime, FirstShortCode);
                                    info.Add(con);
                                }
                            }
                            else
                            {
                                DatsbaseConcerdInfo con = new DatsbaseConcerdInfo(pubActId, pubActName, ModuleCout, ModuleName, ModuleCode, ModuleUrl, Classfiy, EnableRemote, FullAmount, ChatContent, ChatTime, FirstShortCode);
                                info.Add(con);
                            }
                        }
                    }
                }
                #endregion
            }
            catch (System.Exception err)
            {
                if (solnotra.Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetaAllMyConcerdCompany:" + err.Message);
                }
            }
        }
       
        //取数据库中的我的订阅公众号数据(算出企业号所有数据 个人使用)
        public static List<solnotra.Func.MyConcerdEnterPriseInfo> GetMyConcerdCompany(string tabelname,databasetool database)
        {

            // Builds one MyConcerdEnterPriseInfo per followed row (IsConcerd '1' or '2') and
            // expands the comma-joined menu columns into ModuleResult entries with icons. Errors
            // are logged and the list built so far is returned, never null.
            List<solnotra.Func.MyConcerdEnterPriseInfo> FileCompany = new List<solnotra.Func.MyConcerdEnterPriseInfo>();
            try
            {
        
                #region 取数据库中的我的订阅公众号数据

                lock (XmlHelper.m_Object)
                {
                    List<XmlHelper4.DatsbaseConcerdInfo> listconcerd = new List<DatsbaseConcerdInfo>();
                    // GetaAllMyConcerdCompany takes XmlHelper.m_Object again, which succeeds
                    // because the current thread already owns it.
                    XmlHelper4.GetaAllMyConcerdCompany(database, tabelname, true,ref listconcerd);
                    for (int i = 0; i < listconcerd.Count; i++)
                    {
                        string ModuleCout = listconcerd[i].ModuleCout;

                        string EnableRomote = listconcerd[i].EnableRemote;
                        string FirstShortCode = listconcerd[i].FirstShortCode;

                        //获取模块状态和获取远程用语状态

                        solnotra.Func.MyConcerdEnterPriseInfo EnterPriseInfor = new solnotra.Func.MyConcerdEnterPriseInfo();

                        EnterPriseInfor = new Func.MyConcerdEnterPriseInfo(listconcerd[i].pubActId, listconcerd[i].pubActName);

                        // ModuleStatus is -1 for an empty ModuleCout and otherwise its integer
                        // value: '-1' from InsertNewConcerd gives -1, '0' gives 0 and '2' gives 2.
                        // A non-numeric value throws, ending the whole loop in the catch with the
                        // accounts gathered so far.
                        if (string.IsNullOrEmpty(ModuleCout))
                        {
                            EnterPriseInfor.ModuleStatus = -1;
                        }
                        else
                        {
                            EnterPriseInfor.ModuleStatus = Convert.ToInt32(ModuleCout.ToString());
                        }

                        EnterPriseInfor.Module = new List<Func.ModuleResult>();
                        // Only ModuleCout '2' carries menus; any other status leaves Module as an
                        // empty list.
                        if (ModuleCout == "2")
                        {
                            EnterPriseInfor.ModuleStatus = 2;
                            EnterPriseInfor.Module = new List<Func.ModuleResult>();

                            string ModuleName = listconcerd[i].ModuleName;
                            string ModuleCode = listconcerd[i].ModuleCode;
                            string ModuleUrl = listconcerd[i].ModuleUrl;
                            string Classfiy = listconcerd[i].classfiy;

                            // Each column is split on ',' and matched by position j. Splitting an
                            // empty string yields one empty entry, so ModuleCout '2' with
                            // ModuleName '' still produces one module with empty fields.
                            string[] NameArr = ModuleName.Split(',');
                            string[] CodeArr = ModuleCode.Split(',');
                            string[] Url = ModuleUrl.Split(',');
                            string[] Classfy = Classfiy.Split(',');

                            Image im = Resources.mo_reng_mo_kuai_1_icon;
                            Bitmap image = new Bitmap(im);
                            bool havenoteimage = true;
                            // NameArr sets the module count, and shorter arrays give '' at missing
                            // positions. With ModuleName 'A,B' and ModuleCode '10', the second
                            // module gets code '', and its icon lookup uses the file name '.jpg'.
                            for (int j = 0; j < NameArr.Length; j++)
                            {
                                // Every module starts from a fresh copy of the default icon with
                                // havenoteimage true, so a failed load never reuses the previous
                                // module's picture.
                                image = new Bitmap(Resources.mo_reng_mo_kuai_1_icon);
                                havenoteimage = true;
                                string imagename = (CodeArr.Length > j ? CodeArr[j] : "") + ".jpg";
                                string tempImagePath = Path.Combine(Func.imagetemppath, imagename);
                                bool haveimage = false;
                                string mainImagePath = Path.Combine(Func.imgpath, imagename);
                                // Temp folder first, then the main image folder, the same order as
                                // GetUserImage.
                                string getimag = tempImagePath;
                                if (File.Exists(tempImagePath))
                                {
                                    haveimage = true;
                                }
                                else if (File.Exists(mainImagePath))
                                {
                                    haveimage = true;
                                    getimag = mainImagePath;
                                }

                                if (haveimage)
                                {
                                    try
                                    {
                                        FileStream stream = File.Open(getimag, FileMode.Open);
                                        im = Image.FromStream(stream);
                                        // new Bitmap(im) copies the pixels into a bitmap that does
                                        // not depend on the stream, so im can be disposed and the
                                        // stream closed right after.
                                        image = new Bitmap(im);
                                        im.Dispose();
                                        stream.Close();
                                        havenoteimage = false;
                                    }
                                    catch
                                    {
                                        // A file that fails to load keeps the default icon with
                                        // havenoteimage true.
                                        havenoteimage = true;
                                    }
                                }

                                string FirstModuleName = "";
                                string FirstModuleCode = "";
                                string FirstModuleUrl = "";
                                string FirstClassfiy = "";
                                if (NameArr != null && NameArr.Length > j)
                                {
                                    FirstModuleName = NameArr[j];
                                }
                                if (CodeArr != null && CodeArr.Length > j)
                                {
                                    FirstModuleCode = CodeArr[j];
                                }
                                if (Url != null && Url.Length > j)
                                {
                                    FirstModuleUrl = Url[j];
                                }
                                if (Classfy != null && Classfy.Length > j)
                                {
                                    FirstClassfiy = Classfy[j];
                                }

                                solnotra.Func.ModuleResult M = new Func.ModuleResult(FirstModuleName, FirstModuleCode, image, havenoteimage, FirstModuleUrl, FirstClassfiy);
                                EnterPriseInfor.Module.Add(M);

                                //取远程用语
                                if (string.IsNullOrEmpty(EnableRomote))
                                {
                                    // The remote flag is assigned inside the module loop, so it is
                                    // set only for rows with ModuleCout '2'; other rows keep the
                                    // value the constructor gives. A first comma-part other than
                                    // '' or '1', such as '0', assigns nothing.
                                    EnterPriseInfor.EnableYuanCheng = false;

                                }
                                else if (EnableRomote.Split(',')[0] == "1")
                                {
                                    // EnableRemote '1,k9' and '1' both split to a first part '1'
                                    // and enable it. FirstShortCode comes from its own column, not
                                    // from the text after the comma.
                                    EnterPriseInfor.EnableYuanCheng = true;
                                    EnterPriseInfor.FirstShortCode = FirstShortCode;

                                }
                            }
                        }

                        // Each account is added whether or not it has menus, so the result has one
                        // entry per followed row processed before any failure.
                        FileCompany.Add(EnterPriseInfor);


                    }
                }

                #endregion
            }
            catch (System.Exception err)
            {
                if (solnotra.Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetMyConcerdCompany:" + err.Message);
                }
            }
            // Returned after the catch, so callers always get a list, possibly empty.
            return FileCompany;
        }
        #endregion
    }
}

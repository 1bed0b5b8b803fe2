/*
 * Keeps the tables of a local SQLite database in step with a fixed schema per table, and fills
 * tables that it has just created. CreatTabel and CreatSetting pass each table name to
 * JudgeAndCreatTabel. That method takes the CREATE text and column list from ConstructNewColumn
 * and checks sqlite_master through TabelExit. It then either rebuilds an existing table whose
 * columns differ (AddColumn) or creates a missing one and fills it from an emoji list file or an
 * older database file. Database steps share the lock XmlHelper.m_Object, which the same thread can
 * re-enter. Two file helpers empty a folder and copy a folder tree into one folder.
 */
using solnotra.Tool;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace solnotra.Tool
{
    public static partial class XmlHelper4
    {
        #region 判断有没有该表的方法
        /// <summary>
        /// Sets exit to true only when a row of sqlite_master has a name exactly equal to
        /// tablename, using C#'s case-sensitive string ==. Any other outcome leaves exit false,
        /// including an exception from the query, so JudgeAndCreatTabel then takes its create
        /// branch.
        /// </summary>
        private static void TabelExit(string tablename, databasetool database, ref bool exit)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Reset first so that a missing table and a failed query both report false to
                    // the caller.
                    exit = false;

                    // The type = 'table' filter keeps indexes, views and triggers out of the list,
                    // so only a real table counts as present.
                    string commandtext = "select name from sqlite_master where type = 'table' order by name";
                    DataTable dt1 = new DataTable();
                    database.ExecuteQuery(commandtext, null, out dt1);
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        if (dt1.Rows[i]["name"].ToString() == tablename)
                        {
                            exit = true;
                            // Returning from inside the lock releases it, and no later rows are
                            // checked once a match is found.
                            return;
                        }
                    }
                }
            }
            catch
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  TabelExit失败");
                }
            }
        }
        #endregion

        #region 获取所有列的方式
        /// <summary>
        /// Reads only the schema of tablename. "limit 0,0" returns no rows, but the DataTable still
        /// gets one column per table column, in table order.
        /// </summary>
        private static void GetColunmnName(string tablename, databasetool database, ref System.Collections.Generic.List<string> columnname)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Assigned before the query, so AddColumn never sees the null it passes in. If
                    // the query throws, the caller gets an empty list rather than null.
                    columnname = new System.Collections.Generic.List<string>();

                    string commandtext = " SELECT * FROM " + tablename + " limit 0,0";
                    DataTable dt = new DataTable();
                    database.ExecuteQuery(commandtext, null, out dt);
                    if (dt.Columns.Count > 0)
                    {
                        for (int i1 = 0; i1 < dt.Columns.Count; i1++)
                        {
                           
                            columnname.Add(dt.Columns[i1].ColumnName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  GetColunmnName" + e.Message);
                }
            }
            
        }
        #endregion

        #region 构建新的表的所有列的方法
        /// <summary>
        /// 构建新的表的所有列的方法
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="newlistcolumn">列集合</param>
        /// <param name="CreatCommandText">创建表的代码</param>
        private static void ConstructNewColumn(string tableName, ref List<string> newlistcolumn, ref string CreatCommandText)
        {
            // Maps each known table name to its CREATE TABLE text and to the column names that
            // AddColumn and the copy helpers use. AddColumn compares the list with the live table
            // as a set (count plus membership), and inserts name their columns, so the list order
            // need not match the CREATE order. The group and robot tables show this: MsgId sits at
            // a different place in the list than in the SQL. An unknown name leaves both outputs
            // as the caller passed them.
            if (tableName == Func.CompanyAddressMemberInfoTabelName)
            {
                // Each column in the CREATE text must also appear in the list below. If the list
                // is shorter than the real table, AddColumn's count check differs on every run and
                // the table is rebuilt each time.
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(CompanyID varchar(20), DepartmentID varchar(50),ManagerId varchar(20),name text,ManagerName text,parentId varchar(50),GetMemberFinished varchar(2),GetSubdepartment varchar(2),deptIdPath varchar(50),MemberID text,MemberNickName text,MemberRealName text,phone text)";
                newlistcolumn.Add("CompanyID");
                newlistcolumn.Add("DepartmentID");
                newlistcolumn.Add("ManagerId");
                newlistcolumn.Add("name");
                newlistcolumn.Add("ManagerName");
                newlistcolumn.Add("parentId");
                newlistcolumn.Add("GetMemberFinished");
                newlistcolumn.Add("GetSubdepartment");
                newlistcolumn.Add("deptIdPath");
                newlistcolumn.Add("MemberID");
                newlistcolumn.Add("MemberNickName");
                newlistcolumn.Add("MemberRealName");
                newlistcolumn.Add("phone");
            }
            else if (tableName == Func.MyConcerdCompanyTabelName)
            {
                // pubActId is a primary key, so every copied row needs a distinct value there.
                // Copies fill a column the old table lacked with "", so two old rows without that
                // column would collide on insert.
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(pubActId varchar(12)PRIMARY KEY,pubActName varchar(50),ModuleCout varchar(4),ModuleName text,ModuleCode text ,ModuleUrl text, Classfiy text, EnableRemote varchar(2),FirstShortCode text,FullAmount varchar(2),ChatContent text,ChatTime text,IsConcerd varchar(2))";

                newlistcolumn.Add("pubActId");
                newlistcolumn.Add("pubActName");
                newlistcolumn.Add("ModuleCout");
                newlistcolumn.Add("ModuleName");
                newlistcolumn.Add("ModuleCode");
                newlistcolumn.Add("ModuleUrl");
                newlistcolumn.Add("Classfiy");
                newlistcolumn.Add("EnableRemote");
                newlistcolumn.Add("FirstShortCode");
                newlistcolumn.Add("FullAmount");
                newlistcolumn.Add("ChatContent");
                newlistcolumn.Add("ChatTime");
                newlistcolumn.Add("IsConcerd");
            }

            else if (tableName == Func.Deletetabelname)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(IsRobot varchar(2),PPID text, RobotID text,DeleteTime varchar(24) PRIMARY KEY)";

                newlistcolumn.Add("IsRobot");
                newlistcolumn.Add("PPID");
                newlistcolumn.Add("RobotID");
                newlistcolumn.Add("DeleteTime");

            }
            else if (tableName == Func.Emojiabelname)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(ID varchar(5),Unicodetext text, FileName text)";
                newlistcolumn.Add("ID");
                newlistcolumn.Add("Unicodetext");
                newlistcolumn.Add("FileName");

            }
            else if (tableName == Func.GroupAndCompanyMemberInfo)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(ID text,Name text,MemberID text,MemberName text,Type varchar(2),Note text,Gnote text)";


                newlistcolumn.Add("ID");
                newlistcolumn.Add("Name");
                newlistcolumn.Add("MemberID");
                newlistcolumn.Add("MemberName");
                newlistcolumn.Add("Type");
                newlistcolumn.Add("Note");
                newlistcolumn.Add("Gnote");

            }
            else if (tableName == Func.grouptabelname)
            {
                // Success is declared not null. Copies never pass null here, because every copied
                // value is turned into a string and a column the old table lacked becomes "".
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(GroupId varchar(12),Sender varchar(10),SenderName text,Record text,Success varchar(2) not null,NewMsgId varchar(24),AtItem text,AtItemMemid Text,AtMySelf text, MsgId varchar(24) PRIMARY KEY)";

                newlistcolumn.Add("GroupId");
                newlistcolumn.Add("Sender");
                newlistcolumn.Add("SenderName");
                newlistcolumn.Add("Record");
                newlistcolumn.Add("Success");
                newlistcolumn.Add("NewMsgId");
                newlistcolumn.Add("MsgId");
                newlistcolumn.Add("AtItem");
                newlistcolumn.Add("AtItemMemid");
                newlistcolumn.Add("AtMySelf");
            }
            else if (tableName == Func.GroupAndPersonInfoTabelName)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(MemidOrGroupID varchar(20),NickName text,NoteName text,ChatTime varchar(30),ChatContent text,ChatType text,NotDisturb varchar(2),TopTime varchar(30),IsDepartment varchar(2))";
                newlistcolumn.Add("MemidOrGroupID");
                newlistcolumn.Add("NickName");
                newlistcolumn.Add("NoteName");
                newlistcolumn.Add("ChatTime");
                newlistcolumn.Add("ChatContent");
                newlistcolumn.Add("ChatType");
                newlistcolumn.Add("NotDisturb");
                newlistcolumn.Add("TopTime");
                newlistcolumn.Add("IsDepartment");
            }
            else if (tableName == Func.LoginTableName)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(LoginTime varchar(24),MemidOrGroupID text,RobotID text,ChatType varchar(1), TotalCout varchar(5),NewMsgid varchar(24), RemainCout varchar(5))";
                newlistcolumn.Add("LoginTime");
                newlistcolumn.Add("MemidOrGroupID");
                newlistcolumn.Add("RobotID");
                newlistcolumn.Add("ChatType");
                newlistcolumn.Add("TotalCout");
                newlistcolumn.Add("NewMsgid");
                newlistcolumn.Add("RemainCout");
            }
            else if (tableName == Func.persontabelname)
            {
                // SendType is an INTEGER column, but copies bind every value as text. SQLite's
                // integer affinity stores numeric text such as "3" as the integer 3.
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(Memid varchar(12),Record text,SendType integer,Success varchar(2) not null,NewMsgId varchar(24),MsgId varchar(24) PRIMARY KEY)";

                newlistcolumn.Add("Memid");
                newlistcolumn.Add("Record");
                newlistcolumn.Add("SendType");
                newlistcolumn.Add("Success");
                newlistcolumn.Add("NewMsgId");
                newlistcolumn.Add("MsgId");
            }
            else if (tableName == Func.PersonCompanyInfoTabelName)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(ID varchar(2), MypubActId text,MypubActName text,FirstMenuName text,FirstMenuId text,CommonlyMenuName text,CommonlyMenuId text)";
                newlistcolumn.Add("ID");
                newlistcolumn.Add("MypubActId");
                newlistcolumn.Add("MypubActName");
                newlistcolumn.Add("FirstMenuName");
                newlistcolumn.Add("FirstMenuId");
                newlistcolumn.Add("CommonlyMenuName");
                newlistcolumn.Add("CommonlyMenuId");
            }
            else if (tableName == Func.robottabelname)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(pubActId varchar(12),RobotID varchar(50),Record text,SendType integer,OutUrl text ,NewMsgId varchar(24),RobotName text,AnswerUrl text,flowApplicationFormId text,MsgId varchar(24) PRIMARY KEY)";
                newlistcolumn.Add("pubActId");
                newlistcolumn.Add("RobotID");
                newlistcolumn.Add("Record");
                newlistcolumn.Add("SendType");
                newlistcolumn.Add("OutUrl");
                newlistcolumn.Add("NewMsgId");
                newlistcolumn.Add("RobotName");
                newlistcolumn.Add("AnswerUrl");
                newlistcolumn.Add("MsgId");
                newlistcolumn.Add("flowApplicationFormId");
            }
            else if (tableName == Func.UpdatedDataTabel)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(ID varchar(2),GetSpecialConcerdFlag varchar(2),GetMyFriendFlag varchar(2),GetMyGroupFlag varchar(2),GetMyConcerdCompanyFlag varchar(2) ,GetFirstMenuFlag varchar(2))";
                newlistcolumn.Add("ID");
                newlistcolumn.Add("GetSpecialConcerdFlag");
                newlistcolumn.Add("GetMyFriendFlag");
                newlistcolumn.Add("GetMyGroupFlag");
                newlistcolumn.Add("GetMyConcerdCompanyFlag");
                newlistcolumn.Add("GetFirstMenuFlag");
            }
            else if (tableName == Func.FavoriteExpression)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(CollectionTime varchar(24),FileName text)";
                newlistcolumn.Add("CollectionTime");
                newlistcolumn.Add("FileName");
            }
            // This if opens a second chain that is checked for every name after the first chain. A
            // name matching a branch in both chains would end with this chain's CREATE text and
            // with both column lists appended.
            if (tableName == Func.SettingTablename)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(ID varchar(2),UserName varchar(20),Password varchar(20),LastLoginTime varchar(20),AutoRunFlag varchar(2) ,AutoLoginFlag varchar(2),HaveInstalled varchar(2),Width varchar(10),Height varchar(10),Version varchar(10),CompareVersion varchar(10),UpdateFlag varchar(2),Area varchar(10),LoginMemid text,LoginPhone text,ShowNotice varchar(2),OpenVoice varchar(2),Token text,TokenTime varchar(20),Lat varchar(20),Lng varchar(20),ShootHideCurrent varchar(2),LastVersion text,ChatFont text,ChatColor text,IconVersion varchar(2),RemberMyChoice varchar(2))";






                // Adding a setting column means adding it to the CREATE text above and here. On
                // the next run AddColumn sees the count differ and rebuilds the table, carrying
                // the old values across.
                newlistcolumn.Add("ID");
                newlistcolumn.Add("UserName");
                newlistcolumn.Add("Password");
                newlistcolumn.Add("LastLoginTime");
                newlistcolumn.Add("AutoRunFlag");
                newlistcolumn.Add("AutoLoginFlag");
                newlistcolumn.Add("HaveInstalled");
                newlistcolumn.Add("Width");
                newlistcolumn.Add("Height");
                newlistcolumn.Add("Version");
                newlistcolumn.Add("CompareVersion");

                newlistcolumn.Add("UpdateFlag");
                newlistcolumn.Add("Area");
                newlistcolumn.Add("LoginMemid");
                newlistcolumn.Add("LoginPhone");
                newlistcolumn.Add("ShowNotice");
                newlistcolumn.Add("OpenVoice");
                newlistcolumn.Add("Token");
                newlistcolumn.Add("TokenTime");
                newlistcolumn.Add("Lat");
                newlistcolumn.Add("Lng");
                newlistcolumn.Add("ShootHideCurrent");
                newlistcolumn.Add("LastVersion");
                newlistcolumn.Add("ChatFont");
                newlistcolumn.Add("ChatColor");
                newlistcolumn.Add("IconVersion");
                newlistcolumn.Add("RemberMyChoice");
            }
            else if (tableName == Func.VCRestribute)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(ID varchar(2),Version text,RegeditValue text)";
                newlistcolumn.Add("ID");
                newlistcolumn.Add("Version");
                newlistcolumn.Add("RegeditValue");
            }
            else if (tableName == Func.LatestNews)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(Type integer, Parentid varchar(12),ParentName text,SonId varchar(12),SonName text,Record text,Standby1Type varchar(3),Additional text, MsgId varchar(24) PRIMARY KEY)";

                newlistcolumn.Add("Type");
                newlistcolumn.Add("Parentid");
                newlistcolumn.Add("ParentName");
                newlistcolumn.Add("SonId");
                newlistcolumn.Add("SonName");
                newlistcolumn.Add("Record");
                newlistcolumn.Add("Standby1Type");
                newlistcolumn.Add("Additional");
                newlistcolumn.Add("MsgId");
            }
            else if (tableName == Func.DeleteOneRecord)
            {
                CreatCommandText = $@"CREATE TABLE if not exists '{tableName}'(Type integer, Parentid varchar(12),SonId varchar(12), MsgId varchar(24) PRIMARY KEY)";

                newlistcolumn.Add("Type");
                newlistcolumn.Add("Parentid");
                newlistcolumn.Add("SonId");
                newlistcolumn.Add("MsgId");
            }
        }
        #endregion

        #region 向表中添加列及复制内容的方法
        /// <summary>
        /// Rebuilds tableName when its live columns differ from newcolumnname. It renames the table
        /// to "old" + tableName, runs CreatCommandText, copies every old row across by column name,
        /// then drops the renamed table. Returns "" when nothing was needed or every step worked;
        /// otherwise it returns the error text of the failing step. Columns only the old table had
        /// are discarded, and new columns get "" in each copied row.
        /// </summary>
        private static string AddColumn(string tableName, databasetool database, System.Collections.Generic.List<string> newcolumnname, string CreatCommandText)
        {
            string errormessage = "";
            try
            {
                List<string> listcolumn = null;
                GetColunmnName(tableName, database, ref listcolumn);
                if (!string.IsNullOrEmpty(CreatCommandText))
                {
                    // Example: live columns {ID, Version} against target {ID, Version,
                    // RegeditValue} gives counts 2 and 3, so the table is rebuilt. The same three
                    // names in any order pass both tests, so nothing happens. Names compare
                    // case-sensitively, so a column differing only in case also triggers a
                    // rebuild.
                    if (listcolumn.Count != newcolumnname.Count || newcolumnname.Count(t => !listcolumn.Contains(t)) != 0)
                    {
                        //修改原始表为老表
                        string command = $"ALTER TABLE {tableName} RENAME TO old{tableName}";
                        // SQLite refuses the rename when a table named old{tableName} already
                        // exists. The method then returns here with the current table untouched.
                        errormessage = database.ExecuteNonQuery(command, null);
                        if (!string.IsNullOrEmpty(errormessage))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + tableName + "  AddColumn失败");
                            }
                            return errormessage;
                        }

                        //创建新表
                        errormessage = database.ExecuteNonQuery(CreatCommandText, null);
                        if (!string.IsNullOrEmpty(errormessage))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + tableName + "  AddColumn失败");
                            }
                            // Returning here leaves the data only in old{tableName}, with no table
                            // under the original name.
                            return errormessage;
                        }
                        //把老表的内容转进新表
                        command = $"select *from old{tableName}";
                        DataTable dt1 = new DataTable();
                        errormessage = database.ExecuteQuery(command, null, out dt1);
                        // The insert runs only inside this check, so only when the old table had
                        // at least one row and the read succeeded. The drop below runs whenever
                        // the read and any insert succeeded.
                        if (string.IsNullOrEmpty(errormessage) && dt1.Rows.Count > 0 && newcolumnname != null && newcolumnname.Count > 0)
                        {
                            // Builds the statement from newcolumnname. For {ID, Version,
                            // RegeditValue} the result is "Insert Into
                            // T(ID,Version,RegeditValue)VALUES(@ID1,@Version1,@RegeditValue1)".
                            // Each parameter is the column name with "@" in front and "1" after.
                            command = $"Insert Into {tableName}(";
                            for (int col = 0; col < newcolumnname.Count; col++)
                            {
                                if (col == (newcolumnname.Count - 1))
                                {
                                    command = command + newcolumnname[col] + ")";
                                }
                                else
                                {
                                    command = command + newcolumnname[col] + ",";
                                }
                            }
                            command = command + $"VALUES(";

                            for (int col = 0; col < newcolumnname.Count; col++)
                            {
                                if (col == (newcolumnname.Count - 1))
                                {
                                    command = command + "@" + newcolumnname[col] + "1)";
                                }
                                else
                                {
                                    command = command + "@" + newcolumnname[col] + "1,";
                                }
                            }
                            DataSet ds = new DataSet();
                            ds.Tables.Add(new DataTable());
                            // The parameters start with empty values. The DataSet table gets one
                            // column per parameter with the identical name and one DataRow per old
                            // row. All three are handed to InsertMultipleData in one call.
                            SQLiteParameter[] fileNameParam = new SQLiteParameter[newcolumnname.Count];
                            for (int col = 0; col < newcolumnname.Count; col++)
                            {
                                fileNameParam[col] = new SQLiteParameter("@" + newcolumnname[col] + "1", "");
                                ds.Tables[0].Columns.Add("@" + newcolumnname[col] + "1");
                            }

                            for (int j = 0; j < dt1.Rows.Count; j++)
                            {
                                DataRow dr = ds.Tables[0].NewRow();
                                for (int col = 0; col < newcolumnname.Count; col++)
                                {
                                    // Old values are read by column name, so column order in the
                                    // old table does not matter. A column the old table lacked
                                    // gets "", and DBNull values also become "" through ToString.
                                    if (dt1.Columns.Contains(newcolumnname[col]))
                                    {
                                        dr["@" + newcolumnname[col] + "1"] = dt1.Rows[j][newcolumnname[col]].ToString();
                                    }
                                    else
                                    {
                                        dr["@" + newcolumnname[col] + "1"] = "";
                                    }
                                }
                                ds.Tables[0].Rows.Add(dr);
                            }
                            errormessage = database.InsertMultipleData(command, fileNameParam, ds);
                            if (!string.IsNullOrEmpty(errormessage))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  MemidTabelCopyOldDataToNew失败");
                                }
                                // Returning before the drop keeps old{tableName} alongside the new
                                // table.
                                return errormessage;
                            }
                        }
                        //删除老表
                        if (string.IsNullOrEmpty(errormessage))
                        {
                            string delstr = $"DROP TABLE old{tableName}";
                            // A drop failure is logged but does not return early. errormessage
                            // still holds its text, so the final return hands it back and
                            // JudgeAndCreatTabel reports false.
                            errormessage = database.ExecuteNonQuery(delstr, null);
                            if (!string.IsNullOrEmpty(errormessage))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + tableName + "  AddColumn失败");
                                }
                                //不return出去
                            }
                        }

                    }
                }
                return errormessage;
            }
            catch
            {
                // An exception returns whatever error text was stored so far. That is "" if no
                // step had failed yet, which JudgeAndCreatTabel treats as success.
                return errormessage;
            }
        }
        /// <summary>
        /// 把老的setting表中的内容放入新表里
        /// </summary>
        /// <param name="sqlitepath"></param>
        /// <param name="databasetool1"></param>
        /// <param name="tableName"></param>
        /// <param name="newcolumnname"></param>
        /// <returns></returns>
        private static bool SettingCopyOldDataToNew(string sqlitepath, databasetool databasetool1, string tableName, System.Collections.Generic.List<string> newcolumnname)
        {
            // Copies all rows of tableName from an older database file, if one exists, into the
            // newly created table in databasetool1. It maps columns by name, the same way
            // AddColumn does. Returns true when there is no older file, when the old table is
            // empty, or when the insert worked. Returns false on a failed read, a failed insert or
            // any exception, for example a path too short to go two folders up.
            try
            {
                // The older file is looked up two folder levels up from the current database.
                // Example: C:\App\X\db.sqlite maps to C:\App\SOLNOTRAFiles\db.sqlite.
                string sqlitepath1 = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(sqlitepath)), "SOLNOTRAFiles", Path.GetFileName(sqlitepath));
                if (File.Exists(sqlitepath1))
                {
                    databasetool DataBase1 = new databasetool(sqlitepath1);
                    string commandtext = "select *from " + tableName;
                    DataTable dt1 = new DataTable();
                    string returnstr = DataBase1.ExecuteQuery(commandtext, null, out dt1);
                    if (!string.IsNullOrEmpty(returnstr))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  SettingCopyOldDataToNew失败");
                        }
                        return false;
                    }

                    // An empty old table falls through to true with nothing inserted.
                    if (dt1.Rows.Count > 0 && newcolumnname != null && newcolumnname.Count > 0)
                    {
                        commandtext = "Insert Into " + tableName + "(";
                        for (int col = 0; col < newcolumnname.Count; col++)
                        {
                            if (col == (newcolumnname.Count - 1))
                            {
                                commandtext = commandtext + newcolumnname[col] + ")";
                            }
                            else
                            {
                                commandtext = commandtext + newcolumnname[col] + ",";
                            }
                        }
                        commandtext = commandtext + "VALUES(";
                        for (int col = 0; col < newcolumnname.Count; col++)
                        {
                            if (col == (newcolumnname.Count - 1))
                            {
                                commandtext = commandtext + "@" + newcolumnname[col] + "1)";
                            }
                            else
                            {
                                commandtext = commandtext + "@" + newcolumnname[col] + "1,";
                            }
                        }
                        DataSet ds = new DataSet();
                        ds.Tables.Add(new DataTable());
                        SQLiteParameter[] fileNameParam = new SQLiteParameter[newcolumnname.Count];

                        for (int col = 0; col < newcolumnname.Count; col++)
                        {
                            fileNameParam[col] = new SQLiteParameter("@" + newcolumnname[col] + "1", "");
                            ds.Tables[0].Columns.Add("@" + newcolumnname[col] + "1");
                        }

                        for (int j = 0; j < dt1.Rows.Count; j++)
                        {
                            DataRow dr = ds.Tables[0].NewRow();
                            for (int col = 0; col < newcolumnname.Count; col++)
                            {
                                if (dt1.Columns.Contains(newcolumnname[col]))
                                {
                                    dr["@" + newcolumnname[col] + "1"] = dt1.Rows[j][newcolumnname[col]].ToString();
                                }
                                else
                                {
                                    dr["@" + newcolumnname[col] + "1"] = "";
                                }
                            }
                            ds.Tables[0].Rows.Add(dr);
                        }
                        // Rows go into the current database through databasetool1, not into the
                        // older file opened above.
                        returnstr = databasetool1.InsertMultipleData(commandtext, fileNameParam, ds);
                        if (!string.IsNullOrEmpty(returnstr))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  SettingCopyOldDataToNew失败");
                            }
                            return false;
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 把老表的memid表中的内容放入新表里
        /// </summary>
        /// <param name="sqlitepath"></param>
        /// <param name="databasetool1"></param>
        /// <param name="tableName"></param>
        /// <param name="newcolumnname"></param>
        /// <returns></returns>
        private static bool MemidTabelCopyOldDataToNew(string sqlitepath, databasetool databasetool1, string tableName, System.Collections.Generic.List<string> newcolumnname)
        {
            // Example: ...\SOLNOTRANewFiles\db.sqlite maps to ...\SOLNOTRAFiles\db.sqlite. A path
            // without "SOLNOTRANewFiles" comes back unchanged.
            string sqlitepath1 = sqlitepath.Replace("SOLNOTRANewFiles", "SOLNOTRAFiles");
            // Unlike the setting copy, this method has no try/catch, so an exception reaches
            // JudgeAndCreatTabel's catch and that method returns false. A failed read of the old
            // table is not logged and still returns true, for example when the older file lacks
            // the table. Only a failed insert gives false.
            if (File.Exists(sqlitepath1))
            {
                databasetool DataBase1 = new databasetool(sqlitepath1);
                string commandtext = "select *from " + tableName;
                DataTable dt1 = new DataTable();
                string returnstr = DataBase1.ExecuteQuery(commandtext, null, out dt1);
                if (string.IsNullOrEmpty(returnstr))
                {
                    if (dt1.Rows.Count > 0 && newcolumnname != null && newcolumnname.Count > 0)
                    {
                        commandtext = "Insert Into " + tableName + "(";
                        for (int col = 0; col < newcolumnname.Count; col++)
                        {
                            if (col == (newcolumnname.Count - 1))
                            {
                                commandtext = commandtext + newcolumnname[col] + ")";
                            }
                            else
                            {
                                commandtext = commandtext + newcolumnname[col] + ",";
                            }
                        }
                        commandtext = commandtext + "VALUES(";
                        for (int col = 0; col < newcolumnname.Count; col++)
                        {
                            if (col == (newcolumnname.Count - 1))
                            {
                                commandtext = commandtext + "@" + newcolumnname[col] + "1)";
                            }
                            else
                            {
                                commandtext = commandtext + "@" + newcolumnname[col] + "1,";
                            }
                        }
                        DataSet ds = new DataSet();
                        ds.Tables.Add(new DataTable());
                        SQLiteParameter[] fileNameParam = new SQLiteParameter[newcolumnname.Count];
                        for (int col = 0; col < newcolumnname.Count; col++)
                        {
                            fileNameParam[col] = new SQLiteParameter("@" + newcolumnname[col] + "1", "");
                            ds.Tables[0].Columns.Add("@" + newcolumnname[col] + "1");
                        }

                        for (int j = 0; j < dt1.Rows.Count; j++)
                        {
                            DataRow dr = ds.Tables[0].NewRow();
                            for (int col = 0; col < newcolumnname.Count; col++)
                            {
                                if (dt1.Columns.Contains(newcolumnname[col]))
                                {
                                    dr["@" + newcolumnname[col] + "1"] = dt1.Rows[j][newcolumnname[col]].ToString();
                                }
                                else
                                {
                                    dr["@" + newcolumnname[col] + "1"] = "";
                                }
                            }
                            ds.Tables[0].Rows.Add(dr);
                        }
                        returnstr = databasetool1.InsertMultipleData(commandtext, fileNameParam, ds);
                        if (!string.IsNullOrEmpty(returnstr))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  MemidTabelCopyOldDataToNew失败");
                            }
                            return false;
                        }
                    }
                }
            }
            return true;

        }
        #endregion

        #region 判断并生成表的方法
        /// <summary>
        /// Brings one table to its target schema. An existing table goes through AddColumn, and
        /// error text from it gives false. A missing table is created, and false is returned only
        /// if creation fails. Seeding results are ignored, so once the table exists the method
        /// returns true.
        /// </summary>
        private static bool JudgeAndCreatTabel(string tableName, databasetool database, string sqlitepath)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    bool exit = false;
                    List<string> newlistcolumn = new List<string>();
                    string CreatCommandText = "";
                    // Must run before both branches, since AddColumn and the create step both need
                    // the CREATE text and the column list it fills.
                    ConstructNewColumn(tableName, ref newlistcolumn, ref CreatCommandText);
                    TabelExit(tableName, database, ref exit);
                    if (exit)
                    {

                        string message = AddColumn(tableName, database, newlistcolumn, CreatCommandText);
                        if (!string.IsNullOrEmpty(message))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        //这里创建所有的表

                        var b1 = database.ExecuteNonQuery(CreatCommandText, null);
                        // When creation fails, nothing is seeded.
                        if (!string.IsNullOrEmpty(b1))
                        {
                            return false;
                        }
                        // Emoji rows are loaded only when the table had to be created. An existing
                        // emoji table only goes through the schema check in AddColumn and is not
                        // reloaded.
                        if (tableName == Func.Emojiabelname)
                        {
                            string fileName = Func.SOLNOTRAExePath;
                            fileName = System.IO.Path.Combine(Func.SOLNOTRAExePath, "Emoji.txt");
                            if (File.Exists(fileName))
                            {
                                // Every row is removed first, so the file's lines become the
                                // table's whole content. The import runs only when this delete
                                // returned no error text.
                                string delEmojiTabel = "delete from " + Func.Emojiabelname;

                                //先清空数据
                                if (string.IsNullOrEmpty(database.ExecuteNonQuery(delEmojiTabel, null)))
                                {
                                    ImsertEmoji(tableName, fileName, database);
                                }
                            }
                        }
                        else if (tableName == Func.SettingTablename || tableName == Func.VCRestribute)
                        {
                            // These two tables read from the file two folder levels up. Every
                            // other table reads from the same path with SOLNOTRANewFiles replaced
                            // by SOLNOTRAFiles.
                            SettingCopyOldDataToNew(sqlitepath, database, tableName, newlistcolumn);
                        }
                        else
                        {
                            MemidTabelCopyOldDataToNew(sqlitepath, database, tableName, newlistcolumn);
                        }

                    }

                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region 插入emoji的方法
        /// <summary>
        /// Reads the file line by line and splits each line at commas. Lines with at least three
        /// fields become rows of (ID, Unicodetext, FileName); fields after the third are dropped,
        /// and shorter lines are skipped. Example: "a,b,c.png,d" gives ID "a", Unicodetext "b" and
        /// FileName "c.png". All rows go to one InsertMultipleData call after the file is closed,
        /// and its result is not checked.
        /// </summary>
        private static void ImsertEmoji(string tabelname, string filename, databasetool databasetool)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // This string is only the starting value of the three parameters. Each DataSet
                    // column below carries the same name as one parameter.
                    string errormessage = "123";
                    string commandtext = $"Insert into {tabelname}(ID,Unicodetext,FileName)VALUES(@ID1, @Unicodetext1,@FileName1)";
                    SQLiteParameter[] fileNameParam ={
                        new SQLiteParameter("@ID1", errormessage),
                        new SQLiteParameter("@Unicodetext1", errormessage),
                        new SQLiteParameter("@FileName1", errormessage)
                        };
                    DataSet ds = new DataSet();
                    ds.Tables.Add(new DataTable());
                    ds.Tables[0].Columns.Add("@ID1");
                    ds.Tables[0].Columns.Add("@Unicodetext1");
                    ds.Tables[0].Columns.Add("@FileName1");
                    using (StreamReader read = new StreamReader(filename))
                    {
                        string line;
                        while ((line = read.ReadLine()) != null)
                        {
                            string[] data = line.Split(',');
                            if (data.Length > 2)
                            {

                                DataRow dr = ds.Tables[0].NewRow();
                                dr["@ID1"] = data[0];
                                dr["@Unicodetext1"] = data[1];
                                dr["@FileName1"] = data[2];
                                ds.Tables[0].Rows.Add(dr);
                            }
                        }
                    }
                    // An exception anywhere, including a missing or unreadable file, is caught
                    // below and only logged. Nothing reaches JudgeAndCreatTabel.
                    databasetool.InsertMultipleData(commandtext, fileNameParam, ds);
                }
            }
            catch
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  ImsertEmoji失败");
                }
            }
        }
        #endregion

        #region 删除目录方法
        /// <summary>
        /// 删除目录
        /// </summary>
        /// <param name="srcPath"></param>
        private static void DelectDir(string srcPath)
        {
            try
            {
                // Deletes everything inside srcPath but keeps srcPath itself. The try wraps the
                // whole loop, so the first failing delete silently stops the rest. A missing
                // srcPath throws from GetFileSystemInfos and also ends quietly.
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //返回目录中所有文件和子目录
                foreach (FileSystemInfo i in fileinfo)
                {
                    if (i is DirectoryInfo)            //判断是否文件夹
                    {
                        DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                        subdir.Delete(true);          //删除子目录和文件
                    }
                    else
                    {
                        File.Delete(i.FullName);      //删除指定文件
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region 拷贝文件的方法
        private static void CopDirectionary(string sourcefile, string destionfile)
        {
            try
            {
                // Copies every file under sourcefile into the one folder destionfile. It recurses
                // into subfolders with the same destination, so the tree is flattened. Files with
                // the same name in different subfolders overwrite one another, and the last one
                // copied wins. No folder is created, so a missing destionfile makes each File.Copy
                // fail and be skipped silently.
                DirectoryInfo dir = new DirectoryInfo(sourcefile);
                dir.Attributes = FileAttributes.Normal & FileAttributes.Directory;
                // If sourcefile does not exist, these attribute calls throw and the outer catch
                // logs the message, so nothing is copied.
                File.SetAttributes(sourcefile, System.IO.FileAttributes.Normal);

                string destfile = "";
                if (Directory.Exists(sourcefile))
                {
                    foreach (string f in Directory.GetFileSystemEntries(sourcefile))
                    {
                        try
                        {
                            if (File.Exists(f))
                            {
                                try
                                {
                                    destfile = System.IO.Path.GetFileName(f);
                                    destfile = System.IO.Path.Combine(destionfile, destfile);
                                    if (File.Exists(destfile))
                                    {
                                        // File.Copy without overwrite throws when the target
                                        // exists, so the target is deleted first. A read-only
                                        // target makes File.Delete throw, and that file is
                                        // skipped.
                                        File.Delete(destfile);
                                    }
                                    File.Copy(f, destfile);
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                // Each recursion level resets the attributes of its own folder
                                // before listing it. A failure inside a subfolder is caught there
                                // and does not stop its siblings.
                                CopDirectionary(f, destionfile);
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CopDirectionary:" + e.Message);
                }
            }
        }
        #endregion

        #region 更新quietsetting表的方法
        /// <summary>
        /// Creates the databasetool on first use and hands it back through ref, so later calls
        /// reuse it. Then it brings tabelname to its target schema; the bool from
        /// JudgeAndCreatTabel is discarded.
        /// </summary>
        public static void CreatSetting(string sqlitepath, ref databasetool databasetool, string tabelname)
        {
            if (databasetool == null)
            {
                databasetool = new databasetool(sqlitepath);
            }

            JudgeAndCreatTabel(tabelname, databasetool, sqlitepath);

        }
        /// <summary>
        /// 创建表的方法
        /// </summary>
        /// <param name="tabelname">表名及创建表的手续</param>
        /// <param name="database">库</param>
        /// <param name="sqlitepath">数据库文件的路径</param>
        /// <returns></returns>
        public static bool CreatTabel(System.Collections.Generic.Dictionary<string, string> tabelname, databasetool database, string sqlitepath)
        {
            // Only the dictionary values are used as table names; the keys just drive the loop.
            // All tables are handled under one outer lock, in the dictionary's enumeration order.
            // A table that fails neither stops the rest nor changes the result. Returns true for
            // null or empty input and after the loop, and false only when an exception escapes.
            try
            {

                lock (XmlHelper.m_Object)
                {

                    if (tabelname == null || tabelname.Count == 0)
                    {
                        return true;
                    }

                    foreach (string tablenamekey in tabelname.Keys)
                    {

                        JudgeAndCreatTabel(tabelname[tablenamekey], database, sqlitepath);
                    }


                    return true;
                }

            }

            catch
            {
                return false;
            }
        }
        #endregion
    }
}

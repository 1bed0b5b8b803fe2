/*
 * Reads and writes company address-book rows in SQLite tables whose names the caller passes in,
 * and declares plain record types used elsewhere in XmlHelper4. Every database method takes the
 * shared XmlHelper.m_Object lock. Each treats a non-empty string returned by databasetool as a
 * failure, and swallows exceptions, logging them only when Func.LogErrorWrite is set. Member data
 * is stored in a flattened form: each row keeps member ids, names and phones as comma-joined
 * strings, which the Get methods split again and pair up by position. The writers therefore fix
 * the layout that the matching readers depend on.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;


namespace solnotra.Tool
{
    public static partial class XmlHelper4
    {
        /// <summary>
        /// Stores the given people as the single Type '2' row for companyid1, inserting the row
        /// when none exists and otherwise overwriting its member id and name lists. Nothing is
        /// written when PersonInfo is null or empty, so an existing row is left as it was rather
        /// than cleared. Failures are logged, not returned, so callers cannot tell whether the
        /// write happened.
        /// </summary>
        public static void UpdateCompanyExternalContactPersonInfo(string tabelname, databasetool database, string companyid1, List<Func.PersonInDepartment> PersonInfo)
        {
            try
            {
                // The lock covers the whole select-then-insert-or-update sequence, so two callers
                // taking the same lock cannot both see no row and both insert one.
                lock (XmlHelper.m_Object)
                {
                    if (PersonInfo == null || PersonInfo.Count == 0)
                    {
                        return;
                    }
                    string memId = "";
                    string name = "";
                    string phone = "";
                    // Builds parallel comma-joined lists in list order; for members a/Ann and
                    // b/Bob this gives memId "a,b" and name "Ann,Bob". The first branch is taken
                    // while memId is still empty, so a leading entry with an empty memId is
                    // replaced by the next entry instead of being kept as an empty slot.
                    for (int i = 0; i < PersonInfo.Count; i++)
                    {
                        if (string.IsNullOrEmpty(memId))
                        {
                            memId = PersonInfo[i].memId;
                            name = PersonInfo[i].name;
                            phone = PersonInfo[i].phone;
                        }
                        else
                        {
                            memId += "," + PersonInfo[i].memId;
                            name += "," + PersonInfo[i].name;
                            phone += "," + PersonInfo[i].phone;
                        }
                    }


                    // Looks up only the Type '2' row; the table name is concatenated into the text
                    // because it cannot be bound, while the id is passed as the @ID parameter.
                    string sql = "select *from " + tabelname + " where ID=@ID and Type='2'";
                    DataTable ResultTable = new DataTable();
                    string result = database.ExecuteQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@ID", companyid1) }, out ResultTable);

                    // databasetool reports errors as a non-empty string rather than an exception;
                    // on a failed lookup the method stops, so it never inserts or updates on the
                    // strength of an unknown result.
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyExternalContactPersonInfo:" + result);
                        }
                        return;
                    }
                    if (ResultTable.Rows.Count == 0)
                    {
                        SQLiteParameter[] parameters = null;

                        // Seven values are passed positionally: the company id, an empty slot, the
                        // joined ids, the joined names, the type "2" and two more empty slots.
                        // ConstructGroupAndCompanyAdressMemberInfo hands back sql and parameters
                        // through ref before they are executed.
                        ConstructGroupAndCompanyAdressMemberInfo(tabelname, ref sql, ref parameters, new string[] { companyid1, "", memId, name, "2", "", "" });
                        result = database.ExecuteNonQuery(sql, parameters);

                        if (!string.IsNullOrEmpty(result) && Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyExternalContactPersonInfo:" + result);
                        }
                    }
                    else
                    {
                        // An existing row keeps its other columns; only MemberID and MemberName
                        // are replaced, and they are replaced by the new lists as a whole, not
                        // merged with the old ones.
                        sql = "update " + tabelname + " set MemberID=@MemberID,MemberName=@MemberName where ID=@ID and Type='2'";
                        result = database.ExecuteNonQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@MemberID", memId), new SQLiteParameter("@MemberName", name), new SQLiteParameter("@ID", companyid1) });

                        if (!string.IsNullOrEmpty(result) && Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyExternalContactPersonInfo:" + result);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Any exception ends the method here after optional logging, so the caller gets no
                // signal of it.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyExternalContactPersonInfo:" + ee.Message);
                }
            }
        }
        /// <summary>
        /// Adds the members stored in the company's Type '1' row to Info, keyed by member id with
        /// the member name as value. Info is extended rather than replaced, so callers can gather
        /// several companies into one dictionary; keys already present keep their values.
        /// </summary>
        public static void GetCompanyConcerdPersonInfo(string tabelname, databasetool database, string companyid1, ref Dictionary<string, string> Info)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    DataTable ResultTable = new DataTable();
                    string sql = "select *from " + tabelname + " where ID=@ID and Type='1'";
                    string result = database.ExecuteQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@ID", companyid1) }, out ResultTable);

                    if (!string.IsNullOrEmpty(result))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetCompanyConcerdPersonInfo:" + result);
                        }
                        return;
                    }
                    if (ResultTable.Rows.Count > 0)
                    {

                        // Only the first matching row is read; any further Type '1' rows for the
                        // same id are ignored.
                        string MemberID = ResultTable.Rows[0]["MemberID"].ToString();
                        string MemberName = ResultTable.Rows[0]["MemberName"].ToString();

                        // Both lists must be non-empty before splitting, so a row with ids but no
                        // names adds nothing.
                        if (!string.IsNullOrEmpty(MemberID) && !string.IsNullOrEmpty(MemberName))
                        {
                            string[] arrMemid = MemberID.Split(',');
                            string[] arrname = MemberName.Split(',');
                            // Ids and names are paired by index, so the stored lists must hold the
                            // same number of comma-separated items; "a,b" with "Ann,Bob" adds
                            // a→Ann and b→Bob.
                            for (int i = 0; i < arrMemid.Length; i++)
                            {
                                // Empty id slots, such as the middle one in "a,,b", are skipped.
                                if (!string.IsNullOrEmpty(arrMemid[i]))
                                {
                                    // The ContainsKey check keeps the first value for an id and
                                    // avoids the exception Dictionary.Add throws on a duplicate
                                    // key.
                                    if (!Info.ContainsKey(arrMemid[i]))
                                    {
                                        Info.Add(arrMemid[i], arrname[i]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetCompanyConcerdPersonInfo:" + ee.Message);
                }
            }
        }
        /// <summary>
        /// Reads the Type '2' row written by UpdateCompanyExternalContactPersonInfo back into Info,
        /// following the same rules as the Type '1' reader: first row only, ids and names paired by
        /// position, empty ids skipped and existing keys kept.
        /// </summary>
        public static void GetCompanyExternalContactPersonInfo(string tabelname, databasetool database, string companyid1, ref Dictionary<string, string> Info)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    DataTable ResultTable = new DataTable();
                    string sql = "select *from " + tabelname + " where ID=@ID and Type='2'";
                    string result = database.ExecuteQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@ID", companyid1) }, out ResultTable);

                    if (!string.IsNullOrEmpty(result))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetCompanyExternalContactPersonInfo:" + result);
                        }
                        return;
                    }
                    if (ResultTable.Rows.Count > 0)
                    {

                        string MemberID = ResultTable.Rows[0]["MemberID"].ToString();
                        string MemberName = ResultTable.Rows[0]["MemberName"].ToString();

                        if (!string.IsNullOrEmpty(MemberID) && !string.IsNullOrEmpty(MemberName))
                        {
                            string[] arrMemid = MemberID.Split(',');
                            string[] arrname = MemberName.Split(',');
                            for (int i = 0; i < arrMemid.Length; i++)
                            {
                                if (!string.IsNullOrEmpty(arrMemid[i]))
                                {
                                    if (!Info.ContainsKey(arrMemid[i]))
                                    {
                                        Info.Add(arrMemid[i], arrname[i]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetCompanyExternalContactPersonInfo:" + ee.Message);
                }
            }
        }



        /// <summary>
        /// Builds the 13-column insert for one department row of the company address book and
        /// returns it with its parameters through sql and parameters. The parameter names carry a 1
        /// suffix and must match the placeholders in the statement text exactly.
        /// </summary>
        private static void ConstructCompanyAdressBook(string tabelname, ref string sql, ref SQLiteParameter[] parameters, string[] paravalue = null)
        {
            sql = "Insert into " + tabelname + " (CompanyID,DepartmentID,ManagerId,name,ManagerName,parentId,GetMemberFinished,GetSubdepartment,deptIdPath,MemberID,MemberNickName,MemberRealName,phone)  VALUES(@CompanyID1, @DepartmentID1,@ManagerId1,@name1,@ManagerName1,@parentId1,@GetMemberFinished1,@GetSubdepartment1,@deptIdPath1,@MemberID1,@MemberNickName1,@MemberRealName1,@phone1)";
            parameters = new SQLiteParameter[13];
            // A null or short paravalue array yields a row of empty strings instead of an index
            // error; elements beyond the thirteenth are ignored.
            if (paravalue == null || paravalue.Length < 13)
            {
                parameters[0] = new SQLiteParameter("@CompanyID1", "");
                parameters[1] = new SQLiteParameter("@DepartmentID1", "");
                parameters[2] = new SQLiteParameter("@ManagerId1", "");
                parameters[3] = new SQLiteParameter("@name1", "");
                parameters[4] = new SQLiteParameter("@ManagerName1", "");
                parameters[5] = new SQLiteParameter("@parentId1", "");
                parameters[6] = new SQLiteParameter("@GetMemberFinished1", "");
                parameters[7] = new SQLiteParameter("@GetSubdepartment1", "");
                parameters[8] = new SQLiteParameter("@deptIdPath1", "");
                parameters[9] = new SQLiteParameter("@MemberID1", "");
                parameters[10] = new SQLiteParameter("@MemberNickName1", "");
                parameters[11] = new SQLiteParameter("@MemberRealName1", "");
                parameters[12] = new SQLiteParameter("@phone1", "");
            }
            else
            {
                // Values are taken strictly by position in the column order of the insert, index 0
                // CompanyID, 1 DepartmentID and so on up to 12 phone, so callers must keep that
                // order.
                parameters[0] = new SQLiteParameter("@CompanyID1", paravalue[0]);
                parameters[1] = new SQLiteParameter("@DepartmentID1", paravalue[1]);
                parameters[2] = new SQLiteParameter("@ManagerId1", paravalue[2]);
                parameters[3] = new SQLiteParameter("@name1", paravalue[3]);
                parameters[4] = new SQLiteParameter("@ManagerName1", paravalue[4]);
                parameters[5] = new SQLiteParameter("@parentId1", paravalue[5]);
                parameters[6] = new SQLiteParameter("@GetMemberFinished1", paravalue[6]);
                parameters[7] = new SQLiteParameter("@GetSubdepartment1", paravalue[7]);
                parameters[8] = new SQLiteParameter("@deptIdPath1", paravalue[8]);
                parameters[9] = new SQLiteParameter("@MemberID1", paravalue[9]);
                parameters[10] = new SQLiteParameter("@MemberNickName1", paravalue[10]);
                parameters[11] = new SQLiteParameter("@MemberRealName1", paravalue[11]);
                parameters[12] = new SQLiteParameter("@phone1", paravalue[12]);

            }

        }
        /// <summary>
        /// Replaces the whole address book of companyid1 with one row per department in info. The
        /// delete runs first and each insert is then executed separately, so a failing insert
        /// leaves the rows inserted before it in place.
        /// </summary>
        public static void UpdateCompanyAdressBook(string tabelname, databasetool database, string companyid1, Dictionary<string, Func.SubCompanyStructure> info)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // All existing rows for the company are removed before anything is inserted,
                    // so departments absent from info disappear from the table.
                    string sql = "delete from " + tabelname + " where CompanyID=@CompanyID";
                    string result = database.ExecuteNonQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@CompanyID", companyid1) });

                    if (!string.IsNullOrEmpty(result))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyAdressBook:" + result);
                        }
                        // If the delete fails the method returns before inserting, so old and new
                        // rows are not mixed.
                        return;
                    }
                    // This check comes after the delete, so passing null or an empty dictionary
                    // clears the company's address book.
                    if (info == null || info.Count == 0)
                    {
                        return;
                    }

                    // The dictionary key itself is not stored; the department id written is
                    // info[key].id.
                    foreach (string key in info.Keys)
                    {
                        string id = "";
                        string called = "";
                        string phone = "";
                        string name = "";

                        // Joins the department's members into four parallel lists in member order;
                        // a department with no members gets empty strings in those columns, which
                        // the readers treat as having no members.
                        if (info[key].MemberList != null && info[key].MemberList.Count > 0)
                        {
                            for (int j = 0; j < info[key].MemberList.Count; j++)
                            {
                                if (string.IsNullOrEmpty(id))
                                {
                                    id = info[key].MemberList[j].memId;
                                    called = info[key].MemberList[j].called;
                                    phone = info[key].MemberList[j].phone;
                                    name = info[key].MemberList[j].name;
                                }
                                else
                                {
                                    id += "," + info[key].MemberList[j].memId;
                                    called += "," + info[key].MemberList[j].called;
                                    phone += "," + info[key].MemberList[j].phone;
                                    name += "," + info[key].MemberList[j].name;
                                }
                            }
                        }

                        SQLiteParameter[] parameters = null;
                        // Column mapping: called goes to MemberNickName and name to
                        // MemberRealName, and both progress columns are written as "2". Readers
                        // split MemberID, MemberNickName, phone and MemberRealName on commas and
                        // pair them by index, so each member value must be free of commas for the
                        // pairing to line up.
                        ConstructCompanyAdressBook(tabelname, ref sql, ref parameters, new string[] { companyid1, info[key].id, info[key].managerId, info[key].deptName, info[key].managerName, info[key].parentId, "2", "2", info[key].deptIdPath, id, called, name, phone });
                        // A failed insert is logged and the loop moves on to the next department.
                        result = database.ExecuteNonQuery(sql, parameters);

                        if (!string.IsNullOrEmpty(result) && Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyAdressBook:" + result);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyAdressBook:" + ee.Message);
                }
            }
        }
        /// <summary>
        /// Loads one department's row into the ref outputs: nicknames into list, phones into
        /// phonelist and real names into listrealname, all keyed by member id, plus the manager id
        /// and name. Returns false only when the query fails or an exception is thrown; finding no
        /// rows counts as success and leaves every output untouched.
        /// </summary>
        public static bool GetCompanyAdressBookInOneDeaprtment(string tabelname, databasetool database, string companyid, string departmentid, ref Dictionary<string, string> list, ref string ManagerID, ref string ManagerName, ref Dictionary<string, string> phonelist, ref Dictionary<string, string> listrealname)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = "select *from " + tabelname + " where CompanyID=@CompanyID and DepartmentID=@DepartmentID";
                    DataTable ResultTable = new DataTable();
                    string result = database.ExecuteQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@CompanyID", companyid), new SQLiteParameter("@DepartmentID", departmentid) }, out ResultTable);

                    if (!string.IsNullOrEmpty(result))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetCompanyAdressBookInOneDeaprtment:" + result);
                        }
                        return false;
                    }
                    if (ResultTable.Rows.Count == 0)
                    {
                        return true;
                    }

                    // When several rows match, ManagerID and ManagerName end up holding the values
                    // of the last row.
                    for (int i = 0; i < ResultTable.Rows.Count; i++)
                    {
                        ManagerID = ResultTable.Rows[i]["ManagerId"].ToString();
                        ManagerName = ResultTable.Rows[i]["ManagerName"].ToString();
                    }
                    // Members, by contrast, are read only from the first row.
                    if (ResultTable.Rows.Count > 0)
                    {
                        string MemberNickName = ResultTable.Rows[0]["MemberNickName"].ToString();
                        string MemberID = ResultTable.Rows[0]["MemberID"].ToString();
                        string phone = ResultTable.Rows[0]["phone"].ToString();
                        string MemberRealName = ResultTable.Rows[0]["MemberRealName"].ToString();
                        // The four split lists are expected to hold the same number of items; an
                        // index past the end of a shorter list throws, and the catch then returns
                        // false.
                        string[] arrphone = phone.Split(',');
                        if (!string.IsNullOrEmpty(MemberID))
                        {
                            string[] arrMemid = MemberID.Split(',');
                            string[] arrname = MemberNickName.Split(',');
                            string[] arrRealName = MemberRealName.Split(',');
                            for (int i = 0; i < arrMemid.Length; i++)
                            {
                                if (!string.IsNullOrEmpty(arrMemid[i]))
                                {
                                    // A member already in list is skipped entirely, and phonelist
                                    // and listrealname are only added to alongside list, so the
                                    // three dictionaries stay keyed by the same ids. A key present
                                    // in phonelist but not in list would make Add throw and end
                                    // the method with false.
                                    if (!list.ContainsKey(arrMemid[i]))
                                    {
                                        list.Add(arrMemid[i], arrname[i]);

                                        phonelist.Add(arrMemid[i], arrphone[i]);
                                        listrealname.Add(arrMemid[i], arrRealName[i]);
                                    }
                                }
                            }
                        }
                    }
                    return true;
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetCompanyAdressBookInOneDeaprtment:" + ee.Message);
                }
                return false;
            }
        }
        /// <summary>
        /// Gathers a company's whole address book across all its department rows: each department's
        /// manager goes into the ManagerID and ManagerName lists and members into the three
        /// id-keyed dictionaries. Returns true when there are no rows or all were read, false on a
        /// query error or exception; after an exception the outputs keep whatever was added before
        /// it.
        /// </summary>
        public static bool GetCompanyAdressBook(string tabelname, databasetool database, string companyid, ref Dictionary<string, string> list, ref List<string> ManagerID, ref List<string> ManagerName, ref Dictionary<string, string> phonelist, ref Dictionary<string, string> listrealname)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = "select *from " + tabelname + " where CompanyID=@CompanyID";
                    DataTable ResultTable = new DataTable();
                    string result = database.ExecuteQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@CompanyID", companyid) }, out ResultTable);

                    if (!string.IsNullOrEmpty(result))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetCompanyAdressBook:" + result);
                        }
                        return false;
                    }
                    if (ResultTable.Rows.Count == 0)
                    {
                        return true;
                    }

                    for (int i = 0; i < ResultTable.Rows.Count; i++)
                    {
                        string DepartmentID = ResultTable.Rows[i]["DepartmentID"].ToString();
                        string MemberNickName = ResultTable.Rows[i]["MemberNickName"].ToString();
                        string MemberID = ResultTable.Rows[i]["MemberID"].ToString();



                        string ManagerID1 = ResultTable.Rows[i]["ManagerId"].ToString();
                        string ManagerName1 = ResultTable.Rows[i]["ManagerName"].ToString();

                        string phone = ResultTable.Rows[i]["phone"].ToString();
                        string MemberRealName = ResultTable.Rows[i]["MemberRealName"].ToString();
                        // Managers are appended per row in row order and only when the id is
                        // non-empty, which keeps the two lists the same length; a manager heading
                        // two departments appears twice.
                        if (!string.IsNullOrEmpty(ManagerID1))
                        {
                            ManagerID.Add(ManagerID1);
                            ManagerName.Add(ManagerName1);
                        }


                        if (!string.IsNullOrEmpty(MemberID))
                        {
                            string[] arrMemid = MemberID.Split(',');
                            string[] arrname = MemberNickName.Split(',');
                            string[] arrphone = phone.Split(',');
                            string[] arrRealName = MemberRealName.Split(',');
                            for (int j = 0; j < arrMemid.Length; j++)
                            {
                                if (!string.IsNullOrEmpty(arrMemid[j]))
                                {
                                    // A member listed in several departments is recorded once,
                                    // with the nickname, phone and real name from the first row
                                    // that lists them.
                                    if (!list.ContainsKey(arrMemid[j]))
                                    {
                                        list.Add(arrMemid[j], arrname[j]);

                                        phonelist.Add(arrMemid[j], arrphone[j]);
                                        listrealname.Add(arrMemid[j], arrRealName[j]);
                                    }
                                }
                            }
                        }
                    }
                    return true;
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetCompanyAdressBook:" + ee.Message);
                }
                return false;
            }
        }



        /// <summary>
        /// Pairs a member or group id with a robot id, a type, a count and a message id, all held
        /// as strings; the "0" defaults are always overwritten by the single constructor.
        /// </summary>
        public class WeiDuRecord
        {
            public string MemidOrGroupID = "";
            public string RobotID = "";
            public string Type = "0";
            public string Cout = "0";
            public string MsgID = "";
            public WeiDuRecord(string MemidOrGroupID1, string RobotID1, string Type1, string cout1, string MsgID1)
            {
                MemidOrGroupID = MemidOrGroupID1;
                RobotID = RobotID1;
                Type = Type1;
                Cout = cout1;
                MsgID = MsgID1;
            }
        }
        /// <summary>
        /// Holds one robot message; Robotname and answerurl are not set by the constructor and stay
        /// null until assigned, while OutUrl and flowApplicationFormId default to empty strings
        /// when omitted.
        /// </summary>
        public class RobotChatRecord
        {
            public string pubActId;
            public string RobotID;
            public string Record;
            public string MsgId;
            public int SendType;
            public string OutUrl;

            public string Robotname;
            public string answerurl;
            public string flowApplicationFormId;
            public RobotChatRecord(string pubActId1, string RobotID1, string Record1, string MsgId1, int SendType1, string OutUrl1 = "", string flowApplicationFormId1 = "")
            {
                pubActId = pubActId1;
                RobotID = RobotID1;
                Record = Record1;
                MsgId = MsgId1;
                SendType = SendType1;
                OutUrl = OutUrl1;
                flowApplicationFormId = flowApplicationFormId1;
            }
        }
        /// <summary>
        /// One message in a person-to-person chat; success is a string here, unlike the int in
        /// ChatRecord, and the constructor always overwrites its "1" default.
        /// </summary>
        public class PersonChatRecord
        {
            public string Memid;
            public string Record;
            public string MsgId;
            public int SendType;
            public string success = "1";
            public PersonChatRecord(string Memid1, string Record1, string MsgId1, int SendType1, string success1)
            {
                Memid = Memid1;
                Record = Record1;
                MsgId = MsgId1;
                SendType = SendType1;
                success = success1;
            }
        }
        /// <summary>
        /// One group chat message with sender and mention fields; the constructor takes sender and
        /// SenderName before the record text and message id, an order that differs from the field
        /// order.
        /// </summary>
        public class GroupChatRecord
        {
            public string GroupId;
            public string Record;
            public string MsgId;
            public string sender;
            public string SenderName;
            public string success = "1";
            public string AtItem = "";
            public string AtItemMemid = "";
            public string AtMySelf = "";
            public GroupChatRecord(string GroupId1,string sender1,string SenderName1, string Record1, string MsgId1, string success1, string AtItem1, string AtItemMemid1, string AtMySelf1)
            {
                GroupId = GroupId1;
                Record = Record1;
                MsgId = MsgId1;
                sender = sender1;
                SenderName = SenderName1;
                success = success1;
                AtItem = AtItem1;
                AtItemMemid = AtItemMemid1;
                AtMySelf = AtMySelf1;
            }
        }
        /// <summary>
        /// Flat holder for one latest-record entry with a parent and a child id and name; every
        /// field is set from the constructor in the same order as its parameters.
        /// </summary>
        public class LatestRecord
        {
            public string Type;
            public string Parentid;
            public string ParentName;
            public string SonId;
            public string SonName;
            public string Record;
            public string Standby1Type;
            public string Additional;
            public string MsgId;
            public LatestRecord(string Type1, string Parentid1, string ParentName1, string SonId1, string SonName1, string Record1, string Standby1Type1, string Additional1, string MsgId1)
            {
                Type = Type1;
                Parentid = Parentid1;
                ParentName = ParentName1;
                SonId = SonId1;
                SonName = SonName1;
                Record = Record1;
                Standby1Type = Standby1Type1;
                Additional = Additional1;
                MsgId = MsgId1;
            }
        }
        /// <summary>
        /// Chat message with fields covering the robot, person and group record types; the codes on
        /// RecordType1 and success give the meaning of their values.
        /// </summary>
        public class ChatRecord
        {

            public int RecordType1;//未知应用1，群聊天记录2,未知应用3,会话记录通知消息0,机器人通知消息4 链接消息5
            public string chattime = "";//聊天时间
            public string chatrecord = "";//聊天内容
            public string OutUrl = "";//操作链接url 
            public string sender = "";
            public string SenderName = "";
            public string MsgID = "";//消息标识Id
            public int success = 1;//0发送中 1发送成功 3发送失败
            public string NewMsgId = "";//2.0的消息ID
            public string Robotname = "";//机器人消息
            public string Answerurl = "";//答案推送链接
            public string AtItem = "";// @All
            public string AtItemMemid = "";//@All
            public string AtMySelf = "";//@我

            /// <summary>
            /// Short form for messages without sender or mentions: sender, SenderName, the three
            /// mention fields, Robotname and Answerurl keep their empty-string defaults.
            /// </summary>
            public ChatRecord(int RecordType11, string chattime11, string chatrecord11, string OutUrl1, string MsgID1, int success1, string NewMsgId1)
            {
                RecordType1 = RecordType11;
                chattime = chattime11;
                chatrecord = chatrecord11;
                OutUrl = OutUrl1;
                MsgID = MsgID1;
                success = success1;
                NewMsgId = NewMsgId1;
            }
            /// <summary>
            /// Full form that also sets sender and mention fields; Robotname and Answerurl still
            /// stay empty unless assigned afterwards.
            /// </summary>
            public ChatRecord(int RecordType11, string chattime11, string chatrecord11, string OutUrl1, string sender1, string SenderName1, string MsgID1, int success1, string NewMsgId1, string AtItem1, string AtItemMemid1, string AtMySelf1)
            {
                RecordType1 = RecordType11;
                chattime = chattime11;
                chatrecord = chatrecord11;
                OutUrl = OutUrl1;
                sender = sender1;
                SenderName = SenderName1;
                MsgID = MsgID1;
                success = success1;
                NewMsgId = NewMsgId1;
                AtItem = AtItem1;
                AtItemMemid = AtItemMemid1;
                AtMySelf = AtMySelf1;
            }
        }




        //上次数据获取状态
        public class DataFlag
        {
            /// <summary>
            /// Every flag starts as "0" when the parameterless constructor is used.
            /// </summary>
            public string GetSpecialConcerdFlag = "0";
            public string GetMyFriendFlag = "0";
            public string GetMyGroupFlag = "0";
            public string GetMyConcerdCompanyFlag = "0";

            public string GetFirstMenuFlag = "0";
            public DataFlag()
            {

            }
            /// <summary>
            /// Copies four of the flags from tt, turning "2" into "1" and leaving other values
            /// unchanged; a GetMyFriendFlag of "2" becomes "1" while "0" stays "0".
            /// GetFirstMenuFlag is not copied and keeps "0", and a null tt throws
            /// NullReferenceException.
            /// </summary>
            public DataFlag(solnotra.Tool.XmlHelper4.DataFlag tt)
            {
                GetSpecialConcerdFlag = tt.GetSpecialConcerdFlag;
                if (tt.GetSpecialConcerdFlag == "2")
                {
                    GetSpecialConcerdFlag = "1";
                }
                GetMyFriendFlag = tt.GetMyFriendFlag;
                if (tt.GetMyFriendFlag == "2")
                {
                    GetMyFriendFlag = "1";
                }

                GetMyGroupFlag = tt.GetMyGroupFlag;
                if (tt.GetMyGroupFlag == "2")
                {
                    GetMyGroupFlag = "1";
                }
                GetMyConcerdCompanyFlag = tt.GetMyConcerdCompanyFlag;
                if (tt.GetMyConcerdCompanyFlag == "2")
                {
                    GetMyConcerdCompanyFlag = "1";
                }
            }
        }
        /// <summary>
        /// 信息
        /// </summary>
        public class DatsbaseConcerdInfo
        {

            public string pubActId;
            public string pubActName;
            public string ModuleCout;
            public string ModuleName;
            public string ModuleCode;
            public string ModuleUrl;
            public string EnableRemote;
            public string FirstShortCode;
            public string FullAmount;
            public string ChatContent;
            public string ChatTime;
            public string classfiy;
            /// <summary>
            /// In the parameter list classfiy follows ModuleUrl and FirstShortCode comes last,
            /// which differs from the field order, so callers must follow the parameter order.
            /// </summary>
            public DatsbaseConcerdInfo(string pubActId1, string pubActName1, string ModuleCout1, string ModuleName1, string ModuleCode1, string ModuleUrl1, string classfiy1,
                string EnableRemote1, string FullAmount1, string ChatContent1, string ChatTime1, string FirstShortCode1)
            {
                pubActId = pubActId1;
                pubActName = pubActName1;
                ModuleCout = ModuleCout1;
                ModuleName = ModuleName1;
                ModuleCode = ModuleCode1;
                ModuleUrl = ModuleUrl1;
                EnableRemote = EnableRemote1;
                FullAmount = FullAmount1;
                ChatContent = ChatContent1;
                ChatTime = ChatTime1;
                classfiy = classfiy1;
                FirstShortCode = FirstShortCode1;
            }
        }
        /// <summary>
        /// 群信息
        /// </summary>
        private class GroupPersonInfo
        {
            public string MemidOrGroupID;
            public string NickName;
            public string NoteName;
            public string ChatTime;
            public string ChatContent;
            public string ChatType;
            public string NotDisturb;
            public string TopTime;
            /// <summary>
            /// Reads the eight columns by name from the row; a missing column makes the DataRow
            /// indexer throw ArgumentException, and DBNull values become empty strings through
            /// ToString.
            /// </summary>
            public GroupPersonInfo(DataRow dt)
            {
                MemidOrGroupID = dt["MemidOrGroupID"].ToString();
                NickName = dt["NickName"].ToString();
                NoteName = dt["NoteName"].ToString();
                ChatTime = dt["ChatTime"].ToString();
                ChatContent = dt["ChatContent"].ToString();
                ChatType = dt["ChatType"].ToString();
                NotDisturb = dt["NotDisturb"].ToString();
                TopTime = dt["TopTime"].ToString();
            }
            /// <summary>
            /// Builds an entry without chat data: ChatTime, ChatContent, NotDisturb and TopTime are
            /// set to empty strings.
            /// </summary>
            public GroupPersonInfo(string MemidOrGroupID1, string NickName1, string NoteName1, string ChatType1)
            {
                MemidOrGroupID = MemidOrGroupID1;
                NickName = NickName1;
                NoteName = NoteName1;
                ChatTime = "";
                ChatContent = "";
                ChatType = ChatType1;
                NotDisturb = "";
                TopTime = "";
            }
        }
    }
}

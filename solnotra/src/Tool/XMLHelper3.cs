/*
 * Keeps a company address book and related member lists in one XML document under the root
 * Application, with the sections CompanyAdressBook, ExternalContact and CompanyConcerdInfo.
 * CreatCompanyAdressBook writes the starting skeleton with XmlDocument.Save. The other methods
 * decrypt the whole file through FileEncryptDecrypt, work on an XmlDocument, and writers encrypt
 * the full InnerXml back to the same path. A company's departments are Node elements under an
 * element named a plus the company id, and each department's members sit in comma-separated
 * attributes matched by position. Most public methods hold one shared static lock for their
 * read-modify-write, and catch exceptions, logging them when Func.LogErrorWrite is set.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing.Imaging;

namespace solnotra.Tool
{ /// <summary>
    /// Xml文档类
    /// </summary>
    public class XmlHelper3
    { private static object obj = new object();

        /// <summary>
        /// Builds a new document with a declaration, the Application root and its three empty
        /// sections, then writes it to the path, replacing any file already there. A failure, such
        /// as a missing folder, is only logged.
        /// </summary>
        public static void CreatCompanyAdressBook(string newchatpath)
        {
            try
            {
                XmlDocument newchatdoc = new XmlDocument();
                // When saving to a file path, XmlDocument.Save writes with the encoding named in
                // this declaration.
                XmlDeclaration xmldeclaration = newchatdoc.CreateXmlDeclaration("1.0", "gb2312", null);
                newchatdoc.AppendChild(xmldeclaration);
                XmlNode newchatroot = newchatdoc.CreateElement("", "Application", "");
                newchatdoc.AppendChild(newchatroot);
                XmlNode newchatttoot = newchatdoc.SelectSingleNode("Application");
                XmlElement elemstructure = newchatdoc.CreateElement("CompanyAdressBook");
                newchatttoot.AppendChild(elemstructure);
                System.Xml.XmlElement elemexternalcontact = newchatdoc.CreateElement("ExternalContact");
                newchatttoot.AppendChild(elemexternalcontact);
                System.Xml.XmlElement elemconcerd = newchatdoc.CreateElement("CompanyConcerdInfo");
                newchatttoot.AppendChild(elemconcerd);
                newchatdoc.Save(newchatpath);
            }
            catch (System.Exception e)
            {
                if (Func.LogErrorWrite) Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   CreatCompanyAdressBook:" + e.Message);
            }
        }

        /// <summary>
        /// Adds an empty company element under CompanyAdressBook if none exists, and writes the
        /// file back only in that case. It takes no lock and catches nothing, so it relies on its
        /// caller for both. A missing CompanyAdressBook section makes AppendChild throw into the
        /// caller.
        /// </summary>
        private static void CreatCompanyAdressBookNode(string path, string companyid1)
        {
            string xml = FileEncryptDecrypt.Decrypt(path);

            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.LoadXml(xml);

            XmlNode TargetNode = null;
            // With the prefix, a numeric id such as 42 gives the valid element name a42. A bare 42
            // would make CreateElement throw, because element names cannot start with a digit.
            string companyNodeName = "a" + companyid1;
            TargetNode = document.SelectSingleNode("Application/CompanyAdressBook/" + companyNodeName);
            if (TargetNode == null)
            {
                TargetNode = document.SelectSingleNode("Application/CompanyAdressBook");
                XmlElement emember = document.CreateElement(companyNodeName);
                TargetNode.AppendChild(emember);
                FileEncryptDecrypt.Encrypt(path, document.InnerXml);

            }
        }


        private static void CreatCompanyConcerdPersonNode(string path, string companyid1)
        {
            string xml = FileEncryptDecrypt.Decrypt(path);

            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);

            XmlNode TargetNode = null;
            string companyNodeName = "a" + companyid1;
            TargetNode = document.SelectSingleNode("Application/CompanyConcerdInfo/" + companyNodeName);
            if (TargetNode == null)
            {
                TargetNode = document.SelectSingleNode("Application/CompanyConcerdInfo");
                XmlElement emember = document.CreateElement(companyNodeName);
                TargetNode.AppendChild(emember);
                FileEncryptDecrypt.Encrypt(path, document.InnerXml);
            }
        }

        /// <summary>
        /// Adds one member to every Node of the company whose DepartmentID matches, under the
        /// shared lock. If the department has no members yet, or clear is true, the id and nickname
        /// lists become just MemberID1 and MemberNickName1 and the phone and real-name lists are
        /// emptied. Otherwise the id and nickname are appended. GetMemberFinished is stored as
        /// given either way. A missing company element makes the ChildNodes lookup throw; this is
        /// logged and nothing is written.
        /// </summary>
        public static void AddNewMemberToCompanyAdress(string path, string companyid1, string DepartmentID, string GetMemberFinished, string MemberID1, string MemberNickName1, bool clear)
        {
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);

                    System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                    document.LoadXml(xml);

                    string companyNodeName = "a" + companyid1;
                    XmlNode TargetNode = document.SelectSingleNode("Application/CompanyAdressBook/" + companyNodeName);

                    // Each child is cast to XmlElement below, so a text or comment child under the
                    // company element makes the cast throw and aborts the whole update.
                    XmlNodeList list = document.SelectSingleNode("Application/CompanyAdressBook/" + companyNodeName).ChildNodes;
                    System.Xml.XmlElement emember = document.CreateElement("Node");

                    string MemberID = "";
                    string MemberNickName = "";
                    string phone = "";
                    string MemberRealName = "";
                    foreach (XmlNode child in list)
                    {
                        XmlElement e = (XmlElement)child;
                        string nodeDepartmentID = e.GetAttribute("DepartmentID");
                        if (nodeDepartmentID == DepartmentID)
                        {
                            MemberID = e.GetAttribute("MemberID");
                            MemberNickName = e.GetAttribute("MemberNickName");
                            phone = e.GetAttribute("phone");
                            MemberRealName = e.GetAttribute("MemberRealName");
                            // GetAttribute returns an empty string for a missing attribute, so a
                            // Node that never had members takes this branch.
                            if (string.IsNullOrEmpty(MemberID))
                            {
                                MemberID = MemberID1;
                                MemberNickName = MemberNickName1;
                                phone = "";
                                MemberRealName = "";
                            }
                            else
                            {
                                if (clear)
                                {
                                    MemberID = MemberID1;
                                    MemberNickName = MemberNickName1;
                                    phone = "";
                                    MemberRealName = "";
                                }
                                else
                                {
                                    // Appends only when the stored list does not already end in a
                                    // comma. For example, a stored MemberID of 5,8 and a MemberID1
                                    // of 9 give 5,8,9.
                                    if (MemberID[MemberID.Length - 1] != ',')
                                    {
                                        MemberID = MemberID + "," + MemberID1;
                                    }
                                    if (MemberNickName[MemberNickName.Length - 1] != ',')
                                    {
                                        MemberNickName = MemberNickName + "," + MemberNickName1;
                                    }
                                }

                            }

                            // No phone or real name is given here, so those lists are padded with
                            // empty entries to keep them as long as the MemberID list.
                            int count = MemberID.Split(',').Length;
                            // Example: after appending, MemberID 5,8,9 counts 3 entries, and a
                            // stored phone list "130,131" becomes "130,131," with an empty third
                            // entry. After a reset, the empty phone list counts as one entry and
                            // stays empty.
                            e.SetAttribute("phone", PadList(phone, count));
                            e.SetAttribute("MemberRealName", PadList(MemberRealName, count));
                            e.SetAttribute("MemberID", MemberID);
                            e.SetAttribute("MemberNickName", MemberNickName);
                            e.SetAttribute("GetMemberFinished", GetMemberFinished);

                        }
                    }

                    // The whole document is written back once, after every matching Node has been
                    // changed, even when no DepartmentID matched.
                    FileEncryptDecrypt.Encrypt(path, document.InnerXml);
                }
            }
            catch (System.Exception e)
            {
                if (Func.LogErrorWrite) Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   AddNewMemberToCompanyAdress:" + e.Message);
            }
        }

        /// <summary>
        /// Appends commas until splitting on commas yields count entries. A list that already has
        /// that many entries, or more, is returned unchanged. An empty string already counts as one
        /// entry, so PadList("", 3) returns ",," with three empty entries. The value must not be
        /// null.
        /// </summary>
        private static string PadList(string value, int count)
        {
            int have = value.Split(',').Length;
            while (have < count)
            {
                value += ",";
                have++;
            }
            return value;
        }

        /// <summary>
        /// Reads every department Node of the company into list, keyed by DepartmentID, rebuilding
        /// its members from the comma-separated attributes by position. Returns false without
        /// touching list when the company element is missing. Any exception is logged and also
        /// gives false, with entries added before it kept in list. A DepartmentID already present
        /// in list, including one from an earlier call, makes Dictionary.Add throw.
        /// </summary>
        public static bool GetCompanyAdressBook(string path, string companyid, ref Dictionary<string, Func.SubCompanyStructure> list)
        {
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);

                    System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                    document.LoadXml(xml);

                    string companyNodeName = "a" + companyid;
                    XmlNode TargetNode = document.SelectSingleNode("Application/CompanyAdressBook/" + companyNodeName);
                    if (TargetNode == null)
                    {
                        return false;
                    }
                    XmlNodeList departmentNodes = document.SelectSingleNode("Application/CompanyAdressBook/" + companyNodeName).ChildNodes;
                    foreach (XmlNode node in departmentNodes)
                    {
                        XmlElement e = (XmlElement)node;

                        string DepartmentID = e.GetAttribute("DepartmentID");
                        string ManagerId = e.GetAttribute("ManagerId");
                        string name = e.GetAttribute("name");
                        string ManagerName = e.GetAttribute("ManagerName");
                        string parentId = e.GetAttribute("parentId");
                        string GetMemberFinished = e.GetAttribute("GetMemberFinished");
                        string MemberNickName = e.GetAttribute("MemberNickName");
                        string GetSubdepartment = e.GetAttribute("GetSubdepartment");
                        string MemberID = e.GetAttribute("MemberID");
                        string deptIdPath = e.GetAttribute("deptIdPath");
                        string phone = e.GetAttribute("phone");
                        string MemberRealName = e.GetAttribute("MemberRealName");

                        Func.SubCompanyStructure SubCompanyStructure = new Func.SubCompanyStructure(DepartmentID, parentId, ManagerId, ManagerName, GetMemberFinished, GetSubdepartment, name, deptIdPath);
                        // MemberList is always created, so a department without members gets an
                        // empty list rather than null.
                        SubCompanyStructure.MemberList = new List<Func.PersonInDepartment>();
                        if (!string.IsNullOrEmpty(MemberID))
                        {
                            //读取人员信息
                            string[] MemberIDList = MemberID.Split(',');
                            string[] MemberNickNameList = MemberNickName.Split(',');
                            string[] phoneList = phone.Split(',');
                            string[] MemberRealNameList = MemberRealName.Split(',');
                            // The nickname, phone and real-name lists must have at least as many
                            // entries as MemberID, or indexing throws and the method returns
                            // false. Empty ids, such as one left by a trailing comma, are skipped
                            // but keep their position, so entry i of every list still belongs to
                            // the same member.
                            for (int i = 0; i < MemberIDList.Length; i++)
                            {
                                if (!string.IsNullOrEmpty(MemberIDList[i]))
                                {
                                    Func.PersonInDepartment SubPersonInDepartment =
                                        new Func.PersonInDepartment(MemberIDList[i], MemberNickNameList[i], phoneList[i], MemberRealNameList[i]);
                                    // Every member gets the same bundled image resource.
                                    SubPersonInDepartment.img = global::solnotra.Properties.Resources.yong_hu_tou_xiang_xiao;

                                    SubCompanyStructure.MemberList.Add(SubPersonInDepartment);
                                }
                            }
                        }

                        list.Add(DepartmentID, SubCompanyStructure);

                    }
                    return true;
                }
            }
            catch (System.Exception e)
            {
                if (Func.LogErrorWrite) Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GetCompanyAdressBook:" + e.Message);
                return false;
            }
        }


        /// <summary>
        /// Flattens the members of all the company's departments into three dictionaries keyed by
        /// member id: nickname, phone and real name. A member listed in several departments is
        /// added once, with the values from the first department in document order. Ids already in
        /// list from earlier calls are skipped too. Non-empty ManagerId values from every Node are
        /// added to ManagerID with no duplicate check. Returns false when the company element is
        /// missing or after a logged exception.
        /// </summary>
        public static bool GetCompanyAdressBook(string path, string companyid, ref Dictionary<string, string> list, ref List<string> ManagerID, ref Dictionary<string, string> phonelist, ref Dictionary<string, string> listrealname)
        {
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);

                    System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                    document.LoadXml(xml);

                    string companyNodeName = "a" + companyid;
                    XmlNode TargetNode = document.SelectSingleNode("Application/CompanyAdressBook/" + companyNodeName);
                    if (TargetNode == null)
                    {
                        return false;
                    }
                    XmlNodeList departmentNodes = document.SelectSingleNode("Application/CompanyAdressBook/" + companyNodeName).ChildNodes;
                    foreach (XmlNode node in departmentNodes)
                    {
                        XmlElement e = (XmlElement)node;
                        string DepartmentID = e.GetAttribute("DepartmentID");
                        string MemberNickName = e.GetAttribute("MemberNickName");
                        string MemberID = e.GetAttribute("MemberID");
                        string ManagerId = e.GetAttribute("ManagerId");
                        string phone = e.GetAttribute("phone");
                        string MemberRealName = e.GetAttribute("MemberRealName");
                        if (!string.IsNullOrEmpty(ManagerId))
                        {
                            ManagerID.Add(ManagerId);
                        }
                        if (!string.IsNullOrEmpty(MemberID))
                        {
                            string[] MemberIDList = MemberID.Split(',');
                            string[] MemberNickNameList = MemberNickName.Split(',');
                            string[] phones = phone.Split(',');
                            string[] MemberRealNameList = MemberRealName.Split(',');
                            for (int i = 0; i < MemberIDList.Length; i++)
                            {
                                if (!string.IsNullOrEmpty(MemberIDList[i]))
                                {
                                    // Only list is checked for the key. If phonelist or
                                    // listrealname already holds a key that list lacks, their Add
                                    // throws and the method returns false.
                                    if (!list.ContainsKey(MemberIDList[i]))
                                    {
                                        list.Add(MemberIDList[i], MemberNickNameList[i]);
                                        phonelist.Add(MemberIDList[i], phones[i]);
                                        listrealname.Add(MemberIDList[i], MemberRealNameList[i]);
                                    }
                                }
                            }
                        }
                    }
                    return true;
                }
            }
            catch (System.Exception e)
            {
                if (Func.LogErrorWrite) Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GetCompanyAdressBookInOneDeaprtment:" + e.Message);
                return false;
            }

        }

        /// <summary>
        /// Like the overload above, but reads members from one department only. Manager ids are
        /// gathered from every Node of the company.
        /// </summary>
        public static bool GetCompanyAdressBookInOneDeaprtment(string path, string companyid, string departmentid, ref Dictionary<string, string> list, ref List<string> ManagerID, ref Dictionary<string, string> phonelist, ref Dictionary<string, string> listrealname)
        {
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);

                    System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                    document.LoadXml(xml);

                    string companyNodeName = "a" + companyid;
                    XmlNode TargetNode = document.SelectSingleNode("Application/CompanyAdressBook/" + companyNodeName);
                    if (TargetNode == null)
                    {
                        return false;
                    }
                    XmlNodeList departmentNodes = document.SelectSingleNode("Application/CompanyAdressBook/" + companyNodeName).ChildNodes;
                    bool found = false;
                    foreach (XmlNode node in departmentNodes)
                    {
                        XmlElement e = (XmlElement)node;

                        string DepartmentID = e.GetAttribute("DepartmentID");
                        string ManagerId = e.GetAttribute("ManagerId");
                        string phone = e.GetAttribute("phone");
                        string MemberRealName = e.GetAttribute("MemberRealName");
                        if (!string.IsNullOrEmpty(ManagerId))
                        {
                            ManagerID.Add(ManagerId);
                        }
                        if (DepartmentID == departmentid && !found)
                        {
                            string MemberNickName = e.GetAttribute("MemberNickName");
                            string MemberID = e.GetAttribute("MemberID");


                            string[] phones = phone.Split(',');
                            if (!string.IsNullOrEmpty(MemberID))
                            {
                                string[] MemberIDList = MemberID.Split(',');
                                string[] MemberNickNameList = MemberNickName.Split(',');
                                string[] MemberRealNameList = MemberRealName.Split(',');
                                for (int i = 0; i < MemberIDList.Length; i++)
                                {
                                    if (!string.IsNullOrEmpty(MemberIDList[i]))
                                    {
                                        if (!list.ContainsKey(MemberIDList[i]))
                                        {
                                            list.Add(MemberIDList[i], MemberNickNameList[i]);
                                            phonelist.Add(MemberIDList[i], phones[i]);
                                            listrealname.Add(MemberIDList[i], MemberRealNameList[i]);
                                        }
                                    }
                                }
                            }
                            // Only the first Node with this DepartmentID is read; later Nodes with the
                            // same id are ignored.
                            found = true;

                        }
                    }
                    // Returns true even when no Node has the requested DepartmentID, leaving the
                    // member dictionaries unchanged. Only a missing company element or an
                    // exception gives false.
                    return true;
                }
            }
            catch (System.Exception e)
            {
                if (Func.LogErrorWrite) Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GetCompanyAdressBookInOneDeaprtment:" + e.Message);
                return false;
            }

        }


        /// <summary>
        /// Replaces the stored structure of one company with the departments in info, under the
        /// shared lock. Each entry becomes a Node whose DepartmentID comes from the entry's id, not
        /// its dictionary key. GetMemberFinished and GetSubdepartment are set to 2, and the members
        /// are joined into comma-separated attributes in MemberList order. Stored departments that
        /// are absent from info are dropped.
        /// </summary>
        public static void UpdateCompanyAdressBook(string path, string companyid1, Dictionary<string, Func.SubCompanyStructure> info)
        {
            try
            {
                lock (obj)
                {
                    // Runs first so that the company element exists before it is selected below.
                    // When it has to add the element it writes the file itself, so the file is
                    // decrypted again afterwards to pick up that change.
                    CreatCompanyAdressBookNode(path, companyid1);


                    string xml = FileEncryptDecrypt.Decrypt(path);

                    System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                    document.LoadXml(xml);

                    string companyNodeName = "a" + companyid1;

                    // Taken before the clearing loop. RemoveAll empties this same element in
                    // place, so the reference stays valid for appending the new Nodes.
                    XmlNode TargetNode = document.SelectSingleNode("Application/CompanyAdressBook/" + companyNodeName);


                    XmlNodeList list = document.SelectSingleNode("Application/CompanyAdressBook").ChildNodes;
                    foreach (XmlNode node in list)
                    {
                        string name = node.Name;
                        if (node.Name == companyNodeName)
                        {
                            // RemoveAll drops the element's attributes as well as all its Node
                            // children.
                            node.RemoveAll();
                        }
                    }


                    foreach (string KEY in info.Keys)
                    {
                        //有新的然后加入
                        XmlElement emember = document.CreateElement("Node");

                        emember.SetAttribute("DepartmentID", info[KEY].id);
                        emember.SetAttribute("ManagerId", info[KEY].managerId);
                        emember.SetAttribute("name", info[KEY].deptName);
                        emember.SetAttribute("ManagerName", info[KEY].managerName);
                        emember.SetAttribute("parentId", info[KEY].parentId);
                        emember.SetAttribute("GetMemberFinished", "2");
                        emember.SetAttribute("GetSubdepartment", "2");
                        emember.SetAttribute("deptIdPath", info[KEY].deptIdPath);

                        string MemberID = "";
                        string MemberNickName = "";
                        string phone = "";
                        string MemberRealName = "";
                        // A department with a null or empty MemberList keeps all four member
                        // attributes as empty strings.
                        if (info[KEY].MemberList != null && info[KEY].MemberList.Count > 0)
                        {
                            for (int i = 0; i < info[KEY].MemberList.Count; i++)
                            {
                                if (string.IsNullOrEmpty(MemberID))
                                {
                                    MemberID = info[KEY].MemberList[i].memId;
                                    MemberNickName = info[KEY].MemberList[i].called;
                                    phone = info[KEY].MemberList[i].phone;
                                    MemberRealName = info[KEY].MemberList[i].name;
                                }
                                else
                                {
                                    // Example: members (7, n7, 130, r7) and (9, n9, empty phone,
                                    // r9) give MemberID "7,9", MemberNickName "n7,n9", phone
                                    // "130," and MemberRealName "r7,r9". An empty value still
                                    // holds its position. A value that contains a comma would
                                    // shift every later entry when read back.
                                    MemberID = MemberID + "," + info[KEY].MemberList[i].memId;
                                    MemberNickName = MemberNickName + "," + info[KEY].MemberList[i].called;
                                    phone = phone + "," + info[KEY].MemberList[i].phone;
                                    MemberRealName = MemberRealName + "," + info[KEY].MemberList[i].name;

                                }
                            }
                        }

                        emember.SetAttribute("MemberID", MemberID);
                        emember.SetAttribute("MemberNickName", MemberNickName);
                        emember.SetAttribute("MemberRealName", MemberRealName);
                        emember.SetAttribute("phone", phone);

                        // Nodes are appended in the dictionary's enumeration order.
                        TargetNode.AppendChild(emember);

                    }
                    //增加node

                    FileEncryptDecrypt.Encrypt(path, document.InnerXml);
                }
            }
            catch (System.Exception e)
            {
                if (Func.LogErrorWrite) Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyAdressBook:" + e.Message);
            }

        }

        /// <summary>
        /// Stores one member list under CompanyConcerdInfo, matched by the pubActId attribute
        /// rather than by element name. The lists are built from PersonInfo first, with each
        /// person's name stored as MemberNickName. Every Node with that pubActId is then
        /// overwritten, and a new Node is appended only when none matched. An empty PersonInfo
        /// stores empty attributes. A missing CompanyConcerdInfo section makes the ChildNodes
        /// lookup throw; this is logged and nothing is written.
        /// </summary>
        public static void UpdateCompanyConcerdPersonInfo(string path, string companyid1, List<Func.PersonConcerdCompany> PersonInfo)
        {
            try
            {
                lock (obj)
                {
                    string MemberID = "";
                    string MemberNickName = "";
                    string phone = "";
                    for (int i = 0; i < PersonInfo.Count; i++)
                    {
                        if (string.IsNullOrEmpty(MemberID))
                        {
                            MemberID = PersonInfo[i].memId;
                            MemberNickName = PersonInfo[i].name;
                            phone = PersonInfo[i].phone;
                        }
                        else
                        {
                            MemberID = MemberID + "," + PersonInfo[i].memId;
                            MemberNickName = MemberNickName + "," + PersonInfo[i].name;

                            phone = phone + "," + PersonInfo[i].phone;
                        }
                    }
                    string xml = FileEncryptDecrypt.Decrypt(path);

                    System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                    document.LoadXml(xml);

                    System.Xml.XmlNode emembernode = document.SelectSingleNode("Application/CompanyConcerdInfo");

                    XmlNodeList companyNodes = document.SelectSingleNode("Application/CompanyConcerdInfo").ChildNodes;

                    bool change = false;

                    foreach (XmlNode node in companyNodes)
                    {
                        XmlElement emember = (XmlElement)node;

                        if (emember.GetAttribute("pubActId") == companyid1)
                        {
                            emember.SetAttribute("MemberID", MemberID);
                            emember.SetAttribute("MemberNickName", MemberNickName);
                            emember.SetAttribute("phone", phone);
                            change = true;
                        }

                    }
                    if (!change)
                    {
                        //有新的人
                        System.Xml.XmlElement temp = document.CreateElement("Node");
                        temp.SetAttribute("pubActId", companyid1);
                        temp.SetAttribute("MemberID", MemberID);
                        temp.SetAttribute("MemberNickName", MemberNickName);
                        temp.SetAttribute("phone", phone);
                        emembernode.AppendChild(temp);

                    }

                    FileEncryptDecrypt.Encrypt(path, document.InnerXml);
                }
            }
            catch (System.Exception e)
            {
                if (Func.LogErrorWrite) Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyConcerdPersonInfo:" + e.Message);
            }

        }


        /// <summary>
        /// Reads the member list stored by UpdateCompanyConcerdPersonInfo for one pubActId into
        /// Info (id to nickname) and listphone (id to phone). If several Nodes share the pubActId,
        /// the last one in document order wins, because the loop keeps overwriting. There is no
        /// lock and no catch here, so decrypting or parsing errors and a missing section reach the
        /// caller.
        /// </summary>
        public static void GetCompanyConcerdPersonInfo(string path, string companyid1, ref Dictionary<string, string> Info, ref Dictionary<string, string> listphone)
        {
            string xml = FileEncryptDecrypt.Decrypt(path);

            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.LoadXml(xml);

            XmlNode TargetNode = document.SelectSingleNode("Application/CompanyConcerdInfo");
            XmlNodeList list = document.SelectSingleNode("Application/CompanyConcerdInfo").ChildNodes;

            string MemberID = "";
            string MemberNickName = "";
            string phone = "";

            foreach (XmlNode node in list)
            {
                XmlElement e = (XmlElement)node;
                if (e.GetAttribute("pubActId") == companyid1)
                {
                    MemberID = e.GetAttribute("MemberID");
                    MemberNickName = e.GetAttribute("MemberNickName");
                    phone = e.GetAttribute("phone");
                }
            }
            // Nothing is read unless both the id and nickname lists are non-empty. An empty phone
            // list works only for a single member, since splitting it yields one entry, and a
            // second member would index past it and throw.
            if (!string.IsNullOrEmpty(MemberID) && !string.IsNullOrEmpty(MemberNickName))
            {
                string[] MemberIDList = MemberID.Split(',');
                string[] MemberNickNameList = MemberNickName.Split(',');
                string[] phonelist = phone.Split(',');
                for (int i = 0; i < MemberIDList.Length; i++)
                {
                    if (!string.IsNullOrEmpty(MemberIDList[i]))
                    {
                        // An id already in Info is skipped, including a repeat within this same
                        // list, so its first position wins.
                        if (!Info.ContainsKey(MemberIDList[i]))
                        {
                            Info.Add(MemberIDList[i], MemberNickNameList[i]);
                            listphone.Add(MemberIDList[i], phonelist[i]);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Looks under CompanyConcerdInfo for the element named a plus the company id, and adds
        /// each child's MemberID and MemberNickName to PersonInfo. Returns false when that element
        /// is missing or after a logged exception. A MemberID already in PersonInfo, or one
        /// repeated among the children, makes Dictionary.Add throw, so the method returns false and
        /// keeps the entries added earlier.
        /// </summary>
        public static bool GetCompanyConcerdInfo(string path, string companyid1, Dictionary<string, string> PersonInfo)
        {
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);

                    System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                    document.LoadXml(xml);

                    string companyNodeName = "a" + companyid1;
                    XmlNode TargetNode = document.SelectSingleNode("Application/CompanyConcerdInfo/" + companyNodeName);
                    if (TargetNode == null)
                    {
                        return false;
                    }
                    XmlNodeList list = document.SelectSingleNode("Application/CompanyConcerdInfo/" + companyNodeName).ChildNodes;

                    foreach (XmlNode child in list)
                    {
                        XmlElement e = (XmlElement)child;

                        string MemberID = e.GetAttribute("MemberID");
                        string MemberNickName = e.GetAttribute("MemberNickName");

                        // Missing attributes come back as empty strings, so a child without
                        // MemberID adds an empty-string key.
                        PersonInfo.Add(MemberID, MemberNickName);
                    }
                    return true;
                }
            }
            catch (System.Exception e)
            {
                if (Func.LogErrorWrite) Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GetCompanyConcerdInfo:" + e.Message);
                return false;
            }
        }
    }
}

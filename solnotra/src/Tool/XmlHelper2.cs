/*
 * Keeps chat history in one encrypted XML file per member. The file has an Application root with
 * Robot, Person and Group sections, and each conversation is an element named "a" plus an id,
 * holding Node elements whose attributes carry the text, time, type and, where set, the link and
 * the sender. CreatChatFile lays out the directories and writes the empty skeleton. After that,
 * every add, update, delete, count and page method works the same way: it decrypts the whole file
 * with FileEncryptDecrypt.Decrypt, loads it into an XmlDocument, changes or reads it, and writes
 * back InnerXml through FileEncryptDecrypt.Encrypt. All of these hold one static lock, so file
 * access in this process runs one call at a time whichever path is passed. Every method except
 * CreatChatFile catches its own exceptions, swallowing them or logging them when
 * Func.LogErrorWrite is on, so readers then return an empty or partial list or a zero count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace solnotra.Tool
{
    /// <summary>
    /// Xml帮助类
    /// </summary>
    public static class XmlHelper2
    {

        /// <summary>
        /// The one lock taken by every file operation here, whatever path is passed, so even two
        /// different chat files are never read or written at the same moment within this process.
        /// Each method's decrypt, load, edit and encrypt sequence runs under it, so no other call
        /// here can write the file between that method's read and its write.
        /// </summary>
        private static object obj = new object();


        /// <summary>
        /// 聊天记录
        /// </summary>
        public class ChatRecord
        {
            /// <summary>
            /// One history entry as returned by the page readers. RecordType1 is the Type attribute
            /// parsed with Convert.ToInt32, chattime is the Time attribute and chatrecord is the
            /// Record text. OutUrl is the OutUrl attribute, which reads as an empty string for
            /// entries stored without one.
            /// </summary>
            public int RecordType1 = 0;
            public string chattime = "";
            public string chatrecord = "";
            public string OutUrl = "";
            /// <summary>
            /// sender and SenderName are set only through the six-argument constructor, which only
            /// the group readers use; robot and person entries keep these empty defaults.
            /// </summary>
            public string sender = "";
            public string SenderName = "";
            /// <summary>
            /// Used for robot and person entries, which store no sender details.
            /// </summary>
            public ChatRecord(int RecordType11, string chattime11, string chatrecord11, string OutUrl1)
            {
                RecordType1 = RecordType11;
                chattime = chattime11;
                chatrecord = chatrecord11;
                OutUrl = OutUrl1;
            }
            /// <summary>
            /// Used by GetGroupRecord and GetGroupRecord1, which also pass the stored Sender and
            /// SenderName attributes.
            /// </summary>
            public ChatRecord(int RecordType11, string chattime11, string chatrecord11, string OutUrl1, string sender1, string SenderName1)
            {
                RecordType1 = RecordType11;
                chattime = chattime11;
                chatrecord = chatrecord11;
                OutUrl = OutUrl1;
                sender = sender1;
                SenderName = SenderName1;
            }

        }



        //生成一个结构化的聊天记录文件
        private static void CreatChatFileContent(string newchatpath )
        {
            // Writes the starting skeleton of a chat file: a declaration naming gb2312, the
            // Application root, and its three empty sections Robot, Person and Group, which every
            // later XPath such as Application/Person/a42 starts from. CreatChatFile calls it only
            // when the .log file does not exist yet. Any exception is dropped, so the caller is
            // not told when the skeleton could not be written.
            try
            {

                    XmlDocument xmlDoc = new XmlDocument();
                    XmlDeclaration decl = xmlDoc.CreateXmlDeclaration("1.0", "gb2312", null);
                    xmlDoc.AppendChild(decl);

                    // The root element is named Application, and every XPath in the other methods
                    // begins with that name.
                    XmlNode root = xmlDoc.CreateElement("", "Application", "");
                    xmlDoc.AppendChild(root);

                    // Looks the root up again by name; it is the element appended just above.
                    XmlNode xn = xmlDoc.SelectSingleNode("Application");
                    //机器人计数 
                    XmlElement xe1 = xmlDoc.CreateElement("Robot");
                    xn.AppendChild(xe1);

                    //客户计数 
                    XmlElement xe2 = xmlDoc.CreateElement("Person");
                    xn.AppendChild(xe2);

                    //群计数 
                    XmlElement xe3 = xmlDoc.CreateElement("Group");
                    xn.AppendChild(xe3);

                   // InnerXml of the whole document includes the declaration, so the encrypted
                   // file text starts with it.
                   string address = xmlDoc.InnerXml;

                    FileEncryptDecrypt.Encrypt(newchatpath, address);             
              
            }
            catch(System.Exception ex) 
            { 
            
            }

        }

        /// <summary>
        /// 创建一个聊天记录文件的路劲
        /// </summary>
        public static   void CreatChatFile(string xmlpath , ref string newpath, string memId, ref string ChatRobotImagePath, ref string ChatPersonImagePath )
        {
            // Derives all storage locations from the folder that holds xmlpath and hands them back
            // through the ref parameters. Callers need to run it before the other methods, since
            // those read the file at newpath and expect its Application sections. Example: xmlpath
            // C:\app\conf.xml with memId 42 gives newpath C:\app\chatrecord\42.log and the image
            // folders C:\app\chatimage\robot and C:\app\chatimage\person.
            string xmlpath1 = xmlpath;
            // Cuts at the last backslash to keep only the folder part. A path with no backslash
            // makes spos -1, and Remove(-1) then throws, which this method does not catch.
            int spos = xmlpath1.LastIndexOf("\\");
            string bianji1 = xmlpath1.Remove(spos);//聊天记录文件存放目录
            newpath = Path.Combine(bianji1, "chatrecord");
            if (!Directory.Exists(newpath))
            {
                Directory.CreateDirectory(newpath);
            }
            // One log file per memId, so each member's robot, person and group conversations all
            // share that single file.
            newpath= Path.Combine(newpath,  memId + ".log");
            // An existing file is left as it is, keeping its history; only a new file gets the
            // empty skeleton.
            if (!File.Exists(newpath))
            {
                CreatChatFileContent(newpath);
            }

            // bianji1 now names the chatimage folder next to chatrecord; it is the parent of both
            // image folders built below.
            bianji1 = Path.Combine(bianji1, "chatimage");
            if (!Directory.Exists(ChatRobotImagePath))
            {
                Directory.CreateDirectory(bianji1);
            }
            
            ChatRobotImagePath = Path.Combine(bianji1, "robot");
            if (!Directory.Exists(ChatRobotImagePath))
            {
                // Directory.CreateDirectory also creates any missing parent folders, so this call
                // brings chatimage into being as well when needed.
                Directory.CreateDirectory(ChatRobotImagePath);
            }
            ChatPersonImagePath = Path.Combine(bianji1, "person");
            if (!Directory.Exists(ChatPersonImagePath))
            {
                Directory.CreateDirectory(ChatPersonImagePath);
            }
        }


        //如果接待的客户没有相关的xml记录则创建
        private static  void CreatRobotNode(string path , string  companyid1,  string robotname)
        {
            // Makes sure the two-level path Application/Robot/a<companyid1>/<robotname> exists,
            // creating the company element, the robot element or both, and writes the file only
            // when something was added. robotname is used as given, so callers pass it already
            // prefixed; AddNewRecordToRobot passes "a" plus the robot id. The "a" prefix turns an
            // id such as 1001 into the valid element name a1001, since XML names may not begin
            // with a digit.
            try
            {
                // When called from AddNewRecordToRobot, the calling thread already holds obj.
                // Monitor locks are reentrant for the same thread, so this nested lock does not
                // block.
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);

                    //节点
                    XmlNode node = null;
                    // Company ids get the same "a" prefix, so company 7 is stored as element a7.
                    string robotname3 = "a" + companyid1;

                    node = doc.SelectSingleNode("Application/Robot/" + robotname3);
                    // If the company element is missing, this branch adds it and then the robot
                    // element under it, and saves both in one write.
                    if (node == null)
                    {
                        node = doc.SelectSingleNode("Application/Robot");
                        // An id containing characters that are not allowed in an XML name makes
                        // CreateElement throw an XmlException; the empty catch below drops it and
                        // nothing is written.
                        XmlElement elementnode2 = doc.CreateElement(robotname3);
                        node.AppendChild(elementnode2);

                        node = doc.SelectSingleNode("Application/Robot/" + robotname3);
                        XmlElement elementnode22 = doc.CreateElement(robotname);
                        node.AppendChild(elementnode22);

                        string xml1 = doc.InnerXml;

                        FileEncryptDecrypt.Encrypt(path, xml1);
                    }
                    else
                    {
                        // If the company already exists, only the robot element is added, and only
                        // when missing; when both exist the file is not rewritten at all.
                        node = doc.SelectSingleNode("Application/Robot/" + robotname3 + "/" +  robotname);
                        if (node == null)
                        {
                            node = doc.SelectSingleNode("Application/Robot/" + robotname3);
                            XmlElement elementnode22 = doc.CreateElement(robotname);
                            node.AppendChild(elementnode22);

                            string xml1 = doc.InnerXml;

                            FileEncryptDecrypt.Encrypt(path, xml1);
                        }
                        //不作处理继续执行
                    }

                }
            }
            catch (System.Exception ex)
            { 
            
            }
        }

        //如果联系的客户没有相关的xml记录则创建
        private static void CreadPersonNode(string path  , string memid)
        {
            // Adds an empty a<memid> element under Application/Person when it is absent, and
            // writes the file only in that case. Unlike CreatRobotNode, it adds the "a" prefix
            // itself, so callers pass the bare member id.
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);

                    //节点
                    XmlNode node = null;
                    // For example, memid 42 gives the element a42 and the path
                    // Application/Person/a42.
                    string robotname2 = "a" + memid;
                     node = doc.SelectSingleNode("Application/Person/" + robotname2);
                    if (node == null)
                    {
                        node = doc.SelectSingleNode("Application/Person");
                        XmlElement elementnode2 = doc.CreateElement(robotname2);
                        node.AppendChild(elementnode2);

                        string xml1 = doc.InnerXml;
                        FileEncryptDecrypt.Encrypt(path, xml1);
                    }
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        //如果群没有相关的xml记录则创建
        private static void CreadGroupNode(string path , string groupid)
        {
            // Group counterpart of CreadPersonNode: it adds an empty a<groupid> element under
            // Application/Group when absent and writes only then.
            try
            {
                lock (obj)
                {

                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);

                    //节点
                    XmlNode node = null;
                    // Takes the bare group id and adds the "a" prefix here, as the group readers
                    // and writers expect.
                    string robotname2 = "a" + groupid;
                    node = doc.SelectSingleNode("Application/Group/" + robotname2);
                    if (node == null)
                    {
                        node = doc.SelectSingleNode("Application/Group");
                        XmlElement elementnode2 = doc.CreateElement(robotname2);
                        node.AppendChild(elementnode2);

                        string xml1 = doc.InnerXml;

                        FileEncryptDecrypt.Encrypt(path, xml1);
                    }
                }
            }
            catch(System.Exception ex) 
            {
                
            }
        }

        //添加聊天记录到机器人的聊天记录
        public static void AddNewRecordToRobot(string path,string companyid1 , string robotid, string chattime, string chatcontent, string Type,string outurl)
        {
            // Appends one Node with Record, Time, Type and OutUrl under
            // Application/Robot/a<companyid1>/a<robotid>. There is no duplicate check, so the same
            // message stored twice appears twice in the history. CreatRobotNode first makes sure
            // the path exists and writes the file itself; the file is then decrypted a second
            // time, so the new node goes into the version that already contains that path.
            try
            {

                lock (obj)
                {
                    //创建节点
                    string robotname2 = "a" + robotid;
                    // Passes the prefixed robot name, because CreatRobotNode does not add the
                    // prefix for the robot level.
                    CreatRobotNode(path , companyid1, robotname2);

                    // Read after CreatRobotNode so the company and robot elements it may just have
                    // written are present in this document.
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    string robotname3 = "a" + companyid1;
                    // If CreatRobotNode could not create the path, node is null here and
                    // AppendChild throws a NullReferenceException. The catch below logs it and
                    // nothing is written.
                    XmlNode node = doc.SelectSingleNode("Application/Robot/" + robotname3 + "/" + robotname2);

                    XmlElement elementnode3 = doc.CreateElement("Node");
                    elementnode3.SetAttribute("Record", chatcontent);
                    elementnode3.SetAttribute("Time", chattime);
                    elementnode3.SetAttribute("Type", Type);
                    elementnode3.SetAttribute("OutUrl", outurl);
                    // New nodes always go to the end, so document order is the order of insertion.
                    // The page readers count index 0 as the oldest stored entry.
                    node.AppendChild(elementnode3);

                    string xml1 = doc.InnerXml;
                    FileEncryptDecrypt.Encrypt(path, xml1);
                }
            }
            catch(System.Exception ex) 
            {
                // Logging depends on Func.LogErrorWrite. With it off, the error vanishes and the
                // caller gets no sign that the record was not saved.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddNewRecordToRobot:" + ex.Message);
                }
            }
        }

        //删除聊天记录机器人某公司

        public static void DeleteRecordToCompany(string path , string companyid1)
        {
            // Removes the whole a<companyid1> element, and with it every robot conversation stored
            // under that company. A missing company returns without writing; a return inside lock
            // and try still releases the lock.
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点

                    string robotname1 = "a" + companyid1;
                    // The existence check decides whether anything is written; the element is
                    // removed below through its own ParentNode.
                    XmlNode node = doc.SelectSingleNode("Application/Robot/" + robotname1);
                    if (node == null)
                    {
                        return;
                    }
                    node = doc.SelectSingleNode("Application/Robot");
                    XmlNode node2 = doc.SelectSingleNode("Application/Robot/" + robotname1);
                    node2.ParentNode.RemoveChild(node2);

                    string xml1 = doc.InnerXml;
                    FileEncryptDecrypt.Encrypt(path, xml1);
                }
            }
            catch(System.Exception ex) 
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteRecordToCompany:" + ex.Message);
                }
            }
        }

        //删除聊天记录机器人

        public static void DeleteRecordToRobot(string path, string companyid1 , string robotid)
        {
            // Removes one robot's conversation, a<robotid> under a<companyid1>, and leaves the
            // company element and its other robots in place. Nothing is written when the robot is
            // absent, and any exception is swallowed without logging.
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    string robotname2 = "a" + robotid;
                    string robotname1 = "a" + companyid1;
                    // Both ids are prefixed, matching the two levels CreatRobotNode builds.
                    XmlNode node = doc.SelectSingleNode("Application/Robot/" + robotname1 +  "/"  +  robotname2);
                    if (node == null)
                    {
                        return;
                    }
                    XmlNode node2 = doc.SelectSingleNode("Application/Robot/" + robotname1 + "/"  + robotname2);
                    node2.ParentNode.RemoveChild(node2);

                    string xml1 = doc.InnerXml;
                    FileEncryptDecrypt.Encrypt(path, xml1);
                }
            }
            catch
            {
            }
        }

        //修改机器人语音如果机器人发送的语音消息机器人点击后应该是只有语音文件名字，没有本地路径

        public static void ModifRobotVoiceRead(string path,string companyid1, string robotid, string url)
        {
            // In one robot conversation, finds the first voice entry whose file name equals the
            // file name part of url, and rewrites that entry's middle field to 1 while keeping the
            // name and the last field. Only that Node changes, and the file is written only when a
            // match is found. url may carry a full path, because only Path.GetFileName of it is
            // compared.
            try
            {
                lock (obj)
                {
                    string robotname1 = "a" + robotid;
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    string robotname3 = "a" + companyid1;
                    // If the company or robot element is absent, SelectSingleNode returns null and
                    // reading ChildNodes throws; the catch logs this under ModifyVoiceRead.
                    XmlNodeList nodes = doc.SelectSingleNode("Application/Robot/" + robotname3 + "/" + robotname1).ChildNodes;
                    //解析查找语消息记录
                    foreach (XmlNode node in nodes)
                    {
                        XmlElement xe = (XmlElement)node;
                        string sendrecord = xe.GetAttribute("Record");
                        // Entries are picked by the text [语音消息 appearing anywhere in Record. The
                        // parsing below expects that text at the very start, followed by a ] and
                        // at least one ; in between. An entry lacking ; or ] makes Substring
                        // throw, which ends the whole scan at that entry.
                        if (sendrecord.Contains("[语音消息"))
                        {
                            //匹配路劲
                            string filename2 = Path.GetFileName(url);
                            // The prefix [语音消息 is five characters long, so Substring(5, ...) takes
                            // everything between it and the first ]. Example: Record
                            // [语音消息v1.amr;0;7] gives newchatcontent v1.amr;0;7, filename v1.amr
                            // (up to the first ;) and second 7 (after the last ;). A match then
                            // rewrites it to [语音消息v1.amr;1;7].
                            string newchatcontent = sendrecord.Substring(5, sendrecord.IndexOf("]") - 5);
                            string filename = newchatcontent.Substring(0, newchatcontent.IndexOf(";"));
                            int spos = newchatcontent.LastIndexOf(";");
                            string second = newchatcontent.Substring(spos + 1, newchatcontent.Length - spos - 1);
                            if (filename2 == filename)
                            {
                                // xml is reused to hold the rebuilt Record text; the decrypted
                                // file text it held before is no longer needed at this point.
                                xml = "[语音消息" + filename2 + ";1;" + second + "]";
                                xe.SetAttribute("Record", xml);
                                string xml1 = doc.InnerXml;
                                FileEncryptDecrypt.Encrypt(path, xml1);
                                // Stops at the first match, so later entries with the same file
                                // name keep their old middle field.
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ModifyVoiceRead:" + ex.Message);
                }
            }
        }


        


        //添加聊天记录到客户
        public static void AddNewRecordToPerson(string path, string memid, string chattime, string chatcontent, string Type)
        {
            // Appends a Node with Record, Time and Type, but no OutUrl, under
            // Application/Person/a<memid>, creating the conversation first. Unlike
            // UpdateRecordToPerson, there is no duplicate check. Entries stored here read back
            // with an empty OutUrl.
            try
            {

                lock (obj)
                {
                    //创建节点
                    string robotname2 = "a" + memid;
                    // Passes the bare memid, because CreadPersonNode adds the "a" prefix itself.
                    CreadPersonNode(path, memid);


                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    string  robotname3 = "a" + memid;
                    XmlNode node = doc.SelectSingleNode("Application/Person/" + robotname3);

                    XmlElement elementnode3 = doc.CreateElement("Node");
                    elementnode3.SetAttribute("Record", chatcontent);
                    elementnode3.SetAttribute("Time", chattime);
                    elementnode3.SetAttribute("Type", Type);
                    // Appended at the end, so the new entry becomes the newest one for both the
                    // forward and the backward page readers.
                    node.AppendChild(elementnode3);

                    string xml1 = doc.InnerXml;

                    FileEncryptDecrypt.Encrypt(path, xml1);
                }
               
            }
            catch(System.Exception ex) 
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddNewRecordToPerson:" + ex.Message);
                }
            }

        }

        //添加聊天记录到群聊
        public static void AddNewRecrdToGroup(string path, string groupid , string chattime , string chatcontent, string Type, string sender ,string SenderName)
        {
            // Appends a group Node with Record, Time, Type, Sender and SenderName, unless some
            // entry already in the group has the same Time, whatever its type, sender or text.
            // Example: two different messages both stamped 10:00:01 keep only the first, and the
            // second call returns without writing. UpdateRecordToGroup, by contrast, also compares
            // Type.
            try
            {
                lock (obj)
                {

                    //创建节点
                    string robotname2 = "a" + groupid;
                    // Creates the a<groupid> element if missing before the file is read again
                    // below.
                    CreadGroupNode(path, groupid);

                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    string robotname3 = "a" + groupid;
                    XmlNode node = doc.SelectSingleNode("Application/Group/" + robotname3);

                    XmlElement elementnode3 = doc.CreateElement("Node");

                    XmlNodeList nodes = doc.SelectSingleNode("Application/Group/" + robotname3).ChildNodes;
                    bool exist = false;
                    foreach (XmlNode nd in nodes)
                    {
                        XmlElement xe1 = (XmlElement)nd;
                        string time1 = xe1.GetAttribute("Time");
                        string type1 = xe1.GetAttribute("Type");
                        // Only Time is compared here; the type read just above plays no part in
                        // the decision.
                        if (time1 == chattime)
                        {
                            exist = true;
                            break;
                        }
                    }
                    // The file is rewritten only when the node was actually added.
                    if (!exist)
                    {
                        elementnode3.SetAttribute("Record", chatcontent);
                        elementnode3.SetAttribute("Time", chattime);
                        elementnode3.SetAttribute("Type", Type);
                        elementnode3.SetAttribute("Sender", sender);
                        elementnode3.SetAttribute("SenderName", SenderName);
                        node.AppendChild(elementnode3);
                        string xml1 = doc.InnerXml;
                        FileEncryptDecrypt.Encrypt(path, xml1);
                    }
                    

                    
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddNewRecrdToGroup:" + ex.Message);
                }
            }

        }


        //更新聊天历史记录的坐席昵称
        public static void UpdateNickNameToGroup(string path, string groupid , string sender , string nickname)
        {
            // Sets SenderName to nickname on every entry of the group whose Sender equals sender,
            // so the name shown for past messages follows the new nickname. A missing group is
            // first created empty by CreadGroupNode.
            try
            {
                lock (obj)
                {

                    //创建节点
                    string robotname2 = "a" + groupid;
                    // Ensures the group element exists, so the ChildNodes access below does not
                    // hit a null node.
                    CreadGroupNode(path, groupid);

                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    string robotname3 = "a" + groupid;
                    XmlNodeList nodes = doc.SelectSingleNode("Application/Group/" + robotname3).ChildNodes;

                    foreach (XmlNode node in nodes)
                    {
                        XmlElement xe = (XmlElement)node;
                        string sender1 = xe.GetAttribute("Sender");
                        // This is plain string equality: an entry without a Sender attribute reads
                        // as an empty string and matches only an empty sender.
                        if(sender == sender1)
                        {
                            xe.SetAttribute("SenderName", nickname);
                        }  
                    }



                    // Written back whether or not any entry matched.
                    string xml1 = doc.InnerXml;
                    FileEncryptDecrypt.Encrypt(path, xml1);
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNickNameToGroup:" + ex.Message);
                }
            }
        }

        //添加聊天记录到客户  
        public static  void UpdateRecordToPerson(string path,  string memid, string chattime, string content, string Type)
        {
            // Adds a person entry unless one with the same Time and the same Type is already
            // stored, so a repeated call with that time and type stores nothing new. Example: with
            // 12:00 and Type 1 stored, a call with 12:00 and Type 2 still adds an entry.
            // Exceptions are swallowed without logging.
            try
            {

                lock (obj)
                {
                    CreadPersonNode(path, memid);
                    //创建节点
                    string robotname2 = "a" + memid;


                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    string robotname3 = "a" + memid;
                    XmlNodeList nodes = doc.SelectSingleNode("Application/Person/" + robotname3).ChildNodes;

                    bool exsit = false;
                    foreach (XmlNode node in nodes)
                    {
                        XmlElement xe = (XmlElement)node;
                        string time1 = xe.GetAttribute("Time");
                        string type1 = xe.GetAttribute("Type");
                        // Both Time and Type must match for an entry to count as already stored.
                        if (time1 == chattime && Type == type1)
                        {
                            exsit = true;
                            break;
                        }
                    }
                    // The conversation element is looked up again only when a node will be
                    // appended, and the file is written only then.
                    if (!exsit)
                    {
                        XmlNode node = doc.SelectSingleNode("Application/Person/" + robotname3);

                        XmlElement elementnode3 = doc.CreateElement("Node");
                        elementnode3.SetAttribute("Record", content);
                        elementnode3.SetAttribute("Time", chattime);
                        elementnode3.SetAttribute("Type", Type);
                        node.AppendChild(elementnode3);
                        string xml1 = doc.InnerXml;
                        FileEncryptDecrypt.Encrypt(path, xml1);
                    }
                }
            }
            catch
            { 
                
            }

        }

        //添加聊天记录到群
        public static  void UpdateRecordToGroup(string path, string groupid , string chattime , string content, string Type , string sender , string sendername)
        {
            // Group version of UpdateRecordToPerson. It skips an entry whose Time and Type match
            // one already stored, and otherwise appends one with Sender and SenderName as well.
            // Errors are swallowed without logging.
            try
            {

                lock (obj)
                {
                    CreadGroupNode(path , groupid);
                    //创建节点
                    string robotname2 = "a" + groupid;


                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    string robotname3 = "a" + groupid;
                    XmlNodeList nodes = doc.SelectSingleNode("Application/Group/" + robotname3).ChildNodes;

                    bool exsit = false;
                    foreach (XmlNode node in nodes)
                    {
                        XmlElement xe = (XmlElement)node;
                        string time1 = xe.GetAttribute("Time");
                        string type1 = xe.GetAttribute("Type");
                        // Same test as UpdateRecordToPerson; AddNewRecrdToGroup checks Time alone.
                        if (time1 == chattime && Type == type1)
                        {
                            exsit = true;
                            break;
                        }
                    }
                    if (!exsit)
                    {
                        XmlNode node = doc.SelectSingleNode("Application/Group/" + robotname3);

                        XmlElement elementnode3 = doc.CreateElement("Node");
                        elementnode3.SetAttribute("Record", content);
                        elementnode3.SetAttribute("Time", chattime);
                        elementnode3.SetAttribute("Type", Type);
                        elementnode3.SetAttribute("Sender", sender);
                        elementnode3.SetAttribute("SenderName", sendername);
                        node.AppendChild(elementnode3);
                        string xml1 = doc.InnerXml;
                        FileEncryptDecrypt.Encrypt(path, xml1);
                    }


                }
            }
            catch
            {

            }

        }

        //删除聊天记录person对应

        public static void DeleteRecordToPerson(string path , string memid)
        {
            // Drops a member's whole conversation element with all its entries. An absent
            // conversation returns without writing, and errors are swallowed.
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    string robotname2 = "a" + memid;
                    // memid is the bare id; the "a" prefix is added here as in the other person
                    // methods.
                    XmlNode node = doc.SelectSingleNode("Application/Person/" + robotname2);
                    if (node == null)
                    {
                        return;
                    }
                    XmlNode node2 = doc.SelectSingleNode("Application/Person/" + robotname2);
                    node2.ParentNode.RemoveChild(node2);

                    string xml1 = doc.InnerXml;
                    FileEncryptDecrypt.Encrypt(path, xml1);
                }
            }
            catch
            {
            }
        }

        //删除聊天记录group对应

        public static void DeleteRecordToGroup(string path, string groupid)
        {
            // Drops a group's whole conversation element with all its entries. An absent group
            // returns without writing, and errors are swallowed.
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    string robotname2 = "a" + groupid;
                    XmlNode node = doc.SelectSingleNode("Application/Group/" + robotname2);
                    if (node == null)
                    {
                        return;
                    }
                    XmlNode node2 = doc.SelectSingleNode("Application/Group/" + robotname2);
                    node2.ParentNode.RemoveChild(node2);

                    string xml1 = doc.InnerXml;
                    FileEncryptDecrypt.Encrypt(path, xml1);
                }
            }
            catch
            {
            }
        }

        //修改聊天纪律对应的val

        public static void ModifyFriendVoiceRead(string path ,string memid, string url)
        {
            // The same voice-entry rewrite as ModifRobotVoiceRead, applied to
            // Application/Person/a<memid>. Only the first entry whose file name matches
            // Path.GetFileName(url) is changed, and the file is written only then.
            try
            {
                lock (obj)
                {
                    string robotname1 = "a" + memid;
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    string robotname3 = "a" + memid;
                    // A missing conversation makes this ChildNodes access throw; the catch logs
                    // it.
                    XmlNodeList nodes = doc.SelectSingleNode("Application/Person/" + robotname3).ChildNodes;
                    //解析查找语消息记录
                    foreach (XmlNode node in nodes)
                    {
                        XmlElement xe = (XmlElement)node;
                        string sendrecord = xe.GetAttribute("Record");
                        // Parsed as in ModifRobotVoiceRead: the five-character prefix is skipped,
                        // the name runs to the first ; and the kept last field follows the last ;.
                        if (sendrecord.Contains("[语音消息"))
                        {
                            //匹配路劲
                            string filename2 = Path.GetFileName(url);
                            string newchatcontent = sendrecord.Substring(5, sendrecord.IndexOf("]") - 5);
                            string filename = newchatcontent.Substring(0, newchatcontent.IndexOf(";"));
                            int spos = newchatcontent.LastIndexOf(";");
                            string second = newchatcontent.Substring(spos + 1, newchatcontent.Length - spos - 1);
                            if (filename2 == filename)
                            {
                                xml = "[语音消息" + filename2 + ";1;" + second + "]";
                                xe.SetAttribute("Record", xml);
                                string xml1 = doc.InnerXml;
                                FileEncryptDecrypt.Encrypt(path, xml1);
                                break;
                            
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ModifyFriendVoiceRead:" + ex.Message);
                }
            }
        }

        //修改聊天纪律对应的val

        public static void ModifyGroupVoiceRead(string path , string groupid, string url)
        {
            // The same voice-entry rewrite for Application/Group/a<groupid>, stopping after the
            // first entry whose file name matches.
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    string robotname3 = "a" + groupid;
                    // A missing group makes this ChildNodes access throw; the error is logged
                    // under ModifyGroupVoiceRead.
                    XmlNodeList nodes = doc.SelectSingleNode("Application/Group/" + robotname3).ChildNodes;
                    //解析查找语消息记录
                    foreach (XmlNode node in nodes)
                    {
                        XmlElement xe = (XmlElement)node;
                        string sendrecord = xe.GetAttribute("Record");
                        if (sendrecord.Contains("[语音消息"))
                        {
                            //匹配路劲
                            string filename2 = Path.GetFileName(url);
                            string newchatcontent = sendrecord.Substring(5, sendrecord.IndexOf("]") - 5);
                            string filename = newchatcontent.Substring(0, newchatcontent.IndexOf(";"));
                            int spos = newchatcontent.LastIndexOf(";");
                            string second = newchatcontent.Substring(spos + 1, newchatcontent.Length - spos - 1);
                            if (filename2 == filename)
                            {
                                xml = "[语音消息" + filename2 + ";1;" + second + "]";
                                xe.SetAttribute("Record", xml);
                                string xml1 = doc.InnerXml;
                                FileEncryptDecrypt.Encrypt(path, xml1);
                                break;

                            }
                        }
                    }


                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ModifyGroupVoiceRead:" + ex.Message);
                }
            }
        }

        //获取历史记录总数量   Person 联系客户

        public static void GetPersonHistoryRecordTotal(string path ,   string memid, ref int totalnum)
        {
            // Reports through totalnum how many Node entries the member's conversation holds. A
            // missing conversation or any failure sets it to 0, so a zero does not tell an empty
            // history apart from an unreadable file.
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    XmlNode node = null;
                    string robotname3 = "a" + memid;
                    node = doc.SelectSingleNode("Application/Person/" + robotname3);
                    // Checking for the element first turns a missing conversation into a count of
                    // 0 instead of an exception.
                    if (node == null)
                    {
                        totalnum = 0;
                        return;
                    }
                    XmlNodeList nodes = doc.SelectSingleNode("Application/Person/" + robotname3).ChildNodes;
                    totalnum = nodes.Count;
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetPersonHistoryRecordTotal:" + ex.Message);
                }
               // Set in the catch as well, so totalnum never keeps the value the caller passed in
               // after a failed read.
               totalnum = 0;
            }
        }


        //获取历史记录总数量   JQR记录

        public static void GetRobotHistoryRecordTotal(string path, string companyid1, string robotid, ref int totalnum)
        {
            //客户端发起的聊天类型消息
            List<ChatRecord> returnList = new List<ChatRecord>();
            // Counts the entries of one robot under one company. The company element is checked
            // first and then the robot element, so either being absent gives 0 rather than an
            // exception.
            try
            {
                lock (obj)
                {

                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    XmlNode node = null;
                    string robotname2 = "a" + robotid;
                    string robotname1 = "a" + companyid1;
                    // Company level first; without it the robot lookup below cannot succeed.
                    node = doc.SelectSingleNode("Application/Robot/" + robotname1);

                    if (node == null)
                    {
                        totalnum = 0;
                        return ;
                    }

                    // Robot level; a company with no record of this robot also yields 0.
                    node = doc.SelectSingleNode("Application/Robot/" + robotname1 + "/" +  robotname2);
                    if (node == null)
                    {
                        totalnum = 0;
                        return ;
                    }
                    XmlNodeList nodes = doc.SelectSingleNode("Application/Robot/" + robotname1 + "/" + robotname2).ChildNodes;
                    totalnum = nodes.Count;
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetRobotHistoryRecordTotal:" + ex.Message);
                }
                totalnum = 0;
            }
          
        }


        //获取历史记录总数量   群聊记录

        public static void GettGroupHistoryRecordTotal(string path, string Groupid, ref int totalnum)
        {
           
            // Counts a group's entries; a missing group or any failure gives 0.
            try
            {
                lock (obj)
                {

                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    XmlNode node = null;
                    string groupid1 = "a" + Groupid;
                    // The bare Groupid gets the "a" prefix, as when the group's entries were
                    // written.
                    node = doc.SelectSingleNode("Application/Group/" + groupid1);
                    if (node == null)
                    {
                        totalnum = 0;
                        return;
                    }
                    XmlNodeList nodes = doc.SelectSingleNode("Application/Group/" + groupid1).ChildNodes;
                    totalnum = nodes.Count;
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GettGroupHistoryRecordTotal:" + ex.Message);
                }
                totalnum = 0;
            }

        }

        //获取指定个数历史聊天记录    JQR记录

        public static List<ChatRecord> GetRobotHistoryRecord(string path, string companyid1 , string robotid, int currentpag1, int oncenum)
        {
            //客户端发起的聊天类型消息
            List<ChatRecord> returnList = new List<ChatRecord>();
            // Returns page currentpag1 of oncenum entries in stored order, with page 1 starting at
            // the oldest entry. A missing company or robot gives an empty list.
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    XmlNode node = null;
                    string robotname2 = "a" + robotid;
                    string robotname1 = "a" + companyid1;

                    node = doc.SelectSingleNode("Application/Robot/" + robotname1);
                    if (node == null)
                    {
                        return returnList;
                    }

                    node = doc.SelectSingleNode("Application/Robot/"  + robotname1 + "/" + robotname2);
                    if (node == null)
                    {
                        return returnList;
                    }

                    XmlNodeList nodes = doc.SelectSingleNode("Application/Robot/" + robotname1 + "/" + robotname2).ChildNodes;

                    int totalcurdnum = nodes.Count;

                    //正排序当前页起始的下表界定范围
                    int fromindex = (currentpag1 - 1) * oncenum;
                    // tobordindex is the exclusive end, capped at the count. Example with 25
                    // entries and oncenum 10: page 1 gives 0 to 10, page 2 gives 10 to 20, and
                    // page 3 gives 20 to 25 because 25 - 30 is not above 0. Page 4 starts at 30,
                    // so the loop does not run and the list is empty.
                    int tobordindex = totalcurdnum - currentpag1 * oncenum > 0 ? currentpag1 * oncenum : totalcurdnum;


                    // Entries come out oldest first within the page, the order in which they were
                    // appended.
                    for (int i = fromindex; i < tobordindex; i++)
                    {
                  
                        if (i < totalcurdnum)
                        {
                            XmlElement xe = (XmlElement)nodes[i];
                            string record = xe.GetAttribute("Record");
                            string time = xe.GetAttribute("Time");
                            string chatType = xe.GetAttribute("Type");
                            string outurl = xe.GetAttribute("OutUrl");
                            // Convert.ToInt32 throws a FormatException for a Type that is missing
                            // (read as an empty string) or not numeric. The catch then logs it,
                            // and the method returns the entries collected before that node.
                            int mytype = Convert.ToInt32(chatType);
                            ChatRecord currentnode = new ChatRecord(mytype, time, record, outurl);
                            returnList.Add(currentnode);
                        }

                    }
                }
            }
            catch(System.Exception ex)
            {
                // The error is logged here; the partly filled or empty list is still returned
                // below.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetRobotHistoryRecord:" + ex.Message);
                }   
            }
            // Reached after both success and a logged failure, so the caller always gets a list,
            // which may be empty or partial.
            return returnList;
        }

        //倒序获取指定个数历史聊天记录 JQR记录
        public static List<ChatRecord> GetRobotHistoryRecord1(string path, string companyid1 , string robotid, int currentpag1, int oncenum, int totalpage, ref int currentstartindex)
        {
            //客户端发起的聊天类型消息
            List<ChatRecord> returnList = new List<ChatRecord>();
            // Pages backwards from the newest entries, carrying its position between calls in
            // currentstartindex. A call with currentpag1 equal to totalpage starts at the end;
            // every other call takes the oncenum entries just before the stored start. Within a
            // page the list is still in stored order, oldest first. Apart from that equality test,
            // currentpag1 is not used.
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    XmlNode node = null;
                    string robotname2 = "a" + robotid;
                    string robotname1 = "a" + companyid1;

                    node = doc.SelectSingleNode("Application/Robot/" + robotname1);
                    if (node == null)
                    {
                        return returnList;
                    }

                    node = doc.SelectSingleNode("Application/Robot/" + robotname1 + "/" + robotname2);
                    if (node == null)
                    {
                        return returnList;
                    }

                    int fromindex = 0;
                    int toborderindex = 0;

                    XmlNodeList nodes = doc.SelectSingleNode("Application/Robot/"  + robotname1 + "/" + robotname2).ChildNodes;

                    int totalcurdnum = nodes.Count;
                    //倒排序设置当前页起始的下表界定范围
                    if (currentpag1 == totalpage)
                    {
                        // With currentpag1 equal to totalpage, the factor totalpage - currentpag1
                        // + 1 is 1, so fromindex is max(count - oncenum, 0) and the end index is
                        // count - 1: the last oncenum entries. Example: 25 entries with oncenum 10
                        // give 15 to 24; 4 entries give 0 to 3.
                        fromindex = totalcurdnum - (totalpage - currentpag1 + 1) * oncenum > 0 ? totalcurdnum - (totalpage - currentpag1 + 1) * oncenum : 0;
                        toborderindex = totalcurdnum - (totalpage - currentpag1) * oncenum - 1;
                        // The caller must keep this value and pass it back on the next call. It is
                        // set before the loop, so it has already moved even if reading a node then
                        // fails.
                        currentstartindex = fromindex;
                    }
                    else
                    {

                        // Continuing the example, the next call gives 5 to 14 and stores 5, the
                        // one after that gives 0 to 4 and stores 0, and a further call gives 0
                        // with an end of -1. The loop is then skipped, and the empty list marks
                        // the end of the paging.
                        fromindex = currentstartindex - oncenum;
                        if (fromindex < 0)
                        {
                            fromindex = 0;
                        }

                        // The end is inclusive and sits one before the previous start, so
                        // consecutive pages neither overlap nor leave gaps.
                        toborderindex = currentstartindex - 1;
                        currentstartindex = fromindex;
                    }

                    for (int i = fromindex; i <= toborderindex; i++)
                    {
                        // Skips any index at or beyond the current count, such as one derived from
                        // a currentstartindex larger than the count.
                        if (i < totalcurdnum)
                        {
                            XmlElement xe = (XmlElement)nodes[i];
                            string record = xe.GetAttribute("Record");
                            string time = xe.GetAttribute("Time");
                            string outurl = xe.GetAttribute("OutUrl");
                            string chatType = xe.GetAttribute("Type");                        
                            int mytype = Convert.ToInt32(chatType);
                            ChatRecord currentnode = new ChatRecord(mytype, time, record, outurl);
                            returnList.Add(currentnode);
                        }

                    }
                    return returnList;
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetRobotHistoryRecord:" + ex.Message);
                }
                return returnList;
            }

        }

        //按照给定的页码数和要获取的条数获取客户象的历史聊天记录
        public static List<ChatRecord> GetPerSonRecord(string path,  string memid, int currentpag1, int oncenum)
        {
            // Forward paging for a member conversation, with the same index arithmetic as
            // GetRobotHistoryRecord: page p covers (p - 1) * oncenum up to, but not including,
            // min(p * oncenum, count).
            List<ChatRecord> returnList = new List<ChatRecord>();
            try
            {
                lock (obj)
                {
                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    XmlNode node = null;
                    string robotname2 = "a" + memid;
                    node = doc.SelectSingleNode("Application/Person/" + robotname2);
                    if (node == null)
                    {
                        return returnList;
                    }
                    XmlNodeList nodes = doc.SelectSingleNode("Application/Person/" + robotname2).ChildNodes;
                    int totalcurdnum = nodes.Count;
                    //正常排序当前页起始的下表界定范围
                    int fromindex = (currentpag1 - 1) * oncenum;
                    // Example: 12 entries with oncenum 5 give 0 to 5, 5 to 10 and 10 to 12 for
                    // pages 1 to 3.
                    int tobordindex = totalcurdnum - currentpag1 * oncenum > 0 ? currentpag1 * oncenum : totalcurdnum;

                    for (int i = fromindex; i < tobordindex; i++)
                    {
                        if (i < totalcurdnum)
                        {
                            XmlElement xe = (XmlElement)nodes[i];
                            string record = xe.GetAttribute("Record");
                            string time = xe.GetAttribute("Time");
                            string chatType = xe.GetAttribute("Type");
                            // Entries added by AddNewRecordToPerson or UpdateRecordToPerson carry
                            // no OutUrl, so url is empty for them.
                            string url = xe.GetAttribute("OutUrl");
                            int mytype = Convert.ToInt32(chatType);
                            ChatRecord currentnode = new ChatRecord(mytype, time, record, url);
                            returnList.Add(currentnode);
                        }

                    }
                    return returnList;
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetHistoryRecord:" + ex.Message);
                }
                return returnList;
            }
        }

        //倒序获取指定个数历史聊天记录  person
        public static List<ChatRecord> GetPerSonRecord1(string path, string memid, int currentpag1, int oncenum, int totalpage, ref int currentstartindex)
        {
            //客户端发起的聊天类型消息
            List<ChatRecord> returnList = new List<ChatRecord>();
            // Backward paging for a member conversation, following the same currentstartindex
            // protocol as GetRobotHistoryRecord1. The caller starts with currentpag1 equal to
            // totalpage and then feeds the returned start back in.
            try
            {
                lock (obj)
                {

                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    XmlNode node = null;
                    string robotname2 = "a" + memid;
                    node = doc.SelectSingleNode("Application/Person/" + robotname2);
                    if (node == null)
                    {
                        return returnList;
                    }

                    int fromindex = 0;
                    int toborderindex = 0;

                    XmlNodeList nodes = doc.SelectSingleNode("Application/Person/" + robotname2).ChildNodes;

                    int totalcurdnum = nodes.Count;

                    //倒排序设置当前页起始的下表界定范围
                    if (currentpag1 == totalpage)
                    {
                        // Picks the newest oncenum entries. Example: 8 entries with oncenum 5 give
                        // 3 to 7 and store 3; the next call gives 0 to 2.
                        fromindex = totalcurdnum - (totalpage - currentpag1 + 1) * oncenum > 0 ? totalcurdnum - (totalpage - currentpag1 + 1) * oncenum : 0;
                        toborderindex = totalcurdnum - (totalpage - currentpag1) * oncenum - 1;
                        currentstartindex = fromindex;
                    }
                    else
                    {

                        // The previous start is clamped at 0, so the oldest page may hold fewer
                        // than oncenum entries.
                        fromindex = currentstartindex - oncenum;
                        if (fromindex < 0)
                        {
                            fromindex = 0;
                        }

                        toborderindex = currentstartindex - 1;
                        currentstartindex = fromindex;
                    }

                    for (int i = fromindex; i <= toborderindex; i++)
                    {

                        if (i < totalcurdnum)
                        {
                            XmlElement xe = (XmlElement)nodes[i];
                            string record = xe.GetAttribute("Record");
                            string time = xe.GetAttribute("Time");
                            string chatType = xe.GetAttribute("Type");
                            string url = xe.GetAttribute("OutUrl");
                            int mytype = Convert.ToInt32(chatType);
                            ChatRecord currentnode = new ChatRecord(mytype, time, record, url);
                            returnList.Add(currentnode);
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetPerSonRecord1:" + ex.Message);
                }
                return returnList;
            }
            return returnList;
        }

        //按照给定的页码数和要获取的条数获取群聊的历史聊天记录
        public static List<ChatRecord> GetGroupRecord(string path,  string Groupid, int currentpag1, int oncenum)
        {
            // Forward paging for a group, like GetPerSonRecord, but each entry also carries Sender
            // and SenderName.
            List<ChatRecord> returnList = new List<ChatRecord>();
            try
            {
                lock (obj)
                {

                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    XmlNode node = null;
                    string groupid1 = "a" + Groupid;
                    node = doc.SelectSingleNode("Application/Group/" + groupid1);
                    if (node == null)
                    {
                        return returnList;
                    }
                    XmlNodeList nodes = doc.SelectSingleNode("Application/Group/" + groupid1).ChildNodes;
                    int totalcurdnum = nodes.Count;
                    //正常排序当前页起始的下表界定范围
                    int fromindex = (currentpag1 - 1) * oncenum;
                    // Exclusive end capped at the count; a page past the end leaves the list
                    // empty.
                    int tobordindex = totalcurdnum - currentpag1 * oncenum > 0 ? currentpag1 * oncenum : totalcurdnum;

                    for (int i = fromindex; i < tobordindex; i++)
                    {
                        if (i < totalcurdnum)
                        {
                            XmlElement xe = (XmlElement)nodes[i];
                            string record = xe.GetAttribute("Record");
                            string time = xe.GetAttribute("Time");
                            string chatType = xe.GetAttribute("Type");
                            string url = xe.GetAttribute("OutUrl");
                            // Entries written before any sender was known read back with empty
                            // Sender and SenderName.
                            string sender = xe.GetAttribute("Sender");
                            string senderName = xe.GetAttribute("SenderName");
                            int mytype = Convert.ToInt32(chatType);
                            ChatRecord currentnode = new ChatRecord(mytype, time, record, url, sender, senderName);
                            returnList.Add(currentnode);
                        }

                    }
                    return returnList;
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetGroupRecord:" + ex.Message);
                }
                return returnList;
            }
        }

        //按照给定的页码数和要获取的条数获取群聊的历史聊天记录,返回倒序
        public static List<ChatRecord> GetGroupRecord1(string path,  string Groupid, int currentpag1, int oncenum, int totalpage, ref int currentstartindex)
        {
            //客户端发起的聊天类型消息
            List<ChatRecord> returnList = new List<ChatRecord>();
            // Backward paging for a group, following the same currentstartindex protocol as
            // GetRobotHistoryRecord1, and returning Sender and SenderName with each entry.
            try
            {
                lock (obj)
                {

                    string xml = FileEncryptDecrypt.Decrypt(path);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    //节点
                    XmlNode node = null;
                    string groupid1 = "a" + Groupid;
                    node = doc.SelectSingleNode("Application/Group/" + groupid1);
                    if (node == null)
                    {
                        return returnList;
                    }
                    int fromindex = 0;
                    int toborderindex = 0;

                    XmlNodeList nodes = doc.SelectSingleNode("Application/Group/" + groupid1).ChildNodes;

                    int totalcurdnum = nodes.Count;

                    //倒排序设置当前页起始的下表界定范围
                    if (currentpag1 == totalpage)
                    {
                        // The first call takes the newest oncenum entries and records where they
                        // start.
                        fromindex = totalcurdnum - (totalpage - currentpag1 + 1) * oncenum > 0 ? totalcurdnum - (totalpage - currentpag1 + 1) * oncenum : 0;
                        toborderindex = totalcurdnum - (totalpage - currentpag1) * oncenum - 1;
                        currentstartindex = fromindex;
                    }
                    else
                    {

                        // Later calls step back by oncenum from the start that the caller passes
                        // back.
                        fromindex = currentstartindex - oncenum;
                        if (fromindex < 0)
                        {
                            fromindex = 0;
                        }

                        toborderindex = currentstartindex - 1;
                        currentstartindex = fromindex;
                    }

                    for (int i = fromindex; i <= toborderindex; i++)
                    {
                        if (i < totalcurdnum)
                        {
                            XmlElement xe = (XmlElement)nodes[i];
                            string record = xe.GetAttribute("Record");
                            string time = xe.GetAttribute("Time");
                            string chatType = xe.GetAttribute("Type");
                            string url = xe.GetAttribute("OutUrl");
                            string sender = xe.GetAttribute("Sender");
                            string senderName = xe.GetAttribute("SenderName");
                            // A non-numeric or missing Type throws here; the catch below then
                            // returns the entries already collected, while currentstartindex has
                            // already moved.
                            int mytype = Convert.ToInt32(chatType);

                            ChatRecord currentnode = new ChatRecord(mytype, time, record, url, sender, senderName);
                            returnList.Add(currentnode);
                        }
                    }
                }
            }
            catch(System.Exception ex) 
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetGroupRecord1:" + ex.Message);
                }
                return returnList;
            }
            return returnList;
        }

    }
}

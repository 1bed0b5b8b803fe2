/*
 * Keeps the local SQLite store in step for chat list entries, group and company member lists, and
 * one settings row that holds linked accounts and two menu lists. Every public method takes a
 * table name and a databasetool. Each one builds SQL by splicing in the table name and binding the
 * other values as parameters, and runs under the shared XmlHelper.m_Object lock so that these
 * reads and writes do not interleave with other holders of that lock. databasetool reports errors
 * as strings; those errors, like caught exceptions, go to Log only when Func.LogErrorWrite is set,
 * and no method rethrows. List-like data is stored as comma-joined strings in single columns and
 * split again by position, so writers must keep parallel columns in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;

namespace solnotra.Tool
{
	public static partial class XmlHelper4
	{	
		//退出群时删除此群的聊天条目
		public static void ExitGroup(string tabelname,databasetool database,string memid)
		{
			// Only rows whose ChatType is '2' for this ID are deleted; rows of other chat types
			// stored under the same ID stay.
			try
			{
				lock (XmlHelper.m_Object)
				{
					string sql = "Delete from " + tabelname + " where MemidOrGroupID=@MemidOrGroupID and ChatType='2'";
					// A null memid is bound as an empty string, so the statement still runs and
					// matches only rows whose MemidOrGroupID is empty.
					SQLiteParameter[] para = { new SQLiteParameter("@MemidOrGroupID", memid ?? "") };
					// The code treats an empty or null string from ExecuteNonQuery as success and
					// any other text as the error message.
					string error = database.ExecuteNonQuery(sql, para);
					if (!string.IsNullOrEmpty(error))
						if (Func.LogErrorWrite)
						{
							Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ExitGroup:" + error);
						}

				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ExitGroup:" + ex.Message);
				}
			}
		}

		//清除聊天条目的时间
	    public static void ClearPersoCommonly(string tabelname, databasetool database)
	    {
	        // Blanks ChatTime on every row that still has a non-blank one. GetChatTop skips rows
	        // with a blank ChatTime, so this hides every entry from that result without deleting
	        // any row.
	        try
	        {
	            try
	            {
	                lock (XmlHelper.m_Object)
	                {
	                    // ltrim drops leading spaces, so a ChatTime of only spaces already counts
	                    // as blank and is left alone.
	                    string sql = "UPDATE " + tabelname + " SET ChatTime=''" +
	                                 "  where  ChatTime is not NULL and ltrim(ChatTime) != ''";

	                    string error = database.ExecuteNonQuery(sql);
	                    if (Func.LogErrorWrite)
	                    {
	                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClearPersoCommonly:" + error);
	                    }
	                }
	            }
	            catch
	            {
	            }
            }
	        catch (Exception ex)
	        {
	            if (Func.LogErrorWrite)
	            {
	                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClearPersoCommonly:" + ex.Message);
	            }
	        }
	    }

		/// <summary>
		/// 在navtree，删除私聊、群聊历史记录，只是将时间置为空而已，这样就不会在navtree等上显示了
		/// </summary>
		public static void DeltePersonOrGroupHistory(string tabelname, databasetool database, string memid)
		{
			//删除私聊历史记录
			try
			{
				// Sets ChatTime to '' on every row with this ID, whatever its ChatType. The row
				// and its TopTime stay, but GetChatTop stops returning it while ChatTime is blank.
				lock (XmlHelper.m_Object)
				{
					string sql = "UPDATE " + tabelname + " SET ChatTime=''" + " where MemidOrGroupID=@MemidOrGroupID";
					SQLiteParameter[] para = { new SQLiteParameter("@MemidOrGroupID", memid ?? "") };

					string error = database.ExecuteNonQuery(sql, para);
					if (!string.IsNullOrEmpty(error))
						if (Func.LogErrorWrite)
						{
							Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeltePersonOrGroupHistory:" + error);
						}
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeltePersonOrGroupHistory:" + ex.Message);
				}
			}
		}

		//读取置顶项
		public static Dictionary<string, string> GetChatTop(string tabelname, databasetool database)
		{
			// Maps MemidOrGroupID to the raw TopTime string; it comes back empty on a query error
			// or an exception.
			Dictionary<string, string> dicChatTop = new Dictionary<string, string>();
			try
			{
				lock (XmlHelper.m_Object)
				{
					// A row qualifies only with a non-null TopTime, a ChatTime that is non-blank
					// after ltrim, and a ChatType other than '3' or '5'. A NULL ChatTime also
					// fails the ltrim comparison in SQL.
					string sql = "select *from " + tabelname + " where  TopTime is not NULL " +
					             "and ltrim(ChatTime) != ''and ChatType!='3'" + " and ChatType!='5'";
					DataTable dtTmp = new DataTable();
					string error = database.ExecuteQuery(sql, null, out dtTmp);
					if (!string.IsNullOrEmpty(error))
					{
						if (Func.LogErrorWrite)
						{
							Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetChatTop:" + error);
						}
					}
					else
					{
						if (dtTmp.Rows.Count == 0)
						{
							return dicChatTop;
						}
						for (int i = 0; i < dtTmp.Rows.Count; i++)
						{
							string memID = dtTmp.Rows[i]["MemidOrGroupID"].ToString();
                           string memtype = dtTmp.Rows[i]["ChatType"].ToString();
							// Empty IDs are skipped and only the first accepted row per ID is
							// kept. The query has no ORDER BY, so which duplicate wins depends on
							// the order SQLite returns rows.
							if (!string.IsNullOrEmpty(memID) && !dicChatTop.ContainsKey(memID))
							{
								string chattime = dtTmp.Rows[i]["TopTime"].ToString();
								try
								{
									// DateTime.Parse only validates here. An unparsable TopTime
									// throws into the empty catch and that row is left out, so a
									// later row for the same ID can still be added. The stored
									// string is kept as read, not reformatted.
									DateTime Temp = DateTime.Parse(chattime);
									if (!dicChatTop.ContainsKey(memID))
									{
										dicChatTop.Add(memID, chattime);
									}
								}
								catch
								{
								}
							}
						}
					}
				}
			}

			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetChatTop:" + ex.Message);
				}
			}
			return dicChatTop;
		}


		//得到私聊的最后一条消息，在删除聊天记录中使用
		public static void GetLastRecordForPerson(databasetool database, string tabelname,string memid, ref string delettime)
		{
			// delettime is an in/out value that is overwritten only when a row is found. With no
			// rows, a query error or an exception, the caller's value stays as passed in.
			try
			{
				lock (XmlHelper.m_Object)
				{
					// Picks the single row with the highest msgid for this Memid; limit 0,1 means
					// offset 0, one row.
					string sql = "select * from " + tabelname + " where Memid=@Memid order by msgid desc limit 0,1";
					SQLiteParameter[] para = { new SQLiteParameter("@Memid", memid ?? "") };
					DataTable dtTmp = new DataTable();
					string error = database.ExecuteQuery(sql, para, out dtTmp);
					if (!string.IsNullOrEmpty(error))
					{
						if (Func.LogErrorWrite)
						{
							Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetLastRecordForPerson:" + error);
						}
					}
					else
					{
						if (dtTmp.Rows.Count > 0)
						{
							// MsgId is the fallback and a non-empty NewMsgId on the same row
							// replaces it. Example: MsgId '120' with NewMsgId '' yields '120';
							// with NewMsgId '9001' it yields '9001'.
							delettime = dtTmp.Rows[0]["MsgId"].ToString();
							string newmsgid = dtTmp.Rows[0]["NewMsgId"].ToString();
							//优先采用newmsgid为其时间
							if (!string.IsNullOrEmpty(newmsgid))
							{
								delettime = newmsgid;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetLastRecordForPerson:" + ex.Message);
				}
			}
		}

		//得到群的最后一条消息，在删除聊天记录中使用
		public static void GetLastRecordForGroup(databasetool database, string tabelname, string memid,
			ref string delettime)
		{
			// Same lookup and same ref behaviour as GetLastRecordForPerson, but keyed on GroupId.
			try
			{
				lock (XmlHelper.m_Object)
				{
					string sql = "select *from " + tabelname + " where GroupId=@GroupId" +
					             " order by MsgId   desc limit 0,1";
					SQLiteParameter[] para = { new SQLiteParameter("@GroupId", memid ?? "") };
					DataTable dtTmp = new DataTable();
					string error = database.ExecuteQuery(sql, para, out dtTmp);
					if (!string.IsNullOrEmpty(error))
					{
						if (Func.LogErrorWrite)
						{
							Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetLastRecordForGroup:" + error);
						}
					}
					else
					{
						if (dtTmp.Rows.Count > 0)
						{
							delettime = dtTmp.Rows[0]["MsgId"].ToString();
							string newmsgid = dtTmp.Rows[0]["NewMsgId"].ToString();
							//优先选用newmsgid为其时间
							if (!string.IsNullOrEmpty(newmsgid))
							{
								delettime = newmsgid;
							}
						}
					}
				}
			}

			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetLastRecordForGroup:" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Builds the insert for the table's settings row and hands sql and parameters back through
		/// ref. The positions in paravalue map to ID, MypubActId, MypubActName, FirstMenuName,
		/// FirstMenuId, CommonlyMenuName and CommonlyMenuId. With null or fewer than seven values
		/// it binds ID '0' and empty strings everywhere else.
		/// </summary>
		private static void ConstructPersonCompanyInfo(string tabelname, ref string sql,
			ref SQLiteParameter[] parameters, string[] paravalue)
		{
			parameters = new SQLiteParameter[7];
			sql =
				"Insert Into "+tabelname+" (ID,MypubActId,MypubActName,FirstMenuName,FirstMenuId,CommonlyMenuName,CommonlyMenuId)" +
				"VALUES(@ID1,@MypubActId1,@pubActName1,@FirstMenuName1,@FirstMenuId1,@CommonlyMenuName1,@CommonlyMenuId1)";

			//dtChat只使用SQLite的Text类型
			if (paravalue == null || paravalue.Length < 7)
			{
				parameters[0] = new SQLiteParameter("@ID1", "0");
				parameters[1] = new SQLiteParameter("@MypubActId1", "");
				parameters[2] = new SQLiteParameter("@pubActName1", "");
				parameters[3] = new SQLiteParameter("@FirstMenuName1", "");
				parameters[4] = new SQLiteParameter("@FirstMenuId1", "");
				parameters[5] = new SQLiteParameter("@CommonlyMenuName1", "");
				parameters[6] = new SQLiteParameter("@CommonlyMenuId1", "");
				return;
			}

			// Values are bound as given. Callers therefore pass all seven, with empty strings for
			// the columns they do not own, and those columns start blank in the new row.
			parameters[0] = new SQLiteParameter("@ID1", paravalue[0]);
			parameters[1] = new SQLiteParameter("@MypubActId1", paravalue[1]);
			parameters[2] = new SQLiteParameter("@pubActName1", paravalue[2]);
			parameters[3] = new SQLiteParameter("@FirstMenuName1", paravalue[3]);
			parameters[4] = new SQLiteParameter("@FirstMenuId1", paravalue[4]);
			parameters[5] = new SQLiteParameter("@CommonlyMenuName1", paravalue[5]);
			parameters[6] = new SQLiteParameter("@CommonlyMenuId1", paravalue[6]);
		}

		//更新连接DZR账户的号码和密码信息到本地数据库
		public static void UpdateAllMyCompanyListData(string tabelname, databasetool database, Dictionary<string,string> MyCompanyList)
		{
			try
			{
				// A null or empty dictionary returns before taking the lock, so this method never
				// clears the stored account list.
				if (MyCompanyList == null || MyCompanyList.Count == 0)
				{
					return;
				}
				lock (XmlHelper.m_Object)
				{
					// The table is treated as holding one row: the whole table is read, and only
					// the first row's ID is used for the update.
					string sql = "select *from " + tabelname;
					DataTable dtTmp = new DataTable();
					string error = database.ExecuteQuery(sql, null, out dtTmp);
					if (!string.IsNullOrEmpty(error))
					{
						if (Func.LogErrorWrite)
						{
							Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateAllMyCompanyListData:" + error);
						}
					}
					else
					{
						string ValueTemp = "";
						string Key = "";
						// Keys and values are joined in the same pass, each with a trailing comma,
						// so the two strings stay aligned by position. Example: {a: x, b: y} gives
						// Key 'a,b,' and ValueTemp 'x,y,'. GetAllMyCompanyList splits each into
						// three parts and drops the empty last pair.
						foreach (string str in MyCompanyList.Keys)
						{
							Key = Key + str + ",";
							ValueTemp = ValueTemp + MyCompanyList[str] + ",";
						}

						if (dtTmp.Rows.Count == 0)
						{
							SQLiteParameter[] paraC = null;
                            // Only the MypubActId and MypubActName slots are filled; the menu
                            // slots stay blank for the two menu update methods to write.
                            string[] arr = { "0", Key, ValueTemp, "", "", "", "" };
							ConstructPersonCompanyInfo(tabelname, ref sql, ref paraC, arr);
							error = database.ExecuteNonQuery(sql, paraC);
							if (!string.IsNullOrEmpty(error))
								if (Func.LogErrorWrite)
								{
									Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateAllMyCompanyListData:" + error);
								}
						}
						else
						{
							// Updating only these two columns leaves the menu columns written by
							// UpdateFirstMenuInCloud and UpdateSecondMenuInCloud untouched.
							string ID = dtTmp.Rows[0]["ID"].ToString();
							sql = "UPDATE " + tabelname + " set MypubActId=@MypubActId,MypubActName=@MypubActName"
							      + " where ID=@ID";
							SQLiteParameter[] para =
							{
								new SQLiteParameter("@MypubActId", Key),
								new SQLiteParameter("@MypubActName", ValueTemp),
								new SQLiteParameter("@ID", ID)
							};
							error = database.ExecuteNonQuery(sql, para);
							if (!string.IsNullOrEmpty(error))
								if (Func.LogErrorWrite)
								{
									Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateAllMyCompanyListData:" + error);
								}
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateAllMyCompanyListData:" + ex.Message);
				}
			}
		}

		//第一导航也作为全局数据保存到相关表格中
		public static void UpdateFirstMenuInCloud(string tabelname, databasetool database, List<Func.FirstMenuInCloud> listmenu)
		{
			// A null listmenu throws inside the try and is swallowed by the empty catch without
			// logging. An empty list writes empty strings and so clears the stored first menu.
			try
			{
				lock (XmlHelper.m_Object)
				{
					// Monitor locks are reentrant, so taking XmlHelper.m_Object again on the same
					// thread does not block.
					lock (XmlHelper.m_Object)
					{
						string sql = "select *from " + tabelname;
						DataTable dtTmp = new DataTable();
						string error = database.ExecuteQuery(sql, null, out dtTmp);
						if (!string.IsNullOrEmpty(error))
						{
							if (Func.LogErrorWrite)
							{
								Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateAllMyCompanyListData:" + error);
							}
						}
						else
						{
							string ValueTemp = "";
							string Key = "";
							for (int i = 0; i < listmenu.Count; i++)
							{
								// Names go into Key and ids into ValueTemp, each with a trailing
								// comma. Example: (Home, 1), (News, 2) gives 'Home,News,' and
								// '1,2,', which GetAllMyCompanyList reads back as name/id pairs.
								Key += listmenu[i].name + ",";
								ValueTemp = ValueTemp + listmenu[i].id + ",";
							}

							if (dtTmp.Rows.Count == 0)
							{
								SQLiteParameter[] paraC = null;
							   // The insert fills only the FirstMenuName and FirstMenuId slots.
							   string[] arr = { "0", "", "", Key, ValueTemp, "", "" };
								ConstructPersonCompanyInfo(tabelname, ref sql, ref paraC, arr);
								error = database.ExecuteNonQuery(sql, paraC);
								if (!string.IsNullOrEmpty(error))
									if (Func.LogErrorWrite)
									{
										Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateFirstMenuInCloud:" + error);
									}
							}
							else
							{
								// Updates only the two first-menu columns of the first row,
								// leaving the account and second-menu columns as they are.
								string ID = dtTmp.Rows[0]["ID"].ToString();
								sql = "UPDATE " + tabelname + " set FirstMenuName=@FirstMenuName,FirstMenuId=@FirstMenuId"
								      + " where ID=@ID";
								SQLiteParameter[] para =
								{
									new SQLiteParameter("@FirstMenuName", Key),
									new SQLiteParameter("@FirstMenuId", ValueTemp),
									new SQLiteParameter("@ID", ID)
								};
								error = database.ExecuteNonQuery(sql, para);
								if (!string.IsNullOrEmpty(error))
									if (Func.LogErrorWrite)
									{
										Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateFirstMenuInCloud:" + error);
									}
							}
						}

					}
				}
			}
			catch 
			{
	
			}
		}

		//dtChat 第二类导航也作为全局数据配置到相关表格中一次登录终身保存直到下一次修改
		public static void UpdateSecondMenuInCloud(string tabelname, databasetool database, List<Func.FirstMenuInCloud> listmenu)
		{
			// Same flow as UpdateFirstMenuInCloud, including the silent catch, but it writes
			// CommonlyMenuName and CommonlyMenuId, which GetAllMyCompanyList returns as
			// listfirst2.
			try
			{
				lock (XmlHelper.m_Object)
				{
					lock (XmlHelper.m_Object)
					{
						string sql = "select *from " + tabelname;
						DataTable dtTmp = new DataTable();
						string error = database.ExecuteQuery(sql, null, out dtTmp);
						if (!string.IsNullOrEmpty(error))
						{
							if (Func.LogErrorWrite)
							{
								Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSecondMenuInCloud:" + error);
							}
						}
						else
						{
							string ValueTemp = "";
							string Key = "";
							for (int i = 0; i < listmenu.Count; i++)
							{
								Key += listmenu[i].name + ",";
								ValueTemp = ValueTemp + listmenu[i].id + ",";
							}

							if (dtTmp.Rows.Count == 0)
							{
								SQLiteParameter[] paraC = null;
								// Only the last two slots, CommonlyMenuName and CommonlyMenuId,
								// carry values in a new row.
								string[] arr = { "0", "", "", "", "", Key, ValueTemp };
								ConstructPersonCompanyInfo(tabelname, ref sql, ref paraC, arr);
								error = database.ExecuteNonQuery(sql, paraC);
								if (!string.IsNullOrEmpty(error))
									if (Func.LogErrorWrite)
									{
										Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSecondMenuInCloud:" + error);
									}
							}
							else
							{
								string ID = dtTmp.Rows[0]["ID"].ToString();
								sql = "UPDATE " + tabelname + " set CommonlyMenuName=@CommonlyMenuName,CommonlyMenuId=@CommonlyMenuId"
								      + " where ID=@ID";
								SQLiteParameter[] para =
								{
									new SQLiteParameter("@CommonlyMenuName", Key),
									new SQLiteParameter("@CommonlyMenuId", ValueTemp),
									new SQLiteParameter("@ID", ID)
								};
								error = database.ExecuteNonQuery(sql, para);
								if (!string.IsNullOrEmpty(error))
									if (Func.LogErrorWrite)
									{
										Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSecondMenuInCloud:" + error);
									}
							}
						}

					}
				}
			}
			catch
			{
			}
		}

		//读取连接账号
		public static List<Func.PersonInAllCompany> GetAllMyCompanyList(string tabelname, databasetool database, ref List<Func.FirstMenuInCloud> listfirst1, ref List<Func.FirstMenuInCloud> listfirst2)
		{
			// Both ref lists are replaced with new empty lists before anything is read, so callers
			// get non-null lists even when the table is empty or the read fails.
			List<Func.PersonInAllCompany> list = new List<Func.PersonInAllCompany>();
			listfirst1 = new List<Func.FirstMenuInCloud>();
			listfirst2 = new List<Func.FirstMenuInCloud>();
			try
			{
				lock (XmlHelper.m_Object)
				{
					string sql = "select *from " + tabelname;
					DataTable dtTmp = new DataTable();
					string error = database.ExecuteQuery(sql, null, out dtTmp);
					if (!string.IsNullOrEmpty(error))
					{
						if (Func.LogErrorWrite)
						{
							Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetAllMyCompanyList:" + error);
						}
					}
					else
					{
						// Only the first row is read, matching the writers that keep a single row.
						if (dtTmp.Rows.Count > 0)
						{
							string memIDTemp = dtTmp.Rows[0]["MypubActId"].ToString();
							string memPSTemp = dtTmp.Rows[0]["MypubActName"].ToString();
							// Both columns must be non-empty and split into the same number of
							// parts, or no pairs are returned. Empty parts, such as the one after
							// a trailing comma, are skipped pair by pair.
							if (!string.IsNullOrEmpty(memIDTemp) && !string.IsNullOrEmpty(memPSTemp))
							{
								string[] arrUserIDTemp = memIDTemp.Split(',');
								string[] arrPasswordTemp = memPSTemp.Split(',');
								if (arrUserIDTemp.Length == arrPasswordTemp.Length)
								{
									for (int i = 0; i < arrPasswordTemp.Length; i++)
									{
										if (!string.IsNullOrEmpty(arrUserIDTemp[i]) &&
										    !string.IsNullOrEmpty(arrPasswordTemp[i]))
										{
											Func.PersonInAllCompany Person = new Func.PersonInAllCompany(arrUserIDTemp[i], arrPasswordTemp[i]);
											list.Add(Person);
										}
									}
								}
							}
                          //第一导航
							string menuid = dtTmp.Rows[0]["FirstMenuId"].ToString();
							string menuname = dtTmp.Rows[0]["FirstMenuName"].ToString();
                           //第二导航
						    string menuname1 = dtTmp.Rows[0]["CommonlyMenuName"].ToString();
						    string menuid1 = dtTmp.Rows[0]["CommonlyMenuId"].ToString();

							// FirstMenuId and FirstMenuName become listfirst1 under the same
							// positional rules, each entry built as (name, id).
							if (!string.IsNullOrEmpty(menuid) && !string.IsNullOrEmpty(menuname))
							{
								string[] arrmenuid = menuid.Split(',');
								string[] arrmenuname = menuname.Split(',');
								if (arrmenuid.Length == arrmenuname.Length)
								{
									for (int i = 0; i < arrmenuname.Length; i++)
									{
										if (!string.IsNullOrEmpty(arrmenuid[i]) && !string.IsNullOrEmpty(arrmenuname[i]))
										{
											Func.FirstMenuInCloud first = new Func.FirstMenuInCloud(arrmenuname[i], arrmenuid[i]);
											listfirst1.Add(first);
										}
									}
								}
							}
					        // CommonlyMenuId and CommonlyMenuName become listfirst2 with the same
					        // length check and empty-part skipping.
					        if (!string.IsNullOrEmpty(menuid1) && !string.IsNullOrEmpty(menuname1))
					        {
					            string[] arrmenuid = menuid1.Split(',');
					            string[] arrmenuname = menuname1.Split(',');
					            if (arrmenuid.Length == arrmenuname.Length)
					            {
					                for (int i = 0; i < arrmenuname.Length; i++)
					                {
					                    if (!string.IsNullOrEmpty(arrmenuid[i]) && !string.IsNullOrEmpty(arrmenuname[i]))
					                    {
					                        Func.FirstMenuInCloud first = new Func.FirstMenuInCloud(arrmenuname[i], arrmenuid[i]);
					                        listfirst2.Add(first);
					                    }
					                }
					            }
					        }
            			}
					}
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetAllMyCompanyList:" + ex.Message);
				}
			}
			return list;
		}

		/// <summary>
		/// Builds the insert for a member-list row; the positions in paravalue map to ID, Name,
		/// MemberID, MemberName, Type, Note and Gnote. With null or fewer than five values every
		/// column is bound as an empty string. Both callers pass seven values.
		/// </summary>
		private static void ConstructGroupAndCompanyAdressMemberInfo(string tabelname, ref string sql,
			ref SQLiteParameter[] parameters, string[] paravalue = null)
		{
			sql =
				"Insert into " + tabelname + " (ID,Name,MemberID,MemberName,Type,Note,Gnote)" +
				"VALUES(@ID1, @Name1,@MemberID1,@MemberName1,@Type1,@Note1,@Gnote1)";
			parameters = new SQLiteParameter[7];
			if (paravalue == null || paravalue.Length < 5)
			{
				parameters[0] = new SQLiteParameter("@ID1", "");
				parameters[1] = new SQLiteParameter("@Name1", "");
				parameters[2] = new SQLiteParameter("@MemberID1", "");
				parameters[3] = new SQLiteParameter("@MemberName1", "");
				parameters[4] = new SQLiteParameter("@Type1", "");
				parameters[5] = new SQLiteParameter("@Note1", "");
				parameters[6] = new SQLiteParameter("@Gnote1", "");
				return;
			}

			parameters[0] = new SQLiteParameter("@ID1", paravalue[0]);
			parameters[1] = new SQLiteParameter("@Name1", paravalue[1]);
			parameters[2] = new SQLiteParameter("@MemberID1", paravalue[2]);
			parameters[3] = new SQLiteParameter("@MemberName1", paravalue[3]);
			parameters[4] = new SQLiteParameter("@Type1", paravalue[4]);
			parameters[5] = new SQLiteParameter("@Note1", paravalue[5]);
			parameters[6] = new SQLiteParameter("@Gnote1", paravalue[6]);
		}

		//群添加、删除成员时，更新此群成员状况，以及此表主要用于sys消息中添加群的人员信息,目前每次有变动就会双向更新因此直接覆盖，而不是更新
		public static void UpdateGroupDeatilInfo(string tabelname, databasetool database, string groupid, string memeberID,
			string membername, string note, string gnote)
		{
			try
			{
				lock (XmlHelper.m_Object)
				{
					//群名、信息并没有发送过来，contact中只记录了群成员，没有记录群名群信息
					string sql = "select *from " + tabelname + " where ID=@ID and Type='0'";
					SQLiteParameter[] paraQ = { new SQLiteParameter("@ID", groupid ?? "") };
					DataTable dtTmp = new DataTable();
					string error = database.ExecuteQuery(sql, paraQ, out dtTmp);
					if (!string.IsNullOrEmpty(error))
					{
						if (Func.LogErrorWrite)
							Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateGroupDeatilInfo:" + error);
					}
					else
					{
						//为空时插入新的，不为空时覆盖
						if (dtTmp.Rows.Count == 0)
						{
							SQLiteParameter[] paraC = null;
							// The insert leaves Name empty and stores Type '0'.
							string[] arr = {groupid, "", memeberID, membername, "0", note, gnote};
							ConstructGroupAndCompanyAdressMemberInfo(tabelname, ref sql, ref paraC, arr);
							error = database.ExecuteNonQuery(sql, paraC);
							if (!string.IsNullOrEmpty(error))
								if (Func.LogErrorWrite)
									Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateGroupDeatilInfo:" + error);
						}
						else //UPDATE 多个列以逗点分开
						{
							// For an existing row, all four list columns are overwritten with the
							// new strings, so callers must pass the group's complete member lists
							// rather than a change.
							sql = "update  " + tabelname + "  set " + "MemberID=@MemberID," + "MemberName=@MemberName," +
							      "Note=@Note," + "Gnote=@Gnote" + " where ID=@ID and Type='0'";
							// Null arguments become empty strings here; the insert path passes
							// them through the array without this substitution.
							SQLiteParameter[] para =
							{
								new SQLiteParameter("@MemberID", memeberID ?? ""),
								new SQLiteParameter("@MemberName", membername ?? ""),
								new SQLiteParameter("@Note", note ?? ""),
								new SQLiteParameter("@Gnote", gnote ?? ""),
								new SQLiteParameter("@ID", groupid ?? "")
							};
							error = database.ExecuteNonQuery(sql, para);
							if (!string.IsNullOrEmpty(error))
								if (Func.LogErrorWrite)
									Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateGroupDeatilInfo:" + error);
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateGroupDeatilInfo:" + ex.Message);
				}
			}
		}

		//得到群内成员，Key:memid;value:membername
		public static Dictionary<string, string> GetGroupInfo(string tabelname, databasetool database, string groupid)
		{
			// Maps member ID to display name; it comes back empty on no row, a query error or an
			// exception.
			Dictionary<string, string> dicTmp = new Dictionary<string, string>();
			try
			{
				lock (XmlHelper.m_Object)
				{
					string sql = "select *from " + tabelname + " where ID=@ID and Type='0'";
					SQLiteParameter[] para = { new SQLiteParameter("@ID", groupid ?? "") };
					DataTable dtTmp = new DataTable();
					string error = database.ExecuteQuery(sql, para, out dtTmp);
					if (!string.IsNullOrEmpty(error))
					{
						if (Func.LogErrorWrite)
							Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetGroupInfo:" + error);
					}
					else
					{
						if (dtTmp.Rows.Count > 0)
						{
							string memIDList = dtTmp.Rows[0]["MemberID"].ToString();
							string memNameList = dtTmp.Rows[0]["MemberName"].ToString();
							string noteList = "";
							// Columns.Contains lets the read work on a table without a Note
							// column, and then no alias is applied.
							if (dtTmp.Columns.Contains("Note"))
							{
								noteList = dtTmp.Rows[0]["Note"].ToString();
							}
							// MemberID, MemberName and Note are parallel comma lists, and a
							// non-empty note at a position replaces the name there. Example:
							// MemberID 'm1,m2', MemberName 'Ann,Bo' and Note ',Bob' give {m1: Ann,
							// m2: Bob}.
							string[] arrmemid = memIDList.Split(',');
							string[] arrmemname = memNameList.Split(',');
							//此群设置了成员别名
							string[] arrmemnote = noteList.Split(',');
							for (int i = 0; i < arrmemid.Length; i++)
							{
								// Empty IDs and repeated IDs are skipped, so the first occurrence
								// of an ID wins.
								if (!string.IsNullOrEmpty(arrmemid[i]) && !dicTmp.ContainsKey(arrmemid[i]))
								{
									string nameTemp = arrmemname[i];
									// Note can have fewer parts than MemberID; an empty Note
									// splits into one empty part. The length check then falls back
									// to the plain name.
									if (arrmemnote.Length > i)
									{
										if (!string.IsNullOrEmpty(arrmemnote[i]))
										{
											nameTemp = arrmemnote[i];
										}
									}
									dicTmp.Add(arrmemid[i], nameTemp);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetGroupInfo:" + ex.Message);
			}
			return dicTmp;
		}

		//得到群内成员，及成员信息，备注及群内备注信息
		public static void GetGroupInfo(string tabelname, databasetool database, string groupid,
			ref List<Func.MemberList> listitem)
		{
			// listitem is replaced with a new list first, so the caller gets a non-null list even
			// when nothing is found.
			listitem = new List<Func.MemberList>();
			try
			{
				lock (XmlHelper.m_Object)
				{
					string sql = "select *from " + tabelname + " where ID=@ID and Type='0'";
					SQLiteParameter[] para = { new SQLiteParameter("@ID", groupid ?? "") };
					DataTable dtTmp = new DataTable();
					string error = database.ExecuteQuery(sql, para, out dtTmp);
					if (!string.IsNullOrEmpty(error))
					{
						if (Func.LogErrorWrite)
							Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetGroupInfoList:" + error);
					}
					else
					{
						if (dtTmp.Rows.Count > 0)
						{
							string memIDList = dtTmp.Rows[0]["MemberID"].ToString();
							string memNameList = dtTmp.Rows[0]["MemberName"].ToString();
							string noteList = "";
							if (dtTmp.Columns.Contains("Note"))
							{
								noteList = dtTmp.Rows[0]["Note"].ToString();
							}
							string glistName = "";
							if (dtTmp.Columns.Contains("Gnote"))
							{
								glistName = dtTmp.Rows[0]["Gnote"].ToString();
							}
							// Unlike the dictionary overload, entries are not filtered: every
							// position in MemberID produces a member, including empty or repeated
							// IDs. Note and Gnote are kept as separate fields instead of replacing
							// the name.
							string[] arrmemid = memIDList.Split(',');
							string[] arrmemname = memNameList.Split(',');
							//此群设置了成员别名
							string[] arrmemnote = noteList.Split(',');
							string[] arrmemgname = glistName.Split(',');
							for (int i = 0; i < arrmemid.Length; i++)
							{
								string gname = "";
								// Missing positions in Note or Gnote become empty strings.
								// MemberName is indexed directly, so if it has fewer parts than
								// MemberID the exception is logged and the list keeps what was
								// added so far.
								if (arrmemnote.Length > i)
								{
									gname = arrmemnote[i];
								}
								string gnoteTemp = "";
								if (arrmemgname.Length > i)
								{
									gnoteTemp = arrmemgname[i];
								}
								Func.MemberList member = new Func.MemberList(arrmemid[i], arrmemname[i], gname, gnoteTemp);
								listitem.Add(member);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetGroupInfoList:" + ex.Message);
			}
		}

		//更新企业联系人信息,目前每次有变动就会双向更新因此直接覆盖，而不是更新
		public static void UpdateCompanyConcerdPersonInfo(string tabelname, databasetool database, string companyid1,
			List<Func.PersonInDepartment> PersonInfo)
		{
			try
			{
				lock (XmlHelper.m_Object)
				{
					// A null or empty person list returns without writing, so an existing company
					// row keeps its old members.
					if (PersonInfo == null || PersonInfo.Count == 0)
					{
						return;
					}
					string memberID = "";
					string memberName = "";
					string memberphone = "";

					// Builds comma lists with separators only between items, so there is no
					// trailing comma. While memberID is still empty each person replaces the
					// accumulated strings, so leading persons with an empty memId leave nothing
					// behind. Example: p1/A and p2/B give 'p1,p2' and 'A,B'.
					for (int i = 0; i < PersonInfo.Count; i++)
					{
						if (string.IsNullOrEmpty(memberID))
						{
							memberID = PersonInfo[i].memId;
							memberName = PersonInfo[i].name;
							memberphone = PersonInfo[i].phone;
						}
						else
						{
							memberID = memberID + "," + PersonInfo[i].memId;
							memberName = memberName + "," + PersonInfo[i].name;
							memberphone = memberphone + "," + PersonInfo[i].phone;
						}
					}
					// Company rows are found by ID = companyid1 and Type '1'.
					string sql = "select *from " + tabelname + " where ID=@ID and Type='1'";
					SQLiteParameter[] paraQ = { new SQLiteParameter("@ID", companyid1 ?? "") };
					DataTable dtTmp = new DataTable();
					string error = database.ExecuteQuery(sql, paraQ, out dtTmp);
					if (!string.IsNullOrEmpty(error))
					{
						if (Func.LogErrorWrite)
							Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyConcerdPersonInfo:" + error);
						// On a query error it returns after logging instead of falling through to
						// the insert, so a failed read does not add a row.
						return;
					}
					if (dtTmp.Rows.Count == 0)
					{
						SQLiteParameter[] paraC = null;
						// The insert stores Type '1' and leaves Name, Note and Gnote empty.
						string[] arr = {companyid1, "", memberID, memberName, "1", "", ""};
						ConstructGroupAndCompanyAdressMemberInfo(tabelname, ref sql, ref paraC, arr);
						error = database.ExecuteNonQuery(sql, paraC);
						if (!string.IsNullOrEmpty(error))
							if (Func.LogErrorWrite)
								Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyConcerdPersonInfo:" + error);
					}
					else //UPDATE 多个列以逗点分开
					{
						// The update replaces MemberID and MemberName whole and leaves Note and
						// Gnote unchanged.
						sql = "update " + tabelname + " set " + "MemberID=@MemberID," + "MemberName=@MemberName" +
						      " where ID=@ID and Type='1'";
						SQLiteParameter[] para =
						{
							new SQLiteParameter("@MemberID", memberID ?? ""),
							new SQLiteParameter("@MemberName", memberName ?? ""),
							new SQLiteParameter("@ID", companyid1 ?? "")
						};
						error = database.ExecuteNonQuery(sql, para);
						if (!string.IsNullOrEmpty(error))
							if (Func.LogErrorWrite)
								Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyConcerdPersonInfo:" + error);
					}
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyConcerdPersonInfo:" + ex.Message);
				}
			}
		}
	}
}

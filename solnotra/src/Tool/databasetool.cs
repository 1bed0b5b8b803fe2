/*
 * Runs SQLite statements against one database file and keeps a few known chat tables in an
 * expected shape. Every public method opens its own connection inside a lock on a static object
 * shared by all instances, so calls are serialized across the process. Each method reports failure
 * by returning a formatted exception message instead of throwing, and an empty string means
 * success. Schema upkeep runs from CreatTabel to JudgeAndCreatTabel, which uses TabelExit to check
 * for a table and then either creates it or hands it to AddColumn. AddColumn reads the current
 * columns with GetColunmnName and rebuilds the table when they differ from its expected list.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Linq;

namespace solnotra.Tool
{
    public class databasetool
    {
        /// <summary>
        /// Static lock object shared by every instance, so two instances that point at different
        /// files still wait on each other.
        /// </summary>
        public static object obj = new object();
        private string _connectionString = string.Empty;

        public databasetool(string db_name)
        {
            // The name becomes the SQLite data source, that is, the database file path.
            _connectionString = string.Format(@"data source={0}", db_name);

        }
        /// <summary> 
        /// 执行指定SQL语句并将返回结果填充到DataTable 
        /// </summary> 
        public string ExecuteQuery(string sql_query, SQLiteParameter[] parameters, out DataTable dt)
        {
            // dt is created before any work, so a failed query still hands back an empty table
            // together with the message.
            dt = new DataTable();
            lock (obj)
            {
                string ms = string.Empty;
                // A new connection is opened and closed on every call, so no connection outlives
                // the lock that guards it.
                using (SQLiteConnection conn = new SQLiteConnection(_connectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        conn.Open();
                        cmd.CommandText = sql_query;
                        if (parameters != null)
                        {
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddRange(parameters);
                        }

                        // Only the fill is inside try; errors from opening the connection or
                        // adding parameters reach the caller as exceptions.
                        try
                        {
                            SQLiteDataAdapter sqlite = new SQLiteDataAdapter(cmd);
                            sqlite.Fill(dt);
                        }
                        catch (Exception ex)
                        {
                            ms = CreateExceptionMessage(ex);
                        }
                    }
                    conn.Close();
                    return ms;
                }
            }
        }
        /// <summary>
        /// 总条目数
        /// </summary>
        public String ExecuteQuery(string sql_query, SQLiteParameter[] parameters, ref int totalnum)
        {
            lock (obj)
            {
                string ms = string.Empty;
                using (SQLiteConnection conn = new SQLiteConnection(_connectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        conn.Open();
                        cmd.CommandText = sql_query;
                        if (parameters != null)
                        {
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddRange(parameters);
                        }

                        try
                        {
                            // Each row overwrites totalnum with its first column read as Int32, so
                            // the last row wins; with no rows the caller's value stays untouched.
                            SQLiteDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                            while (myReader.Read())
                            {
                                totalnum = myReader.GetInt32(0);
                            }
                        }
                        catch (Exception ex)
                        {
                            ms = CreateExceptionMessage(ex);
                        }
                    }
                    conn.Close();
                    return ms;
                }
            }
        }

        /// <summary>  
        /// 执行一条指定的数据库语句。  
        /// </summary>  
        /// <param name="sql_query">一条 SQL 语句。</param>  
        /// <param name="parameters">SQL 语句可能需要的参数.</param>  
        public string ExecuteNonQuery(string sql_query, System.Data.SQLite.SQLiteParameter[] parameters = null)
        {
            // Unlike the query overloads, parameters are appended without a Clear first; passing
            // null runs the statement with no parameters.
            String ms = string.Empty;
            lock (obj)
            {
                using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(this._connectionString))
                {

                    using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                    {

                        conn.Open();
                        cmd.CommandText = sql_query;
                        if (parameters != null)
                        {
                            cmd.Parameters.AddRange(parameters);
                        }
                        try
                        {
                            cmd.ExecuteNonQuery();

                        }
                        catch (Exception ex)
                        {
                            ms = CreateExceptionMessage(ex);
                        }
                        cmd.Dispose();
                    }
                    conn.Close();
                    conn.Dispose();
                }
            }

            return ms;
        }
        /// <summary>
        /// Builds the error text returned by every method: a fixed heading, the exception message
        /// and its stack trace on separate lines.
        /// </summary>
        private string CreateExceptionMessage(Exception ex)
        {
            string ms = string.Empty;
            // Exception detail  
            ms = string.Format("An error occured while executing a query.\r\nException Message: {0}\r\nStack Trace:\r\n{1}", ex.Message, ex.StackTrace);
            return ms;
        }



        /// <summary>  
        /// 执行一条指定的数据库语句。  
        /// </summary>  
        /// <param name="sql">一条 SQL 插入语句。</param>  
        /// <param name="parameters">SQL 语句可能需要的参数.</param>  
        public string InsertMultipleData(string sql, System.Data.SQLite.SQLiteParameter[] parameters, DataSet DT)
        {
            // The outer try turns setup errors, such as a null parameters array or a DataSet with
            // no tables, into a message like the other methods return.
            try
            {
                string ms = string.Empty;
                lock (obj)
                {
                    using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(this._connectionString))
                    {

                        using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                        {
                            conn.Open();
                            using (System.Data.SQLite.SQLiteTransaction trans = conn.BeginTransaction())
                            {
                                cmd.CommandText = sql;
                                // 添加相应的参数名称及数据类型  
                                for (int i = 0; i < parameters.Length; i++)
                                {
                                    // Parameters get only names and types here; their values are
                                    // set row by row below.
                                    cmd.Parameters.Add(parameters[i].ParameterName, parameters[i].DbType);
                                }

                                // 添加相应的参数值  
                                for (int l = 0; l < DT.Tables[0].Rows.Count; l++)
                                {
                                    // Column j of each row goes into parameter j by position,
                                    // converted to text, so the table's column order must match
                                    // the parameter order and the table may have no more columns
                                    // than there are parameters.
                                    for (int j = 0; j < DT.Tables[0].Columns.Count; j++)
                                    {
                                        cmd.Parameters[j].Value = DT.Tables[0].Rows[l][j].ToString();
                                    }
                                    try
                                    {
                                        cmd.ExecuteNonQuery();
                                    }
                                    catch (Exception ex)
                                    {
                                        // Returning here leaves the transaction uncommitted, and
                                        // disposing it rolls back every row already inserted; with
                                        // three rows and a failure on the second, none are kept.
                                        ms = CreateExceptionMessage(ex);
                                        return ms;
                                    }
                                }
                                // Commit runs only after every row has succeeded.
                                trans.Commit();
                            }
                            cmd.Dispose();
                        }
                        conn.Close();
                        conn.Dispose();
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                return CreateExceptionMessage(ex);
            }
        }
        /// <summary>  
        /// 执行多条指定的数据库语句。  
        /// </summary>  
        /// <param name="sql">SQL 语句。</param>  
        public string UpdateMultipleData(string[] sql)
        {
            try
            {
                string ms = string.Empty;
                lock (obj)
                {
                    using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(this._connectionString))
                    {

                        using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                        {

                            conn.Open();
                            using (System.Data.SQLite.SQLiteTransaction trans = conn.BeginTransaction())
                            {
                                // Statements run in array order inside one transaction; the first
                                // failure returns its message, and the using block rolls back all
                                // earlier statements.
                                for (int i = 0; i < sql.Length; i++)
                                {
                                    cmd.CommandText = sql[i];
                                    try
                                    {
                                        cmd.ExecuteNonQuery();
                                    }
                                    catch (Exception ex)
                                    {
                                        ms = CreateExceptionMessage(ex);
                                        return ms;
                                    }
                                }
                                trans.Commit();
                            }
                            cmd.Dispose();
                        }
                        conn.Close();
                        conn.Dispose();
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                return CreateExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Treats the dictionary's values, not its keys, as table names; a null or empty dictionary
        /// succeeds with nothing to do. JudgeAndCreatTabel catches its own errors, so each name is
        /// attempted even if an earlier one failed.
        /// </summary>
        private Boolean CreatTabel(Dictionary<string, string> tabelname)
        {
            try
            {
                lock (obj)
                {
                    if (tabelname == null || tabelname.Count == 0)
                        return true;

                    foreach (var item in tabelname.Keys)
                    {
                        JudgeAndCreatTabel(tabelname[item]);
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
        /// Lists all table names from sqlite_master and compares each to tablename with exact,
        /// case-sensitive equality. exit is reset to false first, so a query failure reports the
        /// table as missing. It takes no lock itself and runs here only from code already holding
        /// obj.
        /// </summary>
        private void TabelExit(string tablename, ref bool exit)
        {
            exit = false;
            bool ex = false;
            DataTable dt = new DataTable();
            string sql = "select name from sqlite_master where type = 'table' order by name";
            using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(this._connectionString))
            {

                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                {

                    conn.Open();
                    cmd.CommandText = sql;
                    try
                    {
                        SQLiteDataAdapter sqlite = new SQLiteDataAdapter(cmd);
                        sqlite.Fill(dt);

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            if (dt.Rows[i]["name"].ToString() == tablename)
                            {
                                ex = true;
                                exit = true;
                                break;
                            }
                        }
                    }
                    catch
                    {
                        exit = ex;
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// Finds the current columns by running a zero-row select and reading the result schema. If
        /// the table is missing or the query fails, the list is set to null.
        /// </summary>
        private void GetColunmnName(string tablename, ref List<string> columnname)
        {

            try
            {
                // The ref argument is replaced with a fresh list, so whatever the caller passed in
                // is discarded.
                columnname = new List<string>();
                using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(this._connectionString))
                {
                    using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                    {
                        conn.Open();
                        try
                        {
                            string sql = " SELECT * FROM " + tablename + " limit 0,0";
                            cmd.CommandText = sql;
                            SQLiteDataAdapter sqlite = new SQLiteDataAdapter(cmd);
                            DataTable dt = new DataTable();
                            sqlite.Fill(dt);

                            if (dt.Columns.Count > 0)
                            {
                                for (int i = 0; i < dt.Columns.Count; i++)
                                {
                                    columnname.Add(dt.Columns[i].ColumnName);
                                }
                            }

                        }
                        catch
                        {
                            columnname = null;
                        }
                        conn.Close();
                    }
                }
            }
            catch
            {
                columnname = null;
            }

        }
        /// <summary>
        /// Builds the expected CREATE statement and column list for a known table name; UnReadMsg
        /// and any other name leave both empty. The returned string stays empty on every path, so
        /// the outcome shows only in the table itself.
        /// </summary>
        private string AddColumn(System.String tableName)
        {
            string ms = "";
            string sql = "";
            string sql2 = "";
            List<string> columnnametotal = new List<string>();
            try
            {
                if (tableName == "PersonChat")
                {
                    sql = "CREATE TABLE if not exists '" + tableName + "'(Memid varchar(12),Record text,SendType integer,Success varchar(2) not null,NewMsgId varchar(24),MsgId varchar(24) PRIMARY KEY)";
                    columnnametotal.Add("Memid");
                    columnnametotal.Add("Record");
                    columnnametotal.Add("SendType");
                    columnnametotal.Add("Success");
                    columnnametotal.Add("NewMsgId");
                    columnnametotal.Add("MsgId");
                }
                else if (tableName == "GroupChat")
                {
                    sql = "CREATE TABLE if not exists '" + tableName + "'(GroupId varchar(12),Sender varchar(10),SenderName text,Record text,Success varchar(2) not null,NewMsgId varchar(24),MsgId varchar(24) PRIMARY KEY)";
                    columnnametotal.Add("GroupId");
                    columnnametotal.Add("Sender");
                    columnnametotal.Add("SenderName");
                    columnnametotal.Add("Record");
                    columnnametotal.Add("Success");
                    columnnametotal.Add("NewMsgId");
                    columnnametotal.Add("MsgId");

                }
                else if (tableName == "UnReadMsg")
                {
                }
                else if (tableName == "DeleteRecordTime")
                {
                    sql = "CREATE TABLE if not exists '" + tableName + "'(IsRobot varchar(2),PPID text, RobotID text,DeleteTime varchar(24) PRIMARY KEY)";
                    columnnametotal.Add("IsRobot");
                    columnnametotal.Add("PPID");
                    columnnametotal.Add("RobotID");
                    columnnametotal.Add("DeleteTime");
                }
                else if (tableName == "RobotChat")
                {
                    sql = "CREATE TABLE if not exists '" + tableName + "'(pubActId varchar(12),RobotID varchar(50),Record text,SendType integer,OutUrl text ,NewMsgId varchar(24),RobotName text,AnswerUrl text,MsgId varchar(24) PRIMARY KEY)";
                    columnnametotal.Add("pubActId");
                    columnnametotal.Add("RobotID");
                    columnnametotal.Add("Record");
                    columnnametotal.Add("SendType");
                    columnnametotal.Add("OutUrl");
                    columnnametotal.Add("NewMsgId");
                    columnnametotal.Add("RobotName");
                    columnnametotal.Add("AnswerUrl");
                    columnnametotal.Add("MsgId");

                }

                // A null list means the table could not be read, so nothing is changed.
                List<string> listcolumn = null;
                GetColunmnName(tableName, ref listcolumn);
                if (listcolumn == null)
                    return ms;

                // The table is left alone only when it has exactly the expected number of columns
                // and none is missing; a DeleteRecordTime table holding IsRobot and DeleteTime has
                // 2 columns where 4 are expected, so it is rebuilt.
                int missingColumns = columnnametotal.Count((string t) => { return !listcolumn.Contains(t); });
                if (listcolumn.Count == columnnametotal.Count && missingColumns == 0)
                {

                }
                else
                {
                    // The copy statement lists only the old columns, quoted, on both sides, so new
                    // columns start as NULL; for the DeleteRecordTime case it copies
                    // "IsRobot","DeleteTime" from oldDeleteRecordTime. An old column missing from
                    // the expected list makes this insert fail and the rebuild roll back.
                    if (listcolumn.Count > 0)
                    {
                        sql2 = "insert into " + tableName + "(";
                        string columnnameold = "";
                        for (int i = 0; i < listcolumn.Count; i++)
                        {
                            if (i != listcolumn.Count - 1)
                            {
                                columnnameold += "\"" + listcolumn[i] + "\",";
                            }
                            else
                            {
                                columnnameold += "\"" + listcolumn[i] + "\"";
                            }
                        }
                        sql2 += columnnameold + ")";
                        sql2 += " select " + columnnameold + " from old" + tableName;
                    }
                    // The four steps below run in one transaction. If one fails, later steps are
                    // skipped and the transaction is rolled back, leaving the table as it was.
                    using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(this._connectionString))
                    {

                        using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand())
                        {
                            conn.Open();
                            cmd.Connection = conn;
                            // The command is bound to this transaction so every step below belongs
                            // to it.
                            System.Data.SQLite.SQLiteTransaction trans = conn.BeginTransaction();
                            cmd.Transaction = trans;
                            // The existing table is renamed to old plus its name first, so the
                            // CREATE can reuse the original name.
                            string sql1 = "ALTER TABLE " + tableName + " RENAME TO old" + tableName;
                            cmd.CommandText = sql1;
                            try
                            {
                                cmd.ExecuteNonQuery();

                                cmd.CommandText = sql;
                                cmd.ExecuteNonQuery();

                                cmd.CommandText = sql2;
                                cmd.ExecuteNonQuery();

                                // Dropping the renamed copy is the last step, so the old data
                                // stays until the copy has succeeded.
                                sql = "DROP TABLE old" + tableName; ;
                                cmd.CommandText = sql;
                                cmd.ExecuteNonQuery();

                                trans.Commit();
                            }
                            catch
                            {
                                trans.Rollback();
                            }
                            conn.Close();
                        }
                    }
                }
                return ms;
            }
            catch
            {
                return ms;
            }

        }
        /// <summary>
        /// Handles four known names. PersonChat and GroupChat are only created when missing and are
        /// never reshaped, while DeleteRecordTime and RobotChat are passed to AddColumn when they
        /// already exist. Any other name does nothing.
        /// </summary>
        private void JudgeAndCreatTabel(System.String tableName)
        {
            try
            {
                string sql = "";
                bool isexit = false;
                if (tableName == "PersonChat")
                {
                    TabelExit(tableName, ref isexit);
                    if (!isexit)
                    {
                        sql = "CREATE TABLE if not exists '" + tableName + "'(Memid varchar(12),Record text,SendType integer,Success varchar(2) not null,NewMsgId varchar(24),MsgId varchar(24) PRIMARY KEY)";
                    }
                }
                else if (tableName == "GroupChat")
                {
                    TabelExit(tableName, ref isexit);
                    if (!isexit)
                    {
                        sql = "CREATE TABLE if not exists '" + tableName + "'(GroupId varchar(12),Sender varchar(10),SenderName text,Record text,Success varchar(2) not null,NewMsgId varchar(24),MsgId varchar(24) PRIMARY KEY)";
                    }
                }
                else if (tableName == "DeleteRecordTime")
                {
                    TabelExit(tableName, ref isexit);
                    if (isexit)
                    {
                        string ms = AddColumn(tableName);
                    }
                    else
                    {
                        // A new DeleteRecordTime gets only two columns here; on a later call the
                        // table exists, and AddColumn finds 2 of the 4 expected columns and
                        // rebuilds it with PPID and RobotID added.
                        sql = "CREATE TABLE if not exists '" + tableName + "'( IsRobot varchar(2), DeleteTime varchar(24) PRIMARY KEY)";
                    }
                }
                else if (tableName == "RobotChat")
                {
                    TabelExit(tableName, ref isexit);
                    if (isexit)
                    {
                        string ms = AddColumn(tableName);
                    }
                    else
                    {
                        sql = "CREATE TABLE if not exists '" + tableName + "'(pubActId varchar(12),RobotID varchar(50),Record text,SendType integer,OutUrl text ,NewMsgId varchar(24),RobotName text,AnswerUrl text,MsgId varchar(24) PRIMARY KEY)";
                    }
                }
                // sql is still empty when the table already existed or the name is unknown.
                if (string.IsNullOrEmpty(sql))
                    return;
                using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(this._connectionString))
                {

                    using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand())
                    {
                        conn.Open();
                        cmd.Connection = conn;
                        cmd.CommandText = sql;
                        try
                        {
                            // Creation errors are swallowed, like every other error in this
                            // method.
                            cmd.ExecuteNonQuery();
                        }
                        catch
                        {

                        }
                        conn.Close();
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Reads the table's stored CREATE statement from sqlite_master through a bound parameter;
        /// if the table is missing, Rows[0] throws and the catch ignores it.
        /// </summary>
        private void GetColumn(String tablename)
        {
            using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(this._connectionString))
            {
                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                {
                    conn.Open();
                    try
                    {
                        string sql = " SELECT name, sql FROM sqlite_master WHERE type = 'table' AND name = @tablename";
                        cmd.CommandText = sql;
                        cmd.Parameters.AddWithValue("@tablename", tablename);
                        SQLiteDataAdapter sqlite = new SQLiteDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        sqlite.Fill(dt);
                        string columninformation = dt.Rows[0]["sql"].ToString();

                        sql = " alter table " + tablename + " add column RobotName text";
                    }
                    catch
                    {
                    }
                    conn.Close();
                }
            }
        }
    }
}

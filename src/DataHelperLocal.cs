/*
 * Wraps SQL Server access for a database whose server, login, password and catalog come from the
 * "Local" section of an ini file read through API.IniReadValue. GetConStr builds the connection
 * string on first use and caches it in SysVar.sLocalCon, and most query and execute methods here
 * open their own short-lived connection from it. Reads return a DataTable, a DataSet, a scalar or
 * an ArrayList of Hashtable rows; the SqlHelper-based reads show a message box and return null on
 * error. Writes either return an error message (empty on success) or run several statements in one
 * transaction that rolls back on failure.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.Collections;

namespace POS
{
    class DataHelperLocal
    {
        /// <summary>
        /// The first call reads the four ini values and builds the string with
        /// SqlConnectionStringBuilder, which escapes values containing separators. Later calls
        /// return the cached string, so ini edits made after that take effect only once
        /// SysVar.sLocalCon is set back to an empty string.
        /// </summary>
        private static string GetConStr()
        {
            string strConStr = "";
            if (SysVar.sLocalCon == "")
            {
                string strServeName = API.IniReadValue("Local", "SQLServer", API.sIniFile);
                string strUserName = API.IniReadValue("Local", "LogID", API.sIniFile);
                string strPassword = API.IniReadValue("Local", "LogPsw", API.sIniFile);
                string strInitialCatalog = API.IniReadValue("Local", "DB", API.sIniFile);

                strConStr = new SqlConnectionStringBuilder { DataSource = strServeName, InitialCatalog = strInitialCatalog, UserID = strUserName, Password = strPassword }.ConnectionString;
                SysVar.sLocalCon = strConStr;
            }
            else
            {
                strConStr = SysVar.sLocalCon;
            }
            
            return strConStr;
        }

        /// <summary>
        /// Fills a DataTable with a 300-second command timeout and turns it into Hashtable rows
        /// through DataTable2ArrayList. Fill opens and closes the connection itself. Errors are not
        /// caught here and reach the caller.
        /// </summary>
        public static ArrayList Select(string sql)
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConStr());
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.CommandTimeout = 300;
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            return DataTable2ArrayList(dt);
        }

        public static string ExecuteAtWithGo(string sql)
        {
            // cn is never opened here; ExecuteSQLWithGo only reads its connection string and opens
            // a connection of its own.
            using (SqlConnection cn = new SqlConnection(GetConStr()))	//取得连接字符串
            {
                SqlCommand cmd = new SqlCommand(sql, cn);
                return ExecuteSQLWithGo(cmd);
            }
        }

        /// <summary>
        /// Runs a script split into batches inside one transaction and returns an empty string on
        /// success or the SqlException message. Only the text and connection string of oldCmd are
        /// used, so its parameters and timeout are not carried over. Exceptions other than
        /// SqlException are not caught and leave the method.
        /// </summary>
        public static string ExecuteSQLWithGo(SqlCommand oldCmd)
        {
            //以“GO”来拆分语句块
            string[] strArry = System.Text.RegularExpressions.Regex.Split(oldCmd.CommandText, "GO\r\n");
            using (SqlConnection connection = new SqlConnection(oldCmd.Connection.ConnectionString))
            {
                connection.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;

                //用事务保证批处理能作为一个整体运行
                SqlTransaction trans = connection.BeginTransaction();
                cmd.Transaction = trans;
                try
                {
                    for (int i = 0; i < strArry.Length; i++)
                    {
                        String strTemp = strArry[i];

                        // Skips pieces whose trimmed length is 0 or 1, such as the empty piece
                        // left after a final GO.
                        if (strTemp.Trim().Length > 1)
                        {
                            cmd.CommandText = strTemp;
                            cmd.ExecuteNonQuery();
                        }
                    }

                    trans.Commit();
                    return "";
                }
                catch (SqlException ex)
                {
                    // Undoes every batch already run, so a SQL error leaves the script applied all
                    // or nothing.
                    trans.Rollback();
                    return ex.Message;
                }
                finally
                {
                    if (connection.State != ConnectionState.Closed)
                    {
                        connection.Close();
                        connection.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Builds an OLE DB (SQLOLEDB) connection string from the same ini keys. It is cached
        /// separately in SysVar.sReportCon, so it stays independent of GetConStr's cache.
        /// </summary>
        public static string GetReporConStr()
        {
            string strConStr = "";
            if (SysVar.sReportCon == "")
            {
                string strServeName = API.IniReadValue("Local", "SQLServer", API.sIniFile);
                string strUserName = API.IniReadValue("Local", "LogID", API.sIniFile);
                string strPassword = API.IniReadValue("Local", "LogPsw", API.sIniFile);
                string strInitialCatalog = API.IniReadValue("Local", "DB", API.sIniFile);
                strConStr = "Provider=SQLOLEDB.1;Password=" + strPassword + ";Persist Security Info=True;User ID=" + strUserName + ";Initial Catalog=" + strInitialCatalog + ";Data Source=" + strServeName + ";Use Procedure for Prepare=1;Auto Translate=True;Packet Size=4096;Workstation ID=" + strServeName + ";Use Encryption for Data=False;Tag with column collation when possible=False";
                // An empty LogID switches to Windows integrated security (SSPI), and the password
                // is then left out.
                if (strUserName == "")
                    strConStr = "Provider=SQLOLEDB.1;Integrated Security=SSPI;Persist Security Info=False;Initial Catalog=" + strInitialCatalog + ";Data Source=" + strServeName + ";Use Procedure for Prepare=1;Auto Translate=True;Packet Size=4096;Workstation ID=" + strServeName + ";Use Encryption for Data=False;Tag with column collation when possible=False";
                SysVar.sReportCon = strConStr;
            }
            else
            {
                strConStr = SysVar.sReportCon;
            }
            
            return strConStr;
        }

        /// <summary>
        /// Returns the first table of the result. On any error it shows the message in a box titled
        /// "错误" and returns null, so callers must check for null.
        /// </summary>
        public static DataTable GetDataTable(string sSQL)
        {
            try
            {
                return SqlHelper.ExecuteDataset(GetConStr(), CommandType.Text, sSQL).Tables[0];
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "错误");
                return null;
            }
        }

        /// <summary>
        /// Turns each row into a Hashtable keyed by column name and converts DBNull to null.
        /// Because a Hashtable returns null for a missing key too, a null lookup cannot tell an
        /// absent column from a NULL value. Example: columns FID and Name with row (1, DBNull) give
        /// {FID: 1, Name: null}. If two columns share a name, the later one overwrites the earlier.
        /// </summary>
        public static ArrayList DataTable2ArrayList(DataTable data)
        {
            ArrayList rows = new ArrayList();
            for (int i = 0; i < data.Rows.Count; i++)
            {
                DataRow row = data.Rows[i];
                Hashtable ht = new Hashtable();
                for (int n = 0; n < data.Columns.Count; n++)
                {
                    object column = row[n];
                    if(column.GetType() == typeof(System.DBNull)) 
                        column = null;
                    ht[data.Columns[n].ColumnName] = column;
                }
                rows.Add(ht);
            }
            return rows;
        }

        /// <summary>
        /// Same query as GetDataTable, but it catches every exception silently and returns null,
        /// for callers that handle failure without any UI.
        /// </summary>
        public static DataTable TryGetDataTable(string sSQL)
        {
            try
            {
                return SqlHelper.ExecuteDataset(GetConStr(), CommandType.Text, sSQL).Tables[0];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the whole DataSet, so a batch with several SELECTs yields several tables.
        /// </summary>
        public static DataSet GetDataSet(string sSQL)
        {
            try
            {
                return SqlHelper.ExecuteDataset(GetConStr(), CommandType.Text, sSQL);

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "错误");
                return null;
            }
        }

        /// <summary>
        /// Has no catch, so any exception from the parameterized query reaches the caller.
        /// </summary>
        public static DataSet GetDataSet(string strSQL, SqlParameter[] parm)
        {
            return SqlHelper.ExecuteDataset(GetConStr(), CommandType.Text, strSQL, parm);
        }

        /// <summary>
        /// Returns true only when the query succeeded and returned at least one row. A failed query
        /// still shows GetDataTable's message box and then gives false.
        /// </summary>
        public static bool CheckData(string sSQL)
        {
            DataTable t = GetDataTable(sSQL);
            if (t != null && t.Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Probes the connection with a trivial query and returns false on any exception. The outer
        /// catch also covers the SqlConnection constructor, which throws on a malformed connection
        /// string.
        /// </summary>
        public static bool CheckLocalConn()
        {
            try
            {
                string sql = "select 1 as FID";
                SqlConnection conn = new SqlConnection(GetConStr());
                SqlCommand cmd = new SqlCommand(sql, conn);
                // 0 removes the command timeout; the connection timeout still bounds Open.
                cmd.CommandTimeout = 0;
                try
                {
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    conn.Close();
                    return true;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    cmd.Dispose();
                    conn.Dispose();
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first column of the first row. null comes back both on error and when
        /// ExecuteScalar itself yields null, and a NULL cell can arrive as DBNull.
        /// </summary>
        public static object GetValue(string sSQL)
        {
            try
            {
                return SqlHelper.ExecuteScalar(GetConStr(), CommandType.Text, sSQL);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "错误");
                return null;
            }
        }
        /// <summary>
        /// Opens the connection only when it is not already open, so ExecuteSqlTran can reuse one
        /// connection and command across its loop. Input and InputOutput parameters whose Value is
        /// null get DBNull.Value, because ADO.NET does not send a parameter whose Value is null.
        /// </summary>
        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, string cmdText, SqlParameter[] cmdParms)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            cmd.CommandTimeout = 600;
            if (trans != null)
                cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;

            if (cmdParms != null)
            {
                foreach (SqlParameter parameter in cmdParms)
                {
                    if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) && (parameter.Value == null))
                    {
                        parameter.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parameter);
                }
            }
        }
        /// <summary>
        /// Runs every CommandInfo on one connection and one transaction and returns the total rows
        /// affected by the non-check commands. A failed check rolls everything back and returns 0,
        /// and an exception rolls back and is rethrown. A result of 0 can also mean that all
        /// commands succeeded but touched no rows.
        /// </summary>
        public static int ExecuteSqlTran(List<CommandInfo> cmdList)
        {
            using (SqlConnection conn = new SqlConnection(GetConStr()))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    SqlCommand cmd = new SqlCommand();
                    try
                    {
                        int count = 0;
                        //循环
                        foreach (CommandInfo myDE in cmdList)
                        {
                            string cmdText = myDE.CommandText;
                            SqlParameter[] cmdParms = myDE.Parameters;
                            PrepareCommand(cmd, conn, trans, cmdText, cmdParms);
                            // Check commands must contain "count(" (compared in lower case), or
                            // the whole transaction is rolled back. ExcuteEffectRows needs the
                            // count to be above 0; ExcuteExist needs it to be 0. Example: "select
                            // count(*) from T where id=5" returning 3 under ExcuteExist rolls back
                            // and returns 0.
                            if (myDE.EffentNextType == EffentNextType.ExcuteEffectRows || myDE.EffentNextType == EffentNextType.ExcuteExist)
                            {
                                if (myDE.CommandText.ToLower().IndexOf("count(") == -1)
                                {
                                    trans.Rollback();
                                    return 0;
                                }
                                object obj = cmd.ExecuteScalar();
                                // Clears the parameters so they can be added again: a SqlParameter
                                // can belong to only one parameter collection at a time.
                                cmd.Parameters.Clear();
                                bool isHave = false;
                                if (obj == null && obj == DBNull.Value)
                                {
                                    isHave = false;
                                }
                                // Convert.ToInt32 turns a null result into 0 but throws
                                // InvalidCastException on DBNull, which the catch below rolls back
                                // and rethrows.
                                isHave = Convert.ToInt32(obj) > 0;

                                if (myDE.EffentNextType == EffentNextType.ExcuteEffectRows && !isHave)
                                {
                                    trans.Rollback();
                                    return 0;
                                }
                                if (myDE.EffentNextType == EffentNextType.ExcuteExist && isHave)
                                {
                                    trans.Rollback();
                                    return 0;
                                }
                            }
                            else
                            {
                                // Rows affected by check commands are never added to count.
                                // WhenHaveContine aborts the whole transaction when its statement
                                // affects no rows.
                                int val = cmd.ExecuteNonQuery();
                                count += val;
                                if (myDE.EffentNextType == EffentNextType.WhenHaveContine && val == 0)
                                {
                                    trans.Rollback();
                                    return 0;
                                }
                                cmd.Parameters.Clear();
                            }
                        }
                        trans.Commit();
                        return count;
                    }
                    catch
                    {
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string on success or the exception message, with no command timeout. A
        /// null parameters array makes AddRange throw, and that error also comes back as the
        /// message.
        /// </summary>
        public static string ExecuteSQL(string strSQL, SqlParameter[] parameters)
        {
            SqlConnection conn = new SqlConnection(GetConStr());
            SqlCommand cmd = new SqlCommand(strSQL, conn);
            cmd.CommandTimeout = 0;
            try
            {
                conn.Open();
                cmd.Parameters.AddRange(parameters);
                cmd.ExecuteNonQuery();
                conn.Close();
                return "";
            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                cmd.Dispose();
                conn.Dispose();
            }
        }

        public static void SetArgs(string sql,Hashtable args,IDbCommand cmd)
        {
            System.Text.RegularExpressions.MatchCollection ms = System.Text.RegularExpressions.Regex.Matches(sql, @"@\w+");

            foreach (System.Text.RegularExpressions.Match m in ms)
            {
                string name = m.Value;
                object val = args[name];

                if (val == null)
                    val = args[name.Substring(1)];

                if (val == null)
                    val = DBNull.Value;

                if (!cmd.Parameters.Contains(name))
                    cmd.Parameters.Add(new SqlParameter(name, val));
            }

            cmd.CommandText = sql;
        }
        /// <summary>
        /// Same pattern as the parameterized overload: no timeout, empty string on success,
        /// otherwise the exception message.
        /// </summary>
        public static string ExecuteSQL(string strSQL)
        {
            SqlConnection conn = new SqlConnection(GetConStr());
            SqlCommand cmd = new SqlCommand(strSQL, conn);
            cmd.CommandTimeout = 0;
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
                return "";
            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                cmd.Dispose();
                conn.Dispose();
            }
        }

        /// <summary>
        /// Writes the DataTable's pending row changes back using commands derived from the SELECT
        /// in sSQL. Update and delete commands need that SELECT to return a primary key or unique
        /// column. Only SqlException is caught, so other errors, such as the builder failing to
        /// generate a command, reach the caller.
        /// </summary>
        public static string SaveData(DataTable dt, string sSQL)
        {
            try
            {
                SqlConnection cn = new SqlConnection(GetConStr());
                SqlDataAdapter da = new SqlDataAdapter(sSQL, cn);
                // The builder is never read, but creating it attaches it to da, which lets Update
                // generate the INSERT, UPDATE and DELETE commands.
                SqlCommandBuilder bCmd = new SqlCommandBuilder(da);

                da.Update(dt);
                return "";
            }
            catch (SqlException e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// htParm maps the keys "1" to "n" to SELECT statements, and ds must hold tables with those
        /// same names. Example: {"1": "select * from A", "2": "select * from B"} saves table "1"
        /// through A and then "2" through B in one transaction. A missing key or table throws, and
        /// that rolls back everything and returns the message.
        /// </summary>
        public static string SaveData(DataSet ds, Hashtable htParm)
        {
            string SQL;
            int Totol = 0;
            SqlConnection cn = new SqlConnection(GetConStr());
            cn.Open();
            SqlTransaction tranCmd = cn.BeginTransaction();
            try
            {
                Totol = htParm.Count;
                // The range comes from htParm.Count, so any extra non-numeric key makes the loop
                // ask for a key that does not exist.
                for (int I = 1; I <= Totol; I++)
                {
                    SQL = htParm[I.ToString()].ToString();
                    DataTable dt = ds.Tables[I.ToString()];
                    //sqlCmd
                    SqlCommand mysqlcommand = new SqlCommand();
                    mysqlcommand.Connection = cn;
                    // SqlClient refuses a command on a connection with a pending local transaction
                    // unless that command is enlisted in it.
                    mysqlcommand.Transaction = tranCmd;
                    mysqlcommand.CommandText = SQL;
                    mysqlcommand.CommandTimeout = 0;

                    //SqlDataAdapter 
                    SqlDataAdapter myadapter = new SqlDataAdapter();
                    myadapter.SelectCommand = mysqlcommand;

                    //SqlCommandBuilder
                    SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(myadapter);

                    myadapter.Update(dt);
                }
                tranCmd.Commit();
                return "";
            }
            catch (Exception e1)
            {
                tranCmd.Rollback();
                return e1.Message;
            }
            finally
            {
                // Runs after both commit and rollback, so the connection is always closed before
                // returning.
                cn.Close();
            }
        }

        /// <summary>
        /// 返回一个DataTable，出错时提示错误并返回null
        /// </summary>
        /// <param name="sSQL"></param>
        /// <returns></returns>
        public static DataTable GetDataTable(string sSQL,SqlParameter[] parameters)
        {
            try
            {
                // The parameters go to SqlHelper unchanged, so any null parameter values are left
                // as they are.
                return SqlHelper.ExecuteDataset(GetConStr(), CommandType.Text, sSQL, parameters).Tables[0];
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "错误");
                return null;
            }
        }
    }
}

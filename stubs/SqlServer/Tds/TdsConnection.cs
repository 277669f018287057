// 代替 Microsoft SQL Server 的网络层：一个客户端连接（PRELOGIN、LOGIN7、SQL 批、RPC、事务管理请求、attention），
// 由 T-SQL 引擎的一个会话作答。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    class TdsConnection
    {
        static readonly Regex ClientSet = new Regex(@"^\s*SET\s+(FMTONLY|NO_BROWSETABLE)\s+(ON|OFF)\s*;?", RegexOptions.IgnoreCase);
        static readonly Regex ClientResets = new Regex(@"(\s*SET\s+(FMTONLY|NO_BROWSETABLE)\s+(ON|OFF)\s*;?)+\s*$", RegexOptions.IgnoreCase);
        static long lastTransaction;

        readonly Engine engine;
        readonly string dataDir;
        readonly TcpClient client;
        TdsPackets io;
        Session session;
        string database;
        bool fmtOnly, browse;
        byte[] transaction = new byte[8];

        public TdsConnection(Engine engine, string dataDir, TcpClient client)
        {
            this.engine = engine; this.dataDir = dataDir; this.client = client;
        }

        public void Serve()
        {
            try
            {
                io = new TdsPackets(client.GetStream());
                while (true)
                {
                    byte type, status;
                    byte[] body = io.Read(out type, out status);
                    if (body == null) break;
                    var w = new TdsWriter();
                    if (session != null && (status & (TdsPackets.ResetConnection | TdsPackets.ResetConnectionSkipTran)) != 0)
                    {
                        Reset();
                        w.EnvChange(18, new byte[0], new byte[0]);
                    }
                    bool close = false;
                    try
                    {
                        switch (type)
                        {
                            case TdsPackets.PreLogin: PreLogin(w); break;
                            case TdsPackets.Login7: close = !Login(body, w); break;
                            case TdsPackets.SqlBatch: Batch(new TdsReader(body).BatchText(), w); break;
                            case TdsPackets.Rpc: Rpc(new TdsReader(body), w); break;
                            case TdsPackets.TransactionManager: TransactionManager(new TdsReader(body), w); break;
                            // This stub only acknowledges an attention with a DONE carrying the
                            // attention flag. SQL Server also cancels the request that is still
                            // running. Here each request is answered in full before the next
                            // packet is read.
                            case TdsPackets.Attention: w.Done(TdsWriter.TokenDone, TdsWriter.DoneAttn, 0, 0); break;
                            default: close = true; break;
                        }
                    }
                    catch (Exception e) when (!(e is IOException))
                    {
                        // 例如值不符合列的类型：这个请求失败，服务照常运行
                        w = new TdsWriter();
                        w.Error(50000, 16, e.Message, 1);
                        w.Done(TdsWriter.TokenDone, TdsWriter.DoneError, 0, 0);
                    }
                    if (w.Length > 0) io.Write(TdsPackets.Reply, w.ToArray());
                    if (close) break;
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                if (session != null) session.Dispose();
                client.Close();
            }
        }

        // 连接池再次交出的连接：换一个新会话，同重新登录后一样。
        void Reset()
        {
            session.Dispose();
            session = engine.OpenSession(database);
            fmtOnly = browse = false;
        }

        /// <summary>
        /// Unlike SQL Server, which can negotiate TLS during PRELOGIN, this reply offers no
        /// encryption. The login and all later traffic therefore stay unencrypted.
        /// </summary>
        void PreLogin(TdsWriter w)
        {
            // 选项：VERSION（6 字节）、ENCRYPTION（1：不支持）、INSTOPT（1）、THREADID（0）、MARS（1：关）
            byte[] head = { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF };
            w.Bytes(head);
            w.Bytes(new byte[] { 15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 });
        }

        bool Login(byte[] body, TdsWriter w)
        {
            int packetSize;
            string user, password;
            database = TdsReader.Login(body, out packetSize, out user, out password);
            if (database == "") database = "master";
            bool known = user == "sa" && password == "sa";     // 唯一接受的登录：pos.sh 写入 Set.Ini 的 LogID/LogPsw
            // SQL Server checks the login against its own server principals and opens a database
            // it hosts. This stub accepts one fixed login and needs a file named after the
            // database in the data directory.
            if (!known || !File.Exists(Path.Combine(dataDir, database + ".db")))
            {
                if (known) w.Error(4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.", 1);
                w.Error(18456, 14, "Login failed for user '" + user + "'.", 1);
                w.Done(TdsWriter.TokenDone, TdsWriter.DoneError, 0, 0);
                return false;
            }
            session = engine.OpenSession(database);
            if (packetSize >= 512 && packetSize <= 32767) io.PacketSize = packetSize;
            w.EnvChange(1, database, "master");
            w.EnvChange(7, TdsWriter.Collation, new byte[0]);
            w.LoginAck();
            w.EnvChange(4, io.PacketSize.ToString(), "4096");
            w.Done(TdsWriter.TokenDone, 0, 0, 0);
            return true;
        }

        void Batch(string sql, TdsWriter w)
        {
            // 客户端自己加的 SET FMTONLY / NO_BROWSETABLE（为 SqlCommandBuilder 取表结构和主键信息），
            // 加在命令之前，命令之后再加一次把它们关掉
            sql = ClientSets(sql);
            Match resets = ClientResets.Match(sql);
            if (resets.Success) sql = sql.Substring(0, resets.Index);
            if (sql.Trim() != "") Run(w, false, () => session.Execute(sql));
            if (resets.Success) ClientSets(resets.Value);
            w.Done(TdsWriter.TokenDone, 0, 0, 0);
        }

        string ClientSets(string sql)
        {
            for (Match m; (m = ClientSet.Match(sql)).Success; sql = sql.Substring(m.Length))
            {
                bool on = m.Groups[2].Value.ToUpperInvariant() == "ON";
                if (m.Groups[1].Value.ToUpperInvariant() == "FMTONLY") fmtOnly = on; else browse = on;
            }
            return sql;
        }

        void Rpc(TdsReader r, TdsWriter w)
        {
            List<RpcCall> calls;
            try { calls = r.RpcCalls(); }
            catch (SqlErrorException e)
            {
                w.Error(e.Number, e.Class, e.Message, 1);
                w.Done(TdsWriter.TokenDone, TdsWriter.DoneError, 0, 0);
                return;
            }
            for (int c = 0; c < calls.Count; c++)
            {
                RpcCall call = calls[c];
                string name = call.ProcId == 10 ? "sp_executesql" : call.Name ?? "#" + call.ProcId;
                int returnValue = 0;
                List<SqlParam> args = call.Params;
                bool ok;
                if (string.Equals(name, "sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    args = call.Params.Skip(2).ToList();   // @stmt、@params（参数声明；参数值各自带类型传来）
                    string stmt = Convert.ToString(call.Params[0].Value);
                    // 同名参数声明两次：SQL Server 以 134 号错误拒绝
                    var twice = args.GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase).FirstOrDefault(g => g.Count() > 1);
                    ok = Run(w, true, () => twice == null ? session.Execute(stmt, args) : throw new SqlErrorException("The variable name '" + twice.Key
                        + "' has already been declared. Variable names must be unique within a query batch or stored procedure.", 134));
                }
                else if (string.Equals(name, "sp_reset_connection", StringComparison.OrdinalIgnoreCase))
                {
                    Reset();
                    ok = true;
                }
                else
                    ok = Run(w, true, () => session.ExecuteProcedure(name, args, out returnValue));
                if (ok)
                {
                    w.ReturnStatus(returnValue);
                    for (int i = 0; i < call.Params.Count; i++)
                    {
                        SqlParam p = call.Params[i];
                        if (p.IsOutput) w.ReturnValue(i, p.Name, call.Types[i], p.Value);
                    }
                }
                int status = (ok ? 0 : TdsWriter.DoneError) | (c < calls.Count - 1 ? TdsWriter.DoneMore : 0);
                w.Done(TdsWriter.TokenDoneProc, status, 0, 0);
            }
        }

        // 执行语句并写出结果；错误以 ERROR 记号发出。出错时返回 false。
        bool Run(TdsWriter w, bool inProc, Func<List<StatementResult>> run)
        {
            bool wasInTransaction = session.InTransaction;
            List<StatementResult> results = null;
            SqlErrorException error = null;
            try { results = run(); }
            catch (SqlErrorException e) { error = e; }
            catch (Exception e) { error = new SqlErrorException(e.Message); }
            if (error != null)
                w.Error(error.Number, error.Class, error.Message, error.LineNumber);
            else
                foreach (StatementResult r in results)
                {
                    if (r.Results != null)
                    {
                        List<ColumnInfo> cols = r.Results.Columns;
                        var rows = fmtOnly ? new List<object[]>() : r.Results.Rows;
                        var wire = cols.Select((c, i) => WireType.For(c, rows.Select(row => row[i]))).ToArray();
                        w.ColMetadata(cols, wire);
                        if (browse) w.BrowseInfo(cols);
                        foreach (object[] row in rows) w.Row(wire, row);
                    }
                    int status = TdsWriter.DoneMore | (r.RowCount >= 0 ? TdsWriter.DoneCount : 0) | (session.InTransaction ? TdsWriter.DoneInXact : 0);
                    w.Done(inProc ? TdsWriter.TokenDoneInProc : TdsWriter.TokenDone, status,
                            r.Results != null ? TdsWriter.CmdSelect : TdsWriter.CmdUpdate, Math.Max(r.RowCount, 0));
                }
            TransactionChange(w, wasInTransaction, error != null);
            return error == null;
        }

        // 批开始或结束了事务时发出 ENVCHANGE。
        void TransactionChange(TdsWriter w, bool wasInTransaction, bool failed)
        {
            if (!wasInTransaction && session.InTransaction)
            {
                transaction = BitConverter.GetBytes(System.Threading.Interlocked.Increment(ref lastTransaction));
                w.EnvChange(8, transaction, new byte[0]);
            }
            else if (wasInTransaction && !session.InTransaction)
                w.EnvChange(failed ? 10 : 9, new byte[0], transaction);
        }

        void TransactionManager(TdsReader r, TdsWriter w)
        {
            r.SkipAllHeaders();
            int request = r.UShort();
            bool wasInTransaction = session.InTransaction;
            try
            {
                switch (request)
                {
                    case 5:   // 开始
                        session.BeginTransaction();
                        break;
                    case 7:   // 提交（也可能接着开始另一个）
                        r.BVarChar();
                        session.CommitTransaction();
                        if (!r.AtEnd && (r.Byte() & 1) != 0)
                        {
                            TransactionChange(w, wasInTransaction, false);
                            wasInTransaction = false;
                            session.BeginTransaction();
                        }
                        break;
                    // Unlike commit, rollback reads neither the transaction name nor the begin-new
                    // flag. A client that asks SQL Server to start another transaction right after
                    // the rollback gets none here.
                    case 8:   // 回滚
                        session.RollbackTransaction();
                        TransactionChange(w, wasInTransaction, true);
                        w.Done(TdsWriter.TokenDone, 0, 0, 0);
                        return;
                    // Only begin, commit and rollback are handled. SQL Server also accepts other
                    // transaction manager requests, such as save, promote and propagate, which
                    // fail here with an error.
                    default:
                        throw new SqlErrorException("The transaction manager request " + request + " is not supported.");
                }
                TransactionChange(w, wasInTransaction, false);
                w.Done(TdsWriter.TokenDone, 0, 0, 0);
            }
            catch (SqlErrorException e)
            {
                w.Error(e.Number, e.Class, e.Message, 1);
                w.Done(TdsWriter.TokenDone, TdsWriter.DoneError, 0, 0);
            }
        }
    }
}

// 代替 Microsoft SQL Server 的查询引擎：一个客户端连接的会话，在数据库的 SQLite 文件上执行 T-SQL 批和存储过程
// （变量、流程控制、游标和存储过程调用在这里完成；每条普通语句作为 SQLite SQL 执行，变量作为参数绑定）。
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    class Variable { public string Type; public object Value; }

    // 一个批或一次存储过程、函数调用的变量、表变量和临时对象。
    class Frame
    {
        public readonly Dictionary<string, Variable> Vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, string> TableVars = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly List<string> DropAtEnd = new List<string>();
        public readonly List<string> Cursors = new List<string>();
        public bool IsRoutine;
        public object ReturnValue;

        public Variable Find(string name) { Variable v; return Vars.TryGetValue(name, out v) ? v : null; }
        public string TableVar(string name)
        {
            string t;
            if (TableVars.TryGetValue(name, out t)) return t;
            throw new SqlErrorException("Must declare the table variable \"" + name + "\".", 1087);
        }
    }

    class Cursor { public Query Q; public Frame Frame; public List<object[]> Rows; public int Pos; }

    enum Flow { Normal, Return }

    public partial class Session
    {
        int TranCount;
        internal readonly SqliteConnection Conn;
        bool noCount;
        int fetchStatus = -1;
        internal object LastIdentity;
        readonly Dictionary<string, Cursor> cursors = new Dictionary<string, Cursor>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<string> identityInsert = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static int tempCounter;
        int depth;

        internal Session(Engine engine, string database)
        {
            Database = database;
            string file = Path.Combine(engine.DataDir, database + ".db");
            Conn = Open(file);
            Functions.Register(Conn, this);
        }

        internal static SqliteConnection Open(string file)
        {
            var c = new SqliteConnection("Data Source=" + file + ";Pooling=False;Default Timeout=30");
            c.Open();
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = "PRAGMA journal_mode=WAL; PRAGMA busy_timeout=30000; " +
                    "CREATE TABLE IF NOT EXISTS __objects (id INTEGER PRIMARY KEY, name TEXT COLLATE NOCASE, xtype TEXT, parent_obj INTEGER DEFAULT 0, " +
                    "crdate TEXT, info TEXT, seq INTEGER, def TEXT)";
                cmd.ExecuteNonQuery();
            }
            return c;
        }

        // 一个 SQL 批，或 sp_executesql 的语句。
        public List<StatementResult> Execute(string batch, IList<SqlParam> parameters = null)
        {
            var results = new List<StatementResult>();
            var frame = new Frame();
            if (parameters != null)
                foreach (var p in parameters)
                    frame.Vars[p.Name] = new Variable { Type = ParamType(p), Value = Values.FromClient(p.Value) };
            schemaCache.Clear();
            pendingError = null;
            var stmts = Parser.ParseBatch(batch);
            try { RunList(stmts, frame, results); }
            finally { EndFrame(frame); }
            ThrowPending();
            if (parameters != null)
                foreach (var p in parameters)
                    if (p.IsOutput) p.Value = Values.ToClient(frame.Vars[p.Name].Value, Values.TypeOf(frame.Vars[p.Name].Type));
            return results;
        }

        // 按名称的 RPC 调用；输出参数的 Value 会被设置。
        public List<StatementResult> ExecuteProcedure(string name, IList<SqlParam> parameters, out int returnValue)
        {
            schemaCache.Clear();
            var results = new List<StatementResult>();
            var caller = new Frame();
            var ex = new ExecStmt { Proc = new List<string> { name } };
            foreach (var p in parameters ?? new List<SqlParam>())
            {
                caller.Vars[p.Name] = new Variable { Type = ParamType(p), Value = Values.FromClient(p.Value) };
                ex.Args.Add(new ExecArg { Name = p.Name, E = new VarExpr { Name = p.Name }, Output = p.IsOutput });
            }
            caller.Vars["@__rv"] = new Variable { Type = "int" };
            ex.ReturnVar = "@__rv";
            pendingError = null;
            RunExec(ex, caller, results);
            ThrowPending();
            foreach (var p in parameters ?? new List<SqlParam>())
                if (p.IsOutput) p.Value = Values.ToClient(caller.Vars[p.Name].Value, Values.TypeOf(caller.Vars[p.Name].Type));
            returnValue = (int)Values.ToLong(caller.Vars["@__rv"].Value ?? 0L);
            return results;
        }

        static string ParamType(SqlParam p)
        {
            string t = p.Type.ToString().ToLowerInvariant();
            switch (p.Type)
            {
                case SqlType.Decimal: return "decimal(" + (p.Precision == 0 ? 38 : p.Precision) + "," + p.Scale + ")";
                case SqlType.VarChar: case SqlType.NVarChar: case SqlType.Char: case SqlType.NChar: case SqlType.VarBinary:
                    return t + "(" + (p.Length <= 0 ? "max" : p.Length.ToString()) + ")";
            }
            return t;
        }

        public void BeginTransaction() { Tran("BEGIN"); }
        public void CommitTransaction() { Tran("COMMIT"); }
        public void RollbackTransaction() { Tran("ROLLBACK"); }

        void Tran(string op)
        {
            if (op == "BEGIN") { if (TranCount == 0) Raw("BEGIN IMMEDIATE"); TranCount++; return; }
            if (TranCount == 0)
                throw new SqlErrorException("The " + op + " TRANSACTION request has no corresponding BEGIN TRANSACTION.", op == "COMMIT" ? 3902 : 3903);
            if (op == "COMMIT") { if (--TranCount == 0) Raw("COMMIT"); return; }
            TranCount = 0;
            Raw("ROLLBACK");
        }

        public void Dispose()
        {
            try { if (TranCount > 0) Raw("ROLLBACK"); } catch { }
            Conn.Dispose();
        }

        // ---- 执行 SQLite
        internal void Raw(string sql)
        {
            using (var cmd = Conn.CreateCommand()) { cmd.CommandText = sql; Run(() => cmd.ExecuteNonQuery()); }
        }

        internal SqliteCommand Command(string sql, Translator tr, Frame f)
        {
            var cmd = Conn.CreateCommand();
            cmd.CommandText = sql;
            if (tr != null)
                foreach (var v in tr.Vars)
                    cmd.Parameters.AddWithValue(Translator.ParamName(v), VarValue(v, f) ?? DBNull.Value);
            return cmd;
        }

        object VarValue(string name, Frame f)
        {
            if (name.StartsWith("@@"))
            {
                switch (name.Substring(2).ToUpperInvariant())
                {
                    case "FETCH_STATUS": return (long)fetchStatus;
                }
                throw new SqlErrorException("Must declare the scalar variable \"" + name + "\".", 137);
            }
            var v = f.Find(name);
            if (v == null) throw new SqlErrorException("Must declare the scalar variable \"" + name + "\".", 137);
            return v.Value;
        }

        internal T Run<T>(Func<T> f)
        {
            try { return f(); }
            catch (SqliteException e) { throw Map(e); }
        }

        SqlErrorException Map(SqliteException e)
        {
            var inner = Functions.LastError;
            Functions.LastError = null;
            if (inner != null && e.Message.Contains(inner.Message.TrimEnd('.'))) return inner;
            string m = e.Message;
            if (m.StartsWith("SQLite Error ")) m = m.Substring(m.IndexOf(": '") + 3).TrimEnd('.', '\'');
            Func<string, string> after = prefix => m.Substring(m.IndexOf(prefix) + prefix.Length).Trim();
            if (m.Contains("no such table: ")) return new SqlErrorException("Invalid object name '" + StripSchema(after("no such table: ")) + "'.", 208);
            if (m.Contains("no such column: ")) return new SqlErrorException("Invalid column name '" + after("no such column: ").Split('.').Last() + "'.", 207);
            if (m.Contains(" has no column named ")) return new SqlErrorException("Invalid column name '" + after(" has no column named ") + "'.", 207);
            if (m.Contains("ambiguous column name: ")) return new SqlErrorException("Ambiguous column name '" + after("ambiguous column name: ").Split('.').Last() + "'.", 209);
            // Every SQLite UNIQUE or PRIMARY KEY failure comes out here as primary key violation
            // 2627, including one raised by a unique index or a UNIQUE constraint. SQL Server
            // reports a unique index violation as 2601 and a UNIQUE constraint as "Violation of
            // UNIQUE KEY constraint".
            if (m.Contains("UNIQUE constraint failed: ") || m.Contains("PRIMARY KEY constraint failed"))
            {
                string t = after("failed: ").Split('.')[0];
                object pk = null;
                try
                {
                    using (var cmd = Conn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT name FROM __objects WHERE xtype = 'PK' AND parent_obj = (SELECT id FROM __objects WHERE xtype = 'U' AND name = @t)";
                        cmd.Parameters.AddWithValue("@t", t);
                        pk = cmd.ExecuteScalar();
                    }
                }
                catch (SqliteException) { }
                return new SqlErrorException("Violation of PRIMARY KEY constraint '" + (pk as string ?? "PK_" + t) + "'. Cannot insert duplicate key in object 'dbo." + t + "'.", 2627);
            }
            if (m.Contains("NOT NULL constraint failed: "))
            {
                var parts = after("failed: ").Split('.');
                // The message always ends "INSERT fails." here, even when an UPDATE hit the NOT
                // NULL column. SQL Server writes "UPDATE fails." in that case.
                return new SqlErrorException("Cannot insert the value NULL into column '" + parts.Last() + "', table '" + Database + ".dbo." + parts[0] + "'; column does not allow nulls. INSERT fails.", 515);
            }
            if (m.Contains("syntax error")) return new SqlErrorException("Incorrect syntax: " + m, 102);
            if (m.Contains("already exists")) return new SqlErrorException("There is already an object named '" + m.Split(' ')[1].Trim('"') + "' in the database.", 2714);
            if (m.Contains("database is locked")) return new SqlErrorException("Lock request time out period exceeded.", 1222);
            return new SqlErrorException(m);
        }

        static string StripSchema(string n) { return n.StartsWith("main.") || n.StartsWith("temp.") ? n.Substring(5) : n; }

        // ---- 语句
        // 重复键、NOT NULL 列中的 NULL 或号为 50000 的错误只结束当前语句：批继续执行，
        // 批结束时客户端收到第一个这样的错误。
        SqlErrorException pendingError;

        Flow RunList(List<Stmt> list, Frame f, List<StatementResult> res)
        {
            foreach (var s in list)
            {
                Flow fl;
                try { fl = RunStmt(s, f, res); }
                catch (SqlErrorException e) when (e.Number == 2627 || e.Number == 2601 || e.Number == 515 || e.Number == 50000)
                {
                    if (pendingError == null) pendingError = e;
                    continue;
                }
                if (fl != Flow.Normal) return fl;
            }
            return Flow.Normal;
        }

        void ThrowPending()
        {
            var e = pendingError;
            pendingError = null;
            if (e != null) throw e;
        }

        Flow RunStmt(Stmt s, Frame f, List<StatementResult> res)
        {
            try { return RunStmtCore(s, f, res); }
            catch (SqlErrorException e) { if (e.LineNumber == 1 && s.Line > 1) e.LineNumber = s.Line; throw; }
        }

        Flow RunStmtCore(Stmt s, Frame f, List<StatementResult> res)
        {
            if (s is BlockStmt) return RunList(((BlockStmt)s).Body, f, res);
            if (s is IfStmt)
            {
                var i = (IfStmt)s;
                if (Cond(i.Cond, f)) return RunStmt(i.Then, f, res);
                return i.Else != null ? RunStmt(i.Else, f, res) : Flow.Normal;
            }
            if (s is WhileStmt)
            {
                var w = (WhileStmt)s;
                while (Cond(w.Cond, f))
                {
                    var fl = RunStmt(w.Body, f, res);
                    if (fl == Flow.Return) return fl;
                }
                return Flow.Normal;
            }
            if (s is ReturnStmt)
            {
                var r = (ReturnStmt)s;
                f.ReturnValue = r.E != null ? Eval(r.E, f) : 0L;
                return Flow.Return;
            }
            if (s is SelectStmt) { Select(((SelectStmt)s).Q, f, res); return Flow.Normal; }
            if (s is InsertStmt) { Count(Insert((InsertStmt)s, f, res), res); return Flow.Normal; }
            if (s is UpdateStmt) { Count(Update((UpdateStmt)s, f), res); return Flow.Normal; }
            if (s is DeleteStmt) { Count(Delete((DeleteStmt)s, f), res); return Flow.Normal; }
            if (s is DeclareStmt)
            {
                foreach (var v in ((DeclareStmt)s).Vars)
                {
                    // SQL Server resolves a DECLARE when the batch is compiled. Its variable
                    // exists even if the DECLARE sits in an IF branch that is not taken, and a
                    // DECLARE inside a WHILE body can run again without error. Here DECLARE runs
                    // as a statement. A second pass through a loop throws 134, and a skipped
                    // DECLARE leaves the name undeclared.
                    if (f.Vars.ContainsKey(v.Name) || f.TableVars.ContainsKey(v.Name))
                        throw new SqlErrorException("The variable name '" + v.Name + "' has already been declared. Variable names must be unique within a query batch or stored procedure.", 134);
                    Values.TypeOf(v.Type);
                    f.Vars[v.Name] = new Variable { Type = v.Type, Value = v.Init != null ? Values.Coerce(Eval(v.Init, f), v.Type) : null };
                }
                return Flow.Normal;
            }
            if (s is SetVarStmt)
            {
                var sv = (SetVarStmt)s;
                var v = f.Find(sv.Name);
                if (v == null) throw new SqlErrorException("Must declare the scalar variable \"" + sv.Name + "\".", 137);
                v.Value = Values.Coerce(Eval(sv.E, f), v.Type);
                return Flow.Normal;
            }
            if (s is SetOptionStmt)
            {
                var o = (SetOptionStmt)s;
                if (o.Option == "NOCOUNT") noCount = o.Value == "ON";
                else if (o.Option.StartsWith("IDENTITY_INSERT "))
                {
                    string t = o.Option.Substring(16);
                    // SQL Server lets IDENTITY_INSERT be ON for only one table per session at a
                    // time, giving error 8107 for a second table. This set accepts any number of
                    // tables.
                    if (o.Value == "ON") identityInsert.Add(t); else identityInsert.Remove(t);
                }
                return Flow.Normal;
            }
            if (s is DeclareCursorStmt)
            {
                var c = (DeclareCursorStmt)s;
                if (cursors.ContainsKey(c.Name)) throw new SqlErrorException("A cursor with the name '" + c.Name + "' already exists.", 16915);
                cursors[c.Name] = new Cursor { Q = c.Q, Frame = f };
                f.Cursors.Add(c.Name);
                return Flow.Normal;
            }
            if (s is CursorStmt) { RunCursor((CursorStmt)s, f); return Flow.Normal; }
            if (s is ExecStmt) { RunExec((ExecStmt)s, f, res); return Flow.Normal; }
            if (s is CreateTableStmt)
            {
                var c = (CreateTableStmt)s;
                CreateTable(c.Table.Last(), c.Cols, c.Constraints, false, f);
                return Flow.Normal;
            }
            if (s is AlterTableStmt) { AlterTable((AlterTableStmt)s, f); return Flow.Normal; }
            if (s is DropStmt) { Drop((DropStmt)s); return Flow.Normal; }
            if (s is CreateIndexStmt)
            {
                var c = (CreateIndexStmt)s;
                Raw("CREATE " + (c.Unique ? "UNIQUE " : "") + "INDEX " + Translator.Quote(c.Table.Last() + "." + c.Name) + " ON " + Translator.Quote(c.Table.Last()) +
                    " (" + string.Join(", ", c.Cols.Select(Translator.Quote)) + ")");
                return Flow.Normal;
            }
            if (s is CreateRoutineStmt) { CreateRoutine((CreateRoutineStmt)s); return Flow.Normal; }
            throw new SqlErrorException("Unsupported statement.");
        }

        void Count(int n, List<StatementResult> res)
        {
            if (!noCount) res.Add(new StatementResult { RowCount = n });
        }

        internal object Eval(Expr e, Frame f)
        {
            if (e is LitExpr) return ((LitExpr)e).Value;
            if (e is VarExpr) return VarValue(((VarExpr)e).Name, f);
            var tr = new Translator(this, f);
            string sql = "SELECT " + tr.Expr(e);
            using (var cmd = Command(sql, tr, f))
            {
                var v = Run(() => cmd.ExecuteScalar());
                return v is DBNull ? null : v;
            }
        }

        bool Cond(Expr e, Frame f)
        {
            var tr = new Translator(this, f);
            using (var cmd = Command("SELECT CASE WHEN " + tr.Expr(e) + " THEN 1 ELSE 0 END", tr, f))
                return Convert.ToInt64(Run(() => cmd.ExecuteScalar())) == 1;
        }

        // ---- 查询
        class QueryResult { public ResultSet Set; public List<string> Types = new List<string>(); public List<ColumnInfo> Infos = new List<ColumnInfo>(); public List<object[]> Raw = new List<object[]>(); }

        QueryResult RunQuery(Query q, Frame f)
        {
            var tr = new Translator(this, f);
            var core = q.Cores[0];
            int n = 0;
            var noname = new Dictionary<string, SelectItem>(StringComparer.OrdinalIgnoreCase);
            foreach (var it in core.Items)
            {
                if (it.Alias == null && it.AssignVar == null && !(it.E is ColExpr) && !(it.E is StarExpr)) it.Alias = "__noname" + (n++);
                if (it.Alias != null) noname[it.Alias] = it;
                else if (it.AssignVar != null) noname[it.AssignVar] = it;
                else if (it.E is ColExpr) noname[((ColExpr)it.E).Name] = it;
            }
            string sql = tr.Query(q);
            var r = new QueryResult { Set = new ResultSet() };
            using (var cmd = Command(sql, tr, f))
            using (var rd = Run(() => cmd.ExecuteReader()))
            {
                var schema = rd.GetSchemaTable();
                for (int i = 0; i < rd.FieldCount; i++)
                {
                    var row = schema.Rows[i];
                    string name = rd.GetName(i);
                    string baseTable = row["BaseTableName"] as string, baseCol = row["BaseColumnName"] as string;
                    var col = new ColumnInfo { Name = name.StartsWith("__noname") ? "" : name };
                    string type = null;
                    if (!string.IsNullOrEmpty(baseTable) && !string.IsNullOrEmpty(baseCol) && !baseTable.StartsWith("__"))
                    {
                        var meta = TableColumns(baseTable).FirstOrDefault(c => c.Name.Equals(baseCol, StringComparison.OrdinalIgnoreCase));
                        if (meta != null && meta.Type != "")
                        {
                            type = meta.Type;
                            col.BaseTable = baseTable; col.BaseColumn = meta.Name; col.IsKey = meta.Pk > 0; col.Nullable = !meta.NotNull;
                            var id = Identity(baseTable);
                            col.Identity = id != null && id.Column.Equals(meta.Name, StringComparison.OrdinalIgnoreCase);
                        }
                    }
                    SelectItem item;
                    if (type == null && noname.TryGetValue(name, out item)) type = SafeTypeOf(tr, item.E, core.From);
                    else if (type == null) type = SafeTypeOf(tr, new ColExpr { Parts = new List<string> { name } }, core.From);
                    r.Types.Add(type);
                    r.Infos.Add(col);
                }
                while (Run(() => rd.Read()))
                {
                    var vals = new object[rd.FieldCount];
                    for (int i = 0; i < vals.Length; i++) { var v = rd.GetValue(i); vals[i] = v is DBNull ? null : v; }
                    r.Raw.Add(vals);
                }
            }
            for (int i = 0; i < r.Types.Count; i++)
            {
                if (r.Types[i] == null)
                {
                    // 没有声明的类型：按值确定
                    string t = null;
                    foreach (var row in r.Raw)
                    {
                        if (row[i] == null) continue;
                        string vt = Values.TypeNameOfValue(row[i]);
                        if (t == null || vt.StartsWith("varchar") || (vt.StartsWith("decimal") && t == "int") || vt == "bigint" && t == "int") t = vt;
                    }
                    r.Types[i] = t ?? "int";
                }
            }
            // 经外连接时 NOT NULL 列也会给出 NULL
            for (int i = 0; i < r.Infos.Count; i++)
                if (!r.Infos[i].Nullable && r.Raw.Any(row => row[i] == null)) r.Infos[i].Nullable = true;
            r.Set = ToResultSet(r);
            return r;
        }

        string SafeTypeOf(Translator tr, Expr e, List<TableSource> from)
        {
            try { var t = tr.TypeOf(e, from); if (t != null) Values.TypeOf(t); return t; } catch (SqlErrorException) { return null; }
        }

        ResultSet ToResultSet(QueryResult r)
        {
            var set = new ResultSet();
            for (int i = 0; i < r.Types.Count; i++)
            {
                var c = Values.TypeOf(r.Types[i]);
                var src = r.Infos[i];
                c.Name = src.Name; c.BaseTable = src.BaseTable; c.BaseColumn = src.BaseColumn; c.IsKey = src.IsKey; c.Identity = src.Identity; c.Nullable = src.Nullable;
                // 超出普通 (n)varchar 能容纳的字符按 (n)varchar(max) 传送
                if (Values.IsText(c.Type) && c.Length > 0 && r.Raw.Any(row => row[i] is string && ((string)row[i]).Length * 2 > 8000)) c.Length = -1;
                set.Columns.Add(c);
            }
            foreach (var row in r.Raw)
            {
                var o = new object[row.Length];
                for (int i = 0; i < row.Length; i++)
                {
                    try { o[i] = Values.ToClient(row[i], set.Columns[i]); }
                    catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
                    {
                        throw new SqlErrorException("Conversion failed when converting the value '" + Values.ToStr(row[i]) + "' to data type " +
                            set.Columns[i].Type.ToString().ToLowerInvariant() + ".", 245);
                    }
                }
                set.Rows.Add(o);
            }
            return set;
        }

        void Select(Query q, Frame f, List<StatementResult> res)
        {
            var core = q.Cores[0];
            if (core.Into != null) { int n = SelectInto(q, f); Count(n, res); return; }
            var r = RunQuery(q, f);
            if (core.Items.Any(i => i.AssignVar != null))
            {
                if (r.Raw.Count > 0)
                {
                    var last = r.Raw[r.Raw.Count - 1];
                    for (int i = 0; i < core.Items.Count; i++)
                    {
                        var v = f.Find(core.Items[i].AssignVar);
                        if (v == null) throw new SqlErrorException("Must declare the scalar variable \"" + core.Items[i].AssignVar + "\".", 137);
                        v.Value = Values.Coerce(last[i], v.Type);
                    }
                }
                return;
            }
            res.Add(new StatementResult { Results = r.Set, RowCount = noCount ? -1 : r.Set.Rows.Count });
        }

    }
}

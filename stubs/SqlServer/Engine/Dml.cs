// 代替 Microsoft SQL Server 的查询引擎：INSERT、UPDATE、DELETE、游标和 EXEC。
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServerStandIn
{
    public partial class Session
    {
        string TargetTable(List<string> name, Frame f)
        {
            string n = name.Last();
            return n.StartsWith("@") ? f.TableVar(n) : n;
        }

        int Exec(string sql, Translator tr, Frame f)
        {
            using (var cmd = Command(sql, tr, f)) return Run(() => cmd.ExecuteNonQuery());
        }

        bool identityLocked;

        // 下一个标识值在写锁下读出并保存，两个会话不会取到同一个值。
        int Insert(InsertStmt s, Frame f, List<StatementResult> res)
        {
            string t = TargetTable(s.Table, f);
            var id = Identity(t);
            if (id == null || TranCount > 0 || identityLocked || t.StartsWith("#") || t.StartsWith("@")) return Insert(s, f, res, t, id);
            Raw("BEGIN IMMEDIATE");
            identityLocked = true;
            try
            {
                int n = Insert(s, f, res, t, Identity(t));
                Raw("COMMIT");
                return n;
            }
            catch { Raw("ROLLBACK"); throw; }
            finally { identityLocked = false; }
        }

        int Insert(InsertStmt s, Frame f, List<StatementResult> res, string t, IdentInfo id)
        {
            var meta = ExistingColumns(t);
            var cols = s.Cols ?? meta.Where(c => id == null || !c.Name.Equals(id.Column, StringComparison.OrdinalIgnoreCase)).Select(c => c.Name).ToList();
            foreach (var c in cols)
                if (!meta.Any(m => m.Name.Equals(c, StringComparison.OrdinalIgnoreCase))) throw new SqlErrorException("Invalid column name '" + c + "'.", 207);
            bool explicitId = id != null && cols.Any(c => c.Equals(id.Column, StringComparison.OrdinalIgnoreCase));
            if (explicitId && !identityInsert.Contains(t))
                throw new SqlErrorException("Cannot insert explicit value for identity column in table '" + t + "' when IDENTITY_INSERT is set to OFF.", 544);
            bool genId = id != null && !explicitId;
            var tr = new Translator(this, f);
            string head = "INSERT INTO " + Q(t) + " (" + string.Join(", ", cols.Select(Q)) + (genId ? ", " + Q(id.Column) : "") + ") ";
            string nextId = genId ? ", tsql_nextid(" + L(t) + ")" : "";
            string sql;
            if (s.Values != null)
            {
                foreach (var row in s.Values)
                    if (row.Count != cols.Count)
                        throw new SqlErrorException(row.Count > cols.Count ? "There are more columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement." :
                            "There are fewer columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.", 109);
                sql = head + "VALUES " + string.Join(", ", s.Values.Select(row => "(" + string.Join(", ", row.Select((e, i) =>
                    "tsql_convert(" + L(meta.First(m => m.Name.Equals(cols[i], StringComparison.OrdinalIgnoreCase)).Type) + ", " + tr.Expr(e) + ")")) + nextId + ")"));
            }
            else
            {
                // 选出的值按列的类型转换，同给列赋值一样
                string q = tr.Query(s.Q);
                var names = new List<string>();
                using (var cmd = Command("SELECT * FROM (" + q + ") AS __s LIMIT 0", tr, f))
                using (var rd = Run(() => cmd.ExecuteReader()))
                    for (int i = 0; i < rd.FieldCount; i++) names.Add(rd.GetName(i));
                if (names.Count != cols.Count)
                    throw new SqlErrorException("The select list for the INSERT statement contains " + (names.Count < cols.Count ? "fewer" : "more") + " items than the insert list. The number of SELECT values must match the number of INSERT columns.", 120);
                string list = names.Distinct(StringComparer.OrdinalIgnoreCase).Count() == names.Count
                    ? string.Join(", ", names.Select((n, i) => "tsql_convert(" + L(meta.First(m => m.Name.Equals(cols[i], StringComparison.OrdinalIgnoreCase)).Type) + ", __s." + Q(n) + ")"))
                    : "__s.*";
                sql = head + "SELECT " + list + nextId + " FROM (" + q + ") AS __s";
            }
            if (id != null) identInUse[t] = id;
            try
            {
                int n = Exec(sql, tr, f);
                if (explicitId)
                {
                    var max = Scalar("SELECT max(" + Q(id.Column) + ") FROM " + Q(t));
                    if (max != null && (id.Last == null || (long)max > id.Last)) { id.Last = (long)max; }
                    LastIdentity = id.Last;
                }
                return n;
            }
            finally { if (id != null) { identInUse.Remove(t); SaveIdentity(t, id); } }
        }

        string SetList(UpdateStmt s, List<ColMeta> meta, Translator tr)
        {
            return string.Join(", ", s.Sets.Select(kv =>
            {
                var c = kv.Key as ColExpr;
                if (c == null) throw new SqlErrorException("Unsupported assignment in UPDATE.");
                var m = meta.FirstOrDefault(x => x.Name.Equals(c.Name, StringComparison.OrdinalIgnoreCase));
                if (m == null) throw new SqlErrorException("Invalid column name '" + c.Name + "'.", 207);
                return Q(m.Name) + " = tsql_convert(" + L(m.Type) + ", " + tr.Expr(kv.Value) + ")";
            }));
        }

        // UPDATE t ... FROM / DELETE t FROM 中指明目标表的 FROM 项。
        static int FindTarget(List<TableSource> from, string target)
        {
            int i = from.FindIndex(x => x.Alias != null && x.Alias.Equals(target, StringComparison.OrdinalIgnoreCase));
            if (i < 0) i = from.FindIndex(x => x.Name != null && x.FuncArgs == null && x.TableName.Equals(target, StringComparison.OrdinalIgnoreCase));
            return i;
        }

        int Update(UpdateStmt s, Frame f)
        {
            string target = s.Table.Last();
            var tr = new Translator(this, f);
            string table = TargetTable(s.Table, f);
            int i = s.From != null ? FindTarget(s.From, target) : -1;
            tr.Scope.Add(new TableSource { Name = new List<string> { table } });
            if (s.From != null) tr.Scope.InsertRange(0, s.From);
            if (i < 0)
            {
                var meta0 = ExistingColumns(table);
                string sql0 = "UPDATE " + Q(table) + " SET " + SetList(s, meta0, tr);
                if (s.From != null) sql0 += " FROM " + tr.From(s.From);
                if (s.Where != null) sql0 += " WHERE " + tr.Expr(s.Where);
                return Exec(sql0, tr, f);
            }
            // UPDATE t SET ... FROM t JOIN ...：每个新值按 rowid 经 FROM 子句查出
            table = TargetTable(s.From[i].Name, f);
            string reff = Q(s.From[i].Alias ?? table);
            var meta = ExistingColumns(table);
            string from = tr.From(s.From), where = s.Where != null ? " AND (" + tr.Expr(s.Where) + ")" : "";
            string sets = string.Join(", ", s.Sets.Select(kv =>
            {
                var c = kv.Key as ColExpr;
                if (c == null) throw new SqlErrorException("Unsupported assignment in UPDATE.");
                var m = meta.FirstOrDefault(x => x.Name.Equals(c.Name, StringComparison.OrdinalIgnoreCase));
                if (m == null) throw new SqlErrorException("Invalid column name '" + c.Name + "'.", 207);
                return Q(m.Name) + " = (SELECT tsql_convert(" + L(m.Type) + ", " + tr.Expr(kv.Value) + ") FROM " + from + " WHERE " + reff + ".rowid = \"__upd\".rowid" + where + " LIMIT 1)";
            }));
            string sql = "UPDATE " + Q(table) + " AS \"__upd\" SET " + sets + " WHERE \"__upd\".rowid IN (SELECT " + reff + ".rowid FROM " + from +
                (s.Where != null ? " WHERE " + tr.Expr(s.Where) : "") + ")";
            return Exec(sql, tr, f);
        }

        int Delete(DeleteStmt s, Frame f)
        {
            string target = s.Table.Last();
            var tr = new Translator(this, f);
            string table = TargetTable(s.Table, f);
            tr.Scope.Add(new TableSource { Name = new List<string> { table } });
            if (s.From != null) tr.Scope.InsertRange(0, s.From);
            string sql;
            if (s.From != null)
            {
                int i = FindTarget(s.From, target);
                if (i < 0) throw new SqlErrorException("Invalid object name '" + target + "'.", 208);
                table = TargetTable(s.From[i].Name, f);
                string reff = Q(s.From[i].Alias ?? TargetTable(s.From[i].Name, f));
                sql = "DELETE FROM " + Q(table) + " WHERE rowid IN (SELECT " + reff + ".rowid FROM " + tr.From(s.From) + (s.Where != null ? " WHERE " + tr.Expr(s.Where) : "") + ")";
            }
            else
            {
                ExistingColumns(table);
                sql = "DELETE FROM " + Q(table) + (s.Where != null ? " WHERE " + tr.Expr(s.Where) : "");
            }
            return Exec(sql, tr, f);
        }

        void RunCursor(CursorStmt s, Frame f)
        {
            Cursor c;
            if (!cursors.TryGetValue(s.Name, out c)) throw new SqlErrorException("A cursor with the name '" + s.Name + "' does not exist.", 16916);
            switch (s.Op)
            {
                case "OPEN":
                    if (c.Rows != null) throw new SqlErrorException("The cursor is already open.", 16905);
                    // Rows are read once at OPEN, so FETCH does not see later changes to the
                    // table. A SQL Server cursor declared without STATIC or INSENSITIVE can show
                    // such changes.
                    c.Rows = RunQuery(c.Q, c.Frame).Raw; c.Pos = 0;
                    break;
                case "FETCH":
                    if (c.Rows == null) throw new SqlErrorException("The cursor is not open.", 16917);
                    if (c.Pos >= c.Rows.Count) { fetchStatus = -1; break; }
                    var row = c.Rows[c.Pos++];
                    if (s.Into.Count != row.Length)
                        throw new SqlErrorException("The number of variables declared in the INTO list must match that of selected columns.", 16924);
                    for (int i = 0; i < row.Length; i++)
                    {
                        var v = f.Find(s.Into[i]);
                        if (v == null) throw new SqlErrorException("Must declare the scalar variable \"" + s.Into[i] + "\".", 137);
                        v.Value = Values.Coerce(row[i], v.Type);
                    }
                    fetchStatus = 0;
                    break;
                case "CLOSE":
                    if (c.Rows == null) throw new SqlErrorException("The cursor is not open.", 16917);
                    c.Rows = null;
                    break;
                case "DEALLOCATE":
                    cursors.Remove(s.Name);
                    break;
            }
        }

        void RunExec(ExecStmt s, Frame f, List<StatementResult> res)
        {
            if (s.Sql != null)
            {
                string sql = Values.ToStr(Eval(s.Sql, f)) ?? "";
                var inner = new Frame();
                depth++;
                try { RunList(Parser.ParseBatch(sql), inner, res); }
                finally { depth--; EndFrame(inner); }
                return;
            }
            string name = s.Proc.Last();
            var r = FindRoutine(name, "'P'");
            if (r == null) throw new SqlErrorException("Could not find stored procedure '" + name + "'.", 2812);
            if (depth >= 32) throw new SqlErrorException("Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).", 217);
            var pf = new Frame { IsRoutine = true };
            BindParams(r, s.Args, f, pf);
            bool savedNoCount = noCount;
            depth++;
            try { RunList(r.Body, pf, res); }
            finally { depth--; noCount = savedNoCount; EndFrame(pf); }
            foreach (var a in s.Args.Where(a => a.Output))
            {
                int i = a.Name != null ? r.Params.FindIndex(p => p.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase)) : s.Args.IndexOf(a);
                var target = a.E as VarExpr;
                // When the caller marks a parameter OUTPUT but the procedure did not declare it
                // OUTPUT, that argument is skipped silently; SQL Server rejects such a call with
                // an error.
                if (i < 0 || target == null || !r.Outputs.Contains(r.Params[i].Name)) continue;
                var v = f.Find(target.Name);
                if (v != null) v.Value = Values.Coerce(pf.Vars[r.Params[i].Name].Value, v.Type);
            }
            if (s.ReturnVar != null)
            {
                var v = f.Find(s.ReturnVar);
                if (v == null) throw new SqlErrorException("Must declare the scalar variable \"" + s.ReturnVar + "\".", 137);
                v.Value = Values.Coerce(pf.ReturnValue ?? 0L, "int");
            }
        }
    }
}

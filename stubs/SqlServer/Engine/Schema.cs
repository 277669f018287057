// 代替 Microsoft SQL Server 的查询引擎：表、约束、标识列和系统目录
// （__objects：sysobjects 列出的对象；存储过程和函数的定义也存在这里）。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    class ColMeta { public string Name; public string Type; public bool NotNull; public string Default; public int Pk; }
    class IdentInfo { public string Column; public long Seed, Incr; public long? Last; }

    public partial class Session
    {
        readonly Dictionary<string, List<ColMeta>> schemaCache = new Dictionary<string, List<ColMeta>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, IdentInfo> tempIdent = new Dictionary<string, IdentInfo>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, IdentInfo> identInUse = new Dictionary<string, IdentInfo>(StringComparer.OrdinalIgnoreCase);

        static string Q(string n) { return Translator.Quote(n); }
        static string L(string s) { return Translator.Lit(s); }

        internal List<ColMeta> TableColumns(string table)
        {
            List<ColMeta> l;
            if (schemaCache.TryGetValue(table, out l)) return l;
            l = new List<ColMeta>();
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name, type, \"notnull\", dflt_value, pk FROM pragma_table_info(@t)";
                cmd.Parameters.AddWithValue("@t", table);
                using (var rd = cmd.ExecuteReader())
                    while (rd.Read())
                        l.Add(new ColMeta { Name = rd.GetString(0), Type = Values.Logical(rd.GetString(1)), NotNull = rd.GetInt64(2) != 0, Default = rd.IsDBNull(3) ? null : rd.GetString(3), Pk = (int)rd.GetInt64(4) });
            }
            if (l.Count > 0) schemaCache[table] = l;
            return l;
        }

        internal string ColumnTypeOf(string table, string col)
        {
            var c = TableColumns(table).FirstOrDefault(m => m.Name.Equals(col, StringComparison.OrdinalIgnoreCase));
            return c == null ? null : c.Type;
        }

        List<ColMeta> ExistingColumns(string table)
        {
            var l = TableColumns(table);
            if (l.Count == 0) throw new SqlErrorException("Invalid object name '" + table + "'.", 208);
            return l;
        }

        internal object Scalar(string sql, params object[] args)
        {
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
                var v = Run(() => cmd.ExecuteScalar());
                return v is DBNull ? null : v;
            }
        }

        long? ObjectId(string name, string xtype = null)
        {
            var v = Scalar("SELECT id FROM __objects WHERE name = @p0" + (xtype != null ? " AND xtype IN (" + xtype + ")" : ""), name);
            return v == null ? (long?)null : (long)v;
        }

        long AddObject(string name, string xtype, long parent = 0, string info = null, string def = null)
        {
            Scalar("INSERT INTO __objects (name, xtype, parent_obj, crdate, info, def) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                name, xtype, parent, Values.DateText(DateTime.Now), info, def);
            return (long)Scalar("SELECT last_insert_rowid()");
        }

        // ---- 标识列
        internal IdentInfo Identity(string table)
        {
            if (table.StartsWith("#") || table.StartsWith("@"))
            {
                IdentInfo t; return tempIdent.TryGetValue(table, out t) ? t : null;
            }
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT info, seq FROM __objects WHERE xtype = 'U' AND name = @t";
                cmd.Parameters.AddWithValue("@t", table);
                using (var rd = cmd.ExecuteReader())
                {
                    if (!rd.Read() || rd.IsDBNull(0)) return null;
                    var p = rd.GetString(0).Split(',');
                    return new IdentInfo { Column = p[0], Seed = long.Parse(p[1]), Incr = long.Parse(p[2]), Last = rd.IsDBNull(1) ? (long?)null : rd.GetInt64(1) };
                }
            }
        }

        internal object NextIdentity(string table)
        {
            IdentInfo id;
            if (!identInUse.TryGetValue(table, out id)) throw new SqlErrorException("Identity of '" + table + "' is not loaded.");
            id.Last = id.Last == null ? id.Seed : id.Last + id.Incr;
            LastIdentity = id.Last.Value;
            return id.Last.Value;
        }

        void SaveIdentity(string table, IdentInfo id)
        {
            if (table.StartsWith("#") || table.StartsWith("@")) tempIdent[table] = id;
            else Scalar("UPDATE __objects SET seq = @p0 WHERE xtype = 'U' AND name = @p1", id.Last, table);
        }

        // ---- CREATE TABLE
        static string ColSql(string name, string type, bool notNull, string dflt)
        {
            var sb = new StringBuilder(Q(name) + " " + Values.Physical(type));
            if (notNull) sb.Append(" NOT NULL");
            if (dflt != null) sb.Append(" DEFAULT " + dflt);
            if (Values.IsText(Values.TypeOf(type).Type)) sb.Append(" COLLATE TSQL");
            return sb.ToString();
        }

        string DefaultSql(Expr e, Frame f)
        {
            if (e == null) return null;
            var tr = new Translator(this, f);
            string s = tr.Expr(e);
            if (tr.Vars.Count > 0) throw new SqlErrorException("Variables are not allowed in the DEFAULT clause.", 128);
            return "(" + s + ")";
        }

        internal void CreateTable(string name, List<ColumnDef> cols, List<ConstraintDef> cons, bool temp, Frame f)
        {
            temp = temp || name.StartsWith("#");
            if (!temp && ObjectId(name) != null || temp && TableColumns(name).Count > 0)
                throw new SqlErrorException("There is already an object named '" + name + "' in the database.", 2714);
            var parts = new List<string>();
            var pk = cons.FirstOrDefault(c => c.Kind == "PK");
            string pkName = pk != null ? pk.Name : null;
            List<string> pkCols = pk != null ? pk.Cols : null;
            IdentInfo ident = null;
            foreach (var c in cols)
            {
                Values.TypeOf(c.Type);
                if (c.PrimaryKey) { pkCols = new List<string> { c.Name }; pkName = c.PkName; }
                if (c.Identity) ident = new IdentInfo { Column = c.Name, Seed = c.Seed, Incr = c.Incr };
                parts.Add(ColSql(c.Name, c.Type, c.NotNull || c.PrimaryKey, DefaultSql(c.Default, f)));
            }
            if (pkCols != null) parts.Add("PRIMARY KEY (" + string.Join(", ", pkCols.Select(Q)) + ")");
            // A SQLite UNIQUE constraint lets a column hold any number of NULLs. In SQL Server,
            // UNIQUE constraints and unique indexes accept only one NULL per key. So a second NULL
            // is stored here, where SQL Server raises a duplicate key error.
            foreach (var u in cons.Where(c => c.Kind == "UQ")) parts.Add("UNIQUE (" + string.Join(", ", u.Cols.Select(Q)) + ")");
            foreach (var c in cols.Where(c => c.Unique)) parts.Add("UNIQUE (" + Q(c.Name) + ")");
            Raw("CREATE " + (temp ? "TEMP " : "") + "TABLE " + Q(name) + " (" + string.Join(", ", parts) + ")");
            schemaCache.Remove(name);
            if (temp)
            {
                if (ident != null) tempIdent[name] = ident; else tempIdent.Remove(name);
                if (f.IsRoutine) f.DropAtEnd.Add(name);
                return;
            }
            long id = AddObject(name, "U", 0, ident == null ? null : ident.Column + "," + ident.Seed + "," + ident.Incr);
            if (pkCols != null) AddObject(pkName ?? "PK__" + name, "PK", id);
            foreach (var c in cols.Where(c => c.Default != null)) AddObject(c.DefaultName ?? "DF__" + name + "__" + c.Name, "D", id, c.Name);
        }

        // ---- ALTER TABLE：SQLite 大多不能就地修改表，所以把表重建一遍
        void Rebuild(string table, List<ColMeta> cols, Func<ColMeta, string> source)
        {
            bool temp = table.StartsWith("#");
            string tmp = "__rebuild_" + table.TrimStart('#');
            var pk = cols.Where(c => c.Pk > 0).OrderBy(c => c.Pk).ToList();
            var parts = cols.Select(c => ColSql(c.Name, c.Type, c.NotNull, c.Default)).ToList();
            if (pk.Count > 0) parts.Add("PRIMARY KEY (" + string.Join(", ", pk.Select(c => Q(c.Name))) + ")");
            Raw("SAVEPOINT rebuild");
            try
            {
                Raw("CREATE " + (temp ? "TEMP " : "") + "TABLE " + Q(tmp) + " (" + string.Join(", ", parts) + ")");
                Raw("INSERT INTO " + Q(tmp) + " (" + string.Join(", ", cols.Select(c => Q(c.Name))) + ") SELECT " +
                    string.Join(", ", cols.Select(source)) + " FROM " + Q(table));
                Raw("DROP TABLE " + Q(table));
                Raw("ALTER TABLE " + Q(tmp) + " RENAME TO " + Q(table));
                Raw("RELEASE rebuild");
            }
            catch { Raw("ROLLBACK TO rebuild"); Raw("RELEASE rebuild"); throw; }
            schemaCache.Remove(table);
        }

        List<ColMeta> Copy(List<ColMeta> l) { return l.Select(c => new ColMeta { Name = c.Name, Type = c.Type, NotNull = c.NotNull, Default = c.Default, Pk = c.Pk }).ToList(); }

        void AlterTable(AlterTableStmt s, Frame f)
        {
            string t = s.Table.Last();
            var cols = Copy(ExistingColumns(t));
            long tid = t.StartsWith("#") ? 0 : ObjectId(t, "'U'") ?? 0;
            switch (s.Action)
            {
                case "ADD":
                    {
                        var added = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        foreach (var c in s.Cols)
                        {
                            Values.TypeOf(c.Type);
                            if (cols.Any(x => x.Name.Equals(c.Name, StringComparison.OrdinalIgnoreCase)))
                                throw new SqlErrorException("Column names in each table must be unique. Column name '" + c.Name + "' in table '" + t + "' is specified more than once.", 2705);
                            string d = DefaultSql(c.Default, f);
                            cols.Add(new ColMeta { Name = c.Name, Type = c.Type, NotNull = c.NotNull, Default = d, Pk = c.PrimaryKey ? 1 : 0 });
                            added[c.Name] = c.NotNull ? d ?? "NULL" : "NULL";
                            if (c.NotNull && d == null && Convert.ToInt64(Scalar("SELECT count(*) FROM " + Q(t))) > 0)
                                throw new SqlErrorException("ALTER TABLE only allows columns to be added that can contain nulls, or have a DEFAULT definition specified, or the column being added is an IDENTITY or timestamp column, or alternatively if none of the previous conditions are satisfied the table must be empty to allow addition of this column. Column '" + c.Name + "' cannot be added to non-empty table '" + t + "' because it does not satisfy these conditions.", 4901);
                        }
                        if (s.Cols.All(c => c.Default == null && !c.NotNull && !c.PrimaryKey && !c.Identity))
                        {
                            foreach (var c in s.Cols) Raw("ALTER TABLE " + Q(t) + " ADD COLUMN " + ColSql(c.Name, c.Type, false, null));
                            schemaCache.Remove(t);
                        }
                        else Rebuild(t, cols, c => added.ContainsKey(c.Name) ? added[c.Name] : Q(c.Name));
                        foreach (var c in s.Cols)
                        {
                            if (c.Default != null && tid != 0) AddObject(c.DefaultName ?? "DF__" + t + "__" + c.Name, "D", tid, c.Name);
                            if (c.Identity)
                            {
                                var id = new IdentInfo { Column = c.Name, Seed = c.Seed, Incr = c.Incr };
                                if (tid != 0) Scalar("UPDATE __objects SET info = @p0 WHERE id = @p1", c.Name + "," + c.Seed + "," + c.Incr, tid); else tempIdent[t] = id;
                                identInUse[t] = id;
                                Raw("UPDATE " + Q(t) + " SET " + Q(c.Name) + " = tsql_nextid(" + L(t) + ")");
                                SaveIdentity(t, id);
                            }
                        }
                        break;
                    }
                case "ADDCONSTRAINT":
                    {
                        var c = s.Constraint;
                        if (c.Kind == "PK")
                        {
                            if (cols.Any(x => x.Pk > 0)) throw new SqlErrorException("Table '" + t + "' already has a primary key defined on it.", 1779);
                            for (int i = 0; i < c.Cols.Count; i++)
                            {
                                var m = cols.FirstOrDefault(x => x.Name.Equals(c.Cols[i], StringComparison.OrdinalIgnoreCase));
                                if (m == null) throw new SqlErrorException("Column name '" + c.Cols[i] + "' does not exist in the target table or view.", 1911);
                                // SQL Server refuses a primary key on a column declared nullable
                                // (error 8111). Here the listed columns are made NOT NULL as part
                                // of the rebuild, and the statement fails only if a row already
                                // holds a NULL, which is reported as 1505.
                                m.Pk = i + 1; m.NotNull = true;
                            }
                            try { Rebuild(t, cols, m => Q(m.Name)); }
                            catch (SqlErrorException e) when (e.Number == 2627 || e.Number == 515)
                            {
                                throw new SqlErrorException("The CREATE UNIQUE INDEX statement terminated because a duplicate key was found for the object name 'dbo." + t + "'.", 1505);
                            }
                            if (tid != 0) AddObject(c.Name ?? "PK__" + t, "PK", tid);
                        }
                        else if (c.Kind == "D")
                        {
                            var m = cols.FirstOrDefault(x => x.Name.Equals(c.ForCol, StringComparison.OrdinalIgnoreCase));
                            if (m == null) throw new SqlErrorException("Invalid column name '" + c.ForCol + "'.", 207);
                            m.Default = DefaultSql(c.Default, f);
                            Rebuild(t, cols, x => Q(x.Name));
                            if (tid != 0) AddObject(c.Name ?? "DF__" + t + "__" + c.ForCol, "D", tid, m.Name);
                        }
                        else if (c.Kind == "UQ")
                        {
                            string n = c.Name ?? "UQ__" + t;
                            Raw("CREATE UNIQUE INDEX " + Q(t + "." + n) + " ON " + Q(t) + " (" + string.Join(", ", c.Cols.Select(Q)) + ")");
                            if (tid != 0) AddObject(n, "UQ", tid);
                        }
                        break;
                    }
                case "ALTERCOLUMN":
                    {
                        var c = s.Cols[0];
                        Values.TypeOf(c.Type);
                        var m = cols.FirstOrDefault(x => x.Name.Equals(c.Name, StringComparison.OrdinalIgnoreCase));
                        if (m == null) throw new SqlErrorException("Invalid column name '" + c.Name + "'.", 207);
                        m.Type = c.Type; m.NotNull = c.NotNull || (m.Pk > 0 && !c.Null);
                        Rebuild(t, cols, x => x == m ? "tsql_convert(" + L(m.Type) + ", " + Q(x.Name) + ")" : Q(x.Name));
                        break;
                    }
            }
        }

        void Drop(DropStmt s)
        {
            foreach (var parts in s.Names)
            {
                string n = parts.Last();
                switch (s.Kind)
                {
                    case "TABLE":
                        if (TableColumns(n).Count == 0)
                        {
                            throw new SqlErrorException("Cannot drop the table '" + n + "', because it does not exist or you do not have permission.", 3701);
                        }
                        Raw("DROP TABLE " + Q(n));
                        schemaCache.Remove(n);
                        if (n.StartsWith("#")) { tempIdent.Remove(n); continue; }
                        Scalar("DELETE FROM __objects WHERE parent_obj IN (SELECT id FROM __objects WHERE name = @p0 AND xtype = 'U')", n);
                        Scalar("DELETE FROM __objects WHERE name = @p0 AND xtype = 'U'", n);
                        break;
                    case "PROCEDURE":
                        {
                            string kinds = "'P'";
                            if (ObjectId(n, kinds) == null)
                            {
                                throw new SqlErrorException("Cannot drop the " + s.Kind.ToLowerInvariant() + " '" + n + "', because it does not exist or you do not have permission.", 3701);
                            }
                            Scalar("DELETE FROM __objects WHERE name = @p0 AND xtype IN (" + kinds + ")", n);
                            break;
                        }
                    // Only tables and procedures can be dropped here. DROP FUNCTION, DROP VIEW and
                    // the other kinds that SQL Server accepts all end in error 102.
                    default: throw new SqlErrorException("Incorrect syntax near '" + s.Kind + "'.", 102);
                }
            }
        }

        // ---- 存储过程和函数
        readonly Dictionary<string, Routine> routineCache = new Dictionary<string, Routine>();

        Routine ParseRoutine(string kind, string name, string text)
        {
            Routine r;
            string key = kind + "|" + name + "|" + text;
            if (routineCache.TryGetValue(key, out r)) return r;
            r = Parser.ParseRoutine(kind, name, text);
            routineCache[key] = r;
            return r;
        }

        void CreateRoutine(CreateRoutineStmt s)
        {
            string n = s.Name.Last();
            var r = ParseRoutine(s.Kind, n, s.Text);
            string xtype = s.Kind == "PROCEDURE" ? "P" : "TF";
            var id = ObjectId(n);
            if (s.Alter)
            {
                if (id == null) throw new SqlErrorException("Invalid object name '" + n + "'.", 208);
                Scalar("UPDATE __objects SET def = @p0, xtype = @p1 WHERE id = @p2", s.Text, xtype, id);
            }
            else
            {
                if (id != null) throw new SqlErrorException("There is already an object named '" + n + "' in the database.", 2714);
                AddObject(n, xtype, 0, null, s.Text);
            }
        }

        internal Routine FindRoutine(string name, string kinds)
        {
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT xtype, def FROM __objects WHERE name = @n AND xtype IN (" + kinds + ")";
                cmd.Parameters.AddWithValue("@n", name);
                using (var rd = cmd.ExecuteReader())
                {
                    if (!rd.Read()) return null;
                    return ParseRoutine(rd.GetString(0) == "P" ? "PROCEDURE" : "FUNCTION", name, rd.GetString(1));
                }
            }
        }

        // FROM 中的表值函数：它的行放进一张临时表，查询读这张表。
        internal string CallTableFunction(string name, List<Expr> args, Frame caller)
        {
            string n = Functions.ObjectName(name);
            var r = FindRoutine(n, "'TF'");
            if (r == null) throw new SqlErrorException("Invalid object name '" + n + "'.", 208);
            var f = new Frame { IsRoutine = true };
            BindParams(r, args.Select(a => new ExecArg { E = a }).ToList(), caller, f);
            string temp = "#" + n + "_" + System.Threading.Interlocked.Increment(ref tempCounter);
            caller.DropAtEnd.Add(temp);
            depth++;
            try
            {
                CreateTable(temp, r.ReturnCols, new List<ConstraintDef>(), true, new Frame());
                f.TableVars[r.ReturnTable] = temp;
                RunList(r.Body, f, new List<StatementResult>());
                return temp;
            }
            finally { depth--; EndFrame(f); }
        }

        void BindParams(Routine r, List<ExecArg> args, Frame caller, Frame f)
        {
            for (int i = 0; i < r.Params.Count; i++)
            {
                var p = r.Params[i];
                ExecArg a = args.FirstOrDefault(x => x.Name != null && x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                if (a == null && i < args.Count && args[i].Name == null) a = args[i];
                object v;
                if (a != null && !a.Default) v = Eval(a.E, caller);
                else if (p.Init != null) v = Eval(p.Init, f);
                else throw new SqlErrorException((r.Kind == "PROCEDURE" ? "Procedure or function '" : "An insufficient number of arguments were supplied for the procedure or function '") + r.Name +
                    (r.Kind == "PROCEDURE" ? "' expects parameter '" + p.Name + "', which was not supplied." : "'."), r.Kind == "PROCEDURE" ? 201 : 313);
                f.Vars[p.Name] = new Variable { Type = p.Type, Value = Values.Coerce(v, p.Type) };
            }
            foreach (var a in args)
                if (a.Name != null && !r.Params.Any(p => p.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase)) && !a.Name.StartsWith("@__"))
                    throw new SqlErrorException("Procedure or function " + r.Name + " has too many arguments specified.", 8144);
            if (args.Count(a => a.Name == null) > r.Params.Count)
                throw new SqlErrorException("Procedure or function " + r.Name + " has too many arguments specified.", 8144);
        }

        internal void EndFrame(Frame f)
        {
            foreach (var c in f.Cursors) cursors.Remove(c);
            foreach (var t in f.DropAtEnd)
            {
                try { Raw("DROP TABLE IF EXISTS " + Q(t)); } catch (SqlErrorException) { }
                tempIdent.Remove(t); schemaCache.Remove(t);
            }
        }

        // SELECT ... INTO：新表取查询各列的类型。
        int SelectInto(Query q, Frame f)
        {
            var core = q.Cores[0];
            string t = core.Into.Last();
            core.Into = null;
            try { return SelectIntoTable(t, q, f); }
            finally { core.Into = new List<string> { t }; }
        }

        int SelectIntoTable(string t, Query q, Frame f)
        {
            var r = RunQuery(q, f);
            var cols = new List<ColumnDef>();
            var core = q.Cores[0];
            int identCol = -1;
            for (int i = 0; i < r.Types.Count; i++)
            {
                string name = r.Set.Columns[i].Name;
                if (name == "") throw new SqlErrorException("An object or column name is missing or empty. For SELECT INTO statements, verify each column has a name.", 1038);
                var idItem = i < core.Items.Count ? core.Items[i].E as IdentityFnExpr : null;
                var def = new ColumnDef { Name = name, Type = r.Types[i], NotNull = !r.Set.Columns[i].Nullable };
                if (idItem != null) { def.Identity = true; def.Seed = idItem.Seed; def.Incr = idItem.Incr; def.NotNull = true; identCol = i; def.Type = idItem.Type; }
                cols.Add(def);
            }
            // 从一张表直接读出的标识列仍是标识列
            var from = r.Set.Columns.Where(c => c.Identity).ToList();
            if (identCol < 0 && from.Count == 1 && q.Cores.Count == 1 && core.From.Count == 1 && core.GroupBy == null)
            {
                int i = r.Set.Columns.IndexOf(from[0]);
                var src = Identity(from[0].BaseTable);
                if (src != null) { cols[i].Identity = true; cols[i].Seed = src.Seed; cols[i].Incr = src.Incr; }
            }
            CreateTable(t, cols, new List<ConstraintDef>(), t.StartsWith("#"), f);
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "INSERT INTO " + Q(t) + " VALUES (" + string.Join(", ", cols.Select((c, i) => "@p" + i)) + ")";
                var ps = cols.Select((c, i) => cmd.Parameters.Add(new Microsoft.Data.Sqlite.SqliteParameter("@p" + i, null))).ToList();
                var id = identCol >= 0 ? new IdentInfo { Column = cols[identCol].Name, Seed = cols[identCol].Seed, Incr = cols[identCol].Incr } : null;
                foreach (var row in r.Raw)
                {
                    for (int i = 0; i < row.Length; i++)
                    {
                        object v = row[i];
                        if (i == identCol) { id.Last = id.Last == null ? id.Seed : id.Last + id.Incr; v = id.Last.Value; }
                        ps[i].Value = v ?? DBNull.Value;
                    }
                    Run(() => cmd.ExecuteNonQuery());
                }
                if (id != null) { SaveIdentity(t, id); if (id.Last != null) LastIdentity = id.Last.Value; }
                int copied = cols.FindIndex(c => c.Identity);
                if (identCol < 0 && copied >= 0)
                {
                    var max = Scalar("SELECT max(" + Q(cols[copied].Name) + ") FROM " + Q(t));
                    SaveIdentity(t, new IdentInfo { Column = cols[copied].Name, Seed = cols[copied].Seed, Incr = cols[copied].Incr, Last = max == null ? (long?)null : Convert.ToInt64(max) });
                }
            }
            return r.Raw.Count;
        }
    }
}

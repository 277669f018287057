// 代替 Microsoft SQL Server 的查询引擎：把解析后的 T-SQL 查询和表达式翻译成 SQLite SQL，
// T-SQL 变量成为 SQLite 参数，T-SQL 的函数成为 SQLite 自定义函数（见 Functions.cs）。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    class Translator
    {
        readonly Session session;
        readonly Frame frame;
        public readonly HashSet<string> Vars = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public Translator(Session session, Frame frame) { this.session = session; this.frame = frame; }

        public static string Quote(string name) { return "\"" + name.Replace("\"", "\"\"") + "\""; }
        public static string Lit(string s) { return "'" + s.Replace("'", "''") + "'"; }

        public static string ParamName(string var)
        {
            if (var.StartsWith("@@")) return "@__" + var.Substring(2).ToLowerInvariant();
            return var.ToLowerInvariant();
        }

        // T-SQL 表名所指的 SQLite 表。
        public string Table(List<string> parts)
        {
            // Only the last name part is used, so schema and database qualifiers are dropped and
            // two tables that differ only by schema map to the same SQLite table; SQL Server
            // resolves the full multi-part name.
            string n = parts[parts.Count - 1];
            if (n.StartsWith("@")) return Quote(frame.TableVar(n));
            return Quote(n);
        }

        /// <summary>
        /// uid and status are fixed at 0 for every object here, whereas SQL Server's sysobjects
        /// reports the owning schema's ID and real status bits.
        /// </summary>
        static readonly string SysObjects =
            "(SELECT id, name, xtype, xtype AS type, parent_obj, 0 AS uid, 0 AS status, crdate FROM __objects)";
        /// <summary>
        /// cdefault is always 0 in this stub, even for columns that have a default; SQL Server
        /// gives the ID of the bound default.
        /// </summary>
        static readonly string SysColumns =
            "(SELECT o.id AS id, c.name AS name, tsql_collen(c.type) AS length, tsql_typeid(c.type) AS xtype, tsql_typeid(c.type) AS type, " +
            "c.cid + 1 AS colid, CASE WHEN c.\"notnull\" THEN 0 ELSE 1 END AS isnullable, 0 AS cdefault FROM __objects o JOIN pragma_table_info(o.name) c WHERE o.xtype = 'U')";

        string Source(TableSource s)
        {
            if (s.Sub != null) return "(" + Query(s.Sub) + ") AS " + Quote(s.Alias ?? "__sub");
            string n = s.TableName;
            if (s.FuncArgs != null)
            {
                string temp = session.CallTableFunction(n, s.FuncArgs, frame);
                return Quote(temp) + " AS " + Quote(s.Alias ?? n);
            }
            string low = n.ToLowerInvariant();
            bool sys = s.Name.Count == 1 || s.Name[s.Name.Count - 2].Equals("dbo", StringComparison.OrdinalIgnoreCase) || s.Name[s.Name.Count - 2].Equals("sys", StringComparison.OrdinalIgnoreCase);
            if (sys && (low == "sysobjects" || low == "objects")) return SysObjects + " AS " + Quote(s.Alias ?? n);
            if (sys && (low == "syscolumns" || low == "columns")) return SysColumns + " AS " + Quote(s.Alias ?? n);
            if (sys && low == "systypes") return SysTypes + " AS " + Quote(s.Alias ?? n);
            return Table(s.Name) + (s.Alias != null ? " AS " + Quote(s.Alias) : "");
        }

        /// <summary>
        /// Only these 21 types are listed, and numeric shares decimal's type id. SQL Server's
        /// systypes also has types such as date, time and xml, and gives numeric a type id of its
        /// own.
        /// </summary>
        static readonly string SysTypes = "(SELECT column1 AS name, column2 AS xtype, column2 AS xusertype, column2 AS type FROM (VALUES " +
            string.Join(", ", new[] { "int", "bigint", "smallint", "tinyint", "bit", "decimal", "numeric", "money", "float", "real", "datetime", "smalldatetime",
                "varchar", "nvarchar", "char", "nchar", "text", "ntext", "varbinary", "image", "uniqueidentifier" }.Select(t => "('" + t + "', " + Values.TypeId(t == "numeric" ? "decimal" : t) + ")")) + "))";

        public string From(List<TableSource> from)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < from.Count; i++)
            {
                var s = from[i];
                if (i > 0)
                {
                    if (s.JoinKind == ",") sb.Append(", ");
                    else sb.Append(" " + s.JoinKind + " JOIN ");
                }
                sb.Append(Source(s));
                if (s.On != null) sb.Append(" ON ").Append(Expr(s.On));
            }
            return sb.ToString();
        }

        // 作用域内的 FROM 项，最内层的在前（用来判断所比较的列的类型）
        public readonly List<TableSource> Scope = new List<TableSource>();

        public string Core(SelectCore c)
        {
            Scope.InsertRange(0, c.From);
            try { return CoreSql(c); }
            finally { Scope.RemoveRange(0, c.From.Count); }
        }

        string CoreSql(SelectCore c)
        {
            var sb = new StringBuilder("SELECT ");
            if (c.Distinct) sb.Append("DISTINCT ");
            sb.Append(string.Join(", ", c.Items.Select(Item)));
            if (c.From.Count > 0) sb.Append(" FROM ").Append(From(c.From));
            if (c.Where != null) sb.Append(" WHERE ").Append(Expr(c.Where));
            if (c.GroupBy != null) sb.Append(" GROUP BY ").Append(string.Join(", ", c.GroupBy.Select(Expr)));
            if (c.Having != null) sb.Append(" HAVING ").Append(Expr(c.Having));
            return sb.ToString();
        }

        string Item(SelectItem it)
        {
            string e = Expr(it.E);
            if (it.Alias != null) return e + " AS " + Quote(it.Alias);
            if (it.AssignVar != null) return e + " AS " + Quote(it.AssignVar);
            return e;
        }

        public string Query(Query q)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < q.Cores.Count; i++)
            {
                if (i > 0) sb.Append(" " + q.UnionOps[i - 1] + " ");
                sb.Append(Core(q.Cores[i]));
            }
            if (q.OrderBy != null) sb.Append(" ORDER BY ").Append(Order(q.OrderBy));
            // TOP is applied only when the query has one SELECT. With UNION, TOP on the first
            // SELECT is silently dropped, while SQL Server limits that SELECT's rows.
            var top = q.Cores[0].Top;
            if (top != null && q.Cores.Count == 1 && !q.Cores[0].TopPercent) sb.Append(" LIMIT ").Append(Expr(top));
            else if (top != null && q.Cores.Count == 1)
                sb.Append(" LIMIT (SELECT CAST(tsql_ceiling(count(*) * ").Append(Expr(top)).Append(" / 100.0) AS INTEGER) FROM (").Append(Core(q.Cores[0])).Append("))");
            return sb.ToString();
        }

        string Order(List<OrderItem> l) { return string.Join(", ", l.Select(o => Expr(o.E) + (o.Desc ? " DESC" : ""))); }

        public string Expr(Expr e)
        {
            if (e is LitExpr) return Literal(((LitExpr)e).Value);
            if (e is VarExpr)
            {
                string n = ((VarExpr)e).Name;
                Vars.Add(n);
                return ParamName(n);
            }
            if (e is ColExpr)
            {
                var parts = ((ColExpr)e).Parts;
                if (parts.Count == 1) return Quote(parts[0]);
                string q = parts[parts.Count - 2];
                if (q.StartsWith("@")) q = frame.TableVar(q);
                return Quote(q) + "." + Quote(parts[parts.Count - 1]);
            }
            if (e is StarExpr) { var s = (StarExpr)e; return s.Qualifier == null ? "*" : Quote(s.Qualifier.StartsWith("@") ? frame.TableVar(s.Qualifier) : s.Qualifier) + ".*"; }
            if (e is BinExpr)
            {
                var b = (BinExpr)e;
                switch (b.Op)
                {
                    case "+": return "tsql_add(" + Expr(b.L) + ", " + Expr(b.R) + ")";
                    case "-": return "tsql_sub(" + Expr(b.L) + ", " + Expr(b.R) + ")";
                    case "=": case "<>": case "<": case ">": case "<=": case ">=":
                        return "(" + Compared(b.L, b.R) + " " + b.Op + " (" + Compared(b.R, b.L) + ") COLLATE TSQL)";
                    case "^": return "tsql_xor(" + Expr(b.L) + ", " + Expr(b.R) + ")";
                    case "/": return "tsql_div(" + Expr(b.L) + ", " + Expr(b.R) + ")";
                    default: return "(" + Expr(b.L) + " " + b.Op + " " + Expr(b.R) + ")";
                }
            }
            if (e is UnExpr) { var u = (UnExpr)e; return "(" + u.Op + " " + Expr(u.E) + ")"; }
            if (e is CastExpr)
            {
                var c = (CastExpr)e;
                // decimal 转成字符时保留它的小数位数
                string from = Values.IsText(Values.TypeOf(c.Type).Type) ? SafeType(c.E) : null;
                string hint = from != null && (Values.TypeOf(from).Type == SqlType.Decimal || Values.TypeOf(from).Type == SqlType.Money) ? ", " + Lit(from) : "";
                return "tsql_convert(" + Lit(c.Type) + ", " + Expr(c.E) + (c.Style != null ? ", " + Expr(c.Style) : hint != "" ? ", NULL" : "") + hint + ")";
            }
            if (e is CaseExpr)
            {
                var c = (CaseExpr)e;
                var sb = new StringBuilder("CASE");
                if (c.Operand != null) sb.Append(" (" + Expr(c.Operand) + ") COLLATE TSQL");
                foreach (var w in c.Whens) sb.Append(" WHEN " + Expr(w[0]) + " THEN " + Expr(w[1]));
                if (c.Else != null) sb.Append(" ELSE " + Expr(c.Else));
                return sb.Append(" END").ToString();
            }
            if (e is IsNullExpr) { var n = (IsNullExpr)e; return "(" + Expr(n.E) + (n.Not ? " IS NOT NULL)" : " IS NULL)"); }
            if (e is InExpr)
            {
                var i = (InExpr)e;
                string inner = i.Sub != null ? Query(i.Sub) : string.Join(", ", i.List.Select(x => Compared(x, i.E)));
                return "((" + Expr(i.E) + ") COLLATE TSQL" + (i.Not ? " NOT IN (" : " IN (") + inner + "))";
            }
            if (e is BetweenExpr) { var b = (BetweenExpr)e; return "(" + Expr(b.E) + (b.Not ? " NOT" : "") + " BETWEEN " + Compared(b.Lo, b.E) + " AND " + Compared(b.Hi, b.E) + ")"; }
            if (e is LikeExpr) { var l = (LikeExpr)e; return "(" + Expr(l.E) + (l.Not ? " NOT" : "") + " LIKE " + Expr(l.Pattern) + ")"; }
            if (e is ExistsExpr) return "EXISTS (" + Query(((ExistsExpr)e).Sub) + ")";
            if (e is SubqueryExpr) return "(" + Query(((SubqueryExpr)e).Sub) + ")";
            // The IDENTITY function always yields NULL here; in SQL Server, SELECT INTO with
            // IDENTITY() numbers the new rows.
            if (e is IdentityFnExpr) return "NULL";
            if (e is FuncExpr) return Func((FuncExpr)e);
            throw new SqlErrorException("Unsupported expression.");
        }

        // 字符串与 datetime 比较时先转成 datetime，同 SQL Server 一样。
        string Compared(Expr e, Expr other)
        {
            string sql = Expr(e);
            if (e is LitExpr && ((LitExpr)e).Value == null) return sql;
            string t = SafeType(e), o = SafeType(other);
            if (t != null && o != null && Values.IsText(Values.TypeOf(t).Type) && IsDate(o)) return "tsql_convert('datetime', " + sql + ")";
            return sql;
        }

        static bool IsDate(string t) { var c = Values.TypeOf(t).Type; return c == SqlType.DateTime || c == SqlType.SmallDateTime; }

        string SafeType(Expr e)
        {
            if (!(e is LitExpr || e is ColExpr || e is VarExpr || e is CastExpr || e is FuncExpr)) return null;
            try { var t = TypeOf(e, Scope); if (t != null) Values.TypeOf(t); return t; } catch (SqlErrorException) { return null; }
        }

        public static string Literal(object v)
        {
            if (v == null) return "NULL";
            if (v is long) return ((long)v).ToString(CultureInfo.InvariantCulture);
            if (v is double)
            {
                string s = ((double)v).ToString("R", CultureInfo.InvariantCulture);
                return s.Contains(".") || s.Contains("E") ? s : s + ".0";
            }
            if (v is byte[]) return "X'" + BitConverter.ToString((byte[])v).Replace("-", "") + "'";
            return Lit(v.ToString());
        }

        string Args(FuncExpr f) { return string.Join(", ", f.Args.Select(Expr)); }

        static string DatePartName(Expr e)
        {
            string n = e is ColExpr ? ((ColExpr)e).Name : e is LitExpr ? Values.ToStr(((LitExpr)e).Value) : null;
            if (n == null) throw new SqlErrorException("Invalid parameter 1 specified for datepart.", 1023);
            // Only day, weekday, hour, minute and second (and their abbreviations) are accepted.
            // Other parts SQL Server accepts, such as year or month, raise error 155 here.
            switch (n.ToLowerInvariant())
            {
                case "dd": case "d": case "day": return "'day'";
                case "dw": case "weekday": return "'weekday'";
                case "hh": case "hour": return "'hour'";
                case "mi": case "n": case "minute": return "'minute'";
                case "ss": case "s": case "second": return "'second'";
            }
            throw new SqlErrorException("'" + n + "' is not a recognized datepart option.", 155);
        }

        string Func(FuncExpr f)
        {
            string name = f.Name.ToUpperInvariant();
            if (name.StartsWith("DBO.")) name = name.Substring(4);
            string over = "";
            if (f.HasOver)
            {
                var parts = new List<string>();
                if (f.Over != null) parts.Add("ORDER BY " + Order(f.Over));
                over = " OVER (" + string.Join(" ", parts) + ")";
            }
            // Only the functions listed below are translated; any other built-in SQL Server
            // function (UPPER, LEN, SUBSTRING and so on) raises error 195 here.
            switch (name)
            {
                case "COUNT":
                    return "count(" + (f.Star ? "*" : (f.Distinct ? "DISTINCT " : "") + Args(f)) + ")" + over;
                case "SUM": case "MIN": case "MAX":
                    return name.ToLowerInvariant() + "(" + (f.Distinct ? "DISTINCT " : "") + Args(f) + ")" + over;
                case "ROW_NUMBER": return name.ToLowerInvariant() + "()" + over;
                case "ISNULL": return "coalesce(" + Args(f) + ")";
                case "ABS": case "LTRIM": case "RTRIM":
                    return name.ToLowerInvariant() + "(" + Args(f) + ")";
                case "GETDATE": return "tsql_getdate()";
                case "RIGHT": case "FLOOR":
                case "STR": case "PWDCOMPARE":
                    return "tsql_" + name.ToLowerInvariant() + "(" + Args(f) + ")";
                case "DATEADD": case "DATEDIFF": case "DATEPART":
                    return "tsql_" + name.ToLowerInvariant() + "(" + DatePartName(f.Args[0]) + ", " + string.Join(", ", f.Args.Skip(1).Select(Expr)) + ")";
                case "MONTH": case "DAY":
                    return "tsql_datepart('" + name.ToLowerInvariant() + "', " + Args(f) + ")";
                case "SCOPE_IDENTITY": return "tsql_identity_last()";
                // The argument is ignored and the machine name comes back for every property; SQL
                // Server returns the property that was asked for.
                case "SERVERPROPERTY": return Lit(Environment.MachineName);
                // Only the first argument is used; SQL Server's optional second argument, the
                // object type filter, is not applied.
                case "OBJECT_ID": return "(SELECT id FROM __objects WHERE name = tsql_objname(" + Expr(f.Args[0]) + "))";
                case "OBJECTPROPERTY":
                    return "tsql_objectproperty((SELECT xtype FROM __objects WHERE id = " + Expr(f.Args[0]) + "), " + Expr(f.Args[1]) + ")";
            }
            throw new SqlErrorException("'" + f.Name + "' is not a recognized built-in function name.", 195);
        }

        // ---- 静态结果类型：不执行就能判断时，表达式的 T-SQL 类型
        public string TypeOf(Expr e, List<TableSource> from)
        {
            if (e is CastExpr) return ((CastExpr)e).Type;
            if (e is LitExpr)
            {
                var l = (LitExpr)e;
                if (l.Value is long) return "int";
                if (l.Value is double) return l.IsDecimal ? "decimal(38,4)" : "float";
                if (l.Value is string) return "varchar(" + Math.Max(1, ((string)l.Value).Length) + ")";
                return null;
            }
            if (e is VarExpr) { var v = frame.Find(((VarExpr)e).Name); return v != null ? v.Type : null; }
            if (e is ColExpr) return ColumnType((ColExpr)e, from);
            if (e is IdentityFnExpr) return ((IdentityFnExpr)e).Type;
            if (e is BinExpr)
            {
                var b = (BinExpr)e;
                if (b.Op == "AND" || b.Op == "OR" || b.Op == "=" || b.Op == "<>" || b.Op == "<" || b.Op == ">" || b.Op == "<=" || b.Op == ">=") return null;
                string l = TypeOf(b.L, from), r = TypeOf(b.R, from);
                if (l == null || r == null) return null;
                var lt = Values.TypeOf(l); var rt = Values.TypeOf(r);
                if (b.Op == "+" && Values.IsText(lt.Type) && Values.IsText(rt.Type)) return "varchar(8000)";
                if (Values.IsText(lt.Type)) return r;
                if (Values.IsText(rt.Type)) return l;
                if (lt.Type == SqlType.DateTime) return l;
                if (lt.Type == SqlType.Float || rt.Type == SqlType.Float) return "float";
                if (lt.Type == SqlType.Decimal || lt.Type == SqlType.Money) return rt.Type == SqlType.Decimal ? "decimal(38," + Math.Max(lt.Scale, rt.Scale) + ")" : l;
                if (rt.Type == SqlType.Decimal || rt.Type == SqlType.Money) return r;
                if (lt.Type == SqlType.BigInt || rt.Type == SqlType.BigInt) return "bigint";
                return "int";
            }
            if (e is UnExpr) return ((UnExpr)e).Op == "NOT" ? null : TypeOf(((UnExpr)e).E, from);
            if (e is CaseExpr)
            {
                foreach (var w in ((CaseExpr)e).Whens) { var t = TypeOf(w[1], from); if (t != null) return t; }
                return ((CaseExpr)e).Else != null ? TypeOf(((CaseExpr)e).Else, from) : null;
            }
            if (e is SubqueryExpr)
            {
                var c = ((SubqueryExpr)e).Sub.Cores[0];
                return c.Items.Count == 1 ? TypeOf(c.Items[0].E, c.From) : null;
            }
            if (e is FuncExpr)
            {
                var f = (FuncExpr)e;
                switch (f.Name.ToUpperInvariant())
                {
                    case "COUNT": case "DATEDIFF": case "DATEPART": case "MONTH": case "DAY":
                    case "ROW_NUMBER": case "PWDCOMPARE": return "int";
                    case "GETDATE": case "DATEADD": return "datetime";
                    case "SCOPE_IDENTITY": return "decimal(38,0)";
                    case "SUM": case "MIN": case "MAX": case "ISNULL": case "FLOOR": case "ABS":
                        {
                            if (f.Args.Count == 0) return null;
                            string t = TypeOf(f.Args[0], from);
                            if (t != null && f.Name.Equals("SUM", StringComparison.OrdinalIgnoreCase) && Values.TypeOf(t).Type == SqlType.Decimal) return "decimal(38," + Values.TypeOf(t).Scale + ")";
                            if (t != null && (f.Name.Equals("SUM", StringComparison.OrdinalIgnoreCase)) && (Values.TypeOf(t).Type == SqlType.SmallInt || Values.TypeOf(t).Type == SqlType.TinyInt || Values.TypeOf(t).Type == SqlType.Bit)) return "int";
                            return t;
                        }
                    case "RIGHT": case "LTRIM": case "RTRIM":
                    case "STR": case "SERVERPROPERTY":
                        return "varchar(8000)";
                }
            }
            return null;
        }

        string ColumnType(ColExpr c, List<TableSource> from)
        {
            if (from == null) return null;
            string qual = c.Parts.Count > 1 ? c.Parts[c.Parts.Count - 2] : null;
            foreach (var s in from)
            {
                if (qual != null && !qual.Equals(s.Alias ?? s.TableName ?? "", StringComparison.OrdinalIgnoreCase)) continue;
                if (s.Sub != null)
                {
                    var core = s.Sub.Cores[0];
                    foreach (var it in core.Items)
                    {
                        string n = it.Alias ?? (it.E is ColExpr ? ((ColExpr)it.E).Name : null);
                        if (n != null && n.Equals(c.Name, StringComparison.OrdinalIgnoreCase)) return TypeOf(it.E, core.From);
                    }
                    continue;
                }
                if (s.Name == null || s.FuncArgs != null) continue;
                string t = session.ColumnTypeOf(s.TableName.StartsWith("@") ? frame.TableVar(s.TableName) : s.TableName, c.Name);
                if (t != null) return t;
            }
            return null;
        }
    }
}

// 代替 Microsoft SQL Server 的查询引擎：把 T-SQL 批解析成语句和表达式。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SqlServerStandIn
{
    class Parser
    {
        readonly List<Token> toks;
        readonly string src;
        int p;

        static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT", "FROM", "WHERE", "GROUP", "ORDER", "HAVING", "UNION", "EXCEPT", "INTERSECT", "INTO", "INSERT", "UPDATE",
            "DELETE", "IF", "ELSE", "BEGIN", "END", "WHILE", "DECLARE", "SET", "EXEC", "EXECUTE", "RETURN", "ON", "JOIN",
            "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER", "AND", "OR", "NOT", "AS", "CREATE", "ALTER", "DROP", "OPEN",
            "FETCH", "CLOSE", "DEALLOCATE", "PRINT", "BREAK", "CONTINUE", "COMMIT", "ROLLBACK", "TRUNCATE", "WITH", "VALUES",
            "CASE", "WHEN", "THEN", "IS", "IN", "LIKE", "BETWEEN", "EXISTS", "NULL", "BY", "DISTINCT", "TOP", "RAISERROR",
            "USE", "GO", "OPTION", "FOR", "DEFAULT", "COLLATE", "PRIMARY", "CONSTRAINT", "UNIQUE", "FOREIGN", "REFERENCES",
            "CHECK", "IDENTITY", "OUTPUT", "OUT", "SAVE", "GOTO", "WAITFOR", "TRAN", "TRANSACTION" };

        public Parser(string text) { src = text; toks = Lexer.Tokenize(text); }

        public static List<Stmt> ParseBatch(string text)
        {
            var ps = new Parser(text);
            var list = new List<Stmt>();
            while (true)
            {
                while (ps.IsOp(";")) ps.p++;
                if (ps.Cur.Kind == TokKind.End) return list;
                list.Add(ps.Statement());
            }
        }

        // ---- 读记号的辅助方法
        Token Cur { get { return toks[p]; } }
        Token Peek(int k = 1) { return toks[Math.Min(p + k, toks.Count - 1)]; }
        bool IsKw(string kw, int k = 0) { var t = Peek(k); return t.Kind == TokKind.Ident && string.Equals(t.Text, kw, StringComparison.OrdinalIgnoreCase); }
        bool IsOp(string op, int k = 0) { var t = Peek(k); return t.Kind == TokKind.Op && t.Text == op; }
        bool AcceptKw(string kw) { if (IsKw(kw)) { p++; return true; } return false; }
        bool AcceptOp(string op) { if (IsOp(op)) { p++; return true; } return false; }
        SqlErrorException Err() { return Err(Cur); }
        static SqlErrorException Err(Token t)
        {
            var e = new SqlErrorException(t.Kind == TokKind.End ? "Incorrect syntax near the end of the input." : "Incorrect syntax near '" + t.Text + "'.", 102);
            e.LineNumber = t.Line; return e;
        }
        void ExpectKw(string kw) { if (!AcceptKw(kw)) throw Err(); }
        void ExpectOp(string op) { if (!AcceptOp(op)) throw Err(); }
        bool IsName(int k = 0) { var t = Peek(k); return t.Kind == TokKind.QIdent || (t.Kind == TokKind.Ident && !Reserved.Contains(t.Text)); }
        string Name()
        {
            var t = Cur;
            if (t.Kind == TokKind.QIdent || t.Kind == TokKind.Ident) { p++; return t.Text; }
            throw Err();
        }
        List<string> QualifiedName()
        {
            var parts = new List<string> { Name() };
            while (IsOp(".")) { p++; if (IsOp(".")) { parts.Add("dbo"); continue; } parts.Add(Name()); }
            return parts;
        }
        List<string> TableName()
        {
            if (Cur.Kind == TokKind.Var) { p++; return new List<string> { Peek(-1).Text }; }
            return QualifiedName();
        }

        List<string> NameList()
        {
            ExpectOp("(");
            var l = new List<string>();
            do { l.Add(Name()); AcceptKw("ASC"); AcceptKw("DESC"); } while (AcceptOp(","));
            ExpectOp(")");
            return l;
        }

        // ---- 语句
        Stmt Statement()
        {
            var t = Cur; int line = t.Line;
            Stmt s = StatementCore();
            s.Line = line;
            return s;
        }

        Stmt StatementCore()
        {
            var t = Cur;
            if (t.Kind == TokKind.Op && t.Text == "(" ) return new SelectStmt { Q = QueryExpr() };
            if (t.Kind != TokKind.Ident) throw Err();
            switch (t.Upper)
            {
                case "SELECT": return new SelectStmt { Q = QueryExpr() };
                case "INSERT": return Insert();
                case "UPDATE": return Update();
                case "DELETE": return Delete();
                case "CREATE": case "ALTER": return CreateOrAlter();
                case "DROP": return Drop();
                case "DECLARE": return Declare();
                case "SET": return SetStmt();
                case "IF":
                    {
                        p++;
                        var s = new IfStmt { Cond = Expression() };
                        s.Then = Statement();
                        while (IsOp(";")) p++;
                        if (AcceptKw("ELSE")) s.Else = Statement();
                        return s;
                    }
                case "WHILE": { p++; var s = new WhileStmt { Cond = Expression() }; s.Body = Statement(); return s; }
                case "BEGIN":
                    // BEGIN TRY and BEGIN CATCH are syntax errors here. BEGIN TRAN or BEGIN
                    // TRANSACTION falls into the block branch below, where the word TRAN is then
                    // rejected. SQL Server accepts all of these.
                    if (IsKw("TRY", 1) || IsKw("CATCH", 1)) throw Err(Peek(1));
                    {
                        p++;
                        var b = new BlockStmt();
                        while (true)
                        {
                            while (IsOp(";")) p++;
                            if (AcceptKw("END")) break;
                            if (Cur.Kind == TokKind.End) throw Err();
                            b.Body.Add(Statement());
                        }
                        return b;
                    }
                case "RETURN":
                    {
                        p++;
                        var r = new ReturnStmt();
                        if (StartsExpression()) r.E = Expression();
                        return r;
                    }
                case "OPEN": case "CLOSE": case "DEALLOCATE":
                    p++; AcceptKw("GLOBAL"); return new CursorStmt { Op = t.Upper, Name = Name() };
                case "FETCH":
                    {
                        p++;
                        // Only NEXT, or no direction, is understood, so a word such as PRIOR is
                        // read as the cursor name. SQL Server also takes PRIOR, FIRST, LAST,
                        // ABSOLUTE and RELATIVE on scroll cursors.
                        AcceptKw("NEXT");
                        AcceptKw("FROM");
                        var c = new CursorStmt { Op = "FETCH", Name = Name(), Into = new List<string>() };
                        if (AcceptKw("INTO")) { do { c.Into.Add(Cur.Text); if (Cur.Kind != TokKind.Var) throw Err(); p++; } while (AcceptOp(",")); }
                        return c;
                    }
                case "EXEC": case "EXECUTE": return Exec();
            }
            // Any other leading word is a syntax error here, among them PRINT, RAISERROR, BREAK,
            // CONTINUE, COMMIT, ROLLBACK, TRUNCATE, GOTO, WAITFOR, USE and WITH for common table
            // expressions, all of which SQL Server accepts.
            throw Err();
        }

        bool StartsExpression()
        {
            var t = Cur;
            if (t.Kind == TokKind.End) return false;
            if (t.Kind == TokKind.Op) return t.Text == "(" || t.Text == "-" || t.Text == "+";
            if (t.Kind == TokKind.Ident) return !Reserved.Contains(t.Text) || t.Upper == "NULL" || t.Upper == "CASE" || t.Upper == "EXISTS" || t.Upper == "NOT";
            return true;
        }

        Stmt Insert()
        {
            p++; AcceptKw("INTO");
            var s = new InsertStmt { Table = TableName() };
            if (AcceptKw("WITH")) { ExpectOp("("); while (!AcceptOp(")")) p++; }
            if (IsOp("(") && !IsKw("SELECT", 1)) s.Cols = NameList();
            if (AcceptKw("VALUES"))
            {
                s.Values = new List<List<Expr>>();
                do
                {
                    ExpectOp("(");
                    var row = new List<Expr>();
                    do row.Add(Expression()); while (AcceptOp(","));
                    ExpectOp(")");
                    s.Values.Add(row);
                } while (AcceptOp(","));
            }
            else s.Q = QueryExpr();
            return s;
        }

        Stmt Update()
        {
            p++;
            var s = new UpdateStmt();
            s.Table = TableName();
            TableHints();
            ExpectKw("SET");
            do
            {
                Expr target;
                if (Cur.Kind == TokKind.Var) { target = new VarExpr { Name = Cur.Text }; p++; }
                else target = new ColExpr { Parts = QualifiedName() };
                ExpectOp("=");
                s.Sets.Add(new KeyValuePair<Expr, Expr>(target, Expression()));
            } while (AcceptOp(","));
            if (AcceptKw("FROM")) s.From = FromList();
            if (AcceptKw("WHERE")) s.Where = Expression();
            return s;
        }

        Stmt Delete()
        {
            p++;
            var s = new DeleteStmt();
            AcceptKw("FROM");
            s.Table = TableName();
            TableHints();
            if (AcceptKw("FROM")) s.From = FromList();
            if (AcceptKw("WHERE")) s.Where = Expression();
            return s;
        }

        void TableHints()
        {
            if (IsKw("WITH") && IsOp("(", 1)) { p += 2; while (!AcceptOp(")")) p++; }
            else if (IsOp("(") && IsKw("NOLOCK", 1)) { p += 3; }
        }

        Stmt CreateOrAlter()
        {
            bool alter = Cur.Upper == "ALTER"; p++;
            if (AcceptKw("TABLE"))
            {
                var name = QualifiedName();
                return alter ? AlterTable(name) : CreateTable(name);
            }
            if (IsKw("PROC") || IsKw("PROCEDURE") || IsKw("FUNCTION"))
            {
                string kind = Cur.Upper == "FUNCTION" ? "FUNCTION" : "PROCEDURE"; p++;
                var name = QualifiedName();
                // Nothing checks for statements before CREATE or ALTER PROCEDURE or FUNCTION in
                // the batch, whereas SQL Server requires such a statement to be the first one in
                // its batch.
                var s = new CreateRoutineStmt { Kind = kind, Alter = alter, Name = name, Text = src.Substring(Cur.Pos) };
                p = toks.Count - 1;    // 存储过程或函数占用批中余下的全部文本
                return s;
            }
            bool unique = AcceptKw("UNIQUE");
            AcceptKw("CLUSTERED"); AcceptKw("NONCLUSTERED");
            if (AcceptKw("INDEX"))
            {
                var s = new CreateIndexStmt { Unique = unique, Name = Name() };
                ExpectKw("ON");
                s.Table = QualifiedName();
                s.Cols = NameList();
                SkipTableOptions();
                return s;
            }
            // CREATE or ALTER of a view, a trigger or any other kind not handled above ends here
            // as a syntax error, though SQL Server accepts them.
            throw Err();
        }

        void SkipTableOptions()
        {
            while (true)
            {
                if (AcceptKw("ON") || AcceptKw("TEXTIMAGE_ON")) { Name(); continue; }
                if (IsKw("WITH") && IsOp("(", 1)) { p += 2; int d = 1; while (d > 0) { if (IsOp("(")) d++; if (IsOp(")")) d--; p++; } continue; }
                break;
            }
        }

        CreateTableStmt CreateTable(List<string> name)
        {
            var s = new CreateTableStmt { Table = name };
            ExpectOp("(");
            do
            {
                if (IsOp(")")) break;
                if (IsKw("CONSTRAINT") || IsKw("PRIMARY") || IsKw("UNIQUE") || IsKw("FOREIGN") || IsKw("CHECK")) s.Constraints.Add(TableConstraint());
                else s.Cols.Add(ColumnDefinition());
            } while (AcceptOp(","));
            ExpectOp(")");
            SkipTableOptions();
            return s;
        }

        ConstraintDef TableConstraint()
        {
            var c = new ConstraintDef();
            if (AcceptKw("CONSTRAINT")) c.Name = Name();
            if (AcceptKw("PRIMARY")) { ExpectKw("KEY"); c.Kind = "PK"; AcceptKw("CLUSTERED"); AcceptKw("NONCLUSTERED"); c.Cols = NameList(); }
            else if (AcceptKw("UNIQUE")) { c.Kind = "UQ"; AcceptKw("CLUSTERED"); AcceptKw("NONCLUSTERED"); c.Cols = NameList(); }
            else if (AcceptKw("DEFAULT")) { c.Kind = "D"; c.Default = Expression(); ExpectKw("FOR"); c.ForCol = Name(); }
            else if (AcceptKw("FOREIGN")) { ExpectKw("KEY"); c.Kind = "F"; c.Cols = NameList(); ExpectKw("REFERENCES"); QualifiedName(); if (IsOp("(")) NameList(); }
            else if (AcceptKw("CHECK")) { c.Kind = "C"; ExpectOp("("); Expression(); ExpectOp(")"); }
            else throw Err();
            if (IsKw("WITH") && IsOp("(", 1)) SkipTableOptions();
            if (IsKw("ON")) { p++; Name(); }
            return c;
        }

        public string TypeName()
        {
            string n = Name().ToLowerInvariant();
            if (n == "double" && IsKw("PRECISION")) p++;
            if (IsOp("(") )
            {
                p++;
                var a = new List<string>();
                do { var t = Cur; p++; a.Add(t.Text.ToLowerInvariant()); } while (AcceptOp(","));
                ExpectOp(")");
                n += "(" + string.Join(",", a) + ")";
            }
            return n;
        }

        // CAST 和 CONVERT 转成不带长度的字符类型时，长度为 30
        string CastType()
        {
            string t = TypeName();
            return !t.Contains("(") && (t.EndsWith("char") || t == "varbinary" || t == "binary") ? t + "(30)" : t;
        }

        ColumnDef ColumnDefinition()
        {
            var c = new ColumnDef { Name = Name() };
            // Computed columns are rejected as a syntax error, while SQL Server supports them.
            if (AcceptKw("AS")) throw Err();
            c.Type = TypeName();
            while (true)
            {
                // The collation name is read and discarded, so the column keeps no collation of
                // its own. SQL Server applies the named collation to the column.
                if (AcceptKw("COLLATE")) Name();
                else if (AcceptKw("IDENTITY"))
                {
                    c.Identity = true;
                    if (AcceptOp("(")) { c.Seed = SignedInt(); ExpectOp(","); c.Incr = SignedInt(); ExpectOp(")"); }
                }
                else if (IsKw("NOT") && IsKw("NULL", 1)) { p += 2; c.NotNull = true; }
                else if (AcceptKw("NULL")) c.Null = true;
                else if (AcceptKw("CONSTRAINT")) { string cn = Name(); if (IsKw("DEFAULT")) c.DefaultName = cn; else c.PkName = cn; }
                else if (AcceptKw("DEFAULT")) c.Default = Expression();
                else if (AcceptKw("PRIMARY")) { ExpectKw("KEY"); c.PrimaryKey = true; AcceptKw("CLUSTERED"); AcceptKw("NONCLUSTERED"); }
                else if (AcceptKw("UNIQUE")) { c.Unique = true; AcceptKw("CLUSTERED"); AcceptKw("NONCLUSTERED"); }
                else if (AcceptKw("ROWGUIDCOL")) { }
                else if (AcceptKw("REFERENCES")) { QualifiedName(); if (IsOp("(")) NameList(); }
                else break;
            }
            return c;
        }

        long SignedInt()
        {
            bool neg = AcceptOp("-");
            long v = long.Parse(Cur.Text, CultureInfo.InvariantCulture); p++;
            return neg ? -v : v;
        }

        Stmt AlterTable(List<string> name)
        {
            var s = new AlterTableStmt { Table = name };
            if (AcceptKw("ADD"))
            {
                if (IsKw("CONSTRAINT") || IsKw("PRIMARY") || IsKw("UNIQUE") || IsKw("FOREIGN") || IsKw("CHECK") || IsKw("DEFAULT"))
                { s.Action = "ADDCONSTRAINT"; s.Constraint = TableConstraint(); }
                else { s.Action = "ADD"; do s.Cols.Add(ColumnDefinition()); while (AcceptOp(",")); }
            }
            else if (AcceptKw("ALTER")) { ExpectKw("COLUMN"); s.Action = "ALTERCOLUMN"; s.Cols.Add(ColumnDefinition()); }
            else throw Err();
            return s;
        }

        Stmt Drop()
        {
            p++;
            var s = new DropStmt { Kind = Cur.Upper == "PROC" ? "PROCEDURE" : Cur.Upper };
            p++;
            do
            {
                s.Names.Add(QualifiedName());
            } while (AcceptOp(","));
            return s;
        }

        Stmt Declare()
        {
            p++;
            if (Cur.Kind == TokKind.Ident && (IsKw("CURSOR", 1) || IsKw("INSENSITIVE", 1) || IsKw("SCROLL", 1)))
            {
                var c = new DeclareCursorStmt { Name = Name() };
                while (!AcceptKw("FOR")) p++;
                c.Q = QueryExpr();
                if (AcceptKw("FOR")) { AcceptKw("READ"); AcceptKw("ONLY"); AcceptKw("UPDATE"); }
                return c;
            }
            var s = new DeclareStmt();
            do
            {
                if (Cur.Kind != TokKind.Var) throw Err();
                var v = new VarDecl { Name = Cur.Text }; p++;
                AcceptKw("AS");
                // Cursor variables are a syntax error here, while SQL Server lets a variable be
                // declared as CURSOR.
                if (IsKw("CURSOR")) throw Err();
                v.Type = TypeName();
                if (AcceptOp("=")) v.Init = Expression();
                s.Vars.Add(v);
            } while (AcceptOp(","));
            return s;
        }

        Stmt SetStmt()
        {
            p++;
            if (Cur.Kind == TokKind.Var)
            {
                var s = new SetVarStmt { Name = Cur.Text }; p++;
                ExpectOp("=");
                s.E = Expression();
                return s;
            }
            var o = new SetOptionStmt();
            if (AcceptKw("IDENTITY_INSERT"))
            {
                var tn = QualifiedName();
                o.Option = "IDENTITY_INSERT " + tn[tn.Count - 1];
                o.Value = Name().ToUpperInvariant();
                return o;
            }
            var names = new List<string>();
            do names.Add(Name().ToUpperInvariant()); while (AcceptOp(","));
            o.Option = string.Join(",", names);
            var v = Cur; p++;
            o.Value = v.Text.ToUpperInvariant();
            if (v.Text == "-") { o.Value += Cur.Text; p++; }
            return o;
        }

        Stmt Exec()
        {
            p++;
            var s = new ExecStmt();
            if (IsOp("("))
            {
                p++;
                s.Sql = Expression();
                ExpectOp(")");
                return s;
            }
            if (Cur.Kind == TokKind.Var && IsOp("=", 1)) { s.ReturnVar = Cur.Text; p += 2; }
            while (AcceptOp(".")) { }
            s.Proc = QualifiedName();
            if (!StartsArgument()) return s;
            do
            {
                var a = new ExecArg();
                if (Cur.Kind == TokKind.Var && IsOp("=", 1)) { a.Name = Cur.Text; p += 2; }
                if (AcceptKw("DEFAULT")) a.Default = true;
                else a.E = Expression();
                if (AcceptKw("OUTPUT") || AcceptKw("OUT")) a.Output = true;
                s.Args.Add(a);
            } while (AcceptOp(","));
            return s;
        }

        bool StartsArgument()
        {
            var t = Cur;
            if (t.Kind == TokKind.Var || t.Kind == TokKind.Str || t.Kind == TokKind.Num || t.Kind == TokKind.Hex) return true;
            if (t.Kind == TokKind.Op) return t.Text == "-" || t.Text == "+";
            // A bare unquoted word as the first argument makes this false, so the word is left to
            // be read as the next statement. SQL Server passes such a word as a character string.
            if (t.Kind == TokKind.Ident) return t.Upper == "NULL" || t.Upper == "DEFAULT";
            return false;
        }

        // ---- 查询
        public Query QueryExpr()
        {
            var q = new Query();
            q.Cores.Add(SelectCoreOrParen());
            while (IsKw("UNION") || IsKw("EXCEPT") || IsKw("INTERSECT"))
            {
                string op = Cur.Upper; p++;
                if (AcceptKw("ALL")) op += " ALL";
                q.UnionOps.Add(op);
                q.Cores.Add(SelectCoreOrParen());
            }
            if (IsKw("ORDER") && IsKw("BY", 1)) { p += 2; q.OrderBy = OrderList(); }
            if (IsKw("OPTION") && IsOp("(", 1)) { p += 2; while (!AcceptOp(")")) p++; }
            return q;
        }

        SelectCore SelectCoreOrParen()
        {
            if (IsOp("("))
            {
                p++;
                var inner = QueryExpr();
                ExpectOp(")");
                if (inner.Cores.Count == 1 && inner.OrderBy == null) return inner.Cores[0];
                // 带括号的复合查询：包成派生表
                var c = new SelectCore();
                c.Items.Add(new SelectItem { E = new StarExpr() });
                c.From.Add(new TableSource { Sub = inner, Alias = "__u" });
                return c;
            }
            ExpectKw("SELECT");
            var s = new SelectCore();
            if (AcceptKw("DISTINCT")) s.Distinct = true; else AcceptKw("ALL");
            if (AcceptKw("TOP"))
            {
                if (AcceptOp("(")) { s.Top = Expression(); ExpectOp(")"); }
                else { s.Top = Primary(); }
                if (AcceptKw("PERCENT")) s.TopPercent = true;
                // WITH TIES is skipped and no flag is kept, so rows tied with the last row are not
                // added. SQL Server adds them.
                if (IsKw("WITH") && IsKw("TIES", 1)) p += 2;
            }
            do s.Items.Add(SelectItemDef()); while (AcceptOp(","));
            if (AcceptKw("INTO")) s.Into = QualifiedName();
            if (AcceptKw("FROM")) s.From = FromList();
            if (AcceptKw("WHERE")) s.Where = Expression();
            if (IsKw("GROUP") && IsKw("BY", 1))
            {
                p += 2; s.GroupBy = new List<Expr>();
                do s.GroupBy.Add(Expression()); while (AcceptOp(","));
            }
            if (AcceptKw("HAVING")) s.Having = Expression();
            return s;
        }

        SelectItem SelectItemDef()
        {
            if (Cur.Kind == TokKind.Var && IsOp("=", 1))
            {
                string v = Cur.Text; p += 2;
                return new SelectItem { AssignVar = v, E = Expression() };
            }
            if ((Cur.Kind == TokKind.Ident || Cur.Kind == TokKind.QIdent || Cur.Kind == TokKind.Str) && IsOp("=", 1) && !Reserved.Contains(Cur.Text))
            {
                string a = Cur.Text; p += 2;
                return new SelectItem { Alias = a, E = Expression() };
            }
            var it = new SelectItem { E = Expression() };
            if (AcceptKw("AS")) { it.Alias = Cur.Text; p++; }
            else if (IsName() || Cur.Kind == TokKind.Str) { it.Alias = Cur.Text; p++; }
            return it;
        }

        List<OrderItem> OrderList()
        {
            var l = new List<OrderItem>();
            do
            {
                var o = new OrderItem { E = Expression() };
                if (AcceptKw("DESC")) o.Desc = true; else AcceptKw("ASC");
                l.Add(o);
            } while (AcceptOp(","));
            return l;
        }

        List<TableSource> FromList()
        {
            var l = new List<TableSource>();
            l.Add(Source());
            while (true)
            {
                string kind = null;
                if (AcceptOp(",")) kind = null;
                else if (AcceptKw("JOIN")) kind = "INNER";
                else if (AcceptKw("INNER")) { ExpectKw("JOIN"); kind = "INNER"; }
                else if (IsKw("LEFT") || IsKw("RIGHT") || IsKw("FULL"))
                {
                    kind = Cur.Upper; p++; AcceptKw("OUTER"); ExpectKw("JOIN");
                }
                else if (IsKw("CROSS") && IsKw("JOIN", 1)) { p += 2; kind = "CROSS"; }
                else break;
                var s = Source();
                s.JoinKind = kind ?? ",";
                if (kind != null && kind != "CROSS") { ExpectKw("ON"); s.On = Expression(); }
                l.Add(s);
            }
            return l;
        }

        TableSource Source()
        {
            var s = new TableSource();
            if (IsOp("("))
            {
                p++;
                if (IsKw("SELECT") || IsOp("(")) { s.Sub = QueryExpr(); ExpectOp(")"); }
                else { var inner = FromList(); ExpectOp(")"); if (inner.Count != 1) throw Err(); s = inner[0]; }
            }
            else if (Cur.Kind == TokKind.Var) { s.Name = new List<string> { Cur.Text }; p++; }
            else
            {
                s.Name = QualifiedName();
                if (IsOp("(") && !IsKw("NOLOCK", 1))
                {
                    p++;
                    s.FuncArgs = new List<Expr>();
                    if (!IsOp(")")) do s.FuncArgs.Add(Expression()); while (AcceptOp(","));
                    ExpectOp(")");
                }
            }
            if (AcceptKw("AS")) s.Alias = Name();
            else if (IsName() && !IsKw("NOLOCK")) s.Alias = Name();
            TableHints();
            return s;
        }

        // ---- 表达式
        public Expr Expression() { return OrExpr(); }

        Expr OrExpr()
        {
            var l = AndExpr();
            while (AcceptKw("OR")) l = new BinExpr { Op = "OR", L = l, R = AndExpr() };
            return l;
        }

        Expr AndExpr()
        {
            var l = NotExpr();
            while (AcceptKw("AND")) l = new BinExpr { Op = "AND", L = l, R = NotExpr() };
            return l;
        }

        Expr NotExpr()
        {
            if (AcceptKw("NOT")) return new UnExpr { Op = "NOT", E = NotExpr() };
            return Comparison();
        }

        Expr Comparison()
        {
            var l = Additive();
            while (true)
            {
                var t = Cur;
                if (t.Kind == TokKind.Op && (t.Text == "=" || t.Text == "<>" || t.Text == "!=" || t.Text == "<" || t.Text == ">" || t.Text == "<=" || t.Text == ">=" || t.Text == "!<" || t.Text == "!>"))
                {
                    p++;
                    string op = t.Text == "!=" ? "<>" : t.Text == "!<" ? ">=" : t.Text == "!>" ? "<=" : t.Text;
                    l = new BinExpr { Op = op, L = l, R = Additive() };
                    continue;
                }
                if (IsKw("IS")) { p++; bool not = AcceptKw("NOT"); ExpectKw("NULL"); l = new IsNullExpr { E = l, Not = not }; continue; }
                bool neg = false; int save = p;
                if (IsKw("NOT") && (IsKw("IN", 1) || IsKw("LIKE", 1) || IsKw("BETWEEN", 1))) { p++; neg = true; }
                if (AcceptKw("IN"))
                {
                    ExpectOp("(");
                    var e = new InExpr { E = l, Not = neg };
                    if (IsKw("SELECT")) e.Sub = QueryExpr();
                    else { e.List = new List<Expr>(); do e.List.Add(Expression()); while (AcceptOp(",")); }
                    ExpectOp(")");
                    l = e; continue;
                }
                if (AcceptKw("LIKE"))
                {
                    l = new LikeExpr { E = l, Pattern = Additive(), Not = neg };
                    // The ESCAPE expression is read and dropped, so the pattern is matched as if
                    // no escape character were given. SQL Server applies it.
                    if (AcceptKw("ESCAPE")) Additive();
                    continue;
                }
                if (AcceptKw("BETWEEN"))
                {
                    var lo = Additive(); ExpectKw("AND"); var hi = Additive();
                    l = new BetweenExpr { E = l, Lo = lo, Hi = hi, Not = neg }; continue;
                }
                p = save;
                return l;
            }
        }

        Expr Additive()
        {
            var l = Multiplicative();
            while (Cur.Kind == TokKind.Op && (Cur.Text == "+" || Cur.Text == "-" || Cur.Text == "&" || Cur.Text == "|" || Cur.Text == "^") && !IsOp("=", 1))
            {
                string op = Cur.Text; p++;
                l = new BinExpr { Op = op, L = l, R = Multiplicative() };
            }
            return l;
        }

        Expr Multiplicative()
        {
            var l = Unary();
            while (Cur.Kind == TokKind.Op && (Cur.Text == "*" || Cur.Text == "/" || Cur.Text == "%"))
            {
                string op = Cur.Text; p++;
                l = new BinExpr { Op = op, L = l, R = Unary() };
            }
            return l;
        }

        Expr Unary()
        {
            if (IsOp("-"))
            {
                p++;
                var e = Unary();
                var lit = e as LitExpr;
                if (lit != null && lit.Value is long) { lit.Value = -(long)lit.Value; return lit; }
                if (lit != null && lit.Value is double) { lit.Value = -(double)lit.Value; return lit; }
                return new UnExpr { Op = "-", E = e };
            }
            if (AcceptOp("+")) return Unary();
            if (AcceptOp("~")) return new UnExpr { Op = "~", E = Unary() };
            return Primary();
        }

        Expr Primary()
        {
            var t = Cur;
            switch (t.Kind)
            {
                case TokKind.Num:
                    p++;
                    if (t.Text.Contains("e") || t.Text.Contains("E")) return new LitExpr { Value = double.Parse(t.Text, CultureInfo.InvariantCulture) };
                    // A literal with a decimal point becomes a double flagged as decimal, so
                    // digits beyond double precision are lost. SQL Server keeps such a literal as
                    // an exact decimal.
                    if (t.Text.Contains(".")) return new LitExpr { Value = double.Parse(t.Text, CultureInfo.InvariantCulture), IsDecimal = true };
                    {
                        long v;
                        // Whole numbers stay integers up to the 64-bit range here, while SQL
                        // Server types a whole-number literal past the int range as decimal.
                        if (long.TryParse(t.Text, NumberStyles.None, CultureInfo.InvariantCulture, out v)) return new LitExpr { Value = v };
                        return new LitExpr { Value = double.Parse(t.Text, CultureInfo.InvariantCulture), IsDecimal = true };
                    }
                case TokKind.Str: p++; return new LitExpr { Value = t.Text };
                case TokKind.Hex:
                    {
                        p++;
                        string h = t.Text.Length % 2 == 1 ? "0" + t.Text : t.Text;
                        var b = new byte[h.Length / 2];
                        for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(h.Substring(i * 2, 2), 16);
                        return new LitExpr { Value = b };
                    }
                case TokKind.Var: p++; return new VarExpr { Name = t.Text };
                case TokKind.Op:
                    if (t.Text == "(")
                    {
                        p++;
                        if (IsKw("SELECT")) { var q = QueryExpr(); ExpectOp(")"); return new SubqueryExpr { Sub = q }; }
                        var e = Expression();
                        ExpectOp(")");
                        return e;
                    }
                    if (t.Text == "*") { p++; return new StarExpr(); }
                    throw Err();
            }
            if (t.Kind == TokKind.Ident)
            {
                switch (t.Upper)
                {
                    case "NULL": p++; return new LitExpr { Value = null };
                    case "CASE": return CaseExpression();
                    case "EXISTS":
                        {
                            p++; ExpectOp("(");
                            var q = QueryExpr(); ExpectOp(")");
                            return new ExistsExpr { Sub = q };
                        }
                    case "CAST":
                        if (IsOp("(", 1))
                        {
                            p += 2;
                            var e = Expression(); ExpectKw("AS");
                            var c = new CastExpr { E = e, Type = CastType() };
                            ExpectOp(")");
                            return c;
                        }
                        break;
                    case "CONVERT":
                        if (IsOp("(", 1))
                        {
                            p += 2;
                            var c = new CastExpr { Type = CastType() };
                            ExpectOp(","); c.E = Expression();
                            if (AcceptOp(",")) c.Style = Expression();
                            ExpectOp(")");
                            return c;
                        }
                        break;
                    case "IDENTITY":
                        if (IsOp("(", 1))
                        {
                            p += 2;
                            var c = new IdentityFnExpr { Type = TypeName() };
                            if (AcceptOp(",")) { c.Seed = SignedInt(); ExpectOp(","); c.Incr = SignedInt(); }
                            ExpectOp(")");
                            return c;
                        }
                        break;
                }
            }
            if (t.Kind != TokKind.Ident && t.Kind != TokKind.QIdent) throw Err();
            // LEFT is in the reserved list and only RIGHT is let through here, so LEFT(...) as a
            // function call is a syntax error, while SQL Server accepts it.
            if (t.Kind == TokKind.Ident && Reserved.Contains(t.Text) && !(IsOp("(", 1) && t.Upper == "RIGHT")) throw Err();
            var parts = new List<string> { t.Text }; p++;
            while (IsOp("."))
            {
                p++;
                if (IsOp(".")) { parts.Add("dbo"); continue; }
                if (IsOp("*")) { p++; return new StarExpr { Qualifier = parts[parts.Count - 1] }; }
                parts.Add(Name());
            }
            if (IsOp("("))
            {
                p++;
                var f = new FuncExpr { Name = parts[parts.Count - 1] };
                if (parts.Count > 1) f.Name = string.Join(".", parts);
                if (IsOp("*")) { p++; f.Star = true; }
                else if (!IsOp(")"))
                {
                    if (AcceptKw("DISTINCT")) f.Distinct = true;
                    do f.Args.Add(Expression()); while (AcceptOp(","));
                }
                ExpectOp(")");
                if (IsKw("OVER"))
                {
                    p++; ExpectOp("("); f.HasOver = true;
                    // Only an empty OVER () or OVER (ORDER BY ...) parses. PARTITION BY and window
                    // frame clauses give a syntax error, though SQL Server accepts them.
                    if (IsKw("ORDER")) { p += 2; f.Over = OrderList(); }
                    ExpectOp(")");
                }
                return f;
            }
            return new ColExpr { Parts = parts };
        }

        Expr CaseExpression()
        {
            p++;
            var c = new CaseExpr();
            if (!IsKw("WHEN")) c.Operand = Expression();
            while (AcceptKw("WHEN"))
            {
                var w = Expression(); ExpectKw("THEN");
                c.Whens.Add(new[] { w, Expression() });
            }
            if (AcceptKw("ELSE")) c.Else = Expression();
            ExpectKw("END");
            return c;
        }

        // ---- 存储过程和函数：名称已经读过，Text 从参数表开始
        public static Routine ParseRoutine(string kind, string name, string text)
        {
            var ps = new Parser(text);
            var r = new Routine { Kind = kind, Name = name };
            bool paren = ps.AcceptOp("(");
            while (ps.Cur.Kind == TokKind.Var)
            {
                var v = new VarDecl { Name = ps.Cur.Text }; ps.p++;
                ps.AcceptKw("AS");
                v.Type = ps.TypeName();
                if (ps.AcceptOp("=")) v.Init = ps.Expression();
                if (ps.AcceptKw("OUTPUT") || ps.AcceptKw("OUT")) r.Outputs.Add(v.Name);
                ps.AcceptKw("READONLY");
                r.Params.Add(v);
                if (!ps.AcceptOp(",")) break;
            }
            if (paren) ps.ExpectOp(")");
            if (kind == "FUNCTION")
            {
                ps.ExpectKw("RETURNS");
                // Only RETURNS @variable TABLE (...) is read. A scalar type or a plain TABLE after
                // RETURNS is left in place, and the AS check below then fails, while SQL Server
                // accepts scalar and inline table-valued functions.
                if (ps.Cur.Kind == TokKind.Var)
                {
                    r.ReturnTable = ps.Cur.Text; ps.p++;
                    ps.ExpectKw("TABLE");
                    r.ReturnCols = new List<ColumnDef>();
                    ps.ExpectOp("(");
                    do { if (ps.IsKw("PRIMARY") || ps.IsKw("UNIQUE")) ps.TableConstraint(); else r.ReturnCols.Add(ps.ColumnDefinition()); } while (ps.AcceptOp(","));
                    ps.ExpectOp(")");
                }
            }
            if (ps.AcceptKw("WITH")) { do ps.Name(); while (ps.AcceptOp(",")); }
            ps.ExpectKw("AS");
            r.Body = new List<Stmt>();
            while (true)
            {
                while (ps.IsOp(";")) ps.p++;
                if (ps.Cur.Kind == TokKind.End) break;
                r.Body.Add(ps.Statement());
            }
            return r;
        }
    }
}

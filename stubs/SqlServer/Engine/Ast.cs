// 代替 Microsoft SQL Server 的查询引擎：T-SQL 批解析成的语法树。
using System.Collections.Generic;

namespace SqlServerStandIn
{
    abstract class Expr { }
    class LitExpr : Expr { public object Value; public bool IsDecimal; }          // long、double、string、byte[]、null
    class VarExpr : Expr { public string Name; }                                 // @x 或 @@x
    class ColExpr : Expr { public List<string> Parts; public string Name { get { return Parts[Parts.Count - 1]; } } }
    class StarExpr : Expr { public string Qualifier; }
    class BinExpr : Expr { public string Op; public Expr L, R; }
    class UnExpr : Expr { public string Op; public Expr E; }
    class FuncExpr : Expr
    {
        public string Name; public List<Expr> Args = new List<Expr>(); public bool Distinct; public bool Star;
        public List<OrderItem> Over;             // OVER (...)
        public bool HasOver;
    }
    class CastExpr : Expr { public string Type; public Expr E; public Expr Style; }
    class CaseExpr : Expr { public Expr Operand; public List<Expr[]> Whens = new List<Expr[]>(); public Expr Else; }
    class IsNullExpr : Expr { public Expr E; public bool Not; }
    class InExpr : Expr { public Expr E; public List<Expr> List; public Query Sub; public bool Not; }
    class BetweenExpr : Expr { public Expr E, Lo, Hi; public bool Not; }
    class LikeExpr : Expr { public Expr E, Pattern; public bool Not; }
    class ExistsExpr : Expr { public Query Sub; }
    class SubqueryExpr : Expr { public Query Sub; }
    class IdentityFnExpr : Expr { public string Type; public long Seed = 1, Incr = 1; }

    class OrderItem { public Expr E; public bool Desc; }
    class SelectItem { public Expr E; public string Alias; public string AssignVar; }

    class TableSource
    {
        public List<string> Name;            // 表名的各部分
        public List<Expr> FuncArgs;          // 表值函数调用
        public Query Sub;                    // 派生表
        public string Alias;
        public string JoinKind;              // 第一个来源为 null，逗号后的来源为 ","，其余为 "INNER"、"LEFT"、"RIGHT"、"FULL"、"CROSS"
        public Expr On;
        public string TableName { get { return Name == null ? null : Name[Name.Count - 1]; } }
    }

    class SelectCore
    {
        public bool Distinct; public Expr Top; public bool TopPercent;
        public List<SelectItem> Items = new List<SelectItem>();
        public List<string> Into;
        public List<TableSource> From = new List<TableSource>();
        public Expr Where; public List<Expr> GroupBy; public Expr Having;
    }

    class Query
    {
        public List<SelectCore> Cores = new List<SelectCore>();
        public List<string> UnionOps = new List<string>();   // "UNION"、"UNION ALL"、"EXCEPT"、"INTERSECT"
        public List<OrderItem> OrderBy;
    }

    abstract class Stmt { public int Line; }
    class SelectStmt : Stmt { public Query Q; }
    class InsertStmt : Stmt
    {
        public List<string> Table; public List<string> Cols;
        public List<List<Expr>> Values; public Query Q;
    }
    class UpdateStmt : Stmt
    {
        public List<string> Table; public List<KeyValuePair<Expr, Expr>> Sets = new List<KeyValuePair<Expr, Expr>>();
        public List<TableSource> From; public Expr Where;
    }
    class DeleteStmt : Stmt { public List<string> Table; public List<TableSource> From; public Expr Where; }

    class ColumnDef
    {
        public string Name; public string Type; public bool NotNull; public bool Null; public Expr Default; public string DefaultName;
        public bool Identity; public long Seed = 1, Incr = 1; public bool PrimaryKey; public string PkName; public bool Unique;
    }
    class ConstraintDef { public string Name; public string Kind; public List<string> Cols; public Expr Default; public string ForCol; }
    class CreateTableStmt : Stmt { public List<string> Table; public List<ColumnDef> Cols = new List<ColumnDef>(); public List<ConstraintDef> Constraints = new List<ConstraintDef>(); }
    class AlterTableStmt : Stmt
    {
        public List<string> Table; public string Action;     // ADD、ADDCONSTRAINT、ALTERCOLUMN
        public List<ColumnDef> Cols = new List<ColumnDef>(); public ConstraintDef Constraint;
    }
    class DropStmt : Stmt { public string Kind; public List<List<string>> Names = new List<List<string>>(); }
    class CreateIndexStmt : Stmt { public string Name; public List<string> Table; public List<string> Cols; public bool Unique; }
    class CreateRoutineStmt : Stmt { public string Kind; public bool Alter; public List<string> Name; public string Text; }

    class DeclareStmt : Stmt { public List<VarDecl> Vars = new List<VarDecl>(); }
    class VarDecl { public string Name; public string Type; public Expr Init; }
    class DeclareCursorStmt : Stmt { public string Name; public Query Q; }
    class SetVarStmt : Stmt { public string Name; public Expr E; }
    class SetOptionStmt : Stmt { public string Option; public string Value; }
    class IfStmt : Stmt { public Expr Cond; public Stmt Then, Else; }
    class WhileStmt : Stmt { public Expr Cond; public Stmt Body; }
    class BlockStmt : Stmt { public List<Stmt> Body = new List<Stmt>(); }
    class ReturnStmt : Stmt { public Expr E; }
    class CursorStmt : Stmt { public string Op; public string Name; public List<string> Into; }
    class ExecStmt : Stmt
    {
        public List<string> Proc; public string ReturnVar; public Expr Sql;     // Sql 不为 null 时是 EXEC('...')
        public List<ExecArg> Args = new List<ExecArg>();
    }
    class ExecArg { public string Name; public Expr E; public bool Output; public bool Default; }

    // 按定义解析出的存储过程或函数。
    class Routine
    {
        public string Kind; public string Name;
        public List<VarDecl> Params = new List<VarDecl>(); public HashSet<string> Outputs = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        public List<Stmt> Body;
        public string ReturnTable; public List<ColumnDef> ReturnCols;  // 多语句表值函数
    }
}

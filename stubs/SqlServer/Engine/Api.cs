// 代替 Microsoft SQL Server 的查询引擎：SQLite 上的 T-SQL 引擎对外的接口，TDS 监听程序和总部代替程序调用它。
using System;
using System.Collections.Generic;

namespace SqlServerStandIn
{
    public enum SqlType { Int, BigInt, SmallInt, TinyInt, Bit, Decimal, Money, Float, Real, DateTime, SmallDateTime,
                          VarChar, NVarChar, Char, NChar, Text, NText, VarBinary, Image, UniqueIdentifier }

    // 结果集的一列。
    public class ColumnInfo
    {
        public string Name; public SqlType Type; public int Length;      // (n)(var)char/binary 的最大字节数或字符数，-1 为 max
        public byte Precision; public byte Scale; public bool Nullable = true; public bool Identity;
        public string BaseTable; public string BaseColumn; public bool IsKey;   // 直接取自表的列才填
    }

    public class ResultSet
    {
        public List<ColumnInfo> Columns = new List<ColumnInfo>();
        public List<object[]> Rows = new List<object[]>();
    }

    // 行与参数中的值：NULL 为 null，否则为 int、long、short、byte、bool、decimal、double、float、DateTime、
    // string、byte[]、Guid。
    public class StatementResult
    {
        public ResultSet Results;        // 语句不返回行时为 null
        public int RowCount = -1;        // 影响或返回的行数；不报行数时为 -1
    }

    public class SqlParam
    {
        public string Name;              // 带 '@'
        public SqlType Type; public object Value; public bool IsOutput;
        public int Length; public byte Precision; public byte Scale;
    }

    public class SqlErrorException : Exception
    {
        public int Number; public byte Class = 16; public int LineNumber = 1;
        public SqlErrorException(string message, int number = 50000) : base(message) { Number = number; }
    }

    public partial class Engine
    {
        public Engine(string dataDir) { DataDir = dataDir; }
        public string DataDir { get; private set; }

        // 每个客户端连接一个。
        public Session OpenSession(string database) { return new Session(this, database); }
    }

    public partial class Session : IDisposable
    {
        public string Database { get; private set; }
        public bool InTransaction { get { return TranCount > 0; } }
    }
}

// Stand-in for Microsoft SQL Server's query engine: the public face of the T-SQL engine (on SQLite) that the
// TDS listener and the head-office stand-in call.
using System;
using System.Collections.Generic;

namespace SqlServerStandIn
{
    public enum SqlType { Int, BigInt, SmallInt, TinyInt, Bit, Decimal, Money, Float, Real, DateTime, SmallDateTime,
                          VarChar, NVarChar, Char, NChar, Text, NText, VarBinary, Image, UniqueIdentifier }

    // One result column.
    public class ColumnInfo
    {
        public string Name; public SqlType Type; public int Length;      // max bytes/chars for (n)(var)char/binary, -1 = max
        public byte Precision; public byte Scale; public bool Nullable = true; public bool Identity;
        public string BaseTable; public string BaseColumn; public bool IsKey;   // filled for plain table columns
    }

    public class ResultSet
    {
        public List<ColumnInfo> Columns = new List<ColumnInfo>();
        public List<object[]> Rows = new List<object[]>();
    }

    // Values in rows and parameters: null for NULL, or int, long, short, byte, bool, decimal, double, float, DateTime,
    // string, byte[], Guid.
    public class StatementResult
    {
        public ResultSet Results;        // null when the statement returns no rows
        public int RowCount = -1;        // rows affected/returned; -1 when none is reported
    }

    public class SqlParam
    {
        public string Name;              // with '@'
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

        // One per client connection.
        public Session OpenSession(string database) { return new Session(this, database); }
    }

    public partial class Session : IDisposable
    {
        public string Database { get; private set; }
        public bool InTransaction { get { return TranCount > 0; } }
    }
}

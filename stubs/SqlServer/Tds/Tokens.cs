// 代替 Microsoft SQL Server 的网络层：应答中的记号（LOGINACK、ENVCHANGE、COLMETADATA、TABNAME、COLINFO、ROW、
// RETURNVALUE、RETURNSTATUS、ERROR、DONE），以及各种列类型在线路上的形式。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    // 一列或一个输出参数在线路上的形式。
    class WireType
    {
        public SqlType Type; public byte Tds; public int MaxLen; public byte Precision, Scale; public bool Plp;

        public bool IsLong { get { return Tds == 0x22 || Tds == 0x23 || Tds == 0x63; } }
        public bool IsUnicode { get { return Tds == 0xE7 || Tds == 0xEF || Tds == 0x63; } }
        public bool HasCollation { get { return Tds == 0xA7 || Tds == 0xAF || Tds == 0x23 || IsUnicode; } }

        // 列在线路上的类型，大小足以容纳该列的每个值。
        public static WireType For(ColumnInfo c, IEnumerable<object> values)
        {
            var w = new WireType { Type = c.Type, Precision = c.Precision, Scale = c.Scale };
            switch (c.Type)
            {
                case SqlType.Int: w.Tds = 0x26; w.MaxLen = 4; break;
                case SqlType.BigInt: w.Tds = 0x26; w.MaxLen = 8; break;
                case SqlType.SmallInt: w.Tds = 0x26; w.MaxLen = 2; break;
                case SqlType.TinyInt: w.Tds = 0x26; w.MaxLen = 1; break;
                case SqlType.Bit: w.Tds = 0x68; w.MaxLen = 1; break;
                case SqlType.Money: w.Tds = 0x6E; w.MaxLen = 8; break;
                case SqlType.Float: w.Tds = 0x6D; w.MaxLen = 8; break;
                case SqlType.Real: w.Tds = 0x6D; w.MaxLen = 4; break;
                case SqlType.DateTime: w.Tds = 0x6F; w.MaxLen = 8; break;
                case SqlType.SmallDateTime: w.Tds = 0x6F; w.MaxLen = 4; break;
                case SqlType.UniqueIdentifier: w.Tds = 0x24; w.MaxLen = 16; break;
                case SqlType.Text: w.Tds = 0x23; w.MaxLen = int.MaxValue; break;
                case SqlType.NText: w.Tds = 0x63; w.MaxLen = int.MaxValue - 1; break;
                case SqlType.Image: w.Tds = 0x22; w.MaxLen = int.MaxValue; break;
                case SqlType.Decimal:
                    w.Tds = 0x6A; w.MaxLen = 17;
                    if (w.Precision == 0)   // 没有声明精度的表达式：精度足以容纳它的各个值
                    {
                        // A decimal expression with no declared precision goes out as precision
                        // 38, with the largest scale among its values. SQL Server derives the
                        // precision and scale from the expression's operand types instead.
                        w.Precision = 38;
                        foreach (object v in values)
                            if (v != null) w.Scale = Math.Max(w.Scale, (byte)((decimal.GetBits(Convert.ToDecimal(v, CultureInfo.InvariantCulture))[3] >> 16) & 0xFF));
                    }
                    break;
                default:   // (n)(var)char、varbinary
                    w.Tds = c.Type == SqlType.VarChar ? (byte)0xA7 : c.Type == SqlType.Char ? (byte)0xAF
                          : c.Type == SqlType.NVarChar ? (byte)0xE7 : c.Type == SqlType.NChar ? (byte)0xEF : (byte)0xA5;
                    int unit = w.IsUnicode ? 2 : 1;
                    w.MaxLen = c.Length > 0 ? c.Length * unit : unit;
                    foreach (object v in values)
                        if (v != null) w.MaxLen = Math.Max(w.MaxLen, w.Bytes(v).Length);
                    if (c.Length < 0 || w.MaxLen > 8000)
                    {
                        w.Plp = true;
                        if (w.Tds == 0xAF) w.Tds = 0xA7;
                        if (w.Tds == 0xEF) w.Tds = 0xE7;
                    }
                    break;
            }
            // 定长类型的 NOT NULL 列按该定长类型（INT4、BIT、DATETIME ...）发送，同 SQL Server 一样
            int fixedType = Array.IndexOf(NullableTypes, w.Tds * 256 + w.MaxLen);
            if (!c.Nullable && fixedType >= 0 && values.All(v => v != null)) w.Tds = FixedTypes[fixedType];
            return w;
        }

        public static readonly int[] NullableTypes = { 0x2601, 0x2602, 0x2604, 0x2608, 0x6801, 0x6D04, 0x6D08, 0x6E08, 0x6F04, 0x6F08 };
        public static readonly byte[] FixedTypes = { 0x30, 0x34, 0x38, 0x7F, 0x32, 0x3B, 0x3E, 0x3C, 0x3A, 0x3D };
        public bool IsFixed { get { return Array.IndexOf(FixedTypes, Tds) >= 0; } }

        public byte[] Bytes(object v)
        {
            if (v is byte[]) return (byte[])v;
            string s = v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff") : Convert.ToString(v, CultureInfo.InvariantCulture);
            return IsUnicode ? Encoding.Unicode.GetBytes(s) : TdsWriter.Ansi.GetBytes(s);
        }
    }

    class TdsWriter
    {
        // Chinese_PRC_CI_AS：char/varchar/text 用代码页 936。
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        public static readonly Encoding Ansi;
        static readonly DateTime BaseDate = new DateTime(1900, 1, 1);

        static TdsWriter()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Ansi = Encoding.GetEncoding(936);
        }

        readonly MemoryStream ms = new MemoryStream();
        public byte[] ToArray() { return ms.ToArray(); }
        public long Length { get { return ms.Length; } }

        public void Byte(int b) { ms.WriteByte((byte)b); }
        public void UShort(int v) { Byte(v); Byte(v >> 8); }
        public void Int(int v) { UShort(v); UShort(v >> 16); }
        public void Long(long v) { Int((int)v); Int((int)(v >> 32)); }
        public void Bytes(byte[] b) { ms.Write(b, 0, b.Length); }
        public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        // 带 2 字节长度的记号：Begin 写出记号，End 补上长度。
        long Begin(int token) { Byte(token); UShort(0); return ms.Position; }
        void End(long start)
        {
            long end = ms.Position, length = end - start;
            ms.Position = start - 2;
            UShort((int)length);
            ms.Position = end;
        }

        public void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            long t = Begin(0xE3);
            Byte(type);
            Byte(newValue.Length); Bytes(newValue);
            Byte(oldValue.Length); Bytes(oldValue);
            End(t);
        }

        public void EnvChange(int type, string newValue, string oldValue)
        {
            long t = Begin(0xE3);
            Byte(type); BVarChar(newValue); BVarChar(oldValue);
            End(t);
        }

        /// <summary>
        /// LOGINACK always names TDS 7.4 and the same server version, whatever TDS version the
        /// client asked for in LOGIN7. SQL Server answers with the version it agreed on with the
        /// client.
        /// </summary>
        public void LoginAck()
        {
            long t = Begin(0xAD);
            Byte(1);                                   // SQL 接口
            Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            BVarChar("Microsoft SQL Server");
            Bytes(new byte[] { 15, 0, 0x07, 0xD0 });   // 15.0.2000
            End(t);
        }

        public void Error(int number, byte cls, string message, int line)
        {
            long t = Begin(0xAA);
            Int(number); Byte(1); Byte(cls);
            UsVarChar(message ?? "");
            // The server name is this machine's name, the state is always 1 and the procedure name
            // is always empty. SQL Server fills in the procedure name when the error is raised
            // inside one.
            BVarChar(Environment.MachineName); BVarChar(""); Int(line);
            End(t);
        }

        public const int DoneMore = 0x01, DoneError = 0x02, DoneInXact = 0x04, DoneCount = 0x10, DoneAttn = 0x20;
        public const int TokenDone = 0xFD, TokenDoneProc = 0xFE, TokenDoneInProc = 0xFF;
        public const int CmdSelect = 0xC1, CmdUpdate = 0xC5;

        public void Done(int token, int status, int curCmd, long count)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(count);
        }

        public void ReturnStatus(int value) { Byte(0x79); Int(value); }

        public void ReturnValue(int ordinal, string name, WireType w, object value)
        {
            Byte(0xAC);
            UShort(ordinal); BVarChar(name); Byte(1);
            Int(0); UShort(0x01);
            TypeInfo(w);
            Value(w, value);
        }

        public void ColMetadata(List<ColumnInfo> cols, WireType[] wire)
        {
            Byte(0x81); UShort(cols.Count);
            for (int i = 0; i < cols.Count; i++)
            {
                ColumnInfo c = cols[i];
                int flags = (c.Nullable ? 0x01 : 0) | (c.Identity ? 0x10 : c.BaseTable != null ? 0x08 : 0);
                Int(0); UShort(flags);
                TypeInfo(wire[i]);
                if (wire[i].IsLong) { Byte(1); UsVarChar(c.BaseTable ?? ""); }
                BVarChar(c.Name ?? "");
            }
        }

        // 浏览模式信息（SET NO_BROWSETABLE ON）：各基表，以及每列所属的表、是否主键和原列名。
        public void BrowseInfo(List<ColumnInfo> cols)
        {
            var tables = cols.Where(c => c.BaseTable != null).Select(c => c.BaseTable).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            long t = Begin(0xA4);
            foreach (string table in tables) { Byte(1); UsVarChar(table); }
            End(t);
            t = Begin(0xA5);
            for (int i = 0; i < cols.Count; i++)
            {
                ColumnInfo c = cols[i];
                int table = c.BaseTable == null ? 0 : tables.FindIndex(x => string.Equals(x, c.BaseTable, StringComparison.OrdinalIgnoreCase)) + 1;
                bool renamed = table != 0 && c.BaseColumn != null && c.BaseColumn != c.Name;
                Byte(i + 1); Byte(table);
                Byte((table == 0 ? 0x04 : 0) | (c.IsKey ? 0x08 : 0) | (renamed ? 0x20 : 0));
                if (renamed) BVarChar(c.BaseColumn);
            }
            End(t);
        }

        public void Row(WireType[] wire, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < wire.Length; i++) Value(wire[i], values[i]);
        }

        public void TypeInfo(WireType w)
        {
            Byte(w.Tds);
            if (w.IsFixed) { }
            else if (w.Tds == 0x6A) { Byte(17); Byte(w.Precision); Byte(w.Scale); }
            else if (w.IsLong) Int(w.MaxLen);
            else if (w.Tds >= 0xA0) UShort(w.Plp ? 0xFFFF : w.MaxLen);
            else Byte(w.MaxLen);
            if (w.HasCollation) Bytes(Collation);
        }

        public void Value(WireType w, object v)
        {
            if (v == null || v is DBNull)
            {
                if (w.Plp) Long(-1);
                else if (w.Tds >= 0xA0) UShort(0xFFFF);
                else Byte(0);   // 可为空的定长类型，以及 text/ntext/image（不带文本指针）
                return;
            }
            var inv = CultureInfo.InvariantCulture;
            int fixedType = Array.IndexOf(WireType.FixedTypes, w.Tds);
            if (fixedType < 0 && w.Tds < 0xA0 && !w.IsLong) Byte(w.Tds == 0x6A ? 17 : w.MaxLen);   // 可为空类型的长度
            switch (fixedType < 0 ? w.Tds : WireType.NullableTypes[fixedType] >> 8)
            {
                case 0x26:
                    long n = Convert.ToInt64(v is string ? decimal.Parse((string)v, inv) : v, inv);
                    for (int i = 0; i < w.MaxLen; i++) Byte((int)(n >> (8 * i)));
                    break;
                case 0x68: Byte(Convert.ToBoolean(v is string ? (object)((string)v != "0" && (string)v != "False") : v, inv) ? 1 : 0); break;
                case 0x6D:
                    double d = Convert.ToDouble(v, inv);
                    if (w.MaxLen == 8) Long(BitConverter.DoubleToInt64Bits(d));
                    else Int(BitConverter.SingleToInt32Bits((float)d));
                    break;
                case 0x6E:
                    long money = (long)Math.Round(Convert.ToDecimal(v, inv) * 10000m);
                    Int((int)(money >> 32)); Int((int)money);
                    break;
                case 0x6A:
                    decimal m = Math.Round(Convert.ToDecimal(v, inv), w.Scale, MidpointRounding.AwayFromZero);
                    int[] bits = decimal.GetBits(m);
                    var mag = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
                    mag *= BigInteger.Pow(10, w.Scale - ((bits[3] >> 16) & 0xFF));
                    var raw = new byte[16];
                    byte[] b = mag.ToByteArray();
                    Buffer.BlockCopy(b, 0, raw, 0, Math.Min(b.Length, 16));
                    Byte(m < 0 ? 0 : 1); Bytes(raw);
                    break;
                case 0x6F:
                    DateTime t = v is string ? DateTime.Parse((string)v, inv) : Convert.ToDateTime(v, inv);
                    int days = (t.Date - BaseDate).Days;
                    if (w.MaxLen == 4)
                    {
                        int minutes = (int)Math.Round(t.TimeOfDay.TotalMinutes);
                        if (minutes == 1440) { days++; minutes = 0; }
                        UShort(days); UShort(minutes);
                    }
                    else
                    {
                        int ticks = (int)Math.Round(t.TimeOfDay.Ticks * 300m / TimeSpan.TicksPerSecond);
                        if (ticks == 300 * 86400) { days++; ticks = 0; }
                        Int(days); Int(ticks);
                    }
                    break;
                case 0x24: Bytes((v is Guid ? (Guid)v : new Guid(v.ToString())).ToByteArray()); break;
                default:
                    byte[] data = w.Bytes(v);
                    // Text, ntext and image values carry a blank text pointer and timestamp. SQL
                    // Server sends a real pointer for each value, which a client can use for
                    // READTEXT or UPDATETEXT.
                    if (w.IsLong) { Byte(16); Bytes(new byte[16]); Bytes(new byte[8]); Int(data.Length); }
                    else if (w.Plp) { Long(data.Length); if (data.Length > 0) Int(data.Length); }
                    else UShort(data.Length);
                    Bytes(data);
                    if (w.Plp) Int(0);
                    break;
            }
        }
    }
}

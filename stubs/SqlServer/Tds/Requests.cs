// 代替 Microsoft SQL Server 的网络层：读取客户端发来的内容（LOGIN7、SQL 批、带类型参数的 RPC、事务管理请求）。
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    // RPC 请求中的一次存储过程调用。
    class RpcCall
    {
        public string Name; public int ProcId;
        public List<SqlParam> Params = new List<SqlParam>();
        public List<WireType> Types = new List<WireType>();
    }

    class TdsReader
    {
        static readonly DateTime BaseDate = new DateTime(1900, 1, 1);
        static readonly byte[] FixedTypes = { 0x30, 0x32, 0x34, 0x38, 0x7F, 0x3B, 0x3E, 0x3C, 0x7A, 0x3D, 0x3A };
        readonly byte[] b;
        public int Pos;

        public TdsReader(byte[] body) { b = body; }
        public bool AtEnd { get { return Pos >= b.Length; } }

        public byte Byte() { return b[Pos++]; }
        public int UShort() { Pos += 2; return b[Pos - 2] | b[Pos - 1] << 8; }
        public int Int() { Pos += 4; return BitConverter.ToInt32(b, Pos - 4); }
        public long Long() { Pos += 8; return BitConverter.ToInt64(b, Pos - 8); }
        public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(b, Pos, r, 0, n); Pos += n; return r; }
        public string Unicode(int chars) { Pos += chars * 2; return Encoding.Unicode.GetString(b, Pos - chars * 2, chars * 2); }
        public string BVarChar() { return Unicode(Byte()); }

        // LOGIN7：所请求的数据库、用户和密码（密码的每个字节先交换高低半字节，再与 0xA5 异或），以及包大小。
        public static string Login(byte[] body, out int packetSize, out string user, out string password)
        {
            packetSize = BitConverter.ToInt32(body, 8);
            byte[] pwd = new TdsReader(body) { Pos = BitConverter.ToUInt16(body, 44) }.Bytes(BitConverter.ToUInt16(body, 46) * 2);
            for (int i = 0; i < pwd.Length; i++) pwd[i] = (byte)((pwd[i] ^ 0xA5) << 4 | (pwd[i] ^ 0xA5) >> 4);
            password = Encoding.Unicode.GetString(pwd);
            user = new TdsReader(body) { Pos = BitConverter.ToUInt16(body, 40) }.Unicode(BitConverter.ToUInt16(body, 42));
            return new TdsReader(body) { Pos = BitConverter.ToUInt16(body, 68) }.Unicode(BitConverter.ToUInt16(body, 70));
        }

        /// <summary>
        /// The ALL_HEADERS block, including any transaction descriptor, is skipped unread, while
        /// SQL Server uses that descriptor to tie the request to the session's transaction.
        /// </summary>
        public void SkipAllHeaders() { Pos = BitConverter.ToInt32(b, 0); }

        public string BatchText() { SkipAllHeaders(); return Unicode((b.Length - Pos) / 2); }

        public List<RpcCall> RpcCalls()
        {
            SkipAllHeaders();
            var calls = new List<RpcCall>();
            while (!AtEnd)
            {
                var call = new RpcCall();
                int n = UShort();
                if (n == 0xFFFF) call.ProcId = UShort(); else call.Name = Unicode(n);
                // Option flags such as recompile or no-metadata are ignored here, whereas SQL
                // Server acts on them.
                UShort();   // 选项标志
                while (!AtEnd && b[Pos] != 0x80 && b[Pos] != 0xFF && b[Pos] != 0xFE)
                {
                    var p = new SqlParam { Name = BVarChar() };
                    p.IsOutput = (Byte() & 0x01) != 0;
                    WireType w = TypeInfo();
                    p.Type = w.Type; p.Precision = w.Precision; p.Scale = w.Scale;
                    p.Length = w.Plp ? -1 : w.IsUnicode ? w.MaxLen / 2 : w.MaxLen;
                    p.Value = Value(w);
                    call.Params.Add(p);
                    call.Types.Add(w);
                }
                if (!AtEnd) Pos++;   // 批分隔符
                calls.Add(call);
            }
            return calls;
        }

        public WireType TypeInfo()
        {
            var w = new WireType { Tds = Byte() };
            switch (w.Tds)
            {
                case 0x30: w.Type = SqlType.TinyInt; w.MaxLen = 1; break;
                case 0x32: w.Type = SqlType.Bit; w.MaxLen = 1; break;
                case 0x34: w.Type = SqlType.SmallInt; w.MaxLen = 2; break;
                case 0x38: w.Type = SqlType.Int; w.MaxLen = 4; break;
                case 0x7F: w.Type = SqlType.BigInt; w.MaxLen = 8; break;
                case 0x3B: w.Type = SqlType.Real; w.MaxLen = 4; break;
                case 0x3E: w.Type = SqlType.Float; w.MaxLen = 8; break;
                case 0x3C: w.Type = SqlType.Money; w.MaxLen = 8; break;
                case 0x7A: w.Type = SqlType.Money; w.MaxLen = 4; break;
                case 0x3D: w.Type = SqlType.DateTime; w.MaxLen = 8; break;
                case 0x3A: w.Type = SqlType.SmallDateTime; w.MaxLen = 4; break;
                case 0x26:
                    w.MaxLen = Byte();
                    w.Type = w.MaxLen == 1 ? SqlType.TinyInt : w.MaxLen == 2 ? SqlType.SmallInt : w.MaxLen == 4 ? SqlType.Int : SqlType.BigInt;
                    break;
                case 0x68: w.Type = SqlType.Bit; w.MaxLen = Byte(); break;
                case 0x6D: w.MaxLen = Byte(); w.Type = w.MaxLen == 4 ? SqlType.Real : SqlType.Float; break;
                case 0x6E: w.Type = SqlType.Money; w.MaxLen = Byte(); break;
                case 0x6F: w.MaxLen = Byte(); w.Type = w.MaxLen == 4 ? SqlType.SmallDateTime : SqlType.DateTime; break;
                case 0x24: w.Type = SqlType.UniqueIdentifier; w.MaxLen = Byte(); break;
                case 0x6A: case 0x6C:
                    w.Tds = 0x6A; w.Type = SqlType.Decimal; w.MaxLen = Byte(); w.Precision = Byte(); w.Scale = Byte();
                    break;
                case 0x22: case 0x23: case 0x63:
                    w.Type = w.Tds == 0x22 ? SqlType.Image : w.Tds == 0x23 ? SqlType.Text : SqlType.NText;
                    w.MaxLen = Int();
                    break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                    w.Type = w.Tds == 0xA7 ? SqlType.VarChar : w.Tds == 0xAF ? SqlType.Char : w.Tds == 0xE7 ? SqlType.NVarChar
                           : w.Tds == 0xEF ? SqlType.NChar : SqlType.VarBinary;
                    if (w.Tds == 0xAD) w.Tds = 0xA5;
                    w.MaxLen = UShort();
                    w.Plp = w.MaxLen == 0xFFFF;
                    break;
                // Types not listed, such as date, time, datetime2, datetimeoffset, xml or
                // table-valued parameters, are rejected here, though SQL Server accepts them.
                default:
                    throw new SqlErrorException("The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Type 0x" + w.Tds.ToString("X2") + " is not supported.", 8009);
            }
            // The five collation bytes are skipped, so non-Unicode text is later decoded with
            // TdsWriter.Ansi whatever the collation says, whereas SQL Server decodes by the
            // collation's code page.
            if (w.HasCollation) Pos += 5;
            return w;
        }

        public object Value(WireType w)
        {
            byte[] data;
            if (w.Plp)
            {
                if (Long() == -1) return null;
                var ms = new System.IO.MemoryStream();
                for (int n; (n = Int()) > 0; ) ms.Write(Bytes(n), 0, n);
                data = ms.ToArray();
            }
            else if (w.IsLong)
            {
                int n = Int();
                if (n == -1) return null;
                data = Bytes(n);
            }
            else if (w.Tds >= 0xA0)
            {
                int n = UShort();
                if (n == 0xFFFF) return null;
                data = Bytes(n);
            }
            else
            {
                int n = Array.IndexOf(FixedTypes, w.Tds) >= 0 ? w.MaxLen : Byte();   // 定长类型不带长度
                if (n == 0) return null;
                data = Bytes(n);
            }
            switch (w.Type)
            {
                case SqlType.TinyInt: return data[0];
                case SqlType.SmallInt: return BitConverter.ToInt16(data, 0);
                case SqlType.Int: return BitConverter.ToInt32(data, 0);
                case SqlType.BigInt: return BitConverter.ToInt64(data, 0);
                case SqlType.Bit: return data[0] != 0;
                case SqlType.Real: return BitConverter.ToSingle(data, 0);
                case SqlType.Float: return BitConverter.ToDouble(data, 0);
                case SqlType.UniqueIdentifier: return new Guid(data);
                case SqlType.Money:
                    long money = data.Length == 4 ? BitConverter.ToInt32(data, 0) : (long)BitConverter.ToInt32(data, 0) << 32 | BitConverter.ToUInt32(data, 4);
                    return money / 10000m;
                case SqlType.Decimal:
                    var mag = new BigInteger(data.AsSpan(1), isUnsigned: true);
                    decimal d = (decimal)mag / (decimal)BigInteger.Pow(10, w.Scale);
                    return data[0] == 0 ? -d : d;
                case SqlType.DateTime:
                case SqlType.SmallDateTime:
                    if (data.Length == 4)
                        return BaseDate.AddDays(BitConverter.ToUInt16(data, 0)).AddMinutes(BitConverter.ToUInt16(data, 2));
                    return BaseDate.AddDays(BitConverter.ToInt32(data, 0)).AddMilliseconds((double)Math.Round(BitConverter.ToUInt32(data, 4) * 10m / 3m));
                case SqlType.VarBinary:
                case SqlType.Image: return data;
                default: return w.IsUnicode ? Encoding.Unicode.GetString(data) : TdsWriter.Ansi.GetString(data);
            }
        }
    }
}

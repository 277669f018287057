// 代替 Microsoft SQL Server 的查询引擎：T-SQL 数据类型，以及它们与 SQLite 的值之间的转换
// （long、double、string、byte[] 或 null；datetime 存为文本 'yyyy-MM-dd HH:mm:ss.fff'）。
using System;
using System.Globalization;
using System.Text;

namespace SqlServerStandIn
{
    static class Values
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static ColumnInfo TypeOf(string typeName)
        {
            var c = new ColumnInfo();
            string t = (typeName ?? "").Trim().ToLowerInvariant();
            string args = null;
            int i = t.IndexOf('(');
            if (i >= 0) { args = t.Substring(i + 1).TrimEnd(')', ' '); t = t.Substring(0, i).Trim(); }
            if (t.EndsWith(" real")) t = t.Substring(0, t.Length - 5);
            int a0 = -2, a1 = -2;
            if (args != null)
            {
                var parts = args.Split(',');
                a0 = parts[0].Trim() == "max" ? -1 : int.Parse(parts[0].Trim(), Inv);
                if (parts.Length > 1) a1 = int.Parse(parts[1].Trim(), Inv);
            }
            switch (t)
            {
                case "int": case "integer": c.Type = SqlType.Int; break;
                case "bigint": c.Type = SqlType.BigInt; break;
                case "smallint": c.Type = SqlType.SmallInt; break;
                case "tinyint": c.Type = SqlType.TinyInt; break;
                case "bit": c.Type = SqlType.Bit; break;
                case "decimal": case "numeric":
                    c.Type = SqlType.Decimal; c.Precision = (byte)(a0 > 0 ? a0 : 18); c.Scale = (byte)(a1 >= 0 ? a1 : 0); break;
                case "money": c.Type = SqlType.Money; c.Precision = 19; c.Scale = 4; break;
                // smallmoney shares the Money type, so StorageLength gives 8 and TypeId gives 60
                // for it, whereas SQL Server stores smallmoney in 4 bytes under its own type id
                // 122.
                case "smallmoney": c.Type = SqlType.Money; c.Precision = 10; c.Scale = 4; break;
                case "float": c.Type = SqlType.Float; break;
                case "real": c.Type = SqlType.Real; break;
                // date, datetime2 and time all become the one DateTime type here, so a date keeps
                // a time of day and a time keeps a date, whereas SQL Server keeps them as separate
                // types.
                case "datetime": case "date": case "datetime2": case "time": c.Type = SqlType.DateTime; break;
                case "smalldatetime": c.Type = SqlType.SmallDateTime; break;
                case "varchar": c.Type = SqlType.VarChar; c.Length = a0 == -2 ? 1 : a0; break;
                case "nvarchar": c.Type = SqlType.NVarChar; c.Length = a0 == -2 ? 1 : a0; break;
                case "char": c.Type = SqlType.Char; c.Length = a0 == -2 ? 1 : a0; break;
                case "nchar": c.Type = SqlType.NChar; c.Length = a0 == -2 ? 1 : a0; break;
                case "text": c.Type = SqlType.Text; c.Length = -1; break;
                case "ntext": c.Type = SqlType.NText; c.Length = -1; break;
                // binary and timestamp are handled as plain varbinary here, with no padding to the
                // declared length and no automatic row version, unlike SQL Server.
                case "varbinary": case "binary": case "timestamp": c.Type = SqlType.VarBinary; c.Length = a0 == -2 ? 8 : a0; break;
                case "image": c.Type = SqlType.Image; c.Length = -1; break;
                case "uniqueidentifier": c.Type = SqlType.UniqueIdentifier; c.Length = 16; break;
                case "sysname": c.Type = SqlType.NVarChar; c.Length = 128; break;
                default: throw new SqlErrorException("Column, parameter, or variable : Cannot find data type " + typeName + ".", 2715);
            }
            return c;
        }

        // SQLite 表结构中声明的类型：decimal 和 money 列取 REAL 亲和性（"decimal real(18,4)"），
        // 这样 2.0 仍是 2.0，3.0 / 2 得 1.5，同 SQL Server 一样；声明的类型中仍看得出 T-SQL 类型名。
        public static string Physical(string typeName)
        {
            var c = TypeOf(typeName);
            if ((c.Type != SqlType.Decimal && c.Type != SqlType.Money) || typeName.ToLowerInvariant().Contains(" real")) return typeName;
            int i = typeName.IndexOf('(');
            return i < 0 ? typeName + " real" : typeName.Substring(0, i).TrimEnd() + " real" + typeName.Substring(i);
        }

        // 声明类型的 T-SQL 类型名。
        public static string Logical(string typeName)
        {
            return typeName.Replace(" real", "");
        }

        public static bool IsText(SqlType t)
        {
            return t == SqlType.VarChar || t == SqlType.NVarChar || t == SqlType.Char || t == SqlType.NChar || t == SqlType.Text || t == SqlType.NText;
        }

        // syscolumns.length
        public static int StorageLength(string typeName)
        {
            var c = TypeOf(typeName);
            switch (c.Type)
            {
                case SqlType.Int: case SqlType.Real: case SqlType.SmallDateTime: return 4;
                case SqlType.BigInt: case SqlType.Float: case SqlType.DateTime: case SqlType.Money: return 8;
                case SqlType.SmallInt: return 2;
                case SqlType.TinyInt: case SqlType.Bit: return 1;
                case SqlType.Decimal: return c.Precision <= 9 ? 5 : c.Precision <= 19 ? 9 : c.Precision <= 28 ? 13 : 17;
                case SqlType.NVarChar: case SqlType.NChar: return c.Length < 0 ? -1 : c.Length * 2;
                case SqlType.Text: case SqlType.NText: case SqlType.Image: return 16;
                case SqlType.UniqueIdentifier: return 16;
                default: return c.Length;
            }
        }

        // syscolumns.xtype / type
        public static int TypeId(string typeName)
        {
            switch (TypeOf(typeName).Type)
            {
                case SqlType.Int: return 56; case SqlType.BigInt: return 127; case SqlType.SmallInt: return 52; case SqlType.TinyInt: return 48;
                case SqlType.Bit: return 104; case SqlType.Decimal: return 106; case SqlType.Money: return 60; case SqlType.Float: return 62;
                case SqlType.Real: return 59; case SqlType.DateTime: return 61; case SqlType.SmallDateTime: return 58;
                case SqlType.VarChar: return 167; case SqlType.NVarChar: return 231; case SqlType.Char: return 175; case SqlType.NChar: return 239;
                case SqlType.Text: return 35; case SqlType.NText: return 99; case SqlType.VarBinary: return 165; case SqlType.Image: return 34;
                default: return 36;
            }
        }

        // 客户端传来的值，按 SQLite 存储的形式。
        public static object FromClient(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is string || v is long || v is double || v is byte[]) return v;
            if (v is int || v is short || v is byte || v is sbyte || v is ushort || v is uint) return Convert.ToInt64(v);
            if (v is bool) return (bool)v ? 1L : 0L;
            // Decimals are carried as double, so values with more than about 15 significant digits
            // lose precision, while SQL Server keeps decimal exact up to 38 digits.
            if (v is decimal) return (double)(decimal)v;
            if (v is float) return (double)(float)v;
            if (v is DateTime) return ((DateTime)v).ToString(DateFormat, Inv);
            if (v is Guid) return ((Guid)v).ToString().ToUpperInvariant();
            if (v is char) return v.ToString();
            return v.ToString();
        }

        // SQLite 的值，按客户端读取给定类型的列时的形式。
        public static object ToClient(object v, ColumnInfo c)
        {
            if (v == null || v is DBNull) return null;
            switch (c.Type)
            {
                case SqlType.Int: return (int)ToLong(v, "int");
                case SqlType.BigInt: return ToLong(v, "bigint");
                case SqlType.SmallInt: return (short)ToLong(v, "smallint");
                case SqlType.TinyInt: return (byte)ToLong(v, "tinyint");
                case SqlType.Bit: return ToLong(v, "bit") != 0;
                case SqlType.Decimal: case SqlType.Money: return Math.Round(ToDecimal(v), c.Scale) + new decimal(0, 0, 0, false, c.Scale);
                case SqlType.Float: return ToDouble(v, "float");
                case SqlType.Real: return (float)ToDouble(v, "real");
                case SqlType.DateTime: case SqlType.SmallDateTime: return ToDate(v);
                case SqlType.VarBinary: case SqlType.Image: return v as byte[] ?? Encoding.UTF8.GetBytes(ToStr(v));
                case SqlType.UniqueIdentifier: return Guid.Parse(ToStr(v));
                default: return ToStr(v);
            }
        }

        public static string ToStr(object v)
        {
            if (v == null) return null;
            if (v is string) return (string)v;
            if (v is double) { double d = (double)v; return d == Math.Floor(d) && Math.Abs(d) < 1e15 ? ((long)d).ToString(Inv) : ((decimal)d).ToString(Inv); }
            if (v is byte[]) return Encoding.UTF8.GetString((byte[])v);
            return Convert.ToString(v, Inv);
        }

        static SqlErrorException ConvErr(object v, string type)
        {
            return new SqlErrorException("Conversion failed when converting the varchar value '" + ToStr(v) + "' to data type " + type + ".", 245);
        }

        public static long ToLong(object v, string type = "int")
        {
            if (v is long) return (long)v;
            if (v is double) return (long)Math.Truncate((double)v);
            string s = ToStr(v).Trim();
            if (s == "") return 0;
            long l; double d;
            if (long.TryParse(s, NumberStyles.Integer, Inv, out l)) return l;
            if (type == "bit" && (s.Equals("true", StringComparison.OrdinalIgnoreCase))) return 1;
            if (type == "bit" && (s.Equals("false", StringComparison.OrdinalIgnoreCase))) return 0;
            if (type != "int" && double.TryParse(s, NumberStyles.Float, Inv, out d)) return (long)Math.Truncate(d);
            throw ConvErr(v, type);
        }

        public static double ToDouble(object v, string type = "numeric")
        {
            if (v is double) return (double)v;
            if (v is long) return (long)v;
            string s = ToStr(v).Trim();
            if (s == "") { if (type == "float" || type == "real") return 0; throw new SqlErrorException("Error converting data type varchar to numeric.", 8114); }
            double d;
            if (double.TryParse(s, NumberStyles.Float, Inv, out d)) return d;
            throw new SqlErrorException("Error converting data type varchar to " + type + ".", 8114);
        }

        public static decimal ToDecimal(object v)
        {
            if (v is long) return (long)v;
            if (v is double) return (decimal)(double)v;
            decimal m;
            if (decimal.TryParse(ToStr(v).Trim(), NumberStyles.Float, Inv, out m)) return m;
            return (decimal)ToDouble(v);
        }

        static readonly string[] DateFormats = { DateFormat, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-dd HH:mm:ss.ff",
            "yyyy-MM-dd HH:mm:ss.f", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss", "yyyy.MM.dd", "yyyyMMdd HH:mm:ss",
            "HH:mm:ss", "HH:mm" };

        public static DateTime ToDate(object v)
        {
            if (v is long) return new DateTime(1900, 1, 1).AddDays((long)v);
            if (v is double) return new DateTime(1900, 1, 1).AddDays((double)v);
            string s = ToStr(v).Trim();
            DateTime d;
            if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out d))
            {
                if (d.Date == DateTime.Today && s.Length <= 8 && s.Contains(":")) d = new DateTime(1900, 1, 1) + d.TimeOfDay;
                return d;
            }
            if (DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            if (DateTime.TryParse(s, CultureInfo.GetCultureInfo("zh-CN"), DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            throw new SqlErrorException("Conversion failed when converting date and/or time from character string.", 241);
        }

        public static string DateText(DateTime d) { return d.ToString(DateFormat, Inv); }

        // 把 SQLite 的值转成 T-SQL 类型（CONVERT/CAST、给列或变量赋值），返回的仍是 SQLite 的值。
        public static object Coerce(object v, string typeName, object style = null)
        {
            if (v == null) return null;
            var c = TypeOf(typeName);
            switch (c.Type)
            {
                case SqlType.Int: case SqlType.BigInt: case SqlType.SmallInt: case SqlType.TinyInt:
                    if (v is string && ((string)v).Contains(".") && !(v as string).Trim().Contains(" "))
                    {
                        double d; if (double.TryParse((string)v, NumberStyles.Float, Inv, out d)) throw ConvErr(v, "int");
                    }
                    // The target type's range is not checked: CAST(300 AS tinyint) gives 300 here,
                    // where SQL Server raises an arithmetic overflow error.
                    return ToLong(v, c.Type == SqlType.Int ? "int" : "bigint");
                case SqlType.Bit: return ToLong(v, "bit") != 0 ? 1L : 0L;
                // Only the scale is applied, so a value beyond the declared precision is kept here
                // instead of failing with an arithmetic overflow as in SQL Server.
                case SqlType.Decimal: case SqlType.Money: return Math.Round(ToDouble(v), c.Scale, MidpointRounding.AwayFromZero);
                case SqlType.Float: case SqlType.Real: return ToDouble(v, "float");
                // Milliseconds are kept as given, while SQL Server rounds datetime to steps of
                // 1/300 second and smalldatetime to the minute.
                case SqlType.DateTime: case SqlType.SmallDateTime: return DateText(ToDate(v));
                case SqlType.VarBinary: case SqlType.Image: return v is byte[] ? v : Encoding.UTF8.GetBytes(ToStr(v));
                case SqlType.UniqueIdentifier: return ToStr(v);
            }
            // 字符类型
            string s;
            if (v is string && style != null && IsDateText((string)v)) s = FormatDate(ToDate(v), Convert.ToInt32(style));
            else if (v is string && style == null && IsDateText((string)v) && typeName.Contains("(")) s = (string)v;
            else s = ToStr(v);
            // Over-long text is cut silently even when it is assigned to a column, where SQL
            // Server with ANSI_WARNINGS on raises a truncation error instead.
            if (c.Length > 0 && s.Length > c.Length) s = s.Substring(0, c.Length);
            if ((c.Type == SqlType.Char || c.Type == SqlType.NChar) && c.Length > 0 && s.Length < c.Length) s = s.PadRight(c.Length);
            return s;
        }

        public static bool IsDateText(string s)
        {
            return s.Length == 23 && s[4] == '-' && s[7] == '-' && s[10] == ' ' && s[13] == ':' && s[19] == '.' && char.IsDigit(s[0]);
        }

        public static string FormatDate(DateTime d, int style)
        {
            switch (style)
            {
                case 112: return d.ToString("yyyyMMdd", Inv);
                case 108: return d.ToString("HH:mm:ss", Inv);
                case 120: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                // Any other style, such as 101, falls back to the stored text form, whereas SQL
                // Server gives each style its own layout.
                default: return d.ToString(DateFormat, Inv);
            }
        }

        // 查询没有给出声明类型时，按值确定结果列的类型。
        public static string TypeNameOfValue(object v)
        {
            if (v is long) return (long)v > int.MaxValue || (long)v < int.MinValue ? "bigint" : "int";
            if (v is double) return "decimal(38,4)";
            if (v is byte[]) return "varbinary(max)";
            if (v is string && IsDateText((string)v)) return "datetime";
            return "varchar(8000)";
        }
    }
}

// Stand-in for Microsoft SQL Server's query engine: T-SQL's built-in functions, operators and collation as SQLite
// user functions on each connection.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    static class Functions
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static object N(object v) { return v is DBNull ? null : v; }

        // SQLite passes on only the message of an error raised in a function: the error itself is kept here.
        [ThreadStatic] public static SqlErrorException LastError;

        static void F(SqliteConnection c, string name, Func<object[], object> f)
        {
            c.CreateFunction<object>(name, args =>
            {
                var a = args.Select(N).ToArray();
                try { return f(a) ?? DBNull.Value; }
                catch (SqlErrorException e) { LastError = e; throw; }
            }, false);
        }

        public static int CompareText(string x, string y)
        {
            return string.Compare(x.TrimEnd(' '), y.TrimEnd(' '), StringComparison.OrdinalIgnoreCase);
        }

        public static void Register(SqliteConnection c, Session s)
        {
            c.CreateCollation("TSQL", (x, y) => CompareText(x, y));
            F(c, "tsql_add", a => Add(a[0], a[1]));
            F(c, "tsql_sub", a => Sub(a[0], a[1]));
            F(c, "tsql_div", a => Div(a[0], a[1]));
            F(c, "tsql_xor", a => a[0] == null || a[1] == null ? null : (object)(Values.ToLong(a[0]) ^ Values.ToLong(a[1])));
            F(c, "tsql_convert", a =>
            {
                if (a.Length > 3 && (a[1] is double || a[1] is long))
                {
                    var from = Values.TypeOf((string)a[3]);
                    int scale = from.Type == SqlType.Money ? 2 : from.Scale;
                    return Values.Coerce(Values.ToDouble(a[1]).ToString("F" + scale, Inv), (string)a[0]);
                }
                return Values.Coerce(a[1], (string)a[0], a.Length > 2 ? a[2] : null);
            });
            F(c, "tsql_getdate", a => Values.DateText(DateTime.Now));
            F(c, "tsql_len", a => a[0] == null ? null : (object)(long)Values.ToStr(a[0]).TrimEnd(' ').Length);
            // The byte count uses the process's default encoding for any string, whereas SQL
            // Server counts stored bytes, which are two per character for nvarchar values.
            F(c, "tsql_datalength", a => a[0] == null ? null : (object)(long)(a[0] is byte[] ? ((byte[])a[0]).Length : Encoding.GetEncoding(0).GetByteCount(Values.ToStr(a[0]))));
            F(c, "tsql_left", a => a[0] == null || a[1] == null ? null : Left(Values.ToStr(a[0]), (int)Values.ToLong(a[1])));
            F(c, "tsql_right", a =>
            {
                if (a[0] == null || a[1] == null) return null;
                string str = Values.ToStr(a[0]); int n = (int)Values.ToLong(a[1]);
                if (n < 0) throw new SqlErrorException("Invalid length parameter passed to the right function.", 536);
                return n >= str.Length ? str : str.Substring(str.Length - n);
            });
            F(c, "tsql_replace", a => a[0] == null || a[1] == null || a[2] == null ? null : Replace(Values.ToStr(a[0]), Values.ToStr(a[1]), Values.ToStr(a[2])));
            F(c, "tsql_charindex", a =>
            {
                if (a[0] == null || a[1] == null) return null;
                string find = Values.ToStr(a[0]), str = Values.ToStr(a[1]);
                int start = a.Length > 2 && a[2] != null ? Math.Max(1, (int)Values.ToLong(a[2])) : 1;
                if (start > str.Length || find.Length == 0) return 0L;
                return (long)(str.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
            });
            F(c, "tsql_patindex", a =>
            {
                if (a[0] == null || a[1] == null) return null;
                // Only the outer % signs are removed and the rest is searched as plain text, so _
                // and [...] are not wildcards here; in SQL Server they are, and a pattern without
                // a leading % matches only at position 1.
                string pat = Values.ToStr(a[0]).Trim('%');
                return (long)(Values.ToStr(a[1]).IndexOf(pat, StringComparison.OrdinalIgnoreCase) + 1);
            });
            F(c, "tsql_round", a =>
            {
                if (a[0] == null || a[1] == null) return null;
                int d = (int)Values.ToLong(a[1]);
                bool trunc = a.Length > 2 && a[2] != null && Values.ToLong(a[2]) != 0;
                if (a[0] is long && d >= 0) return a[0];
                double x = Values.ToDouble(a[0]), f = Math.Pow(10, d);
                double r = trunc ? Math.Truncate(x * f) / f : (d >= 0 ? Math.Round(x, Math.Min(d, 15), MidpointRounding.AwayFromZero) : Math.Round(x * f, MidpointRounding.AwayFromZero) / f);
                return a[0] is long ? (object)(long)r : r;
            });
            F(c, "tsql_floor", a => a[0] == null ? null : a[0] is long ? a[0] : Math.Floor(Values.ToDouble(a[0])));
            F(c, "tsql_ceiling", a => a[0] == null ? null : a[0] is long ? a[0] : Math.Ceiling(Values.ToDouble(a[0])));
            F(c, "tsql_power", a => a[0] == null || a[1] == null ? null : (object)Math.Pow(Values.ToDouble(a[0]), Values.ToDouble(a[1])));
            F(c, "tsql_sqrt", a => a[0] == null ? null : (object)Math.Sqrt(Values.ToDouble(a[0])));
            F(c, "tsql_str", a =>
            {
                if (a[0] == null) return null;
                int len = a.Length > 1 ? (int)Values.ToLong(a[1]) : 10, dec = a.Length > 2 ? (int)Values.ToLong(a[2]) : 0;
                string r = Math.Round(Values.ToDouble(a[0]), dec, MidpointRounding.AwayFromZero).ToString("F" + dec, Inv);
                return r.Length > len ? new string('*', len) : r.PadLeft(len);
            });
            // A negative count gives an empty string here and in REPLICATE below, where SQL Server
            // returns NULL for both.
            F(c, "tsql_space", a => a[0] == null ? null : new string(' ', (int)Math.Max(0, Values.ToLong(a[0]))));
            F(c, "tsql_replicate", a => a[0] == null || a[1] == null ? null : string.Concat(Enumerable.Repeat(Values.ToStr(a[0]), (int)Math.Max(0, Values.ToLong(a[1])))));
            F(c, "tsql_reverse", a => a[0] == null ? null : new string(Values.ToStr(a[0]).Reverse().ToArray()));
            F(c, "tsql_stuff", a =>
            {
                if (a[0] == null) return null;
                string str = Values.ToStr(a[0]); int st = (int)Values.ToLong(a[1]) - 1, ln = (int)Values.ToLong(a[2]);
                // A start one past the last character appends the new text here, where SQL Server
                // returns NULL once start exceeds the string's length.
                if (st < 0 || st > str.Length) return null;
                return str.Substring(0, st) + Values.ToStr(a[3]) + str.Substring(Math.Min(str.Length, st + ln));
            });
            F(c, "tsql_ascii", a => a[0] == null || Values.ToStr(a[0]).Length == 0 ? null : (object)(long)Values.ToStr(a[0])[0]);
            F(c, "tsql_unicode", a => a[0] == null || Values.ToStr(a[0]).Length == 0 ? null : (object)(long)Values.ToStr(a[0])[0]);
            // Codes above 255 still yield a character here, while SQL Server's CHAR returns NULL
            // outside 0 to 255.
            F(c, "tsql_char", a => a[0] == null ? null : ((char)Values.ToLong(a[0])).ToString());
            F(c, "tsql_nchar", a => a[0] == null ? null : ((char)Values.ToLong(a[0])).ToString());
            F(c, "tsql_isnumeric", a =>
            {
                double d;
                return a[0] != null && (a[0] is long || a[0] is double || double.TryParse(Values.ToStr(a[0]).Trim(), NumberStyles.Float | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol, Inv, out d)) ? 1L : 0L;
            });
            F(c, "tsql_newid", a => Guid.NewGuid().ToString().ToUpperInvariant());
            F(c, "tsql_pwdencrypt", a => a[0] == null ? null : PwdEncrypt(Values.ToStr(a[0]), RandomNumberGenerator.GetBytes(4)));
            F(c, "tsql_pwdcompare", a =>
            {
                if (a[1] == null) return null;
                var h = a[1] as byte[];
                if (a[0] == null || h == null || h.Length != 70 || h[0] != 2 || h[1] != 0) return 0L;
                return PwdEncrypt(Values.ToStr(a[0]), h.Skip(2).Take(4).ToArray()).SequenceEqual(h) ? 1L : 0L;
            });
            F(c, "tsql_dateadd", a =>
            {
                if (a[1] == null || a[2] == null) return null;
                var d = Values.ToDate(a[2]);
                double n = Values.ToDouble(a[1]);
                int i = (int)Math.Truncate(n);
                switch ((string)a[0])
                {
                    case "year": d = d.AddYears(i); break;
                    case "quarter": d = d.AddMonths(3 * i); break;
                    case "month": d = d.AddMonths(i); break;
                    case "week": d = d.AddDays(7 * i); break;
                    case "hour": d = d.AddHours(i); break;
                    case "minute": d = d.AddMinutes(i); break;
                    case "second": d = d.AddSeconds(i); break;
                    case "millisecond": d = d.AddMilliseconds(i); break;
                    default: d = d.AddDays(i); break;
                }
                return Values.DateText(d);
            });
            F(c, "tsql_datediff", a =>
            {
                if (a[1] == null || a[2] == null) return null;
                DateTime x = Values.ToDate(a[1]), y = Values.ToDate(a[2]);
                switch ((string)a[0])
                {
                    case "year": return (long)(y.Year - x.Year);
                    case "quarter": return (long)((y.Year - x.Year) * 4 + (y.Month - 1) / 3 - (x.Month - 1) / 3);
                    case "month": return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
                    case "week": return (long)Math.Floor(((y.Date - x.Date).Days + (int)x.DayOfWeek) / 7.0);
                    case "hour": return (long)Math.Floor((Trunc(y, TimeSpan.TicksPerHour) - Trunc(x, TimeSpan.TicksPerHour)).TotalHours);
                    case "minute": return (long)Math.Floor((Trunc(y, TimeSpan.TicksPerMinute) - Trunc(x, TimeSpan.TicksPerMinute)).TotalMinutes);
                    case "second": return (long)Math.Floor((Trunc(y, TimeSpan.TicksPerSecond) - Trunc(x, TimeSpan.TicksPerSecond)).TotalSeconds);
                    case "millisecond": return (long)(y - x).TotalMilliseconds;
                    default: return (long)(y.Date - x.Date).Days;
                }
            });
            F(c, "tsql_datepart", a =>
            {
                if (a[1] == null) return null;
                var d = Values.ToDate(a[1]);
                switch ((string)a[0])
                {
                    case "year": return (long)d.Year;
                    case "quarter": return (long)((d.Month - 1) / 3 + 1);
                    case "month": return (long)d.Month;
                    case "dayofyear": return (long)d.DayOfYear;
                    case "week": return (long)((d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1);
                    // Sunday is always day 1 here, whereas SQL Server numbers weekdays according
                    // to SET DATEFIRST.
                    case "weekday": return (long)d.DayOfWeek + 1;
                    case "hour": return (long)d.Hour;
                    case "minute": return (long)d.Minute;
                    case "second": return (long)d.Second;
                    case "millisecond": return (long)d.Millisecond;
                    default: return (long)d.Day;
                }
            });
            F(c, "tsql_datename", a =>
            {
                if (a[1] == null) return null;
                var d = Values.ToDate(a[1]);
                if ((string)a[0] == "month") return d.ToString("MMMM", Inv);
                if ((string)a[0] == "weekday") return d.DayOfWeek.ToString();
                // Any part other than month, weekday, year or hour falls back to the day of the
                // month here, while SQL Server's DATENAME returns the requested part, such as the
                // minute or the quarter.
                return Values.ToStr((long)((string)a[0] == "year" ? d.Year : (string)a[0] == "hour" ? d.Hour : d.Day));
            });
            F(c, "tsql_objname", a => a[0] == null ? null : ObjectName(Values.ToStr(a[0])));
            F(c, "tsql_objectproperty", a =>
            {
                if (a[0] == null) return null;
                string t = ((string)a[0]).Trim();
                switch (Values.ToStr(a[1]).ToLowerInvariant())
                {
                    case "isusertable": case "istable": return t == "U" ? 1L : 0L;
                    case "isprocedure": return t == "P" ? 1L : 0L;
                    case "isview": return t == "V" ? 1L : 0L;
                    case "istablefunction": return t == "TF" || t == "IF" ? 1L : 0L;
                    case "isscalarfunction": return t == "FN" ? 1L : 0L;
                    case "isprimarykey": return t == "PK" ? 1L : 0L;
                    case "isdefaultcnst": return t == "D" ? 1L : 0L;
                    default: return null;
                }
            });
            F(c, "tsql_collen", a => a[0] == null || (string)a[0] == "" ? null : (object)(long)Values.StorageLength((string)a[0]));
            F(c, "tsql_typeid", a => a[0] == null || (string)a[0] == "" ? null : (object)(long)Values.TypeId((string)a[0]));
            F(c, "tsql_nextid", a => s.NextIdentity((string)a[0]));
            F(c, "tsql_identity_last", a => s.LastIdentity);
            F(c, "tsql_ident_current", a => s.IdentCurrent(ObjectName(Values.ToStr(a[0]))));
        }

        static DateTime Trunc(DateTime d, long ticks) { return new DateTime(d.Ticks - d.Ticks % ticks); }

        static string Left(string s, int n)
        {
            if (n < 0) throw new SqlErrorException("Invalid length parameter passed to the left function.", 536);
            return n >= s.Length ? s : s.Substring(0, n);
        }

        // 'dbo.[X]', '[dbo].[X]', 'X' -> X
        public static string ObjectName(string s)
        {
            string last = s.Split('.').Last().Trim();
            if (last.StartsWith("[") && last.EndsWith("]")) last = last.Substring(1, last.Length - 2);
            return last;
        }

        static byte[] PwdEncrypt(string text, byte[] salt)
        {
            var data = Encoding.Unicode.GetBytes(text).Concat(salt).ToArray();
            return new byte[] { 2, 0 }.Concat(salt).Concat(SHA512.HashData(data)).ToArray();
        }

        static string Replace(string s, string a, string b)
        {
            if (a.Length == 0) return s;
            var sb = new StringBuilder();
            int i = 0;
            while (true)
            {
                int j = s.IndexOf(a, i, StringComparison.OrdinalIgnoreCase);
                if (j < 0) { sb.Append(s, i, s.Length - i); break; }
                sb.Append(s, i, j - i).Append(b);
                i = j + a.Length;
            }
            return sb.ToString();
        }

        static bool IsNum(object v) { return v is long || v is double; }

        public static object Add(object a, object b)
        {
            if (a == null || b == null) return null;
            if (a is byte[] && b is byte[]) return ((byte[])a).Concat((byte[])b).ToArray();
            if (a is string && b is string) return (string)a + (string)b;
            if (a is string && Values.IsDateText((string)a)) return Values.DateText(Values.ToDate(a).AddDays(Values.ToDouble(b)));
            if (b is string && Values.IsDateText((string)b)) return Values.DateText(Values.ToDate(b).AddDays(Values.ToDouble(a)));
            if (a is string) a = ToNumber((string)a, b);
            if (b is string) b = ToNumber((string)b, a);
            if (a is long && b is long)
            {
                long x = (long)a, y = (long)b, r = x + y;
                // This only catches results outside the 64-bit range, while SQL Server raises 8115
                // as soon as an int sum leaves the 32-bit range, as with 2147483647 + 1.
                if (((x ^ r) & (y ^ r)) < 0) throw new SqlErrorException("Arithmetic overflow error converting expression to data type int.", 8115);
                return r;
            }
            return Values.ToDouble(a) + Values.ToDouble(b);
        }

        static object ToNumber(string s, object other)
        {
            if (other is long) return Values.ToLong(s, "int");
            return Values.ToDouble(s, "numeric");
        }

        public static object Sub(object a, object b)
        {
            if (a == null || b == null) return null;
            if (a is string && Values.IsDateText((string)a))
            {
                if (b is string && Values.IsDateText((string)b)) return Values.DateText(new DateTime(1900, 1, 1) + (Values.ToDate(a) - Values.ToDate(b)));
                return Values.DateText(Values.ToDate(a).AddDays(-Values.ToDouble(b)));
            }
            if (a is string) a = ToNumber((string)a, b);
            if (b is string) b = ToNumber((string)b, a);
            if (a is long && b is long) return (long)a - (long)b;
            return Values.ToDouble(a) - Values.ToDouble(b);
        }

        public static object Div(object a, object b)
        {
            if (a == null || b == null) return null;
            if (a is string) a = ToNumber((string)a, b);
            if (b is string) b = ToNumber((string)b, a);
            if (Values.ToDouble(b) == 0) throw new SqlErrorException("Divide by zero error encountered.", 8134);
            if (a is long && b is long) return (long)a / (long)b;
            return Values.ToDouble(a) / Values.ToDouble(b);
        }
    }
}

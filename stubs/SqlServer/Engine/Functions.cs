// 代替 Microsoft SQL Server 的查询引擎：T-SQL 的内置函数、运算符和排序规则，作为每个连接上的 SQLite 自定义函数。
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

        // SQLite 只传回函数中所抛错误的消息：错误本身留在这里。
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
            F(c, "tsql_right", a =>
            {
                if (a[0] == null || a[1] == null) return null;
                string str = Values.ToStr(a[0]); int n = (int)Values.ToLong(a[1]);
                if (n < 0) throw new SqlErrorException("Invalid length parameter passed to the right function.", 536);
                return n >= str.Length ? str : str.Substring(str.Length - n);
            });
            F(c, "tsql_floor", a => a[0] == null ? null : a[0] is long ? a[0] : Math.Floor(Values.ToDouble(a[0])));
            F(c, "tsql_ceiling", a => a[0] == null ? null : a[0] is long ? a[0] : Math.Ceiling(Values.ToDouble(a[0])));
            F(c, "tsql_str", a =>
            {
                if (a[0] == null) return null;
                int len = a.Length > 1 ? (int)Values.ToLong(a[1]) : 10, dec = a.Length > 2 ? (int)Values.ToLong(a[2]) : 0;
                string r = Math.Round(Values.ToDouble(a[0]), dec, MidpointRounding.AwayFromZero).ToString("F" + dec, Inv);
                return r.Length > len ? new string('*', len) : r.PadLeft(len);
            });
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
                // Only hour, minute and second are told apart. Every other datepart, month and
                // year among them, adds whole days, unlike SQL Server.
                switch ((string)a[0])
                {
                    case "hour": d = d.AddHours(i); break;
                    case "minute": d = d.AddMinutes(i); break;
                    case "second": d = d.AddSeconds(i); break;
                    default: d = d.AddDays(i); break;
                }
                return Values.DateText(d);
            });
            F(c, "tsql_datediff", a =>
            {
                if (a[1] == null || a[2] == null) return null;
                DateTime x = Values.ToDate(a[1]), y = Values.ToDate(a[2]);
                // Other dateparts count day boundaries, where SQL Server counts month, year and
                // other boundaries for them.
                switch ((string)a[0])
                {
                    case "hour": return (long)Math.Floor((Trunc(y, TimeSpan.TicksPerHour) - Trunc(x, TimeSpan.TicksPerHour)).TotalHours);
                    case "minute": return (long)Math.Floor((Trunc(y, TimeSpan.TicksPerMinute) - Trunc(x, TimeSpan.TicksPerMinute)).TotalMinutes);
                    case "second": return (long)Math.Floor((Trunc(y, TimeSpan.TicksPerSecond) - Trunc(x, TimeSpan.TicksPerSecond)).TotalSeconds);
                    default: return (long)(y.Date - x.Date).Days;
                }
            });
            F(c, "tsql_datepart", a =>
            {
                if (a[1] == null) return null;
                var d = Values.ToDate(a[1]);
                // Parts other than month, weekday, hour, minute and second give the day of the
                // month, and weekday always counts Sunday as 1. SQL Server answers each part and
                // numbers weekdays by SET DATEFIRST.
                switch ((string)a[0])
                {
                    case "month": return (long)d.Month;
                    case "weekday": return (long)d.DayOfWeek + 1;
                    case "hour": return (long)d.Hour;
                    case "minute": return (long)d.Minute;
                    case "second": return (long)d.Second;
                    default: return (long)d.Day;
                }
            });
            F(c, "tsql_objname", a => a[0] == null ? null : ObjectName(Values.ToStr(a[0])));
            F(c, "tsql_objectproperty", a =>
            {
                if (a[0] == null) return null;
                string t = ((string)a[0]).Trim();
                // Only IsUserTable is answered and every other property gives null, where SQL
                // Server answers many more.
                switch (Values.ToStr(a[1]).ToLowerInvariant())
                {
                    case "isusertable": return t == "U" ? 1L : 0L;
                    default: return null;
                }
            });
            F(c, "tsql_collen", a => a[0] == null || (string)a[0] == "" ? null : (object)(long)Values.StorageLength((string)a[0]));
            F(c, "tsql_typeid", a => a[0] == null || (string)a[0] == "" ? null : (object)(long)Values.TypeId((string)a[0]));
            F(c, "tsql_nextid", a => s.NextIdentity((string)a[0]));
            F(c, "tsql_identity_last", a => s.LastIdentity);
        }

        static DateTime Trunc(DateTime d, long ticks) { return new DateTime(d.Ticks - d.Ticks % ticks); }

        // 'dbo.[X]'、'[dbo].[X]'、'X' -> X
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
                // Only a wrapped 64-bit sum is caught, though the message names int; SQL Server
                // raises 8115 once an int sum leaves the 32-bit range.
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
            // This 64-bit difference has no overflow check; SQL Server raises an overflow error
            // for int results out of range.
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

// Stand-in for Microsoft SQL Server: T-SQL built-in functions registered in SQLite (datetime as
// text 'yyyy-MM-dd HH:mm:ss.fff', CAST to DECIMAL of a datetime = days since 1900-01-01, CHARINDEX,
// CEILING, OBJECT_ID, OBJECTPROPERTY, TYPE_NAME ...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    static class SqlFunctions
    {
        static readonly CultureInfo CI = CultureInfo.InvariantCulture;
        static readonly DateTime Base = new DateTime(1900, 1, 1);
        const string Canonical = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly string[] Formats = { Canonical, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss",
                                             "yyyy-MM-dd HH:mm:ss.fffffff", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.ff", "yyyy-MM-dd HH:mm:ss.f" };

        static readonly Dictionary<string, int> TypeIds = new Dictionary<string, int>
        {
            { "int", 56 }, { "integer", 56 }, { "bigint", 127 }, { "smallint", 52 }, { "tinyint", 48 }, { "bit", 104 }, { "float", 62 }, { "real", 59 },
            { "datetime", 61 }, { "smalldatetime", 58 }, { "date", 40 }, { "ntext", 99 }, { "text", 35 }, { "nvarchar", 231 }, { "varchar", 167 },
            { "nchar", 239 }, { "char", 175 }, { "uniqueidentifier", 36 }, { "decimal", 106 }, { "numeric", 108 }, { "money", 60 }, { "image", 34 },
            { "varbinary", 165 }, { "binary", 173 },
        };

        public static void Register()
        {
            foreach (Type t in typeof(SqlFunctions).Assembly.GetTypes())
                if (t.IsSubclassOf(typeof(SqliteFunction))) SqliteFunction.RegisterFunction(t);
        }

        public static string FormatDate(DateTime d) { return d.ToString(Canonical, CI); }
        public static bool IsCanonicalDate(string s) { DateTime d; return s.Length == 23 && DateTime.TryParseExact(s, Canonical, CI, DateTimeStyles.None, out d); }

        public static object ParseDate(string s)
        {
            DateTime d;
            s = s.Trim();
            if (DateTime.TryParseExact(s, Formats, CI, DateTimeStyles.None, out d) || DateTime.TryParse(s, CI, DateTimeStyles.None, out d)) return d;
            return null;
        }

        static bool Null(object o) { return o == null || o is DBNull; }

        /// <summary>Any value as a datetime text (numbers count days from 1900-01-01).</summary>
        public static object Dt(object v)
        {
            if (Null(v)) return DBNull.Value;
            if (v is DateTime) return FormatDate((DateTime)v);
            // Times are kept to the whole millisecond here, while SQL Server's datetime rounds to
            // .000, .003 or .007 seconds.
            if (v is long || v is double || v is int) return FormatDate(Base.AddMilliseconds(Math.Round(Convert.ToDouble(v) * 86400000.0)));
            object d = ParseDate(Convert.ToString(v, CI));
            if (d == null) throw new FormatException("Conversion failed when converting date and/or time from character string.");
            return FormatDate((DateTime)d);
        }

        public static object Num(object v)
        {
            if (Null(v)) return DBNull.Value;
            if (v is long || v is double || v is int) return Convert.ToDouble(v);
            if (v is DateTime) return ((DateTime)v - Base).TotalDays;
            string s = Convert.ToString(v, CI).Trim();
            double x;
            if (double.TryParse(s, NumberStyles.Float, CI, out x)) return x;
            object d = ParseDate(s);
            if (d != null) return ((DateTime)d - Base).TotalDays;
            throw new FormatException("Error converting data type varchar to numeric.");
        }

        public static DateTime AsDate(object v) { return DateTime.ParseExact((string)Dt(v), Canonical, CI); }

        public static int TypeId(string decl)
        {
            decl = (decl ?? "").ToLowerInvariant();
            int p = decl.IndexOf('(');
            if (p >= 0) decl = decl.Substring(0, p);
            int id;
            // An unknown type gives nvarchar's id here, unlike SQL Server's TYPE_ID, which gives
            // NULL.
            return TypeIds.TryGetValue(decl.Trim(), out id) ? id : 231;
        }

        public static string TypeName(int id) { return TypeIds.Where(k => k.Value == id && k.Key != "integer").Select(k => k.Key).FirstOrDefault(); }

        static string Name(string s)
        {
            string n = s.Substring(s.LastIndexOf('.') + 1).Trim();
            return n.Trim('[', ']', '"');
        }

        [SqliteFunction(Name = "tsql_hash", Arguments = 1, FuncType = FunctionType.Scalar)]
        class FHash : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                uint h = 2166136261;
                foreach (char c in Convert.ToString(a[0], CI).ToLowerInvariant()) { h ^= c; h *= 16777619; }
                return (long)(h & 0x7FFFFFFF) | 1;
            }
        }

        [SqliteFunction(Name = "tsql_num", Arguments = 1, FuncType = FunctionType.Scalar)]
        class FNum : SqliteFunction { public override object Invoke(object[] a) { return Num(a[0]); } }

        [SqliteFunction(Name = "tsql_int", Arguments = 1, FuncType = FunctionType.Scalar)]
        class FInt : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[0])) return DBNull.Value;
                if (a[0] is long) return a[0];
                if (a[0] is double) return (long)Math.Truncate((double)a[0]);
                long l;
                string s = Convert.ToString(a[0], CI).Trim();
                if (long.TryParse(s, NumberStyles.Integer, CI, out l)) return l;
                return (long)Math.Round((double)Num(s));
            }
        }

        [SqliteFunction(Name = "tsql_dt", Arguments = 1, FuncType = FunctionType.Scalar)]
        class FDt : SqliteFunction { public override object Invoke(object[] a) { return Dt(a[0]); } }

        [SqliteFunction(Name = "tsql_str", Arguments = 1, FuncType = FunctionType.Scalar)]
        class FStr : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[0])) return DBNull.Value;
                if (a[0] is double) return ((double)a[0]).ToString("0.##############", CI);
                return Convert.ToString(a[0], CI);
            }
        }

        [SqliteFunction(Name = "tsql_now", Arguments = 0, FuncType = FunctionType.Scalar)]
        class FNow : SqliteFunction { public override object Invoke(object[] a) { return FormatDate(DateTime.Now); } }

        /// <summary>A datetime operand's value as an offset from 1900-01-01 ('12:00:00' is 12 hours).</summary>
        static TimeSpan Offset(object v)
        {
            TimeSpan ts;
            string s = Convert.ToString(v, CI).Trim();
            if (v is string && s.Contains(":") && !s.Contains("-") && !s.Contains("/") && TimeSpan.TryParse(s, CI, out ts)) return ts;
            return AsDate(v) - Base;
        }

        static bool IsDate(object v) { return v is DateTime || (v is string && IsCanonicalDate((string)v)); }

        [SqliteFunction(Name = "tsql_plus", Arguments = 2, FuncType = FunctionType.Scalar)]
        class FPlus : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[0]) || Null(a[1])) return DBNull.Value;
                if (IsDate(a[0])) return FormatDate(AsDate(a[0]) + Offset(a[1]));
                return Convert.ToString(a[0], CI) + Convert.ToString(a[1], CI);
            }
        }

        [SqliteFunction(Name = "tsql_minus", Arguments = 2, FuncType = FunctionType.Scalar)]
        class FMinus : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[0]) || Null(a[1])) return DBNull.Value;
                if (IsDate(a[0])) return FormatDate(AsDate(a[0]) - Offset(a[1]));
                return (double)Num(a[0]) - (double)Num(a[1]);
            }
        }

        [SqliteFunction(Name = "tsql_newid", Arguments = 0, FuncType = FunctionType.Scalar)]
        class FNewId : SqliteFunction { public override object Invoke(object[] a) { return Guid.NewGuid().ToString().ToUpperInvariant(); } }

        [SqliteFunction(Name = "tsql_len", Arguments = 1, FuncType = FunctionType.Scalar)]
        class FLen : SqliteFunction { public override object Invoke(object[] a) { return Null(a[0]) ? (object)DBNull.Value : (long)Convert.ToString(a[0], CI).TrimEnd(' ').Length; } }

        [SqliteFunction(Name = "tsql_left", Arguments = 2, FuncType = FunctionType.Scalar)]
        class FLeft : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[0])) return DBNull.Value;
                string s = Convert.ToString(a[0], CI); int n = Convert.ToInt32(a[1]);
                // A negative length gives an empty string here; SQL Server raises an invalid
                // length error.
                return s.Substring(0, Math.Max(0, Math.Min(n, s.Length)));
            }
        }

        [SqliteFunction(Name = "tsql_right", Arguments = 2, FuncType = FunctionType.Scalar)]
        class FRight : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[0])) return DBNull.Value;
                string s = Convert.ToString(a[0], CI); int n = Math.Max(0, Math.Min(Convert.ToInt32(a[1]), s.Length));
                return s.Substring(s.Length - n);
            }
        }

        [SqliteFunction(Name = "tsql_charindex", Arguments = -1, FuncType = FunctionType.Scalar)]
        class FCharIndex : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[0]) || Null(a[1])) return DBNull.Value;
                string find = Convert.ToString(a[0], CI), s = Convert.ToString(a[1], CI);
                int start = a.Length > 2 && !Null(a[2]) ? Math.Max(1, Convert.ToInt32(a[2])) : 1;
                if (start > s.Length) return 0L;
                return (long)(s.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
            }
        }

        [SqliteFunction(Name = "CEILING", Arguments = 1, FuncType = FunctionType.Scalar)]
        class FCeiling : SqliteFunction { public override object Invoke(object[] a) { return Null(a[0]) ? DBNull.Value : a[0] is long ? a[0] : Math.Ceiling(Convert.ToDouble(Num(a[0]))); } }

        [SqliteFunction(Name = "FLOOR", Arguments = 1, FuncType = FunctionType.Scalar)]
        class FFloor : SqliteFunction { public override object Invoke(object[] a) { return Null(a[0]) ? DBNull.Value : a[0] is long ? a[0] : Math.Floor(Convert.ToDouble(Num(a[0]))); } }

        [SqliteFunction(Name = "tsql_typeid", Arguments = 1, FuncType = FunctionType.Scalar)]
        class FTypeId : SqliteFunction { public override object Invoke(object[] a) { return (long)TypeId(Convert.ToString(a[0], CI)); } }

        [SqliteFunction(Name = "tsql_type_name", Arguments = 1, FuncType = FunctionType.Scalar)]
        class FTypeName : SqliteFunction { public override object Invoke(object[] a) { return Null(a[0]) ? null : TypeName(Convert.ToInt32(a[0])); } }

        [SqliteFunction(Name = "tsql_object_id", Arguments = -1, FuncType = FunctionType.Scalar)]
        class FObjectId : SqliteFunction
        {
            public override object Invoke(object[] a) { return Null(a[0]) ? DBNull.Value : Engine.Current.ObjectInfo(Name(Convert.ToString(a[0], CI)), false, null) ?? DBNull.Value; }
        }

        [SqliteFunction(Name = "tsql_objectproperty", Arguments = 2, FuncType = FunctionType.Scalar)]
        class FObjectProperty : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[0])) return DBNull.Value;
                string type = Convert.ToString(Engine.Current.ObjectInfo(null, true, a[0]), CI);
                if (string.IsNullOrEmpty(type)) return DBNull.Value;
                switch (Convert.ToString(a[1], CI).ToLowerInvariant())
                {
                    case "isprocedure": return type == "P" ? 1L : 0L;
                    case "isview": return type == "V" ? 1L : 0L;
                    case "isusertable": case "istable": return type == "U" ? 1L : 0L;
                    default: return DBNull.Value;
                }
            }
        }

        static double Ticks(string part)
        {
            switch (part)
            {
                case "day": case "dd": case "d": case "dayofyear": case "dy": case "y": case "weekday": case "dw": return TimeSpan.TicksPerDay;
                case "hour": case "hh": return TimeSpan.TicksPerHour;
                case "minute": case "mi": case "n": return TimeSpan.TicksPerMinute;
                case "second": case "ss": case "s": return TimeSpan.TicksPerSecond;
                case "millisecond": case "ms": return TimeSpan.TicksPerMillisecond;
                case "week": case "wk": case "ww": return TimeSpan.TicksPerDay * 7;
                default: return 0;
            }
        }

        [SqliteFunction(Name = "tsql_dateadd", Arguments = 3, FuncType = FunctionType.Scalar)]
        class FDateAdd : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[1]) || Null(a[2])) return DBNull.Value;
                string part = (string)a[0]; DateTime d = AsDate(a[2]); double n = Convert.ToDouble(a[1]);
                if (part == "month" || part == "mm" || part == "m") return FormatDate(d.AddMonths((int)n));
                if (part == "year" || part == "yy" || part == "yyyy") return FormatDate(d.AddYears((int)n));
                if (part == "quarter" || part == "qq" || part == "q") return FormatDate(d.AddMonths(3 * (int)n));
                // A fractional count is applied in full here (1.5 days adds 36 hours), and an
                // unknown part leaves the date unchanged. SQL Server truncates the count and
                // rejects an unknown part.
                return FormatDate(d.AddTicks((long)(n * Ticks(part))));
            }
        }

        [SqliteFunction(Name = "tsql_datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
        class FDateDiff : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[1]) || Null(a[2])) return DBNull.Value;
                string part = (string)a[0]; DateTime x = AsDate(a[1]), y = AsDate(a[2]);
                if (part == "year" || part == "yy" || part == "yyyy") return (long)(y.Year - x.Year);
                if (part == "month" || part == "mm" || part == "m") return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
                double t = Ticks(part);
                // SQL Server counts boundaries crossed
                return (long)(Math.Floor(y.Ticks / t) - Math.Floor(x.Ticks / t));
            }
        }

        [SqliteFunction(Name = "tsql_datepart", Arguments = 2, FuncType = FunctionType.Scalar)]
        class FDatePart : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[1])) return DBNull.Value;
                DateTime d = AsDate(a[1]);
                switch ((string)a[0])
                {
                    case "year": case "yy": case "yyyy": return (long)d.Year;
                    case "month": case "mm": case "m": return (long)d.Month;
                    case "day": case "dd": case "d": return (long)d.Day;
                    case "hour": case "hh": return (long)d.Hour;
                    case "minute": case "mi": case "n": return (long)d.Minute;
                    case "second": case "ss": case "s": return (long)d.Second;
                    // Sunday is always 1 here; SQL Server numbers weekdays according to SET
                    // DATEFIRST.
                    case "weekday": case "dw": return (long)d.DayOfWeek + 1;
                    case "dayofyear": case "dy": return (long)d.DayOfYear;
                    // Any other datepart, such as quarter or week, gives the millisecond here; SQL
                    // Server returns the quarter or week, and raises an error for an unknown
                    // datepart.
                    default: return (long)d.Millisecond;
                }
            }
        }
    }
}

// Stand-in for Microsoft SQL Server: T-SQL lexer and the T-SQL -> SQLite rewrite of expressions and
// queries (brackets, N'..', TOP n, alias = expr, CAST/CONVERT, GETDATE, string +, catalogue names ...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SqlServerStandIn
{
    enum TK { Word, Ident, Str, Num, Var, GVar, Op }

    class Token
    {
        public TK Kind; public string Text; public int Start, End;
        public bool Is(string word) { return (Kind == TK.Word) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
        public bool IsOp(string op) { return Kind == TK.Op && Text == op; }
        public string Upper { get { return Text.ToUpperInvariant(); } }
        public override string ToString() { return Text; }
    }

    partial class Engine
    {
        public static List<Token> Lex(string s)
        {
            List<Token> list = new List<Token>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int depth = 0;
                    do
                    {
                        if (i + 1 < n && s[i] == '/' && s[i + 1] == '*') { depth++; i += 2; }
                        else if (i + 1 < n && s[i] == '*' && s[i + 1] == '/') { depth--; i += 2; }
                        else i++;
                    } while (depth > 0 && i < n);
                    continue;
                }
                Token t = new Token { Start = i };
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
                if (c == '\'' || c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : c;
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    t.Kind = c == '\'' ? TK.Str : TK.Ident; t.Text = sb.ToString();
                }
                else if (c == '@')
                {
                    int j = i + 1; bool global = j < n && s[j] == '@'; if (global) j++;
                    while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '#' || s[j] == '$')) j++;
                    t.Kind = global ? TK.GVar : TK.Var; t.Text = s.Substring(i, j - i).ToLowerInvariant(); i = j;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    int j = i;
                    if (c == '0' && j + 1 < n && (s[j + 1] == 'x' || s[j + 1] == 'X')) { j += 2; while (j < n && Uri.IsHexDigit(s[j])) j++; }
                    else
                    {
                        while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                        if (j < n && (s[j] == 'e' || s[j] == 'E') && j + 1 < n && (char.IsDigit(s[j + 1]) || s[j + 1] == '-' || s[j + 1] == '+')) { j += 2; while (j < n && char.IsDigit(s[j])) j++; }
                    }
                    t.Kind = TK.Num; t.Text = s.Substring(i, j - i); i = j;
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int j = i;
                    while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '#' || s[j] == '$')) j++;
                    t.Kind = TK.Word; t.Text = s.Substring(i, j - i); i = j;
                    if (t.Text.StartsWith("#")) t.Kind = TK.Ident;
                }
                else
                {
                    string two = i + 1 < n ? s.Substring(i, 2) : "";
                    t.Kind = TK.Op;
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||") { t.Text = two; i += 2; }
                    else { t.Text = c.ToString(); i++; }
                }
                t.End = i;
                list.Add(t);
            }
            return list;
        }

        public static int Match(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")") && --depth == 0) return i;
            }
            throw new TSqlException(102, "Incorrect syntax near '('.", 15);
        }

        /// <summary>Next top-level index in [a,b) where pred holds, or b.</summary>
        static int FindTop(List<Token> t, int a, int b, Func<Token, bool> pred)
        {
            for (int i = a; i < b; i++)
            {
                if (t[i].IsOp("(")) { i = Match(t, i); continue; }
                if (pred(t[i])) return i;
            }
            return b;
        }

        static List<int[]> SplitTop(List<Token> t, int a, int b)
        {
            List<int[]> parts = new List<int[]>();
            while (a < b)
            {
                int c = FindTop(t, a, b, x => x.IsOp(","));
                parts.Add(new[] { a, c });
                a = c + 1;
            }
            return parts;
        }

        public static string Q(string s) { return s == null ? "NULL" : "'" + s.Replace("'", "''") + "'"; }
        public static string QI(string s) { return "\"" + s.Replace("\"", "\"\"") + "\""; }

        static readonly HashSet<string> StringFuncs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "SUBSTRING", "LEFT", "RIGHT", "UPPER", "LOWER", "LTRIM", "RTRIM", "REPLACE", "DB_NAME", "CHAR", "NCHAR", "STR", "SPACE", "REPLICATE" };
        static readonly HashSet<string> TableHints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "NOLOCK", "ROWLOCK", "READUNCOMMITTED", "UPDLOCK", "HOLDLOCK", "TABLOCK", "PAGLOCK", "READPAST", "XLOCK", "INDEX" };

        static string CastKind(string type)
        {
            type = type.ToLowerInvariant();
            if (type.Contains("char") || type.Contains("text")) return "str";
            if (type.StartsWith("decimal") || type.StartsWith("numeric") || type.StartsWith("float") || type.StartsWith("real") || type.Contains("money")) return "num";
            if (type.Contains("date") || type.Contains("time")) return "dt";
            if (type.Contains("int") || type == "bit") return "int";
            return "";
        }

        string VarType(string name)
        {
            Var v; return scope != null && scope.TryGetValue(name, out v) ? v.Kind : "";
        }

        bool Stringy(List<Token> t, int i, int b)
        {
            if (i >= b) return false;
            Token x = t[i];
            if (x.Kind == TK.Str) return true;
            if (x.Kind == TK.Var) return VarType(x.Text) == "str";
            if (x.IsOp("(")) return Stringy(t, i + 1, b);
            if (x.Kind == TK.Word && i + 1 < b && t[i + 1].IsOp("("))
            {
                if (StringFuncs.Contains(x.Text)) return true;
                if (x.Is("CAST") || x.Is("CONVERT"))
                {
                    int close = Match(t, i + 1);
                    string type = x.Is("CAST") ? Text(t, FindTop(t, i + 2, close, y => y.Is("AS")) + 1, close)
                                               : Text(t, i + 2, FindTop(t, i + 2, close, y => y.IsOp(",")));
                    return CastKind(type) == "str";
                }
            }
            return false;
        }

        static string Text(List<Token> t, int a, int b)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = a; i < b; i++) sb.Append(t[i].Text);
            return sb.ToString();
        }

        /// <summary>Rewrites tokens [a,b) of T-SQL into SQLite text.</summary>
        public string Tr(List<Token> t, int a, int b)
        {
            List<string> o = new List<string>();
            string limit = null;
            bool lastStr = false, concat = false, dateSum = false;
            for (int i = a; i < b; i++)
            {
                Token x = t[i];
                string piece = null; bool str = false;
                bool call = x.Kind == TK.Word && i + 1 < b && t[i + 1].IsOp("(");
                if (x.IsOp("("))
                {
                    int j = Match(t, i);
                    str = Stringy(t, i + 1, j);
                    piece = "(" + Tr(t, i + 1, j) + ")"; i = j;
                }
                else if (x.IsOp("+") && !lastStr && o.Count > 0 && i - 1 >= a && (t[i - 1].Kind == TK.Ident || (t[i - 1].Kind == TK.Word && !IsKeyword(t[i - 1].Text)))
                         && (i - 2 < a || !t[i - 2].IsOp(".")) && Stringy(t, i + 1, b))
                {
                    // column + string: date arithmetic when the column holds a datetime (SQL Server's type
                    // precedence), else concatenation; decided per value (digester: [event_date] + convert(varchar, event_time, 8))
                    int end = t[i + 1].IsOp("(") ? Match(t, i + 1) + 1 : t[i + 1].Kind == TK.Word && i + 2 < b && t[i + 2].IsOp("(") ? Match(t, i + 2) + 1 : i + 2;
                    o[o.Count - 1] = "tsql_plus(" + o[o.Count - 1] + ", " + Tr(t, i + 1, end) + ")";
                    i = end - 1; lastStr = true; dateSum = true;
                    continue;
                }
                else if (x.IsOp("-") && dateSum && i + 1 < b && t[i + 1].Kind == TK.Str)
                {
                    // datetime - 'hh:mm:ss' (digester: ... - '12:00:00')
                    o[o.Count - 1] = "tsql_minus(" + o[o.Count - 1] + ", " + Q(t[i + 1].Text) + ")";
                    i++; lastStr = false; dateSum = false;
                    continue;
                }
                else if (x.IsOp("+"))
                {
                    if (lastStr || Stringy(t, i + 1, b)) { o.Add("||"); concat = true; }
                    else o.Add("+");
                    lastStr = false;
                    continue;
                }
                else if (x.Is("SELECT"))
                {
                    o.Add("SELECT");
                    if (i + 1 < b && (t[i + 1].Is("DISTINCT") || t[i + 1].Is("ALL"))) o.Add(t[++i].Text);
                    if (i + 1 < b && t[i + 1].Is("TOP"))
                    {
                        i += 2;
                        if (t[i].IsOp("(")) { int j = Match(t, i); limit = Tr(t, i + 1, j); i = j; }
                        else limit = t[i].Kind == TK.Var ? t[i].Text : t[i].Text;
                        // PERCENT and WITH TIES are skipped, so TOP acts as a plain row limit. SQL
                        // Server would instead return that percentage of the rows, or add the rows
                        // tied with the last one.
                        if (i + 1 < b && t[i + 1].Is("PERCENT")) i++;
                        if (i + 2 < b && t[i + 1].Is("WITH") && t[i + 2].Is("TIES")) i += 2;
                    }
                    // T-SQL "SELECT alias = expr"
                    if (i + 2 < b && (t[i + 1].Kind == TK.Word || t[i + 1].Kind == TK.Ident) && t[i + 2].IsOp("=") && !t[i + 1].Is("CASE"))
                    {
                        int end = FindTop(t, i + 3, b, y => y.IsOp(",") || y.Is("FROM"));
                        o.Add(Tr(t, i + 3, end) + " AS " + QI(t[i + 1].Text));
                        // the list's further "alias = expr" items (digester DevXChart: sourceArg=..., extraArg=..., totals = ...)
                        while (end + 3 < b && t[end].IsOp(",") && (t[end + 1].Kind == TK.Word || t[end + 1].Kind == TK.Ident) && t[end + 2].IsOp("="))
                        {
                            int next = FindTop(t, end + 3, b, y => y.IsOp(",") || y.Is("FROM"));
                            o.Add(", " + Tr(t, end + 3, next) + " AS " + QI(t[end + 1].Text));
                            end = next;
                        }
                        i = end - 1;
                    }
                    lastStr = false;
                    continue;
                }
                else if ((x.Is("dbo") || (x.Kind == TK.Ident && x.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase))) && i + 1 < b && t[i + 1].IsOp("."))
                { i++; continue; }
                else if ((x.Is("sys") || x.Is("INFORMATION_SCHEMA")) && i + 2 < b && t[i + 1].IsOp("."))
                { piece = x.Text + "_" + t[i + 2].Text; i += 2; }
                else if (x.Is("WITH") && i + 2 < b && t[i + 1].IsOp("(") && TableHints.Contains(t[i + 2].Text))
                { i = Match(t, i + 1); continue; }
                else if (x.Is("COLLATE") && i + 1 < b) { i++; continue; }
                else if (call && (x.Is("CAST") || x.Is("CONVERT")))
                {
                    int close = Match(t, i + 1);
                    int exprA, exprB; string type;
                    if (x.Is("CAST")) { int asAt = FindTop(t, i + 2, close, y => y.Is("AS")); exprA = i + 2; exprB = asAt; type = Text(t, asAt + 1, close); }
                    else { int comma = FindTop(t, i + 2, close, y => y.IsOp(",")); type = Text(t, i + 2, comma); exprA = comma + 1; exprB = FindTop(t, exprA, close, y => y.IsOp(",")); }
                    string kind = CastKind(type);
                    string inner = Tr(t, exprA, exprB);
                    // CONVERT(varchar, x, 8 | 108): hh:mm:ss
                    if (kind == "str" && x.Is("CONVERT") && exprB < close && (Text(t, exprB + 1, close) == "8" || Text(t, exprB + 1, close) == "108"))
                        inner = "strftime('%H:%M:%S', tsql_dt(" + inner + "))";
                    // Of the CONVERT styles, only 8 and 108 change the result. Any other style is
                    // dropped here, while SQL Server formats the value by it.
                    piece = kind == "str" ? "tsql_str(" + inner + ")" : kind == "num" ? "tsql_num(" + inner + ")" :
                            kind == "dt" ? "tsql_dt(" + inner + ")" : kind == "int" ? "tsql_int(" + inner + ")" : "(" + inner + ")";
                    str = kind == "str";
                    i = close;
                }
                else if (call && (x.Is("GETDATE") || x.Is("CURRENT_TIMESTAMP"))) { piece = "tsql_now()"; i = Match(t, i + 1); }
                else if (call && x.Is("SCOPE_IDENTITY")) { piece = lastIdentity.HasValue ? lastIdentity.ToString() : "NULL"; i = Match(t, i + 1); }
                else if (call && x.Is("DB_NAME")) { piece = Q(Database); str = true; i = Match(t, i + 1); }
                else if (call && x.Is("SERVERPROPERTY"))
                {
                    int close = Match(t, i + 1);
                    string prop = Text(t, i + 2, close).ToLowerInvariant();
                    // Only these three properties have values, and they are fixed. SQL Server
                    // answers many more.
                    piece = prop == "productversion" ? Q("10.50.1600.1") : prop == "edition" ? Q("Standard Edition") : prop == "productlevel" ? Q("RTM") : "NULL";
                    str = true; i = close;
                }
                else if (call && (x.Is("DATEADD") || x.Is("DATEDIFF") || x.Is("DATEPART")) && i + 3 < b && t[i + 3].IsOp(","))
                {
                    int close = Match(t, i + 1);
                    piece = Renames[x.Text] + "(" + Q(t[i + 2].Text.ToLowerInvariant()) + ", " + Tr(t, i + 4, close) + ")";
                    i = close;
                }
                else if (call && Renames.ContainsKey(x.Text)) { piece = Renames[x.Text]; str = StringFuncs.Contains(x.Text); }
                else if (x.Kind == TK.GVar)
                {
                    switch (x.Text)
                    {
                        // @@IDENTITY gives the same value as SCOPE_IDENTITY() here. In SQL Server,
                        // @@IDENTITY also sees identity values made by triggers.
                        case "@@identity": piece = lastIdentity.HasValue ? lastIdentity.ToString() : "NULL"; break;
                        case "@@rowcount": piece = rowCount.ToString(); break;
                        case "@@trancount": piece = tranCount.ToString(); break;
                        // @@ERROR is always 0 here, while SQL Server gives the error number of the
                        // last statement.
                        case "@@error": piece = "0"; break;
                        // @@SPID is always 51 here, even though sessions number upward from 51.
                        // SQL Server returns the current session's own id.
                        case "@@spid": piece = "51"; break;
                        case "@@version": piece = Q("Microsoft SQL Server 2008 R2 (RTM) - 10.50.1600.1 (SQLite stand-in)"); str = true; break;
                        default: piece = "NULL"; break;
                    }
                }
                else if (x.Kind == TK.Var)
                {
                    if (scope == null || !scope.ContainsKey(x.Text)) throw new TSqlException(137, "Must declare the scalar variable \"" + x.Text + "\".", 15, 2);
                    piece = x.Text; used.Add(x.Text); str = VarType(x.Text) == "str";
                }
                else if (x.Kind == TK.Str) { piece = Q(x.Text); str = true; }
                else if (x.Kind == TK.Ident) piece = QI(x.Text);
                else piece = x.Text;
                if (x.Kind == TK.Op || (x.Kind == TK.Word && !call && piece == x.Text && IsKeyword(x.Text))) { lastStr = false; concat = false; }
                else { lastStr = concat || str; concat = false; }
                o.Add(piece);
            }
            if (limit != null) { o.Add("LIMIT"); o.Add(limit); }
            return string.Join(" ", o);
        }

        static readonly Dictionary<string, string> Renames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ISNULL", "ifnull" }, { "LEN", "tsql_len" }, { "SUBSTRING", "substr" }, { "CHARINDEX", "tsql_charindex" },
            { "OBJECT_ID", "tsql_object_id" }, { "OBJECTPROPERTY", "tsql_objectproperty" }, { "TYPE_NAME", "tsql_type_name" },
            { "NEWID", "tsql_newid" }, { "DATALENGTH", "length" }, { "LEFT", "tsql_left" }, { "RIGHT", "tsql_right" },
            { "DATEADD", "tsql_dateadd" }, { "DATEDIFF", "tsql_datediff" }, { "DATEPART", "tsql_datepart" },
        };

        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "AND", "OR", "NOT", "WHERE", "FROM", "ON", "IS", "IN", "LIKE", "BETWEEN", "THEN", "WHEN", "ELSE", "CASE", "END", "AS",
              "ORDER", "BY", "GROUP", "HAVING", "SET", "VALUES", "INTO", "SELECT", "UNION", "EXISTS", "NULL", "ASC", "DESC", "JOIN" };
        static bool IsKeyword(string w) { return Keywords.Contains(w); }
    }
}

// Stand-in for Microsoft SQL Server: the T-SQL engine of one session over SQLite (one file per
// database, <data>/<name>.mdf): batches, procedural T-SQL in stored procedures, catalogue views,
// system procedures and database administration.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    class Var { public string Kind; public object Value; }

    abstract class Stmt { }
    class Simple : Stmt { public int A, B; }
    class Block : Stmt { public List<Stmt> Body = new List<Stmt>(); }
    class IfS : Stmt { public int CA, CB; public Stmt Then, Else; public bool While; }
    class Flow : Exception { public string Kind; public Flow(string k) { Kind = k; } }

    partial class Engine
    {
        [ThreadStatic] public static Engine Current;
        static readonly object fileLock = new object();

        public string Database;
        SqliteConnection conn;
        Dictionary<string, Var> scope = new Dictionary<string, Var>();
        long? lastIdentity;
        long rowCount;
        int tranCount, rowLimit;
        bool nocount;
        TdsSession sink;
        HashSet<string> used = new HashSet<string>();

        // ---- databases as files ----

        static string DbFile(string name)
        {
            foreach (string f in Directory.GetFiles(Program.DataDir, "*.mdf"))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }
        public static bool DatabaseExists(string name) { return DbFile(name) != null; }
        static IEnumerable<string> DatabaseNames() { return Directory.GetFiles(Program.DataDir, "*.mdf").Select(Path.GetFileNameWithoutExtension).OrderBy(x => x); }

        public static void EnsureDatabase(string name)
        {
            lock (fileLock)
            {
                if (DatabaseExists(name)) return;
                using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(Program.DataDir, name + ".mdf")))
                {
                    c.Open();
                    using (SqliteCommand cmd = c.CreateCommand())
                    {
                        cmd.CommandText = "PRAGMA journal_mode=WAL; CREATE TABLE IF NOT EXISTS __objects(name TEXT COLLATE NOCASE PRIMARY KEY, type TEXT, text TEXT)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        public Engine(string db) { Current = this; Open(db); }

        void Open(string db)
        {
            string file = DbFile(db);
            Database = Path.GetFileNameWithoutExtension(file);
            conn = new SqliteConnection("Data Source=" + file);
            conn.Open();
            Run("PRAGMA busy_timeout=30000");
            Run("CREATE TABLE IF NOT EXISTS __objects(name TEXT COLLATE NOCASE PRIMARY KEY, type TEXT, text TEXT)");
            const string userTables = "FROM main.sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%' AND name <> '__objects'";
            Run("CREATE TEMP VIEW sysobjects AS SELECT tsql_hash(name) AS id, name, 'U' AS xtype, 'U' AS type, 1 AS uid " + userTables +
                " UNION ALL SELECT tsql_hash(name), name, type, type, 1 FROM main.__objects");
            Run("CREATE TEMP VIEW sys_objects AS SELECT id AS object_id, name, type, 1 AS schema_id FROM sysobjects");
            Run("CREATE TEMP VIEW syscomments AS SELECT tsql_hash(name) AS id, 1 AS colid, text FROM main.__objects");
            // Every index reads as index id 2 here, clustered or not; SQL Server gives a clustered
            // index id 1 and numbers nonclustered ones from 2.
            Run("CREATE TEMP VIEW sysindexes AS SELECT tsql_hash(tbl_name) AS id, substr(name, instr(name, '$') + 1) AS name, 2 AS indid FROM main.sqlite_master WHERE type='index' AND name LIKE '%$%'");
            Run("CREATE TEMP VIEW sys_indexes AS SELECT id AS object_id, name, indid AS index_id FROM sysindexes");
            Run("CREATE TEMP VIEW sys_tables AS SELECT tsql_hash(name) AS object_id, name, 'U' AS type, 1 AS schema_id " + userTables);
            Run("CREATE TEMP VIEW sys_columns AS SELECT tsql_hash(m.name) AS object_id, p.name AS name, p.cid + 1 AS column_id, tsql_typeid(p.type) AS system_type_id, " +
                "tsql_typeid(p.type) AS user_type_id, 1 - p.\"notnull\" AS is_nullable, CASE WHEN p.pk = 1 AND p.type = 'INTEGER' THEN 1 ELSE 0 END AS is_identity " +
                "FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite%' AND m.name <> '__objects'");
            Run("CREATE TEMP VIEW INFORMATION_SCHEMA_TABLES AS SELECT " + Q(Database) + " AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, " +
                "CASE type WHEN 'table' THEN 'BASE TABLE' ELSE 'VIEW' END AS TABLE_TYPE FROM main.sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%' AND name <> '__objects'");
            Run("CREATE TEMP VIEW INFORMATION_SCHEMA_COLUMNS AS SELECT " + Q(Database) + " AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, " +
                "p.cid + 1 AS ORDINAL_POSITION, tsql_type_name(tsql_typeid(p.type)) AS DATA_TYPE FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table'");
            Run("CREATE TEMP TABLE sys_master_files(database_id INT, file_id INT, name TEXT, physical_name TEXT, type INT)");
            Run("CREATE TEMP TABLE sysfiles(fileid INT, name TEXT, filename TEXT)");
            RefreshFiles();
        }

        /// <summary>The data file is the SQLite file; the log file is named as SQL Server would name it.</summary>
        void RefreshFiles()
        {
            Run("DELETE FROM sys_master_files; DELETE FROM sysfiles");
            int id = 1;
            foreach (string db in DatabaseNames())
            {
                string data = Path.Combine(Program.DataDir, db + ".mdf"), log = Path.Combine(Program.DataDir, db + "_log.ldf");
                Run("INSERT INTO sys_master_files VALUES (" + id + ", 1, " + Q(db) + ", " + Q(data) + ", 0), (" + id + ", 2, " + Q(db + "_log") + ", " + Q(log) + ", 1)");
                if (string.Equals(db, Database, StringComparison.OrdinalIgnoreCase))
                    Run("INSERT INTO sysfiles VALUES (1, " + Q(db) + ", " + Q(data) + "), (2, " + Q(db + "_log") + ", " + Q(log) + ")");
                id++;
            }
        }

        public void Close() { if (conn != null) { conn.Close(); conn = null; } }
        public void Reset(string db)
        {
            if (tranCount > 0) { try { Run("ROLLBACK"); } catch { } tranCount = 0; }
            nocount = false; rowLimit = 0;
            if (!string.Equals(db, Database, StringComparison.OrdinalIgnoreCase) && DatabaseExists(db)) { Close(); Open(db); }
        }

        void Use(string db)
        {
            if (!DatabaseExists(db)) throw new TSqlException(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            string old = Database;
            // USE commits an open transaction here and sets the count to 0; SQL Server leaves the
            // transaction open across USE.
            if (tranCount > 0) { Run("COMMIT"); tranCount = 0; }
            Close(); Open(db);
            sink.SendDatabaseChange(old, Database);
        }

        public void Transaction(string verb)
        {
            Current = this;
            if (verb == "BEGIN") { if (tranCount++ == 0) Run("BEGIN"); }
            else if (verb == "COMMIT")
            {
                if (tranCount == 0) throw new TSqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                if (--tranCount == 0) Run("COMMIT");
            }
            else
            {
                if (tranCount == 0) throw new TSqlException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                tranCount = 0; Run("ROLLBACK");
            }
        }

        // ---- entry points ----

        public void ExecuteBatch(string sql, Dictionary<string, Var> vars, TdsSession s)
        {
            Current = this; sink = s; scope = vars ?? new Dictionary<string, Var>();
            try { RunText(sql); } catch (Flow) { }
        }

        public void ExecuteProc(string name, List<KeyValuePair<string, object>> args, TdsSession s)
        {
            Current = this; sink = s; scope = new Dictionary<string, Var>();
            CallProc(name, args.Select(a => new KeyValuePair<string, object>(a.Key.ToLowerInvariant(), a.Value)).ToList());
        }

        void RunText(string sql)
        {
            List<Token> t = Lex(sql);
            int pos = 0;
            List<Stmt> list = new List<Stmt>();
            while (pos < t.Count) { if (t[pos].IsOp(";")) { pos++; continue; } list.Add(Parse(t, ref pos)); }
            foreach (Stmt st in list) Exec(t, st, sql, list.Count == 1 || st == list[0]);
        }

        // ---- statement structure ----

        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "EXEC", "EXECUTE", "DECLARE", "SET", "IF", "ELSE",
            "BEGIN", "END", "USE", "DBCC", "WHILE", "RETURN", "PRINT", "TRUNCATE", "COMMIT", "ROLLBACK", "GRANT", "DENY", "REVOKE",
            "RAISERROR", "BREAK", "CONTINUE", "CHECKPOINT"
        };

        static Stmt Parse(List<Token> t, ref int pos)
        {
            while (pos < t.Count && t[pos].IsOp(";")) pos++;
            Token x = t[pos];
            bool tran = pos + 1 < t.Count && (t[pos + 1].Is("TRAN") || t[pos + 1].Is("TRANSACTION") || t[pos + 1].Is("DISTRIBUTED"));
            if (x.Is("BEGIN") && !tran)
            {
                pos++;
                Block blk = new Block();
                while (pos < t.Count && !t[pos].Is("END")) { if (t[pos].IsOp(";")) { pos++; continue; } blk.Body.Add(Parse(t, ref pos)); }
                pos++;
                return blk;
            }
            if (x.Is("IF") || x.Is("WHILE"))
            {
                IfS s = new IfS { While = x.Is("WHILE"), CA = pos + 1 };
                pos = EndOf(t, pos + 1, "IF");
                s.CB = pos;
                s.Then = Parse(t, ref pos);
                int save = pos;
                while (pos < t.Count && t[pos].IsOp(";")) pos++;
                if (!s.While && pos < t.Count && t[pos].Is("ELSE")) { pos++; s.Else = Parse(t, ref pos); }
                else pos = save;
                return s;
            }
            Simple sm = new Simple { A = pos };
            pos = EndOf(t, pos + 1, x.Upper);
            sm.B = pos;
            return sm;
        }

        static int EndOf(List<Token> t, int i, string first)
        {
            if ((first == "CREATE" || first == "ALTER") && i < t.Count && (t[i].Is("PROC") || t[i].Is("PROCEDURE") || t[i].Is("VIEW") || t[i].Is("TRIGGER") || t[i].Is("FUNCTION")))
                return t.Count;
            int caseDepth = 0;
            for (; i < t.Count; i++)
            {
                Token x = t[i];
                if (x.IsOp("(")) { i = Match(t, i); continue; }
                if (x.IsOp(";")) return i;
                if (x.Is("CASE")) { caseDepth++; continue; }
                if (x.Is("END") && caseDepth > 0) { caseDepth--; continue; }
                if (x.Kind != TK.Word || !Starters.Contains(x.Text) || caseDepth > 0) continue;
                Token prev = t[i - 1];
                if (x.Is("SELECT") && (first == "INSERT" || prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) continue;
                if (x.Is("SET") && (first == "UPDATE" || first == "ALTER")) continue;
                if ((first == "GRANT" || first == "DENY" || first == "REVOKE") && (prev.IsOp(",") || prev.Is("GRANT") || prev.Is("DENY") || prev.Is("REVOKE"))) continue;
                return i;
            }
            return i;
        }

        void Exec(List<Token> t, Stmt st, string src, bool first)
        {
            if (sink.Attention) throw new TSqlException(3621, "The statement has been terminated.");
            if (st is Block) { foreach (Stmt s in ((Block)st).Body) Exec(t, s, src, false); return; }
            IfS ifs = st as IfS;
            if (ifs != null)
            {
                if (!ifs.While) { if (Truth(t, ifs.CA, ifs.CB)) Exec(t, ifs.Then, src, false); else if (ifs.Else != null) Exec(t, ifs.Else, src, false); return; }
                while (Truth(t, ifs.CA, ifs.CB))
                {
                    try { Exec(t, ifs.Then, src, false); }
                    catch (Flow f) { if (f.Kind == "BREAK") break; if (f.Kind != "CONTINUE") throw; }
                }
                return;
            }
            Simple sm = (Simple)st;
            ExecSimple(t, sm.A, sm.B, first ? src : src.Substring(t[sm.A].Start), first);
        }

        // ---- simple statements ----

        void ExecSimple(List<Token> t, int a, int b, string src, bool first)
        {
            used.Clear();
            Token f = t[a];
            switch (f.Upper)
            {
                case "SELECT": Select(t, a, b); return;
                case "INSERT": Insert(t, a, b); return;
                // SET ROWCOUNT limits only SELECT results here; SQL Server also stops UPDATE,
                // DELETE and INSERT after that many rows.
                case "UPDATE": NumbersToDates(t, a, b); Count(NonQuery(Tr(t, a, b))); return;
                case "DELETE": Count(NonQuery(Tr(t, a, b))); return;
                case "CREATE": Create(t, a, b, src); return;
                case "ALTER": Alter(t, a, b, src); return;
                case "DROP": Drop(t, a, b); return;
                case "EXEC": case "EXECUTE": ExecCall(t, a + 1, b); return;
                case "DECLARE": Declare(t, a + 1, b); return;
                case "SET": Set(t, a + 1, b); return;
                case "USE": Use(t[a + 1].Text); return;
                case "BEGIN": Transaction("BEGIN"); return;
                case "COMMIT": Transaction("COMMIT"); return;
                case "ROLLBACK": Transaction("ROLLBACK"); return;
                case "TRUNCATE":
                    {
                        string name = Name(t, a + 2);
                        NonQuery("DELETE FROM " + QI(name));
                        NonQuery("DELETE FROM sqlite_sequence WHERE name = " + Q(name));
                        return;
                    }
                case "RETURN": throw new Flow("RETURN");
                case "BREAK": case "CONTINUE": throw new Flow(f.Upper);
                case "RAISERROR":
                    {
                        List<int[]> p = SplitTop(t, a + 2, Match(t, a + 1));
                        object msg = Eval(t, p[0][0], p[0][1]);
                        int sev = p.Count > 1 ? Convert.ToInt32(Eval(t, p[1][0], p[1][1])) : 16;
                        // Every severity throws here; SQL Server treats severity 10 or lower as an
                        // informational message and goes on with the batch.
                        throw new TSqlException(50000, Convert.ToString(msg, CultureInfo.InvariantCulture), (byte)sev);
                    }
                // These do nothing here; SQL Server sends PRINT text to the client as a message,
                // and GRANT, DENY and REVOKE change permissions.
                case "PRINT": case "DBCC": case "GRANT": case "DENY": case "REVOKE": case "CHECKPOINT": case "END": case "ELSE": return;
            }
            if (first && f.Kind == TK.Word) { ExecCall(t, a, b); return; }
            throw new TSqlException(156, "Incorrect syntax near the keyword '" + f.Text + "'.", 15);
        }

        void Count(long n) { rowCount = n; if (!nocount) sink.SendCount(n); }

        /// <summary>SQL Server converts a number assigned to a datetime column to a date (days from 1900-01-01), e.g. monitorop's
        /// "UPDATE LOG_STATS SET ... TIME_STAMP = 46367.58": such a literal goes to tsql_dt, so the column keeps a date.</summary>
        void NumbersToDates(List<Token> t, int a, int b)
        {
            HashSet<string> dates = null;
            for (int i = a + 2; i + 2 < b; i++)
                if ((t[i].Kind == TK.Word || t[i].Kind == TK.Ident) && t[i + 1].IsOp("=") && t[i + 2].Kind == TK.Num && !t[i + 2].Text.StartsWith("tsql_dt("))
                {
                    if (dates == null) dates = new HashSet<string>(Query("SELECT name FROM pragma_table_info(" + Q(Name(t, a + 1)) + ") WHERE lower(type) LIKE '%datetime'", null).Rows.Select(r => Convert.ToString(r[0])), StringComparer.OrdinalIgnoreCase);
                    if (dates.Contains(t[i].Text)) t[i + 2].Text = "tsql_dt(" + t[i + 2].Text + ")";
                }
        }

        static string Name(List<Token> t, int i)
        {
            // [db].[dbo].[name], dbo.name, name
            string name = t[i].Text;
            while (i + 2 < t.Count && t[i + 1].IsOp(".")) { i += 2; name = t[i].Text; }
            return name;
        }

        static int SkipName(List<Token> t, int i)
        {
            while (i + 2 < t.Count && t[i + 1].IsOp(".")) i += 2;
            return i + 1;
        }

        void Select(List<Token> t, int a, int b)
        {
            if (a + 2 < b && t[a + 1].Kind == TK.Var && t[a + 2].IsOp("="))
            {
                // SELECT @a = expr, @b = expr [FROM ...]: the last row wins
                int from = FindTop(t, a + 1, b, x => x.Is("FROM"));
                List<int[]> items = SplitTop(t, a + 1, from);
                string sql = "SELECT " + string.Join(", ", items.Select(p => Tr(t, p[0] + 2, p[1]))) + " " + Tr(t, from, b);
                ResultSet rs = Query(sql, null, true);
                if (rs.Rows.Count > 0)
                    for (int k = 0; k < items.Count; k++) Assign(t[items[k][0]].Text, rs.Rows[rs.Rows.Count - 1][k]);
                rowCount = rs.Rows.Count;
                return;
            }
            int into = FindTop(t, a, b, x => x.Is("INTO"));
            if (into < b)
            {
                int after = SkipName(t, into + 1);
                string target = Name(t, into + 1);
                string body = Tr(t, a, into) + " " + Tr(t, after, b);
                Count(NonQuery("CREATE " + (target.StartsWith("#") ? "TEMP " : "") + "TABLE " + QI(target) + " AS " + body));
                return;
            }
            // DECIMAL hints per select item, for expression columns
            int start = a + 1;
            if (start < b && (t[start].Is("DISTINCT") || t[start].Is("ALL"))) start++;
            if (start < b && t[start].Is("TOP")) start += t[start + 1].IsOp("(") ? Match(t, start + 1) - start + 1 : 2;
            List<int[]> cols = SplitTop(t, start, FindTop(t, start, b, x => x.Is("FROM")));
            bool[] hints = cols.Select(p => Enumerable.Range(p[0], p[1] - p[0]).Any(k => t[k].Is("DECIMAL") || t[k].Is("NUMERIC") || t[k].Is("MONEY"))).ToArray();
            ResultSet r = Query(Tr(t, a, b), hints, true);
            // SQL Server names an expression column without alias ""
            if (!cols.Any(p => t[p[0]].IsOp("*") || (p[1] - p[0] == 3 && t[p[0] + 2].IsOp("*"))))
                for (int k = 0; k < cols.Count && k < r.Names.Length; k++)
                {
                    int p0 = cols[k][0], p1 = cols[k][1];
                    bool named = (p1 - p0 == 1 && t[p0].Kind != TK.Str && t[p0].Kind != TK.Num) || (p1 - p0 == 3 && t[p0 + 1].IsOp(".")) || (p1 - p0 >= 2 && (t[p1 - 2].Is("AS") || t[p0 + 1].IsOp("=")))
                                 || (p1 - p0 >= 2 && t[p1 - 1].Kind != TK.Op && t[p1 - 2].IsOp(")"));
                    if (!named) r.Names[k] = "";
                }
            rowCount = r.Rows.Count;
            sink.SendRows(r);
        }

        void Insert(List<Token> t, int a, int b)
        {
            int k = a + 1;
            if (t[k].Is("INTO")) k++;
            string table = Name(t, k);
            int after = SkipName(t, k);
            string columns = null;
            if (after < b && !t[after].IsOp("("))
            {
                // T-SQL leaves the identity column out of an INSERT without a column list
                ResultSet info = Query("SELECT name, type, pk FROM pragma_table_info(" + Q(table) + ")", null);
                if (info.Rows.Any(r => Convert.ToInt64(r[2]) == 1 && "INTEGER".Equals(r[1])))
                    columns = string.Join(", ", info.Rows.Where(r => !(Convert.ToInt64(r[2]) == 1 && "INTEGER".Equals(r[1]))).Select(r => QI((string)r[0])));
            }
            string sql = columns == null ? Tr(t, a, b) : "INSERT INTO " + QI(table) + " (" + columns + ") " + Tr(t, after, b);
            long n = NonQuery(sql);
            if (n > 0) lastIdentity = Convert.ToInt64(Scalar("SELECT last_insert_rowid()"));
            Count(n);
        }

        // ---- DDL ----

        void Create(List<Token> t, int a, int b, string src)
        {
            int k = a + 1;
            bool unique = false;
            while (t[k].Is("UNIQUE") || t[k].Is("CLUSTERED") || t[k].Is("NONCLUSTERED")) { unique |= t[k].Is("UNIQUE"); k++; }
            string what = t[k].Upper;
            if (what == "DATABASE")
            {
                string db = t[k + 1].Text;
                if (DatabaseExists(db)) throw new TSqlException(1801, "Database '" + db + "' already exists. Choose a different database name.");
                EnsureDatabase(db); RefreshFiles();
                return;
            }
            if (what == "TABLE") { CreateTable(t, k + 1, b); return; }
            if (what == "INDEX")
            {
                string idx = t[k + 1].Text;
                int on = FindTop(t, k + 1, b, x => x.Is("ON"));
                string table = Name(t, on + 1);
                int open = SkipName(t, on + 1);
                int close = Match(t, open);
                NonQuery("CREATE " + (unique ? "UNIQUE " : "") + "INDEX " + QI(table + "$" + idx) + " ON " + QI(table) + " (" + Tr(t, open + 1, close) + ")");
                return;
            }
            if (what == "PROC" || what == "PROCEDURE" || what == "VIEW")
            {
                string name = Name(t, k + 1);
                if (Scalar("SELECT count(*) FROM sysobjects WHERE name = " + Q(name)).ToString() != "0")
                    throw new TSqlException(2714, "There is already an object named '" + name + "' in the database.");
                if (what == "VIEW") NonQuery("CREATE VIEW " + QI(name) + " AS " + Tr(t, FindTop(t, k + 1, b, x => x.Is("AS")) + 1, b));
                // Only the source text of a procedure is stored, so a syntax error in its body
                // shows up when it runs; SQL Server rejects it at CREATE.
                NonQuery("INSERT INTO __objects VALUES (" + Q(name) + ", " + Q(what == "VIEW" ? "V" : "P") + ", " + Q(src) + ")");
                return;
            }
            if (what == "TRIGGER" || what == "FUNCTION") throw new TSqlException(50000, "CREATE " + what + " is not supported by the SQL Server stand-in.");
            throw new TSqlException(156, "Incorrect syntax near the keyword '" + t[k].Text + "'.", 15);
        }

        void CreateTable(List<Token> t, int k, int b)
        {
            string name = Name(t, k);
            int open = SkipName(t, k);
            int close = Match(t, open);
            List<string> defs = new List<string>();
            bool identity = false;
            long seed = 1;
            foreach (int[] p in SplitTop(t, open + 1, close))
            {
                Token c = t[p[0]];
                if (c.Is("CONSTRAINT") || c.Is("PRIMARY") || c.Is("UNIQUE") || c.Is("FOREIGN") || c.Is("CHECK"))
                {
                    if (identity && Enumerable.Range(p[0], p[1] - p[0]).Any(i => t[i].Is("PRIMARY"))) continue;
                    defs.Add(Tr(StripWords(t, p[0], p[1], "CLUSTERED", "NONCLUSTERED"), 0, StripWords(t, p[0], p[1], "CLUSTERED", "NONCLUSTERED").Count));
                    continue;
                }
                string def; bool ident;
                def = ColumnDef(t, p[0], p[1], out ident, ref seed);
                identity |= ident;
                defs.Add(def);
            }
            bool temp = name.StartsWith("#");
            NonQuery("CREATE " + (temp ? "TEMP " : "") + "TABLE " + QI(name) + " (" + string.Join(", ", defs) + ")");
            if (identity && seed != 1) NonQuery("INSERT INTO " + (temp ? "temp." : "") + "sqlite_sequence(name, seq) VALUES (" + Q(name) + ", " + (seed - 1) + ")");
        }

        static List<Token> StripWords(List<Token> t, int a, int b, params string[] words)
        {
            return t.Skip(a).Take(b - a).Where(x => !words.Any(w => x.Is(w))).ToList();
        }

        string ColumnDef(List<Token> t, int a, int b, out bool identity, ref long seed)
        {
            identity = false;
            string col = QI(t[a].Text);
            int i = a + 1;
            string type = t[i++].Text.ToLowerInvariant();
            if (i < b && t[i].IsOp("("))
            {
                int close = Match(t, i);
                string args = Text(t, i + 1, close);
                if (!args.Equals("max", StringComparison.OrdinalIgnoreCase)) type += "(" + args + ")";
                i = close + 1;
            }
            bool pk = false;
            List<string> rest = new List<string>();
            for (; i < b; i++)
            {
                Token x = t[i];
                if (x.Is("IDENTITY"))
                {
                    identity = true;
                    // Only the seed is read and the increment is ignored, so ids always step by 1;
                    // SQL Server steps by the given increment.
                    if (i + 1 < b && t[i + 1].IsOp("(")) { int close = Match(t, i + 1); seed = long.Parse(t[i + 2].Text); i = close; }
                }
                else if (x.Is("PRIMARY")) { pk = true; i++; }
                else if (x.Is("CLUSTERED") || x.Is("NONCLUSTERED") || x.Is("ROWGUIDCOL")) { }
                else if (x.Is("CONSTRAINT")) i++;
                else if (x.Is("COLLATE")) i++;
                else if (x.Is("DEFAULT"))
                {
                    int end = t[i + 1].IsOp("(") ? Match(t, i + 1) + 1 : i + 2;
                    rest.Add("DEFAULT (" + Tr(t, i + 1, end) + ")");
                    i = end - 1;
                }
                else rest.Add(x.Kind == TK.Word ? x.Text : Tr(t, i, i + 1));
            }
            if (identity) return col + " INTEGER PRIMARY KEY AUTOINCREMENT " + string.Join(" ", rest);
            bool text = type.Contains("char") || type.Contains("text");
            // Character columns always compare case-insensitively here, whatever COLLATE was
            // given; SQL Server follows the named or default collation.
            return col + " " + type + (pk ? " PRIMARY KEY" : "") + (text ? " COLLATE NOCASE " : " ") + string.Join(" ", rest);
        }

        void Alter(List<Token> t, int a, int b, string src)
        {
            Token w = t[a + 1];
            if (w.Is("TABLE"))
            {
                string name = Name(t, a + 2);
                int k = SkipName(t, a + 2);
                if (t[k].Is("ADD"))
                {
                    long seed = 1; bool ident;
                    foreach (int[] p in SplitTop(t, k + 1, b))
                        NonQuery("ALTER TABLE " + QI(name) + " ADD COLUMN " + ColumnDef(t, p[0], p[1], out ident, ref seed));
                }
                else if (t[k].Is("DROP") && t[k + 1].Is("COLUMN"))
                    foreach (int[] p in SplitTop(t, k + 2, b)) NonQuery("ALTER TABLE " + QI(name) + " DROP COLUMN " + QI(t[p[0]].Text));
                return; // ALTER COLUMN and constraints: SQLite keeps the column as it is
            }
            if (w.Is("PROC") || w.Is("PROCEDURE") || w.Is("VIEW"))
            {
                string name = Name(t, a + 2);
                DropObject(name, w.Is("VIEW") ? "V" : "P", false);
                int at = src.IndexOf(t[a].Text, StringComparison.OrdinalIgnoreCase);
                string created = src.Substring(0, at) + "CREATE" + src.Substring(at + t[a].Text.Length);
                List<Token> nt = Lex(created);
                int s = nt.FindIndex(x => x.Is("CREATE"));
                Create(nt, s, nt.Count, created);
                return;
            }
            // ALTER DATABASE ... SET RECOVERY / auto_shrink ...: nothing to do for SQLite
        }

        void Drop(List<Token> t, int a, int b)
        {
            string what = t[a + 1].Upper;
            int k = a + 2;
            bool ifExists = t[k].Is("IF") && t[k + 1].Is("EXISTS");
            if (ifExists) k += 2;
            foreach (int[] p in SplitTop(t, k, b))
            {
                string name = Name(t, p[0]);
                switch (what)
                {
                    case "DATABASE":
                        {
                            string file = DbFile(name);
                            if (file == null) throw new TSqlException(3701, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.", 11);
                            if (string.Equals(name, Database, StringComparison.OrdinalIgnoreCase))
                                throw new TSqlException(3702, "Cannot drop database \"" + name + "\" because it is currently in use.");
                            foreach (string suffix in new[] { "", "-wal", "-shm" }) File.Delete(file + suffix);
                            RefreshFiles();
                            break;
                        }
                    case "TABLE":
                        if (Scalar("SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = " + Q(name) + " COLLATE NOCASE").ToString() == "0" &&
                            !(name.StartsWith("#") && Scalar("SELECT count(*) FROM temp.sqlite_master WHERE name = " + Q(name)).ToString() != "0"))
                        {
                            if (ifExists) break;
                            throw new TSqlException(3701, "Cannot drop the table '" + name + "', because it does not exist or you do not have permission.", 11);
                        }
                        NonQuery("DROP TABLE " + QI(name));
                        break;
                    case "INDEX":
                        {
                            string table, idx;
                            int on = FindTop(t, p[0], p[1], x => x.Is("ON"));
                            if (on < p[1]) { idx = t[p[0]].Text; table = Name(t, on + 1); }
                            else { int end = SkipName(t, p[0]) - 1; idx = t[end].Text; table = t[end - 2].Text; }
                            NonQuery("DROP INDEX " + (ifExists ? "IF EXISTS " : "") + QI(table + "$" + idx));
                            break;
                        }
                    case "VIEW": DropObject(name, "V", !ifExists); break;
                    case "PROC": case "PROCEDURE": DropObject(name, "P", !ifExists); break;
                    default: throw new TSqlException(156, "Incorrect syntax near the keyword '" + t[a + 1].Text + "'.", 15);
                }
            }
        }

        void DropObject(string name, string type, bool mustExist)
        {
            long n = NonQuery("DELETE FROM __objects WHERE name = " + Q(name) + " AND type = " + Q(type));
            if (n == 0 && mustExist)
                throw new TSqlException(3701, "Cannot drop the " + (type == "V" ? "view" : "procedure") + " '" + name + "', because it does not exist or you do not have permission.", 11);
            if (type == "V") NonQuery("DROP VIEW IF EXISTS " + QI(name));
        }

        // ---- variables ----

        void Declare(List<Token> t, int a, int b)
        {
            foreach (int[] p in SplitTop(t, a, b))
            {
                int i = p[0];
                string name = t[i++].Text;
                if (i < p[1] && t[i].Is("AS")) i++;
                if (t[i].Is("CURSOR") || t[i].Is("TABLE")) throw new TSqlException(50000, "DECLARE " + t[i].Text + " is not supported by the SQL Server stand-in.");
                int eq = FindTop(t, i, p[1], x => x.IsOp("="));
                Var v = new Var { Kind = CastKind(Text(t, i, eq)), Value = DBNull.Value };
                // Declaring a name again overwrites it here; SQL Server rejects a second DECLARE
                // of the same variable in a batch or procedure.
                scope[name] = v;
                if (eq < p[1]) v.Value = Coerce(v.Kind, Eval(t, eq + 1, p[1]));
            }
        }

        void Set(List<Token> t, int a, int b)
        {
            Token x = t[a];
            if (x.Kind == TK.Var)
            {
                if (!scope.ContainsKey(x.Text)) throw new TSqlException(137, "Must declare the scalar variable \"" + x.Text + "\".", 15, 2);
                Assign(x.Text, Eval(t, a + 2, b));
                return;
            }
            if (x.Is("NOCOUNT")) nocount = t[a + 1].Is("ON");
            else if (x.Is("ROWCOUNT")) rowLimit = Convert.ToInt32(Eval(t, a + 1, b));
            // other SET options have no effect here
        }

        void Assign(string name, object value)
        {
            Var v;
            if (!scope.TryGetValue(name, out v)) throw new TSqlException(137, "Must declare the scalar variable \"" + name + "\".", 15, 2);
            v.Value = Coerce(v.Kind, value);
        }

        static object Coerce(string kind, object v)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            CultureInfo ci = CultureInfo.InvariantCulture;
            try
            {
                switch (kind)
                {
                    // Strings are never shortened here; SQL Server cuts a value assigned to a
                    // varchar(n) variable to n characters.
                    case "str": return v is DateTime ? SqlFunctions.FormatDate((DateTime)v) : v is double ? ((double)v).ToString("R", ci) : Convert.ToString(v, ci);
                    case "int": return v is string ? (object)long.Parse(((string)v).Trim(), ci) : v is double ? (long)Math.Truncate((double)v) : v is bool ? ((bool)v ? 1L : 0L) : Convert.ToInt64(v, ci);
                    case "num": return v is string ? double.Parse((string)v, ci) : Convert.ToDouble(v, ci);
                    case "dt": return SqlFunctions.Dt(v);
                }
            }
            catch (FormatException) { throw new TSqlException(245, "Conversion failed when converting the value '" + v + "' to data type " + kind + "."); }
            return v;
        }

        object Eval(List<Token> t, int a, int b)
        {
            if (b - a == 1 && t[a].Kind == TK.Str) return t[a].Text;
            return Scalar("SELECT " + Tr(t, a, b));
        }

        bool Truth(List<Token> t, int a, int b)
        {
            return Convert.ToInt64(Scalar("SELECT CASE WHEN " + Tr(t, a, b) + " THEN 1 ELSE 0 END")) == 1;
        }

        // ---- procedures ----

        void ExecCall(List<Token> t, int a, int b)
        {
            if (t[a].IsOp("("))
            {
                string sql = Convert.ToString(Eval(t, a + 1, Match(t, a)), CultureInfo.InvariantCulture);
                Nested(sql, new Dictionary<string, Var>());
                return;
            }
            string ret = null;
            if (t[a].Kind == TK.Var && t[a + 1].IsOp("=")) { ret = t[a].Text; a += 2; }
            string name = Name(t, a);
            List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();
            foreach (int[] p in SplitTop(t, SkipName(t, a), b))
            {
                int s = p[0], e = p[1];
                // OUTPUT is dropped and nothing is copied back, so the caller's variable keeps its
                // value; SQL Server assigns the parameter's final value to it after the call.
                if (e - 1 > s && (t[e - 1].Is("OUTPUT") || t[e - 1].Is("OUT"))) e--;
                string key = "";
                if (t[s].Kind == TK.Var && s + 1 < e && t[s + 1].IsOp("=")) { key = t[s].Text; s += 2; }
                if (t[s].Is("DEFAULT")) continue;
                object v = e - s == 1 && t[s].Kind == TK.Num ? (object)(t[s].Text.Contains(".") ? (object)double.Parse(t[s].Text, CultureInfo.InvariantCulture) : long.Parse(t[s].Text))
                         : Eval(t, s, e);
                args.Add(new KeyValuePair<string, object>(key, v));
            }
            CallProc(name, args);
            // The return status is always 0 here, since RETURN drops its value; SQL Server gives
            // the value the procedure returned.
            if (ret != null) Assign(ret, 0L);
        }

        void Nested(string sql, Dictionary<string, Var> vars)
        {
            Dictionary<string, Var> saved = scope;
            bool savedNocount = nocount;
            scope = vars;
            try { RunText(sql); }
            catch (Flow f) { if (f.Kind != "RETURN") throw; }
            finally { scope = saved; nocount = savedNocount; }
        }

        static object Arg(List<KeyValuePair<string, object>> args, int pos, string name)
        {
            foreach (var a in args) if (a.Key == name) return a.Value;
            int i = 0;
            foreach (var a in args) if (a.Key == "" && i++ == pos) return a.Value;
            return null;
        }

        void CallProc(string name, List<KeyValuePair<string, object>> args)
        {
            switch (name.ToLowerInvariant())
            {
                case "sp_executesql":
                    {
                        string sql = Convert.ToString(Arg(args, 0, "@stmt"));
                        string decl = Convert.ToString(Arg(args, 1, "@params") ?? "");
                        Dictionary<string, Var> vars = new Dictionary<string, Var>();
                        List<Token> dt = Lex(decl);
                        int pos = 0;
                        foreach (int[] p in SplitTop(dt, 0, dt.Count))
                        {
                            string pn = dt[p[0]].Text;
                            int e = p[1]; if (dt[e - 1].Is("OUTPUT") || dt[e - 1].Is("OUT")) e--;
                            string kind = CastKind(Text(dt, p[0] + 1, e));
                            object v = Arg(args, 2 + pos++, pn);
                            vars[pn] = new Var { Kind = kind, Value = Coerce(kind, v is DateTime ? SqlFunctions.FormatDate((DateTime)v) : v) };
                        }
                        Nested(sql, vars);
                        return;
                    }
                case "sp_databases":
                    sink.SendRows(Make(new[] { "DATABASE_NAME", "DATABASE_SIZE", "REMARKS" }, new[] { ColType.NVarChar, ColType.Int, ColType.NVarChar },
                        DatabaseNames().Select(n => new object[] { n, (int)(new FileInfo(DbFile(n)).Length / 1024), null })));
                    return;
                case "sp_tables":
                    {
                        string pattern = Convert.ToString(Arg(args, 0, "@table_name") ?? "%");
                        ResultSet rs = Query("SELECT " + Q(Database) + ", 'dbo', TABLE_NAME, TABLE_TYPE, NULL FROM INFORMATION_SCHEMA_TABLES WHERE TABLE_NAME LIKE " + Q(pattern) + " ORDER BY TABLE_NAME", null);
                        sink.SendRows(Make(new[] { "TABLE_QUALIFIER", "TABLE_OWNER", "TABLE_NAME", "TABLE_TYPE", "REMARKS" }, Enumerable.Repeat(ColType.NVarChar, 5).ToArray(), rs.Rows));
                        return;
                    }
                case "sp_columns":
                    {
                        string table = Convert.ToString(Arg(args, 0, "@table_name"));
                        string column = Convert.ToString(Arg(args, 3, "@column_name") ?? "%");
                        // PRECISION, LENGTH and SCALE are always 0 and RADIX always 10 here; SQL
                        // Server reports them per column type.
                        ResultSet rs = Query("SELECT " + Q(Database) + ", 'dbo', m.name, p.name, tsql_typeid(p.type), " +
                            "CASE WHEN p.pk = 1 AND p.type = 'INTEGER' THEN 'int identity' ELSE tsql_type_name(tsql_typeid(p.type)) END, " +
                            "0, 0, 0, 10, 1 - p.\"notnull\", p.cid + 1, CASE p.\"notnull\" WHEN 1 THEN 'NO' ELSE 'YES' END " +
                            "FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type IN ('table', 'view') AND m.name LIKE " + Q(table) +
                            " AND p.name LIKE " + Q(column) + " ORDER BY m.name, p.cid", null);
                        sink.SendRows(Make(new[] { "TABLE_QUALIFIER", "TABLE_OWNER", "TABLE_NAME", "COLUMN_NAME", "DATA_TYPE", "TYPE_NAME", "PRECISION", "LENGTH", "SCALE", "RADIX", "NULLABLE", "ORDINAL_POSITION", "IS_NULLABLE" },
                            new[] { ColType.NVarChar, ColType.NVarChar, ColType.NVarChar, ColType.NVarChar, ColType.SmallInt, ColType.NVarChar, ColType.Int, ColType.Int, ColType.SmallInt, ColType.SmallInt, ColType.SmallInt, ColType.Int, ColType.NVarChar }, rs.Rows));
                        return;
                    }
                case "sp_detach_db":
                case "sp_renamedb":
                    {
                        string db = Convert.ToString(Arg(args, 0, "@dbname"));
                        string file = DbFile(db);
                        if (file == null) throw new TSqlException(15010, "The database '" + db + "' does not exist. Supply a valid database name.", 16);
                        if (string.Equals(db, Database, StringComparison.OrdinalIgnoreCase)) throw new TSqlException(3703, "Cannot detach the database '" + db + "' because it is currently in use.");
                        // Both procedures rename the file here: sp_detach_db adds .detached, and
                        // sp_renamedb uses the new name. SQL Server leaves the physical files as
                        // they are in both cases.
                        string target = name.ToLowerInvariant() == "sp_renamedb" ? Path.Combine(Program.DataDir, Convert.ToString(Arg(args, 1, "@newname")) + ".mdf") : file + ".detached";
                        if (File.Exists(target)) throw new TSqlException(1801, "Database '" + Path.GetFileNameWithoutExtension(target) + "' already exists.");
                        foreach (string suffix in new[] { "-wal", "-shm" }) if (File.Exists(file + suffix)) File.Delete(file + suffix);
                        File.Move(file, target);
                        RefreshFiles();
                        return;
                    }
            }
            object text = Scalar("SELECT text FROM __objects WHERE type = 'P' AND name = " + Q(name));
            if (text == null || text is DBNull) throw new TSqlException(2812, "Could not find stored procedure '" + name + "'.");
            RunProc(name, (string)text, args);
        }

        void RunProc(string name, string text, List<KeyValuePair<string, object>> args)
        {
            List<Token> t = Lex(text);
            int k = t.FindIndex(x => x.Is("PROC") || x.Is("PROCEDURE"));
            int ps = SkipName(t, k + 1);
            int asAt = FindTop(t, ps, t.Count, x => x.Is("AS"));
            int pe = asAt;
            if (ps < pe && t[ps].IsOp("(") && Match(t, ps) == pe - 1) { ps++; pe--; }
            int we = FindTop(t, ps, pe, x => x.Is("WITH"));
            Dictionary<string, Var> vars = new Dictionary<string, Var>();
            int pos = 0;
            // Arguments past the declared parameters, and named ones that match none, are ignored
            // here; SQL Server rejects such a call.
            foreach (int[] p in SplitTop(t, ps, we))
            {
                string pn = t[p[0]].Text;
                int e = p[1];
                while (e > p[0] && (t[e - 1].Is("OUTPUT") || t[e - 1].Is("OUT") || t[e - 1].Is("READONLY"))) e--;
                int eq = FindTop(t, p[0] + 1, e, x => x.IsOp("="));
                string kind = CastKind(Text(t, p[0] + 1, eq));
                object v = Arg(args, pos++, pn);
                if (v == null)
                {
                    if (eq == e) throw new TSqlException(201, "Procedure or function '" + name + "' expects parameter '" + pn + "', which was not supplied.", 16, 4);
                    v = Eval(t, eq + 1, e);
                }
                vars[pn] = new Var { Kind = kind, Value = Coerce(kind, v) };
            }
            Dictionary<string, Var> saved = scope;
            bool savedNocount = nocount;
            int savedLimit = rowLimit;
            scope = vars;
            try
            {
                int i = asAt + 1;
                List<Stmt> body = new List<Stmt>();
                while (i < t.Count) { if (t[i].IsOp(";")) { i++; continue; } body.Add(Parse(t, ref i)); }
                foreach (Stmt st in body) Exec(t, st, text, false);
            }
            catch (Flow f) { if (f.Kind != "RETURN") throw; }
            finally { scope = saved; nocount = savedNocount; rowLimit = savedLimit; }
        }

        /// <summary>Id of an object of the current database by name (OBJECT_ID), or null.</summary>
        public object ObjectInfo(string name, bool byId, object id)
        {
            using (SqliteCommand cmd = new SqliteCommand(byId ? "SELECT xtype FROM sysobjects WHERE id = @k" : "SELECT id FROM sysobjects WHERE name = @k COLLATE NOCASE", conn))
            {
                cmd.Parameters.Add(new SqliteParameter("@k", byId ? id : name));
                return cmd.ExecuteScalar();
            }
        }

        static ResultSet Make(string[] names, ColType[] types, IEnumerable<object[]> rows)
        {
            ResultSet rs = new ResultSet { Names = names, Types = types, Scales = new int[names.Length] };
            rs.Rows.AddRange(rows);
            return rs;
        }

        // ---- SQLite access ----

        void Run(string sql)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, conn)) cmd.ExecuteNonQuery();
        }

        SqliteCommand Command(string sql)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            foreach (string v in used)
            {
                if (!scope.ContainsKey(v)) continue;
                object val = scope[v].Value;
                if (val is DateTime) val = SqlFunctions.FormatDate((DateTime)val);
                else if (val is bool) val = (bool)val ? 1L : 0L;
                else if (val is Guid) val = val.ToString().ToUpperInvariant();
                else if (val is decimal || val is float) val = Convert.ToDouble(val);
                cmd.Parameters.Add(new SqliteParameter(v, val ?? DBNull.Value));
            }
            used.Clear();
            return cmd;
        }

        long NonQuery(string sql)
        {
            SqliteCommand cmd = Command(sql);
            try { return cmd.ExecuteNonQuery(); }
            catch (SqliteException e) { throw Map(e); }
            finally { cmd.Dispose(); }
        }

        object Scalar(string sql)
        {
            ResultSet rs = Query(sql, null);
            return rs.Rows.Count > 0 ? rs.Rows[0][0] : null;
        }

        ResultSet Query(string sql, bool[] hints, bool limit = false)
        {
            SqliteCommand cmd = Command(sql);
            try
            {
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    int n = r.FieldCount;
                    ResultSet rs = new ResultSet { Names = new string[n], Types = new ColType[n], Scales = new int[n] };
                    string[] decl = new string[n];
                    for (int i = 0; i < n; i++) { rs.Names[i] = r.GetName(i); decl[i] = (r.GetDataTypeName(i) ?? "").ToLowerInvariant(); }
                    while (r.Read())
                    {
                        if (sink != null && sink.Attention) break;
                        object[] row = new object[n];
                        for (int i = 0; i < n; i++)
                        {
                            try { row[i] = r.GetValue(i); }
                            catch (FormatException) { row[i] = r.GetString(i); }
                        }
                        rs.Rows.Add(row);
                        if (limit && rowLimit > 0 && rs.Rows.Count >= rowLimit) break;
                    }
                    for (int i = 0; i < n; i++) Type(rs, i, decl[i], hints != null && i < hints.Length && hints[i]);
                    return rs;
                }
            }
            catch (SqliteException e) { throw Map(e); }
            finally { cmd.Dispose(); }
        }

        static void Type(ResultSet rs, int i, string decl, bool decimalHint)
        {
            Func<Func<object, bool>, bool> all = p => rs.Rows.All(row => row[i] is DBNull || row[i] == null || p(row[i]));
            ColType t;
            if (decl.StartsWith("bigint")) t = ColType.BigInt;
            else if (decl.StartsWith("smallint")) t = ColType.SmallInt;
            else if (decl.StartsWith("tinyint")) t = ColType.TinyInt;
            else if (decl.StartsWith("int")) t = all(v => v is long || v is int ? Convert.ToInt64(v) <= int.MaxValue && Convert.ToInt64(v) >= int.MinValue : !(v is string)) ? ColType.Int : ColType.BigInt;
            else if (decl == "bit") t = ColType.Bit;
            else if (decl.StartsWith("float") || decl.StartsWith("real") || decl.StartsWith("double")) t = ColType.Float;
            else if (decl.Contains("date") || decl.Contains("time")) t = ColType.DateTime;
            else if (decl.StartsWith("uniqueidentifier")) t = all(v => v is Guid) ? ColType.Guid : ColType.NVarChar;
            else if (decl.StartsWith("decimal") || decl.StartsWith("numeric") || decl.Contains("money"))
            {
                t = ColType.Decimal;
                int comma = decl.IndexOf(',');
                rs.Scales[i] = comma > 0 ? int.Parse(decl.Substring(comma + 1).TrimEnd(')', ' ')) : decl.Contains("money") ? 4 : 0;
            }
            else if (decl.Length > 0 && decl != "num" && decl != "") t = ColType.NVarChar;
            else if (rs.Rows.Count == 0 || all(v => false)) t = decimalHint ? ColType.Decimal : ColType.Int;
            else if (all(v => v is long || v is int)) t = decimalHint ? ColType.Decimal : all(v => Convert.ToInt64(v) <= int.MaxValue && Convert.ToInt64(v) >= int.MinValue) ? ColType.Int : ColType.BigInt;
            else if (all(v => v is long || v is int || v is double)) { t = decimalHint ? ColType.Decimal : ColType.Float; if (decimalHint) rs.Scales[i] = all(v => Math.Floor(Convert.ToDouble(v)) == Convert.ToDouble(v)) ? 0 : 10; }
            else if (all(v => v is DateTime || (v is string && SqlFunctions.IsCanonicalDate((string)v)))) t = ColType.DateTime;
            else if (all(v => v is bool)) t = ColType.Bit;
            else if (all(v => v is Guid)) t = ColType.Guid;
            else t = ColType.NVarChar;
            rs.Types[i] = t;
            foreach (object[] row in rs.Rows)
            {
                object v = row[i];
                if (v is DBNull || v == null) continue;
                if (t == ColType.DateTime && !(v is DateTime)) { object d = SqlFunctions.ParseDate(Convert.ToString(v, CultureInfo.InvariantCulture)); row[i] = d ?? DBNull.Value; }
                else if (t == ColType.NVarChar && v is byte[]) row[i] = Convert.ToBase64String((byte[])v);
                else if ((t == ColType.Int || t == ColType.BigInt || t == ColType.SmallInt || t == ColType.TinyInt) && !(v is long || v is int || v is short || v is byte))
                {
                    long l; double d;
                    row[i] = v is double ? (long)(double)v : v is bool ? ((bool)v ? 1L : 0L) : long.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), out l) ? l :
                             double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (object)(long)d : DBNull.Value;
                }
                else if ((t == ColType.Float || t == ColType.Decimal) && v is string)
                {
                    double d;
                    row[i] = double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (object)d : DBNull.Value;
                }
            }
        }

        static TSqlException Map(SqliteException e)
        {
            string m = e.Message;
            int at = m.LastIndexOf('\n');
            string msg = (at >= 0 ? m.Substring(at + 1) : m).Trim();
            Func<string, string> tail = p => msg.Substring(msg.IndexOf(p) + p.Length).Trim().Trim('"');
            if (msg.Contains("no such table:")) return new TSqlException(208, "Invalid object name '" + tail("no such table:").Replace("main.", "") + "'.");
            if (msg.Contains("no such column:")) return new TSqlException(207, "Invalid column name '" + tail("no such column:") + "'.");
            if (msg.Contains("no such function:")) return new TSqlException(195, "'" + tail("no such function:") + "' is not a recognized built-in function name.", 15);
            if (msg.Contains("already exists")) return new TSqlException(2714, "There is already an object named '" + msg.Split(' ').Skip(1).FirstOrDefault() + "' in the database.");
            if (msg.Contains("UNIQUE constraint failed")) return new TSqlException(2627, "Violation of UNIQUE KEY constraint. Cannot insert duplicate key: " + msg, 14);
            // The message always says INSERT and names no table; SQL Server names the table and
            // says UPDATE for an update.
            if (msg.Contains("NOT NULL constraint failed")) return new TSqlException(515, "Cannot insert the value NULL into column '" + tail("failed:") + "'; column does not allow nulls. INSERT fails.");
            if (msg.Contains("interrupt")) return new TSqlException(3621, "Operation cancelled by user.", 11);
            if (msg.Contains("syntax error")) return new TSqlException(102, "Incorrect syntax: " + msg, 15);
            return new TSqlException(50000, msg);
        }
    }
}

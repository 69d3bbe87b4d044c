// Stand-in for an Oracle 11g server: one SQLite file per database with the part of the data
// dictionary the product reads and changes:
// - SYS.AUD$ (the audit trail) and its view DBA_AUDIT_TRAIL (ACTION_NAME from AUDIT_ACTIONS);
// - V$VERSION, ALL_OBJECTS, DBA_USERS / ALL_USERS;
// - AUDIT / NOAUDIT statements (statement options by user, object options, ON DEFAULT) kept in
//   DBA_STMT_AUDIT_OPTS, DBA_OBJ_AUDIT_OPTS and ALL_DEF_AUDIT_OPTS.
// Oracle SQL is run as written, after three translations: the SYS. owner prefix is dropped,
// dictionary names holding $ or # are quoted, and TO_DATE is a registered function. Dates are
// kept as text 'yyyy-MM-dd HH:mm:ss', so they compare in time order.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
	internal static class Catalog
	{
		internal const string Version = "11.2.0.1.0";
		private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

		// Before Schema, which uses it.
		private static readonly string[] OptionColumns = { "ALT", "AUD", "COM", "DEL", "GRA", "IND", "INS", "LOC", "REN", "SEL", "UPD", "REF", "EXE", "CRE", "REA", "WRI", "FBK" };

		/// <summary>
		/// DBA_AUDIT_TRAIL gives a fixed NULL for SYS_PRIVILEGE, ADMIN_OPTION, AUDIT_OPTION,
		/// PRIV_USED and ECONTEXT_ID; Oracle fills them where they apply.
		/// </summary>
		private static readonly string[] Schema =
		{
			"CREATE TABLE \"AUD$\" (SESSIONID NUMBER NOT NULL, ENTRYID NUMBER NOT NULL, STATEMENT NUMBER NOT NULL, \"TIMESTAMP#\" DATE," +
			" USERID VARCHAR2(30), USERHOST VARCHAR2(128), TERMINAL VARCHAR2(255), \"ACTION#\" NUMBER NOT NULL, RETURNCODE NUMBER NOT NULL," +
			" \"OBJ$CREATOR\" VARCHAR2(30), \"OBJ$NAME\" VARCHAR2(128), \"AUTH$PRIVILEGES\" VARCHAR2(16), \"AUTH$GRANTEE\" VARCHAR2(30)," +
			" \"NEW$OWNER\" VARCHAR2(30), \"NEW$NAME\" VARCHAR2(128), \"SES$ACTIONS\" VARCHAR2(19), \"LOGOFF$LREAD\" NUMBER, \"LOGOFF$PREAD\" NUMBER," +
			" \"LOGOFF$LWRITE\" NUMBER, \"LOGOFF$DEAD\" NUMBER, \"LOGOFF$TIME\" DATE, \"COMMENT$TEXT\" VARCHAR2(4000), CLIENTID VARCHAR2(64)," +
			" SPARE1 VARCHAR2(255), SESSIONCPU NUMBER, \"NTIMESTAMP#\" DATE, \"PROXY$SID\" NUMBER, \"USER$GUID\" VARCHAR2(32), \"INSTANCE#\" NUMBER," +
			" \"PROCESS#\" VARCHAR2(16), XID VARCHAR2(16), SCN NUMBER, DBID NUMBER, SQLBIND VARCHAR2(4000), SQLTEXT VARCHAR2(4000), \"OBJ$EDITION\" VARCHAR2(30))",
			"CREATE TABLE AUDIT_ACTIONS (ACTION NUMBER NOT NULL, NAME VARCHAR2(28) NOT NULL)",
			"CREATE VIEW DBA_AUDIT_TRAIL AS SELECT a.SPARE1 AS OS_USERNAME, a.USERID AS USERNAME, a.USERHOST AS USERHOST, a.TERMINAL AS TERMINAL," +
			" a.\"TIMESTAMP#\" AS \"TIMESTAMP\", a.\"OBJ$CREATOR\" AS OWNER, a.\"OBJ$NAME\" AS OBJ_NAME, a.\"ACTION#\" AS ACTION, act.NAME AS ACTION_NAME," +
			" a.\"NEW$OWNER\" AS NEW_OWNER, a.\"NEW$NAME\" AS NEW_NAME, a.\"AUTH$PRIVILEGES\" AS OBJ_PRIVILEGE, NULL AS SYS_PRIVILEGE, NULL AS ADMIN_OPTION," +
			" a.\"AUTH$GRANTEE\" AS GRANTEE, NULL AS AUDIT_OPTION, a.\"SES$ACTIONS\" AS SES_ACTIONS, a.\"LOGOFF$TIME\" AS LOGOFF_TIME," +
			" a.\"LOGOFF$LREAD\" AS LOGOFF_LREAD, a.\"LOGOFF$PREAD\" AS LOGOFF_PREAD, a.\"LOGOFF$LWRITE\" AS LOGOFF_LWRITE, a.\"LOGOFF$DEAD\" AS LOGOFF_DLOCK," +
			" a.\"COMMENT$TEXT\" AS COMMENT_TEXT, a.SESSIONID AS SESSIONID, a.ENTRYID AS ENTRYID, a.STATEMENT AS STATEMENTID, a.RETURNCODE AS RETURNCODE," +
			" NULL AS PRIV_USED, a.CLIENTID AS CLIENT_ID, NULL AS ECONTEXT_ID, a.SESSIONCPU AS SESSION_CPU, a.\"NTIMESTAMP#\" AS EXTENDED_TIMESTAMP," +
			" a.\"PROXY$SID\" AS PROXY_SESSIONID, a.\"USER$GUID\" AS GLOBAL_UID, a.\"INSTANCE#\" AS INSTANCE_NUMBER, a.\"PROCESS#\" AS OS_PROCESS," +
			" a.XID AS TRANSACTIONID, a.SCN AS SCN, a.SQLBIND AS SQL_BIND, a.SQLTEXT AS SQL_TEXT, a.\"OBJ$EDITION\" AS OBJ_EDITION_NAME, a.DBID AS DBID" +
			" FROM \"AUD$\" a LEFT JOIN AUDIT_ACTIONS act ON act.ACTION = a.\"ACTION#\"",
			"CREATE TABLE \"V$VERSION\" (BANNER VARCHAR2(80))",
			"CREATE TABLE DBA_USERS (USERNAME VARCHAR2(30) NOT NULL PRIMARY KEY, USER_ID NUMBER NOT NULL, PASSWORD VARCHAR2(30), ACCOUNT_STATUS VARCHAR2(32), CREATED DATE)",
			"CREATE VIEW ALL_USERS AS SELECT USERNAME, USER_ID, CREATED FROM DBA_USERS",
			"CREATE TABLE ALL_OBJECTS (OWNER VARCHAR2(30) NOT NULL, OBJECT_NAME VARCHAR2(30) NOT NULL, SUBOBJECT_NAME VARCHAR2(30), OBJECT_ID NUMBER," +
			" DATA_OBJECT_ID NUMBER, OBJECT_TYPE VARCHAR2(19), CREATED DATE, LAST_DDL_TIME DATE, STATUS VARCHAR2(7))",
			"CREATE TABLE STMT_AUDIT_OPTS (USER_NAME VARCHAR2(30), PROXY_NAME VARCHAR2(30), AUDIT_OPTION VARCHAR2(40) NOT NULL, SUCCESS VARCHAR2(10), FAILURE VARCHAR2(10))",
			"CREATE VIEW DBA_STMT_AUDIT_OPTS AS SELECT USER_NAME, PROXY_NAME, AUDIT_OPTION, SUCCESS, FAILURE FROM STMT_AUDIT_OPTS",
			"CREATE TABLE OBJ_AUDIT_OPTS (OWNER VARCHAR2(30), OBJECT_NAME VARCHAR2(30) NOT NULL, ALT VARCHAR2(3), AUD VARCHAR2(3), COM VARCHAR2(3)," +
			" DEL VARCHAR2(3), GRA VARCHAR2(3), IND VARCHAR2(3), INS VARCHAR2(3), LOC VARCHAR2(3), REN VARCHAR2(3), SEL VARCHAR2(3), UPD VARCHAR2(3)," +
			" REF VARCHAR2(3), EXE VARCHAR2(3), CRE VARCHAR2(3), REA VARCHAR2(3), WRI VARCHAR2(3), FBK VARCHAR2(3))",
			"CREATE VIEW DBA_OBJ_AUDIT_OPTS AS SELECT o.OWNER AS OWNER, o.OBJECT_NAME AS OBJECT_NAME, o.OBJECT_TYPE AS OBJECT_TYPE" + OptColumns("x") +
			" FROM ALL_OBJECTS o LEFT JOIN OBJ_AUDIT_OPTS x ON x.OWNER = o.OWNER AND x.OBJECT_NAME = o.OBJECT_NAME" +
			" WHERE o.OBJECT_TYPE IN ('TABLE', 'VIEW', 'SEQUENCE', 'PROCEDURE', 'FUNCTION', 'PACKAGE', 'DIRECTORY', 'TYPE', 'LIBRARY')",
			"CREATE VIEW ALL_DEF_AUDIT_OPTS AS SELECT" + OptColumns("x").Substring(1) + " FROM (SELECT 1) LEFT JOIN OBJ_AUDIT_OPTS x ON x.OWNER IS NULL AND x.OBJECT_NAME = 'DEFAULT'",
		};

		// Object audit options and their columns ("ALL" sets every one).
		private static readonly Dictionary<string, string> ObjectOptions = new Dictionary<string, string>
		{
			{ "ALTER", "ALT" }, { "AUDIT", "AUD" }, { "COMMENT", "COM" }, { "DELETE", "DEL" }, { "GRANT", "GRA" }, { "INDEX", "IND" },
			{ "INSERT", "INS" }, { "LOCK", "LOC" }, { "RENAME", "REN" }, { "SELECT", "SEL" }, { "UPDATE", "UPD" }, { "REFERENCES", "REF" },
			{ "EXECUTE", "EXE" }, { "READ", "REA" }, { "WRITE", "WRI" }, { "FLASHBACK", "FBK" },
		};

		private static readonly object createLock = new object();

		static Catalog()
		{
			SqliteFunction.RegisterFunction(typeof(ToDate));
		}

		private static string OptColumns(string alias)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string c in OptionColumns)
				sb.AppendFormat(", COALESCE({0}.{1}, '-/-') AS {1}", alias, c);
			return sb.ToString();
		}

		/// <summary>Opens the database file, making it with its dictionary when it does not exist yet.</summary>
		internal static SqliteConnection Open(string file, string user, string password)
		{
			file = Path.GetFullPath(file);
			lock (createLock)
			{
				bool isNew = !File.Exists(file);
				if (isNew)
					Directory.CreateDirectory(Path.GetDirectoryName(file));
				SqliteConnection db = new SqliteConnection("Data Source=" + file + ";Version=3");
				db.Open();
				Run(db, "PRAGMA busy_timeout=30000");
				if (isNew)
				{
					try { Create(db, user, password); }
					catch (Exception)
					{
						db.Close();
						File.Delete(file);
						throw;
					}
				}
				return db;
			}
		}

		private static void Create(SqliteConnection db, string user, string password)
		{
			using (SqliteTransaction t = db.BeginTransaction())
			{
				foreach (string sql in Schema)
					Run(db, sql);
				// Only these codes are named, so any other ACTION# gets a NULL ACTION_NAME;
				// Oracle's AUDIT_ACTIONS names every action.
				int[] codes = { 0, 1, 2, 3, 6, 7, 12, 15, 17, 18, 43, 44, 45, 47, 51, 53, 100, 101, 102, 103, 104, 105, 108, 109, 114, 115 };
				string[] names = { "UNKNOWN", "CREATE TABLE", "INSERT", "SELECT", "UPDATE", "DELETE", "DROP TABLE", "ALTER TABLE", "GRANT OBJECT",
					"REVOKE OBJECT", "ALTER USER", "COMMIT", "ROLLBACK", "PL/SQL EXECUTE", "CREATE USER", "DROP USER", "LOGON", "LOGOFF",
					"LOGOFF BY CLEANUP", "SESSION REC", "SYSTEM AUDIT", "SYSTEM NOAUDIT", "SYSTEM GRANT", "SYSTEM REVOKE", "GRANT ROLE", "REVOKE ROLE" };
				for (int i = 0; i < codes.Length; i++)
					Run(db, "INSERT INTO AUDIT_ACTIONS (ACTION, NAME) VALUES (@p0, @p1)", codes[i], names[i]);
				foreach (string banner in new[] {
					"Oracle Database 11g Enterprise Edition Release " + Version + " - 64bit Production", "PL/SQL Release " + Version + " - Production",
					"CORE\t" + Version + "\tProduction", "TNS for Linux: Version " + Version + " - Production", "NLSRTL Version " + Version + " - Production" })
					Run(db, "INSERT INTO \"V$VERSION\" (BANNER) VALUES (@p0)", banner);
				string now = DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture);
				// SYS and SYSTEM keep a NULL password unless the file is made for one of them, and
				// CheckLogin refuses a NULL password; in Oracle both accounts have passwords.
				Run(db, "INSERT INTO DBA_USERS (USERNAME, USER_ID, PASSWORD, ACCOUNT_STATUS, CREATED) VALUES ('SYS', 0, NULL, 'OPEN', @p0)", now);
				Run(db, "INSERT INTO DBA_USERS (USERNAME, USER_ID, PASSWORD, ACCOUNT_STATUS, CREATED) VALUES ('SYSTEM', 5, NULL, 'OPEN', @p0)", now);
				if (!string.IsNullOrEmpty(user) && user != "/" && user.ToUpperInvariant() != "SYS" && user.ToUpperInvariant() != "SYSTEM")
					Run(db, "INSERT INTO DBA_USERS (USERNAME, USER_ID, PASSWORD, ACCOUNT_STATUS, CREATED) VALUES (@p0, 100, @p1, 'OPEN', @p2)", user.ToUpperInvariant(), password, now);
				else if (!string.IsNullOrEmpty(user) && user != "/")
					Run(db, "UPDATE DBA_USERS SET PASSWORD = @p1 WHERE USERNAME = @p0", user.ToUpperInvariant(), password);
				int id = 1;
				foreach (string name in new[] { "AUD$", "AUDIT_ACTIONS" })
					Run(db, "INSERT INTO ALL_OBJECTS (OWNER, OBJECT_NAME, OBJECT_ID, OBJECT_TYPE, CREATED, LAST_DDL_TIME, STATUS) VALUES ('SYS', @p0, @p1, 'TABLE', @p2, @p2, 'VALID')", name, id++, now);
				foreach (string name in new[] { "DBA_AUDIT_TRAIL", "ALL_USERS", "DBA_USERS", "ALL_OBJECTS", "DBA_STMT_AUDIT_OPTS", "DBA_OBJ_AUDIT_OPTS", "ALL_DEF_AUDIT_OPTS", "V_$VERSION" })
					Run(db, "INSERT INTO ALL_OBJECTS (OWNER, OBJECT_NAME, OBJECT_ID, OBJECT_TYPE, CREATED, LAST_DDL_TIME, STATUS) VALUES ('SYS', @p0, @p1, 'VIEW', @p2, @p2, 'VALID')", name, id++, now);
				t.Commit();
			}
		}

		internal static bool CheckLogin(SqliteConnection db, string user, string password)
		{
			// The name is matched as given, though Create stores it upper-cased; Oracle folds an
			// unquoted user name to upper case.
			using (SqliteCommand c = Command(db, "SELECT PASSWORD FROM DBA_USERS WHERE USERNAME = @p0 AND ACCOUNT_STATUS = 'OPEN'", user))
			{
				object stored = c.ExecuteScalar();
				return stored != null && !(stored is DBNull) && (string)stored == password;
			}
		}

		/// <summary>The product's SQL for SQLite: no SYS. prefix, $ and # names quoted (string literals untouched).</summary>
		internal static string Translate(string sql)
		{
			string[] parts = sql.Split('\'');
			for (int i = 0; i < parts.Length; i += 2)
			{
				parts[i] = Regex.Replace(parts[i], @"(?<![\w$#""])SYS\.", "", RegexOptions.IgnoreCase);
				parts[i] = Regex.Replace(parts[i], @"(?<![\w$#""])([A-Za-z_][A-Za-z0-9_]*[$#][A-Za-z0-9_$#]*)", "\"$1\"");
			}
			return string.Join("'", parts);
		}

		/// <summary>NUMBER, DATE or VARCHAR2 from a column's declared SQLite type.</summary>
		internal static string Kind(string declared)
		{
			string d = (declared ?? "").ToUpperInvariant();
			if (d.Contains("DATE") || d.Contains("TIME"))
				return "DATE";
			if (d.Contains("NUMBER") || d.Contains("INT") || d.Contains("REAL") || d.Contains("DEC") || d.Contains("FLOAT") || d.Contains("NUMERIC"))
				return "NUMBER";
			return "VARCHAR2";
		}

		internal static DateTime ParseDate(string text)
		{
			DateTime d;
			return DateTime.TryParseExact(text, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.Parse(text, CultureInfo.InvariantCulture);
		}

		internal static bool IsAuditStatement(string sql)
		{
			return Regex.IsMatch(sql, @"^\s*(NO)?AUDIT\s", RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// AUDIT ops [ON obj|DEFAULT] [BY user] [BY ACCESS|SESSION] [WHENEVER [NOT] SUCCESSFUL], and NOAUDIT
		/// without the BY ACCESS|SESSION part.
		/// </summary>
		internal static void ExecuteAudit(SqliteConnection db, string sql, string currentUser)
		{
			Match m = Regex.Match(sql.Trim(), @"^(?<verb>NOAUDIT|AUDIT)\s+(?<ops>.+?)(\s+ON\s+(?<obj>[A-Za-z0-9_$#.]+))?(\s+BY\s+(?!ACCESS\b|SESSION\b)(?<user>[A-Za-z0-9_$#]+))?" +
				@"(\s+BY\s+(?<mode>ACCESS|SESSION))?(?<w>\s+WHENEVER\s+(?<not>NOT\s+)?SUCCESSFUL)?\s*$", RegexOptions.IgnoreCase);
			if (!m.Success)
				throw new OracleStandInException("ORA-00905: missing keyword");
			bool add = m.Groups["verb"].Value.ToUpperInvariant() == "AUDIT";
			if (!add && m.Groups["mode"].Success)
				throw new OracleStandInException("ORA-00933: SQL command not properly ended");
			string mode = add ? "BY " + (m.Groups["mode"].Success ? m.Groups["mode"].Value.ToUpperInvariant() : "SESSION") : "NOT SET";
			// No WHENEVER clause: both outcomes.
			bool success = !m.Groups["w"].Success || !m.Groups["not"].Success;
			bool failure = !m.Groups["w"].Success || m.Groups["not"].Success;
			List<string> ops = new List<string>();
			foreach (string op in m.Groups["ops"].Value.Split(','))
				ops.Add(Regex.Replace(op.Trim().ToUpperInvariant(), @"\s+", " "));

			using (SqliteTransaction t = db.BeginTransaction())
			{
				if (m.Groups["obj"].Success)
					AuditObject(db, m.Groups["obj"].Value.ToUpperInvariant(), currentUser, ops, add ? mode.Substring(3, 1) : "-", success, failure);
				else
				{
					string user = m.Groups["user"].Success ? m.Groups["user"].Value.ToUpperInvariant() : null;
					if (user != null && Scalar(db, "SELECT COUNT(*) FROM DBA_USERS WHERE USERNAME = @p0", user) == 0)
						throw new OracleStandInException("ORA-01918: user '" + user + "' does not exist");
					// Any text passes as a statement option here; Oracle rejects an unknown one
					// with ORA-00956.
					foreach (string op in ops)
						AuditStatement(db, user, op, mode, success, failure);
				}
				t.Commit();
			}
		}

		private static void AuditStatement(SqliteConnection db, string user, string option, string mode, bool success, bool failure)
		{
			const string match = "((USER_NAME IS NULL AND @p0 IS NULL) OR USER_NAME = @p0) AND AUDIT_OPTION = @p1";
			if (Scalar(db, "SELECT COUNT(*) FROM STMT_AUDIT_OPTS WHERE " + match, user, option) == 0)
			{
				if (mode == "NOT SET")
					return;
				Run(db, "INSERT INTO STMT_AUDIT_OPTS (USER_NAME, AUDIT_OPTION, SUCCESS, FAILURE) VALUES (@p0, @p1, 'NOT SET', 'NOT SET')", user, option);
			}
			if (success)
				Run(db, "UPDATE STMT_AUDIT_OPTS SET SUCCESS = @p2 WHERE " + match, user, option, mode);
			if (failure)
				Run(db, "UPDATE STMT_AUDIT_OPTS SET FAILURE = @p2 WHERE " + match, user, option, mode);
			Run(db, "DELETE FROM STMT_AUDIT_OPTS WHERE " + match + " AND SUCCESS = 'NOT SET' AND FAILURE = 'NOT SET'", user, option);
		}

		/// <summary>Object options are "success/failure" with A (by access), S (by session) or - (not set).</summary>
		private static void AuditObject(SqliteConnection db, string objectName, string currentUser, List<string> ops, string flag, bool success, bool failure)
		{
			string owner = null, name = "DEFAULT";
			if (objectName != "DEFAULT")
			{
				int dot = objectName.IndexOf('.');
				owner = dot > 0 ? objectName.Substring(0, dot) : currentUser;
				name = dot > 0 ? objectName.Substring(dot + 1) : objectName;
				if (Scalar(db, "SELECT COUNT(*) FROM ALL_OBJECTS WHERE OWNER = @p0 AND OBJECT_NAME = @p1", owner, name) == 0)
					throw new OracleStandInException("ORA-00942: table or view does not exist");
			}
			List<string> columns = new List<string>();
			foreach (string op in ops)
			{
				if (op == "ALL")
					columns.AddRange(ObjectOptions.Values);
				else if (ObjectOptions.ContainsKey(op))
					columns.Add(ObjectOptions[op]);
				else
					throw new OracleStandInException("ORA-00956: missing or invalid auditing option");
			}
			const string match = "((OWNER IS NULL AND @p0 IS NULL) OR OWNER = @p0) AND OBJECT_NAME = @p1";
			if (Scalar(db, "SELECT COUNT(*) FROM OBJ_AUDIT_OPTS WHERE " + match, owner, name) == 0)
				Run(db, "INSERT INTO OBJ_AUDIT_OPTS (OWNER, OBJECT_NAME) VALUES (@p0, @p1)", owner, name);
			foreach (string column in columns)
			{
				string current = Convert.ToString(Command(db, "SELECT COALESCE(" + column + ", '-/-') FROM OBJ_AUDIT_OPTS WHERE " + match, owner, name).ExecuteScalar());
				string value = (success ? flag : current.Substring(0, 1)) + "/" + (failure ? flag : current.Substring(2, 1));
				Run(db, "UPDATE OBJ_AUDIT_OPTS SET " + column + " = @p2 WHERE " + match, owner, name, value);
			}
		}

		private static SqliteCommand Command(SqliteConnection db, string sql, params object[] values)
		{
			SqliteCommand c = new SqliteCommand(sql, db);
			for (int i = 0; i < values.Length; i++)
				c.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
			return c;
		}

		private static void Run(SqliteConnection db, string sql, params object[] values)
		{
			using (SqliteCommand c = Command(db, sql, values))
				c.ExecuteNonQuery();
		}

		private static long Scalar(SqliteConnection db, string sql, params object[] values)
		{
			using (SqliteCommand c = Command(db, sql, values))
				return Convert.ToInt64(c.ExecuteScalar());
		}

		/// <summary>TO_DATE(text, format) with Oracle's format elements (YYYY MM DD HH24 HH MI SS).</summary>
		[SqliteFunction(Name = "TO_DATE", Arguments = 2, FuncType = FunctionType.Scalar)]
		private class ToDate : SqliteFunction
		{
			/// <summary>
			/// Only the two-argument form is registered, and the parse is exact; Oracle also takes
			/// TO_DATE with one or three arguments.
			/// </summary>
			public override object Invoke(object[] args)
			{
				if (args[0] == null || args[0] is DBNull)
					return DBNull.Value;
				// HH is left as .NET's 24-hour HH, whereas Oracle reads HH as a 12-hour clock.
				string format = Convert.ToString(args[1], CultureInfo.InvariantCulture).ToUpperInvariant()
					.Replace("YYYY", "yyyy").Replace("DD", "dd").Replace("HH24", "HH").Replace("MI", "mm").Replace("SS", "ss");
				DateTime d;
				if (!DateTime.TryParseExact(Convert.ToString(args[0], CultureInfo.InvariantCulture), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
					throw new OracleStandInException("ORA-01861: literal does not match format string");
				return d.ToString(DateFormat, CultureInfo.InvariantCulture);
			}
		}
	}
}

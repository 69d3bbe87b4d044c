// Stand-in for Microsoft SQL Server: one client connection speaking TDS 7.x (PRELOGIN without
// encryption, LOGIN7 with SQL authentication, SQLBatch, RPC, attention, transaction manager).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    enum ColType { Int, BigInt, SmallInt, TinyInt, Bit, Float, DateTime, NVarChar, Guid, Decimal }

    class ResultSet
    {
        public string[] Names;
        public ColType[] Types;
        public int[] Scales;
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>An error SQL Server would report: number, state, class, message.</summary>
    class TSqlException : Exception
    {
        public int Number; public byte Class; public byte State;
        public TSqlException(int number, string message, byte cls = 16, byte state = 1) : base(message) { Number = number; Class = cls; State = state; }
    }

    class TdsSession
    {
        const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        static int nextSpid = 51;

        readonly TcpClient client;
        readonly Stream stream;
        readonly BlockingCollection<Tuple<byte, byte, byte[]>> inbox = new BlockingCollection<Tuple<byte, byte, byte[]>>();
        readonly MemoryStream outBuf = new MemoryStream();
        readonly int spid = nextSpid++;
        int packetSize = 4096;
        Engine engine;
        volatile bool attention;
        bool inProc;
        string loginDb;

        public TdsSession(TcpClient c) { client = c; stream = c.GetStream(); }

        public void Run()
        {
            System.Threading.Thread reader = new System.Threading.Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();
            try
            {
                foreach (var msg in inbox.GetConsumingEnumerable())
                {
                    if ((msg.Item2 & 0x08) != 0 && engine != null && loginDb != null) // RESETCONNECTION
                        engine.Reset(loginDb);
                    switch (msg.Item1)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: if (!Login(msg.Item3)) { Flush(); return; } break;
                        case 0x01: Batch(msg.Item3); break;
                        case 0x03: Rpc(msg.Item3); break;
                        case 0x0E: TransactionManager(msg.Item3); break;
                        case 0x06: attention = false; Done(DONE, 0x20, 0, false); break;
                    }
                    Flush();
                }
            }
            catch (Exception e) { Console.Error.WriteLine("session " + spid + ": " + e.Message); }
            finally { if (engine != null) engine.Close(); client.Close(); }
        }

        void ReadLoop()
        {
            try
            {
                byte[] hdr = new byte[8];
                MemoryStream msg = new MemoryStream();
                while (true)
                {
                    ReadFull(hdr, 8);
                    int len = (hdr[2] << 8) | hdr[3];
                    byte[] body = new byte[len - 8];
                    ReadFull(body, body.Length);
                    msg.Write(body, 0, body.Length);
                    if ((hdr[1] & 0x01) == 0) continue;
                    // Mono's managed SqlClient sends attention only once the response is read (dotnet/SqlClient#109)
                    if (hdr[0] == 0x06) attention = true;
                    inbox.Add(Tuple.Create(hdr[0], hdr[1], msg.ToArray()));
                    msg = new MemoryStream();
                }
            }
            catch (Exception) { }
            inbox.CompleteAdding();
        }

        void ReadFull(byte[] b, int n)
        {
            for (int o = 0; o < n;)
            {
                int r = stream.Read(b, o, n - o);
                if (r <= 0) throw new EndOfStreamException();
                o += r;
            }
        }

        // ---- requests ----

        void PreLogin()
        {
            // options: VERSION, ENCRYPTION (NOT_SUP), INSTOPT, THREADID, MARS (off)
            byte[][] data = { new byte[] { 10, 50, 0x06, 0x40, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            // The client's PRELOGIN options are never read and the reply always says encryption is
            // not supported, while SQL Server settles encryption from the client's request.
            int offset = data.Length * 5 + 1;
            MemoryStream m = new MemoryStream();
            for (int i = 0; i < data.Length; i++)
            {
                m.WriteByte((byte)i); m.WriteByte((byte)(offset >> 8)); m.WriteByte((byte)offset);
                m.WriteByte(0); m.WriteByte((byte)data[i].Length);
                offset += data[i].Length;
            }
            m.WriteByte(0xFF);
            foreach (byte[] d in data) m.Write(d, 0, d.Length);
            byte[] b = m.ToArray();
            outBuf.Write(b, 0, b.Length);
        }

        bool Login(byte[] p)
        {
            Func<int, string> field = at =>
            {
                int off = BitConverter.ToUInt16(p, at), cch = BitConverter.ToUInt16(p, at + 2);
                return Encoding.Unicode.GetString(p, off, cch * 2);
            };
            int requested = BitConverter.ToInt32(p, 8);
            if (requested >= 512 && requested <= 32767) packetSize = requested;
            uint tdsVersion = BitConverter.ToUInt32(p, 4);
            string user = field(40);
            int pwOff = BitConverter.ToUInt16(p, 44), pwLen = BitConverter.ToUInt16(p, 46) * 2;
            byte[] pw = new byte[pwLen];
            for (int i = 0; i < pwLen; i++) { int x = p[pwOff + i] ^ 0xA5; pw[i] = (byte)(((x & 0x0F) << 4) | (x >> 4)); }
            string password = Encoding.Unicode.GetString(pw);
            string db = field(68);
            if (db.Length == 0) db = "master";

            if (!string.Equals(user, Program.User, StringComparison.OrdinalIgnoreCase) || password != Program.Password)
            {
                Error(new TSqlException(18456, "Login failed for user '" + user + "'.", 14, 1));
                Done(DONE, 0x02, 0, false);
                return false;
            }
            if (!Engine.DatabaseExists(db))
            {
                Error(new TSqlException(4060, "Cannot open database \"" + db + "\" requested by the login. The login failed.", 11, 1));
                Error(new TSqlException(18456, "Login failed for user '" + user + "'.", 14, 1));
                Done(DONE, 0x02, 0, false);
                return false;
            }
            engine = new Engine(db);
            loginDb = db;
            EnvChange(1, db, "master");
            BeginToken(0xE3); Tok.WriteByte(7); Tok.WriteByte(5); Tok.Write(Collation, 0, 5); Tok.WriteByte(0); EndToken();
            EnvChange(2, "us_english", "");
            // LOGINACK
            BeginToken(0xAD);
            Tok.WriteByte(1);
            // A client asking for TDS 7.1 or 7.2 gets a 7.3 acknowledgement here, whereas SQL
            // Server acknowledges the lower of the client's version and its own.
            uint v = tdsVersion >= 0x74000004 || tdsVersion < 0x70000000 ? 0x74000004u : 0x730B0003u;
            Tok.WriteByte((byte)(v >> 24)); Tok.WriteByte((byte)(v >> 16)); Tok.WriteByte((byte)(v >> 8)); Tok.WriteByte((byte)v);
            BVarChar("Microsoft SQL Server");
            Tok.WriteByte(10); Tok.WriteByte(50); Tok.WriteByte(0x06); Tok.WriteByte(0x40);
            EndToken();
            EnvChange(4, packetSize.ToString(), packetSize.ToString());
            Done(DONE, 0, 0, false);
            return true;
        }

        void Batch(byte[] p)
        {
            int start = BitConverter.ToInt32(p, 0); // ALL_HEADERS
            string sql = Encoding.Unicode.GetString(p, start, p.Length - start);
            inProc = false;
            Execute(() => engine.ExecuteBatch(sql, null, this));
            Done(DONE, 0, 0, false);
        }

        void Rpc(byte[] p)
        {
            int pos = BitConverter.ToInt32(p, 0);
            while (pos < p.Length)
            {
                string name;
                int nameLen = BitConverter.ToUInt16(p, pos); pos += 2;
                if (nameLen == 0xFFFF)
                {
                    int id = BitConverter.ToUInt16(p, pos); pos += 2;
                    // Only ids 10, 11 and 13 get a name. The other well-known ids, such as the
                    // cursor procedures, become "proc" plus the number, which SQL Server would run
                    // as those procedures.
                    name = id == 10 ? "sp_executesql" : id == 11 ? "sp_prepare" : id == 13 ? "sp_execute" : "proc" + id;
                }
                else { name = Encoding.Unicode.GetString(p, pos, nameLen * 2); pos += nameLen * 2; }
                pos += 2; // option flags
                List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();
                while (pos < p.Length && p[pos] != 0x80 && p[pos] != 0xFF && p[pos] != 0xFE)
                {
                    int nl = p[pos++];
                    string pname = Encoding.Unicode.GetString(p, pos, nl * 2); pos += nl * 2;
                    pos++; // status flags
                    object value = ReadParam(p, ref pos);
                    args.Add(new KeyValuePair<string, object>(pname, value));
                }
                inProc = true;
                bool ok = Execute(() => engine.ExecuteProc(name, args, this));
                BeginToken(0x79); Tok.Write(BitConverter.GetBytes(ok ? 0 : -6), 0, 4); EndToken(false);
                Done(DONEPROC, ok ? 0 : 0x02, 0, false);
                if (pos < p.Length) pos++; // batch separator
            }
        }

        void TransactionManager(byte[] p)
        {
            int pos = BitConverter.ToInt32(p, 0);
            int req = BitConverter.ToUInt16(p, pos);
            byte[] desc = BitConverter.GetBytes((long)spid);
            Execute(() =>
            {
                // Only begin, commit and rollback do anything. Other requests, such as a save
                // point, still get a plain DONE, and the begin request's isolation level and name
                // are never read.
                if (req == 5) { engine.Transaction("BEGIN"); EnvChangeBytes(8, desc, new byte[0]); }
                else if (req == 7) { engine.Transaction("COMMIT"); EnvChangeBytes(9, new byte[0], desc); }
                else if (req == 8) { engine.Transaction("ROLLBACK"); EnvChangeBytes(10, new byte[0], desc); }
            });
            Done(DONE, 0, 0, false);
        }

        bool Execute(Action a)
        {
            try { a(); return true; }
            catch (TSqlException e) { if (!attention) { Error(e); Done(inProc ? DONEINPROC : DONE, 0x03, 0, false); } }
            catch (Exception e) { if (!attention) { Error(new TSqlException(50000, e.Message)); Done(inProc ? DONEINPROC : DONE, 0x03, 0, false); } }
            return false;
        }

        static object ReadParam(byte[] p, ref int pos)
        {
            byte type = p[pos++];
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x24: case 0x6E:
                    {
                        pos++; // max length
                        int len = p[pos++];
                        if (len == 0) return DBNull.Value;
                        object v;
                        if (type == 0x26) v = len == 1 ? p[pos] : len == 2 ? BitConverter.ToInt16(p, pos) : len == 4 ? (object)BitConverter.ToInt32(p, pos) : BitConverter.ToInt64(p, pos);
                        else if (type == 0x68) v = p[pos] != 0;
                        else if (type == 0x6D) v = len == 4 ? BitConverter.ToSingle(p, pos) : BitConverter.ToDouble(p, pos);
                        else if (type == 0x6E) v = len == 4 ? BitConverter.ToInt32(p, pos) / 10000m : ((long)BitConverter.ToInt32(p, pos) << 32 | BitConverter.ToUInt32(p, pos + 4)) / 10000m;
                        else if (type == 0x24) { byte[] g = new byte[16]; Array.Copy(p, pos, g, 0, 16); v = new Guid(g); }
                        else if (len == 4) v = new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(p, pos)).AddMinutes(BitConverter.ToUInt16(p, pos + 2));
                        else v = new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(p, pos)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(p, pos + 4) * 10 / 3.0));
                        pos += len;
                        return v;
                    }
                case 0x6A: case 0x6C:
                    {
                        pos++; pos++; int scale = p[pos++];
                        int len = p[pos++];
                        if (len == 0) return DBNull.Value;
                        bool positive = p[pos] == 1;
                        byte[] mag = new byte[16]; Array.Copy(p, pos + 1, mag, 0, len - 1);
                        decimal d = new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8), !positive, (byte)scale);
                        pos += len;
                        return d;
                    }
                case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD:
                    {
                        int max = BitConverter.ToUInt16(p, pos); pos += 2;
                        bool text = type != 0xA5 && type != 0xAD;
                        if (text) pos += 5;
                        byte[] data;
                        if (max == 0xFFFF)
                        {
                            ulong total = BitConverter.ToUInt64(p, pos); pos += 8;
                            if (total == ulong.MaxValue) return DBNull.Value;
                            MemoryStream m = new MemoryStream();
                            for (int n; (n = BitConverter.ToInt32(p, pos)) != 0; pos += 4 + n) m.Write(p, pos + 4, n);
                            pos += 4;
                            data = m.ToArray();
                        }
                        else
                        {
                            int len = BitConverter.ToUInt16(p, pos); pos += 2;
                            if (len == 0xFFFF) return DBNull.Value;
                            data = new byte[len]; Array.Copy(p, pos, data, 0, len); pos += len;
                        }
                        if (!text) return data;
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(data) : Encoding.GetEncoding(1252).GetString(data);
                    }
                case 0x63: case 0x23:
                    {
                        pos += 4 + 5;
                        int len = BitConverter.ToInt32(p, pos); pos += 4;
                        if (len == -1) return DBNull.Value;
                        string s = type == 0x63 ? Encoding.Unicode.GetString(p, pos, len) : Encoding.GetEncoding(1252).GetString(p, pos, len);
                        pos += len;
                        return s;
                    }
                default:
                    // SQL Server also accepts types not listed here, such as date, time, datetime2
                    // and datetimeoffset. This stub rejects them with error 8009.
                    throw new TSqlException(8009, "The incoming TDS RPC parameter type 0x" + type.ToString("X2") + " is not supported by the stand-in.");
            }
        }

        // ---- results (called by the engine) ----

        public bool Attention { get { return attention; } }

        public void SendRows(ResultSet rs)
        {
            int n = rs.Names.Length;
            bool[] max = new bool[n];
            foreach (object[] row in rs.Rows)
                for (int i = 0; i < n; i++)
                    if (rs.Types[i] == ColType.NVarChar && row[i] is string && ((string)row[i]).Length > 4000) max[i] = true;
            BeginToken(0x81);
            Tok.Write(BitConverter.GetBytes((ushort)n), 0, 2);
            for (int i = 0; i < n; i++)
            {
                // Every column is sent as nullable, decimals always with precision 38, and
                // nvarchar as 4000 characters unless a value in this result is longer. SQL Server
                // reports each column's declared nullability, precision and length.
                Tok.Write(new byte[] { 0, 0, 0, 0, 0x01, 0x00 }, 0, 6); // user type, flags: nullable
                switch (rs.Types[i])
                {
                    case ColType.Int: Tok.WriteByte(0x26); Tok.WriteByte(4); break;
                    case ColType.BigInt: Tok.WriteByte(0x26); Tok.WriteByte(8); break;
                    case ColType.SmallInt: Tok.WriteByte(0x26); Tok.WriteByte(2); break;
                    case ColType.TinyInt: Tok.WriteByte(0x26); Tok.WriteByte(1); break;
                    case ColType.Bit: Tok.WriteByte(0x68); Tok.WriteByte(1); break;
                    case ColType.Float: Tok.WriteByte(0x6D); Tok.WriteByte(8); break;
                    case ColType.DateTime: Tok.WriteByte(0x6F); Tok.WriteByte(8); break;
                    case ColType.Guid: Tok.WriteByte(0x24); Tok.WriteByte(16); break;
                    case ColType.Decimal: Tok.WriteByte(0x6A); Tok.WriteByte(17); Tok.WriteByte(38); Tok.WriteByte((byte)rs.Scales[i]); break;
                    default:
                        Tok.WriteByte(0xE7);
                        Tok.Write(BitConverter.GetBytes(max[i] ? (ushort)0xFFFF : (ushort)8000), 0, 2);
                        Tok.Write(Collation, 0, 5);
                        break;
                }
                BVarChar(rs.Names[i] ?? "");
            }
            EndToken(false);
            foreach (object[] row in rs.Rows)
            {
                if (attention) return;
                BeginToken(0xD1);
                for (int i = 0; i < n; i++) WriteValue(rs.Types[i], rs.Scales[i], max[i], row[i]);
                EndToken(false);
            }
            Done(inProc ? DONEINPROC : DONE, 0x11, rs.Rows.Count, true);
        }

        public void SendCount(long count)
        {
            Done(inProc ? DONEINPROC : DONE, 0x11, count, false);
        }

        public void SendDatabaseChange(string oldDb, string newDb) { EnvChange(1, newDb, oldDb); }

        void WriteValue(ColType t, int scale, bool max, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (t)
            {
                case ColType.Int: case ColType.BigInt: case ColType.SmallInt: case ColType.TinyInt:
                    {
                        int len = t == ColType.Int ? 4 : t == ColType.BigInt ? 8 : t == ColType.SmallInt ? 2 : 1;
                        if (isNull) { Tok.WriteByte(0); return; }
                        long l = Convert.ToInt64(v is DateTime ? (object)((DateTime)v).Ticks : v);
                        Tok.WriteByte((byte)len); Tok.Write(BitConverter.GetBytes(l), 0, len);
                        return;
                    }
                case ColType.Bit:
                    if (isNull) { Tok.WriteByte(0); return; }
                    Tok.WriteByte(1); Tok.WriteByte(Convert.ToBoolean(v) ? (byte)1 : (byte)0); return;
                case ColType.Float:
                    if (isNull) { Tok.WriteByte(0); return; }
                    Tok.WriteByte(8); Tok.Write(BitConverter.GetBytes(Convert.ToDouble(v)), 0, 8); return;
                case ColType.DateTime:
                    {
                        if (isNull) { Tok.WriteByte(0); return; }
                        DateTime d = (DateTime)v;
                        TimeSpan span = d - new DateTime(1900, 1, 1);
                        int days = (int)Math.Floor(span.TotalDays);
                        uint ticks = (uint)Math.Round((d - new DateTime(1900, 1, 1).AddDays(days)).TotalMilliseconds * 0.3);
                        Tok.WriteByte(8); Tok.Write(BitConverter.GetBytes(days), 0, 4); Tok.Write(BitConverter.GetBytes(ticks), 0, 4);
                        return;
                    }
                case ColType.Guid:
                    if (isNull) { Tok.WriteByte(0); return; }
                    Tok.WriteByte(16); Tok.Write(((Guid)v).ToByteArray(), 0, 16); return;
                case ColType.Decimal:
                    {
                        if (isNull) { Tok.WriteByte(0); return; }
                        decimal d = Math.Round(Convert.ToDecimal(v), scale);
                        d = decimal.Parse(d.ToString("F" + scale, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        int[] bits = decimal.GetBits(d);
                        Tok.WriteByte(17); Tok.WriteByte(d < 0 ? (byte)0 : (byte)1);
                        for (int k = 0; k < 3; k++) Tok.Write(BitConverter.GetBytes(bits[k]), 0, 4);
                        Tok.Write(new byte[4], 0, 4);
                        return;
                    }
                default:
                    {
                        if (max)
                        {
                            if (isNull) { Tok.Write(BitConverter.GetBytes(ulong.MaxValue), 0, 8); return; }
                            byte[] b = Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                            Tok.Write(BitConverter.GetBytes((ulong)b.Length), 0, 8);
                            if (b.Length > 0) { Tok.Write(BitConverter.GetBytes(b.Length), 0, 4); Tok.Write(b, 0, b.Length); }
                            Tok.Write(new byte[4], 0, 4);
                            return;
                        }
                        if (isNull) { Tok.Write(BitConverter.GetBytes((ushort)0xFFFF), 0, 2); return; }
                        byte[] s = Encoding.Unicode.GetBytes(v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                        Tok.Write(BitConverter.GetBytes((ushort)s.Length), 0, 2); Tok.Write(s, 0, s.Length);
                        return;
                    }
            }
        }

        // ---- token writing ----

        MemoryStream Tok = new MemoryStream();
        byte tokType;

        void BeginToken(byte type) { tokType = type; Tok.SetLength(0); }

        void EndToken(bool lengthPrefix = true)
        {
            outBuf.WriteByte(tokType);
            if (lengthPrefix) outBuf.Write(BitConverter.GetBytes((ushort)Tok.Length), 0, 2);
            Tok.WriteTo(outBuf);
        }

        void BVarChar(string s)
        {
            Tok.WriteByte((byte)s.Length);
            byte[] b = Encoding.Unicode.GetBytes(s);
            Tok.Write(b, 0, b.Length);
        }

        void EnvChange(byte type, string newValue, string oldValue)
        {
            BeginToken(0xE3); Tok.WriteByte(type); BVarChar(newValue); BVarChar(oldValue); EndToken();
        }

        void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            BeginToken(0xE3); Tok.WriteByte(type);
            Tok.WriteByte((byte)newValue.Length); Tok.Write(newValue, 0, newValue.Length);
            Tok.WriteByte((byte)oldValue.Length); Tok.Write(oldValue, 0, oldValue.Length);
            EndToken();
        }

        void Error(TSqlException e)
        {
            BeginToken(0xAA);
            Tok.Write(BitConverter.GetBytes(e.Number), 0, 4); Tok.WriteByte(e.State); Tok.WriteByte(e.Class);
            string msg = e.Message.Length > 4000 ? e.Message.Substring(0, 4000) : e.Message;
            Tok.Write(BitConverter.GetBytes((ushort)msg.Length), 0, 2);
            byte[] b = Encoding.Unicode.GetBytes(msg); Tok.Write(b, 0, b.Length);
            // The server name is fixed and the line number is always 1, while SQL Server reports
            // its instance name and the line of the failing statement.
            BVarChar("SQLSTANDIN"); BVarChar(""); Tok.Write(BitConverter.GetBytes(1), 0, 4);
            EndToken();
        }

        void Done(byte token, int status, long count, bool select)
        {
            BeginToken(token);
            Tok.Write(BitConverter.GetBytes((ushort)status), 0, 2);
            // The command field holds one of two fixed values, while SQL Server puts the code of
            // the statement the DONE closes.
            Tok.Write(BitConverter.GetBytes((ushort)(select ? 0xC1 : 0xC3)), 0, 2);
            Tok.Write(BitConverter.GetBytes(count), 0, 8);
            EndToken(false);
        }

        void Flush()
        {
            byte[] data = outBuf.ToArray();
            outBuf.SetLength(0);
            int chunk = packetSize - 8, id = 1, off = 0;
            do
            {
                int n = Math.Min(chunk, data.Length - off);
                bool last = off + n >= data.Length;
                byte[] pkt = new byte[n + 8];
                pkt[0] = 0x04; pkt[1] = (byte)(last ? 1 : 0);
                pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
                pkt[4] = (byte)(spid >> 8); pkt[5] = (byte)spid; pkt[6] = (byte)id++;
                Array.Copy(data, off, pkt, 8, n);
                stream.Write(pkt, 0, pkt.Length);
                off += n;
            } while (off < data.Length);
            stream.Flush();
        }
    }
}

// Stand-in for Microsoft SQL Server: one client connection — login, SQL batches, sp_executesql RPCs and
// transactions — with the T-SQL mapped to SQLite and the answers sent back as SQL Server would.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    class SqlError : Exception
    {
        public readonly int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }

    class Session
    {
        const int More = 1, Failed = 2, Count = 0x10, Attn = 0x20;
        static int nextSpid = 51, nextTx;
        readonly TcpClient tcp;
        readonly Stream net;
        readonly int spid = System.Threading.Interlocked.Increment(ref nextSpid);
        SQLiteConnection db;
        byte[] tx; // descriptor of the open transaction
        bool noCount, fmtOnly;

        public Session(TcpClient c) { tcp = c; net = c.GetStream(); }

        public void Run()
        {
            try
            {
                for (;;)
                {
                    var data = Packets.Read(net, out byte type, out byte status);
                    if (data == null) break;
                    if (Program.Trace) Console.WriteLine("<- type {0} status {1}: {2}", type, status, BitConverter.ToString(data));
                    if ((status & 0x18) != 0) Reset(); // RESETCONNECTION(SKIPTRAN): a pooled connection reused
                    var t = new Tokens();
                    bool close = false;
                    switch (type)
                    {
                        case Packets.PreLogin: PreLogin(t); break;
                        case Packets.Login7: close = !Login(data, t); break;
                        case Packets.Batch: Execute(Text(data), null, t, false); break;
                        case Packets.Rpc: Rpc(data, t); break;
                        case Packets.TransMgr: Transaction(data, t); break;
                        case Packets.Attention: t.Done(0xFD, Attn, 0, 0); break;
                        default: t.Message(true, 50000, 16, "The SQL Server stand-in does not handle TDS messages of type " + type + "."); t.Done(0xFD, Failed, 0, 0); break;
                    }
                    t.Final();
                    var reply = t.ToArray();
                    if (Program.Trace) Console.WriteLine("-> {0}", BitConverter.ToString(reply));
                    Packets.Write(net, reply, spid);
                    if (close) break;
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (Exception e) { Console.WriteLine("session {0}: {1}", spid, e); }
            finally { db?.Dispose(); tcp.Close(); }
        }

        void Reset()
        {
            // Either reset flag rolls back the open transaction, whereas SQL Server keeps it under
            // RESETCONNECTIONSKIPTRAN (0x10). Of the session state, only the transaction and
            // NOCOUNT are reset here.
            if (tx != null) try { Run("ROLLBACK"); } catch (SQLiteException) { }
            tx = null; noCount = false;
        }

        // Encryption "not supported", so the client keeps to plain TCP and sends LOGIN7 unencrypted.
        static void PreLogin(Tokens t)
        {
            var opts = new[] { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                t.U8(i); t.U8(off >> 8); t.U8(off); t.U8(0); t.U8(opts[i].Length);
                off += opts[i].Length;
            }
            t.U8(0xFF);
            foreach (var o in opts) t.Raw(o);
        }

        bool Login(byte[] d, Tokens t)
        {
            uint tds = BitConverter.ToUInt32(d, 4);
            int packetSize = BitConverter.ToInt32(d, 8);
            string Field(int at) => Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2);
            string user = Field(40), database = Field(68);
            // The password travels with each byte's nibbles swapped and XORed with 0xA5.
            var pw = new byte[BitConverter.ToUInt16(d, 46) * 2];
            for (int i = 0, o = BitConverter.ToUInt16(d, 44); i < pw.Length; i++)
            {
                int b = d[o + i] ^ 0xA5;
                pw[i] = (byte)((b << 4) | (b >> 4));
            }
            string password = Encoding.Unicode.GetString(pw);
            if (Program.Trace) Console.WriteLine("login tds {0:X8} user '{1}' database '{2}' packet {3}", tds, user, database, packetSize);

            string defaultDb;
            if (!Program.CheckLogin(user, password, out defaultDb))
                return LoginFailed(t, user, null);
            if (database.Length == 0) database = defaultDb;
            string file = Program.DatabaseFile(database);
            if (file == null) return LoginFailed(t, user, database);
            db = new SQLiteConnection("Data Source=" + file + ";FailIfMissing=True;Pooling=False;Default Timeout=30;Journal Mode=Wal");
            db.Open();

            t.EnvChange(1, database, "master");
            t.Message(false, 5701, 0, "Changed database context to '" + database + "'.", 2);
            t.EnvChange(7, Tokens.Collation, new byte[0]);
            // The acknowledged version is fixed, whatever version the client sent in the LOGIN7
            // header, whereas SQL Server acknowledges the version it negotiates.
            t.LoginAck(0x74000004); // TDS 7.4, what Mono's SqlClient asks for
            t.EnvChange(4, packetSize.ToString(), "4096");
            t.Done(0xFD, 0, 0, 0);
            return true;
        }

        static bool LoginFailed(Tokens t, string user, string database)
        {
            if (database != null)
                t.Message(true, 4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
            t.Message(true, 18456, 14, "Login failed for user '" + user + "'.");
            t.Done(0xFD, Failed, 0, 0);
            return false;
        }

        // ALL_HEADERS (transaction descriptor etc.) comes first in batches, RPCs and transaction requests.
        static int Headers(byte[] d) => BitConverter.ToInt32(d, 0);
        static string Text(byte[] d) { int h = Headers(d); return Encoding.Unicode.GetString(d, h, d.Length - h); }

        void Rpc(byte[] d, Tokens t)
        {
            var r = new Rd(d, Headers(d));
            while (r.More)
            {
                int len = r.U16();
                // Only sp_executesql runs. Other well-known procedure ids, such as sp_prepare or
                // sp_execute, and every named procedure get error 2812, where SQL Server would
                // execute them.
                string proc = len == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "#proc") : r.Str(len);
                r.U16(); // option flags
                var args = new List<KeyValuePair<string, object>>();
                try
                {
                    while (r.More && r.B[r.P] != 0xFF && r.B[r.P] != 0x80)
                    {
                        // The parameter status byte is skipped, so output parameters are never
                        // sent back, unlike SQL Server, which returns them as RETURNVALUE tokens.
                        string name = r.BVar(); r.U8();
                        args.Add(new KeyValuePair<string, object>(name, r.Value()));
                    }
                }
                catch (NotSupportedException e) { t.Message(true, 50000, 16, e.Message); t.Done(0xFE, Failed | More, 0, 0); return; }
                if (r.More) r.U8(); // separator of batched RPCs
                if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || args.Count == 0)
                {
                    t.Message(true, 2812, 16, "Could not find stored procedure '" + proc + "'.");
                    t.Done(0xFE, Failed | More, 0, 0);
                    continue;
                }
                var ps = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                // The second argument, the parameter declaration list, is ignored, so values keep
                // the type the client sent instead of the declared one.
                foreach (var a in args.Skip(2)) ps[a.Key] = a.Value;
                Execute((string)args[0].Value, ps, t, true);
            }
        }

        void Transaction(byte[] d, Tokens t)
        {
            var r = new Rd(d, Headers(d));
            int request = r.U16();
            try
            {
                if (request == 5) // begin
                {
                    r.U8(); // isolation level: SQLite transactions are serializable anyway
                    // A BEGIN inside an open transaction fails in SQLite and comes back as error
                    // 50000, where SQL Server would nest it and raise @@TRANCOUNT.
                    Run("BEGIN");
                    tx = BitConverter.GetBytes((long)System.Threading.Interlocked.Increment(ref nextTx));
                    t.EnvChange(8, tx, new byte[0]);
                }
                else if (request == 7 || request == 8) // commit, rollback (savepoints are not supported)
                {
                    if (tx == null) throw new SqlError(3902, "The " + (request == 7 ? "COMMIT" : "ROLLBACK") + " TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    Run(request == 7 ? "COMMIT" : "ROLLBACK");
                    t.EnvChange(request == 7 ? 9 : 10, new byte[0], tx);
                    tx = null;
                }
                else throw new SqlError(50000, "The SQL Server stand-in does not handle transaction request " + request + ".");
                t.Done(0xFD, 0, 0, 0);
            }
            catch (Exception e)
            {
                Error(t, e); t.Done(0xFD, Failed, 0, 0);
            }
        }

        void Run(string sql) { using (var c = new SQLiteCommand(sql, db)) c.ExecuteNonQuery(); }

        static void Error(Tokens t, Exception e)
        {
            var se = e as SqlError ?? Translate(e);
            t.Message(true, se.Number, 16, se.Message);
        }

        // SQLite's messages, in SQL Server's words where the project may meet them.
        static SqlError Translate(Exception e)
        {
            string m = e.Message; Match x;
            if ((x = Regex.Match(m, @"no such table: (\S+)")).Success) return new SqlError(208, "Invalid object name '" + x.Groups[1].Value + "'.");
            if ((x = Regex.Match(m, @"no such column: (\S+)")).Success) return new SqlError(207, "Invalid column name '" + x.Groups[1].Value + "'.");
            if ((x = Regex.Match(m, @"NOT NULL constraint failed: (\w+)\.(\w+)")).Success)
                return new SqlError(515, "Cannot insert the value NULL into column '" + x.Groups[2].Value + "', table '" + x.Groups[1].Value + "'; column does not allow nulls. INSERT fails.");
            if ((x = Regex.Match(m, @"UNIQUE constraint failed: (\S+)")).Success) return new SqlError(2627, "Violation of PRIMARY KEY or UNIQUE constraint (" + x.Groups[1].Value + "). Cannot insert duplicate key.");
            if ((x = Regex.Match(m, "near \"(.*?)\": syntax error")).Success) return new SqlError(102, "Incorrect syntax near '" + x.Groups[1].Value + "'.");
            return new SqlError(50000, m.Replace("\r\n", " "));
        }

        // Runs a batch (or the text of sp_executesql) statement by statement: one DONE (DONEINPROC inside an RPC) each.
        void Execute(string sql, Dictionary<string, object> ps, Tokens t, bool rpc)
        {
            int done = rpc ? 0xFF : 0xFD;
            bool failed = false, any = false;
            // SqlClient wraps CommandBehavior.SchemaOnly/KeyInfo texts in SET FMTONLY/NO_BROWSETABLE ON ... OFF,
            // the closing ones without a ';' before them. FMTONLY ON: column metadata of SELECTs only, nothing run.
            sql = Regex.Replace(sql, @"(\s+SET\s+(FMTONLY|NO_BROWSETABLE)\s+OFF;?)+\s*$", ";", RegexOptions.IgnoreCase);
            fmtOnly = false;
            foreach (var st in SqlMap.Statements(sql))
            {
                if (fmtOnly && st.Verb != "SELECT" && st.Verb != "WITH" && st.Verb != "SET") continue;
                try
                {
                    if (st.Verb == "SET")
                    {
                        var set = Regex.Match(st.Sql, @"^SET\s+(NOCOUNT|FMTONLY)\s+(ON|OFF)\b", RegexOptions.IgnoreCase);
                        bool on = set.Groups[2].Value.Equals("ON", StringComparison.OrdinalIgnoreCase);
                        // Other SET options are skipped without effect, where SQL Server applies
                        // them to later statements.
                        if (set.Success && set.Groups[1].Value.ToUpperInvariant() == "NOCOUNT") noCount = on; else if (set.Success) fmtOnly = on;
                        continue;
                    }
                    any = true;
                    using (var c = new SQLiteCommand(st.Sql, db))
                    {
                        foreach (var p in st.Params.Distinct())
                        {
                            object v = null;
                            if (ps == null || !ps.TryGetValue(p, out v)) throw new SqlError(137, "Must declare the scalar variable \"" + p + "\".");
                            c.Parameters.AddWithValue(p, SqlMap.ToSqlite(v));
                        }
                        using (var rd = c.ExecuteReader())
                        {
                            int cnt = noCount ? 0 : Count;
                            if (rd.FieldCount > 0) t.Done(done, More | cnt, 0xC1, Results(rd, t, fmtOnly));
                            else
                            {
                                int cmd = st.Verb == "INSERT" ? 0xC3 : st.Verb == "DELETE" ? 0xC4 : st.Verb == "UPDATE" ? 0xC5 : 0;
                                t.Done(done, More | (cmd != 0 ? cnt : 0), cmd, cmd != 0 ? Math.Max(0, rd.RecordsAffected) : 0);
                            }
                        }
                    }
                }
                catch (Exception e) when (e is SqlError || e is SQLiteException || e is FormatException || e is InvalidCastException || e is OverflowException)
                {
                    Error(t, e); t.Done(done, More | Failed, 0, 0);
                    failed = true;
                    // The first failing statement ends the batch, whereas SQL Server goes on with
                    // the next statement after statement-level errors such as a duplicate key.
                    break;
                }
            }
            if (rpc)
            {
                t.U8(0x79); t.I32(failed ? -6 : 0); // RETURNSTATUS
                t.Done(0xFE, More | (failed ? Failed : 0), 0xE0, 0);
            }
            else if (!any && !failed) t.Done(0xFD, More, 0, 0);
        }

        // Sends one result set and returns its row count. The TDS type of a column follows its declared type.
        static long Results(SQLiteDataReader rd, Tokens t, bool schemaOnly)
        {
            int n = rd.FieldCount;
            var names = new string[n]; var decl = new string[n];
            for (int i = 0; i < n; i++)
            {
                names[i] = rd.GetName(i);
                decl[i] = (rd.GetDataTypeName(i) ?? "").ToLowerInvariant();
            }
            var rows = new List<object[]>();
            while (!schemaOnly && rd.Read())
            {
                var v = new object[n];
                for (int i = 0; i < n; i++) v[i] = rd.IsDBNull(i) ? null : rd.GetValue(i);
                rows.Add(v);
            }
            var cols = new Col[n]; var sizes = new int[n];
            for (int i = 0; i < n; i++)
            {
                var vals = rows.Select(r => r[i]).Where(v => v != null).ToList();
                string type = Regex.Match(decl[i], @"^\w*").Value;
                var m = Regex.Match(decl[i], @"\((\d+)");
                Col c;
                switch (type)
                {
                    case "bit": c = Col.Bit; break;
                    case "bigint": c = Col.BigInt; break;
                    case "int": case "integer": case "smallint": case "tinyint": c = Col.Int; break;
                    // Exact types (decimal, numeric, money) go out as float, so their values can
                    // lose precision, whereas SQL Server sends them as exact numerics.
                    case "float": case "real": case "double": case "decimal": case "numeric": case "money": c = Col.Float; break;
                    case "datetime": case "smalldatetime": case "date": c = Col.DateTime; break;
                    case "datetime2": c = Col.DateTime2; break;
                    case "blob": case "varbinary": case "binary": case "image": c = Col.Binary; break;
                    case "": // an expression: by its values
                        object f = vals.FirstOrDefault();
                        // An expression column is typed from the values in this result. So a
                        // column that is all NULL is sent as int, and so is every expression
                        // column under FMTONLY, where no rows are read.
                        c = f == null || f is long ? Col.Int : f is double ? Col.Float : f is byte[] ? Col.Binary
                          : vals.All(v => v is string s && SqlMap.Timestamp.IsMatch(s)) ? Col.DateTime2 : Col.NVarChar;
                        break;
                    default: c = Col.NVarChar; break;
                }
                if (c == Col.Int && vals.Any(v => v is long l && (l > int.MaxValue || l < int.MinValue))) c = Col.BigInt;
                if (c == Col.NVarChar)
                {
                    int longest = vals.Select(v => Tokens.Text(v).Length).DefaultIfEmpty(0).Max();
                    int declared = m.Success ? int.Parse(m.Groups[1].Value) : 4000;
                    if (longest > 4000) c = Col.NVarCharMax;
                    else sizes[i] = 2 * (longest <= declared && declared <= 4000 ? declared : 4000);
                }
                cols[i] = c;
            }
            t.ColMetadata(names, cols, sizes);
            foreach (var r in rows) t.Row(cols, r);
            return rows.Count;
        }
    }

    // The few T-SQL forms the project sends, rewritten for SQLite; batches split at ';'.
    static class SqlMap
    {
        public class Stmt { public string Sql, Verb; public List<string> Params; }
        public static readonly Regex Timestamp = new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$");
        static readonly Regex EmptyCall = new Regex(@"\G\s*\(\s*\)");
        const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";

        static bool Word(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';

        /// <summary>
        /// Only ';' ends a statement. T-SQL allows statements with no separator, but here such
        /// statements reach SQLite as one text.
        /// </summary>
        public static List<Stmt> Statements(string sql)
        {
            var list = new List<Stmt>();
            var sb = new StringBuilder();
            var ps = new List<string>();
            int i = 0, n = sql.Length;
            void Flush()
            {
                var s = sb.ToString().Trim();
                if (s.Length > 0) list.Add(new Stmt { Sql = s, Params = ps, Verb = Regex.Match(s, @"^\w*").Value.ToUpperInvariant() });
                sb.Clear(); ps = new List<string>();
            }
            while (i < n)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    char close = c == '[' ? ']' : c;
                    int j = i + 1;
                    for (; j < n; j++)
                        if (sql[j] == close) { if (j + 1 < n && sql[j + 1] == close) j++; else break; }
                    string lit = sql.Substring(i, Math.Min(j + 1, n) - i);
                    i = j + 1;
                    if (lit.Equals("[dbo]", StringComparison.OrdinalIgnoreCase) && i < n && sql[i] == '.') { i++; continue; }
                    // N'unicode literal' -> 'literal'
                    if (c == '\'' && sb.Length > 0 && char.ToUpperInvariant(sb[sb.Length - 1]) == 'N' && (sb.Length == 1 || !Word(sb[sb.Length - 2]))) sb.Length--;
                    sb.Append(lit);
                }
                else if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; }
                else if (c == '/' && i + 1 < n && sql[i + 1] == '*') { int e = sql.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; sb.Append(' '); }
                else if (c == ';') { Flush(); i++; }
                else if (c == '@' || char.IsLetter(c) || c == '_')
                {
                    int j = i + 1;
                    if (c == '@' && j < n && sql[j] == '@') j++;
                    while (j < n && Word(sql[j])) j++;
                    string w = sql.Substring(i, j - i);
                    i = j;
                    if (c == '@' && !w.StartsWith("@@")) { ps.Add(w); sb.Append(w); }
                    else if (w.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i < n && sql[i] == '.') i++;
                    else
                    {
                        string u = w.ToUpperInvariant();
                        // SCOPE_IDENTITY() becomes last_insert_rowid(), which gives the
                        // connection's last inserted rowid, including inserts made by triggers,
                        // not only those of the current scope.
                        string rep = u == "SYSDATETIME" || u == "GETDATE" ? Now : u == "SCOPE_IDENTITY" ? "last_insert_rowid()" : null;
                        Match m;
                        if (rep != null && (m = EmptyCall.Match(sql, i)).Success) { sb.Append(rep); i += m.Length; }
                        else sb.Append(w);
                    }
                }
                else { sb.Append(c); i++; }
            }
            Flush();
            return list;
        }

        // Parameter values as SQLite stores them: bits as 0/1, dates as ISO text.
        public static object ToSqlite(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is bool b) return b ? 1L : 0L;
            // DateTime values keep only milliseconds, and decimals below become double, so both
            // can lose precision that SQL Server keeps.
            if (v is DateTime d) return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (v is decimal m) return (double)m;
            if (v is Guid g) return g.ToString();
            return v;
        }
    }
}

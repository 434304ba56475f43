// Stand-in for Microsoft SQL Server: TDS 7.x wire format (packets, tokens, data types), written from MS-TDS.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// In this stub, every column is described as nullable with user type 0. SQL Server instead
    /// sets the nullable flag from the column or expression it is returning.
    /// </summary>
    enum Col { Int, BigInt, Bit, Float, DateTime, DateTime2, NVarChar, NVarCharMax, Binary }

    static class Packets
    {
        public const byte Batch = 1, Rpc = 3, Reply = 4, Attention = 6, TransMgr = 14, Login7 = 16, PreLogin = 18;

        // One message: the packets of one request up to the one with the EOM status bit.
        public static byte[] Read(Stream s, out byte type, out byte status)
        {
            type = status = 0;
            var body = new MemoryStream();
            for (bool first = true; ; first = false)
            {
                var h = Exact(s, 8);
                if (h == null) return null;
                if (first) { type = h[0]; status = h[1]; }
                int len = (h[2] << 8) | h[3];
                var p = len < 8 ? null : Exact(s, len - 8);
                if (p == null) return null;
                body.Write(p, 0, p.Length);
                if ((h[1] & 1) != 0) return body.ToArray();
            }
        }

        static byte[] Exact(Stream s, int n)
        {
            var b = new byte[n];
            for (int o = 0, k; o < n; o += k)
                if ((k = s.Read(b, o, n - o)) <= 0) return null;
            return b;
        }

        // Replies go out in packets of at most 4096 bytes, which every negotiated packet size allows.
        public static void Write(Stream s, byte[] data, int spid)
        {
            int o = 0, id = 1;
            do
            {
                int n = Math.Min(4088, data.Length - o);
                bool last = o + n >= data.Length;
                var h = new byte[] { Reply, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), (byte)(spid >> 8), (byte)spid, (byte)id++, 0 };
                s.Write(h, 0, 8);
                s.Write(data, o, n);
                o += n;
            } while (o < data.Length);
            s.Flush();
        }
    }

    // Reads the little-endian fields of a request.
    class Rd
    {
        public readonly byte[] B; public int P;
        public Rd(byte[] b, int p = 0) { B = b; P = p; }
        public bool More => P < B.Length;
        public byte U8() => B[P++];
        public int U16() { P += 2; return BitConverter.ToUInt16(B, P - 2); }
        public int I32() { P += 4; return BitConverter.ToInt32(B, P - 4); }
        public long I64() { P += 8; return BitConverter.ToInt64(B, P - 8); }
        public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(B, P, r, 0, n); P += n; return r; }
        public string Str(int chars) { P += chars * 2; return Encoding.Unicode.GetString(B, P - chars * 2, chars * 2); }
        public string BVar() => Str(U8());
        public long Le(int n) { long v = 0; for (int i = 0; i < n; i++) v |= (long)B[P++] << (8 * i); return v; }

        // Partially length-prefixed value: total length, then chunks up to a zero-length one.
        public byte[] Plp()
        {
            long total = I64();
            if (total == -1) return null;
            var ms = new MemoryStream();
            for (int n; (n = I32()) > 0; P += n) ms.Write(B, P, n);
            return ms.ToArray();
        }

        // A parameter value with its TYPE_INFO, as SqlClient sends them in an RPC; null for NULL.
        public object Value()
        {
            byte t = U8();
            switch (t)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x24: // INTN BITN FLTN DATETIMN GUID
                    {
                        U8(); int len = U8();
                        if (len == 0) return null;
                        if (t == 0x68) return U8() != 0;
                        if (t == 0x24) return new Guid(Bytes(16));
                        if (t == 0x6D) { P += len; return len == 4 ? BitConverter.ToSingle(B, P - 4) : BitConverter.ToDouble(B, P - 8); }
                        if (t == 0x6F)
                            return len == 4 ? new DateTime(1900, 1, 1).AddDays(U16()).AddMinutes(U16())
                                            : new DateTime(1900, 1, 1).AddDays(I32()).AddMilliseconds(Math.Round((uint)I32() / 0.3));
                        long v = Le(len);
                        return len == 2 ? (short)v : len == 4 ? (int)v : v;
                    }
                case 0x28: case 0x2A: // DATEN DATETIME2N
                    {
                        int scale = t == 0x28 ? 0 : U8(), len = U8();
                        if (len == 0) return null;
                        long time = t == 0x28 ? 0 : Le(len - 3);
                        for (int i = scale; i < 7; i++) time *= 10;
                        return new DateTime(1, 1, 1).AddDays(Le(3)).AddTicks(time);
                    }
                case 0x6A: case 0x6C: // DECIMALN NUMERICN
                    {
                        U8(); U8(); int scale = U8(), len = U8();
                        if (len == 0) return null;
                        bool pos = U8() == 1; var m = new int[4];
                        for (int i = 0; i < len - 1; i++) m[i / 4] |= B[P++] << (8 * (i % 4));
                        return new decimal(m[0], m[1], m[2], !pos, (byte)scale);
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: // (N)VARCHAR (N)CHAR VARBINARY BINARY
                    {
                        int max = U16();
                        bool text = t != 0xA5 && t != 0xAD, wide = t == 0xE7 || t == 0xEF;
                        if (text) P += 5; // collation
                        byte[] v = max == 0xFFFF ? Plp() : null;
                        if (max != 0xFFFF) { int len = U16(); v = len == 0xFFFF ? null : Bytes(len); }
                        if (v == null || !text) return v;
                        // This stub decodes every CHAR and VARCHAR parameter with code page 1252
                        // and ignores the collation skipped above. SQL Server decodes such a
                        // parameter with the code page of its own collation.
                        return (wide ? Encoding.Unicode : Encoding.GetEncoding(1252)).GetString(v);
                    }
            }
            // Parameters of any type not listed above fail here, such as MONEYN, TIMEN,
            // DATETIMEOFFSETN, XML or table-valued ones. SQL Server accepts these types.
            throw new NotSupportedException("The SQL Server stand-in does not take parameters of TDS type 0x" + t.ToString("X2") + ".");
        }
    }

    // Builds the token stream of one reply.
    class Tokens
    {
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        readonly MemoryStream m = new MemoryStream();
        long lastDone = -1;

        public byte[] ToArray() => m.ToArray();
        public bool Empty => m.Length == 0;
        public void U8(int v) => m.WriteByte((byte)v);
        public void U16(int v) { U8(v); U8(v >> 8); }
        public void I32(int v) { U16(v); U16(v >> 16); }
        public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
        public void Raw(byte[] b) => m.Write(b, 0, b.Length);
        public void Uni(string s) => Raw(Encoding.Unicode.GetBytes(s));
        public void BVar(string s) { U8(s.Length); Uni(s); }

        int Begin(int token) { U8(token); U16(0); return (int)m.Position - 2; }
        void End(int at)
        {
            long end = m.Position; m.Position = at; U16((int)(end - at - 2)); m.Position = end;
        }

        public void EnvChange(int type, string now, string was) { int p = Begin(0xE3); U8(type); BVar(now); BVar(was); End(p); }
        public void EnvChange(int type, byte[] now, byte[] was)
        {
            int p = Begin(0xE3); U8(type); U8(now.Length); Raw(now); U8(was.Length); Raw(was); End(p);
        }

        public void Message(bool error, int number, int cls, string text, int state = 1)
        {
            int p = Begin(error ? 0xAA : 0xAB);
            // In this stub, every message has the server name SQLSTANDIN, an empty procedure name
            // and line number 1. SQL Server reports its own instance name, the procedure that
            // raised the message and the line in the batch.
            I32(number); U8(state); U8(cls); U16(text.Length); Uni(text); BVar("SQLSTANDIN"); BVar(""); I32(1);
            End(p);
        }

        public void LoginAck(uint tds)
        {
            int p = Begin(0xAD);
            U8(1); U8((int)(tds >> 24)); U8((int)(tds >> 16)); U8((int)(tds >> 8)); U8((int)tds);
            BVar("Microsoft SQL Server"); U8(15); U8(0); U8(2000 >> 8); U8(2000 & 0xFF); // reports 15.0.2000
            End(p);
        }

        public void Done(int token, int status, int curCmd, long count)
        {
            lastDone = m.Position; U8(token); U16(status); U16(curCmd); I64(count);
        }

        // The last DONE of a reply must not carry DONE_MORE.
        public void Final()
        {
            if (lastDone < 0) return;
            long end = m.Position; m.Position = lastDone + 1;
            int st = m.ReadByte(); m.Position = lastDone + 1; U8(st & ~1); m.Position = end;
        }

        public void ColMetadata(IList<string> names, IList<Col> cols, IList<int> sizes)
        {
            U8(0x81); U16(cols.Count);
            for (int i = 0; i < cols.Count; i++)
            {
                I32(0); U16(1); // user type; flags: nullable
                switch (cols[i])
                {
                    case Col.Int: U8(0x26); U8(4); break;
                    case Col.BigInt: U8(0x26); U8(8); break;
                    case Col.Bit: U8(0x68); U8(1); break;
                    case Col.Float: U8(0x6D); U8(8); break;
                    case Col.DateTime: U8(0x6F); U8(8); break;
                    case Col.DateTime2: U8(0x2A); U8(7); break;
                    case Col.NVarChar: U8(0xE7); U16(sizes[i]); Raw(Collation); break;
                    case Col.NVarCharMax: U8(0xE7); U16(0xFFFF); Raw(Collation); break;
                    case Col.Binary: U8(0xA5); U16(0xFFFF); break;
                }
                BVar(names[i]);
            }
        }

        public void Row(IList<Col> cols, object[] vals)
        {
            U8(0xD1);
            for (int i = 0; i < cols.Count; i++) Value(cols[i], vals[i]);
        }

        void Value(Col c, object v)
        {
            if (v == null)
            {
                if (c == Col.NVarChar) U16(0xFFFF);
                else if (c == Col.NVarCharMax || c == Col.Binary) I64(-1);
                else U8(0);
                return;
            }
            var inv = CultureInfo.InvariantCulture;
            switch (c)
            {
                case Col.Int: U8(4); I32(Convert.ToInt32(v, inv)); break;
                case Col.BigInt: U8(8); I64(Convert.ToInt64(v, inv)); break;
                case Col.Bit: U8(1); U8(v is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0) : Convert.ToBoolean(v, inv) ? 1 : 0); break;
                case Col.Float: U8(8); I64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v, inv))); break;
                case Col.DateTime:
                    {
                        var d = AsDate(v);
                        int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                        long t = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                        if (t >= 25920000) { days++; t = 0; }
                        U8(8); I32(days); I32((int)t);
                        break;
                    }
                case Col.DateTime2:
                    {
                        var d = AsDate(v); long t = d.TimeOfDay.Ticks; int days = (d.Date - DateTime.MinValue).Days;
                        U8(8); for (int i = 0; i < 5; i++) U8((int)(t >> (8 * i)));
                        U8(days); U8(days >> 8); U8(days >> 16);
                        break;
                    }
                case Col.NVarChar: { var b = Encoding.Unicode.GetBytes(Text(v)); U16(b.Length); Raw(b); break; }
                default:
                    {
                        var b = c == Col.Binary ? (byte[])v : Encoding.Unicode.GetBytes(Text(v));
                        I64(b.Length);
                        if (b.Length > 0) { I32(b.Length); Raw(b); }
                        I32(0);
                        break;
                    }
            }
        }

        public static DateTime AsDate(object v) => v is DateTime d ? d : DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        public static string Text(object v) => v is bool b ? (b ? "1" : "0") : v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.fff") : Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}

// Stand-in for the accounting program's SQL Server: speaks enough TDS 7.4 for Mono's SqlClient and hands each batch to PostgreSQL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Threading;
using Npgsql;

static class Program
{
    // Usage: TdsServer [port] [PostgreSQL connection string]; or the TDS_PORT / TDS_PG environment variables.
    // TDS_PASSWORD, when set, is the password that a login must give.
    static void Main(string[] args)
    {
        int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("TDS_PORT") ?? "1433");
        string pg = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("TDS_PG")
            ?? "Host=127.0.0.1;Port=55432;Username=postgres;Database=db;Pooling=false";
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("TDS stand-in listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client, pg).Run()) { IsBackground = true }.Start();
        }
    }
}

class Session
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    readonly TcpClient client;
    readonly NetworkStream net;
    readonly string pgConnStr;
    NpgsqlConnection pg;
    NpgsqlTransaction tx;
    long txId;
    int packetSize = 4096;
    byte packetId;
    MemoryStream buf = new MemoryStream();
    BinaryWriter w;

    public Session(TcpClient c, string pgConnStr)
    {
        client = c;
        net = c.GetStream();
        this.pgConnStr = pgConnStr;
        w = new BinaryWriter(buf);
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                byte type, status;
                byte[] data = ReadMessage(out type, out status);
                if (data == null) break;
                if ((status & 0x08) != 0 && tx != null) { tx.Rollback(); tx = null; }
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(data); break;
                    case 0x01: Batch(Encoding.Unicode.GetString(data, HeadersLen(data), data.Length - HeadersLen(data))); break;
                    case 0x0E: Transaction(data); break;
                    case 0x06: Done(0x20, 0, 0); break;
                    // RPC requests, which SQL Server runs (for example sp_executesql calls), get
                    // error 50000 here, as does any other type not listed.
                    default: Error(50000, "Request type " + type + " is not supported by the stand-in"); Done(0x02, 0, 0); break;
                }
                Flush();
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException) { }
        catch (Exception e) { Console.WriteLine(e); }
        finally
        {
            pg?.Dispose();
            client.Close();
        }
    }

    static int HeadersLen(byte[] d) => d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;

    byte[] ReadMessage(out byte type, out byte status)
    {
        type = 0; status = 0;
        var msg = new MemoryStream();
        bool first = true;
        while (true)
        {
            byte[] h = ReadExact(8);
            if (h == null) return null;
            if (first) { type = h[0]; status = h[1]; first = false; }
            byte[] body = ReadExact(((h[2] << 8) | h[3]) - 8);
            if (body == null) return null;
            msg.Write(body, 0, body.Length);
            if ((h[1] & 0x01) != 0) return msg.ToArray();
        }
    }

    byte[] ReadExact(int n)
    {
        var b = new byte[n];
        for (int got = 0; got < n;)
        {
            int r = net.Read(b, got, n - got);
            if (r <= 0) return null;
            got += r;
        }
        return b;
    }

    // Sends the collected tokens as a tabular-result message, split at the agreed packet size.
    void Flush()
    {
        byte[] payload = buf.ToArray();
        buf.SetLength(0);
        if (payload.Length == 0) return;
        int chunk = packetSize - 8, off = 0;
        do
        {
            int n = Math.Min(chunk, payload.Length - off);
            bool last = off + n >= payload.Length;
            var p = new byte[n + 8];
            p[0] = 0x04; p[1] = (byte)(last ? 1 : 0);
            p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
            p[6] = ++packetId;
            Buffer.BlockCopy(payload, off, p, 8, n);
            net.Write(p, 0, p.Length);
            off += n;
        } while (off < payload.Length);
    }

    void PreLogin()
    {
        // Options: VERSION, ENCRYPTION (2 = not supported), INSTOPT, MARS; then the terminator.
        byte[][] opts = { new byte[] { 0x0F, 0x00, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[] { 0 } };
        byte[] tokens = { 0, 1, 2, 4 };
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++)
        {
            w.Write(tokens[i]); WriteBE((ushort)off); WriteBE((ushort)opts[i].Length);
            off += opts[i].Length;
        }
        w.Write((byte)0xFF);
        foreach (var o in opts) w.Write(o);
    }

    void WriteBE(ushort v) { w.Write((byte)(v >> 8)); w.Write((byte)v); }

    void Login(byte[] d)
    {
        int requested = BitConverter.ToInt32(d, 8);
        int dbOff = BitConverter.ToUInt16(d, 68), dbLen = BitConverter.ToUInt16(d, 70);
        string db = dbLen > 0 ? Encoding.Unicode.GetString(d, dbOff, dbLen * 2) : "db";
        // The password is sent with each byte's halves swapped and then XORed with 0xA5.
        int pwOff = BitConverter.ToUInt16(d, 44), pwLen = BitConverter.ToUInt16(d, 46);
        var pw = new byte[pwLen * 2];
        for (int i = 0; i < pw.Length; i++) { int b = d[pwOff + i] ^ 0xA5; pw[i] = (byte)((b << 4) | (b >> 4)); }
        string expected = Environment.GetEnvironmentVariable("TDS_PASSWORD");
        // The password is checked only when TDS_PASSWORD is set, and the user name is never read,
        // while SQL Server authenticates every login.
        if (expected != null && Encoding.Unicode.GetString(pw) != expected)
        {
            Error(18456, "Login failed for user 'sa'.", 14);
            Done(0x02, 0, 0);
            return;
        }
        try
        {
            // Every session opens the one configured PostgreSQL database. The database named in
            // the login is only echoed back, whereas SQL Server would switch to it or refuse the
            // login.
            pg = new NpgsqlConnection(pgConnStr);
            pg.Open();
        }
        catch (Exception e)
        {
            Error(4060, "Cannot open database: " + e.Message, 20);
            Done(0x02, 0, 0);
            return;
        }
        EnvChange(1, BVarChar(db), BVarChar("master"));
        EnvChange(7, BVarByte(Collation), BVarByte(new byte[0]));
        EnvChange(2, BVarChar("us_english"), BVarChar(""));
        var ack = new MemoryStream();
        var a = new BinaryWriter(ack);
        a.Write((byte)1); a.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        a.Write(BVarChar("Microsoft SQL Server")); a.Write(new byte[] { 15, 0, 7, 0xD0 });
        w.Write((byte)0xAD); w.Write((ushort)ack.Length); w.Write(ack.ToArray());
        int size = requested >= 512 && requested <= 32767 ? requested : 4096;
        EnvChange(4, BVarChar(size.ToString()), BVarChar(size.ToString()));
        Done(0, 0, 0);
        Flush();
        packetSize = size;
    }

    void Transaction(byte[] d)
    {
        int req = BitConverter.ToUInt16(d, HeadersLen(d));
        byte[] id = BitConverter.GetBytes(txId);
        try
        {
            if (req == 5)
            {
                if (tx == null) tx = pg.BeginTransaction();
                id = BitConverter.GetBytes(++txId);
                EnvChange(8, BVarByte(id), BVarByte(new byte[0]));
            }
            else if (req == 7 || req == 8)
            {
                if (req == 7) tx?.Commit(); else tx?.Rollback();
                tx = null;
                EnvChange((byte)(req == 7 ? 9 : 10), BVarByte(new byte[0]), BVarByte(id));
            }
            // Transaction requests other than begin, commit and rollback, such as a save, answer
            // DONE and do nothing, where SQL Server carries them out.
            Done(0, 0, 0);
        }
        catch (Exception e)
        {
            tx = null;
            Error(50000, e.Message);
            Done(0x02, 0, 0);
        }
    }

    void Batch(string sql)
    {
        List<string> stmts = Split(sql);
        if (stmts.Count == 0) Done(0, 0, 0);
        for (int i = 0; i < stmts.Count; i++)
        {
            ushort more = (ushort)(i < stmts.Count - 1 ? 1 : 0);
            try
            {
                tx?.Save("tds_stmt");
                Execute(stmts[i], more);
                tx?.Release("tds_stmt");
            }
            catch (Exception e)
            {
                // Like SQL Server, only the failed statement is undone; an open transaction goes on.
                if (tx != null)
                {
                    try { tx.Rollback("tds_stmt"); tx.Release("tds_stmt"); }
                    catch { tx = null; }
                }
                var pe = e as PostgresException;
                if (pe != null && pe.SqlState == "23505")
                {
                    // Only unique violations map to 2627. Every other failure is number 50000,
                    // unlike SQL Server, which gives each error its own number.
                    string c = pe.ConstraintName ?? "", table = c.StartsWith("PK_") ? c.Substring(3) : pe.TableName;
                    Error(2627, string.Format("Violation of {0} constraint '{1}'. Cannot insert duplicate key in object 'dbo.{2}'.",
                        c.StartsWith("PK_") ? "PRIMARY KEY" : "UNIQUE KEY", c, table));
                }
                else Error(50000, pe != null ? pe.MessageText : e.Message);
                Done(0x02, 0, 0);
                return;
            }
        }
    }

    void Execute(string sql, ushort more)
    {
        using var cmd = new NpgsqlCommand(sql, pg);
        using var r = cmd.ExecuteReader();
        if (r.FieldCount == 0)
        {
            r.Close();
            int n = r.RecordsAffected;
            Done((ushort)(more | (n >= 0 ? 0x10 : 0)), 0xC5, Math.Max(n, 0));
            return;
        }
        int cols = r.FieldCount;
        var types = new Type[cols];
        var rows = new List<object[]>();
        for (int c = 0; c < cols; c++) types[c] = r.GetFieldType(c);
        while (r.Read())
        {
            var row = new object[cols];
            r.GetValues(row);
            rows.Add(row);
        }
        // An unconstrained numeric gets the largest scale seen in its column, so every value keeps its digits.
        var scales = new byte[cols];
        foreach (var row in rows)
            for (int c = 0; c < cols; c++)
                if (row[c] is decimal m) scales[c] = Math.Max(scales[c], m.Scale);
        w.Write((byte)0x81); w.Write((ushort)cols);
        for (int c = 0; c < cols; c++)
        {
            w.Write(0); w.Write((ushort)0x0001);
            Type t = types[c];
            if (t == typeof(int) || t == typeof(long) || t == typeof(short)) { w.Write((byte)0x26); w.Write((byte)IntSize(t)); }
            else if (t == typeof(decimal)) { w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write(scales[c]); }
            else if (t == typeof(bool)) { w.Write((byte)0x68); w.Write((byte)1); }
            else if (t == typeof(Guid)) { w.Write((byte)0x24); w.Write((byte)16); }
            else if (t == typeof(double) || t == typeof(float)) { w.Write((byte)0x6D); w.Write((byte)8); }
            else if (t == typeof(DateTime)) { w.Write((byte)0x6F); w.Write((byte)8); }
            else { w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); }
            w.Write(BVarChar(r.GetName(c)));
        }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int c = 0; c < cols; c++) WriteValue(types[c], row[c], scales[c]);
        }
        Done((ushort)(more | 0x10), 0xC1, rows.Count);
    }

    static int IntSize(Type t) => t == typeof(short) ? 2 : t == typeof(int) ? 4 : 8;

    void WriteValue(Type t, object v, byte scale)
    {
        bool isNull = v == null || v is DBNull;
        if (t == typeof(int) || t == typeof(long) || t == typeof(short))
        {
            if (isNull) { w.Write((byte)0); return; }
            int size = IntSize(t);
            w.Write((byte)size);
            w.Write(BitConverter.GetBytes(Convert.ToInt64(v)), 0, size);
        }
        else if (t == typeof(decimal))
        {
            if (isNull) { w.Write((byte)0); return; }
            decimal m = (decimal)v;
            int[] bits = decimal.GetBits(m);
            var mag = ((new BigInteger((uint)bits[2]) << 64) | (new BigInteger((uint)bits[1]) << 32) | (uint)bits[0])
                * BigInteger.Pow(10, scale - m.Scale);
            var bytes = new byte[16];
            byte[] mb = mag.ToByteArray();
            Array.Copy(mb, bytes, Math.Min(mb.Length, 16));
            w.Write((byte)17); w.Write((byte)(m < 0 ? 0 : 1)); w.Write(bytes);
        }
        else if (t == typeof(bool))
        {
            if (isNull) { w.Write((byte)0); return; }
            w.Write((byte)1); w.Write((byte)((bool)v ? 1 : 0));
        }
        else if (t == typeof(Guid))
        {
            if (isNull) { w.Write((byte)0); return; }
            w.Write((byte)16); w.Write(((Guid)v).ToByteArray());
        }
        else if (t == typeof(double) || t == typeof(float))
        {
            if (isNull) { w.Write((byte)0); return; }
            w.Write((byte)8); w.Write(Convert.ToDouble(v));
        }
        else if (t == typeof(DateTime))
        {
            if (isNull) { w.Write((byte)0); return; }
            DateTime dt = (DateTime)v;
            w.Write((byte)8);
            w.Write((int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays);
            // Times are sent as datetime in 1/300 s steps, so 12:00:00.0015 arrives as
            // 12:00:00.000; a SQL Server datetime2 column keeps 100 ns.
            w.Write((uint)Math.Round(dt.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0)));
        }
        else
        {
            if (isNull) { w.Write(ulong.MaxValue); return; }
            byte[] s = Encoding.Unicode.GetBytes(v as string ?? Convert.ToString(v, CultureInfo.InvariantCulture));
            w.Write((ulong)s.Length);
            if (s.Length > 0) { w.Write((uint)s.Length); w.Write(s); }
            w.Write(0u);
        }
    }

    // Splits a batch into statements at ';' outside quotes and comments, and drops the N of N'...' literals.
    static List<string> Split(string sql)
    {
        var list = new List<string>();
        var sb = new StringBuilder();
        int i = 0, n = sql.Length;
        while (i < n)
        {
            char c = sql[i];
            char prev = i > 0 ? sql[i - 1] : ' ';
            bool wordBefore = char.IsLetterOrDigit(prev) || prev == '_' || prev == '$';
            if (c == '\'' || c == '"')
            {
                int j = i + 1;
                while (j < n && (sql[j] != c || (j + 1 < n && sql[j + 1] == c))) j += sql[j] == c ? 2 : 1;
                sb.Append(sql, i, Math.Min(j + 1, n) - i);
                i = j + 1;
            }
            else if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'' && !wordBefore) i++;
            else if (c == '-' && i + 1 < n && sql[i + 1] == '-')
            {
                while (i < n && sql[i] != '\n') i++;
                sb.Append(' ');
            }
            else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
            {
                int j = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = j < 0 ? n : j + 2;
                sb.Append(' ');
            }
            else if (c == '$' && !wordBefore && DollarTag(sql, i) is string tag)
            {
                int e = i + tag.Length - 1;
                int j = sql.IndexOf(tag, e + 1, StringComparison.Ordinal);
                int end = j < 0 ? n : j + tag.Length;
                sb.Append(sql, i, end - i);
                i = end;
            }
            else if (c == ';')
            {
                if (sb.ToString().Trim().Length > 0) list.Add(sb.ToString());
                sb.Clear();
                i++;
            }
            else { sb.Append(c); i++; }
        }
        if (sb.ToString().Trim().Length > 0) list.Add(sb.ToString());
        return list;
    }

    static string DollarTag(string sql, int i)
    {
        int j = i + 1;
        while (j < sql.Length && (char.IsLetter(sql[j]) || sql[j] == '_')) j++;
        return j < sql.Length && sql[j] == '$' ? sql.Substring(i, j - i + 1) : null;
    }

    static byte[] BVarChar(string s)
    {
        var b = new byte[1 + s.Length * 2];
        b[0] = (byte)s.Length;
        Encoding.Unicode.GetBytes(s, 0, s.Length, b, 1);
        return b;
    }

    static byte[] BVarByte(byte[] v)
    {
        var b = new byte[v.Length + 1];
        b[0] = (byte)v.Length;
        v.CopyTo(b, 1);
        return b;
    }

    void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        w.Write((byte)0xE3); w.Write((ushort)(1 + newValue.Length + oldValue.Length));
        w.Write(type); w.Write(newValue); w.Write(oldValue);
    }

    void Done(ushort status, ushort curCmd, long count)
    {
        w.Write((byte)0xFD); w.Write(status); w.Write(curCmd); w.Write(count);
    }

    void Error(int number, string message, byte cls = 16)
    {
        var e = new MemoryStream();
        var x = new BinaryWriter(e);
        x.Write(number); x.Write((byte)1); x.Write(cls);
        x.Write((ushort)message.Length); x.Write(Encoding.Unicode.GetBytes(message));
        x.Write(BVarChar("TdsStandIn")); x.Write(BVarChar("")); x.Write(1);
        w.Write((byte)0xAA); w.Write((ushort)e.Length); w.Write(e.ToArray());
    }
}

// Stand-in for SQL Server: a small TDS 7.4 server on 127.0.0.1:1433 that hands each statement to SQLite.
// Usage: sqlserver DBFILE [SCRIPT.sql ...]   (the scripts are run only when DBFILE does not exist yet)
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

bool fresh = !File.Exists(args[0]);
var db = new SqliteConnection("Data Source=" + args[0]);
db.Open();
if (fresh)
    foreach (var script in args.Skip(1))
    {
        using var cmd = db.CreateCommand();
        cmd.CommandText = File.ReadAllText(script);
        cmd.ExecuteNonQuery();
    }
var listener = new TcpListener(IPAddress.Loopback, 1433);
listener.Start();
Console.WriteLine("sqlserver stand-in listening on 127.0.0.1:1433");
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new Session(client, db).Run()) { IsBackground = true }.Start();
}

// One client connection: reads TDS messages, answers each with a tabular result message.
class Session(TcpClient client, SqliteConnection db)
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    readonly Stream s = client.GetStream();
    MemoryStream o = new();

    public void Run()
    {
        try
        {
            while (Read() is (byte type, byte[] m)) Handle(type, m);
        }
        catch (IOException) { }
        finally { client.Close(); }
    }

    (byte, byte[])? Read()
    {
        var all = new MemoryStream();
        var h = new byte[8];
        while (true)
        {
            if (!Fill(h)) return null;
            var body = new byte[(h[2] << 8 | h[3]) - 8];
            if (!Fill(body)) return null;
            all.Write(body);
            if ((h[1] & 1) != 0) return (h[0], all.ToArray());
        }
    }

    bool Fill(byte[] b)
    {
        for (int n = 0, r; n < b.Length; n += r)
            if ((r = s.Read(b, n, b.Length - n)) <= 0) return false;
        return true;
    }

    void Handle(byte type, byte[] m)
    {
        o = new MemoryStream();
        switch (type)
        {
            case 0x12: PreLogin(); break;
            case 0x10: Login(); break;
            case 0x01: Exec(Encoding.Unicode.GetString(m, BitConverter.ToInt32(m), m.Length - BitConverter.ToInt32(m)), new(), false); break;
            case 0x03: Rpc(m); break;
            case 0x06: Done(0xFD, 0x20, 0); break;
            default: return;
        }
        var data = o.ToArray();
        byte id = 1;
        for (int off = 0, n; off < data.Length; off += n)
        {
            // Replies always go out in packets of at most 4096 bytes, whatever packet size the
            // login asked for, and no packet-size change is reported; SQL Server uses the
            // negotiated size.
            n = Math.Min(4088, data.Length - off);
            s.Write(new byte[] { 4, (byte)(off + n == data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 });
            s.Write(data, off, n);
        }
        s.Flush();
    }

    // PRELOGIN answer: version, no encryption, instance ok, no MARS.
    void PreLogin()
    {
        byte[] opts = { 0, 1, 2, 4 };
        byte[][] vals = { new byte[] { 15, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; off += vals[i].Length, i++)
            o.Write(new byte[] { opts[i], (byte)(off >> 8), (byte)off, 0, (byte)vals[i].Length });
        o.WriteByte(0xFF);
        foreach (var v in vals) o.Write(v);
    }

    // Any login is taken: database and collation changes, LOGINACK for TDS 7.4, DONE.
    void Login()
    {
        // The database change always names book, whatever database the login asked for, and any
        // user name and password are accepted; SQL Server checks both.
        Token(0xE3, [1, .. BVarChar("book"), .. BVarChar("master")]);
        Token(0xE3, [7, 5, .. Collation, 0]);
        Token(0xAD, [1, 0x74, 0, 0, 4, .. BVarChar("sqlserver stand-in"), 15, 0, 0, 0]);
        Done(0xFD, 0, 0);
    }

    // RPC: sp_executesql with the statement, its declarations and the typed parameter values.
    void Rpc(byte[] m)
    {
        int p = BitConverter.ToInt32(m);
        int nameLength = BitConverter.ToUInt16(m, p);
        // The procedure name or id is skipped unread and the first parameter is run as the
        // statement, so every RPC is treated as sp_executesql; SQL Server runs the procedure that
        // is named.
        p += 2 + (nameLength == 0xFFFF ? 2 : nameLength * 2) + 2;
        var values = new List<object>();
        var named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        while (p < m.Length && m[p] != 0xFF && m[p] != 0x80)
        {
            int n = m[p++];
            string name = Encoding.Unicode.GetString(m, p, n * 2);
            p += n * 2 + 1;
            var v = Value(m, ref p);
            values.Add(v);
            if (name.Length > 0) named[name] = v;
        }
        bool ok = Exec((string)values[0], named, true);
        o.Write(new byte[] { 0x79, 0, 0, 0, 0 });
        Done(0xFE, ok ? 0 : 2, 0);
    }

    static object Value(byte[] m, ref int p)
    {
        byte t = m[p++];
        if (t is 0xE7 or 0xA7 or 0xEF or 0xAF)
        {
            int max = BitConverter.ToUInt16(m, p);
            p += 2 + 5;
            var data = new MemoryStream();
            if (max == 0xFFFF)
            {
                if (BitConverter.ToUInt64(m, p) == ulong.MaxValue) { p += 8; return null; }
                for (p += 8; BitConverter.ToInt32(m, p) is int c and > 0; p += 4 + c) data.Write(m, p + 4, c);
                p += 4;
            }
            else
            {
                int len = BitConverter.ToUInt16(m, p);
                p += 2;
                if (len == 0xFFFF) return null;
                data.Write(m, p, len);
                p += len;
            }
            return t is 0xE7 or 0xEF ? Encoding.Unicode.GetString(data.ToArray()) : Encoding.Latin1.GetString(data.ToArray());
        }
        int size = m[p + 1], q = p + 2;
        p = q + size;
        if (size == 0) return null;
        return t switch
        {
            0x6D => size == 4 ? BitConverter.ToSingle(m, q) : BitConverter.ToDouble(m, q),
            0x6F => size == 4
                ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, q)).AddMinutes(BitConverter.ToUInt16(m, q + 2))
                : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, q)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, q + 4) / 0.3)),
            _ => size switch { 1 => m[q], 2 => BitConverter.ToInt16(m, q), 4 => BitConverter.ToInt32(m, q), _ => BitConverter.ToInt64(m, q) },
        };
    }

    // Runs one statement; answers with its rows or its row count, or with an ERROR token.
    bool Exec(string sql, Dictionary<string, object> named, bool rpc)
    {
        byte done = rpc ? (byte)0xFF : (byte)0xFD;
        sql = Regex.Replace(sql, @"^\s*delete\s+(?!from\b)", "DELETE FROM ", RegexOptions.IgnoreCase);
        lock (db)
        {
            try
            {
                using var cmd = db.CreateCommand();
                cmd.CommandText = sql;
                foreach (Match name in Regex.Matches(sql, @"@\w+"))
                    if (named.TryGetValue(name.Value, out var v) && !cmd.Parameters.Contains(name.Value))
                        cmd.Parameters.AddWithValue(name.Value, v ?? DBNull.Value);
                using var r = cmd.ExecuteReader();
                if (r.FieldCount == 0) { Done(done, 0x10, r.RecordsAffected); return true; }
                bool more = r.Read();
                var kinds = new char[r.FieldCount];
                o.WriteByte(0x81);
                o.Write(BitConverter.GetBytes((ushort)r.FieldCount));
                for (int i = 0; i < kinds.Length; i++)
                {
                    // Columns are described only as int, float, datetime or nvarchar(max), guessed
                    // from SQLite's declared type, rather than with the exact type SQL Server
                    // would report.
                    kinds[i] = Kind(r.GetDataTypeName(i));
                    o.Write(new byte[] { 0, 0, 0, 0, 1, 0 });
                    o.Write(kinds[i] switch
                    {
                        'i' => new byte[] { 0x26, 4 },
                        'f' => new byte[] { 0x6D, 8 },
                        'd' => new byte[] { 0x6F, 8 },
                        _ => [0xE7, 0xFF, 0xFF, .. Collation],
                    });
                    o.Write(BVarChar(r.GetName(i)));
                }
                long rows = 0;
                for (; more; more = r.Read(), rows++)
                {
                    o.WriteByte(0xD1);
                    for (int i = 0; i < kinds.Length; i++) Write(kinds[i], r.IsDBNull(i) ? null : r.GetValue(i));
                }
                Done(done, 0x10, rows);
                return true;
            }
            catch (Exception e) when (e is SqliteException or FormatException or InvalidOperationException)
            {
                var msg = Encoding.Unicode.GetBytes(e.Message);
                // Every error gets the same number, state and class and no procedure or line,
                // whereas SQL Server sends the number and severity of the actual error.
                Token(0xAA, [.. BitConverter.GetBytes(50000), 1, 16, .. BitConverter.GetBytes((ushort)e.Message.Length), .. msg,
                    .. BVarChar("sqlserver"), 0, 0, 0, 0, 0]);
                Done(done, 0x02, 0);
                return false;
            }
        }
    }

    // The column's kind from its declared type (int, float, datetime, else nvarchar).
    static char Kind(string decl)
    {
        decl = decl.ToUpperInvariant();
        if (decl.Contains("INT")) return 'i';
        if (decl.Contains("FLOA") || decl.Contains("REAL") || decl.Contains("DOUB") || decl.Contains("MONEY")) return 'f';
        return decl.Contains("DATE") ? 'd' : 's';
    }

    void Write(char kind, object v)
    {
        if (v == null) { o.Write(kind == 's' ? BitConverter.GetBytes(ulong.MaxValue) : new byte[1]); return; }
        var inv = CultureInfo.InvariantCulture;
        switch (kind)
        {
            case 'i': o.WriteByte(4); o.Write(BitConverter.GetBytes(Convert.ToInt32(v, inv))); break;
            case 'f': o.WriteByte(8); o.Write(BitConverter.GetBytes(Convert.ToDouble(v, inv))); break;
            case 'd':
                var span = Convert.ToDateTime(v, inv) - new DateTime(1900, 1, 1);
                int days = (int)Math.Floor(span.TotalDays);
                o.WriteByte(8);
                o.Write(BitConverter.GetBytes(days));
                o.Write(BitConverter.GetBytes((uint)Math.Round((span - TimeSpan.FromDays(days)).TotalMilliseconds * 0.3)));
                break;
            default:
                var data = Encoding.Unicode.GetBytes(Convert.ToString(v, inv));
                o.Write(BitConverter.GetBytes((ulong)data.Length));
                if (data.Length > 0) { o.Write(BitConverter.GetBytes(data.Length)); o.Write(data); }
                o.Write(new byte[4]);
                break;
        }
    }

    static byte[] BVarChar(string text) => [(byte)text.Length, .. Encoding.Unicode.GetBytes(text)];

    void Token(byte token, byte[] data)
    {
        o.WriteByte(token);
        o.Write(BitConverter.GetBytes((ushort)data.Length));
        o.Write(data);
    }

    void Done(byte token, int status, long count)
    {
        o.WriteByte(token);
        o.Write(BitConverter.GetBytes((ushort)status));
        o.Write(new byte[2]);
        o.Write(BitConverter.GetBytes(count));
    }
}

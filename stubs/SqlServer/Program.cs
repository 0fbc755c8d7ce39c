// A stand-in for SQL Server for this project's tests and local runs, not SQL Server.
// It speaks just enough TDS 7.4 for the Mono SqlClient on 127.0.0.1:1433 and [::1]:1433
// and hands the statements, lightly rewritten, to SQLite (see Db.cs).
// Usage: SqlServer <db/prjstart.sql> <database file>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        if (args.Length != 2) { Console.Error.WriteLine("usage: SqlServer <prjstart.sql> <database file>"); Environment.Exit(2); }
        var db = new Db(args[0], args[1]);
        foreach (var ip in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
        {
            var l = new TcpListener(ip, 1433);
            try { l.Start(); }
            catch (SocketException e) when (ip != IPAddress.Loopback) { Console.Error.WriteLine("[::1]:1433: " + e.Message); continue; }
            new Thread(() => { while (true) { var c = l.AcceptTcpClient(); new Thread(() => new Session(c, db).Run()) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
        }
        Console.WriteLine("SqlServer stand-in listening on 1433");
        Thread.Sleep(Timeout.Infinite);
    }
}

// One client connection: reads TDS messages and answers each in full.
class Session
{
    readonly TcpClient client; readonly Stream s; readonly Db db;
    int packetSize = 4096, newSize; byte packetId; bool reset;

    public Session(TcpClient c, Db d) { client = c; s = c.GetStream(); db = d; }

    public void Run()
    {
        try
        {
            while (true)
            {
                var m = Read(out int type);
                if (m == null) break;
                var o = new Tds();
                // A reset request only gets its acknowledgement here, whereas SQL Server also
                // restores the session's options and database.
                if (reset) { o.Token(0xE3, t => { t.B(18); t.B(0); t.B(0); }); reset = false; }
                switch (type)
                {
                    case 0x12: PreLogin(o); break;
                    case 0x10: Login(m, o); break;
                    // Requests from every client run one at a time on the single shared SQLite
                    // connection, unlike SQL Server, which serves sessions concurrently.
                    case 0x01: lock (db) db.Batch(Encoding.Unicode.GetString(m[HeadersEnd(m)..]), o); break;
                    case 0x03: Rpc(m, o); break;
                    case 0x06: o.Done(0xFD, 0x20, 0, 0); break;
                    default: o.Done(0xFD, 0, 0, 0); break;
                }
                Send(o.ToArray());
                if (newSize > 0) { packetSize = newSize; newSize = 0; }
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { client.Close(); }
    }

    byte[] Read(out int type)
    {
        var m = new MemoryStream(); var h = new byte[8]; type = 0;
        while (true)
        {
            if (!Fill(h)) return null;
            type = h[0];
            if ((h[1] & 0x18) != 0) reset = true;
            var p = new byte[(h[2] << 8 | h[3]) - 8];
            if (!Fill(p)) return null;
            m.Write(p);
            if ((h[1] & 1) != 0) return m.ToArray();
        }
    }

    bool Fill(byte[] b)
    {
        for (int n = 0, r; n < b.Length; n += r)
            if ((r = s.Read(b, n, b.Length - n)) <= 0) return false;
        return true;
    }

    void Send(byte[] data)
    {
        int max = packetSize - 8, off = 0;
        do
        {
            int n = Math.Min(max, data.Length - off);
            var p = new byte[n + 8];
            p[0] = 4; p[1] = (byte)(off + n == data.Length ? 1 : 0);
            // Every packet carries SPID 51 (0x0033) whatever the session, while SQL Server gives
            // each connection its own.
            p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[5] = 0x33; p[6] = ++packetId;
            Array.Copy(data, off, p, 8, n);
            s.Write(p);
            off += n;
        } while (off < data.Length);
    }

    // PRELOGIN answer: version 11.0, encryption not supported, no instance, no MARS.
    static void PreLogin(Tds o)
    {
        o.Raw(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
            11, 0, 8, 0x34, 0, 0, 2, 0, 0 });
    }

    // LOGIN7: any login is accepted; the packet size and database asked for are granted.
    void Login(byte[] m, Tds o)
    {
        int size = BitConverter.ToInt32(m, 8);
        int dbOff = BitConverter.ToUInt16(m, 68), dbLen = BitConverter.ToUInt16(m, 70);
        // The requested database name is echoed back without any check that it exists, whereas SQL
        // Server rejects a login to a database it does not have.
        string name = dbLen > 0 ? Encoding.Unicode.GetString(m, dbOff, dbLen * 2) : "prjstart";
        o.Token(0xE3, t => { t.B(1); t.BStr(name); t.BStr("master"); });
        o.Token(0xE3, t => { t.B(7); t.B(5); t.Raw(TType.Collation); t.B(0); });
        if (size >= 512 && size <= 32767)
            o.Token(0xE3, t => { t.B(4); t.BStr(size.ToString()); t.BStr(packetSize.ToString()); });
        o.Token(0xAD, t => { t.B(1); t.Raw(new byte[] { 0x74, 0, 0, 4 }); t.BStr("Microsoft SQL Server"); t.Raw(new byte[] { 11, 0, 8, 0x34 }); });
        o.Done(0xFD, 0, 0, 0);
        if (size >= 512 && size <= 32767) newSize = size;
    }

    // ALL_HEADERS comes first in SQL batch and RPC messages.
    static int HeadersEnd(byte[] m) => BitConverter.ToInt32(m, 0);

    void Rpc(byte[] m, Tds o)
    {
        var r = new Rd(m, HeadersEnd(m));
        while (r.More)
        {
            int n = r.U16();
            // Of the numbered procedure ids only 10, sp_executesql, is understood. Any other id is
            // named unsupported and then fails as an unknown procedure, whereas SQL Server accepts
            // the others too.
            string name = n == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "unsupported") : r.Ucs(n);
            r.U16();
            var ps = new List<Param>();
            try
            {
                while (r.More && r.Peek < 0x80)
                {
                    var p = new Param { Name = r.Ucs(r.U8()), Status = r.U8() };
                    p.Type = TType.Read(r);
                    p.Value = p.Type.ReadValue(r);
                    ps.Add(p);
                }
            }
            catch (NotSupportedException e) { o.Error(50000, e.Message, name); o.Done(0xFE, 2, 0, 0); return; }
            lock (db) db.Call(name, ps, o);
            if (r.More) r.U8();
        }
    }
}

class Param { public string Name; public int Status; public TType Type; public object Value; }

// Reads a request message.
class Rd
{
    readonly byte[] m; int p;
    public Rd(byte[] m, int p) { this.m = m; this.p = p; }
    public bool More => p < m.Length;
    public int Peek => m[p];
    public int U8() => m[p++];
    public int U16() { p += 2; return BitConverter.ToUInt16(m, p - 2); }
    public int I32() { p += 4; return BitConverter.ToInt32(m, p - 4); }
    public long I64() { p += 8; return BitConverter.ToInt64(m, p - 8); }
    public byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(m, p, b, 0, n); p += n; return b; }
    public string Ucs(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
}

// Builds a response message.
class Tds
{
    readonly MemoryStream s = new MemoryStream();
    public byte[] ToArray() => s.ToArray();
    public void B(int b) => s.WriteByte((byte)b);
    public void U16(int v) { B(v); B(v >> 8); }
    public void I32(long v) { for (int i = 0; i < 4; i++) B((int)(v >> 8 * i)); }
    public void I64(long v) { for (int i = 0; i < 8; i++) B((int)(v >> 8 * i)); }
    public void Raw(byte[] b) => s.Write(b, 0, b.Length);
    public void Append(Tds t) => t.s.WriteTo(s);
    public void BStr(string v) { B(v.Length); Raw(Encoding.Unicode.GetBytes(v)); }
    public void UsStr(string v) { U16(v.Length); Raw(Encoding.Unicode.GetBytes(v)); }

    // A token whose body is preceded by its length.
    public void Token(int token, Action<Tds> body)
    {
        var t = new Tds(); body(t);
        B(token); U16((int)t.s.Length); t.s.WriteTo(s);
    }

    // DONE (0xFD), DONEPROC (0xFE), DONEINPROC (0xFF); status 1 more, 2 error, 0x10 count valid.
    public void Done(int token, int status, int cmd, long count) { B(token); U16(status); U16(cmd); I64(count); }

    public void Error(int number, string message, string proc)
    {
        Token(0xAA, t => { t.I32(number); t.B(1); t.B(16); t.UsStr(message); t.BStr("localhost"); t.BStr(proc); t.I32(1); });
    }

    public void Result(List<string> names, List<TType> types, List<object[]> rows)
    {
        B(0x81); U16(names.Count);
        for (int i = 0; i < names.Count; i++) { I32(0); U16(1); types[i].Write(this); BStr(names[i]); }
        foreach (var row in rows)
        {
            B(0xD1);
            for (int i = 0; i < row.Length; i++) types[i].WriteValue(this, row[i]);
        }
    }
}

// A TDS type as sent in TYPE_INFO, and its values. Fixed-length types are read, and
// written back as their nullable counterparts.
class TType
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS
    static readonly Encoding Ansi = Encoding.Latin1;
    static readonly DateTime Epoch = new DateTime(1900, 1, 1);
    public int Code, Len, Prec, Scale; public bool Fixed; public byte[] Coll;

    public TType(int code, int len) { Code = code; Len = len; if (Char) Coll = Collation; }
    bool Char => Code is 0xA7 or 0xAF or 0xE7 or 0xEF or 0x23 or 0x63;
    bool Unicode => Code is 0xE7 or 0xEF or 0x63;
    bool ShortLen => Code is 0xA7 or 0xAF or 0xE7 or 0xEF or 0xA5 or 0xAD;
    bool LongLen => Code is 0x22 or 0x23 or 0x63;

    public static TType Read(Rd r)
    {
        int code = r.U8();
        int fix = code switch { 0x30 or 0x32 => 1, 0x34 => 2, 0x38 or 0x3B or 0x7A or 0x3A => 4, 0x7F or 0x3E or 0x3C or 0x3D => 8, _ => 0 };
        if (fix > 0)
        {
            int n = code switch { 0x32 => 0x68, 0x3B or 0x3E => 0x6D, 0x3C or 0x7A => 0x6E, 0x3A or 0x3D => 0x6F, _ => 0x26 };
            return new TType(n, fix) { Fixed = true };
        }
        var t = new TType(code, 0);
        if (code is 0x26 or 0x68 or 0x6D or 0x6E or 0x6F or 0x24 or 0x6A or 0x6C)
        {
            t.Len = r.U8();
            if (code is 0x6A or 0x6C) { t.Prec = r.U8(); t.Scale = r.U8(); }
        }
        else if (t.ShortLen) t.Len = r.U16();
        else if (t.LongLen) t.Len = r.I32();
        else throw new NotSupportedException("unsupported TDS type 0x" + code.ToString("X2"));
        if (t.Char) t.Coll = r.Bytes(5);
        return t;
    }

    public object ReadValue(Rd r)
    {
        byte[] b;
        if (Fixed) b = r.Bytes(Len);
        else if (ShortLen && Len == 0xFFFF)
        {
            if (r.I64() == -1) return null;
            var m = new MemoryStream();
            for (int n; (n = r.I32()) != 0;) m.Write(r.Bytes(n));
            b = m.ToArray();
        }
        else
        {
            int n = ShortLen ? r.U16() : LongLen ? r.I32() : r.U8();
            if (ShortLen ? n == 0xFFFF : LongLen ? n == -1 : n == 0) return null;
            b = r.Bytes(n);
        }
        switch (Code)
        {
            case 0x26: return b.Length switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) };
            case 0x68: return b[0] != 0;
            case 0x6D: return b.Length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
            case 0x6E: return (b.Length == 4 ? BitConverter.ToInt32(b) : (long)BitConverter.ToInt32(b) << 32 | BitConverter.ToUInt32(b, 4)) / 10000m;
            case 0x6F:
                return b.Length == 4 ? Epoch.AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2))
                    : Epoch.AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
            case 0x6A: case 0x6C:
                var mag = new byte[16]; Array.Copy(b, 1, mag, 0, b.Length - 1);
                return new decimal(BitConverter.ToInt32(mag), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8), b[0] == 0, (byte)Scale);
            case 0x24: return new Guid(b).ToString();
        }
        return Char ? (Unicode ? Encoding.Unicode : Ansi).GetString(b) : b;
    }

    /// <summary>
    /// Types with a four-byte length can be read from requests but are refused when sending,
    /// whereas SQL Server returns them in results.
    /// </summary>
    public void Write(Tds o)
    {
        o.B(Code);
        if (ShortLen) o.U16(Len);
        else if (LongLen) throw new NotSupportedException("long types are not sent back");
        else { o.B(Len); if (Code is 0x6A or 0x6C) { o.B(Prec); o.B(Scale); } }
        if (Char) o.Raw(Coll);
    }

    public void WriteValue(Tds o, object v)
    {
        if (v == null || v is DBNull)
        {
            if (!ShortLen) o.B(0);
            else if (Len == 0xFFFF) o.I64(-1);
            else o.U16(0xFFFF);
            return;
        }
        var inv = System.Globalization.CultureInfo.InvariantCulture;
        switch (Code)
        {
            case 0x26:
                long x = Convert.ToInt64(v, inv);
                o.B(Len); for (int i = 0; i < Len; i++) o.B((int)(x >> 8 * i));
                return;
            case 0x68: o.B(1); o.B(Convert.ToBoolean(v, inv) ? 1 : 0); return;
            case 0x6D: o.B(Len); o.Raw(Len == 4 ? BitConverter.GetBytes(Convert.ToSingle(v, inv)) : BitConverter.GetBytes(Convert.ToDouble(v, inv))); return;
            case 0x6E:
                long c = (long)Math.Round(Convert.ToDecimal(v, inv) * 10000);
                o.B(Len); if (Len == 8) o.I32(c >> 32); o.I32(c);
                return;
            case 0x6F:
                var d = Db.ToDate(v);
                int days = (d.Date - Epoch).Days;
                if (Len == 4) { o.B(4); o.U16(days); o.U16((int)d.TimeOfDay.TotalMinutes); return; }
                long ticks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                if (ticks >= 25920000) { days++; ticks = 0; }
                o.B(8); o.I32(days); o.I32(ticks);
                return;
            case 0x24: o.B(16); o.Raw(Guid.Parse(v.ToString()).ToByteArray()); return;
        }
        if (!ShortLen) throw new NotSupportedException("cannot send type 0x" + Code.ToString("X2"));
        byte[] b = Char ? (Unicode ? Encoding.Unicode : Ansi).GetBytes(Db.Text(v)) : v as byte[] ?? Encoding.UTF8.GetBytes(Db.Text(v));
        if (Len != 0xFFFF)
        {
            if (b.Length > Len) Array.Resize(ref b, Len);
            o.U16(b.Length); o.Raw(b);
            return;
        }
        o.I64(b.Length);
        if (b.Length > 0) { o.I32(b.Length); o.Raw(b); }
        o.I32(0);
    }
}

// The SQL side of the stand-in: runs the T-SQL this project sends on SQLite, rewriting
// only the forms the project uses, and keeps the stored procedures of db/prjstart.sql.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

class SqlError : Exception { public int Number; public SqlError(int n, string m) : base(m) { Number = n; } }

class Var { public string Type; public object Value; }

class Proc { public string Name, Body; public List<(string Name, string Type, bool Out)> Params = new(); }

class Db
{
    const RegexOptions I = RegexOptions.IgnoreCase, IS = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    const string Fmt = "yyyy-MM-dd HH:mm:ss.fff";
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    readonly SqliteConnection con;
    readonly Dictionary<string, Proc> procs = new(StringComparer.OrdinalIgnoreCase);

    public Db(string script, string file)
    {
        bool create = !File.Exists(file);
        con = new SqliteConnection("Data Source=" + file + ";Pooling=False");
        con.Open();
        // getdate() here gives the local time as text in Fmt, which SQLite stores and compares as
        // a string, while SQL Server's GETDATE returns a datetime value.
        con.CreateFunction("getdate", () => DateTime.Now.ToString(Fmt, Inv));
        Cmd("pragma synchronous = off", null).ExecuteNonQuery();
        if (create)
        {
            try
            {
                Cmd("create table _procs (name text primary key collate nocase, source text)", null).ExecuteNonQuery();
                string text = Regex.Replace(File.ReadAllText(script), @"--[^\n]*", "");
                foreach (var batch in Regex.Split(text, @"^\s*GO\s*$", RegexOptions.Multiline | I).Where(b => b.Trim() != ""))
                {
                    if (!Regex.IsMatch(batch, @"^\s*create\s+proc", I)) { Exec(batch, new(), new Tds(), 0xFD); continue; }
                    var c = Cmd("insert into _procs values (@name, @source)", null);
                    c.Parameters.AddWithValue("@name", ParseProc(batch).Name);
                    c.Parameters.AddWithValue("@source", batch.Trim());
                    c.ExecuteNonQuery();
                }
            }
            catch { con.Close(); File.Delete(file); throw; }
        }
        using var r = Cmd("select source from _procs", null).ExecuteReader();
        while (r.Read()) { var p = ParseProc(r.GetString(0)); procs[p.Name] = p; }
    }

    static Proc ParseProc(string src)
    {
        var m = Regex.Match(src, @"^\s*create\s+proc(?:edure)?\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?(.*?)\bas\s+begin\b(.*)\bend\s*;?\s*$", IS);
        if (!m.Success) throw new FormatException("cannot read procedure: " + src.Trim().Split('\n')[0]);
        var p = new Proc { Name = m.Groups[1].Value, Body = m.Groups[3].Value };
        string decl = m.Groups[2].Value.Trim();
        if (decl.StartsWith("(") && decl.EndsWith(")")) decl = decl[1..^1];
        foreach (var d in Split(decl, ',', 0, false, out _).Where(d => d.Trim() != ""))
        {
            var pm = Regex.Match(d, @"^\s*(@\w+)\s+(\w+(?:\s*\([^)]*\))?)(?:\s*=\s*\S+)?(\s+out(?:put)?)?\s*$", I);
            if (!pm.Success) throw new FormatException("cannot read parameter: " + d.Trim());
            p.Params.Add((pm.Groups[1].Value, Regex.Replace(pm.Groups[2].Value, @"\s", "").ToLowerInvariant(), pm.Groups[3].Success));
        }
        return p;
    }

    // A SQL batch (packet type 1).
    public void Batch(string sql, Tds o)
    {
        try { Exec(sql, new(), o, 0xFD); o.Done(0xFD, 0, 0, 0); }
        catch (Exception e) { Fail(e, "", o); o.Done(0xFD, 2, 0, 0); }
    }

    // An RPC: sp_executesql, the parameter query of DeriveParameters, or a procedure of ours.
    public void Call(string name, List<Param> ps, Tds o)
    {
        string proc = Regex.Replace(name, @"[\[\]]", "").Split('.').Last().Trim();
        var vars = new Dictionary<string, Var>();
        var keys = new string[ps.Count];
        try
        {
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                // Only the values from the third parameter on are bound. The parameter-definition
                // string in ps[1] is never read, whereas SQL Server uses it to type and check the
                // parameters.
                for (int i = 2; i < ps.Count; i++) vars[keys[i] = Key(ps[i].Name)] = new Var { Value = ps[i].Value };
                Exec(Text(ps[0].Value), vars, o, 0xFF);
            }
            else if (proc.StartsWith("sp_procedure_params", StringComparison.OrdinalIgnoreCase))
                ParamsOf(procs.GetValueOrDefault(Text(ps[0].Value).Trim()), o);
            else
            {
                var p = Find(proc);
                // A parameter the caller leaves out stays null. A declared default is matched by
                // ParseProc but never applied, and a missing required parameter raises no error as
                // it would in SQL Server.
                foreach (var d in p.Params) vars[Key(d.Name)] = new Var { Type = d.Type };
                for (int i = 0; i < ps.Count; i++)
                {
                    int j = ps[i].Name == "" ? i : p.Params.FindIndex(d => Key(d.Name) == Key(ps[i].Name));
                    if (j < 0 || j >= p.Params.Count) throw new SqlError(8145, ps[i].Name.Trim() + " is not a parameter for procedure " + p.Name + ".");
                    keys[i] = Key(p.Params[j].Name);
                    vars[keys[i]].Value = Coerce(ps[i].Value, p.Params[j].Type);
                }
                Exec(p.Body, vars, o, 0xFF);
            }
            // The return status sent is always 0, whereas SQL Server sends the value the procedure
            // returns.
            o.B(0x79); o.I32(0);
            for (int i = 0; i < ps.Count; i++)
            {
                if ((ps[i].Status & 1) == 0) continue;
                var t = new Tds();
                t.B(0xAC); t.U16(i); t.BStr(ps[i].Name); t.B(1); t.I32(0); t.U16(0);
                ps[i].Type.Write(t);
                ps[i].Type.WriteValue(t, keys[i] != null && vars.TryGetValue(keys[i], out var v) ? v.Value : null);
                o.Append(t);
            }
            o.Done(0xFE, 0, 0, 0);
        }
        catch (Exception e) { Fail(e, proc, o); o.Done(0xFE, 2, 0, 0); }
    }

    static string Key(string name) => name.Trim().ToLowerInvariant();

    static void Fail(Exception e, string proc, Tds o)
    {
        Console.Error.WriteLine("error" + (proc == "" ? "" : " in " + proc) + ": " + e.Message);
        // Errors not raised as SqlError all report number 50000 with SQLite's message, not the
        // number and text SQL Server would give.
        o.Error(e is SqlError s ? s.Number : 50000, e.Message, proc);
    }

    Proc Find(string name) => procs.TryGetValue(name.Trim(), out var p) ? p : throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");

    // What sp_procedure_params_100_managed answers, read off the procedure's declaration;
    // no rows for an unknown procedure.
    static void ParamsOf(Proc p, Tds o)
    {
        var names = "PARAMETER_NAME PARAMETER_TYPE MANAGED_DATA_TYPE CHARACTER_MAXIMUM_LENGTH NUMERIC_PRECISION NUMERIC_SCALE TYPE_NAME SS_DATETIME_PRECISION".Split(' ').ToList();
        TType str = new(0xE7, 256), i2 = new(0x26, 2), i4 = new(0x26, 4);
        var rows = new List<object[]>();
        if (p != null) rows.Add(new object[] { "@RETURN_VALUE", 4, 8, null, 10, 0, "int", null });
        foreach (var (name, type, output) in p?.Params ?? new())
        {
            var m = Regex.Match(type, @"^(\w+)(?:\((\w+))?");
            string b = m.Groups[1].Value;
            int[] info = TypeInfo.TryGetValue(b, out var x) ? x : throw new SqlError(50000, "unknown type " + type);
            object len = b is "image" or "text" ? int.MaxValue : b == "ntext" ? 1073741823
                : info[1] == 0 && b != "uniqueidentifier" ? (m.Groups[2].Value is "" ? 1 : m.Groups[2].Value == "max" ? -1 : int.Parse(m.Groups[2].Value)) : null;
            rows.Add(new object[] { name, output ? 2 : 1, info[0], len, info[1] > 0 ? info[1] : null, info[1] > 0 ? info[2] : null, b, null });
        }
        o.Result(names, new List<TType> { str, i2, i2, i4, i2, i2, str, i4 }, rows);
        o.Done(0xFF, 0x11, 0xC1, rows.Count);
    }

    // T-SQL type name: SqlDbType, numeric precision (0: a length applies), scale.
    static readonly Dictionary<string, int[]> TypeInfo = new()
    {
        ["bigint"] = new[] { 0, 19, 0 }, ["binary"] = new[] { 1, 0, 0 }, ["bit"] = new[] { 2, 1, 0 }, ["char"] = new[] { 3, 0, 0 },
        ["datetime"] = new[] { 4, 23, 3 }, ["decimal"] = new[] { 5, 18, 0 }, ["numeric"] = new[] { 5, 18, 0 }, ["float"] = new[] { 6, 53, 0 },
        ["image"] = new[] { 7, 0, 0 }, ["int"] = new[] { 8, 10, 0 }, ["money"] = new[] { 9, 19, 4 }, ["nchar"] = new[] { 10, 0, 0 },
        ["ntext"] = new[] { 11, 0, 0 }, ["nvarchar"] = new[] { 12, 0, 0 }, ["real"] = new[] { 13, 24, 0 }, ["uniqueidentifier"] = new[] { 14, 0, 0 },
        ["smalldatetime"] = new[] { 15, 16, 0 }, ["smallint"] = new[] { 16, 5, 0 }, ["smallmoney"] = new[] { 17, 10, 4 }, ["text"] = new[] { 18, 0, 0 },
        ["tinyint"] = new[] { 20, 3, 0 }, ["varbinary"] = new[] { 21, 0, 0 }, ["varchar"] = new[] { 22, 0, 0 },
    };

    // Runs the statements of a batch or procedure body; each result set, row count or
    // variable assignment as SQL Server does. done: the token that ends each statement.
    void Exec(string sql, Dictionary<string, Var> vars, Tds o, int done)
    {
        foreach (var raw in Split(sql, ';', 0, false, out _))
        {
            string st = Translate(raw);
            Match m;
            // SET options such as NOCOUNT are skipped without effect, so row counts are still
            // sent, while SQL Server applies them to the session.
            if (st == "" || Regex.IsMatch(st, @"^set\s+[^@]", I)) continue;
            if ((m = Regex.Match(st, @"^set\s+(@\w+)\s*=\s*(.*)$", IS)).Success)
                Set(vars, m.Groups[1].Value, Query("select " + m.Groups[2].Value, vars).rows.FirstOrDefault()?[0]);
            else if (Regex.IsMatch(st, @"^select\s+@\w+\s*=", I))
            {
                var items = Split(st, ',', 6, true, out int end).Select(x => Regex.Match(x, @"^\s*(@\w+)\s*=\s*(.*)$", RegexOptions.Singleline)).ToList();
                foreach (var row in Query("select " + string.Join(",", items.Select(x => x.Groups[2].Value)) + " " + st[end..], vars).rows)
                    for (int i = 0; i < items.Count; i++) Set(vars, items[i].Groups[1].Value, row[i]);
            }
            else
            {
                var (names, decls, rows, changed) = Query(st, vars);
                int cmd = Regex.Match(st, @"^\w+").Value.ToLowerInvariant() switch { "select" => 0xC1, "insert" => 0xC3, "delete" => 0xC4, "update" => 0xC5, _ => 0 };
                if (names.Count == 0) { o.Done(done, cmd == 0 ? 1 : 0x11, cmd, changed); continue; }
                var types = names.Select((_, i) => ColType(decls[i], rows.Select(r => r[i]).ToList())).ToList();
                var t = new Tds();
                t.Result(names, types, rows);
                t.Done(done, 0x11, 0xC1, rows.Count);
                o.Append(t);
            }
        }
    }

    void Set(Dictionary<string, Var> vars, string name, object value)
    {
        if (!vars.TryGetValue(name, out var v)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
        v.Value = Coerce(value, v.Type);
    }

    (List<string> names, List<string> decls, List<object[]> rows, int changed) Query(string sql, Dictionary<string, Var> vars)
    {
        using var c = Cmd(sql, vars);
        using var r = c.ExecuteReader();
        var names = Enumerable.Range(0, r.FieldCount).Select(i => Regex.IsMatch(r.GetName(i), @"^\w+$") ? r.GetName(i) : "").ToList();
        var decls = Enumerable.Range(0, r.FieldCount).Select(r.GetDataTypeName).ToList();
        var rows = new List<object[]>();
        while (r.Read()) rows.Add(Enumerable.Range(0, r.FieldCount).Select(i => r.IsDBNull(i) ? null : r.GetValue(i)).ToArray());
        return (names, decls, rows, r.RecordsAffected);
    }

    SqliteCommand Cmd(string sql, Dictionary<string, Var> vars)
    {
        var c = con.CreateCommand();
        c.CommandText = sql;
        // Decimal values are bound as double, so money and decimal amounts lose exactness, unlike
        // SQL Server, which keeps them exact.
        foreach (var kv in vars ?? new())
            c.Parameters.AddWithValue(kv.Key, kv.Value.Value switch
            {
                null => DBNull.Value, decimal d => (double)d, DateTime d => d.ToString(Fmt, Inv), bool b => b ? 1L : 0L,
                byte or short or int => Convert.ToInt64(kv.Value.Value), float f => (double)f, var x => x
            });
        return c;
    }

    // The column type SQL Server would send: the declared one, else one that fits the values.
    static TType ColType(string decl, List<object> values)
    {
        string k = Regex.Match(decl ?? "", @"^\w*").Value.ToLowerInvariant();
        var v = values.FirstOrDefault(x => x != null);
        if (k is "" or "blob") k = v is long ? "int" : v is double ? "money" : v is byte[] ? "image" : "nvarchar";
        switch (k)
        {
            case "int" or "integer" or "smallint" or "tinyint" or "bit" or "bigint":
                return new TType(0x26, k != "bigint" && values.All(x => x is not long l || (l >= int.MinValue && l <= int.MaxValue)) ? 4 : 8);
            case "money" or "smallmoney" or "real" or "float" or "double" or "decimal" or "numeric": return new TType(0x6E, 8);
            case "datetime" or "smalldatetime" or "date": return new TType(0x6F, 8);
            case "image" or "varbinary" or "binary": return new TType(0xA5, 0xFFFF);
            default: return new TType(0xE7, values.Any(x => x != null && Text(x).Length > 4000) ? 0xFFFF : 8000);
        }
    }

    // A value as a variable of the given T-SQL type holds it (as SQLite stores it).
    static object Coerce(object v, string type)
    {
        if (v == null || type == null) return v;
        switch (Regex.Match(type, @"^\w*").Value)
        {
            case "int" or "bigint" or "smallint" or "tinyint" or "bit": return Convert.ToInt64(v is string s ? s.Trim() : v, Inv);
            case "money" or "smallmoney" or "decimal" or "numeric" or "float" or "real": return Convert.ToDouble(v, Inv);
            case "datetime" or "smalldatetime" or "date": return ToDate(v).ToString(Fmt, Inv);
            case "image" or "varbinary" or "binary": return v as byte[] ?? Encoding.UTF8.GetBytes(Text(v));
            default: return Text(v);
        }
    }

    public static DateTime ToDate(object v) => v is DateTime d ? d : DateTime.Parse(Text(v), Inv);

    public static string Text(object v) => v switch
    {
        string s => s, DateTime d => d.ToString(Fmt, Inv), byte[] b => Encoding.UTF8.GetString(b), _ => Convert.ToString(v, Inv)
    };

    // Rewrites the T-SQL forms this project uses into SQLite's; the rest passes unchanged.
    static string Translate(string sql)
    {
        var parts = Regex.Split(sql, "('(?:[^']|'')*')");
        for (int i = 0; i < parts.Length; i += 2)
        {
            string s = parts[i];
            s = Regex.Replace(s, @"\bisnull\s*\(", "ifnull(", I);
            s = Regex.Replace(s, @"@@identity\b", "last_insert_rowid()", I);
            // newid() becomes random(), which yields a random 64-bit integer rather than the
            // uniqueidentifier SQL Server returns.
            s = Regex.Replace(s, @"\bnewid\s*\(\s*\)", "random()", I);
            s = Regex.Replace(s, @"\bas\s+money\s*\)", "as real)", I);
            s = Regex.Replace(s, @"\bconvert\s*\(\s*char\s*\(\s*10\s*\)\s*,\s*([\w.]+)\s*,\s*110\s*\)", "strftime('%m-%d-%Y',$1)", I);
            s = Regex.Replace(s, @"(?<!@)@\w+", x => x.Value.ToLowerInvariant());
            parts[i] = s;
        }
        sql = string.Concat(parts).Trim();
        var top = Regex.Match(sql, @"^select\s+top\s+(\d+)\s+(.*)$", IS);
        if (top.Success) sql = "select " + top.Groups[2].Value + " limit " + top.Groups[1].Value;
        if (Regex.IsMatch(sql, @"^select\s", I) && !Regex.IsMatch(sql, @"^select\s+@\w+\s*=", I))
        {
            // alias = expr in the select list
            var items = Split(sql, ',', 6, true, out int end)
                .Select(x => Regex.Replace(x, @"^\s*([a-z_]\w*)\s*=(.*?)\s*$", " $2 as $1", IS));
            sql = "select" + string.Join(",", items) + " " + sql[end..];
        }
        if (Regex.IsMatch(sql, @"^create\s+table", I))
        {
            // Any identity seed and increment are dropped, so ids start at 1 and step by 1
            // whatever the table declares, unlike SQL Server.
            sql = Regex.Replace(sql, @"\bint\s+identity\s*(\(\s*\d+\s*,\s*\d+\s*\))?(\s+not\s+null)?\s+primary\s+key", "integer primary key autoincrement", I);
            sql = Regex.Replace(sql, @"\bmoney\b", "money real", I);   // keeps the declared name, gives REAL affinity
            sql = Regex.Replace(sql, @"\b(n?varchar|n?char|n?text)\b(\s*\(\s*\w+\s*\))?", "$0 collate nocase", I);
        }
        return sql;
    }

    // Splits at sep outside quotes and parentheses, from index i; with stopAtFrom, ends at
    // a top-level FROM (end: where the list stopped).
    static List<string> Split(string s, char sep, int i, bool stopAtFrom, out int end)
    {
        var items = new List<string>();
        int depth = 0, from = i;
        bool q = false;
        for (; i < s.Length; i++)
        {
            char c = s[i];
            if (c == '\'') q = !q;
            if (q) continue;
            if (c == '(') depth++;
            else if (c == ')') depth--;
            else if (depth == 0 && c == sep) { items.Add(s[from..i]); from = i + 1; }
            else if (stopAtFrom && depth == 0 && (i == 0 || !Word(s[i - 1])) && string.Compare(s, i, "from", 0, 4, StringComparison.OrdinalIgnoreCase) == 0
                && (i + 4 == s.Length || !Word(s[i + 4]))) break;
        }
        items.Add(s[from..i]);
        end = i;
        return items;
    }

    static bool Word(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '@';
}

// Stand-in for Microsoft SQL Server: answers the TDS protocol (pre-login without encryption, login, SQL batches)
// on 127.0.0.1:<port> and runs each batch on a SQLite database file (Microsoft.Data.Sqlite on the system's libsqlite3).
// INFORMATION_SCHEMA.TABLES is read from SQLite's own catalog. `SqlServer PORT DBFILE`.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    public static class Server
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:{0}, database {1}", args[0], args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static TcpListener Start(int port, string dbFile)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                try { while (true) { TcpClient c = listener.AcceptTcpClient(); new Thread(() => Serve(c, dbFile)) { IsBackground = true }.Start(); } }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(TcpClient client, string dbFile)
        {
            using (client)
            using (NetworkStream s = client.GetStream())
            using (SqliteConnection db = new SqliteConnection("Data Source=" + dbFile))
            {
                try
                {
                    byte type;
                    byte[] data;
                    while ((data = Read(s, out type)) != null)
                    {
                        Tds r = new Tds();
                        // Every login is acknowledged without checking the user name or password,
                        // which SQL Server verifies; remote procedure calls, which SqlClient sends
                        // for any command with parameters, get only an error here, where SQL
                        // Server runs them.
                        if (type == 0x12) r.PreLogin();
                        else if (type == 0x10) { db.Open(); r.LoginAck(); }
                        else if (type == 0x01) Batch(db, Encoding.Unicode.GetString(data, BitConverter.ToInt32(data, 0), data.Length - BitConverter.ToInt32(data, 0)), r);
                        else if (type == 0x06) r.Done(0x20, 0);
                        else { r.Error("Only SQL batches are served"); }
                        r.Send(s);
                    }
                }
                catch (IOException) { }
            }
        }

        private static byte[] Read(Stream s, out byte type)
        {
            MemoryStream m = new MemoryStream();
            byte[] h = new byte[8];
            type = 0;
            do
            {
                if (!Fill(s, h)) return null;
                type = h[0];
                byte[] b = new byte[(h[2] << 8 | h[3]) - 8];
                if (!Fill(s, b)) return null;
                m.Write(b, 0, b.Length);
            } while ((h[1] & 1) == 0);
            return m.ToArray();
        }

        private static bool Fill(Stream s, byte[] b)
        {
            for (int n = 0, k; n < b.Length; n += k)
                if ((k = s.Read(b, n, b.Length - n)) <= 0) return false;
            return true;
        }

        private static void Batch(SqliteConnection db, string sql, Tds r)
        {
            // Only this view is translated, and every other statement goes to SQLite unchanged, so
            // T-SQL that SQLite rejects fails here though SQL Server would run it.
            sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.TABLES\b",
                "(select name TABLE_NAME, 'BASE TABLE' TABLE_TYPE from sqlite_master where type = 'table')", RegexOptions.IgnoreCase);
            try
            {
                using (SqliteCommand cmd = new SqliteCommand(sql, db))
                using (SqliteDataReader rd = cmd.ExecuteReader())
                {
                    if (rd.FieldCount == 0) { r.Done(0x10, rd.RecordsAffected); return; }
                    char[] kinds = new char[rd.FieldCount];
                    r.B(0x81).U16(rd.FieldCount);
                    for (int i = 0; i < kinds.Length; i++)
                    {
                        Type t = rd.GetFieldType(i);
                        kinds[i] = t == typeof(byte[]) ? 'b' : t == typeof(int) || t == typeof(long) || t == typeof(short) ? 'i'
                            : t == typeof(double) || t == typeof(float) || t == typeof(decimal) ? 'f' : 's';
                        r.U32(0).U16(1);
                        if (kinds[i] == 'i') r.B(0x26).B(8);
                        else if (kinds[i] == 'f') r.B(0x6D).B(8);
                        else if (kinds[i] == 'b') r.B(0xA5).U16(0xFFFF);
                        else r.B(0xE7).U16(0xFFFF).Raw(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
                        r.BStr(rd.GetName(i));
                    }
                    // Only the first result set of a batch is returned, where SQL Server sends one
                    // for each statement that yields rows.
                    long rows = 0;
                    for (; rd.Read(); rows++)
                    {
                        r.B(0xD1);
                        for (int i = 0; i < kinds.Length; i++)
                        {
                            object v = rd.IsDBNull(i) ? null : rd.GetValue(i);
                            if (kinds[i] == 'i') { if (v == null) r.B(0); else r.B(8).Raw(BitConverter.GetBytes(Convert.ToInt64(v))); }
                            else if (kinds[i] == 'f') { if (v == null) r.B(0); else r.B(8).Raw(BitConverter.GetBytes(Convert.ToDouble(v))); }
                            else r.Plp(v == null ? null : v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v)));
                        }
                    }
                    r.Done(0x10, rows);
                }
            }
            catch (SqliteException e) { r.Error(e.Message); }
        }
    }

    /// <summary>One response: TDS tokens, sent as packets of at most 4096 bytes.</summary>
    internal class Tds
    {
        private readonly MemoryStream _m = new MemoryStream();

        public Tds B(int b) { _m.WriteByte((byte)b); return this; }
        public Tds U16(int v) { return B(v).B(v >> 8); }
        public Tds U32(long v) { return U16((int)v).U16((int)(v >> 16)); }
        public Tds Raw(byte[] b) { _m.Write(b, 0, b.Length); return this; }
        public Tds BStr(string s) { return B(s.Length).Raw(Encoding.Unicode.GetBytes(s)); }

        public Tds Plp(byte[] v)
        {
            if (v == null) return U32(-1).U32(-1);
            U32(v.Length).U32(0);
            if (v.Length > 0) U32(v.Length).Raw(v);
            return U32(0);
        }

        public void PreLogin()
        {
            // VERSION 15.0, ENCRYPTION not supported, INSTOPT ok, THREADID empty, MARS off.
            Raw(new byte[] { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF,
                15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 });
        }

        public void LoginAck()
        {
            const string prog = "SQL Server stand-in";
            // The environment change always names master, whatever database the login asked for.
            B(0xE3).U16(3 + 2 * 6).B(1).BStr("master").B(0);
            B(0xAD).U16(1 + 4 + 1 + 2 * prog.Length + 4).B(1).Raw(new byte[] { 0x74, 0, 0, 4 }).BStr(prog).Raw(new byte[] { 15, 0, 0x07, 0xD0 });
            Done(0, 0);
        }

        public void Error(string text)
        {
            // Every failure comes back as error 50000, class 16, with the SQLite message, where
            // SQL Server gives the number of the actual error.
            B(0xAA).U16(4 + 1 + 1 + 2 + 2 * text.Length + 1 + 1 + 4).U32(50000).B(1).B(16).U16(text.Length).Raw(Encoding.Unicode.GetBytes(text)).B(0).B(0).U32(1);
            Done(2, 0);
        }

        public void Done(int status, long rows) { B(0xFD).U16(status).U16(0xC1).U32(rows).U32(rows >> 32); }

        public void Send(Stream s)
        {
            byte[] all = _m.ToArray();
            for (int off = 0, id = 1; off < all.Length || off == 0; id++)
            {
                int n = Math.Min(4088, all.Length - off);
                bool last = off + n >= all.Length;
                s.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, (byte)id, 0 }, 0, 8);
                s.Write(all, off, n);
                off += n;
                if (last) break;
            }
        }
    }
}

/*
 * Runs the connection layer end to end over loopback and checks its helper types. A server accepts
 * a client, which runs a passive ConnThread, while an active ConnThread keyed with Key dials in,
 * directly or through a relay. Both sides push connect and disconnect notes into a blocking queue,
 * and APDUs received on the passive side go into a second queue; tests drain both with timeouts,
 * because the threads report asynchronously. The remaining tests exercise number parsing, APDU
 * size limits, message id wrap-around and the two byte buffers on their own.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class AldaTorTests
{
    /// <summary>
    /// The active side always uses this key, while the passive side takes the key given to Link, so
    /// passing a different one makes authorisation fail.
    /// </summary>
    static readonly byte[] Key = Encoding.ASCII.GetBytes("0123456789abcdef");

    static int FreePort()
    {
        // Port 0 lets the system choose a free port. The listener is stopped straight away so that
        // MyServer can bind that number.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int p = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return p;
    }

    // A MyServer accepts, the accepted client runs a passive ConnThread, an active one dials in.
    class Link : IDisposable
    {
        /// <summary>
        /// Passive is assigned on the server's accept callback, so it stays null until a client is
        /// accepted; Dispose therefore uses Passive?.
        /// </summary>
        public ConnThread Active, Passive;
        public MyServer Server;
        /// <summary>
        /// Both sides report into one queue in no fixed order, so tests take two entries and sort
        /// them before comparing.
        /// </summary>
        public readonly BlockingCollection<string> Events = new BlockingCollection<string>();
        public readonly BlockingCollection<UalpApdu> Apdus = new BlockingCollection<UalpApdu>();

        public Link(byte[] passiveKey, Func<int, int> via = null)
        {
            int port = FreePort();
            MyServer.ServerNotification none = s => { };
            Server = new MyServer(IPAddress.Loopback, port)
            {
                OnThreadStart = none, OnServerStartRequest = none, OnServerStopRequest = none, OnServerStopped = none,
                OnClientAccepted = (s, c) =>
                {
                    // Handlers are wired before Start so that no connect or disconnect event can
                    // be missed.
                    Passive = Wire(new ConnThread(passiveKey) { Client = c }, "passive");
                    Passive.OnRxApdu = (ct, a) => Apdus.Add(a);
                    Passive.Start(null);
                }
            };
            Server.StartServer();
            // Gives the server time to start listening before the active side dials.
            Thread.Sleep(200);
            // via maps the server port to the port actually dialled. With Trickle the active side
            // connects to the relay, which forwards to the server.
            Active = Wire(new ConnThread(Key, "127.0.0.1", via == null ? port : via(port)), "active");
            Active.Start(null);
        }

        ConnThread Wire(ConnThread t, string who)
        {
            t.OnConnected = ct => Events.Add(who + " connected");
            t.OnDisconnected = ct => Events.Add(who + " disconnected");
            return t;
        }

        /// <summary>
        /// Waits up to 10 seconds for the next note and fails the test with "no event" when none
        /// comes.
        /// </summary>
        public string Next()
        {
            string e;
            Assert.True(Events.TryTake(out e, 10000), "no event");
            return e;
        }

        /// <summary>
        /// Stops the active side first, then the passive side if one was accepted, then the server.
        /// </summary>
        public void Dispose()
        {
            Active.Stop();
            Passive?.Stop();
            Server.StopServer();
        }
    }

    [Fact]
    public void LinkAuthenticatesCarriesDataAndApdusAndReportsDisconnect()
    {
        using (var link = new Link(Key))
        {
            // Both sides report "connected" once the key exchange succeeds. After an ordinal sort
            // "active..." comes before "passive...", whichever arrived first.
            Assert.Equal(new[] { "active connected", "passive connected" }, new[] { link.Next(), link.Next() }.OrderBy());

            byte[] data = new byte[300];
            new Random(1).NextBytes(data);
            link.Active.Write(data, 0, 300);
            byte[] got = new byte[300];
            // The 300 random bytes written on the active side must come out unchanged on the
            // passive side within 5 seconds.
            link.Passive.Read(got, 0, 300, 5000);
            Assert.Equal(data, got);

            // GenApduMid returns 1 on its first call, which is the mid checked on the received
            // copy below.
            var apdu = new UalpApdu { trt = 1, pno = 150, mid = link.Active.GenApduMid(), timeout = 2000 };
            apdu.param.AddUint(1, 42);
            apdu.param.AddString(2, "Żółć");
            apdu.param.AddInt(3, -60);
            // Elements are added both through the constructor and through the Value initialiser;
            // both must serialise the same way, giving uint[3, 7].
            var floors = new UslArray((uint)UildType.UINT);
            floors.Add(new UslUint(3));
            floors.Add(new UslUint { Value = 7 });
            var rec = new UslRecord();
            rec.Add(8, floors);
            apdu.param.Add(4, rec);
            link.Active.SendApdu(apdu);
            UalpApdu rx;
            Assert.True(link.Apdus.TryTake(out rx, 15000));
            Assert.Equal(new uint[] { 1, 150, 1, 2000 }, new[] { rx.trt, rx.pno, rx.mid, rx.timeout });
            // The non-ASCII string, the negative int and the nested record must all survive
            // encoding and parsing unchanged.
            Assert.Equal("{1: 42, 2: \"Żółć\", 3: -60, 4: {8: uint[3, 7]}}", rx.param.stringify(0));

            // The idle message arrives as an ordinary APDU with trt 1, pno 3 and timeout 500.
            link.Active.send_idle_msg();
            Assert.True(link.Apdus.TryTake(out rx, 15000));
            Assert.Equal(new uint[] { 1, 3, 500 }, new[] { rx.trt, rx.pno, rx.timeout });

            // Stopping only the active side must also make the passive side report its disconnect.
            link.Active.Stop();
            Assert.Equal(new[] { "active disconnected", "passive disconnected" }, new[] { link.Next(), link.Next() }.OrderBy());
        }
    }

    // A relay to port that passes each byte on in a segment of its own, as a fragmenting network does.
    static int Trickle(int port)
    {
        // Accepts a single connection. Each direction then gets its own thread, and NoDelay plus a
        // 2 ms pause send every byte as a separate segment; when one side's receive ends, the
        // other socket is closed.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        new Thread(() =>
        {
            Socket a = l.AcceptSocket(), b = new TcpClient("127.0.0.1", port).Client;
            a.NoDelay = b.NoDelay = true;
            foreach (var p in new[] { new[] { a, b }, new[] { b, a } })
                new Thread(() =>
                {
                    var one = new byte[1];
                    try { while (p[0].Receive(one) == 1) { p[1].Send(one); Thread.Sleep(2); } } catch (Exception) { }
                    p[1].Close();
                }) { IsBackground = true }.Start();
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)l.LocalEndpoint).Port;
    }

    [Fact]
    public void AuthorisationSplitIntoSmallSegmentsConnects()
    {
        // The authorisation exchange must be reassembled from one-byte segments.
        using (var link = new Link(Key, Trickle))
            Assert.Equal(new[] { "active connected", "passive connected" }, new[] { link.Next(), link.Next() }.OrderBy());
    }

    [Fact]
    public void ReadTakesBufferedDataWithoutTimeout_TimedReadEndsWhenNothingComes()
    {
        using (var link = new Link(Key))
        {
            link.Next(); link.Next();
            byte[] data = { 1, 2, 3, 4, 5 }, got = new byte[5];
            link.Active.Write(data, 0, 5);
            // Waits for the first byte. By then the other four have arrived in the receive buffer.
            link.Passive.Read(got, 0, 1, 5000);
            Assert.True(Task.Run(() => link.Passive.Read(got, 1, 4, 0)).Wait(5000));   // the rest is buffered already
            Assert.Equal(data, got);
            // Nothing more is sent, so the 200 ms read must end by throwing. Waiting through
            // IAsyncResult avoids rethrowing that exception, which is then seen as IsFaulted.
            Task timed = Task.Run(() => link.Passive.Read(got, 0, 1, 200));
            Assert.True(((IAsyncResult)timed).AsyncWaitHandle.WaitOne(5000));
            Assert.True(timed.IsFaulted);
        }
    }

    [Fact]
    public void ServerStartsAcceptsAndStopsWithoutNotifications()
    {
        int port = FreePort();
        var accepted = new ManualResetEventSlim();
        // Only OnClientAccepted is set; the other notifications are left unassigned and the server
        // must still start, accept and stop.
        var server = new MyServer(IPAddress.Loopback, port) { OnClientAccepted = (s, c) => { c.Close(); accepted.Set(); } };
        server.StartServer();
        Thread.Sleep(200);
        new TcpClient("127.0.0.1", port).Close();
        Assert.True(accepted.Wait(5000));
        server.StopServer();
    }

    [Fact]
    public void WrongKeyFailsAuthorisation()
    {
        using (var link = new Link(Encoding.ASCII.GetBytes("fedcba9876543210")))
        {
            Assert.Equal(new[] { "active disconnected", "passive disconnected" }, new[] { link.Next(), link.Next() }.OrderBy());
            Assert.False(link.Active.IsAuthorized);
        }
    }

    [Fact]
    public void UintTextParseFollowsCRules()
    {
        UslUint r = null;
        // Leading spaces are skipped, "0x1F" is read as hex 31, and parsing stops at the comma.
        // The return value 6 is the comma's index: two spaces plus four characters.
        Assert.Equal(6, UslUint.parse("  0x1F,", 0, 7, ref r));
        Assert.Equal(31u, r.Value);
        // A leading zero makes the text octal, so 017 gives 15.
        UslUint.parse("017", 0, 3, ref r);
        Assert.Equal(15u, r.Value);
        // Text with no digits throws, and the ref result is left null.
        Assert.Throws<EConvertException>(() => UslUint.parse("  ,", 0, 3, ref r));
        Assert.Null(r);
        Assert.Equal("uint", UslData.TypeInfo2String(65));
        // A type code with no name is written as its number.
        Assert.Equal("5", UslData.TypeInfo2String(5));
    }

    [Fact]
    public void ApduMalformedOrTooLongIsRefused()
    {
        var a = new UalpApdu();
        // A 70000-character string makes encoding throw. Below, the same APDU encoded and cut one
        // byte short must be refused by Parse.
        a.param.AddString(1, new string('x', 70000));
        Assert.Throws<Exception>(() => a.ToBytes());
        byte[] b = new UalpApdu { pno = 2 }.ToBytes();
        Assert.Throws<Exception>(() => UalpApdu.Parse(b, (uint)b.Length - 1));
    }

    [Fact]
    public void MidWrapsAfter16383()
    {
        var t = new ConnThread(Key);
        // The loop makes 16382 calls, returning 1 to 16382; the next calls give 16383, then 0,
        // then 1.
        for (int i = 1; i < 16383; i++) t.GenApduMid();
        Assert.Equal(16383u, t.GenApduMid());
        Assert.Equal(0u, t.GenApduMid());
        Assert.Equal(1u, t.GenApduMid());
    }

    [Fact]
    public unsafe void BuffersWrapAndKeepByteOrder()
    {
        // With capacity 8: putting 6 and taking 4 leaves 5 and 6. Putting 6 more fills all 8 slots
        // across the wrap, so Put(13) fails, and taking 6 yields 5 to 10 in order.
        var c = new CCircBuffer(8);
        byte[] o = new byte[6];
        Assert.True(c.Put(new byte[] { 1, 2, 3, 4, 5, 6 }, 0, 6));
        c.Get(o, 0, 4);
        Assert.True(c.Put(new byte[] { 7, 8, 9, 10, 11, 12 }, 0, 6));
        Assert.False(c.Put(13));
        c.Get(o, 0, 6);
        Assert.Equal(new byte[] { 5, 6, 7, 8, 9, 10 }, o);

        var m = new CMbw(6);
        // Three bytes big-endian keep the low bytes 02 03 04. The little-endian pair is then
        // stored as 0B 0A, leaving one byte, so the 2-byte Put is refused and that byte stays 0.
        m.Put(0x01020304, 3, CMbw.Endianness.Big);
        m.Put(0x0A0B, 2, CMbw.Endianness.Little);
        Assert.False(m.Put(0, 2, CMbw.Endianness.Little));
        Assert.Equal(new byte[] { 2, 3, 4, 0x0B, 0x0A, 0 }, m.DirectBuffer);
        m.Reset();
        uint v;
        // After Reset, reading 3 bytes little-endian from 02 03 04 gives 0x040302.
        m.Get(&v, 3, CMbw.Endianness.Little);
        Assert.Equal(0x040302u, v);
    }
}

static class Ext
{
    /// <summary>
    /// Sorts in place by ordinal comparison and returns the same array, so two queue entries can be
    /// compared regardless of arrival order.
    /// </summary>
    public static string[] OrderBy(this string[] a) { Array.Sort(a, StringComparer.Ordinal); return a; }
}

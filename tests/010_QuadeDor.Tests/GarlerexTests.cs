using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using ITV.Misc;
using QuadeDor;
using QuadeDor.Protocol;
using SharpUtils;
using Tests.Shared;
using Xunit;

// The driver as Program joins it: root + createDelegate, messages in through OnMessage; the test holds the fence server's end.
public class GarlerexTests
{
    sealed class Rig : IDisposable
    {
        public readonly CollectingSender Core = new CollectingSender();
        public readonly TreeBase Root;
        public readonly TcpListener Server = new TcpListener(IPAddress.Loopback, 0);
        public readonly Socket Dev;

        public Rig()
        {
            Server.Start();
            // createDelegate is a private static method of Program, bound by reflection so
            // children are created exactly as the program creates them.
            var create = (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate),
                typeof(GarlerexServer).Assembly.GetType("QuadeDor.Program").GetMethod("createDelegate", BindingFlags.NonPublic | BindingFlags.Static));
            Root = new GarlerexServer("1", create) { MessageSender = Core };
            // The root's INIT comes first so each child finds its parent. ping<1> sets the
            // keep-alive interval.
            In(Init(Port(Server)));
            In("GARLEREX_EF127|10|INIT|parent_type<GARLEREX_SRV>,parent_id<1>,address<5>");
            In("GARLEREX_DRY_CONTACT|20|INIT|parent_type<GARLEREX_EF127>,parent_id<10>,address<11>");
            In("GARLEREX_SENSOR_LINE|40|INIT|parent_type<GARLEREX_EF127>,parent_id<10>,address<2>");
            In("GARLEREX_GROUP_ZONE|50|INIT|parent_type<GARLEREX_SENSOR_LINE>,parent_id<40>,start_position<10>,end_position<20>");
            // Accept blocks until the driver connects, which it does after its INIT.
            Dev = Server.AcceptSocket();
            // A missing packet fails after 5 seconds instead of hanging the test.
            Dev.ReceiveTimeout = 5000;
        }

        public static int Port(TcpListener l) { return ((IPEndPoint)l.LocalEndpoint).Port; }
        public static string Init(int port) { return "GARLEREX_SRV|1|INIT|ip<127.0.0.1>,port<" + port + ">,ping<1>"; }
        public void In(string text) { var m = new Msg(text); Root.OnMessage(ref m); }

        /// <summary>The server sends one reply (null: none); the driver's answer since the last reply is awaited.</summary>
        public Msg Reply(string packet, string id, string action, Func<Msg, bool> more = null)
        {
            // The sender is cleared before each packet so only answers to it count. With a null
            // packet nothing is cleared, and earlier messages still match.
            if (packet != null) { Core.Clear(); Dev.Send(Encoding.ASCII.GetBytes(packet + "\r\n")); }
            Msg m = Core.WaitFor(x => x.SourceId == id && x.Action == action && (more == null || more(x)));
            Assert.NotNull(m);
            return m;
        }

        /// <summary>
        /// State changes are matched by objid and the exact state text, and they come with an empty
        /// source id.
        /// </summary>
        public Msg State(string id, string state) { return Reply(null, "", "SET_STATE", x => x.GetParam("objid") == id && x.GetParam("state") == state); }

        /// <summary>
        /// The driver is released before the device end closes, so it never sees the peer close
        /// first.
        /// </summary>
        public void Dispose() { Root.Release(); Dev.Close(); Server.Stop(); }
    }

    [Fact]
    public void Init_ConnectsAndKeepAliveAnswerTurnsDisconnectedToConnected()
    {
        using (var r = new Rig())
        {
            // Until a keep-alive is answered, the root reports itself disconnected.
            Assert.Equal("Disconnect", r.Reply(null, "1", "DISCONNECT").GetParam("param0"));
            var buf = new byte[64];
            // The keep-alive is 14 bytes: STX, the 12 characters of ST,N,1,N,N,N, and ETX.
            Assert.Equal("\u0002ST,N,1,N,N,N\u0003", Encoding.ASCII.GetString(buf, 0, r.Dev.Receive(buf, 14, SocketFlags.None)));
            // The answer is sent without STX and ETX, and it brings the CONNECT event.
            r.Reply("ST,N,7,N,N", "1", "CONNECT");
        }
    }

    [Fact]
    public void SetParams_NewPortReconnects()
    {
        using (var r = new Rig())
        {
            var other = new TcpListener(IPAddress.Loopback, 0);
            other.Start();
            r.Dev.Receive(new byte[64]); // link up; then mid-ping, clear of Mono's Send marking a just-closed socket connected
            System.Threading.Thread.Sleep(300);
            r.In(Rig.Init(Rig.Port(other)).Replace("INIT", "SET_PARAMS"));
            // A pending connection on the new listener makes Poll readable. 5,000,000 µs is 5
            // seconds.
            Assert.True(other.Server.Poll(5000000, SelectMode.SelectRead));
            other.Stop();
        }
    }

    [Fact]
    public void Transport_SendsTheFirstCommandAndReconnectsWhenThePeerCloses()
    {
        // A free port is taken and its listener stopped, so the first connect finds no one
        // listening.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        int port = Rig.Port(server);
        server.Stop();
        var t = new Transport();
        t.Connect("127.0.0.1", port); // nobody listens yet, so the packet is queued before the link is up
        t.Send(new KeepAlivePacket());
        server = new TcpListener(IPAddress.Loopback, port);
        server.Start();
        // The driver retries until the new listener sees a connection, allowing up to 15 seconds.
        Assert.True(server.Server.Poll(15000000, SelectMode.SelectRead));
        using (var dev = server.AcceptSocket())
        {
            dev.ReceiveTimeout = 5000;
            var buf = new byte[64];
            Assert.Equal("\u0002ST,N,1,N,N,N\u0003", Encoding.ASCII.GetString(buf, 0, dev.Receive(buf)));
            System.Threading.Thread.Sleep(300); // the worker ends once the queue is sent; then the server closes
        }
        // After the accepted socket is disposed, the driver connects again within 10 seconds.
        Assert.True(server.Server.Poll(10000000, SelectMode.SelectRead));
        t.Disconnect();
        server.Stop();
    }

    [Fact]
    public void ServerPackets_RaiseServerEvents()
    {
        using (var r = new Rig())
        {
            // MSG packets with no line and no controller go to the root, id 1, and each code picks
            // its own event.
            r.Reply("MSG,A,4,N,N", "1", "COMM_WITH_MAIN_CNR_ERR");
            r.Reply("MSG,N,6,N,N", "1", "WEATHER_MODE_ON");
            r.Reply("MSG,N,9,N,N", "1", "REQUEST_FOR_ACTIVE_MESSAGES");
        }
    }

    [Fact]
    public void ControllerPackets_FallBackToTheUnitsController()
    {
        using (var r = new Rig())
        {
            // With controller field 5, these MSG packets go to the controller at address 5, id 10.
            r.Reply("MSG,A,1,N,5", "10", "VOLTAGE_LEVEL_ERROR");
            r.Reply("MSG,F,3,N,5", "10", "DISCONNECT");
            r.Reply("MSG,A,5,N,5", "10", "TAMPER_SENSOR_OPEN");
            // The state text puts DISCONNECTED first and joins the faults with a plus sign.
            r.State("10", "DISCONNECTED+VOLTAGE_LEVEL_ERROR+TAMPER_SENSOR");
        }
    }

    [Fact]
    public void DryContact_InputsSetStates_ProcessAlarmAnswers()
    {
        using (var r = new Rig())
        {
            // IN and DIS packets numbered 11 go to the dry contact at address 11, id 20.
            r.Reply("IN,F,11,N,5", "20", "FAIL");
            r.Reply("DIS,A,11,N,5", "20", "DISABLE");
            r.In("GARLEREX_DRY_CONTACT|20|PROCESS_ALARM|");
            Assert.Equal("Alarm processed", r.Reply(null, "20", "ALARM_PROC").GetParam("param0"));
        }
    }

    [Fact]
    public void SensorLine_CheckAndProcessAlarmClearsItsZones()
    {
        using (var r = new Rig())
        {
            r.Reply("MSG,A,2,2,5", "40", "SENSOR_LINE_CHECK_ERROR");
            // Position 15 lies within 10 to 20, so the alarm point belongs to the zone, id 50.
            r.Reply("FE,A,15,2,5", "50", "SET_ALARM_POINT");
            r.State("50", "NORM+ALARM"); // the zone takes its alarm after sending the point
            r.In("GARLEREX_SENSOR_LINE|40|PROCESS_ALARM|");
            // PROCESS_ALARM on the line takes its zone back to NORM.
            r.State("50", "NORM");
            Assert.NotNull(r.Core.Sent.Find(x => x.Action == "DEL_ALL_AP" && x.SourceId == "40"));
        }
    }

    [Fact]
    public void GroupZone_PointsOnTheMapScale_ProcessAlarmRefreshesLine()
    {
        using (var r = new Rig())
        {
            Msg m = r.Reply("FE,F,12,2,5", "50", "SET_ALARM_POINT");
            // The F flag gives yellow. The distance fits (12−10)×10000 = 20000 from the zone's
            // start, just as position 18 fits 80000 below.
            Assert.Equal(new[] { "255:255:0", "20000" }, new[] { m.GetParam("color"), m.GetParam("point_dist") });
            // DIS gives grey, and ENA removes the point instead of setting it.
            Assert.Equal("128:128:128", r.Reply("DIS,A,18,2,5", "50", "SET_ALARM_POINT").GetParam("color"));
            Assert.Equal("80000", r.Reply("ENA,N,18,2,5", "50", "DEL_ALARM_POINT").GetParam("point_dist"));
            r.In("GARLEREX_GROUP_ZONE|50|PROCESS_ALARM|");
            // PROCESS_ALARM on the zone sets its line, id 40, back to NORM.
            r.State("40", "NORM");
        }
    }

    [Fact]
    public void Release_ClosesTheLink()
    {
        var r = new Rig();
        r.Root.Release();
        int n = 1;
        // Receive returns 0 once the driver has closed its end. Up to five reads skip keep-alives
        // still on the way.
        for (int i = 0; i < 5 && n > 0; i++) n = r.Dev.Receive(new byte[64]);
        Assert.Equal(0, n);
        r.Server.Stop();
    }

    [Fact]
    public void UnknownChildType_IsBadTreeStructure()
    {
        using (var r = new Rig())
            Assert.Equal("Bad tree structure", Assert.Throws<InvalidOperationException>(() => r.In("GARLEREX_X|9|INIT|parent_type<GARLEREX_SRV>,parent_id<1>")).Message);
    }

    [Fact]
    public void Locations_RangesAndServerMatch()
    {
        // A range location matches a point whose controller and line are equal and whose position
        // lies within 1 to 57.
        var line = new RangeLocation(5, 2, 1, 57);
        Assert.True(line.Equals(new Location(5, 2, 57)));
        Assert.False(line.Equals(new Location(5, 2, 58)));
        Assert.False(line.Equals(new Location(null, 2, 3)));
        // All-null fields match a point, yet a set controller with no position does not match
        // position 1.
        Assert.True(new Location(null, null, null).Equals(new Location(null, null, 7)));
        Assert.False(new Location(5, null, null).Equals(new Location(5, null, 1)));
        // A packet too short, or with a non-numeric field, yields an all-null location.
        Assert.Equal(new Location(null, null, null), new Packet(new[] { "ST", "N", "x" }).GetLocation());
    }

    [Fact]
    public void DeviceState_PushesOnlyChanges_PrimaryFirst()
    {
        var s = new DeviceState();
        int pushes = 0;
        s.OnChangeStates += (o, e) => pushes++;
        // Adding ALARM twice pushes only once, and removing an absent FAIL pushes nothing.
        s.AddState("ALARM");
        s.AddState("ALARM");
        s.RemoveState("FAIL");
        s.SetMainState("NORM");
        Assert.Equal(new[] { "NORM", "ALARM" }, s.GetStates());
        // The two pushes are the first ALARM and the main state NORM, which is listed first.
        Assert.Equal(2, pushes);
    }
}

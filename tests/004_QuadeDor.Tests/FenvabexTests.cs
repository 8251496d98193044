/*
 * Drives the fire panel driver end to end through message text and a serial line. Each test builds
 * a FenvabexRoot with a collecting sender, then initialises the root and a loop, sensor, area,
 * zone and input under it. The test side plays the panel over a serial pair. Read assembles frames
 * between 0xFE delimiters, and Expect acknowledges what it reads so the driver's queue moves on.
 * Status builds status payloads at fixed offsets; they go to the driver either as frames from the
 * panel or straight into ProcessEvent. Parallel runs are off because tests reuse port 3, ALP.txt
 * and the static IsInitsReceived.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ITV.Misc;
using QuadeDor;
using Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs through FenvabexRoot as DebugForm joins it: Msg in through OnMessage, panel frames over a pty pair
// (needs LD_PRELOAD, see README); events as they come out of the sender.
public class FenvabexJobs : IDisposable
{
    /// <summary>
    /// Used as the sender node of frames and net pings that must count as coming from the panel.
    /// </summary>
    const byte Panel = 0x80; // panel number 1, bit-reversed
    /// <summary>
    /// Port 3 matches port&lt;3&gt; in the root INIT, so the driver opens the other end of this
    /// pair.
    /// </summary>
    readonly SerialPair line = new SerialPair(3);
    readonly CollectingSender core = new CollectingSender();
    readonly FenvabexRoot root = new FenvabexRoot("1");
    /// <summary>
    /// Transmit number for frames the test sends; it is incremented after each frame and wraps
    /// after 255.
    /// </summary>
    byte tx;

    public FenvabexJobs()
    {
        // Set before the INITs so their CHECK_INIT and state messages are collected too.
        root.MessageSender = core;
        // The root goes first because its INIT opens the port; children are addressed by dotted
        // ids under "1", and the area's initial_state<TEST> later shows up as TEST+NORM.
        foreach (string m in new[] { "FENVABEX|1|INIT|port<3>,baud<9600>,count_reconnect<0>,number<1>",
            "FENVABEX_LOOP|1.2|INIT|number<2>", "FENVABEX_SENSOR|1.2.5|INIT|number<5>", "FENVABEX_AREA|1.1|INIT|number<1>,initial_state<TEST>",
            "FENVABEX_ZONE|1.1.3|INIT|number<3>", "FENVABEX_INPUT|1.7|INIT|number<261>" })
            Send(m);
    }

    public void Dispose() { root.Release(); line.Dispose(); }

    void Send(string text) { Msg m = new Msg(text); root.OnMessage(ref m); }

    /// <summary>
    /// Returns the first collected message from that source with that action, or null after ms
    /// milliseconds.
    /// </summary>
    Msg Event(string id, string action, int ms = 3000) { return core.WaitFor(m => m.SourceId == id && m.Action == action, ms); }

    bool State(string id, string states, int ms = 3000)
    {
        // The state must match the whole combined string, so "TEST+NORM" does not match a bare
        // "TEST".
        return core.WaitFor(m => m.Action == "SET_STATE" && m.GetParam("objid") == id && m.GetParam("state") == states, ms) != null;
    }

    Packet Read(int ms = 3000)
    {
        var f = new List<byte>();
        // Bytes before the first 0xFE are dropped. For 0xFE a b 0xFE, the first delimiter starts
        // the list, a and b are added, and the second delimiter (count 3) closes and parses the
        // frame. A 0xFE right after the opening one (count 1) restarts the frame. Returns null
        // when the line stays silent for ms; Parse itself returns null on a bad checksum.
        for (byte? b; (b = line.Read(ms)) != null;)
        {
            if (b == 0xFE && f.Count > 1) { f.Add(0xFE); return Packet.Parse(f); }
            if (b == 0xFE) f.Clear();
            if (f.Count > 0 || b == 0xFE) f.Add(b.Value);
        }
        return null;
    }

    /// <summary>Acknowledges the driver's frames until one with the command comes (null if none).</summary>
    Packet Expect(PacketType type, byte command, int ms = 3000)
    {
        for (Packet p; (p = Read(ms)) != null;)
        {
            // Every non-ACK frame is acknowledged with its own TxNumber, even when it is not the
            // one awaited, or the driver would keep resending it.
            if (p.Type != PacketType.ACK) line.Write(p.GetAckPacket().GetRawData(0, p.TxNumber).ToArray());
            if (p.Type == type && p.Command == command) return p;
        }
        return null;
    }

    /// <summary>
    /// Shorthand for a normal frame with that command.
    /// </summary>
    Packet Expect(CommandTypes c) { return Expect(PacketType.NRM, (byte)c); }

    void FromPanel(CommandTypes c, byte from, params byte[] data)
    {
        var p = new Packet((byte)c, 7, from);
        p.Data.AddRange(data);
        line.Write(p.GetRawData(tx++, 0).ToArray());
    }

    void Net(CommandTypes c) { line.Write(Packet.CreateNetPacket((byte)c, Panel, 7).GetRawData(tx++, 0).ToArray()); }

    static byte[] Status(EventTypes type, ushort p1, byte p2, byte p3, byte p6 = 0)
    {
        // 71 zero bytes: the event type goes at 49, p1 big-endian at 61–62, then p2 at 63, p3 at
        // 64 and p6 at 67. For example, p1 = 256 gives d[61] = 1 and d[62] = 0.
        var d = new byte[71];
        d[49] = (byte)type;
        d[61] = (byte)(p1 >> 8); d[62] = (byte)p1; d[63] = p2; d[64] = p3; d[67] = p6;
        return d;
    }

    void Process(EventTypes type, ushort p1, byte p2, byte p3, byte p6 = 0)
    {
        DeviceStatus s;
        // Parses the buffer a panel frame would carry and hands the event straight to the root, so
        // these tests need no link.
        DeviceStatus.TryParseStatus(Status(type, p1, p2, p3, p6).ToList(), out s);
        root.ProcessEvent(s.Event);
    }

    /// <summary>Hello acknowledged, then a panel ping makes the panel the comm node.</summary>
    void LinkUp()
    {
        Assert.NotNull(Expect(PacketType.NET, 0));
        Assert.NotNull(Event("1", "LINK_OK"));
        // Only after this ping does the driver treat the panel as its comm node; it answers with a
        // bare ACK.
        Net(CommandTypes.CMD_NET_PING);
        Packet ack = Read();
        Assert.Equal(PacketType.ACK, ack.Type);
        // The ACK carries its status code in the TxNumber field.
        Assert.Equal((byte)CommandTypes.PROTOCOL_ACK_STATUS_OK, ack.TxNumber);
    }

    [Fact]
    public void Tree_RoutesByDottedIdAndForgetsDeleted()
    {
        // A sensor command is routed by its dotted id and answered by a SYSTEM_MESSAGE from that
        // sensor; once the sensor is deleted, the same id makes OnMessage throw.
        Send("FENVABEX_SENSOR|1.2.5|SENSOR_DISABLE|");
        Assert.Equal("FENVABEX_SENSOR", Event("1.2.5", "SYSTEM_MESSAGE").SourceType);
        Send("FENVABEX_SENSOR|1.2.5|DELETE|");
        Assert.Throws<InvalidOperationException>(() => Send("FENVABEX_SENSOR|1.2.5|SENSOR_DISABLE|"));
    }

    [Fact]
    public void RootInit_OpensPortSendsHelloAndCheckInit_AckBringsLinkUp()
    {
        // CHECK_INIT is reported on root INIT, independent of the line.
        Assert.NotNull(Event("1", "CHECK_INIT"));
        Packet hello = Expect(PacketType.NET, 0);
        Assert.Equal(7, hello.NodeFrom);
        Assert.NotNull(Event("1", "LINK_OK"));
        Assert.True(State("1", "NORM"));
        // The area's initial TEST state is kept alongside NORM.
        Assert.True(State("1.1", "TEST+NORM"));
    }

    [Fact]
    public void UnansweredHello_IsSentAgainUntilAcknowledged()
    {
        // Read acknowledges nothing, so the driver sends its hello again each time; only the later
        // Expect acknowledges and brings the link up.
        for (int i = 0; i < 7; i++)
        {
            Packet hello = Read();
            Assert.NotNull(hello);
            Assert.Equal(PacketType.NET, hello.Type);
        }
        Assert.NotNull(Expect(PacketType.NET, 0));
        Assert.NotNull(Event("1", "LINK_OK"));
    }

    [Fact]
    public void ZeroMaskEvents_ChangeNoStateAndSendNoEvent()
    {
        core.Clear();
        Process(EventTypes.Loop, 0, 2, 0);
        Process(EventTypes.Sensor, 0, 2, 5);
        Process(EventTypes.Zone, 0, 3, 0, 1);
        // Fails on any message from or about a child, or any non-empty state, within 100 ms.
        Assert.Null(core.WaitFor(m => m.SourceId.StartsWith("1.") || m.GetParam("objid").StartsWith("1.") || m.GetParam("state") != "", 100));
    }

    [Fact]
    public void BadFrame_DropsLinkAndOfflinesChildren_NextFrameRestores()
    {
        LinkUp();
        // Bytes between delimiters that the driver cannot parse as a packet.
        line.Write(0xFE, 0, 0, 7, 0x80, 9, 9, 0xFE);
        Assert.Equal("Incorrect packet", Event("1", "LINK_LOST").GetParam("param0"));
        Assert.True(State("1.2.5", "OFFLINE"));
        core.Clear();
        // Any valid frame from the panel restores the link and the children's states.
        Net(CommandTypes.CMD_NET_PING);
        Assert.NotNull(Event("1", "LINK_OK"));
        Assert.True(State("1.2.5", "NORM"));
    }

    [Fact]
    public void Silence_SendsWatchdogProbe()
    {
        LinkUp();
        // No traffic after link up: the driver sends CMD_DETECTOARS_NEXT_1 on its own within 9
        // seconds.
        Assert.NotNull(Expect(PacketType.NRM, (byte)CommandTypes.CMD_DETECTOARS_NEXT_1, 9000));
    }

    [Fact]
    public void StatusFrame_FromPanelNode_BecomesStatesAndEvent()
    {
        LinkUp();
        // Node 0x40 is not the panel, so this sensor status must produce no event (checked below).
        FromPanel(CommandTypes.CMD_STATUS, 0x40, Status(EventTypes.Sensor, 1, 2, 5));
        // For loops the bits come from p3, not p1: 4 here gives OPEN_LOOP and E002, 8 gives
        // ISOLATED_P in the theory, and 0 gives nothing.
        FromPanel(CommandTypes.CMD_STATUS, Panel, Status(EventTypes.Loop, 0, 2, 4));
        Packet ack = Read();
        Assert.Equal((byte)CommandTypes.PROTOCOL_NACK_STATUS_OK, ack.TxNumber);
        Assert.NotNull(Event("1.2", "E002"));
        Assert.True(State("1.2", "OPEN_LOOP"));
        // A faulty child puts CHILD_FAULT on the root.
        Assert.True(State("1", "CHILD_FAULT"));
        Assert.Null(Event("1.2.5", "E000", 100));
    }

    [Fact]
    public void SetParams_RestartsConnector_AndCountReconnectToleratesOneLoss()
    {
        LinkUp();
        // The restart brings the line back; the input status below proves frames are read again.
        Send("FENVABEX|1|SET_PARAMS|port<3>,baud<9600>,count_reconnect<1>,number<1>");
        FromPanel(CommandTypes.CMD_STATUS, Panel, Status(EventTypes.Input, 1, 1, 5));
        Assert.NotNull(Event("1.7", "E001"));
        line.Write(0xFE, 0, 0, 7, 0x80, 9, 9, 0xFE);
        // With count_reconnect<1>, a single bad frame does not produce LINK_LOST within a second.
        Assert.Null(Event("1", "LINK_LOST", 1000));
    }

    [Fact]
    public void ChildAddedWhileLinkDrops_PollingGoesOnAndSendsHelloAgain()
    {
        LinkUp();
        // The core adds an object while the drop's states go out (its INIT on the same thread, at that moment).
        core.OnSent = m => { if (m.GetParam("objid") == "1.7" && m.GetParam("state") == "OFFLINE") Send("FENVABEX_OUTPUT|1.8|INIT|number<4>"); };
        Send("FENVABEX|1|ACCESS|"); // left unanswered, so the queued command drops the link
        // The drop is reported with "_reacts" as its reason; afterwards the driver must still poll
        // and say hello again.
        Assert.Equal("_reacts", Event("1", "LINK_LOST", 8000).GetParam("param0"));
        Assert.NotNull(Expect(PacketType.NET, 0));
    }

    [Fact]
    public void NetworkReact_QueuesSetNetworkAndEchoesToOperator()
    {
        LinkUp();
        Send("FENVABEX|1|SILENCE|operator<op>");
        Msg echo = Event("1", "SYSTEM_MESSAGE");
        // The command is echoed to the operator log, and the operator name from the message goes
        // in param1.
        Assert.Equal("Echo communication command complete (0x06): Echo control panel buzzer (0x08).", echo.GetParam("param0"));
        Assert.Equal("op", echo.GetParam("param1"));
        Assert.Equal(new byte[] { 0x09 }, Expect(CommandTypes.CMD_SET_NETWORK).Data);
    }

    [Fact]
    public void Access_QueuesEngineerSession()
    {
        LinkUp();
        Send("FENVABEX|1|ACCESS|");
        Assert.NotNull(Event("1", "SYSTEM_MESSAGE"));
        // An engineer session is requested with the two ENG bytes as data.
        Assert.Equal(new[] { (byte)CommandTypes.CMD_INIT_SESSION_P1_ENG, (byte)CommandTypes.CMD_INIT_SESSION_P2_ENG }, Expect(CommandTypes.CMD_INIT_SESSION).Data);
    }

    [Fact]
    public void SensorDisable_ReadsValuesThenWritesEnableBitCleared()
    {
        LinkUp();
        Send("FENVABEX_SENSOR|1.2.5|SENSOR_DISABLE|");
        // The read request carries loop 2 and sensor 5 from the id 1.2.5.
        Packet request = Expect(CommandTypes.CMD_READ_SEN_VAL);
        Assert.True(request.IsReq);
        Assert.Equal(new byte[] { 2, 5 }, request.Data);
        // The panel answers with 0x03 as the first value byte.
        FromPanel(CommandTypes.CMD_READ_SEN_VAL, Panel, 2, 5, 0x03, 0, 0, 0, 0, 0, 0, 0);
        Packet write = Expect(CommandTypes.CMD_READ_SEN_VAL);
        Assert.False(write.IsReq);
        // The write sends the values back with bit 0 cleared: 0x03 becomes 0x02, and the other
        // bytes are unchanged.
        Assert.Equal(new byte[] { 2, 5, 0x02, 0, 0, 0, 0, 0, 0, 0 }, write.Data);
    }

    [Fact]
    public void SetUpReply_GoesToOperatorLog()
    {
        LinkUp();
        FromPanel(CommandTypes.CMD_SET_UP, Panel, 3);
        // The reply's data byte is mapped to text in the operator log.
        Assert.Equal("SetUp reply: Set systems datum.", Event("1", "SYSTEM_MESSAGE").GetParam("param0"));
    }

    [Fact]
    public void CheckPassed_MarksInitsReceived()
    {
        Send("FENVABEX|1|CHECK_PASSED|");
        // IsInitsReceived is static, so it stays set for later tests in this process.
        Assert.True(FenvabexRoot.IsInitsReceived);
    }

    [Fact]
    public void AskForMap_IsAnsweredWithMap()
    {
        Assert.NotNull(Expect(PacketType.NET, 0));
        Net(CommandTypes.CMD_NET_ASKFOR_MAP);
        Packet map = Expect(PacketType.NET, (byte)CommandTypes.CMD_NET_SEND_MAP);
        // The map is the SEND_MAP_ACK byte followed by 32 zero bytes.
        Assert.Equal(new byte[] { (byte)CommandTypes.CMD_NET_SEND_MAP_ACK }.Concat(new byte[32]), map.Data);
    }

    [Fact]
    public void DoSome_ReplaysAlpFile()
    {
        var frame = new Packet((byte)CommandTypes.CMD_STATUS, 7, Panel);
        frame.Data.AddRange(Status(EventTypes.Zone, 1, 3, 0, 1));
        // ALP.txt, in the working directory, holds a raw zone status frame as space-separated hex
        // pairs; DO_SOME some<0> replays it as if it were received.
        File.WriteAllText("ALP.txt", string.Join(" ", frame.GetRawData(0, 0).Select(b => b.ToString("X2"))));
        Send("FENVABEX|1|DO_SOME|some<0>");
        // The zone goes to FIRE, and the root follows with FIRE.
        Assert.True(State("1.1.3", "FIRE"));
        Assert.True(State("1", "FIRE"));
    }

    // Rules the status job rests on: event type and bit index to state and event name.
    [Theory]
    [InlineData((int)EventTypes.Area, 16, 1, 0, 0, "1.1", "TEST+CONDITION", "E004", "FIRE")]
    [InlineData((int)EventTypes.Zone, 2, 3, 0, 1, "1.1.3", "FAULT", "E001", "CHILD_FAULT")]
    [InlineData((int)EventTypes.Zone, 64, 3, 0, 1, "1.1.3", "TEST", "E006", "CHILD_FAULT")]
    [InlineData((int)EventTypes.Loop, 0, 2, 8, 0, "1.2", "ISOLATED_P", "E003", "CHILD_FAULT")]
    [InlineData((int)EventTypes.Sensor, 8, 2, 5, 0, "1.2.5", "DISABLED", "E003", "CHILD_DISABLE")]
    [InlineData((int)EventTypes.Input, 1, 1, 5, 0, "1.7", "ON", "E001", null)]
    [InlineData((int)EventTypes.General, 7, 0, 0, 0, "1", "FAULT", "G007", null)]
    public void Event_SetsStateAndSendsEvent(int type, int p1, int p2, int p3, int p6, string id, string states, string ev, string rootState)
    {
        // p1 is a bit mask chosen per event type: Area 16 gives TEST+CONDITION and E004; Zone 2
        // gives FAULT and E001, while Zone 64 gives TEST and E006; Sensor 8 gives DISABLED; Input
        // 1 gives ON; General 7 puts FAULT on the root itself and sends G007. A child fault or
        // disable is mirrored on the root as CHILD_FAULT or CHILD_DISABLE.
        Process((EventTypes)type, (ushort)p1, (byte)p2, (byte)p3, (byte)p6);
        Assert.True(State(id, states, 100));
        Assert.NotNull(Event(id, ev, 100));
        if (rootState != null) Assert.True(State("1", rootState, 100));
    }

    [Fact]
    public void ActionMarkers_SendActionEvents_AndSystemResetClearsStates()
    {
        // Area mask 64 and zone mask 256 are action markers, sent as A002 and A001.
        Process(EventTypes.Area, 64, 1, 4);
        Process(EventTypes.Zone, 256, 3, 2, 1);
        Assert.NotNull(Event("1.1", "A002", 100));
        Assert.NotNull(Event("1.1.3", "A001", 100));
        Process(EventTypes.Sensor, 1, 2, 5);
        core.Clear();
        // SYSTEM_RESET returns the root and the sensor to NORM and reports A002 from the root.
        Process(EventTypes.Action, FenvabexEvents.SYSTEM_RESET, 0, 0);
        Assert.True(State("1", "NORM", 100));
        Assert.True(State("1.2.5", "NORM", 100));
        Assert.NotNull(Event("1", "A002", 100));
    }

    [Fact]
    public void SensorEnabled_ClearsDisabledAndRootChildDisable()
    {
        Process(EventTypes.Sensor, 8, 2, 5);
        core.Clear();
        // Mask 512 enables the sensor, which clears DISABLED and lifts CHILD_DISABLE from the
        // root.
        Process(EventTypes.Sensor, 512, 2, 5);
        Assert.True(State("1.2.5", "ENABLED", 100));
        Assert.True(State("1", "NORM", 100));
    }

    [Fact]
    public void Packet_StuffsDelimitersAndRejectsBadSum()
    {
        var p = new Packet(5, 7, Panel);
        // The payload holds both delimiter-like bytes, so stuffing must escape them.
        p.Data.AddRange(new byte[] { 0xFE, 0xFD, 1 });
        List<byte> raw = p.GetRawData(1, 2);
        // Between the opening and closing delimiter, no raw 0xFE may remain.
        Assert.DoesNotContain((byte)0xFE, raw.Skip(1).Take(raw.Count - 2));
        Assert.Equal(p.Data, Packet.Parse(raw).Data);
        // Flipping one bit of a byte in the frame breaks the checksum, so Parse returns null.
        raw[3] ^= 1;
        Assert.Null(Packet.Parse(raw));
    }
}

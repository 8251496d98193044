/*
 * Drives the STX1000 driver from its Stx1000Server root, with a local Gateway test peer standing
 * in for the controllers. Each message goes in through root.OnMessage, and the tests wait for
 * replies captured by a CollectingSender or for wire frames the gateway logs. The constructor
 * registers the log handler and initialises SprParser before the server is built and sent INIT.
 * Tree then adds a transport, controller, inputs and output, and most tests call it before acting.
 * Dispose deletes transport 10, which ends its link to the gateway.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ITV.Misc;
using QuadeDor;
using QuadeDor.Protocol;
using SharpUtils;
using Stx1000;
using Tests.Shared;
using Xunit;

public class DriverTests : IDisposable
{
    /// <summary>
    /// A test peer that answers as controllers at addresses 5 and 7; its Port is where Tree points
    /// transport 10 unless told otherwise.
    /// </summary>
    readonly Gateway _gw = new Gateway(0, new byte[] { 5, 7 });
    /// <summary>
    /// Gateway log lines, which the gateway adds from its own thread, so both writes and reads go
    /// under a lock or through ToArray.
    /// </summary>
    readonly List<string> _frames = new List<string>();
    readonly CollectingSender _out = new CollectingSender();
    readonly TreeBase _root;

    public DriverTests()
    {
        _gw.Log += s => { lock (_frames) _frames.Add(s); };
        SprParser.Init();
        // Program's private static createDelegate is the driver's child factory, so the test
        // builds the same object tree the program does.
        var create = typeof(Program).GetMethod("createDelegate", BindingFlags.NonPublic | BindingFlags.Static);
        _root = new Stx1000Server("1", (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate), create)) { MessageSender = _out };
        In("STX1000_SRV|1|INIT|");
    }

    public void Dispose() { In("STX1000_TRANSPORT|10|DELETE|"); }

    // Delivered with no sync context, as from DebugForm's reader thread (xunit's would wait for the transport's async loop).
    void In(string text)
    {
        var m = new Msg(text);
        Task.Run(() => { SynchronizationContext.SetSynchronizationContext(null); _root.OnMessage(ref m); }).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Waits up to 15 s by default for any sent message whose text contains the fragment; the
    /// fragment doubles as the assertion message.
    /// </summary>
    void Out(string text, int ms = 15000) { Assert.True(_out.WaitFor(m => m.ToString().Contains(text), ms) != null, text); }

    void Frame(string text)
    {
        // Polls every 100 ms for at most 50 rounds, about 5 s, then asserts, so a frame logged
        // late still counts.
        for (int i = 0; i < 50 && !_frames.ToArray().Any(f => f.Contains(text)); i++) Thread.Sleep(100);
        Assert.Contains(_frames.ToArray(), f => f.Contains(text));
    }

    /// <summary>
    /// Builds server 1 → transport 10 → controller 5 (bus address 5) → inputs 51 and 52 (numbers 1
    /// and 2) and output 53 (number 1, on_time 3); cntr replaces the controller's logic_bits and
    /// on_time params.
    /// </summary>
    void Tree(string cntr = "logic_bits<63>,on_time<5>", int? port = null)
    {
        In($"STX1000_TRANSPORT|10|INIT|parent_type<STX1000_SRV>,parent_id<1>,ip<127.0.0.1>,port<{port ?? _gw.Port}>");
        In("STX1000_CNTR|5|INIT|parent_type<STX1000_TRANSPORT>,parent_id<10>,address<5>," + cntr);
        In("STX1000_INPUT|51|INIT|parent_type<STX1000_CNTR>,parent_id<5>,number<1>");
        In("STX1000_INPUT|52|INIT|parent_type<STX1000_CNTR>,parent_id<5>,number<2>");
        In("STX1000_OUTPUT|53|INIT|parent_type<STX1000_CNTR>,parent_id<5>,number<1>,on_time<3>");
    }

    /// <summary>
    /// Person 7 with card 300 in facility 12, which CardReadGivesUserOrUnknownAndClearsFlag expects
    /// back as param1&lt;7&gt;.
    /// </summary>
    const string Person = "STX1000_SRV|1|SETUP_PERSON|person_id<7>,name<Ann>,parent_id<1>,is_locked<0>,is_apb<0>,card<300>,facility_code<12>";

    [Fact]
    public void AcsCacheTakesFullConfigAndDynamics()
    {
        In("STX1000_SRV|1|INIT|accounts<8\u0002Bob\u000212\u0002400\u0002\u0002\u0002\u00020\u00020\u0002\u0002\u0002\u00021\u0002>,accounts_params_count<14>,accounts_ex_params_count<0>");
        In(Person);
        Assert.Equal(new[] { "7", "8" }, SprParser.Get().IntellectUsers.Keys.OrderBy(k => k));
        In("STX1000_SRV|1|SETUP_DELPERSON|person_id<7>");
        // Deleting a person first makes the driver ask IS_USER_REMOVED, and the entry stays until
        // the USER_REMOVED answer comes in.
        Out("STX1000_SRV|1|IS_USER_REMOVED|person_id<7>");
        In("STX1000_SRV|1|USER_REMOVED|person_id<7>");
        Assert.Equal(new[] { "8" }, SprParser.Get().IntellectUsers.Keys);
    }

    [Fact]
    public void GatewayLinkPollsAndReportsRestart()
    {
        Tree("logic_bits<0>");
        Out("SET_STATE|state<CONNECTED>,objtype<STX1000_CNTR>,objid<5>");
        // With logic_bits<0> the controller must not report ALL_INACTIVE after connecting.
        Assert.DoesNotContain(_out.Sent, m => m.Action == "ALL_INACTIVE");
        // Opening and then stopping a listener yields a loopback port with nothing behind it, so
        // the driver's connect there is refused.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        In($"STX1000_TRANSPORT|10|SET_PARAMS|ip<127.0.0.1>,port<{port}>");
        // Switching the address first ends the old link with a Canceled failure; the next wait
        // needs a failure of another kind from the refused port.
        Out("Channel failed: Canceled");
        Assert.NotNull(_out.WaitFor(m => m.ToString().Contains("Channel failed") && !m.ToString().Contains("Canceled")));
    }

    [Fact]
    public void FindDevicesAddsOnlyNewControllers()
    {
        Tree();
        In("STX1000_TRANSPORT|10|FIND_DEVICES|");
        Out("Search started");
        // The gateway answers for addresses 5 and 7, so the search finds two devices but only 7 is
        // new, and exactly one CREATE_OBJECT may go out.
        Out("Search result: 2 device(s)", 25000);
        Out("CORE||CREATE_OBJECT|address<7>,objtype<STX1000_CNTR>,objid<>,parent_id<10>");
        Out("Device added: 7");
        Assert.Single(_out.Sent, m => m.Action == "CREATE_OBJECT");
        In("STX1000_TRANSPORT|10|RESET|");
        // RESET on this transport is expected to come back as an error system message.
        Out("STX1000_TRANSPORT|10|SYSTEM_MESSAGE|param0<Error sending react>");
    }

    [Fact]
    public void PollReportsInputsAndOutputs()
    {
        Tree();
        // Both inputs start off; setting the gateway's input mask to 2 (binary 10) turns on only
        // number 2 (object 52), which the last assert checks for 51.
        Out("STX1000_INPUT|51|IO_OFF");
        _gw.SetInputs(5, 2);
        // Output mask 1 is output number 1, that is object 53.
        _gw.Controllers[5].Outputs = 1;
        Out("SET_STATE|state<ON>,objtype<STX1000_INPUT>,objid<52>");
        Out("STX1000_INPUT|52|IO_ON");
        Out("STX1000_OUTPUT|53|IO_ON");
        Assert.DoesNotContain(_out.Sent, m => m.ToString().Contains("STX1000_INPUT|51|IO_ON"));
    }

    [Fact]
    public void CardReadGivesUserOrUnknownAndClearsFlag()
    {
        In(Person);
        Tree();
        _gw.ShowCard(5, 12, 300);
        // Card 300 in facility 12 resolves to person 7 through the cache filled from Person.
        Out("STX1000_CNTR|5|SEND_CARD|param1<7>,facility_code<12>,card<300>");
        // After reading a card the driver sends command 0x32 with data 01 to address 05;
        // PacketFramesAndParses shows 0x32 is RESET_RFID, and the gateway's card flag must then be
        // 0.
        Frame("<- 05 32 [01]");
        Assert.Equal(0, _gw.Controllers[5].CardFlag);
        _gw.ShowCard(5, 12, 301);
        // A card not in the cache is reported with param0 text holding facility and number, not a
        // person id.
        Out("STX1000_CNTR|5|SEND_CARD|param0<Unknown card(12) 301>");
    }

    [Fact]
    public void InputSummaryGivesEventsAndStates()
    {
        Tree();
        // With two inputs, mask 0 is ALL_INACTIVE, mask 1 gives PARTIAL_ACTIVE and INS_PARTIAL,
        // and mask 3 (both) gives ALL_ACTIVE.
        Out("SET_STATE|state<ALL_INACTIVE>,objtype<STX1000_CNTR>");
        _gw.SetInputs(5, 1);
        Out("STX1000_CNTR|5|PARTIAL_ACTIVE");
        Out("SET_STATE|state<INS_PARTIAL>,objtype<STX1000_CNTR>");
        _gw.SetInputs(5, 3);
        Out("STX1000_CNTR|5|ALL_ACTIVE");
        Out("SET_STATE|state<ALL_ACTIVE>,objtype<STX1000_CNTR>");
    }

    [Fact]
    public void ConnectTimeoutDisconnectsAndReconnectConnects()
    {
        Tree();
        Out("objtype<STX1000_CNTR>,objid<5>");
        var silent = new TcpListener(IPAddress.Loopback, 0);
        // A listener with backlog 0 and four pending connects is what the test relies on to leave
        // the driver's connect unanswered until it times out.
        silent.Start(0);
        int port = ((IPEndPoint)silent.LocalEndpoint).Port;
        for (int i = 0; i < 4; i++) new TcpClient().ConnectAsync(IPAddress.Loopback, port);
        In($"STX1000_TRANSPORT|10|SET_PARAMS|ip<127.0.0.1>,port<{port}>");
        Out("Channel failed: Connection timeout");
        Out("SET_STATE|state<DISCONNECTED>,objtype<STX1000_CNTR>,objid<5>");
        Out("STX1000_CNTR|5|DISCONNECT");
        // On disconnect the controller's inputs are set to LOST, and a react sent meanwhile is
        // answered with Not connected.
        Out("SET_STATE|state<LOST>,objtype<STX1000_INPUT>,objid<51>");
        In("STX1000_CNTR|5|SET_OK_INFINITE|");
        Out("STX1000_CNTR|5|SYSTEM_MESSAGE|param0<Not connected>");
        // Pointing back at the gateway must bring controller 5 to CONNECT again.
        In($"STX1000_TRANSPORT|10|SET_PARAMS|ip<127.0.0.1>,port<{_gw.Port}>");
        Out("STX1000_CNTR|5|CONNECT");
        silent.Stop();
    }

    [Fact]
    public void RefusedLinkDisconnectsControllers()
    {
        Tree();
        Out("objtype<STX1000_CNTR>,objid<5>");
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        In($"STX1000_TRANSPORT|10|SET_PARAMS|ip<127.0.0.1>,port<{port}>");
        Out("STX1000_CNTR|5|DISCONNECT");
        In("STX1000_CNTR|5|SET_OK_INFINITE|");
        Out("STX1000_CNTR|5|SYSTEM_MESSAGE|param0<Not connected>");
    }

    [Fact]
    public void ControllerReactsQueueLockRelay()
    {
        Tree();
        In("STX1000_CNTR|5|SET_OK_TIME|react_description<open>");
        Out("STX1000_CNTR|5|SYSTEM_MESSAGE|param0<React sent: open>");
        // on_time<5> of the controller becomes data byte 05 of command 0x40; SET_OK_INFINITE sends
        // FF and UNSET_OK sends 01.
        Frame("<- 05 40 [05]");
        In("STX1000_CNTR|5|SET_OK_INFINITE|");
        Frame("<- 05 40 [FF]");
        In("STX1000_CNTR|5|UNSET_OK|");
        Frame("<- 05 40 [01]");
        In("STX1000_CNTR|5|BLINK|");
        // BLINK is expected to fail with Error sending react.
        Out("STX1000_CNTR|5|SYSTEM_MESSAGE|param0<Error sending react>");
    }

    [Fact]
    public void OutputReactsDriveItsRelay()
    {
        Tree();
        Out("STX1000_OUTPUT|53|IO_OFF");
        In("STX1000_OUTPUT|53|SET_ON_TIME|react_description<pulse>");
        // The output's own on_time<3> gives data byte 03 of command 0x41, and IO_ON is reported
        // after the frame.
        Frame("<- 05 41 [03]");
        Out("STX1000_OUTPUT|53|IO_ON");
        // Clearing the collected messages makes the next IO_OFF wait see only the state that
        // follows SET_OFF.
        _out.Clear();
        In("STX1000_OUTPUT|53|SET_OFF|");
        Frame("<- 05 41 [01]");
        Out("STX1000_OUTPUT|53|IO_OFF");
        In("STX1000_OUTPUT|53|SET_ON_INFINITE|");
        Frame("<- 05 41 [FF]");
    }

    [Fact]
    public void OutOfRangeTimesFallBackTo20()
    {
        // on_time 255 is out of range, so the controller's timed react falls back to 20, sent as
        // byte 14 hex.
        Tree("logic_bits<63>,on_time<255>");
        In("STX1000_CNTR|5|SET_OK_TIME|");
        Frame("<- 05 40 [14]");
        In("STX1000_OUTPUT|53|SET_ON_TIME|on_time_cstm<254>");
        // A custom time of 254 is also rejected and reported, and the output pulse is sent with 20
        // (14 hex).
        Out("STX1000_OUTPUT|53|SYSTEM_MESSAGE|param0<Wrong output time: 254>");
        Frame("<- 05 41 [14]");
    }

    [Fact]
    public void BadAddressOrNumberIsReported()
    {
        Tree();
        // Number 5 is past the controller's range and is reported at INIT.
        In("STX1000_INPUT|54|INIT|parent_type<STX1000_CNTR>,parent_id<5>,number<5>");
        Out("STX1000_INPUT|54|SYSTEM_MESSAGE|param0<Bad number: 5>");
        In("STX1000_OUTPUT|55|INIT|parent_type<STX1000_CNTR>,parent_id<5>,number<0>");
        In("STX1000_OUTPUT|55|SET_OFF|");
        // Number 0 is reported only on the first react, and as -1, one below the configured
        // number.
        Out("STX1000_OUTPUT|55|SYSTEM_MESSAGE|param0<Bad number: -1>");
        In("STX1000_CNTR|5|SET_PARAMS|address<171>,logic_bits<63>");
        Out("STX1000_CNTR|5|SYSTEM_MESSAGE|param0<Bad address: 171>");
        In("STX1000_CNTR|5|SET_PARAMS|address<300>,logic_bits<63>");
        Out("STX1000_CNTR|5|SYSTEM_MESSAGE|param0<Bad address: 300>");
        // An object type the factory does not know throws out of OnMessage, and In passes it on
        // through GetResult.
        Assert.Throws<InvalidOperationException>(() => In("STX1000_DOOR|9|INIT|parent_type<STX1000_CNTR>,parent_id<5>"));
    }

    [Fact]
    public void TemporaryLevelWithOneDigitHourKeepsItsWindow()
    {
        In(Person + ",level_id<5>,levels_times<5_01-02-23 8:00:00*31-12-23 18:00:00>");
        // The begin of level 5's window is read in day-month-year order even with a one-digit
        // hour.
        Assert.Equal(new DateTime(2023, 2, 1, 8, 0, 0), SprParser.Get().IntellectUsers["7"].Levels.Single(l => l.Id == 5).Begin);
    }

    [Fact]
    public void PacketFramesAndParses()
    {
        // A packet frames as address, command byte, data, a 0 byte, then CR LF; for SET_OK_2 with
        // 20 at address 5 that is 5, 0x42, 20, 0, 13, 10.
        Assert.Equal(new byte[] { 5, 0x42, 20, 0, 13, 10 }, new Packet(Commands.SET_OK_2, 20).GetData(5));
        Packet p;
        byte a;
        Assert.True(Packet.TryParse(new List<byte> { 7, 0x32, 1, 0, 13, 10 }, out p, out a));
        Assert.Equal(7, a);
        Assert.Equal(Commands.RESET_RFID, p.Command);
        Assert.Equal(new byte[] { 1 }, p.Data);
        // Parsing rejects an unknown command byte (0x99) and a frame one byte short.
        Assert.False(Packet.TryParse(new List<byte> { 7, 0x99, 1, 0, 13, 10 }, out p, out a));
        Assert.False(Packet.TryParse(new List<byte> { 7, 0x32, 0, 13, 10 }, out p, out a));
    }
}

/*
 * Drives the QuadeDor root end to end against a separate ElrevexServer.exe process. Each test gets
 * a fresh free port, a JSON store file, a server started under mono and a root whose outgoing
 * messages land in a CollectingSender. Tests push driver messages through Send, then wait either
 * on the collected messages or on the server's stdout log, which an output callback appends to
 * under a lock and pulses. The server also reads commands on stdin (event, hold, release) to push
 * hub events or to delay refused logins. The static constructor runs before any instance, so the
 * certificate trust directory exists before any HTTPS call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ITV.Misc;
using QuadeDor;
using SharpUtils;
using Tests.Shared;
using Xunit;

// The driver as DebugForm joins it: messages in through root.OnMessage, events out of the MessageSender.
// The server is the stand-in stubs/Elrevex on 127.0.0.1 (HTTPS REST + SignalR hub); its log shows what it was asked.
public class ElrevexJobs : IDisposable
{
    /// <summary>
    /// Start sends this as the INIT password&lt;&gt; value with the guid below, and the recovery
    /// steps in the two refused-login tests send it again through SET_PARAMS.
    /// </summary>
    const string Password = "uX8iH/tiZp2xFYpeut1ABS=="; // "secret" under guid 1111...5555
    /// <summary>
    /// Every message the root emits; Wait searches it, and tests call Clear on it before a step
    /// whose states must be seen afresh.
    /// </summary>
    readonly CollectingSender sent = new CollectingSender();
    /// <summary>
    /// Stdout lines of the server process; every access locks the list, which also serves as the
    /// monitor that the output callback pulses and WaitLogged waits on.
    /// </summary>
    readonly List<string> log = new List<string>();
    /// <summary>
    /// Replaced by each StartServer, so after a restart it names the new process, the one Dispose
    /// kills.
    /// </summary>
    Process server;
    readonly Root root;
    /// <summary>
    /// Free loopback port for both the REST and hub endpoints; it also forms the root id r{port}
    /// that every LENELOG message addresses.
    /// </summary>
    readonly int port;
    /// <summary>
    /// Temp JSON file the server gets on its command line; it holds the accepted login and the
    /// statuses the tests read back.
    /// </summary>
    readonly string store;

    /// <summary>
    /// Runs once, before the first test instance, so the trust directory and XDG_CONFIG_HOME exist
    /// before any root makes an HTTPS call; server processes started later inherit the variable.
    /// </summary>
    static ElrevexJobs()
    {
        // This process alone trusts the stand-in's certificate: Mono reads trusted roots from $XDG_CONFIG_HOME/.mono/new-certs/Trust.
        var config = Path.Combine(Path.GetTempPath(), "028-trust-" + Guid.NewGuid());
        var trust = Directory.CreateDirectory(Path.Combine(config, ".mono", "new-certs", "Trust")).FullName;
        // The pfx beside the test assembly opens with an empty password; Export(Cert) keeps only
        // the public certificate, as DER bytes.
        var der = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "elrevex.pfx"), "").Export(X509ContentType.Cert);
        // Wraps the DER bytes as PEM, with the base64 broken into lines between the BEGIN and END
        // markers.
        File.WriteAllText(Path.Combine(trust, "88d0bdcb.0"), "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(der, Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
    }

    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own port, store, server
    /// process and root.
    /// </summary>
    public ElrevexJobs()
    {
        // Binding port 0 lets the OS pick a free port; the listener is stopped at once so the
        // server can bind the same number.
        var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
        store = Path.GetTempFileName();
        // Reader 5.2 has status 33 (0x21, read as ONLINE+FORCED) and reader input 5.3 has status
        // 1. The only panel is 5, so panel 9 and reader 9.7 in FailuresAreReported have no record
        // here.
        File.WriteAllText(store, @"{""user"":""admin"",""password"":""secret"",""LNL_Panel"":[{""A"":5,""Status"":9}],
            ""LNL_Reader"":[{""boardID"":5,""readerID"":2,""Status"":33}],""LNL_ReaderInput1"":[{""A"":5,""B"":2,""Status"":0},{""A"":5,""B"":3,""Status"":1}],
            ""Lnl_IntrusionArea"":[{""A"":5,""AP"":4,""Status"":1}]}");
        // StartServer blocks until the server logs "listening", so the port is bound before any
        // test sends INIT.
        StartServer();
        // Looks up the non-public static createDelegate of QuadeDor.Program by reflection, so the
        // root builds its children with the program's own method.
        var create = typeof(Root).Assembly.GetType("QuadeDor.Program").GetMethod("createDelegate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        // The id r{port} must match the one Start sends in the LENELOG INIT; MessageSender routes
        // all output into sent.
        root = new Root("r" + port, (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate), create)) { MessageSender = sent };
    }

    /// <summary>
    /// The root is released before the kill, so what it sends while releasing (StopSubscription in
    /// the release test) still reaches a live server.
    /// </summary>
    public void Dispose() { root.Release(); server.Kill(); }

    void StartServer()
    {
        // Clearing drops the old process's lines: after a restart, "listening" and the first
        // ConnectionHeartbeat found belong to the new process.
        lock (log) log.Clear();
        // The server runs from the test output directory with the port and store path as
        // arguments; stdin stays open for the event, hold and release commands.
        server = Process.Start(new ProcessStartInfo("mono", $"ElrevexServer.exe {port} {store}")
            { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        // The last callback carries null Data at end of stream; it is added too, which is why
        // every search skips null lines.
        server.OutputDataReceived += (s, e) => { lock (log) { log.Add(e.Data); System.Threading.Monitor.PulseAll(log); } };
        server.BeginOutputReadLine();
        WaitLogged("listening");
    }

    /// <summary>
    /// True only when one line holds all parts; parts spread over several lines do not match.
    /// Monitor locks are reentrant, so WaitLogged can call this while holding the lock.
    /// </summary>
    bool Logged(params string[] parts) { lock (log) return log.Any(x => x != null && parts.All(x.Contains)); }
    /// <summary>
    /// Monitor.Wait releases the lock until a new line pulses it; the 30 s limit restarts with each
    /// line, so the assertion fails only after 30 s without any new output.
    /// </summary>
    void WaitLogged(params string[] parts) { lock (log) while (!Logged(parts)) Assert.True(System.Threading.Monitor.Wait(log, 30000), "the stand-in did not log " + string.Join(" ", parts)); }
    /// <summary>
    /// For a line such as "GET /signalr/poll?connectionToken=abc&amp;x=1" this returns "abc"; a
    /// line without a token gives an empty string.
    /// </summary>
    static string Channel(string line) => System.Text.RegularExpressions.Regex.Match(line, "connectionToken=([^&\\s]+)").Groups[1].Value;
    /// <summary>
    /// Msg parses the TYPE|ID|ACTION|params text, and the root receives it through OnMessage on the
    /// test thread.
    /// </summary>
    void Send(string text) { var m = new Msg(text); root.OnMessage(ref m); }
    /// <summary>
    /// A message matches by action, by source id or objid param, and by a substring of its full
    /// text when value is given; "state&lt;FORCED&gt;" does not match "state&lt;FORCED+HELD&gt;",
    /// because the closing bracket is part of the substring.
    /// </summary>
    Msg Wait(string action, string id, string value = null) => sent.WaitFor(m => m.Action == action
        && (m.SourceId == id || m.GetParam("objid") == id) && (value == null || m.ToString().Contains(value)), 30000);
    /// <summary>
    /// api_data carries JSON as base64 of its Encoding.Default bytes, so its quotes and commas stay
    /// inside one api_data&lt;...&gt; value.
    /// </summary>
    static string Api(string json) => Convert.ToBase64String(Encoding.Default.GetBytes(json));

    /// <summary>
    /// Sends the root, panel 5 and reader 5.2 INITs in that order, each child naming the object
    /// sent before it as parent; the reader's AccessMode 3 is the mode MODE_DEF later sends.
    /// </summary>
    void Start(string password = Password)
    {
        Send($"LENELOG|r{port}|INIT|server<127.0.0.1>,server_port<{port}>,login<admin>,password<{password}>,guid<11111111-2222-3333-4444-555555555555>");
        Send($"LENELOG_PANEL|5|INIT|parent_type<LENELOG>,parent_id<r{port}>");
        Send($"LENELOG_READER|5.2|INIT|parent_type<LENELOG_PANEL>,parent_id<5>,initial_state<ONLINE>,api_data<{Api("{\"ReaderID\":2,\"AccessMode\":3}")}>");
    }

    [Fact]
    public void PanelCommandAndStatusUpdate()
    {
        Start();
        // Before any login the panel reports LINK_LOST with reason onInit.
        Assert.NotNull(Wait("SET_STATE", "5", "state<LINK_LOST>,objtype<LENELOG_PANEL>,objid<5>,reason<onInit>"));
        Send("LENELOG_PANEL|5|DOWNLOAD_FW|");
        // The command needs a login, and the root then reports LINK_OK.
        Assert.NotNull(Wait("SYSTEM_MESSAGE", "5", "Command 'DownloadFirmware' executed"));
        Assert.NotNull(Wait("SET_STATE", "r" + port, "LINK_OK"));
        Send("LENELOG_PANEL|5|UPDATE_STATUS|");
        Assert.NotNull(Wait("SET_STATE", "5", "state<LINK_OK+POWER_FAIL>"));
        Assert.NotNull(Wait("SET_STATE", "5.2", "state<FORCED>")); // the children are refreshed: 0x21 is ONLINE+FORCED
        Assert.True(Logged("UpdateHardwareStatus"));
    }

    [Fact]
    public void ReaderCommands()
    {
        Start();
        Send("LENELOG_READER|5.2|OPEN_DOOR|");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", "5.2", "Method 'OpenDoor' executed"));
        Send("LENELOG_READER|5.2|MODE_DEF|");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", "5.2", "Method 'SetMode' executed"));
        Assert.True(Logged("{\"boardID\":5,\"readerID\":2},\"in_parameter_value_map\":{\"Mode\":3}")); // MODE_DEF: the configured mode
    }

    [Fact]
    public void ReaderInputMaskAndIntrusionArm()
    {
        Start();
        Send($"LENELOG_READER_INPUT1|5.2.1|INIT|parent_type<LENELOG_READER>,parent_id<5.2>,initial_state<SECURE>,api_data<{Api("{\"ReaderID\":2}")}>");
        Send("LENELOG_READER_INPUT1|5.2.1|MASK|");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", "5.2.1", "Method 'Mask' executed"));
        Assert.NotNull(Wait("SET_STATE", "5.2.1", "state<MASKED>"));
        Send($"LENELOG_INTR_AREA|5.4|INIT|parent_type<LENELOG_PANEL>,parent_id<5>,initial_state<LINK_OK>,api_data<{Api("{}")}>");
        // ARM_8 is sent before ARM_3, but only the Arm for ARM_3 is awaited; the log check below
        // shows no request carried ArmMode 8.
        Send("LENELOG_INTR_AREA|5.4|ARM_8|");
        Send("LENELOG_INTR_AREA|5.4|ARM_3|");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", "5.4", "Method 'Arm' executed"));
        Assert.True(Logged("{\"ArmMode\":3}") && !Logged("{\"ArmMode\":8}"));
    }

    [Fact]
    public void MaskedActiveReaderInput_KeepsBothStates()
    {
        Start();
        // Reader 5.3 and its input match the store record with status 1; masking must keep ACTIVE
        // and add MASKED rather than replace it.
        Send($"LENELOG_READER|5.3|INIT|parent_type<LENELOG_PANEL>,parent_id<5>,initial_state<ONLINE>,api_data<{Api("{\"ReaderID\":3}")}>");
        Send($"LENELOG_READER_INPUT1|5.3.1|INIT|parent_type<LENELOG_READER>,parent_id<5.3>,initial_state<ACTIVE>,api_data<{Api("{\"ReaderID\":3}")}>");
        Send("LENELOG_READER_INPUT1|5.3.1|MASK|");
        Assert.NotNull(Wait("SET_STATE", "5.3.1", "state<ACTIVE+MASKED>")); // status 0x101
    }

    [Fact]
    public void ServerEventsBecomeStates()
    {
        Start();
        Send("LENELOG_READER|5.2|GET_STATUS|");
        // GET_STATUS logs in and reads reader 5.2's store status 33.
        Assert.NotNull(Wait("SET_STATE", "5.2", "state<FORCED>"));
        WaitLogged("ConnectionHeartbeat"); // the hub subscription is made after login
        // A line starting with event makes the server push this JSON over the hub; device 2 with
        // subdevice 0 on controller 5 must add HELD to reader 5.2's FORCED.
        server.StandardInput.WriteLine("event {\"controller_id\":5,\"device_id\":2,\"subdevice_id\":0,\"event_subtype\":10}");
        Assert.NotNull(Wait("SET_STATE", "5.2", "state<FORCED+HELD>"));
        // device_id 0 addresses the panel itself; the expected state carries reason
        // preProcessEvent.
        server.StandardInput.WriteLine("event {\"controller_id\":5,\"device_id\":0,\"event_subtype\":77}");
        Assert.NotNull(Wait("SET_STATE", "5", "state<LINK_OK>,objtype<LENELOG_PANEL>,objid<5>,reason<preProcessEvent>"));
        Assert.True(Logged("CreateSubscription") && Logged("ConnectionHeartbeat"));
    }

    [Fact]
    public void Release_StopsTheEventSubscriptionWithoutAFailure()
    {
        Start();
        Send("LENELOG_READER|5.2|GET_STATUS|");
        WaitLogged("ConnectionHeartbeat");
        // Release is called directly here; the stop must reach the server as StopSubscription
        // without the hub connection reporting a failure.
        root.Release();
        WaitLogged("StopSubscription");
        Assert.DoesNotContain(sent.Sent, m => m.ToString().Contains("Events bridge connection failed"));
    }

    [Fact]
    public void ServerRestart_LosesTheLinkAndLogsInAgain()
    {
        Start();
        Send("LENELOG_READER|5.2|GET_STATUS|");
        Assert.NotNull(Wait("SET_STATE", "r" + port, "state<LINK_OK>"));
        sent.Clear(); // before the kill: the GET_STATUS still running may report LINK_LOST, and a state is sent only when it changes
        // WaitForExit makes sure the process is gone before the next GET_STATUS, which must then
        // fail and report LINK_LOST.
        server.Kill(); server.WaitForExit();
        Send("LENELOG_READER|5.2|GET_STATUS|");
        Assert.NotNull(Wait("SET_STATE", "r" + port, "state<LINK_LOST>"));
        // Same port and store, so the root's saved settings reach the new process.
        StartServer();
        WaitLogged("ConnectionHeartbeat"); // the event channel of the old login finds the server again
        string old;
        // StartServer cleared the log, so the first heartbeat line comes from the old login's
        // channel, and its token identifies that channel.
        lock (log) old = Channel(log.First(x => x != null && x.Contains("ConnectionHeartbeat")));
        sent.Clear();
        Send("LENELOG_READER|5.2|GET_STATUS|");
        Assert.NotNull(Wait("SET_STATE", "r" + port, "state<LINK_OK>"));
        // A fresh /authentication request shows the root logged in again on the new process.
        Assert.True(Logged("/authentication"));
        WaitLogged("/signalr/abort", "connectionToken=" + old); // the old channel is disposed: after its abort it polls no more
        System.Threading.Thread.Sleep(5000); // the new login's event channel subscribes
        int mark;
        // Only log lines after this mark count for the poll check below.
        lock (log) mark = log.Count;
        server.StandardInput.WriteLine("event {\"controller_id\":5,\"device_id\":2,\"subdevice_id\":0,\"event_subtype\":10}");
        Assert.NotNull(Wait("SET_STATE", "5.2", "state<FORCED+HELD>"));
        // Gives any second channel time to poll, so a duplicate would show in the log.
        System.Threading.Thread.Sleep(2000);
        // One event channel is left to carry the event: one left from before would deliver it again.
        lock (log) Assert.Single(log.Skip(mark).Where(x => x != null && x.Contains("/signalr/poll"))
            .Select(Channel).Distinct());
    }

    [Fact]
    public void FailuresAreReported()
    {
        Start(password: "HLUyRz1mpxh+4Vtzs0LW9l=="); // "wrong"
        Send("LENELOG_PANEL|5|SET_CLOCK|");
        Assert.NotNull(Wait("SET_STATE", "r" + port, "state<LINK_LOST>")); // refused login
        // SET_PARAMS with the accepted password; the later commands use the new login.
        Send($"LENELOG|r{port}|SET_PARAMS|server<127.0.0.1>,server_port<{port}>,login<admin>,password<{Password}>,guid<11111111-2222-3333-4444-555555555555>");
        // Panel 9 has no record in the store, so SetClock is expected to fail with a system
        // message, not a lost link.
        Send("LENELOG_PANEL|9|INIT|parent_type<LENELOG>,parent_id<r" + port + ">");
        Send("LENELOG_PANEL|9|SET_CLOCK|");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", "9", "Fail to execute 'SetClock'"));
        // Reader 9.7 under panel 9 has no store record either; OPEN_DOOR must report instance not
        // found.
        Send("LENELOG_READER|9.7|INIT|parent_type<LENELOG_PANEL>,parent_id<9>,api_data<" + Api("{\"ReaderID\":7}") + ">");
        Send("LENELOG_READER|9.7|OPEN_DOOR|");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", "9.7", "instance not found"));
    }

    [Fact]
    public void NewParamsWhileARefusedLoginRuns_EveryCommandIsAnsweredOnTheNewLogin()
    {
        // hold makes the server keep refused logins unanswered until release; the test first waits
        // for its acknowledgement.
        server.StandardInput.WriteLine("hold");
        WaitLogged("holding refusals");
        Start(password: "HLUyRz1mpxh+4Vtzs0LW9l=="); // "wrong"
        Send("LENELOG_PANEL|5|SET_CLOCK|");
        WaitLogged("\"password\":\"wrong\""); // the refused login runs: the stand-in answers it on "release"
        Send($"LENELOG|r{port}|SET_PARAMS|server<127.0.0.1>,server_port<{port}>,login<admin>,password<{Password}>,guid<11111111-2222-3333-4444-555555555555>");
        Send("LENELOG_PANEL|9|INIT|parent_type<LENELOG>,parent_id<r" + port + ">");
        Send("LENELOG_PANEL|9|SET_CLOCK|");
        // Panel 9's failure arrives while the refused login is still held, so the new login works
        // without waiting for it.
        Assert.NotNull(Wait("SYSTEM_MESSAGE", "9", "Fail to execute 'SetClock'"));
        server.StandardInput.WriteLine("release");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", "5", "Command 'SetClock' executed")); // the old login's task runs on the new one
        Send("LENELOG_PANEL|11|INIT|parent_type<LENELOG>,parent_id<r" + port + ">");
        Send("LENELOG_PANEL|11|SET_CLOCK|");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", "11", "Fail to execute 'SetClock'"));
        // Over the whole test the root reports exactly LINK_LOST then LINK_OK, so the held refusal
        // answered after release sets no further LINK_LOST.
        Assert.Equal(new[] { "LINK_LOST", "LINK_OK" }, sent.Sent.Where(m => m.Action == "SET_STATE" && m.GetParam("objid") == "r" + port).Select(m => m.GetParam("state")));
    }
}

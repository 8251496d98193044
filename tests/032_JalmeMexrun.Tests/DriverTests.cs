/*
 * Runs the JalmeMex driver against AeosServer.exe. AeosFixture, shared by every DriverTests test,
 * builds a temporary home with a self-signed certificate, starts the server, seeds it through
 * stdin and connects one Root to it. CoreLike sits between the tests and that root: tests push
 * messages in through In, and everything the root sends is kept, with CREATE_OBJECT answered by a
 * synchronous INIT and DELETE_OBJECT by a DELETE. Each test re-inits controller c1 and door d1 and
 * clears the kept messages, then waits on driver output or on server log lines. Server log lines
 * persist across tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using ITV.Misc;
using JalmeMex.run;
using JalmeMex.run.Transport;
using JalmeMex.run.Utils;
using SharpHandlers;
using SharpUtils;
using Tests.Shared;
using Xunit;

/// <summary>The AEOS stand-in (HTTPS web service + event socket) with a trusted certificate, and a connected root.</summary>
public sealed class AeosFixture : IDisposable
{
    /// <summary>
    /// Ports, login and password match the server's command-line arguments; acs_dynamic&lt;1&gt; is
    /// checked back as dynamic&lt;1&gt; in an UPDATE_OBJECT, and the SET_PARAMS tests reuse this
    /// text with INIT replaced.
    /// </summary>
    public const string Init = "JALMEMEX|1|INIT|ip_address<127.0.0.1>,port<23180>,socket_port<23181>,login<admin>,pass<secret>,acs_dynamic<1>";
    readonly Process _server;
    /// <summary>
    /// Server stdout lines; guarded by locking the list, which is also the monitor pulsed on every
    /// new line.
    /// </summary>
    readonly List<string> _log = new List<string>();
    /// <summary>
    /// The PEM trust file, deleted in Dispose.
    /// </summary>
    readonly string _trusted;
    /// <summary>
    /// Temporary directory used as HOME for the server and as INTELLECT_ROOT and XDG_CONFIG_HOME
    /// for this process; Dispose deletes it.
    /// </summary>
    public readonly string Home = Path.Combine(Path.GetTempPath(), "aeos" + Guid.NewGuid().ToString("N"));
    public readonly CoreLike Core;
    internal readonly Root Root;

    public AeosFixture()
    {
        // The certs path is where Mono's HttpListener looks for a port's certificate under the
        // server's HOME, so makecert's 23180.cer and 23180.pvk serve port 23180.
        string certs = Path.Combine(Home, ".config/.mono/httplistener"), trust = Path.Combine(Home, ".mono/new-certs/Trust");
        Directory.CreateDirectory(certs);
        Directory.CreateDirectory(Path.Combine(Home, "Bmp", "Person"));
        Run("makecert", "-r -n CN=127.0.0.1 -sv 23180.pvk 23180.cer", certs);
        // Trusted for this process alone (XDG_CONFIG_HOME is pointed at Home once the stand-in runs), as Mono's TLS (btls)
        // looks roots up in $XDG_CONFIG_HOME/.mono/new-certs/Trust: PEM named by the subject hash of CN=127.0.0.1. A file
        // that a cut-off run left in the user's own store would be found first and fail every later run.
        Directory.CreateDirectory(trust);
        _trusted = Path.Combine(trust, "88d0bdcb.0");
        // The .cer bytes are DER; wrapped in PEM markers they take the form the trust directory
        // holds.
        File.WriteAllText(_trusted, "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(File.ReadAllBytes(Path.Combine(certs, "23180.cer")), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");

        // Walks up from the test output directory until QuadeDor.sln is found, then reaches the
        // server build under stubs.
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "QuadeDor.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        var psi = new ProcessStartInfo("mono", Path.Combine(root, "stubs/Aeos/bin/Debug/net48/AeosServer.exe") + " 23180 23181 admin secret")
        { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        // HOME is set for the server process alone, so it finds the certificate created above.
        psi.EnvironmentVariables["HOME"] = Home;
        _server = Process.Start(psi);
        _server.OutputDataReceived += (s, e) => { lock (_log) { _log.Add(e.Data); Monitor.PulseAll(_log); } };
        _server.BeginOutputReadLine();
        // Server returns null after the timeout, so a server that never prints READY fails here.
        Assert.NotNull(Server("READY", 20000));
        // Seeds the server over stdin with two devices, door 5 DoorA, entrance 7, group 9 and an
        // id type.
        Feed("device 1:AP7803 Main", "device 2:XX1000 Other", "door 5 DoorA In 7 1", "entrance 7 EntA Front", "group 9 GrpA All 7", "idtype 3");

        Environment.SetEnvironmentVariable("INTELLECT_ROOT", Home);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
        Logging.Init("T ", typeof(AeosFixture));
        SprParser.Init(null, null, null);
        SprParser.InitReaderTypes(new[] { "JALMEMEX_DOOR" });
        var create = (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate),
            typeof(Program).GetMethod("createDelegate", BindingFlags.NonPublic | BindingFlags.Static));
        // Root id 1 matches Init's JALMEMEX|1 and CoreLike's seeded type entry.
        Root = new Root("1", create);
        // Core is both the message sender and the way tests feed the root, so created objects get
        // their INIT back.
        Root.MessageSender = Core = new CoreLike(Root);
        Core.In(Init);
        // The fixture is ready only once the root reports CONNECTED within 20 s and has announced
        // dynamic<1>.
        Assert.NotNull(Core.Sent.WaitFor(m => m.GetParam("objtype") == "JALMEMEX" && m.GetParam("state") == "CONNECTED", 20000));
        Assert.Contains(Core.Sent.Sent, m => m.Action == "UPDATE_OBJECT" && m.GetParam("dynamic") == "1");
    }

    /// <summary>
    /// Reads all output before WaitForExit, so a tool that writes much cannot block on a full pipe.
    /// </summary>
    static void Run(string exe, string args, string dir)
    {
        using (var p = Process.Start(new ProcessStartInfo(exe, args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true }))
        { p.StandardOutput.ReadToEnd(); p.WaitForExit(); }
    }

    /// <summary>
    /// Each line is one stdin command to the server: setup lines here, ge and raw lines in tests to
    /// emit events.
    /// </summary>
    public void Feed(params string[] lines) { foreach (var l in lines) _server.StandardInput.WriteLine(l); }

    /// <summary>Waits for a stand-in output line containing text.</summary>
    public string Server(string text, int timeoutMs = 8000)
    {
        // Searches every line logged since the server started, not only new ones, so a line left
        // by an earlier test also matches; returns null once the timeout passes.
        var end = DateTime.Now.AddMilliseconds(timeoutMs);
        lock (_log)
            while (true)
            {
                var hit = _log.FirstOrDefault(l => l != null && l.Contains(text));
                if (hit != null || DateTime.Now > end) return hit;
                // Waits at most 200 ms, so the deadline is checked even without new output.
                Monitor.Wait(_log, 200);
            }
    }

    public void Dispose()
    {
        // Released first so it unsubscribes while the server is up; closing stdin then ends its
        // command input, and a server still running after 5 s is killed.
        Root.Release();
        _server.StandardInput.Close();
        if (!_server.WaitForExit(5000)) _server.Kill();
        File.Delete(_trusted);
        Directory.Delete(Home, true);
    }
}

/// <summary>Core side: keeps what the driver sends and, like the core, answers CREATE_OBJECT with the object's INIT.</summary>
public sealed class CoreLike : IMessageSender
{
    readonly Root _root;
    /// <summary>
    /// Object id to type, seeded with the root; parent types are looked up here, so a CREATE_OBJECT
    /// whose parent_id was never seen throws KeyNotFoundException.
    /// </summary>
    readonly Dictionary<string, string> _types = new Dictionary<string, string> { { "1", "JALMEMEX" } };
    public readonly CollectingSender Sent = new CollectingSender();
    internal CoreLike(Root root) { _root = root; }

    public void In(string text)
    {
        var m = new Msg(text);
        // INIT records the object's type so children created under it can name it as parent_type.
        if (m.Action == "INIT") _types[m.SourceId] = m.SourceType;
        _root.OnMessage(ref m);
    }

    public void SendMsg(ref Msg msg)
    {
        Sent.SendMsg(ref msg);
        // A DELETE_OBJECT comes straight back as a DELETE for that object.
        if (msg.Action == "DELETE_OBJECT") In($"{msg.GetParam("objtype")}|{msg.GetParam("objid")}|DELETE|");
        if (msg.Action != "CREATE_OBJECT") return;
        // The id is the type plus the count of known ids: with ids 1, c1 and d1 known, the first
        // created controller becomes JALMEMEX_CONTROLLER3.
        string type = msg.GetParam("objtype"), id = type + _types.Count, parent = msg.GetParam("parent_id");
        _types[id] = type;
        // The INIT reuses the params of the CREATE_OBJECT, the text after its third '|'.
        var init = new Msg(type, id, "INIT", msg.ToString().Split(new[] { '|' }, 4)[3]);
        init.SetParam("parent_type", _types[parent]);
        // Delivered inside SendMsg, so the created object gets its INIT before SendMsg returns to
        // the driver.
        _root.OnMessage(ref init);
    }
}

/// <summary>
/// One AeosFixture serves all these tests, so they share the server, the root and the kept
/// messages.
/// </summary>
public class DriverTests : IClassFixture<AeosFixture>
{
    readonly AeosFixture _f;
    readonly CoreLike _core;

    /// <summary>
    /// Runs before each test: re-inits controller c1 and door d1 (service key 1:DoorA, the key the
    /// server's events name), then clears earlier output so waits see only this test's messages.
    /// </summary>
    public DriverTests(AeosFixture f)
    {
        _f = f;
        _core = f.Core;
        _core.In("JALMEMEX_CONTROLLER|c1|INIT|ctrl_key<1>,ctrl_name<AP7803 Main>,parent_type<JALMEMEX>,parent_id<1>");
        _core.In("JALMEMEX_DOOR|d1|INIT|door_id<5>,door_name<DoorA>,service_key<1:DoorA>,entrance_id<7>,parent_type<JALMEMEX_CONTROLLER>,parent_id<c1>");
        _core.Sent.Clear();
    }

    /// <summary>
    /// param0 is compared whole here, unlike Sys, which trims it.
    /// </summary>
    Msg Wait(string type, string action, string param0 = null, int timeoutMs = 20000) =>
        _core.Sent.WaitFor(m => m.SourceType == type && m.Action == action && (param0 == null || m.GetParam("param0") == param0), timeoutMs);

    Msg Sys(string type, string text) =>
        _core.Sent.WaitFor(m => m.SourceType == type && m.Action == "SYS_MSG" && m.GetParam("param0").Trim() == text, 15000);

    /// <summary>
    /// Matches the exact state value of one object id.
    /// </summary>
    Msg State(string id, string state) =>
        _core.Sent.WaitFor(m => m.Action == "SET_STATE" && m.GetParam("objid") == id && m.GetParam("state") == state, 20000);

    [Fact]
    public void ReleaseUnsubscribesAndSetParamsConnectsAgain()
    {
        // Release must unsubscribe the event socket; SET_PARAMS with the same settings then
        // reconnects and logs in on the socket again.
        _f.Root.Release();
        Assert.NotNull(_f.Server("SOCKET unsubscribeEvents()"));
        _core.In(AeosFixture.Init.Replace("INIT", "SET_PARAMS"));
        Assert.NotNull(_core.Sent.WaitFor(m => m.GetParam("objtype") == "JALMEMEX" && m.GetParam("state") == "CONNECTED"));
        Assert.NotNull(Sys("JALMEMEX", "Socket login completed."));
    }

    [Fact]
    public void GetCfgCreatesKnownControllersAndTheirDoorsEntrancesGroups()
    {
        // GET_CFG reads the seeded server; waiting for the group, created last, means the earlier
        // creations are already kept.
        _core.In("JALMEMEX|1|GET_CFG|");
        var group = _core.Sent.WaitFor(m => m.GetParam("objtype") == "JALMEMEX_ENTRANCE_GROUPE", 20000);
        Assert.Equal("GrpA", group.GetParam("eg_name"));
        var created = _core.Sent.Sent.Where(m => m.Action == "CREATE_OBJECT").ToList();
        Assert.Equal(new[] { "JALMEMEX_CONTROLLER", "JALMEMEX_DOOR", "JALMEMEX_ENTRANCE", "JALMEMEX_ENTRANCE_GROUPE" }, created.Select(m => m.GetParam("objtype")));
        // The door's service key joins the controller key and door name: 1 and DoorA give 1:DoorA.
        Assert.Equal("1:DoorA", created[1].GetParam("service_key"));
        Assert.Equal("7", created[2].GetParam("e_id"));
        Assert.NotNull(Sys("JALMEMEX", "Entrance group GrpA created."));
        // Deletes the controller just created, taking its id from its last SET_STATE, so it does
        // not linger under the shared root.
        _core.In($"JALMEMEX_CONTROLLER|{_core.Sent.Sent.Last(m => m.Action == "SET_STATE" && m.GetParam("objtype") == "JALMEMEX_CONTROLLER").GetParam("objid")}|DELETE|");
    }

    [Fact]
    public void SetCfgWritesNothing()
    {
        _core.In("JALMEMEX|1|SET_CFG|");
        // A short pause lets any reply arrive; none must.
        Thread.Sleep(300);
        Assert.Empty(_core.Sent.Sent);
    }

    [Fact]
    public void PersonDynamicAddsEmployeeWithCardThenRemovesIt()
    {
        // Card 345 with facility code 12 must reach the server as BadgeNumber 786777, which is 12
        // × 65536 + 345.
        _core.In("JALMEMEX|1|SETUP_PERSON|person_id<77>,name<Ann>,parent_id<3>,is_locked<0>,is_apb<0>,card<345>,facility_code<12>");
        Assert.NotNull(Sys("JALMEMEX", "User Ann added."));
        Assert.NotNull(_f.Server("IdSpecified=True,LastName=Ann,PersonnelNo=77"));
        Assert.NotNull(_f.Server("BadgeNumber=786777"));
        Assert.NotNull(_f.Server("Name=Never,Description=0"));
        _core.In("JALMEMEX|1|SETUP_DELPERSON|person_id<77>,core_reassign<0>");
        Assert.NotNull(Sys("JALMEMEX", "User Ann deleted."));
    }

    [Fact]
    public void TimezoneDynamicWritesScheduleAndLevelDynamicItsTemplate()
    {
        // One interval, 08:00 to 18:00, for time zone 7 becomes schedule IntellectSchedule_7;
        // level 1 then gives door d1 that zone through template IntellectAccessLevel_1.
        _core.In("JALMEMEX|1|SETUP_TIMEZONE|time_zone<7>,INTERVAL.days.count<1>,INTERVAL.time1.0<08:00:00>,INTERVAL.time2.0<18:00:00>,INTERVAL.days.0<5>");
        Assert.NotNull(Sys("JALMEMEX", "Schedule IntellectSchedule_7 added."));
        _core.In("JALMEMEX|1|SETUP_LEVEL|level<1>,READER.reader_id.count<1>,READER.reader_type.0<JALMEMEX_DOOR>,READER.reader_id.0<d1>,READER.time_zone.0<7>");
        Assert.NotNull(Sys("JALMEMEX", "Template IntellectAccessLevel_1 added."));
        _core.In("JALMEMEX|1|SETUP_DELLEVEL|level<1>");
        Assert.NotNull(Sys("JALMEMEX", "Template IntellectAccessLevel_1 deleted."));
    }

    [Fact]
    public void AccessEventGivesAccessInOrOutByDirection()
    {
        // Each ge line gives door key, event code, card, name and a final field: code 1015 with
        // final field 2 gives ACCESS_OUT1, with 1 ACCESS_IN, and param0 reads "name. Card:
        // number".
        _f.Feed("ge 1:DoorA 1015 0042 Smith 2", "ge 1:DoorA 1015 0043 Jones 1");
        var exit = Wait("JALMEMEX_DOOR", "ACCESS_OUT1");
        Assert.Equal("Smith. Card: 0042", exit.GetParam("param0"));
        Assert.Equal("Jones. Card: 0043", Wait("JALMEMEX_DOOR", "ACCESS_IN").GetParam("param0"));
    }

    [Fact]
    public void EveryLineOfABurstIsHandled()
    {
        // Seven lines are written at once, and each must produce its own ACCESS_IN.
        _f.Feed(Enumerable.Range(1, 7).Select(i => $"ge 1:DoorA 1015 000{i} P{i} 1").ToArray());
        for (int i = 1; i <= 7; i++)
            Assert.NotNull(Wait("JALMEMEX_DOOR", "ACCESS_IN", $"P{i}. Card: 000{i}"));
    }

    [Fact]
    public void OtherEventsSetConnectionAlarmOrForwardTheCode()
    {
        // Code 1043 on the door gives a DISCONNECTED action; code 1005 sets ALARM and is forwarded
        // as EVENT_1005.
        _f.Feed("ge 1:DoorA 1043");
        Assert.NotNull(Wait("JALMEMEX_DOOR", "DISCONNECTED"));
        _f.Feed("ge 1:DoorA 1005");
        Assert.NotNull(State("d1", "ALARM"));
        Assert.NotNull(Wait("JALMEMEX_DOOR", "EVENT_1005"));
        // Confirming the alarm returns the door to NORMAL and calls confirmAccessPoints on the
        // server.
        _core.In("JALMEMEX_DOOR|d1|CONFIRM_ALARM|");
        Assert.NotNull(State("d1", "NORMAL"));
        Assert.NotNull(Sys("JALMEMEX_DOOR", "Alarm confirmed."));
        Assert.NotNull(_f.Server("SOAP confirmAccessPoints"));
        // 9:Gate matches no door, so code 1300 is forwarded from the root type; the raw State line
        // names DoorA, and its last field becomes the door's system message.
        _f.Feed("ge 9:Gate 1300", "raw State:Event|1|DoorA|Opened");
        Assert.NotNull(Wait("JALMEMEX", "EVENT_1300"));
        Assert.NotNull(Sys("JALMEMEX_DOOR", "Opened"));
    }

    [Fact]
    public void DoorReactsSendCommandsAndSetStates()
    {
        // LOCK sets LOCKED and sends the lock line over the event socket.
        _core.In("JALMEMEX_DOOR|d1|LOCK|");
        Assert.NotNull(State("d1", "LOCKED"));
        Assert.NotNull(_f.Server("SOCKET execute(lock, \"1:DoorA\");"));
        // The driver waits 50 ms for the server's isLocked answer: a loaded machine may miss it on one try.
        Msg locked = null;
        for (int i = 0; i < 5 && locked == null; i++)
        {
            _core.In("JALMEMEX_DOOR|d1|LOCK|");
            locked = _core.Sent.WaitFor(m => m.SourceType == "JALMEMEX_DOOR" && m.Action == "SYS_MSG" && m.GetParam("param0").Trim() == "Door is already Locked.", 3000);
        }
        Assert.NotNull(locked);
        // UNLOCK, PROVIDE_ACCESS and ACTIVE map to the states UNLOCKED, PROVIDE_ACCESS and NORMAL.
        _core.In("JALMEMEX_DOOR|d1|UNLOCK|");
        Assert.NotNull(State("d1", "UNLOCKED"));
        _core.In("JALMEMEX_DOOR|d1|PROVIDE_ACCESS|");
        Assert.NotNull(State("d1", "PROVIDE_ACCESS"));
        _core.In("JALMEMEX_DOOR|d1|ACTIVE|");
        Assert.NotNull(State("d1", "NORMAL"));
    }

    [Fact]
    public void RequestNotAnsweredWithinTheWaitGivesEmptyText()
    {
        // A bare listener on a free port accepts but never answers, so the request's wait runs
        // out.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        var link = new SocketConnection();
        link.Connect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port.ToString());
        // The accepted socket stays open during the request and is disposed after it; the result
        // must be an empty string, not an exception.
        using (server.AcceptSocket())
            Assert.Equal("", link.SendRequest("execute(isLocked, \"1:DoorA\");\n", "test").Result);
        // The client socket and listener are closed here, since nothing else owns them.
        link.Socket.Close();
        server.Stop();
    }

    [Fact]
    public void SetParamsOnALiveLinkGivesEachEventOnce()
    {
        // SET_PARAMS on an already connected root replaces its link.
        _core.In(AeosFixture.Init.Replace("INIT", "SET_PARAMS"));
        Assert.NotNull(_core.Sent.WaitFor(m => m.GetParam("objtype") == "JALMEMEX" && m.GetParam("state") == "CONNECTED"));
        _f.Feed("ge 1:DoorA 1015 0099 Once 1");
        Assert.NotNull(Wait("JALMEMEX_DOOR", "ACCESS_IN", "Once. Card: 0099"));
        // One more second lets a duplicate from an old event socket arrive before counting.
        Thread.Sleep(1000);
        // Exactly one ACCESS_IN with this text may exist.
        Assert.Single(_core.Sent.Sent, m => m.Action == "ACCESS_IN" && m.GetParam("param0") == "Once. Card: 0099");
    }
}

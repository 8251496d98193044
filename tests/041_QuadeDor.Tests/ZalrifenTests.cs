using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using ITV.Misc;
using QuadeDor.zalrifen_run;
using QuadeDor.zalrifen_run.IntellectObjects;
using SharpUtils;
using Tests.Shared;
using Xunit;

// The driver as DebugForm joins it: INIT / reactions in through root.OnMessage, events out of the MessageSender.
// The terminal is a TCP peer on 127.0.0.2 (the driver refuses its own host's addresses, 127.0.0.1 among them).
public class ZalrifenJobs : IDisposable
{
    /// <summary>
    /// A static counter: each instance takes the next id, so every test gets its own folder and
    /// terminal id.
    /// </summary>
    static int serial = 600;
    readonly int id = ++serial;
    /// <summary>
    /// With port 0 the system picks a free port, which Host reads back from LocalEndpoint.
    /// </summary>
    readonly TcpListener listener = new TcpListener(IPAddress.Parse("127.0.0.2"), 0);
    /// <summary>
    /// Completes once the driver has connected and the hello is written; Link replaces it for each
    /// new connection.
    /// </summary>
    Task<StreamWriter> terminal;
    StreamReader fromSdk;
    readonly CollectingSender sent = new CollectingSender();
    readonly Guid guid = Guid.NewGuid();
    ZalrifenIntellectObject root;
    string log = "";   // the hello's log=<id>: where the terminal's event ids stand

    public ZalrifenJobs()
    {
        var dir = Path.Combine(Path.GetTempPath(), "zalrifen" + id);
        Directory.CreateDirectory(Path.Combine(dir, "Modules", "zalrifen"));
        // The variable is process-wide, so each instance points it at its own folder before the
        // root is built.
        Environment.SetEnvironmentVariable("INTELLECT_ROOT", dir);
        SprParser.Init(new Dictionary<int, string>(), null, null);
        listener.Start();
        // Link waits on a pool thread for the host's connection, so the INITs sent later are not
        // blocked.
        terminal = Link();
        root = Root();
    }

    // The driver as a new start builds it.
    ZalrifenIntellectObject Root()
    {
        // treeFactory is private and static, so it is found by reflection and bound as the
        // CreateChildDelegate the root takes.
        var factory = typeof(Program).GetMethod("treeFactory", BindingFlags.NonPublic | BindingFlags.Static);
        return new ZalrifenIntellectObject("1", (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate), factory)) { MessageSender = sent };
    }

    // The terminal takes the next connection and says what it is.
    Task<StreamWriter> Link() => Task.Run(() =>
        {
            // Blocks until the driver connects.
            var stream = listener.AcceptTcpClient().GetStream();
            fromSdk = new StreamReader(stream);
            var w = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" };
            // The id here is the same one Host sends as _id, and log is appended as it stands,
            // leading space included.
            w.WriteLine($"id={id} type=8 doors=1 readers=7 pin=1 card=1 finger=1 face=0" + log);
            return w;
        });

    // The hosts are deleted first: the root's Release ends the SDK before its children stop their connections.
    public void Dispose() { End(); listener.Stop(); }

    /// <summary>
    /// Also used in the middle of a test to end the driver before a restart.
    /// </summary>
    void End() { Send("ZALRIFEN_HOST|h1|DELETE|"); root.Release(); }

    void Send(string text) { var m = new Msg(text); root.OnMessage(ref m); }

    /// <summary>
    /// Waits up to 8000 ms.
    /// </summary>
    Msg Wait(string type, string action, Func<Msg, bool> match = null) =>
        sent.WaitFor(m => m.SourceType == type && m.Action == action && (match == null || match(m)), 8000);

    /// <summary>
    /// The host's INIT carries the given address, the listener's real port, the instance guid and
    /// id; of the support flags only card is on.
    /// </summary>
    string Host(string address) =>
        $"ZALRIFEN_HOST|h1|INIT|parent_type<ZALRIFEN>,parent_id<1>,_address<{address}>,_port<{((IPEndPoint)listener.LocalEndpoint).Port}>,guid<{guid}>," +
        $"_support_card<1>,_support_pin<0>,_support_fingerprint<0>,_support_face<0>,_support_ex<0>,_type<8>,_id<{id}>,_swp_pass_grnt<0>";

    void Start(string address = "127.0.0.2", string init = "")
    {
        // init is appended to the root's INIT params, e.g. ",accounts<...>" to load persons.
        Send("ZALRIFEN|1|INIT|dynamic<1>,_dynamic<1>,_keep_alive_timeout<30>,accounts_params_count<14>,accounts_ex_params_count<0>" + init);
        Send(Host(address));
        Send("ZALRIFEN_DOOR|d1|INIT|parent_type<ZALRIFEN_HOST>,parent_id<h1>,_id<1>,_swp_pass_grnt<0>");
        // TREE_READY is sent only after the host and door INITs.
        Send("ZALRIFEN|1|TREE_READY|");
    }

    static bool State(Msg m, string state) => m.Action == "SET_STATE" && m.GetParam("state") == state;

    [Fact]
    public void TreeReady_ConnectsTerminal_ReportsHostAndDoorStates()
    {
        Start();
        Assert.NotNull(Wait("ZALRIFEN", "CHECK_TREE"));
        Assert.NotNull(Wait("ZALRIFEN_HOST", "CONNECTED"));
        // Just after connecting, the host is CONNECTED_UNSYNCHRONIZED; it reaches CONNECTED only
        // after a successful WRITE_USERS, as later tests check.
        Assert.NotNull(sent.WaitFor(m => State(m, "CONNECTED_UNSYNCHRONIZED") && m.GetParam("objid") == "h1"));
        Assert.NotNull(sent.WaitFor(m => State(m, "LOCK+CLOSE") && m.GetParam("objid") == "d1"));
    }

    [Fact]
    public void OwnAddress_IsRefused_AndDoorCommandsFailWithoutConnection()
    {
        Start("127.0.0.1");
        Assert.NotNull(Wait("ZALRIFEN_HOST", "SYSTEM_MESSAGE"));
        Send("ZALRIFEN_DOOR|d1|LOCK|");
        Assert.NotNull(Wait("ZALRIFEN_DOOR", "LOCK_FAIL"));
        Assert.Null(sent.Sent.FirstOrDefault(m => m.Action == "CONNECTED"));
    }

    [Fact]
    public void DoorCommands_RunOnTerminal_AndDoorStateFollows()
    {
        Start();
        Wait("ZALRIFEN_HOST", "CONNECTED");
        // Each door command must be answered with its own _SUCCESS action.
        foreach (var action in new[] { "UNLOCK", "LOCK", "OPEN", "RELEASE", "RESET_ALARMS" })
        {
            Send($"ZALRIFEN_DOOR|d1|{action}|");
            Assert.NotNull(Wait("ZALRIFEN_DOOR", action + "_SUCCESS"));
            // The door state is the terminal's status read after the command's event: seen before the next command changes it.
            if (action == "UNLOCK") Assert.NotNull(sent.WaitFor(m => State(m, "UNLOCK_OPERATOR+CLOSE")));
        }
    }

    [Fact]
    public void TerminalEvents_BecomeCoreEvents()
    {
        Start();
        Wait("ZALRIFEN_HOST", "CONNECTED");
        // The terminal sends cards as hex text; 3939 is read back as card 99, which belongs to no
        // person, so the result is BS_VERIFY_FAIL.
        terminal.Result.WriteLine("card 3939");
        terminal.Result.WriteLine("door 1 open");
        var card = Wait("ZALRIFEN_HOST", "BS_VERIFY_FAIL");
        Assert.Equal("99", card.GetParam("card"));
        Assert.Equal("suprema_csn", card.GetParam("facility_code"));
        Assert.NotNull(Wait("ZALRIFEN_DOOR", "BS_DOOR_OPENED"));
        // A door opened while locked shows as LOCK+ALARM_FORCED_OPEN.
        Assert.NotNull(sent.WaitFor(m => State(m, "LOCK+ALARM_FORCED_OPEN")));
    }

    // A person of the root's accounts param, with a suprema_csn card.
    static string Person(string id, string name, string card) => string.Join("\u0002", id, name, "suprema_csn", card, "", "", "", "0", "0", "*", "", "", "3", "");

    [Fact]
    public void WriteUsers_EnrolsPersonCard_ThenCardGrantsAccess()
    {
        Start(init: ",accounts<" + Person("7", "Ann", "1234") + ">");
        Wait("ZALRIFEN_HOST", "CONNECTED");
        Send("ZALRIFEN|1|WRITE_USERS|");
        Assert.NotNull(Wait("ZALRIFEN_HOST", "WRITE_USERS_SUCCESS"));
        // After a successful write the host's state becomes CONNECTED.
        Assert.NotNull(sent.WaitFor(m => State(m, "CONNECTED")));
        // 31323334 is the hex text in which the terminal sends card 1234.
        terminal.Result.WriteLine("card 31323334");
        var access = Wait("ZALRIFEN_HOST", "ACCESS_IN");
        Assert.Equal("7", access.GetParam("param1"));
    }

    // A person with nine cards: the terminal takes eight, so the write fails; the operator update after it succeeds.
    [Fact]
    public void WriteUsers_FailedOnTerminal_LeavesHostUnsynchronized()
    {
        // Nine cards and nine matching format names, space-separated within the same two fields.
        Start(init: ",accounts<" + Person("7", "Ann", "1 2 3 4 5 6 7 8 9").Replace("suprema_csn", string.Join(" ", Enumerable.Repeat("suprema_csn", 9))) + ">");
        Wait("ZALRIFEN_HOST", "CONNECTED");
        Send("ZALRIFEN|1|WRITE_USERS|");
        Assert.NotNull(Wait("ZALRIFEN_HOST", "WRITE_USERS_FAIL"));
        Assert.NotNull(Wait("ZALRIFEN_HOST", "UPDATE_OPERATORS_SUCCESS"));
        // With no CONNECTED within a second, the host has stayed unsynchronized.
        Assert.Null(sent.WaitFor(m => State(m, "CONNECTED"), 1000));
    }

    // Persons 7 and 8 share card 1234: the terminal refuses person 8, the rest of the write goes on.
    [Fact]
    public void WriteUsers_PersonRefusedForDuplicatedCard_LeavesHostUnsynchronized()
    {
        Start(init: ",accounts<" + Person("7", "P7", "1234") + "\u0001" + Person("8", "P8", "1234") + ">");
        Wait("ZALRIFEN_HOST", "CONNECTED");
        Send("ZALRIFEN|1|WRITE_USERS|");
        Assert.NotNull(Wait("ZALRIFEN_HOST", "ADD_USER_FAIL"));
        Assert.NotNull(Wait("ZALRIFEN_HOST", "WRITE_USERS_SUCCESS"));
        Assert.Null(sent.WaitFor(m => State(m, "CONNECTED"), 1000));
    }

    // Persons 7 and 8 (cards 1234 and 5678) written to the linked terminal.
    void WriteTwoPersons()
    {
        Start(init: ",accounts<" + Person("7", "P7", "1234") + "\u0001" + Person("8", "P8", "5678") + ">");
        Wait("ZALRIFEN_HOST", "CONNECTED");
        Send("ZALRIFEN|1|WRITE_USERS|");
        Assert.NotNull(Wait("ZALRIFEN_HOST", "WRITE_USERS_SUCCESS"));
    }

    void TwoCardsGiveAccess()
    {
        terminal.Result.WriteLine("card 31323334");
        terminal.Result.WriteLine("card 35363738");
        Assert.NotNull(Wait("ZALRIFEN_HOST", "ACCESS_IN", m => m.GetParam("param1") == "7"));
        Assert.NotNull(Wait("ZALRIFEN_HOST", "ACCESS_IN", m => m.GetParam("param1") == "8"));
    }

    [Fact]
    public void TerminalKeepsUsersAndLog_AcrossDropAndRelink()
    {
        WriteTwoPersons();
        var first = terminal.Result;
        // A new Link starts before the old stream closes, so the driver's reconnect is accepted
        // and greeted.
        terminal = Link();
        first.Close();
        Assert.NotNull(Wait("ZALRIFEN_HOST", "DISCONNECTED"));
        // The users written before the drop still grant access after the relink, with no new
        // write.
        TwoCardsGiveAccess();
    }

    // The driver keeps the id of the last event it read; the terminal's ids go on across driver starts.
    [Fact]
    public void TerminalEventIds_GoOnAcrossDriverStarts()
    {
        // The first start's hello reports log=0.
        log = " log=0";
        for (int start = 0; start < 2; start++)
        {
            if (start > 0)   // the driver ends and starts again: a new SDK, the same registry and terminal
            {
                // End releases the root, and the closed link lets ReadToEnd finish on everything
                // the driver wrote.
                End();
                // The last "log <id>" line the driver wrote becomes the next hello's log value;
                // with no such line, log ends as " log=" with no id.
                log = " log=" + fromSdk.ReadToEnd().Split('\n').LastOrDefault(l => l.StartsWith("log "))?.Substring(4);
                sent.Clear();
                terminal = Link();
                // A new root over the same folder and registry, as after a restart.
                root = Root();
            }
            WriteTwoPersons();
            TwoCardsGiveAccess();
        }
    }

    [Fact]
    public void HostReactions_ReadOptions_SynchTree_SetTime_ClearLog_ScanCard()
    {
        Start();
        Wait("ZALRIFEN_HOST", "CONNECTED");
        Send("ZALRIFEN_HOST|h1|READ_OPTIONS|");
        // READ_OPTIONS reads the terminal's hello: finger=1 turns _support_fingerprint to 1,
        // though Host sent 0.
        Assert.Equal("1", Wait("CORE", "UPDATE_OBJECT", m => m.GetParam("objid") == "h1").GetParam("_support_fingerprint"));
        Send("ZALRIFEN_HOST|h1|SYNCH_TREE|");
        // The created child gets _id 7, the same number as readers=7 in the hello.
        Assert.Equal("7", Wait("CORE", "CREATE_OBJECT").GetParam("_id"));
        Assert.NotNull(Wait("ZALRIFEN_HOST", "SYNCH_TREE_SUCCESS"));
        Send("ZALRIFEN|1|SET_TIME|");
        Assert.NotNull(Wait("ZALRIFEN_HOST", "SET_TIME_SUCCESS"));
        Send("ZALRIFEN_HOST|h1|CLEAR_LOG|");
        Assert.NotNull(Wait("ZALRIFEN_HOST", "CLEAR_LOG_SUCCESS"));
        Send("ZALRIFEN_HOST|h1|BEGIN_READ_CARD|");
        // BEGIN_READ_CARD sends the terminal a "scan card" line, and the next card line answers
        // it: 4142 gives AB.
        Assert.StartsWith("scan card", fromSdk.ReadLine());
        terminal.Result.WriteLine("card 4142");
        Assert.Equal("AB", Wait("ZALRIFEN_HOST", "SCAN_CARD_SUCCESS").GetParam("card"));
    }

    [Fact]
    public void SecondExtensionSession_IsRejectedToTheNewSession()
    {
        Start();
        string Ext(string guid) => $"ZALRIFEN_HOST|h1|PEXT_RUN_REACT|pext_action<PEXT_SESSION_STARTED>,pext_session_guid<{guid}>,pext_src_type<PERSON>,pext_src_id<{guid}>";
        Send(Ext("g1"));
        // The first session is accepted, and its guid is echoed back.
        Assert.Equal("g1", Wait("ZALRIFEN_HOST", "PEXT_RUN_EVENT", m => m.GetParam("pext_action") == "PEXT_SESSION_ACCEPTED").GetParam("pext_session_guid"));
        Send(Ext("g2"));
        // A second session while the first is open is rejected, and the reply names the new
        // session's guid.
        Assert.Equal("g2", Wait("ZALRIFEN_HOST", "PEXT_RUN_EVENT", m => m.GetParam("pext_action") == "PEXT_SESSION_REJECTED").GetParam("pext_session_guid"));
    }

    [Fact]
    public void KeepAliveTimeout_IsClampedAndSetOnChange()
    {
        Start();
        // A keep-alive timeout of 0 is raised to 1 and reported in a system message ending ": 1".
        Send("ZALRIFEN|1|SET_PARAMS|dynamic<1>,_dynamic<1>,_keep_alive_timeout<0>");
        Assert.NotNull(Wait("ZALRIFEN", "SYSTEM_MESSAGE", m => m.GetParam("param0").EndsWith(": 1")));
    }
}

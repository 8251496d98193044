/*
 * Drives the root object through OnMessage as the core would and reads what it sends back from a
 * CollectingSender, against an in-process server seeded with one controller, one door and one
 * reader. The static constructor fills the event name table once before any test. Connect and
 * Track bring the root to a connected state with tracked children, and the wait helpers filter
 * collected Msgs by source or by objid and state. Every test gets a new server and root, which
 * Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using ITV.Misc;
using Tests.Shared;
using VelocityStandIn;
using Xunit;
using Root = Velocity.Run.Velocity;

// Jobs through the Velocity root as DebugForm joins it: Msg in through OnMessage, out through the sender;
// the Velocity server stand-in runs in-process on 127.0.0.1.
public class VelocityJobs : IDisposable
{
    /// <summary>
    /// Its listening port is read from server.Port when the root connects.
    /// </summary>
    readonly VelocityDb server = new VelocityDb(0, "Velocity");
    readonly CollectingSender core = new CollectingSender();
    readonly Root root;

    static VelocityJobs()
    {
        // The event table loads from Application.StartupPath, which is the test host's folder here: fill it from the copy beside the tests.
        var t = typeof(Velocity.Run.SystemTransactions);
        // Builds the table through its non-public constructor and fills its private _events. It is
        // then stored in the static _instance, so the root uses it instead of loading its own.
        object table = Activator.CreateInstance(t, true);
        var events = (Dictionary<string, List<int>>)t.GetField("_events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(table);
        foreach (var e in XDocument.Load("velocity_system_events.xml").Root.Elements("Text"))
            events[(string)e.Attribute("Guid")] = e.Elements("Number").Select(n => (int)n).ToList();
        t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, table);
    }

    public VelocityJobs()
    {
        // Controller 7 with door 3 and reader 11 under it, at the addresses CT7.DR1 and CT7.RD1
        // that the events below use.
        foreach (var l in new[] { "controller 7 CT7 Main", "door 3 7 CT7.DR1 Front door", "reader 11 7 CT7.RD1 Front reader" })
            server.Execute(l);
        // Root id 1 matches the VELOCITY|1 lines the tests send and expect.
        root = new Root("1") { MessageSender = core };
    }

    public void Dispose() { root.Release(); server.Stop(); }

    void Send(string text) { Msg m = new Msg(text); root.OnMessage(ref m); }

    /// <summary>
    /// Waits up to 15 seconds for a message from the given source type, id and action.
    /// </summary>
    Msg Wait(string type, string id, string action) { return core.WaitFor(m => m.SourceType == type && m.SourceId == id && m.Action == action, 15000); }

    /// <summary>
    /// Waits up to 3 seconds for a core message about objid, with the given state when one is
    /// named.
    /// </summary>
    Msg Core(string action, string objid, string state = null) { return core.WaitFor(m => m.Action == action && m.GetParam("objid") == objid && (state == null || m.GetParam("state") == state), 3000); }

    /// <summary>INIT connects; the answer to a later SET_PARAMS tells that the messages queued before it are done.</summary>
    void Connect(string action = "INIT", string license = "")
    {
        Send("VELOCITY|1|" + action + "|_sql_server<127.0.0.1," + server.Port + ">,_database<Velocity>,_license<" + license + ">");
        // With a licence key the INIT is refused, so no READ_ALARMS will come.
        if (license != "") return;
        Assert.NotNull(Wait("VELOCITY", "1", "READ_ALARMS"));
        // Clears what connecting produced, so later waits match only the test's own messages.
        core.Clear();
    }

    void Track()
    {
        // Door 3 and reader 11 are tracked as 1.7.3 and 1.7.11; the SET_PARAMS round trip makes
        // sure both INITs are handled first.
        Connect();
        Send("VELOCITY_DOOR|1.7.3|INIT|parent_id<1.7>,_velocity_id<3>,_velocity_address<CT7.DR1>");
        Send("VELOCITY_READER|1.7.11|INIT|parent_id<1.7>,_velocity_id<11>,_velocity_address<CT7.RD1>");
        Connect("SET_PARAMS");
    }

    /// <summary>
    /// The alarm id is the second word of the server's reply.
    /// </summary>
    int Alarm(string address, string eventId, string text) { return int.Parse(server.Execute("alarm " + address + " " + eventId + " " + text).Split(' ')[1]); }

    [Fact]
    public void Init_ConnectsAsksForAlarmsAndReconnectsAfterDrop()
    {
        Connect();
        // Dropping the connection gives DISCONNECTED, and the root then reconnects by itself.
        server.Execute("drop");
        Assert.NotNull(Wait("VELOCITY", "1", "DISCONNECTED"));
        Assert.NotNull(Wait("VELOCITY", "1", "CONNECTED"));
    }

    [Fact]
    public void Init_WithLicence_IsRefusedAsDisconnected()
    {
        Connect("INIT", "KEY-1");
        Assert.Equal("License key not accepted", Wait("VELOCITY", "1", "DISCONNECTED").GetParam("param0"));
    }

    [Fact]
    public void Sync_CreatesUpdatesAndDeletesTreeObjects()
    {
        Connect();
        // Door 3 exists on the server and is updated with its name. Reader 12 does not exist and
        // is deleted, while reader 11 and controller 7, which the core lacks, are created.
        Send("VELOCITY_DOOR|1.7.3|INIT|parent_id<1.7>,_velocity_id<3>");
        Send("VELOCITY_READER|1.7.12|INIT|parent_id<1.7>,_velocity_id<12>");
        Send("VELOCITY|1|SYNC|");
        Msg ctrl = Core("CREATE_OBJECT", "1.7");
        Assert.Equal("1", ctrl.GetParam("parent_id"));
        Assert.Equal("CT7", ctrl.GetParam("_velocity_address"));
        Assert.Equal("Front door", Core("UPDATE_OBJECT", "1.7.3").GetParam("name"));
        Assert.Equal("1.7", Core("CREATE_OBJECT", "1.7.11").GetParam("parent_id"));
        Assert.Equal("VELOCITY_READER", Core("DELETE_OBJECT", "1.7.12").GetParam("objtype"));
        Assert.NotNull(Wait("VELOCITY", "1", "READ_ALARMS"));
    }

    [Fact]
    public void ChildInit_WithoutVelocityId_IsDeleted_AndDeleteStopsTracking()
    {
        Track();
        // A child with no _velocity_id is deleted at once.
        Send("VELOCITY_READER|1.7.5|INIT|parent_id<1.7>");
        Assert.NotNull(Core("DELETE_OBJECT", "1.7.5"));
        Send("VELOCITY_DOOR|1.7.3|DELETE|");
        Connect("SET_PARAMS");
        // After DELETE the door is no longer tracked, so SYNC creates it again while reader 11 is
        // still only updated.
        Send("VELOCITY|1|SYNC|");
        Assert.NotNull(Core("CREATE_OBJECT", "1.7.3"));
        Assert.NotNull(Core("UPDATE_OBJECT", "1.7.11"));
    }

    [Fact]
    public void Alarms_ActiveSecuredClearedAcknowledged()
    {
        Track();
        int id = Alarm("CT7.RD1", "300", new string('x', 300));
        Assert.NotNull(Core("SET_STATE", "1.7.11", "ALARM"));
        Msg active = Wait("VELOCITY_READER", "1.7.11", "ALARM_ACTIVE");
        // The 300-character alarm text is cut to 255 characters in param0.
        Assert.Equal(255, active.GetParam("param0").Length);
        Assert.Equal(DateTime.Now.ToString("dd-MM-yy"), active.GetParam("date"));
        server.Execute("secure " + id);
        Assert.Equal(id.ToString(), Wait("VELOCITY", "1", "ALARM_SECURED").GetParam("param0"));
        server.Execute("clear " + id + " admin WS1");
        Assert.Equal(id.ToString(), Wait("VELOCITY_READER", "1.7.11", "ALARM_CLEARED").GetParam("param1"));
        Assert.NotNull(Core("SET_STATE", "1.7.11", "NORMAL"));
        // CT9 matches no tracked object, so the alarm is reported on the root, with the address in
        // param3.
        int other = Alarm("CT9", "300", "elsewhere");
        Assert.Equal("CT9", Wait("VELOCITY", "1", "ALARM_ACTIVE").GetParam("param3"));
        server.Execute("ack " + other + " guard WS2");
        Assert.Contains("Operator: guard", Wait("VELOCITY", "1", "ALARM_ACKNOW").GetParam("param0"));
    }

    [Fact]
    public void ReadAlarms_ReturnsAlarmedObjectsToNormal()
    {
        Track();
        Alarm("CT7.RD1", "300", "tamper");
        Assert.NotNull(Core("SET_STATE", "1.7.11", "ALARM"));
        Send("VELOCITY|1|READ_ALARMS|");
        Assert.NotNull(Core("SET_STATE", "1.7.11", "NORMAL"));
    }

    [Fact]
    public void HandleAlarms_AcknowledgesOnServer()
    {
        Track();
        int id = Alarm("CT7.DR1", "5001", "Forced");
        // The door state joins an alarm part and a door part with +; acknowledging on the server
        // turns only the alarm part to NORMAL.
        Assert.NotNull(Core("SET_STATE", "1.7.3", "ALARM+FORCED_ENTRY"));
        Send("VELOCITY_DOOR|1.7.3|HANDLE_ALARMS|");
        Assert.Equal(id.ToString(), Wait("VELOCITY_DOOR", "1.7.3", "ALARM_ACKNOW").GetParam("param1"));
        Assert.NotNull(Core("SET_STATE", "1.7.3", "NORMAL+FORCED_ENTRY"));
    }

    [Fact]
    public void HandleAlarms_WhenServerIsGone_SendsError()
    {
        Track();
        int id = Alarm("CT7.DR1", "300", "x");
        Assert.NotNull(Core("SET_STATE", "1.7.3", "ALARM+NONE"));
        server.Stop();
        Assert.NotNull(Wait("VELOCITY", "1", "DISCONNECTED"));
        Send("VELOCITY_DOOR|1.7.3|HANDLE_ALARMS|");
        // The failed acknowledgement names the alarm id and the server's Not connected response.
        Assert.Equal("Failed to acknowledge alarm. AlarmId = " + id + " Response = Not connected", Wait("VELOCITY_DOOR", "1.7.3", "ERROR").GetParam("param0"));
    }

    [Fact]
    public void DoorReactions_CallServerCommands()
    {
        Track();
        foreach (var a in new[] { "LOCK", "UNLOCK", "RELOCK", "MOMENTARY_ACCESS" }) Send("VELOCITY_DOOR|1.7.3|" + a + "|");
        // The server records each request as tab-separated DOOR, command and door id 3, under a
        // lock on Requests, which the check takes too.
        string[] want = { "DOOR\tLockOpen\t3", "DOOR\tUnlock\t3", "DOOR\tRelock\t3", "DOOR\tMomentaryAccess\t3" };
        Assert.True(SpinWait.SpinUntil(() => { lock (server.Requests) return want.All(server.Requests.Contains); }, 3000));
    }

    [Fact]
    public void DoorReaction_ResultIsLogged()
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        // The root logs from its own threads, so writes go through a synchronized wrapper, and the
        // check reads the log under a lock on that wrapper.
        TextWriter synced = TextWriter.Synchronized(log);
        Console.SetOut(synced);
        try
        {
            Track();
            Send("VELOCITY_DOOR|1.7.3|UNLOCK|");
            Assert.True(SpinWait.SpinUntil(() => { lock (synced) return log.ToString().Contains("Reaction result: True"); }, 15000));
        }
        finally { Console.SetOut(console); }
    }

    [Fact]
    public void ExternalEvent_IsNamedByEventIdOnItsObject()
    {
        Track();
        server.Execute("external CT7.RD1 77 Tamper");
        // An external event's id becomes the action on the object at its address, with the text in
        // param0.
        Assert.Equal("Tamper", Wait("VELOCITY_READER", "1.7.11", "77").GetParam("param0"));
    }

    [Fact]
    public void SystemTransaction_NamedFromEventFile_UnnamedDropped()
    {
        Track();
        server.Execute("transaction CT7.RD1 1234 99 unnamed");
        server.Execute("transaction CT7.RD1 2000 12345 Access granted");
        // The second transaction's number is named in the event file and arrives as
        // ACCESS_GRANTED, with 12345 in param1; the first produces no message with its number as
        // the action.
        Assert.Equal("12345", Wait("VELOCITY_READER", "1.7.11", "ACCESS_GRANTED").GetParam("param1"));
        Assert.DoesNotContain(core.Sent, m => m.SourceId == "1.7.11" && m.Action == "1234");
    }

    [Fact]
    public void DoorState_FollowsEventsAtItsReaderAndInputAddresses()
    {
        Track();
        // Events at the door's input address CT7.BI1 and at its reader address CT7.RD1 both change
        // the door part of the door's state.
        server.Execute("external CT7.BI1 5003 held open");
        Assert.NotNull(Core("SET_STATE", "1.7.3", "NORMAL+DOTL"));
        server.Execute("transaction CT7.RD1 4023 0 closed");
        Assert.NotNull(Core("SET_STATE", "1.7.3", "NORMAL+DOOR_CLOSED"));
    }

    [Fact]
    public void Release_DisconnectsFromServer()
    {
        Connect();
        Assert.Equal(1, server.ClientCount);
        root.Release();
        // Release closes the root's connection, so the server's client count falls to zero.
        Assert.True(SpinWait.SpinUntil(() => server.ClientCount == 0, 15000));
    }
}

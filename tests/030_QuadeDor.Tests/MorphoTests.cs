/*
 * Runs MorphoLite jobs end to end. A MorphoRoot built with the program's own child factory
 * receives Msg objects through OnMessage, and everything it sends lands in a CollectingSender that
 * the tests wait on. The Terminal object listens on a free loopback port and holds users,
 * schedules, settings, clock and relay state; the driver reaches it from other threads, so tests
 * read and change it under lock (term). xUnit makes a new instance per test, so the constructor's
 * INIT of the MORPHOLITE root and the MORPHOLITE_SRV server runs before every test, and Dispose
 * releases the root and stops the terminal. Parallel runs are off because SprParser is set up
 * through static calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using ITV.Misc;
using MorphoLiteTerminal;
using Newtonsoft.Json.Linq;
using QuadeDor;
using QuadeDor.MorphoLite_run.Properties;
using SharpUtils;
using Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs through MorphoLiteServer as DebugForm joins it: Msg in through the root's OnMessage, out through the sender;
// the terminal stand-in serves the Thrift calls on 127.0.0.1.
public class MorphoJobs : IDisposable
{
    /// <summary>
    /// Everything the root sends; tests wait on it and Clear it between phases so later waits
    /// cannot match earlier messages.
    /// </summary>
    readonly CollectingSender core = new CollectingSender();
    readonly Terminal term;
    readonly MorphoRoot root;
    readonly int port;

    static string B64(string json) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(json)); }
    static string User(string id, string name, string levels, string fp = "") { return string.Join("\u0002", id, name, "", "", "", "", "", "0", "0", levels, "", "", "3", "", fp, name + "s"); }

    public MorphoJobs()
    {
        // Binding port 0 and stopping the listener finds a free port, which is released before
        // Terminal opens it.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        term = new Terminal(port, 3);
        SprParser.Init(new Dictionary<int, string> { { 0, "morpholite_fingerprint" }, { 1, "surname" } });
        SprParser.InitReaderTypes("MORPHOLITE_SRV");
        // Sets the registry's last event number for "1.2" to zero before the root starts, so every
        // test begins from the same stored value.
        new MorphoLiteRegistry("1.2").LastEventNum = 0;
        // createChild is private and static in Program, so it is fetched by reflection and bound
        // as the root's CreateChildDelegate; children are then built as the program builds them.
        var create = typeof(Program).GetMethod("createChild", BindingFlags.NonPublic | BindingFlags.Static);
        root = new MorphoRoot("1", (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate), create)) { MessageSender = core };
        var init = new Msg("MORPHOLITE", "1", "INIT");
        init.SetParam("time_zones", "5\u0002Day\u000208:00:00\u000217:00:00\u000231");
        init.SetParam("access_levels", "1\u0002MORPHOLITE_SRV\u00022\u00025\u00020\u00020\u00020");
        init.SetParam("departments", "3\u0002Staff\u00020\u0002\u00021");
        // Users 10 and 13 are at level 1, 11 is at "*" with four templates, and 12 is at "-".
        // WRITE_SPR expects only 10 and 11 on the terminal, plus a USER_WRITE_ERROR.
        init.SetParam("accounts", string.Join("\u0001", User("10", "Ann", "1"), User("11", "Bob", "*", B64("[{},{},{},{}]")), User("12", "Cid", "-"), User("13", "Dan", "1", B64("[{}]"))));
        // Each table's field count goes in its own name + "_params_count" key: 5 for departments,
        // 14 for accounts, 2 for accounts_ex and 0 for the rest.
        foreach (var p in new[] { "time_zones_ex", "access_levels_ex", "departments_ex", "departments", "accounts_ex", "accounts" })
            init.SetParam(p + "_params_count", p == "departments" ? 5 : p == "accounts" ? 14 : p == "accounts_ex" ? 2 : 0);
        // The root's INIT must come before the server's. The constructor then waits for the
        // link-connected message, so every test starts connected.
        In(init);
        In(Server("INIT", port, 5));
        Assert.NotNull(Sys(Resources.LinkCon));
    }

    Msg Server(string action, int port, int doorTime)
    {
        var m = new Msg("MORPHOLITE_SRV", "2", action);
        // Every private static field of Params holds a parameter name; each is set to 0 first, and
        // the dictionary below overrides the ones the tests rely on.
        foreach (var f in typeof(Params).GetFields(BindingFlags.NonPublic | BindingFlags.Static)) m.SetParam((string)f.GetValue(null), 0);
        // gpo0 7 is written as gpio.gpo_0_duration 7, and alarm_interval -1 is the setting the
        // terminal refuses in the WriteCfg test. timeout_open_door is the doorTime argument: 5
        // from the constructor and 0 in the OpenDoor test's SET_PARAMS.
        foreach (var p in new Dictionary<string, object> { { "ip", "127.0.0.1" }, { "port", port }, { "timeout_open_door", doorTime }, { "acs_dynamic", 1 },
            { "morpho_type", 1 }, { "name", "T1" }, { "gpo0", 7 }, { "enable_general_purpose", 1 }, { "alarm_interval", -1 } })
            m.SetParam(p.Key, p.Value);
        return m;
    }

    public void Dispose() { root.Release(); term.Stop(); }

    void In(Msg m) { root.OnMessage(ref m); }
    void In(string text) { In(new Msg(text)); }
    Msg Sys(string text) { return core.WaitFor(m => m.Action == "SYSTEM_MESSAGE" && m.GetParam("param0") == text); }
    Msg Ev(string action, Func<Msg, bool> match = null) { return core.WaitFor(m => m.Action == action && (match == null || match(m))); }
    Msg Ext(string action) { return Ev("PEXT_RUN_EVENT", m => m.GetParam("pext_action") == action); }
    /// <summary>
    /// Reads terminal state under the same lock the tests hold when they change it.
    /// </summary>
    T At<T>(Func<Terminal, T> f) { lock (term) return f(term); }
    /// <summary>
    /// Polls up to 50 times, 100 ms apart (about five seconds), then returns one last reading.
    /// </summary>
    bool Until(Func<Terminal, bool> f) { for (int i = 0; i < 50 && !At(f); i++) Thread.Sleep(100); return At(f); }
    /// <summary>
    /// Takes the state of the last SET_STATE sent; Last throws InvalidOperationException if none
    /// has been sent.
    /// </summary>
    string State() { return core.Sent.Last(m => m.Action == "SET_STATE").GetParam("state"); }

    [Fact]
    public void LinkLoss_ReportsDisconnectedAndRefusesCommands()
    {
        Assert.Equal("CONNECTED", State());
        // Once the terminal stops, the link loss is reported, and a command then gets SendError.
        term.Stop();
        Assert.NotNull(Sys(Resources.LinkDisc));
        Assert.Equal("DISCONNECTED", State());
        In("MORPHOLITE_SRV|2|OPEN_DOOR|");
        Assert.NotNull(Sys(Resources.SendError));
    }

    [Fact]
    public void EventLog_RecordsBecomeEventsAndStates_AlarmAcknowledged()
    {
        // User 10 is put on the terminal with schedule 63 before its finger is read.
        At(t => t.Users["10"] = new User_DB_record { Schedule_nb = 63 });
        // Four log records are added in one lock: a known finger, an unknown one, a door held open
        // too long and a tamper alarm. They come out as ACCESS_IN, BIOMETRIC_MISMATCH, the tamper
        // event and the +HELD state suffix.
        lock (term) { term.Finger("10"); term.Finger("99"); term.Record(Transaction_log_action_code.TLAC_DOOR_OPENED_FOR_TOO_LONG, null); term.Record(Transaction_log_action_code.TLAC_TAMPER_ALARM, null); }
        var access = Ev("ACCESS_IN");
        Assert.Equal("10", access.GetParam("param1"));
        Assert.Equal(DateTime.Now.ToString("dd-MM-yy"), access.GetParam("date"));
        Assert.NotNull(Ev("BIOMETRIC_MISMATCH"));
        Assert.NotNull(Ev("TLAC_TAMPER_ALARM"));
        Assert.Equal("CONNECTED+HELD", State());
        // PROCESS_ALARM drops the HELD part and confirms with AlarmProc.
        In("MORPHOLITE_SRV|2|PROCESS_ALARM|");
        Assert.NotNull(Sys(Resources.AlarmProc));
        Assert.Equal("CONNECTED", State());
    }

    [Fact]
    public void WriteSpr_LoadsSchedulesAndUsersWithTheirZones()
    {
        In("MORPHOLITE_SRV|2|WRITE_SPR|");
        Assert.NotNull(Sys(Resources.SprCmplt));
        Assert.NotNull(Ev("USER_WRITE_ERROR"));
        lock (term)
        {
            // Only 10 and 11 are stored. User 10's level 1 maps through access level 1's server-2
            // entry to time zone 5, and 11's "*" maps to schedule 63 with all four templates.
            Assert.Equal(new[] { "10", "11" }, term.Users.Keys.OrderBy(k => k));
            Assert.Equal(5, term.Users["10"].Schedule_nb);
            Assert.Equal("Anns", term.Users["10"].First_name_UTF8);
            Assert.Equal(63, term.Users["11"].Schedule_nb);
            Assert.Equal(4, term.Users["11"].Templates.Count);
            // Time zone 5 (08:00 to 17:00, day mask 31) puts 32 and 68 in slot 1, which are 8×4
            // and 17×4, and leaves slot 0 at -1.
            var slots = term.Schedules[5].Schedule_slots;
            Assert.Equal(new sbyte[] { -1, 32, 68 }, new[] { slots[0].Start_interval_1, slots[1].Start_interval_1, slots[1].Stop_interval_1 });
        }
    }

    [Fact]
    public void WriteSpr_FullDatabase_StoresWhatFitsAndReports()
    {
        // With room for two users, the write stores two and reports 2 and 2 in NotEnoughSpace.
        term.Capacity = 2;
        In("MORPHOLITE_SRV|2|WRITE_SPR|");
        Assert.NotNull(Sys(string.Format(Resources.NotEnoughSpace, 2, 2)));
        Assert.Equal(2, At(t => t.Users.Count));
    }

    [Fact]
    public void ReadUser_CreatesDepartmentAndPersons_NoDepartmentsGivesDepartment1()
    {
        // A terminal user the core lacks makes a department 4 named T1[1.2] and a person under it.
        // Once the parser's departments are cleared, the next read uses department 1.
        At(t => t.Users["7"] = new User_DB_record { Name_UTF8 = "Eve", First_name_UTF8 = "Ray" });
        In("MORPHOLITE_SRV|2|READ_USER|");
        var dep = Ev("UPDATE_OBJECT", m => m.GetParam("objtype") == "DEPARTMENT");
        Assert.Equal(new[] { "4", "T1[1.2]" }, new[] { dep.GetParam("objid"), dep.GetParam("name") });
        var person = Ev("UPDATE_OBJECT", m => m.GetParam("objtype") == "PERSON");
        Assert.Equal(new[] { "Eve", "Ray", "4" }, new[] { person.GetParam("name"), person.GetParam("surname"), person.GetParam("parent_id") });
        Assert.NotNull(Sys(string.Format(Resources.GetUsersEnd, 1)));
        SprParser.Get().IntellectDepartments.Clear();
        core.Clear();
        In("MORPHOLITE_SRV|2|READ_USER|");
        Assert.NotNull(Ev("UPDATE_OBJECT", m => m.GetParam("objtype") == "DEPARTMENT" && m.GetParam("objid") == "1"));
        Assert.NotNull(Sys(string.Format(Resources.GetUsersEnd, 1)));
    }

    [Fact]
    public void ReadUser_EndGivesCount_NoEmptyMessage()
    {
        At(t => t.Users["7"] = new User_DB_record { Name_UTF8 = "Eve", First_name_UTF8 = "Ray" });
        In("MORPHOLITE_SRV|2|READ_USER|");
        Assert.NotNull(Sys(string.Format(Resources.GetUsersEnd, 1)));
        // No message with an empty action may follow the end count within one second.
        Assert.Null(core.WaitFor(m => m.Action == "", 1000));
    }

    [Fact]
    public void SyncTime_SetsTerminalClock()
    {
        // The terminal clock is set to 2001 first, so after SYNC_TIME it must be within five
        // seconds of now.
        At(t => { t.terminal_set_configuration(new Terminal_configuration { Date_time_settings = new Time_local_date_time_settings { Date_time = new Date_time { Year = 2001, Month = 1, Day = 1 } } }); return 0; });
        In("MORPHOLITE_SRV|2|SYNC_TIME|");
        Assert.NotNull(Sys(Resources.TimeCmplt));
        Assert.True(Math.Abs((At(t => t.Now) - DateTime.Now).TotalSeconds) < 5);
    }

    [Fact]
    public void WriteCfg_WritesEachSetting_RefusedOneIsNamed()
    {
        Assert.NotNull(Sys(Resources.CfgSetCmplt)); // the start's own setting comes first
        core.Clear();
        // WRITE_CFG completes and names tamper.alarm_interval (the -1 value) as refused. gpo0 7
        // becomes the gpo_0 duration and enable_general_purpose 1 becomes func_mode 2; neither
        // gpi_duration nor the refused setting is stored.
        In("MORPHOLITE_SRV|2|WRITE_CFG|");
        Assert.NotNull(Sys(Resources.CfgSetCmplt));
        Assert.NotNull(Sys(string.Format(Resources.CfgSetError, "tamper.alarm_interval")));
        lock (term)
        {
            Assert.Equal(7, term.Settings["gpio.gpo_0_duration"]);
            Assert.Equal(2, term.Settings["gpio.func_mode"]);
            Assert.False(term.Settings.ContainsKey("gpio.gpi_duration") || term.Settings.ContainsKey("tamper.alarm_interval"));
        }
    }

    [Fact]
    public void Start_SendsItsSettingOnceConnected()
    {
        Assert.NotNull(Sys(Resources.CfgSetCmplt));
        // The start writes ucc.check_access_schedule 1 once the link is up.
        Assert.Equal(1, At(t => t.Settings["ucc.check_access_schedule"]));
    }

    [Fact]
    public void ReadCfg_SendsTerminalSettingsUnderObjectParams()
    {
        // READ_CFG maps the settings back: func_mode 2 gives enable_general_purpose 1,
        // gpo_1_duration 9 gives gpo1 9, gpo0 (not set on the terminal) reads 0, and objid is the
        // server id 2.
        lock (term) { term.Settings["gpio.func_mode"] = 2; term.Settings["gpio.gpo_1_duration"] = 9; }
        In("MORPHOLITE_SRV|2|READ_CFG|");
        var update = Ev("UPDATE_OBJECT", m => m.GetParam("objtype") == "MORPHOLITE_SRV");
        Assert.Equal(new[] { "2", "9", "1", "0" }, new[] { "objid", "gpo1", "enable_general_purpose", "gpo0" }.Select(update.GetParam));
        Assert.NotNull(Sys(Resources.CfgGetCmplt));
    }

    [Fact]
    public void OpenDoor_PulsesRelay_LongModeToggles_BadTimeIsAnError()
    {
        // OPEN_DOOR holds the relay for the 5 s door time, which is more than 3 s ahead.
        // OPEN_DOOR_LONG and NORMAL_MODE change gpio.tom_mode in the background, hence Until.
        // After SET_PARAMS with door time 0, opening is refused with DoorOpenError.
        In("MORPHOLITE_SRV|2|OPEN_DOOR|");
        Assert.NotNull(Sys(Resources.DoorOpenCmpl));
        Assert.True(At(t => t.RelayUntil) > DateTime.Now.AddSeconds(3));
        In("MORPHOLITE_SRV|2|OPEN_DOOR_LONG|");
        Assert.True(Until(t => t.Settings.ContainsKey("gpio.tom_mode") && t.Settings["gpio.tom_mode"] == 1));
        In("MORPHOLITE_SRV|2|NORMAL_MODE|");
        Assert.True(Until(t => t.Settings["gpio.tom_mode"] == 0));
        In(Server("SET_PARAMS", port, 0));
        In("MORPHOLITE_SRV|2|OPEN_DOOR|");
        Assert.NotNull(Sys(Resources.DoorOpenError));
    }

    [Fact]
    public void Dynamics_PersonLevelAndTimezoneChangesReachTerminal()
    {
        // Dynamics arrive on the MORPHOLITE root and are applied in the background. Person 20 at
        // level 1 gets schedule 5. Time zone 7, 22:00 to 06:00 on all seven days (127), puts 88
        // (22×4) in slot 3's second start interval. SETUP_LEVEL for level 1 drops user 99, whom
        // the core lacks, and keeps 10 and 11's schedule 63.
        In("MORPHOLITE|1|SETUP_PERSON|person_id<20>,name<Eve>,parent_id<3>,level_id<1>,surname<Ray>,is_locked<0>,is_apb<0>");
        Assert.True(Until(t => t.Users.ContainsKey("20") && t.Users["20"].Schedule_nb == 5));
        In("MORPHOLITE|1|SETUP_DELPERSON|person_id<20>,core_reassign<0>");
        Assert.True(Until(t => !t.Users.ContainsKey("20")));
        In("MORPHOLITE|1|SETUP_TIMEZONE|time_zone<7>,INTERVAL.days.count<1>,INTERVAL.time1.0<22:00:00>,INTERVAL.time2.0<06:00:00>,INTERVAL.days.0<127>");
        Assert.True(Until(t => t.Schedules.ContainsKey(7) && t.Schedules[7].Schedule_slots[3].Start_interval_2 == 88));
        In("MORPHOLITE|1|SETUP_DELTIMEZONE|time_zone<7>");
        Assert.True(Until(t => !t.Schedules.ContainsKey(7)));
        At(t => t.Users["99"] = new User_DB_record { Schedule_nb = 9 });
        In("MORPHOLITE|1|SETUP_LEVEL|level<1>,READER.reader_id.count<1>,READER.reader_type.0<MORPHOLITE_SRV>,READER.reader_id.0<2>,READER.time_zone.0<5>");
        Assert.True(Until(t => !t.Users.ContainsKey("99") && t.Users.ContainsKey("10") && t.Users["11"].Schedule_nb == 63));
    }

    [Fact]
    public void PersonUpdate_OnFullTerminal_KeepsTheUser()
    {
        // With three users stored, the terminal counts as full here; updating an existing user
        // must still change its schedule to 5.
        lock (term) foreach (var id in new[] { "10", "11", "12" }) term.Users[id] = new User_DB_record { Schedule_nb = 9 };
        In("MORPHOLITE|1|SETUP_PERSON|person_id<10>,name<Ann>,parent_id<3>,level_id<1>,surname<Anns>,is_locked<0>,is_apb<0>");
        Assert.True(Until(t => t.Users.ContainsKey("10") && t.Users["10"].Schedule_nb == 5));
    }

    void Session(string guid, string action, string prms = "")
    {
        // Session reacts come from person 5 through the server object; prms must start with a
        // comma.
        In("MORPHOLITE_SRV|2|PEXT_RUN_REACT|pext_action<" + action + ">,pext_session_guid<" + guid + ">,pext_src_type<PERSON>,pext_src_id<5>" + prms);
    }

    [Fact]
    public void Enrolment_CapturesFourFingersIntoResult_OtherSessionBusy()
    {
        // Session g1 captures four fingers, each reported by its own CAPTURE_DONE. A second
        // session's capture is then refused as Busy. g1's second_template is Base64 JSON with
        // finger numbers 1 to 4, from first_fingerprint 1 and count 4.
        Session("g1", "PEXT_SESSION_STARTED");
        Session("g1", "START_CAPTURE", ",count_fingerprint<4>,first_fingerprint<1>");
        Assert.True(SpinWait.SpinUntil(() => core.Sent.Count(m => m.GetParam("pext_action") == "CAPTURE_DONE") == 4, 15000));
        Session("g2", "PEXT_SESSION_STARTED");
        Session("g2", "START_CAPTURE", ",count_fingerprint<4>,first_fingerprint<1>");
        Assert.Equal("Busy", Ext("CAPTURE_FAILED").GetParam("result"));
        Session("g1", "GET_CAPTURE_RESULT");
        var result = Ext("CAPTURE_RESULT");
        Assert.Equal(Resources.SuccessfulReadingOfBiometrics, result.GetParam("result_description"));
        var templates = JArray.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(result.GetParam("second_template"))));
        Assert.Equal(new[] { 1, 2, 3, 4 }, templates.Select(t => (int)t["fingerprintnumber"]));
    }

    [Fact]
    public void Enrolment_NoSessionOrNoFingers_Fails()
    {
        // START_CAPTURE on a session that was never started fails with the not-initialized text. A
        // count of 0 also fails, and its result then carries the error description.
        Session("g9", "START_CAPTURE");
        Assert.StartsWith("Session has not been initialized", Ext("CAPTURE_FAILED").GetParam("result"));
        core.Clear();
        Session("g1", "PEXT_SESSION_STARTED");
        Session("g1", "START_CAPTURE", ",count_fingerprint<0>,first_fingerprint<1>");
        Assert.NotNull(Ext("CAPTURE_FAILED"));
        Session("g1", "GET_CAPTURE_RESULT");
        Assert.Equal(Resources.ErrorlReadingOfBiometrics, Ext("CAPTURE_RESULT").GetParam("result_description"));
    }
}

/*
 * Runs the driver's root object end to end. Core messages go in through IntellectServer.OnMessage,
 * and everything the driver sends back is collected in a CollectingSender. Terminal objects open
 * TCP connections to the server's port and speak its line protocol as devices would. The
 * constructor configures SprParser, then sends INIT and INITS_PASSED, so each test starts with the
 * server listening on 9870. Wait searches every collected message, so tests call core.Clear before
 * a step whose reply could match an earlier message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using ITV.Misc;
using QuadeDor.jalrofen_run;
using QuadeDor.jalrofen_run.IntellectObjects;
using SharpUtils;
using Tests.Shared;
using Xunit;

// A terminal of the UCSAPI stand-in: one line-protocol connection to 127.0.0.1:9870.
sealed class Terminal : IDisposable
{
    /// <summary>
    /// The connection opens as soon as the object is built, so the server must already be listening
    /// on 9870, or the constructor throws.
    /// </summary>
    readonly TcpClient client = new TcpClient("127.0.0.1", 9870);
    readonly StreamReader reader;
    readonly StreamWriter writer;
    public Terminal(string link)
    {
        var s = client.GetStream();
        // With a ten-second read timeout, Expect fails with an IOException instead of hanging when
        // the driver never sends the awaited line.
        s.ReadTimeout = 10000;
        reader = new StreamReader(s);
        // AutoFlush puts each line on the wire at once, and NewLine fixes the separator to a
        // single line feed on every platform.
        writer = new StreamWriter(s) { AutoFlush = true, NewLine = "\n" };
        // The first line announces the link: "5|model" goes out as LINK|5|model, and the driver
        // later matches this connection by that id.
        Write("LINK|" + link);
    }
    public void Write(string line) => writer.WriteLine(line);
    /// <summary>
    /// Reads and discards lines until one starts with prefix, so skipped lines are lost to later
    /// calls and the order of Expect calls checks the order of sent lines. At end of stream
    /// ReadLine returns null and StartsWith throws.
    /// </summary>
    public string Expect(string prefix) { string l; while (!(l = reader.ReadLine()).StartsWith(prefix)) { } return l; }
    public void Dispose() => client.Close();
}

// Jobs through the root as DebugForm joins it: Msg in through OnMessage, terminals over the UCSAPI stand-in.
public class JalrofenJobs : IDisposable
{
    /// <summary>
    /// Receives every message the driver addresses to the core; Wait and Param0 query it.
    /// </summary>
    readonly CollectingSender core = new CollectingSender();
    readonly IntellectServer server;
    /// <summary>
    /// Person 10 with PIN 1234 and card AB12; tests append parameters to this text or replace
    /// level_id&lt;*&gt;, and an empty level leads to denial in
    /// VerifyFinger1to1_NoDoorAccess_AnswersDenied.
    /// </summary>
    const string Person = "JALROFEN_SERVER|1|SETUP_PERSON|person_id<10>,name<Ivan>,parent_id<d1>,is_locked<0>,is_apb<0>,pin<1234>,card<AB12>,facility_code<0>,level_id<*>,surname<Petrov>,patronymic<>,guid<0123456789abcdef0123456789abcdef>";

    public JalrofenJobs()
    {
        // SprParser is configured through static calls before the server exists, so every message
        // parsed afterwards uses these field lists.
        SprParser.Init(new Dictionary<int, string> { { 0, "surname" }, { 1, "patronymic" }, { 2, "jalrofen_user_prms" }, { 3, "guid" } }, null,
            new List<string> { "surname", "patronymic", "jalrofen_fingerprints", "jalrofen_faces", "jalrofen_faces_pro", "guid", "jalrofen_user_prms" });
        SprParser.InitUserPostParseFunc(User.JalrofenPostParseFunc);
        SprParser.InitReaderTypes("JALROFEN_TERMINAL", "JALROFEN_ACU_DOOR");
        // The factory chooses the child class by SourceType: JALROFEN_ACU and JALROFEN_ACU_DOOR
        // get their own classes, and any other type becomes an IntellectTerminal. MessageSender
        // routes all output into core.
        server = new IntellectServer("1", m => m.SourceType == "JALROFEN_ACU" ? new IntellectACU(m) : m.SourceType == "JALROFEN_ACU_DOOR" ? new IntellectACUDoor(m) : (TreeBase)new IntellectTerminal(m)) { MessageSender = core };
        Send("JALROFEN_SERVER|1|INIT|guid<11111111-1111-1111-1111-111111111111>,acs_dynamic<1>,def_auth<3>,def_secl<5>,_port<9870>");
        Send("JALROFEN_SERVER|1|INITS_PASSED|");
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so each test's server is released here.
    /// </summary>
    public void Dispose() => server.Release();

    /// <summary>
    /// OnMessage takes the Msg by ref, hence the local variable.
    /// </summary>
    void Send(string text) { var m = new Msg(text); server.OnMessage(ref m); }
    /// <summary>
    /// Messages sent before the call count too, so an old match returns at once. After 12 seconds
    /// the result is null.
    /// </summary>
    Msg Wait(string action, Func<Msg, bool> also = null) => core.WaitFor(m => m.Action == action && (also == null || also(m)), 12000);
    /// <summary>
    /// A timeout yields null instead of throwing, so the assertion reports a plain mismatch.
    /// </summary>
    string Param0(string action) => Wait(action)?.GetParam("param0");

    Terminal Linked(string model = "Ubio-X Pro 1.2")
    {
        // The connection and its LINK go out before object 7's INIT, whose _id<5> matches the link
        // id.
        var t = new Terminal("5|" + model);
        Send("JALROFEN_TERMINAL|7|INIT|parent_type<JALROFEN_SERVER>,parent_id<1>,_id<5>,guid<22222222-2222-2222-2222-222222222222>,def_auth<3>");
        return t;
    }

    [Fact]
    public void Init_AsksChecks_ThenStartsServer_RestartStopsFirst()
    {
        Assert.NotNull(Wait("CHECK_INITS"));
        Assert.NotNull(Wait("SERVER_START_SUCCESS"));
        core.Clear();
        // Clearing first guarantees that the second SERVER_START_SUCCESS was produced by RESTART,
        // after its SERVER_STOP.
        Send("JALROFEN_SERVER|1|RESTART|");
        Assert.NotNull(Wait("SERVER_STOP"));
        Assert.NotNull(Wait("SERVER_START_SUCCESS"));
    }

    [Fact]
    public void Init_PortIsTheOneTheServerStartsOn()
    {
        Send("JALROFEN_SERVER|1|INIT|guid<11111111-1111-1111-1111-111111111111>,acs_dynamic<1>,def_auth<3>,def_secl<5>,_port<9874>");
        core.Clear();
        Send("JALROFEN_SERVER|1|RESTART|");
        Assert.NotNull(Wait("SERVER_START_SUCCESS"));
        // Connecting throws a SocketException unless the restarted server really listens on 9874.
        using (new TcpClient("127.0.0.1", 9874)) { }
    }

    [Fact]
    public void ServerStart_PortTaken_Fails()
    {
        // Port 9871 is occupied before SET_PARAMS moves the server to it, so the restart cannot
        // bind.
        var other = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 9871);
        other.Start();
        try
        {
            Send("JALROFEN_SERVER|1|SET_PARAMS|_port<9871>,acs_dynamic<1>,def_auth<3>,def_secl<5>");
            Assert.Equal("UCSAPI error 3", Param0("SERVER_START_FAIL"));
        }
        finally { other.Stop(); }
    }

    [Fact]
    public void Search_CreatesTerminalAndAcuForUnassignedLinks()
    {
        using (new Terminal("15|Ubio-X Pro 1.2"))
        using (new Terminal("16|MCP040 2.0"))
        {
            // Gives the server time to accept both connections and read their LINK lines before
            // SEARCH looks for unassigned links.
            System.Threading.Thread.Sleep(500);
            Send("JALROFEN_SERVER|1|SEARCH|");
            // The link whose model is a terminal model yields JALROFEN_TERMINAL with _id 15, and
            // the other model yields JALROFEN_ACU with _id 16.
            Assert.NotNull(Wait("CREATE_OBJECT", m => m.GetParam("objtype") == "JALROFEN_TERMINAL" && m.GetParam("_id") == "15"));
            Assert.NotNull(Wait("CREATE_OBJECT", m => m.GetParam("objtype") == "JALROFEN_ACU" && m.GetParam("_id") == "16"));
        }
    }

    [Fact]
    public void Link_Connects_RequestsLogs_LossDisconnects()
    {
        var t = Linked();
        Assert.Equal("Ubio-X Pro 1.2", Param0("CONNECTED"));
        t.Expect("GET_LOGS");
        // Closing the socket is what produces DISCONNECTED.
        t.Dispose();
        Assert.NotNull(Wait("DISCONNECTED"));
        // An unknown model still links, but the driver reports it through SYSTEM_MESSAGE.
        using (Linked("Model-Z 1"))
            Assert.Equal("*!NOT SUPPORTED!* Model-Z 1", Param0("SYSTEM_MESSAGE"));
    }

    [Fact]
    public void AccessLog_NamesPersonOrCard()
    {
        Send(Person);
        using (var t = Linked())
        {
            Wait("CONNECTED");
            // A log for user 10 gives ACCESS_IN naming the person. A log with user -1 and a card
            // value gives ACCESS_OUT1 showing the card in hex, with the date parameter formatted
            // day-month-two-digit-year.
            t.Write("LOG|10|0|5|1||2024-05-01 10:00:00|1");
            Assert.Equal("[1:N FP, In] Ivan Petrov", Param0("ACCESS_IN"));
            t.Write("LOG|-1|3|4|1|00FF|2024-05-01 10:00:00|1");
            var denied = Wait("ACCESS_OUT1");
            Assert.Equal("[Card, Out] (*) 0x00FF", denied.GetParam("param0"));
            Assert.Equal("01-05-24", denied.GetParam("date"));
        }
    }

    [Fact]
    public void VerifyCard_AnswersTerminal_AndEmulatesEvent()
    {
        Send(Person);
        using (var t = Linked())
        {
            Wait("CONNECTED");
            // The card 00ab12 differs from AB12 in leading zeros and case, yet it still resolves
            // to user 10.
            t.Write("VERIFY_CARD|0|0|1|00ab12");
            Assert.StartsWith("VERIFY_RESULT|@[Card]|10|1|0|1000|", t.Expect("VERIFY_RESULT"));
            Assert.Equal("@[Card]Ivan Petrov", Param0("ACCESS_IN"));
            // An unknown card is answered with user 0 and reported to the core as ACCESS_DENIED.
            t.Write("VERIFY_CARD|0|0|1|FFFF");
            Assert.StartsWith("VERIFY_RESULT|@[Card]|0|0|769|", t.Expect("VERIFY_RESULT"));
            Assert.Equal("@[Card]Unknown", Param0("ACCESS_DENIED"));
        }
    }

    [Fact]
    public void PersonBio_FillsFastSearch_FingerIdentifiesPerson()
    {
        // Person options for this terminal's guid: fingerprint only (AuthMode 0) instead of the terminal's card default.
        var xml = "<JalrofenExtRoot><Options guid=\"22222222-2222-2222-2222-222222222222\" AuthMode=\"0\"/></JalrofenExtRoot>";
        // The person options travel as the Base64 of the XML text in jalrofen_user_prms.
        Send(Person + ",jalrofen_user_prms<" + Convert.ToBase64String(Encoding.Default.GetBytes(xml)) + ">");
        // The stored template is the hex of "thumb" plus a line feed. The template the terminal
        // sends later lacks the line feed and still identifies person 10.
        var fir = BitConverter.ToString(Encoding.ASCII.GetBytes("thumb\n")).Replace("-", "");
        Send("JALROFEN_SERVER|1|PERSON_BIO|person_id<10>,jalrofen_fingerprints<" + fir + ">,jalrofen_faces<>,jalrofen_faces_pro<>");
        Send("JALROFEN_SERVER|1|PERSON_BIO_SENT|");
        Assert.Equal("Server biometric data actual (1)", Param0("SYSTEM_MESSAGE"));
        using (var t = Linked())
        {
            Wait("CONNECTED");
            // Clearing here means the ACCESS_IN below can only come from these verifications.
            core.Clear();
            // PIN 1234 matches the person, and 9999 does not.
            t.Write("VERIFY_PASS|10|0|0|1234");
            Assert.Contains("|10|1|0|1000|", t.Expect("VERIFY_RESULT"));
            t.Write("VERIFY_PASS|10|0|0|9999");
            Assert.Contains("|10|0|770|", t.Expect("VERIFY_RESULT"));
            t.Write("VERIFY_FP1N|0|4|5|0|" + BitConverter.ToString(Encoding.ASCII.GetBytes("thumb")).Replace("-", ""));
            Assert.Contains("|10|1|0|1000|", t.Expect("VERIFY_RESULT"));
            Assert.EndsWith("Ivan Petrov", Param0("ACCESS_IN"));
            // A template matching nobody makes the driver send AUTH_RESCIND. The filter skips the
            // earlier wrong-PIN denial, which names the person, and waits for the one ending in
            // Unknown.
            t.Write("VERIFY_FP1N|0|4|5|0|00");
            t.Expect("AUTH_RESCIND");
            Assert.EndsWith("Unknown", Wait("ACCESS_DENIED", m => m.GetParam("param0").EndsWith("Unknown")).GetParam("param0"));
        }
    }

    [Fact]
    public void VerifyFinger1to1_NoDoorAccess_AnswersDenied()
    {
        Send(Person.Replace("level_id<*>", "level_id<>"));
        using (var t = Linked())
        {
            Wait("CONNECTED");
            t.Write("VERIFY_FP11|10|0|5|0|00");
            Assert.Contains("|10|0|", t.Expect("VERIFY_RESULT"));
            Assert.EndsWith("Ivan Petrov", Param0("ACCESS_DENIED"));
        }
    }

    [Fact]
    public void DoorAndLockCommands_GoToTerminal()
    {
        using (var t = Linked())
        {
            Wait("CONNECTED");
            Send("JALROFEN_TERMINAL|7|DOOR_TOPEN|");
            // DOOR_TOPEN reaches the terminal as DOOR|0, and the core gets a confirmation message.
            t.Expect("DOOR|0");
            Assert.Equal("Executed 'Door temporarily open'", Param0("SYSTEM_MESSAGE"));
            Send("JALROFEN_TERMINAL|7|TM_LOCK|");
            // TM_LOCK is sent as LOCK|1, but the "Locked" message only follows the terminal's
            // LOCKED reply.
            t.Expect("LOCK|1");
            t.Write("LOCKED|1");
            Assert.NotNull(Wait("SYSTEM_MESSAGE", m => m.GetParam("param0") == "Locked"));
        }
    }

    [Fact]
    public void TerminalConfig_ReadUpdatesObject_WriteSendsOrRefuses()
    {
        using (var t = Linked())
        {
            Wait("CONNECTED");
            Send("JALROFEN_TERMINAL|7|READ_CFG_DEV|");
            t.Expect("GET_OPTION");
            // OPTION values map by position onto object parameters: the second value, 6, becomes
            // sec_1ton, and the tenth becomes tm_ip.
            t.Write("OPTION|5|6|4|0|1|3|0|0|0|10.0.0.5|255.0.0.0|10.0.0.1|127.0.0.1|9870|0|1");
            var upd = Wait("UPDATE_OBJECT");
            Assert.Equal("6", upd.GetParam("sec_1ton"));
            Assert.Equal("10.0.0.5", upd.GetParam("tm_ip"));
            Send("JALROFEN_TERMINAL|7|SET_PARAMS|_id<5>,sec_1to1<5>,sec_1ton<6>,id_length<4>,apb<0>,sound<1>,auth_mode<3>,app_mode<0>,id_type<0>,acs_mode<0>,tm_ip<10.0.0.5>,tm_net<255.0.0.0>,tm_gate<10.0.0.1>,srv_ip<127.0.0.1>,srv_port<9870>,akey<0>,dyn_ip<1>");
            Send("JALROFEN_TERMINAL|7|WRITE_CFG_DEV|");
            // Writing back the same parameters reproduces the exact field order of the OPTION
            // line.
            Assert.Equal("SET_OPTION|5|6|4|0|1|3|0|0|0|10.0.0.5|255.0.0.0|10.0.0.1|127.0.0.1|9870|0|1", t.Expect("SET_OPTION"));
            // An invalid tm_ip makes WRITE_CFG_DEV refuse with a system message instead of sending
            // SET_OPTION.
            Send("JALROFEN_TERMINAL|7|SET_PARAMS|_id<5>,tm_ip<bad>");
            Send("JALROFEN_TERMINAL|7|WRITE_CFG_DEV|");
            Assert.NotNull(Wait("SYSTEM_MESSAGE", m => m.GetParam("param0") == "Configuration writing error. Invalid input data"));
        }
    }

    [Fact]
    public void TerminalStatus_SetsStates()
    {
        using (var t = Linked())
        {
            Wait("CONNECTED");
            // STATUS|1|0|1 sets COVER_OPENED, and STATUS|0|0|1 sets DOOR_OPENED.
            t.Write("STATUS|1|0|1");
            Assert.NotNull(Wait("SET_STATE", m => m.GetParam("state") == "COVER_OPENED"));
            t.Write("STATUS|0|0|1");
            Assert.NotNull(Wait("SET_STATE", m => m.GetParam("state") == "DOOR_OPENED"));
        }
    }

    [Fact]
    public void FaceCapture_CancelledByTerminal_CanStartAgain()
    {
        // Builds PEXT_RUN_REACT messages for one session and person 10 that differ only in
        // pext_action.
        Func<string, string> pext = a => $"JALROFEN_TERMINAL|7|PEXT_RUN_REACT|pext_action<{a}>,pext_session_guid<g>,pext_src_type<PERSON>,pext_src_id<10>";
        using (var t = Linked())
        {
            Wait("CONNECTED");
            Send(pext("PEXT_SESSION_STARTED"));
            Send(pext("CAPTURE_FACE"));
            t.Expect("FACE_REG|1");
            // A FACE reply with empty data cancels the registration.
            t.Write("FACE|0|0|");
            Assert.NotNull(Wait("PEXT_RUN_EVENT", m => m.GetParam("info") == "Registration canceled!"));
            // Clearing ensures the "started" event comes from the second capture request.
            core.Clear();
            Send(pext("CAPTURE_FACE"));
            Assert.NotNull(Wait("PEXT_RUN_EVENT", m => m.GetParam("info") == "Face registration started..."));
            Assert.Equal("FACE_REG|1|0", t.Expect("FACE_REG|1"));
        }
    }

    [Fact]
    public void WriteUsers_SendsTimesGroupsAndUsers()
    {
        Send(Person);
        using (var t = Linked())
        {
            Wait("CONNECTED");
            // Because Expect discards the lines it skips, these calls also check that DEL_ALL,
            // TIMES, GROUPS and ADD_USER arrive in this order.
            Send("JALROFEN_SERVER|1|WRITE_USERS|");
            t.Expect("DEL_ALL");
            t.Expect("TIMES|");
            t.Expect("GROUPS|");
            Assert.Contains("\"UserId\":10", t.Expect("ADD_USER|400|"));
            Assert.NotNull(Wait("SYSTEM_MESSAGE", m => m.GetParam("param0") == "Users written: 1/1"));
        }
    }

    [Fact]
    public void Acu_StoreRebuild_PusherWipesAndPushes_ChildrenAndAlarms()
    {
        Send(Person);
        // The ACU links before its INIT, and door 9 attaches to it through parent_id 8 and number
        // 1.
        using (var t = new Terminal("6|MCP040 2.0"))
        {
            Send("JALROFEN_ACU|8|INIT|parent_type<JALROFEN_SERVER>,parent_id<1>,_id<6>,guid<33333333-2222-2222-2222-222222222222>");
            Send("JALROFEN_ACU_DOOR|9|INIT|parent_type<JALROFEN_ACU>,parent_id<8>,number<1>");
            Wait("CONNECTED");
            Send("JALROFEN_ACU|8|WRITE_USERS_DEVICE|");
            t.Expect("DEL_ALL");
            Assert.Contains("\"UserId\":10", t.Expect("ADD_USER|400|"));
            Assert.NotNull(Wait("SYSTEM_MESSAGE", m => m.GetParam("param0") == "DB statistics: 1/1"));
            Send("JALROFEN_ACU_DOOR|9|DOOR_OPEN|");
            t.Expect("ACU_CTRL|1|1");
            t.Write("ACU_STATUS|00|00|01|00");
            // The status line must set OPENED on door object 9, not on the ACU itself.
            Assert.NotNull(Wait("SET_STATE", m => m.GetParam("state") == "OPENED" && m.GetParam("objid") == "9"));
            t.Write("ALARM|1|135|2|0");
            Assert.Equal("Partition: 2; Sensor activated", Param0("BURGLAR_ALARM"));
        }
    }

    [Fact]
    public void Acu_ConfigRead_WritesBack_StoreInItsFolder()
    {
        // A fresh guid per run means the store file checked below cannot be left over from an
        // earlier run.
        var guid = Guid.NewGuid();
        using (var t = new Terminal("6|MCP040 2.0"))
        {
            Send("JALROFEN_ACU|8|INIT|parent_type<JALROFEN_SERVER>,parent_id<1>,_id<6>,guid<" + guid + ">");
            // ACU INIT creates a store named after the guid without hyphens, with a .db extension,
            // in acfa_storages beside the assembly.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(typeof(IntellectACU).Assembly.Location), "acfa_storages", guid.ToString("N") + ".db")));
            Wait("CONNECTED");
            t.Write("ACU_OPTION|{\"NetSettings\":{\"ACU_Ip\":83886090},\"SystemOptions\":{\"ForceArm\":1}}");
            // Skips UPDATE_OBJECT messages whose acu_ip is empty, waiting for the one built from
            // ACU_OPTION.
            var read = Wait("UPDATE_OBJECT", m => m.GetParam("acu_ip") != "");
            Assert.Equal("1", read.GetParam("acu_force_arm"));
            // Sends every acu_ parameter that was read back as SET_PARAMS, so the write
            // round-trips the read values.
            Send("JALROFEN_ACU|8|SET_PARAMS|_id<6>,guid<" + guid + ">," + string.Join(",", read.Where(p => p.Key.StartsWith("acu_")).Select(p => p.Key + "<" + p.Value + ">")));
            Send("JALROFEN_ACU|8|WRITE_CFG_DEV|");
            Assert.Contains("\"ForceArm\":1", t.Expect("SET_ACU_OPTION"));
        }
    }

    [Fact]
    public void Acu_ReadConfig_RequestsAcuOptions()
    {
        using (var t = new Terminal("6|MCP040 2.0"))
        {
            Send("JALROFEN_ACU|8|INIT|parent_type<JALROFEN_SERVER>,parent_id<1>,_id<6>,guid<" + Guid.NewGuid() + ">");
            Wait("CONNECTED");
            t.Expect("GET_LOGS");
            Send("JALROFEN_ACU|8|READ_CFG_DEV|");
            // GET_LOGS was consumed above, so the next line starting with "GET_" has to be the ACU
            // option request.
            Assert.Equal("GET_ACU_OPTION", t.Expect("GET_"));
        }
    }
}

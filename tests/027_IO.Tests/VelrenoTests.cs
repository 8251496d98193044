/*
 * Runs the Velreno driver against a local server process that answers its REST and push hub calls
 * from a JSON store written for each test. The driver is built through a Root whose outgoing
 * messages land in a CollectingSender. Each test takes a free loopback port and starts the server
 * there. It waits until the server logs that it is listening, then sends the VELRENO INIT with the
 * API and push paths. Checks look at both the messages sent and the server's log. VelrenoSync
 * checks apart from this that GET_CFG rows become nested core objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ITV.Misc;
using QuadeDor.Objects;
using SharpUtils.Synchronization;
using Tests.Shared;
using Xunit;

// The driver as DebugForm joins it: messages in through root.OnMessage, events out of the MessageSender.
// The server is the stand-in stubs/Velreno on 127.0.0.1 (REST Open API + SignalR hub).
public class VelrenoJobs : IDisposable
{
    readonly CollectingSender sent = new CollectingSender();
    readonly List<string> log = new List<string>();
    readonly Process server;
    readonly Root root;
    readonly int port;

    public VelrenoJobs()
    {
        // Binding port 0 makes the OS pick a free port; the listener is stopped so the server can
        // take it.
        var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
        var store = Path.GetTempFileName();
        // The store holds the accounts, passageway pw-1 at 1.1.5 and one person whose free-text
        // fields later form auto_number.
        File.WriteAllText(store, @"{""user"":""admin"",""password"":""secret"",""api_key"":""k"",""push_user"":""push"",""push_password"":""pp"",
            ""passageways"":[{""Id"":""pw-1"",""DeviceAddress"":""1.1.5""}],
            ""persons"":[{""PersonIdInternal"":7,""TenantId"":1,""PersonBaseData"":{""PersonId"":""0a1b2c3d-0000-1111-2222-333344445555"",""LastName"":""Smith"",""FirstName"":""John"",""PersonalNumber"":""P-7""},
              ""PersonTenantFreeFields"":{""Text11"":""A1"",""Text12"":"""",""Text13"":""B2""}}]}");
        server = Process.Start(new ProcessStartInfo("mono", $"VelrenoServer.exe {port} {store}")
            { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        // Output arrives on another thread, so log is locked; e.Data is null at end of stream,
        // hence the null check in Logged.
        server.OutputDataReceived += (s, e) => { lock (log) log.Add(e.Data); };
        server.BeginOutputReadLine();
        while (!Logged("listening")) System.Threading.Thread.Sleep(100);
        QuadeDor.run.Program.InitParser();
        // The root id carries the port, so each test's driver has its own id.
        root = new Root("r" + port, QuadeDor.run.Program.CreateChild) { MessageSender = sent };
    }

    public void Dispose() { root.Release(); server.Kill(); }

    bool Logged(string text) { lock (log) return log.Any(x => x != null && x.Contains(text)); }
    void Send(string text) { var m = new Msg(text); root.OnMessage(ref m); }
    /// <summary>
    /// The action must match and the text must contain value, within 15 s.
    /// </summary>
    Msg Wait(string action, string value) => sent.WaitFor(m => m.Action == action && m.ToString().Contains(value), 15000);

    void Start(string password = "secret")
    {
        var api = $"http://127.0.0.1:{port}";
        // api_path ends with a slash while push_path does not.
        Send($"VELRENO|r{port}|INIT|api_user_name<admin>,api_password<{password}>,api_key<k>,api_path<{api}/>,push_user_name<push>,push_password<pp>,push_path<{api}>");
    }

    [Fact]
    public void LoginOpenDoorAndReadUsers()
    {
        Start();
        Assert.NotNull(Wait("CONNECTED", "OpenAPI (admin)"));
        // api_info ties this passageway to pw-1 in the store; the doubled braces are literal
        // braces in the interpolated string.
        Send($"VELRENO_PASSAGEWAY|1.1.5|INIT|parent_type<VELRENO>,parent_id<r{port}>,api_info<{{\"PassagewayUID\":\"pw-1\"}}>");
        Send("VELRENO_PASSAGEWAY|1.1.5|OPEN|");
        Assert.NotNull(Wait("SYS_MSG", "param0<PassageWay open request is executed>"));
        // The server log shows which endpoint the OPEN reached.
        Assert.True(Logged("POST /ExosApi/sysops/v1.0/pw-1/command/ReleaseOnce"));
        Send($"VELRENO|r{port}|READ_USERS|");
        Assert.NotNull(Wait("SYS_MSG", "Users read. Added: 1, Updated: 0"));
        // guid comes out in upper case in braces, and auto_number joins Text11 and Text13 with a
        // space, leaving out the empty Text12.
        Assert.NotNull(Wait("CREATE_OBJECT", "surname<John>,auto_number<A1 B2>,external_id<P-7>,guid<{0A1B2C3D-0000-1111-2222-333344445555}>,objtype<PERSON>"));
    }

    [Fact]
    public void ReadUsers_PlatformUsersWithoutGuid_DoNotStopTheImport()
    {
        Start();
        Assert.NotNull(Wait("CONNECTED", "OpenAPI (admin)"));
        Send($"VELRENO|r{port}|SETUP_PERSON|person_id<5>,name<Ann>,parent_id<1>,is_locked<0>,is_apb<0>");
        Send($"VELRENO|r{port}|SETUP_PERSON|person_id<6>,name<Bob>,parent_id<1>,is_locked<0>,is_apb<0>");
        // Waits until the parser holds both core persons before the import starts.
        Assert.True(System.Threading.SpinWait.SpinUntil(() => SharpUtils.SprParser.Get().IntellectUsers.Count == 2, 5000));
        Send($"VELRENO|r{port}|READ_USERS|"); // two platform users with no guid
        // The server's one person is still added.
        Assert.NotNull(Wait("SYS_MSG", "Users read. Added: 1, Updated: 0"));
    }

    [Fact]
    public void PushAccessAndTextMessages()
    {
        Start();
        Assert.NotNull(Wait("SYS_MSG", "PushAPI connected (push)"));
        // Each line on the server's standard input pushes a message over the hub. EventType 26
        // comes out as type_dec 26 and type_hex 0000001A.
        server.StandardInput.WriteLine(@"push {""Values"":{""AccessDateTime"":""2026-01-02T10:11:12"",""PersonId"":""x"",""EventType"":26,""RegistrationUnitName"":""RU 1""}}");
        // A push that is a bare JSON string becomes a plain SYS_MSG.
        server.StandardInput.WriteLine(@"push ""hello""");
        Assert.NotNull(Wait("EVENT001A", "reg_unit<RU 1>,type_dec<26>,type_hex<0000001A>"));
        Assert.NotNull(Wait("SYS_MSG", "param0<hello>"));
    }

    [Fact]
    public void PushChangeMessage_CarriesItsJson()
    {
        Start();
        Assert.NotNull(Wait("SYS_MSG", "PushAPI connected (push)"));
        server.StandardInput.WriteLine(@"push {""Values"":{""UID"":""0a1b2c3d-0000-1111-2222-333344445555"",""Action"":""Modified"",""EntityType"":""Person""}}");
        var m = Wait("SYS_MSG", "param0<Modified of Person>");
        // The value param carries the push's JSON in Base64.
        Assert.Contains("\"Action\":\"Modified\"", System.Text.Encoding.Default.GetString(Convert.FromBase64String(m.GetParam("value"))));
    }

    [Fact]
    public void GetCfg_WithoutLogin_SaysItCannotReadPassageways()
    {
        Start("wrong");
        Send($"VELRENO|r{port}|GET_CFG|");
        // With ?. a missing message fails the equality check instead of throwing.
        Assert.Equal("Unable to read passageways", sent.WaitFor(m => m.Action == "SYS_MSG" && m.ContainsParam("ex"), 15000)?.GetParam("param0"));
    }

    [Fact]
    public void FailuresAreReported()
    {
        Start("wrong");
        // A refused login names the API method and the HTTP status.
        Assert.NotNull(Wait("DISCONNECTED", "method<V10LoginPost>,HTTP_status<Unauthorized>"));
        // A second INIT with the right password connects.
        Start();
        Assert.NotNull(Wait("CONNECTED", "OpenAPI"));
        // The server knows no passageway nope, so the OPEN gets NotFound.
        Send($"VELRENO_PASSAGEWAY|7|INIT|parent_type<VELRENO>,parent_id<r{port}>,api_info<{{\"PassagewayUID\":\"nope\"}}>");
        Send("VELRENO_PASSAGEWAY|7|OPEN|");
        Assert.NotNull(Wait("SYS_MSG", "param0<Failed to open>,method<V10IdCommandCommandPost>,HTTP_status<NotFound>"));
    }
}

// GET_CFG's database rows become core objects nested by dotted address under the server, port and substation.
public class VelrenoSync
{
    [Fact]
    public void RowsNestByAddress()
    {
        QuadeDor.run.Program.InitParser();
        var root = new Root("9", QuadeDor.run.Program.CreateChild);
        var m = new Msg("VELRENO|9|INIT|"); root.OnMessage(ref m);
        // Four rows with dotted addresses under frontserver 1, one of each level.
        var rows = new List<Element> {
            new APIElement(new DBObjects.Frontserver { FrontserverID = 1, DeviceAddress = "1", Name = "FS" }, "Frontserver", "VELRENO_SERVER"),
            new APIElement(new DBObjects.Port { PortID = 2, DeviceAddress = "1.1" }, "TCP", "VELRENO_PORT"),
            new APIElement(new DBObjects.Substat { SubstatID = 3, DeviceAddress = "1.1.2" }, "SS", "VELRENO_SUBSTAT"),
            new APIElement(new DBObjects.PassageWay { PassagewayID = 4, DeviceAddress = "1.1.2.1", PassagewayUID = "pw" }, "PassageWay", "VELRENO_PASSAGEWAY") };
        // The type tree fixes which object type may sit under which.
        var root4 = new TypeTreeElement("VELRENO", new[] { new TypeTreeElement("VELRENO_SERVER", new[] { new TypeTreeElement("VELRENO_PORT",
            new[] { new TypeTreeElement("VELRENO_SUBSTAT", new[] { new TypeTreeElement("VELRENO_PASSAGEWAY") }) }) }) });
        // Sync matches the type tree and the root against the rows, and each resulting item is
        // rendered as text; with SyncFlags.Full each row gives one item.
        var res = TreeSync<SymelorTreeBase, Element>.Sync(root4, root, new SymelorSyncElement(new RootElement(), rows), SyncFlags.Full).Select(x => x.ToString()).ToList();
        Assert.Equal(4, res.Count);
        // The passageway sits under the substation's id and carries its row's PassagewayUID as
        // JSON.
        Assert.Contains(res, x => x.Contains("objtype<VELRENO_PASSAGEWAY>,objid<9.1.1.1.1>,parent_id<9.1.1.1>") && x.Contains("\"PassagewayUID\":\"pw\""));
    }
}

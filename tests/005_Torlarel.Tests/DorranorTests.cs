using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using ITV.Misc;
using QuadeDor;
using SharpUtils;
using Tests.Shared;
using Xunit;

// Jobs through Root as DebugForm joins it (Program's createDelegate); the terminal is a local TCP peer of stubs/TorlarelSdk.
public class DorranorJobs : IDisposable
{
    readonly CollectingSender core = new CollectingSender();
    readonly Root root;
    readonly TcpListener terminal = new TcpListener(IPAddress.Loopback, 0);

    public DorranorJobs()
    {
        var create = (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate),
            typeof(Root).Assembly.GetType("QuadeDor.Program").GetMethod("createDelegate", BindingFlags.NonPublic | BindingFlags.Static));
        SprParser.Init(new System.Collections.Generic.Dictionary<int, string> { { 0, "surname" }, { 1, "patronymic" }, { 2, "torlarel2_fingerprint" } }, null,
            new System.Collections.Generic.List<string> { "palm_veins", "torlarel2_fingerprint", "torlarel_face", "surname", "patronymic" }); // as Main does
        typeof(Root).Assembly.GetType("QuadeDor.TemplatesCacheHelper").GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, null); // each Root is a fresh program run; a released one shut the palm cache down
        root = new Root("1", create) { MessageSender = core };
        terminal.Start();
        Send("DORRANOR|1|INIT|ident_use<0>,accounts_params_count<14>,accounts_ex_params_count<3>");
    }

    public void Dispose() { root.Release(); terminal.Stop(); }

    void Send(string text) { Msg m = new Msg(text); root.OnMessage(ref m); }
    Msg Wait(string action, int ms = 8000) { return core.WaitFor(m => m.Action == action, ms); }

    StreamReader Bs4Online(StreamWriter[] w, string type = "DORRANOR_BS4")
    {
        Send($"{type}|11|INIT|parent_type<DORRANOR>,parent_id<1>,ip<127.0.0.1>,ip_port<{((IPEndPoint)terminal.LocalEndpoint).Port}>,serial<7001>,system_mode<0>");
        var s = terminal.AcceptTcpClient().GetStream();
        w[0] = new StreamWriter(s, Encoding.ASCII) { AutoFlush = true, NewLine = "\n" };
        w[0].WriteLine("HELLO 7001 TORLAREL4_2_15b");
        return new StreamReader(s, Encoding.ASCII);
    }

    [Fact]
    public void ControllerLink_ConnectsAndSyncsTime()
    {
        var w = new StreamWriter[1];
        var r = Bs4Online(w);
        Assert.NotNull(Wait("LINK_OK"));
        Assert.Equal("LINK_OK", Wait("SET_STATE").GetParam("state"));
        Assert.StartsWith("TIME " + DateTime.Now.Year, r.ReadLine());
    }

    [Fact]
    public void TerminalLog_CardEvent_AccessIn()
    {
        var w = new StreamWriter[1];
        Bs4Online(w, "DORRANOR_BS5M"); // BS5M reads the terminal log (BS4 does not)
        Wait("LINK_OK");
        w[0].WriteLine("LOG 153 5 123456");
        Msg e = Wait("ACCESS_IN");
        Assert.Equal("11", e.SourceId);
        Assert.Equal(DateTime.Now.ToString("dd-MM-yy"), e.GetParam("date"));
    }

    [Fact]
    public void ControllerLink_NoTerminal_LinkLost()
    {
        terminal.Stop();
        Send("DORRANOR_BS4|12|INIT|parent_type<DORRANOR>,parent_id<1>,ip<127.0.0.1>,ip_port<1>,serial<7002>,system_mode<0>");
        Assert.Equal("12", Wait("LINK_LOST").SourceId);
    }

    [Fact]
    public void RelayOn_ReachesTerminal()
    {
        var w = new StreamWriter[1];
        var r = Bs4Online(w);
        Wait("LINK_OK");
        r.ReadLine();
        Send("DORRANOR_BS4|11|RELAY_ON|");
        Assert.Equal("RELAY 1 ON", r.ReadLine());
    }

    [Fact]
    public void Search_ReportsBegunAndResult()
    {
        Send("DORRANOR|1|SEARCH|");
        Assert.NotNull(core.WaitFor(m => m.Action == "SYSTEM_MESSAGE" && m.GetParam("param0").Contains("found 0"), 8000));
    }

    void Session(string type, string id, string action, string pars = "") =>
        Send($"{type}|{id}|PEXT_RUN_REACT|pext_action<{action}>,pext_session_guid<g>,pext_src_type<PERSON>,pext_src_id<5>{pars}");

    [Fact]
    public void FaceIdentity_FindsEnrolledUser()
    {
        string face = Convert.ToBase64String(Encoding.ASCII.GetBytes("face-of-user-905"));
        Send($"DORRANOR|1|SETUP_PERSON|person_id<905>,name<Ann>,parent_id<1>,is_locked<0>,is_apb<0>,torlarel_face<{face}>");
        Session("DORRANOR", "1", "PEXT_SESSION_STARTED");
        Session("DORRANOR", "1", "CHECK_FACE_IDENTITY", $",face_template<{face}>");
        Assert.Equal("905", core.WaitFor(m => m.GetParam("pext_action") == "SESSION_FACE_DATA", 8000).GetParam("face_user"));
    }

    [Fact]
    public void CapturePalm_TerminalScan_SessionPalmData()
    {
        var w = new StreamWriter[1];
        var r = Bs4Online(w);
        Wait("LINK_OK");
        Session("DORRANOR_BS4", "11", "PEXT_SESSION_STARTED");
        Session("DORRANOR_BS4", "11", "START_CAPTURE_PALM");
        string l;
        while ((l = r.ReadLine()) != "SCAN BIO 101") Assert.NotNull(l);
        w[0].WriteLine("BIO 77 0A0B0C");
        Msg m = core.WaitFor(x => x.GetParam("pext_action") == "SESSION_PALM_DATA", 8000);
        Assert.Equal("CgsM ", m.GetParam("palm_template"));
        Assert.Equal("77 ", m.GetParam("palm_quality"));
    }

    [Fact]
    public void AirPalmIdentity_FindsCachedPalm()
    {
        var b = new byte[532]; b[0] = 9; b[531] = 6;
        string palm = Convert.ToBase64String(b);
        Send("DORRANOR|1|SETUP_PERSON|person_id<906>,name<Bo>,parent_id<1>,is_locked<0>,is_apb<0>,surname<Li>,patronymic<K>");
        Send($"DORRANOR|1|PERSON_PALMS|person_id<906>,palm_veins<{palm}>");
        Send("DORRANOR_AIR_PALM|21|INIT|parent_type<DORRANOR>,parent_id<1>");
        Session("DORRANOR_AIR_PALM", "21", "PEXT_SESSION_STARTED");
        Session("DORRANOR_AIR_PALM", "21", "CHECK_PALM_IDENTITY", $",palm_template<{palm}>");
        Assert.Equal("Bo Li K (906)", core.WaitFor(m => m.GetParam("pext_action") == "SESSION_PALM_DATA", 8000).GetParam("palm_user_info"));
    }
}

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
}

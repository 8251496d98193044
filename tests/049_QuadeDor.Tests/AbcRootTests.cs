using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using ITV.Misc;
using Newtonsoft.Json.Linq;
using QuadeDor;
using QuadeDor.xabc_run.Properties;
using SharpUtils;
using Tests.Shared;
using XAbc;
using Xunit;

// Jobs through AbcRoot as DebugForm joins it: Msg in through OnMessage, out through the sender; the XABC server stand-in runs in-process on 127.0.0.1.
public class AbcRootJobs : IDisposable
{
    /// <summary>
    /// Seed store: a computer (LID 1) owns controller 5, which owns loop 6, relay 7 and reader 8.
    /// Card 65539 belongs to person 1, and access level 10 is the one INIT links to level id 3.
    /// </summary>
    const string Store = @"{'Hardware':[
{'LID':'1','Name':'PC','MasterLID':'-1','HardwareKind':{'DeviceType':'Computer','DeviceModel':'Computer','Description':'Компьютер'}},
{'LID':'5','Name':'ANC','MasterLID':'1','HardwareKind':{'DeviceType':'Controller','DeviceModel':'ANC-Guard','Description':'Контроллер ANC-Guard'},'HardwareStat':{'FireStat':{'FireUnlock':'True'}}},
{'LID':'6','Name':'Loop','MasterLID':'5','HardwareKind':{'DeviceType':'Loop','DeviceModel':'Loop','Description':'Шлейф сигнализации'},'HardwareStat':{'OnGuard':'True','State':'Norm'}},
{'LID':'7','Name':'Relay','MasterLID':'5','HardwareKind':{'DeviceType':'Relay','DeviceModel':'Relay','Description':'Релейный выход'}},
{'LID':'8','Name':'Rdr','MasterLID':'5','HardwareKind':{'DeviceType':'Reader','DeviceModel':'Reader','Description':'Считыватель'}}],
'Accesslevel':[{'Name':'All','LID':'10'}],
'Department':[{'Name':'Staff','LID':'1','ParentDepLID':'1'}],
'Person':[{'LID':'1','FirstName':'Ivan','LastName':'Petrov','DepartmentLID':'1'}],
'Card':[{'LID':'65539','OwnerLID':'1'}]}";
    /// <summary>
    /// The text ends open after "card&lt;" so each test appends a card number and the closing
    /// bracket, as in Person + "5&gt;". Its level_id&lt;3&gt; goes through the LEVELLINK mapping to
    /// access level LID 10.
    /// </summary>
    const string Person = "XABC_ROOT|1|SETUP_PERSON|person_id<7>,name<Sidorov>,parent_id<1>,surname<Petr>,patronymic<P>,is_locked<0>,is_apb<0>,facility_code<2>,level_id<3>,card<";

    readonly XAbcServer server = new XAbcServer(0, JObject.Parse(Store));
    readonly CollectingSender core = new CollectingSender();
    readonly AbcRoot root;

    public AbcRootJobs()
    {
        // The same index-to-name map is passed as both of SprParser.Init's first two arguments; it
        // names the extra fields that BD_SYNC reads by position.
        var ext = new Dictionary<int, string> { { 0, "external_id" }, { 1, "parent_id" }, { 2, "surname" }, { 3, "patronymic" } };
        SprParser.Init(ext, ext, null);
        root = new AbcRoot("1") { MessageSender = core };
        // INIT links level id 3 to access level 10 and points root at the server's own port;
        // dynamic<1> is what lets SETUP_PERSON write persons and cards to the server.
        Send("XABC_ROOT|1|INIT|server_ip<127.0.0.1>,dynamic<1>,LEVELLINK.id.count<1>,LEVELLINK.id.0<3>,LEVELLINK.lid.0<10>,server_port<" + server.Port + ">");
        Assert.NotNull(Wait("XABC_ROOT", "SERVER_ONLINE"));
        // SERVER_ONLINE alone is not enough; the server must also count a live online connection,
        // or events pushed early could be lost.
        Assert.True(SpinWait.SpinUntil(() => server.OnlineCount > 0, 15000));
    }

    public void Dispose() { server.Stop(); }

    /// <summary>
    /// Parses "type|id|action|params" text. OnMessage takes the Msg by ref, so a local copy is
    /// needed.
    /// </summary>
    void Send(string text) { Msg m = new Msg(text); root.OnMessage(ref m); }

    /// <summary>
    /// objtype narrows CORE messages, where the object kind is a parameter and not the source type;
    /// the timeout is 15 seconds.
    /// </summary>
    Msg Wait(string type, string action, string objtype = null) { return core.WaitFor(m => m.SourceType == type && m.Action == action && (objtype == null || m.GetParam("objtype") == objtype), 15000); }

    /// <summary>
    /// Matches any source, so callers check SourceType themselves when it matters.
    /// </summary>
    Msg Said(string text) { return core.WaitFor(m => m.Action == "SYSTEM_MESSAGE" && m.GetParam("param0") == text, 15000); }

    /// <summary>
    /// Returns the live token from the store, so edits made through it change what the server
    /// serves; First throws if the LID is absent.
    /// </summary>
    JToken Get(string list, string lid) { return server.Store[list].First(h => (string)h["LID"] == lid); }

    /// <summary>
    /// Builds the INIT a child object sends: id "1." plus the LID, with the api_ fields copied from
    /// that hardware's HardwareKind.
    /// </summary>
    void InitChild(string type, string lid)
    {
        var m = new Msg(type, "1." + lid, "INIT");
        var k = Get("Hardware", lid)["HardwareKind"];
        m.SetParam("api_lid", lid); m.SetParam("api_name", "x"); m.SetParam("api_type", k["DeviceType"]);
        m.SetParam("api_model", k["DeviceModel"]); m.SetParam("api_descr", k["Description"]);
        root.OnMessage(ref m);
    }

    [Fact]
    public void Init_ReportsApiVersion()
    {
        Assert.Equal("XABC_ROOT", Said(Resources.ApiVersion).SourceType);
    }

    [Fact]
    public void HardwareSync_PublishesLevelsAndCreatesUpdatesOrDeletesObjects()
    {
        InitChild("XABC_ANCG_LINE", "6");
        InitChild("XABC_ANCG_RDR", "8");
        ((JArray)server.Store["Hardware"]).Remove(Get("Hardware", "8"));
        Send("XABC_ROOT|1|HARDWARE_SYNC|");
        Assert.Equal("All", Wait("CORE", "UPDATE_OBJECT", "XABC_ROOT").GetParam("LEVEL.name.0"));
        Msg ancg = Wait("CORE", "CREATE_OBJECT", "XABC_ANCG");
        Assert.Equal("ANC (1.1.1)", ancg.GetParam("name"));
        Assert.Equal("1.1", ancg.GetParam("parent_id"));
        Assert.Equal("Loop (1.6)", Wait("CORE", "UPDATE_OBJECT", "XABC_ANCG_LINE").GetParam("name"));
        Assert.Equal("1.1.1", Wait("CORE", "CREATE_OBJECT", "XABC_ANCG_RELAY").GetParam("parent_id"));
        Assert.Equal("1.8", Wait("CORE", "DELETE_OBJECT", "XABC_ANCG_RDR")?.GetParam("objid"));
    }

    [Fact]
    public void ChildInit_SendsStateAndStateEvents()
    {
        InitChild("XABC_ANCG_LINE", "6");
        Assert.Equal("STATE_NORM", Wait("XABC_ANCG_LINE", "SET_STATE").GetParam("multi_state"));
        Assert.NotNull(Wait("XABC_ANCG_LINE", "ZONE_GUARD"));
        InitChild("XABC_ANCG", "5"); // FireStat without FireZone
        Assert.NotNull(Wait("XABC_ANCG", "FIRE_ALARM_ON"));
        // Every state in the controller's stat must map to a named action; none may go out with an
        // empty one.
        Assert.DoesNotContain(core.Sent, m => m.SourceType == "XABC_ANCG" && m.Action == "");
    }

    [Fact]
    public void ChildInitWithoutLid_IsDeleted_AndDeletedChildTakesNoControl()
    {
        // An INIT without api_lid cannot be tied to hardware, so root asks CORE to delete object
        // 9.
        Send("XABC_ANCG_RELAY|9|INIT|api_name<x>");
        Assert.Equal("9", Wait("CORE", "DELETE_OBJECT").GetParam("objid"));
        InitChild("XABC_ANCG_RELAY", "7");
        Send("XABC_ANCG_RELAY|1.7|DELETE|");
        Send("XABC_ANCG_RELAY|1.7|ON|");
        // After DELETE, the ON command must not reach the server, so Activated never appears in
        // the relay's stat.
        Assert.Null(Get("Hardware", "7")["HardwareStat"]?["Activated"]);
    }

    [Theory]
    [InlineData("XABC_ANCG_LINE", "6", "DISARM", "OnGuard", "False")]
    [InlineData("XABC_ANCG_RELAY", "7", "ON", "Activated", "True")]
    [InlineData("XABC_ANCG_RDR", "8", "MODE_OPEN_ONCE", "ReaderMode", "OpenOnce")]
    [InlineData("XABC_ANCG", "5", "FIRE_UNLOCK_OFF", "FireStat.FireUnlock", "False")]
    public void ControlReact_PutsStateOnServer(string type, string lid, string action, string field, string value)
    {
        InitChild(type, lid);
        Send(type + "|1." + lid + "|" + action + "|");
        // SelectToken takes the dotted path, so "FireStat.FireUnlock" reaches the nested field.
        Assert.Equal(value, (string)Get("Hardware", lid)["HardwareStat"].SelectToken(field));
    }

    [Fact]
    public void ControlReact_UnknownForKind_Throws_AndFailedPutIsReported()
    {
        InitChild("XABC_ANCG_LINE", "6");
        // An action the device kind does not support throws straight out of OnMessage.
        Assert.Throws<ArgumentException>(() => Send("XABC_ANCG_LINE|1.6|ON|"));
        server.Stop();
        Send("XABC_ANCG_LINE|1.6|ARM|");
        // Once the server is down the PUT fails, and the failure comes back as a system message
        // from the line naming the action.
        Assert.Equal("XABC_ANCG_LINE", Said(string.Format(Resources.ReactionRuntimeError, "ARM", Resources.UnknownError)).SourceType);
    }

    [Fact]
    public void OnlineStream_EventsAndStateChangesReachObjects()
    {
        InitChild("XABC_ANCG_RDR", "8");
        InitChild("XABC_ANCG_LINE", "6");
        // A reader Access event carrying card LID 65539 must come out as ACCESS_IN with the
        // owner's name, last name first.
        server.Event("8", "1", "Access", "65539");
        Msg access = Wait("XABC_ANCG_RDR", "ACCESS_IN");
        Assert.Equal(new[] { "Petrov Ivan", "3", "1" }, new[] { "param0", "card", "facility_code" }.Select(access.GetParam));
        server.Event("8", "1", "Access", "2147549187"); // facility 32769, card 3
        Assert.Equal("3", core.WaitFor(m => m.GetParam("facility_code") == "32769")?.GetParam("card"));
        server.Event("42", "999", "VeryLongUnknownKind", null);
        // Unknown LID 42 gives a root-level message; the action is the kind cut to its first 16
        // characters.
        Assert.Equal("Unknown device: ", Wait("XABC_ROOT", "VeryLongUnknownK").GetParam("param0"));
        // A state change on the server, not only an event, must reach the line as ZONE_ALARM.
        server.SetState("6", "State", "Alarm");
        Assert.NotNull(Wait("XABC_ANCG_LINE", "ZONE_ALARM"));
    }

    [Fact]
    public void PersonDynamic_WritesPersonAndCards_RemovedCardGoesInactive()
    {
        Send(Person + "5>");
        Assert.Contains(server.Store["Person"], p => (string)p["GID"] == "7" && (string)p["LastName"] == "Sidorov");
        // The new card gets access level 10 through the level link set by INIT.
        Assert.Equal(10, (int)Get("Card", "131077")["AccesslevelLID"]);
        // Card 6 replaces card 5. The dropped card is kept but marked inactive with AccesslevelLID
        // -100, and the new one is active.
        Send(Person + "6>");
        Assert.Equal("False", (string)Get("Card", "131077")["Active"]);
        Assert.Equal(-100, (int)Get("Card", "131077")["AccesslevelLID"]);
        Assert.Equal("True", (string)Get("Card", "131078")["Active"]);
    }

    [Fact]
    public void BdSync_WritesDepartmentsAndUsers()
    {
        var m = new Msg("XABC_ROOT", "1", "BD_SYNC");
        m.SetParam("departments", string.Join("\u0002", "5", "Guards", "0", "", "3", "100", "", "", ""));
        m.SetParam("accounts", string.Join("\u0002", "8", "Orlov", "4", "21", "", "", "", "0", "0", "3", "", "", "5", "", "200", "", "Oleg", "O"));
        foreach (var p in new[] { "departments_params_count<5>", "departments_ex_params_count<4>", "accounts_params_count<14>", "accounts_ex_params_count<4>" })
            m.SetParam(p.Split('<')[0], p.Split('<', '>')[1]);
        root.OnMessage(ref m);
        Assert.Contains(server.Store["Department"], d => (string)d["GID"] == "5" && (string)d["Name"] == "Guards");
        Assert.Contains(server.Store["Person"], d => (string)d["GID"] == "8" && (string)d["FirstName"] == "Oleg");
        Assert.Equal("8", (string)Get("Card", "262165")["OwnerGID"]);
    }

    [Fact]
    public void BdImport_CreatesDepartmentsAndPersons()
    {
        Send("XABC_ROOT|1|BD_IMPORT|");
        Assert.Equal("Staff", Wait("CORE", "CREATE_OBJECT", "DEPARTMENT").GetParam("name"));
        Msg person = Wait("CORE", "CREATE_OBJECT", "PERSON");
        Assert.Equal(new[] { "1", "3", "1" }, new[] { "facility_code", "card", "parent_id" }.Select(person.GetParam));
        Assert.NotNull(Said(Resources.ImportSuccessfullyCompleted));
    }

    [Fact]
    public void BdImport_DepartmentWithUnknownParent_CreatesNothing()
    {
        // Parent 77 does not exist, so the import must stop before creating anything at all, not
        // just skip that department.
        Get("Department", "1")["ParentDepLID"] = "77";
        Send("XABC_ROOT|1|BD_IMPORT|");
        Assert.NotNull(Said(string.Format(Resources.ImportNotPossible, "1")));
        Assert.NotNull(Said(Resources.ImportError));
        Assert.DoesNotContain(core.Sent, m => m.Action == "CREATE_OBJECT");
    }

    [Fact]
    public void LevelLinkChange_RewritesCardsOfDynamicUsers()
    {
        Send(Person + "5>");
        // Linking level 3 to LID 11 must also rewrite the cards already written for dynamic users,
        // not only new ones.
        Send("XABC_ROOT|1|SET_PARAMS|server_ip<127.0.0.1>,dynamic<1>,LEVELLINK.id.count<1>,LEVELLINK.id.0<3>,LEVELLINK.lid.0<11>,server_port<" + server.Port + ">");
        Assert.Equal(11, (int)Get("Card", "131077")["AccesslevelLID"]);
    }

    [Fact]
    public void SetParams_ReplacesTheOnlineStream_AndTheNextCommandGoesThrough()
    {
        Send("XABC_ROOT|1|SET_PARAMS|server_ip<127.0.0.1>,dynamic<1>,LEVELLINK.id.count<1>,LEVELLINK.id.0<3>,LEVELLINK.lid.0<10>,server_port<" + server.Port + ">");
        // A second SERVER_ONLINE shows the old stream was replaced by a new connection.
        Assert.True(SpinWait.SpinUntil(() => core.Sent.Count(m => m.Action == "SERVER_ONLINE") == 2, 15000));
        InitChild("XABC_ANCG_LINE", "6");
        Send("XABC_ANCG_LINE|1.6|DISARM|");
        Assert.Equal("False", (string)Get("Hardware", "6")["HardwareStat"]["OnGuard"]);
        server.Stop();
        Assert.NotNull(core.WaitFor(m => m.Action == "SERVER_LOST", 10000));
        // Waits past a further reconnect attempt; SERVER_LOST must be reported only once while the
        // server stays down.
        Thread.Sleep(4000);
        Assert.Equal(1, core.Sent.Count(m => m.Action == "SERVER_LOST"));
    }

    [Fact]
    public void OnlineStreamRefused_IsRetried()
    {
        // A server that answers /version/ and refuses /online/ with 503.
        int online = 0;
        var http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:18261/");
        http.Start();
        ThreadPool.QueueUserWorkItem(_ =>
        {
            try
            {
                // Closing the listener makes GetContext throw, which ends this loop; each response
                // is closed after it is answered.
                for (HttpListenerContext c; (c = http.GetContext()) != null; c.Response.Close())
                {
                    byte[] version = Encoding.UTF8.GetBytes("{'APIVersion':{'Version':'1'}}");
                    // Only paths containing "online" get 503; all others get a version answer.
                    if (c.Request.Url.AbsolutePath.Contains("online")) { Interlocked.Increment(ref online); c.Response.StatusCode = 503; }
                    else c.Response.OutputStream.Write(version, 0, version.Length);
                }
            }
            catch (Exception) { } // closed
        });
        Send("XABC_ROOT|1|SET_PARAMS|server_ip<127.0.0.1>,LEVELLINK.id.count<0>,server_port<18261>");
        // Two or more refused requests show root retried the stream instead of giving up after the
        // first.
        Assert.True(SpinWait.SpinUntil(() => online >= 2, 15000));
        http.Close();
    }

    [Fact]
    public void OnlineStream_BackToBackPushes_AreAllHandled()
    {
        // Each event uses unknown LID 999, with the kind as both Kind and Name, so it goes out as
        // a root message named by the kind.
        Func<string, JObject> ev = kind => JObject.Parse("{'Event':{'DateTime':'01.01.2026 10:00:00','message':{'LID':'999','Kind':'" + kind + "','Name':'" + kind + "','Comment':''}}}");
        // Three events sent in one burst must each come out as a separate message, not be merged
        // or dropped.
        server.Push(ev("FirstKind"), ev("SecondKind"), ev("ThirdKind"));
        Assert.NotNull(Wait("XABC_ROOT", "FirstKind"));
        Assert.NotNull(Wait("XABC_ROOT", "SecondKind"));
        Assert.NotNull(Wait("XABC_ROOT", "ThirdKind"));
    }

    [Fact]
    public void OtherActions_GoToSprParser()
    {
        // Root has no handler of its own for SETUP_DELPERSON, so it goes to SprParser, which
        // answers IS_USER_REMOVED.
        Send("XABC_ROOT|1|SETUP_DELPERSON|person_id<8>");
        Assert.Equal("8", Wait("XABC_ROOT", "IS_USER_REMOVED").GetParam("person_id"));
    }
}

/*
 * Runs a QuadeDor APL2 object tree in process against a fake controller line. Messages are fed to
 * Root as text, CollectingSender catches what the tree sends to the core, and Peer listens on the
 * TCP port the driver dials. Every test builds the same tree in the AplJobs constructor, and
 * Online brings it up when a connected panel is needed. Tests then check the CMD lines arriving on
 * the line or the core messages that follow. Since the core's licence check refuses the
 * controller, each test attaches the controller to the driver's line itself.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using ITV.Misc;
using QuadeDor;
using SharpHandlers;
using SharpUtils;
using Tests.Shared;
using Xunit;

// A controller line on 127.0.0.1 as the SDK stand-in talks to it: "CMD ..." lines in, "EV/REQ/NAK/ID ..." lines out.
sealed class Peer : IDisposable
{
    /// <summary>
    /// Port 0 lets the system choose a free port, which Port reads back once the listener has
    /// started.
    /// </summary>
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    /// <summary>
    /// Every line from the driver lands here. Cmd takes them in arrival order and discards the ones
    /// it skips.
    /// </summary>
    readonly BlockingCollection<string> lines = new BlockingCollection<string>();
    TcpClient client;
    StreamWriter writer;
    public readonly ManualResetEventSlim Connected = new ManualResetEventSlim();
    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public Peer()
    {
        listener.Start();
        // Handles one connection at a time. Each accept replaces client and writer and reads lines
        // until the stream ends, then loops to accept the next one, which is how a dropped line
        // gets reopened.
        new Thread(() =>
        {
            while (true)
            {
                // Stopping the listener in Dispose makes the accept throw, which ends the thread.
                try { client = listener.AcceptTcpClient(); } catch (Exception) { return; }
                writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
                Connected.Set();
                try
                {
                    var r = new StreamReader(client.GetStream());
                    string l;
                    while ((l = r.ReadLine()) != null) lines.Add(l);
                }
                catch (Exception) { }
            }
        }) { IsBackground = true }.Start();
    }

    /// <summary>
    /// Waits up to 5 seconds for the driver to connect before writing.
    /// </summary>
    public void Write(string line) { Connected.Wait(5000); writer.WriteLine(line); }
    public string Cmd(string name, string with = "")
    {
        // Each wait for a line lasts up to 15 seconds. Lines that don't match are consumed, so a
        // test must ask for commands in the order the driver sends them; null means 15 seconds
        // passed with no matching line.
        string l;
        while (lines.TryTake(out l, 15000)) if (l.StartsWith("CMD " + name + " ") && l.Contains(with)) return l;
        return null;
    }
    // The controller drops the line and takes the next connection.
    public void Drop() { Connected.Reset(); client.Close(); }
    public void Dispose() { client?.Close(); listener.Stop(); }
}

public class AplJobs : IDisposable
{
    /// <summary>
    /// Collects everything the tree sends to the core, and both Wait and the assertions search it.
    /// </summary>
    readonly CollectingSender core = new CollectingSender();
    readonly Peer peer = new Peer();
    readonly Root root;

    static AplJobs()
    {
        // Runs once for the class, before any tree exists. It maps ids 1 and 2 to the names given
        // and registers the two reader type names.
        SprParser.Init(new System.Collections.Generic.Dictionary<int, string> { { 1, "begin" }, { 2, "apl2_ext" } }, null, null);
        SprParser.InitReaderTypes("APL2_AIM_READER", "APL2_AIM_SC_READER");
    }

    public AplJobs()
    {
        // Root builds its children through QuadeDor.Program's private static createDelegate, taken
        // by reflection as a CreateChildDelegate.
        var create = (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate),
            typeof(Root).Assembly.GetType("QuadeDor.Program").GetMethod("createDelegate", BindingFlags.NonPublic | BindingFlags.Static));
        root = new Root("1", create) { MessageSender = core };
        // Each message is TYPE|id|action|params with key<value> pairs. Parents come first and
        // children name them by parent_type and parent_id, giving root 1, driver 2 on the peer's
        // port, AAN 3, port 4, AIM 5, reader 6, relay 7, area 8 and IV 9.
        In("APL2|1|INIT|card_show_type<0>,lim_aan<5>");
        In($"APL2_DRV|2|INIT|parent_type<APL2>,parent_id<1>,drv_type<1>,net_ip<127.0.0.1>,net_port<{peer.Port}>");
        In("APL2_AAN|3|INIT|parent_type<APL2_DRV>,parent_id<2>,number<0>,max_cards<100>," + Z("hardware_type pin_type confirm_time s_card_time timed_apb_loc"));
        In("APL2_AAN_PORT|4|INIT|parent_type<APL2_AAN>,parent_id<3>,number<3>," + Z("p_delay_recv p_delay_send p_mode p_poll_int p_poll_int_ofl p_time_byte p_time_resp"));
        In("APL2_AIM|5|INIT|parent_type<APL2_AAN_PORT>,parent_id<4>,number<0>,ctrl_sdk_id<1>,hardware_type<103>");
        // rdr_sdk_id 2 is the number the line uses for this reader, as UNumber=2 and
        // ReaderNumber=2 in the tests show.
        In("APL2_AIM_READER|6|INIT|parent_type<APL2_AIM>,parent_id<5>,number<0>,rdr_sdk_id<2>," + Rdr);
        In("APL2_AIM_RELAY|7|INIT|parent_type<APL2_AIM_READER>,parent_id<6>,number<0>," + Z("pulse_time resolution"));
        In("APL2_AAN_AREA|8|INIT|parent_type<APL2_AAN>,parent_id<3>,number<1>," + Z("access_on_close iv_arg_max iv_arg_min iv_max_people_num iv_min_people_num max_people_num opened_for_access"));
        In("APL2_AAN_IV|9|INIT|parent_type<APL2_AAN>,parent_id<3>,number<1>," + Z("command handle_type init_terms " + string.Join(" ", Enumerable.Range(0, 6).Select(i => $"fun_code{i} fun_args{i}"))));
    }

    /// <summary>
    /// Sets each named parameter to zero, so Z("a b") gives a&lt;0&gt;,b&lt;0&gt;.
    /// </summary>
    static string Z(string names) => string.Join(",", names.Split(' ').Select(n => n + "<0>"));
    /// <summary>
    /// Every reader parameter at 0; the access-request test swaps rdr_acc_type to 1.
    /// </summary>
    static readonly string Rdr = Z("rdr_acc_type rdr_apbt rdr_dt rdr_hot rdr_hrl rdr_lht rdr_lst rdr_max_vis rdr_om rdr_rm rdr_st");

    // Root's init event is static: drop this tree's subscribers so the next test starts only its own.
    public void Dispose() { root.Release(); peer.Dispose(); typeof(Root).GetField("OnInitsReceived", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); }

    /// <summary>
    /// Feeds one text message to the tree as if the core had sent it.
    /// </summary>
    void In(string text) { Msg m = new Msg(text); root.OnMessage(ref m); }
    /// <summary>
    /// Waits up to 15 seconds for the first collected message with this source type and action.
    /// </summary>
    Msg Wait(string type, string action, int ms = 15000) => core.WaitFor(m => m.SourceType == type && m.Action == action, ms);
    // Behind the licence gate: the core registers no controller, so the test attaches the node's controller to its driver's line.
    static void Attach(object node, object drv) =>
        ((AplSDKCore.AplDrvBase)drv).AttachLine((AplSDKCntrs.AplContr)node.GetType().GetField("_ctrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(node));
    /// <summary>
    /// Takes the first AAN anywhere under root and attaches it to the line of the DriverAan above
    /// it.
    /// </summary>
    void AttachAan() { var aan = root.FindFirstChild<AAN>(a => true, true); Attach(aan, aan.GetParent<DriverAan>().Driver); }

    // The core commands a unit the moment it hears the unit's LINK_OK (in the driver's own send), as a core may.
    void OnLinkOk(string command) => root.MessageSender = new Reacting(core, m => { if (m.Action == "LINK_OK") In(command); });
    sealed class Reacting : IMessageSender
    {
        readonly IMessageSender next; readonly Action<Msg> react;
        public Reacting(IMessageSender next, Action<Msg> react) { this.next = next; this.react = react; }
        /// <summary>
        /// Passes the message on before reacting, so the collector already holds LINK_OK when the
        /// triggered command is fed in. Every message goes through react, but only LINK_OK acts.
        /// </summary>
        public void SendMsg(ref Msg msg) { next.SendMsg(ref msg); react(msg); }
    }

    // The refused controller polls offline; once attached, the panel reports itself up.
    void Online()
    {
        // After CHECK_PASSED, the refused controller first reports LINK_LOST.
        In("APL2|1|CHECK_PASSED|");
        Assert.NotNull(Wait("APL2_AAN", "LINK_LOST"));
        AttachAan();
        // Write waits for the driver to dial in before sending the status event that brings the
        // AAN to LINK_OK.
        peer.Write("EV Type=128 SubType=0 UType=0 UNumber=0 ZoneNumber=255 NewStatus=1");
        Assert.NotNull(Wait("APL2_AAN", "LINK_OK"));
    }

    [Fact]
    public void RootInit_WritesCoreLimits_UnlicensedControllerGetsNoLine()
    {
        // The root asks the core for its check first. The limit written back is 0 even though INIT
        // gave lim_aan<5>.
        Assert.NotNull(Wait("APL2", "CHECK_INIT"));
        Assert.Equal("0", core.WaitFor(m => m.Action == "UPDATE_OBJECT").GetParam("lim_aan"));
        In("APL2|1|CHECK_PASSED|");
        Assert.Equal("Core limited", Wait("APL2_AAN", "SYSTEM_MESSAGE").GetParam("param0"));
        Assert.NotNull(Wait("APL2_AAN", "LINK_LOST"));
        // With no controller attached, the driver never dials the peer and nothing comes online.
        Assert.False(peer.Connected.Wait(1000));
        Assert.Null(core.WaitFor(m => m.Action == "LINK_OK", 500));
    }

    [Fact]
    public void DriverParamsChange_RebuildsDriverOnNewPeer()
    {
        Online();
        using (var other = new Peer())
        {
            // Gives driver 2 a new port. The rebuilt driver meets the licence gate again, hence a
            // second Core limited, and its controller must be attached again before it dials the
            // new peer.
            In($"APL2_DRV|2|SET_PARAMS|drv_type<1>,net_ip<127.0.0.1>,net_port<{other.Port}>");
            Assert.True(SpinWait.SpinUntil(() => core.Sent.Count(m => m.GetParam("param0") == "Core limited") == 2, 15000));
            AttachAan();
            Assert.True(other.Connected.Wait(15000));
        }
    }

    [Fact]
    public void CardEvent_IsAccessInOnReaderWithFacilityAndCode()
    {
        Online();
        // 786777 is 12 × 65536 + 345, so the upper 16 bits give facility 12 and the lower 16 bits
        // give card 345.
        peer.Write("EV Type=4 SubType=0 UNumber=2 CardNumber=786777");
        Msg m = Wait("APL2_AIM_READER", "ACCESS_IN");
        Assert.Equal("345", m.GetParam("card"));
        Assert.Equal("12", m.GetParam("facility_code"));
    }

    [Fact]
    public void LineDown_SendsLinkLostOnce()
    {
        Online();
        // Clearing first leaves only what the line loss sends, and the pause gives any repeat time
        // to arrive before counting.
        core.Clear();
        peer.Dispose();
        Assert.NotNull(Wait("APL2_AAN", "LINK_LOST"));
        Thread.Sleep(600);
        Assert.Single(core.Sent, m => m.Action == "LINK_LOST");
    }

    [Fact]
    public void LineDropped_IsReopenedAndCarriesCommands()
    {
        Online();
        // Drop resets Connected first, so the wait below holds until the driver has connected
        // again.
        peer.Drop();
        Assert.True(peer.Connected.Wait(15000));
        In("APL2_AAN|3|RESET|");
        Assert.NotNull(peer.Cmd("AplResetContrCmd"));
    }

    [Fact]
    public void SendCfg_WritesPanelAndReportsSuccess()
    {
        Online();
        In("APL2_AAN|3|SEND_CFG|");
        // Cmd consumes lines in order, so AplSetGetNextCmd has to be asked for before
        // AplContrCfgCmd. Port=3 is the AAN port's number.
        Assert.Contains("Timeout=0", peer.Cmd("AplSetGetNextCmd"));
        Assert.Contains("Port=3", peer.Cmd("AplContrCfgCmd", "ContrID=103"));
        Assert.NotNull(core.WaitFor(m => m.GetParam("param0") == "Aan cfg success"));
    }

    [Fact]
    public void SendSpr_WritesPredefinedLevelsAndStoresSyncDate()
    {
        Online();
        In("APL2_AAN|3|SEND_SPR|");
        // The trailing space keeps ALNumber=2 from matching numbers such as 20.
        Assert.NotNull(peer.Cmd("AplAccessLevelCfgCmd", "ALNumber=2 "));
        Assert.Equal(DateTime.Now.ToString("dd-MM-yy"), Wait("APL2_AAN", "LAST_TZ_SYNC").GetParam("sync_date"));
        Assert.NotNull(core.WaitFor(m => m.GetParam("param0") == "Aan spr result ok"));
    }

    [Fact]
    public void LevelAbove253_StaysOffThePanelLevels_ItsReaderTimezoneGoesWithTheCard()
    {
        Online();
        // Level 255 stays off the panel's level list, but its reader timezone travels with the
        // card of a person who holds that level. Level 5 goes out as ALNumber=7.
        In("APL2|1|SETUP_LEVEL|level<255>,READER.reader_id.count<1>,READER.reader_type.0<APL2_AIM_READER>,READER.reader_id.0<6>,READER.time_zone.0<*>");
        In("APL2|1|SETUP_LEVEL|level<5>,READER.reader_id.count<0>");
        Assert.Contains("ALNumber=7 ", peer.Cmd("AplAccessLevelCfgCmd"));
        In("APL2|1|SETUP_PERSON|person_id<1>,name<Ann>,parent_id<0>,is_locked<0>,is_apb<0>,pin<1234>,card<345>,facility_code<12>,level_id<255>");
        Assert.Contains("CtrlTZList=1,1,2,1,", peer.Cmd("AplAddModifyCardCmd"));
    }

    [Fact]
    public void Reacts_AreRefusedOffline_AndFailedAnswerGivesCmdFailed()
    {
        // Before Online the controller is offline, so the reset is refused at once.
        In("APL2_AAN|3|RESET|");
        Assert.NotNull(core.WaitFor(m => m.GetParam("param0") == "Ctrl offline ignored"));
        Online();
        // The NAK is written before the reset, and the pause gives the driver time to read it. The
        // reset must then fail with the CanNotExecute text in brackets.
        peer.Write("NAK 14");
        Thread.Sleep(300);
        In("APL2_AAN|3|RESET|");
        Assert.Equal("Ctrl reset (" + Utils.GetErrorCodeText(SDK.Answers.CanNotExecute) + ")", Wait("APL2_AAN", "CMD_FAILED").GetParam("param0"));
    }

    [Fact]
    public void SetTimeThenGetTime_ReadsPanelClock()
    {
        // Set before Online, so SET_TIME is fed in the moment LINK_OK is sent.
        OnLinkOk("APL2_AAN|3|SET_TIME|");
        Online();
        Assert.NotNull(Wait("APL2_AAN", "CMD_SUCCESS"));
        In("APL2_AAN|3|GET_TIME|");
        // The panel time is checked only up to today's date in the current culture's short format.
        Assert.StartsWith("Ctrl time: " + DateTime.Now.ToString("d"), core.WaitFor(m => (m.GetParam("param0") ?? "").StartsWith("Ctrl time")).GetParam("param0"));
    }

    [Fact]
    public void ReaderLock_AndRelayTurnOn_SendModeCommands()
    {
        Online();
        In("APL2_AIM_READER|6|LOCK|");
        // LOCK sends ReaderMode 0 for reader number 2.
        Assert.Contains("ReaderNumber=2 ReaderMode=0", peer.Cmd("AplReaderModeCtrlCmd"));
        In("APL2_AIM_RELAY|7|TURN_ON|");
        // The relay with number 0 turns on as Output0Mode=1.
        Assert.Contains("Output0Mode=1", peer.Cmd("AplReaderOutputCtrlCmd"));
    }

    [Fact]
    public void AccessRequest_UnknownCardDenied_OperatorModeAsksAndAnswers()
    {
        Online();
        // With rdr_acc_type 0, an unknown card is denied at once with Command=0 for its
        // transaction.
        peer.Write("REQ EventType=4 ReaderNumber=2 CardNumber=5 TransactionID=7");
        Assert.Contains("TransactionID=7 ReaderNumber=2 Command=0", peer.Cmd("AplAltReaderCtrlReplyCmd"));
        // Repeats the reader's INIT parameters with rdr_acc_type 1, which hands the next request
        // to an operator.
        In("APL2_AIM_READER|6|SET_PARAMS|parent_type<APL2_AIM>,parent_id<5>,number<0>,rdr_sdk_id<2>," + Rdr.Replace("rdr_acc_type<0>", "rdr_acc_type<1>"));
        peer.Write("REQ EventType=4 ReaderNumber=2 CardNumber=5 TransactionID=8");
        Assert.NotNull(Wait("APL2_AIM_READER", "OP_REQUEST"));
        In("APL2_AIM_READER|6|OP_GRANTED|");
        // OP_GRANTED answers the held transaction 8 with Command=1.
        Assert.Contains("TransactionID=8 ReaderNumber=2 Command=1", peer.Cmd("AplAltReaderCtrlReplyCmd"));
    }

    [Fact]
    public void AreaOccupancy_AndIvExecute_SendTheirCommands()
    {
        Online();
        In("APL2_AAN_AREA|8|SET_OCCUPANCY|occupancy<5>");
        // AreaNumber and IVNumber come from the nodes' number<1>.
        Assert.Contains("AreaNumber=1 UseOccupancyCount=True OccupancyCount=5", peer.Cmd("AplSetAreaStatusCmd"));
        In("APL2_AAN_IV|9|EXECUTE|command<2>,terms_data<1,1>");
        Assert.Contains("IVNumber=1 IVCommand=2", peer.Cmd("AplExecuteIVCmd"));
    }

    [Fact]
    public void ScLine_PollsOnlineAndResets()
    {
        using (var sc = new Peer())
        {
            // A second line of the SC kind: driver 10 on its own peer, with AIM_SC 11 under it,
            // behind the same licence gate.
            In($"APL2_DRV_SC|10|INIT|parent_type<APL2>,parent_id<1>,drv_type<1>,net_ip<127.0.0.1>,net_port<{sc.Port}>");
            In("APL2_AIM_SC|11|INIT|parent_type<APL2_DRV_SC>,parent_id<10>,number<0>,max_cards<10>,pin_type<0>");
            In("APL2|1|CHECK_PASSED|");
            Assert.NotNull(Wait("APL2_AIM_SC", "LINK_LOST"));
            var aim = root.FindFirstChild<AIMSc>(a => true, true);
            Attach(aim, aim.GetParent<DriverSc>().Driver);
            OnLinkOk("APL2_AIM_SC|11|RESET|");
            // The SC status event carries no UType or UNumber, unlike the AAN one in Online.
            sc.Write("EV Type=128 SubType=0 ZoneNumber=255 NewStatus=1");
            Assert.NotNull(Wait("APL2_AIM_SC", "LINK_OK"));
            Assert.NotNull(sc.Cmd("AplSCResetContrCmd", ""));
            Assert.Equal("Ctrl reset", Wait("APL2_AIM_SC", "CMD_SUCCESS").GetParam("param0"));
        }
    }
}

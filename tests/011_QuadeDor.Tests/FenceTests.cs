/*
 * Drives the fence driver end to end: each test feeds text messages into a Root built with the
 * program's private child factory and asserts on what the CollectingSender captures going back to
 * the core. The ApuController listens on the port the device factory is pointed at. Tests change
 * its settings, raise alarms, and drop or refuse its links to see how the driver answers. Replies
 * arrive from driver threads, so the helpers wait for a matching message instead of reading the
 * log. Bind runs the device-then-channel handshake that most tests need first. Parallelization is
 * off, so the static factory port set in each constructor is not overwritten by another test
 * mid-run.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using FSI.DeviceSDK.FiberDefenderDevice;
using FsiApu;
using ITV.Misc;
using QuadeDor.run.Devices;
using SharpUtils;
using Tests.Shared;
using Xunit;
using R = QuadeDor.run.Properties.Resources;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs through Root as DebugForm joins it (Msg in through OnMessage, out through the sender), against an APU stand-in on 127.0.0.1.
public class FenceJobs : IDisposable
{
    /// <summary>
    /// Object types the driver uses for the device and channel objects in core messages and in the
    /// objtype param.
    /// </summary>
    const string DEV = "FIBERSENSYS_DEVICE", CH = "FIBERSENSYS_CHANNEL";
    /// <summary>
    /// Unit named APU1 with channels Zone1 and Zone2; tests read its Port and Channels and call
    /// Set, Alarm, Drop and Stop on it.
    /// </summary>
    readonly ApuController apu = new ApuController(0, "APU1", "Zone1", "Zone2");
    /// <summary>
    /// Every message Root sends lands here; Ev and Core wait on it, and Clear empties it so later
    /// checks only see what follows.
    /// </summary>
    readonly CollectingSender core = new CollectingSender();
    readonly Root root;

    public FenceJobs()
    {
        // The factory port is static, so each test's constructor replaces the previous value
        // before its Root exists.
        FiberDefenderAPUDeviceFactory.DevicePort = apu.Port;
        // Binds QuadeDor.Program's private static createDelegate by reflection, so Root creates
        // children through the same factory as the program; if the type or method is not found,
        // the null lookup throws here.
        var create = (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate),
            typeof(Root).Assembly.GetType("QuadeDor.Program").GetMethod("createDelegate", BindingFlags.NonPublic | BindingFlags.Static));
        // MessageSender is set in the initializer, so the root INIT on the next line already
        // reports into core.
        root = new Root("1", create, true, false) { MessageSender = core };
        // Root 1 is initialized before anything else because device messages name it as parent_id.
        Send("FIBERSENSYS|1|INIT|");
    }

    /// <summary>
    /// xUnit builds a new instance per test, so the unit is stopped once per test.
    /// </summary>
    public void Dispose() { apu.Stop(); }

    // On a pool thread, as the window delivers: no test synchronization context for the driver's awaits.
    void Send(Msg m) { Task.Run(() => root.OnMessage(ref m)).Wait(); }
    void Send(string text) { Send(new Msg(text)); }
    /// <summary>
    /// param0 is matched with Contains, so a fragment is enough and null matches any text; tests
    /// treat a null result as nothing arriving within ms.
    /// </summary>
    Msg Ev(string type, string action, string param0 = null, int ms = 15000) =>
        core.WaitFor(m => m.SourceType == type && m.Action == action && (param0 == null || m.GetParam("param0").Contains(param0)), ms);
    /// <summary>
    /// Matches only messages addressed to the core, filtered by action and objtype, and optionally
    /// by objid and an extra predicate.
    /// </summary>
    Msg Core(string action, string type, string id = null, Func<Msg, bool> also = null, int ms = 15000) =>
        core.WaitFor(m => m.SourceType == "CORE" && m.Action == action && m.GetParam("objtype") == type && (id == null || m.GetParam("objid") == id) && (also == null || also(m)), ms);
    /// <summary>
    /// Returns null instead of throwing when no matching SET_STATE arrives.
    /// </summary>
    string State(string type, string id) => Core("SET_STATE", type, id)?.GetParam("state");
    // The last message of the device's binding (SetSetupDevice).
    Msg Zone2() => Core("CREATE_OBJECT", CH, null, m => m.GetParam("channel_name") == "Zone2");

    /// <summary>
    /// dynamic_read_cnfg&lt;1&gt; makes the driver push unit setting changes;
    /// UnitSettingChanged_NotSentWhenSameOrDynamicReadOff turns it off with 0.
    /// </summary>
    void InitDevice() { Send("FIBERSENSYS_DEVICE|2|INIT|address<127.0.0.1>,device_name<APU1>,dynamic_read_cnfg<1>"); }

    // The core's part: the device is passed, the first channel it asks for is made from its CREATE_OBJECT and passed.
    Msg chan;
    /// <summary>
    /// Order: device INIT, the root passes device 2 (it connects and asks for channels), channel 3
    /// INIT, then device 2 passes child 3.
    /// </summary>
    void Bind()
    {
        InitDevice();
        Send("FIBERSENSYS|1|INITS_PASSED|ID_CHILD<2>");
        chan = new Msg(CH, "3", "INIT");
        // Copies every param except those starting with obj, so the channel INIT gets the channel
        // fields (parent_id 2 among them) without the core's routing params.
        foreach (var p in Core("CREATE_OBJECT", CH, null, m => m.GetParam("channel_name") == "Zone1").Where(p => !p.Key.StartsWith("obj")))
            chan.SetParam(p.Key, p.Value);
        // The create request is not shown carrying parent_type, so it is set here to attach
        // channel 3 under the device.
        chan.SetParam("parent_type", DEV);
        // Zone2 is the last create of the binding, so channel 3 is sent only after the device is
        // done.
        Assert.NotNull(Zone2());
        Send(chan);
        // Cleared before the final pass, so tests see only what binding channel 3 and their own
        // steps produce.
        core.Clear();
        Send("FIBERSENSYS_DEVICE|2|INITS_PASSED|ID_CHILD<3>");
    }

    [Fact]
    public void DeviceInit_AsksForInitsCheck()
    {
        InitDevice();
        Assert.NotNull(Ev(DEV, "CHECK_INITS"));
        Assert.Equal("CONTROL", State(DEV, "2"));
    }

    [Fact]
    public void InitsPassed_ConnectsUnitAndCreatesChannels()
    {
        InitDevice();
        Send("FIBERSENSYS|1|INITS_PASSED|ID_CHILD<2>");
        // The device reports the port it reached back to its object.
        Assert.Equal(apu.Port.ToString(), Core("UPDATE_OBJECT", DEV, "2").GetParam("port"));
        Assert.NotNull(Ev("FIBERSENSYS", "SYS_INFO", string.Format(R.AddConnDevice, "127.0.0.1")));
        Msg zone2 = Zone2();
        // Zone2's CREATE_OBJECT, compared field by field: parent_id 2, gain 10,
        // wind_rejection_value 5, sensor_location Fence.
        Assert.Equal(new[] { "2", "10", "5", "Fence" }, new[] { "parent_id", "gain", "wind_rejection_value", "sensor_location" }.Select(zone2.GetParam));
    }

    [Fact]
    public void InitsPassed_SaysConnectedUnitAdded()
    {
        InitDevice();
        Send("FIBERSENSYS|1|INITS_PASSED|ID_CHILD<2>");
        // Matches the literal text instead of the resource, so a change to the resource's wording
        // fails here.
        Assert.NotNull(Ev("FIBERSENSYS", "SYS_INFO", "Добавлено подключенное устройство: 127.0.0.1"));
        Assert.NotNull(Zone2());
    }

    [Fact]
    public void RefusedUnit_ErrorAndNotAdded()
    {
        // Refuse counts refused connects (UnitLost_ReconnectGoesOnAfterRefusals sees it back at
        // 0); at 1, only the first link fails.
        apu.Refuse = 1;
        InitDevice();
        Send("FIBERSENSYS|1|INITS_PASSED|ID_CHILD<2>");
        Assert.NotNull(Ev("FIBERSENSYS", "ERROR", R.NotConnect));
        Send("FIBERSENSYS_DEVICE|2|READ_CONFIG|");
        Assert.NotNull(Ev(DEV, "SYS_INFO", R.NotConnect));
        // No *_OBJECT message of any kind and no AddDevice message for the address.
        Assert.DoesNotContain(core.Sent, m => m.Action.EndsWith("_OBJECT") || m.GetParam("param0") == string.Format(R.AddDevice, "127.0.0.1"));
    }

    [Fact]
    public void FindDevices_CreatesDeviceObjectForScannedUnit()
    {
        Send("FIBERSENSYS|1|FIND_DEVICES|");
        // The scan must create a device object under root 1 named after the unit.
        Assert.Equal("APU1", Core("CREATE_OBJECT", DEV, null, m => m.GetParam("parent_id") == "1").GetParam("device_name"));
        Assert.NotNull(Ev("FIBERSENSYS", "SYS_INFO", R.FindFinish));
    }

    [Fact]
    public void ChannelBound_ReportsFaultRelay()
    {
        // Set before Bind, so the state read while the channel binds reports FAULT.
        apu.Set("Zone1", "Fault Relay", "Enabled");
        Bind();
        Assert.Equal("FAULT", State(CH, "3"));
    }

    [Fact]
    public void ReadConfig_UpdatesObjectsFromUnit()
    {
        Bind();
        // The unit changes after binding; READ_CONFIG must carry 14 into the channel object.
        apu.Set("Zone1", "Gain", "14");
        Send("FIBERSENSYS_DEVICE|2|READ_CONFIG|");
        Assert.Equal("14", Core("UPDATE_OBJECT", CH, "3").GetParam("gain"));
        Assert.NotNull(Ev(DEV, "SYS_INFO", R.ReadConfigCompleted));
    }

    [Fact]
    public void SendConfig_WritesChannelParamsToUnit()
    {
        Bind();
        apu.Set("Zone1", "Gain", "14");
        Send("FIBERSENSYS_DEVICE|2|SEND_CONFIG|");
        Assert.NotNull(Ev(CH, "SYS_INFO", R.SendConfigCompleted));
        // SEND_CONFIG writes the object's gain 10 over the unit's 14: data flows from object to
        // unit.
        Assert.Equal("10", apu.Channels["Zone1"]["Gain"]);
    }

    [Fact]
    public void ChannelSetParams_WritesToUnit()
    {
        Bind();
        // Built from chan's text, so it carries every channel param; five are then overridden.
        Msg set = new Msg(chan.ToString()) { Action = "SET_PARAMS" };
        // "gain<17>" becomes "gain<17" after Trim('>'), then ["gain", "17"] after Split('<').
        foreach (var p in new[] { "gain<17>", "wind_rejection<1>", "wind_rejection_value<8>", "enable<0>", "enable_second<1>" }.Select(t => t.Trim('>').Split('<')))
            set.SetParam(p[0], p[1]);
        Send(set);
        Assert.NotNull(Ev(CH, "SYS_INFO", R.SendConfigCompleted));
        var s = apu.Channels["Zone1"];
        // Shows the mapping: 1 becomes Enabled and 0 becomes Disabled on the unit.
        Assert.Equal(new[] { "17", "Enabled", "8", "Disabled", "Enabled" }, new[] { "Gain", "Wind Processing", "Wind Reject Factor", "Processor 1", "Processor 2" }.Select(k => s[k]));
    }

    [Fact]
    public void UnitAlarms_SetStateAndRaiseEvents()
    {
        Bind();
        apu.Alarm("Alarm", true, "Zone1");
        Assert.NotNull(Ev(CH, "ALARM", "ALARM AlarmOn on device APU1.Zone1"));
        Assert.Equal("ALARM", State(CH, "3"));
        // An alarm with no channel is device level and lands on device 2.
        apu.Alarm("Tamper", true);
        Assert.NotNull(Ev(DEV, "TAMPER", "TAMPER AlarmOn on device APU1"));
        Assert.Equal("TAMPER", State(DEV, "2"));
    }

    [Fact]
    public void ChannelBoundAgain_GivesEachEventOnce()
    {
        Bind();
        // A second pass of the same child; one alarm and one gain change afterwards must still
        // give one message each.
        Send("FIBERSENSYS_DEVICE|2|INITS_PASSED|ID_CHILD<3>");
        apu.Alarm("Alarm", true, "Zone1");
        apu.Set("Zone1", "Gain", "12");
        apu.Alarm("Tamper", true);
        // TAMPER is raised last and awaited as the point after which the alarm and update are
        // expected.
        Assert.NotNull(Ev(DEV, "TAMPER"));
        Assert.Single(core.Sent, m => m.Action == "ALARM");
        Assert.Single(core.Sent, m => m.Action == "UPDATE_OBJECT");
    }

    [Fact]
    public void ChannelDeleted_QueueThreadEnds_ClosingEndsTheRest()
    {
        Bind();
        // Each tree object's private tasksManager field holds its queue thread.
        Func<TreeBase, Thread> queue = o => (Thread)o.GetType().GetField("tasksManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        Thread deleted = queue(root.FindFirstChild<Channel>(c => c.CoreId == "3", true));
        Send("FIBERSENSYS_CHANNEL|3|DELETE|");
        // The deleted channel's thread must end within 2 s.
        Assert.True(deleted.Join(2000));
        // Resending chan recreates channel 3 with a new queue thread.
        Send(chan);
        Thread channel = queue(root.FindFirstChild<Channel>(c => c.CoreId == "3", true)), device = queue(root.FindFirstChild<HeadDevice>(d => true));
        // A false Join(200) shows the new thread is still running.
        Assert.False(channel.Join(200));
        // Release must end both the channel's and the device's threads.
        root.Release();
        Assert.True(channel.Join(2000) && device.Join(2000));
    }

    [Fact]
    public void ChannelDeletedAndMadeAgain_GivesEachEventOnce()
    {
        Bind();
        Send("FIBERSENSYS_CHANNEL|3|DELETE|");
        Send(chan);
        Send("FIBERSENSYS_DEVICE|2|INITS_PASSED|ID_CHILD<3>");
        apu.Alarm("Alarm", true, "Zone1");
        apu.Alarm("Tamper", true);
        Assert.NotNull(Ev(DEV, "TAMPER"));
        Assert.Single(core.Sent, m => m.Action == "ALARM");
    }

    [Fact]
    public void UnitAlarmOffNotOn_StaysControl()
    {
        Bind();
        apu.Alarm("Alarm", false, "Zone1");
        Assert.Equal("CONTROL", State(CH, "3"));
    }

    [Fact]
    public void HandleAlarm_ClearsAlarmBackToControl()
    {
        Bind();
        apu.Alarm("Alarm", true, "Zone1");
        Assert.NotNull(Ev(CH, "ALARM"));
        core.Clear();
        // core was cleared, so State reads the state set by handling, not the ALARM one.
        Send("FIBERSENSYS_CHANNEL|3|HANDLE_ALARM|");
        Assert.Equal("CONTROL", State(CH, "3"));
    }

    [Fact]
    public void UnitLost_RaisesDisconnected()
    {
        Bind();
        // After the drop the driver reports DISCONNECTED, reconnects, and ends with a completed
        // read.
        apu.Drop();
        Assert.NotNull(Ev(DEV, "DISCONNECTED"));
        Assert.NotNull(Ev(DEV, "SYS_INFO", R.ReadConfigCompleted)); // the reconnect has ended
    }

    [Fact]
    public void UnitLost_ReconnectsEachTime()
    {
        Bind();
        // Two drops in a row; waiting for the read before the next drop keeps one link per round,
        // and TAMPER then proves the last link still delivers.
        for (int i = 0; i < 2; i++)
        {
            core.Clear();
            apu.Drop();
            Assert.NotNull(Ev(DEV, "CONNECTED"));
            Assert.NotNull(Ev(DEV, "SYS_INFO", R.ReadConfigCompleted)); // the unit serves the new link before the next drop
        }
        apu.Alarm("Tamper", true);
        Assert.NotNull(Ev(DEV, "TAMPER"));
    }

    [Fact]
    public void UnitLost_ReconnectGoesOnAfterRefusals()
    {
        Bind();
        apu.Refuse = 2;
        apu.Drop();
        Assert.NotNull(Ev(DEV, "CONNECTED"));
        Assert.NotNull(Ev(DEV, "SYS_INFO", R.ReadConfigCompleted));
        Assert.Equal(0, apu.Refuse);
    }

    [Fact]
    public void UnitBack_RebindGivesEachEventOnce()
    {
        Bind();
        apu.Drop();
        Assert.NotNull(Ev(DEV, "SYS_INFO", R.ReadConfigCompleted));
        // The root passes the device again after the reconnect; channels must be recreated with no
        // FIBERSENSYS traffic and each later event given once.
        Send("FIBERSENSYS|1|INITS_PASSED|ID_CHILD<2>");
        Assert.NotNull(Zone2());
        Assert.DoesNotContain(core.Sent, m => m.SourceType == "FIBERSENSYS"); // no second search and session
        apu.Alarm("Tamper", true);
        apu.Alarm("Fault", true);
        // FAULT is raised last and awaited, so TAMPER has arrived by then and must be there once.
        Assert.NotNull(Ev(DEV, "FAULT"));
        Assert.Single(core.Sent, m => m.Action == "TAMPER");
    }

    [Fact]
    public void NewAddress_DisconnectsAndChecksAgain_InvalidIgnored()
    {
        Bind();
        // The bad address is sent first; only the valid one may disconnect and ask for a check,
        // hence one CHECK_INITS and no ERROR.
        Send("FIBERSENSYS_DEVICE|2|SET_PARAMS|address<bad>,device_name<APU1>");
        Send("FIBERSENSYS_DEVICE|2|SET_PARAMS|address<127.0.0.2>,device_name<APU1>");
        Assert.NotNull(Ev(DEV, "DISCONNECTED"));
        Assert.Single(core.Sent, m => m.Action == "CHECK_INITS");
        Assert.Null(Ev(DEV, "ERROR", null, 200));
    }

    [Fact]
    public void NewAddress_LinksUnitThere_OldNotReconnected()
    {
        var apu2 = new ApuController(IPAddress.Parse("127.0.0.2"), apu.Port, "APU2", "Zone1", "Zone2");
        Bind();
        Send("FIBERSENSYS_DEVICE|2|SET_PARAMS|address<127.0.0.2>,device_name<APU1>");
        Assert.NotNull(Ev(DEV, "DISCONNECTED"));
        Send("FIBERSENSYS|1|INITS_PASSED|ID_CHILD<2>");
        Assert.NotNull(Zone2());
        // Exactly one device update, and it carries the new address.
        Assert.Equal(new[] { "127.0.0.2" }, core.Sent.Where(m => m.Action == "UPDATE_OBJECT" && m.GetParam("objtype") == DEV).Select(m => m.GetParam("address")));
        // No CONNECTED: the link to the old address is not restored.
        Assert.DoesNotContain(core.Sent, m => m.Action == "CONNECTED");
        apu2.Stop();
    }

    [Fact]
    public void NewAddress_DuringRefusedReconnect_OldNotReconnected()
    {
        var apu2 = new ApuController(IPAddress.Parse("127.0.0.2"), apu.Port, "APU2", "Zone1", "Zone2");
        Bind();
        apu.Refuse = 2;
        apu.Drop();
        // Waits until a retry is under way before the address changes.
        Assert.NotNull(Ev(DEV, "SYS_INFO", string.Format(R.AttemptConnect, "127.0.0.1")));
        Send("FIBERSENSYS_DEVICE|2|SET_PARAMS|address<127.0.0.2>,device_name<APU1>");
        Send("FIBERSENSYS|1|INITS_PASSED|ID_CHILD<2>");
        Assert.NotNull(Zone2());
        // Three seconds with no CONNECTED means the retries to the old address stopped.
        Assert.Null(Ev(DEV, "CONNECTED", null, 3000));
        Assert.Equal(new[] { "127.0.0.2" }, core.Sent.Where(m => m.Action == "UPDATE_OBJECT" && m.GetParam("objtype") == DEV).Select(m => m.GetParam("address")));
        apu2.Stop();
    }

    [Fact]
    public void TwoUnitsLostAtOnce_BothReconnectAndStayListed()
    {
        var apu2 = new ApuController(IPAddress.Parse("127.0.0.2"), apu.Port, "APU2", "Zone1", "Zone2");
        InitDevice();
        Send("FIBERSENSYS_DEVICE|4|INIT|address<127.0.0.2>,device_name<APU2>");
        // Fifty rounds of passing both devices at once and then dropping both units at once.
        for (int i = 0; i < 50; i++)
        {
            Parallel.Invoke(() => Send("FIBERSENSYS|1|INITS_PASSED|ID_CHILD<2>"), () => Send("FIBERSENSYS|1|INITS_PASSED|ID_CHILD<4>"));
            foreach (string id in new[] { "2", "4" })
                Assert.NotNull(Core("CREATE_OBJECT", CH, null, m => m.GetParam("parent_id") == id && m.GetParam("channel_name") == "Zone2"));
            // Sent holds only the current round; after the first, no FIBERSENSYS message may
            // appear.
            Assert.DoesNotContain(core.Sent, m => i > 0 && m.SourceType == "FIBERSENSYS"); // both still listed: no new search
            core.Clear();
            Parallel.Invoke(apu.Drop, apu2.Drop);
            foreach (string id in new[] { "2", "4" })
                Assert.NotNull(core.WaitFor(m => m.SourceId == id && m.GetParam("param0") == R.ReadConfigCompleted));
        }
        apu2.Stop();
    }

    /// <summary>
    /// Maps a unit setting and value to the channel param and stored value; Disabled is stored as
    /// 0.
    /// </summary>
    [Theory]
    [InlineData("Gain", "12", "gain", "12")]
    [InlineData("Wind Reject Factor", "9", "wind_rejection_value", "9")]
    [InlineData("Processor 1", "Disabled", "enable", "0")]
    public void UnitSettingChanged_UpdatesChannelObject(string setting, string value, string param, string stored)
    {
        Bind();
        apu.Set("Zone1", setting, value);
        Assert.Equal(stored, Core("UPDATE_OBJECT", CH, "3").GetParam(param));
    }

    [Fact]
    public void UnitSettingWithoutParamChanged_LaterChangesStillSent()
    {
        Bind();
        // Fault Relay has no object param; a later gain change must still reach the core.
        apu.Set("Zone1", "Fault Relay", "Enabled");
        apu.Set("Zone1", "Gain", "12");
        Assert.Equal("12", Core("UPDATE_OBJECT", CH, "3").GetParam("gain"));
    }

    [Fact]
    public void UnitSettingChanged_NotSentWhenSameOrDynamicReadOff()
    {
        Bind();
        // Two gain changes, the second back to the bound 10, then a sensitivity change; that
        // update is awaited as a marker, after which only one update carrying gain is allowed.
        apu.Set("Zone1", "Gain", "11");
        apu.Set("Zone1", "Gain", "10");
        apu.Set("Zone1", "Sensitivity", "6");
        Assert.NotNull(Core("UPDATE_OBJECT", CH, "3", m => m.GetParam("sensitivity_factor") == "6"));
        Assert.Single(core.Sent, m => m.Action == "UPDATE_OBJECT" && m.ContainsParam("gain"));
        // With dynamic read off, the unit's gain 13 must not arrive within 500 ms.
        Send("FIBERSENSYS_DEVICE|2|SET_PARAMS|address<127.0.0.1>,device_name<APU1>,dynamic_read_cnfg<0>");
        apu.Set("Zone1", "Gain", "13");
        Assert.Null(Core("UPDATE_OBJECT", CH, "3", m => m.GetParam("gain") == "13", 500));
    }

    [Fact]
    public void NoUnitAtAddress_ErrorAfterRetries()
    {
        // No unit at the address, so the root reports NotDevice instead of NotConnect.
        apu.Stop();
        InitDevice();
        Send("FIBERSENSYS|1|INITS_PASSED|ID_CHILD<2>");
        Assert.NotNull(Ev("FIBERSENSYS", "ERROR", R.NotDevice));
    }

    [Fact]
    public void UnitOffline_ReadAndSendConfigReportNotConnect()
    {
        Bind();
        apu.Stop();
        Assert.NotNull(Ev(DEV, "DISCONNECTED"));
        // Unit offline: READ_CONFIG answers on the device with SYS_INFO, and SEND_CONFIG with
        // ERROR on the channel.
        Send("FIBERSENSYS_DEVICE|2|READ_CONFIG|");
        Send("FIBERSENSYS_DEVICE|2|SEND_CONFIG|");
        Assert.NotNull(Ev(DEV, "SYS_INFO", R.NotConnect));
        Assert.NotNull(Ev(CH, "ERROR", R.NotConnect));
    }
}

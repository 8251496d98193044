using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ITV.Misc;
using QuadeDor.torbenia_run.Properties;
using QuadeDor.torbenia_run.TorbeniaDevices;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;
using Tests.Shared;
using Xunit;

// The driver as Program joins it: TorbeniaRoot + createChild, messages in through OnMessage, events out of the sender.
// The controller is the BACnet device stand-in on 127.0.0.1:47911 (panel p, device d 100, equipment e of each type).
public class TorbeniaTests
{
    sealed class Rig : IDisposable
    {
        public readonly CollectingSender Core = new CollectingSender();
        public readonly TorbeniaRoot Root;
        /// <summary>
        /// Device number 100 and this password match what Device writes into the device's INIT, so
        /// polling and service mode succeed.
        /// </summary>
        public readonly BacnetDevice Dev = new BacnetDevice(47911, 100, "secret");

        public Rig(string rootParams = "ip_addr<127.0.0.1>,ip_port<47911>", bool tree = true)
        {
            Log.TryInit(typeof(Rig));
            // Binds the program's non-public static createChild, so the children created here are
            // the ones the program would create.
            var create = (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate),
                typeof(TorbeniaRoot).Assembly.GetType("QuadeDor.Program").GetMethod("createChild", BindingFlags.NonPublic | BindingFlags.Static));
            Root = new TorbeniaRoot("1", create, true) { MessageSender = Core };
            // With tree set to false only the root exists, which lets tests add their own panel or
            // run a device search.
            In("TORBENIA|1|INIT|" + rootParams);
            if (!tree) return;
            In("TORBENIA_PANEL|p|INIT|parent_type<TORBENIA>,parent_id<1>,ip_addr<127.0.0.1>,ip_port<47911>,is_system<1>");
            In("TORBENIA_DEVICE|d|INIT|" + Device("secret"));
        }

        public static string Device(string password)
        {
            // device_id<100> must match the BacnetDevice's number, or polling finds nothing.
            return "parent_type<TORBENIA_PANEL>,parent_id<p>,device_id<100>,dest_net_adr<0>,dest_adr_len<0>,dest_adr<0>,hop_count<255>,is_system<1>,password<" + password + ">";
        }

        /// <summary>
        /// OnMessage takes the Msg by ref, so a local copy is passed.
        /// </summary>
        public void In(string text) { var m = new Msg(text); Root.OnMessage(ref m); }
        /// <summary>
        /// Clearing first means later waits see only answers to this message, not earlier ones of
        /// the same kind.
        /// </summary>
        public void React(string text) { Core.Clear(); In(text); }

        /// <summary>Equipment e of the type under device d, once its first poll has reported.</summary>
        public void Equip(string type, string more = "")
        {
            // more is appended as given, so it must start with a comma.
            In(type + "|e|INIT|parent_type<TORBENIA_DEVICE>,parent_id<d>,device_id<1>,is_system<1>" + more);
            // The first poll shows up either as a message from the type itself or as a core
            // message naming it in objtype.
            Assert.NotNull(Core.WaitFor(x => x.SourceType == type || x.GetParam("objtype") == type));
        }

        /// <summary>
        /// Waits up to 15 seconds by default and asserts that a match arrived.
        /// </summary>
        public Msg Wait(string type, string action, Func<Msg, bool> more = null, int timeoutMs = 15000)
        {
            Msg m = Core.WaitFor(x => x.SourceType == type && x.Action == action && (more == null || more(x)), timeoutMs);
            Assert.NotNull(m);
            return m;
        }

        /// <summary>
        /// State changes come as CORE SET_STATE messages carrying objtype and state.
        /// </summary>
        public void State(string type, string state) { Wait("CORE", "SET_STATE", x => x.GetParam("objtype") == type && x.GetParam("state") == state); }

        public void Dispose() { Root.Release(); Dev.Dispose(); }
    }

    /// <summary>Runs action; a message box it shows is read and closed. Returns its text, null when none came.</summary>
    static string CloseMessageBox(Action action)
    {
        // The action runs on its own thread because a message box blocks it; this thread polls for
        // the box every 50 ms.
        var t = new Thread(() => action());
        t.Start();
        while (!t.Join(50))
        {
            Form box;
            // OpenForms can change while it is enumerated, which throws InvalidOperationException;
            // the loop just tries again.
            try { box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"); }
            catch (InvalidOperationException) { continue; }
            if (box == null) continue;
            // The box's text is read from its non-public msgbox_text field, and the box is closed
            // on its own thread through Invoke.
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            box.Invoke(new Action(box.Close));
            Assert.True(t.Join(5000));
            return text;
        }
        // null means the action finished without showing a box.
        return null;
    }

    [Fact]
    public void ManuallyAddedObject_IsDeletedAndUserWarned_RuleMayBe()
    {
        using (var r = new Rig(tree: false))
        {
            // This panel has no is_system<1>, unlike the objects Rig creates, so the warning is
            // shown and a DELETE_OBJECT for x follows.
            Assert.Equal(Resources.ManualAdditionWarning, CloseMessageBox(() => r.In("TORBENIA_PANEL|x|INIT|parent_type<TORBENIA>,parent_id<1>,ip_addr<127.0.0.1>")));
            r.Wait("CORE", "DELETE_OBJECT", x => x.GetParam("objtype") == "TORBENIA_PANEL" && x.GetParam("objid") == "x");
            // A rule created the same way shows no box and causes no message naming it.
            Assert.Null(CloseMessageBox(() => r.In("TORBENIA_RULE|r|INIT|parent_type<TORBENIA>,parent_id<1>")));
            Assert.DoesNotContain(r.Core.Sent, x => x.GetParam("objid") == "r");
        }
    }

    [Fact]
    public void DeviceSearch_CreatesPanelDeviceAndEquipment_ThenDeviceFound()
    {
        using (var r = new Rig(tree: false))
        {
            // The client starts on the root's ip_addr before a search is possible.
            r.Wait("TORBENIA", "BACNET_START_SUCC", x => x.GetParam("param0") == "127.0.0.1");
            r.In("TORBENIA|1|DEVICE_SEARCH|");
            r.Wait("TORBENIA", "DEVICE_SEARCH_START");
            // Found ids are built from the root id, a panel number and the device number, so
            // device 100 becomes "1.1.100". The search creates panel 1.1, that device, and six
            // system equipment objects under it.
            Assert.Equal("1.1.100", r.Wait("TORBENIA", "DEVICE_FOUND", null, 10000).GetParam("param0"));
            r.Wait("TORBENIA", "DEVICE_SEARCH_FINISH");
            var updates = r.Core.Sent.Where(x => x.Action == "UPDATE_OBJECT").ToList();
            Assert.Contains(updates, x => x.GetParam("objid") == "1.1" && x.GetParam("ip_addr") == "127.0.0.1" && x.GetParam("ip_port") == "47911");
            Assert.Contains(updates, x => x.GetParam("objtype") == "TORBENIA_DEVICE" && x.GetParam("parent_id") == "1.1" && x.GetParam("device_id") == "100");
            Assert.Equal(6, updates.Count(x => x.GetParam("parent_id") == "1.1.100" && x.GetParam("is_system") == "1"));
        }
    }

    [Fact]
    public void BacnetClient_FailsOnAddressItCannotTake_SearchIsThenError()
    {
        using (var r = new Rig("ip_addr<x>", false))
        {
            // An address the client cannot take is reported with BACNET_START_FAIL carrying that
            // text, and a later search ends with DEVICE_SEARCH_ERROR.
            r.Wait("TORBENIA", "BACNET_START_FAIL", x => x.GetParam("param0") == "x");
            r.In("TORBENIA|1|DEVICE_SEARCH|");
            r.Wait("TORBENIA", "DEVICE_SEARCH_ERROR");
        }
    }

    [Fact]
    public void PanelAddress_InClientSubnetIsTaken_OtherIsRevertedAsInvalid()
    {
        using (var r = new Rig())
        {
            r.Wait("TORBENIA_DEVICE", "DEV_ONLINE");
            r.In("TORBENIA_PANEL|p|SET_PARAMS|ip_addr<127.0.0.1>,ip_port<47912>,is_system<1>");
            r.Wait("TORBENIA_DEVICE", "DEV_OFFLINE"); // re-read at the new port, where nothing answers
            r.In("TORBENIA_PANEL|p|SET_PARAMS|ip_addr<10.0.0.1>,ip_port<47911>,is_system<1>");
            r.Wait("TORBENIA_PANEL", "INVALID_SET");
            r.Wait("CORE", "UPDATE_OBJECT", x => x.GetParam("objid") == "p" && x.GetParam("ip_addr") == "127.0.0.1" && x.GetParam("ip_port") == "47912");
            r.In("TORBENIA_DEVICE|d|SERVICE_MODE|");
            // A service mode request on a device whose panel has no working client is refused with
            // NOT_INIT_BACNET naming that device.
            Assert.Equal("TORBENIA_DEVICE: d", r.Wait("TORBENIA_PANEL", "NOT_INIT_BACNET").GetParam("param0"));
        }
    }

    [Fact]
    public void DevicePoll_OnlineWithDeviceInfo_OfflineWhenDeviceFallsSilent()
    {
        using (var r = new Rig())
        {
            r.Wait("TORBENIA_DEVICE", "DEV_ONLINE");
            r.State("TORBENIA_DEVICE", "ONLINE");
            // Device information read by the poll is written to the device object through
            // UPDATE_OBJECT.
            r.Wait("CORE", "UPDATE_OBJECT", x => x.GetParam("objid") == "d" && x.GetParam("model_name") == "TBC-100" && x.GetParam("vendor_id") == "777");
            // Once the device stops answering, the next poll reports it offline.
            r.Dev.Dispose();
            r.Wait("TORBENIA_DEVICE", "DEV_OFFLINE");
        }
    }

    [Fact]
    public void ServiceMode_SucceedsWithDevicePassword_FailsWithOther()
    {
        using (var r = new Rig())
        {
            r.In("TORBENIA_DEVICE|d|SERVICE_MODE|");
            r.Wait("TORBENIA_DEVICE", "DEV_SERV_SUCC");
            // The password now differs from the device's, so service mode fails.
            r.In("TORBENIA_DEVICE|d|SET_PARAMS|" + Rig.Device("other"));
            r.In("TORBENIA_DEVICE|d|SERVICE_MODE|");
            r.Wait("TORBENIA_DEVICE", "DEV_SERV_FAIL");
        }
    }

    [Fact]
    public void BinaryInput_ValueBandPicksConfiguredStates_OutOfServiceOverrides()
    {
        using (var r = new Rig())
        {
            r.Equip("TORBENIA_BIN_INPUT", ",gui_param_513<0>,gui_param_514<1>,gui_param_515<3>,gui_param_516<5>,gui_param_517<7>");
            r.Wait("TORBENIA_BIN_INPUT", "BIN_IN_INACTIVE");   // the first reading, 0, counts too
            // Changing property 512 of input 1 to 1200 moves the input to ACTIVE, and 3000 moves
            // it to ALARM, with the combined state ACTIVE+ALARM.
            r.Dev.Set("3", "1", 512, "1200");
            r.Wait("TORBENIA_BIN_INPUT", "BIN_IN_ACTIVE");
            r.Dev.Set("3", "1", 512, "3000");
            r.Wait("TORBENIA_BIN_INPUT", "BIN_IN_ALARM");
            r.State("TORBENIA_BIN_INPUT", "ACTIVE+ALARM");
            // Setting property 81 to True reports OUT_OF_SERVICE.
            r.Dev.Set("3", "1", 81, "True");
            r.Wait("TORBENIA_BIN_INPUT", "OUT_OF_SERVICE");
        }
    }

    [Fact]
    public void BinaryOutput_OpenDrivesDamper_AutoReleasesIt_TestCommandReported()
    {
        using (var r = new Rig())
        {
            r.Equip("TORBENIA_BIN_OUTPUT");
            // The first poll reports the output closed. OPEN drives it open and reports progress
            // 100.
            r.Wait("TORBENIA_BIN_OUTPUT", "BIN_OUT_CLOSE");
            r.In("TORBENIA_BIN_OUTPUT|e|OPEN|");
            r.Wait("TORBENIA_BIN_OUTPUT", "BIN_OUT_OPEN");
            r.Wait("TORBENIA_BIN_OUTPUT", "PROGRESS_PARAMS", x => x.GetParam("value") == "100");
            // React clears the sender, so the following BIN_OUT_CLOSE wait must see a new report
            // rather than the first poll's.
            r.React("TORBENIA_BIN_OUTPUT|e|AUTO|");
            r.Wait("TORBENIA_BIN_OUTPUT", "AUTO_MODE");
            r.Wait("TORBENIA_BIN_OUTPUT", "BIN_OUT_CLOSE");
            r.In("TORBENIA_BIN_OUTPUT|e|FIRE_RUN|");
            r.Wait("TORBENIA_BIN_OUTPUT", "BIN_OUT_FIRE_RUN");
        }
    }

    [Fact]
    public void BinaryOutput_ErrorCodeAndReliability_RaiseErrors_ClearErrorReturnsToNorm()
    {
        using (var r = new Rig())
        {
            r.Equip("TORBENIA_BIN_OUTPUT");
            r.Dev.Set("4", "1", 519, "9");                      // a code with no text: the damper is still followed
            r.In("TORBENIA_BIN_OUTPUT|e|OPEN|");
            r.Wait("TORBENIA_BIN_OUTPUT", "BIN_OUT_OPEN");
            // Code 7 raises an error whose text is Resources.Temperature and sets the ERROR state.
            r.Dev.Set("4", "1", 519, "7");
            Assert.Equal(Resources.Temperature, r.Wait("TORBENIA_BIN_OUTPUT", "BIN_OUT_ERROR").GetParam("param0"));
            r.State("TORBENIA_BIN_OUTPUT", "ERROR");
            // CLEAR_ERROR reports BIN_OUT_CLEAR, then BIN_OUT_NORM.
            r.In("TORBENIA_BIN_OUTPUT|e|CLEAR_ERROR|");
            r.Wait("TORBENIA_BIN_OUTPUT", "BIN_OUT_CLEAR");
            r.Wait("TORBENIA_BIN_OUTPUT", "BIN_OUT_NORM");
            // Setting property 103 to 12 raises a communication error.
            r.Dev.Set("4", "1", 103, "12");
            r.Wait("TORBENIA_BIN_OUTPUT", "BIN_OUT_COMMUNIC");
        }
    }

    [Fact]
    public void Values_SetWritten_RangeChecked_AutoReleases()
    {
        using (var r = new Rig())
        {
            r.Equip("TORBENIA_BIN_VALUE");
            r.In("TORBENIA_BIN_VALUE|e|RESET|");
            r.Wait("TORBENIA_BIN_VALUE", "BIN_VALUE_RESET");
            r.Equip("TORBENIA_INT_VALUE");
            // An integer value is accepted, while 1.5 is refused as out of range for an integer
            // object.
            r.In("TORBENIA_INT_VALUE|e|SET_VALUE|present_value<7>");
            r.Wait("TORBENIA_INT_VALUE", "NEW_VALUE_SET");
            r.In("TORBENIA_INT_VALUE|e|SET_VALUE|present_value<1.5>");
            r.Wait("TORBENIA_INT_VALUE", "OUT_OF_RANGE_VALUE");
            r.In("TORBENIA_INT_VALUE|e|AUTO|");
            r.Wait("TORBENIA_INT_VALUE", "AUTO_MODE");
            r.Dev.Dispose();                                    // a write the device does not take is not reported as set
            // After the clear, a NEW_VALUE_SET for this write must not appear within 3 seconds.
            r.React("TORBENIA_INT_VALUE|e|SET_VALUE|present_value<8>");
            Assert.Null(r.Core.WaitFor(x => x.Action == "NEW_VALUE_SET", 3000));
        }
    }

    [Fact]
    public void Rule_RangesGiveCustomStateAndIndicator_OutsideGivesNormalAndHides()
    {
        using (var r = new Rig())
        {
            // One event range of 10 to 20 with the text Warm, and one indicator range of 0 to 50,
            // scaled to 0 to 100 and shown in red.
            r.In("TORBENIA_RULE|r|INIT|parent_type<TORBENIA>,parent_id<1>,EVENTS.rule_use.0<1>,EVENTS.rule_min_val.0<10>,EVENTS.rule_max_val.0<20>,EVENTS.rule_text.0<Warm>," +
                "INDICS.rule_use.0<1>,INDICS.rule_min_val.0<0>,INDICS.rule_max_val.0<50>,INDICS.rule_scl_min.0<0>,INDICS.rule_scl_max.0<100>,INDICS.rule_clr_r.0<255>,INDICS.rule_clr_g.0<0>,INDICS.rule_clr_b.0<0>");
            r.Equip("TORBENIA_AN_VALUE", ",rule_id<r>");
            r.In("TORBENIA_AN_VALUE|e|SET_VALUE|present_value<15>");
            r.Wait("TORBENIA_AN_VALUE", "NEW_VALUE_SET");
            Assert.Equal("Warm", r.Wait("TORBENIA_AN_VALUE", "CUSTOM_EVENT").GetParam("param0"));
            r.State("TORBENIA_AN_VALUE", "STATE1");
            // 15 lies in both ranges: the event gives Warm and STATE1, and the indicator gives (15
            // − 0) / (50 − 0) × 100 = 30, coloured 255:0:0.
            r.Wait("TORBENIA_AN_VALUE", "PROGRESS_PARAMS", x => x.GetParam("value") == "30" && x.GetParam("color") == "255:0:0");
            // 60 lies outside both ranges, giving NORMAL_EVENT and a hidden indicator.
            r.React("TORBENIA_AN_VALUE|e|SET_VALUE|present_value<60>");
            r.Wait("TORBENIA_AN_VALUE", "NORMAL_EVENT");
            r.Wait("TORBENIA_AN_VALUE", "PROGRESS_PARAMS", x => x.GetParam("hide_progress") == "1");
        }
    }

    [Fact]
    public void Program_DisableWritesOutOfService_ChangeCommandReported()
    {
        using (var r = new Rig())
        {
            r.Equip("TORBENIA_PROGRAM");
            // The first poll reports the program enabled.
            r.Wait("TORBENIA_PROGRAM", "ENABLE_PR");
            r.In("TORBENIA_PROGRAM|e|DISABLE_PROG|");
            r.Wait("TORBENIA_PROGRAM", "DISABLE_PR");
            // Disabling is written to the object as out_of_serv 1 through UPDATE_OBJECT.
            r.Wait("CORE", "UPDATE_OBJECT", x => x.GetParam("objtype") == "TORBENIA_PROGRAM" && x.GetParam("out_of_serv") == "1");
            r.In("TORBENIA_PROGRAM|e|LOAD|");
            // A LOAD command is echoed back as a LOAD event.
            r.Wait("TORBENIA_PROGRAM", "LOAD");
        }
    }
}

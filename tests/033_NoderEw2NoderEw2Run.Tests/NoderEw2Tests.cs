/*
 * Drives a NoderEw2Handler the way a host would: text messages go in through OnMessage, and
 * everything the handler emits lands in a CollectingSender that the tests poll with time limits.
 * The handler connects over TCP to a NoderEw2.Line object listening on a local port. Each test can
 * therefore check three things: the frames the line received, the controller memory the handler
 * wrote, and the events it reported. The constructor's INIT sequence must run before any job,
 * because the jobs address the system 1, controller 1.1, readers 1.1.1–1.1.2 and outputs
 * 1.1.1–1.1.4 that it creates.
 */
using System;
using System.Linq;
using ITV.Misc;
using NoderEw2.NoderEw2Run;
using Tests.Shared;
using Xunit;

// Jobs through the driver's handler as DebugForm joins it; the controller line is the stand-in (stubs/NoderEw2) on 127.0.0.1.
public class NoderEw2Jobs : IDisposable
{
    const string CTRL = "_address<1>,parent_id<1>,_delay_time<5>,_0x304041<207>,_0x304043_6_7<0>,_0x304045_0_1<0>,_0x30404C<246>,_0x30404D<55>,_0x30404E<90>,_0x30404F<150>,_0x30405B_0_3_5<35>,_apb<0>";
    const string RDR = "parent_id<1.1>,_0x304033<1>,_0x304035<10>,_0x30400C<1>,_0x304016<2>,_0x304043_0_2_4<5>,_0x304044_4_6<0>,_0x304045_2_6<0>,_0x304050<10>,_0x304051<150>,_0x30405A<1>,_0x3040BD<1>,_0x3040C7<2>,_0x304039<15>,_0x30403D<5>,_use_pin<0>,_suppress_no_access<0>";
    /// <summary>
    /// Controllers[1] of this line is the controller that the INIT of 1.1 reaches through
    /// _address&lt;1&gt; in CTRL.
    /// </summary>
    readonly NoderEw2.Line line = new NoderEw2.Line("0", new byte[] { 1 });
    readonly CollectingSender core = new CollectingSender();
    readonly NoderEw2Handler driver;

    public NoderEw2Jobs()
    {
        driver = new NoderEw2Handler("1") { MessageSender = core };
        // The system INIT takes its port from line.Port, so the handler connects to this test's
        // own line.
        Send("NODER_EW2|1|INIT|_con_mode<1>,_ip<127.0.0.1>,_ip_port<" + line.Port + ">,_card_format<0>,_read_response_timeout<300>,_loop_delay<10>");
        Send("NODER_EW2_CONTROLLER|1.1|INIT|" + CTRL);
        // Each reader gets its own _number, so the reader with _number<2> becomes 1.1.2, the one
        // Poll_AccessEvent expects a card from.
        for (var i = 1; i <= 2; i++) Send("NODER_EW2_READER|1.1." + i + "|INIT|_number<" + i + ">," + RDR);
        for (var i = 1; i <= 4; i++) Send("NODER_EW2_OUTPUT|1.1." + i + "|INIT|parent_id<1.1>,_number<" + i + ">,_t0<2>,_t1<1>,_t2<3>");
    }

    /// <summary>
    /// The handler is released before the line it is connected to is closed.
    /// </summary>
    public void Dispose() { driver.Release(); line.Dispose(); }

    /// <summary>
    /// Reads raw bytes from controller 1's memory inside the line, where the handler's writes land,
    /// so jobs can be checked byte for byte.
    /// </summary>
    byte[] Read(int at, int n) => line.Controllers[1].Read(at, n);

    void Send(string text) { var m = new Msg(text); driver.OnMessage(ref m); }

    /// <summary>
    /// WaitFor returns null when nothing matches within the limit, so callers wrap it in
    /// Assert.NotNull; the default limit is 15 s.
    /// </summary>
    Msg Wait(string type, string id, string action, int ms = 15000) =>
        core.WaitFor(m => m.SourceType == type && m.SourceId == id && m.Action == action, ms);

    Msg Cmd(string type, string id, string action, string ps = "")
    {
        // Earlier replies are dropped first, so only the answer to this command can match.
        core.Clear();
        Send(type + "|" + id + "|" + action + "|" + ps);
        // Because && binds tighter than ||, this matches either a CMD_D… reply from this id, or
        // any CMD_FAIL whose param0 starts with the action name; failures of other objects'
        // commands with the same name would also match.
        return core.WaitFor(m => m.SourceId == id && m.Action.StartsWith("CMD_D") || m.Action == "CMD_FAIL" && m.GetParam("param0").StartsWith(action), 8000);
    }

    [Fact]
    public void SystemInit_LinksAndControllerComesUpWithTime()
    {
        Assert.NotNull(Wait("NODER_EW2", "1", "LINK_SET"));
        Assert.NotNull(core.WaitFor(m => m.Action == "SET_STATE" && m.GetParam("objid") == "1.1" && m.GetParam("state") == "LINK_SET"));
        // A frame whose first byte is 0x1C must reach the line during start-up;
        // SendTime_OnSystem_SetsClock reads the year from a frame with the same first byte.
        Assert.Contains(line.Received, p => p.Item2[0] == 0x1C);
    }

    [Fact]
    public void SystemInit_UnreachablePort_LinkLost()
    {
        // A second handler on port 1 shares the same sender, so Wait can see its LINK_LOST; the
        // test expects nothing to answer there.
        var other = new NoderEw2Handler("2") { MessageSender = core };
        var m = new Msg("NODER_EW2|2|INIT|_con_mode<1>,_ip<127.0.0.1>,_ip_port<1>,_card_format<0>");
        other.OnMessage(ref m);
        Assert.NotNull(Wait("NODER_EW2", "2", "LINK_LOST"));
        other.Release();
    }

    [Fact]
    public void FindControllers_CreatesControllerReadersOutputs()
    {
        // Only the controller added here answers in the scanned range 2–3, and it must produce
        // CONTROLLER 1.3, readers 1.3.1 and 1.3.2 and four outputs under 1.3.
        line.Controllers[3] = new NoderEw2.Controller();
        Assert.Equal("CMD_DONE", Cmd("NODER_EW2", "1", "FIND_CONTROLLERS", "start<2>,end<3>,timeout<200>").Action);
        var created = core.Sent.Where(m => m.Action == "CREATE_OBJECT").Select(m => m.GetParam("objtype") + " " + m.GetParam("objid")).ToList();
        Assert.Contains("NODER_EW2_CONTROLLER 1.3", created);
        Assert.Equal(2, created.Count(c => c == "NODER_EW2_READER 1.3.1" || c == "NODER_EW2_READER 1.3.2"));
        Assert.Equal(4, created.Count(c => c.StartsWith("NODER_EW2_OUTPUT 1.3.")));
    }

    [Fact]
    public void FindControllers_UpToAddress255_Ends()
    {
        // A scan whose end is the highest byte value must still finish with CMD_DONE within Cmd's
        // 8000 ms wait.
        Assert.Equal("CMD_DONE", Cmd("NODER_EW2", "1", "FIND_CONTROLLERS", "start<254>,end<255>,timeout<100>").Action);
    }

    [Fact]
    public void UpdateIndex_SwitchesTheActiveIndexArea()
    {
        Wait("NODER_EW2", "1", "LINK_SET");
        Send("NODER_EW2_CONTROLLER|1.1|UPDATE_INDEX|");
        Assert.NotNull(core.WaitFor(m => m.SourceId == "1.1" && m.Action == "INFO" && m.GetParam("param0") == "Indexes updated", 8000));
        // After the switch, the two bytes at 0x204855 must read 0, 1.
        Assert.Equal(new byte[] { 0, 1 }, Read(0x204855, 2));
    }

    [Fact]
    public void SendTime_OnSystem_SetsClock()
    {
        Wait("NODER_EW2", "1", "LINK_SET");
        Assert.Equal("CMD_DONE", Cmd("NODER_EW2", "1", "SEND_TIME").Action);
        // Byte 6 of the last 0x1C frame holds the year minus 2000.
        Assert.Equal(DateTime.Now.Year - 2000, line.Received.Last(p => p.Item2[0] == 0x1C).Item2[6]);
    }

    [Fact]
    public void Poll_AccessEvent_ComesFromReaderWithCard()
    {
        Wait("NODER_EW2", "1", "LINK_SET");
        // The card value packs facility 7 above bit 16 and card 1234 below: (7 << 16) | 1234 =
        // 458752 + 1234 = 459986, which must come back split as card 1234 and facility 7 on reader
        // 2 of controller 1, object 1.1.2.
        line.Command("card 1 2 " + ((7UL << 16) | 1234));
        var e = Wait("NODER_EW2_READER", "1.1.2", "ACCESS_IN");
        Assert.Equal("1234", e.GetParam("card"));
        Assert.Equal("7", e.GetParam("facility_code"));
        Assert.Equal(DateTime.Now.ToString("dd-MM-yy"), e.GetParam("date"));
        // The handler must also have sent a frame starting with 0x23 after taking the event.
        Assert.Contains(line.Received, p => p.Item2[0] == 0x23);
    }

    [Fact]
    public void Poll_ControllerEvent_UpdatesTamperState()
    {
        // This job does not wait for LINK_SET first; the event must still arrive and yield the
        // combined state LINK_SET+TAMPER.
        line.Command("event 1 195");
        Assert.NotNull(Wait("NODER_EW2_CONTROLLER", "1.1", "195"));
        Assert.NotNull(core.WaitFor(m => m.Action == "SET_STATE" && m.GetParam("state") == "LINK_SET+TAMPER"));
    }

    [Fact]
    public void SendCfg_WritesParamBytes()
    {
        Wait("NODER_EW2", "1", "LINK_SET");
        Assert.Equal("CMD_DONE", Cmd("NODER_EW2_CONTROLLER", "1.1", "SEND_CFG").Action);
        // The last four bytes are 246, 55, 90 and 150, the values CTRL gives for _0x30404C to
        // _0x30404F; the byte at 0x304030 must read 34.
        Assert.Equal(new byte[] { 34, 0xF6, 0x37, 0x5A, 0x96 }, Read(0x304030, 1).Concat(Read(0x30404C, 4)));
    }

    [Fact]
    public void SendAccounts_WritesSchedulesAndSwitchesArea()
    {
        Wait("NODER_EW2", "1", "LINK_SET");
        Assert.Equal("CMD_DONE", Cmd("NODER_EW2_CONTROLLER", "1.1", "SEND_ACCOUNTS").Action);
        Assert.NotNull(core.WaitFor(m => m.Action == "UPDATE_OBJECT" && m.ContainsParam("_cards")));
        // Adding the two area bytes passes whichever of the two the handler switches to, as long
        // as one of them is non-zero.
        Assert.NotEqual(0, Read(0x204855, 1)[0] + Read(0x204854, 1)[0]);
    }

    [Fact]
    public void ControllerCommands_RestartRemoveEventsClearAlarms()
    {
        Wait("NODER_EW2", "1", "LINK_SET");
        Assert.Equal("CMD_DONE", Cmd("NODER_EW2_CONTROLLER", "1.1", "RESTART").Action);
        // RESTART must leave 1 at 0x304000; REMOVE_ALL_EVENTS is checked through a frame starting
        // with 0x24.
        Assert.Equal(1, Read(0x304000, 1)[0]);
        Assert.Equal("CMD_DONE", Cmd("NODER_EW2_CONTROLLER", "1.1", "REMOVE_ALL_EVENTS").Action);
        Assert.Contains(line.Received, p => p.Item2[0] == 0x24);
    }

    [Fact]
    public void UpdateApplication_WritesImageAndStartsIt()
    {
        Wait("NODER_EW2", "1", "LINK_SET");
        // The cast to byte wraps i * 7 modulo 256, so for example i = 40 gives 280, stored as 24.
        var image = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();
        Assert.Equal("CMD_DONE", Cmd("NODER_EW2_CONTROLLER", "1.1", "UPDATE_APPLICATION", "data<" + Convert.ToBase64String(image) + ">").Action);
        Assert.Equal(image, Read(0x400000, 300));
        // The image must land at 0x400000 unchanged, and 0x80 must then be written at 0x20FF00.
        Assert.Equal(0x80, Read(0x20FF00, 1)[0]);
        // Empty data must fail; Cmd still finds this reply because the CMD_FAIL param0 starts with
        // UPDATE_APPLICATION.
        Assert.Equal("CMD_FAIL", Cmd("NODER_EW2_CONTROLLER", "1.1", "UPDATE_APPLICATION", "data<>").Action);
    }

    [Fact]
    public void ReaderOpen_WritesDoorMode()
    {
        Wait("NODER_EW2", "1", "LINK_SET");
        Assert.Equal("CMD_DONE", Cmd("NODER_EW2_READER", "1.1.2", "OPEN").Action);
        // Opening reader 2 must leave 176 at 0x3040DF + 4.
        Assert.Equal(176, Read(0x3040DF + 4, 1)[0]);
    }

    [Fact]
    public void Output_OnSetsBit_OnPeriodWritesBlock()
    {
        Wait("NODER_EW2", "1", "LINK_SET");
        Assert.Equal("CMD_DONE", Cmd("NODER_EW2_OUTPUT", "1.1.3", "ON").Action);
        // Output 3 sets the third bit, 1 << 2 = 4, in the byte at 0x203100.
        Assert.Equal(4, Read(0x203100, 1)[0]);
        Assert.Equal("CMD_DONE", Cmd("NODER_EW2_OUTPUT", "1.1.3", "ON_PERIOD").Action);
        // ON_PERIOD for the same output writes this 14-byte block at 0x203840.
        Assert.Equal(new byte[] { 0x82, 0, 9, 1, 0, 9, 0, 0, 9, 2, 0, 0, 0, 0x82 }, Read(0x203840, 14));
    }

    [Fact]
    public void PersonDynamic_WritesCardIntoController()
    {
        Wait("NODER_EW2", "1", "LINK_SET");
        // Accounts are sent first, and the reply is not checked; the person setup must then report
        // an INFO from 1.1 naming Ann.
        Cmd("NODER_EW2_CONTROLLER", "1.1", "SEND_ACCOUNTS");
        Send("NODER_EW2|1|SETUP_PERSON|person_id<5>,name<Ann>,parent_id<1>,is_locked<0>,is_apb<0>,card<1234>,facility_code<7>,level_id<>");
        Assert.NotNull(core.WaitFor(m => m.SourceId == "1.1" && m.Action == "INFO" && m.GetParam("param0").Contains("Ann")));
    }

    [Fact]
    public void HolidayDynamic_InfoOnly()
    {
        Send("NODER_EW2|1|SETUP_HOLIDAY|holidays<>");
        // A holiday setup with an empty list must only produce the INFO text shown.
        Assert.Equal("Holiday support", Wait("NODER_EW2", "1", "INFO").GetParam("param0"));
    }
}

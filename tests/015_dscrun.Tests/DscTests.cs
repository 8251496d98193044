/*
 * Tests the DSC panel driver in two ways. DscJobs feeds text messages into a Root built with
 * Program's private child factory and plays the panel over a SerialPair on port 3. DscRules calls
 * Messager and DSCTreeBase statics directly. Each DscJobs instance clears the static UsingIDs and
 * PortWorker, then creates root 1 with partition 1.1 and zone 1.1.1, so every test starts from the
 * same tree. Panel writes a packet with its checksum and CRLF, and Sees reads the driver's packets
 * line by line until one starts with a given prefix.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using dsc.run;
using dsc.run.Devices;
using dsc.run.Notices;
using ITV.Misc;
using SharpUtils;
using Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs through Root as DebugForm joins it: Msg in through OnMessage, panel packets over a pty pair (needs LD_PRELOAD, see README).
public class DscJobs : IDisposable
{
    readonly CollectingSender core = new CollectingSender();
    readonly Root root;
    /// <summary>
    /// Set only by Connect; tests that never connect leave it null.
    /// </summary>
    SerialPair panel;

    public DscJobs()
    {
        // These statics persist across tests in the process, so they are reset before the tree is
        // built.
        DSCTreeBase.UsingIDs.Clear();
        typeof(DSCTreeBase).GetField("PortWorker", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); // as in a new process
        var create = typeof(Program).GetMethod("createDelegate", BindingFlags.NonPublic | BindingFlags.Static);
        root = new Root("1", (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate), create)) { MessageSender = core };
        // port<3> matches SerialPair(3) and the COM3 messages.
        Send("DSC|1|INIT|port<3>,password<1234>");
        Send("DSC_PARTITION|1.1|INIT|parent_type<DSC>,parent_id<1>,partition_number<1>");
        Send("DSC_ZONE|1.1.1|INIT|parent_type<DSC_PARTITION>,parent_id<1.1>,zone_number<1>");
    }

    public void Dispose()
    {
        // Without a panel the driver opened no port, so release is skipped; the test that builds
        // its own link releases the root in its finally.
        if (panel == null) return;
        root.Release();
        panel.Dispose();
    }

    /// <summary>
    /// Runs on the test thread, so anything done synchronously is in Sent when Send returns.
    /// </summary>
    void Send(string text) { Msg m = new Msg(text); root.OnMessage(ref m); }

    /// <summary>
    /// A wait of 0 ms is used where the message is already sent by a synchronous step.
    /// </summary>
    Msg Wait(string id, string action, int ms = 15000) { return core.WaitFor(m => m.SourceId == id && m.Action == action, ms); }

    // The state follows its event: wait for it rather than read the last one.
    Msg WaitState(string id, string state) { return core.WaitFor(m => m.Action == "SET_STATE" && m.GetParam("objid") == id && m.GetParam("state") == state); }

    /// <summary>
    /// Reads the last SET_STATE without waiting, so it is only used right after synchronous steps.
    /// </summary>
    string State(string id) { return core.Sent.Last(m => m.Action == "SET_STATE" && m.GetParam("objid") == id).GetParam("state"); }

    void Connect()
    {
        // The pair exists before INITS_PASSED, so the port the driver opens is there.
        panel = new SerialPair(3);
        Send("DSC|1|INITS_PASSED|");
    }

    /// <summary>
    /// Checksum is the character sum cut to a byte, as two uppercase hex digits; "000" sums to 144,
    /// hex 90, giving "00090".
    /// </summary>
    void Panel(string p) { panel.Write(Encoding.ASCII.GetBytes(p + ((byte)p.Sum(c => c)).ToString("X2") + "\r\n")); }

    // Reads the driver's packets until one starts with the given text.
    bool Sees(string start)
    {
        var text = new StringBuilder();
        // Five seconds in all, each read waiting up to 500 ms; a null read adds nothing.
        for (DateTime end = DateTime.Now.AddSeconds(5); DateTime.Now < end;)
        {
            byte? b = panel.Read(500);
            if (b != null) text.Append((char)b);
            if (text.ToString().EndsWith("\r\n") && text.ToString().StartsWith(start)) return true;
            // A complete line that does not match is dropped, and a partial line is kept for the
            // next bytes.
            if (text.ToString().EndsWith("\r\n")) text.Clear();
        }
        return false;
    }

    [Fact]
    public void Init_AsksCheckInits()
    {
        Assert.NotNull(Wait("1", "CHECK_INITS", 0));
        Send("DSC|1|SET_PARAMS|port<4>,password<1234>"); // before INITS_PASSED: no port yet
    }

    [Fact]
    public void InitsPassed_PollAckedRestoresLinkAndAsksStatusAndLabels()
    {
        Connect();
        // The port opens, the driver polls, and the panel's ack must restore the link and bring
        // two requests.
        Assert.Equal("COM3 Opened", Wait("1", "SYSTEM_MESSAGE").GetParam("param0"));
        Assert.True(Sees("00090"));
        Panel("500000");
        Assert.NotNull(Wait("1", "CONNECTION_RESTORED_TRIG"));
        Assert.True(Sees("00191") && Sees("00292"));
    }

    [Fact]
    public void AckOfAnotherCommand_DoesNotKeepLink_ChildrenLoseIt()
    {
        Connect();
        // An ack for another command does not count; the loss reaches the zone.
        Panel("500001");
        Assert.NotNull(Wait("1", "CONNECTION_LOSS_TRIG"));
        Assert.Equal("CONNECTION_LOSS", State("1.1.1"));
    }

    [Fact]
    public void StandInPanel_AnswersStatusWithZoneAndPartitionStates()
    {
        // Climbs from the base directory to the solution root to find the panel build.
        string dir = Path.Combine(Path.GetTempPath(), "dsc-" + Guid.NewGuid().ToString("N")), repo = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "QuadeDor.sln"))) repo = Path.GetDirectoryName(repo.TrimEnd('/'));
        Environment.CurrentDirectory = Directory.CreateDirectory(dir).FullName;
        // socat's link names are relative, so COM3 and panel appear in the fresh temp directory.
        Process socat = Process.Start("socat", "pty,raw,echo=0,link=COM3 pty,raw,echo=0,link=panel"), stand = null;
        try
        {
            // Up to 100 checks 50 ms apart for the panel link.
            for (int i = 0; i < 100 && !File.Exists("panel"); i++) System.Threading.Thread.Sleep(50);
            stand = Process.Start(new ProcessStartInfo("mono", Path.Combine(repo, "stubs/DscPanel/bin/Debug/net48/DscPanel.exe") + " panel") { UseShellExecute = false, RedirectStandardInput = true });
            Send("DSC|1|INITS_PASSED|");
            // The partition's READY may take up to 10 s; the zone's RESTORED must be in by then.
            Assert.NotNull(core.WaitFor(m => m.GetParam("objid") == "1.1" && m.GetParam("state") == "READY", 10000));
            Assert.NotNull(core.WaitFor(m => m.GetParam("objid") == "1.1.1" && m.GetParam("state") == "RESTORED", 0));
        }
        finally
        {
            root.Release();
            stand?.Kill();
            socat.Kill();
        }
    }

    [Fact]
    public void ConfigPassed_AsksStatusAndLabels()
    {
        Connect();
        Send("DSC|1|CONFIG_PASSED|");
        Assert.True(Sees("00191") && Sees("00292"));
    }

    [Fact]
    public void ReadConfig_CreatesMissingDeletesStale()
    {
        // Zone 1.1.2 with zone_number 7 is not in the file, so it must be deleted.
        Send("DSC_ZONE|1.1.2|INIT|parent_type<DSC_PARTITION>,parent_id<1.1>,zone_number<7>");
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "<DocumentElement><Zones><Zone>1</Zone><Partitions>1</Partitions></Zones><Zones><Zone>2</Zone><Partitions>2</Partitions></Zones></DocumentElement>");
        Send("DSC|1|READ_CONFIG|filename<" + file + ">");
        var created = core.Sent.Where(m => m.Action == "CREATE_OBJECT").Select(m => m.GetParam("objtype") + " " + m.GetParam("objid") + " " + m.GetParam("parent_id"));
        // Of the eight creates, the first two are partition 1.2 and zone 1.2.1 under it.
        Assert.Equal(new[] { "DSC_PARTITION 1.2 1", "DSC_ZONE 1.2.1 1.2" }, created.Take(2));
        Assert.Equal(8, created.Count());
        Assert.Equal("1.1.2", core.Sent.Single(m => m.Action == "DELETE_OBJECT").GetParam("objid"));
        Assert.NotNull(Wait("1", "CONFIG_FILE_LOADED", 0));
        Assert.NotNull(Wait("1", "CHECK_CONFIG", 0));
        // A missing file yields CONFIG_FILE_FAIL.
        Send("DSC|1|READ_CONFIG|filename<" + file + ".none>");
        Assert.NotNull(Wait("1", "CONFIG_FILE_FAIL", 0));
    }

    [Fact]
    public void Emulate_SendsKeyAlarms()
    {
        Connect();
        Send("DSC|1|EMULATE_FIRE|");
        Send("DSC|1|EMULATE_AMBULANCE|");
        Send("DSC|1|EMULATE_PANIC|");
        Assert.True(Sees("0601C7") && Sees("0602C8") && Sees("0603C9"));
    }

    [Fact]
    public void Acknowledge_DropsRestoredAlarmAndReportsOperator()
    {
        var partition = root.FindFirstChild<Partition>(p => p.Number == 1);
        // States set straight on the partition are joined with | in the reported state.
        partition.ProcessingState(new State("IN_ALARM", TypeOfStates.ON, true));
        partition.ProcessingState(new State("READY", TypeOfStates.TRIG));
        Assert.Equal("IN_ALARM|READY", State("1.1"));
        Send("DSC_PARTITION|1.1|ACKNOWLEDGE|operator<Ivanov>");
        // Acknowledging drops IN_ALARM and keeps READY, and the operator is reported in two
        // params.
        Assert.Equal("READY", State("1.1"));
        Msg ack = Wait("1.1", "ACKNOWLEDGED", 0);
        Assert.Equal("Operator Ivanov", ack.GetParam("param0") + " " + ack.GetParam("param1"));
    }

    [Fact]
    public void PartitionArm_SendsCommandWithPaddedCode()
    {
        Connect();
        Send("DSC_PARTITION|1.1|ARM_AWAY|");
        Send("DSC_PARTITION|1.1|ARM_WITH_CODE|");
        Send("DSC_PARTITION|1.1|DISARM_WITH_CODE|");
        // The password 1234 is padded to six digits as 123400.
        Assert.True(Sees("0301C4") && Sees("0331123400F1") && Sees("0401123400EF"));
    }

    [Fact]
    public void PartitionOutputControl_SendsCommandOutput()
    {
        Connect();
        Send("DSC_PARTITION|1.1|OUTPUT_CONTROL_2|");
        Assert.True(Sees("02012F5"));
    }

    [Fact]
    public void RootPanelEvents_BecomeEventsAndStates()
    {
        Connect();
        Panel("621");
        Assert.NotNull(Wait("1", "KEY_F_ALARM_ON"));
        Assert.NotNull(WaitState("1", "CONNECTION_RESTORED|KEY_F_ALARM"));
        Panel("502017");
        Assert.Equal("System error Keypad bus busy in installer mode", Wait("1", "SYSTEM_ERROR").GetParam("param0"));
    }

    [Fact]
    public void PartitionPanelEvents_BecomeTriggersAndEvents()
    {
        Connect();
        Panel("65210");
        Assert.Equal("Mode Away", Wait("1.1", "ARMED_TRIG").GetParam("param0"));
        Assert.NotNull(WaitState("1.1", "ARMED|AWAY"));
        Panel("70010005");
        Assert.Equal("User Code 5", Wait("1.1", "USER_CLOSING").GetParam("param0"));
    }

    [Fact]
    public void ZonePanelEvents_AlarmLabelAndVersion()
    {
        Connect();
        Panel("6011001");
        Assert.NotNull(Wait("1.1.1", "ALARM_ON"));
        Panel("570001Front door    ");
        Assert.NotNull(core.WaitFor(m => m.Action == "UPDATE_OBJECT" && m.GetParam("name") == "Front door [1.1.1]"));
        Panel("908010203");
        Assert.NotNull(core.WaitFor(m => m.GetParam("firmware_version") == "1.2.3"));
    }

    [Fact]
    public void Housekeeping_TimeCodeAndPortChange()
    {
        Connect();
        Panel("5500101010120");
        Assert.True(Sees("010"));
        Panel("90010");
        // The driver answers with the password padded to 123400.
        Assert.True(Sees("200123400BC"));
        Send("DSC|1|SET_PARAMS|port<4>,password<1234>");
        // Changing the port closes COM3.
        Assert.NotNull(core.WaitFor(m => m.GetParam("param0") == "COM3 Closed"));
    }
}

public class DscRules
{
    [Fact]
    public void Parse_DropsBadChecksumAndShortPackets()
    {
        int n = 0;
        // Counts key F alarm events produced by parsing.
        var messager = new Messager { KeyFAlarmEvent = () => n++ };
        // '6', '2' and '1' sum to 153, hex 99, so only "62199" passes; "62198" fails its checksum
        // and "621" is too short.
        messager.Parse("62199");
        messager.Parse("62198");
        messager.Parse("621");
        Assert.Equal(1, n);
    }

    [Fact]
    public void Code_IsPaddedOrCutToSixDigits()
    {
        // Eight digits are cut to six: 123456.
        Assert.Equal("0331123456FC\r\n", Messager.GeneratePartitionControl(1, dsc.run.Protocol.IT100.PartitionCommand.ARM_WITH_CODE, "12345678"));
    }

    [Fact]
    public void SetTemperature_SendsTheTemperatureChangeCommand()
    {
        // The temperature goes out as three digits, 072.
        Assert.Equal("09611=072D7\r\n", Messager.GenerateSetTemperature(1, dsc.run.Protocol.IT100.TermostatType.H, 72));
    }

    [Fact]
    public void GetFreeId_TakesFirstFreeUpTo64()
    {
        DSCTreeBase.UsingIDs.Clear();
        DSCTreeBase.UsingIDs.Add("5.1");
        // With 5.1 taken, the first free id is 5.2.
        Assert.Equal("5.2", DSCTreeBase.GetFreeId("5"));
        // Each call takes its id, so 5.3 to 5.64 fill up the range and the next call returns "".
        for (int i = 3; i <= 64; i++) DSCTreeBase.GetFreeId("5");
        Assert.Equal("", DSCTreeBase.GetFreeId("5"));
    }
}

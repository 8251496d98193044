/*
 * Tests run Intrepid3 driver objects as the diagnostics program builds them. Msg lines go in
 * through OnMessage and replies are collected by a CollectingSender, while a thread plays the
 * panel on a serial pair. Serve reads each request frame, records it as "address:command:data",
 * and answers from the types and answers tables, so a test changes what the driver sees by editing
 * those tables. A static constructor runs the PerformanceForm on its own message-loop thread
 * before any test, and Intrepid3Rules checks packet building and parsing against the same Reply
 * frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ITV.Misc;
using QuadeDor;
using SharpUtils;
using Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs through Intrepid3 as DebugForm joins it: Msg in through OnMessage, a panel answering on a pty pair (needs LD_PRELOAD, see README).
public class Intrepid3Jobs : IDisposable
{
    static PerformanceForm Form;
    /// <summary>
    /// Binds the program's private static createDelegate, which root uses to create child objects.
    /// </summary>
    static readonly CreateChildDelegate Creator = (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate),
        typeof(Program).GetMethod("createDelegate", BindingFlags.NonPublic | BindingFlags.Static));

    // The diagnostics window as Main makes it, with a message loop of its own for the devices' Invoke.
    static Intrepid3Jobs()
    {
        var ready = new ManualResetEvent(false);
        PerformanceForm form = null;
        // Reading Handle creates the window on this thread, so Invoke calls from devices run on
        // its message loop. The event makes the constructor wait until the handle exists.
        new Thread(() => { form = new PerformanceForm(); form.Handle.ToString(); ready.Set(); Application.Run(); }) { IsBackground = true }.Start();
        ready.WaitOne();
        Form = form;
        // The program looks up the form through this private static property, so it is set by
        // reflection.
        typeof(Program).GetProperty("PerformanceFormInst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Form, null);
    }

    /// <summary>
    /// Numbered 3 to match the _port&lt;3&gt; that every root INIT sends.
    /// </summary>
    readonly SerialPair line = new SerialPair(3);
    readonly CollectingSender core = new CollectingSender();
    readonly Intrepid3 root;
    volatile bool done;
    /// <summary>
    /// When set to a pair, Serve still records that pair's requests but never answers them.
    /// </summary>
    SerialPair mute;
    // What the panel plays: address -> poll type, and the answer to that poll; every request it got.
    readonly Dictionary<byte, ushort> types = new Dictionary<byte, ushort>();
    readonly Dictionary<byte, byte[]> answers = new Dictionary<byte, byte[]>();
    readonly List<string> requests = new List<string>();

    public Intrepid3Jobs()
    {
        // Runs on a separate thread and answers until done is set.
        root = new Intrepid3("1", Creator) { MessageSender = core };
        new Thread(() => Serve(line)) { IsBackground = true }.Start();
    }

    /// <summary>
    /// Release comes first, then done stops Serve within one 500 ms read timeout, and only then is
    /// the pair closed.
    /// </summary>
    public void Dispose() { root.Release(); done = true; line.Dispose(); }

    /// <summary>
    /// Test calls into OnMessage run under root's lock, one message at a time.
    /// </summary>
    void Send(string text) { Msg m = new Msg(text); lock (root) root.OnMessage(ref m); }

    Msg Wait(string text, int ms = 15000) { return core.WaitFor(m => m.ToString().Contains(text), ms); }

    internal static byte[] Reply(byte src, ushort cmd, params byte[] data)
    {
        // Layout: four 0xFF, two 0xFE, source, 0, a length of data plus 8, a two-byte command, the
        // data, then a two-byte checksum.
        var f = new List<byte> { 0xFF, 0xFF, 0xFF, 0xFF, 0xFE, 0xFE, src, 0, (byte)(data.Length + 8), (byte)(cmd >> 8), (byte)cmd };
        f.AddRange(data);
        // The checksum is the complement of the sum from index 5 onward. Example: Reply(5, 0x100,
        // 7, 8) sums 0xFE+5+0+10+1+0+7+8 = 285 (0x11D), giving 0xFEE2.
        ushort crc = (ushort)~f.Skip(5).Sum(b => b);
        f.Add((byte)(crc >> 8)); f.Add((byte)crc);
        return f.ToArray();
    }

    void Serve(SerialPair pair)
    {
        while (!done)
            try
            {
                // A timeout returns null and fails the 0xFF test, so the loop can check done
                // again.
                byte? first = pair.Read(500);
                if (first != 0xFF) continue;
                // Ten more reads give eleven header bytes. A null read fails at .Value with
                // InvalidOperationException, which the catch below treats as a short read.
                byte?[] head = new[] { first }.Concat(Enumerable.Range(0, 10).Select(i => pair.Read())).ToArray();
                byte dst = head[5].Value; ushort cmd = (ushort)(head[9] << 8 | head[10]);
                // Reads length minus 6 bytes and keeps length minus 8, dropping the checksum.
                // Example: length 9 reads 3 and keeps 1, as in the request "8:300:04".
                byte[] data = Enumerable.Range(0, head[8].Value - 6).Select(i => pair.Read().Value).Take(head[8].Value - 8).ToArray();
                lock (requests) requests.Add(string.Format("{0}:{1:X}:{2}", dst, cmd, BitConverter.ToString(data)));
                ushort type;
                if (pair == mute || !types.TryGetValue(dst, out type)) continue;
                // Command 6 answers with the poll type, six bytes shown as _physical_address
                // 010203040506, and a name of 'D' plus the address digit (D5 for address 5).
                if (cmd == 6) pair.Write(Reply(dst, 6, (byte)(type >> 8), (byte)type, 1, 2, 3, 4, 5, 6, (byte)'D', (byte)('0' + dst), 0));
                else if (cmd == type) pair.Write(Reply(dst, cmd, answers[dst]));
                else if (cmd == 8) pair.Write(Reply(dst, 8, 3, 15, 24, 5, 10, 30, 0));
            }
            // A short read, or an answer written after the pair was closed (its socat ended): the next request.
            catch (Exception e) when (e is InvalidOperationException || e is System.IO.IOException || e is ObjectDisposedException) { }
    }

    /// <summary>
    /// The answer starts as size zero bytes; tests then set single bytes to produce states. Every
    /// call also re-sends the root INIT.
    /// </summary>
    void Device(string type, byte addr, ushort poll, int size, string extra = "")
    {
        types[addr] = poll;
        answers[addr] = new byte[size];
        Send("INTREPID3|1|INIT|_port<3>");
        Send(string.Format("{0}|{1}|INIT|parent_type<INTREPID3>,parent_id<1>,_address<{1}>,name<{0}{1}>{2}", type, addr, extra));
        Assert.NotNull(Wait(type + "|" + addr + "|SYSTEM_MESSAGE|param0<Initialized>"));
    }

    void Child(string type, string id, string parentType, byte parent, string extra)
    {
        Send(string.Format("{0}|{1}|INIT|parent_type<{2}>,parent_id<{3}>,_address<{3}>{4}", type, id, parentType, parent, extra));
    }

    [Fact]
    public void Pm_LinkCheckThenPoll_GivesDeviceInfoThenTamperAndTrap()
    {
        Device("INTREPID3_PM", 5, 0x100, 57);
        // The Initialized message carries the address, physical address and name taken from the
        // command 6 answer.
        Assert.Equal("5|010203040506|D5", string.Join("|", new[] { "_address", "_physical_address", "name" }.Select(Wait("Initialized").GetParam)));
        // Changed after Initialized, so the next poll reads the new byte.
        answers[5][55] = 0x0C;
        Assert.NotNull(Wait("CORE||SET_STATE|state<TAMPER+TRAP>,objtype<INTREPID3_PM>,objid<5>"));
        Assert.NotNull(Wait("INTREPID3_PM|5|TRAP_ALARM"));
    }

    [Fact]
    public void LinkCheck_WrongDeviceType_GivesInvalid_Silence_GivesLost()
    {
        // Address 4 answers as type 0x200 while an A-module polls with 0x400 elsewhere, so it is
        // reported invalid. Address 9 has no type at all, so it never answers and is lost.
        types[4] = 0x200;
        Send("INTREPID3|1|INIT|_port<3>");
        Send("INTREPID3_AMODULE|4|INIT|parent_type<INTREPID3>,parent_id<1>,_address<4>");
        Send("INTREPID3_330|9|INIT|parent_type<INTREPID3>,parent_id<1>,_address<9>");
        Assert.NotNull(Wait("SET_STATE|state<INVALID>,objtype<INTREPID3_AMODULE>"));
        Assert.NotNull(Wait("INTREPID3_330|9|LOST"));
        Assert.NotNull(Wait("SET_STATE|state<LOST>,objtype<INTREPID3_330>"));
    }

    [Fact]
    public void Device330_GetDt_AsksClockAndReportsTime()
    {
        Device("INTREPID3_330", 7, 0x600, 1);
        Send("INTREPID3_330|7|GET_DT|");
        // The fixed command 8 answer in Serve is what this time is read from.
        Assert.Contains("10:30:00", Wait("Device time").GetParam("param0"));
    }

    [Fact]
    public void Unarmed_GivesUnarmedEventAndState()
    {
        Device("INTREPID3_AMODULE", 4, 0x400, 3);
        Send("INTREPID3_AMODULE|4|UNARMED|param0<guard>");
        Assert.NotNull(Wait("INTREPID3_AMODULE|4|UNARMED|param0<guard>"));
        Assert.NotNull(Wait("state<UNARMED>,objtype<INTREPID3_AMODULE>"));
    }

    [Fact]
    public void Alarm330_GivesAlarm_ProcessAlarmDeletesPoints()
    {
        Device("INTREPID3_330", 7, 0x600, 1);
        // Replaces the zeroed answer after Initialized, so a later poll reports the alarm.
        answers[7] = new byte[] { 1 };
        Assert.NotNull(Wait("state<ALARM>,objtype<INTREPID3_330>"));
        Send("INTREPID3_330|7|PROCESS_ALARM|param0<seen>");
        Assert.NotNull(Wait("INTREPID3_330|7|DEL_ALL_AP|all_params_to_map<1>,param0<seen>"));
    }

    [Fact]
    public void AinInput_AlarmBit_GivesAlarm()
    {
        Device("INTREPID3_AMODULE", 4, 0x400, 3);
        Child("INTREPID3_AIN", "41", "INTREPID3_AMODULE", 4, ",_number<9>");
        answers[4] = new byte[] { 0, 2, 0 };
        Assert.NotNull(Wait("state<ALARM>,objtype<INTREPID3_AIN>,objid<41>"));
    }

    [Fact]
    public void RelayOn_GoesOutWithPoll_ModuleStatusUpdatesCore()
    {
        Device("INTREPID3_RMODULE8", 8, 0x300, 2, ",_relay_status<0>");
        Child("INTREPID3_ROUT8", "82", "INTREPID3_RMODULE8", 8, ",_number<2>");
        Send("INTREPID3_ROUT8|82|ON|");
        // The relay command goes out inside a poll to address 8 carrying one data byte.
        Assert.True(SpinWait.SpinUntil(() => { lock (requests) return requests.Contains("8:300:04"); }, 3000));
        answers[8] = new byte[] { 5, 0 };
        // The longer wait allows for the poll cycle before the new relay status is read.
        Assert.NotNull(Wait("UPDATE_OBJECT|_relay_status<5>,objtype<INTREPID3_RMODULE8>,objid<8>", 9000));
    }

    [Fact]
    public void PmSegment_CellAlarm_GivesAlarmPoint_ProcessAlarmDeletesPoints()
    {
        Device("INTREPID3_PM", 5, 0x100, 57);
        Child("INTREPID3_PM_LINE", "51", "INTREPID3_PM", 5, ",_number<1>");
        Child("INTREPID3_PM_CS", "511", "INTREPID3_PM_LINE", 51, ",_number<1>,_start<10>,_end<20>,_line<1>");
        answers[5][27 + 1] = 0x10;
        Msg point = Wait("INTREPID3_PM_CS|511|SET_ALARM_POINT");
        Assert.Equal("B|12|255:0:0|Side B, cell 12, 13.2 m Alarm", string.Join("|", new[] { "side", "cell_number", "color", "param0" }.Select(point.GetParam)));
        // A 1500 ms wait for a message with an empty action must time out.
        Assert.Null(Wait("INTREPID3_PM_CS|511||", 1500)); // no event without an action
        Send("INTREPID3_PM_CS|511|PROCESS_ALARM|param0<seen>");
        Assert.NotNull(Wait("INTREPID3_PM_CS|511|DEL_ALL_AP|all_params_to_map<1>,param0<seen>"));
    }

    [Fact]
    public void MtpSegmentWithAim_AlarmsOnlyWhileAimInAlarm()
    {
        Device("INTREPID3_MTP", 6, 0x500, 37);
        Child("INTREPID3_MTP_LINE", "61", "INTREPID3_MTP", 6, ",_number<0>");
        Child("INTREPID3_MTP_CS", "611", "INTREPID3_MTP_LINE", 61, ",_number<1>,_start<0>,_end<10>,_line<0>,_aim_id<77>");
        answers[6][0] = 1;
        // The cell bit alone is not enough while the linked aim is not in alarm.
        Assert.Null(Wait("SET_ALARM_POINT", 1500));
        Send("INTREPID3_MTP_CS|611|AIM_ALARM|_aim_id<77>");
        Assert.Equal("0", Wait("INTREPID3_MTP_CS|611|SET_ALARM_POINT").GetParam("cell_number"));
    }

    [Fact]
    public void ExtAlarmMode_MakesFalseAlarms_ExtAlarmGivesEvent()
    {
        Device("INTREPID3_MTP", 6, 0x500, 37);
        Child("INTREPID3_MTP_LINE", "61", "INTREPID3_MTP", 6, ",_number<0>");
        Child("INTREPID3_MTP_CS", "612", "INTREPID3_MTP_LINE", 61, ",_number<1>,_start<0>,_end<10>,_line<0>");
        Send("INTREPID3_MTP_CS|612|ENABLE_EXT_ALARM_MODE|");
        Assert.NotNull(Wait("INTREPID3_MTP_CS|612|SYSTEM_MESSAGE|param0<External alarm mode is enabled>"));
        answers[6][1] = 1;
        // In external alarm mode the cell bit gives FALSE_ALARM instead of an alarm point.
        Assert.Equal("8", Wait("INTREPID3_MTP_CS|612|FALSE_ALARM").GetParam("cell_number"));
        Send("INTREPID3_MTP_CS|612|ENABLE_EXT_ALARM|");
        Assert.NotNull(Wait("INTREPID3_MTP_CS|612|EXT_ALARM|"));
    }

    [Fact]
    public void PmLine_CableBit_GivesCableFault()
    {
        Device("INTREPID3_PM", 5, 0x100, 57);
        Child("INTREPID3_PM_LINE", "50", "INTREPID3_PM", 5, ",_number<0>");
        answers[5][55] = 1;
        Assert.NotNull(Wait("INTREPID3_PM_LINE|50|CABLE_FAULT"));
    }

    [Fact]
    public void Search_CreatesDeviceFoundAtNewAddress()
    {
        // Only address 4 answers within the 3..4 search range, so exactly one device is found.
        types[4] = 0x500;
        Send("INTREPID3|1|INIT|_port<3>,_find_begin<3>,_find_end<4>");
        Send("INTREPID3|1|SEARCH_BEGIN|");
        Assert.NotNull(Wait("INTREPID3|1|SEARCH_END|param0<Devices found: 1>"));
        // Skips the first message the core got; the next four are the search start, progress 0 and
        // 100, and the object created for address 4 with an empty objid.
        Assert.Equal(new[] { "SEARCH_BEGIN|", "PROGRESS|progress<0>", "PROGRESS|progress<100>",
            "CREATE_OBJECT|_address<4>,_physical_address<010203040506>,name<D4>,_device_name<D4>,objtype<INTREPID3_MTP>,objid<>,parent_id<1>" },
            core.Sent.Skip(1).Take(4).Select(m => m.Action + "|" + string.Join(",", m.Select(p => p.Key + "<" + p.Value + ">"))));
    }

    [Fact]
    public void Ports_PrimaryOpened_MissingBackupFailed()
    {
        // No pair numbered 9 exists, so the backup fails with a non-empty reason while port 3
        // opens.
        Send("INTREPID3|1|INIT|_port<3>,_backup_port<9>");
        Assert.NotNull(Wait("INTREPID3|1|PORT_OPENED|"));
        Assert.NotEmpty(Wait("INTREPID3|1|BACKUP_FAILED").GetParam("param0"));
    }

    [Fact]
    public void LineGoneDuringPolling_GivesPortFailed()
    {
        Device("INTREPID3_330", 7, 0x600, 1);
        // Closing the pair while polling runs ends the line under the driver.
        line.Dispose();
        Assert.NotNull(Wait("INTREPID3|1|PORT_FAILED|"));
    }

    [Fact]
    public void SilentPrimary_UnitMovesToBackup()
    {
        using (var backup = new SerialPair(4))
        {
            // Links line's COM3 into the working directory.
            Process.Start("ln", string.Format("-s {0}/COM3 COM3", line.Folder)).WaitForExit();
            types[7] = 0x600;
            answers[7] = new byte[1];
            // The primary still records requests but stays silent, so the unit is reached only
            // through backup pair 4, which its own Serve thread answers.
            mute = line;
            new Thread(() => Serve(backup)) { IsBackground = true }.Start();
            Send("INTREPID3|1|INIT|_port<3>,_backup_port<4>");
            Send("INTREPID3_330|7|INIT|parent_type<INTREPID3>,parent_id<1>,_address<7>");
            Assert.NotNull(Wait("INTREPID3_330|7|SYSTEM_MESSAGE|param0<Initialized>"));
            Assert.NotNull(Wait("INTREPID3|1|BACKUP_OPENED|"));
        }
    }
}

public class Intrepid3Rules
{
    [Fact]
    public void Packet_PacksAndParsesBack_BadCrcRejected()
    {
        byte[] frame = Intrepid3Jobs.Reply(5, 0x100, 7, 8);
        IntrepidPacket p = IntrepidUtils.ParsePacket(ref frame);
        // Command 0x100 reads back as 256, along with the source and the two data bytes.
        Assert.Equal("256|5|07-08", p.PacketCommand + "|" + p.PacketSource + "|" + BitConverter.ToString(p.PacketUserData.ToArray()));
        // Raises the second data byte from 8 to 9, so the checksum no longer matches.
        frame[12]++;
        Assert.Throws<IntrepidUtils.BadParseData>(() => IntrepidUtils.ParsePacket(ref frame));
    }
}

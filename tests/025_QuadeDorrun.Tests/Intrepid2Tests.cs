/*
 * Drives an Intrepid2 driver the way the host does. Text messages go in through OnMessage, and
 * everything the driver sends is caught by a CollectingSender. The serial unit is played by the
 * test on port 3 through a SerialPair: the driver's 13-byte frames are read back and answered with
 * IntrepidPaket replies. Each Intrepid2Jobs test starts after a root INIT made in the constructor,
 * then sends a track INIT, exchanges frames and ends with Release before the pair is disposed.
 * Intrepid2Rules checks packet splitting, a missing port and reply-size checks without a live
 * unit.
 */
using System;
using System.Linq;
using System.Text;
using ITV.Misc;
using QuadeDor.run;
using Tests.Shared;
using Xunit;

// Jobs through Intrepid2 as DebugForm joins it: Msg in through OnMessage, unit frames over a pty pair (needs LD_PRELOAD, see README).
public class Intrepid2Jobs : IDisposable
{
    /// <summary>
    /// Expected first frame after the root INIT, compared as byte? so it lines up with what Frame
    /// returns.
    /// </summary>
    static readonly byte[] NodeInfoRequest = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFE, 2, 0xFF, 0, 8, 0, 5, 0xFE, 0xF1 };
    /// <summary>
    /// Expected poll frame once a track child is initialised; it is 13 bytes long like
    /// NodeInfoRequest, which Frame relies on.
    /// </summary>
    static readonly byte[] PollRequest = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFE, 2, 0xFF, 0, 8, 1, 0, 0xFE, 0xF5 };

    /// <summary>
    /// The test reads and writes this end of the port 3 pair; the driver opens the other end by its
    /// port number.
    /// </summary>
    readonly SerialPair unit = new SerialPair(3);
    readonly CollectingSender core = new CollectingSender();
    readonly Intrepid2 driver;

    public Intrepid2Jobs()
    {
        // All outgoing messages go to core, so every assertion on events reads core.
        driver = new Intrepid2("1") { MessageSender = core };
        // Root INIT opens port 3 at once, so every test starts with the node-info frame already on
        // the line.
        Send("INTREPID2|1|INIT|_port<3>");
    }

    /// <summary>
    /// Release runs first, so the driver is done with its port before the pair behind it goes.
    /// </summary>
    public void Dispose() { driver.Release(); unit.Dispose(); }

    void Send(string text) { Msg m = new Msg(text); driver.OnMessage(ref m); }

    /// <summary>
    /// Reads exactly 13 bytes, the size of both request frames. Each read yields a byte?, so a byte
    /// that never came shows up in the compared sequence instead of passing silently.
    /// </summary>
    byte?[] Frame() { return Enumerable.Range(0, 13).Select(i => unit.Read()).ToArray(); }

    /// <summary>
    /// Packs cmd and data through IntrepidPaket into the bytes the unit would send.
    /// </summary>
    internal static byte[] Reply(ushort cmd, byte[] data) { return new IntrepidPaket(cmd, ref data).GetPackedBytes(); }

    /// <summary>
    /// Status reply, command 0x100 with 38 data bytes, in which bit number b sets byte b / 8, bit b
    /// % 8 from the low end. Example: bit 5 gives byte 0 = 0x20, and bit 0x120 (288) gives byte 36
    /// = 1.
    /// </summary>
    internal static byte[] Status(params int[] bits)
    {
        byte[] d = new byte[38];
        foreach (int b in bits) d[b / 8] |= (byte)(1 << (b % 8));
        return Reply(0x100, d);
    }

    Msg Wait(string action, int ms = 15000) { return core.WaitFor(m => m.Action == action, ms); }

    [Fact]
    public void RootInit_OpensPortAndAsksNodeInfo()
    {
        Assert.Equal(NodeInfoRequest.Cast<byte?>(), Frame());
    }

    [Fact]
    public void SetParams_ReopensOnNewPort_ElseCantOpenCom()
    {
        // Consumes the node-info frame of the first open, so the next Frame sees only what
        // follows.
        Frame();
        // Nothing is behind port 9, so the reopen fails and CantOpenCom carries a non-empty
        // param0.
        Send("INTREPID2|1|SET_PARAMS|_port<9>");
        Assert.NotEmpty(Wait("CantOpenCom").GetParam("param0"));
        // Back on port 3, a track INIT must still yield a poll, which shows the driver recovers
        // from the failed SET_PARAMS.
        Send("INTREPID2|1|SET_PARAMS|_port<3>");
        Send("INTREPID2_MICROTRACK|2|INIT|");
        Assert.Equal(PollRequest.Cast<byte?>(), Frame());
    }

    [Fact]
    public void TrackInit_StartsPolling()
    {
        Frame();
        Send("INTREPID2_MICROTRACK|2|INIT|");
        Assert.Equal(PollRequest.Cast<byte?>(), Frame());
    }

    [Fact]
    public void NodeInfoReply_GivesDiscoverStatus()
    {
        Send("INTREPID2_MICROTRACK|2|INIT|");
        // 0x4A data bytes is the size ProcessNodeInfo accepts; Processor_IgnoresRepliesOfWrongSize
        // shows that 0x49 gives nothing.
        byte[] d = new byte[0x4A];
        // As the assertion traces: byte 3 gives _device_type A (hex), byte 4 gives _device_id 7,
        // bytes 7 and 8 give _physical_address 1234, and bytes 9 to 72 hold the 64-character name.
        d[0] = 1; d[3] = 0x0A; d[4] = 7; d[7] = 0x12; d[8] = 0x34;
        Encoding.ASCII.GetBytes("MT".PadRight(64)).CopyTo(d, 9);
        unit.Write(Reply(5, d));
        Msg m = Wait("DISCOVER_STATUS");
        Assert.Equal(new[] { "A", "7", "1234", "MT".PadRight(64), "1" },
            new[] { "_device_type", "_device_id", "_physical_address", "_device_name", "_status" }.Select(m.GetParam));
        // The event is sent as the track child, not the root.
        Assert.Equal("INTREPID2_MICROTRACK|2", m.SourceType + "|" + m.SourceId);
    }

    [Fact]
    public void PollReplies_GiveAllCellsThenOnlyChanges()
    {
        Send("INTREPID2_MICROTRACK|2|INIT|");
        // Sets cell bit 5 and bit 0x120, which lies just past the 288 cells (0 to 287) and shows
        // as CABLE_A_ALARM below.
        unit.Write(Status(5, 0x120));
        Msg all = Wait("CELLS_STATUS");
        Assert.Equal(288, all.GetParamNames().Count());
        Assert.Equal("1", all.GetParam("cell_5"));
        Assert.NotNull(Wait("TOOL_INACTIVE"));
        // Skip(1) passes over CELLS_STATUS: the first status reports every flag and the tool state
        // once.
        Assert.Equal(new[] { "CABLE_A_ALARM", "CABLE_B_NORM", "TAMPER_NORM", "MTP_NORM", "TOOL_INACTIVE" }, core.Sent.Skip(1).Select(m => m.Action));
        core.Clear();
        // Cell 9 is set, bit 0x120 is cleared and 0x122 (byte 36, bit 2) is set; only the changes
        // are sent.
        unit.Write(Status(5, 9, 0x122));
        Assert.NotNull(Wait("TAMPER_ALARM"));
        // Substring(23) cuts the common "INTREPID2_MICROTRACK|2|" prefix (20 + 1 + 1 + 1
        // characters).
        Assert.Equal(new[] { "CELLS_STATUS|cell_9<1>", "CABLE_A_NORM|", "TAMPER_ALARM|" }, core.Sent.Select(m => m.ToString().Substring(23)));
    }

    [Fact]
    public void Silence_GivesLinkLostAndNodeInfoAgain_ReplyGivesLinkOk()
    {
        Frame();
        Send("INTREPID2_MICROTRACK|2|INIT|");
        // With no reply to the poll, LINK_LOST comes within 9 s.
        Assert.NotNull(Wait("LINK_LOST", 9000));
        // The unanswered poll is read first, and then the driver asks for node info again.
        Assert.Equal(PollRequest.Cast<byte?>(), Frame());
        Assert.Equal(NodeInfoRequest.Cast<byte?>(), Frame());
        // An empty status restores the link, and as the first status after the loss it lists all
        // 288 cells again.
        unit.Write(Status());
        Assert.NotNull(Wait("LINK_OK"));
        Assert.Equal(288, Wait("CELLS_STATUS").GetParamNames().Count());
    }

    [Fact]
    public void TrackDelete_StopsPolling()
    {
        Frame();
        Send("INTREPID2_MICROTRACK|2|INIT|");
        unit.Write(Status());
        Frame();
        core.Clear();
        Send("INTREPID2_MICROTRACK|2|DELETE|");
        unit.Write(Status());
        // After DELETE, a status reply brings neither a new poll within 1.5 s nor any message.
        Assert.Null(unit.Read(1500));
        Assert.Empty(core.Sent);
    }

    [Fact]
    public void Release_StopsPollingAndClosesPort()
    {
        Frame();
        Send("INTREPID2_MICROTRACK|2|INIT|");
        Frame();
        driver.Release();
        unit.Write(Status());
        Assert.Null(unit.Read(1500));
    }
}

public class Intrepid2Rules
{
    [Fact]
    public void ParsePackets_SkipsNoiseAndSplitsFrames()
    {
        // Two noise bytes, one of them 0xFF, come before two frames; both frames must still come
        // out.
        byte[] buf = new byte[] { 1, 0xFF }.Concat(Intrepid2Jobs.Reply(5, new byte[] { 9, 8 })).Concat(Intrepid2Jobs.Status(3)).ToArray();
        var packets = IntrepidUtils.ParsePackets(ref buf);
        // 256 is 0x100, the Status command; its first data byte is 8 because bit 3 sets 1 << 3 in
        // byte 0.
        Assert.Equal(new[] { "5:9", "256:8" }, packets.Select(p => p.PacketCommand + ":" + p.PacketUserData[0]));
    }

    [Fact]
    public void RootInit_OnMissingPort_GivesCantOpenCom()
    {
        CollectingSender core = new CollectingSender();
        Intrepid2 driver = new Intrepid2("1") { MessageSender = core };
        Msg m = new Msg("INTREPID2|1|INIT|_port<9>");
        driver.OnMessage(ref m);
        // Released before Sent is read, so nothing more is added after the check.
        driver.Release();
        Msg sent = core.Sent.Single();
        Assert.Equal("INTREPID2|1|CantOpenCom", sent.SourceType + "|" + sent.SourceId + "|" + sent.Action);
    }

    [Fact]
    public void Release_BeforeRootInit_DoesNotThrow()
    {
        new Intrepid2("1").Release(); // the host shuts the driver down before the core sent INIT
    }

    [Fact]
    public void Processor_IgnoresRepliesOfWrongSize()
    {
        CollectingSender core = new CollectingSender();
        IntrepidProcessor p = new IntrepidProcessor("2", new Intrepid2("1") { MessageSender = core });
        // Each buffer is one byte short of the accepted size (0x4A and 38).
        byte[] infoData = new byte[0x49], statusData = new byte[37];
        IntrepidPaket info = new IntrepidPaket(5, ref infoData), status = new IntrepidPaket(0x100, ref statusData);
        p.ProcessNodeInfo(ref info);
        p.ProcessStatus(ref status);
        Assert.Empty(core.Sent);
    }
}

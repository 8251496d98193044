using System;
using System.Linq;
using System.Text;
using ITV.Misc;
using QuadeDor;
using QuadeDor.run;
using Tests.Shared;
using Xunit;

// Jobs through Polon as DebugForm joins it: Msg in through OnMessage, panel bytes over a pty pair (needs LD_PRELOAD, see README).
public class PolonJobs : IDisposable
{
    /// <summary>
    /// The pair's number matches the port&lt;3&gt; given to the root INIT.
    /// </summary>
    readonly SerialPair panel = new SerialPair(3);
    readonly CollectingSender core = new CollectingSender();
    readonly Polon polon;

    public PolonJobs()
    {
        polon = new Polon("1") { MessageSender = core };
        Send("PL_ROOT|1|INIT|port<3>,baud<9600>");
        Send("PL_4500|2|INIT|ppk_addr<1>");
        Send("PL_DETECTOR4500|3|INIT|ppk_addr<1>,line_addr<1>,dev_addr<3>");
    }

    public void Dispose() { panel.Dispose(); }

    void Send(string text) { Msg m = new Msg(text); polon.OnMessage(ref m); }

    internal static byte[] Frame(int ppk, int line, int elem, int io, int ev, int zone, string text, int lrcFix = 0)
    {
        byte[] body = Encoding.ASCII.GetBytes(string.Format("{0:X2}240517123000{1:X4}{2:X2}{3:X2}{4:X2}{5:X4}", ppk, line, elem, io, ev, zone))
            .Concat(Encoding.GetEncoding(852).GetBytes(text)).Concat(new byte[] { 3 }).ToArray();
        // The LRC is the XOR of every body byte, including ETX but excluding the leading STX. A
        // non-zero lrcFix flips bits of it, so lrcFix 1 spoils the low bit and the frame fails its
        // check.
        byte lrc = (byte)(body.Aggregate((a, b) => (byte)(a ^ b)) ^ lrcFix);
        // STX 2 leads the frame, and the LRC goes last as two ASCII hex digits.
        return new byte[] { 2 }.Concat(body).Concat(Encoding.ASCII.GetBytes(lrc.ToString("X2"))).ToArray();
    }

    // The panel answers the link test (ENQ) with SYN; the driver ends the test with EOT, then asks for state (6 bytes) and takes frames.
    byte?[] LinkUp()
    {
        panel.Read();
        panel.Write(0x16);
        // panel.Read gives null when no byte arrives in time, so a missing reply shows as a null
        // entry in the returned seven.
        return Enumerable.Range(0, 7).Select(i => panel.Read()).ToArray();
    }

    Msg Wait(string type, string action, int ms = 15000) { return core.WaitFor(m => m.SourceType == type && m.Action == action, ms); }

    [Fact]
    public void RootInit_OpensPortAndTestsLink()
    {
        Assert.Equal((byte)0x05, panel.Read());
    }

    [Fact]
    public void EventFrame_ComesFromMatchingItemWithText()
    {
        LinkUp();
        panel.Write(Frame(1, 1001, 3, 0, 0x09, 0, "Czujka ąę"));
        Assert.Equal("Czujka ąę", Wait("PL_DETECTOR4500", "FIRE").GetParam("param0"));
        Assert.DoesNotContain(core.Sent, m => m.SourceType == "PL_4500" && m.Action == "FIRE");
    }

    [Fact]
    public void DiscardFrame_ComesFromEveryItemOfItsPanel()
    {
        // A second panel item on ppk 2 must stay silent when the discard event 0xD6 arrives for
        // ppk 1; its absence is checked with a 500 ms wait.
        Send("PL_4500|4|INIT|ppk_addr<2>");
        LinkUp();
        panel.Write(Frame(1, 0, 0, 0, 0xD6, 0, "Kasowanie"));
        Assert.NotNull(Wait("PL_4500", "DISCARD"));
        Assert.NotNull(Wait("PL_DETECTOR4500", "DISCARD"));
        Assert.Null(core.WaitFor(m => m.SourceId == "4" && m.Action == "DISCARD", 500)); // another panel's item
    }

    [Fact]
    public void BrokenFrame_NextFrameIsStillTaken()
    {
        LinkUp();
        // Only the first 10 bytes of a frame are sent; after a 300 ms pause, a whole frame must
        // still be parsed.
        panel.Write(Frame(1, 1001, 3, 0, 0x09, 0, "x").Take(10).ToArray());
        System.Threading.Thread.Sleep(300);
        panel.Write(Frame(1, 1001, 3, 0, 0x09, 0, "Czujka"));
        Assert.Equal("Czujka", Wait("PL_DETECTOR4500", "FIRE").GetParam("param0"));
    }

    [Fact]
    public void FrameWithBadLrc_IsDroppedUnacknowledged()
    {
        LinkUp();
        panel.Write(Frame(1, 1001, 3, 0, 0x09, 0, "x", 1));
        // No acknowledgement byte may come within 1 s; the 10 ms FIRE wait is enough because that
        // read already waited.
        Assert.Null(panel.Read(1000));
        Assert.Null(Wait("PL_DETECTOR4500", "FIRE", 10));
    }

    [Fact]
    public void LinkSupervision_SynGivesLinkOkAndStateRequest_SilenceGivesNoLink()
    {
        Assert.Equal(new byte?[] { 4, 2, (byte)'S', (byte)StateCommand.Request, 3, (byte)'5', (byte)'1' }, LinkUp());
        Assert.NotNull(Wait("PL_4500", "LINK_OK"));
        Assert.NotNull(Wait("PL_DETECTOR4500", "LINK_OK"));
        // After LinkUp the panel stays silent, and NO_LINK must follow within 12 s.
        Assert.NotNull(Wait("PL_4500", "NO_LINK", 12000));
    }

    [Fact]
    public void DuplicateInit_SendsFailure_AfterDeleteInitIsAccepted()
    {
        Send("PL_DETECTOR4500|3|INIT|ppk_addr<1>");
        // A second INIT with the same type and id must be refused through PL_ROOT.
        Assert.Equal("Duplicate address: type PL_DETECTOR4500, id 3", Wait("PL_ROOT", "FAILURE_MESSAGE").GetParam("param0"));
        Send("PL_DETECTOR4500|3|DELETE|");
        Send("PL_DETECTOR4500|3|INIT|ppk_addr<1>");
        // After DELETE, the same INIT must be accepted, leaving the first refusal as the only one.
        Assert.Single(core.Sent, m => m.Action == "FAILURE_MESSAGE");
    }
}

public class PolonRules
{
    /// <summary>
    /// Builds an item's address from an INIT message with the fixed id 9.
    /// </summary>
    static PolonAddress Item(string type, string pm) { return new PolonAddress(new Msg(type + "|9|INIT|" + pm)); }

    static PolonAddress Packet(int ppk, short line, byte dev, byte io, short zone)
    {
        return new PolonAddress(new PacketData { PPK = (byte)ppk, Line = line, Element = dev, LocNumInOut = io, Zone = zone, Text = "" });
    }

    [Theory]
    [InlineData("PL_ZONE4500", "ppk_addr<1>,zone_addr<2>", 1, 30000, 0, 0, 2, true)]   // zone, packet line > 1
    [InlineData("PL_ZONE4500", "ppk_addr<1>,zone_addr<2>", 1, 0, 0, 0, 3, false)]
    [InlineData("PL_4500", "ppk_addr<1>,zone_addr<4>", 1, 1, 0, 0, 4, true)]           // both lines <= 1
    [InlineData("PL_4500", "ppk_addr<1>", 2, 1, 0, 0, 0, false)]
    [InlineData("PL_LINE4500", "ppk_addr<1>,line_addr<7>", 1, 30007, 9, 0, 0, true)]    // line > 20000
    [InlineData("PL_DETECTOR4500", "ppk_addr<1>,line_addr<1>,dev_addr<3>", 1, 1001, 3, 0, 0, true)] // device, io 0
    [InlineData("PL_DETECTOR4500", "ppk_addr<1>,line_addr<1>,dev_addr<3>", 1, 1001, 4, 0, 0, false)]
    [InlineData("PL_EKS4500_IN", "ppk_addr<1>,line_addr<1>,dev_addr<3>,io_addr<2>", 1, 3001, 3, 2, 0, true)] // output
    [InlineData("PL_EKS4500_IN", "ppk_addr<1>,line_addr<1>,dev_addr<3>,io_addr<2>", 1, 3001, 3, 1, 0, false)]
    public void IsEqual_FiveRules(string type, string pm, int ppk, short line, byte dev, byte io, short zone, bool equal)
    {
        Assert.Equal(equal, Item(type, pm).IsEqual(Packet(ppk, line, dev, io, zone)));
    }

    [Fact]
    public void IoObject_FoldsDeviceIntoShiftedLine()
    {
        PolonAddress a = Item("PL_CIN4500", "ppk_addr<1>,dev_addr<5>");
        // For PL_CIN4500, device 5 is folded into the line as 22005, and the device becomes 0.
        Assert.Equal(new[] { 22005, 0 }, new[] { a.GetLine, a.GetDevice });
    }

    [Fact]
    public void Maps_EventsAndLineShifts()
    {
        Assert.Equal("FIRE_II", Utils.GetEventById(0xD2));
        // An unknown event id maps to an empty name.
        Assert.Equal("", Utils.GetEventById(0x01));
        Assert.Equal(3032, Utils.GetLineShiftByType("PL_TSR4900"));
        // A type without a line shift maps to 0.
        Assert.Equal(0, Utils.GetLineShiftByType("PL_ROOT"));
    }
}

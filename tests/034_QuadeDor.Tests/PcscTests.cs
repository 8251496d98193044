/*
 * Drives a PCSCDriver root through text messages, with all output caught by a CollectingSender.
 * The PC/SC layer below takes its reader names, ATRs and card UIDs from a temporary file named by
 * the PCSC_READERS environment variable. Start performs the INIT sequence a host would, giving the
 * reader objects ids 10, 11 and 12 in file order, then clears the sender so each test sees only
 * its own replies. The PostProcessing tests call that class directly with fixed UIDs to pin down
 * how bytes become card and facility numbers.
 */
using System;
using System.IO;
using System.Linq;
using ITV.Misc;
using QuadeDor;
using QuadeDor.run.Devices;
using QuadeDor.run.Properties;
using Tests.Shared;
using Xunit;

// Jobs through the PC/SC driver as DebugForm joins it; readers and cards come from stubs/WinSCard's readers file.
public class PcscJobs
{
    readonly CollectingSender core = new CollectingSender();
    readonly PCSCDriver root;

    public PcscJobs()
    {
        // Each line of the file is name|ATR|UID in hex bytes; Empty leaves both fields blank.
        string readers = Path.GetTempFileName();
        // R1 offers T=0 and T=1 (works in T=1), R0 only T=0, Empty has no card
        File.WriteAllText(readers, "R1|3B 8F 80 01 80 4F 0C A0 00 00 03 06 03 00 01 00 00 00 00 6A|04 A1 B2 C3\nR0|3B 02 14 50|11 22 33 44\nEmpty||\n");
        // The variable is process-wide and must be set before the driver is built.
        Environment.SetEnvironmentVariable("PCSC_READERS", readers);
        root = new PCSCDriver("1", Program.createDelegate) { MessageSender = core };
    }

    void Send(string text) { Msg m = new Msg(text); root.OnMessage(ref m); }

    // The root, then the reader objects the core makes on its requests (ids 10, 11, 12).
    void Start(string readerParams = "post_processing_options<0>")
    {
        Send("PCSC_WRAPPER|1|INIT|");
        int id = 10;
        foreach (string r in new[] { "R1", "R0", "Empty" })
            Send(string.Format("PCSC_READER|{0}|INIT|reader_name<{1}>,parent_type<PCSC_WRAPPER>,parent_id<1>,{2}", id++, r, readerParams));
        // The INIT traffic is cleared so tests count only the replies to their own requests.
        core.Clear();
    }

    [Fact]
    public void Init_AsksCoreForAReaderObjectPerReader()
    {
        Send("PCSC_WRAPPER|1|INIT|");
        // Every message must be a CORE CREATE_OBJECT for a PCSC_READER under parent 1, one per
        // reader and in file order.
        Assert.All(core.Sent, m => Assert.Equal("CORE|CREATE_OBJECT|PCSC_READER|1", m.SourceType + "|" + m.Action + "|" + m.GetParam("objtype") + "|" + m.GetParam("parent_id")));
        Assert.Equal(new[] { "R1", "R0", "Empty" }, core.Sent.Select(m => m.GetParam("reader_name")));
    }

    [Fact]
    public void GetUid_ReportsFacilityAndCard()
    {
        Start("post_processing_options<385>,card_from<0>,card_to<16>,facility_from<16>,facility_to<24>,output_format<X>");
        Send("PCSC_READER|10|GET_UID|");
        Msg m = core.Sent.Single();
        // For UID 04 A1 B2 C3, bits 0–16 give card B2C3 and bits 16–24 give facility A1 in hex
        // (format X); param0 shows (facility)card and then the UID bytes.
        Assert.Equal("CARD_INFO|(A1)B2C3 [04-A1-B2-C3]|B2C3|A1", m.Action + "|" + m.GetParam("param0") + "|" + m.GetParam("card") + "|" + m.GetParam("facility_code"));
    }

    [Fact]
    public void GetAtr_ReportsAtrBytes()
    {
        Start();
        Send("PCSC_READER|11|GET_ATR|");
        // ATR bytes are printed as 0x plus hex without zero padding, so 02 becomes 0x2.
        Assert.Equal(new[] { "CARD_INFO|0x3B 0x2 0x14 0x50" }, core.Sent.Select(m => m.Action + "|" + m.GetParam("param0")));
    }

    [Fact]
    public void ManyReads_ReleaseTheirCardHandles()
    {
        Start();
        // All 600 reads on one reader must still answer CARD_INFO.
        for (int i = 0; i < 600; i++) Send("PCSC_READER|10|GET_UID|");
        Assert.All(core.Sent, m => Assert.Equal("CARD_INFO", m.Action));
    }

    [Fact]
    public void T0Card_ReadsThroughTheT0Header()
    {
        Start();
        Send("PCSC_READER|11|BEGIN_READ_CARD|");
        // R0's UID 11 22 33 44 is read little-endian, giving 0x44332211 = 1144201745, with
        // facility 0.
        Assert.Equal("(0)1144201745 [11-22-33-44]", core.Sent.Single().GetParam("param0"));
    }

    [Fact]
    public void Failures_AreReportedAsErrorMsg()
    {
        Start();
        Send("PCSC_READER|12|GET_UID|");
        Send("PCSC_READER|13|INIT|reader_name<Later>,parent_type<PCSC_WRAPPER>,parent_id<1>");
        // Reader 12 is Empty, which has no card; reader 13 names Later, which the file does not
        // list.
        Send("PCSC_READER|13|GET_ATR|");
        var s = core.Sent;
        Assert.Equal(new[] { "12|ERROR_MSG", "13|ERROR_MSG" }, s.Select(m => m.SourceId + "|" + m.Action));
        Assert.NotEmpty(s[0].GetParam("param0")); // no card: the PC/SC error text
        Assert.Equal(Resources.ReaderNotFound, s[1].GetParam("param0"));
    }

    [Fact]
    public void Init_WithoutService_ReportsAndReleasesContext()
    {
        // A path that does not exist means the context cannot be established.
        Environment.SetEnvironmentVariable("PCSC_READERS", "/nonexistent/readers.txt");
        Send("PCSC_WRAPPER|1|INIT|");
        // the establish error with its text, then the release of the context that was never made
        Assert.Equal(new[] { true, false }, core.Sent.Select(m => m.Action == "ERROR_MSG" && m.GetParam("param0") != ""));
    }

    [Fact]
    public void Dispose_ReleasesCardAndContext()
    {
        Start();
        Send("PCSC_READER|10|GET_UID|");
        core.Clear();
        PCSCReader reader = root.FindAllChildren<PCSCReader>(r => r.Name == "R1").Single();
        reader.Dispose();
        // Disposing the reader, then the root, sends nothing.
        root.Dispose();
        Assert.Empty(core.Sent);
        // Assert.Throws matches the exact type, so a second reader disposal must throw Exception
        // itself; the second root disposal must report two ERROR_MSG.
        Assert.Throws<Exception>(() => reader.Dispose());
        root.Dispose();
        Assert.Equal(new[] { "ERROR_MSG", "ERROR_MSG" }, core.Sent.Select(m => m.Action));
    }

    [Fact]
    public void PostProcessing_LongUid_TakesItsFirstEightBytes()
    {
        string c, f;
        // Only the first eight of the ten bytes count, read little-endian: 01 00 … 00 gives card
        // 1, facility 0.
        new PostProcessing(new Msg("PCSC_READER|10|INIT|post_processing_options<0>")).Apply(new byte[] { 1, 0, 0, 0, 0, 0, 0, 0, 9, 9 }, out c, out f);
        Assert.Equal("1/0", c + "/" + f);
    }

    [Theory]
    [InlineData("post_processing_options<0>", "3283263748", "0")]
    [InlineData("post_processing_options<2>", "1011703547", "0")]
    [InlineData("post_processing_options<12>,bit_length<8>,bit_length_offset<4>,parity_type1<1>,parity_from1<0>,parity_to1<7>,parity_at1<0>", "32", "0")]
    [InlineData("post_processing_options<12>,bit_length<8>,bit_length_offset<4>,parity_type1<0>,parity_from1<0>,parity_to1<7>,parity_at1<0>", "33", "0")]
    [InlineData("post_processing_options<256>,facility_from<0>,facility_to<8>,facility_fixed<77>,output_format<Q>", "3283263748", "77")]
    public void PostProcessing_TurnsUidIntoCardAndFacility(string prms, string card, string facility)
    {
        string c, f;
        new PostProcessing(new Msg("PCSC_READER|10|INIT|" + prms)).Apply(new byte[] { 0x04, 0xA1, 0xB2, 0xC3 }, out c, out f);
        Assert.Equal(card + "/" + facility, c + "/" + f);
    }
}

/*
 * Checks the request each Valnotra command builds by encoding its APDU, parsing the bytes back and
 * comparing a readable form made of trt, pno and the parameter tree. Numbers in braces are
 * parameter tags, and optional fields appear only when the command was given a value for them. It
 * also checks that a command matches an answer to its own request by mid, trt and pno, and that a
 * command which only wraps a host message cannot be encoded.
 */
using System;
using System.Collections.Generic;
using Valnotra.ValnotraRun.Objects;
using Valnotra.ValnotraRun.Objects.Commands;
using Valnotra.ValnotraRun.Objects.ProtocolDataTypes;
using Xunit;
using E = Valnotra.ValnotraRun.Objects.Commands.WriteConfigElements.ElementId;

public class CommandTests
{
    // The request as the controller reads it: encoded by 018 and parsed back.
    static string W(BaseCommand c)
    {
        // The round trip through ToBytes and Parse makes the assertions see what the bytes carry,
        // not the command's own fields.
        byte[] b = c.GetApdu().ToBytes();
        UalpApdu a = UalpApdu.Parse(b, (uint)b.Length);
        return a.trt + "/" + a.pno + " " + a.param.stringify(0);
    }

    /// <summary>
    /// A UNUM identifier stringifies as qualifier 1 with its digits as a quoted string.
    /// </summary>
    static readonly identifier_t Card = new identifier_t(identifier_t.QualifType.UNUM, "123");

    [Fact]
    public void ClockCommands()
    {
        // Expected clock value in seconds from the base date built here. It is taken before the
        // command, so the window of two seconds either side covers the call.
        uint now = (uint)(DateTime.UtcNow - new DateTime(2000, 1, 1)).TotalSeconds;
        string s = W(new SetDateTime());
        Assert.StartsWith("1/2 {1: ", s);
        Assert.EndsWith(", 2: 60, 3: 60}", s);
        // Cuts out the number that follows the eight characters "1/2 {1: ", up to the first comma.
        Assert.InRange(uint.Parse(s.Substring(8, s.IndexOf(',') - 8)), now - 2, now + 2);
        Assert.Equal("1/3 {}", W(new GetDateTime()));
        Assert.Equal("1/3 {}", W(new GetVersion()));
    }

    [Fact]
    public void DoorCommands()
    {
        // UnlockOnce sends a count and the card, while StableLocked sends state 4 alone, so tags 3
        // and 4 are optional.
        Assert.Equal("1/30 {1: 7, 2: 1, 3: 1, 4: {1: 1, 2: \"123\"}}", W(new SetPkdState(7, SetPkdState.AcpState.UnlockOnce, 1, Card)));
        Assert.Equal("1/30 {1: 7, 2: 4}", W(new SetPkdState(7, SetPkdState.AcpState.StableLocked)));
        Assert.Equal("1/31 {1: 7}", W(new GetPkdState(7)));
    }

    [Fact]
    public void PersonCommands()
    {
        var rules = new List<shrlink_t> { new shrlink_t { AcpLocation = 7, SharedScheduleFirstSide = 2, SharedScheduleSecondSide = 3 } };
        // The two dates become second offsets from the same base as the clock, 86400 and 172800
        // for one and two days after it. The pin goes to tag 4, the floor list to 8 and the value
        // 3 to tag 9.
        Assert.Equal("1/100 {1: {1: 1, 2: \"123\"}, 2: 42, 3: {1: record[{1: 7, 2: uint[2, 3]}], 4: \"1234\", 2: 86400, 3: 172800, 8: uint[1, 3], 9: 3}}",
            W(new WriteIdentifierRules(Card, 42, rules, "1234", new List<uint> { 1, 3 }, 3, new DateTime(2000, 1, 2), new DateTime(2000, 1, 3))));
        // no pin, no dates, no floors: only the rules array
        Assert.Equal("1/100 {1: {1: 4, 2: \"9\"}, 2: 42, 3: {1: record[]}}",
            W(new WriteIdentifierRules(new identifier_t(identifier_t.QualifType.PIN, "9"), 42, new List<shrlink_t>(), "", new List<uint>(), 3, null, null)));
        Assert.Equal("1/101 {1: {1: 1, 2: \"123\"}}", W(new ReadIdentifierRules(Card)));
        Assert.Equal("1/102 {1: {1: 1, 2: \"123\"}}", W(new DeleteIdentifierRules(Card)));
        // The fourth argument of 30 characters is cut to 21. The first argument goes to tag 1 and
        // the second to tag 7.
        Assert.Equal("1/150 {1: 42, 2: \"Anna\", 3: \"" + new string('x', 21) + "\", 7: 1}",
            W(new WriteEmployeeInformations(42, 1, "Anna", new string('x', 30))));
    }

    [Fact]
    public void ScheduleAndHolidayCommands()
    {
        var sh = new shrules_t { MainSched = new List<shpoint_t> { new shpoint_t { Time = 480, Val = 1 } }, HdSched = new List<shpoint_t>() };
        // A shared rule holds main and holiday point lists as records under tags 1 and 2, followed
        // by the last argument under tag 3.
        Assert.Equal("1/110 {1: 5, 2: {1: record[{1: 480, 2: 1}], 2: record[]}, 3: 0}", W(new WriteSharedRules(5, sh, 0)));
        Assert.Equal("1/111 {1: 5}", W(new ReadSharedRules(5)));
        Assert.Equal("1/112 {1: 5}", W(new DeleteSharedRules(5)));
        Assert.Equal("1/4 {1: 2024, 2: 12, 3: 25}", W(new WriteHoliday(2024, 12, 25)));
        // ReadHoliday puts its index under tag 10, not under tag 1.
        Assert.Equal("1/5 {10: 3}", W(new ReadHoliday(3)));
        Assert.Equal("1/6 {1: 2024, 2: 12, 3: 25}", W(new DeleteHoliday(2024, 12, 25)));
        // The enum value of IdentifierAndSharedRules is what goes out, here 5.
        Assert.Equal("1/10 {1: 5}", W(new DeleteAll(DeleteAll.StructId.IdentifierAndSharedRules)));
    }

    [Fact]
    public void AntipassbackLiftAndZoneCommands()
    {
        Assert.Equal("1/20 {1: 6, 2: 2}", W(new WriteUintConfigElements(E.LOCAL_ANTIPASBACK_BEH, 2)));
        // Signed config elements keep their sign, so -1 stays -1.
        Assert.Equal("1/20 {1: 13, 2: -1}", W(new WriteIntConfigElements(E.LIFT_LOWER_FLOOR_NUM, -1)));
        // WriteLiftConfig is a plain config write with 1/20, element 12 and value 10.
        Assert.Equal("1/20 {1: 12, 2: 10}", W(new WriteLiftConfig(12, 10)));
        Assert.Equal("1/120 {1: 2, 2: record[{1: 7, 2: 1}], 3: 4}", W(new WriteAcZone(2, new List<apsi_t> { new apsi_t { AcpLocation = 7, Side = 1 } }, 4)));
        Assert.Equal("1/121 {1: 2}", W(new ReadAcZone(2)));
    }

    [Fact]
    public void RegistrationReadoutSendsOnlyGivenCounts()
    {
        Assert.Equal("1/50 {1: 10, 2: 4}", W(new GetRegistration(10, 4)));
        // A null first count leaves tag 1 out entirely instead of sending 0.
        Assert.Equal("1/50 {2: 4}", W(new GetRegistration(null, 4)));
    }

    [Fact]
    public void GlobalAntipassbackAnswerIsAReply()
    {
        // An answer goes out with trt 2, the same trt a reply from the controller carries, and
        // NACK encodes as 1.
        Assert.Equal("2/80 {1: 1}", W(new AskPermissionFromGAPBAnswer(CanPassResult.NACK)));
        var get = new GetPkdState(7);
        // Each command draws a new mid, so two identical requests differ. ParseAnswer accepts only
        // trt 2 with the request's pno and mid.
        uint mid = get.GetApdu().mid;
        Assert.NotEqual(new GetPkdState(7).GetApdu().mid, mid);
        Assert.True(get.ParseAnswer(new UalpApdu { trt = 2, pno = 31, mid = mid }));
        Assert.False(get.ParseAnswer(new UalpApdu { trt = 2, pno = 31, mid = mid + 1 }));
        Assert.False(get.ParseAnswer(new UalpApdu { trt = 1, pno = 31, mid = mid }));
        Assert.False(get.ParseAnswer(new UalpApdu { trt = 2, pno = 30, mid = mid }));
    }

    [Fact]
    public void SystemPropertiesAndEventMarker()
    {
        Assert.Equal("1/173 {1: 1, 2: 2, 3: 3, 4: 4}", W(new ReadSystemProperties(1, 2, 3, 4, "x", 5)));
        var ev = new SendEventToIntellect(new ITV.Misc.Msg("VALNOTRA", "1", "LINK_LOST"));
        Assert.Equal("LINK_LOST", ev.Event.Action);
        // This command only carries a message for the host, so asking it for an APDU throws.
        Assert.Throws<NotSupportedException>(() => ev.GetApdu());
    }
}

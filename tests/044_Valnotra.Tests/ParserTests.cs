/*
 * Loads a small SETUP message into the process-wide SprParser and checks the user, level and
 * holiday caches it builds, the access decisions made from them, and live SETUP_* updates. Load
 * re-inits the one instance, so every test starts from the same two people, one level and two
 * holidays. Records are separated by \x01 and fields by \x02, and the parser removes the bulk
 * parameters once it has read them.
 */
using System;
using System.Linq;
using ITV.Misc;
using SharpUtils;
using Tests.Shared;
using Xunit;

// SprParser is one instance per process: its tests stay in this one class.
public class ParserTests
{
    /// <summary>
    /// Joins fields with \x02, which separates the fields of one record.
    /// </summary>
    static string F(params string[] f) { return string.Join("\x02", f); }

    // person 7 "Anna" (card 111/10, level 5) and person 8 (card 222/10, blocked, department levels), level 5 at reader 1.
    static SprParser Load()
    {
        SprParser.Init();
        var m = new Msg("VALNOTRA", "1", "SETUP");
        // The count tells the parser how many fields make one account, and each record below has
        // exactly 14.
        m.SetParam("accounts_params_count", 14);
        m.SetParam("accounts_ex_params_count", 0);
        m.SetParam("accounts", F("7", "Anna", "10", "111", "1234", "", "", "1", "0", "5", "A1", "", "d1", "") + "\x01"
            + F("8", "Bob", "10", "222", "", "", "", "0", "1", "", "", "", "d1", "5"));
        m.SetParam("access_levels_ex_params_count", 0);
        m.SetParam("access_levels", F("5", "READER", "1", "*", "0", "0", "0"));
        // The holiday list mixes two date formats with one entry that isn't a date. That entry is
        // skipped, so two dates load.
        m.SetParam("holidays", "25-12-2024\x0001bad\x000101.01.25");
        SprParser.Get().ParseSPRConfig(m);
        // After parsing, the bulk params are gone from the message.
        Assert.False(m.ContainsParam("accounts") || m.ContainsParam("access_levels") || m.ContainsParam("holidays"));
        return SprParser.Get();
    }

    [Fact]
    public void FullConfigLoadsUsersLevelsAndHolidays()
    {
        var p = Load();
        Assert.Equal(new[] { "7", "8" }, p.IntellectUsers.Keys.OrderBy(k => k));
        Assert.Equal("1", p.IntellectLevels[5].AccessPoints.Single().Id);
        Assert.Equal(new[] { new DateTime(2024, 12, 25), new DateTime(2025, 1, 1) }, p.IntellectHolidays.OrderBy(d => d));
        Assert.Equal("Anna", User.GetUserByCard("10", "111").Name);
        // A null facility code still finds the card by its number.
        Assert.Equal("8", User.GetUserByCard(null, "222").Id);
        Assert.Equal("7", User.GetUserByPinCode("1234").Id);
        Assert.Equal(5, p.GetLevels(p.IntellectUsers["7"]).Single().Number);
    }

    [Fact]
    public void AccessDecision()
    {
        var p = Load();
        User anna = p.IntellectUsers["7"], bob = p.IntellectUsers["8"];
        Assert.Equal(AccessState.AccessAllowed, anna.CheckAccessState("1", "READER"));
        // A reader outside the level gives WrongLevel, and an empty reader id gives
        // WrongAccessPoint.
        Assert.Equal(AccessState.WrongLevel, anna.CheckAccessState("2", "READER"));
        Assert.Equal(AccessState.WrongAccessPoint, anna.CheckAccessState("", "READER"));
        // Passing the area id stored on the first record makes the check report Antipassback.
        Assert.Equal(AccessState.Antipassback, anna.CheckAccessState("1", "READER", apbAreaID: "A1"));
        Assert.Equal(AccessState.UserBlocked, bob.CheckAccessState("1", "READER"));
        // With checkBlock false the blocked flag is ignored, and the department level alone allows
        // access.
        Assert.Equal(AccessState.AccessAllowed, bob.CheckAccessState("1", "READER", checkBlock: false));
    }

    [Fact]
    public void TemporaryLevelWithOneDigitHourKeepsItsWindow()
    {
        var p = Load();
        var setup = new Msg("VALNOTRA", "1", "SETUP_PERSON");
        // levels_times gives level 5 a window whose start hour has a single digit, and that start
        // must still parse to 8:00.
        foreach (var kv in new[] { "person_id<9>", "name<Cid>", "parent_id<d1>", "is_locked<0>", "is_apb<0>", "card<333>", "facility_code<10>", "level_id<5>", "levels_times<5_01-02-23 8:00:00*31-12-23 18:00:00>" })
            setup.SetParam(kv.Split('<')[0], kv.Split('<')[1].TrimEnd('>'));
        Assert.True(p.OnDynamic(setup, new CollectingSender()));
        Assert.Equal(new DateTime(2023, 2, 1, 8, 0, 0), p.IntellectUsers["9"].Levels.Single().Begin);
        // Outside that window the temporary level no longer grants access.
        Assert.NotEqual(AccessState.AccessAllowed, p.IntellectUsers["9"].CheckAccessState("1", "READER"));
    }

    [Fact]
    public void LiveUpdatesChangeTheCacheAndAskTheCore()
    {
        var p = Load();
        var core = new CollectingSender();
        DynamicArgs<User> seen = null;
        // Keeps the args of the last change, to check its old and new objects.
        p.OnUserDynamic += (s, e) => seen = e;

        var setup = new Msg("VALNOTRA", "1", "SETUP_PERSON");
        foreach (var kv in new[] { "person_id<9>", "name<Cid>", "parent_id<d1>", "is_locked<0>", "is_apb<0>", "card<333>", "facility_code<10>", "level_id<5>" })
            setup.SetParam(kv.Split('<')[0], kv.Split('<')[1].TrimEnd('>'));
        Assert.True(p.OnDynamic(setup, core));
        Assert.Equal("9", User.GetUserByCard("10", "333").Id);
        // A person added for the first time has no old object.
        Assert.Null(seen.ObjOld);

        // Deleting a person first asks the core with IS_USER_REMOVED and keeps the cache entry.
        // Only USER_REMOVED drops it, and then fires the event with no new object.
        Assert.True(p.OnDynamic(new Msg("VALNOTRA", "1", "SETUP_DELPERSON", "person_id<9>"), core));
        var ask = core.Sent.Single();
        Assert.Equal("IS_USER_REMOVED|9", ask.Action + "|" + ask.GetParam("person_id"));
        Assert.True(p.IntellectUsers.ContainsKey("9"));
        Assert.True(p.OnDynamic(new Msg("VALNOTRA", "1", "USER_REMOVED", "person_id<9>"), core));
        Assert.Null(seen.ObjNew);
        // With core_reassign<0> the person is removed at once, without asking the core.
        Assert.True(p.OnDynamic(new Msg("VALNOTRA", "1", "SETUP_DELPERSON", "person_id<7>,core_reassign<0>"), core));
        Assert.False(p.IntellectUsers.ContainsKey("7"));
        Assert.True(p.OnDynamic(new Msg("VALNOTRA", "1", "SETUP_DELLEVEL", "level<5>"), core));
        Assert.Empty(p.IntellectLevels);
        // An unknown action returns false, so the caller can handle it elsewhere.
        Assert.False(p.OnDynamic(new Msg("VALNOTRA", "1", "OTHER"), core));
    }
}

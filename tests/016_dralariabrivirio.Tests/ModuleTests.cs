/*
 * Each test sends core lines through TestModule's core and then checks the module's answers. It
 * reads one line with core.Next, checks the last line core.Until gives back for the awaited text,
 * or polls module state with eventually. xUnit makes a new instance for every test and disposes
 * it, so no unit, person or device user carries over between tests. Tests that touch the device
 * call InitDriver first, and those that need the person cache send the root's INIT first.
 */
using ITV.Misc;
using dralaria.boilerplate.data.model;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.services.handlers;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

/// <summary>The module's jobs, driven as the core drives them: Msg lines through the core link into the handlers Startup composes, with the Brivirio stand-in device.</summary>
public class ModuleTests : IDisposable
{
    /// <summary>
    /// Separators inside list parameters such as accounts: F splits one record's fields and R ends
    /// each record.
    /// </summary>
    const char R = '\x0001', F = '\x0002';
    readonly TestModule _m = new();
    TestCore core => _m.Core;

    public void Dispose() => _m.Dispose();

    /// <summary>
    /// Polls for up to 15 seconds and gives false on timeout, so the module's asynchronous handling
    /// can be awaited without fixed sleeps.
    /// </summary>
    static bool eventually(Func<bool> condition) => SpinWait.SpinUntil(condition, 15000);

    /// <summary>The root's INIT with the core's full configuration: time zone 4, level 1 (reader 10), department 3, account 5 in it.</summary>
    void initRoot() => core.Send("DRALARIA_ROOT|NAME|INIT|acs_dynamic<1>,"
        + $"time_zones<4{F}Day{F}127{F}08:00:00{F}18:00:00>,access_levels<1{F}Main{F}READER{F}10{F}4>,departments<3{F}Staff{F}>,"
        + $"accounts<5{F}Petrov{F}12{F}345{F}{F}{F}{F}0{F}0{F}1{F}{F}{F}3{F}{F}Ivan{R}>");

    [Fact]
    public void ConfiguratorActivatesCreatesSetsAndDeletesUnits()
    {
        _m.InitDriver();
        core.Send("BRIVIRIO_DOOR|2|INIT|uid<bd1/door.1>,driver<BRIVIRIO>,parent_uid<bd1>,name<Front>");
        core.Send("BRIVIRIO_DOOR|2|SET_PARAMS|uid<bd1/door.1>,lock$open_time<5>");
        // The nested key lock$open_time reaches the device as a property whose value is an
        // ISettings holding open_time, with the value as the string 5.
        Assert.True(eventually(() => _m.Device.Contains("bd1/door.1") && _m.Device.GetElement("bd1/door.1").Result.Properties.Any(p => p.Value is dralaria.primitives.poco.interfaces.ISettings s && "5".Equals(s["open_time"]))));
        core.Send("BRIVIRIO_DOOR|2|DELETE|uid<bd1/door.1>");
        core.Send("BRIVIRIO|1|DISABLE_OBJ|uid<bd1>");
        // One wait covers both removals: the door's DELETE and the disabled parent bd1.
        Assert.True(eventually(() => !_m.Device.Contains("bd1/door.1") && !_m.Device.Contains("bd1")));
    }

    [Fact]
    public void DownloadConfigCreatesTheDevicesDoorAndReaderInTheCore()
    {
        _m.InitDriver();
        core.Send("BRIVIRIO|1|download_config_from_device|uid<bd1>,dralaria_nodes<>");
        var door = core.Until("CREATE_OBJECT");
        // The door is created under parent_id 1, the object id of the BRIVIRIO device that asked
        // for the download.
        Assert.Contains("CORE||CREATE_OBJECT|name<1.Door>,uid<bd1/door.1>,objtype<BRIVIRIO_DOOR>,objid<>,parent_id<1>", door.Last());
        // The door's INIT, now under id 7, lets the download go on: the reader's CREATE_OBJECT
        // names 7 as parent_id, and an ECHO to the device object closes the download.
        core.Send("BRIVIRIO_DOOR|7|INIT|uid<bd1/door.1>,driver<BRIVIRIO>,parent_uid<bd1>");
        Assert.Contains("CORE||CREATE_OBJECT|name<1.1.Reader>,uid<bd1/door.1/reader.1>,objtype<BRIVIRIO_READER>,objid<>,parent_id<7>", core.Until("CREATE_OBJECT").Last());
        core.Send("BRIVIRIO_READER|8|INIT|uid<bd1/door.1/reader.1>,driver<BRIVIRIO>,parent_uid<bd1/door.1>");
        Assert.Equal("BRIVIRIO|1|ECHO|", core.Until("ECHO").Last());
        Assert.True(_m.Device.Contains("bd1/door.1/reader.1"));
    }

    [Fact]
    public void DownloadConfigGivesNestedSettingsBackInTheFormSetParamsGaveThem()
    {
        _m.InitDriver();
        core.Send("BRIVIRIO|1|SET_PARAMS|uid<bd1>,lock$open_time<5>");
        core.Send("BRIVIRIO|1|download_config_from_device|uid<bd1>,dralaria_nodes<>");
        // bd1 already has core id 1, so it is updated rather than created, and the nested setting
        // comes back under the same lock$open_time key, after the unit's own fields.
        Assert.Equal("CORE||UPDATE_OBJECT|uid<bd1>,driver<BRIVIRIO>,doors<1>,objtype<BRIVIRIO>,objid<1>,lock$open_time<5>", core.Until("UPDATE_OBJECT").Last());
    }

    [Fact]
    public void UploadConfigReportsProgressPerUnit()
    {
        _m.InitDriver();
        core.Send("BRIVIRIO_DOOR|2|INIT|uid<bd1/door.1>,driver<BRIVIRIO>,parent_uid<bd1>,name<Front>");
        core.Send("BRIVIRIO|1|upload_config|uid<bd1>");
        var lines = core.Until("upload_config_ended");
        // A 50% line must appear as well as the closing 100% line, so more than one unit is
        // counted.
        Assert.Contains(lines, l => l.StartsWith("BRIVIRIO|1|SYS_INFO|param0<[") && l.Contains("50%"));
        Assert.Contains(lines, l => l.StartsWith("BRIVIRIO|1|SYS_INFO|param0<[") && l.EndsWith(") 100%>"));
    }

    [Fact]
    public void UnitActionIsPerformedByTheDeviceAndUnknownOneIgnored()
    {
        _m.InitDriver();
        core.Send("BRIVIRIO_DOOR|2|INIT|uid<bd1/door.1>,driver<BRIVIRIO>,parent_uid<bd1>,name<Front>");
        core.Send("BRIVIRIO_DOOR|2|FLY|uid<bd1/door.1>");
        core.Send("BRIVIRIO_DOOR|2|OPEN|uid<bd1/door.1>");
        // FLY is not a door action and yields no line, so the first reply Next sees is the one for
        // OPEN.
        var reply = core.Next();
        Assert.StartsWith("BRIVIRIO_DOOR|2|SYS_INFO|state<OPENED>,date<", reply);
        Assert.EndsWith(",param0<OPEN: OPENED>", reply);
    }

    [Fact]
    public void SprCacheServesPersonsAndAsksTheCoreBeforeRemovingOne()
    {
        initRoot();
        var persons = _m.Services.GetRequiredService<IDataProvider<Person>>();
        Assert.True(eventually(() => persons.GetAll(default).ToListAsync().Result.Count == 1));
        var ivan = persons.GetAll(default).ToListAsync().Result.Single();
        Assert.Equal(("Petrov", "Ivan"), (ivan.Bio.Surname, ivan.Bio.Name));
        // Facility and card come from the third and fourth account fields, 12 and 345, as a
        // Wiegand identifier.
        Assert.Equal((12u, 345u), ivan.AccessData.Identifiers.OfType<Identifier<Wiegand>>().Select(w => (w.Id.Facility, w.Id.Card)).Single());
        Assert.Equal("Main", ivan.AccessData.Levels.Single().Name);
        core.Send("DRALARIA_ROOT|NAME|SETUP_DELPERSON|person_id<5>");
        // The module asks the core IS_USER_REMOVED first, and the person is checked gone only
        // after the core's USER_REMOVED answer.
        Assert.Equal("DRALARIA_ROOT|NAME|IS_USER_REMOVED|person_id<5>", core.Next());
        core.Send("DRALARIA_ROOT|NAME|USER_REMOVED|person_id<5>");
        Assert.True(eventually(() => persons.GetAll(default).ToListAsync().Result.Count == 0));
    }

    /// <summary>60 departments, levels and persons come in pages of 50 and 10: the short last page starts at 50, in every paged listing.</summary>
    [Fact]
    public void PagedListingsGiveTheShortLastPageItsOffset()
    {
        // Joins 60 records built from their numbers, each record ended by R.
        string records(Func<int, string> record) => string.Concat(Enumerable.Range(1, 60).Select(i => record(i) + R));
        core.Send($"DRALARIA_ROOT|NAME|INIT|departments<{records(i => $"{i}{F}D{i}{F}")}>,access_levels<{records(i => $"{i}{F}L{i}")}>,"
            + $"accounts<{records(i => $"{i}{F}P{i}{F}{F}{F}{F}{F}{F}0{F}0{F}*{F}{F}{F}1{F}")}>");
        List<int> skips<T>() where T : class
        {
            var p = _m.Services.GetRequiredService<IDataProvider<T>>();
            Assert.True(eventually(() => p.GetAll(default).ToListAsync().Result.Count == 60));
            // Waits until all 60 items are in the cache, then collects the Skip of every page from
            // the unfiltered listing, the one filtered by a null item and the one filtered by a
            // list holding null.
            return p.GetAllPaged(default).Concat(p.FindAllPaged((T)null!, default)).Concat(p.FindAllPaged([null!], default)).Select(x => x.Token.Skip).ToListAsync().Result;
        }
        // 60 items with pages of 50 give skips 0 and 50 in each listing, so the three listings
        // give 0, 50 three times over.
        Assert.All([skips<Department>(), skips<Level>(), skips<Person>()], s => Assert.Equal([0, 50, 0, 50, 0, 50], s));
    }

    [Fact]
    public void DynamicPersonChangeReachesTheDevice()
    {
        initRoot();
        _m.InitDriver();
        core.Send("DRALARIA_ROOT|NAME|SETUP_PERSON|person_id<6>,name<Sidorova>,surname<Olga>,parent_id<3>,level_id<*>,card<77>,facility_code<1>");
        Assert.StartsWith("BRIVIRIO|1|SYS_INFO|param0<", core.Until("Sidorova").Last());
        // The device user's key is user. plus person id 6, and the core's surname parameter
        // becomes the device user's Bio.Name.
        Assert.Equal("Olga", _m.Device.Users["user.6"].Bio.Name);
    }

    [Fact]
    public void UploadDataWritesTheCorePersonsToTheDevice()
    {
        initRoot();
        _m.InitDriver();
        core.Send("BRIVIRIO|1|upload_data|uid<bd1>");
        Assert.EndsWith(") 100%>", core.Until("100%").Last());
        // The core account with id 5 becomes device user user.5.
        Assert.Equal("Petrov", _m.Device.Users["user.5"].Bio.Surname);
    }

    [Fact]
    public void ImportDataCreatesTheDevicesUsersInTheCore()
    {
        _m.InitDriver();
        // Adds device user 9 whose last two fields, 555 and 2, come back below as card and
        // facility_code.
        _m.Device.Input("user 9 Orlov Petr 555 2");
        core.Send("BRIVIRIO|1|import_data|uid<bd1>");
        var dep = new Msg(core.Until("CREATE_OBJECT").Last());
        Assert.Equal(("DEPARTMENT", "Brivirio Pro 1"), (dep.GetParam("objtype"), dep.GetParam("name")));
        // The answer carries the guid from the request, and the person created next is placed in
        // the new department's id 8.
        core.Send($"DRALARIA_ROOT|NAME|SETUP_DEPARTMENT|department<8>,name<Brivirio Pro 1>,parent_id<>,guid<{dep.GetParam("guid")}>");
        var person = new Msg(core.Until("CREATE_OBJECT").Last());
        Assert.Equal(("PERSON", "8", "555", "2"), (person.GetParam("objtype"), person.GetParam("parent_id"), person.GetParam("card"), person.GetParam("facility_code")));
        core.Send($"DRALARIA_ROOT|NAME|SETUP_PERSON|person_id<11>,name<Orlov>,surname<Petr>,parent_id<8>,guid<{person.GetParam("guid")}>");
        Assert.StartsWith("BRIVIRIO|1|SYS_INFO|param0<", core.Until("SYS_INFO").Last());
    }

    /// <summary>An upload for a unit the module does not know yet ends at once and leaves no task behind: the unit's import runs once it is known.</summary>
    [Fact]
    public void UploadDataForAnUnknownUnitLeavesNoTaskInProgress()
    {
        core.Send("BRIVIRIO|1|upload_data|uid<bd1>");
        _m.InitDriver();
        core.Send("BRIVIRIO|1|import_data|uid<bd1>");
        // Next must return the import's start line, so the earlier upload for the unknown bd1 has
        // left nothing else pending.
        Assert.Equal("BRIVIRIO|1|SYS_INFO|param0<Data import started>", core.Next());
    }

    /// <summary>The core's name holds the surname both ways: the core's person 11, set up on the device, comes back as set up, and the device's user 9 matches it by name and surname: both updated, none created.</summary>
    [Fact]
    public void ImportDataUpdatesThePersonsTheCoreHolds()
    {
        _m.InitDriver();
        _m.Device.Input("user 9 Orlov Petr");
        core.Send("DRALARIA_ROOT|NAME|SETUP_DEPARTMENT|department<8>,name<Brivirio Pro 1>,parent_id<>");
        core.Send("DRALARIA_ROOT|NAME|SETUP_PERSON|person_id<11>,name<Orlov>,surname<Petr>,parent_id<8>");
        // The core's person must be on the device before the import, so the import finds both
        // users there.
        Assert.True(eventually(() => _m.Device.Users.ContainsKey("user.11")));
        core.Send("BRIVIRIO|1|import_data|uid<bd1>");
        var persons = core.Until("Data import ended").Where(l => l.Contains("objtype<PERSON>")).ToList();
        Assert.Equal(2, persons.Count);
        Assert.All(persons, l => Assert.Matches(@"^CORE\|\|UPDATE_OBJECT\|.*,name<Orlov>,surname<Petr>,", l));
    }

    /// <summary>A core that never answers the import's CREATE_OBJECT of a department, a person or (a device person's level the core has dropped) a level: each wait ends after CoreTimeout and the import ends.</summary>
    [Theory]
    [InlineData("DEPARTMENT")]
    [InlineData("PERSON", "SETUP_DEPARTMENT|department<8>,name<Brivirio Pro 1>,parent_id<>")]
    [InlineData("LEVEL", "SETUP_DEPARTMENT|department<8>,name<Brivirio Pro 1>,parent_id<>", "SETUP_LEVEL|level<1>,name<Main>", "SETUP_PERSON|person_id<6>,name<Olga>,parent_id<8>,level_id<1>")]
    public void ImportDataEndsWhenTheCoreDoesNotAnswer(string objtype, params string[] rootLines)
    {
        _m.InitDriver();
        foreach (var line in rootLines) core.Send("DRALARIA_ROOT|NAME|" + line);
        if (objtype != "LEVEL") _m.Device.Input("user 9 Orlov Petr 555 2");
        else
        {
            Assert.True(eventually(() => _m.Device.Users.ContainsKey("user.6")));
            // The person with level 1 is on the device before the core deletes the level, so the
            // import meets a level the core no longer holds.
            core.Send("DRALARIA_ROOT|NAME|SETUP_DELLEVEL|level<1>");
        }
        core.Send("BRIVIRIO|1|import_data|uid<bd1>");
        var lines = core.Until("Data import ended");
        Assert.Contains(lines, l => l.StartsWith("CORE||CREATE_OBJECT|") && l.Contains($"objtype<{objtype}>"));
        // The end line still comes last although no CREATE_OBJECT was answered.
        Assert.Equal("BRIVIRIO|1|SYS_INFO|param0<Data import ended>", lines.Last());
    }

    [Fact]
    public void ReaderSessionAnswersGetOptions()
    {
        var g = Guid.NewGuid();
        _m.InitDriver();
        core.Send("BRIVIRIO_READER|3|INIT|uid<bd1/door.1/reader.1>,driver<BRIVIRIO>,parent_uid<bd1>");
        core.Send($"BRIVIRIO_READER|3|PEXT_RUN_REACT|pext_session_guid<{g}>,pext_action<PEXT_SESSION_STARTED>,pext_src_type<OPER>,pext_src_id<1>,uid<bd1/door.1/reader.1>");
        core.Send($"BRIVIRIO_READER|3|PEXT_RUN_REACT|pext_session_guid<{g}>,pext_action<GET_OPTIONS>");
        // GET_OPTIONS carried only the guid, yet the answer repeats the source type and id from
        // PEXT_SESSION_STARTED, so the session keeps them.
        Assert.Equal($"BRIVIRIO_READER|3|PEXT_RUN_EVENT|pext_action<SUPPORTED>,pext_session_guid<{g}>,pext_src_id<1>,pext_src_type<OPER>,supported_types<3>", core.Until("SUPPORTED").Last());
    }

    [Theory]
    [InlineData("VERIFICATION_ALLOWED", VerificationResult.Allowed)]
    [InlineData("VERIFICATION_DENIED", VerificationResult.Denied)]
    public async Task VerificationWaitsForTheCoresAnswer(string answer, VerificationResult expected)
    {
        _m.InitDriver();
        core.Send("BRIVIRIO_DOOR|2|INIT|uid<bd1/door.1>,driver<BRIVIRIO>,parent_uid<bd1>,name<Front>");
        Assert.True(eventually(() => _m.Device.Contains("bd1/door.1")));
        // SendRequest is not awaited yet, so the core's answer can be sent while the request waits
        // for it.
        var reply = _m.Services.GetRequiredService<IVerificationLogic>().SendRequest(new VerificationRequest<Identifier<Pin>, int> { UnitUid = "bd1/door.1", RequestId = "r1", PersonUid = "p1", Timeout = 5000 }, default);
        // The request's timeout of 5000 goes to the core as timeout<4000>.
        Assert.Equal("BRIVIRIO_DOOR|2|VERIFICATION_REQUEST|request_id<r1>,timeout<4000>,person_uid<p1>", core.Until("VERIFICATION_REQUEST").Last());
        core.Send($"BRIVIRIO_DOOR|2|{answer}|uid<bd1/door.1>,request_id<r1>");
        Assert.Equal(expected, (await reply).VerificationResult);
    }
}

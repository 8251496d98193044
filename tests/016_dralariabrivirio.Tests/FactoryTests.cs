/*
 * Checks how CreateMsgs turns a device event and a set of unit states into core Msg lines. Each
 * test builds small records that implement the core's interfaces and passes the shared
 * TimeCorrectionService, which CreateMsgs uses for the event's times.
 */
using dralaria.brivirio.module.brivirio_api;
using dralaria.brivirio.module.services.validation;
using dralaria.primitives.poco.interfaces;
using dralaria.primitives.poco.interfaces.messages;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

public class FactoryTests
{
    record Settings(Dictionary<string, object?> D) : ISettings
    {
        public IEnumerable<string> Names => D.Keys;
        public object? this[string name] => D[name];
    }
    record Event(string Uid, string Id, ISettings Settings, DateTime WasOccurred, DateTime WasCreated, string ModelUID, string Description) : IEvent;
    record St(string Uid, string State, bool IsActive) : IState;
    record States(string Uid, IEnumerable<IState> StatesCollection) : IStates;

    static readonly TimeCorrectionService Tc = new(NullLogger<ITimeCorrectionService>.Instance);

    [Fact]
    public void DeviceEventBecomesCoreEventWithCorrectedTime()
    {
        // WasOccurred lies two hours ahead, yet the last assertion requires date and time within a
        // minute of now, so the message's date and time cannot be WasOccurred as given.
        var future = DateTime.Now.AddHours(2);
        // WasCreated is expected back unchanged, as local_date in dd-MM-yy and local_time in
        // HH:mm:ss.
        var t = new DateTime(2026, 12, 13, 9, 8, 7, DateTimeKind.Local);
        var m = new Event("bus/1/reader.in", "CARD_READ", new Settings(new() { ["card"] = 42 }), future, t, "g1", "").CreateMsgs("1", "DRALARIA_ROOT", Tc).Single();
        Assert.StartsWith("DRALARIA_ROOT|1|CARD_READ|card<42>,uid<bus/1/reader.in>,date<", m.ToString());
        // unit_type is the uid's last segment up to its dot, as reader is for bus/1/reader.in and
        // door is for a/door.x below.
        Assert.EndsWith(",unit_type<reader>,local_date<13-12-26>,local_time<09:08:07>,source_guid<g1>", m.ToString());
        Assert.True(Math.Abs((DateTime.ParseExact(m.GetParam("date") + " " + m.GetParam("time"), "dd-MM-yy HH:mm:ss", null) - DateTime.Now).TotalMinutes) < 1);
    }

    [Fact]
    public void StatesAreGroupedPerUnit()
    {
        // Three states of one unit give one message: active ones go into states_to_add and
        // inactive ones into states_to_remove, in input order, each list starting with a
        // separator.
        var ms = new States("", [new St("a/door.x", "OPEN", true), new St("a/door.x", "ALARM", false), new St("a/door.x", "LOCK", true)]).CreateMsgs("1", "R", Tc).Single();
        Assert.Equal("R|1|SETUP_STATES|uid<a/door.x>,unit_type<door>,states_to_add<|OPEN|LOCK>,states_to_remove<|ALARM>", ms.ToString());
    }
}

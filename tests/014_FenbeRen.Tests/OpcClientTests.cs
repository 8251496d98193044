/*
 * Checks the FenbeRen OPC client against in-process DaServer and AeServer classes, whose type
 * GUIDs serve as class ids; their address space and event space are seeded through static members.
 * A static constructor routes client logging into a queue and sets three items. Each test creates
 * a server through Factory, then browses it, subscribes groups, reads and writes, or receives
 * alarm events. All tests share one non-parallel collection because AddressSpace, EventSpace, the
 * Running lists and the logger are static.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using FenbeRen;
using FenbeRen.Misc;
using OpcServer;
using Xunit;

[CollectionDefinition("opc", DisableParallelization = true)]
public class OpcCollection { }

[Collection("opc")]
public class OpcClientTests
{
    /// <summary>
    /// These are the class ids the Factory methods are asked for; any other Guid names no
    /// registered server.
    /// </summary>
    static readonly Guid DA = typeof(DaServer).GUID, AE = typeof(AeServer).GUID;
    /// <summary>
    /// Shared by every test. Messages are kept with their level prefix, and exceptions are left out
    /// of the text.
    /// </summary>
    static readonly ConcurrentQueue<string> Logged = new ConcurrentQueue<string>();

    sealed class Logger : ILogger
    {
        public void Log(LogLevel level, string message) => Logged.Enqueue($"{level} {message}");
        public void Log(LogLevel level, string message, Exception ex) => Logged.Enqueue($"{level} {message}");
    }

    sealed class Item : IItemDa
    {
        public string ItemID { get; set; }
        /// <summary>
        /// Blocking, so that a test can wait with a timeout for the next change delivered from the
        /// group's thread.
        /// </summary>
        public readonly BlockingCollection<ValueData> Changes = new BlockingCollection<ValueData>();
        public void OnDataChanged(ValueData data) => Changes.Add(data);
    }

    static OpcClientTests()
    {
        Utils.InitLogger(new Logger());
        AddressSpace.Set("Plant.Line1.Temp", 21.5);
        AddressSpace.Set("Plant.Line1.On", true);
        AddressSpace.Set("Plant.Pump", 3);
    }

    [Fact]
    public void ListsServersOfEachSpecOnlyOnTheLocalHost()
    {
        // A null host means the local machine. The DA listing must hold exactly the DA class and
        // never the AE one.
        var da = Factory.GetAvailableDaServers(null, null);
        Assert.Equal("OpcStandIn.DA.1", Assert.Single(da, s => s.ClsId == DA).Name);
        Assert.DoesNotContain(da, s => s.ClsId == AE);
        Assert.Contains(Factory.GetAvailableAeServers("localhost", new NetworkCredential("op", "pw")), s => s.ClsId == AE && s.Specification == ServerInfo.Spec.ae);
        // A remote host gives an empty list rather than an error.
        Assert.Empty(Factory.GetAvailableDaServers("10.1.2.3", null));
    }

    [Fact]
    public void ConnectsReportsStatusAndShutdown()
    {
        using var server = Factory.CreateDAServer(DA, null, null);
        Assert.Equal("OPC DA stand-in", server.GetStatus().VendorInfo);
        string reason = null;
        server.OnShutdown += (s, r) => reason = r;
        // Stopping the most recently started server instance raises OnShutdown with the reason
        // given.
        DaServer.Running.Last().Stop("maintenance");
        Assert.Equal("maintenance", reason);
    }

    [Fact]
    public void UnknownServerIsNullAndLogged()
    {
        Assert.Null(Factory.CreateDAServer(Guid.NewGuid(), null, null));
        // The Logger formats entries as level then message, hence the Critical prefix.
        Assert.Contains("Critical CoCreateInstanceEx failed!", Logged);
    }

    [Fact]
    public void BrowsesBranchesThenLeavesWithTheirTypes()
    {
        using var server = Factory.CreateDAServer(DA, null, null);
        // An empty path is the root, which holds a single branch with children.
        var root = server.Browse("");
        Assert.True(Assert.Single(root).HasChildren);
        var plant = server.Browse("Plant");
        // Branches come back by short name and leaves by full item id, which is why Line1 sits
        // next to Plant.Pump.
        Assert.Equal(new[] { "Line1", "Plant.Pump" }, plant.Select(e => e.ItemID));
        Assert.Equal(typeof(int), plant[1].ValueType);
        // Browsing Line1 right after Plant is expected to resolve under Plant, giving the full id
        // Plant.Line1.Temp.
        Assert.Equal(typeof(double), server.Browse("Line1").Single(e => e.ItemID == "Plant.Line1.Temp").ValueType);
        Assert.Empty(server.Browse("Nowhere"));
    }

    [Fact]
    public void SubscribedItemGetsEachChange()
    {
        using var server = Factory.CreateDAServer(DA, null, null);
        // The 20 ms update rate means changes should arrive well inside the 15 s waits.
        var group = server.CreateGroup("sub", 20);
        var item = new Item { ItemID = "Plant.Line1.On" };
        group.PushItems(new List<IItemDa> { item });
        group.Enable();
        // The first callback after Enable carries the current value with GOOD quality.
        Assert.True(item.Changes.TryTake(out var first, 15000));
        Assert.Equal(true, first.Value);
        Assert.Equal(Qualities.GOOD, first.Status.Quality);
        // The quality argument 0x18 is expected to come through as BAD_COMM_FAILURE.
        AddressSpace.Set("Plant.Line1.On", false, 0x18);
        Assert.True(item.Changes.TryTake(out var next, 15000));
        Assert.Equal(Qualities.BAD_COMM_FAILURE, next.Status.Quality);
        group.Disable();
        server.RemoveGroup(group);
    }

    [Fact]
    public async Task ReadsAndWritesThroughTheGroup()
    {
        using var server = Factory.CreateDAServer(DA, null, null);
        var group = server.CreateGroup("rw", 1000);
        var item = new Item { ItemID = "Plant.Pump" };
        group.PushItems(new List<IItemDa> { item });
        // A read before Enable reports SYS_GROUP_NOT_ACTIVE in the result instead of throwing.
        Assert.Equal(Error.SYS_GROUP_NOT_ACTIVE, (await group.Read(item, CancellationToken.None)).Error);
        group.Enable();
        // A double written to an int item is accepted and read back as 7, while a string is
        // rejected as a bad type.
        Assert.Equal(Error.S_OK, await group.Write(item, 7.0, CancellationToken.None));
        var read = await group.Read(item, CancellationToken.None);
        Assert.Equal(7, read.Value);
        Assert.Equal(Error.OPC_E_BADTYPE, await group.Write(item, "many", CancellationToken.None));
        // Items are matched by object, not by ItemID: a new Item with the same id was never
        // pushed, so it is unknown.
        Assert.Equal(Error.SYS_UNKNOWN_ITEM, (await group.Read(new Item { ItemID = "Plant.Pump" }, CancellationToken.None)).Error);
        group.RemoveItems(new List<IItemDa> { item });
        // After RemoveItems, the same object is unknown for writes too.
        Assert.Equal(Error.SYS_UNKNOWN_ITEM, await group.Write(item, 1, CancellationToken.None));
    }

    [Fact]
    public void AeServerDeliversEvents()
    {
        using var server = Factory.CreateAEServer(AE, null, null);
        Assert.Equal("ES2 SM2", server.GetStatus().Implementation);
        var got = new BlockingCollection<List<AeEvent>>();
        server.OnEvents += (s, e) => got.Add(e);
        // Raises on the latest AE instance. The severity, texts, ack flag and single attribute
        // value given here are checked on the delivered event.
        AeServer.Running.Last().Raise("Door1", "Door forced", 700, 5, 4, "DoorForced", "Forced", 3, 3, true, "Alice");
        Assert.True(got.TryTake(out var events, 15000));
        var ev = Assert.Single(events);
        Assert.Equal(("Door1", "Door forced", 700, AeEventType.CONDITION), (ev.Source, ev.Message, ev.Severity, ev.EventType));
        Assert.True(ev.AckRequired);
        Assert.Equal(AeCondStates.ENABLED | AeCondStates.ACTIVE, ev.State);
        Assert.Equal("Alice", Assert.Single(ev.Attributes));
    }

    [Fact]
    public void AeConfigurationListsAreasSourcesAndCategories()
    {
        // EventSpace is static, so these additions remain for later tests in the process.
        EventSpace.Areas.Add("Building1");
        EventSpace.Sources["Door1"] = new[] { "DoorForced" };
        var cat = new Category { Id = 5, EventType = 4, Description = "Access" };
        cat.Conditions["DoorForced"] = new[] { "Forced", "Held" };
        cat.Attributes[1] = ("Person", 8);
        EventSpace.Categories.Add(cat);
        using var server = Factory.CreateAEServer(AE, null, null);
        var conf = server.ReadConfiguration();
        Assert.Equal("/Building1", Assert.Single(conf.Areas).QualifiedName);
        Assert.Equal("DoorForced", Assert.Single(Assert.Single(conf.Sources).Conditions));
        // The category's event type 4 is expected under CONDITION, which leaves SIMPLE empty.
        // Attribute type code 8 is read back as string.
        Assert.Empty(conf.EventCategories[AeEventType.SIMPLE]);
        var access = Assert.Single(conf.EventCategories[AeEventType.CONDITION]);
        Assert.Equal(new[] { "Forced", "Held" }, Assert.Single(access.Conditions).SubConditions);
        Assert.Equal(typeof(string), access.Attributes[1].ValueType);
    }
}

/*
 * Checks the frame codec and the tree rules the driver relies on. PacketConverter must stuff
 * marker-valued bytes, reject a frame whose checksum fails and accept a frame with no units.
 * Synchronizer must give a new node an id that skips a kept stored sibling. DeviceTreeReader must
 * turn .mdb rows into typed nodes by level and type.
 */
using System;
using System.IO;
using System.Linq;
using CSharpRunUtils.IntellectTree.Synchronization;
using QuadeDor.cerberus_run.Protocol;
using QuadeDor.cerberus_run.TreeBuilder;
using Xunit;

public class RuleTests
{
    [Fact]
    public void FrameStuffsMarkerBytesAndDropsBadCrc()
    {
        var conv = new PacketConverter();
        var data = conv.Build(Packet.Command(ApplicationUnit.Commands.Reset, 0xEBEC, 1, 0xEB, 0xECEB, 0xEC));
        Assert.Equal(2, data.Count(b => b == 0xEB));
        // Copied first because Parse consumes data by ref.
        var bad = data.ToList();
        var u = conv.Parse(ref data).ApplicationUnits.Single();
        // 60396 is 0xEBEC, 235 is 0xEB, 60651 is 0xECEB and 236 is 0xEC, so unstuffing restores
        // every field.
        Assert.Equal("60396 235 60651 236", $"{u.SerialNumber} {u.LineAddress} {u.DeviceID} {u.ChannelNumber}");
        // Flipping one bit in byte 2 makes the checksum fail, so Parse returns null instead of a
        // packet.
        bad[2] ^= 0x10;
        Assert.Null(conv.Parse(ref bad));
    }

    [Fact]
    public void FrameWithoutUnitsIsParsed()
    {
        var conv = new PacketConverter();
        var data = conv.Build(new Packet { FrameType = Packet.FrameTypes.Supervision, SupervisionFrameType = Packet.SupervisionFrameTypes.ACK });
        Assert.Equal(7, data.Count);
        Packet p = conv.Parse(ref data);
        Assert.NotNull(p);
        Assert.Equal(Packet.SupervisionFrameTypes.ACK, p.SupervisionFrameType);
        Assert.Empty(p.ApplicationUnits);
    }

    [Fact]
    public void NewNodeSkipsTheIdOfAKeptStoredSibling()
    {
        var stored = new SyncObject("R", "1");
        var kept = new SyncObject("T", "1.1") { SyncOptions = SyncOptions.Update };
        kept.Address["_id"] = new SyncParam(1);
        stored.AddChild(kept);
        var device = new SyncObject("R");
        var added = new SyncObject("T");
        added.Address["_id"] = new SyncParam(2);
        device.AddChild(added);
        Synchronizer.Synchronize(stored, device);
        // Id 1.1 is held by the kept sibling, so the new child gets 1.2.
        Assert.Equal("1.2", added.Id);
    }

    [Fact]
    public void ConfigRowsBuildTheTreeByLevelAndType()
    {
        Environment.SetEnvironmentVariable("ODBCSYSINI", AppDomain.CurrentDomain.BaseDirectory);
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mdb");
        // Row 32 of type 6 is an IO module with sub-rows 1 and 2; row 33 has unknown type 99.
        Mdb.Write(file, new[] { new object[] { 1, 0, 0f, 0, 3, "S" }, new object[] { 1, 2, 0f, 0, 2, "L" }, new object[] { 1, 2, 32f, 0, 6, "IO" },
            new object[] { 1, 2, 32f, 1, 3, "O" }, new object[] { 1, 2, 32f, 2, 5, "I" }, new object[] { 1, 2, 33f, 0, 99, "?" } });
        Assert.True(DeviceTreeReader.Read(file, 1, out SyncObject tree, out string error));
        // Single at both levels shows the row of unknown type 99 adds no node.
        SyncObject io = tree.GetChildren().Single().GetChildren().Single();
        // The address 32 becomes _id 20, that is 0x20.
        Assert.Equal("CERBERUS_FDCIO_2 20", io.Type + " " + io.Address["_id"]);
        Assert.Equal(new[] { "CERBERUS_FDCIO_2_O 1", "CERBERUS_FDCIO_2_I 2" }, io.GetChildren().Select(c => c.Type + " " + c.Address["_id"]));
        File.Delete(file);
    }
}

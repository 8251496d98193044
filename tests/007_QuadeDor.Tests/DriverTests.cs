/*
 * Runs the station driver as its App singleton, feeding text messages through OnMessage and
 * collecting what it sends to the core. A background thread plays the panel on the serial pair: it
 * parses each frame, records information-frame commands in _commands, and answers a supervision
 * poll with one event from _events or otherwise with an ACK. start must run first in each test; it
 * sends the station, line and FDT INIT messages and echoes TREE_SEND_COMPLETE, after which the
 * line begins polling. _mute lets a test silence the panel, and _frames counts the frames it
 * answered.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CSharpRunUtils;
using ITV.Misc;
using QuadeDor.cerberus_run;
using QuadeDor.cerberus_run.Protocol;
using Tests.Shared;
using Xunit;
using Unit = QuadeDor.cerberus_run.Protocol.ApplicationUnit;

// The station driver as Main joins it: App root, messages in through OnMessage, a panel on a pty pair.
public class DriverTests : IDisposable
{
    /// <summary>
    /// Port 3 matches the _com_port&lt;3&gt; that start sends, and its Folder holds the test's
    /// config files.
    /// </summary>
    readonly SerialPair _line = new SerialPair(3);
    readonly CollectingSender _core = new CollectingSender();
    /// <summary>
    /// Blocking, so command can wait with a timeout for the driver's next command frame.
    /// </summary>
    readonly BlockingCollection<Unit> _commands = new BlockingCollection<Unit>();
    readonly ConcurrentQueue<Unit> _events = new ConcurrentQueue<Unit>();
    /// <summary>
    /// Written by the test thread and read by the panel thread, hence volatile.
    /// </summary>
    volatile bool _mute;
    /// <summary>
    /// Changed only through Interlocked.Increment on the panel thread; DisableStopsTheLine reads it
    /// twice to check that traffic has stopped.
    /// </summary>
    int _frames;

    public DriverTests()
    {
        // unixODBC looks up its ini files in the folder named by ODBCSYSINI, here the test output
        // folder.
        Environment.SetEnvironmentVariable("ODBCSYSINI", AppDomain.CurrentDomain.BaseDirectory);
        LocalResources.Init(typeof(QuadeDor.cerberus_run.Properties.Resources));
        App.Init(new DevicesFactory(), "1");
        App.Inst.MessageSender = _core;
        // A background thread, so its blocking Read does not keep the process alive.
        new Thread(panel) { IsBackground = true }.Start();
    }

    // What is still queued (a READ_CONFIG's line restart) runs first, or it would restart the line after the release.
    public void Dispose() { App.Inst.Invoke(() => { }).Wait(); App.Inst.Release(); _line.Dispose(); }

    // Answers each frame as the station does: a poll with a queued event, anything else with an ACK.
    void panel()
    {
        var conv = new PacketConverter();
        var buffer = new List<byte>();
        // Read(-1) blocks until a byte comes; a null ends the loop, which happens once the pair is
        // closed in Dispose.
        for (byte? b; (b = _line.Read(-1)) != null;)
        {
            buffer.Add(b.Value);
            // Parsing waits for a 0xEB marker with at least 7 bytes buffered, the length of a
            // frame with no units; Parse consumes the frame from buffer by ref.
            Packet p = b == 0xEB && buffer.Count >= 7 ? conv.Parse(ref buffer) : null;
            // While muted, frames are still read and dropped, so the driver sees a silent panel
            // rather than a stalled line.
            if (p == null || _mute) continue;
            Interlocked.Increment(ref _frames);
            if (p.FrameType == Packet.FrameTypes.Information) p.ApplicationUnits.ForEach(_commands.Add);
            // The ACK echoes the serial number of every unit received.
            Packet reply = Packet.Ack(p.ApplicationUnits.ConvertAll(u => u.SerialNumber));
            // A poll carries at most one queued event, so each event takes one poll cycle to
            // arrive.
            if (p.FrameType == Packet.FrameTypes.Supervision && _events.TryDequeue(out Unit e)) { reply = new Packet(); reply.ApplicationUnits.Add(e); }
            _line.Write(conv.Build(reply).ToArray());
        }
    }

    void send(string text) { var m = new Msg(text); App.Inst.OnMessage(ref m); }

    Msg wait(string type, string action, string state = null) =>
        _core.WaitFor(m => m.SourceType == type && m.Action == action && (state == null || m.GetParam("state") == state));

    Unit command(Unit.Commands c)
    {
        // Each TryTake waits up to 15 seconds and skips other commands; null means no matching
        // command came in time.
        for (Unit u; _commands.TryTake(out u, 15000);) if (u.Command == c) return u;
        return null;
    }

    void start(int station = 1)
    {
        // Station, line and FDT get ids 1, 1.2 and 1.2.1A; a parent must be sent before its child.
        send($"CERBERUS|1|INIT|parent_type<SLAVE>,name<S>,guid<{Guid.NewGuid()}>,_id<{station}>,_com_port<3>,_timeout<300>");
        send($"CERBERUS_LINE|1.2|INIT|parent_type<CERBERUS>,parent_id<1>,name<L>,guid<{Guid.NewGuid()}>,_id<2>");
        send($"CERBERUS_FDT|1.2.1A|INIT|parent_type<CERBERUS_LINE>,parent_id<1.2>,name<F>,guid<{Guid.NewGuid()}>,_id<1A>");
        Assert.NotNull(wait("CERBERUS", "TREE_SEND_COMPLETE"));
        Assert.False(_commands.TryTake(out _, 300)); // the line waits for the core's echo
        send("CERBERUS|1|TREE_SEND_COMPLETE|");
        // The first command after the echo is ReportAllEvents, carrying the station address from
        // _id.
        Assert.Equal(station, command(Unit.Commands.ReportAllEvents).StationAddress);
        Assert.NotNull(wait("CERBERUS", "NORMAL_LINK"));
    }

    /// <summary>
    /// One code sets both Status and Mode, so the same helper serves both sub-frame types; the
    /// stamp 26-03-05 14:07:09 comes back as date 05-03-26 and time 14:07:09.
    /// </summary>
    void queue(Unit.SubFrameTypes type, int code, ushort line, uint device) =>
        _events.Enqueue(new Unit { SerialNumber = 7, SubFrameType = type, Status = (Unit.Statuses)code, Mode = (Unit.Modes)code,
            StationAddress = 1, LineAddress = line, DeviceID = device, Year = 26, Month = 3, Day = 5, Hour = 14, Minute = 7, Second = 9 });

    [Fact]
    public void LinkGoesNormalThenLostWhenPanelIsSilent()
    {
        start();
        Assert.NotNull(wait("CORE", "SET_STATE", "STATUS_NORMAL"));
        _mute = true;
        Assert.NotNull(wait("CERBERUS", "LOST_LINK"));
        // The FDT must fall back to STATUS_UNKNOWN, and the condition only counts it once
        // LOST_LINK has been sent.
        Assert.NotNull(_core.WaitFor(m => m.GetParam("objtype") == "CERBERUS_FDT" && m.GetParam("state") == "STATUS_UNKNOWN" && _core.Sent.Any(x => x.Action == "LOST_LINK")));
    }

    [Fact]
    public void PanelStatusBecomesEventAndState()
    {
        start();
        queue(Unit.SubFrameTypes.Status, 0x0001, 2, 0x1A);
        Msg e = wait("CERBERUS_FDT", "STATUS_ALARM");
        Assert.Equal("05-03-26 14:07:09", e.GetParam("date") + " " + e.GetParam("time"));
        Assert.NotNull(_core.WaitFor(m => m.GetParam("objid") == "1.2.1A" && m.GetParam("state") == "STATUS_ALARM"));
    }

    [Fact]
    public void StationStateCollectsLineTroubleAndModeStates()
    {
        start();
        queue(Unit.SubFrameTypes.Status, 0x000C, 2, 0); // device 0: the whole line
        queue(Unit.SubFrameTypes.Mode, 0x0028, 0, 0);   // line 0: the station
        Assert.NotNull(wait("CERBERUS_LINE", "STATUS_TROUBLE_SHORT"));
        Assert.NotNull(wait("CERBERUS", "MODE_TEST_LED"));
        // The station state is the set of its active states joined by '+', sorted here because
        // their order is not fixed.
        var states = _core.WaitFor(m => m.GetParam("objid") == "1" && m.GetParam("state").Contains("MODE_LED")).GetParam("state").Split('+');
        Assert.Equal(new[] { "MODE_LED", "MODE_TEST", "STATUS_NORMAL", "STATUS_TROUBLE_SHORT" }, states.OrderBy(s => s));
    }

    [Fact]
    public void DeviceCommandGoesToPanelWithItsAddress()
    {
        start();
        send("CERBERUS_FDT|1.2.1A|CMD_RESET|");
        Unit u = command(Unit.Commands.Reset);
        Assert.Equal("1 2 26 0", $"{u.StationAddress} {u.LineAddress} {u.DeviceID} {u.ChannelNumber}");
    }

    [Fact]
    public void SetTimeSendsTheClock()
    {
        start();
        send("CERBERUS|1|CMD_SET_TIME|");
        Unit u = command(Unit.Commands.SynchronizeTime);
        // The panel clock takes a two-digit year.
        Assert.Equal(DateTime.Now.Year % 100, u.Year);
        Assert.Equal(DateTime.Now.Day, u.Day);
    }

    [Fact]
    public void ReadConfigSynchronizesTheTreeWithTheFile()
    {
        start();
        string file = Path.Combine(_line.Folder, "cfg.mdb");
        Mdb.Write(file, new[] { new object[] { 1, 0, 0f, 0, 3, "S" }, new object[] { 1, 2, 0f, 0, 2, "L" }, new object[] { 1, 2, 48f, 0, 3, "M" } });
        send($"CERBERUS|1|READ_CONFIG|filename<{file}>");
        Assert.NotNull(wait("CERBERUS", "READ_CONFIG_SUCCESS"));
        var sent = _core.Sent;
        // The FDT built by start is not in the file, so synchronizing deletes it.
        Assert.Contains(sent, m => m.Action == "DELETE_OBJECT" && m.GetParam("objid") == "1.2.1A");
        Assert.Contains(sent, m => m.Action == "CREATE_OBJECT" && m.GetParam("objtype") == "CERBERUS_FDM" && m.GetParam("_id") == "30" && m.GetParam("parent_id") == "1.2");
        Assert.Contains(sent, m => m.Action == "UPDATE_OBJECT" && m.GetParam("name") == "L 1.2");
        Assert.NotNull(command(Unit.Commands.ReportAllEvents)); // the line restarts after the sync
    }

    [Fact]
    public void ReadConfigFailsOnMissingFileOrPanel()
    {
        // Station 5 does not match station 1 in the file written later, so the second READ_CONFIG
        // fails with Panel not found.
        start(5);
        string file = Path.Combine(_line.Folder, "cfg.mdb");
        send($"CERBERUS|1|READ_CONFIG|filename<{file}>");
        Assert.Equal("Error opening the file", wait("CERBERUS", "READ_CONFIG_FAIL").GetParam("param0"));
        // Clearing stops the second wait from matching the first failure.
        _core.Clear();
        Mdb.Write(file, new[] { new object[] { 1, 0, 0f, 0, 3, "S" } });
        send($"CERBERUS|1|READ_CONFIG|filename<{file}>");
        Assert.Equal("Panel not found", wait("CERBERUS", "READ_CONFIG_FAIL").GetParam("param0"));
    }

    [Fact]
    public void ReconnectAndNewParamsRestartTheLine()
    {
        start();
        send("CERBERUS|1|RECONNECT|");
        Assert.NotNull(command(Unit.Commands.ReportAllEvents));
        send("CERBERUS|1|SET_PARAMS|name<S>,_id<9>,_com_port<3>,_timeout<300>");
        // A new _id restarts the line, and the first command then carries station address 9.
        Assert.Equal(9, command(Unit.Commands.ReportAllEvents).StationAddress);
    }

    [Fact]
    public void DisableStopsTheLine()
    {
        start();
        send("CERBERUS|1|DISABLE_OBJ|");
        send("CERBERUS_LINE|1.2|CMD_RESET|");
        // Lets in-flight frames settle, then expects no new frame in the next second and no Reset
        // sent to the panel.
        Thread.Sleep(500);
        int frames = _frames;
        Thread.Sleep(1000);
        Assert.Equal(frames, _frames);
        Assert.DoesNotContain(_commands, u => u.Command == Unit.Commands.Reset);
    }
}

/*
 * Checks that the SDK client reports a refused licence and keeps its queries closed, against a
 * CamsServer named cams. The static constructor writes SdkLocalConfig.xml, naming server cams,
 * into the SDK folder under the output directory before any client exists. The instance
 * constructor fills the server with one controller, two sensors and two zones. The nested Client
 * turns every SDK callback into a short text line in Log, and Wait polls that log for an exact
 * line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Rennovio.Cams.Core;
using Rennovio.Cams.Sdk;
using Rennovio.Client.Core.Communications;
using Xunit;

public class CamsSdkTests : IDisposable
{
    /// <summary>
    /// Each override writes a fixed-format line, and tests wait for exact text, so changing a
    /// format string breaks every Wait or DoesNotContain that spells that line out.
    /// </summary>
    class Client : Cams3SdkBase
    {
        public readonly List<string> Log = new List<string>();
        /// <summary>
        /// Add and Wait both lock Log, so callback threads and the test thread never touch the list
        /// at the same time.
        /// </summary>
        void Add(string s) { lock (Log) Log.Add(s); }
        public override void LicenceError(string m) => Add("Licence " + m);
        public override void ConnectionStatusEx(bool c, string server) => Add($"Conn {c} {server}");
        public override void TrialLicenceReminder(bool st, DateTime sd, bool ct, DateTime cd) => Add($"Trial {st} {ct}");
        public override void ControllerStatus(SdkCtrlStatus s) => Add($"Ctrl {s.Id} {s.Connected}");
        public override void AutoAckChanged(bool on, long delay, bool sens, bool sys) => Add($"AutoAck {on} {delay}");
        public override void RedundancyStateChanged(QuorumType t, QuorumState s, QuorumRole r, string p) => Add($"Redundancy {r} {p}");
        public override void EditModeChanged(bool e) => Add($"Edit {e}");
        public override void ZoneAlarm(long id, DateTime t, AlarmType a, bool ack, SdkCtrlData c, SdkSensorData s, SdkZoneData z, SdkLocationInfo l) => Add($"ZoneAlarm {id} {a} {z.Name} {s.Name}");
        public override void SensorAlarmEx(long id, DateTime t, AlarmType a, bool ack, SdkCtrlData c, List<SdkSensorData> s, bool v, SdkLocationInfo l, bool otdr) => Add($"SensorAlarmEx {id} {a} {s.Count} {v}");
        public override void SystemAlarm(long id, DateTime t, AlarmType a, bool ack, SdkCtrlData c) => Add($"SystemAlarm {id} {a} {c.Name}");
        public override void AlarmAcknowledged(long id) => Add($"Acked {id}");
        public override void AlarmCleared(long id) => Add($"Cleared {id}");
        public override void ZoneEventEx(long id, DateTime t, bool ack, bool act, bool dyn, SdkCtrlData c, SdkSensorData s, SdkZoneData z, SdkLocationInfo l, string cls, int conf) => Add($"ZoneEventEx {id} {z.Name} {cls} {conf}");
        public override void ZoneEventAcknowledged(long id) => Add($"EventAcked {id}");
        public override void ZoneEventDeactivated(long id) => Add($"EventDeactivated {id}");
        public override void ZoneEventCleared(long id) => Add($"EventCleared {id}");
        public override void OnZoneStatusUpdate(SdkZoneData z, SdkZoneStatus s) => Add($"ZoneStatus {z.Name} {s}");
        public override void ZoneIsolatedEx(int id, string name, bool iso, string config) => Add($"Isolated {name} {iso}");

        public void Wait(string line)
        {
            // Polls up to 100 times at 50 ms, about 5 seconds, then asserts once more so a miss
            // fails with the whole log shown.
            for (int i = 0; i < 100; i++) { lock (Log) if (Log.Contains(line)) return; Thread.Sleep(50); }
            lock (Log) Assert.Contains(line, Log);
        }
    }

    /// <summary>
    /// Runs once per test run, before the first instance, so the config is on disk before any
    /// Client reads it; TrimEnd avoids a doubled slash before SDK.
    /// </summary>
    static CamsSdkTests()
    {
        var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'), "SDK");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "SdkLocalConfig.xml"),
            "<client_configuration><server_comms><server_name>cams</server_name></server_comms></client_configuration>");
    }

    /// <summary>
    /// xUnit builds a new class instance per test, so each test gets a fresh server.
    /// </summary>
    readonly CamsServer server = new CamsServer("cams");
    Client sdk;

    /// <summary>
    /// Controller 1 holds sensors 11 and 12; zone 21 covers sensor 11 and zone 22 covers sensor 12,
    /// each up to cable position 100.
    /// </summary>
    public CamsSdkTests()
    {
        var c = server.AddController(1, "C1");
        c.AddSensor(11, 1, "S1");
        c.AddSensor(12, 2, "S2");
        server.AddZone(21, "Z1", new SensorSection { SensorId = 11, CableEnd = 100 });
        server.AddZone(22, "Z2", new SensorSection { SensorId = 12, CableEnd = 100 });
    }

    /// <summary>
    /// The null check keeps Dispose from throwing when a test never created the client.
    /// </summary>
    public void Dispose() => sdk?.Disconnect();

    [Fact]
    public void TheServerRefusesTheLicenceAndQueriesStayClosed()
    {
        sdk = new Client();
        sdk.Wait("Licence ClientLicenceStatus_NotLicensed");
        Assert.True(sdk.HasLicenceError);
        // Gives a late connection report 200 ms to appear before asserting that it never came.
        Thread.Sleep(200);
        Assert.DoesNotContain("Conn True cams", sdk.Log);
        Assert.Null(sdk.GetControllers());
    }
}

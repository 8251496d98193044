/*
 * Tests drive CamMonitorControl against a native library placed in a temporary install. Host
 * builds each install folder, links a library into its modules folder under the control's expected
 * file name, and writes the install path to the registry just before a control is built. Monitor
 * puts the control on a Form and records each event it raises as a short string. Tests call the
 * control, use Host.Sim to drive or query the library directly, and call Monitor.Until to pump
 * messages until an expected event string appears. Parallel runs are disabled because the registry
 * value, environment variables and loaded library are shared by every test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CamMonitorNativeLibrary;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's install as the control finds it: the registry's InstallPath (Mono: MONO_REGISTRY_PATH), its modules
// folder (named as the code writes it) holding the library, a link to the stand-in so the tests reach the loaded copy.
static class Host
{
    /// <summary>
    /// A fresh GUID keeps each run's installs and registry file apart from earlier runs.
    /// </summary>
    static readonly string Dir = Path.Combine(Path.GetTempPath(), "cammon-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The folder of the test assembly, where Install finds the libraries it links into an install.
    /// </summary>
    static readonly string Bin = Path.GetDirectoryName(typeof(Host).Assembly.Location);
    /// <summary>
    /// Static initializers run in textual order, so Dir and Bin must stay above this line;
    /// otherwise Install would see them as null.
    /// </summary>
    internal static readonly string Main = Install("libCamMonitorNative.so");

    /// <summary>
    /// A static constructor runs before Host is first used, so the registry path is set before any
    /// Use call writes InstallPath.
    /// </summary>
    static Host() { Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "reg")); }

    [DllImport("libc")] static extern int symlink(string target, string link);
    /// <summary>
    /// The export takes one command line and returns a text answer; tests use commands such as
    /// "frame", "size", "monitors" and "param name".
    /// </summary>
    [DllImport("libCamMonitorNative.so")] static extern IntPtr CamMonitorStandIn(string line);
    // Compiled (and the stand-in bound by its own name) only when first called, after a control has loaded it as
    // the install's library, the name it is then known by.
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string Sim(string line) => Marshal.PtrToStringAnsi(CamMonitorStandIn(line));

    /// <summary>
    /// Example on 64-bit: Install("libCamMonitorNative.so") returns Dir/libCamMonitorNative.so/ and
    /// links CamMonitorNative_x64.dll inside its Modules64 folder. With null the folder is named
    /// "empty" and its modules folder stays empty. The symlink result is ignored, so installing the
    /// same library twice keeps the first link.
    /// </summary>
    internal static string Install(string lib)
    {
        var root = Path.Combine(Dir, lib ?? "empty") + "/";
        var modules = root + (IntPtr.Size == 4 ? @"Modules\" : @"Modules64\");
        Directory.CreateDirectory(modules);
        if (lib != null) symlink(Path.Combine(Bin, lib), Path.Combine(modules, IntPtr.Size == 4 ? "CamMonitorNative_x86.dll" : "CamMonitorNative_x64.dll"));
        return root;
    }

    /// <summary>
    /// Each Monitor calls this before constructing its control, so the control reads the root named
    /// by the most recent Use.
    /// </summary>
    internal static void Use(string root) =>
        RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(@"SOFTWARE\DRAREREX\Intellect").SetValue("InstallPath", root);
}

// A consumer's window holding the control; every event it raises is noted as text.
sealed class Monitor : IDisposable
{
    internal readonly Form Form = new Form();
    internal readonly CamMonitorControl Cm;
    internal readonly List<string> Seen = new List<string>();

    /// <summary>
    /// A null root means the main install. When show is false the form stays hidden, so the control
    /// is not loaded until the test calls Form.Show.
    /// </summary>
    internal Monitor(bool show = true, string root = null)
    {
        Host.Use(root ?? Host.Main);
        Cm = new CamMonitorControl();
        Cm.ReadyStateChange += (s, e) => Seen.Add("ready " + e.state);
        Cm.OnConnectStateChanged += (s, e) => Seen.Add("conn " + e.state);
        Cm.OnCamListChange += (s, e) => Seen.Add($"cam {e.camId} {e.action}");
        Cm.OnLayoutSwitched += (s, e) => Seen.Add("layout " + e.msg);
        Cm.OnMsgReceive += (s, e) => Seen.Add("msg " + e.msg);
        Cm.DblClick += (s, e) => Seen.Add($"dbl {e.button} {e.shift} {e.x} {e.y}");
        Cm.MouseDownEvent += (s, e) => Seen.Add($"down {e.x} {e.y}");
        Cm.OnMonitorEvent += (s, e) => Seen.Add($"event {e.eventType} {e.param1} {e.param2}");
        Cm.OnUserTimeEnter += (s, e) => Seen.Add($"time {e.camId} {e.date}");
        Form.Controls.Add(Cm);
        if (show) Form.Show();
    }

    // Events posted with BeginInvoke arrive once the window's messages are pumped.
    internal void Until(string seen)
    {
        // Checks every 10 ms for up to 5 seconds, using DoEvents to deliver queued events to the
        // handlers on this thread. The final assert reports a timeout together with everything
        // seen.
        for (var end = DateTime.Now.AddSeconds(5); !Seen.Contains(seen) && DateTime.Now < end; Thread.Sleep(10)) Application.DoEvents();
        Assert.Contains(seen, Seen);
    }

    /// <summary>
    /// Disposing the form also disposes its child control; the resize test relies on this to
    /// release the library's monitor.
    /// </summary>
    public void Dispose() => Form.Dispose();
}

public class Loading
{
    [Fact]
    public void Control_loads_the_newest_table_from_the_install_the_registry_names()
    {
        using (var m = new Monitor())
        {
            // The default install reaches version 3, and the version report names the file linked
            // by Install.
            Assert.Equal(3, m.Cm.LoadedVersion);
            Assert.Contains("File: CamMonitorNative_x64.dll", m.Cm.DllImportVersions);
            m.Until("ready 4");
        }
    }

    [Fact]
    public void Library_without_the_newest_table_gives_version_1_and_no_messages()
    {
        // With this variable set to 1 the control ends up at version 1; the finally clears it so
        // later tests load version 3 again.
        Environment.SetEnvironmentVariable("CAMMONITOR_SDK_VERSION", "1");
        try
        {
            using (var m = new Monitor())
            {
                Assert.Equal(1, m.Cm.LoadedVersion);
                // At version 1, message objects are refused while ordinary calls such as Connect
                // still work.
                Assert.Throws<NotImplementedException>(() => m.Cm.AsMessage(1));
                m.Cm.Connect("127.0.0.1", "op", "pw", "", 0);
                Assert.Equal(1, m.Cm.IsConnected());
            }
        }
        finally { Environment.SetEnvironmentVariable("CAMMONITOR_SDK_VERSION", null); }
    }

    [Fact]
    public void Library_without_a_table_is_bound_by_its_exports()
    {
        // The table loader is bound once per process: a fresh domain sees this library first.
        var domain = AppDomain.CreateDomain("v0", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            domain.DoCallBack(() =>
            {
                var m = new Monitor(false, Host.Install("libCamMonitorNativeV0.so"));
                m.Cm.Connect("127.0.0.1", "op", "pw", "", 0);
                // The callback runs in the other domain, so its results come back as one string
                // through domain data. The expected answer is version 0, connected, and the
                // address used.
                AppDomain.CurrentDomain.SetData("r", $"{m.Cm.LoadedVersion} {m.Cm.IsConnected()} {m.Cm.GetCurIp()}");
                m.Cm.Detach();
            });
            Assert.Equal("0 1 127.0.0.1", domain.GetData("r"));
        }
        finally { AppDomain.Unload(domain); }
    }

    [Fact]
    public void No_library_in_the_install_gives_the_not_found_exception()
    {
        // The install has a modules folder but no library in it, so the control's constructor
        // throws.
        Assert.Throws<CamMonitorControl.CamMonitorLibNotFoundException>(() => new Monitor(root: Host.Install(null)));
    }

    [Fact]
    public void Library_that_cannot_be_bound_gives_the_not_found_exception()
    {
        // Another library in the library's place; a fresh domain keeps it from the table loader bound once per process.
        var domain = AppDomain.CreateDomain("other", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            domain.DoCallBack(() => AppDomain.CurrentDomain.SetData("r",
                Record.Exception(() => new Monitor(false, Host.Install("libwinscard.so")))?.GetType().Name));
            Assert.Equal("CamMonitorLibNotFoundException", domain.GetData("r"));
        }
        finally { AppDomain.Unload(domain); }
    }

    [Fact]
    public void Designer_gets_the_design_time_monitor()
    {
        var runtime = LicenseManager.CurrentContext;
        // A design-time license context makes the control skip the library entirely: version -1, a
        // fixed back colour and an empty layout.
        LicenseManager.CurrentContext = new DesigntimeLicenseContext();
        try
        {
            var cm = new CamMonitorControl();
            Assert.Equal(-1, cm.LoadedVersion);
            Assert.Equal(Color.LightSteelBlue, cm.BackColor);
            Assert.Equal("", cm.GetLayout());
        }
        finally { LicenseManager.CurrentContext = runtime; }
    }
}

public class Jobs
{
    [Fact]
    public void Connect_and_disconnect_the_video_server()
    {
        using (var m = new Monitor())
        {
            m.Cm.Connect("127.0.0.1", "op", "pw", "arch", 0);
            Assert.Equal(1, m.Cm.IsConnected());
            Assert.Equal("127.0.0.1", m.Cm.GetCurIp());
            m.Until("conn 1");
            // Disconnect returns 0 and raises the connect-state event again, this time with state
            // 0.
            Assert.Equal(0, m.Cm.Disconnect());
            Assert.Equal(0, m.Cm.IsConnected());
            m.Until("conn 0");
        }
    }

    [Fact]
    public void Cameras_are_shown_set_up_and_removed()
    {
        using (var m = new Monitor())
        {
            Assert.Equal(-1, m.Cm.ShowCam(3, 1, 1));   // not connected
            m.Cm.Connect("127.0.0.1", "op", "pw", "", 0);
            m.Cm.ShowCam(3, 1, 1);
            m.Cm.ShowCam(5, 0, 1);
            // The layout lists the shown cameras in the order they were added.
            Assert.Equal("3,5", m.Cm.GetLayout());
            Assert.Equal(0, m.Cm.SetCamProcessing(5, 2, 40));
            Assert.Equal(40, m.Cm.GetCamProcessing(5, 2, 0));
            Assert.Equal(0, m.Cm.SetCamSize(5, 320, 240));
            m.Cm.RemoveAllCams();
            Assert.Equal("", m.Cm.GetLayout());
            m.Until("cam 5 0");
            // Each ShowCam raises an added-camera event followed by a layout event. RemoveAllCams
            // raises one removal event per camera and then a single empty layout.
            Assert.Equal(new[] { "cam 3 1", "layout 3", "cam 5 1", "layout 3,5", "cam 3 0", "cam 5 0", "layout " },
                m.Seen.FindAll(s => s.StartsWith("cam") || s.StartsWith("layout")));
        }
    }

    [Fact]
    public void Messages_go_to_the_server_and_the_monitor()
    {
        using (var m = new Monitor())
        {
            Assert.Equal(-1, m.Cm.SendRawMessage("CAM|3|REC"));   // no server yet
            // Reacting on the monitor needs no server connection, unlike SendRawMessage.
            Assert.Equal(0, m.Cm.DoReactMonitor("MONITOR|1|ACTIVATE"));
            m.Cm.Connect("127.0.0.1", "op", "pw", "", 0);
            Assert.Equal(0, m.Cm.SendRawMessage("CAM|3|REC"));
            m.Cm.SetParam("export_format", "pgm");
            m.Until("msg CAM|3|REC");
            m.Until("msg MONITOR|1|ACTIVATE");
            // The library reports the value it stored from SetParam, which shows the call passed
            // through.
            Assert.Equal("pgm", Host.Sim("param export_format"));
        }
    }

    [Fact]
    public void Current_frame_is_exported_into_the_export_folder()
    {
        using (var m = new Monitor())
        {
            var dir = Path.Combine(Path.GetTempPath(), "cammon-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            m.Cm.SetExportDir(dir);
            Assert.Equal(dir, m.Cm.GetExportDir());
            m.Cm.Connect("127.0.0.1", "op", "pw", "", 0);
            // Returns an empty path for a camera that is not shown.
            Assert.Equal("", m.Cm.GetCurrentFrame(7, 80));   // not shown
            m.Cm.ShowCam(7, 0, 1);
            m.Cm.SetCamParams(7, 40, 25);
            var file = m.Cm.GetCurrentFrame(7, 80);
            // The file is written into the export folder set above, named after the camera.
            Assert.Equal(Path.Combine(dir, "cam7_1.pgm"), file);
            Assert.StartsWith("P5\n# quality 80\n40 30\n", File.ReadAllText(file));
            // A text longer than the first buffer (1000) is asked for again with the size the library gives.
            var longDir = new string('d', 1500);
            m.Cm.SetExportDir(longDir);
            Assert.Equal(longDir, m.Cm.GetExportDir());
        }
    }

    [Fact]
    public void Options_reach_the_library_once_the_control_is_loaded()
    {
        using (var m = new Monitor(false))
        {
            m.Cm.OverlayMode = 5;                       // kept by the control until Load, then dropped
            Assert.Equal(5, m.Cm.OverlayMode);
            m.Form.Show();
            Assert.Equal(0, m.Cm.OverlayMode);
            m.Cm.KeysOptions = 9;
            // The largest uint passes through and reads back unchanged.
            m.Cm.RestoreModeTimeout = uint.MaxValue;
            Assert.Equal(9, m.Cm.KeysOptions);
            Assert.Equal(uint.MaxValue, m.Cm.RestoreModeTimeout);
        }
    }

    [Fact]
    public void What_happens_on_the_monitor_comes_out_as_events()
    {
        using (var m = new Monitor())
        {
            byte[] frame = null, frameEx = null;
            m.Cm.OnVideoFrame += (s, e) => frame = (byte[])e.frame;
            m.Cm.OnVideoFrameEx += (s, e) => frameEx = (byte[])e.frame;
            // Leaves canSetup unchanged except for camera 4, so "setup 4" answers 0 and "setup 6"
            // keeps the library's 1.
            m.Cm.OnCameraSetup += (s, e) => e.canSetup = e.camId == 4 ? 0 : e.canSetup;
            // These events are only queued; they reach Seen once the Until calls below pump
            // messages.
            Host.Sim("dblclick 1 0 10 20");
            Host.Sim("mousedown 2 1 30 40");
            Host.Sim("event 7 1 2");
            Host.Sim("time 3 45000.5");
            Assert.Equal("0", Host.Sim("setup 4"));
            Assert.Equal("1", Host.Sim("setup 6"));
            m.Cm.Connect("127.0.0.1", "op", "pw", "", 0);
            m.Cm.ShowCam(3, 0, 1);
            m.Cm.SetCamParams(3, 8, 25);
            m.Cm.SetCallBackOptions(3, 3);
            Host.Sim("frame");
            // An 8×6 frame of one-byte PGM pixels is 48 bytes following the header. The raw and
            // extended frame events carry the same bytes.
            Assert.Equal("P5\n# quality 100\n8 6\n255\n".Length + 48, frame.Length);
            Assert.Equal(frame, frameEx);
            m.Until("dbl 1 0 10 20");
            m.Until("down 30 40");
            m.Until("event 7 1 2");
            m.Until("time 3 45000.5");
            // An event still queued when the control lets go of its instance is dropped.
            Host.Sim("dblclick 9 9 9 9");
            m.Cm.Detach();
            // Pumps for about 100 ms (20 rounds of 5 ms), giving a queued event time to arrive had
            // it not been dropped.
            for (int i = 0; i < 20; i++, Thread.Sleep(5)) Application.DoEvents();
            Assert.DoesNotContain("dbl 9 9 9 9", m.Seen);
        }
    }

    [Fact]
    public void Camera_info_is_read_and_changed_through_message_objects()
    {
        using (var m = new Monitor())
        {
            m.Cm.Connect("127.0.0.1", "op", "pw", "", 0);
            m.Cm.ShowCam(2, 0, 1);                    // no handler: the library is answered 0
            // Sim answers with the handler's return value, then the message text as the library
            // holds it.
            Assert.Equal("0 CAM|2|INFO|compress<0>", Host.Sim("caminfo 2"));
            m.Cm.OnGotCamInfo += (s, e) =>
            {
                // The wrapper is disposed before the handler returns. The library gets 7 as the
                // result, and the parameter set here shows up in its message.
                using (var msg = m.Cm.AsMessage(e.msgHandle))
                {
                    msg.SetParam("name", msg.SourceType + " " + msg.SourceId + " " + msg.GetParam("compress"));
                    return 7;
                }
            };
            m.Cm.OnChangeCamInfo += (s, e) =>
            {
                using (var msg = m.Cm.AsMessage(e.msgHandle)) msg.Action = "CHANGED";
                return 9;
            };
            m.Cm.ShowCam(3, 1, 1);
            Assert.Equal("7 CAM|3|INFO|compress<1>,name<CAM 3 1>", Host.Sim("caminfo 3"));
            // After this call the next camera info goes through OnChangeCamInfo, which renames the
            // action and returns 9.
            m.Cm.NeedChangeCamInfo();
            Assert.Equal("9 CAM|3|CHANGED|compress<1>,name<CAM 3 1>", Host.Sim("caminfo 3"));
        }
    }

    [Fact]
    public void Resizing_reaches_the_library_and_closing_releases_it()
    {
        // No using block here, because disposing the monitor is the step under test; its count of
        // monitors must fall by exactly one.
        var m = new Monitor();
        var before = int.Parse(Host.Sim("monitors"));
        m.Cm.Size = new Size(320, 240);
        Assert.Equal("320x240", Host.Sim("size"));
        m.Dispose();
        Assert.Equal(before - 1, int.Parse(Host.Sim("monitors")));
    }
}

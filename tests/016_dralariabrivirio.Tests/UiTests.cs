/*
 * Runs the program's App on Avalonia's headless platform, one instance for the whole test
 * assembly, and drives it through its tray menu. The tray tests check the debug window's log and
 * the path from the discovery window to a core CREATE_OBJECT. Other tests check the form built for
 * a unit and the program started as a separate process. The headless UI only moves when its
 * dispatcher runs, so waits go through pump, which runs queued UI jobs between polls.
 */
using System.Diagnostics;
using System.Globalization;
using System.Reactive.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.ReactiveUI;
using Avalonia.Threading;
using dralaria.boilerplate.common.localization;
using dralaria.brivirio.app.view;
using dralaria.brivirio.module;
using dralaria.brivirio.viewmodel;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(UiTestApp))]
[assembly: AvaloniaTestIsolation(AvaloniaTestIsolationLevel.PerAssembly)]

/// <summary>The program's own App (host, Kestrel, core link, tray menu) on the headless platform, on test ports.</summary>
public class UiTestApp
{
    /// <summary>
    /// Written into the test settings file below; the test core connects to the port the host
    /// listens on.
    /// </summary>
    public const int CorePort = 2326;

    public static AppBuilder BuildAvaloniaApp()
    {
        // These must be set before App builds its host: ACFA_ENV makes the host read
        // acfa.settings.uitest.json, and the INFO level keeps Debug lines out of the log the debug
        // test checks.
        Environment.SetEnvironmentVariable(App.LEVEL, "INFO");
        Environment.SetEnvironmentVariable("ACFA_ENV", "uitest");
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "acfa.settings.uitest.json"),
            $$"""{ "ServiceConfiguration": { "ExtensionEndPoints": [ "127.0.0.1:18026" ], "CorePort": {{CorePort}} } }""");
        var localizer = new ResourceStringLocalizer("dralaria", CultureInfo.InvariantCulture, CultureInfo.InvariantCulture);
        return AppBuilder.Configure(() => new App(localizer, new CancellationTokenSource()))
            .UseHeadless(new AvaloniaHeadlessPlatformOptions())
            .UseReactiveUI()
            .AfterSetup(_ => Window.WindowOpenedEvent.AddClassHandler<Window>((w, _) => Opened.Add(w)));
    }

    /// <summary>The windows the program opened (there is no desktop lifetime on the headless platform).</summary>
    public static readonly List<Window> Opened = [];
}

public class UiTests
{
    /// <summary>
    /// Index 0 is the debug view item and index 1 the discovery item of the first tray icon's menu.
    /// </summary>
    private static NativeMenuItem trayItem(int index) => (NativeMenuItem)TrayIcon.GetIcons(Application.Current!)![0].Menu!.Items[index];

    /// <summary>
    /// Raises Clicked as the platform would when the item is chosen.
    /// </summary>
    private static void click(NativeMenuItem item) => ((INativeMenuItemExporterEventsImplBridge)item).RaiseClicked();

    private static T window<T>() where T : Window =>
        UiTestApp.Opened.OfType<T>().Distinct().Single();

    /// <summary>
    /// Polls done for up to ms milliseconds, running the UI jobs and sleeping 20 ms between polls,
    /// and returns done's last result.
    /// </summary>
    private static bool pump(Func<bool> done, int ms = 20000)
    {
        var sw = Stopwatch.StartNew();
        bool ok;
        while (!(ok = done()) && sw.ElapsedMilliseconds < ms)
        {
            Dispatcher.UIThread.RunJobs();
            Thread.Sleep(20);
        }
        return ok;
    }

    [AvaloniaFact]
    public void DebugMenu_ShowsTheHostLogInTheDebugView()
    {
        var item = trayItem(0);
        click(item);

        var view = window<dralaria.brivirio.view.DebugView>();
        var vm = (DebugViewViewModel)view.DataContext!;
        Assert.True(view.IsVisible);
        // The header turns to hide while the view is shown.
        Assert.Equal("Debug view : hide", item.Header);
        // The host's own start-up lines, logged through App as the logger provider, at the level NGP_LOG_LEVEL gave.
        Assert.True(pump(() => vm.Items.Any(x => x.Contains("Now listening on: http://127.0.0.1:18026"))));
        Assert.DoesNotContain(vm.Items, x => x.Contains("[Debug]"));

        // Setting Filter narrows Items at once, with no pumping.
        vm.Filter = "listening";
        Assert.All(vm.Items, x => Assert.Contains("listening", x));
        click(item);
        Assert.False(view.IsVisible);
    }

    [AvaloniaFact]
    public async Task DiscoveryMenu_AddedUnitBecomesACreateObjectForTheCore()
    {
        using var core = new TestCore();
        // The host (and its core link) starts in the background as the tray comes up.
        pump(() => System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(x => x.Port == UiTestApp.CorePort));
        core.Connect(UiTestApp.CorePort);
        // The device object's INIT brings a CHECK, which the core sends back before the discovery
        // window opens.
        core.Send("BRIVIRIO|1|INIT|uid<ui1>,driver<BRIVIRIO>,name<Hall>,doors<2>");
        Assert.Contains("BRIVIRIO|1|CHECK|", core.Until("CHECK", 10000).LastOrDefault());
        core.Send("BRIVIRIO|1|CHECK|");
        click(trayItem(1));

        var vm = (DiscoveryViewViewModel)window<Discovery>().DataContext!;
        // One device was set up, so the window holds exactly one panel.
        var panel = (DeviceControlViewmodel)Assert.Single(vm.Items).DataContext!;
        await panel.OnSearch.Execute();
        var found = Assert.IsType<ItemContainer>(panel.Items.First());
        panel.SelectedItems.Add(found);
        // Subscribed rather than awaited, because the handoff runs on the UI thread and needs pump
        // below to proceed.
        panel.OnAdd.Execute().Subscribe();

        string? line = null;
        // The view model hands the unit on over the UI thread, so the dispatcher runs while the core waits.
        pump(() => (line = core.Next(50)) is { } l && l.Contains("CREATE_OBJECT"));
        Assert.StartsWith("CORE||CREATE_OBJECT|", line);
        Assert.Contains($"uid<{found.Unit.Uid}>,objtype<{found.Unit.InternalType}>", line);
        // A unit that has been added leaves the list of found units.
        Assert.DoesNotContain(found, panel.Items);
    }

    [AvaloniaFact]
    public void UnitWithAnEmptyPropertyGetsAnEmptyBox()
    {
        var form = new ItemContainer(new dralaria.primitives.dto.meta.Unit { Properties = [new() { Id = "pin", Name = "PIN" }] });
        // A property with no value gives a box whose Text is null.
        Assert.Null(((TextBox)((Grid)form.Children[1]).Children[1]).Text);
    }

    [Theory]
    [InlineData("UITEST")]
    [InlineData] // No service name: the last argument is then the program's own path.
    public async Task Program_StartsWithItsSettingsFile_AndServesMetricsInDevelopment(params string[] args)
    {
        // The module's build output, found relative to the test output folder.
        var dll = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../016_dralariabrivirio/bin/Debug/net10.0/dralaria.brivirio.module.dll"));
        // acfa.settings.json is required; acfa.settings.{ACFA_ENV}.json beside it moves the endpoint off the shipped port.
        File.WriteAllText(Path.Combine(Path.GetDirectoryName(dll)!, "acfa.settings.programtest.json"),
            """{ "ServiceConfiguration": { "ExtensionEndPoints": [ "127.0.0.1:18046" ], "CorePort": 2346 } }""");
        // Any arguments follow the dll path, so with none the dll path is the last argument.
        var info = new ProcessStartInfo("dotnet", [dll, .. args]);
        info.Environment["ACFA_ENV"] = "programtest";
        info.Environment["ASPNETCORE_ENVIRONMENT"] = "development";
        using var program = Process.Start(info)!;
        try
        {
            using var http = new HttpClient();
            string? metrics = null;
            // Up to 100 tries with 200 ms between failures, about 20 seconds, ending early once
            // the process has exited.
            for (var i = 0; i < 100 && metrics == null && !program.HasExited; i++)
            {
                try { metrics = await http.GetStringAsync("http://127.0.0.1:18046/metrics"); }
                catch (HttpRequestException) { await Task.Delay(200); }
            }
            // /metrics is there only in development.
            Assert.NotNull(metrics);
            Assert.Contains("dotnet_collection_count_total", metrics);
        }
        finally
        {
            // Runs in finally, so the process never outlives a failed assertion.
            program.Kill();
            program.WaitForExit();
        }
    }
}

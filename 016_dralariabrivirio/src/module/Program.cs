/*
 * Entry point that prepares environment variables and folders, then runs the Avalonia desktop app
 * under a lifetime that ends only on an explicit shutdown. setupEnv must run first because App
 * reads NGP_LOG_LEVEL, which setupEnv sets. A cancellation token links the stop signal handler to
 * that lifetime, and an unhandled-exception hook writes an exception log and, on Windows, a full
 * memory dump.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.ReactiveUI;
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Linq;
using System.Diagnostics;
using System.IO;
using dralaria.boilerplate.common.localization;
using System.Globalization;

namespace dralaria.brivirio.module;
public static class Program
{
    // Initialization code. Don't use any Avalonia, third-party APIs or any
    // SynchronizationContext-reliant code before AppMain is called: things aren't initialized
    // yet and stuff might break.
    [STAThread]
    private static int Main(string[] args)
    {
        // Runs before the App is constructed, so NGP_LOG_LEVEL is already set when App.getLogLevel
        // reads it and the exception hook is in place early.
        Program.setupEnv();
        CancellationTokenSource tokenSource = new CancellationTokenSource();
        // With OnExplicitShutdown, closing windows does not end the app; only a Shutdown call on
        // the lifetime does, either from the token registration below or from App after a failed
        // host start.
        ClassicDesktopStyleApplicationLifetime lifetime = new ClassicDesktopStyleApplicationLifetime()
        {
            Args = null,
            ShutdownMode = ShutdownMode.OnExplicitShutdown,
        };

        new brivirio_workaround.StopSignalHandler(tokenSource).Register();
        var localizer = new ResourceStringLocalizer("dralaria", brivirio_api.BRIVIRIOPath.GetCulture(), CultureInfo.InvariantCulture);
        BuildAvaloniaApp()
        .SetupWithLifetime(lifetime);

        // Cancelling the token, for instance from the stop signal handler registered above, shuts
        // the lifetime down with exit code 0.
        tokenSource.Token.Register(() =>
        {
            lifetime.Shutdown(0);
        });

        lifetime.Start(null);

        return 0;

        // The local function captures localizer and tokenSource, so App receives the same token
        // source that drives shutdown.
        AppBuilder BuildAvaloniaApp()
            => AppBuilderDesktopExtensions.UsePlatformDetect(AppBuilder.Configure(() => new App(localizer, tokenSource))).UseReactiveUI();
    }

    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        // The last command-line argument is treated as the service name. With no extra arguments
        // the service name is empty.
        var serviceName = Environment.GetCommandLineArgs().Skip(1).LastOrDefault() ?? "";
        // File names are relative, so the files are written to the current directory; with service
        // name svc, the log is acfa_service_svc_yyyyMMdd_HHmmss.svc.exception.log.
        var timeStamp = $"{DateTime.Now:yyyyMMdd_HHmmss}";
        var fileNamePrefix = "acfa_service_" + serviceName + "_" + timeStamp;

        if (e.ExceptionObject is Exception ex)
        {
            var exString = ex.Message + Environment.NewLine + ex.StackTrace;
            File.WriteAllText(fileNamePrefix + "." + serviceName + ".exception.log", exString);
        }
        else
        {
            File.WriteAllText(fileNamePrefix + "." + serviceName + ".exception.log", e.ExceptionObject.ToString());
        }
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            // The dump uses the same prefix and is collected with full memory, only on Windows.
            common.module.services.dumps.Dumper.Windows.CollectDump(fileNamePrefix + "." + serviceName + ".dmp", common.module.services.dumps.Dumper.DumpTypeOption.WithFullMemory);
        }
    }

    private static void setupEnv()
    {
        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);


        var serviceName = Environment.GetCommandLineArgs().Skip(1).LastOrDefault() ?? "";
        Trace.WriteLine("Current directory: " + Directory.GetCurrentDirectory());

        Trace.WriteLine($"Current time: {DateTime.Now}");
        var debug = brivirio_api.BRIVIRIOPath.GetDebug();
        // BRIVIRIOPath.GetDebug values 0 to 4 map to increasingly verbose levels; anything else
        // becomes OFF, which App turns into LogLevel.None.
        string logLevel = debug switch
        {
            "0" => "OFF",
            "1" => "WARN",
            "2" => "INFO",
            "3" => "DEBUG",
            "4" => "TRACE",
            _ => "OFF"
        };

        Environment.SetEnvironmentVariable(App.LEVEL, logLevel);
        // Logs are separated per service name under the DralaRiaLogs folder.
        Environment.SetEnvironmentVariable("ACFA_LOG_PATH", Path.Combine(AppContext.BaseDirectory, "DralaRiaLogs", serviceName));
        // Lets SocketsHttpHandler use HTTP/2 without TLS.
        AppContext.SetSwitch("System.Net.Http.SocketsHttpHandler.Http2UnencryptedSupport", true);

        // A preset NGP_ACFA_DATA_PATH is kept as is; only the default per-service folder is
        // created here.
        if (Environment.GetEnvironmentVariable("NGP_ACFA_DATA_PATH") == null)
        {
            var acfaData = Path.Combine(AppContext.BaseDirectory, "dralaria_data", serviceName);
            Environment.SetEnvironmentVariable("NGP_ACFA_DATA_PATH", acfaData);
            if (!Directory.Exists(acfaData))
            {
                Directory.CreateDirectory(acfaData);
            }
        }
        // The icons subfolder is ensured under whichever data path is in effect; CreateDirectory
        // also creates missing parent folders, so a preset path that doesn't exist yet is created
        // here too.
        if (!Directory.Exists(Path.Combine(Environment.GetEnvironmentVariable("NGP_ACFA_DATA_PATH"), "icons")))
        {
            Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("NGP_ACFA_DATA_PATH"), "icons"));
        }
    }

}

/*
 * Hosts the desktop application object. Its constructor builds a generic host that combines JSON
 * configuration, a Kestrel web server driven by Startup, and logging routed both to a file
 * provider and to this instance. Once the framework is initialized, the host starts on a
 * background thread and a tray icon is set up whose menu entries toggle a debug window and a
 * discovery window. The debug window's view model also serves as the ILogger for every category,
 * so it is created on first need and shared between logging and the window. The log level comes
 * from the NGP_LOG_LEVEL environment variable.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using System;
using System.IO;
using System.Linq;
using Avalonia.Themes.Fluent;
using System.Threading;


using dralaria.brivirio.viewmodel;
using Microsoft.Extensions.Hosting;


using Microsoft.Extensions.Logging;
using dralaria.brivirio.app.view;



using Microsoft.Extensions.Localization;
using dralaria.lib.core.module.services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Hosting;
using dralaria.common.module.services.dumps;

namespace dralaria.brivirio.module;

/// <summary>
/// Acts as its own ILoggerProvider; Dispose asks the host to stop rather than releasing resources
/// directly.
/// </summary>
class App : Avalonia.Application, ILoggerProvider, IDisposable
{
    public const string LEVEL = "NGP_LOG_LEVEL";
    private readonly IStringLocalizer _localizer;
    private readonly CancellationTokenSource _cts;
    private readonly IHost _host;
    private DebugViewViewModel? _mv;
    private view.DebugView? _debug;


    private DiscoveryViewViewModel? _dv;
    private brivirio.app.view.Discovery? _discovery;

    private NativeMenuItem? _debugMenu;
    private NativeMenuItem? _discoveryMenu;

    /// <summary>
    /// Set while debugClick is toggling the window; a call that arrives while it is set returns
    /// without doing anything.
    /// </summary>
    private bool _isDebugClickRunning;

    public App(IStringLocalizer localizer, CancellationTokenSource tokenSource)
    {
        _localizer = localizer;
        _cts = tokenSource;

        var builder = App.createHostBuilder();

        _host = builder
            .ConfigureLogging((hostingContext, logging) =>
            {
                logging.SetMinimumLevel(App.getLogLevel());
                // ClearProviders drops the providers the default builder registered, so only this
                // instance and the file logger receive entries; the minimum level set just before
                // still applies.
                logging.ClearProviders();
                logging.AddProvider(this);
                logging.AddProvider(new FileLoggerProvider(hostingContext.Configuration));
            })
            .Build();
    }

    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
    }



    public override void OnFrameworkInitializationCompleted()
    {
        // The start task is awaited on this thread; a failure inside StartAsync is logged and the
        // application shuts down.
        new Thread(() =>
        {
            try
            {
                // StartAsync is blocked on here rather than on the UI thread, so the UI stays
                // responsive while services and Kestrel start.
                _host.StartAsync(_cts.Token).GetAwaiter().GetResult();
            }
            catch (Exception ex) when (!_cts.IsCancellationRequested)
            {
                // Failures are treated as errors only while no cancellation has been requested;
                // exit code 1 marks the abnormal shutdown.
                _host.Services.GetService<ILoggerFactory>()?.CreateLogger<App>().LogError(ex, "Host start failed");
                // Shutdown is posted to the UI thread because the lifetime is driven by Avalonia's
                // dispatcher, not by this worker thread.
                Avalonia.Threading.Dispatcher.UIThread.Post(() => (ApplicationLifetime as IControlledApplicationLifetime)?.Shutdown(1));
            }
            catch (Exception)
            {
                // Cancelled while starting: the application is already shutting down.
            }
        })
        {
            // As a background thread it does not keep the process alive once the UI lifetime ends.
            IsBackground = true,
        }.Start();

        //for tray icon menu
        this.setupMenu();

        base.OnFrameworkInitializationCompleted();
    }

    /// <summary>
    /// Setting up the tray icon menu.
    /// </summary>
    private void setupMenu()
    {
        var icon = new TrayIcon()
        {
            Icon = new WindowIcon(System.IO.Path.Combine(AppContext.BaseDirectory, "iv", "dralaria.ico"))
        };
        // Clicking the icon itself toggles the debug window, the same as its menu entry.
        icon.Clicked += debugClick;

        var trayIcons = new TrayIcons()
        {
            icon
        };



        icon.Menu = getMenu();

        TrayIcon.SetIcons(this, trayIcons);
    }

    /// <summary>
    /// Constructs the menu
    /// </summary>
    private NativeMenu? getMenu()
    {
        var menu = new NativeMenu();
        // Both entries start with the show label because neither window exists yet; the click
        // handlers rewrite the header each time they toggle.
        this._debugMenu = new NativeMenuItem()
        {
            Header = $"{_localizer["debug_view"]} : {_localizer["show"]}"
        };
        this._discoveryMenu = new NativeMenuItem()
        {
            Header = $"{_localizer["DISCOVERY"]} : {_localizer["show"]}"
        };
        this._debugMenu.Click += debugClick;
        this._discoveryMenu.Click += discoveryClick;
        menu.Items.Add(_debugMenu);
        menu.Items.Add(_discoveryMenu);
        return menu;
    }

    private DebugViewViewModel getDebugViewModel()
    {
        // Created once and then reused, so entries logged through CreateLogger and the debug
        // window share one instance.
        return _mv ?? (_mv = new DebugViewViewModel(_localizer, App.getLogLevel()));
    }



    /// <summary>
    /// This is also the launcher of Debugging
    /// </summary>
    private void debugClick(object? sender, EventArgs e)
    {
        if (_isDebugClickRunning)
        {
            return;
        }

        _isDebugClickRunning = true;
        var vm = getDebugViewModel();

        // The window is created on the first click and kept; later clicks only hide or show it.
        _debug ??= new view.DebugView()
        {
            Title = _localizer["debug_view"],
            Icon = new WindowIcon(System.IO.Path.Combine(AppContext.BaseDirectory, "iv", "dralaria.ico")),
            DataContext = vm
        };

        // Called on every click, whether the window is about to be shown or hidden.
        vm.UpdateLog(_cts.Token);

        if (_debug.IsVisible)
        {
            _debug.Hide();

            if (this._debugMenu is not null)
            {
                this._debugMenu.Header = $"{_localizer["debug_view"]} : {_localizer["show"]}";
            }
        }
        else
        {
            _debug.Show();

            if (this._debugMenu is not null)
            {
                this._debugMenu.Header = $"{_localizer["debug_view"]} : {_localizer["hide"]}";
            }
        }

        _isDebugClickRunning = false;
    }

    /// <summary>
    /// This is the discovery launcher
    /// </summary>
    private void discoveryClick(object? sender, EventArgs e)
    {
        // Created on the first click and given the host; both it and the window are reused on
        // later clicks.
        _dv ??= new DiscoveryViewViewModel(_localizer, _host);

        _discovery ??= new Discovery()
        {
            Title = _localizer["DISCOVERY"],
            Icon = new WindowIcon(System.IO.Path.Combine(AppContext.BaseDirectory, "iv", "dralaria.ico")),
            DataContext = _dv
        };

        if (_discovery.IsVisible)
        {
            _discovery.Hide();
            if (this._discoveryMenu is not null)
            {
                this._discoveryMenu.Header = $"{_localizer["DISCOVERY"]} : {_localizer["show"]}";
            }
        }
        else
        {
            _discovery.Show();
            if (this._discoveryMenu is not null)
            {
                this._discoveryMenu.Header = $"{_localizer["DISCOVERY"]} : {_localizer["hide"]}";
            }
        }

    }

    public ILogger CreateLogger(string categoryName)
    {
        // Every category gets the same object, the debug view model; categoryName is not used.
        return getDebugViewModel();
    }

    public void Dispose()
    {
        // Stopping goes through the host lifetime; if that service isn't registered, nothing
        // happens.
        _host.Services.GetService<IHostApplicationLifetime>()?.StopApplication();
    }

    private static Microsoft.Extensions.Logging.LogLevel getLogLevel()
    {
        // Matching is exact and case-sensitive: TRACE and ALL both give Trace, while an unset
        // variable, OFF or any other text such as lowercase debug gives None, which turns logging
        // off.
        switch (Environment.GetEnvironmentVariable(LEVEL))
        {
            case "TRACE":
                return Microsoft.Extensions.Logging.LogLevel.Trace;
            case "ALL":
                return Microsoft.Extensions.Logging.LogLevel.Trace;
            case "DEBUG":
                return Microsoft.Extensions.Logging.LogLevel.Debug;
            case "INFO":
                return Microsoft.Extensions.Logging.LogLevel.Information;
            case "WARN":
                return Microsoft.Extensions.Logging.LogLevel.Warning;
            case "ERROR":
                return Microsoft.Extensions.Logging.LogLevel.Error;
            case "OFF":
                return Microsoft.Extensions.Logging.LogLevel.None;
            default:
                return Microsoft.Extensions.Logging.LogLevel.None;
        }
    }

    private static IHostBuilder createHostBuilder()
    {
        return Microsoft.Extensions.Hosting.Host.CreateDefaultBuilder()
      .ConfigureAppConfiguration((hostingContext, config) =>
      {
          // The base file is required, so a missing acfa.settings.json makes Build throw; sources
          // added later override keys from earlier ones.
          config.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "acfa.settings.json"), optional: false, reloadOnChange: true);

          var env = System.Environment.GetEnvironmentVariable("ACFA_ENV");
          if (env != null)
          {
              // With ACFA_ENV=test, the optional file acfa.settings.test.json is layered on top of
              // the base file.
              config.AddJsonFile(Path.Combine(AppContext.BaseDirectory, $"acfa.settings.{env}.json"), optional: true, reloadOnChange: true);
          }
          var fileDir = Path.Combine(AppContext.BaseDirectory, "iv");
          // Every appsettings.*.json in the iv folder is added last, so it has the highest
          // precedence among these files; the folder itself must exist or GetFiles throws.
          foreach (var file in Directory.GetFiles(fileDir, "appsettings.*.json"))
          {
              config.AddJsonFile(file, optional: true, reloadOnChange: true);
          }
      })
      .ConfigureWebHostDefaults(webBuilder =>
      {
          webBuilder.UseStartup<Startup>().ConfigureKestrel((webHost, options) =>
          {
              var section = webHost.Configuration.GetSection("ServiceConfiguration:ExtensionEndPoints");

              var values = section.Get<string[]>();
              if (values != null)
              {
                  var endpoints = values.Select(x => System.Net.IPEndPoint.Parse(x)).Where((x) => App.getAvailablePort(x));
                  foreach (var endpoint in endpoints)
                  {
                      options.Listen(endpoint);
                  }
              }
          });
      });
    }

    private static bool getAvailablePort(System.Net.IPEndPoint endPoint)
    {
        var allEndpoints = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
        // Only the port is compared, so a listener on any local address with that port excludes
        // the endpoint; the check is a snapshot taken as each endpoint is enumerated.
        return !allEndpoints.Any(x => x.Port == endPoint.Port);
    }
}

/*
 * Starts a web host that serves static files and maps HTTP endpoints for reader queries, reader
 * configuration and a WebSocket channel, with reader services registered from configuration.
 * Settings come from command-line arguments of the form --name=value and from JSON files beside
 * the executable. ProcessEnvironment turns the arguments into environment variables before Build,
 * and GetLogLevel reads one of them back when logging is set up. When a WebSocket connection ends,
 * the whole application stops unless the client marked itself as an external process.
 */
using System.Text.RegularExpressions;
using dralaria.lib.core.module.services;
using Microsoft.AspNetCore.Mvc;
using unifiedcr.module.configuration.models;
using unifiedcr.module.configuration.repository;
using unifiedcr.module.drivers;
using unifiedcr.module.model;

internal class Program {
    private static void Main(string[] args) {
        var builder = WebApplication.CreateBuilder(args);
        // Must run before Build: it sets NGP_LOG_LEVEL, which the logging callback below reads
        // while the host is built.
        var arguments = builder.ProcessEnvironment(args);
        builder.Host.ConfigureAppConfiguration((hostingContext, config) => {
                                   // The base settings file is required (optional false), so
                                   // startup fails without it, and it is reloaded when it changes.
                                   config.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "unifiedcr.settings.json"), false, true);
                                   var acfaEnv = Environment.GetEnvironmentVariable("ACFA_ENV");
                                   // The environment-specific file is added only when ACFA_ENV is
                                   // set and may be absent; being added later, its keys override
                                   // the base file.
                                   if (acfaEnv != null) config.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "acfa.settings." + acfaEnv + ".json"), true, true);
                               })
               .ConfigureLogging((hostingContext, logging) => {
                                     // ClearProviders drops the default providers, so only the
                                     // file logger and console receive output, filtered by the
                                     // level from GetLogLevel.
                                     logging.SetMinimumLevel(GetLogLevel())
                                            .ClearProviders()
                                            .AddProvider(new FileLoggerProvider(hostingContext.Configuration))
                                            .AddConsole();
                                 });
        builder.Services.AddReaders(builder.Configuration);
        var app = builder.Build();
        app.UseDefaultFiles();
        app.UseStaticFiles();
        var webSocketOptions = new WebSocketOptions {
            KeepAliveInterval = TimeSpan.FromMinutes(2)
        };
        app.UseWebSockets(webSocketOptions);
        app.MapReader()
           .MapConfiguration()
           .MapWebSocket();
        app.Run($"http://{arguments["ip"]}:{arguments["port"]}");
    }

    /// <summary>
    /// Any unset or unrecognised value gives LogLevel.None, so logging is off by default; TRACE and
    /// ALL both give Trace.
    /// </summary>
    internal static LogLevel GetLogLevel() => Environment.GetEnvironmentVariable("NGP_LOG_LEVEL") switch { "TRACE" => LogLevel.Trace,
                                                                                                 "ALL" => LogLevel.Trace,
                                                                                                 "DEBUG" => LogLevel.Debug,
                                                                                                 "INFO" => LogLevel.Information,
                                                                                                 "WARN" => LogLevel.Warning,
                                                                                                 "ERROR" => LogLevel.Error,
                                                                                                 "OFF" => LogLevel.None,
                                                                                                 _ => LogLevel.None,};
}

/// <summary>
/// Wraps the raw argument array; each indexer lookup rescans it.
/// </summary>
internal record struct Arguments(string[] Args) {
    internal string this[string id] => getArg(id);

    private readonly string getArg(string id) {
        // Group 2 is the name and group 3 the value; both may be empty, and the pattern may match
        // anywhere inside an argument.
        var reg = new Regex(@"(--(\w*)=(\S*))");
        foreach (string line in Args) {
            var match = reg.Match(line);
            // The first argument whose name matches wins; if none matches, the empty string is
            // returned. Example: "--port=8080" with id "port" gives "8080".
            if (match.Success && match.Groups[2].Value == id) return match.Groups[3].Value;
        }
        return "";
    }
}

internal static class AppExtension {
    internal static Arguments ProcessEnvironment(this WebApplicationBuilder builder, string[] args) {
        var arguments = new Arguments(args);
        // Maps numeric levels 0 to 4 onto names GetLogLevel understands; e.g. --log_level=2
        // becomes INFO and then LogLevel.Information, and anything else becomes OFF.
        var level = arguments["log_level"] switch { "0" => "OFF",
                                                    "1" => "WARN",
                                                    "2" => "INFO",
                                                    "3" => "DEBUG",
                                                    "4" => "TRACE",
                                                    _ => "OFF",};
        var documentDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        // The log directory is built from the common application data folder, the company argument
        // and a fixed folder name.
        var logDir = Path.Combine(documentDir, arguments["company"], "DralaRia");
        Environment.SetEnvironmentVariable("NGP_LOG_LEVEL", level);
        Environment.SetEnvironmentVariable("ACFA_LOG_PATH", logDir);
        return arguments;
    }

    internal static WebApplication MapReader(this WebApplication app) {
        app.MapGet("/{lang}/unifiedcr/version", (IReaderFactory factory, CancellationToken token) => factory.GetVersion());
        // The lang route value is parsed with CultureInfo.GetCultureInfo, which throws for an
        // unknown culture name.
        app.MapGet("/{lang}/unifiedcr/readers", (HttpContext context, string lang, IReaderFactory factory, CancellationToken token) => factory.GetReaders(System.Globalization.CultureInfo.GetCultureInfo(lang), token).GetResult(context));
        // The driver named in the request body selects the reader, and the body and culture are
        // passed on to UseFunction.
        app.MapPost("/{lang}/unifiedcr/reader", (HttpContext context, string lang, [FromBody] ReaderRequest readerRequest, IReaderFactory factory, CancellationToken token) => factory.GetReader(readerRequest.Driver)
           .UseFunction(readerRequest, System.Globalization.CultureInfo.GetCultureInfo(lang), token)
           .GetResult(context));
        return app;
    }

    internal static WebApplication MapConfiguration(this WebApplication app) {
        // POST goes to SetConfiguration and PATCH to UpdateConfiguration on the same route; the
        // GET handlers below also pass lang to the repository.
        app.MapPost("/{lang}/unifiedcr/reader/{id}/configuration", async (HttpContext context, string lang, string id, [FromBody] ConfigurationPayload readerRequest, IRepository repository, CancellationToken token) => {
                                                                       await repository.SetConfiguration(id, readerRequest, token);
                                                                   });
        app.MapMethods("/{lang}/unifiedcr/reader/{id}/configuration", new[] { "PATCH" }, async (HttpContext context, string lang, string id, [FromBody] ConfigurationPayload readerRequest, IRepository repository, CancellationToken token) => {
                                                                                             await repository.UpdateConfiguration(id, readerRequest, token);
                                                                                         });
        app.MapGet("/{lang}/unifiedcr/reader/{id}/configuration", async (HttpContext context, string lang, string id, IRepository repository, CancellationToken token) => await repository.GetConfiguration(id, lang, token));
        app.MapGet("/{lang}/unifiedcr/reader/configuration", async (HttpContext context, string lang, IRepository repository, CancellationToken token) => await repository.GetConfigurations(lang, token));
        return app;
    }

    internal static WebApplication MapWebSocket(this WebApplication app) {
        // Only a WebSocket upgrade carrying a non-blank session_token header is accepted; any
        // other request gets status 400.
        app.MapGet("/ws", async (HttpContext context, IMessenger messenger, IHostApplicationLifetime lifeTime, [FromHeader] string session_token, [FromHeader] bool? external_process, CancellationToken token) => {
                                  if (context.WebSockets.IsWebSocketRequest && !string.IsNullOrWhiteSpace(session_token)) {
                                      using var webSocket = await context.WebSockets.AcceptWebSocketAsync();
                                      // Linked to the request token, so aborting the request also
                                      // cancels the subscription token.
                                      var tcs = CancellationTokenSource.CreateLinkedTokenSource(token);

                                      // Defer is disposed when the handler leaves this scope,
                                      // including on an exception, and receives the cleanup
                                      // delegate.
                                      using var defer = new Defer(delegate {
                                                                       tcs.Cancel();
                                                                       tcs.Dispose();
                                                                       // A missing or false external_process header shuts
                                                                       // the whole host down once this connection ends.
                                                                       if (external_process != true) lifeTime.StopApplication();
                                                                   });
                                      // The session token and socket are handed to the messenger
                                      // together with the linked token.
                                      await messenger.Subscribe(session_token, webSocket, tcs.Token);
                                  } else context.Response.StatusCode = 400;
                              });
        return app;
    }
}

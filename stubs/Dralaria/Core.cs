// Stands in for the dralaria module framework's start-up pieces: IDiModule, SystemAction, the core link
// (CommonServices.AddDralariaCommonService), crash dumps, the data titrator and the card-format extension.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Channels;
using ITV.Misc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace dralaria.primitives
{
    /// <summary>A module's service registrations. Load is the module's own; the host calls ConfigureServices.</summary>
    public interface IDiModule
    {
        void Load(IServiceCollection services);
        void ConfigureServices(IServiceCollection services, IConfiguration configuration) => Load(services);
    }
}

namespace dralaria.primitives.dto
{
    /// <summary>Actions of the module itself towards the core.</summary>
    public enum SystemAction { ECHO, CHECK }
}

namespace dralaria.common.module.services
{
    public static class CommonServices
    {
        /// <summary>
        /// Adds MVC controllers, the module's string localizer and the core link: it listens on 127.0.0.1:ServiceConfiguration:CorePort for the core; each line either way is one Msg.
        /// The module's handlers are the services registered so far under an interface with Handle(context, Msg, CancellationToken)
        /// and ProcessEvents(context, CancellationToken); the context interface (Send, Push) is served by the link and registered too.
        /// </summary>
        public static void AddDralariaCommonService(IServiceCollection services, IConfiguration configuration)
        {
            var handlers = services.Where(d => CoreLink.IsHandler(d.ServiceType)).ToArray();
            var context = handlers.Select(d => d.ServiceType.GetMethod("Handle")!.GetParameters()[0].ParameterType).FirstOrDefault();
            services.AddControllers();
            // The module's strings: <culture>/dralaria.resx beside the program (iv/, the invariant culture's, when the culture has none).
            services.AddSingleton<IStringLocalizerFactory, LocalizerFactory>();
            services.AddSingleton(typeof(IStringLocalizer<>), typeof(StringLocalizer<>));
            services.AddSingleton(sp => new CoreLink(sp, configuration.GetValue<int>("ServiceConfiguration:CorePort"), handlers, context, sp.GetRequiredService<ILogger<CoreLink>>()));
            services.AddHostedService(sp => sp.GetRequiredService<CoreLink>());
            if (context != null) services.AddSingleton(context, sp => sp.GetRequiredService<CoreLink>().Context!);
        }
    }

    public sealed class LocalizerFactory : IStringLocalizerFactory
    {
        public IStringLocalizer Create(Type resourceSource) => Create("dralaria", "");
        public IStringLocalizer Create(string baseName, string location) =>
            new dralaria.boilerplate.common.localization.ResourceStringLocalizer("dralaria", System.Globalization.CultureInfo.CurrentUICulture, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>The link to the core: the module writes to the core that connected last; a line received is one Msg handed to every handler in turn.</summary>
    public sealed class CoreLink : BackgroundService
    {
        private readonly IServiceProvider _services;
        private readonly int _port;
        private readonly ServiceDescriptor[] _handlers;
        private readonly ILogger _logger;
        private readonly ConcurrentDictionary<TaskCompletionSource<Msg>, Predicate<Msg>> _waiting = new();
        private readonly Channel<Msg> _received = Channel.CreateUnbounded<Msg>();
        private readonly object _writeLock = new();
        private StreamWriter? _writer;

        public CoreLink(IServiceProvider services, int port, ServiceDescriptor[] handlers, Type? contextType, ILogger<CoreLink> logger)
        {
            (_services, _port, _handlers, _logger) = (services, port, handlers, logger);
            if (contextType != null)
            {
                Context = DispatchProxy.Create(contextType, typeof(LinkContext));
                ((LinkContext)Context).Link = this;
            }
        }

        /// <summary>The handlers' context: Send writes a line to the core, Push writes one and waits for the answer.</summary>
        public object? Context { get; }

        public int Port { get; private set; }

        internal static bool IsHandler(Type type) => type.IsInterface && type.GetMethod("Handle") is { } m
            && m.GetParameters() is [var c, var msg, var token] && c.ParameterType.IsInterface && msg.ParameterType == typeof(Msg)
            && token.ParameterType == typeof(CancellationToken) && type.GetMethod("ProcessEvents") != null;

        /// <summary>Writes the message to the core as one line; without a connected core it is dropped.</summary>
        public void Write(Msg msg)
        {
            lock (_writeLock)
            {
                if (_writer == null) { _logger.LogWarning("No core connected, not sent: {msg}", msg); return; }
                try { _writer.WriteLine(line(msg)); } catch (IOException e) { _logger.LogWarning("Core write failed: {error}", e.Message); }
            }
        }

        /// <summary>The message's line; a param holding nested settings goes out as $-separated params (lock$open_time&lt;5&gt;), the form the core gave them in.</summary>
        private static string line(Msg msg)
        {
            var flat = new Msg(msg.SourceType, msg.SourceId, msg.Action);
            void add(string name, object? value) { if (value is dralaria.primitives.poco.interfaces.ISettings s) foreach (var n in s.Names) add(name + "$" + n, s[n]); else flat.SetParam(name, value); }
            foreach (var name in msg.Names) add(name, msg[name]);
            return flat.ToString();
        }

        /// <summary>Writes the request and waits for the first message from the core that the predicate accepts; null when the token ends the wait.</summary>
        public async ValueTask<Msg> Push(Msg msg, Predicate<Msg> predicate, CancellationToken token)
        {
            var answer = new TaskCompletionSource<Msg>(TaskCreationOptions.RunContinuationsAsynchronously);
            _waiting[answer] = predicate;
            using var registration = token.Register(() => answer.TrySetResult(null!));
            Write(msg);
            try { return await answer.Task; }
            finally { _waiting.TryRemove(answer, out _); }
        }

        protected override async Task ExecuteAsync(CancellationToken token)
        {
            var listener = new TcpListener(IPAddress.Loopback, _port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            _logger.LogInformation("Core link listens on 127.0.0.1:{port}", Port);
            var handlers = resolveHandlers();
            foreach (var (handler, type) in handlers)
                _ = Task.Run(() => (Task)type.GetMethod("ProcessEvents")!.Invoke(handler, [Context, token])!, token)
                    .ContinueWith(t => _logger.LogError(t.Exception, "ProcessEvents of {handler} ended", handler.GetType().Name), TaskContinuationOptions.OnlyOnFaulted);
            _ = Task.Run(() => dispatch(handlers, token), token);
            using var stop = token.Register(listener.Stop);
            while (!token.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(token); }
                catch (Exception) when (token.IsCancellationRequested) { break; }
                _ = Task.Run(() => serve(client, token), token);
            }
        }

        private List<(object Handler, Type Type)> resolveHandlers()
        {
            var list = new List<(object, Type)>();
            foreach (var type in _handlers.Where(d => !d.IsKeyedService).Select(d => d.ServiceType).Distinct())
                list.AddRange(_services.GetServices(type).Select(h => (h!, type)));
            foreach (var d in _handlers.Where(d => d.IsKeyedService))
                list.Add((_services.GetRequiredKeyedService(d.ServiceType, d.ServiceKey), d.ServiceType));
            return list;
        }

        private async Task serve(TcpClient client, CancellationToken token)
        {
            using var _ = client;
            var stream = client.GetStream();
            var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" };
            lock (_writeLock) _writer = writer;
            _logger.LogInformation("Core connected");
            using var reader = new StreamReader(stream);
            while (await reader.ReadLineAsync(token) is { } line)
            {
                if (line.Trim().Length == 0) continue;
                await _received.Writer.WriteAsync(new Msg(line.TrimEnd('\r')), token);
            }
            lock (_writeLock) if (_writer == writer) _writer = null;
            _logger.LogInformation("Core disconnected");
        }

        private async Task dispatch(List<(object Handler, Type Type)> handlers, CancellationToken token)
        {
            // The handlers see a message (and update what they keep) before a request waiting for it gets it as its answer.
            await foreach (var msg in _received.Reader.ReadAllAsync(token))
            {
                foreach (var (handler, type) in handlers)
                {
                    try { await (ValueTask)type.GetMethod("Handle")!.Invoke(handler, [Context, msg, token])!; }
                    catch (Exception e) { _logger.LogError(e, "{handler} failed on {msg}", handler.GetType().Name, msg); }
                }
                foreach (var (answer, predicate) in _waiting)
                    if (predicate(msg)) answer.TrySetResult(msg);
            }
        }
    }

    /// <summary>Serves the handlers' context interface through the link.</summary>
    public class LinkContext : DispatchProxy
    {
        internal CoreLink Link = null!;

        protected override object? Invoke(MethodInfo? method, object?[]? args) => method!.Name switch
        {
            "Send" => send((Msg)args![0]!),
            "Push" => Link.Push((Msg)args![0]!, (Predicate<Msg>)args[1]!, (CancellationToken)args[2]!),
            _ => throw new NotSupportedException(method.Name)
        };

        private ValueTask send(Msg msg) { Link.Write(msg); return ValueTask.CompletedTask; }
    }
}

namespace dralaria.common.module.services.dumps
{
    public static class Dumper
    {
        public enum DumpTypeOption { Mini, Heap, WithFullMemory }

        public static class Windows
        {
            /// <summary>Writes a dump of this process (MiniDumpWriteDump).</summary>
            public static void CollectDump(string path, DumpTypeOption type)
            {
                using var process = System.Diagnostics.Process.GetCurrentProcess();
                using var file = File.Create(path);
                var flags = type switch { DumpTypeOption.WithFullMemory => 0x2u | 0x4u | 0x800u, DumpTypeOption.Heap => 0x4u, _ => 0u };
                MiniDumpWriteDump(process.Handle, (uint)process.Id, file.SafeFileHandle.DangerousGetHandle(), flags, 0, 0, 0);
            }

            [DllImport("dbghelp.dll", SetLastError = true)]
            private static extern bool MiniDumpWriteDump(nint process, uint processId, nint file, uint type, nint exception, nint userStream, nint callback);
        }
    }
}

namespace dralaria.lib.data_titrator.service
{
    /// <summary>The framework's data titrator (the module registers it and calls no member).</summary>
    public interface IDataTitrator { }
}

namespace dralaria.lib.data_titrator.service.impl
{
    public sealed class DataTitrator : IDataTitrator { }
}

namespace dralaria.lib.driver.extension
{
    /// <summary>How a card number is written for a device.</summary>
    public enum CardFormat { Default, Wiegand26, Wiegand34, Hex, Decimal }

    public readonly record struct FormattedIdentifier(string Facility, string Card);
}

namespace dralaria.lib.codes { internal static class Imported { } }
namespace dralaria.primitives.options { internal static class Imported { } }
namespace dralaria.primitives.utils { internal static class Imported { } }
namespace dralaria.primitives.server { internal static class Imported { } }
namespace dralaria.boilerplate.common.extension
{
    public static class ChannelExtension
    {
        /// <summary>Drops every item waiting in the channel.</summary>
        public static void Flush<T>(this ChannelReader<T> reader) { while (reader.TryRead(out _)) { } }
    }
}
namespace dralaria.x.decoder.interfaces { internal static class Imported { } }
namespace dralaria.x.audit.lib.interfaces { internal static class Imported { } }

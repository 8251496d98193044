using Xunit;
using System.Collections.Concurrent;
using System.Net.Sockets;
using dralaria.brivirio.module;
using dralaria.brivirio.module.services.brivirio;
using dralaria.common.module.services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

/// <summary>Plays the core: connects to the module's core link, writes Msg lines and reads what the module sends.</summary>
public sealed class TestCore : IDisposable
{
    readonly TcpClient _client = new();
    readonly BlockingCollection<string> _lines = new();
    StreamWriter? _writer;

    public void Connect(int port)
    {
        _client.Connect("127.0.0.1", port);
        var stream = _client.GetStream();
        _writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" };
        var reader = new StreamReader(stream);
        new Thread(() => { try { while (reader.ReadLine() is { } l) _lines.Add(l); } catch (IOException) { } catch (ObjectDisposedException) { } }) { IsBackground = true }.Start();
    }

    public void Send(string line) => _writer!.WriteLine(line);

    /// <summary>The next line from the module, or null after timeoutMs.</summary>
    public string? Next(int timeoutMs = 15000) => _lines.TryTake(out var l, timeoutMs) ? l : null;

    /// <summary>Lines up to and including the first that contains text (or all of them until the module is quiet for timeoutMs).</summary>
    public List<string> Until(string text, int timeoutMs = 15000)
    {
        var seen = new List<string>();
        while (Next(timeoutMs) is { } l) { seen.Add(l); if (l.Contains(text)) break; }
        return seen;
    }

    public void Dispose() => _client.Dispose();
}

/// <summary>The module composed as the program composes it (Startup: IntellectContainer, SetupBrivirio, the core link), with a TestCore connected.</summary>
public sealed class TestModule : IDisposable
{
    public ServiceProvider Services { get; }
    public TestCore Core { get; } = new();
    public BrivirioDevice Device => Services.GetRequiredService<BrivirioDevice>();
    readonly CoreLink _link;

    public TestModule()
    {
        var cfg = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["ServiceConfiguration:CorePort"] = "0",
            ["BrivirioOptions:CoreTimeout"] = "00:00:01",
        }).Build();
        var services = new ServiceCollection().AddLogging().AddSingleton<IConfiguration>(cfg);
        new Startup(cfg).ConfigureServices(services);
        Services = services.BuildServiceProvider();
        _link = Services.GetRequiredService<CoreLink>();
        _link.StartAsync(default).Wait();
        SpinWait.SpinUntil(() => _link.Port != 0, 5000);
        Core.Connect(_link.Port);
    }

    /// <summary>INIT of a driver object bd1 (and the CHECK it asks of the core answered), with doors doors.</summary>
    public void InitDriver(int doors = 1)
    {
        Core.Send($"BRIVIRIO|1|INIT|uid<bd1>,driver<BRIVIRIO>,name<Hall>,doors<{doors}>");
        Assert.Contains("BRIVIRIO|1|CHECK|", Core.Next());
        Core.Send("BRIVIRIO|1|CHECK|");
    }

    public void Dispose()
    {
        _link.StopAsync(default).Wait();
        Core.Dispose();
        Services.Dispose();
    }
}

using System.Net.Http.Json;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;
using unifiedcr.module.configuration.repository;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The service itself (Program.Main) on 127.0.0.1, started once per test run.</summary>
public class Server
{
    /// <summary>
    /// The path carries the culture segment en ahead of the module path.
    /// </summary>
    public const string Base = "http://127.0.0.1:18113/en/unifiedcr";
    /// <summary>
    /// One client per fixture instance, shared by the tests of the class.
    /// </summary>
    public readonly HttpClient Http = new();

    /// <summary>
    /// A static constructor runs once per process, so the service starts once even if more fixture
    /// instances are made.
    /// </summary>
    static Server()
    {
        using var http = new HttpClient();
        // The args array is wrapped as one element, so Main receives it as its single string[]
        // parameter; the background flag lets the test process exit while Main keeps running.
        new Thread(() => typeof(unifiedcr.module.configuration.Configuration).Assembly.EntryPoint!
            .Invoke(null, [new[] { "--ip=127.0.0.1", "--port=18113", "--log_level=0" }])) { IsBackground = true }.Start();
        // Up to 100 tries 100 ms apart, about 10 s; if the service never answers, it falls through
        // and tests fail on their first call.
        for (var i = 0; i < 100; i++)
            try { http.GetStringAsync(Base + "/version").Wait(); return; } catch { Thread.Sleep(100); }
    }

    public async Task<(int, JsonElement)> Post(string path, object body)
    {
        var r = await Http.PostAsJsonAsync(Base + path, body);
        // Parses the body whatever the status, so error responses must be JSON too.
        return ((int)r.StatusCode, JsonDocument.Parse(await r.Content.ReadAsStringAsync()).RootElement);
    }
}

public class ServiceTests(Server s) : IClassFixture<Server>
{
    /// <summary>
    /// A uid action with a format input and two outputs, card and facility.
    /// </summary>
    static object Uid(int format) => new { id = "uid", input = new[] { new { id = "format", value = format } }, output = new[] { new { id = "card" }, new { id = "facility" } } };
    /// <summary>
    /// The value of each resultData entry as text, in output order.
    /// </summary>
    static string[] Values(JsonElement r) => r.GetProperty("resultData").EnumerateArray().Select(p => p.GetProperty("value").ToString()).ToArray();

    [Fact]
    public async Task Version_and_readers_from_descriptions()
    {
        File.WriteAllText("readers.txt", "ACR 0|3B8180018080|04A1B2C3\n");
        // The version comes back as a JSON string, quotes included.
        Assert.Equal("\"1.0.0.0\"", await s.Http.GetStringAsync(Server.Base + "/version"));
        var list = JsonDocument.Parse(await s.Http.GetStringAsync(Server.Base + "/readers")).RootElement.GetProperty("readerList");
        var pcsc = list.EnumerateArray().Single(r => r.GetProperty("driver").GetString() == "pcsc");
        Assert.Equal("PC/SC reader", pcsc.GetProperty("name").GetString());
        // The name property's default is the reader name from readers.txt.
        Assert.Equal("ACR 0", pcsc.GetProperty("properties")[0].GetProperty("enumConstraint").GetProperty("default").GetString());
        Assert.Contains(list.EnumerateArray(), r => r.GetProperty("driver").GetString() == "virtual");
    }

    [Fact]
    public async Task Pcsc_uid_in_formats_and_card_errors()
    {
        File.WriteAllText("readers.txt", "ACR 0|3B8180018080|04A1B2C3\n");
        var props = new[] { new { id = "name", value = "ACR 0" } };
        var (code, r) = await s.Post("/reader", new { driver = "pcsc", action = Uid(1), properties = props });
        Assert.Equal(200, code);
        // The uid bytes 04 A1 B2 C3 come back reversed as C3B2A104 in format 1.
        Assert.Equal(new[] { "C3B2A104", "mh" }, Values(r));
        (_, r) = await s.Post("/reader", new { driver = "pcsc", action = Uid(0), properties = props });
        // Format 0 gives the same reversed value in decimal: 0xC3B2A104 is 3283263748.
        Assert.Equal(new[] { "3283263748", "m" }, Values(r));
        (code, r) = await s.Post("/reader", new { driver = "pcsc", action = new { id = "read_mykad", output = Array.Empty<object>() }, properties = props });
        // A card without MyKad files makes the call fail with 500 and the card's status word in
        // the error.
        Assert.Equal((500, "Card answered (6A82)"), (code, r.GetProperty("error").GetString()));
    }

    [Fact]
    public async Task Pcsc_each_request_releases_its_reader_connection()
    {
        File.WriteAllText("readers.txt", "ACR 0|3B8180018080|04A1B2C3\n");
        // The same call 70 times in sequence; each must return 200.
        for (int i = 0; i < 70; i++)
            Assert.Equal(200, (await s.Post("/reader", new { driver = "pcsc", action = Uid(1), properties = new[] { new { id = "name", value = "ACR 0" } } })).Item1);
    }

    [Fact]
    public async Task Pcsc_read_data_returns_the_block_read()
    {
        // The reader line carries a key and block 5 data; read_data with that key and block
        // returns the block as hex.
        File.WriteAllText("readers.txt", "ACR 0|3B8180018080|04A1B2C3|key=A0A1A2A3A4A5|block5=00112233445566778899AABBCCDDEEFF\n");
        var action = new { id = "read_data", input = new object[] { new { id = "key", value = "A0A1A2A3A4A5" }, new { id = "block", value = 5 } }, output = new[] { new { id = "data" } } };
        var (code, r) = await s.Post("/reader", new { driver = "pcsc", action, properties = new[] { new { id = "name", value = "ACR 0" } } });
        Assert.Equal((200, "00112233445566778899AABBCCDDEEFF"), (code, Values(r)[0]));
    }

    [Fact]
    public async Task Pcsc_read_mykad_parses_the_card_files()
    {
        var f1 = new byte[459];
        "ALI BIN ABU"u8.CopyTo(f1.AsSpan(183));
        f1[286] = (byte)'P';
        var f4 = new byte[171];
        "JALAN 1"u8.CopyTo(f4.AsSpan(3));
        // Files are written as hex; jpn2 and jpn3 are left empty.
        File.WriteAllText("readers.txt", $"MyKad|3B6700002920006F789000|00|jpn1={Convert.ToHexString(f1)}|jpn2=|jpn3=|jpn4={Convert.ToHexString(f4)}\n");
        // The output order fixes the Values positions: name 0, gender 1, address 9.
        var output = "name gender external_id citizenship race religion issued_date birth_date visit_birthplace address photo right_thumprint left_thumprint".Split(' ').Select(id => new { id });
        var (code, r) = await s.Post("/reader", new { driver = "pcsc", action = new { id = "read_mykad", output }, properties = new[] { new { id = "name", value = "MyKad" } } });
        Assert.Equal((200, "ALI BIN ABU", "1", "JALAN 1"), (code, Values(r)[0], Values(r)[1], Values(r)[9]));
    }

    [Fact]
    public async Task Virtual_reader_answers_uid_data_and_mykad()
    {
        var (_, r) = await s.Post("/reader", new { driver = "virtual", action = Uid(1), properties = Array.Empty<object>() });
        // The virtual uid is 16 uppercase hex characters.
        Assert.Matches("^[0-9A-F]{16}$", Values(r)[0]);
        (_, r) = await s.Post("/reader", new { driver = "virtual", action = new { id = "data_read" }, properties = Array.Empty<object>() });
        Assert.Matches("^[0-9A-F]+$", Values(r)[0]);
        (_, r) = await s.Post("/reader", new { driver = "virtual", action = new { id = "read_mykad" }, properties = Array.Empty<object>() });
        // The range [..3] takes the first three values.
        Assert.Equal(new[] { "TEST PERSON", "1", "900101015555" }, Values(r)[..3]);
    }

    [Fact]
    public async Task Configuration_is_stored_and_listed()
    {
        var body = new { driver = "virtual", actionId = "uid", autoRead = new { id = "auto_read", value = true }, action = Uid(3), properties = Array.Empty<object>() };
        Assert.True((await s.Http.PostAsJsonAsync(Server.Base + "/reader/t1/configuration", body)).IsSuccessStatusCode);
        var (_, one) = (0, JsonDocument.Parse(await s.Http.GetStringAsync(Server.Base + "/reader/t1/configuration")).RootElement);
        // The autoRead name "Auto read" is filled in by the service, since the request does not
        // send it.
        Assert.Equal(("uid", true, "Auto read"), (one.GetProperty("actionId").GetString(), one.GetProperty("autoRead").GetProperty("value").GetBoolean(), one.GetProperty("autoRead").GetProperty("name").GetString()));
        // The PATCH result is not checked; the list that follows must show a configuration with
        // autoRead false.
        await s.Http.PatchAsJsonAsync(Server.Base + "/reader/t1/configuration", body with { autoRead = new { id = "auto_read", value = false } });
        var all = JsonDocument.Parse(await s.Http.GetStringAsync(Server.Base + "/reader/configuration")).RootElement.GetProperty("configurations");
        Assert.Contains(all.EnumerateArray(), c => c.GetProperty("autoRead").GetProperty("value").GetBoolean() == false);
        // An unknown reader id answers 500.
        Assert.Equal(500, (int)(await s.Http.GetAsync(Server.Base + "/reader/none/configuration")).StatusCode);
    }

    [Fact]
    public async Task Configuration_patch_changes_only_what_it_names()
    {
        var body = new { driver = "virtual", actionId = "uid", autoRead = new { id = "auto_read", value = false }, action = Uid(3), properties = Array.Empty<object>() };
        await s.Http.PostAsJsonAsync(Server.Base + "/reader/t2/configuration", body);
        // The patch names only autoRead; driver and actionId must stay as posted.
        await s.Http.PatchAsJsonAsync(Server.Base + "/reader/t2/configuration", new { autoRead = new { id = "auto_read", value = true } });
        var one = JsonDocument.Parse(await s.Http.GetStringAsync(Server.Base + "/reader/t2/configuration")).RootElement;
        Assert.Equal(("virtual", "uid", true), (one.GetProperty("driver").GetString(), one.GetProperty("actionId").GetString(), one.GetProperty("autoRead").GetProperty("value").GetBoolean()));
    }

    [Fact]
    public async Task Configuration_saved_without_action_does_not_fail_the_list()
    {
        // Saved with no actionId, action or autoRead, yet the list must still answer 200.
        await s.Http.PostAsJsonAsync(Server.Base + "/reader/t3/configuration", new { driver = "virtual", properties = Array.Empty<object>() });
        Assert.Equal(200, (int)(await s.Http.GetAsync(Server.Base + "/reader/configuration")).StatusCode);
    }

    [Fact]
    public async Task Configuration_saved_without_action_reads_as_not_found()
    {
        await s.Http.PostAsJsonAsync(Server.Base + "/reader/t4/configuration", new { driver = "virtual", properties = Array.Empty<object>() });
        // Opens the service's SQLite file in the base directory directly to call the repository
        // without HTTP.
        using var context = new ConfigurationContext(new DbContextOptionsBuilder<ConfigurationContext>().UseSqlite($"Data Source={AppContext.BaseDirectory}/unifiedcr.db").Options);
        var e = await Assert.ThrowsAsync<Exception>(async () => await new Repository(NullLogger<Repository>.Instance, context).GetConfiguration("t4", "en", default));
        Assert.Equal("Not found, action configuration is null", e.Message);
    }

    [Fact]
    public async Task WebSocket_gets_duty_then_driver_progress()
    {
        using var ws = new ClientWebSocket();
        // Both headers go on the upgrade request.
        ws.Options.SetRequestHeader("session_token", "t");
        ws.Options.SetRequestHeader("external_process", "true");
        await ws.ConnectAsync(new Uri("ws://127.0.0.1:18113/ws"), default);
        var buf = new byte[1024];
        // Decodes one receive of at most 1024 bytes.
        async Task<string> next() => Encoding.UTF8.GetString(buf, 0, (await ws.ReceiveAsync(buf, default)).Count);
        Assert.Contains("\"Model\":\"Duty\"", await next());
        var call = s.Post("/reader", new { driver = "virtual", action = Uid(0), properties = Array.Empty<object>() });
        Assert.Contains("Driver: virtual. Function: uid", await next());
        await call;
    }
}

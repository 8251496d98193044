/*
 * Drives the reader drivers both through the running HTTP service (the Server fixture) and by
 * building them directly with null loggers and a recording messenger. The perco test plays the
 * device on one end of a SerialPair while the service talks to the other end. The MorphoMsoReader
 * tests point MORPHOKIT_SENSORS at temporary folders of raw files, one folder per sensor serial.
 * The Messenger and Virtual tests watch what reaches sockets or the recorder over time, and the
 * last test maps JPN byte layouts through PcscProfile with no device at all.
 */
using System.Globalization;
using System.Text.Json;
using AutoMapper;
using dralaria.primitives.dto.meta;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using unifiedcr.module.configuration;
using unifiedcr.module.drivers;
using unifiedcr.module.drivers.morpho;
using unifiedcr.module.drivers.morpho.models;
using unifiedcr.module.drivers.morpho.readers;
using unifiedcr.module.drivers.pcsc.map;
using unifiedcr.module.drivers.pcsc.models;
using unifiedcr.module.drivers.virtual_driver;
using unifiedcr.module.drivers.virtual_driver.models;
using unifiedcr.module.model;
using Xunit;

public class DriverTests(Server s) : IClassFixture<Server>
{
    [Fact]
    public async Task Perco_IR15_uid_over_the_serial_line()
    {
        // Pair number 7 goes with the COM7 name passed as serial_port below: the driver works on
        // that end and the task below reads the other.
        using var line = new Tests.Shared.SerialPair(7);
        // Plays the device: it collects the seven request bytes first and only then answers, so
        // the reply cannot arrive before the driver has asked.
        var panel = Task.Run(() =>
        {
            // A read that yields null is stored as 0, which keeps the array at seven entries for
            // the slice checked later.
            var request = Enumerable.Range(0, 7).Select(_ => line.Read() ?? 0).ToArray();
            // Twelve-byte reply whose bytes 0x12 0x34 0x56 0x78 must come back as the card value
            // 12345678 when reverse_uid is 0.
            line.Write(5, 12, 0, 0, 0, 0, 0x12, 0x34, 0x56, 0x78, 0, 0);
            return request;
        });
        var action = new
        {
            id = "uid", output = new[] { new { id = "card" }, new { id = "facility" } },
            input = new[] { new { id = "format", value = 1 }, new { id = "reader_type", value = 1 }, new { id = "reverse_uid", value = 0 } }
        };
        var (code, r) = await s.Post("/reader", new { driver = "perco", action, properties = new[] { new { id = "serial_port", value = Path.Combine(line.Folder, "COM7") } } });
        // Only the first five request bytes are checked.
        Assert.Equal(new byte[] { 5, 7, 0, 0, 0 }, (await panel)[..5]);
        Assert.Equal((200, "12345678"), (code, r.GetProperty("resultData")[0].GetProperty("value").GetString()));
    }

    /// <summary>
    /// Records every pushed message as its ToString text. The lock guards the list because progress
    /// may be pushed from other threads while the test reads it. Subscribe does nothing.
    /// </summary>
    sealed class Sent : IMessenger
    {
        public readonly List<string> Data = [];
        public ValueTask SendData<T>(T data, CancellationToken token) { lock (Data) Data.Add(data!.ToString()!); return default; }
        public ValueTask Subscribe(string appToken, System.Net.WebSockets.WebSocket ws, CancellationToken token) => default;
    }

    [Fact]
    public async Task Morpho_reads_four_templates_and_pushes_progress()
    {
        // A fresh folder for each run keeps sensors left by another test out of the listing.
        var sensors = Path.Combine(Path.GetTempPath(), "mso-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(sensors, "MSO-1"));
        // Writes four 64-byte files under MSO-1, each filled with b*4+i so that no two are equal;
        // for i=1 the bytes run 1, 5, 9 and so on.
        for (var i = 0; i < 4; i++) File.WriteAllBytes(Path.Combine(sensors, "MSO-1", $"{i}.raw"), Enumerable.Range(0, 64).Select(b => (byte)(b * 4 + i)).ToArray());
        // This is set before the reader is built, and the listing assertion expects MSO-1, the
        // subfolder name, as the default serial_number.
        Environment.SetEnvironmentVariable("MORPHOKIT_SENSORS", sensors);
        var sent = new Sent();
        var en = CultureInfo.GetCultureInfo("en");
        var reader = new MorphoMsoReader(NullLogger<MorphoMsoReader>.Instance, (d, c) => new Configuration(d, c),
            new MorphoFactory(NullLogger<MorphoFactory>.Instance, Options.Create(new MorphoMsoOptions()), sent));
        Assert.Equal("MSO-1", (await reader.GetReaders(en, default))[0].Properties[0].EnumConstraint!.Default);
        var action = new Reaction { Id = "read_template", Input = [new Param { Id = "hand_type", Value = 1 }], Output = [new Param { Id = "template" }] };
        // An unknown serial comes back as Error text in the result, not as an exception.
        var missing = await reader.UseFunction(new ReaderRequest("morpho_mso", action, [new Param { Id = "serial_number", Value = "MSO-2" }]), en, default);
        Assert.Equal("Reader is not found", missing.Error);
        var r = await reader.UseFunction(new ReaderRequest("morpho_mso", action, [new Param { Id = "serial_number", Value = "MSO-1" }]), en, default);
        // The template output is Base64 text wrapping a JSON array, one object per captured
        // template.
        var templates = JsonDocument.Parse(Convert.FromBase64String((string)r.ResultData[0].Value!)).RootElement;
        // With hand_type 1, the four templates must carry fingerprintnumber 7 to 10 in order.
        Assert.Equal(new[] { 7, 8, 9, 10 }, templates.EnumerateArray().Select(t => t.GetProperty("fingerprintnumber").GetInt32()));
        // Progress is pushed through the messenger handed to MorphoFactory, and the recorder
        // captures it.
        Assert.Contains(sent.Data, d => d.Contains("Finger accepted"));
        Directory.Delete(sensors, true);
    }

    [Fact]
    public async Task Morpho_reads_again_and_on_the_sensor_asked()
    {
        var sensors = Path.Combine(Path.GetTempPath(), "mso-" + Guid.NewGuid().ToString("N"));
        // Two sensors with different file counts, eight and four, so that each one has its own
        // data set.
        foreach (var (sn, n) in new[] { ("MSO-A", 8), ("MSO-B", 4) })
        {
            Directory.CreateDirectory(Path.Combine(sensors, sn));
            for (var i = 0; i < n; i++) File.WriteAllBytes(Path.Combine(sensors, sn, $"{i}.raw"), Enumerable.Range(0, 64).Select(b => (byte)(b * 4 + i)).ToArray());
        }
        Environment.SetEnvironmentVariable("MORPHOKIT_SENSORS", sensors);
        var en = CultureInfo.GetCultureInfo("en");
        var reader = new MorphoMsoReader(NullLogger<MorphoMsoReader>.Instance, (d, c) => new Configuration(d, c),
            new MorphoFactory(NullLogger<MorphoFactory>.Instance, Options.Create(new MorphoMsoOptions()), new Sent()));
        await reader.GetReaders(en, default);
        var action = new Reaction { Id = "read_template", Input = [new Param { Id = "time_out_seconds", Value = 2 }], Output = [new Param { Id = "template" }] };
        // Reading A, then B, then A again checks that the reader switches sensors on each request
        // and can return to one it used before. Each call must report no error.
        foreach (var sn in new[] { "MSO-A", "MSO-B", "MSO-A" })
            Assert.Equal("", (await reader.UseFunction(new ReaderRequest("morpho_mso", action, [new Param { Id = "serial_number", Value = sn }]), en, default)).Error);
        Directory.Delete(sensors, true);
    }

    [Fact]
    public async Task Messenger_keeps_the_newer_socket_when_the_older_subscription_ends()
    {
        var messenger = new Messenger(NullLogger<IMessenger>.Instance);
        var (older, newer) = (new MemoryStream(), new MemoryStream());
        using var first = new CancellationTokenSource();
        // Only the older subscription is tied to a cancellable token, so awaiting it below waits
        // until that subscription has ended.
        var subscribed = messenger.Subscribe("app", System.Net.WebSockets.WebSocket.CreateFromStream(older, true, null, TimeSpan.Zero), first.Token);
        _ = messenger.Subscribe("app", System.Net.WebSockets.WebSocket.CreateFromStream(newer, true, null, TimeSpan.Zero), CancellationToken.None);
        first.Cancel();
        await subscribed;
        // Bytes written to the newer socket land in its MemoryStream, so a larger Length after
        // SendData shows that the newer socket still receives.
        var length = newer.Length;
        await messenger.SendData("card", default);
        Assert.True(newer.Length > length);
    }

    [Fact]
    public async Task Virtual_progress_stops_when_the_request_ends()
    {
        var sent = new Sent();
        // Progress is pushed every 50 ms while the request itself takes 300 ms, so several
        // messages are expected during the call.
        var reader = new Virtual(NullLogger<Virtual>.Instance, Options.Create(new VirtualOptions { MessengerSendingInterval = "00:00:00.05", RequestDelay = "00:00:00.3" }), (d, c) => new Configuration(d, c), sent);
        var action = new Reaction { Id = "uid", Input = [new Param { Id = "format", Value = 1 }], Output = [new Param { Id = "card" }, new Param { Id = "facility" }] };
        await reader.UseFunction(new ReaderRequest("virtual", action, []), CultureInfo.GetCultureInfo("en"), default);
        // After the call returns, 100 ms more lets any late tick land before the count is taken. A
        // further 300 ms must then add nothing, and the count must be above zero.
        await Task.Delay(100);
        var count = sent.Data.Count;
        await Task.Delay(300);
        Assert.Equal((true, count), (count > 0, sent.Data.Count));
    }

    [Fact]
    public void Mykad_files_are_parsed_by_layout()
    {
        var mapper = new MapperConfiguration(c => c.AddProfile<PcscProfile>()).CreateMapper();
        // File 1 is 459 bytes: the name sits at offset 183, the sex byte at 286, and the issuance
        // date as four packed-digit bytes at 295.
        var f1 = new byte[459];
        "ALI BIN ABU"u8.CopyTo(f1.AsSpan(183));
        // 'P' is expected to map to SEX true.
        f1[286] = (byte)'P';
        new byte[] { 0x20, 0x24, 0x01, 0x15 }.CopyTo(f1, 295);
        var person = mapper.Map<JPN_1_1>(f1);
        Assert.Equal(("ALI BIN ABU", true, new DateTime(2024, 1, 15)), (person.NAME, person.SEX, person.CARD_ISSUANCE_DATE));
        var f4 = new byte[171];
        // Packed digits 50 45 0F at offset 93 must read as 50450, with the trailing F nibble
        // dropped.
        new byte[] { 0x50, 0x45, 0x0F }.CopyTo(f4, 93);
        Assert.Equal("50450", mapper.Map<JPN_1_4>(f4).Postcode);
    }
}

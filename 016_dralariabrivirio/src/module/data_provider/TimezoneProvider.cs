/*
 * Serves timezone records from the shared `Data` source through the base provider's lookup and
 * paging contract. Each method walks `Data.IntellectTimeZones`, builds a model per entry with
 * `CreateTimezone`, and filters with the model's own `Probe`. Paged variants split the result into
 * groups of 50. An array of probes matches an entry when any one probe matches. Every method
 * awaits `Task.Yield` first, so the caller gets control back before the scan starts.
 */
using System.Runtime.CompilerServices;
using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.services.handlers;
using dralaria.brivirio.module.services;
using Microsoft.Extensions.Logging;
using Timezone = dralaria.boilerplate.data.model.Timezone;

namespace dralaria.brivirio.module.data_provider;

internal class TimezoneProvider(ILogger<TimezoneProvider> logger, DataService spr) : BaseProvider<Timezone>(logger, spr)
{

    /// <summary>
    /// Returns the first entry whose `Probe` accepts `probe`. It returns null when nothing matches
    /// or the token is cancelled, without throwing.
    /// </summary>
    public override async ValueTask<Timezone?> Find(Timezone probe, CancellationToken token)
    {
        await Task.Yield();

        foreach (var x in Data.IntellectTimeZones.Values)
        {
            if (token.IsCancellationRequested) return null;

            var timezone = CreateTimezone(x.Number, (SprParser)Data, Logger);
            if (timezone!.Probe(probe)) return timezone;
        }

        return null;
    }

    public override async IAsyncEnumerable<Timezone?> FindAll(Timezone probe, [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        foreach (var x in Data.IntellectTimeZones.Values)
        {
            // Cancellation ends the stream quietly. The paged methods throw instead.
            if (token.IsCancellationRequested) break;

            var timezone = CreateTimezone(x.Number, (SprParser)Data, Logger);
            if (!timezone!.Probe(probe)) continue;

            yield return timezone;
        }
    }

    public override async IAsyncEnumerable<Timezone?> FindAll(Timezone[] probe, [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        foreach (var x in Data.IntellectTimeZones.Values)
        {
            if (token.IsCancellationRequested) break;

            var timezone = CreateTimezone(x.Number, (SprParser)Data, Logger);
            // The lambda's `x` shadows the loop variable, so `Probe` receives each probe in turn
            // and the check stops at the first match.
            if (!probe.Any(x => timezone!.Probe(x))) continue;

            yield return timezone;
        }

        yield break;
    }

    public override async ValueTask<Timezone?> Get(string uid, CancellationToken token)
    {
        await Task.Yield();

        // Keys are compared in the form `timezone.{key}`, so key 7 matches uid `timezone.7`. With
        // no match, `FirstOrDefault` yields a default pair whose `Value` is null, which leads to
        // the null return.
        var data = Data.IntellectTimeZones.FirstOrDefault(x => $"timezone.{x.Key}" == uid).Value;
        return data is null ? null : CreateTimezone(data, Logger);
    }

    private Timezone? ToModel(dralaria.brivirio.module.services.models.Timezone x)
    {
        return CreateTimezone(x.Number, (SprParser)Data, Logger);
    }

    public override async IAsyncEnumerable<Timezone?> GetAll([EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        foreach (var x in Data.IntellectTimeZones.Values)
        {
            if (token.IsCancellationRequested) break;

            // Builds from the whole entry through the two-argument `CreateTimezone` overload,
            // unlike the number-based calls used elsewhere.
            yield return CreateTimezone(x, Logger);
        }
    }

    public override async IAsyncEnumerable<PagedResponse<Timezone?>> GetAllPaged([EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        var count = Data.IntellectTimeZones.Values.Count;
        var enumerable = Data.IntellectTimeZones.Values.Chunk(50);
        var skip = 0;

        foreach (var x in enumerable)
        {
            token.ThrowIfCancellationRequested();
            // Models are built only for the entries in the current chunk, as that page is reached.
            var data = x.Select(t => CreateTimezone(t.Number, (SprParser)Data, Logger)).ToList();

            // The skip is the page index times 50. With 120 entries, the pages hold 50, 50 and 20
            // items at skip 0, 50 and 100, and each carries a count of 120.
            PageToken? pageToken = new(data.Count, count: count, skip: (skip * 50));
            yield return new PagedResponse<Timezone?>(pageToken, data);
            skip += 1;
        }

        yield break;
    }

    public override async IAsyncEnumerable<PagedResponse<Timezone?>> FindAllPaged(Timezone probe, [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        var timezone = probe;

        // This count is the total of all stored entries, not the number that pass the filter.
        var count = Data.IntellectTimeZones.Values.Count;
        // The chain is lazy. Building and probing happen as each chunk of 50 matches is pulled, so
        // the token is only checked after a chunk has been filled.
        var enumerable = Data.IntellectTimeZones.Values.Select(x => CreateTimezone(x.Number, (SprParser)Data, Logger)).Where(x => x!.Probe(timezone)).Chunk(50);
        var skip = 0;

        foreach (var x in enumerable)
        {
            token.ThrowIfCancellationRequested();
            var data = x.ToList();

            PageToken? pageToken = new(data.Count, count: count, skip: (skip * 50));
            yield return new PagedResponse<Timezone?>(pageToken, data);
            skip += 1;
        }

        yield break;
    }

    public override async IAsyncEnumerable<PagedResponse<Timezone?>> FindAllPaged(Timezone[] probe, [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        var timezones = probe;

        var count = Data.IntellectTimeZones.Values.Count;
        // An entry is kept if any probe in the array accepts it. An empty array therefore yields
        // no pages.
        var enumerable = Data.IntellectTimeZones.Values.Select(x => CreateTimezone(x.Number, (SprParser)Data, Logger)).Where(x => timezones.Any(x2 => x!.Probe(x2))).Chunk(50);
        var skip = 0;

        foreach (var x in enumerable)
        {
            token.ThrowIfCancellationRequested();
            var data = x.ToList();

            PageToken? pageToken = new(data.Count, count: count, skip: (skip * 50));
            yield return new PagedResponse<Timezone?>(pageToken, data);
            skip += 1;
        }

        yield break;
    }
}

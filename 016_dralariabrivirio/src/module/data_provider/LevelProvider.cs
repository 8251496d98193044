/*
 * Serves read-only queries over the intellect levels held in the shared data service, turning each
 * stored source level into a data-model `Level` through `CreateLevel` at query time. Lookup by
 * uid, probe matching, full listing and paged listing all walk `Data.IntellectLevels` directly, so
 * no converted results are cached between calls. Every method first yields to the scheduler so the
 * caller gets control back before any work runs.
 */
using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.services;
using dralaria.brivirio.module.services.handlers;
using Microsoft.Extensions.Logging;
using Probe = dralaria.boilerplate.data.model.ProbeExtension;
namespace dralaria.brivirio.module.data_provider;
using Level = dralaria.boilerplate.data.model.Level;

/// <summary>
/// Both constructor arguments go straight to the base provider, which supplies the `Data` and
/// `Logger` used throughout.
/// </summary>
internal class LevelProvider(ILogger<LevelProvider> logger, DataService spr) : BaseProvider<Level>(logger, spr)
{
    public override async ValueTask<Level> Find(Level probe, CancellationToken token)
    {
        await Task.Yield();

        // The source type is fully qualified because the `Level` alias names the data-model type
        // that callers receive.
        foreach (dralaria.brivirio.module.services.models.Level s in Data.IntellectLevels.Values)
        {
            if (token.IsCancellationRequested)
            {
                // A cancelled search returns null, the same result as finding no match.
                return null;
            }

            var level = CreateLevel(s, Data, Logger);
            if (level.Probe(probe))
            {
                return level;
            }
        }

        return null;
    }


    public override async IAsyncEnumerable<Level> FindAll(Level probe,
        [System.Runtime.CompilerServices.EnumeratorCancellation]
        CancellationToken token)
    {
        await Task.Yield();

        foreach (dralaria.brivirio.module.services.models.Level s in Data.IntellectLevels.Values)
        {
            if (token.IsCancellationRequested)
            {
                // Cancellation ends the stream quietly instead of throwing.
                yield break;
            }

            Level level = CreateLevel(s, Data, Logger);
            if (!level.Probe(probe))
            {
                continue;
            }

            yield return level;
        }
    }


    public override async IAsyncEnumerable<Level> FindAll(Level[] probe,
        [System.Runtime.CompilerServices.EnumeratorCancellation]
        CancellationToken token)
    {
        await Task.Yield();

        foreach (dralaria.brivirio.module.services.models.Level s in Data.IntellectLevels.Values)
        {
            if (token.IsCancellationRequested)
            {
                yield break;
            }

            Level level = CreateLevel(s, Data, Logger);
            // A level is kept when it matches at least one probe, so an empty probe array yields
            // nothing.
            if (!probe.Any((x) => { return level.Probe(x); }))
            {
                continue;
            }

            yield return level;
        }
    }


    public override async ValueTask<Level> Get(string uid, CancellationToken token)
    {
        await Task.Yield();
        // Uids take the form "level." plus the dictionary key, so key "3" matches "level.3". On no
        // match, `FirstOrDefault` returns a default pair whose `Value` is null, which leads to the
        // null return below.
        dralaria.brivirio.module.services.models.Level? s = Data.IntellectLevels
            .FirstOrDefault(x => { return $@"level.{x.Key}" == uid; })
            .Value;
        if (s == null)
        {
            return null;
        }

        return CreateLevel(s, Data, Logger);
    }


    public override async IAsyncEnumerable<Level> GetAll(
        [System.Runtime.CompilerServices.EnumeratorCancellation]
        CancellationToken token)
    {
        await Task.Yield();

        foreach (dralaria.brivirio.module.services.models.Level s in Data.IntellectLevels.Values)
        {
            if (token.IsCancellationRequested)
            {
                yield break;
            }

            // Every stored level is converted and yielded with no filtering.
            yield return CreateLevel(s, Data, Logger);
        }
    }


    public override async IAsyncEnumerable<PagedResponse<Level>> GetAllPaged(
        [System.Runtime.CompilerServices.EnumeratorCancellation]
        CancellationToken token)
    {
        await Task.Yield();

        // With 120 levels, this yields pages of 50, 50 and 20 items at offsets 0, 50 and 100, each
        // reporting a total of 120.
        var total = Data.IntellectLevels.Values.Count;
        var chunks = Data.IntellectLevels.Values.Chunk(50);
        var offset = 0;
        foreach (var chunk in chunks)
        {
            // Unlike the non-paged methods, the paged ones throw `OperationCanceledException` on
            // cancellation.
            token.ThrowIfCancellationRequested();
            List<Level> list = chunk.Select((x) => { return CreateLevel(x, Data, Logger); }).ToList();
            // Offset is the page index times the full page size of 50; the second page starts at 1 ×
            // 50 = 50.
            PageToken pageToken = new(list.Count, offset * 50, total);
            yield return new PagedResponse<Level>(pageToken, list);
            offset++;
        }
    }


    public override async IAsyncEnumerable<PagedResponse<Level>> FindAllPaged(Level probe,
        [System.Runtime.CompilerServices.EnumeratorCancellation]
        CancellationToken token)
    {
        await Task.Yield();

        // `total` counts every stored level before filtering, while page offsets count only
        // matching levels.
        var total = Data.IntellectLevels.Values.Count;
        // Conversion and filtering are lazy, so they run as each chunk of 50 is pulled.
        IEnumerable<Level[]> chunks = Data.IntellectLevels.Values
            .Select((x) => { return CreateLevel(x, Data, Logger); })
            .Where((x) => { return x.Probe(probe); })
            .Chunk(50);
        var offset = 0;
        foreach (var chunk in chunks)
        {
            token.ThrowIfCancellationRequested();
            List<Level> list = chunk.ToList();
            PageToken pageToken = new(list.Count, offset * 50, total);
            yield return new PagedResponse<Level>(pageToken, list);
            offset++;
        }
    }


    public override async IAsyncEnumerable<PagedResponse<Level>> FindAllPaged(Level[] probe,
        [System.Runtime.CompilerServices.EnumeratorCancellation]
        CancellationToken token)
    {
        await Task.Yield();

        var total = Data.IntellectLevels.Values.Count;
        // Matching here passes the whole array to a `Probe` overload, whereas the non-paged array
        // search tests each probe with `Any`.
        IEnumerable<Level[]> chunks = Data.IntellectLevels.Values
            .Select((x) => { return CreateLevel(x, Data, Logger); })
            .Where((x) => { return x.Probe(probe); })
            .Chunk(50);
        var offset = 0;
        foreach (var chunk in chunks)
        {
            token.ThrowIfCancellationRequested();
            List<Level> list = chunk.ToList();
            PageToken pageToken = new(list.Count, offset * 50, total);
            yield return new PagedResponse<Level>(pageToken, list);
            offset++;
        }
    }
}

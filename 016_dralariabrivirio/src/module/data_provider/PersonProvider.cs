/*
 * Serves Person records built from the shared data service's user map through lookup, listing,
 * filtering and paging operations. Every method walks Data.IntellectUsers.Values and builds each
 * Person on demand with CreatePerson, passing the same Data and Logger. Filtering happens after
 * conversion through Person.Probe, against one probe or against any of several. The paged methods
 * group results into chunks of fifty and tag each chunk with a PageToken holding its count, its
 * offset and a total.
 */
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.services;
using dralaria.brivirio.module.services.models;
using dralaria.brivirio.module.services.handlers;

namespace dralaria.brivirio.module.data_provider;

internal class PersonProvider : BaseProvider<Person>
{
    /// <summary>
    /// The logger and data service go to the base class, which exposes them as the Logger and Data
    /// used below.
    /// </summary>
    public PersonProvider(ILogger<PersonProvider> logger, DataService spr) : base(logger, spr)
    {
    }

    public override async ValueTask<Person?> Get(string uid, CancellationToken token)
    {
        // Task.Yield runs the rest as a continuation, so the caller regains control before the
        // scan starts.
        await Task.Yield();
        // SprComparer.Compare decides the match against uid, and the first match in the map's
        // enumeration order wins.
        var rawUser = Data.IntellectUsers.Values.FirstOrDefault(x => SprComparer.Compare(x, uid));
        if (rawUser is not null)
        {
            var gotten = CreatePerson(rawUser, Data, Logger);
            Logger.LogTrace(LogID, "IIDK||Person is made: {person}", gotten);
            return gotten;
        }

        return null;
    }

    public override async IAsyncEnumerable<Person> GetAll([EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();
        foreach (var x in Data.IntellectUsers.Values)
        {
            // Cancellation ends the sequence quietly without an exception, and items already
            // yielded stay with the consumer.
            if (token.IsCancellationRequested) break;
            yield return CreatePerson(x, Data, Logger);
        }
    }

    public override async ValueTask<Person?> Find(Person probe, CancellationToken token)
    {
        await Task.Yield();
        foreach (var x in Data.IntellectUsers.Values)
        {
            // On cancellation this returns null, the same result as finding no match.
            if (token.IsCancellationRequested) return null;
            var person = CreatePerson(x, Data, Logger);
            // Each user is converted before probing, so the scan converts every user up to and
            // including the first match.
            if (person.Probe(probe)) return person;
        }

        return null;
    }

    public override async IAsyncEnumerable<Person> FindAll(Person probe, [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();
        foreach (var x in Data.IntellectUsers.Values)
        {
            if (token.IsCancellationRequested) yield break;
            var person = CreatePerson(x, Data, Logger);
            if (person.Probe(probe)) yield return person;
        }
    }

    public override async IAsyncEnumerable<Person> FindAll(Person[] probe, [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();
        foreach (var x in Data.IntellectUsers.Values)
        {
            if (token.IsCancellationRequested) yield break;
            var person = CreatePerson(x, Data, Logger);
            // A user is kept if it matches at least one probe, so an empty probe array matches
            // nobody.
            if (probe.Any(x => person.Probe(x)))
            {
                yield return person;
            }
        }
    }

    public override async IAsyncEnumerable<PagedResponse<Person>> GetAllPaged([EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        // Chunk(50) yields arrays of fifty with a shorter last one, so 120 users give pages of 50,
        // 50 and 20 at offsets 0, 50 and 100.
        var chunks = Data.IntellectUsers.Values.Chunk(50);
        var totalCount = Data.IntellectUsers.Values.Count;
        var counter = 0;
        foreach (var chunk in chunks)
        {
            // Unlike the unpaged methods, paging throws OperationCanceledException on
            // cancellation, checked once before each page.
            token.ThrowIfCancellationRequested();

            var converted = chunk.Select(x => CreatePerson(x, Data, Logger));
            var current = converted.ToList();
            var pageToken = new PageToken(current.Count, counter * 50, totalCount);
            yield return new PagedResponse<Person>(pageToken, current);

            counter++;
        }
    }

    public override async IAsyncEnumerable<PagedResponse<Person>> FindAllPaged(Person probe, [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        // Conversion and filtering are lazy and run chunk by chunk as the foreach pulls each page.
        var chunks = Data.IntellectUsers.Values.Select(x => CreatePerson(x, Data, Logger)).Where(x => x.Probe(probe)).Chunk(50);
        // This counts every user in the map, taken once before the first page is built.
        var totalCount = Data.IntellectUsers.Values.Count;
        var counter = 0;
        foreach (var chunk in chunks)
        {
            token.ThrowIfCancellationRequested();

            var current = chunk.ToList();
            // The offset multiplies the page number by the full page size of fifty.
            var pageToken = new PageToken(current.Count, counter * 50, totalCount);
            yield return new PagedResponse<Person>(pageToken, current);

            counter++;
        }
    }

    public override async IAsyncEnumerable<PagedResponse<Person>> FindAllPaged(Person[] probe, [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        // This applies the same any-probe rule as the array overload of FindAll, passing Probe as
        // a method group.
        var chunks = Data.IntellectUsers.Values.Select(x => CreatePerson(x, Data, Logger)).Where(x => probe.Any(x.Probe)).Chunk(50);
        var totalCount = Data.IntellectUsers.Values.Count;
        var counter = 0;
        foreach (var chunk in chunks)
        {
            token.ThrowIfCancellationRequested();

            var current = chunk.ToList();
            var pageToken = new PageToken(current.Count, counter * 50, totalCount);
            yield return new PagedResponse<Person>(pageToken, current);

            counter++;
        }
    }

    /// <summary>
    /// Wraps CreatePerson with this provider's Data and Logger, so a caller passes only the user.
    /// </summary>
    private Person ConvertUser(User x)
    {
        return CreatePerson(x, Data, Logger);
    }
}

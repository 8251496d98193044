/*
 * Serves department records from the BRIVIRIO data service's IntellectDepartments dictionary,
 * building a new Department from each stored entry with CreateDepartment, the shared Data and the
 * Logger on every call. Lookups, filtered enumerations and 50-item pages all walk the dictionary
 * values in its enumeration order. Filtering goes through Department.Probe, against either one
 * probe or any of several probes. When cancellation is requested, the non-paged methods stop
 * quietly, while the paged methods throw.
 */
using System.Runtime.CompilerServices;
using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.services.handlers;
using Microsoft.Extensions.Logging;

namespace dralaria.brivirio.module.data_provider;

/// <summary>
///     Provides read access to SPR departments exposed by the BRIVIRIO service.
/// </summary>
internal class DepartmentProvider(ILogger<DepartmentProvider> logger, DataService spr)
    : BaseProvider<Department>(logger, spr)
{
    /// <inheritdoc />
    public override async ValueTask<Department?> Find(Department probe, CancellationToken token)
    {
        // Awaiting Task.Yield returns control to the caller before the synchronous scan begins, so
        // the scan runs as a continuation.
        await Task.Yield();

        foreach (var pair in Data.IntellectDepartments.Values)
        {
            // A cancelled search returns null, which the caller cannot tell apart from finding no
            // match.
            if (token.IsCancellationRequested)
                return null;

            var candidate = CreateDepartment(pair, Data, Logger);

            // The first match in enumeration order is returned, and any later matches are never
            // built.
            if (candidate.Probe(probe))
                return candidate;
        }

        return null;
    }

    /// <inheritdoc />
    public override async IAsyncEnumerable<Department> FindAll(Department probe,
        [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        foreach (var pair in Data.IntellectDepartments.Values)
        {
            if (token.IsCancellationRequested)
                yield break;

            var candidate = CreateDepartment(pair, Data, Logger);

            if (candidate.Probe(probe))
                yield return candidate;
        }
    }

    /// <inheritdoc />
    public override async IAsyncEnumerable<Department> FindAll(Department[] probe,
        [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        foreach (var pair in Data.IntellectDepartments.Values)
        {
            if (token.IsCancellationRequested)
                yield break;

            var candidate = CreateDepartment(pair, Data, Logger);

            // A department is yielded once even if several probes match it, and an empty probe
            // array yields nothing.
            if (probe.Any(x => candidate.Probe(x)))
                yield return candidate;
        }
    }

    /// <inheritdoc />
    public override async ValueTask<Department?> Get(string uid, CancellationToken token)
    {
        await Task.Yield();

        // Uids take the form "department." followed by the dictionary key, so key 7 matches
        // "department.7". The lookup scans every entry rather than indexing by key. When nothing
        // matches, FirstOrDefault gives a default pair whose Value is null. The token is not
        // checked here.
        var pair = Data.IntellectDepartments
            .FirstOrDefault(x => $"department.{x.Key}" == uid).Value;

        if (pair == null)
            return null;

        return CreateDepartment(pair, Data, Logger);
    }

    /// <inheritdoc />
    public override async IAsyncEnumerable<Department> GetAll([EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        foreach (var pair in Data.IntellectDepartments.Values)
        {
            if (token.IsCancellationRequested)
                yield break;

            yield return CreateDepartment(pair, Data, Logger);
        }
    }

    /// <inheritdoc />
    public override async IAsyncEnumerable<PagedResponse<Department>> GetAllPaged(
        [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        // Total is the count of all departments and goes into every page token.
        var total = Data.IntellectDepartments.Values.Count;
        var page = 0;

        // With 120 departments, Chunk(50) gives pages of 50, 50 and 20 items at offsets 0, 50 and
        // 100, each reporting a total of 120.
        foreach (var departments in Data.IntellectDepartments.Values.Chunk(50))
        {
            // Unlike the unpaged methods, cancellation here raises OperationCanceledException
            // between pages.
            token.ThrowIfCancellationRequested();

            var items = departments.Select(x => CreateDepartment(x, Data, Logger)).ToList();

            var response = new PagedResponse<Department>(
                new PageToken(items.Count, page * 50, total), items);

            yield return response;

            page++;
        }
    }

    /// <inheritdoc />
    public override async IAsyncEnumerable<PagedResponse<Department>> FindAllPaged(Department probe,
        [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        // Total is the unfiltered count of all departments, not the number of matches.
        var total = Data.IntellectDepartments.Values.Count;
        var page = 0;

        // The pipeline is lazy, so Probe runs only as each chunk is pulled, and every page except
        // the last holds 50 matches.
        foreach (var candidates in Data.IntellectDepartments.Values
                .Select(x => CreateDepartment(x, Data, Logger))
                .Where(candidate => candidate.Probe(probe)).Chunk(50))
        {
            token.ThrowIfCancellationRequested();

            var items = candidates.ToList();

            var response = new PagedResponse<Department>(
                new PageToken(items.Count, page * 50, total), items);

            yield return response;

            page++;
        }
    }

    /// <inheritdoc />
    public override async IAsyncEnumerable<PagedResponse<Department>> FindAllPaged(Department[] probe,
        [EnumeratorCancellation] CancellationToken token)
    {
        await Task.Yield();

        var total = Data.IntellectDepartments.Values.Count;
        var page = 0;

        foreach (var candidates in Data.IntellectDepartments.Values
                     .Select(x => CreateDepartment(x, Data, Logger))
                     .Where(candidate => probe.Any(x => candidate.Probe(x))).Chunk(50))
        {
            token.ThrowIfCancellationRequested();

            var items = candidates.ToList();

            var response = new PagedResponse<Department>(
                new PageToken(items.Count, page * 50, total), items);

            yield return response;

            page++;
        }
    }
}

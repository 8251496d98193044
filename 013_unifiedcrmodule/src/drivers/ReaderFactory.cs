using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

using unifiedcr.module.model;

namespace unifiedcr.module.drivers;

/// <summary>
///     Driver factory impl.
/// </summary>
public class ReaderFactory : IReaderFactory
{
    private readonly IEnumerable<IReader> _readers;
    private readonly ILogger              _logger;

    public ReaderFactory(ILogger<ReaderFactory> logger, IEnumerable<IReader> readers)
    {
        _logger  = logger;
        _readers = readers;
    }

    /// <summary>
    ///     Collect all readers
    /// </summary>
    /// <param name="language">    Language culture.</param>
    /// <param name="token">       Cancellation token. Operation will abort when cancellation occurs. </param>
    /// <returns>
    ///     List of available readers
    /// </returns>
    public async ValueTask<Readers> GetReaders(CultureInfo language, CancellationToken token = default)
    {
        // async parallel will be overhead for driver associated hardware 
        var resultsReaders = Array.Empty<ReaderResponse>().AsEnumerable();
        // Drivers are queried one after another, so a slow driver delays the whole list.
        foreach (var reader in _readers)
            try
            {
                // A driver that throws is logged and skipped, so its entries are missing while the
                // other drivers' readers are still returned.
                resultsReaders = resultsReaders.Concat(await reader.GetReaders(language, token));
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Failed to get readers");
            }

        // Materialized once here; the chained Concat calls are evaluated only at this point.
        return new Readers(resultsReaders.ToArray());
    }

    /// <summary>
    ///     Gets reader by specified driver name
    /// </summary>
    /// <param name="driver"></param>
    /// <returns>
    ///    Reader
    /// </returns>
    /// <exception cref="Exception"> When reader don't exist</exception>
    public IReader GetReader(string driver)
    {
        // Matching is exact and case-sensitive; with duplicate driver names the first registered
        // reader wins.
        var reader = _readers.FirstOrDefault(x => x.Driver == driver);

        if (reader != null)
            return reader;

        // An unknown driver surfaces as a plain Exception with no message, which GetResult reports
        // as a 500 with the default message text.
        throw new Exception();
    }

    /// <summary>
    ///     Returns driver version
    /// </summary>
    /// <returns>
    ///     Driver version
    /// </returns>
    public Version GetVersion()
    {
        return new Version(1, 0, 0, 0);
    }
}

/*
 * Driver contract: names its driver, lists readers for a culture, and runs a requested function
 * that returns parameters inside a result.
 */
using dralaria.primitives.dto.meta;

using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

using unifiedcr.module.model;

namespace unifiedcr.module.drivers;

public interface IReader
{
    string Driver { get; }

    ValueTask<ReaderResponse[]> GetReaders(CultureInfo culture, CancellationToken token);

    ValueTask<Result<Param[]>> UseFunction(ReaderRequest function, CultureInfo culture, CancellationToken token);
}

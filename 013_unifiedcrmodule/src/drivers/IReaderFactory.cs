/*
 * Entry point over drivers: gathers readers for a language, picks one reader by driver name, and
 * reports a version.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

using unifiedcr.module.model;

namespace unifiedcr.module.drivers;

public interface IReaderFactory
{
    ValueTask<Readers> GetReaders(CultureInfo language, CancellationToken token);

    IReader GetReader(string driver);

    Version GetVersion();
}

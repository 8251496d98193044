/*
 * Contract for a PC/SC card reader, with asynchronous, cancellable reads of a UID, keyed data
 * blocks and MyKad data, released through Dispose.
 */
using unifiedcr.module.drivers.pcsc.models;

namespace unifiedcr.module.drivers.pcsc;

public interface IPcscApi : IDisposable
{
    ValueTask<byte[]> GetUid(CancellationToken token);

    ValueTask<byte[]> ReadData(string key, byte block, CancellationToken token);
    ValueTask<MykadData> ReadMykadData(CancellationToken token);
}

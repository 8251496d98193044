/*
 * Contract for a Perco reader: listing ports and connecting run synchronously, while UID, version
 * and card-info queries are asynchronous and cancellable.
 */
using unifiedcr.module.drivers.perco.models;

namespace unifiedcr.module.drivers.perco;
public interface IPercoApi : IDisposable
{
    string[] GetPorts();
    void Connect();
    ValueTask<UidResponse> GetUid(CancellationToken token);
    ValueTask<VersionResponse> GetVersion(CancellationToken token);
    ValueTask<CardInfoResponse> GetCardInfo(CancellationToken token);
}

/*
 * Morpho device contracts: a disposable API that reads templates from a parameter array or
 * cancels, returning ApiResult values, and a discovery that lists devices.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using dralaria.primitives.dto.meta;

using unifiedcr.module.drivers.morpho.models;


namespace unifiedcr.module.drivers.morpho.api.interfaces
{
    public interface IMorphoApi : IDisposable
    {
        ValueTask<ApiResult<Template[]>> ReadTemplate(Param[] props, CancellationToken token);

        ValueTask<ApiResult> Cancel(CancellationToken token);
    }

    public interface IMorphoDiscovery
    {
        ReaderItem[] GetDevices();
    }
}

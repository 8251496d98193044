using dralaria.brivirio.module.config;
using dralaria.brivirio.module.interfaces;
using dralaria.brivirio.module.services;
using dralaria.lib.codes;
using dralaria.primitives;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using dralaria.brivirio.module.services.handlers;
using dralaria.primitives.options;

using static dralaria.brivirio.module.services.brivirio.Brivirio.bd_get_active_device;
using dralaria.x.decoder.interfaces;
using dralaria.x.audit.lib.interfaces;
using dralaria.brivirio.module.services.brivirio;

using iacfa = dralaria.brivirio.module.container.InvokeCodesContainer; 

namespace dralaria.brivirio.module.container;

public class IntellectContainer: IDiModule
{
    public void Load(IServiceCollection services)
    {
        nint nresult = 0;
        // SetupBrivirio writes its result code through the ref argument, which starts at zero.
        services.SetupBrivirio(ref nresult);
        // A failed setup does not stop loading; it only increments Init.Iterator.
        if (nresult != (nint)bd_result_code.BD_RESULT_SUCCESS)
        {
            Init.Iterator++;
        }

        services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblyContaining<IntellectContainer>());
        // Resolve this handler as IIDKHandler with the key "verification"; an unkeyed resolve will
        // not find it.
        services.AddKeyedSingleton<IIDKHandler, DataService>("verification");
        // This resolves only if DataService is also registered unkeyed as itself.
        services.AddSingleton<SprParser>(s => s.GetRequiredService<DataService>());
    }
}

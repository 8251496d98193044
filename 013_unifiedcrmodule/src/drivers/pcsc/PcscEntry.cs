/*
 * Registers the PC/SC driver services: PcscReader as a transient IReader, a PcscApi factory, and
 * AutoMapper configured with PcscProfile.
 */
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using unifiedcr.module.drivers.pcsc.map;

namespace unifiedcr.module.drivers.pcsc;

internal static class PcscEntry
{
    internal static IServiceCollection AddPcsc(this IServiceCollection services)
    {
        services.AddTransient(typeof(IReader), typeof(PcscReader));

        // One delegate is shared, but every call creates a new PcscApi, so disposing it is left to
        // the caller.
        services.AddSingleton<Func<string,IMapper,ILogger,IPcscApi>>((readerName,mapper,logger)=> new PcscApi(readerName,mapper,logger));

        services.AddAutoMapper(cfg=>cfg.AddProfile<PcscProfile>());
        // The mapper builds the profile's type converter through the container.
        services.AddTransient<JPNConverter>();

        return services;
    }
       
}

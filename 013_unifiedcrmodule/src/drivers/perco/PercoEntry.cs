/*
 * Registers Perco as a transient IReader and a singleton factory that builds a new PercoApi for a
 * given port and logger.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace unifiedcr.module.drivers.perco;

using unifiedcr.module.drivers.perco;

internal static class PercoEntry
{
    internal static IServiceCollection AddPerco(this IServiceCollection services)
    {
        services.AddTransient(typeof(IReader), typeof(Perco));
        services.AddSingleton<Func<string, ILogger, IPercoApi>> ((port,logger) => new PercoApi(port, logger));
        return services;
    }
}

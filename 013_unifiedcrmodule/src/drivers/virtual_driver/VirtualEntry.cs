/*
 * Registers the Virtual driver as an IReader and binds its options from the "Virtual"
 * configuration section.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using unifiedcr.module.drivers.virtual_driver.models;

namespace unifiedcr.module.drivers.virtual_driver;

internal static class VirtualEntry
{
    internal static IServiceCollection AddVirtual(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddReaderOptions<VirtualOptions>("Virtual", configuration);
        // Transient: each resolution creates a new instance.
        services.AddTransient<IReader, Virtual>();

        return services;
    }
}

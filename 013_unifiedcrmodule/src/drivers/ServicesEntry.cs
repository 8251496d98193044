using System;
using System.Globalization;

using Microsoft.Data.Sqlite;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

using unifiedcr.module.configuration;
using unifiedcr.module.configuration.repository;

using unifiedcr.module.drivers.perco;
using unifiedcr.module.drivers.pcsc;
using unifiedcr.module.drivers.virtual_driver;
using unifiedcr.module.drivers.morpho;
using unifiedcr.module.model;

namespace unifiedcr.module.drivers;

/// <summary>
/// Wires storage, messaging and the reader drivers into dependency injection.
/// </summary>
internal static class ServicesEntry
{
    /// <summary>
    /// Adds driver configuration support
    /// </summary>
    /// <param name="services">     Application services</param>
    /// <param name="section">      Configuration section</param>
    /// <param name="configuration">Application configuration</param>
    /// <typeparam name="T">        Configuration type</typeparam>
    /// <returns>
    /// Bind driver configuration
    /// </returns>
    internal static IServiceCollection AddReaderOptions<T>(
        this IServiceCollection services,
        string section,
        IConfiguration configuration) where T : class
    {
        // For example, section "Morpho" binds from "Readers:Morpho"; a missing section leaves the
        // options at their defaults.
        var optionRoot = string.Format("Readers:{0}", section);
        services.Configure<T>(opt =>
            configuration.GetSection(optionRoot).Bind(opt)
        );

        return services;
    }

    /// <summary>
    /// Register application logic at dependency injection
    /// </summary>
    /// <param name="services">         Application services</param>
    /// <param name="configuration">    Application configuration</param>
    /// <returns>
    ///         Services
    /// </returns>
    internal static IServiceCollection AddReaders(
        this IServiceCollection services,
        IConfiguration configuration)
    {
        var sharedPath = AppContext.BaseDirectory;
        // The database file sits next to the executable and is created on first open, so that
        // directory must be writable.
        var connectionString = new SqliteConnectionStringBuilder($"Data Source={sharedPath}/unifiedcr.db;")
        {
            Mode = SqliteOpenMode.ReadWriteCreate,
        }.ToString();

        // adding repository
        services.AddDbContext<ConfigurationContext>(
            options => { options.UseSqlite(connectionString); },
            ServiceLifetime.Scoped, // Scoped since DbContext is not thread safe
            ServiceLifetime.Scoped);
        
        // Adding configuration 
        services.AddSingleton<Func<string, CultureInfo, Configuration>>((driver, info) => new Configuration(driver, info));
        // Scoped to match the scoped DbContext it depends on; a singleton here would capture one
        // context across requests.
        services.AddScoped(typeof(IRepository), typeof(Repository));
        
        // Adding messenger 
        services.AddSingleton(typeof(IMessenger), typeof(Messenger));
        // Singleton, so it captures the reader set resolved once at startup.
        services.AddSingleton(typeof(IReaderFactory), typeof(ReaderFactory));
       
        // Adding readers
        services.AddPerco();
        // Each driver registration adds an IReader that the factory receives through its
        // IEnumerable<IReader> constructor argument.
        services.AddPcsc();
        // Only these drivers read settings from configuration.
        services.AddVirtual(configuration);
        services.AddMorpho(configuration);
        
        return services;
    }
}

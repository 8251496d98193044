/*
 * Registers the Morpho MSO reader only when a "Readers:Morpho" section exists and its
 * MorphoKitBinPath holds both the kit assembly and initBlock.dat. Otherwise it returns the
 * collection untouched, and no Morpho reader, options or factory get registered. On success it
 * copies the init block next to the application, adds the kit folder to the process search path,
 * and hands the kit assembly path to ResolveAssembly. Only then does it register options, the
 * reader and the shared MorphoFactory.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.IO;
using unifiedcr.module.drivers.extensions;
using unifiedcr.module.drivers.morpho;
using unifiedcr.module.drivers.morpho.models;
using unifiedcr.module.drivers.morpho.readers;

namespace unifiedcr.module.drivers.morpho
{
    internal static class MorphoEntry
    {
        internal static IServiceCollection AddMorpho(this IServiceCollection services, IConfiguration configuration)
        {
            // The section is bound into MorphoOptions here only to read MorphoKitBinPath; the
            // options registered later are bound separately.
            var creds = configuration.GetSection("Readers").GetSection("Morpho").Get<MorphoOptions>();

            if (creds is null) return services;

            // With the default empty MorphoKitBinPath, Path.Combine yields bare file names, so
            // these checks run against the current working directory.
            var kitInitBlockPath = Path.Combine(creds.MorphoKitBinPath, "initBlock.dat");
            var kitDllPath = Path.Combine(creds.MorphoKitBinPath, "Sagem.MorphoKit.dll");

            var appInitBlockPath = Path.Combine(AppContext.BaseDirectory, "initBlock.dat");

            if (!File.Exists(kitDllPath)) return services;
            if (!File.Exists(kitInitBlockPath)) return services;
            // An existing copy in the application folder is kept and never overwritten by the
            // kit's version.
            if (!File.Exists(appInitBlockPath)) File.Copy(kitInitBlockPath, appInitBlockPath);

            // The ';' separator matches Windows PATH syntax; the kit folder goes last, so earlier
            // PATH entries win.
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + ";" + creds.MorphoKitBinPath);
            AppDomain.CurrentDomain.ResolveAssembly(Path.Combine(creds.MorphoKitBinPath, "Sagem.MorphoKit.dll"));

            services.AddReaderOptions<MorphoOptions>("Morpho", configuration);
            services.AddReaderOptions<MorphoMsoOptions>("MorphoMso", configuration);
            services.AddTransient(typeof(IReader), typeof(MorphoMsoReader));
            services.AddSingleton<MorphoFactory>();

            return services;
        }

    }
}

/*
 * Configures the web host's services and request pipeline. Registrations come from a list of DI
 * modules, a few singletons and the common service set, and the pipeline adds routing, web sockets
 * and controller endpoints. Prometheus HTTP metrics and a /metrics endpoint are added only when
 * ASPNETCORE_ENVIRONMENT or ACFA_ENV equals development, ignoring case.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using dralaria.primitives;
using dralaria.brivirio.module.container;
using dralaria.common.module.services;


using dralaria.lib.data_titrator.service.impl;
using dralaria.lib.data_titrator.service;
using dralaria.brivirio.module.services.validation;
using dralaria.brivirio.module.services.handlers;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using System.Reactive;
using Prometheus;

namespace dralaria.brivirio.module
{
    class Startup
    {
        public IConfiguration Configuration { get; }

        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public void ConfigureServices(IServiceCollection services)
        {
            // Modules are applied in list order, before the singletons below; with Microsoft DI, a
            // later registration of the same service type wins when a single instance is resolved.
            List<IDiModule> modules = new List<IDiModule> {
                new IntellectContainer(),
            };
            foreach (var module in modules)
            {
                module.ConfigureServices(services, Configuration);
            }


            services.AddSingleton<IDataTitrator, DataTitrator>();
            services.AddSingleton<ITimeCorrectionService, TimeCorrectionService>();
            services.AddSingleton<DataService>();

            CommonServices.AddDralariaCommonService(services, Configuration);
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // IsDevelopment reads the host environment name, so ACFA_ENV=development alone enables
            // the metrics below but not this page.
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            //Set Up Middleware:
            app.UseRouting();
            app.UseWebSockets();
            if (string.Equals(Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT"), "development", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(Environment.GetEnvironmentVariable("ACFA_ENV"), "development", StringComparison.OrdinalIgnoreCase))
            {
                app.UseHttpMetrics();
            }


            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
                if (string.Equals(Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT"), "development", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(Environment.GetEnvironmentVariable("ACFA_ENV"), "development", StringComparison.OrdinalIgnoreCase))
                {
                    endpoints.MapMetrics("/metrics");  //Expose Metrics at /metrics
                }
            });
        }


    }
}

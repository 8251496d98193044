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
using dralaria.brivirio.module.services.validation;
using dralaria.brivirio.module.services.data_importer;
using dralaria.brivirio.module.services.middleware;
using dralaria.brivirio.module.data_provider;
using dralaria.brivirio.module.mapper;
using dralaria.boilerplate.data.model;
using dralaria.boilerplate.data.service;
using Level = dralaria.boilerplate.data.model.Level;
using Timezone = dralaria.boilerplate.data.model.Timezone;
using Department = dralaria.boilerplate.data.model.Department;

using iacfa = dralaria.brivirio.module.container.InvokeCodesContainer; 

namespace dralaria.brivirio.module.container;

public class IntellectContainer: IDiModule
{
    public void Load(IServiceCollection services)
    {
        nint nresult = 0;
        // SetupBrivirio writes its result code through the ref argument, which starts at zero.
        services.SetupBrivirio(ref nresult);
        // A failed setup does not stop loading; it only increments Init.FailedSetupCount.
        if (nresult != (nint)bd_result_code.BD_RESULT_SUCCESS)
        {
            Init.FailedSetupCount++;
        }

        services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblyContaining<IntellectContainer>());
        // Resolve this handler as IIDKHandler with the key "verification"; an unkeyed resolve will
        // not find it. It is the one DataService (Startup), so the SPR cache it fills is the one
        // the providers, importers and data loader read.
        services.AddKeyedSingleton<IIDKHandler>("verification", (s, _) => s.GetRequiredService<DataService>());
        // This resolves only if DataService is also registered unkeyed as itself.
        services.AddSingleton<SprParser>(s => s.GetRequiredService<DataService>());

        services.AddSingleton<IDriverContext, DriverContext>();
        services.AddSingleton<IFactory, Factory>();
        services.AddOptions<BrivirioOptions>().BindConfiguration(nameof(BrivirioOptions));
        services.AddSingleton<IValidator<Msg>, MsgValidator>();
        services.AddAutoMapper(typeof(IntellectMap));
        services.AddSingleton<IBrivirioMsgConverter<IEnumerable<IIdentifier>>, BrivirioBiometricsConverter>();
        services.AddSingleton<IIdentifierFormatter, IdentifierFormatter>();

        services.AddSingleton<IDataProvider<Person>, PersonProvider>();
        services.AddSingleton<IDataProvider<Department>, DepartmentProvider>();
        services.AddSingleton<IDataProvider<Level>, LevelProvider>();
        services.AddSingleton<IDataProvider<Timezone>, TimezoneProvider>();
        services.AddSingleton<IDataImporter<DepartmentImportData, services.models.Department>, DepartmentDataImporter>();
        services.AddSingleton<IDataImporter<PersonImportData, services.models.User>, PersonDataImporter>();
        services.AddSingleton<IDataImporter<Level, entity.access_level.Level>, LevelDataImporter>();
        services.AddSingleton<IDataImporter<Timezone, ITV.Misc.Timezone>, TimezoneDataImporter>();
        services.AddSingleton<IBrivirioMiddleware, PersonMiddleware>();
        services.AddSingleton<IBrivirioMiddleware, IdentifierMiddleware>();
        services.AddSingleton<IBrivirioMiddleware, ConfirmationMiddleware>();

        services.AddSingleton<IIDKHandler, BrivirioConfiguratorService>();
        services.AddSingleton<IIDKHandler, BrivirioCommandService>();
        services.AddSingleton<IIDKHandler, BrivirioDataLoaderService>();
        services.AddSingleton<IIDKHandler, BrivirioCR>();
        services.AddSingleton<BrivirioVerification>();
        services.AddSingleton<IIDKHandler>(s => s.GetRequiredService<BrivirioVerification>());
        services.AddSingleton<IVerificationLogic>(s => s.GetRequiredService<BrivirioVerification>());
    }
}

/// <summary>
/// Counts the device set-ups that did not succeed.
/// </summary>
internal static class Init
{
    internal static int FailedSetupCount;
}

/// <summary>
/// The module's invoke codes (imported as iacfa; none is read yet).
/// </summary>
internal static class InvokeCodesContainer { }

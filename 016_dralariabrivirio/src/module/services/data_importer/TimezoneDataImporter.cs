/*
 * Imports a time zone into the core. A name already known yields null, and always or never map to
 * built-in values. Otherwise a mapped message is pushed, and the reply carrying the same guid is
 * awaited within the configured core timeout. A reply whose time_zone number is in the known table
 * notifies the listeners for the calling assembly name and returns that zone.
 */
using AutoMapper;
using dralaria.boilerplate.data.model;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.config;
using dralaria.brivirio.module.brivirio_api;
using dralaria.brivirio.module.interfaces;
using dralaria.brivirio.module.services.handlers;
using dralaria.primitives.service.interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Timezone = dralaria.boilerplate.data.model.Timezone;

namespace dralaria.brivirio.module.services.data_importer;

internal sealed class TimezoneDataImporter(DataService spr, IOptions<BrivirioOptions> brivirioOptions, IMapper mapper, IDriverContext driverContext, ILogger<TimezoneDataImporter> logger)
    : BaseDataImporter<Timezone, ITV.Misc.Timezone>(spr, brivirioOptions, mapper, driverContext, logger)
{
    /// <summary>
    /// Cached listener set, rebuilt only when the assembly name differs from the cached one.
    /// </summary>
    private TimezoneListeners _timezoneListeners;

    public override async ValueTask<ITV.Misc.Timezone> Import(string asmName, Timezone timezone, IContextBRIVIRIO context, CancellationToken token)
    {
        if (Spr.GetTimezoneByName(timezone.Name) is not null)
        {
            // Null here means the name already exists in Spr.
            return null;
        }

        if (timezone.IsAlways())
        {
            return ITV.Misc.Timezone.Always;
        }
        else if (timezone.IsNever())
        {
            return ITV.Misc.Timezone.Never;
        }

        var msg = Mapper.Map<ITV.Misc.Msg>(timezone);
        string guid = msg.GetParam("guid");
        // The linked source cancels on the caller's token or after CoreTimeout, whichever comes
        // first.
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(token);
        cts.CancelAfter(BrivirioOptions.CoreTimeout);
        // Only a reply whose guid parameter equals the sent one completes the wait.
        var ans = await context.Push(msg, x => x.GetParam("guid") == guid, cts.Token);
        if (ans is null)
        {
            Logger.LogError(LogID, "Failed to import time zone due to no response from the intellect core. Name: {0}", timezone.Name);
            return null;
        }

        // A reply number missing from the table falls through and returns null without a log
        // entry.
        if (Spr.IntellectTimeZones.TryGetValue(ans.GetParamAsInt32("time_zone"), out var il_tz))
        {
            Logger.LogDebug(LogID, "Time zone has been imported. Name: {0}", il_tz.Name);
            if (_timezoneListeners.AsmName != asmName)
            {
                var listeners = DriverContext.GetService<IEnumerable<IImportedDataListener<Timezone>>>().Where(x => x.AsmName == asmName);
                _timezoneListeners = new TimezoneListeners(asmName, listeners);
            }

            foreach (var listener in _timezoneListeners.Listeners)
            {
                listener.OnNext(timezone);
            }
            return il_tz;
        }

        return null;
    }
}

/// <summary>
/// Pairs an assembly name with the listeners filtered for it.
/// </summary>
internal record struct TimezoneListeners(string AsmName, IEnumerable<IImportedDataListener<Timezone>> Listeners);

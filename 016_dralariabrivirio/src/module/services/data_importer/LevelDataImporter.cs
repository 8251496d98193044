/*
 * Imports an access level into the core and returns the stored entity, first importing any
 * timezones its access points need. Levels already found by name only get their timezones imported
 * and return default. The Everywhere and Nowhere levels map straight to their predefined entities
 * without contacting the core. Otherwise the mapped message gets one timezone param per resolved
 * access point and is pushed through the context, with a CoreTimeout-bounded wait for the reply
 * that shares its guid. The created record is then looked up in Spr.IntellectLevels, and cached
 * listeners for the current asmName are notified with the source level.
 */
namespace dralaria.brivirio.module.services.data_importer;


using AutoMapper;

using dralaria.boilerplate.data.model;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.config;
using dralaria.brivirio.module.interfaces;
using dralaria.brivirio.module.services.handlers;
using dralaria.primitives.service.interfaces;
using dralaria.primitives.utils;

using ITV.Misc;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using Timezone = dralaria.boilerplate.data.model.Timezone;

/// <summary>
/// Pairs a listener set with the asmName it was filtered for. In a default value the name is null,
/// so the first call always builds the set.
/// </summary>
internal record struct LevelListeners(
    string AsmName,
    IEnumerable<IImportedDataListener<Level>> Listeners
) : IEquatable<LevelListeners>;

internal sealed class LevelDataImporter
    : BaseDataImporter<Level, dralaria.brivirio.entity.access_level.Level>
{
    private readonly
        IDataImporter<Timezone, ITV.Misc.Timezone>
        _timezoneDataImporter;

    private
        LevelListeners
        _levelListeners;

    public LevelDataImporter(
        DataService spr,
        IOptions<BrivirioOptions> brivirioOptions,
        IMapper mapper,
        IDriverContext driverContext,
        ILogger<LevelDataImporter> logger,
        IDataImporter<Timezone, ITV.Misc.Timezone>
               timezoneDataImporter
    ) : base(
        spr,
        brivirioOptions,
        mapper,
        driverContext,
        logger
    ) =>
        _timezoneDataImporter =
            timezoneDataImporter;

    public override async ValueTask<dralaria.brivirio.entity.access_level.Level>
        Import(
            string          asmName,
            Level level,
            IContextBRIVIRIO       context,
            CancellationToken token
        )
    {
        // This check comes before the Everywhere/Nowhere checks, so a special level already stored
        // by name also returns default.
        if (Spr.GetLevelByName(level.Name) is not null)
        {
            await importTimezones(asmName, level, context, token);

            return default;
        }

        if (level.IsEverywhere())
            return dralaria.brivirio.entity.access_level.Level.Everywhere;

        if (level.IsNowhere())
            return dralaria.brivirio.entity.access_level.Level.Nowhere;

        var msg =
            Mapper.Map<Msg>(level);

        var guid =
            msg.GetParam("guid");

        // Timezones are resolved before the push, so the message already carries their numbers.
        foreach (var (key, value) in
                 await importTimezones(asmName, level, context, token))
            msg.SetParam(key, value);

        using var cts =
            CancellationTokenSource
               .CreateLinkedTokenSource(token);

        cts.CancelAfter(BrivirioOptions.CoreTimeout);

        var response =
            await context.Push(
                msg,
                x => x.GetParam("guid") == guid,
                cts.Token
            );

        if (response is null)
        {
            Logger.LogError(
                LogID,
                "Failed to import access level due to no response from the "
              + "intellect core. Name: {0}",
                level.Name
            );

            return default;
        }

        if (Spr.IntellectLevels
               .TryGetValue(response.GetParamAsInt32("level")
                          , out var result))
        {
            Logger.LogDebug(
                LogID,
                "Access level has been imported. Name: {0}",
                result.Name
            );

            // The set is rebuilt only when asmName changes. The Where filter is lazy, so the
            // service collection is filtered again on every enumeration.
            if (_levelListeners.AsmName != asmName)
            {
                var listeners =
                    DriverContext
                       .GetService<IEnumerable<IImportedDataListener<Level>>>()
                       .Where(x => x.AsmName == asmName);

                _levelListeners =
                    new(
                        asmName,
                        listeners
                    );
            }

            foreach (var listener in _levelListeners.Listeners)
                listener.OnNext(level);

            return result;
        }

        return default;
    }

    private async Task<IDictionary<string, object>>
        importTimezones(
            string          asmName,
            Level level,
            IContextBRIVIRIO       context,
            CancellationToken token
        )
    {
        var             dic = new Dictionary<string, object>();

        for (int i = 0; i < level.AccessPoints.Count; i++)
        {
            var accessPoint =
                level.AccessPoints.ElementAt(i);

            var timezone =
                Spr.GetTimezoneByName(accessPoint.Timezone.Name);

            // Missing timezones are imported on demand. If that import also yields null, the
            // access point is skipped and its index key is left out, leaving a gap in the
            // numbering.
            if (timezone is null)
                timezone =
                    await _timezoneDataImporter
                       .Import(asmName, accessPoint.Timezone, context, token);

            if (timezone is not null)
            {
                // Example: access points whose timezones have Number 3 and -1 give
                // READER.time_zone.0 = "3" and READER.time_zone.1 = "*". A Number of -2 becomes
                // "-".
                var value =
                    timezone.Number switch
                    {
                        -2 => "-",
                        -1 => "*",
                        _  => timezone.Number.ToString()
                    };

                // Keys embed the access point's loop index, so each is unique and Add can't throw
                // on a duplicate.
                dic.Add(string.Format("READER.time_zone.{0}", i), value);
            }
        }

        return dic;
    }
}

/*
 * Imports a person into the core as a user under an already imported department and returns the
 * stored user. The department is looked up by name, and an existing user is searched for within
 * it. On a match, its stored guid is reused and the mapper is told the person exists. Access
 * levels the person holds are resolved or imported through the level importer and folded into one
 * level_id param. The message is then pushed, and the reply with the same guid is awaited. On
 * success, cached listeners for the current asmName are notified with the source person.
 */
namespace dralaria.brivirio.module.services.data_importer;


using AutoMapper;

using dralaria.boilerplate.data.model;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.config;
using dralaria.brivirio.module.interfaces;
using dralaria.brivirio.module.services.handlers;
using dralaria.primitives.service.interfaces;

using ITV.Misc;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

/// <summary>
/// Carries the source department with the person because the user lookup is scoped to that
/// department's Id.
/// </summary>
internal record struct PersonImportData(Department Department, Person Person)
    : IEquatable<PersonImportData>;

/// <summary>
/// Same caching pair as for levels: the asmName the listener set was filtered for. It is null in a
/// default value, so the first call builds the set.
/// </summary>
internal record struct PersonListeners(
    string AsmName,
    IEnumerable<IImportedDataListener<Person>> Listeners
) : IEquatable<PersonListeners>;

// NOTE: person importer needs department name to mapping purposes.
internal sealed class PersonDataImporter
    : BaseDataImporter<PersonImportData, models.User>
{
    private readonly
        IDataImporter<Level, dralaria.brivirio.entity.access_level.Level>
        _levelDataImporter;

    private PersonListeners _personListeners;

    public PersonDataImporter(
        DataService spr,
        IOptions<BrivirioOptions> brivirioOptions,
        IMapper mapper,
        IDriverContext driverContext,
        ILogger<PersonDataImporter> logger,
        IDataImporter<Level, dralaria.brivirio.entity.access_level.Level>
               levelDataImporter
    ) : base(
        spr,
        brivirioOptions,
        mapper,
        driverContext,
        logger
    ) =>
        _levelDataImporter =
            levelDataImporter;

    public override async ValueTask<models.User>
        Import(
            string          asmName,
            PersonImportData data,
            IContextBRIVIRIO       context,
            CancellationToken token
        )
    {
        var (department, person) =
            data;

        // NOTE: we need it to mapping purposes.
        var dep =
            Spr.GetDepartmentByName(department.Name);

        // Without the department the person can't be placed, so nothing is sent and default is
        // returned.
        if (dep is null)
        {
            Logger.LogError(
                LogID,
                "Failed to import people due to department isn't existed. "
              + "Name: {0}",
                department.Name
            );

            return default;
        }

        // A match needs the department Id, compared as a string against DepId, and SprComparer
        // agreeing; the first such user wins.
        var user =
            Spr.IntellectUsers
               .Values
               .FirstOrDefault(u =>
                                 u.DepId == dep.Id.ToString()
                              && global::SprComparer.Compare(u, person)
               );

        var personExists =
            user is not null;

        var msg =
            Mapper.Map<Msg>(person,
                            opt => opt.Items["person_exist"] = personExists);

        // Falls back to the message's own guid when the existing user has none in ExtendedParams.
        // The chosen guid is written back, so the message and the reply filter use the same value.
        var guid =
            personExists
                ? user
                     .ExtendedParams
                     .TryGetValue("guid", out var _guid)
                      ? _guid
                      : msg.GetParam("guid")
                : msg.GetParam("guid");

        msg.SetParam("guid", guid);
        msg.SetParam("parent_id", dep.Id);

        // Levels are resolved first so level_id is in the message when it is pushed.
        foreach (var (key, value) in
                 await importLevels(asmName, person, context, token))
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
                "Failed to import person due to no response from the "
              + "intellect core. Name: {0} {1} {2}",
                person.Bio.Name,
                person.Bio.Surname,
                person.Bio.Patronymic
            );

            return default;
        }

        // The reply's person_id is read as a string and used as the key into IntellectUsers. If it
        // is absent, default is returned and listeners are not notified.
        if (Spr.IntellectUsers
               .TryGetValue(response.GetParam("person_id"), out var result))
        {
            Logger.LogDebug(
                LogID,
                "Person has been imported. Name: {0}",
                result.Name
            );

            if (_personListeners.AsmName != asmName)
            {
                var listeners =
                    DriverContext
                       .GetService<IEnumerable<IImportedDataListener<Person>>>()
                       .Where(x => x.AsmName == asmName);

                _personListeners =
                    new(
                        asmName,
                        listeners
                    );
            }

            foreach (var listener in _personListeners.Listeners)
                listener.OnNext(person);

            return result;
        }

        return default;
    }

    private async Task<IDictionary<string, object>>
        importLevels(
            string          asmName,
            Person person,
            IContextBRIVIRIO       context,
            CancellationToken token
        )
    {
        var             dic = new Dictionary<string, object>();
        var levelNumbers =
            new List<string>(person.AccessData.Levels.Count);

        for (var i = 0; i < person.AccessData.Levels.Count; i++)
        {
            var level =
                person.AccessData.Levels.ElementAt(i);

            dralaria.brivirio.entity.access_level.Level? l =
                Spr.GetLevelByName(level.Name);

            // Levels not found by name go through the level importer, which returns the
            // Everywhere/Nowhere entities for those special levels. A null result skips that
            // level.
            if (l is null)
                l =
                    await _levelDataImporter.Import(asmName, level, context, token);

            if (l is not null)
                levelNumbers.Add(level.IsEverywhere()
                                     ? "*"
                                     : level.IsNowhere()
                                         ? "-"
                                         : l.Number
                                            .ToString());
        }

        // Everywhere overrides everything, then Nowhere; otherwise the numbers are joined.
        // Example: levels numbered 4 and 7 give "4,7", adding an Everywhere level gives "*", and
        // no resolved levels give an empty string.
        var value =
            levelNumbers.Contains("*")
                ? "*"
                : levelNumbers.Contains("-")
                    ? "-"
                    : string.Join(',', levelNumbers);

        dic.Add("level_id", value);

        return dic;
    }
}

/*
 * Imports a department into the core and returns the stored record. The department is mapped to a
 * message, pushed through the context, and the reply carrying the same guid is awaited; the new
 * record is then looked up in Spr.IntellectDepartments. A department already found by name is not
 * sent again, and only its people are imported. People always go to the injected person importer
 * after the department exists, because that importer looks the department up by name. Listeners
 * for the current asmName are cached and notified with the source department on success.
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

internal sealed class DepartmentDataImporter
    : BaseDataImporter<DepartmentImportData, models.Department>
{
    private readonly IDataImporter<PersonImportData, models.User>
        _personDataImporter;

    /// <summary>
    /// Listener set cached per assembly name. It is rebuilt whenever a call arrives with a
    /// different asmName, so alternating names cause a rebuild every time.
    /// </summary>
    private DepartmentListeners _departmentListeners;

    public DepartmentDataImporter(
        DataService spr,
        IOptions<BrivirioOptions> brivirioOptions,
        IMapper mapper,
        IDriverContext driverContext,
        ILogger<DepartmentDataImporter> logger,
        IDataImporter<PersonImportData, models.User> personDataImporter
    ) : base(
        spr,
        brivirioOptions,
        mapper,
        driverContext,
        logger
    ) =>
        _personDataImporter = personDataImporter;

    public override async ValueTask<models.Department>
        Import(
            string          asmName,
            DepartmentImportData data,
            IContextBRIVIRIO       context,
            CancellationToken token
        )
    {
        var (parentDepartment, department) =
            data;

        // An existing department returns default rather than the stored record, so by the result
        // alone callers can't tell this case from a failed import.
        if (Spr.GetDepartmentByName(department.Name) is not null)
        {
            await importPersons(asmName, department, context, token);

            return default;
        }

        var msg =
            Mapper
               .Map<Msg>(department);

        var guid =
            msg.GetParam("guid");

        // The parent is linked only when it already exists by name; otherwise the message goes out
        // without parent_id.
        if (parentDepartment is not null)
            if (Spr.GetDepartmentByName(parentDepartment.Name)
                is var parent and not null)
                msg.SetParam("parent_id", parent.Id);

        // Linking to the caller's token keeps outer cancellation working while CoreTimeout bounds
        // the wait for the reply.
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
                "Failed to import department due to no response from the "
              + "intellect core. Name: {0}",
                department.Name
            );

            return default;
        }

        // The reply's department param is the key the new record is stored under. If that key is
        // missing from the map, people are not imported and default is returned.
        if (Spr.IntellectDepartments
               .TryGetValue(response.GetParamAsInt32("department")
                          , out var result))
        {
            Logger.LogDebug(
                LogID,
                "Depertment has been imported. Name: {0}",
                result.Name
            );

            if (_departmentListeners.AsmName != asmName)
            {
                var listeners =
                    DriverContext
                       .GetService<IEnumerable<IImportedDataListener<Department>>>()
                       .Where(x => x.AsmName == asmName);

                _departmentListeners =
                    new(
                        asmName,
                        listeners
                    );
            }

            foreach (var listener in _departmentListeners.Listeners)
                listener.OnNext(department);

            await importPersons(asmName, department, context, token);

            return result;
        }

        return default;
    }

    private async Task
        importPersons(
            string            asmName,
            Department      department,
            IContextBRIVIRIO       context,
            CancellationToken token
        )
    {
        // Each person's result is discarded; a person import that returns default does not stop
        // the loop.
        for (int i = 0; i < department.People.Count; i++)
        {
            var person =
                department.People.ElementAt(i);

            var data =
                new PersonImportData(department, person);

            var result =
                await _personDataImporter.Import(asmName, data, context, token);
        }
    }
}

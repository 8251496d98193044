/*
 * Connects data-service change events and driver messages to per-device data processors. The
 * constructor subscribes to user, timezone and level change events. Each event is converted to
 * DTOs and queued into a bounded channel owned by every live change process. Each process runs a
 * loop that passes queued changes to a consumer built from the device's IFactoryDataProcessor and
 * reports the outcome back to the message source. Handle starts such a process on INIT or
 * SET_PARAMS from a driver, stops it on DELETE or DISABLE_OBJ, and launches at most one upload or
 * import task per uid. Uploads and imports pause the uid's live process and restart it in a
 * finally block, unless the uid was removed or given a new process in the meantime.
 */
using dralaria.boilerplate.common.@extension;
using dralaria.boilerplate.data.enumeration;
using dralaria.boilerplate.data.model;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.config;
using dralaria.brivirio.module.data_provider;
using dralaria.brivirio.module.brivirio_api.models;
using dralaria.brivirio.module.interfaces;
using dralaria.brivirio.module.services.data_importer;
using dralaria.brivirio.module.services.models;
using dralaria.primitives;
using dralaria.primitives.server;
using dralaria.primitives.server.exceptions;
using dralaria.primitives.service.interfaces;
using ITV.Misc;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Department = dralaria.brivirio.module.services.models.Department;
using Level = dralaria.brivirio.module.services.models.Level;
using Timezone = dralaria.brivirio.module.services.models.Timezone;
using User = dralaria.brivirio.module.services.models.User;

namespace dralaria.brivirio.module.services.handlers;
internal class BrivirioDataLoaderService : BrivirioHandler, IIDKHandler, IDisposable
{
    private readonly ILogger _logger;
    private readonly IDriverContext _context;
    private readonly DataService _spr;
    /// <summary>
    /// Holds the running upload or import task for each uid, with its action, cancellation source
    /// and start time. dataHandle uses it to allow one such task per uid and to cancel a task of
    /// the same action that is older than 30 seconds.
    /// </summary>
    private readonly ConcurrentDictionary<string, ConfigTask> _dataTasks = new();
    /// <summary>
    /// Holds the live change process for each uid. Spr_OnDynamic writes every change to the channel
    /// of each entry, so a process only receives changes while it is in this dictionary.
    /// </summary>
    private readonly ConcurrentDictionary<string, DynamicProcess> _dataDynamicTasks = new();
    /// <summary>
    /// Uids removed by DELETE or DISABLE_OBJ; a paused live change process is not restarted for
    /// them until the next INIT or SET_PARAMS from the driver.
    /// </summary>
    private readonly ConcurrentDictionary<string, bool> _removedUids = new();
    private readonly IDataImporter<DepartmentImportData, Department> _departmentImporter;
    private readonly IDataImporter<PersonImportData, User> _personImporter;
    private readonly IDataImporter<boilerplate.data.model.Level, entity.access_level.Level> _levelImporter;
    private readonly IDataImporter<boilerplate.data.model.Timezone, ITV.Misc.Timezone> _timezoneImporter;
    private readonly BrivirioOptions _options;
    /// <summary>
    /// Set by INIT or SET_PARAMS from DRALARIA_ROOT. While it is false, Spr_OnDynamic drops change
    /// events instead of queuing them, so those changes are never delivered later.
    /// </summary>
    private bool _dynamicEnabled = true;
    public BrivirioDataLoaderService(ILogger<DataService> logger, DataService dataService, IDataImporter<DepartmentImportData, Department> departmentImporter,
        IDataImporter<PersonImportData, User> personImporter, IDataImporter<boilerplate.data.model.Level, entity.access_level.Level> levelImporter,
        IDataImporter<boilerplate.data.model.Timezone, ITV.Misc.Timezone> timezoneImporter, IDriverContext context, IOptions<BrivirioOptions> options, IStringLocalizer<BrivirioDataLoaderService> stringLocalizer) : base(stringLocalizer)
    {
        _logger = logger;
        _context = context;
        _spr = dataService; _options = options.Value;
        _departmentImporter = departmentImporter; _personImporter = personImporter; _levelImporter = levelImporter; _timezoneImporter = timezoneImporter;
        // The same generic handler serves all three events; T is inferred from each event's
        // DynamicArgs type.
        _spr.OnUserDynamic += Spr_OnDynamic;
        _spr.OnTimeZoneDynamic += Spr_OnDynamic;
        _spr.OnLevelDynamic += Spr_OnDynamic;
    }
    private void Spr_OnUserAreaIDChanged(object sender, ChangeAreaIDArgs e) { }
    private void Spr_OnIdentifierDynamic(object sender, DynamicArgs<CustomIdentifier> e) { }
    /// <summary>
    /// Maps a service-model entity to the boilerplate DTO that consumers and getChangesDescription
    /// work with. Null maps to null, so a creation has a null old side and a deletion has a null
    /// new side. Any other type throws CoreException.
    /// </summary>
    private object createDto<T>(T entity)
    {
        return entity switch
        {
            Department dep => BaseProvider<Department>.CreateDepartment(dep, _spr, _logger),
            User per => BaseProvider<boilerplate.data.model.Person>.CreatePerson(per, _spr, _logger),
            Level call => BaseProvider<boilerplate.data.model.Level>.CreateLevel(call, _spr, _logger),
            Timezone call => BaseProvider<boilerplate.data.model.Timezone>.CreateTimezone(call, _logger),
            null => null,
            _ => throw new CoreException("Unsupported data type", CoreError.Exception)
        };
    }
    /// <summary>
    /// Both DTOs are built once and shared by all processes, but each process gets its own Changes
    /// record. The conversion runs before the try, so a CoreException from createDto reaches the
    /// event raiser rather than this handler's log.
    /// </summary>
    private void Spr_OnDynamic<T>(object sender, DynamicArgs<T> e)
    {
        if (!_dynamicEnabled) return;
        var dtoOldObj = createDto(e.ObjOld);
        var dtoNewObj = createDto(e.ObjNew);
        try
        {
            foreach (var process in _dataDynamicTasks)
            {
                var (uid, id, context, factoryDP, tokenSource, channel) = process.Value;
                var changes = new Changes(dtoOldObj, dtoNewObj);
                // The channel is bounded with the default full mode, so TryWrite returns false
                // once DynamicChangesBufferSize changes are waiting unconsumed. In that case the
                // change is dropped for this process only, reported to its source as
                // internal_error and logged; other processes still receive it.
                var result = channel.Writer.TryWrite(changes);
                if (!result)
                {
                    var desc = getChangesDescription(changes, DataError.internal_error);
                    // Not awaited, so the event handler does not block on sending the report.
                    sendMessage(context, id, desc, CancellationToken.None).ConfigureAwait(false);
                    _logger.LogError(BrivirioHandler.LogID, "Dynamic update was not completed due to the changes channel overflow. OldObj: {0}. NewObj: {1}", e.ObjOld, e.ObjNew);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(BrivirioHandler.LogID, "Dynamic update has been failed: {ex}", ex);
        }
    }

    public Task ProcessEvents(IContextBRIVIRIO context, CancellationToken token)
    {
        return Task.CompletedTask;
    }
    /// <summary>
    /// Always completes synchronously; dataHandle starts upload and import work in the background.
    /// </summary>
    public ValueTask Handle(IContextBRIVIRIO context, Msg message, CancellationToken token)
    {
        string uid = message.GetParam("uid");
        switch (message.Action)
        {
            case "INIT":
            case "SET_PARAMS":
                // A root message switches live changes on or off for all uids. A message whose
                // source type equals its own driver parameter sets up the live change process for
                // its uid.
                if (message.SourceType == "DRALARIA_ROOT")
                {
                    _dynamicEnabled = message.GetParam("acs_dynamic") == "1";
                }
                else if (message.SourceType == message.GetParam("driver"))
                {
                    // Clearing the removed mark lets startDynamicProcess restart this uid after
                    // later uploads or imports.
                    _removedUids.TryRemove(uid, out _);
                    var controller = _context.GetDeviceController(uid);
                    // The data processor factory is chosen by matching the controller's assembly
                    // name. If nothing matches, no process is created and any existing process for
                    // the uid keeps running.
                    var factoryDP = _context.GetService<IEnumerable<IFactoryDataProcessor>>().FirstOrDefault(x => x.AsmName == controller?.AsmName);
                    if (factoryDP != null)
                    {
                        var changesChannel = Channel.CreateBounded<Changes>(_options.DynamicChangesBufferSize);
                        var brivirio = new BrivirioId(message.SourceId, message.SourceType);
                        var newProcess = new DynamicProcess(uid, brivirio, context, factoryDP, new CancellationTokenSource(), changesChannel);
                        // Started without being awaited: the loop runs until its token is
                        // cancelled. A repeated INIT for the same uid stops the earlier loop
                        // before the dictionary entry is replaced.
                        stopDynamicProcess(uid);
                        dynamicProcess(newProcess);
                        _dataDynamicTasks[uid] = newProcess;
                    }
                }
                break;
            case "DELETE":
            case "DISABLE_OBJ":
                // The uid is marked first, so an upload or import that finishes afterwards finds
                // the mark and does not restart the process in its finally block.
                _removedUids[uid] = true;
                if (_dataDynamicTasks.Remove(uid, out var process))
                {
                    process.TokenSource.Cancel();
                    process.TokenSource.Dispose();
                }
                // A running upload or import is cancelled through the token it was given.
                if (_dataTasks.Remove(uid, out var task))
                {
                    task.CancellationSource.Cancel();
                    task.CancellationSource.Dispose();
                }
                break;
            case "upload_data":
            case "import_data":
                // Not awaited; dataHandle keeps the task registry itself and reports through
                // sendMessage.
                dataHandle(context, message);
                break;
        }
        return ValueTask.CompletedTask;
    }
    /// <summary>
    /// Runs until its token is cancelled, polling once a second while the channel is empty.
    /// Cancelling during a delay makes Task.Delay throw, which ends the returned ValueTask before
    /// the closing log line is reached.
    /// </summary>
    async private ValueTask dynamicProcess(DynamicProcess process)
    {
        var (uid, id, context, factoryDP, tokenSource, channel) = process;
        var token = tokenSource.Token;
        _logger.LogInformation(BrivirioHandler.LogID, "Tracking dynamic changes has started {uid}", uid);
        while (!token.IsCancellationRequested)
        {
            if (channel.Reader.Count == 0)
            {
                await Task.Delay(1000, token);
                continue;
            }

            // A fresh consumer is created each time the outer loop finds queued changes; it is
            // then used until the channel is drained.
            var consumer = factoryDP.CreateConsumer(uid);
            if (consumer == null)
            {
                _logger.LogError(BrivirioHandler.LogID, "Consumer cannot be created {uid}", uid);
                continue;
            }

            int attempts = 0;
            // Peek, then read: a change leaves the channel only after it is applied or given up
            // on. A failed Update is therefore retried on the same change, and the change keeps
            // its slot counted against the channel's capacity.
            while (channel.Reader.Count > 0 && channel.Reader.TryPeek(out var changes))
            {
                DataError result = default;
                Exception ex = null;
                try { result = await consumer.Update(changes.Old, changes.New, token); }
                catch (Exception _ex) { ex = _ex; }
                if (ex != null)
                {
                    // Example with DynamicAttemts = 3: failures 1 to 3 each log and wait
                    // AttemtsTimeout. The fourth failure exceeds 3 and drops the change, so it is
                    // tried four times in all, and the counter resets for the next change.
                    if (++attempts > _options.DynamicAttemts)
                    {
                        attempts = 0;
                        channel.Reader.TryRead(out _);
                        _logger.LogError(BrivirioHandler.LogID, "Dynamic update has been failed, change has been missed {id}", id);
                    }
                    else
                    {
                        _logger.LogError(BrivirioHandler.LogID, ex, "Dynamic update has been failed: {id}", id);
                        await Task.Delay(_options.AttemtsTimeout, token);
                    }
                }
                else
                {
                    ex = null;
                    attempts = 0;
                    channel.Reader.TryRead(out _);
                    // A DataError returned without an exception counts as handled, even when it is
                    // a failure. The change is read off and reported: success as a message,
                    // anything else as an error, except not_applicable, which is dropped without a
                    // report.
                    if (result != DataError.not_applicable)
                    {
                        var desc = getChangesDescription(changes, result);
                        if (result == DataError.success)
                            await sendMessage(context, id, desc, token);
                        else
                            await sendError(context, id, desc, token);
                    }
                }
            }
        }
        _logger.LogInformation(BrivirioHandler.LogID, "Tracking dynamic changes has done {uid}", uid);
    }

    /// <summary>
    /// Example: a second import_data 10 seconds after the first gets task_in_progress. One arriving
    /// 45 seconds after the first is told the first was canceled; the first is cancelled and the
    /// second starts. A running task with a different action blocks the new one whatever its age.
    /// </summary>
    async private ValueTask dataHandle(IContextBRIVIRIO context, Msg msg)
    {
        var uid = msg.GetParam("uid");
        if (_dataTasks.ContainsKey(uid))
        {
            if (_dataTasks[uid].Action == msg.Action)
            {
                var nowDate = DateTime.Now;
                if (nowDate.Subtract(_dataTasks[uid].WasStarted) > TimeSpan.FromSeconds(30))
                {
                    await sendMessage(context, new BrivirioId(msg.SourceId, msg.SourceType), _localizer["canceled", _localizer[msg.Action]], CancellationToken.None);
                    if (_dataTasks.Remove(uid, out var task))
                    {
                        task.CancellationSource.Cancel();
                        task.CancellationSource.Dispose();
                    }
                }
            }
        }
        if (_dataTasks.ContainsKey(uid))
        {
            await sendMessage(context, new BrivirioId(msg.SourceId, msg.SourceType), _localizer["task_in_progress", _localizer[msg.Action]], default);
        }
        else
        {
            var source = new CancellationTokenSource();
            // Registered before the work starts, so any message for this uid that arrives while
            // the task runs finds it.
            _dataTasks[uid] = new ConfigTask(uid, msg.Action, source, DateTime.Now);
            switch (msg.Action)
            {
                case "upload_data":
                    // Not awaited; the task's entry is added before it starts, so a task that
                    // ends at once still removes its own entry.
                    uploadData(context, msg, source.Token);
                    break;
                case "import_data":
                    importData(context, msg, source.Token);
                    break;
                default:
                    break;
            }
        }
    }

    async private Task uploadData(IContextBRIVIRIO context, Msg message, CancellationToken token)
    {
        var uid = message.GetParam("uid");
        // The Defer removes the uid's registry entry whenever the method exits, including through
        // the early returns.
        using var defer = new Defer(() => removeTask(_dataTasks, uid, token));
        var controller = _context.GetDeviceController(uid);
        if (controller == null)
        {
            _logger.LogError(BrivirioHandler.LogID, "There is no uid {uid}", uid);
            return;
        }
        var factoryDP = _context.GetService<IEnumerable<IFactoryDataProcessor>>().FirstOrDefault(x => x.AsmName == controller.AsmName);
        var consumer = factoryDP != null ? factoryDP.CreateConsumer(uid) : null;
        if (consumer == null)
        {
            _logger.LogError(BrivirioHandler.LogID, "There is no data consumer {uid}", uid);
            return;
        }
        // The live change process is paused for the upload and its channel reader is flushed;
        // finally restarts it through startDynamicProcess.
        var saveProcess = stopDynamicProcess(uid);
        if (saveProcess != null)
            saveProcess.Value.ChangesChannel.Reader.Flush();
        try
        {
            // Progress is passed through processMessage, which returns the value used in the next
            // call; the first call receives -1.
            float progress = -1f;
            await foreach (var progression in consumer.Upload(token))
            {
                progress = await processMessage(context, message, progression, progress);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(BrivirioHandler.LogID, "Data upload is faulted: {ex}", ex);
        }
        finally { if (saveProcess != null) startDynamicProcess(saveProcess.Value); }
    }
    /// <summary>
    /// Only the first data provider the factory offers is used, tried in the order department,
    /// person, level, timezone. A factory offering none of them only sends the started and ended
    /// messages. Unlike uploadData, the paused process's channel is not flushed, so changes queued
    /// before the import are still applied after the process restarts.
    /// </summary>
    async private Task importData(IContextBRIVIRIO context, Msg message, CancellationToken token)
    {
        var uid = message.GetParam("uid");
        using var defer = new Defer(() => removeTask(_dataTasks, uid, token));
        var controller = _context.GetDeviceController(uid);
        if (controller == null)
        {
            _logger.LogError(BrivirioHandler.LogID, "There is no uid {uid}", uid);
            return;
        }
        var brivirio = new BrivirioId(message.SourceId, message.SourceType);
        var factoryDP = _context.GetService<IEnumerable<IFactoryDataProcessor>>().FirstOrDefault(x => x.AsmName == controller.AsmName);
        if (factoryDP == null)
        {
            _logger.LogError(BrivirioHandler.LogID, "There is no data processor {uid}", uid);
            return;
        }
        var saveProcess = stopDynamicProcess(uid);
        try
        {
            await sendMessage(context, brivirio, _localizer["import_data_started"], token);
            var departmentProvider = factoryDP.CreateDataProvider<boilerplate.data.model.Department>(uid);
            if (departmentProvider != null)
            {
                await foreach (var department in departmentProvider.GetAll(token))
                {
                    await importDepartment(controller.AsmName, context, null, department, token);
                }
            }
            else
            {
                var personProvider = factoryDP.CreateDataProvider<boilerplate.data.model.Person>(uid);
                if (personProvider != null)
                {
                    // A person-only source gets a synthetic root department with an empty id,
                    // named from the controller's brand and model plus the message source id.
                    // Every person is imported under it.
                    var department = new boilerplate.data.model.Department("", $"{controller.Brand} {controller.Model} {brivirio.Id}", Array.Empty<boilerplate.data.model.Department>(), Array.Empty<boilerplate.data.model.Person>());
                    await importDepartment(controller.AsmName, context, null, department, token);
                    await foreach (var person in personProvider.GetAll(token))
                    {
                        var dataPerson = new PersonImportData(department, person);
                        // The import result is not inspected; only an exception stops the import.
                        var result = await _personImporter.Import(controller.AsmName, dataPerson, context, token);
                    }
                }
                else
                {
                    var levelProvider = factoryDP.CreateDataProvider<boilerplate.data.model.Level>(uid);
                    if (levelProvider != null)
                    {
                        await foreach (var level in levelProvider.GetAll(token))
                        {
                            var result = await _levelImporter.Import(controller.AsmName, level, context, token);
                        }
                    }
                    else
                    {
                        var timezoneProvider = factoryDP.CreateDataProvider<boilerplate.data.model.Timezone>(uid);
                        if (timezoneProvider != null)
                        {
                            await foreach (var timezone in timezoneProvider.GetAll(token))
                            {
                                var result = await _timezoneImporter.Import(controller.AsmName, timezone, context, token);
                            }
                        }
                    }
                }
            }
            await sendMessage(context, brivirio, _localizer["import_data_ended"], token);

        }
        catch (Exception ex)
        {
            _logger.LogError(BrivirioHandler.LogID, "Data import is faulted: {ex}", ex);
            // The inner exception's message is preferred when there is one, so a wrapped error
            // shows its cause.
            await sendMessage(context, brivirio, string.Format(_localizer["import_data_failed_fmt"], ex.InnerException?.Message ?? ex.Message), token);
        }
        finally { if (saveProcess != null) startDynamicProcess(saveProcess.Value); }
    }


    /// <summary>
    /// Restarts a process saved by stopDynamicProcess unless the uid was removed or received a new
    /// process in the meantime. A new token source is needed because stopDynamicProcess disposed
    /// the old one; the channel is reused.
    /// </summary>
    private void startDynamicProcess(DynamicProcess process)
    {
        if (!_dataDynamicTasks.ContainsKey(process.Uid) && !_removedUids.ContainsKey(process.Uid))
        {
            process = process with { TokenSource = new CancellationTokenSource() };
            dynamicProcess(process);
            _dataDynamicTasks[process.Uid] = process;
        }
    }
    /// <summary>
    /// Cancels and disposes the uid's process and returns its record, or null if none was running,
    /// so the caller can restart it later.
    /// </summary>
    private DynamicProcess? stopDynamicProcess(string uid)
    {
        if (_dataDynamicTasks.TryRemove(uid, out var process))
        {
            process.TokenSource.Cancel();
            process.TokenSource.Dispose();
            return process;
        }
        return null;
    }


    /// <summary>
    /// Builds "result. action. object" from localized parts. For example, a successful change to an
    /// existing user gives the localized form of "success. update. user 'Surname Name'". Old and
    /// New are matched as a pair: a null old side means create, a null new side means delete, and
    /// both null give an empty action.
    /// </summary>
    private string getChangesDescription(Changes changes, DataError result)
    {
        string actionStr = changes switch
        {
            (null, not null) => _localizer["create"],
            (not null, not null) => _localizer["update"],
            (not null, null) => _localizer["delete"],
            _ => ""
        };
        string resultStr = result switch
        {
            DataError.success => _localizer["success"],
            DataError.not_applicable => "",
            _ => _localizer["fail"],
        };
        // The new value names the object, falling back to the old value for deletions.
        object obj = changes.New ?? changes.Old;
        string objDesc = obj switch
        {
            Person per => $"{_localizer["user"]} '{per.Bio.Surname} {per.Bio.Name}'",
            boilerplate.data.model.Timezone tz => $"{_localizer["timezone"]} '{tz.Name}'",
            boilerplate.data.model.Level lvl => $"{_localizer["level"]} '{lvl.Name}'",
            boilerplate.data.model.Department dpt => $"{_localizer["department"]} '{dpt.Name}'",
            _ => ""
        };
        return $"{resultStr}. {actionStr}. {objDesc}";
    }
    /// <summary>
    /// Imports depth-first: first the department under its parent (null for roots), then its
    /// people, then each child department recursively with this department as parent. Cancellation
    /// is checked before each person and each child and ends the walk without throwing.
    /// </summary>
    async private Task importDepartment(string asmName, IContextBRIVIRIO context, boilerplate.data.model.Department parent, boilerplate.data.model.Department child, CancellationToken token = default)
    {
        var dpt = await _departmentImporter.Import(asmName, new(parent, child), context, token);
        foreach (var per in child.People)
        {
            if (token.IsCancellationRequested) return;
            var result = await _personImporter.Import(asmName, new(child, per), context, token);
        }
        foreach (var dpa in child.Departments)
        {
            if (token.IsCancellationRequested) return;
            await importDepartment(asmName, context, child, dpa, token);
        }
    }

    /// <summary>
    /// Detaches the three event handlers, so the DataService no longer calls into this instance,
    /// and cancels every running upload or import.
    /// </summary>
    public void Dispose()
    {
        _spr.OnUserDynamic -= Spr_OnDynamic;
        _spr.OnTimeZoneDynamic -= Spr_OnDynamic;
        _spr.OnLevelDynamic -= Spr_OnDynamic;
        foreach (var task in _dataTasks)
        {
            task.Value.CancellationSource.Cancel();
        }
    }
}

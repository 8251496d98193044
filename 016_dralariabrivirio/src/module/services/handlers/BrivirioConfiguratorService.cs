/*
 * Connects device controllers to a message-based core: models the devices write to a shared data
 * bus are turned into outgoing messages, and incoming messages are sent by action to
 * configuration, delete, init and settings handlers. Each handler finds its device controller by
 * uid through the driver context. Configuration downloads and uploads run as background tasks,
 * tracked per uid together with their cancellation sources, so a second request for the same uid
 * is refused or replaces a stale one. During a download, the object tree the device reports is
 * matched against the previously known nodes. Known nodes are updated and new ones created in the
 * core, and nodes the device no longer reports are deleted afterwards.
 */
using AutoMapper;
using ITV.Misc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using SharpUtils;
using SharpUtils.Extensions;
using dralaria.brivirio.module.config;
using dralaria.brivirio.module.brivirio_api;
using dralaria.brivirio.module.brivirio_api.models;
using dralaria.brivirio.module.interfaces;
using dralaria.brivirio.module.services.validation;
using dralaria.brivirio.module.utils;
using dralaria.primitives.dto;
using dralaria.primitives.dto.meta;
using dralaria.primitives.poco;
using dralaria.primitives.poco.interfaces;
using dralaria.primitives.service.interfaces;
using System.Collections.Concurrent;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Channels;
using dralaria.primitives.@extension;
using System.Runtime.ExceptionServices;



namespace dralaria.brivirio.module.services.handlers
{
    internal class BrivirioConfiguratorService : BrivirioHandler, IIDKHandler
    {
        private readonly ILogger _logger;
        private readonly IFactory _factory;
        private readonly IDriverContext _context;
        private readonly IDataBus<IAcfaModel> _bus;
        private readonly BrivirioOptions _options;
        private readonly ITimeCorrectionService _timeCorrector;

        /// <summary>
        /// At most one running config task per uid. An entry is added by configHandle after the
        /// work starts, and removed by the task's own Defer, by deleteHandle, or when a stale task
        /// is replaced.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConfigTask> _configTasks = new();
        /// <summary>
        /// A download captures "DELETE" here for its whole run, and Handle drops any action this
        /// manager reports as captured.
        /// </summary>
        private readonly StateCaptureManager<string> _suspendedTasks = new();

        public BrivirioConfiguratorService(
            ILogger<BrivirioConfiguratorService> logger,
            IFactory factory,
            IStringLocalizer<BrivirioConfiguratorService> localizer,
            IOptions<BrivirioOptions> options,
            ITimeCorrectionService timeCorrector,
            IDriverContext context
            ) : base(localizer)
        {
            _logger = logger;
            _factory = factory;
            _context = context;
            // This single bus is read by ProcessEvents and passed to device.Activate in
            // initializeHandle, so models that activated drivers produce reach the forwarding
            // loop.
            _bus = factory.CreateDataBus<IAcfaModel>();
            _options = options.Value;
            _timeCorrector = timeCorrector;
        }

        public async Task ProcessEvents(
            IContextBRIVIRIO context,
            CancellationToken token)
        {
            // Skip(1) drops the executable path. The last remaining argument is taken as this
            // module's id, or an empty string when there are no arguments.
            var arguments = Environment.GetCommandLineArgs().Skip(1).LastOrDefault()??"";

            var module = new BrivirioId(arguments, "DRALARIA_ROOT");

            // Restarts reading after any exception, so one failing model or send does not stop
            // forwarding. A cancellation thrown inside the read is logged by the catch, and the
            // check at the top of the next pass then leaves the loop.
            while (true)
            {
                token.ThrowIfCancellationRequested();
                try
                {
                    await foreach (var model in _bus.ReadAll(token))
                    {
                        // A single model may expand into several messages, each stamped with this
                        // module's id and type and passed through the time corrector.
                        foreach (var message in BrivirioFactory.CreateMsgs(model, module.Id, module.Type, _timeCorrector))
                        {
                            await context.Send(message);
                        }
                    }
                }
                catch(Exception exc)
                {
                    _logger.LogError(LogID, exc, exc.Message);
                }
            }
        }
        public async ValueTask Handle(IContextBRIVIRIO context, Msg message, CancellationToken token)
        {
            // Checked before dispatch, so a captured action such as DELETE has no effect at all
            // while a download runs.
            if (_suspendedTasks.TryGet(message.Action))
            {
                _logger.LogDebug(LogID, "Action '{0}' ignored due to suspension", message.Action);
                return;
            }

            switch (message.Action)
            {
                case "download_config_from_device":
                case "upload_config":
                    configHandle(context, message);
                    break;
                case "DISABLE_OBJ":
                case "DELETE":
                    await deleteHandle(message, token);
                    break;
                case "INIT":
                    // INIT coming from the root type itself is ignored; any other source has its
                    // '$' keys expanded into nested settings first.
                    if (message.SourceType != "DRALARIA_ROOT")
                    {
                        await initializeHandle(context, fillHierarchy(message), token); //not an ED module
                        break;
                    }
                    break;
                case "SET_PARAMS":
                    applySettingsHandle(fillHierarchy(message), token);
                    break;
            }

        }

        /// <summary>
        /// Expands flat keys such as "a$b$c" = v into nested settings: child "a" and "a"→"b" are
        /// created as empty settings when missing, "c" = v is set on the innermost level, and the
        /// flat key is removed. Keys are copied into an array first because the message is changed
        /// inside the loop. If an existing entry on the path is not ISettings, the walk stays at
        /// the current level.
        /// </summary>
        private Msg fillHierarchy(Msg message)
        {
            var keys = message.Select(x => x.Key).ToArray();
            foreach (var key in keys)
            {
                if (key.Contains('$'))
                {
                    var treePath = key.Split('$');

                    ISettings settings = message;
                    for (int i = 0; i < treePath.Length; i++)
                    {
                        // The final path segment is where the original value is written; earlier
                        // segments only move the cursor down the tree.
                        if (treePath.Last() == treePath[i])
                        {
                            object value = message.Get(key);
                            settings.Set(treePath[i], value);
                        }
                        else
                        {
                            if (!settings.Names.Any(x => x == treePath[i]))
                            {
                                var dictionary = new Dictionary<string, object>();
                                var childSettings = SettingsExtension.CreateSettings(dictionary);
                                settings.Set(treePath[i], childSettings);
                                settings = childSettings;
                            }
                            else
                            {
                                if (settings[treePath[i]] is ISettings childSettings)
                                {
                                    settings = childSettings;
                                }
                            }
                        }
                    }

                    message.RemoveParam(key);
                }
            }
            return message;
        }

        private async ValueTask configHandle(IContextBRIVIRIO context, Msg msg)
        {
            var uid = msg.GetParam("uid");

            // A task of the same action for this uid older than 30 seconds is reported as
            // canceled, cancelled and removed, and control falls through to start a new one.
            // Example: a download started 40 s ago and a new download arrives, so the old one is
            // cancelled; an upload arriving then is refused by the next branch, since the actions
            // differ.
            if (_configTasks.ContainsKey(uid) && _configTasks[uid].Action == msg.Action && DateTime.Now.Subtract(_configTasks[uid].WasStarted) > TimeSpan.FromSeconds(30))
            {
                await sendMessage(context, new BrivirioId(msg.SourceId, msg.SourceType), _localizer["canceled", _localizer[msg.Action]], CancellationToken.None);
                if (_configTasks.TryRemove(uid, out var task))
                {
                    task.CancellationSource.Cancel();
                    task.CancellationSource.Dispose();
                }
            }
            else if (_configTasks.TryGetValue(uid, out var configTaskOwner))
            {
                await sendMessage(context, new BrivirioId(msg.SourceId, msg.SourceType), _localizer["task_in_progress", _localizer[configTaskOwner.Action]], CancellationToken.None);
                return;
            }

            // The token is handed to the task and its source is stored in _configTasks, so
            // deleteHandle or a later request can cancel it.
            var cancellationSource = new CancellationTokenSource();
            switch (msg.Action)
            {
                case "download_config_from_device":
                    // Both workers begin with Task.Yield, so the call returns at once and the
                    // entry at 195 is recorded while the work continues in the background.
                    downloadConfiguration(context, msg, cancellationSource.Token);
                    break;
                case "upload_config":
                    uploadConfig(context, msg, cancellationSource.Token);
                    break;
                default:
                    throw new NotSupportedException(msg.Action);
            }

            _configTasks[uid] = new ConfigTask(uid, msg.Action, cancellationSource, DateTime.Now);
        }
        /// <summary>
        /// Cancels any running configuration task for the uid before asking its controller to
        /// delete the unit; an unknown uid is skipped without error.
        /// </summary>
        private async Task deleteHandle(ITV.Misc.Msg message, CancellationToken token)
        {
            var uid = message.GetParam("uid");
            if (_configTasks.TryRemove(uid, out ConfigTask task))
            {
                task.CancellationSource.Cancel();
                task.CancellationSource.Dispose();
            }

            var deviceController = getController(uid);
            if (deviceController != null)
            {
                await deviceController.DeleteUnit(uid, token);
            }
        }
        private async Task applySettingsHandle(ITV.Misc.Msg message, CancellationToken token)
        {
            var uid = message.GetParam("uid");
            var controller = getController(uid);
            if (controller != null)
            {
                await controller.ApplySettings(uid, message, token);
            }
        }
        /// <summary>
        /// When the message's source type equals its "driver" parameter, the message describes the
        /// driver object itself. The controller is then activated with the shared bus, a CHECK is
        /// pushed, and PostInitialize runs once the matching CHECK reply arrives. Any other source
        /// is a child unit, created under "parent_uid" through the factory.
        /// </summary>
        private async Task initializeHandle(IContextBRIVIRIO context, ITV.Misc.Msg message, CancellationToken token)
        {
            var srcType = message.SourceType;
            var srcId = message.SourceId;
            var uid = message.GetParam("uid");
            var driver = message.GetParam("driver");
            var device = _context.GetDeviceControllerByOwner(driver);
            if (message.SourceType == driver)
            {
                if (device == null)
                {
                    _logger.LogError(LogID, "Type: {srcType} id: {srcId} Driver cannot be found {driverType}", srcType, srcId, driver);
                    return;
                }
                await device.Activate(uid, _bus, message, CancellationToken.None);
                // The CHECK round trip is not awaited, so Handle returns without waiting for the
                // core's reply.
                _ = context.Push(
                   new Msg(srcType, srcId, "CHECK"),
                   x => (x.SourceId == srcId && x.SourceType == srcType && x.Action == "CHECK"),
                   CancellationToken.None
                   )
                   .AsTask()
                   .ContinueWith((x) => device.PostInitialize(uid, CancellationToken.None));
            }
            else
            {
                if (device != null)
                {

                    try
                    {
                        await device.CreateUnits(message.GetParam("parent_uid"), new[] { _factory.CreateUnit(driver, uid, message.GetParam("name"), message.SourceType, message) }, token);
                    }
                    catch (Exception exc)
                    {
                        _logger.LogError(LogID,"Create unit fail: {ex}", exc);
                    }
                }
                else
                {
                    _logger.LogError(LogID,"Type: {srcType} id: {srcId} Driver cannot be found {driverType}", srcType, srcId, driver);
                }
            }
        }

        #region config

        /// <summary>
        /// Reports start, downloads the device's unit tree, mirrors it into the core and deletes
        /// old nodes the device no longer reports. The final ECHO and PostInitialize run after both
        /// success and failure, but not when no controller is found, since that return comes before
        /// the try.
        /// </summary>
        private async Task downloadConfiguration(IContextBRIVIRIO context, Msg message, CancellationToken token)
        {
            
            await Task.Yield();
            var module = new BrivirioId(message.SourceId, message.SourceType);
            await sendMessage(context, module, _localizer["download_config_started"], token);

            var uid = message.GetParam("uid");
            // Removes this uid's task entry on every exit path, including the early return and
            // exceptions.
            using var defer = new Defer(() => removeTask(_configTasks, uid, token));

            var device = getController(uid);
            if (device == null)
            { 
                _logger.LogError(LogID, "Device not found: {message}", message);
                return;
            }

            var pMessages = new List<Msg> { message };

            using var suspendScope = _suspendedTasks.Capture("DELETE");
            try
            {
                try
                {
                    // "dralaria_nodes" carries the object tree known before the download, as
                    // Base64-encoded JSON. Empty data is treated as "{}", so there are no old
                    // nodes. Every old node starts with ShouldSave = false.
                    var oldTreeData = message.GetParam("dralaria_nodes");
                    byte[] data = Convert.FromBase64String(oldTreeData);

                    string brivirioNodesJson = data.Any() ? Encoding.Default.GetString(data) : "{}";

                    var brivirioNodes = JsonSerializer.Deserialize<BrivirioNodes>(brivirioNodesJson);
                    // Every old node is keyed by uid with ShouldSave = false; processUnit sets it
                    // to true for each uid the device reports.
                    var oldTreeUpdates = brivirioNodes.Objects?.ToDictionary(
                           x => x.Uid,
                           x => new BrivirioNodeUpdate(x, false)
                       ) ?? new();

                    // The device yields (parentUid, unit) pairs. An empty parentUid marks the
                    // device's own root unit, whose properties are pushed as an update to the
                    // requesting object and whose children use the original message as parent.
                    await foreach (var (parentUid, unit) in device.DownloadConfiguration(uid, token))
                    {
                        if (string.IsNullOrEmpty(parentUid))
                        {
                            // Drops "name" and any property whose value's type has no namespace;
                            // null values are kept.
                            var param = unit.Properties.Where(x => x.Id != "name").Where(x => x.Value is null || x.Value.GetType().Namespace != null).Select(x => KeyValuePair.Create(x.Id, (object)x.ToValue()));
                            using var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(token);

                            // The push waits for a reply carrying the unit's uid, but for no
                            // longer than CoreTimeout or until the task is cancelled.
                            linkedTokenSource.CancelAfter(_options.CoreTimeout);
                            await context.Push(
                                CoreMessageHelper.GetUpdateObjectMessage(message.SourceType, message.SourceId, new Dictionary<string, object>(param)),
                                m => m.GetParam("uid") == unit.Uid,
                                linkedTokenSource.Token
                            );

                            foreach (var unitDirect in unit.Units)
                            {
                                await processUnit(device, oldTreeUpdates, context, message, pMessages, unitDirect, token);
                            }
                        }
                        else
                        {
                            // The parent must already have been handled and added to pMessages; a
                            // unit whose parent is not found there is skipped along with its
                            // subtree.
                            var messageP = pMessages.FirstOrDefault(x => x.GetParam("uid") == parentUid);
                            if (messageP != null)
                            {
                                await processUnit(device, oldTreeUpdates, context, messageP, pMessages, unit, token);
                                _logger.LogDebug(LogID,"Download configuration {parentUid} {unit}", parentUid, unit);
                            }
                        }
                    }

                    // Old nodes that no reported unit matched are deleted from the core.
                    foreach (var brivirioNode in oldTreeUpdates.Values.Where(x => !x.ShouldSave))
                    {
                        var node = brivirioNode.Node;
                        await context.Send(CoreMessageHelper.GetDeleteObjectMessage(node.ObjType, node.ObjId));
                    }

                    await sendMessage(context, module, _localizer["download_config_ended"], token);
                }
                catch (Exception exc)
                {
                    _logger.LogError(LogID,"Download configuration faulted: {ex}", exc);
                    // Prefers the inner exception's message, formats it into the localized
                    // template and passes it through sanitizeParam0 before sending it as an error.
                    var fmt = BrivirioHandler.sanitizeParam0(string.Format(_localizer["download_config_failed_fmt"], exc.InnerException?.Message ?? exc.Message));
                    await sendError(context, module, fmt, token);
                }
            }
            finally
            {
                await context.Send(new Msg(module.Type, module.Id, nameof(SystemAction.ECHO)));
                device.PostInitialize(uid, CancellationToken.None);
            }
        }

        /// <summary>
        /// Mirrors one unit and, recursively, its children. A uid already known is updated in
        /// place, and an INIT-shaped message built from the update's settings becomes the parent
        /// for the children. An unknown uid is created in the core, and the INIT reply becomes the
        /// parent.
        /// </summary>
        private async Task processUnit(
           IDeviceController device,
           IDictionary<string, BrivirioNodeUpdate> oldTreeUpdates,
           IContextBRIVIRIO context,
           Msg messageP,
           List<Msg> pMessages,
           Unit unit,
           CancellationToken token)
        {
            var param = unit.Properties.ToDictionary(p => p.Id, p => (object)p.ToValue());

            if (oldTreeUpdates.TryGetValue(unit.Uid, out var brivirioNode))
            {
                oldTreeUpdates[unit.Uid] = brivirioNode with { ShouldSave = true };
                var idNode = brivirioNode.Node;
                var msg = CoreMessageHelper.GetUpdateObjectMessage(idNode.ObjType, idNode.ObjId, new Dictionary<string, object>(param));

                await context.Send(msg);

                var id = brivirioNode.Node;
                var settings = msg.Settings;
                messageP = CoreMessageHelper.CreateMessage(id.ObjType, id.ObjId, "INIT", new Dictionary<string, object>(settings));   
            }
            else
            {
                var name = string.IsNullOrEmpty(unit.DisplayName) ? unit.LocalizedInternalType : unit.DisplayName;
                // Prefixes the name with the uid's numeric segments, applied last to first.
                // Example: uid "dev.3.12" and DisplayName "Zone" give "12.Zone" and then
                // "3.12.Zone".
                foreach(Match match in Regex.Matches(unit.Uid,"(?<dot>\\.)(?<value>\\d+)").Reverse())
                {
                    name = match.Groups["value"].Value + match.Groups["dot"].Value + name;
                }
                param["name"] = name;
                param["uid"] = unit.Uid;

                using (var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(token))
                {
                    linkedTokenSource.CancelAfter(_options.CoreTimeout);
                    var message = CoreMessageHelper.GetCreateObjectMessage(unit.InternalType, messageP.SourceId, new Dictionary<string, object>(param));
                    // Waits for the core's INIT for this uid, then applies its settings back to
                    // the device so values that can't be read from the device are kept.
                    var result = await context.Push(message, m => m.Action == "INIT" && m.GetParam("uid") == unit.Uid, linkedTokenSource.Token);

                    /// compare old and new config and apply previous settings which can't be read from device
                    if (result != null)
                    {
                        await device.ApplySettings(unit.Uid, result, token);
                    }

                    messageP = result;
                }
            }

            // A null parent is logged as a license limit, and neither the unit nor its subtree is
            // added.
            if (messageP == null)
            {
                _logger.LogError(LogID,"License limit reached. Type: {0}. InternalType: {1}. Uid: {2}", unit.Type, unit.InternalType, unit.Uid);
                return;
            }

            // Recorded so that later pairs naming this uid as parent find their parent message.
            pMessages.Add(messageP);
            foreach (var unitDirect in unit.Units)
            {
                await processUnit(device, oldTreeUpdates, context, messageP, pMessages, unitDirect, token);
            }
        }

        /// <summary>
        /// Streams upload progress from the device, reporting start and end or a formatted error.
        /// The task entry is removed on every exit by the Defer.
        /// </summary>
        private async Task uploadConfig(IContextBRIVIRIO context, Msg message, CancellationToken token)
        {
            await Task.Yield();
            var module = new BrivirioId(message.SourceId, message.SourceType);
            var uid = message.GetParam("uid");
            using var defer = new Defer(() => removeTask(_configTasks, uid, token));

            var device = getController(uid);

            if (device == null)
            {
                _logger.LogError(LogID, "There is no uid {uid}", uid);
                return;
            }

            await sendMessage(context, module, _localizer["upload_config_started"], token);

            try
            {
                // Starts at -1 and is replaced by processMessage's return value after each
                // progress item, so each call sees the previous result.
                var percentage = -1f;
                await foreach (var configProgress in device.UploadConfiguration(uid, token))
                {
                    percentage = await processMessage(context, message, configProgress, percentage);
                }

                await sendMessage(context, module, _localizer["upload_config_ended"], token);
            }
            catch (Exception exc)
            {
                _logger.LogError(LogID,"Data upload is faulted: {ex}", exc);
                var fmt = BrivirioHandler.sanitizeParam0(string.Format(_localizer["upload_config_failed_fmt"], exc.InnerException?.Message ?? exc.Message)); 
                await sendError(context, module, fmt, token);
            }
        }
        #endregion

        /// <summary>
        /// Null when the driver context has no controller for the uid; every caller checks this
        /// before use.
        /// </summary>
        private IDeviceController? getController(string uid) => _context.GetDeviceController(uid);
    }
}

/*
 * Drives a set of access controllers on one serial or TCP bus from a single background worker
 * thread. OnMessage queues every incoming message, and the worker loop in threadFunc drains that
 * queue. It dispatches each message by source type to handlers for the system, its controllers,
 * readers and outputs, which report results as CMD_START, CMD_DONE or CMD_FAIL events. While the
 * link is up, each pass polls every controller's event log, turns event records into messages
 * through a table keyed by event code, rewrites card indexes flagged as stale, and resyncs
 * controller clocks every eight hours. Configuration, access rights, schedules, cards and firmware
 * are written into controller memory with write packets, each matched to its reply by controller
 * address and sequence number.
 */
namespace NoderEw2.NoderEw2Run.Objects
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using DebugForm;

    using ITV.Misc;

    using log4net;

    using NoderEw2.NoderEw2Run.CardParser;
    using NoderEw2.NoderEw2Run.Channel;
    using NoderEw2.NoderEw2Run.Packets;
    using NoderEw2.NoderEw2Run.Properties;

    using SharpHandlers;

    using SharpUtils;

    using Timezone = SharpUtils.Timezone;

    /// <summary>
    /// Keeps the state of one bus: the channel, the system's parameter message, and the Controller
    /// objects that own their Reader and Output children and mirror each controller's memory.
    /// </summary>
    internal class NoderEw2System
    {
        /// <summary>
        /// Signature shared by all event handlers. startIdx is added to every Command index;
        /// readEvent passes -1, so a record field at offset k is read from Command[k - 1].
        /// </summary>
        private delegate void EventHandlerDelegate(Packet packet, Controller controller, DateTime eventDt, int startIdx);

        /// <summary>
        /// Upper bound on a firmware image, 256 * 1024 = 262144 bytes. updateApplication rejects
        /// longer images and empty ones before touching the controller.
        /// </summary>
        private const int FIRMWARE_MAX_LENGTH = 256 * 1024;

        private const int CONTROLLER_LINK_LOST_TIMEOUT_IN_SEC = 10;

        /// <summary>
        /// Seconds that must pass since a controller's last index rewrite before a non-forced
        /// rewrite runs again; overridable through the _update_index_interval parameter.
        /// </summary>
        private const int DEFAULT_UPDATE_INDEX_INTERVAL_IN_SEC = 60;

        /// <summary>
        /// Once a frame start byte has been seen, readPackets waits at most this many milliseconds
        /// for the rest of that frame before dropping it.
        /// </summary>
        private const int DEFAULT_PACKET_TIMEOUT_IN_MS = 1000;

        /// <summary>
        /// Overall time readResponse keeps polling for the reply that matches a request, across
        /// however many frames arrive meanwhile.
        /// </summary>
        private const int DEFAULT_PACKET_RESPONSE_IN_MS = 2000;

        /// <summary>
        /// A controller in LINK_LOST is not polled again until this many milliseconds have passed
        /// since its LinkLostDt, and then gets a single attempt.
        /// </summary>
        private const int DEFAULT_RECONNECT_TIMEOUT_IN_MS = 30000;

        /// <summary>
        /// Number of tries for polling a healthy controller and for every memory write made through
        /// writeBytesInMemory.
        /// </summary>
        private const int DEFAULT_PACKET_ATTEMPTS = 3;

        /// <summary>
        /// Sleep in milliseconds at the end of each worker loop pass, so it also sets how often
        /// reconnects and polls happen.
        /// </summary>
        private const int DEFAULT_LOOP_DELAY = 50;

        /// <summary>
        /// Silent clock resync runs once more than this many hours have passed since the last one.
        /// </summary>
        private const int TIME_UPDATE_INTERVAL_IN_HOURS = 8;

        private const AsyncModeOptions ASYNC_MODE = AsyncModeOptions.FUCK_ASYNC;

        /// <summary>
        /// Reply timeout for the flash clear in updateApplication, twice the default reply wait.
        /// </summary>
        private const int CLEAR_FLASH_TIMEOUT_MS = 4000;

        /// <summary>
        /// Every event leaving this class goes through this wrapper, either directly or via
        /// sendEvent.
        /// </summary>
        private readonly MessageSenderWrapper _messageHandler;

        /// <summary>
        /// Changed only by the command handlers that executeCommand calls on the worker thread;
        /// polling, index updates and user updates iterate it on that same thread.
        /// </summary>
        private readonly List<Controller> _controllers = new List<Controller>();

        /// <summary>
        /// Filled by OnMessage on the caller's thread and drained at the start of each worker pass,
        /// so commands run in arrival order between polls.
        /// </summary>
        private readonly ConcurrentQueue<Msg> _reacts = new ConcurrentQueue<Msg>();

        /// <summary>
        /// Maps the event code byte at record offset 11 to its handler; parseEvent logs and drops
        /// codes that are not in this table.
        /// </summary>
        private readonly Dictionary<int, EventHandlerDelegate> _eventHandlers = new Dictionary<int, EventHandlerDelegate>();

        /// <summary>
        /// Volatile so the worker loop sees a Stop call made on another thread; DISABLE_OBJ also
        /// sets it from inside the loop.
        /// </summary>
        private volatile bool _stopThread = false;

        /// <summary>
        /// Created by startCommunication according to _con_mode, and replaced on each new
        /// connection.
        /// </summary>
        private BaseChannel _comChannel = null;

        /// <summary>
        /// Last INIT or SET_PARAMS message of the system object, the source of all settings. Reads
        /// made before it is set fall back to defaults, because tryGetPositiveIntegerParam catches
        /// the exception.
        /// </summary>
        private Msg _params = null;

        /// <summary>
        /// Link state of the channel as a whole; updateState reports it only when it actually
        /// changes.
        /// </summary>
        private LinkState _state = LinkState.UNKNOWN;

        /// <summary>
        /// Created from _card_format; it gives the bit count and value encoding written into card
        /// records and decodes card numbers from events.
        /// </summary>
        private BaseParser _cardParser = null;

        /// <summary>
        /// Time of the last silent clock sync. It starts at construction, so the first silent sync
        /// happens more than eight hours after startup.
        /// </summary>
        private DateTime _lastUpdateTime = DateTime.Now;

        private Thread _thread;

        /// <summary>
        /// Event codes in this table are reported as ACCESS_IN with a text description.
        /// sendCardEvent reports any other code with its decimal number as the action.
        /// </summary>
        private readonly Dictionary<int, string> _accessInEventCodeToDescr = new Dictionary<int, string> {
            {0x01, Resources.AccessInEventCode1},
            {0x02, Resources.AccessInEventCode2},
            {0x05, Resources.AccessInEventCode5},
            {0x06, Resources.AccessInEventCode6},
            {0x0B, Resources.AccessInEventCode11},
            {0x0C, Resources.AccessInEventCode12},
            {0x09, Resources.AccessInEventCode9},
            {0x0A, Resources.AccessInEventCode10},
            {0xFE, Resources.AccessInEventCode254},
        };

        /// <summary>
        /// These properties re-read _params on every access, so a SET_PARAMS takes effect on the
        /// next use without restarting the thread.
        /// </summary>
        private int ReadPacketTimeout => tryGetPositiveIntegerParam("_read_packet_timeout", DEFAULT_PACKET_TIMEOUT_IN_MS);

        private int ReadResponseTimeout => tryGetPositiveIntegerParam("_read_response_timeout", DEFAULT_PACKET_RESPONSE_IN_MS);

        private int ReadPacketAttempts => tryGetPositiveIntegerParam("_read_packet_attempts", DEFAULT_PACKET_ATTEMPTS);

        private int ReadLoopDelay => tryGetPositiveIntegerParam("_loop_delay", DEFAULT_LOOP_DELAY);

        private int ReconnectTimeout => tryGetPositiveIntegerParam("_reconnect_timeout", DEFAULT_RECONNECT_TIMEOUT_IN_MS);

        /// <summary>
        /// Measured in seconds, unlike the millisecond timeouts above.
        /// </summary>
        private int UpdateIndexInterval => tryGetPositiveIntegerParam("_update_index_interval", DEFAULT_UPDATE_INDEX_INTERVAL_IN_SEC);

        /// <summary>
        /// Returns the named parameter when it is a positive integer and defaultValue otherwise.
        /// For example, a _loop_delay of 0 or -5 gives 50, and a missing or non-numeric value
        /// throws inside the try and also gives 50, with the exception logged at debug level.
        /// </summary>
        private int tryGetPositiveIntegerParam(string paramName, int defaultValue)
        {
            try
            {
                var res = _params.GetParamAsInt32(paramName);
                return res <= 0 ? defaultValue : res;
            }
            catch (Exception e)
            {
                Program.Log.DebugFormat("Failed to get param: {0} Exception: {1}", paramName, e.ToString());
                return defaultValue;
            }
        }

        /// <summary>
        /// Registers one handler per known event code. Several codes share a handler chosen by
        /// which record fields that event carries. Dictionary.Add throws on a repeated key, so each
        /// code can appear only once here.
        /// </summary>
        internal NoderEw2System(string intellectId, IntellectMessageHandler messageHandler)
        {
            _messageHandler = new MessageSenderWrapper(messageHandler);
            _thread = null;
            _eventHandlers.Add(0x00, event0Handler);
            _eventHandlers.Add(0x01, cardAndReaderEventHandler);
            _eventHandlers.Add(0x02, cardAndReaderEventHandler);
            _eventHandlers.Add(0x04, cardAndReaderEventHandler);
            _eventHandlers.Add(0x05, cardAndReaderEventHandler);
            _eventHandlers.Add(0x06, cardAndReaderEventHandler);
            _eventHandlers.Add(0x08, cardAndReaderEventHandler);
            _eventHandlers.Add(0x09, cardAndReaderEventHandler);
            _eventHandlers.Add(0x0A, cardAndReaderEventHandler);
            _eventHandlers.Add(0x10, noAccessEventHandler);
            _eventHandlers.Add(0x20, cardAndReaderEventHandler);
            _eventHandlers.Add(0x30, cardAndReaderEventHandler);
            _eventHandlers.Add(0x84, readerEventHandler);
            _eventHandlers.Add(0xC0, cardAndReaderEventHandler);
            _eventHandlers.Add(0xC1, controllerEventHandler);
            _eventHandlers.Add(0xC2, controllerEventHandler);
            _eventHandlers.Add(0xC3, controllerEventHandler);
            _eventHandlers.Add(0xC4, controllerEventHandler);
            _eventHandlers.Add(0xC5, controllerEventHandler);
            _eventHandlers.Add(0xC6, controllerEventHandler);
            _eventHandlers.Add(0xC7, controllerEventHandler);
            _eventHandlers.Add(0xC8, controllerEventHandler);
            _eventHandlers.Add(0xCF, readerEventHandler);
            _eventHandlers.Add(0xD3, cardAndReaderEventHandler);
            _eventHandlers.Add(0xD4, cardAndReaderEventHandler);
            _eventHandlers.Add(0xD5, controllerAndB13EventHandler);
            _eventHandlers.Add(0xD6, controllerAndB13EventHandler);
            _eventHandlers.Add(0xD7, controllerAndB13EventHandler);
            _eventHandlers.Add(0xD8, controllerAndB13EventHandler);
            _eventHandlers.Add(0xD9, readerEventHandler);
            _eventHandlers.Add(0xDA, event218Handler);
            _eventHandlers.Add(0xDB, cardAndReaderEventHandler);
            _eventHandlers.Add(0xE6, readerAndB29_32EventHandler);
            _eventHandlers.Add(0xE7, readerAndB29_32EventHandler);
            _eventHandlers.Add(0xE8, readerAndB29_32EventHandler);
            _eventHandlers.Add(0xE9, controllerEventHandler);
            _eventHandlers.Add(0xF1, kdOrSswinEventHandler);
            _eventHandlers.Add(0xF2, kdAndCardAndReaderEventHandler);
            _eventHandlers.Add(0xFA, kdOrSswinEventHandler);
            _eventHandlers.Add(0xFE, cardAndReaderEventHandler);
        }

        /// <summary>
        /// The message is queued before the thread starts, so the INIT that launches the worker is
        /// also the first message it processes. Each system INIT creates and starts a new thread.
        /// </summary>
        internal void OnMessage(Msg msg)
        {
            _reacts.Enqueue(msg);

            if (msg.SourceType == "NODER_EW2" && msg.Action == "INIT")
            {
                _stopThread = false;
                _thread = new Thread(threadFunc);
                _thread.Start();
            }
        }

        /// <summary>
        /// Only raises the flag. The worker finishes its current pass, leaves the loop and closes
        /// the channel through stopCommunication.
        /// </summary>
        internal void Stop()
        {
             _stopThread = true;
        }

        /// <summary>
        /// Opens the channel only when the link is not already up. A _con_mode of 0 selects a
        /// serial port named by _port, and 1 selects TCP using _ip and _ip_port. Only
        /// ChannelException is caught and turned into LINK_LOST; other exceptions propagate to the
        /// caller.
        /// </summary>
        private void startCommunication()
        {
            if (_state == LinkState.LINK_SET)
            {
                return;
            }

            try
            {
                var connectionType = _params.GetParamAsInt32("_con_mode");
                BaseChannel.ChannelSettings settings = null;
                switch (connectionType)
                {
                    case 0:
                        _comChannel = new SerialPortChannel();
                        settings = new SerialPortChannel.SerialChannelSettings
                            {
                                Port = _params.GetParam("_port"),
                            };
                        break;
                    case 1:
                        _comChannel = new TcpChannel();
                        settings = new TcpChannel.TcpSettings
                            {
                                Ip = _params.GetParam("_ip"),
                                Port = _params.GetParamAsInt32("_ip_port"),
                            };
                        break;
                }

                _comChannel.Settings = settings;
                _comChannel.Open();

                // The state moves to LINK_SET only after Open returned without throwing.
                updateState(LinkState.LINK_SET);
            }
            catch (ChannelException e)
            {
                Program.Log.ErrorFormat("Exception was thrown. {0}", e);
                updateState(LinkState.LINK_LOST);
            }
        }

        /// <summary>
        /// Does nothing unless the link is up. The state is set to LINK_LOST even when Close
        /// throws, so the next pass tries to reconnect.
        /// </summary>
        private void stopCommunication()
        {
            if (_state == LinkState.LINK_SET)
            {
                try
                {
                    _comChannel.Close();
                }
                catch (ChannelException e)
                {
                    Program.Log.ErrorFormat("Exception was thrown. {0}", e);
                }
                updateState(LinkState.LINK_LOST);
            }
        }

        /// <summary>
        /// Repeating the current state sends nothing. A change sends two events: a NODER_EW2 event
        /// whose action is the state name, and a set-state message for the system object.
        /// </summary>
        private void updateState(LinkState newState)
        {
            if (_state == newState)
            {
                return;
            }

            _state = newState;

            var upperMsg = new Msg("NODER_EW2", _params.SourceId, newState.ToString());
            _messageHandler.SendEvent(upperMsg);

            var setStateMsg = CoreMessageHelper.GetSetStateMessage(
                _params.SourceType, _params.SourceId, new[] {_state.ToString()});

            _messageHandler.SendEvent(setStateMsg);

            if (newState == LinkState.LINK_LOST)
            {
                // Losing the bus marks every controller lost as well, while keeping its power,
                // tamper, fire and locked flags as they were.
                _controllers.ForEach(
                    contr => contr.UpdateState(LinkState.LINK_LOST, contr.PowerSupply, contr.Tamper, contr.Fire, contr.Locked, false));
            }
        }

        /// <summary>
        /// Each pass first runs the queued commands, so parameter changes apply before polling.
        /// With the link up it then polls events, checks the channel, rewrites stale indexes and
        /// resyncs time. With the link down it only retries the connection, once per ReadLoopDelay.
        /// </summary>
        private void threadFunc(object obj)
        {
            while (!_stopThread)
            {
                executeCommand();

                if (_state == LinkState.LINK_SET)
                {
                    readEventsAndUpdateStates();
                    // The channel may drop during polling; indexes are not rewritten on a pass
                    // where that happened.
                    if (!_comChannel.Connected)
                    {
                        updateState(LinkState.LINK_LOST);
                    }
                    else
                    {
                        updateIndexesInControllers();
                    }

                    UpdateDateTimeIfNeeded();
                }
                else
                {
                    startCommunication();
                }

                Thread.Sleep(ReadLoopDelay);
            }

            // Reached only after Stop or DISABLE_OBJ; closes the channel if it is still open.
            stopCommunication();
        }

        /// <summary>
        /// Only controllers currently answering get their indexes rewritten;
        /// updateIndexesInController itself decides whether a rewrite is due.
        /// </summary>
        private void updateIndexesInControllers()
        {
            _controllers.ForEach(
                controller =>
                    {
                        if (controller.State == LinkState.LINK_SET)
                        {
                            updateIndexesInController(controller);
                        }
                    });
        }

        /// <summary>
        /// Polls every controller once per pass. A lost controller is skipped until
        /// ReconnectTimeout has elapsed since LinkLostDt. For example, with 30000 ms, one lost at 0
        /// s is skipped at 20 s and tried once at 31 s. Math.Abs makes the skip window symmetric if
        /// the clock moves backwards.
        /// </summary>
        private void readEventsAndUpdateStates()
        {
            foreach (var controller in _controllers)
            {
                if (controller.State == LinkState.LINK_LOST
                    && Math.Abs((controller.LinkLostDt - DateTime.Now).TotalMilliseconds) < ReconnectTimeout)
                {
                    continue;
                }

                var connected = false;
                // A lost controller gets a single try, so a dead address does not hold up the loop
                // for the full ReadPacketAttempts.
                var attempts = controller.State == LinkState.LINK_LOST ? 1 : ReadPacketAttempts;
                for (var attempt = 0; attempt < attempts; attempt++)
                {
                    connected = readEvent(controller);
                    if (connected)
                    {
                        break;
                    }

                    Program.Log.InfoFormat("Failed attempt number {0} to read event from controller {1}", attempt + 1, controller);
                }

                // A controller coming back from LINK_LOST or UNKNOWN gets its clock set before
                // being marked LINK_SET. If setting the time fails, it stays lost.
                if (connected && controller.State != LinkState.LINK_SET)
                {
                    connected = sendTimeToController(controller);
                }

                controller.UpdateState(connected ? LinkState.LINK_SET : LinkState.LINK_LOST,
                                       controller.PowerSupply, controller.Tamper, controller.Fire, controller.Locked, false);
            }
        }
        
        /// <summary>
        /// Reads at most one log record per call. It requests the log and treats a reply whose
        /// Command[1] is 0x22 as an empty log. Otherwise it marks the log as read, and only after
        /// that succeeds does it parse the saved reply. Any exception counts as a failed attempt.
        /// </summary>
        private bool readEvent(Controller controller)
        {
            try
            {
                var logRequestPacket = new ReadLogPacket(controller.Address);

                writePacket(controller, logRequestPacket);

                var recievedPacket = readResponse(logRequestPacket);
                if (recievedPacket == null)
                {
                    Program.Log.InfoFormat("Failed to read log packet. Controller: {0}", controller.Address);

                    Program.Log.DebugFormat("Failed request: {0}", logRequestPacket.ToString());
                    Program.Log.DebugFormat("Failed request bytes {0}", logRequestPacket.GetBytesAsString());

                    return false;
                }

                if (recievedPacket.Command[1] == 0x22)
                {
                    // No events
                    return true;
                }

                // The reply is kept under a second name because recievedPacket is reused for the
                // mark-as-read reply.
                var eventPacket = recievedPacket;

                // Отмечаем события прочитанными
                var logAsReadRequestPacket = new MarkLogAsReadPacket(controller.Address);
                writePacket(controller, logAsReadRequestPacket);
                recievedPacket = readResponse(logAsReadRequestPacket);
                if (recievedPacket == null)
                {
                    Program.Log.InfoFormat("Failed to mark log as read. Controller: {0}", controller.Address);
                    // Если не получилось отметить события прочитанными, то игнорируем их
                    return false;
                }

                // A startIdx of -1 shifts every record offset down by one within Command.
                parseEvent(eventPacket, controller, -1);
            }
            catch (Exception e)
            {
                Program.Log.InfoFormat("Failed to read event from controller {0}. Exception: {1}", controller, e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs every queued message before polling continues. An exception from one handler is
        /// logged and reported as CMD_FAIL for that message only, and the remaining messages still
        /// run. Source types not listed are dropped without a reply.
        /// </summary>
        private void executeCommand()
        {
            Msg react;
            while (_reacts.TryDequeue(out react))
            {
                try
                {
                    switch (react.SourceType)
                    {
                        case "NODER_EW2":
                            handleNoderEw2React(react);
                            break;
                        case "NODER_EW2_CONTROLLER":
                            handleControllerReact(react);
                            break;
                        case "NODER_EW2_READER":
                            handleReaderReact(react);
                            break;
                        case "NODER_EW2_OUTPUT":
                            handleOutputReact(react);
                            break;
                    }
                }
                catch (Exception e)
                {
                    Program.Log.InfoFormat("Failed to execute command. Msg: {0} Exception: {1}", react, e);
                    sendCmdFailEvent(react);
                }
            }
        }

        /// <summary>
        /// Lifecycle actions are handled whatever the link state and send no CMD result. Any other
        /// action is first passed to SprParser as a possible directory update, then fails if the
        /// link is down. Only FIND_CONTROLLERS and SEND_TIME produce a result; other actions leave
        /// res null, so nothing is reported.
        /// </summary>
        private void handleNoderEw2React(Msg react)
        {
            switch (react.Action)
            {
                case "INIT":
                    // The directory is parsed first. _params is assigned before startCommunication
                    // because that method reads its connection settings from _params.
                    initializeSprParser(react);
                    _params = react;
                    startCommunication();
                    _cardParser = BaseParser.Create(react.GetParamAsInt32("_card_format"));
                    return;
                case "SET_PARAMS":
                    // The channel is closed before the new parameters are stored, so a change of
                    // connection type or port takes effect on the reopen below.
                    stopCommunication();
                    _params = react;
                    _cardParser = BaseParser.Create(react.GetParamAsInt32("_card_format"));
                    startCommunication();
                    return;
                case "DELETE":
                    stopCommunication();
                    return;
                case "DISABLE_OBJ":
                    // Forgets all controllers and ends the worker loop after this pass; the loop
                    // exit closes the channel.
                    _controllers.Clear();
                    _stopThread = true;
                    return;
                default:
                    SprParser.Get().OnDynamic(react, _messageHandler.Value.MessageSender);

                    if (_state != LinkState.LINK_SET)
                    {
                        sendCmdFailEvent(react);
                        return;
                    }

                    break;
            }

            bool? res = null;

            switch (react.Action)
            {
                case "FIND_CONTROLLERS":
                    res = sync(react);
                    break;
                case "SEND_TIME":
                    res = SyncTimeInAllControllers();
                    break;
            }

            sendCommandResult(react, res);
        }

        /// <summary>
        /// Tries every controller even after a failure. The result is true only if all succeed, and
        /// true for an empty list. For example, with three controllers where the second fails, res
        /// becomes false and stays false.
        /// </summary>
        private bool? SyncTimeInAllControllers()
        {
            bool? res = true;
            foreach (var controller in _controllers)
            {
                res = sendTimeToController(controller) ? res : false;
            }

            return res;
        }

        /// <summary>
        /// A null result sends nothing. Actions that report nothing, such as UPDATE_INDEX, rely on
        /// this.
        /// </summary>
        private void sendCommandResult(Msg react, bool? result)
        {
            if (result.HasValue)
            {
                if (result.Value)
                {
                    sendCmdDoneEvent(react);
                }
                else
                {
                    sendCmdFailEvent(react);
                }
            }
        }

        /// <summary>
        /// Pings each address from start to end, waiting up to the message's timeout for each
        /// reply. Ping packets carry sequence 0 because no Controller exists yet to supply one. For
        /// every responding address not already known, it turns async mode off and asks for a
        /// controller, two readers and four outputs to be created. It returns false on the first
        /// async failure, and later addresses are not processed.
        /// </summary>
        private bool sync(Msg msg)
        {
            sendCmdStartEvent(msg);

            var availControllers = new List<int>();

            var start = msg.GetParamAsByte("start");
            var end = msg.GetParamAsInt32("end");
            var timeout = msg.GetParamAsInt32("timeout");

            // start is a byte, but the counter is an int, so an end of 255 does not wrap it.
            for (int i = start; i <= end; i++)
            {
                var ping = new PingPacket((byte)i);
                writePacket(0, ping);
                var recievedPacket = readResponse(ping, timeout);
                if (recievedPacket != null)
                {
                    availControllers.Add(i);
                }
            }

            // This method only sends create messages. A controller joins _controllers later, when
            // a NODER_EW2_CONTROLLER INIT is handled in handleControllerReact.
            foreach (var address in availControllers)
            {
                if (_controllers.Find(c => c.Address == address) == null)
                {
                    // Turn off async mode
                    var packet = new AsyncModePacket((byte)address, 0, 0, 0, 0, 0);

                    // Sequence 1 is used because the controller has no sequence counter of its own
                    // yet.
                    writePacket(1, packet);
                    var recievedPacket = readResponse(packet);
                    if (recievedPacket == null)
                    {
                        Program.Log.InfoFormat("Could not turn off async mode for the controller. Controller address: {0}", address);
                        return false;
                    }

                    // Create Controller
                    var controllerId = string.Format("{0}.{1}", _params.SourceId, address);
                    // These defaults become the controller parameters that sendCfg later reads
                    // back by the same keys.
                    var createControllerMsg = CoreMessageHelper.GetCreateObjectMessage(
                        "NODER_EW2_CONTROLLER",
                        controllerId,
                        _params.SourceId,
                        new Dictionary<string, object>
                        {
                            {"_address", address},
                            {"_delay_time", 5},
                            {"_0x304041", 0xCF},
                            {"_0x304043_6_7", 0},
                            {"_0x304045_0_1", 0},
                            {"_0x30404C", 0xF6},
                            {"_0x30404D", 0x37},
                            {"_0x30404E", 0x5A},
                            {"_0x30404F", 0x96},
                            {"_0x30405B_0_3_5", 0x23},
                        });

                    _messageHandler.SendEvent(createControllerMsg);

                    // Create Readers
                    for (var i = 1; i <= 2; i++)
                    {
                        var readerId = string.Format("{0}.{1}", controllerId, i);
                        // Reader defaults differ by reader number where the values are written per
                        // reader. For example, _0x304035 is 10 for reader 1 and 50 for reader 2.
                        var createReaderMsg = CoreMessageHelper.GetCreateObjectMessage(
                            "NODER_EW2_READER",
                            readerId,
                            controllerId,
                            new Dictionary<string, object>
                                {
                                    {"_number", i},
                                    {"_0x304033", i == 1 ? 0x01 : 0x02},
                                    {"_0x304035", i == 1 ? 0x0A : 0x32},
                                    {"_0x30400C", i == 1 ? 0x01 : 0x03},
                                    {"_0x304016", i == 1 ? 0x02 : 0x04},
                                    {"_0x304043_0_2_4", i == 1 ? 0x05 : 0x04},
                                    {"_0x304044_4_6", 0},
                                    {"_0x304045_2_6", 0},
                                    {"_0x304050", 0x0A},
                                    {"_0x304051", 0x96},
                                    {"_0x30405A", 1},
                                    {"_0x3040BD", i == 1 ? 1 : 3},
                                    {"_0x3040C7", i == 1 ? 2 : 4},
                                    {"_0x304039", i == 1 ? 0xF : 0x00},
                                    {"_0x30403D", 0x5},
                                });
                        _messageHandler.SendEvent(createReaderMsg);
                    }

                    // Create Outputs
                    for (var i = 1; i <= 4; i++)
                    {
                        var outputId = string.Format("{0}.{1}", controllerId, i);
                        // Each output starts with all three timing parameters at 1.
                        // changeOutputState subtracts 1 from each, so the values written are 0.
                        var createOutputMsg = CoreMessageHelper.GetCreateObjectMessage(
                            "NODER_EW2_OUTPUT",
                            outputId,
                            controllerId,
                            new Dictionary<string, object>
                                {
                                    {"_number", i},
                                    {"_t0", 1},
                                    {"_t1", 1},
                                    {"_t2", 1},
                                });
                        _messageHandler.SendEvent(createOutputMsg);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Loads the named directory sections and subscribes this instance to directory change
        /// events. The handlers below run whenever SprParser raises them.
        /// </summary>
        private void initializeSprParser(Msg msg)
        {
            SprParser.Get().ParseSPRConfig(msg, "time_zones", "access_levels", "accounts", "departments", "holidays");
            SprParser.Get().OnUserDynamic += onUserDynamic;
            SprParser.Get().OnTimeZoneDynamic += onTimeZoneDynamic;
            SprParser.Get().OnLevelDynamic += onLevelDynamic;
            SprParser.Get().OnHolidaysDynamic += onHolidaysDynamic;
        }

        /// <summary>
        /// Sends the local clock of this host. Success means only that a reply with the matching
        /// address and sequence arrived. The debug line is logged whether or not it did.
        /// </summary>
        private bool sendTimeToController(Controller controller)
        {
            var setTimePacket = new SetTimePacket(controller.Address, DateTime.Now);

            writePacket(controller, setTimePacket);

            var packet = readResponse(setTimePacket);

            Program.Log.DebugFormat("Time synchronized in controller {0} ({1})", controller.Name, controller.IntellectId);

            return packet != null;
        }

        /// <summary>
        /// Runs on the worker thread at the end of each linked pass. _lastUpdateTime moves forward
        /// even after a failed sync, so a failure is retried only after another eight hours.
        /// </summary>
        public void UpdateDateTimeIfNeeded()
        {
            if ((DateTime.Now - _lastUpdateTime).TotalHours > TIME_UPDATE_INTERVAL_IN_HOURS)
            {
                if (SyncTimeInAllControllers() == true)
                {
                    Program.Log.Info("Time updated in silent mode.");
                }
                else
                {
                    Program.Log.Warn("Failed to update time in silent mode.");
                }

                _lastUpdateTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Takes a fresh sequence number from the controller unless genNewId is false.
        /// writeBytesInMemory passes false so every retry of one write reuses the same sequence,
        /// and a late reply to an earlier try still matches.
        /// </summary>
        private void writePacket(Controller controller, Packet packet, bool genNewId = true)
        {
            if (genNewId)
            {
                packet.Seq = controller.GetNewSeq();
            }

            var data = packet.GetBytes();
            _comChannel.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Used when there is no Controller object to supply a sequence number, as during bus
        /// discovery.
        /// </summary>
        private void writePacket(byte seq, Packet packet)
        {
            packet.Seq = seq;
            var data = packet.GetBytes();
            _comChannel.Write(data, 0, data.Length);
        }

        /// <summary>
        /// INIT, SET_PARAMS, DELETE and DISABLE_OBJ are handled whatever the link state and report
        /// nothing. Commands then fail at once if the link is down. Unknown actions and
        /// UPDATE_INDEX leave res null, so no result event is sent.
        /// </summary>
        private void handleControllerReact(Msg react)
        {
            switch (react.Action)
            {
                case "INIT":
                    var newController = new Controller(react, _messageHandler);
                    _controllers.Add(newController);
                    // A new controller starts as UNKNOWN, so the next poll treats it as
                    // reconnecting and sets its clock.
                    newController.UpdateState(LinkState.UNKNOWN, newController.PowerSupply, newController.Tamper, newController.Fire, newController.Locked, true);
                    return;
                case "SET_PARAMS":
                    var foundController = findControllerById(react.SourceId);
                    if (foundController == null)
                    {
                        Program.Log.WarnFormat("Controller wasn't found. Controller id: {0}", react.SourceId);
                        return;
                    }

                    foundController.Parameters = react;
                    // Resetting to UNKNOWN makes the next successful poll resend the time, as for
                    // a new controller.
                    foundController.UpdateState(LinkState.UNKNOWN, foundController.PowerSupply, foundController.Tamper, foundController.Fire, foundController.Locked, true);
                    return;
                case "DELETE":
                case "DISABLE_OBJ":
                    _controllers.RemoveAll(c => c.IntellectId == react.SourceId);
                    return;
            }

            if (_state != LinkState.LINK_SET)
            {
                sendCmdFailEvent(react);
                return;
            }

            bool? res = null;
            switch (react.Action)
            {
                case "SEND_CFG":
                    res = sendCfg(react);
                    break;
                case "SEND_ACCOUNTS":
                    res = sendTimezonesAndAccounts(react);
                    break;
                case "REMOVE_ALL_EVENTS":
                    res = removeAllEventsFromController(react);
                    break;
                case "CLEAR_ALARMS":
                    res = clearAlarms(react);
                    break;
                case "RESTART":
                    res = restartController(react);
                    break;
                case "UPDATE_APPLICATION":
                    res = updateApplication(react);
                    break;
                case "UPDATE_INDEX":
                    var controller = findControllerById(react.SourceId);
                    // Forced rewrite: ignores both the stale flag and the minimum interval.
                    updateIndexesInController(controller, true);
                    break;
                case "SEND_TIME":
                    var contr = findControllerById(react.SourceId);
                    res = sendTimeToController(contr);
                    break;
            }

            sendCommandResult(react, res);
        }

        /// <summary>
        /// Sends CMD_START, then decodes the base64 image and rejects empty or oversized ones. It
        /// clears the flash with the longer timeout, writes the image in chunks starting at
        /// 0x400000, and finally writes 0x80 to 0x20FF00. Each step runs only if the one before
        /// succeeded. Invalid base64 makes Convert throw, which executeCommand reports as CMD_FAIL.
        /// </summary>
        private bool updateApplication(Msg msg)
        {
            sendCmdStartEvent(msg);

            var applicationBytes = Convert.FromBase64String(msg.GetParam("data"));
            if (applicationBytes.Length == 0 || applicationBytes.Length > FIRMWARE_MAX_LENGTH)
            {
                Program.Log.InfoFormat("Failed to update application. Bad application length: {0}", applicationBytes.Length);
                return false;
            }

            var controller = findControllerById(msg.SourceId);

            if (!writeBytesInMemory(controller, 0x20FE00, new byte[] { 0x21, 0x43, 0xF3, 0xA5 }, CLEAR_FLASH_TIMEOUT_MS))
            {
                Program.Log.InfoFormat("Failed to clear FLASH. Controller: {0}", controller);
                return false;
            }

            if (!writeBlob(controller, 0x400000, applicationBytes))
            {
                return false;
            }

            if(!writeByteInMemory(controller, 0x20FF00, 0x80))
            {
                Program.Log.InfoFormat("Failed to restart application. Controller: {0}", controller);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Splits data into memory writes at consecutive addresses. Bytes 0xE1 to 0xE4 count twice
        /// toward the chunk budget (0xE1 and 0xE2 are the frame start and end bytes that
        /// readPackets scans for). A chunk is sent when its weighted length reaches BUFFER_SIZE - 1
        /// = 135, or at the last byte.
        /// </summary>
        private bool writeBlob(Controller controller, int address, byte[] data)
        {
            const int BUFFER_SIZE = 8 * 16 + 8;

            var currLength = 0;
            var buffer = new List<byte>(BUFFER_SIZE);
            for (var i = 0; i < data.Length; i++)
            {
                buffer.Add(data[i]);

                switch (data[i])
                {
                    case 0xE1:
                    case 0xE2:
                    case 0xE3:
                    case 0xE4:
                        currLength += 2;
                        break;
                    default:
                        currLength++;
                        break;
                }
                
                // For example, 200 plain bytes go out as 135 bytes at address and 65 at address +
                // 135, while 200 bytes of 0xE1 reach the limit after 68 bytes. Empty data sends
                // nothing and returns true.
                if (currLength >= BUFFER_SIZE - 1 || i == data.Length - 1)
                {
                    if (!writeBytesInMemory(controller, address, buffer.ToArray()))
                    {
                        Program.Log.InfoFormat("Failed to write chunk of data. Controller: {0} Memory address: {1:X}", controller, address);
                        return false;
                    }
                    // The address advances by the raw byte count, not by the weighted length.
                    address += buffer.Count;

                    currLength = 0;
                    buffer.Clear();
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false for an unknown controller. After a successful restart it clears the
        /// controller's power, tamper, fire and locked flags, and each reader's burglary, hold,
        /// tamper and unlocked flags.
        /// </summary>
        private bool restartController(Msg msg)
        {
            var controller = findControllerById(msg.SourceId);

            if(controller == null)
            {
                return false;
            }

            var res = restartController(controller);
            if (res)
            {
                controller.UpdateState(controller.State, false, false, false, false, false);
                controller.Children.ForEach(
                    child =>
                        {
                            if (child.IntellectType == "NODER_EW2_READER")
                            {
                                var reader = (Reader) child;
                                reader.Burglary = false;
                                reader.Hold = false;
                                reader.Tamper = false;
                                reader.Unlocked = false;
                            }
                        });
            }

            return res;
        }

        /// <summary>
        /// Restart is a single write of 1 to 0x304000, retried like any memory write.
        /// </summary>
        private bool restartController(Controller controller)
        {
            return writeByteInMemory(controller, 0x304000, 1);
        }

        /// <summary>
        /// Changes only the local state and writes nothing to the device. UpdateState is called
        /// only when some flag is set, so an already clear controller sends no state event. Returns
        /// true for any known controller.
        /// </summary>
        private bool clearAlarms(Msg msg)
        {
            var controller = findControllerById(msg.SourceId);
            if (controller == null)
            {
                return false;
            }
             
            if (controller.PowerSupply || controller.Tamper || controller.Fire || controller.Locked)
            {
                controller.UpdateState(controller.State, false, false, false, false, false);
            }

            return true;
        }

        /// <summary>
        /// Waits 15 seconds both for the whole reply and for each frame, far longer than the
        /// defaults.
        /// </summary>
        private bool removeAllEventsFromController(Msg msg)
        {
            var controller = findControllerById(msg.SourceId);
            if (controller == null)
            {
                return false;
            }

            var packet = new RemoveAllEventsPacket(controller.Address);
            writePacket(controller, packet);

            var recievedPacket = readResponse(packet, 15000, 15000);

            return recievedPacket != null;
        }

        /// <summary>
        /// Sends one write packet up to ReadPacketAttempts times, with the sequence number fixed
        /// before the loop. A missing reply or a ChannelException counts as one failed try. Any
        /// other exception propagates. With defaults, the worst case is about 3 × 2000 ms of
        /// waiting before false.
        /// </summary>
        private bool writeBytesInMemory(Controller controller, int memoryAddress, byte[] arr, int readTimeout, int readPacketTimeout)
        {
            var writePacket = new WriteInMemoryPacket(controller.Address, memoryAddress, arr);
            writePacket.Seq = controller.GetNewSeq();

            for (var attempt = 0; attempt < ReadPacketAttempts; attempt++)
            {
                try
                {
                    this.writePacket(controller, writePacket, false);

                    var recievedPacket = readResponse(writePacket, readTimeout, readPacketTimeout);
                    if (recievedPacket == null)
                    {
                        Program.Log.InfoFormat("Attempt {0} failed. Controller: {1} Address: {2}", attempt, controller, memoryAddress);
                        continue;
                    }

                    return true;
                }
                catch (ChannelException)
                {
                    Program.Log.InfoFormat("Attempt {0} failed.", attempt);
                    continue;
                }
            }

            return false;
        }

        /// <summary>
        /// Convenience form for a single byte with default timeouts.
        /// </summary>
        private bool writeByteInMemory(Controller controller, int memoryAddress, byte val)
        {
            return writeBytesInMemory(controller, memoryAddress, new []{val});
        }

        /// <summary>
        /// Custom reply timeout with the default per-frame timeout.
        /// </summary>
        private bool writeBytesInMemory(Controller controller, int memoryAddress, byte[] arr, int readTimeout)
        {
            return writeBytesInMemory(controller, memoryAddress, arr, readTimeout, ReadPacketTimeout);
        }

        /// <summary>
        /// Default timeouts for both the reply and each frame.
        /// </summary>
        private bool writeBytesInMemory(Controller controller, int memoryAddress, byte[] arr)
        {
            return writeBytesInMemory(controller, memoryAddress, arr, ReadResponseTimeout, ReadPacketTimeout);
        }

        /// <summary>
        /// Writes one parameter of both readers side by side, and fails if either reader is
        /// missing. Each value is split little-endian into paramLength bytes, with reader i at
        /// memoryAddress + (i - 1) * paramLength. For example, _0x304035 of 10 and 50 with length 2
        /// becomes 0A 00 at 0x304035 and 32 00 at 0x304037. Higher bytes beyond paramLength are
        /// dropped.
        /// </summary>
        private bool writeReadersParams(Controller controller, int memoryAddress, string paramName, int paramLength)
        {
            for (var i = 1; i <= 2; i++)
            {
                var reader = findChildByNumber<Reader>(controller, i);
                if (reader == null)
                {
                    return false;
                }

                var param = reader.Parameters.GetParamAsInt32(paramName);
                var arr = new byte[paramLength];
                for (var k = 0; k < paramLength; k++)
                {
                    arr[k] = (byte)((param >> 8 * k) & 0xFF);
                }

                if (!writeBytesInMemory(controller, memoryAddress + (i - 1) * paramLength, arr))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sends CMD_START, turns async mode off, then writes controller and reader settings one
        /// memory write at a time. Both readers must exist; otherwise an error message is sent. The
        /// first failed write stops the sequence, and later settings are not written. The command's
        /// result is that of the closing restart.
        /// </summary>
        private bool sendCfg(Msg msg)
        {
            sendCmdStartEvent(msg);

            var controller = findControllerById(msg.SourceId);

            // Turn off async mode
            var packet = new AsyncModePacket(controller.Address, 0, 0, 0, 0, 0);

            writePacket(controller, packet);
            var recievedPacket = readResponse(packet);
            if (recievedPacket == null)
            {
                Program.Log.InfoFormat("Could not turn off async mode for the controller. Controller:", controller);
                return false;
            }

            var reader1 = findChildByNumber<Reader>(controller, 1);
            var reader2 = findChildByNumber<Reader>(controller, 2);

            if (reader1 == null || reader2 == null)
            {
                Program.Log.Warn("Failed to send cfg. Reader wasn't found.");
                sendErrorMessage("Failed to send configuration. Reader wasn't found. Both readers has to be added to hardware tree.");

                return false;
            }

            if (!writeByteInMemory(
                controller,
                0x200200,
                controller.Parameters.GetParamAsByte("_delay_time")))
            {
                return false;
            }

            if (!writeByteInMemory(
                controller,
                0x304030,
                _cardParser.GetBitsCount()))
            {
                return false;
            }

            if (!writeByteInMemory(
                controller,
                0x304041,
                controller.Parameters.GetParamAsByte("_0x304041")))
            {
                return false;
            }
            
            // Controller value goes to bits 6 and 7, reader 1's value is ORed in unshifted, and
            // reader 2's is shifted left by one. With the discovery defaults 0, 5 and 4, that is
            // 0x05 | 0x08 = 0x0D.
            var param = controller.Parameters.GetParamAsByte("_0x304043_6_7") << 6;
            param |= reader1.Parameters.GetParamAsByte("_0x304043_0_2_4");
            param |= reader2.Parameters.GetParamAsByte("_0x304043_0_2_4") << 1;
            if (!writeByteInMemory(
                controller,
                0x304043,
                (byte)param))
            {
                return false;
            }

            // Controller value unshifted, reader 1's shifted left by one, reader 2's unshifted.
            // For example, 1, 2 and 8 give 0x01 | 0x04 | 0x08 = 0x0D.
            param = controller.Parameters.GetParamAsByte("_0x304045_0_1");
            param |= reader1.Parameters.GetParamAsByte("_0x304045_2_6") << 1;
            param |= reader2.Parameters.GetParamAsByte("_0x304045_2_6");
            if (!writeByteInMemory(
                controller,
                0x304045,
                (byte)param))
            {
                return false;
            }

            if (!writeByteInMemory(
                controller,
                0x304047,
                _cardParser.Get304047Byte()))
            {
                return false;
            }

            if (!writeByteInMemory(controller, 0x30404C, controller.Parameters.GetParamAsByte("_0x30404C"))
                || !writeByteInMemory(controller, 0x30404D, controller.Parameters.GetParamAsByte("_0x30404D"))
                || !writeByteInMemory(controller, 0x30404E, controller.Parameters.GetParamAsByte("_0x30404E"))
                || !writeByteInMemory(controller, 0x30404F, controller.Parameters.GetParamAsByte("_0x30404F")))
            {
                return false;
            }


            if(!writeByteInMemory(
                controller,
                0x30405B,
                controller.Parameters.GetParamAsByte("_0x30405B_0_3_5")))
            {
                return false;
            }

            if (!writeReadersParams(controller, 0x304033, "_0x304033", 1)
                || !writeReadersParams(controller, 0x304035, "_0x304035", 2)
                || !writeReadersParams(controller, 0x30400C, "_0x30400C", 1)
                || !writeReadersParams(controller, 0x304016, "_0x304016", 1))
            {
                return false;
            }

            // Reader 1's value shifted left by one plus reader 2's value. For example, 1 and 1
            // give 3; the discovery defaults of 0 give 0.
            param = reader1.Parameters.GetParamAsByte("_0x304044_4_6") << 1;
            param += reader2.Parameters.GetParamAsByte("_0x304044_4_6");
            if(!writeByteInMemory(
                controller,
                0x304044,
                (byte) param))
            {
                return false;
            }

            // Reader 1's two values go to 0x304050 and 0x304051, and reader 2's values under the
            // same keys go to 0x304052 and 0x304053.
            if(!writeByteInMemory(
                controller,
                0x304050,
                reader1.Parameters.GetParamAsByte("_0x304050"))
                || !writeByteInMemory(controller, 0x304051, reader1.Parameters.GetParamAsByte("_0x304051"))
                || !writeByteInMemory(controller, 0x304052, reader2.Parameters.GetParamAsByte("_0x304050"))
                || !writeByteInMemory(controller, 0x304053, reader2.Parameters.GetParamAsByte("_0x304051")))
            {
                return false;
            }

            // Reader 1's value goes to bit 7 and reader 2's to bit 6. With both at the discovery
            // default of 1, the byte is 0x80 + 0x40 = 0xC0.
            param = reader1.Parameters.GetParamAsByte("_0x30405A") << 7;
            param += reader2.Parameters.GetParamAsByte("_0x30405A") << 6;
            if (!writeByteInMemory(
                controller,
                0x30405A,
                (byte) param))
            {
                return false;
            }

            if (!writeReadersParams(controller, 0x3040BD, "_0x3040BD", 1)
                || !writeReadersParams(controller, 0x3040C7, "_0x3040C7", 1)
                || !writeReadersParams(controller, 0x304039, "_0x304039", 2)
                || !writeReadersParams(controller, 0x30403D, "_0x30403D", 2))
            {
                return false;
            }

            // Each of the four inputs has a four-byte pattern at 0x304020 + 4 * (n - 1). Setting
            // the invert flag swaps the two halves of the pattern: 00 7F 80 FF becomes 80 FF 00
            // 7F.
            var data = controller.Parameters.GetParamAsBool("_invert_input_1")? new byte[] { 0x80, 0xFF, 0x00, 0x7F } : new byte[] { 0x00, 0x7F, 0x80, 0xFF };
            if (!writeByteInMemory(controller, 0x304020, data[0])
                || !writeByteInMemory(controller, 0x304020 + 1, data[1])
                || !writeByteInMemory(controller, 0x304020 + 2, data[2])
                || !writeByteInMemory(controller, 0x304020 + 3, data[3]))
            {
                return false;
            }

            data = controller.Parameters.GetParamAsBool("_invert_input_2") ? new byte[] { 0x80, 0xFF, 0x00, 0x7F } : new byte[] { 0x00, 0x7F, 0x80, 0xFF };
            if (!writeByteInMemory(controller, 0x304020 + 4, data[0])
                || !writeByteInMemory(controller, 0x304020 + 5, data[1])
                || !writeByteInMemory(controller, 0x304020 + 6, data[2])
                || !writeByteInMemory(controller, 0x304020 + 7, data[3]))
            {
                return false;
            }

            data = controller.Parameters.GetParamAsBool("_invert_input_3") ? new byte[] { 0x80, 0xFF, 0x00, 0x7F } : new byte[] { 0x00, 0x7F, 0x80, 0xFF };
            if (!writeByteInMemory(controller, 0x304020 + 8, data[0])
                || !writeByteInMemory(controller, 0x304020 + 9, data[1])
                || !writeByteInMemory(controller, 0x304020 + 10, data[2])
                || !writeByteInMemory(controller, 0x304020 + 11, data[3]))
            {
                return false;
            }

            data = controller.Parameters.GetParamAsBool("_invert_input_4") ? new byte[] { 0x80, 0xFF, 0x00, 0x7F } : new byte[] { 0x00, 0x7F, 0x80, 0xFF };
            if (!writeByteInMemory(controller, 0x304020 + 12, data[0])
                || !writeByteInMemory(controller, 0x304020 + 13, data[1])
                || !writeByteInMemory(controller, 0x304020 + 14, data[2])
                || !writeByteInMemory(controller, 0x304020 + 15, data[3]))
            {
                return false;
            }

            return restartController(controller);
        }

        /// <summary>
        /// Lifecycle actions go to the shared child handler. Commands need the link up. The door
        /// actions write mode values 160, 176 and 192 (0xA0, 0xB0, 0xC0). A reader id not found
        /// under any controller leaves res null, so nothing is reported.
        /// </summary>
        private void handleReaderReact(Msg react)
        {
            if (handleStandartBaseChildReacts<Reader>(react))
            {
                return;
            }
            
            if (_state != LinkState.LINK_SET)
            {
                sendCmdFailEvent(react);
                return;
            }

            bool? res = null;
            Controller controller;
            Reader reader;
            if (findChildById<Reader>(react.SourceId, out controller, out reader))
            {
                switch (react.Action)
                {
                   case "OPEN_ONCE":
                        res = changeDoorMode(controller, reader, 160);
                        break;
                   case "OPEN":
                        res = changeDoorMode(controller, reader, 176);
                        break;
                   case "CLOSE":
                        res = changeDoorMode(controller, reader, 192);
                        break;
                   case "CLEAR_ALARM":
                        res = clearAlarm(reader);
                        break;
                }
            }

            sendCommandResult(react, res);
        }
        
        /// <summary>
        /// Returns true for INIT, SET_PARAMS and DELETE even when a lookup fails and only a log
        /// line is written, so callers never treat those as commands. INIT attaches a new T to the
        /// controller named by parent_id. SET_PARAMS searches every controller for the id. DELETE
        /// removes matching children of type T from parent_id's list only. Any other action returns
        /// false.
        /// </summary>
        private bool handleStandartBaseChildReacts<T>(Msg react) where T : BaseChild, new()
        {
            switch (react.Action)
            {
                case "INIT":
                    Controller controller;
                    if ((controller = findControllerById(react.GetParam("parent_id"))) == null)
                    {
                        Program.Log.ErrorFormat("Parent controller isn't found. Id: {0}", react.GetParam("parent_id"));
                        return true;
                    }

                    var reader = new T();
                    reader.MessageSender = _messageHandler.Value.MessageSender;
                    reader.Parameters = react;
                    controller.Children.Add(reader);
                    // A new or reconfigured child starts in UNKNOWN.
                    reader.UpdateState(LinkState.UNKNOWN, true);

                    return true;
                case "SET_PARAMS":
                    Controller cont;
                    T rdr;
                    if (!findChildById<T>(react.SourceId, out cont, out rdr))
                    {
                        Program.Log.WarnFormat("Child wasn't found. Child type: {0} id: {1}", react.SourceType, react.SourceId);
                        return true;
                    }

                    rdr.Parameters = react;
                    rdr.UpdateState(LinkState.UNKNOWN, true);

                    return true;
                case "DELETE":
                    Controller controllerTmp;
                    if ((controllerTmp = findControllerById(react.GetParam("parent_id"))) == null)
                    {
                        Program.Log.ErrorFormat("Parent controller isn't found. Id: {0}", react.GetParam("parent_id"));
                        return true;
                    }

                    controllerTmp.Children.RemoveAll(r => r.IntellectId == react.SourceId && r is T);
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Output commands: ON and OFF set the output permanently, ON_ONCE and ON_PERIOD program
        /// the timed slot with the once flag set or cleared. As with readers, an unknown output id
        /// reports nothing.
        /// </summary>
        private void handleOutputReact(Msg react)
        {
            if (handleStandartBaseChildReacts<Output>(react))
            {
                return;
            }
            
            if (_state != LinkState.LINK_SET)
            {
                sendCmdFailEvent(react);
                return;
            }

            bool? res = null;
            Controller controller;
            Output output;
            if (findChildById(react.SourceId, out controller, out output))
            {
                switch (react.Action)
                {
                    case "ON":
                        res = changeOutputStatePermanently(controller, output, true);
                        break;
                    case "OFF":
                        res = changeOutputStatePermanently(controller, output, false);
                        break;
                    case "ON_ONCE":
                        res = changeOutputState(controller, output, true);
                        break;
                    case "ON_PERIOD":
                        res = changeOutputState(controller, output, false);
                        break;
                }
            }

            sendCommandResult(react, res);
        }

        /// <summary>
        /// Each output n has a 32-byte slot at 0x203800 + (n - 1) * 32. A 13-byte body goes from
        /// slot + 1: 0x00, three groups of 0x09 followed by t - 1 as ByteUtils.GetLowHighBytes
        /// returns it, the once flag, 0x00, then 0x80 + n - 1. For output 2, the body starts at
        /// 0x203821.
        /// </summary>
        private bool changeOutputState(Controller controller, Output output, bool once)
        {
            var t0 = output.Parameters.GetParamAsInt32("_t0") - 1;
            var t1 = output.Parameters.GetParamAsInt32("_t1") - 1;
            var t2 = output.Parameters.GetParamAsInt32("_t2") - 1;

            var data = new List<byte>();
            data.Add(0x00);
            data.Add(0x09);
            data.AddRange(ByteUtils.GetLowHighBytes(t0));
            data.Add(0x09);
            data.AddRange(ByteUtils.GetLowHighBytes(t1));
            data.Add(0x09);
            data.AddRange(ByteUtils.GetLowHighBytes(t2));
            data.Add(once ? (byte)0x01 : (byte)0x00);
            data.Add(0x00);
            data.Add((byte)(0x80 + output.Number - 1));

            if (!writeBytesInMemory(controller, 0x203800 + (output.Number - 1) * 32 + 1, data.ToArray()))
            {
                return false;
            }

            // The slot's first byte is written last, and only after the body write succeeded.
            return writeByteInMemory(controller, 0x203800 + (output.Number - 1) * 32, 0x80 + 2);
        }

        /// <summary>
        /// Clears the byte at slot + 1, then reads the byte at 0x203100, sets or clears bit n - 1
        /// in it, and writes it back. For example, reading 0x05 and switching output 2 on sets bit
        /// 1 and writes 0x07.
        /// </summary>
        private bool changeOutputStatePermanently(Controller controller, Output output, bool on)
        {
            if (!writeByteInMemory(controller, 0x203800 + (output.Number - 1) * 32 + 1, 0x00))
            {
                return false;
            }

            var address = 0x203100;

            var packet = new ReadFromMemoryPacket(controller.Address, address, 1);
            writePacket(controller, packet);
            var recievedPacket = readResponse(packet);

            if (recievedPacket == null)
            {
                return false;
            }

            // The read reply carries the requested byte in Command[0].
            var val = recievedPacket.Command[0];
            var res = BitUtils.SetBit(val, output.Number - 1, on);

            return writeByteInMemory(controller, address, (byte)res);
        }

        /// <summary>
        /// Reader 1's area starts at 0x3040DA and reader 2's at 0x3040DF. Five bytes are written:
        /// four zeros, then the mode value. Any other reader number returns false, which is
        /// reported as CMD_FAIL.
        /// </summary>
        private bool changeDoorMode(Controller controller, Reader reader, byte val)
        {
            int memAddr;
            switch (reader.Number)
            {
                case 1:
                    memAddr = 0x3040DA;
                    break;
                case 2:
                    memAddr = 0x3040DF;
                    break;
                default:
                    return false;
            }

            return writeBytesInMemory(controller, memAddr, new byte[] { 0x00, 0x00, 0x00, 0x00, val });
        }

        /// <summary>
        /// Changes only local flags and writes nothing to the device. Burglary and Hold are
        /// cleared; Tamper and Unlocked are left as they are. Always returns true.
        /// </summary>
        private bool clearAlarm(Reader reader)
        {
            if (reader.Burglary)
            {
                reader.Burglary = false;
            }

            if (reader.Hold)
            {
                reader.Hold = false;
            }

            return true;
        }

        /// <summary>
        /// Polls readPackets until a frame with the request's address and sequence arrives or
        /// readResponseTimeout expires. Non-matching frames are logged and dropped, not parsed as
        /// events. If one batch holds several matches, the last one is returned. The timeout is
        /// checked at the top of each round, so frames read in the last round before it expires
        /// still count.
        /// </summary>
        private Packet readResponse(Packet request, int readResponseTimeout, int readPacketTimeout)
        {
            var startTime = DateTime.Now;
            while (true)
            {
                if ((DateTime.Now - startTime).TotalMilliseconds > readResponseTimeout)
                {
                    Program.Log.InfoFormat("Failed to read response. Controller: {0}", request.Address);
                    return null;
                }

                var packets = readPackets(readPacketTimeout);
                if (packets.Count > 0)
                {
                    Packet result = null;

                    packets.ForEach(packet =>
                    {
                                        if (packet.Address == request.Address && packet.Seq == request.Seq)
                                        {
                                            result = packet;
                                        }
                                        else
                                        {
                                            Program.Log.InfoFormat("Unexpected package was received. System: {0} Packet: {1}", _params.SourceId, packet);
                                        }

                        var controller = findControllerByAddress(packet.Address);
                        if (controller == null)
                        {
                            Program.Log.InfoFormat("Packet from unknown controller was received Address: {0}", packet.Address);
                            // Игнорируем пакеты от неизвестного контроллера
                            return;
                        }
                                    });

                    if (result != null)
                    {
                        return result;
                    }
                }

                // Sleeps briefly so an idle channel does not spin the CPU.
                Thread.Sleep(1);
            }
        }

        private Packet readResponse(Packet request, int readResponseTimeout)
        {
            return readResponse(request, readResponseTimeout, ReadPacketTimeout);
        }

        private Packet readResponse(Packet request)
        {
            return readResponse(request, ReadResponseTimeout, ReadPacketTimeout);
        }

        /// <summary>
        /// Returns right away when the channel has nothing pending, so the result may be empty.
        /// Bytes before a 0xE1 start byte are skipped. Each frame is collected up to and including
        /// the first 0xE2 and handed to Packet.TryParse. A frame that stalls past readPacketTimeout
        /// is dropped, and scanning continues with the bytes that follow.
        /// </summary>
        private List<Packet> readPackets(int readPacketTimeout)
        {
            var result = new List<Packet>();
            while (true)
            {
                if (!_comChannel.SomethingToRead)
                {
                    return result;
                }

                var packet = _comChannel.ReadByte();
                if (packet != 0xE1)
                {
                    // Пропускаем байты до первого пакета
                    continue;
                }

                var data = new List<byte>();
                data.Add((byte)packet);

                var startTime = DateTime.Now;
                while (true)
                {
                    if ((DateTime.Now - startTime).TotalMilliseconds > readPacketTimeout)
                    {
                        Program.Log.InfoFormat("Packet reading is started. But failed to continue because of timeout. Count of read bytes: {0}", data.Count);
                        break;
                    }

                    if (!_comChannel.SomethingToRead)
                    {
                        Thread.Sleep(1);
                        continue;
                    }

                    var b = _comChannel.ReadByte();
            
                    data.Add((byte) b);

                    // The end byte is added to data before parsing, so TryParse always receives a
                    // buffer that begins with 0xE1 and ends with 0xE2.
                    if (b == 0xE2)
                    {
                        Packet p;
                        // Безопасный парсинг
                        if (Packet.TryParse(data.ToArray(), out p))
                        {
                            result.Add(p);
                        }
                        else
                        {
                            Program.Log.Info("Invalid packet was received");
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// First controller with this bus address, or null.
        /// </summary>
        private Controller findControllerByAddress(byte address)
        {
            return _controllers.Find(c => c.Address == address);
        }

        /// <summary>
        /// First controller with this id, or null; callers of several command handlers use the
        /// result without checking it.
        /// </summary>
        private Controller findControllerById(string controllerIntellectId)
        {
            return _controllers.Find(c => c.IntellectId == controllerIntellectId);
        }

        /// <summary>
        /// Searches the children of every controller in list order and returns the first child of
        /// type T with the id, together with its parent.
        /// </summary>
        private bool findChildById<T>(string childIntellectId, out Controller controller, out T child) where T : BaseChild
        {
            controller = null;
            child = null;
            foreach (var controllerTmp in _controllers)
            {
                child = controllerTmp.Children.Find(tmp => tmp.IntellectId == childIntellectId && tmp is T) as T;
                if (child != null)
                {
                    controller = controllerTmp;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Null when no child of type T has that number.
        /// </summary>
        private T findChildByNumber<T>(Controller controller, int number) where T : BaseChild
        {
            return (T) controller.Children.Find(c => c.Number == number && c is T);
        }

        /// <summary>
        /// Logs the message at info level before sending it.
        /// </summary>
        private void sendEvent(Msg msg)
        {
            Program.Log.Info(msg.ToString());
            _messageHandler.SendEvent(msg);
        }

        /// <summary>
        /// Builds a reply under the command's own source with a new action. param0 holds the
        /// command's action followed by MsgUtils.AddInfoFromReact's text, so a failed RESTART
        /// yields a CMD_FAIL event whose param0 begins with RESTART.
        /// </summary>
        private void sendEvent(Msg msg, String newAction)
        {
            var msgOut = new Msg(msg.SourceType, msg.SourceId, newAction);
            var info = msg.Action + MsgUtils.AddInfoFromReact(msg);
            msgOut.SetParam("param0", info);
            sendEvent(msgOut);
        }

        private void sendCmdFailEvent(Msg command)
        {
            sendEvent(command, "CMD_FAIL");
        }

        private void sendCmdDoneEvent(Msg command)
        {
            sendEvent(command, "CMD_DONE");
        }

        private void sendCmdStartEvent(Msg command)
        {
            sendEvent(command, "CMD_START");
        }

        /// <summary>
        /// Sends under the system object's own type and id.
        /// </summary>
        private void sendMessage(string action, string fmtString, params object[] parameters)
        {
            var msg = new Msg(_params.SourceType, _params.SourceId, action);
            msg.SetParam("param0", string.Format(fmtString, parameters));
            sendEvent(msg);
        }

        private void sendInfoMessage(string fmtString, params object[] parameters)
        {
            sendMessage("INFO", fmtString, parameters);
        }

        private void sendErrorMessage(string fmtString, params object[] parameters)
        {
            sendMessage("ERROR", fmtString, parameters);
        }

        /// <summary>
        /// Sends under the controller's type and id, so the text is attached to that controller
        /// rather than to the system.
        /// </summary>
        private void sendMessage(string action, Controller controller, string fmtString, params object[] parameters)
        {
            var msg = new Msg(controller.IntellectType, controller.IntellectId, action);
            msg.SetParam("param0", string.Format(fmtString, parameters));
            sendEvent(msg);
        }

        private void sendInfoMessage(Controller controller , string fmtString, params object[] parameters)
        {
            sendMessage("INFO", controller, fmtString, parameters);
        }

        private void sendErrorMessage(Controller controller, string fmtString, params object[] parameters)
        {
            sendMessage("ERROR", controller, fmtString, parameters);
        }

        /// <summary>
        /// Holiday, level and timezone changes only produce an info message; they reach controllers
        /// when SEND_ACCOUNTS writes timezones and accounts.
        /// </summary>
        private void onHolidaysDynamic(object sender, DynamicArgs<List<DateTime>> e)
        {
            sendInfoMessage(Resources.HolidaySupport);
        }

        private void onLevelDynamic(object sender, DynamicArgs<Level> e)
        {
            sendInfoMessage(Resources.AccessLevelUpdate);
        }

        private void onTimeZoneDynamic(object sender, DynamicArgs<Timezone> e)
        {
            sendInfoMessage(Resources.TimeZoneUpdated);
        }

        /// <summary>
        /// Applies one directory user change to every controller, whatever its link state. No new
        /// user means delete, old and new mean delete then create, and only a new user means
        /// create. Afterwards the card list is pushed upward and a due index rewrite runs.
        /// NeedToOverwriteAllUsersException from any of these steps switches that controller to a
        /// full account rewrite.
        /// </summary>
        private void onUserDynamic(object sender, DynamicArgs<User> e)
        {
            var beginningTime = DateTime.Now;
            foreach (var controller in _controllers)
            {
                try
                {
                    if (e.ObjNew == null)
                    {
                        // Удаление
                        if (deletePerson(controller, e.ObjOld))
                        {
                            sendInfoMessage(controller, Resources.PersonRemove, e.ObjOld.Name);
                        }
                        else
                        {
                            sendErrorMessage(controller, Resources.FailRemovePerson, e.ObjOld.Name);
                        }
                    }
                    else if (e.ObjOld != null && e.ObjNew != null)
                    {
                        // Обновление
                        if (deletePerson(controller, e.ObjOld) && createPerson(controller, e.ObjNew))
                        {
                            sendInfoMessage(controller, Resources.PersonUpdate, e.ObjOld.Name);
                        }
                        else
                        {
                            sendErrorMessage(controller, Resources.FailUpdatePerson, e.ObjNew.Name);
                        }
                    }
                    else
                    {
                        // Создание
                        if (createPerson(controller, e.ObjNew))
                        {
                            sendInfoMessage(controller, Resources.PersonCreate, e.ObjNew.Name);
                        }
                        else
                        {
                            sendErrorMessage(controller, Resources.FailCreatePerson, e.ObjNew.Name);
                        }
                    }

                    updateCardsInIntellect(controller);
                    updateIndexesInController(controller);
                }
                catch (NeedToOverwriteAllUsersException)
                {
                    sendInfoMessage(Resources.OverwriteAccounts, controller.Name);

                    if (sendAccounts(controller))
                    {
                        sendInfoMessage(Resources.AccountsRewritten, controller.Name);
                    }
                    else
                    {
                        sendErrorMessage(Resources.FailedSendAccounts, controller.Name);
                    }
                }
            }
            Program.Log.DebugFormat("onUserDynamic takes {0} ms", (DateTime.Now - beginningTime).TotalMilliseconds);
        }

        /// <summary>
        /// A user without cards writes nothing and succeeds. Otherwise it writes the rights record,
        /// reads which card area is active, and writes the cards straight into that active area. It
        /// then flags the indexes as stale. A later updateIndexesInController builds a new index in
        /// the inactive index area and switches to it.
        /// </summary>
        private bool createPerson(Controller controller, User user)
        {
            var beginningTime = DateTime.Now;

            if (user.Cards.Count == 0)
            {
                // Если карточек нет, то сразу выходим
                return true;
            }

            var personId = int.Parse(user.Id);

            if(!writeRights(controller, user))
            {
                return false;
            }

            logCreatePersonStep("writeRights", controller, user, beginningTime);

            // Активные области
            byte cardArea;
            byte indexArea;
            if (!readActiveAreas(controller, out cardArea, out indexArea))
            {
                return false;
            }

            logCreatePersonStep("readActiveAreas", controller, user, beginningTime);

            var address = getCardAreaAddress(cardArea);
            if (!writePerson(controller, user, address))
            {
                return false;
            }

            logCreatePersonStep("writePerson", controller, user, beginningTime);

            controller.Memory.NeedUpdateIndexes = true;

            return true;
        }

        private void logCreatePersonStep(string step, Controller controller, User user, DateTime beginning)
        {
            Program.Log.DebugFormat(
                "SourceId {4} controller {0} createPerson {1} after {2} {3} ms",
                controller.Address,
                user.Id,
                step,
                (DateTime.Now - beginning).TotalMilliseconds,
                _params.SourceId);
        }

        /// <summary>
        /// Both code and facility must parse as unsigned 64-bit numbers; otherwise both outputs are
        /// zero and the card is skipped by the callers.
        /// </summary>
        private bool tryParseCard(User.Card card, out ulong code, out ulong facility)
        {
            if (ulong.TryParse(card.Code, out code) && ulong.TryParse(card.Facility, out facility))
            {
                return true;
            }

            code = 0;
            facility = 0;
            return false;
        }

        /// <summary>
        /// Removes the user's cards only from the in-memory copy; nothing is written to the device
        /// here. A removed card flags the indexes as stale, so the next rewrite leaves out its
        /// position. Always returns true, even when no card was found.
        /// </summary>
        private bool deletePerson(Controller controller, User user)
        {
            if (user.Cards.Count == 0)
            {
                return true;
            }

            foreach (var card in user.Cards)
            {
                ulong code;
                ulong facility;
                if (!tryParseCard(card, out code, out facility))
                {
                    Program.Log.InfoFormat("Failed to parse card. Card: {0}", card);
                    continue;
                }

                if (controller.Memory.Cards.RemoveAll(c => c.Code == code && c.Facility == facility) == 0)
                {
                    Program.Log.InfoFormat("No card in memory. Controller: {0} Card: {1}", controller, card);
                    continue;
                }

                controller.Memory.NeedUpdateIndexes = true;
            }

            if (!controller.Memory.NeedUpdateIndexes)
            {
                Program.Log.InfoFormat("No reason to update indexes. Controller: {0}", controller);
            }

            return true;
        }

        /// <summary>
        /// Without force, it returns true and does nothing unless the indexes are stale and more
        /// than UpdateIndexInterval seconds have passed. For example, with 60 s, last rewrite at 0
        /// s and a change at 30 s, the rewrite waits until after 60 s. Only the index pointer is
        /// switched, not the card area.
        /// </summary>
        private bool updateIndexesInController(Controller controller, bool force = false)
        {
            if (!force && (!controller.Memory.NeedUpdateIndexes || (DateTime.Now - controller.LastIndexUpdateTime).TotalSeconds <= UpdateIndexInterval))
            {
                // Не обновлялся, либо не надо обновлять пока что
                return true;
            }

            // Находим активные области
            byte cardArea;
            byte indexArea;
            if (!readActiveAreas(controller, out cardArea, out indexArea))
            {
                sendErrorMessage(controller, Resources.IndexesUpdateError);
                return false;
            }

            // Их надо переключить
            var indexAreaSwitched = switchArea(indexArea);

            var res =
                // Пишем индексы в неактивные области
                writeIndexes(controller, indexAreaSwitched)
                // Переключаем индексы
                && writeActiveIndexArea(controller, indexAreaSwitched);

            if (res)
            {
                // Success clears the stale flag, restarts the interval, and tells the controller
                // object that no index update is pending.
                controller.Memory.NeedUpdateIndexes = false;
                controller.LastIndexUpdateTime = DateTime.Now;
                var updatedObj = new Dictionary<string, object> { { "_need_update_index", 0 } };
                var msg = CoreMessageHelper.GetUpdateObjectMessage("NODER_EW2_CONTROLLER", controller.IntellectId, updatedObj);
                sendEvent(msg);
                sendInfoMessage(controller, Resources.IndexesUpdated);
            }
            else
            {
                sendErrorMessage(controller, Resources.IndexesUpdateError);
            }

            return res;
        }

        /// <summary>
        /// Timezones go first because writeAllTimeZones rebuilds controller.Memory.Schedules.
        /// getScheduleIndexesForPerson looks up schedule positions there when card records are
        /// built. Accounts are sent only if the timezones succeeded.
        /// </summary>
        private bool sendTimezonesAndAccounts(Msg msg)
        {
            sendCmdStartEvent(msg);

            var controller = findControllerById(msg.SourceId);
            return sendTimezones(controller) && sendAccounts(controller);
        }

        /// <summary>
        /// Any exception counts as failure. The packed schedule list is pushed upward only after
        /// success.
        /// </summary>
        private bool sendTimezones(Controller controller)
        {
            var result = false;

            try
            {
                result = writeAllTimeZones(controller);
            }
            catch (Exception e)
            {
                Program.Log.InfoFormat("Failed to send all schedules. Exception: {0}", e.ToString());
                result = false;
            }

            if (result)
            {
                updateSchedulesInIntellect(controller);
            }

            return result;
        }

        /// <summary>
        /// Writes rights for all users, then reads the active areas and flips both numbers to the
        /// other areas. It clears and fills the inactive card area, writes a fresh index into the
        /// inactive index area, and finally switches both active-area bytes in one write. The
        /// active-area bytes therefore change only after every other step succeeded.
        /// </summary>
        private bool sendAccounts(Controller controller)
        {
            var result = false;

            try
            {
                byte activeCardAreaNumber;
                byte activeIndexAreaNumber;

                result = writeAllRights(controller)
                         // Находим активные области
                         && readActiveAreas(controller, out activeCardAreaNumber, out activeIndexAreaNumber)
                         // Переставляем активные области на неактивные
                         && convertToInactive(ref activeCardAreaNumber, ref activeIndexAreaNumber)
                         // Пишем все карточки
                         && writeAllPersons(controller, activeCardAreaNumber)
                         // Пишем все индексы
                         && writeIndexes(controller, activeIndexAreaNumber)
                         // Активируем нужные области
                         && writeActiveAreas(controller, activeCardAreaNumber, activeIndexAreaNumber);
            }
            catch (Exception e)
            {
                Program.Log.InfoFormat("Failed to send all accounts. Exception: {0}", e.ToString());
                result = false;
            }

            if (result)
            {
                updateCardsInIntellect(controller);
            }

            return result;
        }

        /// <summary>
        /// Always true; it returns bool so it can sit in the &amp;&amp; chain of sendAccounts.
        /// </summary>
        private static bool convertToInactive(ref byte cardArea, ref byte indexArea)
        {
            cardArea = switchArea(cardArea);
            indexArea = switchArea(indexArea);
            return true;
        }

        /// <summary>
        /// Area 1 selects the first card area; any other number selects the second.
        /// </summary>
        private static int getCardAreaAddress(int cardAreaNumber)
        {
            return cardAreaNumber == 1 ? FIRST_CARD_AREA_MEMORY_ADDRESS : SECOND_CARD_AREA_MEMORY_ADDRESS;
        }

        /// <summary>
        /// Area 1 selects the first index area; any other number selects the second.
        /// </summary>
        private static int getIndexAreaAddress(int indexAreaNumber)
        {
            return indexAreaNumber == 1 ? FIRST_INDEXES_AREA_MEMORY_ADDRESS : SECOND_INDEXES_AREA_MEMORY_ADDRESS;
        }
    
        /// <summary>
        /// Rebuilds the schedule table from scratch. It empties the in-memory list and writes the
        /// two fixed slots first: six 0xFF bytes at the base, then six 0x00 bytes at base + 6. Each
        /// distinct day schedule of each timezone then gets one six-byte slot, and identical
        /// schedules share a slot.
        /// </summary>
        private bool writeAllTimeZones(Controller controller)
        {
            controller.Memory.Schedules.Clear();

            // Затирание всех расписаний
            const int INITIAL_ADDRESS = SCHEDULES_MEMORY_ADDRESS;

            var arr = Enumerable.Repeat<byte>(0xFF, 0x06).ToArray();
            if (!writeBytesInMemory(controller, INITIAL_ADDRESS, arr))
            {
                return false;
            }

            arr = Enumerable.Repeat<byte>(0x00, 0x06).ToArray();
            if (!writeBytesInMemory(controller, INITIAL_ADDRESS + 6, arr))
            {
                return false;
            }

            foreach (var intTzPair in SprParser.Get().IntellectTimeZones)
            {
                for (var day = 0; day < DAYS_IN_WEEK; day++)
                {
                    var dayIntervals = getIntellectIntervalsForThisDay(intTzPair.Value, day);
                    TimeSpan? start1 = null, start2 = null, end1 = null, end2 = null;
                    // Only the first two intervals of a day fit in a slot; any further ones are
                    // ignored after the warning.
                    if (dayIntervals.Count > 0)
                    {
                        start1 = dayIntervals[0].BeginTime.TimeOfDay;
                        end1 = dayIntervals[0].EndTime.TimeOfDay;
                    }

                    if (dayIntervals.Count > 1)
                    {
                        start2 = dayIntervals[1].BeginTime.TimeOfDay;
                        end2 = dayIntervals[1].EndTime.TimeOfDay;
                    }

                    if (dayIntervals.Count > 2)
                    {
                        Program.Log.WarnFormat("Too many intervals in timezone. Timezone: {0} Day: {1}", intTzPair.Key, day);
                    }

                    var schedule = new ScheduleInMemory
                    {
                        Start1 = start1, End1 = end1,
                        Start2 = start2, End2 = end2,
                        Position = controller.Memory.FindFreeSpaceForSchedule()
                    };

                    if (controller.Memory.IsScheduleExist(schedule))
                    {
                        continue;
                    }

                    // Slot position p is stored at base + (2 + p) * 6, so p = 0 lands at 0x304834.
                    // Card records refer to it as p + 3, which puts schedule index k at base + (k
                    // - 1) * 6, with k = 1 and 2 being the fixed slots.
                    if (writeBytesInMemory(controller, INITIAL_ADDRESS + (2 + schedule.Position) * 6, schedule.GetIntervalBytes()))
                    {
                        controller.Memory.Schedules.Add(schedule);
                    }
                    else
                    {
                        return false;
                    }
                }
            }


            return true;
        }

        /// <summary>
        /// 1 becomes 2, and every other value, including 0, becomes 1.
        /// </summary>
        private static byte switchArea(byte area)
        {
            return (byte)(area == 1 ? 2 : 1);
        }

        /// <summary>
        /// Pushes the in-memory schedule table to the controller object as the packed _schedules
        /// parameter.
        /// </summary>
        private void updateSchedulesInIntellect(Controller controller)
        {
            string schedulesParam;
            controller.Memory.PackSchedules(out schedulesParam);

            var updatedObj = new Dictionary<string, object> { { "_schedules", schedulesParam } };
            sendEvent(CoreMessageHelper.GetUpdateObjectMessage(controller.IntellectType, controller.IntellectId, updatedObj));
        }

        /// <summary>
        /// Pushes the in-memory card list and its highest position to the controller object.
        /// </summary>
        private void updateCardsInIntellect(Controller controller)
        {
            string cardsParam;
            controller.Memory.PackCards(out cardsParam);

            var updatedObj = new Dictionary<string, object>
                { { "_cards", cardsParam }, { "_max_card_position", controller.Memory.MaxCardPosition } };
            sendEvent(CoreMessageHelper.GetUpdateObjectMessage(controller.IntellectType, controller.IntellectId, updatedObj));
        }

        /// <summary>
        /// interval.Day is a bitmask of days, and day selects the bit. For example, Day = 0x05
        /// matches days 0 and 2.
        /// </summary>
        private List<Timezone.Interval> getIntellectIntervalsForThisDay(Timezone tz, int day)
        {
            var res = new List<Timezone.Interval>();
            foreach (var interval in tz.Intervals)
            {
                if (BitUtils.GetBit((byte)interval.Day, day))
                {
                    res.Add(interval);
                }
            }

            return res;
        }

        /// <summary>
        /// A person id above 8000 is skipped with an info message and counts as success. The
        /// 14-byte record for id n goes to 0x304A80 + 14 * (n - 1); id 3 lands at 0x304A9C.
        /// int.Parse throws on a non-numeric id.
        /// </summary>
        private bool writeRights(Controller controller, User user)
        {
            var personId = int.Parse(user.Id);

            if (personId > 8000)
            {
                sendInfoMessage("Person ID {0} skipped because is out of bound. Maximal is {1}", user.Id, 8000);
                return true;
            }

            var rightData = getPersonRight(user);

            if (!writeBytesInMemory(controller, RIGHTS_MEMORY_ADDRESS + RIGHTS_RECORD_LENGTH * (personId - 1), rightData))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stops at the first user whose record cannot be written.
        /// </summary>
        private bool writeAllRights(Controller controller)
        {
            foreach (var intellectUser in SprParser.Get().IntellectUsers)
            {
                if (!writeRights(controller, intellectUser.Value))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a 14-byte rights record. A blocked or expired person gets 0xFF in bytes 0 to 7
        /// and zeros elsewhere. Otherwise bytes 0 to 6 hold the expiry and bytes 7 to 13 the begin
        /// time, or fixed values when the field is empty.
        /// </summary>
        private byte[] getPersonRight(User person)
        {
            var data = new byte[RIGHTS_RECORD_LENGTH];
            if (person.IsBlocked || (person.Expired.HasValue && person.Expired < DateTime.Now))
            {
                for (var i = 0; i < 8; i++)
                {
                    data[i] = 0xFF;
                }

                return data;
            }

            if (!person.Expired.HasValue)
            {
                data[0] = 0x00;
                data[1] = 0x01;
                data[2] = 0x00;
                data[3] = 0x01;
            }
            else
            {
                // Date packing is ((year - 2000, clamped to 0..63) << 4 + month) << 5 + day,
                // stored high byte first and repeated. For example, year offset 25, month 3 and
                // day 15 give 12911 = 0x326F, so bytes 0 to 3 are 32 6F 32 6F.
                var packed = person.Expired.Value.Year - 2000;
                packed = Math.Max(0, packed);
                packed = Math.Min(63, packed);
                packed <<= 4;
                packed += person.Expired.Value.Month;
                packed <<= 5;
                packed += person.Expired.Value.Day;
                data[1] = (byte) (packed & 0xFF);
                data[0] = (byte) ((packed >> 8) & 0xFF);
                data[2] = data[0];
                data[3] = data[1];

                // The 12-bit value hour << 6 + minute is stored twice in 24 bits. For example,
                // hour 10 and minute 30 give 0x29E, so bytes 4 to 6 are 29 E2 9E.
                packed = person.Expired.Value.Hour << 6;
                packed += person.Expired.Value.Minute;
                packed = (packed << 12) + packed;
                data[4] = (byte) ((packed >> 16) & 0xFF);
                data[5] = (byte) ((packed >> 8) & 0xFF);
                data[6] = (byte) (packed & 0xFF);
            }

            if (!person.Begin.HasValue)
            {
                data[7] = 0x00;
                data[8] = 0x00;
                data[9] = 0x00;
                data[10] = 0x00;
            }
            else
            {
                // Same packing as the expiry, into bytes 7 to 13; a missing begin leaves bytes 7
                // to 13 zero.
                var packed = person.Begin.Value.Year - 2000;
                packed = Math.Max(0, packed);
                packed = Math.Min(63, packed);
                packed <<= 4;
                packed += person.Begin.Value.Month;
                packed <<= 5;
                packed += person.Begin.Value.Day;
                data[8] = (byte)(packed & 0xFF);
                data[7] = (byte)((packed >> 8) & 0xFF);
                data[9] = data[7];
                data[10] = data[8];

                packed = person.Begin.Value.Hour << 6;
                packed += person.Begin.Value.Minute;
                packed = (packed << 12) + packed;
                data[11] = (byte)((packed >> 16) & 0xFF);
                data[12] = (byte)((packed >> 8) & 0xFF);
                data[13] = (byte)(packed & 0xFF);
            }

            return data;
        }

        /// <summary>
        /// Used for both the reply wait and the per-frame wait when a memory area is cleared.
        /// </summary>
        private const int CLEAR_AREA_TIMEOUT = 5000;

        private const int DAYS_IN_WEEK = 7;

        private const int RIGHTS_MEMORY_ADDRESS = 0x304A80;

        /// <summary>
        /// Must match the array size built by getPersonRight and the stride used by writeRights.
        /// </summary>
        private const int RIGHTS_RECORD_LENGTH = 14;

        private const int SCHEDULES_MEMORY_ADDRESS = 0x304828;

        private const int FIRST_CARD_AREA_MEMORY_ADDRESS = 0x600028;

        private const int SECOND_CARD_AREA_MEMORY_ADDRESS = 0x700028;

        /// <summary>
        /// Card record layout built by writePerson: marker, bit count, eight value bytes, person
        /// index, two seven-byte schedule rows, four PIN bytes, a flags byte, then zero padding.
        /// </summary>
        private const int CARD_RECORD_LENGTH = 40;

        private const int FIRST_INDEXES_AREA_MEMORY_ADDRESS = 0x7F6000;

        private const int SECOND_INDEXES_AREA_MEMORY_ADDRESS = 0x7FB000;

        /// <summary>
        /// C# allows a constant to refer to one declared later. The index area byte sits right
        /// after the card area byte.
        /// </summary>
        private const int ACTIVE_INDEX_AREA_MEMORY_ADDRESS = ACTIVE_AREAS_MEMORY_ADDRESS + 1;

        /// <summary>
        /// Two bytes: the active card area, then the active index area, each stored 0-based.
        /// </summary>
        private const int ACTIVE_AREAS_MEMORY_ADDRESS = 0x204855;

        /// <summary>
        /// Record offset of the reader number byte: 0 for the controller itself, 1 or 2 for a
        /// reader.
        /// </summary>
        private const int DEFAULT_READER_NUMBER_POSITION = 12;

        /// <summary>
        /// Uses the same address and four-byte framing as the flash clear in updateApplication,
        /// with the third byte choosing the region. Card areas use 0xF2 and 0xF4, and index areas
        /// use 0xF5 and 0xF6.
        /// </summary>
        private bool clearArea(Controller controller, byte area)
        {
            return writeBytesInMemory(controller, 0x20FE00, new byte[] { 0x21, 0x43, area, 0xA5 }, CLEAR_AREA_TIMEOUT, CLEAR_AREA_TIMEOUT);
        }

        // Записывает все карточки в инактивную область
        private bool writeAllPersons(Controller controller, byte inactiveCardAreaNumber)
        {
            // Positions restart because the in-memory card list is emptied before the area is
            // cleared. If the parser uses a prefix, a record with code 0 and facility 0 takes the
            // first position, before any user card.
            controller.Memory.ClearCards();

            var cardAreaAddress = getCardAreaAddress(inactiveCardAreaNumber);

            if (!clearArea(controller, inactiveCardAreaNumber == 1 ? (byte)0xF2 : (byte)0xF4))
            {
                return false;
            }

            if (_cardParser.UsePrefix)
            {
                var prefixCard = new byte[CARD_RECORD_LENGTH];
                prefixCard[0] = 0xFE;
                prefixCard[1] = _cardParser.GetBitsCount();

                // BitConverter.GetBytes follows the machine's byte order. Copying bytes 7 down to
                // 0 puts the most significant byte first on a little-endian machine, so 0x0102
                // becomes 00 00 00 00 00 00 01 02 in bytes 2 to 9.
                var bytes = BitConverter.GetBytes(_cardParser.ConvertToInt(0, 0));

                for (var k = 0; k < 8; k++)
                {
                    prefixCard[2 + k] = bytes[7 - k];
                }

                if (!writeBytesInMemory(controller, cardAreaAddress, prefixCard))
                {
                    return false;
                }

                controller.Memory.Cards.Add(new CardInMemory { Code = 0, Facility = 0, Position = controller.Memory.GetNewPosition() });
            }

            foreach (var person in SprParser.Get().IntellectUsers.Values)
            {
                if (!writePerson(controller, person, cardAreaAddress))
                {
                    return false;
                }
            }

            return true;
        }

        // cardAreaAddress - адрес области для записи
        private bool writePerson(Controller controller, User person, int cardAreaAddress)
        {
            // Writes one record per parseable card at cardAreaAddress + position * 40. Cards that
            // fail to parse are skipped without using a position. The position is added to the
            // in-memory list before the write, so a failed write still leaves it recorded there.
            var personId = int.Parse(person.Id);
            foreach (var card in person.Cards)
            {
                ulong code;
                ulong facility;
                if (!tryParseCard(card, out code, out facility))
                {
                    // Не смогли распарсить карту, поэтому пропускаем
                    continue;
                }

                var position = controller.Memory.GetNewPosition();
                controller.Memory.Cards.Add(new CardInMemory { Code = code, Facility = facility, Position = position });

                var cardToWrite = new byte[CARD_RECORD_LENGTH];
                cardToWrite[0] = 0xFE;
                cardToWrite[1] = _cardParser.GetBitsCount();

                var bytes = BitConverter.GetBytes(_cardParser.ConvertToInt(facility, code));
                for (var i = 0; i < 8; i++)
                {
                    cardToWrite[2 + i] = bytes[7 - i];
                }

                var personIndex = personId - 1;
                cardToWrite[10] = (byte) (personIndex & 0xFF);
                // The person index is id - 1, stored low byte first. Id 300 gives 299 = 0x012B, so
                // byte 10 is 0x2B and byte 11 is 0x01.
                cardToWrite[11] = (byte) ((personIndex >> 8) & 0xFF);

                for (var i = 1; i <= 2; i++)
                {
                    var reader = findChildByNumber<Reader>(controller, i);

                    var data = getScheduleIndexesForPerson(person, controller, reader);
                            
                    // Reader 1's seven daily schedule indexes fill bytes 12 to 18, and reader 2's
                    // fill bytes 19 to 25.
                    Array.Copy(data, 0, cardToWrite, 12 + DAYS_IN_WEEK * (i - 1), data.Count());
                }

                var hasPin = false;
                byte[] pinBytes;
                int pin;
                if (int.TryParse(person.PinCode, out pin))
                {
                    // The PIN is stored most significant byte first on a little-endian machine:
                    // 1234 = 0x4D2 gives 00 00 04 D2. A PIN that does not parse gives FF FF FF FF
                    // and sets no PIN bits.
                    pinBytes = BitConverter.GetBytes(pin).Reverse().ToArray();
                    hasPin = true;
                }
                else
                {
                    pinBytes = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
                }

                Array.Copy(pinBytes, 0, cardToWrite, 26, 4);

                if (controller.Parameters.GetParamAsInt32("_apb") == 1 && person.IsApb)
                {
                    // Bit 7 of byte 30 is set only when the controller's _apb is 1 and the person
                    // is marked for it.
                    cardToWrite[30] |= 0x80;
                }

                if (hasPin)
                {
                    var b30 = 0;

                    // Reader 1's PIN use sets bit 1 and reader 2's sets bit 0. With both readers
                    // using PINs plus the bit-7 flag, byte 30 becomes 0x83.
                    setPinCodeBit(controller, 1, 1, ref b30);
                    setPinCodeBit(controller, 2, 0, ref b30);

                    cardToWrite[30] |= (byte)b30;
                }

                var cardAddress = cardAreaAddress + position * CARD_RECORD_LENGTH;

                if (!writeBytesInMemory(controller, cardAddress, cardToWrite))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the bit only when the reader exists and its _use_pin is 1; a missing reader leaves
        /// the byte unchanged.
        /// </summary>
        private void setPinCodeBit(Controller controller, int readerNumber, int bitNumber, ref int byte_1E_value)
        {
            var reader = findChildByNumber<Reader>(controller, readerNumber);
            if (reader == null)
            {
                return;
            }

            if (reader.Parameters.GetParamAsInt32("_use_pin") == 1)
            {
                byte_1E_value = BitUtils.SetBit(byte_1E_value, bitNumber, true);
            }
        }

        /// <summary>
        /// Schedule index 1 for every day; also the value used for any day without a matching
        /// schedule.
        /// </summary>
        private static byte[] getNeverSchedule()
        {
            return Enumerable.Repeat<byte>(0x00 + 0x01, DAYS_IN_WEEK).ToArray();
        }

        /// <summary>
        /// Schedule index 2 for every day.
        /// </summary>
        private static byte[] getAlwaysSchedule()
        {
            return Enumerable.Repeat<byte>(0x00 + 0x02, DAYS_IN_WEEK).ToArray();
        }

        /// <summary>
        /// Always and never levels return a fixed row. Otherwise the first level whose access
        /// points include this reader decides. Timezone -2 gives index 1 on every day, -1 gives
        /// index 2, and an unknown timezone id moves on to the next level. With no match, the row
        /// is all 1s.
        /// </summary>
        private byte[] getScheduleIndexesForPerson(User person, Controller controller, Reader reader)
        {
            if (person.IsAlwaysLevel)
            {
                return getAlwaysSchedule();
            }

            if (person.IsNeverLevel)
            {
                return getNeverSchedule();
            }

            foreach (var level in SprParser.Get().GetLevels(person, true))
            {
                var accessPoint =level.AccessPoints.FirstOrDefault(ap => ap.Type == reader.IntellectType && ap.Id == reader.IntellectId);
                if(accessPoint == null)
                {
                    continue;
                }

                switch (accessPoint.TimeZone)
                {
                    case -2:
                        return Enumerable.Repeat<byte>(0x00 + 0x01, DAYS_IN_WEEK).ToArray();
                    case -1:
                        return Enumerable.Repeat<byte>(0x00 + 0x02, DAYS_IN_WEEK).ToArray();
                }

                if (!SprParser.Get().IntellectTimeZones.ContainsKey(accessPoint.TimeZone))
                {
                    continue;
                }

                var tz = SprParser.Get().IntellectTimeZones[accessPoint.TimeZone];

                var sch = getNeverSchedule();

                for (var day = 0; day < DAYS_IN_WEEK; day++)
                {
                    TimeSpan? start1 = null, end1 = null;
                    TimeSpan? start2 = null, end2 = null;

                    // Picks the first two intervals per day in the same order as
                    // writeAllTimeZones, so the schedule built here can equal one stored there.
                    foreach (var interval in tz.Intervals)
                    {
                        if (!BitUtils.GetBit((byte)interval.Day, day))
                            continue;

                        if (start1 == null)
                        {
                            start1 = interval.BeginTime.TimeOfDay;
                            end1 = interval.EndTime.TimeOfDay;
                        }
                        else if (start2 == null)
                        {
                            start2 = interval.BeginTime.TimeOfDay;
                            end2 = interval.EndTime.TimeOfDay;
                            break;
                        }
                    }

                    var schedule = new ScheduleInMemory
                        {
                            Start1 = start1,
                            End1 = end1,
                            Start2 = start2,
                            End2 = end2
                        };

                    schedule = controller.Memory.Schedules.Find(sch1 => sch1.IsEqual(schedule));
                    if (schedule != null)
                    {
                        // Stored position p becomes index p + 3; a day whose schedule was never
                        // stored keeps index 1.
                        sch[day] = (byte)(schedule.Position + 3);
                    }
                }

                return sch;
            }

            return getNeverSchedule();
        }

        /// <summary>
        /// Reads the two active-area bytes and converts them from 0-based to 1-based. Bytes 00 01
        /// mean card area 1 and index area 2. On failure, both outputs are 0 and the result is
        /// false.
        /// </summary>
        private bool readActiveAreas(Controller controller, out byte activeCardArea, out byte activeIndexArea)
        {
            var readPacket = new ReadFromMemoryPacket(controller.Address, ACTIVE_AREAS_MEMORY_ADDRESS, 2);

            writePacket(controller, readPacket);
            var receivedPacket = readResponse(readPacket);

            if (receivedPacket == null)
            {
                activeCardArea = activeIndexArea = 0;
                return false;
            }

            activeCardArea = (byte)(receivedPacket.Command[0] + 1);
            activeIndexArea = (byte)(receivedPacket.Command[1] + 1);

            return true;
        }

        /// <summary>
        /// Converts back to 0-based. Card area 2 and index area 1 are written as 01 00.
        /// </summary>
        private bool writeActiveAreas(Controller controller, byte cardArea, byte indexArea)
        {
            cardArea = (byte)(cardArea - 1);
            indexArea = (byte)(indexArea - 1);
            return writeBytesInMemory(controller, ACTIVE_AREAS_MEMORY_ADDRESS, new[] { cardArea, indexArea });
        }

        /// <summary>
        /// Changes only the index byte and leaves the active card area as it is.
        /// </summary>
        private bool writeActiveIndexArea(Controller controller, byte indexArea)
        {
            indexArea = (byte)(indexArea - 1);
            return writeByteInMemory(controller, ACTIVE_INDEX_AREA_MEMORY_ADDRESS, indexArea);
        }

        /// <summary>
        /// Sorts the in-memory cards with CardInMemory.Compare, which also changes their order for
        /// later packing. It clears the target area and writes the card count low byte first at its
        /// start. From offset 2 it writes each card's position + 1 high byte first; position 5
        /// becomes 00 06. With no cards, only the count 00 00 is written.
        /// </summary>
        private bool writeIndexes(Controller controller, byte inactiveIndexAreaNumber)
        {
            controller.Memory.Cards.Sort(CardInMemory.Compare);

            var indexAreaAddress = inactiveIndexAreaNumber == 1 ? FIRST_INDEXES_AREA_MEMORY_ADDRESS : SECOND_INDEXES_AREA_MEMORY_ADDRESS;

            if (!clearArea(controller, inactiveIndexAreaNumber == 1 ? (byte)0xF5 : (byte)0xF6))
            {
                return false;
            }

            if (!writeBytesInMemory(controller, indexAreaAddress, ByteUtils.GetLowHighBytes(controller.Memory.Cards.Count)))
            {
                return false;
            }

            var buffer = new List<byte>();
            for (var i = 0; i < controller.Memory.Cards.Count; i++)
            {
                var val = controller.Memory.Cards[i].Position + 1;
                buffer.AddRange(ByteUtils.GetHighLowBytes(val));
            }
                
            return writeBlob(controller, indexAreaAddress + 2, buffer.ToArray() );
        }

        /// <summary>
        /// Unpacks the timestamp from record bytes 7 to 10. Bytes 80 A7 DE 64 decode to year offset
        /// 25, month 3, day 15, hour 10, minute 30, second 0. An impossible value such as month 13
        /// drops the event, which readEvent has already marked as read. The event code is record
        /// byte 11.
        /// </summary>
        private void parseEvent(Packet packet, Controller controller, int startIdx)
        {
            var year = (packet.Command[startIdx + 10] & 0xFC) >> 2;  // биты 2,3,4,5,6,7
            year += 2000;
            var month = ((packet.Command[startIdx + 10] & 0x03) << 2) + ((packet.Command[startIdx + 9] & 0xC0) >> 6);
            var day = (packet.Command[startIdx + 9] & 0x3E) >> 1;   // биты 1,2,3,4,5
            var hour = ((packet.Command[startIdx + 9] & 0x01) << 4) + ((packet.Command[startIdx + 8] & 0xF0) >> 4);
            var min = ((packet.Command[startIdx + 8] & 0x0F) << 2) + ((packet.Command[startIdx + 7] & 0xC0) >> 6);
            var sec = packet.Command[startIdx + 7] & 0x3F; // биты 0,1,2,3,4,5

            var eventCode = packet.Command[startIdx + 11];

            DateTime eventDt;

            try
            {
                eventDt = new DateTime(year, month, day, hour, min, sec);
            }
            catch (ArgumentOutOfRangeException)
            {
                Program.Log.WarnFormat("Bad event datetime. EventCode: {0} year: {1} month: {2} day: {3} hour: {4} minute: {5} second: {6}",
                    eventCode, year, month, day, hour, min, sec);
                return;
            }

            if (_eventHandlers.ContainsKey(eventCode))
            {
                Program.Log.InfoFormat("Event was received. EventCode: {0} Datatime: {1}", eventCode, eventDt);
                _eventHandlers[eventCode](packet, controller, eventDt, startIdx);
            }
            else
            {
                Program.Log.WarnFormat("Unknown event code was received. EventCode: {0}", eventCode);
            }
        }
        
        /// <summary>
        /// The action joins the code and the reader byte, so code 0 from reader 2 becomes 0_2. It
        /// is sent for the controller itself.
        /// </summary>
        private void event0Handler(Packet packet, Controller controller, DateTime eventDt, int startIdx)
        {
            var action = string.Format("{0}_{1}", packet.Command[startIdx + 11], packet.Command[startIdx + DEFAULT_READER_NUMBER_POSITION]);

            var msg = new Msg(controller.IntellectType, controller.IntellectId, action);
            setTime(msg, eventDt);
            _messageHandler.SendEvent(msg);
        }

        /// <summary>
        /// The action is the code in decimal, so 0xC1 is sent as 193. Codes 0xC1 to 0xC8 set and
        /// clear the power, tamper, fire and locked flags in pairs; other codes routed here only
        /// send the event.
        /// </summary>
        private void controllerEventHandler(Packet packet, Controller controller, DateTime eventDt, int startIdx)
        {
            var action = packet.Command[startIdx + 11];
            var msg = new Msg(controller.IntellectType, controller.IntellectId, action.ToString());
            setTime(msg, eventDt);
            _messageHandler.SendEvent(msg);

            switch (action)
            {
                case 0xC1:
                    controller.UpdateState(controller.State, true, controller.Tamper, controller.Fire, controller.Locked, false);
                    break;
                case 0xC2:
                    controller.UpdateState(controller.State, false, controller.Tamper, controller.Fire, controller.Locked, false);
                    break;
                case 0xC3:
                    controller.UpdateState(controller.State, controller.PowerSupply, true, controller.Fire, controller.Locked, false);
                    break;
                case 0xC4:
                    controller.UpdateState(controller.State, controller.PowerSupply, false, controller.Fire, controller.Locked, false);
                    break;
                case 0xC5:
                    controller.UpdateState(controller.State, controller.PowerSupply, controller.Tamper, true, controller.Locked, false);
                    break;
                case 0xC6:
                    controller.UpdateState(controller.State, controller.PowerSupply, controller.Tamper, false, controller.Locked, false);
                    break;
                case 0xC7:
                    controller.UpdateState(controller.State, controller.PowerSupply, controller.Tamper, controller.Fire, true, false);
                    break;
                case 0xC8:
                    controller.UpdateState(controller.State, controller.PowerSupply, controller.Tamper, controller.Fire, false, false);
                    break;
            }
        }

        /// <summary>
        /// Reader byte 0 maps to the controller itself, and 1 or 2 to that reader child. Any other
        /// value, or a reader number with no child, returns false with null outputs.
        /// </summary>
        private bool getReaderEventData(Packet packet, int startIdx, Controller controller, out string intellectType, out string intellectId, int readerNumberPosition = DEFAULT_READER_NUMBER_POSITION)
        {
            var readerNumber = packet.Command[startIdx + readerNumberPosition];
            switch (readerNumber)
            {
                case 0x00:
                    intellectType = controller.IntellectType;
                    intellectId = controller.IntellectId;
                    break;
                case 0x01:
                case 0x02:
                    var reader = findChildByNumber<Reader>(controller, readerNumber);
                    if (reader == null)
                    {
                        Program.Log.WarnFormat("Reader isn't found. Controller address: {0} Reader number: {1}", controller.Address, readerNumber);
                        intellectType = null;
                        intellectId = null;
                        return false;
                    }
                    intellectType = reader.IntellectType;
                    intellectId = reader.IntellectId;
                    break;
                default:
                    Program.Log.WarnFormat("Cannot parse a reader event. Reader number: {0}", readerNumber);
                    intellectType = null;
                    intellectId = null;
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Sends the raw code in decimal for whichever object the reader byte names.
        /// </summary>
        private void readerEventHandler(Packet packet, Controller controller, DateTime eventDt, int startIdx)
        {
            string intellectType;
            string intellectId;

            if (getReaderEventData(packet, startIdx, controller, out intellectType, out intellectId))
            {
                var msg = new Msg(intellectType, intellectId, packet.Command[startIdx + 11].ToString());
                setTime(msg, eventDt);
                _messageHandler.SendEvent(msg);
            }
            else
            {
                Program.Log.WarnFormat("Failed to find reader event data. Controller: {0}", controller);
            }
        }

        /// <summary>
        /// The card parser decodes facility and card from Command starting at index 13. On failure,
        /// the message is still sent without card parameters.
        /// </summary>
        private void extractCard(Packet packet, Msg msg)
        {
            long card;
            long facilityCode;
            if (_cardParser.TryParse(packet.Command, 13, out facilityCode, out card))
            {
                msg.SetParam("facility_code", facilityCode.ToString());
                msg.SetParam("card", card.ToString());
            }
            else
            {
                Program.Log.WarnFormat("Cannot parse card and facility. {0}", msg.ToString());
            }
        }

        /// <summary>
        /// Resolves the reader byte to an object, then reports the card event under it.
        /// </summary>
        private void cardAndReaderEventHandler(Packet packet, Controller controller, DateTime eventDt, int startIdx)
        {
            string intelId;
            string intelType;
            if (getReaderEventData(packet, startIdx, controller, out intelType, out intelId))
            {
                sendCardEvent(packet, eventDt, startIdx, intelType, intelId);
            }
            else
            {
                Program.Log.WarnFormat("Failed to find reader event data. Controller: {0}", controller);
            }
        }

        /// <summary>
        /// Codes in the description table are sent as ACCESS_IN, with the text in param0 and the
        /// code in user_param_double; 0x0B gives 11. Any other code becomes the decimal action, so
        /// 0x04 is sent as 4. Card data and time are added in both cases.
        /// </summary>
        private void sendCardEvent(Packet packet, DateTime eventDt, int startIdx, string intellectType, string intellectId)
        {
            var eventCode = packet.Command[startIdx + 11];

            var msg = new Msg(intellectType, intellectId, string.Empty);

            if (_accessInEventCodeToDescr.ContainsKey(eventCode))
            {
                msg.Action = "ACCESS_IN";
                msg.SetParam("param0", _accessInEventCodeToDescr[eventCode]);
                msg.SetParam("user_param_double", eventCode);
            }
            else
            {
                msg.Action = eventCode.ToString();
            }

            extractCard(packet, msg);
            setTime(msg, eventDt);
            sendEvent(msg);
        }

        /// <summary>
        /// Accepts only readers 1 and 2. A reader whose _suppress_no_access is non-zero swallows
        /// the event after logging it.
        /// </summary>
        private void noAccessEventHandler(Packet packet, Controller controller, DateTime eventDt, int startIdx)
        {
            var readerNumber = packet.Command[startIdx + DEFAULT_READER_NUMBER_POSITION];

            Reader reader;
            switch (readerNumber)
            {
                case 0x01:
                case 0x02:
                    reader = findChildByNumber<Reader>(controller, readerNumber);
                    if (reader == null)
                    {
                        Program.Log.InfoFormat("Unknown reader number: {0}", readerNumber);
                        return;
                    }
                    break;
                default:
                    Program.Log.InfoFormat("Incorrect reader number {0}", readerNumber);
                    return;
            }

            if (reader.Parameters.GetParamAsInt32("_suppress_no_access") != 0)
            {
                Program.Log.InfoFormat("No access event was suppressed. Reader: {0}", reader);
                return;
            }

            sendCardEvent(packet, eventDt, startIdx, reader.IntellectType, reader.IntellectId);
        }

        /// <summary>
        /// Sends the decimal code for the controller, with record byte 13 as param0.
        /// </summary>
        private void controllerAndB13EventHandler(Packet packet, Controller controller, DateTime eventDt, int startIdx)
        {
            var msg = new Msg(controller.IntellectType, controller.IntellectId, packet.Command[startIdx + 11].ToString());
            msg.SetParamInt("param0", packet.Command[startIdx + 13]);
            setTime(msg, eventDt);
            sendEvent(msg);
        }

        /// <summary>
        /// Same result as readerEventHandler, but sent through sendEvent, so the message is also
        /// logged.
        /// </summary>
        private void event218Handler(Packet packet, Controller controller, DateTime eventDt, int startIdx)
        {
            string intelId;
            string intelType;
            if (getReaderEventData(packet, startIdx, controller, out intelType, out intelId))
            {
                var msg = new Msg(intelType, intelId, packet.Command[startIdx + 11].ToString());
                setTime(msg, eventDt);
                sendEvent(msg);
            }
            else
            {
                Program.Log.WarnFormat("Failed to find reader event data. Controller: {0}", controller);
            }
        }

        /// <summary>
        /// param0 is record bytes 29 to 32 read most significant first: 00 00 01 2C gives 300.
        /// Afterwards the code updates the reader's unlocked flag when it is 0xE7 or 0xE8.
        /// </summary>
        private void readerAndB29_32EventHandler(Packet packet, Controller controller, DateTime eventDt, int startIdx)
        {
            string intelId;
            string intelType;
            if (getReaderEventData(packet, startIdx, controller, out intelType, out intelId))
            {
                var action = packet.Command[startIdx + 11];
                var msg = new Msg(intelType, intelId, action.ToString());

                int param0 = 0;

                for (var i = 0; i < 4; i++)
                {
                    param0 = param0 << 8;
                    param0 += packet.Command[startIdx + 29 + i];
                }

                msg.SetParamInt("param0", param0);

                setTime(msg, eventDt);
                sendEvent(msg);

                updateStateForReader(intelType, intelId, action);
            }
            else
            {
                Program.Log.WarnFormat("Failed to find reader event data. Controller: {0}", controller);
            }
        }

        /// <summary>
        /// Only NODER_EW2_READER objects change. 0xE7 and 0xE8 set and clear Unlocked, 0x106 sets
        /// Burglary, 0x107 sets Hold, and 0x111 and 0x112 set and clear Tamper. Codes above 0xFF
        /// come only from the 16-bit actions of the two handlers below. Burglary and Hold are
        /// cleared only by CLEAR_ALARM or RESTART.
        /// </summary>
        private void updateStateForReader(string intellectType, string intellectId, int action)
        {
            Controller controller;
            Reader reader;
            if (intellectType == "NODER_EW2_READER" && findChildById(intellectId, out controller, out reader))
            {
                switch (action)
                {
                    case 0xE7:
                        reader.Unlocked = true;
                        break;
                    case 0xE8:
                        reader.Unlocked = false;
                        break;
                    case 0x106:
                        reader.Burglary = true;
                        break;
                    case 0x107:
                        reader.Hold = true;
                        break;
                    case 0x111:
                        reader.Tamper = true;
                        break;
                    case 0x112:
                        reader.Tamper = false;
                        break;
                }
            }
        }

        private void kdOrSswinEventHandler(Packet packet, Controller controller, DateTime eventDt, int startIdx)
        {
            string intelId;
            string intelType;
            if (getReaderEventData(packet, startIdx, controller, out intelType, out intelId))
            {
                // The 16-bit action is record bytes 33 and 34, high byte first. Bytes 01 06 give
                // 262 = 0x106, which sets Burglary. The one-byte record code goes into param2.
                var action = (packet.Command[startIdx + 33] << 8) + packet.Command[startIdx + 34];
                var msg = new Msg(intelType, intelId, action.ToString());
                msg.SetParamInt("param2", packet.Command[startIdx + 11]);

                setTime(msg, eventDt);
                sendEvent(msg);

                updateStateForReader(intelType, intelId, action);
            }
            else
            {
                Program.Log.WarnFormat("Failed to find reader event data. Controller: {0}", controller);
            }
        }

        private void kdAndCardAndReaderEventHandler(Packet packet, Controller controller, DateTime eventDt, int startIdx)
        {
            string intelId;
            string intelType;
            if (getReaderEventData(packet, startIdx, controller, out intelType, out intelId))
            {
                // Same 16-bit action as above, with card data instead of param2.
                var action = (packet.Command[startIdx + 33] << 8) + packet.Command[startIdx + 34];

                var msg = new Msg(intelType, intelId, action.ToString());
                extractCard(packet, msg);
                setTime(msg, eventDt);
                sendEvent(msg);

                updateStateForReader(intelType, intelId, action);
            }
            else
            {
                Program.Log.WarnFormat("Failed to find reader event data. Controller: {0}", controller);
            }
        }

        /// <summary>
        /// Adds the event time as separate date and time strings. For day 15, month 3, year offset
        /// 25, 10:30:00, these are 15-03-25 and 10:30:00. The ':' in a .NET custom format is the
        /// culture's time separator.
        /// </summary>
        private void setTime(Msg msg, DateTime eventDt)
        {
            msg.SetParam("date", eventDt.ToString("dd-MM-yy"));
            msg.SetParam("time", eventDt.ToString("HH:mm:ss"));
        }
    }
}

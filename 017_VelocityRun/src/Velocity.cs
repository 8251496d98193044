/*
 * Bridges a Velocity access-control server and the core's message bus. Core messages arrive in
 * OnMessage and are queued; one worker thread, started in the constructor, drains that queue every
 * 100 ms and also connects to the server once INIT or SET_PARAMS has supplied an SQL server name.
 * Server callbacks for connection changes, alarms, transactions and external events become core
 * messages addressed to the matching VelocityObject, found by address or alarm id, and
 * door-related event codes update door states. SYNC mirrors the server's controllers, doors,
 * readers and expansion inputs as core objects whose ids derive from this object's id.
 */
namespace Velocity.Run;

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using global::Velocity.Run.Intellect;
using ITV.Misc;
using SharpHandlers;
using SharpUtils;
using VelocityAdapter;
using VelocityAdapter.Devices.Doors;
using ThreadState = System.Threading.ThreadState;

internal class Velocity : IntellectMessageHandler
{   
    private Thread _thread;
    /// <summary>
    /// Written by Release and read by the worker loop; volatile makes the write visible to that
    /// thread. Nothing resets it.
    /// </summary>
    private volatile bool _needToStopCommunicate;

    /// <summary>
    /// Id of this top-level VELOCITY object: source of its own messages and the prefix of every
    /// generated controller and child id.
    /// </summary>
    internal string IntellectId;

    /// <summary>
    /// Stays empty until an INIT or SET_PARAMS message; while empty the worker never tries to
    /// connect.
    /// </summary>
    private string _sqlServer = string.Empty;
    private string _database = string.Empty;
    /// <summary>
    /// Null or empty selects the Connect overload without a license.
    /// </summary>
    private string _license = string.Empty;

    /// <summary>
    /// Child objects, added and removed only by INIT and DELETE messages for child types; sync uses
    /// it to choose create or update, and events are routed through it.
    /// </summary>
    private List<VelocityObject> _objects = new List<VelocityObject>();
    private readonly VelocityServer _velocityServer = new VelocityServer();

    /// <summary>
    /// Очередь сообщений из коре
    /// </summary>
    private Queue<Msg> _messageQueue = new Queue<ITV.Misc.Msg>();

    /// <summary>
    /// Event ids that imply a door state; updateDoorState applies them for transactions, external
    /// events and active alarms. Ids absent here leave door states unchanged.
    /// </summary>
    private readonly Dictionary<int, VelocityDoorState> _eventId2DoorState = new Dictionary<int, VelocityDoorState>();

    internal Velocity(string id) : base(id)
    {
        Program.Log.DebugFormat("> {0}", id);
        IntellectId = id;

        _eventId2DoorState.Add(5002, VelocityDoorState.ALARM_DOOR);
        _eventId2DoorState.Add(5003, VelocityDoorState.DOTL);
        _eventId2DoorState.Add(5001, VelocityDoorState.FORCED_ENTRY);
        _eventId2DoorState.Add(4007, VelocityDoorState.DOOR_SECURE);
        _eventId2DoorState.Add(2442, VelocityDoorState.RELOCK_GRANTED);
        _eventId2DoorState.Add(2068, VelocityDoorState.UNLOCK_GRANTED);
        _eventId2DoorState.Add(2000, VelocityDoorState.ACCESS_GRANTED);
        _eventId2DoorState.Add(3054, VelocityDoorState.REQ_GRANTED);
        _eventId2DoorState.Add(6013, VelocityDoorState.MOMENTARY_ACCESS);
        _eventId2DoorState.Add(4023, VelocityDoorState.DOOR_CLOSED);

        // Handlers are attached before the worker starts because the worker is what connects, so
        // no connection event can precede them.
        _velocityServer.ConnectionSuccess += velocityServer_ConnectionSuccess;
        _velocityServer.ConnectionFailure += velocityServer_ConnectionFailure;
        _velocityServer.OnDisconnect += velocityServer_OnDisconnect;
        _velocityServer.AlarmAcknowledged += velocityServer_AlarmAcknowledged;
        _velocityServer.AlarmActive += velocityServer_AlarmActive;
        _velocityServer.AlarmCleared += velocityServer_AlarmCleared;
        _velocityServer.AlarmSecured += velocityServer_AlarmSecured;
        _velocityServer.SystemTransaction += velocityServer_SystemTransaction;
        _velocityServer.ExternalEvent += velocityServer_ExternalEvent;

        // A foreground thread by default, so it keeps the process alive until Release sets the
        // stop flag and the loop ends.
        _thread = new Thread(communicationWithDeviceThread);
        _thread.Start();
	    Program.Log.DebugFormat("< {0}", id);
    }

    /// <summary>
    /// Each pass sleeps 100 ms, tries a connect if disconnected and parameters are known, then
    /// drains the queue. A failed connect is only logged and retried on the next pass, so an
    /// unreachable server gets a retry roughly every 100 ms.
    /// </summary>
    private void communicationWithDeviceThread()
    {
        while (!_needToStopCommunicate)
        {
            Thread.Sleep(100);
            if (!_velocityServer.IsConnected && _sqlServer != string.Empty)
            {
                try
                {
                    if (string.IsNullOrEmpty(_license))
                    {
                        _velocityServer.Connect(_sqlServer, _database);
                    }
                    else
                    {
                        _velocityServer.Connect(_sqlServer, _database, _license);
                    }
                }
                catch (Exception ex)
                {
                    Program.Log.DebugFormat("Exception occured when I tried to connect to Velocity Server. {0}", ex.ToString());
                }
            }

            processCommands();
        }

        // Runs once after Release; messages still queued at that point are not handled.
        if (_velocityServer.IsConnected)
        {
            try
            {
                _velocityServer.Disconnect();
            }
            catch (Exception ex)
            {
                Program.Log.DebugFormat("Exception occured when I tried to disconnect from Velocity Server. {0}",
                    ex.ToString());
            }
        }
    }

    /// <summary>
    /// Drains the queue, holding the lock only while dequeuing so OnMessage is never blocked during
    /// handling. One message can pass through several regions below; a VELOCITY_DOOR INIT, for
    /// example, is registered in the child region and then reaches the door-command switch with no
    /// matching case.
    /// </summary>
    private void processCommands()
    {
        while (true)
        {
            Msg msg;
            lock (_messageQueue)
            {
                if (_messageQueue.Count == 0)
                {
                    break;
                }

                msg = _messageQueue.Dequeue();
            }
            Program.Log.InfoFormat("ProcessCommand: {0}", msg.ToString());

            #region Собственные события подсистемы

            if (msg.SourceType == "VELOCITY")
            {
                switch (msg.Action)
                {
                    case "INIT":
                    // Only the stored values change; an existing connection is kept, and the new
                    // values apply to the next Connect, made once the server reports disconnected.
                    case "SET_PARAMS":
                        _sqlServer = msg.GetParam("_sql_server");
                        _database = msg.GetParam("_database");
                        _license = msg.GetParam("_license");

                        if (_velocityServer.IsConnected)
                        {
                            // The re-read is posted as a READ_ALARMS core message for this object
                            // rather than run here.
                            needToReadAllUnacknowledgedAlarms();
                        }
                        break;
                    case "SYNC":
                        // syncTree returns early when disconnected, yet the READ_ALARMS request
                        // below is still posted.
                        syncTree();
                        needToReadAllUnacknowledgedAlarms();
                        break;
                    case "READ_ALARMS":
                        readAllUnacknowledgeAlarms();
                        break;
                }
            }

            #endregion

            #region Пересоздание иерархии в случае рестарта софта

            if (VelocityTypes.IsChildObject(msg.SourceType))
            {
                switch (msg.Action)
                {
                    case "INIT":
                        // Without _velocity_id the object is not registered; instead a delete
                        // message for it goes to the core.
                        if (string.IsNullOrEmpty(msg.GetParam("_velocity_id")))
                        {
                            Msg message = SharpUtils.CoreMessageHelper.GetDeleteObjectMessage(msg.SourceType, msg.SourceId);
                            SendIntellectMessage(message);
                            break;
                        }

                        // Doors get the VelocityDoor subclass so door states can be set on them;
                        // findDoorByObjectAddress only returns objects of that class.
                        if (msg.SourceType == ("VELOCITY_DOOR"))
                        {
                            // A missing _velocity_address gives an empty address, which matches
                            // events whose trimmed address is empty. A repeated INIT for the same
                            // type and id adds another entry, and lookups with Find use the first
                            // one.
                            _objects.Add(new VelocityDoor(msg.SourceType, msg.SourceId, msg.GetParam("parent_id"),
                                msg.GetParamAsInt32("_velocity_id"),
                                msg.ContainsParam("_velocity_address")
                                    ? msg.GetParam("_velocity_address")
                                    : string.Empty, 
                                this));
                        }
                        else
                        {
                            _objects.Add(new VelocityObject(msg.SourceType, msg.SourceId, msg.GetParam("parent_id"),
                                msg.GetParamAsInt32("_velocity_id"),
                                msg.ContainsParam("_velocity_address")
                                    ? msg.GetParam("_velocity_address")
                                    : string.Empty, 
                                this));
                        }

                        break;
                    case "DELETE":
                        // Removes every entry with this type and id, including duplicates from
                        // repeated INITs.
                        _objects.RemoveAll(o => o.IntellectType == msg.SourceType && o.IntellectId == msg.SourceId);
                        break;
                }
            }

            #endregion

            #region Обработка алаомв

            // Any source type qualifies; the object is looked up by type and id and each alarm id
            // it holds is acknowledged through RPC. A failed acknowledgement sends an ERROR
            // message with the response text to the same object and moves on to the next id.
            if (msg.Action == "HANDLE_ALARMS")
            {
                var intellectObject =
                    _objects.Find(o => o.IntellectType == msg.SourceType && o.IntellectId == msg.SourceId);
                if (intellectObject != null)
                {
                    // A copy: the server's acknowledgement event drops the id from AlarmIds meanwhile.
                    new List<int>(intellectObject.AlarmIds).ForEach(alarmId =>
                    {
                        var res = string.Empty;
                        if (!_velocityServer.RPC.AlarmAcknowledge(alarmId, ref res))
                        {
                            var errorMsg = string.Format("Failed to acknowledge alarm. AlarmId = {0} Response = {1}",
                                alarmId, res);
                            var errMsg = new Msg(msg.SourceType, msg.SourceId, "ERROR");
                            setParam0(errMsg, errorMsg);
                            SendIntellectMessage(errMsg);
                            Program.Log.InfoFormat(errorMsg);
                        }

                        Program.Log.InfoFormat("Alarm {0} was acknowledged.", alarmId);
                    });
                }
            }

            #endregion

            #region Обработка реакции на Real-Time (реализовано только для дверей)

            // Door commands use the server's numeric id from _velocity_id, not the core id.
            if (msg.SourceType == ("VELOCITY_DOOR"))
            {
                var dev = _objects.Find(x => x.IntellectType == msg.SourceType && x.IntellectId == msg.SourceId);
                // This returns from processCommands rather than skipping the message, so anything
                // still queued waits for the worker's next pass. A DELETE for a door lands here,
                // since the DELETE region above has already removed the door.
                if (dev == null)
                    return;

                string response = null;
                bool result = false;

                // Actions outside these four, including INIT, leave result false and response
                // null, which is still logged.
                switch (msg.Action)
                {
                    case "LOCK":
                        result = _velocityServer.RPC.DoorLockOpen(dev.Id, ref response);
                        break;
                    case "UNLOCK":
                        result = _velocityServer.RPC.DoorUnlock(dev.Id, ref response);
                        break;
                    case "RELOCK":
                        result = _velocityServer.RPC.DoorRelock(dev.Id, ref response);
                        break;
                    case "MOMENTARY_ACCESS":
                        result = _velocityServer.RPC.DoorMomentaryAccess(dev.Id, ref response);
                        break;
                }
                Program.Log.InfoFormat("Reaction result: {0}. Response: {1}", result, response);
            }

            #endregion
        }
    }

    private void needToReadAllUnacknowledgedAlarms()
    {
        Msg message = new Msg("VELOCITY", IntellectId, "READ_ALARMS");
        SendMsg(ref message);
    }

    /// <summary>
    /// Each successful connect reports CONNECTED and posts READ_ALARMS for this object.
    /// </summary>
    private void velocityServer_ConnectionSuccess()
    {
        Program.Log.Info("velocityServer_ConnectionSuccess");

        SendIntellectMessage(new Msg("VELOCITY", IntellectId, "CONNECTED"));
        needToReadAllUnacknowledgedAlarms();
    }

    private void velocityServer_ConnectionFailure(string failureMessage)
    {
        Program.Log.InfoFormat("velocityServer_ConnectionFailure {0}", failureMessage);

        var messageToIntellect = new Msg("VELOCITY", IntellectId, "DISCONNECTED");
        // The reason text is clipped to Params.MAX_P0_LENGTH characters, the same rule setParam0
        // applies.
        messageToIntellect.SetParam("param0", failureMessage.Substring(0, Math.Min(Params.MAX_P0_LENGTH, failureMessage.Length)));
        SendIntellectMessage(messageToIntellect);
    }

    private void velocityServer_OnDisconnect(bool ForceShutdown)
    {
        Program.Log.Info("velocityServer_OnDisconnect");
        SendIntellectMessage(new Msg("VELOCITY", IntellectId, "DISCONNECTED"));
    }

    /// <summary>
    /// The trimmed address is used for both the door-state update and the object lookup. The core
    /// message's action is the numeric event id as text; an unknown address is logged and dropped,
    /// after the door-state update has already run.
    /// </summary>
    private void velocityServer_ExternalEvent(IExternalEvent extEvent)
    {
        string correctEventAddress = extEvent.Address.Trim();
        Program.Log.DebugFormat("velocity: velocityServer_ExternalEvent address: {0} alarm_id: {1}", correctEventAddress, extEvent.EventID);
        updateDoorState(extEvent.EventID, correctEventAddress);

        VelocityObject obj = _objects.Find(x => x.Address == correctEventAddress);
        if (obj == null)
        {
            Program.Log.InfoFormat("External event was received but object is not found. Address: {0} EventId: {1}", extEvent.Address, extEvent.EventID);
            return;
        }

        Msg msg = new Msg(obj.IntellectType, obj.IntellectId, extEvent.EventID.ToString());
        setDateAndTime(extEvent.ControllerTime, msg);
        setParam0(msg, extEvent.Description);
        SendIntellectMessage(msg);
    }

    /// <summary>
    /// Unlike external events, the action here is the event name from SystemTransactions, and the
    /// event is dropped when the address matches no object or the code is absent from that table.
    /// The first call to SystemTransactions.Inst loads its XML file; param1 carries the CARD value.
    /// </summary>
    private void velocityServer_SystemTransaction(ITransactionEvent velocityEvent)
    {
        string correctEventAddress = velocityEvent.Address.Trim();
        Program.Log.DebugFormat("velocity: velocityServer_SystemTransaction address: {0} alarm_id: {1}", correctEventAddress, velocityEvent.EventID);
        updateDoorState(velocityEvent.EventID, correctEventAddress);
        
        VelocityObject obj = _objects.Find(x => x.Address == correctEventAddress);
        if (obj == null)
        {
            Program.Log.InfoFormat("velocityServer_SystemTransaction unknow object. Address: {0} EventID: {1}", velocityEvent.Address, velocityEvent.EventID);
            return;
        }

        var eventName = SystemTransactions.Inst.GetEventNameByCode(velocityEvent.EventID);
        if (string.IsNullOrEmpty(eventName))
        {
            Program.Log.InfoFormat("velocityServer_SystemTransaction unknow EventID. Address: {0} EventID: {1}", velocityEvent.Address, velocityEvent.EventID);
            return;
        }

        var msg = new Msg(obj.IntellectType, obj.IntellectId, eventName);
        setParam0(msg, velocityEvent.Description);
        msg.SetParam("param1", velocityEvent.CARD);
        SendIntellectMessage(msg);
    }

    /// <summary>
    /// Clears the alarm ids of every object, then calls SetNormalState on each object still in
    /// ALARM state; nothing is queried from the server here.
    /// </summary>
    private void readAllUnacknowledgeAlarms()
    {
        Program.Log.Info("readAllUnacknowledgeAlarms is started");

        _objects.ForEach(obj => obj.AlarmIds.Clear());

        _objects.ForEach(obj =>
        {
            if (obj.State == VelocityObjectState.ALARM)
            {
                obj.SetNormalState();
            }
        });

        Program.Log.Info("readAllUnacknowledgeAlarms is finished");
    }

    /// <summary>
    /// Обработчик событий Velocity "оборудование переходит в режим тревоги"
    /// </summary>
    /// <param name="message"></param>
    private void velocityServer_AlarmActive(IAlarmActive message)
    {
        Program.Log.InfoFormat("AlarmActive: Address: {0} AlarmId: {1} EventId: {2} Description: {3}",
            message.Address, message.AlarmId, message.EventId, message.Description);
        string messageAddress = message.Address.Trim();
        // Every object's OnAlarmActive runs before the owner lookup below, which searches AlarmIds
        // for this alarm; when no object holds the id, the message stays addressed to this
        // VELOCITY object.
        _objects.ForEach(obj => obj.OnAlarmActive(message.AlarmId, messageAddress, message.EventId));

        Msg msg = new Msg("VELOCITY", IntellectId, "ALARM_ACTIVE");
        setIntellectTypeAndIdIfObjectExistInIntellect(message.AlarmId, msg);
        setDateAndTime(message.ServerTime, msg);
        setParam0(msg, message.Description);
        // param1 to param3 carry alarm id, event id and the untrimmed address.
        msg.SetParam("param1", message.AlarmId);
        msg.SetParam("param2", message.EventId);
        msg.SetParam("param3", message.Address);
        SendIntellectMessage(msg);

        Program.Log.DebugFormat("velocity: velocityServer_AlarmActive address: {0} alarm_id: {1}", messageAddress, message.EventId);
        updateDoorState(message.EventId, messageAddress);
    }

    /// <summary>
    /// Only event ids in _eventId2DoorState take effect. The address is rewritten to a door address
    /// and non-door objects are ignored, so an event whose address differs from a door's only in
    /// those codes can set that door's state.
    /// </summary>
    private void updateDoorState(int eventId, string address)
    {
        if (_eventId2DoorState.ContainsKey(eventId))
        {
            Program.Log.Debug("velocity: updateDoorState eventId fits");
            VelocityDoor door = findDoorByObjectAddress(address);
            if (door != null)
            {
                Program.Log.DebugFormat("Door found. Address: {0}", door.Address);
                // The setter sends the new state to the core immediately.
                door.DoorState = _eventId2DoorState[eventId];
            }
        }
    }

    /// <summary>
    /// Обработчик событий Velocity "режим тревоги очищен"
    /// </summary>
    /// <param name="message"></param>
    private void velocityServer_AlarmSecured(IHirschMessage message)
    {
        Program.Log.InfoFormat("AlarmSecured: Address: {0} MessageDescription: {1} MessageValues: {2}",
            message.Address, message.MessageDescription, message.MessageValues);

        Msg msg = new Msg("VELOCITY", IntellectId, "ALARM_SECURED");
        setDateAndTime(message.DateTimePC, msg);
        // param0 is MessageValues up to its first comma, e.g. "12,Door A" gives "12"; without a
        // comma the whole string is used before clipping.
        int i = message.MessageValues.IndexOf(',');
        if (i == -1)
        {
            i = message.MessageValues.Length;
        }
        string param = message.MessageValues.Substring(0, i);
        setParam0(msg, param);
        msg.SetParam("param1", message.MessageID);
        msg.SetParam("param2", message.Address);
        msg.SetParam("param3", message.MessageType);
        SendIntellectMessage(msg);
    }

    private void velocityServer_AlarmCleared(int alarmID, DateTime timeStamp, string operator_, string workstation, short CLRType)
    {
        Program.Log.InfoFormat("AlarmCleared AlarmId: {0}", alarmID);
        handleAlarmAcknowledgedOrCleared(alarmID, timeStamp, operator_, workstation, CLRType, "ALARM_CLEARED");
    }

    private void velocityServer_AlarmAcknowledged(int alarmID, DateTime timeStamp, string operator_, string workstation, short ACKType)
    {
        Program.Log.InfoFormat("AlarmAcknowledged AlarmId: {0}", alarmID);
        handleAlarmAcknowledgedOrCleared(alarmID, timeStamp, operator_, workstation, ACKType, "ALARM_ACKNOW");
    }

    /// <summary>
    /// The message is built first because sendAlarmEvent finds the owner through AlarmIds, and
    /// OnAlarmClearedOrAcknowledged drops the id (see HANDLE_ALARMS); in the other order the
    /// message would stay addressed to this VELOCITY object.
    /// </summary>
    private void handleAlarmAcknowledgedOrCleared(int alarmID, DateTime timeStamp, string operator_, string workstation, short type, string action)
    {
        sendAlarmEvent( alarmID, timeStamp, operator_, workstation, type, action);
        _objects.ForEach(obj => obj.OnAlarmClearedOrAcknowledged(alarmID));
    }

    /// <summary>
    /// The first object whose AlarmIds contains the id wins; with no match the message keeps its
    /// VELOCITY source.
    /// </summary>
    private void setIntellectTypeAndIdIfObjectExistInIntellect(int alarmID, ITV.Misc.Msg msg)
    {
        foreach (VelocityObject obj in _objects)
        {
            if (obj.AlarmIds.Contains(alarmID))
            {
                msg.SourceType = obj.IntellectType;
                msg.SourceId = obj.IntellectId;
                return;
            }
        }
    }

    private void sendAlarmEvent(int alarmID, DateTime timeStamp, string operator_, string workstation, short type, string action)
    {
        Msg msg = new Msg("VELOCITY", this.IntellectId, action);
        this.setIntellectTypeAndIdIfObjectExistInIntellect(alarmID, msg);
        setDateAndTime(timeStamp, msg);
        // param0 is clipped by setParam0, so long operator or workstation names can cut off the
        // Type field.
        setParam0(msg, string.Format("AlarmId: {0} Operator: {1} Workstation: {2} Type: {3}", alarmID, operator_, workstation, type));
        msg.SetParamInt("param1", alarmID);
        SendIntellectMessage(msg);
    }

    private void setParam0(Msg msg, string param0)
    {
        // Clips to Params.MAX_P0_LENGTH characters; shorter text passes unchanged.
        msg.SetParam("param0", param0.Substring(0, Math.Min(param0.Length, Params.MAX_P0_LENGTH)));
    }

    private static void setDateAndTime(DateTime dateTime, Msg msg)
    {
        // Two-digit day, month and year separated by dashes, and a 24-hour time.
        msg.SetParam("date", dateTime.ToString("dd-MM-yy"));
        msg.SetParam("time", dateTime.ToString("HH:mm:ss"));
    }

    /// <summary>
    /// Needs a live connection. Controllers go first, and children are created under parents named
    /// by createControllerIntellectId.
    /// </summary>
    private void syncTree()
    {
        if (!_velocityServer.IsConnected)
        {
            Program.Log.Info("Failed to sync tree. Server is not connected.");
            return;
        }

        Program.Log.Info("SyncTree is started");
        syncControllers();
        syncDoors();
        syncReaders();
        syncExpInputs();
        Program.Log.Info("SyncTree is finished");
    }

    /// <summary>
    /// For each controller the server returns, sends an update when a VELOCITY_CONTROLLER with the
    /// derived id is already known, otherwise a create under this object. Known controllers the
    /// server did not return are then deleted.
    /// </summary>
    private void syncControllers()
    {
        List<string> intellectIds = new List<string>();
        var controllers = _velocityServer.GetControllers();
        while (controllers.MoveNext())
        {
            var controller = controllers.Current;
            var param = new Dictionary<string, object>();
            param["_velocity_id"] = controller.ControllerID;
            param["_velocity_name"] = controller.Name;
            param["name"] = controller.Name;
            param["_velocity_address"] = controller.Address;
            // For example, with IntellectId "1" and ControllerID 3 the id is "1.3".
            string intellectId = createControllerIntellectId(controller.ControllerID.ToString());

            if (isObjectExist("VELOCITY_CONTROLLER", intellectId))
            {
                SendIntellectMessage(
                    SharpUtils.CoreMessageHelper.GetUpdateObjectMessage("VELOCITY_CONTROLLER", intellectId, param));
            }
            else
            {
                
                SendIntellectMessage(
                    SharpUtils.CoreMessageHelper.GetCreateObjectMessage("VELOCITY_CONTROLLER", intellectId, IntellectId,
                        param));
            }

            intellectIds.Add(intellectId);
        }

        deleteNonexistentObjects(intellectIds, "VELOCITY_CONTROLLER");
    }

    /// <summary>
    /// Expansion inputs are read directly from the SQL database with integrated Windows
    /// authentication, taking only rows with Visible=1. Any exception is printed to the console,
    /// and since the delete step sits inside the try, a failure also skips deleting stale inputs.
    /// </summary>
    private void syncExpInputs()
    {
        List<string> intellectIds = new List<string>();
        try
        {
            using (SqlConnection connection = new SqlConnection(string.Format("Server={0};Database={1};Trusted_Connection=True;", _sqlServer, _database)))
            {
                using (SqlCommand command = new SqlCommand(
                "select Address,ExpInputID,InputIndex,ControllerID,Name from expInputs where Visible=1", connection))
                {
                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var param = new Dictionary<string, object>();
                            param["_velocity_address"] = reader["Address"].ToString();
                            string id = reader["ExpInputID"].ToString();
                            param["_velocity_id"] = id;
                            string name = reader["Name"].ToString();
                            param["_velocity_name"] = name;
                            param["name"] = name;
                            string controllerId = reader["ControllerID"].ToString();
                            string intellectId = sendCreateOrUpdateObjectMessageForChildObject("VELOCITY_EXP_INPUT", id, controllerId, param);
                            intellectIds.Add(intellectId);
                        }
                    }
                }
            }

            deleteNonexistentObjects(intellectIds, "VELOCITY_EXP_INPUT");
        }
        catch (Exception e)
        {
            Console.WriteLine(e.ToString());
        }
    }

    /// <summary>
    /// Doors come from the server's RPC interface; each becomes a child of its controller id.
    /// </summary>
    private void syncDoors()
    {
        List<string> intellectIds = new List<string>();
        var doors = _velocityServer.RPC.GetDoors();
        while (doors.MoveNext())
        {
            var door = doors.Current;
            var param = new Dictionary<string, object>();
            param["_velocity_address"] = door.Address;
            string id = door.ID.ToString();
            param["_velocity_id"] = id;
            param["_velocity_name"] = door.Name;
            param["name"] = door.Name;
            string controllerId = door.ControllerId.ToString();
            string intellectId = sendCreateOrUpdateObjectMessageForChildObject("VELOCITY_DOOR", id, controllerId, param);
            intellectIds.Add(intellectId);
        }

        deleteNonexistentObjects(intellectIds, "VELOCITY_DOOR");
    }

    /// <summary>
    /// Readers come from a door-group adapter built on the connected server and disposed once
    /// enumeration finishes; the delete step runs after disposal.
    /// </summary>
    private void syncReaders()
    {
        List<string> intellectIds = new List<string>();
        // Инициализируем и запускаем сервер подсистемы доступом ('door groups')
        using (VelocityDoorGroups.VelocityDGAdapter adapter = new VelocityDoorGroups.VelocityDGAdapter())
        {
            adapter.Init(_velocityServer, false);

            var readers = adapter.GetReaders();
            while (readers.MoveNext())
            {
                var reader = readers.Current;
                var param = new Dictionary<string, object>();
                string id = reader.ReaderID.ToString();
                param["_velocity_id"] = id;
                param["_velocity_name"] = reader.ReaderName;
                param["name"] = reader.ReaderName;
                string controllerId = reader.ControllerID.ToString();
                param["_velocity_address"] = reader.Address;
                string intellectId =
                    sendCreateOrUpdateObjectMessageForChildObject("VELOCITY_READER", id, controllerId, param);
                intellectIds.Add(intellectId);
            }
        }

        deleteNonexistentObjects(intellectIds, "VELOCITY_READER");
    }

    /// <summary>
    /// Only sends delete messages; _objects is changed by the DELETE handling in processCommands.
    /// An empty id list, such as when the server returns no doors, marks every local object of that
    /// type for deletion.
    /// </summary>
    private void deleteNonexistentObjects(List<String> intellectIds, string objectType)
    {
        List<VelocityObject> objects = _objects.FindAll(o => o.IntellectType == objectType);
        foreach (VelocityObject obj in objects)
        {
            if (!intellectIds.Contains(obj.IntellectId))
            {
                SendIntellectMessage(CoreMessageHelper.GetDeleteObjectMessage(obj.IntellectType, obj.IntellectId));
            }
        }
    }

    private bool isObjectExist(string intellectObjectType, string intellectObjectId)
    {
        return _objects.Exists(o => o.IntellectType == intellectObjectType && o.IntellectId == intellectObjectId);
    }

    /// <summary>
    /// Existence is checked against _objects only, so before the children's INIT messages arrive
    /// every child is sent as a create. Returns the derived id so callers can collect it for
    /// deleteNonexistentObjects.
    /// </summary>
    private string sendCreateOrUpdateObjectMessageForChildObject(string childIntellectType, string childId, string controllerId, Dictionary<string,object> objParams)
    {
        string childIntellectId = createChildObjectId(controllerId, childId);
        if (isObjectExist(childIntellectType, childIntellectId))
        {
            SendIntellectMessage(SharpUtils.CoreMessageHelper.GetUpdateObjectMessage(childIntellectType, childIntellectId, objParams));
        }
        else
        {
            string parentIntellectId = createControllerIntellectId(controllerId);
            SendIntellectMessage(SharpUtils.CoreMessageHelper.GetCreateObjectMessage(childIntellectType, childIntellectId,
                parentIntellectId, objParams));
        }

        return childIntellectId;
    }

    private string createControllerIntellectId(string controllerId)
    {
        return string.Format("{0}.{1}", IntellectId, controllerId);
    }

    /// <summary>
    /// For example, IntellectId "1", controller "3" and child "7" give "1.3.7".
    /// </summary>
    private string createChildObjectId(string controllerId, string childId)
    {
        return string.Format("{0}.{1}", createControllerIntellectId(controllerId), childId);
    }
   

    /// <summary>
    /// Every occurrence of BI, RD or SM in the address is replaced by DR before the lookup; the
    /// result is null when no object has that address or the match is not a VelocityDoor.
    /// </summary>
    private VelocityDoor findDoorByObjectAddress(string objectAddress)
    {
        string doorAddress = objectAddress.Replace("BI", "DR").Replace("RD", "DR").Replace("SM", "DR");
        VelocityObject obj = _objects.Find(o => o.Address == doorAddress);
        if (obj == null)
        {
            return null;
        }

        return obj as VelocityDoor;
    }

    /// <summary>
    /// These overloads pass string.Empty as the fourth Msg argument; the Msg overload sends the
    /// message as is.
    /// </summary>
    internal void SendIntellectMessage(string sourceType, string sourceId, string action)
    {
        Msg msg = new Msg(sourceType, sourceId, action, string.Empty);
        SendMsg(ref msg);
    }

    internal void SendIntellectMessage(string sourceType, string sourceId, string action, string param0)
    {
        Msg msg = new Msg(sourceType, sourceId, action, string.Empty);
        msg.SetParam("param0", param0);
        SendMsg(ref msg);
    }

    internal void SendIntellectMessage(Msg message)
    {
        SendMsg(ref message);
    }

    private void sendIntellectMessage(string action)
    {
        SendIntellectMessage("VELOCITY", IntellectId, action);
    }

    #region IntellectMessage handler

    public override void OnMessage(ref Msg message)
    {
        // Called on the platform's thread. The Queue is locked because it is also read by the
        // worker thread.
        lock (_messageQueue)
        {
            // Handling happens later, on the worker's next pass.
            _messageQueue.Enqueue(message);
        }
    }

    /// <summary>
    /// Only sets the stop flag and returns without waiting; the worker finishes its current pass,
    /// then disconnects.
    /// </summary>
    public override void Release()
    {
        Program.Log.DebugFormat("> {0}", IntellectId);
        _needToStopCommunicate = true;
        Program.Log.DebugFormat("< {0} ok", IntellectId);
    }

    #endregion
}

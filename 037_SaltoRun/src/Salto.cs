/*
 * Bridges a host messaging system and a Salto access-control server. OnMessage dispatches each
 * incoming message by source type and action to worker objects for doors, zones, access levels,
 * users, encoders, the calendar and timezones. Commands reach the server in two ways: SendAtOnce
 * sends on the caller's thread and returns the reply, while SendToQueue appends to a concurrent
 * queue that a background thread drains, handing each reply back to its sender. A second
 * background thread polls the audit trail and turns events into host messages, keeping the newest
 * event time in _lastAuditRead and reporting it back as last_audit_trail. INIT has to arrive
 * first, because it stores the source id, connects and starts both threads.
 */
using SharpUtils;
using SharpHandlers;
using Salto.Run.Types;
using ITV.Misc;
using System;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Collections.Generic;
using log4net;
using Salto.Properties;
using System.IO;
using System.Reflection;
using log4net.Config;
using System.Linq;
using System.Text;
using System.Collections.Concurrent;
using System.Globalization;


namespace Salto.Run
{
    /// <summary>
    /// Its state is used from the host message thread, the event-reading thread, the queue thread
    /// and any config-write thread. Only the command queue is a concurrent collection.
    /// </summary>
    public class Salto : IntellectMessageHandler
    {

        /// <summary>
        /// Shared by every instance and assigned once in the static constructor, so it exists
        /// before any instance runs.
        /// </summary>
        public static log4net.ILog Log;
        /// <summary>
        /// Every occurrence of ".run" and ".exe" in the assembly path is replaced, so for example
        /// C:\app\Salto.exe becomes C:\app\Salto.config1.
        /// </summary>
        public static string ConfigFile =
            Assembly.GetExecutingAssembly().Location.Replace(".run",".config1").Replace(".exe", ".config1");

        /// <summary>
        /// Stays null until the SALTO INIT message sets it. It is the source id on SALTO-level
        /// replies such as LINK_ON, the CFG_WRITE_* messages and SERVER_ERROR.
        /// </summary>
        private string _sourceId;
        /// <summary>
        /// The last link state seen by netLinkChange. It decides whether LINK_LOST is sent and
        /// which state a door gets on INIT.
        /// </summary>
        private bool _wasConnected;

        private Network _net;
        private DoorWorker _doorWorker;
        private ZoneWorker _zoneWorker;
        private AccessLevelWorker _levelWorker;
        private UserWorker _userWorker;
        private Encoders _encoders;
        /// <summary>
        /// When empty, person setup still writes the user to the server but assigns or updates no
        /// key.
        /// </summary>
        private string _defaultEncoderId;
        private Calendar _calendar;
        private SaltoDBTimezoneTable _timezone;
        /// <summary>
        /// Guards the reset and the checks of _stopLoadACS, so a SEND_CFG clearing the flag and a
        /// running write reading it do not interleave.
        /// </summary>
        private object _loadACSLocker;
        /// <summary>
        /// Set by BREAK_CFG and cleared by SEND_CFG. It is volatile so the write thread sees a
        /// change made on the message thread.
        /// </summary>
        private volatile bool _stopLoadACS;

        private Thread _threadACS;
        private Thread _thSendFromQueue;
        private Thread _threadReadEvents;

        /// <summary>
        /// Lower bound of the audit-trail filter. It only moves forward as newer events are
        /// processed.
        /// </summary>
        private DateTime _lastAuditRead;
        /// <summary>
        /// Maximum events per audit read. A missing or non-positive parameter becomes 200.
        /// </summary>
        private int _messageCount;

        /// <summary>
        /// Each entry pairs the object that queued a command with the command, so the reply can go
        /// back to that object.
        /// </summary>
        private ConcurrentQueue<Tuple<object, CommandArgs>> _cmdToSend;

        /// <summary>
        /// The last connect or disconnect operation code per host door id. A CONNECT or DISCONNECT
        /// message is sent only when the code differs from the stored one.
        /// </summary>
        private Dictionary<string, int> DoorStates;

        /// <summary>
        /// If the config file is missing, the exception thrown below is caught and printed to the
        /// console. A logger is still obtained, so Log is never null afterwards.
        /// </summary>
        static Salto()
        {
            try
            {
                if (File.Exists(ConfigFile))
                {
                    // Configure reads log4net settings from the application configuration.
                    // ConfigureAndWatch then applies ConfigFile and reapplies it whenever that
                    // file changes.
                    XmlConfigurator.Configure();
                    XmlConfigurator.ConfigureAndWatch(new FileInfo(ConfigFile));

                }
                else
                {
                    // Thrown only to reach the shared catch block, which prints the message
                    // instead of failing type initialisation.
                    throw new FileNotFoundException(string.Format("File '{0}' not found", ConfigFile));
                }
            }
            catch (Exception x)
            {
                Console.WriteLine("Init log4net: " + x.Message);
            }
            // The logger is named after the Program type, so every instance logs under that one
            // name.
            Log = LogManager.GetLogger(typeof(Program));
            Log.Info("===================================================================================================");
        }

        /// <summary>
        /// Only wires events and creates the workers. No connection or thread exists until a SALTO
        /// INIT message arrives.
        /// </summary>
        public Salto(string sId) : base(sId)
        {
            _loadACSLocker = new object();
            _net = new Network();
            // Link changes drive LINK_ON and LINK_LOST messages and the state sent for every known
            // door.
            _net.LinkChange += new EventHandler<LinkChangeArgs>(netLinkChange);

            _doorWorker = new DoorWorker();
            _zoneWorker = new ZoneWorker();
            _levelWorker = new AccessLevelWorker();
            _userWorker = new UserWorker();
            _encoders = new Encoders();
            _calendar = new Calendar();
            _timezone = new SaltoDBTimezoneTable();
            _defaultEncoderId = string.Empty;

            // These three send their commands through the queue rather than synchronously, so
            // their replies come back on the queue thread.
            _encoders.SendCommand += new EventHandler<CommandArgs>(SendToQueue);
            _calendar.SendCommand += new EventHandler<CommandArgs>(SendToQueue);
            _timezone.SendCommand += new EventHandler<CommandArgs>(SendToQueue);

            // Server exceptions raised by any worker become a SERVER_ERROR message on the SALTO
            // object.
            _doorWorker.ServerException += new EventHandler<SaltoCommandExceptionArgs>(workerServerException);
            _zoneWorker.ServerException += new EventHandler<SaltoCommandExceptionArgs>(workerServerException);
            _levelWorker.ServerException += new EventHandler<SaltoCommandExceptionArgs>(workerServerException);
            _userWorker.ServerException += new EventHandler<SaltoCommandExceptionArgs>(workerServerException);
            _encoders.ServerException += new EventHandler<SaltoCommandExceptionArgs>(workerServerException);
            // Messages produced when an encoder finishes a key are forwarded unchanged to the
            // host.
            _encoders.KeyDone += encoderKeyDone;

            _cmdToSend = new ConcurrentQueue<Tuple<object, CommandArgs>>();

            // Replaced when INIT parses last_audit_trail, and kept within seven days of the
            // current time there.
            _lastAuditRead = DateTime.MinValue;
            DoorStates = new Dictionary<string, int>();
        }


        /// <summary>
        /// Polls every 500 ms while the link is up. After a failed poll it drops the link and calls
        /// Reconnecting. Reconnecting starts a fresh thread on this method, and this one ends.
        /// </summary>
        private void EventReadingThread()
        {
            // The link is checked before each poll, so a link dropped by another thread also ends
            // this loop and leads into Reconnecting.
            while (_net.IsLink)
            {
                // Returns false only when an exception escapes the audit read. A server-side error
                // reply still counts as success.
                if (!timerAuditTrail_Elapsed())
                {
                    _net.Disconnect(false);
                    break;
                }
                // With the default _messageCount of 200, this allows at most about 400 events per
                // second to be read.
                Thread.Sleep(500);
            }
            Reconnecting();
        }

        /// <summary>
        /// Retries every 500 ms with no limit and blocks the calling thread until the link is back.
        /// The queue thread runs its own retry loop, so both threads may call Reconnect at the same
        /// time.
        /// </summary>
        private void Reconnecting()
        {
            while (!_net.Reconnect()) Thread.Sleep(500);
            // The field is overwritten so that Release aborts the current reader rather than one
            // that has already ended.
            _threadReadEvents = new Thread(EventReadingThread);
            _threadReadEvents.IsBackground = true;
            _threadReadEvents.Start();
        }

        /// <summary>
        /// Blocks the caller until the reply arrives and bypasses the queue, so commands already
        /// queued may still be pending when it returns. Callers check for an empty CmdName or a
        /// SaltoException reply themselves.
        /// </summary>
        public CommandArgs SendAtOnce(CommandArgs cmdArgs)
        {
            return _net.sendCommand(cmdArgs);
        }

        /// <summary>
        /// Drains the command queue only while the link is up. The reply goes back to the sender
        /// when it is an ICommandSender. After reconnecting,
        /// a fresh thread takes over and this one ends, so only one drainer runs per link.
        /// </summary>
        private void sendFromQueue()
        {
            // The loop naps while the queue is empty.
            while (_net.IsLink)
            {
                Tuple<object, CommandArgs> command;
                // An entry with a null sender or command is dequeued and discarded, and the loop
                // then sleeps as if the queue were empty.
                if (_cmdToSend.TryDequeue(out command) && (command != null) && (command.Item2 != null) && (command.Item1 != null))
                {
                    // The reply is discarded when the sender does not implement ICommandSender.
                    CommandArgs resp = _net.sendCommand(command.Item2);
                    if (command.Item1 is ICommandSender) (command.Item1 as ICommandSender).ProcessResponse(resp);
                }
                else Thread.Sleep(10);
            }
            while (!_net.Reconnect()) Thread.Sleep(500);
            // Commands queued while the link was down stay in the queue and are sent by this new
            // thread.
            _thSendFromQueue = new Thread(sendFromQueue);
            _thSendFromQueue.IsBackground = true;
            _thSendFromQueue.Start();
        }

        /// <summary>
        /// Its signature matches EventHandler&lt;CommandArgs&gt;, so worker SendCommand events
        /// subscribe to it directly. It never blocks.
        /// </summary>
        void SendToQueue(object sender, CommandArgs cmdArgs)
        {
            _cmdToSend.Enqueue(new Tuple<object, CommandArgs>(sender, cmdArgs));
        }

        /// <summary>
        /// Unknown source types and actions are ignored. Every message is logged at debug level
        /// first.
        /// </summary>
        public override void OnMessage(ref ITV.Misc.Msg msg)
        {
            Log.DebugFormat("> {0}", msg);
            switch (msg.SourceType)
            {
                case "SALTO":
                    switch (msg.Action)
                    {
                        case "INIT":
                            _sourceId = msg.SourceId;
                            _defaultEncoderId = msg.GetParam("encoder_id");
                            _messageCount = msg.GetParamAsInt32("message_count");
                            // A message_count of 0, a negative value or a missing value gives 200.
                            if (_messageCount <= 0) _messageCount = 200;
                            var acsParser = new ACSParser();
                            // If acs_param cannot be parsed, the user list is left as it is and
                            // the rest of INIT still runs.
                            if (parseACSConfigMessage(msg, ref acsParser))
                            {
                                _userWorker.UpdateUsers(acsParser.GetUsers());
                            }
                            _levelWorker.ProcessIntellectMessage(msg);
                            _userWorker.ProcessIntellectMessage(msg);
                            // When parsing fails, the out value becomes DateTime.MinValue. The
                            // check below then moves it to exactly seven days before now. A stored
                            // value 30 days old is also moved up to seven days ago.
                            DateTime.TryParseExact(msg.GetParam("last_audit_trail"), ParamForObject.LAST_AUDIT_TRAIL_FORMAT, CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out _lastAuditRead);
                            if ((DateTime.Now - _lastAuditRead).TotalDays > 7)
                            {
                                _lastAuditRead = DateTime.Now;
                                _lastAuditRead = _lastAuditRead.Subtract(new TimeSpan(7,0,0,0));
                            }

                            // Connects before the threads start, so their first IsLink check can
                            // already see the link.
                            _net.Connect(msg);
                            // The event-reading and queue threads are created only once, because
                            // they reconnect by themselves.
                            if (_threadReadEvents == null)
                            {
                                _threadReadEvents = new Thread(EventReadingThread);
                                _threadReadEvents.IsBackground = true;
                                _threadReadEvents.Start();

                                _thSendFromQueue = new Thread(sendFromQueue);
                                _thSendFromQueue.IsBackground = true;
                                _thSendFromQueue.Start();
                            }
                            break;

                        case "SET_PARAMS":
                            _defaultEncoderId = msg.GetParam("encoder_id");
                            _messageCount = msg.GetParamAsInt32("message_count");
                            if (_messageCount <= 0) _messageCount = 200;
                            // Reconnects only if the link is down or the connection parameters
                            // differ from the current ones. Other parameter changes apply without
                            // dropping the link.
                            if ((!_net.IsLink)||_net.ConnectionParamChanged(msg))
                            {
                                _net.Disconnect(false);
                                _net.Connect(msg);
                            }
                            _userWorker.ProcessIntellectMessage(msg);
                            // When dynamic is non-zero, access ids for all users are recomputed,
                            // and an InsertOrUpdate command is queued for every user message the
                            // worker returns.
                            if (msg.GetParamAsInt32("dynamic") != 0)
                            {
                                _userWorker.UpdateAccessIds(_doorWorker.GetItems(), _zoneWorker.GetItems(), _levelWorker.GetItems(), false);
                                foreach (var param in _userWorker.GetSaltoUpdateMessages())
                                {
                                    SendToQueue(_userWorker, SHIP.CreateCommand("SaltoDBUser", "InsertOrUpdate", param));
                                }
                            }
                            break;

                        case "DELETE":
                            _net.Disconnect(true);
                            break;

                        case "RECONNECT":
                            _net.Reconnect();
                            break;

                        case "READ_TREE":
                            // Reads doors, encoders and zones from the server and builds host
                            // objects, but only when the link is up.
                            autoConfigure();
                            break;

                        case "SETUP_TIMEZONE":
                        case "SETUP_DELTIMEZONE":
                            _timezone.SetupTimezone(msg);
                            break;

                        case "SETUP_HOLIDAY":
                            _calendar.SetupCalendar(msg);
                            break;

                        case "SETUP_DELPERSON":
                            // Sends back a CHECK_PERSON query carrying the same person_id instead
                            // of deleting anything directly.
                            var resMsg = Utils.CreateMsg("SALTO", base.SourceId, "CHECK_PERSON", DateTime.Now);
                            resMsg.SetParam("person_id", msg.GetParam("person_id"));
                            base.SendMsg(ref resMsg);
                            break;

                        case "REAL_SETUP_PERSON":
                        case "REAL_DEL_PERSON":
                            processPersonMessage(msg);
                            break;

                        case "SEND_CFG":
                            // Each SEND_CFG starts a new write thread and overwrites _threadACS,
                            // so two writes can run at once if a second arrives before the first
                            // finishes.
                            lock (_loadACSLocker) _stopLoadACS = false;
                            _threadACS = new Thread(writeAllConfig);
                            _threadACS.IsBackground = true;
                            _threadACS.Start(msg);
                            break;

                        case "BREAK_CFG":
                            // Takes effect at the next stage boundary in writeAllConfig; the stage
                            // already running completes first.
                            _stopLoadACS = true;
                            break;

                        case "READ_DB":
                            syncUsers();
                            break;

                        case "SETUP_LEVEL":
                        case "SETUP_DELLEVEL":
                            processAccessLevelMessage(msg);
                            break;
                    }
                    break;
                case "SALTO_DOOR":
                    // The worker sees the message before processDoorMessage, so the door's Salto
                    // id mapping exists when the command is built.
                    _doorWorker.ProcessIntellectMessage(msg);
                    if (msg.Action == "INIT")
                    {
                        // A newly initialised door is shown as Normal only if the link was up at
                        // the last link change, and Unknown otherwise.
                        var stateMessage = CoreMessageHelper.GetSetStateMessage(msg.SourceType, msg.SourceId, _wasConnected ? IntellectStates.Normal : IntellectStates.Unknown);
                        base.SendMsg(ref stateMessage);
                    }
                    // Every door message passes through here. Only actions that map to a Salto
                    // door command are sent to the server.
                    processDoorMessage(msg);
                    break;
                case "SALTO_ENCODER":
                    // The host person id is replaced with the Salto user id before the encoder
                    // worker reads the message.
                    encodeUserIdInEncoderMessage(msg);
                    _encoders.ProcessIntellectMessage(msg);
                    break;
                case "SALTO_ZONE":
                    _zoneWorker.ProcessIntellectMessage(msg);
                    break;
            }

        }

        /// <summary>
        /// Modifies msg in place. If the person is unknown or has no Salto id, a warning is logged
        /// and the host id is left in the message.
        /// </summary>
        private void encodeUserIdInEncoderMessage(Msg msg)
        {
            if (!msg.ContainsParam("person_id")) return;
            var user = _userWorker.GetItems().Find(u => u.IntellectId == msg.GetParam("person_id"));
            if ((user == null)||string.IsNullOrEmpty(user.SaltoId))
            {
                Log.WarnFormat("User not found {0}",msg);
                return;
            }
            msg.SetParam("person_id",user.SaltoId);
        }

        /// <summary>
        /// Aborts both background threads and unhooks every handler before disconnecting, so no
        /// worker event reaches this instance afterwards.
        /// </summary>
        public override void Release()
        {
            Log.Debug(">");
            if (_threadReadEvents != null) _threadReadEvents.Abort();
            if (_thSendFromQueue != null) _thSendFromQueue.Abort();
            _net.LinkChange -= netLinkChange;
            _encoders.SendCommand -= SendToQueue;
            _calendar.SendCommand -= SendToQueue;
            _timezone.SendCommand -= SendToQueue;
            _net.Disconnect(true);
            _doorWorker.ServerException -= workerServerException;
            _zoneWorker.ServerException -= workerServerException;
            _levelWorker.ServerException -= workerServerException;
            _userWorker.ServerException -= workerServerException;
            _encoders.ServerException -= workerServerException;
            _encoders.KeyDone -= encoderKeyDone;

            Log.Debug("<");
        }

        /// <summary>
        /// The user is looked up again after UpdateUsers runs, so a person new to this worker gets
        /// a key assigned or updated in this call too.
        /// </summary>
        private void processPersonMessage(ITV.Misc.Msg message)
        {
            string personId = message.GetParam("person_id");
            bool isDeleted = message.Action == "REAL_DEL_PERSON";
            // For a deletion this is the only lookup, since the worker's user list is not changed
            // before the delete messages are built.
            var userItem = _userWorker.GetItems().Find(u => u.IntellectId == personId);
            var keyOnUsersList = false;
            List<Dictionary<string, object>> savedParams;
            if (!isDeleted)
            {
                // The lookup is repeated after UpdateUsers so a person added by this call is
                // found.
                _userWorker.UpdateUsers(message);
                userItem = _userWorker.GetItems().Find(u => u.IntellectId == personId);
                _userWorker.UpdateAccessIds(_doorWorker.GetItems(), _zoneWorker.GetItems(), _levelWorker.GetItems(), true);
                if ((userItem != null) && !string.IsNullOrEmpty(userItem.SaltoId))
                {
                    // Reads one user record starting at the Salto id. CurrentKeyExists in that
                    // record decides between updating the key and assigning a new one.
                    var users = SendAtOnce(SHIP.CreateCommand("SaltoDBUserList", "Read",
                        new Dictionary<string, object>() { { "StartingFromExtUserID", userItem.SaltoId }, { "MaxCount", 1 } }));
                    // An empty CmdName means no reply came back, and keyOnUsersList then stays
                    // false.
                    if ((!string.IsNullOrEmpty(users.CmdName)) && (!SaltoException.IsException(users)))
                    {
                        var userInfo = users.CmdParam.SelectSingleNode(Utils.GetInnerNodeName("SaltoDBUserList", "SaltoDBUser"));
                        if (userInfo != null) keyOnUsersList = BoolParser.Parse(userInfo.SelectSingleNode("CurrentKeyExists").InnerText);
                    }
                }
            }
            savedParams = isDeleted
                ? _userWorker.GetSaltoDeleteMessages(true, personId)
                : _userWorker.GetSaltoCreateMessages(personId);
            foreach (Dictionary<string, object> param in savedParams)
            {
                SendToQueue(_userWorker, SHIP.CreateCommand("SaltoDBUser", isDeleted ? "Delete" : "InsertOrUpdate", param));
                // Runs once for each parameter set, so an encoder call follows every queued
                // InsertOrUpdate for this person.
                if (!isDeleted && !string.IsNullOrEmpty(_defaultEncoderId) && (userItem != null) && !string.IsNullOrEmpty(userItem.SaltoId))
                {
                    if (keyOnUsersList)
                    {
                        _encoders.UpdateKey(_defaultEncoderId, userItem.SaltoId);
                    }
                    else
                    {
                        _encoders.AssingKey(_defaultEncoderId, userItem.SaltoId);
                    }
                }
            }
        }

        /// <summary>
        /// Setup parses the full ACS payload and refreshes the level list, and returns without
        /// sending anything if parsing fails. Deletion skips parsing. Both paths end by sending the
        /// updated level ids to the host.
        /// </summary>
        private void processAccessLevelMessage(ITV.Misc.Msg message)
        {
            string saltoGroupId = message.GetParam("level");
            bool isDeleted = message.Action == "SETUP_DELLEVEL";
            if (!isDeleted)
            {
                var acsParser = new ACSParser();
                if (!parseACSConfigMessage(message, ref acsParser)) return;
                var levels = acsParser.GetAccessLevels();
                _levelWorker.UpdateIntellectLevels(levels);
                // Access point ids are taken from the current door and zone lists, so doors and
                // zones have to be loaded for a level to reference them.
                _levelWorker.UpdateAccessPointsIds(_doorWorker.GetItems(), _zoneWorker.GetItems(), true);
            }
            List<Dictionary<string, object>> savedParams = isDeleted
                ? _levelWorker.GetSaltoDeleteMessages(true, saltoGroupId)
                : _levelWorker.GetSaltoCreateMessages(saltoGroupId);
            foreach (Dictionary<string, object> param in savedParams)
            {
                SendToQueue(_levelWorker, SHIP.CreateCommand("SaltoDBGroup", isDeleted ? "Delete" : "InsertOrUpdate", param));
            }
            // Sent after deletions too, so the host always gets the level id mapping after any
            // level change.
            var res = _levelWorker.GetUpdateAccessLevelIdsMessage(_sourceId);
            base.SendMsg(ref res);

        }

        /// <summary>
        /// The action is mapped to a door command and sent synchronously to the server. Each
        /// per-door result becomes a host message named after the command, or SERVER_ERROR.
        /// </summary>
        private void processDoorMessage(ITV.Misc.Msg message)
        {
            var doorCommand = Utils.GetSaltoDoorCommand(message.Action);
            var saltoDoorId = _doorWorker.GetSaltoId(message.SourceId);
            // Returns with nothing sent when the action maps to no door command.
            if ((message.SourceType != "SALTO_DOOR") || (string.IsNullOrEmpty(doorCommand))) return;
            // The request carries a single ExtDoorID element holding this door's Salto id.
            var res = SendAtOnce(SHIP.CreateCommand("OnlineDoor", doorCommand,
                new Dictionary<string, object>() { { "ExtDoorIDList", new XElement("ExtDoorID", saltoDoorId) } }));
            // A server exception is reported to the host as SERVER_ERROR on the door, with the
            // exception message as its parameter.
            if (SaltoException.IsException(res))
            {
                var exc = new SaltoException(res.CmdParam);
                var retMsg = Utils.CreateMsg("SALTO_DOOR", message.SourceId, "SERVER_ERROR", exc.Message, DateTime.Now);
                base.SendMsg(ref retMsg);
                return;
            }
            var actionResultList = res.CmdParam.SelectSingleNode("OnlineDoorActionResultList");
            // The reply is accepted only if its name starts with OnlineDoor, ends with the sent
            // command and contains a result list. Otherwise warnings are logged and the host gets
            // nothing.
            if ((!res.CmdName.StartsWith("OnlineDoor") || (!res.CmdName.EndsWith(doorCommand)) || (actionResultList == null)))
            {
                Log.WarnFormat("Unknown reply while sending door command {0} {1}", res.CmdName, res.CmdParam.OuterXml);
                Log.WarnFormat("resp {0}", res);
                return;
            }
            // Each result is mapped back to a host door through its DoorID. ErrorCode "0" gives
            // the command name in upper case with an empty parameter; any other code gives
            // SERVER_ERROR carrying that code.
            foreach (XmlNode actionResult in actionResultList.SelectNodes("OnlineDoorActionResult"))
            {
                var errorCode = actionResult.SelectSingleNode("ErrorCode").InnerText;
                string intelDoorId = _doorWorker.GetIntellectId(actionResult.SelectSingleNode("DoorID").InnerText);
                var retMsg = Utils.CreateMsg("SALTO_DOOR", intelDoorId,
                    (errorCode != "0") ? "SERVER_ERROR" : doorCommand.ToUpper(),
                    (errorCode != "0") ? errorCode : string.Empty, DateTime.Now);
                base.SendMsg(ref retMsg);
            }
        }

        /// <summary>
        /// Decodes acs_param from Base64, turns the bytes into text with Encoding.Default and
        /// parses it. A missing or malformed parameter, or any exception from the parser, yields
        /// false.
        /// </summary>
        private bool parseACSConfigMessage(ITV.Misc.Msg acs, ref ACSParser parser)
        {
            try
            {
                return parser.Parse(Encoding.Default.GetString(Convert.FromBase64String(acs.GetParam("acs_param"))));
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region NetworkEvents

        /// <summary>
        /// Logs the inner XML of a server request at debug level.
        /// </summary>
        void netRequestFromSalto(object sender, CommandArgs e)
        {
            Log.Debug(e.CmdParam.InnerXml);
        }

        /// <summary>
        /// LINK_ON is sent on every link-up. LINK_LOST is sent only if the link was up before, so a
        /// first failed connect reports no loss. Then every known door gets Normal or Unknown.
        /// </summary>
        void netLinkChange(object sender, LinkChangeArgs e)
        {
            ITV.Misc.Msg msg;
            if (e.IsLink)
            {
                msg = Utils.CreateMsg("SALTO", _sourceId, "LINK_ON", DateTime.Now);
                base.SendMsg(ref msg);
            }
            else if (_wasConnected)
            {
                msg = Utils.CreateMsg("SALTO", _sourceId, "LINK_LOST", DateTime.Now);
                base.SendMsg(ref msg);                
            }
            // Updated before the door loop so door states reflect the new link state.
            _wasConnected = e.IsLink;
            foreach (var item in _doorWorker.GetItems())
            {
                msg = CoreMessageHelper.GetSetStateMessage(item.IntellectType, item.IntellectId, _wasConnected ? IntellectStates.Normal : IntellectStates.Unknown);
                base.SendMsg(ref msg);
            }
        }

        #endregion

        #region salto commands

        private void readDoorsFromSalto(bool updateExisting)
        {
            var prms = new Dictionary<string, object>();
            // The door limit is sent as MaxCount on every page request.
            prms.Add("MaxCount", MaxBound.MAX_DOOR_COUNT);
            readObjectList(_doorWorker, "SaltoDBDoorList", "StartingFromExtDoorID", updateExisting, prms);
        }

        /// <summary>
        /// Clears all encoders and rebuilds them from a single Dataset.GetRows request limited to
        /// OutGetRows.MAX_COUNT rows, with no paging.
        /// </summary>
        private void readEncodersFromSalto()
        {
            _encoders.Clear();
            var msg = new OutGetRows() { DbEntityName = "Dataset_encoders", MaxRow = OutGetRows.MAX_COUNT };
            var param = SHIP.CreateNewParamNode(msg.GetParams());

            var res = SendAtOnce(new CommandArgs("Dataset.GetRows", param));
            var commandResult = new InGetRows();
            commandResult.Parse(res.CmdParam);
            _encoders.ParseRows(commandResult.RowList.Rows);
        }

        private void readZonesFromSalto(bool updateExisting)
        {
            var prms = new Dictionary<string, object>();
            prms.Add("MaxCount", MaxBound.MAX_ZONE_COUNT);
            // Also asks for door-zone membership, which UpdateZonesDoorIds later uses.
            prms.Add("ReturnMembership_Door_Zone", 1);
            readObjectList(_zoneWorker, "SaltoDBZoneList", "StartingFromExtZoneID", updateExisting, prms);
        }

        private void readAccessLevelsFromSalto(bool updateExisting)
        {
            var prms = new Dictionary<string, object>();
            prms.Add("MaxCount", MaxBound.MAX_ACCESS_LEVEL_COUNT);
            // Asks for group permissions on both doors and zones, which access level id mapping
            // relies on.
            prms.Add("ReturnAccessPermissions_Group_Door", 1);
            prms.Add("ReturnAccessPermissions_Group_Zone", 1);
            readObjectList(_levelWorker, "SaltoDBGroupList", "StartingFromExtGroupID", updateExisting, prms);
        }

        /// <summary>
        /// Reads pages until the reply's EOF marker is set. Each request starts from the Salto id
        /// of the last object the worker created, and the first request has no start id unless the
        /// worker already holds one. On a server exception or an empty reply it logs and stops,
        /// keeping the objects read so far. It writes the start id into requestParams, so the
        /// caller's dictionary changes.
        /// </summary>
        private void readObjectList<T>(ObjectWorker<T> worker, string listName, string startIdParamName, bool updateExisting, Dictionary<string, object> requestParams) where T : SaltoObject, new()
        {
            bool eof = false;
            do
            {
                string lastNewObjectId = worker.GetLastNewObjectSaltoId();
                if (!string.IsNullOrEmpty(lastNewObjectId))
                {
                    requestParams[startIdParamName] = lastNewObjectId;
                }
                var res = SendAtOnce(SHIP.CreateCommand(listName, "Read", requestParams));
                if (SaltoException.IsException(res))
                {
                    var exc = new SaltoException(res.CmdParam);
                    Log.ErrorFormat("Exception while getting {1} list: {0}", exc.ToString(), listName);
                    return;
                }
                if (string.IsNullOrEmpty(res.CmdName))
                {
                    Log.ErrorFormat("Got empty response while getting list {0}, probably no connection to server", listName);
                    return;
                }
                worker.CreateNewObjects(res.CmdParam.SelectNodes(Utils.GetInnerNodeName(listName, worker.GetSaltoElementName())), updateExisting);
                eof = SHIP.IsEOFReached(res.CmdParam);
            }
            while (!eof);
        }

        private void sendDoorMessagesToIntellect(bool createNew)
        {
            // For doors, host ids are generated when new host objects are created.
            sendConfigToIntellect(_doorWorker, createNew, true);
        }

        /// <summary>
        /// Every auto-configuration message from the encoder list is sent to the host under
        /// base.SourceId.
        /// </summary>
        private void createTreeOfEncoders()
        {
            var treeList = _encoders.GetAutoConfigList(base.SourceId);
            for (int i = 0; i < treeList.Length; i++)
            {
                base.SendMsg(ref treeList[i]);
            }
        }

        private void sendZoneMessagesToIntellect(bool createNew)
        {
            // Door ids in zones are refreshed first, so zone messages reference the doors
            // currently loaded.
            _zoneWorker.UpdateZonesDoorIds(_doorWorker.GetItems(), createNew);
            sendConfigToIntellect(_zoneWorker, createNew);
        }

        /// <summary>
        /// Update messages are always sent. Create messages are sent only when createNew is true,
        /// and _sourceId is passed as both ids.
        /// </summary>
        private void sendConfigToIntellect<T>(ObjectWorker<T> worker, bool createNew, bool createIntellectId = false) where T : SaltoObject, new()
        {
            var items = worker.GetIntellectUpdateMessages(_sourceId);
            for (int i = 0; i < items.Count; i++)
			{
			    var item = items[i];
			    base.SendMsg(ref item);
			}
            if (createNew)
            {
                items = worker.GetIntellectCreateMessages(_sourceId, _sourceId, createIntellectId);
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    base.SendMsg(ref item);
                }
            }
        }

        /// <summary>
        /// Runs on its own thread for a SEND_CFG message. The stages run in order: doors, zones,
        /// timezones, calendar, access levels and users. Zones need door ids, levels need door and
        /// zone ids, and users need all three. The stop flag is checked before each stage, and a
        /// stop sends CFG_WRITE_BROKEN. CFG_WRITE_DONE is sent once every command is queued, and
        /// the queue thread may still be sending them.
        /// </summary>
        private void writeAllConfig(object objMsg)
        {
            var msg = (Msg) objMsg;
            Msg retMsg;
            var acsParser = new ACSParser();
            // A payload that cannot be parsed, or a link that is down at the start, sends
            // CFG_WRITE_FAILED before any stage runs.
            if (!parseACSConfigMessage(msg, ref acsParser) || !_net.IsLink)
            {
                retMsg = Utils.CreateMsg("SALTO", _sourceId, "CFG_WRITE_FAILED", DateTime.Now);
                base.SendMsg(ref retMsg);
                return;
            }
            lock (_loadACSLocker) if (_stopLoadACS)
                {
                    sendConfigWriteBroken();
                    return;
                }
            writeDoors();
            lock (_loadACSLocker) if (_stopLoadACS)
                {
                    sendConfigWriteBroken();
                    return;
                }
            writeZones();
            lock (_loadACSLocker) if (_stopLoadACS)
                {
                    sendConfigWriteBroken();
                    return;
                }
            // Each timezone goes through the same handler as a SETUP_TIMEZONE message and is
            // queued to the server.
            foreach (var tmrMsg in acsParser.GetTimezones())
            {
                _timezone.SetupTimezone(tmrMsg);
            }
            lock (_loadACSLocker) if (_stopLoadACS)
                {
                    sendConfigWriteBroken();
                    return;
                }
            _calendar.SetupCalendar(acsParser.GetCalendar());
            lock (_loadACSLocker) if (_stopLoadACS)
                {
                    sendConfigWriteBroken();
                    return;
                }
            writeAccessLevels(acsParser.GetAccessLevels());
            lock (_loadACSLocker) if (_stopLoadACS)
                {
                    sendConfigWriteBroken();
                    return;
                }
            writeUsers(acsParser.GetUsers());
            retMsg = Utils.CreateMsg("SALTO", _sourceId, "CFG_WRITE_DONE", DateTime.Now);
            base.SendMsg(ref retMsg);
        }

        private void sendConfigWriteBroken()
        {
            var msg = Utils.CreateMsg("SALTO", _sourceId, "CFG_WRITE_BROKEN", DateTime.Now);
            base.SendMsg(ref msg);
        }

        /// <summary>
        /// Replaces the whole user set with the parsed list, then recomputes access ids from the
        /// loaded doors, zones and levels before queuing deletes and creates.
        /// </summary>
        private void writeUsers(Msg[] msgArr)
        {
            _userWorker.ReplaceUsers(msgArr);
            _userWorker.UpdateAccessIds(_doorWorker.GetItems(), _zoneWorker.GetItems(), _levelWorker.GetItems(), false);
            writeConfigToSalto(_userWorker);
        }

        /// <summary>
        /// Loads the server's doors without overwriting existing items, queues the server changes,
        /// then sends host updates but creates no new host objects.
        /// </summary>
        private void writeDoors()
        {
            readDoorsFromSalto(false);
            writeConfigToSalto(_doorWorker);
            sendDoorMessagesToIntellect(false);
        }

        private void writeZones()
        {
            readZonesFromSalto(false);
            _zoneWorker.UpdateZonesDoorIds(_doorWorker.GetItems(), false);
            writeConfigToSalto(_zoneWorker);
            sendZoneMessagesToIntellect(false);
        }

        /// <summary>
        /// The host levels are set before the server groups are read, so the worker has both sides
        /// when it builds the delete and create lists.
        /// </summary>
        private void writeAccessLevels(List<AccessLevel> levels)
        {
            _levelWorker.UpdateIntellectLevels(levels);
            readAccessLevelsFromSalto(false);
            _levelWorker.UpdateAccessPointsIds(_doorWorker.GetItems(), _zoneWorker.GetItems(), false);
            writeConfigToSalto(_levelWorker);
            var res = _levelWorker.GetUpdateAccessLevelIdsMessage(_sourceId);
            base.SendMsg(ref res);
        }

        /// <summary>
        /// Deletes are queued before creates. Since the queue is FIFO, the server receives every
        /// removal before any insert or update from the same worker.
        /// </summary>
        private void writeConfigToSalto<T>(ObjectWorker<T> worker) where T : SaltoObject, new()
        {

            List<Dictionary<string, object>> allParams = worker.GetSaltoDeleteMessages(false);
            foreach (Dictionary<string, object> param in allParams)
            {
                SendToQueue(worker, SHIP.CreateCommand(worker.GetSaltoElementName(), "Delete", param));
            }
            allParams = worker.GetSaltoCreateMessages();
            foreach (Dictionary<string, object> param in allParams)
            {
                SendToQueue(worker, SHIP.CreateCommand(worker.GetSaltoElementName(), "InsertOrUpdate", param));
            }
        }

        #endregion

        #region auto^H^H^Hnot anymore

        /// <summary>
        /// Only runs while the link is up, and then creates host objects for doors and zones that
        /// are new to the host. Doors come before zones so zone door ids can be resolved.
        /// </summary>
        private void autoConfigure()
        {
            if (_net.IsLink)
            {
                readDoorsFromSalto(true);
                sendDoorMessagesToIntellect(true);
                readEncodersFromSalto();
                createTreeOfEncoders();
                readZonesFromSalto(true);
                sendZoneMessagesToIntellect(true);
            }
        }

        #endregion

        private void syncUsers()
        {
        }

        /// <summary>
        /// Events with DateTime.MinValue as their time are skipped. An event's name comes from the
        /// resource keyed by its operation name. An exception during that lookup ends this batch,
        /// including the last_audit_trail report below.
        /// </summary>
        private void processSaltoAuditTrail(CommandArgs resp)
        {
            OutAuditTrail auditTrail = new OutAuditTrail();
            auditTrail.LoadFromXml(resp.CmdParam);
            bool isChanged = false;
            foreach (var item in auditTrail.Events.Where(x => x.EventDateTime != DateTime.MinValue))
            {
                string msgTime = string.Empty;
                string branch = string.Empty;
                string eventName = string.Empty;
                Log.InfoFormat("Processing event Op:{0} IsExit:{1} DoorID:{2} sType:{3} sID:{4} datetime:{5}", item.OperationCode, item.IsExit, item.DoorID, item.SubjectType, item.SubjectID, item.EventDateTime);
                try
                {
                    eventName = Resources.ResourceManager.GetString(item.Operation.ToString());
                    Log.DebugFormat("got event {0} for operation {1} ({2})", eventName, item.Operation, item.OperationCode);
                }
                catch (Exception)
                {
                    Log.WarnFormat("Bad parce, unknown Event - Op:{0} IsExit:{1} DoorID:{2} sType:{3} sID:{4}", item.OperationCode, item.IsExit, item.DoorID, item.SubjectType, item.SubjectID);
                    return;
                }

                // Keeps the newest event time. For events at 10:00:01 and 10:00:05, it ends at
                // 10:00:05, and the next read asks only for later events.
                if (_lastAuditRead < item.EventDateTime)
                {
                    Log.DebugFormat("_lastDatetime changed from {0} to {1}", _lastAuditRead, item.EventDateTime);
                    isChanged = true;
                    _lastAuditRead = item.EventDateTime;
                }
                // Code 1001 gives DISCONNECT and 1000 gives CONNECT. For a door's codes 1000,
                // 1000, 1001, the first only seeds DoorStates, the second matches, and the third
                // sends DISCONNECT.
                if (item.OperationCode == 1001 || item.OperationCode == 1000)
                {
                    var doorId = _doorWorker.GetIntellectId(item.DoorID);
                    if (DoorStates.Keys.Contains(doorId))
                    {
                        if (DoorStates[doorId] != item.OperationCode)
                        {
                            DoorStates[doorId] = item.OperationCode;
                            var action = item.OperationCode == 1001 ? "DISCONNECT" : "CONNECT";
                            var msgConn = Utils.CreateMsg("SALTO_DOOR", _doorWorker.GetIntellectId(item.DoorID), action, msgTime, branch, new Dictionary<string, string>(), item.EventDateTime);
                            base.SendMsg(ref msgConn);
                        }
                    }
                    else
                        DoorStates.Add(doorId, item.OperationCode);
                }

                // An event with no resource text is logged and sends no host message.
                if (string.IsNullOrEmpty(eventName))
                {
                    Log.WarnFormat("Unknown Event - Op:{0} IsExit:{1} DoorID:{2} sType:{3} sID:{4}", item.OperationCode, item.IsExit, item.DoorID, item.SubjectType, item.SubjectID);
                }
                else
                {
                    string sourceType, sourceId;
                    // Events whose text starts with Resources.FromHostEvent go to the SALTO
                    // object; all others go to the door.
                    if (eventName.StartsWith(Resources.FromHostEvent))
                    {
                        sourceType = "SALTO";
                        sourceId = base.SourceId;
                    }
                    else
                    {
                        sourceType = "SALTO_DOOR";
                        sourceId = _doorWorker.GetIntellectId(item.DoorID);
                    }
                    bool setAccessIn = false;
                    bool setAccessOut = false;
                    if (!string.IsNullOrEmpty(item.SubjectID))
                    {
                        switch (item.SubjectType)
                        {
                            case AuditSubjectType.Cardholder:
                                branch = item.SubjectID;
                                if (Utils.IsAccessEvent(eventName))
                                {
                                    // For access events through an entry reader, a non-close event
                                    // gives ACCESS_IN and a close event gives ACCESS_OUT1. Through
                                    // any other reader, a non-close event gives ACCESS_OUT1 and a
                                    // close event gives neither.
                                    setAccessOut = Utils.IsDoorCloseEvent(eventName) == (item.IsExit == IsExitDesc.EntryReader);
                                    setAccessIn = (!Utils.IsDoorCloseEvent(eventName) && (item.IsExit == IsExitDesc.EntryReader));
                                }
                                break;
                            case AuditSubjectType.SoftwareOperator:
                                // For operator events, the operator label and id are placed in the
                                // message's time parameter.
                                msgTime = string.Format("{0}: {1}", Resources.DBOperator, item.SubjectID);
                                break;
                        }
                    }
                    var msg = Utils.CreateMsg(sourceType, sourceId, eventName, msgTime, branch, new Dictionary<string, string>(), item.EventDateTime);
                    base.SendMsg(ref msg);
                    if (setAccessIn)
                    {
                        // Rebuilt from the main message's text, so the copy keeps its fields and
                        // changes only the action.
                        var accessIn = new Msg(msg.ToString());
                        accessIn.Action = "ACCESS_IN";
                        base.SendMsg(ref accessIn);
                    }
                    else if (setAccessOut)
                    {
                        var accessOut = new Msg(msg.ToString());
                        accessOut.Action = "ACCESS_OUT1";
                        base.SendMsg(ref accessOut);
                    }
                }
            }
            // Sent only when the bound moved, in the same format that INIT reads back, so a
            // restart resumes after the last processed event.
            if (isChanged)
            {
                var confirmMessage = Utils.CreateUpdateMessage(_sourceId, "SALTO", _sourceId, new Dictionary<string, string> { { "last_audit_trail", _lastAuditRead.ToString(ParamForObject.LAST_AUDIT_TRAIL_FORMAT) } });
                base.SendMsg(ref confirmMessage);
            }
        }


        /// <summary>
        /// Requests up to _messageCount events newer than _lastAuditRead, with door and user ids in
        /// their external form. A server exception reply is skipped and still returns true, and so
        /// does a down link. Only a thrown exception returns false.
        /// </summary>
        private bool timerAuditTrail_Elapsed()
        {
            try
            {
                if (_net.IsLink)
                {
                    var inp = new InAuditTrail();
                    inp.MaxCount = _messageCount;
                    inp.ShowDoorIDAs = DoorIDAs.ExtDoorID;
                    inp.ShowUserIDAs = UserIDAs.ExtUserID;
                    inp.FilterExpression = String.Format("EventDateTime > \"{0}\"", new SaltoDateTime(_lastAuditRead).ToString());
                    var resp = SendAtOnce(new CommandArgs(string.Format("{0}.{1}", "SaltoDBAuditTrail", "Read"), SHIP.CreateNewParamNode(inp.GetParams())));
                    if (!SaltoException.IsException(resp))
                    {
                        processSaltoAuditTrail(resp);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Forwards the message carried by the event to the host as it is.
        /// </summary>
        private void encoderKeyDone(object sender, ContainingEventArgs<ITV.Misc.Msg> e)
        {
            var msg = e.Data;
            base.SendMsg(ref msg);
        }

        /// <summary>
        /// Reports any worker's server exception as SERVER_ERROR on the SALTO object, with the
        /// exception text as its parameter.
        /// </summary>
        private void workerServerException(object sender, SaltoCommandExceptionArgs e)
        {
            var msg = Utils.CreateMsg("SALTO", _sourceId, "SERVER_ERROR", e.ExceptionString, DateTime.Now);
            base.SendMsg(ref msg);
        }
    }
}

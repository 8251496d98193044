/*
 * Drives one MorphoLite biometric terminal over a Thrift binary protocol on a TCP socket, turning
 * host messages, directory change events and extension-session capture requests into command
 * objects placed in one BlockingCollection. A background thread started by start drains that queue
 * while the device state is CONNECTED, sends each command and forwards any reply to the host; when
 * the queue is empty it polls the terminal log instead. While the state is not CONNECTED the same
 * thread keeps reopening the transport. start must set the enabled flag before the thread runs,
 * and stop clears it to end the loop, so restart is the way to rebuild the link after an address
 * change.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Thrift.Transport;
using Thrift.Protocol;
using SharpHandlers;
using SharpUtils;
using System.Text;
using MorphoLiteInterfaces;
using Newtonsoft.Json;
using QuadeDor.Interfaces;
using QuadeDor.MorphoLite_run;
using QuadeDor.MorphoLite_run.Properties;
using ITV.Misc;

namespace QuadeDor
{
    /// <summary>
    /// Tree node for one terminal; its ISendMsg members forward to the base TreeBase messaging, and
    /// SendExtensionMessage reaches the current extension session, and this instance is handed to
    /// many of the queued commands.
    /// </summary>
    internal class MorphoLiteServer : TreeBase, ISendMsg
    {
        /// <summary>
        /// True only while the driver is enabled and the acs_dynamic parameter is set; the three
        /// directory change handlers return at once otherwise, so edits to users, levels and time
        /// zones are not queued for the terminal.
        /// </summary>
        private bool _acsDynamic {get {return _isEnabled && ItvParams.GetParamAsBool("acs_dynamic");}}
        /// <summary>
        /// Returns the shared SprParser instance on every access; the constructor subscribes to its
        /// change events through it.
        /// </summary>
        internal SprParser SPR { get { return SprParser.Get(); } }

        /// <summary>
        /// Loaded from timeout_open_door at start and on every parameter change, then given to each
        /// CmOpenDoor.
        /// </summary>
        private int _timeoutOpenDoor;
        
        //Флаг включенности драйвера. Если false то он ничего не делает
        private bool _isEnabled;

        //Очередь действий драйвера
        private BlockingCollection<ICommands> _commandsQueue;
        
        //Поток выполнения комманд драйвера
        private Thread _threadQueue;

       //Транспорт протокола Thrift
        private TTransport _transport;
        //Протокол передачи данных
        private TProtocol _protocol;
        //Клиент Thrift
        private MA5G_generic_commands.Client _client;
        //Список считаных шаблонов Morpho
        private List<QuadeDor.MorphoLite_run.Template> _templates;

        //Список зарегистрированных Morpho
        private MorphoLiteRegistry _registry;
        //Состояния драйвера
        private DeviceState _deviceState;
        
        /// <summary>
        /// The one extension session allowed to drive enrolment: set by the first session to start,
        /// cleared only when that same session ends, and any other session is answered Busy.
        /// </summary>
        private ISession _extSession;
        
        //Конструктор
        internal MorphoLiteServer(Msg msg)
            : base(msg)
        {
            // The queue and template list exist before onInit, so the handlers subscribed below
            // can already enqueue commands; those wait until the thread runs and the state is
            // CONNECTED.
            _commandsQueue = new BlockingCollection<ICommands>();
            _templates = new List<QuadeDor.MorphoLite_run.Template>();
            _deviceState = new DeviceState("");
            // Every state change in DeviceState is pushed to the host through setState.
            _deviceState.OnChangeStates += setState;
            initExtentionManager();
            SPR.OnUserDynamic += onUserDynamic;
            SPR.OnLevelDynamic += onLevelDynamic;
            SPR.OnTimeZoneDynamic += onTimeZoneDynamic;
        }

        //////////  Методы TreeBase

        protected override void onInit(Msg message)
        {
            base.onInit(message);
            // The registry key joins the root id and this node's id with a dot, for example root
            // "1" and server "5" give "1.5".
            _registry = new MorphoLiteRegistry(GetParent<MorphoRoot>().CoreId + "." + base.CoreId);
            // Starting in DISCONNECTED makes the queue thread open the transport first, before it
            // sends any queued command.
            _deviceState.SetMainState("DISCONNECTED");
            restart();
        }

        protected override void onSetParams(Msg oldParams)
        {
            // Only a changed ip or port rebuilds the socket and thread; the open-door timeout is
            // reloaded on every call, whatever changed.
            if (ItvParams.GetParam("ip") != oldParams.GetParam("ip") || ItvParams.GetParam("port") != oldParams.GetParam("port"))
            {
                restart();
            }
            _timeoutOpenDoor = ItvParams.GetParamAsInt32("timeout_open_door");
        }

        //Обработка входящего сообщения
        protected override void onMessage(Msg message)
        {
            // While DISCONNECTED every action, alarm acknowledgement included, is refused with
            // SendError; unknown actions are ignored in either state.
            if (_deviceState.PrimaryState != "DISCONNECTED")
            {
                switch (message.Action)
                {
                    case "READ_USER":
                        //Сообщение: прочитать всех пользователей, добавленных в терминал, и доступ к которым им разворешен    
                        _commandsQueue.Add(new CmGetUsersBd(_client,ItvParams.GetParam("name"), CoreType, GetParent<MorphoRoot>().CoreId + "." + CoreId, SprParser.Get(), this));
                        break;
                    case "SYNC_TIME":
                        //Сообщение: синхронизация времени
                        _commandsQueue.Add(new CmSetDateTime(_client, this));
                        break;
                    case "WRITE_CFG":
                        //Сообщение: записать конфигурацию в терминал
                        writeCfg();
                        break;
                    case "READ_CFG":
                        //Сообщение: прочитать конфигурацию из терминала
                        _commandsQueue.Add(new CmGetConfig(_client, CoreType, CoreId, true));
                        break;
                    case "PROCESS_ALARM":
                        //Сообщение: квитирование аварии
                        clearStates();
                        break;
                    case "OPEN_DOOR":
                        //Сообщение: открыть дверь
                        _commandsQueue.Add(new CmOpenDoor(_client, _timeoutOpenDoor, this));
                        break;
                    case "OPEN_DOOR_LONG":
                        //Сообщение: открыть дверь на длительное время
                        _commandsQueue.Add(new CmOpenDoorLong(_client, true));
                        break;
                    case "NORMAL_MODE":
                        //Сообщение: вернуться в нормальный режим открытия двери(после CmOpenDoorLong)
                        _commandsQueue.Add(new CmOpenDoorLong(_client, false));
                        break;
                    case "WRITE_SPR":
                        //Сообщение: записать в терминал все пользователи
                        if (_commandsQueue.FirstOrDefault(p => p is CmSetInitUsersAndSchedul) == null)
                        {
                            _commandsQueue.Add(new CmSetInitUsersAndSchedul(MorphoUtils.AssociateUsersToTimeZone(CoreId, null), _client, SprParser.Get(), this, (SigmaType)ItvParams.GetParamAsInt32("morpho_type"), ItvParams.GetParamAsBool("check_clear_log"), false));
                        }
                        else
                        {
                            SendMessage("SYSTEM_MESSAGE", Resources.SprSendError);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                SendMessage("SYSTEM_MESSAGE", Resources.SendError);
            }
        }

        /// <summary>
        /// Closes and reopens the socket with pauses of 100 ms and 1.5 s; any exception counts as
        /// failure, and the queue thread simply tries again on its next cycle.
        /// </summary>
        private bool reconnectTransport()
        {
            try
            {
                _transport.Close();
                System.Threading.Thread.Sleep(100);
                _transport.Open();
                System.Threading.Thread.Sleep(1500);
                // The queue is kept across a reconnect, so commands added before the link
                // dropped are sent on the new connection.
                if (_commandsQueue == null) _commandsQueue = new BlockingCollection<ICommands>();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //Операция при останове драйвера. Прекращает обработку очереди действий и выполнение драйвера
        protected override void onDisable()
        {
            stop();
        }
       
        //Операция при выгрузке драйвера
        public override void Release()
        {
            stop();
        }

        
        /// <summary>
        /// A session starting while another is active is ignored here and later gets Busy; for the
        /// accepted one the old templates are dropped so the capture result counts only its own
        /// fingerprints.
        /// </summary>
        protected override void onExtentionSessionStarted(ISession session, Msg message)
        {
            if(_extSession == null)
            {
                _extSession = session;
                _templates.Clear();
            }
        }

        
        protected override void onExtentionSessionEnded(ISession session)
        {
            // Only the owning session's end cancels the running terminal operation and frees the
            // slot for a new session.
            if (session != _extSession) return;
            reconnectMorpho();
            _extSession = null;
        }

        /// <summary>
        /// Always hands back a CAPTURE_FAILED reply telling the caller to restart, and returns
        /// true.
        /// </summary>
        protected override bool onExtentionInvalidSessionMessage(string action, out Msg responseMessage)
        {
            responseMessage = new Msg(string.Empty,string.Empty,"CAPTURE_FAILED");
            responseMessage.SetParam("result","Session has not been initialized! Please restart.");
            return true;
        }

        
        protected override void onExtentionSessionMessage(ISession session, Msg message)
        {
            // Messages from any session other than the owner, or when no session owns the slot,
            // get Busy and change nothing.
            if(_extSession == null || session != _extSession)
            {
                sendExtentionMessage(session,"CAPTURE_FAILED","result",@"Busy");
                return;
            }
            switch(message.Action)
            {
                case "SECOND_CAPTURE":
                case "START_CAPTURE":
                    {
                        // Both values must parse as sbyte, -128 to 127: "2" and "0" queue an
                        // enrolment into the list processCaptureResult counts, while "300" or an
                        // empty value cancels the terminal's current operation instead.
                        string strCountFp = message.GetParam("count_fingerprint");
                        string strFistFp = message.GetParam("first_fingerprint");
                        sbyte countFp = 0, firstFp = 0;
                        if(sbyte.TryParse(strCountFp, out countFp)
                            && sbyte.TryParse(strFistFp, out firstFp))
                        {
                            _commandsQueue.Add(new CmEnroll(_client, message,_templates,this, countFp, firstFp, false));
                        }
                        else
                        {
                            reconnectMorpho();
                        }
                    }
                    break;
                case "GET_CAPTURE_RESULT":
                    processCaptureResult();
                    break;
                case "STOP_CAPTURE":
                        reconnectMorpho();
                    break;
            }
        }

        //Метод, который запускает вспомогательный поток обработки очереди комманд
        private void start()
        {
            // A no-op while enabled, so restart calls stop first to clear the flag.
            if (_isEnabled) return;
            // The socket is built here with a 25000 ms timeout but not opened; reconnectTransport
            // opens it from the queue thread.
            try
            {
                //инициализация TCP-транспорта
                _transport = new TSocket(ItvParams.GetParam("ip"),ItvParams.GetParamAsInt32("port"), 25000);
                //инициализация протокола Thrift
                _protocol = new TBinaryProtocol(_transport);
                //инициализация клиента Thrift
                _client = new MA5G_generic_commands.Client(_protocol);
                _timeoutOpenDoor = ItvParams.GetParamAsInt32("timeout_open_door");
                //设置在进入时是否检查接入水平 true检查，false不检查
                _commandsQueue.Add(new CmSetConfig(_client, new Dictionary<string, Variant> {{"ucc.check_access_schedule", new Variant {Int32_value = 1}}}, this)); 
                _isEnabled = true; //Надо включиться до запуска потока, он проверяет enabled
                // A background thread, so it does not keep the process alive once the foreground
                // UI thread ends.
                _threadQueue = new Thread(processCommandQueue) { IsBackground = true };
                _threadQueue.Start();
            }
            catch (Exception)
            {
            }
        }

        //Метод, который завершает поток обработки очереди комманд
        private void stop()
        {
            // Clearing the flag ends the loop after its current cycle; the thread gets up to 5 s,
            // then the socket is closed if open. The queue is not emptied, so commands left in it
            // are sent after the next start.
            _isEnabled = false;
            try
            {
                if (_threadQueue != null && _threadQueue.IsAlive)
                {
                    if (!_threadQueue.Join(5000)) _threadQueue.Abort();
                }
            }
            catch (Exception)
            {
            }
            try
            {
                if (_transport != null && _transport.IsOpen)
                {
                    _transport.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        private void restart()
        {
            stop();
            start();
        }

        //Поток обработки очереди действиий драйвера
        private void processCommandQueue()
        {
            // Each cycle sleeps 100 ms. When CONNECTED a queued command is taken if there is one,
            // otherwise a CmGetLog is built to poll the log with one more second of sleep, so an
            // idle terminal is polled about every 1.1 s plus the call time. When not connected the
            // cycle tries to reopen the transport.
            while (_isEnabled)
            {
                System.Threading.Thread.Sleep(100);
                if (_deviceState.PrimaryState == "CONNECTED")
                {                    
                    ICommands command = _commandsQueue.TryTake(out command) ? command : new CmGetLog(_client, _registry, _deviceState, CoreType, CoreId);
                    if (command is CmGetLog)
                        Thread.Sleep(1000);
                    // A null reply sends nothing; any other reply is stamped with this node's type
                    // and SourceId before going to the host.
                    Msg reply = command.Send();
                    if (reply != null)
                    {
                        reply.SourceType = CoreType;
                        reply.SourceId = SourceId;
                        TreeBase.SendMessage(reply);
                        // A DISCONNECTED reply switches the state, so the following cycles reopen
                        // the transport before any further command is sent.
                        if (reply.Action == "DISCONNECTED")
                        {
                            _deviceState.SetMainState("DISCONNECTED");
                            SendMessage("SYSTEM_MESSAGE", Resources.LinkDisc);
                            reconnectMorpho();
                        }
                    }
                }
                else if (reconnectTransport())
                {
                    _deviceState.SetMainState("CONNECTED");
                    SendMessage("SYSTEM_MESSAGE", Resources.LinkCon);
                }
            }
        }
        
        /// <summary>
        /// Asks the terminal to cancel its current operation and waits 1 s; it does nothing when
        /// the socket is closed, and errors are swallowed.
        /// </summary>
        private void reconnectMorpho()
        {
            try
            {
                if (!_transport.IsOpen) return;
                _client.cancel_operation();
                System.Threading.Thread.Sleep(1000);
            }
            catch (Exception)
            {
            }
        }

        private void onTimeZoneDynamic(object sender, DynamicArgs<Timezone> e)
        {
            if (!_acsDynamic)
                return;
            // A new or changed zone is written as a schedule; a null new object means deletion, so
            // the old zone's schedule is removed.
            if (e.ObjNew != null)
                _commandsQueue.Add(new CmSetSchedule(new List<Timezone> { e.ObjNew }, _client, SprParser.Get()));
            else
                _commandsQueue.Add(new CmDeleteSchedule(new List<Timezone> { e.ObjOld }, _client));
        }

        private void onLevelDynamic(object sender, DynamicArgs<Level> e)
        {
            if (!_acsDynamic)
                return;
            // A level change matters only when the old or new level contains this access point,
            // matched on both Id and Type; then a CmGetIdUsers is queued.
            if ((e.ObjNew != null && e.ObjNew.AccessPoints.Any(ap => ap.Id == CoreId && ap.Type == CoreType))
                || (e.ObjOld != null && e.ObjOld.AccessPoints.Any(ap => ap.Id == CoreId && ap.Type == CoreType)))
                _commandsQueue.Add(new CmGetIdUsers(_client, CoreId, this, (SigmaType)ItvParams.GetParamAsInt32("morpho_type")));
        }

        private void onUserDynamic(object sender, DynamicArgs<User> e)
        {
            if (!_acsDynamic)
                return;
            // A new or changed user is mapped to its time zone and written; a null new object
            // means deletion by the old user's id.
            if (e.ObjNew != null)
            {
                Dictionary<String, int> timeZoneUser = MorphoUtils.AssociateUsersToTimeZone(CoreId, new List<User> { e.ObjNew });
                _commandsQueue.Add(new CmSetUser(timeZoneUser, _client, SprParser.Get(), this, (SigmaType)ItvParams.GetParamAsInt32("morpho_type"), false));
            }
            else
                _commandsQueue.Add(new CmDeleteUsers(new List<String> { e.ObjOld.Id }, _client));
        }

        //////////  Методы ISendMsg

        string ISendMsg.CoreId { get { return base.CoreId; } }

        /// <summary>
        /// Forwards to the base TreeBase SendMessage, so queued commands that hold this instance
        /// can post system messages.
        /// </summary>
        void ISendMsg.SendMessage(string action, string param0) { base.SendMessage(action, param0); }

        public void SendExtensionMessage(string action,IDictionary<string,object> param = null)
        {
            // Reads the field once, so the null check and the send use the same session even if
            // another thread clears it in between; with no session the message is dropped.
            var session = _extSession;
            if(session != null)
            {
                sendExtentionMessage(session,action,param);
            }
        }             

        //Операция записи конфигурации в терминал
        private void writeCfg()
        {
            // Maps each driver parameter to a terminal configuration key and queues one
            // CmSetConfig; gpio.func_mode becomes Level only when enable_general_purpose is 1,
            // otherwise Normal.
            Dictionary<string, Variant> param = new Dictionary<string, Variant>{
					// Антивандальная система
				{"tamper.state", new Variant { Int32_value = ItvParams.GetParamAsInt32("enable_tamper") } },
				{"tamper.action_erase_security_data", new Variant { Int32_value = ItvParams.GetParamAsInt32("erase_security_data") } },
				{"tamper.action_erase_biometrics", new Variant { Int32_value = ItvParams.GetParamAsInt32("erase_biometric_data") } },
				{"tamper.action_auth_iden", new Variant { Int32_value = ItvParams.GetParamAsInt32("disable_biometric") } },
				{"tamper.action_play_mmi", new Variant { Int32_value = ItvParams.GetParamAsInt32("play_mmi") } },
				{"tamper.alarm_interval", new Variant { Int32_value = ItvParams.GetParamAsInt32("alarm_interval") } },

					// Входы (настроено только для управляемых входов)
				{"gpio.gpi_table_gpi_0", new Variant { Int32_value = ItvParams.GetParamAsInt32("gpi0") } },
				{"gpio.gpi_table_gpi_1", new Variant { Int32_value = ItvParams.GetParamAsInt32("gpi1") } },
				{"gpio.gpi_active_level", new Variant { Int32_value = ItvParams.GetParamAsInt32("trigger_on") } },
					
					// Выходы
				{"gpio.gpo_0_duration", new Variant { Int32_value = ItvParams.GetParamAsInt32("gpo0") } },
				{"gpio.gpo_1_duration", new Variant { Int32_value = ItvParams.GetParamAsInt32("gpo1") } },
				{"gpio.gpo0_default_state", new Variant { Int32_value = ItvParams.GetParamAsInt32("default_state_gpo0") } },
				{"gpio.gpo1_default_state", new Variant { Int32_value = ItvParams.GetParamAsInt32("default_state_gpo1") } },

					// Настройки прохода
				{"gpio.sdac_door_unlock_dur", new Variant { Int32_value = ItvParams.GetParamAsInt32("door_unlock_duration") } },
				{"gpio.sdac_max_door_held_open_dur", new Variant { Int32_value = ItvParams.GetParamAsInt32("door_held_open_duration") } },
				{"gpio.sdac_rte_mode", new Variant { Int32_value = ItvParams.GetParamAsInt32("request_to_exit_mode") } },
				{"gpio.sdac_push_btn_mode", new Variant { Int32_value = ItvParams.GetParamAsInt32("type_door") } },
				{"gpio.sdac_rte_egress_timeout", new Variant { Int32_value = ItvParams.GetParamAsInt32("egress_timeout") } },
				{"gpio.tom_duration", new Variant { Int32_value = ItvParams.GetParamAsInt32("time_override_mode_timeout") } },

					// Настройки идентификации
				{"ucc.check_expiry_date", new Variant { Int32_value = ItvParams.GetParamAsInt32("check_expiry_date") } },

				{"ucc.enable_timed_anti_passback", new Variant { Int32_value = ItvParams.GetParamAsInt32("enable_timed_anti_passback") } },
				{"auth_param.timed_anti_passback_same_user_timeout", new Variant { Int32_value = ItvParams.GetParamAsInt32("timed_anti_passback_timeout") } },
				
					// Настройки интерфейса
				{"gpio.func_mode", new Variant { Int32_value = ItvParams.GetParamAsInt32("enable_general_purpose") == 1?(int)StandartAccessFunc.Level:(int)StandartAccessFunc.Normal } }
			};
            // gpio.gpi_duration is sent only for enable_general_purpose 0; a value of 2, say,
            // gives Normal mode above yet leaves this key out.
            if (ItvParams.GetParamAsInt32("enable_general_purpose") == 0)
            {
                param.Add("gpio.gpi_duration", new Variant { Int32_value = ItvParams.GetParamAsInt32("min_duration") });
            }
            _commandsQueue.Add(new CmSetConfig(_client, param, this));
        }

        /// <summary>
        /// Success needs exactly four templates: they are serialised to JSON, UTF-8 encoded and
        /// sent as Base64 in second_template. Any other count, say 3 or 5, reports
        /// ErrorlReadingOfBiometrics with no template data.
        /// </summary>
        private void processCaptureResult()
        {
            Dictionary<string,object> result = new Dictionary<string, object>();
            int templatesCount = _templates.Count;
            if(templatesCount == 4)
            {
                result.Add("result_description", Resources.SuccessfulReadingOfBiometrics);
                string jsonString = JsonConvert.SerializeObject(_templates);
                string stringTemplate = Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonString));
                result.Add("second_template", stringTemplate);
            }
            else
            {
                result.Add("result_description", Resources.ErrorlReadingOfBiometrics);
            }     
            SendExtensionMessage("CAPTURE_RESULT", result);
        }

        //Операция квитирования аварии
        private void clearStates()
        {
            // Acknowledging an alarm removes only HELD and CRACKED and then posts an AlarmProc
            // system message.
            _deviceState.RemoveState("HELD");
            _deviceState.RemoveState("CRACKED");
            Msg message = new Msg(CoreType, CoreId, "SYSTEM_MESSAGE");
            message.SetParam("param0", Resources.AlarmProc);
            TreeBase.SendMessage(message);
        }

        private void setState(object sender, EventArgs e)
        {
            // The sender must be the DeviceState; its full current state set is sent to the host
            // on each change.
            DeviceState state = (DeviceState)sender;
            Msg stateMsg = CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, state.GetStates());
            TreeBase.SendMessage(stateMsg);
        }
    }
}

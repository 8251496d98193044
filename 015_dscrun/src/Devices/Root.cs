/*
 * Drives the alarm panel's serial link and turns what the panel reports into device states. Root
 * owns a PortWorker and a Messager: raw port data goes to Messager.Parse, and the parsed events
 * reach the delegates set in subscribeToEvent. Those delegates update Root itself, or a child
 * Partition or Zone found by its Number. Setup runs in a fixed order: onInit sends CHECK_INITS,
 * and the INITS_PASSED message then opens the port and starts a 2 s poll timer. The timer and the
 * poll acknowledge share the _connectionAcknowledge flag, which decides whether the link counts as
 * CONNECT or DISCONNECT.
 */
using System;
using System.Threading;
using System.Timers;
using dsc.run.Config;
using dsc.run.Connection;
using dsc.run.Notices;
using dsc.run.Properties;
using dsc.run.Protocol.IT100;
using SharpUtils;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace dsc.run.Devices
{
    internal class Root : DSCTreeBase{
        /// <summary>
        /// Stays null until the INITS_PASSED branch creates it; onSetParams and Release then
        /// restart it or stop it.
        /// </summary>
        private System.Timers.Timer TimerChecker = null;
        /// <summary>
        /// Created in the constructor; its Parse method is attached to the port's data event, and
        /// its event delegates are set in subscribeToEvent.
        /// </summary>
        private Messager _messager;
        private bool _connectionAcknowledge;
        /// <summary>
        /// Limits port error reports to one per port name; UpdateField clears it when the port name
        /// changes, and Release clears it too.
        /// </summary>
        private bool _errorMessageSended;
        /// <summary>
        /// Built in UpdateField as "COM" plus the port parameter, so port 3 gives "COM3".
        /// </summary>
        private string _portName;
        /// <summary>
        /// Loaded from the parameters in UpdateField and replaced when the panel reports its
        /// software version.
        /// </summary>
        private string _firmwareVersion;

        /// <summary>
        /// Each delegate is assigned with = rather than added, so a repeat call replaces the
        /// handlers instead of doubling them. Paired trouble and restore events share one state
        /// name, with ON and then OFF, so a restore clears the same state that its trouble set.
        /// One-off events use TRIG or OTHER. The ON and OFF states are built with true, and the
        /// TRIG and OTHER states with false.
        /// </summary>
        void subscribeToEvent(){
            
            // Only the acknowledge of a poll (000) counts as a sign of life; checkConnection reads and clears
            // this flag every tick.
            _messager.AcknowledgeEvent = (OutputCommands c) =>{
                if (c == OutputCommands.POLL){
                    _connectionAcknowledge = true;
                }
            };
          
            // The state text is the localized name of the panel's error code.
            _messager.SystemErrorEvent = (SystemErrors e) => {
                ProcessingState(new State("SYSTEM_ERROR", TypeOfStates.OTHER, false), string.Format("{0} {1}",
                    Resources.SystemError, Language.GetWord(e.ToString()) ));
            };
            // The format holds the hour, minute, month, day and two-digit year but no seconds, so
            // clocks are compared to the minute. For example, a panel at 10:15 and a local clock
            // at 10:16 give different strings, so the panel is set to local time; 10:15:05 and
            // 10:15:50 match and nothing is sent.
            _messager.TimeDateBroadcastEvent = (DateTime t) =>{
                if (DateTime.Now.ToString("HHmmMMddyy") != t.ToString("HHmmMMddyy")){
			        PortWorker.Send(Messager.GenerateSetDateTime(DateTime.Now));
                }
		    };
      
            // The ring time from the panel is passed on as text.
            _messager.RingDetectedEvent = (DateTime t) => {
                ProcessingState(new State("RING_DETECTED", TypeOfStates.OTHER, false), t.ToString());
            };
            _messager.KeyFAlarmEvent = () => {
                ProcessingState(new State("KEY_F_ALARM", TypeOfStates.ON, true));
            };
            _messager.KeyFAlarmRestoralEvent = () => {
                ProcessingState(new State("KEY_F_ALARM", TypeOfStates.OFF, true));
            };
            _messager.KeyAAlarmEvent = () => {
                ProcessingState(new State("KEY_A_ALARM", TypeOfStates.ON, true));
            };
            _messager.KeyAAlarmRestoralEvent = () => {
                ProcessingState(new State("KEY_A_ALARM", TypeOfStates.OFF, true));
            };
            _messager.KeyPAlarmEvent = () => {
                ProcessingState(new State("KEY_P_ALARM", TypeOfStates.ON, true));
            };
            _messager.KeyPAlarmRestoralEvent = () => {
                ProcessingState(new State("KEY_P_ALARM", TypeOfStates.OFF, true));
            };
            _messager.AuxiliryInputAlarmEvent = () => {
                ProcessingState(new State("AUX_INPUT_ALARM", TypeOfStates.ON, true));
            };
            _messager.AuxiliryInputAlarmRestoredEvent = () => {
                ProcessingState(new State("AUX_INPUT_ALARM", TypeOfStates.OFF, true));
            };
            _messager.PanelBatteryTroubleEvent = () => {
                ProcessingState(new State("PANEL_BAT_TROUBLE", TypeOfStates.ON, true));
            };
            _messager.PanelBatteryTroubleRestoreEvent = () => {
                ProcessingState(new State("PANEL_BAT_TROUBLE", TypeOfStates.OFF, true));
            };
            _messager.PanelACTroubleEvent = () => {
                ProcessingState(new State("PANEL_AC_TROUBLE", TypeOfStates.ON, true));
            };
            _messager.PanelACTroubleRestoreEvent = () => {
                ProcessingState(new State("PANEL_AC_TROUBLE", TypeOfStates.OFF, true));
            };
            _messager.SystemBellTroubleEvent = () => {
                ProcessingState(new State("SYS_BELL_TROUBLE", TypeOfStates.ON, true));
            };
            _messager.SystemBellTroubleRestoralEvent = () => {
                ProcessingState(new State("SYS_BELL_TROUBLE", TypeOfStates.OFF, true));
            };
            _messager.TMLLine1Event = () => {
                ProcessingState(new State("TLM_LINE_1_TROUBLE", TypeOfStates.ON, true));
            };
            _messager.TMLLine1RestoralEvent = () => {
                ProcessingState(new State("TLM_LINE_1_TROUBLE", TypeOfStates.OFF, true));
            };
            _messager.TMLLine2Event = () => {
                ProcessingState(new State("TLM_LINE_2_TROUBLE", TypeOfStates.ON, true));
            };
            _messager.TMLLine2RestoralEvent = () => {
                ProcessingState(new State("TLM_LINE_2_TROUBLE", TypeOfStates.OFF, true));
            };
            // These two panel events have no restore event here, so they are recorded as OTHER
            // rather than as an ON/OFF pair.
            _messager.FTCTroubleEvent = () => {
                ProcessingState(new State("FTC_TROUBLE", TypeOfStates.OTHER, false));
            };
            _messager.BufferNearFullEvent = () => {
                ProcessingState(new State("BUFFER_NEAR_FULL", TypeOfStates.OTHER, false));
            };
            // The device number n follows the localized label in the state text; the restore event
            // sends the same text, so both carry the device number.
            _messager.WirelessKeyLowBatteryTroubleEvent = (int n) => {
                ProcessingState(new State("WKEY_LOW_BAT_TROUBLE", TypeOfStates.ON, true), 
                    string.Format("{0} {1}", Resources.Number, n.ToString()));
            };
            _messager.WirelessKeyLowBatteryTroubleRestoreEvent = (int n) => {
                ProcessingState(new State("WKEY_LOW_BAT_TROUBLE", TypeOfStates.OFF, true), 
                    string.Format("{0} {1}", Resources.Number, n.ToString()));
            };
            _messager.HandheldKeypadLowBatteryTroubleEvent = (int n) => {
                ProcessingState(new State("HKEY_LOW_BAT_TROUBLE", TypeOfStates.ON, true),
                    string.Format("{0} {1}", Resources.Number, n.ToString()));
            };
            _messager.HandheldKeypadLowBatteryTroubleRestoreEvent = (int n) => {
                ProcessingState(new State("HKEY_LOW_BAT_TROUBLE", TypeOfStates.OFF, true), 
                    string.Format("{0} {1}", Resources.Number, n.ToString()));
            };
            _messager.GeneralSystemTamperEvent = () => {
                ProcessingState(new State("GEN_SYS_TAMPER", TypeOfStates.ON, true));
            };
            _messager.GeneralSystemTamperRestoreEvent = () => {
                ProcessingState(new State("GEN_SYS_TAMPER", TypeOfStates.OFF, true));
            };
            _messager.HomeAutomationTroubleEvent = () => {
                ProcessingState(new State("HOME_AUTO_TROUBLE", TypeOfStates.ON, true));
            };
            _messager.HomeAutomationTroubleRestoreEvent = () => {
                ProcessingState(new State("HOME_AUTO_TROUBLE", TypeOfStates.OFF, true));
            };
            _messager.FireTroubleAlarmEvent = () => {
                ProcessingState(new State("FIRE_TROUBLE_ALARM", TypeOfStates.ON, true));
            };
            _messager.FireTroubleAlarmRestoreEvent = () => {
                ProcessingState(new State("FIRE_TROUBLE_ALARM", TypeOfStates.OFF, true));
            };
            // The duress code from the panel is put into the state text.
            _messager.DuressAlarmEvent = (string c) => {
                ProcessingState(new State("DURESS_ALARM", TypeOfStates.ON, true), 
                    string.Format("{0} {1}", Resources.Code,c));
            };
            // The three version parts are joined with dots, so 4, 1 and 2 give "4.1.2". The result
            // is stored and pushed to the core as firmware_version on this object.
            _messager.SoftwareVersionEvent = (int v, int sv, int ssv) => {
                _firmwareVersion = string.Format("{0}.{1}.{2}", v, sv, ssv);
                Dictionary<string, object> state = new Dictionary<string, object>();
                state.Add("firmware_version", _firmwareVersion);
                SendMessage(CoreMessageHelper.GetUpdateObjectMessage(CoreType, CoreId, state));
            };
            _messager.CommandErrorEvent = () => {
            };
            _messager.IndoorTemperatureBroadcastEvent = (int thermostat, int temperature) => {

            };
            _messager.OutdoorTemperatureBroadcastEvent = (int thermostat, int temperature) => {

            };
            _messager.ThermostatSetPointsEvent = (int i, int i1, int arg3) => {

            };
            _messager.BaudRateSetEvent = (int i) => {

            };
            //data event
            _messager.LCDUpdateEvent = (int line, int column, int length, string text) => {

            };
            _messager.LCDCursorEvent = (CursorTypes types, int i, int arg3) => {

            };
            _messager.LedStatusEvent = (LEDs ds, LEDsStatus status) => {

            };
            _messager.BeepStatusEvent = (int i) => {

            };
            _messager.ToneStatusEvent = (int i, int i1, int arg3) => {

            };
            _messager.BuzzerStatusEvent = (int i) => {

            };
            _messager.DoorChimeStatusEvent = () => {

            };
            //partition
            _messager.PartitionReadyEvent = (int p) =>{
                ProcessingState<Partition>(p, new State("READY", TypeOfStates.TRIG, false));
            };
            _messager.PartitionNotReadyEvent = (int p) =>{
                ProcessingState<Partition>(p, new State("NOT_READY", TypeOfStates.TRIG, false));
            };
            // The raw mode name is kept in State.Mode, and the localized mode goes into the state
            // text.
            _messager.PartitionArmedDescriptiveModeEvent = (int p, DescriptiveModes m) => {
                ProcessingState<Partition>(p, new State("ARMED", TypeOfStates.TRIG, false) { Mode = m.ToString()}, 
                    string.Format("{0} {1}", Resources.Mode, Language.GetWord(m.ToString()) ));
            };
            _messager.PartitionDisarmedEvent = (int p) => {
                ProcessingState<Partition>(p, new State("DISARMED", TypeOfStates.TRIG, false));
            };
            _messager.PartitionInReadyToForceArmEvent = (int p) => {
                ProcessingState<Partition>(p, new State("IN_READY_TO_FORCE_ARM", TypeOfStates.TRIG, false));
            };
            _messager.PartitionInAlarmEvent = (int p) => {
                ProcessingState<Partition>(p, new State("IN_ALARM", TypeOfStates.ON, true));
            };
            _messager.ExitDelayInProgressEvent = (int p) => {
                ProcessingState<Partition>(p, new State("EXIT_DELAY_IN_PROGRESS", TypeOfStates.TRIG, false));
            };
            _messager.EntryDelayInProgressEvent = (int p) => {
                ProcessingState<Partition>(p, new State("ENTRY_DELAY_IN_PROGRESS", TypeOfStates.TRIG, false));
            };
            _messager.KeypadLockOutEvent = (int p) => {
                ProcessingState<Partition>(p, new State("KEY_LOCK_OUT", TypeOfStates.OTHER, false));
            };
            _messager.KeypadBlankingEvent = (int p) => {
                ProcessingState<Partition>(p, new State("KEY_BLANCKING", TypeOfStates.OTHER, false));
            };
            _messager.CommandOutputInProgressEvent = (int p) => {
                ProcessingState<Partition>(p, new State("COMMAND_OUTPUT_IN_PROGRESS", TypeOfStates.OTHER, false));
            };
            _messager.InvalidAccessCodeEvent = (int p) => {
                ProcessingState<Partition>(p, new State("INVALID_ACCESS_CODE", TypeOfStates.OTHER, false));
            };
            _messager.FunctionNotAvailableEvent = (int p) => {
                ProcessingState<Partition>(p, new State("FUNC_NOT_AVAILABLE", TypeOfStates.OTHER, false));
            };
            _messager.PartitionBusyEvent = (int p) => {
                ProcessingState<Partition>(p, new State("BUSY", TypeOfStates.TRIG, false));
            };
            _messager.FailToArmEvent = (int p) => {
                ProcessingState<Partition>(p, new State("FAIL_TO_ARM", TypeOfStates.TRIG, false));
            };
            // The user code number u is appended to the text; opening below does the same.
            _messager.UserClosingEvent = (int p, int u) => {
                ProcessingState<Partition>(p, new State("USER_CLOSING", TypeOfStates.OTHER, false), 
                    string.Format("{0} {1}",Resources.UserCode, u));
            };
            _messager.SpecialClosingEvent = (int p) => {
                ProcessingState<Partition>(p, new State("SPECIAL_CLOSING", TypeOfStates.OTHER, false));
            };
            _messager.PartialClosingEvent = (int p) => {
                ProcessingState<Partition>(p, new State("PARTIAL_CLOSING", TypeOfStates.OTHER, false));
            };
            _messager.UserOpeningEvent = (int p, int u) => {
                ProcessingState<Partition>(p, new State("USER_OPENING", TypeOfStates.OTHER, false), 
                    string.Format("{0} {1}", Resources.UserCode, u));
            };
            _messager.SpecialOpeningEvent = (int p) => {
                ProcessingState<Partition>(p, new State("SPECIAL_OPENING", TypeOfStates.OTHER, false));
            };
            // The trouble LED on and off events form an ON/OFF pair on the partition, unlike the
            // TRIG arming states above.
            _messager.TroubleStatusLedsOnEvent = (int p) => {
                ProcessingState<Partition>(p, new State("TROUBLE_STATUS", TypeOfStates.ON, true));
            };
            _messager.TroubleStatusRestoreLedsOffEvent = (int p) => {
                ProcessingState<Partition>(p, new State("TROUBLE_STATUS", TypeOfStates.OFF, true));
            };
            // The panel asks for a code, and the reply is the Password loaded in UpdateField.
            // Until INITS_PASSED has created PortWorker, the request is ignored.
            _messager.CodeRequiredEvent = (int p, int c) => {
                if (PortWorker != null){
                    PortWorker.Send(Messager.GenerateCode(Password));
                }
            };
            //zone
            _messager.ZoneAlarmEvent = (int p, int z) =>{
                ProcessingState<Zone>(z, new State("ALARM", TypeOfStates.ON, true));//alarm Trig
            };
            _messager.ZoneAlarmRestoreEvent = (int p, int z) =>{
                ProcessingState<Zone>(z, new State("ALARM", TypeOfStates.OFF, true));//alarm Restore
            };
            _messager.ZoneTamperEvent = (int p, int z) =>{
                ProcessingState<Zone>(z, new State("TAMPER", TypeOfStates.ON, true));//Tamper Trig
            };
            _messager.ZoneTamperRestoreEvent = (int p, int z) =>{
                ProcessingState<Zone>(z, new State("TAMPER", TypeOfStates.OFF, true));//Tamper Restore
            };
            _messager.ZoneFaultEvent = (int z) => {
                ProcessingState<Zone>(z, new State("FAULT", TypeOfStates.ON, true));//Fault Trig
            };
            _messager.ZoneFaultRestoreEvent = (int z) => {
                ProcessingState<Zone>(z, new State("FAULT", TypeOfStates.OFF, true));//Fault Restore
            };
            // Open and restored are separate TRIG states, not one ON/OFF pair like alarm, tamper
            // and fault.
            _messager.ZoneOpenEvent = (int z) => {
                ProcessingState<Zone>(z, new State("OPENED", TypeOfStates.TRIG, false));
            };
            _messager.ZoneRestoredEvent = (int z) => {
                ProcessingState<Zone>(z, new State("RESTORED", TypeOfStates.TRIG, false));
            };
            _messager.GeneralDeviceLowBatteryEvent = (int z) => {
                ProcessingState<Zone>(z, new State("GEN_DEV_LOW_BAT", TypeOfStates.ON, true));
            };
            _messager.GeneralDeviceLowBatteryRestoryEvent = (int z) => {
                ProcessingState<Zone>(z, new State("GEN_DEV_LOW_BAT", TypeOfStates.OFF, true));
            };
            // Trailing spaces are trimmed from the label, so "Front door   " becomes "Front door".
            // A label for a zone number with no matching child is dropped.
            _messager.BroadcastLabelsEvent = (int z, string l) => {
                Zone zone = FindFirstChild<Zone>(i => i.Number == z, true);
                if (zone != null ){
                    zone.SendNameMessage(l.TrimEnd(' '));
                }
            };
        }
     
        /// <summary>
        /// Any panel event addressed to Root first marks the link CONNECT, which can trigger the
        /// status and label requests in setConnectionState; only then does the base handle the
        /// state.
        /// </summary>
        internal override void ProcessingState(State state, string param0 = "") {
            setConnectionState(ConnectionState.CONNECT);
            base.ProcessingState(state, param0);
        }

        /// <summary>
        /// Any event for a child also counts as a sign of life. The child of type T is found by
        /// Number; if none matches, the event is dropped without an error.
        /// </summary>
        internal void ProcessingState<T>(int number, State state, string param0 = "") where T: DSCTreeBase {
            setConnectionState( ConnectionState.CONNECT );
            T child = FindFirstChild<T>( i =>i.Number == number, true );
            if ( child != null ){
                child.ProcessingState(state, param0);
            }
        }
        
        /// <summary>
        /// No port or timer is made here; both wait for the INITS_PASSED message.
        /// </summary>
        internal Root(string id, CreateChildDelegate creator) :base(id, creator){
            // INIT differs from both CONNECT and DISCONNECT, so the first poll result always raises a
            // connection event.
            Connected = ConnectionState.INIT;
            Operator = ""; 
            _messager = new Messager();
            _errorMessageSended = false;

        }

        /// <summary>
        /// CHECK_INITS goes out before the fields load; the port setup itself happens in the
        /// INITS_PASSED branch of onMessage.
        /// </summary>
        protected override void onInit(ITV.Misc.Msg message){
            SendMessage("CHECK_INITS","");
            UpdateField(message);
        }
        
        //процедура обработки входящего сообщения
        protected override void onMessage(ITV.Misc.Msg message){
            // Actions not listed here are ignored.
            switch ( message.Action){
                case "INITS_PASSED": 
                    Thread.Sleep(2000);
                    PortWorker = new PortWorker(_portName);
                    PortWorker.Opened += onOpenedPort;
                    PortWorker.Closed += onClosedPort;
                    PortWorker.Error += onErrorPort;
                    // Port data goes straight to the parser, and parsed events fire the delegates
                    // assigned on the next line.
                    PortWorker.ReceivedNewData += _messager.Parse;
                    // The handlers are set before Open, so the first data from the port already
                    // finds them in place.
                    subscribeToEvent();
                    // Cleared so that the first timer tick judges only the poll sent below.
                    _connectionAcknowledge = false;
                    TimerChecker = new System.Timers.Timer();
                    // With AutoReset the timer fires every 2000 ms, and each tick judges the poll
                    // sent before it. For example: a poll at 0 s with an acknowledge at 0.3 s
                    // gives CONNECT at the 2 s tick; with no acknowledge before the 4 s tick, the
                    // state becomes DISCONNECT.
                    TimerChecker.Interval = 2000;
                    TimerChecker.AutoReset = true;
                    TimerChecker.Elapsed += checkConnection;
                    PortWorker.Open();
                    // The first poll goes out right after the port opens, so its acknowledge can
                    // set the flag before the first tick.
                    PortWorker.Send(Messager.GeneratePoll());
                    TimerChecker.Start();
                    break;
                // Once the configuration has been checked, the current statuses and zone labels
                // are requested; the labels come back through BroadcastLabelsEvent and name the
                // zones.
                case "CONFIG_PASSED":
                    PortWorker.Send(Messager.GenerateStatusRequest());
                    PortWorker.Send(Messager.GenerateLabelsRequest()); //дополнительно отправляем для обновления статусов и имен ЗУ
                    break;
                // The three EMULATE actions send a keypad alarm of the matching kind to the panel.
                case "EMULATE_AMBULANCE":
                    PortWorker.Send(Messager.GenerateKeyAlarm(KeyAlarmFunction.AMBULANCE));
                    break;
                case "EMULATE_FIRE":
                    PortWorker.Send(Messager.GenerateKeyAlarm(KeyAlarmFunction.FIRE));
                    break;
                case "EMULATE_PANIC":
                    PortWorker.Send(Messager.GenerateKeyAlarm(KeyAlarmFunction.PANIC));
                    break;
                // The operator is stored before Acknowledge runs.
                case "ACKNOWLEDGE":
                    Operator = message.GetParam("operator");
                    Acknowledge();
                    break;
                // The file name comes from the message; see ReadConfig for how success and failure
                // are reported.
                case "READ_CONFIG":
                    ReadConfig(message.GetParam("filename"));
                    break;
            }
        }

        private void onOpenedPort(string portName){
            SendMessage("SYSTEM_MESSAGE",string.Format("{0} {1}", portName, Resources.Opened ) );
        }
        
        private void onClosedPort(string portName) {
            SendMessage("SYSTEM_MESSAGE", string.Format("{0} {1}", portName, Resources.Closed ));
        }

        /// <summary>
        /// Only the first error for a port name is reported, and the message text is just the port
        /// name.
        /// </summary>
        private void onErrorPort(string portName){
            if ( _errorMessageSended == false ){
                SendMessage("SYSTEM_MESSAGE", portName );
                _errorMessageSended = true;
            }
        }

        /// <summary>
        /// Called from onInit and onSetParams, so port, firmware and password are reloaded on every
        /// parameter change.
        /// </summary>
        internal override void UpdateField(ITV.Misc.Msg message){
            base.UpdateField(message);
            //номер выбранного порта, соответствует параметру port
            string portName = "COM" + message.GetParamAsInt32("port");
            // Only a real port change, for example COM3 to COM5, re-arms the port error report.
            if ( _portName != portName ){
                _portName = portName;
                _errorMessageSended = false;
            }
            //версия встроенного ПО, хотя по идее нам она не нужна
            _firmwareVersion = message.GetParam("firmware_version");
            //пароль полчаем отсюда т.к. это устройство первоначально говорит о готовности.
            Password = message.GetParam("password");
        }

	    /// <summary>
	    /// ItvParams is reloaded first so that _portName holds the new value before
	    /// PortWorker.Change sees it. When Change returns true, the timer is restarted, so the next
	    /// tick comes a full interval after the switch.
	    /// </summary>
	    protected override void onSetParams(ITV.Misc.Msg oldParams){
            UpdateField(ItvParams);
            if ( PortWorker != null && PortWorker.Change(_portName) ){
                TimerChecker.Stop();
                TimerChecker.Start();
            }
        }


        /// <summary>
        /// Runs on each Elapsed event of System.Timers.Timer, which is raised on a thread-pool
        /// thread. The flag is read, then cleared, and only then is the next poll sent, so an
        /// acknowledge of that poll counts toward the next tick. Sending the poll before clearing
        /// could drop an acknowledge that arrives in between.
        /// </summary>
        private void checkConnection(object source, ElapsedEventArgs e){
            setConnectionState(_connectionAcknowledge ? ConnectionState.CONNECT : ConnectionState.DISCONNECT);
            _connectionAcknowledge = false;
            if ( PortWorker != null )
                PortWorker.Send(Messager.GeneratePoll());
        }

        /// <summary>
        /// Acts only on a real change; since every panel event calls this with CONNECT, repeats
        /// cost nothing. On CONNECT, statuses and labels are requested again so the tree can catch
        /// up after a loss. On DISCONNECT, CONNECTION_LOSS is pushed to all children. In both cases
        /// Root's own state is updated and an event is sent.
        /// </summary>
        private void setConnectionState(ConnectionState newState){
            if ( Connected != newState ){
                Connected = newState;
                State state;
                if ( Connected == ConnectionState.CONNECT ){
                    state = new State("CONNECTION_RESTORED", TypeOfStates.TRIG, false );
                    //при (пере)подключении запрашиваем статусы, чтобы после потери соединения обновиться
                    PortWorker.Send(Messager.GenerateStatusRequest());
                    PortWorker.Send(Messager.GenerateLabelsRequest()); //дополнительно отправляем для обновления статусов и имен ЗУ
                }else{
                    state = new State("CONNECTION_LOSS", TypeOfStates.TRIG, false);
                    UpdateStatesAllChildren(state);
                }
                UpdateStates(state);
                SendMessage(state.GetEventName(), "");
            }
        }

        /// <summary>
        /// The port events are detached before the port is released. Connected goes back to INIT,
        /// so after a restart the first poll result raises a connection event again.
        /// </summary>
        public override void Release(){
            PortWorker.Opened -= onOpenedPort;
            PortWorker.Closed -= onClosedPort;
            PortWorker.Error -= onErrorPort;
            PortWorker.ReceivedNewData -= _messager.Parse;
            PortWorker.Release();
            TimerChecker.Stop();
            TimerChecker.Dispose();
           
            _errorMessageSended = false;
            Connected = ConnectionState.INIT;
        }
        
        /// <summary>
        /// The file is deserialized as DSCConfiguration through an XmlReader that prohibits DTDs
        /// and has no resolver. The resulting tree replaces the device tree, and CONFIG_FILE_LOADED
        /// is sent. Any exception along the way, such as a missing file or bad XML, is reported as
        /// CONFIG_FILE_FAIL with its message.
        /// </summary>
        public void ReadConfig(string fileName){
            try{
                XmlSerializer deserializer = new XmlSerializer(typeof (DSCConfiguration));
                StreamReader reader = new StreamReader(fileName);
                XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                DSCConfiguration config = (DSCConfiguration) deserializer.Deserialize(xmlReader);
                reader.Close();
                UpdateDevicesTree(config.CreateTree());
                SendMessage("CONFIG_FILE_LOADED", "");
            }
            catch ( Exception ex ){
                SendMessage("CONFIG_FILE_FAIL", ex.Message);
            }

        }
        //Переопределяем метод, чтобы инициировать запрос на проверку конфигурации
        public override void UpdateDevicesTree(ConfigTree tree ){
            // UncheckedAll runs before the base rebuild, and CHECK_CONFIG is sent after it, so the
            // check request always follows the new tree.
            UncheckedAll();
            base.UpdateDevicesTree( tree );
            SendMessage("CHECK_CONFIG","");
        }

    }
}

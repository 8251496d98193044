/*
 * Drives one networked biometric access controller and its attached readers. A background poll
 * task connects to the device, reads new and cached log records, turns each record into a core
 * event message, and runs queued device commands one per pass. Commands arrive as DeviceReactSDK
 * items in a concurrent queue. They are filled by core messages, by configuration-tree change
 * events and by an external enrollment session, and only the poll loop dequeues them. Link state
 * lives in _link and the object's state list. The results of the command handlers decide whether
 * pending commands survive a reconnect. User, timezone and template records from the core are
 * converted into SDK structures before they are queued.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using TorlaRel;
using static TorlaRel.DeviceSDK;
using ExtentionLib;
using static ExtentionLib.PVSWrapper;
using Torlarel.FaceMathSDK;
using ITV.Misc;
using Newtonsoft.Json.Linq;
using QuadeDor.dorranor_run.Properties;
using SharpHandlers;
using SharpUtils;
using SharpUtils.Visitor;
using BSSDKErrors = TorlaRel.DeviceSDK.BSSDKErrors;

namespace QuadeDor
{
    /// <summary>
    /// Abstract base for a controller object in the tree. Subclasses supply, through the four
    /// abstract members, the mapping between SDK system parameters and object parameters. This
    /// class owns the connection, the poll loop and the command queue.
    /// </summary>
    abstract class Controller : BsTreeBase
    {
        /// <summary>
        /// Reader lookup result. The base FindReader only yields OnBoard or NotMine; the other two
        /// values are left for overriding classes.
        /// </summary>
        internal enum FindReaderResults
        {
            NotMine,
            OnBoard,
            ExternalFirst,
            ExternalSecond
        }

        /// <summary>
        /// Outcome of one duty-poll pass. pollProc treats Ok and Duty as "keep polling" and every
        /// other value, Failed included, as a reason to drop the connection, wait and reconnect.
        /// </summary>
        private enum PollResults
        {
            Failed,                   // Фатальная ошибка поиска и инициализации
            Canceled,                 // Останов остановки работы службы до выполнения инициализации платы
            NeedRestartByInit,        // Необходимо переинициализировать работу платы
            NeedRestartByCfg,         // Необходим рестарт после установки конфигурации
            NeedRestartByNetCfg,      // Необходим рестарт после установки конфигурации сети
            Duty,                     // Нет активности для опроса последующими функциями
            Ok                        // Была активность в одной из функций опроса. Начинаем цикл опроса сначала.
        }

        /// <summary>
        /// The single external enrollment session allowed at a time, or null when none is open.
        /// Capture results are sent only to this session.
        /// </summary>
        private SharpHandlers.ISession _extSession;
        /// <summary>
        /// Set when a capture command is queued. Cleared when the capture handler starts, when the
        /// owning session ends, or when the link drops. While set, any further START_CAPTURE_*
        /// request is refused with an info message.
        /// </summary>
        private bool _isCaptureBiometricInProgress;

        /// <summary>
        /// Serial of this controller, set from the serial parameter on each restartConnection.
        /// processEvent compares record serials with it to tell controller events from reader
        /// events.
        /// </summary>
        internal uint Serial { get; private set; }
        /// <summary>
        /// Serials of every child found by the last searchReaders run, whatever the child's type.
        /// </summary>
        protected IReadOnlyList<uint> _subTerminalSerials { get; private set; }
        internal AbstractDevice _abstractDevice;
        internal DeviceManager _deviceManager;
        /// <summary>
        /// While true, the inner poll loop keeps the connection open but idles instead of polling.
        /// </summary>
        internal bool stopPollFlag = false;

        /// <summary>
        /// Cancels the running pollProc. restartConnection replaces it for each new task.
        /// </summary>
        CancellationTokenSource _pollCts;
        /// <summary>
        /// Tail of the poll task chain. Release waits on it before disposing the device.
        /// </summary>
        Task _pollTask;
        /// <summary>
        /// Tri-state link flag: null from the start of a poll task until the first link() call,
        /// then true or false. onMessage refuses most actions unless it is true.
        /// </summary>
        protected bool? _link;
        /// <summary>
        /// Work queue for the poll task; only processReactQueueSDK dequeues. restartConnection and
        /// link may swap in a new empty instance, which drops every pending command.
        /// </summary>
        private ConcurrentQueue<DeviceReactSDK> _reactQueueSDK;
        /// <summary>
        /// Running total of templates gathered by writeSpr, used only for its trace line.
        /// </summary>
        int _templatesCount;

        /// <summary>
        /// Turns system parameters read from the device into object parameter names and values for
        /// UpdateObject.
        /// </summary>
        internal abstract Dictionary<string, object> GetUpdateParamsDictionaryNative( List<DSDK_SYS_PARAMETER> sysParams );
        /// <summary>
        /// Builds the parameter list to write, starting from the values the device currently holds.
        /// Returning null cancels the write without any reconnect.
        /// </summary>
        protected abstract List<DSDK_SYS_PARAMETER> getCfgNative( List<DSDK_SYS_PARAMETER> currentParams );
        protected abstract List<DSDK_IO_EVENT> getIoEventNative();
        /// <summary>
        /// Merges IO event settings read from the device into the dictionary that
        /// readSystemConfiguration is building.
        /// </summary>
        protected abstract void setIoEvents( List<DSDK_IO_EVENT> ioEventList, ref Dictionary<string, object> paramList );

        public Controller( Msg prms )
            : base( prms ) {
            // A completed task seeds the chain that restartConnection extends, so the first poll
            // task starts without waiting.
            _pollTask = Task.FromResult( 0 );
            _pollCts = new CancellationTokenSource();

            _deviceManager = new DeviceManager();

            // An unrecognised source type falls through with DSDK_Type_Invalid, and the device is
            // still created with that type.
            var deviceType = DSDKTypes.DSDK_Type_Invalid;
            switch (prms.SourceType) {
                case "DORRANOR_UNIPASS":
                    deviceType = DSDKTypes.DSDK_Type_Torlarel_UniPass2;
                    break;
                case "DORRANOR_WTC":
                    deviceType = DSDKTypes.DSDK_Type_Torlarel_PVWTC2;
                    break;
                case "DORRANOR_BS4":
                    deviceType = DSDKTypes.DSDK_Type_Torlarel_4;
                    break;
                case "DORRANOR_BS5M":
                    deviceType = DSDKTypes.DSDK_Type_Torlarel_5M;
                    break;
                case "DORRANOR_PROXE":
                    deviceType = DSDKTypes.DSDK_Type_Torlarel_ProxE;
                    break;
                case "DORRANOR_QUASAR":
                    deviceType = DSDKTypes.DSDK_Type_Torlarel_Quasar;
                    break;
                case "DORRANOR_QUASAR_7":
                    deviceType = DSDKTypes.DSDK_Type_Torlarel_Quasar_7;
                    break;
                case "DORRANOR_UNIPASS_PRO":
                    deviceType = DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro;
                    break;
                case "DORRANOR_UNIPASS_PRO_2":
                    deviceType = DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2;
                    break;
                case "DORRANOR_KEYPASS":
                    deviceType = DSDKTypes.DSDK_Type_Torlarel_KeyPass;
                    break;
            }

            // The device is built on the manager's library handle and on the device slot the
            // manager registered. Release therefore disposes the device before the manager.
            _abstractDevice = DeviceFactory.CreateDevice(deviceType, _deviceManager.HLib, _deviceManager.AddDevice(deviceType, 0));

            // Starts empty; searchReaders fills it once a connection is established.
            _subTerminalSerials = new List<uint>();

            _reactQueueSDK = new ConcurrentQueue<DeviceReactSDK>();

            // Hooks this object into the extension session machinery that calls the onExtention*
            // overrides below.
            this.initExtentionManager();
        }

        /// <summary>
        /// Enqueue is callable from any thread. The command runs later on the poll task, and at
        /// most one command runs per poll pass.
        /// </summary>
        internal void AddReact( DeviceReactSDK react ) {
            _reactQueueSDK?.Enqueue(react);
        }

        /// <summary>
        /// A message from a session that is not the current one gets a SESSION_REJECTED reply
        /// naming another session in progress.
        /// </summary>
        protected override bool onExtentionInvalidSessionMessage( string action, out Msg responseMessage ) {
            responseMessage = new Msg(string.Empty, string.Empty, "SESSION_REJECTED");
            responseMessage.SetParam("reject_reason", Resources.AnotherSessionInProgress);
            return true;
        }

        /// <summary>
        /// Only the owning session clears state. Ending a rejected session leaves the active
        /// session and its capture flag untouched.
        /// </summary>
        protected override void onExtentionSessionEnded( ISession session ) {
            if( _extSession == null || _extSession != session )
                return;
            _isCaptureBiometricInProgress = false;
            _extSession = null;
        }

        /// <summary>
        /// The capture flag is reset even when the new session ends up rejected.
        /// </summary>
        protected override void onExtentionSessionStarted( ISession session, Msg message ) {
            _isCaptureBiometricInProgress = false;

            // A second session is rejected while one is open. A first session is also rejected
            // unless the link is known to be up, so a null _link counts as offline.
            if( _extSession != null )
                sendExtentionMessage(session, "SESSION_REJECTED", "reject_reason", Resources.AnotherSessionInProgress);
            else {
                if( !_link.HasValue || !_link.Value ) {
                    sendExtentionMessage(session, "SESSION_REJECTED", "reject_reason", Resources.NoConnectionToController);
                    return;
                }
                _extSession = session;
                sendExtentionMessage(_extSession, "SESSION_ACCEPTED");
            }
        }

        /// <summary>
        /// Messages from any session other than the accepted one are ignored.
        /// </summary>
        protected override void onExtentionSessionMessage( ISession session, Msg message ) {
            if( _extSession == null || _extSession != session )
                return;

            // Each capture request only enqueues a registration command. The scan itself runs
            // later on the poll task through onPalmRegistration, onFingerRegistration or
            // onFaceRegistration. Unknown actions fall through unanswered.
            switch (message.Action) {

                case "START_CAPTURE_PALM":
                    if (_isCaptureBiometricInProgress) 
                        sendExtentionMessage(session, "SESSION_MESSAGE", "info", Resources.PalmScanningAlreadyInProgress);
                    else {
                        _isCaptureBiometricInProgress = true; 
                        this.AddReact(new DeviceReactSDK(this, DeviceCommands.PALM_REGISTRATION));
                    }
                    break;

                case "START_CAPTURE_FINGER":
                    if (_isCaptureBiometricInProgress)
                        sendExtentionMessage(session, "SESSION_MESSAGE", "info", Resources.FingerprintScanningAlreadyInProgress);
                    else {
                        _isCaptureBiometricInProgress = true;
                        AddReact(new DeviceReactSDK(this, DeviceCommands.FINGER_REGISTRATION));
                    }
                    break;

                case "START_CAPTURE_FACE":
                    if (_isCaptureBiometricInProgress)
                        sendExtentionMessage(session, "SESSION_MESSAGE", "info", Resources.FaceScanningAlreadyInProgress);
                    else
                    {
                        _isCaptureBiometricInProgress = true;
                        AddReact(new DeviceReactSDK(this, DeviceCommands.FACE_REGISTRATION));
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs on the poll task. Scans a palm and sends every template space-separated, with sizes
        /// and qualities in the same order. It also tries to identify the first template against
        /// the template cache and reports the matching user, if any.
        /// </summary>
        private void onPalmRegistration()
        {
            // Cleared before the session check, so a capture queued by a session that has since
            // ended does not block later requests.
            _isCaptureBiometricInProgress = false;
            if (this._extSession == null || !this._extSession.IsValid)
                return;

            List<DSDK_USER_TEMPLATE> templates = new List<DSDK_USER_TEMPLATE>();
            // finger_id 101 is the same value getUserPalmSDK writes for palm templates. The
            // required quality is taken from the device's enrollment minimum.
            DSDK_SCAN_SETTINGS pScanSettings = new DSDK_SCAN_SETTINGS() 
            {
                finger_id = 101,
                required_quality = (byte)(_abstractDevice.EnrollMinTemplateQuality())
            };

            bool scanResult = _abstractDevice.ScanBiometric(ref pScanSettings, ref templates);

            if (!scanResult)
            {
                this.sendExtentionMessage(this._extSession, "SESSION_MESSAGE", "info", string.Format(Resources.ScanningFailedWithErrorFmt, this._abstractDevice.LastError, Enum.GetName(typeof(BSSDKErrors), this._abstractDevice.LastError)));
                return;
            }

            // Each template adds a trailing space to all three strings, so two templates of 1000
            // and 1200 bytes give palm_size "1000 1200 ".
            var dataBase64 = "";
            var templateSizes = "";
            var qualities = "";
            foreach (var template in templates)
            {
                dataBase64 +=  Convert.ToBase64String(template.data) + " ";
                templateSizes += template.data.Length + " " ;
                qualities += template.quality + " ";
            }

            User identUser;
            // Identification uses only the first template. With no match, palm_user and
            // palm_user_info are sent as empty strings.
            if (!TemplatesCacheHelper.Get().TryIdentify(templates[0].data, out identUser))
                identUser = null;
            
            // The user info string is formed as name, surname, patronymic and the id in brackets.
            Dictionary<string, object> extParams = new Dictionary<string, object> {
                { "palm_template", dataBase64 },
                { "palm_size", templateSizes },
                { "palm_quality", qualities },
                { "palm_user", null != identUser ? identUser.Id : string.Empty },
                { "palm_user_info", null != identUser ? string.Format("{0} {1} {2} ({3})", identUser.Name, identUser.ExtendedParams["surname"], identUser.ExtendedParams["patronymic"], identUser.Id) : string.Empty }
            };

            this.sendExtentionMessage(this._extSession, "SESSION_PALM_DATA", extParams);
        }

        /// <summary>
        /// Runs on the poll task. Scans a finger and sends only the first template with its
        /// quality, or an info message when the scan returned no templates.
        /// </summary>
        private void onFingerRegistration()
        {
            _isCaptureBiometricInProgress = false;
            if (this._extSession == null || !this._extSession.IsValid)
                return;

            List<DSDK_USER_TEMPLATE> templates = new List<DSDK_USER_TEMPLATE>();
            DSDK_SCAN_SETTINGS pScanSettings = new DSDK_SCAN_SETTINGS()
            {
                finger_id = 0,
                required_quality = (byte)(_abstractDevice.EnrollMinTemplateQuality())
            };

            bool scanResult = _abstractDevice.ScanBiometric(ref pScanSettings, ref templates);

            if (!scanResult)
            {
                this.sendExtentionMessage(this._extSession, "SESSION_MESSAGE", "info", string.Format(Resources.ScanningFailedWithErrorFmt, this._abstractDevice.LastError, Enum.GetName(typeof(BSSDKErrors), this._abstractDevice.LastError)));
                return;
            }

            // A successful scan that returned an empty list is reported separately from an SDK
            // failure.
            if (templates.Count == 0)
            {
                this.sendExtentionMessage(this._extSession, "SESSION_MESSAGE", "info", "Fingerprinting failed");
                return;
            }

            // Only the first template is used. A null data array ends the method without any reply
            // to the session.
            var template = templates.FirstOrDefault();
            if (template.data == null)
                return;

            var dataBase64 = Convert.ToBase64String(template.data);

            Dictionary<string, object> extParams = new Dictionary<string, object> {
                { "finger_template", dataBase64 },
                { "finger_quality", template.quality }
            };

            this.sendExtentionMessage(this._extSession, "SESSION_FINGER_DATA", extParams);
        }

        /// <summary>
        /// Runs on the poll task and replies with SESSION_FACE_DATA, reusing the palm_* parameter
        /// names.
        /// </summary>
        private void onFaceRegistration()
        {
            _isCaptureBiometricInProgress = false;
            if (this._extSession == null || !this._extSession.IsValid)
                return;

            List<DSDK_USER_TEMPLATE> templates = new List<DSDK_USER_TEMPLATE>();
            DSDK_SCAN_SETTINGS pScanSettings = new DSDK_SCAN_SETTINGS()
            {
                finger_id = 0,
                required_quality = (byte)(_abstractDevice.EnrollMinTemplateQuality())
            };

            bool scanResult = _abstractDevice.ScanBiometric(ref pScanSettings, ref templates);

            if (!scanResult)
            {
                this.sendExtentionMessage(this._extSession, "SESSION_MESSAGE", "info", string.Format(Resources.ScanningFailedWithErrorFmt, this._abstractDevice.LastError, Enum.GetName(typeof(BSSDKErrors), this._abstractDevice.LastError)));
                return;
            }

            // All templates are joined with trailing spaces, but size and quality keep only the
            // last template's values.
            var dataBase64 = "";
            int templateSize = 0;
            int quality = 0;
            foreach (var template in templates )
            {
                dataBase64 += Convert.ToBase64String(template.data) + " ";
                templateSize = template.data.Length;
                quality = template.quality;
            }

            Dictionary<string, object> extParams = new Dictionary<string, object> {
                { "palm_template", dataBase64 },
                { "palm_size", templateSize },
                { "palm_quality", quality }
            };

            this.sendExtentionMessage(this._extSession, "SESSION_FACE_DATA", extParams);
        }


        /// <summary>
        /// Base match is by serial only: the controller itself is OnBoard, anything else is
        /// NotMine.
        /// </summary>
        virtual internal FindReaderResults FindReader( uint serial ) {
            return (serial == Serial) ? 
                FindReaderResults.OnBoard : 
                FindReaderResults.NotMine;
        }

        /// <summary>
        /// Stops the current poll task and drops queued commands. If ip, serial and ip_port all
        /// parse, it starts a new poll task for them. A non-null info first reports the link as
        /// lost, using that text.
        /// </summary>
        private void restartConnection( object info ) {
            if( info != null )
                link(false, info as string);

            // Cancel comes first so the old pollProc leaves its loops; the new task is chained
            // after it below.
            _pollCts.Cancel();

            /// If initCommunication will fail than _reactQueueSDK will contain old
            /// not handled yet commands that will be executed when link is established

            _reactQueueSDK = new ConcurrentQueue<DeviceReactSDK>();

            IPAddress ip;
            uint serial;
            ushort port;
            // If any of the three parameters fails to parse, the old task stays cancelled and no
            // new one starts. The controller then stays offline until the parameters change.
            if (!IPAddress.TryParse(ItvParams.GetParam("ip"), out ip) ||
                !UInt32.TryParse(ItvParams.GetParam("serial"), out serial) ||
                !UInt16.TryParse(ItvParams.GetParam("ip_port"), out port)){
                SendSysMessage(Resources.UniPassIncorrectParams);
                return;
            }

            Serial = serial;
            // The token is captured in a local, so a later restart that replaces _pollCts cannot
            // affect this task's token.
            var cts = _pollCts = new CancellationTokenSource();
            // ContinueWith plus Unwrap makes the new pollProc start only after the previous poll
            // task has finished.
            _pollTask = _pollTask.ContinueWith(_ => pollProc(ip, port, serial, cts.Token)).Unwrap();
        }

        /// <summary>
        /// Subscribes to spr change events before starting the connection, then registers with the
        /// root as an identification controller.
        /// </summary>
        protected override void onInit( Msg message ) {
            base.onInit(message);
            SharpUtils.SprParser.Get().OnUserDynamic += this.onUserDynamic;
            SharpUtils.SprParser.Get().OnTimeZoneDynamic += this.onTimeZoneDynamic;
            SharpUtils.SprParser.Get().OnLevelDynamic += this.onLevelDynamic;
            // A null argument skips the LINK_LOST report at startup.
            restartConnection( null );
            GetParent<Root>().AddIdentController(this);
        }

        /// <summary>
        /// Teardown order: unsubscribe from events, release ProxE reader children, unregister from
        /// the root, cancel and wait for the poll task, then dispose the device before the manager
        /// it was built on.
        /// </summary>
        public override void Release() {
            SharpUtils.SprParser.Get().OnUserDynamic -= this.onUserDynamic;
            SharpUtils.SprParser.Get().OnTimeZoneDynamic -= this.onTimeZoneDynamic;
            SharpUtils.SprParser.Get().OnLevelDynamic -= this.onLevelDynamic;
            FindAllChildren<ProxEReader>().ForEach(r => r.Release());
            GetParent<Root>().RemoveIdentController(this);
            // Cancelling before the wait lets pollProc leave its loops so the wait can finish.
            _pollCts.Cancel();
            // WhenAny completes when the poll task ends in any state, so this wait does not
            // rethrow a cancellation or fault of that task.
            Task.WhenAny(_pollTask).Wait();
            _abstractDevice.Dispose();
            _deviceManager.Dispose();
        }

        /// <summary>
        /// The root unregistration here is repeated inside Release.
        /// </summary>
        protected override void onDelete() {
            GetParent<Root>().RemoveIdentController(this);
            this.Release();
        }

        /// <summary>
        /// Only a change of ip, ip_port or serial restarts the connection; other parameter changes
        /// apply without reconnecting.
        /// </summary>
        protected override void onSetParams( Msg oldParams ) {
            base.onSetParams(oldParams);
            if( !Utils.IsAllParamEqual(oldParams, ItvParams, "ip", "ip_port", "serial") ) {
                this._abstractDevice.Address = ItvParams.GetParam("ip");
                ushort port;
                // An unparsable port leaves port at 0. restartConnection parses the parameter
                // again and stops if it fails.
                UInt16.TryParse(this.ItvParams.GetParam("ip_port"), out port);
                this._abstractDevice.Port = port;
                restartConnection(null);
            }

        }

        /// <summary>
        /// Rebuilds the object state list from the link flag. CRACKED survives and gains LINK_LOST
        /// when offline; otherwise only LINK_OK or LINK_LOST is set. For the two UniPass Pro types,
        /// every PalmJet child gets the same link state.
        /// </summary>
        private void updateState( bool isLink ) {
            List<string> states = new List<string>();

            // CRACKED stays until handleAlarm removes it.
            if( _currentStates.Contains("CRACKED") ) {
                states.Add("CRACKED");

                if( !isLink )
                    states.Add("LINK_LOST");
            }
            else {
                states.Add(isLink ? "LINK_OK" : "LINK_LOST");
            }

            _currentStates = states;
            Trace.WriteLine(string.Format("dorranor states: serial = {0}  states = {1}", Serial, string.Join(",", states)));
            SendMessage(CoreMessageHelper.GetSetStateMessage(this.CoreType, this.CoreId, states.Distinct().ToArray()));

            // PalmJet children of these two types receive the controller's link state directly.
            if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2)
            {
                var children = FindAllChildren<PalmJet>(false);
                foreach (var rdr in children)
                {
                    var rdrStates = new List<string>();
                    rdrStates.Add(isLink ? "LINK_OK" : "LINK_LOST");
                    SendMessage(CoreMessageHelper.GetSetStateMessage(rdr.CoreType, rdr.CoreId, rdrStates.Distinct().ToArray()));
                }
                
            }

        }

        /// <summary>
        /// Reports a link change only once; repeated calls with the same value do nothing. On a
        /// drop it clears a pending capture, tells the open session, and empties the command queue
        /// unless saveCfgQueue is true.
        /// </summary>
        private void link( bool isLink, string param0 = "", bool saveCfgQueue = false) {
            // With _link null, just after a poll start, the call always goes through, so the first
            // result of each task is reported.
            if( _link.HasValue && _link.Value == isLink )
                return;
            // Recorded before it is reported, so a session or react sent on the report finds it.
            _link = isLink;

            // The LINK_OK or LINK_LOST message goes out before the state list is rebuilt.
            this.sendMessage(isLink ? "LINK_OK" : "LINK_LOST", param0);
            this.updateState(isLink);

            if( !isLink ) {
                _isCaptureBiometricInProgress = false;

                if( _extSession != null && _extSession.IsValid )
                    sendExtentionMessage(_extSession, "SESSION_MESSAGE", "info", Resources.PalmCaptureErrorDisconnected);

                // Restarts after INITIALIZE or a config write pass true, so commands queued behind
                // them survive the reconnect. writeSpr relies on this: it queues INITIALIZE first
                // and the users after it.
                if( !saveCfgQueue )
                    _reactQueueSDK = new ConcurrentQueue<DeviceReactSDK>();
            }
        }

        /// <summary>
        /// Confirms the device answers by reading user counts and firmware, then marks the link up
        /// with those values and syncs the clock. It returns false only when both reads fail.
        /// </summary>
        private bool initCommunication() {
            string firmwareVer = string.Empty;
            uint users = 0;
            uint palms = 0;
            // Because of short-circuit evaluation, GetFirmware runs here only when GetUserCount
            // failed; otherwise firmware is read on the next branch.
            if (!_abstractDevice.GetUserCount(out users, out palms) && !_abstractDevice.GetFirmware(out firmwareVer))
            {
                Trace.WriteLine(string.Format("dorranor initCommunication: data read error - {0}", _abstractDevice.LastError));
                return false;
            }

            // Second read for the case where the counts succeeded and the condition above skipped
            // GetFirmware.
            if (firmwareVer == "") _abstractDevice.GetFirmware(out firmwareVer);
            // Reports LINK_OK with firmware and user count. If the link is already up, link()
            // ignores this call.
            this.link(true, string.Format(Resources.UniPassDataQueryResultFmt, firmwareVer, users), false);

            // Every successful connect or reconnect resyncs the device clock.
            this.syncTime();
          
            return true;
        }

        /// <summary>
        /// Poll loop for one connection target, running until the token is cancelled. The outer
        /// loop connects, initialises and, when supported, discovers readers; the inner loop runs
        /// duty polls. A restart result or a non-cancellation exception returns control to the
        /// outer loop, and finally always disconnects.
        /// </summary>
        private async Task pollProc( IPAddress ip, ushort port, uint serial, CancellationToken token ) {
            // Resetting to null lets the first link() call of this task report its state, even if
            // the previous task ended with the same value.
            _link = null;

            _abstractDevice.Address = ip.ToString();
            _abstractDevice.Port = port;
            _abstractDevice.Serial = serial;

            while( true ) {
                try {
                    token.ThrowIfCancellationRequested();

                    // Sub-terminal devices connect with an empty address, port 0 and a 1000
                    // timeout, and the result is not checked. Only stand-alone devices retry on a
                    // failed connect.
                    if (_abstractDevice.IsChildDevice)  // if device is sub terminal
                    {
                        _abstractDevice.Connect("",0, 1000);
                    }
                    else if (!_abstractDevice.Connect(ip.ToString(), port, 20))
                    {
                        // Reports the device's current connection flag while keeping queued
                        // commands, then retries after one second.
                        link(_abstractDevice.IsConnected, "", true);
                        await Task.Delay(1000, token);
                        continue;
                    }

                    Trace.WriteLine(string.Format("dorranor: Connection to device (ip: {0}) is established!", ip.ToString()));

                    // A failed initialisation closes the connection and retries after one second.
                    if( !initCommunication() ) {
                        _abstractDevice.Disconnect();
                        await Task.Delay(1000, token);
                        continue;
                    }

                    // Readers are discovered once per connection. updateState then runs again so
                    // PalmJet children found just now get the link state.
                    if (_abstractDevice.HasFeature(Features.SearchChildren))
                    {
                        await searchReaders();
                        this.updateState(true);  // Теперь информация о ридерах гарантированно есть
                    }

                    // The inner loop runs until a restart result, an exception or cancellation.
                    while( true ) {
                        token.ThrowIfCancellationRequested();

                        // While stopPollFlag is set the connection stays open, but nothing is read
                        // or sent; the loop sleeps in one-second steps.
                        if( stopPollFlag ) {
                            await Task.Delay(1000, token);
                            continue;
                        }

                        // needRestart defaults to true, so Failed, Canceled and any unlisted
                        // result end this connection.
                        bool needRestart = true;
                        switch( this.dutyPollSDK() ) {

                            case PollResults.Ok:
                                needRestart = false;
                                break;

                            // Init and config restarts keep queued commands, so work queued behind
                            // them continues on the new connection.
                            case PollResults.NeedRestartByInit:
                                this.link(false, Resources.UniPassLinkForcedDisconnectAfterInit, true);
                                break;

                            case PollResults.NeedRestartByCfg:
                                this.link(false, Resources.UniPassLinkForcedDisconnectAfterConfigWrite, true);
                                break;

                            // Unlike the init and config cases, a network-config restart drops all
                            // queued commands.
                            case PollResults.NeedRestartByNetCfg:
                                this.link(false, Resources.UniPassLinkForcedDisconnectAfterNetConfigWrite);
                                break;

                            // On an idle pass, 500 ms here plus the 500 ms below give one second
                            // between polls. After Ok, only the 500 ms below applies, so queued
                            // commands drain faster.
                            case PollResults.Duty:
                                await Task.Delay(500, token);
                                needRestart = false;
                                break;
                        }

                        await Task.Delay(500, token);

                        // The restart path waits 3.5 s in total before leaving the inner loop;
                        // finally then disconnects and the outer loop reconnects.
                        if( needRestart ) {
                            await Task.Delay(3000, token);
                            break;
                        }
                    }
                }
                catch (OperationCanceledException) {
                    // Cancellation leaves the outer loop for good; the finally block still
                    // disconnects.
                    Trace.WriteLine(string.Format("dorranor transport: Cancelled"));
                    break;
                }
                catch (Exception ex) {
                    // Other exceptions are only traced. The outer loop then starts again at once
                    // with a fresh connect attempt, without any delay.
                    Trace.WriteLine(string.Format("dorranor transport: unexpected: {0}", ex.ToString()));
                }
                finally {
                    Trace.WriteLine(string.Format("dorranor transport: Finally"));
                    // Runs after every exit from the inner loop, including cancellation and
                    // exceptions.
                    if (_abstractDevice.IsConnected)
                    {
                        _abstractDevice.Disconnect();
                    }
                }
            }
        }

        /// <summary>
        /// One pass: read new log records for the listed types, then the log cache, then at most
        /// one queued command. A failed log read returns Failed and leaves the queue untouched for
        /// this pass.
        /// </summary>
        private PollResults dutyPollSDK() {
            if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass2 ||
                _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro ||
                _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2 ||
                _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_Quasar ||
                _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_Quasar_7 ||
                _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_5M ||
                _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_KeyPass)
            {
                if (!this.checkLogsSDK())
                    return PollResults.Failed;
            }

            // Called for every type; types outside checkLogsCacheSDK's own list return true at
            // once.
            if (!this.checkLogsCacheSDK())
                return PollResults.Failed;

            // Passes the current queue reference. If restartConnection or link replaces the queue
            // meanwhile, this pass still works on the old instance.
            PollResults retFromDoCommand = processReactQueueSDK(_reactQueueSDK);

            return retFromDoCommand;
        }

        /// <summary>
        /// Clears the CRACKED state set by processEvent. If nothing else remains, the link state is
        /// put back, so CRACKED alone with the link up becomes LINK_OK. Nothing is sent when
        /// CRACKED was not set.
        /// </summary>
        private void handleAlarm() {
            if( _currentStates.Remove("CRACKED") ) {
                if (_currentStates.Count == 0) {
                    _currentStates.Add(_link.HasValue && _link.Value ? "LINK_OK" : "LINK_LOST");
                }

                SendMessage(CoreMessageHelper.GetSetStateMessage(this.CoreType, this.CoreId, _currentStates.ToArray()));
                this.SendSysMessage(Resources.UnipassAlarmHandled);
            }
        }

        /// <summary>
        /// HANDLE_ALARM and GET_INFO are accepted while offline (GET_INFO is only queued); every
        /// other action needs _link to be true. Most actions enqueue a command for the poll task
        /// and return at once.
        /// </summary>
        protected override void onMessage( Msg message ) {
            if( message.Action == "HANDLE_ALARM" ) {
                this.handleAlarm();
                return;
            }
            else if (message.Action == "GET_INFO") {
                AddReact(new DeviceReactSDK(this, DeviceCommands.GET_DB_INFO));
                return;
            }

            // A null link, while still connecting, counts as offline.
            if( _link == null || !_link.Value ) {
                this.SendSysMessage(Resources.ActionRejectedControllerIsNotOnline);
                return;
            }

            Trace.WriteLine(string.Format("dorranor action: serial = {0}, action = {1}", Serial, message.Action));
            switch( message.Action ) {

                #region cfg
                case "WRITE_CONFIG":
                    if (_abstractDevice.HasFeature(Features.SetSysParams))
                    {
                        AddReact(new DeviceReactSDK(this, DeviceCommands.SET_SYSTEM_CONFIG));
                    }
                    break;

                case "READ_CONFIG":

                    if (_abstractDevice.HasFeature(Features.GetSysParams))
                    {
                        AddReact(new DeviceReactSDK(this, DeviceCommands.GET_SYSTEM_CONFIG));
                        // READ_CONFIG also queues a user and palm count refresh after the
                        // parameter read.
                        AddReact(new DeviceReactSDK(this, DeviceCommands.GET_DB_INFO));
                    }

                    break;

                case "WRITE_NET_CONFIG":
                    // Type 5M is admitted even without the SetIdentMode feature.
                    if (_abstractDevice.HasFeature(Features.SetIdentMode) || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_5M)
                    {
                        AddReact(new DeviceReactSDK(this, DeviceCommands.SET_IP_CONFIG));
                    }
                    break;
                case "READ_NET_CONFIG":

                    AddReact(new DeviceReactSDK(this, DeviceCommands.GET_IP_CONFIG));

                    break;
                #endregion

                #region maintenance
                case "SYNC_TIME":
                    if (_abstractDevice.HasFeature(Features.SetTime))
                    {
                        AddReact(new DeviceReactSDK(this, DeviceCommands.SYNC_TIME));
                    }
                    break;

                case "CTRL_INIT":
                    if (_abstractDevice.HasFeature(Features.Init))
                    {
                        AddReact(new DeviceReactSDK(this, DeviceCommands.INITIALIZE));
                    }

                    break;
                #endregion

                #region system

                case "RELAY_ON":                     
                    AddReact(new DeviceReactSDK(this, DeviceCommands.RELAY_ON));
                    break;

                case "RELAY_OFF":
                    AddReact(new DeviceReactSDK(this, DeviceCommands.RELAY_OFF));
                    break;

                // WRITE_SPR builds the whole command list synchronously on the calling thread,
                // template extraction included, and only enqueues it; the device writes happen
                // later on the poll task. Afterwards the face SDK is shut down if it was started.
                case "WRITE_SPR":
                    if (_abstractDevice.HasFeature(Features.User))
                    {
                        Stopwatch stopWatch = new Stopwatch();
                        stopWatch.Start();
                        this.writeSpr();
                        long stopWatchTime = stopWatch.ElapsedMilliseconds;
                        Trace.WriteLine(string.Format("dorranor: writeSPR time: {0} ms", stopWatchTime));

                        if (Utils.FaceSdkIsInited())
                            Utils.UninitFaceMathSDK();
                    }
                        


                    // A full collection runs after WRITE_SPR whether or not the device supports
                    // users.
                    GC.Collect();
                    break;
                #endregion

                // Card reading starts only when the request comes from this object itself.
                case "BEGIN_READ_CARD":
                    if(_abstractDevice.HasFeature(Features.ScanCard))
                          if(message.SourceId == this.CoreId && message.SourceType == this.CoreType)
                            AddReact(new DeviceReactSDK(this, DeviceCommands.SCAN_CARD));
                    break;
                // Runs searchReaders directly from the message handler, outside the command queue,
                // and does not await it.
                case "SEARCH_RDR":
                    searchReaders();
                    break;
                case "SET_IO":
                    AddReact(new DeviceReactSDK(this, DeviceCommands.SET_IO));
                    break;
                // GET_IO is accepted but does nothing.
                case "GET_IO":
                    break;
            }
        }

        /// <summary>
        /// Dequeues until it finds a known command, runs that single command and returns its
        /// result, so each poll pass executes at most one command. The limit only bounds how many
        /// unrecognised commands are discarded in one call. An empty queue gives Duty.
        /// </summary>
        private PollResults processReactQueueSDK(ConcurrentQueue<DeviceReactSDK> reactQueueSDK)
        {
            int limitCommandCount = 100;
            Queue<DeviceReactSDK> bunch = new Queue<DeviceReactSDK>();
            for (int i = 0; i < limitCommandCount; i++)
            {
                DeviceReactSDK command;
                // An empty queue means nothing to do, reported as Duty.
                if (!reactQueueSDK.TryDequeue(out command))  //stop if fail
                    return PollResults.Duty;

                switch (command.Command)
                {
                    case DeviceCommands.INITIALIZE:

                        // Initiator == this targets the controller itself; any other initiator is
                        // a reader object, and the command goes to the child device with that
                        // reader's serial. A successful init asks for a restart.
                        return (initDevice(command.Initiator == this ? null : command.Initiator)) ? PollResults.NeedRestartByInit : PollResults.Ok;

                    case DeviceCommands.SYNC_TIME:

                        this.syncTime();

                        return PollResults.Ok;

                    case DeviceCommands.SET_SYSTEM_CONFIG:

                        return writeSystemConfiguration() ? PollResults.NeedRestartByCfg : PollResults.Ok;

                    case DeviceCommands.GET_SYSTEM_CONFIG:

                        this.readSystemConfiguration();

                        return PollResults.Ok;

                    case DeviceCommands.SET_IP_CONFIG:

                        return writeNetworkConfig() ? PollResults.NeedRestartByNetCfg : PollResults.Ok;

                    case DeviceCommands.GET_IP_CONFIG:

                        this.readIdentServerConfig();

                        return PollResults.Ok;

                    // Same initiator rule as INITIALIZE: commands from reader objects go to the
                    // child device with the reader's serial.
                    case DeviceCommands.ADD_USER:

                        if (command.Initiator == this)
                            this.addUserSDK(command.UserData, command.UserTemplates, command.Echo);
                        else
                            this.addUserSDK(command.UserData, command.UserTemplates, command.Echo, command.Initiator);

                        return PollResults.Ok;

                    case DeviceCommands.REMOVE_USER:

                        if (command.Initiator == this)
                            this.removeUserSDK(command.UserData);
                        else
                            this.removeUserSDK(command.UserData, command.Initiator);

                        return PollResults.Ok;

                    case DeviceCommands.GET_DB_INFO:

                        if (command.Initiator == this)
                            this.getDBInfo();
                        else
                            this.getDBInfo(command.Initiator);

                        return PollResults.Ok;

                    case DeviceCommands.ADD_TZ_INTERVAL:

                        if (command.Initiator == this)
                            this.addScheduleSDK(command.ScheduleData, command.Echo);
                        else
                            this.addScheduleSDK(command.ScheduleData, command.Echo, command.Initiator);

                        return PollResults.Ok;

                    // MODIFY_TZ removes the old schedule; the matching ADD_TZ_INTERVAL queued by
                    // onTimeZoneDynamic writes the new one.
                    case DeviceCommands.MODIFY_TZ:

                        this.removeScheduleSDK(command.ScheduleData);

                        return PollResults.Ok;

                    case DeviceCommands.PALM_REGISTRATION:

                        this.onPalmRegistration();

                        return PollResults.Ok;

                    case DeviceCommands.FINGER_REGISTRATION:

                        this.onFingerRegistration();

                        return PollResults.Ok;

                    case DeviceCommands.FACE_REGISTRATION:

                        this.onFaceRegistration();

                        return PollResults.Ok;

                    // A controller with its own relay uses it. Otherwise the first child device
                    // that has a relay is switched, and with no such child the command is dropped
                    // silently.
                    case DeviceCommands.RELAY_ON:

                        if (_abstractDevice.HasFeature(Features.Relay))
                        {
                            if (!_abstractDevice.OpenRelay())
                                Trace.WriteLine(string.Format("dorranor: Relay opening failed with error: {0} - {1}", _abstractDevice.LastError, Enum.GetName(typeof(BSSDKErrors), _abstractDevice.LastError)));
                            else
                                SendSysMessage(Resources.CommandOpenRelaySent);

                            return PollResults.Ok;
                        }


                        if (_abstractDevice.Children.Count == 0)
                            return PollResults.Ok;

                        var rdrWithRelay = _abstractDevice.Children.FirstOrDefault(child => child.HasFeature(Features.Relay));
                        if (rdrWithRelay == null)
                            return PollResults.Ok;

                        rdrWithRelay.OpenRelay();

                        return PollResults.Ok;

                    case DeviceCommands.RELAY_OFF:

                        if (_abstractDevice.HasFeature(Features.Relay))
                        {
                            if (!_abstractDevice.CloseRelay())
                                Trace.WriteLine(string.Format("dorranor: Relay closing failed with error: {0} - {1}", _abstractDevice.LastError, Enum.GetName(typeof(BSSDKErrors), _abstractDevice.LastError)));
                            else
                                SendSysMessage(Resources.CommandCloseRelaySent);

                            return PollResults.Ok;

                        }

                        if (_abstractDevice.Children.Count == 0)
                            return PollResults.Ok;

                        rdrWithRelay = _abstractDevice.Children.FirstOrDefault(child => child.HasFeature(Features.Relay));
                        if (rdrWithRelay == null)
                            return PollResults.Ok;

                        rdrWithRelay.CloseRelay();

                        return PollResults.Ok;

                    case DeviceCommands.SCAN_CARD:

                        this.onCardRegistration();

                        return PollResults.Ok;

                    case DeviceCommands.SET_IO:

                        this.writeIoConfig();

                        return PollResults.Ok;

                    default:
                        break;
                }
            }

            // Reached only after discarding 100 unrecognised commands in one call.
            return PollResults.Duty;
        }

        /// <summary>
        /// Converts one log record into a core message. It picks the sender (the controller or the
        /// matching reader object), maps the event code to an action with a text in param0,
        /// attaches user, card and temperature, and may set CRACKED.
        /// </summary>
        private void processEvent( DSDK_LOG_RECORD eventMsg ) {
            uint serial = eventMsg.serial;
            uint userId = eventMsg.user;
            ushort eventId = eventMsg.event_code;
            DateTime date = eventMsg.date;
            double temperature = eventMsg.temperature;
            UInt64 card = eventMsg.card;

            Trace.WriteLine(string.Format("dorranor event: {0}  serial = {1}  eventId = {2:X4}  userId = {3} card = {4}", date, serial, eventId, userId, card));

            Msg message;
            // A nonzero serial different from the controller's marks a child record. If no reader
            // object with that serial exists yet, the event is sent as the controller's own.
            if( serial != Serial && serial != 0) {  // Message sended by child if serial != 0 and different from Controller 
                BsTreeBase rdrInMsgTree = null;
                // The reader object class depends on the controller type; other types have no
                // reader lookup and fall back to the controller.
                if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_ProxE)
                {
                    rdrInMsgTree = FindFirstChild<ProxEReader>(rdr => rdr.Serial == serial);
                }
                else if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2)
                {
                    rdrInMsgTree = FindFirstChild<PalmJet>(rdr => rdr.Serial == serial);
                }
                else if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_KeyPass)
                {
                    rdrInMsgTree = FindFirstChild<OsdpReader>(rdr => rdr.Serial == serial);
                }

                if (null != rdrInMsgTree)
                    message = new Msg(rdrInMsgTree.CoreType, rdrInMsgTree.CoreId, string.Empty);
                else
                    message = new Msg(this.CoreType, this.CoreId, string.Empty);
            }
            else
                message = new Msg(this.CoreType, this.CoreId, string.Empty);

            // Date and time come from the record rather than the host clock, formatted as dd-MM-yy
            // and HH:mm:ss.
            message.SetParam("date", date.ToString("dd-MM-yy"));
            message.SetParam("time", date.ToString("HH:mm:ss"));

            var sb = new StringBuilder();

            // Codes listed here may become ACCESS_IN or ACCESS_OUT1 with a method text. Everything
            // else becomes EVENT followed by the four-digit hex code, so code 0x1A gives
            // EVENT001A.
            switch (eventId) {
                case 0x99:
                    sb.Append(Resources.UniPassByCard);
                    message.Action = "ACCESS_IN";
                    break;

                // For Quasar with real_pass set to 1, the code is passed on as a raw EVENT0028
                // instead of ACCESS_IN.
                case 0x28: // EVENT_OK_ACCESS_CARD_SUCCESS, EVENT_OK_ACCESS_CARD_EXIT impersonates ACCESS_IN 
                    if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_Quasar && ItvParams.GetParamAsInt32("real_pass") == 1)
                    {
                        message.Action = string.Format("EVENT{0:X4}", eventId);
                    }
                    else
                    {
                        sb.Append(Resources.UniPassByCard);
                        message.Action = "ACCESS_IN"; 
                    }
                    break;

                case 0x9A:  // EVENT_OK_ACCESS_CARD_EXIT  
                    sb.Append(Resources.UniPassByCard);
                    message.Action = "ACCESS_OUT1";
                    break;

                case 0x97:
                    message.Action = "ACCESS_IN";
                    break;

                case 0x40:  // EVENT_OK_ACCESS_PALM  
                    sb.Append(Resources.UniPassByPalm);
                    message.Action = "ACCESS_IN";
                    break;

                case 0x98:
                    message.Action = "ACCESS_OUT1";
                    break;

                // 0x37 is treated as an access event only for types 4 and ProxE; other types
                // report it as EVENT0037.
                case 0x37:
                    if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_4 || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_ProxE)
                    {
                        sb.Append(Resources.UniPassByFingerprint);
                        message.Action = "ACCESS_IN";
                    }
                    else
                        message.Action = string.Format("EVENT{0:X4}", eventId);
                    break;

                case 0x9C:
                    sb.Append(Resources.UniPassByPinCode);
                    message.Action = "ACCESS_IN";
                    break;

                case 0x9D:
                    sb.Append(Resources.UniPassByPinCode);
                    message.Action = "ACCESS_OUT1";
                    break;

                // The text is the description of the child device whose serial matches the record.
                case 0x6B:
                    message.Action = string.Format("EVENT{0:X4}", eventId);
                    sb.Append(_abstractDevice.Children.Find(reader => reader.Serial == serial).ToString());
                    break;

                // Direction parameter 1 gives ACCESS_IN and 2 gives ACCESS_OUT1; any other value
                // leaves Action empty.
                case 0x44:  // EVENT_OK_ACCESS_FACE
                    if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_Quasar && ItvParams.GetParamAsInt32("real_pass") == 1)
                    {
                        message.Action = string.Format("EVENT{0:X4}", eventId);
                    }
                    else
                    {
                        sb.Append(Resources.UniPassByFace);
                        if (ItvParams.GetParamAsInt32("direction") == 1)
                            message.Action = "ACCESS_IN";
                        else if (ItvParams.GetParamAsInt32("direction") == 2)
                            message.Action = "ACCESS_OUT1";
                    }
                    break;

                // Records with this code and no user are dropped without any message.
                case 0x18:
                    if (userId == 0)
                        return;

                    message.Action = string.Format("EVENT{0:X4}", eventId);
                    break;

                // With no card field, the user field holds the card number. Below 0xFFFFFF it is
                // split at bit 16, so 0x050064 gives facility 5 and card 100; larger values are
                // sent whole with facility 0.
                case 0x27:
                    message.Action = string.Format("EVENT{0:X4}", eventId);
                    if (card == 0)
                    {
                        if (userId < 0xFFFFFF)
                        {
                            uint facilityCode = userId >> 16;
                            uint code = userId & 0xFFFF;
                            message.SetParam("facility_code", facilityCode);
                            message.SetParam("card", code);
                            var user = User.GetUserByCard(facilityCode.ToString(), code.ToString());
                            if (user != null)   { message.SetParam("param1", user.Id); }
                        }
                        else
                        {
                            uint facilityCode = 0;
                            uint code = userId;
                            message.SetParam("facility_code", facilityCode);
                            message.SetParam("card", code);
                            var user = User.GetUserByCard(facilityCode.ToString(), code.ToString());
                            if (user != null) { message.SetParam("param1", user.Id); }
                        }
                    }

                    break;

                default:
                    message.Action = string.Format("EVENT{0:X4}", eventId);
                    break;
            }

                // 39 is 0x27, whose case above already resolved the user from the card. The other
                // excluded codes also skip this user lookup.
                if (userId != 0 && eventId != 39 && eventId != 100 && eventId != 101 && eventId != 102)  //пикоскан сто и сто первые события
                {
                    User user = null;
                    // For these two types the user field is first read as a packed card and only
                    // then as a user id; other types look up the id directly. An unknown id is
                    // added to the text.
                    if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_4 || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_ProxE)
                    {
                        // Example: 0x12ABCD splits into facility 18 and code 43981.
                        uint facilityCode = userId >> 16;
                        uint code = userId & 0xFFFF;
                        user = User.GetUserByCard(facilityCode.ToString(), code.ToString());
                        if (null == user)
                            SprParser.Get().IntellectUsers.TryGetValue(userId.ToString(), out user);

                        if (null != user)
                            message.SetParam("param1", user.Id);
                        else
                        {
                            sb.Append(String.Format(Resources.UniPassNoUserInCoreFmt, userId));
                        }
                    }
                    else
                    {
                        if (SprParser.Get().IntellectUsers.TryGetValue(userId.ToString(), out user))
                            message.SetParam("param1", user.Id);
                        else
                        {
                            sb.Append(String.Format(Resources.UniPassNoUserInCoreFmt, userId));
                        }
                    }
                       
                }

                // A card field overrides any param1 set above. Values below 0xFFFFFF are split
                // like the user field, so 0x0A1B2C gives facility 10 and code 6956; larger values
                // keep the full number with facility 0.
                if (card != 0)
                {
                    if (card < 0xFFFFFF)
                    {
                        // Each cast to ushort keeps 16 bits.
                        ushort facilityCode = (ushort)(card >> 16);
                        ushort code = (ushort)(card & 0xFFFF);
                        message.SetParam("facility_code", facilityCode);
                        message.SetParam("card", code);
                        var user = User.GetUserByCard(facilityCode.ToString(), code.ToString());
                        if (user != null)
                        {
                            message.SetParam("param1", user.Id);
                        }
                    }
                    else
                    {
                        message.SetParam("facility_code", 0);
                        message.SetParam("card", card);
                        var user = User.GetUserByCard("0", card.ToString());
                        if (user != null)
                        {
                            message.SetParam("param1", user.Id);
                        }
                    }
                }


                // A temperature of 1 or less is treated as absent and not reported.
                if (temperature > 1)
                {
                    sb.Append(String.Format(Resources.TemperatureFmt, temperature));
                    message.SetParam("temperature", temperature.ToString("f2"));
                }

                // Event 391 (decimal) replaces all states with CRACKED once. updateState keeps
                // CRACKED across link changes until handleAlarm removes it.
                if (eventId == 391 && !_currentStates.Contains("CRACKED")) {   // тревога -> замок взломан
                    _currentStates.Clear();
                    _currentStates.Add("CRACKED");

                    SendMessage(CoreMessageHelper.GetSetStateMessage(this.CoreType, this.CoreId, _currentStates.ToArray()));
                }

                // param0 carries the text built in sb: the method, any unknown-user note and the
                // temperature.
                message.SetParam("param0", sb);

                SendMessage(message);
        }

        /// <summary>
        /// Writes the host clock to the device and reports the result as a system message.
        /// </summary>
        private void syncTime() {
            if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_PVWTC2 && ItvParams.GetParamAsInt32("system_mode") == 1)
            {  // bs_wtc не могут синхронизировать время в режиме External readers
                SendSysMessage(string.Format(Resources.ActionCanNotBePerformedFmt, Resources.UniPassTimeSync));
                return;
            }

            // DateTime.Now is the host's local time.
            if (!_abstractDevice.SetTime(DateTime.Now))
            {
                SendSysMessage(string.Format(Resources.ActionNotDoneErrFmt, Resources.UniPassTimeSync, _abstractDevice.LastError));
                return;
            }

            SendSysMessage(String.Format(Resources.ActionDoneFmt, Resources.UniPassTimeSync));
        }

        /// <summary>
        /// Reads user and palm counts and sends them as INFO. With an initiator, the counts come
        /// from the child device whose serial matches the reader object's serial, and the message
        /// goes to that reader. A missing child or a failed read sends nothing.
        /// </summary>
        private void getDBInfo(BsTreeBase initiator = null)
        {
            uint users = 0;
            uint palms = 0;
            Msg msg;

          if (initiator != null) {
                var rdrSerial = initiator.ItvParams.GetParamAs("serial", Convert.ToUInt32);

                var rdr = _abstractDevice.Children.Find(child => child.Serial == rdrSerial);
                if (rdr == null || rdr.GetUserCount(out users, out palms) == false)
                {
                    if (rdr != null)
                        Trace.WriteLine(string.Format("dorranor {0}: Reading users count completed with error code: {1} - {2}", rdrSerial, rdr.LastError, Enum.GetName(typeof(BSSDKErrors), rdr.LastError)));
                    return;
                }

                msg = new Msg(initiator.CoreType, initiator.CoreId, "INFO");
            }
            else
            {
                if (_abstractDevice.GetUserCount(out users, out palms) == false)
                {
                    Trace.WriteLine(string.Format("dorranor {0}: Reading users count completed with error code: {1} - {2}", this.Serial, _abstractDevice.LastError, Enum.GetName(typeof(BSSDKErrors), _abstractDevice.LastError)));
                    return;
                }

                // For UniPass Pro with children, the first child's counts replace the controller's
                // own before sending.
                if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro && _abstractDevice.Children.Count > 0) 
                {
                    _abstractDevice.Children.First()?.GetUserCount(out users, out palms);
                }

                msg = new Msg(CoreType, CoreId, "INFO");
            }

            msg.SetParamInt("users_count", (int)users);
            msg.SetParamInt("palms_count", (int)palms);
            SendMessage(msg);
        }

        /// <summary>
        /// Reads the device parameters and maps them through GetUpdateParamsDictionaryNative. It
        /// adds IO events and, for types 4, 5M and ProxE, the network settings, then updates the
        /// object. A failed IO or network read is skipped silently; only a failed main parameter
        /// read aborts.
        /// </summary>
        private void readSystemConfiguration() {
            List<DSDK_SYS_PARAMETER> sysParams = new List<DSDK_SYS_PARAMETER>();           
            List<DSDK_IO_EVENT> ioEventList = new List<DSDK_IO_EVENT>();
            Dictionary<string, object> paramList = new Dictionary<string, object>();

            if (!_abstractDevice.GetSystemParameters(ref sysParams))
            {
                SendSysMessage(Resources.UniPassConfigReadError);
                return;
            }

            // Replaces the empty dictionary created above.
            paramList = GetUpdateParamsDictionaryNative(sysParams);

            if (_abstractDevice.HasFeature(Features.IOConfig))
                if (_abstractDevice.GetIOConfig(ref ioEventList))
                    this.setIoEvents(ioEventList, ref paramList);

            // если есть смена режима, то в контроллер все иначе отличается
            if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_4 || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_5M || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_ProxE)
            {
                string address;
                ushort port;
                string mask;
                string gateway;
                if (_abstractDevice.GetNetworkConfigFull(out address, out port, out mask, out gateway, out string macAddr))
                {
                    paramList.Add("new_ip", address);
                    paramList.Add("new_port", port);
                    paramList.Add("mask", mask);
                    paramList.Add("gateway", gateway);
                }
            }
            
            // The keys new_ip, new_port, mask and gateway are the same ones writeNetworkConfig
            // reads back.
            base.UpdateObject(paramList);
            SendSysMessage(Resources.UniPassConfigUpdatedSuccessfully);
        }
        
        /// <summary>
        /// Returns true only when the new parameters were written, which makes the poll loop
        /// reconnect with the queue kept.
        /// </summary>
        private bool writeSystemConfiguration()
        {
            List<DSDK_SYS_PARAMETER> sysOldParams = new List<DSDK_SYS_PARAMETER>();

            // The current parameters are read first because getCfgNative builds the write list
            // from them.
            if (!_abstractDevice.GetSystemParameters(ref sysOldParams))
            {
                SendSysMessage(Resources.UniPassConfigWriteRejectedPreReadError);
                return false;
            }

            var sysParams = getCfgNative(sysOldParams);
            if (sysParams == null)
                return false;

            // IO settings are written before the system parameters, and regardless of how that
            // write ends.
            writeIoConfig();

            if (!_abstractDevice.SetSystemParameters(sysParams))
            {
                SendSysMessage(string.Format(Resources.ActionNotDoneErrFmt, Resources.UniPassConfigWrite, _abstractDevice.LastError));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Switches the identification mode: server mode for system_mode 2 using ident_ip and
        /// ident_port, local mode otherwise. For types 4, ProxE and 5M it also writes IP, port,
        /// mask and gateway. A true result makes the poll loop reconnect and clears queued
        /// commands.
        /// </summary>
        private bool writeNetworkConfig() {
            SendSysMessage(string.Format(Resources.ActionInProgressFmt,Resources.UniPassNetConfigWrite));

            // Ident server settings
            if (ItvParams.GetParamAsInt32("system_mode") == 2) {
                // Both the identification server address and port must parse, or nothing is
                // written.
                IPAddress identIp;
                ushort identPort;
                if (!IPAddress.TryParse(ItvParams.GetParam("ident_ip"), out identIp) ||
                    !UInt16.TryParse(ItvParams.GetParam("ident_port"), out identPort)) {
                    SendSysMessage(Resources.UniPassNetConfigWriteRejectedBadEntryData);
                    return false;
                }

                var identAddress = identIp.ToString();

                if (!_abstractDevice.SetServerIdentificationMode(identAddress, identPort))
                {
                    SendSysMessage(string.Format(Resources.ActionNotDoneErrFmt, Resources.UniPassNetConfigWrite, _abstractDevice.LastError));
                    Trace.WriteLine(string.Format("dorranor {0}: writing identity server config failed with error {1}", Serial, _abstractDevice.LastError));
                    return false;
                }
            }
            else {
                Trace.WriteLine(string.Format("dorranor {0}: write identity server configuration: system mode is not \"Server identification\"", Serial));

                // The result is not checked; the method goes on to the network settings.
                _abstractDevice.SetLocalIdentificationMode();
            }

            // network settings
            if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_4 || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_ProxE || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_5M)
            {
                IPAddress newIp;
                ushort newPort;
                IPAddress mask;
                IPAddress gateway;

                // Parsing only validates the four values; the original strings are sent, together
                // with the parsed port.
                if (!IPAddress.TryParse(ItvParams.GetParam("new_ip"), out newIp) ||
                    !UInt16.TryParse(ItvParams.GetParam("new_port"), out newPort) ||
                    !IPAddress.TryParse(ItvParams.GetParam("mask"), out mask) ||
                    !IPAddress.TryParse(ItvParams.GetParam("gateway"), out gateway))
                {
                    SendSysMessage(Resources.UniPassNetConfigWriteRejectedBadEntryData);
                    return false;
                }

                var newIpStr = ItvParams.GetParam("new_ip");
                var maskStr = ItvParams.GetParam("mask");
                var gatewayStr = ItvParams.GetParam("gateway");

                // A failed write is only traced; ip and ip_port below are still updated, and the
                // method still returns true.
                if (!_abstractDevice.SetNetworkConfigFull(newIpStr, newPort, maskStr, gatewayStr ,null))
                {
                    Trace.WriteLine(string.Format("dorranor {0}: writing network config failed with error {1}", Serial, _abstractDevice.LastError));
                }

                // Stores the new address and port as the object's ip and ip_port parameters.
                UpdateObject(new Dictionary<string, object>
                {
                    { 
                        "ip", newIpStr 
                    }, 
                    { 
                        "ip_port", newPort 
                    }
                });
            }
            SendSysMessage(String.Format(Resources.ActionDoneFmt,Resources.UniPassNetConfigWrite));
            return true;
        }

        /// <summary>
        /// Writes IO event settings from getIoEventNative when the device supports them, and
        /// reports either outcome.
        /// </summary>
        private void writeIoConfig()
        {
            if (_abstractDevice.HasFeature(Features.IOConfig))
            {
                var ioEventList = getIoEventNative();
                if (_abstractDevice.SetIOConfig(ioEventList))
                    SendSysMessage(String.Format(Resources.ActionDoneFmt, Resources.WritingIoSettings));
                else
                    SendSysMessage(string.Format(Resources.ActionNotDoneErrFmt, Resources.WritingIoSettings, _abstractDevice.LastError));
            }
        }

        /// <summary>
        /// Clears the device, or, with an initiator, the child with the initiator's serial. Returns
        /// true on success, which makes the poll loop reconnect with the queue kept. Reader results
        /// go to the reader object as SYSTEM_MESSAGE.
        /// </summary>
        private bool initDevice( BsTreeBase initiator = null ) {
            if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_PVWTC2 && ItvParams.GetParamAsInt32("system_mode") == 1)
            {  // bs_wtc не могут инициализировать SPR в режиме External readers
                SendSysMessage(string.Format(Resources.ActionCanNotBePerformedFmt,Resources.UnipassSPRMsgInitialization));
                return false;
            }

            // The reader path returns before the controller's own Init runs.
            if (initiator != null) {
                var rdrSerial = initiator.ItvParams.GetParamAs<uint>("serial", Convert.ToUInt32);

                var rdr = _abstractDevice.Children.Find(child => child.Serial == rdrSerial);
                if (rdr == null || !rdr.Init())
                {
                    // rdr may be null here, in which case the error code part of the text is
                    // empty.
                    var errMessage = string.Format(Resources.ActionNotDoneErrFmt, Resources.UnipassSPRMsgInitialization, rdr?.LastError);
                    SharpUtils.TreeBase.SendMessage(new Msg(initiator.CoreType, initiator.CoreId, "SYSTEM_MESSAGE", string.Format("param0<{0}>", errMessage)));
                    return false;
                }

                var infoMessage = string.Format(Resources.ActionDoneFmt, Resources.UnipassSPRMsgInitialization);
                SharpUtils.TreeBase.SendMessage(new Msg(initiator.CoreType, initiator.CoreId, "SYSTEM_MESSAGE", string.Format("param0<{0}>", infoMessage)));
                return true;

            }

            if (!_abstractDevice.Init())
            {
                SendSysMessage(string.Format(Resources.ActionNotDoneErrFmt, Resources.UnipassSPRMsgInitialization, _abstractDevice.LastError));
                return false;
            }

            SendSysMessage(string.Format(Resources.ActionDoneFmt, Resources.UnipassSPRMsgInitialization));
            return true;
        }

        /// <summary>
        /// Reads new log records and turns each one into an event. Used only for the types listed
        /// in dutyPollSDK.
        /// </summary>
        private bool checkLogsSDK()
        {
            // Caps a single read at 100 records.
            _abstractDevice.MaxLogCount = 100;
            List<DSDK_LOG_RECORD> pLogs = new List<DSDK_LOG_RECORD>();
            if (_abstractDevice.GetLogs(ref pLogs))
            {                
                foreach (var eventMsg in pLogs)
                {
                    processEvent(eventMsg);
                }
                return true;
            }
            else
            {
                Trace.WriteLine(string.Format("dorranor: getting logs from {0} is failed with error: {1}", _abstractDevice.ToString(), this._abstractDevice.LastError));
                return false;
            }
        }

        /// <summary>
        /// Types outside this list return true at once. For the listed types it fetches up to 100
        /// cached records plus relay states, updates numbered child objects from the relay states,
        /// and turns the records into events.
        /// </summary>
        private bool checkLogsCacheSDK() {         
            if (this._abstractDevice.Type != DSDKTypes.DSDK_Type_Torlarel_Quasar &&
                this._abstractDevice.Type != DSDKTypes.DSDK_Type_Torlarel_Quasar_7 && 
                this._abstractDevice.Type != DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro &&
                this._abstractDevice.Type != DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2 &&
                this._abstractDevice.Type != DSDKTypes.DSDK_Type_Torlarel_KeyPass)
                return true;

            _abstractDevice.MaxLogCount = 100;

            List<DSDK_LOG_RECORD> logCache = new List<DSDK_LOG_RECORD>();

            DSDK_RELAY_STATE relays_state = new DSDK_RELAY_STATE();

            // An exception is traced and treated like success: relay states and any records
            // already filled are still processed.
            try
            {
                if (!this._abstractDevice.GetLogCache(ref logCache, ref relays_state))
                    return false;
            }
            catch ( Exception ex ) {
                Trace.WriteLine(string.Format("dorranor: getLogCache error:\n device: {0}\n exception: {1}", this._abstractDevice.Serial, ex));
            }
 
            // Only children that have a Number receive the relay state.
            this.FindAllChildren<UniPassNumberedBase>(c => c.Number.HasValue).ForEach(c => c.CheckStateSDK(relays_state));
            
            // БиоСмарт 4 сам отправляет сообщения, а событиях о открытии реле, нужно только подключенные реле обновить, а в информации из кэша закрытия реле нет. 
            if (this._abstractDevice.Type != DSDKTypes.DSDK_Type_Torlarel_UniPass2 &&
                !(this._abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_5M))
            {
                foreach (var eventMsg in logCache)
                {
                    this.processEvent(eventMsg);
                }
            }
          
            return true;
        }

        /// <summary>
        /// Reads the identification server address and port and, for types 4, ProxE and 5M, the
        /// network settings. It then updates the object with whatever was read; keys from a failed
        /// read are simply left out.
        /// </summary>
        private void readIdentServerConfig() {
            bool isIdentModeOn;
            string ident_ip;
            ushort ident_port;
            Dictionary<string, object> paramList = new Dictionary<string, object>();
            if (_abstractDevice.GetIdentificationMode(out isIdentModeOn, out ident_ip, out ident_port))
            {
                paramList.Add("ident_ip", ident_ip);
                paramList.Add("ident_port", ident_port);
            }

            // если есть смена режима, то в контроллер все иначе отличается
            if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_4 || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_ProxE || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_5M)
            {
                string address;
                ushort port;
                string mask;
                string gateway;
                if (_abstractDevice.GetNetworkConfigFull(out address, out port, out mask, out gateway, out string macAddr))
                {
                    paramList.Add("new_ip", address);
                    paramList.Add("new_port", port);
                    paramList.Add("mask", mask);
                    paramList.Add("gateway", gateway);
                }
            }

            base.UpdateObject(paramList);
        }

        /// <summary>
        /// Scans one card and sends BEGIN_READ_CARD with it and the host time; a failed scan is
        /// reported as an error instead.
        /// </summary>
        private void onCardRegistration()
        {
            ulong cardCode;
            // A card value of 0 is treated as a failed scan.
            if (!_abstractDevice.ScanCard(out cardCode) || cardCode == 0)
            {
                SendSysMessage(string.Format(Resources.ActionNotDoneErrFmt, Resources.ScanCard, _abstractDevice.LastError));
                return;
            }

            // подставляем карту в настройку, когда нажали включить регистрацию карт, выбрали онкретную карту и прикоснулись справкой к карте
            Msg msg = new Msg(CoreType, CoreId, string.Empty);
            msg.SetParam("date", DateTime.Now.ToString("dd-MM-yy"));
            msg.SetParam("time", DateTime.Now.ToString("HH:mm:ss"));
            msg.Action = "BEGIN_READ_CARD";

            // Always splits at bit 16, without the size check used in processEvent; 0x0A1B2C gives
            // facility 10 and code 6956.
            uint facilityCode = (uint)(cardCode >> 16);
            uint code = (uint)(cardCode & 0xFFFF);
            msg.SetParam("facility_code", facilityCode);
            msg.SetParam("card", code);
            var user = User.GetUserByCard(facilityCode.ToString(), code.ToString());
            if (user != null) { msg.SetParam("param1", user.Id); }
            SendMessage(msg);
        }

        /// <summary>
        /// True when the device type is 4 or ProxE and its current address or port differs from
        /// new_ip or new_port.
        /// </summary>
        private bool networkConfigIsChanged() {
            if (_abstractDevice.Type != DSDKTypes.DSDK_Type_Torlarel_4 && _abstractDevice.Type != DSDKTypes.DSDK_Type_Torlarel_ProxE)
                return false;

            if ((_abstractDevice.Address != ItvParams.GetParam("new_ip")) ||
                (_abstractDevice.Port != ItvParams.GetParamAsInt32("new_port")))
                return true;

            return false;
        }

        /// <summary>
        /// Asks the device for new children, then binds each child to a reader object of the
        /// matching class. If that object does not exist yet, it is created through the core first.
        /// The number of bound readers is reported.
        /// </summary>
        private async Task searchReaders() {
            SendSysMessage(String.Format(Resources.ActionInProgressFmt, Resources.SearchReaders));

            // The result is not checked; Children is used as the device left it.
            _abstractDevice.SearchNewChildren();

            int newReadersCounter = 0;
            var children = new List<uint>();

            try {
                foreach (var child in _abstractDevice.Children) {
                    {
                        children.Add(child.Serial);

                        // ProxE binds every child. The Pro types bind only PalmJet children and
                        // KeyPass only OSDP children.
                        if (this._abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_ProxE) {
                            var existedReader = FindFirstChild<ProxEReader>(rdr => (rdr.Serial == child.Serial));
                            if (null == existedReader) {
                                this.createProxEReaders(child);
                                // The create request goes out as a message, so the loop waits two
                                // seconds and looks the reader up again. If the reader is still
                                // missing, that child stays unbound and is not counted.
                                await Task.Delay(2000);
                                existedReader = FindFirstChild<ProxEReader>(rdr => (rdr.Serial == child.Serial));
                            }

                            if (null != existedReader) {
                                // Hands the SDK child device to the reader object.
                                existedReader.InitAbstarctDevice(child);
                                newReadersCounter++;
                            }
                        }
                        else if ((_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2) && (child.Type == DSDKTypes.DSDK_Type_Torlarel_PJ || child.Type == DSDKTypes.DSDK_Type_Torlarel_PJ_2)) {
                            // Pro and Pro 2 bind only PJ and PJ_2 children, to PalmJet objects.
                            var existedReader = FindFirstChild<PalmJet>(rdr => (rdr.Serial == child.Serial));
                            if (null == existedReader) {
                                this.createUnipassProReader(child);
                                await Task.Delay(2000);
                                existedReader = FindFirstChild<PalmJet>(rdr => (rdr.Serial == child.Serial));
                            }

                            if (null != existedReader) {
                                existedReader.InitAbstarctDevice(child);
                                newReadersCounter++;
                            }
                        }
                        else if ((_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_KeyPass) && (child.Type == DSDKTypes.DSDK_Type_Torlarel_OSDP)) {
                            // KeyPass binds OSDP children to OsdpReader objects.
                            var existedReader = FindFirstChild<OsdpReader>(rdr => (rdr.Serial == child.Serial));
                            if (null == existedReader) {
                                this.createOsdpReader(child);
                                await Task.Delay(2000);
                                existedReader = FindFirstChild<OsdpReader>(rdr => (rdr.Serial == child.Serial));
                            }

                            if (null != existedReader) {
                                existedReader.InitAbstarctDevice(child);
                                newReadersCounter++;
                            }
                        }
                    }
                }
            }
            catch {
            }

            // Holds the serials of all children seen, matched or not. If an exception ended the
            // loop early, only the serials seen so far are kept.
            _subTerminalSerials = children;

            // For UniPass2 no reader objects are created; the report gives the device's child
            // count instead.
            if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass2)
                newReadersCounter = _abstractDevice.Children.Count;

            SendSysMessage(String.Format(Resources.ReadersSearchResultFmt, newReadersCounter));
        }
                
        /// <summary>
        /// Sends a create request for a ProxE reader object. It is filled from the child's firmware
        /// and serial and from the controller's parameter block for that reader.
        /// </summary>
        private void createProxEReaders( AbstractDevice child ) {
            var sysParams = new List<DSDK_SYS_PARAMETER>();
            // The result is not checked; an empty list leaves every reader setting at its default.
            this._abstractDevice.GetSystemParameters(ref sysParams);

            var readerName = child.ToString();
            uint readerType = 0;
            string firmware;
            uint serial;
            int readerNumber = -1;
            var startParamId = 0;
            uint direction = 0;
            uint passSensor = 0;
            uint cardLength = 0;
            uint closeMode = 0;
            uint triggerMode = 0;

            child.GetFirmware(out firmware);
            child.GetSerial(out serial);

            // Reader n uses the parameter block starting at (n + 1) << 7. Reader 1 starts at 256,
            // so its type is id 267, direction 268, pass sensor 269, card length 271, close mode
            // 272 and trigger mode 273.
            if (sysParams.Count != 0) {
                readerNumber = this.getReaderNumberBySerial(serial, sysParams);
                if (readerNumber != -1)
                    startParamId = (readerNumber + 1) << 7;
            }
            
            // With no parameters or no matching serial, the block is skipped: all settings stay 0
            // and number stays -1.
            if (startParamId != 0) {
                readerType = sysParams.Find(x => x.id == startParamId + 11).value;
                direction = sysParams.Find(x => x.id == startParamId + 12).value;
                passSensor = sysParams.Find(x => x.id == startParamId + 13).value;
                cardLength = sysParams.Find(x => x.id == startParamId + 15).value;
                closeMode = sysParams.Find(x => x.id == startParamId + 16).value;
                triggerMode = sysParams.Find(x => x.id == startParamId + 17).value;
            }

            var createObject = new Dictionary<string, object> {
                { "reader_name", readerName },
                { "reader_firmware", firmware },
                { "serial", serial },
                { "direction", direction },
                { "pass_sensor", passSensor },
                { "card_length", cardLength },
                { "close_mode", closeMode },
                { "trigger_mode", triggerMode },
                { "number", readerNumber },
                { "type", readerType }
            };

            // Type value 2 selects the mini reader class.
            var type = readerType == 2 ? "DORRANOR_PROXE_MINI" : "DORRANOR_PROXE_READER";
            SendMessage(CoreMessageHelper.GetCreateObjectMessage(type, this.CoreId, createObject));
        }

        /// <summary>
        /// Sends a create request for a PalmJet reader object with the child's firmware and serial.
        /// </summary>
        private void createUnipassProReader(AbstractDevice child)
        {
            string firmware;
            child.GetFirmware(out firmware);

            uint serial;
            child.GetSerial(out serial);

            var createObject = new Dictionary<string, object> {
                { "reader_firmware", firmware },
                { "serial", serial }
            };

            var type = "DORRANOR_PALM_JET";
            // PJ_2 children get the second PalmJet class.
            if (child.Type == DSDKTypes.DSDK_Type_Torlarel_PJ_2)
                type = "DORRANOR_PALM_JET_2";

            SendMessage(CoreMessageHelper.GetCreateObjectMessage(type, this.CoreId, createObject));
        }

        /// <summary>
        /// Sends a create request for an OSDP reader object carrying only the child's serial.
        /// </summary>
        private void createOsdpReader(AbstractDevice childDevice) {
            childDevice.GetSerial(out var readerSerial);

            var createObject = new Dictionary<string, object> {
                { "serial", readerSerial }
            };

            SendMessage(CoreMessageHelper.GetCreateObjectMessage("DORRANOR_OSDP", this.CoreId, createObject));
        }

        /// <summary>
        /// Inverse of the block layout in createProxEReaders. The id of the parameter whose value
        /// equals the serial gives the reader number as (id &gt;&gt; 7) - 1, so id 300 gives 1.
        /// </summary>
        private int getReaderNumberBySerial( uint serial, List<DSDK_SYS_PARAMETER> sysParams ) {
            var readerNumber = -1;              // Id for reader not found
            uint? paramName = sysParams.Find(param => param.value == serial).id;

            if (paramName.HasValue) {           // Found controller parameter suitable for the serial
                readerNumber = ((int)(paramName.Value >> 7)) - 1;
            }

            return readerNumber;
        }

        /// <summary>
        /// Keeps the device in step with a single user change, only when acs_dynamic is 1 and the
        /// type is not ProxE. The old record is queued for removal, then the new one for adding
        /// with templates, but only inside the user's Begin/Expired window.
        /// </summary>
        private void onUserDynamic( object sender, DynamicArgs<User> e ) {
            if (GetParent<Root>().ItvParams.GetParamAsInt32("acs_dynamic") != 1 || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_ProxE)
                return;

            // Removal is queued before the add, and the poll task runs them in that order.
            if (e.ObjOld != null)
            {
                DSDK_USER_DATA userData = new DSDK_USER_DATA();
                if (tryGetUserData(e.ObjOld, out userData))
                {
                    AddReact(new DeviceReactSDK(this, DeviceCommands.REMOVE_USER, userData));
                }
            }

            if (e.ObjNew != null) {
                DSDK_USER_DATA userData = new DSDK_USER_DATA();
                if (tryGetUserData(e.ObjNew, out userData))
                {
                    List<DSDK_USER_TEMPLATE> templates = new List<DSDK_USER_TEMPLATE>();
                    // Template source by type: fingerprints for 4 and 5M, faces for Quasar, palms
                    // plus faces for Quasar 7, palms otherwise.
                    switch (_abstractDevice.Type)
                    {
                        case DSDKTypes.DSDK_Type_Torlarel_4:
                        case DSDKTypes.DSDK_Type_Torlarel_5M:
                            templates = getUserFingerSDK(e.ObjNew);
                            break;
                        case DSDKTypes.DSDK_Type_Torlarel_Quasar:
                            templates = getUserFaceSDK(e.ObjNew);
                            break;
                        case DSDKTypes.DSDK_Type_Torlarel_Quasar_7:
                            templates = getUserPalmSDK(e.ObjNew);
                            templates.AddRange(getUserFaceSDK(e.ObjNew));
                            break;
                        default:
                            templates = getUserPalmSDK(e.ObjNew);
                            break;
                    }
                    if (e.ObjNew.Begin == null || DateTime.Now >= e.ObjNew.Begin)
                    {
                        if (e.ObjNew.Expired == null || DateTime.Now <= e.ObjNew.Expired)
                        {
                            AddReact(new DeviceReactSDK(this, DeviceCommands.ADD_USER, userData, templates));
                        }
                    }
                }
            }
            // Template extraction may have started the face SDK, so it is shut down and a
            // collection run after each change.
            if (Utils.FaceSdkIsInited())
                Utils.UninitFaceMathSDK();
            GC.Collect();
        }

        /// <summary>
        /// Timezone changes queue a removal of the old schedule and an add of the new one. Unlike
        /// user and level changes, ProxE is not excluded.
        /// </summary>
        private void onTimeZoneDynamic( object sender, DynamicArgs<Timezone> e ) {
            if (GetParent<Root>().ItvParams.GetParamAsInt32("acs_dynamic") != 1)
                return;

            if (e.ObjOld != null) {
                DSDK_SCHEDULE_DATA scheduleData = new DSDK_SCHEDULE_DATA();
                scheduleData = timezoneToScheduleSDK(e.ObjOld);

                // Handled by removeScheduleSDK through MODIFY_TZ.
                AddReact(new DeviceReactSDK(this, DeviceCommands.MODIFY_TZ, scheduleData));

            }

            if (e.ObjNew != null) {
                DSDK_SCHEDULE_DATA scheduleData = new DSDK_SCHEDULE_DATA();
                scheduleData = timezoneToScheduleSDK(e.ObjNew);

                AddReact(new DeviceReactSDK(this, DeviceCommands.ADD_TZ_INTERVAL, scheduleData));
            }
        }

        /// <summary>
        /// Acts only when both old and new versions exist and either version lists this controller
        /// as an access point. Every user holding the new level number is re-queued: ADD_USER when
        /// tryGetUserData accepts them, REMOVE_USER by numeric id otherwise.
        /// </summary>
        private void onLevelDynamic( object sender, DynamicArgs<Level> e ) {
            if (GetParent<Root>().ItvParams.GetParamAsInt32("acs_dynamic") != 1 || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_ProxE)
                return;

            // A change where only one side exists, such as a level being created or deleted, is
            // ignored here.
            if (e.ObjOld != null && e.ObjNew != null) {
                
                // Если ничего не меняется...
                if (e.ObjOld.AccessPoints.FirstOrDefault(ap => ap.Type == this.CoreType && ap.Id == this.CoreId) == null &&
                    e.ObjNew.AccessPoints.FirstOrDefault(ap => ap.Type == this.CoreType && ap.Id == this.CoreId) == null) {
                    return;
                }

                var preparations = new List<DeviceReactSDK>();
                var prms0 = SprParser.Get();
                foreach( var user in prms0.IntellectUsers.Values ) {
                    if( !user.ActiveLevelIds.Contains(e.ObjNew.Number) )
                        continue;

                        DSDK_USER_DATA userData = new DSDK_USER_DATA();
                    // A user rejected by tryGetUserData is queued for removal instead, provided
                    // the id is numeric.
                    if (tryGetUserData(user, out userData))
                    {
                        List<DSDK_USER_TEMPLATE> templates = new List<DSDK_USER_TEMPLATE>();

                        switch (_abstractDevice.Type)
                        {
                            case DSDKTypes.DSDK_Type_Torlarel_4:
                            case DSDKTypes.DSDK_Type_Torlarel_5M:
                                templates = getUserFingerSDK(user);
                                break;
                            case DSDKTypes.DSDK_Type_Torlarel_Quasar:
                                templates = getUserFaceSDK(user);
                                break;
                            case DSDKTypes.DSDK_Type_Torlarel_Quasar_7:
                                templates = getUserPalmSDK(user);
                                templates.AddRange(getUserFaceSDK(user));
                                break;
                            default:
                                templates = getUserPalmSDK(user);
                                break;
                        }
                        preparations.Add(new DeviceReactSDK(this, DeviceCommands.ADD_USER, userData, templates));

                    }
                    else if (e.ObjOld != null)
                    {
                        uint uid;
                        {
                            if (uint.TryParse(user.Id, out uid))
                            {
                                userData.uid = uid;
                                preparations.Add(new DeviceReactSDK(this, DeviceCommands.REMOVE_USER, userData));
                            }
                        }
                    }

                }
                // Commands are collected first and queued together after all users have been
                // checked.
                if (preparations.Count > 0)
                    preparations.ForEach(pr => AddReact(pr));
               
            }
            if (Utils.FaceSdkIsInited())
                Utils.UninitFaceMathSDK();
            GC.Collect();
        }

        /// <summary>
        /// Expands a timezone into seven days; an interval goes on day i when bit i of its Day is
        /// set. Example: Day 5 (bits 0 and 2) with 08:30 to 17:00 gives days 0 and 2 each an
        /// interval from minute 510 to minute 1020, and the other days none.
        /// </summary>
        internal DSDK_SCHEDULE_DATA timezoneToScheduleSDK(Timezone tz)
        {
            DSDK_SCHEDULE_DATA scheduleData = new DSDK_SCHEDULE_DATA()
            {
                days = new List<DSDK_SCHEDULE_DAY>(),
                id = (uint)tz.Number
            };
            for (int i = 0; i < 7; i++)
            {
                var scheduleDay = new DSDK_SCHEDULE_DAY()
                {
                    intervals = new List<DSDK_SCHEDULE_INTERVAL>()
                };
                foreach (var tzInterval in tz.Intervals)
                {
                    var intervalScheduleData = new DSDK_SCHEDULE_INTERVAL();
                    if ((tzInterval.Day & (1 << i)) != 0)
                    {
                        // Minutes count from midnight, taken from the time of day only, so any
                        // date part is ignored.
                        intervalScheduleData.start_minute = (uint)tzInterval.BeginTime.TimeOfDay.TotalMinutes;
                        intervalScheduleData.end_minute = (uint)tzInterval.EndTime.TimeOfDay.TotalMinutes;
                        scheduleDay.intervals.Add(intervalScheduleData);
                    }
                }
                scheduleData.days.Add(scheduleDay);
            }

            return scheduleData;
        }
        /// <summary>
        /// Fills SDK user data from a core user: numeric id, cards, schedule from the levels that
        /// reach this controller, PIN, names, lock flag and, for Quasar types, the photo. Returns
        /// false when the id is not numeric, the level is Never, or no access point applies. coreId
        /// and coreType only affect trace text.
        /// </summary>
        internal bool tryGetUserData(User user, out DSDK_USER_DATA userData, string coreId = null, string coreType = null) 
        {
            coreId = coreId ?? this.CoreId;
            coreType = coreType ?? this.CoreType;

            // cards starts empty, so callers get a usable list even after a false return.
            userData = new DSDK_USER_DATA() { cards = new List<UInt64>() };

            uint id;

            // A non-numeric id such as "A12" is rejected because the SDK user id is a uint.
            if (user == null || !uint.TryParse(user.Id, out id))
            {
                Trace.WriteLine("dorranor spr: user with id " + user.Id + " for Ctrl with id " +
                    coreId + " is skipped. Wrong ID, maybe not digit");
                return false;
            }

            userData.uid = id;

            int i = 0;
            
            for (; i < user.Cards.Count; ++i)
            {
                ushort facilityCode;
                ushort code;
                // Cards whose facility and code both fit in 16 bits are packed as facility << 16 |
                // code; facility 18 with code 13398 gives 1193046 (0x123456).
                if (ushort.TryParse(user.Cards[i].Facility, out facilityCode) &&
                    ushort.TryParse(user.Cards[i].Code, out code))
                {
                    userData.cards.Add((uint)((facilityCode << 16) | code));
                }
                else
                {
                    // Otherwise only these types keep the whole code as a 64-bit number; for other
                    // types the card is dropped.
                    ulong code64;
                    if ((_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_Quasar
                        || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_Quasar_7
                        || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro
                        || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2 ||
                        _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_KeyPass) && ulong.TryParse(user.Cards[i].Code, out code64))
                    {
                        userData.cards.Add(code64);
                    }
                }
            }

            
            var prms0 = SprParser.Get();

            // Never-level users are rejected even when they have cards.
            if (user.IsNeverLevel) {
                Trace.WriteLine("dorranor spr: user with id " + user.Id + " for Ctrl with id " +
                    coreId + " is skipped. Bad levels list or level is 'Never'.");
                return false;
            }

            // An Always-level user skips the access-point checks and keeps schedule 0.
            if (!user.IsAlwaysLevel) {                  // If user level is Always all timezones is "Always"!
                var pAccessPoints = getUsefulAccessPoints(this, user);
                // For these types, access points of child OsdpReader objects also count.
                if ((_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2) || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_KeyPass) {
                    var childrenOsdpReaders = FindAllChildren<OsdpReader>();
                    if( null != childrenOsdpReaders && childrenOsdpReaders.Count > 0) {
                        foreach( var rdr in childrenOsdpReaders )
                            pAccessPoints.AddRange(getUsefulAccessPoints(rdr, user));
                    }
                }

                // No useful access point means this controller grants nothing to the user.
                if( pAccessPoints.Count == 0 ) {
                    Trace.WriteLine("dorranor spr: user with id " + user.Id + " for Ctrl with id " +
                        coreId +
                        " is skipped. No useful levels.");
                    return false;
                }

                // With several access points, a schedule is set only when none of them is -1, and
                // then the first one's timezone is used. Otherwise the schedule stays 0, which the
                // trace prints as 'Always'.
                if( pAccessPoints.Count > 1 ) {
                    if( pAccessPoints.All(ap => ap.TimeZone != -1) )
                        userData.schedule = (uint)pAccessPoints.First().TimeZone;

                    Trace.WriteLine(string.Format(
                        "dorranor spr: user with id {0} for Ctrl with id {1} is multitimezone instance. Tz {2} used.",
                        user.Id, coreId,
                        (userData.schedule == 0 ? "'Always'" : userData.schedule.ToString())));
                }
                else if( pAccessPoints.First().TimeZone != -1 )
                    userData.schedule = (uint)pAccessPoints.First().TimeZone;
            }

            // Devices without the Schedule feature always get schedule 0.
            if (!_abstractDevice.HasFeature(Features.Schedule))
                userData.schedule = 0;

            ushort pin = 0;
            // A PIN of up to four digits is parsed as a number, so "0420" becomes 420; longer,
            // empty or non-numeric PINs give 0.
            if( !string.IsNullOrWhiteSpace(user.PinCode) && user.PinCode.Length <= 4 &&
                !ushort.TryParse(user.PinCode, out pin) ) {
                pin = 0;
            }
            userData.pin = pin;

            // first_name takes the surname and second_name the given name.
            userData.first_name = user.ExtendedParams["surname"];  // String in Extended Params
            userData.second_name = user.Name;
            userData.middle_name = user.ExtendedParams["patronymic"];  // String in Extended Params
            userData.locked = user.IsBlocked;  // Bool
            // Only the Quasar types get the photo bytes.
            if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_Quasar || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_Quasar_7)
            {
                userData.photo = getUserPhoto(user);
            }
            return true;
        }

        /// <summary>
        /// Returns the access points of the user's levels that point at the given tree object,
        /// excluding timezone -2.
        /// </summary>
        private List<SharpUtils.Level.AccessPoint> getUsefulAccessPoints( BsTreeBase device, User user ) {
            var prms0 = SprParser.Get();

            List<SharpUtils.Level.AccessPoint> pAccessPoints = (from l in prms0.GetLevels(user, true)
                                                            from ap in l.AccessPoints
                                                            where ap.Type == device.CoreType && ap.Id == device.CoreId && ap.TimeZone != -2
                                                            select ap).ToList();
            return pAccessPoints;
        }

        /// <summary>
        /// Loads the user's palm templates from the cache, filters them by size for the device
        /// type, and caps them at u_palms_count. Errors are traced and reported, and whatever was
        /// collected so far is returned.
        /// </summary>
        private List<DSDK_USER_TEMPLATE> getUserPalmSDK(User user)
        {
            List<DSDK_USER_TEMPLATE> templates = new List<DSDK_USER_TEMPLATE>();

            try
            {
                uint uid;
                if (user == null || !uint.TryParse(user.Id, out uid))
                {
                    return templates;
                }

                // A value of 0 disables the cap.
                int template_limit = this.ItvParams.GetParamAsInt32("u_palms_count");
                foreach (TemplateDataPrivate pTemplate in TemplatesCacheHelper.Get().GetPalmTemplates(user))
                {
                    DSDK_USER_TEMPLATE template = new DSDK_USER_TEMPLATE();
                    // Copies the cached unmanaged template bytes into a managed array of the
                    // stated size.
                    byte[] dataBase64 = new byte[pTemplate.size];
                    Marshal.Copy(pTemplate.data, dataBase64, 0, pTemplate.size);

                    // Size filter: these types take only templates of at most 5000 bytes, and the
                    // types below only templates of at least 5000 bytes, so a 5000-byte template
                    // passes both.
                    if ((_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro ||
                         _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2 ||
                         _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_Quasar_7) && dataBase64.Length > 5000)
                    {
                        continue;
                    }

                    if ((_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass2 ||
                        _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_PVWTC2 ||
                        _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_PVWTC) && dataBase64.Length < 5000)
                    {
                        continue;
                    }

                    // Templates skipped by the size filter do not count toward the cap.
                    if (template_limit != 0 && templates.Count >= template_limit)
                    {
                        Trace.WriteLine(string.Format("dorranor spr: user with id {0} for Ctrl with id {1} templates limitation reached. Only first {2} template(s) will be written", user.Id, this.CoreId, template_limit));
                        break;
                    }

                    // The cached quality is not copied; every template is sent with quality 80 and
                    // finger_id 101.
                    template.data = dataBase64;
                    template.finger_id = 101;
                    template.quality = 80;
                        
                    templates.Add(template);
                }
                return templates;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("dorranor spr: ERROR getting user (id: " + user.Id + ") palms: " + ex.Message);
                GC.Collect();
                SendSysMessage(string.Format(Resources.ErrorGettingPalmsFmt, user.Id, ex.Message));
                return templates;
            }
        }

        /// <summary>
        /// Reads fingerprint templates from the torlarel2_fingerprint extended parameter. The value
        /// is base64 of ASCII XML whose child elements each hold one base64 template.
        /// </summary>
        internal List<DSDK_USER_TEMPLATE> getUserFingerSDK(User user) {
            List<DSDK_USER_TEMPLATE> templates = new List<DSDK_USER_TEMPLATE>();
            uint uid;

            if (user == null || !uint.TryParse(user.Id, out uid))
            {
                return templates;
            }

            // For types 4 and 5M the cap comes from u_palms_count, otherwise it is 4. Here a cap
            // of 0 lets no template through, because the check runs before the first add.
            int template_limit;
            if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_4 || _abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_5M)
            {
                template_limit = this.ItvParams.GetParamAsInt32("u_palms_count");
            }
            else
            {
                template_limit = 4;
            }

            // A missing or empty parameter returns no templates.
            var finger = user.ExtendedParams["torlarel2_fingerprint"];
            if (null == finger || finger == String.Empty)
                return templates;

            var base64Templates = new List<string>();
            base64Templates = XElement.Parse(Encoding.ASCII.GetString(Convert.FromBase64String(finger))).Elements()
                    .Select(xe => xe.Value).ToList();

            foreach( var template in base64Templates ) {
                DSDK_USER_TEMPLATE tmpl = new DSDK_USER_TEMPLATE();
                byte[] dataBase64 = Convert.FromBase64String(template);

                var quality = BitConverter.ToUInt16(dataBase64, 8);

                if (templates.Count >= template_limit) {
                    Trace.WriteLine(string.Format("dorranor spr: user with id {0} for Ctrl with id {1} templates limitation reached. Only first {2} template(s) will be written", user.Id, this.CoreId, template_limit));
                    break;
                }

                tmpl.data = dataBase64;
                tmpl.finger_id = 101;
                tmpl.quality = 80;
                
                templates.Add(tmpl);
            }
            return templates;
        }

        /// <summary>
        /// Collects face templates. When create_template is 1 it first builds one from the user's
        /// photo, then adds the stored ones from torlarel_face, up to 16 in total.
        /// </summary>
        private List<DSDK_USER_TEMPLATE> getUserFaceSDK(User user)
        {
            List<DSDK_USER_TEMPLATE> templates = new List<DSDK_USER_TEMPLATE>();

            uint uid;
            if (user == null || !uint.TryParse(user.Id, out uid))
            {
                return templates;
            }

            // The cap also covers the photo-based template.
            int template_limit = 16;

            if (this.ItvParams.GetParamAsInt32("create_template") == 1)
            {
                int algo = this.ItvParams.GetParamAsInt32("algo_type");
                // Quasar 7 always uses algo 2, whatever algo_type says.
                if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_Quasar_7)
                {
                    algo = 2;
                }
                // algo 0 sends the photo itself as a template, 2 uses Algo5, and 1 or any other
                // value uses Algo2. A failure sends TEMPL_EXTRACT_FAIL with the user id and
                // continues with the stored templates.
                if (algo == 0)
                {
                    try
                    {
                        // Any exception on this path, a missing photo file included, ends in
                        // TEMPL_EXTRACT_FAIL.
                        string strFilename = Utils.GetUsersPhotoPath(user);
                        DSDK_USER_TEMPLATE template = Utils.PresentPhotoAsTemplate(strFilename);
                        templates.Add(template);
                    }
                    catch
                    {
                        var msg = new Msg(this.CoreType, this.CoreId, "TEMPL_EXTRACT_FAIL");
                        msg.SetParam("param1", user.Id);
                        SendMessage(msg);
                    }
                }
                else
                {
                    Algo faceAlgo;
                    switch (algo)
                    {
                        case 1:
                            faceAlgo = Algo.Algo2;
                            break;
                        case 2:
                            faceAlgo = Algo.Algo5;
                            break;
                        default:
                            faceAlgo = Algo.Algo2;
                            break;
                    }
                    DSDK_USER_TEMPLATE template;
                    if (Utils.GetTemplateFromPhoto(user, faceAlgo, out template))
                        templates.Add(template);
                    else
                    {
                        var msg = new Msg(this.CoreType, this.CoreId, "TEMPL_EXTRACT_FAIL");
                        msg.SetParam("param1", user.Id);
                        SendMessage(msg);
                    }
                }
            }

            // Stored face templates are base64 strings separated by spaces; a missing parameter
            // yields none.
            string[] faceTemplates = (user.ExtendedParams["torlarel_face"] ?? string.Empty).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);


            foreach (var faceTemplate in faceTemplates )
            {
                DSDK_USER_TEMPLATE tmpl = new DSDK_USER_TEMPLATE();
                byte[] dataBase64 = Convert.FromBase64String(faceTemplate);

                // The cap check runs before each add, so at most 16 templates are returned.
                if (templates.Count >= template_limit)
                {
                    Trace.WriteLine(string.Format("dorranor spr: user with id {0} for Ctrl with id {1} templates limitation reached. Only first {2} template(s) will be written", user.Id, this.CoreId, template_limit));
                    break;
                }

                tmpl.data = dataBase64;
                // Every stored face template is written with finger_id 200 and format 13.
                tmpl.finger_id = 200;
                tmpl.quality = 80;
                tmpl.format = 13;

                templates.Add(tmpl);
            }

            GC.Collect();
            return templates;
        }

        /// <summary>
        /// Returns the raw bytes of the user's photo file, or null when no path is known.
        /// </summary>
        private byte[] getUserPhoto(User user)
        {
            string imagePath = Utils.GetUsersPhotoPath(user);
            if (string.IsNullOrWhiteSpace(imagePath))
                return null;

            byte[] bitmap = File.ReadAllBytes(imagePath);
            return bitmap;
        }

        /// <summary>
        /// Builds a full rewrite of the device's user base as queued commands: INITIALIZE first,
        /// then all timezones if supported, then every eligible user, then GET_DB_INFO. INITIALIZE
        /// ends the connection with the queue kept, so the remaining commands run after the
        /// reconnect.
        /// </summary>
        private void writeSpr() {
            if (_abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_PVWTC2 && ItvParams.GetParamAsInt32("system_mode") == 1)
            {  // bs_wtc не могут записывать SPR в режиме External readers
                SendSysMessage(Resources.WritingUsersIsNotPossible);
                return;
            }

            List<DeviceReactSDK> reactAdd = new List<DeviceReactSDK>();
            List<DeviceReactSDK> userReacts = new List<DeviceReactSDK>();

            List<DeviceReactSDK> schedulePreps = new List<DeviceReactSDK>();

            var prms0 = SprParser.Get();
            // Timezones are written only for devices with the Schedule feature, one
            // ADD_TZ_INTERVAL per timezone.
            if (_abstractDevice.HasFeature(Features.Schedule)) {
                foreach (var timezone in prms0.IntellectTimeZones.Values)
                {
                    var scheduleData = timezoneToScheduleSDK(timezone);

                    schedulePreps.Add(new DeviceReactSDK(this, DeviceCommands.ADD_TZ_INTERVAL, scheduleData));
                }

                // Echo texts on the first and last commands report progress as the poll task
                // reaches them. With a single entry, the end text overwrites the begin text on the
                // same command.
                if (schedulePreps.Count > 0) {
                    schedulePreps.First().Echo = Resources.UnipassSPRMsgTimeZonesBegin;
                    schedulePreps.Last().Echo = Resources.UnipassSPRMsgTimeZonesEnd;
                    reactAdd.AddRange(schedulePreps);
                }
            }

            // The counter is reset before gathering, so the trace shows this run's template total.
            _templatesCount = 0;
            prms0.IntellectUsers.Values.ToList().ForEach(user => prepareUserForRecording(user, ref userReacts));

            Trace.WriteLine(string.Format("dorranor: Number of biometric templates for writing: {0}", _templatesCount));
            Trace.WriteLine(string.Format("dorranor: Number of users for writing: {0}", userReacts.Count));

            // With no eligible users, INITIALIZE and GET_DB_INFO are still queued.
            if (userReacts.Count == 0)
                SendSysMessage(Resources.UnipassSPRMsgNothingToWrite);
            else {
                userReacts.First().Echo = String.Format(Resources.UnipassSPRMsgUsersBeginFmt, userReacts.Count);
                userReacts.Last().Echo = Resources.UnipassSPRMsgUsersEnd;
                reactAdd.AddRange(userReacts);
            }

            // INITIALIZE goes in front even when nothing else is written.
            reactAdd.Insert(0,new DeviceReactSDK(this, DeviceCommands.INITIALIZE));
            reactAdd.Add(new DeviceReactSDK(this, DeviceCommands.GET_DB_INFO));
            // Commands are enqueued in list order, and the poll task takes one per pass.
            reactAdd.ForEach(r => AddReact(r));    
        }

        /// <summary>
        /// Adds one ADD_USER command for a user inside the Begin/Expired window whom tryGetUserData
        /// accepts. KeyPass users get no templates.
        /// </summary>
        private void prepareUserForRecording(User user, ref List<DeviceReactSDK> userReacts) {
            // A user is skipped before their Begin date or after their Expired date.
            if (user.Begin != null && DateTime.Now < user.Begin)
                return;

            if (user.Expired != null && DateTime.Now > user.Expired)
                return;

            {
                DSDK_USER_DATA userData = new DSDK_USER_DATA();                
                if (tryGetUserData(user, out userData))
                {
                    List<DSDK_USER_TEMPLATE> templates = new List<DSDK_USER_TEMPLATE>();

                    switch (_abstractDevice.Type)
                    {
                        case DSDKTypes.DSDK_Type_Torlarel_KeyPass:
                            break;
                        case DSDKTypes.DSDK_Type_Torlarel_4:
                        case DSDKTypes.DSDK_Type_Torlarel_5M:
                            templates = getUserFingerSDK(user);
                            break;
                        case DSDKTypes.DSDK_Type_Torlarel_Quasar:
                            templates = getUserFaceSDK(user);
                            break;
                        case DSDKTypes.DSDK_Type_Torlarel_Quasar_7:
                            templates = getUserPalmSDK(user);
                            templates.AddRange(getUserFaceSDK(user));
                            break;
                        default:
                            templates = getUserPalmSDK(user);
                            break;
                    }
                    userReacts.Add(new DeviceReactSDK(this, DeviceCommands.ADD_USER, userData, templates));

                    _templatesCount += templates.Count;
                }
            }
        }

        /// <summary>
        /// Writes one schedule to the controller or, with an initiator, to the child with the
        /// reader's serial. Failures are only traced, and echo is sent whatever the outcome.
        /// </summary>
        private void addScheduleSDK(DSDK_SCHEDULE_DATA schedule, string echo, BsTreeBase initiator = null)
        {
            if (initiator != null)
            {
                var rdrSerial = initiator.ItvParams.GetParamAs("serial", Convert.ToUInt32);

                var rdr = _abstractDevice.Children.Find(child => child.Serial == rdrSerial);
                if (rdr == null || rdr.AddSchedule(schedule) == false)
                {
                    if (rdr != null)
                        Trace.WriteLine(string.Format("dorranor {0}: Writing schedule failed with error code {1} - {2}", rdrSerial, rdr.LastError, Enum.GetName(typeof(BSSDKErrors), rdr.LastError)));
                }
                else
                    Trace.WriteLine(string.Format("dorranor {0}: Schedule (id: {1}) added successfully", rdrSerial, schedule.id));
            }
            else
            {
                if (_abstractDevice.AddSchedule(schedule) == false)
                {
                    Trace.WriteLine(string.Format("dorranor {0}: Writing schedule failed with error code {1} - {2}", Serial, _abstractDevice.LastError, Enum.GetName(typeof(BSSDKErrors), _abstractDevice.LastError)));
                }
                else
                    Trace.WriteLine(string.Format("dorranor {0}: Schedule (id: {1}) added successfully", Serial, schedule.id));
            }

            if (echo != "")
            {
                SendSysMessage(echo);
            }
        }

        /// <summary>
        /// Writes one user with templates. Through an initiator it targets that reader's child with
        /// an empty sub-terminal list. Directly on Pro, Pro 2 and KeyPass it passes the serials of
        /// all children as sub-terminals. A direct failure sends EVENT0018 with the user id in
        /// param1.
        /// </summary>
        private void addUserSDK(DSDK_USER_DATA user,List<DSDK_USER_TEMPLATE> userTemplates, string echo, BsTreeBase initiator = null)
        {
            if (initiator != null)
            {
                var rdrSerial = initiator.ItvParams.GetParamAs("serial", Convert.ToUInt32);

                var rdr = _abstractDevice.Children.Find(child => child.Serial == rdrSerial);
                if (rdr == null || !rdr.AddUser(user, userTemplates,new List<uint>()))
                {
                    if (rdr != null)
                        Trace.WriteLine(string.Format("dorranor {3}: Writing user (id: {0}) failed with error code: {1} - {2}", user.uid, rdr.LastError, Enum.GetName(typeof(BSSDKErrors), rdr.LastError), rdrSerial));
                }
                else
                {
                    Trace.WriteLine(string.Format("dorranor {0}: User (id: {1}) added successfully, templates count: {2}", rdrSerial, user.uid, userTemplates.Count));
                }
            }
            else
            {
                // The sub-terminal list stays empty for other types.
                List<uint> pSubTerminals = new List<uint>();

                if (this._abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro ||
                    this._abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2 ||
                    this._abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_KeyPass) {
                    foreach (var child in _abstractDevice.Children) {
                        pSubTerminals.Add(child.Serial);
                    }
                }

                if (!_abstractDevice.AddUser(user, userTemplates, pSubTerminals))
                {
                    Trace.WriteLine(string.Format("dorranor {3}: Writing user (id: {0}) failed with error code: {1} - {2}", user.uid, this._abstractDevice.LastError, Enum.GetName(typeof(BSSDKErrors), this._abstractDevice.LastError), Serial));
                    var whiteScheduleNotPresent = new Msg(this.CoreType,this.CoreId,"EVENT0018");  // White Schedule is not present
                    whiteScheduleNotPresent.SetParam<uint>("param1", user.uid);
                    SendMessage(whiteScheduleNotPresent);
                }
                else
                {
                    Trace.WriteLine(string.Format("dorranor {0}: User (id: {1}) added successfully, templates count: {2}", Serial, user.uid, userTemplates.Count));
                    // On KeyPass a locked user gets a separate block call after a successful add.
                    if (this._abstractDevice.Type == DSDKTypes.DSDK_Type_Torlarel_KeyPass && user.locked) {
                        this._abstractDevice.BlockUser(user);
                    }
                }
            }

            // Echo is sent after either outcome.
            if (!string.IsNullOrWhiteSpace(echo))
                SendSysMessage(echo);
        }

        /// <summary>
        /// Removes one user from the controller or from the initiator's child device; results are
        /// only traced.
        /// </summary>
        private void removeUserSDK(DSDK_USER_DATA user, BsTreeBase initiator = null) {
            if (initiator != null)
            {
                var rdrSerial = initiator.ItvParams.GetParamAs("serial", Convert.ToUInt32);

                var rdr = _abstractDevice.Children.Find(child => child.Serial == rdrSerial);
                if (rdr == null || rdr.RemoveUser(user) == false)
                {
                    if (rdr != null)
                        Trace.WriteLine(string.Format("dorranor {3}: Remove user (id: {0}) failed with error code: {1} - {2}", user.uid, rdr.LastError, Enum.GetName(typeof(BSSDKErrors), rdr.LastError), rdrSerial));
                }
                else
                    Trace.WriteLine(string.Format("dorranor {0}: User (id: {1}) removed successfully", rdrSerial, user.uid));
            }
            else
            {
                if (!_abstractDevice.RemoveUser(user))
                {
                    Trace.WriteLine(string.Format("dorranor {0}: Remove user (id: {1}) failed with error {2}", this.Serial, user.uid, this._abstractDevice.LastError));
                }
                else
                    Trace.WriteLine(string.Format("dorranor {0}: User (id: {1}) removed successfully", Serial, user.uid));
            }
        }

        /// <summary>
        /// Removes one schedule from the controller only; results are only traced.
        /// </summary>
        private void removeScheduleSDK(DSDK_SCHEDULE_DATA schedule) {
            if (!_abstractDevice.RemoveSchedule(schedule))
            {
                Trace.WriteLine(string.Format("dorranor {0}: Remove schedule (id: {1}) failed with error {2}", Serial, schedule.id, this._abstractDevice.LastError));
            }
            else
                Trace.WriteLine(string.Format("dorranor {0}: Schedule (id: {1}) removed successfully", Serial, schedule.id));
        }
    }
}

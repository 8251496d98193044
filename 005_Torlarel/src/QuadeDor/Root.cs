/*
 * Acts as the root of the device tree and coordinates the device-wide services. It answers
 * face-identity checks on extension sessions and keeps the biometric template cache in step with
 * user changes and palm and face messages. It starts, stops and reconfigures the identification
 * server from its own parameters. It also searches the network for devices on a background thread.
 * The search fills _newDevices through _rootDeviceManager, then onSearchCompleted reads each new
 * device's parameters, sends a create-object message for every recognised type, and disposes the
 * devices. onInit must run before a search, because InitSDK creates the _newDevices list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;

using SharpHandlers;
using SharpUtils;
using static TorlaRel.DeviceSDK;

namespace QuadeDor
{
    class Root : BsTreeBase
    {
        /// <summary>
        /// Created in the constructor, restarted by setupIdentServerParameters, stopped and cleared
        /// in Release.
        /// </summary>
        private IdentificationServer _identServer;

        protected override void onExtentionSessionStarted(ISession session, ITV.Misc.Msg message)
        {
        } 

        /// <summary>
        /// Ignores every action except CHECK_FACE_IDENTITY and replies on the same session with a
        /// SESSION_FACE_DATA message carrying the result.
        /// </summary>
        protected override void onExtentionSessionMessage(ISession session, ITV.Misc.Msg message)
        {
            if (message.Action != "CHECK_FACE_IDENTITY")
                return;

            int face_user;
            // Any exception from identification is turned into -2 rather than leaving the handler,
            // so the session always gets a reply.
            try
            {
                face_user = Utils.IdentifyByFace(message.GetParam("face_template"));
            }
            catch
            {
                face_user = -2; // неудачное распознавание
            }

            sendExtentionMessage(session, "SESSION_FACE_DATA", new Dictionary<string, object>
            {
                { "face_user", face_user }
            });
        }

        internal SprParser SPR { get { return SprParser.Get(); } }

        /// <summary>
        /// Incremented for each PERSON_PALMS or PERSON_FACES message and never reset; they only
        /// feed the totals traced on PERSON_PALMS_SENT.
        /// </summary>
        private int _reactsWithPalmsCount = 0;
        private int _reactsWithFacesCount = 0;

        /// <summary>
        /// Assigned by InitSDK and assigned again at the start of each search, which disposes it
        /// when the search ends.
        /// </summary>
        private TorlaRel.DeviceManager _rootDeviceManager;
        /// <summary>
        /// Shared with the search thread: SearchDevicesSDK fills it, and onSearchCompleted empties
        /// it after disposing each device.
        /// </summary>
        private List<TorlaRel.AbstractDevice> _newDevices;
        /// <summary>
        /// Kept so that a SEARCH message can tell whether an earlier search is still running.
        /// </summary>
        private Thread _searchThread;

        public Root(string id, CreateChildDelegate creator)
            : base(id, creator)
        {
            // The message handler is attached before initExtentionManager, so server messages
            // raised from then on reach the system log.
            _identServer = new IdentificationServer();
            _identServer.OnServerMessage += _identServer_OnServerMessage;
            initExtentionManager();
        }

        private void _identServer_OnServerMessage(object sender, MessageArgs e)
        {
            SendSysMessage(String.Format(QuadeDor.dorranor_run.Properties.Resources.IdentifyServerFmt, e.Message));
        }

        /// <summary>
        /// Releases child controllers first, then shuts the template cache, stops the
        /// identification server, disposes the device manager and uninitialises the face SDK.
        /// </summary>
        public override void Release()
        {
            FindAllChildren<Controller>(c => true, false).ForEach(c => c.Release());

            TemplatesCacheHelper.Get().Shutdown();

            _identServer.Stop();
            _identServer = null;

            if (_rootDeviceManager != null)
                _rootDeviceManager.Dispose();

            _newDevices = null;

            Utils.UninitFaceMathSDK();
        }

        /// <summary>
        /// Each flag redoes only its own part: server options restart the listener, and match
        /// options reconfigure the template cache.
        /// </summary>
        private void setupIdentServerParameters(bool serverOptionsChanged, bool matchOptionsChanged)
        {
            if (serverOptionsChanged)
            {
                // The server is stopped before validation, so a disabled or invalid setting leaves
                // it stopped. Both early returns also skip the match-option block below.
                _identServer.Stop();
                if (ItvParams.GetParam("ident_use") != "1") // ident server is disabled
                {
                    return;
                }

                // Lists the IPv4 unicast addresses of interfaces that are up. The query is lazy
                // and runs when Any checks it.
                var serverIps = from ni in NetworkInterface.GetAllNetworkInterfaces()
                                where ni.OperationalStatus == OperationalStatus.Up
                                from ai in ni.GetIPProperties().UnicastAddresses
                                where ai.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork 
                                select ai.Address;
                System.Net.IPAddress identIp;
                ushort identPort;
                // The server starts only when ident_ip parses, ident_port parses to 1–65535, and
                // the IP belongs to this machine. For example, a port of "0" is rejected, "70000"
                // fails to parse as ushort, and an address not held by any up interface is
                // rejected.
                if (!System.Net.IPAddress.TryParse(ItvParams.GetParam("ident_ip"), out identIp) || 
                    !ushort.TryParse(ItvParams.GetParam("ident_port"), out identPort) || 
                    identPort == 0 || 
                    !serverIps.Any(a => a.Equals(identIp)))
                {
                    SendSysMessage(QuadeDor.dorranor_run.Properties.Resources.InvalidIdentifyServerSettings);
                    return;
                }

                _identServer.Work(identIp, identPort);
            }
            if (matchOptionsChanged)
            {
                // HIGHEST is kept unless ident_match_level parses to an integer defined in
                // MatchLevel; any other text or number falls back to it.
                ExtentionLib.PVSWrapper.MatchLevel level = ExtentionLib.PVSWrapper.MatchLevel.HIGHEST;
                int parsedLevel;
                if (int.TryParse(ItvParams.GetParam("ident_match_level"), out parsedLevel) &&
                    Enum.IsDefined(typeof(ExtentionLib.PVSWrapper.MatchLevel), parsedLevel))
                {
                    level = (ExtentionLib.PVSWrapper.MatchLevel)parsedLevel;
                }
                // Antifake is on only when ident_antifake is exactly "1".
                TemplatesCacheHelper.Get().SetupParameters(level, ItvParams.GetParam("ident_antifake") == "1");
            }
        }
     
        internal void AddIdentController(Controller controller)
        {
            _identServer.AddController(controller);
        }

        internal void RemoveIdentController(Controller controller)
        {
            _identServer.RemoveController(controller);
        }

        //START OF INITIALIZATION
        protected override void onInit(ITV.Misc.Msg message)
        {
            SPR.ParseSPRConfig(message, "time_zones", "access_levels", "accounts", "departments", "holidays");
            // The handler is attached after the configuration is parsed, so the initial load does
            // not raise user-change events through it.
            SPR.OnUserDynamic += onUserDynamic;

            // Throws if a user lacks the torlarel2_fingerprint key, because the dictionary indexer
            // is used.
            int userWithFingersCount = SPR.IntellectUsers.Count(u => u.Value.ExtendedParams["torlarel2_fingerprint"].Length != 0);

            Trace.WriteLine(String.Format("dorranor: Number of users with fingerprints: {0}", userWithFingersCount));
            // InitSDK creates _newDevices, which a later SEARCH needs. Both ident flags are true
            // so the server and matching are set up from the initial parameters.
            InitSDK();
            setupIdentServerParameters(true, true);
        }

        /// <summary>
        /// Keeps the template cache in step with a user add, change or delete, where either the old
        /// or the new user may be null.
        /// </summary>
        private void onUserDynamic(object sender, DynamicArgs<User> e)
        {
            try
            {
                TemplatesCacheHelper.Get().UpdateUser(e.ObjOld, e.ObjNew);
            }
            catch (Exception ex)
            {
                // The id is taken from the old user when there is one, otherwise from the new one,
                // which can itself be null.
                string id = e.ObjOld != null ? e.ObjOld.Id : e.ObjNew?.Id;
                Trace.WriteLine("dorranor ERROR: user (id = " + id + ") has invalid biometric data.\n Error message: " + ex.Message);
                SendSysMessage(string.Format(QuadeDor.dorranor_run.Properties.Resources.InvalidBiometricDataFmt, id));
            }
   
            // Runs even when UpdateUser threw, so the new user's templates are still added to the
            // collection.
            if (e.ObjNew != null)
                Utils.AddUserTemplatesToCollection(e.ObjNew);
        }

        protected override void onSetParams(ITV.Misc.Msg oldParams)
        {
            base.onSetParams(oldParams);

            // Each group is compared with its previous values, so unrelated parameter changes do
            // not restart the server.
            bool serverOptionsChanged = !Utils.IsAllParamEqual(oldParams, ItvParams, "ident_use", "ident_ip", "ident_port");
            bool matchOptionsChanged = !Utils.IsAllParamEqual(oldParams, ItvParams, "ident_antifake", "ident_match_level");
            setupIdentServerParameters(serverOptionsChanged, matchOptionsChanged);
        }

        protected override void onMessage(ITV.Misc.Msg message)
        {
            switch (message.Action)
            {
                case "PERSON_PALMS":
                    _reactsWithPalmsCount++;
                    User pu;
                    // Palm data for an unknown person_id is ignored, but the message is still
                    // counted.
                    if (SPR.IntellectUsers.TryGetValue(message.GetParam("person_id"), out pu))
                    {
                        try
                        {
                            TemplatesCacheHelper.Get().SetupUser(pu, message.GetParam("palm_veins"));
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("dorranor ERROR: user (id = " + pu.Id + ") has invalid biometric data.\n Error message: " + ex.Message);
                            SendSysMessage(string.Format(QuadeDor.dorranor_run.Properties.Resources.InvalidBiometricDataFmt, pu.Id));
                        }
                    }
                    break;
                case "PERSON_FACES":
                    _reactsWithFacesCount++;
                    User u;
                    if (SPR.IntellectUsers.TryGetValue(message.GetParam("person_id"), out u))
                    {
                        // The face template is stored on the user before the user's templates are
                        // added to the collection.
                        u.ExtendedParams["torlarel_face"] = message.GetParam("torlarel_face");
                        Utils.AddUserTemplatesToCollection(u);
                    }
                    break;
                case "PERSON_PALMS_SENT":
                    SendSysMessage(QuadeDor.dorranor_run.Properties.Resources.SyncBiometricsAreSynced);
                    Trace.WriteLine(String.Format("dorranor: Total users: {0}", message.GetParamAsInt32("TotalPersonsCount")));
                    Trace.WriteLine(String.Format("dorranor: Number of users with palm templates: {0}", message.GetParamAsInt32("PersonsWithPalms")));
                    Trace.WriteLine(String.Format("dorranor: Number of users with face templates: {0}", message.GetParamAsInt32("PersonsWithFace")));
                    Trace.WriteLine(String.Format("dorranor: Received {0} reactions with palm templates", _reactsWithPalmsCount));
                    Trace.WriteLine(String.Format("dorranor: Real number of users with palms in cache: {0}", TemplatesCacheHelper.Get().GetUsersCount()));
                    Trace.WriteLine(String.Format("dorranor: Received {0} reactions with face templates", _reactsWithFacesCount));
                    // Requests a garbage collection once bulk template sync ends.
                    GC.Collect();
                    break;
                case "SEARCH":
                    // Only one search runs at a time; a SEARCH while a search thread is alive only
                    // reports that a search is in progress.
                    if (_searchThread == null || !_searchThread.IsAlive)
                    {
                        _searchThread = new Thread(SearchDevicesSDK);
                        _searchThread.Start();
                        SendSysMessage(QuadeDor.dorranor_run.Properties.Resources.SearchBegun);
                    }
                    else
                    {
                        SendSysMessage(QuadeDor.dorranor_run.Properties.Resources.SearchAlreadyInProgress);
                    }
                    break;
            }

            // Every message, whether or not the switch handled it, is also passed on to the
            // parser's dynamic update handling.
            SprParser.Get().OnDynamic(message, MessageSender);
        }

        /// <summary>
        /// Runs on the search thread. It turns each newly found device into a create-object message
        /// and counts only the devices of recognised types.
        /// </summary>
        private void onSearchCompleted()
        {
            int newDevicesCount = 0;

            foreach (var device in _newDevices)
            {
                string objType;
                List<DSDK_SYS_PARAMETER> sysParams = new List<DSDK_SYS_PARAMETER>();
                var updateDictionary = new Dictionary<string, object>();

                // When the connection fails, or the device lacks GetSysParams, sysParams stays
                // empty and the type's mapping below still runs on that empty list.
                if (device.Connect(device.Address, device.Port, 15))
                {
                    Trace.WriteLine(String.Format("Connection to {0} is established!", device.ToString()));

                    if (device.HasFeature(TorlaRel.Features.GetSysParams))
                        device.GetSystemParameters(ref sysParams);

                    device.Disconnect();
                }
                else
                    Trace.WriteLine(String.Format("dorranor root: Connection to {0} is failed with error: {1}", device.Address, device.LastError));

                switch (device.Type)
                {
                    case TorlaRel.DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_UniPass2:
                        updateDictionary = UniPass.GetUpdateParamsDictionary(sysParams);
                        objType = "DORRANOR_UNIPASS";
                        break;

                    case TorlaRel.DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PVWTC2:
                        updateDictionary = WTC.GetUpdateParamsDictionary(sysParams);
                        objType = "DORRANOR_WTC";
                        break;

                    case TorlaRel.DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_4:
                        updateDictionary = BS4.GetUpdateParamsDictionary(sysParams);
                        objType = "DORRANOR_BS4";
                        break;

                    case TorlaRel.DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_5M:
                        updateDictionary = BS5M.GetUpdateParamsDictionary(sysParams);
                        objType = "DORRANOR_BS5M";
                        break;

                    case TorlaRel.DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_ProxE:
                        updateDictionary = ProxE.GetUpdateParamsDictionary(sysParams);
                        objType = "DORRANOR_PROXE";
                        break;

                    case TorlaRel.DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_Quasar:
                        updateDictionary = Quasar.GetUpdateParamsDictionary(sysParams);
                        objType = "DORRANOR_QUASAR";
                        break;
                    // Quasar_7 and KeyPass get no parameter mapping, so their object is created
                    // with only serial, ip and ip_port.
                    case TorlaRel.DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_Quasar_7:
                        objType = "DORRANOR_QUASAR_7";
                        break;
                    case TorlaRel.DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro:
                        // UniPass_Pro and UniPass_Pro_2 reuse the Quasar parameter mapping.
                        updateDictionary = Quasar.GetUpdateParamsDictionary(sysParams);
                        objType = "DORRANOR_UNIPASS_PRO";
                        break;
                    case TorlaRel.DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2:
                        updateDictionary = Quasar.GetUpdateParamsDictionary(sysParams);
                        objType = "DORRANOR_UNIPASS_PRO_2";
                        break;
                    case TorlaRel.DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_KeyPass:
                        objType = "DORRANOR_KEYPASS";
                        break;
                    // An unknown type is logged with its firmware and skipped by continue, so no
                    // object is created and it is not counted; it is still disposed after the
                    // loop.
                    default:
                        string firmware = null;
                        device.GetFirmware(out firmware);

                        Trace.WriteLine(String.Format("dorranor Found unknown device: \r\n\t Serial {0} \r\n\t Firmware {1}", device.Serial, firmware));
                        continue;
                }

                updateDictionary.Add("serial", device.Serial);
                updateDictionary.Add("ip", device.Address);
                updateDictionary.Add("ip_port", device.Port);

                SendMessage(CoreMessageHelper.GetCreateObjectMessage(objType, CoreId, updateDictionary));

                ++newDevicesCount;
            }

            SendSysMessage(String.Format(QuadeDor.dorranor_run.Properties.Resources.SearchResultFmt, newDevicesCount));

            // Disposes every found device, including skipped ones, and clears the list for the
            // next search.
            _newDevices.ForEach(d => d.Dispose());
            _newDevices.Clear();
        }

        private void InitSDK()
        {
            _rootDeviceManager = new TorlaRel.DeviceManager();
            _newDevices = new List<TorlaRel.AbstractDevice>();
        }

        /// <summary>
        /// Body of the search thread. It finds devices, leaves out those whose serial an existing
        /// controller already has, and hands the rest to onSearchCompleted.
        /// </summary>
        private void SearchDevicesSDK()
        {
            _rootDeviceManager = new TorlaRel.DeviceManager();

            // Each child controller's serial parameter is read as Int32 and cast to uint for
            // comparison with the SDK's serials.
            List<uint> controllerSerials =
                FindAllChildren<Controller>(c => true, false)
                    .Select(x => (uint)x.ItvParams.GetParamAsInt32("serial")).ToList();
            List<TorlaRel.DeviceInfo> deviceList = new List<TorlaRel.DeviceInfo>();

            _rootDeviceManager.Search(ref deviceList);
            foreach (TorlaRel.DeviceInfo info in deviceList)
            {
                if (!controllerSerials.Contains(info.Device.serial))
                {
                    // Each new device is registered with the manager, and its address, port and
                    // serial are copied from the search result for the later connect.
                    TorlaRel.AbstractDevice dev = TorlaRel.DeviceFactory.CreateDevice(info.Device.type, _rootDeviceManager.HLib, _rootDeviceManager.AddDevice(info.Device.type, 0));
                    dev.Address = info.Device.addr;
                    dev.Port = info.Device.port;
                    dev.Serial = info.Device.serial;
                    _newDevices.Add(dev);
                }
                else
                {
                    Trace.WriteLine(String.Format("dorranor: Device with serial {0} already exist", info.Device.serial));
                }
            }

            // onSearchCompleted disposes the devices before this call disposes the manager that
            // created them.
            onSearchCompleted();
            _rootDeviceManager.Dispose();
        }
    }
}

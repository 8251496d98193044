using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using Rennovio.Cams.Client.Config;
using Rennovio.Cams.Client.Core;
using Rennovio.Cams.Client.Modules;
using Rennovio.Cams.Core;

using MapControl = Rennovio.Cams.Client.Core.IMapControl;

namespace Rennovio.Cams.Sdk
{
    internal class SdkClientConfig : IConfiguration
    {
        /// <summary>
        /// 1000 ms * 3600 s * 11 = 39,600,000 ms. It is a double because Timer.Interval takes a
        /// double.
        /// </summary>
        public const double serverAndClientLicenceCheckInterval = 1000 * 3600 * 11; // ms * sec * hours = 11 hours

        private MessageExchange messageExchange;
        private ServerCommModule serverComm;
        private ControllersModule ctrlsModule;
        private ZonesModule zoneModule;
        private AlarmsModule alarmsModule;
        private BarriersModule barrierModule;
        private IsolationsModule isolationsModule;
        public MessageExchange MessageExchange { get { return this.messageExchange; } }
        public ServerCommModule ServerCommModule { get { return this.serverComm; } }
        public ControllersModule ControllersModule { get { return this.ctrlsModule; } }
        public ZonesModule ZonesModule { get { return this.zoneModule; } }
        public AlarmsModule AlarmsModule { get { return this.alarmsModule; } }
        public BarriersModule BarriersModule { get { return this.barrierModule; } }
        public IsolationsModule IsolationsModule { get { return this.isolationsModule; } }
        public LoggerModule LoggerModule { get { return null; } }
        public BitmapsModule BitmapsModule { get { return null; } }
        public DevicesModule DevicesModule { get { return null; } }

        private Dictionary<IOrderedDataInit, int> modulesOrderedInit;
        private Dictionary<IOrderedDataInit, bool> modulesThatHaveFinishedInitialization;
        private bool orderedInitDone;

        public Guid ClientId = Guid.Empty;

        private System.Timers.Timer serverAndClientLicenceCheckTimer = new System.Timers.Timer();

        /// <summary>
        /// MessageExchange is created first and handed to Logger and ErrorHandler through static
        /// fields, so logging and error reporting work before any module exists. The licence timer
        /// is configured here but does not run until Start.
        /// </summary>
        public SdkClientConfig()
        {
            messageExchange = new MessageExchange();
            Logger.messageExchange = messageExchange;
            ErrorHandler.Instance.logger = Rennovio.Cams.Client.Core.ClientLogger.Instance;
            ErrorHandler.messageExchange = messageExchange;


            // System.Timers.Timer raises Elapsed on a thread-pool thread, so
            // GetServerAndClientLicence runs off the caller's thread.
            serverAndClientLicenceCheckTimer.Elapsed += new ElapsedEventHandler(GetServerAndClientLicence);
            serverAndClientLicenceCheckTimer.Interval = serverAndClientLicenceCheckInterval;

            modulesOrderedInit = new Dictionary<IOrderedDataInit,int>();
            modulesThatHaveFinishedInitialization = new Dictionary<IOrderedDataInit, bool>();
            orderedInitDone = false;
        }

        /// <summary>
        /// The same flag is returned for every serverId; this configuration tracks a single
        /// ordered-init state.
        /// </summary>
        public bool OrderedInitDone(int serverId) { return orderedInitDone; }

        /// <summary>
        /// All modules are constructed before the XML is read, so Shutdown and Start find non-null
        /// modules even when the file fails to load. On a load failure the method returns without
        /// initialising the modules and ClientId stays Guid.Empty.
        /// </summary>
        public void Initialize(string sdkConfigXml)
        {
            ctrlsModule = new ControllersModule(this, this.messageExchange);
            zoneModule = new ZonesModule(this, messageExchange);
            barrierModule = new BarriersModule(this, messageExchange);
            alarmsModule = new AlarmsModule(this, this.messageExchange);
            serverComm = new ServerCommModule(this, this.messageExchange, FingerprintType.SDK);
            isolationsModule = new IsolationsModule(this, messageExchange);

            CamsXmlFile file = new CamsXmlFile(sdkConfigXml, "client_configuration");
            if (file.Initialize() == false)
            {
                return;
            }
            // The server communication module is initialised first, and ClientId is only read from
            // it after every module has been initialised.
            serverComm.Initialise(file);
            ctrlsModule.Initialise(file);
            zoneModule.Initialise(file);
            barrierModule.Initialise(file);
            alarmsModule.Initialise(file);
            isolationsModule.Initialise(file);
        
            ClientId = serverComm.ClientId;
        }

        /// <summary>
        /// Only the four map-drawing modules receive the map control; the server and isolation
        /// modules are not given it. Initialize must have run first, or the modules are null.
        /// </summary>
        public void SetMapControl(MapControl mapContol)
        {
            ctrlsModule.SetMapControl(mapContol);
            zoneModule.SetMapControl(mapContol);
            barrierModule.SetMapControl(mapContol);
            alarmsModule.SetMapControl(mapContol);
        }

        /// <summary>
        /// The modules must exist, which means Initialize has been called. The licence check timer
        /// starts last, so its first check falls one full interval, 11 hours, after the modules
        /// start.
        /// </summary>
        public void Start()
        {
            ctrlsModule.Start();
            zoneModule.Start();
            barrierModule.Start();
            alarmsModule.Start();
            serverComm.Start();
            isolationsModule.Start();
            serverAndClientLicenceCheckTimer.Start();
        }


        /// <summary>
        /// The timer is stopped before any module is torn down, so no new licence request is posted
        /// during shutdown. The null checks allow Shutdown to run even if Initialize never ran.
        /// Server communication is shut down last, after every module that may still be sending
        /// through it.
        /// </summary>
        public void Shutdown()
        {
            serverAndClientLicenceCheckTimer.Stop();
            if (isolationsModule != null) { isolationsModule.Shutdown(); }
            if (zoneModule != null) { zoneModule.Shutdown(); }
            if (barrierModule != null) { barrierModule.Shutdown(); }
            if (alarmsModule != null) { alarmsModule.Shutdown(); }
            if (ctrlsModule != null) { ctrlsModule.Shutdown(); }
            if (serverComm != null) { serverComm.Shutdown(); }
        }

        /// <summary>
        /// Posts a normal-cause shutdown message and then closes the exchange. The wait is capped
        /// at 3000 ms, and its boolean result is ignored, so Disconnect returns even if
        /// ShutdownEvent is never signalled.
        /// </summary>
        public void Disconnect()
        {
            messageExchange.PostMessage(new Cams3ClientMessage((int)Cams3ClientMessageType.Shutdown, (uint)Cams3ShutdownType.NormalCause));
            messageExchange.Close();
            messageExchange.ShutdownEvent.WaitOne(3000);
        }

        /// <summary>
        /// Invoked by the timer. It only queues a licence check request; the reply is handled
        /// elsewhere.
        /// </summary>
        public void GetServerAndClientLicence(object sender, ElapsedEventArgs e)
        {
            messageExchange.PostMessage(new Cams3ClientMessage(
                0,
                (uint)Cams3ClientMessageType.CheckServerAndClientLicenceData));
        }

        /// <summary>
        /// Marks every registered module as unfinished without removing any, so the next
        /// StartOrderedDataInit runs all levels again. The keys are copied to a list first, since a
        /// dictionary cannot be changed while its own Keys are being enumerated.
        /// </summary>
        public void ResetModulesThatHaveFinishedInitialization()
        {
            lock (modulesThatHaveFinishedInitialization)
            {
                List<IOrderedDataInit> modules = modulesThatHaveFinishedInitialization.Keys.ToList();
                for (int m = 0; m < modules.Count;m++)
                {
                    modulesThatHaveFinishedInitialization[modules[m]] = false;
                }
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the same module is registered twice. The
        /// module is added to the order map before the finished map, so a failure in the second Add
        /// leaves it only in the first.
        /// </summary>
        public void RegisterForOrderedInitialization(IOrderedDataInit module, int order)
        {
            lock (modulesOrderedInit)
            {
                modulesOrderedInit.Add(module, order);
            }
            lock(modulesThatHaveFinishedInitialization)
            {
                modulesThatHaveFinishedInitialization.Add(module, false);
            }
        }

        /// <summary>
        /// Clears the done flag and starts every module at the lowest unfinished level. Calling
        /// ResetModulesThatHaveFinishedInitialization first makes the whole sequence run again from
        /// the lowest level.
        /// </summary>
        public void StartOrderedDataInit()
        {
            lock(modulesOrderedInit)
            {
                this.orderedInitDone = false;
                int minLevel = GetMinOrderedInitLevel();
                this.RunOrderedDataInit(minLevel);
            }
        }

	    /// <summary>
	    /// Marks the module finished and, once its level has no unfinished modules left, starts the
	    /// next level. If other modules at the same level are still pending, the minimum stays
	    /// equal to this module's level and nothing new is started. Unregistered modules are
	    /// ignored. The serverId argument is not used.
	    /// </summary>
	    public void FinishedOrderedInit(int serverId, IOrderedDataInit module)
        {
            lock(modulesOrderedInit)
            {
                if (modulesOrderedInit.ContainsKey(module))
                {
                    int moduleLevel = modulesOrderedInit[module];
                    lock(modulesThatHaveFinishedInitialization)
                    {
                        modulesThatHaveFinishedInitialization[module] = true;
                    }
                    int minLevel = this.GetMinOrderedInitLevel();
                    // Returning here keeps the current level from being started a second time
                    // while its remaining modules are still working.
                    if (minLevel == moduleLevel)
                    {
                        return;
                    }
                    // When everything has finished, minLevel is Int32.MaxValue and no module has
                    // that level, so this call starts nothing.
                    this.RunOrderedDataInit(minLevel);
                }
            }
        }

        /// <summary>
        /// Returns the lowest order level among modules not yet marked finished, or Int32.MaxValue
        /// when every module has finished. As a side effect it sets orderedInitDone, so each caller
        /// refreshes the done flag too. Example: unfinished modules at levels 2, 5 and 2 give 2.
        /// </summary>
        private int GetMinOrderedInitLevel()
        {
            int minLevel = Int32.MaxValue;
            int moduleLevel = Int32.MaxValue;
            foreach(KeyValuePair<IOrderedDataInit, bool> pair in this.modulesThatHaveFinishedInitialization)
            {
                if (pair.Value == false)
                {
                    // Assumes every module in the finished map is also in modulesOrderedInit;
                    // RegisterForOrderedInitialization adds to both, so the lookup cannot miss for
                    // registered modules.
                    moduleLevel = this.modulesOrderedInit[pair.Key];
                    if (moduleLevel < minLevel)
                    {
                        minLevel = moduleLevel;
                    }
                }
            }
            // An empty or fully finished set leaves minLevel at Int32.MaxValue, which is what
            // marks the whole ordered init as done.
            this.orderedInitDone = minLevel == Int32.MaxValue;

            return minLevel;
        }

        /// <summary>
        /// Runs OrderedDataInit on every registered module whose level equals the given level,
        /// including modules already marked finished at that level. Callers hold the
        /// modulesOrderedInit lock, so a module that calls FinishedOrderedInit synchronously from
        /// here re-enters the same lock on the same thread, which Monitor allows.
        /// </summary>
        private void RunOrderedDataInit(int level)
        {
            // With nothing registered there is nothing to run; GetMinOrderedInitLevel has already
            // set orderedInitDone to true in that case.
            if (this.modulesOrderedInit.Count == 0)
            {
                return;
            }
            // Iterates over a copy so that a module registering another module from inside
            // OrderedDataInit does not invalidate the enumeration.
            Dictionary<IOrderedDataInit, int> copyOfModules = new Dictionary<IOrderedDataInit, int>(this.modulesOrderedInit);
            foreach (KeyValuePair<IOrderedDataInit, int> entry in copyOfModules)
            {
                if (entry.Value == level)
                {
                    entry.Key.OrderedDataInit(0);
                }
            }
        }

    }

    /// <summary>
    /// class SdkZoneData, holds information about zones
    /// </summary>
    public class SdkZoneData
    {
        /// <summary>
        /// Gets the zone id
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// Gets the zone name
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets the zone description
        /// </summary>
        public string Description { get; private set; }
        /// <summary>
        /// Gets a value that indicates if the zone is isolated
        /// </summary>
        public bool Isolated { get; private set; }
        /// <summary>
        /// Gets the external data
        /// </summary>
        public string ExternalData { get; private set; }
        /// <summary>
        /// Gets the zone sensor sections
        /// </summary>
        public List<SensorSection> SensorSections { get; private set; }

        /// <summary>
        /// Zone data constructor
        /// </summary>
        /// <param name="zoneData">Zone data object containing the configuration data</param>
        internal SdkZoneData(ZoneData zoneData)
        {
            Id = zoneData.Id;
            Name = zoneData.Name;
            Description = zoneData.Description;
            // Isolated is a snapshot taken at construction and does not follow later isolation
            // changes.
            Isolated = zoneData.IsoSettings.HasActiveIsolations();
            ExternalData = zoneData.ExternalData;
            // The list is copied, so adding to or removing from the source collection does not
            // affect this object; the SensorSection items themselves are shared.
            SensorSections = new List<SensorSection>(zoneData.SensorSections);
        }
    }

    /// <summary>
    /// class SdkCtrlData, cointains information about one controller
    /// </summary>
    public class SdkCtrlData
    {
        /// <summary>
        /// Gets the controller id
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// Gets the controller name
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets the controller description
        /// </summary>
        public string Description { get; private set; }
        /// <summary>
        /// Gets a value that indicates if the controller is a locator
        /// </summary>
        public bool Locator { get; private set; }
        /// <summary>
        /// Gets the port for communication with the controller
        /// </summary>
        public int Port { get; private set; }
        /// <summary>
        /// Gets the hostname of the controller
        /// </summary>
        public string HostName { get; private set; }
        /// <summary>
        /// Gets the ip address of the controller
        /// </summary>
        public string IpAddress { get; private set; }
        /// <summary>
        /// Gets a value that indicates if the server is connected to the controller
        /// </summary>
        public bool Connected { get; private set; }

        /// <summary>
        /// Ctrl constructor
        /// </summary>
        /// <param name="ctrlData">Controller data object containing the configuration data</param>
        internal SdkCtrlData(CtrlData ctrlData)
        {
            Id = ctrlData.Id;
            Name = ctrlData.Name;
            Description = ctrlData.Description;
            Locator = ctrlData.Locator;
            Port = ctrlData.Port;
            HostName = ctrlData.HostName;
            IpAddress = ctrlData.IpAddress;
            Connected = ctrlData.Connected;
        }
    }

    /// <summary>
    /// class SdkCtrlStatus, cointains status information about one controller
    /// </summary>
    public class SdkCtrlStatus
    {
        /// <summary>
        /// Gets the controller id
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// Gets the controller name
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets the controller description
        /// </summary>
        public string Description { get; private set; }
        /// <summary>
        /// Gets a value that indicates if the server is connected to the controller
        /// </summary>
        public bool Connected { get; private set; }

        /// <summary>
        /// Ctrl constructor
        /// </summary>
        /// <param name="ctrlData">Controller data object containing the configuration data</param>
        internal SdkCtrlStatus(CtrlData ctrlData)
        {
            Id = ctrlData.Id;
            Name = ctrlData.Name;
            Description = ctrlData.Description;
            Connected = ctrlData.Connected;
        }
    }

    /// <summary>
    /// class SdkSensorData, cointains information about one sensor
    /// </summary>
    public class SdkSensorData
    {
        /// <summary>
        /// Gets the sensor id
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// Gets the id of the controller the sensor is connected to
        /// </summary>
        public int ControllerId { get; private set; }
        /// <summary>
        /// Gets the sensors number on the controller
        /// </summary>
        public int Number { get; private set; }
        /// <summary>
        /// Gets the sensor name
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets the points (lat/lon, 1-based index) defining the sensor
        /// </summary>
        public List<SensorPoint> SensorPoints { get; private set; }
        /// <summary>
        /// Gets the points (lat/lon, 0-based index) used for drawing the sensor status in the SDK client
        /// </summary>
        public List<Coordinate> DrawingPoints { get; private set; }

        /// <summary>
        /// Sensor constructor
        /// </summary>
        /// <param name="sensorData">Sensor data object containing the configuration data</param>
        internal SdkSensorData(SensorData sensorData)
        {
            Id = sensorData.Id;
            Name = sensorData.Name;
            Number = sensorData.Number;
            // sensorData.Ctrl must not be null, or construction throws.
            ControllerId = sensorData.Ctrl.Id;
            // Both lists are copied from the source, so later changes to the source collections do
            // not show up here.
            SensorPoints = new List<SensorPoint>(sensorData.SensorPoints);
            DrawingPoints = new List<Coordinate>(sensorData.DrawingPoints);
        }
    }

    /// <summary>
    /// Class SdkLocationInfo, holding location information about an alarm occurence
    /// </summary>
    public class SdkLocationInfo
    {
        /// <summary>
        /// Gets the alarm location
        /// </summary>
        public Coordinate Location { get; private set; }
        /// <summary>
        /// Gets the number of meters from the perimeter fence to the alarm location
        /// </summary>
        public int PerimeterDistance { get; private set; }
        /// <summary>
        /// Gets the number of meters from the cable close to the perimetert fence to the alarm location
        /// </summary>
        public int CableDistance { get; private set; }
        /// <summary>
        /// Gets the number of the sensor wires that are necessary to trigger an alarm
        /// </summary>
        public int LocationWeight { get; private set; }
        /// <summary>
        /// Gets the maximum number of sensor wires 
        /// </summary>
        public int LocationWeightThreshold { get; private set; }

        /// <summary>
        /// SdkLocationInfo constructor
        /// </summary>
        /// <param name="location">The alarm location</param>
        /// <param name="perimeterDistance">The number of meters from the perimeter fence to the alarm location</param>
        /// <param name="cableDistance">The number of meters from the cable close to the perimetert fence to the alarm location</param>
        /// <param name="locationWeight">The number of the sensor wires that are necessary to trigger an alarm</param>
        /// <param name="locationWeightThreshold">The maximum number of sensor wires</param>
        internal SdkLocationInfo(Coordinate location, int perimeterDistance, int cableDistance, int locationWeight, int locationWeightThreshold)
        {
            Location = location;
            PerimeterDistance = perimeterDistance;
            CableDistance = cableDistance;
            LocationWeight = locationWeight;
            LocationWeightThreshold = locationWeightThreshold;
        }
    }

    /// <summary>
    /// AutoAckEventArgs
    /// </summary>
    internal class AutoAckEventArgs : EventArgs
    {
        internal bool AutoAck { get; private set; }
        internal long Delay { get; private set; }
        internal bool AckSensorAlarms { get; private set; }
        internal bool AckSystemAlarms { get; private set; }

        internal AutoAckEventArgs(bool autoAck, long delay, bool ackSensorAlarms, bool ackSystemAlarms)
        {
            AutoAck = autoAck;
            Delay = delay;
            AckSensorAlarms = ackSensorAlarms;
            AckSystemAlarms = ackSystemAlarms;
        }
    }

    /// <summary>
    /// AutoAckEventHandler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    internal delegate void AutoAckEventHandler(object sender, AutoAckEventArgs e);


    /// <summary>
    /// EditModeEventArgs
    /// </summary>
    internal class EditModeEventArgs : EventArgs
    {
        internal bool Editing { get; private set; }

        internal EditModeEventArgs(bool editing)
        {
            Editing = editing;
        }
    }

    /// <summary>
    /// EditModeEventHandler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    internal delegate void EditModeEventHandler(object sender, EditModeEventArgs e);

    /// <summary>
    /// LicenceErrorEventArgs
    /// </summary>
    internal class LicenceErrorEventArgs : EventArgs
    {
        internal string ErrorMessage { get; private set; }

        internal LicenceErrorEventArgs(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }
    }

    /// <summary>
    /// LicenceErrorEventHandler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    internal delegate void LicenceErrorEventHandler(object sender, LicenceErrorEventArgs e);


    /// <summary>
    /// TrialLicenceReminderEventArgs
    /// </summary>
    internal class TrialLicenceReminderEventArgs : EventArgs
    {
        public bool ServerTrial { get; private set; }
        public DateTime ServerTrialExpiryDate { get; private set; }
        public bool ClientTrial { get; private set; }
        public DateTime ClientTrialExpiryDate { get; private set; }

        internal TrialLicenceReminderEventArgs(bool serverTrial, DateTime serverTrialExpiryDate, bool clientTrial, DateTime clientTrialExpiryDate)
        {
            ServerTrial = serverTrial;
            ServerTrialExpiryDate = serverTrialExpiryDate;
            ClientTrial = clientTrial;
            ClientTrialExpiryDate = clientTrialExpiryDate;
        }
    }

    /// <summary>
    /// TrialLicenceReminderEventHandler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    internal delegate void TrialLicenceReminderEventHandler(object sender, TrialLicenceReminderEventArgs e);

    /// <summary>
    /// Class IsolationEventArgs contains information about an isolation changed event
    /// </summary>
    internal class IsolationEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the identifier of the zone or controller isolated/released
        /// </summary>
        internal int Id { get; private set; }
        /// <summary>
        /// Gets the action item (sensor or binary) isolated/released
        /// </summary>
        internal int Number { get; private set; }
        /// <summary>
        /// Gets the name of the zone or controller isolated/released
        /// </summary>
        internal string Name { get; private set; }
        /// <summary>
        /// Gets a value that indicates if the zone or controller is isolated
        /// </summary>
        internal bool Isolated { get; private set; }

        /// <summary>
        /// Class IsolationEventArgs constructor
        /// </summary>
        /// <param name="id">The identifier of the zone or controller isolated/released</param>
        /// <param name="name">The name of the zone or controller isolated/released</param>
        /// <param name="isolated">A value that indicates if the zone or controller is isolated</param>
        internal IsolationEventArgs(int id, string name, bool isolated)
        {
            Id = id;
            // -1 means no individual sensor or binary number applies; the isolation concerns the
            // whole zone or controller.
            Number = -1;
            Name = name;
            Isolated = isolated;
        }

        internal IsolationEventArgs(int id, int number, string name, bool isolated)
        {
            Id = id;
            Number = number;
            Name = name;
            Isolated = isolated;
        }
    }

    /// <summary>
    /// class IsolationEventArgsEx
    /// </summary>
    internal class IsolationEventArgsEx : IsolationEventArgs
    {
        /// <summary>
        /// Gets the classification mode (Individual, Fields) data
        /// </summary>
        internal List<string> Classifications { get; private set; }
        internal string Config { get; private set; }

        /// <summary>
        /// class IsolationEventArgsEx
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="isolated"></param>
        /// <param name="config"></param>
        internal IsolationEventArgsEx(int id, string name, bool isolated, string config)
            : base(id, name, isolated)
        {
            Config = config;
            // Classifications are derived from the config string at construction, so the two stay
            // consistent for this instance.
            Classifications = ClassificationId.GetIsolationCommsNames(config);
        }
    }

    /// <summary>
    /// IsolationEventHandler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    internal delegate void IsolationEventHandler(object sender, IsolationEventArgs e);
    internal delegate void IsolationEventHandlerEx(object sender, IsolationEventArgsEx e);

    /// <summary>
    /// Class ZoneStatusEventArgs contains information about a zone status changed event
    /// </summary>
    internal class ZoneStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the id of the zone that changed its status when the event was triggered
        /// </summary>
        internal int Id { get; private set; }
        /// <summary>
        /// Gets the new zone status
        /// </summary>
        internal SdkZoneStatus Status { get; private set; }

        /// <summary>
        /// ZoneStatusEventArgs constructor
        /// </summary>
        /// <param name="id">The id of the zone that changed its status when the event was triggered</param>
        /// <param name="status">The new zone status</param>
        internal ZoneStatusEventArgs(int id, SdkZoneStatus status)
        {
            Id = id;
            Status = status;
        }
    }

    /// <summary>
    /// ZoneStatusUpdateEventHandler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    internal delegate void ZoneStatusUpdateEventHandler(object sender, ZoneStatusEventArgs e);

    /// <summary>
    /// SdkZoneStatus
    /// </summary>
    public enum SdkZoneStatus
    {
        /// <summary>
        /// The explicit values fix the numeric mapping if the status is ever passed as an int.
        /// </summary>
        Online = 0, Offline = 1, Partial = 2
    }

    public delegate void RedudancyStateChangedHandler(QuorumType quorumType, QuorumState quorumState, 
		QuorumRole quorumRole, string connectedToPartner);
    public delegate void RedudancyStateChangedBasicHandler(int quorumType, int quorumState, 
		int quorumRole, string connectedToPartner);

    /// <summary>
    /// Unlike the other event args here, these properties have public setters, so handlers can
    /// change the values seen by later handlers.
    /// </summary>
    public class RedundancyStatusEventArgs: EventArgs
    {
        public QuorumType QuorumType { get; set; }
        public QuorumState QuorumState { get; set; }
        public QuorumRole QuorumRole { get; set; }
        public String ConnectedToPartner { get; set; }

        public RedundancyStatusEventArgs(QuorumType quorumType,
            QuorumState quorumState, QuorumRole quorumRole, String connectedToPartner)
        {
            this.QuorumType = quorumType;
            this.QuorumState = quorumState;
            this.QuorumRole = quorumRole;
            this.ConnectedToPartner = connectedToPartner;
        }
    }

}

/*
 * Wraps one SdkClientConfig connection to the server and turns the messages it receives into typed
 * .NET events for SDK callers, while also answering direct queries about controllers, sensors,
 * zones and alarms. Initialize subscribes this object to a fixed set of message types and starts
 * the client. When the licence message arrives, OnConnectedToServer starts ordered data init, and
 * OrderedDataInit later marks the client ready, rebuilds the zone cache and raises the connected
 * event. MessageReceiveHandler sends each incoming message by type to a handler that raises
 * events, updates the isolation caches and recomputes zone status for the affected sensors. Many
 * queries and commands do nothing, or return null or false, until both connection flags are set
 * and no licence error has been recorded.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Rennovio.Cams.Client.Core;
using Rennovio.Cams.DataTransfer;
using Rennovio.Cams.Client.Config;
using Rennovio.Cams.Client.Modules;

using Rennovio.Cams.Core;


namespace Rennovio.Cams.Sdk
{
	// =================== Cams3SdkClient  ===================
	internal class Cams3SdkClient : IMessageExchangeUser, IOrderedDataInit
	{
		#region Private stuff
		/// <summary>
		/// Raw message type ids used where no MessageType member is referenced: the first two are
		/// subscribed to and matched in MessageReceiveHandler, and the third is only posted by
		/// GetRedundancyStatus.
		/// </summary>
		private const uint AutoAckStatusMessage = 866;
		private const uint SystemAlarmMessageEx = 378;
		private const uint RedundancyStatusRequestMessage = 1377;

		/// <summary>
		/// Owns the connection; its MessageExchange is cast and kept in messageExchange, so
		/// subscriptions and posts go through the same exchange the client itself uses.
		/// </summary>
		private SdkClientConfig sdkClient;
		private MessageExchange messageExchange;
		private string binPath;
		/// <summary>
		/// Full path of the local XML config, read in the constructor and passed again to
		/// sdkClient.Initialize.
		/// </summary>
		private string sdkConfigXml;

		/// <summary>
		/// Set only inside the lock in Initialize, so subscribing and starting happen once per
		/// instance.
		/// </summary>
		private bool initialized = false;

		/// <summary>
		/// Display settings filled by ReadLocalSettings; these defaults remain if the config file
		/// fails to load or a value fails to parse.
		/// </summary>
		private MeasurementUnits measurementUnits = MeasurementUnits.Meters;
		private ProjectionType projectionType = ProjectionType.LatLong;
		private LatLongFormat latLongFormat = LatLongFormat.DecimalDegrees;
		/// <summary>
		/// Starts on the Swedish45 ellipsoid; ReadLocalSettings replaces it only when the
		/// projection is not LatLong and coord_format parses as an EllipsoidId.
		/// </summary>
		private GeoProjectionConverter GeoConverter;

		/// <summary>
		/// Last auto-ack state reported by the server; because it starts false, a first report of
		/// "disabled" raises no event.
		/// </summary>
		private bool currentAutoAckMode = false;
        /// <summary>
        /// Starts at HistoryMode, so a first server report of HistoryMode raises no edit mode
        /// event.
        /// </summary>
        private ServerMode currentServerMode = ServerMode.HistoryMode;
        /// <summary>
        /// Filled from the licence message payload when it is a string; the Ex connection events
        /// are raised only while this is non-empty.
        /// </summary>
        private string serverName = String.Empty;

        /// <summary>
        /// Assigned only when the local config file loads; the licence handlers use it to turn
        /// status values into messages.
        /// </summary>
        private Cams3ResourceManager resourceManager;

		/// <summary>
		/// Tracks ConnectionStatusMessage; together with finishedOrderedInit it forms
		/// ConnectedToServer.
		/// </summary>
		private bool connectedToServer = false;
		private bool finishedOrderedInit = false;
		#endregion

		#region Constructor and initialization
		// =================================================
		public Cams3SdkClient()	:
			base()
		{
			// Only the two licence error handlers set this, and only to true; nothing in this
			// class clears it, so gated queries and many events stay off for the life of the
			// instance.
			HasLicenceError = false;
			LicenceErrorMessage = String.Empty;

			sdkClient = new SdkClientConfig();
			messageExchange = (MessageExchange) sdkClient.MessageExchange;
			
			binPath = RegistryInfo.GetBinDirectory();
			// The config path is the registry bin directory plus SDK\SdkLocalConfig.xml.
			sdkConfigXml = binPath + "\\SDK\\SdkLocalConfig.xml";

			GeoConverter = new GeoProjectionConverter();
			GeoConverter.SetReferenceEllipsoid(EllipsoidId.Swedish45);

			CamsXmlFile configHelper = new CamsXmlFile(sdkConfigXml, "client_configuration");
			// If the XML cannot be initialized the constructor returns early: settings keep their
			// defaults and resourceManager stays null, but Initialize can still be called.
			if (!configHelper.Initialize())
			{
				return;
			}

			// The return value is ignored; parse failures inside fall back to defaults on their
			// own.
			ReadLocalSettings(configHelper);
			resourceManager = Cams3ResourceManager.Instance();
		}

		// =================================================
		internal void Initialize()
		{
			// Locking on this instance keeps two concurrent Initialize calls from subscribing and
			// starting the client twice.
			lock (this)
			{
				if (initialized)
					return;

				// Subscribing before Start means this object is already registered when the client
				// begins delivering messages, including the licence message that begins ordered
				// init.
				SubscribeToMessages();
				sdkClient.Initialize(sdkConfigXml);
				// Registers with the Int32.MaxValue argument; the client later calls
				// OrderedDataInit on this object as part of that ordered sequence.
				sdkClient.RegisterForOrderedInitialization(this, Int32.MaxValue);
				sdkClient.Start();

				initialized = true;
			}
		}

		// =================================================
		internal void Disconnect()
		{
			// Disconnect is followed by Shutdown; initialized is not reset, so a later Initialize
			// call returns at once without restarting anything.
			sdkClient.Disconnect();
			sdkClient.Shutdown();
		}
		#endregion

		#region Events
		// ===========================================================================
		internal event ConnectionStatusEventHandler OnConnectionStatusEvent;
		internal event ConnectionStatusExEventHandler OnConnectionStatusExEvent;
		internal event CtrlStatusEventHandler OnCtrlStatusEvent;
		internal event AutoAckEventHandler OnAutoAckModeEvent;
        internal event EditModeEventHandler OnEditModeEvent;

		/// <summary>
		/// Raised on both client and server licence errors, after the flag that suppresses most
		/// later events has been set.
		/// </summary>
		internal event LicenceErrorEventHandler OnLicenceErrorEvent;

		internal event TrialLicenceReminderEventHandler OnTrialLicenceReminderEvent;

		/// <summary>
		/// One redundancy message raises both of these: this one with the typed values, the Basic
		/// one with the same values cast to int.
		/// </summary>
		internal event RedudancyStateChangedHandler OnRedudancyStateChanged;

		internal event RedudancyStateChangedBasicHandler OnRedudancyStateChangedBasic;

		internal event ZoneAlarmEventHandler OnZoneAlarmEvent;
		internal event SensorAlarmEventHandler OnSensorAlarmEvent;
		internal event SystemAlarmEventHandler OnSystemAlarmEvent;
		internal event ExternalAlarmEventHandler OnExternalAlarmEvent;
		internal event AlarmAcknowledgedEventHandler OnAlarmAcknowledgedEvent;
		internal event ZoneAlarmResetEventHandler OnZoneAlarmResetEvent;
		internal event SensorAlarmResetEventHandler OnSensorAlarmResetEvent;
		internal event SystemAlarmResetEventHandler OnSystemAlarmResetEvent;

		/// <summary>
		/// Both use one handler type: EventData carries new events and replayed outstanding events,
		/// EventUpdate carries changes to existing ones.
		/// </summary>
		internal event EventDataEventHandler OnEventDataEvent;
		internal event EventDataEventHandler OnEventUpdateEvent;

		/// <summary>
		/// Raised by CalculateZonesStatus only for zones whose cached status was newly added or
		/// changed.
		/// </summary>
		internal event ZoneStatusUpdateEventHandler OnZoneStatusUpdateEvent;
		/// <summary>
		/// Isolation events fire when an object's active-isolation flag differs from the cached
		/// one; the zone Ex variant also carries the isolation config.
		/// </summary>
		internal event IsolationEventHandler OnZoneIsolationEvent;
		internal event IsolationEventHandler OnSensorIsolationEvent;
		internal event IsolationEventHandler OnCtrlIsolationEvent;
		internal event IsolationEventHandlerEx OnZoneIsolationEventEx;
		#endregion

		#region Public stuff
		internal bool ConnectedToServer
		{
			// Both parts are needed: connectedToServer is set when the link comes up, but
			// finishedOrderedInit is set only after ordered init, and a disconnect clears it
			// again.
			get { return (connectedToServer && finishedOrderedInit); }
		}

		internal bool HasLicenceError { get; private set; }

		internal string LicenceErrorMessage { get; private set; }
		#endregion


        #region Methods
		// ============================================
		internal void GetControllersStatus()
		{
			if (HasLicenceError || !ConnectedToServer)
				return;

			Dictionary<int, CtrlData> ctrlList = null;
			// Each controller is replayed through the same handler as a live
			// ControllerStatusMessage, so subscribers receive CtrlStatus events and zone status is
			// recomputed for that controller's sensors.
			sdkClient.ControllersModule.GetControllers(0, out ctrlList);

			foreach (CtrlData ctrl in ctrlList.Values)
			{
				OnCtrlConnectionStatusChanged(ctrl);
			}
		}

		// ============================================
		internal void GetOutstandingAlarms()
		{
			if (HasLicenceError || !ConnectedToServer)
				return;

			// Passing true replays outstanding alarms and events through the live handlers; lists
			// the server pushes take the false path in MessageReceiveHandler and raise nothing.
			List<AlarmData> alarms = sdkClient.AlarmsModule.GetAlarms();
			OnAlarmList(alarms, true);

			List<ClientEventData> events = sdkClient.AlarmsModule.GetEvents();
			OnEventsInfo(events, true);
		}

		// ============================================
		internal List<AlarmType> GetControllerOutstandingAlarms(int ctrlId)
		{
			// Returns the distinct alarm types that apply to one controller. This method is not
			// gated, but GetController returns null while not connected, so CtrlConnection is
			// added only when a connected client sees the controller as disconnected.
			List<AlarmType> alarmTypes = new List<AlarmType>();

			List<AlarmData> alarms = sdkClient.AlarmsModule.GetAlarms();

			// Add ctrl connection status
			SdkCtrlData ctrl = GetController(ctrlId);
			if (ctrl != null && !ctrl.Connected)
				alarmTypes.Add(AlarmType.CtrlConnection);

			// Add other outstanding controller alarms
			foreach (AlarmData alarm in alarms)
			{
				if (alarm.IsSystemAlarm)
				{
					// Duplicates are dropped; for example, system alarms for controller 5 of types
					// A, A and B give [A, B], with CtrlConnection first if the controller is down.
					if (alarm.CtrlId == ctrlId && !alarmTypes.Contains(alarm.AlarmType))
						alarmTypes.Add(alarm.AlarmType);
				}
			}

			return alarmTypes;
		}

		// ============================================
		internal List<AlarmType> GetSensorOutstandingAlarms(int sensorId)
		{
			List<AlarmType> alarmTypes = new List<AlarmType>();

			List<AlarmData> alarms = sdkClient.AlarmsModule.GetAlarms();

			foreach (AlarmData alarm in alarms)
			{
				if (alarm.IsSensorAlarm)
				{
					SensorAlarmData sensorAlarm = (SensorAlarmData) alarm;
					// Multi-sensor alarms match when the id is in MultiSensorIds; single-sensor
					// alarms match on SensorId alone.
					if ((sensorAlarm.IsMultiSensor && sensorAlarm.MultiSensorIds.Contains(sensorId)) ||
						(!sensorAlarm.IsMultiSensor && sensorAlarm.SensorId == sensorId))
					{
						if (!alarmTypes.Contains(alarm.AlarmType))
							alarmTypes.Add(alarm.AlarmType);
					}
				}
			}

			return alarmTypes;
		}

		// ============================================
		internal bool IsZoneOnline(int zoneId)
		{
			// A zone is online only when every section's sensor and controller can be found, the
			// controller is connected, the controller has no outstanding alarm types, and the
			// sensor has none besides LaserTempWarning. A zone with no sections returns true; an
			// unknown zone, or any query while not connected, returns false.
			SdkZoneData zone = GetZone(zoneId);

			if (zone == null)
				return false;

			foreach (SensorSection section in zone.SensorSections)
			{
				SdkSensorData sensor = GetSensor(section.SensorId);
				if (sensor == null)
					return false;

				SdkCtrlData ctrl = GetController(sensor.ControllerId);
				if (ctrl == null || !ctrl.Connected)
					return false;

				// Both lists are fetched again for every section, so a sensor used by several
				// sections is checked several times.
				List<AlarmType> sensorAlarms = GetSensorOutstandingAlarms(sensor.Id);
				List<AlarmType> ctrlAlarms = GetControllerOutstandingAlarms(sensor.ControllerId);

				// Example: sensor alarms [LaserTempWarning] with no controller alarms keep the
				// zone online; [LaserTempWarning, SomeOther] or any controller alarm make it
				// offline.
				if (ctrlAlarms.Count > 0 || (sensorAlarms.Count > 0 && !AllLaserTempWarning(sensorAlarms)))
					return false;
			}

			return true;
		}

		// ============================================
		private bool AllLaserTempWarning(List<AlarmType> outstandingSensorAlarms)
		{
			// An empty list returns true, but IsZoneOnline calls this only after checking that the
			// list is not empty.
			foreach (AlarmType alarm in outstandingSensorAlarms)
			{
				if (alarm != AlarmType.LaserTempWarning)
					return false;
			}

			return true;
		}
		
        // ============================================
		internal void AcknowledgeAlarm(long alarmId)
		{
			if (HasLicenceError || !ConnectedToServer)
				return;

			// The remark text is fixed; PrepareTransferData must run before Data is read for the
			// message payload.
			AlarmAckPropertyTransfer ackData = new AlarmAckPropertyTransfer();
			ackData.AckId = alarmId;
			ackData.AckRemarks = "SDK Acknowledged";
			ackData.PrepareTransferData();

			// Posted without waiting for a reply; the caller gets no result and no failure report.
			messageExchange.PostMessage(
				new Cams3ClientMessage(0, (uint) MessageType.SingleAlarmAck, ackData.Data));
		}
		
        // ============================================
		internal void FailoverToPartner()
		{
			if (HasLicenceError || !ConnectedToServer)
				return;

			// This request carries no payload, only the message type.
			messageExchange.PostMessage(
				new Cams3ClientMessage(0, (uint)MessageType.ForceFailoverToPartner));
		}

		// ============================================
		internal void AcknowledgeEvent(long eventId)
		{
			if (HasLicenceError || !ConnectedToServer)
				return;

			AlarmAckPropertyTransfer ackData = new AlarmAckPropertyTransfer();
			ackData.AckId = eventId;
			ackData.AckRemarks = "SDK Acknowledged";
			ackData.PrepareTransferData();

			// Built the same way as AcknowledgeAlarm, but sent as ClientEventAcknowledge.
			messageExchange.PostMessage(
				new Cams3ClientMessage(0, (uint) MessageType.ClientEventAcknowledge, ackData.Data));
		}

		// ============================================
		internal void GetIsolations()
		{
			if (HasLicenceError || !ConnectedToServer)
				return;

			// Replays the cached objects with fromServer false. In those handlers the prior flag
			// is then false, so an event fires only for objects that currently have active
			// isolations, and the cache is not overwritten.
			foreach (ZoneData zone in isolatedZonesById.Values)
			{
				OnZoneInfoUpdate(zone, false);
			}

			foreach (SensorData sensor in isolatedSensorsById.Values)
			{
				OnSensorUpdated(sensor, false);
			}

			foreach (CtrlData ctrl in isolatedCtrlsById.Values)
			{
				OnControllerInfoUpdate(ctrl, false);
			}
		}

		// ================================================
		internal void IsolateZone(int zoneId, bool isolate)
		{
			// Not gated on licence or connection state; the request is posted whatever the current
			// state is.
			Guid requestingClient = sdkClient.ClientId;

			// Four records for the same zone that differ only in ActionToIsolate (AlarmProcessing,
			// Events, AuraSensitivity, ControllerADC); all become IsolatedManually when isolate is
			// true and NotIsolated when it is false.
			IsolationPropertyTransfer siteIso = new IsolationPropertyTransfer();
			siteIso.InputIsolation = false;
			siteIso.ActionToIsolate = ActionToIsolate.AlarmProcessing;
			siteIso.IsolationObjectId = zoneId;
			siteIso.IsolationStatus = (isolate) ? IsolationStatus.IsolatedManually : IsolationStatus.NotIsolated;
			siteIso.IsolationType = IsolationObjectType.Zone;
			siteIso.RequestingClient = requestingClient;
			siteIso.PrepareTransferData();

			IsolationPropertyTransfer serverIso = new IsolationPropertyTransfer();
			serverIso.InputIsolation = false;
			serverIso.ActionToIsolate = ActionToIsolate.Events;
			serverIso.IsolationObjectId = zoneId;
			serverIso.IsolationStatus = (isolate) ? IsolationStatus.IsolatedManually : IsolationStatus.NotIsolated;
			serverIso.IsolationType = IsolationObjectType.Zone;
			serverIso.RequestingClient = requestingClient;
			serverIso.PrepareTransferData();

			IsolationPropertyTransfer auraIso = new IsolationPropertyTransfer();
			auraIso.InputIsolation = false;
			auraIso.ActionToIsolate = ActionToIsolate.AuraSensitivity;
			auraIso.IsolationObjectId = zoneId;
			auraIso.IsolationStatus = (isolate) ? IsolationStatus.IsolatedManually : IsolationStatus.NotIsolated;
			auraIso.IsolationType = IsolationObjectType.Zone;
			auraIso.RequestingClient = requestingClient;
			auraIso.PrepareTransferData();

			IsolationPropertyTransfer adcIso = new IsolationPropertyTransfer();
			adcIso.InputIsolation = false;
			adcIso.ActionToIsolate = ActionToIsolate.ControllerADC;
			adcIso.IsolationObjectId = zoneId;
			adcIso.IsolationStatus = (isolate) ? IsolationStatus.IsolatedManually : IsolationStatus.NotIsolated;
			adcIso.IsolationType = IsolationObjectType.Zone;
			adcIso.RequestingClient = requestingClient;
			adcIso.PrepareTransferData();

			// Each record's Data is read only after its PrepareTransferData call; all four go to
			// the server in one IsolateIndividual message.
			IsolationsPropertyTransfer isoList = new IsolationsPropertyTransfer();
			isoList.Add(siteIso.Data);
			isoList.Add(serverIso.Data);
			isoList.Add(auraIso.Data);
			isoList.Add(adcIso.Data);

			messageExchange.PostMessage(
				new Cams3ClientMessage(0, (uint) MessageType.IsolateIndividual, isoList.Data));
		}

		// ============================================
		internal SdkCtrlData GetController(int ctrlId)
		{
			if (HasLicenceError || !ConnectedToServer)
				return null;

			// Request id 0 is used for module calls throughout this class; an unknown id gives
			// null, which is returned as null rather than wrapped.
			CtrlData ctrlData = sdkClient.ControllersModule.GetCtrlDataById(0, ctrlId);

			if (ctrlData != null)
				return new SdkCtrlData(ctrlData);

			return null;
		}

		// ============================================
		internal List<SdkCtrlData> GetControllers()
		{
			if (HasLicenceError || !ConnectedToServer)
				return null;

			List<SdkCtrlData> outputList = new List<SdkCtrlData>();

			// When connected, this returns an empty list if there are no controllers; null comes
			// only from the gate above.
			List<CtrlData> ctrlList = sdkClient.ControllersModule.GetControllerList(0);
			foreach (CtrlData ctrl in ctrlList)
			{
				outputList.Add(new SdkCtrlData(ctrl));
			}

			return outputList;
		}

		// ============================================
		internal SdkSensorData GetSensor(int sensorId)
		{
			if (HasLicenceError || !ConnectedToServer)
				return null;

			// The raw SensorData is wrapped in a new SdkSensorData on each call.
			SensorData sensorData = sdkClient.ControllersModule.GetSensor(0, sensorId);

			if (sensorData != null)
				return new SdkSensorData(sensorData);

			return null;
		}

		// ============================================
		internal List<SdkSensorData> GetSensors()
		{
			if (HasLicenceError || !ConnectedToServer)
				return null;

			List<SdkSensorData> outputList = new List<SdkSensorData>();

			List<SensorData> sensors = sdkClient.ControllersModule.GetSensors(0);
			foreach (SensorData sensor in sensors)
			{
				outputList.Add(new SdkSensorData(sensor));
			}

			return outputList;
		}

		// ============================================
		internal SdkZoneData GetZone(int zoneId)
		{
			if (HasLicenceError || !ConnectedToServer)
				return null;

			// The zone is read from ZonesModule, not from the zonesById cache.
			ZoneData zoneData = sdkClient.ZonesModule.GetZone(0, zoneId);

			if (zoneData != null)
				return new SdkZoneData(zoneData);

			return null;
		}

		// ============================================
		internal List<SdkZoneData> GetZones()
		{
			if (HasLicenceError || !ConnectedToServer)
				return null;

			List<SdkZoneData> outputList = new List<SdkZoneData>();

			// Every zone is queried fresh from the module and wrapped; the internal caches are not
			// used.
			List<ZoneData> zones = sdkClient.ZonesModule.GetAllZones();
			foreach (ZoneData zone in zones)
			{
				outputList.Add(new SdkZoneData(zone));
			}

			return outputList;
		}

        // ============================================
        internal void GetRedundancyStatus()
        {
            // Not gated, and nothing is returned here; callers see redundancy state only through
            // the redundancy events raised by RedudancyStateChanged.
            messageExchange.PostMessage(
                new Cams3ClientMessage(0, RedundancyStatusRequestMessage));
        }

		// ============================================
		internal bool GetAutoAckStatus()
		{
			if (HasLicenceError || !ConnectedToServer)
				return false;

			// Answered directly by AlarmsModule rather than from currentAutoAckMode.
			int reqId = 0;
			return sdkClient.AlarmsModule.GetAutoAckState(reqId);
		}

		// ===================================
		internal void SetAutoAckStatus(bool autoAckOn, int delay, bool ackSensorAlarms, bool ackSystemAlarms)
		{
			// Delay is clamped to at least 1, so 0 or -5 is sent as 1; there is no upper bound.
			if (delay < 1)
				delay = 1;

			AutoAckPropertyTransfer autoAckSettings = new AutoAckPropertyTransfer();
			autoAckSettings.Enabled = autoAckOn;
			autoAckSettings.Delay = delay;
			autoAckSettings.AckSensorAlarms = ackSensorAlarms;
			autoAckSettings.AckSystemAlarms = ackSystemAlarms;
			autoAckSettings.PrepareTransferData();

			// Not gated; the payload is TransferData, filled by PrepareTransferData above.
			messageExchange.PostMessage(
				new Cams3ClientMessage(0, (uint)MessageType.AutoAckSet, autoAckSettings.TransferData));
		}
		#endregion

		#region Private methods
		// =================================================
		private bool ReadLocalSettings(CamsXmlFile configHelper)
		{
			// Each setting is parsed in its own try, so one bad value falls back to its default
			// without affecting the others. Enum.Parse is case-sensitive here and also accepts
			// numeric strings; an unknown name such as "xyz" for measurement_units becomes Meters.
			try
			{
				// This read sits outside the inner try, so an exception here returns false and
				// skips reading the two settings below.
				string unitsString = configHelper.GetProperty<string>(
					"client_executable",
					"measurement_units",
					MeasurementUnits.Meters.ToString());

				try
				{
					measurementUnits = (MeasurementUnits) Enum.Parse(typeof(MeasurementUnits), unitsString);
				}
				catch (Exception)
				{
					measurementUnits = MeasurementUnits.Meters;
				}

				try
				{
					string ptString = configHelper.GetProperty<string>(
						"client_executable",
						"coord_type",
						ProjectionType.LatLong.ToString());

					projectionType = (ProjectionType) Enum.Parse(typeof(ProjectionType), ptString);
				}
				catch (Exception)
				{
					projectionType = ProjectionType.LatLong;
				}

				try
				{
					string ecString = configHelper.GetProperty<string>(
						"client_executable",
						"coord_format",
						LatLongFormat.DecimalDegrees.ToString());

					// coord_format means different things depending on the projection: a
					// LatLongFormat name for LatLong, otherwise an EllipsoidId name handed to the
					// converter.
					if (projectionType == ProjectionType.LatLong)
					{
						latLongFormat = (LatLongFormat) Enum.Parse(typeof(LatLongFormat), ecString);
					}
					else
					{
						EllipsoidId ecEllipsoidId = (EllipsoidId) Enum.Parse(typeof(EllipsoidId), ecString);
						GeoConverter.SetReferenceEllipsoid(ecEllipsoidId);
					}
				}
				catch (Exception)
				{
					// Any failure here also resets projectionType, so a non-LatLong projection
					// with an unparsable ellipsoid falls back to LatLong with DecimalDegrees.
					projectionType = ProjectionType.LatLong;
					latLongFormat = LatLongFormat.DecimalDegrees;
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		// =================================================
		public void OrderedDataInit(int serverId)
		{
			// serverId is not used; completion is reported for id 0 before the ready flag is set,
			// so ConnectedToServer becomes true only from this point on.
			sdkClient.FinishedOrderedInit(0, this);
			finishedOrderedInit = true;

			if (!HasLicenceError)
			{
				buildZonesDictionary();
				// The zone cache is rebuilt and the statuses are cleared before the connected
				// event, so GetZoneStatus reports Offline for every zone until a recompute, and
				// the next recompute reports each zone it touches as new.
				ResetZonesStatus();

				if (OnConnectionStatusEvent != null)
					OnConnectionStatusEvent(this, new ConnectionStatusChangedEventArgs(true));

				// The Ex event is raised only when the licence message carried a server name.
				if (!String.IsNullOrEmpty(serverName) && OnConnectionStatusExEvent != null)
					OnConnectionStatusExEvent(this, new ConnectionStatusChangedExEventArgs(true, serverName));
			}
		}

		// ==================================
		private void buildZonesDictionary()
		{
			// zonesById is locked because message handlers also read and replace entries in it;
			// the cache is rebuilt from the module, and Add throws if the module returns two zones
			// with the same id.
			lock (zonesById)
			{
				zonesById.Clear();

				List<ZoneData> zones = sdkClient.ZonesModule.GetAllZones();
				foreach (ZoneData zone in zones)
				{
					zonesById.Add(zone.Id, zone);
				}
			}
		}

		// ============================================
		private void SubscribeToMessages()
		{
			try
			{
				// Each type subscribed here needs a matching case in MessageReceiveHandler; an
				// exception logs the error and skips the remaining subscriptions.
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ClientLicenceMessage);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ConnectionStatusMessage);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ControllerStatusMessage);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.LicenceError);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ServerLicenceError);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.TrialLicenceReminder);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ServerMode_Set);
				messageExchange.SubscribeToMessage(this, AutoAckStatusMessage);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.OutstandingAlarmsList);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.EventDataMessage);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.NewClientEvent);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ClientEventUpdate);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ClientEventsUpdate);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.NewZoneAlarmMessage);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.NewSensorAlarmMessage);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.NewSystemAlarmMessage);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.NewExternalAlarmMessage);
				messageExchange.SubscribeToMessage(this, SystemAlarmMessageEx);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.AlarmAckMessage);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.AlarmAckMultiple);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ResetSystemAlarms);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ResetSensorAlarms);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ResetZoneAlarms);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ZoneInfoUpdate);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ZoneInfoChange);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.SensorInfoChange);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ControllerInfoUpdate);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.ControllerInfoChange);
				messageExchange.SubscribeToMessage(this, (uint) MessageType.RedunancyStatusMessage);
			}
			catch (Exception ex)
			{
				ClientLogger.Instance.Log("Client_C0211_ExceptionInClient", MessageSeverity.Major, LogCategory.System, "MainForm.SubscribeToMessages", ex.Message, ex.StackTrace);
			}
		}

		// =================================================
		public void MessageReceiveHandler(object message)
		{
			// Every delivered message is cast to Cams3ClientMessage and its payload to the type
			// expected for its id; ids with no case are ignored.
			Cams3ClientMessage cams3Message = (Cams3ClientMessage) message;

			switch (cams3Message.MessageType)
			{
				case (uint) MessageType.ClientLicenceMessage:
					OnConnectedToServer(cams3Message.Message);
					break;

				case (uint) MessageType.LicenceError:
					OnClientLicenceError((PropertyTransfer) cams3Message.Message);
					break;

				case (uint) MessageType.ServerLicenceError:
					OnServerLicenceError((PropertyTransfer) cams3Message.Message);
					break;

				case (uint) MessageType.TrialLicenceReminder:
					OnTrialLicenceReminder((TrialLicenceData) cams3Message.Message);
					break;

				case (uint) MessageType.ControllerStatusMessage:
					OnCtrlConnectionStatusChanged((CtrlData) cams3Message.Message);
					break;

				case AutoAckStatusMessage:
					OnAutoAckMode((PropertyTransfer) cams3Message.Message);
					break;

				case (uint) MessageType.ServerMode_Set:
					OnServerMode((PropertyTransfer) cams3Message.Message);
					break;
					
				case (uint) MessageType.ConnectionStatusMessage:
					OnConnectionStatus((bool) cams3Message.Message);
					break;

				case (uint) MessageType.OutstandingAlarmsList:
					// Lists pushed by the server are passed with false and raise nothing; only
					// GetOutstandingAlarms replays with true.
					OnAlarmList((List<AlarmData>) cams3Message.Message, false);
					break;

				case (uint) MessageType.NewZoneAlarmMessage:
					OnZoneAlarm((ZoneAlarmData) cams3Message.Message);
					break;

				case (uint) MessageType.NewSensorAlarmMessage:
					OnSensorAlarm((SensorAlarmData) cams3Message.Message);
					break;

				case (uint) MessageType.NewSystemAlarmMessage:
				// The standard system alarm message and the raw id constant go to the same
				// handler.
				case SystemAlarmMessageEx:
					OnSystemAlarm((AlarmData) cams3Message.Message);
					break;

				case (uint) MessageType.NewExternalAlarmMessage:
					OnExternalAlarm((ExternalAlarmData) cams3Message.Message);
					break;

				case (uint) MessageType.AlarmAckMessage:
					OnAlarmAcknowledged((AlarmAcknowledgedData) cams3Message.Message);
					break;

				case (uint) MessageType.AlarmAckMultiple:
					OnMultipleAlarmAck((List<AlarmAcknowledgedData>) cams3Message.Message);
					break;

				case (uint) MessageType.ResetSystemAlarms:
					OnSystemAlarmsReset((List<AlarmData>) cams3Message.Message);
					break;

				case (uint) MessageType.ResetSensorAlarms:
					OnSensorAlarmsReset((List<SensorAlarmData>) cams3Message.Message);
					break;

				case (uint) MessageType.ResetZoneAlarms:
					OnZoneAlarmsReset((List<ZoneAlarmData>) cams3Message.Message);
					break;

				case (uint) MessageType.ZoneInfoUpdate:
					OnZonesInfoUpdate((List<ZoneData>) cams3Message.Message);
					break;

				case (uint) MessageType.ZoneInfoChange:
					OnZoneInfoUpdate((ZoneData) cams3Message.Message, true);
					break;

				case (uint) MessageType.SensorInfoChange:
					OnSensorUpdated((SensorData) cams3Message.Message, true);
					break;

				case (uint)MessageType.ControllerInfoUpdate:
					OnControllersInfoUpdate((List<CtrlData>) cams3Message.Message);
					break;

				case (uint) MessageType.ControllerInfoChange:
					OnControllerInfoUpdate((CtrlData) cams3Message.Message, true);
					break;

				case (uint)MessageType.RedunancyStatusMessage:
					RedudancyStateChanged((PropertyTransfer) cams3Message.Message);
					break;

				case (uint) MessageType.EventDataMessage:
					OnEventsInfo((List<ClientEventData>) cams3Message.Message, false);
					break;

				case (uint) MessageType.NewClientEvent:
					OnEvent((ClientEventData) cams3Message.Message);
					break;

				case (uint) MessageType.ClientEventUpdate:
					OnEventUpdate((ClientEventData) cams3Message.Message);
					break;

				case (uint) MessageType.ClientEventsUpdate:
					OnEventsUpdate((List<ClientEventData>) cams3Message.Message);
					break;
			}
		}

		// ============================================
		private void OnConnectedToServer(object message)
		{	
			// The payload becomes the server name only when its type is exactly String; otherwise
			// the previous name is kept.
			if (message != null && message.GetType() == typeof(String))
			{
				serverName = (String) message;
			}

			// Licences are requested again, module init state is reset, and ordered init is
			// started; that sequence is what later calls OrderedDataInit.
			sdkClient.GetServerAndClientLicence(null, null);
			sdkClient.ResetModulesThatHaveFinishedInitialization();
			sdkClient.StartOrderedDataInit();
		}

		// =================================================
		private void OnConnectionStatus(bool connected)
		{
			// Repeated reports of the same state are ignored. Coming up only sets the flag,
			// because the connected event is raised later from OrderedDataInit.
			if (connectedToServer == connected)
				return;

			connectedToServer = connected;
			if (!connectedToServer)
			{
				// Clearing this makes ConnectedToServer false until the next ordered init
				// completes.
				finishedOrderedInit = false;

				if (!HasLicenceError)
				{
					if (OnConnectionStatusEvent != null)
						OnConnectionStatusEvent(this, new ConnectionStatusChangedEventArgs(false));

					if (!String.IsNullOrEmpty(serverName) && OnConnectionStatusExEvent != null)
						OnConnectionStatusExEvent(this, new ConnectionStatusChangedExEventArgs(false, serverName));
				}
			}
		}
		
		// =================================================
		private void OnClientLicenceError(PropertyTransfer propertyTransfer)
		{
			// The flag is set before any parsing, so the client is in the error state even if the
			// payload cannot be read; the generic message stays when the reason cannot be parsed
			// or is not handled below.
			HasLicenceError = true;
			LicenceErrorMessage = "Unknown Licence Error";

			try
			{
				ErrorPropertyTransfer licError = new ErrorPropertyTransfer();
			
				if (licError.ReadTransferData(propertyTransfer))
				{
					// Reason is parsed as an enum name; an unknown name throws into the empty
					// catch, and the licence event is still raised below.
					ClientLicenceStatus error = (ClientLicenceStatus) Enum.Parse(typeof(ClientLicenceStatus), licError.Reason);

					// Each handled status is looked up by its own enum value; any status not
					// listed keeps the generic message.
					switch (error)
					{
						case ClientLicenceStatus.NotLicensed:
							LicenceErrorMessage = resourceManager.EnumToConstName(ClientLicenceStatus.NotLicensed);
							break;

						case ClientLicenceStatus.TrialExpired:
							LicenceErrorMessage = resourceManager.EnumToConstName(ClientLicenceStatus.TrialExpired);
							break;

						case ClientLicenceStatus.RegistrationMissing:
							LicenceErrorMessage = resourceManager.EnumToConstName(ClientLicenceStatus.RegistrationMissing);
							break;

						case ClientLicenceStatus.ConnectionLost:
							LicenceErrorMessage = resourceManager.EnumToConstName(ClientLicenceStatus.ConnectionLost);
							break;

						case ClientLicenceStatus.Unknown:
							LicenceErrorMessage = resourceManager.EnumToConstName(ClientLicenceStatus.Unknown);
							break;
                                                                                 
						case ClientLicenceStatus.LicenceNotPresent:
							LicenceErrorMessage = resourceManager.EnumToConstName(ClientLicenceStatus.LicenceNotPresent);
							break;                                               
					}
				}
			}
			catch
			{
			}

			if (OnLicenceErrorEvent != null)
				OnLicenceErrorEvent(this, new LicenceErrorEventArgs(LicenceErrorMessage));
		}

        // =================================================
        private void RedudancyStateChanged(PropertyTransfer message)
        {
            RedundancyStatePropertyTransfer redundancyProp = new RedundancyStatePropertyTransfer();

            // A payload that cannot be read raises neither redundancy event.
            if (!redundancyProp.ReadTransferData(message))
                return;

            if (OnRedudancyStateChanged != null)
                OnRedudancyStateChanged(redundancyProp.QuorumType, redundancyProp.QuorumState, redundancyProp.QuorumRole, redundancyProp.ConnectedToPartner);
            if (OnRedudancyStateChangedBasic != null)
                OnRedudancyStateChangedBasic((int)redundancyProp.QuorumType, (int)redundancyProp.QuorumState, (int)redundancyProp.QuorumRole, redundancyProp.ConnectedToPartner);
        }

		private void OnServerLicenceError(PropertyTransfer propertyTransfer)
		{
			HasLicenceError = true;
			LicenceErrorMessage = "Unknown Licence Error";

			try
			{
				ErrorPropertyTransfer licError = new ErrorPropertyTransfer();
			
				if (licError.ReadTransferData(propertyTransfer))
				{
					// The server variant handles four statuses; any other value keeps the generic
					// message.
					ServerLicenceStatus error = (ServerLicenceStatus) Enum.Parse(typeof(ServerLicenceStatus), licError.Reason);

					switch (error)
					{
						case ServerLicenceStatus.NotLicensed:
							LicenceErrorMessage = resourceManager.EnumToConstName(ServerLicenceStatus.NotLicensed);
							break;

						case ServerLicenceStatus.TrialExpired:
							LicenceErrorMessage = resourceManager.EnumToConstName(ServerLicenceStatus.TrialExpired);
							break;

						case ServerLicenceStatus.RegistrationMissing:
							LicenceErrorMessage = resourceManager.EnumToConstName(ServerLicenceStatus.RegistrationMissing);
							break;

						case ServerLicenceStatus.ConnectionLost:
							LicenceErrorMessage = resourceManager.EnumToConstName(ServerLicenceStatus.ConnectionLost);
							break;
					}
				}
			}
			catch
			{
			}

			if (OnLicenceErrorEvent != null)
				OnLicenceErrorEvent(this, new LicenceErrorEventArgs(LicenceErrorMessage));
		}

		// =================================================
		private void OnTrialLicenceReminder(TrialLicenceData trialData)
		{
			// The server and client trial flags and expiry dates are forwarded together in one
			// event.
			if (!HasLicenceError && OnTrialLicenceReminderEvent != null)
				OnTrialLicenceReminderEvent(this, new TrialLicenceReminderEventArgs(trialData.ServerTrial, trialData.ServerTrialExpiryDate, trialData.ClientTrial, trialData.ClientTrialExpiryDate));
		}

		// =================================================
		private void OnCtrlConnectionStatusChanged(CtrlData ctrl)
		{	
			// Zone status is recomputed only inside this block, so without an OnCtrlStatusEvent
			// subscriber, controller status changes do not refresh zoneStatusById.
			if (!HasLicenceError && OnCtrlStatusEvent != null)
			{
				OnCtrlStatusEvent(this, new CtrlAddedEventArgs(ctrl));

				List<int> sensorIdsForCheck = new List<int>();				
				// Every sensor on the controller, across all channels, becomes a candidate; any
				// zone with a section on one of them is recomputed.
				foreach (SensorData sensor in ctrl.SensorsByChannel.Values)
				{
					sensorIdsForCheck.Add(sensor.Id);
				}
				CalculateZonesStatus(sensorIdsForCheck);
			}
		}
		
		// =================================================
		private void OnAutoAckMode(PropertyTransfer propertyTrans)
		{
			AutoAckPropertyTransfer autoAckProp = new AutoAckPropertyTransfer();
			if (!autoAckProp.ReadTransferData(propertyTrans))
				return;

			// Only a change of Enabled raises the event; a change to the delay or scope alone does
			// not.
			if (currentAutoAckMode == autoAckProp.Enabled)
				return;
				
			currentAutoAckMode = autoAckProp.Enabled;

			if (OnAutoAckModeEvent != null)
				OnAutoAckModeEvent(this, new AutoAckEventArgs(currentAutoAckMode, autoAckProp.Delay, autoAckProp.AckSensorAlarms, autoAckProp.AckSystemAlarms));
		}

		// ============================================
		private void OnServerMode(PropertyTransfer modeTrans)
		{	
			try
			{
				ServerModePropertyTransfer serverMode = new ServerModePropertyTransfer();
				if (serverMode.ReadTransferData(modeTrans))
				{
					// Edit mode is reported as any mode other than HistoryMode; exceptions while
					// reading the payload are swallowed.
					if (currentServerMode != serverMode.ServerMode)
					{
						currentServerMode = serverMode.ServerMode;

						if (!HasLicenceError && OnEditModeEvent != null)
							OnEditModeEvent(this, new EditModeEventArgs(currentServerMode != ServerMode.HistoryMode));
					}
				}
			}
			catch {}
		}

		// ============================================
		private void OnAlarmList(List<AlarmData> alarms, bool fireAlarms)
		{
			// With false nothing is raised. Otherwise the alarm kinds are tested in the order
			// zone, sensor, system, external, and an alarm matching none is skipped.
			if (!fireAlarms)
				return;
				
			foreach (AlarmData alarm in alarms)
			{
				if (alarm.IsZoneAlarm)
					OnZoneAlarm((ZoneAlarmData) alarm);
				else if (alarm.IsSensorAlarm)
					OnSensorAlarm((SensorAlarmData) alarm);
				else if (alarm.IsSystemAlarm)
					OnSystemAlarm(alarm);
				else if (alarm.IsExternalAlarm)
					OnExternalAlarm((ExternalAlarmData) alarm);
			}
		}

		// ============================================
		private void OnEventsInfo(List<ClientEventData> eventList, bool fireEvents)
		{
			if (!fireEvents)
				return;
				
			foreach (ClientEventData alarm in eventList)
			{
				OnEvent(alarm);
			}
		}

		// ============================================
		private void OnEvent(ClientEventData eventData)
		{
			if (!HasLicenceError && OnEventDataEvent != null)
				OnEventDataEvent(this, new EventDataEventArgs(eventData));
		}

		// ============================================
		private void OnEventUpdate(ClientEventData eventData)
		{
			if (!HasLicenceError && OnEventUpdateEvent != null)
				OnEventUpdateEvent(this, new EventDataEventArgs(eventData));
		}

		// ============================================
		private void OnEventsUpdate(List<ClientEventData> updatedEvents)
		{
			foreach (ClientEventData eventData in updatedEvents)
			{
				OnEventUpdate(eventData);
			}
		}

		// ============================================
		private void OnZoneAlarm(ZoneAlarmData zoneAlarmData)
		{
			if (!HasLicenceError && OnZoneAlarmEvent != null)
				OnZoneAlarmEvent(this, new ZoneAlarmEventArgs(zoneAlarmData));
		}

		// ============================================
		private void OnSensorAlarm(SensorAlarmData sensorAlarmData)
		{				
			if (!HasLicenceError && OnSensorAlarmEvent != null)
			{	
				OnSensorAlarmEvent(this, new SensorAlarmEventArgs(sensorAlarmData));

				List<int> sensorIdsForCheck;
				// For a multi-sensor alarm the alarm's own id list is passed on;
				// CalculateZonesStatus only reads it.
				if (sensorAlarmData.IsMultiSensor)
				{
					sensorIdsForCheck = sensorAlarmData.MultiSensorIds;
				}
				else
				{
					sensorIdsForCheck = new List<int>();
					sensorIdsForCheck.Add(sensorAlarmData.SensorId);
				}

				CalculateZonesStatus(sensorIdsForCheck);
			}	
		}		
		
		// ============================================
		private void OnSystemAlarm(AlarmData alarmData)
		{
			if (!HasLicenceError && OnSystemAlarmEvent != null)	
			{
				OnSystemAlarmEvent(this, new SystemAlarmEventArgs(alarmData));

				// An unknown controller leaves the list empty, so no zone matches and no status
				// event is raised.
				CtrlData ctrl = sdkClient.ControllersModule.GetCtrlDataById(0, alarmData.CtrlId);
				List<int> sensorIdsForCheck = new List<int>();
				if (ctrl != null)
				foreach (SensorData sensorData in ctrl.SensorsByChannel.Values)
				{
					sensorIdsForCheck.Add(sensorData.Id);
				}

				CalculateZonesStatus(sensorIdsForCheck);
			}
		}		
		
		// ============================================
		private void OnExternalAlarm(ExternalAlarmData externalAlarmData)
		{
			if (!HasLicenceError && OnExternalAlarmEvent != null)
				OnExternalAlarmEvent(this, new ExternalAlarmEventArgs(externalAlarmData));
		}

		// ============================================
		private void OnAlarmAcknowledged(AlarmAcknowledgedData ackData)
		{
			if (!HasLicenceError && OnAlarmAcknowledgedEvent != null)
				OnAlarmAcknowledgedEvent(this, new AlarmAcknowledgedEventArgs(ackData));
		}

		// ============================================
		private void OnMultipleAlarmAck(List<AlarmAcknowledgedData> ackList)
		{
			foreach (AlarmAcknowledgedData ackData in ackList)
			{
				OnAlarmAcknowledged(ackData);
			}
		}
		
		// ============================================
		private void OnSystemAlarmsReset(List<AlarmData> alarmsToReset)
		{
			if (!HasLicenceError && OnSystemAlarmResetEvent != null)	
			{
				OnSystemAlarmResetEvent(this, new SystemAlarmResetEventArgs(alarmsToReset));

				// Status is recomputed once per reset alarm, so two alarms on the same controller
				// recompute the same zones twice.
				foreach (AlarmData alarmData in alarmsToReset)
				{
					CtrlData ctrl = sdkClient.ControllersModule.GetCtrlDataById(0, alarmData.CtrlId);
					List<int> sensorIdsForCheck = new List<int>();
					foreach (SensorData sensorData in ctrl.SensorsByChannel.Values)
					{
						sensorIdsForCheck.Add(sensorData.Id);
					}

					CalculateZonesStatus(sensorIdsForCheck);
				}
			}
		}	
		
		// ============================================
		private void OnSensorAlarmsReset(List<SensorAlarmData> alarmsToReset)
		{
			if (!HasLicenceError && OnSensorAlarmResetEvent != null)	
			{
				OnSensorAlarmResetEvent(this, new SensorAlarmResetEventArgs(alarmsToReset));

				foreach (SensorAlarmData alarmData in alarmsToReset)
				{
					List<int> sensorIdsForCheck;
					if (alarmData.IsMultiSensor)
					{
						sensorIdsForCheck = alarmData.MultiSensorIds;
					}
					else
					{
						sensorIdsForCheck = new List<int>();
						sensorIdsForCheck.Add(alarmData.SensorId);
					}	

					CalculateZonesStatus(sensorIdsForCheck);
				}
			}
		}

		// ============================================
		private void OnZoneAlarmsReset(List<ZoneAlarmData> alarmsToReset)
		{
			// Zone alarm resets raise the event but do not trigger a zone status recompute.
			if (!HasLicenceError && OnZoneAlarmResetEvent != null)
				OnZoneAlarmResetEvent(this, new ZoneAlarmResetEventArgs(alarmsToReset));
		}

		// ============================================
		private void OnZonesInfoUpdate(List<ZoneData> updatedZoneList)
		{
			// The bulk update overwrites cached zones without raising isolation events, then
			// rebuilds zonesById from the module rather than from this list.
			foreach (ZoneData zone in updatedZoneList)
			{
				if (isolatedZonesById.ContainsKey(zone.Id))
					isolatedZonesById[zone.Id] = zone;
				else
					isolatedZonesById.Add(zone.Id, zone);
			}

			buildZonesDictionary();
		}

		// ============================================
		private void OnZoneInfoUpdate(ZoneData zone, bool fromServer)
		{
			// prior stays false when the zone is new or fromServer is false. Example: cached zone
			// isolated and the server sends it not isolated gives prior true, new false, and an
			// event with false; a new zone with no isolation raises nothing.
			bool priorHasActiveIsolation = false;
			if (!isolatedZonesById.ContainsKey(zone.Id))
				isolatedZonesById.Add(zone.Id, zone);
			else
			{
				priorHasActiveIsolation = fromServer && isolatedZonesById[zone.Id].IsoSettings.HasActiveIsolations();
				if (fromServer)
					isolatedZonesById[zone.Id] = zone;
			}

			bool newHasActiveIsolation = zone.IsoSettings.HasActiveIsolations();
			if (newHasActiveIsolation != priorHasActiveIsolation)
			{
				if (OnZoneIsolationEvent != null)
					OnZoneIsolationEvent(this, new IsolationEventArgs(zone.Id, zone.Name, newHasActiveIsolation));
                
      			if (OnZoneIsolationEventEx != null)
					OnZoneIsolationEventEx(this, new IsolationEventArgsEx(zone.Id, zone.Name, newHasActiveIsolation, zone.IsoSettings.Config));
			}

			// zonesById is updated even on replays, so the status calculation uses the latest
			// section layout.
			lock (zonesById)
			{
				if (zonesById.ContainsKey(zone.Id))
					zonesById[zone.Id] = zone;
				else
					zonesById.Add(zone.Id, zone);
			}
		}

		// ============================================
		private void OnSensorUpdated(SensorData sensor, bool fromServer)
		{
			bool priorHasActiveIsolation = false;
			if (!isolatedSensorsById.ContainsKey(sensor.Id))
				isolatedSensorsById.Add(sensor.Id, sensor);
			else
			{
				// As in the zone handler, the comparison uses the cached sensor before it is
				// replaced by a change from the server.
				priorHasActiveIsolation = fromServer && isolatedSensorsById[sensor.Id].IsoSettings.HasActiveIsolations();
				if (fromServer)
					isolatedSensorsById[sensor.Id] = sensor;
			}

			// Sensor events carry the sensor number and have no Ex variant; sensor changes do not
			// touch zonesById.
			bool newHasActiveIsolation = sensor.IsoSettings.HasActiveIsolations();
			if (newHasActiveIsolation != priorHasActiveIsolation)
			{
				if (OnSensorIsolationEvent != null)
					OnSensorIsolationEvent(this, new IsolationEventArgs(sensor.Id, sensor.Number, sensor.Name, newHasActiveIsolation));
			}
		}
		
		// ============================================
		private void OnControllersInfoUpdate(List<CtrlData> ctrlList)
		{
			// The bulk update also refreshes cached sensors from each controller's channel map,
			// and raises no isolation events.
			foreach (CtrlData ctrl in ctrlList)
			{
				if (isolatedCtrlsById.ContainsKey(ctrl.Id))
					isolatedCtrlsById[ctrl.Id] = ctrl;
				else
					isolatedCtrlsById.Add(ctrl.Id, ctrl);

				foreach (SensorData sensor in ctrl.SensorsByChannel.Values)
				{
					if (isolatedSensorsById.ContainsKey(sensor.Id))
						isolatedSensorsById[sensor.Id] = sensor;
					else
						isolatedSensorsById.Add(sensor.Id, sensor);
				}
			}
		}

		// ============================================
		private void OnControllerInfoUpdate(CtrlData ctrl, bool fromServer)
		{
			bool priorHasActiveIsolation = false;
			if (!isolatedCtrlsById.ContainsKey(ctrl.Id))
				isolatedCtrlsById.Add(ctrl.Id, ctrl);
			else
			{
				// The cached controller is replaced on a change from the server, after the
				// comparison.
				priorHasActiveIsolation = fromServer && isolatedCtrlsById[ctrl.Id].IsoSettings.HasActiveIsolations();
				if (fromServer)
					isolatedCtrlsById[ctrl.Id] = ctrl;
			}

			// The same prior and new comparison as for zones, so a replay raises the event only
			// for controllers that are currently isolated.
			bool newHasActiveIsolation = ctrl.IsoSettings.HasActiveIsolations();
			if (newHasActiveIsolation != priorHasActiveIsolation)
			{
				if (OnCtrlIsolationEvent != null)
					OnCtrlIsolationEvent(this, new IsolationEventArgs(ctrl.Id, ctrl.Name, newHasActiveIsolation));
			}
		}
		#endregion

		#region Zones status
        /// <summary>
        /// Zone definitions used by CalculateZonesStatus, guarded by a lock on this dictionary;
        /// zoneStatusById holds the last computed status and is guarded by its own lock.
        /// </summary>
        private Dictionary<int, ZoneData> zonesById = new Dictionary<int, ZoneData>();
		private Dictionary<int, SdkZoneStatus> zoneStatusById = new Dictionary<int, SdkZoneStatus>();

		#region Methods
		// ======================================
		internal void GetZonesStatus(bool reset)
		{
			// With reset true the cache is cleared first, so every zone that has a section on a
			// known sensor is reported once, for example all three of three such zones.
			if (reset)
				ResetZonesStatus();
	        	
			// Every sensor is a candidate, so every zone with a known sensor is recomputed; this
			// method is not gated on connection.
			List<SensorData> sensors = sdkClient.ControllersModule.GetAllSensors();
			List<int> sensorIdsForCheck = new List<int>();
			foreach (SensorData sensorData in sensors)
			{
				sensorIdsForCheck.Add(sensorData.Id);
			}				
						
			CalculateZonesStatus(sensorIdsForCheck); 
		}

		/// <summary>
		/// Zones that were never computed, or were cleared by a reset, report Offline.
		/// </summary>
		internal SdkZoneStatus GetZoneStatus(int zoneId)
		{
			lock (zoneStatusById)
			{
				if (zoneStatusById.ContainsKey(zoneId))
					return zoneStatusById[zoneId];
			}

			return SdkZoneStatus.Offline;
		}

		// ============================================
		private void CalculateZonesStatus(List<int> sensorIds)
		{
			// The zones are copied under the lock so the loop can call into the module without
			// holding zonesById.
			List<int> zonesToUpdate = new List<int>();
	        
			List<ZoneData> zones;
			lock (zonesById)
				zones = new List<ZoneData>(zonesById.Values);
			foreach (ZoneData zone in zones)
			{	        
				if (!ZoneContainsAnySensor(zone, sensorIds))
					continue;

				// Each section adds 0, 0.5 or 1, and a sensor that cannot be found adds 0.
				// Example: four sections at 1, 0.5, 0 and 0 sum to 1.5, giving Partial; four at 1
				// sum to 4, giving Offline.
				double sensorSectionsInAlarm = 0;					
				foreach (SensorSection section in zone.SensorSections)
				{
					// Any controller connection loss should be treated the same as all sensors in alarm
					SensorData sensor = sdkClient.ControllersModule.GetSensor(0, section.SensorId);

					if (sensor != null)
						sensorSectionsInAlarm += GetSensorSectionAlarmLevel(sensor.Ctrl, sensor, section);
				}
				// Half levels keep a zone Partial: two sections at 0.5 each sum to 1.0, which does
				// not equal the count of 2.
				if (sensorSectionsInAlarm == zone.SensorSections.Count)
					SetZoneStatus(zone.Id, SdkZoneStatus.Offline, ref zonesToUpdate);		
				else if (sensorSectionsInAlarm > 0)
					SetZoneStatus(zone.Id, SdkZoneStatus.Partial, ref zonesToUpdate);	
				else
					SetZoneStatus(zone.Id, SdkZoneStatus.Online, ref zonesToUpdate);	
			}		

			// Events are raised after all zones are processed, each with the status currently
			// cached for that zone.
			if (OnZoneStatusUpdateEvent != null)
			{
				foreach (int zoneId in zonesToUpdate)
				{
					bool found = false;
					SdkZoneStatus prop;
					lock (zoneStatusById)
						found = zoneStatusById.TryGetValue(zoneId, out prop);
						
					if (found)
						OnZoneStatusUpdateEvent(this, new ZoneStatusEventArgs(zoneId, prop));
				}
			}
		}
		
		// ============================================
		private bool ZoneContainsAnySensor(ZoneData zone, List<int> sensorIds)
		{		
			// Returns false for a zone with no sections or for an empty id list.
			foreach (SensorSection section in zone.SensorSections)
			{
				if (sensorIds.Contains(section.SensorId))
					return true;
			}
			 
			return false;
		}

		// ============================================
		private double GetSensorSectionAlarmLevel(CtrlData ctrl, SensorData sensor, SensorSection section)
		{
			// For non-Aura controllers any fibre break puts the whole section in alarm. For Aura
			// controllers the break position decides: with a section from 100 to 200, a break at
			// 50 gives 1, at 150 gives 0.5, and at 200 or 250 gives 0; no OTDR data gives 0.
			if (!ctrl.IsAura)
			{
				if (!ctrl.Connected || ctrl.SystemAlarm.HasActiveHighPriorityAlarm() || sensor.SensorAlarm.HasActiveHighPriorityAlarm() || sensor.SensorAlarm.HasActiveFibreBreak())
					return 1;
			}
			else
			{
				if (!ctrl.Connected || ctrl.SystemAlarm.HasActiveHighPriorityAlarm() || sensor.SensorAlarm.HasActiveHighPriorityAlarm())
					return 1;
				else if (sensor.SensorAlarm.HasActiveFibreBreak())
				{
					OtdrFibreBreak fibreBreak = sdkClient.ControllersModule.GetOtdrFibreBreak(0, sensor.Id);
					if (fibreBreak != null)
					{	
						if (fibreBreak.CablePos < section.CableStart)
							return 1;
						else if (fibreBreak.CablePos < section.CableEnd)
							return 0.5;
					}
				}
			}

			return 0;
		}
		
		// ============================================
		private void ResetZonesStatus()
		{
			// Clearing makes the next SetZoneStatus for each zone count as a new entry and be
			// reported.
			lock (zoneStatusById)
				zoneStatusById.Clear();
		}

		// ============================================
		private void SetZoneStatus(int zoneId, SdkZoneStatus sdkZoneStatus, ref List<int> zonesToUpdate)
		{
			// New entries and changed statuses add the zone to the update list; an unchanged
			// status adds nothing, so no event is raised for it.
			lock (zoneStatusById)
			{
				if (!zoneStatusById.ContainsKey(zoneId))
				{
					zoneStatusById.Add(zoneId, sdkZoneStatus);
					zonesToUpdate.Add(zoneId);
				}
				else if (zoneStatusById[zoneId] != sdkZoneStatus)
				{
					zoneStatusById[zoneId] = sdkZoneStatus;
					zonesToUpdate.Add(zoneId);
				}
			}
		}
		#endregion

		#region Isolations
		/// <summary>
		/// Caches keyed by id, filled from info-update messages and replayed by GetIsolations; the
		/// handlers compare against them to detect changes in isolation state.
		/// </summary>
		private Dictionary<int, ZoneData> isolatedZonesById = new Dictionary<int, ZoneData>();
		private Dictionary<int, SensorData> isolatedSensorsById = new Dictionary<int, SensorData>();
		private Dictionary<int, CtrlData> isolatedCtrlsById = new Dictionary<int, CtrlData>();
		#endregion
		#endregion
	}
}

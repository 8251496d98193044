using Rennovio.Client.Core.Communications;
using Rennovio.Cams.Client.Core;
using Rennovio.Cams.Client.Config;
using Rennovio.Cams.Core;
using Rennovio.Cams.DataTransfer;
using System;
using System.Collections.Generic;

// notes
// use double quotes to terminate the perimeter


namespace Rennovio.Cams.Sdk
{
	 /// <summary>
	 /// Snapshot of one zone event. Acknowledged and Active start as copies of the event data and
	 /// are then updated on their own, so later updates can be compared against what was last
	 /// reported. Reported tells whether ZoneEvent has already been raised for it.
	 /// </summary>
	 internal class EventStatus
	 {
			internal EventStatus (ClientEventData eventData, bool reported)
			{
				 this.EventData = eventData;
				 this.EventId = eventData.EventId;
				 this.Acknowledged = eventData.Acknowledged;
				 this.Active = eventData.Active;
				 this.Reported = reported;
			}

			internal long EventId { get; set; }

			internal bool Acknowledged { get; set; }

			internal bool Active { get; set; }

			/// <summary>
			/// False when the event arrived with no alarms and so could not be reported yet. The
			/// first related zone alarm then reports it and sets this to true.
			/// </summary>
			internal bool Reported { get; set; }

			internal ClientEventData EventData { get; set; }
	 }


	 /// <summary>
	 /// Base SDK class – must create sub class of this class that implements individual callbacks that are interesting to user
	 /// </summary>
	 public abstract class Cams3SdkBase
	 {
			#region Fields
			/// <summary>
			/// The lock on alarms also guards alarmsById, so the two always hold the same alarms.
			/// eventsStatusById is guarded by its own lock.
			/// </summary>
			private Cams3SdkClient cams3Sdk;

			/// <summary>
			/// Outstanding alarms are kept until both the user acknowledge and the reset
			/// (FossAcknowledged) have been seen, whichever comes second. The lists are emptied on
			/// every connection status change.
			/// </summary>
			private List<AlarmData> alarms = new List<AlarmData> ();

			private Dictionary<long, AlarmData> alarmsById = new Dictionary<long, AlarmData> ();

			private Dictionary<long, EventStatus> eventsStatusById = new Dictionary<long, EventStatus> ();
			#endregion


			#region Constructor
			/// <summary>
			/// Constructor class intialises an instance of the RENNOVIO CAMS3 cient SDK and attaches to cient SDK's event
			/// </summary>
			public Cams3SdkBase ()
			{
				 // All handlers are attached before Initialize so that events raised while it runs
				 // are not lost.
				 this.cams3Sdk = new Cams3SdkClient ();

				 this.cams3Sdk.OnConnectionStatusEvent += new ConnectionStatusEventHandler (ConnectionStatusEventHandler);
				 this.cams3Sdk.OnConnectionStatusExEvent += new ConnectionStatusExEventHandler (ConnectionStatusExEventHandler);
				 this.cams3Sdk.OnCtrlStatusEvent += new CtrlStatusEventHandler (CtrlStatusEventHandler);
				 this.cams3Sdk.OnAutoAckModeEvent += new AutoAckEventHandler (AutoAckEventHandler);
				 this.cams3Sdk.OnEditModeEvent += new EditModeEventHandler (EditModeEventHandler);
				 this.cams3Sdk.OnLicenceErrorEvent += new LicenceErrorEventHandler (LicenceErrorEventHandler);
				 this.cams3Sdk.OnTrialLicenceReminderEvent += new TrialLicenceReminderEventHandler (TrialLicenceReminderEventHandler);
				 this.cams3Sdk.OnZoneAlarmEvent += new ZoneAlarmEventHandler (ZoneAlarmEventHandler);
				 this.cams3Sdk.OnSensorAlarmEvent += new SensorAlarmEventHandler (SensorAlarmEventHandler);
				 this.cams3Sdk.OnSystemAlarmEvent += new SystemAlarmEventHandler (SystemAlarmEventHandler);
				 this.cams3Sdk.OnExternalAlarmEvent += new ExternalAlarmEventHandler (ExternalAlarmEventHandler);
				 this.cams3Sdk.OnAlarmAcknowledgedEvent += new AlarmAcknowledgedEventHandler (AlarmAcknowledgedEventHandler);
				 this.cams3Sdk.OnZoneAlarmResetEvent += new ZoneAlarmResetEventHandler (ZoneAlarmResetEventHandler);
				 this.cams3Sdk.OnSensorAlarmResetEvent += new SensorAlarmResetEventHandler (SensorAlarmResetEventHandler);
				 this.cams3Sdk.OnSystemAlarmResetEvent += new SystemAlarmResetEventHandler (SystemAlarmResetEventHandler);
				 this.cams3Sdk.OnEventDataEvent += new EventDataEventHandler (EventDataEventHandler);
				 this.cams3Sdk.OnEventUpdateEvent += new EventDataEventHandler (EventUpdateEventHandler);
				 this.cams3Sdk.OnZoneStatusUpdateEvent += new ZoneStatusUpdateEventHandler (ZoneStatusUpdateEventHandler);
				 this.cams3Sdk.OnZoneIsolationEvent += new IsolationEventHandler (ZoneIsolationEventHandler);
				 this.cams3Sdk.OnZoneIsolationEventEx += new IsolationEventHandlerEx (ZoneIsolationEventHandlerEx);
				 this.cams3Sdk.OnSensorIsolationEvent += new IsolationEventHandler (SensorIsolationEventHandler);
				 this.cams3Sdk.OnCtrlIsolationEvent += new IsolationEventHandler (CtrlIsolationEventHandler);
				 this.cams3Sdk.OnRedudancyStateChanged += new RedudancyStateChangedHandler (RedundancyStateChanged);

				this.cams3Sdk.OnRedudancyStateChangedBasic += new RedudancyStateChangedBasicHandler(RedundancyStateChangedBasic);


				// Runs last, after every handler is attached.
				this.cams3Sdk.Initialize ();
			}
			#endregion


			#region Additional instance methods
			/// <summary>
			/// Boolean indicating connection status – SDK disconnects itself if connection is lost
			/// </summary>
			public bool Connected
			{
				 get
				 {
						return this.cams3Sdk.ConnectedToServer;
				 }
			}

			/// <summary>
			/// Boolean indicating whether licence errors were detected during handshaking
			/// </summary>
			public bool HasLicenceError
			{
				 get
				 {
						return this.cams3Sdk.HasLicenceError;
				 }
			}

			/// <summary>
			/// String containing licence error description
			/// </summary>
			public string LicenceErrorMessage
			{
				 get
				 {
						return this.cams3Sdk.LicenceErrorMessage;
				 }
			}

			/// <summary>
			/// The only callback a subclass must implement. It is raised from the licence error
			/// event, and any exception it throws is swallowed.
			/// </summary>
			public abstract void LicenceError(string errorMessage);

			/// <summary>
			/// Get the controller's status immediately (e.g. in response to an event) rather than wait for status checking timer to trigger the event
			/// </summary>
			public void GetControllersStatus ()
			{
				 this.cams3Sdk.GetControllersStatus ();
			}

			/// <summary>
			/// Request the current alarms from the server.  The response will be sent to the various alarm event handlers.
			/// </summary>
			public void GetOutstandingAlarms ()
			{
				 cams3Sdk.GetOutstandingAlarms ();
			}

			/// <summary>
			/// Get the current outstanding alarms for a controller.  Note that this call is not associated with events arriving, it could
			/// perform a remote server call internally.  This will return the locally maintained list of alarms received from the
			/// alarm event handlers.
			/// </summary>
			/// <param name="ctrlId"></param>
			/// <returns></returns>
			public List<AlarmType> GetControllerOutstandingAlarms (int ctrlId)
			{
				 return this.cams3Sdk.GetControllerOutstandingAlarms (ctrlId);
			}


			/// <summary>
			/// Get the current outstanding alarms for a sensor.  Note that this call is not associated with events arriving, it could
			/// perform a remote server call internally.  This will return the locally maintained list of alarms received from the
			/// alarm event handlers.
			/// </summary>
			/// <param name="sensorId"></param>
			/// <returns></returns>
			public List<AlarmType> GetSensorOutstandingAlarms (int sensorId)
			{
				 return this.cams3Sdk.GetSensorOutstandingAlarms (sensorId);
			}

			/// <summary>
			/// Check whether a zone is online, i.e. its status is not offline.
			/// </summary>
			public bool ZoneOnline (int zoneId)
			{
				 // Any status other than Offline counts as online, whatever else it may be.
				 return this.cams3Sdk.GetZoneStatus (zoneId) != SdkZoneStatus.Offline;
			}

			/// <summary>
			/// Requests the current isolations from the CAMS server.
			/// </summary>
			public void GetIsolations ()
			{
				 cams3Sdk.GetIsolations ();
			}


			/// <summary>
			/// Isolates or reinstates a zone on the CAMS server.
			/// </summary>
			/// <param name="zoneId">
			/// The CAMS database id for the zone.
			/// </param>
			/// <param name="isolate">
			/// A boolean flag indicating whether to isolate (true) or reinstate (false) the zone.
			/// </param>
			public void IsolateZone (int zoneId, bool isolate)
			{
				 cams3Sdk.IsolateZone (zoneId, isolate);
			}

			/// <summary>
			/// Get a list of all configured controllers for this config version
			/// </summary>
			/// <returns></returns>
			public List<SdkCtrlData> GetControllers ()
			{
				 return this.cams3Sdk.GetControllers ();
			}

			/// <summary>
			/// Get an individual controller details by id
			/// </summary>
			/// <param name="ctrlId"></param>
			/// <returns></returns>
			public SdkCtrlData GetController (int ctrlId)
			{
				 return this.cams3Sdk.GetController (ctrlId);
			}

			/// <summary>
			/// Get a list of all configured sensors for this config version
			/// </summary>
			/// <returns></returns>
			public List<SdkSensorData> GetSensors ()
			{
				 return this.cams3Sdk.GetSensors ();
			}

			/// <summary>
			/// Get an individual sensor details by id
			/// </summary>
			/// <param name="sensorId"></param>
			/// <returns></returns>
			public SdkSensorData GetSensor (int sensorId)
			{
				 return this.cams3Sdk.GetSensor (sensorId);
			}

			/// <summary>
			/// Get a list of all configured zones for this config version
			/// </summary>
			/// <returns></returns>
			public List<SdkZoneData> GetZones ()
			{
				 return this.cams3Sdk.GetZones ();
			}

			/// <summary>
			/// Get an individual zone by id
			/// </summary>
			/// <param name="zoneId"></param>
			/// <returns></returns>
			public SdkZoneData GetZone (int zoneId)
			{
				 return this.cams3Sdk.GetZone (zoneId);
			}

			/// <summary>
			/// Get zone status for all zones
			/// </summary>
			public void GetZonesStatus ()
			{
				 // Sends the request only. Results arrive through OnZoneStatusUpdate.
				 this.cams3Sdk.GetZonesStatus (true);
			}

			/// <summary>
			/// Get status of an individual zone by id
			/// </summary>
			/// <param name="zoneId"></param>
			/// <returns></returns>
			public SdkZoneStatus GetZoneStatus (int zoneId)
			{
				 return this.cams3Sdk.GetZoneStatus (zoneId);
			}

         /// <summary>
			/// Acknowledge alarm by alarm id
			/// </summary>
			/// <param name="alarmId"></param>
			public void AcknowledgeAlarm (long alarmId)
			{
				 this.cams3Sdk.AcknowledgeAlarm (alarmId);
			}

			/// <summary>
			/// Acknowledge event by event id
			/// </summary>
			/// <param name="eventId"></param>
			public void AcknowledgeEvent (long eventId)
			{
				 this.cams3Sdk.AcknowledgeEvent (eventId);
			}

			/// <summary>
			/// Get redundancy status if system has partner and hence supports redundancy
			/// </summary>
			public void GetRedundancyStatus ()
			{
				 this.cams3Sdk.GetRedundancyStatus ();
			}

			/// <summary>
			/// Disconnect from CAMS server
			/// </summary>
			public void Disconnect ()
			{
				 this.cams3Sdk.Disconnect ();
			}

			/// <summary>
			/// Get the current auto ack status
			/// </summary>
			public bool GetAutoAckStatus ()
			{
				return this.cams3Sdk.GetAutoAckStatus ();
			}

			/// <summary>
			/// Fail over to the partner server
			/// </summary>
			public void FailoverToPartner()
			{
				this.cams3Sdk.FailoverToPartner();
			}

			/// <summary>
			/// Send SET_AUTO_ACK_STATUS message
			/// </summary>
			/// <param name="autoAckOn"></param>
			/// <param name="delay"></param>
			/// <param name="ackSensorAlarms"></param>
			/// <param name="ackSystemAlarms"></param>
			public void SetAutoAckStatus (bool autoAckOn, int delay, bool ackSensorAlarms, bool ackSystemAlarms)
			{
				 this.cams3Sdk.SetAutoAckStatus (autoAckOn, delay, ackSensorAlarms, ackSystemAlarms);
			}
			#endregion


			#region Base sdk access callbacks
			/// <summary>
			/// Check boolean connected, to see whether connection is open
			/// </summary>
			/// <param name="connected"></param>
			public virtual void ConnectionStatus (bool connected)
			{
			}

			/// <summary>
			/// Check boolean connected, to see whether connection is open, and string server to see which configured server was connected
			/// to in case of multi-serial server fault set.
			/// </summary>
			/// <param name="connected"></param>
			public virtual void ConnectionStatusEx (bool connected, string server)
			{
			}

			public virtual void TrialLicenceReminder(bool serverTrial, DateTime serverTrialExpiryDate, bool clientTrial, DateTime sdkTrialExpiryDate)
			{
			}

			/// <summary>
			/// Controller status
			/// </summary>
			/// <param name="ctrlStatus"></param>
			public virtual void ControllerStatus (SdkCtrlStatus ctrlStatus)
			{
			}

			/// <summary>
			/// Auto ack status changed
			/// </summary>
			/// <param name="autoAckOn"></param>
			/// <param name="delay"></param>
			/// <param name="ackSensorAlarms"></param>
			/// <param name="ackSystemAlarms"></param>
			public virtual void AutoAckChanged (bool autoAckOn, long delay, bool ackSensorAlarms, bool ackSystemAlarms)
			{
			}

			/// <summary>
			/// Redundancy info – only used if server has a partner
			/// </summary>
			/// <param name="quorumType"></param>
			/// <param name="quorumState"></param>
			/// <param name="quorumRole"></param>
			/// <param name="connectedToPartner"></param>
			public virtual void RedundancyStateChanged (QuorumType quorumType, QuorumState quorumState, QuorumRole quorumRole, string connectedToPartner)
			{
			}

			public virtual void RedundancyStateChangedBasic(int quorumType, int quorumState, int quorumRole, string connectedToPartner)
			{
			}

			/// <summary>
			/// Edit mode changed, 
			/// </summary>
			/// <param name="editing">true if user editing</param>
			public virtual void EditModeChanged (bool editing)
			{
			}

         /// <summary>
			/// Zone alarm
			/// </summary>
			/// <param name="alarmId"></param>
			/// <param name="alarmTimeUtc"></param>
			/// <param name="alarmType"></param>
			/// <param name="acknowledged"></param>
			/// <param name="ctrl"></param>
			/// <param name="sensor"></param>
			/// <param name="zone"></param>
			/// <param name="location"></param>
			public virtual void ZoneAlarm (long alarmId, DateTime alarmTimeUtc, AlarmType alarmType, bool acknowledged, SdkCtrlData ctrl, SdkSensorData sensor, SdkZoneData zone, SdkLocationInfo location)
			{
			}

			/// <summary>
			/// Sensor alarm
			/// </summary>
			/// <param name="alarmId"></param>
			/// <param name="alarmTimeUtc"></param>
			/// <param name="alarmType"></param>
			/// <param name="acknowledged"></param>
			/// <param name="ctrl"></param>
			/// <param name="sensors"></param>
			public virtual void SensorAlarm (long alarmId, DateTime alarmTimeUtc, AlarmType alarmType, bool acknowledged, SdkCtrlData ctrl, List<SdkSensorData> sensors)
			{
			}

			/// <summary>
			/// Sensor alarm with location info
			/// </summary>
			/// <param name="alarmId"></param>
			/// <param name="alarmTimeUtc"></param>
			/// <param name="alarmType"></param>
			/// <param name="acknowledged"></param>
			/// <param name="ctrl"></param>
			/// <param name="sensors"></param>
			/// <param name="location">
			/// Can be null so user to check if this is null
			/// </param>
			public virtual void SensorAlarmEx (long alarmId, DateTime alarmTimeUtc, AlarmType alarmType, bool acknowledged, SdkCtrlData ctrl, List<SdkSensorData> sensors, bool validLocation, SdkLocationInfo location, bool isOTDR)
			{
			}

			/// <summary>
			/// System alarm
			/// </summary>
			/// <param name="alarmId"></param>
			/// <param name="alarmTimeUtc"></param>
			/// <param name="alarmType"></param>
			/// <param name="acknowledged"></param>
			/// <param name="ctrl"></param>
			public virtual void SystemAlarm (long alarmId, DateTime alarmTimeUtc, AlarmType alarmType, bool acknowledged, SdkCtrlData ctrl)
			{
			}

			/// <summary>
			/// External alarm
			/// </summary>
			/// <param name="alarmId"></param>
			/// <param name="alarmTimeUtc"></param>
			/// <param name="description"></param>
			public virtual void ExternalAlarm (long alarmId, DateTime alarmTimeUtc, string description)
			{
			}

			/// <summary>
			/// Alarm acknowledgement
			/// </summary>
			/// <param name="alarmId"></param>
			public virtual void AlarmAcknowledged (long alarmId)
			{
			}

			/// <summary>
			/// Alarm reset
			/// </summary>
			/// <param name="alarmId"></param>
			public virtual void AlarmCleared (long alarmId)
			{
			}

			/// <summary>
			/// Zone event
			/// </summary>
			/// <param name="eventId"></param>
			/// <param name="eventTimeUtc"></param>
			/// <param name="acknowledged"></param>
			/// <param name="active"></param>
			/// <param name="dynamic"></param>
			/// <param name="ctrl"></param>
			/// <param name="sensor"></param>
			/// <param name="zone"></param>
			public virtual void ZoneEvent (long eventId, DateTime eventTimeUtc, bool acknowledged, bool active, bool dynamic, SdkCtrlData ctrl, SdkSensorData sensor, SdkZoneData zone, SdkLocationInfo location)
			{
			}

			/// <summary>
			/// Zone event ex
			/// </summary>
			/// <param name="eventId"></param>
			/// <param name="eventTimeUtc"></param>
			/// <param name="acknowledged"></param>
			/// <param name="active"></param>
			/// <param name="dynamic"></param>
			/// <param name="ctrl"></param>
			/// <param name="sensor"></param>
			/// <param name="zone"></param>
			public virtual void ZoneEventEx (long eventId, DateTime eventTimeUtc, bool acknowledged, bool active, bool dynamic, SdkCtrlData ctrl, SdkSensorData sensor, SdkZoneData zone, SdkLocationInfo location,  string classification, int classConfidenceIndex)
			{
			}

			/// <summary>
			/// Zone event update
			/// </summary>
			/// <param name="eventId"></param>
			/// <param name="lastUpdateUtc"></param>
			/// <param name="ctrl"></param>
			/// <param name="sensor"></param>
			public virtual void ZoneEventUpdate (long eventId, DateTime lastUpdateUtc, SdkCtrlData ctrl, SdkSensorData sensor, SdkLocationInfo location)
			{
			}

			/// <summary>
			/// Zone event acknowledged
			/// </summary>
			/// <param name="eventId"></param>
			public virtual void ZoneEventAcknowledged (long eventId)
			{
			}

			/// <summary>
			/// Zone event deactivated
			/// </summary>
			/// <param name="eventId"></param>
			public virtual void ZoneEventDeactivated (long eventId)
			{
			}

			/// <summary>
			/// Zone event reset
			/// </summary>
			/// <param name="eventId"></param>
			public virtual void ZoneEventCleared (long eventId)
			{
			}

			/// <summary>
			/// Zone status
			/// </summary>
			/// <param name="zone"></param>
			/// <param name="status"></param>
			public virtual void OnZoneStatusUpdate (SdkZoneData zone, SdkZoneStatus status)
			{
			}

         /// <summary>
         /// Called on receipt of a zone isolate/reinstate event
         /// </summary>
         /// <param name="zoneId">
         /// The Database id for the zone.
         /// </param>
         /// <param name="zoneName">
         /// The zone name.
         /// </param>
         /// <param name="isolated">
         /// True if the zone is isolated, False if the zone has been reinstated.
         /// </param>
         public virtual void ZoneIsolated (int zoneId, string zoneName, bool isolated)
         {
         }

			/// <summary>
			/// Zone isolated
			/// </summary>
			/// <param name="zoneId"></param>
			/// <param name="zoneName"></param>
			/// <param name="isolated"></param>
			/// <param name="config">
			/// isolated = true;  config parameter will be null
			/// isolated = false; config parameter will be the Configuration ID that the last zone alarm originated from</param>
			public virtual void ZoneIsolatedEx (int zoneId, string zoneName, bool isolated, string config)
			{
			}

			/// <summary>
			/// Sensor isolation event.
			/// For SDK users who do not already know of the existence of the isolation event.
			/// N.B.  The sensor needs to have been pushed from the server recently, sensor_id is not added to the message.
			/// </summary>
			/// <param name="sensorId"></param>
			/// <param name="sensorNumber"></param>
			/// <param name="sensorName"></param>
			/// <param name="isolated"></param>
			public virtual void SensorIsolated (int sensorId, int sensorNumber, string sensorName, bool isolated)
			{
			}

			/// <summary>
			/// Controller isolation event
			/// </summary>
			/// <param name="controllerId"></param>
			/// <param name="controllerName"></param>
			/// <param name="isolated"></param>
			public virtual void ControllerIsolated (int controllerId, string controllerName, bool isolated)
			{
			}

			/// <summary>
			/// Barrier isolation event
			/// </summary>
			/// <param name="barrierId"></param>
			/// <param name="barrierName"></param>
			/// <param name="isolated"></param>
			public virtual void BarrierIsolated (int barrierId, string barrierName, bool isolated)
			{
			}
			#endregion


			#region Internal callback implementations
			private void ConnectionStatusEventHandler (object sender, ConnectionStatusChangedEventArgs e)
			{
            // Cleared on both connect and disconnect, so the local lists only ever hold what
            // arrived on the current connection. GetOutstandingAlarms can refill them.
            ResetAlarmLists();

				 try
				 {
						// Exceptions from subclass callbacks are swallowed here and in the other
						// handlers so that the client's event dispatch keeps running.
						this.ConnectionStatus (e.Connected);
				 }
				 catch
				 { }
			}

			private void ConnectionStatusExEventHandler (object sender, ConnectionStatusChangedExEventArgs e)
			{
            ResetAlarmLists();

				 try
				 {
						this.ConnectionStatusEx (e.Connected, e.Server);
				 }
				 catch
				 { }
			}

         /// <summary>
         /// Called to clear the local stored alarm lists
         /// </summary>
         private void ResetAlarmLists ()
         {
            // reset the alarms when connection is lost
            lock (alarms)
            {
               // Both collections are cleared under one lock so they never disagree.
               alarms.Clear();
               this.alarmsById.Clear();
            }

            lock (eventsStatusById)
            {
               this.eventsStatusById.Clear();
            }
         }

			private void CtrlStatusEventHandler (object sender, CtrlAddedEventArgs e)
			{
				 try
				 {
						SdkCtrlStatus ctrlStatus = new SdkCtrlStatus (e.Ctrl);
						this.ControllerStatus (ctrlStatus);
				 }
				 catch
				 { }
			}

			private void AutoAckEventHandler (object sender, AutoAckEventArgs e)
			{
				 try
				 {
						this.AutoAckChanged (e.AutoAck, e.Delay, e.AckSensorAlarms, e.AckSystemAlarms);
				 }
				 catch
				 { }
			}

			private void EditModeEventHandler (object sender, EditModeEventArgs e)
			{
				 try
				 {
						this.EditModeChanged (e.Editing);
				 }
				 catch
				 { }
			}

			private void LicenceErrorEventHandler (object sender, LicenceErrorEventArgs e)
			{
				 try
				 {
						this.LicenceError (e.ErrorMessage);
				 }
				 catch
				 { }
			}

			private void TrialLicenceReminderEventHandler (object sender, TrialLicenceReminderEventArgs e)
			{
				 try
				 {
						this.TrialLicenceReminder (e.ServerTrial, e.ServerTrialExpiryDate, e.ClientTrial, e.ClientTrialExpiryDate);
				 }
				 catch
				 { }
			}
			
         /// <summary>
			/// Event handler for intrusion, tamper, temperature alarms
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void ZoneAlarmEventHandler (object sender, ZoneAlarmEventArgs e)
			{
            EventStatus eventStatus;
            SdkZoneData zone;
            SdkSensorData sensor;
            SdkCtrlData ctrl;
            SdkLocationInfo location;

            try
            {
               // check whether this is an event alarm - if so report related event not the raw alarm
               if (e.ZoneAlarmData.IsEventAlarm)
               {
                  lock (this.eventsStatusById)
                  {
                     // The event is reported only once, and only when it was stored unreported
                     // because it had no alarms when it arrived. Unknown event ids are ignored.
                     if (this.eventsStatusById.TryGetValue(e.ZoneAlarmData.EventId, out eventStatus) && !eventStatus.Reported)
                     {
                        eventStatus.Reported = true;
                        // Called while the lock on eventsStatusById is held. The monitor is
                        // re-entrant, so the lock that ReportZoneEvent takes does not block. That
                        // inner Add uses an id that is already present, so it throws and
                        // ReportZoneEvent swallows the error. Reported is set before the call, so
                        // the event is not reported twice.
                        eventStatus.EventData.Alarms.Add(e.ZoneAlarmData);
                        ReportZoneEvent(eventStatus.EventData);
                     }
                  }

                  // Event alarms are never added to the local alarm lists from this path and raise
                  // no ZoneAlarm.
                  return;
               }

               zone = this.cams3Sdk.GetZone (e.ZoneAlarmData.ZoneId);
               sensor = this.cams3Sdk.GetSensor (e.ZoneAlarmData.SensorId);
               ctrl = this.cams3Sdk.GetController (e.ZoneAlarmData.CtrlId);

               // An alarm whose zone, sensor or controller is not known locally is dropped. It
               // gets no callback and is not tracked.
               if (zone == null || sensor == null || ctrl == null) return;
               location = new SdkLocationInfo (e.ZoneAlarmData.Location, e.ZoneAlarmData.PerimeterPos, e.ZoneAlarmData.CableDistance, e.ZoneAlarmData.LocationWeight, e.ZoneAlarmData.LocationWeightThreshold);
               // The callback runs before the alarm is stored. A repeated AlarmId makes the
               // dictionary Add throw, so the subclass still sees the alarm, but the first stored
               // copy stays in place.
               this.ZoneAlarm(e.ZoneAlarmData.AlarmId, e.ZoneAlarmData.AlarmTime, e.ZoneAlarmData.AlarmType, e.ZoneAlarmData.AlarmAcknowledged, ctrl, sensor, zone, location);

					 lock (this.alarms)
					 {
                  // The list add comes before the dictionary add. On a repeated id the list keeps
                  // the new entry while the dictionary rejects it.
                  this.alarms.Add(e.ZoneAlarmData);
                  this.alarmsById.Add (e.ZoneAlarmData.AlarmId, e.ZoneAlarmData);
					 }
				 }
				 catch
				 { }
			}

			/// <summary>
			/// Event handler for microbending and splice alarms
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void SensorAlarmEventHandler (object sender, SensorAlarmEventArgs e)
			{
				 try
				 {
						SdkCtrlData ctrl = this.cams3Sdk.GetController (e.SensorAlarmData.CtrlId);
						if (ctrl == null) return;

						List<SdkSensorData> sensors = new List<SdkSensorData> ();
						List<int> sensorIds;

						// A multi-sensor alarm carries all its ids in MultiSensorIds. A
						// single-sensor alarm is wrapped into a one-item list so both are handled
						// the same way.
						if (e.SensorAlarmData.IsMultiSensor)
						{
							 sensorIds = e.SensorAlarmData.MultiSensorIds;
						}
						else
						{
							 sensorIds = new List<int>();
							 sensorIds.Add (e.SensorAlarmData.SensorId);
						}

                   foreach (int sensorId in sensorIds)
						{
							 SdkSensorData sensor = this.cams3Sdk.GetSensor (sensorId);
							 // One unknown sensor drops the whole alarm. Neither callback runs and
							 // nothing is stored.
							 if (sensor == null) return;
							 sensors.Add (sensor);
						}

						// Every sensor alarm raises both SensorAlarm and SensorAlarmEx, in that
						// order. A subclass that overrides both sees the alarm twice.
						this.SensorAlarm(e.SensorAlarmData.AlarmId, e.SensorAlarmData.AlarmTime, e.SensorAlarmData.AlarmType, e.SensorAlarmData.AlarmAcknowledged, ctrl, sensors);

						SdkLocationInfo location = null;
						bool isOTDR  = false;

						// extended asset data feature
						if (e.SensorAlarmData.AssociatedLocations != null && e.SensorAlarmData.AssociatedLocations.Count > 0)
						{
							 // Only the first associated location is passed on. Without any,
							 // SensorAlarmEx gets validLocation false, a null location and isOTDR
							 // false.
							 AlarmLocationData alarmLocation = e.SensorAlarmData.AssociatedLocations[0];
							 location = new SdkLocationInfo (alarmLocation.Location, alarmLocation.PerimeterPos, 
																				alarmLocation.CableDistance, alarmLocation.LocationWeight, alarmLocation.LocationWeightThreshold);
							 isOTDR = alarmLocation.IsOtdr;
						}
						
						this.SensorAlarmEx(e.SensorAlarmData.AlarmId, e.SensorAlarmData.AlarmTime, e.SensorAlarmData.AlarmType, 
																									e.SensorAlarmData.AlarmAcknowledged, ctrl, sensors, 
																									location != null, location, isOTDR);

                  lock (this.alarms)
                  {
                     this.alarms.Add(e.SensorAlarmData);
                     this.alarmsById.Add(e.SensorAlarmData.AlarmId, e.SensorAlarmData);
                  }
               }
				 catch
				 { }
			}

			/// <summary>
			/// Event handler for peripheral alarms
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void SystemAlarmEventHandler (object sender, SystemAlarmEventArgs e)
			{
				 try
				 {
						SdkCtrlData ctrl = this.cams3Sdk.GetController (e.AlarmData.CtrlId);
						// A system alarm for an unknown controller is dropped without a callback
						// or tracking.
						if (ctrl == null) return;

						this.SystemAlarm(e.AlarmData.AlarmId, e.AlarmData.AlarmTime, e.AlarmData.AlarmType, e.AlarmData.AlarmAcknowledged, ctrl);

                  lock (this.alarms)
                  {
                     this.alarms.Add(e.AlarmData);
                     this.alarmsById.Add(e.AlarmData.AlarmId, e.AlarmData);
                  }
               }
				 catch
				 { }
			}

         /// <summary>
			/// Event handler for external alarms
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void ExternalAlarmEventHandler (object sender, ExternalAlarmEventArgs e)
			{
				 try
				 {
						// External alarms need no configuration lookup, so they are always
						// reported before being stored.
						this.ExternalAlarm(e.ExternalAlarmData.AlarmId, e.ExternalAlarmData.AlarmTime, e.ExternalAlarmData.Description);

                  lock (this.alarms)
                  {
                     this.alarms.Add(e.ExternalAlarmData);
                     this.alarmsById.Add(e.ExternalAlarmData.AlarmId, e.ExternalAlarmData);
                  }
               }
				 catch
				 { }
			}
	
			/// <summary>
			/// Alarm acknowledged
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void AlarmAcknowledgedEventHandler (object sender, AlarmAcknowledgedEventArgs e)
			{
				 try
				 {
                  bool alarmCleared = false;
                  bool evtAlarm;

                  lock (this.alarms)
                  {
                     // check alarm still outstanding
                     if (!this.alarmsById.ContainsKey(e.AckData.AlarmId)) return;

                     // Read before any removal, because the entry may be gone from alarmsById by
                     // the time it is checked below.
                     evtAlarm = this.alarmsById[e.AckData.AlarmId].IsEventAlarm;

                     // mark alarm etc, lock here to ensure CAMS has acknowledge state at time of post processing – needed to display footer
                     this.alarmsById[e.AckData.AlarmId].AlarmAcknowledged = true;

                     // remove alarm from list if it's been foss acknowledged
                     if (this.alarmsById[e.AckData.AlarmId].FossAcknowledged)
                     {
                        this.alarms.Remove(this.alarmsById[e.AckData.AlarmId]);
                        this.alarmsById.Remove(e.AckData.AlarmId);

                        alarmCleared = true;
                     }

                     // hide events related alarms - the events are ackowledged separately
                     if (evtAlarm) return;
                  }

                  // Callbacks run outside the lock so subclass code never runs while alarms is
                  // held. AlarmAcknowledged always comes before AlarmCleared.
                  this.AlarmAcknowledged(e.AckData.AlarmId);

                  if (alarmCleared)
						{
							 this.AlarmCleared (e.AckData.AlarmId);
						}
					}
				 catch
				 { }
			}

			private void ZoneAlarmResetEventHandler (object sender, ZoneAlarmResetEventArgs e)
			{
				 try
				 {
                   // ResetAlarm expects the lock on alarms to be held. Each reset handler takes it
                   // once for the whole batch.
                   lock (this.alarms)
                   {
                      foreach (ZoneAlarmData alarm in e.Alarms)
                      {
                         // A failure on one alarm aborts the rest of the batch, because the try
                         // surrounds the whole loop.
                         ResetAlarm(alarm);
                      }
                   }
                }
				 catch
				 { }
			}

			private void SensorAlarmResetEventHandler (object sender, SensorAlarmResetEventArgs e)
			{
				 try
				 {
                   lock (this.alarms)
                   {
                      foreach (SensorAlarmData alarm in e.Alarms)
                      {
                         ResetAlarm(alarm);
                      }
                   }
                }
				 catch
				 { }
			}

			private void SystemAlarmResetEventHandler (object sender, SystemAlarmResetEventArgs e)
			{
				 try
				 {
                   lock (this.alarms)
                   {
                      foreach (AlarmData alarm in e.Alarms)
                      {
                         ResetAlarm(alarm);
                      }
                   }
                }
				 catch
				 { }
			}

         /// <summary>
			/// Report a zone event start
			/// </summary>
			/// <param name="eventData"></param>
			private void ReportZoneEvent (ClientEventData eventData)
			{
				// Takes the lock on eventsStatusById itself. It is also reached from
				// ZoneAlarmEventHandler while that lock is already held.
				try
				{
					ZoneAlarmData alarm;
					SdkZoneData zone;
					SdkCtrlData ctrl;
					SdkSensorData sensor;
					SdkLocationInfo location;

					// An event without alarms is remembered as unreported. The first zone alarm
					// flagged IsEventAlarm for it triggers the report later.
					if (eventData.Alarms.Count == 0)
					{
						lock (this.eventsStatusById)
						{
							// A second start for an already tracked event id makes Add throw. The
							// exception is swallowed, and the stored status is left unchanged.
							this.eventsStatusById.Add(eventData.EventId, new EventStatus (eventData, false));
						}

						return;
					}
					// The start is described by the first alarm. Updates use the last alarm
					// instead.
					alarm = eventData.Alarms[0];

					zone = this.cams3Sdk.GetZone (eventData.ZoneId);
					ctrl = this.cams3Sdk.GetController (alarm.CtrlId);
					sensor = this.cams3Sdk.GetSensor (alarm.SensorId);
					// An event with an unknown zone, sensor or controller is neither reported nor
					// tracked, so its later updates are ignored too.
					if (zone == null || sensor == null || ctrl == null) return;

					location = new SdkLocationInfo (eventData.Location, eventData.PerimeterPos, eventData.CableDistance, alarm.LocationWeight, alarm.LocationWeightThreshold);
					this.ZoneEvent(eventData.EventId, eventData.StartTime, 
																						eventData.Acknowledged, eventData.Active, eventData.Dynamic, 
																						ctrl, sensor, zone, location);

					// These defaults are used when the alarm has no classification. The confidence
					// index is then 1.
					String classification = "Generic";
					int confidence = 1;
					if (alarm.Classification != null)
					{
						classification = alarm.Classification.ClassName;
						String displayName = alarm.Classification.DisplayName;
						confidence = alarm.Classification.ConfidenceIndex;
					}

					// Every reported event raises both ZoneEvent and ZoneEventEx, in that order.
					this.ZoneEventEx(eventData.EventId, eventData.StartTime,
																						eventData.Acknowledged, eventData.Active, eventData.Dynamic,
																						ctrl, sensor, zone, location, classification, confidence);

					lock (this.eventsStatusById)
					{
						// Stored only after both callbacks. If either of them throws, the event is
						// not tracked and its updates are ignored.
						this.eventsStatusById.Add(eventData.EventId, new EventStatus (eventData, true));
					}
				}
				catch
				{ }				
			}

         /// <summary>
			/// Event handler for zone event starts
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void EventDataEventHandler (object sender, EventDataEventArgs e)
			{
				// ReportZoneEvent catches its own exceptions, so no try is needed here.
				this.ReportZoneEvent (e.Event);
			}

         /// <summary>
         /// Event handler for zone event updates
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void EventUpdateEventHandler (object sender, EventDataEventArgs e)
			{
				 try
				 {
					 bool acknowledged = false;
					 bool deactivated = false;
					 EventStatus eventStatus;

					 lock (eventsStatusById)
					 {
						 // Updates for events that were never tracked are ignored.
						 if (!this.eventsStatusById.TryGetValue(e.Event.EventId, out eventStatus)) return;
						 // The status is removed once the event is both acknowledged and inactive.
						 // The local eventStatus reference is still used below to raise the final
						 // callbacks.
						 if (e.Event.Acknowledged && !e.Event.Active) this.eventsStatusById.Remove(e.Event.EventId);
					 }

					 // handle zone	event acknowledges
					 if (e.Event.Acknowledged && !eventStatus.Acknowledged)
					 {
						 eventStatus.Acknowledged = true;
						 acknowledged = true;

						 this.ZoneEventAcknowledged(eventStatus.EventId);
					 }

					 // zone event dectivated
					 if (!e.Event.Active && eventStatus.Active)
					 {
						 eventStatus.Active = false;
						 deactivated = true;

						 this.ZoneEventDeactivated(eventStatus.EventId);
					 }

					 // zone event done
					 if (eventStatus.Acknowledged && !eventStatus.Active)
					 {
						 this.ZoneEventCleared(eventStatus.EventId);
						 return;
					 }

					 // check whether this is an ack without any update, if so just return
					 if (acknowledged || deactivated) 
						 return;

					 // zone event update
					 ZoneAlarmData alarm;
					 SdkCtrlData ctrl;
					 SdkSensorData sensor;
					 SdkLocationInfo location;

					 if (e.Event.Alarms.Count == 0) return;
					 // The most recent alarm describes the update. An update without alarms raises
					 // nothing.
					 alarm = e.Event.Alarms[e.Event.Alarms.Count - 1];

					 ctrl = this.cams3Sdk.GetController(alarm.CtrlId);
					 sensor = this.cams3Sdk.GetSensor(alarm.SensorId);
					 // The zone is not looked up here. Only the sensor and controller must be
					 // known.
					 if (sensor == null || ctrl == null) return;

					 location = new SdkLocationInfo(e.Event.Location, e.Event.PerimeterPos, 
																						e.Event.CableDistance, alarm.LocationWeight, alarm.LocationWeightThreshold);
					 this.ZoneEventUpdate(e.Event.EventId, e.Event.LastUpdateTime, ctrl, sensor, location);
				 }
				 catch
				 { }
			}

			/// <summary>
			/// Marshalling of event for zone isolate/reinstate
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void ZoneIsolationEventHandler (object sender, IsolationEventArgs e)
			{
				 try
				 {
						this.ZoneIsolated(e.Id, e.Name, e.Isolated);
				 }
				 catch
				 { }
			}
		
			/// <summary>
			/// Marshalling of event for zone isolate/reinstate
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void ZoneIsolationEventHandlerEx (object sender, IsolationEventArgsEx e)
			{
				 try
				 {
						this.ZoneIsolatedEx(e.Id, e.Name, e.Isolated, e.Config);
				 }
				 catch
				 { }
			}
		
			/// <summary>
			/// Marshalling of event for sensor isnolate/reinstate
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void SensorIsolationEventHandler (object sender, IsolationEventArgs e)
			{
				 try
				 {
						this.SensorIsolated(e.Id, e.Number, e.Name, e.Isolated);
				 }
				 catch
				 { }
			}

			/// <summary>
			/// Marshalling of event for controller isolate/reinstate
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void CtrlIsolationEventHandler (object sender, IsolationEventArgs e)
			{
				 try
				 {
						this.ControllerIsolated(e.Id, e.Name, e.Isolated);
				 }
				 catch
				 { }
			}

			/// <summary>
			/// Event handler for zone status
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void ZoneStatusUpdateEventHandler (object sender, ZoneStatusEventArgs e)
			{
				 // This handler has no try. An exception from GetZone or from OnZoneStatusUpdate
				 // reaches whatever raised the event.
				 SdkZoneData zone = this.cams3Sdk.GetZone (e.Id);
				 if (zone == null) return;

				 this.OnZoneStatusUpdate (zone, e.Status);
			}

			/// <summary>
			/// Reset a single alarm
			/// </summary>
			/// <param name="alarm"></param>
			private void ResetAlarm (AlarmData alarm)
			{
            bool alarmCleared = false;

            // A reset for an alarm that is not tracked does nothing and raises no callback.
            if (this.alarmsById.ContainsKey(alarm.AlarmId))
            {
               // mark alarm as foss acknowledged
               this.alarmsById[alarm.AlarmId].FossAcknowledged = true;

               // remove alarm if it's user acknowledged
               if (this.alarmsById[alarm.AlarmId].AlarmAcknowledged)
               {
                  this.alarms.Remove(this.alarmsById[alarm.AlarmId]);
                  this.alarmsById.Remove(alarm.AlarmId);

                  alarmCleared = true;
               }
            }

            if (alarmCleared)
            {
               // Raised while the caller still holds the lock on alarms, unlike the acknowledge
               // path, which raises AlarmCleared after releasing it.
               this.AlarmCleared(alarm.AlarmId);
            }
			}
			#endregion
	 }
}

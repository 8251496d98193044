// Stand-in for the CAMS3 server the client connects to: an in-process simulation holding controllers, sensors, zones,
// alarms and events, answering client requests and pushing what changes to every connected client.
using System;
using System.Collections.Generic;
using System.Linq;
using Rennovio.Cams.Client.Core;
using Rennovio.Cams.Client.Modules;
using Rennovio.Cams.Core;
using Rennovio.Cams.DataTransfer;

namespace Rennovio.Client.Core.Communications
{
    /// <summary>
    /// Simulates a server in process: each instance registers itself by name in a static table that
    /// Find looks up, and holds controllers, zones, alarms and events that callers add or change. A
    /// client joins through Connect, which delivers the connection status, the licence errors and
    /// the server name. Push copies the client list under lock(this), the lock guarding all shared
    /// state, and delivers outside it. An alarm leaves Alarms only once it is both reset, through
    /// ResetAlarm, and acknowledged by a client. FromClient handles client requests by message
    /// type: acknowledgements, zone isolation, auto-acknowledge, failover and redundancy status.
    /// Each change is pushed back to every connected client.
    /// </summary>
    public class CamsServer
    {
        private static readonly Dictionary<string, CamsServer> servers = new Dictionary<string, CamsServer>();
        private readonly List<ServerCommModule> clients = new List<ServerCommModule>();

        public CamsServer(string name) { Name = name; lock (servers) servers[name] = this; }
        public static CamsServer Find(string name) { lock (servers) return servers.TryGetValue(name ?? "", out var s) ? s : null; }

        public string Name { get; }
        public Dictionary<int, CtrlData> Controllers { get; } = new Dictionary<int, CtrlData>();
        public Dictionary<int, ZoneData> Zones { get; } = new Dictionary<int, ZoneData>();
        public Dictionary<int, OtdrFibreBreak> FibreBreaks { get; } = new Dictionary<int, OtdrFibreBreak>();
        public List<AlarmData> Alarms { get; } = new List<AlarmData>();
        public List<ClientEventData> Events { get; } = new List<ClientEventData>();
        public IEnumerable<SensorData> Sensors => Controllers.Values.SelectMany(c => c.SensorsByChannel.Values);
        // The licences this stand-in reports: it holds none, so it always refuses.
        public ClientLicenceStatus ClientLicence { get; } = ClientLicenceStatus.NotLicensed;
        public ServerLicenceStatus ServerLicence { get; } = ServerLicenceStatus.NotLicensed;
        public TrialLicenceData Trial { get; set; }
        public AutoAckPropertyTransfer AutoAck { get; } = new AutoAckPropertyTransfer();
        public RedundancyStatePropertyTransfer Redundancy { get; } = new RedundancyStatePropertyTransfer();
        public int ClientCount { get { lock (this) return clients.Count; } }

        public CtrlData AddController(int id, string name)
        { lock (this) return Controllers[id] = new CtrlData { Id = id, Name = name, Connected = true }; }

        public ZoneData AddZone(int id, string name, params SensorSection[] sections)
        {
            var z = new ZoneData { Id = id, Name = name };
            z.SensorSections.AddRange(sections);
            lock (this) return Zones[id] = z;
        }

        internal void Connect(ServerCommModule c)
        {
            lock (this) clients.Add(c);
            c.Deliver((uint)MessageType.ConnectionStatusMessage, true);
            SendLicence(c);
            c.Deliver((uint)MessageType.ClientLicenceMessage, Name);
        }

        internal void Disconnect(ServerCommModule c) { lock (this) clients.Remove(c); }

        private void SendLicence(ServerCommModule c)
        {
            if (ClientLicence != ClientLicenceStatus.Licensed)
                c.Deliver((uint)MessageType.LicenceError, Error(ClientLicence.ToString()));
            if (ServerLicence != ServerLicenceStatus.Licensed)
                c.Deliver((uint)MessageType.ServerLicenceError, Error(ServerLicence.ToString()));
            if (Trial != null)
                c.Deliver((uint)MessageType.TrialLicenceReminder, Trial);
        }

        private static PropertyTransfer Error(string reason)
        { var e = new ErrorPropertyTransfer { Reason = reason }; e.PrepareTransferData(); return e.Data; }

        /// <summary>Sends a message to every connected client.</summary>
        public void Push(MessageType type, object message)
        {
            List<ServerCommModule> to;
            lock (this) to = new List<ServerCommModule>(clients);
            foreach (var c in to) c.Deliver((uint)type, message);
        }

        /// <summary>A new alarm on the site: recorded on its controller/sensors and sent out.</summary>
        public void RaiseAlarm(AlarmData a)
        {
            lock (this) { Alarms.Add(a); foreach (var st in StatesOf(a)) st.Active.Add(a.AlarmType); }
            Push(a.IsZoneAlarm ? MessageType.NewZoneAlarmMessage : a.IsSensorAlarm ? MessageType.NewSensorAlarmMessage
                : a.IsExternalAlarm ? MessageType.NewExternalAlarmMessage : MessageType.NewSystemAlarmMessage, a);
        }

        /// <summary>The alarm condition has gone (reset at the controller); the alarm leaves once also acknowledged.</summary>
        public void ResetAlarm(AlarmData a)
        {
            lock (this)
            {
                a.FossAcknowledged = true;
                foreach (var st in StatesOf(a)) st.Active.Remove(a.AlarmType);
                if (a.AlarmAcknowledged) Alarms.Remove(a);
            }
            if (a is ZoneAlarmData z) Push(MessageType.ResetZoneAlarms, new List<ZoneAlarmData> { z });
            else if (a is SensorAlarmData s) Push(MessageType.ResetSensorAlarms, new List<SensorAlarmData> { s });
            else Push(MessageType.ResetSystemAlarms, new List<AlarmData> { a });
        }

        private IEnumerable<AlarmState> StatesOf(AlarmData a)
        {
            if (a is SensorAlarmData s)
                return Sensors.Where(x => s.IsMultiSensor ? s.MultiSensorIds.Contains(x.Id) : x.Id == s.SensorId).Select(x => x.SensorAlarm).ToList();
            if (a.IsSystemAlarm && Controllers.TryGetValue(a.CtrlId, out var c)) return new[] { c.SystemAlarm };
            return new AlarmState[0];
        }

        public void SetControllerConnected(int ctrlId, bool connected)
        {
            CtrlData c;
            lock (this) { c = Controllers[ctrlId]; c.Connected = connected; }
            Push(MessageType.ControllerStatusMessage, c);
        }

        public void SetServerMode(ServerMode mode)
        {
            var m = new ServerModePropertyTransfer { ServerMode = mode };
            m.PrepareTransferData();
            Push(MessageType.ServerMode_Set, m.Data);
        }

        private ZoneData Snapshot(ZoneData z)
        {
            lock (this)
            {
                var c = new ZoneData { Id = z.Id, Name = z.Name, Description = z.Description, ExternalData = z.ExternalData };
                c.SensorSections.AddRange(z.SensorSections);
                foreach (var a in z.IsoSettings.Actions) c.IsoSettings.Actions[a.Key] = a.Value;
                c.IsoSettings.Config = z.IsoSettings.Config;
                return c;
            }
        }

        /// <summary>A request posted by a client.</summary>
        internal void FromClient(ServerCommModule c, Cams3ClientMessage m)
        {
            if (m.ClientMessageType == (int)Cams3ClientMessageType.Shutdown) { Disconnect(c); return; }
            var ack = new AlarmAckPropertyTransfer();
            switch (m.MessageType)
            {
                case (uint)Cams3ClientMessageType.CheckServerAndClientLicenceData:
                    SendLicence(c);
                    break;
                case (uint)MessageType.SingleAlarmAck:
                    if (!ack.ReadTransferData((PropertyTransfer)m.Message)) return;
                    AlarmData a;
                    lock (this)
                    {
                        a = Alarms.FirstOrDefault(x => x.AlarmId == ack.AckId);
                        if (a == null) return;
                        a.AlarmAcknowledged = true;
                        if (a.FossAcknowledged) Alarms.Remove(a);
                    }
                    Push(MessageType.AlarmAckMessage, new AlarmAcknowledgedData { AlarmId = a.AlarmId });
                    break;
                case (uint)MessageType.ClientEventAcknowledge:
                    if (!ack.ReadTransferData((PropertyTransfer)m.Message)) return;
                    ClientEventData e;
                    lock (this)
                    {
                        e = Events.FirstOrDefault(x => x.EventId == ack.AckId);
                        if (e == null) return;
                        e.Acknowledged = true;
                        e.LastUpdateTime = DateTime.UtcNow;
                        if (!e.Active) Events.Remove(e);
                    }
                    Push(MessageType.ClientEventUpdate, e);
                    break;
                case (uint)MessageType.IsolateIndividual:
                    var changed = new List<ZoneData>();
                    lock (this)
                        foreach (var item in ((PropertyTransfer)m.Message).Items)
                        {
                            var iso = new IsolationPropertyTransfer();
                            if (!iso.ReadTransferData(item) || iso.IsolationType != IsolationObjectType.Zone || !Zones.TryGetValue(iso.IsolationObjectId, out var z)) continue;
                            z.IsoSettings.Actions[iso.ActionToIsolate] = iso.IsolationStatus;
                            if (!changed.Contains(z)) changed.Add(z);
                        }
                    foreach (var z in changed) Push(MessageType.ZoneInfoChange, Snapshot(z));
                    break;
                case (uint)MessageType.AutoAckSet:
                    lock (this) if (!AutoAck.ReadTransferData((PropertyTransfer)m.Message)) return;
                    Push(MessageType.AutoAckStatus, AutoAck.Data);
                    break;
                case (uint)MessageType.ForceFailoverToPartner:
                    lock (this)
                    {
                        if (Redundancy.QuorumType == QuorumType.None) return;
                        Redundancy.QuorumRole = Redundancy.QuorumRole == QuorumRole.Primary ? QuorumRole.Secondary : QuorumRole.Primary;
                    }
                    goto case (uint)MessageType.RedundancyStatusRequest;
                case (uint)MessageType.RedundancyStatusRequest:
                    Redundancy.PrepareTransferData();
                    Push(MessageType.RedunancyStatusMessage, Redundancy.Data);
                    break;
            }
        }
    }
}

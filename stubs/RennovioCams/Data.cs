// Stand-in for the vendor CAMS3 data model (Rennovio.Cams.Core) and property transfers (Rennovio.Cams.DataTransfer).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Rennovio.Cams.Core
{
    public enum AlarmType { Intrusion, Tamper, FibreBreak, Microbend, Splice, LaserTempWarning, LaserFailure, PowerFail, CtrlConnection, External }
    public enum QuorumType { None, Partner, Witness }
    public enum QuorumState { Unknown, Healthy, Degraded }
    public enum QuorumRole { Standalone, Primary, Secondary }
    public enum ServerMode { HistoryMode, EditMode }
    public enum ClientLicenceStatus { Licensed, NotLicensed, TrialExpired, RegistrationMissing, ConnectionLost, Unknown, LicenceNotPresent }
    public enum ServerLicenceStatus { Licensed, NotLicensed, TrialExpired, RegistrationMissing, ConnectionLost }
    public enum ActionToIsolate { AlarmProcessing, Events, AuraSensitivity, ControllerADC }
    public enum IsolationStatus { NotIsolated, IsolatedManually }
    public enum IsolationObjectType { Zone, Sensor, Controller, Barrier }

    public class Coordinate { public double Lat { get; set; } public double Lon { get; set; } }
    public class SensorPoint { public int Index { get; set; } public Coordinate Point { get; set; } }
    public class SensorSection { public int SensorId { get; set; } public int CableStart { get; set; } public int CableEnd { get; set; } }
    public class OtdrFibreBreak { public int CablePos { get; set; } }

    /// <summary>Isolation state of a zone/sensor/controller, per isolated action.</summary>
    public class IsolationSettings
    {
        public Dictionary<ActionToIsolate, IsolationStatus> Actions { get; } = new Dictionary<ActionToIsolate, IsolationStatus>();
        public string Config { get; set; }
        public bool HasActiveIsolations() { return Actions.Values.Any(s => s != IsolationStatus.NotIsolated); }
    }

    /// <summary>Active alarm types on a controller or sensor.</summary>
    public class AlarmState
    {
        public List<AlarmType> Active { get; } = new List<AlarmType>();
        public bool HasActiveHighPriorityAlarm() { return Active.Any(t => t == AlarmType.LaserFailure || t == AlarmType.PowerFail); }
        public bool HasActiveFibreBreak() { return Active.Contains(AlarmType.FibreBreak); }
    }

    public class CtrlData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Locator { get; set; }
        public int Port { get; set; }
        public string HostName { get; set; }
        public string IpAddress { get; set; }
        public bool Connected { get; set; }
        public bool IsAura { get; set; }
        public Dictionary<int, SensorData> SensorsByChannel { get; } = new Dictionary<int, SensorData>();
        public IsolationSettings IsoSettings { get; } = new IsolationSettings();
        public AlarmState SystemAlarm { get; } = new AlarmState();

        public SensorData AddSensor(int id, int number, string name)
        {
            var s = new SensorData { Id = id, Number = number, Name = name, Ctrl = this };
            SensorsByChannel[number] = s;
            return s;
        }
    }

    public class SensorData
    {
        public int Id { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public CtrlData Ctrl { get; set; }
        public List<SensorPoint> SensorPoints { get; } = new List<SensorPoint>();
        public List<Coordinate> DrawingPoints { get; } = new List<Coordinate>();
        public IsolationSettings IsoSettings { get; } = new IsolationSettings();
        public AlarmState SensorAlarm { get; } = new AlarmState();
    }

    public class ZoneData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ExternalData { get; set; }
        public List<SensorSection> SensorSections { get; } = new List<SensorSection>();
        public IsolationSettings IsoSettings { get; } = new IsolationSettings();
    }

    public class AlarmData
    {
        public long AlarmId { get; set; }
        public DateTime AlarmTime { get; set; }
        public AlarmType AlarmType { get; set; }
        public bool AlarmAcknowledged { get; set; }
        public bool FossAcknowledged { get; set; }
        public int CtrlId { get; set; }
        public bool IsEventAlarm { get; set; }
        public virtual bool IsSystemAlarm => GetType() == typeof(AlarmData);
        public bool IsSensorAlarm => this is SensorAlarmData;
        public bool IsZoneAlarm => this is ZoneAlarmData;
        public bool IsExternalAlarm => this is ExternalAlarmData;
    }

    public class AlarmLocationData
    {
        public Coordinate Location { get; set; }
        public int PerimeterPos { get; set; }
        public int CableDistance { get; set; }
        public int LocationWeight { get; set; }
        public int LocationWeightThreshold { get; set; }
        public bool IsOtdr { get; set; }
    }

    public class SensorAlarmData : AlarmData
    {
        public int SensorId { get; set; }
        public List<int> MultiSensorIds { get; set; } = new List<int>();
        public bool IsMultiSensor => MultiSensorIds.Count > 1;
        public List<AlarmLocationData> AssociatedLocations { get; } = new List<AlarmLocationData>();
    }

    public class ClassificationData { public string ClassName { get; set; } public string DisplayName { get; set; } public int ConfidenceIndex { get; set; } }

    public class ZoneAlarmData : AlarmData
    {
        public int ZoneId { get; set; }
        public int SensorId { get; set; }
        public long EventId { get; set; }
        public Coordinate Location { get; set; }
        public int PerimeterPos { get; set; }
        public int CableDistance { get; set; }
        public int LocationWeight { get; set; }
        public int LocationWeightThreshold { get; set; }
        public ClassificationData Classification { get; set; }
    }

    public class ExternalAlarmData : AlarmData { public string Description { get; set; } }
    public class AlarmAcknowledgedData { public long AlarmId { get; set; } }

    public class ClientEventData
    {
        public long EventId { get; set; }
        public int ZoneId { get; set; }
        public bool Acknowledged { get; set; }
        public bool Active { get; set; } = true;
        public bool Dynamic { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public Coordinate Location { get; set; }
        public int PerimeterPos { get; set; }
        public int CableDistance { get; set; }
        public List<ZoneAlarmData> Alarms { get; } = new List<ZoneAlarmData>();
    }

    public class TrialLicenceData
    {
        public bool ServerTrial { get; set; }
        public DateTime ServerTrialExpiryDate { get; set; }
        public bool ClientTrial { get; set; }
        public DateTime ClientTrialExpiryDate { get; set; }
    }

    public static class ClassificationId
    {
        /// <summary>Classification names in an isolation config string ("Individual:a,b" / "Fields:x").</summary>
        public static List<string> GetIsolationCommsNames(string config)
        {
            if (string.IsNullOrEmpty(config)) return new List<string>();
            int i = config.IndexOf(':');
            return config.Substring(i + 1).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
        }
    }

    public class Cams3ResourceManager
    {
        private static readonly Cams3ResourceManager instance = new Cams3ResourceManager();
        public static Cams3ResourceManager Instance() { return instance; }
        /// <summary>Resource constant name of an enum value: Type_Value.</summary>
        public string EnumToConstName(Enum value) { return value.GetType().Name + "_" + value; }
    }
}

namespace Rennovio.Cams.DataTransfer
{
    /// <summary>Named values (and nested items) as sent between CAMS client and server.</summary>
    public class PropertyTransfer
    {
        public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();
        public List<PropertyTransfer> Items { get; } = new List<PropertyTransfer>();
    }

    /// <summary>Typed view of a PropertyTransfer: its public settable properties are the transfer's values.</summary>
    public abstract class TypedPropertyTransfer
    {
        public PropertyTransfer Data { get; private set; } = new PropertyTransfer();
        public PropertyTransfer TransferData => Data;

        private IEnumerable<PropertyInfo> Fields => GetType().GetProperties().Where(p => p.CanWrite && p.DeclaringType != typeof(TypedPropertyTransfer));

        public void PrepareTransferData()
        {
            Data = new PropertyTransfer();
            foreach (var p in Fields) Data.Values[p.Name] = Convert.ToString(p.GetValue(this));
        }

        public bool ReadTransferData(PropertyTransfer pt)
        {
            if (pt == null) return false;
            foreach (var p in Fields)
            {
                if (!pt.Values.TryGetValue(p.Name, out var v)) return false;
                var t = p.PropertyType;
                p.SetValue(this, t.IsEnum ? Enum.Parse(t, v) : t == typeof(Guid) ? Guid.Parse(v) : Convert.ChangeType(v, t));
            }
            Data = pt;
            return true;
        }
    }

    public class AlarmAckPropertyTransfer : TypedPropertyTransfer { public long AckId { get; set; } public string AckRemarks { get; set; } }
    public class ErrorPropertyTransfer : TypedPropertyTransfer { public string Reason { get; set; } }
    public class ServerModePropertyTransfer : TypedPropertyTransfer { public Rennovio.Cams.Core.ServerMode ServerMode { get; set; } }
    public class AutoAckPropertyTransfer : TypedPropertyTransfer
    {
        public bool Enabled { get; set; }
        public int Delay { get; set; }
        public bool AckSensorAlarms { get; set; }
        public bool AckSystemAlarms { get; set; }
    }
    public class RedundancyStatePropertyTransfer : TypedPropertyTransfer
    {
        public Rennovio.Cams.Core.QuorumType QuorumType { get; set; }
        public Rennovio.Cams.Core.QuorumState QuorumState { get; set; }
        public Rennovio.Cams.Core.QuorumRole QuorumRole { get; set; }
        public string ConnectedToPartner { get; set; }
    }
    public class IsolationPropertyTransfer : TypedPropertyTransfer
    {
        public bool InputIsolation { get; set; }
        public Rennovio.Cams.Core.ActionToIsolate ActionToIsolate { get; set; }
        public int IsolationObjectId { get; set; }
        public Rennovio.Cams.Core.IsolationStatus IsolationStatus { get; set; }
        public Rennovio.Cams.Core.IsolationObjectType IsolationType { get; set; }
        public Guid RequestingClient { get; set; }
    }
    public class IsolationsPropertyTransfer
    {
        public PropertyTransfer Data { get; } = new PropertyTransfer();
        public void Add(PropertyTransfer item) { Data.Items.Add(item); }
    }
}

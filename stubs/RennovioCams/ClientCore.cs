// Stand-in for the vendor CAMS3 client core (Rennovio.Cams.Client.Core / .Config): message bus, config file, logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using Rennovio.Cams.Core;

namespace Rennovio.Cams.Client.Core
{
    public interface IMessageExchangeUser { void MessageReceiveHandler(object message); }
    public interface IOrderedDataInit { void OrderedDataInit(int serverId); }
    public interface IConfiguration { Rennovio.Cams.Client.Modules.ServerCommModule ServerCommModule { get; } }
    public interface IMapControl { }
    public enum FingerprintType { Client, SDK }
    public enum MessageSeverity { Minor, Major }
    public enum LogCategory { System }
    public enum Cams3ClientMessageType { Normal = 0, Shutdown = 1, CheckServerAndClientLicenceData = 2 }
    public enum Cams3ShutdownType { NormalCause = 0 }

    public enum MessageType : uint
    {
        ClientLicenceMessage = 100, ConnectionStatusMessage, ControllerStatusMessage, LicenceError, ServerLicenceError,
        TrialLicenceReminder, ServerMode_Set, OutstandingAlarmsList, EventDataMessage, NewClientEvent, ClientEventUpdate,
        ClientEventsUpdate, NewZoneAlarmMessage, NewSensorAlarmMessage, NewSystemAlarmMessage, NewExternalAlarmMessage,
        AlarmAckMessage, AlarmAckMultiple, ResetSystemAlarms, ResetSensorAlarms, ResetZoneAlarms, ZoneInfoUpdate,
        ZoneInfoChange, SensorInfoChange, ControllerInfoUpdate, ControllerInfoChange, RedunancyStatusMessage,
        SingleAlarmAck = 500, ClientEventAcknowledge, IsolateIndividual, AutoAckSet, ForceFailoverToPartner,
        AutoAckStatus = 866, RedundancyStatusRequest = 1377
    }

    public class Cams3ClientMessage
    {
        public Cams3ClientMessage(int clientMessageType, uint messageType, object message = null)
        { ClientMessageType = clientMessageType; MessageType = messageType; Message = message; }
        public int ClientMessageType { get; private set; }
        public uint MessageType { get; private set; }
        public object Message { get; private set; }
    }

    /// <summary>Local message bus: posted messages are queued and handed, in order on one thread, to the subscribers of their type.</summary>
    public class MessageExchange
    {
        private readonly Dictionary<uint, List<IMessageExchangeUser>> subs = new Dictionary<uint, List<IMessageExchangeUser>>();
        private readonly Queue<KeyValuePair<Cams3ClientMessage, bool>> queue = new Queue<KeyValuePair<Cams3ClientMessage, bool>>();
        private bool closed;
        public ManualResetEvent ShutdownEvent { get; } = new ManualResetEvent(false);
        internal Action<Cams3ClientMessage> Outbound;   // the server connection (ServerCommModule)

        public MessageExchange() { new Thread(Run) { IsBackground = true }.Start(); }

        public void SubscribeToMessage(IMessageExchangeUser user, uint type)
        {
            lock (subs) { if (!subs.ContainsKey(type)) subs[type] = new List<IMessageExchangeUser>(); subs[type].Add(user); }
        }

        /// <summary>Client side: to local subscribers of the type, else to the server.</summary>
        public void PostMessage(Cams3ClientMessage msg) { Enqueue(msg, false); }

        /// <summary>Server side: a message from the server, to local subscribers only.</summary>
        internal void Receive(Cams3ClientMessage msg) { Enqueue(msg, true); }

        private void Enqueue(Cams3ClientMessage msg, bool fromServer)
        {
            lock (queue) { if (closed) return; queue.Enqueue(new KeyValuePair<Cams3ClientMessage, bool>(msg, fromServer)); Monitor.Pulse(queue); }
        }

        public void Close() { lock (queue) { closed = true; Monitor.Pulse(queue); } }

        private void Run()
        {
            while (true)
            {
                Cams3ClientMessage msg; bool fromServer;
                lock (queue)
                {
                    while (queue.Count == 0 && !closed) Monitor.Wait(queue);
                    if (queue.Count == 0) break;
                    var item = queue.Dequeue(); msg = item.Key; fromServer = item.Value;
                }
                List<IMessageExchangeUser> users = null;
                lock (subs) if (subs.TryGetValue(msg.MessageType, out var l)) users = new List<IMessageExchangeUser>(l);
                if (!fromServer && (users == null || msg.ClientMessageType != 0)) Outbound?.Invoke(msg);
                else if (users == null) continue;
                else foreach (var u in users) { try { u.MessageReceiveHandler(msg); } catch (Exception ex) { ClientLogger.Instance.Log("Client_Dispatch", MessageSeverity.Major, LogCategory.System, "MessageExchange", ex.Message, ex.StackTrace); } }
            }
            ShutdownEvent.Set();
        }
    }

    public class ClientLogger
    {
        public static ClientLogger Instance { get; } = new ClientLogger();
        public void Log(string id, MessageSeverity severity, LogCategory category, string source, params string[] text)
        { Console.Error.WriteLine("{0} {1} {2}: {3}", severity, id, source, string.Join(" ", text)); }
    }

    public static class Logger { public static MessageExchange messageExchange; }

    public class ErrorHandler
    {
        public static ErrorHandler Instance { get; } = new ErrorHandler();
        public static MessageExchange messageExchange;
        public ClientLogger logger;
    }

    public static class RegistryInfo
    {
        /// <summary>The CAMS install's bin folder, from the registry; the running program's folder when not set.</summary>
        public static string GetBinDirectory()
        {
            var v = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Rennovio\CAMS3", "BinDirectory", null) as string;
            return (v ?? AppDomain.CurrentDomain.BaseDirectory).TrimEnd('/', '\\');
        }
    }

    public delegate void ConnectionStatusEventHandler(object sender, ConnectionStatusChangedEventArgs e);
    public delegate void ConnectionStatusExEventHandler(object sender, ConnectionStatusChangedExEventArgs e);
    public class ConnectionStatusChangedEventArgs : EventArgs
    { public ConnectionStatusChangedEventArgs(bool c) { Connected = c; } public bool Connected { get; } }
    public class ConnectionStatusChangedExEventArgs : ConnectionStatusChangedEventArgs
    { public ConnectionStatusChangedExEventArgs(bool c, string server) : base(c) { Server = server; } public string Server { get; } }
    public delegate void CtrlStatusEventHandler(object sender, CtrlAddedEventArgs e);
    public class CtrlAddedEventArgs : EventArgs { public CtrlAddedEventArgs(CtrlData c) { Ctrl = c; } public CtrlData Ctrl { get; } }
    public delegate void ZoneAlarmEventHandler(object sender, ZoneAlarmEventArgs e);
    public class ZoneAlarmEventArgs : EventArgs { public ZoneAlarmEventArgs(ZoneAlarmData a) { ZoneAlarmData = a; } public ZoneAlarmData ZoneAlarmData { get; } }
    public delegate void SensorAlarmEventHandler(object sender, SensorAlarmEventArgs e);
    public class SensorAlarmEventArgs : EventArgs { public SensorAlarmEventArgs(SensorAlarmData a) { SensorAlarmData = a; } public SensorAlarmData SensorAlarmData { get; } }
    public delegate void SystemAlarmEventHandler(object sender, SystemAlarmEventArgs e);
    public class SystemAlarmEventArgs : EventArgs { public SystemAlarmEventArgs(AlarmData a) { AlarmData = a; } public AlarmData AlarmData { get; } }
    public delegate void ExternalAlarmEventHandler(object sender, ExternalAlarmEventArgs e);
    public class ExternalAlarmEventArgs : EventArgs { public ExternalAlarmEventArgs(ExternalAlarmData a) { ExternalAlarmData = a; } public ExternalAlarmData ExternalAlarmData { get; } }
    public delegate void AlarmAcknowledgedEventHandler(object sender, AlarmAcknowledgedEventArgs e);
    public class AlarmAcknowledgedEventArgs : EventArgs { public AlarmAcknowledgedEventArgs(AlarmAcknowledgedData a) { AckData = a; } public AlarmAcknowledgedData AckData { get; } }
    public delegate void ZoneAlarmResetEventHandler(object sender, ZoneAlarmResetEventArgs e);
    public class ZoneAlarmResetEventArgs : EventArgs { public ZoneAlarmResetEventArgs(List<ZoneAlarmData> a) { Alarms = a; } public List<ZoneAlarmData> Alarms { get; } }
    public delegate void SensorAlarmResetEventHandler(object sender, SensorAlarmResetEventArgs e);
    public class SensorAlarmResetEventArgs : EventArgs { public SensorAlarmResetEventArgs(List<SensorAlarmData> a) { Alarms = a; } public List<SensorAlarmData> Alarms { get; } }
    public delegate void SystemAlarmResetEventHandler(object sender, SystemAlarmResetEventArgs e);
    public class SystemAlarmResetEventArgs : EventArgs { public SystemAlarmResetEventArgs(List<AlarmData> a) { Alarms = a; } public List<AlarmData> Alarms { get; } }
    public delegate void EventDataEventHandler(object sender, EventDataEventArgs e);
    public class EventDataEventArgs : EventArgs { public EventDataEventArgs(ClientEventData d) { Event = d; } public ClientEventData Event { get; } }
}

namespace Rennovio.Cams.Client.Config
{
    public enum MeasurementUnits { Meters, Feet }
    public enum ProjectionType { LatLong, Grid }
    public enum LatLongFormat { DecimalDegrees, DegreesMinutesSeconds }
    public enum EllipsoidId { WGS84, Swedish45, GRS80 }

    public class GeoProjectionConverter
    {
        public EllipsoidId Ellipsoid { get; private set; }
        public void SetReferenceEllipsoid(EllipsoidId id) { Ellipsoid = id; }
    }

    /// <summary>A CAMS XML settings file: root/section/name element text.</summary>
    public class CamsXmlFile
    {
        private readonly string path, rootName;
        private XmlElement root;
        public CamsXmlFile(string path, string rootName) { this.path = path.Replace('\\', Path.DirectorySeparatorChar); this.rootName = rootName; }

        public bool Initialize()
        {
            try { var d = new XmlDocument(); d.Load(path); root = d.DocumentElement; return root.Name == rootName; }
            catch (Exception) { return false; }
        }

        public T GetProperty<T>(string section, string name, T defaultValue)
        {
            var n = root?.SelectSingleNode(section + "/" + name);
            return n == null ? defaultValue : (T)Convert.ChangeType(n.InnerText, typeof(T));
        }
    }
}

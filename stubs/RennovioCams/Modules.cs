// Stand-in for the vendor CAMS3 client modules (Rennovio.Cams.Client.Modules): each reads its part of the connected CAMS server's data.
using System;
using System.Collections.Generic;
using System.Linq;
using Rennovio.Cams.Client.Config;
using Rennovio.Cams.Client.Core;
using Rennovio.Cams.Core;
using Rennovio.Client.Core.Communications;

namespace Rennovio.Cams.Client.Modules
{
    public abstract class CamsModule
    {
        protected readonly IConfiguration config;
        protected readonly MessageExchange messageExchange;
        protected CamsModule(IConfiguration config, MessageExchange mx) { this.config = config; messageExchange = mx; }
        protected CamsServer Server => config.ServerCommModule?.Server;
        protected List<T> Read<T>(Func<CamsServer, IEnumerable<T>> f) { var s = Server; if (s == null) return new List<T>(); lock (s) return f(s).ToList(); }
        public IMapControl MapControl { get; private set; }
        public virtual void Initialise(CamsXmlFile file) { }
        public virtual void Start() { }
        public virtual void Shutdown() { }
        public void SetMapControl(IMapControl map) { MapControl = map; }
    }

    /// <summary>Connection to the CAMS server named in the config (server_comms/server_name).</summary>
    public class ServerCommModule : CamsModule
    {
        private string serverName;
        public ServerCommModule(IConfiguration config, MessageExchange mx, FingerprintType fingerprint) : base(config, mx) { }
        public Guid ClientId { get; private set; }
        public new CamsServer Server { get; private set; }

        public override void Initialise(CamsXmlFile file)
        {
            serverName = file.GetProperty("server_comms", "server_name", "");
            ClientId = Guid.NewGuid();
        }

        public override void Start()
        {
            Server = CamsServer.Find(serverName);
            messageExchange.Outbound = m => Server?.FromClient(this, m);
            Server?.Connect(this);
        }

        public override void Shutdown() { Server?.Disconnect(this); }

        internal void Deliver(uint type, object msg) { messageExchange.Receive(new Cams3ClientMessage(0, type, msg)); }
    }

    public class ControllersModule : CamsModule
    {
        public ControllersModule(IConfiguration config, MessageExchange mx) : base(config, mx) { }
        public void GetControllers(int serverId, out Dictionary<int, CtrlData> ctrls) { ctrls = GetControllerList(serverId).ToDictionary(c => c.Id); }
        public List<CtrlData> GetControllerList(int serverId) { return Read(s => s.Controllers.Values); }
        public CtrlData GetCtrlDataById(int serverId, int id) { return GetControllerList(serverId).FirstOrDefault(c => c.Id == id); }
        public List<SensorData> GetAllSensors() { return Read(s => s.Sensors); }
        public List<SensorData> GetSensors(int serverId) { return GetAllSensors(); }
        public SensorData GetSensor(int serverId, int id) { return GetAllSensors().FirstOrDefault(x => x.Id == id); }
        public OtdrFibreBreak GetOtdrFibreBreak(int serverId, int sensorId)
        { return Read(s => s.FibreBreaks.Where(f => f.Key == sensorId).Select(f => f.Value)).FirstOrDefault(); }
    }

    public class ZonesModule : CamsModule
    {
        public ZonesModule(IConfiguration config, MessageExchange mx) : base(config, mx) { }
        public List<ZoneData> GetAllZones() { return Read(s => s.Zones.Values); }
        public ZoneData GetZone(int serverId, int id) { return GetAllZones().FirstOrDefault(z => z.Id == id); }
    }

    public class AlarmsModule : CamsModule
    {
        public AlarmsModule(IConfiguration config, MessageExchange mx) : base(config, mx) { }
        public List<AlarmData> GetAlarms() { return Read(s => s.Alarms); }
        public List<ClientEventData> GetEvents() { return Read(s => s.Events); }
        public bool GetAutoAckState(int reqId) { return Read(s => new[] { s.AutoAck.Enabled }).FirstOrDefault(); }
    }

    public class BarriersModule : CamsModule { public BarriersModule(IConfiguration c, MessageExchange mx) : base(c, mx) { } }
    public class IsolationsModule : CamsModule { public IsolationsModule(IConfiguration c, MessageExchange mx) : base(c, mx) { } }
    public class LoggerModule { }
    public class BitmapsModule { }
    public class DevicesModule { }
}

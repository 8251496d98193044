/*
 * Root node that owns the transport connection, routes every received packet to the nodes whose
 * location matches it, and tracks link health. onInit connects with the "ip" and "port" parameters
 * and starts a background thread that sends a KeepAlivePacket every "ping" seconds. That thread
 * marks the node CONNECTED or DISCONNECTED from the time of the last KEEP_ALIVE packet.
 * parseResponse and keepAlive both change DeviceState, whose methods are synchronized, and
 * _isActive ends the loop on disable or release.
 */
using System;
using System.Threading;
using SharpHandlers;
using ITV.Misc;
using QuadeDor.Protocol;

namespace QuadeDor
{
    class GarlerexServer : AbstractTreeBase
    {
        private Transport _transport;
        private Thread _threadKeepAlive;
        private bool _isActive;

        /// <summary>
        /// Set on each KEEP_ALIVE packet; until the first one arrives it holds DateTime's default
        /// value, so the first loop pass marks the node DISCONNECTED.
        /// </summary>
        internal DateTime TimeKeepAlive { get; set; }

        private int _keepAliveTime
        {
            get { return ItvParams.GetParamAsInt32("ping"); }
        }

        public GarlerexServer(string id, SharpUtils.CreateChildDelegate creator)
            : base(id, creator)
        { }
        protected override void onInit(Msg message)
        {
            base.onInit(message);
            
            _transport = new Transport();
            // The handler is attached before Connect so that it is in place for the first
            // response.
            _transport.OnResponse += parseResponse;
            _transport.Connect(ItvParams.GetParam("ip"), ItvParams.GetParamAsInt32("port"));

            _threadKeepAlive = new Thread(keepAlive);
            _threadKeepAlive.IsBackground = true;
            _isActive = true;
            _threadKeepAlive.Start();
        }
        
        internal override Location GetLocation()
        {
            return new Location(null, null, null);
        }
        protected override void onDisable()
        {
            _isActive = false;
            _transport.Disconnect();
        }
        public override void Release()
        {
            _isActive = false;
            _transport.Disconnect();
        }

        private void keepAlive()
        {
            while (_isActive)
            {
                // Allows two missed intervals, e.g. with ping 5 the node goes DISCONNECTED after
                // 10 seconds without a KEEP_ALIVE. SetMainState raises no event when the state is
                // unchanged, so repeated passes in the same state send nothing.
                if (DateTime.Now - TimeKeepAlive > new TimeSpan(0, 0, _keepAliveTime * 2))
                    DeviceState.SetMainState("DISCONNECTED");
                else
                    DeviceState.SetMainState("CONNECTED");  

                _transport.Send(new KeepAlivePacket()); 
                
                Thread.Sleep(_keepAliveTime * 1000);
            }
        }

        protected override void onSetParams(Msg oldParams)
        {
            // Parameters are compared as strings, and the connection is rebuilt only when ip or
            // port changed.
            if (ItvParams.GetParam("ip") != oldParams.GetParam("ip") || ItvParams.GetParam("port") != oldParams.GetParam("port"))
                _transport.Reconnect(ItvParams.GetParam("ip"), ItvParams.GetParamAsInt32("port")); 
        }
        
        protected override void OnSetState(object sender, EventArgs e)
        {
            base.OnSetState(sender, e);
            // Runs after every state change, flags included, so a flag change while CONNECTED
            // sends "CONNECT" again.
            switch (DeviceState.PrimaryState)
            {
                case "CONNECTED":
                    base.SendMessage("CONNECT", Garlerex_run.Properties.Resources.Conn);
                    return;

                case "DISCONNECTED":
                    base.SendMessage("DISCONNECT", Garlerex_run.Properties.Resources.Disc);
                    return;
            }
        }

        private void parseResponse(object sender, ResponseArgs e)
        {
            var packetCommand = new Protocol.Packet(e.Command);
            // Each candidate's location is the receiver of Equals, so a RangeLocation zone or line
            // matches any packet id inside its range.
            var connectedDevices = base.FindAllChildren<AbstractTreeBase>(x => x.GetLocation().Equals(packetCommand.GetLocation()), true);

            // The server's all-null location matches every packet whose unit and line are both
            // empty or non-numeric, whatever its object id.
            if (GetLocation().Equals(packetCommand.GetLocation()))  
                 connectedDevices.Add(this);  
            
            // For an unmatched "MSG" packet, the line and object id are dropped and the packet
            // goes to the node located at that unit alone, which is the controller location.
            if (connectedDevices.Count == 0 && packetCommand.Msg == "MSG")
                connectedDevices = base.FindAllChildren<AbstractTreeBase>(x => x.GetLocation().Equals(new Location(packetCommand.GetLocation().Unit, null, null)), true);    

            foreach (AbstractTreeBase device in connectedDevices)
                device.ReceiveEvent(packetCommand);
        }
        internal override void ReceiveEvent(Protocol.Packet partCommand)
        {
            switch (partCommand.Objectid)
            {
                case SysMsgObjIdNotice.COMM_ISSUES_WITH_MAIN_CONTROLLER: //SERVER_STATUS_INTERFACE

                    if (partCommand.Status == "A")
                    {
                        this.DeviceState.AddState("COMM_WITH_MAIN_CNR_ERR");
                        base.SendMessage("COMM_WITH_MAIN_CNR_ERR", Garlerex_run.Properties.Resources.Conn);
                    }
                    else 
                    {
                        this.DeviceState.RemoveState("COMM_WITH_MAIN_CNR_ERR");
                        base.SendMessage("COMM_WITH_MAIN_CNR", Garlerex_run.Properties.Resources.Conn); 
                    }

                    break;

                case SysMsgObjIdNotice.WEATHER_MODE: //TASK_MODE_WEATHER

                    if (partCommand.Status == "N")
                    {
                        this.DeviceState.AddState("WEATHER_MODE");
                        base.SendMessage("WEATHER_MODE_ON", Garlerex_run.Properties.Resources.WeatherMode);
                    }
                    else 
                    {
                        this.DeviceState.RemoveState("WEATHER_MODE"); 
                        base.SendMessage("WEATHER_MODE_OFF", Garlerex_run.Properties.Resources.WeatherMode);
                    }

                    break;

                case SysMsgObjIdNotice.KEEP_ALIVE: //CHECK_LIVE_STATUS

                    TimeKeepAlive = DateTime.Now;
                    break;

                case SysMsgObjIdNotice.REQUEST_FOR_ACTIVE_MESSAGES: //JOURNAL_UPDATE

                    base.SendMessage("REQUEST_FOR_ACTIVE_MESSAGES", Garlerex_run.Properties.Resources.RequestForActiveMessages);

                    break;    
            }
        }
    }
}

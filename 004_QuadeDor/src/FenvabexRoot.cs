/*
 * Root of the device tree, which owns the serial Connector. onInit creates and starts it from the
 * port and baud parameters; onSetParams restarts it, and Release stops it. Received packets are
 * accepted only from the node whose address is the bit-reversed Number parameter. Status packets
 * become a DeviceEvent, which ProcessEvent routes by event type to a child area, loop, input or
 * output; areas and zones call MakeFire or MakeChildFault back on this node. Core messages are
 * turned into packets queued on the connector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using System.IO;
using DebugForm;
using QuadeDor.fenvabex_run.Properties;

namespace QuadeDor
{
    class FenvabexRoot : TreeBase
    {
        Connector _connector;
        /// <summary>
        /// The two reset actions also run ProcessReset; every action is then sent on with Param1 as
        /// its number.
        /// </summary>
        void processActionEvent(DeviceEvent e)
        {
            switch (e.Param1)
            {
                case FenvabexEvents.RESET_OUTPUTS:
                case FenvabexEvents.SYSTEM_RESET:
                    ProcessReset();
                    break;
            }
            sendMessage(String.Format(FenvabexEvents.ACTION, e.Param1), string.Empty);
        }
        /// <summary>
        /// Every General event puts the root into Fault as well as sending the message.
        /// </summary>
        void processGeneralEvent(DeviceEvent e)
        {
            injectStateAndSend(FenvabexStates.Fault);
            sendMessage(String.Format(FenvabexEvents.GENERAL, e.Param1), string.Empty);
        }
        void processAreaEvent(DeviceEvent e)
        {
            // Area events carry the area number in Param2 and Zone events carry it in Param6; the
            // area then finds the zone by Param2.
            var areaNumber = e.EventType == EventTypes.Area ? e.Param2 : e.Param6;
            var tuple = _childs.FirstOrDefault(l => l.Item3 is FenvabexArea && l.Item3.Number == areaNumber);
            if (tuple != null)
            {
                tuple.Item3.ProcessEvent(e);
            }
        }
        void processLoopEvent(DeviceEvent e)
        {
            var tuple = _childs.FirstOrDefault(l => l.Item3 is FenvabexLoop && l.Item3.Number == e.Param2);
            if (tuple != null)
            {
                tuple.Item3.ProcessEvent(e);
            }
        }
        /// <summary>
        /// Finds the first direct child of type T with the given Number; an event with no match is
        /// dropped.
        /// </summary>
        void processChildEvent<T>(DeviceEvent e, int number)
        {
            var tuple = _childs.FirstOrDefault(l => l.Item3 is T && l.Item3.Number == number);
            if (tuple != null)
            {
                tuple.Item3.ProcessEvent(e);
            }
        }
        /// <summary>
        /// Adds CHILD_DISABLE when any loop reports a disabled sensor and removes it when none
        /// does; states are sent only when this changes.
        /// </summary>
        internal void MakeChildDisableEnable()
        {
            var areAnyChildDisable = _childs.Any(c => c.Item3 is FenvabexLoop && (c.Item3 as FenvabexLoop).AreAnySensorDisabled());
            var currentState = _currentStates.Contains(FenvabexStates.CHILD_DISABLE);

            if (!currentState && areAnyChildDisable)
            {
                injectStateAndSend(FenvabexStates.CHILD_DISABLE);
            }
            else if (areAnyChildDisable == false && currentState)
            {
                _currentStates.Remove(FenvabexStates.CHILD_DISABLE);
                sendStates();
            }
        }
        internal void MakeChildFault()
        {
            injectStateAndSend(FenvabexStates.ChildFault);
        }
        internal void MakeFire()
        {
            injectStateAndSend(FenvabexStates.Fire);
        }
        internal override void ProcessEvent(DeviceEvent e)
        {
            e.Trace();
            switch (e.EventType)
            {
                case EventTypes.Action:
                    processActionEvent(e);
                    break;
                case EventTypes.General:
                    processGeneralEvent(e);
                    break;
                case EventTypes.Area:
                case EventTypes.Zone:
                    processAreaEvent(e);                    
                    break;
                case EventTypes.Sensor:
                case EventTypes.Loop:
                    processLoopEvent(e);
                    break;
                case EventTypes.Input:
                    // Input and output numbers combine Param2 (high byte) and Param3 (low byte): 1
                    // and 4 give 260.
                    processChildEvent<FenvabexInput>(e, (e.Param2 << 8) | e.Param3);
                    break;
                case EventTypes.Output:
                    processChildEvent<FenvabexOutput>(e, (e.Param2 << 8) | e.Param3);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Returns false when the payload does not decode; onPacketReceived ignores the result.
        /// </summary>
        bool processStatus(Packet packet)
        {
            DeviceStatus status;
            if (!DeviceStatus.TryParseStatus(packet.Data, out status))
            {
                return false;
            }
            ProcessEvent(status.Event);
            return true;
        }
        /// <summary>
        /// Reverses the bit order of a byte: 0x01 becomes 0x80, and 0x06 (00000110) becomes 0x60
        /// (01100000).
        /// </summary>
        byte correction(byte source)
        {
            byte result = 0;
            for (int i = 0; i < 8; i++)
            {
                if ((source & (1 << i)) != 0)
                {
                    result = (byte)(result | (1 << (7 - i)));
                }
            }
            return result;
        }
        void onPacketReceived(object sender, DataArgs e)
        {
            // The configured Number is compared with NodeFrom in bit-reversed form and recomputed
            // for every packet. Packets from any other node are ignored, including ones that
            // Connector has already acknowledged.
            var addr = correction(_params.GetParamAsByte(FenvabexParams.Number));
            if (e.Packet.NodeFrom != addr)
            {
                return;
            }
            if (e.Packet.Command == (byte)CommandTypes.CMD_STATUS)
            {
                processStatus(e.Packet);
            }
            else if (e.Packet.Command == (byte)CommandTypes.CMD_READ_SEN_VAL) // NON VOLATILE
            {
                // The loop is chosen by the first data byte of the packet.
                var lp = _childs.FirstOrDefault(c => c.Item3 is FenvabexLoop && c.Item3.Number == e.Packet.Data[0]);
                if (lp != null)
                {
                    (lp.Item3 as FenvabexLoop).ProcessSensorNonVolatileData(e.Packet);
                }
            }
            else if (e.Packet.Command == (byte)CommandTypes.CMD_SET_UP) // SETUP
            {
                var str = FenvabexSetUpTextHelper.GetSetUpString(e.Packet.Data[0]);
                SendSysMessage(string.Format("SetUp reply: " + str));
            }
        }
        void onLinkChanged(object sender, LinkArgs e)
        {
            // The reason text is cut to its first 60 characters, so a long exception text passes
            // only its start.
            doLinkRoutine(e.Link, e.Param0.Length > 60 ? e.Param0.Substring(0, 60) : e.Param0);
        }
        public FenvabexRoot(string id)
            : base(id)
        {
            // The flag is static, so constructing any root clears it for all of them.
            IsInitsReceived = false;
        }
        internal static bool IsInitsReceived { get; private set; }
        internal static event EventHandler OnInitsReceived;
        protected override int getAddressStage()
        {
            return 1;
        }
        /// <summary>
        /// The core sender is set up before the connector starts, so link events raised from then
        /// on can reach the core. The port name is "COM" plus the port parameter. CheckInit is sent
        /// last; a CheckPassed message later sets IsInitsReceived in onMessage.
        /// </summary>
        protected override void onInit(Msg message)
        {
            CoreSenderSingleton.Init(MessageSender);            
            _countReconnect = message.GetParamAsInt32("count_reconnect");

            _connector = new Connector();
            _connector.OnPacketReceived += new EventHandler<DataArgs>(onPacketReceived);
            _connector.OnLinkChanged += new EventHandler<LinkArgs>(onLinkChanged);
            _connector.Start("COM" + message.GetParam("port"), message.GetParamAsInt32("baud"));
            CoreSenderSingleton.SendToCore(new Msg(message.SourceType, message.SourceId, FenvabexEvents.CheckInit));
        }
        /// <summary>
        /// Start stops the running connector itself, so changed settings take effect through a full
        /// restart.
        /// </summary>
        protected override void onSetParams(Msg message)
        {
            _countReconnect = message.GetParamAsInt32("count_reconnect");
            _connector.Start("COM" + message.GetParam("port"), message.GetParamAsInt32("baud"));
        }

        /// <summary>
        /// Replays frames from ALP.txt in the working directory, one frame per line written as
        /// space-separated hex bytes. Each line goes through the same status decoding as a received
        /// packet, without the node check. A word that is not hex makes Byte.Parse throw.
        /// </summary>
        void doSome(int index)
        {
            var lines = File.ReadAllLines("ALP.txt");
            foreach (var line in lines)
            {
                var words = line.Split(' ');
                var data = new List<byte>();
                foreach (var word in words)
                {
                    data.Add(Byte.Parse(word, System.Globalization.NumberStyles.HexNumber));  
                }
                var packet = Packet.Parse(data);
                if (packet != null)
                {
                    DeviceStatus status;
                    if (DeviceStatus.TryParseStatus(packet.Data, out status))
                    {
                        ProcessEvent(status.Event);
                        status.Event.Trace();
                    }
                }
            }
        }
        internal void AddReact(byte command, bool isRequest, params byte[] data)
        {
            _connector.AddReact(command, new List<byte>(data), isRequest);
        }
        /// <summary>
        /// Every action is first checked against the network-key table; a match queues
        /// CMD_SET_NETWORK with the mapped byte and makes the key the response. The switch then
        /// handles the remaining actions, where ACCESS replaces the response. The command is always
        /// reported as done, with an empty response when nothing matched.
        /// </summary>
        protected override void onMessage(Msg message)
        {
            var resp = string.Empty;
            KeyValuePair<string, byte> pair;
            if (FenvabexUtils.TryGetNetworkKeyByReact(message.Action, out pair))
            {
                _connector.AddReact((byte)CommandTypes.CMD_SET_NETWORK, new List<byte>() { pair.Value }, false);    //изменение режима перепрограммирования
                resp = pair.Key;
            }
            switch (message.Action)
            {
                case FenvabexReacts.CheckPassed:
                    IsInitsReceived = true;
                    if (OnInitsReceived!=null) OnInitsReceived(this, new EventArgs());
                    break;
                case "DO_SOME":
                    doSome(message.GetParamAsInt32("some"));
                    break;
                case FenvabexReacts.ACCESS:
                    // Connector moves to AccessOk when the panel later sends a session-init frame
                    // whose first data byte is 0x05.
                    _connector.AddReact((byte)CommandTypes.CMD_INIT_SESSION, new List<byte>() { ((byte)CommandTypes.CMD_INIT_SESSION_P1_ENG), ((byte)CommandTypes.CMD_INIT_SESSION_P2_ENG) }, false); //запрос регистрации инженерного уровня
                    resp = Resources.OpEchoAccess;
                    break;
            }
            notifyCmdDoneWithOp(message, resp);
        }

        /// <summary>
        /// Sensor and Zone map to the parent types Loop and Area; only the six listed types are
        /// accepted.
        /// </summary>
        protected override bool isMyChildType(string type, out string parentType)
        {
            parentType = string.Empty;
            switch (type)
            {
                case FenvabexDevices.Input:
                    parentType = FenvabexDevices.Input;
                    break;
                case FenvabexDevices.Output:
                    parentType = FenvabexDevices.Output;
                    break;
                case FenvabexDevices.Loop:
                    parentType = FenvabexDevices.Loop;
                    break;
                case FenvabexDevices.Sensor:
                    parentType = FenvabexDevices.Loop;
                    break;
                case FenvabexDevices.Area:
                    parentType = FenvabexDevices.Area;
                    break;
                case FenvabexDevices.Zone:
                    parentType = FenvabexDevices.Area;
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// _connector exists only after onInit, hence the null check.
        /// </summary>
        public override void Release()
        {
            if (_connector != null)
            {
                _connector.Stop();
            }
        }
    }
}

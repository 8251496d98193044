using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ITV.Misc;
using SharpUtils;

namespace QuadeDor
{
    /// <summary>
    /// Root object (INTREPID3): opens the primary and backup ports (_port, _backup_port: COM numbers), polls each
    /// device in turn on its PollUnit's port (queued commands first, then the poll), hands every answer to the
    /// device and its sub-objects, reports port state and runs the device search (reacts SEARCH_BEGIN, SEARCH_END).
    /// </summary>
    class Intrepid3 : IntrepidTreeBase
    {
        private readonly DeviceFinder _finder = new DeviceFinder();
        private List<PollUnit> _units = new List<PollUnit>();
        private Thread _pollThread;
        private volatile bool _stop;

        internal Intrepid3(string id, CreateChildDelegate creator)
            : base(id, creator)
        {
            foreach (var port in new[] { PortSingleton.PrimaryInstance, PortSingleton.BackupInstance })
            {
                port.PortStateChanged += onPortStateChanged;
                port.PortFailOperation += onPortFailOperation;
            }
            _finder.ReadingBegin += (s, e) => sendMessage(IntrepidEvents.SEARCH_BEGIN, e.Description);
            _finder.ReadingProgress += onSearchProgress;
            _finder.ReadingEnd += onSearchEnd;
        }

        /// <summary>Rebuilds the poll list from the devices in the tree; a device already listed keeps its port.</summary>
        internal void PollDevicesListChanged()
        {
            var units = _units;
            _units = FindAllChildren<IntrepidDeviceObj>().Select(d => units.FirstOrDefault(u => u.Device == d) ?? new PollUnit(d)).ToList();
        }

        public override void OnMessage(ref Msg msg)
        {
            base.OnMessage(ref msg);
            if (msg.Action == "DELETE" || msg.Action == "DISABLE_OBJ")
            {
                PollDevicesListChanged();
            }
        }

        protected override void onInit(Msg message)
        {
            openPort(PortSingleton.PrimaryInstance, false);
            openPort(PortSingleton.BackupInstance, false);
            if (_pollThread == null)
            {
                _pollThread = new Thread(pollLoop) { IsBackground = true };
                _pollThread.Start();
            }
        }

        protected override void onSetParams(Msg oldParams)
        {
            openPort(PortSingleton.PrimaryInstance, false);
            openPort(PortSingleton.BackupInstance, false);
        }

        protected override void onMessage(Msg message)
        {
            if (message.Action == IntrepidEvents.SEARCH_END)
            {
                _finder.Stop();
            }
            if (message.Action != IntrepidEvents.SEARCH_BEGIN)
            {
                return;
            }

            // The bounds come with the react, else from the root's parameters.
            var source = message.ContainsParam(IntrepidParams.FIND_BEGIN) ? message : ItvParams;
            byte first, last;
            if (byte.TryParse(source.GetParam(IntrepidParams.FIND_BEGIN), out first) && byte.TryParse(source.GetParam(IntrepidParams.FIND_END), out last))
            {
                _finder.Begin(new KeyValuePair<byte, byte>(first, last));
            }
            else
            {
                SendSysMessage(intrepid3_run.Properties.Resources.IncorrectBounds);
            }
        }

        public override void Release()
        {
            _stop = true;
            _finder.Stop();
            if (_pollThread != null)
            {
                _pollThread.Join();
            }
            foreach (var port in new[] { PortSingleton.PrimaryInstance, PortSingleton.BackupInstance })
            {
                port.PortStateChanged -= onPortStateChanged;
                port.PortFailOperation -= onPortFailOperation;
                port.UnInit();
                port.PortStateNormal = false;
            }
        }

        /// <summary>An empty port number leaves that port closed. Quiet: a failed open sends no event.</summary>
        private void openPort(PortSingleton port, bool quiet)
        {
            var name = ItvParams.GetParam(port.IsPrimary ? IntrepidParams.MASTER_PORT : IntrepidParams.BACKUP_PORT);
            if (name.Length == 0)
            {
                port.UnInit();
                return;
            }

            var error = port.Init(new PortWorker("COM" + name));
            var opened = string.IsNullOrEmpty(error);
            if (!opened && !quiet && !port.PortStateNormal)
            {
                sendMessage(port.IsPrimary ? IntrepidEvents.PORT_FAILED : IntrepidEvents.BACKUP_FAILED, error);
            }
            port.PortStateNormal = opened;
        }

        private void onPortStateChanged(object sender, EventArgs e)
        {
            var port = (PortSingleton)sender;
            sendMessage(port.IsPrimary
                ? (port.PortStateNormal ? IntrepidEvents.PORT_OPENED : IntrepidEvents.PORT_FAILED)
                : (port.PortStateNormal ? IntrepidEvents.BACKUP_OPENED : IntrepidEvents.BACKUP_FAILED));
        }

        /// <summary>An exchange found the port closed: try to open it again.</summary>
        private void onPortFailOperation(object sender, EventArgs e)
        {
            openPort((PortSingleton)sender, true);
        }

        private void pollLoop()
        {
            while (!_stop)
            {
                foreach (var unit in _units)
                {
                    IntrepidPacket packet;
                    while (!_stop && unit.Device.TryGetReact(out packet))
                    {
                        exchange(unit, packet);
                    }
                    packet = _stop ? null : unit.Device.Poll();
                    if (packet != null)
                    {
                        exchange(unit, packet);
                    }
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// With no answer on the unit's port, the unit moves to the other port (when that one is open) and
        /// asks again. The answer, or null for none, goes to the device and then to its sub-objects.
        /// </summary>
        private void exchange(PollUnit unit, IntrepidPacket packet)
        {
            var answer = unit.Port.SendPacketSyncToDevice(packet);
            if (answer == null && (unit.Port.IsPrimary ? PortSingleton.BackupInstance : PortSingleton.PrimaryInstance).IsOpen)
            {
                unit.TogglePort();
                answer = unit.Port.SendPacketSyncToDevice(packet);
            }

            lock (this)
            {
                try
                {
                    unit.Device.ProcessPacket(answer);
                    foreach (var sub in unit.Device.FindAllChildren<IntrepidSubObj>(true))
                    {
                        sub.ProcessPacket(answer);
                    }
                }
                catch (Exception ex)
                {
                    SendSysMessage(ex.Message);
                }
            }
        }

        private void onSearchProgress(object sender, ProgressArgs e)
        {
            var message = new Msg(CoreType, CoreId, IntrepidEvents.PROGRESS);
            message.SetParamInt(IntrepidParams.PROGRESS, e.Progress);
            SendMessage(message);
        }

        /// <summary>Each device found at an address no device of the tree has is created in the core under the root.</summary>
        private void onSearchEnd(object sender, EndReadingArgs e)
        {
            foreach (var packet in e.DevicesData)
            {
                var type = IntrepidObjects.GetTypeByPollCmd(IntrepidUtils.BytePairToShort(packet.PacketUserData[0], packet.PacketUserData[1]));
                if (type.Length > 0 && !FindAllChildren<IntrepidDeviceObj>().Any(d => d.DeviceAddress == packet.PacketSource))
                {
                    CreateObject(type, CoreId, IntrepidObjects.GetDeviceInfo(packet));
                }
            }
            sendMessage(IntrepidEvents.SEARCH_END, e.Description);
        }
    }
}

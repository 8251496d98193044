/*
 * Runs one sensor unit as a tree node and keeps its channel nodes in step with the unit. onInit
 * builds the work queue, the reconnect task, the worker thread and the state set, then sends
 * CHECK_INITS; an INITS_PASSED message binds a child Channel to the unit's matching channel.
 * SetSetupDevice binds the unit, subscribes to its alarm and disconnect events, and creates or
 * updates a child object for each of its channels. READ_CONFIG and SEND_CONFIG queue work that
 * managerTasks awaits in order. A disconnect from the current address starts reconnectAPU, which
 * queues a config read once connected.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using FSI.DeviceSDK.Config;
using FSI.DeviceSDK.Connect;
using FSI.DeviceSDK.FiberDefenderDevice;
using FSI.DeviceSDK.Input;
using ITV.Misc;
using QuadeDor.run.Utils;
using SharpUtils;
using Properties = QuadeDor.run.Properties;

#endregion

namespace QuadeDor.run.Devices
{
    internal class HeadDevice : TreeBase
    {
        private const string ALARM_FORMAT = "{0} - {1} {2} on device {3}";
        private States states;
        private ConcurrentQueue<Task> tasks;
        private Task taskReconnect;
        private Thread tasksManager;

        internal HeadDevice(Msg msg) : base(msg)
        {
        }

        internal IFiberDefenderAPUDevice APUDevice { get; private set; }

        internal List<IChannelDevice> Channels { get; private set; }

        internal IPAddress IPAddress { get; private set; }

        protected override void onInit(Msg message)

        {
            base.onInit(message);
            tasks = new ConcurrentQueue<Task>();
            // Created unstarted; netDisconnect starts it and swaps in a fresh one, since a Task
            // can be started only once.
            taskReconnect = new Task(reconnectAPU);
            tasksManager = new Thread(managerTasks);
            states = new States("FIBERSENSYS_DEVICE", SourceId);
            // Parse throws on a malformed address here, whereas onSetParams uses TryParse and
            // ignores one.
            IPAddress = IPAddress.Parse(ItvParams.GetParam("address"));
            SendMessage("CHECK_INITS", "");
            // The worker starts last, once the queue it polls exists.
            tasksManager.Start();
        }

        protected override void onSetParams(Msg oldParams)
        {
            IPAddress newIPAddress;
            string address = ItvParams.GetParam("address");

            try
            {
                // Reconnects only when the new address is valid and different; an invalid address
                // is silently ignored. The address is stored first, so the disconnect is not
                // reconnected to the old unit (see netDisconnect).
                if (IPAddress.TryParse(address, out newIPAddress) &&
                    !newIPAddress.Equals(IPAddress))
                {
                    IPAddress = newIPAddress;
                    if (APUDevice != null)
                        APUDevice.NetDisconnect();
                    SendMessage("CHECK_INITS", "");
                }
            }
            catch
            {
                SendMessage("ERROR", Properties.Resources.InvalidIP);
            }
        }

        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                case "INITS_PASSED":
                    {
                        if (Channels != null)
                        {
                            Channel fiberChannel = FindAllChildren<Channel>(x => x.SourceId == message.GetParam("ID_CHILD")).First();
                            // Device channel names carry the unit name as a prefix: with
                            // device_name "A", the channel "A.2" matches a child whose
                            // channel_name is "2".
                            IChannelDevice channel = Channels.First(x => x.Name.Replace(ItvParams.GetParam("device_name") + '.', string.Empty) == fiberChannel.ItvParams.GetParam("channel_name"));
                            if (channel != null)
                            {
                                fiberChannel.SetSetupChannel(channel);
                                return;
                            }
                        }
                        break;
                    }
                case "READ_CONFIG":
                    {
                        // Calling the async method starts its work at once; the queue only fixes
                        // the order in which managerTasks awaits the results.
                        tasks.Enqueue(readConfigAPU());
                        break;
                    }
                case "SEND_CONFIG":
                    {
                        tasks.Enqueue(setSettings());
                        break;
                    }
                case "HANDLE_ALARM":
                    {
                        states.RebuildStates("ALARM", false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Установка настроек устройства
        /// </summary>
        /// <param name="device">Устройство для установки</param>
        internal async Task SetSetupDevice(IFiberDefenderAPUDevice device)
        {
            APUDevice = device;
            // A unit bound again keeps one subscription of each.
            APUDevice.AlarmEvent -= alarmEvent;
            APUDevice.AlarmEvent += alarmEvent;
            APUDevice.NetDisconnectedEvent -= netDisconnect;
            APUDevice.NetDisconnectedEvent += netDisconnect;
            // Each child is cast to IChannelDevice, so a child of any other kind throws here.
            Channels = APUDevice.ChildDevices.Select(x => (IChannelDevice)x).ToList();
            foreach (var channel in Channels)
            {
                Channel fiberChannel = null;
                // Children are looked up again for each unit channel, so a match uses the tree as
                // it stands at that point.
                var children = FindAllChildren<Channel>(x => true);
                if (children != null)
                    fiberChannel = children.FirstOrDefault(y => y.ItvParams.GetParam("channel_name") ==
                                                        channel.Name.Replace(APUDevice.Name + '.', string.Empty));
                

                // A unit channel with no child of that name gets a create message for a new
                // channel object; otherwise the existing object is updated, both carrying the
                // settings read from the unit.
                if (fiberChannel == null)
                {
                    await Task.Run(() => SendMessage(
                        CoreMessageHelper.GetCreateObjectMessage("FIBERSENSYS_CHANNEL", SourceId,
                            FactoryDevice.ReadConfigChannel(channel, channel.Name.Replace(APUDevice.Name + '.', string.Empty)))));
                }
                else
                    await Task.Run(() => SendMessage(
                        CoreMessageHelper.GetUpdateObjectMessage("FIBERSENSYS_CHANNEL", fiberChannel.SourceId,
                            FactoryDevice.ReadConfigChannel(channel, channel.Name.Replace(APUDevice.Name + '.', string.Empty)))));
            }
        }
        /// <summary>
        /// Ends the queue loop, so the driver ends when its window closes.
        /// </summary>
        public override void Release()
        {
            base.Release();
            tasks = null;
        }
        private async Task setSettings()
        {
            // Channels are written one after another; each SetSettings reports its own failure as
            // an ERROR message rather than throwing.
            var children = FindAllChildren<Channel>(x => true);
            foreach (Channel channel in children)
            {
                await channel.SetSettings(FactoryDevice.GetConfigurationChannel(channel));
            }
        }

        private void reconnectAPU()
        {
            // The unit is held in a local, so the loop keeps working on the same object even if
            // APUDevice is replaced meanwhile.
            IFiberDefenderAPUDevice apu = APUDevice;
            SendMessage("SYS_INFO", string.Format(Properties.Resources.AttemptConnect, IPAddress));
            // Keeps retrying without any delay until the device reports that it is connected; a
            // failed attempt throws. It stops once the object's address is no longer the unit's:
            // INITS_PASSED links the unit at the new address.
            while (!apu.IsConnected)
            {
                if (!apu.IPAddress.Equals(IPAddress)) return;
                // A failed connect is swallowed so the loop simply tries again.
                try { apu.NetConnect(); } catch { }
            }
            // The root's unit list is shared, so it is changed only under a lock on it, as in
            // netDisconnect.
            lock (GetParent<Root>().APUs) GetParent<Root>().APUs.Add(apu);
            // A fresh connection is followed by a full config read, queued behind any pending
            // work.
            tasks.Enqueue(readConfigAPU());
            SendMessage("CONNECTED", "");
        }

        /// <summary>
        /// Формирует конфиг и передает его на сервер
        /// </summary>
        private async Task readConfigAPU()
        {
            if (APUDevice != null && APUDevice.IsConnected)
            {
                // Unit settings go out first, then each child channel's in turn, and the
                // completion message comes only after all of them.
                await Task.Run(() => SendMessage(
                        CoreMessageHelper.GetUpdateObjectMessage("FIBERSENSYS_DEVICE", SourceId,
                            FactoryDevice.ReadConfigAPU(APUDevice))));
                var children = FindAllChildren<Channel>(x => true);
                foreach (Channel channel in children)
                {
                    await channel.ReadConfigAPU();
                }
                SendMessage("SYS_INFO", Properties.Resources.ReadConfigCompleted);
            }
            else
            {
                SendMessage("SYS_INFO", Properties.Resources.NotConnect);
            }
        }
        /// <summary>
        /// Polls the queue every 10 ms while it is empty and awaits each dequeued task before
        /// taking the next; it stops when tasks is set to null.
        /// </summary>
        private async void managerTasks()
        {
            while (tasks != null)
            {
                Task taskEvent;
                // Dequeues the first element of the queue
                if (tasks?.TryDequeue(out taskEvent) == true)
                {
                    // After the first await that does not complete at once, the rest of the loop
                    // runs on a thread-pool thread rather than on tasksManager.
                    await taskEvent;
                }
                else Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Removes the unit from the root list before reconnecting, so it is not counted as
        /// connected in the meantime; reconnectAPU puts it back. A unit disconnected for a new
        /// address is not reconnected: INITS_PASSED links the unit at that address.
        /// </summary>
        private async void netDisconnect(object sender, EventArgs e)
        {
            lock (GetParent<Root>().APUs) GetParent<Root>().APUs.Remove(APUDevice);
            SendMessage("DISCONNECTED", "");
            if (!APUDevice.IPAddress.Equals(IPAddress)) return;
            // The current task is taken and replaced before it starts, so the next disconnect has
            // an unstarted task to run.
            Task reconnect = taskReconnect;
            taskReconnect = new Task(reconnectAPU);
            reconnect.Start();
            await reconnect;
        }

        private void alarmEvent(object sender, AlarmEventArgs e)
        {
            string typeAlarm = e.Type.ToString().ToUpper();
            string device = e.Device.Name;
            string time = e.Time.ToLongTimeString();
            // Any status other than AlarmOff counts as active: it adds the alarm type to the state
            // set, and AlarmOff removes it.
            Tuple<string, bool> valueStatus = Tuple.Create(e.Status.ToString(),
                (e.Status.ToString().Equals("AlarmOff") ? 0 : 1) == 1);

            // The state set is updated and sent first; the alarm text then goes out with the
            // upper-cased alarm type as its action.
            states.RebuildStates(typeAlarm, valueStatus.Item2);
            //Отправляет Alarm в родительское устройство
            SendMessage(typeAlarm, string.Format(ALARM_FORMAT, time, typeAlarm, e.Status, device));
        }
    }
}

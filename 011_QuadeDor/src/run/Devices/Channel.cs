#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using FSI.DeviceSDK.Config;
using FSI.DeviceSDK.FiberDefenderDevice;
using FSI.DeviceSDK.Input;
using ITV.Misc;
using QuadeDor.run.Utils;
using SharpUtils;
using Consts = QuadeDor.run.Consts;
using Properties = QuadeDor.run.Properties;

#endregion

namespace QuadeDor.run.Devices
{
    internal class Channel : TreeBase
    {
        /// <summary>
        /// Arguments in order: time, alarm type, status, device name.
        /// </summary>
        private const string ALARM_FORMAT = "{0} - {1} {2} on device {3}";
        private States states;
        private ConcurrentQueue<Task> tasks;
        private Thread tasksManager;

        internal IChannelDevice ChannelAPU { get; private set; }

        internal Channel(Msg msg) : base(msg)
        {
        }

        protected override void onInit(Msg message)
        {
            base.onInit(message);
            tasks = new ConcurrentQueue<Task>();
            tasksManager = new Thread(managerTasks);
            states = new States("FIBERSENSYS_CHANNEL", SourceId);
            // Asks the parent to bind this node to a device channel; the answer arrives as
            // INITS_PASSED on the head device.
            SendMessage("CHECK_INITS", "");
            tasksManager.Start();
        }
        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                case "HANDLE_ALARM":
                    // HANDLE_ALARM clears the ALARM state; if it was the only one, CONTROL is
                    // restored.
                    states.RebuildStates("ALARM", false);
                    break;
            }
        }
        protected override async void onSetParams(Msg oldParams)
        {
            base.onSetParams(oldParams);
            // Until the channel is bound to a device, parameter changes stay on the server and
            // nothing is written to the unit.
            if (ChannelAPU != null)
            {
                await SetSettings(FactoryDevice.GetConfigurationChannel(this));
            }
        }
        /// <summary>
        /// A deleted channel, or a disabled one (the root removes it too), ends its queue loop and
        /// leaves the device channel's events; a channel made again starts its own in onInit and
        /// subscribes when it is bound.
        /// </summary>
        protected override void onDelete()
        {
            tasks = null;
            if (ChannelAPU != null)
            {
                ChannelAPU.AlarmEvent -= alarmEvent;
                ChannelAPU.APUSettingChangedEvent -= updateConfig;
            }
        }
        protected override void onDisable()
        {
            onDelete();
        }
        public override void Release()
        {
            base.Release();
            tasks = null;
        }

        /// <summary>
        /// Установка настроек канала
        /// </summary>
        /// <param name="channel">Канал для установки</param>
        internal void SetSetupChannel(IChannelDevice channel)
        {
            // A channel bound again keeps one subscription of each.
            channel.AlarmEvent -= alarmEvent;
            channel.AlarmEvent += alarmEvent;
            channel.APUSettingChangedEvent -= updateConfig;
            channel.APUSettingChangedEvent += updateConfig;

            //Проверяем включен ли Fault статус и отвечаем серверу
            string faultRelay = channel.GetSetting("Fault Relay");
            // GetSetting is called again here; the value stored just above is not used.
            if (channel.GetSetting("Fault Relay").Equals("Enabled"))
            {
                states.RebuildStates("FAULT", true);
            }

            // Events are hooked up before the channel is assigned, so an event can fire while
            // ChannelAPU is still null.
            ChannelAPU = channel;
        }

        private void alarmEvent(object sender, AlarmEventArgs e)
        {
            string typeAlarm = e.Type.ToString().ToUpper();
            string device = e.Device.Name;
            string time = e.Time.ToLongTimeString();
            Tuple<string, bool> valueStatus = Tuple.Create(e.Status.ToString(),
                (e.Status.ToString().Equals("AlarmOff") ? 0 : 1) == 1);

            states.RebuildStates(typeAlarm, valueStatus.Item2);
            //Отправляет Alarm в родительское устройство
            SendMessage(typeAlarm, string.Format(ALARM_FORMAT, time, typeAlarm, e.Status, device));
        }

        /// <summary>
        /// Обновляет значения в конфигурации
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Обновленное значение</param>
        private void updateConfig(object sender, APUSettingChangedEventArgs e)
        {
            //Если включено динамическое чтение конфигурации cnfg
            if (GetParent<HeadDevice>().ItvParams.GetParamAsBool("dynamic_read_cnfg"))
            {
                string field = null;
                Dictionary<string, object> setParam = new Dictionary<string, object>();

                FieldInfo[] settings = typeof(Consts.Settings).GetFields();
                FieldInfo[] params_ = typeof(QuadeDor.Consts.Params).GetFields();
                try
                {
                    //Находит по имени конфитурируемого параметра соответствующую нам константу 
                    FieldInfo updateSetting = settings.FirstOrDefault(x => x.GetValue(typeof(Consts.Settings)).ToString().Equals(e.SettingName) && params_.Any(p => p.Name.Equals(x.Name)));
                    if (updateSetting == null)
                        return;
                    //После название конфиг-параметра ищет соответствующий нам параметр
                    //И получает значение этого пареметра
                    field = params_.FirstOrDefault(x => x.Name.Equals(updateSetting.Name)).GetValue(typeof(QuadeDor.Consts.Params)).ToString();
                    //Если значение параметра изменило добавляем его в отправку
                    setParam.Add(field, e.NewValue == Consts.Settings.ENABLED ? "1" : e.NewValue == Consts.Settings.DISABLED ? "0" : e.NewValue);
                    //Если значение изменилось отправляем данные в конфигурацию
                    if (!ItvParams.GetParam(field).Equals(setParam[field]))
                    {
                        SendMessage(CoreMessageHelper.GetUpdateObjectMessage("FIBERSENSYS_CHANNEL", SourceId, setParam));
                    }
                }
                catch
                {
                    // Any failure in the lookup ends up as this exception.
                    throw new Exception("Not find updating param");
                }

            }
        }

        private async void managerTasks()
        {
            while (tasks != null)
            {
                Task taskEvent;
                // Dequeues the first element of the queue
                if (tasks?.TryDequeue(out taskEvent) == true)
                {
                    await taskEvent;
                }
                else Thread.Sleep(10);
            }
        }

        internal async Task SetSettings(Dictionary<string, string> config)
        {
            try
            {
                // Every setting is staged first and then committed in one pass by sendConfigAPU.
                foreach (string setting in config.Keys)
                {
                    ChannelAPU.SetSetting(setting, config[setting]);
                }
                await sendConfigAPU();
            }
            catch
            {
                // Any failure, not only a lost connection, is reported to the server as
                // NotConnect.
                SendMessage("ERROR", Properties.Resources.NotConnect);
            }
        }

        /// <summary>
        /// Формирует конфиг и передает его на сервер
        /// </summary>
        internal async Task ReadConfigAPU()
        {
            await Task.Run(() => SendMessage(
                                 CoreMessageHelper.GetUpdateObjectMessage("FIBERSENSYS_CHANNEL", SourceId,
                                FactoryDevice.ReadConfigChannel(ChannelAPU, ItvParams.GetParam("channel_name")))));
            SendMessage("SYS_INFO", Properties.Resources.ReadConfigCompleted);
        }

        /// <summary>
        /// Запись конфигурации на устройство
        /// </summary>
        private async Task sendConfigAPU()
        {
            ChannelAPU.StartChangeConfig();

            await Task.Run(() => ChannelAPU.EndChangeConfig());

            // The completion message is sent only if the device reports the change as finished.
            if (!ChannelAPU.IsConfigChangeInProcess)
            {
                SendMessage("SYS_INFO", Properties.Resources.SendConfigCompleted);
            }
        }
    }
}

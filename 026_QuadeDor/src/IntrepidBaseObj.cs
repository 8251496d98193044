/*
 * Device objects for the Intrepid bus. The abstract base takes its poll command, a state holder
 * and a bus address from the configuration message. First-level devices build each poll request in
 * Poll and handle every reply kind in ProcessPacket, where null stands for no reply. They also
 * queue user commands from onMessage for TryGetReact to hand out. Second-level devices read their
 * parent's address, and they clear their states when the parent raises DevAddrChanged after a lost
 * link or a new address. SegmentData is a plain holder of segment bounds.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using ITV.COD;
using ITV.Forms;
using ITV.Misc;
using ITV.Misc.Utils;
using QuaroMex.Utils;
using Logger;
using SharpUtils;
using Intrepid3;
using Properties = QuadeDor.intrepid3_run.Properties;

namespace QuadeDor
{
    #region //////////////////////// 各种设备的状态，类型等 ////////////////////

    /// <summary>
    /// Shared base for all bus devices: poll command, state, address and the address-change signal.
    /// </summary>
    abstract class IntrepidBaseObj : IntrepidTreeBase
    {
        #region >>> access & members defination <<< ////////////////////////////////

        /// <summary>
        /// Looked up from the message's source type. A node-information reply whose first two
        /// user-data bytes do not match it marks the device Invalid.
        /// </summary>
        protected readonly ushort PollCommand;                  //!< 轮询时的命令字
        protected readonly IntrepidStates.MultiState MultiState;//!< 设备状态
        /// <summary>
        /// Read-through to MultiState, so it changes as the communication state is updated.
        /// </summary>
        internal bool IsOnline { get { return MultiState.IsOnline; } }
        /// <summary>
        /// Raised by first-level devices on a lost link or a new address. Sub-devices subscribe in
        /// onInit to clear their states.
        /// </summary>
        internal event EventHandler DevAddrChanged;             //!<设备地址改变通知

        /// <summary>
        /// Virtual so that sub-devices can replace it with their parent's address.
        /// </summary>
        protected internal virtual byte DeviceAddress { get; protected set; } //!< 设备地址
        public abstract void ProcessPacket(IntrepidPacket packet); //!< 处理包事件
        protected void onDevAddrChanged()
        {
            if (DevAddrChanged != null)
            {
                DevAddrChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region >>>--------------------------- start function defination ---------------------------<<< ////////////////////////////////

        internal IntrepidBaseObj(Msg message)
            : base(message)
        {
            //!< 获得轮询命令:
            PollCommand = IntrepidObjects.GetPollCmdByType(message.SourceType);

            //!< 设备状态:
            MultiState = new IntrepidStates.MultiState(this);

            //!< 获得设备地址:
            byte addr;
            // Any text that is not a whole number in 0..255 fails here. The object is then deleted
            // and the constructor returns early, so DeviceAddress keeps its default and
            // initial_state is never applied.
            if (!byte.TryParse(message.GetParam("_address"), out addr))
            {
                SendSysMessage(Properties.Resources.IncorrectAddress);
                DeleteObject();
                return;
            }
            DeviceAddress = addr;

            //!<初始状态:
            if (message.ContainsParam("initial_state"))
            {
                // The value is split on '+', so "UNARMED+X" gives ["UNARMED","X"]. Only an exact,
                // case-sensitive "UNARMED" part sets the Unarmed sub-state.
                var parts = message.GetParam("initial_state").Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                if (parts.Contains("UNARMED"))
                {
                    MultiState.ChangeSubState(SubStateMasks.Unarmed, true);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// First-level device that is polled directly at its own bus address and queues user commands
    /// for sending.
    /// </summary>
    abstract class IntrepidDeviceObj : IntrepidBaseObj
    {
        #region >>> access & members defination <<< ////////////////////////////////

        /// <summary>
        /// Used as a countdown of skipped polls while the device is offline.
        /// </summary>
        protected int PollFailTimes { get; set; }//!<当前轮询失败次数
        protected List<byte> ExtPollData; //!<轮询额外的数据

        /// <summary>
        /// Producer is onMessage and consumer is TryGetReact. On a lost link it is replaced with an
        /// empty queue, not drained.
        /// </summary>
        private ConcurrentQueue<IntrepidPacket> _reacts;//!< 命令应答队列

        #endregion

        #region >>>--------------------------- private function defination ---------------------------<<< ////////////////////////////////

        protected abstract void processPollEvent(IntrepidPacket pollAnswer); //!<处理轮询应答

        #endregion

        #region >>>--------------------------- start function defination ---------------------------<<< ////////////////////////////////

        public virtual IntrepidPacket Poll() //!< 轮询:
        {
            // Offline countdown: with PollFailTimes at 0 the next call sends a node-information
            // probe and sets it to 5, and the following five calls return null. Every sixth call
            // therefore probes the device. After an Invalid reply the count is set to 50, so there
            // are up to 50 skipped calls before the next probe.
            if (!MultiState.IsOnline)
            {
                if (PollFailTimes > 0)
                {
                    --PollFailTimes;
                    return null;
                }//<! 设备离线, 不是第一次轮询
                PollFailTimes = 5;
                return IntrepidPacket.CreateOutPacket(ProtocolConsts.GetSlaveNodeInfCmd, DeviceAddress); //<! 设备离线, 第一次轮询
            }//<! 设备状态为离线

            return IntrepidPacket.CreateOutPacket(PollCommand, DeviceAddress, ref ExtPollData); //<! 设备轮询
        }

        protected IntrepidDeviceObj(Msg message)
            : base(message)
        {
            ExtPollData = new List<byte>();
            _reacts = new ConcurrentQueue<IntrepidPacket>();
        }

        /// <summary>
        /// Asks the parent Intrepid3 object to refresh its list of polled devices once this device
        /// is initialised.
        /// </summary>
        protected override void onInit(Msg message)
        {
            GetParent<Intrepid3>().PollDevicesListChanged();
        }
        internal bool TryGetReact(out IntrepidPacket react)
        {
            // Returns false and a null packet when no command is waiting. Each queued packet is
            // handed out once.
            return _reacts.TryDequeue(out react);
        }
        public override void ProcessPacket(IntrepidPacket packet) //!< 处理包事件
        {
            // Null means no reply came. The device is marked Lost and reported, pending commands
            // are dropped, and DevAddrChanged makes every subscribed sub-device clear its states.
            if (packet == null)
            {
                //!<设备失去连接
                MultiState.ChangeCommState(CommState.Lost);
                MultiState.ComparePrevAndProcessToCore(string.Empty);
                _reacts = new ConcurrentQueue<IntrepidPacket>();//<! 清空命令队列
                onDevAddrChanged();
                return;
            }//<! 设备失去连接

            if (packet.PacketCommand == ProtocolConsts.GetSlaveNodeInfCmd)
            {
                //!<轮询结果
                if (IntrepidUtils.BytePairToShort(packet.PacketUserData[0], packet.PacketUserData[1]) != PollCommand)
                {
                    //!<轮询结果无效
                    MultiState.ChangeCommState(CommState.Invalid);
                    MultiState.ComparePrevAndProcessToCore(string.Empty);
                    PollFailTimes = 50;
                    return;
                }

                // A matching reply resets the countdown, marks the link Norm and sends an
                // Initialized system message with the device details added by InjectDeviceInfo.
                PollFailTimes = 0;
                MultiState.ChangeCommState(CommState.Norm);

                //!<新设备发送系统消息:
                var info = new Msg(CoreType, CoreId, "SYSTEM_MESSAGE", string.Format("param0<{0}>", Properties.Resources.Initialized));
                IntrepidObjects.InjectDeviceInfo(packet, info);
                SendMessage(info);
                return;
            }//<! 轮询结果

            if (packet.PacketCommand == PollCommand)
            {
                //!<轮询包处理
                processPollEvent(packet);
                // The MTP reply carries two 18-byte blocks at offsets 0 and 18. Each is padded
                // with 9 zero bytes, giving 18+9+18+9 = 54 bytes, the same length the PM branch
                // passes. The reply must hold at least 36 user-data bytes, or GetRange throws.
                if (this is IntrepidDeviceMTP)
                {
                    //!<想性能诊断界面发送数据:
                    var rawData = new List<byte>();
                    rawData.AddRange(packet.PacketUserData.GetRange(0, 18));
                    rawData.AddRange(Enumerable.Repeat<byte>(0, 9));
                    rawData.AddRange(packet.PacketUserData.GetRange(18, 18));
                    rawData.AddRange(Enumerable.Repeat<byte>(0, 9));

                    Program.PerformanceFormInst.PushCableData(CoreId, rawData.ToArray());
                    return;
                }//<! MTP控制器

                if (this is IntrepidDevicePM)
                {
                    // PM replies are passed as their first 54 user-data bytes, so at least 54 must
                    // be present.
                    Program.PerformanceFormInst.PushCableData(CoreId, packet.PacketUserData.GetRange(0, 54).ToArray());
                    return;
                }//<! PM控制器

                return;
            }//<! 轮询包处理

            if (packet.PacketCommand == ProtocolConsts.GetRTCCmd || packet.PacketCommand == ProtocolConsts.SetRTCCmd)
            {
                //!<RTC指令 ‘8：读RTC’ ‘9：写RTC’
                var timeStr = Properties.Resources.RtcNotSupported;
                // Empty user data keeps the not-supported text. Otherwise the bytes are read as
                // month, day, year minus 2000, a skipped byte, hour, minute and second, matching
                // the layout that SET_DT builds.
                if (packet.PacketUserData.Count > 0)
                {
                    //!< 瞬时时间
                    var time = new DateTime(packet.PacketUserData[2] + 2000, packet.PacketUserData[0], packet.PacketUserData[1],
                        packet.PacketUserData[4], packet.PacketUserData[5], packet.PacketUserData[6]);
                    timeStr = string.Format("{0} {1}", packet.PacketCommand == ProtocolConsts.GetRTCCmd ? Properties.Resources.DeviceTime : Properties.Resources.TimeApplied, time);
                }

                SendSysMessage(timeStr);
                return;
            }//<! RTC指令

            if (packet.PacketCommand == ProtocolConsts.RebootSlaveCmd)
            {
                SendSysMessage(Properties.Resources.DeviceRebooting);//<! 发送系统消息
                return;
            }//<! 发送系统消息

            if (packet.PacketCommand == ProtocolConsts.FlushSlaveCommsCmd)
            {
                SendSysMessage(Properties.Resources.CommBufferCleaning); //<! 发送系统消息
                return;
            }//<! 发送系统消息

            // Any other command number is reported as unknown, and the number is included in the
            // message.
            SendSysMessage(string.Format(Properties.Resources.UnknownCode, packet.PacketCommand)); //<! 发送系统消息
        }

        protected override void onSetParams(Msg oldParams)
        {
            //!<设置了设备地址:
            var addr = System.Convert.ToByte(ItvParams.GetParamAsInt32("_address"));
            // The address is re-read from the parameters on every change. Nothing is reset unless
            // it differs from the current one.
            if (DeviceAddress == addr)
            {
                return;
            }//<! 设置了设备地址

            //!<清除状态，轮询次数，设置新的设备地址，删除与旧地址相关的数据轮询，并且触发 DevAddrChanged 事件
            PollFailTimes = 0;
            DeviceAddress = addr;
            MultiState.CleanStates();
            onDevAddrChanged();
        }

        protected override void onMessage(Msg message)
        {
            // Commands are ignored while the device is offline, so nothing queues up for an
            // unreachable device.
            if (!MultiState.IsOnline)
            {
                return;
            }

            switch (message.Action)
            {
                case "GET_DT":
                    _reacts.Enqueue(IntrepidPacket.CreateOutPacket(ProtocolConsts.GetRTCCmd, DeviceAddress));
                    break;
                case "SET_DT":
                    var setPacket = IntrepidPacket.CreateOutPacket(ProtocolConsts.SetRTCCmd, DeviceAddress);
                    var now = DateTime.Now;
                    setPacket.PacketUserData.Add(System.Convert.ToByte(now.Month));
                    setPacket.PacketUserData.Add(System.Convert.ToByte(now.Day));
                    setPacket.PacketUserData.Add(System.Convert.ToByte(now.Year - 2000));
                    // DayOfWeek counts Sunday as 0, so the byte runs from 1 for Sunday to 7 for
                    // Saturday.
                    setPacket.PacketUserData.Add(System.Convert.ToByte(now.DayOfWeek+1));
                    setPacket.PacketUserData.Add(System.Convert.ToByte(now.Hour));
                    setPacket.PacketUserData.Add(System.Convert.ToByte(now.Minute));
                    setPacket.PacketUserData.Add(System.Convert.ToByte(now.Second));
                    _reacts.Enqueue(setPacket);
                    break;
                case "REBOOT":
                    _reacts.Enqueue(IntrepidPacket.CreateOutPacket(ProtocolConsts.RebootSlaveCmd, DeviceAddress));
                    break;
                case "FLUSH":
                    _reacts.Enqueue(IntrepidPacket.CreateOutPacket(ProtocolConsts.FlushSlaveCommsCmd, DeviceAddress));
                    break;
                case "ARMED":
                case "UNARMED":
                    // ARMED clears and UNARMED sets the Unarmed sub-state. The change is then
                    // reported with the message's param0 text.
                    MultiState.ChangeSubState(SubStateMasks.Unarmed, message.Action == "UNARMED");
                    MultiState.ComparePrevAndProcessToCore(message.GetParam("param0"));
                    break;
                default:
                    break;
            }//<! 分命令
        }
        #endregion
    }

    /// <summary>
    /// It has no address of its own and relies on the parent object found by
    /// GetParent&lt;IntrepidBaseObj&gt;.
    /// </summary>
    abstract class IntrepidSubObj : IntrepidBaseObj//<! ‘二级设备’ 服从于 ‘一级设备’的设备(如：占线的子设备①②)。大于‘CommMaster’
    {
        #region >>> access & members defination <<< ////////////////////////////////

        internal byte Number { get; private set; } //!< 设备连接下的子索引
        /// <summary>
        /// The empty setter discards the base constructor's assignment. Every read goes to the
        /// parent, so a parent address change is seen at once.
        /// </summary>
        protected internal override byte DeviceAddress { get { return GetParent<IntrepidBaseObj>().DeviceAddress; } protected set { } }

        #endregion

        #region >>>--------------------------- private function defination ---------------------------<<< ////////////////////////////////

        protected abstract void processPollEvent(IntrepidPacket pollAnswer); //!<处理轮询应答

        #endregion

        #region >>>--------------------------- start function defination ---------------------------<<< ////////////////////////////////

        protected override void onInit(Msg message)
        {
            // Subscribes to the parent's address-change signal so this device's states are cleared
            // with the parent's.
            GetParent<IntrepidBaseObj>().DevAddrChanged += onDevAddrChanged;
        }

        protected IntrepidSubObj(Msg message)
            : base(message)
        {
            //!<设备索引:
            var index = message.GetParamAsInt32("_number");
            // A result of -1 is taken as a missing or invalid number. The object is deleted and
            // Number is set to 0.
            if (index == -1)
            {
                SendSysMessage(Properties.Resources.IncorrectDeviceAddress);
                DeleteObject();
                Number = 0;
            }
            else
            {
                Number = (byte)index;
            }
        }

        private void onDevAddrChanged(object sender, EventArgs e)
        {
            MultiState.CleanStates();
        }

        protected override void onSetParams(Msg oldParams)
        {
            //!< 设备索引
            if (CoreType != "INTREPID3_PM_CS" && CoreType != "INTREPID3_MTP_CS")
            {
                byte _number;
                if (!byte.TryParse(ItvParams.GetParam("_number"), out _number))
                {
                    SendSysMessage(Properties.Resources.IncorrectDeviceAddress);
                    DeleteObject();
                }
                // After a failed TryParse, _number is 0, so Number becomes 0 even though the
                // object is being deleted.
                Number = _number;
            } //<! MTP与PM不需要Number

            //<! 清楚次级设备的状态
            MultiState.CleanStates();
        }

        protected override void onMessage(Msg message)
        {
            //处理主机下发的命令逻辑
            if (!MultiState.IsOnline)
            {
                return;
            }

            var action = message.Action;
            switch (action)
            {
                // An alarm-processing command sets the communication state back to Norm. No report
                // is sent from this branch.
                case "PROCESS_ALARM":
                    MultiState.ChangeCommState(CommState.Norm);
                    break;
                default:
                    break;
            }//<! 分指令
        }

        #endregion
        /// <summary>
        /// Hook called after a node-information reply with the expected device type; the base does
        /// nothing.
        /// </summary>
        protected virtual void onLinkOk() { }
        public override void ProcessPacket(IntrepidPacket packet) //!< 处理设备ACK
        {
            // Unlike first-level devices, a lost link here only changes and reports the state.
            // There is no countdown, queue or event.
            if (packet == null)
            {
                MultiState.ChangeCommState(CommState.Lost);
                MultiState.ComparePrevAndProcessToCore(string.Empty);
                return;
            }
            if (packet.PacketCommand == ProtocolConsts.GetSlaveNodeInfCmd)
            {
                if (IntrepidUtils.BytePairToShort(packet.PacketUserData[0], packet.PacketUserData[1]) != PollCommand)
                {
                    MultiState.ChangeCommState(CommState.Invalid);
                    MultiState.ComparePrevAndProcessToCore(string.Empty);
                    //!<轮询失败
                }
                else
                {
                    MultiState.ChangeCommState(CommState.Norm);
                    onLinkOk();
                    //!<轮询成功
                }
                return;
            }

            // Poll replies go to the subclass. Any other command is ignored without a message.
            if (packet.PacketCommand == PollCommand)
            {
                //轮询处理
                processPollEvent(packet);
                return;
            }
        }
    }


    /// <summary>
    /// Plain holder for one segment: id, name, cable flag and the begin and end bytes, the same
    /// values PerformanceForm.UpdateSegmentsData passes on.
    /// </summary>
    public class SegmentData
    {
        internal string Id { get; private set; }
        internal bool IsCableA { get; private set; }
        internal string Name { get; private set; }
        internal byte Begin { get; private set; }
        internal byte End { get; private set; }
        internal SegmentData(string id, string name, bool isCableA, byte begin, byte end)
        {
            Id = id;
            Name = name;
            IsCableA = isCableA;
            Begin = begin;
            End = end;
        }
    }
    #endregion
}

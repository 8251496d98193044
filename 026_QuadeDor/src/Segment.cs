/*
 * Tracks the alarm state of each sensor cell in a segment and turns device poll answers into map
 * point messages and one segment-level alarm substate. Each poll copies this side's block of bytes
 * from the packet, reads one bit per cell, and updates the cells in the configured range through
 * SegmentCell.UpdatePhysicalState, which reports whether a cell needs to be shown again. Changed
 * cells produce SET_ALARM_POINT messages, and the segment then picks Alarm, LongAlarm, FalseAlarm,
 * ExternalAlarm or WasAlarm from all cells. Core messages arm and disarm the segment, reset cells,
 * and switch the external alarm mode and signal, which change how the poll results are labelled.
 * The bounds must exist before the first poll; the constructor enforces this.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using ITV.Misc;
using SharpUtils;
using Run = QuadeDor.intrepid3_run.Properties.Resources;


namespace QuadeDor
{
    /// <summary>
    /// Отвечает за индивидуальное изменение состояний и инициирует сигналы "тревога", "сорванная тревога" и "фиктивная тревога"
    /// </summary>
    internal class SegmentCell
    {
        /// <summary>
        /// Признак наличия непосредственно тревоги в точке.
        /// </summary>
        internal bool PhysicalAlarm { get; private set; }
        /// <summary>
        /// Признак того, что эта точка была в тревоге (была - это значит была, а сейчас тревоги уже может и не быть).
        /// </summary>
        internal bool WasAlarm { get { return AlarmDateTime != null; } }
        /// <summary>
        /// Признак того, что точка была в течении существенно длительного времени.
        /// </summary>
        internal bool LongAlarm { get { return WasAlarm && PhysicalAlarm && (AlarmDateTime.Value.AddSeconds(4) < DateTime.Now); } }
        /// <summary>
        /// Время, когда возбудилась тревога в этой точке.
        /// </summary>
        internal DateTime? AlarmDateTime { get; private set; }
        /// <summary>
        /// Момент последнего обновления состояния
        /// </summary>
        private DateTime _lastUpdateDateTime;

        /// <summary>
        /// Состояние в виде строки
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Each flag prints as "*" when set and "-" when clear.
            return String.Format("Physical [{0}] Was [{1}], Long [{2}]", PhysicalAlarm ? "*" : "-", WasAlarm ? "*" : "-", LongAlarm ? "*" : "-");
        }

        /// <summary>
        /// Корректный цвет точки (для логических состояний)
        /// </summary>
        internal string ActualPointColor
        {
            // Long alarm takes precedence over a current physical alarm, and a cell that alarmed
            // earlier but is now quiet gets the third colour.
            get
            {
                if (!WasAlarm)
                {
                    // A cell whose state changed always has WasAlarm set, because a rising edge
                    // stamps AlarmDateTime and a falling edge needs an earlier rising one, so the
                    // poll loop does not reach this throw.
                    throw new InvalidOperationException("Point has not corresponded color because it wasn`t in alarm!");
                }
                else if (LongAlarm)
                {
                    return "255:127:0";
                }
                else if (PhysicalAlarm)
                {
                    return "255:0:0";
                }
                else
                {
                    return "0:0:255";
                }
            }
        }

        /// <summary>
        /// Непосредственно тревога в этой точке и в ней обычно сразу бежит таймер, который запищит по истечении некоторого времени
        /// </summary>
        internal SegmentCell()
        {
            PhysicalAlarm = false;
            AlarmDateTime = null;
            // The first UpdatePhysicalState compares against construction time.
            _lastUpdateDateTime = DateTime.Now;
        }

        /// <summary>
        /// возвращает true, если состояние изменилось
        /// </summary>
        internal bool UpdatePhysicalState(bool isPhisicallyAlarmed)
        {            
            // Fires once, on the first update after an ongoing alarm passes its 4 second mark, so
            // the cell is shown again as long alarm. Example: alarm at t=0, polls at t=3 and t=5;
            // at t=5 LongAlarm is true and 0+4 > 3, so it returns true; at t=6, 4 > 5 fails and
            // the unchanged state returns false.
            if (isPhisicallyAlarmed && PhysicalAlarm && LongAlarm && AlarmDateTime.Value.AddSeconds(4) > _lastUpdateDateTime)
            {
                // долгая тревога еще жива
                _lastUpdateDateTime = DateTime.Now;
                return true;
            }
            else
            {
                // The timestamp is refreshed on every call, so the long-alarm test above compares
                // against the previous poll.
                _lastUpdateDateTime = DateTime.Now;

                if (isPhisicallyAlarmed == PhysicalAlarm)
                {
                    return false;
                }

                // Only a rising edge stamps the time; a falling edge keeps AlarmDateTime, so
                // WasAlarm stays true until ResetAlarm.
                if (isPhisicallyAlarmed && !PhysicalAlarm)
                {
                    AlarmDateTime = DateTime.Now;
                }
            }

            PhysicalAlarm = isPhisicallyAlarmed;
            return true;
        }

        /// <summary>
        /// Сброс всех сигналов до ноля
        /// </summary>
        internal void ResetAlarm()
        {
            // Clearing AlarmDateTime also makes WasAlarm and LongAlarm false; _lastUpdateDateTime
            // is left as it is.
            PhysicalAlarm = false;
            AlarmDateTime = null;
        }
    }

    /// <summary>
    /// Описывает сегмент ИТМ со всеми параметрами для работы с этим объектом
    /// </summary>
    internal abstract class IntrepidSegment : IntrepidSubObj
    {
        #region fields

        // side names constants
        private const string SIDE_A = "A";
        /// <summary>
        /// GetSide maps the parent's Number through this table, so any number other than 0 or 1
        /// throws KeyNotFoundException.
        /// </summary>
        private const string SIDE_B = "B";

        // 0 is a and 1 is b        
        private readonly Dictionary<byte, string> sideMap = new Dictionary<byte, string>()
        {
            {0, SIDE_A},
            {1, SIDE_B}
        };

        /// <summary>
        /// Key is the first cell index and Value is the end, which the loops treat as exclusive.
        /// </summary>
        protected KeyValuePair<byte, byte> _bounds;

        /// <summary>
        /// Sized to eight cells per data byte and indexed relative to the start bound: cell index
        /// minus _bounds.Key.
        /// </summary>
        private SegmentCell[] _cells;

        // признак того, что состояние нужно послать в ядро в любом случае
        // обнуляется в момент первого же обращения в ядро
        private bool _forseUpdateState;

        // отложенное состояние внешнего прожектора (тревога/норма)
        private bool? _externalAimInAlarm;

        // признак того устройство находится в режиме отработки внешней тревоги
        private bool _isExternalAlarmMode;

        // признак того, сигнал внешней тревоги ВКЛючен!
        private bool _externalAlarm;

        #endregion

        #region properties

        private string AimId { get { return ItvParams.GetParam(IntrepidParams.AIM_ID); } }
	    /// <summary>
	    /// Side A is parent number 0 and side B is parent number 1.
	    /// </summary>
	    private string GetSide { get { return sideMap[GetParent<IntrepidSubObj>().Number]; } }

               #endregion

        /// <summary>
        /// The flag setup runs first so the first poll always reports the state.
        /// </summary>
        internal IntrepidSegment(Msg message): base(message) 
        {
            _forseUpdateState = true;

            _externalAimInAlarm = null;

            _isExternalAlarmMode = _externalAlarm = false;

            if (!message.ContainsParam(IntrepidParams.SEGMENT_START) || !message.ContainsParam(IntrepidParams.SEGMENT_END))
            {
                throw new ArgumentException(Run.IncorrectSegmentBounds);
            }
            // Passes false because _cells is still null here and the reset branch in resetBounds
            // would read it.
            resetBounds(message, false);

            // The line parameter is required here, though this class does not read it.
            if (!message.ContainsParam(IntrepidParams.LINE))
            {
                throw new ArgumentException(Run.IncorrectLineType);
            }

            // One cell per bit, for example 18 bytes << 3 = 144 cells for the 2 m variant and 27
            // << 3 = 216 for the 1.1 m variant.
            _cells = Enumerable.Range(0, CellsDataBytesCount << 3).Select(c => new SegmentCell()).ToArray();
        }

        #region abstract

        protected abstract double SubcellLength { get; }

        internal abstract byte CellsDataBytesCount { get; }

        #endregion

        #region IntrepidObj

        //nice to have cause of initiating event id necessary at once
        protected override void onLinkOk()
        {
            // Clears cell history without sending map messages or changing substates.
            resetAllCells();
        }

        /// <summary>
        /// Получает ответ от устройства на запрос состояния и решает, что делать дальше.
        /// </summary>
        /// <param name="pollAnswer">Пакет с ответом от устройства.</param>
        protected override void processPollEvent(IntrepidPacket pollAnswer)
        {
            // A disarmed segment ignores polls completely and does not even pass the state on.
            if (MultiState.IsUnarmed) return;

            // For this core type with an aim configured, cells are read only while that aim is in
            // alarm. A local input whose CoreId matches is checked first; if none is found, the
            // last AIM_ALARM or AIM_NORM value is used, and no value yet counts as not in alarm.
            if(CoreType == "INTREPID3_MTP_CS" 
                && !String.IsNullOrEmpty(AimId))
            {
                //signal only for cutted segments
                var aim = GetParent<Intrepid3>().FindAllChildren<IntrepidInput>(true).FirstOrDefault(i => i.CoreId == AimId);
                
                if ((aim != null && aim.isAlarmState == false) ||
                   (aim == null && (!_externalAimInAlarm.HasValue || !_externalAimInAlarm.Value)))
                {
                    MultiState.ComparePrevAndProcessToCore();
                    return;
                }
            }

            byte[] bytes = new byte[CellsDataBytesCount];

            // Side 0 reads the first block of CellsDataBytesCount bytes and side 1 the next one;
            // for 18-byte data, side B reads bytes 18 to 35.
            pollAnswer.PacketUserData.CopyTo(GetParent<IntrepidSubObj>().Number == 0 ? 0 : CellsDataBytesCount, bytes, 0, CellsDataBytesCount);                        
            // BitArray numbers bits from the lowest bit of byte 0 upward, so bit n is cell n.
            var bitArray = new BitArray(bytes);

            bool hasChanges = false;

            // Forces the substate evaluation below on the first poll even when no cell changed.
            if (_forseUpdateState)
            {
                _forseUpdateState = false;
                hasChanges = true;
            }

            // перебираем сигналы клеток, обновляем состояние
            // и если что-то изменилось, шлем точку в модуль карты
            for (int cell = _bounds.Key; cell < _bounds.Value; cell++)
            {
                var currentPoint = _cells[cell - _bounds.Key];
                if (!currentPoint.UpdatePhysicalState(bitArray[cell]))
                {
                    continue;
                }

                hasChanges = true;
                
                // In external alarm mode with no external signal, a long alarm on a still-active
                // bit sends no point, but the change is still counted for the substate.
                if(currentPoint.LongAlarm && _isExternalAlarmMode && !_externalAlarm 
                    && bitArray[cell])
                {
                    continue;
                }

                Msg msgToAlarmPoint = new Msg(CoreType, CoreId, "SET_ALARM_POINT");
                msgToAlarmPoint.SetParam(IntrepidParams.SIDE, GetSide);
                msgToAlarmPoint.SetParam(IntrepidParams.CELL_NUMBER, cell);
                msgToAlarmPoint.SetParam(IntrepidParams.COLOR, currentPoint.ActualPointColor);
                msgToAlarmPoint.SetParam(IntrepidParams.POINT_DIST, ProtocolConsts.GetDistanceToPoint(_bounds.Key, _bounds.Value, cell));
                msgToAlarmPoint.SetParamInt(IntrepidParams.ALL_PARAMS_TO_MAP, 1); //чтобы работали par1,2,3
                // param2 repeats the point distance and param3 is a fixed "1", both picked up
                // because ALL_PARAMS_TO_MAP is set.
                msgToAlarmPoint.SetParam("param2", msgToAlarmPoint.GetParam(IntrepidParams.POINT_DIST));
                msgToAlarmPoint.SetParam("param3", "1");

                string alarmType = string.Empty;

                // A false alarm keeps an empty alarm type in the text; otherwise long alarm
                // outranks physical alarm, and a cell that has gone quiet is sent with the NORM
                // action.
                if (_isExternalAlarmMode && !_externalAlarm && bitArray[cell])
                {
                    //в режиме ВНТР, пришел ложный сигнал
                    msgToAlarmPoint.Action = "FALSE_ALARM";
                }
                else if (currentPoint.LongAlarm)
                {
                    alarmType = Run.CellLongAlarm;
                }
                else if (currentPoint.PhysicalAlarm)
                {
                    alarmType = Run.CellAlarm;
                }
                else if (currentPoint.WasAlarm)
                {
                    alarmType = Run.CellNorm;
                    msgToAlarmPoint.Action = "NORM";
                }
                else
                {
                    // Not reached from this loop, since a changed cell always has WasAlarm set.
                    throw new InvalidOperationException("Cell can not be changed to nonalarm state!");
                }

                // Uses the absolute cell number times SubcellLength, one decimal place; cell 7
                // gives 14.0 for the 2 m variant and 7.7 for the 1.1 m variant, while POINT_DIST
                // comes from the bounds-based calculation.
                var dist = String.Format("{0:f1}", getDistance(cell));
                var param0 = String.Format(Run.SegmentInfo, GetSide, cell, dist, alarmType);
                
                msgToAlarmPoint.SetParam("param0", param0);

                // отдельные компоненты для анимации
                msgToAlarmPoint.SetParam(IntrepidParams.ALARM, currentPoint.PhysicalAlarm);
                msgToAlarmPoint.SetParam(IntrepidParams.LONG_ALARM, currentPoint.LongAlarm);
                msgToAlarmPoint.SetParam(IntrepidParams.WAS_ALARM, currentPoint.WasAlarm);

                TreeBase.SendMessage(msgToAlarmPoint);
            }

            // With nothing changed the substates are left as they are, and only the comparison
            // runs.
            if (!hasChanges)
            {
                MultiState.ComparePrevAndProcessToCore();
                return;
            }

            // если все точки часовые - сегмент в тревоге
            if (_cells.Any(c => c.PhysicalAlarm && !c.LongAlarm))
            {
                // гоняем анимацию тревоги
                MultiState.ChangeSubState(SubStateMasks.Alarm, false);
                MultiState.ChangeSubState(SubStateMasks.LongAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.WasAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.ExternalAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.FalseAlarm, false);

                if (_isExternalAlarmMode && !_externalAlarm)
                    MultiState.ChangeSubState(SubStateMasks.FalseAlarm, true);
                else
                    MultiState.ChangeSubState(SubStateMasks.Alarm, true);
            }
            // долгая тревога на сегменте!
            else if (_cells.Any(c => c.LongAlarm))
            {
                // гоняем анимацию долгой тревоги
                MultiState.ChangeSubState(SubStateMasks.Alarm, false);
                MultiState.ChangeSubState(SubStateMasks.LongAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.WasAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.ExternalAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.FalseAlarm, false);

                if (_isExternalAlarmMode && !_externalAlarm)
                    MultiState.ChangeSubState(SubStateMasks.FalseAlarm, true);
                else
                    MultiState.ChangeSubState(SubStateMasks.LongAlarm, true);
            }
            else
            {
                MultiState.ChangeSubState(SubStateMasks.Alarm, false);
                MultiState.ChangeSubState(SubStateMasks.LongAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.WasAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.ExternalAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.FalseAlarm, false);

                // With no active alarm, an active external signal outranks the history of past
                // cell alarms.
                if (_externalAlarm)
                {
                    MultiState.ChangeSubState(SubStateMasks.ExternalAlarm, true);
                }
                else
                {
                    MultiState.ChangeSubState(SubStateMasks.WasAlarm, _cells.Any(c => c.WasAlarm));
                }
            }

            MultiState.ComparePrevAndProcessToCore();
        }
        #endregion

        private double getDistance(int cellIdx)
        {
            // Uses the absolute cell index, not the position inside the bounds.
            return cellIdx * SubcellLength;
        }

        /// <summary>
        /// Shared by first init and parameter changes; after the bounds are set, it sends the
        /// parent device id, the name, whether this is side 0, and the bounds to the performance
        /// form.
        /// </summary>
        private void init(Msg message, bool isSetParams)
        {
            resetBounds(message, isSetParams);

            Program.PerformanceFormInst.UpdateSegmentsData(
                GetParent<IntrepidDeviceObj>().CoreId,
                CoreId,
                message.GetParam("name"),
                GetParent<IntrepidSubObj>().Number == 0,
                _bounds.Key,
                _bounds.Value);
        }

        #region overriden methods

        protected override void onInit(Msg message)
        {
            // At first init there is no earlier alarm state, so the bounds are set without any
            // reset.
            init(message, false);
        }

        protected override void onSetParams(Msg oldParams)
        {
            // Reads the new parameters from ItvParams rather than oldParams, and lets a bounds
            // change clear existing alarms.
            init(ItvParams, true);
        }

        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                // Deletes all map points and clears the cell and alarm substates, using param0 as
                // the reason text.
                case "PROCESS_ALARM":
                    // запрос на удаление всех точек
                    // и обнуление внутреннего состояния
                    resetAllCellsAndPointsOnMap(message.GetParam("param0"));
                    break;

                case "UNARMED": // сегмент снят
                    // The Unarmed flag is set before the reset, so polls that follow stop at the
                    // check at the start of processPollEvent.
                    if (!MultiState.IsUnarmed)
                    {
                        // чтобы опрос не был "сжеван" проверкой в начале
                        MultiState.ChangeSubState(SubStateMasks.Unarmed, true);

                        // запрос на удаление всех точек
                        // и обнуление внутреннего состояния
                        var reason = message.GetParam("param0");
                        if (!String.IsNullOrWhiteSpace(reason))
                        {
                            // A given reason is added after the disarming text, separated by "; ".
                            reason = String.Join("; ", new[] { Run.SegmentDisarming, reason });
                        }
                        else
                        {
                            reason = Run.SegmentDisarming;
                        }
                        resetAllCellsAndPointsOnMap(reason);
                    }
                    break;

                case "ARMED": // сегмент взят под охрану
                    {
                        // Arming clears only the Unarmed flag; cells stay as they were after the
                        // disarm reset, and param0 goes along with the state.
                        if (MultiState.IsUnarmed)
                        {
                            MultiState.ChangeSubState(SubStateMasks.Unarmed, false);
                            MultiState.ComparePrevAndProcessToCore(message.GetParam("param0"));
                        }
                        break;
                    }

                case "AIM_ALARM":
                case "AIM_NORM":
                    {
                        // Only messages for this segment's own aim update the stored value used
                        // when no local aim input is found.
                        if (message.GetParam(IntrepidParams.AIM_ID) == AimId)
                            _externalAimInAlarm = message.Action == "AIM_ALARM";
                        break;
                    }
                case "ENABLE_EXT_ALARM_MODE":
                    setExternalAlarmMode(true);
                    break;

                case "DISABLE_EXT_ALARM_MODE":
                    setExternalAlarmMode(false);
                    break;

                case "ENABLE_EXT_ALARM":
                    // The external signal is ignored unless the mode is on, and the same holds for
                    // disabling it below.
                    if(_isExternalAlarmMode)
                        setExternalAlarm(true);
                    break;

                case "DISABLE_EXT_ALARM":
                    if (_isExternalAlarmMode)
                        setExternalAlarm(false);
                    break;
            }
        }
        #endregion

        private void resetAllCells()
        {
            // Clears cells only; map points and substates stay as they are.
            foreach (var cell in _cells)
            {
                cell.ResetAlarm();
            }
        }

        // can possibly change alarm zone
        private void resetBounds(Msg msgWithBounds, bool processAlarmsIfNecessary)
        {
            // Both bounds are read as bytes, so they range from 0 to 255.
            _bounds = new KeyValuePair<byte, byte>(msgWithBounds.GetParamAsByte(IntrepidParams.SEGMENT_START),
                                                    msgWithBounds.GetParamAsByte(IntrepidParams.SEGMENT_END));

            if (!processAlarmsIfNecessary)
            {
                return;
            }

            // just reset all alarms after bounds changes
            if (_cells.Any(c => c.WasAlarm))
            {
                resetAllCellsAndPointsOnMap(Run.SegmentBoundsChanged);
            }
            else
            {
                resetAllCells();
            }
        }

        private void resetAllCellsAndPointsOnMap(string param0)
        {
            // The map deletion carries the reason in param0, and after the cell reset, Alarm,
            // LongAlarm and WasAlarm are cleared. ExternalAlarm and FalseAlarm are left as they
            // were.
            Msg message = new Msg(CoreType, CoreId, "DEL_ALL_AP");
            message.SetParamInt(IntrepidParams.ALL_PARAMS_TO_MAP, 1);//для параметров param0,1,2
            message.SetParam("param0", param0);
            TreeBase.SendMessage(message);

            resetAllCells();

            MultiState.ChangeSubState(SubStateMasks.Alarm, false);
            MultiState.ChangeSubState(SubStateMasks.LongAlarm, false);
            MultiState.ChangeSubState(SubStateMasks.WasAlarm, false);
            MultiState.ComparePrevAndProcessToCore(param0);
        }

        private void setExternalAlarm(bool extAlarmIsEnabled)
        {
            // Ignored while disarmed, so a disarmed segment keeps its external alarm flag.
            if (MultiState.IsUnarmed) return;

            if(_isExternalAlarmMode)
                _externalAlarm = extAlarmIsEnabled;

            // Enabling sends EXT_ALARM and sends every cell in alarm again with an empty alarm
            // type. The segment then shows LongAlarm, else Alarm, else ExternalAlarm.
            if (extAlarmIsEnabled)
            {
                var msg = new Msg(CoreType, CoreId, "EXT_ALARM");
                TreeBase.SendMessage(msg);

                for (int cell = _bounds.Key; cell < _bounds.Value; cell++)
                {
                    var currentPoint = _cells[cell - _bounds.Key];
                    if (!currentPoint.PhysicalAlarm) continue;

                    Msg msgToAlarmPoint = new Msg(CoreType, CoreId, "SET_ALARM_POINT");
                    msgToAlarmPoint.SetParam(IntrepidParams.SIDE, GetSide);
                    msgToAlarmPoint.SetParam(IntrepidParams.CELL_NUMBER, cell);
                    msgToAlarmPoint.SetParam(IntrepidParams.COLOR, currentPoint.ActualPointColor);
                    msgToAlarmPoint.SetParam(IntrepidParams.POINT_DIST, ProtocolConsts.GetDistanceToPoint(_bounds.Key, _bounds.Value, cell));
                    msgToAlarmPoint.SetParamInt(IntrepidParams.ALL_PARAMS_TO_MAP, 1); //чтобы работали par1,2,3
                    msgToAlarmPoint.SetParam("param2", msgToAlarmPoint.GetParam(IntrepidParams.POINT_DIST));
                    msgToAlarmPoint.SetParam("param3", "1");

                    var dist = String.Format("{0:f1}", getDistance(cell));
                    var param0 = String.Format(Run.SegmentInfo, GetSide, cell, dist, "");

                    msgToAlarmPoint.SetParam("param0", param0);

                    // отдельные компоненты для анимации
                    msgToAlarmPoint.SetParam(IntrepidParams.ALARM, currentPoint.PhysicalAlarm);
                    msgToAlarmPoint.SetParam(IntrepidParams.LONG_ALARM, currentPoint.LongAlarm);
                    msgToAlarmPoint.SetParam(IntrepidParams.WAS_ALARM, currentPoint.WasAlarm);

                    TreeBase.SendMessage(msgToAlarmPoint);
                }

                // гоняем анимацию тревоги
                MultiState.ChangeSubState(SubStateMasks.Alarm, false);
                MultiState.ChangeSubState(SubStateMasks.LongAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.WasAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.ExternalAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.FalseAlarm, false);

                // если все точки часовые - сегмент в тревоге
                if (_cells.Any(c => c.LongAlarm))
                {
                    // гоняем анимацию долгой тревоги
                    MultiState.ChangeSubState(SubStateMasks.LongAlarm, true);
                }
                else if (_cells.Any(c => c.PhysicalAlarm))
                {
                    // гоняем анимацию тревоги
                    MultiState.ChangeSubState(SubStateMasks.Alarm, true);
                }
                else
                {
                    MultiState.ChangeSubState(SubStateMasks.ExternalAlarm, true);
                }
            }
            else
            {
                // Disabling sends END_EXT_ALARM; any cell still in alarm makes the segment
                // FalseAlarm, otherwise past alarms make it WasAlarm, and with neither no alarm
                // substate is left set.
                var msg = new Msg(CoreType, CoreId, "END_EXT_ALARM");
                TreeBase.SendMessage(msg);

                // гоняем анимацию тревоги
                MultiState.ChangeSubState(SubStateMasks.Alarm, false);
                MultiState.ChangeSubState(SubStateMasks.LongAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.WasAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.ExternalAlarm, false);
                MultiState.ChangeSubState(SubStateMasks.FalseAlarm, false);

                // если все точки часовые - сегмент в тревоге
                if (_cells.Any(c => c.PhysicalAlarm || c.LongAlarm))
                {
                    // гоняем анимацию долгой тревоги
                    MultiState.ChangeSubState(SubStateMasks.FalseAlarm, true);
                }
                else if (_cells.Any(c => c.WasAlarm))
                {
                    // гоняем анимацию тревоги
                    MultiState.ChangeSubState(SubStateMasks.WasAlarm, true);
                }
            }

            MultiState.ComparePrevAndProcessToCore();
        }

        /// <summary>
        /// Enabling the mode flags any current physical alarm as FalseAlarm at once and runs the
        /// comparison. Disabling it also clears the external signal.
        /// </summary>
        private void setExternalAlarmMode(bool extAlarmModeIsEnabled)
        {
            if (extAlarmModeIsEnabled)
            {
                _isExternalAlarmMode = true;
                SendSysMessage(Run.ExternalAlarmModeIsEnabled);

                if (_cells.Any(c => c.PhysicalAlarm))
                {
                    MultiState.ChangeSubState(SubStateMasks.Alarm, false);
                    MultiState.ChangeSubState(SubStateMasks.LongAlarm, false);
                    MultiState.ChangeSubState(SubStateMasks.WasAlarm, false);
                    MultiState.ChangeSubState(SubStateMasks.ExternalAlarm, false);
                    MultiState.ChangeSubState(SubStateMasks.FalseAlarm, true);
                    MultiState.ComparePrevAndProcessToCore();
                }
            }
            else
            {
                _isExternalAlarmMode = _externalAlarm = false;
                SendSysMessage(Run.ExternalAlarmModeIsDisabled);

                // Substates are rebuilt only when FalseAlarm is showing: LongAlarm, else Alarm.
                // WasAlarm is not set again, so with only past alarms all alarm substates stay
                // cleared.
                if(MultiState.GetActiveSubstates.Contains(SubStateMasks.FalseAlarm))
                {
                    MultiState.ChangeSubState(SubStateMasks.Alarm, false);
                    MultiState.ChangeSubState(SubStateMasks.LongAlarm, false);
                    MultiState.ChangeSubState(SubStateMasks.WasAlarm, false);
                    MultiState.ChangeSubState(SubStateMasks.ExternalAlarm, false);
                    MultiState.ChangeSubState(SubStateMasks.FalseAlarm, false);

                    if (_cells.Any(c => c.LongAlarm))
                        MultiState.ChangeSubState(SubStateMasks.LongAlarm, true);
                    else if(_cells.Any(c=>c.PhysicalAlarm))
                        MultiState.ChangeSubState(SubStateMasks.Alarm, true);

                    MultiState.ComparePrevAndProcessToCore();
                }
            }
        }
    }
}

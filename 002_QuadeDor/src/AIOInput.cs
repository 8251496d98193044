/*
 * Drives one alarm input (zone) of its parent AIO module. Mask and unmask messages become
 * zone-mask commands run through the AAN ancestor. GetEntryAndFillParams turns the input's
 * parameters into a zone configuration entry, an AIOInputCfg and, if needed, an IV link command.
 * ProcessState turns status events into driver messages and a single current state. It reports a
 * state only when the status differs from the one stored in _currentStates.
 */
using ITV.Misc;
using static QuadeDor.SDK;
using System;
using System.Collections.Generic;
using System.Linq;
using SharpUtils;
using QuadeDor.apl2_run;
using ControlCntrs;

namespace QuadeDor
{
	/// <summary>
	/// Класс, представляющий AIO Input.
	/// </summary>
	internal partial class AIOInput : InputBase
	{
		#region InputBase                

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="msg">Конфигурация.</param>            
		internal AIOInput(Msg msg)
			: base(msg)
		{
		}

		#endregion

        /// <summary>
        /// Управление маскировкой шлейфа.
        /// </summary>
        /// <param name="isMasked">true - замаскировать, false - размаскировать.</param>
        private void mask(bool isMasked)
        {
            // Each of the 16 positions stands for one zone on the panel, and only this input's
            // position is flagged. Number must fall in 0..15, the range GetMaxCount gives. A
            // larger Number would make the indexer throw before any command is sent.
            var zones = Enumerable.Repeat(false, 16).ToList();
            zones[(int)Number] = true;

            var root = GetParent<AAN>();
            // ZonesMask sets every position to the requested value, while ZonesMaskUse marks only
            // this input's zone. The panel is picked by the SDKId of the parent AIO.
            var cmd = new AplSDKCntrs.AplAlarmZoneMaskCtrlCmd
            {
                PanelNumber = GetParent<AIO>().SDKId,
                ZonesMaskUse = zones.Cast<object>().ToArray(),
                ZonesMask = Enumerable.Repeat(isMasked, 16).Cast<object>().ToArray()
            };
            // ExecuteAndCheck is given the command and a resource text. Both mask and unmask go
            // through this one call, so the only difference between them is the isMasked flag.
            root.ExecuteAndCheck((AplSDKCntrs.AplMsg)cmd, apl2_run.Properties.Resources.AIOInputMaskControl);
        }

		/// <summary>
		/// Обработка входящих сообщений.
		/// </summary>
		/// <param name="message">Сообщение.</param>
        protected override void onMessage(Msg message)
		{
            // Actions other than mask and unmask are ignored.
            switch (message.Action)
            {
                case MESSAGE_ACTION_MASK:
                    {
                        mask(true);
                    }
                    break;
                case MESSAGE_ACTION_UNMASK:
                    {
                        mask(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Получе.ть SDKEntry, заполнить параметры.
        /// </summary>
        /// <param name="cfg">Настройки.</param>
        /// <param name="ivLinkCmd">Команда для линковки на IV.</param>
        /// <returns>Команда.</returns>
        internal AplSDKCntrs.AplAlarmZoneCfgEntry GetEntryAndFillParams(out AIOInputCfg cfg, out AplSDKCntrs.AplZoneToIVLinkCmd ivLinkCmd)
        {
            var link = Utils.GetIVAndTerm(this);
            // When Utils.GetIVAndTerm returns an IV number of 255, ivLinkCmd is null. Otherwise
            // the link carries the parent AIO's LUN and SDKId, this zone's number and the four
            // op-code parameters.
            ivLinkCmd = link.Item1 == 255 ? null : new AplSDKCntrs.AplZoneToIVLinkCmd
            {
                IVNumber = link.Item1,
                IVTerm = link.Item2,
                ZoneUType = (byte)GetParent<AIO>().LUN,
                ZoneUNumber = GetParent<AIO>().SDKId,
                ZoneNumber = Number,
                OpCode1 = getParamByte("op1"),
                OpCode2 = getParamByte("op2"),
                OpCode3 = getParamByte("op3"),
                OpCode4 = getParamByte("op4")
            };

			// Only the exact text "1" counts as masked. Any other value, including an empty one,
			// leaves the zone unmasked.
			var masked = ItvParams.GetParam("masked") == "1";
			bool useMaskTz = !string.IsNullOrEmpty(ItvParams.GetParam("mask_tz"));
			// Example: mask_tz "3" gives 5. An empty or missing mask_tz gives 0.
			var maskTzInStd2 = (byte)(useMaskTz ? ItvParams.GetParamAsInt32("mask_tz") + 2 : 0); // ID на 2 больше, чем в GUI, т.к. тревога ТС всегда 0, нет смысла выбора

            // The entry and exit delays are cast to UInt16. A value outside 0..65535 wraps instead
            // of raising an error.
            cfg = new AIOInputCfg(masked, maskTzInStd2, ItvParams.GetParam("exit_disarm") == "1",
                (UInt16)ItvParams.GetParamAsInt32("delay_entry"), (UInt16)ItvParams.GetParamAsInt32("delay_exit"));

            return new AplSDKCntrs.AplAlarmZoneCfgEntry
            {
                ZoneNumber = Number,
                DigitAddress = ItvParams.GetParamAsByte("configured"),
                Configured = ItvParams.GetParamAsBool("configured"),
                NormalOpen = ItvParams.GetParamAsBool("sensor_no"),
                NormalOpenTamper = ItvParams.GetParamAsBool("gercon_no")
            };
        }

        /// <summary>
        /// Получить количество возможных ресурсов данного вида.
        /// </summary>
        /// <returns>Количество возможных ресурсов данного вида.</returns>
		public override int GetMaxCount()
		{
			return 16;
		}

        /// <summary>
        /// Обработка отчетов от Core, касающихся состояния AIO Input.
        /// </summary>
        /// <param name="ev">Событие.</param>
        public void ProcessState(AplSDKCntrs.AplEvent ev)
        {
            // An event with type 5 and new status 5 sends the alarm message every time it arrives,
            // before and apart from the state-change check below.
            if (ev.Type == 5
                && ev.NewStatus == 5)
            {
				SendMessage(MESSAGE_ACTION_ALARM, string.Empty);
            }
            // The status becomes two upper-case hex digits, so status 10 gives "STATE0A".
            var state = string.Format("STATE{0:X2}", ev.NewStatus);

            // A repeat of the stored state sends nothing, which keeps duplicate reports from
            // reaching the core twice.
            if (_currentStates.Count == 0 || !_currentStates.Contains(state))
            {
                var inputLastMessage = string.Empty;
                // A status with no case here sends no action message but is still stored and sent
                // as the new state.
                switch ((InputStates)ev.NewStatus)
                {
                    case InputStates.Active:
                        inputLastMessage = MESSAGE_ACTION_ACTIVATED;
                        break;
                    case InputStates.SecureOK:
                        inputLastMessage = MESSAGE_ACTION_DEACTIVATED;
                        break;
                    case InputStates.Alarm:
						inputLastMessage = MESSAGE_ACTION_ALARM;
                        break;
                    case InputStates.FaultNonSpecif:
                        inputLastMessage = MESSAGE_ACTION_FAULT_COMMON;
                        break;
                    case InputStates.FaultShortedLine:
                        inputLastMessage = MESSAGE_ACTION_FAULT_SHORT;
                        break;
                    case InputStates.FaultOpenLine:
                        inputLastMessage = MESSAGE_ACTION_FAULT_BREAK;
                        break;
                    case InputStates.FaultGroundLoop:
                        inputLastMessage = MESSAGE_ACTION_FAULT_GROUND;
                        break;
                }
                if (!string.IsNullOrWhiteSpace(inputLastMessage))
                {
                    SendMessage(inputLastMessage, string.Empty);
                }
                // The list is replaced rather than added to, so it always holds exactly one state
                // after a change.
                _currentStates = new List<string> { state };
                sendStates();
            }
        }
	}
}

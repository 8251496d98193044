/*
 * Stands for one access area of an AAN controller. ProcessReport turns area events into a single
 * current state, opened or closed messages, and an analog occupancy value that is sent only when
 * the count changes. onMessage turns requests to set occupancy or open or close the area into area
 * status commands run through the AAN ancestor. GetCfgCmd builds the full area configuration from
 * the object's parameters. It resolves the linked reader and IV to their SDK numbers.
 */
using CoreProtocol;
using DebugForm;
using ITV.Misc;
using QuadeDor.Sc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static QuadeDor.SDK;
using SharpUtils;
using QuadeDor.apl2_run;
using ControlCntrs;
using DeviceCntrs;

namespace QuadeDor
{
	/// <summary>
	/// Класс, представляющий Area.
	/// </summary>
	internal partial class Area : AplTreeBase, IAplNumbered, IReportObject
	{
        /// <summary>
        /// Последняя наполненность зоны.
        /// </summary>
        private uint? _lastAreaOccupancy;

        #region AplTreeBase
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="msg">Конфигурация.</param>
        internal Area(Msg msg)
			: base(msg) 
		{
            // Null means no occupancy has been reported yet, so the first occupancy event is
            // always sent.
            _lastAreaOccupancy = null;
		}

        /// <summary>
        /// Получить количество возможных ресурсов данного вида.
        /// </summary>
        /// <returns>Количество возможных ресурсов данного вида.</returns>
        public int GetMaxCount()
		{
			return 96;
		}

		/// <summary>
		/// Обработка отчетов, относящихся к текущему объекту.
		/// </summary>
		/// <param name="ev">Событие.</param>
		public void ProcessReport(AplSDKCntrs.AplEvent ev)
		{
            var isOccEvent = ev.Type == (byte)SDK.Events.AreaOccup;
			// Occupancy events are keyed by NewStatus and all other events by SubType. For
			// example, a non-occupancy event with SubType 2 gives "STATE02".
			var state = string.Format("STATE{0:X2}", isOccEvent ? ev.NewStatus : ev.SubType);

			// A state is sent only when it differs from the one stored. The list is then replaced
			// so that it holds that single state.
			if (_currentStates.Count == 0 || !_currentStates.Contains(state))
			{
				_currentStates = new List<string> { state };
				sendStates();
			}
            if (!isOccEvent)
            {
                // Every non-occupancy event sends a message, even when the state did not change. A
                // SubType equal to Closed sends the closed message, and any other SubType sends
                // the opened message.
                SendMessage(ev.SubType == (byte)AreaStates.Closed ? MESSAGE_ACTION_CLOSED : MESSAGE_ACTION_OPENED, string.Empty);
                return;
            }
            // Occupancy is sent only when CardCount differs from the last value sent, so repeated
            // counts send nothing.
            if (!_lastAreaOccupancy.HasValue || _lastAreaOccupancy.Value != ev.CardCount)
            {
                _lastAreaOccupancy = ev.CardCount;
                // The analog message holds one entry at index 0, a name and a value with an empty
                // unit. delete_previous set to 1 asks the receiver to replace the earlier values.
                var analogValues = new Msg(CoreType, CoreId, PARAMETERS_ACTION_ANALOG, string.Empty);
                analogValues.SetParamInt("delete_previous", 1);
                analogValues.SetParamInt("ANALOG.count", 1);
                analogValues.SetParam(string.Format("ANALOG.name.{0}", 0), "Occupancy: ");
                analogValues.SetParamInt(string.Format("ANALOG.value.{0}", 0), (int)_lastAreaOccupancy.Value);
                analogValues.SetParam(string.Format("ANALOG.unit.{0}", 0), string.Empty);
                TreeBase.SendMessage(analogValues);
            }
		}

		/// <summary>
		/// Обработка входящих сообщений.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		protected override void onMessage(Msg message)
		{
            if (message.Action == MSG_ACTION_SET_OCCUPANCY && message.ContainsParam("occupancy"))
            {
                var occupancy = message.GetParamAsInt32("occupancy");
                // A value outside 0..65535 is ignored with no reply, because OccupancyCount is a
                // UInt16.
                if (occupancy >= UInt16.MinValue && occupancy <= UInt16.MaxValue)
                {
                    var root = GetParent<AAN>();
                    // With both Increment and Decrement false, the count is set outright to the
                    // given value instead of being moved up or down.
                    var cmd = new AplSDKCntrs.AplSetAreaStatusCmd
                    {
                        AreaNumber = getParamByte("number"),
                        UseOccupancyCount = true,
                        OccupancyCount = (UInt16)occupancy,
                        Increment = false,
                        Decrement = false
                    };

                    root.ExecuteAndCheck((AplSDKCntrs.AplMsg)cmd, apl2_run.Properties.Resources.SetOccupancyEcho);
                }
            }
            else if (message.Action == MSG_ACTION_SET_OPEN || message.Action == MSG_ACTION_SET_CLOSE)
            {
                var root = GetParent<AAN>();
                // Only the open-for-access field is marked for use. It is 1 for the open action
                // and 0 for the close action.
                var cmd = new AplSDKCntrs.AplSetAreaStatusCmd
                {
                    AreaNumber = getParamByte("number"),
                    UseOpenedForAccess = true,
                    OpenedForAccess = (byte)(message.Action == MSG_ACTION_SET_OPEN ? 1 : 0)
                };

                root.ExecuteAndCheck((AplSDKCntrs.AplMsg)cmd, apl2_run.Properties.Resources.CtrlSetAreaAccess);
            }
		}

        /// <summary>
        /// Builds the area configuration command from the object's parameters. The reader is turned
        /// from a core id into its SDK number, and the IV link into a number and term.
        /// </summary>
        internal AplSDKCntrs.AplMsg GetCfgCmd()
		{
			// Reader 0 is sent when reader_id is blank or no AIMReader under the AAN has that core
			// id.
			byte readerId = 0;
			var rId = ItvParams.GetParam("reader_id");

			if (!String.IsNullOrWhiteSpace(rId))
			{
				var reader = GetParent<AAN>().FindFirstChild<AIMReader>(r => r.CoreId == rId, true);
				if (reader != null)
				{
					readerId = reader.SDKId;
				}
			}
            var link = Utils.GetIVAndTerm(this);

            return (AplSDKCntrs.AplMsg)new AplSDKCntrs.AplSetAreaCfgCmd
            {
				AreaNumber = getParamByte("number"),
                Min2Man = getParamBool("min_2_man"),				
				UseOpenedForAccess = getParamBool("set_opened_for_access"),
                OpenedForAccess = getParamByte("opened_for_access"),
                AccessOnClose = getParamByte("access_on_close"),
                ReaderNumber = readerId,
                GrantOnReaderCmdAuthIfClose = getParamBool("grant_rc"),
                ToggleOnGrantReaderCmdAuth = getParamBool("toggle_grant_rc"),
				MaxPeopleNum = getParamUShort("max_people_num"),
                IVNumber = link.Item1,
                IVTerm = link.Item2,
                IVArgMin = getParamByte("iv_arg_min"),
                IVArgMax = getParamByte("iv_arg_max"),
                UseOccupancyCount = false,
                OccupancyCount = 0, 
                IVMinPeopleNum = getParamUShort("iv_min_people_num"),
                IVMaxPeopleNum = getParamUShort("iv_max_people_num")
            };
		}

		#endregion
	}
}

/*
 * Models one of two relay outputs of a reader. Device reports reach ProcessReport, which turns the
 * reported relay mode into an ON, OFF or IMPULSE message and a single MODExx state. Commands reach
 * onMessage and go through setMode, which sends an output control command through the parent AAN.
 * FillCfgCmd writes this relay's pulse settings into the first or second output slot of the reader
 * configuration command, chosen by Number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.AplApi;
using ITV.DB;
using ITV.Misc;
using ITV.Security;
using QuadeDor.apl2_run;
using static QuadeDor.SDK;
using AplSDKCntrs;
using ProtocolLibrary;
using ProtocolLibrary.Xagent;
using ProtocolLibrary.Executor;
using DebugForm;
using System.Windows.Forms;

namespace QuadeDor
{
	/// <summary>
	/// Реле АИМ.
	/// </summary>
	class AIMRelay : AplTreeBase, IAplNumbered, IReportObject
	{
		internal AIMRelay(Msg msg) : base(msg) { }

		public int GetMaxCount()
		{
			return 2;
		}


		public void ProcessReport(AplEvent ev)
		{
			var newStateStr = String.Format("MODE{0:X2}", ev.RelayMode);
			// Acts only when the mode differs from the stored one, so a repeated report (RelayMode
			// 1 twice, both giving "MODE01") sends nothing. A mode outside 0..2 still replaces the
			// state but sends no message.
			if (_currentStates.Count == 0 || _currentStates.First() != newStateStr)
			{
				if (ev.RelayMode == 0x01) SendMessage("ON");
				else if (ev.RelayMode == 0x00) SendMessage("OFF");
				else if (ev.RelayMode == 0x02) SendMessage("IMPULSE");
				_currentStates = new List<String>() { newStateStr };
				sendStates();
			}
		}

		/// <summary>
		/// Заполнение команды конфигурации.
		/// </summary>
		/// <param name="cmd"></param>
		internal void FillCfgCmd(AplReaderParamCfgCmd cmd)
		{
			var pulseTime = (byte) ItvParams.GetParamAsInt32("pulse_time");
			var resolution = (byte) ItvParams.GetParamAsInt32("resolution");
			// An empty or missing mask_tz gives 0; otherwise the value is offset by 2, so "3"
			// becomes 5.
			var maskTz = (byte) (!String.IsNullOrEmpty(ItvParams.GetParam("mask_tz"))
				? ItvParams.GetParamAsInt32("mask_tz") + 2
				: 0);
			// Any Number other than 0 or 1 leaves cmd unchanged.
			if (Number == 0)
			{
				cmd.PulseTime1 = pulseTime;
				cmd.PulseTime1Scale = resolution;
				cmd.Output1TZ = maskTz;
			}
			else if (Number == 1)
			{
				cmd.PulseTime2 = pulseTime;
				cmd.PulseTime2Scale = resolution;
				cmd.Output2TZ = maskTz;
			}
		}

		private void setMode(int newMode)
		{
			var aan = GetParent<AAN>();
			var aim = GetParent<AIMReader>();
			// A null IsOnline means the link state is not yet known, and it is treated as offline.
			if (aan.IsOnline == null || !aan.IsOnline.Value)
			{
				SendSysMessage(apl2_run.Properties.Resources.CtrlOfflineIgnored);
				return;
			}
			bool relayFirst = Number == 0;
			var cmd = new AplReaderOutputCtrlCmd()
			{
				ReaderNumber = (sbyte) aim.SDKId,
				ChangeOutput0Mode = relayFirst,
				ChangeOutput1Mode = !relayFirst,
				Output0Mode = (byte) (relayFirst ? newMode : 0),
				Output1Mode = (byte) (!relayFirst ? newMode : 0)
			};
			var result = aan.ExecuteAndCheck((AplMsg)cmd, apl2_run.Properties.Resources.RelayModeChange);
			if (result)
			{
				// Only ON and OFF are stored at once; after an impulse, the state changes only
				// when the device reports it through ProcessReport.
				if (newMode == 0x00 || newMode == 0x01)
				{
					_currentStates = new List<String>() { String.Format("MODE{0:X2}", newMode) };
					sendStates();
				}
			}
		}

		protected override void onMessage(Msg message)
		{
			switch (message.Action)
			{
				case "SET_MODE":
					var newMode = message.GetParamAsInt32("mode");
					setMode(newMode);
					break;
				case "TURN_ON":
					setMode(0x01);
					break;
				case "TURN_OFF":
					setMode(0x00);
					break;
				case "IMPULSE":
					setMode(0x02);
					break;
			}
		}
	}
}

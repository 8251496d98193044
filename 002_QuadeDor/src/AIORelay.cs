/*
 * Holds one relay output of an AIO panel and its configuration record. GetEntryAndFillParams reads
 * the relay's parameters into an AIORelayCfg and an AplRelayLinkEntry, which AIO.GetCfgCmds
 * collects for all 16 outputs. ProcessState turns a reported relay mode into a message and a
 * single MODExx state. onMessage maps commands to setMode, which switches only this output through
 * the parent AAN, and only when both the panel and the AAN are online.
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
	/// Конфигурация релейного выхода.
	/// </summary>
	class AIORelayCfg
	{
		/// <summary>
		/// Привязка к временной зоне (0..64).
		/// </summary>
		internal byte MaskTz { get; private set; }
		/// <summary>
		/// Режим работы
		/// (0 - выкл;
		///  1 - вкл.;
		///  2 - импульсный)
		/// </summary>
		internal byte Mode { get; private set; }
		/// <summary>
		/// Время выдачи импульса (в мс.).
		/// </summary>
		internal ushort PulseTime{ get; private set; }
		/// <summary>
		/// Масштаб времени.
		/// </summary>
		internal byte Resolution { get; private set; }
		/// <summary>
		/// Можно переключать выход до окончания выдачи импульса.
		/// </summary>
		internal bool PulseReset { get; private set; }

		internal AIORelayCfg(byte maskTz, byte mode, ushort pulseTime,
				   byte resolution, bool pulseReset)
		{
			MaskTz = maskTz;
			Mode = mode;
			PulseTime = pulseTime;
			Resolution = resolution;
			PulseReset = pulseReset;
		}
	}

	/// <summary>
	/// Number must be 0..15, matching GetMaxCount's 16, because setMode uses it as an index into
	/// 16-element arrays.
	/// </summary>
	class AIORelay : AplTreeBase, IAplNumbered
	{
		internal AIORelay(Msg msg) : base(msg) { }

		/// <summary>
		/// Формирование записи о привязке и общей команды
		/// конфигурации выхода.
		/// </summary>
		/// <param name="cfg">Конфигурация выхода.</param>
		/// <returns></returns>
		internal AplRelayLinkEntry GetEntryAndFillParams(out AIORelayCfg cfg)
		{
			var hasMask = !String.IsNullOrEmpty(ItvParams.GetParam("mask_tz"));
			// An empty or missing mask_tz gives 0; otherwise the value is offset by 2, so "5"
			// becomes 7.
			byte maskTz = (byte)(hasMask ? ItvParams.GetParamAsInt32("mask_tz")+2 : 0);
			cfg = new AIORelayCfg(
				maskTz,
				ItvParams.GetParamAsByte("mode"),
				(ushort)ItvParams.GetParamAsInt32("pulse_time"),
				ItvParams.GetParamAsByte("resolution"),
				ItvParams.GetParamAsBool("pulse_reset"));
			var entry = new AplRelayLinkEntry() 
			{ 
				RelayNumber = Number,
				Link2AnyInput = ItvParams.GetParamAsBool("lto_break_any"),
				Link2CommLoss = ItvParams.GetParamAsBool("lto_link"),
				Link2PowerFail = ItvParams.GetParamAsBool("lto_power"),
				Link2Tamper = ItvParams.GetParamAsBool("lto_crack"),
				LinkInOffline = ItvParams.GetParamAsBool("link_in_off")
			};

			return entry;
		}

		public int GetMaxCount()
		{
			return 16;
		}


		public void ProcessState(AplEvent ev)
		{
			var newStateStr = String.Format("MODE{0:X2}", ev.RelayMode);
			// A repeated mode, such as two reports of RelayMode 2 both giving "MODE02", sends
			// nothing. An unknown mode still replaces the state without a message.
			if (_currentStates.Count == 0 || _currentStates.First() != newStateStr)
			{
				if (ev.RelayMode == 0x00) SendMessage("OFF");
				else if (ev.RelayMode == 0x01) SendMessage("ON");
				else if (ev.RelayMode == 0x02) SendMessage("IMPULSE");
				_currentStates = new List<String>() { newStateStr };
				sendStates();
			}
		}


		protected override void onMessage(Msg message)
		{
			switch (message.Action)
			{
				case "TURN_OFF":
					setMode(0x00);
					break;
				case "TURN_ON":
					setMode(0x01);
					break;
				case "IMPULSE":
					setMode(0x02);
					break;
				case "LOCAL":
					// LOCAL sends mode 3, which setMode passes to the device but never stores as a
					// state.
					setMode(0x03);
					break;
			}
		}

		/// <summary>
		/// Переключение режима работы выхода.
		/// </summary>
		/// <param name="newMode"></param>
		private void setMode(byte newMode)
		{
			var aio = GetParent<AIO>();
			if (aio == null)
			{
				SendSysMessage(apl2_run.Properties.Resources.ErrorTreeStructure);
				return;
			}
			// Builds 16 modes of 0 and 16 use flags of false, then fills only this output's slot.
			// The command therefore changes this relay alone, and the zero modes of the other
			// relays are not applied.
			var aMode = (object[])Enumerable.Repeat((byte)0x00, 16).Cast<object>().ToArray();
			aMode[Number] = newMode;
			var aUse = (object[])Enumerable.Repeat(false, 16).Cast<object>().ToArray();
			aUse[Number] = true;
			var cmd = new AplAlarmRelayCtrlCmd()
			{
				PanelNumber = aio.SDKId,
				RelaysMode = aMode,
				RelaysModeUse = aUse,
			};
			var msg = (AplMsg)cmd;
			// A missing AIO or AAN parent is reported to the operator and stops the command before
			// anything is sent.
			var aan = GetParent<AAN>();
			if (aan == null)
			{
				SendSysMessage(apl2_run.Properties.Resources.ErrorTreeStructure);
				return;
			}
			// Both the panel and the AAN must be online; null counts as offline.
			if (aio.IsOnline == null || !aio.IsOnline.Value ||
				aan.IsOnline == null || !aan.IsOnline.Value)
			{
				SendSysMessage(apl2_run.Properties.Resources.CtrlOfflineIgnored);
				return;
			}
			var ret = aan.ExecuteAndCheck(msg,apl2_run.Properties.Resources.SetWorkMode);
			if (ret)
			{
				// Only ON and OFF are stored at once; impulse and local modes change the state
				// only when the device reports them through ProcessState.
				if (newMode == 0x00 || newMode == 0x01)
				{
					_currentStates = new List<String>() { String.Format("MODE{0:X2}", newMode) };
					sendStates();
				}
			}
		}
	}
}

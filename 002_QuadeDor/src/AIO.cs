/*
 * Represents a relay-input panel under an AANPort, with AIOInput, AIOSVInput and AIORelay
 * children. ProcessReport receives device events. Zone-type events go to the matching supervision
 * input and also update the panel's own link, tamper and power states, while panel-type events are
 * routed by zone or relay number to inputs or relays. GetCfgCmds builds the ordered list of
 * configuration commands for all 16 zones and 16 relays from the children's parameters. onMessage
 * clears tamper and power alarms on request, but only while the parent AAN is online.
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
	/// Панель релейно-входного модуля.
	/// </summary>
	class AIO : AplTreeBase, IReportObject, ISDKObject
	{
		/// <summary>
		/// Состояние коммуникационного шлейфа.
		/// </summary>
		internal bool? IsOnline { get; private set; }

		/// <summary>
		/// Получает SDKId панели 
		/// (учтена проверка ограничений).
		/// </summary>
		public byte SDKId
		{
			get
			{
				return ItvParams.GetParamAsByte("ctrl_sdk_id");
			}
		}

		/// <summary>
		/// Получает LUN панели.
		/// </summary>
		public LUNs LUN
		{
			get
			{
				return LUNs.LUNAlarmPanel;
			}
		}

		internal AIO(Msg msg) : base(msg)
		{
			// IsOnline starts as null, meaning the link state is unknown until the first DataComm
			// zone event.
			IsOnline = null;
		}

		void redirectToRelay(byte number, AplEvent ev)
		{
			// A number with no matching child is ignored; the other two redirect methods behave
			// the same way.
			var chd = FindFirstChild<AIORelay>(c => c.Number == number);
			if (chd != null)
				chd.ProcessState(ev);
		}

		void redirectToInput(byte number, AplEvent ev)
		{
			var chd = FindFirstChild<AIOInput>(c => c.Number == number);
			if (chd != null)
				chd.ProcessState(ev);
		}

		void redirectToSVInput(byte zoneNumber, AplEvent ev)
		{
			var chd = FindFirstChild<AIOSVInput>(c => c.Number == zoneNumber);
			if (chd != null)
				chd.ProcessReport(ev);
		}

		public void ProcessReport(AplEvent ev)
		{
			if (ev.UType == (byte)LUNs.LUNAlarmZone)
			{
				// Every zone event goes to the supervision input with that zone number before the
				// panel's own handling, so that child is updated even when the zone is then
				// rejected below as unknown.
				redirectToSVInput(ev.ZoneNumber, ev);
				// A NewStatus of 1 gives newState false, which for the DataComm zone makes
				// IsOnline true.
				bool newState = ev.NewStatus != 1;
				bool restore = ev.Type == (byte)StateRepTypes.SR_RESTORE;
				switch ((CtrlInputs)ev.ZoneNumber)
				{
					case CtrlInputs.DataComm:
						// The link state is sent only when it is unknown or actually changes; for
						// example, with IsOnline already true, another NewStatus of 1 sends
						// nothing.
						if (!IsOnline.HasValue || IsOnline.Value != !newState)
						{
							modifyBiStateAndSend(newState,
												 "OFFLINE", "NORM",
												 "LINK_LOST", "LINK_OK");
							IsOnline = !newState;
						}
						break;
					case CtrlInputs.CabinetTamper:
						addStateAndSend(newState, "TAMPER", restore ? String.Empty : "TAMPER");
						break;
					case CtrlInputs.PowerFail:
						addStateAndSend(newState, "POWER_FAIL", restore ? String.Empty : "POWER_FAIL");
						break;
					default:
						// Any zone number other than the three handled inputs throws.
						throw new InvalidOperationException(apl2_run.Properties.Resources.AIOUnknownZoneType
							+ ev.ZoneNumber);
				}
				return;
			}
			else if (ev.UType == (byte)LUNs.LUNAlarmPanel)
			{
				// Panel events of any other type, and events with any other unit type, are
				// ignored.
				if (ev.Type == (byte)StateRepTypes.SR_INFO)
				{
					redirectToInput(ev.ZoneNumber, ev);
					return;
				}
				else if (ev.Type == (byte)StateRepTypes.SR_RELAY_CTRL)
				{
					redirectToRelay(ev.RelayNumber, ev);
					return;
				}
				else if (ev.Type == (byte)StateRepTypes.SR_DEBUG_INFO)
				{
					// Debug reports are routed to an input or a relay by subtype, as in the two
					// cases above; any other subtype throws.
					switch ((StateRepSubTypes)ev.SubType)
					{
						case StateRepSubTypes.SysRepInfo:
							redirectToInput(ev.ZoneNumber, ev);
							break;
						case StateRepSubTypes.SysOutputRepInfo:
							redirectToRelay(ev.RelayNumber, ev);
							break;
						default:
							throw new InvalidOperationException(apl2_run.Properties.Resources.AIOUnknownReportSubtype
								+ (LUNs)ev.UType);
					}
					return;
				}
			}
		}

		/// <summary>
		/// Получение команд конфигурации панели.
		/// </summary>
		/// <returns></returns>
		internal List<AplMsg> GetCfgCmds()
		{
			// Requires an AANPort parent; its number and this panel's Number become the port and
			// address in the controller command.
			var port = GetParent<AANPort>();
			var cmd = new AplContrCfgCmd()
			{
				ContrNumber = SDKId,
				Command = 1,
				Port = port.Number,
				Address = Number,
				ContrID = 0x04,
				ContrType = 0x04,
				Dev1Type = (byte)LUN,
				Dev1Num = (byte)SDKId,
			};
			var pnlCfg = new List<AplMsg>() { (AplMsg)cmd };
			var inputs = GetValidChilds<AIOInput>(15, 0);
			//Инициализация списков команд
			var azCfgEntries = new List<AplAlarmZoneCfgEntry>(); // конфигурация зон панели
			var ivLinks = new List<AplZoneToIVLinkCmd>(); // команды привязки зон панели к ВИ
			var inputCfgList = new List<AIOInputCfg>(); // конфигурация всех зон, 0..15

			//цикл по зонам панели - совпадение по номерам зон
			for (byte i = 0; i <= 15; i++)
			{
				// Each zone number 0..15 adds exactly one item to azCfgEntries and inputCfgList,
				// so the arrays built below always hold 16 items indexed by zone number.
				var curI = i;
				var inp = inputs.FirstOrDefault(x => x.Number == curI);
				AIOInputCfg curCfg;
				if (inp != null)
				{
					AplZoneToIVLinkCmd ivLink;
					azCfgEntries.Add(inp.GetEntryAndFillParams(out curCfg, out ivLink));
					if (ivLink != null)
						ivLinks.Add(ivLink);
				}
				else
				{ //если зоны под таким номером нет - зона не активирована
					// A missing zone is sent as not configured, unmasked, with time zone 0, no
					// latch and zero delays.
					curCfg = new AIOInputCfg(false, 0, false, 0, 0);
					azCfgEntries.Add(new AplAlarmZoneCfgEntry() { ZoneNumber = i, Configured = false});
				}
				inputCfgList.Add(curCfg);
			}

			//Сборка всех команд панели
			pnlCfg.Add((AplMsg)new AplSetAlarmZoneCfgCmd()
			{
				PanelNumber = SDKId,
				ZonesCfgArray = azCfgEntries.Cast<Object>().ToArray()
			});
			pnlCfg.Add((AplMsg)new AplSetZoneMaskTZCmd()
			{
				PanelNumber = SDKId,
				TZList = inputCfgList.Select(x => x.MaskTz).Cast<object>().ToArray()
			});
			// ZonesMaskUse is true for all 16 zones, so the mask of every zone is written,
			// including false for missing zones.
			pnlCfg.Add((AplMsg)new AplAlarmZoneMaskCtrlCmd()
			{
				PanelNumber = SDKId,
				ZonesMaskUse = Enumerable.Repeat(true, 16).Cast<object>().ToArray(),
				ZonesMask = inputCfgList.Select(x => x.IsMasked).Cast<object>().ToArray()
			});
			pnlCfg.Add((AplMsg)new AplAlarmZoneDelayCfgCmd()
				{
					PanelNumber = SDKId,
					EntryLatch = inputCfgList.Select(x => x.IsLatched).Cast<object>().ToArray(),
					EntryDelays = inputCfgList.Select(x => x.EntryDelay).Cast<object>().ToArray(),
					ExitDelays = inputCfgList.Select(x => x.ExitDelay).Cast<object>().ToArray()
				});
			// Zone-to-IV link commands follow the zone commands. They exist only for zones whose
			// GetEntryAndFillParams returned a link.
			pnlCfg.AddRange(ivLinks.Cast<AplMsg>());
			var outputs = GetValidChilds<AIORelay>(15, 0);
			var relayLinks = new List<AplRelayLinkEntry>(); // конфигурация привязок релейных выходов
			//цикл по зонам панели - совпадение по номерам выходов
			var relayCfgList = new List<AIORelayCfg>(); // конфигурация всех выходов, 0..15

			// Same scheme as for zones: one entry per relay number 0..15, with defaults for
			// missing relays.
			for (byte i = 0; i <= 15; i++)
			{
				var curI = i;
				var rel = outputs.FirstOrDefault(x => x.Number == curI);
				AIORelayCfg curCfg;
				if (rel != null)
					relayLinks.Add(rel.GetEntryAndFillParams(out curCfg));
				else
				{ //если выхода под таким номером нет - выход не активирован
					// A missing relay gets mode 0, time zone 0 and zero pulse time, plus a link
					// entry with only its number set.
					curCfg = new AIORelayCfg(0, 0, 0, 0, false);
					relayLinks.Add(new AplRelayLinkEntry() { RelayNumber = i });
				}
				relayCfgList.Add(curCfg);
			}
			pnlCfg.Add((AplMsg)new AplRelayPulseCfgCmd()
			{
				PanelNumber = SDKId,
				RelaysPulse = relayCfgList.Select(x => x.PulseTime).Cast<object>().ToArray()
			});
			pnlCfg.Add((AplMsg)new AplRelayLinkCfgCmd()
			{
				PanelNumber = SDKId,
				LinksArray = relayLinks.Cast<Object>().ToArray()
			});
			// RelaysModeUse is all true, so configuration sets the mode of every relay, unlike
			// AIORelay.setMode, which marks only one.
			pnlCfg.Add((AplMsg)new AplAlarmRelayCtrlCmd()
			{
				PanelNumber = SDKId,
				RelaysMode = relayCfgList.Select(x => x.Mode).Cast<object>().ToArray(),
				RelaysModeUse = Enumerable.Repeat(true, 16).Cast<object>().ToArray()
			});
			pnlCfg.Add((AplMsg)new AplSetRelayCtrlTZCmd()
			{
				PanelNumber = SDKId,
				TZList = relayCfgList.Select(x => x.MaskTz).Cast<object>().ToArray()
			});
			pnlCfg.Add((AplMsg)new AplAlarmRelayPulseCfgCmd()
			{
				PanelNumber = SDKId,
				PulseResolution = relayCfgList.Select(x => x.Resolution).Cast<object>().ToArray(),
				AllowResetPulse = relayCfgList.Select(x => x.PulseReset).Cast<object>().ToArray()
			});

			return pnlCfg;
		}

		protected override void onMessage(Msg message)
		{
			// Commands are gated on the parent AAN link, not on this panel's own IsOnline.
			var online = GetParent<AAN>().IsOnline;
			if (online == null || !online.Value)
			{
				SendSysMessage(apl2_run.Properties.Resources.CtrlOfflineIgnored);
				return;
			}
			switch (message.Action)
			{
				case "HANDLE_ALARMS":
					// The new states are sent, the operator notified and a forced state report
					// requested from the AAN only if at least one TAMPER or POWER_FAIL state was
					// removed. Otherwise the command does nothing.
					var cnt = _currentStates.RemoveAll(s => s == "TAMPER" || s == "POWER_FAIL");
					if (cnt > 0)
					{
						sendStates();
						SendSysMessage(apl2_run.Properties.Resources.CtrlAlarmsHandled);
						GetParent<AAN>().MakeForcedStateReport();
					}
					break;
			}
		}
	}
}

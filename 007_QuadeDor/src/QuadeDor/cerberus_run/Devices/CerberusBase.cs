/*
 * Base for device-tree objects that mirror a station's status and mode and turn operator actions
 * into protocol commands. SetState and SetMode first forward a mapped event. Then, only when the
 * value changed, they rebuild the object's state set and publish it. OnMessage looks up each
 * action in a fixed table and sends it as a command packet, using the subclass's GetAddress,
 * through the nearest station object. The station object also folds trouble statuses of its power,
 * battery and line descendants into its own state.
 */
using System;
using System.Collections.Generic;
using CSharpRunUtils;
using CSharpRunUtils.IntellectTree;
using CSharpRunUtils.IntellectTree.Synchronization;
using ITV.Misc;

using Commands = QuadeDor.cerberus_run.Protocol.ApplicationUnit.Commands;
using Modes = QuadeDor.cerberus_run.Protocol.ApplicationUnit.Modes;
using Statuses = QuadeDor.cerberus_run.Protocol.ApplicationUnit.Statuses;

namespace QuadeDor.cerberus_run.Devices
{
	internal abstract class CerberusBase : SyncIntellectObject
	{
		#region Init and Identity

		private ObjectState _state;
		private Statuses    _status;
		private Modes       _mode;

		/// <summary>
		/// Each subclass supplies the protocol address used when its commands are sent.
		/// </summary>
		public abstract CerberusAddress GetAddress();

		public CerberusBase()
		{
			_state = new ObjectState();
			_status = Statuses.Unknown;
			_mode = Modes.Unknown;
		}

		public override void OnInit(Msg msg, bool isCreate)
		{
			base.OnInit(msg, isCreate);

			// The saved state is a '|'-separated list; empty entries are dropped when it is split.
			var s = msg.GetParam("state");

			// With no saved state the object starts as STATUS_UNKNOWN and publishes that state at
			// once.
			if (string.IsNullOrEmpty(s)) { _state = new ObjectState("STATUS_UNKNOWN"); App.Inst.SendSetState(this, _state); }
			else
			{
				_state = new ObjectState(s.Split(new [] {'|'}, StringSplitOptions.RemoveEmptyEntries));
			}
		}

		#endregion

		#region Message

		public override void OnMessage(Msg msg)
		{
			base.OnMessage(msg);

			var address = GetAddress();

			// Перенаправить на станцию.

			var cerberus = this is Cerberus ? this as Cerberus : FindParent<Cerberus>(x => true);
			Commands command;

			// Actions missing from _actionCommands are ignored. A mapped action becomes one
			// Command packet carrying the constant 0x01 and the four address parts; e.g. CMD_RESET
			// on a line object yields Reset with its station and line id and with device and
			// channel 0.
			if (_actionCommands.TryGetValue(msg.Action, out command))
			{
				cerberus.SendCommand(Protocol.Packet.Command(command, 0x01, address.StationId, address.LineId, address.DeviceId, address.ChannelId));
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Resets both status and mode and republishes the state; no event is sent.
		/// </summary>
		public void UnknownState()
		{
			_status = Statuses.Unknown;
			_mode   = Modes.Unknown;
			updateAndSendState();
		}

		/// <summary>
		/// Sets Normal and also clears the mode back to Unknown; no event is sent.
		/// </summary>
		public void NormalState()
		{
			_status = Statuses.Normal;
			_mode   = Modes.Unknown;
			updateAndSendState();
		}

		public void SetState(Statuses status, DateTime time)
		{
			#region Send Event

			// The event goes out even when the status is unchanged, so a repeated report still
			// produces an event; only the state rebuild is skipped.
			sendEvents(ConstCerberus.GetEventOnStatus(status), time);

			#endregion

			if (_status == status) { return; }

			_status = status;
			updateAndSendState();
		}

		public void SetMode(Modes mode, DateTime time)
		{
			#region Send Event

			sendEvents(ConstCerberus.GetEventOnMode(mode), time);

			#endregion

			if (_mode == mode) { return; }

			_mode = mode;
			updateAndSendState();
		}

		/// <summary>
		/// Nothing is sent when the status or mode has no mapped event (null or empty).
		/// DateTime.MinValue means no time was supplied, so the message is sent without an explicit
		/// time.
		/// </summary>
		private void sendEvents(string action, DateTime time)
		{
			if (!string.IsNullOrEmpty(action))
			{
				if (time == DateTime.MinValue)
				{
					App.Inst.SendMessage(this, action);
				}
				else
				{
					App.Inst.SendMessage(this, action, time);
				}
			}
		}

		#endregion

		#region StateController

		/// <summary>
		/// IntellectType values of descendant objects whose troubles are copied into the station's
		/// state.
		/// </summary>
		private readonly HashSet<string> _addObjectsForPanel = new HashSet<string>
		{
			"CERBERUS_POWER",
			"CERBERUS_MAIN_POWER",
			"CERBERUS_RSRV_POWER",
			"CERBERUS_BATTERY",
			"CERBERUS_LINE",
		};

		/// <summary>
		/// Only these trouble statuses of those descendants are copied; a descendant in any other
		/// status adds nothing.
		/// </summary>
		private readonly HashSet<Statuses> _addStatusesForPanel = new HashSet<Statuses>
		{
			Statuses.TroubleShort,			// Короткое замыкание.
			Statuses.TroubleOpen,			// Разрыв цепи.
			Statuses.TroubleGrounding,		// Короткое замыкание на землю.
			Statuses.TroubleCommunication,	// Нарушение связи.
			Statuses.TroubleOverload,		// Перегрузка.
			Statuses.TroubleOther,			// Прочее.
			Statuses.TroubleParametr,		// Неисправность (по другим причинам). Условный № 2491.
			Statuses.TroubleNoVoltage,		// Напряжение питания отсутствует.
		};

		/// <summary>
		/// Rebuilds the state set from scratch on each call. It adds the status state, or
		/// STATUS_UNKNOWN when the status has no mapping, then every state mapped to the mode, and
		/// descendant troubles for the station object only. The result is published only when it
		/// differs from the stored state, so repeated calls with the same values send nothing.
		/// </summary>
		protected void updateAndSendState()
		{
			var state = new ObjectState();

			#region STATUS

			var str  = ConstCerberus.GetStateOnStatus(_status);
			state.Add(string.IsNullOrEmpty(str) ? "STATUS_UNKNOWN" : str);

			#endregion

			#region MODE

			var states = ConstCerberus.GetStatesOnMode(_mode);
            state.Add(states);

			#endregion
            
			#region Add From Children

			if (this is Cerberus) { addStatesForPanel(ref state); }

			#endregion

			if (_state.Equals(state)) { return; }

			_state = state;
			App.Inst.SendSetState(this, _state);
		}

		/// <summary>
		/// Adds one state per matching descendant, so several troubled lines can each contribute a
		/// state string.
		/// </summary>
		private void addStatesForPanel(ref ObjectState state)
		{
			var children = FindAllChildren<CerberusBase>(x => _addObjectsForPanel.Contains(x.IntellectType), true);

			foreach (var obj in children)
			{
				if (_addStatusesForPanel.Contains(obj._status))
				{
					var s  = ConstCerberus.GetStateOnStatus(obj._status);
					state.Add(string.IsNullOrEmpty(s) ? "STATUS_UNKNOWN" : s);
				}
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Maps message action names to protocol commands; the same table serves every device
		/// level.
		/// </summary>
		private static Dictionary<string, Commands> _actionCommands = new Dictionary<string, Commands>
		{
			{ "CMD_ACTIVATE",       Commands.Activate      },
			{ "CMD_DEACTIVATE",     Commands.Deactivate    },
			{ "CMD_ENABLE",         Commands.Enable        },
			{ "CMD_DISABLE",        Commands.Disable       },
			{ "CMD_TEST",           Commands.Test          },
			{ "CMD_WALK_TEST",      Commands.WalkTest      },
			{ "CMD_RESTORE",        Commands.Restore       },
			{ "CMD_ACTIVATE_LED",   Commands.ActivateLed   },
			{ "CMD_DEACTIVATE_LED", Commands.DeactivateLed },
			{ "CMD_MANUAL",         Commands.Manual        },
			{ "CMD_AUTO",           Commands.Auto          },
			{ "CMD_SILENCE",        Commands.Silence       },
			{ "CMD_RESET",          Commands.Reset         },
		};

		#endregion
	}
}

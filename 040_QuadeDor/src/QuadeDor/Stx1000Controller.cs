/*
 * Drives one controller on the shared link. Each Poll either sends the oldest queued command or
 * reads an 8-byte status, passes the input and output bitmasks to child nodes, reports a presented
 * card and then derives a main state from the inputs. _logicBits chooses which input summaries
 * raise events and which become the main state, and _inputsState keeps the last summary so each
 * change is reported once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ITV.Misc;
using QuadeDor.Protocol;
using QuadeDor.Stx1000_run.Utils;
using SharpUtils;

namespace QuadeDor
{
	class Stx1000Controller : Stx1000TreeBase, IPollable
	{
		[Flags]
		internal enum LogicBits : byte
		{
			EventsAllActive = 0x01,
			EventsAllInactive = 0x02,
			EventsPartialActive = 0x04,

			StatesAllActive = 0x08,
			StatesAllInactive = 0x10,
			StatesPartialActive = 0x20,
		}

		internal enum InputsState
		{
			Unknown = 0,
			AllActive = 1,
			AllInactive = 2,
			PartialActive = 3
		}

		private ConcurrentQueue<Packet> _reacts;
		private LogicBits _logicBits;
		private InputsState _inputsState;

		/// <summary>
		/// Null when the address parameter is out of range or equals the broadcast address.
		/// </summary>
		public byte? Address { get; private set; }

		internal Stx1000Controller(Msg prms)
			: base(prms)
		{
			_reacts = new ConcurrentQueue<Packet>();
			_inputsState = InputsState.Unknown;
		}

		internal string GetPrimaryState()
		{
			return DeviceState.PrimaryState;
		}

		private void setupParameters(Msg oldParams)
		{
			// A change of logic bits resets _inputsState so the next poll re-emits events and
			// state under the new bits.
			var newLogicBits = (LogicBits)ItvParams.GetParamAsByte("logic_bits");

			if (oldParams != null)
			{
				var oldLogicBits = (LogicBits)oldParams.GetParamAsByte("logic_bits");
				if (oldLogicBits != newLogicBits)
					_inputsState = InputsState.Unknown;

			}
			_logicBits = newLogicBits;

			var newAddress = ItvParams.GetParamAsInt32("address");

			// An unchanged address on a parameter update keeps the current Address, even when it
			// is null.
			if (oldParams != null && oldParams.GetParamAsInt32("address") == newAddress)
				return;

			// The valid range is 0 to 255 without the broadcast address; 300 or 0xAB leave Address
			// null and report the value.
			if (newAddress < 0 || newAddress > 0xFF || newAddress == Packet.BROADCAST_ADDRESS)
			{
				Address = null;
				SendMessage("SYSTEM_MESSAGE", string.Format(Stx1000_run.Properties.Resources.BadAddressFmt, newAddress));
			}
			else
			{
				Address = (byte)newAddress;
			}
		}

		protected override void onInit(Msg message)
		{
			base.onInit(message);
			setupParameters(null);
			// Registers for polling after setupParameters, so Address is already set.
			GetParent<Stx1000Transport>().AddDevice(this);
		}

		protected override void onSetParams(Msg oldParams)
		{
			base.onSetParams(oldParams);
			setupParameters(oldParams);
		}

		protected override void onDelete()
		{
			GetParent<Stx1000Transport>().RemoveDevice(this);
		}

		protected override void onMessage(Msg message)
		{
			if (DeviceState.PrimaryState == "DISCONNECTED")
			{
				SendMessage("SYSTEM_MESSAGE", Stx1000_run.Properties.Resources.NotConnected);
				return;
			}

			string reactDescription = message.GetParam("react_description");

			switch (message.Action)
			{
				case "SET_OK_TIME":
					// The time comes from the object's on_time parameter, not the message; values
					// below 2 or above 254 fall back to 20.
					byte onTime = ItvParams.GetParamAsByte("on_time");
					if (onTime < 2 || onTime > 0xFE)
						onTime = 20;
					_reacts.Enqueue(new Packet(Commands.SET_OK, onTime));
					SendMessage("SYSTEM_MESSAGE", string.Format(Stx1000_run.Properties.Resources.SendReactFmt, reactDescription));
					break;

				case "SET_OK_INFINITE":
					_reacts.Enqueue(new Packet(Commands.SET_OK, 0xFF));
					SendMessage("SYSTEM_MESSAGE", string.Format(Stx1000_run.Properties.Resources.SendReactFmt, reactDescription));
					break;

				case "UNSET_OK":
					_reacts.Enqueue(new Packet(Commands.SET_OK, 1));
					SendMessage("SYSTEM_MESSAGE", string.Format(Stx1000_run.Properties.Resources.SendReactFmt, reactDescription));
					break;

				default:
					SendMessage("SYSTEM_MESSAGE", Stx1000_run.Properties.Resources.ErrorSendReact);
					break;
			}
		}

		protected override void OnSetState(object sender, StateArgs e)
		{
			base.OnSetState(sender, e); //не убирать! SendCoreIdState

			if (!e.IsMainStateChanged)
				return; // состояние линка не меняилось

			// Only DISCONNECTED is handled: the input summary is reset so reconnecting
			// re-evaluates, each numbered child goes LOST, and DISCONNECT is sent.
			string mainState = DeviceState.PrimaryState;

			switch (mainState)
			{
				case "DISCONNECTED":
					_inputsState = InputsState.Unknown;
					FindAllChildren<Stx1000Numbered>(false).ForEach(n => n.ProcessLinkLost());
					SendMessage("DISCONNECT", "");
					break;
			}
		}

		/// <summary>
		/// Sends eventName when eventBit is set and takes stateName as main state when stateBit is
		/// set, returning whether it did; logic bits 0x09 on all-active do both.
		/// </summary>
		private bool processInputState(LogicBits eventBit, string eventName, LogicBits stateBit, string stateName)
		{
			if (_logicBits.HasFlag(eventBit))
			{
				SendMessage(eventName, "");
			}

			if (_logicBits.HasFlag(stateBit))
			{
				DeviceState.SetMainState(stateName);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Runs after each successful status read. If the summary changed and its state bit is not
		/// configured, the main state falls back to CONNECTED; if it did not change, only a still
		/// disconnected device moves to CONNECTED.
		/// </summary>
		private void checkMainStateByInputs()
		{
			if (DeviceState.PrimaryState == "DISCONNECTED")
				SendMessage("CONNECT", "");
			List<bool> states = FindAllChildren<Stx1000Input>(false)
				.Select(i => i.IsActive)
				.ToList();
			// [true, false] gives PartialActive, and with no input children the empty list also
			// gives PartialActive without calling First.
			var state = states.Distinct().Count() == 1
				? states.First() ? InputsState.AllActive : InputsState.AllInactive
				: InputsState.PartialActive;

			if (state != _inputsState)
			{
				bool stateIsSet = false;
				switch (state)
				{
					case InputsState.AllActive:
						stateIsSet |= processInputState(LogicBits.EventsAllActive, "ALL_ACTIVE", LogicBits.StatesAllActive, "ALL_ACTIVE");
						break;

					case InputsState.AllInactive:
						stateIsSet |= processInputState(LogicBits.EventsAllInactive, "ALL_INACTIVE", LogicBits.StatesAllInactive, "ALL_INACTIVE");
						break;

					case InputsState.PartialActive:
						stateIsSet |= processInputState(LogicBits.EventsPartialActive, "PARTIAL_ACTIVE", LogicBits.StatesPartialActive, "INS_PARTIAL");
						break;
				}
				_inputsState = state;			// must be after processInputState(...) call

				if (stateIsSet == false)
				{
					DeviceState.SetMainState("CONNECTED");
					return;
				}
			}

			if (DeviceState.PrimaryState == "DISCONNECTED")
				DeviceState.SetMainState("CONNECTED");
		}

		/// <summary>
		/// Queues a relay command 0x40 plus the output number (output 3 gives 0x43) with the time
		/// byte; rejects while disconnected or without a valid number.
		/// </summary>
		internal void EnqueueSetRelay(Stx1000Output output, byte time, string cmdName = "")
		{
			if (GetPrimaryState() == "DISCONNECTED")
			{
				output.SendMessage("SYSTEM_MESSAGE", Stx1000_run.Properties.Resources.NotConnected);
				return;
			}

			if (!output.Number.HasValue)
			{
				output.SendMessage("SYSTEM_MESSAGE", string.Format(Stx1000_run.Properties.Resources.BadNumberFmt, -1));
				return;
			}

			_reacts.Enqueue(new Packet((Commands)(0x40 + output.Number.Value), time));
			SendMessage("SYSTEM_MESSAGE", string.Format(Stx1000_run.Properties.Resources.SendReactFmt, cmdName));
		}

		public void ProcessLinkLost()
		{
			DeviceState.SetMainState("DISCONNECTED");
		}

		/// <summary>
		/// A queued react takes the whole cycle, so status is read only when the queue is empty;
		/// false means no answer or a status of the wrong length.
		/// </summary>
		public async Task<bool> Poll(Transport.DoCommandAsyncDelegate doCommandDelegate)
		{
			Packet react;

			if (_reacts.TryDequeue(out react))
				return await doCommandDelegate(react) != null;

			var statusAnswer = await doCommandDelegate(new Packet(Commands.READ_STATUS));
			if (statusAnswer == null)
				return false;

			if (statusAnswer.Data.Count() != 8)
				return false;

			// Byte 0 holds input bits and byte 1 output bits; each child picks its own bit.
			FindAllChildren<Stx1000Input>(false).ForEach(x => x.ProcessStatus(statusAnswer.Data[0]));
			FindAllChildren<Stx1000Output>(false).ForEach(x => x.ProcessStatus(statusAnswer.Data[1]));

			// Byte 2 equal to 1 flags a card: byte 5 is the facility code and bytes 6 and 7 the
			// card number, high byte first, so 0x01 and 0x2C give 300.
			if (statusAnswer.Data[2] == 0x01)
			{
				var facilityCode = statusAnswer.Data[5].ToString();
				var card = ((statusAnswer.Data[6] << 8) + statusAnswer.Data[7]).ToString();
				var user = User.GetUserByCard(facilityCode, card);

				var msg = new Msg(CoreType, CoreId, "SEND_CARD");
				if (user == null)
				{
					msg.SetParam("param0", Stx1000_run.Properties.Resources.UnkownCard + string.Format("({0}) {1}", facilityCode, card));
				}
				else
				{
					msg.SetParam("param1", user.Id);
					msg.SetParam("facility_code", statusAnswer.Data[5]);
					msg.SetParam("card", (statusAnswer.Data[6] << 8) + statusAnswer.Data[7]);
				}

				SendMessage(msg);
				await Task.Delay(500);

				// If RESET_RFID gets no answer, the poll fails before the inputs are evaluated.
				var dataGotClearAnswer = await doCommandDelegate(new Packet(Commands.RESET_RFID, 0x01));
				if (dataGotClearAnswer == null)
					return false;
			}

			checkMainStateByInputs();

			return true;
		}
	}
}

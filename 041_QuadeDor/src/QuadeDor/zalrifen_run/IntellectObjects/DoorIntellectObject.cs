/*
 * Turns Intellect messages into door commands and door reports back into Intellect state and
 * events. ProcessMessage sends LOCK, UNLOCK, OPEN, RELEASE and RESET_ALARMS to methods that queue
 * a BS2Net call through AsyncConnection.AddPrime, each reporting a _SUCCESS or _FAIL core event.
 * Door-status notifications for this door's Id are turned into a set of state strings, which
 * updateState forwards only on change. The handler is attached in Initialize and detached in
 * Release, and a disconnect resets the state to UNKNOWN.
 */
using System;

using BS2Net;

using CSharpRunUtils.IntellectTree;

using QuadeDor.zalrifen_run.Connection;
using QuadeDor.zalrifen_run.IntellectObjects.Base;
using QuadeDor.zalrifen_run.Properties;
using QuadeDor.zalrifen_run.Utils;
using QuadeDor.zalrifen_run.Utils.Error;
using QuadeDor.zalrifen_run.Utils.Event;

namespace QuadeDor.zalrifen_run.IntellectObjects {
	internal class DoorIntellectObject : AbstractDeviceIntellectObject {
		/// <summary>
		/// Last state sent via SendSetState; the constructor sets it to an empty ObjectState, so
		/// updateState has something to compare with before the first status report arrives.
		/// </summary>
		private ObjectState _state;

		internal DoorIntellectObject(ITV.Misc.Msg msg) : base(msg) {
			_state = new ObjectState();
		}

		protected override void Initialize(ITV.Misc.Msg msg) {
			base.Initialize(msg);
			// Release removes this handler, so every Initialize needs a matching Release or the
			// handler stays attached to AsyncConnection.
			AsyncConnection.ReceiveDoorStatus += asyncConnectionReceiveDoorStatus;
		}

		protected override void ProcessMessage(ITV.Misc.Msg msg) {
			base.ProcessMessage(msg);
			// Any other action is ignored here once the base class has processed the message.
			switch (msg.Action) {
			case "LOCK":
				doorLock(msg);
				break;

			case "UNLOCK":
				doorUnlock(msg);
				break;

			case "OPEN":
				doorOpen(msg);
				break;

			case "RELEASE":
				doorRelease(msg);
				break;

			case "RESET_ALARMS":
				doorResetAlarms(msg);
				break;
			}
		}

		public override void Release() {
			AsyncConnection.ReceiveDoorStatus -= asyncConnectionReceiveDoorStatus;
			base.Release();
		}

		private void doorLock(ITV.Misc.Msg msg) {
			// Check connection
			if (!Host.IsConnected) {
				// When the host is offline the failure event is sent at once and no command is
				// queued.
				this.SendCoreEvent("LOCK_FAIL", Resources.ErrorNoConnection, "doorLock");
				return;
			}
			// Task
			var id = Id;
			// Id is copied into a local so the lambda uses the value read now. AddPrime gets the
			// lambda, which takes the connection and a log callback. A BS2NetError.None result
			// sends LOCK_SUCCESS, and any other result sends LOCK_FAIL with the BS2NetErrorHelper
			// text.
			AsyncConnection.AddPrime((connection, log) => {
				var result = connection.LockDoor(BS2NetDoorFlag.Operator, new BS2NetList<uint> { id });
				log(string.Format("connection.LockDoor(Operator, {2}) Error={0} {1}", result, BS2NetErrorHelper.GetString(result), id));
				if (result == BS2NetError.None) {
					this.SendCoreEvent("LOCK_SUCCESS", "", "doorLock");
				} else {
					this.SendCoreEvent("LOCK_FAIL", BS2NetErrorHelper.GetString(result), "doorLock");
				}
			}, "doorLock");
		}

		/// <summary>
		/// Follows the doorLock pattern. The four command methods after doorLock differ only in the
		/// BS2Net call, the flag and the event names.
		/// </summary>
		private void doorUnlock(ITV.Misc.Msg msg) {
			// Check connection
			if (!Host.IsConnected) {
				this.SendCoreEvent("UNLOCK_FAIL", Resources.ErrorNoConnection, "doorUnlock");
				return;
			}
			// Task
			var id = Id;
			AsyncConnection.AddPrime((connection, log) => {
				var result = connection.UnlockDoor(BS2NetDoorFlag.Operator, new BS2NetList<uint> { id });
				log(string.Format("connection.UnlockDoor(Operator, {2}) Error={0} {1}", result, BS2NetErrorHelper.GetString(result), id));
				if (result == BS2NetError.None) {
					this.SendCoreEvent("UNLOCK_SUCCESS", "", "doorUnlock");
				} else {
					this.SendCoreEvent("UNLOCK_FAIL", BS2NetErrorHelper.GetString(result), "doorUnlock");
				}
			}, "doorUnlock");
		}

		private void doorOpen(ITV.Misc.Msg msg) {
			// Check connection
			if (!Host.IsConnected) {
				this.SendCoreEvent("OPEN_FAIL", Resources.ErrorNoConnection, "doorOpen");
				return;
			}
			// Task
			var id = Id;
			AsyncConnection.AddPrime((connection, log) => {
				// Unlike doorUnlock, this passes BS2NetDoorFlag.None to UnlockDoor, so only the
				// flag and the event names separate OPEN from UNLOCK.
				var result = connection.UnlockDoor(BS2NetDoorFlag.None, new BS2NetList<uint> { id });
				log(string.Format("connection.UnlockDoor(None, {2}) Error={0} {1}", result, BS2NetErrorHelper.GetString(result), id));
				if (result == BS2NetError.None) {
					this.SendCoreEvent("OPEN_SUCCESS", "", "doorOpen");
				} else {
					this.SendCoreEvent("OPEN_FAIL", BS2NetErrorHelper.GetString(result), "doorOpen");
				}
			}, "doorOpen");
		}

		private void doorRelease(ITV.Misc.Msg msg) {
			// Check connection
			if (!Host.IsConnected) {
				this.SendCoreEvent("RELEASE_FAIL", Resources.ErrorNoConnection, "doorRelease");
				return;
			}
			// Task
			var id = Id;
			AsyncConnection.AddPrime((connection, log) => {
				var result = connection.ReleaseDoor(BS2NetDoorFlag.Operator, new BS2NetList<uint> { id });
				log(string.Format("connection.ReleaseDoor(Operator, {2}) Error={0} {1}", result, BS2NetErrorHelper.GetString(result), id));
				if (result == BS2NetError.None) {
					this.SendCoreEvent("RELEASE_SUCCESS", "", "doorRelease");
				} else {
					this.SendCoreEvent("RELEASE_FAIL", BS2NetErrorHelper.GetString(result), "doorRelease");
				}
			}, "doorRelease");
		}

		private void doorResetAlarms(ITV.Misc.Msg msg) {
			// Check connection
			if (!Host.IsConnected) {
				this.SendCoreEvent("RESET_ALARMS_FAIL", Resources.ErrorNoConnection, "doorResetAlarms");
				return;
			}
			// Task
			var id = Id;
			AsyncConnection.AddPrime((connection, log) => {
				var result = connection.SetDoorAlarm(BS2NetDoorAlarmFlag.None, new BS2NetList<uint> { id });
				log(string.Format("connection.SetDoorAlarm(None, {2}) Error={0} {1}", result, BS2NetErrorHelper.GetString(result), id));
				if (result == BS2NetError.None) {
					this.SendCoreEvent("RESET_ALARMS_SUCCESS", "", "doorResetAlarms");
				} else {
					this.SendCoreEvent("RESET_ALARMS_FAIL", BS2NetErrorHelper.GetString(result), "doorResetAlarms");
				}
			}, "doorResetAlarms");
		}

		/// <summary>
		/// A state is stored and sent only when ObjectState.Equals says it differs, so repeated
		/// identical status reports cause no SendSetState call.
		/// </summary>
		private void updateState(ObjectState state) {
			if (!_state.Equals(state)) {
				_state = state;
				SendSetState(_state);
			}
		}

		protected override void onAsyncConnectionDisconnected(object sender, DisconnectedEventArgs e) {
			// After this, the next status report for the door is sent if it differs from UNKNOWN.
			updateState(new ObjectState("UNKNOWN"));
		}

		protected override void onAsyncConnectionReceive(object sender, ReceiveEventArgs e) {
			// Only door events for this door's Id are considered. e.IsHandled is set only when
			// EventHelper maps the main/sub code pair. The first item of the result is the event
			// name, and the second is sent along with the event time.
			if (e.EventObject == EventObject.Door && e.Event.DoorID == Id) {
				var action = EventHelper.GetAction(e.Event.Info.MainCode, e.Event.Info.SubCode);
				if (action != null) {
					this.SendCoreEvent(action.Item1, e.Event.Info.Time, action.Item2, "onAsyncConnectionReceive");
					e.IsHandled = true;
				}
			}
		}

		private void asyncConnectionReceiveDoorStatus(object sender, ReceiveDoorStateEventArgs e) {
			if (e.Status.Id != Id) {
				return;
			}
			// Adds one lock or unlock string, then any alarm strings, then one of HELD_OPEN, OPEN
			// or CLOSE. Example: unlocked with UnlockFlags Operator, AlarmFlags ForcedOpen and
			// Opened true gives UNLOCK_OPERATOR and ALARM_FORCED_OPEN, with no OPEN.
			var state = new ObjectState();
			if (e.Status.Unlocked) {
				// The switch matches the exact flag value, so a value that combines several flags
				// falls to the default plain UNLOCK or LOCK.
				switch (e.Status.UnlockFlags) {
				case BS2NetDoorFlag.Scheduled:
					state.Add("UNLOCK_SCHEDULED");
						break;
				case BS2NetDoorFlag.Emergency:
					state.Add("UNLOCK_EMERGENCY");
					break;
				case BS2NetDoorFlag.Operator:
					state.Add("UNLOCK_OPERATOR");
					break;
				default:
					state.Add("UNLOCK");
					break;
				}
			} else {
				switch (e.Status.LockFlags) {
				case BS2NetDoorFlag.Scheduled:
					state.Add("LOCK_SCHEDULED");
					break;
				case BS2NetDoorFlag.Emergency:
					state.Add("LOCK_EMERGENCY");
					break;
				case BS2NetDoorFlag.Operator:
					state.Add("LOCK_OPERATOR");
					break;
				default:
					state.Add("LOCK");
					break;
				}
			}
			if (e.Status.AlarmFlags.HasFlag(BS2NetDoorAlarmFlag.HeldOpen)) {
				state.Add("ALARM_HELD_OPEN");
			}
			if (e.Status.AlarmFlags.HasFlag(BS2NetDoorAlarmFlag.ForcedOpen)) {
				state.Add("ALARM_FORCED_OPEN");
			}
			if (e.Status.AlarmFlags.HasFlag(BS2NetDoorAlarmFlag.APB)) {
				state.Add("ALARM_APB");
			}
			// An APB alarm on its own still lets the open/close entry be added.
			if (!e.Status.AlarmFlags.HasFlag(BS2NetDoorAlarmFlag.HeldOpen) && !e.Status.AlarmFlags.HasFlag(BS2NetDoorAlarmFlag.ForcedOpen)) {
				if (e.Status.HeldOpened) {
					state.Add("HELD_OPEN");
				} else if (e.Status.Opened) {
					state.Add("OPEN");
				} else {
					state.Add("CLOSE");
				}
			}
			updateState(state);
		}
	}
}

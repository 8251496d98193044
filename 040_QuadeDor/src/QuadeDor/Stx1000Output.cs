/*
 * Controls one of four relay outputs. Actions become relay commands queued on the parent
 * controller, and the output status bit sets ON or OFF, sending IO_ON or IO_OFF.
 */
using ITV.Misc;

namespace QuadeDor
{
	class Stx1000Output : Stx1000Numbered
	{
		internal Stx1000Output(Msg prms)
			: base(prms, 0x04)
		{
		}

		protected override void onMessage(Msg message)
		{
			string reactDescription = message.GetParam("react_description");

			switch (message.Action)
			{
				case "SET_ON_TIME":
					// A per-message on_time_cstm overrides the object's on_time; values outside 2
					// to 253 are reported and replaced by 20.
					int onTime = message.ContainsParam("on_time_cstm")
									? message.GetParamAsInt32("on_time_cstm")
									: ItvParams.GetParamAsInt32("on_time");

					if (onTime < 2 || onTime > 0xFD)
					{
						SendMessage("SYSTEM_MESSAGE", string.Format(Stx1000_run.Properties.Resources.WrongOutputTimeFmt, onTime));
						onTime = 20;
					}
					GetParent<Stx1000Controller>().EnqueueSetRelay(this, (byte)onTime, reactDescription);
					break;

				// The infinite action sends 0xFF and the off action sends 0x01 as the time byte.
				case "SET_ON_INFINITE":
					GetParent<Stx1000Controller>().EnqueueSetRelay(this, 0xFF, reactDescription);
					break;

				case "SET_OFF":
					GetParent<Stx1000Controller>().EnqueueSetRelay(this, 0x01, reactDescription);
					break;

				default:
					SendMessage("SYSTEM_MESSAGE", Stx1000_run.Properties.Resources.ErrorSendReact);
					break;
			}
		}

		protected override void processStatusBit(bool isSet)
		{
			DeviceState.SetMainState(isSet ? "ON" : "OFF");
		}

		protected override void OnSetState(object sender, StateArgs e)
		{
			base.OnSetState(sender, e);
			switch (DeviceState.PrimaryState)
			{
				case "ON":
					SendMessage("IO_ON", "");
					break;

				case "OFF":
					SendMessage("IO_OFF", "");
					break;
			}
		}
	};
}

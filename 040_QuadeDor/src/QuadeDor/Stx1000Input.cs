/*
 * Reports one of four inputs from the input status byte: a set bit gives ON, a clear bit OFF, and
 * each change sends IO_ON or IO_OFF after the state update.
 */
using ITV.Misc;

namespace QuadeDor
{
	class Stx1000Input : Stx1000Numbered
	{
		internal Stx1000Input(Msg prms)
			: base(prms, 0x04)
		{
		}

		internal bool IsActive
		{
			get { return DeviceState.PrimaryState == "ON"; }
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

/*
 * Base for inputs and outputs numbered from 1 up to a per-type maximum. It reads the number
 * parameter and turns a status byte into the state of its own bit. An invalid number leaves Number
 * null, so status updates are ignored.
 */
using System.Collections;
using ITV.Misc;
using QuadeDor.Stx1000_run.Utils;

namespace QuadeDor
{
	abstract class Stx1000Numbered : Stx1000TreeBase
	{
		private readonly byte _maxNumber;

		internal byte? Number { get; private set; }

		protected Stx1000Numbered(Msg prms, byte maxNumber)
			: base(prms)
		{
			_maxNumber = maxNumber;
		}

		private void setupParameters(Msg oldParams)
		{
			var newAddress = ItvParams.GetParamAsInt32("number");
			if (oldParams != null && oldParams.GetParamAsInt32("number") == newAddress)
				return;

			if (newAddress <= 0 || newAddress > _maxNumber)
			{
				Number = null;
				SendMessage("SYSTEM_MESSAGE", string.Format(Stx1000_run.Properties.Resources.BadNumberFmt, newAddress));
			}
			else
			{
				Number = (byte)newAddress;
			}
		}

		internal void ProcessLinkLost()
		{
			// LOST is neither ON nor OFF, so IsActive is false and no IO event is sent.
			DeviceState.SetMainState("LOST");
		}

		protected override void onInit(Msg message)
		{
			base.onInit(message);
			setupParameters(null);
		}

		protected override void onSetParams(Msg oldParams)
		{
			base.onSetParams(oldParams);
			setupParameters(oldParams);
		}

		protected abstract void processStatusBit(bool isSet);

		internal void ProcessStatus(byte status)
		{
			if (Number == null)
				return;

			// BitArray bit 0 is the lowest bit, so number 3 with status 0x05 reads bit 2, which is
			// set.
			var bits = new BitArray(new[] { status });
			processStatusBit(bits.Get(Number.Value - 1));
		}
	};
}

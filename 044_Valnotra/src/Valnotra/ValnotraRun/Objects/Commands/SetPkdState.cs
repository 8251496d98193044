/*
 * Request with Pno 30 that always sends the location (1) and the state number (2); for example,
 * StableLocked goes out as 4.
 */
using System;

namespace Valnotra.ValnotraRun.Objects.Commands
{
	class SetPkdState : BaseCommandCall
	{
		internal enum AcpState { UnlockOnce = 1, Idle = 2, StableUnlocked = 3, StableLocked = 4 };

		readonly uint _acpLocation;
		readonly AcpState _acpState;

		readonly uint? _unlockOnceDir;
		readonly ProtocolDataTypes.identifier_t _unlockOnceId;

		internal SetPkdState(uint acpLocation, AcpState acpState, uint? unlockOnceDir = null, ProtocolDataTypes.identifier_t unlockOnceId = null)
		{
			_acpLocation = acpLocation;
			_acpState = acpState;
			_unlockOnceDir = unlockOnceDir;
			_unlockOnceId = unlockOnceId;
		}

		override protected uint Pno { get { return 30; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, _acpLocation);
			ret.param.AddUint(2, Convert.ToUInt32(_acpState));
			// Parameters 3 and 4 are sent only when given, so their null defaults leave them out;
			// nothing ties them to UnlockOnce, so any state may carry them.
			if (_unlockOnceDir != null) ret.param.AddUint(3, _unlockOnceDir.Value);
			if (_unlockOnceId != null) ret.param.Add(4, _unlockOnceId.ToUslRecord());

			return ret;
		}
	}
}

/*
 * Gives each device node a DeviceState whose changes call OnSetState; the default sends all
 * current states, primary first, to the core, so overrides call base first.
 */
using SharpUtils;

namespace QuadeDor
{
	abstract class Stx1000TreeBase : TreeBase
	{
		protected DeviceState DeviceState { get; private set; }
		protected internal Stx1000TreeBase(ITV.Misc.Msg prms)
			: base(prms)
		{
			DeviceState = new DeviceState();
			DeviceState.OnChangeStates += OnSetState;
		}
		protected virtual void OnSetState(object sender, StateArgs e)
		{
			TreeBase.SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, DeviceState.GetStates()));
		}
	}
}

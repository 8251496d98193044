/*
 * Entrance-group device that only runs the base Device start-up on init.
 */
using ITV.Misc;
using ITV.Services.Temp;

namespace JalmeMex.run.Devices
{
    internal class EntranceGroup : Device
    {
        internal EntranceGroup(ITV.Misc.Msg prms) : base(prms) { }

        protected override void onInit(Msg message)
        {
            base.onInit(message);
        }
    }
}

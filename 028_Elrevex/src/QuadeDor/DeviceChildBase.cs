using ITV.Misc;

namespace QuadeDor
{
    /// <summary>
    /// Child device that keeps Elrevex device and sub-device ids in step with its parameters.
    /// </summary>
    abstract class DeviceChildBase : ElrevexLinkedTreeBase
    {
        abstract protected void updateElrevexIDs(Msg message);

        protected internal int ElrevexDeviceID { get; protected set; } = 0;
        protected internal int ElrevexSubDeviceID { get; protected set; } = 0;

        internal DeviceChildBase(Msg prms) : base(prms)
        {
        }

        protected override void onInit(Msg message)
        {
            // Base init runs first, then the ids are read from the same message.
            base.onInit(message);
            updateElrevexIDs(message);
        }

        protected override void onSetParams(Msg oldParams)
        {
            base.onSetParams(oldParams);
            // The ids are re-read from the new parameters on every change, not from oldParams.
            updateElrevexIDs(ItvParams);
        }
    }
}

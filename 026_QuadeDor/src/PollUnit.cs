/*
 * Pairs a device with the port used to poll it, starting on the primary port. TogglePort switches
 * to backup only from primary; from any other port it goes to primary.
 */
namespace QuadeDor
{
    class PollUnit
    {
        internal PortSingleton Port { get; private set; }

        internal IntrepidDeviceObj Device { get; private set; }

        internal PollUnit(IntrepidDeviceObj obj)
        {
            Device = obj;
            Port = PortSingleton.PrimaryInstance;
        }

        internal void TogglePort()
        {
            Port = Port == PortSingleton.PrimaryInstance ? PortSingleton.BackupInstance : PortSingleton.PrimaryInstance;
        }
    }
}

/*
 * Partition actions 0–4: three arm modes, arm with code and disarm.
 */
namespace dsc.run.Protocol.IT100
{
    internal enum PartitionCommand
    {
        AWAY = 0, STAY = 1, NO_ENTRY_DELAY = 2, ARM_WITH_CODE = 3, DISARM_WITH_CODE = 4,
    }
}

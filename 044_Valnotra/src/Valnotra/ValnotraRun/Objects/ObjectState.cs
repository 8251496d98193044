/*
 * Connection and lock states for ACPs, modules, readers and U700 units; the last three enums have
 * identical members.
 */
namespace Valnotra.ValnotraRun.Objects
{
    internal enum AcpState
    { LINK_LOST, UNLOCK_ONCE, IDLE, STABLE_UNLOCKED, STABLE_LOCKED, UNKNOWN }

    internal enum ModuleState
    { LINK_SET, LINK_LOST, UNKNOWN }

    internal enum ReaderState
    { LINK_SET, LINK_LOST, UNKNOWN }

    internal enum U700State
    { LINK_SET, LINK_LOST, UNKNOWN }
}

namespace QuadeDor
{
    /// <summary>Bits of IntrepidStates.MultiState: one per sub-state a device or sub-object reports.</summary>
    public enum SubStateMasks
    {
        Unarmed, Tamper, Service, Sensor, Trap, Path, Aux, Alarm, Util, Cable, LongAlarm, WasAlarm, ExternalAlarm, FalseAlarm
    }

    /// <summary>Link state of a device: Unknown until the first answer, Lost with no answer, Invalid for a wrong device type.</summary>
    public enum CommState
    {
        Unknown, Norm, Lost, Invalid
    }
}

namespace SharpUtils.Packets
{
    /// <summary>Byte offsets in an MTP poll answer: two 18-byte cell blocks (cables A and B), then the input info byte.</summary>
    internal enum ProtocolMTP
    {
        INPUTINFO = 36
    }
}

// Namespaces that files import without taking a type from them.
namespace Intrepid3 { }
namespace QuaroMex.Utils { }
namespace Logger { }

namespace Velocity.Run.Intellect;

/// <summary>The general state of a mirrored object, reported to the core.</summary>
internal enum VelocityObjectState
{
    NORMAL,
    ALARM
}

internal static class VelocityTypes
{
    /// <summary>The object types the driver mirrors under the VELOCITY subsystem object.</summary>
    internal static bool IsChildObject(string type)
    {
        return type == "VELOCITY_CONTROLLER" || type == "VELOCITY_DOOR" || type == "VELOCITY_READER" || type == "VELOCITY_EXP_INPUT";
    }
}

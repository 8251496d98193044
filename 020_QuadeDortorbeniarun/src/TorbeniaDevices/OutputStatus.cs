namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    /// <summary>A binary output's reliability: the BACnet codes no-fault-detected, communication-failure, tripped.</summary>
    internal enum OutputReliabilityStatus : uint
    {
        NoError = 0,
        CommunicationFailure = 12,
        Tripped = 15
    }

    /// <summary>A damper actuator's error code (vendor property 519), in the order of its error texts.</summary>
    internal enum OutputErrorStatus : uint
    {
        NoError,
        ExcessUtil,
        ControlRangeInc,
        Overload,
        Supercap,
        Security,
        DamperTest,
        Temperature,
        SmokeDetector
    }
}

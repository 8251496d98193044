// SDK codes the driver names but the part never defined; values rebuilt from their use beside the codes above.
namespace QuadeDor
{
    internal static partial class SDK
    {
        /// <summary>
        /// Each member takes its value from a member of another SDK enum, so casting between the
        /// two gives the same number, and these names act as aliases for those codes.
        /// </summary>
        internal enum AccessEventTypes { KeyNumberPresented = EventTypes.AccReqCardAv }
        internal enum OperatorAccessCommands { Deny = 0, Grant = 1 }
        /// <summary>
        /// RM_0 to RM_6 are 0 to 6 by position, and RM_outOfRange is set apart at 0xFF (255).
        /// </summary>
        internal enum ReaderModes { RM_0, RM_1, RM_2, RM_3, RM_4, RM_5, RM_6, RM_outOfRange = 0xFF }
        internal enum ReaderRelayModes { RRM_notTimeZone = 0xFF }
        internal enum ReaderSpecificEventTypes { TypeTechnological = StateRepSubTypes.SysRepInfo, RelaySequence = StateRepSubTypes.SysOutputRepInfo, TypeMagnetic = StChangeSubType.DoorContact }
        internal enum ReaderType { ReaderCount = 4 }
        internal enum SecurityEventTypes { Tamper = ReaderInputTypes.TamperInput }
        internal enum SecurityEventSubTypes { SecurityAlarm = StateRepSubTypes.SysRepInfo }
        internal enum LoopStates { SecureOk = InputStates.SecureOK }
        /// <summary>
        /// SR_DEBUG_INFO and SR_RESTORE both equal EventTypes.StateReport, so they are one value. A
        /// switch cannot have a separate case for each, and ToString on that value may give either
        /// name.
        /// </summary>
        internal enum StateRepTypes { SR_INFO = EventTypes.StChange, SR_RELAY_CTRL = EventTypes.ModeRelayChange, SR_DEBUG_INFO = EventTypes.StateReport, SR_RESTORE = EventTypes.StateReport }
        internal enum Events { AreaOccup = EventTypes.StateReport }
    }

    internal static partial class SDKSC
    {
        internal enum EvTypes { StateChanged = EventTypes.StChange }
        internal enum RdrSysState { AlarmInputAct = InputStates.AlarmInputAct }
        internal enum StateRepTypes { ReaderStateRep = EventTypes.StChange }
        internal enum StateRepInputType { DoorSense = RdrInputs.DoorContact }
        internal enum InputType { ReaderCount = 4 }
        /// <summary>
        /// Members are numbered 0 to 5 in listed order, so AccessDenied is 0 and is also the
        /// default value.
        /// </summary>
        internal enum ControlModes { AccessDenied, CardOnly, CardOrPIN, CardAndPIN, AccessAllowed, FacilityCtrlOnly }
        internal enum RelayModes { ForceInactive, ForceActive, PulseActive }
    }
}

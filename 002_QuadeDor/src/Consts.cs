// Action and parameter names the classes use but never declared.
using ITV.Intellect.SDK;

namespace QuadeDor
{
    internal partial class Area
    {
        /// <summary>
        /// Outgoing action names are plain string literals, while the two event names below take
        /// their values from the SDK's IntellectEventType, so they always match the SDK's own
        /// constants.
        /// </summary>
        private const string MSG_ACTION_SET_OCCUPANCY = "SET_OCCUPANCY";
        private const string MSG_ACTION_SET_OPEN = "SET_OPEN";
        private const string MSG_ACTION_SET_CLOSE = "SET_CLOSE";
        private const string MESSAGE_ACTION_OPENED = IntellectEventType.OPENED;
        private const string MESSAGE_ACTION_CLOSED = IntellectEventType.CLOSED;
        private const string PARAMETERS_ACTION_ANALOG = "ANALOG_PARAMS";
        /// <summary>
        /// Numbering starts at 1, so default(AreaStates), which is 0, is neither Opened nor Closed.
        /// </summary>
        private enum AreaStates { Opened = 1, Closed = 2 }
    }

    internal partial class IV
    {
        private const string MSG_ACTION_EXECUTE = "EXECUTE";
        private const string MSG_PARAM_COMMAND = "command";
        private const string MSG_PARAM_TERMS_DATA = "terms_data";
        private const string IV_STATE_NORM = "NORM";
    }

    internal partial class AIOInput
    {
        private const string MESSAGE_ACTION_MASK = "MASK";
        private const string MESSAGE_ACTION_UNMASK = "UNMASK";
        private const string MESSAGE_ACTION_ALARM = "ALARM";
        private const string MESSAGE_ACTION_ACTIVATED = "ACTIVATED";
        private const string MESSAGE_ACTION_DEACTIVATED = "DEACTIVATED";
        private const string MESSAGE_ACTION_FAULT_COMMON = "FAULT_COMMON";
        private const string MESSAGE_ACTION_FAULT_SHORT = "FAULT_SHORT";
        private const string MESSAGE_ACTION_FAULT_BREAK = "FAULT_BREAK";
        private const string MESSAGE_ACTION_FAULT_GROUND = "FAULT_GROUND";
    }

    internal abstract partial class InputBase
    {
        /// <summary>
        /// The private setters mean only InputBase's own code can change these flags; the onDisable
        /// and onDelete overrides below set them to true and never back to false.
        /// </summary>
        internal bool Disabled { get; private set; }
        internal bool Deleted { get; private set; }
        protected override void onDisable() { Disabled = true; }
        protected override void onDelete() { Deleted = true; }
    }
}

namespace QuadeDor
{
    /// <summary>A panel timezone for one reader, as AAN.getPersonPrecisionTzArray pairs them.</summary>
    internal class ReaderTzPair<T1, T2>
    {
        /// <summary>
        /// Both values are fixed by the constructor, because the setters are private and nothing
        /// else in the class assigns them.
        /// </summary>
        internal T1 EvmeriaTz { get; private set; }
        internal T2 SDKId { get; private set; }
        internal ReaderTzPair(T1 tz, T2 sdkId) { EvmeriaTz = tz; SDKId = sdkId; }
    }
}

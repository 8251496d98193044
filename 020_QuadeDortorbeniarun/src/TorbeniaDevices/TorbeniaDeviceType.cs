/*
 * String type names used as the core object type for each tree node: the root, an IP panel, a
 * device, the equipment kinds and rules; tree code also compares incoming message source types
 * with them.
 */
namespace QuadeDor.torbenia_run.TorbeniaDevices {
    /// <summary>
    /// Class is responsible for storing device type
    /// </summary>
    class TorbeniaDeviceType
    {
        internal const string ROOT = "TORBENIA";
        internal const string PANEL = "TORBENIA_PANEL";
        internal const string DEVICE = "TORBENIA_DEVICE";
        internal const string BINARY_OUTPUT = "TORBENIA_BIN_OUTPUT";
        internal const string BINARY_INTPUT = "TORBENIA_BIN_INPUT";
        internal const string BINARY_VALUE = "TORBENIA_BIN_VALUE";
        internal const string ANALOG_VALUE = "TORBENIA_AN_VALUE";
        internal const string INTEGER_VALUE = "TORBENIA_INT_VALUE";
        internal const string PROGRAM = "TORBENIA_PROGRAM";
        internal const string RULE = "TORBENIA_RULE";

    }
}

/*
 * String keys for the Morpho driver, grouped into nested classes: a driver name, section names,
 * binary file names, action ids, input ids, localization keys and device property ids. Values are
 * compile-time constants, so every use copies the text directly.
 */
namespace unifiedcr.module.drivers.morpho;

internal static class MorphoConstants
{
    /// <summary>
    /// Single driver identifier, kept outside the nested groups.
    /// </summary>
    public const string MORPHO_MSO = "morpho_mso";

    internal static class Sections
    {
        public const string MORPHO_SECTION = "Morpho";
        public const string MORPHO_MSO_SECTION = "MorphoMso";
    }

    internal static class Binaries
    {
        public const string INIT_BLOCK = "initBlock.dat";
        public const string SAGEM_MORPHO_KIT = "Sagem.MorphoKit.dll";
    }

    internal static class Actions
    {
        public const string READ_TEMPLATE = "read_template";
        public const string CANCEL_READ = "cancel_read";
    }

    internal static class Inputs
    {
        /// <summary>
        /// Input ids are lowercase snake_case, matching the style of the action ids.
        /// </summary>
        public const string FINGER_TYPE = "finger_type";
        public const string HAND_TYPE = "hand_type";
        public const string QUALITY_MODE = "quality_mode";
        public const string CAPTURE_MODE = "capture_mode";
        public const string TEMPLATE_FORMAT = "template_format";
        public const string TIME_OUT_SECONDS = "time_out_seconds";
        /// <summary>
        /// Holds the same text as Properties.SERIAL_NUMBER, so the input id and the property id
        /// can't be told apart by value.
        /// </summary>
        public const string SERIAL_NUMBER = "serial_number";
    }

    /// <summary>
    /// Templates rather than fixed keys; the nested class Localization below holds the fixed ones.
    /// </summary>
    internal static class Localizations
    {
        /// <summary>
        /// The {0} is a composite-format item; formatting with a value such as 5 gives
        /// morpho_kit_err_5.
        /// </summary>
        public const string PRM_MORPHO_KIT_ERR = "morpho_kit_err_{0}";
        public const string PRM_MORPHO_KIT_ACQ_ERR = "morpho_kit_acq_err_{0}";
    }

    internal static class Localization
    {
        /// <summary>
        /// Fixed keys for finger-placement feedback, each written without a placeholder.
        /// </summary>
        public const string NO_FINGER = "no_finger";
        public const string MOVE_FINGER_UP = "move_finger_up";
        public const string MOVE_FINGER_DOWN = "move_finger_down";
        public const string MOVE_FINGER_LEFT = "move_finger_left";
        public const string MOVE_FINGER_RIGHT = "move_finger_right";
        public const string PRESS_FINGER_HARDER = "press_finger_harder";
        public const string LATENT = "latent";
        public const string REMOVE_FINGER = "remove_finger";
        public const string FINGER_ACCEPTED = "finger_accepted";
        public const string FINGER_DETECTED = "finger_detected";
        public const string FINGER_MISPLACED = "finger_misplaced";
        public const string DONT_REMOVE_FINGER = "dont_remove_finger";
    }

    internal static class Properties
    {
        public const string SERIAL_NUMBER = "serial_number";
        public const string COMMERCIAL_NAME = "commercial_name";
        public const string IP_ADDRESS = "ip_address";
        public const string PORT = "port";
        public const string DEVICE_INFO = "device_info";
        /// <summary>
        /// The only property id here with a morpho prefix.
        /// </summary>
        public const string READER = "morpho_reader";
    }
}

/*
 * Holds the string identifiers for device kinds as compile-time constants. Every value except ROOT
 * is ROOT, an underscore and a suffix. Relay, input, output, reader, mini and numbered variants
 * add one more suffix to their base name, so PROXE_RELAY is PROXE followed by "_RELAY".
 */
namespace QuadeDor
{
    static class BsDevices
    {
        /// <summary>
        /// This is written out as a literal, not composed into the others, so each value below
        /// repeats its text and must be changed with it.
        /// </summary>
        internal const string ROOT = "DORRANOR";
        internal const string PALM_SCANNER = "DORRANOR_PALM_SCANNER";
        internal const string AIR_PALM = "DORRANOR_AIR_PALM";
        internal const string UNIPASS = "DORRANOR_UNIPASS";
        internal const string UNIPASS_INPUT = "DORRANOR_UNIPASS_INPUT";
        internal const string UNIPASS_OUTPUT = "DORRANOR_UNIPASS_OUTPUT";
        internal const string UNIPASS_RELAY = "DORRANOR_UNIPASS_RELAY";
        internal const string WTC = "DORRANOR_WTC";
        internal const string BS4 = "DORRANOR_BS4";
        internal const string BS4_RELAY= "DORRANOR_BS4_RELAY";
        internal const string BS5M = "DORRANOR_BS5M";
        internal const string BS5M_RELAY = "DORRANOR_BS5M_RELAY";
        internal const string PROXE = "DORRANOR_PROXE";
        internal const string PROXE_RELAY = "DORRANOR_PROXE_RELAY";
        internal const string PROXE_READER = "DORRANOR_PROXE_READER";
        internal const string PROXE_MINI = "DORRANOR_PROXE_MINI";
        internal const string QUASAR = "DORRANOR_QUASAR";
        internal const string QUASAR_7 = "DORRANOR_QUASAR_7";
        internal const string UNIPASS_PRO = "DORRANOR_UNIPASS_PRO";
        internal const string PALM_JET = "DORRANOR_PALM_JET";
        internal const string UNIPASS_PRO_2 = "DORRANOR_UNIPASS_PRO_2";
        internal const string PALM_JET_2 = "DORRANOR_PALM_JET_2";
        internal const string KEYPASS = "DORRANOR_KEYPASS";
        internal const string OSDP = "DORRANOR_OSDP";
    }
} //  QuadeDor

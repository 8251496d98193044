/*
 * String names of the reactions the program can be asked to perform; each value equals its
 * constant's name.
 */
namespace dsc.run.Notices
{
    internal static class Reacts
    {
        internal const string INITS_PASSED = "INITS_PASSED";
        internal const string CONFIG_PASSED = "CONFIG_PASSED";
        internal const string ACKNOWLEDGE = "ACKNOWLEDGE";
        internal const string READ_CONFIG = "READ_CONFIG";
        /// <summary>
        /// The three emulations follow KeyAlarmFunction FIRE, AMBULANCE and PANIC (1–3).
        /// </summary>
        internal const string EMULATE_FIRE = "EMULATE_FIRE";
        internal const string EMULATE_AMBULANCE = "EMULATE_AMBULANCE";
        internal const string EMULATE_PANIC = "EMULATE_PANIC";
        /// <summary>
        /// OUTPUT_CONTROL_1 to OUTPUT_CONTROL_4 follow CommandOutput 1–4.
        /// </summary>
        internal const string OUTPUT_CONTROL_1 = "OUTPUT_CONTROL_1";
        internal const string OUTPUT_CONTROL_2 = "OUTPUT_CONTROL_2";
        internal const string OUTPUT_CONTROL_3 = "OUTPUT_CONTROL_3";
        internal const string OUTPUT_CONTROL_4 = "OUTPUT_CONTROL_4";
        /// <summary>
        /// ARM_AWAY through DISARM_WITH_CODE follow the order of the PartitionCommand values 0–4.
        /// </summary>
        internal const string ARM_AWAY = "ARM_AWAY";
        internal const string ARM_STAY = "ARM_STAY";
        internal const string NO_ENTRY_DELAY = "NO_ENTRY_DELAY";
        internal const string ARM_WITH_CODE = "ARM_WITH_CODE";
        internal const string DISARM_WITH_CODE = "DISARM_WITH_CODE";
    }
}

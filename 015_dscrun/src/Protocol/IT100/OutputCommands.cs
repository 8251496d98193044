/*
 * Numeric codes of outgoing commands. Polling and requests sit at 0–2, time and date at 10, output
 * control at 20, arming at 30–33 and disarming at 40.
 */
namespace dsc.run.Protocol.IT100
{
    internal enum OutputCommands
    {
        POLL = 0,
        STATUS_REQUEST = 1,
        LABELS_REQUEST = 2,

        SET_TIME_DATE = 10,

        COMMAND_OUTPUT_CONTROL = 20,

        /// <summary>
        /// Codes 30–33 follow the order of PartitionCommand AWAY through ARM_WITH_CODE.
        /// </summary>
        PARTITION_ARM_CONTROL_AWAY = 30,
        PARTITION_ARM_CONTROL_STAY = 31,
        PARTITION_ARM_CONTROL_ARMED_NO_DELAY = 32,
        PARTITION_ARM_CONTROL_WITH_CODE = 33,

        PARTITION_DISARM_CONTROL_WITH_CODE = 40,

        TIME_STAMP_CONTROL = 55,
        TIME_DATE_BROADCAST_CONTROL = 56,

        TEMPERATURE_BROADCAST_CONTROL = 57,

        VIRTUAL_KEYPAD_CONTROL = 58,

        TRIGGER_PANIC_ALARM = 60,

        KEY_PRESSED = 70,
        
        BAUD_RATE_CHANGE = 80,

        GET_TEMPERATURE_SET_POINT = 95,
        TEMPERATURE_CHANGE = 96,
        SAVE_TEMPERATURE_SETTING = 97,

        /// <summary>
        /// CODE_SEND at 200 stands apart from the two-digit codes.
        /// </summary>
        CODE_SEND = 200,
    }
}

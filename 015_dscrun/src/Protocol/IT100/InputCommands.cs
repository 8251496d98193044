/*
 * Numeric codes of incoming panel messages, grouped by hundreds. The 500s hold acknowledgement,
 * errors and broadcasts, the 600s zone, key and partition reports, and the 700s closings and
 * openings. The 800s hold troubles, and the 900s keypad, display and version reports. Casting a
 * parsed integer to this enum gives the member, but an unlisted code still converts and matches no
 * member.
 */
namespace dsc.run.Protocol.IT100
{
    internal enum InputCommands
    {
        ACKNOWLEDGE = 500,
        ERROR = 501,
        SYSTEM_ERROR = 502,
        TIME_DATA_BROADCAST = 550,
        RING_DETECTED = 560,
        INDOOR_TEMPERATURE_BROADCAST = 561,
        OUTDOOR_TEMPERATURE_BROADCAST = 562,
        THERMOSTAT_SET_POINTS = 563,
        BROADCAST_LABELS = 570,
        BAUD_RATE_SET = 580,

        // zones ----------------------
        ZONE_ALARM = 601,
        /// <summary>
        /// Most reports come in pairs whose restore code is one higher, e.g. ZONE_ALARM 601 and
        /// ZONE_ALARM_RESTORE 602; 607 and 608 are not defined.
        /// </summary>
        ZONE_ALARM_RESTORE = 602,
        ZONE_TAMPER = 603,
        ZONE_TAMPER_RESTORE = 604,
        ZONE_FAULT = 605,
        ZONE_FAULT_RESTORE = 606,
        ZONE_OPEN = 609,
        ZONE_RESTORED = 610,
        DURESS_ALARM = 620,

        KEY_ALARM_F = 621,
        KEY_RESTORAL_F = 622,

        KEY_ALARM_A = 623,
        KEY_RESTORAL_A = 624,

        KEY_ALARM_P = 625,
        KEY_RESTORAL_P = 626,

        AUXILIARY_INPUT_ALARM = 631,
        AUXILIARY_INPUT_ALARM_RESTORED = 632,

        PARTITION_READY = 650,
        PARTITION_NOT_READY = 651,
        PARTITION_ARMED_DESCRIPTIVE_MODE = 652,
        PARTITION_IN_READY_TO_FORCE_ARM = 653,
        PARTITION_IN_ALARM = 654,
        PARTITION_DISARMED = 655,
        EXIT_DELAY_IN_PROGRESS = 656,
        ENTRY_DELAY_IN_PROGRESS = 657,
        KEYPAD_LOCK_OUT = 658,
        KEYPAD_BLANKING = 659,
        COMMAND_OUTPUT_IN_PROGRESS = 660,

        INVALID_ACCESS_CODE = 670,
        FUNCTION_NOT_AVAILABLE = 671,
        FAIL_TO_ARM = 672,
        PARTITION_BUSY = 673,

        USER_CLOSING = 700,
        SPECIAL_CLOSING = 701,
        PARTITIAL_CLOSING = 702,

        USER_OPENING = 750,
        SPECIAL_OPENING = 751,

        // Troubles ---------------
        PANEL_BATTERY_TROUBLE = 800,
        /// <summary>
        /// Troubles keep the same pairing, e.g. PANEL_AC_TROUBLE 802 and its restore 803, except
        /// FTC_TROUBLE 814 and BUFFER_NEAR_FULL 816, which have no restore code.
        /// </summary>
        PANEL_BATTERY_TROUBLE_RESTORE = 801,
        PANEL_AC_TROUBLE = 802,
        PANEL_AC_TROUBLE_RESTORE = 803,
        SYSTEM_BELL_TROUBLE = 806,
        SYSTEM_BELL_TROUBLE_RESTORAL = 807,
        TLM_LINE_1_TROUBLE = 810,
        TLM_LINE_1_TROUBLE_RESTORED = 811,
        TLM_LINE_2_TROUBLE = 812,
        TLM_LINE_2_TROUBLE_RESTORED = 813,
        FTC_TROUBLE = 814,
        BUFFER_NEAR_FULL = 816,
        GENERAL_DEVICE_LOW_BATTERY = 821,
        GENERAL_DEVICE_LOW_BATTERY_RESTORE = 822,
        WIRELESS_KEY_LOW_BATTERY_TROUBLE = 825,
        WIRELESS_KEY_LOW_BATTERY_TROUBLE_RESTORE = 826,
        HANDHELD_KEYPAD_LOW_BATTERY_TROUBLE = 827,
        HANDHELD_KEYPAD_LOW_BATTERY_TROUBLE_RESTORE = 828,
        GENERAL_SYSTEM_TAMPER = 829,
        GENERAL_SYSTEM_TAMPER_RESTORE = 830,
        HOME_AUTOMATION_TROUBLE = 831,
        HOME_AUTOMATION_TROUBLE_RESTORE = 832,
        TROUBLE_STATUS_LED_ON = 840,
        TROUBLE_STATUS_RESTORE_LED_OFF = 841,
        FIRE_TROUBLE_ALARM = 842,
        FIRE_TROUBLE_ALARM_RESTORED = 843,

        /// <summary>
        /// The 900 range covers code requests and LCD, cursor, LED, sound, chime and software
        /// version reports.
        /// </summary>
        CODE_REQUIRED = 900,
        LCD_UPDATE = 901,
        LCD_CURSOR = 902,
        LED_STATUS = 903,
        BEEP_STATUS = 904,
        TONE_STATUS = 905,
        BUZZER_STATUS = 906,
        DOOR_CHIME_STATUS = 907,
        SOFTWARE_VERSION = 908,
    }
}

/*
 * Builds and decodes the ASCII packets of a serial alarm-panel protocol. Each packet is a
 * three-digit command number, an optional data field and a two-hex-digit checksum, and outgoing
 * packets also end with a carriage return and line feed. The static Generate methods format
 * outgoing commands through GeneratePacket, which appends the checksum from calculateCRC. Incoming
 * text goes to the instance method Parse, which first validates it with checkCRC, then splits off
 * the command and data and hands the decoded values to the public delegate field that matches the
 * command. The static builders need no instance, and the delegate fields are the only per-instance
 * state.
 */
using System;
using dsc.run.Extension;
using dsc.run.Protocol.IT100;

namespace dsc.run
{
    /// <summary>
    ///     DSC IT-100 communication protocol 1.6.1.
    /// </summary>
    internal class Messager
    {
        /// <summary>
        /// Smallest packet Parse accepts: three command digits plus two checksum characters, which
        /// leaves an empty data field. Shorter text makes checkCRC return false before any
        /// Substring call in Parse could throw.
        /// </summary>
        private const int _messageMinSize = 5;
        /// <summary>
        /// Each public delegate below receives the decoded fields of one incoming command, handed
        /// over by Parse through the Process extension. A subscriber attaches by assigning the
        /// field, and argument order matches the order in which Parse slices the data field. This
        /// first one gets the data read back as the number of an outgoing command.
        /// </summary>
        public Action<OutputCommands> AcknowledgeEvent;
        public Action CommandErrorEvent;
        public Action<SystemErrors> SystemErrorEvent;
        public Action<DateTime> TimeDateBroadcastEvent;
        public Action<DateTime> RingDetectedEvent;
        public Action<int, int> IndoorTemperatureBroadcastEvent;
        public Action<int, int> OutdoorTemperatureBroadcastEvent;
        public Action<int, int, int> ThermostatSetPointsEvent;
        public Action<int, string> BroadcastLabelsEvent;
        public Action<int> BaudRateSetEvent;
        public Action<int, int> ZoneAlarmEvent;
        public Action<int, int> ZoneAlarmRestoreEvent;
        public Action<int, int> ZoneTamperEvent;
        public Action<int, int> ZoneTamperRestoreEvent;
        public Action<int> ZoneFaultEvent;
        public Action<int> ZoneFaultRestoreEvent;
        public Action<int> ZoneOpenEvent;
        public Action<int> ZoneRestoredEvent;
        public Action<string> DuressAlarmEvent;
        public Action KeyFAlarmEvent;
        public Action KeyFAlarmRestoralEvent;
        public Action KeyAAlarmEvent;
        public Action KeyAAlarmRestoralEvent;
        public Action KeyPAlarmEvent;
        public Action KeyPAlarmRestoralEvent;
        public Action AuxiliryInputAlarmEvent;
        public Action AuxiliryInputAlarmRestoredEvent;
        public Action<int> PartitionReadyEvent;
        public Action<int> PartitionNotReadyEvent;
        public Action<int, DescriptiveModes> PartitionArmedDescriptiveModeEvent;
        public Action<int> PartitionInReadyToForceArmEvent;
        public Action<int> PartitionInAlarmEvent;
        public Action<int> PartitionDisarmedEvent;
        public Action<int> ExitDelayInProgressEvent;
        public Action<int> EntryDelayInProgressEvent;
        public Action<int> KeypadLockOutEvent;
        public Action<int> KeypadBlankingEvent;
        public Action<int> CommandOutputInProgressEvent;
        public Action<int> InvalidAccessCodeEvent;
        public Action<int> FunctionNotAvailableEvent;
        public Action<int> FailToArmEvent;
        public Action<int> PartitionBusyEvent;
        public Action<int, int> UserClosingEvent;
        public Action<int> SpecialClosingEvent;
        public Action<int> PartialClosingEvent;
        public Action<int, int> UserOpeningEvent;
        public Action<int> SpecialOpeningEvent;
        public Action PanelBatteryTroubleEvent;
        public Action PanelBatteryTroubleRestoreEvent;
        public Action PanelACTroubleEvent;
        public Action PanelACTroubleRestoreEvent;
        public Action SystemBellTroubleEvent;
        public Action SystemBellTroubleRestoralEvent;
        public Action TMLLine1Event;
        public Action TMLLine1RestoralEvent;
        public Action TMLLine2Event;
        public Action TMLLine2RestoralEvent;
        public Action FTCTroubleEvent;
        public Action BufferNearFullEvent;
        public Action<int> GeneralDeviceLowBatteryEvent;
        public Action<int> GeneralDeviceLowBatteryRestoryEvent;
        public Action<int> WirelessKeyLowBatteryTroubleEvent;
        public Action<int> WirelessKeyLowBatteryTroubleRestoreEvent;
        public Action<int> HandheldKeypadLowBatteryTroubleEvent;
        public Action<int> HandheldKeypadLowBatteryTroubleRestoreEvent;
        public Action GeneralSystemTamperEvent;
        public Action GeneralSystemTamperRestoreEvent;
        public Action HomeAutomationTroubleEvent;
        public Action HomeAutomationTroubleRestoreEvent;
        public Action<int> TroubleStatusLedsOnEvent;
        public Action<int> TroubleStatusRestoreLedsOffEvent;
        public Action FireTroubleAlarmEvent;
        public Action FireTroubleAlarmRestoreEvent;
        public Action<int, int> CodeRequiredEvent;
        public Action<int, int, int, string> LCDUpdateEvent;
        public Action<CursorTypes, int, int> LCDCursorEvent;
        public Action<LEDs, LEDsStatus> LedStatusEvent;
        public Action<int> BeepStatusEvent;
        public Action<int, int, int> ToneStatusEvent;
        public Action<int> BuzzerStatusEvent;
        public Action DoorChimeStatusEvent;
        public Action<int, int, int> SoftwareVersionEvent;

        /// <summary>
        /// Nothing is initialised here, so every delegate field stays unassigned until the owner
        /// sets it.
        /// </summary>
        internal Messager()
        {
        }


        /// <summary>
        /// Writes the command number as at least three zero-padded digits, followed by data. It
        /// then appends the checksum of that text as two uppercase hex digits and CRLF. The
        /// checksum covers command and data only, which is the span checkCRC sums on incoming text.
        /// Example: a command numbered 0 with no data gives "000", which sums to 3 × 48 = 144 =
        /// 0x90, so the packet is "00090\r\n".
        /// </summary>
        private static string GeneratePacket(OutputCommands command, string data = "")
        {
            var s = "";
            s += string.Format("{0:D3}{1}", (int) command, data);
            // The sum is taken before the terminator is appended, so CR and LF never count toward
            // it.
            s += string.Format("{0:X2}\r\n", calculateCRC(s));
            return s;
        }

        public static string GeneratePoll()
        {
            // No data, so the packet is just the command digits, checksum and terminator.
            return GeneratePacket(OutputCommands.POLL);
        }

        public static string GenerateKeyAlarm(KeyAlarmFunction key)
        {
            // Format "d" writes the enum's underlying numeric value instead of its name, so the
            // data field is that number's decimal digits.
            return GeneratePacket(OutputCommands.TRIGGER_PANIC_ALARM, key.ToString("d"));
        }

        public static string GenerateCommandOutput(int partition, CommandOutput output)
        {
            // The partition number is written directly followed by the numeric value of output,
            // with no separator; partition 1 and an output whose value is 2 give data "12".
            return GeneratePacket(OutputCommands.COMMAND_OUTPUT_CONTROL,
                string.Format("{0}{1}", partition, output.ToString("d")));
        }

        /// <summary>
        /// Picks the outgoing command from PartitionCommand; only the two code-carrying variants
        /// use password. The password is forced to exactly six characters by padding with '0' on
        /// the right and cutting anything past six. For partition 1 and password "1234" the data is
        /// "1" + "123400" = "1123400". A PartitionCommand value that no case lists returns an empty
        /// string rather than a packet.
        /// </summary>
        public static string GeneratePartitionControl(int partition, PartitionCommand command, string password = "")
        {
            var returnValue = "";
            switch (command)
            {
                case PartitionCommand.STAY:
                    // The three arming commands without a code send only the partition number as
                    // data.
                    returnValue = GeneratePacket(OutputCommands.PARTITION_ARM_CONTROL_STAY, partition.ToString());
                    break;
                case PartitionCommand.AWAY:
                    returnValue = GeneratePacket(OutputCommands.PARTITION_ARM_CONTROL_AWAY, partition.ToString());
                    break;
                case PartitionCommand.NO_ENTRY_DELAY:
                    returnValue = GeneratePacket(OutputCommands.PARTITION_ARM_CONTROL_ARMED_NO_DELAY,
                        partition.ToString());
                    break;
                case PartitionCommand.ARM_WITH_CODE:
                    returnValue = GeneratePacket(OutputCommands.PARTITION_ARM_CONTROL_WITH_CODE,
                        partition + password.PadRight(6, '0').Substring(0, 6));
                    break;
                case PartitionCommand.DISARM_WITH_CODE:
                    returnValue = GeneratePacket(OutputCommands.PARTITION_DISARM_CONTROL_WITH_CODE,
                        partition + password.PadRight(6, '0').Substring(0, 6));
                    break;
            }

            // Stays empty when command matched no case.
            return returnValue;
        }

        public static string GenerateStatusRequest()
        {
            // No data field; only the command number is sent.
            return GeneratePacket(OutputCommands.STATUS_REQUEST);
        }

        public static string GenerateLabelsRequest()
        {
            // No data field; only the command number is sent.
            return GeneratePacket(OutputCommands.LABELS_REQUEST);
        }

        public static string GenerateSetDateTime(DateTime time)
        {
            // Data is ten digits with no separators: hour, minute, month, day and two-digit year,
            // two digits each. Parse reads the time and ring broadcasts with this same pattern.
            return GeneratePacket(OutputCommands.SET_TIME_DATE, time.ToString("HHmmMMddyy"));
        }

        public static string GenerateGetTemperature(int termostat)
        {
            // The thermostat number in decimal is the whole data field.
            return GeneratePacket(OutputCommands.GET_TEMPERATURE_SET_POINT, string.Format("{0}", termostat));
        }

        public static string GenerateSetTemperature(int termostat, TermostatType type, byte temperature)
        {
            // Data is the thermostat number, the numeric value of type, a literal '=', then
            // temperature as three digits. Thermostat 1, a type of value 0 and temperature 72 give
            // "10=072". Since temperature is a byte, it never needs more than three digits.
            return GeneratePacket(OutputCommands.TEMPERATURE_CHANGE,
                string.Format("{0}{1:d}={2:D3}", termostat, type, temperature));
        }

        public static string GenerateSaveTemperature(int termostat)
        {
            // The thermostat number in decimal is the whole data field, as in
            // GenerateGetTemperature.
            return GeneratePacket(OutputCommands.SAVE_TEMPERATURE_SETTING, string.Format("{0}", termostat));
        }

        public static string GenerateCode(string code)
        {
            // Uses the same six-character rule as the code-carrying partition commands: "12"
            // becomes "120000" and "12345678" becomes "123456". A null code throws.
            return GeneratePacket(OutputCommands.CODE_SEND, code.PadRight(6, '0').Substring(0, 6));
        }

        /// <summary>
        /// Expects one packet without its CR and LF, because checkCRC treats the last two
        /// characters as the checksum. Text with a bad checksum, or shorter than five characters,
        /// is dropped without notice. So is a command number that matches no case. Every field is
        /// decoded by fixed positions inside data. Any exception thrown in the try block, such as a
        /// non-digit or a data field too short for its slices, is caught and logged, so the caller
        /// keeps running.
        /// </summary>
        public void Parse(string message)
        {
            try
            {
                if (checkCRC(message))
                {
                    // The first three characters are the command number; the cast accepts any
                    // integer, even one with no named InputCommands member.
                    var command = (InputCommands) int.Parse(message.Substring(0, 3));
                    // Length − 5 drops the three command digits and the two checksum characters.
                    // For "609" + "001" + two checksum characters, data is "001"; for a
                    // five-character packet it is empty.
                    var data = message.Substring(3, message.Length - 5);
                    switch (command)
                    {
                        case InputCommands.ACKNOWLEDGE:
                            // Data is the number of the outgoing command being acknowledged, cast
                            // back to OutputCommands without checking that it names a member.
                            AcknowledgeEvent.Process((OutputCommands) int.Parse(data));
                            break;
                        case InputCommands.ERROR:
                            CommandErrorEvent.Process();
                            break;
                        case InputCommands.SYSTEM_ERROR:
                            SystemErrorEvent.Process((SystemErrors) int.Parse(data));
                            break;
                        case InputCommands.TIME_DATA_BROADCAST:
                            // ParseExact with a null provider uses the current culture; data must
                            // be exactly ten digits in the GenerateSetDateTime pattern, or the
                            // FormatException is logged.
                            TimeDateBroadcastEvent.Process(DateTime.ParseExact(data, "HHmmMMddyy", null));
                            break;
                        case InputCommands.RING_DETECTED:
                            RingDetectedEvent.Process(DateTime.ParseExact(data, "HHmmMMddyy", null));
                            break;
                        case InputCommands.INDOOR_TEMPERATURE_BROADCAST:
                            // Reads the first digit and the three digits after it; characters past
                            // the fourth are ignored, and fewer than four throw an
                            // ArgumentOutOfRangeException, which is logged.
                            IndoorTemperatureBroadcastEvent.Process(int.Parse(data.Substring(0, 1)),
                                int.Parse(data.Substring(1, 3)));
                            break;
                        case InputCommands.OUTDOOR_TEMPERATURE_BROADCAST:
                            OutdoorTemperatureBroadcastEvent.Process(int.Parse(data.Substring(0, 1)),
                                int.Parse(data.Substring(1, 3)));
                            break;
                        case InputCommands.THERMOSTAT_SET_POINTS:
                            // Reads two digits, then two three-digit numbers at offsets 2 and 5,
                            // so data needs at least eight characters.
                            ThermostatSetPointsEvent.Process(int.Parse(data.Substring(0, 2)),
                                int.Parse(data.Substring(2, 3)), int.Parse(data.Substring(5, 3)));
                            break;
                        case InputCommands.BROADCAST_LABELS:
                            // Reads a three-digit number, then passes the remaining text unchanged
                            // as the label, which may be empty.
                            BroadcastLabelsEvent.Process(int.Parse(data.Substring(0, 3)),
                                data.Substring(3, data.Length - 3));
                            break;
                        case InputCommands.BAUD_RATE_SET:
                            BaudRateSetEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.ZONE_ALARM:
                            // Uses the same one-digit plus three-digit split as the temperature
                            // broadcasts.
                            ZoneAlarmEvent.Process(int.Parse(data.Substring(0, 1)), int.Parse(data.Substring(1, 3)));
                            break;
                        case InputCommands.ZONE_ALARM_RESTORE:
                            ZoneAlarmRestoreEvent.Process(int.Parse(data.Substring(0, 1)), int.Parse(data.Substring(1, 3)));
                            break;
                        case InputCommands.ZONE_TAMPER:
                            ZoneTamperEvent.Process(int.Parse(data.Substring(0, 1)), int.Parse(data.Substring(1, 3)));
                            break;
                        case InputCommands.ZONE_TAMPER_RESTORE:
                            ZoneTamperRestoreEvent.Process(int.Parse(data.Substring(0, 1)),
                                int.Parse(data.Substring(1, 3)));
                            break;
                        case InputCommands.ZONE_FAULT:
                            // The whole data field is parsed as one integer, so leading zeros are
                            // accepted: "005" gives 5.
                            ZoneFaultEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.ZONE_FAULT_RESTORE:
                            ZoneFaultRestoreEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.ZONE_OPEN:
                            ZoneOpenEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.ZONE_RESTORED:
                            ZoneRestoredEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.DURESS_ALARM:
                            // The raw data string is passed on without any conversion.
                            DuressAlarmEvent.Process(data);
                            break;
                        case InputCommands.KEY_ALARM_F:
                            // Commands in this group carry no data that is read; only the command
                            // number matters.
                            KeyFAlarmEvent.Process();
                            break;
                        case InputCommands.KEY_RESTORAL_F:
                            KeyFAlarmRestoralEvent.Process();
                            break;
                        case InputCommands.KEY_ALARM_A:
                            KeyAAlarmEvent.Process();
                            break;
                        case InputCommands.KEY_RESTORAL_A:
                            KeyAAlarmRestoralEvent.Process();
                            break;
                        case InputCommands.KEY_ALARM_P:
                            KeyPAlarmEvent.Process();
                            break;
                        case InputCommands.KEY_RESTORAL_P:
                            KeyPAlarmRestoralEvent.Process();
                            break;
                        case InputCommands.AUXILIARY_INPUT_ALARM:
                            AuxiliryInputAlarmEvent.Process();
                            break;
                        case InputCommands.AUXILIARY_INPUT_ALARM_RESTORED:
                            AuxiliryInputAlarmRestoredEvent.Process();
                            break;
                        case InputCommands.PARTITION_READY:
                            PartitionReadyEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.PARTITION_NOT_READY:
                            PartitionNotReadyEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.PARTITION_ARMED_DESCRIPTIVE_MODE:
                            // Reads one digit each; the second is cast to DescriptiveModes without
                            // checking that it names a member.
                            PartitionArmedDescriptiveModeEvent.Process(int.Parse(data.Substring(0, 1)),
                                (DescriptiveModes) int.Parse(data.Substring(1, 1)));
                            break;
                        case InputCommands.PARTITION_IN_READY_TO_FORCE_ARM:
                            PartitionInReadyToForceArmEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.PARTITION_IN_ALARM:
                            PartitionInAlarmEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.PARTITION_DISARMED:
                            PartitionDisarmedEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.EXIT_DELAY_IN_PROGRESS:
                            ExitDelayInProgressEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.ENTRY_DELAY_IN_PROGRESS:
                            EntryDelayInProgressEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.KEYPAD_LOCK_OUT:
                            KeypadLockOutEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.KEYPAD_BLANKING:
                            KeypadBlankingEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.COMMAND_OUTPUT_IN_PROGRESS:
                            CommandOutputInProgressEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.INVALID_ACCESS_CODE:
                            InvalidAccessCodeEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.FUNCTION_NOT_AVAILABLE:
                            FunctionNotAvailableEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.FAIL_TO_ARM:
                            FailToArmEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.PARTITION_BUSY:
                            PartitionBusyEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.USER_CLOSING:
                            // Reads one digit, then four digits; data "10003" gives 1 and 3.
                            UserClosingEvent.Process(int.Parse(data.Substring(0, 1)), int.Parse(data.Substring(1, 4)));
                            break;
                        case InputCommands.SPECIAL_CLOSING:
                            SpecialClosingEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.PARTITIAL_CLOSING:
                            PartialClosingEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.USER_OPENING:
                            UserOpeningEvent.Process(int.Parse(data.Substring(0, 1)), int.Parse(data.Substring(1, 4)));
                            break;
                        case InputCommands.SPECIAL_OPENING:
                            SpecialOpeningEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.PANEL_BATTERY_TROUBLE:
                            PanelBatteryTroubleEvent.Process();
                            break;
                        case InputCommands.PANEL_BATTERY_TROUBLE_RESTORE:
                            PanelBatteryTroubleRestoreEvent.Process();
                            break;
                        case InputCommands.PANEL_AC_TROUBLE:
                            PanelACTroubleEvent.Process();
                            break;
                        case InputCommands.PANEL_AC_TROUBLE_RESTORE:
                            PanelACTroubleRestoreEvent.Process();
                            break;
                        case InputCommands.SYSTEM_BELL_TROUBLE:
                            SystemBellTroubleEvent.Process();
                            break;
                        case InputCommands.SYSTEM_BELL_TROUBLE_RESTORAL:
                            SystemBellTroubleRestoralEvent.Process();
                            break;
                        case InputCommands.TLM_LINE_1_TROUBLE:
                            TMLLine1Event.Process();
                            break;
                        case InputCommands.TLM_LINE_1_TROUBLE_RESTORED:
                            TMLLine1RestoralEvent.Process();
                            break;
                        case InputCommands.TLM_LINE_2_TROUBLE:
                            TMLLine2Event.Process();
                            break;
                        case InputCommands.TLM_LINE_2_TROUBLE_RESTORED:
                            TMLLine2RestoralEvent.Process();
                            break;
                        case InputCommands.FTC_TROUBLE:
                            FTCTroubleEvent.Process();
                            break;
                        case InputCommands.BUFFER_NEAR_FULL:
                            BufferNearFullEvent.Process();
                            break;
                        case InputCommands.GENERAL_DEVICE_LOW_BATTERY:
                            GeneralDeviceLowBatteryEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.GENERAL_DEVICE_LOW_BATTERY_RESTORE:
                            GeneralDeviceLowBatteryRestoryEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.WIRELESS_KEY_LOW_BATTERY_TROUBLE:
                            WirelessKeyLowBatteryTroubleEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.WIRELESS_KEY_LOW_BATTERY_TROUBLE_RESTORE:
                            WirelessKeyLowBatteryTroubleRestoreEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.HANDHELD_KEYPAD_LOW_BATTERY_TROUBLE:
                            HandheldKeypadLowBatteryTroubleEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.HANDHELD_KEYPAD_LOW_BATTERY_TROUBLE_RESTORE:
                            HandheldKeypadLowBatteryTroubleRestoreEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.GENERAL_SYSTEM_TAMPER:
                            GeneralSystemTamperEvent.Process();
                            break;
                        case InputCommands.GENERAL_SYSTEM_TAMPER_RESTORE:
                            GeneralSystemTamperRestoreEvent.Process();
                            break;
                        case InputCommands.HOME_AUTOMATION_TROUBLE:
                            HomeAutomationTroubleEvent.Process();
                            break;
                        case InputCommands.HOME_AUTOMATION_TROUBLE_RESTORE:
                            HomeAutomationTroubleRestoreEvent.Process();
                            break;
                        case InputCommands.TROUBLE_STATUS_LED_ON:
                            TroubleStatusLedsOnEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.TROUBLE_STATUS_RESTORE_LED_OFF:
                            TroubleStatusRestoreLedsOffEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.FIRE_TROUBLE_ALARM:
                            FireTroubleAlarmEvent.Process();
                            break;
                        case InputCommands.FIRE_TROUBLE_ALARM_RESTORED:
                            FireTroubleAlarmRestoreEvent.Process();
                            break;
                        case InputCommands.CODE_REQUIRED:
                            // Reads two single digits at offsets 0 and 1.
                            CodeRequiredEvent.Process(int.Parse(data.Substring(0, 1)), int.Parse(data.Substring(1, 1)));
                            break;
                        case InputCommands.LCD_UPDATE:
                            // Reads fixed widths of 1, 2 and 2 digits, then the rest of data as
                            // text. Data "10005ABC" gives 1, 0, 5 and "ABC".
                            LCDUpdateEvent.Process(int.Parse(data.Substring(0, 1)), int.Parse(data.Substring(1, 2)),
                                int.Parse(data.Substring(3, 2)), data.Substring(5, data.Length - 5));
                            break;
                        case InputCommands.LCD_CURSOR:
                            // Reads three single digits; the first is cast to CursorTypes
                            // unchecked.
                            LCDCursorEvent.Process((CursorTypes) int.Parse(data.Substring(0, 1)),
                                int.Parse(data.Substring(1, 1)), int.Parse(data.Substring(2, 1)));
                            break;
                        case InputCommands.LED_STATUS:
                            // Reads two single digits, each cast to its enum without a range
                            // check.
                            LedStatusEvent.Process((LEDs) int.Parse(data.Substring(0, 1)),
                                (LEDsStatus) int.Parse(data.Substring(1, 1)));
                            break;
                        case InputCommands.BEEP_STATUS:
                            BeepStatusEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.TONE_STATUS:
                            // Reads single digits at offsets 0 and 1, then two digits at offset 2.
                            ToneStatusEvent.Process(int.Parse(data.Substring(0, 1)), int.Parse(data.Substring(1, 1)),
                                int.Parse(data.Substring(2, 2)));
                            break;
                        case InputCommands.BUZZER_STATUS:
                            BuzzerStatusEvent.Process(int.Parse(data));
                            break;
                        case InputCommands.DOOR_CHIME_STATUS:
                            // No data is read for this command.
                            DoorChimeStatusEvent.Process();
                            break;
                        case InputCommands.SOFTWARE_VERSION:
                            // Reads three two-digit numbers; data "030201" gives 3, 2 and 1.
                            SoftwareVersionEvent.Process(int.Parse(data.Substring(0, 2)),
                                int.Parse(data.Substring(2, 2)), int.Parse(data.Substring(4, 2)));
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // The full exception text is logged, the packet is discarded, and no delegate is
                // told about the failure.
                Program.Log.Error(e.ToString());
            }
        }

        /// <summary>
        /// Adds the low eight bits of each character code into a byte, so the total wraps modulo
        /// 256 in C#'s default unchecked context. For example, "609" is 54 + 48 + 57 = 159 = 0x9F.
        /// An empty string gives 0.
        /// </summary>
        private static byte calculateCRC(string message)
        {
            byte value = 0;
            foreach (var c in message)
            {
                value += (byte) c;
            }
            return value;
        }

        /// <summary>
        /// Recomputes the sum over everything except the last two characters and compares it with
        /// those two characters read as hexadecimal, where either letter case parses. Because
        /// trailing CR, LF or spaces would be taken as checksum characters, a packet only passes
        /// once its terminator is removed.
        /// </summary>
        private static bool checkCRC(string message)
        {
            byte crc = 0, crcMessage;
            if (message.Length >= _messageMinSize)
            {
                crc = calculateCRC(message.Substring(0, message.Length - 2));
                try
                {
                    // Base 16 conversion; anything that is not a valid one-byte hex value throws
                    // and is handled below.
                    crcMessage = Convert.ToByte(message.Substring(message.Length - 2, 2), 16);
                }
                catch (Exception)
                {
                    // A conversion failure counts as a mismatch rather than an error, so Parse
                    // logs nothing for it.
                    return false;
                }

                return crcMessage == crc;
            }
            // Reached only for text shorter than _messageMinSize, which cannot hold a command and
            // a checksum.
            return false;
        }
    }
}

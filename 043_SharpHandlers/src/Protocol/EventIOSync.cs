/*
 * Maps each EventIOIDs value to a descriptor object that tells the rest of the protocol code how
 * to present that I/O element. A descriptor holds a display name, an optional unit and a
 * ParamGroup of Permanent or Eventual, then one of three things: trailing numbers, a byte-to-text
 * value table, or a Converters method that turns the raw value into something else. The static
 * constructor builds the whole table once, in the order of the Add calls, before the first call to
 * TryGetParametersSync, which is the only member that reads it. Callers pass an ID and receive the
 * matching descriptor, or false when that ID was never added. Nothing in the class changes the
 * table after construction.
 */
using System;
using System.Collections.Generic;

namespace Protocol
{
    /// <summary>
    /// Static and internal, so there are no instances and a single table is shared by every caller;
    /// all state lives in _sync.
    /// </summary>
    internal static class EventIOSync
    {
        /// <summary>
        /// Keyed by EventIOIDs and holding EventIOParamsBase, so descriptors of different concrete
        /// kinds (byte, ushort, uint, ulong, value tables, converters) sit side by side. Callers
        /// receive the base type and must work with it or check the concrete type. Only the static
        /// constructor fills it.
        /// </summary>
        private static Dictionary<EventIOIDs, EventIOParamsBase> _sync;

        /// <summary>
        /// Returns true and the descriptor when eventIOID has an entry. Otherwise it returns false
        /// and sets parameters to its default, null, as Dictionary.TryGetValue does. Callers should
        /// check the bool before using parameters, because an unregistered ID is an ordinary
        /// outcome here, not an exception.
        /// </summary>
        internal static bool TryGetParametersSync(EventIOIDs eventIOID, out EventIOParamsBase parameters)
        {
            // The first call triggers the static constructor if it has not run yet. If that
            // constructor throws, for example because an ID was added twice, the runtime wraps the
            // error in a TypeInitializationException. Every later call to this method then throws
            // the same way, so one bad Add disables all lookups.
            return _sync.TryGetValue(eventIOID, out parameters);
        }

        /// <summary>
        /// Runs once, before the first access to the class. Each line uses Dictionary.Add, which
        /// throws ArgumentException when the key is already present, so every EventIOIDs value may
        /// appear in at most one Add. Copying a line without changing its ID breaks type
        /// initialisation as described for the lookup method.
        /// </summary>
        static EventIOSync()
        {
            // Shared Off/On table, used by the digital input and output entries and by the
            // DIN2/AIN2 spec event entry at the end. The same dictionary instance is passed to
            // each of those descriptors, so editing this literal changes the text for all of them.
            Dictionary<byte, string> GeneralValues = new Dictionary<byte, string>()
            {
                { 0, "Off" },
                { 1, "On" }
            };

            // Shared Not present/Present table for Ignition, Movement, SD Status, Instant Movement
            // and Ground Sense. As with GeneralValues, one instance is handed to every one of
            // those entries.
            Dictionary<byte, string> GeneralPresentValues = new Dictionary<byte, string>()
            {
                { 0, "Not present" },
                { 1, "Present" }
            };

            // The field has no initializer, so it stays null until this assignment; it must come
            // before the first Add below.
            _sync = new Dictionary<EventIOIDs, EventIOParamsBase>();
            // Entries from here down to Driver Status Event are tagged ParamGroup.Permanent; the
            // geofence block and everything after it are tagged ParamGroup.Eventual. Each Add
            // names its own group, so a new entry gets the group in its own arguments wherever it
            // is placed.
            _sync.Add(EventIOIDs.Ignition, new EventIOParamsValuesByte("Ignition", ParamGroup.Permanent, GeneralPresentValues));
            _sync.Add(EventIOIDs.Movement, new EventIOParamsValuesByte("Movement", ParamGroup.Permanent, GeneralPresentValues));
            // The value-table form takes a name, a group and a byte-keyed table, with no unit
            // argument. Keys here run 0 to 5 without gaps and pair Home, Roaming or Unknown with
            // On Stop or On Moving.
            _sync.Add(EventIOIDs.DataMode, new EventIOParamsValuesByte("Data Mode", ParamGroup.Permanent, new Dictionary<byte, string>()
            {
                { 0, "Home On Stop" },
                { 1, "Home On Moving" },
                { 2, "Roaming On Stop" },
                { 3, "Roaming On Moving" },
                { 4, "Unknown On Stop" },
                { 5, "Unknown On Moving" }
            }));
            // The numeric byte form takes name, unit and group, then two numbers, here 0 and 5. A
            // null unit is passed wherever the value has no unit text.
            _sync.Add(EventIOIDs.GSMSignal, new EventIOParamsByte("GSM Signal", null, ParamGroup.Permanent, 0, 5));
            _sync.Add(EventIOIDs.SleepMode, new EventIOParamsValuesByte("Sleep Mode", ParamGroup.Permanent, new Dictionary<byte, string>()
            {
                { 0, "No Sleep" },
                { 1, "GPS Sleep" },
                { 2, "Deep Sleep" },
                { 3, "Online Sleep" },
                { 4, "Ultra Sleep" }
            }));
            _sync.Add(EventIOIDs.GNSSStatus, new EventIOParamsValuesByte("GNSS Status", ParamGroup.Permanent, new Dictionary<byte, string>()
            {
                { 0, "GNSS OFF" },
                { 1, "GNSS ON with fix" },
                { 2, "GNSS ON without fix" },
                { 3, "GNSS sleep" }
            }));
            // The trailing 0.1 is the same kind of last argument that the Analog Input 1 comment
            // reads as a multiplier. Read that way, the second number, 500 raw, would show as 50
            // m. HDOP on the next line passes the same three numbers.
            _sync.Add(EventIOIDs.GNSSPDOP, new EventIOParamsUShort("GNSS PDOP", "m", ParamGroup.Permanent, 0, 500, 0.1));
            _sync.Add(EventIOIDs.GNSSHDOP, new EventIOParamsUShort("GNSS HDOP", "m", ParamGroup.Permanent, 0, 500, 0.1));
            // Only one number follows the group here, while Speed and the cell IDs pass two and
            // PDOP passes three. The ushort form is therefore called with arguments that differ in
            // count and type, and each call relies on whichever constructor matches them.
            _sync.Add(EventIOIDs.ExternalVoltage, new EventIOParamsUShort("External Voltage", "V", ParamGroup.Permanent, 0.001));
            _sync.Add(EventIOIDs.Speed, new EventIOParamsUShort("Speed", "km/h", ParamGroup.Permanent, 0, 350));
            // Cell ID and Area Code pass 0 and UInt16.MaxValue, 65535, which is the full range a
            // ushort can hold.
            _sync.Add(EventIOIDs.GSMCellID, new EventIOParamsUShort("GSM Cell ID", null, ParamGroup.Permanent, 0, UInt16.MaxValue));
            _sync.Add(EventIOIDs.GSMAreaCode, new EventIOParamsUShort("GSM Area Code", null, ParamGroup.Permanent, 0, UInt16.MaxValue));
            _sync.Add(EventIOIDs.BatteryVoltage, new EventIOParamsUShort("Battery Voltage", "V", ParamGroup.Permanent, 0.001));
            _sync.Add(EventIOIDs.BatteryCurrent, new EventIOParamsUShort("Battery Current", "A", ParamGroup.Permanent, 0.001));
            // UInt32.MaxValue is 4294967295, the full unsigned 32-bit range.
            _sync.Add(EventIOIDs.ActiveGSMOperator, new EventIOParamsUInt("Active GSM Operator", null, ParamGroup.Permanent, 0, UInt32.MaxValue));
            // Both odometers pass Int32.MaxValue, 2147483647, as the upper number, not the
            // UInt32.MaxValue used by Active GSM Operator. Keep that difference in mind when
            // changing either line.
            _sync.Add(EventIOIDs.TripOdometer, new EventIOParamsUInt("Trip Odometer", "m", ParamGroup.Permanent, 0, Int32.MaxValue));
            _sync.Add(EventIOIDs.TotalOdometer, new EventIOParamsUInt("Total Odometer", "m", ParamGroup.Permanent, 0, Int32.MaxValue));
            // Digital inputs and outputs 1 to 3 each get their own descriptor, but all of them
            // refer to the shared GeneralValues table.
            _sync.Add(EventIOIDs.DigitalInput, new EventIOParamsValuesByte("Digital Input 1", ParamGroup.Permanent, GeneralValues));
            // The raw value is multiplied by 0.001 and shown in volts, so 5000 raw shows as
            // 5 V.
            _sync.Add(EventIOIDs.AnalogInput1, new EventIOParamsUShort("Analog Input 1", "V", ParamGroup.Permanent, 0.001));
            _sync.Add(EventIOIDs.DigitalOutput, new EventIOParamsValuesByte("Digital Output 1", ParamGroup.Permanent, GeneralValues));
            // The uint form also accepts the single-number pattern, here 0.001, that the ushort
            // voltage entries use.
            _sync.Add(EventIOIDs.FuelUsedGPS, new EventIOParamsUInt("Fuel Used GPS", "l", ParamGroup.Permanent, 0.001));
            // UInt16.MaxValue / 2 divides two ints, so the upper number is 32767, not 32767.5; the
            // trailing 0.01 follows it.
            _sync.Add(EventIOIDs.FuelRateGPS, new EventIOParamsUShort("Fuel Rate GPS", "l/100km", ParamGroup.Permanent, 0, UInt16.MaxValue / 2, 0.01));
            // The three axes use the signed 16-bit form with -8000 and +8000. The unary plus only
            // mirrors the minus sign and does not change the value.
            _sync.Add(EventIOIDs.AxisX, new EventIOParamsShort("Axis X", "mG", ParamGroup.Permanent, -8000, +8000));
            _sync.Add(EventIOIDs.AxisY, new EventIOParamsShort("Axis Y", "mG", ParamGroup.Permanent, -8000, +8000));
            _sync.Add(EventIOIDs.AxisZ, new EventIOParamsShort("Axis Z", "mG", ParamGroup.Permanent, -8000, +8000));
            // The ulong form takes no numbers after the group. ICCID1, the Dallas sensor IDs,
            // iButton, RFID, User ID and Authorized iButton all use it.
            _sync.Add(EventIOIDs.ICCID1, new EventIOParamsULong("ICCID1", null, ParamGroup.Permanent));
            _sync.Add(EventIOIDs.SDStatus, new EventIOParamsValuesByte("SD Status", ParamGroup.Permanent, GeneralPresentValues));
            _sync.Add(EventIOIDs.DigitalInput2, new EventIOParamsValuesByte("Digital Input 2", ParamGroup.Permanent, GeneralValues));
            _sync.Add(EventIOIDs.DigitalInput3, new EventIOParamsValuesByte("Digital Input 3", ParamGroup.Permanent, GeneralValues));
            _sync.Add(EventIOIDs.AnalogInput2, new EventIOParamsUShort("Analog Input 2", "V", ParamGroup.Permanent, 0.001));
            _sync.Add(EventIOIDs.DigitalOutput2, new EventIOParamsValuesByte("Digital Output 2", ParamGroup.Permanent, GeneralValues));
            // The four Dallas temperature entries pass the same method,
            // Converters.TryConvertToDallasTemperature, as a method group. C# turns it into a
            // delegate of whatever type EventIOConvertInt expects, and this class never calls it
            // itself.
            _sync.Add(EventIOIDs.DallasTemperature1, new EventIOConvertInt("Dallas Temperature 1", ParamGroup.Permanent, Converters.TryConvertToDallasTemperature));
            _sync.Add(EventIOIDs.DallasTemperature2, new EventIOConvertInt("Dallas Temperature 2", ParamGroup.Permanent, Converters.TryConvertToDallasTemperature));
            _sync.Add(EventIOIDs.DallasTemperature3, new EventIOConvertInt("Dallas Temperature 3", ParamGroup.Permanent, Converters.TryConvertToDallasTemperature));
            _sync.Add(EventIOIDs.DallasTemperature4, new EventIOConvertInt("Dallas Temperature 4", ParamGroup.Permanent, Converters.TryConvertToDallasTemperature));
            // The IDs of the four Dallas sensors are separate entries from their temperatures,
            // each under its own EventIOIDs key.
            _sync.Add(EventIOIDs.DallasTemperatureID1, new EventIOParamsULong("Dallas Temperature ID 1", null, ParamGroup.Permanent));
            _sync.Add(EventIOIDs.DallasTemperatureID2, new EventIOParamsULong("Dallas Temperature ID 2", null, ParamGroup.Permanent));
            _sync.Add(EventIOIDs.DallasTemperatureID3, new EventIOParamsULong("Dallas Temperature ID 3", null, ParamGroup.Permanent));
            _sync.Add(EventIOIDs.DallasTemperatureID4, new EventIOParamsULong("Dallas Temperature ID 4", null, ParamGroup.Permanent));
            _sync.Add(EventIOIDs.IButton, new EventIOParamsULong("iButton", null, ParamGroup.Permanent));
            _sync.Add(EventIOIDs.RFID, new EventIOParamsULong("RFID", null, ParamGroup.Permanent));
            // Each of the five LLS sensors has a fuel level entry and a temperature entry,
            // alternating. Fuel level uses the signed 16-bit form with -4 as the lower number and
            // Int16.MaxValue, 32767, as the upper.
            _sync.Add(EventIOIDs.LLS1FuelLevel, new EventIOParamsShort("LLS 1 Fuel Level", "kvants or ltr", ParamGroup.Permanent, -4, Int16.MaxValue));
            // SByte.MinValue and SByte.MaxValue are -128 and 127, the whole signed byte range. The
            // Escort temperatures further down pass no numbers at all.
            _sync.Add(EventIOIDs.LLS1Temperature, new EventIOParamsSByte("LLS 1 Temperature", "°C", ParamGroup.Permanent, SByte.MinValue, SByte.MaxValue));
            _sync.Add(EventIOIDs.LLS2FuelLevel, new EventIOParamsShort("LLS 2 Fuel Level", "kvants or ltr", ParamGroup.Permanent, -4, Int16.MaxValue));
            _sync.Add(EventIOIDs.LLS2Temperature, new EventIOParamsSByte("LLS 2 Temperature", "°C", ParamGroup.Permanent, SByte.MinValue, SByte.MaxValue));
            _sync.Add(EventIOIDs.LLS3FuelLevel, new EventIOParamsShort("LLS 3 Fuel Level", "kvants or ltr", ParamGroup.Permanent, -4, Int16.MaxValue));
            _sync.Add(EventIOIDs.LLS3Temperature, new EventIOParamsSByte("LLS 3 Temperature", "°C", ParamGroup.Permanent, SByte.MinValue, SByte.MaxValue));
            _sync.Add(EventIOIDs.LLS4FuelLevel, new EventIOParamsShort("LLS 4 Fuel Level", "kvants or ltr", ParamGroup.Permanent, -4, Int16.MaxValue));
            _sync.Add(EventIOIDs.LLS4Temperature, new EventIOParamsSByte("LLS 4 Temperature", "°C", ParamGroup.Permanent, SByte.MinValue, SByte.MaxValue));
            _sync.Add(EventIOIDs.LLS5FuelLevel, new EventIOParamsShort("LLS 5 Fuel Level", "kvants or ltr", ParamGroup.Permanent, -4, Int16.MaxValue));
            _sync.Add(EventIOIDs.LLS5Temperature, new EventIOParamsSByte("LLS 5 Temperature", "°C", ParamGroup.Permanent, SByte.MinValue, SByte.MaxValue));
            // Eco Score uses the single-number pattern, 0.01, like the voltage entries.
            _sync.Add(EventIOIDs.EcoScore, new EventIOParamsUShort("Eco Score", null, ParamGroup.Permanent, 0.01));
            // The byte form with 0 and 100 and unit "%".
            _sync.Add(EventIOIDs.BatteryLevel, new EventIOParamsByte("Battery Level", "%", ParamGroup.Permanent, 0, 100));
            _sync.Add(EventIOIDs.UserID, new EventIOParamsULong("User ID", null, ParamGroup.Permanent));
            // Keys 0 to 4 run without gaps, then jump to 99; raw values 5 to 98 have no text in
            // this table.
            _sync.Add(EventIOIDs.NetworkType, new EventIOParamsValuesByte("Network Type", ParamGroup.Permanent, new Dictionary<byte, string>()
            {
                { 0, "3G" },
                { 1, "GSM" },
                { 2, "4G" },
                { 3, "LTE CAT M1" },
                { 4, "LTE CAT NB1" },
                { 99, "Unknown" }
            }));
            _sync.Add(EventIOIDs.AuthorizedIButton, new EventIOParamsULong("Authorized iButton", null, ParamGroup.Permanent));
            // Both pulse counters pass the full uint range, 0 to 4294967295.
            _sync.Add(EventIOIDs.PulseCounterDin1, new EventIOParamsUInt("Pulse Counter Din1", null, ParamGroup.Permanent, 0, UInt32.MaxValue));
            _sync.Add(EventIOIDs.PulseCounterDin2, new EventIOParamsUInt("Pulse Counter Din2", null, ParamGroup.Permanent, 0, UInt32.MaxValue));
            // Five keys, 0 to 4, one per Bluetooth state.
            _sync.Add(EventIOIDs.BTStatus, new EventIOParamsValuesByte("BT Status", ParamGroup.Permanent, new Dictionary<byte, string>()
            {
                { 0, "BT is disabled" },
                { 1, "BT Enabled, not device connected" },
                { 2, "Device connected, BTv3 Only" },
                { 3, "Device connected, BLE only" },
                { 4, "Device connected, BLE + BT" }
            }));
            // Escort LLS entries come in groups of three per sensor, numbered 1 to 4. Each group
            // has a temperature with no numbers, a fuel level with no unit and no numbers, and a
            // battery voltage with a single 0.01.
            _sync.Add(EventIOIDs.EscortLLSTemperature1, new EventIOParamsSByte("Escort LLS Temperature #1", "°C", ParamGroup.Permanent));
            _sync.Add(EventIOIDs.EscortLLSFuelLevel1, new EventIOParamsUShort("Escort LLS Fuel level #1", null, ParamGroup.Permanent));
            _sync.Add(EventIOIDs.EscortLLSBatteryVoltage1, new EventIOParamsUShort("Escort LLS Battery Voltage #1", "V", ParamGroup.Permanent, 0.01));
            _sync.Add(EventIOIDs.EscortLLSTemperature2, new EventIOParamsSByte("Escort LLS Temperature #2", "°C", ParamGroup.Permanent));
            _sync.Add(EventIOIDs.EscortLLSFuelLevel2, new EventIOParamsUShort("Escort LLS Fuel level #2", null, ParamGroup.Permanent));
            _sync.Add(EventIOIDs.EscortLLSBatteryVoltage2, new EventIOParamsUShort("Escort LLS Battery Voltage #2", "V", ParamGroup.Permanent, 0.01));
            _sync.Add(EventIOIDs.EscortLLSTemperature3, new EventIOParamsSByte("Escort LLS Temperature #3", "°C", ParamGroup.Permanent));
            _sync.Add(EventIOIDs.EscortLLSFuelLevel3, new EventIOParamsUShort("Escort LLS Fuel level #3", null, ParamGroup.Permanent));
            _sync.Add(EventIOIDs.EscortLLSBatteryVoltage3, new EventIOParamsUShort("Escort LLS Battery Voltage #3", "V", ParamGroup.Permanent, 0.01));
            _sync.Add(EventIOIDs.EscortLLSTemperature4, new EventIOParamsSByte("Escort LLS Temperature #4", "°C", ParamGroup.Permanent));
            _sync.Add(EventIOIDs.EscortLLSFuelLevel4, new EventIOParamsUShort("Escort LLS Fuel level #4", null, ParamGroup.Permanent));
            _sync.Add(EventIOIDs.EscortLLSBatteryVoltage4, new EventIOParamsUShort("Escort LLS Battery Voltage #4", "V", ParamGroup.Permanent, 0.01));
            _sync.Add(EventIOIDs.InstantMovement, new EventIOParamsValuesByte("Instant Movement", ParamGroup.Permanent, GeneralPresentValues));
            // The signed 16-bit form with three numbers: -150, Int16.MaxValue and 0.1. Read as the
            // Analog Input 1 comment reads its factor, -150 raw would show as -15 mm.
            _sync.Add(EventIOIDs.UL202_02SensorFuelLevel, new EventIOParamsShort("UL202-02 Sensor Fuel level", "mm", ParamGroup.Permanent, -150, Int16.MaxValue, 0.1));
            // The byte form with no numbers after the group, unlike GSM Signal, which passes 0 and
            // 5.
            _sync.Add(EventIOIDs.UL202_02SensorStatus, new EventIOParamsByte("UL202-02 Sensor Status", null, ParamGroup.Permanent));
            _sync.Add(EventIOIDs.DigitalOutput3, new EventIOParamsValuesByte("Digital Output 3", ParamGroup.Permanent, GeneralValues));
            _sync.Add(EventIOIDs.GroundSense, new EventIOParamsValuesByte("Ground Sense", ParamGroup.Permanent, GeneralPresentValues));
            _sync.Add(EventIOIDs.UMTS_LTECellID, new EventIOParamsUInt("UMTS/LTE Cell ID", null, ParamGroup.Permanent, 0, UInt32.MaxValue));
            // Nine keys, 0 to 8; 0 is "None" and 1 to 8 are the B and T license types.
            _sync.Add(EventIOIDs.DriverCardLicenseType, new EventIOParamsValuesByte("Driver card license type", ParamGroup.Permanent, new Dictionary<byte, string>()
            {
              { 0, "None" },
              { 1, "B.1 license type" },
              { 2, "B.2 license type" },
              { 3, "B.3 license type" },
              { 4, "B.4 license type" },
              { 5, "T.1 license type" },
              { 6, "T.2 license type" },
              { 7, "T.3 license type" },
              { 8, "T.4 license type" }
            }));
            _sync.Add(EventIOIDs.DriverGender, new EventIOParamsValuesByte("Driver Gender", ParamGroup.Permanent, new Dictionary<byte, string>()
            {
              { 0, "None" },
              { 1, "Male" },
              { 2, "Female" }
            }));
            _sync.Add(EventIOIDs.DriverCardID, new EventIOParamsUInt("Driver Card ID", null, ParamGroup.Permanent, 0, UInt32.MaxValue));
            // Two separate IDs carry the issue year. This one is a byte with no numbers; the next
            // is a uint with the full 0 to UInt32.MaxValue range. Their names differ only by the
            // text in parentheses.
            _sync.Add(EventIOIDs.DriverCardIssueYear, new EventIOParamsByte("Driver Card Issue Year (from card as it is)", null, ParamGroup.Permanent));
            _sync.Add(EventIOIDs.DriverCardIssueYearD, new EventIOParamsUInt("Driver Card Issue Year", null, ParamGroup.Permanent, 0, UInt32.MaxValue));
            _sync.Add(EventIOIDs.DriverStatusEvent, new EventIOParamsValuesByte("Driver Status Event", ParamGroup.Permanent, new Dictionary<byte, string>()
            {
              { 0, "Registered" },
              { 1, "Deregistered" },
              { 2, "Swapping" }
            }));

            // Shared by all 50 geofence zone entries below. Auto Geofence builds its own two-key
            // table instead of reusing this one, so keys 2 and 3 exist only for the numbered
            // zones.
            Dictionary<byte, string> geofencesValues = new Dictionary<byte, string>()
            {
                { 0, "Target left zone" },
                { 1, "Target entered zone" },
                { 2, "Over speeding end" },
                { 3, "Over speeding start" }
            };

            // Zones 1 to 50 differ only in ID and name. Each is a separate Add, so each of the 50
            // IDs must be distinct.
            _sync.Add(EventIOIDs.GeofenceZone01, new EventIOParamsValuesByte("Geofence zone 1", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone02, new EventIOParamsValuesByte("Geofence zone 2", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone03, new EventIOParamsValuesByte("Geofence zone 3", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone04, new EventIOParamsValuesByte("Geofence zone 4", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone05, new EventIOParamsValuesByte("Geofence zone 5", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone06, new EventIOParamsValuesByte("Geofence zone 6", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone07, new EventIOParamsValuesByte("Geofence zone 7", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone08, new EventIOParamsValuesByte("Geofence zone 8", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone09, new EventIOParamsValuesByte("Geofence zone 9", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone10, new EventIOParamsValuesByte("Geofence zone 10", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone11, new EventIOParamsValuesByte("Geofence zone 11", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone12, new EventIOParamsValuesByte("Geofence zone 12", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone13, new EventIOParamsValuesByte("Geofence zone 13", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone14, new EventIOParamsValuesByte("Geofence zone 14", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone15, new EventIOParamsValuesByte("Geofence zone 15", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone16, new EventIOParamsValuesByte("Geofence zone 16", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone17, new EventIOParamsValuesByte("Geofence zone 17", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone18, new EventIOParamsValuesByte("Geofence zone 18", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone19, new EventIOParamsValuesByte("Geofence zone 19", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone20, new EventIOParamsValuesByte("Geofence zone 20", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone21, new EventIOParamsValuesByte("Geofence zone 21", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone22, new EventIOParamsValuesByte("Geofence zone 22", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone23, new EventIOParamsValuesByte("Geofence zone 23", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone24, new EventIOParamsValuesByte("Geofence zone 24", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone25, new EventIOParamsValuesByte("Geofence zone 25", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone26, new EventIOParamsValuesByte("Geofence zone 26", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone27, new EventIOParamsValuesByte("Geofence zone 27", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone28, new EventIOParamsValuesByte("Geofence zone 28", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone29, new EventIOParamsValuesByte("Geofence zone 29", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone30, new EventIOParamsValuesByte("Geofence zone 30", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone31, new EventIOParamsValuesByte("Geofence zone 31", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone32, new EventIOParamsValuesByte("Geofence zone 32", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone33, new EventIOParamsValuesByte("Geofence zone 33", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone34, new EventIOParamsValuesByte("Geofence zone 34", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone35, new EventIOParamsValuesByte("Geofence zone 35", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone36, new EventIOParamsValuesByte("Geofence zone 36", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone37, new EventIOParamsValuesByte("Geofence zone 37", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone38, new EventIOParamsValuesByte("Geofence zone 38", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone39, new EventIOParamsValuesByte("Geofence zone 39", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone40, new EventIOParamsValuesByte("Geofence zone 40", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone41, new EventIOParamsValuesByte("Geofence zone 41", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone42, new EventIOParamsValuesByte("Geofence zone 42", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone43, new EventIOParamsValuesByte("Geofence zone 43", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone44, new EventIOParamsValuesByte("Geofence zone 44", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone45, new EventIOParamsValuesByte("Geofence zone 45", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone46, new EventIOParamsValuesByte("Geofence zone 46", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone47, new EventIOParamsValuesByte("Geofence zone 47", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone48, new EventIOParamsValuesByte("Geofence zone 48", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone49, new EventIOParamsValuesByte("Geofence zone 49", ParamGroup.Eventual, geofencesValues));
            _sync.Add(EventIOIDs.GeofenceZone50, new EventIOParamsValuesByte("Geofence zone 50", ParamGroup.Eventual, geofencesValues));
            // Only keys 0 and 1 are present, with the same texts as the first two keys of
            // geofencesValues, but in a new dictionary.
            _sync.Add(EventIOIDs.AutoGeofence, new EventIOParamsValuesByte("Auto Geofence", ParamGroup.Eventual, new Dictionary<byte, string>()
            {
                    { 0, "Target left zone" },
                    { 1, "Target entered zone" }
            }));
            // Ten keys, 0 to 9: trip stop and start, then business, private and six custom
            // statuses.
            _sync.Add(EventIOIDs.Trip, new EventIOParamsValuesByte("Trip", ParamGroup.Eventual, new Dictionary<byte, string>()
            {
                { 0, "Trip stop" },
                { 1, "Trip start" },
                { 2, "Business Status" },
                { 3, "Private Status " },
                { 4, "Custom Status 1" },
                { 5, "Custom Status 2" },
                { 6, "Custom Status 3" },
                { 7, "Custom Status 4" },
                { 8, "Custom Status 5" },
                { 9, "Custom Status 6" }
            }));
            // The byte form with unit km/h and no numbers after the group.
            _sync.Add(EventIOIDs.OverSpeeding, new EventIOParamsByte("Over Speeding", "km/h", ParamGroup.Eventual));
            // Uses the ushort converter form with Converters.TryConvertsToAlcoInBlood passed as a
            // method group.
            _sync.Add(EventIOIDs.BloodAlcoholContent, new EventIOParamsConvertUShort("Blood alcohol content", ParamGroup.Eventual, Converters.TryConvertsToAlcoInBlood));
            _sync.Add(EventIOIDs.Idling, new EventIOParamsValuesByte("Idling", ParamGroup.Eventual, new Dictionary<byte, string>()
            {
              { 0, "Moving" },
              { 1, "Idling" }
            }));
            // Keys start at 1, so this table has no text for a raw 0.
            _sync.Add(EventIOIDs.GreenDrivingType, new EventIOParamsValuesByte("Green driving type", ParamGroup.Eventual, new Dictionary<byte, string>()
            {
              { 1, "Harsh acceleration" },
              { 2, "Harsh braking" },
              { 3, "Harsh cornering" }
            }));
            _sync.Add(EventIOIDs.Towing, new EventIOParamsValuesByte("Towing", ParamGroup.Eventual, new Dictionary<byte, string>()
            {
              { 0, "Steady " },
              { 1, "Towing" }
            }));
            _sync.Add(EventIOIDs.Unplug, new EventIOParamsValuesByte("Unplug", ParamGroup.Eventual, new Dictionary<byte, string>()
            {
              { 0, "Battery present" },
              { 1, "Battery unplugged" }
            }));
            // Nine keys, 0 to 8. Their texts combine the kind of crash trace with whether the
            // device is calibrated.
            _sync.Add(EventIOIDs.CrashDetection, new EventIOParamsValuesByte("Crash detection", ParamGroup.Eventual, new Dictionary<byte, string>()
            {
              { 0, "None" },
              { 1, "Real crash detected (device is calibrated)" },
              { 2, "Limited crash trace (device not calibrated)" },
              { 3, "Limited crash trace (device is calibrated) " },
              { 4, "Full crash trace (device not calibrated) " },
              { 5, "Full crash trace (device is calibrated)" },
              { 6, "Real crash detected (device not calibrated)" },
              { 7, "Fake crash detected (device calibrated, pothole)" },
              { 8, "Fake crash detected (device calibrated, speed" }
            }));
            // Three keys, 0 to 2, for the iButton connection states.
            _sync.Add(EventIOIDs.Immobilizer, new EventIOParamsValuesByte("Immobilizer", ParamGroup.Eventual, new Dictionary<byte, string>()
            {
              { 0, "iButton not connected" },
              { 1, "iButton connected (Immobilizer)" },
              { 2, "iButton connected (Authorized Driving) " }
            }));
            // The byte form with 0, byte.MaxValue and 0.01. Read as Analog Input 1's factor, the
            // top raw value 255 would show as 2.55.
            _sync.Add(EventIOIDs.GreenDrivingValue, new EventIOParamsByte("Green Driving Value", "***", ParamGroup.Eventual, 0, byte.MaxValue, 0.01));
            _sync.Add(EventIOIDs.Jamming, new EventIOParamsValuesByte("Jamming", ParamGroup.Eventual, new Dictionary<byte, string>()
            {
                { 0, "Jamming stop" },
                { 1, "Jamming start" }
            }));
            // The second ICCID uses the same ulong form as ICCID1 but is tagged Eventual.
            _sync.Add(EventIOIDs.ICCID2, new EventIOParamsULong("ICCID2", null, ParamGroup.Eventual));
            _sync.Add(EventIOIDs.GreenDrivingEventDuration, new EventIOParamsUShort("Green driving event duration", "ms", ParamGroup.Eventual, 0, ushort.MaxValue));
            // Two keys, 0 and 1.
            _sync.Add(EventIOIDs.Alarm, new EventIOParamsValuesByte("Alarm", ParamGroup.Eventual, new Dictionary<byte, string>()
            {
              { 0, "Reserved" },
              { 1, "Alarm event occured" }
            }));
            // EcoMaximum and EcoAverage share Converters.TryConvertToEcoMixedAxis through the
            // ulong converter form.
            _sync.Add(EventIOIDs.EcoMaximum, new EventIOConvertULong("EcoMaximum", ParamGroup.Eventual, Converters.TryConvertToEcoMixedAxis));
            _sync.Add(EventIOIDs.EcoAverage, new EventIOConvertULong("EcoAverage", ParamGroup.Eventual, Converters.TryConvertToEcoMixedAxis));
            // Like Green driving event duration, this uses the ushort form with 0 and
            // ushort.MaxValue, 65535, and unit ms.
            _sync.Add(EventIOIDs.EcoDuration, new EventIOParamsUShort("EcoDuration", "ms", ParamGroup.Eventual, 0, ushort.MaxValue));
            _sync.Add(EventIOIDs.DrivingState, new EventIOParamsValuesByte("Driving State", ParamGroup.Eventual, new Dictionary<byte, string>()
            {
              { 0, "Unknown" },
              { 1, "Ignition ON" },
              { 2, "Driving" },
              { 3, "Ignition OFF" }
            }));
            // The same full ushort range as the durations, but with no unit.
            _sync.Add(EventIOIDs.DrivingRecords, new EventIOParamsUShort("Driving Records", null, ParamGroup.Eventual, 0, ushort.MaxValue));
            _sync.Add(EventIOIDs.PrivateMode, new EventIOParamsValuesByte("Private mode", ParamGroup.Eventual, new Dictionary<byte, string>()
            {
              { 0, "Private mode off" },
              { 1, "Private mode on" }
            }));
            _sync.Add(EventIOIDs.CrashEventCounter, new EventIOParamsByte("Crash event counter", null, ParamGroup.Eventual));
            // The last entry reuses GeneralValues, so its Off/On texts are shared with the digital
            // inputs and outputs.
            _sync.Add(EventIOIDs.DIN2_AIN2SpecEvent, new EventIOParamsValuesByte("DIN2/AIN2 spec event", ParamGroup.Eventual, GeneralValues));
        }
    }
}

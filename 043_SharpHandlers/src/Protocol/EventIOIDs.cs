/*
 * Maps numeric IO element identifiers to names through a ushort-backed enum, so a raw identifier
 * read as a ushort can be cast straight to a member and a member cast back to its number. Values
 * are grouped by topic, not sorted by number, and no number is used by two members, so ToString on
 * a listed value gives a single name. A cast never checks membership: an unlisted number becomes
 * an unnamed value whose ToString is just its digits, so Enum.IsDefined is the way to test it.
 */
namespace Protocol {
    /// <summary>
    /// Idenifiers of events /IO ids/
    /// </summary>
    internal enum EventIOIDs : ushort {
        Ignition = 239,
        Movement = 240,
        DataMode = 80,
        GSMSignal = 21,
        SleepMode = 200,
        GNSSStatus = 69,
        GNSSPDOP = 181,
        GNSSHDOP = 182,
        ExternalVoltage = 66,
        Speed = 24,
        GSMCellID = 205,
        GSMAreaCode = 206,
        BatteryVoltage = 67,
        BatteryCurrent = 68,
        ActiveGSMOperator = 241,
        TripOdometer = 199,
        TotalOdometer = 16,
        DigitalInput = 1,
        AnalogInput1 = 9,
        DigitalOutput = 179,
        FuelUsedGPS = 12,
        FuelRateGPS = 13,
        AxisX = 17,
        AxisY = 18,
        AxisZ = 19,
        ICCID1 = 11,
        SDStatus = 10,
        /// <summary>
        /// NotPresent is 0, which is also default(EventIOIDs), so an uninitialised field and a zero
        /// read both land on this member.
        /// </summary>
        NotPresent = 0,
        DigitalInput2 = 2,
        DigitalInput3 = 3,

        // Analog Input 2
        AnalogInput2 = 6,
        DigitalOutput2 = 180,

        DallasTemperature1 = 72,
        DallasTemperature2 = 73,
        DallasTemperature3 = 74,
        DallasTemperature4 = 75,
        DallasTemperatureID1 = 76,
        DallasTemperatureID2 = 77,
        /// <summary>
        /// The temperature sensor ID numbers run 76, 77, 79, 71 rather than in order, with IButton
        /// taking 78 in the gap, so adding a sensor index to a base number does not give its ID.
        /// </summary>
        DallasTemperatureID3 = 79,
        DallasTemperatureID4 = 71,
        IButton = 78,
        RFID = 207,

        LLS1FuelLevel = 201,
        LLS1Temperature = 202,
        LLS2FuelLevel = 203,
        LLS2Temperature = 204,
        LLS3FuelLevel = 210,
        LLS3Temperature = 211,
        LLS4FuelLevel = 212,
        LLS4Temperature = 213,
        LLS5FuelLevel = 214,
        LLS5Temperature = 215,
        EcoScore = 15,
        
        BatteryLevel = 113,
        UserID = 238,
        NetworkType = 237,
        AuthorizedIButton = 8,

        PulseCounterDin1 = 4,
        PulseCounterDin2 = 5,
        /// <summary>
        /// 263 is one of several identifiers above 255, which a byte-backed enum could not hold;
        /// the ushort base allows values up to 65535.
        /// </summary>
        BTStatus = 263,

        BarcodeID = 264,
        
        EscortLLSTemperature1 = 269,
        EscortLLSFuelLevel1 = 270,
        EscortLLSBatteryVoltage1 = 271,

        EscortLLSTemperature2 = 272,
        EscortLLSFuelLevel2 = 273,
        EscortLLSBatteryVoltage2 = 274,

        EscortLLSTemperature3 = 275,
        EscortLLSFuelLevel3 = 276,
        EscortLLSBatteryVoltage3 = 277,

        EscortLLSTemperature4 = 278,
        EscortLLSFuelLevel4 = 279,
        EscortLLSBatteryVoltage4 = 280,
        InstantMovement = 303,

        // UL202-02 or FMB202 Sensor only
        UL202_02SensorFuelLevel = 327,

        UL202_02SensorStatus = 483, // io freq

        DigitalOutput3 = 380,
        GroundSense = 381,
        ISO6709Coordinates = 387,

        UMTS_LTECellID = 636,

        DriverName = 403,
        DriverCardLicenseType = 404,
        DriverGender = 405,
        DriverCardID = 406,
        DriverCardIssueYearD = 407,
        DriverCardIssueYear = 408,
        DriverStatusEvent = 409,


        /// <summary>
        /// Zone numbers do not follow from identifiers by arithmetic: zones 01 to 05 are 155 to
        /// 159, zones 06 to 10 drop back to 61 to 65, and zone 11 is 70, so converting between a
        /// zone number and its identifier needs an explicit table or switch.
        /// </summary>
        GeofenceZone01 = 155,
        GeofenceZone02 = 156,
        GeofenceZone03 = 157,
        GeofenceZone04 = 158,
        GeofenceZone05 = 159,
        GeofenceZone06 = 61,
        GeofenceZone07 = 62,
        GeofenceZone08 = 63,
        GeofenceZone09 = 64,
        GeofenceZone10 = 65,
        GeofenceZone11 = 70,
        GeofenceZone12 = 88,
        GeofenceZone13 = 91,
        GeofenceZone14 = 92,
        GeofenceZone15 = 93,
        GeofenceZone16 = 94,
        GeofenceZone17 = 95,
        GeofenceZone18 = 96,
        GeofenceZone19 = 97,
        GeofenceZone20 = 98,
        GeofenceZone21 = 99,
        GeofenceZone22 = 153,
        GeofenceZone23 = 154,
        GeofenceZone24 = 190,
        GeofenceZone25 = 191,
        GeofenceZone26 = 192,
        GeofenceZone27 = 193,
        GeofenceZone28 = 194,
        GeofenceZone29 = 195,
        GeofenceZone30 = 196,
        GeofenceZone31 = 197,
        GeofenceZone32 = 198,
        GeofenceZone33 = 208,
        GeofenceZone34 = 209,
        GeofenceZone35 = 216,
        GeofenceZone36 = 217,
        GeofenceZone37 = 218,
        GeofenceZone38 = 219,
        GeofenceZone39 = 220,
        GeofenceZone40 = 221,
        GeofenceZone41 = 222,
        GeofenceZone42 = 223,
        GeofenceZone43 = 224,
        GeofenceZone44 = 225,
        GeofenceZone45 = 226,
        GeofenceZone46 = 227,
        GeofenceZone47 = 228,
        GeofenceZone48 = 229,
        GeofenceZone49 = 230,
        GeofenceZone50 = 231,

        AutoGeofence = 175,

        Trip = 250,
        OverSpeeding = 255,
        CrashTraceData = 257,
        BloodAlcoholContent = 285,
        Idling = 251,
        GreenDrivingType = 253,
        Towing = 246,
        Unplug = 252,
        CrashDetection = 247,
        Immobilizer = 248,
        GreenDrivingValue = 254,
        Jamming = 249,
        ICCID2 = 14,
        GreenDrivingEventDuration = 243,
        Alarm = 236,
        EcoMaximum = 258,
        EcoAverage = 259,
        EcoDuration = 260,
        DrivingState = 283,
        DrivingRecords = 284,

        PrivateMode = 391,

        CrashEventCounter = 317,

        TripTraceEvent = 330,

        DIN2_AIN2SpecEvent = 244

    }
}

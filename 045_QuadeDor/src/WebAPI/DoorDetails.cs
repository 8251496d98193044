/*
 * Door record found in door list and event replies; Token and Name follow the Details rules.
 */
using Newtonsoft.Json;

namespace QuadeDor.WebAPI
{
    public class DoorDetails : Details
    {
        public string GroupName { get; set; }
        public string GroupToken { get; set; }
        public DoorState HardwareState { get; set; }
        public DoorHealth HealthStatus { get; set; }
        public int AntipassbackMasterToken { get; set; }
        public int AntipassbackMode { get; set; }
        /// <summary>
        /// The entrance and exit biometric devices are nested objects and stay null when the JSON
        /// lacks them.
        /// </summary>
        public BioDeviceDetails BiometricEntrance { get; set; }
        public BioDeviceDetails BiometricExit { get; set; }
        /// <summary>
        /// DeviceToken and the fields below it share their names with DoorSetRequest, except
        /// DoorType, EntranceToken and ExitToken.
        /// </summary>
        public int DeviceToken { get; set; }
        public bool DoorForcedAlarmEnabled { get; set; }
        public bool DoorLeftOpenAlarmEnabled { get; set; }
        public int DoorTime { get; set; }
        public int DoorType { get; set; }
        public int EntranceToken { get; set; }
        public int ExitToken { get; set; }
        public bool InvertedDirection { get; set; }
        public int PINTime { get; set; }
        public int TemplateToken { get; set; }
        public int UnknownCardsAlarm { get; set; }
    }
}

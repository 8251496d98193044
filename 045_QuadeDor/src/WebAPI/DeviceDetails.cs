/*
 * Device record used by both DeviceGetListResponse and EventGetListResponse; Token and Name come
 * from Details, so Token is written only when it is positive.
 */
using System;
using Newtonsoft.Json;

namespace QuadeDor.WebAPI
{
    public class DeviceDetails : Details
    {
        public int ModificationStatus { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// Held as a string, while the other tokens on this type are ints.
        /// </summary>
        public string GroupToken { get; set; }
        public DeviceState HardwareState { get; set; }
        public DeviceHealth HealthStatus { get; set; }
        public bool BatteryControlled { get; set; }
        public BatteryLevel BatteryLevel { get; set; }
        public int FirstFloor { get; set; }
        public int FloorCount { get; set; }
        public int FloorSelectionTimeout { get; set; }
        /// <summary>
        /// IsSlave485, ID485 and MasterToken, together with the floor fields above, share their
        /// names and types with DeviceSetRequest, so a record can be copied into a set request
        /// field by field.
        /// </summary>
        public int ID485 { get; set; }
        public bool IsNew { get; set; }
        public bool IsSlave485 { get; set; }
        public bool MainsPowerControlled { get; set; }
        public bool MainsPowerFailure { get; set; }
        public int MasterToken { get; set; }
        public string Serial { get; set; }
        public int SignalStrength { get; set; }
        public bool TamperAlarm { get; set; }
        public int TypeCode { get; set; }
        public string TypeName { get; set; }
        /// <summary>
        /// Data upload and firmware upload each have an active flag, a failure text and an int
        /// progress value.
        /// </summary>
        public bool UploadActive { get; set; }
        public string UploadFailure { get; set; }
        public bool UploadFirmwareActive { get; set; }
        public string UploadFirmwareFailure { get; set; }
        public int UploadFirmwareProgress { get; set; }
        public int UploadProgress { get; set; }
        public int Version { get; set; }
        public string VersionText { get; set; }
    }
}

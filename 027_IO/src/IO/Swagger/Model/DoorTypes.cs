using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines DoorTypes
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DoorTypes
    {
        /// <summary>
        /// Undefined Type
        /// </summary>
        [EnumMember(Value = "None")]
        None = 1,
        /// <summary>
        /// One Button as Door Open Mechanism
        /// </summary>
        [EnumMember(Value = "ButtonOnly")]
        ButtonOnly = 2,
        /// <summary>
        /// One Outside Reader as required for authorisation, One inside Button as Door Open Mechanism
        /// </summary>
        [EnumMember(Value = "OneReaderOneButton")]
        OneReaderOneButton = 3,
        /// <summary>
        /// Inside and Outside Reader as required for authorisation, no Button
        /// </summary>
        [EnumMember(Value = "TwoReader")]
        TwoReader = 4,
        /// <summary>
        /// Inside and Outside Reader as required for authorisation, Inside and Outside Buttone for Door Open
        /// </summary>
        [EnumMember(Value = "TwoReaderTwoButton")]
        TwoReaderTwoButton = 5,
        /// <summary>
        /// Four Reader
        /// </summary>
        [EnumMember(Value = "FourReader")]
        FourReader = 6,
        /// <summary>
        /// Turn Stile
        /// </summary>
        [EnumMember(Value = "TurnStile")]
        TurnStile = 7,
        /// <summary>
        /// Elevator
        /// </summary>
        [EnumMember(Value = "Elevator")]
        Elevator = 8,
        /// <summary>
        /// Logistic Depot
        /// </summary>
        [EnumMember(Value = "DepotController")]
        DepotController = 9,
        /// <summary>
        /// Parking Area
        /// </summary>
        [EnumMember(Value = "ParkingArea")]
        ParkingArea = 10,
        /// <summary>
        /// Online Locker
        /// </summary>
        [EnumMember(Value = "OnlineLocker")]
        OnlineLocker = 11,
        /// <summary>
        /// Terminal Door
        /// </summary>
        [EnumMember(Value = "TerminalDoor")]
        TerminalDoor = 12,
        /// <summary>
        /// Wireless Door
        /// </summary>
        [EnumMember(Value = "Wireless")]
        Wireless = 13
    }
}

// The web API's enums, with the members the driver names (codes and values are the ones the stand-in server uses).
using System;

namespace QuadeDor.WebAPI
{
    public enum DeviceCode { FAULT_CURRENT = 20, FAULT_BATTERY = 21 }

    public enum DoorCode { ACCESS_DENIED = 1, ACCESS_WRONG_TIME = 2, ACCESS_EXPIRED = 3, NOT_OPEN = 4 }

    public enum DeviceHealth { OK = 0, NOT_CONNECTED = 1, DEVICE_FAULT = 2, NOT_INITIALIZED = 3 }

    public enum BatteryLevel { BATTERY_NORM = 0, BATTERY_LOW = 1 }

    [Flags]
    public enum DeviceState { }

    public enum DoorHealth { OK = 0, NOT_CONNECTED = 1 }

    /// <summary>Each set flag is a door state of its own; none set is NORMAL.</summary>
    [Flags]
    public enum DoorState { OPEN = 1, FREE_PASSAGE = 2, BLOCK = 4 }

    public enum IdType { Card = 0 }

    public enum IdStatus { Valid = 0, Blocked = 1 }
}

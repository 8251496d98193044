/*
 * Each group is one bit, so OBD | BLE is 4 + 128 = 132.
 */
using System;

namespace Protocol {
    [Flags]
    internal enum ParamGroup {
        Permanent = 1 << 0,
        Eventual = 1 << 1,
        OBD = 1 << 2,
        OBD_OEM = 1 << 3,
        LVCAN200 = 1 << 4,
        ALLCAN300 = 1 << 5,
        CANCONTROL = 1 << 6,
        BLE = 1 << 7,
    }
}

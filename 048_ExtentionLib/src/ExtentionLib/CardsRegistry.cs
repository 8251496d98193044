/*
 * Keeps the card reader's settings as values under one writable key in the local-machine registry
 * hive. The constructor opens or creates that key once, and each property then reads or writes its
 * value directly, with no caching. The device id is stored as a 16-bit number widened to int, and
 * the two flags are stored as 1 or 0.
 */
using static BioSDK.Wrapper;
using Microsoft.Win32;
using System;

namespace ExtentionLib {
    class CardsRegistry {
        private static readonly String SUB_KEY = @"Software\Drarerex\Intellect\JalrofenCardReader";
        private static readonly String REG_LAST_USED_DEVICE_ID = "LastUsedDeviceId";
        private static readonly String REG_MAX_CODE_LENGTH = "MaxCodeLength";
        private static readonly String REG_BEGIN_READ_ON_OPEN = "BeginReadOnOpen";
        private static readonly String REG_CLOSE_ON_SUCCESS = "CloseOnSuccess";

        private readonly RegistryKey _subkey;

        internal CardsRegistry() {
            // Opens the key with write access, because every setter writes through this same
            // handle.
            _subkey = Registry.LocalMachine.OpenSubKey(SUB_KEY, true);
            if (_subkey == null) {
                _subkey = Registry.LocalMachine.CreateSubKey(SUB_KEY);
            }
        }

        internal DEVICE_ID LastUsedDeviceId {
            get {
                // When the value is missing, the boxed default DEVICE_ID.AUTO comes back and takes
                // the first branch. A stored DWORD comes back as int and takes the second.
                Object value = _subkey.GetValue(REG_LAST_USED_DEVICE_ID, DEVICE_ID.AUTO);
                if (value is DEVICE_ID) {
                    return (DEVICE_ID)value;
                } else {
                    // A stored number that is not one of the enum's defined values falls back to
                    // AUTO rather than reaching callers.
                    UInt16 intValue = (UInt16)(int)value;
                    return Enum.IsDefined(typeof(DEVICE_ID), intValue) ? (DEVICE_ID)intValue : DEVICE_ID.AUTO;
                }
            }
            set {
                _subkey.SetValue(REG_LAST_USED_DEVICE_ID, (int)(UInt16)value);
            }
        }

        internal int MaxCodeLength {
            get {
                // Defaults to 3 when the value has never been written.
                return (int)_subkey.GetValue(REG_MAX_CODE_LENGTH, 3);
            }
            set {
                _subkey.SetValue(REG_MAX_CODE_LENGTH, value);
            }
        }

        internal bool BeginReadOnOpen {
            get {
                // Only a stored 1 counts as true. A missing value reads as 0, so it is false.
                return ((int)_subkey.GetValue(REG_BEGIN_READ_ON_OPEN, 0)) == 1;
            }
            set {
                _subkey.SetValue(REG_BEGIN_READ_ON_OPEN, value ? 1 : 0);
            }
        }

        internal bool CloseOnSuccess {
            get {
                return ((int)_subkey.GetValue(REG_CLOSE_ON_SUCCESS, 0)) == 1;
            }
            set {
                _subkey.SetValue(REG_CLOSE_ON_SUCCESS, value ? 1 : 0);
            }
        }
    }
}

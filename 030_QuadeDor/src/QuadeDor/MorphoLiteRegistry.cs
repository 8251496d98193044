/*
 * Persists one integer per device, read as LastEventNum, in a value named by the device id plus
 * "offset" under a MorphoLite subkey of the ITV key in HKEY_LOCAL_MACHINE. The value is created as
 * 0 on first use. If creating the key throws, the getter returns -1 and the setter does nothing.
 */
namespace QuadeDor
{
    using System;
    using ITV.Misc;
    using Microsoft.Win32;
    internal class MorphoLiteRegistry
    {
        const string NAME = "MorphoLite";

        const string ID = "offset";

        string _idDevice;

        RegistryKey _morphoLiteKey;
        internal int LastEventNum
        {
            get
            {
                if (_morphoLiteKey != null)
                {
                    // SetValue with an int stores a DWORD, so the unboxing cast matches what the
                    // constructor and the setter write.
                    return (int)_morphoLiteKey.GetValue(_idDevice);
                }
                return -1;
            }
            set
            {
                if (_morphoLiteKey != null)
                {
                    _morphoLiteKey.SetValue(_idDevice, value);
                }
            }
        }

        internal MorphoLiteRegistry(string idDevice)
        {
            try
            {
                _morphoLiteKey = Registry.LocalMachine.CreateSubKey(ITVRegInfo.ITVRegKey + "\\" + NAME);
                _idDevice = idDevice + ID;
                if (_morphoLiteKey.GetValue(_idDevice) == null)
                {
                    _morphoLiteKey.SetValue(_idDevice, 0);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

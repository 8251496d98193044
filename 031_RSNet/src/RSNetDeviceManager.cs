/*
 * Static registry of open devices, keyed by native handle. InitDevice opens a device by index and
 * registers it, ExitDevice closes one and unregisters it, and ExitAllDevices clears the registry
 * and closes the rest.
 */
using System.Collections.Concurrent;

namespace RSNet
{
    public static class RSNetDeviceManager
    {
        private static ConcurrentDictionary<int, RSNetDevice> m_deviceCollection = new ConcurrentDictionary<int, RSNetDevice>();

        public static RSNetError InitSDK(ref int deviceCount)
        {
            return (RSNetError)RealScanNative.RS_InitSDK(out deviceCount);
        }

        public static RSNetError InitDevice(int deviceIndex, ref RSNetDevice device)
        {
            int handle;
            int result = RealScanNative.RS_InitDevice(deviceIndex, out handle);
            if (result == 0)
                m_deviceCollection[handle] = device = new RSNetDevice(handle);
            return (RSNetError)result;
        }

        public static RSNetError ExitDevice(RSNetDevice device)
        {
            RSNetDevice dummy = null;
            int result = RealScanNative.RS_ExitDevice(device.m_deviceHandle);
            // Removal and the -1 reset happen whatever the native result; TryRemove does nothing
            // if the handle is absent.
            m_deviceCollection.TryRemove(device.m_deviceHandle, out dummy);
            device.m_deviceHandle = -1;

            return (RSNetError)result;
        }

        public static RSNetError ExitAllDevices()
        {
            // Devices already handed out keep their handles, because only ExitDevice resets a
            // handle to -1.
            m_deviceCollection.Clear();
            return (RSNetError)RealScanNative.RS_ExitAllDevices();
        }
    }
}

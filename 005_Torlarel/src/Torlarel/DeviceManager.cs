using System;
using System.Collections.Generic;


namespace TorlaRel
{
    /// <summary>
    /// Данный класс обеспечивает инициализацию драйвера и возможность добавления устройства.
    /// Также можно искать все устройства.
    /// </summary>
    public class DeviceManager : IDisposable
    {
        /// <summary>
        /// Grant access to the internal library handle
        /// </summary>
        public IntPtr HLib
        {
            get { return _hLib; }
            // A public setter lets callers replace the handle; the manager then releases whichever
            // handle it holds last.
            set { _hLib = value; }
        }

        // Внутреннее представление handle на библиотеку.
        private IntPtr _hLib = IntPtr.Zero;

        /// <summary>
        /// Основной конструктор. Создает необходимые для работы экземпляры классов.
        /// </summary>
        public DeviceManager()
        {
            // One SDK instance is created per manager and released again in uninit.
            HLib = DeviceSDK.dsdk_create();
        }

        public uint AddDevice(DeviceSDK.DSDKTypes type, uint serial = 0) 
        {
            // Returns the SDK's device handle for the registered type; serial 0 is the default
            // when none is given.
            return DeviceSDK.dsdk_add_device(HLib, (int)type, serial);
        }

        /// <summary>
        /// Возвращает ошибку, которая была сгенерирована последней соло командой
        /// </summary>
        public int LastError { get; private set; }

        /// <summary>
        /// Осуществляет поиск устройств. Все найденные устройства попадут в список foundDevices
        /// </summary>
        /// <param name="foundDevices">список найденных устройств</param>
        /// <returns></returns>
        public bool Search(ref List<DeviceInfo> foundDevices)
        {
            List<DeviceSDK.DSDK_DEVICE> deviceList = new List<DeviceSDK.DSDK_DEVICE>();
            // The SDK fills a fresh list; the caller's list only gets items once the search
            // succeeds.
            LastError = DeviceSDK.dsdk_search_devices(HLib, ref deviceList);

            // On failure the caller's list is left untouched, and the code stays in LastError.
            if (LastError != (int)DeviceSDK.DSDKErrors.DSDK_ERROR_SUCCESS)
                return false;

            // Found devices are appended, so the caller must clear the list to avoid duplicates
            // between searches.
            foreach(DeviceSDK.DSDK_DEVICE dev in deviceList)
                foundDevices.Add(new DeviceInfo(dev));

            return true;
        }

        /// <summary>
        /// Определение типа конроллера для заданного hDevice.
        /// </summary>
        /// <param name="hdev"></param>
        /// <returns></returns>
        public DeviceSDK.DSDKTypes GetDeviceType(uint hdev)
        {
            // The SDK's raw int is cast to the enum without a range check.
            return (DeviceSDK.DSDKTypes)DeviceSDK.dsdk_get_type(HLib, hdev);
        }

        ~DeviceManager()
        {
            // The finalizer releases the SDK handle if Dispose was never called.
            uninit();
        }

        private void uninit()
        {
            Console.WriteLine(string.Format("DeviceManager uninit {0}", _hLib));
            // The zero check makes repeat calls harmless, so Dispose followed by finalization
            // releases only once.
            if (_hLib != IntPtr.Zero )
                DeviceSDK.dsdk_release(out _hLib);
            // Reset after release so that no later call passes a handle that has already been
            // freed.
            _hLib = IntPtr.Zero;
        }

        /// <summary>
        /// Работа с интерфейсом IDisposable.
        /// </summary>
        public void Dispose()
        {
            // The finalizer is not suppressed, so it still runs later and finds the handle already
            // zero.
            uninit();
        }

    }
}

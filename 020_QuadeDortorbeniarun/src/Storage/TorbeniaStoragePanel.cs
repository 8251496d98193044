/*
 * Keeps the devices of the panel at IpAddress, and through them their equipment, and hands out
 * IntellectIds for devices and equipment. Device adds and device-id lookups match on DeviceId,
 * while equipment adds and lookups find the parent device by its IntellectId, so a device must be
 * added before its equipment. Dispose disposes each device and then empties the list.
 */
using System;
using System.Collections.Generic;
using System.IO.Bacnet;
using System.Linq;
using QuadeDor.torbenia_run.Utils;

namespace QuadeDor.torbenia_run.Storage
{
    class TorbeniaStoragePanel: TorbeniaStorageBase, IDisposable
    {
        internal string IpAddress { get; private set; }

        private readonly List<TorbeniaStorageDevice> _deviceList;

        #region Конструкторы

        internal TorbeniaStoragePanel(string intellectId, string ipAddress)
            : base(intellectId)
        {
            IpAddress = ipAddress;
            _deviceList = new List<TorbeniaStorageDevice>();
        }

        #endregion Конструкторы

        #region Методы

        /// <summary>
        /// A DeviceId already present is ignored, keeping its first IntellectId.
        /// </summary>
        internal void AddDevice(string devIntellectId, string devDeviceId)
        {
            if (_deviceList.Any(d => d.DeviceId == devDeviceId))
            {
                return;
            }

            _deviceList.Add(new TorbeniaStorageDevice(devIntellectId, devDeviceId));
        }

        internal void AddEquipment(string devIntellectId, string equipIntellectId, BacnetObjectId equipObjectId)
        {
            // Equipment for a device not yet added is dropped after logging.
            var device = _deviceList.FirstOrDefault(d => d.IntellectId == devIntellectId);
            if (device != null)
            {
                device.AddEquipment(equipIntellectId, equipObjectId);
            }
            else
            {
                Log.Error("Cannot find a parent for the equipment: {0}", equipObjectId);    
            }
        }

        /// <summary>
        /// An unknown device gets the panel id, a dot and the device id: panel "5" and device
        /// "1001" give "5.1001". Nothing is stored.
        /// </summary>
        internal string GetIntellectIdForDevice(string devDeviceId)
        {
            var dev = _deviceList.FirstOrDefault(d => d.DeviceId == devDeviceId);
            if (dev == null)
            {
                return string.Format("{0}.{1}", IntellectId, devDeviceId);
            }

            return dev.IntellectId;
        }

        /// <summary>
        /// An unknown parent device is logged and gives an empty string, not null.
        /// </summary>
        internal string GetIntellectIdForEquip(string devIntellectId, BacnetObjectId equipObjectId)
        {
            var dev = _deviceList.FirstOrDefault(d => d.IntellectId == devIntellectId);
            if (dev != null)
            {
                return dev.GetIntellectIdForEqiup(equipObjectId);
            }

            Log.Error("Cannot find a device with id: {0}", devIntellectId);
            return string.Empty;
        }

        #endregion Методы

        #region IDisposable
        
        public void Dispose()
        {
            _deviceList.ForEach(d => d.Dispose());
            _deviceList.Clear();
        }

        #endregion IDisposable
    }
}

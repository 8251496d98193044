/*
 * Keeps, for one device, the equipment objects already given an IntellectId, and supplies the id
 * for a BACnet object. That id is the stored one if present, or else a new id from IdHelper based
 * on the stored equipment of the same converted type. Objects are compared by ObjectId.ToString()
 * throughout.
 */
using System;
using System.Collections.Generic;
using System.IO.Bacnet;
using System.Linq;
using QuadeDor.torbenia_run.Utils;

namespace QuadeDor.torbenia_run.Storage
{
    class TorbeniaStorageDevice: TorbeniaStorageBase, IDisposable
    {
        internal string DeviceId { get; private set; }
        private readonly List<TorbeniaStorageEquipment> _equipment;

        internal TorbeniaStorageDevice (string intellectId, string deviceId)
            : base(intellectId)
        {
            DeviceId = deviceId;
            _equipment = new List<TorbeniaStorageEquipment>();
        }

        #region Методы

        /// <summary>
        /// A repeated object id is ignored, so the first IntellectId stored for an object stays.
        /// </summary>
        internal void AddEquipment(string equipIntellectId, BacnetObjectId equipObjectId)
        {
            if (_equipment.Any(e => e.ObjectId.ToString() == equipObjectId.ToString()))
            {
                return;
            }

            _equipment.Add(new TorbeniaStorageEquipment(equipIntellectId, equipObjectId));
        }

        internal string GetIntellectIdForEqiup(BacnetObjectId equipObjectId)
        {
            var equip = _equipment.FirstOrDefault(e => e.ObjectId.ToString() == equipObjectId.ToString());
            if (equip == null)
            {
                return getFreeIntellectIdForEquip(equipObjectId);
            }

            return equip.IntellectId;
        }

        /// <summary>
        /// The new id is not stored here; a later AddEquipment call is what keeps it.
        /// </summary>
        private string getFreeIntellectIdForEquip(BacnetObjectId equipObjectId)
        {
            var equipIntellectType = TorbeniaToIntellectObjectConverter.GetIntellectObjectType(equipObjectId);
            var equip = _equipment.Where(e => e.IntellectType == equipIntellectType).Cast<TorbeniaStorageBase>().ToList();
            return IdHelper.GetNewId(IntellectId, equip);
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Only empties the list; the equipment class holds nothing to dispose.
        /// </summary>
        public void Dispose()
        {
            _equipment.Clear();
        }

        #endregion IDisposable
    }
}

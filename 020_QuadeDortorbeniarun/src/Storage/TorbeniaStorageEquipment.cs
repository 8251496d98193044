/*
 * Pairs a stored IntellectId with the BACnet object id it was given to.
 */
using System.IO.Bacnet;

namespace QuadeDor.torbenia_run.Storage
{
    class TorbeniaStorageEquipment : TorbeniaStorageBase
    {
        #region Свойства

        internal BacnetObjectId ObjectId { get; private set; }

        /// <summary>
        /// Computed on each read from ObjectId through the converter; null for object types outside
        /// its map.
        /// </summary>
        internal string IntellectType
        {
            get
            {
                return TorbeniaToIntellectObjectConverter.GetIntellectObjectType(ObjectId);
            }
        }

        #endregion Свойства

        #region Конструкторы

        internal TorbeniaStorageEquipment(string intellectId, BacnetObjectId objectId)
            : base(intellectId)
        {
            ObjectId = objectId;
        }

        #endregion Конструкторы
    }
}

/*
 * Keeps an in-memory copy of each association table in front of a database-backed store. Reads
 * (GetAll and the Find methods) are answered from memory alone. Each write goes to memory first,
 * then to the database, and the two results are compared; if they differ, SynchronizationException
 * is thrown. CreateTable creates the table on both sides and then copies every row the database
 * already holds into memory, while Open, Close and CreateDataBase reach only the database side.
 * Tables with one device id and with two device ids each have their own set of methods following
 * this same pattern.
 */
using System;

using CSharpRunUtils.AssociationStorage.DataBase;
using CSharpRunUtils.AssociationStorage.DataBase.Types;
using CSharpRunUtils.AssociationStorage.Memory;

namespace CSharpRunUtils.AssociationStorage.DataBaseWithCache
{
    class DataBaseWithCacheAssociationStorage : IDataBaseAssociationStorage
    {
        /// <summary>
        /// Cache that serves all reads; it is filled by CreateTable and SetAll and changed by every
        /// write below.
        /// </summary>
        private MemoryAssociationStorage _memoryAssociationStorage;
        /// <summary>
        /// Persistent side; the only method here that reads from it is CreateTable, when it loads
        /// existing rows.
        /// </summary>
        private DataBaseAssociationStorage _dataBaseAssociationStorage;

        public DataBaseWithCacheAssociationStorage() : base()
        {
            _memoryAssociationStorage = new MemoryAssociationStorage();
            _dataBaseAssociationStorage = new DataBaseAssociationStorage();
        }

        #region IDataBaseAssociationStorage Members

        public void CreateDataBase(string fileName)
        {
            _dataBaseAssociationStorage.CreateDataBase(fileName);
        }

        public void Open()
        {
            _dataBaseAssociationStorage.Open();
        }

        public void Close()
        {
            _dataBaseAssociationStorage.Close();
        }

        /// <summary>
        /// Order matters: the memory table must exist before SetAll fills it, and the database
        /// table must exist before GetAll reads from it.
        /// </summary>
        public void CreateTable<TIntellect, TDevice>(string name, IADBType<TIntellect> intellectIdType, IADBType<TDevice> deviceIdType)
        {
            _memoryAssociationStorage.Create<TIntellect, TDevice>(name);
            _dataBaseAssociationStorage.CreateTable<TIntellect, TDevice>(name, intellectIdType, deviceIdType);
            
            // Loads the rows already stored under this name so the cache starts out holding the
            // same rows as the database.
            AssociationCollection<TIntellect, TDevice> associationCollection =
                _dataBaseAssociationStorage.GetAll<TIntellect, TDevice>(name);

            _memoryAssociationStorage.SetAll<TIntellect, TDevice>(name, associationCollection);
        }

        public void CreateTable<TIntellect, TDevice1, TDevice2>(string name, IADBType<TIntellect> intellectIdType, IADBType<TDevice1> deviceIdType1, IADBType<TDevice2> deviceIdType2)
        {
            _memoryAssociationStorage.Create<TIntellect, TDevice1, TDevice2>(name);
            _dataBaseAssociationStorage.CreateTable<TIntellect, TDevice1, TDevice2>(name, intellectIdType, deviceIdType1, deviceIdType2);

            AssociationCollection<TIntellect, TDevice1, TDevice2> associationCollection =
                _dataBaseAssociationStorage.GetAll<TIntellect, TDevice1, TDevice2>(name);

            _memoryAssociationStorage.SetAll<TIntellect, TDevice1, TDevice2>(name, associationCollection);
        }

        /// <summary>
        /// Replaces the whole collection on both sides; no results are compared here.
        /// </summary>
        public void SetAll<TIntellect, TDevice>(string name, AssociationCollection<TIntellect, TDevice> associationCollection)
        {
            _memoryAssociationStorage.SetAll<TIntellect, TDevice>(name, associationCollection);
            _dataBaseAssociationStorage.SetAll<TIntellect, TDevice>(name, associationCollection);
        }

        public AssociationCollection<TIntellect, TDevice> GetAll<TIntellect, TDevice>(string name)
        {
            // Served from the cache alone; the database is not read.
            return _memoryAssociationStorage.GetAll<TIntellect, TDevice>(name);
        }

        public bool Add<TIntellect, TDevice>(string name, Association<TIntellect, TDevice> association)
        {
            // Memory is changed before the database, so if the database call throws, or the
            // results differ, the cache has already been changed.
            bool memoryResult = _memoryAssociationStorage.Add<TIntellect, TDevice>(name, association);
            bool dataBaseResult = _dataBaseAssociationStorage.Add<TIntellect, TDevice>(name, association);

            // For example, if memory returns true but the database returns false, the stores
            // disagree and the call throws instead of returning.
            if (memoryResult != dataBaseResult)
            {
                throw new SynchronizationException();
            }

            return memoryResult;
        }

        public Association<TIntellect, TDevice> Update<TIntellect, TDevice>(string name, Association<TIntellect, TDevice> association)
        {
            // Both stores return an Association, and the two must match under the equals helper
            // below, where two nulls also count as a match.
            Association<TIntellect, TDevice> memoryResult = _memoryAssociationStorage.Update<TIntellect, TDevice>(name, association);
            Association<TIntellect, TDevice> dataBaseResult = _dataBaseAssociationStorage.Update<TIntellect, TDevice>(name, association);

            if (!equals<TIntellect, TDevice>(memoryResult, dataBaseResult))
            {
                throw new SynchronizationException();
            }

            return memoryResult;
        }

        public Association<TIntellect, TDevice> RemoveByIntelelctId<TIntellect, TDevice>(string name, TIntellect intellectId)
        {
            // Each store returns what it removed; a null from one and an association from the
            // other counts as a mismatch.
            Association<TIntellect, TDevice> memoryResult = _memoryAssociationStorage.RemoveByIntelelctId<TIntellect, TDevice>(name, intellectId);
            Association<TIntellect, TDevice> dataBaseResult = _dataBaseAssociationStorage.RemoveByIntelelctId<TIntellect, TDevice>(name, intellectId);

            if (!equals<TIntellect, TDevice>(memoryResult, dataBaseResult))
            {
                throw new SynchronizationException();
            }

            return memoryResult;
        }

        public Association<TIntellect, TDevice> RemoveByDeviceId<TIntellect, TDevice>(string name, TDevice deviceId)
        {
            Association<TIntellect, TDevice> memoryResult = _memoryAssociationStorage.RemoveByDeviceId<TIntellect, TDevice>(name, deviceId);
            Association<TIntellect, TDevice> dataBaseResult = _dataBaseAssociationStorage.RemoveByDeviceId<TIntellect, TDevice>(name, deviceId);

            if (!equals<TIntellect, TDevice>(memoryResult, dataBaseResult))
            {
                throw new SynchronizationException();
            }

            return memoryResult;
        }

        /// <summary>
        /// Lookups use memory only.
        /// </summary>
        public Association<TIntellect, TDevice> FindByIntellectId<TIntellect, TDevice>(string name, TIntellect intellectId)
        {
            return _memoryAssociationStorage.FindByIntellectId<TIntellect, TDevice>(name, intellectId);
        }

        public Association<TIntellect, TDevice> FindByDeviceId<TIntellect, TDevice>(string name, TDevice deviceId)
        {
            return _memoryAssociationStorage.FindByDeviceId<TIntellect, TDevice>(name, deviceId);
        }

        /// <summary>
        /// SetAll for tables with two device ids: memory first, then the database, with no
        /// comparison.
        /// </summary>
        public void SetAll<TIntellect, TDevice1, TDevice2>(string name, AssociationCollection<TIntellect, TDevice1, TDevice2> associationCollection)
        {
            _memoryAssociationStorage.SetAll<TIntellect, TDevice1, TDevice2>(name, associationCollection);
            _dataBaseAssociationStorage.SetAll<TIntellect, TDevice1, TDevice2>(name, associationCollection);
        }

        public AssociationCollection<TIntellect, TDevice1, TDevice2> GetAll<TIntellect, TDevice1, TDevice2>(string name)
        {
            return _memoryAssociationStorage.GetAll<TIntellect, TDevice1, TDevice2>(name);
        }

        /// <summary>
        /// Same add-and-compare steps as the Add for tables with one device id.
        /// </summary>
        public bool Add<TIntellect, TDevice1, TDevice2>(string name, Association<TIntellect, TDevice1, TDevice2> association)
        {
            bool memoryResult = _memoryAssociationStorage.Add<TIntellect, TDevice1, TDevice2>(name, association);
            bool dataBaseResult = _dataBaseAssociationStorage.Add<TIntellect, TDevice1, TDevice2>(name, association);

            if (memoryResult != dataBaseResult)
            {
                throw new SynchronizationException();
            }

            return memoryResult;
        }

        public Association<TIntellect, TDevice1, TDevice2> Update<TIntellect, TDevice1, TDevice2>(string name, Association<TIntellect, TDevice1, TDevice2> association)
        {
            Association<TIntellect, TDevice1, TDevice2> memoryResult = _memoryAssociationStorage.Update<TIntellect, TDevice1, TDevice2>(name, association);
            Association<TIntellect, TDevice1, TDevice2> dataBaseResult = _dataBaseAssociationStorage.Update<TIntellect, TDevice1, TDevice2>(name, association);

            if (!equals<TIntellect, TDevice1, TDevice2>(memoryResult, dataBaseResult))
            {
                throw new SynchronizationException();
            }

            return memoryResult;
        }

        public Association<TIntellect, TDevice1, TDevice2> RemoveByIntelelctId<TIntellect, TDevice1, TDevice2>(string name, TIntellect intellectId)
        {
            Association<TIntellect, TDevice1, TDevice2> memoryResult = _memoryAssociationStorage.RemoveByIntelelctId<TIntellect, TDevice1, TDevice2>(name, intellectId);
            Association<TIntellect, TDevice1, TDevice2> dataBaseResult = _dataBaseAssociationStorage.RemoveByIntelelctId<TIntellect, TDevice1, TDevice2>(name, intellectId);

            if (!equals<TIntellect, TDevice1, TDevice2>(memoryResult, dataBaseResult))
            {
                throw new SynchronizationException();
            }

            return memoryResult;
        }

        /// <summary>
        /// Removes by the first device id; RemoveByDeviceId2 below differs only in which id and
        /// store methods it uses.
        /// </summary>
        public Association<TIntellect, TDevice1, TDevice2> RemoveByDeviceId1<TIntellect, TDevice1, TDevice2>(string name, TDevice1 deviceId1)
        {
            Association<TIntellect, TDevice1, TDevice2> memoryResult = _memoryAssociationStorage.RemoveByDeviceId1<TIntellect, TDevice1, TDevice2>(name, deviceId1);
            Association<TIntellect, TDevice1, TDevice2> dataBaseResult = _dataBaseAssociationStorage.RemoveByDeviceId1<TIntellect, TDevice1, TDevice2>(name, deviceId1);

            if (!equals<TIntellect, TDevice1, TDevice2>(memoryResult, dataBaseResult))
            {
                throw new SynchronizationException();
            }

            return memoryResult;
        }

        public Association<TIntellect, TDevice1, TDevice2> RemoveByDeviceId2<TIntellect, TDevice1, TDevice2>(string name, TDevice2 deviceId2)
        {
            Association<TIntellect, TDevice1, TDevice2> memoryResult = _memoryAssociationStorage.RemoveByDeviceId2<TIntellect, TDevice1, TDevice2>(name, deviceId2);
            Association<TIntellect, TDevice1, TDevice2> dataBaseResult = _dataBaseAssociationStorage.RemoveByDeviceId2<TIntellect, TDevice1, TDevice2>(name, deviceId2);

            if (!equals<TIntellect, TDevice1, TDevice2>(memoryResult, dataBaseResult))
            {
                throw new SynchronizationException();
            }

            return memoryResult;
        }

        public Association<TIntellect, TDevice1, TDevice2> FindByIntellectId<TIntellect, TDevice1, TDevice2>(string name, TIntellect intellectId)
        {
            return _memoryAssociationStorage.FindByIntellectId<TIntellect, TDevice1, TDevice2>(name, intellectId);
        }

        public Association<TIntellect, TDevice1, TDevice2> FindByDeviceId1<TIntellect, TDevice1, TDevice2>(string name, TDevice1 deviceId1)
        {
            return _memoryAssociationStorage.FindByDeviceId1<TIntellect, TDevice1, TDevice2>(name, deviceId1);
        }

        public Association<TIntellect, TDevice1, TDevice2> FindByDeviceId2<TIntellect, TDevice1, TDevice2>(string name, TDevice2 deviceId2)
        {
            return _memoryAssociationStorage.FindByDeviceId2<TIntellect, TDevice1, TDevice2>(name, deviceId2);
        }

        #endregion

        /// <summary>
        /// The same reference, or two nulls, counts as equal. Otherwise a null memory result is
        /// unequal, and a non-null one defers to its Equals with the database result; memory null
        /// with a database row gives false.
        /// </summary>
        private bool equals<TIntellect, TDevice>(Association<TIntellect, TDevice> memoryAssociation,
                                                 Association<TIntellect, TDevice> dataBaseAssociation)
        {
            return ((memoryAssociation == dataBaseAssociation) || ((memoryAssociation != null) &&
                   memoryAssociation.Equals(dataBaseAssociation)));
        }

        /// <summary>
        /// Same rule as the overload above, applied to associations with two device ids.
        /// </summary>
        private bool equals<TIntellect, TDevice1, TDevice2>(Association<TIntellect, TDevice1, TDevice2> memoryAssociation,
                                                            Association<TIntellect, TDevice1, TDevice2> dataBaseAssociation)
        {
            return ((memoryAssociation == dataBaseAssociation) || ((memoryAssociation != null) &&
                   memoryAssociation.Equals(dataBaseAssociation)));
        }
    }

    /// <summary>
    /// Raised when memory and the database return different results for the same write; both stores
    /// have already been called when it is thrown.
    /// </summary>
    class SynchronizationException : Exception
    {
        public SynchronizationException()
            : base("Error synchronizing between memory and data base.")
        {
        }
    }
}

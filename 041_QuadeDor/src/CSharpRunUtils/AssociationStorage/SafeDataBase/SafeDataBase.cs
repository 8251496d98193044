/*
 * Wraps another IDataBaseAssociationStorage so that its calls run while holding one monitor lock,
 * and exceptions from the wrapped storage go to the Error event instead of the caller. Almost
 * every operation goes through execute, which takes the lock, calls the inner storage and reports
 * any exception. For methods with a result it then returns a fallback: an empty collection for
 * GetAll, false for Add and null for the rest. Open and Close work differently: Open takes the
 * lock and keeps it after success, and Close releases it. Between the two, the opening thread
 * holds the storage and other threads block in execute until Close.
 */
using System;
using CSharpRunUtils.AssociationStorage.DataBase;
using CSharpRunUtils.AssociationStorage.DataBase.Types;

namespace CSharpRunUtils.AssociationStorage.SafeDataBase
{
    internal class SafeDataBaseAssociationStorage : IDataBaseAssociationStorage
    {
        /// <summary>
        /// The inner storage that receives every call; it is assigned once, in the constructor.
        /// </summary>
        private IDataBaseAssociationStorage _dataBaseAssociationStorage;
        /// <summary>
        /// A private lock object that only this class uses; because Monitor is re-entrant, the
        /// thread that called Open can still run operations through execute while it holds the
        /// lock.
        /// </summary>
        private object _lock;

        // Events

        internal event EventHandler<SafeDataBaseAssociationStorageErrorEventArgs> Error;

        // Constructors

        public SafeDataBaseAssociationStorage(IDataBaseAssociationStorage dataBaseAssociationStorage)
        {
            if (dataBaseAssociationStorage == null)
            {
                throw new ArgumentNullException(nameof(dataBaseAssociationStorage));
            }

            _dataBaseAssociationStorage = dataBaseAssociationStorage;
            _lock = new object();
        }

        // IDataBaseAssociationStorage Members

        public void CreateDataBase(string fileName)
        {
            execute(() => _dataBaseAssociationStorage.CreateDataBase(fileName));
        }

        public void Open()
        {
            // After a successful Open the lock stays held, and only Close releases it, which must
            // happen on the same thread because Monitor.Exit requires the owning thread.
            System.Threading.Monitor.Enter(_lock);

            try
            {
                _dataBaseAssociationStorage.Open();
            }
            catch (Exception exception)
            {
                // A failed Open releases the lock before reporting, so nothing stays held and no
                // Close is needed; the exception is sent to Error, not thrown.
                System.Threading.Monitor.Exit(_lock);
                onError(exception);
            }
        }

        public void Close()
        {
            try
            {
                // The release comes after the inner Close finishes. If the inner Close throws,
                // Exit still runs and the exception goes to Error.
                try
                {
                    _dataBaseAssociationStorage.Close();
                }
                finally
                {
                    // If Close runs on a thread that does not hold the lock, Monitor.Exit throws
                    // SynchronizationLockException, and the outer catch sends that to Error as
                    // well.
                    System.Threading.Monitor.Exit(_lock);
                }
            }
            catch (Exception exception)
            {
                onError(exception);
            }
        }

        public void CreateTable<TIntellect, TDevice>(string name, IADBType<TIntellect> intellectIdType, IADBType<TDevice> deviceIdType)
        {
            execute(() => _dataBaseAssociationStorage.CreateTable<TIntellect, TDevice>(name, intellectIdType, deviceIdType));
        }

        public void CreateTable<TIntellect, TDevice1, TDevice2>(string name, IADBType<TIntellect> intellectIdType, IADBType<TDevice1> deviceIdType1, IADBType<TDevice2> deviceIdType2)
        {
            execute(() => _dataBaseAssociationStorage.CreateTable<TIntellect, TDevice1, TDevice2>(name, intellectIdType, deviceIdType1, deviceIdType2));
        }

        // IAssociationStorage Members

        public void SetAll<TIntellect, TDevice>(string name, AssociationCollection<TIntellect, TDevice> associationCollection)
        {
            execute(() => _dataBaseAssociationStorage.SetAll(name, associationCollection));
        }

        public AssociationCollection<TIntellect, TDevice> GetAll<TIntellect, TDevice>(string name)
        {
            // When the inner call throws, the caller gets a new empty collection, so an error and
            // an empty table can only be told apart through Error.
            return execute(() => _dataBaseAssociationStorage.GetAll<TIntellect, TDevice>(name), new AssociationCollection<TIntellect, TDevice>());
        }

        public bool Add<TIntellect, TDevice>(string name, Association<TIntellect, TDevice> association)
        {
            // On error the result is false, the same value the inner Add may return for a refused
            // insert.
            return execute(() => _dataBaseAssociationStorage.Add(name, association), false);
        }

        public Association<TIntellect, TDevice> Update<TIntellect, TDevice>(string name, Association<TIntellect, TDevice> association)
        {
            // Null is the fallback for every Association-returning method, so a null result can
            // mean either no match from the inner storage or a reported error.
            return execute(() => _dataBaseAssociationStorage.Update(name, association), null);
        }

        public Association<TIntellect, TDevice> RemoveByIntelelctId<TIntellect, TDevice>(string name, TIntellect intellectId)
        {
            return execute(() => _dataBaseAssociationStorage.RemoveByIntelelctId<TIntellect, TDevice>(name, intellectId), null);
        }

        public Association<TIntellect, TDevice> RemoveByDeviceId<TIntellect, TDevice>(string name, TDevice deviceId)
        {
            return execute(() => _dataBaseAssociationStorage.RemoveByDeviceId<TIntellect, TDevice>(name, deviceId), null);
        }

        public Association<TIntellect, TDevice> FindByIntellectId<TIntellect, TDevice>(string name, TIntellect intellectId)
        {
            return execute(() => _dataBaseAssociationStorage.FindByIntellectId<TIntellect, TDevice>(name, intellectId), null);
        }

        public Association<TIntellect, TDevice> FindByDeviceId<TIntellect, TDevice>(string name, TDevice deviceId)
        {
            return execute(() => _dataBaseAssociationStorage.FindByDeviceId<TIntellect, TDevice>(name, deviceId), null);
        }

        public void SetAll<TIntellect, TDevice1, TDevice2>(string name, AssociationCollection<TIntellect, TDevice1, TDevice2> associationCollection)
        {
            execute(() => _dataBaseAssociationStorage.SetAll(name, associationCollection));
        }

        public AssociationCollection<TIntellect, TDevice1, TDevice2> GetAll<TIntellect, TDevice1, TDevice2>(string name)
        {
            return execute(() => _dataBaseAssociationStorage.GetAll<TIntellect, TDevice1, TDevice2>(name), new AssociationCollection<TIntellect, TDevice1, TDevice2>());
        }

        public bool Add<TIntellect, TDevice1, TDevice2>(string name, Association<TIntellect, TDevice1, TDevice2> association)
        {
            return execute(() => _dataBaseAssociationStorage.Add(name, association), false);
        }

        public Association<TIntellect, TDevice1, TDevice2> Update<TIntellect, TDevice1, TDevice2>(string name, Association<TIntellect, TDevice1, TDevice2> association)
        {
            return execute(() => _dataBaseAssociationStorage.Update(name, association), null);
        }

        public Association<TIntellect, TDevice1, TDevice2> RemoveByIntelelctId<TIntellect, TDevice1, TDevice2>(string name, TIntellect intellectId)
        {
            return execute(() => _dataBaseAssociationStorage.RemoveByIntelelctId<TIntellect, TDevice1, TDevice2>(name, intellectId), null);
        }

        public Association<TIntellect, TDevice1, TDevice2> RemoveByDeviceId1<TIntellect, TDevice1, TDevice2>(string name, TDevice1 deviceId1)
        {
            return execute(() => _dataBaseAssociationStorage.RemoveByDeviceId1<TIntellect, TDevice1, TDevice2>(name, deviceId1), null);
        }

        public Association<TIntellect, TDevice1, TDevice2> RemoveByDeviceId2<TIntellect, TDevice1, TDevice2>(string name, TDevice2 deviceId2)
        {
            return execute(() => _dataBaseAssociationStorage.RemoveByDeviceId2<TIntellect, TDevice1, TDevice2>(name, deviceId2), null);
        }

        public Association<TIntellect, TDevice1, TDevice2> FindByIntellectId<TIntellect, TDevice1, TDevice2>(string name, TIntellect intellectId)
        {
            return execute(() => _dataBaseAssociationStorage.FindByIntellectId<TIntellect, TDevice1, TDevice2>(name, intellectId), null);
        }

        public Association<TIntellect, TDevice1, TDevice2> FindByDeviceId1<TIntellect, TDevice1, TDevice2>(string name, TDevice1 deviceId1)
        {
            return execute(() => _dataBaseAssociationStorage.FindByDeviceId1<TIntellect, TDevice1, TDevice2>(name, deviceId1), null);
        }

        public Association<TIntellect, TDevice1, TDevice2> FindByDeviceId2<TIntellect, TDevice1, TDevice2>(string name, TDevice2 deviceId2)
        {
            return execute(() => _dataBaseAssociationStorage.FindByDeviceId2<TIntellect, TDevice1, TDevice2>(name, deviceId2), null);
        }

        // Private Methods

        private void execute(Action action)
        {
            // Enter comes before try so that the finally block only exits a lock that this call
            // actually entered.
            System.Threading.Monitor.Enter(_lock);

            try
            {
                action();
            }
            catch (Exception exception)
            {
                // The exception is not rethrown; after the Error handlers run, finally releases
                // the lock and the call returns normally.
                onError(exception);
            }
            finally
            {
                System.Threading.Monitor.Exit(_lock);
            }
        }

        private T execute<T>(Func<T> func, T defaultValue)
        {
            System.Threading.Monitor.Enter(_lock);

            try
            {
                // The value is produced inside try, and finally still releases the lock before the
                // caller receives it.
                return func();
            }
            catch (Exception exception)
            {
				onError(exception);

                // The fallback is returned only after a caught exception has been reported.
                return defaultValue;
            }
            finally
            {
                System.Threading.Monitor.Exit(_lock);
            }
        }

        private void onError(Exception exception)
        {
            // The delegate is copied to a local first, so a handler removed between the check and
            // the call cannot make the invocation hit null; with no subscriber the exception is
            // dropped. Handlers run while the lock is held when called from execute, but not on
            // Open's failure path, which exits first.
            var error = Error;
            if (error != null)
            {
				error(this,
					  new SafeDataBaseAssociationStorageErrorEventArgs(exception));
            }
        }
	}

	/// <summary>
	/// Carries the exception caught from the wrapped storage to Error subscribers; the property is
	/// set only by the constructor.
	/// </summary>
	internal class SafeDataBaseAssociationStorageErrorEventArgs : EventArgs
	{
		// Public Properties

		internal Exception Exception { get; private set; }

		// Constructors

		public SafeDataBaseAssociationStorageErrorEventArgs(Exception exception)
		{
			Exception = exception;
		}		
	}
}

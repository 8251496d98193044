/*
 * Persists the four association tables in a database file through a SafeDataBaseAssociationStorage
 * wrapped around a DataBaseWithCacheAssociationStorage, and hands that wrapper to the base class.
 * CreateDataBase creates the file and its tables and returns with the storage closed. Open and
 * Close act on the same instance.
 */
using CSharpRunUtils.AssociationStorage;
using CSharpRunUtils.AssociationStorage.DataBase.Types;
using CSharpRunUtils.AssociationStorage.DataBaseWithCache;
using CSharpRunUtils.AssociationStorage.SafeDataBase;
using System;

namespace QuadeDor.zalrifen_run.Utils.AssociationStorage
{
	internal sealed class SupremaDataBaseAssociationStorage: SupremaAbstractAssociationStorage
	{
		private SafeDataBaseAssociationStorage _associationStorage;

		protected override IAssociationStorage AssociationStorage { get { return _associationStorage; } }

		/// <summary>
		/// The event has no backing field: handlers are attached to and detached from the wrapped
		/// storage's Error event.
		/// </summary>
		internal event EventHandler<SafeDataBaseAssociationStorageErrorEventArgs> Error
		{
			add { _associationStorage.Error += value; }
			remove { _associationStorage.Error -= value; }
		}

		public SupremaDataBaseAssociationStorage()
		{
			_associationStorage = new SafeDataBaseAssociationStorage(new DataBaseWithCacheAssociationStorage());
		}

		public void CreateDataBase(string fileName)
		{
			_associationStorage.CreateDataBase(fileName);

			// The tables are created between this Open and the Close at the end, so the method
			// leaves the storage closed even though it opened it.
			_associationStorage.Open();

			// Table names and type pairs must match the generic arguments the base class uses for
			// each name.
			_associationStorage.CreateTable<int, uint>(TIME_ZONE, ADBType.TimeZone(), ADBType.UInt());
			_associationStorage.CreateTable<int, uint>(ACCESS_LEVEL, ADBType.AccessLevel(), ADBType.UInt());
			_associationStorage.CreateTable<string, uint>(LOCK_UNLOCK_ZONE, ADBType.String(40), ADBType.UInt());
			_associationStorage.CreateTable<string, string>(PERSON, ADBType.Person(), ADBType.String(32));

			_associationStorage.Close();
		}

		public void Open()
		{
			_associationStorage.Open();
		}

		public void Close()
		{
			_associationStorage.Close();
		}
	}
}

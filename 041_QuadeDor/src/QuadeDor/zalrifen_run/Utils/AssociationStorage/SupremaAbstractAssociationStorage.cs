/*
 * Maps Intellect-side identifiers to Suprema device identifiers in four named tables: time zones,
 * access levels, scheduled lock/unlock zones and persons. Each public method forwards to the
 * IAssociationStorage a subclass supplies, passing the matching table-name constant and a fixed
 * pair of generic arguments. Time zones and access levels use <int, uint>, lock/unlock zones
 * <string, uint> and persons <string, string>. Subclasses create their tables under these same
 * names, so a name or type pair changed here must change there too.
 */
using CSharpRunUtils.AssociationStorage;

namespace QuadeDor.zalrifen_run.Utils.AssociationStorage
{
	internal abstract class SupremaAbstractAssociationStorage: ISupremaAssociationStorage
	{
		/// <summary>
		/// Table names shared with the subclasses, which create their tables under these exact
		/// strings before the methods below address them.
		/// </summary>
		protected const string TIME_ZONE = "TIME_ZONE";
		protected const string ACCESS_LEVEL = "ACCESS_LEVEL";
		protected const string LOCK_UNLOCK_ZONE = "LOCK_UNLOCK_ZONE";
		protected const string PERSON = "PERSON"; // [Intellect user key] -> [Suprema user id]

		/// <summary>
		/// Read afresh on every call below, so a subclass must return its storage instance from
		/// construction onward or each method fails with a null reference.
		/// </summary>
		protected abstract IAssociationStorage AssociationStorage { get; }

		/// <summary>
		/// The whole collection goes to the storage under TIME_ZONE in one call; the &lt;int,
		/// uint&gt; pair must match the pair the table was created with.
		/// </summary>
		public void SetAllTimeZones(AssociationCollection<int, uint> timeZoneCollection)
		{
			AssociationStorage.SetAll<int, uint>(TIME_ZONE, timeZoneCollection);
		}

		public AssociationCollection<int, uint> GetAllTimeZones()
		{
			return AssociationStorage.GetAll<int, uint>(TIME_ZONE);
		}

		/// <summary>
		/// The bool is the storage's own result, returned unchanged.
		/// </summary>
		public bool AddTimeZone(Association<int, uint> timeZoneAssociation)
		{
			return AssociationStorage.Add<int, uint>(TIME_ZONE, timeZoneAssociation);
		}

		public Association<int, uint> UpdateTimeZone(Association<int, uint> timeZoneAssociation)
		{
			return AssociationStorage.Update<int, uint>(TIME_ZONE, timeZoneAssociation);
		}

		/// <summary>
		/// Removal is keyed only by the Intellect id; this class has no removal by device id, so a
		/// caller holding only a device id looks it up with FindTimeZoneByDeviceId first.
		/// </summary>
		public Association<int, uint> RemoveTimeZone(int intellectId)
		{
			return AssociationStorage.RemoveByIntelelctId<int, uint>(TIME_ZONE, intellectId);
		}

		public Association<int, uint> FindTimeZoneByDeviceId(uint deviceId)
		{
			return AssociationStorage.FindByDeviceId<int, uint>(TIME_ZONE, deviceId);
		}

		public Association<int, uint> FindTimeZoneByIntellectId(int intellectId)
		{
			return AssociationStorage.FindByIntellectId<int, uint>(TIME_ZONE, intellectId);
		}

		//*******************************************************************************************************************

		public void SetAllAccessLevels(AssociationCollection<int, uint> accessLevelCollection)
		{
			AssociationStorage.SetAll<int, uint>(ACCESS_LEVEL, accessLevelCollection);
		}

		public AssociationCollection<int, uint> GetAllAccessLevels()
		{
			return AssociationStorage.GetAll<int, uint>(ACCESS_LEVEL);
		}

		/// <summary>
		/// Lock/unlock zones use a string Intellect id instead of an int, so every method for this
		/// table switches to &lt;string, uint&gt; under LOCK_UNLOCK_ZONE.
		/// </summary>
		public bool AddScheduleLockUnlockZone(Association<string, uint> scheduledLockUnlockZoneAssociation)
		{
			return AssociationStorage.Add<string, uint>(LOCK_UNLOCK_ZONE, scheduledLockUnlockZoneAssociation);
		}

		public Association<string, uint> UpdateScheduleLockUnlockZone(Association<string, uint> scheduledLockUnlockZoneAssociation)
		{
			return AssociationStorage.Update<string, uint>(LOCK_UNLOCK_ZONE, scheduledLockUnlockZoneAssociation);
		}

		public Association<string, uint> RemoveScheduleLockUnlockZone(string intellectId)
		{
			return AssociationStorage.RemoveByIntelelctId<string, uint>(LOCK_UNLOCK_ZONE, intellectId);
		}

		public Association<string, uint> FindScheduleLockUnlockZoneByDeviceId(uint deviceId)
		{
			return AssociationStorage.FindByDeviceId<string, uint>(LOCK_UNLOCK_ZONE, deviceId);
		}

		public Association<string, uint> FindScheduleLockUnlockZoneByIntellectId(string intellectId)
		{
			return AssociationStorage.FindByIntellectId<string, uint>(LOCK_UNLOCK_ZONE, intellectId);
		}

		public AssociationCollection<string, uint> GetAllScheduleLockUnlockZones()
		{
			return AssociationStorage.GetAll<string, uint>(LOCK_UNLOCK_ZONE);
		}

		public void SetAllScheduleLockUnlockZones(AssociationCollection<string, uint> collection)
		{
			AssociationStorage.SetAll<string, uint>(LOCK_UNLOCK_ZONE, collection);
		}

		/// <summary>
		/// The access-level methods continue here after the lock/unlock zone block, still under
		/// ACCESS_LEVEL with &lt;int, uint&gt;.
		/// </summary>
		public bool AddAccessLevel(Association<int, uint> accessLevelAssociation)
		{
			return AssociationStorage.Add<int, uint>(ACCESS_LEVEL, accessLevelAssociation);
		}

		public Association<int, uint> UpdateAccessLevel(Association<int, uint> accessLevelAssociation)
		{
			return AssociationStorage.Update<int, uint>(ACCESS_LEVEL, accessLevelAssociation);
		}

		public Association<int, uint> RemoveAccessLevel(int intellectId)
		{
			return AssociationStorage.RemoveByIntelelctId<int, uint>(ACCESS_LEVEL, intellectId);
		}

		public Association<int, uint> FindAccessLevelByDeviceId(uint deviceId)
		{
			return AssociationStorage.FindByDeviceId<int, uint>(ACCESS_LEVEL, deviceId);
		}

		public Association<int, uint> FindAccessLevelByIntellectId(int intellectId)
		{
			return AssociationStorage.FindByIntellectId<int, uint>(ACCESS_LEVEL, intellectId);
		}

		//*******************************************************************************************************************

		public void SetAllPersons(AssociationCollection<string, string> personCollection)
		{
			// Person associations are the only ones whose device side is a string, so this table
			// and all its methods use <string, string>.
			AssociationStorage.SetAll<string, string>(PERSON, personCollection);
		}

		public AssociationCollection<string, string> GetAllPersons()
		{
			return AssociationStorage.GetAll<string, string>(PERSON);
		}

		public bool AddPerson(Association<string, string> personAssociation)
		{
			return AssociationStorage.Add<string, string>(PERSON, personAssociation);
		}

		public Association<string, string> UpdatePerson(Association<string, string> personAssociation)
		{
			return AssociationStorage.Update<string, string>(PERSON, personAssociation);
		}

		public Association<string, string> RemovePerson(string intellectId)
		{
			return AssociationStorage.RemoveByIntelelctId<string, string>(PERSON, intellectId);
		}

		/// <summary>
		/// Unlike the other tables, the device id taken here is a string rather than a uint.
		/// </summary>
		public Association<string, string> FindPersonByDeviceId(string deviceId)
		{
			return AssociationStorage.FindByDeviceId<string, string>(PERSON, deviceId);
		}

		public Association<string, string> FindPersonByIntellectId(string intellectId)
		{
			return AssociationStorage.FindByIntellectId<string, string>(PERSON, intellectId);
		}
	}
}

/*
 * Declares storage for four kinds of id pairings, each linking an intellect id (first type
 * argument) to a device id (second). Time zones and access levels pair int with uint, schedule
 * lock/unlock zones pair string with uint, and persons pair string with string. Every kind gets
 * the same seven operations: replace or read the whole collection, add, update, remove by
 * intellect id, and look up by either id.
 */
using CSharpRunUtils.AssociationStorage;

namespace QuadeDor.zalrifen_run.Utils.AssociationStorage
{
    internal interface ISupremaAssociationStorage
    {
        void SetAllTimeZones(AssociationCollection<int, uint> timeZoneCollection);
        AssociationCollection<int, uint> GetAllTimeZones();
        /// <summary>
        /// Add reports its outcome as a bool, while Update and Remove return an Association. What
        /// comes back when nothing matches is left to the implementation.
        /// </summary>
        bool AddTimeZone(Association<int, uint> timeZoneAssociation);
        Association<int, uint> UpdateTimeZone(Association<int, uint> timeZoneAssociation);
        Association<int, uint> RemoveTimeZone(int intellectId);
        Association<int, uint> FindTimeZoneByDeviceId(uint deviceId);
        Association<int, uint> FindTimeZoneByIntellectId(int intellectId);

        void SetAllAccessLevels(AssociationCollection<int, uint> accessLevelCollection);
        AssociationCollection<int, uint> GetAllAccessLevels();
        bool AddAccessLevel(Association<int, uint> accessLevelAssociation);
        Association<int, uint> UpdateAccessLevel(Association<int, uint> accessLevelAssociation);
        Association<int, uint> RemoveAccessLevel(int intellectId);
        Association<int, uint> FindAccessLevelByDeviceId(uint deviceId);
        Association<int, uint> FindAccessLevelByIntellectId(int intellectId);

        void SetAllScheduleLockUnlockZones(AssociationCollection<string, uint> accessLevelCollection);
        AssociationCollection<string, uint> GetAllScheduleLockUnlockZones();
        bool AddScheduleLockUnlockZone(Association<string, uint> accessLevelAssociation);
        Association<string, uint> UpdateScheduleLockUnlockZone(Association<string, uint> accessLevelAssociation);
        Association<string, uint> RemoveScheduleLockUnlockZone(string intellectId);
        Association<string, uint> FindScheduleLockUnlockZoneByDeviceId(uint deviceId);
        Association<string, uint> FindScheduleLockUnlockZoneByIntellectId(string intellectId);

        /// <summary>
        /// Persons are the only kind whose device id is a string, so FindPersonByDeviceId takes a
        /// string rather than a uint.
        /// </summary>
        void SetAllPersons(AssociationCollection<string, string> personCollection);
        AssociationCollection<string, string> GetAllPersons();
        bool AddPerson(Association<string, string> personAssociation);
        Association<string, string> UpdatePerson(Association<string, string> personAssociation);
        Association<string, string> RemovePerson(string intellectId);
        Association<string, string> FindPersonByDeviceId(string deviceId);
        Association<string, string> FindPersonByIntellectId(string intellectId);
    }
}

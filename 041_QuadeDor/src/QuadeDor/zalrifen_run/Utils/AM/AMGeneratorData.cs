/*
 * Builds device-side records for the access controller from the parsed Intellect configuration:
 * schedules from time zones, access levels with groups, scheduled lock/unlock zones, users,
 * holiday groups and an operator list. GenerateAll makes a full pass in a fixed order and feeds
 * every new pair of Intellect id and device id into one in-memory association storage. That
 * storage is handed to each later conversion. The single-item and Add/Delete methods work against
 * a storage the caller supplies, take the lowest free device id and leave that storage unchanged.
 * Each item is first checked by AMValidator or the user filter; rejected items are skipped or
 * yield null.
 */
using BS2Net;
using QuadeDor.zalrifen_run.IntellectObjects;
using QuadeDor.zalrifen_run.Utils.AssociationStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using CSharpRunUtils.AssociationStorage;
using SharpUtils;

namespace QuadeDor.zalrifen_run.Utils.AM
{
    internal class AMGeneratorData
    {
        /// <summary>
        /// These are the first device ids handed out in a full pass, and the lowest-free-id scans
        /// below start from the same values. Lock/unlock zones start at 1 and the others at 2.
        /// </summary>
        private const UInt32 SCHEDULE_START_ID = 2;
        private const UInt32 ACCESS_GROUP_START_ID = 2;
        private const UInt32 LOCK_UNLOCK_ZONE_START_ID = 1;
        private const UInt32 USER_START_ID = 2;

        /// <summary>
        /// Returns every collection through out parameters. Order matters: time zones are converted
        /// and stored first, then the Always level and the parsed levels, then lock/unlock zones,
        /// then users. Each converter therefore receives a storage that already holds the
        /// associations of every earlier stage. The storage built here is local and dropped on
        /// return, so only the result lists carry the id pairs out.
        /// </summary>
        public static void GenerateAll(HostIntellectObject host, IUserFilter userFilter, Support userDataOptions, BS2Net.BS2Support support, out BS2NetHolidayGroup[] holidayGroups, out List<AMGenerateResult<Int32, UInt32, BS2NetSchedule>> timeZoneList, out List<AMGenerateResult<Int32, UInt32, Tuple<BS2NetAccessLevel, BS2NetAccessGroup>>>  accessLevelList, out List<AMGenerateResult<String, UInt32, BS2NetScheduledLockUnlockZone>> scheduledLockUnlockZones, out List<AMGenerateResult<String, String, BS2NetUserFaceExBlob>> userList)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }



            if (userFilter == null)
            {
                throw new ArgumentNullException("userFilter");
            }

            // Doors are taken from the host's children and lock/unlock zones from the root's
            // children. Both lists drive the validators and converters below.
            List<DoorIntellectObject> doorList = host.FindAllChildren<DoorIntellectObject>(false);
            List<LockUnlockZone> lockUnlockZones = host.Root.FindAllChildren<LockUnlockZone>(false);

            // Holiday groups depend only on the parsed holiday dates, not on doors or
            // associations.
            holidayGroups = AMGeneratorData.GenerateHolidayGroups(SharpUtils.SprParser.Get().IntellectHolidays);

            timeZoneList = new List<AMGenerateResult<Int32, UInt32, BS2NetSchedule>>();
            accessLevelList = new List<AMGenerateResult<Int32, UInt32, Tuple<BS2NetAccessLevel, BS2NetAccessGroup>>>();
            scheduledLockUnlockZones = new List<AMGenerateResult<String, UInt32, BS2NetScheduledLockUnlockZone>>();
            userList = new List<AMGenerateResult<String, String, BS2NetUserFaceExBlob>>();

            SupremaMemoryAssociationStorage associationStorage = new SupremaMemoryAssociationStorage();

            {
                const string ALWAYS_ACCESS_LEVEL_NAME = "Always";
                // Level ids count up from 2 across the parsed levels only. The Always level takes
                // whatever group id its converter chooses.
                UInt32 lastNewLevelId = AMGeneratorData.ACCESS_GROUP_START_ID;

                {
                    // Schedule ids are consecutive among accepted time zones only. With three
                    // accepted zones they become 2, 3 and 4, and a rejected zone would consume no
                    // id.
                    UInt32 lastNewScheduleId = AMGeneratorData.SCHEDULE_START_ID;

                    foreach (SharpUtils.Timezone timeZone in SharpUtils.SprParser.Get().IntellectTimeZones.Values)
                    {
                        if (AMValidator.IsValidTimeZone(timeZone, doorList))
                        {
                            string name = AMGeneratorName.Generate(timeZone);
                            BS2NetSchedule schedule = AMConverter.ConvertTimeZone(lastNewScheduleId, name, timeZone);
                            // The result association carries the display name, while the copy put
                            // into storage holds only the id pair.
                            timeZoneList.Add(AMGenerateResult.Create(Association.Create(timeZone.Number, schedule.Id, name), schedule));

                            associationStorage.AddTimeZone(Association.Create(timeZone.Number, schedule.Id));

                            ++lastNewScheduleId;
                        }
                    }
                }

                // The Always level is registered under Intellect id -1 before the parsed levels,
                // so it is already in the storage when they are converted.
                Tuple<BS2NetAccessLevel, BS2NetAccessGroup> alwaysAccessLevel = AMConverter.ConvertAlwaysAccessLevel(ALWAYS_ACCESS_LEVEL_NAME, doorList, associationStorage);
                accessLevelList.Add(AMGenerateResult.Create(Association.Create(-1, alwaysAccessLevel.Item2.Id, ALWAYS_ACCESS_LEVEL_NAME), alwaysAccessLevel));
                associationStorage.AddAccessLevel(Association.Create(-1, alwaysAccessLevel.Item2.Id));

                // Every parsed level is converted here without an AMValidator check, unlike in
                // GenerateAccessLevel. A level whose access points match no listed door still gets
                // a group id.
                foreach (SharpUtils.Level agent in SharpUtils.SprParser.Get().IntellectLevels.Values)
                {
                    string name = AMGeneratorName.Generate(agent);
                    Tuple<BS2NetAccessLevel, BS2NetAccessGroup> accessLevel = AMConverter.ConvertAccessLevel(lastNewLevelId, name, agent, doorList, associationStorage);
                    accessLevelList.Add(AMGenerateResult.Create(Association.Create(agent.Number, accessLevel.Item2.Id, name), accessLevel));

                    associationStorage.AddAccessLevel(Association.Create(agent.Number, accessLevel.Item2.Id));

                    ++lastNewLevelId;
                }
            }

            {
                // Lock/unlock zone ids start at 1 and, like schedules, advance only for zones that
                // pass validation, meaning zones that reference at least one door in doorList.
                UInt32 lastNewLockUnlockZoneId = AMGeneratorData.LOCK_UNLOCK_ZONE_START_ID;

                foreach (LockUnlockZone lockUnlockZone in lockUnlockZones)
                {
                    if (AMValidator.IsValidLockUnlockZone(lockUnlockZone, doorList))
                    {
                        string name = AMGeneratorName.Generate(lockUnlockZone);
                        // The association and the storage key use the ZoneId the converter set,
                        // with the zone's CoreId on the Intellect side.
                        BS2NetScheduledLockUnlockZone scheduledLockUnlockZone = AMConverter.ConvertScheduledLockUnlockZone(lastNewLockUnlockZoneId, lockUnlockZone, doorList, associationStorage);
                        scheduledLockUnlockZones.Add(AMGenerateResult.Create(Association.Create(lockUnlockZone.CoreId, scheduledLockUnlockZone.ZoneId, name), scheduledLockUnlockZone));
                        associationStorage.AddScheduleLockUnlockZone(Association.Create(lockUnlockZone.CoreId, scheduledLockUnlockZone.ZoneId));
                        ++lastNewLockUnlockZoneId;
                    }
                }
            }

            {
                // Users come last, so their converter sees time zones, levels and zones in the
                // storage. Each accepted user is added to the storage as well.
                foreach (SharpUtils.User user in SharpUtils.SprParser.Get().IntellectUsers.Values)
                {
                    if (AMValidator.IsValidUser(user, userFilter, doorList))
                    {
                        // The device user id comes from AMGeneratorId. The association, however,
                        // uses the UserId that the converter set on the device user.
                        string userDeviceId = AMGeneratorId.User(user);
                        string name = AMGeneratorName.Generate(user);
                        BS2NetUserFaceExBlob deviceUser = AMConverter.ConvertUser(userDeviceId, user, userDataOptions, support, doorList, associationStorage);
                        userList.Add(AMGenerateResult.Create(Association.Create(user.Id, deviceUser.User.UserId, name), deviceUser));
                        associationStorage.AddPerson(Association.Create(user.Id, deviceUser.User.UserId));
                    }
                }
            }
        }

        /// <summary>
        /// Builds one holiday group per BS2NetHolidayRecurrence value, each from the same list of
        /// holiday dates.
        /// </summary>
        public static BS2NetHolidayGroup[] GenerateHolidayGroups(List<DateTime> holidays)
        {
            return Enum.GetValues(typeof(BS2NetHolidayRecurrence)).Cast<BS2NetHolidayRecurrence>()
                .Select(r => AMConverter.ConvertHolidayGroup(r, holidays)).ToArray();
        }

        /// <summary>
        /// Converts a single time zone using the lowest free schedule id in the storage. The
        /// storage is not updated, so two calls in a row without storing the first result pick the
        /// same id.
        /// </summary>
        public static AMGenerateResult<Int32, UInt32, BS2NetSchedule> GenerateTimeZone(SharpUtils.Timezone timeZone, List<DoorIntellectObject> doorIntellectObjectList, ISupremaAssociationStorage associationStorage)
        {
            return AMGeneratorData.GenerateTimeZone(AMGeneratorData.generateScheduleId(associationStorage), timeZone, doorIntellectObjectList, associationStorage);
        }

        /// <summary>
        /// Checks the arguments and the time zone, then converts it with the given id. Returns null
        /// when validation rejects the zone, and does not add the result to the storage.
        /// </summary>
        public static AMGenerateResult<Int32, UInt32, BS2NetSchedule> GenerateTimeZone(UInt32 id, SharpUtils.Timezone timeZone, List<DoorIntellectObject> doorIntellectObjectList, ISupremaAssociationStorage associationStorage)
        {
            if (timeZone == null)
            {
                throw new ArgumentNullException("timeZone");
            }

            if (doorIntellectObjectList == null)
            {
                throw new ArgumentNullException("doorIntellectObjectList");
            }

            if (associationStorage == null)
            {
                throw new ArgumentNullException("associationStorage");
            }

            if (!AMValidator.IsValidTimeZone(timeZone, doorIntellectObjectList))
            {
                return null;
            }

            string name = AMGeneratorName.Generate(timeZone);
            BS2NetSchedule schedule = AMConverter.ConvertTimeZone(id, name, timeZone);
            return AMGenerateResult.Create(Association.Create(timeZone.Number, schedule.Id, name), schedule);
        }

        /// <summary>
        /// Follows the same pattern as GenerateTimeZone: it takes the lowest free access group id,
        /// then calls the id-taking overload, and the storage is left unchanged.
        /// </summary>
        public static AMGenerateResult<Int32, UInt32, Tuple<BS2NetAccessLevel, BS2NetAccessGroup>> GenerateAccessLevel(SharpUtils.Level accessLevel, List<DoorIntellectObject> doorIntellectObjectList, ISupremaAssociationStorage associationStorage)
        {
            return AMGeneratorData.GenerateAccessLevel(AMGeneratorData.generateAccessGroupId(associationStorage), accessLevel, doorIntellectObjectList, associationStorage);
        }

        public static AMGenerateResult<Int32, UInt32, Tuple<BS2NetAccessLevel, BS2NetAccessGroup>> GenerateAccessLevel(UInt32 id, SharpUtils.Level accessLevel, List<DoorIntellectObject> doorIntellectObjectList, ISupremaAssociationStorage associationStorage)
        {
            if (accessLevel == null)
            {
                throw new ArgumentNullException("accessLevel");
            }

            if (doorIntellectObjectList == null)
            {
                throw new ArgumentNullException("doorIntellectObjectList");
            }

            if (associationStorage == null)
            {
                throw new ArgumentNullException("associationStorage");
            }

            // The level is rejected, and null returned, when none of its access points matches a
            // door in the list by core type and id.
            if (!AMValidator.IsValidAccessLevel(accessLevel, doorIntellectObjectList))
            {
                return null;
            }

            string name = AMGeneratorName.Generate(accessLevel);
            Tuple<BS2NetAccessLevel, BS2NetAccessGroup> accessGroup = AMConverter.ConvertAccessLevel(id, name, accessLevel, doorIntellectObjectList, associationStorage);
            return AMGenerateResult.Create(Association.Create(accessLevel.Number, accessGroup.Item2.Id, name), accessGroup);
        }

        /// <summary>
        /// Converts one user that passes the filter, or returns null. userDataOptions and support
        /// go to the converter unchecked, the device id comes from AMGeneratorId, and the storage
        /// is not updated.
        /// </summary>
        public static AMGenerateResult<String, String, BS2NetUserFaceExBlob> GenerateUser(SharpUtils.User user, IUserFilter userFilter, Support userDataOptions, BS2Net.BS2Support support, List<DoorIntellectObject> doorIntellectObjectList, ISupremaAssociationStorage associationStorage)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            if (userFilter == null)
            {
                throw new ArgumentNullException("userFilter");
            }

            if (doorIntellectObjectList == null)
            {
                throw new ArgumentNullException("doorIntellectObjectList");
            }

            if (associationStorage == null)
            {
                throw new ArgumentNullException("associationStorage");
            }

            if (!AMValidator.IsValidUser(user, userFilter, doorIntellectObjectList))
            {
                return null;
            }

            string id = AMGeneratorId.User(user);
            string name = AMGeneratorName.Generate(user);
            BS2NetUserFaceExBlob deviceUser = AMConverter.ConvertUser(id, user, userDataOptions, support, doorIntellectObjectList, associationStorage);
            return AMGenerateResult.Create(Association.Create(user.Id, deviceUser.User.UserId, name), deviceUser);
        }

        /// <summary>
        /// Collects users that fail the filter but still have a stored person association. Each
        /// result carries only that association, and its Data is null. Users that fail the filter
        /// and have no association are skipped, and userDataOptions is not read.
        /// </summary>
        public static void GenerateUsersForDelete(List<DoorIntellectObject> doorIntelelctObjectList, IUserFilter userFilter, Support userDataOptions, ISupremaAssociationStorage associationStorage, out List<AMGenerateResult<String, String, BS2NetUserBlobEx>> userList)
        {
            if (doorIntelelctObjectList == null)
            {
                throw new ArgumentNullException("doorIntelelctObjectList");
            }

            if (userFilter == null)
            {
                throw new ArgumentNullException("userFilter");
            }

            if (associationStorage == null)
            {
                throw new ArgumentNullException("associationStorage");
            }

            userList = new List<AMGenerateResult<String, String, BS2NetUserBlobEx>>();

            foreach (SharpUtils.User user in SharpUtils.SprParser.Get().IntellectUsers.Values)
            {
                if (!AMValidator.IsValidUser(user, userFilter, doorIntelelctObjectList))
                {
                    Association<String, String> association = associationStorage.FindPersonByIntellectId(user.Id);

                    if (association != null)
                    {
                        userList.Add(AMGenerateResult.Create<String, String, BS2NetUserBlobEx>(association, null));
                    }
                }
            }
        }

        /// <summary>
        /// Collects users that pass the filter and have no stored association yet, converting each
        /// with GenerateUser, which repeats the filter check. Users already associated are left out
        /// even if their data changed. New results are not added to the storage.
        /// </summary>
        public static void GenerateUsersForAdd(List<DoorIntellectObject> doorIntelelctObjectList, IUserFilter userFilter, Support userDataOptions, BS2Net.BS2Support support, ISupremaAssociationStorage associationStorage, out List<AMGenerateResult<String, String, BS2NetUserFaceExBlob>> userList)
        {
            if (doorIntelelctObjectList == null)
            {
                throw new ArgumentNullException("doorIntelelctObjectList");
            }

            if (userFilter == null)
            {
                throw new ArgumentNullException("userFilter");
            }

            if (associationStorage == null)
            {
                throw new ArgumentNullException("associationStorage");
            }

            userList = new List<AMGenerateResult<String, String, BS2NetUserFaceExBlob>>();

            foreach (SharpUtils.User user in SharpUtils.SprParser.Get().IntellectUsers.Values)
            {
                if (AMValidator.IsValidUser(user, userFilter, doorIntelelctObjectList))
                {
                    Association<String, String> association = associationStorage.FindPersonByIntellectId(user.Id);

                    if (association == null)
                    {
                        userList.Add(AMGeneratorData.GenerateUser(user, userFilter, userDataOptions, support, doorIntelelctObjectList, associationStorage));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the lowest schedule id from 2 upward that has no stored time zone association.
        /// With 2 and 3 taken it returns 4; with only 3 taken it returns 2. The scan costs one
        /// lookup per id in use below the result.
        /// </summary>
        private static UInt32 generateScheduleId(ISupremaAssociationStorage associationStorage)
        {
            for (UInt32 id = AMGeneratorData.SCHEDULE_START_ID; id < UInt32.MaxValue; ++id)
            {
                if (associationStorage.FindTimeZoneByDeviceId(id) == null)
                {
                    return id;
                }
            }

            // This line is reached only when every id up to UInt32.MaxValue - 1 is taken. MaxValue
            // itself is returned without a lookup.
            return UInt32.MaxValue;
        }

        /// <summary>
        /// Runs the same scan for access group ids, starting at 2.
        /// </summary>
        private static UInt32 generateAccessGroupId(ISupremaAssociationStorage associationStorage)
        {
            for (UInt32 id = AMGeneratorData.ACCESS_GROUP_START_ID; id < UInt32.MaxValue; ++id)
            {
                if (associationStorage.FindAccessLevelByDeviceId(id) == null)
                {
                    return id;
                }
            }

            return UInt32.MaxValue;
        }

        /// <summary>
        /// Runs the same scan for person device ids. The ids are looked up as decimal strings of
        /// the counter, such as 2 and 3.
        /// </summary>
        private static String generateUserId(ISupremaAssociationStorage associationStorage)
        {
            for (UInt32 id = AMGeneratorData.USER_START_ID; id < UInt32.MaxValue; ++id)
            {
                string userIdAsString = id.ToString();

                if (associationStorage.FindPersonByDeviceId(userIdAsString) == null)
                {
                    return userIdAsString;
                }
            }

            return UInt32.MaxValue.ToString();
        }

        /// <summary>
        /// Maps the string value of a user's operator level extended parameter to a device operator
        /// level. Any other string has no entry, and GetOperatorLevel then yields NONE.
        /// </summary>
        private static readonly Dictionary<String, BS2NetOperatorLevel> _operatorLevelDictionary = new Dictionary<String, BS2NetOperatorLevel>()
        {
            { "0", BS2NetOperatorLevel.NONE },
            { "1", BS2NetOperatorLevel.ADMIN },
            { "2", BS2NetOperatorLevel.USER_ADMIN },
            { "3", BS2NetOperatorLevel.MONITOR }
        };

        /// <summary>
        /// Builds operator entries for parsed users that have a stored person association and an
        /// operator level other than NONE. Entries are sorted by the association's string Intellect
        /// id, so 10 sorts before 2, and only the first 1000 are kept. Each operator is identified
        /// by the associated device id.
        /// </summary>
        public static List<BS2NetOperator> GenerateOperatorList(ISupremaAssociationStorage associationStorage)
        {
            return SharpUtils.SprParser.Get().IntellectUsers
                .Select(x => Tuple.Create(associationStorage.FindPersonByIntellectId(x.Key), AMGeneratorData.GetOperatorLevel(x.Value)))
                .Where(x => x.Item1 != null && x.Item2 != BS2NetOperatorLevel.NONE).OrderBy(x => x.Item1.IntellectId)
                .Select(x => new BS2NetOperator() { UserID = x.Item1.DeviceId, Level = x.Item2 })
                .Take(1000)
                .ToList();
        }

        /// <summary>
        /// Reads the zalrifen_operator_level extended parameter. A missing parameter or a value
        /// outside 0 to 3 yields NONE; for example, 2 gives USER_ADMIN and 5 gives NONE.
        /// </summary>
        public static BS2NetOperatorLevel GetOperatorLevel(SharpUtils.User user)
        {
            string value = String.Empty;
            BS2NetOperatorLevel outLvl = BS2NetOperatorLevel.NONE;

            if (user.ExtendedParams
                .TryGetValue("zalrifen_operator_level", out value) && _operatorLevelDictionary.TryGetValue(value, out outLvl))
            {
                return outLvl;
            }

            return BS2NetOperatorLevel.NONE;
        }
    }
}

/*
 * Decides which parsed items take part in generation, relative to the doors in scope. An access
 * level qualifies when some access point matches a door. User decisions go to the supplied filter.
 * A lock/unlock zone needs a listed door among its door ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeDor.zalrifen_run.IntellectObjects;
using SharpUtils;

namespace QuadeDor.zalrifen_run.Utils.AM
{
    internal static class AMValidator
    {
        /// <summary>
        /// After the null checks, every time zone is accepted; the door list is not consulted.
        /// </summary>
        public static bool IsValidTimeZone(SharpUtils.Timezone timeZone, List<DoorIntellectObject> doorIntellectObjectList)
        {
            if (timeZone == null)
            {
                throw new ArgumentNullException("timeZone");
            }

            if (doorIntellectObjectList == null)
            {
                throw new ArgumentNullException("doorIntellectObjectList");
            }

            return true;
        }

        /// <summary>
        /// A match requires both the type and the id to equal the door's core type and core id.
        /// </summary>
        public static bool IsValidAccessPoint(SharpUtils.Level.AccessPoint accessPoint, List<DoorIntellectObject> doorIntellectObjectList)
        {
            if (accessPoint == null)
            {
                throw new ArgumentNullException("accessPoint");
            }

            if (doorIntellectObjectList == null)
            {
                throw new ArgumentNullException("doorIntellectObjectList");
            }

            return doorIntellectObjectList.Any(x => x.CoreType == accessPoint.Type && x.CoreId == accessPoint.Id);
        }

        /// <summary>
        /// A level with no access points is rejected, because Any returns false. The same happens
        /// with an empty door list.
        /// </summary>
        public static bool IsValidAccessLevel(SharpUtils.Level accessLevel, List<DoorIntellectObject> doorIntellectObjectList)
        {
            if (accessLevel == null)
            {
                throw new ArgumentNullException("accessLevel");
            }

            if (doorIntellectObjectList == null)
            {
                throw new ArgumentNullException("doorIntelelctObjectList");
            }

            return accessLevel.AccessPoints.Any(x => AMValidator.IsValidAccessPoint(x, doorIntellectObjectList));
        }

        /// <summary>
        /// All user rules live in the filter; this method only adds argument checks.
        /// </summary>
        public static bool IsValidUser(SharpUtils.User user, IUserFilter userFilter, List<DoorIntellectObject> doorIntellectObjectList)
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

            return userFilter.IsValid(user, doorIntellectObjectList);
        }

        /// <summary>
        /// Returns true when any listed door's CoreId is a key of the zone's DoorIds, so an empty
        /// door list gives false. Neither argument is null-checked.
        /// </summary>
        internal static bool IsValidLockUnlockZone(LockUnlockZone item, List<DoorIntellectObject> doorList)
        {
            var doorIds = item.DoorIds;
            return doorList.Select(d => d.CoreId).Any(doorIds.ContainsKey);
        }
	}
}

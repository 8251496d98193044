/*
 * Keeps a set of Salto users keyed by IntellectId and records which users' access has changed.
 * Messages whose source type is SALTO are read into per-user zone and door access maps. Those maps
 * are then merged into the stored users under the shared Lock. Ids of changed users collect in
 * _updatedUsers until GetSaltoUpdateMessages turns them into messages and empties the list.
 * UpdateUsers and ReplaceUsers build whole users from messages, and UpdateAccessIds hands door,
 * zone and level lists to each user.
 */
using ITV.Misc;
using INTELLECT.Logging;
using Salto.Run.Types;
using System.Collections.Generic;
using System.Linq;
namespace Salto.Run
{
    internal class UserWorker : ObjectWorker<SaltoUser>
    {
        #region INITIALIZATION
        /// <summary>
        /// Ids of stored users whose access changed in the latest merge pass; cleared when a pass
        /// starts and after GetSaltoUpdateMessages reads it.
        /// </summary>
        List<string> _updatedUsers;
        internal UserWorker() : base()
        {
            _updatedUsers = new List<string>();
        }
        #endregion
        #region INTELLECT MESSAGE HANDLE
        /// <summary>
        /// Other source types and actions are ignored; INIT may add users not yet stored, while
        /// SET_PARAMS only changes users already present.
        /// </summary>
        internal override void ProcessIntellectMessage(Msg message)
        {
            if (message.SourceType != "SALTO")
                return;
            switch (message.Action)
            {
                case "INIT":
                    updateUsersByAccess(message, true);
                    break;
                case "SET_PARAMS":
                    updateUsersByAccess(message, false);
                    break;
            }
        }
        private void updateUsersByAccess(Msg message, bool createNew)
        {
            // Ids left over from an earlier pass that GetSaltoUpdateMessages has not yet read are
            // dropped here.
            _updatedUsers.Clear();
            List<SaltoUser> users = getUserAccesses(message);
            mergeUserAccesses(users, createNew);
        }
        /// <summary>
        /// Reads indexed rows from 0 to the time_zone count under the USERSETTINGS prefix, where
        /// each row holds a status, a person, a zone type and a zone id.
        /// </summary>
        private static List<SaltoUser> getUserAccesses(Msg message)
        {
            string userId;
            List<SaltoUser> users = new List<SaltoUser>();
            //SALTO RESPONSE
            int count = message.GetParamAsInt32(string.Format("USERSETTINGS.{0}.{1}", 
                "time_zone", "count"));
            for (int i = 0; i < count; i++)
            {
                string status = message.GetParam(string.Format("USERSETTINGS.{0}.{1}", 
                    "time_zone", i));
                // A row with an empty status adds nothing, not even its user.
                if (string.IsNullOrEmpty(status))
                    continue;
                userId = message.GetParam(string.Format("USERSETTINGS.{0}.{1}", "person_id", i));
                // Rows are grouped by person_id; for example, rows 0 and 1 that both name person 7
                // yield one user with two access entries, and SaltoId takes the same value as
                // IntellectId.
                SaltoUser user = users.FirstOrDefault(u => u.IntellectId == userId);
                if (user == null)
                {
                    user = new SaltoUser() { IntellectId = userId, SaltoId = userId };
                    users.Add(user);
                }
                string type = message.GetParam(string.Format("USERSETTINGS.{0}.{1}", "zone_type", i));
                string id = message.GetParam(string.Format("USERSETTINGS.{0}.{1}", "zone_id", i));
                // Zone types other than these two add no entry, though the user is still kept; a
                // later row for the same id overwrites an earlier status.
                switch (type)
                {
                    case "SALTO_ZONE":
                        user.IntellectZoneAccess[id] = status;
                        break;
                    case "SALTO_DOOR":
                        user.IntellectDoorAccess[id] = status;
                        break;
                }
            }
            return users;
        }
        private void mergeUserAccesses(List<SaltoUser> users, bool createNew)
        {
            lock (Lock)
            {
                SaltoUser user;
                foreach (SaltoUser newUser in users)
                {
                    // An unknown user is stored as parsed only when createNew is set, and is never
                    // listed as updated.
                    if (!Objects.TryGetValue(newUser.IntellectId, out user))
                    {
                        if (createNew)
                            Objects[newUser.IntellectId] = newUser;
                        continue;
                    }
                    // A known user is listed only when MergeAccesses reports a change.
                    if (user.MergeAccesses(newUser))
                        _updatedUsers.Add(user.IntellectId);
                }
            }
        }
        /// <summary>
        /// Inserts a user or overwrites it by IntellectId; stored users that are not in msgArr are
        /// kept.
        /// </summary>
        internal void UpdateUsers(params Msg[] msgArr)
        {
            lock (Lock)
            {
                foreach (Msg msg in msgArr)
                {
                    SaltoUser user = new SaltoUser();
                    user.Init(msg);
                    Objects[user.IntellectId] = user;
                }
            }
        }
        internal void ReplaceUsers(params Msg[] msgArr)
        {
            lock (Lock)
            {
                Dictionary<string, SaltoUser> users = new Dictionary<string, SaltoUser>();
                foreach (Msg msg in msgArr)
                {
                    SaltoUser user = new SaltoUser();
                    user.Init(msg);
                    users[user.IntellectId] = user;
                }
                // Before the set is swapped, every old user whose id is missing from msgArr is
                // appended to NewObjects; if msgArr repeats an id, the last message wins.
                foreach (string intellectId in Objects.Keys)
                {
                    if (users.ContainsKey(intellectId))
                        continue;
                    NewObjects.Add(Objects[intellectId]);
                }
                Objects = users;
            }
        }
        #endregion
        #region OBJECT HANDLE
        internal void UpdateAccessIds(List<SaltoDoor> doors, List<SaltoZone> zones, List<AccessLevel> levels, bool processNew)
        {
            lock (Lock)
            {
                foreach (SaltoUser user in Objects.Values)
                {
                    user.UpdateDoorIds(doors);
                    user.UpdateZoneIds(zones);
                    user.UpdateLevels(levels);
                }
                // Entries in NewObjects get the same refresh only when processNew is true.
                if (!processNew)
                    return;
                foreach (SaltoUser user in NewObjects)
                {
                    user.UpdateDoorIds(doors);
                    user.UpdateZoneIds(zones);
                    user.UpdateLevels(levels);
                }
            }
        }
        #endregion
        #region SALTO MESSAGE HANDLE
        internal List<Dictionary<string, object>> GetSaltoUpdateMessages()
        {
            // With nothing recorded, an empty list is returned and GetSaltoCreateMessages is not
            // called.
            if (_updatedUsers.Count <= 0)
                return new List<Dictionary<string, object>>();
            List<Dictionary<string, object>> messages = GetSaltoCreateMessages(_updatedUsers.ToArray());
            _updatedUsers.Clear();
            return messages;
        }
        #endregion
    }
}

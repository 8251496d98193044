/*
 * Accepts users by access level. Never-level users get the outcome fixed at construction, and
 * always-level users are accepted. Any other user is accepted when one of their levels reaches a
 * door in the list.
 */
using QuadeDor.zalrifen_run.IntellectObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor.zalrifen_run.Utils.AM.UserFilters
{
    internal class AccessLevelUserFilter : IUserFilter
    {
        private Boolean _neverIsValid;

        public AccessLevelUserFilter(Boolean neverIsValid)
        {
            _neverIsValid = neverIsValid;
        }

        public Boolean IsValid(SharpUtils.User user, List<DoorIntellectObject> doorIntelelctObjectList)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            if (doorIntelelctObjectList == null)
            {
                throw new ArgumentNullException("doorIntelelctObjectList");
            }

            if (user.IsNeverLevel)
            {
                return _neverIsValid;
            }

            // The never-level check runs first, so it decides even for a user also marked
            // always-level.
            return user.IsAlwaysLevel || SharpUtils.SprParser.Get().GetLevels(user, true).Any(l => AMValidator.IsValidAccessLevel(l, doorIntelelctObjectList));
        }
    }
}

/*
 * Passes every user who is not blocked. A null user or a null door list throws
 * ArgumentNullException, and the door list is otherwise unused.
 */
using System;
using System.Collections.Generic;

using SharpUtils;

using QuadeDor.zalrifen_run.IntellectObjects;

namespace QuadeDor.zalrifen_run.Utils.AM.UserFilters
{
    internal class IsBlockedUserFilter : IUserFilter
    {
        public bool IsValid(User user, List<DoorIntellectObject> doorIntelelctObjectList)
        {
            if (user == null) {
                throw new ArgumentNullException("user");
            }
            if (doorIntelelctObjectList == null) {
                throw new ArgumentNullException("doorIntelelctObjectList");
            }
            return !user.IsBlocked;
        }
    }
}

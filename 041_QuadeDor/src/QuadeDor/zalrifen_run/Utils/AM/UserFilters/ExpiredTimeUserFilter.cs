/*
 * Accepts only users whose Expired value is set and earlier than the current local time.
 */
using QuadeDor.zalrifen_run.IntellectObjects;
using System;
using System.Collections.Generic;

namespace QuadeDor.zalrifen_run.Utils.AM.UserFilters
{
    internal class ExpiredTimeUserFilter : IUserFilter
    {
        public Boolean IsValid(SharpUtils.User user, List<DoorIntellectObject> doorIntelelctObjectList)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            if (doorIntelelctObjectList == null)
            {
                throw new ArgumentNullException("doorIntellectObjectList");
            }

            var expired = user.Expired;
            var now = DateTime.Now;

            // A user without an Expired value is rejected. The clock is read on each call, so the
            // same user can change from rejected to accepted as time passes.
            return expired != null && expired < now;
        }
    }
}

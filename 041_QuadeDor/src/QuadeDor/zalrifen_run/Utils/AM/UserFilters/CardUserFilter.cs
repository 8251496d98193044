/*
 * Accepts users that have at least one card in their own data, or an entry under their id in
 * CustomIds.Instance.UserCards.
 */
using QuadeDor.zalrifen_run.IntellectObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor.zalrifen_run.Utils.AM.UserFilters
{
    internal class CardUserFilter : IUserFilter
    {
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

            // Only the key's presence counts: the stored card list is discarded and may be empty.
            return user.Cards.Any() ||
                   CustomIds.Instance.UserCards.TryGetValue(user.Id, out List<SharpUtils.User.Card> _);
        }
    }
}

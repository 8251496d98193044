/*
 * Combines filters by logical AND, stopping at the first filter that rejects the user.
 */
using QuadeDor.zalrifen_run.IntellectObjects;
using System;
using System.Collections.Generic;

namespace QuadeDor.zalrifen_run.Utils.AM.UserFilters
{
    internal class AndUserFilter : IUserFilter
    {
        private List<IUserFilter> _userFilterList;

        /// <summary>
        /// The params array is copied into a new list, so later changes to the array do not affect
        /// the filter. Add appends further filters, null included.
        /// </summary>
        public AndUserFilter(params IUserFilter[] userFilterArray)
        {
            _userFilterList = new List<IUserFilter>(userFilterArray);
        }

        public void Add(IUserFilter userFilter)
        {
            _userFilterList.Add(userFilter);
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

            // An empty filter list accepts no user, rather than every user.
            if (_userFilterList.Count == 0)
            {
                return false;
            }

            foreach (IUserFilter userFilter in _userFilterList)
            {
                // Null entries are skipped, so a list holding only nulls accepts every user.
                if (userFilter != null)
                {
                    if (!userFilter.IsValid(user, doorIntelelctObjectList))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}

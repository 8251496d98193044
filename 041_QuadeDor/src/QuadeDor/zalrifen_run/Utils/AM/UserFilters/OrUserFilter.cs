/*
 * Combines filters with logical OR, passing a user as soon as any held filter passes. Filters come
 * from the constructor array or from later Add calls.
 */
using System;
using System.Collections.Generic;

using SharpUtils;

using QuadeDor.zalrifen_run.IntellectObjects;

namespace QuadeDor.zalrifen_run.Utils.AM.UserFilters {
    internal class OrUserFilter : IUserFilter {
        private List<IUserFilter> _userFilterList;

        public OrUserFilter(params IUserFilter[] userFilterArray) {
            _userFilterList = new List<IUserFilter>(userFilterArray);
        }

        public void Add(IUserFilter userFilter) {
            _userFilterList.Add(userFilter);
        }

        public bool IsValid(User user, List<DoorIntellectObject> doorIntelelctObjectList) {
            if (user == null) {
                throw new ArgumentNullException("user");
            }
            if (doorIntelelctObjectList == null) {
                throw new ArgumentNullException("doorIntelelctObjectList");
            }
            // With no filters, every user fails rather than passes.
            if (_userFilterList.Count == 0) {
                return false;
            }
            foreach (var filter in _userFilterList) {
                // Null entries are skipped, and filters after the first passing one are not
                // evaluated.
                if (filter != null && filter.IsValid(user, doorIntelelctObjectList)) {
                    return true;
                }
            }
            return false;
        }
    }
}

/*
 * Only the user is null-checked. A user passes when AMGeneratorId.User gives text that parses to a
 * nonzero uint, so "42" passes while "0", "-5" or "abc" fail.
 */
using System;
using System.Collections.Generic;

using SharpUtils;

using QuadeDor.zalrifen_run.IntellectObjects;

namespace QuadeDor.zalrifen_run.Utils.AM.UserFilters {
	internal class UserIdFilter : IUserFilter {
		public bool IsValid(User user, List<DoorIntellectObject> doorIntelelctObjectList) {
			if (user == null) {
				throw new ArgumentNullException("user");
			}
			var idString = AMGeneratorId.User(user);

			uint id;
			return !string.IsNullOrWhiteSpace(idString) && UInt32.TryParse(idString, out id) && id != 0;
		}
	}
}

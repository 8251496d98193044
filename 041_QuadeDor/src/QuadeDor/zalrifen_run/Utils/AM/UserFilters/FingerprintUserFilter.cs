/*
 * Passes a user whose "suprema_fingerprints" parameter exists and is not blank. Both arguments
 * must be non-null, but the door list is otherwise unused.
 */
using System;
using System.Collections.Generic;

using SharpUtils;

using QuadeDor.zalrifen_run.IntellectObjects;

namespace QuadeDor.zalrifen_run.Utils.AM.UserFilters {
	internal class FingerprintUserFilter : IUserFilter {
		public bool IsValid(User user, List<DoorIntellectObject> doorIntelelctObjectList) {
			if (user == null) {
				throw new ArgumentNullException("user");
			}
			if (doorIntelelctObjectList == null) {
				throw new ArgumentNullException("doorIntelelctObjectList");
			}
			string str = null;
			return user.ExtendedParams.TryGetValue("suprema_fingerprints", out str) && !string.IsNullOrWhiteSpace(str);
		}
	}
}

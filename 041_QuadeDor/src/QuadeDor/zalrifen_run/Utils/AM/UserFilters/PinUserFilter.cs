/*
 * Passes a user with a non-blank PinCode. A null user or a null door list throws
 * ArgumentNullException.
 */
using System;
using System.Collections.Generic;

using SharpUtils;

using QuadeDor.zalrifen_run.IntellectObjects;

namespace QuadeDor.zalrifen_run.Utils.AM.UserFilters {
	internal class PinUserFilter : IUserFilter {
		public bool IsValid(User user, List<DoorIntellectObject> doorIntelelctObjectList) {
			if (user == null) {
				throw new ArgumentNullException("user");
			}
			if (doorIntelelctObjectList == null) {
				throw new ArgumentNullException("doorIntelelctObjectList");
			}
			return (!string.IsNullOrWhiteSpace(user.PinCode));
		}
	}
}

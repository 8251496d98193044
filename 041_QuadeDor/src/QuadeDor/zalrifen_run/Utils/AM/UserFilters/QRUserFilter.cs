/*
 * Both arguments are null-checked, but the door list plays no other part. A missing key leaves
 * parameter null, and the && short-circuits before the blank test.
 */
using System;
using System.Collections.Generic;

using SharpUtils;

using QuadeDor.zalrifen_run.IntellectObjects;

namespace QuadeDor.zalrifen_run.Utils.AM.UserFilters {
	/// <summary>
	/// Passes a user whose "zalrifen_qr_code" parameter exists and is not blank.
	/// </summary>
	internal class QRUserFilter : IUserFilter {
		public bool IsValid(User user, List<DoorIntellectObject> doorIntelelctObjectList) {
			if (user == null) {
				throw new ArgumentNullException("user");
			}
			if (doorIntelelctObjectList == null) {
				throw new ArgumentNullException("doorIntelelctObjectList");
			}
			string parameter;
			return user.ExtendedParams.TryGetValue("zalrifen_qr_code", out parameter) && !string.IsNullOrWhiteSpace(parameter);
		}
	}
}

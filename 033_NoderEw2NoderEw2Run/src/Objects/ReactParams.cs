/*
 * Parameter name carrying the user id in action messages.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal static class ReactParams {

		internal const String USER_ID = "user_id";

	}

}

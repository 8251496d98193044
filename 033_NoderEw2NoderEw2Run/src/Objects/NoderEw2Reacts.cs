/*
 * Action names for the NoderEw2 object itself: controller search and time sending.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal static class NoderEw2Reacts {

		internal const String FIND_CONTROLLERS = "FIND_CONTROLLERS";
		internal const String SEND_TIME = "SEND_TIME";

	}

}

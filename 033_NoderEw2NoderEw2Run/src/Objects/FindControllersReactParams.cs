/*
 * Parameter names read by the FIND_CONTROLLERS action: start, end, timeout.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal static class FindControllersReactParams {

		internal const String START = "start";
		internal const String END = "end";
		internal const String TIMEOUT = "timeout";
	}

}

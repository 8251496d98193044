/*
 * Output action names, each string identical to its constant's name.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal static class OutputReacts {

		internal const String ON = "ON";
		internal const String OFF = "OFF";
		internal const String ON_ONCE = "ON_ONCE";
		internal const String ON_PERIOD = "ON_PERIOD";

	}

}

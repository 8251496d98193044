/*
 * Reader action names, each string equal to its constant name.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal static class ReaderReacts {

		internal const String OPEN_ONCE = "OPEN_ONCE";
		internal const String OPEN = "OPEN";
		internal const String CLOSE = "CLOSE";
		internal const String CLEAR_ALARM = "CLEAR_ALARM";

	}

}

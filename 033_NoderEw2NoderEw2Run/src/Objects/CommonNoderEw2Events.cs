/*
 * Event category strings INFO and ERROR, each equal to its constant name.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal static class CommonNoderEw2Events {
		internal const String INFO = "INFO";
		internal const String ERROR = "ERROR";
	}

}

/*
 * Output parameter keys; NUMBER has the same text as ReaderParams.NUMBER.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal static class OutputParams {

		internal const String NUMBER = "_number";
		internal const String T0 = "_t0";
		internal const String T1 = "_t1";
		internal const String T2 = "_t2";

	}

}

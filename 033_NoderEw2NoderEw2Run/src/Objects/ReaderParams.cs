/*
 * String keys for a reader's settings, each value equal to the key text. Besides the number, PIN
 * and suppress-no-access keys, most keys are hex-named. _0x304050 and _0x304051 repeat the text of
 * the ControllerParams keys with the same names, and NUMBER repeats OutputParams.NUMBER.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal static class ReaderParams {

		internal const String NUMBER = "_number";
		internal const String _0x304033 = "_0x304033";
		internal const String _0x304035 = "_0x304035";
		internal const String _0x30400C = "_0x30400C";
		internal const String _0x304016 = "_0x304016";
		internal const String _0x304043_0_2_4 = "_0x304043_0_2_4";
		internal const String _0x304044_4_6 = "_0x304044_4_6";
		internal const String _0x304045_2_6 = "_0x304045_2_6";
		internal const String _0x304050 = "_0x304050";
		internal const String _0x304051 = "_0x304051";
		internal const String _0x30405A = "_0x30405A";
		internal const String _0x3040BD = "_0x3040BD";
		internal const String _0x3040C7 = "_0x3040C7";
		internal const String _0x304039 = "_0x304039";
		internal const String _0x30403D = "_0x30403D";
		internal const String USE_PIN = "_use_pin";
		internal const String SUPPRESS_NO_ACCESS = "_suppress_no_access";

	}

}

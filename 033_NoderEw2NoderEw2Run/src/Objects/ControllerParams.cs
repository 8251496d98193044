/*
 * String keys under which a controller's settings are stored as parameters. Each constant's value
 * is the key text itself, and every key begins with an underscore. The groups cover address,
 * maximum card position, cards, schedules and a delay time, followed by the hex-named keys. After
 * those come the APB key, four input-inversion keys and the update-index flag key.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal static class ControllerParams {

		internal const String ADDRESS = "_address";
		internal const String MAX_CARD_POSITION = "_max_card_position";
		internal const String CARDS = "_cards";
		internal const String SCHEDULES = "_schedules";

		internal const String _delay_time = "_delay_time";

		/// <summary>
		/// _0x304050 and _0x304051 have the same text as the ReaderParams keys of those names. A
		/// lookup by that string alone does not tell controller and reader keys apart.
		/// </summary>
		internal const String _0x304041 = "_0x304041";
		internal const String _0x304043_6_7 = "_0x304043_6_7";
		internal const String _0x304045_0_1 = "_0x304045_0_1";
		internal const String _0x30404C = "_0x30404C";
		internal const String _0x30404D = "_0x30404D";
		internal const String _0x30404E = "_0x30404E";
		internal const String _0x30404F = "_0x30404F";
		internal const String _0x30405B_0_3_5 = "_0x30405B_0_3_5";
		internal const String _0x304050 = "_0x304050";
		internal const String _0x304051 = "_0x304051";

		internal const String APB = "_apb";
		internal const String _invert_input_1 = "_invert_input_1";
		internal const String _invert_input_2 = "_invert_input_2";
		internal const String _invert_input_3 = "_invert_input_3";
		internal const String _invert_input_4 = "_invert_input_4";

		internal const String NEED_UPDATE_INDEX = "_need_update_index";

	}

}

/*
 * Action names a controller object reacts to, each equal to its constant name. SEND_TIME has the
 * same text as NoderEw2Reacts.SEND_TIME.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal static class ControllerReacts {

		internal const String SEND_CFG = "SEND_CFG";
		internal const String SEND_ACCOUNTS = "SEND_ACCOUNTS";
		internal const String REMOVE_ALL_EVENTS = "REMOVE_ALL_EVENTS";
		internal const String CLEAR_ALARMS = "CLEAR_ALARMS";
		internal const String RESTART = "RESTART";
		internal const String UPDATE_APPLICATION = "UPDATE_APPLICATION";
		internal const String UPDATE_INDEX = "UPDATE_INDEX";
		internal const String SEND_TIME = "SEND_TIME";
	}

}

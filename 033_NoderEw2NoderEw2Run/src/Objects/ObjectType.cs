/*
 * Object type names; the controller, reader and output names all carry the NODER_EW2_ prefix.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal static class ObjectType {

		internal const String NODER_EW2 = "NODER_EW2";
		internal const String CONTROLLER = "NODER_EW2_CONTROLLER";
		internal const String READER = "NODER_EW2_READER";
		internal const String OUTPUT = "NODER_EW2_OUTPUT";

	}

}

/*
 * Companion constants to Params, Events and Reacts for fingerprint capture, with keys for capture
 * quality, result text and up to three templates, plus event and reaction names for starting,
 * repeating, polling and stopping a capture. Only constant strings are declared here.
 */
namespace QuadeDor
{
	internal static class ExtParams
	{
		internal const string MORPHOLITE_FINGERPRINT = "morpholite_fingerprint";
		internal const string PEXT_ACTION = "pext_action";

		internal const string QUALITY = "quality";
		internal const string RESULT = "result";
		internal const string RESULT_DESCRIPTION = "result_description";
		/// <summary>
		/// The three template keys are fixed by ordinal, so supporting more templates means adding
		/// keys here.
		/// </summary>
		internal const string FIRST_TEMPLATE = "first_template";
		internal const string SECOND_TEMPLATE = "second_template";
		internal const string THIRD_TEMPLATE = "third_template";

		internal const string COUNT_FINGERPRINT = "count_fingerprint";
		internal const string FIRST_FINGERPRINT = "first_fingerprint";
	}

	internal static class ExtEvents
	{
		internal const string START_CAPTURE = "START_CAPTURE";
		internal const string SECOND_CAPTURE = "SECOND_CAPTURE";
		internal const string GET_CAPTURE_RESULT = "GET_CAPTURE_RESULT";
		internal const string PERSON_FINGERS = "PERSON_FINGERS";
		internal const string STOP_CAPTURE = "STOP_CAPTURE";
	}


	/// <summary>
	/// CAPTURE_FAILED is kept apart from the two success-path names, although all three are plain
	/// strings.
	/// </summary>
	internal static class ExtReacts
	{
		internal const string CAPTURE_DONE = "CAPTURE_DONE";
		internal const string CAPTURE_RESULT = "CAPTURE_RESULT";

		internal const string CAPTURE_FAILED = "CAPTURE_FAILED";
	}
}

/*
 * Holds the string names the fingerprint module uses: event names, react names, and the parameter
 * keys each one carries. The two name sets line up: most event names are a react name plus a
 * _PROCESS, _SUCCESS or _FAIL suffix, so a reply can be tied to its request by name. Every value
 * is a const, so code that uses it gets the literal compiled in.
 */
using System;

namespace SupremaAmExtension.Fingerprints.Intellect {
    internal static class FingerprintIntellectModuleConsts
    {
                /// <summary>
                /// Event names. The SESSION_ACCEPTED and SESSION_REJECTED pair lacks the
                /// PEXT_FINGERPRINTS prefix that the other names share.
                /// </summary>
                internal static class Events
                {
                    public const String PEXT_FINGERPRINTS_GET_DATA_SUCCESS = "PEXT_FINGERPRINTS_GET_DATA_SUCCESS";
                    public const String PEXT_FINGERPRINTS_CAPTURE_PROCESS = "PEXT_FINGERPRINTS_CAPTURE_PROCESS";
                    public const String PEXT_FINGERPRINTS_CAPTURE_SUCCESS = "PEXT_FINGERPRINTS_CAPTURE_SUCCESS";
                    public const String PEXT_FINGERPRINTS_CAPTURE_FAIL = "PEXT_FINGERPRINTS_CAPTURE_FAIL";
                    public const String PEXT_FINGERPRINTS_VERIFICATION_SUCCESS = "PEXT_FINGERPRINTS_VERIFICATION_SUCCESS";
                    public const String PEXT_FINGERPRINTS_VERIFICATION_FAIL = "PEXT_FINGERPRINTS_VERIFICATION_FAIL";
                    public const String PEXT_FINGERPRINTS_AUTENTIFICATION_PROCESS = "PEXT_FINGERPRINTS_AUTENTIFICATION_PROCESS";
                    public const String PEXT_FINGERPRINTS_AUTENTIFICATION_SUCCESS = "PEXT_FINGERPRINTS_AUTENTIFICATION_SUCCESS";
                    public const String PEXT_FINGERPRINTS_AUTENTIFICATION_FAIL = "PEXT_FINGERPRINTS_AUTENTIFICATION_FAIL";
                    public const String PEXT_SESSION_ACCEPTED = "PEXT_SESSION_ACCEPTED";
                    public const String PEXT_SESSION_REJECTED = "PEXT_SESSION_REJECTED";
                }

                /// <summary>
                /// Parameter keys for events. Keys ending in _N hold a {0} placeholder for an item
                /// index, so String.Format of "template.{0}" with 2 gives "template.2". This lets
                /// one event carry several numbered entries next to the plain COUNT key.
                /// </summary>
                internal static class EventsParams
                {
                    public const String OPERATION_SESSION_GUID = "operation_session_guid";
                    public const String TEXT = "text";
                    public const String COUNT = "count";
                    public const String FINGER_TYPE_N = "finger_type.{0}";
                    public const String TEMPLATE_N = "template.{0}";
                    public const String IMAGE_N = "image.{0}";
                    public const String HAS_QUALITY_N = "has_quality.{0}";
                    public const String QUALITY_N = "quality.{0}";

                    /// <summary>
                    /// ERROR is the only key here with no numbered or HAS_ form.
                    /// </summary>
                    public const String ERROR = "error";

                    public const String HAS_MATCH_RESULT_N = "has_match_result.{0}";
                    public const String MATCH_RESULT_N = "match_result.{0}";
                    public const String HAS_MATCH_SCORE_N = "has_match_score.{0}";
                    public const String MATCH_SCORE_N = "match_score.{0}";

                    /// <summary>
                    /// Unnumbered forms of the image and quality keys, for a single value rather
                    /// than an indexed list.
                    /// </summary>
                    public const String IMAGE = "image";
                    public const String HAS_QUALITY = "has_quality";
                    public const String QUALITY = "quality";

                    /// <summary>
                    /// Two further score keys per index, each with a HAS_ key of the same index,
                    /// alongside HAS_MATCH_SCORE_N and MATCH_SCORE_N above.
                    /// </summary>
                    public const String HAS_MATCH_SCORE1_N = "has_match_score1.{0}";
                    public const String MATCH_SCORE1_N = "match_score1.{0}";
                    public const String HAS_MATCH_SCORE2_N = "has_match_score2.{0}";
                    public const String MATCH_SCORE2_N = "match_score2.{0}";
                }        

                /// <summary>
                /// Names of incoming requests. ACCESS_IN and ACCESS_OUT have no event names built
                /// from them in Events.
                /// </summary>
                internal static class Reacts
                {
                    public const String PEXT_FINGERPRINTS_GET_DATA = "PEXT_FINGERPRINTS_GET_DATA";
                    public const String PEXT_FINGERPRINTS_CAPTURE = "PEXT_FINGERPRINTS_CAPTURE";
                    public const String PEXT_FINGERPRINTS_VERIFICATION = "PEXT_FINGERPRINTS_VERIFICATION";
                    public const String PEXT_FINGERPRINTS_AUTENTIFICATION = "PEXT_FINGERPRINTS_AUTENTIFICATION";
                    public const String PEXT_FINGERPRINTS_ACCESS_IN = "PEXT_FINGERPRINTS_ACCESS_IN";
                    public const String PEXT_FINGERPRINTS_ACCESS_OUT = "PEXT_FINGERPRINTS_ACCESS_OUT";
                }

                /// <summary>
                /// Keys whose names match ones in EventsParams, such as OPERATION_SESSION_GUID and
                /// QUALITY, have the same string value, so the session guid key reads the same in
                /// both directions. TEMPLATE1_N and TEMPLATE2_N take an index through the same {0}
                /// placeholder.
                /// </summary>
                internal static class ReactsParams
                {
                    public const String OPERATION_SESSION_GUID = "operation_session_guid";
                    public const String PERSON_ID = "person_id";
                    public const String QUALITY = "quality";
                    public const String CAPTURE_MODE = "capture_mode";
                    public const String COUNT = "count";
                    public const String TEMPLATE1_N = "template1.{0}";
                    public const String TEMPLATE2_N = "template2.{0}";                    
                }
    }
}

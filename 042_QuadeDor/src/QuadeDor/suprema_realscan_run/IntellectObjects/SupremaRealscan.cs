/*
 * Exposes a Suprema RealScan fingerprint scanner as a tree object that serves one extension
 * session at a time. Its calibration flag, sensitivity mode and security level are read from the
 * object's parameters on init and whenever they change. Capture, verification and authentication
 * requests from the held session each copy those settings and add a closure to a TaskManager.
 * Capture and authentication tasks open the devices, use the first one, optionally calibrate, scan
 * and extract templates, and call ExitAllDevices on every exit after device enumeration. All
 * replies are PEXT_* messages that carry the request's operation_session_guid, so the client can
 * match progress, failure and success to its request.
 */
using System;
using System.Collections.Generic;
using ITV.Misc;
using SupremaAmExtension.Fingerprints.Intellect;
using QuadeDor.suprema_realscan_run.SupremaWrappers;
using RSNet;
using Suprema;

namespace QuadeDor.suprema_realscan_run.IntellectObjects
{
    /// <summary>
    /// Holds the settings and the session slot shared between the message handlers and the queued
    /// tasks; the base constructor is passed the flags true and false.
    /// </summary>
    class SupremaRealscan : SharpUtils.TreeBase
    {
        /// <summary>
        /// Every request becomes one closure added here, so scanning and matching do not run inside
        /// the message handler.
        /// </summary>
        private TaskManager _taskManager;
        /// <summary>
        /// When true, each capture mode and each authentication calibrates the device before
        /// scanning.
        /// </summary>
        private Boolean _automaticCalibrate;
        /// <summary>
        /// Always one of the four modes in _sensitivityModeValues, because setParams falls back to
        /// Normal for unknown numbers.
        /// </summary>
        private RSNetSensitivityMode _sensitivityMode;
        /// <summary>
        /// Passed unchanged to Verification and Autentification; this class does not check its
        /// range.
        /// </summary>
        private Int32 _securityLevel;

        /// <summary>
        /// The one accepted extension session, or null when the slot is free; every send helper
        /// reads this field when it sends, not when the request arrived.
        /// </summary>
        private SharpHandlers.ISession _extSession;

        /// <summary>
        /// Converts the scanner's finger position into the number sent as finger_type.N; for
        /// example RSNetFingerLeftThumb becomes LeftThumb, sent as 1, and a position missing from
        /// the map is sent as Undefined (0).
        /// </summary>
        private Dictionary<RSNetFingerPosition, FingerprintIntellectFingerTypes> _fingerTypeValues = new Dictionary<RSNetFingerPosition, FingerprintIntellectFingerTypes>
        {
            { RSNetFingerPosition.RSNetFingerUnknown, FingerprintIntellectFingerTypes.Undefined },
            { RSNetFingerPosition.RSNetFingerRightThumb, FingerprintIntellectFingerTypes.RightThumb },
            { RSNetFingerPosition.RSNetFingerRightIndex, FingerprintIntellectFingerTypes.RightIndexFinger },
            { RSNetFingerPosition.RSNetFingerRightMiddle, FingerprintIntellectFingerTypes.RightMiddleFinger },
            { RSNetFingerPosition.RSNetFingerRightRing, FingerprintIntellectFingerTypes.RightRingFinder },
            { RSNetFingerPosition.RSNetFingerRightLittle, FingerprintIntellectFingerTypes.RightLittleFinger },
            { RSNetFingerPosition.RSNetFingerLeftThumb, FingerprintIntellectFingerTypes.LeftThumb },
            { RSNetFingerPosition.RSNetFingerLeftIndex, FingerprintIntellectFingerTypes.LeftIndexFinger },
            { RSNetFingerPosition.RSNetFingerLeftMiddle, FingerprintIntellectFingerTypes.LeftMiddleFinger },
            { RSNetFingerPosition.RSNetFingerLeftRing, FingerprintIntellectFingerTypes.LeftRingFinder },
            { RSNetFingerPosition.RSNetFingerLeftLittle, FingerprintIntellectFingerTypes.LeftLittleFinger }
        };

        /// <summary>
        /// Defaults stay in effect until onInit supplies parameters: calibration on, Normal
        /// sensitivity, security level 0 and no session.
        /// </summary>
        public SupremaRealscan(String id, SharpUtils.CreateChildDelegate creator)
            : base(id, creator, true, false)
        {
            initExtentionManager();
            _taskManager = new TaskManager();
            _automaticCalibrate = true;
            _sensitivityMode = RSNetSensitivityMode.Normal;
            _securityLevel = 0;
            _extSession = null;
            initExtentionManager();
        }

        /// <summary>
        /// The first parameter set comes from the init message itself.
        /// </summary>
        protected override void onInit(Msg message)
        {
            setParams(message);
        }

        /// <summary>
        /// Settings are reread from the current ItvParams; oldParams is not used.
        /// </summary>
        protected override void onSetParams(Msg oldParams)
        {
            setParams(ItvParams);
        }

        /// <summary>
        /// Overwrites all three settings, so a parameter that is absent takes whatever value the
        /// Msg getters return for it rather than keeping the previous value.
        /// </summary>
        private void setParams(Msg msg)
        {
            _automaticCalibrate = msg.GetParamAsBool(IntellectConsts.Params.AUTOMATIC_CALIBRATE);
            // The sensitivity number is looked up in _sensitivityModeValues; for example 2 gives
            // Higher, while 7 or -1 is not found and leads to Normal.
            if (!_sensitivityModeValues.TryGetValue(msg.GetParamAsInt32(IntellectConsts.Params.SENSITIVITY_LEVEL), out _sensitivityMode))
            {
                // A failed TryGetValue leaves the enum's default value in the out field, so Normal
                // is assigned explicitly.
                _sensitivityMode = RSNetSensitivityMode.Normal;
            }
            _securityLevel = msg.GetParamAsInt32(IntellectConsts.Params.SECURITY_LEVEL);
        }

        /// <summary>
        /// The first session to start wins; a second session gets PEXT_SESSION_REJECTED and is
        /// never stored, so it receives no operation replies.
        /// </summary>
        protected override void onExtentionSessionStarted(SharpHandlers.ISession session, Msg message)
        {
            if (_extSession == null)
            {
                _extSession = session;
                sendExtentionMessage(session, "PEXT_SESSION_ACCEPTED", (IDictionary<String, Object>)null);
            }
            else
            {
                sendExtentionMessage(session, "PEXT_SESSION_REJECTED", "info", "Another session in progress!");
            }
        }

        protected override void onExtentionSessionMessage(SharpHandlers.ISession session, Msg message)
        {
            // Messages from any session other than the held one are dropped without a reply.
            if (_extSession == null || _extSession != session)
            {
                return;
            }

            // Actions other than these three are ignored without any reply.
            switch (message.Action)
            {
                case "PEXT_FINGERPRINTS_CAPTURE":
                    capture(message);
                    break;
                case "PEXT_FINGERPRINTS_VERIFICATION":
                    verification(message);
                    break;
                case "PEXT_FINGERPRINTS_AUTENTIFICATION":
                    autentification(message);
                    break;
            }
        }

        protected override void onExtentionSessionEnded(SharpHandlers.ISession session)
        {
            // The slot is cleared only by the held session, so a rejected session that ends cannot
            // free the slot of the accepted one.
            if (_extSession != null && _extSession == session)
            {
                _extSession = null;
            }
        }

        /// <summary>
        /// Settings are copied into locals before the task is queued, so the capture uses the
        /// values in force when the request arrived.
        /// </summary>
        private void capture(Msg msg)
        {
            var automaticCalibrate = _automaticCalibrate;
            var sensitivityMode = _sensitivityMode;

            _taskManager.Add(() =>
            {
                List<Tuple<RSNetCaptureMode, RSNetSensitivityMode, RSNetSlapType, String>> captureModeList = null;
                // The capture_mode number is cast straight to the enum; numbers with no case
                // below, including LeftPalm (6) and RightPalm (7), go to the default branch.
                var captureMode = (FingerprintIntellectCaptureMode)msg.GetParamAsInt32("capture_mode");
                switch (captureMode)
                {
                    case FingerprintIntellectCaptureMode.OneFinger:
                        captureModeList = new List<Tuple<RSNetCaptureMode, RSNetSensitivityMode, RSNetSlapType, String>>
                        {
                            Tuple.Create(RSNetCaptureMode.SingleFinger, sensitivityMode, RSNetSlapType.Single, Properties.Resources.FingerprintIntellectCaptureMode_OneFinger)
                        };
                        break;
                    case FingerprintIntellectCaptureMode.TwoFingers:
                        captureModeList = new List<Tuple<RSNetCaptureMode, RSNetSensitivityMode, RSNetSlapType, String>>
                        {
                            Tuple.Create(RSNetCaptureMode.TwoFinger, sensitivityMode, RSNetSlapType.Two, Properties.Resources.FingerprintIntellectCaptureMode_TwoFingers)
                        };
                        break;
                    case FingerprintIntellectCaptureMode.TwoThumbFingers:
                        captureModeList = new List<Tuple<RSNetCaptureMode, RSNetSensitivityMode, RSNetSlapType, String>>
                        {
                            Tuple.Create(RSNetCaptureMode.TwoFinger, sensitivityMode, RSNetSlapType.Thumb, Properties.Resources.FingerprintIntellectCaptureMode_TwoThumbFingers)
                        };
                        break;
                    case FingerprintIntellectCaptureMode.LeftFourFingers:
                        captureModeList = new List<Tuple<RSNetCaptureMode, RSNetSensitivityMode, RSNetSlapType, String>>
                        {
                            Tuple.Create(RSNetCaptureMode.LeftFourFinger, sensitivityMode, RSNetSlapType.Left, Properties.Resources.FingerprintIntellectCaptureMode_LeftFourFingers)
                        };
                        break;
                    case FingerprintIntellectCaptureMode.RightFourFingers:
                        captureModeList = new List<Tuple<RSNetCaptureMode, RSNetSensitivityMode, RSNetSlapType, String>>
                        {
                            Tuple.Create(RSNetCaptureMode.RightFourFinger, sensitivityMode, RSNetSlapType.Right, Properties.Resources.FingerprintIntellectCaptureMode_RightFourFingers)
                        };
                        break;
                    // Ten fingers are taken as three scans in order, left four, right four, then
                    // both thumbs, and their results are appended in that order.
                    case FingerprintIntellectCaptureMode.TenFingers:
                        captureModeList = new List<Tuple<RSNetCaptureMode, RSNetSensitivityMode, RSNetSlapType, String>>
                        {
                            Tuple.Create(RSNetCaptureMode.LeftFourFinger, sensitivityMode, RSNetSlapType.Left, Properties.Resources.FingerprintIntellectCaptureMode_LeftFourFingers),
                            Tuple.Create(RSNetCaptureMode.RightFourFinger, sensitivityMode, RSNetSlapType.Right, Properties.Resources.FingerprintIntellectCaptureMode_RightFourFingers),
                            Tuple.Create(RSNetCaptureMode.TwoFinger, sensitivityMode, RSNetSlapType.Thumb, Properties.Resources.FingerprintIntellectCaptureMode_TwoThumbFingers)
                        };
                        break;
                    // A rolled single finger uses the RollingSingle capture mode with the Slap_10F
                    // slap type.
                    case FingerprintIntellectCaptureMode.OneRollFinger:
                        captureModeList = new List<Tuple<RSNetCaptureMode, RSNetSensitivityMode, RSNetSlapType, String>>
                        {
                            Tuple.Create(RSNetCaptureMode.RollingSingle, sensitivityMode, RSNetSlapType.Slap_10F, Properties.Resources.FingerprintIntellectCaptureMode_OneRollFinger)
                        };
                        break;
                    default:
                        // An unsupported mode fails before any device is opened, which is why this
                        // path does not call ExitAllDevices.
                        sendFingerprintCaptureFail(msg, ErrorHelper.GetString(UFE_STATUS.ERR_NOT_SUPPORTED));
                        return;
                }

                sendFingerprintCaptureProcess(msg, Properties.Resources.InitializeDevice);
                SupremaDevice[] supremaRS;
                // An enumeration error or an empty device list ends the task with a fail message;
                // when several devices are found, only supremaRS[0] is used.
                var result = SupremaDevice.GetAllDevices(out supremaRS);
                if (result != RSNetError.ERROR_NONE)
                {
                    sendFingerprintCaptureFail(msg, ErrorHelper.GetString(result));
                    SupremaDevice.ExitAllDevices();
                    return;
                }
                if (supremaRS.Length == 0)
                {
                    sendFingerprintCaptureFail(msg, ErrorHelper.GetString(RSNetError.ERROR_CANNOT_FIND_DEVICE));
                    SupremaDevice.ExitAllDevices();
                    return;
                }

                var fingerprintList = new List<Tuple<SupremaScanResult, SupremaExtractResult>>();

                // Each mode runs calibrate (if enabled), scan and extract in turn; the first
                // failing step aborts the whole capture, and fingerprints from earlier modes are
                // discarded.
                foreach (var mode in captureModeList)
                {
                    if (automaticCalibrate)
                    {
                        sendFingerprintCaptureProcess(msg, Properties.Resources.Calibrate);
                        result = supremaRS[0].Calibrate();
                        if (result != RSNetError.ERROR_NONE)
                        {
                            sendFingerprintCaptureFail(msg, ErrorHelper.GetString(result));
                            SupremaDevice.ExitAllDevices();
                            return;
                        }
                    }

                    // Item4 is the resource label of the mode, inserted into the progress text.
                    sendFingerprintCaptureProcess(msg, String.Format(Properties.Resources.ScaningN, mode.Item4));
                    List<SupremaScanResult> supremaScanResult = null;
                    result = supremaRS[0].Scan(mode.Item1, mode.Item2, mode.Item3, out supremaScanResult);
                    if (result != RSNetError.ERROR_NONE)
                    {
                        sendFingerprintCaptureFail(msg, ErrorHelper.GetString(result));
                        SupremaDevice.ExitAllDevices();
                        return;
                    }

                    List<SupremaExtractResult> supremaExtractResult;
                    // Templates are extracted from all scan results of this mode in one call.
                    UFE_STATUS errorMsg = SupremaDevice.Extract(supremaScanResult, out supremaExtractResult);
                    if (errorMsg != UFE_STATUS.OK)
                    {
                        sendFingerprintCaptureFail(msg, ErrorHelper.GetString(errorMsg));
                        SupremaDevice.ExitAllDevices();
                        return;
                    }

                    // Scan and extract results are paired by position, so this relies on Extract
                    // returning one entry for each scan result.
                    for (var i = 0; i < supremaScanResult.Count; i++)
                    {
                        fingerprintList.Add(Tuple.Create(supremaScanResult[i], supremaExtractResult[i]));
                    }
                }
                // Like the failure paths, the success path releases all devices once the result is sent.
                sendFingerprintCaptureSuccess(msg, fingerprintList);
                SupremaDevice.ExitAllDevices();
            });
        }

        private void sendFingerprintCaptureProcess(Msg sourceMsg, String text)
        {
            // Progress text goes to the session as it stands when this is called.
            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_CAPTURE_PROCESS", new Dictionary<String, Object>
            {
                { "operation_session_guid", sourceMsg.GetParam("operation_session_guid") },
                { "text", text }
            });
        }

        /// <summary>
        /// Builds one flat message with per-fingerprint keys suffixed by index; for example two
        /// fingerprints give count 2 and finger_type.0, template.0, image.0, has_quality.0 and
        /// quality.0, then the same keys ending in .1.
        /// </summary>
        private void sendFingerprintCaptureSuccess(Msg sourceMsg, List<Tuple<SupremaScanResult, SupremaExtractResult>> fingerprintList)
        {
            var message = new Dictionary<String, Object>
            {
                { "operation_session_guid", sourceMsg.GetParam("operation_session_guid") },
                { "count", fingerprintList.Count }
            };

            for(var i = 0; i < fingerprintList.Count; i++)
            {
                FingerprintIntellectFingerTypes fingerType;
                // The finger position is sent as the enum's integer value; positions not in
                // _fingerTypeValues become 0 (Undefined).
                message[String.Format("finger_type.{0}", i)] = _fingerTypeValues.TryGetValue(fingerprintList[i].Item1.FingerType, out fingerType) ? (Int32)fingerType : (Int32)FingerprintIntellectFingerTypes.Undefined;
                message[String.Format("template.{0}", i)] = Convert.ToBase64String(fingerprintList[i].Item2.Template);
                // The raw image bytes are built into a bitmap of the scanned width and height,
                // converted to a byte array and then Base64 encoded.
                message[String.Format("image.{0}", i)] = Convert.ToBase64String(SupremaBitmapUtils.BitmapToByteArray(SupremaBitmapUtils.RawDataToBitmap(fingerprintList[i].Item1.ImageData, fingerprintList[i].Item1.Width, fingerprintList[i].Item1.Height)));
                message[String.Format("has_quality.{0}", i)] = "1";
                message[String.Format("quality.{0}", i)] = fingerprintList[i].Item2.Quality;
            }

            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_CAPTURE_SUCCESS", message);
        }

        private void sendFingerprintCaptureFail(Msg sourceMsg, String error)
        {
            // Failures carry only the error text and the request's operation_session_guid.
            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_CAPTURE_FAIL", new Dictionary<String, Object>
            {
                { "operation_session_guid", sourceMsg.GetParam("operation_session_guid") },
                { "error", error }
            });
        }

        /// <summary>
        /// Verification compares template pairs supplied in the request and never opens a scanner,
        /// so no device calls appear in this path.
        /// </summary>
        private void verification(Msg msg)
        {
            // Copied before queuing so that a parameter change while the task waits does not
            // affect this request.
            var securityLevel = _securityLevel;

            _taskManager.Add(() =>
            {
                var count = msg.GetParamAsInt32("count");
                var templateList = new List<Tuple<Byte[], Byte[]>>(count);
                // Pair i is read from template1.i and template2.i; any exception while decoding,
                // such as invalid Base64, ends the whole request with FormatError.
                for(var i = 0; i < count; i++)
                {
                    try
                    {
                        templateList.Add(Tuple.Create(Convert.FromBase64String(msg.GetParam(String.Format("template1.{0}", i))), Convert.FromBase64String(msg.GetParam(String.Format("template2.{0}", i)))));
                    }
                    catch
                    {
                        sendFingerprintVerificationFail(msg, Properties.Resources.FormatError);
                        return;
                    }
                }
                     
                List<SupremaVerificationResult> supremaVerificationResult;
                // Produces one result per template pair, compared at the copied security level.
                UFM_STATUS errorMsg = SupremaDevice.Verification(templateList, securityLevel, out supremaVerificationResult);
                if (errorMsg != UFM_STATUS.OK)
                {
                    sendFingerprintVerificationFail(msg, ErrorHelper.GetString(errorMsg));
                    return;
                }

                sendFingerprintVerificationSuccess(msg, supremaVerificationResult);
            });
        }

        private void sendFingerprintVerificationFail(Msg sourceMsg, String error)
        {
            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_VERIFICATION_FAIL", new Dictionary<String, Object>
            {
                { "operation_session_guid", sourceMsg.GetParam("operation_session_guid") },
                { "error", error }
            });
        }

        private void sendFingerprintVerificationSuccess(Msg sourceMsg, List<SupremaVerificationResult> supremaVerificationResult)
        {
            // Keys follow the same index pattern as capture; for example three pairs give count 3
            // and match_result.0 to match_result.2.
            var message = new Dictionary<String, Object>()
            {
                { "operation_session_guid", sourceMsg.GetParam("operation_session_guid") },
                { "count", supremaVerificationResult.Count }
            };

            for (var i = 0; i < supremaVerificationResult.Count; i++)
            {
                // Unlike authentication, the flags and match results here are sent as Boolean
                // values, not as 1 or 0.
                message[String.Format("has_match_result.{0}", i)] = true;
                message[String.Format("match_result.{0}", i)] = supremaVerificationResult[i].Verified;
                message[String.Format("has_match_score.{0}", i)] = true;
                message[String.Format("match_score.{0}", i)] = supremaVerificationResult[i].MatchScore;
            }

            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_VERIFICATION_SUCCESS", message);
        }

        /// <summary>
        /// Authentication takes one live single-finger scan and matches its template against every
        /// stored pair in the request.
        /// </summary>
        private void autentification(Msg msg)
        {
            // Settings are copied before queuing, so a parameter change arriving while the task
            // waits does not alter this authentication.
            var automaticCalibrate = _automaticCalibrate;
            var sensitivityMode = _sensitivityMode;
            var securityLevel = _securityLevel;

            _taskManager.Add(() =>
            {
                var templateList = new List<Tuple<Byte[], Byte[]>>();
                var count = msg.GetParamAsInt32("count");
                // Stored pairs are decoded before any device is opened, so a format error ends the
                // task without touching the scanner.
                for (var i = 0; i < count; i++)
                {
                    try
                    {
                        var template1 = Convert.FromBase64String(msg.GetParam(String.Format("template1.{0}", i)));
                        var template2 = Convert.FromBase64String(msg.GetParam(String.Format("template2.{0}", i)));
                        templateList.Add(Tuple.Create(template1, template2));
                    }
                    catch
                    {
                        sendFingerprintAutentificationFail(msg, Properties.Resources.FormatError);
                        return;
                    }
                }

                sendFingerprintAutentificationProcess(msg, Properties.Resources.InitializeDevice);
                SupremaDevice[] supremaRS;
                var result = SupremaDevice.GetAllDevices(out supremaRS);
                if (result != RSNetError.ERROR_NONE)
                {
                    sendFingerprintAutentificationFail(msg, ErrorHelper.GetString(result));
                    SupremaDevice.ExitAllDevices();
                    return;
                }
                if (supremaRS.Length == 0)
                {
                    sendFingerprintAutentificationFail(msg, ErrorHelper.GetString(RSNetError.ERROR_CANNOT_FIND_DEVICE));
                    SupremaDevice.ExitAllDevices();
                    return;
                }

                var fingerprintList = new List<Tuple<SupremaScanResult, SupremaExtractResult>>();

                // Calibration runs once here, since authentication performs only one scan.
                if (automaticCalibrate)
                {
                    sendFingerprintAutentificationProcess(msg, Properties.Resources.Calibrate);
                    result = supremaRS[0].Calibrate();
                    if (result != RSNetError.ERROR_NONE)
                    {
                        sendFingerprintAutentificationFail(msg, ErrorHelper.GetString(result));
                        SupremaDevice.ExitAllDevices();
                        return;
                    }
                }

                sendFingerprintAutentificationProcess(msg, String.Format(Properties.Resources.ScaningN, Properties.Resources.FingerprintIntellectCaptureMode_OneFinger));
                List<SupremaScanResult> supremaScanResult = null;
                // The capture mode is always one flat finger, whatever the request holds; only the
                // sensitivity comes from the settings.
                result = supremaRS[0].Scan(RSNetCaptureMode.SingleFinger, sensitivityMode, RSNetSlapType.Single, out supremaScanResult);
                if (result != RSNetError.ERROR_NONE)
                {
                    sendFingerprintAutentificationFail(msg, ErrorHelper.GetString(result));
                    SupremaDevice.ExitAllDevices();
                    return;
                }

                List<SupremaExtractResult> supremaExtractResult;
                UFE_STATUS extractResult = SupremaDevice.Extract(supremaScanResult, out supremaExtractResult);
                if (extractResult != UFE_STATUS.OK)
                {
                    sendFingerprintAutentificationFail(msg, ErrorHelper.GetString(extractResult));
                    SupremaDevice.ExitAllDevices();
                    return;
                }

                List<SupremaAutentificationResult> supremaAutentificationResult;
                // Only the first extracted template is matched; the result list holds one entry
                // per stored pair.
                UFM_STATUS autentificationResult = SupremaDevice.Autentification(supremaExtractResult[0].Template, templateList, securityLevel, out supremaAutentificationResult);
                if (autentificationResult != UFM_STATUS.OK)
                {
                    sendFingerprintAutentificationFail(msg, ErrorHelper.GetString(autentificationResult));
                    SupremaDevice.ExitAllDevices();
                    return;
                }

                // The reply carries the image and quality of the first scan result only.
                sendFingerprintAutentificationSuccess(msg, supremaScanResult[0], supremaExtractResult[0], supremaAutentificationResult);
                SupremaDevice.ExitAllDevices();
            });
        }

        private void sendFingerprintAutentificationProcess(Msg sourceMsg, String text)
        {
            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_AUTENTIFICATION_PROCESS", new Dictionary<String, Object>
            {
                { "operation_session_guid", sourceMsg.GetParam("operation_session_guid") },
                { "text", text }
            });
        }

        /// <summary>
        /// The message holds the scanned image and its quality once, then for each stored pair i a
        /// match result and two match scores, each score with its has_ flag.
        /// </summary>
        private void sendFingerprintAutentificationSuccess(Msg sourceMsg, SupremaScanResult supremaScanResult, SupremaExtractResult supremaExtractResult, List<SupremaAutentificationResult> supremaAutentificationResult)
        {
            var message = new Dictionary<String, Object>
            {
                { "operation_session_guid", sourceMsg.GetParam("operation_session_guid") },
                { "image", Convert.ToBase64String(SupremaBitmapUtils.BitmapToByteArray(SupremaBitmapUtils.RawDataToBitmap(supremaScanResult.ImageData, supremaScanResult.Width, supremaScanResult.Height))) },
                { "has_quality", 1 },
                { "quality", supremaExtractResult.Quality },
                { "count", supremaAutentificationResult.Count }
            };

            for (var i = 0; i < supremaAutentificationResult.Count; i++)
            {
                message[String.Format("match_result.{0}", i)] = supremaAutentificationResult[i].Verified;
                // Replaces the Boolean just stored with an integer: Verified true becomes 1, false
                // becomes 0.
                message[String.Format("match_result.{0}", i)] = (Boolean)message[String.Format("match_result.{0}", i)] ? 1 : 0;
                message[String.Format("has_match_score1.{0}", i)] = 1;
                message[String.Format("match_score1.{0}", i)] = supremaAutentificationResult[i].MatchScore1;
                message[String.Format("has_match_score2.{0}", i)] = 1;
                message[String.Format("match_score2.{0}", i)] = supremaAutentificationResult[i].MatchScore2;
            }

            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_AUTENTIFICATION_SUCCESS", message);
        }

        private void sendFingerprintAutentificationFail(Msg sourceMsg, String error)
        {
            sendExtentionMessage(_extSession, "PEXT_FINGERPRINTS_AUTENTIFICATION_FAIL", new Dictionary<String, Object>
            {
                { "operation_session_guid", sourceMsg.GetParam("operation_session_guid") },
                { "error", error }
            });
        }

        /// <summary>
        /// Maps the integer sensitivity parameter to the scanner mode; any other number is handled
        /// by the fallback in setParams.
        /// </summary>
        private static Dictionary<Int32, RSNetSensitivityMode> _sensitivityModeValues = new Dictionary<Int32, RSNetSensitivityMode>
        {
            { 0, RSNetSensitivityMode.Normal },
            { 1, RSNetSensitivityMode.High },
            { 2, RSNetSensitivityMode.Higher },
            { 3, RSNetSensitivityMode.Highest }
        };
    }
}

/*
 * Terminal device object. It relays core door and lock commands to the SDK, turns terminal status
 * events into state sets, and writes configuration reads back as object parameters. It also runs a
 * biometric capture session for one extension client at a time. A session is accepted only while
 * the terminal is connected and no other session is open. CAPTURE_FACE starts face registration in
 * the SDK. Blocks then arrive through ProcessFaceRegistration until the set is assembled and sent
 * as base64. STOP_CAPTURE or the end of the session halts the capture. Access rights come from
 * SprParser access points that name this object.
 */
using ITV.Misc;
using QuadeDor.jalrofen_run.Errors;
using System;
using QuadeDor.jalrofen_run.SDK.Data;
using QuadeDor.jalrofen_run.SDK.Errors;
using QuadeDor.jalrofen_run.SDK.Events;
using QuadeDor.jalrofen_run.SprHelper;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using QuadeDor.jalrofen_run.IntellectObjects.Base;
using QuadeDor.jalrofen_run.SDK.Server;
using SharpHandlers;
using SharpUtils;

namespace QuadeDor.jalrofen_run.IntellectObjects
{
    internal class IntellectTerminal : IntellectDevice
    {
        /// <summary>
        /// True from a successful CAPTURE_FACE start until completion, cancellation or stopCapture;
        /// a second CAPTURE_FACE is ignored while it is set.
        /// </summary>
        private bool _faceCaptureInProgress;
        /// <summary>
        /// The one extension session allowed at a time; every capture message is sent to it, and
        /// messages from other sessions are ignored.
        /// </summary>
        private ISession _extSession;
        /// <summary>
        /// Buffer that collects face blocks; it is created when block 1 arrives and set to null on
        /// completion or cancellation.
        /// </summary>
        private FaceData _tempFacesData;

        public IntellectTerminal(Msg message)
            : base(message)
        {
            _extSession = null;
            _tempFacesData = null;
            _faceCaptureInProgress = false;

            initExtentionManager();
        }

        protected override void onExtentionSessionStarted(ISession session, Msg message)
        {
            // A second client is refused while a session is open, and any client is refused while
            // the terminal is disconnected; the reject text tells which case applied.
            if (_extSession == null && ConnectedState)
            {
                _extSession = session;
                sendExtentionMessage(session, "SESSION_ACCEPTED", "info", "Ready to capture biometric data.");
            }
            else
            {
                sendExtentionMessage(session, "SESSION_REJECT", "info", _extSession != null ? "Another session in progress!" : "Terminal offline!");
            }
        }


        /// <summary>
        /// currentIndex counts from 1, and the pair (0, 0) means the registration was cancelled.
        /// With totalNumber 3, block 1 creates FaceData(3), each block sends "Registration: n of
        /// 3", and the assembled data is sent once PushBlock reports the set complete.
        /// </summary>
        internal void ProcessFaceRegistration(int currentIndex, int totalNumber, byte[] facesData)
        {            
            // Cancellation clears the buffer and the flag, so the next capture starts with a fresh
            // buffer.
            if (currentIndex == 0 && totalNumber == 0)
            {
                _tempFacesData = null;
                _faceCaptureInProgress = false;
                sendExtentionMessage(_extSession, "SESSION_INFO", "info", "Registration canceled!");
                return;
            }

            if (currentIndex == 1)
            {
                _tempFacesData = new FaceData(totalNumber);
            }

            sendExtentionMessage(_extSession, "SESSION_INFO", "info", String.Format("Registration: {0} of {1}", currentIndex, totalNumber));

            if (_tempFacesData.PushBlock(facesData))
            {
                sendExtentionMessage(_extSession, "FACE_CAPTURED", "jalrofen_faces", _tempFacesData.PrepareBase64Data());
                _tempFacesData = null;
                _faceCaptureInProgress = false;
            }
        }

        internal void ProcessFaceRegWalkThrough(byte[] templateData)
        {
            // templateData?.Length lets the trace run even when no array was passed.
            Trace.WriteLine(string.Format("Obvetix Jalrofen: ProcessFaceRegWalkThrough. ArLen {0}", templateData?.Length));
            
            // The template is sent as base64 under "jalrofen_faces_pro", while the block-based
            // path uses "jalrofen_faces".
            sendExtentionMessage(_extSession, "FACE_CAPTURED", "jalrofen_faces_pro", Convert.ToBase64String(templateData));
        }

        internal void ProcessPhotoRegistration(string photoData)
        {
            Trace.WriteLine("Obvetix Jalrofen: ProcessPhotoRegistration.");
            sendExtentionMessage(_extSession, "PHOTO_CAPTURED", "jalrofen_photo", photoData);
        }

        /// <summary>
        /// Returns true only if a capture was running, in which case the SDK is told to stop
        /// registration; callers use the result to decide whether to report the stop.
        /// </summary>
        private bool stopCapture()
        {
            if (_faceCaptureInProgress)
            {
                UCSAPIData.Get().FaceRegistration(Id, DevInfo, false);
                _faceCaptureInProgress = false;
                return true;
            }

            return false;
        }

        protected override void onExtentionSessionEnded(ISession session)
        {
            // Only the session that owns the capture can end it; other sessions closing leave it
            // running.
            if (_extSession != null && _extSession == session)
            {
                stopCapture();
                _extSession = null;
            }
        }

        protected override void onExtentionSessionMessage(ISession session, Msg message)
        {
            // Messages are dropped unless they come from the accepted session and the terminal
            // already has device info, which FaceRegistration requires.
            if (_extSession == null || _extSession != session || DevInfo == null)
            {
                return;
            }


            switch (message.Action)
            {
                case "STOP_CAPTURE":
                    if (stopCapture())
                    {
                        sendExtentionMessage(_extSession, "SESSION_INFO", "info", "Face registration has been stopped.");
                    }
                    break;

                case "CAPTURE_FACE":
                    if (_faceCaptureInProgress == false)
                    {
                        // The flag is set only after the SDK reports success, so a failed start
                        // can be retried with another CAPTURE_FACE.
                        var error = UCSAPIData.Get().FaceRegistration(Id, DevInfo, true);

                        if (error.IsSuccess)
                        {
                            _faceCaptureInProgress = true;
                            sendExtentionMessage(_extSession, "SESSION_INFO", "info", "Face registration started...");
                        }
                        else
                        {
                            sendExtentionMessage(_extSession, "SESSION_INFO", "info", String.Format("Failed to start face registration ({0})", error.Message));
                        }
                    }
                    break;

                default:
                    return;
            }

        }


        /// <summary>
        /// A terminal acts as its own single door, with number 1.
        /// </summary>
        protected override Dictionary<int, IntellectBase> getSuitableDoors()
        {
            return new Dictionary<int, IntellectBase> { { 1, this } };
        }

        /// <summary>
        /// Every access log event is attributed to the terminal itself.
        /// </summary>
        protected override IntellectBase getLogObject(JalrofenAccessLogEvent accessLogEvent)
        {
            return this;
        }

        protected override void doRequestConfiguration()
        {
            UCSAPIData.Get().DoRequestTerminalOption(Id);
        }

        internal void ProcessTerminalOption(JalrofenTerminalOption option)
        {
            // Runs on a worker task, so the caller's thread does not wait for the system message
            // or the object update; each option field is written to one named object parameter.
            Task.Run((() =>
            {
                SendSystemMessage("Configuration read.");
                UpdateObject(new Dictionary<string, object>
                {
                    {"sec_1to1", option.SecurityLevel1To1},
                    {"sec_1ton", option.SecurityLevel1ToN},
                    {"id_length", option.InputIDLength},
                    {"apb", option.Antipassback},
                    {"sound", option.Sound},
                    {"auth_mode", option.Authentication},
                    {"app_mode", option.Application},
                    {"id_type", option.InputIDType},
                    {"acs_mode", option.AccessLevel},
                    {"tm_ip", option.TerminalIP},
                    {"tm_net", option.TerminalSubnet},
                    {"tm_gate", option.TerminalGateway},
                    {"srv_ip", option.ServerIP},
                    {"srv_port", option.ServerPort},
                    {"akey", option.AutoEnterKey},
                    {"dyn_ip", option.DynamicIP}
                });
            }));
        }

        protected override void onMessage(Msg message)
        {
            // While disconnected, every command in this switch is dropped without a reply.
            if (!ConnectedState)
            {
                return;
            }

            switch (message.Action)
            {
                case "DOOR_TOPEN":
                    doApiWithErrorCheck(api => api.SetDoorStatusToTerminal(Id, JalrofenDoorStatus.TemporarilyOpen), "Executed 'Door temporarily open'");
                    break;

                case "DOOR_OPEN":
                    doApiWithErrorCheck(api => api.SetDoorStatusToTerminal(Id, JalrofenDoorStatus.Unlock), "Executed 'Door open'");
                    break;

                case "DOOR_CLOSE":
                    doApiWithErrorCheck(api => api.SetDoorStatusToTerminal(Id, JalrofenDoorStatus.Lock), "Executed 'Door close'");
                    break;

                case "TM_LOCK":
                    doApiWithErrorCheck(api => api.TerminalLockUnlock(Id, true), "Executed 'Terminal lock'");
                    break;

                case "TM_UNLOCK":
                    doApiWithErrorCheck(api => api.TerminalLockUnlock(Id, false), "Executed 'Terminal unlock'");
                    break;

                case "READ_CFG_DEV":
                    doApiWithErrorCheck(api => api.DoRequestTerminalOption(Id), "Executed 'Request terminal configuration'");
                    break;

                case "WRITE_CFG_DEV":
                    doWriteCfg();
                    break;

                case "WRITE_USERS_DEVICE":
                    WriteAccessData();
                    break;
            }
        }


        private void doWriteCfg()
        {
            JalrofenTerminalOption jalrofenTerminalOption;
            // The values to write come from the object's current parameters; if they fail to
            // parse, nothing is sent to the device.
            if (!JalrofenTerminalOption.TryParse(ItvParams, out jalrofenTerminalOption))
            {
                SendSystemMessage("Configuration writing error. Invalid input data");
                return;
            }

            doApiWithErrorCheck(api => api.DoWriteTerminalOption(Id, jalrofenTerminalOption));
        }

        internal void ProcessTerminalLockUnlock(bool lockStatus)
        {
            SendSystemMessage(lockStatus ? "Locked" : "Unlocked");
        }

        /// <summary>
        /// The code defaults to Never. The method returns true with the Always code when the user
        /// is always-level. It also returns true when one of the user's active access points names
        /// this object and has TimeZone -1 or a value from 1 to 9999. TimeZone 0 or 10000 does not
        /// qualify, and neither does an access point on another object.
        /// </summary>
        internal override bool TryGetUserLevelCode(User user, out string code)
        {
            code = JalrofenAccessGroup.Never.Code;

            if (user.IsAlwaysLevel)
            {
                code = JalrofenAccessGroup.Always.Code;
                return true;
            }

            string version;

            // Without a cached version for this terminal, access is not resolved, and the method
            // returns false with the Never code (unless the user is always-level, which is checked
            // first).
            if (!UCSAPIData.Get().TryGetCachedVersion(this, out version))
            {
                return false;
            }

            if (SprParser.Get().GetAccessPoints(user, true).Any(ap =>
                    ap.Type == CoreType &&
                    ap.Id == CoreId &&
                    (ap.TimeZone == -1 || (ap.TimeZone >= 1 && !(ap.TimeZone > 9999)))))
            {
                code = JalrofenAccessGroup.Always.Code;
                return true;
            }

            return false;
        }

        internal void ProcessTerminalStatus(JalrofenTerminalStatusEventArgs e)
        {
            // Builds the state set on a worker task. A disconnected terminal reports only
            // DISCONNECTED. Otherwise CoverStatus 1, a non-zero TerminalStatus, and DoorStatus 3
            // or 4 each add one state. A door state is added only when none of these apply.
            // Example: cover 1 with DoorStatus 1 gives only COVER_OPENED; cover 0, TerminalStatus
            // 0 and DoorStatus 1 gives DOOR_OPENED.
            Task.Run((() =>
            {
                var newStates = new List<string>();

                if (!ConnectedState)
                {
                    newStates.Add("DISCONNECTED");
                }
                else
                {
                    if (e.CoverStatus == 1)
                    {
                        newStates.Add("COVER_OPENED");
                    }

                    if (e.TerminalStatus != 0)
                    {
                        newStates.Add("LOCKED");
                    }

                    if (e.DoorStatus == 3)
                    {
                        newStates.Add("DOOR_FOPEN");
                    }

                    if (e.DoorStatus == 4)
                    {
                        newStates.Add("DOOR_NCLOSED");
                    }

                    if (newStates.Count == 0)
                    {
                        newStates.Add(e.DoorStatus == 1 ? "DOOR_OPENED" : "DOOR_CLOSED");
                    }
                }

                // Sends a state message only when the set differs from the cached one.
                compareAndSendNewStates(newStates);
            }));
        }

        protected override List<JalrofenAccessGroup> generateAllAccessGroups()
        {
            return SprConverter.GenerateAllAccessGroup(this);
        }
    }
}

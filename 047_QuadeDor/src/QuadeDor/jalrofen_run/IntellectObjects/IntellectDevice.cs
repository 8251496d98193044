/*
 * Base for Intellect objects that stand for a terminal reached through the UCSAPIData singleton.
 * The object is registered there under its "_id" parameter. It subscribes to SprParser user, level
 * and time-zone changes on init and unsubscribes on delete, and it pushes those changes to the
 * terminal only while ConnectedState is true. Link events set ConnectedState and DevInfo. A
 * successful link then fetches log events and, when the parent server reports it pending, a
 * configuration. Access-log and verification callbacks look users up in SprParser, check them with
 * verifyUser, answer the terminal and raise ACCESS_* messages, mostly on background tasks.
 */
using ITV.Misc;
using QuadeDor.jalrofen_run.IntellectObjects.Base;
using QuadeDor.jalrofen_run.SDK;
using QuadeDor.jalrofen_run.SDK.Data;
using QuadeDor.jalrofen_run.SDK.Server;
using QuadeDor.jalrofen_run.SprHelper;
using SharpUtils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace QuadeDor.jalrofen_run.IntellectObjects
{
    abstract class IntellectDevice : IntellectBase
    {
        /// <summary>
        /// Re-parsed from parameters on init and on every parameter change. It is the fallback when
        /// a user's own options name neither this device's guid nor the server's guid, and it is
        /// passed by ref to SprConverter.
        /// </summary>
        protected PersonOptions _defPersonOption;

        #region abstract

        /// <summary>
        /// Called from ProcessDeviceLinkOk only when the parent server reports this terminal's
        /// configuration as pending.
        /// </summary>
        protected abstract void doRequestConfiguration();

        /// <summary>
        /// Picks the object that ProcessRealtimeAccessLog raises its message from; a null result
        /// makes the device itself the sender.
        /// </summary>
        protected abstract IntellectBase getLogObject(JalrofenAccessLogEvent accessLogEvent);

        /// <summary>
        /// Used both by level changes and by WriteAccessData to build the full set of access groups
        /// written to the terminal.
        /// </summary>
        protected abstract List<JalrofenAccessGroup> generateAllAccessGroups();

        internal abstract bool TryGetUserLevelCode(User user, out string code);

        /// <summary>
        /// Keys are door numbers starting at 1; verifyUser stores each door's result at index key
        /// minus 1 of AvaliableDoors.
        /// </summary>
        protected abstract Dictionary<int, IntellectBase> getSuitableDoors();

        #endregion abstract

        #region properties

        /// <summary>
        /// Key used in every UCSAPIData call for this terminal; it stays 0 until updateId reads
        /// "_id".
        /// </summary>
        internal int Id { get; private set; }

        internal bool ConnectedState { get; private set; }

        internal Guid DeviceGuid { get; private set; }

        /// <summary>
        /// Set only when ProcessDeviceLinkOk recognises the version string; null while disconnected
        /// or unsupported.
        /// </summary>
        internal Utils.DeviceInfo DevInfo { get; private set; }

        #endregion properties

        #region constructors

        public IntellectDevice(Msg message)
            : base(message)
        {
            ConnectedState = false;
            DevInfo = null;
        }

        #endregion constructors

        #region parameters

        /// <summary>
        /// Only when "_id" differs from the current Id does it store the new value and then remove
        /// and re-add the device in UCSAPIData; an unchanged id causes no re-registration.
        /// </summary>
        private void updateId()
        {
            var newId = ItvParams.GetParamAsInt32("_id");
            if (newId != Id)
            {
                Id = newId;
                UCSAPIData.Get().RemoveDevice(this);
                UCSAPIData.Get().AddDevice(this);
            }
        }

        #endregion parameters

        #region overrides

        protected override void onInit(Msg message)
        {
            base.onInit(message);

            updateId();
            Guid dGuid;
            // A "guid" value that does not parse leaves DeviceGuid as Guid.Empty.
            DeviceGuid = Guid.TryParse(message.GetParam("guid"), out dGuid) ? dGuid : Guid.Empty;

            _defPersonOption = PersonOptions.Parse(message);

            //подписка на апдейты динамики
            SprParser.Get().OnUserDynamic += onUserDynamic;
            SprParser.Get().OnLevelDynamic += onLevelDynamic;
            SprParser.Get().OnTimeZoneDynamic += onTimeZoneDynamic;
        }

        protected override void onSetParams(Msg oldParams)
        {
            updateId();

            // Parsed from ItvParams rather than oldParams, so the options follow the new parameter
            // values.
            _defPersonOption = PersonOptions.Parse(ItvParams);
        }

        protected override void onDelete()
        {
            // SprParser is a shared singleton, so the handlers must be detached here, or the
            // deleted object would stay reachable and keep reacting to changes. The device is then
            // taken out of UCSAPIData.
            SprParser.Get().OnUserDynamic -= onUserDynamic;
            SprParser.Get().OnLevelDynamic -= onLevelDynamic;
            SprParser.Get().OnTimeZoneDynamic -= onTimeZoneDynamic;

            UCSAPIData.Get().RemoveDevice(this);
        }

        #endregion overrides

        #region API processing events

        /// <summary>
        /// Clears ConnectedState and DevInfo first, which stops the dynamic-change handlers and log
        /// processing from touching the terminal. It then sends both the DISCONNECTED state and the
        /// DISCONNECTED event.
        /// </summary>
        internal void ProcessDeviceLinkLost()
        {
            ConnectedState = false;
            DevInfo = null;

            compareAndSendNewStates(new List<string> { "DISCONNECTED" });
            SendMessage("DISCONNECTED", "");
        }

        /// <summary>
        /// An unrecognised version marks the device disconnected and reports it, skipping state
        /// messages, configuration and log requests. On success, CONNECTED goes out with the
        /// version stripped of newlines, then any pending configuration is requested and the
        /// terminal's log events are fetched.
        /// </summary>
        internal void ProcessDeviceLinkOk(string version)
        {
            Utils.DeviceInfo info;
            if (!Utils.TryGetDeviceInfo(version, out info))
            {
                ConnectedState = false;
                DevInfo = null;
                SendSystemMessage($"*!NOT SUPPORTED!* {version}");
                return;
            }

            DevInfo = info;

            ConnectedState = true;

            compareAndSendNewStates(new List<string> { "CONNECTED" });
            SendMessage("CONNECTED", version.Replace("\n", string.Empty));

            if ((GetParent<IntellectServer>()).IsTerminalConfigurationPending(Id))
                doRequestConfiguration();

            UCSAPIData.Get().RequestLogEvents(Id);
        }

        internal void ProcessDeviceConfigurationWritten()
        {
            SendSystemMessage("Configuration written.");
        }

        internal void ProcessTerminalGetUser(JalrofenUser user)
        {
            SendSystemMessage($"User {user.UserId}, level: {user.AccessGroup}");
        }

        /// <summary>
        /// Builds ACCESS_IN or ACCESS_DENIED for checks made on the server side. param0 is the auth
        /// prefix followed by name, surname and patronymic (blank parts skipped) or "Unknown", so
        /// an unknown user with prefix "@[Wrong ID]" gives "@[Wrong ID]Unknown". param1 is the user
        /// id when known, and date and time come from the server clock. A non-null eventObj sends
        /// the message instead of the device.
        /// </summary>
        protected void sendServerEmulatedAccessEvent(User user, bool autorized, string authTypeString, IntellectBase eventObj = null)
        {
            StringBuilder resultName = new StringBuilder(authTypeString);
            if (user == null)
                resultName.Append("Unknown");
            else
            {
                resultName.AppendFormat(user.Name);
                string surname = user.ExtendedParams["surname"];
                if (!string.IsNullOrWhiteSpace(surname))
                    resultName.AppendFormat(" {0}", surname);
                string patronymic = user.ExtendedParams["patronymic"];
                if (!string.IsNullOrWhiteSpace(patronymic))
                    resultName.AppendFormat(" {0}", patronymic);
            }

            Dictionary<string, object> prms = new Dictionary<string, object>
                { { "param0", resultName.ToString() },
                  { "date", DateTime.Now.ToString("dd-MM-yy") },
                  { "time", DateTime.Now.ToString("HH:mm:ss") } };
            if (user != null)
                prms["param1"] = user.Id;

            if (eventObj == null)
                SendMessage(autorized ? "ACCESS_IN" : "ACCESS_DENIED", prms);
            else
                eventObj.SendMessage(autorized ? "ACCESS_IN" : "ACCESS_DENIED", prms);
        }

        /// <summary>
        /// Ignored when the event is null or the device is disconnected. Otherwise the event
        /// becomes one Intellect message built on a background task, so this returns before the
        /// message is built.
        /// </summary>
        internal void ProcessRealtimeAccessLog(JalrofenAccessLogEvent accessLogEvent)
        {
            if (accessLogEvent == null || !ConnectedState) return;

            Task.Run(() => {
                User user = null;

                // Negative user ids skip the lookup in the user list.
                if (accessLogEvent.UserId >= 0)
                    SprParser.Get().IntellectUsers.TryGetValue(accessLogEvent.UserId.ToString(), out user);

                // Authentication types not listed keep the "(?)" text.
                string authText = "(?)";
                switch (accessLogEvent.AuthType)
                {
                    case AuthenticationTypes.Finger1N:
                        authText = "1:N FP";
                        break;
                    case AuthenticationTypes.Finger11:
                        authText = "1:1 FP";
                        break;
                    case AuthenticationTypes.FingerCard:
                        authText = "FP + Card";
                        break;
                    case AuthenticationTypes.Card:
                        authText = "Card";
                        break;
                    case AuthenticationTypes.Password:
                        authText = "Pass";
                        break;
                    case AuthenticationTypes.Face1N:
                        authText = "1:N Face";
                        break;
                    case AuthenticationTypes.Face11:
                        authText = "1:1 Face";
                        break;
                }

                // The prefix combines auth text and mode, e.g. "[1:N FP, Out] ".
                StringBuilder resultName = new StringBuilder($"[{authText}, {accessLogEvent.AuthMode}] ");
                // With no id match, a card number is tried next and marked "(*)". Without a card,
                // a non-negative id is shown as "(-id)", e.g. id 12 gives "(-12) ", and "Unknown"
                // is appended later.
                if (user == null)
                {
                    if (!string.IsNullOrWhiteSpace(accessLogEvent.RFID))
                    {
                        user = User.GetUserByCard(null, accessLogEvent.RFID);
                        resultName.Append("(*) ");
                    }
                    else if (accessLogEvent.UserId >= 0)
                        resultName.Append($"(-{accessLogEvent.UserId}) ");
                }

                IntellectBase eventObj = getLogObject(accessLogEvent);
                if (eventObj == null)
                    eventObj = this;

                // Unauthorized events are always ACCESS_DENIED; authorized ones become ACCESS_OUT1
                // for the Leave and Out modes and ACCESS_IN for every other mode.
                string messageName = "ACCESS_DENIED";
                if (accessLogEvent.IsAuthorized)
                    switch (accessLogEvent.AuthMode)
                    {
                        case AuthenticationModes.Leave:
                        case AuthenticationModes.Out:
                            messageName = "ACCESS_OUT1";
                            break;
                        default:
                            messageName = "ACCESS_IN";
                            break;
                    }

                // Addressed to eventObj's type and id, so a door returned by getLogObject appears
                // as the event source.
                Msg message = new Msg(eventObj.CoreType, eventObj.CoreId, messageName);

                if (user != null)
                {
                    resultName.AppendFormat(user.Name);
                    string surname = user.ExtendedParams["surname"];
                    if (!string.IsNullOrWhiteSpace(surname))
                        resultName.AppendFormat(" {0}", surname);
                    string patronymic = user.ExtendedParams["patronymic"];
                    if (!string.IsNullOrWhiteSpace(patronymic))
                        resultName.AppendFormat(" {0}", patronymic);
                    message.SetParam("param1", user.Id);
                }
                else
                {
                    // With no matched user, the raw card text is shown with a 0x prefix, e.g. RFID
                    // "1A2B" gives "0x1A2B".
                    if (!string.IsNullOrWhiteSpace(accessLogEvent.RFID))
                        resultName.Append($"0x{accessLogEvent.RFID}");
                    else
                        resultName.Append("Unknown");
                }
                message.SetParam("param0", resultName.ToString());

                // Card parameters are added whenever card text is present, even for matched users,
                // with the facility code fixed at "0".
                if (!string.IsNullOrWhiteSpace(accessLogEvent.RFID))
                {
                    message.SetParam("facility_code", "0");
                    message.SetParam("card", accessLogEvent.RFID);
                }

                DateTime date;
                // If the terminal's date text does not parse, the message carries no date or time.
                if (DateTime.TryParse(accessLogEvent.DateTime, out date))
                {
                    message.SetParam("date", date.ToString("dd-MM-yy"));
                    message.SetParam("time", date.ToString("HH:mm:ss"));
                }

                TreeBase.SendMessage(message);
            });
        }

        /// <summary>
        /// Runs one UCSAPIData call and reports its error text, or the optional success text if it
        /// is not blank, as a system message. It returns whether the call succeeded.
        /// </summary>
        protected bool doApiWithErrorCheck(Func<UCSAPIData, JalrofenError> func, string successMessage = null)
        {
            var err = func(UCSAPIData.Get());
            if (!err.IsSuccess)
                SendSystemMessage(err.Message);
            else if (!string.IsNullOrWhiteSpace(successMessage))
                SendSystemMessage(successMessage);

            return err.IsSuccess;
        }

        internal void ProcessDeviceDoorOpen()
        {
            SendSystemMessage("Door/Partition state changed");
        }

        #endregion API processing events

        #region Интеллект специфичное

        /// <summary>
        /// Writes the full set of access times and time zones regenerated from SprConverter, not
        /// only the changed item; nothing is written while disconnected.
        /// </summary>
        private void onTimeZoneDynamic(object sender, DynamicArgs<Timezone> e)
        {
            if (!ConnectedState) return;

            HashSet<JalrofenTimeZone> timezones;
            var allAccessTimes = SprConverter.GenerateAllAccessTimes(out timezones);
            UCSAPIData.Get().WriteAccessTimesData(Id, timezones, allAccessTimes, SendSystemMessage);
        }

        /// <summary>
        /// Like the time-zone handler, it rewrites every access group through
        /// generateAllAccessGroups, and only while connected.
        /// </summary>
        private void onLevelDynamic(object sender, DynamicArgs<Level> e)
        {
            if (!ConnectedState) return;

            UCSAPIData.Get().WriteAccessGroupsData(Id, generateAllAccessGroups(), SendSystemMessage);
        }

        /// <summary>
        /// Acts only when connected, when the server has ACSDynamic on, and when the change carries
        /// at least one user. If the new state converts to a terminal user, that user is added or
        /// updated with 400-size templates. If it does not, the user converted from the old state,
        /// when there is one, is deleted from the terminal.
        /// </summary>
        protected virtual void onUserDynamic(object sender, DynamicArgs<User> e)
        {
            if (!ConnectedState || !GetParent<IntellectServer>().ACSDynamic || (e.ObjNew == null && e.ObjOld == null)) return;

            Guid serverGuid = GetParent<IntellectServer>().ServerGuid;

            var user = SprConverter.ConvertToJalrofenUser(e.ObjNew, this, DeviceGuid, serverGuid, ref _defPersonOption);
            if (user != null)
            {
                var err = UCSAPIData.Get().AddTerminalUser(Id, user, JalrofenTemplateType.Size400);
                if (!err.IsSuccess)
                    SendSystemMessage($"User dynamic modification error ({user.UserId} {user.UserName}) [{err.ToString()}]");
                else
                    SendSystemMessage($"User dynamic modification ({user.UserId} {user.UserName})");
            }
            else
            {
                var oldUser = SprConverter.ConvertToJalrofenUser(e.ObjOld, this, DeviceGuid, serverGuid, ref _defPersonOption);
                if (oldUser != null)
                    doApiWithErrorCheck((api) => api.DeleteTerminalUser(Id, oldUser.UserId), 
                        $"User dynamic removing ({oldUser.UserId} {oldUser.UserName})");
            }
        }

        internal void ProcessUserInfoList(int admins, int users)
        {
            SendSystemMessage($"Users: {users}, Admins {admins}");
        }

        /// <summary>
        /// Full rewrite: time zones, access times, groups and the users generated for this device
        /// go to the terminal in one call, with SendSystemMessage as the reporting callback.
        /// </summary>
        internal virtual void WriteAccessData()
        {
            if (!ConnectedState) return;

            HashSet<JalrofenTimeZone> timezones;
            var accessTimes = SprConverter.GenerateAllAccessTimes(out timezones);
            var accessGroups = generateAllAccessGroups();
            var users = SprConverter.GenerateUsersForDevice(this, DeviceGuid, GetParent<IntellectServer>().ServerGuid, ref _defPersonOption);
            UCSAPIData.Get().WriteAllAccessData(Id, JalrofenTemplateType.Size400, users, timezones, accessTimes, accessGroups, SendSystemMessage);
        }

        internal void CheckAuthTypeWithUserUniqueId(string userUniqueId)
        {
            UCSAPIData.Get().SendAuthTypeAndInfoRescissionToDevice(Id);
        }

        /// <summary>
        /// Unknown ids are refused on the terminal and logged as a denied "@[Wrong ID]Unknown"
        /// event. Known ids get the auth type from their person options, with a result that marks
        /// them accessible and error-free.
        /// </summary>
        internal void CheckAuthTypeWithUserId(int userId)
        {
            Task.Run(() => {
                User u = null;
                if (!SprParser.Get().IntellectUsers.TryGetValue(userId.ToString(), out u))
                {
                    UCSAPIData.Get().SendAuthTypeAndInfoRescissionToDevice(Id);
                    sendServerEmulatedAccessEvent(u, false, "@[Wrong ID]");
                }
                else
                {
                    var authMode = JalrofenAuthType.Create(getUserPersonOptions(u).AuthMode);
                    UCSAPIData.Get().SendAuthTypeAndInfoToTerminal(Id, authMode, new JalrofenVerifyResult() 
                    {
                        Error = JalrofenAutentificationError.None, 
                        IsAccessibility = true,
                        UserId = userId
                    });
                }
            });
        }

        /// <summary>
        /// verifyUser decides door access and auth type, and a passing result is still refused when
        /// the password differs from PinCode. An event is logged only if the terminal accepted the
        /// answer and either password is the last step of the auth type or access was refused.
        /// </summary>
        internal void VerifyPassword(int userId, int authMode, int antipassbackLevel, string password)
        {
            Task.Run(() => {
                User user = null;
                if (!SprParser.Get().IntellectUsers.TryGetValue(userId.ToString(), out user))
                {
                    UCSAPIData.Get().SendAuthResultRescissionToDevice(Id);
                }
                else
                {
                    JalrofenAuthType authType;
                    var result = verifyUser(user, JalrofenAuthType.Create(2), out authType);
                    if (result.IsAuthorized && password != user.PinCode)
                    {
                        result.IsAuthorized = false;
                        result.Error = JalrofenAutentificationError.Unauthorized;
                    }
                    var err = UCSAPIData.Get().SendVerifyResultToTerminal(Id, result);
                    if (err.IsSuccess && (authType.IsFinal(JalrofenAuthType.Identifier.Pass) || !result.IsAuthorized))
                        sendServerEmulatedAccessEvent(user, result.IsAuthorized, authType.Description);
                }
            });
        }

        /// <summary>
        /// Per-user options come from the "jalrofen_user_prms" extended parameter. Options stored
        /// under this device's guid win over those under the server's guid, and _defPersonOption is
        /// used when neither exists.
        /// </summary>
        private PersonOptions getUserPersonOptions(User user)
        {
            Dictionary<Guid, PersonOptions> opts;
            PersonOptionsExtractor.Extract(user.ExtendedParams["jalrofen_user_prms"], out opts);
            PersonOptions personOpt;
            if (!opts.TryGetValue(DeviceGuid, out personOpt) && !opts.TryGetValue(GetParent<IntellectServer>().ServerGuid, out personOpt))
                personOpt = _defPersonOption;
            return personOpt;
        }

        /// <summary>
        /// A null or non-numeric user returns InvalidUser, not accessible, with the caller's auth
        /// type echoed back. Otherwise the auth type comes from the user's person options and each
        /// suitable door is checked, and a blacklisted user is finally refused with Permission
        /// whatever the doors allowed.
        /// </summary>
        private JalrofenVerifyResult verifyUser(User user, JalrofenAuthType initialAuthType, out JalrofenAuthType authType)
        {
            var result = new JalrofenVerifyResult();
            result.AuthorizedTime = DateTime.Now;
            result.IsAuthorized = false;

            int uId = 0;
            if (user == null || !int.TryParse(user.Id, out uId))
            {
                authType = initialAuthType;
                result.IsAccessibility = false;
                result.Error = JalrofenAutentificationError.InvalidUser;
                return result;
            }

            result.UserId = uId;
            result.IsAccessibility = true;
            var personOpt = getUserPersonOptions(user);
            authType = JalrofenAuthType.Create(personOpt.AuthMode);

            var infos = getSuitableDoors();
            // Each door is checked with time zones, transitions and its "region_in" direction. One
            // allowed door authorizes, while Error keeps the last refusal in enumeration order.
            // Example: door 1 allowed and door 2 antipassback give AvaliableDoors[0] true, [1]
            // false, IsAuthorized true and Error Antipassback.
            foreach (var info in infos)
            {
                switch (user.CheckAccessState(info.Value.CoreId, info.Value.CoreType, checkTimeZone: true, checkTransitions: true, direction: info.Value.ItvParams.GetParam("region_in")))
                {
                    case AccessState.AccessAllowed:
                        result.AvaliableDoors[info.Key - 1] = true;
                        result.IsAuthorized = true;
                        break;
                    case AccessState.Antipassback:
                        result.AvaliableDoors[info.Key - 1] = false;
                        result.Error = JalrofenAutentificationError.Antipassback;
                        break;
                    default:
                        result.AvaliableDoors[info.Key - 1] = false;
                        result.Error = JalrofenAutentificationError.Permission;
                        break;
                }
            }

            if (personOpt.Blacklist)
            {
                result.IsAuthorized = false;
                result.Error = JalrofenAutentificationError.Permission;
            }

            return result;
        }

        /// <summary>
        /// Derived types may override this to pick a different sender by device id; the base
        /// returns the device itself.
        /// </summary>
        protected virtual IntellectBase getEventObject(int deviceId)
        {
            return this;
        }

        /// <summary>
        /// Answers success for any id present in the user list and failure otherwise; this method
        /// consults no passage history.
        /// </summary>
        internal void VerifyAntipassback(int userId)
        {
            Task.Run(() => {
                User user = null;
                if (!SprParser.Get().IntellectUsers.TryGetValue(userId.ToString(), out user))
                    UCSAPIData.Get().SendAPBResultToTerminal(Id, userId, false);
                else
                    UCSAPIData.Get().SendAPBResultToTerminal(Id, userId, true);
            });
        }

        /// <summary>
        /// Card text is upper-cased and stripped of leading zeros before matching stored cards with
        /// facility "0", e.g. "00ab12" becomes "AB12". A missing match leaves user null, which
        /// verifyUser turns into InvalidUser.
        /// </summary>
        internal void VerifyCard(int authMode, int antipassbackLevel, int deviceId, string textRFID)
        {
            Task.Run(() => {
                var upperTextRFID = textRFID.ToUpperInvariant().TrimStart('0');
                var user = SprParser.Get().IntellectUsers.FirstOrDefault(u => 
                    u.Value.Cards.Any(c => c.Facility == "0" && c.Code.ToUpperInvariant() == upperTextRFID)).Value;
                Trace.WriteLine($"jalrofen auth by card. trimmed {upperTextRFID}. found {user != null}");
                JalrofenAuthType atype;
                var result = verifyUser(user, JalrofenAuthType.Create(3), out atype);
                // When card is the final step, the auth type and result are sent separately and
                // the event is logged, with access shown only if the result send succeeded. For
                // multi-step types only the next step is sent, and an event is logged only when
                // that send fails.
                if (atype.IsFinal(JalrofenAuthType.Identifier.Card))
                {
                    var err = UCSAPIData.Get().SendAuthType(atype);
                    err = UCSAPIData.Get().SendVerifyResultToTerminal(Id, result);
                    sendServerEmulatedAccessEvent(user, result.IsAuthorized && err.IsSuccess, atype.Description, getEventObject(deviceId));
                }
                else
                {
                    if (!UCSAPIData.Get().SendAuthTypeAndInfoToTerminal(Id, atype, result).IsSuccess)
                        sendServerEmulatedAccessEvent(user, false, atype.Description, getEventObject(deviceId));
                }
            });
        }

        /// <summary>
        /// Unknown ids get a rescission. For known users the door rules are checked first, and only
        /// a passing user has the capture compared with the stored "jalrofen_fingerprints". A
        /// nonzero return from VerifyMatch counts as a capture failure, matchResult 1 as a match
        /// and anything else as a refusal.
        /// </summary>
        internal void VerifyFinger1to1(int userId, int authMode, int securityLevel, int antipassbackLevel, object fingerData)
        {
            Trace.WriteLine($"jalrofen auth by finger 1-1. user: {userId}, mode {authMode}, secLevel: {securityLevel}, apb level: {antipassbackLevel}");

            Task.Run(() => {
                User user = null;
                if (!SprParser.Get().IntellectUsers.TryGetValue(userId.ToString(), out user))
                {
                    UCSAPIData.Get().SendAuthResultRescissionToDevice(Id);
                }
                else
                {
                    JalrofenAuthType authType;
                    var result = verifyUser(user, JalrofenAuthType.Create(0), out authType);
                    if (result.IsAuthorized)
                    {
                        var fingerprints = user.ExtendedParams["jalrofen_fingerprints"];
                        var capFinger = fingerData as byte[];
                        int matchResult;
                        if (UCBioBSPData.Get().VerifyMatch(fingerprints, capFinger, out matchResult) != 0)
                        {
                            result.IsAccessibility = false;
                            result.IsAuthorized = false;
                            result.Error = JalrofenAutentificationError.FingerCaptureFail;
                        }
                        else if (matchResult == 1)
                        {
                            result.IsAccessibility = true;
                            result.IsAuthorized = true;
                            result.Error = JalrofenAutentificationError.None;
                        }
                        else
                        {
                            result.IsAuthorized = false;
                            result.Error = JalrofenAutentificationError.Unauthorized;
                        }
                    }
                    // As with the password check, a user refused at the doors is answered too.
                    var err = UCSAPIData.Get().SendVerifyResultToTerminal(Id, result);
                    if (err.IsSuccess && (authType.IsFinal(JalrofenAuthType.Identifier.FP) || !result.IsAuthorized))
                        sendServerEmulatedAccessEvent(user, result.IsAuthorized, authType.Description);
                }
            });
        }

        /// <summary>
        /// Unlike the other verify methods, this runs on the caller's thread. The capture is
        /// identified against 400-size templates, and a failed identify with a nonzero UserID, or
        /// an id missing from the user list, is logged as denied and rescinded.
        /// </summary>
        internal void VerifyFinger1toN(int authMode, int inputIdLength, int securityLevel, int antipassbackLevel, object fingerData)
        {
            Trace.WriteLine($"jalrofen auth by finger 1-N. mode {authMode}, idLen: {inputIdLength}, secLevel: {securityLevel}, apb level: {antipassbackLevel}");

            var server = GetParent<IntellectServer>();

            JalrofenTemplateInfo tInfo;
            var ucbioResult = UCBioBSPData.Get().FSIdentifyUser(fingerData as byte[], JalrofenTemplateType.Size400, securityLevel, out tInfo);
            User user = null;
            if ((!ucbioResult.IsSuccess && tInfo.UserID != 0) || !SprParser.Get().IntellectUsers.TryGetValue(tInfo.UserID.ToString(), out user))
            {
                sendServerEmulatedAccessEvent(user, false, JalrofenAuthType.Create(0).Description);
                UCSAPIData.Get().SendAuthResultRescissionToDevice(Id);
                Trace.WriteLine("jalrofen auth by finger 1-N. template is bad");
            }
            else
            {
                JalrofenAuthType authType;
                var result = verifyUser(user, JalrofenAuthType.Create(0), out authType);
                // Fingerprint must be a valid identification step: for OR types it must be one of
                // the choices, otherwise it must come first. Any other type refuses the result,
                // even when a door allowed it.
                if (authType.IsOr() && !authType.Any(JalrofenAuthType.Identifier.FP) ||
                    !authType.IsOr() && !authType.IsFirst(JalrofenAuthType.Identifier.FP))
                {
                    result.IsAuthorized = false;
                    result.IsAccessibility = false;
                    result.Error = JalrofenAutentificationError.Unauthorized;
                }

                Trace.WriteLine("jalrofen auth by finger 1-N. Begin answer");
                // As with cards, a final fingerprint step sends the type and the result and logs
                // the event. Otherwise only the next step goes to the terminal, and a denial is
                // logged when that send fails.
                if (authType.IsFinal(JalrofenAuthType.Identifier.FP))
                {
                    Trace.WriteLine("jalrofen auth by finger 1-N. Final");
                    var err = UCSAPIData.Get().SendAuthType(authType);
                    err = UCSAPIData.Get().SendVerifyResultToTerminal(Id, result);
                    sendServerEmulatedAccessEvent(user, result.IsAuthorized && err.IsSuccess, authType.Description);
                }
                else
                {
                    if (!UCSAPIData.Get().SendAuthTypeAndInfoToTerminal(Id, authType, result).IsSuccess)
                    {
                        Trace.WriteLine("jalrofen auth by finger 1-N. Next try");
                        sendServerEmulatedAccessEvent(user, false, authType.Description);
                    }
                }
                Trace.WriteLine("jalrofen auth by finger 1-N. End of acceess");
            }
        }

        internal void VerifyFace1toN(int authMode, int inputIdLength, int antipassbackLevel, object faceData)
        { }

        internal void VerifyFace1to1(int authMode, int userId, int antipassbackLevel, object faceData)
        { }

        #endregion Интеллект специфичное
    }
}

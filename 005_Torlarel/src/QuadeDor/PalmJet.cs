/*
 * Represents a palm-vein reader node in the device tree, forwarding tree commands to a
 * TorlaRel.AbstractDevice and running palm enrollment scans for an external session. The reader is
 * attached later through InitAbstarctDevice; until then, commands only report that there is no
 * reader connection. One external session at a time is held in _extSession, accepted only when a
 * reader is present, and only its messages are handled. A START_CAPTURE_PALM request scans the
 * palm, tries to match the first template against cached users and sends back templates, sizes,
 * qualities and any matched user.
 */
using TorlaRel;
using static TorlaRel.DeviceSDK;
using ITV.Misc;
using SharpHandlers;
using SharpUtils;
using System;
using System.Collections.Generic;

namespace QuadeDor
{
    internal class PalmJet : BsTreeBase
    {
        /// <summary>
        /// Read from the "serial" parameter and cast from Int32 to uint, so a negative value wraps
        /// to a large number.
        /// </summary>
        internal uint Serial;
        private TorlaRel.AbstractDevice _abstractReader;

        private ISession _extSession;

        private bool _isCaptureBiometricInProgress;

        public PalmJet(Msg prms) : base(prms) {
            Serial = (uint)prms.GetParamAsInt32("serial");
            this.initExtentionManager();
        }

        #region : Part ICore interface :
        /// <summary>
        /// Reports LINK_OK only when a parent UnipassPro exists and its device is connected;
        /// without such a parent the state is LINK_LOST.
        /// </summary>
        protected override void onInit(ITV.Misc.Msg message)
        {
            base.onInit(message);
            var linkState = "LINK_LOST";
            var parent = base.GetParent<UnipassPro>();
            if (parent != null && parent._abstractDevice.IsConnected) {
                linkState = "LINK_OK";
            }

            TreeBase.SendMessage(CoreMessageHelper.GetSetStateMessage(base.CoreType, base.CoreId, linkState));
        }

        /// <summary>
        /// All actions are ignored while no reader is attached, and relay actions are also skipped
        /// when the reader lacks the Relay feature.
        /// </summary>
        protected override void onMessage(ITV.Misc.Msg message)
        {
            if (!readerIsNull())
            {
                switch (message.Action)
                {
                    case "GET_INFO":
                        getUserCount();
                        break;

                    case "RELAY_ON":
                        if(this._abstractReader.HasFeature(TorlaRel.Features.Relay))
                            _abstractReader.OpenRelay();
                        break;

                    case "RELAY_OFF":
                        if (this._abstractReader.HasFeature(TorlaRel.Features.Relay)) 
                            _abstractReader.CloseRelay();
                        break;
                }
            }
        }
        #endregion

        #region : External (contollerLinks) actions :
        /// <summary>
        /// Does not query the reader directly: it queues a GET_DB_INFO react on the parent
        /// Controller, and does nothing when there is no such parent.
        /// </summary>
        private void getUserCount()
        {
            var parentProtect = base.GetParent<Controller>();
            if (parentProtect != null)
                parentProtect.AddReact(new DeviceReactSDK(this, DeviceCommands.GET_DB_INFO, ""));
        }
        #endregion

        /// <summary>
        /// Reader actions work only after this call; it stores the device and connects it at once.
        /// </summary>
        internal void InitAbstarctDevice(TorlaRel.AbstractDevice abstractReader)
        {
            _abstractReader = abstractReader;
            _abstractReader.Connect("", 0, 100);            
        }

        private bool readerIsNull()
        {
            if (_abstractReader == null)
            {
                SendSysMessage(dorranor_run.Properties.Resources.NoConnectionToReader);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a SESSION_REJECTED reply carrying the another-session-in-progress reason.
        /// </summary>
        protected override bool onExtentionInvalidSessionMessage(string action, out Msg responseMessage)
        {
            responseMessage = new Msg(string.Empty, string.Empty, "SESSION_REJECTED");
            responseMessage.SetParam("reject_reason", dorranor_run.Properties.Resources.AnotherSessionInProgress);
            return true;
        }

        protected override void onExtentionSessionEnded(ISession session)
        {
            // Clears state only for the session this node holds, so the end of some other session
            // leaves the active one in place.
            if(_extSession != null && _extSession == session)
            {
                _isCaptureBiometricInProgress = false;
                _extSession = null;
            }
        }

        protected override void onExtentionSessionStarted(ISession session, Msg message)
        {
            _isCaptureBiometricInProgress = false;
            // A new session is accepted only if a reader is attached and none is held; while one
            // is held, any new session is rejected.
            if (_extSession == null)
            {  
                if (this.readerIsNull() || _abstractReader == null)
	            {
		            this.sendExtentionMessage(session, "SESSION_REJECTED", "reject_reason", dorranor_run.Properties.Resources.NoConnectionToController);
		            return;
	            }
                 _extSession = session;
                sendExtentionMessage(_extSession, "SESSION_ACCEPTED", null);  
            }
	        else
            {
                sendExtentionMessage(session, "SESSION_REJECTED", "reject_reason", dorranor_run.Properties.Resources.AnotherSessionInProgress);
            }
        }

        protected override void onExtentionSessionMessage(ISession session, Msg message)
        {
            // Messages from any session other than the accepted one are dropped without a reply.
            if (_extSession == null || _extSession != session)
                return;
            switch (message.Action)
            {
                case "START_CAPTURE_PALM":
                    if (_isCaptureBiometricInProgress)
                    {
                        sendExtentionMessage(session, "SESSION_MESSAGE", "info", dorranor_run.Properties.Resources.PalmScanningAlreadyInProgress);
                        break;
                    }
                    _isCaptureBiometricInProgress = true;
                    palmRegistration();
                    break;
            }
        }

        private void palmRegistration()
        {
            _isCaptureBiometricInProgress = false;
            if (_extSession == null || !_extSession.IsValid)
                return;
            var veins = new List<DSDK_USER_TEMPLATE>();
            DSDK_SCAN_SETTINGS settings = new DSDK_SCAN_SETTINGS();
            settings.finger_id = 101;
            settings.required_quality = this._abstractReader.EnrollMinTemplateQuality();

            // The reader fills veins with the scanned templates; on failure the session gets the
            // numeric LastError together with its BSSDKErrors name.
            if (!_abstractReader.ScanBiometric(ref settings, ref veins))
            {
                base.sendExtentionMessage(_extSession, "SESSION_MESSAGE", "info",
                    string.Format(dorranor_run.Properties.Resources.ScanningFailedWithErrorFmt, _abstractReader.LastError, Enum.GetName(typeof(BSSDKErrors), _abstractReader.LastError)));
                return;
            }

            var strveins = string.Empty;
            var strsizes = string.Empty;
            var strqualities = string.Empty;
            // Each field is a space-separated list with a trailing space; two templates of 400 and
            // 412 bytes give palm_size "400 412 ". This Base64 form is what TemplatesCacheHelper
            // splits when loading a user's palms.
            foreach (var vein in veins)
            {
                strveins += Convert.ToBase64String(vein.data) + " ";
                strsizes += vein.data.Length + " ";
                strqualities += vein.quality + " ";
            }

            User user = null;
            // Only the first scanned template is used to look up an existing user; no match leaves
            // palm_user and palm_user_info empty.
            if (veins != null && veins.Count > 0)
            {
                if(!Utils.TryIdentifyNewPalms(veins[0].data, out user))
                {
                    user = null;
                }
            }

            base.sendExtentionMessage(_extSession, "SESSION_PALM_DATA", new Dictionary<string, object>()
            {
            { "palm_template", strveins },
            { "palm_size", strsizes },
            { "palm_quality", strqualities },
            { "palm_user", user == null ? string.Empty : user.Id },
            { "palm_user_info", user == null ? string.Empty : string.Format("{0} {1} {2} ({3})",
                user.Name,
                user.ExtendedParams["surname"],
                user.ExtendedParams["patronymic"],
                user.Id)
            }
            });
        }

    }
}

/*
 * Root node of the driver's object tree. When the init message arrives, onInit reads the card
 * settings, sends CHECK_INIT and parses the configuration through SprParser. It then creates and
 * starts the COM core and copies its licence limits back to the object, exiting the application on
 * failure. A later CHECK_PASSED sets IsInitsReceived and fires OnInitsReceived, other messages go
 * to SprParser, and Release stops the children before shutting down the core.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using ITV.Misc;
using ITV.Intellect.SDK;
using SharpHandlers;
using SharpUtils;
using QuadeDor.apl2_run.Properties;

using AplSDKCore;

namespace QuadeDor
{
    internal class Root : AplTreeBase
    {
        /// <summary>
        /// Null until initSDKCore succeeds, and null again after Release; callers read it through
        /// EvmeriaCore.
        /// </summary>
        private AplCore _evmeriaCore;

        /// <summary>
        /// Static, so it is shared across instances and reset to false by each Root constructor;
        /// code that starts before CHECK_PASSED can subscribe to OnInitsReceived.
        /// </summary>
        internal static bool IsInitsReceived { get; private set; }
        internal static event EventHandler OnInitsReceived;
        

        #region card number to SDK conversion
        /// <summary>
        /// True only when the parity_in_card parameter is exactly "1".
        /// </summary>
        internal bool ParityInCard { get; private set; }
        // при дизайне "6-2-4" выбирается только 7 бит (две средние части номера)
        // при дизайне "16-8" выбирается только 4 бита (4 старших бита, их нужно сдвинуть в штатную позицию)
        internal int CardShowType { get; private set; }
        #endregion

        #region ctor
        public Root(string id, CreateChildDelegate creator)
            : base(id, creator)
        {
            IsInitsReceived = false;
        }
        #endregion

        #region init SDK Core
        /// <summary>
        /// InitDelay counts seconds and is honoured only from 1 to 10; other values skip the wait.
        /// Any exception while creating the object or calling init is reported as the core not
        /// being installed. A non-zero init code gets its own text for AlreadyCreated or
        /// LicenceInit, or else its raw number. Both failures return false, and licence limits are
        /// checked only after success.
        /// </summary>
        private bool initSDKCore()
        {
            if (Settings.Default.InitDelay > 0 && Settings.Default.InitDelay <= 10)
            {
                Thread.Sleep(Settings.Default.InitDelay * 1000);
            }

            // This line runs outside the try, so anything it throws is not caught by the handler
            // below.
            Type type = ComClasses.FromCLSID(new Guid("C5800050-76B9-4704-B49C-A8AC22A0848C"));

            try
            {
                _evmeriaCore = (AplCore)Activator.CreateInstance(type);
                Int32 resultCode = _evmeriaCore.init();
                if (resultCode != 0)
                {
                    string resulString = resultCode.ToString();
                    switch ((SDK.Errors)resultCode) 
                    {
                        case SDK.Errors.AlreadyCreated:
                            resulString = Resources.RootCoreAlreadyCreated;
                            break;
                        case SDK.Errors.LicenceInit:
                            resulString = Resources.RootCoreHardlockProblem;
                            break;
                    }
                    MessageBox.Show(Resources.RootMsgBoxInitFail + resulString+"\r" + Resources.RootMsgBoxShutdown, 
                                    "Evmeria Core Error", 
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.RootCoreNotInstalled, "Evmeria Core Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            checkLicenceLimits();
            return true;
        }
        #endregion

        #region utils
        private bool isLicenceParamDiff(string paramName, int value)
        {
            return ItvParams.GetParamAsInt32(paramName) != value;
        }

        /// <summary>
        /// Reads six maxima from the core and, if any differs from its stored parameter, writes all
        /// six back in one UpdateObject call; unchanged limits cause no update.
        /// </summary>
        private void checkLicenceLimits()
        {
            Int32 contrCnt = _evmeriaCore.maxContrCount();
            Int32 contrSCCnt = _evmeriaCore.maxSCContrCount();

            Int32 readersCount;
            Int32 aPanesCount;
            Int32 sPanesCount;
            _evmeriaCore.maxDeviceCount(out readersCount, out aPanesCount, out sPanesCount);

            Int32 readerSCCount;
            _evmeriaCore.maxSCDeviceCount(out readerSCCount);

            if (isLicenceParamDiff("lim_aan", contrCnt) ||
                isLicenceParamDiff("lim_rdr", readersCount) ||
                isLicenceParamDiff("lim_ap", aPanesCount) ||
                isLicenceParamDiff("lim_sp", sPanesCount) ||
                isLicenceParamDiff("lim_sc", contrSCCnt) ||
                isLicenceParamDiff("lim_sc_rdr", readerSCCount))
            {
                UpdateObject(new Dictionary<string, object>
                            {  
                                {"lim_aan", contrCnt},      
                                {"lim_rdr", readersCount},  
                                {"lim_ap", aPanesCount},   
                                {"lim_sp", sPanesCount},    
                                {"lim_sc", contrSCCnt},     
                                {"lim_sc_rdr", readerSCCount}
                            });
            }
        }

        #endregion

        #region receive & process
        protected override void onInit(Msg message)
        {
            base.onInit(message);

            ParityInCard = (message.GetParam("parity_in_card") == "1");
            CardShowType = message.GetParamAsInt32("card_show_type");

            // onMessage treats a later CHECK_PASSED as the signal that init data has arrived.
            SendMessage("CHECK_INIT", string.Empty);

            SprParser.Get().ParseSPRConfig(message, "time_zones", "access_levels", 
                "accounts", "departments", "holidays");

            // Application.Exit ends the message loop, but onInit still returns normally.
            if (! initSDKCore())
            {
                Application.Exit();
            }
        }

        internal AplCore EvmeriaCore
        {
            get { return _evmeriaCore; }
        }

        /// <summary>
        /// Every action other than CHECK_PASSED, whatever it is, goes to the SPR parser as a
        /// dynamic update.
        /// </summary>
        protected override void onMessage(Msg message)
        {
            string action = message.Action;

            if (action == "CHECK_PASSED")
            {
                IsInitsReceived = true;
                if (OnInitsReceived != null)
                {
                    OnInitsReceived(this, new EventArgs());
                }
            }
            else 
            {
                // обработка динамических spr
                SprParser sprParser = SprParser.Get();
                sprParser.OnDynamic(message, MessageSender);
            }   
        }
        #endregion

        #region release
        /// <summary>
        /// Does nothing if the core was never created or was already released. Otherwise it
        /// releases all AplTreeBase children found by FindAllChildren before logging out and
        /// cleaning up the core, then nulls the field so a second call does nothing.
        /// </summary>
        public override void Release()
        {
            if (_evmeriaCore != null) 
            {
                // Dispose all children (or stop it's work)
                FindAllChildren<AplTreeBase>(c => true, true).ForEach(c => c.Release());
                _evmeriaCore.logOut("Intellect Slave shutdown");
                _evmeriaCore.cleanup();
                _evmeriaCore = null;
            }     
        }
        #endregion
    }
}

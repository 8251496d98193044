/*
 * Manages the controller connection and polls it for events. The constructor subscribes to the
 * root inits event and the three directory change events. initAndRegister creates the controller,
 * registers it with the parent driver, passes it the reader numbers and starts a thread that calls
 * eventProc about every 200 ms. stopPoll undoes each of these steps. eventProc keeps IsOnline
 * current and sends LINK_OK or LINK_LOST only when the link state changes. onMessage acts only
 * while the controller is online, and both ExecuteAndCheck overloads report each command's result
 * as CMD_SUCCESS or CMD_FAILED.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using ITV.Misc;
using AplSDKCntrs;
using AplSDKCore;
using SharpUtils;
using QuadeDor.Cards.CustomFormats;

namespace QuadeDor
{
    partial class AIMSc
    {
        /// <summary>
        /// Highest core level number that writeSpr sends; levels numbered above it are skipped
        /// during a full directory write.
        /// </summary>
        static readonly int DRAREREX_LEVEL_MAX = 253;

        /// <summary>
        /// Release removes each handler added here, so any new subscription needs a matching
        /// removal there.
        /// </summary>
        internal AIMSc(Msg msg) : base(msg)
        {
            RegionsRelation = Utils.ParseRegionsMap(ItvParams);
            Root.OnInitsReceived += onInitsReceived;
            SprParser.Get().OnTimeZoneDynamic += onTimeZoneDynamic;
            SprParser.Get().OnUserDynamic += onUserDynamic;
            SprParser.Get().OnLevelDynamic += onLevelDynamic;
        }

        public int GetMaxCount()
        {
            return 32;
        }

        #region processes

        /// <summary>
        /// Запрос состояний и событий
        /// </summary>
        void eventProc()
        {
            Array eventsList;

            // The first cycle after a thread starts, or after MakeForcedStateReport, asks for a
            // full system report so that current states are known; later cycles fetch only new
            // events. The flag is set before the report is handled, so a throwing handler does not
            // cause the report to be requested again.
            if (!_statesReceived)
            {
                eventsList = _ctrl.makeSystemReport();
                _statesReceived = true;
            }
            else
                eventsList = _ctrl.makeEventReport();

            if (eventsList == null || eventsList.Length == 0)
                return;

            foreach (AplSCMsg msg in eventsList)
            {
                // A nonzero code means the poll failed. While IsOnline is already false the
                // message is skipped, so the error text and LINK_LOST go out once per outage; from
                // the unknown (null) state they are sent.
                if (msg.Code != 0)
                {
                    if (IsOnline.HasValue && IsOnline.Value == false)
                        continue;

                    SendSysMessage(String.Format(QuadeDor.apl2_run.Properties.Resources.PollErrorFmt, Utils.GetErrorCodeText((SDKSC.Answers)msg.Code)));
                    SendMessage("LINK_LOST", "");
                    IsOnline = false;
                }
                else if (msg is AplSCEvent)
                {
                    // The event is handled first. LINK_OK is then sent only on a change from false
                    // or null to true.
                    onSDKReport(msg as AplSCEvent);

                    if (IsOnline.HasValue && IsOnline.Value == true)
                        continue;

                    IsOnline = true;
                    SendMessage("LINK_OK", "");
                }
            }
        }

        void eventThread()
        {
            // Reset here so that every newly started thread begins with a full system report.
            _statesReceived = false;

            while (_eventThreadAlive == true)
            {
                // Any exception ends polling until initAndRegister starts a new thread. This
                // includes the InvalidOperationException that onSDKReport throws for unknown
                // report types.
                try
                {
                    eventProc();
                }
                catch
                {
                    SendSysMessage(QuadeDor.apl2_run.Properties.Resources.PollCritical);
                    _eventThreadAlive = false;
                    break;
                }
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Runs the commands in order and stops at the first answer that is not OK, sending
        /// CMD_FAILED with param0 and the error text. CMD_SUCCESS is sent only after every command
        /// succeeds, and an empty list counts as success. Unlike the single-command overload, a
        /// failure here leaves IsOnline unchanged.
        /// </summary>
        internal bool ExecuteAndCheck(List<AplSCMsg> cmds, string param0)
        {
            foreach (var cmd in cmds)
            {
                var resp = _ctrl.executeOne(cmd);

                var code = (SDKSC.Answers)resp.Code;
                if (code != SDKSC.Answers.OK)
                {
                    SendMessage("CMD_FAILED", string.Format("{0} ({1})", param0, Utils.GetErrorCodeText(code)));
                    return false;
                }
            }
            SendMessage("CMD_SUCCESS", param0);
            return true;
        }

        /// <summary>
        /// A successful ID report reply produces a revision system message instead of CMD_SUCCESS.
        /// Any failure sets IsOnline to false, so onMessage ignores further commands until a poll
        /// succeeds again.
        /// </summary>
        internal bool ExecuteAndCheck(IAplSCMsg cmd, string param0)
        {
            var result = _ctrl.executeOne(cmd);
            var code = (SDKSC.Answers)result.Code;

            if (code == SDKSC.Answers.OK)
            {
                if (result is AplSCIDReportRsp)
                {
                    var sdkId = result as AplSCIDReportRsp;
                    SendSysMessage(string.Format(QuadeDor.apl2_run.Properties.Resources.AIMRevisionFmt,
                        sdkId.DeviceType, sdkId.Revision, sdkId.RevisionID));
                }
                else
                    SendMessage("CMD_SUCCESS", param0);
                return true;
            }

            SendMessage("CMD_FAILED", string.Format("{0} ({1})", param0, Utils.GetErrorCodeText(code)));
            IsOnline = false;
            return false;
        }

        #endregion

        #region lifecycle

        protected override void onDelete()
        {
            stopPoll(false);
        }

        protected override void onMessage(Msg message)
        {
            // A null IsOnline, meaning no poll result yet, is treated the same as offline.
            if (!IsOnline.HasValue || !IsOnline.Value)
            {
                SendSysMessage(QuadeDor.apl2_run.Properties.Resources.CtrlOfflineIgnored);
                return;
            }

            switch (message.Action)
            {
                case "SEND_CFG":
                    writeCfg();
                    break;
                case "SEND_SPR":
                    writeSpr();
                    break;
                case "RESET":
                    ExecuteAndCheck(new AplSCResetContrCmd(),
                        QuadeDor.apl2_run.Properties.Resources.CtrlReset);
                    break;
                case "GET_VERSION":
                    ExecuteAndCheck(new AplSCGetIDReportCmd(),
                        QuadeDor.apl2_run.Properties.Resources.CtrlRequestVersion);
                    break;
                case "HANDLE_ALARMS":
                    // Clears the latched alarm states. The state list and the message are sent
                    // only if something was removed, so a repeated request does nothing.
                    if (_currentStates.RemoveAll(s => s == "TAMPER" || s == "POWER_FAIL" || s == "OFFLINE") > 0)
                    {
                        sendStates();
                        SendSysMessage(QuadeDor.apl2_run.Properties.Resources.CtrlAlarmsHandled);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns at once when there is no controller, so a second call does nothing. The thread
        /// is stopped first, with a one-second join and then Abort, so that no poll uses _ctrl
        /// while it is unregistered and released. When sleep is true, there is a two-second pause
        /// after release.
        /// </summary>
        void stopPoll(bool sleep)
        {
            if (_ctrl == null)
                return;

            _eventThreadAlive = false;
            if (!_eventThread.Join(1000))
                _eventThread.Abort();
            _eventThread = null;

            _sprWritingFlag = false;
            _statesReceived = false;
            // Null makes the next thread's first result send either LINK_OK or LINK_LOST.
            IsOnline = null;

            GetParent<DriverSc>().Driver.unregisterContr(_ctrl);
            _ctrl.tryRelease();
            _ctrl = null;

            if (sleep)
                Thread.Sleep(2000);
        }

        /// <summary>
        /// With sleep true, any existing controller is stopped first. afterDriverChanged passes
        /// false, because beforeDriverChanged has already called stopPoll.
        /// </summary>
        void initAndRegister(bool sleep)
        {
            if (sleep)
                stopPoll(true);

            _ctrl = new AplAIMContr();
            _ctrl.NumberOnPort = (sbyte)ItvParams.GetParamAsInt32("number");

            // A nonzero registration result is only reported; setup and polling continue.
            if (GetParent<DriverSc>().Driver.registerContr(_ctrl) != 0)
                SendSysMessage(QuadeDor.apl2_run.Properties.Resources.CoreLimited);

            _ctrl.setReaderList(GetValidChilds<AIMScReader>(4).Select(r => (object)r.Number).ToArray());

            _eventThreadAlive = true;
            _eventThread = new Thread(eventThread);
            _eventThread.Start();
        }

        void afterDriverChanged(object sender, EventArgs e)
        {
            initAndRegister(false);
        }

        void beforeDriverChanged(object sender, EventArgs e)
        {
            stopPoll(true);
        }

        void onInitsReceived(object sender, EventArgs e)
        {
            initAndRegister(true);
        }

        /// <summary>
        /// The cached command is sent first by writeSpr and is attached to each add-card command.
        /// Its Use6AccLevels and Use32AccLevels flags decide which extra levels getUserCommands
        /// adds. Each flag is true only when its parameter is exactly "1".
        /// </summary>
        void fillCardDbCmd()
        {
            AplSCCardDBCfgCmd cmd = new AplSCCardDBCfgCmd();
            cmd.CardLenType = 4;
            cmd.MaxNumCards = (uint)ItvParams.GetParamAsInt32("max_cards");
            cmd.PINType = (byte)ItvParams.GetParamAsInt32("pin_type");
            cmd.StoreAPBLocation = ItvParams.GetParam("apb_use") == "1";
            cmd.Use6AccLevels = ItvParams.GetParam("al_use_6") == "1";
            cmd.Use32AccLevels = ItvParams.GetParam("al_use_32") == "1";
            cmd.UsePrecAcc = false;
            _cardDbCmd = cmd;
        }

        protected override void onSetParams(Msg oldParams)
        {
            RegionsRelation = Utils.ParseRegionsMap(ItvParams);

            if (Utils.IsParamChanged(oldParams, ItvParams, "al_use_6") ||
                Utils.IsParamChanged(oldParams, ItvParams, "al_use_32") ||
                Utils.IsParamChanged(oldParams, ItvParams, "apb_use") ||
                Utils.IsParamChanged(oldParams, ItvParams, "pin_type"))
                fillCardDbCmd();

            // The controller is rebuilt only when "number" changed, is not blank and Number is at
            // most 31.
            if (Utils.IsParamChanged(oldParams, ItvParams, "number") &&
                !string.IsNullOrWhiteSpace(ItvParams.GetParam("number")) &&
                Number <= 31)
                initAndRegister(true);
        }

        /// <summary>
        /// The card database command is built before polling can start, so writeSpr always has one.
        /// If inits have not arrived yet, onInitsReceived starts polling later.
        /// </summary>
        protected override void onInit(Msg message)
        {
            base.onInit(message);

            GetParent<DriverBase>().AfterDriverChanged += afterDriverChanged;
            GetParent<DriverBase>().BeforeDriverChanged += beforeDriverChanged;

            fillCardDbCmd();

            if (Root.IsInitsReceived)
                initAndRegister(true);
        }

        /// <summary>
        /// Polling stops before the handlers are removed, so the thread no longer uses the
        /// controller.
        /// </summary>
        public override void Release()
        {
            stopPoll(false);
            GetParent<DriverBase>().AfterDriverChanged -= afterDriverChanged;
            GetParent<DriverBase>().BeforeDriverChanged -= beforeDriverChanged;
            Root.OnInitsReceived -= onInitsReceived;
            SprParser.Get().OnTimeZoneDynamic -= onTimeZoneDynamic;
            SprParser.Get().OnUserDynamic -= onUserDynamic;
            SprParser.Get().OnLevelDynamic -= onLevelDynamic;
        }

        #endregion
    }
}

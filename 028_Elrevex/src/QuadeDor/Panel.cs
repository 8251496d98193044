/*
 * Handles a controller panel. It maps the hardware status bitmask to state names and queues panel
 * commands and status checks on the Root task list. It also applies online and offline events
 * straight to the current states. UPDATE_STATUS asks Elrevex to update the hardware status, waits,
 * reads the status back and sets the panel states. It then queues a refresh for each
 * DeviceChildBase it finds below. Panel calls address the panel only by its ElrevexID.
 */
using ITV.Misc;
using Elrevex;
using Newtonsoft.Json.Linq;
using QuadeDor.lenelog_run.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeDor
{

    class Panel : ElrevexLinkedTreeBase
    {
        [Flags]
        private enum PanelStates : long
        {
            ONLINE_STATUS = 0x1L,
            OPTIONS_MISMATCH_STATUS = 0x2L,
            CABINET_TAMPER = 0x4L,
            POWER_FAIL = 0x8L,
            DOWNLOADING_FIRMWARE = 0x10L
        }

        private static readonly Dictionary<PanelStates, string> _statesDescrs = new Dictionary<PanelStates, string>
        {
            { PanelStates.ONLINE_STATUS, "LINK_OK" },
            { PanelStates.OPTIONS_MISMATCH_STATUS, "OPTS_MISMATCH" },
            { PanelStates.CABINET_TAMPER, "CABINET_TAMPER" },
            { PanelStates.POWER_FAIL, "POWER_FAIL" },
            { PanelStates.DOWNLOADING_FIRMWARE, "DWNL_FIRMWARE" }
        };

        protected override string elrevexTypeName => "LNL_Panel";

        internal Panel(Msg prms) : base(prms) { }

        #region Состояния

        protected override IEnumerable<string> getStatesByStatus(long? status)
        {
            var ret = new List<string>();
            // A null status means the panel could not be read, and it gives only LINK_LOST.
            // Otherwise each set bit that has an entry adds its name; for example, 0x9 gives
            // LINK_OK and POWER_FAIL. A cleared online bit adds no LINK_LOST here.
            if (status == null)
                ret.Add("LINK_LOST");
            else
            {
                PanelStates statesFlags = (PanelStates)status.Value;
                ret.AddRange(_statesDescrs.Where(s => statesFlags.HasFlag(s.Key)).Select(p => p.Value));
            }
            return ret;
        }
        #endregion

        private async Task checkStatus(IElrevexSession session, CancellationToken token)
        {
            try
            {
                var updateResult = await session.ExecuteMethodAsync("Lnl_Panel", "UpdateHardwareStatus", new { A = ElrevexID });
                // Leaves a 500 ms gap between the update request and the status read.
                await Task.Delay(500);
                var statusResult = await session.ExecuteMethodAsync("Lnl_Panel", "GetHardwareStatus", new { A = ElrevexID });
                // A null result is handled like an unreadable panel and maps to LINK_LOST.
                long? status = statusResult == null ? null : (statusResult.Out_parameter_value_map as JObject).ToObject<CfgObjects.Misc.LNLStatus>().Status;
                SetupStates(status);
                // Children are refreshed only after the panel's own states are set. Each child
                // refresh is queued as a separate task.
                FindAllChildren<DeviceChildBase>(true).ForEach(c => c.RefreshStates());
            }
            catch (ElrevexOnGuard<Elrevex.Error>)
            {
                // On a Elrevex error the panel is marked LINK_LOST and its children are not
                // refreshed.
                SetupStates(null);
                SendSysMessage("Unable to update status");
            }
        }

        protected override void onInit(Msg message)
        {
            base.onInit(message);
            if (lenelog_run.Properties.AppSettings.Default.UpdateStatusOnStratup)
            {
            }
        }

        private async Task control(IElrevexSession session, CancellationToken token, string command)
        {
            try
            {
                var cmdResult = await session.ExecuteMethodAsync("Lnl_Panel", command, new { A = ElrevexID });
                // A null result is reported as a failed command instead of throwing.
                if (cmdResult == null)
                    SendSysMessage($"Unable to execute command '{command}'");
                else
                    SendSysMessage($"Command '{command}' executed");
            }
            catch (ElrevexOnGuard<Elrevex.Error> ex)
            {
                SendSysMessage($"Fail to execute '{command}': {ex.Result.Error1.Message}");
            }
        }

        internal override void preProcessEvent(long eventSubType)
        {
            // The copy is edited and then handed to CompareAndSendNewStates to compare with the
            // held states. Subtypes other than 76 and 77 return without sending anything.
            var currentStates = new HashSet<string>(_currentStates);
            switch (eventSubType)
            {
                //OFF_LINE
                case 76:
                    // LINK_OK and LINK_LOST are swapped as a pair, so they are never both present
                    // after this event. Other states, such as POWER_FAIL, are kept.
                    currentStates.Add("LINK_LOST");
                    currentStates.Remove("LINK_OK");
                    break;
                //ON_LINE
                case 77:
                    currentStates.Add("LINK_OK");
                    currentStates.Remove("LINK_LOST");
                    break;
                default:
                    return;
            }
            CompareAndSendNewStates(currentStates.ToList(), "preProcessEvent");
        }

        #region Команды

        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                case "DOWNLOAD_FW":
                    // Each action maps to one Lnl_Panel method that Root runs later. Actions not
                    // listed are ignored.
                    GetParent<Root>().AddTask((s, t) => control(s, t, "DownloadFirmware"));
                    break;
                case "DOWNLOAD_DB":
                    GetParent<Root>().AddTask((s, t) => control(s, t, "DownloadDatabase"));
                    break;
                case "UPDATE_STATUS":
                    GetParent<Root>().AddTask(checkStatus);
                    break;
                case "SET_CLOCK":
                    GetParent<Root>().AddTask((s, t) => control(s, t, "SetClock"));
                    break;
            }
        }

        #endregion

        protected override object getControlPropValueMap() => new { A = ElrevexID };
    }
}

/*
 * Aggregates alarm state for a sensor line whose group zones are its child nodes. Its range
 * location spans object ids 1 to 57, so packets for positions on the line reach it as well as the
 * matching zone, and it flags ALARM or FAIL from them. PROCESS_ALARM clears both the line and
 * every child zone, and a zone calls RefreshState after clearing itself.
 */
using System.Linq;
using ITV.Misc;

namespace QuadeDor
{
    class GarlerexSensorLine : AbstractLine
    {
        public GarlerexSensorLine(Msg prms)
            : base(prms, "NORM")
        { }
        protected override void onMessage(Msg message)
        {
            base.onMessage(message);
            switch (message.Action)
            {
                case "PROCESS_ALARM":

                    DelAllPoint(Garlerex_run.Properties.Resources.AlarmProc);
                    this.DeviceState.RemoveState(new string[] { "ALARM", "FAIL" });

                    // Each zone clears its own points and flags; RefreshState is not needed here
                    // because the line's flags were just removed.
                    var children = base.FindAllChildren<GarlerexGroupZone>(x => true, false);
                    children.ForEach(x => x.ProcessAlarm());
                    break;
            }
        }

        internal override Location GetLocation()
        {
            return new RangeLocation(GetParent<GarlerexController>().Address, Address, 1, 57);
        }

        internal override void ReceiveEvent(Protocol.Packet partCommand)
        {
            // The two switches are independent, so one packet can reach both a check-status branch
            // and the "FE" branch.
            switch (partCommand.Objectid)
            {
                case SysMsgObjIdNotice.SENSOR_LINE_CHECK: //DEVICE_CHECK_STATUS_ZL

                    if (partCommand.Status == "A")
                    {
                        this.DeviceState.SetMainState("SENSOR_LINE_CHECK_ERROR");
                        base.SendMessage("SENSOR_LINE_CHECK_ERROR", Garlerex_run.Properties.Resources.SensorLineCheckError);
                    }
                    else
                    {
                        this.DeviceState.SetMainState("NORM");
                        base.SendMessage("SENSOR_LINE_CHECK_NORM", Garlerex_run.Properties.Resources.SensorLineCheckError);
                    }

                    break;
            }

            switch (partCommand.Msg)
            {
                case "FE":

                    switch (partCommand.Status)
                    {
                        case "A":

                            // The set keeps a single ALARM however many zones report it, and a
                            // repeat raises no event.
                            this.DeviceState.AddState("ALARM");
                            break;

                        case "F":

                            this.DeviceState.AddState("FAIL");
                            break;
                    }

                    break;
            }
        }

        internal void RefreshState()
        {
            var children = base.FindAllChildren<GarlerexGroupZone>(x => true, false);
            var hasFailedZone = children.Any(x => x.DeviceState.GetStates().Contains("ALARM") || x.DeviceState.GetStates().Contains("FAIL"));
            // Line flags are dropped only when no child zone still reports ALARM or FAIL; with no
            // child zones at all, they are always dropped.
            if (!hasFailedZone) 
                this.DeviceState.RemoveState(new string[] { "ALARM", "FAIL" });
        }
    }
}

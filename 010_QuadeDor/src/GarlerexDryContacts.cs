/*
 * Tracks a dry contact input through its primary state, driven by the packet's Msg field and
 * status, and handles PROCESS_ALARM messages from the core. Statuses not listed in a branch leave
 * the state unchanged and send nothing.
 */
using System;
using ITV.Misc;

namespace QuadeDor
{
    class GarlerexDryContacts : AbstractTreeBase
    {
        public GarlerexDryContacts(Msg prms)
            : base(prms, "ENABLE")
        { }

        internal override Location GetLocation()
        {
            // Unit comes from the parent controller and the object id from this node's own
            // address; since SensorLine is null, a packet matches only when its line field is
            // empty or non-numeric.
            return new Location(GetParent<GarlerexController>().Address, null, Address);
        }
        
        protected override void onMessage(Msg message)
        {
            switch (message.Action)
        	{
        		// Clears FAIL from the extra flags; the primary state is not changed here.
        		case "PROCESS_ALARM": 
                    
                    this.DeviceState.RemoveState("FAIL");
                    base.SendMessage("ALARM_PROC", Garlerex_run.Properties.Resources.AlarmProc);
                    break;
        	}
        }

        internal override void ReceiveEvent(Protocol.Packet partCommand)
        {
            switch (partCommand.Msg)
            {
                case "ENA":
                    
                    // Sets the state without sending any event.
                    this.DeviceState.SetMainState("ENABLE");
                    break;

                case "IN":

                    // Each status maps to one primary state and one event, e.g. "A" makes the
                    // primary state OPEN and sends "OPEN".
                    switch (partCommand.Status)
                    {
                        case "N":

                            this.DeviceState.SetMainState("ENABLE");
                            base.SendMessage("NORM", Garlerex_run.Properties.Resources.DryContactOpen);
                            break;

                        case "A":

                            this.DeviceState.SetMainState("OPEN");
                            base.SendMessage("OPEN", Garlerex_run.Properties.Resources.DryContactOpen);
                            break;

                        case "F":

                            this.DeviceState.SetMainState("FAIL");
                            base.SendMessage("FAIL", Garlerex_run.Properties.Resources.DryContactFail);
                            break;
                    }

                    break;

                case "DIS":

                    switch (partCommand.Status)
                    {
                        case "N":

                            this.DeviceState.SetMainState("ENABLE");
                            base.SendMessage("ENABLE", Garlerex_run.Properties.Resources.DryContactClose); 
                            break;

                        case "A":

                            this.DeviceState.SetMainState("DISABLED");
                            base.SendMessage("DISABLE", Garlerex_run.Properties.Resources.DryContactClose);
                            break;
                    }

                    break;
            }
        }
    }
}

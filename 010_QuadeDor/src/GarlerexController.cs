/*
 * Handles packets addressed to a controller, choosing the branch by the packet's object id and
 * then its status. Each branch updates DeviceState, which republishes the states to the core, and
 * in most cases also sends a named event with a resource text.
 */
using SharpHandlers;
using ITV.Misc;

namespace QuadeDor
{
    class GarlerexController : AbstractTreeBase
    {
        internal GarlerexController(Msg prms, string status = "NORM") : base(prms, status) { }
        
        internal override Location GetLocation()
        {
            // Only the unit is set, so under the Location rules this matches packets whose line
            // and object id are both empty or non-numeric.
            return new Location(Address, null, null);
        }

        internal override void ReceiveEvent(Protocol.Packet partCommand)
        {
            switch (partCommand.Objectid)
            {
                case SysMsgObjIdNotice.CONTROLLER_VOLTAGE_LEVEL: //DEVICE_CHECK_STATUS

                    // Status "A" sets the flag; any other status clears it, and clearing sends no
                    // event.
                    if (partCommand.Status == "A")
                    {
                        this.DeviceState.AddState("VOLTAGE_LEVEL_ERROR"); 
                        base.SendMessage("VOLTAGE_LEVEL_ERROR", Garlerex_run.Properties.Resources.VoltageLevelError);
                    }
                    else
                    {
                        this.DeviceState.RemoveState("VOLTAGE_LEVEL_ERROR");  
                    }

                    break;

                case "3": //GARLEREX_STATUS_INTERFACE

                    // Any status other than "N" counts as disconnected, including an empty one.
                    if (partCommand.Status == "N")
                    {
                        this.DeviceState.SetMainState("NORM");
                        base.SendMessage("CONNECT", Garlerex_run.Properties.Resources.Conn);
                    }
                    else 
                    {
                        this.DeviceState.SetMainState("DISCONNECTED");     
                        base.SendMessage("DISCONNECT", Garlerex_run.Properties.Resources.Disc);
                    }

                    break;

                case SysMsgObjIdNotice.TAMPER_SENSOR: //DEVICE_CHECK_STATUS_TAMPER

                    // Here "N" is the clearing status, the reverse of the voltage branch, and both
                    // branches send an event.
                    if (partCommand.Status == "N")
                    {
                        this.DeviceState.RemoveState("TAMPER_SENSOR");
                        base.SendMessage("TAMPER_SENSOR_CLOSE", Garlerex_run.Properties.Resources.TamperSensor);
                    }
                    else
                    {
                        this.DeviceState.AddState("TAMPER_SENSOR"); 
                        base.SendMessage("TAMPER_SENSOR_OPEN", Garlerex_run.Properties.Resources.TamperSensor);
                    }
 
                    break;            
        
            }
        }
    }
}

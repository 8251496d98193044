/*
 * Models a zone covering a span of positions on a sensor line, and shows alarms, faults and
 * disabled spots as colored points along it. Incoming packets carry a numeric object id that
 * CountUpPosition turns into a point position. PROCESS_ALARM clears the zone's points and flags
 * and then asks the parent line to recheck its own flags.
 */
using ITV.Misc;

namespace QuadeDor
{
    class GarlerexGroupZone : AbstractLine
    {
        internal int StartPosition
        {
            get { return ItvParams.GetParamAsInt32("start_position"); }
        }
        internal int EndPosition
        {
            get { return ItvParams.GetParamAsInt32("end_position"); }
        }

        public GarlerexGroupZone(Msg prms)
            : base(prms, "NORM")
        { }

        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                case "PROCESS_ALARM":

                    // The order matters: this zone's ALARM and FAIL are cleared first, so
                    // RefreshState on the parent no longer sees them.
                    ProcessAlarm();  
                    GetParent<GarlerexSensorLine>().RefreshState();
                    break;
            }
        }
        internal void ProcessAlarm()
        {
            DelAllPoint(Garlerex_run.Properties.Resources.AlarmProc);
            this.DeviceState.RemoveState(new string[] { "ALARM", "FAIL" });
        }
        internal override Location GetLocation()
        {
            // Matches any packet on the same controller and line whose object id falls between
            // StartPosition and EndPosition inclusive.
            return new RangeLocation(GetParent<GarlerexController>().Address, GetParent<GarlerexSensorLine>().Address, StartPosition, EndPosition);
        }
        internal int CountUpPosition(int address)
        {
            // A zero-width range would divide by zero below, so the midpoint value 50000 is
            // returned instead.
            if (EndPosition == StartPosition)
                return 50000;
            // The division is done first and truncates, e.g. start 10, end 30, address 15 gives
            // 100000 / 20 = 5000, times 5 = 25000; an address below the start gives a negative
            // value.
            return (100000 / (EndPosition - StartPosition)) * (address - StartPosition);  
        }

        internal override void ReceiveEvent(Protocol.Packet partCommand)
        {
            int id;
            // Packets whose object id is not an integer are ignored entirely.
            if (int.TryParse(partCommand.Objectid, out id))
            {
                switch (partCommand.Msg)
                {
                    case "FE":

                        int position = CountUpPosition(id);

                        switch (partCommand.Status)
                        {
                            case "A": //FE,A

                                SetPoint("255:0:0", position, Garlerex_run.Properties.Resources.ZoneAlert);
                                this.DeviceState.AddState("ALARM");
                                break;

                            case "F": //FE,F

                                SetPoint("255:255:0", position, Garlerex_run.Properties.Resources.ZoneFail);
                                this.DeviceState.AddState("FAIL");
                                break;
                        }

                        break;

                    case "ENA":
                        
                        int xPosition = CountUpPosition(id); 
                        DelPoint(xPosition, Garlerex_run.Properties.Resources.ZoneEnb);
                        
                        break;

                    case "DIS":

                        int iPosition = CountUpPosition(id); 

                        switch (partCommand.Status)
                        { 
                            case "N": //DIS,N

                                DelPoint(iPosition, Garlerex_run.Properties.Resources.ZoneEnb);
                                break;

                            case "A": //DIS,A

                                SetPoint("128:128:128", iPosition, Garlerex_run.Properties.Resources.ZoneDis);
                                break;
                        }
                        
                        break;
                }
            }
        }


    }
}

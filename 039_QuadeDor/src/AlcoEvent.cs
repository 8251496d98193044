/*
 * Maps device status events to a fixed ALCO_DONE action and a localized text chosen by the high
 * nibble of ExtCmnd.
 */
using System.Collections.Generic;
using QuadeDor.DeviceProtocol;

namespace QuadeDor
{
	internal class AlcoEvent : DevEventBase
	{
	    internal override IEnumerable<string> GetEventAction()
	    {
	        yield return "ALCO_DONE";
	    }

	    internal override string GetEventInfo()
	    {
            // Same digit decoding as AccessEv but from bytes 25 and 26, so 0x02, 0x48 give 248/100
            // = 2.48; it is shown only for codes 7 and 8.
            float promille = (100 * (this.Packet.UserData[25] & 0xF) + 10 * (this.Packet.UserData[26] >> 4) + (this.Packet.UserData[26] & 0xF)) / 100.0f;
            // ExtCmnd 0x73 selects case 7; high nibbles 0 and 10 to 15 return an empty string.
            switch (ExtCmnd >> 4)
	        {
	            case 0x1:
	                return norrinix_run.Properties.Resources.DingoInclusion;
	            case 0x2:
	                return norrinix_run.Properties.Resources.DingoShutDown;
                case 0x3:
                    return norrinix_run.Properties.Resources.DingoAutoPowerOff;
	            case 0x4:
	                return norrinix_run.Properties.Resources.DingoReady;
	            case 0x5:
	                return norrinix_run.Properties.Resources.DingoLowExhalation;
	            case 0x6:
	                return norrinix_run.Properties.Resources.DingoAnalysisStarted;
                case 0x7:
                case 0x8:
                    return norrinix_run.Properties.Resources.DingoAnalysisComplete + promille;
                case 0x9:
                    return norrinix_run.Properties.Resources.DingoStandbyMode;
            }

	        return "";
	    }
	}
}

/*
 * Reports camera events as ACCESS_CAR, described by a direction label followed by text read from
 * the packet.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuadeDor.DeviceProtocol;

namespace QuadeDor
{
	internal class CamEvents : DevEventBase
    {
	    internal override IEnumerable<string> GetEventAction()
	    {
	        yield return "ACCESS_CAR";
	    }

	    internal override string GetEventInfo()
        {
            // The text runs from byte 26 to the first zero byte or the end of UserData, decoded as
            // UTF-8.
            string Auto = Encoding.UTF8.GetString(
                this.Packet.UserData.Skip(26).TakeWhile(s => s != 0).ToArray());

            // Unknown takes the DirUndef text and Undefined the DirUnk text; values outside the
            // four return the text alone.
            switch (Direction)
            {
                case DeviceProtocol.Direction.Unknown:
                    return norrinix_run.Properties.Resources.DirUndef + ", " + Auto;
                case DeviceProtocol.Direction.In:
                    return norrinix_run.Properties.Resources.DirEntry + ", " + Auto;
                case DeviceProtocol.Direction.Out:
                    return norrinix_run.Properties.Resources.DirExit + ", " + Auto;
                case DeviceProtocol.Direction.Undefined:
                    return norrinix_run.Properties.Resources.DirUnk + ", " + Auto;
                default:
                    return Auto;
            }
	    }
	}
}

/*
 * Turns access-controller packets into action codes and localized text. AccessEv covers general
 * access events, including a door-crack case and a breath-reading suffix. AccessGrantedEv covers
 * granted access. Both build their text from a direction label, then add the base description only
 * when no user is attached.
 */
using System;
using System.Collections.Generic;
using System.Text;
using QuadeDor.DeviceProtocol;

namespace QuadeDor
{
	internal class AccessEv : DevEventBase
	{
	    /// <summary>
	    /// Yields an optional code chosen by ExtCmnd, then a direction code (Out gives ACCESS_OUT1,
	    /// anything else ACCESS_IN). For ExtCmnd 0 and 2 it stops after the first code; 1, 5 and
	    /// 0x80 continue to the direction code; other values yield only the direction code.
	    /// </summary>
	    internal override IEnumerable<string> GetEventAction()
	    {
            switch (ExtCmnd)
	        {
	          case 0x0:
	            yield return "CRACK_DOOR";
	            yield break;
	          case 0x1:
	            yield return "ACCESS_ADUNLOCK";
	            break;
	          case 0x2:
                yield return "OPEN_IN";
	            yield break;
	          case 0x80:
	            yield return "ACCESS_CAR";
	            break;
              case 0x5:
                yield return "ACCESS_OPENDOOR";
                break;
        }
            yield return Direction == Direction.Out
	            ? "ACCESS_OUT1"
	            : "ACCESS_IN";
	    }

		/// <summary>
		/// Adds CRACKED at most once, only for ExtCmnd 0, and returns true only when the list was
		/// changed.
		/// </summary>
		internal override bool SetState(ref List<string> states)
		{
			if (ExtCmnd == 0 && !states.Contains("CRACKED"))
			{
				states.Add("CRACKED");
				return true;
			}
			return false;
		}

		internal override string GetEventInfo()
		{
			StringBuilder sb = new StringBuilder();
           
			switch (Direction)
			{
				case DeviceProtocol.Direction.Unknown:
					sb.Append(norrinix_run.Properties.Resources.DirUnk);
					break;
				case DeviceProtocol.Direction.In:
					sb.Append(norrinix_run.Properties.Resources.DirEntry);
					break;
				case DeviceProtocol.Direction.Out:
					sb.Append(norrinix_run.Properties.Resources.DirExit);
					break;
				case DeviceProtocol.Direction.Undefined:
					sb.Append(norrinix_run.Properties.Resources.DirUndef);
					break;
			}

			if (User == null)
			{
                string _event = base.GetEventInfo();
                if (!string.IsNullOrWhiteSpace(_event))
				    sb.AppendFormat(", {0}", base.GetEventInfo());
			}

			// Bytes 38 and 39 form a big-endian word where 0 and 0xFFFF mean no reading.
			ushort analysis = (ushort)((Packet.UserData[38] << 8) + Packet.UserData[39]);

			if (analysis != UInt16.MaxValue && analysis != 0)
			{
				// The low nibble of byte 38 gives the hundreds digit and byte 39's nibbles give
				// the tens and ones, then the total is divided by 100: 0x01, 0x25 give 125, so
				// 1.25.
				float promille = (100 * (Packet.UserData[38] & 0xF) + 10 * (Packet.UserData[39] >> 4) + (Packet.UserData[39] & 0xF)) / 100.0f;
				sb.AppendFormat(" {0}", norrinix_run.Properties.Resources.DingoAnalysisComplete + promille);
			}

			return sb.ToString();
		}
	}

    internal class AccessGrantedEv : DevEventBase
    {
        internal override IEnumerable<string> GetEventAction()
        {
                // Only ExtCmnd 2 gives OPEN_IN, and no direction code follows either result.
                yield return ExtCmnd == 2 ? "OPEN_IN" : "ALLOWED_ACCESS";
        }

        internal override string GetEventInfo()
        {
            StringBuilder sb = new StringBuilder();

            switch (Direction)
            {
                case Direction.Unknown:
                    sb.Append(norrinix_run.Properties.Resources.DirUnk);
                    break;
                case Direction.In:
                    sb.Append(norrinix_run.Properties.Resources.DirEntry);
                    break;
                case Direction.Out:
                    sb.Append(norrinix_run.Properties.Resources.DirExit);
                    break;
                case Direction.Undefined:
                    sb.Append(norrinix_run.Properties.Resources.DirUndef);
                    break;
            }
       
            if (User == null)
            {
                string _event = base.GetEventInfo();

                if (!string.IsNullOrWhiteSpace(_event))
                    sb.AppendFormat(", {0}", _event);
            }

            return sb.ToString();
        }
    }
}

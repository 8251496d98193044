/*
 * Models the comma-separated protocol packets. ResponseArgs carries a received command already
 * split into fields, and Packet maps those fields by position and can render itself back to wire
 * text. GetLocation turns the unit, line and object id fields into a Location used for routing.
 */
using System;
using System.Linq;
using System.Text;

namespace QuadeDor.Protocol
{
    sealed class ResponseArgs : EventArgs
    {
        internal ResponseArgs(string[] respCommand)
        {
            Command = respCommand;
        }
        internal string[] Command { get; private set; }
    }
    class Packet
    {
        internal Packet(string msg = "", string status = "", string objectid = "", string line = "", string unit = "", string moreinfo = "")
        {
            // Null arguments become empty strings, so every field is non-null.
            Msg = msg ?? string.Empty;
            Status = status ?? string.Empty; 
            Objectid = objectid ?? string.Empty; 
            Line = line ?? string.Empty; 
            Unit = unit ?? string.Empty; 
            MoreInfo = moreinfo ?? string.Empty;
        }
        internal Packet(string[] command)
        {
            // Missing trailing fields default to empty, e.g. a three-element command leaves Line,
            // Unit and MoreInfo empty.
            Msg = command.Length > 0 ? command[0] : string.Empty; 
            Status = command.Length > 1 ? command[1] : string.Empty; 
            Objectid = command.Length > 2 ? command[2] : string.Empty; 
            Line = command.Length > 3 ? command[3] : string.Empty; 
            Unit = command.Length > 4 ? command[4] : string.Empty;
            MoreInfo = command.Length > 5 ? command[5] : string.Empty; 
        }
        protected internal string Msg { get; protected set; }
		protected internal string Status { get; protected set; }
        protected internal string Objectid { get; protected set; }
        protected internal string Line { get; protected set; }
        protected internal string Unit { get; protected set; }
        protected internal string MoreInfo { get; protected set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            
            // The text is framed by the STX and ETX control characters, e.g. Msg "FE", Status "A",
            // Objectid "12", Line "2" and Unit "1" give STX + "FE,A,12,2,1" + ETX.
            sb.Append('\u0002');
            sb.Append(Msg + ",");
            sb.Append(Status + ",");
            sb.Append(Objectid + ",");
            sb.Append(Line + ",");
            sb.Append(Unit);

            // MoreInfo and its leading comma are written only when MoreInfo is non-empty.
            if (MoreInfo != string.Empty)
            {
                sb.Append("," + MoreInfo);
            }

            sb.Append('\u0003');
            
            return sb.ToString();
        }
        internal Location GetLocation()
        {
            // The constructor order is unit, line, object id, the reverse of the field order in
            // the packet.
            return new Location(stringToInt(Unit), stringToInt(Line), stringToInt(Objectid));
        }
        private int? stringToInt(string x)
        {
            int convert;
            if (!int.TryParse(x, out convert))
                return null;
            return convert;
        }
	}
}

/*
 * Represents a port node built from a Msg. GetCfgEntry turns the node's stored parameters into a
 * duplex port configuration command, and GetMaxCount caps the number of such ports at four.
 */
using System;
using static QuadeDor.SDK;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using QuadeDor.Menus;
using ITV.Misc;
using ITV.DBase;
using ITV.TKN.SP;

namespace QuadeDor
{
    class AANPort : AplTreeBase, IAplNumbered
    {
        internal AANPort(Msg msg)
            : base(msg)
        {
        }

        internal AplSDKCntrs.AplPortDuplexConfigCmd GetCfgEntry()
        {
            // The command is created through COM from a fixed class identifier, so each field is
            // assigned after creation.
            var result = (AplSDKCntrs.AplPortDuplexConfigCmd)Activator.CreateInstance(AplSDKCore.ComClasses.FromCLSID(new Guid("0B24C9A0-2E5E-11E2-8589-0002A5D5C51B")));
            result.PortNumber = Number;
            // Each parameter is read as Int32 and then narrowed; in the default unchecked context
            // a stored 300 becomes 44 in a byte field.
            result.Mode = (byte)ItvParams.GetParamAsInt32("p_mode");
            result.TXDDrvDelay = (byte)ItvParams.GetParamAsInt32("p_delay_send");
            result.ReceiveDelay = (byte)ItvParams.GetParamAsInt32("p_delay_recv");
            result.InterCharTO = (byte)ItvParams.GetParamAsInt32("p_time_byte");
            result.ReplyTO = (byte)ItvParams.GetParamAsInt32("p_time_resp");
            result.PollInterval = (ushort)ItvParams.GetParamAsInt32("p_poll_int");
            result.OffPollInterval = (ushort)ItvParams.GetParamAsInt32("p_poll_int_ofl");

            return result;
        }

        public int GetMaxCount()
        {
            // A constant, independent of any parameter.
            return 4;
        }
    }
}

/*
 * Carries one received packet to handlers of the transport's unsolicited-data event.
 */
using System;

namespace QuadeDor.Connection
{
	internal class PacketReceivedArgs : EventArgs
	{
		internal SphinxPacket Packet { get; private set; }
		internal PacketReceivedArgs(SphinxPacket recievePacket)
		{
			this.Packet = recievePacket;
		}
	}
}

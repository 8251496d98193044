/*
 * Holds a four-part address (station, line, device, channel) with value equality, so two instances
 * with the same four numbers compare equal and produce the same hash.
 */
namespace QuadeDor.cerberus_run.Devices
{
	internal class CerberusAddress
	{
		#region Init and Identity

		/// <summary>
		/// ID станции.
		/// </summary>
		internal byte StationId { get; private set; }

		/// <summary>
		/// ID линии.
		/// </summary>
		internal ushort LineId { get; private set; }

		/// <summary>
		/// ID устройства.
		/// </summary>
		internal uint DeviceId { get; private set; }

		/// <summary>
		/// ID канала.
		/// </summary>
		internal byte ChannelId { get; private set; }

		/// <summary>
		/// Every part defaults to zero, so a line-level address can be built from only the station
		/// and line numbers, as DeviceLevel1 does.
		/// </summary>
		public CerberusAddress(byte stationId = 0, ushort lineId = 0, uint deviceId = 0, byte channelId = 0)
		{
			StationId  = stationId;
			LineId     = lineId;
			DeviceId   = deviceId;
			ChannelId  = channelId;
		}

		public override bool Equals(object obj)
		{
			var address = obj as CerberusAddress;

			if (address == null) { return false; }

			return address.StationId  == StationId  &&
				   address.LineId     == LineId     &&
				   address.DeviceId   == DeviceId   &&
				   address.ChannelId  == ChannelId;
		}

		/// <summary>
		/// Combines the four fields that Equals compares, starting at 17 and multiplying by 23
		/// before each field; overflow wraps in an unchecked context, which is the default.
		/// </summary>
		public override int GetHashCode()
		{
			var hashCode = 17;

			hashCode = hashCode * 23 + StationId.GetHashCode();
			hashCode = hashCode * 23 + LineId.GetHashCode();
			hashCode = hashCode * 23 + DeviceId.GetHashCode();
			hashCode = hashCode * 23 + ChannelId.GetHashCode();
			return hashCode;
		}

		#endregion
	}
}

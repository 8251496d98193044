/*
 * Helpers for the device protocol: fixed-size text fields, a seconds offset between two epochs,
 * and which commands report no result.
 */
using System;
using System.Text;
using static TorlaRel.DeviceSDK;

namespace QuadeDor
{
	static class ProtocolUtils
	{
		private static readonly int TEXT_MAX_DATA_LENGTH = 107;
		private static readonly DateTime FIRST_MONDAY_OF_2001 = new DateTime(2001, 1, 1);
		private static readonly DateTime BEGIN_DATE = new DateTime(1970, 1, 1);
		/// <summary>
		/// The seconds from 1970-01-01 to 2001-01-01, which is 11323 days or 978307200 seconds.
		/// </summary>
		internal static readonly uint BEGIN_DATE_SECONDS = (uint)(ProtocolUtils.FIRST_MONDAY_OF_2001 - ProtocolUtils.BEGIN_DATE).TotalSeconds;

		internal static byte[] GetTorlarelStringBytes(string source)
		{
            // The buffer is one byte longer than the copy limit, so its last byte stays zero. For
            // example, "abc" gives three bytes followed by 105 zeros. Longer text is cut at 107
            // bytes, which can split a multi-byte character.
            byte[] result = new byte[ProtocolUtils.TEXT_MAX_DATA_LENGTH + 1];
			byte[] srcBytes = Encoding.UTF8.GetBytes(source);
			for (int i = 0; i < ProtocolUtils.TEXT_MAX_DATA_LENGTH && srcBytes.Length > i; i++)
			{
				result[i] = srcBytes[i];
			}

			return result;
		}

		internal static bool IsCommandHasResult(DeviceCommands command)
		{
			switch (command)
			{
				case DeviceCommands.GET_VERSION:
				case DeviceCommands.SERVER_IDENT:
				case DeviceCommands.BS4_IDENT_CARD:
				case DeviceCommands.BS4_IDENT_FINGER:
					return false;
			}

			return true;
		}
	}
}

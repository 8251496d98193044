using System;

namespace NoderEw2.NoderEw2Run.Packets {
	/// <summary>
	/// Bit flags; ALL equals the four options combined, 0x0F.
	/// </summary>
	[Flags]
	internal enum AsyncModeOptions {
		FUCK_ASYNC = 0x00, // async disabled
		ENABLE_ASYNC = 0x01, // async event checking
		ENABLE_PING = 0x02, // send PING periodically
		ENABLE_CARD_CHECKING = 0x04, // parse card code in event packet
		ENABLE_EVENT_SENDING = 0x08,
		ALL = 0x0F
	}

}

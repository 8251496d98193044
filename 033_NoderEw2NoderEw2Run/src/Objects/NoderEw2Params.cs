/*
 * Parameter keys for the NoderEw2 object's settings: serial port, card format, connection mode, IP
 * address and port. They also cover packet and response read timeouts, reconnect timeout, index
 * update interval, packet read attempts and loop delay.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal static class NoderEw2Params {

		internal const String PORT = "_port";
		internal const String CARD_FORMAT = "_card_format";
		internal const String CON_MODE = "_con_mode";
		internal const String IP = "_ip";
		internal const String IP_PORT = "_ip_port";
		internal const String READ_PACKET_TIMEOUT = "_read_packet_timeout";
		internal const String READ_RESPONSE_TIMEOUT = "_read_response_timeout";
		internal const String RECONNECT_TIMEOUT = "_reconnect_timeout";
		internal const String UPDATE_INDEX_INTERVAL = "_update_index_interval";
		internal const String READ_PACKET_ATTEMPTS = "_read_packet_attempts";
		internal const String LOOP_DELAY = "_loop_delay";

	}

}

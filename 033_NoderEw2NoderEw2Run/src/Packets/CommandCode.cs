/*
 * Command byte values for controller packets, running from 0x11 to 0x1A with 0x17 left unassigned.
 */
namespace NoderEw2.NoderEw2Run.Packets {
	internal enum CommandCode {
		GET_FIRMWARE_VERSION = 0x11, GET_INPUTS_STATE = 0x12,
		GET_OUTPUTS_STATE = 0x13, WRITE_IN_MEMORY = 0x14,
		READ_FROM_MEMORY = 0x15, PING = 0x16,
		WRITE_IN_MEMORY_WITH_DELAY = 0x18, READ_FROM_MEMORY_WITH_DELAY = 0x19,
		CLEAN_MEMORY = 0x1A
	}
}

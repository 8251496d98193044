namespace QuadeDor
{
    /// <summary>
    /// Panel protocol bytes. Only the 0x07 sensor request and the 43 session reply are the
    /// panel's own; the rest are chosen here once, outside the ranges Packet.NeedsReply marks
    /// (7..13, 24..34) unless a data reply is meant.
    /// </summary>
    internal enum CommandTypes : byte
    {
        // NET packet commands
        CMD_NET_ASKFOR_MAP = 0x01,
        CMD_NET_SEND_MAP = 0x02,
        CMD_NET_PING = 0x03,
        // data packet commands
        CMD_STATUS = 0x05,
        CMD_READ_SEN_VAL = 0x07,
        CMD_SET_UP = 0x0E,
        CMD_SET_NETWORK = 0x10,
        CMD_DETECTOARS_NEXT_1 = 0x11,
        CMD_INIT_SESSION = 43,
        // data bytes
        CMD_NET_SEND_MAP_ACK = 0x06,
        CMD_INIT_SESSION_P1_ENG = 0x12,
        CMD_INIT_SESSION_P2_ENG = 0x34,
        // ack status, sent in the tx bits of an ACK frame
        PROTOCOL_ACK_STATUS_OK = 0x00,
        PROTOCOL_NACK_STATUS_OK = 0x01,
    }
}

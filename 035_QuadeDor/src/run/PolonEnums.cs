namespace QuadeDor.run
{
    /// <summary>Line control characters (ASCII).</summary>
    public enum ControlSymbols : byte
    {
        STX = 0x02,
        ETX = 0x03,
        EOT = 0x04,
        ENQ = 0x05,
        ACK = 0x06,
        SYN = 0x16,
    }

    /// <summary>Command byte of a state packet (STX 'S' cmd ETX LRC). Kept outside 0x50-0x5F so the
    /// request's LRC ('S' ^ cmd ^ ETX) is two hex characters as written by GetCommand.</summary>
    public enum StateCommand : byte
    {
        Request = 0x01,
    }

    public enum TransferState
    {
        None,
        TestLink,
        RequestState,
        ReceivingData,
    }
}

namespace QuadeDor.run.Devices
{
    /// <summary>The lift system's TCP ports: user records and lift calls.</summary>
    internal enum DevPort
    {
        REC_PORT = 4040,
        CALL_PORT = 5050
    }
}

/*
 * Connection states for a transport; Disconnected is zero, so it is the default value.
 */
namespace QuadeDor.Connection
{
    internal enum TransportState
    {
        Disconnected = 0,
        Connected,
        Error,
    }
}

/*
 * Constants for the port worker: a null-reference message, a read timeout and a buffer cap.
 */
namespace dsc.run.Connection
{
    internal static class PortWorkerConsts
    {
        internal const string ERROR_MESSAGE_NULL = "Null References";

        internal const int READ_TIME_OUT = 100;

        internal const int MAX_BUFFER_LENGTH = 1000;
    }
}

/*
 * Protocol message terminator: a carriage return followed by a line feed.
 */
namespace dsc.run.Protocol.IT100
{
    internal static class ConstsProtocols
    {
        internal const string MESSAGE_END = "\r\n";
    }
}

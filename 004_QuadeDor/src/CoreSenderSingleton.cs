/*
 * Keeps one shared sender set by Init; SendToCore forwards each message through it and drops
 * messages while no sender is set.
 */
using ITV.Misc;
using SharpHandlers;

namespace QuadeDor
{
    internal static class CoreSenderSingleton
    {
        private static IMessageSender _sender;

        internal static void Init(IMessageSender sender)
        {
            _sender = sender;
        }

        internal static void SendToCore(Msg message)
        {
            if (_sender != null) 
                _sender.SendMsg(ref message);
        }
    }
}

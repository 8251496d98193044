/*
 * Forwards messages to the core through one static sender that Init must set first. Before that,
 * or after Init(null), Send drops messages silently.
 */
using ITV.Misc;
using SharpHandlers;

namespace QuadeDor.torbenia_run.Utils
{
    internal static class CoreMessageSender
    {
        // Fields
        private static IMessageSender _sender;

        // Internal
        internal static void Init(IMessageSender sender)
        {
            _sender = sender;
        }
        internal static void Send(Msg message)
        {
            _sender.IfNotNull(s => s.SendMsg(ref message));
        }
        internal static void Send(string sourceType, string sourceId, string action, string param0 = null)
        {
            var msg = new Msg(sourceType, sourceId, action);
            // A null, empty or whitespace-only param0 is left out. A longer one is cut to its
            // first 255 characters, so a 300-character text keeps 255.
            if (!param0.IsNull())
            {
                // ReSharper disable once AssignNullToNotNullAttribute
                msg.SetParam("param0", param0.Length > 255 ? param0.Substring(0, 255) : param0);
            }
            Send(msg);
        }
    }
}

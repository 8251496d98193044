/*
 * Wraps an IntellectMessageHandler so events can be sent through it with SendEvent, which passes
 * the message by reference.
 */
using ITV.Misc;

namespace SharpHandlers
{
    /// <summary>Sends events through the handler's current MessageSender.</summary>
    internal class MessageSenderWrapper
    {
        internal MessageSenderWrapper(IntellectMessageHandler handler) { Value = handler; }

        internal IntellectMessageHandler Value { get; }

        internal void SendEvent(Msg msg) => Value.SendMsg(ref msg);
    }
}

using ITV.Misc;

namespace SharpHandlers
{
    /// <summary>Sends a message to the core.</summary>
    public interface IMessageSender
    {
        void SendMsg(ref Msg msg);
    }

    /// <summary>A person-editor extension session held by a driver object.</summary>
    public interface ISession
    {
        bool IsValid { get; }
    }

    /// <summary>
    /// A driver's message handler: the driver window hands it a sender, then each message from the core
    /// comes in through OnMessage, and Release is called when the driver ends.
    /// </summary>
    public abstract class IntellectMessageHandler
    {
        protected IntellectMessageHandler(string id)
        {
            SourceId = id;
        }

        public string SourceId { get; private set; }

        public IMessageSender MessageSender { get; set; }

        public virtual void OnMessage(ref Msg msg)
        {
        }

        public abstract void Release();

        public void SendMsg(ref Msg msg)
        {
            if (MessageSender != null) MessageSender.SendMsg(ref msg);
        }
    }
}

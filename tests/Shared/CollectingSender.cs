// Test helper: takes the place of the driver window's sender and keeps what the driver sends to the core.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ITV.Misc;
using SharpHandlers;

namespace Tests.Shared
{
    public sealed class CollectingSender : IMessageSender
    {
        private readonly List<Msg> _sent = new List<Msg>();

        /// <summary>Called with each message once it is kept, on the sending thread: a core that answers at once.</summary>
        public Action<Msg> OnSent;

        public void SendMsg(ref Msg msg)
        {
            lock (_sent) { _sent.Add(msg); Monitor.PulseAll(_sent); }
            OnSent?.Invoke(msg);
        }

        public List<Msg> Sent { get { lock (_sent) return _sent.ToList(); } }

        /// <summary>Waits until a sent message matches, or returns null after the timeout.</summary>
        public Msg WaitFor(Func<Msg, bool> match, int timeoutMs = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            lock (_sent)
            {
                while (true)
                {
                    Msg found = _sent.FirstOrDefault(match);
                    TimeSpan left = end - DateTime.Now;
                    if (found != null || left <= TimeSpan.Zero) return found;
                    Monitor.Wait(_sent, left);
                }
            }
        }

        public void Clear() { lock (_sent) _sent.Clear(); }
    }
}

using System;
using System.Collections.Generic;
using System.Threading;
using QuadeDor.torbenia_run.Utils;

namespace QuadeDor.torbenia_run.TorbeniaDevices.Poll
{
    /// <summary>An object that the root polls periodically.</summary>
    internal interface IPollable
    {
        void Poll();
    }

    /// <summary>
    /// The objects polled at one IP address: a thread of its own polls them in turn, each round POLL_PERIOD ms after
    /// the last, so a silent address does not hold up the others.
    /// </summary>
    internal class TorbeniaPollGroup
    {
        private const int POLL_PERIOD = 1000;
        private readonly List<IPollable> _items = new List<IPollable>();
        private readonly Thread _thread;
        private volatile bool _stopped;

        internal TorbeniaPollGroup()
        {
            _thread = new Thread(run) { IsBackground = true };
            _thread.Start();
        }

        internal IPollable[] Items
        {
            get { lock (_items) return _items.ToArray(); }
        }

        internal void Add(IPollable pollable)
        {
            lock (_items)
                if (!_items.Contains(pollable))
                    _items.Add(pollable);
        }

        /// <summary>True when the group is left empty.</summary>
        internal bool Remove(IPollable pollable)
        {
            lock (_items)
            {
                _items.Remove(pollable);
                return _items.Count == 0;
            }
        }

        internal void Stop()
        {
            _stopped = true;
        }

        /// <summary>Waits (a few rounds at most) for the poll under way to end.</summary>
        internal void Join()
        {
            _thread.Join(5 * POLL_PERIOD);
        }

        private void run()
        {
            while (!_stopped)
            {
                Thread.Sleep(POLL_PERIOD);
                foreach (var pollable in Items)
                {
                    if (_stopped)
                        return;
                    try { pollable.Poll(); }
                    catch (Exception e) { Log.Error("Poll failed: {0}", e); }
                }
            }
        }
    }
}

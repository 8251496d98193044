/*
 * Counts finished steps of a job and, after Start, raises Report on a thread-pool timer every
 * period with the percent done. Increment adds atomically, so workers on any thread may call it,
 * and Stop or Dispose ends the timer.
 */
using System;
using System.Threading;

namespace QuadeDor.zalrifen_run.Utils
{
    /// <summary>Counts done steps of a long job and reports the percentage done every period while it runs.</summary>
    internal class ProgressReport : IDisposable
    {
        private readonly int _total;
        private readonly TimeSpan _period;
        private int _done;
        private Timer _timer;

        internal event Action<int> Report;

        internal ProgressReport(int total, TimeSpan period)
        {
            _total = total;
            _period = period;
        }

        internal void Start()
        {
            // Percent is truncated to a whole number and capped at 100: 50 of 200 steps gives 25,
            // and a total of 0 or less always reports 100.
            _timer = new Timer(_ => Report?.Invoke(_total > 0 ? Math.Min(100, _done * 100 / _total) : 100), null, _period, _period);
        }

        internal void Increment(int steps)
        {
            Interlocked.Add(ref _done, steps);
        }

        internal void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}

/*
 * Runs queued actions one after another on the thread pool by chaining each onto the previous
 * task. The lock keeps concurrent Add calls from losing a link.
 */
using System;
using System.Threading.Tasks;

namespace QuadeDor.suprema_realscan_run
{
    class TaskManager
    {
        private volatile Task _lastTask;
        private object _lock;

        public TaskManager()
        {
            _lastTask = Task.Factory.StartNew(() => {});
            _lock = new Object();
        }
        
        public void Add(Action action)
        {
            lock (_lock)
            {
                _lastTask = _lastTask.ContinueWith((previous) => action());
            }
        }
    }
}

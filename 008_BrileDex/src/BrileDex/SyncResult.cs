/*
 * Tally of one synchronisation run, safe to update from several threads. Counters are raised with
 * Interlocked and errors are collected in a concurrent queue, because event handlers and image
 * tasks update it from different threads. ToString formats the four counts and the error count
 * through a resource string.
 */
namespace BrileDex
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Threading;

    internal class SyncResult
    {
        private int _created;
        private int _updated;
        private int _deleted;
        private int _photos;

        private readonly ConcurrentQueue<Exception> _errors;

        internal SyncResult()
        {
            _errors = new ConcurrentQueue<Exception>();
        }

        internal int Created { get { return _created; } }
        internal int Updated { get { return _updated; } }
        internal int Deleted { get { return _deleted; } }
        internal int Photos { get { return _photos; } }

        internal IEnumerable<Exception> Errors { get { return _errors; } }

        internal void IncrementCreated()
        {
            Interlocked.Increment(ref _created);
        }
        internal void IncrementUpdated()
        {
            Interlocked.Increment(ref _updated);
        }
        internal void IncrementDeleted()
        {
            Interlocked.Increment(ref _deleted);
        }
        internal void IncrementPhotos()
        {
            Interlocked.Increment(ref _photos);
        }

        internal void AddException(Exception ex)
        {
            _errors.Enqueue(ex);
        }

        public override string ToString()
        {
            // Arguments go in the order created, updated, deleted, photos, errors, filling
            // placeholders {0} to {4} of the format.
            return string.Format(run.Properties.Resources.SyncResultFmt, Created, Updated, Deleted, Photos, _errors.Count);
        }
    }
}

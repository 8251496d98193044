/*
 * Wraps a named delegate that runs against a BS2NetConnection with a logging callback, and records
 * when it was created so Time reports how long it has existed.
 */
using System;

namespace QuadeDor.zalrifen_run.Connection
{
    internal class AsyncAction
    {
        private readonly DateTime _createTime;
        internal string Name { get; private set; }
        internal Action<BS2Net.BS2NetConnection, Action<string>> Execute { get; private set; }
        internal TimeSpan Time { get => DateTime.Now - _createTime; }

        internal AsyncAction(string name, Action<BS2Net.BS2NetConnection, Action<string>> executeDelegate)
        {
            _createTime = DateTime.Now;
            Name = name ?? string.Empty;
            // A null name becomes empty and a null delegate becomes a no-op, so Name and Execute
            // never need null checks.
            Execute = executeDelegate ?? new Action<BS2Net.BS2NetConnection, Action<string>>((c, l) => { });
        }
    }
}

/*
 * Tracks values for the span of a scope: Capture records a value and returns a disposable built
 * around a callback that removes it again, and TryGet checks what is currently recorded. The keyed
 * version stores one value per key; the other keeps a set of values.
 */
using dralaria.brivirio.module.brivirio_api.models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace dralaria.brivirio.module.utils
{
    internal class StateCaptureManager<TKey, TValue>
    {
        private Dictionary<TKey, TValue> _states = new Dictionary<TKey, TValue>();

        public IDisposable Capture(TKey key, TValue value)
        {
            // Capturing an existing key overwrites its value, and disposing either capture's
            // handle removes the key, because removal goes by key alone.
            _states[key] = value;
            return new Defer(() => _states.Remove(key));
        }

        public bool TryGet(TKey key, out TValue value)
        {
            return _states.TryGetValue(key, out value);
        }
    }

    internal class StateCaptureManager<TValue>
    {
        private HashSet<TValue> _states = new HashSet<TValue>();

        public IDisposable Capture(TValue value)
        {
            // Adding a value already present changes nothing, yet the first handle disposed still
            // removes it.
            _states.Add(value);
            return new Defer(() => _states.Remove(value));
        }

        public bool TryGet(TValue value)
        {
            return _states.Contains(value);
        }
    }
}

/*
 * Keeps one ConcurrentDictionary per registered value type, keyed by TIndex and stored under the
 * type's core type name, so only types known to GetCoreType can be registered. Register chains,
 * and it throws ArgumentException if the same type is registered twice. Each lookup casts the
 * stored table back to its Index<T>. For an unregistered type this throws KeyNotFoundException,
 * which is why Core checks HasIndex first.
 */
namespace QuadeDor
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    internal class Indexer<TIndex> : IIndex<TIndex>, IReadOnlyIndex<TIndex>
    {
        internal Indexer()
        {
            _storage = new Dictionary<string, object>();
        }
        public bool HasIndex<T>()
        {
            return this.HasIndex(getDefaultIndexName<T>());
        }
        public bool HasIndex(string idxName)
        {
            return _storage.ContainsKey(idxName);
        }
        public IIndex<TIndex> Register<T>()
        {
            _storage.Add(getDefaultIndexName<T>(), new Index<T>());
            return this;
        }
        public bool Contains<T>(TIndex idx)
        {
            var index = getIndex<T>();
            return index.ContainsKey(idx);
        }
        public T Find<T>(TIndex idx)
        {
            var index = getIndex<T>();
            T result;
            // Returns default(T), which is null for classes, when the key is absent.
            return index.TryGetValue(idx, out result) ? result : default(T);
        }
        public void Set<T>(TIndex idx, T value)
        {
            var index = getIndex<T>();
            // Overwrites any existing entry under the same key.
            index[idx] = value;
        }
        public bool Remove<T>(TIndex idx, out T value)
        {
            var index = getIndex<T>();
            return index.TryRemove(idx, out value);
        }
        private string getDefaultIndexName<T>()
        {
            return typeof(T).GetCoreType();
        }
        private Index<T> getIndex<T>()
        {
            return this.getIndex<T>(this.getDefaultIndexName<T>());
        }
        private Index<T> getIndex<T>(string idxName)
        {
            return (Index<T>)_storage[idxName];
        }
        private readonly Dictionary<string, object> _storage;
        private class Index<TValue> : ConcurrentDictionary<TIndex, TValue>
        {
        }
    }
}

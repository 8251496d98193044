/*
 * Declares the contract for objects compared with TreeBase-derived items through LogicEquals, plus
 * flags choosing which sync actions run and a mode choosing update-time or create-time properties.
 */
using System;
using System.Collections.Generic;

namespace SharpUtils.Synchronization
{
    internal interface ISyncObject<T, S>
        where T : TreeBase where S : class
    {
        string CoreType { get; }
        S SyncElement { get; }
        IReadOnlyDictionary<string, object> GetProps(PropModes propMode);
        IEnumerable<ISyncObject<T, S>> Children { get; }

        bool LogicEquals(T obj);
        string CreateName(string id);
        string GetMarker();
        IReadOnlyDictionary<string, object> GetDeferredProps(
                PropModes propMode, Func<S, Tuple<string, string>> objToTypeIdFunc);
    }

    [Flags]
    internal enum SyncFlags
    {
        DeleteUnnecessary = 0b00000001,
        UpdateExisting = 0b00000010,
        CreateNew = 0b00000100,

        /// <summary>
        /// Full is 1|2|4 = 7, turning on delete, update and create together; IdIncrementOnly (16)
        /// is a separate bit that Full does not include.
        /// </summary>
        Full = 0b111,
        IdIncrementOnly = 0b00010000
    }

    internal enum PropModes
    {
        Update,
        Create
    }
}

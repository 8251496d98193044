/*
 * Keeps a set of associations in insertion order, in which every id value belongs to at most one
 * association. Each collection stores the associations in a linked list and keeps one dictionary
 * per id field that maps the id to its list node, so finds and removes by any id go straight to
 * the node. Add refuses an association whose ids are already taken, and removal unlinks the node
 * and drops its other index entries. Update swaps a node's value only when its ids stay the same,
 * so the index keys stay correct. The ToAssociationCollection extensions build a collection from
 * any sequence.
 */
namespace CSharpRunUtils.AssociationStorage
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Text;

    internal static class AssociationCollection
    {
        /// <summary>
        /// Projects each source item through func and adds the result in source order. The first
        /// association whose id is already taken makes the whole call return null rather than a
        /// partial collection, e.g. items mapped to (1,A), (2,B), (1,C) give null at the third.
        /// </summary>
        public static AssociationCollection<TIntellect, TDevice> ToAssociationCollection<T, TIntellect, TDevice>(this IEnumerable<T> source,
            Func<T, Association<TIntellect, TDevice>> func)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (func == null)
            {
                throw new ArgumentNullException("func");
            }

            var collection = new AssociationCollection<TIntellect, TDevice>();
            foreach (T item in source)
            {
                // A null association from func makes Add throw ArgumentNullException, which
                // propagates out of this method.
                if (!collection.Add(func(item)))
                {
                    return null;
                }
            }

            return collection;
        }

        /// <summary>
        /// Three-id version of the same conversion; a clash on any of the three ids returns null.
        /// </summary>
        public static AssociationCollection<TIntellect, TDevice1, TDevice2> ToAssociationCollection<T, TIntellect, TDevice1, TDevice2>(this IEnumerable<T> source,
            Func<T, Association<TIntellect, TDevice1, TDevice2>> func)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (func == null)
            {
                throw new ArgumentNullException("func");
            }

            var collection = new AssociationCollection<TIntellect, TDevice1, TDevice2>();
            foreach (T item in source)
            {
                if (!collection.Add(func(item)))
                {
                    return null;
                }
            }

            return collection;
        }
    }

    /// <summary>
    /// The list owns the order and the nodes, and both index dictionaries point at those same node
    /// objects, so a node reached through either index is the one stored in the list.
    /// </summary>
    internal class AssociationCollection<TIntellect, TDevice> : IEnumerable<Association<TIntellect, TDevice>>
    {
        /// <summary>
        /// Insertion order of the associations; enumeration and ToString walk it.
        /// </summary>
        private LinkedList<Association<TIntellect, TDevice>> _list;
        private ConcurrentDictionary<TIntellect, LinkedListNode<Association<TIntellect, TDevice>>> _idxIntellect;
        private ConcurrentDictionary<TDevice, LinkedListNode<Association<TIntellect, TDevice>>> _idxDevice;

        public AssociationCollection()
        {
            _list = new LinkedList<Association<TIntellect, TDevice>>();
            _idxIntellect = new ConcurrentDictionary<TIntellect, LinkedListNode<Association<TIntellect, TDevice>>>();
            _idxDevice = new ConcurrentDictionary<TDevice, LinkedListNode<Association<TIntellect, TDevice>>>();
        }

        /// <summary>
        /// Creates fresh nodes in this collection's own list holding the same association
        /// references, so later adds or removes on either collection do not affect the other, while
        /// the association objects themselves are shared.
        /// </summary>
        public AssociationCollection(AssociationCollection<TIntellect, TDevice> other)
            :
            this()
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }

            foreach (var association in other)
            {
                var node = _list.AddLast(association);
                // TryAdd results are ignored because the source already holds each id at most
                // once, so no key can collide here.
                _idxIntellect.TryAdd(association.IntellectId, node);
                _idxDevice.TryAdd(association.DeviceId, node);
            }
        }

        /// <summary>
        /// All three structures are cleared together, so no index keeps a node that has left the
        /// list.
        /// </summary>
        public void Clear()
        {
            _list.Clear();
            _idxIntellect.Clear();
            _idxDevice.Clear();
        }

        /// <summary>
        /// Returns false, leaving the collection unchanged, when either id is already in use;
        /// returns true after appending to the end. Name is not checked, so two associations
        /// differing only in name still clash.
        /// </summary>
        public bool Add(Association<TIntellect, TDevice> association)
        {
            if (association == null)
            {
                throw new ArgumentNullException("association");
            }
            // A null id makes ContainsKey throw ArgumentNullException, as ConcurrentDictionary
            // rejects null keys.
            if (_idxIntellect.ContainsKey(association.IntellectId))
            {
                return false;
            }
            if (_idxDevice.ContainsKey(association.DeviceId))
            {
                return false;
            }

            // Both ids were just checked as absent, so both TryAdd calls insert and all three
            // structures stay in step.
            var node = _list.AddLast(association);
            _idxIntellect.TryAdd(association.IntellectId, node);
            _idxDevice.TryAdd(association.DeviceId, node);
            return true;
        }

        /// <summary>
        /// Replaces the stored association that has the same intellect id and device id and returns
        /// the previous one. It returns null when the intellect id is unknown or is paired with a
        /// different device id. Only the name can change this way, and the node keeps its place in
        /// the order.
        /// </summary>
        public Association<TIntellect, TDevice> Update(Association<TIntellect, TDevice> association)
        {
            if (association == null)
            {
                throw new ArgumentNullException("association");
            }

            LinkedListNode<Association<TIntellect, TDevice>> node = null;
            if (!_idxIntellect.TryGetValue(association.IntellectId, out node))
            {
                return null;
            }

            if (!node.Value.DeviceId.Equals(association.DeviceId))
            {
                return null;
            }

            var oldAssociation = node.Value;
            // Writing the node's value in place keeps both index entries pointing at the right
            // node without touching the dictionaries, which holds because the ids were verified to
            // be unchanged.
            node.Value = association;
            return oldAssociation;
        }

        /// <summary>
        /// Removes the association with this intellect id, along with its device index entry, and
        /// returns it, or returns null when the id is not present.
        /// </summary>
        public Association<TIntellect, TDevice> RemoveByIntellectId(TIntellect intellectId)
        {
            // For value-type ids this comparison is always false, so the guard only fires for
            // reference or nullable types.
            if (intellectId == null)
            {
                throw new ArgumentNullException("intellectId");
            }

            LinkedListNode<Association<TIntellect, TDevice>> node;
            // TryRemove finds and detaches the index entry in one step; the node it yields is then
            // unlinked from the list in constant time.
            if (!_idxIntellect.TryRemove(intellectId, out node))
            {
                return null;
            }

            _list.Remove(node);
            // The device key is read from the removed node's value to drop the matching entry from
            // the other index.
            _idxDevice.TryRemove(node.Value.DeviceId, out node);
            return node.Value;
        }

        /// <summary>
        /// Mirror of RemoveByIntellectId, entering through the device index and then clearing the
        /// intellect index entry.
        /// </summary>
        public Association<TIntellect, TDevice> RemoveByDeviceId(TDevice deviceId)
        {
            if (deviceId == null)
            {
                throw new ArgumentNullException("deviceId");
            }

            LinkedListNode<Association<TIntellect, TDevice>> node;
            if (!_idxDevice.TryRemove(deviceId, out node))
            {
                return null;
            }

            _list.Remove(node);
            _idxIntellect.TryRemove(node.Value.IntellectId, out node);
            return node.Value;
        }

        /// <summary>
        /// Lookups return the stored association, or null when the id is absent, and change
        /// nothing.
        /// </summary>
        public Association<TIntellect, TDevice> FindByIntellectId(TIntellect intellectId)
        {
            if (intellectId == null)
            {
                throw new ArgumentNullException("intellectId");
            }

            LinkedListNode<Association<TIntellect, TDevice>> node = null;
            if (!_idxIntellect.TryGetValue(intellectId, out node))
            {
                return null;
            }

            return node.Value;
        }

        public Association<TIntellect, TDevice> FindByDeviceId(TDevice deviceId)
        {
            if (deviceId == null)
            {
                throw new ArgumentNullException("deviceId");
            }

            LinkedListNode<Association<TIntellect, TDevice>> node = null;
            if (!_idxDevice.TryGetValue(deviceId, out node))
            {
                return null;
            }

            return node.Value;
        }

        /// <summary>
        /// Enumerates in insertion order. Like any LinkedList enumerator, it throws
        /// InvalidOperationException if Add, a remove or Clear changes the collection during the
        /// loop.
        /// </summary>
        public IEnumerator<Association<TIntellect, TDevice>> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// Joins the associations' own formats with single spaces inside brackets, e.g. [{...}
        /// {...}] for two and [] for none.
        /// </summary>
        public override string ToString()
        {
            var buf = new StringBuilder();
            buf.Append("[");
            foreach (var association in _list)
            {
                buf.Append(association);
                buf.Append(' ');
            }
            // Each item appended a trailing space, so the last one is dropped; the count check
            // keeps an empty collection from deleting the opening bracket.
            if (_list.Count > 0)
            {
                buf.Remove(buf.Length - 1, 1);
            }
            buf.Append("]");
            return buf.ToString();
        }
    }

    /// <summary>
    /// Three-id collection with the same structure as the two-id one plus a third index; each id
    /// value of each kind maps to at most one association.
    /// </summary>
    internal class AssociationCollection<TIntellect, TDevice1, TDevice2> : IEnumerable<Association<TIntellect, TDevice1, TDevice2>>
    {
        private LinkedList<Association<TIntellect, TDevice1, TDevice2>> _list;
        private ConcurrentDictionary<TIntellect, LinkedListNode<Association<TIntellect, TDevice1, TDevice2>>> _idxIntellect;
        private ConcurrentDictionary<TDevice1, LinkedListNode<Association<TIntellect, TDevice1, TDevice2>>> _idxDevice1;
        private ConcurrentDictionary<TDevice2, LinkedListNode<Association<TIntellect, TDevice1, TDevice2>>> _idxDevice2;

        public AssociationCollection()
        {
            _list = new LinkedList<Association<TIntellect, TDevice1, TDevice2>>();
            _idxIntellect = new ConcurrentDictionary<TIntellect, LinkedListNode<Association<TIntellect, TDevice1, TDevice2>>>();
            _idxDevice1 = new ConcurrentDictionary<TDevice1, LinkedListNode<Association<TIntellect, TDevice1, TDevice2>>>();
            _idxDevice2 = new ConcurrentDictionary<TDevice2, LinkedListNode<Association<TIntellect, TDevice1, TDevice2>>>();
        }

        /// <summary>
        /// Copies another collection's order into new nodes and fills the indexes as Add would,
        /// without collision checks, since the source already holds each id once.
        /// </summary>
        public AssociationCollection(AssociationCollection<TIntellect, TDevice1, TDevice2> other)
            :
            this()
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }

            foreach (var association in other)
            {
                var node = _list.AddLast(association);
                _idxIntellect.TryAdd(association.IntellectId, node);
                _idxDevice1.TryAdd(association.DeviceId1, node);
                _idxDevice2.TryAdd(association.DeviceId2, node);
            }
        }

        public void Clear()
        {
            _list.Clear();
            _idxIntellect.Clear();
            _idxDevice1.Clear();
            _idxDevice2.Clear();
        }

        /// <summary>
        /// All three ids must be free; a clash on any one returns false before anything is added.
        /// </summary>
        public bool Add(Association<TIntellect, TDevice1, TDevice2> association)
        {
            if (association == null)
            {
                throw new ArgumentNullException("association");
            }
            if (_idxIntellect.ContainsKey(association.IntellectId))
            {
                return false;
            }
            if (_idxDevice1.ContainsKey(association.DeviceId1))
            {
                return false;
            }
            if (_idxDevice2.ContainsKey(association.DeviceId2))
            {
                return false;
            }

            var node = _list.AddLast(association);
            _idxIntellect.TryAdd(association.IntellectId, node);
            _idxDevice1.TryAdd(association.DeviceId1, node);
            _idxDevice2.TryAdd(association.DeviceId2, node);
            return true;
        }

        /// <summary>
        /// Requires both device ids to match the stored association for the given intellect id, so,
        /// as in the two-id version, only the name changes and every index stays valid.
        /// </summary>
        public Association<TIntellect, TDevice1, TDevice2> Update(Association<TIntellect, TDevice1, TDevice2> association)
        {
            if (association == null)
            {
                throw new ArgumentNullException("association");
            }

            LinkedListNode<Association<TIntellect, TDevice1, TDevice2>> node = null;
            if (!_idxIntellect.TryGetValue(association.IntellectId, out node))
            {
                return null;
            }

            if (!node.Value.DeviceId1.Equals(association.DeviceId1))
            {
                return null;
            }

            if (!node.Value.DeviceId2.Equals(association.DeviceId2))
            {
                return null;
            }

            var oldAssociation = node.Value;
            node.Value = association;
            return oldAssociation;
        }

        /// <summary>
        /// Unlinks the node and removes both device index entries, keyed by the node's own device
        /// ids.
        /// </summary>
        public Association<TIntellect, TDevice1, TDevice2> RemoveByIntellectId(TIntellect intellectId)
        {
            if (intellectId == null)
            {
                throw new ArgumentNullException("intellectId");
            }

            LinkedListNode<Association<TIntellect, TDevice1, TDevice2>> node;
            if (!_idxIntellect.TryRemove(intellectId, out node))
            {
                return null;
            }

            _list.Remove(node);
            _idxDevice1.TryRemove(node.Value.DeviceId1, out node);
            _idxDevice2.TryRemove(node.Value.DeviceId2, out node);
            return node.Value;
        }

        /// <summary>
        /// Removal through either device index also clears the intellect index and the other device
        /// index, so the three indexes agree about membership.
        /// </summary>
        public Association<TIntellect, TDevice1, TDevice2> RemoveByDeviceId1(TDevice1 deviceId1)
        {
            if (deviceId1 == null)
            {
                throw new ArgumentNullException("deviceId1");
            }

            LinkedListNode<Association<TIntellect, TDevice1, TDevice2>> node;
            if (!_idxDevice1.TryRemove(deviceId1, out node))
            {
                return null;
            }

            _list.Remove(node);
            _idxIntellect.TryRemove(node.Value.IntellectId, out node);
            _idxDevice2.TryRemove(node.Value.DeviceId2, out node);
            return node.Value;
        }

        public Association<TIntellect, TDevice1, TDevice2> RemoveByDeviceId2(TDevice2 deviceId2)
        {
            if (deviceId2 == null)
            {
                throw new ArgumentNullException("deviceId2");
            }

            LinkedListNode<Association<TIntellect, TDevice1, TDevice2>> node;
            if (!_idxDevice2.TryRemove(deviceId2, out node))
            {
                return null;
            }

            _list.Remove(node);
            _idxIntellect.TryRemove(node.Value.IntellectId, out node);
            _idxDevice1.TryRemove(node.Value.DeviceId1, out node);
            return node.Value;
        }

        public Association<TIntellect, TDevice1, TDevice2> FindByIntellectId(TIntellect intellectId)
        {
            if (intellectId == null)
            {
                throw new ArgumentNullException("intellectId");
            }

            LinkedListNode<Association<TIntellect, TDevice1, TDevice2>> node = null;
            if (!_idxIntellect.TryGetValue(intellectId, out node))
            {
                return null;
            }

            return node.Value;
        }

        /// <summary>
        /// Finds by either device id follow the same rule: null for an unknown id,
        /// ArgumentNullException for a null one.
        /// </summary>
        public Association<TIntellect, TDevice1, TDevice2> FindByDeviceId1(TDevice1 deviceId1)
        {
            if (deviceId1 == null)
            {
                throw new ArgumentNullException("deviceId1");
            }

            LinkedListNode<Association<TIntellect, TDevice1, TDevice2>> node = null;
            if (!_idxDevice1.TryGetValue(deviceId1, out node))
            {
                return null;
            }

            return node.Value;
        }

        public Association<TIntellect, TDevice1, TDevice2> FindByDeviceId2(TDevice2 deviceId2)
        {
            if (deviceId2 == null)
            {
                throw new ArgumentNullException("deviceId2");
            }

            LinkedListNode<Association<TIntellect, TDevice1, TDevice2>> node = null;
            if (!_idxDevice2.TryGetValue(deviceId2, out node))
            {
                return null;
            }

            return node.Value;
        }

        public IEnumerator<Association<TIntellect, TDevice1, TDevice2>> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// Formats like the two-id version, dropping the trailing separator when the collection is
        /// not empty.
        /// </summary>
        public override string ToString()
        {
            var buf = new StringBuilder();
            buf.Append("[");
            foreach (var association in _list)
            {
                buf.Append(association);
                buf.Append(' ');
            }
            if (_list.Count > 0)
            {
                buf.Remove(buf.Length - 1, 1);
            }
            buf.Append("]");
            return buf.ToString();
        }
    }
}

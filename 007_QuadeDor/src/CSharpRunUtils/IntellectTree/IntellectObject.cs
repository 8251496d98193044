/*
 * Models a node in an object tree. Each node carries a type, id, name and GUID taken from an
 * ITV.Misc.Msg, a parent link and a lock-guarded list of children. Virtual hooks (OnInit,
 * OnSetParams, OnDisable, OnDelete, OnMessage, Release) let subclasses react to lifecycle
 * messages; the base versions only record identity fields or do nothing. AddChild attaches a child
 * and also sets its Parent. Children are found by type and id, or by CLR type plus a predicate,
 * optionally through the whole subtree, while FindParent walks up the Parent chain.
 */
using System;
using System.Collections.Generic;

namespace CSharpRunUtils.IntellectTree
{
    internal class IntellectObject
    {
        /// <summary>
        /// Each member that reads or changes this list after construction locks on the list itself.
        /// Nested searches hold a parent's lock while taking each child's.
        /// </summary>
        private List<IntellectObject> _children;

        /// <summary>
        /// Null until this object is passed to some node's AddChild.
        /// </summary>
        internal IntellectObject Parent { get; private set; }

        internal string IntellectType { get; private set; }
        internal string IntellectId { get; private set; }
        internal string IntellectName { get; private set; }
        internal Guid IntellectGuid { get; private set; }
    
        public IntellectObject()
        {
            Parent = null;
            _children = new List<IntellectObject>();

            IntellectType = string.Empty;
            IntellectId = string.Empty;
            IntellectName = string.Empty;
        }

        /// <summary>
        /// Type and id come from the message source, and name and GUID from its "name" and "guid"
        /// parameters.
        /// </summary>
        public virtual void OnInit(ITV.Misc.Msg msg, bool isCreate)
        {
            IntellectType = msg.SourceType;
            IntellectId = msg.SourceId;
            IntellectName = msg.GetParam("name");
            IntellectGuid = msg.GetParamAsGuid("guid");
        }

        /// <summary>
        /// Refreshes only the name; type, id and GUID keep their OnInit values.
        /// </summary>
        public virtual void OnSetParams(ITV.Misc.Msg msg)
        {
            IntellectName = msg.GetParam("name");
        }

        public virtual void OnDisable() { }

        public virtual void OnDelete() { }

        public virtual void OnMessage(ITV.Misc.Msg msg) { }

        public virtual void Release() { }

        public override string ToString()
        {
            return string.Join(" | ", IntellectType, IntellectId);
        }

        #region children

        /// <summary>
        /// Adds the child and points its Parent here, both inside the lock.
        /// </summary>
        internal void AddChild(IntellectObject device)
        {
            lock (_children)
            {
                _children.Add(device);
                device.Parent = this;
            }
        }

        /// <summary>
        /// Returns false if the object is not a direct child.
        /// </summary>
        internal bool RemoveChild(IntellectObject device)
        {
            lock (_children)
            {
                return _children.Remove(device);
            }
        }

        /// <summary>
        /// Дочерний объект которого ищем
        /// </summary>
        /// <param name="type">Тип дочернего объекта</param>
        /// <param name="id">Id дочернего объекта</param>
        /// <param name="recurse">Искать ли дочерние объекты объектов</param>
        public IntellectObject FindFirstChild(string type, string id, bool recurse = false)
        {
            lock (_children)
            {
                // Direct children are checked first, so a match at this level wins over any deeper
                // one, even if the deeper one sits in an earlier child.
                IntellectObject child = _children.Find(x => x.IntellectType == type && x.IntellectId == id);

                // Then each child's subtree is searched in list order, stopping at the first hit.
                // This depth-first pass takes each child's lock while this one is held.
                if (recurse)
                    for (int i = 0; i < _children.Count && child == null; i++)
                        child = _children[i].FindFirstChild(type, id, recurse);

                return child;
            }
        }

        public T FindFirstChild<T>(bool recurse = false)
            where T : IntellectObject
        {
            return FindFirstChild<T>(x => true, recurse);
        }
        /// <summary>
        /// Дочерний объект которого ищем
        /// </summary>
        /// <param name="match">Условие поиска</param>
        /// <param name="recurse">Искать ли дочерние объекты объектов</param>
        public T FindFirstChild<T>(Predicate<T> match, bool recurse = false)
            where T : IntellectObject
        {
            lock (_children)
            {
                // A child must be a T and satisfy match; the predicate is never called on other
                // types.
                T child = _children.Find(x => { return x is T && match(x as T); }) as T;

                if (recurse)
                    for (int i = 0; i < _children.Count && child == null; i++)
                        child = _children[i].FindFirstChild<T>(match, recurse);

                return child;
            }
        }

        public List<T> FindAllChildren<T>(bool recurse = false)
            where T : IntellectObject
        {
            return FindAllChildren<T>(x => true, recurse);
        }
        /// <summary>
        /// Поиск всех дочерних объектов
        /// </summary>
        public List<T> FindAllChildren<T>(Predicate<T> match, bool recurse = false)
            where T : IntellectObject
        {
            List<T> result = new List<T>();
            lock (_children)
            {
                // Direct matches come first in the result, then, with recurse, each child's
                // matching descendants in list order. For example, children A and B with
                // grandchild A1 give [A, B, A1] when all match.
                foreach (IntellectObject child in _children)
                {
                    if (child is T)
                        if (match(child as T))
                            result.Add(child as T);
                }

                if (recurse)
                    _children.ForEach(x => result.AddRange(x.FindAllChildren(match, recurse)));
            }
            return result;
        }

        public T FindParent<T>()
            where T : IntellectObject
        {
            return FindParent<T>(x => true);
        }

        public T FindParent<T>(Predicate<T> match)
            where T : IntellectObject
        {
            // Climbs the Parent chain one level per call and returns the nearest ancestor that is
            // a T and matches, or null once the root is passed.
            IntellectObject parent = Parent;

            if (parent == null)
                return default(T);

            if (parent is T && match((T)(object)parent))
                return (T)(object)parent;

            return parent.FindParent<T>(match);
        }

        internal int CountChildren
        {
            get
            {
                lock (_children)
                {
                    return _children.Count;
                }
            }
        }

        #endregion
    }
}

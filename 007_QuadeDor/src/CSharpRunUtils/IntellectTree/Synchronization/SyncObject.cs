/*
 * Describes one node of a tree that Synchronizer compares. A node holds a type, id and name,
 * address and option parameters, named tables, per-node SyncOptions flags and a child list.
 * AddChild sets each child's Parent, and children are searched by predicate, either directly or
 * through the subtree. EqualsAddress decides whether two nodes stand for the same thing, and
 * ToString renders a node's key data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CSharpRunUtils.IntellectTree.Synchronization
{
    /// <summary>
    /// Bit flags combined with |; All sets all four action bits, and Synchronizer tests them with
    /// HasFlag.
    /// </summary>
    internal enum SyncOptions
    {
        None = 0x0,
        Delete = 0x1,
        Update = 0x2,
        Create = 0x4,
        SyncChildren = 0x8,
        All = Delete | Update | Create | SyncChildren
    }

    internal class SyncObject
    {
        /// <summary>
        /// Outside code reaches this only through copies (GetChildren, FindAllChildren) or single
        /// results, so callers can edit the lists they get without changing the tree.
        /// </summary>
        private List<SyncObject> _children;

        /// <summary>
        /// Тип объекта
        /// </summary>
        internal string Type { get; set; }
        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        internal string Id { get; set; }
        /// <summary>
        /// Родительский объект
        /// </summary>
        internal SyncObject Parent { get; private set; }
        /// <summary>
        /// Имя объекта
        /// </summary>
        internal string Name { get; set; }

        /// <summary>
        /// Свойства синхронизации объекта
        /// </summary>
        internal SyncOptions SyncOptions { get; set; }
        /// <summary>
        /// Адрес объекта
        /// </summary>
        internal Dictionary<string, SyncParam> Address { get; private set; }
        /// <summary>
        /// Параметры объекта
        /// </summary>
        internal Dictionary<string, SyncParam> Options { get; private set; }
        /// <summary>
        /// Список таблиц объекта
        /// </summary>
        internal Dictionary<string, SyncTable> Tables { get; private set; }

        internal int CountChildren
        {
            get
            {
                return _children.Count;
            }
        }

        public SyncObject(string type, string id = null, string name = null)
        {
            Type = type;
            Id = id;
            Name = name;
            // New nodes allow every action by default; callers clear bits to opt out.
            SyncOptions = CSharpRunUtils.IntellectTree.Synchronization.SyncOptions.All;
            Parent = null;
            Address = new Dictionary<string, SyncParam>();
            Options = new Dictionary<string, SyncParam>();
            Tables = new Dictionary<string, SyncTable>();
            _children = new List<SyncObject>();
        }

        /// <summary>
        /// Null children are ignored; Parent is set before the child is appended.
        /// </summary>
        public void AddChild(SyncObject syncObject)
        {
            if (syncObject == null)
                return;
            syncObject.Parent = this;
            _children.Add(syncObject);
        }

        public void AddChildren(IEnumerable<SyncObject> treeObjectList)
        {
            foreach (SyncObject syncObject in treeObjectList)
                AddChild(syncObject);
        }

        /// <summary>
        /// Objects whose Parent is not this node are left alone. Parent is cleared only when the
        /// list actually held the object.
        /// </summary>
        public void RemoveChild(SyncObject syncObject)
        {
            if (syncObject == null)
                throw new ArgumentNullException("syncObject");
            if (syncObject.Parent != this)
                return;
            if (_children.Remove(syncObject))
                syncObject.Parent = null;
        }

        public void RemoveChildren(IEnumerable<SyncObject> treeObjectList)
        {
            foreach (SyncObject syncObject in treeObjectList)
                RemoveChild(syncObject);
        }

        /// <summary>
        /// Дочерний объект которого ищем
        /// </summary>
        /// <param name="type">Тип дочернего объекта</param>
        /// <param name="id">Id дочернего объекта</param>
        /// <param name="recurse">Искать ли дочерние объекты объектов</param>
        public SyncObject FindFirstChild(string type, string id, bool recurse = false)
        {
            // Type and id must both match exactly; a null id matches only a null id.
            return FindFirstChild(x => x.Type == type && x.Id == id, recurse);
        }
        /// <summary>
        /// Дочерний объект которого ищем
        /// </summary>
        /// <param name="match">Условие поиска</param>
        /// <param name="recurse">Искать ли дочерние объекты объектов</param>
        public SyncObject FindFirstChild(Predicate<SyncObject> match, bool recurse = false)
        {
            // Direct children are checked before any subtree; after that each child is searched
            // depth-first and the first hit returned.
            SyncObject syncObject = _children.Find(x => match(x));

            if (syncObject == null & recurse)
                foreach (SyncObject child in _children)
                {
                    syncObject = child.FindFirstChild(match, recurse);
                    if (syncObject != null)
                        return syncObject;
                }

            return syncObject;
        }

        /// <summary>
        /// Получить список дочерних объектов
        /// </summary>
        public List<SyncObject> GetChildren()
        {
            // Returns a new list on each call; Synchronizer relies on this when it blanks matched
            // entries while pairing children.
            return _children.ToList();
        }

        /// <summary>
        /// Поиск всех дочерних объектов
        /// </summary>
        public List<SyncObject> FindAllChildren(Predicate<SyncObject> match, bool recurse = false)
        {
            // With recurse, direct matches come first, followed by each child's matches in child
            // order. For example, children A and B with grandchild A1 give [A, B, A1].
            return recurse ? _children.Where(x => match(x)).Concat(_children.SelectMany(x => x.FindAllChildren(match, recurse))).ToList() : _children.Where(x => match(x)).ToList();
        }

        public bool Contains(Predicate<SyncObject> predicate)
        {
            return _children.Exists(predicate);
        }

        /// <summary>
        /// This test is one-sided: the types must match and every Address entry here must appear in
        /// other with an equal value, while extra keys in other are ignored. So {port:1} matches
        /// {port:1, line:2} but not the reverse, and an empty Address matches any node of the same
        /// type.
        /// </summary>
        public bool EqualsAddress(SyncObject other)
        {
            if (other == null)
                return false;

            if (Type != other.Type)
                return false;

            foreach (KeyValuePair<string, SyncParam> item in Address)
            {
                SyncParam addressParam = null;
                if (!other.Address.TryGetValue(item.Key, out addressParam) || !item.Value.Equals(addressParam))
                    return false;
            }

            return true;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}|{1}|", Type, Id);

            foreach (KeyValuePair<string, SyncParam> item in Address)
                sb.AppendFormat("{0}<{1}>,", item.Key, item.Value);

            foreach (KeyValuePair<string, SyncParam> item in Options)
                sb.AppendFormat("{0}<{1}>,", item.Key, item.Value);

            // Drops the last character: the comma after the last pair, or the "|" after the id
            // when there are no parameters. For example, type door, id 1 and Address port<3> give
            // "door|1|port<3>", and with no parameters the result is "door|1".
            sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }
    }
}

/*
 * Compares a stored object tree with a tree read from a device and turns the differences into
 * delete, update and create messages. Synchronize first copies stored Ids onto matched device
 * nodes. It then gives new Ids to unmatched device nodes that may be created, and only after that
 * collects messages, because update names and create messages read those Ids. Nodes are paired
 * level by level through EqualsAddress. Each walk works on copies of the child lists and blanks a
 * matched slot, so a node pairs at most once. SyncObject, SyncParam and SyncTable hold the trees,
 * and their string forms drive the value comparisons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using SharpUtils;

namespace CSharpRunUtils.IntellectTree.Synchronization
{
    internal static class Synchronizer
    {
        /// <summary>
        /// Returns an empty list if either root is missing. Otherwise it rewrites Ids in the device
        /// tree before building any message, so the device tree is changed even though only
        /// messages are returned.
        /// </summary>
        public static List<Msg> Synchronize(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            if (null == intellectSyncObject || null == deviceSyncObject)
                return new List<Msg>();

            // updateIds must come before createIds so that matched device parents already hold
            // their stored Ids when generateId builds child Ids from them.
            updateIds(intellectSyncObject, deviceSyncObject);
            createIds(intellectSyncObject, deviceSyncObject);
            // The three iterators are lazy, and ToList runs them one after another, so all deletes
            // come first, then updates, then creates. Both roots are non-null here, so the roots
            // themselves are never deleted or created.
            return delete(intellectSyncObject, deviceSyncObject).Concat(update(intellectSyncObject, deviceSyncObject)).Concat(create(intellectSyncObject, deviceSyncObject)).ToList();
        }

        /// <summary>
        /// Walks the stored tree. A stored node with no device counterpart yields a delete message
        /// when its Delete flag is set, and its children are not visited. Matched nodes recurse
        /// only when the stored node has SyncChildren.
        /// </summary>
        private static IEnumerable<Msg> delete(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            if (null == deviceSyncObject)
            {
                // Подчищаем за абонентом
                if (intellectSyncObject.SyncOptions.HasFlag(SyncOptions.Delete))
                    yield return CoreMessageHelper.GetDeleteObjectMessage(intellectSyncObject.Type, intellectSyncObject.Id);
            }
            else if (intellectSyncObject.SyncOptions.HasFlag(SyncOptions.SyncChildren))
            {
                var childIntellectSyncObjectList = intellectSyncObject.GetChildren();
                var childDeviceSyncObjectList = deviceSyncObject.GetChildren();

                foreach (var childIntellectSyncObject in childIntellectSyncObjectList)
                {
                    // EqualsAddress returns false for null, so device slots blanked by earlier
                    // matches are skipped; each device child pairs with the first unpaired stored
                    // child whose address fits.
                    int index = childDeviceSyncObjectList.FindIndex(x => childIntellectSyncObject.EqualsAddress(x));

                    IEnumerable<Msg> deleteResult;
                    if (index >= 0)
                    {
                        deleteResult = delete(childIntellectSyncObject, childDeviceSyncObjectList[index]);
                        childDeviceSyncObjectList[index] = null;
                    }
                    else
                    {
                        deleteResult = delete(childIntellectSyncObject, null);
                    }

                    foreach (var msg in deleteResult)
                        yield return msg;
                }
            }
        }

        /// <summary>
        /// Emits one update message for a matched pair whose parameters differ and whose stored
        /// node allows Update, then recurses into matched children only; unmatched ones are left to
        /// delete and create.
        /// </summary>
        private static IEnumerable<Msg> update(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            var parameters = getParamsForUpdate(intellectSyncObject, deviceSyncObject);
            if (parameters.Count > 0)
            {
                // Without the Update flag this node's message is dropped, but its children are
                // still compared below.
                if (intellectSyncObject.SyncOptions.HasFlag(SyncOptions.Update))
                    yield return CoreMessageHelper.GetUpdateObjectMessage(intellectSyncObject.Type, intellectSyncObject.Id, parameters);
            }

            if (intellectSyncObject.SyncOptions.HasFlag(SyncOptions.SyncChildren))
            {
                var childIntellectSyncObjectList = intellectSyncObject.GetChildren();
                var childDeviceSyncObjectList = deviceSyncObject.GetChildren();

                foreach (var childIntellectSyncObject in childIntellectSyncObjectList)
                {
                    int index = childDeviceSyncObjectList.FindIndex(x => childIntellectSyncObject.EqualsAddress(x));

                    if (index < 0)
                        continue;

                    foreach (var msg in update(childIntellectSyncObject, childDeviceSyncObjectList[index]))
                        yield return msg;

                    // Blanking after the recursion keeps a later stored child with the same
                    // address from pairing with this device child again.
                    childDeviceSyncObjectList[index] = null;
                }
            }
        }

        /// <summary>
        /// Walks the device tree, steered by the device node's flags, unlike delete and update,
        /// which read the stored node's flags. An unmatched device node yields a create message or,
        /// without Create, ends the walk of that branch.
        /// </summary>
        private static IEnumerable<Msg> create(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            if (null == intellectSyncObject)
            {
                // The parent Id is either the stored Id copied by updateIds or one made by
                // createIds, and a parent's message is yielded before its children are visited, so
                // a new parent always precedes its new children in the output.
                if (deviceSyncObject.SyncOptions.HasFlag(SyncOptions.Create))
                    yield return CoreMessageHelper.GetCreateObjectMessage(deviceSyncObject.Type, deviceSyncObject.Id, deviceSyncObject.Parent.Id, getParamsForCreate(deviceSyncObject));
                else
                    yield break;
            }

            if (deviceSyncObject.SyncOptions.HasFlag(SyncOptions.SyncChildren))
            {
                // An unmatched device node has nothing stored below it, so every one of its device
                // children is visited as unmatched.
                var childIntellectSyncObjectList = intellectSyncObject != null ? intellectSyncObject.GetChildren() : new List<SyncObject>();
                var childDeviceSyncObjectList = deviceSyncObject.GetChildren();

                foreach (var childDeviceSyncObject in childDeviceSyncObjectList)
                {
                    // Here the blanked slots are stored entries, so the null check must come
                    // before calling EqualsAddress on them.
                    int index = childIntellectSyncObjectList.FindIndex(x => null != x && x.EqualsAddress(childDeviceSyncObject));

                    IEnumerable<Msg> createResult;

                    if (index >= 0)
                    {
                        createResult = create(childIntellectSyncObjectList[index], childDeviceSyncObject);
                        childIntellectSyncObjectList[index] = null;
                    }
                    else
                    {
                        createResult = create(null, childDeviceSyncObject);
                    }

                    foreach (var msg in createResult)
                        yield return msg;
                }
            }
        }

        /// <summary>
        /// Copies the stored Id onto the device node, then onto each matched device child down the
        /// tree while the stored node has SyncChildren; unmatched device nodes keep their Id for
        /// createIds to handle.
        /// </summary>
        private static void updateIds(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            deviceSyncObject.Id = intellectSyncObject.Id;

            if (intellectSyncObject.SyncOptions.HasFlag(SyncOptions.SyncChildren))
            {
                var childIntellectSyncObjectList = intellectSyncObject.GetChildren();
                var childDeviceSyncObjectList = deviceSyncObject.GetChildren();

                foreach (var childIntellectSyncObject in childIntellectSyncObjectList)
                {
                    int index = childDeviceSyncObjectList.FindIndex(x => childIntellectSyncObject.EqualsAddress(x));

                    if (index < 0)
                        continue;

                    updateIds(childIntellectSyncObject, childDeviceSyncObjectList[index]);

                    childDeviceSyncObjectList[index] = null;
                }
            }
        }

        /// <summary>
        /// Mirrors the walk in create, so Ids are given to the nodes create will report: an
        /// unmatched device node without Create stops its branch, and one with Create gets a new Id
        /// before its children are visited.
        /// </summary>
        private static void createIds(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            if (null == intellectSyncObject && !deviceSyncObject.SyncOptions.HasFlag(SyncOptions.Create))
                return;

            if (deviceSyncObject.SyncOptions.HasFlag(SyncOptions.SyncChildren))
            {
                var childIntellectSyncObjectList = intellectSyncObject != null ? intellectSyncObject.GetChildren() : new List<SyncObject>();
                var childDeviceSyncObjectList = deviceSyncObject.GetChildren();

                foreach (var childDeviceSyncObject in childDeviceSyncObjectList)
                {
                    int index = childIntellectSyncObjectList.FindIndex(x => null != x && x.EqualsAddress(childDeviceSyncObject));

                    if (index >= 0)
                    {
                        createIds(childIntellectSyncObjectList[index], childDeviceSyncObject);
                        childIntellectSyncObjectList[index] = null;
                    }
                    else
                    {
                        // The Id is set before recursing so that generateId for this node's own
                        // children reads it as their parent Id. The node object is shared with the
                        // device tree, so later siblings also see the Id as taken.
                        if (childDeviceSyncObject.SyncOptions.HasFlag(SyncOptions.Create))
                            childDeviceSyncObject.Id = generateId(intellectSyncObject, childDeviceSyncObject);
                        createIds(null, childDeviceSyncObject);
                    }
                }
            }
        }

        /// <summary>
        /// Tries parentId.1, parentId.2 and so on, and returns the first one not used by a
        /// same-type child of either parent. Example: a device parent with Id 7 whose stored
        /// counterpart has same-type children 7.1 and 7.2 gives 7.3.
        /// </summary>
        private static string generateId(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            for (int i = 1; i < int.MaxValue; i++)
            {
                string id = string.Format("{0}.{1}", deviceSyncObject.Parent.Id, i);

                // The stored-side check runs when the parent has a stored counterpart: an id is
                // free only if neither the device parent nor the stored parent holds it.
                if (!deviceSyncObject.Parent.Contains(x => x.Type == deviceSyncObject.Type && x.Id == id) &&
                    (null == intellectSyncObject || !intellectSyncObject.Contains(x => x.Type == deviceSyncObject.Type && x.Id == id)))
                    return id;
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the full parameter set for a new object: name is Name, a space and Id when Name
        /// is set, followed by every address entry, every option entry and each table flattened
        /// into keys.
        /// </summary>
        private static Dictionary<string, object> getParamsForCreate(SyncObject syncObject)
        {
            var parameters = new Dictionary<string, object>();

            if (!string.IsNullOrEmpty(syncObject.Name))
                parameters["name"] = string.Format("{0} {1}", syncObject.Name, syncObject.Id);

            foreach (var addressParam in syncObject.Address)
                parameters[addressParam.Key] = addressParam.Value;

            // Options are written after address entries, so an option with the same key replaces
            // the address value.
            foreach (var optionParam in syncObject.Options)
                parameters[optionParam.Key] = optionParam.Value;

            // Example: table zones with columns x and y and two rows gives zones.x.0, zones.y.0,
            // zones.x.1 and zones.y.1, plus zones.x.count and zones.y.count, both 2. Cells are
            // stored as SyncParam objects and counts as int.
            foreach (var tableParam in syncObject.Tables)
            {
                for (int i = 0; i < tableParam.Value.RowsCount; i++)
                {
                    var valueList = tableParam.Value.GetRecord(i);

                    for (int j = 0; j < tableParam.Value.ColumnsCount; j++)
                    {
                        parameters[string.Format("{0}.{1}.{2}", tableParam.Key, tableParam.Value.GetColumnName(j), i)] = valueList[j];
                    }
                }

                // A table with no rows still gets a count of 0 for each column.
                for (int j = 0; j < tableParam.Value.ColumnsCount; j++)
                {
                    parameters[string.Format("{0}.{1}.count", tableParam.Key, tableParam.Value.GetColumnName(j))] = tableParam.Value.RowsCount;
                }
            }

            return parameters;
        }

        /// <summary>
        /// Collects only what differs from the stored node; address entries are not included here,
        /// unlike in getParamsForCreate.
        /// </summary>
        private static Dictionary<string, object> getParamsForUpdate(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            var parameters = new Dictionary<string, object>();

            // The name is compared in its composed form: device Name Camera with Id 1.4 gives
            // Camera 1.4. Since updateIds made the device Id equal the stored one, this sends a
            // name only when the stored name differs from that text.
            if (!string.IsNullOrEmpty(intellectSyncObject.Name) && !string.IsNullOrEmpty(deviceSyncObject.Name))
            {
                string name = string.Format("{0} {1}", deviceSyncObject.Name, deviceSyncObject.Id);
                if (intellectSyncObject.Name != name)
                    parameters["name"] = name;
            }

            // Options that exist only on the stored node are ignored; a device option that is
            // missing there or renders differently is sent.
            foreach (var optionParam in deviceSyncObject.Options)
            {
                SyncParam syncParamForUpdate = null;

                if (!intellectSyncObject.Options.TryGetValue(optionParam.Key, out syncParamForUpdate) || 
                    !optionParam.Value.Equals(syncParamForUpdate))
                {
                    parameters[optionParam.Key] = optionParam.Value;
                }
            }

            foreach (var tableParam in deviceSyncObject.Tables)
            {
                SyncTable tableParamForUpdate = null;

                // A table that differs in any way is resent whole, with every cell and the count
                // keys. SyncTable.Equals ignores row order, so reordered rows alone send nothing.
                if (!intellectSyncObject.Tables.TryGetValue(tableParam.Key, out tableParamForUpdate) || 
                    !tableParam.Value.Equals(tableParamForUpdate))
                {
                    for (int i = 0; i < tableParam.Value.RowsCount; i++)
                    {
                        var valueList = tableParam.Value.GetRecord(i);

                        for (int j = 0; j < tableParam.Value.ColumnsCount; j++)
                        {
                            parameters[string.Format("{0}.{1}.{2}", tableParam.Key, tableParam.Value.GetColumnName(j), i)] = valueList[j];
                        }
                    }

                    for (int j = 0; j < tableParam.Value.ColumnsCount; j++)
                    {
                        parameters[string.Format("{0}.{1}.count", tableParam.Key, tableParam.Value.GetColumnName(j))] = tableParam.Value.RowsCount;
                    }
                }
            }

            return parameters;
        }
    }

    /// <summary>
    /// Node of a synchronization tree: a type, an Id, a name, flags, keyed address and option
    /// values, named tables, and an ordered child list whose members point back through Parent.
    /// </summary>
    internal class SyncObject
    {
        private List<SyncObject> _children;

        public SyncObject(string type, string id = null, string name = null)
        {
            Type = type;
            Id = id;
            Name = name;
            SyncOptions = SyncOptions.All;

            Parent = null;
            Address = new Dictionary<string, SyncParam>();
            Options = new Dictionary<string, SyncParam>();
            Tables = new Dictionary<string, SyncTable>();
            _children = new List<SyncObject>();
        }

        internal string Type { get; set; }
        internal string Id { get; set; }
        internal string Name { get; set; }
        internal SyncOptions SyncOptions { get; set; }
        internal SyncObject Parent { get; private set; }

        internal Dictionary<string, SyncParam> Address { get; private set; }
        internal Dictionary<string, SyncParam> Options { get; private set; }
        internal Dictionary<string, SyncTable> Tables { get; private set; }

        internal int CountChildren { get { return _children.Count; } }

        /// <summary>
        /// Null is ignored. Setting Parent matters because generateId and create read the parent's
        /// Id through it.
        /// </summary>
        public void AddChild(SyncObject syncObject)
        {
            if (null == syncObject)
                return;

            syncObject.Parent = this;
            _children.Add(syncObject);
        }

        public void AddChildren(IEnumerable<SyncObject> treeObjectList)
        {
            foreach (var treeObject in treeObjectList)
                AddChild(treeObject);
        }

        /// <summary>
        /// Null throws. A node whose Parent is another node is ignored, and Parent is cleared only
        /// when the node was really in the list.
        /// </summary>
        public void RemoveChild(SyncObject syncObject)
        {
            if (null == syncObject)
                throw new ArgumentNullException("syncObject");

            if (syncObject.Parent != this)
                return;

            if (_children.Remove(syncObject))
                syncObject.Parent = null;
        }

        public void RemoveChildren(IEnumerable<SyncObject> treeObjectList)
        {
            foreach (var treeObject in treeObjectList)
                RemoveChild(treeObject);
        }

        public SyncObject FindFirstChild(string type, string id, bool recurse = false)
        {
            return FindFirstChild(x => x.Type == type && x.Id == id, recurse);
        }

        /// <summary>
        /// Checks all direct children first, then, when recurse is set, searches each child's
        /// subtree in order, so a direct child wins over any deeper match.
        /// </summary>
        public SyncObject FindFirstChild(Predicate<SyncObject> match, bool recurse = false)
        {
            SyncObject syncObject = _children.Find(x => match(x));

            if (null == syncObject && recurse)
            {
                foreach (var child in _children)
                {
                    syncObject = child.FindFirstChild(match, recurse);
                    if (null != syncObject)
                        break;
                }
            }

            return syncObject;
        }

        /// <summary>
        /// Returns a new list, so the synchronizer can blank its entries without touching the tree;
        /// the child objects themselves are shared.
        /// </summary>
        public List<SyncObject> GetChildren()
        {
            return _children.ToList();
        }

        public List<SyncObject> FindAllChildren(Predicate<SyncObject> match, bool recurse = false)
        {
            // With recurse, matching direct children come first, followed by each child's matches
            // in child order.
            return recurse ? _children.Where(x => match(x)).Concat(_children.SelectMany(x => x.FindAllChildren(match, recurse))).ToList() : _children.Where(x => match(x)).ToList();
        }

        /// <summary>
        /// Looks at direct children only, which is what lets generateId test siblings.
        /// </summary>
        public bool Contains(Predicate<SyncObject> predicate)
        {
            return _children.Exists(predicate);
        }

        /// <summary>
        /// The check runs one way: each address key of this node must exist in other with an equal
        /// value, but other may carry extra keys. A node with no address matches any node of the
        /// same type.
        /// </summary>
        public bool EqualsAddress(SyncObject other)
        {
            if (null == other)
                return false;

            if (Type != other.Type)
                return false;

            foreach (var pair in Address)
            {
                SyncParam syncParam = null;
                if (!other.Address.TryGetValue(pair.Key, out syncParam) || !pair.Value.Equals(syncParam))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Example: type CAM, Id 1 and address chan 2 give CAM|1|chan&lt;2&gt;. With no address or
        /// option entries, the final removal drops the second bar instead, giving CAM|1. Tables are
        /// not included.
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = new System.Text.StringBuilder();

            stringBuilder.AppendFormat("{0}|{1}|", Type, Id);

            foreach (var pair in Address)
            {
                stringBuilder.AppendFormat("{0}<{1}>,", pair.Key, pair.Value);
            }
            foreach (var pair in Options)
            {
                stringBuilder.AppendFormat("{0}<{1}>,", pair.Key, pair.Value);
            }

            stringBuilder.Remove(stringBuilder.Length - 1, 1);

            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Parameter value whose identity is its string form: Equals and GetHashCode both use ToString,
    /// so Simple true equals Simple "1", and a null value equals an empty string.
    /// </summary>
    internal class SyncParam
    {
        internal enum Types
        {
            Simple,
            LinkId,
            LinkType
        }

        public SyncParam(object value, Types type = Types.Simple)
        {
            Value = value;
            Type = type;
        }

        internal object Value { get; private set; }
        internal Types Type { get; private set; }

        /// <summary>
        /// Link types render the referenced SyncObject's current Id or Type, so comparisons made
        /// after updateIds and createIds see the rewritten Ids; a value that is not a SyncObject
        /// renders empty.
        /// </summary>
        public override string ToString()
        {
            switch (Type)
            {
                case Types.Simple:
                    if (null == Value)
                        return string.Empty;

                    if (Value is bool)
                        return (bool)Value ? "1" : "0";

                    // Format B renders the Guid as hyphenated digits inside braces.
                    if (Value is Guid)
                        return ((Guid)Value).ToString("B");

                    return Value.ToString();
                case Types.LinkId:
                    var syncObjectForId = Value as SyncObject;
                    return null != syncObjectForId ? syncObjectForId.Id : string.Empty;
                case Types.LinkType:
                    var syncObjectForType = Value as SyncObject;
                    return null != syncObjectForType ? syncObjectForType.Type : string.Empty;
                default:
                    return string.Empty;
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as SyncParam;

            if (null == other)
                return false;

            if (this == other)
                return true;

            return ToString() == other.ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }

    /// <summary>
    /// Table of SyncParam rows under a fixed, ordered set of column names.
    /// </summary>
    internal class SyncTable
    {
        private string[] _columns;
        private List<List<SyncParam>> _rows;

        public SyncTable(params string[] columns)
        {
            _columns = columns.ToArray();
            _rows = new List<List<SyncParam>>();
        }

        /// <summary>
        /// Each row always has exactly one entry per column: missing values are padded with empty
        /// Simple params and extra values are dropped. Example: columns a, b and c with AddRow(p)
        /// give p, empty, empty.
        /// </summary>
        public void AddRow(params SyncParam[] values)
        {
            var row = new List<SyncParam>(_columns.Length);
            
            for (int i = 0;i < _columns.Length;i++)
            {
                if (i < values.Length)
                    row.Add(values[i]);
                else
                    row.Add(new SyncParam(string.Empty, SyncParam.Types.Simple));
            }
            
            _rows.Add(row);
        }

        public int ColumnsCount { get { return _columns.Length; } }

        public string GetColumnName(int number)
        {
            return _columns[number];
        }

        public int RowsCount { get { return _rows.Count; } }

        public List<SyncParam> GetRecord(int index)
        {
            return _rows[index];
        }

        /// <summary>
        /// Columns must match in order, but row order does not matter: both row lists are copied,
        /// sorted with compare and then checked pairwise with SyncParam.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as SyncTable;

            if (null == other)
                return false;

            if (this == other)
                return true;

            if (!_columns.SequenceEqual(other._columns))
                return false;

            if (_rows.Count != other._rows.Count)
                return false;

            if (_rows.Count == 0)
                return true;

            var thisRows = new List<List<SyncParam>>(_rows);
            var otherRows = new List<List<SyncParam>>(other._rows);

            thisRows.Sort(compare);
            otherRows.Sort(compare);

            for (int i = 0; i < thisRows.Count; i++)
            {
                if (!thisRows[i].SequenceEqual(otherRows[i]))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes the string form. This class has no ToString override, so that form is the type
        /// name and all tables share one hash, which stays consistent with the order-insensitive
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Orders rows by the string form of the first differing cell, using string.Compare; the
        /// rows compared in Equals come from tables with the same columns, so both lists have the
        /// same length.
        /// </summary>
        private int compare(List<SyncParam> list1, List<SyncParam> list2)
        {
            int result = 0;
            
            for (int i = 0; i < list1.Count && result == 0; i++)
            {
                result = string.Compare(list1[i].ToString(), list2[i].ToString());
            }

            return result;
        }
    }
}

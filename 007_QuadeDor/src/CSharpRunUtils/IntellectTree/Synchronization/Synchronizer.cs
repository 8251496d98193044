/*
 * Compares a tree describing the current objects (the intellect side) with a tree of what the
 * device reports, and returns the messages that make the first match the second. Child nodes are
 * paired by EqualsAddress, and each matched entry is blanked in a copied list so a node pairs at
 * most once. Synchronize first copies ids from matched intellect nodes to device nodes and assigns
 * fresh ids to device-only nodes. It then gathers delete, update and create messages, in that
 * order, and each node's SyncOptions limits which actions apply to it and whether its children are
 * visited.
 */
using ITV.Misc;
using System.Collections.Generic;
using System.Linq;

namespace CSharpRunUtils.IntellectTree.Synchronization
{
    internal static class Synchronizer
    {
        /// <summary>
        /// updateIds must run before createIds, because new ids are built from the parent's Id, and
        /// for matched parents that becomes the intellect id only after updateIds. The three
        /// generators are lazy, so ToList runs all of them after both id passes.
        /// </summary>
        public static List<Msg> Synchronize(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            if (intellectSyncObject == null || deviceSyncObject == null)
                return new List<Msg>();

            updateIds(intellectSyncObject, deviceSyncObject);
            createIds(intellectSyncObject, deviceSyncObject);

            return delete(intellectSyncObject, deviceSyncObject)
                    .Concat(update(intellectSyncObject, deviceSyncObject))
                    .Concat(create(intellectSyncObject, deviceSyncObject)).ToList();
        }

        /// <summary>
        /// Decides by the intellect node's options. An intellect child with no device counterpart
        /// gets one delete message for itself, and its own children are not visited; matched
        /// children are descended into.
        /// </summary>
        private static IEnumerable<Msg> delete(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            //удаляем себя тому, кого не нашли или кто скопирован
            if (deviceSyncObject == null)
            {
                if (intellectSyncObject.SyncOptions.HasFlag(SyncOptions.Delete))
                    yield return SharpUtils.CoreMessageHelper.GetDeleteObjectMessage(intellectSyncObject.Type, intellectSyncObject.Id);
            }
            else
            {
                //удаляем детей
                if (intellectSyncObject.SyncOptions.HasFlag(SyncOptions.SyncChildren))
                {
                    List<SyncObject> childIntellectSyncObjectList = intellectSyncObject.GetChildren();
                    List<SyncObject> childDeviceSyncObjectList = deviceSyncObject.GetChildren();

                    foreach (SyncObject childIntellectSyncObject in childIntellectSyncObjectList)
                    {
                        // EqualsAddress on a blanked (null) entry returns false, so a device child
                        // that is already paired is not paired again.
                        int index = childDeviceSyncObjectList.FindIndex(x => childIntellectSyncObject.EqualsAddress(x));

                        IEnumerable<Msg> childMessages = null;
                        if (index >= 0)
                        {
                            childMessages = delete(childIntellectSyncObject, childDeviceSyncObjectList[index]);
                            childDeviceSyncObjectList[index] = null;
                        }
                        else //удаляем себя
                            childMessages = delete(childIntellectSyncObject, null);

                        foreach (Msg msg in childMessages)
                            yield return msg;
                    }
                }
            }
        }

        /// <summary>
        /// The self update uses the intellect node's Update flag and the diff from
        /// getParamsForUpdate, while child descent uses its SyncChildren flag. Unmatched children
        /// on either side are left to delete and create.
        /// </summary>
        private static IEnumerable<Msg> update(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            //обновляем себя
            Dictionary<string, object> changedParams = getParamsForUpdate(intellectSyncObject, deviceSyncObject);
            if (changedParams.Count > 0 && intellectSyncObject.SyncOptions.HasFlag(SyncOptions.Update))
                yield return SharpUtils.CoreMessageHelper.GetUpdateObjectMessage(intellectSyncObject.Type, intellectSyncObject.Id, changedParams);

            //обновляем детей
            if (intellectSyncObject.SyncOptions.HasFlag(SyncOptions.SyncChildren))
            {
                List<SyncObject> childIntellectSyncObjectList = intellectSyncObject.GetChildren();
                List<SyncObject> childDeviceSyncObjectList = deviceSyncObject.GetChildren();

                foreach (SyncObject childIntellectSyncObject in childIntellectSyncObjectList)
                {
                    int index = childDeviceSyncObjectList.FindIndex(x => childIntellectSyncObject.EqualsAddress(x));

                    if (index >= 0)
                    {
                        foreach (Msg childMessage in update(childIntellectSyncObject, childDeviceSyncObjectList[index]))
                            yield return childMessage;

                        childDeviceSyncObjectList[index] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Called with a null intellect node for a device-only node. It emits a create message
        /// whose parent id is the device parent's Id, then creates that node's children the same
        /// way. Device flags decide, and a device-only node without Create yields nothing, with its
        /// subtree skipped.
        /// </summary>
        private static IEnumerable<Msg> create(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            //создаем себя тому, кого нет
            if (intellectSyncObject == null)
            {
                if (!deviceSyncObject.SyncOptions.HasFlag(SyncOptions.Create))
                    yield break;
                yield return SharpUtils.CoreMessageHelper.GetCreateObjectMessage(deviceSyncObject.Type, deviceSyncObject.Id, deviceSyncObject.Parent.Id, getParamsForCreate(deviceSyncObject));
            }
            //создаем детей
            if (deviceSyncObject.SyncOptions.HasFlag(SyncOptions.SyncChildren))
            {
                List<SyncObject> childIntellectSyncObjectList = (intellectSyncObject != null ? intellectSyncObject.GetChildren() : new List<SyncObject>());
                List<SyncObject> childDeviceSyncObjectList = deviceSyncObject.GetChildren();

                foreach (SyncObject childDeviceSyncObject in childDeviceSyncObjectList)
                {
                    // The null check is needed here because the lambda calls EqualsAddress on the
                    // list entry itself, which is blanked after a match.
                    int index = childIntellectSyncObjectList.FindIndex(x => x != null && x.EqualsAddress(childDeviceSyncObject));

                    IEnumerable<Msg> childMessages = null;
                    if (index >= 0)
                    {
                        childMessages = create(childIntellectSyncObjectList[index], childDeviceSyncObject);
                        childIntellectSyncObjectList[index] = null;
                    }
                    else //создаем себя
                        childMessages = create(null, childDeviceSyncObject);

                    foreach (Msg childMessage in childMessages)
                        yield return childMessage;
                }
            }
        }

        /// <summary>
        /// Gives every matched device node the id of its intellect counterpart, walking pairs
        /// top-down; unmatched device nodes keep their ids until createIds.
        /// </summary>
        private static void updateIds(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            deviceSyncObject.Id = intellectSyncObject.Id;

            if (intellectSyncObject.SyncOptions.HasFlag(SyncOptions.SyncChildren))
            {
                List<SyncObject> childIntellectSyncObjectList = intellectSyncObject.GetChildren();
                List<SyncObject> childDeviceSyncObjectList = deviceSyncObject.GetChildren();

                foreach (SyncObject childIntellectSyncObject in childIntellectSyncObjectList)
                {
                    int index = childDeviceSyncObjectList.FindIndex(x => childIntellectSyncObject.EqualsAddress(x));

                    if (index >= 0)
                    {
                        updateIds(childIntellectSyncObject, childDeviceSyncObjectList[index]);
                        childDeviceSyncObjectList[index] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns early for a device-only node without Create, so its subtree keeps its ids.
        /// Device-only children with Create get a new id from generateId before their own children
        /// are handled, since those ids are built from it.
        /// </summary>
        private static void createIds(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            if (intellectSyncObject == null && !deviceSyncObject.SyncOptions.HasFlag(SyncOptions.Create))
                return;

            if (deviceSyncObject.SyncOptions.HasFlag(SyncOptions.SyncChildren))
            {
                List<SyncObject> childIntellectSyncObjectList = (intellectSyncObject != null ? intellectSyncObject.GetChildren() : new List<SyncObject>());
                List<SyncObject> childDeviceSyncObjectList = deviceSyncObject.GetChildren();

                foreach (SyncObject childDeviceSyncObject in childDeviceSyncObjectList)
                {
                    int index = childIntellectSyncObjectList.FindIndex(x => x != null && x.EqualsAddress(childDeviceSyncObject));

                    if (index >= 0)
                    {
                        createIds(childIntellectSyncObjectList[index], childDeviceSyncObject);
                        childIntellectSyncObjectList[index] = null;
                    }
                    else
                    {
                        if (childDeviceSyncObject.SyncOptions.HasFlag(SyncOptions.Create))
                            childDeviceSyncObject.Id = generateId(intellectSyncObject, childDeviceSyncObject);
                        createIds(null, childDeviceSyncObject);
                    }
                }
            }
        }

        /// <summary>
        /// Tries parentId.1, parentId.2 and so on, and returns the first id that no same-type
        /// sibling uses on the device side or, when the parent has one, on its intellect
        /// counterpart. For example, parent 3 with child 3.1 gives 3.2. Returns an empty string if
        /// every n up to int.MaxValue - 1 is taken.
        /// </summary>
        private static string generateId(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            for (int n = 1; n < int.MaxValue; n++)
            {
                string id = string.Format("{0}.{1}", deviceSyncObject.Parent.Id, n);
                if (!deviceSyncObject.Parent.Contains(x => x.Type == deviceSyncObject.Type && x.Id == id) && (intellectSyncObject == null || !intellectSyncObject.Contains(x => x.Type == deviceSyncObject.Type && x.Id == id)))
                    return id;
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds the full parameter set for a new object: name as "Name Id" when a name is set,
        /// then Address and Options entries, then every table cell. A later key overwrites an
        /// earlier one of the same name. Values are stored as SyncParam objects, except row counts,
        /// which are ints.
        /// </summary>
        private static Dictionary<string, object> getParamsForCreate(SyncObject syncObject)
        {
            Dictionary<string, object> paramList = new Dictionary<string, object>();

            if (!string.IsNullOrEmpty(syncObject.Name))
                paramList["name"] = string.Format("{0} {1}", syncObject.Name, syncObject.Id);

            foreach (KeyValuePair<string, SyncParam> item in syncObject.Address)
                paramList[item.Key] = item.Value;

            foreach (KeyValuePair<string, SyncParam> item in syncObject.Options)
                paramList[item.Key] = item.Value;

            // Tables flatten to table.column.row keys plus one table.column.count key per column.
            // For example, table users with columns id and pass and 2 rows gives users.id.0,
            // users.pass.0, users.id.1, users.pass.1, and users.id.count = users.pass.count = 2.
            foreach (KeyValuePair<string, SyncTable> item in syncObject.Tables)
            {
                for (int i = 0; i < item.Value.RowsCount; i++)
                {
                    List<SyncParam> paramValueList = item.Value.GetRecord(i);

                    for (int j = 0; j < item.Value.ColumnsCount; j++)
                        paramList[string.Format("{0}.{1}.{2}", item.Key, item.Value.GetColumnName(j), i)] = paramValueList[j];
                }
                for (int j = 0; j < item.Value.ColumnsCount; j++)
                    paramList[string.Format("{0}.{1}.count", item.Key, item.Value.GetColumnName(j))] = item.Value.RowsCount;
            }
            return paramList;
        }

        /// <summary>
        /// Collects only what differs from the intellect node; Address is not compared because it
        /// was already used to pair the nodes.
        /// </summary>
        private static Dictionary<string, object> getParamsForUpdate(SyncObject intellectSyncObject, SyncObject deviceSyncObject)
        {
            Dictionary<string, object> paramList = new Dictionary<string, object>();
            
            // The name is updated only when both sides have one. The expected value is "DeviceName
            // Id", with the id already copied by updateIds, so intellect name "Door 1" against
            // device name "Door" with id 1 yields no change.
            if (!string.IsNullOrEmpty(intellectSyncObject.Name) && !string.IsNullOrEmpty(deviceSyncObject.Name))
            {
                string name = string.Format("{0} {1}", deviceSyncObject.Name, deviceSyncObject.Id);
                if (intellectSyncObject.Name != name)
                    paramList["name"] = name;
            }

            // Only keys the device reports are checked; options present only on the intellect side
            // are left as they are.
            foreach (KeyValuePair<string, SyncParam> item in deviceSyncObject.Options)
            {
                SyncParam intellectSyncParam = null;
                if (!intellectSyncObject.Options.TryGetValue(item.Key, out intellectSyncParam) // параметра не существует
                    || !item.Value.Equals(intellectSyncParam)) // параметр существует, но его значения различны
                    paramList[item.Key] = item.Value;
            }

            foreach (KeyValuePair<string, SyncTable> item in deviceSyncObject.Tables)
            {
                SyncTable intellectSyncTable = null;
                // A table that is missing or unequal by SyncTable.Equals, which ignores row order,
                // is rewritten in full using the same flattened keys as on create.
                if (!intellectSyncObject.Tables.TryGetValue(item.Key, out intellectSyncTable) || !item.Value.Equals(intellectSyncTable))
                {
                    for (int i = 0; i < item.Value.RowsCount; i++)
                    {
                        List<SyncParam> paramValueList = item.Value.GetRecord(i);

                        for (int j = 0; j < item.Value.ColumnsCount; j++)
                            paramList[string.Format("{0}.{1}.{2}", item.Key, item.Value.GetColumnName(j), i)] = paramValueList[j];
                    }
                    for (int j = 0; j < item.Value.ColumnsCount; j++)
                        paramList[string.Format("{0}.{1}.count", item.Key, item.Value.GetColumnName(j))] = item.Value.RowsCount;
                }
            }

            return paramList;
        }
    }
}

/*
 * Turns an object and, recursively, its SyncIntellectObject children into a SyncObject tree;
 * children of other types are skipped together with their subtrees.
 */
using System.Linq;

namespace CSharpRunUtils.IntellectTree.Synchronization
{
    internal abstract class SyncIntellectObject : IntellectObject
    {
        public virtual SyncObject GetSyncObject()
        {
            SyncObject syncObject = new SyncObject(IntellectType, IntellectId, IntellectName);

            syncObject.AddChildren(FindAllChildren<SyncIntellectObject>().Select(x => x.GetSyncObject()));

            return syncObject;
        }
    }
}

/*
 * Builds a synchronization tree, turning this object's core type, id and name into a SyncObject
 * and recursively adding one for each child.
 */
using System.Linq;
using CSharpRunUtils.IntellectTree.Synchronization;

namespace lorvevia.run.Intellect.Objects
{
	internal abstract class SyncIntellectObject : IntellectObjectBase
	{
		internal SyncIntellectObject(string id, SharpUtils.CreateChildDelegate creator)
			: base(id, creator) {
		}

		internal SyncIntellectObject(ITV.Misc.Msg prms): base(prms) {
		}

		public virtual SyncObject GetSyncObject() {
			var syncObject = new SyncObject(CoreType, CoreId, CoreName);
			
			// The predicate accepts every SyncIntellectObject child, and the virtual call lets
			// subclass overrides shape each child's subtree.
			syncObject.AddChildren(FindAllChildren<SyncIntellectObject>(i => true, false).Select(x => x.GetSyncObject()));

			return syncObject;
		}
	}
}

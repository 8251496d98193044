using System.Linq;
using System.Threading.Tasks;

using CSharpRunUtils.IntellectTree.Synchronization;

using lorvevia.run.Contracts.Transport;
using lorvevia.run.Intellect.Notices;

namespace lorvevia.run.Transport
{
    /// <summary>
    /// The cabinet as the device side of SYNC: each block with its key places, and the keys, under
    /// the root; "_id" (block number, place number or key id) is the address each is matched by.
    /// </summary>
    internal static class ConfigBuilder
    {
        internal static async Task<SyncObject> BuildTreeAsync(IServiceDataProvider provider)
        {
            var root = new SyncObject(Objects.ROOT);
            foreach (var block in (await provider.GetPlacesStatusAsync()).GroupBy(p => p.Block))
            {
                SyncObject node = create(Objects.BLOCK, "Block", block.Key);
                node.AddChildren(block.Select(p => create(Objects.PLACE, "Place", p.Place)));
                root.AddChild(node);
            }
            root.AddChildren((await provider.GetKeysAsync()).Select(k => create(Objects.KEY, k.Name, k.Id)));
            return root;
        }

        private static SyncObject create(string type, string name, object id)
        {
            var node = new SyncObject(type, null, name);
            node.Address[Params.ID] = new SyncParam(id.ToString());
            return node;
        }
    }
}

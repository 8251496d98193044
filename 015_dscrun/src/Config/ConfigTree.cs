/*
 * Describes a device tree to build. Create asks for a free id under the parent, stores it as objid
 * in this node's parameters, creates the object, and then creates each child under the new id, so
 * the whole tree is built depth first.
 */
using System.Collections.Generic;

namespace dsc.run.Config{
    public abstract class ConfigTree{
        public int Number { get; set; }
        public string Type { get; set; }
        public List<ConfigTree> Children { get; set; }
        protected Dictionary<string, object> Parameters { get; set; } 

        public ConfigTree(){
            Children = new List<ConfigTree>();
            Parameters = new Dictionary<string, object>();
        }

        public virtual void Create(string parentId){
            var currentId = DSCTreeBase.GetFreeId(parentId);
            // An empty id from GetFreeId skips this node and its whole subtree.
            if(currentId != "")
            {
                Parameters.Add("objid", currentId);
                SharpUtils.TreeBase.CreateObject(Type, parentId, Parameters);
                Children.ForEach(c => c.Create(currentId));
            }
            
        }
    }
}

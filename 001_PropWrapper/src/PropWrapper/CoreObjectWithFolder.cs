/*
 * Immutable record of one object: its own Guid, a folder Guid, a string id and a name.
 */
using System;

namespace PropWrapper {    
    class CoreObjectWithFolder {        
        internal Guid CoreGuid      { get; private set; }
        internal Guid FolderGuid    { get; private set; }
        internal string Id          { get; private set; }
        internal string Name        { get; private set; }
        internal CoreObjectWithFolder(Guid coreGuid, Guid folderGuid, string id, string name) {
            this.CoreGuid = coreGuid;
            this.FolderGuid = folderGuid;
            this.Id = id;
            // CoreObjectTreeNode uses this Name as the node's visible caption.
            this.Name = name;
        }
    }
}

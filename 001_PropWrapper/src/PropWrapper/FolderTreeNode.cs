/*
 * Tree node that shows a LogicFolder by its name with image 1 and keeps a reference to the folder.
 */
using System.Windows.Forms;
using QuadeDor.StorageObjects;

namespace PropWrapper {
    class FolderTreeNode:TreeNode {
        internal LogicFolder Folder { get; private set; }        
        internal FolderTreeNode(LogicFolder folder):base(folder.Name) { 
            // Setting both indexes stops the icon from changing when the node is selected.
            this.ImageIndex         = 1;
            this.SelectedImageIndex = 1;
            this.Folder             = folder;
        }
    }
}

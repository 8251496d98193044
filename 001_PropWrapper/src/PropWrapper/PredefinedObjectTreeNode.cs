/*
 * Tree node with a given caption and icon index, whether or not the node is selected.
 */
using System.Windows.Forms;

namespace PropWrapper {
    class PredefinedObjectTreeNode:TreeNode {        
        internal PredefinedObjectTreeNode(string visibleName, int iconIndex):base(visibleName) {
            this.ImageIndex          = iconIndex;
            this.SelectedImageIndex  = iconIndex;
        }
    }
}

/*
 * Tree node with the given caption, drawn with image 2 whether or not it is selected.
 */
using System.Windows.Forms;

namespace PropWrapper {
    class RootTreeNode:TreeNode {        
        internal RootTreeNode(string caption):base(caption) { 
            this.ImageIndex          = 2;
            this.SelectedImageIndex  = 2;
        }
    }
}

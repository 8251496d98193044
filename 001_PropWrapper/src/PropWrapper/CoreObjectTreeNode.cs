using System;
using System.Windows.Forms;
using QuadeDor.StorageObjects;

namespace PropWrapper {
    // Используется для описания присвоенных объектов - хранится информация об объекте и статусе присвоения
    class CoreObjectTreeNode:TreeNode {        
        internal CoreObjectWithFolder Object   { get; private set; }
        /// <summary>
        /// Image index is used for both normal and selected states, so the icon does not change
        /// when the node is selected.
        /// </summary>
        internal CoreObjectTreeNode(CoreObjectWithFolder obj, bool isChecked, int imageIndex):base(obj.Name, imageIndex, imageIndex) {
            Object = obj;
            this.Checked=isChecked;
        }
    }
}

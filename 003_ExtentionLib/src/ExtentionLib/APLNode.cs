/*
 * Builds tree-view nodes and a list item that each pair a display name with an object Guid. The
 * node subclasses also carry a PersonOptions reference and fix the icon: root nodes use image 0
 * and AAN nodes image 2.
 */
using QuadeDor;
using System;
using System.Windows.Forms;

namespace ExtentionLib
{
    internal class ObjectComboItem
    {
        private string _objectName;
        internal Guid ObjectGuid { get; private set; }

        internal ObjectComboItem(string name, Guid objGuid)
        {
            ObjectGuid = objGuid;
            _objectName = name;
        }

        /// <summary>
        /// Returns only the stored name, which WinForms list controls use as the item's display
        /// text, so the Guid stays hidden.
        /// </summary>
        public override string ToString()
        {
            return _objectName;
        }
    }

    internal class EvmeriaBaseNode : TreeNode
    {
        internal Guid ObjectGuid { get; private set; }

        internal EvmeriaBaseNode(string name, Guid objGuid, int imageIndex) : base(name) {
            ImageIndex = imageIndex;
            ObjectGuid = objGuid;
            // Uses the same index when selected; otherwise the node would switch to the TreeView's
            // default selected image.
            this.SelectedImageIndex = imageIndex;
        }
    }

    internal class EvmeriaOptionsNode : EvmeriaBaseNode
    {
        internal PersonOptions Options { get; set; }

        internal EvmeriaOptionsNode(string name, Guid objGuid, int imageIndex, PersonOptions options)
            : base(name, objGuid, imageIndex)
        {
            Options = options;
        }
    }

    internal class EvmeriaRootNode : EvmeriaOptionsNode
    {
        internal EvmeriaRootNode(string name, Guid objGuid, PersonOptions options) : base(name, objGuid, 0, options) { }
    }

    internal class EvmeriaAANNode : EvmeriaOptionsNode
    {
        internal EvmeriaAANNode(string name, Guid objGuid, PersonOptions options) : base(name, objGuid, 2, options) { }
    }
}

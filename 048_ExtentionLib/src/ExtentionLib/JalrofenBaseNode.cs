/*
 * Defines tree nodes for Windows Forms that each carry an object Guid and a PersonOptions value.
 * The base class passes the name to TreeNode as the node text and uses one image index for both
 * the normal and selected states, so the icon stays the same when a node is selected. Subclasses
 * fix the index: the root node uses 0, the ACU node 3 and the terminal node 4. The abstract device
 * node passes its caller's index through unchanged.
 */
using QuadeDor;
using QuadeDor.jalrofen_run;
using System;
using System.Windows.Forms;

namespace ExtentionLib
{
    internal abstract class JalrofenBaseNode : TreeNode
    {
        internal Guid ObjectGuid { get; private set; }
        /// <summary>
        /// Can be changed after construction, unlike ObjectGuid, whose setter is private.
        /// </summary>
        internal PersonOptions Options { get; set; }

        protected JalrofenBaseNode(string name, Guid objGuid, int imageIndex, PersonOptions options)
            : base(name)
        {
            ImageIndex = imageIndex;
            ObjectGuid = objGuid;
            SelectedImageIndex = imageIndex;
            Options = options;
        }

    }

    internal class JalrofenRootNode : JalrofenBaseNode
    {
        #region Constructor

        internal JalrofenRootNode(string name, Guid objGuid, PersonOptions options)
            : base(name, objGuid, 0, options)
        {

        }

        #endregion
    }

    internal abstract class JalrofenDeviceNode : JalrofenBaseNode
    {
        #region Constructors

        protected JalrofenDeviceNode(string name, Guid objGuid, int imageIndex, PersonOptions options)
            : base(name, objGuid, imageIndex, options)
        {

        }

        #endregion
    }

    internal sealed class JalrofenACUNode : JalrofenDeviceNode
    {
        #region Constructors

        internal JalrofenACUNode(string name, Guid objGuid, PersonOptions options)
            : base(name, objGuid, 3, options)
        {

        }

        #endregion
    }

    internal sealed class JalrofenTreminalNode : JalrofenDeviceNode
    {
        #region Constructors

        internal JalrofenTreminalNode(string name, Guid objGuid, PersonOptions options)
            : base(name, objGuid, 4, options)
        {

        }

        #endregion
    }
}

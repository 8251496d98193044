/*
 * Tree nodes each carry a Guid alongside their display text. The base node uses one image index
 * for both the normal and selected states. The root node always uses image 0. The options node
 * adds a replaceable PersonOptions value. The ACS node chooses its image from a device type string
 * and records whether an authenticated pass is possible.
 */
using System;
using System.Windows.Forms;
using QuadeDor;

namespace ExtentionLib
{
    internal class DorderixBaseNode : TreeNode
    {
        internal Guid ObjectGuid { get; private set; }

        internal DorderixBaseNode(string name, Guid objGuid, int imageIndex) : base(name)
        {
            ImageIndex = imageIndex;
            ObjectGuid = objGuid;
            // Giving SelectedImageIndex the same index keeps the node's icon unchanged when it is
            // selected.
            SelectedImageIndex = imageIndex;
        }
    }

    internal class DorderixRootNode : DorderixBaseNode
    {
        internal DorderixRootNode(string name, Guid objGuid) : base(name, objGuid, 0) { }
    }

    internal class DorderixOptionsNode : DorderixBaseNode
    {
        /// <summary>
        /// Unlike ObjectGuid, this setter is not private, so the options can be swapped after the
        /// node is built.
        /// </summary>
        internal PersonOptions Options { get; set; }

        internal DorderixOptionsNode(string name, Guid objGuid, int imageIndex, PersonOptions options) : base(name, objGuid, imageIndex)
        {
            Options = options;
        }
    }

    internal class DorderixACSNode : DorderixOptionsNode
    {
        internal string AcsType { get; private set; }
        internal bool AuthPassPossible { get; private set; }

        /// <summary>
        /// The type string is mapped to an image slot: for example "HIKVISION_K5603X" gives 5. Any
        /// unlisted value, including null, falls to default and gives 0, the same slot the root
        /// node uses.
        /// </summary>
        private static int getNodeIconByAcsType(string acsType)
        {
            switch (acsType)
            {
                case "HIKVISION_26X":
                    return 1;
                case "HIKVISION_28X":
                    return 2;
                case "HIKVISION_K1T605XF":
                    return 3;
                case "HIKVISION_K1T606X":
                    return 4;
                case "HIKVISION_K5603X":
                    return 5;
                case "HIKVISION_K1T671X":
                    return 6;
                case "HIKVISION_TERMINAL":
                    return 7;
                default:
                    return 0;
            }
        }

        internal DorderixACSNode(string name, Guid objGuid, string acsType, PersonOptions options, bool authPassPossible) :
            base(name, objGuid, getNodeIconByAcsType(acsType), options)
        {
            AcsType = acsType;
            AuthPassPossible = authPassPossible;
        }
    }

}

/*
 * Three small holder types each pair a display string, returned by ToString, with a hidden value:
 * a Guid for objects and groups, or a mode string for verification modes. A list control that
 * shows items by ToString therefore displays the text while the value stays attached.
 */
using System;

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

        public override string ToString()
        {
            return _objectName;
        }
    }

    internal class VerifyModeComboItem
    {
        private readonly string _description;
        /// <summary>
        /// Mode is a readonly field rather than a property, so it can be assigned only in the
        /// constructor.
        /// </summary>
        internal readonly string Mode;

        internal VerifyModeComboItem(string mode, string description)
        {
            Mode = mode;
            _description = description;
        }

        public override string ToString()
        {
            return _description;
        }
    }
    internal class GroupListItem
    {
        private string _groupName;
        internal Guid GroupGuid { get; private set; }
        /// <summary>
        /// The argument order here is Guid first, then name, which is the reverse of
        /// ObjectComboItem's constructor.
        /// </summary>
        internal GroupListItem(Guid groupGuid, string groupName)
        {
            _groupName = groupName;
            GroupGuid = groupGuid;
        }

        public override string ToString()
        {
            return _groupName;
        }
    }
}

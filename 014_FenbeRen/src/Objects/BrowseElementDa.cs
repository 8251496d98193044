using FenbeRen.Misc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenbeRen.Objects
{
    /// <summary>
    /// Instance of OPC-item description data.
    /// </summary>
    internal sealed class BrowseElementDa : IBrowseElementDa
    {
        /// <summary>
        /// Bit values are combined with HasFlag, so each member must stay a distinct power of two.
        /// </summary>
        [System.Flags]
        internal enum Flags
        {
            HasChildren = 1,
            IsItem = 2
        }

        /// <summary>
        /// Flags for this item.
        /// </summary>
        private readonly Flags _flags;
        /// <summary>
        /// Properties of this item.
        /// </summary>
        private readonly IReadOnlyList<ItemProperty> _props;
        private readonly string _itemId;
        private readonly Type _valueType;

        /// <summary>
        /// System type obtained from OPC canonical data type.
        /// </summary>
        public Type ValueType => _valueType;

        /// <summary>
        /// OPC item path.
        /// </summary>
        public string ItemID => _itemId;

        /// <summary>
        /// This is URI item.
        /// </summary>
        public bool IsItem => _flags.HasFlag(Flags.IsItem);

        /// <summary>
        /// This URI item has children.
        /// </summary>
        public bool HasChildren => _flags.HasFlag(Flags.HasChildren);

        /// <summary>
        /// Available item properties.
        /// </summary>
        public IEnumerable<ItemProperty> Properties => _props;

        #region constructor

        /// <summary>
        /// A branch entry carries no value, so its type is void and its property list is empty.
        /// </summary>
        internal BrowseElementDa(string branchId)
        {
            _valueType = typeof(void);
            // This URI item has children
            _flags = Flags.HasChildren;
            _itemId = branchId;
            _props = new List<ItemProperty>();
        }

        /// <summary>
        /// A leaf entry takes its value type from the DATATYPE property when that property holds a
        /// short, and falls back to void otherwise.
        /// </summary>
        internal BrowseElementDa(string itemId, IEnumerable<ItemProperty> properies)
        {
            _itemId = itemId;
            // This is URI item.
            _flags = Flags.IsItem;

            // The properties are copied into a list, so the sequence passed in is enumerated only
            // once.
            _props = properies.ToList();
            ItemProperty prop = _props.FirstOrDefault(p => p.ID == PropertyIDs.DATATYPE);
            if (prop != null && prop.Value is short)
                _valueType = Utils.GetType((short)prop.Value);
            else
                _valueType = typeof(void);
        }
        #endregion
    }
}

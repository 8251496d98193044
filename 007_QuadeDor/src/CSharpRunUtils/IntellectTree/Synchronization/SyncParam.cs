/*
 * Wraps a value whose identity is its string form: either a plain value or a link to another
 * SyncObject's id or type.
 */
using System;

namespace CSharpRunUtils.IntellectTree.Synchronization
{
    internal class SyncParam
    {
        internal enum Types
        {
            Simple,
            LinkId,
            LinkType
        }

        internal object Value { get; private set; }
        internal SyncParam.Types Type { get; private set; }

        public SyncParam(object value, SyncParam.Types type = SyncParam.Types.Simple)
        {
            Value = value;
            Type = type;
        }

        /// <summary>
        /// Bools render as "1" or "0" and Guids in braced "B" form. Link kinds render the linked
        /// object's current Id or Type, so they show ids that Synchronizer assigns later.
        /// </summary>
        public override string ToString()
        {
            switch (Type)
            {
                case Types.Simple:
                    {
                        if (Value == null)
                            return string.Empty;
                        if (Value is bool)
                            return (bool)Value ? "1" : "0";
                        if (Value is Guid)
                            return ((Guid)Value).ToString("B");
                        return Value.ToString();
                    }
                case Types.LinkId:
                    {
                        SyncObject obj = Value as SyncObject;
                        if (obj == null)
                            return string.Empty;
                        return obj.Id;
                    }
                case Types.LinkType:
                    {
                        SyncObject obj = Value as SyncObject;
                        if (obj == null)
                            return string.Empty;
                        return obj.Type;
                    }
            }
            return string.Empty;
        }

        public override bool Equals(object obj)
        {
            SyncParam syncObject = obj as SyncParam;
            if (syncObject == null)
                return false;
            if (ReferenceEquals(this, syncObject))
                return true;

            // Equality compares rendered strings, so SyncParam(true) equals SyncParam("1") and
            // SyncParam(5) equals SyncParam("5"); a null value and an empty string are equal too.
            return ToString() == syncObject.ToString();
        }

        public override int GetHashCode()
        {
            // Hashes the same string that Equals compares, which keeps the two consistent.
            return ToString().GetHashCode();
        }
    }
}

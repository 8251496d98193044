/*
 * Adds name fields to the owner Id. Equality checks the Id first, then names, treating any blank
 * first names as equal.
 */
using System;
using System.Xml.Serialization;

using lorvevia.run.Utility;

namespace lorvevia.run.Protocol.Impl
{
    public abstract class OwnerInfoBase : OwnerIdBase
    {
        [XmlAttribute("NAME_PREFIX")]
        public string PrefixName
        {
            get;
            set;
        }

        [XmlAttribute("FIRSTNAME")]
        public string FirstName
        {
            get;
            set;
        }

        [XmlAttribute("MIDNAME")]
        public string MidName
        {
            get;
            set;
        }

        [XmlAttribute("LASTNAME")]
        public string LastName
        {
            get;
            set;
        }

        /// <summary>
        /// FirstName starts as a single space. Equals and GetHashCode treat it like an empty name.
        /// </summary>
        public OwnerInfoBase()
        {
            FirstName = " ";
            LastName = string.Empty;
            MidName = string.Empty;
            PrefixName = string.Empty;
        }

        public override bool Equals(object obj)
        {
            // A non-owner object falls back to object equality.
            var owner = obj as OwnerInfoBase;
            if (owner != null)
                return Equals(owner);
            return base.Equals(obj);
        }

        /// <summary>
        /// Blank or null first names count as equal. GetHashCode hashes any blank FirstName as empty, so
        /// " " and "" compare equal and hash alike.
        /// </summary>
        public bool Equals(OwnerInfoBase owner)
        {
            return owner != null && base.Equals(owner) && (owner.FirstName == FirstName || (string.IsNullOrWhiteSpace(owner.FirstName) && string.IsNullOrWhiteSpace(FirstName))) && 
                owner.LastName == LastName && owner.MidName == MidName && owner.PrefixName == PrefixName;
        }

        public override int GetHashCode()
        {
            return HashCodeUtility.GetHashForObjects(base.GetHashCode(), string.IsNullOrWhiteSpace(FirstName) ? string.Empty : FirstName, LastName, MidName, PrefixName);
        }
    }

}

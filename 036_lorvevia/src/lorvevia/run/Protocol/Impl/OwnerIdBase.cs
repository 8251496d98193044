/*
 * Base of owner records: holds the owner Id. Two records are equal when their Ids match.
 */
using System.Xml.Serialization;

using lorvevia.run.Utility;

namespace lorvevia.run.Protocol.Impl
{
    public abstract class OwnerIdBase
    {
        [XmlAttribute("OWNER_ID")]
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Starts empty rather than null so Equals and GetHashCode see a string.
        /// </summary>
        public OwnerIdBase()
        {
            Id = string.Empty;
        }

        public override bool Equals(object obj)
        {
            var owner = obj as OwnerIdBase;
            if (owner != null)
                return Equals(owner);
            return base.Equals(obj);
        }

        public bool Equals(OwnerIdBase owner)
        {
            return owner != null && owner.Id == Id;
        }

        public override int GetHashCode()
        {
            return HashCodeUtility.Hash(Id);
        }
    }
}

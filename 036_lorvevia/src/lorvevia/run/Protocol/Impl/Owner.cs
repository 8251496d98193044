/*
 * XML OWNER record with its accesses, validity dates and count limits. Equality adds these fields
 * to the inherited owner fields.
 */
using System.Linq;
using System.Xml.Serialization;

using lorvevia.run.Utility;
using System.Collections.Generic;

namespace lorvevia.run.Protocol.Impl
{
    [XmlRoot("OWNER", IsNullable = false)]
    public class Owner : OwnerInfoExtBase
    {
        [XmlElement("ACCESS")]
        public Access[] Accesses
        {
            get;
            set;
        }

        [XmlAttribute("START_DATE")]
        public string StartDate
        {
            get;
            set;
        }

        [XmlAttribute("END_DATE")]
        public string EndDate
        {
            get;
            set;
        }

        [XmlAttribute("MAX_LOGIN_COUNT")]
        public int MaxLoginCount
        {
            get;
            set;
        }

        [XmlAttribute("MAX_PICK_UP_KEY_COUNT")]
        public int MaxPickUpKeyCount
        {
            get;
            set;
        }

        /// <summary>
        /// Dates start empty rather than null, so a record without them compares equal to one with
        /// empty dates.
        /// </summary>
        public Owner()
        {
            EndDate = string.Empty;
            StartDate = string.Empty;
        }

        public override bool Equals(object obj)
        {
            var owner = obj as Owner;
            if (owner != null)
                return Equals(owner);
            return base.Equals(obj);
        }

        /// <summary>
        /// The base call checks the Id, name, address, extra info and phone fields first. Accesses
        /// are then compared sorted by Id, so their order does not matter.
        /// </summary>
        public bool Equals(Owner owner)
        {
            return owner != null && base.Equals(owner) && owner.StartDate == StartDate && owner.EndDate == EndDate && owner.MaxLoginCount == MaxLoginCount && owner.MaxPickUpKeyCount == MaxPickUpKeyCount && 
                owner.getAccesses().SequenceEqual(getAccesses());
        }

        private IEnumerable<Access> getAccesses()
        {
             // A null array counts as empty.
             return Accesses == null ? Enumerable.Empty<Access>() : Accesses.OrderBy(a => a.Id).ToList();
        }

        /// <summary>
        /// The access hash comes from the inherited hash and the sorted accesses. This keeps it in
        /// line with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            var accessHash = HashCodeUtility.GetHashForObjects(base.GetHashCode(), getAccesses());
            return HashCodeUtility.GetHashForObjects(accessHash, StartDate, EndDate, MaxLoginCount, MaxPickUpKeyCount);
        }
    }
}

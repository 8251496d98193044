/*
 * CardId is a value key of person id, facility and code strings. It rejects null for any of them
 * at construction, and it compares and hashes all three.
 */
namespace CSharpRunUtils.AssociationStorage
{
    using System;

    internal class CardId
    {
        /// <summary>
        /// PersonId can be reassigned after construction, and because it feeds Equals and
        /// GetHashCode, changing it changes both results.
        /// </summary>
        internal string PersonId { get; set; }
        internal string Facility { get; private set; }
        internal string Code { get; private set; }

        /// <summary>
        /// The null checks ensure that Equals and GetHashCode can call methods on every field of a
        /// freshly built instance.
        /// </summary>
        public CardId(string personId, string facility, string code)
        {
            if (personId == null)
            {
                throw new ArgumentNullException("personId");
            }

            if (facility == null)
            {
                throw new ArgumentNullException("facility");
            }

            if (code == null)
            {
                throw new ArgumentNullException("code");
            }

            this.PersonId = personId;
            this.Facility = facility;
            this.Code = code;
        }

        public override string ToString()
        {
            var buf = new System.Text.StringBuilder();
            buf.Append("{");
            // Unlike AccessPointId, the string fields are not quoted, e.g. {PersonId:4 Facility:10
            // Code:2231}.
            buf.AppendFormat("PersonId:{0} ", this.PersonId);
            buf.AppendFormat("Facility:{0} ", this.Facility);
            buf.AppendFormat("Code:{0}", this.Code);
            buf.Append("}");
            return buf.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;

            var otherObj = obj as CardId;
            return this.PersonId.Equals(otherObj.PersonId) &&
                this.Facility.Equals(otherObj.Facility) &&
                this.Code.Equals(otherObj.Code);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses 17/23 hash combining over the three strings, wrapping on overflow under
                // unchecked.
                var hash = 17;
                hash = hash * 23 + this.PersonId.GetHashCode();
                hash = hash * 23 + this.Facility.GetHashCode();
                hash = hash * 23 + this.Code.GetHashCode();
                return hash;
            }
        }
    }
}

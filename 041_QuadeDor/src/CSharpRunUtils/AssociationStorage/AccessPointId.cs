/*
 * AccessPointId is an immutable value key of an access level number, a type string and an id
 * string. Value equality over all three fields lets instances serve as dictionary or collection
 * keys.
 */
namespace CSharpRunUtils.AssociationStorage
{
    internal class AccessPointId
    {
        internal int AccessLevelId { get; private set; }
        internal string Type { get; private set; }
        internal string Id { get; private set; }

        public AccessPointId(int accessLevelId, string type, string id)
        {
            this.AccessLevelId = accessLevelId;
            this.Type = type;
            this.Id = id;
        }

        /// <summary>
        /// Produces a brace-wrapped form such as {AccessLevelId:3 Type:"door" Id:"12"}, quoting the
        /// two strings but not the number.
        /// </summary>
        public override string ToString()
        {
            var buf = new System.Text.StringBuilder();
            buf.Append("{");
            buf.AppendFormat("AccessLevelId:{0} ", this.AccessLevelId);
            buf.AppendFormat("Type:\"{0}\" ", this.Type);
            buf.AppendFormat("Id:\"{0}\"", this.Id);
            buf.Append("}");
            return buf.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // The exact runtime type must match, so a subclass instance never equals a base
            // instance even with equal fields.
            if (this.GetType() != obj.GetType()) return false;

            var otherObj = obj as AccessPointId;
            return this.AccessLevelId.Equals(otherObj.AccessLevelId) &&
                this.Type.Equals(otherObj.Type) &&
                this.Id.Equals(otherObj.Id);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the field hashes by multiplying by 23 and adding, starting from 17;
                // unchecked lets the product wrap instead of throwing, e.g. AccessLevelId 5 gives
                // 17*23+5 = 396 before Type is mixed in.
                var hash = 17;
                hash = hash * 23 + this.AccessLevelId.GetHashCode();
                hash = hash * 23 + this.Type.GetHashCode();
                hash = hash * 23 + this.Id.GetHashCode();
                return hash;
            }
        }
    }
}

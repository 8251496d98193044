/*
 * Pairs an intellect id with one or two device ids plus a name, as immutable generic records with
 * value equality. The static Association class lets callers build them with inferred type
 * arguments, and AssociationCollection indexes them by each id.
 */
namespace CSharpRunUtils.AssociationStorage
{
    internal static class Association
    {
        /// <summary>
        /// Type arguments are inferred from the arguments, so Association.Create(1, "a") yields
        /// Association&lt;int, string&gt; without spelling the types.
        /// </summary>
        public static Association<TIntellect, TDevice> Create<TIntellect, TDevice>(TIntellect intellectId, TDevice deviceId, string name)
        {
            return new Association<TIntellect, TDevice>(intellectId, deviceId, name);
        }

        public static Association<TIntellect, TDevice> Create<TIntellect, TDevice>(TIntellect intellectId, TDevice deviceId)
        {
            // Omitting the name stores string.Empty rather than null, so Equals and GetHashCode,
            // which call methods on Name, get a non-null value.
            return Association.Create(intellectId, deviceId, string.Empty);
        }

        public static Association<TIntellect, TDevice1, TDevice2> Create<TIntellect, TDevice1, TDevice2>(TIntellect intellectId, TDevice1 deviceId1, TDevice2 deviceId2, string name)
        {
            return new Association<TIntellect, TDevice1, TDevice2>(intellectId, deviceId1, deviceId2, name);
        }

        public static Association<TIntellect, TDevice1, TDevice2> Create<TIntellect, TDevice1, TDevice2>(TIntellect intellectId, TDevice1 deviceId1, TDevice2 deviceId2)
        {
            return Association.Create(intellectId, deviceId1, deviceId2, string.Empty);
        }
    }

    /// <summary>
    /// Two-party association; every field is fixed at construction, so a hash computed while the
    /// object sits in a dictionary stays valid.
    /// </summary>
    internal class Association<TIntellect, TDevice>
    {
        internal TIntellect IntellectId { get; private set; }
        internal TDevice DeviceId { get; private set; }
        internal string Name { get; private set; }

        public Association(TIntellect intellectId, TDevice deviceId, string name)
        {
            this.IntellectId = intellectId;
            this.DeviceId = deviceId;
            this.Name = name;
        }

        /// <summary>
        /// Ids are formatted with their own ToString and the name is quoted, e.g. {IntellectId:7
        /// DeviceId:12 Name:""} for an unnamed pair.
        /// </summary>
        public override string ToString()
        {
            var buf = new System.Text.StringBuilder();
            buf.Append("{");
            buf.AppendFormat("IntellectId:{0} ", this.IntellectId);
            buf.AppendFormat("DeviceId:{0} ", this.DeviceId);
            buf.AppendFormat("Name:\"{0}\"", this.Name);
            buf.Append("}");
            return buf.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // Only the exact same closed generic type compares equal, so Association<int,int>
            // never equals Association<long,int> even with matching values.
            if (this.GetType() != obj.GetType()) return false;

            var otherObj = obj as Association<TIntellect, TDevice>;
            // Name takes part in equality, so two associations with the same ids but different
            // names are not equal.
            return this.IntellectId.Equals(otherObj.IntellectId) &&
                this.DeviceId.Equals(otherObj.DeviceId) &&
                this.Name.Equals(otherObj.Name);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same 17/23 combining scheme as the other keys in this namespace, with
                // overflow wrapping under unchecked.
                var hash = 17;
                hash = hash * 23 + this.IntellectId.GetHashCode();
                hash = hash * 23 + this.DeviceId.GetHashCode();
                hash = hash * 23 + this.Name.GetHashCode();
                return hash;
            }
        }
    }

    /// <summary>
    /// Three-party variant with two independently typed device ids. Equality, hashing and
    /// formatting extend the two-party version, adding DeviceId2 after DeviceId1.
    /// </summary>
    internal class Association<TIntellect, TDevice1, TDevice2>
    {
        internal TIntellect IntellectId { get; private set; }
        internal TDevice1 DeviceId1 { get; private set; }
        internal TDevice2 DeviceId2 { get; private set; }
        internal string Name { get; private set; }

        public Association(TIntellect intellectId, TDevice1 deviceId1, TDevice2 deviceId2, string name)
        {
            this.IntellectId = intellectId;
            this.DeviceId1 = deviceId1;
            this.DeviceId2 = deviceId2;
            this.Name = name;
        }

        public override string ToString()
        {
            var buf = new System.Text.StringBuilder();
            buf.Append("{");
            buf.AppendFormat("IntellectId:{0} ", this.IntellectId);
            buf.AppendFormat("DeviceId1:{0} ", this.DeviceId1);
            buf.AppendFormat("DeviceId2:{0} ", this.DeviceId2);
            buf.AppendFormat("Name:\"{0}\"", this.Name);
            buf.Append("}");
            return buf.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;

            var otherObj = obj as Association<TIntellect, TDevice1, TDevice2>;
            return this.IntellectId.Equals(otherObj.IntellectId) &&
                this.DeviceId1.Equals(otherObj.DeviceId1) &&
                this.DeviceId2.Equals(otherObj.DeviceId2) &&
                this.Name.Equals(otherObj.Name);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hash = 17;
                hash = hash * 23 + this.IntellectId.GetHashCode();
                hash = hash * 23 + this.DeviceId1.GetHashCode();
                hash = hash * 23 + this.DeviceId2.GetHashCode();
                hash = hash * 23 + this.Name.GetHashCode();
                return hash;
            }
        }
    }
}

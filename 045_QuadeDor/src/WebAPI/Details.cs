/*
 * Token and Name base for the record types; Json.NET leaves out Token when it is zero or negative
 * and Name when it is null.
 */
using Newtonsoft.Json;

namespace QuadeDor.WebAPI
{
    public class Details
    {
        public int Token { get; set; }
        public string Name { get; set; }

        public bool ShouldSerializeToken() { return (this.Token > 0); }
        public bool ShouldSerializeName() { return Name != null; }

        public override string ToString()
        {
            // Falls back to the type's full name when Name is null.
            if (this.Name == null) return base.ToString(); return this.Name;
        }
    }
}

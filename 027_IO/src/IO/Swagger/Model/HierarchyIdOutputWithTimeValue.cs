using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// HierarchyIdOutputWithTimeValue
    /// </summary>
    [DataContract]
    public class HierarchyIdOutputWithTimeValue : IEquatable<HierarchyIdOutputWithTimeValue>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HierarchyIdOutputWithTimeValue" /> class.
        /// </summary>
        public HierarchyIdOutputWithTimeValue(string hierarchyId = default(string))
        {
            // to ensure "hierarchyId" is required (not null)
            if (hierarchyId == null) {
                // hierarchyId must not be null, or construction throws. An empty string is
                // accepted, because only null is rejected.
                throw new System.IO.InvalidDataException("hierarchyId is a required property for HierarchyIdOutputWithTimeValue and cannot be null");
            }
            else
            {
                // The property setter stays public and has no check. The non-null rule therefore
                // holds only at construction.
                this.HierarchyId = hierarchyId;
            }
        }

        /// <summary>
        /// Gets or Sets HierarchyId
        /// </summary>
        [DataMember(Name="HierarchyId", EmitDefaultValue=false)]
        public string HierarchyId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class HierarchyIdOutputWithTimeValue {\n");
            // The id prints verbatim, with no quoting.
            sb.Append("  HierarchyId: ").Append(HierarchyId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as HierarchyIdOutputWithTimeValue);
        }

        /// <summary>
        /// Returns true if HierarchyIdOutputWithTimeValue instances are equal
        /// </summary>
        /// <param name="input">Instance of HierarchyIdOutputWithTimeValue to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(HierarchyIdOutputWithTimeValue input)
        {
            if (input == null)
                return false;

            // The id comparison is ordinal and case sensitive.
            return 
                (
                    this.HierarchyId == input.HierarchyId ||
                    (this.HierarchyId != null &&
                    this.HierarchyId.Equals(input.HierarchyId))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // A non-null id gives 41 * 59 plus the string's hash. The string hash is not stable
            // across processes, so the result must not be persisted.
            int hashCode = 41;
                if (this.HierarchyId != null)
                    hashCode = hashCode * 59 + this.HierarchyId.GetHashCode();
                return hashCode;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            yield break;
        }
    }
}

using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using OpenAPIDateConverter = IO.Swagger.Client.OpenAPIDateConverter;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// UpdateLocationAccessDomainInput
    /// </summary>
  [DataContract]
    public class UpdateLocationAccessDomainInput :  IEquatable<UpdateLocationAccessDomainInput>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateLocationAccessDomainInput" /> class.
        /// </summary>
        /// <param name="accessDomainId">AccessDomainId (required) (default to &quot;AccessDomain01&quot;).</param>
        public UpdateLocationAccessDomainInput(string accessDomainId = "AccessDomain01")
        {
            // to ensure "accessDomainId" is required (not null)
            if (accessDomainId == null)
            {
                // An omitted argument yields the placeholder "AccessDomain01". Only an explicit
                // null is rejected, and only here, because the setter does not check.
                throw new InvalidDataException("accessDomainId is a required property for UpdateLocationAccessDomainInput and cannot be null");
            }
            else
            {
                // Any non-null string is kept, including an empty one.
                this.AccessDomainId = accessDomainId;
            }
        }
        
        /// <summary>
        /// Gets or Sets AccessDomainId
        /// </summary>
        [DataMember(Name="AccessDomainId", EmitDefaultValue=false)]
        public string AccessDomainId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class UpdateLocationAccessDomainInput {\n");
            // A null AccessDomainId, which is possible through the setter, prints as an empty
            // value.
            sb.Append("  AccessDomainId: ").Append(AccessDomainId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // If AccessDomainId is null, EmitDefaultValue=false leaves the JSON as an empty
            // object.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Objects of other types, and null, compare unequal.
            return this.Equals(input as UpdateLocationAccessDomainInput);
        }

        /// <summary>
        /// Returns true if UpdateLocationAccessDomainInput instances are equal
        /// </summary>
        /// <param name="input">Instance of UpdateLocationAccessDomainInput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(UpdateLocationAccessDomainInput input)
        {
            if (input == null)
                return false;

            // Two null ids are equal. Otherwise the comparison is ordinal and case-sensitive.
            return 
                (
                    this.AccessDomainId == input.AccessDomainId ||
                    (this.AccessDomainId != null &&
                    this.AccessDomainId.Equals(input.AccessDomainId))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // A null id hashes to 41. Otherwise the result is 41 * 59 + the string hash, which is
            // 2419 plus that hash, with overflow wrapping.
            int hashCode = 41;
            if (this.AccessDomainId != null)
                hashCode = hashCode * 59 + this.AccessDomainId.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No checks are made, so any id, including an empty string, passes validation.
            yield break;
        }
    }
}

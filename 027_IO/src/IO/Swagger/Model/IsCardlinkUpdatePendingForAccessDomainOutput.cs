using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// IsCardlinkUpdatePendingForAccessDomainOutput
    /// </summary>
    [DataContract]
    public class IsCardlinkUpdatePendingForAccessDomainOutput : IEquatable<IsCardlinkUpdatePendingForAccessDomainOutput>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="IsCardlinkUpdatePendingForAccessDomainOutput" /> class.
        /// </summary>
        /// <param name="isCardLinkUpdatePending">Is Card Link Update Pending of Access Domain (required).</param>
        public IsCardlinkUpdatePendingForAccessDomainOutput(bool? isCardLinkUpdatePending = false)
        {
            // to ensure "isCardLinkUpdatePending" is required (not null)
            if (isCardLinkUpdatePending == null) {
                // Passing null explicitly throws. A call with no argument gets false and succeeds.
                throw new InvalidDataException("isCardLinkUpdatePending is a required property for IsCardlinkUpdatePendingForAccessDomainOutput and cannot be null");
            } else {
                // Once the constructor finishes, the flag is never null, but the public setter can
                // still set it to null afterwards.
                this.IsCardLinkUpdatePending = isCardLinkUpdatePending;
            }
        }
        
        /// <summary>
        /// Is Card Link Update Pending of Access Domain
        /// </summary>
        /// <value>Is Card Link Update Pending of Access Domain</value>
        [DataMember(Name="IsCardLinkUpdatePending", EmitDefaultValue=false)]
        public bool? IsCardLinkUpdatePending { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("class IsCardlinkUpdatePendingForAccessDomainOutput {\n");
          // A bool? prints as "True" or "False", or as nothing when null.
          sb.Append("  IsCardLinkUpdatePending: ").Append(IsCardLinkUpdatePending).Append("\n");
          sb.Append("}\n");
          return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() {
          // EmitDefaultValue=false only drops null for a bool?, so false is still written as
          // "IsCardLinkUpdatePending": false.
          return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            // An object of another type, or null, compares unequal.
            return this.Equals(obj as IsCardlinkUpdatePendingForAccessDomainOutput);
        }

        /// <summary>
        /// Returns true if IsCardlinkUpdatePendingForAccessDomainOutput instances are equal
        /// </summary>
        /// <param name="other">Instance of IsCardlinkUpdatePendingForAccessDomainOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(IsCardlinkUpdatePendingForAccessDomainOutput other) {
          if (other == null)
              return false;

          // Flags are equal when both are null or both hold the same bool.
          return 
              (
                  this.IsCardLinkUpdatePending == other.IsCardLinkUpdatePending ||
                  this.IsCardLinkUpdatePending != null &&
                  this.IsCardLinkUpdatePending.Equals(other.IsCardLinkUpdatePending)
              );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
          // Seed 41. A non-null flag gives 41 * 59 + the bool's hash. In .NET true hashes to 1 and
          // false to 0, so the results are 2420 and 2419.
          unchecked { // Overflow is fine, just wrap
            int hash = 41;
            // Suitable nullity checks etc, of course :)
              if (this.IsCardLinkUpdatePending != null)
                hash = hash * 59 + this.IsCardLinkUpdatePending.GetHashCode();
            return hash;
          }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
          // No rules are checked, so validation always passes.
          yield break;
        }
    }
}

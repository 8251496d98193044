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
    /// IsCardlinkUpdateRequiredOutput
    /// </summary>
    [DataContract]
    public class IsCardlinkUpdateRequiredOutput : IEquatable<IsCardlinkUpdateRequiredOutput>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="IsCardlinkUpdateRequiredOutput" /> class.
        /// </summary>
        /// <param name="isCardlinkUpdateRequired">Value determines whether cardlink update for person is necessary after update of non-fingerprint attributes (required).</param>
        /// <param name="accessDomainIds">Ids of the access domains for which cardlink update is necessary.</param>
        public IsCardlinkUpdateRequiredOutput(bool? isCardlinkUpdateRequired = false, List<int?> accessDomainIds = default(List<int?>))
        {
            // to ensure "isCardlinkUpdateRequired" is required (not null)
            if (isCardlinkUpdateRequired == null) {
                // Passing null throws InvalidDataException. With no argument the flag is false.
                throw new InvalidDataException("isCardlinkUpdateRequired is a required property for IsCardlinkUpdateRequiredOutput and cannot be null");
            } else {
                this.IsCardlinkUpdateRequired = isCardlinkUpdateRequired;
            }
            // The list is optional and may be null. It is kept by reference, and its int? elements
            // may be null.
            this.AccessDomainIds = accessDomainIds;
        }
        
        /// <summary>
        /// Value determines whether cardlink update for person is necessary after update of non-fingerprint attributes
        /// </summary>
        /// <value>Value determines whether cardlink update for person is necessary after update of non-fingerprint attributes</value>
        [DataMember(Name="IsCardlinkUpdateRequired", EmitDefaultValue=false)]
        public bool? IsCardlinkUpdateRequired { get; set; }

        /// <summary>
        /// Ids of the access domains for which cardlink update is necessary
        /// </summary>
        /// <value>Ids of the access domains for which cardlink update is necessary</value>
        [DataMember(Name="AccessDomainIds", EmitDefaultValue=false)]
        public List<int?> AccessDomainIds { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("class IsCardlinkUpdateRequiredOutput {\n");
          sb.Append("  IsCardlinkUpdateRequired: ").Append(IsCardlinkUpdateRequired).Append("\n");
          // List.ToString prints the type name, not the ids.
          sb.Append("  AccessDomainIds: ").Append(AccessDomainIds).Append("\n");
          sb.Append("}\n");
          return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() {
          // A false flag is still written, and a null list is left out.
          return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            // An object of another type, or null, compares unequal.
            return this.Equals(obj as IsCardlinkUpdateRequiredOutput);
        }

        /// <summary>
        /// Returns true if IsCardlinkUpdateRequiredOutput instances are equal
        /// </summary>
        /// <param name="other">Instance of IsCardlinkUpdateRequiredOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(IsCardlinkUpdateRequiredOutput other) {
          if (other == null)
              return false;

          // The flags are compared as bool?, and the ids are compared in order through
          // SequenceEqual. A null list equals only a null list.
          return 
              (
                  this.IsCardlinkUpdateRequired == other.IsCardlinkUpdateRequired ||
                  this.IsCardlinkUpdateRequired != null &&
                  this.IsCardlinkUpdateRequired.Equals(other.IsCardlinkUpdateRequired)
              ) && 
              (
                  this.AccessDomainIds == other.AccessDomainIds ||
                  this.AccessDomainIds != null &&
                  other.AccessDomainIds != null &&
                  this.AccessDomainIds.SequenceEqual(other.AccessDomainIds)
              );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
          // Seed 41. Example: with the flag true and the list null, the result is 41 * 59 + 1 =
          // 2420.
          unchecked { // Overflow is fine, just wrap
            int hash = 41;
            // Suitable nullity checks etc, of course :)
              if (this.IsCardlinkUpdateRequired != null)
                hash = hash * 59 + this.IsCardlinkUpdateRequired.GetHashCode();
              // This uses a hash of the list's ids in order.
              if (this.AccessDomainIds != null)
                hash = hash * 59 + ListHash.Of(this.AccessDomainIds);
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

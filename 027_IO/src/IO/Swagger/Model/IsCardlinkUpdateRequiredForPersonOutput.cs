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
    /// IsCardlinkUpdateRequiredForPersonOutput
    /// </summary>
    [DataContract]
    public class IsCardlinkUpdateRequiredForPersonOutput : IEquatable<IsCardlinkUpdateRequiredForPersonOutput>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="IsCardlinkUpdateRequiredForPersonOutput" /> class.
        /// </summary>
        /// <param name="personId">Person Id of the person.</param>
        /// <param name="isCardlinkUpdateRequired">Value determines whether cardlink update for person is necessary after update of non-fingerprint attributes (required).</param>
        /// <param name="accessDomainIds">Ids of the access domains for which cardlink update is necessary.</param>
        public IsCardlinkUpdateRequiredForPersonOutput(string personId = "Person01", bool? isCardlinkUpdateRequired = false, List<int?> accessDomainIds = default(List<int?>))
        {
            // to ensure "isCardlinkUpdateRequired" is required (not null)
            if (isCardlinkUpdateRequired == null) {
                // The flag is checked first, so a null flag throws even when the other arguments
                // are fine. A call with no argument gets false.
                throw new InvalidDataException("isCardlinkUpdateRequired is a required property for IsCardlinkUpdateRequiredForPersonOutput and cannot be null");
            } else {
                this.IsCardlinkUpdateRequired = isCardlinkUpdateRequired;
            }
            // use default value if no "personId" provided
            if (personId == null)
            {
                // An explicit null PersonId is replaced by the same default as an omitted one, so
                // PersonId is never null after construction.
                this.PersonId = "Person01";
            }
            else
            {
                this.PersonId = personId;
            }
            // AccessDomainIds may be null and is kept by reference. The elements are int? and may
            // themselves be null.
            this.AccessDomainIds = accessDomainIds;
        }
        
        /// <summary>
        /// Person Id of the person
        /// </summary>
        /// <value>Person Id of the person</value>
        [DataMember(Name="PersonId", EmitDefaultValue=false)]
        public string PersonId { get; set; }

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
          sb.Append("class IsCardlinkUpdateRequiredForPersonOutput {\n");
          // This shows "Person01" when no id was given.
          sb.Append("  PersonId: ").Append(PersonId).Append("\n");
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
          // A null AccessDomainIds list is left out, while an empty list is written as [].
          // PersonId is always written because the constructor fills it.
          return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            // An object of another type, or null, compares unequal.
            return this.Equals(obj as IsCardlinkUpdateRequiredForPersonOutput);
        }

        /// <summary>
        /// Returns true if IsCardlinkUpdateRequiredForPersonOutput instances are equal
        /// </summary>
        /// <param name="other">Instance of IsCardlinkUpdateRequiredForPersonOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(IsCardlinkUpdateRequiredForPersonOutput other) {
          if (other == null)
              return false;

          // PersonId uses ordinal string equality. The ids must match element by element in the
          // same order, with null elements equal only to null, so [1,2] and [2,1] are unequal.
          return 
              (
                  this.PersonId == other.PersonId ||
                  this.PersonId != null &&
                  this.PersonId.Equals(other.PersonId)
              ) && 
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
          // Seed 41, then hash * 59 + memberHash for each non-null member, in the order PersonId,
          // flag, list.
          unchecked { // Overflow is fine, just wrap
            int hash = 41;
            // Suitable nullity checks etc, of course :)
              if (this.PersonId != null)
                hash = hash * 59 + this.PersonId.GetHashCode();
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

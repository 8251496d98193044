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
    /// IsCardlinkUpdatePendingForAccessDomainOutputWithTime
    /// </summary>
    [DataContract]
    public class IsCardlinkUpdatePendingForAccessDomainOutputWithTime : IEquatable<IsCardlinkUpdatePendingForAccessDomainOutputWithTime>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="IsCardlinkUpdatePendingForAccessDomainOutputWithTime" /> class.
        /// </summary>
        /// <param name="value">Value (required).</param>
        /// <param name="timeElapsed">TimeElapsed (required).</param>
        public IsCardlinkUpdatePendingForAccessDomainOutputWithTime(IsCardlinkUpdatePendingForAccessDomainOutput value = default(IsCardlinkUpdatePendingForAccessDomainOutput), int? timeElapsed = default(int?))
        {
            // to ensure "value" is required (not null)
            if (value == null) {
                // Value has no default, so a call without a Value throws InvalidDataException
                // before TimeElapsed is checked.
                throw new InvalidDataException("value is a required property for IsCardlinkUpdatePendingForAccessDomainOutputWithTime and cannot be null");
            } else {
                // The inner object is kept by reference, not copied.
                this.Value = value;
            }
            // to ensure "timeElapsed" is required (not null)
            if (timeElapsed == null) {
                // TimeElapsed defaults to null, so it must always be passed explicitly. A value of
                // 0 is accepted.
                throw new InvalidDataException("timeElapsed is a required property for IsCardlinkUpdatePendingForAccessDomainOutputWithTime and cannot be null");
            } else {
                // Both members are non-null after construction, though the setters can still clear
                // them later.
                this.TimeElapsed = timeElapsed;
            }
        }
        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="Value", EmitDefaultValue=false)]
        public IsCardlinkUpdatePendingForAccessDomainOutput Value { get; set; }

        /// <summary>
        /// Gets or Sets TimeElapsed
        /// </summary>
        [DataMember(Name="TimeElapsed", EmitDefaultValue=false)]
        public int? TimeElapsed { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("class IsCardlinkUpdatePendingForAccessDomainOutputWithTime {\n");
          // The inner model's ToString is embedded here as a nested block.
          sb.Append("  Value: ").Append(Value).Append("\n");
          sb.Append("  TimeElapsed: ").Append(TimeElapsed).Append("\n");
          sb.Append("}\n");
          return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() {
          // Because the constructor rejects null, both members are normally present in the JSON. A
          // TimeElapsed of 0 is written, since only null is dropped.
          return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            // An object of another type, or null, compares unequal.
            return this.Equals(obj as IsCardlinkUpdatePendingForAccessDomainOutputWithTime);
        }

        /// <summary>
        /// Returns true if IsCardlinkUpdatePendingForAccessDomainOutputWithTime instances are equal
        /// </summary>
        /// <param name="other">Instance of IsCardlinkUpdatePendingForAccessDomainOutputWithTime to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(IsCardlinkUpdatePendingForAccessDomainOutputWithTime other) {
          if (other == null)
              return false;

          // Value is compared through the member-wise Equals of the inner model, so two separate
          // inner objects holding the same flag count as equal.
          return 
              (
                  this.Value == other.Value ||
                  this.Value != null &&
                  this.Value.Equals(other.Value)
              ) && 
              (
                  this.TimeElapsed == other.TimeElapsed ||
                  this.TimeElapsed != null &&
                  this.TimeElapsed.Equals(other.TimeElapsed)
              );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
          // Seed 41, then hash * 59 + memberHash for each non-null member.
          unchecked { // Overflow is fine, just wrap
            int hash = 41;
            // Suitable nullity checks etc, of course :)
              if (this.Value != null)
                hash = hash * 59 + this.Value.GetHashCode();
              // Example: with an inner flag of false (inner hash 2419) and TimeElapsed 7, the
              // result is (41 * 59 + 2419) * 59 + 7 = 4838 * 59 + 7 = 285449.
              if (this.TimeElapsed != null)
                hash = hash * 59 + this.TimeElapsed.GetHashCode();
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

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
    /// IsOnBlacklistOutputWithTime
    /// </summary>
    [DataContract]
    public class IsOnBlacklistOutputWithTime : IEquatable<IsOnBlacklistOutputWithTime>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="IsOnBlacklistOutputWithTime" /> class.
        /// </summary>
        /// <param name="value">Value (required).</param>
        /// <param name="timeElapsed">TimeElapsed (required).</param>
        public IsOnBlacklistOutputWithTime(IsOnBlacklistOutput value = default(IsOnBlacklistOutput), int? timeElapsed = default(int?))
        {
            // to ensure "value" is required (not null)
            if (value == null) {
                // A missing Value throws InvalidDataException, and this check runs before
                // TimeElapsed is checked.
                throw new InvalidDataException("value is a required property for IsOnBlacklistOutputWithTime and cannot be null");
            } else {
                // The inner object is kept by reference.
                this.Value = value;
            }
            // to ensure "timeElapsed" is required (not null)
            if (timeElapsed == null) {
                // TimeElapsed must be passed explicitly. A value of 0 is accepted.
                throw new InvalidDataException("timeElapsed is a required property for IsOnBlacklistOutputWithTime and cannot be null");
            } else {
                // Both members are non-null after construction, though the setters can clear them
                // later.
                this.TimeElapsed = timeElapsed;
            }
        }
        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="Value", EmitDefaultValue=false)]
        public IsOnBlacklistOutput Value { get; set; }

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
          sb.Append("class IsOnBlacklistOutputWithTime {\n");
          // The inner model's block is embedded here.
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
          // Both members are normally written, including an inner false and a TimeElapsed of 0.
          return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            // An object of another type, or null, compares unequal.
            return this.Equals(obj as IsOnBlacklistOutputWithTime);
        }

        /// <summary>
        /// Returns true if IsOnBlacklistOutputWithTime instances are equal
        /// </summary>
        /// <param name="other">Instance of IsOnBlacklistOutputWithTime to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(IsOnBlacklistOutputWithTime other) {
          if (other == null)
              return false;

          // Two separate inner objects with the same flag count as equal through the inner Equals.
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
          // Seed 41, then hash * 59 + memberHash for Value and then TimeElapsed.
          unchecked { // Overflow is fine, just wrap
            int hash = 41;
            // Suitable nullity checks etc, of course :)
              if (this.Value != null)
                hash = hash * 59 + this.Value.GetHashCode();
              // Example: with an inner flag of true (2420) and TimeElapsed 10, the result is (2419
              // + 2420) * 59 + 10 = 285511.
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

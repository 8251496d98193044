using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// InlineResponse200
    /// </summary>
    [DataContract]
    public class InlineResponse200 : IEquatable<InlineResponse200>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="InlineResponse200" /> class.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="timeElapsed">TimeElapsed.</param>
        public InlineResponse200(InlineResponse200Value value = default(InlineResponse200Value), int? timeElapsed = default(int?))
        {
            // Both values are stored as given, with no null check. Either may stay null, and a
            // null member is left out of the JSON.
            this.Value = value;
            // Unlike the WithTime models, a null TimeElapsed is accepted here.
            this.TimeElapsed = timeElapsed;
        }
        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="Value", EmitDefaultValue=false)]
        public InlineResponse200Value Value { get; set; }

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
          // Append(object) writes nothing for a null member, so a null Value prints as an empty "
          // Value: " line.
          var sb = new StringBuilder();
          sb.Append("class InlineResponse200 {\n");
          // Value prints through its own ToString, so its nested "class ... { }" block is embedded
          // here.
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
          // Newtonsoft honours the DataContract and DataMember names. EmitDefaultValue=false drops
          // members that are null, so an instance with nothing set serializes as "{}".
          return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            // An object of any other type, or null, becomes null through "as" and so compares
            // unequal.
            return this.Equals(obj as InlineResponse200);
        }

        /// <summary>
        /// Returns true if InlineResponse200 instances are equal
        /// </summary>
        /// <param name="other">Instance of InlineResponse200 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(InlineResponse200 other) {
          if (other == null)
              return false;

          // Each member matches if both are null or the same reference, or if this side is
          // non-null and its Equals agrees. Value is compared by the member-wise Equals of
          // InlineResponse200Value.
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
          // The seed is 41 and each non-null member is folded in as hash * 59 + memberHash. With
          // both members null the result stays 41.
          unchecked { // Overflow is fine, just wrap
            int hash = 41;
            // Suitable nullity checks etc, of course :)
              if (this.Value != null)
                hash = hash * 59 + this.Value.GetHashCode();
              // Example: TimeElapsed = 5 with Value null gives 41 * 59 + 5 = 2424, because an int
              // hashes to itself.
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
          // No rules are checked, so DataAnnotations validation always reports this object as
          // valid.
          yield break;
        }
    }
}

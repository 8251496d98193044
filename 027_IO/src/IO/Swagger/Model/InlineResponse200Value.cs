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
    /// InlineResponse200Value
    /// </summary>
    [DataContract]
    public class InlineResponse200Value : IEquatable<InlineResponse200Value>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="InlineResponse200Value" /> class.
        /// </summary>
        /// <param name="deviceAddress">DeviceAddress.</param>
        /// <param name="actuators">Actuators.</param>
        public InlineResponse200Value(string deviceAddress = default(string), List<InlineResponse200ValueActuators> actuators = default(List<InlineResponse200ValueActuators>))
        {
            // Both values are stored as given. The list is kept by reference, so later changes
            // made through the caller's list show up here.
            this.DeviceAddress = deviceAddress;
            this.Actuators = actuators;
        }
        
        /// <summary>
        /// Gets or Sets DeviceAddress
        /// </summary>
        [DataMember(Name="DeviceAddress", EmitDefaultValue=false)]
        public string DeviceAddress { get; set; }

        /// <summary>
        /// Gets or Sets Actuators
        /// </summary>
        [DataMember(Name="Actuators", EmitDefaultValue=false)]
        public List<InlineResponse200ValueActuators> Actuators { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("class InlineResponse200Value {\n");
          // A null DeviceAddress prints as an empty value.
          sb.Append("  DeviceAddress: ").Append(DeviceAddress).Append("\n");
          // Append(object) calls List.ToString, which prints the list's type name and not its
          // elements.
          sb.Append("  Actuators: ").Append(Actuators).Append("\n");
          sb.Append("}\n");
          return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() {
          // Null members are left out of the JSON, while an empty Actuators list is still written
          // as [].
          return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            // An object of another type, or null, compares unequal.
            return this.Equals(obj as InlineResponse200Value);
        }

        /// <summary>
        /// Returns true if InlineResponse200Value instances are equal
        /// </summary>
        /// <param name="other">Instance of InlineResponse200Value to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(InlineResponse200Value other) {
          if (other == null)
              return false;

          // DeviceAddress uses ordinal string equality. Actuators must hold equal elements in the
          // same order, compared one by one through the actuator's Equals, so a reordered list is
          // unequal. A null list equals only a null list.
          return 
              (
                  this.DeviceAddress == other.DeviceAddress ||
                  this.DeviceAddress != null &&
                  this.DeviceAddress.Equals(other.DeviceAddress)
              ) && 
              (
                  this.Actuators == other.Actuators ||
                  this.Actuators != null &&
                  other.Actuators != null &&
                  this.Actuators.SequenceEqual(other.Actuators)
              );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
          // Seed 41, then hash * 59 + memberHash for each non-null member. With both members null
          // the result is 41.
          unchecked { // Overflow is fine, just wrap
            int hash = 41;
            // Suitable nullity checks etc, of course :)
              if (this.DeviceAddress != null)
                hash = hash * 59 + this.DeviceAddress.GetHashCode();
              // This combines the hashes of the list's elements in order.
              if (this.Actuators != null)
                hash = hash * 59 + ListHash.Of(this.Actuators);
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

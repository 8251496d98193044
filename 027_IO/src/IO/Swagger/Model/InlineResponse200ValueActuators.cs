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
    /// InlineResponse200ValueActuators
    /// </summary>
    [DataContract]
    public class InlineResponse200ValueActuators : IEquatable<InlineResponse200ValueActuators>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="InlineResponse200ValueActuators" /> class.
        /// </summary>
        /// <param name="deviceAddress">DeviceAddress.</param>
        public InlineResponse200ValueActuators(string deviceAddress = default(string))
        {
            // The address is stored as given and may be null.
            this.DeviceAddress = deviceAddress;
        }
        
        /// <summary>
        /// Gets or Sets DeviceAddress
        /// </summary>
        [DataMember(Name="DeviceAddress", EmitDefaultValue=false)]
        public string DeviceAddress { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("class InlineResponse200ValueActuators {\n");
          // A null address prints as an empty value.
          sb.Append("  DeviceAddress: ").Append(DeviceAddress).Append("\n");
          sb.Append("}\n");
          return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() {
          // A null DeviceAddress is left out, which gives "{}".
          return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            // An object of another type, or null, compares unequal.
            return this.Equals(obj as InlineResponse200ValueActuators);
        }

        /// <summary>
        /// Returns true if InlineResponse200ValueActuators instances are equal
        /// </summary>
        /// <param name="other">Instance of InlineResponse200ValueActuators to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(InlineResponse200ValueActuators other) {
          if (other == null)
              return false;

          // Two actuators are equal when both addresses are null or the strings match ordinally.
          // This is the element test used by the SequenceEqual in InlineResponse200Value.
          return 
              (
                  this.DeviceAddress == other.DeviceAddress ||
                  this.DeviceAddress != null &&
                  this.DeviceAddress.Equals(other.DeviceAddress)
              );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
          // Seed 41. A non-null address gives 41 * 59 + address hash = 2419 + hash. With no
          // address the result is 41.
          unchecked { // Overflow is fine, just wrap
            int hash = 41;
            // Suitable nullity checks etc, of course :)
              if (this.DeviceAddress != null)
                hash = hash * 59 + this.DeviceAddress.GetHashCode();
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

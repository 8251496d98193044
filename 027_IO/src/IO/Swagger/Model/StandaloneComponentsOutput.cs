using System;
using System.Linq;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// Response holding the standalone component data together with the time the server reported.
    /// </summary>
    [DataContract]
    public class StandaloneComponentsOutput :  IEquatable<StandaloneComponentsOutput>, IValidatableObject
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="StandaloneComponentsOutput" /> class.
        /// </summary>
        /// <param name="value">value (required).</param>
        /// <param name="timeElapsed">timeElapsed.</param>
        public StandaloneComponentsOutput(StandaloneComponentsOutputValue value = null, int? timeElapsed = default)
        {
            // A null Value is rejected. The object passed in is stored as is, not copied.
            if (value == null)
            {
                throw new InvalidDataException("value is a required property for StandaloneComponentsOutput and cannot be null");
            }
            else
            {
                this.Value = value;
            }

            this.TimeElapsed = timeElapsed;
        }
        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="Value", EmitDefaultValue=false)]
        public StandaloneComponentsOutputValue Value { get; set; }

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
            sb.Append("class StandaloneComponentsOutput {\n");
            // This prints whatever ToString gives for the nested value.
            sb.Append("  Value: ").Append(Value).Append("\n");
            sb.Append("  TimeElapsed: ").Append(TimeElapsed).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as StandaloneComponentsOutput);
        }

        /// <summary>
        /// Returns true if StandaloneComponentsOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of StandaloneComponentsOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(StandaloneComponentsOutput input)
        {
            if (input == null)
                return false;

            // Whether two Values match depends on the nested type's own Equals; no comparison is
            // done member by member here.
            return 
                (
                    this.Value == input.Value ||
                    (this.Value != null &&
                    this.Value.Equals(input.Value))
                ) && 
                (
                    this.TimeElapsed == input.TimeElapsed ||
                    (this.TimeElapsed != null &&
                    this.TimeElapsed.Equals(input.TimeElapsed))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // The hash is only consistent with Equals if the nested type overrides GetHashCode
                // the same way it overrides Equals.
                if (this.Value != null)
                    hashCode = hashCode * 59 + this.Value.GetHashCode();
                if (this.TimeElapsed != null)
                    hashCode = hashCode * 59 + this.TimeElapsed.GetHashCode();
                return hashCode;
            }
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

using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using IO.Swagger.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// GetAccessRightDetailsOutput
    /// </summary>
    [DataContract]
    public class GetAccessRightDetailsOutput :  IEquatable<GetAccessRightDetailsOutput>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetAccessRightDetailsOutput" /> class.
        /// </summary>
        /// <param name="value">Value (required).</param>
        /// <param name="timeElapsed">TimeElapsed (required).</param>
        public GetAccessRightDetailsOutput(GetAccessRightDetailsOutputValue value = null, int? timeElapsed = null)
        {
            // to ensure "Value" is required (not null)
            if (value == null)
            {
                // Value is required; an omitted or null argument throws InvalidDataException
                // instead of falling back to a default.
                throw new InvalidDataException("value is a required property for GetAccessRightDetailsOutput and cannot be null");
            }
            else
            {
                this.Value = value;
            }
            // to ensure "TimeElapsed" is required (not null)
            if (timeElapsed == null)
            {
                // TimeElapsed is also required, and it is checked only after Value, so when both
                // are missing the error names value.
                throw new InvalidDataException("timeElapsed is a required property for GetAccessRightDetailsOutput and cannot be null");
            }
            else
            {
                // Any non-null number is taken as given, with no range check; 0 and negative
                // values are accepted.
                this.TimeElapsed = timeElapsed;
            }
        }
        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="Value", EmitDefaultValue=false)]
        public GetAccessRightDetailsOutputValue Value { get; set; }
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
            sb.Append("class GetAccessRightDetailsOutput {\n");
            // Value is appended through its own ToString, so the nested output is multi-line and
            // not indented.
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
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as GetAccessRightDetailsOutput);
        }

        /// <summary>
        /// Returns true if GetAccessRightDetailsOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of GetAccessRightDetailsOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(GetAccessRightDetailsOutput input)
        {
            if (input == null)
                return false;

            // Value is compared with GetAccessRightDetailsOutputValue.Equals, which checks the
            // detail and the child rights in order.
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
                // This uses the nested value's hash, which is based on the child list's reference
                // rather than its contents.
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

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
    /// Request body holding the number of days for the safety-check notice.
    /// </summary>
    [DataContract]
    public class SetSafetyCheckNotificationInDays :  IEquatable<SetSafetyCheckNotificationInDays>, IValidatableObject
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="SetSafetyCheckNotificationInDays" /> class.
        /// </summary>
        /// <param name="value">value (default to 44).</param>
        public SetSafetyCheckNotificationInDays(int? value = 44)
        {
            // The default of 44 applies only when the argument is left out. Passing null
            // explicitly still throws, and no range is enforced, so zero or a negative count is
            // accepted.
            if (!value.HasValue)
            {
                throw new InvalidDataException("value is a required property for SetSafetyCheckNotificationInDays and cannot be null");
            }
            else
            {
                // The setter has no check, so Value can later be set back to null without error.
                this.Value = value;
            }
        }
        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="Value", EmitDefaultValue=false)]
        public int? Value { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class SetSafetyCheckNotificationInDays {\n");
            sb.Append("  Value: ").Append(Value).Append("\n");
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
            return this.Equals(input as SetSafetyCheckNotificationInDays);
        }

        /// <summary>
        /// Returns true if SetSafetyCheckNotificationInDays instances are equal
        /// </summary>
        /// <param name="input">Instance of SetSafetyCheckNotificationInDays to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SetSafetyCheckNotificationInDays input)
        {
            if (input == null)
                return false;

            // Two nulls count as equal, which can only happen after the property is changed
            // following construction.
            return 
                (
                    this.Value == input.Value ||
                    (this.Value != null &&
                    this.Value.Equals(input.Value))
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
                // For a Value of 1 this gives 41 * 59 + 1 = 2420.
                int hashCode = 41;
                if (this.Value != null)
                    hashCode = hashCode * 59 + this.Value.GetHashCode();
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
            // No range or other rule is applied to Value.
            yield break;
        }
    }
}

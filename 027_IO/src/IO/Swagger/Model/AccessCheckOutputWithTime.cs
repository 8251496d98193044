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

namespace IO.Swagger.Model
{
    /// <summary>
    /// This class wraps a batch of access check results together with the duration of the call.
    /// </summary>
    [DataContract]
    public class AccessCheckOutputWithTime :  IEquatable<AccessCheckOutputWithTime>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccessCheckOutputWithTime" /> class.
        /// </summary>
        /// <param name="value">value (required).</param>
        /// <param name="timeElapsed">Time elapsed in ms (required).</param>
        public AccessCheckOutputWithTime(List<AccessCheckOutput> value = null, int? timeElapsed = null)
        {
            // to ensure "value" is required (not null)
            if (value == null)
            {
                // A null list is rejected, but an empty list is accepted. Because the parameter
                // defaults to null, this argument must always be passed.
                throw new InvalidDataException("value is a required property for AccessCheckOutputWithTime and cannot be null");
            }
            else
            {
                // The caller's list instance is stored, so later changes to it show through Value.
                this.Value = value;
            }
            // to ensure "timeElapsed" is required (not null)
            if (timeElapsed == null)
            {
                // The argument must be passed even though it has a null default. Zero and negative
                // values are not rejected.
                throw new InvalidDataException("timeElapsed is a required property for AccessCheckOutputWithTime and cannot be null");
            }
            else
            {
                // The value is in milliseconds, as stored. Zero is never emitted when serialized,
                // because EmitDefaultValue = false skips a null value, and Json.NET also treats 0
                // as the default for this int? member.
                this.TimeElapsed = timeElapsed;
            }
        }
        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name = "Value", EmitDefaultValue = false)]
        public List<AccessCheckOutput> Value { get; set; }
        /// <summary>
        /// Time elapsed in ms
        /// </summary>
        /// <value>Time elapsed in ms</value>
        [DataMember(Name = "TimeElapsed", EmitDefaultValue = false)]
        public int? TimeElapsed { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AccessCheckOutputWithTime {\n");
            // Appending the list prints its type name, not its items.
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
            return this.Equals(input as AccessCheckOutputWithTime);
        }

        /// <summary>
        /// Returns true if AccessCheckOutputWithTime instances are equal
        /// </summary>
        /// <param name="input">Instance of AccessCheckOutputWithTime to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccessCheckOutputWithTime input)
        {
            if (input == null)
                return false;

            // The results compare element by element, in order, using AccessCheckOutput.Equals. A
            // null list never equals an empty one.
            return 
                (
                    this.Value == input.Value ||
                    this.Value != null &&
                    input.Value != null &&
                    this.Value.SequenceEqual(input.Value)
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
            // Overflow wraps here instead of throwing.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // With a non-null Value, the value after this step is 41*59 + h = 2419 + h, where
                // h is a hash combined from the list's items in order.
                if (this.Value != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Value);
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
            // Validation always yields no errors. Null checks happen only in the constructor.
            yield break;
        }
    }
}

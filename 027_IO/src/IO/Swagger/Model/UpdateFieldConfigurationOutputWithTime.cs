using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using OpenAPIDateConverter = IO.Swagger.Client.OpenAPIDateConverter;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// UpdateFieldConfigurationOutputWithTime
    /// </summary>
  [DataContract]
    public class UpdateFieldConfigurationOutputWithTime :  IEquatable<UpdateFieldConfigurationOutputWithTime>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateFieldConfigurationOutputWithTime" /> class.
        /// </summary>
        /// <param name="value">Value (required).</param>
        /// <param name="timeElapsed">TimeElapsed (required).</param>
        public UpdateFieldConfigurationOutputWithTime(UpdateFieldConfigurationOutput value = null, int? timeElapsed = null)
        {
            // to ensure "value" is required (not null)
            if (value == null)
            {
                // The constructor is the only place this rule is enforced. The property setters
                // accept null later, so the object can still end up without a Value.
                throw new InvalidDataException("value is a required property for UpdateFieldConfigurationOutputWithTime and cannot be null");
            }
            else
            {
                // The reference is stored as given, so callers that hold the same
                // UpdateFieldConfigurationOutput instance see any changes made through this
                // object.
                this.Value = value;
            }
            // to ensure "timeElapsed" is required (not null)
            if (timeElapsed == null)
            {
                // TimeElapsed is nullable only to match the optional-argument pattern. A null here
                // is rejected even though 0 is accepted.
                throw new InvalidDataException("timeElapsed is a required property for UpdateFieldConfigurationOutputWithTime and cannot be null");
            }
            else
            {
                this.TimeElapsed = timeElapsed;
            }
        }
        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="Value", EmitDefaultValue=false)]
        public UpdateFieldConfigurationOutput Value { get; set; }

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
            // Null properties append nothing, so a missing value shows as an empty text after its
            // label.
            var sb = new StringBuilder();
            sb.Append("class UpdateFieldConfigurationOutputWithTime {\n");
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
            // EmitDefaultValue=false on both members leaves null properties out of the JSON
            // entirely rather than writing them as null.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not an UpdateFieldConfigurationOutputWithTime, including null,
            // becomes null here and so compares unequal.
            return this.Equals(input as UpdateFieldConfigurationOutputWithTime);
        }

        /// <summary>
        /// Returns true if UpdateFieldConfigurationOutputWithTime instances are equal
        /// </summary>
        /// <param name="input">Instance of UpdateFieldConfigurationOutputWithTime to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(UpdateFieldConfigurationOutputWithTime input)
        {
            if (input == null)
                return false;

            // Two nulls compare equal through ==. A non-null Value defers to
            // UpdateFieldConfigurationOutput.Equals, so deep equality depends on that type.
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
            // Seed 41 and multiplier 59 mix each non-null field in order, and overflow wraps
            // silently. With both fields null the result is 41. The hash follows the mutable
            // properties, so changing one after storing the object in a hashed collection makes it
            // unfindable.
            int hashCode = 41;
            if (this.Value != null)
                hashCode = hashCode * 59 + this.Value.GetHashCode();
            if (this.TimeElapsed != null)
                hashCode = hashCode * 59 + this.TimeElapsed.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked, so DataAnnotations validation always reports this object as
            // valid, even with null properties.
            yield break;
        }
    }
}

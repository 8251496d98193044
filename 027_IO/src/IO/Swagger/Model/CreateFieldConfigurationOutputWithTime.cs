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
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Result of «CreateFieldConfigurationOut» plus time elapsed for internal memory access, in ms.
    /// </summary>
    [DataContract]
    public class CreateFieldConfigurationOutputWithTime :  IEquatable<CreateFieldConfigurationOutputWithTime>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateFieldConfigurationOutputWithTime" /> class.
        /// </summary>
        /// <param name="value">value.</param>
        /// <param name="timeElapsed">Time elapsed for internal memory access, in ms. [required].</param>
        public CreateFieldConfigurationOutputWithTime(CreateFieldConfigurationOutput value = default(CreateFieldConfigurationOutput), int? timeElapsed = default(int?))
        {
            // to ensure "value" is required (not null)
            if (value == null)
            {
                // Every constructor argument defaults to null, so a call with no arguments always
                // lands here. The class has no parameterless constructor, so any code that builds
                // an instance must supply a non-null value.
                throw new InvalidDataException("value is a required property for CreateFieldConfigurationOutputWithTime and cannot be null");
            }
            else
            {
                this.Value = value;
            }
            // to ensure "timeElapsed" is required (not null)
            if (timeElapsed == null)
            {
                // TimeElapsed is checked only after Value. When both are missing, the exception
                // names Value.
                throw new InvalidDataException("timeElapsed is a required property for CreateFieldConfigurationOutputWithTime and cannot be null");
            }
            else
            {
                // The properties have public setters, so null can be assigned after construction.
                // The checks above only hold at creation time.
                this.TimeElapsed = timeElapsed;
            }
        }
        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="Value", EmitDefaultValue=false)]
        public CreateFieldConfigurationOutput Value { get; set; }

        /// <summary>
        /// Time elapsed for internal memory access, in ms.
        /// </summary>
        /// <value>Time elapsed for internal memory access, in ms.</value>
        [DataMember(Name="TimeElapsed", EmitDefaultValue=false)]
        public int? TimeElapsed { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class CreateFieldConfigurationOutputWithTime {\n");
            // StringBuilder.Append with a null object appends nothing, so a null Value prints as
            // an empty field rather than "null". Value's own ToString supplies the nested text.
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
            // The DataMember names and EmitDefaultValue=false drive this output. A null property
            // is left out of the JSON entirely. A TimeElapsed of 0 is still written, because the
            // default of int? is null, not 0.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // "as" turns any object of another type into null, and the typed overload returns
            // false for null. Objects of different types therefore never compare equal.
            return this.Equals(input as CreateFieldConfigurationOutputWithTime);
        }

        /// <summary>
        /// Returns true if CreateFieldConfigurationOutputWithTime instances are equal
        /// </summary>
        /// <param name="input">Instance of CreateFieldConfigurationOutputWithTime to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CreateFieldConfigurationOutputWithTime input)
        {
            if (input == null)
                return false;

            // The == test makes two nulls equal and short-circuits identical references. For the
            // nested Value the rest depends on CreateFieldConfigurationOutput.Equals; for int?, ==
            // already compares by value.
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
            // 41 seeds the hash and each non-null field multiplies by 59 and adds its hash. The
            // arithmetic wraps on overflow in the default unchecked context. With both fields null
            // the result is 41. With only TimeElapsed = 5 it is 41*59 + 5.GetHashCode() = 2424.
            int hashCode = 41;
                    // Null fields are skipped rather than hashed as zero. This stays consistent
                    // with Equals, which treats two nulls as equal.
                    if (this.Value != null)
                    hashCode = hashCode * 59 + this.Value.GetHashCode();
                if (this.TimeElapsed != null)
                    hashCode = hashCode * 59 + this.TimeElapsed.GetHashCode();
                // The hash reads mutable properties. Changing a field while the instance sits in a
                // hash-based collection leaves it under the wrong bucket.
                return hashCode;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No property rules are reported. The required checks exist only in the constructor,
            // so DataAnnotations validation of an instance whose fields were later set to null
            // still passes.
            yield break;
        }
    }

}

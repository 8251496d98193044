using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// HierarchyIdOutputWithTime
    /// </summary>
    [DataContract]
    public class HierarchyIdOutputWithTime : IEquatable<HierarchyIdOutputWithTime>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HierarchyIdOutputWithTime" /> class.
        /// </summary>
        public HierarchyIdOutputWithTime(HierarchyIdOutputWithTimeValue value = default(HierarchyIdOutputWithTimeValue), int? timeElapsed = default(int?))
        {
            // to ensure "value" is required (not null)
            if (value == null) {
                // Construction fails at once when value is null, so an instance built through this
                // constructor always starts with a Value. The exception is InvalidDataException
                // rather than an argument exception.
                throw new System.IO.InvalidDataException("value is a required property for HierarchyIdOutputWithTime and cannot be null");
            }
            else
            {
                // The reference is stored as passed. Later changes to that
                // HierarchyIdOutputWithTimeValue object show through this wrapper.
                this.Value = value;
            }
            // to ensure "timeElapsed" is required (not null)
            if (timeElapsed == null) {
                // timeElapsed is also required. A null fails construction even when value was
                // valid, because value is checked first and this check runs only after it.
                throw new System.IO.InvalidDataException("timeElapsed is a required property for HierarchyIdOutputWithTime and cannot be null");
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
        public HierarchyIdOutputWithTimeValue Value { get; set; }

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
            sb.Append("class HierarchyIdOutputWithTime {\n");
            // Value prints through its own ToString, so its multi-line block is nested inside this
            // one.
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
            // Both members are emitted under their DataMember names. Value is serialised as a
            // nested object.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as HierarchyIdOutputWithTime);
        }

        /// <summary>
        /// Returns true if HierarchyIdOutputWithTime instances are equal
        /// </summary>
        /// <param name="input">Instance of HierarchyIdOutputWithTime to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(HierarchyIdOutputWithTime input)
        {
            if (input == null)
                return false;

            // Value is compared through HierarchyIdOutputWithTimeValue.Equals, so two wrappers
            // holding distinct but equal inner objects are equal. TimeElapsed compares by number.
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
            // With the same 41 and 59 scheme, an inner hash of h and an elapsed time of t give (41
            // * 59 + h) * 59 + t.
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
            // Nothing is checked here. The required-field rules live only in the constructor.
            yield break;
        }
    }
}

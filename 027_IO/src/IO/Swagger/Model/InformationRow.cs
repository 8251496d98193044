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
    /// InformationRow
    /// </summary>
    [DataContract]
    public class InformationRow : IEquatable<InformationRow>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InformationRow" /> class.
        /// </summary>
        public InformationRow(string label = default(string), string value = default(string), ValueTypeEnum valueType = default(ValueTypeEnum), ValueStateEnum valueState = default(ValueStateEnum))
        {
            // Label and Value may be null. The two enum members default to their zero value when
            // omitted.
            Label = label;
            Value = value;
            ValueType = valueType;
            ValueState = valueState;
        }

        /// <summary>
        /// Gets or Sets Label
        /// </summary>
        [DataMember(Name="Label", EmitDefaultValue=false)]
        public string Label { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="Value", EmitDefaultValue=false)]
        public string Value { get; set; }

        /// <summary>
        /// Gets or Sets ValueType
        /// </summary>
        [DataMember(Name="ValueType", EmitDefaultValue=false)]
        public ValueTypeEnum ValueType { get; set; }

        /// <summary>
        /// Gets or Sets ValueState
        /// </summary>
        [DataMember(Name="ValueState", EmitDefaultValue=false)]
        public ValueStateEnum ValueState { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class InformationRow {\n");
            sb.Append("  Label: ").Append(Label).Append("\n");
            sb.Append("  Value: ").Append(Value).Append("\n");
            // Enums print by member name, or by number when a value matches no member.
            sb.Append("  ValueType: ").Append(ValueType).Append("\n");
            sb.Append("  ValueState: ").Append(ValueState).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The JSON property names come from the DataMember names. Because EmitDefaultValue is
            // false, a ValueType or ValueState holding the enum's zero value is omitted from the
            // output, just like a null Label or Value.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as InformationRow);
        }

        /// <summary>
        /// Returns true if InformationRow instances are equal
        /// </summary>
        /// <param name="input">Instance of InformationRow to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(InformationRow input)
        {
            if (input == null)
                return false;

            // The enum clauses need no null guard because enums cannot be null. The == test alone
            // already decides them, and Equals repeats the same comparison.
            return 
                (
                    this.Label == input.Label ||
                    (this.Label != null &&
                    this.Label.Equals(input.Label))
                ) && 
                (
                    this.Value == input.Value ||
                    (this.Value != null &&
                    this.Value.Equals(input.Value))
                ) && 
                (
                    this.ValueType == input.ValueType ||
                    this.ValueType.Equals(input.ValueType)
                ) && 
                (
                    this.ValueState == input.ValueState ||
                    this.ValueState.Equals(input.ValueState)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hashCode = 41;
                if (this.Label != null)
                    hashCode = hashCode * 59 + this.Label.GetHashCode();
                if (this.Value != null)
                    hashCode = hashCode * 59 + this.Value.GetHashCode();
                // Enum members are always mixed into the hash, even at their zero value, unlike
                // the nullable strings above.
                hashCode = hashCode * 59 + this.ValueType.GetHashCode();
                hashCode = hashCode * 59 + this.ValueState.GetHashCode();
                return hashCode;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No validation is performed, so every row passes.
            yield break;
        }
    }
}

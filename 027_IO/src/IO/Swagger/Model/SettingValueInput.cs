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
    /// Request body carrying a single setting value as text.
    /// </summary>
    [DataContract]
    public class SettingValueInput :  IEquatable<SettingValueInput>, IValidatableObject
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingValueInput" /> class.
        /// </summary>
        /// <param name="value">value (required).</param>
        public SettingValueInput(string value = null)
        {
            // Only null is rejected. An empty or whitespace-only string passes and is sent as
            // given.
            if (value == null)
            {
                throw new InvalidDataException("value is a required property for SettingValueInput and cannot be null");
            }
            else
            {
                this.Value = value;
            }
        }
        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="Value", EmitDefaultValue=false)]
        public string Value { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class SettingValueInput {\n");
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
            // Because of EmitDefaultValue=false, a Value set to null after construction is left
            // out of the JSON entirely instead of being sent as null.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as SettingValueInput);
        }

        /// <summary>
        /// Returns true if SettingValueInput instances are equal
        /// </summary>
        /// <param name="input">Instance of SettingValueInput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SettingValueInput input)
        {
            if (input == null)
                return false;

            // The comparison is case-sensitive and ordinal, so values differing only in case are
            // not equal.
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
                // A null Value leaves the hash at 41.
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
            // No rules are checked beyond the constructor's null check.
            yield break;
        }
    }
}

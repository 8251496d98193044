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
    /// Response holding the badge-type sort order list together with the time the server reported.
    /// </summary>
    [DataContract]
    public class SortOrderOutput :  IEquatable<SortOrderOutput>, IValidatableObject
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="SortOrderOutput" /> class.
        /// </summary>
        /// <param name="value">value (required).</param>
        /// <param name="timeElapsed">timeElapsed.</param>
        public SortOrderOutput(List<MediaDefinitionSortOrderOutput> value = null, int? timeElapsed = default)
        {
            // An empty list is accepted; only null is rejected. The list reference itself is
            // stored, so later changes made by the caller show up in this object.
            if (value == null)
            {
                throw new InvalidDataException("value is a required property for SortOrderOutput and cannot be null");
            }
            else
            {
                this.Value = value;
            }

            // TimeElapsed is optional. When it is null, the JSON leaves it out.
            this.TimeElapsed = timeElapsed;
        }
        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="Value", EmitDefaultValue=false)]
        public List<MediaDefinitionSortOrderOutput> Value { get; set; }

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
            sb.Append("class SortOrderOutput {\n");
            // A list does not print its items here, only its type name, so two different lists
            // look the same in this text.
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
            return this.Equals(input as SortOrderOutput);
        }

        /// <summary>
        /// Returns true if SortOrderOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of SortOrderOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SortOrderOutput input)
        {
            if (input == null)
                return false;

            // The lists are compared item by item in order, so the same items in a different order
            // are not equal. Each item is compared through its own Equals.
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
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // The list's hash is built from its items in order, so two lists with equal items
                // hash alike, as Equals compares them.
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
            yield break;
        }
    }
}

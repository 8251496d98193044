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

namespace IO.Swagger.Model {
    /// <summary>
    /// Node value and time taken for the command to timeout if the node does not reply. This is present for commands that require an acknowledge.
    /// </summary>
    [DataContract]
    public class Node :  IEquatable<Node>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Node" /> class.
        /// </summary>
        /// <param name="value">value.</param>
        /// <param name="timeElapsed">timeElapsed.</param>
        public Node(NodeValue value = null, int? timeElapsed = default(int?))
        {
            // to ensure "value" is required (not null)
            if (value == null)
            {
                // Value is required. A Node built through this constructor always has a Value,
                // although the setter can still assign null.
                throw new InvalidDataException("value is a required property for Node and cannot be null");
            }
            else
            {
                this.Value = value;
            }
            // A null TimeElapsed is left out of the JSON.
            this.TimeElapsed = timeElapsed;
        }
        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="Value", EmitDefaultValue=false)]
        public NodeValue Value { get; set; }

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
            sb.Append("class Node {\n");
            // This uses NodeValue's own ToString, so the nested block is printed inline.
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
            // The nested NodeValue is serialized as a JSON object under "Value".
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as Node);
        }

        /// <summary>
        /// Returns true if Node instances are equal
        /// </summary>
        /// <param name="input">Instance of Node to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Node input)
        {
            if (input == null)
                return false;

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
                // The nested value contributes through NodeValue.GetHashCode. A null TimeElapsed
                // adds nothing.
                int hashCode = 41;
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

        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            yield break;
        }
   
    }
}

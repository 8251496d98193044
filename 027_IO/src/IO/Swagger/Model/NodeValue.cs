using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model {
    /// <summary>
    /// Nodes read and their respective values. This is present for commands that return information to the Symelor unit.
    /// </summary>
    [DataContract]
    public class NodeValue :  IEquatable<NodeValue>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeValue" /> class.
        /// </summary>
        /// <param name="nodes">nodes.</param>
        public NodeValue(List<NodeValueNodes> nodes = default(List<NodeValueNodes>))
        {
            // The list is stored as given, and a null list stays null. Null is omitted from the
            // JSON, while an empty list is written as [].
            this.Nodes = nodes;
        }
        
        /// <summary>
        /// Gets or Sets Nodes
        /// </summary>
        [DataMember(Name="Nodes", EmitDefaultValue=false)]
        public List<NodeValueNodes> Nodes { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class NodeValue {\n");
            // List<T>.ToString does not list the elements, so this prints the list's type name.
            sb.Append("  Nodes: ").Append(Nodes).Append("\n");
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
            return this.Equals(input as NodeValue);
        }

        /// <summary>
        /// Returns true if NodeValue instances are equal
        /// </summary>
        /// <param name="input">Instance of NodeValue to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(NodeValue input)
        {
            if (input == null)
                return false;

            // Lists are equal when both are null or hold equal items in the same order. One null
            // list and one empty list are not equal.
            return 
                (
                    this.Nodes == input.Nodes ||
                    this.Nodes != null &&
                    input.Nodes != null &&
                    this.Nodes.SequenceEqual(input.Nodes)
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
                // This uses a hash of the list's elements in order.
                if (this.Nodes != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Nodes);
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
            // Nothing is validated, including the nested nodes.
            yield break;
        }
   
    }
}

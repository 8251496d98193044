using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines UpdateViewInput
    /// </summary>
    [DataContract]
    public class UpdateViewInput : IEquatable<UpdateViewInput>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateViewInput" /> class.
        /// </summary>
        /// <param name="resources">resources.</param>
        public UpdateViewInput(List<CreateViewResource> resources = null)
        {
            // The list is kept by reference, and null is accepted. With EmitDefaultValue=false, a
            // null list leaves "Resources" out of the JSON entirely, which differs from sending an
            // empty array.
            this.Resources = resources;
        }

        /// <summary>
        /// Gets or Sets Resources
        /// </summary>
        [DataMember(Name="Resources", EmitDefaultValue=false)]
        public List<CreateViewResource> Resources { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class UpdateViewInput {\n");
            // A List<T> prints its type name here, not its elements.
            sb.Append("  Resources: ").Append(Resources).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Indented output. A null Resources is omitted rather than written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as UpdateViewInput);
        }

        /// <summary>
        /// Returns true if UpdateViewInput instances are equal
        /// </summary>
        /// <param name="input">Instance of UpdateViewInput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(UpdateViewInput input)
        {
            if (input == null)
                return false;

            // Equal when both lists are the same reference (including both null), or both non-null
            // with equal elements in the same order. A null list and an empty list are not equal.
            return 
                (
                    this.Resources == input.Resources ||
                    this.Resources != null &&
                    input.Resources != null &&
                    this.Resources.SequenceEqual(input.Resources)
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
                // The hash combines the elements' hash codes in order, matching the SequenceEqual
                // comparison in Equals. A null list leaves the seed at 41.
                if (this.Resources != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Resources);
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            // No rules are checked, so any instance, including one with null Resources, validates.
            yield break;
        }
    }
}

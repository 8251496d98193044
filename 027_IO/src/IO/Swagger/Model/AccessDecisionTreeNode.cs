using System;
using System.Linq;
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
    /// This type declares no data members, so nothing of it is written when it is serialized.
    /// </summary>
    [DataContract]
    public class AccessDecisionTreeNode :  IEquatable<AccessDecisionTreeNode>, IValidatableObject
    {
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // With no fields to print, the output is always the two fixed lines.
            var sb = new StringBuilder();
            sb.Append("class AccessDecisionTreeNode {\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // With no DataMember properties, this produces an empty JSON object.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AccessDecisionTreeNode);
        }

        /// <summary>
        /// Returns true if AccessDecisionTreeNode instances are equal
        /// </summary>
        /// <param name="input">Instance of AccessDecisionTreeNode to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccessDecisionTreeNode input)
        {
            if (input == null)
                return false;

            // No field is compared here, so the result is always false, even when the input is
            // this same instance.
            return 
                false
                ;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // With no fields to hash, every instance returns 41.
                int hashCode = 41;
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
            // There is nothing to validate, so no results are yielded.
            yield break;
        }
    }
}

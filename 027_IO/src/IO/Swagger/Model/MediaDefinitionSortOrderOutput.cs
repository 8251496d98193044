using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// Media definition entry used for sort order. It has no property defaults: every argument left
    /// out stays null, and a null member is left out of the serialized JSON.
    /// </summary>
    [DataContract]
    public class MediaDefinitionSortOrderOutput : IEquatable<MediaDefinitionSortOrderOutput>, IValidatableObject
    {
        /// <summary>
        /// The id here is a decimal, unlike the int id of MediaDefinitionOutput. The list argument
        /// is stored by reference, not copied.
        /// </summary>
        public MediaDefinitionSortOrderOutput(decimal? mediaDefinitionId = null, string name = null, List<MediaApplicationDefinitionSortOrderOutput> mediaApplicationDefinitionOutputs = null)
        {
            this.MediaDefinitionId = mediaDefinitionId;
            this.Name = name;
            this.MediaApplicationDefinitionOutputs = mediaApplicationDefinitionOutputs;
        }
        
        /// <summary>
        /// Gets or Sets MediaDefinitionId
        /// </summary>
        [DataMember(Name="MediaDefinitionId", EmitDefaultValue=false)]
        public decimal? MediaDefinitionId { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="Name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets MediaApplicationDefinitionOutputs
        /// </summary>
        [DataMember(Name="MediaApplicationDefinitionOutputs", EmitDefaultValue=false)]
        public List<MediaApplicationDefinitionSortOrderOutput> MediaApplicationDefinitionOutputs { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class MediaDefinitionSortOrderOutput {\n");
            sb.Append("  MediaDefinitionId: ").Append(MediaDefinitionId).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            // The list is printed through its own ToString, which gives the type name rather than
            // the items.
            sb.Append("  MediaApplicationDefinitionOutputs: ").Append(MediaApplicationDefinitionOutputs).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Indented JSON from Newtonsoft.Json, using the DataMember names.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A non-matching type or null is cast to null and so compares unequal.
            return this.Equals(input as MediaDefinitionSortOrderOutput);
        }

        /// <summary>
        /// Returns true if MediaDefinitionSortOrderOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of MediaDefinitionSortOrderOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MediaDefinitionSortOrderOutput input)
        {
            if (input == null)
                return false;

            // Fields match when both are null or the values are equal. The lists must contain
            // equal elements in the same order, and a null list never equals an empty one.
            return 
                (
                    this.MediaDefinitionId == input.MediaDefinitionId ||
                    (this.MediaDefinitionId != null &&
                    this.MediaDefinitionId.Equals(input.MediaDefinitionId))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                ) && 
                (
                    this.MediaApplicationDefinitionOutputs == input.MediaApplicationDefinitionOutputs ||
                    this.MediaApplicationDefinitionOutputs != null &&
                    input.MediaApplicationDefinitionOutputs != null &&
                    this.MediaApplicationDefinitionOutputs.SequenceEqual(input.MediaApplicationDefinitionOutputs)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The multiplication wraps on overflow rather than throwing.
            unchecked // Overflow is fine, just wrap
            {
                // Same scheme as MediaDefinitionOutput: seed 41, then hash * 59 + fieldHash for
                // each non-null field, in declaration order.
                int hashCode = 41;
                if (this.MediaDefinitionId != null)
                    hashCode = hashCode * 59 + this.MediaDefinitionId.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.MediaApplicationDefinitionOutputs != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.MediaApplicationDefinitionOutputs);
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
            // Yields nothing, so this object always passes validation.
            yield break;
        }
    }

}

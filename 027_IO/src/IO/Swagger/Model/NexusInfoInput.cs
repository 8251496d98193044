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
    /// Contains badge name and layout to be encoded.
    /// </summary>
    [DataContract]
    public class NexusInfoInput :  IEquatable<NexusInfoInput>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NexusInfoInput" /> class.
        /// </summary>
        /// <param name="badgeName">badgeName (default to &quot;Badge01&quot;).</param>
        /// <param name="layout">layout (default to &quot;Demo&quot;).</param>
        /// <param name="isEncoding">isEncoding (default to false).</param>
        public NexusInfoInput(string badgeName = "Badge01", string layout = "Demo", bool? isEncoding = false)
        {
            // to ensure "badgeName" is required (not null)
            if (badgeName == null)
            {
                // Unlike the output models, a null here throws instead of being replaced by a
                // default. Omitting the argument still gives the non-null default.
                // InvalidDataException comes from System.IO.
                throw new InvalidDataException("badgeName is a required property for NexusInfoInput and cannot be null");
            }
            else
            {
                this.BadgeName = badgeName;
            }
            // to ensure "layout" is required (not null)
            if (layout == null)
            {
                throw new InvalidDataException("layout is a required property for NexusInfoInput and cannot be null");
            }
            else
            {
                this.Layout = layout;
            }
            // to ensure "isEncoding" is required (not null)
            if (isEncoding == null)
            {
                // Only a null IsEncoding is rejected. An explicit false is accepted and, being
                // non-null, is written to the JSON.
                throw new InvalidDataException("isEncoding is a required property for NexusInfoInput and cannot be null");
            }
            else
            {
                this.IsEncoding = isEncoding;
            }
        }
        
        /// <summary>
        /// Gets or Sets BadgeName
        /// </summary>
        [DataMember(Name="BadgeName", EmitDefaultValue=false)]
        public string BadgeName { get; set; }

        /// <summary>
        /// Gets or Sets Layout
        /// </summary>
        [DataMember(Name="Layout", EmitDefaultValue=false)]
        public string Layout { get; set; }

        /// <summary>
        /// Gets or Sets IsEncoding
        /// </summary>
        [DataMember(Name="IsEncoding", EmitDefaultValue=false)]
        public bool? IsEncoding { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class NexusInfoInput {\n");
            // These fields are guaranteed non-null at construction, but the setters can null them
            // later, so output may show empty values.
            sb.Append("  BadgeName: ").Append(BadgeName).Append("\n");
            sb.Append("  Layout: ").Append(Layout).Append("\n");
            sb.Append("  IsEncoding: ").Append(IsEncoding).Append("\n");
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
            return this.Equals(input as NexusInfoInput);
        }

        /// <summary>
        /// Returns true if NexusInfoInput instances are equal
        /// </summary>
        /// <param name="input">Instance of NexusInfoInput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(NexusInfoInput input)
        {
            if (input == null)
                return false;

            // Ordinal string comparison: names differing only in case are different.
            return 
                (
                    this.BadgeName == input.BadgeName ||
                    (this.BadgeName != null &&
                    this.BadgeName.Equals(input.BadgeName))
                ) && 
                (
                    this.Layout == input.Layout ||
                    (this.Layout != null &&
                    this.Layout.Equals(input.Layout))
                ) && 
                (
                    this.IsEncoding == input.IsEncoding ||
                    (this.IsEncoding != null &&
                    this.IsEncoding.Equals(input.IsEncoding))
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
                // Overflow wraps. Null fields, possible only after construction, contribute
                // nothing.
                int hashCode = 41;
                if (this.BadgeName != null)
                    hashCode = hashCode * 59 + this.BadgeName.GetHashCode();
                if (this.Layout != null)
                    hashCode = hashCode * 59 + this.Layout.GetHashCode();
                if (this.IsEncoding != null)
                    hashCode = hashCode * 59 + this.IsEncoding.GetHashCode();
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
            // The only checks are the constructor's null checks; this validation adds none.
            yield break;
        }
   
    }
}

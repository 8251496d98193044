using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Input for updating a visitor company departement
    /// </summary>
    [DataContract]
    public class UpdateVisitorCompanyDepartementInput : IEquatable<UpdateVisitorCompanyDepartementInput>, IValidatableObject
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateVisitorCompanyDepartementInput" /> class.
        /// </summary>
        /// <param name="departementId">Technical id of the departement..</param>
        /// <param name="name">Specify a name for the departement..</param>
        public UpdateVisitorCompanyDepartementInput(string departementId = "Departement01", string name = "Departement01")
        {
            // to ensure "departementId" is required (not null)
            if (departementId == null)
            {
                // Unlike UpdateVisitInput, a null id falls back to the literal "Departement01"
                // rather than to "". So both leaving the argument out and passing null yield this
                // value, and the request targets that id.
                this.DepartementId = "Departement01";
            }
            else
            {
                // Any non-null value is kept as given, including "", which is still serialized
                // because only null is dropped.
                this.DepartementId = departementId;
            }

            // to ensure "name" is required (not null)
            if (name == null)
            {
                // Name uses the same "Departement01" fallback, so a call with no arguments renames
                // department "Departement01" to "Departement01".
                this.Name = "Departement01";
            }
            else
            {
                this.Name = name;
            }
        }
        
        /// <summary>
        /// Technical id of the departement.
        /// </summary>
        /// <value>Technical id of the departement.</value>
        [DataMember(Name="DepartementId", EmitDefaultValue=false)]
        public string DepartementId { get; set; }

        /// <summary>
        /// Specify a name for the departement.
        /// </summary>
        /// <value>Specify a name for the departement.</value>
        [DataMember(Name="Name", EmitDefaultValue=false)]
        public string Name { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // A null field prints as an empty value after its label.
            var sb = new StringBuilder();
            sb.Append("class UpdateVisitorCompanyDepartementInput {\n");
            sb.Append("  DepartementId: ").Append(DepartementId).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // With EmitDefaultValue=false, a property set to null after construction is omitted
            // from the JSON, while "" is written.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as UpdateVisitorCompanyDepartementInput);
        }

        /// <summary>
        /// Returns true if UpdateVisitorCompanyDepartementInput instances are equal
        /// </summary>
        /// <param name="input">Instance of UpdateVisitorCompanyDepartementInput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(UpdateVisitorCompanyDepartementInput input)
        {
            if (input == null)
                return false;

            // Both fields are compared ordinally and case-sensitively. Two nulls count as equal.
            // Keep this in step with GetHashCode.
            return 
                (
                    this.DepartementId == input.DepartementId ||
                    (this.DepartementId != null &&
                    this.DepartementId.Equals(input.DepartementId))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Multiplying by 59 may overflow. Wrapping is intended, and the checked alternative
            // would throw.
            unchecked // Overflow is fine, just wrap
            {
                // Same scheme as above: 41, then hash * 59 + field hash for each non-null field.
                // For example, with field hashes 1 and 2: (41 * 59 + 1) * 59 + 2 = 2420 * 59 + 2 =
                // 142782.
                int hashCode = 41;
                if (this.DepartementId != null)
                    hashCode = hashCode * 59 + this.DepartementId.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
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
            // No rules are checked, so any DepartementId or Name, including "", passes validation.
            yield break;
        }
    }
}

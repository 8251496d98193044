using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Holds Security-related data associated with a Person.
    /// </summary>
    [DataContract]
    public class PersonSecurityDataInput :  IEquatable<PersonSecurityDataInput>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="PersonSecurityDataInput" /> class.
        /// </summary>
        /// <param name="workingPermitEndDate">Expiration date of the person&#x27;s work permit.</param>
        public PersonSecurityDataInput(DateTime? workingPermitEndDate = default(DateTime?))
        {
            // Null is kept as null, and the JSON output then leaves the field out entirely because
            // EmitDefaultValue is false.
            this.WorkingPermitEndDate = workingPermitEndDate;
        }
        
        /// <summary>
        /// Expiration date of the person&#x27;s work permit.
        /// </summary>
        /// <value>Expiration date of the person&#x27;s work permit.</value>
        [DataMember(Name="WorkingPermitEndDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(SwaggerDateConverter))]
        public DateTime? WorkingPermitEndDate { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PersonSecurityDataInput {\n");
            // The DateTime is formatted with the current culture's settings, so this text differs
            // between machines and is meant only for reading, not for parsing.
            sb.Append("  WorkingPermitEndDate: ").Append(WorkingPermitEndDate).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The date is written through SwaggerDateConverter, so its JSON form follows that
            // converter rather than the default Newtonsoft.Json date format.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as PersonSecurityDataInput);
        }

        /// <summary>
        /// Returns true if PersonSecurityDataInput instances are equal
        /// </summary>
        /// <param name="input">Instance of PersonSecurityDataInput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PersonSecurityDataInput input)
        {
            if (input == null)
                return false;

            // DateTime equality compares ticks only and ignores Kind. A UTC value and a local
            // value with the same ticks count as equal even though they denote different moments.
            return 
                (
                    this.WorkingPermitEndDate == input.WorkingPermitEndDate ||
                    (this.WorkingPermitEndDate != null &&
                    this.WorkingPermitEndDate.Equals(input.WorkingPermitEndDate))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Starting from 41, a set date contributes 41 * 59 plus the date's own hash. A null
            // date leaves the result at 41.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.WorkingPermitEndDate != null)
                    hashCode = hashCode * 59 + this.WorkingPermitEndDate.GetHashCode();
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
            // No rules are enforced, so any date, including one in the past, passes validation.
            yield break;
        }
    }

}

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
    /// Contains security related data for a Person 
    /// </summary>
    [DataContract]
    public class PersonSecurityDataOutput :  IEquatable<PersonSecurityDataOutput>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="PersonSecurityDataOutput" /> class.
        /// </summary>
        /// <param name="personIdInternal">Internal id of the person.</param>
        /// <param name="safetyCheckExpirationDate">Expiration date of the safety check.</param>
        /// <param name="isSafetyCheckExpired">Tells whether or not the safety check has expired.</param>
        /// <param name="workingPermitEndDate">Expiration date of the person&#x27;s work permit.</param>
        public PersonSecurityDataOutput(int? personIdInternal = 1, DateTime? safetyCheckExpirationDate = default(DateTime?), bool? isSafetyCheckExpired = false, DateTime? workingPermitEndDate = default(DateTime?))
        {
            // to ensure "PersonIdInternal" is required (not null)
            if (personIdInternal == null)
            {
                // A null id falls back to 1, matching the parameter default, so a constructed
                // instance always carries an id. The public setter can still assign null later.
                this.PersonIdInternal = 1;
            }
            else
            {
                this.PersonIdInternal = personIdInternal;
            }
            // Both dates are stored independently. Nothing here checks that they are consistent
            // with each other or with IsSafetyCheckExpired.
            this.SafetyCheckExpirationDate = safetyCheckExpirationDate;
            // to ensure "IsSafetyCheckExpired" is required (not null)
            if (isSafetyCheckExpired == null)
            {
                // A null flag becomes false, so an unknown expiry state reads as not expired. The
                // flag is taken as given and is never derived from SafetyCheckExpirationDate.
                this.IsSafetyCheckExpired = false;
            }
            else
            {
                this.IsSafetyCheckExpired = isSafetyCheckExpired;
            }
            this.WorkingPermitEndDate = workingPermitEndDate;
        }
        
        /// <summary>
        /// Internal id of the person.
        /// </summary>
        /// <value>Internal id of the person.</value>
        [DataMember(Name="PersonIdInternal", EmitDefaultValue=false)]
        public int? PersonIdInternal { get; set; }

        /// <summary>
        /// Expiration date of the safety check.
        /// </summary>
        /// <value>Expiration date of the safety check.</value>
        [DataMember(Name="SafetyCheckExpirationDate", EmitDefaultValue=false)]
        [JsonConverter(typeof(SwaggerDateConverter))]
        public DateTime? SafetyCheckExpirationDate { get; set; }

        /// <summary>
        /// Tells whether or not the safety check has expired.
        /// </summary>
        /// <value>Tells whether or not the safety check has expired.</value>
        [DataMember(Name="IsSafetyCheckExpired", EmitDefaultValue=false)]
        public bool? IsSafetyCheckExpired { get; set; }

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
            sb.Append("class PersonSecurityDataOutput {\n");
            sb.Append("  PersonIdInternal: ").Append(PersonIdInternal).Append("\n");
            // Null dates print as an empty value, and set dates use current-culture formatting.
            sb.Append("  SafetyCheckExpirationDate: ").Append(SafetyCheckExpirationDate).Append("\n");
            sb.Append("  IsSafetyCheckExpired: ").Append(IsSafetyCheckExpired).Append("\n");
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
            // EmitDefaultValue is false on every member, so null dates are omitted from the
            // output. A false IsSafetyCheckExpired may also be left out, so consumers must treat a
            // missing flag as false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as PersonSecurityDataOutput);
        }

        /// <summary>
        /// Returns true if PersonSecurityDataOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of PersonSecurityDataOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PersonSecurityDataOutput input)
        {
            if (input == null)
                return false;

            // The dates compare by ticks only, ignoring DateTime.Kind. The id and the flag compare
            // by value, and two nulls count as equal.
            return 
                (
                    this.PersonIdInternal == input.PersonIdInternal ||
                    (this.PersonIdInternal != null &&
                    this.PersonIdInternal.Equals(input.PersonIdInternal))
                ) && 
                (
                    this.SafetyCheckExpirationDate == input.SafetyCheckExpirationDate ||
                    (this.SafetyCheckExpirationDate != null &&
                    this.SafetyCheckExpirationDate.Equals(input.SafetyCheckExpirationDate))
                ) && 
                (
                    this.IsSafetyCheckExpired == input.IsSafetyCheckExpired ||
                    (this.IsSafetyCheckExpired != null &&
                    this.IsSafetyCheckExpired.Equals(input.IsSafetyCheckExpired))
                ) && 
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
            // Fields are mixed in declaration order. With only PersonIdInternal = 1 and
            // IsSafetyCheckExpired = false set, the result is (41 * 59 + 1) * 59 +
            // false.GetHashCode().
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.PersonIdInternal != null)
                    hashCode = hashCode * 59 + this.PersonIdInternal.GetHashCode();
                if (this.SafetyCheckExpirationDate != null)
                    hashCode = hashCode * 59 + this.SafetyCheckExpirationDate.GetHashCode();
                if (this.IsSafetyCheckExpired != null)
                    hashCode = hashCode * 59 + this.IsSafetyCheckExpired.GetHashCode();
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
            // No rules are enforced, so every instance validates successfully.
            yield break;
        }
    }

}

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
    /// Request body setting an update period for one person within one access domain.
    /// </summary>
    [DataContract]
    public class SpecificUpdatePeriodInput :  IEquatable<SpecificUpdatePeriodInput>, IValidatableObject
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecificUpdatePeriodInput" /> class.
        /// </summary>
        /// <param name="accessDomainId">accessDomainId (default to &quot;AccessDomainId1&quot;).</param>
        /// <param name="personId">personId (default to &quot;PersonId1&quot;).</param>
        /// <param name="updatePeriod">updatePeriod.</param>
        /// <param name="unlimitedUpdatePeriod">unlimitedUpdatePeriod (default to 0).</param>
        public SpecificUpdatePeriodInput(string accessDomainId = "AccessDomainId1", string personId = "PersonId1", DateTime? updatePeriod = default, int? unlimitedUpdatePeriod = 0)
        {
            // Both identifiers have placeholder text defaults, but an explicit null still throws.
            // An empty string passes.
            if (accessDomainId == null)
            {
                throw new InvalidDataException("accessDomainId is a required property for SpecificUpdatePeriodInput and cannot be null");
            }
            else
            {
                this.AccessDomainId = accessDomainId;
            }

            if (personId == null)
            {
                throw new InvalidDataException("personId is a required property for SpecificUpdatePeriodInput and cannot be null");
            }
            else
            {
                this.PersonId = personId;
            }

            // UpdatePeriod is optional and stays null when left out.
            this.UpdatePeriod = updatePeriod;
            // use default value if no "unlimitedUpdatePeriod" provided
            if (unlimitedUpdatePeriod == null)
            {
                // A null UnlimitedUpdatePeriod is replaced with 0. Zero is also omitted from the
                // JSON because of EmitDefaultValue=false, so 0 and null are sent the same way.
                this.UnlimitedUpdatePeriod =  0;
            }
            else
            {
                this.UnlimitedUpdatePeriod = unlimitedUpdatePeriod;
            }
        }

        /// <summary>
        /// Gets or Sets AccessDomainId
        /// </summary>
        [DataMember(Name="AccessDomainId", EmitDefaultValue=false)]
        public string AccessDomainId { get; set; }

        /// <summary>
        /// Gets or Sets PersonId
        /// </summary>
        [DataMember(Name="PersonId", EmitDefaultValue=false)]
        public string PersonId { get; set; }

        /// <summary>
        /// Gets or Sets UpdatePeriod
        /// </summary>
        [DataMember(Name="UpdatePeriod", EmitDefaultValue=false)]
        public DateTime? UpdatePeriod { get; set; }

        /// <summary>
        /// Gets or Sets UnlimitedUpdatePeriod
        /// </summary>
        [DataMember(Name="UnlimitedUpdatePeriod", EmitDefaultValue=false)]
        public int? UnlimitedUpdatePeriod { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class SpecificUpdatePeriodInput {\n");
            sb.Append("  AccessDomainId: ").Append(AccessDomainId).Append("\n");
            sb.Append("  PersonId: ").Append(PersonId).Append("\n");
            // A DateTime prints using the current culture, so this text differs between machines.
            sb.Append("  UpdatePeriod: ").Append(UpdatePeriod).Append("\n");
            sb.Append("  UnlimitedUpdatePeriod: ").Append(UnlimitedUpdatePeriod).Append("\n");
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
            return this.Equals(input as SpecificUpdatePeriodInput);
        }

        /// <summary>
        /// Returns true if SpecificUpdatePeriodInput instances are equal
        /// </summary>
        /// <param name="input">Instance of SpecificUpdatePeriodInput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SpecificUpdatePeriodInput input)
        {
            if (input == null)
                return false;

            // The DateTime comparison uses ticks only and ignores the Kind, so a local time and a
            // UTC time with the same ticks count as equal.
            return 
                (
                    this.AccessDomainId == input.AccessDomainId ||
                    (this.AccessDomainId != null &&
                    this.AccessDomainId.Equals(input.AccessDomainId))
                ) && 
                (
                    this.PersonId == input.PersonId ||
                    (this.PersonId != null &&
                    this.PersonId.Equals(input.PersonId))
                ) && 
                (
                    this.UpdatePeriod == input.UpdatePeriod ||
                    (this.UpdatePeriod != null &&
                    this.UpdatePeriod.Equals(input.UpdatePeriod))
                ) && 
                (
                    this.UnlimitedUpdatePeriod == input.UnlimitedUpdatePeriod ||
                    (this.UnlimitedUpdatePeriod != null &&
                    this.UnlimitedUpdatePeriod.Equals(input.UnlimitedUpdatePeriod))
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
                // Members are folded in declaration order, starting from 41 and multiplying by 59
                // for each member that is not null.
                int hashCode = 41;
                if (this.AccessDomainId != null)
                    hashCode = hashCode * 59 + this.AccessDomainId.GetHashCode();
                if (this.PersonId != null)
                    hashCode = hashCode * 59 + this.PersonId.GetHashCode();
                if (this.UpdatePeriod != null)
                    hashCode = hashCode * 59 + this.UpdatePeriod.GetHashCode();
                if (this.UnlimitedUpdatePeriod != null)
                    hashCode = hashCode * 59 + this.UnlimitedUpdatePeriod.GetHashCode();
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

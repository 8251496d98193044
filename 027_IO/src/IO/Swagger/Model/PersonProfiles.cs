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
    /// Profiles of a person
    /// </summary>
    [DataContract]
    public class PersonProfiles :  IEquatable<PersonProfiles>, IValidatableObject
    { 
        /// <summary>
        /// PersonIdInternal and AccessDomainIdInternal take no default and stay null when omitted.
        /// Only ProfileNames falls back to a value when null.
        /// </summary>
        public PersonProfiles(int? personIdInternal = null, int? accessDomainIdInternal = null, string profileNames = "[Profile01],[Profile02]")
        {
            this.PersonIdInternal = personIdInternal;
            this.AccessDomainIdInternal = accessDomainIdInternal;
            
            // use default value if no "profileNames" provided
            if (profileNames == null)
            {
                // The fallback holds the same text as the parameter default, so passing null and
                // omitting the argument both give "[Profile01],[Profile02]".
                this.ProfileNames = "[Profile01],[Profile02]";
            }
            else
            {
                // Stored as one comma-separated string and never split or checked. An empty string
                // is kept as it is, and duplicate names are not removed.
                this.ProfileNames = profileNames;
            }
            
        }
        
        /// <summary>
        /// Unique person internal id of database table T_Person. Used for internal purpose.
        /// </summary>
        /// <value>Unique person internal id of database table T_Person. Used for internal purpose.</value>
        [DataMember(Name="PersonIdInternal", EmitDefaultValue=false)]
        public int? PersonIdInternal { get; set; }
        /// <summary>
        /// Unique access domain id of database table T_AccessDomain. Used for internal purpose.
        /// </summary>
        /// <value>Unique access domain id of database table T_AccessDomain. Used for internal purpose.</value>
        [DataMember(Name="AccessDomainIdInternal", EmitDefaultValue=false)]
        public int? AccessDomainIdInternal { get; set; }
        /// <summary>
        /// List of profile names assigned to the person, separated by &amp;#39;,&amp;#39;
        /// </summary>
        /// <value>List of profile names assigned to the person, separated by &amp;#39;,&amp;#39;</value>
        [DataMember(Name="ProfileNames", EmitDefaultValue=false)]
        public string ProfileNames { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PersonProfiles {\n");
            sb.Append("  PersonIdInternal: ").Append(PersonIdInternal).Append("\n");
            sb.Append("  AccessDomainIdInternal: ").Append(AccessDomainIdInternal).Append("\n");
            sb.Append("  ProfileNames: ").Append(ProfileNames).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Get the JSON string presentation of the object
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
            return this.Equals(input as PersonProfiles);
        }

        /// <summary>
        /// Returns true if PersonProfiles instances are equal
        /// </summary>
        /// <param name="input">Instance of PersonProfiles to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PersonProfiles input)
        {
            if (input == null)
                return false;

            // ProfileNames compares as a whole, ordinal string. The same names in a different
            // order, or with extra spaces, count as unequal.
            return 
                (
                    this.PersonIdInternal == input.PersonIdInternal ||
                    (this.PersonIdInternal != null &&
                    this.PersonIdInternal.Equals(input.PersonIdInternal))
                ) && 
                (
                    this.AccessDomainIdInternal == input.AccessDomainIdInternal ||
                    (this.AccessDomainIdInternal != null &&
                    this.AccessDomainIdInternal.Equals(input.AccessDomainIdInternal))
                ) && 
                (
                    this.ProfileNames == input.ProfileNames ||
                    (this.ProfileNames != null &&
                    this.ProfileNames.Equals(input.ProfileNames))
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
                // Start at 41 and, for each non-null member in turn, multiply by 59 and add its
                // hash. Changing the member order changes the resulting value.
                int hashCode = 41;
                if (this.PersonIdInternal != null)
                    hashCode = hashCode * 59 + this.PersonIdInternal.GetHashCode();
                if (this.AccessDomainIdInternal != null)
                    hashCode = hashCode * 59 + this.AccessDomainIdInternal.GetHashCode();
                if (this.ProfileNames != null)
                    hashCode = hashCode * 59 + this.ProfileNames.GetHashCode();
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
            // Always reports the object as valid. No checks run on the comma-separated names or
            // the ids.
            yield break;
        }
    }

}

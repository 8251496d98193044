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
    /// Person profile from admin tree as basic information with ids and names
    /// </summary>
    [DataContract]
    public class PersonProfileBasics :  IEquatable<PersonProfileBasics>, IValidatableObject
    { 
        /// <summary>
        /// Omitting an argument and passing null give the same result for every parameter here
        /// except the two dates, which stay null. A null personIdInternal becomes 1 and a null
        /// directlyAssigned becomes false, so after construction these are only null if set later
        /// through the property.
        /// </summary>
        public PersonProfileBasics(string profileId = "ProfileId1", string displayName = "Profile 1", DateTime? validFrom = null, DateTime? validTo = null, string accessDomainId = "", int? personIdInternal = 1, string topProfileId = "TopProfileId1", string topProfileName = "TopProfileName1", bool? directlyAssigned = false)
        {
            
            // use default value if no "profileId" provided
            if (profileId == null)
            {
                this.ProfileId = "ProfileId1";
            }
            else
            {
                this.ProfileId = profileId;
            }
            
            // use default value if no "displayName" provided
            if (displayName == null)
            {
                this.DisplayName = "Profile 1";
            }
            else
            {
                this.DisplayName = displayName;
            }
            
            // The dates take no default and may stay null. With EmitDefaultValue=false, a null
            // date is left out of the serialized output rather than written as null.
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            
            // use default value if no "accessDomainId" provided
            if (accessDomainId == null)
            {
                // An empty AccessDomainId is not null, so EmitDefaultValue=false does not drop it.
                // It is still written to JSON as an empty string and still joins Equals and the
                // hash.
                this.AccessDomainId = "";
            }
            else
            {
                this.AccessDomainId = accessDomainId;
            }
            
            // use default value if no "personIdInternal" provided
            if (personIdInternal == null)
            {
                this.PersonIdInternal = 1;
            }
            else
            {
                this.PersonIdInternal = personIdInternal;
            }
            
            // use default value if no "topProfileId" provided
            if (topProfileId == null)
            {
                this.TopProfileId = "TopProfileId1";
            }
            else
            {
                this.TopProfileId = topProfileId;
            }
            
            // use default value if no "topProfileName" provided
            if (topProfileName == null)
            {
                this.TopProfileName = "TopProfileName1";
            }
            else
            {
                this.TopProfileName = topProfileName;
            }
            
            // use default value if no "directlyAssigned" provided
            if (directlyAssigned == null)
            {
                this.DirectlyAssigned = false;
            }
            else
            {
                this.DirectlyAssigned = directlyAssigned;
            }
            
        }
        
        /// <summary>
        /// Unique profile id used by external systems
        /// </summary>
        /// <value>Unique profile id used by external systems</value>
        [DataMember(Name="ProfileId", EmitDefaultValue=false)]
        public string ProfileId { get; set; }
        /// <summary>
        /// Name of profile
        /// </summary>
        /// <value>Name of profile</value>
        [DataMember(Name="DisplayName", EmitDefaultValue=false)]
        public string DisplayName { get; set; }
        /// <summary>
        /// Date when profile begins
        /// </summary>
        /// <value>Date when profile begins</value>
        [DataMember(Name="ValidFrom", EmitDefaultValue=false)]
        public DateTime? ValidFrom { get; set; }
        /// <summary>
        /// Date when profile ends
        /// </summary>
        /// <value>Date when profile ends</value>
        [DataMember(Name="ValidTo", EmitDefaultValue=false)]
        public DateTime? ValidTo { get; set; }
        /// <summary>
        /// Unique access id used by external systems for concession of card readers or other access and control devices
        /// </summary>
        /// <value>Unique access id used by external systems for concession of card readers or other access and control devices</value>
        [DataMember(Name="AccessDomainId", EmitDefaultValue=false)]
        public string AccessDomainId { get; set; }
        /// <summary>
        /// Unique person internal id of database table T_Person. Used for internal purpose.
        /// </summary>
        /// <value>Unique person internal id of database table T_Person. Used for internal purpose.</value>
        [DataMember(Name="PersonIdInternal", EmitDefaultValue=false)]
        public int? PersonIdInternal { get; set; }
        /// <summary>
        /// Unique top level profile id used by external systems
        /// </summary>
        /// <value>Unique top level profile id used by external systems</value>
        [DataMember(Name="TopProfileId", EmitDefaultValue=false)]
        public string TopProfileId { get; set; }
        /// <summary>
        /// Name of top level profile
        /// </summary>
        /// <value>Name of top level profile</value>
        [DataMember(Name="TopProfileName", EmitDefaultValue=false)]
        public string TopProfileName { get; set; }
        /// <summary>
        /// Indicates if the profile is directly assigned or because of tree structure
        /// </summary>
        /// <value>Indicates if the profile is directly assigned or because of tree structure</value>
        [DataMember(Name="DirectlyAssigned", EmitDefaultValue=false)]
        public bool? DirectlyAssigned { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Null members add nothing to the builder, so a null field and an empty string print
            // the same way. Dates print through DateTime's culture-dependent ToString, so this
            // text should not be parsed back.
            var sb = new StringBuilder();
            sb.Append("class PersonProfileBasics {\n");
            sb.Append("  ProfileId: ").Append(ProfileId).Append("\n");
            sb.Append("  DisplayName: ").Append(DisplayName).Append("\n");
            sb.Append("  ValidFrom: ").Append(ValidFrom).Append("\n");
            sb.Append("  ValidTo: ").Append(ValidTo).Append("\n");
            sb.Append("  AccessDomainId: ").Append(AccessDomainId).Append("\n");
            sb.Append("  PersonIdInternal: ").Append(PersonIdInternal).Append("\n");
            sb.Append("  TopProfileId: ").Append(TopProfileId).Append("\n");
            sb.Append("  TopProfileName: ").Append(TopProfileName).Append("\n");
            sb.Append("  DirectlyAssigned: ").Append(DirectlyAssigned).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serialized with Json.NET, not DataContractSerializer. The output follows the
            // DataMember names, and null members are skipped because EmitDefaultValue is false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The "as" cast returns null for any other type, or for null, so those inputs compare
            // unequal rather than throwing.
            return this.Equals(input as PersonProfileBasics);
        }

        /// <summary>
        /// Returns true if PersonProfileBasics instances are equal
        /// </summary>
        /// <param name="input">Instance of PersonProfileBasics to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PersonProfileBasics input)
        {
            if (input == null)
                return false;

            // Each member counts as equal when both are null or both hold equal values. "=="
            // covers null against null, and the second test only runs when this side is non-null.
            // Every member must match, so adding a property here means adding it to GetHashCode
            // too.
            return 
                (
                    this.ProfileId == input.ProfileId ||
                    (this.ProfileId != null &&
                    this.ProfileId.Equals(input.ProfileId))
                ) && 
                (
                    this.DisplayName == input.DisplayName ||
                    (this.DisplayName != null &&
                    this.DisplayName.Equals(input.DisplayName))
                ) && 
                (
                    this.ValidFrom == input.ValidFrom ||
                    (this.ValidFrom != null &&
                    this.ValidFrom.Equals(input.ValidFrom))
                ) && 
                (
                    this.ValidTo == input.ValidTo ||
                    (this.ValidTo != null &&
                    this.ValidTo.Equals(input.ValidTo))
                ) && 
                (
                    this.AccessDomainId == input.AccessDomainId ||
                    (this.AccessDomainId != null &&
                    this.AccessDomainId.Equals(input.AccessDomainId))
                ) && 
                (
                    this.PersonIdInternal == input.PersonIdInternal ||
                    (this.PersonIdInternal != null &&
                    this.PersonIdInternal.Equals(input.PersonIdInternal))
                ) && 
                (
                    this.TopProfileId == input.TopProfileId ||
                    (this.TopProfileId != null &&
                    this.TopProfileId.Equals(input.TopProfileId))
                ) && 
                (
                    this.TopProfileName == input.TopProfileName ||
                    (this.TopProfileName != null &&
                    this.TopProfileName.Equals(input.TopProfileName))
                ) && 
                (
                    this.DirectlyAssigned == input.DirectlyAssigned ||
                    (this.DirectlyAssigned != null &&
                    this.DirectlyAssigned.Equals(input.DirectlyAssigned))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Wraparound keeps the combination in int range. For example, 41 * 59 = 2419 for the
            // first step, and after that the running value can exceed int.MaxValue and wraps to
            // negative values.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // A null member is skipped rather than mixed in as 0. Equal objects have the same
                // null members, so they still hash alike, which matches Equals.
                if (this.ProfileId != null)
                    hashCode = hashCode * 59 + this.ProfileId.GetHashCode();
                if (this.DisplayName != null)
                    hashCode = hashCode * 59 + this.DisplayName.GetHashCode();
                if (this.ValidFrom != null)
                    hashCode = hashCode * 59 + this.ValidFrom.GetHashCode();
                if (this.ValidTo != null)
                    hashCode = hashCode * 59 + this.ValidTo.GetHashCode();
                if (this.AccessDomainId != null)
                    hashCode = hashCode * 59 + this.AccessDomainId.GetHashCode();
                if (this.PersonIdInternal != null)
                    hashCode = hashCode * 59 + this.PersonIdInternal.GetHashCode();
                if (this.TopProfileId != null)
                    hashCode = hashCode * 59 + this.TopProfileId.GetHashCode();
                if (this.TopProfileName != null)
                    hashCode = hashCode * 59 + this.TopProfileName.GetHashCode();
                if (this.DirectlyAssigned != null)
                    hashCode = hashCode * 59 + this.DirectlyAssigned.GetHashCode();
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
            // No rules are checked. Validation through DataAnnotations always reports this object
            // as valid, whatever the members hold.
            yield break;
        }
    }

}

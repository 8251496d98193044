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
    /// Person roomzone from admin tree as basic information with ids and names
    /// </summary>
    [DataContract]
    public class PersonRoomZoneBasics :  IEquatable<PersonRoomZoneBasics>, IValidatableObject
    { 
        /// <summary>
        /// Unlike PersonProfileBasics, this has no ValidFrom or ValidTo. Every parameter falls back
        /// on null, so no argument can make construction fail.
        /// </summary>
        public PersonRoomZoneBasics(string roomZoneId = "RoomZoneId1", string displayName = "RoomZone 1", string accessDomainId = "", int? personIdInternal = 1, string topProfileId = "TopProfileId1", string topProfileName = "TopProfileName1", bool? directlyAssigned = false)
        {
            
            // use default value if no "roomZoneId" provided
            if (roomZoneId == null)
            {
                this.RoomZoneId = "RoomZoneId1";
            }
            else
            {
                this.RoomZoneId = roomZoneId;
            }
            
            // use default value if no "displayName" provided
            if (displayName == null)
            {
                this.DisplayName = "RoomZone 1";
            }
            else
            {
                this.DisplayName = displayName;
            }
            
            // use default value if no "accessDomainId" provided
            if (accessDomainId == null)
            {
                // Same as the profile model: the empty default is still written to JSON and still
                // takes part in Equals and the hash.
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
                // The top-profile fields default to placeholder text rather than null even when no
                // profile applies. So "not applicable" cannot be told apart from the default by
                // looking for null.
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
        /// Unique roomZone id used by external systems
        /// </summary>
        /// <value>Unique roomZone id used by external systems</value>
        [DataMember(Name="RoomZoneId", EmitDefaultValue=false)]
        public string RoomZoneId { get; set; }
        /// <summary>
        /// Name of roomZone
        /// </summary>
        /// <value>Name of roomZone</value>
        [DataMember(Name="DisplayName", EmitDefaultValue=false)]
        public string DisplayName { get; set; }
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
        /// Unique top level profile id used by external systems (if applicable)
        /// </summary>
        /// <value>Unique top level profile id used by external systems (if applicable)</value>
        [DataMember(Name="TopProfileId", EmitDefaultValue=false)]
        public string TopProfileId { get; set; }
        /// <summary>
        /// Name of top level profile (if applicable)
        /// </summary>
        /// <value>Name of top level profile (if applicable)</value>
        [DataMember(Name="TopProfileName", EmitDefaultValue=false)]
        public string TopProfileName { get; set; }
        /// <summary>
        /// Indicates if the roomZone is directly assigned or because of tree structure
        /// </summary>
        /// <value>Indicates if the roomZone is directly assigned or because of tree structure</value>
        [DataMember(Name="DirectlyAssigned", EmitDefaultValue=false)]
        public bool? DirectlyAssigned { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PersonRoomZoneBasics {\n");
            sb.Append("  RoomZoneId: ").Append(RoomZoneId).Append("\n");
            sb.Append("  DisplayName: ").Append(DisplayName).Append("\n");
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
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as PersonRoomZoneBasics);
        }

        /// <summary>
        /// Returns true if PersonRoomZoneBasics instances are equal
        /// </summary>
        /// <param name="input">Instance of PersonRoomZoneBasics to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PersonRoomZoneBasics input)
        {
            if (input == null)
                return false;

            // All seven members must match. DisplayName and the ids compare as ordinal,
            // case-sensitive strings.
            return 
                (
                    this.RoomZoneId == input.RoomZoneId ||
                    (this.RoomZoneId != null &&
                    this.RoomZoneId.Equals(input.RoomZoneId))
                ) && 
                (
                    this.DisplayName == input.DisplayName ||
                    (this.DisplayName != null &&
                    this.DisplayName.Equals(input.DisplayName))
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
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41, then for each non-null member, multiplies by 59 and adds that
                // member's hash, in the member order listed. This has to stay in step with Equals.
                int hashCode = 41;
                if (this.RoomZoneId != null)
                    hashCode = hashCode * 59 + this.RoomZoneId.GetHashCode();
                if (this.DisplayName != null)
                    hashCode = hashCode * 59 + this.DisplayName.GetHashCode();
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
            // Always yields no results, so DataAnnotations validation treats any instance as
            // valid.
            yield break;
        }
    }

}

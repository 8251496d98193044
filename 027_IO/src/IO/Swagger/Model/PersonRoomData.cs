using System;
using System.Linq;
using System.IO;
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
    /// Person room data from admin tree
    /// </summary>
    [DataContract]
    public class PersonRoomData :  IEquatable<PersonRoomData>, IValidatableObject
    { 
        /// <summary>
        /// RoomId is the one member that may not be null. Its check runs first, so a null roomId
        /// throws before any other member is set and no object is created.
        /// </summary>
        public PersonRoomData(string roomUid = "1234", int? roomId = 1, string roomName = "Room 1", int? tenantId = 1, int? roomNr = 0, bool? outside = false)
        {
            
            // to ensure "roomId" is required (not null)
            if (roomId == null)
            {
                // InvalidDataException comes from System.IO, which is why this file imports that
                // namespace.
                throw new InvalidDataException("roomId is a required property for PersonRoomData and cannot be null");
            }
            else
            {
                // Only the constructor enforces this. The public setter can still set RoomId to
                // null afterwards, and EmitDefaultValue=false would then leave it out of the JSON.
                this.RoomId = roomId;
            }
            
            // use default value if no "roomUid" provided
            if (roomUid == null)
            {
                this.RoomUid = "1234";
            }
            else
            {
                this.RoomUid = roomUid;
            }
            
            // use default value if no "roomName" provided
            if (roomName == null)
            {
                this.RoomName = "Room 1";
            }
            else
            {
                this.RoomName = roomName;
            }
            
            // use default value if no "tenantId" provided
            if (tenantId == null)
            {
                this.TenantId = 1;
            }
            else
            {
                this.TenantId = tenantId;
            }
            
            // use default value if no "roomNr" provided
            if (roomNr == null)
            {
                // The fallback is 0, which is int's default. Json.NET applies
                // EmitDefaultValue=false to the int? value, where only null counts as the default,
                // so RoomNr 0 is still written.
                this.RoomNr = 0;
            }
            else
            {
                this.RoomNr = roomNr;
            }
            
            // use default value if no "outside" provided
            if (outside == null)
            {
                // Outside defaults to false. With EmitDefaultValue=false only null is left out, so
                // false is still written.
                this.Outside = false;
            }
            else
            {
                this.Outside = outside;
            }
            
        }
        
        /// <summary>
        /// Unique room id
        /// </summary>
        /// <value>Unique room id</value>
        [DataMember(Name="RoomUid", EmitDefaultValue=false)]
        public string RoomUid { get; set; }
        /// <summary>
        /// if of room of database table T_Room (internal use only)
        /// </summary>
        /// <value>if of room of database table T_Room (internal use only)</value>
        [DataMember(Name="RoomId", EmitDefaultValue=false)]
        public int? RoomId { get; set; }
        /// <summary>
        /// Name of room
        /// </summary>
        /// <value>Name of room</value>
        [DataMember(Name="RoomName", EmitDefaultValue=false)]
        public string RoomName { get; set; }
        /// <summary>
        /// Unique internal id of tenant
        /// </summary>
        /// <value>Unique internal id of tenant</value>
        [DataMember(Name="TenantId", EmitDefaultValue=false)]
        public int? TenantId { get; set; }
        /// <summary>
        /// Internal id of room, not unique
        /// </summary>
        /// <value>Internal id of room, not unique</value>
        [DataMember(Name="RoomNr", EmitDefaultValue=false)]
        public int? RoomNr { get; set; }
        /// <summary>
        /// 1 if room is outside
        /// </summary>
        /// <value>1 if room is outside</value>
        [DataMember(Name="Outside", EmitDefaultValue=false)]
        public bool? Outside { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PersonRoomData {\n");
            sb.Append("  RoomUid: ").Append(RoomUid).Append("\n");
            sb.Append("  RoomId: ").Append(RoomId).Append("\n");
            sb.Append("  RoomName: ").Append(RoomName).Append("\n");
            sb.Append("  TenantId: ").Append(TenantId).Append("\n");
            sb.Append("  RoomNr: ").Append(RoomNr).Append("\n");
            sb.Append("  Outside: ").Append(Outside).Append("\n");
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
            return this.Equals(input as PersonRoomData);
        }

        /// <summary>
        /// Returns true if PersonRoomData instances are equal
        /// </summary>
        /// <param name="input">Instance of PersonRoomData to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PersonRoomData input)
        {
            if (input == null)
                return false;

            // RoomId can be null here, despite the constructor check, once it has been cleared
            // through the setter. The null-on-both-sides case then counts as equal.
            return 
                (
                    this.RoomUid == input.RoomUid ||
                    (this.RoomUid != null &&
                    this.RoomUid.Equals(input.RoomUid))
                ) && 
                (
                    this.RoomId == input.RoomId ||
                    (this.RoomId != null &&
                    this.RoomId.Equals(input.RoomId))
                ) && 
                (
                    this.RoomName == input.RoomName ||
                    (this.RoomName != null &&
                    this.RoomName.Equals(input.RoomName))
                ) && 
                (
                    this.TenantId == input.TenantId ||
                    (this.TenantId != null &&
                    this.TenantId.Equals(input.TenantId))
                ) && 
                (
                    this.RoomNr == input.RoomNr ||
                    (this.RoomNr != null &&
                    this.RoomNr.Equals(input.RoomNr))
                ) && 
                (
                    this.Outside == input.Outside ||
                    (this.Outside != null &&
                    this.Outside.Equals(input.Outside))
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
                // Same combination as the other models, over six members in order: RoomUid,
                // RoomId, RoomName, TenantId, RoomNr, Outside.
                int hashCode = 41;
                if (this.RoomUid != null)
                    hashCode = hashCode * 59 + this.RoomUid.GetHashCode();
                if (this.RoomId != null)
                    hashCode = hashCode * 59 + this.RoomId.GetHashCode();
                if (this.RoomName != null)
                    hashCode = hashCode * 59 + this.RoomName.GetHashCode();
                if (this.TenantId != null)
                    hashCode = hashCode * 59 + this.TenantId.GetHashCode();
                if (this.RoomNr != null)
                    hashCode = hashCode * 59 + this.RoomNr.GetHashCode();
                if (this.Outside != null)
                    hashCode = hashCode * 59 + this.Outside.GetHashCode();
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
            // The required RoomId is not re-checked here. Validation passes even when RoomId was
            // later set to null.
            yield break;
        }
    }

}

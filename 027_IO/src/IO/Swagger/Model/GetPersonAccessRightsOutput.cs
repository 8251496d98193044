using System.Linq;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Model for a person's access rights as returned by the REST service: identity, person type,
    /// card validation state and the assigned profiles, door groups and room zones. Equality is by
    /// value across all fields.
    /// </summary>
    [DataContract]
    public class GetPersonAccessRightsOutput : IEquatable<GetPersonAccessRightsOutput>, IValidatableObject
    {
        /// <summary>
        /// Defines PersonType
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum PersonTypeEnum
        {

            /// <summary>
            /// Enum Employee for "Employee"
            /// </summary>
            [EnumMember(Value = "Employee")]
            Employee = 1,

            /// <summary>
            /// Enum Visitor for "Visitor"
            /// </summary>
            [EnumMember(Value = "Visitor")]
            Visitor = 2,

            /// <summary>
            /// Enum Contractor for "Contractor"
            /// </summary>
            [EnumMember(Value = "Contractor")]
            Contractor = 3
        }

        /// <summary>
        /// Gets or Sets PersonType
        /// </summary>
        [DataMember(Name = "PersonType", EmitDefaultValue = false)]
        public PersonTypeEnum? PersonType { get; set; }

        /// <summary>
        /// Defines LastCardLinkAction
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum LastCardLinkActionEnum
        {

            /// <summary>
            /// Enum None for "None"
            /// </summary>
            [EnumMember(Value = "None")]
            None = 1,

            /// <summary>
            /// Enum Devalidate for "Devalidate"
            /// </summary>
            [EnumMember(Value = "Devalidate")]
            Devalidate = 2,

            /// <summary>
            /// Enum Validate for "Validate"
            /// </summary>
            [EnumMember(Value = "Validate")]
            Validate = 3,

            /// <summary>
            /// Enum Update for "Update"
            /// </summary>
            [EnumMember(Value = "Update")]
            Update = 4
        }

        /// <summary>
        /// Gets or Sets LastCardLinkAction
        /// </summary>
        [DataMember(Name = "LastCardLinkAction", EmitDefaultValue = false)]
        public LastCardLinkActionEnum? LastCardLinkAction { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetPersonAccessRightsOutput" /> class.
        /// </summary>
        /// <param name="personIdInternal">personIdInternal (required).</param>
        /// <param name="personId">personId.</param>
        /// <param name="tenantId">tenantId (required).</param>
        /// <param name="personalNumber">personalNumber.</param>
        /// <param name="fullName">fullName.</param>
        /// <param name="accessExitDate">accessExitDate.</param>
        /// <param name="personType">personType.</param>
        /// <param name="validationPeriod">validationPeriod.</param>
        /// <param name="updatePeriod">updatePeriod.</param>
        /// <param name="lastCardLinkValidation">lastCardLinkValidation.</param>
        /// <param name="lastCardLinkAction">lastCardLinkAction.</param>
        /// <param name="profiles">profiles.</param>
        /// <param name="doorGroups">doorGroups.</param>
        /// <param name="roomZones">roomZones.</param>
        public GetPersonAccessRightsOutput(int? personIdInternal = 1, string personId = "", int? tenantId = 1, string personalNumber = "", string fullName = "ApiLastName,ApiFirstName", DateTime? accessExitDate = default(DateTime?), PersonTypeEnum? personType = default(PersonTypeEnum?), string validationPeriod = "", DateTime? updatePeriod = default(DateTime?), DateTime? lastCardLinkValidation = default(DateTime?), LastCardLinkActionEnum? lastCardLinkAction = default(LastCardLinkActionEnum?), List<PersonProfileBasics> profiles = default(List<PersonProfileBasics>), List<PersonDoorGroupBasics> doorGroups = default(List<PersonDoorGroupBasics>), List<PersonRoomZoneBasics> roomZones = default(List<PersonRoomZoneBasics>))
        {
            // to ensure "personIdInternal" is required (not null)
            if (personIdInternal == null)
            {
                // Only an explicit null gets here. An omitted argument takes the default 1, so
                // callers can't leave the required id unset by simply skipping it.
                throw new InvalidDataException("personIdInternal is a required property for GetPersonAccessRightsOutput and cannot be null");
            }
            else
            {
                this.PersonIdInternal = personIdInternal;
            }
            // to ensure "tenantId" is required (not null)
            if (tenantId == null)
            {
                // Same rule as for personIdInternal: an explicit null throws, while an omitted
                // tenantId becomes 1.
                throw new InvalidDataException("tenantId is a required property for GetPersonAccessRightsOutput and cannot be null");
            }
            else
            {
                this.TenantId = tenantId;
            }
            // use default value if no "personId" provided
            if (personId == null)
            {
                // A null personId becomes the empty string, so PersonId is never null straight
                // after construction, though the setter can still assign null later.
                this.PersonId = "";
            }
            else
            {
                this.PersonId = personId;
            }
            // use default value if no "personalNumber" provided
            if (personalNumber == null)
            {
                // PersonalNumber follows the same rule: null becomes the empty string.
                this.PersonalNumber = "";
            }
            else
            {
                this.PersonalNumber = personalNumber;
            }
            // use default value if no "fullName" provided
            if (fullName == null)
            {
                // A null fullName is replaced by the same placeholder used as the parameter
                // default, so both an omitted and a null name yield "ApiLastName,ApiFirstName".
                this.FullName = "ApiLastName,ApiFirstName";
            }
            else
            {
                this.FullName = fullName;
            }
            // Dates, enums and lists are stored as given with no defaulting. Null here means "not
            // set" and is left out of ToJson output because of EmitDefaultValue = false.
            this.AccessExitDate = accessExitDate;
            this.PersonType = personType;
            // use default value if no "validationPeriod" provided
            if (validationPeriod == null)
            {
                // ValidationPeriod is kept as a string, not parsed. Null becomes the empty string,
                // like the other text fields.
                this.ValidationPeriod = "";
            }
            else
            {
                this.ValidationPeriod = validationPeriod;
            }
            this.UpdatePeriod = updatePeriod;
            this.LastCardLinkValidation = lastCardLinkValidation;
            this.LastCardLinkAction = lastCardLinkAction;
            // The lists are stored by reference, so changes the caller makes to them afterwards
            // show up in this object.
            this.Profiles = profiles;
            this.DoorGroups = doorGroups;
            this.RoomZones = roomZones;
        }

        /// <summary>
        /// Gets or Sets PersonIdInternal
        /// </summary>
        [DataMember(Name = "PersonIdInternal", EmitDefaultValue = false)]
        public int? PersonIdInternal { get; set; }

        /// <summary>
        /// Gets or Sets PersonId
        /// </summary>
        [DataMember(Name = "PersonId", EmitDefaultValue = false)]
        public string PersonId { get; set; }

        /// <summary>
        /// Gets or Sets TenantId
        /// </summary>
        [DataMember(Name = "TenantId", EmitDefaultValue = false)]
        public int? TenantId { get; set; }

        /// <summary>
        /// Gets or Sets PersonalNumber
        /// </summary>
        [DataMember(Name = "PersonalNumber", EmitDefaultValue = false)]
        public string PersonalNumber { get; set; }

        /// <summary>
        /// Gets or Sets FullName
        /// </summary>
        [DataMember(Name = "FullName", EmitDefaultValue = false)]
        public string FullName { get; set; }

        /// <summary>
        /// Gets or Sets AccessExitDate
        /// </summary>
        [DataMember(Name = "AccessExitDate", EmitDefaultValue = false)]
        public DateTime? AccessExitDate { get; set; }

        /// <summary>
        /// Gets or Sets ValidationPeriod
        /// </summary>
        [DataMember(Name = "ValidationPeriod", EmitDefaultValue = false)]
        public string ValidationPeriod { get; set; }

        /// <summary>
        /// Gets or Sets UpdatePeriod
        /// </summary>
        [DataMember(Name = "UpdatePeriod", EmitDefaultValue = false)]
        public DateTime? UpdatePeriod { get; set; }

        /// <summary>
        /// Gets or Sets LastCardLinkValidation
        /// </summary>
        [DataMember(Name = "LastCardLinkValidation", EmitDefaultValue = false)]
        public DateTime? LastCardLinkValidation { get; set; }

        /// <summary>
        /// Gets or Sets Profiles
        /// </summary>
        [DataMember(Name = "Profiles", EmitDefaultValue = false)]
        public List<PersonProfileBasics> Profiles { get; set; }

        /// <summary>
        /// Gets or Sets DoorGroups
        /// </summary>
        [DataMember(Name = "DoorGroups", EmitDefaultValue = false)]
        public List<PersonDoorGroupBasics> DoorGroups { get; set; }

        /// <summary>
        /// Gets or Sets RoomZones
        /// </summary>
        [DataMember(Name = "RoomZones", EmitDefaultValue = false)]
        public List<PersonRoomZoneBasics> RoomZones { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class GetPersonAccessRightsOutput {\n");
            // Nullable values that are null append nothing, leaving the label with an empty value.
            sb.Append("  PersonIdInternal: ").Append(PersonIdInternal).Append("\n");
            sb.Append("  PersonId: ").Append(PersonId).Append("\n");
            sb.Append("  TenantId: ").Append(TenantId).Append("\n");
            sb.Append("  PersonalNumber: ").Append(PersonalNumber).Append("\n");
            sb.Append("  FullName: ").Append(FullName).Append("\n");
            sb.Append("  AccessExitDate: ").Append(AccessExitDate).Append("\n");
            sb.Append("  PersonType: ").Append(PersonType).Append("\n");
            sb.Append("  ValidationPeriod: ").Append(ValidationPeriod).Append("\n");
            sb.Append("  UpdatePeriod: ").Append(UpdatePeriod).Append("\n");
            sb.Append("  LastCardLinkValidation: ").Append(LastCardLinkValidation).Append("\n");
            sb.Append("  LastCardLinkAction: ").Append(LastCardLinkAction).Append("\n");
            // Appending a List writes its type name, not its elements, so these three lines show
            // no profile, door group or room zone contents.
            sb.Append("  Profiles: ").Append(Profiles).Append("\n");
            sb.Append("  DoorGroups: ").Append(DoorGroups).Append("\n");
            sb.Append("  RoomZones: ").Append(RoomZones).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The enums carry StringEnumConverter, so PersonType and LastCardLinkAction are
            // written as names such as "Visitor", not numbers. Null members are omitted.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null, or an object of another type, makes the cast yield null, and the typed
            // overload then returns false.
            return this.Equals(input as GetPersonAccessRightsOutput);
        }

        /// <summary>
        /// Returns true if GetPersonAccessRightsOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of GetPersonAccessRightsOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(GetPersonAccessRightsOutput input)
        {
            // Never equal to null. An instance compared with itself still walks every field.
            if (input == null)
                return false;

            // For each field, two nulls count as equal, and so do equal values. Strings compare
            // ordinally and case-sensitively. Lists must both be non-null and hold equal elements
            // in the same order, so a null list and an empty list are not equal.
            return
                (
                    this.PersonIdInternal == input.PersonIdInternal ||
                    (this.PersonIdInternal != null &&
                    this.PersonIdInternal.Equals(input.PersonIdInternal))
                ) &&
                (
                    this.PersonId == input.PersonId ||
                    (this.PersonId != null &&
                    this.PersonId.Equals(input.PersonId))
                ) &&
                (
                    this.TenantId == input.TenantId ||
                    (this.TenantId != null &&
                    this.TenantId.Equals(input.TenantId))
                ) &&
                (
                    this.PersonalNumber == input.PersonalNumber ||
                    (this.PersonalNumber != null &&
                    this.PersonalNumber.Equals(input.PersonalNumber))
                ) &&
                (
                    this.FullName == input.FullName ||
                    (this.FullName != null &&
                    this.FullName.Equals(input.FullName))
                ) &&
                (
                    this.AccessExitDate == input.AccessExitDate ||
                    (this.AccessExitDate != null &&
                    this.AccessExitDate.Equals(input.AccessExitDate))
                ) &&
                (
                    this.PersonType == input.PersonType ||
                    (this.PersonType != null &&
                    this.PersonType.Equals(input.PersonType))
                ) &&
                (
                    this.ValidationPeriod == input.ValidationPeriod ||
                    (this.ValidationPeriod != null &&
                    this.ValidationPeriod.Equals(input.ValidationPeriod))
                ) &&
                (
                    this.UpdatePeriod == input.UpdatePeriod ||
                    (this.UpdatePeriod != null &&
                    this.UpdatePeriod.Equals(input.UpdatePeriod))
                ) &&
                (
                    this.LastCardLinkValidation == input.LastCardLinkValidation ||
                    (this.LastCardLinkValidation != null &&
                    this.LastCardLinkValidation.Equals(input.LastCardLinkValidation))
                ) &&
                (
                    this.LastCardLinkAction == input.LastCardLinkAction ||
                    (this.LastCardLinkAction != null &&
                    this.LastCardLinkAction.Equals(input.LastCardLinkAction))
                ) &&
                (
                    this.Profiles == input.Profiles ||
                    this.Profiles != null &&
                    input.Profiles != null &&
                    this.Profiles.SequenceEqual(input.Profiles)
                ) &&
                (
                    this.DoorGroups == input.DoorGroups ||
                    this.DoorGroups != null &&
                    input.DoorGroups != null &&
                    this.DoorGroups.SequenceEqual(input.DoorGroups)
                ) &&
                (
                    this.RoomZones == input.RoomZones ||
                    this.RoomZones != null &&
                    input.RoomZones != null &&
                    this.RoomZones.SequenceEqual(input.RoomZones)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Each non-null field folds in as hash * 59 + fieldHash, and null fields are skipped.
            // Example: with only PersonIdInternal = 1 and TenantId = 1 set, 41 * 59 + 1 = 2420,
            // then 2420 * 59 + 1 = 142781.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.PersonIdInternal != null)
                    hashCode = hashCode * 59 + this.PersonIdInternal.GetHashCode();
                if (this.PersonId != null)
                    hashCode = hashCode * 59 + this.PersonId.GetHashCode();
                if (this.TenantId != null)
                    hashCode = hashCode * 59 + this.TenantId.GetHashCode();
                if (this.PersonalNumber != null)
                    hashCode = hashCode * 59 + this.PersonalNumber.GetHashCode();
                if (this.FullName != null)
                    hashCode = hashCode * 59 + this.FullName.GetHashCode();
                if (this.AccessExitDate != null)
                    hashCode = hashCode * 59 + this.AccessExitDate.GetHashCode();
                if (this.PersonType != null)
                    hashCode = hashCode * 59 + this.PersonType.GetHashCode();
                if (this.ValidationPeriod != null)
                    hashCode = hashCode * 59 + this.ValidationPeriod.GetHashCode();
                if (this.UpdatePeriod != null)
                    hashCode = hashCode * 59 + this.UpdatePeriod.GetHashCode();
                if (this.LastCardLinkValidation != null)
                    hashCode = hashCode * 59 + this.LastCardLinkValidation.GetHashCode();
                if (this.LastCardLinkAction != null)
                    hashCode = hashCode * 59 + this.LastCardLinkAction.GetHashCode();
                // The list hashes are folded from their elements in order, matching SequenceEqual
                // in Equals.
                if (this.Profiles != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Profiles);
                if (this.DoorGroups != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.DoorGroups);
                if (this.RoomZones != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.RoomZones);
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
            // No property rules are checked here, so validation returns no results. The null
            // checks on the required fields happen only in the constructor.
            yield break;
        }
    }
}

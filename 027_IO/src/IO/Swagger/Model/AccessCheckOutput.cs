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
    /// Serialized through both DataContract and Json.NET attributes. Members without DataMember,
    /// including the nested enums' own members, are not part of the contract.
    /// </summary>
    [DataContract]
    public class AccessCheckOutput :  IEquatable<AccessCheckOutput>, IValidatableObject
    {
        /// <summary>
        /// Gets or Sets AccessDecision
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum AccessDecisionEnum
        {
            /// <summary>
            /// Enum Unknown for value: Unknown
            /// </summary>
            [EnumMember(Value = "Unknown")]
            Unknown = 1,
            /// <summary>
            /// Enum AccessAllowed for value: AccessAllowed
            /// </summary>
            [EnumMember(Value = "AccessAllowed")]
            AccessAllowed = 2,
            /// <summary>
            /// Enum AccessDenied for value: AccessDenied
            /// </summary>
            [EnumMember(Value = "AccessDenied")]
            AccessDenied = 3
        }

        /// <summary>
        /// Gets or Sets AccessDecision
        /// </summary>
        [DataMember(Name = "AccessDecision", EmitDefaultValue = false)]
        public AccessDecisionEnum AccessDecision { get; set; }
        /// <summary>
        /// Gets or Sets AccessDenyReason
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum AccessDenyReasonEnum
        {
            /// <summary>
            /// Enum Unknown for value: Unknown
            /// </summary>
            [EnumMember(Value = "Unknown")]
            Unknown = 1,
            /// <summary>
            /// Enum PersonBlocked for value: PersonBlocked
            /// </summary>
            [EnumMember(Value = "PersonBlocked")]
            PersonBlocked = 2,
            /// <summary>
            /// Enum PersonAccessExitDateInPast for value: PersonAccessExitDateInPast
            /// </summary>
            [EnumMember(Value = "PersonAccessExitDateInPast")]
            PersonAccessExitDateInPast = 3,
            /// <summary>
            /// Enum AccessRightNotActive for value: AccessRightNotActive
            /// </summary>
            [EnumMember(Value = "AccessRightNotActive")]
            AccessRightNotActive = 4,
            /// <summary>
            /// Enum InsuficientSecurityLevel for value: InsuficientSecurityLevel
            /// </summary>
            [EnumMember(Value = "InsuficientSecurityLevel")]
            InsuficientSecurityLevel = 5,
            /// <summary>
            /// Enum AccessRightValidFromInFuture for value: AccessRightValidFromInFuture
            /// </summary>
            [EnumMember(Value = "AccessRightValidFromInFuture")]
            AccessRightValidFromInFuture = 6,
            /// <summary>
            /// Enum AssignmentValidFromInFuture for value: AssignmentValidFromInFuture
            /// </summary>
            [EnumMember(Value = "AssignmentValidFromInFuture")]
            AssignmentValidFromInFuture = 7,
            /// <summary>
            /// Enum AccessRightValidToInPast for value: AccessRightValidToInPast
            /// </summary>
            [EnumMember(Value = "AccessRightValidToInPast")]
            AccessRightValidToInPast = 8,
            /// <summary>
            /// Enum AssignmentValidToInPast for value: AssignmentValidToInPast
            /// </summary>
            [EnumMember(Value = "AssignmentValidToInPast")]
            AssignmentValidToInPast = 9,
            /// <summary>
            /// Enum TimeZoneNotValid for value: TimeZoneNotValid
            /// </summary>
            [EnumMember(Value = "TimeZoneNotValid")]
            TimeZoneNotValid = 10,
            /// <summary>
            /// Enum NoValidAccessRightAssignmentFound for value: NoValidAccessRightAssignmentFound
            /// </summary>
            [EnumMember(Value = "NoValidAccessRightAssignmentFound")]
            NoValidAccessRightAssignmentFound = 11,
            /// <summary>
            /// Enum NotTheRequestedAccessRight for value: NotTheRequestedAccessRight
            /// </summary>
            [EnumMember(Value = "NotTheRequestedAccessRight")]
            NotTheRequestedAccessRight = 12
        }

        /// <summary>
        /// Gets or Sets AccessDenyReason
        /// </summary>
        [DataMember(Name = "AccessDenyReason", EmitDefaultValue = false)]
        public AccessDenyReasonEnum AccessDenyReason { get; set; }
        /// <summary>
        /// Gets or Sets AccessAllowedCondition
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum AccessAllowedConditionEnum
        {
            /// <summary>
            /// Enum None for value: None
            /// </summary>
            [EnumMember(Value = "None")]
            None = 1,
            /// <summary>
            /// Enum PinRequired for value: PinRequired
            /// </summary>
            [EnumMember(Value = "PinRequired")]
            PinRequired = 2,
            /// <summary>
            /// Enum BioRequired for value: BioRequired
            /// </summary>
            [EnumMember(Value = "BioRequired")]
            BioRequired = 3
        }

        /// <summary>
        /// Gets or Sets AccessAllowedCondition
        /// </summary>
        [DataMember(Name = "AccessAllowedCondition", EmitDefaultValue = false)]
        public AccessAllowedConditionEnum AccessAllowedCondition { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="AccessCheckOutput" /> class.
        /// </summary>
        /// <param name="accessDecision">accessDecision (default to AccessDecisionEnum.Unknown).</param>
        /// <param name="accessDenyReason">accessDenyReason (default to AccessDenyReasonEnum.Unknown).</param>
        /// <param name="accessAllowedCondition">accessAllowedCondition (default to AccessAllowedConditionEnum.None).</param>
        /// <param name="checkedAccessRightId">Unique identifier of the Access Right checked against .</param>
        /// <param name="checkedPersonId">Unique identifier of the Person that the Access Right checked against .</param>
        /// <param name="checkedDateTime">DateTime in UTC of the check. Using server clock. .</param>
        public AccessCheckOutput(AccessDecisionEnum accessDecision = AccessDecisionEnum.Unknown, AccessDenyReasonEnum accessDenyReason = AccessDenyReasonEnum.Unknown, AccessAllowedConditionEnum accessAllowedCondition = AccessAllowedConditionEnum.None, string checkedAccessRightId = "AccessRight1", string checkedPersonId = "Person1", DateTime? checkedDateTime = null, List<Object> accessDecisionTree = null)
        {
            // The three enums number their members from 1, so any declared value differs from
            // default(T) = 0. EmitDefaultValue = false therefore drops only an undeclared 0 and
            // always writes a declared member.
            this.AccessDecision = accessDecision;
            // The deny reason is stored whatever the decision is. With the constructor defaults,
            // an allowed result still carries AccessDenyReasonEnum.Unknown.
            this.AccessDenyReason = accessDenyReason;
            // The default None means no PIN or biometric step is attached to this result.
            this.AccessAllowedCondition = accessAllowedCondition;
            // to ensure "checkedAccessRightId" is required (not null)
            if (checkedAccessRightId == null)
            {
                // A null identifier fails here, before any later field is assigned. An explicit
                // null overrides the "AccessRight1" default. An empty string is not rejected.
                throw new InvalidDataException("checkedAccessRightId is a required property for AccessCheckOutput and cannot be null");
            }
            else
            {
                this.CheckedAccessRightId = checkedAccessRightId;
            }
            // to ensure "checkedPersonId" is required (not null)
            if (checkedPersonId == null)
            {
                // The same rule applies as for the access right: only null is refused, and the
                // "Person1" default applies only when the argument is omitted.
                throw new InvalidDataException("checkedPersonId is a required property for AccessCheckOutput and cannot be null");
            }
            else
            {
                this.CheckedPersonId = checkedPersonId;
            }
            // to ensure "checkedDateTime" is required (not null)
            if (checkedDateTime == null)
            {
                // The parameter defaults to null, so any call that leaves out checkedDateTime
                // throws. A parameterless construction therefore always fails here.
                throw new InvalidDataException("checkedDateTime is a required property for AccessCheckOutput and cannot be null");
            }
            else
            {
                // The value is stored as given, with no conversion to UTC. Its Kind is whatever
                // the caller supplied.
                this.CheckedDateTime = checkedDateTime;
            }
            // This is the only optional field: null is accepted and stays null. Because
            // EmitDefaultValue is false, a null tree is left out of serialized output.
            this.AccessDecisionTree = accessDecisionTree;
        }
        
        /// <summary>
        /// Unique identifier of the Access Right checked against 
        /// </summary>
        /// <value>Unique identifier of the Access Right checked against </value>
        [DataMember(Name = "CheckedAccessRightId", EmitDefaultValue = false)]
        public string CheckedAccessRightId { get; set; }
        /// <summary>
        /// Unique identifier of the Person that the Access Right checked against 
        /// </summary>
        /// <value>Unique identifier of the Person that the Access Right checked against </value>
        [DataMember(Name = "CheckedPersonId", EmitDefaultValue = false)]
        public string CheckedPersonId { get; set; }
        /// <summary>
        /// DateTime in UTC of the check. Using server clock. 
        /// </summary>
        /// <value>DateTime in UTC of the check. Using server clock. </value>
        [DataMember(Name = "CheckedDateTime", EmitDefaultValue = false)]
        public DateTime? CheckedDateTime { get; set; }
        /// <summary>
        /// Gets or Sets AccessDecisionTree
        /// </summary>
        [DataMember(Name = "AccessDecisionTree", EmitDefaultValue = false)]
        public List<Object> AccessDecisionTree { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AccessCheckOutput {\n");
            // Enums append by member name, for example "AccessDenied", not by number.
            sb.Append("  AccessDecision: ").Append(AccessDecision).Append("\n");
            sb.Append("  AccessDenyReason: ").Append(AccessDenyReason).Append("\n");
            sb.Append("  AccessAllowedCondition: ").Append(AccessAllowedCondition).Append("\n");
            // A null string or null DateTime? appends nothing, so the line ends right after the
            // colon.
            sb.Append("  CheckedAccessRightId: ").Append(CheckedAccessRightId).Append("\n");
            sb.Append("  CheckedPersonId: ").Append(CheckedPersonId).Append("\n");
            sb.Append("  CheckedDateTime: ").Append(CheckedDateTime).Append("\n");
            // Appending the list gives its type name, not its elements.
            sb.Append("  AccessDecisionTree: ").Append(AccessDecisionTree).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The output uses Json.NET settings and attributes. StringEnumConverter writes the
            // enums as their EnumMember names.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A non-AccessCheckOutput input becomes null through "as" and so compares unequal.
            return this.Equals(input as AccessCheckOutput);
        }

        /// <summary>
        /// Returns true if AccessCheckOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of AccessCheckOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccessCheckOutput input)
        {
            if (input == null)
                return false;

            // The enum comparisons are value comparisons. String and DateTime? fields are equal
            // when both are null or when their values match.
            return 
                (
                    this.AccessDecision == input.AccessDecision ||
                    (this.AccessDecision.Equals(input.AccessDecision))
                ) && 
                (
                    this.AccessDenyReason == input.AccessDenyReason ||
                    (this.AccessDenyReason.Equals(input.AccessDenyReason))
                ) && 
                (
                    this.AccessAllowedCondition == input.AccessAllowedCondition ||
                    (this.AccessAllowedCondition.Equals(input.AccessAllowedCondition))
                ) && 
                (
                    this.CheckedAccessRightId == input.CheckedAccessRightId ||
                    (this.CheckedAccessRightId != null &&
                    this.CheckedAccessRightId.Equals(input.CheckedAccessRightId))
                ) && 
                (
                    this.CheckedPersonId == input.CheckedPersonId ||
                    (this.CheckedPersonId != null &&
                    this.CheckedPersonId.Equals(input.CheckedPersonId))
                ) && 
                (
                    this.CheckedDateTime == input.CheckedDateTime ||
                    (this.CheckedDateTime != null &&
                    this.CheckedDateTime.Equals(input.CheckedDateTime))
                ) && 
                (
                    this.AccessDecisionTree == input.AccessDecisionTree ||
                    this.AccessDecisionTree != null &&
                    input.AccessDecisionTree != null &&
                    this.AccessDecisionTree.SequenceEqual(input.AccessDecisionTree)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The multiply-add may exceed int range. Unchecked wrapping keeps it from throwing.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41 and the multiplier is 59 for each field. After the first step the
                // value is 41*59 + h1 = 2419 + h1, where h1 is the decision's hash.
                int hashCode = 41;
                hashCode = hashCode * 59 + this.AccessDecision.GetHashCode();
                hashCode = hashCode * 59 + this.AccessDenyReason.GetHashCode();
                hashCode = hashCode * 59 + this.AccessAllowedCondition.GetHashCode();
                // A null field is skipped rather than hashed, so it does not advance the running
                // value.
                if (this.CheckedAccessRightId != null)
                    hashCode = hashCode * 59 + this.CheckedAccessRightId.GetHashCode();
                if (this.CheckedPersonId != null)
                    hashCode = hashCode * 59 + this.CheckedPersonId.GetHashCode();
                if (this.CheckedDateTime != null)
                    hashCode = hashCode * 59 + this.CheckedDateTime.GetHashCode();
                // The tree list contributes a hash built from its items in order.
                if (this.AccessDecisionTree != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.AccessDecisionTree);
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
            // No property rules are checked here. Validation always reports success, and the
            // required-field checks live only in the constructor.
            yield break;
        }
    }
}

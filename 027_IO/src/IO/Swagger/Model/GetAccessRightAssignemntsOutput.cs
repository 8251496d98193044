using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using IO.Swagger.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// GetAccessRightAssignemntsOutput
    /// </summary>
    [DataContract]
    public class GetAccessRightAssignemntsOutput :  IEquatable<GetAccessRightAssignemntsOutput>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetAccessRightAssignemntsOutput" /> class.
        /// </summary>
        /// <param name="assignmentId">Assignment Id.</param>
        /// <param name="accessRightId">Access Right Id.</param>
        /// <param name="accessRightName">Access Right Description.</param>
        /// <param name="accessRightType">Access Right Type.</param>
        /// <param name="accessDomainId">Access Domain Id.</param>
        /// <param name="accessDomainName">Access Domain Name.</param>
        /// <param name="validFrom">Access Valid From.</param>
        /// <param name="validTo">Access Valid To.</param>
        /// <param name="securityLevel">Security Level from Person.</param>
        /// <param name="timeZoneId">Time Zone Id.</param>
        /// <param name="timeZoneName">Time Zone Name.</param>
        /// <param name="isOfficeModeEnabled">Tells if the assignment has Office Mode enabled..</param>
        /// <param name="personId">Person Id.</param>
        /// <param name="commentary">Commentary.</param>
        /// <param name="isAssignableToEmployee">Tells if the AR is assignable to Employee.</param>
        /// <param name="isAssignableToVisitor">Tells if the AR is assignable to Visitor.</param>
        /// <param name="isAssignableToContractor">Tells if the AR is assignable to Contractor.</param>
        /// <param name="visitId">Visit Id.</param>
        /// <param name="isOss">Open Soft Storage.</param>
        /// <param name="extendedLatchTimeActive">Extended Latch Time Active.</param>
        /// <param name="isUnassignedSortKey">Unassigned column sort key.</param>
        public GetAccessRightAssignemntsOutput(string assignmentId = "Assignment01", string accessRightId = "AccessRight01", string accessRightName = "AccessRight01", AccessRightType accessRightType = default(AccessRightType), string accessDomainId = "AccessDomain01", string accessDomainName = "AccessDomainName01", DateTime? validFrom = null, DateTime? validTo = null, int? securityLevel = 0, string timeZoneId = "TimeZone01", string timeZoneName = "TimeZone01", bool? isOfficeModeEnabled = false, string personId = "Person01", string commentary = "Comment01", bool? isAssignableToEmployee = true, bool? isAssignableToVisitor = false, bool? isAssignableToContractor = false, string visitId = "Visit01", bool? isOss = false, bool? extendedLatchTimeActive = false, int? isUnassignedSortKey = 0)
        {
            // to ensure "AssignmentId" is required (not null)
            if (assignmentId == null)
            {
                // A null assignment id is replaced by the same placeholder the parameter defaults
                // to, so AssignmentId is never null straight after construction, though the public
                // setter can still set it to null later.
                this.AssignmentId = "Assignment01";
            }
            else
            {
                this.AssignmentId = assignmentId;
            }
            // to ensure "AccessRightId" is required (not null)
            if (accessRightId == null)
            {
                // Passing null explicitly gives the same placeholder as omitting the argument, so
                // callers cannot use null to mean "no access right id" here.
                this.AccessRightId = "AccessRight01";
            }
            else
            {
                this.AccessRightId = accessRightId;
            }
            // to ensure "AccessRightName" is required (not null)
            if (accessRightName == null)
            {
                // The name falls back to the same placeholder text as the id, so an object built
                // with no arguments has AccessRightId and AccessRightName equal.
                this.AccessRightName = "AccessRight01";
            }
            else
            {
                this.AccessRightName = accessRightName;
            }
            // AccessRightType has no null fallback; when omitted it takes
            // default(AccessRightType), whatever that type defines as its default.
            this.AccessRightType = accessRightType;
            // to ensure "AccessDomainId" is required (not null)
            if (accessDomainId == null)
            {
                // Same null fallback rule as the other required strings: null and an omitted
                // argument both end up as the placeholder.
                this.AccessDomainId = "AccessDomain01";
            }
            else
            {
                this.AccessDomainId = accessDomainId;
            }
            // to ensure "AccessDomainName" is required (not null)
            if (accessDomainName == null)
            {
                // The domain name placeholder differs from the domain id placeholder, unlike the
                // access right id and name pair.
                this.AccessDomainName = "AccessDomainName01";
            }
            else
            {
                this.AccessDomainName = accessDomainName;
            }
            // ValidFrom and ValidTo are the only members kept null when not given, so an open
            // validity window survives construction and is left out of the JSON output.
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            // to ensure "SecurityLevel" is required (not null)
            if (securityLevel == null)
            {
                // A null security level becomes 0, and because the member uses
                // EmitDefaultValue=false, data contract serialization may then omit it even though
                // it was forced to be non-null here.
                this.SecurityLevel = 0;
            }
            else
            {
                this.SecurityLevel = securityLevel;
            }
            // to ensure "TimeZoneId" is required (not null)
            if (timeZoneId == null)
            {
                this.TimeZoneId = "TimeZone01";
            }
            else
            {
                this.TimeZoneId = timeZoneId;
            }
            // to ensure "TimeZoneName" is required (not null)
            if (timeZoneName == null)
            {
                this.TimeZoneName = "TimeZone01";
            }
            else
            {
                this.TimeZoneName = timeZoneName;
            }
            // to ensure "IsOfficeModeEnabled" is required (not null)
            if (isOfficeModeEnabled == null)
            {
                // Null becomes false, so a missing office mode flag cannot be told apart from an
                // explicit false after construction.
                this.IsOfficeModeEnabled = false;
            }
            else
            {
                this.IsOfficeModeEnabled = isOfficeModeEnabled;
            }
            // to ensure "PersonId" is required (not null)
            if (personId == null)
            {
                this.PersonId = "Person01";
            }
            else
            {
                this.PersonId = personId;
            }
            // to ensure "Commentary" is required (not null)
            if (commentary == null)
            {
                this.Commentary = "Comment01";
            }
            else
            {
                this.Commentary = commentary;
            }
            // to ensure "IsAssignableToEmployee" is required (not null)
            if (isAssignableToEmployee == null)
            {
                // Employee is the only assignability flag whose fallback is true; visitor and
                // contractor fall back to false.
                this.IsAssignableToEmployee = true;
            }
            else
            {
                this.IsAssignableToEmployee = isAssignableToEmployee;
            }
            // to ensure "IsAssignableToVisitor" is required (not null)
            if (isAssignableToVisitor == null)
            {
                // Null means not assignable to visitors, matching the parameter default.
                this.IsAssignableToVisitor = false;
            }
            else
            {
                this.IsAssignableToVisitor = isAssignableToVisitor;
            }
            // to ensure "IsAssignableToContractor" is required (not null)
            if (isAssignableToContractor == null)
            {
                // Null means not assignable to contractors, matching the parameter default.
                this.IsAssignableToContractor = false;
            }
            else
            {
                this.IsAssignableToContractor = isAssignableToContractor;
            }
            // to ensure "VisitId" is required (not null)
            if (visitId == null)
            {
                // Both PersonId and VisitId receive a placeholder, so every instance carries a
                // person id and a visit id at once unless a caller overwrites one with null.
                this.VisitId = "Visit01";
            }
            else
            {
                this.VisitId = visitId;
            }
            // to ensure "IsOss" is required (not null)
            if (isOss == null)
            {
                this.IsOss = false;
            }
            else
            {
                this.IsOss = isOss;
            }
            // to ensure "ExtendedLatchTimeActive" is required (not null)
            if (extendedLatchTimeActive == null)
            {
                this.ExtendedLatchTimeActive = false;
            }
            else
            {
                this.ExtendedLatchTimeActive = extendedLatchTimeActive;
            }
            // to ensure "IsUnassignedSortKey" is required (not null)
            if (isUnassignedSortKey == null)
            {
                // A null sort key becomes 0, the same value as the parameter default.
                this.IsUnassignedSortKey = 0;
            }
            else
            {
                this.IsUnassignedSortKey = isUnassignedSortKey;
            }
        }
        
        /// <summary>
        /// Assignment Id
        /// </summary>
        /// <value>Assignment Id</value>
        [DataMember(Name="AssignmentId", EmitDefaultValue=false)]
        public string AssignmentId { get; set; }

        /// <summary>
        /// Access Right Id
        /// </summary>
        /// <value>Access Right Id</value>
        [DataMember(Name="AccessRightId", EmitDefaultValue=false)]
        public string AccessRightId { get; set; }

        /// <summary>
        /// Access Right Description
        /// </summary>
        /// <value>Access Right Description</value>
        [DataMember(Name="AccessRightName", EmitDefaultValue=false)]
        public string AccessRightName { get; set; }

        /// <summary>
        /// Gets or Sets AccessRightType
        /// </summary>
        [DataMember(Name="AccessRightType", EmitDefaultValue=false)]
        public AccessRightType AccessRightType { get; set; }

        /// <summary>
        /// Access Domain Id
        /// </summary>
        /// <value>Access Domain Id</value>
        [DataMember(Name="AccessDomainId", EmitDefaultValue=false)]
        public string AccessDomainId { get; set; }

        /// <summary>
        /// Access Domain Name
        /// </summary>
        /// <value>Access Domain Name</value>
        [DataMember(Name="AccessDomainName", EmitDefaultValue=false)]
        public string AccessDomainName { get; set; }

        /// <summary>
        /// Access Valid From
        /// </summary>
        /// <value>Access Valid From</value>
        [DataMember(Name="ValidFrom", EmitDefaultValue=false)]
        public DateTime? ValidFrom { get; set; }

        /// <summary>
        /// Access Valid To
        /// </summary>
        /// <value>Access Valid To</value>
        [DataMember(Name="ValidTo", EmitDefaultValue=false)]
        public DateTime? ValidTo { get; set; }

        /// <summary>
        /// Security Level from Person
        /// </summary>
        /// <value>Security Level from Person</value>
        [DataMember(Name="SecurityLevel", EmitDefaultValue=false)]
        public int? SecurityLevel { get; set; }

        /// <summary>
        /// Time Zone Id
        /// </summary>
        /// <value>Time Zone Id</value>
        [DataMember(Name="TimeZoneId", EmitDefaultValue=false)]
        public string TimeZoneId { get; set; }

        /// <summary>
        /// Time Zone Name
        /// </summary>
        /// <value>Time Zone Name</value>
        [DataMember(Name="TimeZoneName", EmitDefaultValue=false)]
        public string TimeZoneName { get; set; }

        /// <summary>
        /// Tells if the assignment has Office Mode enabled.
        /// </summary>
        /// <value>Tells if the assignment has Office Mode enabled.</value>
        [DataMember(Name="IsOfficeModeEnabled", EmitDefaultValue=false)]
        public bool? IsOfficeModeEnabled { get; set; }

        /// <summary>
        /// Person Id
        /// </summary>
        /// <value>Person Id</value>
        [DataMember(Name="PersonId", EmitDefaultValue=false)]
        public string PersonId { get; set; }

        /// <summary>
        /// Commentary
        /// </summary>
        /// <value>Commentary</value>
        [DataMember(Name="Commentary", EmitDefaultValue=false)]
        public string Commentary { get; set; }

        /// <summary>
        /// Tells if the AR is assignable to Employee
        /// </summary>
        /// <value>Tells if the AR is assignable to Employee</value>
        [DataMember(Name="IsAssignableToEmployee", EmitDefaultValue=false)]
        public bool? IsAssignableToEmployee { get; set; }

        /// <summary>
        /// Tells if the AR is assignable to Visitor
        /// </summary>
        /// <value>Tells if the AR is assignable to Visitor</value>
        [DataMember(Name="IsAssignableToVisitor", EmitDefaultValue=false)]
        public bool? IsAssignableToVisitor { get; set; }

        /// <summary>
        /// Tells if the AR is assignable to Contractor
        /// </summary>
        /// <value>Tells if the AR is assignable to Contractor</value>
        [DataMember(Name="IsAssignableToContractor", EmitDefaultValue=false)]
        public bool? IsAssignableToContractor { get; set; }

        /// <summary>
        /// Visit Id
        /// </summary>
        /// <value>Visit Id</value>
        [DataMember(Name="VisitId", EmitDefaultValue=false)]
        public string VisitId { get; set; }

        /// <summary>
        /// Open Soft Storage
        /// </summary>
        /// <value>Open Soft Storage</value>
        [DataMember(Name="IsOss", EmitDefaultValue=false)]
        public bool? IsOss { get; set; }

        /// <summary>
        /// Extended Latch Time Active
        /// </summary>
        /// <value>Extended Latch Time Active</value>
        [DataMember(Name="ExtendedLatchTimeActive", EmitDefaultValue=false)]
        public bool? ExtendedLatchTimeActive { get; set; }

        /// <summary>
        /// Unassigned column sort key
        /// </summary>
        /// <value>Unassigned column sort key</value>
        [DataMember(Name="IsUnassignedSortKey", EmitDefaultValue=false)]
        public int? IsUnassignedSortKey { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Every field is written on its own line in declaration order, and null members give
            // an empty value after the label; ValidFrom and ValidTo use the current culture's
            // DateTime format.
            var sb = new StringBuilder();
            sb.Append("class GetAccessRightAssignemntsOutput {\n");
            sb.Append("  AssignmentId: ").Append(AssignmentId).Append("\n");
            sb.Append("  AccessRightId: ").Append(AccessRightId).Append("\n");
            sb.Append("  AccessRightName: ").Append(AccessRightName).Append("\n");
            sb.Append("  AccessRightType: ").Append(AccessRightType).Append("\n");
            sb.Append("  AccessDomainId: ").Append(AccessDomainId).Append("\n");
            sb.Append("  AccessDomainName: ").Append(AccessDomainName).Append("\n");
            sb.Append("  ValidFrom: ").Append(ValidFrom).Append("\n");
            sb.Append("  ValidTo: ").Append(ValidTo).Append("\n");
            sb.Append("  SecurityLevel: ").Append(SecurityLevel).Append("\n");
            sb.Append("  TimeZoneId: ").Append(TimeZoneId).Append("\n");
            sb.Append("  TimeZoneName: ").Append(TimeZoneName).Append("\n");
            sb.Append("  IsOfficeModeEnabled: ").Append(IsOfficeModeEnabled).Append("\n");
            sb.Append("  PersonId: ").Append(PersonId).Append("\n");
            sb.Append("  Commentary: ").Append(Commentary).Append("\n");
            sb.Append("  IsAssignableToEmployee: ").Append(IsAssignableToEmployee).Append("\n");
            sb.Append("  IsAssignableToVisitor: ").Append(IsAssignableToVisitor).Append("\n");
            sb.Append("  IsAssignableToContractor: ").Append(IsAssignableToContractor).Append("\n");
            sb.Append("  VisitId: ").Append(VisitId).Append("\n");
            sb.Append("  IsOss: ").Append(IsOss).Append("\n");
            sb.Append("  ExtendedLatchTimeActive: ").Append(ExtendedLatchTimeActive).Append("\n");
            sb.Append("  IsUnassignedSortKey: ").Append(IsUnassignedSortKey).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft.Json serializes the public properties, so null values are written unless
            // the serializer settings say otherwise; the DataMember names match the property
            // names.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not this type, including null, becomes null after the "as" cast
            // and so compares unequal.
            return this.Equals(input as GetAccessRightAssignemntsOutput);
        }

        /// <summary>
        /// Returns true if GetAccessRightAssignemntsOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of GetAccessRightAssignemntsOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(GetAccessRightAssignemntsOutput input)
        {
            if (input == null)
                return false;

            // Each field matches either by == or, when the left side is not null, by Equals, so
            // two nulls count as equal; string comparison is ordinal and case-sensitive.
            return 
                (
                    this.AssignmentId == input.AssignmentId ||
                    (this.AssignmentId != null &&
                    this.AssignmentId.Equals(input.AssignmentId))
                ) && 
                (
                    this.AccessRightId == input.AccessRightId ||
                    (this.AccessRightId != null &&
                    this.AccessRightId.Equals(input.AccessRightId))
                ) && 
                (
                    this.AccessRightName == input.AccessRightName ||
                    (this.AccessRightName != null &&
                    this.AccessRightName.Equals(input.AccessRightName))
                ) && 
                (
                    this.AccessRightType == input.AccessRightType ||
                    (this.AccessRightType != null &&
                    this.AccessRightType.Equals(input.AccessRightType))
                ) && 
                (
                    this.AccessDomainId == input.AccessDomainId ||
                    (this.AccessDomainId != null &&
                    this.AccessDomainId.Equals(input.AccessDomainId))
                ) && 
                (
                    this.AccessDomainName == input.AccessDomainName ||
                    (this.AccessDomainName != null &&
                    this.AccessDomainName.Equals(input.AccessDomainName))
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
                    this.SecurityLevel == input.SecurityLevel ||
                    (this.SecurityLevel != null &&
                    this.SecurityLevel.Equals(input.SecurityLevel))
                ) && 
                (
                    this.TimeZoneId == input.TimeZoneId ||
                    (this.TimeZoneId != null &&
                    this.TimeZoneId.Equals(input.TimeZoneId))
                ) && 
                (
                    this.TimeZoneName == input.TimeZoneName ||
                    (this.TimeZoneName != null &&
                    this.TimeZoneName.Equals(input.TimeZoneName))
                ) && 
                (
                    this.IsOfficeModeEnabled == input.IsOfficeModeEnabled ||
                    (this.IsOfficeModeEnabled != null &&
                    this.IsOfficeModeEnabled.Equals(input.IsOfficeModeEnabled))
                ) && 
                (
                    this.PersonId == input.PersonId ||
                    (this.PersonId != null &&
                    this.PersonId.Equals(input.PersonId))
                ) && 
                (
                    this.Commentary == input.Commentary ||
                    (this.Commentary != null &&
                    this.Commentary.Equals(input.Commentary))
                ) && 
                (
                    this.IsAssignableToEmployee == input.IsAssignableToEmployee ||
                    (this.IsAssignableToEmployee != null &&
                    this.IsAssignableToEmployee.Equals(input.IsAssignableToEmployee))
                ) && 
                (
                    this.IsAssignableToVisitor == input.IsAssignableToVisitor ||
                    (this.IsAssignableToVisitor != null &&
                    this.IsAssignableToVisitor.Equals(input.IsAssignableToVisitor))
                ) && 
                (
                    this.IsAssignableToContractor == input.IsAssignableToContractor ||
                    (this.IsAssignableToContractor != null &&
                    this.IsAssignableToContractor.Equals(input.IsAssignableToContractor))
                ) && 
                (
                    this.VisitId == input.VisitId ||
                    (this.VisitId != null &&
                    this.VisitId.Equals(input.VisitId))
                ) && 
                (
                    this.IsOss == input.IsOss ||
                    (this.IsOss != null &&
                    this.IsOss.Equals(input.IsOss))
                ) && 
                (
                    this.ExtendedLatchTimeActive == input.ExtendedLatchTimeActive ||
                    (this.ExtendedLatchTimeActive != null &&
                    this.ExtendedLatchTimeActive.Equals(input.ExtendedLatchTimeActive))
                ) && 
                (
                    this.IsUnassignedSortKey == input.IsUnassignedSortKey ||
                    (this.IsUnassignedSortKey != null &&
                    this.IsUnassignedSortKey.Equals(input.IsUnassignedSortKey))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The multiply-and-add chain may overflow int; unchecked lets it wrap instead of
            // throwing.
            unchecked // Overflow is fine, just wrap
            {
                // Null members are skipped rather than mixed in as zero. For example, with only
                // AssignmentId set the hash is 41 * 59 + AssignmentId.GetHashCode(), which is 2419
                // plus the string hash.
                int hashCode = 41;
                if (this.AssignmentId != null)
                    hashCode = hashCode * 59 + this.AssignmentId.GetHashCode();
                if (this.AccessRightId != null)
                    hashCode = hashCode * 59 + this.AccessRightId.GetHashCode();
                if (this.AccessRightName != null)
                    hashCode = hashCode * 59 + this.AccessRightName.GetHashCode();
                if (this.AccessRightType != null)
                    hashCode = hashCode * 59 + this.AccessRightType.GetHashCode();
                if (this.AccessDomainId != null)
                    hashCode = hashCode * 59 + this.AccessDomainId.GetHashCode();
                if (this.AccessDomainName != null)
                    hashCode = hashCode * 59 + this.AccessDomainName.GetHashCode();
                if (this.ValidFrom != null)
                    hashCode = hashCode * 59 + this.ValidFrom.GetHashCode();
                if (this.ValidTo != null)
                    hashCode = hashCode * 59 + this.ValidTo.GetHashCode();
                if (this.SecurityLevel != null)
                    hashCode = hashCode * 59 + this.SecurityLevel.GetHashCode();
                if (this.TimeZoneId != null)
                    hashCode = hashCode * 59 + this.TimeZoneId.GetHashCode();
                if (this.TimeZoneName != null)
                    hashCode = hashCode * 59 + this.TimeZoneName.GetHashCode();
                if (this.IsOfficeModeEnabled != null)
                    hashCode = hashCode * 59 + this.IsOfficeModeEnabled.GetHashCode();
                if (this.PersonId != null)
                    hashCode = hashCode * 59 + this.PersonId.GetHashCode();
                if (this.Commentary != null)
                    hashCode = hashCode * 59 + this.Commentary.GetHashCode();
                if (this.IsAssignableToEmployee != null)
                    hashCode = hashCode * 59 + this.IsAssignableToEmployee.GetHashCode();
                if (this.IsAssignableToVisitor != null)
                    hashCode = hashCode * 59 + this.IsAssignableToVisitor.GetHashCode();
                if (this.IsAssignableToContractor != null)
                    hashCode = hashCode * 59 + this.IsAssignableToContractor.GetHashCode();
                if (this.VisitId != null)
                    hashCode = hashCode * 59 + this.VisitId.GetHashCode();
                if (this.IsOss != null)
                    hashCode = hashCode * 59 + this.IsOss.GetHashCode();
                if (this.ExtendedLatchTimeActive != null)
                    hashCode = hashCode * 59 + this.ExtendedLatchTimeActive.GetHashCode();
                if (this.IsUnassignedSortKey != null)
                    hashCode = hashCode * 59 + this.IsUnassignedSortKey.GetHashCode();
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
            // No rules are checked, so validation always passes.
            yield break;
        }
    }
}

/*
 * Holds one access domain record as a serializable data object. The constructor fills every
 * property, substitutes fixed defaults when an optional argument is null, and throws when either
 * of the two required identifiers is null. After that, values change only through the public
 * setters. ToString and ToJson turn the current property values into text. Equals and GetHashCode
 * visit the same properties in the same order, so a property added to the class must be added to
 * both methods and to ToString to keep them in step.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// DataContract makes Json.NET include only members that carry DataMember, under the Name given
    /// there. Every member sets EmitDefaultValue=false, so a property that is null is left out of
    /// the output rather than written as null.
    /// </summary>
    [DataContract]
    public class AccessDomainOutput4 : IEquatable<AccessDomainOutput4>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessDomainOutput4" /> class.
        /// </summary>
        /// <param name="accessDomainIdInternal">AccessDomainIdInternal (required).</param>
        /// <param name="accessDomainId">AccessDomainId (required).</param>
        /// <param name="accessDomainNr">AccessDomainNr (default to 1).</param>
        /// <param name="displayName">DisplayName (default to &quot;&quot;).</param>
        /// <param name="description">Description (default to &quot;&quot;).</param>
        /// <param name="categoryId">CategoryId (default to 1).</param>
        /// <param name="validationDateToDefault">ValidationDateToDefault (default to 0).</param>
        /// <param name="specificUpdatePeriodChangeable">SpecificUpdatePeriodChangeable (default to 0).</param>
        /// <param name="virtualNetworkActive">VirtualNetworkActive (default to 0).</param>
        /// <param name="segData">SegData (default to &quot;&quot;).</param>
        /// <param name="actuatorVersion">ActuatorVersion (default to 0).</param>
        /// <param name="actuatorTechnology">ActuatorTechnology (default to 0).</param>
        /// <param name="assignedToGroupController">AssignedToGroupController (default to 0).</param>
        /// <param name="validFrom">ValidFrom.</param>
        /// <param name="validTo">ValidTo.</param>
        /// <param name="multiprofileEnabled">MultiprofileEnabled (default to 0).</param>
        /// <param name="timeZoneBehaviour">TimeZoneBehaviour (default to 0).</param>
        /// <param name="depotBrileDex">DepotBrileDex.</param>
        /// <param name="accessDomainType">AccessDomainType.</param>
        /// <param name="ossNumberOfTimeProfilesOnUserMedium">OssNumberOfTimeProfilesOnUserMedium.</param>
        /// <param name="ossNumberOfIndividualRightsOnUserMedium">OssNumberOfIndividualRightsOnUserMedium.</param>
        public AccessDomainOutput4(int? accessDomainIdInternal = 1, string accessDomainId = "", int? accessDomainNr = 1, string displayName = "", string description = "", int? categoryId = 1, int? validationDateToDefault = 0, int? specificUpdatePeriodChangeable = 0, int? virtualNetworkActive = 0, string segData = "", int? actuatorVersion = 0, int? actuatorTechnology = 0, int? assignedToGroupController = 0, DateTime? validFrom = null, DateTime? validTo = null, int? multiprofileEnabled = 0, int? timeZoneBehaviour = 0, int? depotBrileDex = null, AccessDomainType accessDomainType = default(AccessDomainType), Byte[] ossNumberOfTimeProfilesOnUserMedium = null, int? ossNumberOfIndividualRightsOnUserMedium = null)
        {
            // to ensure "accessDomainIdInternal" is required (not null)
            if (accessDomainIdInternal == null)
            {
                // The parameter defaults to 1, so this throw happens only when a caller passes
                // null explicitly. InvalidDataException is the System.IO exception type.
                throw new InvalidDataException("accessDomainIdInternal is a required property for AccessDomainOutput4 and cannot be null");
            }
            else
            {
                // The value is stored as given with no range check, so 0 or a negative number is
                // accepted.
                this.AccessDomainIdInternal = accessDomainIdInternal;
            }
            // to ensure "accessDomainId" is required (not null)
            if (accessDomainId == null)
            {
                // An omitted argument passes this check because the parameter's default is not
                // null. Only an explicit null reaches this throw, and no instance is created in
                // that case.
                throw new InvalidDataException("accessDomainId is a required property for AccessDomainOutput4 and cannot be null");
            }
            else
            {
                // Any non-null string is stored unchanged, including an empty or whitespace-only
                // one. The constructor does no trimming or format checking.
                this.AccessDomainId = accessDomainId;
            }
            // use default value if no "accessDomainNr" provided
            if (accessDomainNr == null)
            {
                // Passing null explicitly, as in accessDomainNr: null, lands here and stores 1,
                // the same value an omitted argument gets. The property is therefore non-null
                // right after construction, although the public setter can assign null later.
                this.AccessDomainNr = (int?)1;
            }
            else
            {
                this.AccessDomainNr = accessDomainNr;
            }
            // use default value if no "displayName" provided
            if (displayName == null)
            {
                // Null becomes an empty string, so ToString, Equals and the JSON output see an
                // empty value here instead of a missing one. A null assigned later through the
                // setter is stored as is.
                this.DisplayName = "";
            }
            else
            {
                this.DisplayName = displayName;
            }
            // use default value if no "description" provided
            if (description == null)
            {
                this.Description = "";
            }
            else
            {
                this.Description = description;
            }
            // use default value if no "categoryId" provided
            if (categoryId == null)
            {
                // CategoryId falls back to 1, matching its parameter default, so explicit null and
                // an omitted argument give the same result.
                this.CategoryId = (int?)1;
            }
            else
            {
                this.CategoryId = categoryId;
            }
            // use default value if no "validationDateToDefault" provided
            if (validationDateToDefault == null)
            {
                // The int? settings in this run of blocks fall back to 0 on null. Nothing limits
                // them to 0 and 1, so any integer passed in is stored unchanged.
                this.ValidationDateToDefault = (int?)0;
            }
            else
            {
                this.ValidationDateToDefault = validationDateToDefault;
            }
            // use default value if no "specificUpdatePeriodChangeable" provided
            if (specificUpdatePeriodChangeable == null)
            {
                this.SpecificUpdatePeriodChangeable = (int?)0;
            }
            else
            {
                this.SpecificUpdatePeriodChangeable = specificUpdatePeriodChangeable;
            }
            // use default value if no "virtualNetworkActive" provided
            if (virtualNetworkActive == null)
            {
                this.VirtualNetworkActive = (int?)0;
            }
            else
            {
                this.VirtualNetworkActive = virtualNetworkActive;
            }
            // use default value if no "segData" provided
            if (segData == null)
            {
                // As with DisplayName and Description, an empty string replaces null. The member
                // therefore stays in the JSON, because EmitDefaultValue=false drops only nulls,
                // not empty strings.
                this.SegData = "";
            }
            else
            {
                this.SegData = segData;
            }
            // use default value if no "actuatorVersion" provided
            if (actuatorVersion == null)
            {
                this.ActuatorVersion = (int?)0;
            }
            else
            {
                this.ActuatorVersion = actuatorVersion;
            }
            // use default value if no "actuatorTechnology" provided
            if (actuatorTechnology == null)
            {
                this.ActuatorTechnology = (int?)0;
            }
            else
            {
                this.ActuatorTechnology = actuatorTechnology;
            }
            // use default value if no "assignedToGroupController" provided
            if (assignedToGroupController == null)
            {
                this.AssignedToGroupController = (int?)0;
            }
            else
            {
                this.AssignedToGroupController = assignedToGroupController;
            }
            // ValidFrom and ValidTo have no fallback and stay null unless given, which omits them
            // from the JSON. The constructor does not check that ValidFrom comes before ValidTo.
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            // use default value if no "multiprofileEnabled" provided
            if (multiprofileEnabled == null)
            {
                this.MultiprofileEnabled = (int?)0;
            }
            else
            {
                this.MultiprofileEnabled = multiprofileEnabled;
            }
            // use default value if no "timeZoneBehaviour" provided
            if (timeZoneBehaviour == null)
            {
                this.TimeZoneBehaviour = (int?)0;
            }
            else
            {
                this.TimeZoneBehaviour = timeZoneBehaviour;
            }
            // The remaining members are copied as passed, with no default substitution.
            // DepotBrileDex and OssNumberOfIndividualRightsOnUserMedium stay null when omitted.
            this.DepotBrileDex = depotBrileDex;
            // When omitted, this takes default(AccessDomainType). By C# rules that is null if the
            // type is a class and its zero value if it is an enum or struct.
            this.AccessDomainType = accessDomainType;
            // Only the array reference is stored. Later changes the caller makes to the same array
            // show through this property, and no copy is made here.
            this.OssNumberOfTimeProfilesOnUserMedium = ossNumberOfTimeProfilesOnUserMedium;
            this.OssNumberOfIndividualRightsOnUserMedium = ossNumberOfIndividualRightsOnUserMedium;
        }
        
        /// <summary>
        /// Gets or Sets AccessDomainIdInternal
        /// </summary>
        [DataMember(Name="AccessDomainIdInternal", EmitDefaultValue=false)]
        public int? AccessDomainIdInternal { get; set; }

        /// <summary>
        /// Gets or Sets AccessDomainId
        /// </summary>
        [DataMember(Name="AccessDomainId", EmitDefaultValue=false)]
        public string AccessDomainId { get; set; }

        /// <summary>
        /// Gets or Sets AccessDomainNr
        /// </summary>
        [DataMember(Name="AccessDomainNr", EmitDefaultValue=false)]
        public int? AccessDomainNr { get; set; }

        /// <summary>
        /// Gets or Sets DisplayName
        /// </summary>
        [DataMember(Name="DisplayName", EmitDefaultValue=false)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name="Description", EmitDefaultValue=false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets CategoryId
        /// </summary>
        [DataMember(Name="CategoryId", EmitDefaultValue=false)]
        public int? CategoryId { get; set; }

        /// <summary>
        /// Gets or Sets ValidationDateToDefault
        /// </summary>
        [DataMember(Name="ValidationDateToDefault", EmitDefaultValue=false)]
        public int? ValidationDateToDefault { get; set; }

        /// <summary>
        /// Gets or Sets SpecificUpdatePeriodChangeable
        /// </summary>
        [DataMember(Name="SpecificUpdatePeriodChangeable", EmitDefaultValue=false)]
        public int? SpecificUpdatePeriodChangeable { get; set; }

        /// <summary>
        /// Gets or Sets VirtualNetworkActive
        /// </summary>
        [DataMember(Name="VirtualNetworkActive", EmitDefaultValue=false)]
        public int? VirtualNetworkActive { get; set; }

        /// <summary>
        /// Gets or Sets SegData
        /// </summary>
        [DataMember(Name="SegData", EmitDefaultValue=false)]
        public string SegData { get; set; }

        /// <summary>
        /// Gets or Sets ActuatorVersion
        /// </summary>
        [DataMember(Name="ActuatorVersion", EmitDefaultValue=false)]
        public int? ActuatorVersion { get; set; }

        /// <summary>
        /// Gets or Sets ActuatorTechnology
        /// </summary>
        [DataMember(Name="ActuatorTechnology", EmitDefaultValue=false)]
        public int? ActuatorTechnology { get; set; }

        /// <summary>
        /// Gets or Sets AssignedToGroupController
        /// </summary>
        [DataMember(Name="AssignedToGroupController", EmitDefaultValue=false)]
        public int? AssignedToGroupController { get; set; }

        /// <summary>
        /// Gets or Sets ValidFrom
        /// </summary>
        [DataMember(Name="ValidFrom", EmitDefaultValue=false)]
        public DateTime? ValidFrom { get; set; }

        /// <summary>
        /// Gets or Sets ValidTo
        /// </summary>
        [DataMember(Name="ValidTo", EmitDefaultValue=false)]
        public DateTime? ValidTo { get; set; }

        /// <summary>
        /// Gets or Sets MultiprofileEnabled
        /// </summary>
        [DataMember(Name="MultiprofileEnabled", EmitDefaultValue=false)]
        public int? MultiprofileEnabled { get; set; }

        /// <summary>
        /// Gets or Sets TimeZoneBehaviour
        /// </summary>
        [DataMember(Name="TimeZoneBehaviour", EmitDefaultValue=false)]
        public int? TimeZoneBehaviour { get; set; }

        /// <summary>
        /// Gets or Sets DepotBrileDex
        /// </summary>
        [DataMember(Name="DepotBrileDex", EmitDefaultValue=false)]
        public int? DepotBrileDex { get; set; }

        /// <summary>
        /// Gets or Sets AccessDomainType
        /// </summary>
        [DataMember(Name="AccessDomainType", EmitDefaultValue=false)]
        public AccessDomainType AccessDomainType { get; set; }

        /// <summary>
        /// Gets or Sets OssNumberOfTimeProfilesOnUserMedium
        /// </summary>
        [DataMember(Name="OssNumberOfTimeProfilesOnUserMedium", EmitDefaultValue=false)]
        public byte[] OssNumberOfTimeProfilesOnUserMedium { get; set; }

        /// <summary>
        /// Gets or Sets OssNumberOfIndividualRightsOnUserMedium
        /// </summary>
        [DataMember(Name="OssNumberOfIndividualRightsOnUserMedium", EmitDefaultValue=false)]
        public int? OssNumberOfIndividualRightsOnUserMedium { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line text with a header line, one indented line per property in
            // declaration order, and a closing brace. StringBuilder.Append adds nothing for a null
            // value, so a null property prints as its name, a colon and a space with nothing after
            // it, for example "  ValidFrom: " followed by a newline.
            var sb = new StringBuilder();
            sb.Append("class AccessDomainOutput4 {\n");
            // Nullable numbers are appended through their ToString, so an AccessDomainIdInternal
            // of 1 prints as "  AccessDomainIdInternal: 1".
            sb.Append("  AccessDomainIdInternal: ").Append(AccessDomainIdInternal).Append("\n");
            sb.Append("  AccessDomainId: ").Append(AccessDomainId).Append("\n");
            sb.Append("  AccessDomainNr: ").Append(AccessDomainNr).Append("\n");
            sb.Append("  DisplayName: ").Append(DisplayName).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  CategoryId: ").Append(CategoryId).Append("\n");
            sb.Append("  ValidationDateToDefault: ").Append(ValidationDateToDefault).Append("\n");
            sb.Append("  SpecificUpdatePeriodChangeable: ").Append(SpecificUpdatePeriodChangeable).Append("\n");
            sb.Append("  VirtualNetworkActive: ").Append(VirtualNetworkActive).Append("\n");
            sb.Append("  SegData: ").Append(SegData).Append("\n");
            sb.Append("  ActuatorVersion: ").Append(ActuatorVersion).Append("\n");
            sb.Append("  ActuatorTechnology: ").Append(ActuatorTechnology).Append("\n");
            sb.Append("  AssignedToGroupController: ").Append(AssignedToGroupController).Append("\n");
            // A DateTime is formatted by its ToString, which uses the current culture, so the text
            // for ValidFrom and ValidTo depends on the thread's culture settings.
            sb.Append("  ValidFrom: ").Append(ValidFrom).Append("\n");
            sb.Append("  ValidTo: ").Append(ValidTo).Append("\n");
            sb.Append("  MultiprofileEnabled: ").Append(MultiprofileEnabled).Append("\n");
            sb.Append("  TimeZoneBehaviour: ").Append(TimeZoneBehaviour).Append("\n");
            sb.Append("  DepotBrileDex: ").Append(DepotBrileDex).Append("\n");
            sb.Append("  AccessDomainType: ").Append(AccessDomainType).Append("\n");
            sb.Append("  OssNumberOfTimeProfilesOnUserMedium: ").Append(OssNumberOfTimeProfilesOnUserMedium).Append("\n");
            sb.Append("  OssNumberOfIndividualRightsOnUserMedium: ").Append(OssNumberOfIndividualRightsOnUserMedium).Append("\n");
            // Every line, including this closing one, ends with a newline, so concatenating
            // several dumps keeps them on separate lines.
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET follows the DataContract attributes, so the output uses the DataMember
            // names and omits members that are null. Formatting.Indented puts each member on its
            // own line. The method is virtual, so a subclass can replace this output.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast gives null both for a null argument and for an object of an unrelated
            // type. The typed overload returns false for null, so these comparisons yield false
            // instead of throwing.
            return this.Equals(input as AccessDomainOutput4);
        }

        /// <summary>
        /// Returns true if AccessDomainOutput4 instances are equal
        /// </summary>
        /// <param name="input">Instance of AccessDomainOutput4 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccessDomainOutput4 input)
        {
            // A null argument is never equal, whatever values this instance holds.
            if (input == null)
                return false;

            // Each clause first tries ==, which for int?, DateTime? and string is true when both
            // sides are null or both hold equal values. Only if that fails does it call Equals on
            // a non-null left side. String comparison is ordinal and case-sensitive, so "ab" and
            // "AB" differ. The clauses are joined with &&, so the first property that differs ends
            // the check. For example, two instances that differ only in CategoryId, 1 against 2,
            // stop at that clause and return false.
            return 
                (
                    this.AccessDomainIdInternal == input.AccessDomainIdInternal ||
                    (this.AccessDomainIdInternal != null &&
                    this.AccessDomainIdInternal.Equals(input.AccessDomainIdInternal))
                ) && 
                (
                    this.AccessDomainId == input.AccessDomainId ||
                    (this.AccessDomainId != null &&
                    this.AccessDomainId.Equals(input.AccessDomainId))
                ) && 
                (
                    this.AccessDomainNr == input.AccessDomainNr ||
                    (this.AccessDomainNr != null &&
                    this.AccessDomainNr.Equals(input.AccessDomainNr))
                ) && 
                (
                    this.DisplayName == input.DisplayName ||
                    (this.DisplayName != null &&
                    this.DisplayName.Equals(input.DisplayName))
                ) && 
                (
                    this.Description == input.Description ||
                    (this.Description != null &&
                    this.Description.Equals(input.Description))
                ) && 
                (
                    this.CategoryId == input.CategoryId ||
                    (this.CategoryId != null &&
                    this.CategoryId.Equals(input.CategoryId))
                ) && 
                (
                    this.ValidationDateToDefault == input.ValidationDateToDefault ||
                    (this.ValidationDateToDefault != null &&
                    this.ValidationDateToDefault.Equals(input.ValidationDateToDefault))
                ) && 
                (
                    this.SpecificUpdatePeriodChangeable == input.SpecificUpdatePeriodChangeable ||
                    (this.SpecificUpdatePeriodChangeable != null &&
                    this.SpecificUpdatePeriodChangeable.Equals(input.SpecificUpdatePeriodChangeable))
                ) && 
                (
                    this.VirtualNetworkActive == input.VirtualNetworkActive ||
                    (this.VirtualNetworkActive != null &&
                    this.VirtualNetworkActive.Equals(input.VirtualNetworkActive))
                ) && 
                (
                    this.SegData == input.SegData ||
                    (this.SegData != null &&
                    this.SegData.Equals(input.SegData))
                ) && 
                (
                    this.ActuatorVersion == input.ActuatorVersion ||
                    (this.ActuatorVersion != null &&
                    this.ActuatorVersion.Equals(input.ActuatorVersion))
                ) && 
                (
                    this.ActuatorTechnology == input.ActuatorTechnology ||
                    (this.ActuatorTechnology != null &&
                    this.ActuatorTechnology.Equals(input.ActuatorTechnology))
                ) && 
                (
                    this.AssignedToGroupController == input.AssignedToGroupController ||
                    (this.AssignedToGroupController != null &&
                    this.AssignedToGroupController.Equals(input.AssignedToGroupController))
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
                    this.MultiprofileEnabled == input.MultiprofileEnabled ||
                    (this.MultiprofileEnabled != null &&
                    this.MultiprofileEnabled.Equals(input.MultiprofileEnabled))
                ) && 
                (
                    this.TimeZoneBehaviour == input.TimeZoneBehaviour ||
                    (this.TimeZoneBehaviour != null &&
                    this.TimeZoneBehaviour.Equals(input.TimeZoneBehaviour))
                ) && 
                (
                    this.DepotBrileDex == input.DepotBrileDex ||
                    (this.DepotBrileDex != null &&
                    this.DepotBrileDex.Equals(input.DepotBrileDex))
                ) && 
                (
                    this.AccessDomainType == input.AccessDomainType ||
                    this.AccessDomainType.Equals(input.AccessDomainType)
                ) && 
                (
                    this.OssNumberOfTimeProfilesOnUserMedium == input.OssNumberOfTimeProfilesOnUserMedium ||
                    (this.OssNumberOfTimeProfilesOnUserMedium != null &&
                    this.OssNumberOfTimeProfilesOnUserMedium.Equals(input.OssNumberOfTimeProfilesOnUserMedium))
                ) && 
                (
                    this.OssNumberOfIndividualRightsOnUserMedium == input.OssNumberOfIndividualRightsOnUserMedium ||
                    (this.OssNumberOfIndividualRightsOnUserMedium != null &&
                    this.OssNumberOfIndividualRightsOnUserMedium.Equals(input.OssNumberOfIndividualRightsOnUserMedium))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked makes the repeated multiplication wrap around on overflow instead of
            // throwing OverflowException, even in a build that enables checked arithmetic.
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41. For each non-null member in declaration order, it multiplies the
                // running value by 59 and adds that member's hash. Worked example: with
                // AccessDomainIdInternal = 1, whose int hash is 1, the first step gives 41 * 59 +
                // 1 = 2420. The next non-null member multiplies 2420 by 59 again before adding its
                // own hash.
                int hashCode = 41;
                // A null member is skipped and adds no step at all, so null and zero hash
                // differently. If AccessDomainNr is null, the running value passes through
                // untouched. If it is 0, the value is still multiplied by 59.
                if (this.AccessDomainIdInternal != null)
                    hashCode = hashCode * 59 + this.AccessDomainIdInternal.GetHashCode();
                if (this.AccessDomainId != null)
                    hashCode = hashCode * 59 + this.AccessDomainId.GetHashCode();
                if (this.AccessDomainNr != null)
                    hashCode = hashCode * 59 + this.AccessDomainNr.GetHashCode();
                if (this.DisplayName != null)
                    hashCode = hashCode * 59 + this.DisplayName.GetHashCode();
                if (this.Description != null)
                    hashCode = hashCode * 59 + this.Description.GetHashCode();
                if (this.CategoryId != null)
                    hashCode = hashCode * 59 + this.CategoryId.GetHashCode();
                if (this.ValidationDateToDefault != null)
                    hashCode = hashCode * 59 + this.ValidationDateToDefault.GetHashCode();
                if (this.SpecificUpdatePeriodChangeable != null)
                    hashCode = hashCode * 59 + this.SpecificUpdatePeriodChangeable.GetHashCode();
                if (this.VirtualNetworkActive != null)
                    hashCode = hashCode * 59 + this.VirtualNetworkActive.GetHashCode();
                if (this.SegData != null)
                    hashCode = hashCode * 59 + this.SegData.GetHashCode();
                if (this.ActuatorVersion != null)
                    hashCode = hashCode * 59 + this.ActuatorVersion.GetHashCode();
                if (this.ActuatorTechnology != null)
                    hashCode = hashCode * 59 + this.ActuatorTechnology.GetHashCode();
                if (this.AssignedToGroupController != null)
                    hashCode = hashCode * 59 + this.AssignedToGroupController.GetHashCode();
                // A nullable DateTime's hash comes from the underlying DateTime. Two instants that
                // compare equal through == therefore give the same hash, in step with the Equals
                // clause.
                if (this.ValidFrom != null)
                    hashCode = hashCode * 59 + this.ValidFrom.GetHashCode();
                if (this.ValidTo != null)
                    hashCode = hashCode * 59 + this.ValidTo.GetHashCode();
                if (this.MultiprofileEnabled != null)
                    hashCode = hashCode * 59 + this.MultiprofileEnabled.GetHashCode();
                if (this.TimeZoneBehaviour != null)
                    hashCode = hashCode * 59 + this.TimeZoneBehaviour.GetHashCode();
                if (this.DepotBrileDex != null)
                    hashCode = hashCode * 59 + this.DepotBrileDex.GetHashCode();
                // AccessDomainType is mixed in on every call, unlike the nullable members around
                // it.
                hashCode = hashCode * 59 + this.AccessDomainType.GetHashCode();
                if (this.OssNumberOfTimeProfilesOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfTimeProfilesOnUserMedium.GetHashCode();
                if (this.OssNumberOfIndividualRightsOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfIndividualRightsOnUserMedium.GetHashCode();
                // The hash reads the public, settable properties. Changing any of them after the
                // instance is stored in a HashSet or used as a Dictionary key changes its hash,
                // and the collection can no longer find it.
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <return>Validation Result</return>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // The iterator yields nothing, so DataAnnotations validation through this interface
            // reports no errors for any instance. The constructor's two null checks are the only
            // checks this class performs.
            yield break;
        }
    }
}

using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model {
    /// <summary>
    /// AccessDomainOutput6
    /// </summary>
    [DataContract]
    public class AccessDomainOutput6 :  IEquatable<AccessDomainOutput6>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccessDomainOutput6" /> class.
        /// </summary>
        /// <param name="accessDomainIdInternal">Access domain internal database id (required) (default to 1).</param>
        /// <param name="accessDomainId">Data management unique access domain id (required).</param>
        /// <param name="accessDomainNr">Access domain number as presented on mobile access data medium(-s) (required) (default to 1).</param>
        /// <param name="displayName">Display name (required) (default to &quot;&quot;).</param>
        /// <param name="description">Description (required) (default to &quot;&quot;).</param>
        /// <param name="categoryId">Category identifier (required) (default to 1).</param>
        /// <param name="validationDateToDefault">Validation date to default (required) (default to 0).</param>
        /// <param name="specificUpdatePeriodChangeable">Specific validation period is changeable (required) (default to 0).</param>
        /// <param name="virtualNetworkActive">Virtual network active (required) (default to 0).</param>
        /// <param name="segData">Segment data (required) (default to &quot;&quot;).</param>
        /// <param name="actuatorVersion">Actuator version (required) (default to 0).</param>
        /// <param name="actuatorTechnology">Actuator technology (required) (default to 0).</param>
        /// <param name="assignedToGroupController">Assigned to group controller (required) (default to 0).</param>
        /// <param name="validFrom">Validation date start.</param>
        /// <param name="validTo">Validation date end.</param>
        /// <param name="multiprofileEnabled">Multiprofile enabled (required) (default to 0).</param>
        /// <param name="timeZoneBehaviour">Time zone behaviour (required) (default to 0).</param>
        /// <param name="depotBrileDex">Identifier of selected depot  0 = no depot management  &gt; 0 = id of selected depot  (nullable) .</param>
        /// <param name="accessDomainType">Access domain type (required).</param>
        /// <param name="ossNumberOfTimeProfilesOnUserMedium">OSS number of time profiles on user medium.</param>
        /// <param name="ossNumberOfIndividualRightsOnUserMedium">OSS number of individual rights on user medium.</param>
        public AccessDomainOutput6(int? accessDomainIdInternal = 1, string accessDomainId = "", int? accessDomainNr = 1, string displayName = "", string description = "", int? categoryId = 1, int? validationDateToDefault = 0, int? specificUpdatePeriodChangeable = 0, int? virtualNetworkActive = 0, string segData = "", int? actuatorVersion = 0, int? actuatorTechnology = 0, int? assignedToGroupController = 0, DateTime? validFrom = default(DateTime?), DateTime? validTo = default(DateTime?), int? multiprofileEnabled = 0, int? timeZoneBehaviour = 0, int? depotBrileDex = default(int?), AccessDomainType accessDomainType = (AccessDomainType)0, byte[] ossNumberOfTimeProfilesOnUserMedium = default(byte[]), int? ossNumberOfIndividualRightsOnUserMedium = default(int?))
        {
            // to ensure "accessDomainIdInternal" is required (not null)
            if (accessDomainIdInternal == null)
            {
                // Only an explicit null reaches this branch, because an omitted argument takes the
                // parameter default of 1. Unlike the fields below, a null here is rejected rather
                // than replaced.
                throw new InvalidDataException("accessDomainIdInternal is a required property for AccessDomainOutput6 and cannot be null");
            }
            else
            {
                // Any non-null value is kept as given. Zero and negative numbers are not checked.
                this.AccessDomainIdInternal = accessDomainIdInternal;
            }
            // to ensure "accessDomainId" is required (not null)
            if (accessDomainId == null)
            {
                // An empty string passes this check; only null is rejected. The parameter default
                // is "", so a caller who leaves this argument out gets an empty id, not an
                // exception.
                throw new InvalidDataException("accessDomainId is a required property for AccessDomainOutput6 and cannot be null");
            }
            else
            {
                // The string is stored as is, with no trimming and no uniqueness check.
                this.AccessDomainId = accessDomainId;
            }
            // use default value if no "accessDomainNr" provided
            if (accessDomainNr == null)
            {
                // This fallback repeats the parameter default. If the two ever differ, an omitted
                // argument and an explicit null would give different results.
                this.AccessDomainNr = 1;
            }
            else
            {
                // The value is stored without any range check, so 0 or negative numbers are
                // accepted here.
                this.AccessDomainNr = accessDomainNr;
            }
            // use default value if no "displayName" provided
            if (displayName == null)
            {
                // An explicit null becomes "", so after construction DisplayName is never null. A
                // setter call can still set it to null later.
                this.DisplayName = "";
            }
            else
            {
                this.DisplayName = displayName;
            }
            // use default value if no "description" provided
            if (description == null)
            {
                // Same rule as DisplayName: null becomes "" at construction only.
                this.Description = "";
            }
            else
            {
                this.Description = description;
            }
            // use default value if no "categoryId" provided
            if (categoryId == null)
            {
                // An explicit null falls back to 1, the same value as the parameter default.
                this.CategoryId = 1;
            }
            else
            {
                this.CategoryId = categoryId;
            }
            // use default value if no "validationDateToDefault" provided
            if (validationDateToDefault == null)
            {
                // A missing flag is stored as 0, not as null. Because 0 is not the default of
                // int?, it is still written out by the serializer.
                this.ValidationDateToDefault = 0;
            }
            else
            {
                this.ValidationDateToDefault = validationDateToDefault;
            }
            // use default value if no "specificUpdatePeriodChangeable" provided
            if (specificUpdatePeriodChangeable == null)
            {
                // Null becomes 0 here as well, so the stored property is non-null after
                // construction.
                this.SpecificUpdatePeriodChangeable = 0;
            }
            else
            {
                this.SpecificUpdatePeriodChangeable = specificUpdatePeriodChangeable;
            }
            // use default value if no "virtualNetworkActive" provided
            if (virtualNetworkActive == null)
            {
                // Null becomes 0, matching the parameter default.
                this.VirtualNetworkActive = 0;
            }
            else
            {
                this.VirtualNetworkActive = virtualNetworkActive;
            }
            // use default value if no "segData" provided
            if (segData == null)
            {
                // Null becomes "". The content is stored as given and is not parsed or checked.
                this.SegData = "";
            }
            else
            {
                this.SegData = segData;
            }
            // use default value if no "actuatorVersion" provided
            if (actuatorVersion == null)
            {
                // Null becomes 0. Any other number is accepted without a range check.
                this.ActuatorVersion = 0;
            }
            else
            {
                this.ActuatorVersion = actuatorVersion;
            }
            // use default value if no "actuatorTechnology" provided
            if (actuatorTechnology == null)
            {
                // Null becomes 0, the same rule as ActuatorVersion.
                this.ActuatorTechnology = 0;
            }
            else
            {
                this.ActuatorTechnology = actuatorTechnology;
            }
            // use default value if no "assignedToGroupController" provided
            if (assignedToGroupController == null)
            {
                // Null becomes 0, matching the parameter default.
                this.AssignedToGroupController = 0;
            }
            else
            {
                this.AssignedToGroupController = assignedToGroupController;
            }
            // ValidFrom and ValidTo have no fallback and may stay null. Their order is not
            // checked, so ValidFrom may be later than ValidTo.
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            // use default value if no "multiprofileEnabled" provided
            if (multiprofileEnabled == null)
            {
                // Null becomes 0, matching the parameter default.
                this.MultiprofileEnabled = 0;
            }
            else
            {
                this.MultiprofileEnabled = multiprofileEnabled;
            }
            // use default value if no "timeZoneBehaviour" provided
            if (timeZoneBehaviour == null)
            {
                // Null becomes 0, matching the parameter default.
                this.TimeZoneBehaviour = 0;
            }
            else
            {
                this.TimeZoneBehaviour = timeZoneBehaviour;
            }
            // DepotBrileDex is stored as given, null included; it gets no fallback. Per the
            // property docs, 0 means no depot management, while null means the value is absent and
            // is left out of JSON.
            this.DepotBrileDex = depotBrileDex;
            // An enum parameter cannot be null, so no check is needed. The default
            // (AccessDomainType)0 is the enum's default value, which EmitDefaultValue=false leaves
            // out of the JSON.
            this.AccessDomainType = accessDomainType;
            // The caller's array reference is stored, not a copy, so later changes to that array
            // show through this property.
            this.OssNumberOfTimeProfilesOnUserMedium = ossNumberOfTimeProfilesOnUserMedium;
            // This value stays null unless a caller supplies it, and a null value is left out of
            // the JSON.
            this.OssNumberOfIndividualRightsOnUserMedium = ossNumberOfIndividualRightsOnUserMedium;
        }

        /// <summary>
        /// Access domain internal database id
        /// </summary>
        /// <value>Access domain internal database id</value>
        [DataMember(Name="AccessDomainIdInternal", EmitDefaultValue=false)]
        public int? AccessDomainIdInternal { get; set; }
        /// <summary>
        /// Data management unique access domain id
        /// </summary>
        /// <value>Data management unique access domain id</value>
        [DataMember(Name="AccessDomainId", EmitDefaultValue=false)]
        public string AccessDomainId { get; set; }
        /// <summary>
        /// Access domain number as presented on mobile access data medium(-s)
        /// </summary>
        /// <value>Access domain number as presented on mobile access data medium(-s)</value>
        [DataMember(Name="AccessDomainNr", EmitDefaultValue=false)]
        public int? AccessDomainNr { get; set; }
        /// <summary>
        /// Display name
        /// </summary>
        /// <value>Display name</value>
        [DataMember(Name="DisplayName", EmitDefaultValue=false)]
        public string DisplayName { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        /// <value>Description</value>
        [DataMember(Name="Description", EmitDefaultValue=false)]
        public string Description { get; set; }
        /// <summary>
        /// Category identifier
        /// </summary>
        /// <value>Category identifier</value>
        [DataMember(Name="CategoryId", EmitDefaultValue=false)]
        public int? CategoryId { get; set; }
        /// <summary>
        /// Validation date to default
        /// </summary>
        /// <value>Validation date to default</value>
        [DataMember(Name="ValidationDateToDefault", EmitDefaultValue=false)]
        public int? ValidationDateToDefault { get; set; }
        /// <summary>
        /// Specific validation period is changeable
        /// </summary>
        /// <value>Specific validation period is changeable</value>
        [DataMember(Name="SpecificUpdatePeriodChangeable", EmitDefaultValue=false)]
        public int? SpecificUpdatePeriodChangeable { get; set; }
        /// <summary>
        /// Virtual network active
        /// </summary>
        /// <value>Virtual network active</value>
        [DataMember(Name="VirtualNetworkActive", EmitDefaultValue=false)]
        public int? VirtualNetworkActive { get; set; }
        /// <summary>
        /// Segment data
        /// </summary>
        /// <value>Segment data</value>
        [DataMember(Name="SegData", EmitDefaultValue=false)]
        public string SegData { get; set; }
        /// <summary>
        /// Actuator version
        /// </summary>
        /// <value>Actuator version</value>
        [DataMember(Name="ActuatorVersion", EmitDefaultValue=false)]
        public int? ActuatorVersion { get; set; }
        /// <summary>
        /// Actuator technology
        /// </summary>
        /// <value>Actuator technology</value>
        [DataMember(Name="ActuatorTechnology", EmitDefaultValue=false)]
        public int? ActuatorTechnology { get; set; }
        /// <summary>
        /// Assigned to group controller
        /// </summary>
        /// <value>Assigned to group controller</value>
        [DataMember(Name="AssignedToGroupController", EmitDefaultValue=false)]
        public int? AssignedToGroupController { get; set; }
        /// <summary>
        /// Validation date start
        /// </summary>
        /// <value>Validation date start</value>
        [DataMember(Name="ValidFrom", EmitDefaultValue=false)]
        public DateTime? ValidFrom { get; set; }
        /// <summary>
        /// Validation date end
        /// </summary>
        /// <value>Validation date end</value>
        [DataMember(Name="ValidTo", EmitDefaultValue=false)]
        public DateTime? ValidTo { get; set; }
        /// <summary>
        /// Multiprofile enabled
        /// </summary>
        /// <value>Multiprofile enabled</value>
        [DataMember(Name="MultiprofileEnabled", EmitDefaultValue=false)]
        public int? MultiprofileEnabled { get; set; }
        /// <summary>
        /// Time zone behaviour
        /// </summary>
        /// <value>Time zone behaviour</value>
        [DataMember(Name="TimeZoneBehaviour", EmitDefaultValue=false)]
        public int? TimeZoneBehaviour { get; set; }
        /// <summary>
        /// Identifier of selected depot  0 &#x3D; no depot management  &gt; 0 &#x3D; id of selected depot 
        /// </summary>
        /// <value>Identifier of selected depot  0 &#x3D; no depot management  &gt; 0 &#x3D; id of selected depot </value>
        [DataMember(Name="DepotBrileDex", EmitDefaultValue=false)]
        public int? DepotBrileDex { get; set; }
        /// <summary>
        /// Access domain type
        /// </summary>
        /// <value>Access domain type</value>
        [DataMember(Name="AccessDomainType", EmitDefaultValue=false)]
        public AccessDomainType AccessDomainType { get; set; }
        /// <summary>
        /// OSS number of time profiles on user medium
        /// </summary>
        /// <value>OSS number of time profiles on user medium</value>
        [DataMember(Name="OssNumberOfTimeProfilesOnUserMedium", EmitDefaultValue=false)]
        public byte[] OssNumberOfTimeProfilesOnUserMedium { get; set; }
        /// <summary>
        /// OSS number of individual rights on user medium
        /// </summary>
        /// <value>OSS number of individual rights on user medium</value>
        [DataMember(Name="OssNumberOfIndividualRightsOnUserMedium", EmitDefaultValue=false)]
        public int? OssNumberOfIndividualRightsOnUserMedium { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Nulls are appended as empty text, so a null field and an empty string look the same
            // in this output. This text is meant for display only; it is not a format to parse.
            var sb = new StringBuilder();
            sb.Append("class AccessDomainOutput6 {\n");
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
            // Dates are formatted with the current culture, so this line can differ between
            // machines.
            sb.Append("  ValidFrom: ").Append(ValidFrom).Append("\n");
            sb.Append("  ValidTo: ").Append(ValidTo).Append("\n");
            sb.Append("  MultiprofileEnabled: ").Append(MultiprofileEnabled).Append("\n");
            sb.Append("  TimeZoneBehaviour: ").Append(TimeZoneBehaviour).Append("\n");
            sb.Append("  DepotBrileDex: ").Append(DepotBrileDex).Append("\n");
            sb.Append("  AccessDomainType: ").Append(AccessDomainType).Append("\n");
            // StringBuilder.Append(object) calls ToString on the array, which prints the type name
            // and not the bytes.
            sb.Append("  OssNumberOfTimeProfilesOnUserMedium: ").Append(OssNumberOfTimeProfilesOnUserMedium).Append("\n");
            sb.Append("  OssNumberOfIndividualRightsOnUserMedium: ").Append(OssNumberOfIndividualRightsOnUserMedium).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft honours the DataContract and DataMember attributes, so JSON names come
            // from DataMember.Name. Null members and a zero enum value are omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A non-AccessDomainOutput6 input becomes null through "as", so the comparison returns
            // false instead of throwing.
            return this.Equals(input as AccessDomainOutput6);
        }

        /// <summary>
        /// Returns true if AccessDomainOutput6 instances are equal
        /// </summary>
        /// <param name="input">Instance of AccessDomainOutput6 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccessDomainOutput6 input)
        {
            // A null input is never equal to an instance.
            if (input == null)
                return false;

            // Each field counts as equal if both sides are null or the values match. Every field
            // must match, and strings are compared ordinally and with case. If a field is added to
            // Equals, add it to GetHashCode as well, or equal objects could hash differently.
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
            // The sum is allowed to wrap on overflow. In a checked build context, a large product
            // would otherwise throw.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41 and each field multiplies by 59. With only AccessDomainIdInternal
                // = 5 and every other field null or 0, the result is 41*59 + 5 = 2424, followed by
                // the enum term for AccessDomainType.
                var hashCode = 41;
                // Null fields are skipped rather than hashed as 0, so the order of the steps
                // matters. Reordering them changes every hash value, so keep the order fixed while
                // hashed keys are stored.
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
                // There is no null check because an enum field always has a value.
                hashCode = hashCode * 59 + this.AccessDomainType.GetHashCode();
                // The array's hash is based on the reference, so two arrays with equal bytes hash
                // differently. This matches the reference check Equals makes for this field.
                if (this.OssNumberOfTimeProfilesOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfTimeProfilesOnUserMedium.GetHashCode();
                if (this.OssNumberOfIndividualRightsOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfIndividualRightsOnUserMedium.GetHashCode();
                // The properties are mutable. Changing one after the object is placed in a HashSet
                // or used as a dictionary key changes its hash, and the entry can then no longer
                // be found.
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
            // No results are returned, so DataAnnotations validation accepts any state. The
            // constructor's null checks are the only checks made here.
            yield break;
        }
    }
}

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
using System.CodeDom.Compiler;


namespace IO.Swagger.Model
{
    /// <summary>
    /// Access Domain
    /// </summary>
    [DataContract]
    public class AccessDomainOutput2 :  IEquatable<AccessDomainOutput2>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccessDomainOutput2" /> class.
        /// </summary>
        /// <param name="accessDomainIdInternal">Internal unique identifier of the Access Domain (dbId).</param>
        /// <param name="accessDomainId">Unique identifier of the Access Domain (can be extended from master data).</param>
        /// <param name="accessDomainNr">Domain number from master data..</param>
        /// <param name="displayName">Display name of the Access Domain (from master data).</param>
        /// <param name="description">Description text (from master data).</param>
        /// <param name="categoryId">Category of Access Domain  1 &#x3D; Locking Areas  2 &#x3D; Blacklist Areas  3 &#x3D; Mechanical Keys  Important: The names of the categories may differ depending on each customer.</param>
        /// <param name="validationDateToDefault">0 &#x3D; keep validation date from access right  1 &#x3D; set validation date to &#39;default to date’ (master data)  (Forced to ‘1’ if dependent value in master data ‘ValidationDateToChangeable’ is ‘0’ === not changeable).</param>
        /// <param name="specificUpdatePeriodChangeable">0 &#x3D; keep specific update period as existing  1 &#x3D; allow update of specific update period (Forced to ‘1’ if dependent value in master data ‘UpdatePeriodChangeable’ is ‘0’ === not changeable).</param>
        /// <param name="virtualNetworkActive">0 &#x3D; not virtual network active  1 &#x3D; virtual network active (changeable in master data group).</param>
        /// <param name="segData">Seg-Daten (changeable by user or depending on master data config).</param>
        /// <param name="actuatorVersion">Specification of the actuator version (Forced to ‘0’ Cylinder if dependent value in master data ‘ActuatorVersionChangeable’ is ‘0’ === not changeable).</param>
        /// <param name="actuatorTechnology">Specification of the actuator technology (changeable by user or depending on master data config).</param>
        /// <param name="assignedToGroupController">0 &#x3D; group controller not relevant  1 &#x3D; group controller relevant.</param>
        /// <param name="validFrom">Start date for time-limited validity of the entire Access Domain (specified in UTC time).</param>
        /// <param name="validTo">End date for time-limited validity of the entire Access Domain (specified in UTC time).</param>
        /// <param name="multiprofileEnabled">Multiprofile is normal Exos 0, multiprofile as described on multiprofile specification to be activated 1 DepotControl is to be activated  2 coding status as described in the multiprofile specification to be activated &amp; DepotControl has to be activated  3 further special behaviour according to multiprofile specification 4 further special behaviour according to multiprofile specification &amp; DepotControl has to be activated  5 coding status as described in the multiprofile specification to be activated  (introduced for OSS5). .</param>
        /// <param name="timeZoneBehaviour">Time zone behaviour - obsolete - always set to 0.</param>
        /// <param name="depotBrileDex">Can contain informations by Deposit Control =  255 &#x3D; Depot List / Deposit Control active only for EXOS.</param>
        /// <param name="accessDomainType">AccessDomainType.</param>
        /// <param name="ossNumberOfTimeProfilesOnUserMedium">Bitmask which contains the Number of Time Profiles which should be stored on the user medium (client will answer with the same list as used by the server).</param>
        /// <param name="ossNumberOfIndividualRightsOnUserMedium">Bitmask which contains the Number of Individual Rights which should be stored on the user medium (client will answer with the same list as used by the server).</param>
        public AccessDomainOutput2(int? accessDomainIdInternal = 1, string accessDomainId = "", int? accessDomainNr = 1, string displayName = "", string description = "", int? categoryId = 1, int? validationDateToDefault = 0, int? specificUpdatePeriodChangeable = 0, int? virtualNetworkActive = 0, string segData = "", int? actuatorVersion = 0, int? actuatorTechnology = 0, int? assignedToGroupController = 0, DateTime? validFrom = default(DateTime?), DateTime? validTo = default(DateTime?), int? multiprofileEnabled = 0, int? timeZoneBehaviour = 0, int? depotBrileDex = default(int?), AccessDomainType accessDomainType = default(AccessDomainType), byte[] ossNumberOfTimeProfilesOnUserMedium = default(byte[]), int? ossNumberOfIndividualRightsOnUserMedium = default(int?))
        {
            // to ensure "accessDomainIdInternal" is required (not null)
            if (accessDomainIdInternal == null)
            {
                // Only null is rejected here; an empty string or any number, including zero or
                // negative, passes, so callers that omit the argument get the default of 1 rather
                // than an exception.
                throw new InvalidDataException("accessDomainIdInternal is a required property for AccessDomainOutput2 and cannot be null");
            }
            else
            {
                this.AccessDomainIdInternal = accessDomainIdInternal;
            }
            // to ensure "accessDomainId" is required (not null)
            if (accessDomainId == null)
            {
                // The parameter defaults to an empty string, so this only fires when null is
                // passed explicitly; an empty identifier is accepted as is.
                throw new InvalidDataException("accessDomainId is a required property for AccessDomainOutput2 and cannot be null");
            }
            else
            {
                this.AccessDomainId = accessDomainId;
            }
            // use default value if no "accessDomainNr" provided
            if (accessDomainNr == null)
            {
                // Repeats the parameter default so that an explicit null and an omitted argument
                // both end up as 1.
                this.AccessDomainNr = 1;
            }
            else
            {
                this.AccessDomainNr = accessDomainNr;
            }
            // use default value if no "displayName" provided
            if (displayName == null)
            {
                // Keeps DisplayName non-null after construction, so ToString and GetHashCode
                // always include it, although the setter can still put null back later.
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
                // Category 1 is the same fallback as the parameter default, so a domain with no
                // category given is treated as category 1.
                this.CategoryId = 1;
            }
            else
            {
                this.CategoryId = categoryId;
            }
            // use default value if no "validationDateToDefault" provided
            if (validationDateToDefault == null)
            {
                // The null fallbacks for these flags match their parameter defaults of 0, so no
                // flag property is null right after construction.
                this.ValidationDateToDefault = 0;
            }
            else
            {
                this.ValidationDateToDefault = validationDateToDefault;
            }
            // use default value if no "specificUpdatePeriodChangeable" provided
            if (specificUpdatePeriodChangeable == null)
            {
                this.SpecificUpdatePeriodChangeable = 0;
            }
            else
            {
                this.SpecificUpdatePeriodChangeable = specificUpdatePeriodChangeable;
            }
            // use default value if no "virtualNetworkActive" provided
            if (virtualNetworkActive == null)
            {
                this.VirtualNetworkActive = 0;
            }
            else
            {
                this.VirtualNetworkActive = virtualNetworkActive;
            }
            // use default value if no "segData" provided
            if (segData == null)
            {
                // SegData follows the same rule as the other text fields: null becomes an empty
                // string and any other value is kept unchanged.
                this.SegData = "";
            }
            else
            {
                this.SegData = segData;
            }
            // use default value if no "actuatorVersion" provided
            if (actuatorVersion == null)
            {
                this.ActuatorVersion = 0;
            }
            else
            {
                this.ActuatorVersion = actuatorVersion;
            }
            // use default value if no "actuatorTechnology" provided
            if (actuatorTechnology == null)
            {
                this.ActuatorTechnology = 0;
            }
            else
            {
                this.ActuatorTechnology = actuatorTechnology;
            }
            // use default value if no "assignedToGroupController" provided
            if (assignedToGroupController == null)
            {
                this.AssignedToGroupController = 0;
            }
            else
            {
                this.AssignedToGroupController = assignedToGroupController;
            }
            // ValidFrom and ValidTo have no fallback; null stays null and means no time limit was
            // given. Neither their order nor their DateTimeKind is checked here.
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            // use default value if no "multiprofileEnabled" provided
            if (multiprofileEnabled == null)
            {
                this.MultiprofileEnabled = 0;
            }
            else
            {
                this.MultiprofileEnabled = multiprofileEnabled;
            }
            // use default value if no "timeZoneBehaviour" provided
            if (timeZoneBehaviour == null)
            {
                this.TimeZoneBehaviour = 0;
            }
            else
            {
                this.TimeZoneBehaviour = timeZoneBehaviour;
            }
            // These four are stored as passed, including null, so they are the only constructor
            // inputs besides the dates that can leave a property null.
            this.DepotBrileDex = depotBrileDex;
            this.AccessDomainType = accessDomainType;
            // The array reference is stored directly, so later changes to the caller's array show
            // up in this object.
            this.OssNumberOfTimeProfilesOnUserMedium = ossNumberOfTimeProfilesOnUserMedium;
            // No range or bitmask check is made; any int or null is accepted.
            this.OssNumberOfIndividualRightsOnUserMedium = ossNumberOfIndividualRightsOnUserMedium;
        }

        /// <summary>
        /// Internal unique identifier of the Access Domain (dbId)
        /// </summary>
        /// <value>Internal unique identifier of the Access Domain (dbId)</value>

        [DataMember(Name = "AccessDomainIdInternal", EmitDefaultValue = false)]
        public int? AccessDomainIdInternal { get; set; }
        /// <summary>
        /// Unique identifier of the Access Domain (can be extended from master data)
        /// </summary>
        /// <value>Unique identifier of the Access Domain (can be extended from master data)</value>

        [DataMember(Name = "AccessDomainId", EmitDefaultValue = false)]
        public string AccessDomainId { get; set; }
        /// <summary>
        /// Domain number from master data.
        /// </summary>
        /// <value>Domain number from master data.</value>

        [DataMember(Name = "AccessDomainNr", EmitDefaultValue = false)]
        public int? AccessDomainNr { get; set; }
        /// <summary>
        /// Display name of the Access Domain (from master data)
        /// </summary>
        /// <value>Display name of the Access Domain (from master data)</value>

        [DataMember(Name = "DisplayName", EmitDefaultValue = false)]
        public string DisplayName { get; set; }
        /// <summary>
        /// Description text (from master data)
        /// </summary>
        /// <value>Description text (from master data)</value>

        [DataMember(Name = "Description", EmitDefaultValue = false)]
        public string Description { get; set; }
        /// <summary>
        /// Category of Access Domain  1 &#x3D; Locking Areas  2 &#x3D; Blacklist Areas  3 &#x3D; Mechanical Keys  Important: The names of the categories may differ depending on each customer
        /// </summary>
        /// <value>Category of Access Domain  1 &#x3D; Locking Areas  2 &#x3D; Blacklist Areas  3 &#x3D; Mechanical Keys  Important: The names of the categories may differ depending on each customer</value>

        [DataMember(Name = "CategoryId", EmitDefaultValue = false)]
        public int? CategoryId { get; set; }
        /// <summary>
        /// 0 &#x3D; keep validation date from access right  1 &#x3D; set validation date to &#39;default to date’ (master data)  (Forced to ‘1’ if dependent value in master data ‘ValidationDateToChangeable’ is ‘0’ === not changeable)
        /// </summary>
        /// <value>0 &#x3D; keep validation date from access right  1 &#x3D; set validation date to &#39;default to date’ (master data)  (Forced to ‘1’ if dependent value in master data ‘ValidationDateToChangeable’ is ‘0’ === not changeable)</value>

        [DataMember(Name = "ValidationDateToDefault", EmitDefaultValue = false)]
        public int? ValidationDateToDefault { get; set; }
        /// <summary>
        /// 0 &#x3D; keep specific update period as existing  1 &#x3D; allow update of specific update period (Forced to ‘1’ if dependent value in master data ‘UpdatePeriodChangeable’ is ‘0’ === not changeable)
        /// </summary>
        /// <value>0 &#x3D; keep specific update period as existing  1 &#x3D; allow update of specific update period (Forced to ‘1’ if dependent value in master data ‘UpdatePeriodChangeable’ is ‘0’ === not changeable)</value>

        [DataMember(Name = "SpecificUpdatePeriodChangeable", EmitDefaultValue = false)]
        public int? SpecificUpdatePeriodChangeable { get; set; }
        /// <summary>
        /// 0 &#x3D; not virtual network active  1 &#x3D; virtual network active (changeable in master data group)
        /// </summary>
        /// <value>0 &#x3D; not virtual network active  1 &#x3D; virtual network active (changeable in master data group)</value>

        [DataMember(Name = "VirtualNetworkActive", EmitDefaultValue = false)]
        public int? VirtualNetworkActive { get; set; }
        /// <summary>
        /// Seg-Daten (changeable by user or depending on master data config)
        /// </summary>
        /// <value>Seg-Daten (changeable by user or depending on master data config)</value>

        [DataMember(Name = "SegData", EmitDefaultValue = false)]
        public string SegData { get; set; }
        /// <summary>
        /// Specification of the actuator version (Forced to ‘0’ Cylinder if dependent value in master data ‘ActuatorVersionChangeable’ is ‘0’ === not changeable)
        /// </summary>
        /// <value>Specification of the actuator version (Forced to ‘0’ Cylinder if dependent value in master data ‘ActuatorVersionChangeable’ is ‘0’ === not changeable)</value>

        [DataMember(Name = "ActuatorVersion", EmitDefaultValue = false)]
        public int? ActuatorVersion { get; set; }
        /// <summary>
        /// Specification of the actuator technology (changeable by user or depending on master data config)
        /// </summary>
        /// <value>Specification of the actuator technology (changeable by user or depending on master data config)</value>

        [DataMember(Name = "ActuatorTechnology", EmitDefaultValue = false)]
        public int? ActuatorTechnology { get; set; }
        /// <summary>
        /// 0 &#x3D; group controller not relevant  1 &#x3D; group controller relevant
        /// </summary>
        /// <value>0 &#x3D; group controller not relevant  1 &#x3D; group controller relevant</value>

        [DataMember(Name = "AssignedToGroupController", EmitDefaultValue = false)]
        public int? AssignedToGroupController { get; set; }
        /// <summary>
        /// Start date for time-limited validity of the entire Access Domain (specified in UTC time)
        /// </summary>
        /// <value>Start date for time-limited validity of the entire Access Domain (specified in UTC time)</value>

        [DataMember(Name = "ValidFrom", EmitDefaultValue = false)]
        public DateTime? ValidFrom { get; set; }
        /// <summary>
        /// End date for time-limited validity of the entire Access Domain (specified in UTC time)
        /// </summary>
        /// <value>End date for time-limited validity of the entire Access Domain (specified in UTC time)</value>

        [DataMember(Name = "ValidTo", EmitDefaultValue = false)]
        public DateTime? ValidTo { get; set; }
        /// <summary>
        /// Multiprofile is normal Exos 0, multiprofile as described on multiprofile specification to be activated 1 DepotControl is to be activated  2 coding status as described in the multiprofile specification to be activated &amp; DepotControl has to be activated  3 further special behaviour according to multiprofile specification 4 further special behaviour according to multiprofile specification &amp; DepotControl has to be activated  5 coding status as described in the multiprofile specification to be activated  (introduced for OSS5). 
        /// </summary>
        /// <value>Multiprofile is normal Exos 0, multiprofile as described on multiprofile specification to be activated 1 DepotControl is to be activated  2 coding status as described in the multiprofile specification to be activated &amp; DepotControl has to be activated  3 further special behaviour according to multiprofile specification 4 further special behaviour according to multiprofile specification &amp; DepotControl has to be activated  5 coding status as described in the multiprofile specification to be activated  (introduced for OSS5). </value>

        [DataMember(Name = "MultiprofileEnabled", EmitDefaultValue = false)]
        public int? MultiprofileEnabled { get; set; }
        /// <summary>
        /// Time zone behaviour - obsolete - always set to 0
        /// </summary>
        /// <value>Time zone behaviour - obsolete - always set to 0</value>

        [DataMember(Name = "TimeZoneBehaviour", EmitDefaultValue = false)]
        public int? TimeZoneBehaviour { get; set; }
        /// <summary>
        /// Can contain informations by Deposit Control =  255 &#x3D; Depot List / Deposit Control active only for EXOS
        /// </summary>
        /// <value>Can contain informations by Deposit Control =  255 &#x3D; Depot List / Deposit Control active only for EXOS</value>

        [DataMember(Name = "DepotBrileDex", EmitDefaultValue = false)]
        public int? DepotBrileDex { get; set; }


        /// <summary>
        /// Gets or Sets AccessDomainType
        /// </summary>

        [DataMember(Name = "AccessDomainType", EmitDefaultValue = false)]
        public AccessDomainType AccessDomainType { get; set; }
        /// <summary>
        /// Bitmask which contains the Number of Time Profiles which should be stored on the user medium (client will answer with the same list as used by the server)
        /// </summary>
        /// <value>Bitmask which contains the Number of Time Profiles which should be stored on the user medium (client will answer with the same list as used by the server)</value>

        [DataMember(Name = "OssNumberOfTimeProfilesOnUserMedium", EmitDefaultValue = false)]
        public byte[] OssNumberOfTimeProfilesOnUserMedium { get; set; }
        /// <summary>
        /// Bitmask which contains the Number of Individual Rights which should be stored on the user medium (client will answer with the same list as used by the server)
        /// </summary>
        /// <value>Bitmask which contains the Number of Individual Rights which should be stored on the user medium (client will answer with the same list as used by the server)</value>

        [DataMember(Name = "OssNumberOfIndividualRightsOnUserMedium", EmitDefaultValue = false)]
        public int? OssNumberOfIndividualRightsOnUserMedium { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The output is a fixed multi-line layout with one "name: value" line per property;
            // null values print as empty text after the colon.
            StringBuilder sb = new StringBuilder();
            sb.Append("class AccessDomainOutput2 {\n");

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
            // DateTime values are formatted with the current culture, so this text can differ
            // between machines and should not be parsed back.
            sb.Append("  ValidFrom: ").Append(ValidFrom).Append("\n");
            sb.Append("  ValidTo: ").Append(ValidTo).Append("\n");
            sb.Append("  MultiprofileEnabled: ").Append(MultiprofileEnabled).Append("\n");
            sb.Append("  TimeZoneBehaviour: ").Append(TimeZoneBehaviour).Append("\n");
            sb.Append("  DepotBrileDex: ").Append(DepotBrileDex).Append("\n");
            sb.Append("  AccessDomainType: ").Append(AccessDomainType).Append("\n");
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
            // Newtonsoft honours the DataContract and DataMember attributes here, so the JSON uses
            // the DataMember names, and EmitDefaultValue = false leaves out members that hold
            // their type's default (null for the nullable ones).
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null or an object of another type becomes a null argument below, which returns
            // false.
            return this.Equals(input as AccessDomainOutput2);
        }

        /// <summary>
        /// Returns true if AccessDomainOutput2 instances are equal
        /// </summary>
        /// <param name="input">Instance of AccessDomainOutput2 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccessDomainOutput2 input)
        {
            // Each pair below is true when both sides are null or the values are equal. Null on
            // only one side gives false, because the != null guard stops the Equals call.
            if (input == null)
                return false;

            // The fields are combined with && in declaration order, so the comparison stops at the
            // first field that differs.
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
            // Overflow from the repeated multiply-and-add wraps silently instead of throwing,
            // which the unchecked block guarantees even in checked builds.
            unchecked // Overflow is fine, just wrap
            {
                // Seed 41 and multiplier 59. For example, with only AccessDomainIdInternal = 1
                // set, the code is 41 * 59 + 1 = 2420. Each later non-null field multiplies the
                // running value by 59 again, so field order changes the result.
                int hashCode = 41;
                // Null fields are skipped rather than mixed in as zero, so a null field and an
                // absent field have the same effect on the hash.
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
                // AccessDomainType is a value that cannot be null, so it always takes part in the
                // hash, just as it always takes part in Equals.
                hashCode = hashCode * 59 + this.AccessDomainType.GetHashCode();
                if (this.OssNumberOfTimeProfilesOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfTimeProfilesOnUserMedium.GetHashCode();
                if (this.OssNumberOfIndividualRightsOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfIndividualRightsOnUserMedium.GetHashCode();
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
            // No rules are checked, so validation through IValidatableObject always reports zero
            // errors for this type.
            yield break;
        }
    }
}

/*
 * Holds one access-domain record as a data-contract model that Json.NET can write out. Its
 * constructor rejects null for the two identifier members and puts fixed defaults in place of null
 * for most other members. After construction every member can still be set through its public
 * setter. The remaining methods read the current member values: ToString lists them line by line,
 * ToJson serializes the object, Equals compares all twenty-one members pair by pair, and
 * GetHashCode folds the same members, in the same order, into one integer. Validation through
 * IValidatableObject adds no rules, and no call order is required.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.IO;
namespace IO.Swagger.Model
{ 
    /// <summary>
    /// DataContract makes serializers that honour data-contract attributes, Json.NET among them,
    /// write only the members marked DataMember, under the names given there. With
    /// EmitDefaultValue=false, a member holding null or its type's default value is left out of the
    /// output.
    /// </summary>
    [DataContract]
    public class AccessDomainOutput5 : IEquatable<AccessDomainOutput5>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccessDomainOutput5" /> class.
        /// </summary>
        /// <param name="accessDomainIdInternal">accessDomainIdInternal (required).</param>
        /// <param name="accessDomainId">accessDomainId (required).</param>
        /// <param name="accessDomainNr">accessDomainNr.</param>
        /// <param name="displayName">displayName.</param>
        /// <param name="description">description.</param>
        /// <param name="categoryId">categoryId.</param>
        /// <param name="validationDateToDefault">validationDateToDefault.</param>
        /// <param name="specificUpdatePeriodChangeable">specificUpdatePeriodChangeable.</param>
        /// <param name="virtualNetworkActive">virtualNetworkActive.</param>
        /// <param name="segData">segData.</param>
        /// <param name="actuatorVersion">actuatorVersion.</param>
        /// <param name="actuatorTechnology">actuatorTechnology.</param>
        /// <param name="assignedToGroupController">assignedToGroupController.</param>
        /// <param name="validFrom">validFrom.</param>
        /// <param name="validTo">validTo.</param>
        /// <param name="multiprofileEnabled">multiprofileEnabled.</param>
        /// <param name="timeZoneBehaviour">timeZoneBehaviour.</param>
        /// <param name="depotBrileDex">depotBrileDex.</param>
        /// <param name="accessDomainType">accessDomainType.</param>
        /// <param name="ossNumberOfTimeProfilesOnUserMedium">ossNumberOfTimeProfilesOnUserMedium.</param>
        /// <param name="ossNumberOfIndividualRightsOnUserMedium">ossNumberOfIndividualRightsOnUserMedium.</param>
        public AccessDomainOutput5(int? accessDomainIdInternal = 1, string accessDomainId = "", int? accessDomainNr = 1, string displayName = "", string description = "", int? categoryId = 1, int? validationDateToDefault = 0, int? specificUpdatePeriodChangeable = 0, int? virtualNetworkActive = 0, string segData = "", int? actuatorVersion = 0, int? actuatorTechnology = 0, int? assignedToGroupController = 0, DateTime? validFrom = null, DateTime? validTo = null, int? multiprofileEnabled = 0, int? timeZoneBehaviour = 0, int? depotBrileDex = null, AccessDomainType accessDomainType = default(AccessDomainType), byte[] ossNumberOfTimeProfilesOnUserMedium = null, int? ossNumberOfIndividualRightsOnUserMedium = null)
        {
            // to ensure "accessDomainIdInternal" is required (not null)
            if (accessDomainIdInternal == null)
            {
                // Only an explicit null reaches this throw, because omitting the argument uses the
                // parameter default of 1. The exception comes from System.IO, not from the
                // data-annotation types, so code that catches ValidationException will not see it.
                throw new System.IO.InvalidDataException("accessDomainIdInternal is a required property for AccessDomainOutput5 and cannot be null");
            }
            else
            {
                // The value is stored as passed, so zero, negative numbers and any other integer
                // are accepted here.
                this.AccessDomainIdInternal = accessDomainIdInternal;
            }
            // to ensure "accessDomainId" is required (not null)
            if (accessDomainId == null)
            {
                // An empty string passes this check. Only null is refused, and only when it is
                // passed explicitly, since the parameter default is the empty string.
                throw new System.IO.InvalidDataException("accessDomainId is a required property for AccessDomainOutput5 and cannot be null");
            }
            else
            {
                this.AccessDomainId = accessDomainId;
            }
            // use default value if no "accessDomainNr" provided
            if (accessDomainNr == null)
            {
                // This is reached only on an explicit null, because omitting the argument already
                // yields 1. For example, new AccessDomainOutput5(accessDomainNr: null) does not
                // throw, since both required members keep their defaults, and it ends with
                // AccessDomainNr equal to 1 rather than null.
                this.AccessDomainNr = 1;
            }
            else
            {
                this.AccessDomainNr = accessDomainNr;
            }
            // use default value if no "displayName" provided
            if (displayName == null)
            {
                // The empty string takes the place of null, so DisplayName is never null right
                // after construction, though the public setter can still assign null later.
                this.DisplayName = "";
            }
            else
            {
                // The caller's string is kept as given, including an empty or whitespace-only
                // value.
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
                // CategoryId falls back to 1, not 0, which matches its parameter default.
                this.CategoryId = 1;
            }
            else
            {
                this.CategoryId = categoryId;
            }
            // use default value if no "validationDateToDefault" provided
            if (validationDateToDefault == null)
            {
                // This and the following integer members fall back to 0, which matches their
                // parameter defaults, so passing null and omitting the argument give the same
                // stored value.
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
                // SegData falls back to the empty string, as DisplayName and Description do, so
                // none of the three is null right after construction.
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
            // ValidFrom and ValidTo get no default, so a null argument leaves them null. Nothing
            // here compares the two dates, so ValidTo may lie before ValidFrom.
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            // use default value if no "multiprofileEnabled" provided
            if (multiprofileEnabled == null)
            {
                // MultiprofileEnabled and TimeZoneBehaviour go back to the 0 default used by the
                // integer members before the two dates.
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
            // DepotBrileDex and the two Oss members are passed through unchanged. Unlike the
            // fields above, they can stay null after construction.
            this.DepotBrileDex = depotBrileDex;
            // AccessDomainType is assigned without any null test, unlike the two required members,
            // and whatever the caller passes is stored.
            this.AccessDomainType = accessDomainType;
            // The array reference is stored, not a copy of its contents, so later changes the
            // caller makes to that array show through this property.
            this.OssNumberOfTimeProfilesOnUserMedium = ossNumberOfTimeProfilesOnUserMedium;
            // When this stays null, the member is left out of the JSON output and skipped by
            // GetHashCode.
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
            // Builds one line per member in declaration order, opened by the class name and closed
            // by a brace. Lines end in a bare \n on every platform.
            var sb = new StringBuilder();
            sb.Append("class AccessDomainOutput5 {\n");
            // StringBuilder.Append with a null nullable value appends nothing, so a null member
            // shows as its label followed directly by the line break.
            sb.Append("  AccessDomainIdInternal: ").Append(AccessDomainIdInternal).Append("\n");
            // Strings are appended without quotes, so an empty AccessDomainId and a null one
            // produce the same line.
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
            // A DateTime is printed in the current culture's default format, so this text can
            // differ between machines.
            sb.Append("  ValidFrom: ").Append(ValidFrom).Append("\n");
            sb.Append("  ValidTo: ").Append(ValidTo).Append("\n");
            sb.Append("  MultiprofileEnabled: ").Append(MultiprofileEnabled).Append("\n");
            sb.Append("  TimeZoneBehaviour: ").Append(TimeZoneBehaviour).Append("\n");
            sb.Append("  DepotBrileDex: ").Append(DepotBrileDex).Append("\n");
            sb.Append("  AccessDomainType: ").Append(AccessDomainType).Append("\n");
            // Append(object) calls the array's ToString, so this line shows the array's type name
            // and not its bytes.
            sb.Append("  OssNumberOfTimeProfilesOnUserMedium: ").Append(OssNumberOfTimeProfilesOnUserMedium).Append("\n");
            sb.Append("  OssNumberOfIndividualRightsOnUserMedium: ").Append(OssNumberOfIndividualRightsOnUserMedium).Append("\n");
            sb.Append("}\n");
            // The result is meant for reading, not parsing: nothing is escaped, so a string
            // containing a line break spreads over several lines.
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serializes through Json.NET with indentation. Because of the data-contract
            // attributes, only DataMember properties are written, and null members are omitted.
            // The method is virtual so that a subclass can change the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns any object that is not an AccessDomainOutput5 into null, which the
            // typed overload then reports as unequal. An instance of a subclass passes the cast.
            return this.Equals(input as AccessDomainOutput5);
        }

        /// <summary>
        /// Returns true if AccessDomainOutput5 instances are equal
        /// </summary>
        /// <param name="input">Instance of AccessDomainOutput5 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccessDomainOutput5 input)
        {
            // A null argument is never equal, even though this instance may itself hold only null
            // members.
            if (input == null)
                return false;

            // Every member must pass its own test, and the chain stops at the first failure. For
            // nullable integers, dates and strings, == already compares values, so the second
            // branch only adds a null guard. For example, AccessDomainNr 1 against null fails ==,
            // then 1.Equals(null) is false, so the result is false. The byte array is compared by
            // reference with both == and Equals, so two instances match on it only when they share
            // the same array object or both hold null.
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
            // Multiplying by 59 over twenty-one members soon leaves the int range, and unchecked
            // keeps the wrap-around even if the project turns on checked arithmetic.
            unchecked // Overflow is fine, just wrap
            {
                // Starts from 41, then, for each non-null member in declaration order, multiplies
                // by 59 and adds that member's hash. For example, when AccessDomainIdInternal is 1
                // the first step gives 41 * 59 + 1 = 2420, because an int hashes to its own value.
                int hashCode = 41;
                // A null member adds nothing, not even the multiplication by 59, so which members
                // are null changes how often earlier contributions are multiplied.
                if (this.AccessDomainIdInternal != null)
                    hashCode = hashCode * 59 + this.AccessDomainIdInternal.GetHashCode();
                // String hashes can differ between processes on runtimes that randomize them, so
                // this result is only comparable within one run and should not be stored.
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
                // A DateTime hash depends on the stored value, so two dates showing the same time
                // but holding different DateTimeKind values can hash differently.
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
                // AccessDomainType is mixed in without a null test, unlike every other member, so
                // its own GetHashCode runs every time.
                hashCode = hashCode * 59 + this.AccessDomainType.GetHashCode();
                // The array's hash is based on the array object, not on its contents, which keeps
                // it in line with the reference comparison in Equals.
                if (this.OssNumberOfTimeProfilesOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfTimeProfilesOnUserMedium.GetHashCode();
                if (this.OssNumberOfIndividualRightsOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfIndividualRightsOnUserMedium.GetHashCode();
                // The members have public setters, so changing one after the instance has been put
                // in a hash-based collection changes this value, and the collection may then fail
                // to find the instance.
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
            // yield break produces an empty sequence, so this method adds no validation errors. It
            // is implemented explicitly, so it can be called only through the IValidatableObject
            // interface, as data-annotation validation does.
            yield break;
        }
    }
}

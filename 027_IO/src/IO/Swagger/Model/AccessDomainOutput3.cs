/*
 * Holds one access-domain record as a data contract whose properties are serialized under the
 * names given in their DataMember attributes. The constructor rejects null for two required values
 * and swaps null for a fixed default in most optional numbers and strings, so a new instance
 * starts with those filled in; the public setters can put null back afterwards. ToString and
 * ToJson render the current property values as text. Equals and GetHashCode walk all twenty-one
 * properties in the same order, so equal instances hash alike. Validate adds no errors.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.CodeDom.Compiler;
using Newtonsoft.Json;
namespace IO.Swagger.Model {
        /// <summary>
        /// DataContract for Serialization
        /// </summary>
        [DataContract]
        public class AccessDomainOutput3 : IEquatable<AccessDomainOutput3>, IValidatableObject
        {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccessDomainOutput3" /> class.
        /// </summary>
        /// <param name="accessDomainIdInternal">AccessDomainIdInternal (required).</param>
        /// <param name="accessDomainId">AccessDomainId (required).</param>
        /// <param name="accessDomainNr">AccessDomainNr (default to 1).</param>
        /// <param name="displayName">DisplayName.</param>
        /// <param name="description">Description.</param>
        /// <param name="categoryId">CategoryId (default to 1).</param>
        /// <param name="validationDateToDefault">ValidationDateToDefault (default to 0).</param>
        /// <param name="specificUpdatePeriodChangeable">SpecificUpdatePeriodChangeable (default to 0).</param>
        /// <param name="virtualNetworkActive">VirtualNetworkActive (default to 0).</param>
        /// <param name="segData">SegData.</param>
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
        public AccessDomainOutput3(int? accessDomainIdInternal = 1, string accessDomainId = "", int? accessDomainNr = 1, string displayName = "", string description = "", int? categoryId = 1, int? validationDateToDefault = 0, int? specificUpdatePeriodChangeable = 0, int? virtualNetworkActive = 0, string segData = "", int? actuatorVersion = 0, int? actuatorTechnology = 0, int? assignedToGroupController = 0, DateTime? validFrom = null, DateTime? validTo = null, int? multiprofileEnabled = 0, int? timeZoneBehaviour = 0, int? depotBrileDex = null, AccessDomainType accessDomainType = default(AccessDomainType), byte[] ossNumberOfTimeProfilesOnUserMedium = null, int? ossNumberOfIndividualRightsOnUserMedium = null)
            {
                // accessDomainIdInternal has a parameter default of 1, so leaving the argument out
                // stores 1; this branch is reached only when a caller passes null explicitly, and
                // then construction fails before any property is set.
                if (accessDomainIdInternal == null)
                {
                    // The exception type is System.IO.InvalidDataException, not an
                    // ArgumentNullException, so a caller catching argument exceptions will not
                    // catch this one.
                    throw new InvalidDataException("accessDomainIdInternal is a required property for AccessDomainOutput3 and cannot be null");
                }
                else
                {
                    this.AccessDomainIdInternal = accessDomainIdInternal;
                }
                // Same rule for accessDomainId: omitting it gives the empty string, which passes
                // this check, and only an explicit null throws; the caller then never receives the
                // half-built instance.
                if (accessDomainId == null)
                {
                    throw new InvalidDataException("accessDomainId is a required property for AccessDomainOutput3 and cannot be null");
                }
                else
                {
                    this.AccessDomainId = accessDomainId;
                }
                // use default value if no "AccessDomainNr" provided
                if (accessDomainNr == null)
                {
                    // Passing null here ends the same way as omitting the argument: AccessDomainNr
                    // becomes 1. The same null-to-default pattern repeats below, with 0 for the
                    // remaining defaulted integers and the empty string for the text fields.
                    this.AccessDomainNr = 1;
                }
                else
                {
                    this.AccessDomainNr = accessDomainNr;
                }
                // use default value if no "DisplayName" provided
                if (displayName == null)
                {
                    // DisplayName, Description and SegData therefore never start out null from
                    // this constructor; they print as empty text and compare as empty strings.
                    this.DisplayName = "";
                }
                else
                {
                    this.DisplayName = displayName;
                }
                // use default value if no "Description" provided
                if (description == null)
                {
                    this.Description = "";
                }
                else
                {
                    this.Description = description;
                }
                // use default value if no "CategoryId" provided
                if (categoryId == null)
                {
                    // CategoryId falls back to 1 rather than 0, matching its parameter default, so
                    // an explicit null and an omitted argument both yield 1.
                    this.CategoryId = 1;
                }
                else
                {
                    this.CategoryId = categoryId;
                }
                // use default value if no "ValidationDateToDefault" provided
                if (validationDateToDefault == null)
                {
                    // Example: new AccessDomainOutput3(validationDateToDefault: null) and new
                    // AccessDomainOutput3() both store 0 here, and since every other argument is
                    // also defaulted, the two instances compare equal under Equals.
                    this.ValidationDateToDefault = 0;
                }
                else
                {
                    this.ValidationDateToDefault = validationDateToDefault;
                }
                // use default value if no "SpecificUpdatePeriodChangeable" provided
                if (specificUpdatePeriodChangeable == null)
                {
                    this.SpecificUpdatePeriodChangeable = 0;
                }
                else
                {
                    this.SpecificUpdatePeriodChangeable = specificUpdatePeriodChangeable;
                }
                // use default value if no "VirtualNetworkActive" provided
                if (virtualNetworkActive == null)
                {
                    this.VirtualNetworkActive = 0;
                }
                else
                {
                    this.VirtualNetworkActive = virtualNetworkActive;
                }
                // use default value if no "SegData" provided
                if (segData == null)
                {
                    this.SegData = "";
                }
                else
                {
                    this.SegData = segData;
                }
                // use default value if no "ActuatorVersion" provided
                if (actuatorVersion == null)
                {
                    this.ActuatorVersion = 0;
                }
                else
                {
                    this.ActuatorVersion = actuatorVersion;
                }
                // use default value if no "ActuatorTechnology" provided
                if (actuatorTechnology == null)
                {
                    this.ActuatorTechnology = 0;
                }
                else
                {
                    this.ActuatorTechnology = actuatorTechnology;
                }
                // use default value if no "AssignedToGroupController" provided
                if (assignedToGroupController == null)
                {
                    this.AssignedToGroupController = 0;
                }
                else
                {
                    this.AssignedToGroupController = assignedToGroupController;
                }
                // ValidFrom and ValidTo have no fallback: null stays null, and nothing here
                // relates the two dates to each other.
                this.ValidFrom = validFrom;
                this.ValidTo = validTo;
                // use default value if no "MultiprofileEnabled" provided
                if (multiprofileEnabled == null)
                {
                    this.MultiprofileEnabled = 0;
                }
                else
                {
                    this.MultiprofileEnabled = multiprofileEnabled;
                }
                // use default value if no "TimeZoneBehaviour" provided
                if (timeZoneBehaviour == null)
                {
                    this.TimeZoneBehaviour = 0;
                }
                else
                {
                    this.TimeZoneBehaviour = timeZoneBehaviour;
                }
                // DepotBrileDex, the byte array and OssNumberOfIndividualRightsOnUserMedium are
                // stored as given, null included. The array reference is kept, not copied, so
                // later changes to it by the caller show through this instance.
                this.DepotBrileDex = depotBrileDex;
                // AccessDomainType is stored as given; its parameter default is
                // default(AccessDomainType), the same value an unset property of that type would
                // hold.
                this.AccessDomainType = accessDomainType;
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
            // Builds a multi-line dump with one "Name: value" line per property in declaration
            // order, framed by a class header and a closing brace.
            var sb = new StringBuilder();
            sb.Append("class AccessDomainOutput3 {\n");
            // A null value appends nothing, so a null property shows as its label followed
            // directly by the newline, and reads the same as an empty string: a null DisplayName
            // and DisplayName = "" both produce "  DisplayName: ".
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
            // DateTime values are turned into text through their default ToString, which follows
            // the current culture's date and time format, so this output can differ between
            // machines.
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
            // Json.NET honours the DataContract attribute on the class, so only DataMember
            // properties are written, under the names given there, indented over several lines.
            // With EmitDefaultValue=false, null properties are left out, while a nullable integer
            // holding 0 is still written because its type default is null; AccessDomainType is
            // left out whenever it equals the default of its type.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not an AccessDomainOutput3 becomes null through "as", and the
            // typed overload then returns false; a null argument takes the same path.
            return this.Equals(input as AccessDomainOutput3);
        }

        /// <summary>
        /// Returns true if AccessDomainOutput3 instances are equal
        /// </summary>
        /// <param name="input">Instance of AccessDomainOutput3 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccessDomainOutput3 input)
        {
            if (input == null)
                return false;
            // Properties are compared in declaration order and the && chain stops at the first
            // mismatch. For the nullable numbers, dates and strings, == already treats two nulls
            // as equal and compares values otherwise, so the Equals call after it runs only when
            // == gave false. Example: AccessDomainNr 1 against 1 matches on ==; 1 against null
            // fails ==, then 1.Equals(null) is also false, so the whole result is false.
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
            // unchecked lets the multiply-and-add steps wrap around on int overflow instead of
            // throwing, even if the project compiles with overflow checking on; with many
            // properties set, the running value overflows routinely.
            unchecked // Overflow is fine, just wrap
            {
                // Starts from 41 and, for each property in declaration order, multiplies by 59 and
                // adds that property's hash, so the same value in different properties gives a
                // different result. Example: if only AccessDomainIdInternal = 1 were set and
                // AccessDomainType hashed to h, the result would be (41*59 + 1)*59 + h = 2420*59 +
                // h = 142780 + h.
                int hashCode = 41;
                // A null property is skipped rather than mixed in, which stays consistent with
                // Equals, where two nulls match: equal instances skip the same properties. An int?
                // holding 0 still multiplies by 59, so it hashes differently from null, just as
                // the two compare unequal.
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
                // DateTime hashing and equality both rest on the tick count, so two dates that
                // ToString prints the same but that differ below the second hash and compare
                // differently.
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
                // AccessDomainType is mixed in on every call, with no null test around it, so it
                // always adds a step to the chain.
                hashCode = hashCode * 59 + this.AccessDomainType.GetHashCode();
                if (this.OssNumberOfTimeProfilesOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfTimeProfilesOnUserMedium.GetHashCode();
                if (this.OssNumberOfIndividualRightsOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfIndividualRightsOnUserMedium.GetHashCode();
                // Every property has a public setter, so the hash changes whenever a property
                // does; an instance used as a key in a hash-based set or dictionary and then
                // modified will no longer be found there.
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
            // Returns an empty sequence, so validation through the DataAnnotations Validator gets
            // no errors from here; the only checks on this type are the two null tests in the
            // constructor, which the setters do not repeat.
            yield break;
        }
    }
}

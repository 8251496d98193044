/*
 * Holds one access-domain record as a data contract that Newtonsoft.Json turns into indented JSON.
 * It also gives a readable text dump, member-wise equality and hashing. Only the constructor
 * enforces anything. It rejects an explicit null for the two required members and replaces null
 * with a fixed default for most other int and string members, while the dates, DepotBrileDex,
 * AccessDomainType and the two Oss members are stored as given. Equals and GetHashCode visit the
 * same members in the same order, so a member added to one should be added to the other. All
 * properties have public setters with no checks, so later assignments can undo what the
 * constructor ensured.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// AccessDomainOutput1
    /// </summary>
    [DataContract]
    public class AccessDomainOutput1 :  IEquatable<AccessDomainOutput1>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccessDomainOutput1" /> class.
        /// </summary>
        /// <param name="accessDomainIdInternal">accessDomainIdInternal (required) (default to 1).</param>
        /// <param name="accessDomainId">accessDomainId (required) (default to &quot;&quot;).</param>
        /// <param name="accessDomainNr">accessDomainNr (default to 1).</param>
        /// <param name="displayName">displayName (default to &quot;&quot;).</param>
        /// <param name="description">description (default to &quot;&quot;).</param>
        /// <param name="categoryId">categoryId (default to 1).</param>
        /// <param name="validationDateToDefault">validationDateToDefault (default to 0).</param>
        /// <param name="specificUpdatePeriodChangeable">specificUpdatePeriodChangeable (default to 0).</param>
        /// <param name="virtualNetworkActive">virtualNetworkActive (default to 0).</param>
        /// <param name="segData">segData (default to &quot;&quot;).</param>
        /// <param name="actuatorVersion">actuatorVersion (default to 0).</param>
        /// <param name="actuatorTechnology">actuatorTechnology (default to 0).</param>
        /// <param name="assignedToGroupController">assignedToGroupController (default to 0).</param>
        /// <param name="validFrom">validFrom.</param>
        /// <param name="validTo">validTo.</param>
        /// <param name="multiprofileEnabled">multiprofileEnabled (default to 0).</param>
        /// <param name="timeZoneBehaviour">timeZoneBehaviour (default to 0).</param>
        /// <param name="depotBrileDex">depotBrileDex.</param>
        /// <param name="accessDomainType">accessDomainType.</param>
        /// <param name="ossNumberOfTimeProfilesOnUserMedium">ossNumberOfTimeProfilesOnUserMedium.</param>
        /// <param name="ossNumberOfIndividualRightsOnUserMedium">ossNumberOfIndividualRightsOnUserMedium.</param>
        public AccessDomainOutput1(int? accessDomainIdInternal = 1, string accessDomainId = "", int? accessDomainNr = 1, string displayName = "", string description = "", int? categoryId = 1, int? validationDateToDefault = 0, int? specificUpdatePeriodChangeable = 0, int? virtualNetworkActive = 0, string segData = "", int? actuatorVersion = 0, int? actuatorTechnology = 0, int? assignedToGroupController = 0, DateTime? validFrom = default(DateTime?), DateTime? validTo = default(DateTime?), int? multiprofileEnabled = 0, int? timeZoneBehaviour = 0, int? depotBrileDex = default(int?), AccessDomainType accessDomainType = default(AccessDomainType), byte[] ossNumberOfTimeProfilesOnUserMedium = default(byte[]), int? ossNumberOfIndividualRightsOnUserMedium = default(int?))
        {
            // to ensure "accessDomainIdInternal" is required (not null)
            if (accessDomainIdInternal == null)
            {
                // Only an explicit null reaches this throw, because the parameter defaults to 1,
                // so new AccessDomainOutput1() passes with AccessDomainIdInternal set to 1. The
                // exception is System.IO.InvalidDataException, not ArgumentNullException, so a
                // handler that catches only argument exceptions will not see it.
                throw new InvalidDataException("accessDomainIdInternal is a required property for AccessDomainOutput1 and cannot be null");
            }
            else
            {
                // Any non-null value is accepted as it is, including 0 or a negative number, since
                // no range is checked.
                this.AccessDomainIdInternal = accessDomainIdInternal;
            }
            // to ensure "accessDomainId" is required (not null)
            if (accessDomainId == null)
            {
                // As with the member above, omitting the argument supplies an empty string, which
                // passes this check; only passing null throws, so an empty identifier is accepted.
                throw new InvalidDataException("accessDomainId is a required property for AccessDomainOutput1 and cannot be null");
            }
            else
            {
                this.AccessDomainId = accessDomainId;
            }
            // use default value if no "accessDomainNr" provided
            if (accessDomainNr == null)
            {
                // A null argument ends up with the same value as an omitted one, so the
                // constructor cannot leave AccessDomainNr null; for example, accessDomainNr: null
                // still yields 1.
                this.AccessDomainNr = 1;
            }
            else
            {
                this.AccessDomainNr = accessDomainNr;
            }
            // use default value if no "displayName" provided
            if (displayName == null)
            {
                // Null becomes an empty string, so ToJson writes "" here instead of dropping the
                // member, and ToString prints nothing after the label.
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
                // CategoryId falls back to 1, not 0, matching its parameter default; an explicit 0
                // is kept, because only null is replaced.
                this.CategoryId = 1;
            }
            else
            {
                this.CategoryId = categoryId;
            }
            // use default value if no "validationDateToDefault" provided
            if (validationDateToDefault == null)
            {
                // The int members from here down through AssignedToGroupController fall back to 0
                // when null. Because the default of int? is null rather than 0, ToJson still
                // writes these zeros even with EmitDefaultValue=false.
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
                // SegData gets the same empty-string fallback as DisplayName and Description.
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
            // Neither date has a fallback or an order check: either may be null, and a ValidTo
            // earlier than ValidFrom is accepted as it is.
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            // use default value if no "multiprofileEnabled" provided
            if (multiprofileEnabled == null)
            {
                // MultiprofileEnabled and TimeZoneBehaviour follow the same null-to-0 rule as the
                // earlier int members, even though they come after the two dates.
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
            // The remaining members are copied as given, with no default. A null DepotBrileDex or
            // OssNumberOfIndividualRightsOnUserMedium stays null and is skipped by ToJson and
            // GetHashCode.
            this.DepotBrileDex = depotBrileDex;
            // Stored even when it equals default(AccessDomainType); what that default is depends
            // on the declaration of AccessDomainType.
            this.AccessDomainType = accessDomainType;
            // The array reference itself is stored, not a copy, so the caller and this instance
            // share the same bytes, and changing an element through either is visible to both.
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
            // Builds a multi-line dump with one two-space-indented "Name: value" line per member,
            // in declaration order, wrapped in "class AccessDomainOutput1 {" and "}". A null
            // member leaves nothing after the colon, so in this output a null and an empty string
            // look the same.
            var sb = new StringBuilder();
            sb.Append("class AccessDomainOutput1 {\n");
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
            // Nullable dates are appended through DateTime.ToString, so the text follows the
            // current culture's date format and can differ between machines.
            sb.Append("  ValidFrom: ").Append(ValidFrom).Append("\n");
            sb.Append("  ValidTo: ").Append(ValidTo).Append("\n");
            sb.Append("  MultiprofileEnabled: ").Append(MultiprofileEnabled).Append("\n");
            sb.Append("  TimeZoneBehaviour: ").Append(TimeZoneBehaviour).Append("\n");
            sb.Append("  DepotBrileDex: ").Append(DepotBrileDex).Append("\n");
            sb.Append("  AccessDomainType: ").Append(AccessDomainType).Append("\n");
            // A byte array is appended through object.ToString, which yields its type name rather
            // than its contents, so this line never shows the bytes.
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
            // from each Name setting. EmitDefaultValue=false drops a member that holds its type's
            // default, which for the nullable and reference members is null. The method is
            // virtual, so a derived type can change the output format.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null, or an object of an unrelated type, becomes null through the as cast, and the
            // typed overload then returns false. An instance of a derived type casts successfully
            // and is compared on these members only.
            return this.Equals(input as AccessDomainOutput1);
        }

        /// <summary>
        /// Returns true if AccessDomainOutput1 instances are equal
        /// </summary>
        /// <param name="input">Instance of AccessDomainOutput1 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccessDomainOutput1 input)
        {
            // Without this early return, the member comparisons below would dereference a null
            // input.
            if (input == null)
                return false;

            // Each member matches when == holds, which covers both sides being null, equal
            // nullable ints or dates and equal string contents. Otherwise it matches when this
            // side is non-null and its Equals agrees; if only this side is null, the pair fails.
            // For example, DisplayName "" against null fails, while AccessDomainNr 1 against 1
            // passes. DateTime comparison looks only at ticks, so two dates that differ only in
            // Kind count as equal. The byte array pair compares references, so two distinct arrays
            // holding identical bytes make the instances unequal. The && chain stops at the first
            // member that differs.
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
            // Repeated multiply-and-add quickly exceeds the int range; unchecked makes the value
            // wrap around instead of throwing, even when the project turns on overflow checking.
            unchecked // Overflow is fine, just wrap
            {
                // Starting from 41, each non-null member multiplies the running value by 59 and
                // adds its own hash. For example, AccessDomainIdInternal 1 gives 41 * 59 + 1 =
                // 2420, since an int hashes to its own value. Because the multiplication comes
                // first, the same values held in different members produce different results.
                int hashCode = 41;
                // Skipping null members keeps the hash consistent with Equals, which treats two
                // nulls as equal; they add nothing instead of a fixed constant.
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
                // String hashes come from String.GetHashCode, which is not guaranteed to be stable
                // across processes, so these hash codes are only meaningful within one running
                // process.
                if (this.SegData != null)
                    hashCode = hashCode * 59 + this.SegData.GetHashCode();
                if (this.ActuatorVersion != null)
                    hashCode = hashCode * 59 + this.ActuatorVersion.GetHashCode();
                if (this.ActuatorTechnology != null)
                    hashCode = hashCode * 59 + this.ActuatorTechnology.GetHashCode();
                if (this.AssignedToGroupController != null)
                    hashCode = hashCode * 59 + this.AssignedToGroupController.GetHashCode();
                // A DateTime hash is built from its ticks and ignores Kind, in step with the
                // tick-only comparison in Equals.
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
                // AccessDomainType is combined without a null test, so it contributes to every
                // hash computed here.
                hashCode = hashCode * 59 + this.AccessDomainType.GetHashCode();
                // The array contributes a reference-based hash, in line with the reference
                // comparison in Equals; two separate arrays with the same bytes will usually hash
                // differently.
                if (this.OssNumberOfTimeProfilesOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfTimeProfilesOnUserMedium.GetHashCode();
                if (this.OssNumberOfIndividualRightsOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfIndividualRightsOnUserMedium.GetHashCode();
                // After wrapping, the result can be negative; hash-based collections accept any
                // int value.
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
            // Yields no results, so data-annotation validation of this object reports nothing. The
            // non-null rules exist only in the constructor, and values assigned later through the
            // properties are never checked here.
            yield break;
        }
    }

}

/*
 * Carries one access-domain record between the API and its callers as a data contract of
 * twenty-one nullable or reference members, each exposed under its own name for serialization. The
 * constructor rejects null for the first two members, swaps null for a fixed default in thirteen
 * others, and stores the remaining six as given. Every property has a public setter, so these
 * rules hold only at construction time. ToString and ToJson render the current values, while
 * Equals and GetHashCode walk the same twenty-one members in the same order. Validation through
 * IValidatableObject adds no checks of its own.
 */
namespace IO.Swagger.Model
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;
    /// <summary>
    /// AccessDomainOutput
    /// </summary>
    [DataContract]
    public class AccessDomainOutput : System.IEquatable<AccessDomainOutput>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccessDomainOutput" /> class.
        /// </summary>
        /// <param name="accessDomainIdInternal">accessDomainIdInternal (required).</param>
        /// <param name="accessDomainId">accessDomainId (required).</param>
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
        public AccessDomainOutput(int? accessDomainIdInternal = 1, string accessDomainId = "", int? accessDomainNr = 1, string displayName = "", string description = "", int? categoryId = 1, int? validationDateToDefault = 0, int? specificUpdatePeriodChangeable = 0, int? virtualNetworkActive = 0, string segData = "", int? actuatorVersion = 0, int? actuatorTechnology = 0, int? assignedToGroupController = 0, DateTime? validFrom = default(DateTime?), DateTime? validTo = default(DateTime?), int? multiprofileEnabled = 0, int? timeZoneBehaviour = 0, int? depotBrileDex = default(int?), IO.Swagger.Model.AccessDomainType accessDomainType = default(IO.Swagger.Model.AccessDomainType), byte[] ossNumberOfTimeProfilesOnUserMedium = default(byte[]), int? ossNumberOfIndividualRightsOnUserMedium = default(int?))
        {

            // to ensure "accessDomainIdInternal" is required (not null)
            if (accessDomainIdInternal == null)
            {
                // Only an explicit null reaches this throw, because the parameter defaults to 1
                // and a call that omits it still passes. The exception is InvalidDataException
                // from System.IO, not ArgumentNullException, so callers that catch argument errors
                // will not see it.
                throw new InvalidDataException("accessDomainIdInternal is a required property for AccessDomainOutput and cannot be null");
            }
            else
            {
                // From here on AccessDomainIdInternal is non-null, though the public setter can
                // later put null back.
                this.AccessDomainIdInternal = accessDomainIdInternal;
            }

            // to ensure "accessDomainId" is required (not null)
            if (accessDomainId == null)
            {
                // As with the member above, only an explicit null is refused. Omitting the
                // argument gives the empty string, which passes because the test is for null
                // alone.
                throw new InvalidDataException("accessDomainId is a required property for AccessDomainOutput and cannot be null");
            }
            else
            {
                // The value is stored as passed; nothing checks for blank or whitespace text.
                this.AccessDomainId = accessDomainId;
            }

            // use default value if no "accessDomainNr" provided
            if (accessDomainNr == null)
            {
                // Parameter defaults cover only omitted arguments, so an explicit null is replaced
                // here instead. For example, new AccessDomainOutput(accessDomainNr: null) ends
                // with AccessDomainNr equal to 1, the same as leaving the argument out.
                this.AccessDomainNr = 1;
            }
            else
            {
                this.AccessDomainNr = accessDomainNr;
            }

            // use default value if no "displayName" provided
            if (displayName == null)
            {
                // String members get the empty string rather than null, so after construction
                // DisplayName, Description and SegData are non-null and ToString prints an empty
                // value for them.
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
                // CategoryId falls back to 1 like AccessDomainNr, while the integer members that
                // follow fall back to 0.
                this.CategoryId = 1;
            }
            else
            {
                this.CategoryId = categoryId;
            }

            // use default value if no "validationDateToDefault" provided
            if (validationDateToDefault == null)
            {
                // Passing 0 and passing null end the same way, so after construction an explicit 0
                // cannot be told apart from an omitted argument.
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
                // Because SegData cannot leave the constructor as null, Equals and GetHashCode
                // take their non-null branch for it unless a setter later clears it.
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
            // ValidFrom and ValidTo have no fallback, so a null stays null, and EmitDefaultValue =
            // false then leaves them out of serialized output.
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;

            // use default value if no "multiprofileEnabled" provided
            if (multiprofileEnabled == null)
            {
                // These assignments are independent of one another, so their order relative to
                // ValidFrom and ValidTo does not affect the result.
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
            // These four members are stored as passed, with no null check or default; an omitted
            // AccessDomainType is default(AccessDomainType) for whatever that type is.
            this.DepotBrileDex = depotBrileDex;
            this.AccessDomainType = accessDomainType;
            // The byte array is assigned by reference, so later changes to the caller's array show
            // through this property and through Equals and GetHashCode.
            this.OssNumberOfTimeProfilesOnUserMedium = ossNumberOfTimeProfilesOnUserMedium;
            // Unlike most integer members, this int? has no fallback, so a null passes through and
            // is dropped when serialized.
            this.OssNumberOfIndividualRightsOnUserMedium = ossNumberOfIndividualRightsOnUserMedium;
        }

        /// <summary>
        /// Gets or Sets AccessDomainIdInternal
        /// </summary>
        [DataMember(Name = "AccessDomainIdInternal", EmitDefaultValue = false)]
        public int? AccessDomainIdInternal { get; set; }

        /// <summary>
        /// Gets or Sets AccessDomainId
        /// </summary>
        [DataMember(Name = "AccessDomainId", EmitDefaultValue = false)]
        public string AccessDomainId { get; set; }

        /// <summary>
        /// Gets or Sets AccessDomainNr
        /// </summary>
        [DataMember(Name = "AccessDomainNr", EmitDefaultValue = false)]
        public int? AccessDomainNr { get; set; }

        /// <summary>
        /// Gets or Sets DisplayName
        /// </summary>
        [DataMember(Name = "DisplayName", EmitDefaultValue = false)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name = "Description", EmitDefaultValue = false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets CategoryId
        /// </summary>
        [DataMember(Name = "CategoryId", EmitDefaultValue = false)]
        public int? CategoryId { get; set; }

        /// <summary>
        /// Gets or Sets ValidationDateToDefault
        /// </summary>
        [DataMember(Name = "ValidationDateToDefault", EmitDefaultValue = false)]
        public int? ValidationDateToDefault { get; set; }

        /// <summary>
        /// Gets or Sets SpecificUpdatePeriodChangeable
        /// </summary>
        [DataMember(Name = "SpecificUpdatePeriodChangeable", EmitDefaultValue = false)]
        public int? SpecificUpdatePeriodChangeable { get; set; }

        /// <summary>
        /// Gets or Sets VirtualNetworkActive
        /// </summary>
        [DataMember(Name = "VirtualNetworkActive", EmitDefaultValue = false)]
        public int? VirtualNetworkActive { get; set; }

        /// <summary>
        /// Gets or Sets SegData
        /// </summary>
        [DataMember(Name = "SegData", EmitDefaultValue = false)]
        public string SegData { get; set; }

        /// <summary>
        /// Gets or Sets ActuatorVersion
        /// </summary>
        [DataMember(Name = "ActuatorVersion", EmitDefaultValue = false)]
        public int? ActuatorVersion { get; set; }

        /// <summary>
        /// Gets or Sets ActuatorTechnology
        /// </summary>
        [DataMember(Name = "ActuatorTechnology", EmitDefaultValue = false)]
        public int? ActuatorTechnology { get; set; }

        /// <summary>
        /// Gets or Sets AssignedToGroupController
        /// </summary>
        [DataMember(Name = "AssignedToGroupController", EmitDefaultValue = false)]
        public int? AssignedToGroupController { get; set; }

        /// <summary>
        /// Gets or Sets ValidFrom
        /// </summary>
        [DataMember(Name = "ValidFrom", EmitDefaultValue = false)]
        public DateTime? ValidFrom { get; set; }

        /// <summary>
        /// Gets or Sets ValidTo
        /// </summary>
        [DataMember(Name = "ValidTo", EmitDefaultValue = false)]
        public DateTime? ValidTo { get; set; }

        /// <summary>
        /// Gets or Sets MultiprofileEnabled
        /// </summary>
        [DataMember(Name = "MultiprofileEnabled", EmitDefaultValue = false)]
        public int? MultiprofileEnabled { get; set; }

        /// <summary>
        /// Gets or Sets TimeZoneBehaviour
        /// </summary>
        [DataMember(Name = "TimeZoneBehaviour", EmitDefaultValue = false)]
        public int? TimeZoneBehaviour { get; set; }

        /// <summary>
        /// Gets or Sets DepotBrileDex
        /// </summary>
        [DataMember(Name = "DepotBrileDex", EmitDefaultValue = false)]
        public int? DepotBrileDex { get; set; }

        /// <summary>
        /// Gets or Sets AccessDomainType
        /// </summary>
        [DataMember(Name = "AccessDomainType", EmitDefaultValue = false)]
        public AccessDomainType AccessDomainType { get; set; }

        /// <summary>
        /// Gets or Sets OssNumberOfTimeProfilesOnUserMedium
        /// </summary>
        [DataMember(Name = "OssNumberOfTimeProfilesOnUserMedium", EmitDefaultValue = false)]
        public byte[] OssNumberOfTimeProfilesOnUserMedium { get; set; }

        /// <summary>
        /// Gets or Sets OssNumberOfIndividualRightsOnUserMedium
        /// </summary>
        [DataMember(Name = "OssNumberOfIndividualRightsOnUserMedium", EmitDefaultValue = false)]
        public int? OssNumberOfIndividualRightsOnUserMedium { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line dump with one "Name: value" line per member in declaration
            // order, wrapped in a class header line and a closing brace line.
            var sb = new StringBuilder();
            sb.Append("class AccessDomainOutput {\n");
            // StringBuilder.Append of a null object appends nothing, so a null member shows as its
            // label followed directly by the newline.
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
            // Nullable DateTime values are formatted through DateTime.ToString, so the text
            // follows the current culture.
            sb.Append("  ValidFrom: ").Append(ValidFrom).Append("\n");
            sb.Append("  ValidTo: ").Append(ValidTo).Append("\n");
            sb.Append("  MultiprofileEnabled: ").Append(MultiprofileEnabled).Append("\n");
            sb.Append("  TimeZoneBehaviour: ").Append(TimeZoneBehaviour).Append("\n");
            sb.Append("  DepotBrileDex: ").Append(DepotBrileDex).Append("\n");
            sb.Append("  AccessDomainType: ").Append(AccessDomainType).Append("\n");
            // A byte array has no content-based ToString, so this line shows the type name
            // System.Byte[] rather than the bytes.
            sb.Append("  OssNumberOfTimeProfilesOnUserMedium: ").Append(OssNumberOfTimeProfilesOnUserMedium).Append("\n");
            sb.Append("  OssNumberOfIndividualRightsOnUserMedium: ").Append(OssNumberOfIndividualRightsOnUserMedium).Append("\n");
            sb.Append("}\n");
            // This text is not JSON; ToJson gives the serialized form.
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET reads the DataContract and DataMember attributes, so the output uses those
            // member names. Because EmitDefaultValue is false, members that are null are left out,
            // while a 0 in an int? member is still written since only null is its default. The
            // byte array is written as a base64 string.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns an argument of any other type, and null itself, into null, which
            // the typed overload answers with false.
            return this.Equals(input as AccessDomainOutput);
        }

        /// <summary>
        /// Returns true if AccessDomainOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of AccessDomainOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccessDomainOutput input)
        {
            // A null argument is never equal. The same instance is not short-cut and still goes
            // through every member comparison.
            if (input == null)
                return false;

            // Each member matches when both sides are equal by ==, which covers both being null,
            // or when this side is non-null and its Equals agrees, and every clause must hold. For
            // int? and DateTime? the == operator compares values, and for strings it compares
            // text. For the byte array, both == and Equals compare references, so two distinct
            // arrays holding the same bytes do not match.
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
            // unchecked lets the repeated multiply-and-add wrap around on overflow instead of
            // throwing if the project compiles with overflow checking on.
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41 and, for each non-null member in declaration order, multiplies by
                // 59 and adds that member's hash. A null member is skipped rather than mixed in as
                // zero. For example, AccessDomainIdInternal = 1 takes 41 to 41 * 59 + 1 = 2420,
                // since an int hashes to its own value.
                int hashCode = 41;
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
                // AccessDomainType is mixed in on every call, without the null test applied to the
                // other members.
                hashCode = hashCode * 59 + this.AccessDomainType.GetHashCode();
                // The array's hash comes from object identity, which matches the reference
                // comparison that Equals uses for it.
                if (this.OssNumberOfTimeProfilesOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfTimeProfilesOnUserMedium.GetHashCode();
                if (this.OssNumberOfIndividualRightsOnUserMedium != null)
                    hashCode = hashCode * 59 + this.OssNumberOfIndividualRightsOnUserMedium.GetHashCode();
                // Two instances that are equal member by member run the same sequence of steps and
                // so return the same value here.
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
            // This yields no results, and the properties carry no validation attributes, so
            // DataAnnotations validation reports any instance as valid. The constructor's null
            // checks are the only checks this class makes.
            yield break;
        }
    }
}

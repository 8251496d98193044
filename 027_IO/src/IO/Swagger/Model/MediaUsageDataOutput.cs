using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model {
    /// <summary>
    /// Contains availability to use media and roles authorized to use media.
    /// </summary>
    [DataContract]
    public class MediaUsageDataOutput :  IEquatable<MediaUsageDataOutput>, IValidatableObject
    {
        /// <summary>
        /// Defines CurrentRole
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum CurrentRoleEnum
        {
            
            /// <summary>
            /// Enum UnknownRole for "UnknownRole"
            /// </summary>
            [EnumMember(Value = "UnknownRole")]
            UnknownRole = 1,
            
            /// <summary>
            /// Enum Invalid for "Invalid"
            /// </summary>
            [EnumMember(Value = "Invalid")]
            Invalid = 2,
            
            /// <summary>
            /// Enum Standard for "Standard"
            /// </summary>
            [EnumMember(Value = "Standard")]
            Standard = 3,
            
            /// <summary>
            /// Enum Replacement for "Replacement"
            /// </summary>
            [EnumMember(Value = "Replacement")]
            Replacement = 4,
            
            /// <summary>
            /// Enum Initialized for "Initialized"
            /// </summary>
            [EnumMember(Value = "Initialized")]
            Initialized = 5,
            
            /// <summary>
            /// Enum Visitor for "Visitor"
            /// </summary>
            [EnumMember(Value = "Visitor")]
            Visitor = 6        }

        /// <summary>
        /// Gets or Sets CurrentRole
        /// </summary>
        [DataMember(Name="CurrentRole", EmitDefaultValue=false)]
        public CurrentRoleEnum? CurrentRole { get; set; }
        /// <summary>
        /// Defines RoleAuthorisation
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum RoleAuthorisationEnum
        {
            
            /// <summary>
            /// Enum AllRoles for "AllRoles"
            /// </summary>
            [EnumMember(Value = "AllRoles")]
            AllRoles = 1,
            
            /// <summary>
            /// Enum InitializedRoleOnly for "InitializedRoleOnly"
            /// </summary>
            [EnumMember(Value = "InitializedRoleOnly")]
            InitializedRoleOnly = 2,
            
            /// <summary>
            /// Enum NoRoleAuthorisation for "NoRoleAuthorisation"
            /// </summary>
            [EnumMember(Value = "NoRoleAuthorisation")]
            NoRoleAuthorisation = 3,
            
            /// <summary>
            /// Enum ReplacementRoleOnly for "ReplacementRoleOnly"
            /// </summary>
            [EnumMember(Value = "ReplacementRoleOnly")]
            ReplacementRoleOnly = 4,
            
            /// <summary>
            /// Enum StandardRoleOnly for "StandardRoleOnly"
            /// </summary>
            [EnumMember(Value = "StandardRoleOnly")]
            StandardRoleOnly = 5,
            
            /// <summary>
            /// Enum SpecialAuthorisation for "SpecialAuthorisation"
            /// </summary>
            [EnumMember(Value = "SpecialAuthorisation")]
            SpecialAuthorisation = 6,
            
            /// <summary>
            /// Enum UnknownRoleAuthorisation for "UnknownRoleAuthorisation"
            /// </summary>
            [EnumMember(Value = "UnknownRoleAuthorisation")]
            UnknownRoleAuthorisation = 7,
            
            /// <summary>
            /// Enum VisitorRoleOnly for "VisitorRoleOnly"
            /// </summary>
            [EnumMember(Value = "VisitorRoleOnly")]
            VisitorRoleOnly = 8        }

        /// <summary>
        /// Gets or Sets RoleAuthorisation
        /// </summary>
        [DataMember(Name="RoleAuthorisation", EmitDefaultValue=false)]
        public RoleAuthorisationEnum? RoleAuthorisation { get; set; }
        /// <summary>
        /// Defines ReleaseState
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ReleaseStateEnum
        {
            
            /// <summary>
            /// Enum Released for "Released"
            /// </summary>
            [EnumMember(Value = "Released")]
            Released = 1,
            
            /// <summary>
            /// Enum Blocked for "Blocked"
            /// </summary>
            [EnumMember(Value = "Blocked")]
            Blocked = 2,
            
            /// <summary>
            /// Enum BlockedOnlineOnly for "BlockedOnlineOnly"
            /// </summary>
            [EnumMember(Value = "BlockedOnlineOnly")]
            BlockedOnlineOnly = 3        }

        /// <summary>
        /// Gets or Sets ReleaseState
        /// </summary>
        [DataMember(Name="ReleaseState", EmitDefaultValue=false)]
        public ReleaseStateEnum? ReleaseState { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaUsageDataOutput" /> class.
        /// </summary>
        /// <param name="currentRole">currentRole.</param>
        /// <param name="roleAuthorisation">roleAuthorisation.</param>
        /// <param name="releaseState">releaseState.</param>
        /// <param name="blockingReason">blockingReason (default to &quot;&quot;).</param>
        /// <param name="hasSpecialFunction">hasSpecialFunction (default to false).</param>
        /// <param name="isGlobal">isGlobal (default to false).</param>
        /// <param name="isImported">isImported (default to false).</param>
        /// <param name="isInterventionMedia">isInterventionMedia (default to false).</param>
        /// <param name="isSmartKey">isSmartKey (default to false).</param>
        /// <param name="blocks">blocks.</param>
        /// <param name="visitId">visitId (default to &quot;&quot;).</param>
        public MediaUsageDataOutput(CurrentRoleEnum? currentRole = default(CurrentRoleEnum?), RoleAuthorisationEnum? roleAuthorisation = default(RoleAuthorisationEnum?), ReleaseStateEnum? releaseState = default(ReleaseStateEnum?), string blockingReason = "", bool? hasSpecialFunction = false, bool? isGlobal = false, bool? isImported = false, bool? isInterventionMedia = false, bool? isSmartKey = false, string blocks = default(string), string visitId = "")
        {
            // Role, authorisation and release state have no constructor default, so they stay null
            // unless given. Each enum starts at 1, so null means "not set" and the enum's zero
            // value is never a named member.
            this.CurrentRole = currentRole;
            this.RoleAuthorisation = roleAuthorisation;
            this.ReleaseState = releaseState;
            // to ensure "blockingReason" is required (not null)
            if (blockingReason == null)
            {
                // A null reason becomes the empty string, so BlockingReason is never null right
                // after construction. The setter still accepts null later.
                this.BlockingReason = "";
            }
            else
            {
                this.BlockingReason = blockingReason;
            }
            // use default value if no "hasSpecialFunction" provided
            if (hasSpecialFunction == null)
            {
                // Passing null explicitly gives the same result as omitting the argument: the flag
                // is false, not null.
                this.HasSpecialFunction = false;
            }
            else
            {
                this.HasSpecialFunction = hasSpecialFunction;
            }
            // use default value if no "isGlobal" provided
            if (isGlobal == null)
            {
                this.IsGlobal = false;
            }
            else
            {
                this.IsGlobal = isGlobal;
            }
            // use default value if no "isImported" provided
            if (isImported == null)
            {
                this.IsImported = false;
            }
            else
            {
                this.IsImported = isImported;
            }
            // use default value if no "isInterventionMedia" provided
            if (isInterventionMedia == null)
            {
                this.IsInterventionMedia = false;
            }
            else
            {
                this.IsInterventionMedia = isInterventionMedia;
            }
            // use default value if no "isSmartKey" provided
            if (isSmartKey == null)
            {
                this.IsSmartKey = false;
            }
            else
            {
                this.IsSmartKey = isSmartKey;
            }
            // Blocks has no fallback, so it stays null when omitted. Because EmitDefaultValue is
            // false, it is then left out of the JSON.
            this.Blocks = blocks;
            // to ensure "visitId" is required (not null)
            if (visitId == null)
            {
                // The same rule as BlockingReason: a null visit id is stored as the empty string.
                // An empty string is still written to the JSON, unlike null.
                this.VisitId = "";
            }
            else
            {
                this.VisitId = visitId;
            }
        }
        
        /// <summary>
        /// Gets or Sets BlockingReason
        /// </summary>
        [DataMember(Name="BlockingReason", EmitDefaultValue=false)]
        public string BlockingReason { get; set; }

        /// <summary>
        /// Gets or Sets HasSpecialFunction
        /// </summary>
        [DataMember(Name="HasSpecialFunction", EmitDefaultValue=false)]
        public bool? HasSpecialFunction { get; set; }

        /// <summary>
        /// Gets or Sets IsGlobal
        /// </summary>
        [DataMember(Name="IsGlobal", EmitDefaultValue=false)]
        public bool? IsGlobal { get; set; }

        /// <summary>
        /// Gets or Sets IsImported
        /// </summary>
        [DataMember(Name="IsImported", EmitDefaultValue=false)]
        public bool? IsImported { get; set; }

        /// <summary>
        /// Gets or Sets IsInterventionMedia
        /// </summary>
        [DataMember(Name="IsInterventionMedia", EmitDefaultValue=false)]
        public bool? IsInterventionMedia { get; set; }

        /// <summary>
        /// Gets or Sets IsSmartKey
        /// </summary>
        [DataMember(Name="IsSmartKey", EmitDefaultValue=false)]
        public bool? IsSmartKey { get; set; }

        /// <summary>
        /// Gets or Sets Blocks
        /// </summary>
        [DataMember(Name="Blocks", EmitDefaultValue=false)]
        public string Blocks { get; set; }

        /// <summary>
        /// Gets or Sets VisitId
        /// </summary>
        [DataMember(Name="VisitId", EmitDefaultValue=false)]
        public string VisitId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class MediaUsageDataOutput {\n");
            // A null nullable appends nothing, so an unset field prints as an empty value after
            // the label. Enums print by member name.
            sb.Append("  CurrentRole: ").Append(CurrentRole).Append("\n");
            sb.Append("  RoleAuthorisation: ").Append(RoleAuthorisation).Append("\n");
            sb.Append("  ReleaseState: ").Append(ReleaseState).Append("\n");
            sb.Append("  BlockingReason: ").Append(BlockingReason).Append("\n");
            sb.Append("  HasSpecialFunction: ").Append(HasSpecialFunction).Append("\n");
            sb.Append("  IsGlobal: ").Append(IsGlobal).Append("\n");
            sb.Append("  IsImported: ").Append(IsImported).Append("\n");
            sb.Append("  IsInterventionMedia: ").Append(IsInterventionMedia).Append("\n");
            sb.Append("  IsSmartKey: ").Append(IsSmartKey).Append("\n");
            sb.Append("  Blocks: ").Append(Blocks).Append("\n");
            sb.Append("  VisitId: ").Append(VisitId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // JSON names come from the DataMember attributes. Null properties are omitted because
            // EmitDefaultValue is false. Enums are written as their EnumMember strings through
            // StringEnumConverter.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not a MediaUsageDataOutput, including null, becomes null here.
            // The typed overload then returns false.
            return this.Equals(input as MediaUsageDataOutput);
        }

        /// <summary>
        /// Returns true if MediaUsageDataOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of MediaUsageDataOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MediaUsageDataOutput input)
        {
            if (input == null)
                return false;

            // Fields are compared one by one with ==. Two nulls count as equal, and a null never
            // equals a value. Strings compare ordinally and case-sensitively.
            return 
                (
                    this.CurrentRole == input.CurrentRole ||
                    (this.CurrentRole != null &&
                    this.CurrentRole.Equals(input.CurrentRole))
                ) && 
                (
                    this.RoleAuthorisation == input.RoleAuthorisation ||
                    (this.RoleAuthorisation != null &&
                    this.RoleAuthorisation.Equals(input.RoleAuthorisation))
                ) && 
                (
                    this.ReleaseState == input.ReleaseState ||
                    (this.ReleaseState != null &&
                    this.ReleaseState.Equals(input.ReleaseState))
                ) && 
                (
                    this.BlockingReason == input.BlockingReason ||
                    (this.BlockingReason != null &&
                    this.BlockingReason.Equals(input.BlockingReason))
                ) && 
                (
                    this.HasSpecialFunction == input.HasSpecialFunction ||
                    (this.HasSpecialFunction != null &&
                    this.HasSpecialFunction.Equals(input.HasSpecialFunction))
                ) && 
                (
                    this.IsGlobal == input.IsGlobal ||
                    (this.IsGlobal != null &&
                    this.IsGlobal.Equals(input.IsGlobal))
                ) && 
                (
                    this.IsImported == input.IsImported ||
                    (this.IsImported != null &&
                    this.IsImported.Equals(input.IsImported))
                ) && 
                (
                    this.IsInterventionMedia == input.IsInterventionMedia ||
                    (this.IsInterventionMedia != null &&
                    this.IsInterventionMedia.Equals(input.IsInterventionMedia))
                ) && 
                (
                    this.IsSmartKey == input.IsSmartKey ||
                    (this.IsSmartKey != null &&
                    this.IsSmartKey.Equals(input.IsSmartKey))
                ) && 
                (
                    this.Blocks == input.Blocks ||
                    (this.Blocks != null &&
                    this.Blocks.Equals(input.Blocks))
                ) && 
                (
                    this.VisitId == input.VisitId ||
                    (this.VisitId != null &&
                    this.VisitId.Equals(input.VisitId))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Multiplying by 59 can exceed int range. Wrapping is intended, and unchecked keeps an
            // OverflowException from being thrown under checked builds.
            unchecked // Overflow is fine, just wrap
            {
                // A null field is skipped rather than mixed in as zero. For example, with only
                // CurrentRole set to Standard (3), the hash is 41 * 59 + 3 = 2422. Keep the field
                // order the same as in Equals.
                int hashCode = 41;
                if (this.CurrentRole != null)
                    hashCode = hashCode * 59 + this.CurrentRole.GetHashCode();
                if (this.RoleAuthorisation != null)
                    hashCode = hashCode * 59 + this.RoleAuthorisation.GetHashCode();
                if (this.ReleaseState != null)
                    hashCode = hashCode * 59 + this.ReleaseState.GetHashCode();
                if (this.BlockingReason != null)
                    hashCode = hashCode * 59 + this.BlockingReason.GetHashCode();
                if (this.HasSpecialFunction != null)
                    hashCode = hashCode * 59 + this.HasSpecialFunction.GetHashCode();
                if (this.IsGlobal != null)
                    hashCode = hashCode * 59 + this.IsGlobal.GetHashCode();
                if (this.IsImported != null)
                    hashCode = hashCode * 59 + this.IsImported.GetHashCode();
                if (this.IsInterventionMedia != null)
                    hashCode = hashCode * 59 + this.IsInterventionMedia.GetHashCode();
                if (this.IsSmartKey != null)
                    hashCode = hashCode * 59 + this.IsSmartKey.GetHashCode();
                if (this.Blocks != null)
                    hashCode = hashCode * 59 + this.Blocks.GetHashCode();
                if (this.VisitId != null)
                    hashCode = hashCode * 59 + this.VisitId.GetHashCode();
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
            // No property rules are enforced, so validation always succeeds.
            yield break;
        }
   
    }
}

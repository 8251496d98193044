using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// Media definition as returned by the web interface. With the DataContract attribute only
    /// members marked DataMember are serialized, under the names given there. Since each has
    /// EmitDefaultValue=false, a member left null is left out of the JSON rather than written as
    /// null.
    /// </summary>
    [DataContract]
    public class MediaDefinitionOutput : IEquatable<MediaDefinitionOutput>, IValidatableObject
    {
        /// <summary>
        /// Gets or Sets MediaType
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum MediaTypeEnum
        {
            /// <summary>
            /// Enum ElectronicOnly for "ElectronicOnly"
            /// </summary>
            [EnumMember(Value = "ElectronicOnly")]
            ElectronicOnly = 1,
            /// <summary>
            /// Enum MechanicalOnly for "MechanicalOnly"
            /// </summary>
            [EnumMember(Value = "MechanicalOnly")]
            MechanicalOnly = 2,
            /// <summary>
            /// Enum ElectronicAndMechanical for "ElectronicAndMechanical"
            /// </summary>
            [EnumMember(Value = "ElectronicAndMechanical")]
            ElectronicAndMechanical = 3
        }

        /// <summary>
        /// Gets or Sets MediaType
        /// </summary>
        [DataMember(Name="MediaType", EmitDefaultValue=false)]
        public MediaTypeEnum? MediaType { get; set; }
        /// <summary>
        /// Gets or Sets PledgeType
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum PledgeTypeEnum
        {
            /// <summary>
            /// Enum NoPledge for "NoPledge"
            /// </summary>
            [EnumMember(Value = "NoPledge")]
            NoPledge = 1,
            /// <summary>
            /// Enum PledgeTextOnly for "PledgeTextOnly"
            /// </summary>
            [EnumMember(Value = "PledgeTextOnly")]
            PledgeTextOnly = 2,
            /// <summary>
            /// Enum PledgeAmountOnly for "PledgeAmountOnly"
            /// </summary>
            [EnumMember(Value = "PledgeAmountOnly")]
            PledgeAmountOnly = 3,
            /// <summary>
            /// Enum PledgeTextAndPledgeAmount for "PledgeTextAndPledgeAmount"
            /// </summary>
            [EnumMember(Value = "PledgeTextAndPledgeAmount")]
            PledgeTextAndPledgeAmount = 4
        }

        /// <summary>
        /// Gets or Sets PledgeType
        /// </summary>
        [DataMember(Name="PledgeType", EmitDefaultValue=false)]
        public PledgeTypeEnum? PledgeType { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaDefinitionOutput" /> class.
        /// </summary>
        /// <param name="MediaDefinitionId">MediaDefinitionId (default to 1).</param>
        /// <param name="DisplayName">DisplayName (default to MediaDefinition1).</param>
        /// <param name="MediaType">MediaType.</param>
        /// <param name="PledgeType">PledgeType.</param>
        /// <param name="DefaultPledgeText">DefaultPledgeText (default to &quot;&quot;).</param>
        /// <param name="DefaultPledgeAmount">DefaultPledgeAmount (default to 0.0M).</param>
        /// <param name="DefaultReceipt">DefaultReceipt (default to &quot;&quot;).</param>
        /// <param name="CurrencySymbol">CurrencySymbol (default to EUR).</param>
        /// <param name="BadgeNamePrefix">BadgeNamePrefix (default to &quot;&quot;).</param>
        /// <param name="BadgeNamePostfix">BadgeNamePostfix (default to &quot;&quot;).</param>
        /// <param name="NumberOfDigitsInBadgeName">NumberOfDigitsInBadgeName (default to &quot;6&quot;).</param>
        /// <param name="IsBadgeNameCalculated">IsBadgeNameCalculated (default to 1).</param>
        /// <param name="DesignationApplicationDefinitionId">DesignationApplicationDefinitionId.</param>
        /// <param name="MediaDefinitionUid">MediaDefinitionUid (default to &quot;&quot;).</param>
        /// <param name="MediaApplicationDefinitions">MediaApplicationDefinitions.</param>
        public MediaDefinitionOutput(int? mediaDefinitionId = 1, string displayName = "MediaDefinition1", MediaTypeEnum? mediaType = null, PledgeTypeEnum? pledgeType = null, string defaultPledgeText = "", decimal? defaultPledgeAmount = 0.0M, string defaultReceipt = "", string currencySymbol = "EUR", string badgeNamePrefix = "", string badgeNamePostfix = "", string numberOfDigitsInBadgeName = "6", int? isBadgeNameCalculated = 1, int? designationApplicationDefinitionId = null, string mediaDefinitionUid = "", List<MediaApplicationDefinitionOutput> mediaApplicationDefinitions = null)
        {
            // use default value if no "MediaDefinitionId" provided
            if (mediaDefinitionId == null)
            {
                // A null id is treated the same as an omitted argument, so a caller cannot build
                // an instance whose id is null this way. The setter can still set it to null
                // later.
                this.MediaDefinitionId = 1;
            }
            else
            {
                this.MediaDefinitionId = mediaDefinitionId;
            }
            // use default value if no "DisplayName" provided
            if (displayName == null)
            {
                this.DisplayName = "MediaDefinition1";
            }
            else
            {
                this.DisplayName = displayName;
            }
            // MediaType and PledgeType have no fallback and stay null unless given. Their enum
            // members start at 1, so zero is not a named value of either type. StringEnumConverter
            // writes the EnumMember name, such as "MechanicalOnly", instead of the number.
            this.MediaType = mediaType;
            this.PledgeType = pledgeType;
            // use default value if no "DefaultPledgeText" provided
            if (defaultPledgeText == null)
            {
                this.DefaultPledgeText = "";
            }
            else
            {
                this.DefaultPledgeText = defaultPledgeText;
            }
            // use default value if no "DefaultPledgeAmount" provided
            if (defaultPledgeAmount == null)
            {
                this.DefaultPledgeAmount = 0.0M;
            }
            else
            {
                this.DefaultPledgeAmount = defaultPledgeAmount;
            }
            // use default value if no "DefaultReceipt" provided
            if (defaultReceipt == null)
            {
                this.DefaultReceipt = "";
            }
            else
            {
                this.DefaultReceipt = defaultReceipt;
            }
            // use default value if no "CurrencySymbol" provided
            if (currencySymbol == null)
            {
                this.CurrencySymbol = "EUR";
            }
            else
            {
                this.CurrencySymbol = currencySymbol;
            }
            // use default value if no "BadgeNamePrefix" provided
            if (badgeNamePrefix == null)
            {
                this.BadgeNamePrefix = "";
            }
            else
            {
                this.BadgeNamePrefix = badgeNamePrefix;
            }
            // use default value if no "BadgeNamePostfix" provided
            if (badgeNamePostfix == null)
            {
                this.BadgeNamePostfix = "";
            }
            else
            {
                this.BadgeNamePostfix = badgeNamePostfix;
            }
            // use default value if no "NumberOfDigitsInBadgeName" provided
            if (numberOfDigitsInBadgeName == null)
            {
                // NumberOfDigitsInBadgeName is held as a string, not a number. Its fallback is the
                // text "6", and no check here confirms that a given value is numeric.
                this.NumberOfDigitsInBadgeName = "6";
            }
            else
            {
                this.NumberOfDigitsInBadgeName = numberOfDigitsInBadgeName;
            }
            // use default value if no "IsBadgeNameCalculated" provided
            if (isBadgeNameCalculated == null)
            {
                // IsBadgeNameCalculated is an int rather than a bool, and it falls back to 1 when
                // null.
                this.IsBadgeNameCalculated = 1;
            }
            else
            {
                this.IsBadgeNameCalculated = isBadgeNameCalculated;
            }
            // This id, like the list below, has no fallback and stays null when not supplied.
            this.DesignationApplicationDefinitionId = designationApplicationDefinitionId;
            // use default value if no "MediaDefinitionUid" provided
            if (mediaDefinitionUid == null)
            {
                this.MediaDefinitionUid = "";
            }
            else
            {
                this.MediaDefinitionUid = mediaDefinitionUid;
            }
            // The list is stored as given, so the caller and this instance hold the same list
            // object.
            this.MediaApplicationDefinitions = mediaApplicationDefinitions;
        }
        
        /// <summary>
        /// Gets or Sets MediaDefinitionId
        /// </summary>
        [DataMember(Name="MediaDefinitionId", EmitDefaultValue=false)]
        public int? MediaDefinitionId { get; set; }

        /// <summary>
        /// Gets or Sets DisplayName
        /// </summary>
        [DataMember(Name="DisplayName", EmitDefaultValue=false)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or Sets DefaultPledgeText
        /// </summary>
        [DataMember(Name="DefaultPledgeText", EmitDefaultValue=false)]
        public string DefaultPledgeText { get; set; }

        /// <summary>
        /// Gets or Sets DefaultPledgeAmount
        /// </summary>
        [DataMember(Name="DefaultPledgeAmount", EmitDefaultValue=false)]
        public decimal? DefaultPledgeAmount { get; set; }

        /// <summary>
        /// Gets or Sets DefaultReceipt
        /// </summary>
        [DataMember(Name="DefaultReceipt", EmitDefaultValue=false)]
        public string DefaultReceipt { get; set; }

        /// <summary>
        /// Gets or Sets CurrencySymbol
        /// </summary>
        [DataMember(Name="CurrencySymbol", EmitDefaultValue=false)]
        public string CurrencySymbol { get; set; }

        /// <summary>
        /// Gets or Sets BadgeNamePrefix
        /// </summary>
        [DataMember(Name="BadgeNamePrefix", EmitDefaultValue=false)]
        public string BadgeNamePrefix { get; set; }

        /// <summary>
        /// Gets or Sets BadgeNamePostfix
        /// </summary>
        [DataMember(Name="BadgeNamePostfix", EmitDefaultValue=false)]
        public string BadgeNamePostfix { get; set; }

        /// <summary>
        /// Gets or Sets NumberOfDigitsInBadgeName
        /// </summary>
        [DataMember(Name="NumberOfDigitsInBadgeName", EmitDefaultValue=false)]
        public string NumberOfDigitsInBadgeName { get; set; }

        /// <summary>
        /// Gets or Sets IsBadgeNameCalculated
        /// </summary>
        [DataMember(Name="IsBadgeNameCalculated", EmitDefaultValue=false)]
        public int? IsBadgeNameCalculated { get; set; }

        /// <summary>
        /// Gets or Sets DesignationApplicationDefinitionId
        /// </summary>
        [DataMember(Name="DesignationApplicationDefinitionId", EmitDefaultValue=false)]
        public int? DesignationApplicationDefinitionId { get; set; }

        /// <summary>
        /// Gets or Sets MediaDefinitionUid
        /// </summary>
        [DataMember(Name="MediaDefinitionUid", EmitDefaultValue=false)]
        public string MediaDefinitionUid { get; set; }

        /// <summary>
        /// Gets or Sets MediaApplicationDefinitions
        /// </summary>
        [DataMember(Name="MediaApplicationDefinitions", EmitDefaultValue=false)]
        public List<MediaApplicationDefinitionOutput> MediaApplicationDefinitions { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line text dump, one field per line, with "\n" line ends on every
            // platform. Null members print as an empty value after the colon.
            var sb = new StringBuilder();
            sb.Append("class MediaDefinitionOutput {\n");
            sb.Append("  MediaDefinitionId: ").Append(MediaDefinitionId).Append("\n");
            sb.Append("  DisplayName: ").Append(DisplayName).Append("\n");
            sb.Append("  MediaType: ").Append(MediaType).Append("\n");
            sb.Append("  PledgeType: ").Append(PledgeType).Append("\n");
            sb.Append("  DefaultPledgeText: ").Append(DefaultPledgeText).Append("\n");
            sb.Append("  DefaultPledgeAmount: ").Append(DefaultPledgeAmount).Append("\n");
            sb.Append("  DefaultReceipt: ").Append(DefaultReceipt).Append("\n");
            sb.Append("  CurrencySymbol: ").Append(CurrencySymbol).Append("\n");
            sb.Append("  BadgeNamePrefix: ").Append(BadgeNamePrefix).Append("\n");
            sb.Append("  BadgeNamePostfix: ").Append(BadgeNamePostfix).Append("\n");
            sb.Append("  NumberOfDigitsInBadgeName: ").Append(NumberOfDigitsInBadgeName).Append("\n");
            sb.Append("  IsBadgeNameCalculated: ").Append(IsBadgeNameCalculated).Append("\n");
            sb.Append("  DesignationApplicationDefinitionId: ").Append(DesignationApplicationDefinitionId).Append("\n");
            sb.Append("  MediaDefinitionUid: ").Append(MediaDefinitionUid).Append("\n");
            // A list is appended through its own ToString, which gives its type name rather than
            // its items.
            sb.Append("  MediaApplicationDefinitions: ").Append(MediaApplicationDefinitions).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serializes through Newtonsoft.Json with indentation, so the DataMember names and the
            // string enum converters apply.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not a MediaDefinitionOutput, including null, becomes null here
            // and so compares unequal.
            return this.Equals(input as MediaDefinitionOutput);
        }

        /// <summary>
        /// Returns true if MediaDefinitionOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of MediaDefinitionOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MediaDefinitionOutput input)
        {
            // A null argument is never equal to an instance.
            if (input == null)
                return false;

            // Each field matches when both sides are null or the values are equal. A null on one
            // side only makes the whole result false. String comparison is ordinal and
            // case-sensitive.
            return 
                (
                    this.MediaDefinitionId == input.MediaDefinitionId ||
                    (this.MediaDefinitionId != null &&
                    this.MediaDefinitionId.Equals(input.MediaDefinitionId))
                ) && 
                (
                    this.DisplayName == input.DisplayName ||
                    (this.DisplayName != null &&
                    this.DisplayName.Equals(input.DisplayName))
                ) && 
                (
                    this.MediaType == input.MediaType ||
                    (this.MediaType != null &&
                    this.MediaType.Equals(input.MediaType))
                ) && 
                (
                    this.PledgeType == input.PledgeType ||
                    (this.PledgeType != null &&
                    this.PledgeType.Equals(input.PledgeType))
                ) && 
                (
                    this.DefaultPledgeText == input.DefaultPledgeText ||
                    (this.DefaultPledgeText != null &&
                    this.DefaultPledgeText.Equals(input.DefaultPledgeText))
                ) && 
                (
                    this.DefaultPledgeAmount == input.DefaultPledgeAmount ||
                    (this.DefaultPledgeAmount != null &&
                    this.DefaultPledgeAmount.Equals(input.DefaultPledgeAmount))
                ) && 
                (
                    this.DefaultReceipt == input.DefaultReceipt ||
                    (this.DefaultReceipt != null &&
                    this.DefaultReceipt.Equals(input.DefaultReceipt))
                ) && 
                (
                    this.CurrencySymbol == input.CurrencySymbol ||
                    (this.CurrencySymbol != null &&
                    this.CurrencySymbol.Equals(input.CurrencySymbol))
                ) && 
                (
                    this.BadgeNamePrefix == input.BadgeNamePrefix ||
                    (this.BadgeNamePrefix != null &&
                    this.BadgeNamePrefix.Equals(input.BadgeNamePrefix))
                ) && 
                (
                    this.BadgeNamePostfix == input.BadgeNamePostfix ||
                    (this.BadgeNamePostfix != null &&
                    this.BadgeNamePostfix.Equals(input.BadgeNamePostfix))
                ) && 
                (
                    this.NumberOfDigitsInBadgeName == input.NumberOfDigitsInBadgeName ||
                    (this.NumberOfDigitsInBadgeName != null &&
                    this.NumberOfDigitsInBadgeName.Equals(input.NumberOfDigitsInBadgeName))
                ) && 
                (
                    this.IsBadgeNameCalculated == input.IsBadgeNameCalculated ||
                    (this.IsBadgeNameCalculated != null &&
                    this.IsBadgeNameCalculated.Equals(input.IsBadgeNameCalculated))
                ) && 
                (
                    this.DesignationApplicationDefinitionId == input.DesignationApplicationDefinitionId ||
                    (this.DesignationApplicationDefinitionId != null &&
                    this.DesignationApplicationDefinitionId.Equals(input.DesignationApplicationDefinitionId))
                ) && 
                (
                    this.MediaDefinitionUid == input.MediaDefinitionUid ||
                    (this.MediaDefinitionUid != null &&
                    this.MediaDefinitionUid.Equals(input.MediaDefinitionUid))
                ) && 
                (
                    this.MediaApplicationDefinitions == input.MediaApplicationDefinitions ||
                    this.MediaApplicationDefinitions != null &&
                    input.MediaApplicationDefinitions != null &&
                    this.MediaApplicationDefinitions.SequenceEqual(input.MediaApplicationDefinitions)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The arithmetic wraps on overflow instead of throwing, even in a build with checked
            // arithmetic turned on.
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41. Each non-null field then does hash = hash * 59 + fieldHash. For
                // example, with one field hashing to 7 the result is 41 * 59 + 7 = 2426.
                int hashCode = 41;
                // A null field is skipped rather than mixed in as zero. The fields are mixed in a
                // fixed order, so changing that order changes every hash.
                if (this.MediaDefinitionId != null)
                    hashCode = hashCode * 59 + this.MediaDefinitionId.GetHashCode();
                if (this.DisplayName != null)
                    hashCode = hashCode * 59 + this.DisplayName.GetHashCode();
                if (this.MediaType != null)
                    hashCode = hashCode * 59 + this.MediaType.GetHashCode();
                if (this.PledgeType != null)
                    hashCode = hashCode * 59 + this.PledgeType.GetHashCode();
                if (this.DefaultPledgeText != null)
                    hashCode = hashCode * 59 + this.DefaultPledgeText.GetHashCode();
                if (this.DefaultPledgeAmount != null)
                    hashCode = hashCode * 59 + this.DefaultPledgeAmount.GetHashCode();
                if (this.DefaultReceipt != null)
                    hashCode = hashCode * 59 + this.DefaultReceipt.GetHashCode();
                if (this.CurrencySymbol != null)
                    hashCode = hashCode * 59 + this.CurrencySymbol.GetHashCode();
                if (this.BadgeNamePrefix != null)
                    hashCode = hashCode * 59 + this.BadgeNamePrefix.GetHashCode();
                if (this.BadgeNamePostfix != null)
                    hashCode = hashCode * 59 + this.BadgeNamePostfix.GetHashCode();
                if (this.NumberOfDigitsInBadgeName != null)
                    hashCode = hashCode * 59 + this.NumberOfDigitsInBadgeName.GetHashCode();
                if (this.IsBadgeNameCalculated != null)
                    hashCode = hashCode * 59 + this.IsBadgeNameCalculated.GetHashCode();
                if (this.DesignationApplicationDefinitionId != null)
                    hashCode = hashCode * 59 + this.DesignationApplicationDefinitionId.GetHashCode();
                if (this.MediaDefinitionUid != null)
                    hashCode = hashCode * 59 + this.MediaDefinitionUid.GetHashCode();
                if (this.MediaApplicationDefinitions != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.MediaApplicationDefinitions);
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
            // Always yields no results, so validation through IValidatableObject never reports an
            // error for this type.
            yield break;
        }
    }

}

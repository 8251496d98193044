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
using FileParameter = RestSharp.FileParameter;
using OpenAPIDateConverter = IO.Swagger.Client.OpenAPIDateConverter;

namespace IO.Swagger.Model
{
    /// <summary>
    /// GetBadgeOutput
    /// </summary>
    [DataContract]
    public class GetBadgeOutput :  IEquatable<GetBadgeOutput>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetBadgeOutput" /> class.
        /// </summary>
        /// <param name="badgeIdInternal">Badge ID number.</param>
        /// <param name="badgeId">Friendly name of Badge. This is the same as the BadgeIdInternal field for most badges..</param>
        /// <param name="badgeName">The printed name on a card.</param>
        /// <param name="comment">Descriptive field.</param>
        /// <param name="lastChangeDate">Date the Badge record was last changed.</param>
        /// <param name="lastUsedDate">Date this badge was last used.</param>
        /// <param name="fabricationKeyReplacedDate">Date the fabrication key was last replaced.</param>
        /// <param name="validFrom">Start of badge validity, aka \&quot;Valid From 1\&quot;..</param>
        /// <param name="validTo">End of Badge validity.</param>
        /// <param name="tenant">Tenant reference.</param>
        /// <param name="category">Corporate reference.</param>
        /// <param name="mediaUsageData">mediaUsageData.</param>
        /// <param name="pledgeData">pledgeData.</param>
        /// <param name="productionData">productionData.</param>
        /// <param name="mediaDefinition">mediaDefinition.</param>
        /// <param name="mediaApplications">mediaApplications.</param>
        /// <param name="mobileAccessMediaData">mobileAccessMediaData.</param>
        /// <param name="person">Bearer of Badge.</param>
        public GetBadgeOutput(int? badgeIdInternal = 1, string badgeId = "", string badgeName = "ApiCard1", string comment = "", DateTime? lastChangeDate = default(DateTime?), DateTime? lastUsedDate = default(DateTime?), DateTime? fabricationKeyReplacedDate = default(DateTime?), DateTime? validFrom = default(DateTime?), DateTime? validTo = default(DateTime?), TenantOutput tenant = default(TenantOutput), PersonCategoryOutput category = default(PersonCategoryOutput), MediaUsageDataOutput mediaUsageData = default(MediaUsageDataOutput), PledgeDataOutput pledgeData = default(PledgeDataOutput), ProductionDataOutput productionData = default(ProductionDataOutput), MediaDefinitionOutput mediaDefinition = default(MediaDefinitionOutput), List<MediaApplicationOutput> mediaApplications = default(List<MediaApplicationOutput>), MobileAccessMediaDataOutput mobileAccessMediaData = default(MobileAccessMediaDataOutput), GetPersonOutput person = default(GetPersonOutput))
        {
            // to ensure "badgeName" is required (not null)
            if (badgeName == null)
            {
                // An explicit null is rejected here, but an omitted argument gets "ApiCard1". The
                // check runs only at construction, so the public setter can still make BadgeName
                // null later, and Validate will not report it.
                throw new InvalidDataException("badgeName is a required property for GetBadgeOutput and cannot be null");
            }
            else
            {
                // BadgeName is assigned before the defaults below. A null name therefore throws
                // before any other property is set, so no half-built instance escapes.
                this.BadgeName = badgeName;
            }
            // use default value if no "badgeIdInternal" provided
            if (badgeIdInternal == null)
            {
                // Null is replaced with 1, the same value as the parameter default. After
                // construction BadgeIdInternal is never null unless the setter is used. Because of
                // EmitDefaultValue=false, a null would drop the member from JSON, whereas 1 is
                // always written.
                this.BadgeIdInternal = 1;
            }
            else
            {
                this.BadgeIdInternal = badgeIdInternal;
            }
            // use default value if no "badgeId" provided
            if (badgeId == null)
            {
                // Null becomes an empty string, not null. EmitDefaultValue=false drops only null,
                // so the empty string is still written as "BadgeId": "" in JSON.
                this.BadgeId = "";
            }
            else
            {
                this.BadgeId = badgeId;
            }
            // use default value if no "comment" provided
            if (comment == null)
            {
                // Same rule as BadgeId: a null comment is stored as "" and serialized, not
                // omitted.
                this.Comment = "";
            }
            else
            {
                this.Comment = comment;
            }
            // The date values are stored exactly as given. A null date is omitted from JSON
            // because of EmitDefaultValue=false.
            this.LastChangeDate = lastChangeDate;
            this.LastUsedDate = lastUsedDate;
            this.FabricationKeyReplacedDate = fabricationKeyReplacedDate;
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            // Nested objects are stored by reference. Changes made to them after construction show
            // through this instance.
            this.Tenant = tenant;
            this.Category = category;
            this.MediaUsageData = mediaUsageData;
            this.PledgeData = pledgeData;
            this.ProductionData = productionData;
            this.MediaDefinition = mediaDefinition;
            // The list reference itself is kept, not a copy. Adding to or removing from the
            // caller's list changes this object, and also its equality with others.
            this.MediaApplications = mediaApplications;
            this.MobileAccessMediaData = mobileAccessMediaData;
            this.Person = person;
        }
        
        /// <summary>
        /// Badge ID number
        /// </summary>
        /// <value>Badge ID number</value>
        [DataMember(Name="BadgeIdInternal", EmitDefaultValue=false)]
        public int? BadgeIdInternal { get; set; }

        /// <summary>
        /// Friendly name of Badge. This is the same as the BadgeIdInternal field for most badges.
        /// </summary>
        /// <value>Friendly name of Badge. This is the same as the BadgeIdInternal field for most badges.</value>
        [DataMember(Name="BadgeId", EmitDefaultValue=false)]
        public string BadgeId { get; set; }

        /// <summary>
        /// The printed name on a card
        /// </summary>
        /// <value>The printed name on a card</value>
        [DataMember(Name="BadgeName", EmitDefaultValue=false)]
        public string BadgeName { get; set; }

        /// <summary>
        /// Descriptive field
        /// </summary>
        /// <value>Descriptive field</value>
        [DataMember(Name="Comment", EmitDefaultValue=false)]
        public string Comment { get; set; }

        /// <summary>
        /// Date the Badge record was last changed
        /// </summary>
        /// <value>Date the Badge record was last changed</value>
        [DataMember(Name="LastChangeDate", EmitDefaultValue=false)]
        public DateTime? LastChangeDate { get; set; }

        /// <summary>
        /// Date this badge was last used
        /// </summary>
        /// <value>Date this badge was last used</value>
        [DataMember(Name="LastUsedDate", EmitDefaultValue=false)]
        public DateTime? LastUsedDate { get; set; }

        /// <summary>
        /// Date the fabrication key was last replaced
        /// </summary>
        /// <value>Date the fabrication key was last replaced</value>
        [DataMember(Name="FabricationKeyReplacedDate", EmitDefaultValue=false)]
        public DateTime? FabricationKeyReplacedDate { get; set; }

        /// <summary>
        /// Start of badge validity, aka \&quot;Valid From 1\&quot;.
        /// </summary>
        /// <value>Start of badge validity, aka \&quot;Valid From 1\&quot;.</value>
        [DataMember(Name="ValidFrom", EmitDefaultValue=false)]
        public DateTime? ValidFrom { get; set; }

        /// <summary>
        /// End of Badge validity
        /// </summary>
        /// <value>End of Badge validity</value>
        [DataMember(Name="ValidTo", EmitDefaultValue=false)]
        public DateTime? ValidTo { get; set; }

        /// <summary>
        /// Tenant reference
        /// </summary>
        /// <value>Tenant reference</value>
        [DataMember(Name="Tenant", EmitDefaultValue=false)]
        public TenantOutput Tenant { get; set; }

        /// <summary>
        /// Corporate reference
        /// </summary>
        /// <value>Corporate reference</value>
        [DataMember(Name="Category", EmitDefaultValue=false)]
        public PersonCategoryOutput Category { get; set; }

        /// <summary>
        /// Gets or Sets MediaUsageData
        /// </summary>
        [DataMember(Name="MediaUsageData", EmitDefaultValue=false)]
        public MediaUsageDataOutput MediaUsageData { get; set; }

        /// <summary>
        /// Gets or Sets PledgeData
        /// </summary>
        [DataMember(Name="PledgeData", EmitDefaultValue=false)]
        public PledgeDataOutput PledgeData { get; set; }

        /// <summary>
        /// Gets or Sets ProductionData
        /// </summary>
        [DataMember(Name="ProductionData", EmitDefaultValue=false)]
        public ProductionDataOutput ProductionData { get; set; }

        /// <summary>
        /// Gets or Sets MediaDefinition
        /// </summary>
        [DataMember(Name="MediaDefinition", EmitDefaultValue=false)]
        public MediaDefinitionOutput MediaDefinition { get; set; }

        /// <summary>
        /// Gets or Sets MediaApplications
        /// </summary>
        [DataMember(Name="MediaApplications", EmitDefaultValue=false)]
        public List<MediaApplicationOutput> MediaApplications { get; set; }

        /// <summary>
        /// Gets or Sets MobileAccessMediaData
        /// </summary>
        [DataMember(Name="MobileAccessMediaData", EmitDefaultValue=false)]
        public MobileAccessMediaDataOutput MobileAccessMediaData { get; set; }

        /// <summary>
        /// Bearer of Badge
        /// </summary>
        /// <value>Bearer of Badge</value>
        [DataMember(Name="Person", EmitDefaultValue=false)]
        public GetPersonOutput Person { get; set; }
        
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Each line has the form "  Name: value". A null property appends nothing, leaving
            // "Name: " with an empty value. Nested objects print through their own ToString.
            var sb = new StringBuilder();
            sb.Append("class GetBadgeOutput {\n");
            sb.Append("  BadgeIdInternal: ").Append(BadgeIdInternal).Append("\n");
            sb.Append("  BadgeId: ").Append(BadgeId).Append("\n");
            sb.Append("  BadgeName: ").Append(BadgeName).Append("\n");
            sb.Append("  Comment: ").Append(Comment).Append("\n");
            // Nullable DateTime values print with the current culture's format. The same instance
            // can therefore print differently on different machines.
            sb.Append("  LastChangeDate: ").Append(LastChangeDate).Append("\n");
            sb.Append("  LastUsedDate: ").Append(LastUsedDate).Append("\n");
            sb.Append("  FabricationKeyReplacedDate: ").Append(FabricationKeyReplacedDate).Append("\n");
            sb.Append("  ValidFrom: ").Append(ValidFrom).Append("\n");
            sb.Append("  ValidTo: ").Append(ValidTo).Append("\n");
            sb.Append("  Tenant: ").Append(Tenant).Append("\n");
            sb.Append("  Category: ").Append(Category).Append("\n");
            sb.Append("  MediaUsageData: ").Append(MediaUsageData).Append("\n");
            sb.Append("  PledgeData: ").Append(PledgeData).Append("\n");
            sb.Append("  ProductionData: ").Append(ProductionData).Append("\n");
            sb.Append("  MediaDefinition: ").Append(MediaDefinition).Append("\n");
            // A List does not override ToString, so this line prints the list's type name, not its
            // items.
            sb.Append("  MediaApplications: ").Append(MediaApplications).Append("\n");
            sb.Append("  MobileAccessMediaData: ").Append(MobileAccessMediaData).Append("\n");
            sb.Append("  Person: ").Append(Person).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Indented output. Members marked EmitDefaultValue=false are left out when null.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A different type, or null, becomes null through "as", so this returns false rather
            // than throwing.
            return this.Equals(input as GetBadgeOutput);
        }

        /// <summary>
        /// Returns true if GetBadgeOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of GetBadgeOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(GetBadgeOutput input)
        {
            // A null argument is never equal. Equal references still go through the field-by-field
            // comparison.
            if (input == null)
                return false;

            // Every property must match, in the order below, and evaluation stops at the first
            // mismatch. A pair of nulls matches. For nested objects, == matches the same
            // reference, and otherwise their own Equals decides. For the nullable values (int and
            // DateTime), == already compares the values.
            return 
                (
                    this.BadgeIdInternal == input.BadgeIdInternal ||
                    (this.BadgeIdInternal != null &&
                    this.BadgeIdInternal.Equals(input.BadgeIdInternal))
                ) && 
                (
                    this.BadgeId == input.BadgeId ||
                    (this.BadgeId != null &&
                    this.BadgeId.Equals(input.BadgeId))
                ) && 
                (
                    this.BadgeName == input.BadgeName ||
                    (this.BadgeName != null &&
                    this.BadgeName.Equals(input.BadgeName))
                ) && 
                (
                    this.Comment == input.Comment ||
                    (this.Comment != null &&
                    this.Comment.Equals(input.Comment))
                ) && 
                (
                    this.LastChangeDate == input.LastChangeDate ||
                    (this.LastChangeDate != null &&
                    this.LastChangeDate.Equals(input.LastChangeDate))
                ) && 
                (
                    this.LastUsedDate == input.LastUsedDate ||
                    (this.LastUsedDate != null &&
                    this.LastUsedDate.Equals(input.LastUsedDate))
                ) && 
                (
                    this.FabricationKeyReplacedDate == input.FabricationKeyReplacedDate ||
                    (this.FabricationKeyReplacedDate != null &&
                    this.FabricationKeyReplacedDate.Equals(input.FabricationKeyReplacedDate))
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
                    this.Tenant == input.Tenant ||
                    (this.Tenant != null &&
                    this.Tenant.Equals(input.Tenant))
                ) && 
                (
                    this.Category == input.Category ||
                    (this.Category != null &&
                    this.Category.Equals(input.Category))
                ) && 
                (
                    this.MediaUsageData == input.MediaUsageData ||
                    (this.MediaUsageData != null &&
                    this.MediaUsageData.Equals(input.MediaUsageData))
                ) && 
                (
                    this.PledgeData == input.PledgeData ||
                    (this.PledgeData != null &&
                    this.PledgeData.Equals(input.PledgeData))
                ) && 
                (
                    this.ProductionData == input.ProductionData ||
                    (this.ProductionData != null &&
                    this.ProductionData.Equals(input.ProductionData))
                ) && 
                (
                    this.MediaDefinition == input.MediaDefinition ||
                    (this.MediaDefinition != null &&
                    this.MediaDefinition.Equals(input.MediaDefinition))
                ) && 
                (
                    this.MediaApplications == input.MediaApplications ||
                    this.MediaApplications != null &&
                    input.MediaApplications != null &&
                    this.MediaApplications.SequenceEqual(input.MediaApplications)
                ) && 
                (
                    this.MobileAccessMediaData == input.MobileAccessMediaData ||
                    (this.MobileAccessMediaData != null &&
                    this.MobileAccessMediaData.Equals(input.MobileAccessMediaData))
                ) && 
                (
                    this.Person == input.Person ||
                    (this.Person != null &&
                    this.Person.Equals(input.Person))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The multiply-and-add chain below can pass int.MaxValue. Unchecked makes it wrap
            // instead of throwing OverflowException, even if the build enables overflow checking.
            unchecked // Overflow is fine, just wrap
            {
                // The hash starts at 41, and each non-null property folds in as hash*59 + its
                // hash. Example: BadgeIdInternal = 1 with every other property null gives 41*59 +
                // 1 = 2420. Null properties are skipped entirely, not mixed in as zero.
                int hashCode = 41;
                // The order of these steps matters. Swapping two properties changes the result for
                // the same data, so hashes stored elsewhere would no longer match.
                if (this.BadgeIdInternal != null)
                    hashCode = hashCode * 59 + this.BadgeIdInternal.GetHashCode();
                if (this.BadgeId != null)
                    hashCode = hashCode * 59 + this.BadgeId.GetHashCode();
                if (this.BadgeName != null)
                    hashCode = hashCode * 59 + this.BadgeName.GetHashCode();
                if (this.Comment != null)
                    hashCode = hashCode * 59 + this.Comment.GetHashCode();
                // DateTime hashing uses the tick value and ignores Kind, which fits the DateTime
                // == comparison in Equals.
                if (this.LastChangeDate != null)
                    hashCode = hashCode * 59 + this.LastChangeDate.GetHashCode();
                if (this.LastUsedDate != null)
                    hashCode = hashCode * 59 + this.LastUsedDate.GetHashCode();
                if (this.FabricationKeyReplacedDate != null)
                    hashCode = hashCode * 59 + this.FabricationKeyReplacedDate.GetHashCode();
                if (this.ValidFrom != null)
                    hashCode = hashCode * 59 + this.ValidFrom.GetHashCode();
                if (this.ValidTo != null)
                    hashCode = hashCode * 59 + this.ValidTo.GetHashCode();
                if (this.Tenant != null)
                    hashCode = hashCode * 59 + this.Tenant.GetHashCode();
                if (this.Category != null)
                    hashCode = hashCode * 59 + this.Category.GetHashCode();
                if (this.MediaUsageData != null)
                    hashCode = hashCode * 59 + this.MediaUsageData.GetHashCode();
                if (this.PledgeData != null)
                    hashCode = hashCode * 59 + this.PledgeData.GetHashCode();
                if (this.ProductionData != null)
                    hashCode = hashCode * 59 + this.ProductionData.GetHashCode();
                if (this.MediaDefinition != null)
                    hashCode = hashCode * 59 + this.MediaDefinition.GetHashCode();
                // This folds in the hash of each item, so lists with equal items hash alike.
                if (this.MediaApplications != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.MediaApplications);
                if (this.MobileAccessMediaData != null)
                    hashCode = hashCode * 59 + this.MobileAccessMediaData.GetHashCode();
                if (this.Person != null)
                    hashCode = hashCode * 59 + this.Person.GetHashCode();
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
            // No rules are checked. DataAnnotations validation always succeeds for this type,
            // including with a null BadgeName set after construction.
            yield break;
        }
    }

}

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
    /// GetBadgeOutput1
    /// </summary>
    [DataContract]
    public class GetBadgeOutput1 :  IEquatable<GetBadgeOutput1>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetBadgeOutput1" /> class.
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
        public GetBadgeOutput1(int? badgeIdInternal = 1, string badgeId = "", string badgeName = "ApiCard1", string comment = "", DateTime? lastChangeDate = default(DateTime?), DateTime? lastUsedDate = default(DateTime?), DateTime? fabricationKeyReplacedDate = default(DateTime?), DateTime? validFrom = default(DateTime?), DateTime? validTo = default(DateTime?), TenantOutput tenant = default(TenantOutput), PersonCategoryOutput category = default(PersonCategoryOutput), MediaUsageDataOutput mediaUsageData = default(MediaUsageDataOutput), PledgeDataOutput pledgeData = default(PledgeDataOutput), ProductionDataOutput productionData = default(ProductionDataOutput), MediaDefinitionOutput mediaDefinition = default(MediaDefinitionOutput), List<MediaApplicationOutput1> mediaApplications = default(List<MediaApplicationOutput1>), MobileAccessMediaDataOutput mobileAccessMediaData = default(MobileAccessMediaDataOutput), GetPersonOutput1 person = default(GetPersonOutput1))
        {
            // to ensure "badgeName" is required (not null)
            if (badgeName == null)
            {
                // An explicit null is rejected here, but an omitted argument gets "ApiCard1". The
                // check runs only in the constructor, so setting BadgeName to null later is not
                // caught, and Validate will not report it either.
                throw new InvalidDataException("badgeName is a required property for GetBadgeOutput1 and cannot be null");
            }
            else
            {
                // BadgeName is set first. A null name throws before anything else is assigned, so
                // no partly filled instance is ever returned.
                this.BadgeName = badgeName;
            }
            // use default value if no "badgeIdInternal" provided
            if (badgeIdInternal == null)
            {
                // Null falls back to 1, the same as the parameter default. BadgeIdInternal stays
                // non-null unless the setter changes it. With EmitDefaultValue=false, null would
                // drop the member from JSON, but 1 is always written.
                this.BadgeIdInternal = 1;
            }
            else
            {
                this.BadgeIdInternal = badgeIdInternal;
            }
            // use default value if no "badgeId" provided
            if (badgeId == null)
            {
                // Null becomes "", not null. EmitDefaultValue=false leaves out only null, so an
                // empty BadgeId is still written to JSON.
                this.BadgeId = "";
            }
            else
            {
                this.BadgeId = badgeId;
            }
            // use default value if no "comment" provided
            if (comment == null)
            {
                // Same rule as BadgeId: a null comment becomes "" and is written out, not omitted.
                this.Comment = "";
            }
            else
            {
                this.Comment = comment;
            }
            // Dates are kept as given, including null. A null date is left out of JSON because of
            // EmitDefaultValue=false.
            this.LastChangeDate = lastChangeDate;
            this.LastUsedDate = lastUsedDate;
            this.FabricationKeyReplacedDate = fabricationKeyReplacedDate;
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            // Nested objects are kept by reference. Later changes to them are visible through this
            // instance.
            this.Tenant = tenant;
            this.Category = category;
            this.MediaUsageData = mediaUsageData;
            this.PledgeData = pledgeData;
            this.ProductionData = productionData;
            this.MediaDefinition = mediaDefinition;
            // The caller's List<MediaApplicationOutput1> is stored as the same reference, not a
            // copy. Later changes to it alter this object and its equality with others.
            this.MediaApplications = mediaApplications;
            this.MobileAccessMediaData = mobileAccessMediaData;
            // The bearer is a GetPersonOutput1 here, so this type's Person is never equal to one
            // of a different class, even with the same data.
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
        public List<MediaApplicationOutput1> MediaApplications { get; set; }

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
        public GetPersonOutput1 Person { get; set; }
        
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Each line has the form "  Name: value". A null property appends nothing, and nested
            // objects print through their own ToString.
            var sb = new StringBuilder();
            sb.Append("class GetBadgeOutput1 {\n");
            sb.Append("  BadgeIdInternal: ").Append(BadgeIdInternal).Append("\n");
            sb.Append("  BadgeId: ").Append(BadgeId).Append("\n");
            sb.Append("  BadgeName: ").Append(BadgeName).Append("\n");
            sb.Append("  Comment: ").Append(Comment).Append("\n");
            // Nullable dates print in the current culture's format, which can differ between
            // machines.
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
            // A List has no ToString override, so this prints the type name, not the items.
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
            // The JSON is indented. Null members are dropped because of EmitDefaultValue=false.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any other type, or null, becomes null through "as", and the result is false. A
            // GetBadgeOutput with identical data is therefore never equal to this type.
            return this.Equals(input as GetBadgeOutput1);
        }

        /// <summary>
        /// Returns true if GetBadgeOutput1 instances are equal
        /// </summary>
        /// <param name="input">Instance of GetBadgeOutput1 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(GetBadgeOutput1 input)
        {
            // Null is never equal. Identical references still have every property compared.
            if (input == null)
                return false;

            // All properties must match, and the first mismatch ends the check. Two nulls count as
            // a match. Nested objects match if they are the same reference, or else through their
            // own Equals. Nullable ints and dates compare by value through ==.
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
            // The multiply-and-add below can pass int.MaxValue. Unchecked lets it wrap rather than
            // throw, whatever the project's overflow-check setting.
            unchecked // Overflow is fine, just wrap
            {
                // The hash starts at 41, and each non-null property adds in as hash*59 + its hash.
                // Example: BadgeIdInternal = 1 with the rest null gives 41*59 + 1 = 2420. Null
                // properties add nothing, not even a multiply step.
                int hashCode = 41;
                // The fold order below must stay fixed. Reordering changes every hash for the same
                // data.
                if (this.BadgeIdInternal != null)
                    hashCode = hashCode * 59 + this.BadgeIdInternal.GetHashCode();
                if (this.BadgeId != null)
                    hashCode = hashCode * 59 + this.BadgeId.GetHashCode();
                if (this.BadgeName != null)
                    hashCode = hashCode * 59 + this.BadgeName.GetHashCode();
                if (this.Comment != null)
                    hashCode = hashCode * 59 + this.Comment.GetHashCode();
                // DateTime hashing covers only the ticks and ignores Kind, which fits the ==
                // comparison used in Equals.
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
            // Nothing is validated. DataAnnotations checks always pass for this type, even with
            // BadgeName set to null after construction.
            yield break;
        }
    }

}

/*
 * Holds one person record as returned by the service: two required integer ids, optional nested
 * sub-records for base, access-control, image, security and other data, and lists of badges, keys
 * and key rings. The constructor rejects a null internal id or tenant id and otherwise stores
 * every argument as given. Equals, GetHashCode, ToString and ToJson all walk the same fifteen
 * properties in the same order, so a property added to one of them has to be added to all four to
 * keep equality, hashing and output consistent. Validation adds no rules beyond the constructor
 * checks.
 */
using System.Linq;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Because the class is a DataContract and every property is a DataMember with EmitDefaultValue
    /// = false, Json.NET uses the DataMember names and omits any property that is null when ToJson
    /// serializes the object, rather than writing it as null.
    /// </summary>
    [DataContract]
    public class GetPersonOutput : IEquatable<GetPersonOutput>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="GetPersonOutput" /> class.
        /// </summary>
        /// <param name="personIdInternal">personIdInternal (required).</param>
        /// <param name="tenantId">tenantId (required).</param>
        /// <param name="personBaseData">personBaseData.</param>
        /// <param name="personAccessControlData">personAccessControlData.</param>
        /// <param name="personTenantFreeFields">personTenantFreeFields.</param>
        /// <param name="personImageData">personImageData.</param>
        /// <param name="personSecurityData">personSecurityData.</param>
        /// <param name="personSAPData">personSAPData.</param>
        /// <param name="category">category.</param>
        /// <param name="tenant">tenant.</param>
        /// <param name="badge">badge.</param>
        /// <param name="keys">keys.</param>
        /// <param name="keyRings">keyRings.</param>
        /// <param name="personOfficeFlowData">personOfficeFlowData.</param>
        /// <param name="personTimeAndAttendanceData">personTimeAndAttendanceData.</param>
        public GetPersonOutput(int? personIdInternal = 1, int? tenantId = 1, PersonBaseDataOutput personBaseData = default(PersonBaseDataOutput), PersonAccessControlDataOutput personAccessControlData = default(PersonAccessControlDataOutput), PersonTenantFreeFieldsOutput personTenantFreeFields = default(PersonTenantFreeFieldsOutput), PersonImageDataOutput personImageData = default(PersonImageDataOutput), PersonSecurityDataOutput personSecurityData = default(PersonSecurityDataOutput), PersonSAPDataOutput personSAPData = default(PersonSAPDataOutput), PersonCategoryOutput category = default(PersonCategoryOutput), TenantOutput tenant = default(TenantOutput), List<GetBadgeOutput> badge = default(List<GetBadgeOutput>), List<GetKeyOutput> keys = default(List<GetKeyOutput>), List<GetKeyRingOutput> keyRings = default(List<GetKeyRingOutput>), PersonOfficeFlowDataOutput personOfficeFlowData = default(PersonOfficeFlowDataOutput), PersonTimeAndAttendanceDataOutput personTimeAndAttendanceData = default(PersonTimeAndAttendanceDataOutput))
        {
            // to ensure "personIdInternal" is required (not null)
            if (personIdInternal == null)
            {
                // The parameter defaults to 1, so leaving the argument out never reaches this
                // throw; only an explicit null does, and it raises InvalidDataException rather
                // than ArgumentNullException.
                throw new InvalidDataException("personIdInternal is a required property for GetPersonOutput and cannot be null");
            }
            else
            {
                // The non-null rule holds only at construction: the property has a public setter,
                // so code can still set it to null afterwards, and Equals and GetHashCode both
                // handle that case.
                this.PersonIdInternal = personIdInternal;
            }
            // to ensure "tenantId" is required (not null)
            if (tenantId == null)
            {
                // The internal id is checked first, so when both ids are passed as null the
                // exception names personIdInternal and the tenant id is never examined.
                throw new InvalidDataException("tenantId is a required property for GetPersonOutput and cannot be null");
            }
            else
            {
                // As with the internal id, omitting the argument gives 1, so a default-constructed
                // object has both ids equal to 1.
                this.TenantId = tenantId;
            }
            // The remaining arguments go through no checks; each defaults to null and may stay
            // null, which serialization, equality and hashing all treat as an absent value.
            this.PersonBaseData = personBaseData;
            this.PersonAccessControlData = personAccessControlData;
            this.PersonTenantFreeFields = personTenantFreeFields;
            this.PersonImageData = personImageData;
            this.PersonSecurityData = personSecurityData;
            this.PersonSAPData = personSAPData;
            this.Category = category;
            this.Tenant = tenant;
            // The lists are stored by reference, not copied, so adding to or removing from the
            // caller's list after construction changes this object's contents and therefore its
            // Equals and GetHashCode results.
            this.Badge = badge;
            this.Keys = keys;
            this.KeyRings = keyRings;
            this.PersonOfficeFlowData = personOfficeFlowData;
            this.PersonTimeAndAttendanceData = personTimeAndAttendanceData;
        }

        /// <summary>
        /// Gets or Sets PersonIdInternal
        /// </summary>
        [DataMember(Name = "PersonIdInternal", EmitDefaultValue = false)]
        public int? PersonIdInternal { get; set; }

        /// <summary>
        /// Gets or Sets TenantId
        /// </summary>
        [DataMember(Name = "TenantId", EmitDefaultValue = false)]
        public int? TenantId { get; set; }

        /// <summary>
        /// Gets or Sets PersonBaseData
        /// </summary>
        [DataMember(Name = "PersonBaseData", EmitDefaultValue = false)]
        public PersonBaseDataOutput PersonBaseData { get; set; }

        /// <summary>
        /// Gets or Sets PersonAccessControlData
        /// </summary>
        [DataMember(Name = "PersonAccessControlData", EmitDefaultValue = false)]
        public PersonAccessControlDataOutput PersonAccessControlData { get; set; }

        /// <summary>
        /// Gets or Sets PersonTenantFreeFields
        /// </summary>
        [DataMember(Name = "PersonTenantFreeFields", EmitDefaultValue = false)]
        public PersonTenantFreeFieldsOutput PersonTenantFreeFields { get; set; }

        /// <summary>
        /// Gets or Sets PersonImageData
        /// </summary>
        [DataMember(Name = "PersonImageData", EmitDefaultValue = false)]
        public PersonImageDataOutput PersonImageData { get; set; }

        /// <summary>
        /// Gets or Sets PersonSecurityData
        /// </summary>
        [DataMember(Name = "PersonSecurityData", EmitDefaultValue = false)]
        public PersonSecurityDataOutput PersonSecurityData { get; set; }

        /// <summary>
        /// Gets or Sets PersonSAPData
        /// </summary>
        [DataMember(Name = "PersonSAPData", EmitDefaultValue = false)]
        public PersonSAPDataOutput PersonSAPData { get; set; }

        /// <summary>
        /// Gets or Sets Category
        /// </summary>
        [DataMember(Name = "Category", EmitDefaultValue = false)]
        public PersonCategoryOutput Category { get; set; }

        /// <summary>
        /// Gets or Sets Tenant
        /// </summary>
        [DataMember(Name = "Tenant", EmitDefaultValue = false)]
        public TenantOutput Tenant { get; set; }

        /// <summary>
        /// Gets or Sets Badge
        /// </summary>
        [DataMember(Name = "Badge", EmitDefaultValue = false)]
        public List<GetBadgeOutput> Badge { get; set; }

        /// <summary>
        /// Gets or Sets Keys
        /// </summary>
        [DataMember(Name = "Keys", EmitDefaultValue = false)]
        public List<GetKeyOutput> Keys { get; set; }

        /// <summary>
        /// Gets or Sets KeyRings
        /// </summary>
        [DataMember(Name = "KeyRings", EmitDefaultValue = false)]
        public List<GetKeyRingOutput> KeyRings { get; set; }

        /// <summary>
        /// Gets or Sets PersonOfficeFlowData
        /// </summary>
        [DataMember(Name = "PersonOfficeFlowData", EmitDefaultValue = false)]
        public PersonOfficeFlowDataOutput PersonOfficeFlowData { get; set; }

        /// <summary>
        /// Gets or Sets PersonTimeAndAttendanceData
        /// </summary>
        [DataMember(Name = "PersonTimeAndAttendanceData", EmitDefaultValue = false)]
        public PersonTimeAndAttendanceDataOutput PersonTimeAndAttendanceData { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // StringBuilder.Append(object) calls each value's ToString and appends nothing for
            // null, so a missing property shows as an empty value after its label rather than as
            // the word null.
            var sb = new StringBuilder();
            sb.Append("class GetPersonOutput {\n");
            sb.Append("  PersonIdInternal: ").Append(PersonIdInternal).Append("\n");
            sb.Append("  TenantId: ").Append(TenantId).Append("\n");
            // Nested objects are rendered through their own ToString, so the detail shown here
            // depends on how each nested type formats itself.
            sb.Append("  PersonBaseData: ").Append(PersonBaseData).Append("\n");
            sb.Append("  PersonAccessControlData: ").Append(PersonAccessControlData).Append("\n");
            sb.Append("  PersonTenantFreeFields: ").Append(PersonTenantFreeFields).Append("\n");
            sb.Append("  PersonImageData: ").Append(PersonImageData).Append("\n");
            sb.Append("  PersonSecurityData: ").Append(PersonSecurityData).Append("\n");
            sb.Append("  PersonSAPData: ").Append(PersonSAPData).Append("\n");
            sb.Append("  Category: ").Append(Category).Append("\n");
            sb.Append("  Tenant: ").Append(Tenant).Append("\n");
            // List<T> does not override ToString, so the three list lines show the list's type
            // name, not its elements; use ToJson to see the contents.
            sb.Append("  Badge: ").Append(Badge).Append("\n");
            sb.Append("  Keys: ").Append(Keys).Append("\n");
            sb.Append("  KeyRings: ").Append(KeyRings).Append("\n");
            sb.Append("  PersonOfficeFlowData: ").Append(PersonOfficeFlowData).Append("\n");
            sb.Append("  PersonTimeAndAttendanceData: ").Append(PersonTimeAndAttendanceData).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Indented formatting puts each property on its own line, and the DataContract
            // attributes decide the JSON property names and drop null members.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast gives null for null input or for an object of any other type, and the
            // typed overload then returns false instead of throwing.
            return this.Equals(input as GetPersonOutput);
        }

        /// <summary>
        /// Returns true if GetPersonOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of GetPersonOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(GetPersonOutput input)
        {
            // Null input is never equal, even when every property of this instance is null.
            if (input == null)
                return false;

            // Each clause first uses == to cover the case where both sides are null or the same
            // instance; otherwise a non-null left side decides through its own Equals. For the
            // three lists, both must be non-null and SequenceEqual must match element by element
            // in order, so a null list differs from an empty one and [A, B] differs from [B, A].
            // Any clause that is false ends the chain.
            return
                (
                    this.PersonIdInternal == input.PersonIdInternal ||
                    (this.PersonIdInternal != null &&
                    this.PersonIdInternal.Equals(input.PersonIdInternal))
                ) &&
                (
                    this.TenantId == input.TenantId ||
                    (this.TenantId != null &&
                    this.TenantId.Equals(input.TenantId))
                ) &&
                (
                    this.PersonBaseData == input.PersonBaseData ||
                    (this.PersonBaseData != null &&
                    this.PersonBaseData.Equals(input.PersonBaseData))
                ) &&
                (
                    this.PersonAccessControlData == input.PersonAccessControlData ||
                    (this.PersonAccessControlData != null &&
                    this.PersonAccessControlData.Equals(input.PersonAccessControlData))
                ) &&
                (
                    this.PersonTenantFreeFields == input.PersonTenantFreeFields ||
                    (this.PersonTenantFreeFields != null &&
                    this.PersonTenantFreeFields.Equals(input.PersonTenantFreeFields))
                ) &&
                (
                    this.PersonImageData == input.PersonImageData ||
                    (this.PersonImageData != null &&
                    this.PersonImageData.Equals(input.PersonImageData))
                ) &&
                (
                    this.PersonSecurityData == input.PersonSecurityData ||
                    (this.PersonSecurityData != null &&
                    this.PersonSecurityData.Equals(input.PersonSecurityData))
                ) &&
                (
                    this.PersonSAPData == input.PersonSAPData ||
                    (this.PersonSAPData != null &&
                    this.PersonSAPData.Equals(input.PersonSAPData))
                ) &&
                (
                    this.Category == input.Category ||
                    (this.Category != null &&
                    this.Category.Equals(input.Category))
                ) &&
                (
                    this.Tenant == input.Tenant ||
                    (this.Tenant != null &&
                    this.Tenant.Equals(input.Tenant))
                ) &&
                (
                    this.Badge == input.Badge ||
                    this.Badge != null &&
                    input.Badge != null &&
                    this.Badge.SequenceEqual(input.Badge)
                ) &&
                (
                    this.Keys == input.Keys ||
                    this.Keys != null &&
                    input.Keys != null &&
                    this.Keys.SequenceEqual(input.Keys)
                ) &&
                (
                    this.KeyRings == input.KeyRings ||
                    this.KeyRings != null &&
                    input.KeyRings != null &&
                    this.KeyRings.SequenceEqual(input.KeyRings)
                ) &&
                (
                    this.PersonOfficeFlowData == input.PersonOfficeFlowData ||
                    (this.PersonOfficeFlowData != null &&
                    this.PersonOfficeFlowData.Equals(input.PersonOfficeFlowData))
                ) &&
                (
                    this.PersonTimeAndAttendanceData == input.PersonTimeAndAttendanceData ||
                    (this.PersonTimeAndAttendanceData != null &&
                    this.PersonTimeAndAttendanceData.Equals(input.PersonTimeAndAttendanceData))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Each non-null property updates the running value as hashCode = hashCode * 59 + its
            // hash, and unchecked lets the multiplication wrap around instead of throwing
            // OverflowException. Worked example: with only the two ids set to 1 and everything
            // else null, 41 * 59 + 1 = 2420, then 2420 * 59 + 1 = 142781.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // A null property is skipped rather than folded in as zero, which matches Equals
                // treating two nulls as equal, so two objects with the same properties null still
                // hash alike.
                if (this.PersonIdInternal != null)
                    hashCode = hashCode * 59 + this.PersonIdInternal.GetHashCode();
                if (this.TenantId != null)
                    hashCode = hashCode * 59 + this.TenantId.GetHashCode();
                // The nested objects supply their own hash codes, so equal objects hash equally
                // only if each nested type's GetHashCode agrees with its Equals.
                if (this.PersonBaseData != null)
                    hashCode = hashCode * 59 + this.PersonBaseData.GetHashCode();
                if (this.PersonAccessControlData != null)
                    hashCode = hashCode * 59 + this.PersonAccessControlData.GetHashCode();
                if (this.PersonTenantFreeFields != null)
                    hashCode = hashCode * 59 + this.PersonTenantFreeFields.GetHashCode();
                if (this.PersonImageData != null)
                    hashCode = hashCode * 59 + this.PersonImageData.GetHashCode();
                if (this.PersonSecurityData != null)
                    hashCode = hashCode * 59 + this.PersonSecurityData.GetHashCode();
                if (this.PersonSAPData != null)
                    hashCode = hashCode * 59 + this.PersonSAPData.GetHashCode();
                if (this.Category != null)
                    hashCode = hashCode * 59 + this.Category.GetHashCode();
                // Properties are folded in the same order that Equals compares them; reordering
                // these steps changes every hash value but keeps equal objects hashing alike.
                if (this.Tenant != null)
                    hashCode = hashCode * 59 + this.Tenant.GetHashCode();
                // The list hashes fold in the hash of each element in order, matching the
                // element-by-element comparison in Equals.
                if (this.Badge != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Badge);
                // Because the keys list is folded in after the badges, the same elements held in a
                // different list still produce a different hash.
                if (this.Keys != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Keys);
                if (this.KeyRings != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.KeyRings);
                // The last two nested records come after the lists here and in Equals alike, so
                // the fold order follows the property declaration order throughout.
                if (this.PersonOfficeFlowData != null)
                    hashCode = hashCode * 59 + this.PersonOfficeFlowData.GetHashCode();
                if (this.PersonTimeAndAttendanceData != null)
                    hashCode = hashCode * 59 + this.PersonTimeAndAttendanceData.GetHashCode();
                // The result is only meaningful while the object is unchanged; mutating a property
                // or a held list after using the object as a dictionary key or set member leaves
                // it filed under a stale hash.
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
            // The method yields no results, so DataAnnotations validation always passes for this
            // type; the only enforced rules are the two null checks in the constructor.
            yield break;
        }
    }
}

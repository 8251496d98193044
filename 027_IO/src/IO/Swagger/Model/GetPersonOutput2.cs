/*
 * Represents a person record as two required integer identifiers plus optional nested parts and
 * three lists, with standard value-object behaviour on top. Construction refuses null for either
 * identifier and otherwise stores the arguments unchanged, and every property can still be
 * reassigned later. ToString and ToJson render the current values as text. Equals walks the
 * properties in declaration order, and GetHashCode combines the same properties in the same order,
 * so equal instances produce equal hashes provided the nested types implement Equals and
 * GetHashCode consistently. The IValidatableObject implementation never reports an error.
 */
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

namespace IO.Swagger.Model
{
    /// <summary>
    /// GetPersonOutput2
    /// </summary>
    [DataContract]
    public class GetPersonOutput2 :  IEquatable<GetPersonOutput2>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetPersonOutput2" /> class.
        /// </summary>
        /// <param name="personIdInternal">PersonIdInternal (required) (default to 1).</param>
        /// <param name="tenantId">TenantId (required) (default to 1).</param>
        /// <param name="personBaseData">PersonBaseData.</param>
        /// <param name="personAccessControlData">PersonAccessControlData.</param>
        /// <param name="personTenantFreeFields">PersonTenantFreeFields.</param>
        /// <param name="personImageData">PersonImageData.</param>
        /// <param name="personSecurityData">PersonSecurityData.</param>
        /// <param name="personSAPData">PersonSAPData.</param>
        /// <param name="category">Category.</param>
        /// <param name="tenant">Tenant.</param>
        /// <param name="badge">Badge.</param>
        /// <param name="keys">Keys.</param>
        /// <param name="keyRings">KeyRings.</param>
        /// <param name="personOfficeFlowData">PersonOfficeFlowData.</param>
        /// <param name="personTimeAndAttendanceData">PersonTimeAndAttendanceData.</param>
        public GetPersonOutput2(int? personIdInternal = 1, int? tenantId = 1, PersonBaseDataOutput2 personBaseData = null, PersonAccessControlDataOutput2 personAccessControlData = null, PersonTenantFreeFieldsOutput personTenantFreeFields = null, PersonImageDataOutput2 personImageData = null, PersonSecurityDataOutput personSecurityData = null, PersonSAPDataOutput personSAPData = null, PersonCategoryOutput category = null, TenantOutput tenant = null, List<GetBadgeOutput2> badge = null, List<GetKeyOutput2> keys = null, List<GetKeyRingOutput> keyRings = null, PersonOfficeFlowDataOutput1 personOfficeFlowData = null, PersonTimeAndAttendanceDataOutput personTimeAndAttendanceData = null)
        {
            // to ensure "personIdInternal" is required (not null)
            if (personIdInternal == null)
            {
                // The parameter defaults to 1, so this branch is taken only when a caller passes
                // null explicitly. Throwing before any assignment means no partly built instance
                // is returned. The exception type is System.IO.InvalidDataException, which callers
                // catching ArgumentException will not see.
                throw new InvalidDataException("personIdInternal is a required property for GetPersonOutput2 and cannot be null");
            }
            else
            {
                // The property stays int?, and this constructor is the only place that rejects
                // null. Setting the property to null afterwards is not prevented.
                this.PersonIdInternal = personIdInternal;
            }
            // to ensure "tenantId" is required (not null)
            if (tenantId == null)
            {
                // Because personIdInternal is tested first, a call with both identifiers null
                // reports only personIdInternal.
                throw new InvalidDataException("tenantId is a required property for GetPersonOutput2 and cannot be null");
            }
            else
            {
                // Calling the constructor with no arguments leaves both identifiers at 1 and
                // everything else null.
                this.TenantId = tenantId;
            }
            // Optional parts are assigned directly, null included, with no substitute objects, so
            // readers of these properties must allow for null.
            this.PersonBaseData = personBaseData;
            this.PersonAccessControlData = personAccessControlData;
            this.PersonTenantFreeFields = personTenantFreeFields;
            this.PersonImageData = personImageData;
            this.PersonSecurityData = personSecurityData;
            this.PersonSAPData = personSAPData;
            this.Category = category;
            this.Tenant = tenant;
            // The lists are kept by reference. Adding to or removing from a list the caller still
            // holds changes this object's contents, its equality with others and its hash.
            this.Badge = badge;
            this.Keys = keys;
            this.KeyRings = keyRings;
            this.PersonOfficeFlowData = personOfficeFlowData;
            this.PersonTimeAndAttendanceData = personTimeAndAttendanceData;
        }
        
        /// <summary>
        /// Gets or Sets PersonIdInternal
        /// </summary>
        [DataMember(Name="PersonIdInternal", EmitDefaultValue=false)]
        public int? PersonIdInternal { get; set; }
        /// <summary>
        /// Gets or Sets TenantId
        /// </summary>
        [DataMember(Name="TenantId", EmitDefaultValue=false)]
        public int? TenantId { get; set; }
        /// <summary>
        /// Gets or Sets PersonBaseData
        /// </summary>
        [DataMember(Name="PersonBaseData", EmitDefaultValue=false)]
        public PersonBaseDataOutput2 PersonBaseData { get; set; }
        /// <summary>
        /// Gets or Sets PersonAccessControlData
        /// </summary>
        [DataMember(Name="PersonAccessControlData", EmitDefaultValue=false)]
        public PersonAccessControlDataOutput2 PersonAccessControlData { get; set; }
        /// <summary>
        /// Gets or Sets PersonTenantFreeFields
        /// </summary>
        [DataMember(Name="PersonTenantFreeFields", EmitDefaultValue=false)]
        public PersonTenantFreeFieldsOutput PersonTenantFreeFields { get; set; }
        /// <summary>
        /// Gets or Sets PersonImageData
        /// </summary>
        [DataMember(Name="PersonImageData", EmitDefaultValue=false)]
        public PersonImageDataOutput2 PersonImageData { get; set; }
        /// <summary>
        /// Gets or Sets PersonSecurityData
        /// </summary>
        [DataMember(Name="PersonSecurityData", EmitDefaultValue=false)]
        public PersonSecurityDataOutput PersonSecurityData { get; set; }
        /// <summary>
        /// Gets or Sets PersonSAPData
        /// </summary>
        [DataMember(Name="PersonSAPData", EmitDefaultValue=false)]
        public PersonSAPDataOutput PersonSAPData { get; set; }
        /// <summary>
        /// Gets or Sets Category
        /// </summary>
        [DataMember(Name="Category", EmitDefaultValue=false)]
        public PersonCategoryOutput Category { get; set; }
        /// <summary>
        /// Gets or Sets Tenant
        /// </summary>
        [DataMember(Name="Tenant", EmitDefaultValue=false)]
        public TenantOutput Tenant { get; set; }
        /// <summary>
        /// Gets or Sets Badge
        /// </summary>
        [DataMember(Name="Badge", EmitDefaultValue=false)]
        public List<GetBadgeOutput2> Badge { get; set; }
        /// <summary>
        /// Gets or Sets Keys
        /// </summary>
        [DataMember(Name="Keys", EmitDefaultValue=false)]
        public List<GetKeyOutput2> Keys { get; set; }
        /// <summary>
        /// Gets or Sets KeyRings
        /// </summary>
        [DataMember(Name="KeyRings", EmitDefaultValue=false)]
        public List<GetKeyRingOutput> KeyRings { get; set; }
        /// <summary>
        /// Gets or Sets PersonOfficeFlowData
        /// </summary>
        [DataMember(Name="PersonOfficeFlowData", EmitDefaultValue=false)]
        public PersonOfficeFlowDataOutput1 PersonOfficeFlowData { get; set; }
        /// <summary>
        /// Gets or Sets PersonTimeAndAttendanceData
        /// </summary>
        [DataMember(Name="PersonTimeAndAttendanceData", EmitDefaultValue=false)]
        public PersonTimeAndAttendanceDataOutput PersonTimeAndAttendanceData { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Every property is written as its label, its value and a newline. Append(object) adds
            // nothing for a null value, so a missing property appears as a bare label.
            var sb = new StringBuilder();
            sb.Append("class GetPersonOutput2 {\n");
            sb.Append("  PersonIdInternal: ").Append(PersonIdInternal).Append("\n");
            sb.Append("  TenantId: ").Append(TenantId).Append("\n");
            // Nested parts are rendered by their own ToString and embedded as they are, which may
            // add extra lines to the output.
            sb.Append("  PersonBaseData: ").Append(PersonBaseData).Append("\n");
            sb.Append("  PersonAccessControlData: ").Append(PersonAccessControlData).Append("\n");
            sb.Append("  PersonTenantFreeFields: ").Append(PersonTenantFreeFields).Append("\n");
            sb.Append("  PersonImageData: ").Append(PersonImageData).Append("\n");
            sb.Append("  PersonSecurityData: ").Append(PersonSecurityData).Append("\n");
            sb.Append("  PersonSAPData: ").Append(PersonSAPData).Append("\n");
            sb.Append("  Category: ").Append(Category).Append("\n");
            sb.Append("  Tenant: ").Append(Tenant).Append("\n");
            // List<T> keeps the default ToString, so Badge, Keys and KeyRings show a type name and
            // not their items; use ToJson to inspect them.
            sb.Append("  Badge: ").Append(Badge).Append("\n");
            sb.Append("  Keys: ").Append(Keys).Append("\n");
            sb.Append("  KeyRings: ").Append(KeyRings).Append("\n");
            sb.Append("  PersonOfficeFlowData: ").Append(PersonOfficeFlowData).Append("\n");
            sb.Append("  PersonTimeAndAttendanceData: ").Append(PersonTimeAndAttendanceData).Append("\n");
            // The text ends with "}\n". An instance with only the default identifiers starts with
            // "class GetPersonOutput2 {\n  PersonIdInternal: 1\n  TenantId: 1\n".
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET applies the DataContract and DataMember attributes, so the JSON uses the
            // DataMember names and includes only these members. EmitDefaultValue=false drops null
            // members, and Formatting.Indented writes one member per line. Being virtual, the
            // method can be overridden by a subclass.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns null, or any object that is not a GetPersonOutput2 or a subclass,
            // into null, which the typed overload answers with false.
            return this.Equals(input as GetPersonOutput2);
        }

        /// <summary>
        /// Returns true if GetPersonOutput2 instances are equal
        /// </summary>
        /// <param name="input">Instance of GetPersonOutput2 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(GetPersonOutput2 input)
        {
            // This guard precedes every access to input's members below.
            if (input == null)
                return false;

            // The clauses are joined with short-circuit &&, so evaluation stops at the first
            // property that differs. Each non-list property matches on == or, failing that, when
            // the value on this side is non-null and its Equals returns true, so nested types set
            // their own rule for equality. Each list matches when it is the same reference, or
            // when both lists exist and SequenceEqual sees the same length and pairwise equal
            // items in order. So [x, y] and [y, x] differ, and null differs from an empty list.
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
            // unchecked makes the arithmetic wrap silently even if overflow checking is turned on
            // for the build.
            unchecked // Overflow is fine, just wrap
            {
                // Starting from 41, each non-null property is folded in as hash = hash * 59 +
                // propertyHash, in Equals order. For identifiers 1 and 1 and nothing else: 41*59+1
                // = 2420, then 2420*59+1 = 142781.
                int hashCode = 41;
                // Null properties are skipped entirely. With only PersonIdInternal = 5 the hash is
                // 41*59+5 = 2424, and with only TenantId = 5 it is also 2424. That collision is
                // permitted, since matching hashes only mean the objects might be equal.
                if (this.PersonIdInternal != null)
                    hashCode = hashCode * 59 + this.PersonIdInternal.GetHashCode();
                if (this.TenantId != null)
                    hashCode = hashCode * 59 + this.TenantId.GetHashCode();
                // Each nested part adds its own GetHashCode, so consistency with Equals holds only
                // if the nested type overrides both methods together.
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
                if (this.Tenant != null)
                    hashCode = hashCode * 59 + this.Tenant.GetHashCode();
                // The lists contribute a hash built from their elements in order, not the list
                // object's own hash.
                if (this.Badge != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Badge);
                if (this.Keys != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Keys);
                if (this.KeyRings != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.KeyRings);
                // When adding a property, update the constructor, ToString, Equals and this method
                // together. Omitting it here only weakens the hash. Hashing it here but omitting
                // it from Equals would give equal objects different hashes.
                if (this.PersonOfficeFlowData != null)
                    hashCode = hashCode * 59 + this.PersonOfficeFlowData.GetHashCode();
                if (this.PersonTimeAndAttendanceData != null)
                    hashCode = hashCode * 59 + this.PersonTimeAndAttendanceData.GetHashCode();
                // The value changes whenever a property or list content changes. An instance
                // mutated while stored as a dictionary key or in a hash set is then looked up
                // under the wrong bucket and is not found.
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
            // No results are produced, so object-level validation always passes. Enforcement of
            // required identifiers happens only in the constructor, and neither nested parts nor
            // list items are validated here.
            yield break;
        }
    }

}

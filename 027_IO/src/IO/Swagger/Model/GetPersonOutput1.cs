/*
 * Holds one person record made of two required integer identifiers, several optional nested parts
 * and three lists, and gives it value-object behaviour. The constructor rejects null identifiers
 * and stores every other argument as given, and all properties stay publicly settable afterwards.
 * ToString and ToJson turn the current property values into text. Equals compares the properties
 * one by one, and GetHashCode folds the same properties in the same order, so instances that are
 * equal under Equals hash alike as long as the nested types keep their own Equals and GetHashCode
 * consistent. Validation through IValidatableObject reports nothing.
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
    /// GetPersonOutput1
    /// </summary>
    [DataContract]
    public class GetPersonOutput1 :  IEquatable<GetPersonOutput1>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetPersonOutput1" /> class.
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
        public GetPersonOutput1(int? personIdInternal = 1, int? tenantId = 1, PersonBaseDataOutput1 personBaseData = null, PersonAccessControlDataOutput1 personAccessControlData = null, PersonTenantFreeFieldsOutput personTenantFreeFields = null, PersonImageDataOutput1 personImageData = null, PersonSecurityDataOutput personSecurityData = null, PersonSAPDataOutput personSAPData = null, PersonCategoryOutput category = null, TenantOutput tenant = null, List<GetBadgeOutput1> badge = null, List<GetKeyOutput1> keys = null, List<GetKeyRingOutput> keyRings = null, PersonOfficeFlowDataOutput personOfficeFlowData = null, PersonTimeAndAttendanceDataOutput personTimeAndAttendanceData = null)
        {
            // to ensure "personIdInternal" is required (not null)
            if (personIdInternal == null)
            {
                // The default of 1 applies only when the argument is left out, so reaching this
                // throw takes an explicit null. Because it throws before any property is assigned,
                // no half-filled object escapes. Callers must expect InvalidDataException from
                // System.IO, not ArgumentNullException.
                throw new InvalidDataException("personIdInternal is a required property for GetPersonOutput1 and cannot be null");
            }
            else
            {
                // The value is kept as int?, so the property type still admits null. The check
                // runs only in this constructor; a later assignment through the setter is not
                // checked.
                this.PersonIdInternal = personIdInternal;
            }
            // to ensure "tenantId" is required (not null)
            if (tenantId == null)
            {
                // This is checked after personIdInternal, so when both are null the message names
                // only personIdInternal.
                throw new InvalidDataException("tenantId is a required property for GetPersonOutput1 and cannot be null");
            }
            else
            {
                // When neither identifier is passed, both end up as 1.
                this.TenantId = tenantId;
            }
            // The optional parts are stored as the references passed in, and null stays null; no
            // empty defaults are created, so code reading these properties must handle null.
            this.PersonBaseData = personBaseData;
            this.PersonAccessControlData = personAccessControlData;
            this.PersonTenantFreeFields = personTenantFreeFields;
            this.PersonImageData = personImageData;
            this.PersonSecurityData = personSecurityData;
            this.PersonSAPData = personSAPData;
            this.Category = category;
            this.Tenant = tenant;
            // The three lists are the caller's own List instances, not copies, so a later change
            // made through either reference shows up in this object, in its Equals result and in
            // its hash code.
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
        public PersonBaseDataOutput1 PersonBaseData { get; set; }
        /// <summary>
        /// Gets or Sets PersonAccessControlData
        /// </summary>
        [DataMember(Name="PersonAccessControlData", EmitDefaultValue=false)]
        public PersonAccessControlDataOutput1 PersonAccessControlData { get; set; }
        /// <summary>
        /// Gets or Sets PersonTenantFreeFields
        /// </summary>
        [DataMember(Name="PersonTenantFreeFields", EmitDefaultValue=false)]
        public PersonTenantFreeFieldsOutput PersonTenantFreeFields { get; set; }
        /// <summary>
        /// Gets or Sets PersonImageData
        /// </summary>
        [DataMember(Name="PersonImageData", EmitDefaultValue=false)]
        public PersonImageDataOutput1 PersonImageData { get; set; }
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
        public List<GetBadgeOutput1> Badge { get; set; }
        /// <summary>
        /// Gets or Sets Keys
        /// </summary>
        [DataMember(Name="Keys", EmitDefaultValue=false)]
        public List<GetKeyOutput1> Keys { get; set; }
        /// <summary>
        /// Gets or Sets KeyRings
        /// </summary>
        [DataMember(Name="KeyRings", EmitDefaultValue=false)]
        public List<GetKeyRingOutput> KeyRings { get; set; }
        /// <summary>
        /// Gets or Sets PersonOfficeFlowData
        /// </summary>
        [DataMember(Name="PersonOfficeFlowData", EmitDefaultValue=false)]
        public PersonOfficeFlowDataOutput PersonOfficeFlowData { get; set; }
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
            // Each property becomes one line of label, value and newline.
            // StringBuilder.Append(object) writes nothing for null, so an unset property shows its
            // label with an empty value.
            var sb = new StringBuilder();
            sb.Append("class GetPersonOutput1 {\n");
            sb.Append("  PersonIdInternal: ").Append(PersonIdInternal).Append("\n");
            sb.Append("  TenantId: ").Append(TenantId).Append("\n");
            // Nested objects are written through their own ToString, so their text appears inline
            // and may span several lines.
            sb.Append("  PersonBaseData: ").Append(PersonBaseData).Append("\n");
            sb.Append("  PersonAccessControlData: ").Append(PersonAccessControlData).Append("\n");
            sb.Append("  PersonTenantFreeFields: ").Append(PersonTenantFreeFields).Append("\n");
            sb.Append("  PersonImageData: ").Append(PersonImageData).Append("\n");
            sb.Append("  PersonSecurityData: ").Append(PersonSecurityData).Append("\n");
            sb.Append("  PersonSAPData: ").Append(PersonSAPData).Append("\n");
            sb.Append("  Category: ").Append(Category).Append("\n");
            sb.Append("  Tenant: ").Append(Tenant).Append("\n");
            // List<T> does not override ToString, so the three lists print their type name rather
            // than their elements; ToJson shows the contents.
            sb.Append("  Badge: ").Append(Badge).Append("\n");
            sb.Append("  Keys: ").Append(Keys).Append("\n");
            sb.Append("  KeyRings: ").Append(KeyRings).Append("\n");
            sb.Append("  PersonOfficeFlowData: ").Append(PersonOfficeFlowData).Append("\n");
            sb.Append("  PersonTimeAndAttendanceData: ").Append(PersonTimeAndAttendanceData).Append("\n");
            // The closing brace is followed by a newline. For the default identifiers the text
            // begins "class GetPersonOutput1 {\n  PersonIdInternal: 1\n  TenantId: 1\n".
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET honours the DataContract and DataMember attributes, so only these
            // properties are written, under their DataMember names. With EmitDefaultValue=false,
            // null properties are left out. Formatting.Indented puts each property on its own
            // line, and the method is virtual so a subclass can change the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null for a null argument or for an object of another type, and
            // the typed overload returns false for null. Comparing with anything that is not a
            // GetPersonOutput1 or a subclass therefore gives false.
            return this.Equals(input as GetPersonOutput1);
        }

        /// <summary>
        /// Returns true if GetPersonOutput1 instances are equal
        /// </summary>
        /// <param name="input">Instance of GetPersonOutput1 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(GetPersonOutput1 input)
        {
            // This check must come first, because every clause below reads members of input.
            if (input == null)
                return false;

            // The properties are compared in declaration order, joined by short-circuit &&, so the
            // first mismatch ends the comparison. A property matches when == holds or when this
            // side is non-null and its Equals accepts the other side, so the nested types' Equals
            // decide what equal content means for them. A list matches only if it is the same
            // reference, or if both lists are non-null and SequenceEqual finds the same count and
            // equal elements in the same order. So [a, b] differs from [b, a], and an empty list
            // differs from null.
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
            // unchecked lets the multiply-and-add wrap around the int range instead of throwing
            // when the project enables overflow checking.
            unchecked // Overflow is fine, just wrap
            {
                // The hash starts at 41, and for each non-null property it becomes hash * 59 +
                // propertyHash, in the same order Equals uses. Example: with only the two
                // identifiers set to 1, 41*59+1 = 2420, then 2420*59+1 = 142781.
                int hashCode = 41;
                // A null property is skipped rather than mixed in as a constant. An object with
                // PersonIdInternal 5 and TenantId null gives 41*59+5 = 2424, and one with the
                // values swapped also gives 2424. Such collisions are allowed, because equal
                // hashes never imply equality.
                if (this.PersonIdInternal != null)
                    hashCode = hashCode * 59 + this.PersonIdInternal.GetHashCode();
                if (this.TenantId != null)
                    hashCode = hashCode * 59 + this.TenantId.GetHashCode();
                // Nested objects add their own GetHashCode, so the hash agrees with Equals only
                // where each nested type overrides both together.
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
                // For the lists, the hash is built from their elements in order, matching the
                // element-by-element comparison in Equals.
                if (this.Badge != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Badge);
                if (this.Keys != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Keys);
                if (this.KeyRings != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.KeyRings);
                // A new property must be added to the constructor, ToString, Equals and this fold.
                // Leaving it out here keeps the hash consistent with Equals but weaker. Leaving it
                // out of Equals while hashing it here would let equal objects hash differently.
                if (this.PersonOfficeFlowData != null)
                    hashCode = hashCode * 59 + this.PersonOfficeFlowData.GetHashCode();
                if (this.PersonTimeAndAttendanceData != null)
                    hashCode = hashCode * 59 + this.PersonTimeAndAttendanceData.GetHashCode();
                // The result depends on mutable properties and list contents. Changing any of them
                // while the object is a key in a dictionary or a member of a hash set changes this
                // value, and the object can then no longer be found there.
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
            // This yields no results, so a validator sees no object-level errors for this type.
            // The only enforced rule is the constructor's null check on the two identifiers, and
            // nested objects and list entries are not examined here.
            yield break;
        }
    }

}

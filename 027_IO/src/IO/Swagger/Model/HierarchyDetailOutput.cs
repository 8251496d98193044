/*
 * Carries one serializable record of thirty-two nullable values: two integers, twenty strings,
 * five dates and five flags. The constructor copies every argument into a settable property
 * without checks. The DataContract and DataMember attributes set the JSON member names that ToJson
 * uses through Newtonsoft.Json. Equals, GetHashCode and ToString each walk the same properties in
 * the same declared order, so a property added to the class has to be added to all three and to
 * the constructor to keep them consistent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// HierarchyDetailOutput
    /// </summary>
    [DataContract]
    public class HierarchyDetailOutput : IEquatable<HierarchyDetailOutput>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HierarchyDetailOutput" /> class.
        /// </summary>
        public HierarchyDetailOutput(int? hierarchyFkInternal = default(int?), int? hierarchyDetailIdInternal = default(int?), string hierarchyDetailId = default(string), string street = default(string), string poBox = default(string), string zip = default(string), string city = default(string), string country = default(string), string phone = default(string), string fax = default(string), string eMail = default(string), string commentary = default(string), string text1 = default(string), string text2 = default(string), string text3 = default(string), string text4 = default(string), string text5 = default(string), string text6 = default(string), string text7 = default(string), string text8 = default(string), string text9 = default(string), string text10 = default(string), DateTime? date1 = default(DateTime?), DateTime? date2 = default(DateTime?), DateTime? date3 = default(DateTime?), DateTime? date4 = default(DateTime?), DateTime? date5 = default(DateTime?), bool? bool1 = default(bool?), bool? bool2 = default(bool?), bool? bool3 = default(bool?), bool? bool4 = default(bool?), bool? bool5 = default(bool?))
        {
            // Every argument is stored as given, with no null check, trimming or conversion. An
            // instance built with no arguments therefore has all thirty-two properties null, and
            // callers may still change any of them later through its public setter.
            HierarchyFkInternal = hierarchyFkInternal;
            HierarchyDetailIdInternal = hierarchyDetailIdInternal;
            // HierarchyDetailId is a string, while the two values above it are nullable ints. They
            // are separate properties, and the constructor does not derive one from another.
            HierarchyDetailId = hierarchyDetailId;
            Street = street;
            PoBox = poBox;
            Zip = zip;
            City = city;
            Country = country;
            Phone = phone;
            Fax = fax;
            EMail = eMail;
            Commentary = commentary;
            // Text1 to Text10 are ten independent string slots, each compared, hashed and printed
            // on its own, in numeric order.
            Text1 = text1;
            Text2 = text2;
            Text3 = text3;
            Text4 = text4;
            Text5 = text5;
            Text6 = text6;
            Text7 = text7;
            Text8 = text8;
            Text9 = text9;
            Text10 = text10;
            // Dates are kept exactly as the DateTime? passed in, including its Kind. Equals later
            // compares these values with ==, which looks only at the ticks, so two dates with the
            // same clock value but a different Kind count as equal.
            Date1 = date1;
            Date2 = date2;
            Date3 = date3;
            Date4 = date4;
            Date5 = date5;
            // The flags have three states: null, false or true. With EmitDefaultValue false on a
            // bool?, only null is the default value, so false is still written to JSON while null
            // is left out.
            Bool1 = bool1;
            Bool2 = bool2;
            Bool3 = bool3;
            Bool4 = bool4;
            // The object holds no state beyond these thirty-two auto-properties, so Equals and
            // GetHashCode can describe it completely by walking them.
            Bool5 = bool5;
        }

        /// <summary>
        /// Gets or Sets HierarchyFkInternal
        /// </summary>
        [DataMember(Name="HierarchyFkInternal", EmitDefaultValue=false)]
        public int? HierarchyFkInternal { get; set; }

        /// <summary>
        /// Gets or Sets HierarchyDetailIdInternal
        /// </summary>
        [DataMember(Name="HierarchyDetailIdInternal", EmitDefaultValue=false)]
        public int? HierarchyDetailIdInternal { get; set; }

        /// <summary>
        /// Gets or Sets HierarchyDetailId
        /// </summary>
        [DataMember(Name="HierarchyDetailId", EmitDefaultValue=false)]
        public string HierarchyDetailId { get; set; }

        /// <summary>
        /// Gets or Sets Street
        /// </summary>
        [DataMember(Name="Street", EmitDefaultValue=false)]
        public string Street { get; set; }

        /// <summary>
        /// Gets or Sets PoBox
        /// </summary>
        [DataMember(Name="PoBox", EmitDefaultValue=false)]
        public string PoBox { get; set; }

        /// <summary>
        /// Gets or Sets Zip
        /// </summary>
        [DataMember(Name="Zip", EmitDefaultValue=false)]
        public string Zip { get; set; }

        /// <summary>
        /// Gets or Sets City
        /// </summary>
        [DataMember(Name="City", EmitDefaultValue=false)]
        public string City { get; set; }

        /// <summary>
        /// Gets or Sets Country
        /// </summary>
        [DataMember(Name="Country", EmitDefaultValue=false)]
        public string Country { get; set; }

        /// <summary>
        /// Gets or Sets Phone
        /// </summary>
        [DataMember(Name="Phone", EmitDefaultValue=false)]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or Sets Fax
        /// </summary>
        [DataMember(Name="Fax", EmitDefaultValue=false)]
        public string Fax { get; set; }

        /// <summary>
        /// Gets or Sets EMail
        /// </summary>
        [DataMember(Name="EMail", EmitDefaultValue=false)]
        public string EMail { get; set; }

        /// <summary>
        /// Gets or Sets Commentary
        /// </summary>
        [DataMember(Name="Commentary", EmitDefaultValue=false)]
        public string Commentary { get; set; }

        /// <summary>
        /// Gets or Sets Text1
        /// </summary>
        [DataMember(Name="Text1", EmitDefaultValue=false)]
        public string Text1 { get; set; }

        /// <summary>
        /// Gets or Sets Text2
        /// </summary>
        [DataMember(Name="Text2", EmitDefaultValue=false)]
        public string Text2 { get; set; }

        /// <summary>
        /// Gets or Sets Text3
        /// </summary>
        [DataMember(Name="Text3", EmitDefaultValue=false)]
        public string Text3 { get; set; }

        /// <summary>
        /// Gets or Sets Text4
        /// </summary>
        [DataMember(Name="Text4", EmitDefaultValue=false)]
        public string Text4 { get; set; }

        /// <summary>
        /// Gets or Sets Text5
        /// </summary>
        [DataMember(Name="Text5", EmitDefaultValue=false)]
        public string Text5 { get; set; }

        /// <summary>
        /// Gets or Sets Text6
        /// </summary>
        [DataMember(Name="Text6", EmitDefaultValue=false)]
        public string Text6 { get; set; }

        /// <summary>
        /// Gets or Sets Text7
        /// </summary>
        [DataMember(Name="Text7", EmitDefaultValue=false)]
        public string Text7 { get; set; }

        /// <summary>
        /// Gets or Sets Text8
        /// </summary>
        [DataMember(Name="Text8", EmitDefaultValue=false)]
        public string Text8 { get; set; }

        /// <summary>
        /// Gets or Sets Text9
        /// </summary>
        [DataMember(Name="Text9", EmitDefaultValue=false)]
        public string Text9 { get; set; }

        /// <summary>
        /// Gets or Sets Text10
        /// </summary>
        [DataMember(Name="Text10", EmitDefaultValue=false)]
        public string Text10 { get; set; }

        /// <summary>
        /// Gets or Sets Date1
        /// </summary>
        [DataMember(Name="Date1", EmitDefaultValue=false)]
        public DateTime? Date1 { get; set; }

        /// <summary>
        /// Gets or Sets Date2
        /// </summary>
        [DataMember(Name="Date2", EmitDefaultValue=false)]
        public DateTime? Date2 { get; set; }

        /// <summary>
        /// Gets or Sets Date3
        /// </summary>
        [DataMember(Name="Date3", EmitDefaultValue=false)]
        public DateTime? Date3 { get; set; }

        /// <summary>
        /// Gets or Sets Date4
        /// </summary>
        [DataMember(Name="Date4", EmitDefaultValue=false)]
        public DateTime? Date4 { get; set; }

        /// <summary>
        /// Gets or Sets Date5
        /// </summary>
        [DataMember(Name="Date5", EmitDefaultValue=false)]
        public DateTime? Date5 { get; set; }

        /// <summary>
        /// Gets or Sets Bool1
        /// </summary>
        [DataMember(Name="Bool1", EmitDefaultValue=false)]
        public bool? Bool1 { get; set; }

        /// <summary>
        /// Gets or Sets Bool2
        /// </summary>
        [DataMember(Name="Bool2", EmitDefaultValue=false)]
        public bool? Bool2 { get; set; }

        /// <summary>
        /// Gets or Sets Bool3
        /// </summary>
        [DataMember(Name="Bool3", EmitDefaultValue=false)]
        public bool? Bool3 { get; set; }

        /// <summary>
        /// Gets or Sets Bool4
        /// </summary>
        [DataMember(Name="Bool4", EmitDefaultValue=false)]
        public bool? Bool4 { get; set; }

        /// <summary>
        /// Gets or Sets Bool5
        /// </summary>
        [DataMember(Name="Bool5", EmitDefaultValue=false)]
        public bool? Bool5 { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line, human-readable dump with one line per property in declared
            // order, each indented by two spaces and wrapped in a "class HierarchyDetailOutput {
            // ... }" frame.
            var sb = new StringBuilder();
            sb.Append("class HierarchyDetailOutput {\n");
            // StringBuilder.Append(object) appends nothing for null, so an unset value prints as
            // the label followed directly by the newline, e.g. "  HierarchyFkInternal: ". A null
            // string and an empty string therefore look the same in this output.
            sb.Append("  HierarchyFkInternal: ").Append(HierarchyFkInternal).Append("\n");
            sb.Append("  HierarchyDetailIdInternal: ").Append(HierarchyDetailIdInternal).Append("\n");
            sb.Append("  HierarchyDetailId: ").Append(HierarchyDetailId).Append("\n");
            sb.Append("  Street: ").Append(Street).Append("\n");
            sb.Append("  PoBox: ").Append(PoBox).Append("\n");
            sb.Append("  Zip: ").Append(Zip).Append("\n");
            sb.Append("  City: ").Append(City).Append("\n");
            sb.Append("  Country: ").Append(Country).Append("\n");
            sb.Append("  Phone: ").Append(Phone).Append("\n");
            sb.Append("  Fax: ").Append(Fax).Append("\n");
            sb.Append("  EMail: ").Append(EMail).Append("\n");
            sb.Append("  Commentary: ").Append(Commentary).Append("\n");
            sb.Append("  Text1: ").Append(Text1).Append("\n");
            sb.Append("  Text2: ").Append(Text2).Append("\n");
            sb.Append("  Text3: ").Append(Text3).Append("\n");
            sb.Append("  Text4: ").Append(Text4).Append("\n");
            sb.Append("  Text5: ").Append(Text5).Append("\n");
            sb.Append("  Text6: ").Append(Text6).Append("\n");
            sb.Append("  Text7: ").Append(Text7).Append("\n");
            sb.Append("  Text8: ").Append(Text8).Append("\n");
            sb.Append("  Text9: ").Append(Text9).Append("\n");
            sb.Append("  Text10: ").Append(Text10).Append("\n");
            // Dates are formatted with DateTime.ToString under the current culture, so this text
            // can differ between machines and is not meant to be parsed back. ToJson gives the
            // form to use for that.
            sb.Append("  Date1: ").Append(Date1).Append("\n");
            sb.Append("  Date2: ").Append(Date2).Append("\n");
            sb.Append("  Date3: ").Append(Date3).Append("\n");
            sb.Append("  Date4: ").Append(Date4).Append("\n");
            sb.Append("  Date5: ").Append(Date5).Append("\n");
            // A set flag prints as True or False, and an unset one prints as an empty value.
            sb.Append("  Bool1: ").Append(Bool1).Append("\n");
            sb.Append("  Bool2: ").Append(Bool2).Append("\n");
            sb.Append("  Bool3: ").Append(Bool3).Append("\n");
            sb.Append("  Bool4: ").Append(Bool4).Append("\n");
            sb.Append("  Bool5: ").Append(Bool5).Append("\n");
            sb.Append("}\n");
            // The returned text ends with a newline after the closing brace.
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft.Json honours the DataContract attributes, so properties are written under
            // their DataMember names. Any property whose value is null is skipped because of
            // EmitDefaultValue false. For example, an instance with only City set to "Bern"
            // serializes to an indented object holding just "City": "Bern". The method is virtual,
            // so a subclass can change the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns null, and any object of another type, into null, which the typed
            // overload rejects. Comparing with a string or a null reference therefore returns
            // false instead of throwing.
            return this.Equals(input as HierarchyDetailOutput);
        }

        /// <summary>
        /// Returns true if HierarchyDetailOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of HierarchyDetailOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(HierarchyDetailOutput input)
        {
            // A null argument is never equal. An instance compared with itself passes every clause
            // below and yields true.
            if (input == null)
                return false;

            // Each parenthesised clause accepts a property when both sides are null or both hold
            // equal values. The clauses are joined by &&, so evaluation stops at the first
            // property that differs. For strings, == already compares contents ordinally and
            // case-sensitively, so "Bern" and "bern" differ. For the nullable ints, dates and
            // flags, == is lifted, so null equals null and null never equals a value. If this side
            // is null and the other is not, both the == and the guarded Equals are false, so no
            // NullReferenceException occurs.
            return 
                (
                    this.HierarchyFkInternal == input.HierarchyFkInternal ||
                    (this.HierarchyFkInternal != null &&
                    this.HierarchyFkInternal.Equals(input.HierarchyFkInternal))
                ) && 
                (
                    this.HierarchyDetailIdInternal == input.HierarchyDetailIdInternal ||
                    (this.HierarchyDetailIdInternal != null &&
                    this.HierarchyDetailIdInternal.Equals(input.HierarchyDetailIdInternal))
                ) && 
                (
                    this.HierarchyDetailId == input.HierarchyDetailId ||
                    (this.HierarchyDetailId != null &&
                    this.HierarchyDetailId.Equals(input.HierarchyDetailId))
                ) && 
                (
                    this.Street == input.Street ||
                    (this.Street != null &&
                    this.Street.Equals(input.Street))
                ) && 
                (
                    this.PoBox == input.PoBox ||
                    (this.PoBox != null &&
                    this.PoBox.Equals(input.PoBox))
                ) && 
                (
                    this.Zip == input.Zip ||
                    (this.Zip != null &&
                    this.Zip.Equals(input.Zip))
                ) && 
                (
                    this.City == input.City ||
                    (this.City != null &&
                    this.City.Equals(input.City))
                ) && 
                (
                    this.Country == input.Country ||
                    (this.Country != null &&
                    this.Country.Equals(input.Country))
                ) && 
                (
                    this.Phone == input.Phone ||
                    (this.Phone != null &&
                    this.Phone.Equals(input.Phone))
                ) && 
                (
                    this.Fax == input.Fax ||
                    (this.Fax != null &&
                    this.Fax.Equals(input.Fax))
                ) && 
                (
                    this.EMail == input.EMail ||
                    (this.EMail != null &&
                    this.EMail.Equals(input.EMail))
                ) && 
                (
                    this.Commentary == input.Commentary ||
                    (this.Commentary != null &&
                    this.Commentary.Equals(input.Commentary))
                ) && 
                (
                    this.Text1 == input.Text1 ||
                    (this.Text1 != null &&
                    this.Text1.Equals(input.Text1))
                ) && 
                (
                    this.Text2 == input.Text2 ||
                    (this.Text2 != null &&
                    this.Text2.Equals(input.Text2))
                ) && 
                (
                    this.Text3 == input.Text3 ||
                    (this.Text3 != null &&
                    this.Text3.Equals(input.Text3))
                ) && 
                (
                    this.Text4 == input.Text4 ||
                    (this.Text4 != null &&
                    this.Text4.Equals(input.Text4))
                ) && 
                (
                    this.Text5 == input.Text5 ||
                    (this.Text5 != null &&
                    this.Text5.Equals(input.Text5))
                ) && 
                (
                    this.Text6 == input.Text6 ||
                    (this.Text6 != null &&
                    this.Text6.Equals(input.Text6))
                ) && 
                (
                    this.Text7 == input.Text7 ||
                    (this.Text7 != null &&
                    this.Text7.Equals(input.Text7))
                ) && 
                (
                    this.Text8 == input.Text8 ||
                    (this.Text8 != null &&
                    this.Text8.Equals(input.Text8))
                ) && 
                (
                    this.Text9 == input.Text9 ||
                    (this.Text9 != null &&
                    this.Text9.Equals(input.Text9))
                ) && 
                (
                    this.Text10 == input.Text10 ||
                    (this.Text10 != null &&
                    this.Text10.Equals(input.Text10))
                ) && 
                (
                    this.Date1 == input.Date1 ||
                    (this.Date1 != null &&
                    this.Date1.Equals(input.Date1))
                ) && 
                (
                    this.Date2 == input.Date2 ||
                    (this.Date2 != null &&
                    this.Date2.Equals(input.Date2))
                ) && 
                (
                    this.Date3 == input.Date3 ||
                    (this.Date3 != null &&
                    this.Date3.Equals(input.Date3))
                ) && 
                (
                    this.Date4 == input.Date4 ||
                    (this.Date4 != null &&
                    this.Date4.Equals(input.Date4))
                ) && 
                (
                    this.Date5 == input.Date5 ||
                    (this.Date5 != null &&
                    this.Date5.Equals(input.Date5))
                ) && 
                (
                    this.Bool1 == input.Bool1 ||
                    (this.Bool1 != null &&
                    this.Bool1.Equals(input.Bool1))
                ) && 
                (
                    this.Bool2 == input.Bool2 ||
                    (this.Bool2 != null &&
                    this.Bool2.Equals(input.Bool2))
                ) && 
                (
                    this.Bool3 == input.Bool3 ||
                    (this.Bool3 != null &&
                    this.Bool3.Equals(input.Bool3))
                ) && 
                (
                    this.Bool4 == input.Bool4 ||
                    (this.Bool4 != null &&
                    this.Bool4.Equals(input.Bool4))
                ) && 
                (
                    this.Bool5 == input.Bool5 ||
                    (this.Bool5 != null &&
                    this.Bool5.Equals(input.Bool5))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Combines the properties with a seed-and-multiply scheme: start at 41 and, for each
            // non-null property in declared order, multiply by 59 and add that property's hash.
            // Unless the project enables checked arithmetic, large intermediate values wrap around
            // instead of throwing.
            int hashCode = 41;
                // Null properties are skipped rather than mixed in as zero, and equal instances
                // have their nulls in the same places, so they always reach the same hash.
                // Example: with only HierarchyFkInternal set to 5, int hashing returns 5 itself,
                // and the result is 41 * 59 + 5 = 2424.
                if (this.HierarchyFkInternal != null)
                    hashCode = hashCode * 59 + this.HierarchyFkInternal.GetHashCode();
                // Because skipped nulls leave no trace, an instance with only
                // HierarchyDetailIdInternal set to 5 also hashes to 2424. Such collisions are
                // allowed for hash codes, and Equals still tells the two instances apart.
                if (this.HierarchyDetailIdInternal != null)
                    hashCode = hashCode * 59 + this.HierarchyDetailIdInternal.GetHashCode();
                if (this.HierarchyDetailId != null)
                    hashCode = hashCode * 59 + this.HierarchyDetailId.GetHashCode();
                if (this.Street != null)
                    hashCode = hashCode * 59 + this.Street.GetHashCode();
                if (this.PoBox != null)
                    hashCode = hashCode * 59 + this.PoBox.GetHashCode();
                if (this.Zip != null)
                    hashCode = hashCode * 59 + this.Zip.GetHashCode();
                if (this.City != null)
                    hashCode = hashCode * 59 + this.City.GetHashCode();
                if (this.Country != null)
                    hashCode = hashCode * 59 + this.Country.GetHashCode();
                if (this.Phone != null)
                    hashCode = hashCode * 59 + this.Phone.GetHashCode();
                if (this.Fax != null)
                    hashCode = hashCode * 59 + this.Fax.GetHashCode();
                if (this.EMail != null)
                    hashCode = hashCode * 59 + this.EMail.GetHashCode();
                if (this.Commentary != null)
                    hashCode = hashCode * 59 + this.Commentary.GetHashCode();
                // String hash codes are not guaranteed to stay the same across processes or
                // runtime versions, so the values this method returns must not be stored or
                // compared between runs.
                if (this.Text1 != null)
                    hashCode = hashCode * 59 + this.Text1.GetHashCode();
                if (this.Text2 != null)
                    hashCode = hashCode * 59 + this.Text2.GetHashCode();
                if (this.Text3 != null)
                    hashCode = hashCode * 59 + this.Text3.GetHashCode();
                if (this.Text4 != null)
                    hashCode = hashCode * 59 + this.Text4.GetHashCode();
                if (this.Text5 != null)
                    hashCode = hashCode * 59 + this.Text5.GetHashCode();
                if (this.Text6 != null)
                    hashCode = hashCode * 59 + this.Text6.GetHashCode();
                if (this.Text7 != null)
                    hashCode = hashCode * 59 + this.Text7.GetHashCode();
                if (this.Text8 != null)
                    hashCode = hashCode * 59 + this.Text8.GetHashCode();
                if (this.Text9 != null)
                    hashCode = hashCode * 59 + this.Text9.GetHashCode();
                if (this.Text10 != null)
                    hashCode = hashCode * 59 + this.Text10.GetHashCode();
                // A DateTime hash is computed from its ticks, which matches the tick-only
                // comparison that == makes in Equals.
                if (this.Date1 != null)
                    hashCode = hashCode * 59 + this.Date1.GetHashCode();
                if (this.Date2 != null)
                    hashCode = hashCode * 59 + this.Date2.GetHashCode();
                if (this.Date3 != null)
                    hashCode = hashCode * 59 + this.Date3.GetHashCode();
                if (this.Date4 != null)
                    hashCode = hashCode * 59 + this.Date4.GetHashCode();
                if (this.Date5 != null)
                    hashCode = hashCode * 59 + this.Date5.GetHashCode();
                // Boolean hashing gives 1 for true and 0 for false, so a flag set to false still
                // adds a multiplication by 59, which keeps false apart from null. Example: only
                // Bool1 set to false gives 41 * 59 + 0 = 2419, only Bool1 set to true gives 2420,
                // and all properties null gives 41.
                if (this.Bool1 != null)
                    hashCode = hashCode * 59 + this.Bool1.GetHashCode();
                if (this.Bool2 != null)
                    hashCode = hashCode * 59 + this.Bool2.GetHashCode();
                if (this.Bool3 != null)
                    hashCode = hashCode * 59 + this.Bool3.GetHashCode();
                if (this.Bool4 != null)
                    hashCode = hashCode * 59 + this.Bool4.GetHashCode();
                if (this.Bool5 != null)
                    hashCode = hashCode * 59 + this.Bool5.GetHashCode();
                // Every property has a public setter, so the hash changes whenever one is set. An
                // instance that is a key in a dictionary or hash set must not be changed while it
                // is stored there, or lookups will miss it.
                return hashCode;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Returns an empty sequence, so a DataAnnotations Validator run over this object
            // reports no object-level errors. The properties carry no validation attributes of
            // their own either. The method is an explicit interface implementation, reachable only
            // through an IValidatableObject reference.
            yield break;
        }
    }
}

using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using OpenAPIDateConverter = IO.Swagger.Client.OpenAPIDateConverter;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// UpdateHierarchyInput
    /// </summary>
  [DataContract]
    public class UpdateHierarchyInput :  IEquatable<UpdateHierarchyInput>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateHierarchyInput" /> class.
        /// </summary>
        /// <param name="hierarchyName">HierarchyName (required) (default to &quot;Hierarchy01&quot;).</param>
        /// <param name="type">Type (default to HierarchyType.TimeAttendance).</param>
        /// <param name="hierarchyId">HierarchyId (default to &quot;Hierarchy01&quot;).</param>
        /// <param name="personCategoryIdInternal">PersonCategoryIdInternal (default to 1).</param>
        /// <param name="street">Street (default to &quot;Street01&quot;).</param>
        /// <param name="poBox">PoBox (default to &quot;PoBox01&quot;).</param>
        /// <param name="zip">Zip (default to &quot;Zip01&quot;).</param>
        /// <param name="city">City (default to &quot;City01&quot;).</param>
        /// <param name="country">Country (default to &quot;Country01&quot;).</param>
        /// <param name="phone">Phone (default to &quot;Phone01&quot;).</param>
        /// <param name="fax">Fax (default to &quot;Fax01&quot;).</param>
        /// <param name="eMail">EMail (default to &quot;EMail01&quot;).</param>
        /// <param name="commentary">Commentary (default to &quot;Commentary01&quot;).</param>
        /// <param name="text1">Text1 (default to &quot;Text1&quot;).</param>
        /// <param name="text2">Text2 (default to &quot;Text2&quot;).</param>
        /// <param name="text3">Text3 (default to &quot;Text3&quot;).</param>
        /// <param name="text4">Text4 (default to &quot;Text4&quot;).</param>
        /// <param name="text5">Text5 (default to &quot;Text5&quot;).</param>
        /// <param name="text6">Text6 (default to &quot;Text6&quot;).</param>
        /// <param name="text7">Text7 (default to &quot;Text7&quot;).</param>
        /// <param name="text8">Text8 (default to &quot;Text8&quot;).</param>
        /// <param name="text9">Text9 (default to &quot;Text9&quot;).</param>
        /// <param name="text10">Text10 (default to &quot;Text10&quot;).</param>
        /// <param name="date1">Date1.</param>
        /// <param name="date2">Date2.</param>
        /// <param name="date3">Date3.</param>
        /// <param name="date4">Date4.</param>
        /// <param name="date5">Date5.</param>
        /// <param name="bool1">Bool1 (default to false).</param>
        /// <param name="bool2">Bool2 (default to false).</param>
        /// <param name="bool3">Bool3 (default to false).</param>
        /// <param name="bool4">Bool4 (default to false).</param>
        /// <param name="bool5">Bool5 (default to false).</param>
        public UpdateHierarchyInput(string hierarchyName = "Hierarchy01", HierarchyType type = HierarchyType.TimeAttendance, string hierarchyId = "Hierarchy01", int? personCategoryIdInternal = 1, string street = "Street01", string poBox = "PoBox01", string zip = "Zip01", string city = "City01", string country = "Country01", string phone = "Phone01", string fax = "Fax01", string eMail = "EMail01", string commentary = "Commentary01", string text1 = "Text1", string text2 = "Text2", string text3 = "Text3", string text4 = "Text4", string text5 = "Text5", string text6 = "Text6", string text7 = "Text7", string text8 = "Text8", string text9 = "Text9", string text10 = "Text10", DateTime? date1 = null, DateTime? date2 = null, DateTime? date3 = null, DateTime? date4 = null, DateTime? date5 = null, bool? bool1 = false, bool? bool2 = false, bool? bool3 = false, bool? bool4 = false, bool? bool5 = false)
        {
            // to ensure "hierarchyName" is required (not null)
            if (hierarchyName == null)
            {
                // A null name is rejected only at construction. If the argument is omitted, the
                // placeholder "Hierarchy01" is used instead, and the setter can still assign null
                // later.
                throw new InvalidDataException("hierarchyName is a required property for UpdateHierarchyInput and cannot be null");
            }
            else
            {
                this.HierarchyName = hierarchyName;
            }
            // Type is a non-nullable enum, so it is always set and never falls back. If the server
            // treats the zero-valued member as the default, serialization may omit it.
            this.Type = type;
            // use default value if no "hierarchyId" provided
            if (hierarchyId == null)
            {
                // An explicit null gets the same placeholder as an omitted argument, so callers
                // cannot send "no HierarchyId" through this constructor.
                this.HierarchyId = "Hierarchy01";
            }
            else
            {
                this.HierarchyId = hierarchyId;
            }
            // use default value if no "personCategoryIdInternal" provided
            if (personCategoryIdInternal == null)
            {
                // A null category becomes 1, the same value as the parameter default.
                this.PersonCategoryIdInternal = 1;
            }
            else
            {
                this.PersonCategoryIdInternal = personCategoryIdInternal;
            }
            // use default value if no "street" provided
            if (street == null)
            {
                // Every address and contact field below follows the same rule: null is replaced by
                // its placeholder text. An empty string is kept as given.
                this.Street = "Street01";
            }
            else
            {
                this.Street = street;
            }
            // use default value if no "poBox" provided
            if (poBox == null)
            {
                this.PoBox = "PoBox01";
            }
            else
            {
                this.PoBox = poBox;
            }
            // use default value if no "zip" provided
            if (zip == null)
            {
                this.Zip = "Zip01";
            }
            else
            {
                this.Zip = zip;
            }
            // use default value if no "city" provided
            if (city == null)
            {
                this.City = "City01";
            }
            else
            {
                this.City = city;
            }
            // use default value if no "country" provided
            if (country == null)
            {
                this.Country = "Country01";
            }
            else
            {
                this.Country = country;
            }
            // use default value if no "phone" provided
            if (phone == null)
            {
                this.Phone = "Phone01";
            }
            else
            {
                this.Phone = phone;
            }
            // use default value if no "fax" provided
            if (fax == null)
            {
                this.Fax = "Fax01";
            }
            else
            {
                this.Fax = fax;
            }
            // use default value if no "eMail" provided
            if (eMail == null)
            {
                this.EMail = "EMail01";
            }
            else
            {
                this.EMail = eMail;
            }
            // use default value if no "commentary" provided
            if (commentary == null)
            {
                this.Commentary = "Commentary01";
            }
            else
            {
                this.Commentary = commentary;
            }
            // use default value if no "text1" provided
            if (text1 == null)
            {
                // Text1 to Text10 each fall back to a placeholder equal to their own property
                // name, for example "Text1".
                this.Text1 = "Text1";
            }
            else
            {
                this.Text1 = text1;
            }
            // use default value if no "text2" provided
            if (text2 == null)
            {
                this.Text2 = "Text2";
            }
            else
            {
                this.Text2 = text2;
            }
            // use default value if no "text3" provided
            if (text3 == null)
            {
                this.Text3 = "Text3";
            }
            else
            {
                this.Text3 = text3;
            }
            // use default value if no "text4" provided
            if (text4 == null)
            {
                this.Text4 = "Text4";
            }
            else
            {
                this.Text4 = text4;
            }
            // use default value if no "text5" provided
            if (text5 == null)
            {
                this.Text5 = "Text5";
            }
            else
            {
                this.Text5 = text5;
            }
            // use default value if no "text6" provided
            if (text6 == null)
            {
                this.Text6 = "Text6";
            }
            else
            {
                this.Text6 = text6;
            }
            // use default value if no "text7" provided
            if (text7 == null)
            {
                this.Text7 = "Text7";
            }
            else
            {
                this.Text7 = text7;
            }
            // use default value if no "text8" provided
            if (text8 == null)
            {
                this.Text8 = "Text8";
            }
            else
            {
                this.Text8 = text8;
            }
            // use default value if no "text9" provided
            if (text9 == null)
            {
                this.Text9 = "Text9";
            }
            else
            {
                this.Text9 = text9;
            }
            // use default value if no "text10" provided
            if (text10 == null)
            {
                this.Text10 = "Text10";
            }
            else
            {
                this.Text10 = text10;
            }
            // The dates have no fallback, so a null date stays null and is left out of the JSON.
            this.Date1 = date1;
            this.Date2 = date2;
            this.Date3 = date3;
            this.Date4 = date4;
            this.Date5 = date5;
            // use default value if no "bool1" provided
            if (bool1 == null)
            {
                // The flags default to false rather than null. Because false is not the default of
                // bool?, they are still written to the JSON.
                this.Bool1 = false;
            }
            else
            {
                this.Bool1 = bool1;
            }
            // use default value if no "bool2" provided
            if (bool2 == null)
            {
                this.Bool2 = false;
            }
            else
            {
                this.Bool2 = bool2;
            }
            // use default value if no "bool3" provided
            if (bool3 == null)
            {
                this.Bool3 = false;
            }
            else
            {
                this.Bool3 = bool3;
            }
            // use default value if no "bool4" provided
            if (bool4 == null)
            {
                this.Bool4 = false;
            }
            else
            {
                this.Bool4 = bool4;
            }
            // use default value if no "bool5" provided
            if (bool5 == null)
            {
                this.Bool5 = false;
            }
            else
            {
                this.Bool5 = bool5;
            }
        }
        
        /// <summary>
        /// Gets or Sets HierarchyName
        /// </summary>
        [DataMember(Name="HierarchyName", EmitDefaultValue=false)]
        public string HierarchyName { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="Type", EmitDefaultValue=false)]
        public HierarchyType Type { get; set; }

        /// <summary>
        /// Gets or Sets HierarchyId
        /// </summary>
        [DataMember(Name="HierarchyId", EmitDefaultValue=false)]
        public string HierarchyId { get; set; }

        /// <summary>
        /// Gets or Sets PersonCategoryIdInternal
        /// </summary>
        [DataMember(Name="PersonCategoryIdInternal", EmitDefaultValue=false)]
        public int? PersonCategoryIdInternal { get; set; }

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
            // Fields are written in declaration order, and nulls print as nothing after the label.
            // Dates and flags use the current culture's formatting.
            var sb = new StringBuilder();
            sb.Append("class UpdateHierarchyInput {\n");
            sb.Append("  HierarchyName: ").Append(HierarchyName).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  HierarchyId: ").Append(HierarchyId).Append("\n");
            sb.Append("  PersonCategoryIdInternal: ").Append(PersonCategoryIdInternal).Append("\n");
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
            sb.Append("  Date1: ").Append(Date1).Append("\n");
            sb.Append("  Date2: ").Append(Date2).Append("\n");
            sb.Append("  Date3: ").Append(Date3).Append("\n");
            sb.Append("  Date4: ").Append(Date4).Append("\n");
            sb.Append("  Date5: ").Append(Date5).Append("\n");
            sb.Append("  Bool1: ").Append(Bool1).Append("\n");
            sb.Append("  Bool2: ").Append(Bool2).Append("\n");
            sb.Append("  Bool3: ").Append(Bool3).Append("\n");
            sb.Append("  Bool4: ").Append(Bool4).Append("\n");
            sb.Append("  Bool5: ").Append(Bool5).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // EmitDefaultValue=false drops null members, and it drops Type when it holds the
            // enum's zero value. The indented output is meant for display and logging.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null argument or one of another type becomes null through the as-cast, so the
            // result is false.
            return this.Equals(input as UpdateHierarchyInput);
        }

        /// <summary>
        /// Returns true if UpdateHierarchyInput instances are equal
        /// </summary>
        /// <param name="input">Instance of UpdateHierarchyInput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(UpdateHierarchyInput input)
        {
            if (input == null)
                return false;

            // Each field matches when both values are null or when the values are equal. String
            // comparison here is ordinal and case-sensitive, so "City01" and "city01" differ. All
            // 33 fields must match.
            return 
                (
                    this.HierarchyName == input.HierarchyName ||
                    (this.HierarchyName != null &&
                    this.HierarchyName.Equals(input.HierarchyName))
                ) && 
                (
                    this.Type == input.Type ||
                    this.Type.Equals(input.Type)
                ) && 
                (
                    this.HierarchyId == input.HierarchyId ||
                    (this.HierarchyId != null &&
                    this.HierarchyId.Equals(input.HierarchyId))
                ) && 
                (
                    this.PersonCategoryIdInternal == input.PersonCategoryIdInternal ||
                    (this.PersonCategoryIdInternal != null &&
                    this.PersonCategoryIdInternal.Equals(input.PersonCategoryIdInternal))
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
            // Seed 41, then hashCode * 59 plus each non-null field, in declaration order, with
            // overflow wrapping. Because the hash depends on every mutable property, changing a
            // field after using the object as a key breaks lookup.
            int hashCode = 41;
            if (this.HierarchyName != null)
                hashCode = hashCode * 59 + this.HierarchyName.GetHashCode();
            // Type is mixed in unconditionally because an enum cannot be null.
            hashCode = hashCode * 59 + this.Type.GetHashCode();
            if (this.HierarchyId != null)
                hashCode = hashCode * 59 + this.HierarchyId.GetHashCode();
            if (this.PersonCategoryIdInternal != null)
                hashCode = hashCode * 59 + this.PersonCategoryIdInternal.GetHashCode();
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
            return hashCode;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked, so validation passes for any field values, including the
            // placeholder defaults.
            yield break;
        }
    }
}

/*
 * Carries one person's record as a serializable data object: a nullable integer identifier, eight
 * short string fields, ten numbered info strings and a nullable flag, each exposed as a public
 * property with a DataMember name equal to the property name. The constructor fills every property
 * from optional arguments and replaces a null identifier or flag with its default, so a freshly
 * built instance has both set. ToString and ToJson render the current property values, while the
 * two Equals overloads and GetHashCode compare all twenty properties by value so that instances
 * can serve as dictionary keys or set members. Validate accepts every instance without checks.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Holds the SAP data of a person.
    /// </summary>
    [DataContract]
    public class PersonSAPDataOutput :  IEquatable<PersonSAPDataOutput>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="PersonSAPDataOutput" /> class.
        /// </summary>
        public PersonSAPDataOutput(int? personIdInternal = 1, string moabw = default(string), string molga = default(string), string bdegr = default(string), string zeity = default(string), string zdgbe = default(string), string imail = default(string), string zmail = default(string), string zanbe = default(string), string sapInfo0 = default(string), string sapInfo1 = default(string), string sapInfo2 = default(string), string sapInfo3 = default(string), string sapInfo4 = default(string), string sapInfo5 = default(string), string sapInfo6 = default(string), string sapInfo7 = default(string), string sapInfo8 = default(string), string sapInfo9 = default(string), bool? isSapPerson = false)
        {
            // to ensure "PersonIdInternal" is required (not null)
            if (personIdInternal == null)
            {
                // A null identifier is replaced with 1, the same value the parameter defaults to,
                // so new PersonSAPDataOutput(null) and new PersonSAPDataOutput() both give
                // PersonIdInternal 1; the public setter can still store null later.
                this.PersonIdInternal = 1;
            }
            else
            {
                // Any non-null value is stored as passed, including 0 or negative numbers, because
                // no range check is made here or in Validate.
                this.PersonIdInternal = personIdInternal;
            }
            // String arguments are stored unchanged, without trimming or length checks; null stays
            // null, and because each member has EmitDefaultValue=false a null property is left out
            // of serialized output instead of being written as null.
            this.Moabw = moabw;
            this.Molga = molga;
            this.Bdegr = bdegr;
            this.Zeity = zeity;
            this.Zdgbe = zdgbe;
            this.Imail = imail;
            this.Zmail = zmail;
            this.Zanbe = zanbe;
            // The ten numbered info strings map one to one by digit, so callers using positional
            // arguments must keep the parameter order, which runs SapInfo0 through SapInfo9 after
            // Zanbe.
            this.SapInfo0 = sapInfo0;
            this.SapInfo1 = sapInfo1;
            this.SapInfo2 = sapInfo2;
            this.SapInfo3 = sapInfo3;
            this.SapInfo4 = sapInfo4;
            this.SapInfo5 = sapInfo5;
            this.SapInfo6 = sapInfo6;
            this.SapInfo7 = sapInfo7;
            this.SapInfo8 = sapInfo8;
            this.SapInfo9 = sapInfo9;
            // to ensure "IsSapPerson" is required (not null)
            if (isSapPerson == null)
            {
                // A null flag becomes false, matching the parameter default, so IsSapPerson is
                // never null straight after construction.
                this.IsSapPerson = false;
            }
            else
            {
                // An explicit true or false is kept as given.
                this.IsSapPerson = isSapPerson;
            }
        }
        
        /// <summary>
        /// Gets or Sets PersonIdInternal
        /// </summary>
        [DataMember(Name="PersonIdInternal", EmitDefaultValue=false)]
        public int? PersonIdInternal { get; set; }

        /// <summary>
        /// Gets or Sets Moabw
        /// </summary>
        [DataMember(Name="Moabw", EmitDefaultValue=false)]
        public string Moabw { get; set; }

        /// <summary>
        /// Gets or Sets Molga
        /// </summary>
        [DataMember(Name="Molga", EmitDefaultValue=false)]
        public string Molga { get; set; }

        /// <summary>
        /// Gets or Sets Bdegr
        /// </summary>
        [DataMember(Name="Bdegr", EmitDefaultValue=false)]
        public string Bdegr { get; set; }

        /// <summary>
        /// Gets or Sets Zeity
        /// </summary>
        [DataMember(Name="Zeity", EmitDefaultValue=false)]
        public string Zeity { get; set; }

        /// <summary>
        /// Gets or Sets Zdgbe
        /// </summary>
        [DataMember(Name="Zdgbe", EmitDefaultValue=false)]
        public string Zdgbe { get; set; }

        /// <summary>
        /// Gets or Sets Imail
        /// </summary>
        [DataMember(Name="Imail", EmitDefaultValue=false)]
        public string Imail { get; set; }

        /// <summary>
        /// Gets or Sets Zmail
        /// </summary>
        [DataMember(Name="Zmail", EmitDefaultValue=false)]
        public string Zmail { get; set; }

        /// <summary>
        /// Gets or Sets Zanbe
        /// </summary>
        [DataMember(Name="Zanbe", EmitDefaultValue=false)]
        public string Zanbe { get; set; }

        /// <summary>
        /// Gets or Sets SapInfo0
        /// </summary>
        [DataMember(Name="SapInfo0", EmitDefaultValue=false)]
        public string SapInfo0 { get; set; }

        /// <summary>
        /// Gets or Sets SapInfo1
        /// </summary>
        [DataMember(Name="SapInfo1", EmitDefaultValue=false)]
        public string SapInfo1 { get; set; }

        /// <summary>
        /// Gets or Sets SapInfo2
        /// </summary>
        [DataMember(Name="SapInfo2", EmitDefaultValue=false)]
        public string SapInfo2 { get; set; }

        /// <summary>
        /// Gets or Sets SapInfo3
        /// </summary>
        [DataMember(Name="SapInfo3", EmitDefaultValue=false)]
        public string SapInfo3 { get; set; }

        /// <summary>
        /// Gets or Sets SapInfo4
        /// </summary>
        [DataMember(Name="SapInfo4", EmitDefaultValue=false)]
        public string SapInfo4 { get; set; }

        /// <summary>
        /// Gets or Sets SapInfo5
        /// </summary>
        [DataMember(Name="SapInfo5", EmitDefaultValue=false)]
        public string SapInfo5 { get; set; }

        /// <summary>
        /// Gets or Sets SapInfo6
        /// </summary>
        [DataMember(Name="SapInfo6", EmitDefaultValue=false)]
        public string SapInfo6 { get; set; }

        /// <summary>
        /// Gets or Sets SapInfo7
        /// </summary>
        [DataMember(Name="SapInfo7", EmitDefaultValue=false)]
        public string SapInfo7 { get; set; }

        /// <summary>
        /// Gets or Sets SapInfo8
        /// </summary>
        [DataMember(Name="SapInfo8", EmitDefaultValue=false)]
        public string SapInfo8 { get; set; }

        /// <summary>
        /// Gets or Sets SapInfo9
        /// </summary>
        [DataMember(Name="SapInfo9", EmitDefaultValue=false)]
        public string SapInfo9 { get; set; }

        /// <summary>
        /// Gets or Sets IsSapPerson
        /// </summary>
        [DataMember(Name="IsSapPerson", EmitDefaultValue=false)]
        public bool? IsSapPerson { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line, human-readable dump with one "  Name: value" line per property
            // inside "class PersonSAPDataOutput { ... }"; it is meant for logs and debugging, not
            // for parsing.
            var sb = new StringBuilder();
            sb.Append("class PersonSAPDataOutput {\n");
            // The nullable int goes through Append(object), so a null identifier appends nothing
            // and the line reads "  PersonIdInternal: " followed directly by the newline; null
            // strings below behave the same way.
            sb.Append("  PersonIdInternal: ").Append(PersonIdInternal).Append("\n");
            sb.Append("  Moabw: ").Append(Moabw).Append("\n");
            sb.Append("  Molga: ").Append(Molga).Append("\n");
            sb.Append("  Bdegr: ").Append(Bdegr).Append("\n");
            sb.Append("  Zeity: ").Append(Zeity).Append("\n");
            sb.Append("  Zdgbe: ").Append(Zdgbe).Append("\n");
            sb.Append("  Imail: ").Append(Imail).Append("\n");
            sb.Append("  Zmail: ").Append(Zmail).Append("\n");
            sb.Append("  Zanbe: ").Append(Zanbe).Append("\n");
            sb.Append("  SapInfo0: ").Append(SapInfo0).Append("\n");
            sb.Append("  SapInfo1: ").Append(SapInfo1).Append("\n");
            sb.Append("  SapInfo2: ").Append(SapInfo2).Append("\n");
            sb.Append("  SapInfo3: ").Append(SapInfo3).Append("\n");
            sb.Append("  SapInfo4: ").Append(SapInfo4).Append("\n");
            sb.Append("  SapInfo5: ").Append(SapInfo5).Append("\n");
            sb.Append("  SapInfo6: ").Append(SapInfo6).Append("\n");
            sb.Append("  SapInfo7: ").Append(SapInfo7).Append("\n");
            sb.Append("  SapInfo8: ").Append(SapInfo8).Append("\n");
            sb.Append("  SapInfo9: ").Append(SapInfo9).Append("\n");
            // A bool prints as "True" or "False" with a capital letter, and null prints as
            // nothing, so false and null can be told apart in the dump.
            sb.Append("  IsSapPerson: ").Append(IsSapPerson).Append("\n");
            sb.Append("}\n");
            // All fields, including the e-mail-named ones, appear in full, so the result should be
            // handled with the same care as the data itself.
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET writes indented JSON using the DataMember names; null properties are
            // omitted, so a default instance serializes to just PersonIdInternal 1 and IsSapPerson
            // false. The method is virtual, so subclasses can change the format.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null for null or for any object that is not a
            // PersonSAPDataOutput, such as a string, and the typed overload then returns false.
            return this.Equals(input as PersonSAPDataOutput);
        }

        /// <summary>
        /// Returns true if PersonSAPDataOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of PersonSAPDataOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PersonSAPDataOutput input)
        {
            // A null argument is never equal; two references to the same instance pass every field
            // test below and return true.
            if (input == null)
                return false;

            // Each field is equal when == holds, which covers both sides null, or when the left
            // side is non-null and Equals agrees. Strings compare ordinally and case-sensitively,
            // so "abc" differs from "ABC", and null differs from "". The && chain stops at the
            // first differing field, and all twenty must match for true.
            return 
                (
                    this.PersonIdInternal == input.PersonIdInternal ||
                    (this.PersonIdInternal != null &&
                    this.PersonIdInternal.Equals(input.PersonIdInternal))
                ) && 
                (
                    this.Moabw == input.Moabw ||
                    (this.Moabw != null &&
                    this.Moabw.Equals(input.Moabw))
                ) && 
                (
                    this.Molga == input.Molga ||
                    (this.Molga != null &&
                    this.Molga.Equals(input.Molga))
                ) && 
                (
                    this.Bdegr == input.Bdegr ||
                    (this.Bdegr != null &&
                    this.Bdegr.Equals(input.Bdegr))
                ) && 
                (
                    this.Zeity == input.Zeity ||
                    (this.Zeity != null &&
                    this.Zeity.Equals(input.Zeity))
                ) && 
                (
                    this.Zdgbe == input.Zdgbe ||
                    (this.Zdgbe != null &&
                    this.Zdgbe.Equals(input.Zdgbe))
                ) && 
                (
                    this.Imail == input.Imail ||
                    (this.Imail != null &&
                    this.Imail.Equals(input.Imail))
                ) && 
                (
                    this.Zmail == input.Zmail ||
                    (this.Zmail != null &&
                    this.Zmail.Equals(input.Zmail))
                ) && 
                (
                    this.Zanbe == input.Zanbe ||
                    (this.Zanbe != null &&
                    this.Zanbe.Equals(input.Zanbe))
                ) && 
                (
                    this.SapInfo0 == input.SapInfo0 ||
                    (this.SapInfo0 != null &&
                    this.SapInfo0.Equals(input.SapInfo0))
                ) && 
                (
                    this.SapInfo1 == input.SapInfo1 ||
                    (this.SapInfo1 != null &&
                    this.SapInfo1.Equals(input.SapInfo1))
                ) && 
                (
                    this.SapInfo2 == input.SapInfo2 ||
                    (this.SapInfo2 != null &&
                    this.SapInfo2.Equals(input.SapInfo2))
                ) && 
                (
                    this.SapInfo3 == input.SapInfo3 ||
                    (this.SapInfo3 != null &&
                    this.SapInfo3.Equals(input.SapInfo3))
                ) && 
                (
                    this.SapInfo4 == input.SapInfo4 ||
                    (this.SapInfo4 != null &&
                    this.SapInfo4.Equals(input.SapInfo4))
                ) && 
                (
                    this.SapInfo5 == input.SapInfo5 ||
                    (this.SapInfo5 != null &&
                    this.SapInfo5.Equals(input.SapInfo5))
                ) && 
                (
                    this.SapInfo6 == input.SapInfo6 ||
                    (this.SapInfo6 != null &&
                    this.SapInfo6.Equals(input.SapInfo6))
                ) && 
                (
                    this.SapInfo7 == input.SapInfo7 ||
                    (this.SapInfo7 != null &&
                    this.SapInfo7.Equals(input.SapInfo7))
                ) && 
                (
                    this.SapInfo8 == input.SapInfo8 ||
                    (this.SapInfo8 != null &&
                    this.SapInfo8.Equals(input.SapInfo8))
                ) && 
                (
                    this.SapInfo9 == input.SapInfo9 ||
                    (this.SapInfo9 != null &&
                    this.SapInfo9.Equals(input.SapInfo9))
                ) && 
                (
                    this.IsSapPerson == input.IsSapPerson ||
                    (this.IsSapPerson != null &&
                    this.IsSapPerson.Equals(input.IsSapPerson))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked lets the repeated multiply-and-add wrap around silently instead of
            // throwing OverflowException when the project is built with overflow checking on.
            unchecked // Overflow is fine, just wrap
            {
                // Starts from 41 and, for each non-null field in declaration order, multiplies by
                // 59 and adds that field's hash. For a default instance, where only
                // PersonIdInternal 1 and IsSapPerson false are non-null, the result is 41*59+1 =
                // 2420, then 2420*59+0 = 142780.
                int hashCode = 41;
                // Null fields are skipped entirely rather than contributing a fixed value. Equal
                // instances have the same fields null, so they still produce the same hash, which
                // keeps GetHashCode consistent with Equals.
                if (this.PersonIdInternal != null)
                    hashCode = hashCode * 59 + this.PersonIdInternal.GetHashCode();
                if (this.Moabw != null)
                    hashCode = hashCode * 59 + this.Moabw.GetHashCode();
                if (this.Molga != null)
                    hashCode = hashCode * 59 + this.Molga.GetHashCode();
                if (this.Bdegr != null)
                    hashCode = hashCode * 59 + this.Bdegr.GetHashCode();
                if (this.Zeity != null)
                    hashCode = hashCode * 59 + this.Zeity.GetHashCode();
                if (this.Zdgbe != null)
                    hashCode = hashCode * 59 + this.Zdgbe.GetHashCode();
                if (this.Imail != null)
                    hashCode = hashCode * 59 + this.Imail.GetHashCode();
                if (this.Zmail != null)
                    hashCode = hashCode * 59 + this.Zmail.GetHashCode();
                if (this.Zanbe != null)
                    hashCode = hashCode * 59 + this.Zanbe.GetHashCode();
                if (this.SapInfo0 != null)
                    hashCode = hashCode * 59 + this.SapInfo0.GetHashCode();
                if (this.SapInfo1 != null)
                    hashCode = hashCode * 59 + this.SapInfo1.GetHashCode();
                if (this.SapInfo2 != null)
                    hashCode = hashCode * 59 + this.SapInfo2.GetHashCode();
                if (this.SapInfo3 != null)
                    hashCode = hashCode * 59 + this.SapInfo3.GetHashCode();
                if (this.SapInfo4 != null)
                    hashCode = hashCode * 59 + this.SapInfo4.GetHashCode();
                if (this.SapInfo5 != null)
                    hashCode = hashCode * 59 + this.SapInfo5.GetHashCode();
                if (this.SapInfo6 != null)
                    hashCode = hashCode * 59 + this.SapInfo6.GetHashCode();
                if (this.SapInfo7 != null)
                    hashCode = hashCode * 59 + this.SapInfo7.GetHashCode();
                if (this.SapInfo8 != null)
                    hashCode = hashCode * 59 + this.SapInfo8.GetHashCode();
                if (this.SapInfo9 != null)
                    hashCode = hashCode * 59 + this.SapInfo9.GetHashCode();
                if (this.IsSapPerson != null)
                    hashCode = hashCode * 59 + this.IsSapPerson.GetHashCode();
                // String hash codes can differ between process runs on .NET Core, so this value is
                // only stable within one process and should not be stored or sent elsewhere.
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
            // Yields an empty sequence, so validation through IValidatableObject accepts any
            // combination of values, including a null identifier or flag set after construction.
            yield break;
        }
    }

}

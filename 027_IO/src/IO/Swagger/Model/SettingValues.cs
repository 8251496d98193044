using System;
using System.Linq;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// Setting values object whose three members fall back to fixed text defaults instead of
    /// rejecting missing input.
    /// </summary>
    [DataContract]
    public class SettingValues :  IEquatable<SettingValues>, IValidatableObject
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingValues" /> class.
        /// </summary>
        /// <param name="settingName1">settingName1 (default to &quot;value1&quot;).</param>
        /// <param name="settingName2">settingName2 (default to &quot;value2&quot;).</param>
        /// <param name="settingNamex">settingNamex (default to &quot;value3&quot;).</param>
        public SettingValues(string settingName1 = "value1", string settingName2 = "value2", string settingNamex = "value3")
        {
            // use default value if no "settingName1" provided
            if (settingName1 == null)
            {
                // An explicit null is treated the same as an omitted argument, so the member is
                // never null right after construction. An empty string is kept as is.
                this.SettingName1 = "value1";
            }
            else
            {
                this.SettingName1 = settingName1;
            }

            // use default value if no "settingName2" provided
            if (settingName2 == null)
            {
                // Same fallback as above, using this member's own default text.
                this.SettingName2 = "value2";
            }
            else
            {
                this.SettingName2 = settingName2;
            }

            // use default value if no "settingNamex" provided
            if (settingNamex == null)
            {
                // SettingNamex is given "value3" here. Its default is not derived from its name.
                this.SettingNamex = "value3";
            }
            else
            {
                this.SettingNamex = settingNamex;
            }
        }
        
        /// <summary>
        /// Gets or Sets SettingName1
        /// </summary>
        [DataMember(Name="SettingName1", EmitDefaultValue=false)]
        public string SettingName1 { get; set; }

        /// <summary>
        /// Gets or Sets SettingName2
        /// </summary>
        [DataMember(Name="SettingName2", EmitDefaultValue=false)]
        public string SettingName2 { get; set; }

        /// <summary>
        /// Gets or Sets SettingNamex
        /// </summary>
        [DataMember(Name="SettingNamex", EmitDefaultValue=false)]
        public string SettingNamex { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Each member is printed on its own line, in the same order the members are declared.
            var sb = new StringBuilder();
            sb.Append("class SettingValues {\n");
            sb.Append("  SettingName1: ").Append(SettingName1).Append("\n");
            sb.Append("  SettingName2: ").Append(SettingName2).Append("\n");
            sb.Append("  SettingNamex: ").Append(SettingNamex).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as SettingValues);
        }

        /// <summary>
        /// Returns true if SettingValues instances are equal
        /// </summary>
        /// <param name="input">Instance of SettingValues to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SettingValues input)
        {
            if (input == null)
                return false;

            // All three strings must match exactly, in an ordinal, case-sensitive comparison.
            return 
                (
                    this.SettingName1 == input.SettingName1 ||
                    (this.SettingName1 != null &&
                    this.SettingName1.Equals(input.SettingName1))
                ) && 
                (
                    this.SettingName2 == input.SettingName2 ||
                    (this.SettingName2 != null &&
                    this.SettingName2.Equals(input.SettingName2))
                ) && 
                (
                    this.SettingNamex == input.SettingNamex ||
                    (this.SettingNamex != null &&
                    this.SettingNamex.Equals(input.SettingNamex))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Members are folded in declaration order, so the same strings held in different
                // members give different hashes.
                int hashCode = 41;
                if (this.SettingName1 != null)
                    hashCode = hashCode * 59 + this.SettingName1.GetHashCode();
                if (this.SettingName2 != null)
                    hashCode = hashCode * 59 + this.SettingName2.GetHashCode();
                if (this.SettingNamex != null)
                    hashCode = hashCode * 59 + this.SettingNamex.GetHashCode();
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
            yield break;
        }
    }
}

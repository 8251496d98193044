using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// IsOnBlacklistOutput
    /// </summary>
    [DataContract]
    public class IsOnBlacklistOutput : IEquatable<IsOnBlacklistOutput>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="IsOnBlacklistOutput" /> class.
        /// </summary>
        /// <param name="isOnBlacklist">Is After Burn Card on Blacklist (required).</param>
        public IsOnBlacklistOutput(bool? isOnBlacklist = default(bool?))
        {
            // to ensure "isOnBlacklist" is required (not null)
            if (isOnBlacklist == null) {
                // Unlike the card-link flags, this parameter defaults to null, so a call with no
                // argument always throws. A value must be passed.
                throw new InvalidDataException("isOnBlacklist is a required property for IsOnBlacklistOutput and cannot be null");
            } else {
                // After construction the flag is true or false, though the setter can still set it
                // to null.
                this.IsOnBlacklist = isOnBlacklist;
            }
        }
        
        /// <summary>
        /// Is After Burn Card on Blacklist
        /// </summary>
        /// <value>Is After Burn Card on Blacklist</value>
        [DataMember(Name="IsOnBlacklist", EmitDefaultValue=false)]
        public bool? IsOnBlacklist { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("class IsOnBlacklistOutput {\n");
          // This prints "True" or "False", or nothing when null.
          sb.Append("  IsOnBlacklist: ").Append(IsOnBlacklist).Append("\n");
          sb.Append("}\n");
          return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() {
          // False is still written, because EmitDefaultValue=false only drops null for a bool?.
          return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            // An object of another type, or null, compares unequal.
            return this.Equals(obj as IsOnBlacklistOutput);
        }

        /// <summary>
        /// Returns true if IsOnBlacklistOutput instances are equal
        /// </summary>
        /// <param name="other">Instance of IsOnBlacklistOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(IsOnBlacklistOutput other) {
          if (other == null)
              return false;

          // Flags are equal when both are null or both hold the same bool.
          return 
              (
                  this.IsOnBlacklist == other.IsOnBlacklist ||
                  this.IsOnBlacklist != null &&
                  this.IsOnBlacklist.Equals(other.IsOnBlacklist)
              );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
          // Seed 41. With true the result is 41 * 59 + 1 = 2420, with false 2419, and with null
          // 41.
          unchecked { // Overflow is fine, just wrap
            int hash = 41;
            // Suitable nullity checks etc, of course :)
              if (this.IsOnBlacklist != null)
                hash = hash * 59 + this.IsOnBlacklist.GetHashCode();
            return hash;
          }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
          // No rules are checked, so validation always passes.
          yield break;
        }
    }
}

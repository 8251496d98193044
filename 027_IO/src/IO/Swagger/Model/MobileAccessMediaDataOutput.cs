using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model {
    /// <summary>
    /// Contains information about a media that is linked to mobile access.
    /// </summary>
    [DataContract]
    public class MobileAccessMediaDataOutput :  IEquatable<MobileAccessMediaDataOutput>, IValidatableObject
    {
        /// <summary>
        /// Defines MobileAccessStatus
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum MobileAccessStatusEnum
        {
            
            /// <summary>
            /// Enum Undefined for "Undefined"
            /// </summary>
            [EnumMember(Value = "Undefined")]
            Undefined = 1,
            
            /// <summary>
            /// Enum InRegistration for "InRegistration"
            /// </summary>
            [EnumMember(Value = "InRegistration")]
            InRegistration = 2,
            
            /// <summary>
            /// Enum RegistrationFailed for "RegistrationFailed"
            /// </summary>
            [EnumMember(Value = "RegistrationFailed")]
            RegistrationFailed = 3,
            
            /// <summary>
            /// Enum RegistrationSuccessful for "RegistrationSuccessful"
            /// </summary>
            [EnumMember(Value = "RegistrationSuccessful")]
            RegistrationSuccessful = 4,
            
            /// <summary>
            /// Enum Initialized for "Initialized"
            /// </summary>
            [EnumMember(Value = "Initialized")]
            Initialized = 5        }

        /// <summary>
        /// Gets or Sets MobileAccessStatus
        /// </summary>
        [DataMember(Name="MobileAccessStatus", EmitDefaultValue=false)]
        public MobileAccessStatusEnum? MobileAccessStatus { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="MobileAccessMediaDataOutput" /> class.
        /// </summary>
        /// <param name="badgeIdInternal">badgeIdInternal (default to 1).</param>
        /// <param name="mobileAccessNumber">mobileAccessNumber (default to &quot;+123456789&quot;).</param>
        /// <param name="mobileEmailAddress">mobileEmailAddress (default to &quot;john.doe@company.com&quot;).</param>
        /// <param name="mobileAccessStatus">mobileAccessStatus.</param>
        public MobileAccessMediaDataOutput(int? badgeIdInternal = 1, string mobileAccessNumber = "+123456789", string mobileEmailAddress = "john.doe@company.com", MobileAccessStatusEnum? mobileAccessStatus = default(MobileAccessStatusEnum?))
        {
            // use default value if no "badgeIdInternal" provided
            if (badgeIdInternal == null)
            {
                // A null badge id falls back to 1, the same as omitting it. A badge id is
                // therefore always present after construction.
                this.BadgeIdInternal = 1;
            }
            else
            {
                this.BadgeIdInternal = badgeIdInternal;
            }
            // use default value if no "mobileAccessNumber" provided
            if (mobileAccessNumber == null)
            {
                // Null falls back to the same sample value as the parameter default, not to null.
                // Callers cannot clear the field through the constructor.
                this.MobileAccessNumber = "+123456789";
            }
            else
            {
                this.MobileAccessNumber = mobileAccessNumber;
            }
            // use default value if no "mobileEmailAddress" provided
            if (mobileEmailAddress == null)
            {
                // Null is replaced by the parameter's default address. To leave the field empty,
                // set the property to null after construction; it is then omitted from the JSON.
                this.MobileEmailAddress = "john.doe@company.com";
            }
            else
            {
                this.MobileEmailAddress = mobileEmailAddress;
            }
            // The status has no default and stays null when omitted. Its enum starts at 1, so
            // there is no valid zero value.
            this.MobileAccessStatus = mobileAccessStatus;
        }
        
        /// <summary>
        /// Gets or Sets BadgeIdInternal
        /// </summary>
        [DataMember(Name="BadgeIdInternal", EmitDefaultValue=false)]
        public int? BadgeIdInternal { get; set; }

        /// <summary>
        /// Gets or Sets MobileAccessNumber
        /// </summary>
        [DataMember(Name="MobileAccessNumber", EmitDefaultValue=false)]
        public string MobileAccessNumber { get; set; }

        /// <summary>
        /// Gets or Sets MobileEmailAddress
        /// </summary>
        [DataMember(Name="MobileEmailAddress", EmitDefaultValue=false)]
        public string MobileEmailAddress { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class MobileAccessMediaDataOutput {\n");
            // Null values print as empty text after the label. The status prints by enum member
            // name.
            sb.Append("  BadgeIdInternal: ").Append(BadgeIdInternal).Append("\n");
            sb.Append("  MobileAccessNumber: ").Append(MobileAccessNumber).Append("\n");
            sb.Append("  MobileEmailAddress: ").Append(MobileEmailAddress).Append("\n");
            sb.Append("  MobileAccessStatus: ").Append(MobileAccessStatus).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Property names follow the DataMember attributes, and null members are left out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A non-matching type or null yields false through the typed overload.
            return this.Equals(input as MobileAccessMediaDataOutput);
        }

        /// <summary>
        /// Returns true if MobileAccessMediaDataOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of MobileAccessMediaDataOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MobileAccessMediaDataOutput input)
        {
            if (input == null)
                return false;

            // Two nulls are equal. String fields compare ordinally and case-sensitively.
            return 
                (
                    this.BadgeIdInternal == input.BadgeIdInternal ||
                    (this.BadgeIdInternal != null &&
                    this.BadgeIdInternal.Equals(input.BadgeIdInternal))
                ) && 
                (
                    this.MobileAccessNumber == input.MobileAccessNumber ||
                    (this.MobileAccessNumber != null &&
                    this.MobileAccessNumber.Equals(input.MobileAccessNumber))
                ) && 
                (
                    this.MobileEmailAddress == input.MobileEmailAddress ||
                    (this.MobileEmailAddress != null &&
                    this.MobileEmailAddress.Equals(input.MobileEmailAddress))
                ) && 
                (
                    this.MobileAccessStatus == input.MobileAccessStatus ||
                    (this.MobileAccessStatus != null &&
                    this.MobileAccessStatus.Equals(input.MobileAccessStatus))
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
                // The same 41/59 scheme as the other models: null fields add nothing, and overflow
                // wraps.
                int hashCode = 41;
                if (this.BadgeIdInternal != null)
                    hashCode = hashCode * 59 + this.BadgeIdInternal.GetHashCode();
                if (this.MobileAccessNumber != null)
                    hashCode = hashCode * 59 + this.MobileAccessNumber.GetHashCode();
                if (this.MobileEmailAddress != null)
                    hashCode = hashCode * 59 + this.MobileEmailAddress.GetHashCode();
                if (this.MobileAccessStatus != null)
                    hashCode = hashCode * 59 + this.MobileAccessStatus.GetHashCode();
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
            // Always valid; nothing is checked.
            yield break;
        }
   
    }
}

using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model {
    /// <summary>
    /// AccessRightDetail
    /// </summary>
    [DataContract]
    public class AccessRightDetail :  IEquatable<AccessRightDetail>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccessRightDetail" /> class.
        /// </summary>
        /// <param name="accessRightId">Unique ID of the access right (required) (default to &quot;AccessRight01&quot;).</param>
        /// <param name="accessRightType">Type of the access right (required) (default to (AccessRightType)0).</param>
        /// <param name="displayName">Display name (required) (default to &quot;AccessRight01&quot;).</param>
        /// <param name="comment">Comment (required) (default to &quot;Comment&quot;).</param>
        /// <param name="comment2">Comment2 (required) (default to &quot;Comment2&quot;).</param>
        /// <param name="accessDomainId">Access domain ID (required) (default to &quot;AccessDomain01&quot;).</param>
        /// <param name="accessDomainName">Access domain display name (required) (default to &quot;AccessDomain01&quot;).</param>
        /// <param name="validFrom">Validation from time.</param>
        /// <param name="validTo">Validation to time.</param>
        /// <param name="timeZoneId">Unique ID of the time zone (required) (default to &quot;Timezone01&quot;).</param>
        /// <param name="timeZoneName">Display name of the time zone (required) (default to &quot;Timezone01&quot;).</param>
        /// <param name="isOfficeModeEnabled">Is office mode enabled (required) (default to false).</param>
        public AccessRightDetail(string accessRightId = "AccessRight01", AccessRightType accessRightType = (AccessRightType)0, string displayName = "AccessRight01", string comment = "Comment", string comment2 = "Comment2", string accessDomainId = "AccessDomain01", string accessDomainName = "AccessDomain01", DateTime? validFrom = default(DateTime?), DateTime? validTo = default(DateTime?), string timeZoneId = "Timezone01", string timeZoneName = "Timezone01", bool? isOfficeModeEnabled = false)
        {
            // to ensure "accessRightId" is required (not null)
            if (accessRightId == null)
            {
                // Only an explicit null throws, because an omitted argument takes "AccessRight01".
                // An empty string is accepted.
                throw new InvalidDataException("accessRightId is a required property for AccessRightDetail and cannot be null");
            }
            else
            {
                // The id is stored as given. Its uniqueness is not checked.
                this.AccessRightId = accessRightId;
            }
            // An enum parameter cannot be null. Value 0, the parameter default, is left out of the
            // JSON because EmitDefaultValue=false.
            this.AccessRightType = accessRightType;
            // to ensure "displayName" is required (not null)
            if (displayName == null)
            {
                // DisplayName is required: null throws, while "" is accepted.
                throw new InvalidDataException("displayName is a required property for AccessRightDetail and cannot be null");
            }
            else
            {
                this.DisplayName = displayName;
            }
            // use default value if no "comment" provided
            if (comment == null)
            {
                // A null comment becomes the literal "Comment", not "". Callers checking for "no
                // comment" must compare against that text.
                this.Comment = "Comment";
            }
            else
            {
                this.Comment = comment;
            }
            // use default value if no "comment2" provided
            if (comment2 == null)
            {
                // A null value becomes the literal "Comment2", the same value as the parameter
                // default.
                this.Comment2 = "Comment2";
            }
            else
            {
                this.Comment2 = comment2;
            }
            // use default value if no "accessDomainId" provided
            if (accessDomainId == null)
            {
                // A null value falls back to "AccessDomain01". This object does not check that the
                // domain exists.
                this.AccessDomainId = "AccessDomain01";
            }
            else
            {
                this.AccessDomainId = accessDomainId;
            }
            // use default value if no "accessDomainName" provided
            if (accessDomainName == null)
            {
                // A null value falls back to "AccessDomain01". This name is not derived from
                // AccessDomainId.
                this.AccessDomainName = "AccessDomain01";
            }
            else
            {
                this.AccessDomainName = accessDomainName;
            }
            // Both bounds may stay null, and their order is not checked.
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            // use default value if no "timeZoneId" provided
            if (timeZoneId == null)
            {
                // A null value falls back to "Timezone01". TimeZoneName is not looked up from this
                // id.
                this.TimeZoneId = "Timezone01";
            }
            else
            {
                this.TimeZoneId = timeZoneId;
            }
            // use default value if no "timeZoneName" provided
            if (timeZoneName == null)
            {
                // A null value falls back to "Timezone01", independent of TimeZoneId.
                this.TimeZoneName = "Timezone01";
            }
            else
            {
                this.TimeZoneName = timeZoneName;
            }
            // use default value if no "isOfficeModeEnabled" provided
            if (isOfficeModeEnabled == null)
            {
                // A null value becomes false. With EmitDefaultValue=false, false is still written
                // because the property is bool? and its default is null.
                this.IsOfficeModeEnabled = false;
            }
            else
            {
                this.IsOfficeModeEnabled = isOfficeModeEnabled;
            }
        }
        
        /// <summary>
        /// Unique ID of the access right
        /// </summary>
        /// <value>Unique ID of the access right</value>
        [DataMember(Name="AccessRightId", EmitDefaultValue=false)]
        public string AccessRightId { get; set; }

        /// <summary>
        /// Type of the access right
        /// </summary>
        /// <value>Type of the access right</value>
        [DataMember(Name="AccessRightType", EmitDefaultValue=false)]
        public AccessRightType AccessRightType { get; set; }

        /// <summary>
        /// Display name
        /// </summary>
        /// <value>Display name</value>
        [DataMember(Name="DisplayName", EmitDefaultValue=false)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Comment
        /// </summary>
        /// <value>Comment</value>
        [DataMember(Name="Comment", EmitDefaultValue=false)]
        public string Comment { get; set; }

        /// <summary>
        /// Comment2
        /// </summary>
        /// <value>Comment2</value>
        [DataMember(Name="Comment2", EmitDefaultValue=false)]
        public string Comment2 { get; set; }

        /// <summary>
        /// Access domain ID
        /// </summary>
        /// <value>Access domain ID</value>
        [DataMember(Name="AccessDomainId", EmitDefaultValue=false)]
        public string AccessDomainId { get; set; }

        /// <summary>
        /// Access domain display name
        /// </summary>
        /// <value>Access domain display name</value>
        [DataMember(Name="AccessDomainName", EmitDefaultValue=false)]
        public string AccessDomainName { get; set; }

        /// <summary>
        /// Validation from time
        /// </summary>
        /// <value>Validation from time</value>
        [DataMember(Name="ValidFrom", EmitDefaultValue=false)]
        public DateTime? ValidFrom { get; set; }

        /// <summary>
        /// Validation to time
        /// </summary>
        /// <value>Validation to time</value>
        [DataMember(Name="ValidTo", EmitDefaultValue=false)]
        public DateTime? ValidTo { get; set; }

        /// <summary>
        /// Unique ID of the time zone
        /// </summary>
        /// <value>Unique ID of the time zone</value>
        [DataMember(Name="TimeZoneId", EmitDefaultValue=false)]
        public string TimeZoneId { get; set; }

        /// <summary>
        /// Display name of the time zone
        /// </summary>
        /// <value>Display name of the time zone</value>
        [DataMember(Name="TimeZoneName", EmitDefaultValue=false)]
        public string TimeZoneName { get; set; }

        /// <summary>
        /// Is office mode enabled
        /// </summary>
        /// <value>Is office mode enabled</value>
        [DataMember(Name="IsOfficeModeEnabled", EmitDefaultValue=false)]
        public bool? IsOfficeModeEnabled { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Nulls are appended as empty text, so null and "" look the same in this output.
            var sb = new StringBuilder();
            sb.Append("class AccessRightDetail {\n");
            sb.Append("  AccessRightId: ").Append(AccessRightId).Append("\n");
            sb.Append("  AccessRightType: ").Append(AccessRightType).Append("\n");
            sb.Append("  DisplayName: ").Append(DisplayName).Append("\n");
            sb.Append("  Comment: ").Append(Comment).Append("\n");
            sb.Append("  Comment2: ").Append(Comment2).Append("\n");
            sb.Append("  AccessDomainId: ").Append(AccessDomainId).Append("\n");
            sb.Append("  AccessDomainName: ").Append(AccessDomainName).Append("\n");
            // Dates and the bool use current-culture or framework formatting. This text is meant
            // for display only.
            sb.Append("  ValidFrom: ").Append(ValidFrom).Append("\n");
            sb.Append("  ValidTo: ").Append(ValidTo).Append("\n");
            sb.Append("  TimeZoneId: ").Append(TimeZoneId).Append("\n");
            sb.Append("  TimeZoneName: ").Append(TimeZoneName).Append("\n");
            sb.Append("  IsOfficeModeEnabled: ").Append(IsOfficeModeEnabled).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // JSON names come from DataMember.Name. Null members and an AccessRightType of 0 are
            // omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any other type, or null, gives false through the "as" cast.
            return this.Equals(input as AccessRightDetail);
        }

        /// <summary>
        /// Returns true if AccessRightDetail instances are equal
        /// </summary>
        /// <param name="input">Instance of AccessRightDetail to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccessRightDetail input)
        {
            // A null input is never equal to an instance.
            if (input == null)
                return false;

            // Every field must match, with nulls equal only to nulls. Strings are compared
            // ordinally and with case. Keep this list in step with GetHashCode.
            return 
                (
                    this.AccessRightId == input.AccessRightId ||
                    (this.AccessRightId != null &&
                    this.AccessRightId.Equals(input.AccessRightId))
                ) && 
                (
                    this.AccessRightType == input.AccessRightType ||
                    this.AccessRightType.Equals(input.AccessRightType)
                ) && 
                (
                    this.DisplayName == input.DisplayName ||
                    (this.DisplayName != null &&
                    this.DisplayName.Equals(input.DisplayName))
                ) && 
                (
                    this.Comment == input.Comment ||
                    (this.Comment != null &&
                    this.Comment.Equals(input.Comment))
                ) && 
                (
                    this.Comment2 == input.Comment2 ||
                    (this.Comment2 != null &&
                    this.Comment2.Equals(input.Comment2))
                ) && 
                (
                    this.AccessDomainId == input.AccessDomainId ||
                    (this.AccessDomainId != null &&
                    this.AccessDomainId.Equals(input.AccessDomainId))
                ) && 
                (
                    this.AccessDomainName == input.AccessDomainName ||
                    (this.AccessDomainName != null &&
                    this.AccessDomainName.Equals(input.AccessDomainName))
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
                    this.TimeZoneId == input.TimeZoneId ||
                    (this.TimeZoneId != null &&
                    this.TimeZoneId.Equals(input.TimeZoneId))
                ) && 
                (
                    this.TimeZoneName == input.TimeZoneName ||
                    (this.TimeZoneName != null &&
                    this.TimeZoneName.Equals(input.TimeZoneName))
                ) && 
                (
                    this.IsOfficeModeEnabled == input.IsOfficeModeEnabled ||
                    (this.IsOfficeModeEnabled != null &&
                    this.IsOfficeModeEnabled.Equals(input.IsOfficeModeEnabled))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The sum is allowed to wrap instead of throwing under a checked build context.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41 and each non-null field adds its hash after multiplying by 59.
                // AccessRightType is always included because it cannot be null.
                var hashCode = 41;
                if (this.AccessRightId != null)
                    hashCode = hashCode * 59 + this.AccessRightId.GetHashCode();
                // This field has no null check, since an enum field always has a value.
                hashCode = hashCode * 59 + this.AccessRightType.GetHashCode();
                if (this.DisplayName != null)
                    hashCode = hashCode * 59 + this.DisplayName.GetHashCode();
                if (this.Comment != null)
                    hashCode = hashCode * 59 + this.Comment.GetHashCode();
                if (this.Comment2 != null)
                    hashCode = hashCode * 59 + this.Comment2.GetHashCode();
                if (this.AccessDomainId != null)
                    hashCode = hashCode * 59 + this.AccessDomainId.GetHashCode();
                if (this.AccessDomainName != null)
                    hashCode = hashCode * 59 + this.AccessDomainName.GetHashCode();
                if (this.ValidFrom != null)
                    hashCode = hashCode * 59 + this.ValidFrom.GetHashCode();
                if (this.ValidTo != null)
                    hashCode = hashCode * 59 + this.ValidTo.GetHashCode();
                if (this.TimeZoneId != null)
                    hashCode = hashCode * 59 + this.TimeZoneId.GetHashCode();
                if (this.TimeZoneName != null)
                    hashCode = hashCode * 59 + this.TimeZoneName.GetHashCode();
                if (this.IsOfficeModeEnabled != null)
                    hashCode = hashCode * 59 + this.IsOfficeModeEnabled.GetHashCode();
                // Mutable properties mean this value changes after edits. Don't change an instance
                // while it is used as a hash key.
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
            // No results are returned, so this object always passes DataAnnotations validation.
            yield break;
        }
    }
}

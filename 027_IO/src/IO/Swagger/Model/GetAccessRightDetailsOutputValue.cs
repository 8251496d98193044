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
using IO.Swagger.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// GetAccessRightDetailsOutputValue
    /// </summary>
    [DataContract]
    public class GetAccessRightDetailsOutputValue :  IEquatable<GetAccessRightDetailsOutputValue>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetAccessRightDetailsOutputValue" /> class.
        /// </summary>
        /// <param name="accessRightDetail">AccessRightDetail (required).</param>
        /// <param name="childAccessRights">ChildAccessRights.</param>
        public GetAccessRightDetailsOutputValue(AccessRightDetail accessRightDetail = null, List<AccessRightDetail> childAccessRights = null)
        {
            // to ensure "AccessRightDetail" is required (not null)
            if (accessRightDetail == null)
            {
                // The detail is required and throws when null; the child list that follows may be
                // null or empty.
                throw new InvalidDataException("accessRightDetail is a required property for GetAccessRightDetailsOutputValue and cannot be null");
            }
            else
            {
                this.AccessRightDetail = accessRightDetail;
            }
            // Child rights are stored as the same list reference the caller passed, so later
            // changes to that list show up here.
            this.ChildAccessRights = childAccessRights;
        }
        
        /// <summary>
        /// Gets or Sets AccessRightDetail
        /// </summary>
        [DataMember(Name="AccessRightDetail", EmitDefaultValue=false)]
        public AccessRightDetail AccessRightDetail { get; set; }
        /// <summary>
        /// Gets or Sets ChildAccessRights
        /// </summary>
        [DataMember(Name="ChildAccessRights", EmitDefaultValue=false)]
        public List<AccessRightDetail> ChildAccessRights { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class GetAccessRightDetailsOutputValue {\n");
            sb.Append("  AccessRightDetail: ").Append(AccessRightDetail).Append("\n");
            // Append(List) writes the list's type name, not the child rights.
            sb.Append("  ChildAccessRights: ").Append(ChildAccessRights).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as GetAccessRightDetailsOutputValue);
        }

        /// <summary>
        /// Returns true if GetAccessRightDetailsOutputValue instances are equal
        /// </summary>
        /// <param name="input">Instance of GetAccessRightDetailsOutputValue to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(GetAccessRightDetailsOutputValue input)
        {
            if (input == null)
                return false;

            // The child rights must match in both order and count; a null list and an empty list
            // are not equal.
            return 
                (
                    this.AccessRightDetail == input.AccessRightDetail ||
                    (this.AccessRightDetail != null &&
                    this.AccessRightDetail.Equals(input.AccessRightDetail))
                ) && 
                (
                    this.ChildAccessRights == input.ChildAccessRights ||
                    this.ChildAccessRights != null &&
                    input.ChildAccessRights != null &&
                    this.ChildAccessRights.SequenceEqual(input.ChildAccessRights)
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
                int hashCode = 41;
                if (this.AccessRightDetail != null)
                    hashCode = hashCode * 59 + this.AccessRightDetail.GetHashCode();
                // Each child right is hashed in order, so equal instances holding separate but
                // equal lists get the same hash code.
                if (this.ChildAccessRights != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.ChildAccessRights);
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

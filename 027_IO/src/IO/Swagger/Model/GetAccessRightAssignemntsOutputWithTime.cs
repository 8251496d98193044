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
    /// GetAccessRightAssignemntsOutputWithTime
    /// </summary>
    [DataContract]
    public class GetAccessRightAssignemntsOutputWithTime :  IEquatable<GetAccessRightAssignemntsOutputWithTime>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetAccessRightAssignemntsOutputWithTime" /> class.
        /// </summary>
        /// <param name="odataCount">OdataCount.</param>
        /// <param name="value">Value (required).</param>
        public GetAccessRightAssignemntsOutputWithTime(int? odataCount = 1, List<GetAccessRightAssignemntsOutput> value = null)
        {
            // to ensure "Value" is required (not null)
            if (value == null)
            {
                // Unlike the assignment fields, a missing list is rejected rather than given a
                // placeholder; an empty list is accepted.
                throw new InvalidDataException("value is a required property for GetAccessRightAssignemntsOutputWithTime and cannot be null");
            }
            else
            {
                this.Value = value;
            }
            // to ensure "OdataCount" is required (not null)
            if (odataCount == null)
            {
                // A null count becomes 1, so the count does not have to match Value.Count, for
                // example 1 with an empty list.
                this.OdataCount = 1;
            }
            else
            {
                this.OdataCount = odataCount;
            }
        }
        
        /// <summary>
        /// Gets or Sets OdataCount
        /// </summary>
        [DataMember(Name="@odata.count", EmitDefaultValue=false)]
        public int? OdataCount { get; set; }
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="value", EmitDefaultValue=false)]
        public List<GetAccessRightAssignemntsOutput> Value { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class GetAccessRightAssignemntsOutputWithTime {\n");
            sb.Append("  OdataCount: ").Append(OdataCount).Append("\n");
            // Append(List) writes the list's type name, not its items, so this line does not show
            // the assignments.
            sb.Append("  Value: ").Append(Value).Append("\n");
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
            return this.Equals(input as GetAccessRightAssignemntsOutputWithTime);
        }

        /// <summary>
        /// Returns true if GetAccessRightAssignemntsOutputWithTime instances are equal
        /// </summary>
        /// <param name="input">Instance of GetAccessRightAssignemntsOutputWithTime to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(GetAccessRightAssignemntsOutputWithTime input)
        {
            if (input == null)
                return false;

            // Lists are compared item by item in order through SequenceEqual, so the same
            // assignments in a different order are unequal.
            return 
                (
                    this.OdataCount == input.OdataCount ||
                    (this.OdataCount != null &&
                    this.OdataCount.Equals(input.OdataCount))
                ) && 
                (
                    this.Value == input.Value ||
                    this.Value != null &&
                    input.Value != null &&
                    this.Value.SequenceEqual(input.Value)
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
                if (this.OdataCount != null)
                    hashCode = hashCode * 59 + this.OdataCount.GetHashCode();
                // This hashes the list's items in order, so two instances that Equals reports as
                // equal give the same hash code.
                if (this.Value != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Value);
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

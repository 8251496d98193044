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

namespace IO.Swagger.Model
{ 
  /// <summary>
  /// UnassignTransitionalBadgeInput
  /// </summary>
  [DataContract]
  public class UnassignTransitionalBadgeInput : IEquatable<UnassignTransitionalBadgeInput>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UnassignTransitionalBadgeInput" /> class.
    /// </summary>
    public UnassignTransitionalBadgeInput(string badgeName = "ApiTransitionalCard1")
    {
      // to ensure "badgeName" is required (not null)
      if (badgeName == null)
      {
        // Only null is rejected. Omitting the argument sends the default badge name.
        throw new InvalidDataException("badgeName is a required property for UnassignTransitionalBadgeInput and cannot be null");
      }
      else
      {
        // The name is stored verbatim, with no trimming, so spacing differences make different
        // names.
        this.BadgeName = badgeName;
      }
    }
    
    /// <summary>
    /// Gets or Sets BadgeName
    /// </summary>
    [DataMember(Name="BadgeName", EmitDefaultValue=false)]
    public string BadgeName { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class UnassignTransitionalBadgeInput {\n");
      // A name cleared later prints as an empty value.
      sb.Append("  BadgeName: ").Append(BadgeName).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }
  
    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // The name is written as "BadgeName". A null name drops the member from the JSON.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
      return this.Equals(input as UnassignTransitionalBadgeInput);
    }

    /// <summary>
    /// Returns true if UnassignTransitionalBadgeInput instances are equal
    /// </summary>
    /// <param name="input">Instance of UnassignTransitionalBadgeInput to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(UnassignTransitionalBadgeInput input)
    {
      if (input == null)
        return false;

      // Names are compared ordinally and case-sensitively.
      return 
          (
              this.BadgeName == input.BadgeName ||
              (this.BadgeName != null &&
              this.BadgeName.Equals(input.BadgeName))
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
        // 41 for a null name, otherwise 41*59 plus the string hash.
        int hashCode = 41;
        if (this.BadgeName != null)
          hashCode = hashCode * 59 + this.BadgeName.GetHashCode();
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
      // No rule on name length or characters is enforced.
      yield break;
    }
  }
}

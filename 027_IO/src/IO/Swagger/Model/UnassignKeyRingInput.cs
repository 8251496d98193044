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
  /// UnassignKeyRingInput
  /// </summary>
  [DataContract]
  public class UnassignKeyRingInput : IEquatable<UnassignKeyRingInput>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UnassignKeyRingInput" /> class.
    /// </summary>
    public UnassignKeyRingInput(string keyRingId = "KeyRingId01")
    {
      // to ensure "keyRingId" is required (not null)
      if (keyRingId == null)
      {
        // Only null is rejected. An empty or whitespace id is stored as is. Omitting the argument
        // uses the default id instead of throwing.
        throw new InvalidDataException("keyRingId is a required property for UnassignKeyRingInput and cannot be null");
      }
      else
      {
        // There is no trimming or case folding, so ids differing only in case stay distinct.
        this.KeyRingId = keyRingId;
      }
    }
    
    /// <summary>
    /// Gets or Sets KeyRingId
    /// </summary>
    [DataMember(Name="KeyRingId", EmitDefaultValue=false)]
    public string KeyRingId { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class UnassignKeyRingInput {\n");
      // A null id, set after construction, prints as an empty value here.
      sb.Append("  KeyRingId: ").Append(KeyRingId).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }
  
    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // The id is written under "KeyRingId". A null id is left out of the JSON entirely.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
      return this.Equals(input as UnassignKeyRingInput);
    }

    /// <summary>
    /// Returns true if UnassignKeyRingInput instances are equal
    /// </summary>
    /// <param name="input">Instance of UnassignKeyRingInput to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(UnassignKeyRingInput input)
    {
      if (input == null)
        return false;

      // The comparison is ordinal and case sensitive. "A" and "a" are not equal.
      return 
          (
              this.KeyRingId == input.KeyRingId ||
              (this.KeyRingId != null &&
              this.KeyRingId.Equals(input.KeyRingId))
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
        // 41 when the id is null, otherwise 41*59 plus the string hash.
        int hashCode = 41;
        if (this.KeyRingId != null)
          hashCode = hashCode * 59 + this.KeyRingId.GetHashCode();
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
      // No length or format rule is checked for the id.
      yield break;
    }
  }
}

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
  /// UnassignKeyRingOutputWithTime
  /// </summary>
  [DataContract]
  public class UnassignKeyRingOutputWithTime : IEquatable<UnassignKeyRingOutputWithTime>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UnassignKeyRingOutputWithTime" /> class.
    /// </summary>
    public UnassignKeyRingOutputWithTime(UnassignKeyRingOutput value = default(UnassignKeyRingOutput), int? timeElapsed = default(int?))
    {
      // to ensure "value" is required (not null)
      if (value == null)
      {
        // A key ring reply must wrap a result. The null default means leaving the argument out
        // throws.
        throw new InvalidDataException("value is a required property for UnassignKeyRingOutputWithTime and cannot be null");
      }
      else
      {
        // The wrapped result is shared by reference with the caller.
        this.Value = value;
      }
      // to ensure "timeElapsed" is required (not null)
      if (timeElapsed == null)
      {
        // The elapsed time is required. Any integer, including zero or a negative number, is
        // accepted.
        throw new InvalidDataException("timeElapsed is a required property for UnassignKeyRingOutputWithTime and cannot be null");
      }
      else
      {
        this.TimeElapsed = timeElapsed;
      }
    }
    
    /// <summary>
    /// Gets or Sets Value
    /// </summary>
    [DataMember(Name="Value", EmitDefaultValue=false)]
    public UnassignKeyRingOutput Value { get; set; }

    /// <summary>
    /// Gets or Sets TimeElapsed
    /// </summary>
    [DataMember(Name="TimeElapsed", EmitDefaultValue=false)]
    public int? TimeElapsed { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class UnassignKeyRingOutputWithTime {\n");
      // The nested result inserts its own multi-line block here.
      sb.Append("  Value: ").Append(Value).Append("\n");
      sb.Append("  TimeElapsed: ").Append(TimeElapsed).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }
  
    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Nested members follow the same rule: nulls are left out of the JSON.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
      return this.Equals(input as UnassignKeyRingOutputWithTime);
    }

    /// <summary>
    /// Returns true if UnassignKeyRingOutputWithTime instances are equal
    /// </summary>
    /// <param name="input">Instance of UnassignKeyRingOutputWithTime to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(UnassignKeyRingOutputWithTime input)
    {
      if (input == null)
        return false;

      // Equality delegates to the ring result, so list order matters there.
      return 
          (
              this.Value == input.Value ||
              (this.Value != null &&
              this.Value.Equals(input.Value))
          ) && 
          (
              this.TimeElapsed == input.TimeElapsed ||
              (this.TimeElapsed != null &&
              this.TimeElapsed.Equals(input.TimeElapsed))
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
        // 41, then times 59 plus each non-null part, in the order Value then TimeElapsed.
        int hashCode = 41;
        if (this.Value != null)
          hashCode = hashCode * 59 + this.Value.GetHashCode();
        if (this.TimeElapsed != null)
          hashCode = hashCode * 59 + this.TimeElapsed.GetHashCode();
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
      // Nothing is validated here beyond the constructor null checks.
      yield break;
    }
  }
}

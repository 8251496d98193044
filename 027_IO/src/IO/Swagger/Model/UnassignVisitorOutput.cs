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
  /// UnassignVisitorOutput
  /// </summary>
  [DataContract]
  public class UnassignVisitorOutput : IEquatable<UnassignVisitorOutput>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UnassignVisitorOutput" /> class.
    /// </summary>
    public UnassignVisitorOutput(UnassignVisitorOutputValue value = default(UnassignVisitorOutputValue), int? timeElapsed = default(int?))
    {
      // to ensure "value" is required (not null)
      if (value == null)
      {
        // Unlike the other wrappers, this one is itself the visitor output and holds the value
        // type. The null default means omission throws.
        throw new InvalidDataException("value is a required property for UnassignVisitorOutput and cannot be null");
      }
      else
      {
        // The wrapped value is kept by reference.
        this.Value = value;
      }
      // to ensure "timeElapsed" is required (not null)
      if (timeElapsed == null)
      {
        // The time is required. Any non-null integer is stored.
        throw new InvalidDataException("timeElapsed is a required property for UnassignVisitorOutput and cannot be null");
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
    public UnassignVisitorOutputValue Value { get; set; }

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
      sb.Append("class UnassignVisitorOutput {\n");
      // The value prints through its own ToString.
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
      // Null members are dropped from the JSON by EmitDefaultValue=false.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
      return this.Equals(input as UnassignVisitorOutput);
    }

    /// <summary>
    /// Returns true if UnassignVisitorOutput instances are equal
    /// </summary>
    /// <param name="input">Instance of UnassignVisitorOutput to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(UnassignVisitorOutput input)
    {
      if (input == null)
        return false;

      // Both the value and the time must match. The value compares its list in order.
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
        // 41, then times 59 plus each non-null part.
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
      // No further checks are made.
      yield break;
    }
  }
}

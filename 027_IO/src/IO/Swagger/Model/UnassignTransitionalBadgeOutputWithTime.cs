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
  /// UnassignTransitionalBadgeOutputWithTime
  /// </summary>
  [DataContract]
  public class UnassignTransitionalBadgeOutputWithTime : IEquatable<UnassignTransitionalBadgeOutputWithTime>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UnassignTransitionalBadgeOutputWithTime" /> class.
    /// </summary>
    public UnassignTransitionalBadgeOutputWithTime(UnassignTransitionalBadgeOutput value = default(UnassignTransitionalBadgeOutput), int? timeElapsed = default(int?))
    {
      // to ensure "value" is required (not null)
      if (value == null)
      {
        // A badge reply must wrap a result. The null default means omission throws.
        throw new InvalidDataException("value is a required property for UnassignTransitionalBadgeOutputWithTime and cannot be null");
      }
      else
      {
        // The reference is shared with the caller.
        this.Value = value;
      }
      // to ensure "timeElapsed" is required (not null)
      if (timeElapsed == null)
      {
        // The time is required. Zero is accepted, and only null is refused.
        throw new InvalidDataException("timeElapsed is a required property for UnassignTransitionalBadgeOutputWithTime and cannot be null");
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
    public UnassignTransitionalBadgeOutput Value { get; set; }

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
      sb.Append("class UnassignTransitionalBadgeOutputWithTime {\n");
      // The nested block is produced by the result's own ToString.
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
      // Properties set to null after construction are left out of the JSON.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
      return this.Equals(input as UnassignTransitionalBadgeOutputWithTime);
    }

    /// <summary>
    /// Returns true if UnassignTransitionalBadgeOutputWithTime instances are equal
    /// </summary>
    /// <param name="input">Instance of UnassignTransitionalBadgeOutputWithTime to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(UnassignTransitionalBadgeOutputWithTime input)
    {
      if (input == null)
        return false;

      // Equality defers to the nested result's Equals for Value.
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
        // The parts are Value, then TimeElapsed, combined as hash*59 plus the part.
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
      // Validation never yields a result.
      yield break;
    }
  }
}

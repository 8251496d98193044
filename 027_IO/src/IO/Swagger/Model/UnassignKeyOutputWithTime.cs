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
  /// UnassignKeyOutputWithTime
  /// </summary>
  [DataContract]
  public class UnassignKeyOutputWithTime : IEquatable<UnassignKeyOutputWithTime>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UnassignKeyOutputWithTime" /> class.
    /// </summary>
    public UnassignKeyOutputWithTime(UnassignKeyOutput value = default(UnassignKeyOutput), int? timeElapsed = default(int?))
    {
      // to ensure "value" is required (not null)
      if (value == null)
      {
        // The wrapper always needs a result. The default argument is null, so omitting it throws.
        throw new InvalidDataException("value is a required property for UnassignKeyOutputWithTime and cannot be null");
      }
      else
      {
        // The reference is kept, so changes to the wrapped result are seen through this instance.
        this.Value = value;
      }
      // to ensure "timeElapsed" is required (not null)
      if (timeElapsed == null)
      {
        // The elapsed time is required as well. Leaving the argument out throws, but zero is
        // accepted.
        throw new InvalidDataException("timeElapsed is a required property for UnassignKeyOutputWithTime and cannot be null");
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
    public UnassignKeyOutput Value { get; set; }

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
      sb.Append("class UnassignKeyOutputWithTime {\n");
      // The nested result prints through its own ToString, giving an indented block inside this
      // one.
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
      // A null Value or TimeElapsed set after construction is left out of the JSON because
      // EmitDefaultValue is false.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
      return this.Equals(input as UnassignKeyOutputWithTime);
    }

    /// <summary>
    /// Returns true if UnassignKeyOutputWithTime instances are equal
    /// </summary>
    /// <param name="input">Instance of UnassignKeyOutputWithTime to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(UnassignKeyOutputWithTime input)
    {
      if (input == null)
        return false;

      // Value is compared with its own Equals, so nested lists are compared item by item in order.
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
        // The result is 41, then times 59 plus the Value hash, then times 59 plus the TimeElapsed
        // hash. A null member skips its step.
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
      // Validation adds nothing, so constructor checks are the only enforcement.
      yield break;
    }
  }
}

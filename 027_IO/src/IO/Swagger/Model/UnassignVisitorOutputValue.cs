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
  /// UnassignVisitorOutputValue
  /// </summary>
  [DataContract]
  public class UnassignVisitorOutputValue : IEquatable<UnassignVisitorOutputValue>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UnassignVisitorOutputValue" /> class.
    /// </summary>
    public UnassignVisitorOutputValue(List<long?> fkCardLogs = null)
    {
      // to ensure "fkCardLogs" is required (not null)
      if (fkCardLogs == null)
      {
        // The list is required, and omitting it throws because the default is null. An empty list
        // is accepted. These ids are long, unlike the int ids in the other replies.
        throw new InvalidDataException("fkCardLogs is a required property for UnassignVisitorOutputValue and cannot be null");
      }
      else
      {
        // The caller's list is kept without copying.
        this.FkCardLogs = fkCardLogs;
      }
    }
    
    /// <summary>
    /// Gets or Sets FkCardLogs
    /// </summary>
    [DataMember(Name="FkCardLogs", EmitDefaultValue=false)]
    public List<long?> FkCardLogs { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class UnassignVisitorOutputValue {\n");
      // The items do not appear, only the list's type text.
      sb.Append("  FkCardLogs: ").Append(FkCardLogs).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }
  
    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // A null list is left out of the JSON. An empty one is written as [].
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
      return this.Equals(input as UnassignVisitorOutputValue);
    }

    /// <summary>
    /// Returns true if UnassignVisitorOutputValue instances are equal
    /// </summary>
    /// <param name="input">Instance of UnassignVisitorOutputValue to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(UnassignVisitorOutputValue input)
    {
      if (input == null)
        return false;

      // The lists must hold the same ids in the same order. Null matches only null.
      return 
          (
              this.FkCardLogs == input.FkCardLogs ||
              this.FkCardLogs != null &&
              input.FkCardLogs != null &&
              this.FkCardLogs.SequenceEqual(input.FkCardLogs)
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
        // 41 for a null list, otherwise 41*59 plus a hash of its items.
        int hashCode = 41;
        if (this.FkCardLogs != null)
          hashCode = hashCode * 59 + ListHash.Of(this.FkCardLogs);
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
      // There are no checks on the list contents.
      yield break;
    }
  }
}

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
  /// UnassignTransitionalBadgeOutput
  /// </summary>
  [DataContract]
  public class UnassignTransitionalBadgeOutput : IEquatable<UnassignTransitionalBadgeOutput>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UnassignTransitionalBadgeOutput" /> class.
    /// </summary>
    public UnassignTransitionalBadgeOutput(bool? isCardlinkUpdateRequired = false, List<int?> accessDomainIds = null, int? fkCardLog = default(int?))
    {
      // to ensure "isCardlinkUpdateRequired" is required (not null)
      if (isCardlinkUpdateRequired == null)
      {
        // An explicit null is refused. When the argument is omitted, the flag is false.
        throw new InvalidDataException("isCardlinkUpdateRequired is a required property for UnassignTransitionalBadgeOutput and cannot be null");
      }
      else
      {
        // Kept as bool? so that a later null can be assigned through the setter.
        this.IsCardlinkUpdateRequired = isCardlinkUpdateRequired;
      }
      // to ensure "accessDomainIds" is required (not null)
      if (accessDomainIds == null)
      {
        // The default for this argument is null, so it must be supplied. An empty list passes.
        throw new InvalidDataException("accessDomainIds is a required property for UnassignTransitionalBadgeOutput and cannot be null");
      }
      else
      {
        // The caller's list instance is stored, not a copy.
        this.AccessDomainIds = accessDomainIds;
      }
      // A single optional log id for the badge. It may remain null.
      this.FkCardLog = fkCardLog;
    }
    
    /// <summary>
    /// Gets or Sets IsCardlinkUpdateRequired
    /// </summary>
    [DataMember(Name="IsCardlinkUpdateRequired", EmitDefaultValue=false)]
    public bool? IsCardlinkUpdateRequired { get; set; }

    /// <summary>
    /// Gets or Sets AccessDomainIds
    /// </summary>
    [DataMember(Name="AccessDomainIds", EmitDefaultValue=false)]
    public List<int?> AccessDomainIds { get; set; }

    /// <summary>
    /// Gets or Sets FkCardLog
    /// </summary>
    [DataMember(Name="FkCardLog", EmitDefaultValue=false)]
    public int? FkCardLog { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class UnassignTransitionalBadgeOutput {\n");
      sb.Append("  IsCardlinkUpdateRequired: ").Append(IsCardlinkUpdateRequired).Append("\n");
      // The list prints as its type text, not its items.
      sb.Append("  AccessDomainIds: ").Append(AccessDomainIds).Append("\n");
      sb.Append("  FkCardLog: ").Append(FkCardLog).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }
  
    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Null members are left out of the JSON. A false flag is still written.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
      return this.Equals(input as UnassignTransitionalBadgeOutput);
    }

    /// <summary>
    /// Returns true if UnassignTransitionalBadgeOutput instances are equal
    /// </summary>
    /// <param name="input">Instance of UnassignTransitionalBadgeOutput to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(UnassignTransitionalBadgeOutput input)
    {
      if (input == null)
        return false;

      // All three members must match. The area lists are compared in order.
      return 
          (
              this.IsCardlinkUpdateRequired == input.IsCardlinkUpdateRequired ||
              (this.IsCardlinkUpdateRequired != null &&
              this.IsCardlinkUpdateRequired.Equals(input.IsCardlinkUpdateRequired))
          ) && 
          (
              this.AccessDomainIds == input.AccessDomainIds ||
              this.AccessDomainIds != null &&
              input.AccessDomainIds != null &&
              this.AccessDomainIds.SequenceEqual(input.AccessDomainIds)
          ) && 
          (
              this.FkCardLog == input.FkCardLog ||
              (this.FkCardLog != null &&
              this.FkCardLog.Equals(input.FkCardLog))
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
        // Hashing starts at 41, then each non-null member does hash*59 plus its own hash.
        int hashCode = 41;
        if (this.IsCardlinkUpdateRequired != null)
          hashCode = hashCode * 59 + this.IsCardlinkUpdateRequired.GetHashCode();
        if (this.AccessDomainIds != null)
          hashCode = hashCode * 59 + ListHash.Of(this.AccessDomainIds);
        if (this.FkCardLog != null)
          hashCode = hashCode * 59 + this.FkCardLog.GetHashCode();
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
      // There are no extra rules, so validation always passes.
      yield break;
    }
  }
}

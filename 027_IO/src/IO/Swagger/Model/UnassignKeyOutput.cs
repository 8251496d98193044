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
  /// UnassignKeyOutput
  /// </summary>
  [DataContract]
  public class UnassignKeyOutput : IEquatable<UnassignKeyOutput>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UnassignKeyOutput" /> class.
    /// </summary>
    public UnassignKeyOutput(bool? isCardlinkUpdateRequired = false, List<int?> accessDomainIds = null, int? fkCardLog = default(int?))
    {
      // to ensure "isCardlinkUpdateRequired" is required (not null)
      if (isCardlinkUpdateRequired == null)
      {
        // Throwing here means a payload carrying an explicit null for this flag cannot become an
        // instance. Omitting the argument falls back to false, so only an explicit null fails.
        throw new InvalidDataException("isCardlinkUpdateRequired is a required property for UnassignKeyOutput and cannot be null");
      }
      else
      {
        // Stored as given. It stays nullable because the setter is public and can later clear it.
        this.IsCardlinkUpdateRequired = isCardlinkUpdateRequired;
      }
      // to ensure "accessDomainIds" is required (not null)
      if (accessDomainIds == null)
      {
        // The default for this argument is null, so a caller that leaves it out always reaches
        // this throw. An empty list passes.
        throw new InvalidDataException("accessDomainIds is a required property for UnassignKeyOutput and cannot be null");
      }
      else
      {
        // The caller's list is kept, not copied. Later changes to that list show up in this
        // instance.
        this.AccessDomainIds = accessDomainIds;
      }
      // This value is optional and may stay null, unlike the two values checked above.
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
      // This is a readable dump for logs. The list line prints whatever the list's own ToString
      // returns, not its items.
      var sb = new StringBuilder();
      sb.Append("class UnassignKeyOutput {\n");
      sb.Append("  IsCardlinkUpdateRequired: ").Append(IsCardlinkUpdateRequired).Append("\n");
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
      // Json.NET uses the DataMember names. With EmitDefaultValue=false, null members are left
      // out, but a false flag is still written because the default of bool? is null.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
      // A null or an object of another type falls through as null and yields false.
      return this.Equals(input as UnassignKeyOutput);
    }

    /// <summary>
    /// Returns true if UnassignKeyOutput instances are equal
    /// </summary>
    /// <param name="input">Instance of UnassignKeyOutput to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(UnassignKeyOutput input)
    {
      // Nothing equals null, which keeps Equals(null) from throwing.
      if (input == null)
        return false;

      // Every member must match. Nullable == treats two nulls as equal. Lists match by item order,
      // so [1,2] and [2,1] differ; two null lists match, and null never matches an empty list.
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
      // Each step is hash*59 + part. For example, with one part whose hash is 7, the result is
      // 41*59+7 = 2426. Larger values wrap instead of throwing.
      unchecked // Overflow is fine, just wrap
      {
        int hashCode = 41;
        // A null member is skipped, so it adds nothing to the hash.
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
      // No rules beyond the constructor checks, so validation never reports an error.
      yield break;
    }
  }
}

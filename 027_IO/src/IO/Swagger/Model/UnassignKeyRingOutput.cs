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
  /// UnassignKeyRingOutput
  /// </summary>
  [DataContract]
  public class UnassignKeyRingOutput : IEquatable<UnassignKeyRingOutput>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UnassignKeyRingOutput" /> class.
    /// </summary>
    public UnassignKeyRingOutput(bool? isCardlinkUpdateRequired = false, List<int?> accessDomainIds = null, List<int?> fkCardLogs = null)
    {
      // to ensure "isCardlinkUpdateRequired" is required (not null)
      if (isCardlinkUpdateRequired == null)
      {
        // Rejects an explicit null. When the argument is omitted, the flag defaults to false.
        throw new InvalidDataException("isCardlinkUpdateRequired is a required property for UnassignKeyRingOutput and cannot be null");
      }
      else
      {
        this.IsCardlinkUpdateRequired = isCardlinkUpdateRequired;
      }
      // to ensure "accessDomainIds" is required (not null)
      if (accessDomainIds == null)
      {
        // The default for this argument is null, so it must always be passed. An empty list is
        // accepted.
        throw new InvalidDataException("accessDomainIds is a required property for UnassignKeyRingOutput and cannot be null");
      }
      else
      {
        this.AccessDomainIds = accessDomainIds;
      }
      // The log id list may stay null. Unlike the key output, this one holds several ids, one list
      // per ring.
      this.FkCardLogs = fkCardLogs;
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
    /// Gets or Sets FkCardLogs
    /// </summary>
    [DataMember(Name="FkCardLogs", EmitDefaultValue=false)]
    public List<int?> FkCardLogs { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class UnassignKeyRingOutput {\n");
      // Lists print through List.ToString, so their items do not appear in this text.
      sb.Append("  IsCardlinkUpdateRequired: ").Append(IsCardlinkUpdateRequired).Append("\n");
      sb.Append("  AccessDomainIds: ").Append(AccessDomainIds).Append("\n");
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
      // Null lists are left out of the JSON. Empty lists are written as [].
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
      return this.Equals(input as UnassignKeyRingOutput);
    }

    /// <summary>
    /// Returns true if UnassignKeyRingOutput instances are equal
    /// </summary>
    /// <param name="input">Instance of UnassignKeyRingOutput to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(UnassignKeyRingOutput input)
    {
      if (input == null)
        return false;

      // Both lists are compared in order. A null FkCardLogs equals only another null, never an
      // empty list.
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
        // Parts are added in member order with factor 59. Null members are skipped.
        int hashCode = 41;
        if (this.IsCardlinkUpdateRequired != null)
          hashCode = hashCode * 59 + this.IsCardlinkUpdateRequired.GetHashCode();
        if (this.AccessDomainIds != null)
          hashCode = hashCode * 59 + ListHash.Of(this.AccessDomainIds);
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
      // There are no checks on list contents, such as null items or duplicates.
      yield break;
    }
  }
}

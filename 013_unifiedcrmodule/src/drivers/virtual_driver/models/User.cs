/*
 * Holds one person's identity-document record for the virtual driver, mapped to camelCase JSON
 * names through System.Text.Json attributes.
 */
namespace unifiedcr.module.drivers.virtual_driver.models;

/// <summary>
/// The attribute strings, not the C# parameter names, fix the JSON keys, so renaming a parameter
/// leaves the wire format unchanged. Both thumbprint keys are spelled "Thumprint", and incoming
/// JSON must use that spelling. Gender must arrive as a JSON boolean and the two dates as date
/// strings.
/// </summary>
public record User([property: System.Text.Json.Serialization.JsonPropertyName("name")]
                   string Name,
                   [property: System.Text.Json.Serialization.JsonPropertyName("gender")]
                   bool Gender,
                   [property: System.Text.Json.Serialization.JsonPropertyName("idNum")]
                   string IdNum,
                   [property: System.Text.Json.Serialization.JsonPropertyName("citizenship")]
                   string Citizenship,
                   [property: System.Text.Json.Serialization.JsonPropertyName("race")]
                   string Race,
                   [property: System.Text.Json.Serialization.JsonPropertyName("religion")]
                   string Religion,
                   [property: System.Text.Json.Serialization.JsonPropertyName("issuedDate")]
                   DateTime IssuedDate,
                   [property: System.Text.Json.Serialization.JsonPropertyName("birthDate")]
                   DateTime BirthDate,
                   [property: System.Text.Json.Serialization.JsonPropertyName("visitBirthplace")]
                   string VisitBirthplace,
                   [property: System.Text.Json.Serialization.JsonPropertyName("address")]
                   string Address,
                   [property: System.Text.Json.Serialization.JsonPropertyName("photo")]
                   string Photo,
                   [property: System.Text.Json.Serialization.JsonPropertyName("rightThumprint")]
                   string RightThumprint,
                   [property: System.Text.Json.Serialization.JsonPropertyName("leftThumprint")]
                   string LeftThumprint);

/*
 * Stored row for one configuration, keyed by Id, with action and properties held as JSON text.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace unifiedcr.module.configuration.repository.model;

public class ConfigurationModel
{
    public required string Id { get; set; }

    public string? Driver { get; set; }

    public string? ActionId { get; set; }

    public bool AutoRead { get; set; }

    public string? ActionConfig { get; set; }

    public string? Properties { get; set; }

}

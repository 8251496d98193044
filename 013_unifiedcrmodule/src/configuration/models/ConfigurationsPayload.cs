/*
 * Record types that carry one driver configuration (an optional auto-read flag and reaction) and a
 * wrapper holding an array of them.
 */
using dralaria.primitives.dto.meta;

namespace unifiedcr.module.configuration.models
{

    public record struct ConfigurationPayload(
        string Driver,
        string ActionId,
        Param? AutoRead,
        Reaction? Action,
        Param[] Properties);

    public record ConfigurationsPayload(
        ConfigurationPayload[] Configurations);

}

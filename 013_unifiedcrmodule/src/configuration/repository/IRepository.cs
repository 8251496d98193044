/*
 * Contract for saving, updating and reading driver configurations by id; both read methods also
 * take a language code.
 */
using System.Threading;
using System.Threading.Tasks;

using unifiedcr.module.configuration.models;

namespace unifiedcr.module.configuration.repository;

public interface IRepository
{
    /// <summary>
    /// Takes the whole payload for one id, while UpdateConfiguration takes the same payload shape
    /// for an existing id.
    /// </summary>
    ValueTask SetConfiguration(string id, ConfigurationPayload saveReader, CancellationToken token);

    ValueTask UpdateConfiguration(string id, ConfigurationPayload saveReader, CancellationToken token);

    ValueTask<ConfigurationPayload> GetConfiguration(string id, string lang, CancellationToken token);

    ValueTask<ConfigurationsPayload> GetConfigurations(string lang, CancellationToken token);
}

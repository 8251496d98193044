/*
 * Stores driver configurations through the configuration context, keeping action and properties as
 * JSON text and rebuilding payloads from them on read. Reads deserialize the JSON into a Reaction
 * and a Param array and add a localized auto_read flag parameter. SetConfiguration replaces a
 * whole row, while UpdateConfiguration overwrites only the fields a request supplies. Each write
 * ends with one SaveChangesAsync, so a call's changes are committed together.
 */
using dralaria.primitives.dto.meta;

using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

using unifiedcr.module.configuration.models;
using unifiedcr.module.configuration.repository.model;

namespace unifiedcr.module.configuration.repository;

public class Repository : IRepository
{
    private readonly ILogger _logger;
    private readonly ConfigurationContext _context;

    public Repository(ILogger<Repository> logger, ConfigurationContext context)
    {
        _logger = logger;
        _context = context;
    }

    /// <summary>
    /// Built anew on each call, with the requested culture first and English as a second culture;
    /// GetCultureInfo throws for a culture name it does not know.
    /// </summary>
    IStringLocalizer getLocalizer(string lang)
        => new ResourceStringLocalizer("unifiedcr", CultureInfo.GetCultureInfo(lang), CultureInfo.GetCultureInfo("en"));

    /// <summary>
    /// Loads by primary key and throws a plain Exception, never returns null, when the row or a
    /// required column is missing.
    /// </summary>
    public async ValueTask<ConfigurationPayload> GetConfiguration(string id, string lang, CancellationToken token)
    {
        _logger.LogInformation("Get configuration");

        var loc = getLocalizer(lang);
        var configuration = await _context.Configurations.FindAsync(new object[] { id }, token);

        // SetConfiguration serializes a null Action as the text null, so such a row counts as
        // having no action.
        if (configuration == null || configuration.ActionConfig is null or "null")
            throw new Exception($"Not found, action configuration is null");

        var action = JsonSerializer.Deserialize<Reaction>(configuration.ActionConfig);

        if (configuration.Properties == null)
            throw new Exception($"Not found, properties is null");

        if (configuration.Driver == null)
            throw new Exception($"Not found, properties is null");

        if (configuration.Properties == null)
            throw new Exception($"Not found, properties is null");

        // Stored JSON null deserializes to a null array, which the payload below turns into an
        // empty array.
        var properties = JsonSerializer.Deserialize<Param[]>(configuration.Properties);

        return new ConfigurationPayload
        {
            Action = action,
            Driver = configuration.Driver,
            Properties = properties ?? Array.Empty<Param>(),
            ActionId = action!.Id,
            AutoRead = new Param
            {
                Id = "auto_read",
                Name = loc["auto_read"],
                Value = configuration.AutoRead,
                Type = "bool"
            }
        };
    }

    /// <summary>
    /// Writes the whole payload as one row, inserting or replacing by id; fields absent from the
    /// payload are stored as null or as JSON null.
    /// </summary>
    public async ValueTask SetConfiguration(string id, ConfigurationPayload payload, CancellationToken token)
    {
        _logger.LogInformation("Get configuration");

        var setup = new ConfigurationModel
        {
            Id = id,
            ActionConfig = JsonSerializer.Serialize(payload.Action),
            Properties = JsonSerializer.Serialize(payload.Properties),
            ActionId = payload.ActionId,
            AutoRead =
                payload.AutoRead is { } _value &&
                _value.Value is JsonElement jelem
                        ? jelem.GetBoolean()
                        : false,
            Driver = payload.Driver
        };
        
        // The existence check is its own query; Update marks every column modified, so the stored
        // row takes all of its values from setup.
        if(_context.Configurations.Any(x => x.Id == id))
            _context.Configurations.Update(setup);
        else
            await _context.Configurations.AddAsync(setup, token);

        await _context.SaveChangesAsync(token);
    }

    /// <summary>
    /// Changes only AutoRead on the tracked row; an unknown id throws before anything is saved.
    /// </summary>
    public async ValueTask EnableAutoRead(string id, CancellationToken token)
    {
        var configuration = await _context.Configurations.FindAsync(new object[] { id }, token);

        if (configuration == null)
            throw new Exception($"Configuration is empty");

        configuration.AutoRead = true;
        await _context.SaveChangesAsync(token);
    }

    /// <summary>
    /// Same steps as EnableAutoRead, storing false.
    /// </summary>
    public async ValueTask DisableAutoRead(string id, CancellationToken token)
    {
        var configuration = await _context.Configurations.FindAsync(new object[] { id }, token);

        if (configuration == null)
            throw new Exception($"Configuration is empty");

        configuration.AutoRead = false;
        await _context.SaveChangesAsync(token);
    }

    /// <summary>
    /// Partial update: the row must already exist, and each field left null in the request keeps
    /// its stored value.
    /// </summary>
    public async ValueTask UpdateConfiguration(string id, ConfigurationPayload configurationRequest, CancellationToken token)
    {
        var configuration = await _context.Configurations.FindAsync(new object[] { id }, token);

        if (configuration == null)
            throw new Exception($"Configuration is empty");

        if(configurationRequest.ActionId is {})
            configuration.ActionId = configurationRequest.ActionId;


        // A boxed bool or a JSON true/false, as produced by JSON binding, is applied; any other
        // value leaves AutoRead unchanged.
        if (configurationRequest.AutoRead is { } _autoRead &&
            (_autoRead.Value is JsonElement { ValueKind: JsonValueKind.True or JsonValueKind.False } j ? j.GetBoolean() : _autoRead.Value) is bool b)
            configuration.AutoRead = b;

        if (configurationRequest.Properties is { })
            configuration.Properties = JsonSerializer.Serialize(configurationRequest.Properties);

        // Action and ActionId are written independently here, so a request may change one without
        // the other.
        if (configurationRequest.Action is { })
            configuration.ActionConfig = JsonSerializer.Serialize(configurationRequest.Action);

        if (configurationRequest.Driver is { })
            configuration.Driver = configurationRequest.Driver;

        await _context.SaveChangesAsync(token);
    }

    /// <summary>
    /// Unlike GetConfiguration, rows missing action, driver or properties are skipped instead of
    /// failing the whole list.
    /// </summary>
    public async ValueTask<ConfigurationsPayload> GetConfigurations(string lang, CancellationToken token)
    {
        _logger.LogInformation("Get configuration");

        // Each Append returns a new lazy sequence; nothing is materialized until ToArray at the
        // end.
        IEnumerable<ConfigurationPayload> configurations = Enumerable.Empty<ConfigurationPayload>();
        var loc = getLocalizer(lang);
        await foreach (var configuration in _context.Configurations.AsAsyncEnumerable())
        {
            if (configuration is null ||
                configuration.ActionConfig is null or "null" ||
                configuration.Driver is null ||
                configuration.Properties is null)
                continue;

            // Malformed JSON makes Deserialize throw, which ends the whole listing.
            var action = JsonSerializer.Deserialize<Reaction>(configuration.ActionConfig);
            var properties = JsonSerializer.Deserialize<Param[]>(configuration.Properties);

            configurations = configurations.Append(new ConfigurationPayload
            {
                Action = action,
                Driver = configuration.Driver,
                Properties = properties ?? Array.Empty<Param>(),
                ActionId = action!.Id,
                AutoRead = new Param
                {
                    Id = "auto_read",
                    Name = loc["auto_read"],
                    Value = configuration.AutoRead,
                    Type = "bool"
                }
            });
        }

        return new ConfigurationsPayload(configurations.ToArray());
    }
}

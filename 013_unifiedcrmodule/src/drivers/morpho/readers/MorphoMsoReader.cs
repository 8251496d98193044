/*
 * Presents Morpho MSO devices as readers and runs actions on them. GetReaders loads the driver's
 * configuration and discovers devices through the factory. It caches each device's properties by
 * its value and offers those values as the choices of the configuration's first property.
 * UseFunction looks the request's serial_number up in that cache, so GetReaders must have run
 * first. It then creates or reuses an API for that device and dispatches the action to
 * readTemplate or cancel. Dispose releases every cached API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using dralaria.primitives.dto.meta;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using unifiedcr.module.configuration;
using unifiedcr.module.drivers.extensions;
using unifiedcr.module.drivers.morpho.api.interfaces;
using unifiedcr.module.drivers.morpho.models;
using unifiedcr.module.model;

namespace unifiedcr.module.drivers.morpho.readers;

internal class MorphoMsoReader : IReader, IDisposable
{
    private readonly Func<string, System.Globalization.CultureInfo, unifiedcr.module.configuration.Configuration> _factory;
    private readonly MorphoFactory _morphoFactory;
    private readonly ILogger _logger;
    /// <summary>
    /// Replaced as a whole by each successful GetReaders call. It stays empty until then, so
    /// UseFunction answers "Reader is not found".
    /// </summary>
    private Dictionary<string, Param[]> _readerProps = new();
    /// <summary>
    /// Keyed by the serial number from the request. A concurrent dictionary, since UseFunction
    /// reads and writes it on every call.
    /// </summary>
    private readonly System.Collections.Concurrent.ConcurrentDictionary<string, IMorphoApi> _apis = new();
    public string Driver => "morpho_mso";
    
    public MorphoMsoReader(ILogger<MorphoMsoReader> logger,
        Func<string, System.Globalization.CultureInfo, Configuration> factory,
        MorphoFactory morphoFactory)
    {
        _logger = logger;
        _factory = factory;
        _morphoFactory = morphoFactory;
    }
    
    private Configuration getConfiguration(System.Globalization.CultureInfo culture)
    {
        return _factory(Driver, culture);
    }
    
    private IStringLocalizer getLocalizer(System.Globalization.CultureInfo culture)
    {
        // Built again on each call from the driver name, the requested culture and the "ru"
        // culture.
        return new ResourceStringLocalizer(this.Driver, culture, System.Globalization.CultureInfo.GetCultureInfo("ru"));
    }
    
    public void Dispose()
    {
        // Releases the cached APIs, one per sensor used by UseFunction.
        foreach (var api in _apis.Values) api.Dispose();
    }
    public virtual async ValueTask<ReaderResponse[]> GetReaders(System.Globalization.CultureInfo culture, CancellationToken token)
    {
        _logger.LogDebug("Getting Morpho MSO readers");
        
        var config = getConfiguration(culture);
        ReaderResponse response = await config.GetConfiguration(token);
        
        var factory = _morphoFactory.CreateMsoDiscovery();
        if (!factory.Success)
        {
            _logger.LogWarning("Failed to get Morpho MSO readers. Error: {0}", factory.ErrorMessage);
            // The configuration loaded above is dropped, and _readerProps keeps the devices from
            // the previous discovery.
            return Array.Empty<ReaderResponse>();
        }
        
        var readers = factory.Data!.GetDevices();   
        // If two devices report the same Value, ToDictionary throws an ArgumentException.
        _readerProps = readers.ToDictionary(x => x.Value, x => x.Properties);
        // Requires the configuration to have at least one property. With no devices, Default is
        // the Value of a default ReaderItem, which is null.
        response.Properties[0].EnumConstraint = new EnumerationConstraint
        {
            Items = readers.Select(x => new EnumerationItem(x.Value, x.Value)).ToArray(),
            Default = readers.FirstOrDefault().Value
        };
        
        return [response];
    }
    
    public virtual async ValueTask<Result<Param[]>> UseFunction(ReaderRequest request, System.Globalization.CultureInfo culture, CancellationToken token)
    {
        _logger.LogDebug("Morpho request function: {0}", request.Action.Id);
        
        var serialNumber = request.Properties.GetStringById("serial_number");
        // The serial number must equal a Value returned by the last discovery.
        if (!_readerProps.TryGetValue(serialNumber, out var props))
        {
            return new Result<Param[]>("Reader is not found",Array.Empty<Param>());
        }
        
        var localizer = getLocalizer(culture);
        // One API per sensor, created from its properties on first use and reused afterwards.
        if (!_apis.TryGetValue(serialNumber, out var _api))
        {
            var api = _morphoFactory.CreateMorphoMsoApi(props, localizer);
            if (!api.Success)
            {
                _logger.LogWarning("Api is not created. Error: {0}", api.ErrorMessage);
                return new Result<Param[]>(api.ErrorMessage, Array.Empty<Param>());
            }
            // The assignment also sets the local used by the dispatch below.
            _apis[serialNumber] = _api = api.Data;
        }
        
        // An unknown action id gets an empty message and no parameters, the same shape
        // readTemplate and cancel return on success.
        return request.Action.Id switch
        {
            "read_template" => await readTemplate(_api, request, localizer, token),
            "cancel_read" => await cancel(_api, token),
            _ => new Result<Param[]>(string.Empty, [])
        };
    }
    
    private async ValueTask<Result<Param[]>> readTemplate(IMorphoApi api, ReaderRequest request, IStringLocalizer localizer, CancellationToken token)
    {
        var action = request.Action;
        // The first output parameter is reused: its Value is overwritten and it is returned as the
        // only result, so the action must declare at least one output.
        var output = action.Output[0];
        var result = await api.ReadTemplate(action.Input, token);
        if (!result.Success)
        {
            _logger.LogWarning("Failed to read template. Error: {0}", result.ErrorMessage);
            return new Result<Param[]>(result.ErrorMessage, []);
        }
        
        // The template data goes to JSON, then UTF-8 bytes, then Base64, so it travels as one
        // string value. For example, JSON {} becomes bytes 7B 7D and then "e30=".
        var templateJson = System.Text.Json.JsonSerializer.Serialize(result.Data);
        var templateBytes = System.Text.Encoding.UTF8.GetBytes(templateJson);
        var templateBase64 = Convert.ToBase64String(templateBytes);
        output.Value = templateBase64;

        return new Result<Param[]>(string.Empty, [output]);
    }
    
    private async ValueTask<Result<Param[]>> cancel(IMorphoApi api, CancellationToken token)
    {
        var result = await api.Cancel(token);
        // ApiResult without a type argument carries its error in Message, not ErrorMessage.
        return result.Success 
            ? new Result<Param[]>(string.Empty, []) 
            : new Result<Param[]>(result.Message, []);
    }
}

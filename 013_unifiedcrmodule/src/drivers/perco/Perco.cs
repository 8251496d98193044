/*
 * Drives Perco card readers on a serial port as an IReader. GetReaders publishes a configuration
 * whose first property lists the machine's serial ports. UseFunction opens an API on the chosen
 * port and runs the requested action. Only the "uid" action does work: it polls the reader until a
 * card appears or 15 seconds pass, optionally reverses the UID bytes and formats them into card
 * and facility output parameters.
 */
using System.Globalization;
using System.IO.Ports;
using dralaria.primitives.dto.meta;
using dralaria.primitives.extension;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using unifiedcr.module.configuration;
using unifiedcr.module.drivers.extensions;
using unifiedcr.module.drivers.perco.models;
using unifiedcr.module.model;

namespace unifiedcr.module.drivers.perco;

public class Perco: IReader
{
    /// <summary>
    /// Passed to every API instance built by getApi, so serial-level logging goes to this driver's
    /// logger.
    /// </summary>
    private ILogger _logger;
    /// <summary>
    /// Receives Driver as its key in getConfiguration, so changing Driver changes which
    /// configuration is requested.
    /// </summary>
    private readonly Func<string, CultureInfo, Configuration> _factory;
    private readonly Func<string, ILogger, IPercoApi> _apiFactory;

    public string Driver => "perco";

    public Perco(ILogger<Perco> logger,
                 Func<string, CultureInfo, Configuration> factory,
                 Func<string, ILogger, IPercoApi> apiFactory)
    {
        _logger = logger;
        _factory = factory;
        _apiFactory = apiFactory;
    }

    private Configuration getConfiguration(CultureInfo culture)
    { return _factory(Driver, culture); }

    private IPercoApi getApi(Param[] props)
    {
        // First throws InvalidOperationException when the request has no "serial_port" property; a
        // null ToString result becomes an ArgumentException.
        var portNameProperty = props.First(x => x.Id == "serial_port");
        return _apiFactory(portNameProperty.Value.ToString() ?? throw new ArgumentException("Value is wrong"), _logger);
    }

    private IStringLocalizer getLocalizer(CultureInfo culture)
    { return new ResourceStringLocalizer("perco", culture, CultureInfo.GetCultureInfo("ru")); }

    public async ValueTask<ReaderResponse[]> GetReaders(CultureInfo culture, CancellationToken token)
    {
        var config = await getConfiguration(culture).GetConfiguration(token);
        var ports = SerialPort.GetPortNames()
            .Select(x => new EnumerationItem(x, x));
        // Assumes the first configuration property is the port selector. With no serial ports
        // present, the selector is left empty and without a default.
        config.Properties[0] = config.Properties[0] with 
        {
            EnumConstraint = new EnumerationConstraint()
            {
                Items = ports.ToArray(),
                Default = ports.FirstOrDefault()
            }   
        };
        return [config];
    }

    public async ValueTask<Result<Param[]>> UseFunction(ReaderRequest request, CultureInfo culture, CancellationToken token)
    {
        _logger.LogDebug("Perco request function: {0}", request.Action.Id);
        // The API stays open while the switch runs, including the awaited uid read, and is
        // disposed on return.
        using var api = getApi(request.Properties);
        var localizer = getLocalizer(culture);
        
        // Connect runs before dispatch even for unknown action ids, which then get an empty
        // result.
        api.Connect();
        return request.Action.Id switch
        {
            "uid" => await getUid(api, request.Action, localizer, token),
            _ => new Result<Param[]>("", Array.Empty<Param>())
        };
    }

    private static async ValueTask<Result<Param[]>> getUid(IPercoApi api,
                                                           Reaction action,
                                                           IStringLocalizer localizer,
                                                           CancellationToken token)
    {
        // Inputs and outputs are read by position: Input[1] is the reader model, Input[2] the
        // reverse flag, Output[0] the card and Output[1] the facility parameter, so their
        // configured order must match.
        var readerTypeParam = action.Input[1];
        var readerType = (PercoReader)(readerTypeParam.ToValue());
        var reverseUidParam = action.Input[2];
        
        var cardParam = action.Output[0];
        var facilityParam = action.Output[1];

        Memory<byte> uidMem;
        switch (readerType)
        {
            case PercoReader.IR18:
            {
                var result = await getCardInfo(api, token);
                if (result.Result != 0)
                {
                    // Device codes map to keys as two-digit uppercase hex, e.g. result 10 gives
                    // "error_0A"; a missing key falls back to "Unknown error".
                    var msg = localizer["error_" + result.Result.ToString("X2")];
                    throw new Exception(msg.ResourceNotFound ? "Unknown error" : msg);
                }
                uidMem = result.Uid;
                break;
            }
            case PercoReader.IR15:
            {
                var result = await getUid(api, token);
                if (result.Result != 0)
                {
                    var msg = localizer["error_" + result.Result.ToString("X2")];
                    throw new Exception(msg.ResourceNotFound ? "Unknown error" : msg);
                }
                uidMem = result.Uid;
                break;
            }
            default:
                throw new Exception("Unknown Perco reader");
        }
        
        // Only a value equal to the integer 1 reverses; bytes are swapped in place, so 01 02 03 04
        // becomes 04 03 02 01 before formatting.
        if (reverseUidParam.ToValue().Equals(1))
        {
            uidMem.Span.Reverse();
        }
        
        var uid = new Identifier(uidMem.ToArray());
        var numberFormat = action.Input.GetIntById("format");
        var parameters = constructUidParams(uid, numberFormat, cardParam, facilityParam);
        
        return new Result<Param[]>("", parameters.ToArray());
    }

    private static async ValueTask<CardInfoResponse> getCardInfo(IPercoApi api, CancellationToken token)
    {
        // The linked source fires after 15 seconds or when the caller cancels.
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(token);
        cts.CancelAfter(TimeSpan.FromSeconds(15));
        var task = Task.Run(async () => 
        {
            var result = new CardInfoResponse();
            // Polls every 250 ms until the reader reports a card present.
            while (!token.IsCancellationRequested && result.IsCardExisted == false)
            {
                result = await api.GetCardInfo(token);
                await Task.Delay(TimeSpan.FromMilliseconds(250), token);
            }
            return result;
        });

        // Task.Delay(-1) never ends by itself, so it completes only through the linked token. If
        // it wins the race, it fails the type test below and a TimeoutException follows, for
        // caller cancellation as well as for the 15-second limit.
        var res = await Task.WhenAny(task, Task.Delay(-1, cts.Token));
        if (res is Task<CardInfoResponse> resp)
        {
            return await resp;
        }
        throw new TimeoutException("The card was not attached");
    }

    private static async ValueTask<UidResponse> getUid(IPercoApi api,
                                                       CancellationToken token)
    {
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(token);
        cts.CancelAfter(TimeSpan.FromSeconds(15));
        var task = Task.Run(async () => 
        {
            // Seeded with 0x13 so the loop runs at least once. Polling continues while the reader
            // keeps returning that code, and any other result, success or error, ends it.
            var result = new UidResponse
            {
                Result = 0x13
            };
            while (!token.IsCancellationRequested && result.Result == 0x13)
            {
                result = await api.GetUid(token);
                await Task.Delay(TimeSpan.FromMilliseconds(250), token);
            }
            return result;
        });

        var res = await Task.WhenAny(task, Task.Delay(-1, cts.Token));
        if (res is Task<UidResponse> resp)
        {
            return await resp;
        }
        throw new TimeoutException("The card was not attached");
    }

    #region Construct parameters for a reaction

    /// <summary>
    /// Format 0 gives a decimal card with facility "m" and 1 a hex card with "mh". Formats 2 and 3
    /// take card and facility from W24 and W32, and 4 and 5 use W24d and W32d cards with "m". Any
    /// other value throws NotImplementedException.
    /// </summary>
    private static IEnumerable<Param> constructUidParams(Identifier id, int format, Param card, Param facility) => format switch 
    {
        0 => [
            card with { Value = id.GetNumber().Card },
            facility with { Value = "m" }
            ],
        1 => [
            card with { Value = id.GetHexNumber().Card },
            facility with { Value = "mh" }
            ],
        2 => [
            card with { Value = id.GetW24().Card },
            facility with { Value = id.GetW24().Facility }
            ],
        3 => [
            card with { Value = id.GetW32().Card },
            facility with { Value = id.GetW32().Facility }
            ],
        4 => [
            card with { Value = id.GetW24d().Card },
            facility with { Value = "m" }
            ],
        5 => [
            card with { Value = id.GetW32d().Card },
            facility with { Value = "m" }
            ],
        _ => throw new NotImplementedException()
    };

    #endregion
}

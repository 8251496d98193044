/*
 * Simulates a card reader without hardware: it reports a single reader taken from configuration
 * and answers three actions with random or file-loaded values. UseFunction picks the action by id
 * and starts it. Meanwhile a background loop sends timed progress messages through the messenger
 * until the request ends. The response is held until the configured request delay passes, unless
 * the loop ends first. Both timings come from the options as TimeSpan strings, and a fresh
 * Configuration is built from the factory, driver name and culture on every call.
 */
using System.Globalization;
using System.Text.Json;
using dralaria.primitives;
using dralaria.primitives.dto.meta;
using dralaria.primitives.server.exceptions;
using unifiedcr.module.configuration;
using unifiedcr.module.drivers.extensions;
using unifiedcr.module.drivers.virtual_driver.models;
using unifiedcr.module.model;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace unifiedcr.module.drivers.virtual_driver;

/// <inheritdoc />
public class Virtual : IReader
{
    /// <summary>
    /// Passed to the configuration factory as the driver key, and returned by Driver.
    /// </summary>
    public const string DRIVER_NAME = "virtual";

    /// <summary>
    /// Takes the driver name and culture and returns the Configuration used by GetReaders, getData
    /// and getConfiguration; it is invoked anew on each call.
    /// </summary>
    private readonly Func<string, CultureInfo, Configuration> _factory;
    private          ILogger                                  _logger;
    private          IOptions<VirtualOptions>                 _options;
    private          IMessenger                               _messenger;

    public Virtual(ILogger<Virtual> logger, IOptions<VirtualOptions> options, Func<string, CultureInfo, Configuration> factory, IMessenger messenger)
    {
        _logger    = logger;
        _options   = options;
        _factory   = factory;
        _messenger = messenger;
    }

    public string Driver => DRIVER_NAME;

    private Configuration getConfiguration(CultureInfo culture) => _factory(Driver, culture);

    /// <inheritdoc />
    public async ValueTask<ReaderResponse[]> GetReaders(CultureInfo culture, CancellationToken token)
    {
        // GetReaders always returns a one-element array holding the reader that this configuration
        // describes.
        var configuration = getConfiguration(culture);
        var reader        = await configuration.GetConfiguration(token);
        return [reader];
    }

    /// <inheritdoc />
    public async ValueTask<Result<Param[]>> UseFunction(ReaderRequest function, CultureInfo culture, CancellationToken token)
    {
        // Started before the selected function runs, so progress messages go out while the request
        // waits. The loop stops when this request ends (or its token is canceled).
        var ended = CancellationTokenSource.CreateLinkedTokenSource(token);
        using var defer = new Defer(delegate { ended.Cancel(); ended.Dispose(); });
        var sending = runMessageSending($"Driver: {function.Driver}. Function: {function.Action.Id}", ended.Token);

        // An unknown action id throws here, before any wait, which also ends the message loop.
        var task = function.Action.Id switch
        {
            "uid" => getUid(function.Action, culture, token),
            "data_read" => getData(culture, token),
            "read_mykad" => getMykadData(culture, token),
            _ => throw new ArgumentException(function.Action.Id)
        };

        // Task.WhenAny does not throw if the delay is canceled, so a canceled token simply moves
        // on to awaiting the action. With RequestDelay "00:00:02" the result waits about two
        // seconds while messages go out.
        await Task.WhenAny(sending, Task.Delay(TimeSpan.Parse(_options.Value.RequestDelay), ended.Token));

        // The action was started before the wait, so by now it has usually finished; any exception
        // it raised, such as an unknown format, surfaces here.
        return await task;
    }

    private async ValueTask<Result<Param[]>> getUid(Reaction action, CultureInfo culture, CancellationToken token)
    {
        // Yielding first returns a pending task to UseFunction at once, so the format check and
        // value generation run alongside the delay.
        await Task.Yield();

        // Eight random bytes form the raw identifier from which every format below is derived.
        var arr       = new byte[8];
        var random    = new Random();
        random.NextBytes(arr);
        // The request's action must carry at least two outputs: the first receives the card value,
        // the second the facility or a format marker.
        var cardu       = action.Output[0];
        var cardfu       = action.Output[1];
        var format     = action.Input.GetIntById("format");
        
        var identifier   = new Identifier(arr);
        // Formats 0 to 9 pick a representation; where it has no facility part the second output
        // gets "m", or "mh" for the hex forms 1 and 7. Any other number throws ArgumentException
        // with that number as its message. Each `with` copies the output and replaces only Value.
        Param[] output = format switch {
            0 => [
                cardu with { Value = identifier.GetNumber().Card },
                cardfu with { Value = "m" }
            ],
            1 => [
                cardu with { Value = identifier.GetHexNumber().Card },
                cardfu with { Value = "mh" }
            ],
            2 => [
                cardu with { Value = identifier.GetW24().Card },
                cardfu with { Value = identifier.GetW24().Facility }
            ],
            3 => [
                cardu with { Value = identifier.GetW32().Card },
                cardfu with { Value = identifier.GetW32().Facility }
            ],
            4 => [
                cardu with { Value = identifier.GetW24d().Card },
                cardfu with { Value = "m" }
            ],
            5 => [
                cardu with { Value = identifier.GetW32d().Card },
                cardfu with { Value = "m" }
            ],
            6 => [
                cardu with { Value = identifier.GetHidNumber().Card },
                cardfu with { Value = "m" }
            ],
            7 => [
                cardu with { Value = identifier.GetHidHex().Card },
                cardfu with { Value = "mh" }
            ],
            8 => [
                cardu with { Value = identifier.GetHidW24().Card },
                cardfu with { Value = identifier.GetHidW24().Facility }
            ],
            9 => [
                cardu with { Value = identifier.GetHidW32().Card },
                cardfu with { Value = identifier.GetHidW32().Facility }
            ],
            _ => throw new ArgumentException(format.ToString())
        };

        return new Result<Param[]>("", output);
    }

    private async ValueTask<Result<Param[]>> getData(CultureInfo culture, CancellationToken token)
    {
        // Outputs come from the configured data_read action, not from the request, so their count
        // and order follow configuration.
        var action = await getConfiguration(culture).GetAction("data_read", token);

        var output = new Param[action.Output.Length];
        for (var i = 0; i < action.Output.Length; i++)
            output[i] = action.Output[i] with { Value = Random.Shared.NextInt64().ToString("X") };
    
        return new Result<Param[]>("", output);
    }

    private async ValueTask<Result<Param[]>> getMykadData(CultureInfo culture, CancellationToken token)
    {
        await Task.Yield();

        // An empty Param serves as the template; each entry below sets only Value and Id.
        var param    = new Param();
        // Resolved against the application's base directory; if the file is absent, StreamReader
        // throws FileNotFoundException.
        var filePath = Path.Combine(AppContext.BaseDirectory, "data", "mock", "mykad.json");

        using var r        = new StreamReader(filePath);
        var       userJson = r.ReadToEnd();

        var id = JsonSerializer.Deserialize<User>(userJson);
        // Deserialize returns null when the file holds the JSON literal null, which is reported as
        // a request error.
        if (id == null) throw new CoreException("User is null", CoreError.REQUEST);

        // Thirteen outputs in fixed order; Gender becomes 1 only when it is true, otherwise 0.
        var output = new[]
                     {
                         param with
                         {
                             Value = id.Name,
                             Id    = "name"
                         },
                         param with
                         {
                             Value = id.Gender == true ? 1 : 0,
                             Id    = "gender"
                         },
                         param with
                         {
                             Value = id.IdNum,
                             Id    = "external_id"
                         },
                         param with
                         {
                             Value = id.Citizenship,
                             Id    = "citizenship"
                         },
                         param with
                         {
                             Value = id.Race,
                             Id    = "race"
                         },
                         param with
                         {
                             Value = id.Religion,
                             Id    = "religion"
                         },
                         param with
                         {
                             Value = id.IssuedDate,
                             Id    = "issued_date"
                         },
                         param with
                         {
                             Value = id.BirthDate,
                             Id    = "birth_date"
                         },
                         param with
                         {
                             Value = id.VisitBirthplace,
                             Id    = "visit_birthplace"
                         },
                         param with
                         {
                             Value = id.Address,
                             Id    = "address"
                         },
                         param with
                         {
                             Value = id.Photo,
                             Id    = "photo"
                         },
                         param with
                         {
                             Value = id.RightThumprint,
                             Id    = "right_thumprint"
                         },
                         param with
                         {
                             Value = id.LeftThumprint,
                             Id    = "left_thumprint"
                         }
                     };

        return new Result<Param[]>("", output);
    }

    /// <summary>
    /// Task.Run puts the loop on the thread pool so it keeps sending while UseFunction awaits its
    /// delay.
    /// </summary>
    private Task runMessageSending(string message, CancellationToken token)
    {
        return Task.Run
        (
            async () =>
            {
                using var timer = new PeriodicTimer(TimeSpan.Parse(_options.Value.MessengerSendingInterval));
                // When the token is canceled WaitForNextTickAsync throws
                // OperationCanceledException, ending the task as canceled. Each message appends
                // the local time of day, e.g. "Driver: virtual. Function: uid. Timespan:
                // 14:03:07.1234567".
                while (await timer.WaitForNextTickAsync(token))
                    await _messenger.SendData($"{message}. Timespan: {DateTime.Now.TimeOfDay}", token);
            }
        );
    }
}

/*
 * Implements the "pcsc" smart-card reader driver. GetReaders loads the driver's configuration for
 * a culture and turns its first property into a choice among the names of the connected readers.
 * UseFunction opens an IPcscApi for the reader named in the request's "name" property and picks a
 * UID read, a data block read or a MyKad read by action id. Each read copies the request's Output
 * params with `with`, sets their values, and returns them in a Result with an empty first
 * argument. CExceptionHandler is logged with its HResult and rethrown.
 */
using System.Globalization;
using System.Text.Json;
using AutoMapper;
using Microsoft.Extensions.Logging;
using dralaria.lib.pcsc.marshall;
using dralaria.lib.pcsc.reader;
using dralaria.primitives.dto.meta;
using unifiedcr.module.configuration;
using unifiedcr.module.drivers.extensions;
using unifiedcr.module.drivers.pcsc.models;
using unifiedcr.module.model;
using static unifiedcr.module.drivers.extensions.ParamExtensions;

namespace unifiedcr.module.drivers.pcsc;

public class PcscReader : IReader
{
    /// <summary>
    /// Builds the driver configuration from the driver name and a culture. getConfiguration always
    /// passes DRIVER_NAME.
    /// </summary>
    private readonly Func<string, CultureInfo, Configuration> _factory;
    private readonly ILogger _logger;
    private readonly IMapper _mapper;
    /// <summary>
    /// Takes the reader name, mapper and logger. UseFunction calls it once per request and disposes
    /// the IPcscApi it returns.
    /// </summary>
    private readonly Func<string, IMapper, ILogger, IPcscApi> _apiFactory;
    public const string DRIVER_NAME = "pcsc";
    public string Driver => DRIVER_NAME;

    public PcscReader(IMapper mapper,
        ILogger<PcscReader> logger,
        Func<string, CultureInfo, Configuration> factory,
        Func<string, IMapper, ILogger, IPcscApi> apiFactory)
    {
        _mapper = mapper;
        _logger = logger;
        _factory = factory;
        _apiFactory = apiFactory;
    }

    public override string ToString() => Driver ?? "";

    private Configuration getConfiguration(CultureInfo culture) =>
        _factory.Invoke(Driver, culture);

    public async ValueTask<ReaderResponse[]> GetReaders(CultureInfo culture, CancellationToken token)
    {
        try
        {
            var config = getConfiguration(culture);
            var result = await config.GetConfiguration(token);
            // Each reader name is both the label and the value of its enumeration item.
            var readers = Pcsc.GetReadersName().Select(x => new EnumerationItem(x, x)).ToArray();
            // Assumes Properties[0] is the reader-selection property. The record copy keeps its
            // other fields and replaces only the constraint. Its default is the first reader, so
            // at least one reader must be connected; with none, readers[0] throws, and the catch
            // logs and rethrows.
            result.Properties[0] = result.Properties[0] with
            {
                EnumConstraint = new EnumerationConstraint(readers, readers[0].Value)
            };
            // The driver reports a single configuration entry.
            return [result];
        }
        catch (Exception ex)
        {
            // `throw;` rethrows with the stack trace kept, so callers still see the failure after
            // it is logged.
            _logger.LogError(ex, "GetReaders error: {0}", ex);
            throw;
        }
    }

    private async ValueTask<Result<Param[]>> getUid(IPcscApi pcscApi, ReaderRequest function,
        CancellationToken token)
    {
        try
        {
            // The format input chooses one of eight layouts, 0 to 7. Any other value throws
            // ArgumentOutOfRangeException, which the CExceptionHandler catch below does not stop.
            var formatted = function.Action.Input.GetIntById("format");
            // By position, Output[0] gets the card value and Output[1] gets a format marker or
            // facility code, so Output needs at least two entries.
            var output_hex = function.Action.Output[0];
            var output_format = function.Action.Output[1];

            var uid = await pcscApi.GetUid(token);
            // The UID bytes are reversed before decoding, so 04 A1 B2 is read as B2 A1 04.
            // readData does not reverse its bytes.
            var identifier = new Identifier(uid.Reverse().ToArray());
            // Formats 0 to 3 use the plain decoders and 4 to 7 their Hid counterparts, in the same
            // order. Number and hex return the markers "m" and "mh"; the W24 and W32 cases return
            // their facility in place of a marker.
            var data = formatted switch
            {
                0 => new[]
                {
                    output_hex with { Value = identifier.GetNumber().Card },
                    output_format with { Value = "m" }
                },

                1 => new[]
                {
                    output_hex with { Value = identifier.GetHexNumber().Card },
                    output_format with { Value = "mh" }
                },

                2 => new[]
                {
                    output_hex with { Value = identifier.GetW24().Card },
                    output_format with { Value = identifier.GetW24().Facility }
                },

                3 => new[]
                {
                    output_hex with { Value = identifier.GetW32().Card },
                    output_format with { Value = identifier.GetW32().Facility }
                },

                4 => new[]
                {
                    output_hex with { Value = identifier.GetHidNumber().Card },
                    output_format with { Value = "m" }
                },

                5 => new[]
                {
                    output_hex with { Value = identifier.GetHidHex().Card },
                    output_format with { Value = "mh" }
                },

                6 => new[]
                {
                    output_hex with { Value = identifier.GetHidW24().Card },
                    output_format with { Value = identifier.GetHidW24().Facility }
                },

                7 => new[]
                {
                    output_hex with { Value = identifier.GetHidW32().Card },
                    output_format with { Value = identifier.GetHidW32().Facility }
                },
                _ => throw new ArgumentOutOfRangeException("format")
            };

            return new Result<Param[]>("", data);
        }
        catch (CExceptionHandler ex)
        {
            _logger.LogError(ex, "CException: {0}", ex.HResult);
            throw;
        }
    }

    /// <summary>
    /// Has no catch of its own. Card errors surface in UseFunction's handler.
    /// </summary>
    private async ValueTask<Result<Param[]>> readData(IPcscApi pcscApi, ReaderRequest function,
        CancellationToken token)
    {
        var keyValue = function.Action.Input.FirstOrDefault(x => x.Id == "key");
        var formatValue = function.Action.Input.FirstOrDefault(x => x.Id == "format");
        var keyTypeValue = function.Action.Input.FirstOrDefault(x => x.Id == "key_type");
        var name = function.Properties.GetStringById("name");

        // A request without "key" fails here with a NullReferenceException. The block read comes
        // back in Output[0] as hex.
        var bytes = await pcscApi.ReadData(keyValue.Value!.ToString() ?? "", (byte)function.Action.Input.GetIntById("block"), token);
        // The block bytes are decoded as they are and returned as a hex card number.
        var identifier = new Identifier(bytes);
        return new Result<Param[]>("", [function.Action.Output[0] with { Value = identifier.GetHexNumber().Card }]);
    }

    private async ValueTask<Result<Param[]>> readMykadData(IPcscApi pcscApi, ReaderRequest function,
        CancellationToken token)
    {
        try
        {
            var mykadData = await pcscApi.ReadMykadData(token);
            var output = function.Action.Output;
            // Each output param is looked up by id. If an id is absent, FirstOrDefault yields null
            // and the `with` copy below throws, so the request must carry all thirteen.
            var nameParam = output.FirstOrDefault(x => x.Id == "name");
            var genderParam = output.FirstOrDefault(x => x.Id == "gender");
            var externalIdParam = output.FirstOrDefault(x => x.Id == "external_id");
            var citizenshipParam = output.FirstOrDefault(x => x.Id == "citizenship");
            var raceParam = output.FirstOrDefault(x => x.Id == "race");
            var religionParam = output.FirstOrDefault(x => x.Id == "religion");
            var issuedDateParam = output.FirstOrDefault(x => x.Id == "issued_date");
            var birthDateParam = output.FirstOrDefault(x => x.Id == "birth_date");
            var visitBirthplace = output.FirstOrDefault(x => x.Id == "visit_birthplace");
            var addressParam = output.FirstOrDefault(x => x.Id == "address");
            var photoParam = output.FirstOrDefault(x => x.Id == "photo");
            var rightThumprint = output.FirstOrDefault(x => x.Id == "right_thumprint");
            var leftThumprint = output.FirstOrDefault(x => x.Id == "left_thumprint");

            // The result order is fixed by this list and does not follow the order of the Output
            // params. Gender is 1 only when SEX is true and 0 in every other case.
            var results = new Param[]
            {
                nameParam with { Value = mykadData.PersonData.NAME },
                genderParam with { Value = mykadData.PersonData.SEX == true ? 1 : 0 },
                externalIdParam with { Value = mykadData.PersonData.ICNO_NEW },
                citizenshipParam with { Value = mykadData.PersonData.NATIONALITY },
                raceParam with { Value = mykadData.PersonData.RACE },
                religionParam with { Value = mykadData.PersonData.RELIGION },
                issuedDateParam with { Value = mykadData.PersonData.CARD_ISSUANCE_DATE },
                birthDateParam with { Value = mykadData.PersonData.DOB_REGISTERED },
                visitBirthplace with { Value = mykadData.PersonData.ADDRESS_LINE_1 },
                addressParam with { Value = mykadData.LocationData.Address1 },
                photoParam with { Value = mykadData.VisualData.PHOTO },
                rightThumprint with { Value = mykadData.BiometricData.BIOMETRICS1 },
                leftThumprint with { Value = mykadData.BiometricData.BIOMETRICS2 }
            };

            return new Result<Param[]>("", results);
        }
        catch (CExceptionHandler ex)
        {
            // This logs here and again in UseFunction before the exception leaves the driver.
            _logger.LogError(ex, "CException: {0}", ex.HResult);
            throw;
        }
    }

    public async ValueTask<Result<Param[]>> UseFunction(ReaderRequest function, CultureInfo culture,
        CancellationToken token)
    {
        _logger.LogDebug("PCSC request function: {0}", function.Action.Id);
        var name = function.Properties.GetStringById("name");
        // `using var` disposes the connection when the method returns. That happens only after the
        // awaited read finishes, because the await is inside this scope.
        using var pcscApi = _apiFactory.Invoke(name, _mapper, _logger);
        try
        {
            _logger.LogDebug("Establishing connection with reader {readerName}", name);
            // The chosen ValueTask is awaited inside the try, so card exceptions from the helpers
            // reach this catch. An unknown action id throws ArgumentException, which this catch
            // does not handle.
            return await (function.Action.Id switch
            {
                "uid" => getUid(pcscApi, function, token),
                "read_data" => readData(pcscApi, function, token),
                "read_mykad" => readMykadData(pcscApi, function, token),
                _ => throw new ArgumentException(function.Action.Id)
            });
        }
        catch (CExceptionHandler ex)
        {
            _logger.LogError(ex, "CException: {0}", ex.HResult);
            throw;
        }
    }
}

/*
 * Loads a driver's reader configuration by deserializing the JSON file iv/<driver>.axcr under the
 * application base directory into a ReaderResponse. String values starting with '$' are swapped
 * for localized text from the driver's resources. The constructor builds the localizer and
 * serializer options once, but each GetConfiguration or GetAction call reopens and rereads the
 * file.
 */
using System.Globalization;
using System.Text.Json;
using unifiedcr.module.model;
using Microsoft.Extensions.Localization;
using dralaria.primitives.dto.meta;

namespace unifiedcr.module.configuration;

public class Configuration
{
    public string Driver { get; }
    private readonly JsonSerializerOptions _options;
    protected IStringLocalizer Localizer { get; }

    public Configuration(string driver, CultureInfo cultureInfo)
    {
        Driver = driver;
        // English is given as the fallback culture, used when the requested culture has no
        // resource file for this driver.
        Localizer = new ResourceStringLocalizer(driver, cultureInfo, CultureInfo.GetCultureInfo("en"));

        _options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        };
        // Registering the converter here makes every string property read from the file pass
        // through the localizer.
        _options.Converters.Add(new JsonStringLocalizer(Localizer));
    }

    public async ValueTask<ReaderResponse> GetConfiguration(CancellationToken token)
    {
        using FileStream stream = getFileStream();
        return await JsonSerializer.DeserializeAsync<ReaderResponse>(stream, _options, token);
    }

    public async ValueTask<Reaction?> GetAction(string id, CancellationToken token)
    {
        var conf = await GetConfiguration(token);
        // Ids are compared case-sensitively; the first matching action wins, and null comes back
        // when none matches.
        return conf.Actions.FirstOrDefault(x => x.Id == id);
    }

    private FileStream getFileStream()
    {
        return new FileStream(
            Path.Combine(AppContext.BaseDirectory, "iv", Driver + ".axcr"),
            FileMode.Open,
            FileAccess.Read,
            FileShare.Read);
    }
}

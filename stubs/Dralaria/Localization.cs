// Stands in for dralaria.boilerplate.common.localization (the module framework's .resx string localizer; 013 and 016 use it).
using dralaria.primitives;
using dralaria.primitives.server.exceptions;
using Microsoft.Extensions.Localization;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace dralaria.boilerplate.common.localization;

/// <summary>
/// Looks strings up in &lt;BaseDirectory&gt;/&lt;language&gt;/&lt;name&gt;.resx.
/// </summary>
public class ResourceStringLocalizer : IStringLocalizer
{
    public CultureInfo Culture { get; }
    public CultureInfo DefaultCulture { get; }
    public string Name { get; }

    public LocalizedString this[string name] => Get(name);
    /// <summary>
    /// Arguments are ignored; the raw text is returned without formatting.
    /// </summary>
    public LocalizedString this[string name, params object[] arguments] => Get(name);

    public ResourceStringLocalizer(string name, CultureInfo culture, CultureInfo defaultCulture)
    {
        Culture = culture;
        DefaultCulture = defaultCulture;
        Name = name;
    }

    /// <summary>
    /// Includes every data entry that has both a name and a value; includeParentCultures has no
    /// effect.
    /// </summary>
    public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures)
    {
        using FileStream stream = getFile(Name + ".resx").OpenRead();
        using XmlReader reader = XmlReader.Create(stream);

        XElement? element = XElement.Load(reader);
        if (element == null)
            yield break;

        XmlNameTable? nameTable = reader.NameTable;
        XmlNamespaceManager nsManager = new(nameTable);
        nsManager.AddNamespace("at", "http://www.w3.org/XML/1998/namespace");
        IEnumerable<XElement> localizations = element.XPathSelectElements("//data", nsManager);
        if (localizations == null || !localizations.Any())
            yield break;
        IEnumerable<(string? Key, string? Value)> list = localizations.Select(x => (Key: x.Attribute("name")?.Value, Value: x.Element("value")?.Value));
        foreach (var (Key, Value) in list)
        {
            if (Key == null || Value == null)
                continue;
            yield return new LocalizedString(Key, Value!);
        }
    }

    /// <summary>
    /// Every lookup reopens and parses the whole file.
    /// </summary>
    private LocalizedString Get(string name)
    {
        using FileStream stream = getFile(Name + ".resx").OpenRead();
        using XmlReader reader = XmlReader.Create(stream);

        XElement? element = XElement.Load(reader);
        if (element == null)
            return new LocalizedString(name, "", true);
        XmlNameTable? nameTable = reader.NameTable;
        XmlNamespaceManager nsManager = new(nameTable);
        nsManager.AddNamespace("at", "http://www.w3.org/XML/1998/namespace");

        // Duplicate names resolve to the first entry that has a value element.
        XElement? localization = element.XPathSelectElements("//data", nsManager)
            .Where(x => x.Attribute("name")?.Value == name)
            .Select(x => x.Element("value"))
            .FirstOrDefault(x => x != null);
        if (localization == null)
            return new LocalizedString(name, "", true);

        return new LocalizedString(name, localization.Value);
    }

    private FileInfo getFile(string name)
    {
        string locale = Path.Combine(AppContext.BaseDirectory, Culture.TwoLetterISOLanguageName, name ?? "");
        string fallback = Path.Combine(AppContext.BaseDirectory, DefaultCulture.TwoLetterISOLanguageName, name ?? "");

        // The fallback applies to the whole file, not to single keys. If the culture's file
        // exists, keys missing from it are not looked up in the English file.
        if (File.Exists(locale))
            return new FileInfo(locale);

        if (File.Exists(fallback))
            return new FileInfo(fallback);

        // Neither the culture's file nor the fallback file exists.
        throw new CoreException("There is no resource for " + name, CoreError.INVALID_CONFIGURATION);
    }
}

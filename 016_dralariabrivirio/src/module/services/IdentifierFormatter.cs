using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.interfaces;
using dralaria.lib.driver.extension;

namespace dralaria.brivirio.module.services;

/// <summary>
/// Writes a card in the form a card format gives it: Wiegand 26 (8-bit facility, 16-bit code), Wiegand 34 (16/16),
/// hexadecimal or decimal. Default (and an identifier that is not a card) gives default: the card stays as it is.
/// </summary>
internal class IdentifierFormatter : IIdentifierFormatter
{
    public FormattedIdentifier ToFormattedIdentifier(IIdentifier identifier, CardFormat format)
    {
        if (identifier is not Identifier<Wiegand> { Id: var w })
            return identifier is Identifier<SmartCard> { Id: var s } && format == CardFormat.Decimal && ulong.TryParse(s.Card, System.Globalization.NumberStyles.HexNumber, null, out var n)
                ? new("m", n.ToString()) : default;
        return format switch
        {
            CardFormat.Wiegand26 => new((w.Facility & 0xFF).ToString(), (w.Card & 0xFFFF).ToString()),
            CardFormat.Wiegand34 => new((w.Facility & 0xFFFF).ToString(), (w.Card & 0xFFFF).ToString()),
            CardFormat.Hex => new(w.Facility.ToString("X"), w.Card.ToString("X")),
            CardFormat.Decimal => new(w.Facility.ToString(), w.Card.ToString()),
            _ => default
        };
    }
}

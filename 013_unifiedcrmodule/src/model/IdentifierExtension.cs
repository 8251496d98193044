/*
 * Converts raw identifier bytes into card numbers: a decimal or hex SmartCard value, or a Wiegand
 * card and facility pair of size 3 or 4. Bytes are read as one unsigned big-endian number. The Hid
 * variants complement every byte first, and the Identifier overloads pass Data on to the
 * byte-array versions.
 */
using dralaria.boilerplate.data.model;

namespace unifiedcr.module.model;

internal static class IdentifierExtension {
    public static SmartCard GetNumber(this Identifier id) => GetNumber(id.Data);

    public static SmartCard GetHexNumber(this Identifier id) => GetHexNumber(id.Data);

    public static Wiegand GetW24(this Identifier id) => GetW24(id.Data);

    public static Wiegand GetW32(this Identifier id) => GetW32(id.Data);

    public static Wiegand GetW24d(this Identifier id) => GetW24d(id.Data);

    public static Wiegand GetW32d(this Identifier id) => GetW32d(id.Data);

    public static SmartCard GetHidNumber(this Identifier id) => GetHidNumber(id.Data);

    public static SmartCard GetHidHex(this Identifier id) => GetHidHex(id.Data);

    public static Wiegand GetHidW24(this Identifier id) => GetHidW24(id.Data);

    public static Wiegand GetHidW32(this Identifier id) => GetHidW32(id.Data);

    /// <summary>
    /// Example: [0x01, 0x02] gives Card "258"; key fields are left empty.
    /// </summary>
    public static SmartCard GetNumber(this byte[] data) => new() { Card = new System.Numerics.BigInteger(data, true, true).ToString(), Block = 0, KeyA = "", KeyB = "" };

    /// <summary>
    /// Each byte becomes two uppercase hex digits, e.g. [0x0A, 0xFF] gives "0AFF"; empty data gives
    /// "".
    /// </summary>
    public static SmartCard GetHexNumber(this byte[] data) => new() { Card = data.Aggregate("", (x, y) => x + $"{y:X2}"), Block = 0, KeyA = "", KeyB = "" };

    public static Wiegand GetW24(this byte[] data) {
        var result = new Wiegand();
        // The card is the last two bytes. Example: [0x12, 0x34, 0x56] gives card 0x3456 (13398)
        // and facility 0x12 (18); with fewer than three bytes the whole array is the card.
        var card = data.Length > 2 ? new System.Numerics.BigInteger(data[^2..], true, true).ToString("X2") : new System.Numerics.BigInteger(data, true, true).ToString("X2");
        result.Card = uint.Parse(card, System.Globalization.NumberStyles.HexNumber);
        var facility = data.Length < 3 ? "0" : new System.Numerics.BigInteger(data[^3..^2], true, true).ToString("X2");
        result.Facility = uint.Parse(facility, System.Globalization.NumberStyles.HexNumber);
        result.Size = 3;
        return result;
    }

    public static Wiegand GetW32(this byte[] data) {
        var result = new Wiegand();
        result.Card = uint.Parse(data.Length > 2 ? new System.Numerics.BigInteger(data[^2..], true, true).ToString("X2") : new System.Numerics.BigInteger(data, true, true).ToString("X2"), System.Globalization.NumberStyles.HexNumber);
        // The facility is the two bytes before the card, used only with at least four bytes; with
        // three bytes the first byte is ignored and the facility is 0.
        var facility = data.Length < 4 ? "0" : new System.Numerics.BigInteger(data[^4..^2], true, true).ToString("X2");
        result.Facility = uint.Parse(facility, System.Globalization.NumberStyles.HexNumber);
        result.Size = 4;
        return result;
    }

    /// <summary>
    /// No facility here: the card is the last three bytes, or the whole array if it is shorter.
    /// </summary>
    public static Wiegand GetW24d(this byte[] data) =>
        new() { Card = uint.Parse(data.Length > 3 ? new System.Numerics.BigInteger(data[^3..], true, true).ToString("X2") : new System.Numerics.BigInteger(data, true, true).ToString("X2"), System.Globalization.NumberStyles.HexNumber), Size = 3 };

    /// <summary>
    /// The card is the last four bytes, which still fit in a uint.
    /// </summary>
    public static Wiegand GetW32d(this byte[] data) =>
        new() { Card = uint.Parse(data.Length > 4 ? new System.Numerics.BigInteger(data[^4..], true, true).ToString("X2") : new System.Numerics.BigInteger(data, true, true).ToString("X2"), System.Globalization.NumberStyles.HexNumber), Size = 4 };

    public static SmartCard GetHidNumber(this byte[] data) => data.InvertBits()
       .GetNumber();

    public static SmartCard GetHidHex(this byte[] data) => data.InvertBits()
       .GetHexNumber();

    public static Wiegand GetHidW24(this byte[] data) => data.InvertBits()
       .GetW24();

    public static Wiegand GetHidW32(this byte[] data) => data.InvertBits()
       .GetW32();

    /// <summary>
    /// Returns a new array of complements, e.g. 0x0F becomes 0xF0; the input is not changed.
    /// </summary>
    private static byte[] InvertBits(this byte[] data) => data.Select(b => (byte)~b)
       .ToArray();
}

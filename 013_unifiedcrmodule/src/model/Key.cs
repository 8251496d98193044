/*
 * Key turns hex text into six bytes, and Identifier carries raw identifier bytes.
 */
namespace unifiedcr.module.model;

public record struct Key(string KeyHex) {
    public int Length => 6;

    public byte[] ToArray() {
        var result = new byte[Length];
        // Reads the first twelve hex characters in pairs; later characters are ignored.
        for (int i = 0; i < (2 * Length); i += 2) {
            result[i / 2] = byte.Parse($"{KeyHex[i]}{KeyHex[i + 1]}",
                                       System.Globalization.NumberStyles.HexNumber);
        }
        return result;
    }
}

public record Identifier(byte[] Data);

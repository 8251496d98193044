/*
 * Splits Wiegand card numbers into facility and code, and joins them back, for one card format.
 * Create picks the total bit length and code width, and any unknown format number falls back to 34
 * bits with 16 code bits. TryParse reads an 8-byte big-endian word and splits it at the code
 * width, and ConvertToInt does the reverse.
 */
namespace NoderEw2.NoderEw2Run.CardParser
{
    /// <summary>
    /// Wiegand value = facility bits above code bits, stored in 8 bytes, most significant first.
    /// </summary>
    internal class BaseParser
    {
        private readonly CardFormat _format;
        private readonly int _bits;
        private readonly int _codeBits;

        private BaseParser(CardFormat format, int bits, int codeBits)
        {
            _format = format;
            _bits = bits;
            _codeBits = codeBits;
        }

        internal static BaseParser Create(int format)
        {
            switch ((CardFormat)format)
            {
                case CardFormat.WIEGAND37: return new BaseParser(CardFormat.WIEGAND37, 37, 19);
                case CardFormat.WIEGAND50: return new BaseParser(CardFormat.WIEGAND50, 50, 32);
                // Code width equals total bits here, so UsePrefix is true for this format.
                case CardFormat.WIEGAND32: return new BaseParser(CardFormat.WIEGAND32, 32, 32);
                default: return new BaseParser(CardFormat.WIEGAND34, 34, 16);
            }
        }

        /// <summary>A format without facility bits keeps a code-0 record in front.</summary>
        internal bool UsePrefix => _bits == _codeBits;

        internal byte GetBitsCount() => (byte)_bits;

        internal byte Get304047Byte() => (byte)_format;

        /// <summary>
        /// For example, with 16 code bits, facility 5 and code 1000 give (5&lt;&lt;16)|1000 =
        /// 328680. Code bits above the width are masked off, but facility is not.
        /// </summary>
        internal ulong ConvertToInt(ulong facility, ulong code) => (facility << _codeBits) | (code & ((1UL << _codeBits) - 1));

        internal bool TryParse(byte[] data, int idx, out long facility, out long card)
        {
            facility = card = 0;
            // Returns false only when fewer than 8 bytes follow idx. A null array throws.
            if (idx < 0 || data.Length < idx + 8) return false;
            ulong v = 0;
            for (var i = 0; i < 8; i++) v = (v << 8) | data[idx + i];
            card = (long)(v & ((1UL << _codeBits) - 1));
            facility = (long)(v >> _codeBits);
            return true;
        }
    }
}

/*
 * Converts card codes between the ten-hex-digit form of web API card records and separate facility
 * and number values, and back. Codes are checked with IsValidCardCode first. The list helpers skip
 * invalid cards, while the single-code parsers throw ArgumentException.
 */
namespace QuadeDor
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using WebAPI;
    internal static class UserCardExtensions
    {
        internal static bool IsValidCardCode(this string code)
        {
            // Exactly ten uppercase hex digits; lowercase letters or any other length fail.
            return code != null && Regex.Match(code, "^[0-9A-F]{10}$").Success;
        }

        internal static IEnumerable<CardDetails> GetValidCards(this IEnumerable<CardDetails> cards)
        {
            if (cards == null)
                throw new ArgumentNullException("cards");
            return cards.Where(c => c.Code.IsValidCardCode());
        }

        internal static string GetCardNumberParam(this IEnumerable<CardDetails> cards)
        {
            return string.Join(" ", GetValidCards(cards).Select(c => c.Code.GetCardNumber()));
        }

        internal static string GetFacilityCodeParam(this IEnumerable<CardDetails> cards)
        {
            return string.Join(" ", GetValidCards(cards).Select(c => c.Code.GetFacilityCode()));
        }

        internal static long GetCardNumber(this string code)
        {
            if (code == null)
                throw new ArgumentNullException("code");
            if (!code.IsValidCardCode())
                throw new ArgumentException(string.Format("Invalid code {0}", code), "code");
            long cardNumber = long.Parse(code, NumberStyles.HexNumber);
            // Values above 0xFFFFFF are kept whole. Smaller ones hold a facility in bits 16 to 23
            // and a number in the low 16 bits. "0000123456" is 0x123456, so the number is 0x3456 =
            // 13398.
            return cardNumber > 0xFFFFFF ? cardNumber : cardNumber & 0xFFFF;
        }

        internal static byte GetFacilityCode(this string code)
        {
            if (code == null)
                throw new ArgumentNullException("code");
            if (!code.IsValidCardCode())
                throw new ArgumentException(string.Format("Invalid code {0}", code), "code");
            long cardNumber = long.Parse(code, NumberStyles.HexNumber);
            // Same split as GetCardNumber: "0000123456" gives 0x12 = 18, while a code above
            // 0xFFFFFF has facility 0.
            return (byte)(cardNumber <= 0xFFFFFF ? cardNumber >> 16 : 0L);
        }

        internal static string GetName(this SharpUtils.User.Card card)
        {
            // Facility 18 with code 13398 gives "(18)13398".
            return string.Format("({0}){1}", card.Facility, card.Code);
        }

        /// <summary>
        /// This is the reverse of GetCardNumber and GetFacilityCode. Facility 18 with code 13398
        /// gives "0000123456". A code too big for ushort with facility 0 is written whole as at
        /// least 10 hex digits. With another facility such a code, a facility too big for byte,
        /// and a non-numeric code give null, as the facility would be lost.
        /// </summary>
        internal static string GetValvafenCode(this SharpUtils.User.Card card)
        {
            const string FORMAT_8N = "{0:X6}{1:X4}";
            if (card == null)
                throw new ArgumentNullException("card");
            if (card.Facility == null)
                throw new ArgumentException("Facility is null", "card");
            if (card.Code == null)
                throw new ArgumentException("Code is null", "card");
            ushort byteNumber;
            byte byteFacility;
            if (ushort.TryParse(card.Code, out byteNumber) && byte.TryParse(card.Facility, out byteFacility))
                return string.Format(FORMAT_8N, byteFacility, byteNumber);
            long longNumber;
            if (long.TryParse(card.Code, out longNumber) && byte.TryParse(card.Facility, out byteFacility) && byteFacility == 0)
                return string.Format("{0:X10}", longNumber);
            return null;
        }
    }
}

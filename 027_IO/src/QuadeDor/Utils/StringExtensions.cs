/*
 * Two string helpers: one tests for any of '<', '>' or '|', and the other Base64-encodes the
 * text's UTF-8 bytes.
 */
using System;
using System.Text;

namespace QuadeDor.Utils
{
    internal static class StringExtensions
    {
        private static readonly char[] RESTRICTED_CHARACTERS = { '<', '>', '|' };

        internal static bool HasRestrictedCharacrters(this string value)
        {
            return value.IndexOfAny(RESTRICTED_CHARACTERS) != -1;
        }

        internal static string ToBase64(this string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }
    }
}

/*
 * Extracts a card number from a reader's text. The regex and the match index depend on the reader
 * type.
 */
using System;
using System.Text.RegularExpressions;

namespace QuadeDor.run.Utils
{
    internal static class ParserCards
    {
        /// <summary>
        /// Shared across calls and replaced on every Parse, so each call uses only the pattern
        /// chosen for its own reader type.
        /// </summary>
        private static Regex _formatCards;

        internal static String Parse( String type_reader, String data )
        {
            int indexInRegex = 0;
            String card = String.Empty;
            switch ( type_reader )
            {
                case "PERCOS20V2_READER":
                    _formatCards = new Regex("\\d[\\d]+[\\d+].\\w");
                    // For this reader type, the card is the third match in the text.
                    indexInRegex = 2;
                    break;
                case "ZALRIFEN_HOST":
                    _formatCards = new Regex("[\\(\\d]+[\\d]");
                    indexInRegex = 0;
                    break;
                default:
                    _formatCards = null;
                    break;
            }
            // An unknown type clears the regex, so no card is parsed and the result stays empty.
            if ( _formatCards != null )
            {
                MatchCollection m = _formatCards.Matches( data );
                // Takes the match at the chosen index, so the text must contain at least
                // indexInRegex + 1 matches.
                card = m[indexInRegex].Value;
            }
            return card;
        }
    }
}

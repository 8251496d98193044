/*
 * Maps numeric access type codes to a label and a display color, and exposes the lowest and
 * highest codes present. The table is built once in the static constructor, and GetAcsColor only
 * reads it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace QuadeDor
{
    internal static class WrapperUtils
    {
        private static Dictionary<int, Tuple<string, Color>> _acsTypeToNameAndColor;
        internal static int MaxAcsTypeDigit { get; private set; }
        internal static int MinAcsTypeDigit { get; private set; }

        static WrapperUtils()
        {
            // Keys run from 1 to 22 without gaps, and each is paired with a different color.
            _acsTypeToNameAndColor = new Dictionary<int, Tuple<string, Color>>
            {
                {1, Tuple.Create("Read only",Color.White)},
                {2, Tuple.Create("Card and Pass",Color.DarkOrange)},
                {3, Tuple.Create("Card",Color.Chocolate)},
                {4, Tuple.Create("Card or Pass",Color.Peru)},
                {5, Tuple.Create("FP",Color.Cyan)},
                {6, Tuple.Create("FP and Pass",Color.Turquoise)},
                {7, Tuple.Create("FP or Card",Color.MediumAquamarine)},
                {8, Tuple.Create("FP and Card",Color.LightSeaGreen)},
                {9, Tuple.Create("FP and Pass and Card",Color.Teal)},
                {10, Tuple.Create("Face or FP or Card or Pass",Color.Firebrick)},
                {11, Tuple.Create("Face and FP",Color.IndianRed)},
                {12, Tuple.Create("Face and Pass",Color.Tomato)},
                {13, Tuple.Create("Face and Card",Color.LightSalmon)},
                {14, Tuple.Create("Face",Color.PeachPuff)},
                {15, Tuple.Create("Employee no and Pass",Color.SlateBlue)},
                {16, Tuple.Create("FP or Pass",Color.MediumOrchid)},
                {17, Tuple.Create("Employee and FP",Color.Thistle)},
                {18, Tuple.Create("Employee and FP and Pass",Color.LavenderBlush)},
                {19, Tuple.Create("Face and FP and Card",Color.OliveDrab)},
                {20, Tuple.Create("Face and Pass and FP",Color.YellowGreen)},
                {21, Tuple.Create("Employee and Face",Color.PaleGreen)},
                {22, Tuple.Create("Face or Face and Card",Color.GreenYellow)},
            };
            // These are derived from the keys, so with this table Max is 22 and Min is 1, and they
            // follow any change to the entries.
            MaxAcsTypeDigit = _acsTypeToNameAndColor.Max(t => t.Key);
            MinAcsTypeDigit = _acsTypeToNameAndColor.Min(t => t.Key);
        }

        internal static Color GetAcsColor(int type)
        {
            Tuple<string, Color> acsNameColor;
            // Codes outside the table, such as 0 or 23, fall back to Black, which no entry uses.
            return _acsTypeToNameAndColor.TryGetValue(type, out acsNameColor) ? acsNameColor.Item2 : Color.Black;
        }
    }
}

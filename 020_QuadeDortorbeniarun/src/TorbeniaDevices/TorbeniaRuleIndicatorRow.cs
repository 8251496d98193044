/*
 * One indicator row of a rule: it maps a value from MinValue..MaxValue linearly onto
 * MinScale..MaxScale and gives its color as "r:g:b", for example "255:0:0".
 */
using System;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    internal class TorbeniaRuleIndicatorRow
    {
        #region fields

        private const string COLOR_PATTERN = "{0}:{1}:{2}";

        #endregion

        #region properties

        internal int Number    { get; private set; }
        internal double MinValue  { get; private set; }
        internal double MaxValue  { get; private set; }
        internal int MinScale  { get; private set; }
        internal int MaxScale  { get; private set; }
        internal byte ColorRed   { get; private set; }
        internal byte ColorGreen { get; private set; }
        internal byte ColorBlue  { get; private set; }

        internal string GetColorStr
        {
            get { return String.Format(COLOR_PATTERN, ColorRed, ColorGreen, ColorBlue); }
        }

        #endregion

        #region ctor

        internal TorbeniaRuleIndicatorRow(int number, double minValue, double maxValue, int minScale, int maxScale, byte colorRed, byte colorGreen, byte colorBlue)
        {
            Number = number;
            MinValue = minValue;
            MaxValue = maxValue;
            MinScale = minScale;
            MaxScale = maxScale;
            ColorRed = colorRed;
            ColorGreen = colorGreen;
            ColorBlue = colorBlue;
        }

        #endregion

        internal int FitValue(double originalValue)
        {
            // Both lengths use absolute distances. With values 0 to 50 on a scale of 0 to 100,
            // 12.5 gives 25, 60 gives 120 because nothing is clamped, and -10 gives 20 rather than
            // -20.
            double visualLength = MaxScale  - MinScale,
                    originalLength = Math.Abs(MaxValue - MinValue),
                    fromMinValueToMyValue = Math.Abs(originalValue - MinValue);

            // Rounds halves away from zero, so a result of 2.5 becomes 3.
            return (int)Math.Round(MinScale + (fromMinValueToMyValue / originalLength) * visualLength,
                             MidpointRounding.AwayFromZero);
        }
    }
}

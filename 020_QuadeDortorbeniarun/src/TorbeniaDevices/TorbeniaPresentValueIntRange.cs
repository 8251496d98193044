/*
 * Range over int values, with strings parsed by Int32.TryParse, so out-of-range numbers fail to
 * convert.
 */
using System;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    internal class TorbeniaPresentValueIntRange : TorbeniaPresentValueRange<int>
    {
        internal TorbeniaPresentValueIntRange(int minValue, int maxValue)
            : base(minValue, maxValue)
        { }

        protected override bool ConvertValue(string strValue, out int value)
        {
            return Int32.TryParse(strValue, out value);
        }
    }
}

/*
 * Range over double values, with strings parsed by Double.TryParse in the current culture before
 * the bounds are checked.
 */
using System;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    internal class TorbeniaPresentValueFloatRange : TorbeniaPresentValueRange<Double>
    {
        public TorbeniaPresentValueFloatRange(Double minValue, Double maxValue)
            : base(minValue, maxValue)
        { }

        protected override bool ConvertValue(string strValue, out Double value)
        {
            return Double.TryParse(strValue, out value);
        }
    }
}

/*
 * Generic range check in which a subclass parses the string and CompareTo tests it against both
 * bounds inclusively. For example, a range of 0 to 10 accepts "0" and "10" and rejects "11" and
 * "abc". MinValue and MaxValue are strings so they can be put straight into messages.
 */
using System;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    internal abstract class TorbeniaPresentValueRange<T> : ITorbeniaPresentValueRange
        where T : struct, IComparable
    {
        private T _minValue;
        private T _maxValue;

        public string MinValue { get { return _minValue.ToString(); } }
        public string MaxValue { get { return _maxValue.ToString(); } }

        internal TorbeniaPresentValueRange(T minValue, T maxValue)
        {
            _minValue = minValue;
            _maxValue = maxValue;
        }

        protected abstract bool ConvertValue(string strValue, out T value);

        public bool IsValueInRange(string strValue)
        {
            T val;
            return ConvertValue(strValue, out val)
                && CheckValue(val);
        }

        protected bool CheckValue(T value)
        {
            return value.CompareTo(_minValue) >= 0
                && value.CompareTo(_maxValue) <= 0;
        }
    }
}

/*
 * Wraps a decoded register value together with its raw bytes before and after operations. It
 * precomputes a sign flag and either an unsigned magnitude (bool and integer types) or a double
 * (float, double, decimal) so values of different numeric types can be ordered. The constructor
 * runs analize and throws for any other type. CompareTo compares directly when the other object
 * has Value's exact type. Otherwise it takes the other side's sign and magnitude, from a
 * RegisterValue or from analize, and orders first by sign and then by magnitude. Equals,
 * GetHashCode and ToString delegate to Value.
 */
using System;
using System.Reflection.Emit;

namespace QuadeDor
{
    internal sealed class RegisterValue : IComparable
    {
        #region Variables

        internal readonly object Value;
        internal readonly bool IsNegative;
        internal readonly bool IsFloating;
        /// <summary>
        /// After construction exactly one of AbsoluteUlong and ValueDouble is non-null: the
        /// magnitude for bool and integer types, or the double for floating types.
        /// </summary>
        internal readonly ulong? AbsoluteUlong;
        internal readonly double? ValueDouble;

        /// <summary>
        /// The bytes as read and the bytes after operations, both stored as passed.
        /// </summary>
        internal readonly byte[] InitialRaw;
        internal readonly byte[] PostOperatedRaw;

        #endregion

        #region Constructors

        internal RegisterValue(object value, byte[] initialRaw, byte[] postOperatedRaw)
        {
            Value = value;

            // A value of any other type, including sbyte, makes analize return false and the
            // constructor throw. A null value throws NullReferenceException inside analize.
            if (!analize(value, out AbsoluteUlong, out ValueDouble, out IsNegative, out IsFloating))
                throw new InvalidOperationException("Unexpected numeric type! " + value.GetType().Name);

            InitialRaw = initialRaw;
            PostOperatedRaw = postOperatedRaw;
        }

        #endregion

        #region Methods

        private static bool analize(
            object value, out ulong? absoluteUlong, out double? valueDouble, out bool isNegative, out bool isFloating)
        {
            absoluteUlong = null;
            valueDouble = null;
            isNegative = false;
            isFloating = false;

            // bool maps to 1 or 0 through Convert.ToUInt64, and these unsigned types never set
            // isNegative.
            if (value.GetType() == typeof(bool) ||
                value.GetType() == typeof(byte) ||
                value.GetType() == typeof(UInt16) ||
                value.GetType() == typeof(UInt32) ||
                value.GetType() == typeof(UInt64))
                absoluteUlong = Convert.ToUInt64(value);

            else if (value.GetType() == typeof(Int16))
            {
                var val = (Int16)value;
                isNegative = val < 0;
                // Widening to long keeps Int16.MinValue in range for Math.Abs; Int32 does the same
                // below and Int64 takes its magnitude without Math.Abs.
                absoluteUlong = checked((ulong)Math.Abs((long)val));
            }
            else if (value.GetType() == typeof(Int32))
            {
                var val = (Int32)value;
                isNegative = val < 0;
                absoluteUlong = Convert.ToUInt64(Math.Abs((long)val));
            }
            else if (value.GetType() == typeof(Int64))
            {
                var val = (Int64)value;
                isNegative = val < 0;
                // Negating val + 1 stays in range at Int64.MinValue: -(MinValue + 1) is MaxValue,
                // and adding 1UL gives 2^63.
                absoluteUlong = val < 0 ? (ulong)(-(val + 1)) + 1UL : (ulong)val;
            }
            else if (value.GetType() == typeof(float))
            {
                isFloating = true;
                var val = (float)value;
                isNegative = val < 0;
                valueDouble = Convert.ToDouble(val);
            }
            else if (value.GetType() == typeof(double))
            {
                isFloating = true;
                var val = (double)value;
                isNegative = val < 0;
                valueDouble = (double)value;
            }
            else if (value.GetType() == typeof(decimal))
            {
                isFloating = true;
                var val = (decimal)value;
                isNegative = val < 0;
                valueDouble = Convert.ToDouble(val);
            }
            else return false;

            return true;
        }
        #endregion

        #region override

        /// <summary>
        /// Returns true when obj has Value's exact type and Value.Equals it, or when obj is a
        /// RegisterValue with an equal Value. Boxed equality is type-strict, so (ushort)5 does not
        /// equal int 5.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (obj.GetType() != Value.GetType() && !(obj is RegisterValue)) return false;
            return Value.Equals(obj.GetType() == Value.GetType()
                ? obj
                : (obj as RegisterValue).Value);
        }
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
        public override string ToString()
        {
            return Value.ToString();
        }

        #endregion

        #region interface IComparable

        /// <summary>
        /// An obj of the same type as Value compares directly. Two bools reach the
        /// ArgumentException because bool is not listed.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) throw new ArgumentNullException("Comparing value is null");
            var type = obj.GetType();
            if (obj.GetType() == Value.GetType())
            {
                if (type == typeof(sbyte)) return ((sbyte)Value).CompareTo((sbyte)obj);
                else if (type == typeof(byte)) return ((byte)Value).CompareTo((byte)obj);
                else if (type == typeof(Int16)) return ((Int16)Value).CompareTo((Int16)obj);
                else if (type == typeof(UInt16)) return ((UInt16)Value).CompareTo((UInt16)obj);
                else if (type == typeof(Int32)) return ((Int32)Value).CompareTo((Int32)obj);
                else if (type == typeof(UInt32)) return ((UInt32)Value).CompareTo((UInt32)obj);
                else if (type == typeof(Int64)) return ((Int64)Value).CompareTo((Int64)obj);
                else if (type == typeof(UInt64)) return ((UInt64)Value).CompareTo((UInt64)obj);
                else if (type == typeof(float)) return ((float)Value).CompareTo((float)obj);
                else if (type == typeof(decimal)) return ((decimal)Value).CompareTo((decimal)obj);
                else if (type == typeof(double)) return ((double)Value).CompareTo((double)obj);
                else
                    throw new ArgumentException("Unexpected value type (" + obj.GetType().Name + ")");
            }

            ulong? absUlo;
            double? valDou;
            bool isNeg;
            bool isFlo;

            // The other side's sign, magnitude and kind come from a RegisterValue or from analize.
            // An unsupported type throws ArgumentNullException naming the type.
            if (obj is RegisterValue regVal)
            {
                absUlo = regVal.AbsoluteUlong;
                valDou = regVal.ValueDouble;
                isNeg = regVal.IsNegative;
                isFlo = regVal.IsFloating;
            }
            else if (!analize(obj, out absUlo, out valDou, out isNeg, out isFlo))
                throw new ArgumentNullException("Comparing value type '" + obj.GetType().Name + "' is unexpected!");

            // When the signs differ they decide the order: the negative side is smaller, so -1
            // against 0 gives -1.
            if (isNeg != IsNegative)
                return IsNegative && !isNeg ? -1 : 1;

            if (isFlo && IsFloating)
                return ValueDouble.Value.CompareTo(valDou.Value);

            if (!isFlo && !IsFloating)
            {
                // When both are integral, the magnitudes become signed doubles, so values above
                // 2^53 that are close together may compare equal.
                var parsedThis = Convert.ToDouble(AbsoluteUlong) * (IsNegative ? -1 : 1);
                var parsedThat = Convert.ToDouble(absUlo) * (isNeg ? -1 : 1);

                return parsedThis.CompareTo(parsedThat);
            }

            double fVal, uVal;
            if (isFlo)
            {
                // Despite the names, uVal always holds this value and fVal the other one. The sign
                // is shared because unequal signs returned earlier, so isNeg applies to either
                // side.
                uVal = AbsoluteUlong.Value * (isNeg ? -1.0 : 1.0);
                fVal = valDou.Value;
            }
            else
            {
                fVal = absUlo.Value * (isNeg ? -1.0 : 1.0);
                uVal = ValueDouble.Value;
            }

            return uVal.CompareTo(fVal);
        }

        #endregion
    }
}

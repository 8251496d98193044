/*
 * Provides the fixed-length containers and conversion helpers the managed record classes use with
 * native structs. BS2NetValueArray holds value-type slots that callers can read and write.
 * BS2NetRefArray pre-fills reference-type slots and offers only a getter, so converters fill those
 * objects in place. BS2NetUtils encodes strings into fixed byte buffers, converts DateTime to and
 * from unsigned second counts based on TimeZero, and turns raw bytes into a marshalled structure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace BS2Net
{
    /// <summary>
    /// Length is fixed at construction. Fill and the indexer change contents but never the size.
    /// </summary>
    public class BS2NetValueArray<T> : IEnumerable<T>
        where T : struct
    {
        private T[] m_array;

        public BS2NetValueArray()
        {
            this.m_array = new T[0];
        }

        public BS2NetValueArray(int length)
        {
            this.m_array = new T[length];
        }

        /// <summary>
        /// Slot i receives func(i), called once for each index in ascending order.
        /// </summary>
        public BS2NetValueArray(int length, Func<int, T> func)
        {
            this.m_array = new T[length];

            for (int i = 0; i < length; i++)
            {
                this.m_array[i] = func(i);
            }
        }

        public int Count { get { return this.m_array.Length; } }
        public T this[int index] {
            get
            {
                return this.m_array[index];
            }
            set
            {
                this.m_array[index] = value;
            }
        }

        public virtual IEnumerator<T> GetEnumerator()
        {
            // The cast selects the generic enumerator of T[]; the array's own GetEnumerator is the
            // non-generic one.
            return ((IEnumerable<T>)this.m_array).GetEnumerator();
        }
        public virtual System.Collections.IEnumerator IEnumerableGetEnumerator()
        {
            return this.m_array.GetEnumerator();
        }
        /// <summary>
        /// The explicit non-generic member forwards to the virtual public method, so an override in
        /// a subclass also applies to non-generic enumeration.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return IEnumerableGetEnumerator();
        }

        public override string ToString()
        {
            StringBuilder builder = null;

            builder = new StringBuilder();

            builder.Append("[");
            for (int i = 0; i < this.m_array.Length; i++)
            {
                builder.Append(this.m_array[i]);
                builder.Append(" ");
            }
            // The trailing space is removed only when elements were appended. For example,
            // contents 1, 2, 3 give "[1 2 3]" and an empty array gives "[]".
            if (m_array.Length > 0)
            {
                builder.Remove(builder.Length - 1, 1);
            }
            builder.Append("]");

            return builder.ToString();
        }

        /// <summary>
        /// Copies source[i] into slot i for every index of source. A shorter source leaves the
        /// remaining slots untouched. A longer one throws IndexOutOfRangeException once i reaches
        /// Count, after the earlier slots are already written.
        /// </summary>
        public void Fill(T[] source)
        {
            if (source == null)
            {
                throw new ArgumentNullException();
            }

            for (int i = 0; i < source.Length; i++)
            {
                T value = source[i];

                this.m_array[i] = value;
            }
        }
    }

    public class BS2NetRefArray<T> : IEnumerable<T>
        where T : class, new()
    {
        private T[] m_array;

        public BS2NetRefArray()
        {
            this.m_array = new T[0];
        }

        /// <summary>
        /// Every slot gets its own new T(), so no element is null and converters can write into the
        /// elements directly.
        /// </summary>
        public BS2NetRefArray(int length)
        {
            this.m_array = new T[length];

            for (int i = 0; i < length; i++)
            {
                this.m_array[i] = new T();
            }
        }

        public BS2NetRefArray(int length, Func<int, T> func)
        {
            if (func == null)
            {
                throw new ArgumentNullException("func");
            }

            this.m_array = new T[length];

            for (int i = 0; i < length; i++)
            {
                T value = func(i);
                // A null element is rejected with its slot index in the parameter name, keeping
                // the same no-null rule as the length constructor.
                if (value == null)
                {
                    throw new ArgumentNullException(String.Format("this[{0}]", i));
                }

                this.m_array[i] = value;
            }
        }

        public int Count { get { return this.m_array.Length; } }

        /// <summary>
        /// Get-only, so slots cannot be replaced and references handed out stay tied to this array.
        /// </summary>
        public T this[int index] {
            get
            {
                return this.m_array[index];
            }
        }

        public virtual IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)this.m_array).GetEnumerator();
        }
        public virtual System.Collections.IEnumerator IEnumerableGetEnumerator()
        {
            return this.m_array.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return IEnumerableGetEnumerator();
        }

        public override string ToString()
        {
            StringBuilder builder = null;

            builder = new StringBuilder();

            builder.Append("[");
            for (int i = 0; i < this.m_array.Length; i++)
            {
                // Each element is appended through its ToString, so a class without an override
                // prints its type name.
                builder.Append(this.m_array[i]);
                builder.Append(" ");
            }
            if (m_array.Length > 0)
            {
                builder.Remove(builder.Length - 1, 1);
            }
            builder.Append("]");

            return builder.ToString();
        }
    }

    public static partial class BS2NetUtils
    {
        private static DateTime m_timeZero;

        static BS2NetUtils()
        {
            // TimeZero is 1970-01-01 with unspecified Kind. All four time conversions count
            // seconds from it.
            m_timeZero = new DateTime(1970, 1, 1);
        }

        /// <summary>
        /// Uses the same encoding path as StringToCharArray, but with the UTF-8 code page instead
        /// of 1252.
        /// </summary>
        public static unsafe void StringToUTF8CharArray(string source, sbyte* result, int resultLength)
        {
            StringToEncodedCharArray(source, result, resultLength, System.Text.Encoding.UTF8.CodePage);
        }
        /// <summary>
        /// Reinterprets the buffer as sbyte* so byte-typed native fields reuse the 1252 encoder.
        /// </summary>
        public static unsafe void StringToCharArray(string source, byte* result, int resultLength)
        {
            StringToCharArray(source, (sbyte*)result, resultLength);
        }
        public static unsafe void StringToCharArray(string source, sbyte* result, int resultLength)
        {
            StringToEncodedCharArray(source, result, resultLength, 1252);
        }
        public static unsafe void CharArrayToString(byte* source, int sourceLength, out string result)
        {
            CharArrayToString((sbyte*)source, sourceLength, out result);
        }
        /// <summary>
        /// Convenience wrapper that returns the value produced by the out-parameter overload.
        /// </summary>
        public static unsafe string CharArrayToString(sbyte* source, int sourceLength)
        {
            string result = null;

            CharArrayToString(source, sourceLength, out result);

            return result;
        }

        /// <summary>
        /// Returns whole seconds after TimeZero. Inputs at or before it give 0, fractions are
        /// truncated, and anything at or past uint.MaxValue seconds is clamped to 0xFFFFFFFE. For
        /// example, 1970-01-01 00:01:30.7 gives 90. The input's Kind is ignored, so no time zone
        /// conversion is applied.
        /// </summary>
        public unsafe static uint DateTimeToBS2TimeStamp(DateTime dateTime)
        {
            uint result;

            if (dateTime.Ticks > TimeZero.Ticks)
            {
                double temp = (dateTime - TimeZero).TotalSeconds;

                if (temp >= uint.MaxValue)
                {
                    result = 0xFFFFFFFE;
                }
                else
                {
                    result = (uint)temp;
                }
            }
            else
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Adds the seconds to TimeZero. Because 0 maps back to TimeZero itself, a date clamped to
        /// 0 on the way in returns as 1970-01-01.
        /// </summary>
        public unsafe static DateTime BS2TimeStampToDateTime(uint time)
        {
            return TimeZero.AddSeconds(time);
        }

        /// <summary>
        /// Same as DateTimeToBS2TimeStamp, except that overflow clamps to uint.MaxValue instead of
        /// 0xFFFFFFFE.
        /// </summary>
        public static unsafe uint DateTimeToBS2DateTime(DateTime dateTime)
        {
            uint result;

            if (dateTime.Ticks > TimeZero.Ticks)
            {
                double temp = (dateTime - TimeZero).TotalSeconds;

                if (temp >= uint.MaxValue)
                {
                    result = uint.MaxValue;
                }
                else
                {
                    result = (uint)temp;
                }
            }
            else
            {
                result = 0;
            }

            return result;
        }

        public static unsafe DateTime BS2DateTimeToDateTime(uint time)
        {
            return TimeZero.AddSeconds(time);
        }

        /// <summary>
        /// Copies the first Marshal.SizeOf(TResult) bytes of src into unmanaged memory and builds a
        /// TResult from them. If src is shorter than that size, Marshal.Copy throws, and any extra
        /// bytes are ignored. The finally block frees the buffer on both paths.
        /// </summary>
        public static TResult MarshalAs<TResult>(byte[] src)
        {
            int structureSize = Marshal.SizeOf(typeof(TResult));

            IntPtr pointer = Marshal.AllocHGlobal(structureSize);
            try
            {
                Marshal.Copy(src, 0, pointer, structureSize);

                return (TResult)Marshal.PtrToStructure(pointer, typeof(TResult));
            }
            finally
            {
                Marshal.FreeHGlobal(pointer);
            }
        }

        public static DateTime TimeZero { get { return m_timeZero; } }
    }
}

/*
 * Loads bit-layout definitions for cards from FormatsCard.xml in the application base directory
 * and checks each layout for consistency. GetFormatsCard deserializes the file into a FormatsCard
 * whose Formats array holds one Format per layout. CheckOnInvalidFormat returns true when a layout
 * is invalid and false when it passes, so callers reject on true.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;

namespace QuadeDor.Cards.CustomFormats
{
    public class FormatsCard
    {
        [XmlArrayItem(typeof(Format))]
        public Format[] Formats;
    }

    public class Format
    {
        public byte W_BitsOnCard;
        public byte W_BitsForEven;
        public byte W_BitsForOdd;
        public byte W_NumBitsInFC;
        public byte W_IndexFCBegin;
        public byte W_NumBitsInCardNumber;
        public byte W_IndexCardNumberBegin;
    }

    static class CustomCard
    {
        internal const int MaxExtFormats = 4;

        /// <summary>
        /// The byte fields are promoted to int, so their sums cannot wrap. Example: a 26-bit card
        /// with FC 8 bits at index 1 and card number 16 bits at index 9 passes every check.
        /// </summary>
        internal static bool CheckOnInvalidFormat(Format format)
        {
            if (format.W_BitsOnCard < format.W_NumBitsInCardNumber + format.W_NumBitsInFC)
            {
                // Общее число бит в форматах FC и CardNumber больше, чем число бит в Card
                Trace.WriteLine("apl2. Wrong number of bits");
                return true;
            }

            if (format.W_IndexCardNumberBegin + format.W_NumBitsInCardNumber > format.W_BitsOnCard)
            {
                Trace.WriteLine("apl2. Wrong number of bits");
                return true;
            }

            // When both start indexes are zero, the overlap test is skipped.
            if (format.W_IndexFCBegin != 0 || format.W_IndexCardNumberBegin != 0)
            {
                // Проверяем правильность задания bit-ных смещений
                if (format.W_IndexFCBegin >= format.W_IndexCardNumberBegin)
                {
                    // The card number comes first, so it must end at or before the FC start. For
                    // example, starting at 1 with 16 bits it ends at 17, so FC may start at 17 but
                    // not 16.
                    if (format.W_IndexCardNumberBegin + format.W_NumBitsInCardNumber > format.W_IndexFCBegin)
                    {
                        Trace.WriteLine("apl2. Incorrect position of bits of numbers Card or FC");
                        return true;
                    }
                }
                else
                {
                    if (format.W_IndexFCBegin + format.W_NumBitsInFC > format.W_IndexCardNumberBegin)
                    {
                        Trace.WriteLine("apl2.  Incorrect position of bits of numbers Card or FC");
                        return true;
                    }
                }
            }

            // Parity bit counts must be strictly below the data bits. With 24 data bits, a value
            // of 24 fails. These two checks return without a trace message.
            if (format.W_BitsForEven >= format.W_NumBitsInCardNumber + format.W_NumBitsInFC)
                return true;
            if (format.W_BitsForOdd >= format.W_NumBitsInCardNumber + format.W_NumBitsInFC)
                return true;

            return false;
        }

        internal static FormatsCard GetFormatsCard()
        {
            try
            {
                using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "\\FormatsCard.xml",
                    FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(FormatsCard));
                    return (FormatsCard)ser.Deserialize(fs);
                }
            }
            catch
            {
                Trace.WriteLine("apl2. Wrong XML document");
                return null;
            }
        }
    }
}

/*
 * Turns raw bytes read from a card into a ReadCardData value, either as a fixed-width hex string
 * or as a Wiegand facility code and card number. Both subclasses first fold the leading bytes into
 * a ulong, most significant byte first. Which interpretation applies is fixed when the object is
 * constructed, so callers only call Convert.
 */
using ExtentionLib;
using System;
using System.Runtime.CompilerServices;

namespace ExtentionLib
{
    internal abstract class CardDataInterpretation
    {
        internal abstract PersonExtentions.ReadCardData Convert(byte[] ulongBytes);
    }

    internal class HEXInterpretation : CardDataInterpretation
    {
        /// <summary>
        /// Number of leading bytes to use; the constructor keeps it between 2 and 8, so the value
        /// always fits in a ulong.
        /// </summary>
        private readonly int _length;

        internal HEXInterpretation(int length)
        {
            if ((length < 2) || (length > 8))
            {
                throw new ArgumentOutOfRangeException("Bad length");
            }
            this._length = length;
        }

        internal override PersonExtentions.ReadCardData Convert(byte[] ulongBytes)
        {
            // If the array is shorter than _length, both the bytes read and the printed width
            // shrink to the array length.
            int length = Math.Min(this._length, ulongBytes.Length);
            ulong number = 0L;
            for (int i = 0; (i < length) && (i < ulongBytes.Length); i++)
            {
                // Use ulong explicitly to ensure correct bit shifting and operations
                number <<= 8;
                number |= ulongBytes[i];
            }

            // The facility is always "0". A width of length*2 hex digits keeps leading zeros; for
            // example, bytes {0x00,0x34,0x56} with length 2 give "0034".
            return new PersonExtentions.ReadCardData("0", number.ToString(string.Format("X{0}", length * 2)), null);
        }
    }

    internal class WiegandInterpretation : CardDataInterpretation
    {
        private readonly WiegandTypes _wiegandType;

        internal WiegandInterpretation(WiegandTypes wiegandType)
        {
            this._wiegandType = wiegandType;
        }

        internal override PersonExtentions.ReadCardData Convert(byte[] ulongBytes)
        {
            // Use an unsigned 64-bit integer for intermediate calculations
            ulong num = 0L;
            // Convert only min(8, len(ulongBytes)) bytes into the 64-bit unsigned integer
            for (int i = 0; (i < 8) && (i < ulongBytes.Length); i++)
            {
                // Only the first 8 bytes are used. Shorter input ends up in the low bits, so
                // {0x01,0x02,0x03} becomes 0x010203.
                num <<= 8;
                num |= ulongBytes[i];
            }

            uint facilityCode;
            uint cardNumber;
            switch (this._wiegandType)
            {
                case WiegandTypes.W26:
                case WiegandTypes.W26S:
                    // With num 0x010203, W26 gives facility 1 from bits 16–23 and card 515 from
                    // the low 16 bits. W32 instead takes 16 bits of facility from bits 16–31. Any
                    // higher bits are dropped.
                    facilityCode = (uint)((num >> 0x10) & 0xFF);
                    cardNumber = (uint)(num & 0xFFFF);
                    break;
                case WiegandTypes.W32:
                case WiegandTypes.W32S:
                    facilityCode = (uint)((num >> 0x10) & 0xFFFF);
                    cardNumber = (uint)(num & 0xFFFF);
                    break;
                default:
                    throw new InvalidOperationException("Unknown wiegand type");
            }

            // Convert to string and adjust for leading zeros if necessary
            switch (this._wiegandType)
            {
                case WiegandTypes.W26:
                case WiegandTypes.W32:
                    return new PersonExtentions.ReadCardData(facilityCode.ToString(), cardNumber.ToString(), null);
                case WiegandTypes.W26S:
                case WiegandTypes.W32S:
                    // The S variants give one joined string with the card padded to five digits,
                    // so facility 1 and card 515 become "100515". The facility field is set to
                    // "0".
                    return new PersonExtentions.ReadCardData("0", string.Format("{0:D}{1:D5}", facilityCode, cardNumber), null);
                default:
                    throw new InvalidOperationException("Unknown wiegand type");
            }
        }


        internal enum WiegandTypes
        {
            W26 = 0,
            W32 = 1,
            W26S = 2,
            W32S = 3
        }
    }
}

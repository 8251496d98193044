/*
 * Mirrors a native card serial number record: a card type, a byte count and a fixed 32-byte data
 * buffer. Both conversions copy all 32 bytes whatever the size says, so a size of 4 still
 * transfers the 28 trailing bytes as well.
 */
using System;

namespace BS2Net
{
    public class BS2NetCSNCard
    {
        private BS2NetCardType m_type; ///< Card type
		private byte m_size; ///< CSN byte count
		private BS2NetValueArray<byte> m_data; ///< CSN data

        public BS2NetCSNCard()
        {
            m_type = BS2NetCardType.Unknown;
            m_size = 0;
            // The buffer capacity of 32 sets how many native bytes each conversion reads or
            // writes.
            m_data = new BS2NetValueArray<byte>(32);
        }

        unsafe internal static void FromBS2CSNCard(BS2CSNCard* source, BS2NetCSNCard result)
        {
            result.m_type = (BS2NetCardType)(source->type);
            // The size is copied without being checked against the 32-byte buffer.
            result.m_size = (byte)(source->size);

            for (int i = 0; i < result.m_data.Count; i++)
                result.m_data[i] = (byte)(source->data[i]);
        }

        unsafe internal static void ToBS2CSNCard(BS2NetCSNCard source, BS2CSNCard* result)
        {
            result->type = (byte)(source.m_type);
            result->size = (byte)(source.m_size);

            for (int i = 0; i < source.m_data.Count; i++)
                result->data[i] = (byte)(source.m_data[i]);
        }

        public BS2NetCardType Type
        {
            get { return (m_type); }
            set { m_type = value; }
        }

        public byte Size
        {
            get { return (m_size); }
            set { m_size = value; }
        }

        public BS2NetValueArray<byte> Data
        {
            get { return (m_data); }
        }
    }
}

/*
 * Holds the raw bytes and type of an access card and derives a two-part big-endian card number
 * from them. The byte split depends on the card type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
namespace QuadeDor.DeviceProtocol
{
    class VirtualCard : IEqualityComparer<VirtualCard>
    {
        IEnumerable<byte> _data;
        CardType _cardType;
        /// <summary>
        /// The sequence is stored as passed, so a lazy Skip/Take sequence from Employee.Parse is
        /// evaluated again on each read.
        /// </summary>
        internal VirtualCard(IEnumerable<byte> data, CardType cardType)
        {
            this._data = data;
            this._cardType = cardType;
        }

        /// <summary>
        /// Compares the byte sequences only; the card types are not compared.
        /// </summary>
        public bool Equals(VirtualCard x, VirtualCard y)
        {
            return x._data.SequenceEqual(y._data);
        }

        public int GetHashCode(VirtualCard obj)
        {
            return ((int)_cardType + _data.Aggregate(157, (x, y) => x + y));
        }

        internal IEnumerable<byte> GetBuffer(bool useParity)
        {
            return _data;
        }

        /// <summary>
        /// w26 takes byte 0 as the high part and bytes 1 and 2 as the low part, and w34 takes two
        /// bytes for each part. For w26, bytes 05 01 02 give (5, 258); any other type gives (0, 0).
        /// </summary>
        internal Tuple<int, int> GetCard()
        {
            int nH = 0;
            int nL = 0;

            switch (this._cardType)
            {
                case CardType.w26:
                    nH = 1;
                    nL = 2;
                    break;
                case CardType.w34:
                    nH = 2;
                    nL = 2;
                    break;
            }
            int h = constructDigit(0, nH);
            int l = constructDigit(nH, nL);
            return new Tuple<int, int>(h, l);
        }

        /// <summary>
        /// The data must hold startIndex + length bytes, or First throws.
        /// </summary>
        private int constructDigit(int startIndex, int length)
        {
            int cache = 0;
            for (int i = 0; i < length; i++)
            {
                cache = cache << 8;
                cache |= _data.Skip(i + startIndex).First();
            }
            return cache;
        }
    }
}

/*
 * Value type identifying a card by type, number and facility; two cards are equal only when all
 * three match, and Equals, the operators and GetHashCode all use those same fields.
 */
using System;

namespace QuadeDor.DeviceProtocol
{
    struct CardInfo : IEquatable<CardInfo>
    {
        /// <summary>
        /// Never assigned, so it holds default values in all three fields.
        /// </summary>
        internal static readonly CardInfo None;

        internal CardType Type { get; set; }    // Тип карты

        internal ulong Number { get; set; }     // Номер карты

        internal int Facility { get; set; }

        public bool Equals(CardInfo other)
        {
            return other.Type == Type && other.Number == Number && other.Facility == Facility;
        }
        public override bool Equals(object obj)
        {
            return obj is CardInfo && Equals((CardInfo)obj);
        }
        public override int GetHashCode()
        {
            int num = 282869256;
            // Each field hash is folded in by multiply-and-add, so equal cards get equal hashes.
            num = num * -1521134295 + Type.GetHashCode();
            num = num * -1521134295 + Number.GetHashCode();
            return num * -1521134295 + Facility.GetHashCode();
        }
        public static bool operator ==(CardInfo item1, CardInfo item2)
        {
            return item1.Equals(item2);
        }
        public static bool operator !=(CardInfo item1, CardInfo item2)
        {
            return !item1.Equals(item2);
        }
    }
}

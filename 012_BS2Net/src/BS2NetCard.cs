/*
 * Wraps a native card record that starts with a smart-card flag byte, and converts its serial
 * number part only when that flag is zero.
 */
using System.Runtime.InteropServices;

namespace BS2Net
{
    public class BS2NetCard
    {
        private bool m_isSmartCard;

        private BS2NetCSNCard m_card;

        public BS2NetCard()
        {
            m_isSmartCard = false;
            m_card = new BS2NetCSNCard();
        }

        /// <summary>
        /// The flag is read from the first byte of the native record through a pointer cast. For a
        /// smart card, the held CSN object keeps its previous contents.
        /// </summary>
        unsafe internal static void FromBS2Card(BS2Card* source, BS2NetCard result)
        {
            // sbyte->bool
            result.m_isSmartCard = *(byte*)source == 0 ? false : true;

            // false
            if (*(byte*)source == 0)
                BS2NetCSNCard.FromBS2CSNCard(&source->csnCard, result.m_card);
        }

        /// <summary>
        /// For a smart card only the flag byte is written, and the native CSN area is left as it
        /// was.
        /// </summary>
        unsafe internal static void ToBS2Card(BS2NetCard source, BS2Card* result)
        {
            // bool->sbyte
            *(sbyte*)result = (sbyte)(source.m_isSmartCard ? 1 : 0);

            // false
            if (!source.m_isSmartCard)
                BS2NetCSNCard.ToBS2CSNCard(source.m_card, &result->csnCard);
        }

        public bool IsSmartCard
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (m_isSmartCard); }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_isSmartCard = value; }
        }

        public BS2NetCSNCard Card
        {
            get { return (m_card); }
        }
    }
}

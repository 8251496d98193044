using System;
using System.Linq;
using BS2Net;

namespace QuadeDor.zalrifen_run.Utils
{
    /// <summary>
    /// Platform cards and device CSN cards. Only "suprema_csn" cards (the facility the device's card events carry)
    /// convert: the card number is kept by the device as its ASCII text, zero-padded.
    /// </summary>
    internal static class CardConverter
    {
        internal const string CSN_FACILITY = "suprema_csn";

        internal static bool CheckCardType(string cardType)
        {
            BS2NetCardType type;
            return Enum.TryParse(cardType, true, out type) && Enum.IsDefined(typeof(BS2NetCardType), type);
        }

        internal static bool TryGetBS2NetCardFromCard(string facility, string code, out BS2NetCSNCard card)
        {
            card = null;
            if (facility != CSN_FACILITY || string.IsNullOrEmpty(code) || code.Length > 32 || code.Any(c => c < ' ' || c > '~'))
                return false;
            var data = System.Text.Encoding.ASCII.GetBytes(code);
            card = new BS2NetCSNCard { Type = BS2NetCardType.CSN, Size = (byte)data.Length };
            for (int i = 0; i < data.Length; i++) card.Data[i] = data[i];
            return true;
        }

        internal static bool TryGetCardFromBS2NetCard(BS2NetCSNCard card, out string facility, out string code)
        {
            facility = code = null;
            if (card.Type != BS2NetCardType.CSN || card.Size == 0)
                return false;
            facility = CSN_FACILITY;
            code = StringUtils.CardNumberToString(card.Data.Take(card.Size).ToArray());
            return true;
        }
    }
}

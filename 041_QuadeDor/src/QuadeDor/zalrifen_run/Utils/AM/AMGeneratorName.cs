/*
 * Builds the readable names attached to generated associations. Time zones, levels and lock/unlock
 * zones get a fixed prefix followed by their number or core id; for example, level 5 becomes
 * Access Level 5.
 */
using System;
using System.Linq;
using System.Text;
using QuadeDor.zalrifen_run.IntellectObjects;
using SharpUtils;

namespace QuadeDor.zalrifen_run.Utils.AM
{
    internal static class AMGeneratorName
    {
        public static String Generate(SharpUtils.Timezone timeZone)
        {
			return String.Format("Time Zone {0}", timeZone.Number);
        }

        public static String Generate(SharpUtils.Level accessLevel)
        {
            return String.Format("Access Level {0}", accessLevel.Number);
        }

        public static String Generate(LockUnlockZone lockUnlockZone)
        {
            return "Schedule Lock/Unlock Zone " + lockUnlockZone.CoreId;
        }

        /// <summary>
        /// Quotes the user's name plus any non-empty surname and patronymic, then appends the id
        /// and every card as (facility)code. Name X, surname Y, id 17 and one card with facility 1
        /// and code 234 give "X Y"(ID: 17 Cards: (1)234). With no cards, the Cards part is omitted.
        /// </summary>
        public static String Generate(SharpUtils.User user)
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.AppendFormat("\"{0}", user.Name);

            string outValue = null;

            if (user.ExtendedParams.TryGetValue("surname", out outValue) && !String.IsNullOrEmpty(outValue))
            {
                stringBuilder.AppendFormat(" {0}", outValue);
            }

            if (user.ExtendedParams.TryGetValue("patronymic", out outValue) && !String.IsNullOrEmpty(outValue))
            {
                stringBuilder.AppendFormat(" {0}", outValue);
            }

            stringBuilder.AppendFormat("\"(ID: {0}", user.Id);

            if (user.Cards.Count > 0)
            {
                stringBuilder.Append(" Cards:");

                foreach (SharpUtils.User.Card card in user.Cards)
                {
                    stringBuilder.AppendFormat(" ({0}){1}", card.Facility, card.Code);
                }
            }

            stringBuilder.Append(")");

            return stringBuilder.ToString();
        }
    }
}

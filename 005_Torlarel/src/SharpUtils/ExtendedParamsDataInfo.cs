/*
 * Reads from a message the count of extended parameters, stored under the base name plus
 * _ex_params_count, and keeps it as ExParamsCount; FixedParamsDataInfo derives from this type and
 * adds a fixed count.
 */
#region Usings

using System;
using ITV.Misc;

#endregion

namespace SharpUtils
{
    internal class ExtendedParamsDataInfo
    {
        internal readonly Int32 ExParamsCount;

        protected ExtendedParamsDataInfo(Int32 exParamsCount)
        {
            ExParamsCount = exParamsCount;
        }

        internal static ExtendedParamsDataInfo GetInfoFromMessage(Msg message, String baseParamName)
        {
            String extParamsCountParam = String.Format("{0}_ex_params_count", baseParamName);
            // A missing count parameter throws ArgumentException; it does not fall back to zero.
            if (!message.IsExists(extParamsCountParam))
            {
                throw new ArgumentException("MDL parser version too old!");
            }

            return new ExtendedParamsDataInfo(message.GetParamAsInt32(extParamsCountParam));
        }
    }
}

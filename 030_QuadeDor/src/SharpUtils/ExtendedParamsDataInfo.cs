/*
 * Reads how many extended parameters a named group has in a Msg, taken from the parameter named
 * "<base>_ex_params_count".
 */
using System;
using ITV.Misc;

namespace SharpUtils
{
    class ExtendedParamsDataInfo
    {
        internal readonly Int32 ExParamsCount;

        protected ExtendedParamsDataInfo(Int32 exParamsCount)
        {
            ExParamsCount = exParamsCount;
        }

        internal static ExtendedParamsDataInfo GetInfoFromMessage(Msg message, String baseParamName)
        {
            var exParamsCountParamName = String.Format("{0}_ex_params_count", baseParamName);
            // A message without that count throws ArgumentException instead of giving zero; base
            // "user" needs "user_ex_params_count".
            if (!message.IsExists(exParamsCountParamName))
            {
                throw new System.ArgumentException("MDL parser version too old!");
            }
            return new ExtendedParamsDataInfo(
                message.GetParamAsInt32(exParamsCountParamName));
        }
    }
}

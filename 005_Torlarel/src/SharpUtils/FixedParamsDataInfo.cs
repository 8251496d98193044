/*
 * Reads two counts for a base parameter name from a message: the fixed count under
 * base_params_count and the extended count under base_ex_params_count. ExtendedParamsDataInfo
 * stores the extended count.
 */
#region Usings

using System;
using ITV.Misc;

#endregion

namespace SharpUtils
{
    internal sealed class FixedParamsDataInfo : ExtendedParamsDataInfo
    {
        internal readonly Int32 FixedParamsCount;

        private FixedParamsDataInfo(Int32 fixedParamsCount, Int32 exParamsCount)
            : base(exParamsCount)
        {
            FixedParamsCount = fixedParamsCount;
        }

        internal static FixedParamsDataInfo GetInfoFromMessage(Msg message, String baseParamName)
        {
            String fixedParamsCountParamName = String.Format("{0}_params_count", baseParamName);
            if (!message.IsExists(fixedParamsCountParamName))
            {
                throw new ArgumentException("MDL parser version too old!");
            }

            // Only the fixed count is checked for existence. The extended count is read without
            // the existence check that the base factory makes.
            return new FixedParamsDataInfo(
                message.GetParamAsInt32(fixedParamsCountParamName),
                message.GetParamAsInt32(String.Format("{0}_ex_params_count", baseParamName))
            );
        }
    }
}

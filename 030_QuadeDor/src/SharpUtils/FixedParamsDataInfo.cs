/*
 * Adds a fixed-parameter count to the extended one for the same base name. The fixed count is read
 * from "<base>_params_count" and the extended one from "<base>_ex_params_count", and the new
 * static factory hides the base class factory.
 */
using System;
using ITV.Misc;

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

        internal static new FixedParamsDataInfo GetInfoFromMessage(
            Msg message, String baseParamName)
        {
            var paramsCountParamName = String.Format("{0}_params_count",
                                                     baseParamName);
            // Only the fixed count is checked for presence here before both counts are read.
            if (!message.IsExists(paramsCountParamName))
            {
                throw new System.ArgumentException("MDL parser version too old!");
            }

            return new FixedParamsDataInfo(
                message.GetParamAsInt32(paramsCountParamName),
                message.GetParamAsInt32(String.Format("{0}_ex_params_count",
                                                      baseParamName)));
        }
    }
}

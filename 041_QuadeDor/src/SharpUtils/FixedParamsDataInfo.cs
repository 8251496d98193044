/*
 * Adds a fixed-parameter count to the extended-parameter count, reading both from the same message
 * under names built from one base name.
 */
using System;
using ITV.Misc;

namespace SharpUtils
{
    internal sealed class FixedParamsDataInfo : ExtendedParamsDataInfo
    {
        internal readonly int FixedParamsCount;

        private FixedParamsDataInfo(int fixedParamsCount, int exParamsCount)
            : base(exParamsCount)
        {
            FixedParamsCount = fixedParamsCount;
        }

        internal static FixedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            // For base name "x", "x_params_count" is checked and read along with
            // "x_ex_params_count".
            string paramName = $"{baseParamName}_params_count";
            if (!message.IsExists(paramName))
            {
                throw new System.ArgumentException("MDL parser version too old!");
            }

            // Only the fixed-count field is checked above; the extended-count field is read
            // without a check, so it is taken to exist whenever the first one does.
            return new FixedParamsDataInfo(
                        message.GetParamAsInt32(paramName), 
                        message.GetParamAsInt32($"{baseParamName}_ex_params_count"));
        }
    }
}

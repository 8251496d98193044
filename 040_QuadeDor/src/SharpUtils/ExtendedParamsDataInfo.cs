/*
 * Reads parameter counts for a named parameter group from a Msg and throws ArgumentException when
 * the count key is absent. FixedParamsDataInfo adds the fixed count on top of the extended one.
 */
using ITV.Misc;
using System;

namespace SharpUtils
{
    internal class ExtendedParamsDataInfo
    {
        internal readonly int ExParamsCount;

        protected ExtendedParamsDataInfo(int exParamsCount)
        {
            ExParamsCount = exParamsCount;
        }

        internal static ExtendedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            var exParamsCountStr = $"{baseParamName}_ex_params_count";
            if (!message.IsExists(exParamsCountStr))
                throw new ArgumentException("MDL parser version too old!");

            return new ExtendedParamsDataInfo(message.GetParamAsInt32(exParamsCountStr));
        }
    }

    internal sealed class FixedParamsDataInfo : ExtendedParamsDataInfo
    {
        internal readonly int FixedParamsCount;

        private FixedParamsDataInfo(int fixedParamsCount, int exParamsCount)
            : base(exParamsCount)
        {
            FixedParamsCount = fixedParamsCount;
        }

        /// <summary>
        /// Hides the base method. For base name "x" it reads "x_params_count" and
        /// "x_ex_params_count", but checks only that the first exists before reading both.
        /// </summary>
        internal static new FixedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            var fixedParamsCountStr = $"{baseParamName}_params_count";
            if (!message.IsExists(fixedParamsCountStr))
                throw new ArgumentException("MDL parser version too old!");

            return new FixedParamsDataInfo(message.GetParamAsInt32(fixedParamsCountStr),
                message.GetParamAsInt32($"{baseParamName}_ex_params_count"));
        }
    }
}

/*
 * Reads parameter counts from a Msg, using keys built from a base name plus fixed suffixes. The
 * base type holds only the extended-parameter count. The sealed subtype adds the fixed count and
 * hides the base factory with its own, so the counts a caller gets depend on which type's factory
 * it calls.
 */
using System;
using ITV.Misc;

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
            var paramExParamsCount = baseParamName + "_ex_params_count";
            // A missing count key raises ArgumentException rather than defaulting to zero.
            if (!message.IsExists(paramExParamsCount))
                throw new ArgumentException("MDL parser version too old!");
            return new ExtendedParamsDataInfo(message.GetParamAsInt32(paramExParamsCount));
        }
    }

    internal sealed class FixedParamsDataInfo : ExtendedParamsDataInfo
    {
        internal readonly int FixedParamsCount;

        private FixedParamsDataInfo(int fixedParamsCount, int exParamsCount) : base(exParamsCount)
        {
            FixedParamsCount = fixedParamsCount;
        }

        internal new static FixedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            // For base name "accounts" this checks "accounts_params_count"; the extended count key
            // is then read without an existence check.
            var paramParamsCount = baseParamName + "_params_count";
            if (!message.IsExists(paramParamsCount))
                throw new ArgumentException("MDL parser version too old!");
            return new FixedParamsDataInfo(message.GetParamAsInt32(paramParamsCount),
                message.GetParamAsInt32(baseParamName + "_ex_params_count"));
        }
    }
}

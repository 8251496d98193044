/*
 * Adds a fixed parameter count, read from base plus _params_count, to the extended count. Only the
 * fixed parameter is checked for existence; the _ex_params_count value is read without a check.
 * The static method hides the base one through new, so the class named in the call decides which
 * one runs.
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

        internal static new FixedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            var fixedParamsCountParamName = string.Format("{0}_params_count", baseParamName);

            if (!message.IsExists(fixedParamsCountParamName))
                throw new ArgumentException("MDL parser version too old!");

            return new FixedParamsDataInfo(message.GetParamAsInt32(fixedParamsCountParamName),
                message.GetParamAsInt32(string.Format("{0}_ex_params_count", baseParamName)));
        }
    }
}

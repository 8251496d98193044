/*
 * Reads how many extended parameters a message holds for a base name, from the integer named base
 * plus _ex_params_count, for example zone_ex_params_count, and throws ArgumentException when that
 * parameter is absent.
 */
using System;
using ITV.Misc;

namespace SharpUtils
{
    internal class ExtendedParamsDataInfo
    {
        internal readonly int ExParamsCount;

        /// <summary>
        /// Protected so that FixedParamsDataInfo can build on it.
        /// </summary>
        protected ExtendedParamsDataInfo(int exParamsCount)
        {
            ExParamsCount = exParamsCount;
        }

        internal static ExtendedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            var exParamsCountParamName = string.Format("{0}_ex_params_count", baseParamName);

            if (!message.IsExists(exParamsCountParamName))
                throw new ArgumentException("MDL parser version too old!");

            return new ExtendedParamsDataInfo(message.GetParamAsInt32(exParamsCountParamName));
        }
    }
}

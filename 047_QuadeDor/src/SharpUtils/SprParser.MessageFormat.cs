/*
 * Reads from a message how many parameters are stored under a base name, found by appending fixed
 * suffixes to that name. ExtendedParamsDataInfo holds the extended count, and FixedParamsDataInfo
 * adds the fixed count on top of it. Each GetInfoFromMessage throws ArgumentException when its
 * count key is absent. SeparatorConfig holds control-character delimiters.
 */
using ITV.Misc;
using System;
using System.Runtime.CompilerServices;
using QuadeDor.jalrofen_run.SDK.Data;
using QuadeDor.jalrofen_run.Errors;

namespace SharpUtils
{
    internal class ExtendedParamsDataInfo
    {
        internal readonly int ExParamsCount;

        protected ExtendedParamsDataInfo(int exParamsCount)
        {
            ExParamsCount = exParamsCount;
        }

        /// <summary>
        /// The key is built from the base name, so base "cards" reads "cards_ex_params_count".
        /// </summary>
        internal static ExtendedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            string key = String.Format("{0}_ex_params_count", baseParamName);
            if (!message.IsExists(key))
            {
                throw new ArgumentException("MDL parser version too old!");
            }

            return new ExtendedParamsDataInfo(message.GetParamAsInt32(key));
        }
    }

    internal sealed class FixedParamsDataInfo : ExtendedParamsDataInfo
    {
        internal readonly int FixedParamsCount;

        /// <summary>
        /// Private, so instances come only from GetInfoFromMessage.
        /// </summary>
        private FixedParamsDataInfo(int fixedParamsCount, int exParamsCount)
            :
                base(exParamsCount)
        {
            FixedParamsCount = fixedParamsCount;
        }

        /// <summary>
        /// Only "{base}_params_count" is checked before reading. The extended count is then read
        /// from "{base}_ex_params_count" of the same base, for example "cards_params_count" with
        /// "cards_ex_params_count".
        /// </summary>
        internal static FixedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            var key = String.Format("{0}_params_count", baseParamName);
            if (!message.IsExists(key))
            {
                throw new ArgumentException("MDL parser version too old!");
            }

            return new FixedParamsDataInfo(message.GetParamAsInt32(key), message.GetParamAsInt32(String.Format("{0}_ex_params_count", baseParamName)));
        }
    }

    /// <summary>
    /// SEPARATOR1 to SEPARATOR3 hold the same characters as CII_TYPE_DELIM, CII_PARAM_NAME_DELIM
    /// and CII_PARAM_NAMES_DELIM.
    /// </summary>
    internal static class SeparatorConfig
    {
        internal static readonly char CII_TYPE_DELIM = '\u0001';
        internal static readonly char CII_PARAM_NAME_DELIM = '\u0002';
        internal static readonly char CII_PARAM_NAMES_DELIM = '\u0003';
        internal static readonly char CII_PARAM_DELIM = '\u0004';
        internal static readonly char CII_INSTANCE_DELIM = '\u0005';

        internal static readonly char SEPARATOR1 = '\u0001';
        internal static readonly char SEPARATOR2 = '\u0002';
        internal static readonly char SEPARATOR3 = '\u0003';
    }
}

/*
 * Stands for one IV device of an AAN controller. GetCfgCmd builds its function-list configuration
 * with six function slots. Each slot's code and argument text are turned into a 16-bit argument by
 * a code-specific helper, which resolves the objects named in the text to their SDK numbers.
 * GetSetupInitialTermValuesCmd builds a command that sets all 24 terms from one bitmask parameter.
 * onMessage turns execute requests into commands for chosen terms, run through the AAN ancestor.
 * onInit puts the object into the normal state.
 */
using AplSDKCntrs;
using static QuadeDor.SDK;
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using ControlCntrs;
using CoreProtocol;
using ITV.Misc;
using SharpUtils;
using QuadeDor.apl2_run;

namespace QuadeDor
{
    /// <summary>
    /// Класс, представляющий IV Device.
    /// </summary>
    internal partial class IV : AplTreeBase, IAplNumbered
    {
        /// <summary>
        /// Количество возможных функций.
        /// </summary>
        private static readonly int FUNCTION_COUNT = 6;

        #region AplTreeBase

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="msg">Конфигурация.</param>
        internal IV(Msg msg)
            : base(msg) 
		{
		
		}

        /// <summary>
        /// Получить количество возможных ресурсов данного вида.
        /// </summary>
        /// <returns>Количество возможных ресурсов данного вида.</returns>
        public int GetMaxCount()
        {
            // An IV number is stored in the byte IVNumber field of the commands built below.
            return 254;
        }

        /// <summary>
        /// Обработка инициализирующего сообщения.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        protected override void onInit(Msg message)
        {
            base.onInit(message);
            // The normal state is sent only when the list is empty or starts with another state,
            // so a repeated init sends nothing.
            if (_currentStates.Count == 0 || _currentStates.First() != IV_STATE_NORM)
            {
                _currentStates.Clear();
                _currentStates.Add(IV_STATE_NORM);
                sendStates();
            }
        }

        /// <summary>
        /// Получить аргументы для AIORelay функции.
        /// </summary>
        /// <param name="argsString">Строка аргументов,собранная из родителей.</param>
        /// <returns>Бинарное представление аргументов.</returns>
        private UInt16 getAIORelayFuncArgs(string argsString)
        {
            // The text must hold an AIO core id of five dotted parts and then, after ';', a relay
            // id of six dotted parts, for example "1.2.3.4.5;1.2.3.4.5.6". Each part before the
            // last is a single digit.
            var regex = new Regex(@"(?<aio>((\d\.){4}\d+));(?<relay>((\d\.){5}\d+))");
            var m = regex.Match(argsString);
            if (!m.Success)
            {
                // Unmatched text, an unknown AIO or an unknown relay all give argument 0.
                return 0;
            }
            var aio = GetParent<AAN>().FindFirstChild<AIO>(c => c.CoreId == m.Groups["aio"].Value, true);
            if (aio == null)
            {
                return 0;
            }
            var aioRelay = aio.FindFirstChild<AIORelay>(r => r.CoreId == m.Groups["relay"].Value);
            // The AIO SDK number goes in the bits above 4 and the relay number is added below it.
            // For example, AIO 2 with relay 3 gives (2 << 4) + 3 = 35.
            return (UInt16)(aioRelay == null ? 0 : (aio.SDKId << 4) + aioRelay.Number);
        }

        /// <summary>
        /// Получить аргументы для AIMRelay функции.
        /// </summary>
        /// <param name="argsString">Строка аргументов,собранная из родителей.</param>
        /// <returns>Бинарное представление аргументов.</returns>
        private UInt16 getAIMRelayFuncArgs(string argsString)
        {
            // The text names an AIM, one of its readers and one of that reader's relays, with ids
            // of five, six and seven dotted parts, separated by ';'.
            var regex = new Regex(@"(?<aim>((\d\.){4}\d+));(?<reader>((\d\.){5}\d+));(?<relay>((\d\.){6}\d+))");
            var m = regex.Match(argsString);

            if (!m.Success)
            {
                return 0;
            }
            var aim = GetParent<AAN>().FindFirstChild<AIM>(c => c.CoreId == m.Groups["aim"].Value, true);
            if (aim == null)
            {
                return 0;
            }
            var aimReader = aim.FindFirstChild<AIMReader>(r => r.CoreId == m.Groups["reader"].Value);
            if (aimReader == null)
            {
                return 0;
            }            
            var aimRelay = aimReader.FindFirstChild<AIMRelay>(r => r.CoreId == m.Groups["relay"].Value);

            // The reader SDK number is shifted left by one and the relay number is added. For
            // example, reader 4 with relay 1 gives 9.
            return (UInt16)(aimRelay == null ? 0 : (aimReader.SDKId << 1) + aimRelay.Number);
        }

        /// <summary>
        /// Получить аргументы для Area функции.
        /// </summary>
        /// <param name="argsString">Строка аргументов,собранная из родителей.</param>
        /// <returns>Бинарное представление аргументов.</returns>
        private UInt16 getAPBAreaFuncArgs(string argsString)
        {
            // Only the first id of four dotted parts is used. It must belong to an Area found
            // under the AAN.
            var r = new Regex(@"(?<area>((\d\.){3}\d+))");
            var m = r.Match(argsString);
            if (!m.Success)
            {
                return 0;
            }
            var area = GetParent<AAN>().FindFirstChild<Area>(c => c.CoreId == m.Groups["area"].Value);
                        
            // The area number is the argument, and 0 means no area was found.
            return (UInt16)(area != null ? area.Number : 0);
        }

        /// <summary>
        /// Получить аргументы для Zone Group функции.
        /// </summary>
        /// <param name="argsString">Строка аргументов,собранная из родителей.</param>
        /// <returns>Бинарное представление аргументов.</returns>
        private UInt16 getZoneGroupFuncArgs(string argsString)
        {
            // Resolved the same way as the area argument, but against ZoneGroup children.
            var r = new Regex(@"(?<zone_group>((\d\.){3}\d+))");
            var m = r.Match(argsString);
            if (!m.Success)
            {
                return 0;
            }
            var group = GetParent<AAN>().FindFirstChild<ZoneGroup>(c => c.CoreId == m.Groups["zone_group"].Value);

            return (UInt16)(group != null ? group.Number : 0);
        }

        /// <summary>
        /// Получить аргументы для AIMReaderMode функции.
        /// </summary>
        /// <param name="argsString">Строка аргументов,собранная из родителей.</param>
        /// <returns>Бинарное представление аргументов.</returns>
        private UInt16 getAIMReaderModeFuncArgs(string argsString)
        {
            // The text names an AIM, one of its readers and then a plain mode number, separated by
            // ';'.
            var regex = new Regex(@"(?<aim>((\d\.){4}\d+));(?<reader>((\d\.){5}\d+));(?<mode>\d+)");
            var m = regex.Match(argsString);
            if (!m.Success)
            {
                return 0;
            }
            var aim = GetParent<AAN>().FindFirstChild<AIM>(c => c.CoreId == m.Groups["aim"].Value, true);
            if (aim == null)
            {
                return 0;
            }
            var aimReader = aim.FindFirstChild<AIMReader>(r => r.CoreId == m.Groups["reader"].Value);

            byte mode;
            // The mode must parse as a byte no greater than 6, and the reader must exist. If any
            // check fails, the argument is 0.
            var validMode = Byte.TryParse(m.Groups["mode"].Value, out mode)
                && mode <= 6        // максимально возможное значение
                && aimReader != null;
            // The low 6 bits of the reader SDK number go to bits 4..9, and bit 6 of it moves to
            // bit 3. For example, reader 70 with mode 2 gives (6 << 4) = 96, then 96 | 8 = 104,
            // then 104 | 2 = 106.
            var modeArg = !validMode ? (UInt16)0 : (UInt16)(((aimReader.SDKId & 63) << 4) | ((aimReader.SDKId >> 3) & 8));

            return (UInt16)(validMode ? modeArg | mode : 0);
        }

        /// <summary>
        /// Получить аргументы для другого IV функции.
        /// </summary>
        /// <param name="argsString">Строка аргументов,собранная из родителей.</param>
        /// <returns>Бинарное представление аргументов.</returns>
        private UInt16 getOtherIVFuncArgs(string argsString)
        {
            // Resolves the first id of four dotted parts to another IV's number, or to 0.
            var r = new Regex(@"(?<iv>((\d\.){3}\d+))");
            var m = r.Match(argsString);
            if (!m.Success)
            {
                return 0;
            }
            var iv = GetParent<AAN>().FindFirstChild<IV>(c => c.CoreId == m.Groups["iv"].Value);

            return (UInt16)(iv != null ? iv.Number : 0);
        }

        /// <summary>
        /// Применить функцию.
        /// </summary>
        /// <param name="funcCodes">Массив кодов всех функций.</param>
        /// <param name="funcArgs">Массив аргументов всех функций.</param>
        /// <param name="index">Индекс текущей функции.</param>
        private void applyFunction(object[] funcCodes, object[] funcArgs, int index)
        {
            // Slot N reads fun_codeN and fun_argsN, so the six slots use fun_code0..fun_code5.
            var code = ItvParams.GetParamAsInt32(string.Format("fun_code{0}", index));
            var argsString = ItvParams.GetParam(string.Format("fun_args{0}", index));

            UInt16 args;

            switch (code)
            {
                case 1:
                    {
                        args = getAIORelayFuncArgs(argsString);
                    }
                    break;
                case 2:
                    {
                        args = getAIMRelayFuncArgs(argsString);
                    }
                    break;
                case 3:
                    {
                        args = getAPBAreaFuncArgs(argsString);
                    }
                    break;
                // Codes 4, 8, 10 and 11 all take a zone group number as their argument.
                case 4:
                case 8:
                case 10:
                case 11:
                    {
                        args = getZoneGroupFuncArgs(argsString);
                    }
                    break;
                case 5:
                    {   
                        // Code 5 is kept but takes no argument.
                        args = 0;
                    }
                    break;
                case 6:
                    {
                        args = getAIMReaderModeFuncArgs(argsString);
                    }
                    break;
                case 63:
                    {
                        args = getOtherIVFuncArgs(argsString);
                    }
                    break;
                // Any code not listed is sent as 0 with argument 0, which empties the slot.
                default:
                    code = 0;
                    args = 0;
                    break;
            }
            // Each call writes only its own index, so the slots can be filled in any order.
            funcCodes[index] = code;
            funcArgs[index] = args;                        
        }

        /// <summary>
        /// Получить комманду установки начальных значений ШС.
        /// </summary>
        /// <returns>Команда.</returns>
        internal AplSDKCntrs.AplMsg GetSetupInitialTermValuesCmd()
        {
            // Only terms 1..24 are filled, from bits 0..23 of the parameter. Higher bits are
            // dropped.
            var termValuesArray = Enumerable.Repeat(false, 24).Cast<object>().ToArray();
            var bitArray = new BitArray(new int[] { ItvParams.GetParamAsInt32("init_terms") });

            // Term N takes bit N-1. For example, init_terms 5 (binary 101) sets terms 1 and 3 and
            // clears the others.
            Enumerable.Range(0, 24).ToList().ForEach(index => termValuesArray[index] = bitArray.Get(index));
            // Command 0 with every AlterTerms entry true writes all 24 terms at once.
            var cmd = new AplSDKCntrs.AplExecuteIVCmd
            {
                IVNumber = Number,
                IVCommand = 0,
                AlterTerms = Enumerable.Repeat(true, 24).Cast<object>().ToArray(),
                Terms = termValuesArray
            };
            return (AplSDKCntrs.AplMsg)cmd;
        }

        /// <summary>
        /// Получить конфигурационную комманду.
        /// </summary>
        /// <returns>Комманда.</returns>
		internal AplSDKCntrs.AplMsg GetCfgCmd()
		{
            var command = ItvParams.GetParamAsInt32("command");
            // A command outside 0..1 is sent as 0.
            if (command > 1 || command < 0)
            {
                command = 0;
            }
            var handleType = ItvParams.GetParamAsInt32("handle_type");
            // A handle type outside 0..3 is sent as 0.
            if (handleType > 3 || handleType < 0)
            {
                handleType = 0;
            }
            // Both arrays are created at full length before the slots are filled. This is why
            // every one of the six slots holds a value even when its parameters are missing.
            var funCodes = Enumerable.Repeat<object>((byte)0, FUNCTION_COUNT).ToArray();
            var funArgs = Enumerable.Repeat<object>((UInt16)0, FUNCTION_COUNT).ToArray();
            Enumerable.Range(0, FUNCTION_COUNT).ToList().ForEach(i => applyFunction(funCodes, funArgs, i));

            var cmd = new AplSDKCntrs.AplIVFunListCfgCmd
            {
                IVNumber = Number,
                IVCommand = (byte)command,
                HandleType = (byte)handleType,
                FunCodes = funCodes,
                FunArgs = funArgs
            };            
            return (AplSDKCntrs.AplMsg)cmd;
		}

        #region команда EXECUTE

        /// <summary>
        /// Обработка входящих сообщений.
        /// </summary>
        /// <param name="message">Сообщение.</param>
		protected override void onMessage(Msg message)
		{
            // The request is acted on only when it carries both the command and the terms data.
            // Otherwise it is ignored with no reply.
            if(message.Action == MSG_ACTION_EXECUTE
                && message.ContainsParam(MSG_PARAM_COMMAND)
                && message.ContainsParam(MSG_PARAM_TERMS_DATA))
            {
                var command = message.GetParamAsInt32(MSG_PARAM_COMMAND);
                var termsData = message.GetParam(MSG_PARAM_TERMS_DATA);

                // A command outside 0..4 sends a system error message and no command is run.
                if(command < 0 || command > 4)
                {
                    SendSysMessage(apl2_run.Properties.Resources.IVExecutionError);
                    return;
                }
                var alterTerms = Enumerable.Repeat(false, 24).Cast<object>().ToArray();
                var terms = Enumerable.Repeat(false, 24).Cast<object>().ToArray();
                var starStringSplitOptions = StringSplitOptions.RemoveEmptyEntries;
                // Each ';'-separated entry has the form term,value, for example "5,1". An entry
                // whose term does not parse or falls outside 1..24 leaves that term unchanged.
                var termRegex = new Regex(@"((?<term>\d{1,2}),(?<value>[0,1]))*");
                var separator = new char[] { ';' }; 

                foreach(var termValue in termsData.Split(separator, starStringSplitOptions))
                {
                    var match = termRegex.Match(termValue);
                    byte termNumber;
                    if (match.Success && 
                        byte.TryParse(match.Groups["term"].Value, out termNumber) && 
                        termNumber >= 1 && termNumber <= 24)
                    {
                        // Term numbers start at 1 but the arrays start at 0. Only terms named in
                        // the text are flagged in AlterTerms, so the device keeps all other terms
                        // as they were.
                        alterTerms[termNumber - 1] = true;
                        // Only "1" sets a term. Any other matched value clears it.
                        terms[termNumber - 1] = match.Groups["value"].Value == "1";
                    }
                }
                var root = GetParent<AAN>();
                var cmd = new AplSDKCntrs.AplExecuteIVCmd
                {
                    IVNumber = Number,
                    IVCommand = (byte)command,
                    AlterTerms = alterTerms,
                    Terms = terms
                };
                // A later entry for the same term overwrites an earlier one in the arrays before
                // this single command is run.
                root.ExecuteAndCheck((AplSDKCntrs.AplMsg)cmd, apl2_run.Properties.Resources.IVExecuteEcho);
            }
		}
        #endregion
        #endregion
    }
}

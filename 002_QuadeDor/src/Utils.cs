/*
 * Resolves a node's iv_id and term_id pair to the Number of the matching IV and IVTerm nodes, and
 * turns indexed TZ.* and REGIONS.* parameters into dictionaries. It also lays out a user's access
 * levels into 6-slot and 32-slot byte lists, maps two SDK answer enums to resource strings, and
 * decides whether a user must be written to a device. The only state is two read-only byte
 * constants, so the helpers have no required call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using SharpUtils;
using QuadeDor.apl2_run.Properties;

namespace QuadeDor
{
    /// <summary>
    /// Static helpers shared by the quadedor: terminal lookup, settings-map parsing, access-level
    /// layout and controller error text.
    /// </summary>
    static class Utils
    {       
        internal static readonly byte SDK_ID_COUNT = 96;
        /// <summary>
        /// Derived from SDK_ID_COUNT, giving 95; only SDK_ID_COUNT needs changing.
        /// </summary>
        internal static readonly byte MAX_SDK_ID = (byte)(SDK_ID_COUNT - 1);

        internal static Tuple<byte, byte> GetIVAndTerm(AplTreeBase source)
        {
            // These defaults are returned unchanged when either id is blank or when no matching IV
            // or IVTerm is found.
            byte IVNumber = 0xff;
            byte TermNumber = 0;
            string ivId = source.ItvParams.GetParam("iv_id");
            string termId = source.ItvParams.GetParam("term_id");
            if (!string.IsNullOrWhiteSpace(ivId) && !string.IsNullOrWhiteSpace(termId))
            {                
                // The search starts from the AAN ancestor, takes its IV child with a matching
                // CoreId, then that IV's IVTerm child with a matching CoreId.
                IV iv = source.GetParent<AAN>().FindFirstChild<IV>((i) => i.CoreId == ivId, false);
                if (iv != null)
                {
                    IVTerm term = iv.FindFirstChild<IVTerm>((t) => t.CoreId == termId, false);
                    if (term != null)
                    {
                        // Number throws if the found node has no "number" parameter.
                        IVNumber = iv.Number;
                        TermNumber = term.Number;
                    }
                }
            }
            return Tuple.Create(IVNumber, TermNumber);
        }

        internal static Dictionary<int, Tuple<byte, byte>> ParseTzMap(Msg prms)
        {
            // Keys are tz ids; each value pairs mode_start and mode_end read at the same index. A
            // missing count parameter gives an empty map.
            Dictionary<int, Tuple<byte, byte>> tzMap = new Dictionary<int, Tuple<byte, byte>>();
            if (prms.ContainsParam("TZ.tz_id.count"))
            {
                int count = prms.GetParamAsInt32("TZ.tz_id.count");
                // The counter is an int, so it reaches any count and ends the loop.
                for (int i = 0; i < count; i++)
                {
                    int tzId = prms.GetParamAsInt32(string.Format("TZ.tz_id.{0}", i));
                    // A repeated tz id overwrites the earlier entry, so the highest index wins.
                    tzMap[tzId] =
                            new Tuple<byte, byte>(
                                    prms.GetParamAsByte(string.Format("TZ.mode_start.{0}", i)),
                                    prms.GetParamAsByte(string.Format("TZ.mode_end.{0}", i)));
                }
            }
            return tzMap;
        }

        internal static Dictionary<string, int> ParseRegionsMap(Msg prms)
        {
            Dictionary<string, int> regionsMap = new Dictionary<string, int>();

            if (prms.ContainsParam("REGIONS.region_id.count"))
            {
                int count = prms.GetParamAsInt32("REGIONS.region_id.count");
                for (int i = 0; i < count; i++)
                {
                    string regionId = prms.GetParam(string.Format("REGIONS.region_id.{0}", i));
                    // Blank region ids are skipped without stopping the loop; a repeated id keeps
                    // the number from its last index.
                    if (!string.IsNullOrWhiteSpace(regionId))
                    {
                        regionsMap[regionId] = prms.GetParamAsInt32(string.Format("REGIONS.number.{0}", i));
                    }
                }
            }
            return regionsMap;
        }

        internal static void DebugInfo(string prefix, string info)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("apl2 {0}: {1}", prefix, info));
        }

        internal static bool IsParamChanged(Msg p1, Msg p2, string param)
        {
            // Compares raw parameter text, so "1" and "01" count as changed.
            return p1.GetParam(param) != p2.GetParam(param);
        }

        /// <summary>
        /// Each slot holds a level id plus 2, or 1 when unused; the return value is the first level
        /// encoded the same way, or 0 when the user has no levels.
        /// </summary>
        internal static byte GetExtraLevels(User user, bool use6, bool use32, out List<byte> al6, out List<byte> al32)
        {
            al6 = new List<byte>();
            al32 = new List<byte>();
            List<int> accessLevels = new List<int>();
            if (user.IsAlwaysLevel)
            {
                // Always maps to id 0, encoded as 2.
                accessLevels.Add(0);
            }
            else if (user.IsNeverLevel)
            {
                // Never maps to -1, which encodes as 1, the same value as an empty slot.
                accessLevels.Add(-1);
            }
            else
            {
                // Distinct keeps first occurrences in their original order, so the first active id
                // decides the return value.
                accessLevels.AddRange(user.ActiveLevelIds.Distinct());
            }
            // When both flags are set or both are clear, the combined 38-slot layout in the last
            // branch is used.
            bool use6only = !use32 && use6;
            bool use32only = use32 && !use6;
            if (use6only)
            {
                // Only the first 6 levels are kept, and the 32-slot list is filled with 1.
                for (byte al = 0; al < 6; al++)
                {
                    al6.Add((byte)((accessLevels.Count > al) ? accessLevels[al] + 2 : 1));
                }
                for (byte al = 0; al < 32; al++)
                {
                    al32.Add(1);
                }
            }
            else if (use32only)
            {
                // Only the first 32 levels are kept, and the 6-slot list is filled with 1.
                for (byte al = 0; al < 32; al++)
                {
                    al32.Add((byte)((accessLevels.Count > al) ? accessLevels[al] + 2 : 1));
                }
                for (byte al = 0; al < 6; al++)
                {
                    al6.Add(1);
                }
            }
            else
            {
                // The first 6 levels go to al6 and the next 32 to al32. For example, ids [5, 7]
                // give al6 = [7, 9, 1, 1, 1, 1], al32 = 32 ones, and a return value of 7.
                for (byte al = 0; al < 38; al++)
                {
                    byte extraLevel = (byte)((accessLevels.Count > al) ? accessLevels[al] + 2 : 1);
                    if (al < 6)
                    {
                        al6.Add(extraLevel);
                    }
                    else
                    {
                        al32.Add(extraLevel);
                    }
                }
            }
            return (byte)((accessLevels.Count == 0) ? 0 : (accessLevels[0] + 2));
        }

        /// <summary>
        /// Ok maps to an empty string; a value with no case returns its number as decimal text, for
        /// example an unlisted 200 gives "200".
        /// </summary>
        internal static string GetErrorCodeText(SDK.Answers errorCode)
        {
            switch (errorCode)
            {
                case SDK.Answers.Ok:
                    return string.Empty;
                case SDK.Answers.WrongMsg:
                    return Resources.ErrorCode1;
                case SDK.Answers.Offline:
                    return Resources.ErrorCode2;
                case SDK.Answers.ControllerBusy:
                    return Resources.ErrorCode3;
                case SDK.Answers.ControllerNAK:
                    return Resources.ErrorCode4;
                case SDK.Answers.MsgLengthExceeded:
                    return Resources.ErrorCode5;
                case SDK.Answers.MsgStartError:
                    return Resources.ErrorCode6;
                case SDK.Answers.MsgSequenceError:
                    return Resources.ErrorCode7;
                case SDK.Answers.OutOfMem:
                    return Resources.ErrorCode8;
                case SDK.Answers.MsgLength:
                    return Resources.ErrorCode9;
                case SDK.Answers.WrongAddress:
                    return Resources.ErrorCode10;
                case SDK.Answers.WriteError:
                    return Resources.ErrorCode11;
                case SDK.Answers.ReadError:
                    return Resources.ErrorCode12;
                case SDK.Answers.CRC:
                    return Resources.ErrorCode13;
                case SDK.Answers.CanNotExecute:
                    return Resources.ErrorCode14;
                case SDK.Answers.LicenceError:
                    return Resources.ErrorCode128;
                default:
                    return ((int)errorCode).ToString();
            }
        }

        /// <summary>
        /// Uses the same resource texts as the SDK overload. Here UnknownMsg, MemoryExceeded,
        /// MessageLengthError and WrongCRC share the texts that SDK gives to ControllerNAK,
        /// OutOfMem, MsgLength and CRC.
        /// </summary>
        internal static string GetErrorCodeText(SDKSC.Answers errorCode)
        {
            switch (errorCode)
            {
                case SDKSC.Answers.Ok:
                    return string.Empty;
                case SDKSC.Answers.WrongMsg:
                    return Resources.ErrorCode1;
                case SDKSC.Answers.Offline:
                    return Resources.ErrorCode2;
                case SDKSC.Answers.ControllerBusy:
                    return Resources.ErrorCode3;
                case SDKSC.Answers.UnknownMsg:
                    return Resources.ErrorCode4;
                case SDKSC.Answers.MsgLengthExceeded:
                    return Resources.ErrorCode5;
                case SDKSC.Answers.MsgStartError:
                    return Resources.ErrorCode6;
                case SDKSC.Answers.MsgSequenceError:
                    return Resources.ErrorCode7;
                case SDKSC.Answers.MemoryExceeded:
                    return Resources.ErrorCode8;
                case SDKSC.Answers.MessageLengthError:
                    return Resources.ErrorCode9;
                case SDKSC.Answers.WrongAddress:
                    return Resources.ErrorCode10;
                case SDKSC.Answers.WriteError:
                    return Resources.ErrorCode11;
                case SDKSC.Answers.ReadError:
                    return Resources.ErrorCode12;
                case SDKSC.Answers.WrongCRC:
                    return Resources.ErrorCode13;
                case SDKSC.Answers.CanNotExecute:
                    return Resources.ErrorCode14;
                case SDKSC.Answers.LicenceError:
                    return Resources.ErrorCode128;
                default:
                    return ((int)errorCode).ToString();
            }
        }

        /// <summary>
        /// Returns false for a null argument, a blocked user, a user with no cards, or an expiry
        /// date before now; DateTime.MinValue counts as no expiry.
        /// </summary>
        internal static bool IsNeedWrite(this User user, TreeBase deviceBase)
        {
            if (user == null || deviceBase == null
                    || user.IsBlocked || user.Cards.Count == 0
                    || (user.Expired.HasValue && user.Expired.Value < DateTime.Now
                    && user.Expired != DateTime.MinValue))
            {
                 return false;
            }
            // Always-level users are written to any device. Otherwise, some access point that
            // SprParser returns for the user must match a node found under deviceBase by both
            // CoreType and CoreId.
            return user.IsAlwaysLevel
                    || SprParser.Get().GetAccessPoints(user, true).Any((SharpUtils.Level.AccessPoint ap) =>
                            deviceBase.FindFirstChild<TreeBase>((device) =>
                                    device.CoreType == ap.Type && device.CoreId == ap.Id, true) != null);
        }
    }
}

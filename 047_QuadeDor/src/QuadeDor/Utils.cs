/*
 * Identifies a device from its reported model string by matching it, ignoring case, against the
 * prefixes in a fixed table. A match gives the verification modes the device supports and its
 * walk-through face flag. Callers use TryGetDeviceInfo, and table order decides which entry wins
 * when several prefixes match.
 */
using System;
using System.Collections.Generic;

namespace QuadeDor
{
    internal static class Utils
    {
        internal sealed class DeviceInfo
        {
            /// <summary>
            /// Each value is a distinct bit, so modes combine with |, e.g. PIN | Card = 3; no table
            /// entry sets Iris (16).
            /// </summary>
            [Flags]
            internal enum VerifyMode
            {
                PIN = 1,
                Card = 2,
                Finger = 4,
                Face = 8,
                Iris = 0x10,
            }

            internal readonly string VersionShort;
            internal readonly VerifyMode VerifyModes;
            internal readonly bool IsRegistWalkThroughFace;

            /// <summary>
            /// The name is lower-cased once here, so TryGetDeviceInfo only has to lower-case the
            /// incoming model to compare without regard to case; the walk-through flag defaults to
            /// false.
            /// </summary>
            internal DeviceInfo(string version, VerifyMode verifyModes, bool isWalkReg = false)
            {
                VersionShort = version.ToLower();
                VerifyModes = verifyModes;
                IsRegistWalkThroughFace = isWalkReg;
            }
        }

        /// <summary>
        /// Entries are tried in order and the first prefix hit wins. An entry whose name begins
        /// with another entry's full name must come before that entry, or models of the longer name
        /// would match the shorter one first. The longer names here are placed before the shorter
        /// names they extend.
        /// </summary>
        private static readonly IReadOnlyList<DeviceInfo> _modelToVerSync = new List<DeviceInfo>
        {
            new DeviceInfo("Ubio-X Pro Lite", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger | DeviceInfo.VerifyMode.Face, false),
            new DeviceInfo("UBio-X Iris", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger | DeviceInfo.VerifyMode.Face, false),
            new DeviceInfo("Ubio-X Slim", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger | DeviceInfo.VerifyMode.Face, false),
            new DeviceInfo("UBio-X Face", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger | DeviceInfo.VerifyMode.Face, true),
            new DeviceInfo("UBio-X Pro2", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger | DeviceInfo.VerifyMode.Face, true),
            new DeviceInfo("Ubio-X Pro", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger | DeviceInfo.VerifyMode.Face, false),
            new DeviceInfo("MCP040", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card, false),
            new DeviceInfo("AC7000", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger | DeviceInfo.VerifyMode.Face, false),
            new DeviceInfo("AC5100", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger, false),
            new DeviceInfo("AC2200", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger, false),
            new DeviceInfo("AC2100", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger, false),
            new DeviceInfo("AC2000", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger, false),
            new DeviceInfo("AC1100", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger, false),
            new DeviceInfo("AC6000", DeviceInfo.VerifyMode.PIN | DeviceInfo.VerifyMode.Card | DeviceInfo.VerifyMode.Finger, false),
        };

        /// <summary>
        /// Returns false with info null for null or empty input, or when no prefix matches. Any
        /// text after a matching name, such as a revision suffix, still matches.
        /// </summary>
        internal static bool TryGetDeviceInfo(string fullModel, out DeviceInfo info)
        {
            info = null;
            if (string.IsNullOrEmpty(fullModel)) return false;
            string model = fullModel.ToLower();
            foreach (DeviceInfo verMatcher in _modelToVerSync)
            {
                if (model.StartsWith(verMatcher.VersionShort))
                {
                    info = verMatcher;
                    return true;
                }
            }

            return false;
        }
    }
}

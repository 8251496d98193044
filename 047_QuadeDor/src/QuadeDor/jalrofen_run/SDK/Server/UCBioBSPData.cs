/*
 * Wraps the native UCBioBSP library in one lazily created instance that holds a single init handle
 * for 1:1 matching and the fast-search DB. A person's fingerprints are read as text FIR from the
 * extended param "jalrofen_fingerprints" and added to, removed from or replaced in that DB under
 * the person's numeric id. Captured prints are handed to the library as uppercase hex text. Only
 * VerifyMatch and FSIdentifyUser pass the library's result code back to the caller.
 */
using System;
using System.Runtime.InteropServices;
using QuadeDor.jalrofen_run.SDK.Data;
using SharpUtils;

namespace QuadeDor.jalrofen_run.SDK.Server
{
    /// <summary>
    /// The driver's side of UCBioBSP: 1:1 matching and the fast-search DB of all persons' fingerprints
    /// (jalrofen_fingerprints, a text FIR), keyed by the numeric person id.
    /// </summary>
    class UCBioBSPData
    {
        [DllImport("UCBioBSP")] private static extern uint UCBioAPI_Init(out uint handle);
        [DllImport("UCBioBSP")] private static extern uint UCBioAPI_VerifyMatch(uint handle, string printHex, string textFir, out int result);
        [DllImport("UCBioBSP")] private static extern uint UCBioAPI_FastSearch_AddFIR(uint handle, string textFir, uint userId);
        [DllImport("UCBioBSP")] private static extern uint UCBioAPI_FastSearch_RemoveUser(uint handle, uint userId);
        [DllImport("UCBioBSP")] private static extern uint UCBioAPI_FastSearch_ClearDB(uint handle);
        [DllImport("UCBioBSP")] private static extern uint UCBioAPI_FastSearch_GetFpCount(uint handle, out uint count);
        [DllImport("UCBioBSP")] private static extern uint UCBioAPI_FastSearch_IdentifyUser(uint handle, string printHex, uint securityLevel, out uint userId);

        /// <summary>
        /// Lazy builds the instance, and so runs UCBioAPI_Init, on the first Get call only; Lazy's
        /// default mode lets just one thread do it.
        /// </summary>
        private static readonly Lazy<UCBioBSPData> _instance = new Lazy<UCBioBSPData>(() => new UCBioBSPData());
        internal static UCBioBSPData Get() => _instance.Value;

        private readonly uint _handle;
        private UCBioBSPData() { UCBioAPI_Init(out _handle); }

        /// <summary>
        /// Null gives an empty string; otherwise each byte becomes two uppercase hex digits with
        /// the dashes removed, e.g. {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        private static string hex(byte[] data) => data == null ? "" : BitConverter.ToString(data).Replace("-", "");

        internal void FSAddUser(User user)
        {
            uint id;
            string fir;
            // A person is added only when the id parses as unsigned and non-empty fingerprint text
            // exists; otherwise nothing is sent.
            if (uint.TryParse(user.Id, out id) && user.ExtendedParams.TryGetValue("jalrofen_fingerprints", out fir) && !string.IsNullOrEmpty(fir))
                UCBioAPI_FastSearch_AddFIR(_handle, fir, id);
        }

        internal void FSRemoveUser(User user)
        {
            uint id;
            if (uint.TryParse(user.Id, out id)) UCBioAPI_FastSearch_RemoveUser(_handle, id);
        }

        /// <summary>
        /// Removing first means a person whose fingerprint text is now empty ends up absent from
        /// the DB rather than keeping the old entry.
        /// </summary>
        internal void FSUpdateUser(User user)
        {
            FSRemoveUser(user);
            FSAddUser(user);
        }

        internal void FSClearDB() => UCBioAPI_FastSearch_ClearDB(_handle);

        internal int GetFPCount()
        {
            uint count;
            UCBioAPI_FastSearch_GetFpCount(_handle, out count);
            return (int)count;
        }

        /// <summary>0 when matching ran; matchResult 1 when the captured print is one of the stored ones.</summary>
        internal int VerifyMatch(string storedFir, byte[] captured, out int matchResult) =>
            (int)UCBioAPI_VerifyMatch(_handle, hex(captured), storedFir ?? "", out matchResult);

        internal JalrofenError FSIdentifyUser(byte[] captured, JalrofenTemplateType type, int securityLevel, out JalrofenTemplateInfo info)
        {
            uint id;
            var err = UCBioAPI_FastSearch_IdentifyUser(_handle, hex(captured), (uint)securityLevel, out id);
            // The id is cast to int and info is set whatever err is, so the caller tells success
            // from the returned JalrofenError.
            info = new JalrofenTemplateInfo { UserID = (int)id };
            return new JalrofenError((int)err);
        }
    }
}

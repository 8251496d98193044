/*
 * Holds its own native library handle, opened with Role.Matcher, and searches a face template
 * against an IdentifyCollection. Identify passes the collection as an array to the native identify
 * call. It then maps each returned candidate's index back to a user id through collection.UserAt.
 * Unlike Engine, calls on an uninitialized or disposed instance throw ObjectDisposedException
 * instead of returning false.
 */
using System;
using System.Collections.Generic;

namespace Torlarel.FaceMathSDK
{
    public class Matcher : IDisposable
    {
        public bool IsInited { get { return _facesdk_handle != IntPtr.Zero; } }
        private IntPtr _facesdk_handle;
        private int _last_error;

        /// <summary>
        /// One match: index is a position in the array given to native code, user_id is looked up
        /// from that position, and distance is copied from the native result.
        /// </summary>
        public struct IdentifyCandidate
        {
            public int index;
            public int user_id;
            public int distance;
        };

        public Matcher(string data_path)
        {
            Init(data_path);
        }

        ~Matcher()
        {
            Uninit();
        }

        public void Dispose()
        {
            Uninit();
        }

        public bool SetMatchingLevel(int level)
        {
            // Also fires when construction failed, since the handle then stays zero.
            if (!IsInited) throw new ObjectDisposedException("Cannot access a disposed object");
            _last_error = SdkWrapper.facesdk5_math_set_matching_level(_facesdk_handle,
                                                                     (MatchingLevel)level);
            return (_last_error == (int)(ReturnCode.OK));
        }

        public bool Identify(byte[] templ, IdentifyCollection collection,
                             ref List<IdentifyCandidate> candidates,
                             int max_candidate_size=10)
        {
            if (!IsInited) throw new ObjectDisposedException("Cannot access a disposed object");
            if (collection == null) throw new ArgumentNullException("collection");
            // An empty collection returns true without a native call, leaving candidates and
            // LastError untouched.
            if (collection.Count == 0) return true;

            List<SdkWrapper.IdentifyCandidate> candidates_;
            candidates_ = new List<SdkWrapper.IdentifyCandidate>();

            _last_error = SdkWrapper.identify(_facesdk_handle, templ,
                                              collection.ToArray(), ref candidates_,
                                              max_candidate_size);

            bool res = (_last_error == (int)(ReturnCode.OK));

            // Candidates are converted even when the code is not OK. They are appended to the
            // caller's list, which is not cleared, so earlier entries stay in front.
            foreach (SdkWrapper.IdentifyCandidate candidate in candidates_)
            {
                IdentifyCandidate c;
                c.index = candidate.index;
                c.distance = candidate.distance;
                // Relies on native indexes matching positions in collection.ToArray(); for
                // example, index 3 maps to the user of the fourth entry.
                c.user_id = collection.UserAt(candidate.index);
                candidates.Add(c);
            }

            return res;
        }

        public int LastError { get { return _last_error; } }

        private bool Init(string data_path)
        {
            _last_error = SdkWrapper.facesdk5_math_init_library(out _facesdk_handle,
                                                                data_path,
                                                                SdkWrapper.Role.Matcher);
            return (_last_error == (int)ReturnCode.OK);
        }

        private void Uninit()
        {
            // This guard lets Dispose and the finalizer both run while releasing the native handle
            // only once.
            if (!IsInited) return;
            SdkWrapper.facesdk5_math_uninit_library(_facesdk_handle);
            _facesdk_handle = IntPtr.Zero;
        }
    }
}

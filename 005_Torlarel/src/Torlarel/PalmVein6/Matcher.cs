/*
 * Wraps a native palm-vein SDK library handle opened in matcher role. The constructor opens the
 * handle, and Dispose or the finalizer releases it once. Matching calls check the init flag first.
 * Identify passes a template and the collection's array to the SDK, then maps each returned
 * candidate to a user id through the collection and scales its score into an integer distance.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel.PalmVein6
{
    public class Matcher : IDisposable
    {
        public struct IdentifyCandidate
        {
            public int index;
            public int user_id;
            public int distance;
        }

        public string sdkdata_path { get; private set; }
        public int LastError { get; private set; }
        public bool IsInited { get; private set; }
        private IntPtr _hlib = IntPtr.Zero;

        public Matcher()
        {
            Init();
        }

        ~Matcher()
        {
            Uninit();
        }

        private bool Init()
        {
            // LastError keeps the SDK status code, and zero is treated as success throughout.
            LastError = SdkWrapper.pvsdk6_init_library(out _hlib, sdkdata_path, SdkWrapper.Role.Matcher);
            IsInited = LastError == 0;
            return IsInited;
        }

        private void Uninit()
        {
            // This guard turns repeated Dispose calls, and the later finalizer run, into no-ops
            // after the first release.
            if (!IsInited) return;
            SdkWrapper.pvsdk6_uninit_library(_hlib);
            _hlib = IntPtr.Zero;
            IsInited = false;
        }

        public void Dispose()
        {
            Uninit();
        }

        public bool SetMatchingLevel(MatchingLevel level)
        {
            // After Uninit the handle is zero, so calls fail here before reaching the SDK.
            if (!IsInited) throw new ObjectDisposedException("Cannot access a disposed object");
            LastError = SdkWrapper.pvsdk6_set_matching_level(_hlib, (int)level);
            return LastError == 0;
        }

        public bool Identify(byte[] templ, IdentifyCollection collection, ref List<IdentifyCandidate> candidates, int max_candidate_size = 10)
        {
            if (!IsInited) throw new ObjectDisposedException("Cannot access a disposed object");
            if (collection == null) throw new ArgumentNullException("collection");
            if (collection.Count == 0) throw new ArgumentException("Empty identify collection", "collection");
            List<SdkWrapper.IdentifyCandidate> sdkCandidates = new List<SdkWrapper.IdentifyCandidate>();
            LastError = SdkWrapper.identify(_hlib, templ, collection.ToArray(), ref sdkCandidates, max_candidate_size);
            bool result = LastError == 0;
            // Candidates are converted even when the SDK call returned an error; the status is
            // returned separately.
            foreach (var item in sdkCandidates)
            {
                IdentifyCandidate id;
                id.index = item.index;
                // The score is multiplied by 100 and truncated, so 0.257 becomes 25.
                id.distance = (int)(item.score * 100);
                id.user_id = collection.UserAt(item.index);
                // Results are appended to the caller's list without clearing it, so candidates
                // must be non-null.
                candidates.Add(id);
            }
            return result;
        }
    }
}

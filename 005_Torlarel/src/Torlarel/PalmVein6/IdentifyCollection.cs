/*
 * Keeps templates whose bytes live in unmanaged memory, plus the user id for each list position.
 * SdkWrapper.identify can search the ToArray result, and each candidate index it returns maps back
 * to a user through UserAt. Clear, Dispose or the finalizer release the blocks. After Dispose,
 * Add, UserAt, Count and ToArray throw ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace TorlaRel.PalmVein6
{
    public class IdentifyCollection : IDisposable
    {
        public IdentifyCollection ()
        {
            _templs = new List<SdkWrapper.TemplateData>();
            _map = new Dictionary<int, int>();
        }

        /// <summary>
        /// This frees the blocks when Dispose was never called. After Dispose the list is null, so
        /// Clear returns at once and nothing is freed twice.
        /// </summary>
        ~IdentifyCollection()
        {
            Clear();
        }

        public void Clear()
        {
            if (_templs == null) return;

            for (int i = 0; i < _templs.Count; i++) Marshal.FreeHGlobal(_templs[i].data);
            _templs.Clear();
            _map.Clear();
        }

        public void Add(int user_id, byte[] templ)
        {
            if (_templs == null) throw new ObjectDisposedException("Cannot access a disposed object");
            // Convert parameters
            var t = new SdkWrapper.TemplateData();
            t.size = templ.Count();
            t.data = Marshal.AllocHGlobal(templ.Count());
            Marshal.Copy(templ, 0, t.data, templ.Count());
            // Keys are list positions: the third Add stores map[2], the index the SDK reports for
            // that template.
            _map[_templs.Count] = user_id;
            _templs.Add(t);
        }

        public int UserAt(int index)
        {
            if (_templs == null) throw new ObjectDisposedException("Cannot access a disposed object");
            return _map[index];
        }

        public void Dispose()
        {
            Clear();
            _templs = null;
        }

        public int Count 
        {
            get
            {
                if (_templs == null) throw new ObjectDisposedException("Cannot access a disposed object");
                return _templs.Count;
            }
        }

        internal SdkWrapper.TemplateData[] ToArray()
        {
            if (_templs == null) throw new ObjectDisposedException("Cannot access a disposed object");
            // The copies hold the same pointers, so the returned array is usable only until the
            // next Clear or Dispose.
            return _templs.ToArray();
        }

        private List<SdkWrapper.TemplateData> _templs;
        private Dictionary<int, int> _map;
    }
}

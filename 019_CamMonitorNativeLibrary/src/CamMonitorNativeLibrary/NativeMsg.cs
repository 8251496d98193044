/*
 * Wraps a reference-counted native message handle and exposes its source type, source id, action
 * and parameters as strings. The constructor takes a reference with AddRef, and Dispose gives it
 * back once through DecRef. Every string read uses the same two-step pattern: the first call, with
 * no buffer, returns the required size, then calls repeat with a buffer of that size until the
 * returned size fits.
 */
using System;
using System.Text;
using CSharpMisc.Misc;

namespace CamMonitorNativeLibrary
{
    public class NativeMsg : INativeMsg, IDisposable
    {
        private CamMonitorImportedSDK sdk;
        private long m_handle;
        public NativeMsg(CamMonitorImportedSDK sdk, long handle)
        {
            this.sdk = sdk;
            // AddRef returning 0 counts as success; on any other result the object keeps handle 0
            // and passes 0 to every later native call.
            if (sdk.m_msg4c_AddRef(handle) == 0)
            {
                m_handle = handle;
            }
            else
            {
                m_handle = 0;
            }
        }

        public long Handle
        {
            get
            {
                return m_handle;
            }
        }

        public string SourceType
        {
            get
            {
                // Size query: a null buffer of length 0 makes the native call return the length it
                // needs.
                int availableSize = sdk.m_msg4c_GetSourceType_SafeW(m_handle, null, 0);
                var size = 0;
                StringBuilder res;
                do
                {
                    size = availableSize;
                    res = new StringBuilder(size);
                    availableSize = sdk.m_msg4c_GetSourceType_SafeW(m_handle, res, Convert.ToUInt32(size));
                } while (availableSize > size);
                return res.ToString();
            }

            set
            {
                sdk.m_msg4c_SetSourceTypeW(m_handle, value);
            }
        }

        public string SourceId
        {
            get
            {
                int availableSize = sdk.m_msg4c_GetSourceId_SafeW(m_handle, null, 0);
                var size = 0;
                StringBuilder res;
                do
                {
                    size = availableSize;
                    res = new StringBuilder(size);
                    availableSize = sdk.m_msg4c_GetSourceId_SafeW(m_handle, res, Convert.ToUInt32(size));
                } while (availableSize > size);
                return res.ToString();
            }

            set
            {
                sdk.m_msg4c_SetSourceIdW(m_handle, value);
            }
        }

        public string Action
        {
            get
            {
                
                // Same size-query loop as SourceType, applied to the action string.
                int availableSize = sdk.m_msg4c_GetAction_SafeW(m_handle, null, 0);
                var size = 0;
                StringBuilder res;
                do
                {
                    size = availableSize;
                    res = new StringBuilder(size);
                    availableSize = sdk.m_msg4c_GetAction_SafeW(m_handle, res, Convert.ToUInt32(size));
                } while (availableSize > size);
                return res.ToString();
            }
            set
            {
                sdk.m_msg4c_SetActionW(m_handle, value);
            }
        }

        public void FromString(string msg)
        {
            sdk.m_msg4c_StringToMsgW(m_handle, msg);
        }

        /// <summary>
        /// Also uses the query-then-retry loop, with the parameter name passed on every call.
        /// </summary>
        public string GetParam(string param)
        {
            int availableSize = sdk.m_msg4c_GetParam_SafeW(m_handle, param, null, 0);
            var size = 0;
            StringBuilder res;
            do
            {
                size = availableSize;
                res = new StringBuilder(size);
                availableSize = sdk.m_msg4c_GetParam_SafeW(m_handle, param, res, Convert.ToUInt32(size));
            } while (availableSize > size);
            return res.ToString();
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be called through an INativeMsg
        /// reference.
        /// </summary>
        void INativeMsg.SetParam(string param, string value)
        {
            sdk.m_msg4c_SetParamW(m_handle, param, value);
        }

        /// <summary>
        /// Private and not an override, so object.ToString on this type still returns the default
        /// text; it serialises the whole message with the same size-query loop.
        /// </summary>
        private string ToString()
        {
            int availableSize = sdk.m_msg4c_MsgToString_SafeW(m_handle, null, 0);
            var size = 0;
            StringBuilder res;
            do
            {
                size = availableSize;
                res = new StringBuilder(size);
                availableSize = sdk.m_msg4c_MsgToString_SafeW(m_handle, res, Convert.ToUInt32(size));
            } while (availableSize > size);
            return res.ToString();
        }

        #region IDisposable Support
        private bool disposedValue = false; // Для определения избыточных вызовов

        /// <summary>
        /// disposedValue makes a second call a no-op, so the reference is released at most once;
        /// m_handle is zeroed afterwards so later property calls pass 0.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                sdk.m_msg4c_DecRef(m_handle);
                disposedValue = true;
                m_handle = 0;
            }
        }

        /// <summary>
        /// Reachable only through an IDisposable reference, for example one cast from an INativeMsg
        /// returned by Call_CamMonitor_MessageFromRawHandle.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}

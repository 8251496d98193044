/*
 * Lets async code await a WaitHandle. A thread-pool wait completes a TaskCompletionSource with
 * true when the handle is signalled and false on timeout; a cancelled token cancels it, so the
 * await throws. Both sides use TrySet, so whichever fires first wins. The finally block releases
 * the wait and the token callback on every exit.
 */
using System;
using System.Threading.Tasks;

using System.Threading;

namespace BrileDex
{
    #region Расширения классов .Net
    static class WaitHandleExtensions
    {
        internal static async Task<bool> WaitOneAsync(this WaitHandle handle, TimeSpan timeout, CancellationToken cancellationToken)
        {
            if (handle == null) throw new ArgumentNullException("handle");
            // A thread-pool thread completing the wait would acquire a mutex it can never release,
            // so mutexes are refused.
            if (handle is Mutex) throw new NotSupportedException("Mutex handle type is not supported");

            RegisteredWaitHandle registeredHandle = null;
            var tokenRegistration = new CancellationTokenRegistration();

            try
            {
                var tcs = new TaskCompletionSource<bool>();

                tokenRegistration = cancellationToken.Register(
                    s => ((TaskCompletionSource<bool>)s).TrySetCanceled(),
                    tcs);

                registeredHandle = ThreadPool.RegisterWaitForSingleObject(
                    handle,
                    (s, timedOut) => ((TaskCompletionSource<bool>)s).TrySetResult(!timedOut),
                    tcs,
                    timeout,
                    true);

                return await tcs.Task;
            }
            finally
            {
                if (registeredHandle != null)
                {
                    registeredHandle.Unregister(null);
                }

                tokenRegistration.Dispose();
            }
        }
    }
    #endregion
}

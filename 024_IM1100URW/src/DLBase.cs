/*
 * Runs an overridable job, DLSync, on a thread-pool thread through delegate BeginInvoke, then
 * reports its end and its progress back through an AsyncOperation. Because of that, event handlers
 * run on the context that called DLSyncAsync when that context has one. DLSyncAsync checks and
 * sets the busy flag under a lock and starts DLSync with a new AsyncOperation.
 * DLSyncCompletedCallback later ends the call, clears the flag and posts DLSyncCompleted. Progress
 * takes a similar path: a ProgressChangedEventArgs posted with onProgressReportDelegate reaches
 * ReportProgress and then DLSyncProgressChanged. Job is a plain holder for one card operation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace IM1100URW
{
    public class DLBase : IDLBase
    {
        public List<Job> _JOBS;
        public string smsg
        {
            get { return _smsg; }
            set { _smsg = value; }
        }

        #region  Async Function
        /// <summary>
        /// True from the moment DLSyncAsync starts the worker until DLSyncCompletedCallback runs;
        /// it is read here without taking _sync.
        /// </summary>
        public bool DLSyncIsBusy
        {
            get { return _DLSyncIsRunning; }
        }
        private readonly object _sync = new object();
        private bool _DLSyncIsRunning;
        public string _smsg = string.Empty;
        /// <summary>
        /// Assigned on each DLSyncAsync call, so it is null before the first one; a state posted
        /// through it reaches ReportProgress.
        /// </summary>
        public SendOrPostCallback onProgressReportDelegate;
        /// <summary>
        /// Progress arguments with one extra integer, set by the constructor and read through
        /// LatestPrimeNumber, next to the usual percentage and user token.
        /// </summary>
        public class DLSyncProgressChangedEventArgs : ProgressChangedEventArgs
        {
            private int latestPrimeNumberValue = 1;

            public DLSyncProgressChangedEventArgs(
                int latestPrime,
                int progressPercentage,
                object userToken)
                : base(progressPercentage, userToken)
            {
                this.latestPrimeNumberValue = latestPrime;
            }

            public int LatestPrimeNumber
            {
                get { return latestPrimeNumberValue; }
            }

        }
        #region  Delegates
        private delegate void DLSyncdelegate(AsyncOperation async);
        #endregion
        public DLBase()
        { }

        /// <summary>
        /// The job itself, empty here; it runs on a pool thread and receives the AsyncOperation
        /// through which progress can be posted.
        /// </summary>
        public virtual void DLSync(AsyncOperation async)
        {

        }
        public void DLSyncAsync()
        {

            DLSyncdelegate worker = new DLSyncdelegate(DLSync);
            AsyncCallback completedCallback =
                new AsyncCallback(DLSyncCompletedCallback);

            onProgressReportDelegate = new SendOrPostCallback(ReportProgress);

            lock (_sync)
            {
                if (_DLSyncIsRunning)
                {
                    throw new InvalidOperationException("The control is currently busy.");
                }

                // CreateOperation captures the caller's SynchronizationContext, which decides the
                // thread that the completed and progress events run on.
                AsyncOperation async = AsyncOperationManager.CreateOperation(null);
                worker.BeginInvoke(async, completedCallback, async);
                // The flag is set after BeginInvoke but still inside the lock, and the completion
                // callback needs the same lock to clear it, so a DLSync that returns at once
                // cannot clear the flag before this line sets it.
                _DLSyncIsRunning = true;
            }
        }
        private void DLSyncCompletedCallback(IAsyncResult ar)
        {
            // The cast to the remoting AsyncResult recovers the delegate needed for EndInvoke; it
            // works with .NET Framework delegate BeginInvoke.
            DLSyncdelegate dlSyncdelegate = (DLSyncdelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;

            AsyncOperation async = (AsyncOperation)ar.AsyncState;

            // EndInvoke rethrows any exception from DLSync here; it is passed on with the completion.
            Exception error = null;
            try
            {
                dlSyncdelegate.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                error = ex;
            }

            lock (_sync)
            {
                _DLSyncIsRunning = false;
            }

            // The completion reports any error from DLSync and not cancelled.
            AsyncCompletedEventArgs completedArgs = new AsyncCompletedEventArgs(error, false, null);
            // PostOperationCompleted also ends the AsyncOperation, so no progress can be posted
            // through it afterwards.
            async.PostOperationCompleted(delegate(object e) { OnDLSyncCompleted((AsyncCompletedEventArgs)e); }, completedArgs
                                        );

        }

        public event AsyncCompletedEventHandler DLSyncCompleted;
        protected virtual void OnDLSyncCompleted(AsyncCompletedEventArgs e)
        {
            if (DLSyncCompleted != null)
            {
                DLSyncCompleted(this, e);
            }
        }


        private void ReportProgress(object state)
        {
            // A state of any other type reaches the handlers as null.
            ProgressChangedEventArgs e = state as ProgressChangedEventArgs;
            OnDLSyncProgressChanged(e);
        }
        public event ProgressChangedEventHandler DLSyncProgressChanged;
        protected virtual void OnDLSyncProgressChanged(ProgressChangedEventArgs e)
        {
            if (DLSyncProgressChanged != null)
            {
                DLSyncProgressChanged(this, e);
            }
        }
        #endregion
        public enum FunctionType { SelectCard, LoginKey, WriteKey, ReadBlock, WriteBlock };
    }
    /// <summary>
    /// Settings and results of one card operation, in the same shape as MifareParam; the
    /// constructor gives 32-byte block buffers and a FunctionTimeout of 20.
    /// </summary>
    public class Job
    {
        /// <summary>
        /// SelectCard,LoginKey,WriteKey,ReadBlock,WriteBlock
        /// </summary>
        private string _functionType;
        private string _uid;
        private int _sectorNo;
        private int _blockNo;
        private byte[] _blockValue;
        private byte[] _retblockValue;

        private string _keyType = "";
        private string _keyValue = "";
        private string _status = "";
        private string _Info = "";


        private int _FunctionTimeout;

        public string functionType
        {
            get { return _functionType; }
            set { _functionType = value; }
        }
        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        public int sectorNo
        {
            get { return _sectorNo; }
            set { _sectorNo = value; }
        }
        public int blockNo
        {
            get { return _blockNo; }
            set { _blockNo = value; }

        }
        public byte[] blockValue
        {
            get { return _blockValue; }
            set { _blockValue = value; }
        }
        public byte[] retblockValue
        {

            get { return _retblockValue; }
            set { _retblockValue = value; }
        }
        public string keyType
        {
            get { return _keyType; }
            set { _keyType = value; }
        }
        public string keyValue
        {
            get { return _keyValue; }
            set { _keyValue = value; }
        }
        public string status
        {
            get { return _status; }
            set { _status = value; }

        }
        public string Info
        {
            get { return _Info; }
            set { _Info = value; }
        }
        public int FunctionTimeout
        {
            get { return _FunctionTimeout; }
            set { _FunctionTimeout = value; }
        }

        public Job()
        {
            _blockValue = new byte[32];
            _retblockValue = new byte[32];
            FunctionTimeout = 20;

        }

    }
}

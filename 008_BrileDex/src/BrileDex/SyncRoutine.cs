/*
 * Synchronises persons from an external database into the Intellect user list. RunAsync takes a
 * named semaphore; runInternal then compares each loaded user with existing persons keyed by
 * external_id and sends create, update or delete messages. Each sent message raises a pending
 * counter, which drops when SprParser reports the matching user change. At zero the completion
 * source receives the shared SyncResult that RunAsync returns. Photos are copied by a chain of
 * tasks that run one after another.
 */
namespace BrileDex
{
    using ITV.Misc;
    using Microsoft.Win32;
    using SharpHandlers;
    using SharpUtils;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    internal sealed class SyncRoutine : IDisposable
    {
        internal static readonly DataProviderFactory ProviderFactory;
        internal static readonly string IntellectImgDir;

        static SyncRoutine()
        {
            // The install path read here locates the directory where person images are written,
            // Bmp\Person under that path.
            RegistryKey rkLocalMachine = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ITV\Intellect");

            ProviderFactory = new DataProviderFactory();

            IntellectImgDir = Path.Combine(rkLocalMachine.GetValue("InstallPath").ToString(), "Bmp", "Person");
        }

        private bool _isDisposed;

        /// <summary>
        /// Set only while RunAsync runs; IsRunning and the event handler both read it to tell
        /// whether a run is active.
        /// </summary>
        private CancellationTokenSource _cts;

        /// <summary>
        /// Replaced at the start of each run by onUserSyncBegin, then completed by onUserSyncEnd or
        /// cancelled through the token registration.
        /// </summary>
        private TaskCompletionSource<SyncResult> _syncCompletion;

        /// <summary>
        /// Tail of the image copy chain; each new copy waits for the task stored here before it
        /// starts.
        /// </summary>
        private Task _lastImageSyncTask;

        private SyncResult _result;

        /// <summary>
        /// Pending operations: one for the run itself plus one per message sent and not yet
        /// confirmed by a user change event.
        /// </summary>
        private int _progressCounter;

        /// <summary>
        /// Maps external_id to the database record id for users whose messages await confirmation;
        /// the record id names the photo to copy.
        /// </summary>
        private readonly ConcurrentDictionary<string, long> _inProgress;


        internal static SyncRoutine Create(IMessageSender messageSender, IReadOnlyDictionary<string, string> parameters)
        {
            if (messageSender == null)
                throw new ArgumentNullException("messageSender");

            // Validation runs first, so an unreachable database or an invalid setting throws
            // before any routine exists.
            Validate(parameters);

            return new SyncRoutine(messageSender, parameters)
                        {
                            WithAutoOnly       = parameters["auto_only"].AsBool(),
                            SyncImages         = parameters["sync_img"].AsBool(),
                            BrileDexImgDir    = parameters["img_dir"],
                            TargetDepartment   = parameters["target_department"]
                        };
        }

        internal static void Validate(IEnumerable<KeyValuePair<string, string>> parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException("parameters");

            var dictionary = parameters.ToDictionary();

            // Creating the provider checks dbms and the provider's own parameters, and
            // CheckConnection opens a real connection, so validation fails when the database
            // cannot be reached.
            DataProvider provider = ProviderFactory.CreateProvider(dictionary);

            provider.CheckConnection();

            dictionary.Validate(ValidateRules.All, "target_department", "auto_only", "sync_img");

            // img_dir is required, and must name an existing directory, only when sync_img is
            // true.
            if (dictionary["sync_img"].AsBool())
            {
                parameters.Validate(ValidateRules.All, "img_dir");

                parameters.Validate<string>(d => Directory.Exists(d), "img_dir");
            }
        }


        private SyncRoutine(IMessageSender messageSender, IReadOnlyDictionary<string, string> parameters)
        {
            MessageSender = messageSender;
            Parameters    = parameters;

            _inProgress   = new ConcurrentDictionary<string, long>();
       }

        internal SharpHandlers.IMessageSender MessageSender { get; private set; }

        internal IReadOnlyDictionary<string, string> Parameters { get; private set; }

        internal bool IsRunning
        {
            get
            {
                CancellationTokenSource cts = _cts;

                // A run counts as active from the moment RunAsync installs its source until the
                // source is cleared or cancelled.
                return cts != null && !cts.IsCancellationRequested;
            }
        }

        internal bool WithAutoOnly { get; private set; }

        internal bool SyncImages { get; private set; }

        internal string BrileDexImgDir { get; private set; }

        internal string TargetDepartment { get; private set; }


        internal async Task<SyncResult> RunAsync(CancellationToken token)
        {
            if (_isDisposed)
                throw new ObjectDisposedException(typeof(SyncRoutine).Name);

            // The registration completes the result task as cancelled once the linked source is
            // cancelled, by the caller's token or by Dispose.
            using (var cts = CancellationTokenSource.CreateLinkedTokenSource(token))
            using (cts.Token.Register(tryCancelCompletion))
            using (var semaphore = new Semaphore(1, 1, "CDBADCCF-52BE-4579-8F14-C1656A84298C-BRILEDEX-SYNC"))
            {
                // Only one RunAsync per instance may hold _cts; a concurrent call throws before
                // waiting on the semaphore.
                if (Interlocked.CompareExchange(ref _cts, cts, null) != null)
                    throw new InvalidOperationException("Synchronization is already running");

                // If the slot is not free within 30 seconds, _cts is cleared again so the instance
                // can be run later.
                if (!await semaphore.WaitOneAsync(TimeSpan.FromSeconds(30), cts.Token))
                {
                    Interlocked.CompareExchange(ref _cts, null, cts);

                    throw new TimeoutException("Another synchronization process is blocking current operation");
                }

                try // inner jobs
                {
                    // This first increment holds the counter above zero while messages are sent,
                    // so early confirmations cannot finish the run; onUserSyncEnd below drops the
                    // hold. Example: three messages raise it to 4, the end drops it to 3, and
                    // three confirmations bring it to 0 and complete the result.
                    onUserSyncBegin();

                    await runInternal(cts.Token);

                    onUserSyncEnd();
                }
                catch (Exception ex)
                {
                    // The exception is recorded in the run's result instead of propagating, and
                    // the hold is still released so completion can happen.
                    var result = _result;

                    if (result != null)
                        result.AddException(ex);

                    onUserSyncEnd();

                    Trace.TraceError("BrileDex - RunAsync(): {0}", ex.Message);
                }

                try
                {
                    // This waits for outstanding confirmations, not just runInternal; cancellation
                    // turns it into a TaskCanceledException thrown to the caller.
                    return await _syncCompletion.Task;
                }
                finally
                {
                    // The semaphore slot and _cts are released whether the result arrives or the
                    // wait is cancelled.
                    semaphore.Release();

                    Interlocked.Exchange(ref _cts, null);
                }
            }
        }

        private void tryCancelCompletion()
        {
            var tcs = _syncCompletion;

            if (tcs != null)
                tcs.TrySetCanceled();
        }

        private async Task runInternal(CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return;

            // Only persons with a non-empty external_id are matched; ToDictionary throws if two
            // share the same value.
            var existingBrileDexUsers = SprParser.Get().IntellectUsers.Values.Where(u => !String.IsNullOrEmpty(u.ExtendedParams["external_id"])).ToDictionary(u => u.ExtendedParams["external_id"]);

            DataProvider provider = ProviderFactory.CreateProvider(Parameters);

            BrileDexDataSet dataSet = provider.Load();

            // Rows without a user id are skipped.
            foreach (BrileDexDataSet.User user in dataSet.Users.Where(u => !u.IsUserIdNull()))
            {
                if (token.IsCancellationRequested)
                    break;

                User existing;

                Msg msg;

                if (! existingBrileDexUsers.TryGetValue(user.GetParam("external_id"), out existing))
                {
                    // A deleted row with no matching person needs nothing; with auto-only set,
                    // rows lacking a car plate are not created either.
                    if (user.IsDeleted || (WithAutoOnly && (user.IsCarPlateNull() || string.IsNullOrWhiteSpace(user.CarPlate))))
                        continue;

                    msg = CoreMessageHelper.GetCreateObjectMessage("PERSON", TargetDepartment, new Dictionary<string, object>());

                    Constants.Params.ALL_USER_PARAMS.ForEach(p => msg.SetUserParam(user, p));
                }
                else
                {
                    if (user.IsDeleted)
                        msg = CoreMessageHelper.GetDeleteObjectMessage("PERSON", existing.Id);
                    else
                    {
                        // Lists the parameters whose values differ; the query is lazy and is
                        // evaluated again by Any and ForEach below.
                        var diff = Constants.Params.ALL_USER_PARAMS.Where(p => ! object.Equals(user.GetParam(p), existing.GetParam(p)));

                        // An unchanged person gets no message, but its photo may still be
                        // refreshed.
                        if (!diff.Any())
                        {
                            await syncUserImageAsync(existing.Id, user.RecordId, token);
                            continue;
                        }

                        msg = CoreMessageHelper.GetUpdateObjectMessage("PERSON", existing.Id, new Dictionary<string, object>());

                        diff.ForEach(p => msg.SetUserParam(user, p));
                    }
                }

                // A second row with the same external_id in one run is not sent while the first is
                // still pending.
                if (_inProgress.TryAdd(user.GetParam("external_id"), user.RecordId))
                {
                    onUserSyncBegin();

                    MessageSender.SendMsg(ref msg);
                }
            }
        }

        private void onUserSyncBegin()
        {
            // Only the step from zero to one starts a new run state: a fresh result, a new
            // completion source, a cleared pending map and the event subscription.
            if (Interlocked.Increment(ref _progressCounter) == 1)
            {
                _result         = new SyncResult();
                _syncCompletion = new TaskCompletionSource<SyncResult>();

                _inProgress.Clear();

                SprParser.Get().OnUserDynamic += new EventHandler<DynamicArgs<User>>(syncRoutine_OnUserDynamic);
            }
        }

        private void onUserSyncEnd()
        {
            // Reaching zero, clamped in case of extra decrements, unsubscribes and completes the
            // result; TrySetResult does nothing if cancellation already completed it.
            if (Interlocked.Decrement(ref _progressCounter) <= 0)
            {
                _progressCounter = 0;

                SprParser.Get().OnUserDynamic -= syncRoutine_OnUserDynamic;

                _syncCompletion.TrySetResult(_result);
            }
        }

        /// <summary>
        /// Reacts only while a run is active and only to users whose external_id is pending;
        /// removing the entry makes each confirmation count once.
        /// </summary>
        private async void syncRoutine_OnUserDynamic(object sender, DynamicArgs<User> e)
        {
            var result = _result;
            var cts = _cts;

            if (cts == null || result == null)
                return;

            long userId;

            User user = e.ObjNew ?? e.ObjOld;

            if (user.ExtendedParams.ContainsKey("external_id") && _inProgress.TryRemove(user.ExtendedParams["external_id"], out userId))
            {
                try
                {
                    // No new object means the person was deleted; the return still runs the
                    // finally block that lowers the counter.
                    if (e.ObjNew == null)
                    {
                        result.IncrementDeleted();
                        return;
                    }

                    if (e.ObjOld == null)
                    {
                        result.IncrementCreated();

                        // The pending record id selects the database photo for the newly created
                        // person.
                        await syncUserImageAsync(e.ObjNew.Id, userId, cts.Token);
                    }
                    else
                    {
                        result.IncrementUpdated();

                        await syncUserImageAsync(e.ObjNew.Id, userId, cts.Token);
                    }
                }
                finally
                {
                    // The counter drops only after the photo copy finishes, so the copy is counted
                    // before the result completes.
                    onUserSyncEnd();
                }
            }
        }

        private async Task syncUserImageAsync(string intellectUserId, long brileDexUserRecordId, CancellationToken token)
        {
            if (!SyncImages)
                return;

            // Created but not started; it starts below only after the previous copy task has
            // finished.
            var imageSyncTask = new Task(() =>
			{
				string intellectImagePath = Path.Combine(IntellectImgDir, string.Format("{0}.bmp", intellectUserId));
				// For example person 17 and record 42 give 17.bmp in the Intellect directory and
				// usuario-42.jpg in the source directory.
				string brileDexImagePath = Path.Combine(BrileDexImgDir, string.Format("usuario-{0}.jpg", brileDexUserRecordId));

				// Copies when the source exists and the target is missing or its last-write time
				// differs.
				if (File.Exists(brileDexImagePath) && (!File.Exists(intellectImagePath) || File.GetLastWriteTime(brileDexImagePath) != File.GetLastWriteTime(intellectImagePath)))
				{
					// File.Delete does not throw for a missing file, so the following Copy writes
					// to a free path.
					File.Delete(intellectImagePath);
					File.Copy(brileDexImagePath, intellectImagePath);

					var result = _result;

					if (result != null)
						result.IncrementPhotos();
				}
            }, token);

            try
            {
                // Swapping this task into _lastImageSyncTask chains the copies: it waits for the
                // previous task, or for an already completed task when there is none.
                Task imageTask = Interlocked.Exchange(ref _lastImageSyncTask, imageSyncTask) ?? Task.WhenAll();

                // If the token is cancelled, the continuation is cancelled and this await throws
                // TaskCanceledException, which is ignored below.
                await imageTask.ContinueWith(_ => imageSyncTask.Start(), token, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Current);

                await imageSyncTask;
            }
            catch (TaskCanceledException)
            {
                // intentionally ignored
            }
            catch (Exception ex)
            {
                Trace.TraceError("BrileDex - syncUserImages({0},{1}): {2}", intellectUserId, brileDexUserRecordId, ex.Message);
            }
        }

        private void dispose(bool disposing)
        {
            // Only the first explicit dispose cancels a running sync; that also cancels the result
            // task through the registration in RunAsync.
            if (! _isDisposed & disposing)
            {
                var cts = Volatile.Read(ref _cts);

                if (cts != null && !cts.IsCancellationRequested)
                    try
                    {
                        cts.Cancel();
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceWarning("BrileDex - dispose({0}): {1}", disposing, ex.Message);
                    }
            }

            // From here on, RunAsync throws ObjectDisposedException.
            _isDisposed = true;
        }

        #region IDisposable
        public void Dispose()
        {
            dispose(true);

            GC.SuppressFinalize(this);
        }
        #endregion
    }
}

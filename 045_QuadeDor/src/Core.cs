/*
 * Keeps a token-keyed index of devices, doors, timezones, levels, departments and users in step
 * with their change events. It also turns create, update and delete requests into messages and
 * waits for the matching change event as the result. Initialize must run first. It builds the
 * index, seeds it from the parser's collections and hooks the change events of the root and the
 * parser, while Factory hooks each new device or door. Every change event passes through
 * onObjectDynamic, which updates the index and then re-raises the change as the shared Dynamic
 * event. CreateAsync, UpdateAsync and DeleteAsync each subscribe to Dynamic before sending their
 * message and finish when a matching event arrives, when the caller cancels, or when their timeout
 * passes.
 */
namespace QuadeDor
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using ITV.Misc;
    using SharpUtils;
    internal class Core
    {
        /// <summary>
        /// Created on first read of Instance. Initialize must still be called on it before the
        /// async operations or event forwarding work, as both call chechInitialized.
        /// </summary>
        private static Core _instance;
        /// <summary>
        /// One table per registered type, keyed by token. Null until Initialize, which
        /// chechInitialized treats as not ready.
        /// </summary>
        private IIndex<int> _tokenIndex;
        private Root _root;
        private SprParser _spr;

        /// <summary>
        /// Raised after the index is updated for each forwarded change. The handlers below read
        /// ObjOld null as a creation, ObjNew null as a deletion, and both set as an update.
        /// </summary>
        internal event EventHandler<DynamicArgs<object>> Dynamic;

        internal static Core Instance
        {
            get { return _instance ?? (_instance = new Core()); }
        }

        /// <summary>
        /// Read-only view of the same index; null before Initialize.
        /// </summary>
        internal IReadOnlyIndex<int> TokenIndex
        {
            get { return _tokenIndex; }
        }

        internal void Initialize(Root root, SprParser spr)
        {
            if (root == null) throw new ArgumentNullException("root");
            if (spr == null) throw new ArgumentNullException("spr");
            _root = root;
            _spr = spr;
            // Device and Door are registered but not seeded here, so their entries appear only as
            // objects built by Factory raise change events. Root gets no table, so its events skip
            // the index and are only forwarded.
            _tokenIndex = new Indexer<int>()
                .Register<Device>()
                .Register<Door>()
                .Register<Timezone>()
                .Register<Department>()
                .Register<Level>()
                .Register<SharpUtils.User>();
            this.initTokenIndex<Timezone>(_spr.IntellectTimeZones.Values);
            this.initTokenIndex<Level>(_spr.IntellectLevels.Values);
            this.initTokenIndex<Department>(_spr.IntellectDepartments.Values);
            this.initTokenIndex<SharpUtils.User>(_spr.IntellectUsers.Values);
            _root.Dynamic += this.onObjectDynamic<Root>;
            spr.OnTimeZoneDynamic += this.onObjectDynamic<Timezone>;
            spr.OnDepartmentDynamic += this.onObjectDynamic<Department>;
            spr.OnLevelDynamic += this.onObjectDynamic<Level>;
            spr.OnUserDynamic += this.onObjectDynamic<SharpUtils.User>;
        }

        private void initTokenIndex<T>(IEnumerable<T> items)
        {
            foreach (var item in items)
                this.updateTokenIndex<T>(0, item.GetToken(), item);
        }

        internal TreeBase Factory(Msg msg)
        {
            // Only INIT messages may build an object; the source type picks Device or Door, and
            // any other type is rejected.
            if (msg.Action != "INIT")
                throw new ArgumentException("INIT expected", "msg");
            switch (msg.SourceType)
            {
                case "TORTAVIK_DEVICE":
                    var device = new Device(msg);
                    // In this class, hooking the handler here is the only way a device or door
                    // reaches the token index and Dynamic.
                    device.Dynamic += this.onObjectDynamic<Device>;
                    return device;
                case "TORTAVIK_DOOR":
                    var door = new Door(msg);
                    door.Dynamic += this.onObjectDynamic<Door>;
                    return door;
                default:
                    throw new InvalidOperationException("Bad tree structure");
            }
        }

        private void onObjectDynamic<T>(object source, DynamicArgs<T> args) where T : class
        {
            chechInitialized();
            // A missing side counts as token 0. Token 5 changing to 7 removes 5 and sets 7, and
            // deleting 5 only removes. Creating 7 only sets, and an update that keeps 5 just
            // overwrites the entry with the new object.
            var oldToken = args.ObjOld != null ? args.ObjOld.GetToken() : 0;
            var newToken = args.ObjNew != null ? args.ObjNew.GetToken() : 0;
            this.updateTokenIndex<T>(oldToken, newToken, args.ObjNew);
            // If the index update throws, this line is not reached and Dynamic is not raised for
            // that change.
            Dynamic.Raise(this, new DynamicArgs<object>(args.ObjOld, args.ObjNew));
        }

        private void updateTokenIndex<T>(int oldIdx, int newIdx, T objNew)
        {
            Trace.TraceInformation("CORE:updateTokenIndex:old={0}:new={1}:for:{2}", oldIdx, newIdx, typeof(T).Name);
            // Types without a table, such as Root, return here, so their events are still
            // forwarded.
            if (!_tokenIndex.HasIndex<T>())
                return;
            T removed;
            // Removal is needed only when the token actually changed. An old token missing from
            // its table means the index and the events disagree, and this is reported by
            // exception.
            if (oldIdx != 0 && oldIdx != newIdx && !_tokenIndex.Remove<T>(oldIdx, out removed))
                throw new InvalidOperationException(string.Format("Object index disturbed for {0}", typeof(T).Name));
            if (newIdx != 0)
                _tokenIndex.Set<T>(newIdx, objNew);
        }

        internal async Task<T> CreateAsync<T>(string parentId, Dictionary<string, object> parms, CancellationToken cancellationToken)
        {
            chechInitialized();
            var coreType = typeof(T).GetCoreType();
            // The new object is recognised by core type plus the token in parms. With no token in
            // parms this is 0, so any new object of that type with token 0 matches.
            var token = parms.GetToken();
            var completion = new TaskCompletionSource<T>();
            EventHandler<DynamicArgs<object>> dynamicHandler = (s, e) =>
            {
                // Requiring ObjOld null excludes updates and deletions of existing objects that
                // carry the same token.
                if (e.ObjOld == null && coreType == e.ObjNew.GetCoreType() && token == e.ObjNew.GetToken())
                    completion.TrySetResult((T)e.ObjNew);
            };
            // Subscribing before the message is sent keeps a fast reply from being missed.
            Dynamic += dynamicHandler;
            try
            {
                using (var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                using (cts.Token.Register(() => completion.TrySetCanceled()))
                {
                    cts.CancelAfter(TimeSpan.FromSeconds(5));
                    Trace.TraceInformation(">>{0}:CORE_CREATE:Token={1}", coreType, parms.GetToken());
                    TreeBase.SendMessage(CoreMessageHelper.GetCreateObjectMessage(coreType, parentId, parms));
                    var created = await completion.Task;
                    // For the root, 0 is logged instead of a token.
                    Trace.TraceInformation("{0}:{1}:CORE_CREATED:Token={2}", created.GetCoreType(), created.GetCoreId(), !object.Equals(created, _root) ? created.GetToken() : 0);
                    return created;
                }
            }
            catch (OperationCanceledException)
            {
                // Tells the two cancellations apart. If the caller did not cancel, the timer did,
                // and that is reported as TimeoutException.
                if (!cancellationToken.IsCancellationRequested)
                    throw new TimeoutException();
                throw;
            }
            finally
            {
                // Unsubscribing in finally keeps finished, failed or timed-out waits from staying
                // attached to Dynamic.
                Dynamic -= dynamicHandler;
            }
        }

        /// <summary>
        /// Tree objects keep their token in "token". Platform objects keep it in "tortavik_token",
        /// the name GetToken reads from ExtendedParams.
        /// </summary>
        internal Task<T> UpdateTokenAsync<T>(T coreObj, int token, CancellationToken cancellationToken)
        {
            var tokenName = typeof(T).IsSubclassOf(typeof(CommonTreeBase)) ? "token" : "tortavik_token";
            return this.UpdateAsync<T>(coreObj, new Dictionary<string, object> { { tokenName, token } }, cancellationToken);
        }

        internal async Task<T> UpdateAsync<T>(T coreObj, Dictionary<string, object> parms, CancellationToken cancellationToken)
        {
            chechInitialized();
            var coreType = coreObj.GetCoreType();
            var coreId = coreObj.GetCoreId();
            var completion = new TaskCompletionSource<T>();
            EventHandler<DynamicArgs<object>> dynamicHandler = (s, e) =>
            {
                // Both sides set means an update. It is matched by core type and id rather than
                // token, since the token itself may be what changes.
                if (e.ObjOld != null && e.ObjNew != null && coreType == e.ObjNew.GetCoreType() && coreId == e.ObjNew.GetCoreId())
                    completion.TrySetResult((T)e.ObjNew);
            };
            Dynamic += dynamicHandler;
            try
            {
                using (var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                using (cts.Token.Register(() => completion.TrySetCanceled()))
                {
                    // Updates get 50 seconds, ten times the create and delete limit.
                    cts.CancelAfter(TimeSpan.FromSeconds(50));
                    var coreParms = ParamsAdapter.Get(coreObj);
                    // Each requested value is compared with the current one by object.Equals, so
                    // types must match: int 5 against string "5" counts as a change and sends the
                    // message. When nothing differs, no message is sent and coreObj itself is
                    // returned without waiting for an event.
                    if (parms.Any(p => !object.Equals(coreParms.Get(p.Key), p.Value)))
                    {
                        Trace.TraceInformation(">>{0}:{1}:CORE_UPDATE:OldToken={2}:NewToken={3}", coreType, coreId,
                            !object.Equals(coreObj, _root) ? coreObj.GetToken() : 0,
                            !object.Equals(coreObj, _root) ? parms.GetToken() : 0);
                        TreeBase.SendMessage(CoreMessageHelper.GetUpdateObjectMessage(coreType, coreId, parms));
                    }
                    else
                    {
                        completion.TrySetResult(coreObj);
                    }
                    var updated = await completion.Task;
                    Trace.TraceInformation("{0}:{1}:CORE_UPDATED:Token={2}", coreType, coreId, updated.GetToken());
                    return updated;
                }
            }
            catch (OperationCanceledException)
            {
                if (!cancellationToken.IsCancellationRequested)
                    throw new TimeoutException();
                throw;
            }
            finally
            {
                Dynamic -= dynamicHandler;
            }
        }

        internal async Task<T> DeleteAsync<T>(T coreObj, CancellationToken cancellationToken)
        {
            chechInitialized();
            var coreType = coreObj.GetCoreType();
            var coreId = coreObj.GetCoreId();
            var completion = new TaskCompletionSource<T>();
            EventHandler<DynamicArgs<object>> dynamicHandler = (s, e) =>
            {
                // A deletion is an event with ObjNew null. It is matched on ObjOld, which is also
                // the value returned.
                if (e.ObjOld != null && e.ObjNew == null && coreType == e.ObjOld.GetCoreType() && coreId == e.ObjOld.GetCoreId())
                    completion.TrySetResult((T)e.ObjOld);
            };
            Dynamic += dynamicHandler;
            try
            {
                using (var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                using (cts.Token.Register(() => completion.TrySetCanceled()))
                {
                    cts.CancelAfter(TimeSpan.FromSeconds(5));
                    TreeBase.SendMessage(CoreMessageHelper.GetDeleteObjectMessage(coreType, coreId));
                    return await completion.Task;
                }
            }
            catch (OperationCanceledException)
            {
                if (!cancellationToken.IsCancellationRequested)
                    throw new TimeoutException();
                throw;
            }
            finally
            {
                Dynamic -= dynamicHandler;
            }
        }

        private void chechInitialized()
        {
            // Only Initialize sets these three fields.
            if (_tokenIndex == null || _root == null || _spr == null)
                throw new InvalidOperationException("Core not initialized");
        }
    }
}

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

using WellaTo.NativeDa;
using WellaTo.NativeComn;

using FenbeRen.Misc;
using static FenbeRen.ContentDa.Server_DA;

namespace FenbeRen.Objects
{
    /// <summary>
    /// Wrapper for working with an OPC DA group.
    /// </summary>
    internal sealed class GroupDa : IGroupDa, IDisposable, IOPCDataCallback
    {
        /// <summary>
        /// Data callback connection point.
        /// </summary>
        private readonly IConnectionPoint _icp;
        /// <summary>
        /// DA group server interface instance.
        /// </summary>
        private readonly IOPCServer _server;
        /// <summary>
        /// Server group handle.
        /// </summary>
        private readonly int _hServerGroup;

        int IGroupDa.HServer => _hServerGroup;

        /// <summary>
        /// Group manager instance.
        /// </summary>
        private readonly object _group;
        /// <summary>
        /// Group state manager instance.
        /// </summary>
        private readonly IOPCGroupStateMgt _groupStateManager;
        /// <summary>
        /// Advise connection cookie.
        /// </summary>
        private int _cookie;
        /// <summary>
        /// The Counter for client handles generation.
        /// </summary>
        private volatile int _clientCounter;

        /// <summary>
        /// Transaction IDs start above 100 and are bumped atomically, so concurrent reads and
        /// writes never share an ID within this group.
        /// </summary>
        private volatile int _transactionInterlockLocation = 100;

        /// <summary>
        /// Collection of OPC group Items.
        /// </summary>
        private ConcurrentDictionary<int, Item> _items;
        /// <summary>
        /// Task for notify Items.
        /// </summary>
        private Task _notifyTask;
        /// <summary>
        /// Cancelation token source for task for notify Items.
        /// </summary>
        private CancellationTokenSource _notifyCts;
        /// <summary>
        /// Collection of items wit changed data.
        /// </summary>
        private ConcurrentQueue<Item> _changedItems;
        /// <summary>
        /// Chain of data change processing, so callbacks are applied in arrival order.
        /// </summary>
        private Task _dataChangeTask = Task.FromResult(0);
        /// <summary>
        /// Guards the data change chain.
        /// </summary>
        private readonly object _dataChangeLock = new object();
        /// <summary>
        /// Collection of item acknowledgements.
        /// </summary>
        private ConcurrentDictionary<int, TaskCompletionSource<Error>> _writeSources;
        /// <summary>
        /// Pending reads are keyed by transaction ID so that OnReadComplete can find the waiting
        /// caller.
        /// </summary>
        private ConcurrentDictionary<int, TaskCompletionSource<ReadResult>> _readSources;

        #region constructor

        /// <summary>
        /// The state manager is optional; when neither cast succeeds, enabling and disabling only
        /// log an error.
        /// </summary>
        internal GroupDa(IOPCServer server, int hServerGourp, object group)
        {
            _server = server;
            _hServerGroup = hServerGourp;

            #region IOPCGroupStateMgt

            _group = group;
            try
            {
                // The newer state interface is tried first, and the base interface is used when
                // the group does not expose it.
                _groupStateManager = (IOPCGroupStateMgt2)_group;
            }
            catch (InvalidCastException)
            {
                Utils.Log(LogLevel.Warning, $"GroupDa '{_hServerGroup}'. " +
                    $"Failed to cast to IOPCGroupStateMgt2.");

                try
                {
                    _groupStateManager = (IOPCGroupStateMgt)_group;
                }
                catch (InvalidCastException)
                {
                    Utils.Log(LogLevel.Error, $"GroupDa '{_hServerGroup}'. " +
                        $"Failed to cast to IOPCGroupStateMgt.");

                    _groupStateManager = null;
                }
            }
            // A cookie of -1 means no advise connection is open; Read and Write refuse to run
            // while it holds.
            _cookie = -1;
            _clientCounter = 0;
            #endregion

            _writeSources = new ConcurrentDictionary<int, TaskCompletionSource<Error>>();
            _readSources = new ConcurrentDictionary<int, TaskCompletionSource<ReadResult>>();
            _items = new ConcurrentDictionary<int, Item>();
            _changedItems = new ConcurrentQueue<Item>();


            #region IConnectionPointContainer
            // Without this connection point, Enable and Disable do nothing and the group never
            // gets callbacks.
            Guid iidDataCallback = typeof(IOPCDataCallback).GUID;
            ((IConnectionPointContainer)_group).FindConnectionPoint(ref iidDataCallback, out _icp);
            #endregion
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disable runs first so the advise connection is dropped while the COM group is still
        /// alive.
        /// </summary>
        public void Dispose()
        {
            Disable();
            if (_icp != null)
                Ole32.Marshal.FinalReleaseComObject(_icp);
            Ole32.Marshal.FinalReleaseComObject(_group);
        }
        #endregion
        #region Group methods

        /// <summary>
        /// Task method for notify Items with changed data.
        /// </summary>
        /// <param name="token">Cancelation token.</param>
        /// <returns></returns>
        private async Task notifyProc(CancellationToken token)
        {
            // The queue is polled, so a change can reach its subscriber up to about 50 ms after it
            // arrives.
            while (!token.IsCancellationRequested)
            {
                if (_changedItems.TryDequeue(out Item Item))
                    Item.Notify();
                else
                    await Task.Delay(50);
            }
        }

        /// <summary>
        /// Enables / Disables the group
        /// </summary>
        /// <param name="isEnabled">Enable group if true, otherwise disable.</param>
        private void enableDisableGroup(bool isEnabled)
        {
            if (_groupStateManager == null)
            {
                Utils.Log(LogLevel.Error, $"GroupDa '{_hServerGroup}'. " +
                    $"State Manager not avaliable.");
                return;
            }

            // The group state expects an integer flag here: 1 for active, 0 for inactive.
            int enable = (isEnabled) ? 1 : 0;

            #region GetState
            _groupStateManager.GetState(out int clienthandleOld, out int activeOld, out string nameOld,
                out int timeBiasOld, out float deadBandOld, out int localeIDOld, out int keepAliveOld,
                out int serverhandleOld);
            #endregion

            // SetState is called only when the active flag really changes, so repeated Enable or
            // Disable calls skip the server round trip.
            if (activeOld != enable)
            {
                #region SetState

                // The values stay pinned while the server reads them through raw addresses; the
                // update rate pointer is zero, so the rate is left unchanged.
                using (var pinnedClienthandle = new GCDisposedPinned(clienthandleOld))
                using (var pinnedEnable = new GCDisposedPinned(enable))
                using (var pinnedDeadBand = new GCDisposedPinned(deadBandOld))
                using (var pinnedLocaleID = new GCDisposedPinned(localeIDOld))
                using (var pinnedKeepAlive = new GCDisposedPinned(keepAliveOld))
                {
                    _groupStateManager.SetState(pinnedClienthandle.Address, out int revisedUpdateRate,
                        pinnedEnable.Address, IntPtr.Zero, pinnedDeadBand.Address, pinnedLocaleID.Address,
                        pinnedKeepAlive.Address);
                }
                #endregion
            }
        }

        /// <summary>
        /// Enables the group for data exchange.
        /// </summary>
        public void Enable()
        {
            // Subscribe
            if (_icp == null)
                return;

            // Create async data advise connection
            if (_cookie == -1)
                _icp.Advise(this, out _cookie);

            // Enable Items notification
            if (_notifyCts != null)
                _notifyCts.Cancel();

            // Each Enable cancels the previous notify loop and starts a fresh one, so only one
            // loop drains the queue at a time.
            _notifyCts = new CancellationTokenSource();
            _notifyTask = notifyProc(_notifyCts.Token);
            // Set Items in enable state
            if (_items.Count > 0)
            {
                int[] itemsHandles = _items.Values.Select(i => i.Handle).ToArray();

                // Items are switched to active using their server handles before the group itself
                // is activated.
                _ = ((IOPCItemMgt)_group).SetActiveState(itemsHandles.Length, itemsHandles,
                    (int)Server.Enable.Active, out IntPtr results);
            }

            // Activate group
            enableDisableGroup(true);
        }

        /// <summary>
        /// Disabled the group from data exchange.
        /// </summary>
        public void Disable()
        {
            if (_icp == null)
                return;

            // Disable Items notification
            if (_notifyCts != null)
            {
                // The notify loop may still deliver the change it is handling before it sees the
                // cancellation.
                _notifyCts.Cancel();
                _notifyCts = null;
            }
            // Deactivate group
            enableDisableGroup(false);
            // Remove async data advise connection
            if (_cookie != -1)
            {
                // The group is deactivated before unadvising, so no new data callbacks are raised
                // for it.
                _icp.Unadvise(_cookie);
                _cookie = -1;
            }
        }
        #endregion

        #region Client Item's methods

        /// <summary>
        /// Deletes previously added Items from the group.
        /// </summary>
        /// <param name="items">Items to remove.</param>
        public void RemoveItems(IList<IItemDa> items)
        {
            // Despite the name, this list holds server handles, since the server calls below take
            // server handles.
            List<int> RemoveItemDefs = new List<int>();

            foreach (IItemDa item in items)
            {
                if (string.IsNullOrEmpty(item.ItemID))
                    continue;
                // Items are matched by ItemID, so any wrapper with the same ID removes the
                // subscribed item.
                KeyValuePair<int, Item> clientItem_kvp = _items.FirstOrDefault(i => i.Value.IItem.ItemID == item.ItemID);
                if (clientItem_kvp.Value != null)
                {
                    RemoveItemDefs.Add(clientItem_kvp.Value.Handle);
                    _items.TryRemove(clientItem_kvp.Key, out _);
                }
            }
            if (RemoveItemDefs.Count > 0)
            {
                int[] phClient = RemoveItemDefs.ToArray();
                // Deactivation happens only while advised; afterwards the items are removed from
                // the server either way.
                if (_cookie != -1)
                {
                    // deactivate Items if group is active
                    _ = ((IOPCItemMgt)_group).SetActiveState(phClient.Length, phClient, (int)Server.Enable
                        .DeActive, out IntPtr pErrors);
                    _ = Utils.UnpackStructs<int>(pErrors, RemoveItemDefs.Count, true);
                }
                _ = ((IOPCItemMgt)_group).RemoveItems(RemoveItemDefs.Count, RemoveItemDefs.ToArray(),
                    out IntPtr pErrors_remove);
                _ = Utils.UnpackStructs<int>(pErrors_remove, RemoveItemDefs.Count, true);
            }
        }

        /// <summary>
        /// Adds Items to the group.
        /// </summary>
        /// <param name="items">Items to add.</param>
        public void PushItems(IList<IItemDa> items)
        {
            // An empty list returns early and no server call is made.
            if (items.Count <= 0)
                return;
            List<OPCITEMDEF> ItemDefs = new List<OPCITEMDEF>();
            List<IItemDa> AddedItems = new List<IItemDa>();

            foreach (IItemDa item in items)
            {
                if (string.IsNullOrEmpty(item.ItemID))
                    continue;
                // An ItemID that is already subscribed is skipped, so pushing it again does not
                // duplicate it.
                KeyValuePair<int, Item> clientItem_kvp = _items.FirstOrDefault(i => i.Value.IItem.ItemID == item.ItemID);
                if (clientItem_kvp.Value == null)
                {
                    AddedItems.Add(item);
                    // The client handle comes from the counter and becomes the key in _items; data
                    // callbacks locate the item by this handle.
                    ItemDefs.Add(new OPCITEMDEF
                    {
                        bActive = 1,
                        dwBlobSize = 0,
                        hClient = _clientCounter++,// add unique hClient
                        pBlob = IntPtr.Zero,
                        szAccessPath = string.Empty,
                        szItemID = item.ItemID,
                        vtRequestedDataType = (short)VarEnum.VT_EMPTY
                    });
                }
            }
            if (ItemDefs.Count <= 0)
                return;
            // The result and error arrays come back in the same order as ItemDefs and AddedItems,
            // so index i lines up across all three.
            _ = ((IOPCItemMgt)_group).AddItems(ItemDefs.Count, ItemDefs.ToArray(), out IntPtr pResults,
                out IntPtr pErrors);

            List<OPCITEMRESULT> opcItems = Utils.UnpackStructs<OPCITEMRESULT>(pResults, ItemDefs.Count, true);
            List<int> addErrors = Utils.UnpackStructs<int>(pErrors, ItemDefs.Count, true);

            for (int i = 0; i < ItemDefs.Count; i++)
                _items[ItemDefs[i].hClient] = new Item(AddedItems[i], opcItems[i], addErrors[i]);
            if (_cookie != -1)
            {
                // New items are activated only when the group is already advised; otherwise Enable
                // activates them later.
                int[] itemsHandles = opcItems.Select(id => id.hServer).ToArray();
                _ = ((IOPCItemMgt)_group).SetActiveState(itemsHandles.Length, itemsHandles, (int)Server.Enable
                    .Active, out IntPtr results);
            }
        }
        #endregion

        /// <summary>
        /// Requests an asynchronous read of one Item in the group.
        /// </summary>
        /// <param name="item">The item wrapper to read.</param>
        /// <param name="token">Cancelation token.</param>
        /// <returns>The operation result and new value if success.</returns>
        public async Task<ReadResult> Read(IItemDa item, CancellationToken token)
        {
            if (_cookie == -1)
                return new ReadResult(Error.SYS_GROUP_NOT_ACTIVE);

            if (item == null)
                return new ReadResult(Error.SYS_NULL_ITEM);

            // The item is matched by reference, unlike RemoveItems, which matches by ItemID.
            KeyValuePair<int, Item> clientItem_kvp = _items.FirstOrDefault(i => i.Value.IItem == item);
            if (clientItem_kvp.Value == null)
                return new ReadResult(Error.SYS_UNKNOWN_ITEM);

            // The ID is taken before the cancellation check, so a cancelled call still uses up one
            // ID.
            int transactionId = Interlocked.Increment(ref _transactionInterlockLocation);
            if (token.IsCancellationRequested)
                return new ReadResult(Error.SYS_CANCELED);

            // Creating source to wait for response
            TaskCompletionSource<ReadResult> cts = new TaskCompletionSource<ReadResult>();
            if (!_readSources.TryAdd(transactionId, cts))
                return new ReadResult(Error.SYS_ALREADY_EXISTED);

            try
            {
                // Asynchronous read request (OPC-server should create a callback to send successful read)
                ((IOPCAsyncIO2)_group).Read(1, new int[] { clientItem_kvp.Value.Handle },
                    transactionId,
                    out int cancelId, out IntPtr pErrors);

                // Only one item is requested, so the error array holds one int; it is freed here
                // because the caller owns it.
                Error error = Utils.GetError(Marshal.ReadInt32(pErrors));
                Marshal.FreeCoTaskMem(pErrors);

                if (error != Error.S_OK)
                    return new ReadResult(error);

                // transaction is successfully cteated
                using (token.Register(() => { cts.TrySetCanceled(); }))
                {
                    // waits for response or cancellation
                    await Task.WhenAny(cts.Task);
                }

                // When the callback has set a result, Result is returned without blocking, since
                // the task has already completed.
                if (!cts.Task.IsCanceled)
                    return cts.Task.Result;
                // A failure to cancel on the server is ignored because the caller already gets
                // SYS_CANCELED.
                try
                {
                    ((IOPCAsyncIO2)_group).Cancel2(cancelId);
                }
                catch { }
                return new ReadResult(Error.SYS_CANCELED);
            }
            catch (Exception ex)
            {
                Utils.Log(LogLevel.Error, $"Item '{item.ItemID}' critical Read error detected", ex);
                return new ReadResult(Error.SYS_GENERAL_EXCEPTION);
            }
            finally
            {
                // Removing the entry here means a late callback finds no source and only logs it.
                _readSources.TryRemove(transactionId, out cts);
            }
        }

        /// <summary>
        /// Asynchronously writes new value to the OPC device.
        /// </summary>
        /// <param name="item">The item to write to.</param>
        /// <param name="value">The value to write to.</param>
        /// <param name="token">Cancelation token.</param>
        /// <returns>The operation result.</returns>
        public async Task<Error> Write(IItemDa item, object value, CancellationToken token)
        {
            if (_cookie == -1)
                return Error.SYS_GROUP_NOT_ACTIVE;

            // A null value is rejected before any handle lookup or transaction ID is taken.
            if (value == null)
                return Error.SYS_NULL_VALUE;

            if (item == null)
                return Error.SYS_NULL_ITEM;

            KeyValuePair<int, Item> clientItem_kvp = _items.FirstOrDefault(i => i.Value.IItem == item);
            if (clientItem_kvp.Value == null)
                return Error.SYS_UNKNOWN_ITEM;


            int transactionId = Interlocked.Increment(ref _transactionInterlockLocation);
            if (token.IsCancellationRequested)
                return Error.SYS_CANCELED;

            // Creating source to wait for response
            TaskCompletionSource<Error> cts = new TaskCompletionSource<Error>();
            if (!_writeSources.TryAdd(transactionId, cts))
                return Error.SYS_ALREADY_EXISTED;

            try
            {
                // Asynchronous write request (OPC-server should create a callback to send successful write)
                ((IOPCAsyncIO2)_group).Write(1, new int[] { clientItem_kvp.Value.Handle },
                    new object[] { value },
                    transactionId,
                    out int cancelId, out IntPtr pErrors);

                // The error for the single written item is read, and the server-allocated array is
                // then freed.
                Error error = Utils.GetError(Marshal.ReadInt32(pErrors));
                Marshal.FreeCoTaskMem(pErrors);

                if (error != Error.S_OK)
                    return error;

                // transaction is successfully cteated
                using (token.Register(() => { cts.TrySetCanceled(); }))
                {
                    // waits for response or cancellation
                    await Task.WhenAny(cts.Task);
                }

                // A result set by the write callback is returned as is; otherwise the server
                // transaction is cancelled.
                if (!cts.Task.IsCanceled)
                    return cts.Task.Result;
                try
                {
                    ((IOPCAsyncIO2)_group).Cancel2(cancelId);
                }
                catch { }
                return Error.SYS_CANCELED;
            }
            catch (Exception ex)
            {
                Utils.Log(LogLevel.Error, $"Item '{item.ItemID}' critical Write error detected", ex);
                return Error.SYS_GENERAL_EXCEPTION;
            }
            finally
            {
                // The pending entry is removed on every exit path, so the dictionary does not
                // grow.
                _writeSources.TryRemove(transactionId, out cts);
            }
        }

        #region IOPCDataCallback

        /// <summary>
        /// A callback method that the server calls with new item data.
        /// </summary>
        /// <param name="dwTransid">The transaction ID.</param>
        /// <param name="hGroup">The server's handle to the group.</param>
        /// <param name="hrMasterquality">Quality type.</param>
        /// <param name="hrMastererror">Error type.</param>
        /// <param name="dwCount">The number of items.</param>
        /// <param name="phClientItems">Client item handles.</param>
        /// <param name="pvValues">The values.</param>
        /// <param name="pwQualities">Detailed quality type.</param>
        /// <param name="pftTimeStamps">Last update timestamp.</param>
        /// <param name="pErrors">The errors that could occur.</param>
        void IOPCDataCallback.OnDataChange(
            int dwTransid,
            int hGroup,
            int hrMasterquality,
            int hrMastererror,
            int dwCount,
            int[] phClientItems,
            object[] pvValues,
            short[] pwQualities,
            FILETIME[] pftTimeStamps,
            int[] pErrors)
        {
            // The work moves off the COM callback thread, so the server's call returns without
            // waiting for the update; callbacks are processed one after another in arrival order.
            lock (_dataChangeLock)
            {
                _dataChangeTask = _dataChangeTask.ContinueWith(_ =>
                {
                    // sets item data and notifies item
                    for (int i = 0; i < dwCount; i++)
                    {
                        // Items are looked up by the client handle given in AddItems; a handle with no
                        // matching item is only logged.
                        if (_items.TryGetValue(phClientItems[i], out Item Item))
                        {
                            // try update item data (set new value and timestamp)
                            if (Item.TryUpdate(pvValues[i],
                                pftTimeStamps[i].ToDateTime(),
                                new Status(pwQualities[i]),
                                Utils.GetError(pErrors[i])))
                            {
                                // The queue can hold the same item more than once, and each
                                // notification reports that item's latest stored data.
                                _changedItems.Enqueue(Item);
                            }
                        }
                        else
                            Utils.Log(LogLevel.Warning, $"GroupDa '{hGroup}' of Server '{_hServerGroup}'. " +
                                $"Data changed for unsubscribed item.");
                    }
                }, TaskScheduler.Default);
            }
        }

        /// <summary>
        /// A callback method that the server calls with the results of an asynchronous read operation.
        /// </summary>
        /// <param name="dwTransid">The transaction ID.</param>
        /// <param name="hGroup">The OPC server's handle to the group.</param>
        /// <param name="hrMasterquality">The overall quality of the data.</param>
        /// <param name="hrMastererror">The error type.</param>
        /// <param name="dwCount">The number of items being passed.</param>
        /// <param name="phClientItems">Client item handles.</param>
        /// <param name="pvValues">The data values for the items.</param>
        /// <param name="pwQualities">The quality values for the items.</param>
        /// <param name="pftTimeStamps">The timestamps for the items.</param>
        /// <param name="pErrors">The individual error codes for the items.</param>
        void IOPCDataCallback.OnReadComplete(
            int dwTransid,
            int hGroup,
            int hrMasterquality,
            int hrMastererror,
            int dwCount,
            int[] phClientItems,
            object[] pvValues,
            short[] pwQualities,
            FILETIME[] pftTimeStamps,
            int[] pErrors)
        {
            Utils.Log(LogLevel.Info, $"GroupDa '{hGroup}' of Server '{_hServerGroup}'. Read completed");
            _ = Task.Run(() =>
            {
                // sets item data and notifies item
                for (int i = 0; i < dwCount; i++)
                {
                    if (_items.ContainsKey(phClientItems[i]))
                    {
                        // The first matching item completes the read; the entry is removed, so any
                        // later items in the same callback are logged as missed.
                        if (_readSources.TryGetValue(dwTransid, out TaskCompletionSource<ReadResult> readSrc))
                        {
                            _readSources.TryRemove(dwTransid, out readSrc);
                            readSrc.TrySetResult(new ReadResult(Utils.GetError(pErrors[i]), pvValues[i]));
                        }
                        else
                            Utils.Log(LogLevel.Warning, $"GroupDa '{hGroup}' of Server '{_hServerGroup}'. " +
                                $"Missed read source.");
                    }
                    else
                        Utils.Log(LogLevel.Warning, $"GroupDa '{hGroup}' of Server '{_hServerGroup}'. " +
                            $"Read completed for unsubscribed item.");
                }
            });
        }

        /// <summary>
        /// A callback method that the server calls with the results of an asynchronous write operation.
        /// </summary>
        /// <param name="dwTransid">The transaction ID.</param>
        /// <param name="hGroup">The OPC server's handle to the group.</param>
        /// <param name="hrMastererr">The overall error type.</param>
        /// <param name="dwCount">The number of items being passed.</param>
        /// <param name="pClienthandles">Client item handles.</param>
        /// <param name="pErrors">The individual error codes for the items.</param>
        void IOPCDataCallback.OnWriteComplete(
            int dwTransid,
            int hGroup,
            int hrMastererr,
            int dwCount,
            int[] pClienthandles,
            int[] pErrors)
        {
            Utils.Log(LogLevel.Info, $"GroupDa '{hGroup}' of Server '{_hServerGroup}'. Write completed");
            _ = Task.Run(() =>
            {
                for (int i = 0; i < dwCount; i++)
                {
                    if (_items.ContainsKey(pClienthandles[i]))
                    {
                        // The first item of the transaction decides the write result, and the
                        // source is removed right after.
                        if (_writeSources.TryGetValue(dwTransid, out TaskCompletionSource<Error> writeSrc))
                        {
                            _writeSources.TryRemove(dwTransid, out writeSrc);
                            writeSrc.TrySetResult(Utils.GetError(pErrors[i]));
                        }
                        else
                            Utils.Log(LogLevel.Warning, $"GroupDa '{hGroup}' of Server '{_hServerGroup}'. " +
                                $"Missed write source.");
                    }
                    else
                        Utils.Log(LogLevel.Warning, $"GroupDa '{hGroup}' of Server '{_hServerGroup}'. " +
                            $"Write completed for unsubscribed item.");
                }
            });
        }

        /// <summary>
        /// A callback method that the server calls when an asynchronous operation has been cancelled.
        /// </summary>
        /// <param name="dwTransid">The transaction ID.</param>
        /// <param name="hGroup">The OPC server's handle to the group.</param>
        void IOPCDataCallback.OnCancelComplete(int dwTransid, int hGroup)
        {
            // Only logged: Read and Write already returned SYS_CANCELED when they asked for the
            // cancellation.
            Utils.Log(LogLevel.Info, $"GroupDa '{hGroup}' of Server '{_hServerGroup}' " +
                $"Cancel completed");
        }
        #endregion

        /// <summary>
        /// Instance of subscribed OPC Item with canonical data type.
        /// </summary>
        private sealed class Item
        {
            /// <summary>
            /// IItem instance.
            /// </summary>
            internal readonly IItemDa IItem;
            private readonly OPCITEMRESULT _addResult;
            private readonly int _addError;

            // ValueData fields
            private object _value;
            private Status _status;
            private DateTime _timestamp;
            private Error _dataError;
            private readonly object _dataLock = new object();

            /// <summary>
            /// OPC item server handle.
            /// </summary>
            internal int Handle => _addResult.hServer;

            /// <summary>
            /// Exceptions thrown by the subscriber are logged and swallowed, so one faulty handler
            /// cannot stop the notify loop.
            /// </summary>
            internal void Notify()
            {
                if (IItem != null)
                {
                    try
                    {
                        ValueData data;
                        lock (_dataLock)
                            data = new ValueData(_value, _status, _timestamp, _dataError);
                        IItem.OnDataChanged(data);
                    }
                    catch (Exception ex)
                    {
                        Utils.Log(LogLevel.Error, $"IItem.OnDataChanged has been thrown", ex);
                    }
                }
            }

            /// <summary>
            /// Every update is accepted, so each data callback queues a notification even when the
            /// value has not changed.
            /// </summary>
            internal bool TryUpdate(object value, DateTime timestamp, Status status, Error error)
            {
                lock (_dataLock)
                {
                    _timestamp = timestamp;
                    _value = value;
                    _status = status;
                    _dataError = error;
                }

                return true;
            }

            internal Item(IItemDa iItem, OPCITEMRESULT addResult, int addError)
            {
                IItem = iItem;

                // init data
                _value = null;
                // Until the first data callback, a notification reports a null value and status,
                // DateTime.MinValue, and E_NOINFO.
                _status = null;
                _timestamp = DateTime.MinValue;
                _dataError = Error.E_NOINFO;

                // add call info
                _addResult = addResult;
                _addError = addError;
            }
        }
    }
}

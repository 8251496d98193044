/*
 * Maintains three connections to the Sphinx server on one address and port and routes their
 * traffic to registered access points. _major carries device states, qualities, events and
 * event-log records. _delegation answers controller access requests and is started only in
 * autonomous mode. _database does the login, device and user sync and SPR writes. Database jobs
 * run one after another by chaining onto _dbTask, and replacing _dbCts drops jobs that are queued
 * but not yet started. Each init recreates _enabledCts, and cancelling it stops all three
 * transports.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeDor.BitUtils;
using QuadeDor.Connection;
using QuadeDor.DeviceProtocol;
using QuadeDor.norrinix_run.Properties;
using ITV.Misc;
using SharpUtils;
using SharpUtils.Extensions;

namespace QuadeDor
{
	#region SphinxServer
	internal class SphinxServer: SphinxTreeBase
	{
		/// <summary>
		/// Every Transport.Restart uses this port, so all three channels connect to the same
		/// endpoint.
		/// </summary>
		internal const int PORT 	 	   = 3308;
		/// <summary>
		/// A handshake reporting a db version below this gets a plain PktSubscribe on _major
		/// instead of a last-id request.
		/// </summary>
		internal const int MIN_DB_EVENT2   = 206;

		/// <summary>
		/// Root token, cancelled only by Release; every other source here is linked to it.
		/// </summary>
		private readonly CancellationTokenSource _lifeCts;
		/// <summary>
		/// _enabledCts lives for one init cycle and stops the transports when cancelled. _dbCts is
		/// linked to it and is replaced by WRITE_SPR and RESET so that database jobs already queued
		/// under the old token are skipped.
		/// </summary>
		private CancellationTokenSource _enabledCts, _dbCts;
		/// <summary>
		/// Tail of the serialized database job chain; restartTransports points it at
		/// _dbConnected.Task so queued work waits for the database connection attempt to resolve.
		/// </summary>
		private Task _dbTask;
		/// <summary>
		/// Completes true after database login and sync, and false on database disconnect, timeout
		/// or disable.
		/// </summary>
		private TaskCompletionSource<bool> _dbConnected;
		/// <summary>
		/// Debounce counter for requestControllerSyncAsync.
		/// </summary>
		private int _dynamicCounter;
		
		private readonly DbWorker _dbWorker;
		private readonly Transport _major;
		private readonly Transport _delegation;
		private readonly Transport _database;

		/// <summary>
		/// In-progress database actions keyed by action name; a second request for the same action
		/// is dropped until the first finishes.
		/// </summary>
		private readonly ConcurrentDictionary<string, Msg> _cDictionary = new ConcurrentDictionary<string, Msg>();
		
		/// <summary>
		/// Access points keyed by device id; every packet handler uses this to find its target and
		/// ignores ids that are not present.
		/// </summary>
		private readonly ConcurrentDictionary<int, SphinxAp> _accessPoints = new ConcurrentDictionary<int, SphinxAp>();

		//scheduler - b
		private bool _flagModeCatchEvent;

		/// <summary>
		/// Keeps the last processed event number that subscribeEvent resumes from.
		/// </summary>
		private SphinxRegistry _sRegistry;
		
		internal SprParser SPR { get { return SprParser.Get(); } }
		/// <summary>
		/// These read ItvParams on every access, so new settings apply on the next read without any
		/// caching.
		/// </summary>
		internal string Address  { get { return ItvParams.GetParam("ip"); } }
		internal bool IncludeDay { get { return ItvParams.GetParamAsBool("include_day"); } }
		internal WorkMode WorkMode { get { return (WorkMode)ItvParams.GetParamAsByte("work_mode"); } }
		internal bool Dynamic    { get { return ItvParams.GetParamAsBool("acs_dynamic"); } }
		internal byte WiegandTypeByte { get { return ItvParams.GetParamAsByte("card_type"); } }
		internal IEnumerable<SphinxAp> AccessPoints { get { return _accessPoints.Values; } }
		internal bool FullDecCardNumber
		{
			get { return Settings.Default.FullDecCardNumber; }
		}


		/// <summary>
		/// The initial completed _dbTask lets the first scheduled database job start at once. SPR
		/// dynamic changes and mode changes are all funnelled through processDynamic.
		/// </summary>
		internal
		SphinxServer( string id, SharpUtils.CreateChildDelegate creator ): base (id, creator){
			_dbWorker = new DbWorker(this, SPR);

			_lifeCts = new CancellationTokenSource();
			_enabledCts = CancellationTokenSource.CreateLinkedTokenSource(_lifeCts.Token);
			_dbTask = Task.FromResult(true);
			_dbCts = CancellationTokenSource.CreateLinkedTokenSource(_enabledCts.Token);
			_dbConnected = new TaskCompletionSource<bool>();

			_major = new Transport();
			_major.OnChangeConnectState += transport_StateChanged;
			_major.OnDataRecieved += Major_ServerAnswer;
			_delegation = new Transport();
			_delegation.OnChangeConnectState += transport_StateChanged;
			_delegation.OnDataRecieved += Delegation_ServerAnswer;
			_database = new Transport();
			_database.OnChangeConnectState += transport_StateChanged;

			_sRegistry = new SphinxRegistry("LastID");

			SPR.OnTimeZoneDynamic += (s, e)	=> processDynamic(_dbWorker.TimeZoneDynamicAsync, e);
			SPR.OnLevelDynamic    += (s, e) => processDynamic(_dbWorker.LevelDynamicAsync,    e);
			SPR.OnUserDynamic     += (s, e) => processDynamic(_dbWorker.UserDynamicAsync,     e);
			Mode.OnChangeMode	  += (s, e) => processDynamic(_dbWorker.ChangeModeAsync,      e);
		}

		#region SphinxTreeBase - override

		protected override
		void onInit( Msg message ) {
			// Cancelling the old _enabledCts stops the old transports through their registrations
			// and cancels pending jobs through the linked _dbCts, before new sources and
			// registrations are made.
			_cDictionary.Clear();
			_enabledCts.Cancel();
			_enabledCts = CancellationTokenSource.CreateLinkedTokenSource(_lifeCts.Token);
			_dbCts = CancellationTokenSource.CreateLinkedTokenSource(_enabledCts.Token);
			_enabledCts.Token.Register(_major.Stop);
			_enabledCts.Token.Register(_delegation.Stop);
			_enabledCts.Token.Register(_database.Stop);
			// Releases anything awaiting the database connection when this cycle is disabled.
			_enabledCts.Token.Register( () => _dbConnected.TrySetCanceled() );

			base.onInit(message);
			// CHECK is the action onMessage answers by restarting the transports.
			SendMessage("CHECK", "");
			
			SPR.ParseSPRConfig(message, "time_zones", "access_levels", "accounts", "departments", "holidays");
			Mode.InitTimeZoneCollections(SPR, _dbWorker);
		}

		protected override
		void onSetParams( Msg oldParams ) {
			// Outside autonomous mode nothing may answer access requests, so the delegation
			// channel is dropped.
			if(WorkMode != WorkMode.Autonomous) {
				_delegation.Stop();
			}
			// Only address and credential changes reconnect; for example, changing include_day
			// alone keeps the connections up.
			bool paramChanged = new[]{"ip", "login", "passw", "dbpassw"}.Any( p => ItvParams.GetParam(p) != oldParams.GetParam(p) );
			if(paramChanged) {
				restartTransports(Address, PORT, WorkMode);
			}
		}

		protected override
		void onMessage( ITV.Misc.Msg message ) {
			switch(message.Action) {
				case "CHECK":
					restartTransports( Address, PORT, WorkMode );
				break;
				case "LOCK" :
				case "NORM" :
				case "UNLOCK":
					AccessPoints.ForEach( x => x.ControlAp(message) );
					break;
				case "CHECK_AUTO_EXIST":
					// checkEmployeeExists catches its own errors, so the reply message is always
					// produced.
					checkEmployeeExists(message).ContinueWith(t => TreeBase.SendMessage(t.Result));
				break;
				case "WRITE_SPR":
				case "SYNC_TREE":
				case "RESET":
				case "SEND_CMND_WRITE":
					onDbRelatedMessage(message);
				break;
				default:
					// Every other action goes to the SPR dynamic handler.
					SPR.OnDynamic(message, MessageSender);
				break;
			}
		}

		protected override
		void onDelete() {
			_enabledCts.Cancel();
		}

		#endregion

		#region public

		public override
		void Release() {
			// Cancels the root source, which cancels every source linked to it.
			_lifeCts.Cancel();
		}
		
		internal
		bool RegisterAp(int id, SphinxAp ap) {
			// If the id is already registered, the first access point stays and false is returned.
			return _accessPoints.TryAdd(id, ap);
		}

		internal
		bool UnregisterAp(int id, SphinxAp ap) {
			return _accessPoints.TryRemove(id, out ap);
		}

		#endregion

		#region private

		#region dynamic
		/// <summary>
		/// Async void, so every exception is caught here. Runs only when dynamic mode is on, the
		/// mode is autonomous and the database is connected. The _dbCts captured at entry decides
		/// both cancellation and whether errors are reported.
		/// </summary>
		private async
		void processDynamic<T>(DbWorkerHandler<T> handler, T args) {
			CancellationTokenSource cts = _dbCts;
			if(!cts.IsCancellationRequested
				&& Dynamic
				&& WorkMode == WorkMode.Autonomous
				&& _database.State == TransportState.Connected)
			{
				try {
					// Queued behind other database jobs rather than run directly, so it never
					// overlaps a sync or an SPR write.
					await scheduleDbTask(t => handler(_database, args, t));
					await requestControllerSyncAsync(cts.Token);
				}
				catch (OperationCanceledException) { }
				catch (Exception e) {
					if (!cts.IsCancellationRequested) {
						Trace.TraceError("sphinxdbg: processDynamic {0} - {1}", typeof(T).Name, e.Message);
						SendMessage("SYSTEM_MESSAGE", Resources.ErrorDynamic);
					}
				}
			}
		}
		
		/// <summary>
		/// Debounces controller sync requests. Only the call that raises the counter from 0 to 1
		/// loops; later calls just increment it. Example: three changes in 500 ms raise it to 3;
		/// after the delay it is decremented to 2, reset to 1 and waited again; if nothing new
		/// arrives, the next decrement reaches 0 and one PktSyncRequest is sent.
		/// </summary>
		private async
		Task requestControllerSyncAsync(CancellationToken token) {
			if (Interlocked.Increment(ref _dynamicCounter) == 1) {
				while (true) {
					// The continuation turns cancellation into a flag instead of an exception.
					bool cancelled = await Task.Delay(500, token).ContinueWith(t => t.IsCanceled);
					if (cancelled) {
						// Cancellation resets the counter so the next change starts a fresh loop.
						Interlocked.Exchange(ref _dynamicCounter, 0);
						break;
					}
					else if (Interlocked.Decrement(ref _dynamicCounter) == 0) {
						try { await _database.RequestAsync(new PktSyncRequest()); }
						catch { }
						break;
					}
					else {
						Interlocked.Exchange(ref _dynamicCounter, 1);
					}
				}
			}
		}
		#endregion dynamic

		private
		void onDbRelatedMessage(Msg msg) {
			// Duplicate actions that are still running are ignored.
			if(!_cDictionary.TryAdd(msg.Action, msg))
				return;

			Task task = Task.FromResult(true);
			switch(msg.Action) {
				case "WRITE_SPR":
					// Replacing the source skips the jobs already queued under the old one, so the
					// rewrite is the next work to run.
					_dbCts.Cancel();
					_dbCts = CancellationTokenSource.CreateLinkedTokenSource(_enabledCts.Token);
					task = scheduleDbTask(rewriteSpr);
					// Only failures are reported, using the innermost exception text.
					task.ContinueWith(t => SendMessage("SYSTEM_MESSAGE", t.Exception.InnerException.Message), TaskContinuationOptions.OnlyOnFaulted);
				break;
				case "SYNC_TREE":
					task = scheduleDbTask(syncAsync);
				break;
				case "RESET":
					_dbCts.Cancel();
					_dbCts = CancellationTokenSource.CreateLinkedTokenSource(_enabledCts.Token);
					task = scheduleDbTask(t => {
						Mode.InitTimeZoneCollections(SPR, _dbWorker);
						return syncAsync(t);
					});
				break;
				case "SEND_CMND_WRITE":
					task = scheduleDbTask(t => _database.RequestAsync(new PktSyncRequest()));
				break;
			}
			// Removal happens on any outcome, so a failed or cancelled action can be requested
			// again.
			task.ContinueWith(t => _cDictionary.TryRemove(msg.Action, out msg));
		}

		/// <summary>
		/// Appends a job to the chain. LazyCancellation keeps a cancelled continuation from
		/// completing before its predecessor does, so jobs never overlap. Unwrap makes _dbTask
		/// track the inner job, not just its start.
		/// </summary>
		private
		Task scheduleDbTask(Func<CancellationToken, Task> taskFactory) {
			CancellationTokenSource cts = _dbCts;
			return _dbTask = _dbTask.ContinueWith(t => taskFactory(cts.Token), cts.Token, TaskContinuationOptions.LazyCancellation, TaskScheduler.Current).Unwrap();
		}

		/// <summary>
		/// Checks whether a licence plate belongs to an employee, within 3 seconds or until
		/// disabled. With lic_plate_parm_name set, it searches that side parameter; otherwise it
		/// matches the plate against employee names.
		/// </summary>
		private async
		Task<Msg> checkEmployeeExists( Msg msg ) {
			Msg				response = (Msg)msg.Clone();
			CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(_enabledCts.Token);
			cts.CancelAfter(TimeSpan.FromSeconds(3));
			try {
				string licPlate	     = msg.GetParam("lic_plate");
				string lpSideParam   = msg.GetParam("lic_plate_parm_name");
				string errorMessage  = String.IsNullOrWhiteSpace(licPlate) ? Resources.PrmErrorLicPlateNotSet : null;

				if (errorMessage != null)
					throw new Exception(errorMessage);

				Employee foundEmployee = null;
				if (!String.IsNullOrWhiteSpace(lpSideParam)) {
					foundEmployee = await _dbWorker.FindEmployeeBySideParam(lpSideParam, licPlate, cts.Token);
				}
				else {
					foundEmployee = await _dbWorker.FindEmployeeByName(licPlate, cts.Token);
				}
				response.Action = foundEmployee != null ? "AUTO_EXISTS" : "AUTO_NOT_EXIST";
			}
			catch(Exception e) {
				response.Action = "CHECK_AUTO_ERROR";
				// Any failure while the token is cancelled, including disable, is reported as
				// "timeout".
				response.SetParam("param0", cts.IsCancellationRequested ? "timeout" : e.Message);
			}
			return response;
		}

		/// <summary>
		/// Refuses to start unless the database channel is connected, then clears the data before
		/// writing, with a system message after each step.
		/// </summary>
		private async
		Task rewriteSpr(CancellationToken token) {
			Transport transport = _database;
			if(transport.State != TransportState.Connected)
				throw new Exception(Resources.DBErrorWrite);
			await		_dbWorker.ClearAsync(transport);
			
			SendMessage("SYSTEM_MESSAGE", Resources.DBCleared);
			await		_dbWorker.WriteAsync( transport, WiegandTypeByte, IncludeDay );
			SendMessage("SYSTEM_MESSAGE", Resources.SyncOk);
		}

		private async
		Task syncAsync(CancellationToken token) {
			// The && and || operators short-circuit. A device sync failure stops everything, as
			// does a mods failure. A failed user sync by DB is only traced, and the code then
			// tries the server path, whose failure is reported. Example: devices ok, mods ok,
			// users-by-DB fails and users-by-server succeeds gives SyncOk.
			bool success =  await tryAsync(syncDevicesAsync,			   token, Resources.DevSyncSuccess, Resources.DevSyncFail)
						 && await tryAsync(_dbWorker.UpdateModsByDB, 	   token, Resources.ModsSyncSuccess, Resources.ModsSyncFail)
						 && (  await tryAsync(_dbWorker.UpdateUsersByDB,   token, Resources.UserSyncSuccess, null)
						    || await tryAsync(t => _dbWorker.UpdateUsersByServer(_database, t), token, Resources.UserSyncSuccess, Resources.UserSyncFail)
						    );
			SendMessage("SYSTEM_MESSAGE", success ? Resources.SyncOk : Resources.SyncFail);
		}

		private async
		Task syncDevicesAsync(CancellationToken token) {
			int total = await _dbWorker.ReadDevicesCountAsync(_database, _enabledCts.Token);
			// Reads in pages of 100; for example, 250 devices give offsets 0, 100 and 200.
			for(int i = 0; i < total; i += 100) {
				IList<AccessPoint> aps = await _dbWorker.ReadDevicesAsync(_database, i, 100, _enabledCts.Token);
				foreach (AccessPoint ap in aps) {
					SphinxAp sAp;
					if (!_accessPoints.TryGetValue(ap.DataBaseID, out sAp)) {
						// Unknown devices are created as SPHINX_AP children with all control flags
						// off; known ones get only their name and type refreshed.
						TreeBase.SendMessage(CoreMessageHelper.GetCreateObjectMessage("SPHINX_AP", CoreId, new Dictionary<string, object> {
							{"name"			, ap.Name},
							{"ap_type"		, ap.Param},
							{"ap_id"		, ap.DataBaseID},
							{"acs_ctrl_entry", 0},
							{"acs_ctrl_exit", 0},
							{"auto_acs_entry", 0},
							{"auto_acs_exit", 0}
						}));
					} else {
						sAp.UpdateObject(new Dictionary<string, object> {
							{"name"			, ap.Name},
							{"ap_type"		, ap.Param}
						});
					}
				}
			}
			// Three seconds after the sync, all states are requested on _major unless the token
			// was cancelled first.
			Task stateRequest = Task.Delay(TimeSpan.FromSeconds(3), token).ContinueWith(_ => _major.SendAsync(new PktAllStateRequest()), TaskContinuationOptions.OnlyOnRanToCompletion).Unwrap();
		}

		internal
		void SendAsync(ISerializable<IEnumerable<byte>> data) {
			// The send is not awaited; the caller gets no result or error.
			Task task = _major.SendAsync(data);
		}

		/// <summary>
		/// Stops all channels, restarts _major and _database, then holds the database job chain
		/// until login and sync finish, the database drops, or 30 seconds pass. Afterwards _major
		/// and, in autonomous mode, _delegation are restarted again unless this cycle was disabled
		/// meanwhile.
		/// </summary>
		private async
		void restartTransports( string address, int port, WorkMode workMode ) {
			CancellationToken enabledToken = _enabledCts.Token;
			_major	  .Stop();
			_database .Stop();
			_delegation.Stop();
			// запускаем подключение к паспорту
			// состояние паспорта - состояние сервера
			_major.Restart(address, port);
			// Cancelling the previous attempt releases any waiter on it before the new one
			// replaces it.
			_dbConnected.TrySetCanceled();
			_dbConnected = new TaskCompletionSource<bool>();
			_dbTask = _dbConnected.Task;
			_database.Restart(address, port);
			
			if(WorkMode == WorkMode.Autonomous)
				_delegation.Restart( address, port );

			using(var dbConnectionTimeout = CancellationTokenSource.CreateLinkedTokenSource(_enabledCts.Token))
			using(CancellationTokenRegistration reg = dbConnectionTimeout.Token.Register(() => _dbConnected.TrySetResult(false))) {
				dbConnectionTimeout.CancelAfter(TimeSpan.FromSeconds(30));
				try { await _dbConnected.Task; }
				catch { }
			}

			// The token captured before the wait belongs to the old cycle, so a re-init during the
			// wait ends this restart.
			if(enabledToken.IsCancellationRequested)
				return;
			_major.Restart(address, port);
			if(workMode == WorkMode.Autonomous)
				_delegation.Restart( address, port );
		}

		#region packets send

		/// <summary>
		/// Only _major's state is reported as the link state. Any channel that connects runs its
		/// own preparation, but only _major's failures are shown. A database channel that reports
		/// anything other than Connected releases the connection wait with false.
		/// </summary>
		private
		void transport_StateChanged( object sender, TransportStateArgs e ) {
			Transport transport = sender as Transport;
			// логика сервера
			if(transport == _major) {
				switch(e.State) {
					case TransportState.Connected:
					// Events from the new connection reach access points directly until
					// onGetLastID switches to log catching.
					_flagModeCatchEvent = false;
						
					SendMessage("LINK_SET", e.Description);
					compareAndSendNewStates("NORMAL");
					break;
					case TransportState.Disconnected:
					case TransportState.Error:
						SendMessage("LINK_LOST", e.Description);
						AccessPoints.ForEach( ap => ap.OnServerLost() );
						compareAndSendNewStates("LOST");
					break;
					default: break;
				}
			}

			if(e.State == TransportState.Connected)
				prepareConnectionAsync(transport, _enabledCts.Token).ContinueWith( t => {
					if(transport == _major) {
						Trace.TraceError( "spinxdbg: prepareConnectionAsync - {0}", t.Exception.InnerException.Message );
						SendSystemMessage(t.Exception.InnerException.Message);
					}
				}, TaskContinuationOptions.OnlyOnFaulted);
			else if(transport == _database)
				_dbConnected.TrySetResult(false);
		}

		/// <summary>
		/// Runs the handshake, then per channel: _major asks for all states and picks the
		/// subscription; _database checks the login data, falls back to the configured dbpassw,
		/// stores a changed port or dbver, syncs and resolves _dbConnected; _delegation enables
		/// delegation in autonomous mode.
		/// </summary>
		private async
		Task prepareConnectionAsync( Transport transport, CancellationToken token ) {
			HandshakeResult hs		 = await handshakeAsync( transport, ItvParams.GetParam("login"), ItvParams.GetParam("passw") );
			LoginData		loginData = hs.LoginData;
			if(transport == _major) {
				await		transport.SendAsync(new PktAllStateRequest());
				if(hs.DbVer < MIN_DB_EVENT2 || WorkMode == WorkMode.Monitoring2)
					await	transport.SendAsync(new PktSubscribe());
				else {	// Получить список событий из БД							
					await	transport.SendAsync(new PktRequestLastId());
				}
				SendSystemMessage(loginData.Result);
			}
			if(transport == _database) {
				bool success = await DbWorker.CheckLoginDataAsync(Address, loginData, token);
				if(!success)
					loginData.DBPass = ItvParams.GetParam("dbpassw");
				if (ItvParams.GetParamAsInt32("port") != loginData.Port || ItvParams.GetParamAsInt32("dbver") != hs.DbVer)
				{
					UpdateObject(new Dictionary<string, object> {
						{"port"			, loginData.Port},
						{"iver"			, 0x03},
						{"dbver"		, hs.DbVer}
					});
				}
				_dbWorker.LoginData = loginData;
				await syncAsync(token);
				_dbConnected.TrySetResult(true);
			}
			if(transport == _delegation && WorkMode == WorkMode.Autonomous)
				await		transport.SendAsync(new PktDelegation(true));
		}

		private async
		Task<HandshakeResult> handshakeAsync(Transport transport, string login, string pass) {
			int		?dbVer = null;
			SphinxPacket packet = await transport.RequestAsync(new PktHello(0x03));
			for (int i = 8;	 i < packet.UserData.Count; i++) {
				if (packet.UserData[i] == 0x00 && packet.UserData[i-1] == 0x00) {
					dbVer = packet.UserData.GetRange(i + 1, 4).ToInt(0, true);
					break;
				}
			}
			if (!dbVer.HasValue)
				throw new Exception("Unknown db version");
			packet = await transport.RequestAsync(new PktLogin(login, pass, dbVer.Value, 14));
			LoginData loginData = PktLogin.Parse(packet, pass, 14);
			if(!loginData.IsValid) {
				packet   = await transport.RequestAsync(new PktLogin(login, pass, dbVer.Value, 3));
				loginData = PktLogin.Parse(packet, pass, 3);
			}
			if(!loginData.IsValid) {
				throw			new Exception(loginData.Result);
			}
			return new HandshakeResult{DbVer = dbVer.Value, LoginData = loginData};
		}

		struct HandshakeResult {
			internal int DbVer;
			internal LoginData LoginData;
		}

		private async
		Task<bool> tryAsync(Func<CancellationToken, Task> asyncTask, CancellationToken token, string successMessage, string errorMessage) {
			try {
				await asyncTask(token);
				if(successMessage != null)
					SendMessage("SYSTEM_MESSAGE", successMessage);
				return true;
			}
			catch(Exception e) {
				if(errorMessage != null) {
					Trace.TraceError( "sphinxdbg: {0} - {1}", errorMessage, e.Message );
					SendMessage("SYSTEM_MESSAGE", errorMessage);
				}
				else {
					Trace.TraceError( "sphinxdbg: {0}", e.Message );
				}
				return false;
			}
		}

		internal
		static User.Card transformFunc(User.Card source) {
			if(source.Facility != "0")
				return source;	// Не мурзилочная карта
			ulong code;
			if(!ulong.TryParse(source.Code, out code) || code == 0)	// Флаг карты перезаписан
				return null;
			return new User.Card((code & 0xffff).ToString(), ((code >> 16) & 0xffff).ToString());
		}

		internal
		void SendAnswerOpReq(PktOpReply opReply) {
			// The reply is not awaited, and the empty continuation ignores its outcome.
			_delegation.SendAsync(opReply).ContinueWith(t => { });
		}

		private async
		void onPolicyRequest(SphinxPacket packet, Transport comm) {
			try {
				int requestId = SphinxUtils.GetInt32(packet.UserData, 0);
				int stateActivity = SphinxUtils.GetInt32(packet.UserData, 4);
				if (stateActivity == 2) {
					// Контроллер выключен
					await comm.SendAsync(new PktPolicyReply(requestId, 4, 0, 0, 0, 0));
					return;
				}
				int deviceId      = SphinxUtils.GetInt32(packet.UserData, 21);
				SphinxAp ap;
				if (_accessPoints.TryGetValue(deviceId, out ap)) {
					ap.OnAccessRequest(packet, comm);
				}
				else
				{
					await comm.SendAsync(new PktPolicyReply(requestId, 5, 0, 0, 0, 0));
				}
			}
			catch(Exception e) {
				Trace.TraceError("sphinxdbg: onPolicyRequest - {0}", e.Message);
			}
		}

		private
		void onDevEvent3(SphinxPacket packet) {
			var ev	   = DevEventBase.Parse(_dbWorker, packet, FullDecCardNumber);

			SphinxAp ap;
			if(!_accessPoints.TryGetValue(ev.ApId, out ap))
				return;
			switch (packet.UserData[0]) {
				case 0: // event
					if (ev.Type == EventType.AccessGranted || !_flagModeCatchEvent)
						ap.OnServerEvent(ev);
				break;
				case 1:
					ap.OnOpRequest(packet);
					break;
				case 2:
					SendMessage("OP_END", SphinxUtils.ParseDateTime(packet, 1, true), "");
					break;
				default: break;
			}
		}

		
		private
		void onDevQualities(SphinxPacket packet) {
			foreach(var pair in packet.ParseDevQualities()) {
				SphinxAp ap;
				if (_accessPoints.TryGetValue(pair.Key, out ap)) {
					ap.OnQualityEvent(pair.Value);
				}
			}
		}

		private
		void onDevStates(SphinxPacket packet) {
			foreach (var pair in packet.ParseDevStates()) {
				SphinxAp ap;
				if (_accessPoints.TryGetValue(pair.Key, out ap)) {
					ap.OnStateEvent(pair.Value, false);
				}
			}
		}

		private
		void onDeviceVariables(SphinxPacket packet) {
			int deviceId = SphinxUtils.GetInt32(packet, 0);
			SphinxAp ap;
			if (_accessPoints.TryGetValue(deviceId, out ap))
				ap.OnDeviceVariables(packet);
		}


		// запрос от сервера
		private
		void Major_ServerAnswer(object sender, PacketReceivedArgs e) {
			// Dispatches by command code; a handler exception is dumped with its packet instead of
			// reaching the Transport.
			try {
				switch (e.Packet.Command)
				{
					case 0x55:
						onDevStates(e.Packet);
						break;
					case 0x5A:
						onDeviceVariables(e.Packet);
						break;
					case 0x56:
						onDevQualities(e.Packet);
						break;
					case 0x6d:
					case 0x73:
						onDevEvent3(e.Packet);
						break;
					case 0xe4:
						onGetLastID(SphinxUtils.GetInt32(e.Packet.UserData, 0));
						break;
					case 0xe5:
						onCatchLogDb(e.Packet);
						break;
					default: break;
				}
			}
			catch (Exception ex) {
				SphinxUtils.DbgPacket(e.Packet, ex.ToString(), false);
			}
		}

		private
		void Delegation_ServerAnswer(object sender, PacketReceivedArgs e) {
			try {
				switch (e.Packet.Command)
				{
					case 0x99:   //	*	Запрос на доступ (ЗАПРОС КОНТРОЛЛЕР-ПК) 
						onPolicyRequest(e.Packet, sender as Transport);
						break;
					default: break;
				}
			}
			catch (Exception ex) {
				SphinxUtils.DbgPacket(e.Packet, ex.ToString(), false);
			}
		}
		#endregion

		#region Scheduler - с

		// Пришел запрос от сервера установить последний номер события
		private
		void onGetLastID(int lastID) {
			_flagModeCatchEvent = true;
			_sRegistry.Refresh();
			if (lastID < _sRegistry.LastEventNum)
				_sRegistry.UpdateLastEventNum(-1);
			subscribeEvent( _sRegistry.LastEventNum );
		}

		// Подписка на события
		private async
		void subscribeEvent(int lastIdR) {
			try {
				// Both subscriptions go out in order on _major; a failure is only traced.
				await _major.SendAsync(new PktSubscribe( WorkMode ));
				await _major.SendAsync(new PktSubscribe2( lastIdR, WorkMode ));
			}
			catch(Exception e) {
				Trace.TraceError("subscribeEvent: {0}", e.Message);
			}
		}


		// Наблюдаем за лог файлом
		private
		void onCatchLogDb(SphinxPacket packet) {
			// The event number in the first 4 bytes is stored before parsing, so even an event
			// with no matching access point advances the resume point.
			_sRegistry.UpdateLastEventNum(packet.UserData.ToInt(0, true));
			((RawData)packet.Data).ToStandartEvent();
			var ev = DevEventBase.Parse(_dbWorker, packet, FullDecCardNumber);
			SphinxAp ap;
			if (_accessPoints.TryGetValue(ev.ApId, out ap))
				ap.OnServerEvent(ev);
			else
				Trace.WriteLine("sphinx dbg: not found ap device");
		}
		#endregion
		#endregion
	}
	#endregion
}

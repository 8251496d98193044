/*
 * Root of the object tree: it owns the API client, the parsed SPR data and four managers, and
 * coordinates two task chains. restart starts the connection loop in ConnectionManager, each run
 * waiting for the previous one, and its state changes become CONNECTED/DISCONNECTED messages and
 * states. Import, export and device upload work is queued one after another through
 * ScheduleSprTask, while DeviceUpload merges bursts of requests into one. Incoming event responses
 * are routed to devices and doors by token.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using ITV.Misc;
using QuadeDor.WebAPI;
using SharpUtils;
using System.Windows.Forms;

namespace QuadeDor
{
	/// <summary>
	/// Корневой элемент дерева
	/// </summary>
	internal class Root : CommonTreeBase
	{
		/// <summary>
		/// Starts out already cancelled, so Token stays cancelled until restart creates a live
		/// source.
		/// </summary>
		private CancellationTokenSource _runCts;
		/// <summary>
		/// Both chains start as completed tasks, so the first continuation runs at once; each later
		/// run or spr job is appended after the one before it.
		/// </summary>
		private Task _runTask;
		private Task _sprTask;
		private readonly ConnectionManager _connectionMgr;
		private readonly ImportManager _importMgr;
		private readonly ExportManager _exportMgr;
		private readonly SyncManager _syncMgr;

		/// <summary>
		/// Counts the DeviceUpload calls inside the delay window; it is changed only through
		/// Interlocked.
		/// </summary>
		private int _uploadDelayCount;

		/// <summary>
		/// Отдает экземпляр апи
		/// </summary>
		internal WebAPIClient Api { get; private set; }
		internal SprParser Spr { get; private set; }
		internal EventHandler<DynamicArgs<Root>> Dynamic;
		internal CancellationToken Token { get { return _runCts.Token; } }

		internal bool SyncPhotos { get { return ItvParams.GetParamAsBool("sync_photos"); } }
		internal int AccessGroupAlways { get { return ItvParams.GetParamAsInt32("access_group_always"); } }
		internal int AccessGroupNever { get { return ItvParams.GetParamAsInt32("access_group_never"); } }
		internal int ScheduleAlways { get { return ItvParams.GetParamAsInt32("schedule_always"); } }
		internal int ScheduleNever { get { return ItvParams.GetParamAsInt32("schedule_never"); } }
		internal string DefaultDepartment { get { return ItvParams.GetParam("default_department"); } }
		internal bool IsVirtualDynamic { get { return ItvParams.GetParamAsBool("virtual_dynamic"); } }

		internal Root(string id, SprParser spr, WebAPIClient api)
			: base(id, Core.Instance.Factory, true, false)
		{
			if (spr == null) throw new ArgumentNullException("spr");
			if (api == null) throw new ArgumentNullException("api");

			(_runCts = new CancellationTokenSource()).Cancel();
			_runTask = Task.FromResult<int>(0);
			_sprTask = Task.FromResult<int>(0);

			Api = api;
			Spr = spr;
			_connectionMgr = new ConnectionManager(this, Api);
			_importMgr = new ImportManager(this, Api);
			_exportMgr = new ExportManager(this, Api, _connectionMgr);
			_syncMgr = new SyncManager(this, Api, _exportMgr);

			// Only Disconnected and Connected are reported; other states are ignored.
			_connectionMgr.StateChanged += (s, e) =>
			{
				switch (e.State)
				{
					case ApiState.Disconnected:
						this.SendMessage("DISCONNECTED", e.Description);
						UpdateState("DISCONNECTED");
						break;

					case ApiState.Connected:
						this.SendMessage("CONNECTED", String.Empty);
						UpdateState("CONNECTED");
						break;
				}
			};
		}

		/// <summary>
		/// Вызывается при инициализации
		/// </summary>
		/// <param name="message">Полный конфиг</param>
		override protected void onInit(Msg message)
		{
			base.onInit(message);

			// Spr sections are parsed from the full config before Core.Initialize receives the
			// parser. The connection loop does not start here; it starts on INIT_CONFIRM or on a
			// parameter change.
			Spr.ParseSPRConfig(message, "time_zones", "access_levels",
				"accounts", "departments", "holidays");
			this.Core.Initialize(this, this.Spr);

			Dynamic.Raise(this, new DynamicArgs<Root>(null, this));

			SendMessage("CONFIRM_INIT", "");
		}

		/// <summary>
		/// Вызывается при изменении конфигурации
		/// </summary>
		/// <param name="oldParams">Старый конфиг</param>
		override protected void onSetParams(Msg oldParams)
		{
			// A restart picks up the new parameters, because restart takes ItvParams for the next
			// run.
			Dynamic.Raise(this, new DynamicArgs<Root>(this, this));
			restart();
		}

		override protected async Task onMessageAsync(Msg message, CancellationToken token)
		{
			switch (message.Action)
			{
				// After restart this action breaks into the second switch and reaches
				// Spr.OnDynamic; the other actions in this switch return instead.
				case "INIT_CONFIRM":
					restart();
					break;
				
				case "READ_CFG":
					await _syncMgr.SyncConfigAsync(token);
					return;

				case "WRITE_CFG":
					await Task.WhenAll(FindAllChildren<Device>(false).Select(d => d.WriteCfg(token)));
					return;

				case "DEVICE_UPLOAD":
					await DeviceUpload(token);
					return;

				case "READ_SPR":
					// The job uses the message token rather than the run token it is given, and
					// READ_SPR returns before the upload check below.
					await ScheduleSprTask(async _ =>
					{
						await _syncMgr.SyncPredefinedSchedulesAndAccessGroups(token);
						await _importMgr.ImportSprAsync(token);
					});
					return;
			}

			// Keeps the current spr chain; if handling the message appends to it, as WRITE_SPR
			// does, a device upload follows at the end.
			var sprTask = _sprTask;
			switch (message.Action)
			{
				case "WRITE_SPR":
				{
					// The lists are taken now, so entries added or removed later do not change
					// which entries the queued export writes.
					var timezones = Spr.IntellectTimeZones.Values.ToList();
					var levels = Spr.IntellectLevels.Values.ToList();
					var departments = Spr.IntellectDepartments.Values.ToList();
					var users = Spr.IntellectUsers.Values.ToList();

					await ScheduleSprTask(async _ => 
					{
						await _syncMgr.SyncPredefinedSchedulesAndAccessGroups(token);
						await _exportMgr.WriteSpr(timezones, levels, departments, users, token);
					});
				}
				break;

				default:
					Spr.OnDynamic(message, MessageSender);
					break;
			}

			if (!ReferenceEquals(sprTask, _sprTask))
				await DeviceUpload(token);
		}
				
		/// <summary>
		/// Вызывается при удалении объекта
		/// </summary>
		override protected void onDelete()
		{
			Dynamic.Raise(this, new DynamicArgs<Root>(this, null));

			Release();

			base.onDelete();
		}

		public override void Release()
		{
			try
			{
				// Cancels the current run and blocks until both chains finish; exceptions from the
				// wait, including cancellation, are swallowed.
				_runCts.Cancel();
				Task.WhenAll(_runTask, _sprTask).Wait();
			}
			catch
			{
			}
		}


		private void restart()
		{
			// The old run is cancelled, and the new loop is chained behind it, so it starts only
			// after the previous run task has completed.
			_runCts.Cancel();

			var cts = _runCts = new CancellationTokenSource();
			var parms = this.ItvParams;
			_runTask = _runTask.ContinueWith(_ => _connectionMgr.RunAsync(parms, cts.Token)).Unwrap();
		}

		/// <summary>
		/// Synchronized, so concurrent callers append to _sprTask one at a time. With
		/// LazyCancellation, a job whose token is cancelled still waits for the job before it to
		/// finish, so it cannot let the next job start early; the cancelled job itself is skipped,
		/// and its returned task is cancelled.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal Task ScheduleSprTask(Func<CancellationToken, Task> startFunc)
		{
			var token = this.Token;
			// отменится с задачей расчета, но задача экспорта не начнется не дождавшись отмены
			return _sprTask = _sprTask.ContinueWith(_ => startFunc(token), token,
				TaskContinuationOptions.LazyCancellation, TaskScheduler.Current).Unwrap();
		}

		internal async Task DeviceUpload(CancellationToken token)
		{
			var sprTask = _sprTask;

			// Only the first caller waits 200 ms, and later callers pass straight through. For
			// example, three close calls raise the count to 1, 2 and 3; calls two and three drop
			// it to 2 and 1 and return, and the first drops it to 0 after its delay and performs
			// the upload.
			if (Interlocked.Increment(ref _uploadDelayCount) == 1) // задержка на случай массового обновления объектов дерева
				await Task.Delay(200);

			var uploadDelayCount = Interlocked.Decrement(ref _uploadDelayCount);
			// The upload is also skipped when _sprTask changed during the wait, meaning another
			// job was queued meanwhile. Otherwise the upload joins the spr chain behind any
			// pending import or export work.
			if (uploadDelayCount == 0 && ReferenceEquals(_sprTask, sprTask)) // задержка заняла все объекты и не успела запуститься экспортная задача
			{
				Trace.TraceInformation("{0}:{1}:DeviceUpload", CoreType, CoreId);
				await this.ScheduleSprTask(_ => 
					Task.WhenAll(FindAllChildren<Device>(false).Select(d => d.DeviceUpload(token))));
			}
		}

		/// <summary>
		/// Выполняет последовательность из event, device, door сообщений
		/// полученных с reader/status/events
		/// </summary>
		internal void ProcessEventResponse(EventResponse res)
		{
			// Events are handled first, then device states, then door states.
			if (res == null) return;

			ProcessEvents(res.Event);
			ProcessDeviceStates(res.Device);
			ProcessDoorStates(res.Door);
		}

		/// <summary>
		/// Выполняет последовательность device сообщений
		/// полученных с reader/status/events
		/// </summary>
		internal void ProcessDeviceStates(IEnumerable<DeviceDetails> detailsList)
		{
			foreach (var details in detailsList ?? Enumerable.Empty<DeviceDetails>())
			{
				var device = FindFirstChild<Device>(d => d.ObjectToken == details.Token, false);
				if (device != null)
				{
					device.ProcessState(details);
				}
			}
		}
		/// <summary>
		/// Выполняет последовательность door сообщений
		/// полученных с reader/status/events
		/// </summary>
		internal void ProcessDoorStates(IEnumerable<DoorDetails> detailsList)
		{
			foreach (var details in detailsList ?? Enumerable.Empty<DoorDetails>())
			{
				var door = this.FindFirstChild<Door>(d => d.ObjectToken == details.Token, true);
				if (door != null)
				{
					door.ProcessState(details);
				}
			}
		}
		/// <summary>
		/// Выполняет последовательность event сообщений
		/// полученных с reader/status/events
		/// </summary>
		internal void ProcessEvents(IEnumerable<EventDetails> detailsList)
		{
			foreach (var details in detailsList ?? Enumerable.Empty<EventDetails>())
			{
				ProcessEvent(details);
			}
		}
		/// <summary>
		/// Выполняет соответствующее event сообщению действие
		/// </summary>
		internal void ProcessEvent(EventDetails ev)
		{
			// An event with no device, or naming an unknown device, is logged and dropped; an
			// event with no sender belongs to the device itself.
			if (ev.Device == null)
			{
				Trace.TraceWarning("{0}:{1}:ProcessEvent:Missing Event:Event.Code={2} Event.Name={3}",
					CoreType, CoreId, ev.Message.Code, ev.Message.Name);
				return;
			}

			var device = FindFirstChild<Device>(x => x.ObjectToken == ev.Device.Token, false);
			if (device == null)
			{
				Trace.TraceWarning("{0}:{1}:ProcessEvent:Missing Device={2}:Event.Code={3} Event.Name={4}",
					CoreType, CoreId, ev.Device.Token, ev.Message.Code, ev.Message.Name);
				return;
			}

			if (ev.Sender == null)
			{
				device.ProcessEvent(ev);
				return;
			}

			Door door = null;
			// For codes other than 9, the entrance token is tried first and the exit token is the
			// fallback; code 9 is matched against exit tokens alone.
			if (ev.Message.Code != 9)
				door = device.FindFirstChild<Door>(x => x.EntranceToken == ev.Sender.Token, false);

			door = door ?? device.FindFirstChild<Door>(x => x.ExitToken == ev.Sender.Token, false);
			if (door == null)
			{
				Trace.TraceWarning("{0}:{1}:ProcessEvent:Missing Door={2}:Event.Code={3} Event.Name={4}",
					CoreType, CoreId, ev.Sender.Token, ev.Message.Code, ev.Message.Name);
				return;
			}

			// A valid card scan is reported on the device before the door publishes its own event.
			if (ev.CardCode.IsValidCardCode())
			{
				device.SendMessage("SCAN_CARD_SUCCESS",
					new Dictionary<string, object>()
					{
						{ "facility_code", ev.CardCode.GetFacilityCode() },
						{ "card", ev.CardCode.GetCardNumber() }
					});
			}
			door.ProcessEvent(ev);
		}

		
	}
}

/*
 * Routes messages between the Intellect core and an access-control HTTP API. Root INIT or
 * SET_PARAMS messages set up a fresh HTTPWorker, load the access-level links and, on INIT, parse
 * the SPR configuration. Messages for child objects are then served through that worker: they
 * register objects in AbcStorage, run tree and database syncs, and turn control reactions into API
 * state changes. Events pushed by the worker arrive in onEventReceived on the worker's side. They
 * are parsed there and sent back to the core as states, state-change events and device events.
 * AbcStorage is shared by both directions and holds the object map and each hardware's last known
 * state.
 */
using ITV.Misc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuadeDor.xabc_run.Properties;
using SharpHandlers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace QuadeDor
{
    /// <summary> Корень дерева. Осуществляет транспорт команд и сообщений.
    /// Top module, management core </summary>
    internal class AbcRoot : IntellectMessageHandler
	{
		/// <summary> Дерево объектов интеллекта </summary>
		private AbcStorage _storage;
		/// <summary>
		/// Replaced on every root INIT or SET_PARAMS. Every request to the API and every pushed
		/// event goes through the worker stored here.
		/// </summary>
		private HTTPWorker _sdkWorker;
		/// <summary>
		/// Maps an Intellect access-level id (LEVELLINK.id.N) to the API level id
		/// (LEVELLINK.lid.N). It is kept across SET_PARAMS so changed links can be detected, and it
		/// is passed when user cards are written.
		/// </summary>
		private Dictionary<int, int> _accesslevelsSync;
		/// <summary>
		/// Taken from the root's "dynamic" parameter. When it is false, changed access-level links
		/// are still stored, but no user is rewritten.
		/// </summary>
		private volatile bool _dynamic;

		/// <summary> Конструктор </summary>
		internal AbcRoot(string id) : base(id)
		{
			_storage = new AbcStorage();
			_accesslevelsSync = new Dictionary<int, int>();
			_dynamic = false;
		}

		public override void Release()
		{
		}

		/// <summary>
		/// Publishes the API's access levels as indexed parameters of the root object. For example,
		/// two levels give LEVEL.name.0, LEVEL.lid.0, LEVEL.name.1 and LEVEL.lid.1, with both
		/// counts set to 2.
		/// </summary>
		private void readAccesslevels()
		{
			// Levels are read from the AccessLevels container of the result, so a null result or
			// container still publishes counts of 0 and clears the list in the core.
			var rslt = _sdkWorker.GetAccessLevels();
			var param = new Dictionary<string, object>();
			int ind = 0;
			if (rslt != null && rslt.AccessLevels != null && rslt.AccessLevels.Container != null)
				foreach (var elem in rslt.AccessLevels.Container)
				{
					param.Add(String.Format("LEVEL.name.{0}", ind), Utils.FixParam(elem.Name));
					param.Add(String.Format("LEVEL.lid.{0}", ind), elem.LID);
					ind++;
				}

			param.Add("LEVEL.name.count", ind);
			param.Add("LEVEL.lid.count", ind);
			var updateMsg = SharpUtils.CoreMessageHelper.GetUpdateObjectMessage("XABC_ROOT", this.SourceId, param);
			this.SendMsg(ref updateMsg);

		}

		/// <summary>
		/// Does nothing until a worker exists. If the hardware list is null, the access levels are
		/// still published but the object tree is left as it is.
		/// </summary>
		private void syncTree()
		{
			if (_sdkWorker != null)
			{
				readAccesslevels();
				JHardwareList hardwareList = _sdkWorker.GetHardwareList();
				if (hardwareList != null)
				{
					ConfigUpdater updater = new ConfigUpdater();
					updater.Sync(_storage, hardwareList, this.MessageSender, this.SourceId);
				}
			}
		}

		public override void OnMessage(ref Msg msg)
		{
			// A second SET_PARAMS replaces the worker after detaching the old one's event
			// handler.
			if (msg.Action == "INIT" || msg.Action == "SET_PARAMS")
			{
				// Only the root's own INIT or SET_PARAMS configures the module. An INIT for any
				// other type falls through to the object registration below.
				if (msg.SourceType == "XABC_ROOT")
				{
					if (msg.Action == "INIT")
					{
						CoreSenderSingleton.Init(this.MessageSender, "XABC_ROOT", this.SourceId);

						// Removing the handler before adding it keeps exactly one subscription
						// when INIT arrives more than once.
						SharpUtils.SprParser.Get().OnUserDynamic -= this.onUserDynamic;
						SharpUtils.SprParser.Get().OnUserDynamic += this.onUserDynamic;

						// Only INIT parses the SPR configuration here. SET_PARAMS rebuilds the
						// worker without re-reading users or departments.
						SharpUtils.SprParser.Get().ParseSPRConfig(msg, "time_zones", "access_levels", "accounts", "departments", "holidays");
					}
					_sdkWorker?.Stop();
					if (_sdkWorker != null)
						_sdkWorker.OnEventReceived -= this.onEventReceived;
					_sdkWorker = new HTTPWorker(msg.GetParam("server_ip"), msg.GetParamAsInt32("server_port"));
					_sdkWorker.OnEventReceived += this.onEventReceived;
					_dynamic = msg.GetParamAsBool("dynamic");
					// This runs after the worker and _dynamic are set, because rewriting affected
					// users needs both.
					loadAccessLevelSync(msg);
					return;
				}
			}
			if ((msg.Action == "INIT"))
			{
				// Insert fails when no JHardware can be built from the api_* parameters. The core
				// is then asked to delete the object, so that objects without an API counterpart
				// do not remain.
				if (!_storage.Insert(msg))
				{
					CoreSenderSingleton.SendToCore(SharpUtils.CoreMessageHelper.GetDeleteObjectMessage(msg.SourceType, msg.SourceId));
					return;
				}

				// For a registered object, the worker is asked for that hardware's state by its
				// LID. This relies on the worker made by the root's INIT or SET_PARAMS.
				if (_storage.TryGetHardwareByTypeId(msg.SourceType, msg.SourceId, out JHardware hardware))
					_sdkWorker.GetState(hardware.LID);
			}
			else if (msg.Action == "DELETE")
			{
				// RemoveItem also drops the stored state for the hardware's LID.
				_storage.RemoveItem(new KeyValuePair<string, string>(msg.SourceType, msg.SourceId));
			}
			else if (msg.Action == "HARDWARE_SYNC")
			{
				syncTree();
			}
			else if (msg.Action == "BD_IMPORT")
			{
				// Stays false if Import throws, so the core then gets the import-error text.
				var status = false;
				try
				{
					status = SprImporter.Import(_sdkWorker);
				}
				catch (Exception e)
				{
					Trace.WriteLine("xabc: " + e.ToString());
				}
				CoreSenderSingleton.SendRootToCore("SYSTEM_MESSAGE", status ? Resources.ImportSuccessfullyCompleted : Resources.ImportError);
				return;
			}
			else if (msg.Action == "BD_SYNC")
			{
				SharpUtils.SprParser parser = SharpUtils.SprParser.Get();
				// The old departments and users are copied before reparsing, so their previous
				// contents survive for the comparison below.
				ConcurrentDictionary<string, SharpUtils.Department> oldDepartments = new ConcurrentDictionary<string, SharpUtils.Department>(parser.IntellectDepartments);
				ConcurrentDictionary<string, SharpUtils.User> oldUsers = new ConcurrentDictionary<string, SharpUtils.User>(parser.IntellectUsers);

				parser.ParseSPRConfig(msg, "time_zones", "access_levels", "accounts", "departments", "holidays");

				processSPRChanges(oldDepartments, parser.IntellectDepartments, this.onDepartmentDynamic);
				processSPRChanges(oldUsers, parser.IntellectUsers, this.onUserDynamic);
				return;
			}
			else if (Reacts.IsControlReact(msg.Action))
			{
				// Reactions for objects that are not in storage are ignored without any reply.
				if (!_storage.TryGetHardwareByTypeId(msg.SourceType, msg.SourceId, out JHardware Hardware))
					return;
				// Only the field that matches the device kind is filled in. For example, a Relay
				// with ON sets Activated to "True". Any other pairing of kind and action throws
				// ArgumentException out of OnMessage.
				JPutState state = new JPutState();
				//ArgumentOutOfRangeException - не проверяется, т.к. перебираем все варианты заранее,
				//ArgumentException - не проверяется, т.к. реакции формируем сами на основе ответов из API 
				//(если спр объекта изменится, то пересоздастся объект в ядре)

				switch (Hardware.HardwareKind.DeviceType)
				{
					case "Controller":
						// FireStat starts unset on a new JPutState, so this branch creates it
						// before writing to it.
						state.State.FireStat = new JStateList.FireStatStruct();
						switch (msg.Action)
						{
							case "FIRE_UNLOCK_OFF":
								state.State.FireStat.FireUnlock = "False";
								break;
							default:
								throw new ArgumentException(Resources.UnknownState);
						}
						break;
					case "Loop":
					case "Alarmgroup":
						switch (msg.Action)
						{
							case "ARM":
								state.State.OnGuard = "True";
								break;
							case "DISARM":
								state.State.OnGuard = "False";
								break;
							default:
								throw new ArgumentException(Resources.UnknownState);
						}
						break;
					case "Relay":
						switch (msg.Action)
						{
							case "ON":
								state.State.Activated = "True";
								break;
							case "OFF":
								state.State.Activated = "False";
								break;
							default:
								throw new ArgumentException(Resources.UnknownState);
						}
						break;
					case "Reader":
						switch (msg.Action)
						{
							case "MODE_DUTY":
								state.State.ReaderMode = "Duty";
								break;
							case "MODE_OPEN":
								state.State.ReaderMode = "Open";
								break;
							case "MODE_CLOSE":
								state.State.ReaderMode = "Close";
								break;
							case "MODE_OPEN_ONCE":
								state.State.ReaderMode = "OpenOnce";
								break;
							default:
								throw new ArgumentException(Resources.UnknownState);
						}
						break;
					case "Lift":
						switch (msg.Action)
						{
							case "MODE_DUTY":
								state.State.LiftMode = "Duty";
								break;
							case "MODE_OPEN":
								state.State.LiftMode = "Open";
								break;
							case "MODE_CLOSE":
								state.State.LiftMode = "Close";
								break;
							default:
								throw new ArgumentException(Resources.UnknownState);
						}
						break;
					case "Tambour":
						switch (msg.Action)
						{
							case "MODE_DUTY":
								state.State.TambourMode = "Duty";
								break;
							case "MODE_OPEN":
								state.State.TambourMode = "Open";
								break;
							case "MODE_CLOSE":
								state.State.TambourMode = "Close";
								break;
							case "MODE_RESET":
								state.State.TambourMode = "Reset";
								break;
							default:
								throw new ArgumentException(Resources.UnknownState);
						}
						break;
					default:
						throw new ArgumentException(Resources.UnknownState);
				}

				// A failed state change is reported to the object's own core object as a
				// SYSTEM_MESSAGE, with the text in param0.
				if (!_sdkWorker.ChangeState(Hardware.LID, state))
				{
					CoreSenderSingleton.SendToCore(new Msg(msg.SourceType, msg.SourceId, "SYSTEM_MESSAGE", "param0<" + string.Format(Resources.ReactionRuntimeError, msg.Action, Resources.UnknownError) + ">"));
				}
			}
			else if (msg.Action != "PING")
			{
				// Every other action except PING goes to the SPR parser's dynamic handling.
				SharpUtils.SprParser.Get().OnDynamic(msg, this.MessageSender);
			}

		}

		/// <summary>
		/// Compares two snapshots by key and raises one handler call per key. A key in both gives
		/// (old, new), a key only in the old set gives (old, null), and a key only in the new set
		/// gives (null, new). For example, old {a, b} and new {b, c} give (a, null), (b, b'),
		/// (null, c).
		/// </summary>
		private void processSPRChanges<T, K>(ConcurrentDictionary<T, K> oldValues, ConcurrentDictionary<T, K> newValues, EventHandler<SharpUtils.DynamicArgs<K>> eventHandler)
				where K : class
		{
			//Find all old
			foreach (var iter in oldValues)
			{

				if (newValues.TryGetValue(iter.Key, out K similarNew))
				{
					//same old
					eventHandler(this, new SharpUtils.DynamicArgs<K>(iter.Value, similarNew));
				}
				else
				{
					//deleted old
					eventHandler(this, new SharpUtils.DynamicArgs<K>(iter.Value, null));
				}
			}

			//new values
			foreach (var iter in newValues)
			{
				if (!oldValues.ContainsKey(iter.Key))
				{
					eventHandler(this, new SharpUtils.DynamicArgs<K>(null, iter.Value));
				}
			}
		}

		/// <summary>
		/// On deletion, all of the old user's cards are removed. Otherwise the person is written,
		/// cards dropped since the old version are removed, and then every current card is written
		/// with the level mapping. When old and new are the same user, Except yields nothing, so
		/// only the full rewrite happens.
		/// </summary>
		private void onUserDynamic(object sender, SharpUtils.DynamicArgs<SharpUtils.User> e)
		{
			//Если обе ссылки указываю на один и тот же объект - то сообщение о создании и все карточки
			if (e.ObjOld != null && e.ObjNew == null)
			{
				//Сообщение об удалении - все карточки уходят
				_sdkWorker.WritePersonCard(e.ObjOld, e.ObjOld.Cards, true, null);
			}
			else if (e.ObjNew != null)
			{
				_sdkWorker.WritePerson(e.ObjNew.Id, e.ObjNew);

				if (e.ObjOld != null)
				{
					//Были карточки, сравним их
					_sdkWorker.WritePersonCard(e.ObjOld, e.ObjOld.Cards.Except(e.ObjNew.Cards).ToList(), true, null);
				}

				_sdkWorker.WritePersonCard(e.ObjNew, e.ObjNew.Cards, false, _accesslevelsSync);
			}
		}

		private void onDepartmentDynamic(object sender, SharpUtils.DynamicArgs<SharpUtils.Department> e)
		{
			// Deleted departments (ObjNew null) cause no API call.
			if (e.ObjNew != null)
			{
				_sdkWorker.WriteDepartment(e.ObjNew.Id, e.ObjNew);
			}
		}

		private void loadAccessLevelSync(Msg msg)
		{
			int levelLinksCount = msg.GetParamAsInt32("LEVELLINK.id.count");
			HashSet<int> changedLevels = new HashSet<int>();
			// Each link overwrites the mapping. A level counts as changed only if it was mapped
			// before and now maps to a different API id. For example, with {5→2} stored, a link
			// 5→7 marks 5 as changed, while a new link 6→3 does not.
			for (int i = 0; i < levelLinksCount; i++)
			{
				int lid = msg.GetParamAsInt32(String.Format("LEVELLINK.id.{0}", i));

				bool isLidExist = _accesslevelsSync.TryGetValue(lid, out int oldApiLid);

				int newApiLid = msg.GetParamAsInt32(String.Format("LEVELLINK.lid.{0}", i));
				_accesslevelsSync[lid] = newApiLid;

				if (isLidExist && newApiLid != oldApiLid)
				{
					changedLevels.Add(lid);
				}
			}


			if (_dynamic && changedLevels.Count > 0)
			{
				// Each user with any active level among the changed ones is passed as (user,
				// user), which rewrites all of their cards with the new mapping.
				foreach (var user in SharpUtils.SprParser.Get().IntellectUsers.Values.Where(
					  (SharpUtils.User u) =>
						{
							return u.ActiveLevelIds.Any((int l) => changedLevels.Contains(l));
						}))
				{
					onUserDynamic(this, new SharpUtils.DynamicArgs<SharpUtils.User>(user, user));
				}
			}
		}

		private void onEventReceived(string eventString)
		{
			var reader = new StringReader(eventString);
			var serializer = new JsonSerializer();

			if (Utils.IsStatelist(ref eventString))
			{
				try
				{
					// For each hardware, SET_STATE is sent first and then the change events.
					// sendNewStateEvents compares against the stored state and then replaces it.
					var stateList = serializer.Deserialize(reader, typeof(JStateList)) as JStateList;
					if (stateList != null && stateList.HardwaresStats != null)
						foreach (var hw in stateList.HardwaresStats.Container)
						{
							sendNewState(hw);
							sendNewStateEvents(hw);
						}
				}
				catch (Exception)
				{
					CoreSenderSingleton.SendRootToCore("SYSTEM_MESSAGE", Resources.StatusListProcessingError);
					Trace.WriteLine("xabc: fail state list: " + eventString);
				}
			}
			else if (Utils.IsState(ref eventString))
			{
				JState state = null;
				try
				{
					state = serializer.Deserialize(reader, typeof(JState)) as JState;
				}
				catch
				{
					CoreSenderSingleton.SendRootToCore("SYSTEM_MESSAGE", Resources.StateProcessingError);
					Trace.WriteLine("xabc: fail state: " + eventString);
				}
				if (state != null)
				{
					// This follows the same order as the state list: current state first, then the
					// change events.
					sendNewState(state.HardwaresStats.Hardware);
					sendNewStateEvents(state.HardwaresStats.Hardware);
				}
			}
			else if (Utils.IsEvent(ref eventString))
			{
				JEvent ev = null;
				try
				{
					ev = serializer.Deserialize(reader, typeof(JEvent)) as JEvent;
				}
				catch (Exception)
				{
					CoreSenderSingleton.SendRootToCore("SYSTEM_MESSAGE", Resources.EventHandlingError);
					Trace.WriteLine("xabc: fail event: " + eventString);
				}
				if (ev != null)
				{
					// The event code is turned into a core action name of at most 16 characters.
					string newAction = JsonEvents.GetTrimmedEventByLid(ev.Event.Message);

					// An event without hardware, or with an unknown LID, is sent on the root
					// object with "Unknown device:" and the event comment in param0.
					if (ev.Event.Hardware == null || !_storage.GetIntellectObject(ev.Event.Hardware.LID, out Msg msg))
					{
						//by default
						msg = new Msg("XABC_ROOT", this.SourceId, newAction, string.Empty);
						msg.SetParam("param0", "Unknown device: " + ev.Event.Message.Comment);
					}
					else
					{
						// The state is sent and stored here without per-change events, so the next
						// state report is compared against this one.
						sendNewState(ev.Event.Hardware);
						_storage.SetState(ev.Event.Hardware);

						if (!String.IsNullOrWhiteSpace(ev.Event.Message.Comment))
						{
							msg.SetParam("param0", ev.Event.Message.Comment);
						}
						msg.Action = newAction;
					}
					// Card parameters are added in both cases before the message goes to the core.
					Utils.InjectCardParams(ev.Event.Card, msg);
					CoreSenderSingleton.SendToCore(msg);
				}
			}
		}

		/// <summary>
		/// One core message is sent per difference from the stored state, and then the new state
		/// becomes the stored one. Hardware that is not in storage is skipped entirely.
		/// </summary>
		private void sendNewStateEvents(JStateList.JHardware hw)
		{
			if (_storage.GetIntellectObject(hw.LID, out Msg msg))
			{
				JStateList.JHardwareStat oldState = _storage.GetState(hw.LID);
				var changes = hw.HardwareStat.GetChangesFrom(oldState);

				foreach (var change in changes)
				{
					CoreSenderSingleton.SendToCore(new Msg(msg.SourceType, msg.SourceId, Utils.GetStateChangeEvent(change)));
				}

				_storage.SetState(hw);
			}
		}

		private void sendNewState(JStateList.JHardware state)
		{
			// GetIntellectObject builds a new Msg on every call, so setting its Action and
			// parameters does not touch the storage.
			if (_storage.GetIntellectObject(state.LID, out Msg msg))
			{
				msg.Action = "SET_STATE";
				msg.SetParam("multi_state", state.HardwareStat.GetMultiState());
				CoreSenderSingleton.SendToCore(msg);
			}
		}

	}
}

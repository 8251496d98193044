/*
 * Mirrors an access control unit's configuration, users and access levels between the host tree
 * and the device. Incoming user changes are queued by onUserDynamic and turned into pending rows
 * in a per-device SQLite database by checkSingleUser and deleteSingleUser. A background pusher
 * started in onInit reads those rows once a second and sends them to the device. Rows that fail to
 * send stay pending and are retried on a later tick. WriteAccessData rebuilds the database from
 * all known users, holding the same semaphore as the pusher so the two never touch the context at
 * once. Configuration read from the device is pushed into child objects, and statuses, alarms and
 * log events are routed to numbered children.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using QuadeDor.DBContext;
using QuadeDor.jalrofen_run.IntellectObjects.Base;
using QuadeDor.jalrofen_run.SDK;
using QuadeDor.jalrofen_run.SDK.Data;
using QuadeDor.jalrofen_run.SDK.Server;
using QuadeDor.jalrofen_run.SprHelper;
using SharpUtils;

using ITV.Misc;

namespace QuadeDor.jalrofen_run.IntellectObjects
{
	class IntellectACU : IntellectDevice
	{
		/// <summary>
		/// Shared by every context instance this device creates; WriteAccessData disposes and
		/// recreates the context but keeps this connection.
		/// </summary>
		private SQLiteConnection _syncDBConnection;
		private ACUDBContext _syncDBContext;
		private CancellationTokenSource _pusherCts;
		/// <summary>
		/// Created with count 1, so a pusher pass and a WriteAccessData rebuild exclude each other;
		/// the pusher holds it for a whole pass, including its network calls.
		/// </summary>
		private SemaphoreSlim _pusherSemaphore;
		/// <summary>
		/// Starts as a completed task so it is never null before onInit starts the real pusher.
		/// </summary>
		private Task _pusherTask;

		/// <summary>
		/// Set while a full rewrite is pending. WriteAccessData ignores further requests until the
		/// pusher sees every user row Applied and clears it.
		/// </summary>
		private bool _writeAllDataFlag;

		/// <summary>
		/// Filled from the user-change event and drained only by the pusher, so event threads never
		/// touch the database context.
		/// </summary>
		private readonly ConcurrentQueue<DynamicArgs<User>> _dynamicQueue;

		public IntellectACU(Msg message)
			: base(message)
		{
			// One database file per device, named by the device guid in 32-digit "N" form, in
			// acfa_storages next to the executing assembly. Guid.Parse throws here if the "guid"
			// parameter is missing or malformed.
			var storageName = Path.Combine(
				Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "acfa_storages")).FullName,
				string.Format("{0:N}.db", Guid.Parse(message.GetParam("guid"))));
			// BinaryGUID=True stores Guid columns as binary, and Synchronous=Off lets SQLite skip
			// waiting for each write to reach disk.
			_syncDBConnection = new SQLiteConnection(string.Format(
				"Data Source={0};Version=3;BinaryGUID=True;Synchronous=Off",
				storageName));
			_syncDBContext = new ACUDBContext(_syncDBConnection);
			// Passing false asks the context to run its database initializer only if it has not
			// already run for this context type.
			_syncDBContext.Database.Initialize(false);

			_pusherCts = null;
			_pusherTask = Task.FromResult(0);
			_pusherSemaphore = new SemaphoreSlim(1);
			_dynamicQueue = new ConcurrentQueue<DynamicArgs<User>>();

			_writeAllDataFlag = false;
		}

		/// <summary>
		/// One pass per second until cancelled. It drains queued user changes, handles a pending
		/// terminal wipe, sends the levels if any changed, and sends at most 501 pending users. A
		/// failed device call leaves its rows pending, so the next pass retries them.
		/// </summary>
		private async Task pusher(CancellationToken token)
		{
			var cleanWarningSent = false;
			var server = GetParent<IntellectServer>();
			var api = UCSAPIData.Get();
			while (!token.IsCancellationRequested)
			{
				// Cancellation thrown here or at WaitAsync is outside the inner try, so it ends
				// the task as cancelled instead of reaching the catch blocks.
				await Task.Delay(1000, token);

				// Nothing is sent while the server's dynamic mode is off or the device is
				// disconnected, and queued changes wait in _dynamicQueue until then.
				if (!server.ACSDynamic || !ConnectedState)
				{
					continue;
				}

				await _pusherSemaphore.WaitAsync(token);
				try
				{
					// dynamics
					DynamicArgs<User> dynamicArgs;
					var changesFlag = false;
					while (_dynamicQueue.TryDequeue(out dynamicArgs))
					{
						// An event with a new object is an add or update; one with only the old
						// object is a deletion, which only marks the row Remove so the pusher
						// deletes it from the device later.
						if (dynamicArgs.ObjNew != null)
						{
							changesFlag |= checkSingleUser(dynamicArgs.ObjNew);
						}
						else if (dynamicArgs.ObjOld != null)
						{
							changesFlag |= deleteSingleUser(dynamicArgs.ObjOld);
						}
					}

					if (changesFlag)
					{
						_syncDBContext.SaveChanges();
					}

					try
					{
						var reacalcs = _syncDBContext.Reacalculation.ToList();
						// An empty service table means WriteAccessData has never completed for
						// this database, so nothing is sent until it does. The warning is sent
						// once per pusher run, and continue still passes through finally, which
						// releases the semaphore.
						if (reacalcs.Count == 0)
						{
							if (!cleanWarningSent)
							{
								cleanWarningSent = true;
								SendSystemMessage("Database not initialized. Please send access data.");
							}
							continue;
						}

						// The row chosen is the largest under DBServiceRow's own ordering.
						var actualServiceRow = reacalcs.Max();
						if (actualServiceRow.CleanRequired)
						{
							// Wipes every user on the terminal before a full rewrite. On failure
							// it waits one more second and retries on the next pass, still holding
							// CleanRequired.
							if (
								!api.DeleteTerminalAllUsers(Id, SendSystemMessage)
									.IsSuccess)
							{
								await Task.Delay(1000, token);
								continue;
							}
							await Task.Delay(6000, token);
							// Older service rows are dropped, and clearing CleanRequired is stored
							// with the next SaveChanges on this context.
							_syncDBContext.Reacalculation.RemoveRange(
								_syncDBContext.Reacalculation.Where(
									r => r.ID != actualServiceRow.ID));
							actualServiceRow.CleanRequired = false;
						}

						// Any non-Applied level causes every access time and every access group to
						// be rewritten, not only the changed ones. Levels are marked Applied only
						// after both writes succeed.
						if (
							_syncDBContext.Levels.Any(
								l => l.State != SyncStates.Applied))
						{
							// send access times
							List<JalrofenAccessTime> accessTimes;
							HashSet<JalrofenTimeZone> timeZones;
							accessTimes =
								SprConverter.GenerateAllAccessTimes(
									out timeZones);
							if (!api.WriteAccessTimesData(
								Id, timeZones, accessTimes, SendSystemMessage)
									.IsSuccess)
							{
								continue;
							}

							// send access groups
							var accessGroups =
								_syncDBContext.Levels.ToList()
									.Select(l => l.UnpackData())
									.ToList();
							if (
								!api.WriteAccessGroupsData(
									Id, accessGroups, SendSystemMessage)
									.IsSuccess)
							{
								continue;
							}

							_syncDBContext.Levels.ToList()
								.ForEach(l => l.State = SyncStates.Applied);
							await _syncDBContext.SaveChangesAsync(token);
						}

						var processed = 0;
						var changeFlag = false;
						// Rows in Remove state are deleted from the device and then from the
						// database. Add and Update rows are written with 400-size templates and
						// marked Applied. A failed call leaves the row for the next pass.
						foreach (
							var dbUser in
								_syncDBContext.Users.Where(
									l => l.State != SyncStates.Applied))
						{
							var user = dbUser.UnpackData();
							if (dbUser.State == SyncStates.Remove)
							{
								if (
									api.DeleteTerminalUser(
										Id, user.UserId).IsSuccess)
								{
									_syncDBContext.Users.Remove(dbUser);
									changeFlag = true;
								}
							}
							else if (
								api.AddTerminalUser(
									Id, user,
									JalrofenTemplateType.Size400).IsSuccess)
							{
								dbUser.State = SyncStates.Applied;
								changeFlag = true;
							}

							++processed;
							// The count is checked after increment, so a pass handles at most 501
							// users and the rest wait a second for the next pass.
							if (processed > 500)
							{
								break;
							}
						}

						if (changeFlag)
						{
							await _syncDBContext.SaveChangesAsync(token);

							// Counts user rows per sync state to report how many rows exist and
							// how many are Applied.
							var statDict =
								_syncDBContext.Users.Select(c => c.State)
									.GroupBy(c => c)
									.ToDictionary(c => c.Key,
										c => c.Count());
							int applied;
							if (!statDict.TryGetValue(
								SyncStates.Applied,
								out applied))
							{
								applied = 0;
							}
							var full = statDict.Sum(c => c.Value);
							if (!statDict.TryGetValue(
								SyncStates.Applied,
								out applied))
							{
								applied = 0;
							}
							SendSystemMessage(
								string.Format(
									"DB statistics: {0}/{1}",
									full, applied));
						}

						// The rewrite counts as finished only when no user row is left pending,
						// which reopens WriteAccessData.
						if (_writeAllDataFlag)
						{
							if (
								_syncDBContext.Users.All(
									u => u.State == SyncStates.Applied))
							{
								_writeAllDataFlag = false;
							}
						}
					}
					catch (OperationCanceledException)
					{
						Trace.WriteLine("Jalrofen pusher canceled!");
						break;
					}
					catch (Exception ex)
					{
						// Any other failure is traced and the loop goes on, so a bad pass does not
						// stop later ones.
						Trace.WriteLine(
							"Jalrofen pusher fatal error: " + ex.Message);
					}
				}
				finally
				{
					_pusherSemaphore.Release();
				}
			}
		}

		protected override void doRequestConfiguration()
		{
			UCSAPIData.Get().DoRequestACUOptions(Id);
		}

		private static string intToIPAddrString(Int32 value)
		{
			return string.Join(
				".",
				BitConverter.GetBytes(value).Select(b => string.Format("{0:D3}", b)));
		}

		private static Int32 stringIpToint(string ipString)
		{
			try
			{
				return BitConverter.ToInt32(
					ipString.Split('.').Select(o => byte.Parse(o)).ToArray(), 0);
			}
			catch
			{
				return 0;
			}
		}

		protected override void onInit(Msg message)
		{
			base.onInit(message);
			// The pusher starts only after base initialisation; its task is kept but not awaited.
			_pusherCts = new CancellationTokenSource();
			_pusherTask = pusher(_pusherCts.Token);
		}

		/// <summary>
		/// Syncs one kind of numbered child with a device config array, where array index i maps to
		/// child number i+1. Unnumbered children are deleted first. A null from paramFunc deletes
		/// an existing child or skips creating one. Children numbered past the array length are
		/// left as they are.
		/// </summary>
		private void updateNumberedConfigurations<C, N>(
			C[] cfgStructs, string objCoreType,
			Func<Int32, C, Dictionary<string, object>> paramFunc)
			where N : IntellectACUChild
			where C : struct
		{
			FindAllChildren<N>(r => !r.Number.HasValue, false).ForEach(r => r.DeleteObject());

			for (int i = 0; i < cfgStructs.Length; ++i)
			{
				var number = i + 1;
				var readerObject = FindFirstChild<N>(r => r.Number == number, false);

				var saveParams = paramFunc(number, cfgStructs[i]);
				if (readerObject != null)
				{
					if (saveParams != null)
					{
						readerObject.UpdateObject(saveParams);
					}
					else
					{
						readerObject.DeleteObject();
					}
					continue;
				}

				if (saveParams != null)
				{
					// Missing children are created by a core message rather than directly, so they
					// may not exist yet when this method returns.
					TreeBase.SendMessage(
						CoreMessageHelper.GetCreateObjectMessage(objCoreType, CoreId, saveParams));
				}
			}
		}

		/// <summary>
		/// Builds the device record for a user, using this device's options or the default when the
		/// user has none for this device.
		/// </summary>
		private JalrofenUser convertToJalrofenUser(User user, int userId, string groupCode)
		{
			JalrofenUser outVal = new JalrofenUser();

			PersonOptions options;
			if (!user.Options.TryGetValue(DeviceGuid, out options))
			{
				options = _defPersonOption;
			}


			outVal.AccessGroup = groupCode;
			outVal.UserId = userId;
			// The "N" form has 32 hex digits, and Substring(12, 20) keeps the last 20.
			outVal.UniqueID = user.UserGUID.ToString("N").Substring(12, 20);
			// Names longer than 16 characters are cut to their first 16.
			outVal.UserName = user.Name.Length > 16 ? user.Name.Substring(0, 16) : user.Name;
			outVal.Password = user.PinCode;

			outVal.AuthType = JalrofenAuthType.Create(options.AuthMode);
			outVal.IsIdentify = options.Identify;
			outVal.IsIdentifyFace = options.IdentifyFace;
			outVal.IsAdmin = options.IsAdmin;
			outVal.IsVisitor = options.SkipFlag;
			outVal.SecurityLevel = options.SecurityLevel;
			outVal.IsCheckSimilarFinger = true;
			outVal.IsBlackList = user.IsBlocked;

			// Type 0 with a fixed range means no date limit. Begin or Expired years within
			// 2000..2040 set Type 1 and replace that end of the range, and out-of-range years are
			// ignored.
			outVal.AccessDate.Type = 0;
			outVal.AccessDate.Start = new DateTime(2001, 1, 1);
			outVal.AccessDate.End = new DateTime(2039, 1, 1);
			if (user.Begin.HasValue && (user.Begin.Value.Year >= 2000) &&
				(user.Begin.Value.Year <= 2040))
			{
				outVal.AccessDate.Type = 1;
				outVal.AccessDate.Start = user.Begin.Value.Date;
			}
			if (user.Expired.HasValue && (user.Expired.Value.Year >= 2000) &&
				(user.Expired.Value.Year <= 2040))
			{
				outVal.AccessDate.Type = 1;
				outVal.AccessDate.End = user.Expired.Value.Date;
			}

			foreach (var card in user.Cards)
			{
				// Codes are upper-cased and left-padded with zeros to at least five characters, so
				// "a1b" becomes "00A1B".
				outVal.Cards.Add(new JalrofenCard()
				{
					RFID = card.Code.ToUpperInvariant().PadLeft(5, '0'),
				});
			}

			outVal.FIR = user.ExtendedParams["jalrofen_fingerprints"];
			// The face template source depends on whether the device registers walk-through faces.
			// A non-blank value must be valid Base64, or FromBase64String throws.
			var faceKey = DevInfo.IsRegistWalkThroughFace ? "jalrofen_faces_pro" : "jalrofen_faces";
			var faceData = user.ExtendedParams[faceKey];
			if (!string.IsNullOrWhiteSpace(faceData))
			{
				outVal.FaceData = Convert.FromBase64String(faceData);
			}

			return outVal;
		}

		protected override void onUserDynamic(object sender, DynamicArgs<User> e)
		{
			_dynamicQueue.Enqueue(e);
		}

		/// <summary>
		/// Returns true only when a stored row changes to Remove. A null user, a non-numeric Id, an
		/// unknown guid or a row already in Remove changes nothing.
		/// </summary>
		private bool deleteSingleUser(User user)
		{
			if (user == null)
			{
				return false;
			}

			int userId;
			if (!int.TryParse(user.Id, out userId))
			{
				return false;
			}

			var userGuid = user.UserGUID;
			var dbUser = _syncDBContext.Users.FirstOrDefault(
				u => u.IntellectGuid == userGuid);
			if (dbUser != null && dbUser.State != SyncStates.Remove)
			{
				dbUser.State = SyncStates.Remove;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Computes the wanted device record for a user and compares it with the stored row. It
		/// returns true when a row was added or changed state, which is how the pusher knows to
		/// save. Users whose Id is not an integer are never synced.
		/// </summary>
		private bool checkSingleUser(User user)
		{
			if (user == null)
			{
				return false;
			}

			int userId;
			if (!int.TryParse(user.Id, out userId))
			{
				return false;
			}

			var userGuid = user.UserGUID;
			var dbUser = _syncDBContext.Users.FirstOrDefault(
				u => u.IntellectGuid == userGuid);

			// check access
			if (user.IsBlocked || user.IsNeverLevel ||
				(user.Expired.HasValue && user.Expired.Value <= DateTime.Now) ||
				(user.Begin.HasValue && user.Begin.Value > DateTime.Now))
			{
				// Blocked, never-level, expired or not-yet-started users are removed from the
				// device, not updated.
				if (dbUser != null && dbUser.State != SyncStates.Remove)
				{
					dbUser.State = SyncStates.Remove;
					return true;
				}
				return false;
			}

			var isAlways = user.IsAlwaysLevel;
			ACUDBLevel dbLevel = null;
			if (!isAlways && !tryCalcLevel(user, out dbLevel))
			{
				if (dbUser != null && dbUser.State != SyncStates.Remove)
				{
					dbUser.State = SyncStates.Remove;
					return true;
				}
				return false;
			}

			// Always-level users get the always group code. Other users get their level's ACUID as
			// four digits, so ACUID 12 gives "0012".
			var jalrofenUser = convertToJalrofenUser(user, userId,
				isAlways ? JalrofenAccessTime.Always.Code : dbLevel.ACUID.ToString("D4"));
			string data;
			var hash = jalrofenUser.ComputeHash(out data);
			if (dbUser != null)
			{
				// An equal hash means the device already has this data, so no state change is
				// made.
				if (dbUser.DataHash == hash)
				{
					return false;
				}

				dbUser.Data = data;
				dbUser.DataHash = hash;
				dbUser.State = SyncStates.Update;
				return true;
			}

			// add new user
			_syncDBContext.Users.Add(new ACUDBUser()
			{
				Data = data,
				DataHash = hash,
				IntellectGuid = user.UserGUID,
				State = SyncStates.Add,
			});
			// Saved at once because the FirstOrDefault lookup above queries the database, and a
			// later event for the same user in this batch would otherwise add a second row.
			_syncDBContext.SaveChanges();
			return true;
		}

		/// <summary>
		/// Turns the user's door permissions into a per-door group of time codes and finds or
		/// creates the matching level row by its hash, so users with equal groups share one level.
		/// </summary>
		private bool tryCalcLevel(User user, out ACUDBLevel dbLevel)
		{
			var doors = FindAllChildren<IntellectACUDoor>(
				(d) => d.Number.HasValue, false);
			// Collects access points of type JALROFEN_ACU_DOOR that match a numbered door child,
			// dropping TimeZone -2. Grouped by door number, -1 wins over anything else; otherwise
			// the first entry's zone is kept.
			var accessTimes = (from x in
								SprParser.Get().GetAccessPoints(user, true)
								where x.Type == "JALROFEN_ACU_DOOR"
								select new
								{
									Door =
										doors.FirstOrDefault(
											d => d.CoreId == x.Id),
									x.TimeZone
								}
								into x
								where x.Door != null && x.TimeZone != -2
								group x by x.Door.Number.Value
								into x
								select new
								{
									Key = x.Key,
									TimeZone =
										x.Any(z => z.TimeZone == -1) ?
											-1 : x.First().TimeZone,
								}).ToDictionary(x => x.Key, x => x.TimeZone);

			// generate group
			JalrofenAccessGroup accessGroup = new JalrofenAccessGroup(string.Empty, null);
			var hasTimes = false;
			// Slot i is for door i+1 and starts as Never. -1 gives Always and 1..9999 gives a
			// four-digit code. Any other value leaves Never but still counts as a listed door. For
			// doors 1 and 3 with zones -1 and 7, the slots are Always, Never, "0007", then Never.
			for (int i = 0; i < accessGroup.AccessTimes.Length; ++i)
			{
				accessGroup.AccessTimes[i] = JalrofenAccessTime.Never.Code;

				int time;
				if (!accessTimes.TryGetValue(i + 1, out time))
				{
					continue;
				}

				if (time == -1)
				{
					accessGroup.AccessTimes[i] = JalrofenAccessGroup.Always.Code;
				}
				else if (time >= 1 && time <= 9999)
				{
					accessGroup.AccessTimes[i] = time.ToString("D4");
				}

				hasTimes = true;
			}

			// No level is made when no door was listed or when every slot equals
			// JalrofenAccessTime.Always.Code.
			if (!hasTimes ||
				accessGroup.AccessTimes.All(
					at => at == JalrofenAccessTime.Always.Code))
			{
				dbLevel = null;
				return false;
			}

			// lets check level
			string data;
			var hash = accessGroup.ComputeHashAndData(out data);
			dbLevel = _syncDBContext.Levels.FirstOrDefault(l => l.DataHash == hash);
			if (dbLevel == null)
			{
				// The database lookup misses levels added to this context but not yet saved, so
				// the change tracker is searched before a duplicate is added.
				var addedLevel =
					_syncDBContext.ChangeTracker.Entries<ACUDBLevel>()
						.FirstOrDefault(l => l.Entity.DataHash == hash);
				if (addedLevel != null)
				{
					dbLevel = addedLevel.Entity;
					return true;
				}

				dbLevel = _syncDBContext.Levels.Add(
					new ACUDBLevel()
					{
						Data = data,
						DataHash = hash,
						State = SyncStates.Add
					});
				_syncDBContext.SaveChanges();
			}

			return true;
		}

		protected override IntellectBase getEventObject(int deviceId)
		{
			// Device ids 2..13 belong to readers 1..12. Other ids, or a reader not found,
			// attribute the event to this unit.
			if (deviceId >= 2 && deviceId <= 13)
			{
				// device id == reader number + 1
				var expectedReaderNumber = deviceId - 1;
				var reader =
					FindFirstChild<IntellectACUReader>(
						r => r.Number == expectedReaderNumber, false);
				if (reader != null)
				{
					return reader;
				}
			}

			return this;
		}

		protected override IntellectBase getLogObject(JalrofenAccessLogEvent accessLogEvent)
		{
			return getEventObject(accessLogEvent.DeviceId);
		}

		internal void ProcessACUOption(UCSAPI_ACU_OPTION option)
		{
			// Runs on the thread pool without being awaited, so the caller returns before the
			// children are updated and any exception stays in the discarded task.
			Task.Run(() =>
			{
				SendSystemMessage("Configuration read.");
				UpdateObject(
					new Dictionary<string, object>()
					{
						{"acu_net_type", option.NetSettings.NetType},
						{"acu_ip", intToIPAddrString(option.NetSettings.ACU_Ip)},
						{"acu_subnet", intToIPAddrString(option.NetSettings.ACU_Subnet)},
						{"acu_gateway", intToIPAddrString(option.NetSettings.ACU_Gateway)},
						{"acu_srv_ip", intToIPAddrString(option.NetSettings.SERVER_Ip)},
						{"acu_srv_port", option.NetSettings.SERVER_Port},
						{"acu_dhcp_ip", intToIPAddrString(option.NetSettings.DHCP_Ip)},
						{"acu_dhcp_subnet", intToIPAddrString(option.NetSettings.DHCP_Subnet)},
						{"acu_dhcp_gateway", intToIPAddrString(option.NetSettings.DHCP_Gateway)},
						{"acu_force_arm", option.SystemOptions.ForceArm},
						{"acu_card_format1", option.SystemOptions.CardFormat1},
						{"acu_card_format2", option.SystemOptions.CardFormat2},
						{"acu_time_sync", option.SystemOptions.TimeSync},
						{"acu_zone_eol", option.SystemOptions.ZoneEOL},
						{"acu_egress_log", option.SystemOptions.EgressLog},
						{"acu_auth_mode", option.SystemOptions.Autentication},
						{"acu_passback_mode", option.SystemOptions.PassbackMode},
						{"acu_interlock", option.SystemOptions.Interlocking},
						{"acu_udp_lock_flag", option.UDPSettings.LockFlag},
						{"acu_udp_site_key", option.UDPSettings.SiteKey},
						{"acu_udp_password", option.UDPSettings.Password},
					});

				// object update functions
				updateNumberedConfigurations<ACU_READER_OPTION, IntellectACUReader>(
					option.Readers, "JALROFEN_ACU_READER",
					IntellectACUReader.UnpackParameters);
				updateNumberedConfigurations<ACU_PARTITION_INFO, IntellectACUPartition>(
					option.Partitions, "JALROFEN_ACU_PART",
					IntellectACUPartition.UnpackParameters);
				updateNumberedConfigurations<ACU_ZONE_CONFIG, IntellectACUZone>(
					option.Zones, "JALROFEN_ACU_ZONE",
					IntellectACUZone.UnpackParameters);
				updateNumberedConfigurations<ACU_DOOR_OPTION, IntellectACUDoor>(
					option.Doors, "JALROFEN_ACU_DOOR",
					IntellectACUDoor.UnpackParameters);
				updateNumberedConfigurations<ACU_INPUT_OPTION, IntellectACUInput>(
					option.Inputs, "JALROFEN_ACU_INPUT",
					IntellectACUInput.UnpackParameters);
				updateNumberedConfigurations<ACU_PROGRAM_OPTION, IntellectACUPGM>(
					option.PGMs, "JALROFEN_ACU_PGM",
					IntellectACUPGM.UnpackParameters);
			});
		}

		/// <summary>
		/// Every action is ignored while the device is disconnected.
		/// </summary>
		protected override void onMessage(Msg message)
		{
			if (!ConnectedState)
			{
				return;
			}

			switch (message.Action)
			{
				case "READ_CFG_DEV":
					UCSAPIData.Get().DoRequestACUOptions(Id);
					break;
				case "WRITE_CFG_DEV":
					doWriteCfg();
					break;
				case "WRITE_USERS_DEVICE":
					WriteAccessData();
					break;
			}
		}

		/// <summary>
		/// Rebuilds the sync database from all known users and queues a terminal wipe. The pusher
		/// then sends everything again. It blocks the caller until any running pusher pass releases
		/// the semaphore.
		/// </summary>
		internal override void WriteAccessData()
		{
			if (!ConnectedState || _writeAllDataFlag)
			{
				return;
			}

			_writeAllDataFlag = true;
			// cleanup database and suspend pusher
			_pusherSemaphore.Wait();
			try
			{
				var clearTables = new List<string>()
				{
					"DBServiceRows",
					"ACUDBLevels",
					"ACUDBUsers",
				};
				// Table rows are removed with raw SQL, so the context is replaced afterwards;
				// entities it still tracks would no longer match the database.
				clearTables.ForEach(
					tableName =>
					_syncDBContext.Database.ExecuteSqlCommand(
						string.Format("DELETE FROM [{0}];", tableName)));
				_syncDBContext.SaveChanges();
				_syncDBContext.Dispose();

				_syncDBContext = new ACUDBContext(_syncDBConnection);
				// Each user is added to the new context with Add state, creating level rows as
				// needed.
				foreach (var user in SprParser.Get().IntellectUsers.Values)
				{
					checkSingleUser(user);
				}
				// CleanRequired makes the pusher wipe the terminal before sending, and this row
				// also ends the pusher's "not initialized" wait.
				_syncDBContext.Reacalculation.Add(
					new DBServiceRow()
					{
						RecalcDateTime = DateTime.Now,
						CleanRequired = true,
						ContextGuid = Guid.NewGuid(),
					});
				_syncDBContext.SaveChanges();
			}
			catch (Exception)
			{
				// On failure the flag is cleared so a later request can try again.
				_writeAllDataFlag = false;
				return;
			}
			finally
			{
				_pusherSemaphore.Release();
			}
		}

		private void doWriteCfg()
		{
			// Builds the device configuration from this object's parameters, with numeric values
			// cast to byte or ushort. Any IP text that fails to parse is sent as 0. Each child
			// list includes only numbered children, keyed by number.
			var deviceCfg = new UCSAPIData.ACUConfiguration()
			{
				SystemOption =
					new ACU_SYSTEM_OPTION()
					{
						ForceArm =
							(byte)ItvParams.GetParamAsInt32(
								"acu_force_arm"),
						CardFormat1 =
							(byte)ItvParams.GetParamAsInt32(
								"acu_card_format1"),
						CardFormat2 =
							(byte)ItvParams.GetParamAsInt32(
								"acu_card_format2"),
						TimeSync =
							(byte)ItvParams.GetParamAsInt32(
								"acu_time_sync"),
						ZoneEOL =
							(byte)ItvParams.GetParamAsInt32(
								"acu_zone_eol"),
						EgressLog =
							(byte)ItvParams.GetParamAsInt32(
								"acu_egress_log"),
						Autentication =
							(byte)ItvParams.GetParamAsInt32(
								"acu_auth_mode"),
						PassbackMode =
							(byte)ItvParams.GetParamAsInt32(
								"acu_passback_mode"),
						Interlocking =
							(byte)ItvParams.GetParamAsInt32(
								"acu_interlock"),
					},
				NetworkSettings =
					new ACU_NET_SETTINGS()
					{
						ACU_Ip = stringIpToint(ItvParams.GetParam("acu_ip")),
						ACU_Gateway = stringIpToint(ItvParams.GetParam("acu_gateway")),
						ACU_Subnet = stringIpToint(ItvParams.GetParam("acu_subnet")),
						NetType =
							(byte)ItvParams.GetParamAsInt32("acu_net_type"),
						SERVER_Ip = stringIpToint(ItvParams.GetParam("acu_srv_ip")),
						SERVER_Port =
							(ushort)ItvParams.GetParamAsInt32("acu_srv_port"),
						DHCP_Ip = stringIpToint(ItvParams.GetParam("acu_dhcp_ip")),
						DHCP_Gateway = stringIpToint(ItvParams.GetParam("acu_dhcp_gateway")),
						DHCP_Subnet = stringIpToint(ItvParams.GetParam("acu_dhcp_subnet"))
					},
				Readers =
					FindAllChildren<IntellectACUReader>(
					(r) => r.Number.HasValue, false)
					.ToDictionary(
						r => r.Number.Value, r => r.PackParameters()),
				Doors =
					FindAllChildren<IntellectACUDoor>(
					(r) => r.Number.HasValue, false)
					.ToDictionary(
						r => r.Number.Value, r => r.PackParameters()),
				Inputs =
					FindAllChildren<IntellectACUInput>(
					(r) => r.Number.HasValue, false)
					.ToDictionary(
						r => r.Number.Value, r => r.PackParameters()),
				PGMs =
					FindAllChildren<IntellectACUPGM>(
					(r) => r.Number.HasValue, false)
					.ToDictionary(
						r => r.Number.Value, r => r.PackParameters()),
				Zones =
					FindAllChildren<IntellectACUZone>(
					(r) => r.Number.HasValue, false)
					.ToDictionary(
						r => r.Number.Value, r => r.PackParameters()),
				Partitions =
					FindAllChildren<IntellectACUPartition>(
					(r) => r.Number.HasValue, false)
					.ToDictionary(
						r => r.Number.Value, r => r.PackParameters()),
			};

			UCSAPIData.Get().DoWriteACUOption(Id, deviceCfg);
		}

		/// <summary>
		/// Gives child number n the status byte at index n-1. Unnumbered children fail the lifted
		/// comparison and are skipped, as are children numbered above the array length.
		/// </summary>
		private void reactChildStatus<T>(byte[] statuses)
			where T : IntellectACUChild
		{
			FindAllChildren<T>(
				t => t.Number <= statuses.Length,
				false).ForEach(
				c =>
				{
					c.ProcessStatus(
						statuses[c.Number.Value - 1]);
				});
		}

		internal void ProcessACUStatus(JalrofenAcuStatus status)
		{
			reactChildStatus<IntellectACUPartition>(status.Partition);
			reactChildStatus<IntellectACUZone>(status.Zone);
			reactChildStatus<IntellectACUDoor>(status.Lock);
			reactChildStatus<IntellectACUReader>(status.Reader);
			// Readers 9..12 are then set to status 0, replacing whatever the reader array gave
			// them.
			FindAllChildren<IntellectACUReader>(
				t => t.Number >= 9 && t.Number <= 12,
				false).ForEach(c => c.ProcessStatus(0));
		}

		internal void ProcessACUAlarmEvent(
			int Qualifier, int Event, int Partition, int TargetID)
		{
			// Event codes 122, 135, 151, 154, 409 and 423 map to named actions. For most of them
			// qualifier 1 reports activation and 3 deactivation, and other qualifiers add no text.
			// Any other code is sent with its number as the action.
			var msg = new Msg(CoreType, CoreId, string.Empty);

			switch (Event)
			{
				case 122:
					msg.Action = "SILENT_ALARM";
					if (Qualifier == 1)
					{
						msg.SetParam("param0",
							$"Partition: {Partition}; Sensor activated");
					}
					else if (Qualifier == 3)
					{
						msg.SetParam("param0",
							$"Partition: {Partition}; Sensor deactivated");
					}
					break;
				case 135:
					msg.Action = "BURGLAR_ALARM";
					if (Qualifier == 1)
					{
						msg.SetParam("param0",
							$"Partition: {Partition}; Sensor activated");
					}
					else if (Qualifier == 3)
					{
						msg.SetParam("param0",
							$"Partition: {Partition}; Sensor deactivated");
					}
					break;
				case 151:
					msg.Action = "GAS_DETECTION";
					if (Qualifier == 1)
					{
						msg.SetParam("param0",
							$"Partition: {Partition}; Sensor activated");
					}
					else if (Qualifier == 3)
					{
						msg.SetParam("param0",
							$"Partition: {Partition}; Sensor deactivated");
					}
					break;
				case 154:
					msg.Action = "WATER_LEAKAGE";
					if (Qualifier == 1)
					{
						msg.SetParam("param0",
							$"Partition: {Partition}; Sensor activated");
					}
					else if (Qualifier == 3)
					{
						msg.SetParam("param0",
							$"Partition: {Partition}; Sensor deactivated");
					}
					break;
				case 409:
					msg.Action = "OPEN_BY_KEY";
					msg.SetParam("param0",
						$"Partition: {Partition}");
					break;
				case 423:
					msg.Action = "FORCED_ACCESS";
					if (Qualifier == 1)
					{
						msg.SetParam("param0",
							$"Partition: {Partition}; Door open");
					}
					else if (Qualifier == 3)
					{
						msg.SetParam("param0",
							$"Partition: {Partition}; Door close");
					}
					break;
				default:
					msg.Action = Event.ToString();
					break;
			}

			TreeBase.SendMessage(msg);
		}

		protected override List<JalrofenAccessGroup> generateAllAccessGroups()
		{
			return
				SprConverter.GenerateAllAccessGroup(
					FindAllChildren<IntellectACUDoor>(
						(d) => d.Number.HasValue, false));
		}

		protected override Dictionary<int, IntellectBase> getSuitableDoors()
		{
			return FindAllChildren<IntellectACUDoor>(
						(d) => d.Number.HasValue, false).ToDictionary(
							d => d.Number.Value, d => d as IntellectBase);
		}

		/// <summary>
		/// Returns Never and false when the unit has no numbered doors or the user is never-level,
		/// and Always and true for always-level users. Otherwise it picks the first level that
		/// grants one of this unit's doors with zone -1 or 1..9999 and returns its number as four
		/// digits, so level 12 gives "0012".
		/// </summary>
		internal override bool TryGetUserLevelCode(User user, out string code)
		{
			var doors = FindAllChildren<IntellectACUDoor>((d) =>
				d.Number.HasValue, false);
			if (doors.Count == 0 || user.IsNeverLevel)
			{
				code = JalrofenAccessGroup.Never.Code;
				return false;
			}

			if (user.IsAlwaysLevel)
			{
				code = JalrofenAccessGroup.Always.Code;
				return true;
			}

			var sprs = SprParser.Get().GetLevels(user, true);
			foreach (var spr in sprs)
			{
				if (spr.AccessPoints.Any(
					x =>
					{
						if (x.Type == "JALROFEN_ACU_DOOR")
						{
							if (x.TimeZone == -1 ||
								(x.TimeZone >= 1 && x.TimeZone <= 9999))
							{
								return doors.Any(
									d => d.CoreId == x.Id);
							}
						}

						return false;
					}))
				{
					code = spr.Number.ToString("D4");
					return true;
				}
			}

			code = JalrofenAccessGroup.Never.Code;
			return false;
		}
	}
}

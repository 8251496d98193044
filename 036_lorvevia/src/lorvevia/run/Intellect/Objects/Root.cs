/*
 * Acts as the root of an object tree that talks to a cabinet device: it connects, polls device
 * state, and runs synchronisation and user-transfer jobs. OnUpdateParams toggles the dynamic user
 * subscription and, when the address, port or password change, cancels the running connection and
 * starts connectionProcess. connectionProcess builds a fresh provider, retries CheckConnection
 * every 10 seconds, then polls places, keys and logs once a second and hands them to child Block
 * and Key objects. _provider and _cancellation are shared by all these paths: disconnect cancels
 * the token to end the poll loop and the retry wait. Incoming SYNC and SEND_USERS messages start
 * jobs on the current provider, and any other message goes to SprParser, whose change events
 * trigger per-user updates.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SharpUtils;
using lorvevia.run.Contracts.Transport;
using lorvevia.run.Protocol;
using System.ServiceModel;
using lorvevia.run.Protocol.Impl;
using Log = lorvevia.run.Protocol.Impl.Log;
using System.Collections.Generic;
using CSharpRunUtils;
using CSharpRunUtils.IntellectTree.Synchronization;
using lorvevia.run.Properties;
using lorvevia.run.Transport;


namespace lorvevia.run.Intellect.Objects
{
	internal class Root : SyncIntellectObject
	{
		/// <summary>
		/// Replaced on every connect attempt; the sync, static and dynamic user jobs all use
		/// whichever provider is current at the time.
		/// </summary>
		private IServiceDataProvider _provider;
		private readonly string _id;
		/// <summary>
		/// A new source is created per connectionProcess run; disconnect cancels only the latest
		/// one.
		/// </summary>
		private CancellationTokenSource _cancellation;

	    /// <summary>
	    /// Holds the most recently constructed Root.
	    /// </summary>
	    internal static Root Instance { get; private set; }

		internal Root(string id, CreateChildDelegate creator)
			: base(id, creator)
		{
			_id = id;
		    Instance = this;
		}

		protected override void onInit(ITV.Misc.Msg message)
		{
			base.onInit(message);
			SprParser.Get().ParseSPRConfig(message, "time_zones", "access_levels",
				"accounts", "departments", "holidays");
		}

		protected override void onMessage(ITV.Misc.Msg message)
		{
			base.onMessage(message);
			switch (message.Action)
			{
				case "SYNC":
					// The job is started but not awaited, so onMessage returns at once; the job
					// catches and reports its own errors.
					synchronize().ConfigureAwait(false).GetAwaiter();
					break;
				case "SEND_USERS":
					sprProcess().ConfigureAwait(false).GetAwaiter();
					break;
				default:
					SprParser.Get().OnDynamic(message, MessageSender);
					break;
			}
		}

		protected override async Task OnUpdateParams(ITV.Misc.Msg oldParams, ITV.Misc.Msg newParams)
		{
			await base.OnUpdateParams(oldParams, newParams);

			// Для обеспечения корректного подключения кабинета в Inspector
			if (oldParams == null) await Task.Delay(3000);

			// Проверка параметра "_internal_dynamic", отвечающего за динамическую привязку объекта
			bool internal_dynamic = newParams.GetParamAsBool("_internal_dynamic");
			// On the first parameter set the subscription follows the flag; after that it changes
			// only when the flag flips, so handlers are never added twice.
			if (oldParams == null || oldParams.GetParamAsBool("_internal_dynamic") != internal_dynamic)
			{
				if (internal_dynamic) subscribeSprDynamic();
				else unsubscribeSprDynamic();
			}

			// Прочтение новых параметров работы кабинета
			string ip = newParams.GetParam("_cabinet_ip");
			int port = newParams.GetParamAsInt32("_cabinet_port");
			string password = newParams.GetParam("_password");
			
			// Проверка старых параметров работы кабинета - перезапуск при их изменении
			if (oldParams != null && ip.Equals(oldParams.GetParam("_cabinet_ip")) && port.Equals(oldParams.GetParamAsInt32("_cabinet_port")) && password.Equals(oldParams.GetParam("_password")))
				return;

			// The previous connection loop is cancelled before a new one starts. This awaited call
			// then runs until the new loop ends, so OnUpdateParams does not complete while a
			// connection is active.
			disconnect();
			// время необходимое для прерывания подключения (прерывание подключения не моментально, а в радиусе секунд)
			await Task.Delay(1000);
			await connectionProcess(ip, port, password);
		}

		private void subscribeSprDynamic()
		{
			SprParser.Get().OnUserDynamic += onUserDynamic;
			SprParser.Get().OnLevelDynamic += onLevelDynamic;
			SprParser.Get().OnTimeZoneDynamic += onTimeZoneDynamic;
		}

		private void unsubscribeSprDynamic()
		{
			SprParser.Get().OnUserDynamic -= onUserDynamic;
			SprParser.Get().OnLevelDynamic -= onLevelDynamic;
			SprParser.Get().OnTimeZoneDynamic -= onTimeZoneDynamic;
		}

		public override void Release()
		{
			base.Release();
			// Detaches the dynamic handlers and cancels the connection loop.
			unsubscribeSprDynamic();
			disconnect();
		}

		private async void onTimeZoneDynamic(object sender, DynamicArgs<Timezone> e)
		{
			// Uses the old object's number when there is one, otherwise the new one's.
			int id = e.ObjOld != null ? e.ObjOld.Number : e.ObjNew.Number;
			// Collects the levels whose access points use this time zone. Every user with any of
			// those levels active is then resent, one at a time.
			var levels = await Task.FromResult(SprParser.Get().IntellectLevels.Where(l => l.Value.AccessPoints.Any(p => p.TimeZone == id)).Select(p => p.Key).ToList());

			var users = await Task.FromResult(SprParser.Get().IntellectUsers.Where(u => u.Value.ActiveLevelIds.Intersect(levels).Any()).ToList());
			foreach (var user in users)
				await sprDynamicProcess(user.Key, user.Value).ConfigureAwait(false);
		}

		private async void onLevelDynamic(object sender, DynamicArgs<Level> e)
		{
			int id = e.ObjOld != null ? e.ObjOld.Number : e.ObjNew.Number;
			// Resends every user who has the changed level active, one after another.
			var users = await Task.FromResult(SprParser.Get().IntellectUsers.Where(u => u.Value.ActiveLevelIds.Contains(id)).ToList());
			foreach (var user in users)
				await sprDynamicProcess(user.Key, user.Value).ConfigureAwait(false);
		}

		private async void onUserDynamic(object sender, DynamicArgs<User> e)
		{
			string id = e.ObjOld != null ? e.ObjOld.Id : e.ObjNew.Id;
			await sprDynamicProcess(id, e.ObjNew).ConfigureAwait(false);
		}

		private async Task connectionProcess(string ip, int port, string password)
		{
			string cabinet = String.Format("{0}:{1}", ip, port);

			_cancellation = new CancellationTokenSource();
			// A CommunicationException is logged and the loop reconnects with a new provider. Any
			// other exception, or a normal end of polling, leaves the loop. The finally block
			// sends DISCONNECTED after every pass, including before a retry.
			while (true)
			{
				try
				{
					if (await connect(cabinet, password, _cancellation.Token))
					{
						SendState("CONNECTED");
						await this.SendMessageAsync("CONNECTED", "");
						await process(_provider, _cancellation.Token);
					}
					// A failed connect (bad address, cancelled or abandoned wait) ends the loop too.
					break;
				}
				catch (CommunicationException e)
				{
					CSharpRunUtils.Logging.Error("[connectionProcess] {0}", e);
				}
				catch (Exception e)
				{
					CSharpRunUtils.Logging.Error("[connectionProcess] {0}", e);
					break;
				}
				finally
				{
					this.SendMessage("DISCONNECTED", "");
					SendState("DISCONNECTED");
				}
			}
		}

		private async Task<bool> connect(string cabinet, string password, CancellationToken token)
		{
			//Init provider
			_provider = new Transport.GARROLIAProvider(new Protocol.XmlSerializer(), new Crc32Calculator(), _id);
			_provider.Password = password;

			//Set receiver
			if (!_provider.SetAddress(cabinet))
			{
				string error = string.Format(Resources.CabinetErrorFormat, cabinet);
				await this.SendMessageAsync("CONNECTION_ERROR", error);
				return false;
			}

			token.ThrowIfCancellationRequested();

			// Подключение
			SendState("CONNECTING");
			await this.SendMessageAsync("CONNECTING", cabinet);
			// Retries every 10000 ms until the device answers or the token is cancelled.
			return await connectContinuously(10000, token);
		}

		private async Task<bool> connectContinuously(int repeatPeriod, CancellationToken token)
		{
			string error = null;
			while(!token.IsCancellationRequested)
			{
				try
				{
					if (await _provider.CheckConnection())
						return true;
				}
				catch (CommunicationException e)
				{
					// A repeated identical error message is sent only once per run of equal
					// errors, although each occurrence is still logged.
					if (error != e.Message) this.SendMessage("CONNECTION_ERROR", e.Message);
					error = e.Message;
					CSharpRunUtils.Logging.Error("[connectContinuously] with error {0}", e);
				}
				catch (TaskCanceledException)
				{
					return false;
				}
				catch (OperationCanceledException)
				{
					return false;
				}
				catch (Exception e)
				{
					CSharpRunUtils.Logging.Error("[connectContinuously] with error {0}", e);
					return false;
				}

				// A cancelled delay throws outside the try block; connectionProcess's general
				// catch logs it and ends the loop.
				await Task.Delay(repeatPeriod, token);
			}

			return false;
		}

		private void disconnect()
		{
			if (_cancellation != null) _cancellation.Cancel();
		}

		private async Task process(IServiceDataProvider provider, CancellationToken token)
		{
			try
			{
				while (!token.IsCancellationRequested)
				{
					token.ThrowIfCancellationRequested();

					// Получение и обработка состояния соединения
					var places = await provider.GetPlacesStatusAsync();
					// Groups the places by block number, and each Block child with a matching Id
					// receives its own group.
					var blocks = from place in places
								 group place by place.Block into block
								 select block;
					foreach (var block in blocks)
					{
						token.ThrowIfCancellationRequested();
						FindAllChildren<Block>(b => b.Id == block.Key, false).ForEach(b => b.SetState(block));
					}

					token.ThrowIfCancellationRequested();

					// Получение и обработка состояния ключей
					var keys = await provider.GetKeysStatusAsync();
					foreach (var key in keys)
					{
						token.ThrowIfCancellationRequested();
						FindAllChildren<Key>(c => c.Id == key.Id, false).ForEach(k => k.SetState(key));
					}

					token.ThrowIfCancellationRequested();

					// Получение и обработка событий
					foreach (Log l in await provider.GetLogListAsync()) await ProcessLog(l);

					await Task.Delay(1000, token);
				}
			}
			catch (CommunicationException)
			{
				// Rethrown so that connectionProcess reconnects.
				throw;
			}
			catch (TaskCanceledException)
			{ }
			catch(OperationCanceledException)
			{ }
			catch (InvalidCrcException e)
			{
				// A CRC mismatch is reported as a password error. The method then returns
				// normally, so connectionProcess stops instead of retrying.
				this.SendMessage("CONNECTION_ERROR", Resources.PasswordError);
				CSharpRunUtils.Logging.Error("[process] Main process exception {0}", e);
			}
			catch (Exception e)
			{
				this.SendMessage("CONNECTION_ERROR", Resources.UnexpectedError);
				CSharpRunUtils.Logging.Error("[process] Main process terminated unexpectedly {0}", e);
			}
		}

		private async Task synchronize()
		{
			try
			{
				Logging.Info("[synchronize] begin");
				await this.SendMessageAsync("SYNC_BEGIN", "");

				// The object tree and the device tree are compared, and the resulting messages are
				// sent to bring them into line.
				SyncObject intellectRoot = await Task.FromResult(GetSyncObject());
				SyncObject deviceRoot = await ConfigBuilder.BuildTreeAsync(_provider);

				List<ITV.Misc.Msg> msgList = Synchronizer.Synchronize(intellectRoot, deviceRoot);
				msgList.ForEach(TreeBase.SendMessage);

				Logging.Info("[synchronize] success");
				await this.SendMessageAsync("SYNC_END", "");
			}
			catch(Exception e)
			{
				Logging.Error("[synchronize] {0}", e);
				this.SendMessage("SYNC_ERROR", e.Message);
				Console.WriteLine(e);
			}
		}

		private async Task sprProcess()
		{
			try
			{
				await this.SendMessageAsync("USERS_STATIC_BEGIN", "");

				bool force = ItvParams.GetParamAsBool("_force_spr");
				IEnumerable<IAsyncCommand<bool>> commands = await SprBuilder.BuildCommandsAsync(_provider, force);

				bool error = false;
				foreach (IAsyncCommand<bool> command in commands)
					error |= !await command.ExecuteAsync();

				if (error)
				{
					await this.SendMessageAsync("USERS_STATIC_ERROR", "");
					Logging.Error("[sprProcess] with error!");
					return;
				}

				Logging.Info("[sprProcess] Success");
				await this.SendMessageAsync("USERS_STATIC_END", "");
			}
			catch (Exception e)
			{
				this.SendMessage("USERS_STATIC_ERROR", e.Message);
				Logging.Error("[sprProcess] {0}", e);
			}
		}

		private async Task sprDynamicProcess(string id, User user)
		{
			try
			{
				var param = new Dictionary<string, object> { { "person_id", id } };
				bool force = ItvParams.GetParamAsBool("_force_spr");
				var command = await SprBuilder.BuildCommandAsync(_provider, id, user, force);
				// A null command means there is nothing to send, so no message is emitted.
				if (command == null)
					return;

				if (!await command.ExecuteAsync())
				{
					await this.SendMessageAsync("USER_DYNAMIC_ERROR", param);
					Logging.Error("[sprDynamicProcess] with error {0}", id);
					return;
				}

				Logging.Info("[sprDynamicProcess] success {0}", id);
				await this.SendMessageAsync("USER_DYNAMIC_COMPLETE", param);
			}
			catch (Exception e)
			{
				this.SendMessage("USER_DYNAMIC_ERROR", e.Message);
				Logging.Error("[sprDynamicProcess] {0}", e);
			}
		}

		public override async Task ProcessLog(Log log)
		{
			// Entries for a non-zero block go to the matching Block children; block 0 is handled
			// by the base class.
			if (log.Block != 0)
				await Task.WhenAll(FindAllChildren<Block>(b => b.Id == log.Block, true).Select(b => b.ProcessLog(log)));
			else
				await base.ProcessLog(log);
		}
    }
}

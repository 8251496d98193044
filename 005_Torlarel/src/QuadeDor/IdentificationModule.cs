/*
 * Runs a TCP server that answers identification requests from access devices. Each accepted
 * connection gets a RemoteWorker, which collects incoming bytes until DeviceAnswer.TryParse
 * accepts them as a packet. It then decodes the card, PIN and fingerprint template, finds the
 * controller that owns the reader, looks up the user and checks access, and writes back a reply
 * packet with the same address and command. Work starts or restarts the listener, and Stop cancels
 * it; controllers must be registered with AddController before their readers can be matched. Only
 * one connection per remote IP address is kept.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DebugForm;
using SharpUtils;
using static SharpUtils.User;
using QuadeDor.dorranor_run;

namespace QuadeDor
{
	/// <summary>
	/// Carries the text passed to OnServerMessage, both for status notices and for error notices.
	/// </summary>
	internal class MessageArgs : EventArgs
	{
		internal string Message { get; }

		internal MessageArgs(string message)
		{
			Message = message;
		}
	}

	/// <summary>
	/// Immutable identification outcome; every value is set once through the constructor.
	/// </summary>
	internal class IdentificationResult
	{
		internal byte Status { get; private set; }
		internal uint Id { get; private set; }
		internal Card Card { get; private set; }
		internal uint Code { get; private set; }
		internal AccessMode Mode { get; private set; }
		internal string Name { get; private set; }

		internal IdentificationResult(byte status, uint id, Card card, uint code, AccessMode mode, string name)
		{
			Status = status;
			Id = id;
			Card = card;
			Code = code;
			Mode = mode;
			Name = name;
		}
	}

	/// <summary>
	/// Identification request fields decoded from a packet payload by TryParse or TryParseBS4,
	/// which are the only ways to create one.
	/// </summary>
	internal class IdentificationData
	{
		internal Card Card { get; private set; }
		internal uint PIN { get; private set; }
		internal byte TemplateQuality { get; private set; } //в приходящем шаблоне показатель качества завершения
		internal uint TemplateFormat { get; private set; } //формат приходящего шаблона
		internal byte[] TemplateData { get; private set; } //шаблон отпечатка

		/// <summary>
		/// Splits the 32-bit card number into decimal strings of its low and high 16 bits:
		/// 0x00050102 gives "258" and "5". The reply code rebuilds the number as Facility &lt;&lt;
		/// 16 | Code.
		/// </summary>
		private IdentificationData(uint digitCard)
		{
			Card = new Card((digitCard & 0xFFFF).ToString(), (digitCard >> 16).ToString());
		}

		/// <summary>
		/// Expected layout: bytes 0-3 card number, 4-7 PIN, 15 template quality, 16-19 template
		/// format, 20-23 template size, and from 24 the template itself, all read with
		/// BitConverter. The total length must be exactly 24 plus the size; for example, a 400-byte
		/// template needs 424 bytes, and anything shorter or longer is rejected.
		/// </summary>
		internal static bool TryParse(List<byte> source, out IdentificationData data)
		{
			data = null;
			if (source == null || source.Count < 24)
			{
				return false;
			}

			var templateSize = BitConverter.ToUInt32(source.Skip(20).Take(4).ToArray(), 0);
			if (templateSize + 24 != source.Count)
			{
				return false;
			}

			data = new IdentificationData(BitConverter.ToUInt32(source.Take(4).ToArray(), 0))
			{
				PIN = BitConverter.ToUInt32(source.Skip(4).Take(4).ToArray(), 0),
				TemplateQuality = source[15],
				TemplateFormat = BitConverter.ToUInt32(source.Skip(16).Take(4).ToArray(), 0),
				TemplateData = source.GetRange(24, (int) templateSize).ToArray()
			};

			return true;
		}

		/// <summary>
		/// Card-only variant: only the first 4 bytes are read and any further bytes are ignored.
		/// PIN is 0 and the template is empty, so the handler falls through to lookup by card.
		/// </summary>
		internal static bool TryParseBS4(List<byte> source, out IdentificationData data)
		{
			data = null;
			if (source == null || source.Count < 4)
			{
				return false;
			}

			data = new IdentificationData(BitConverter.ToUInt32(source.Take(4).ToArray(), 0))
			{
				PIN = 0,
				TemplateQuality = 0,
				TemplateFormat = 0,
				TemplateData = new byte[] { }
			};

			return true;
		}

	}

	internal class IdentificationServer
	{
		internal event EventHandler<MessageArgs> OnServerMessage;

		/// <summary>
		/// Each Work call chains its listener onto this task, so a new listener starts only after
		/// the previous one has ended and the port is free.
		/// </summary>
		private Task _listenerTask;
		private CancellationTokenSource _cts;

		/// <summary>
		/// Open connections and their workers; listen searches it by remote IP to replace an older
		/// connection.
		/// </summary>
		private readonly ConcurrentDictionary<TcpClient, RemoteWorker> _tcpClients;
		/// <summary>
		/// Used as a set of registered controllers; the stored value is always false.
		/// </summary>
		private readonly ConcurrentDictionary<Controller, bool> _controllers;

		internal IdentificationServer()
		{
			_tcpClients = new ConcurrentDictionary<TcpClient, RemoteWorker>();
			_controllers = new ConcurrentDictionary<Controller, bool>();
			_listenerTask = Task.FromResult(0);
		}

		/// <summary>
		/// Duplicates are detected with == and skipped, and TryAdd would also refuse an existing
		/// key.
		/// </summary>
		internal void AddController(Controller controller)
		{
			if (_controllers.FirstOrDefault(c => c.Key == controller).Key == null)
			{
				_controllers.TryAdd(controller, false);
			}
		}

		internal void RemoveController(Controller controller)
		{
			var existedController = _controllers.FirstOrDefault(c => c.Key == controller);
			if (existedController.Key != null)
			{
				bool tempBool;
				_controllers.TryRemove(existedController.Key, out tempBool);
			}
		}

		/// <summary>
		/// Cancelling the token stops the listener through its registration and ends the worker
		/// reads that share the token.
		/// </summary>
		internal void Stop()
		{
			_cts?.Cancel();
			_cts = null;
		}

		/// <summary>
		/// Cancels any previous run before creating a new token. LazyCancellation keeps the
		/// continuation from completing before the earlier listener task has finished, so the two
		/// never overlap. Unwrap returns the inner async loop's task.
		/// </summary>
		internal void Work(IPAddress ip, UInt16 port)
		{
			_cts?.Cancel();
			var cts = _cts = new CancellationTokenSource();
			_listenerTask = _listenerTask.ContinueWith(_ => listenerWorkAsync(ip, port, cts.Token), _cts.Token,
				TaskContinuationOptions.LazyCancellation, TaskScheduler.Current).Unwrap();
		}

		/// <summary>
		/// Retry loop: if start or listen fails, it waits 3 seconds and tries again. The same error
		/// text is reported only once until it changes or a start succeeds. The cancelled
		/// Task.Delay throws, which ends the loop.
		/// </summary>
		private async Task listenerWorkAsync(IPAddress ip, UInt16 port, CancellationToken token)
		{
			var lastError = (string) null;
			while (!token.IsCancellationRequested)
			{
				var listener = new TcpListener(ip, port);
				// Stopping the listener on cancellation interrupts a pending AcceptTcpClientAsync,
				// which listen then catches.
				var reg = token.Register(() => listener.Stop());
				try
				{
					try
					{
						listener.Start();
						lastError = null;
						OnServerMessage?.Invoke(this, new MessageArgs(dorranor_run.Properties.Resources.ServerIsRunning));
						await listen(listener, token);
					}
					catch (Exception e)
					{
						if (lastError != e.Message)
						{
							lastError = e.Message;
							OnServerMessage?.Invoke(this, new MessageArgs(string.Format(dorranor_run.Properties.Resources.ServerErrorFmt, lastError)));
						}
					}
					listener.Stop();
					await Task.Delay(TimeSpan.FromSeconds(3), token);
				}
				finally
				{
					reg.Dispose();
				}
			}
		}

		/// <summary>
		/// Accepts clients until cancelled. The worker's Work is async void and is not awaited, so
		/// accepting continues while each connection is served.
		/// </summary>
		private async Task listen(TcpListener listener, CancellationToken token)
		{
			try
			{
				while (!token.IsCancellationRequested)
				{
					var client = await listener.AcceptTcpClientAsync();
					
					// Matches on IP address only, not port: a reconnecting device replaces its old
					// connection, which is removed and closed.
					var existed = _tcpClients.FirstOrDefault(c => ((IPEndPoint)c.Key.Client.RemoteEndPoint).Address.Equals(((IPEndPoint)client.Client.RemoteEndPoint).Address));
					if (existed.Key != null)
					{
						RemoteWorker worker;
						if (_tcpClients.TryRemove(existed.Key, out worker))
						{
							existed.Key.GetStream().Close();
							existed.Key.Close();
						}
					}

					// The lookup returns the first registered controller whose FindReader gives a
					// non-zero result for the serial, or null when none does.
					var remoteWorker = new RemoteWorker(serial => _controllers.FirstOrDefault(c => c.Key.FindReader(serial) != 0).Key);
					_tcpClients.TryAdd(client, remoteWorker);
					remoteWorker.Work(client.GetStream(), token);
				}
			}
			catch (ObjectDisposedException) //если уничтожен listener - это нормальное завершение - ничего не делаем
			{
				Trace.WriteLine("IDENT: listener disposed exception");
			}
			catch (OperationCanceledException) //если просто отменена работа - это тоже нормальное завершение - ничего не делаем
			{
				Trace.WriteLine("IDENT: listener operation canceled exception");
			}
			catch (SocketException ex) //ошибки вылетают при получении личных данных и при закрытии RunMode
			{
				Trace.WriteLine("IDENT: listener socket exception");
				// After this message the method returns, and listenerWorkAsync stops the listener
				// and retries after its delay.
				OnServerMessage?.Invoke(this, new MessageArgs(string.Format(dorranor_run.Properties.Resources.ServerErrorFmt, ex.Message)));
			}
		}

		private class RemoteWorker
		{
			private Func<uint, Controller> _findDeviceFunc;

			internal RemoteWorker(Func<uint, Controller> findDeviceFunc)
			{
				_findDeviceFunc = findDeviceFunc;
			}

			/// <summary>
			/// Reads in chunks of up to 1460 bytes and accumulates them until a whole packet
			/// parses. The buffer is then cleared for the next packet. The loop ends when a read
			/// returns 0 (the peer closed), on cancellation, or on an exception, and exceptions are
			/// only traced.
			/// </summary>
			internal async void Work(NetworkStream stream, CancellationToken ct)
			{
				try
				{
					var packetBuffer = new List<byte>();
					var buffer = new byte[1460];
					while (!ct.IsCancellationRequested)
					{
						var read = await stream.ReadAsync(buffer, 0, buffer.Length, ct);
						if (read <= 0)
						{
							break;
						}

						packetBuffer.AddRange(buffer.Take(read));

						DeviceAnswer controllerRequest;
						if (DeviceAnswer.TryParse(packetBuffer, out controllerRequest))
						{
							// Not awaited: the next read proceeds while the reply is prepared and
							// written.
							onControllerRequest(controllerRequest, stream, ct);
							packetBuffer.Clear();
						}
					}
				}
				catch (SocketException) //такое бывает очень и очень часто
				{
					Trace.WriteLine("IDENT: worker socket exception");
				}
				catch (ObjectDisposedException)
				{
					Trace.WriteLine("IDENT: worker disposed exception");
				}
				catch (OperationCanceledException)
				{
					Trace.WriteLine("IDENT: worker operation canceled exception");
				}
				catch (Exception ex)
				{
					Trace.WriteLine("IDENT exception: " + ex.Message);
				}
			}

			/// <summary>
			/// Builds the reply for a reader with no known controller. It uses the same 65-byte
			/// layout as a normal reply: status, a zero user ID, the card number, 4 zero bytes, the
			/// mode, 50 zero bytes and a zero name length.
			/// </summary>
			private DeviceRequest getDefaultDenyAnswer(uint address, IdentificationData identificationData, DeviceCommands command)
			{
				var answerData = new List<byte> { (byte)AccessStatus.Denied }; //Результат идентификации
				answerData.AddRange(Enumerable.Repeat<byte>(0, 4)); //4 байта не указаны
				// With facility "5" and code "258" this gives 5 << 16 | 258 = 327938. Both strings
				// come from uint.ToString, so they parse.
				var cardDigit = uint.Parse(identificationData.Card.Facility) << 16 | uint.Parse(identificationData.Card.Code); //Считанные данные карты
				answerData.AddRange(BitConverter.GetBytes(cardDigit));
				answerData.AddRange(Enumerable.Repeat<byte>(0, 4)); //4 байта не указаны
				answerData.Add((byte)AccessMode.BlockAccessPoint); //Причина запрета
				answerData.AddRange(Enumerable.Repeat<byte>(0, 50)); //50 байт не указаны
				answerData.Add(0); //Длинна имени пользователя

				return new DeviceRequest(address, command, answerData);
			}

			/// <summary>
			/// SERVER_IDENT and BS4_IDENT_CARD parse their own payload formats and then jump to the
			/// shared BS4_IDENT_FINGER branch. A BS4_IDENT_FINGER packet arriving directly has no
			/// parsed data and gets no reply. Other commands are ignored, and a payload that fails
			/// to parse also gets no reply.
			/// </summary>
			private async void onControllerRequest(DeviceAnswer request, NetworkStream stream, CancellationToken ct)
			{
				//обработка известных команд
				IdentificationData identificationData = null;
				switch (request.Command)
				{
					case DeviceCommands.SERVER_IDENT:
					{
						//разбор пакета на наличие данных для идентификации
						if (!IdentificationData.TryParse(request.Data.ToList(), out identificationData))
						{
							return;
						}

						//если распарсилось - переходим к пункту обработки бс-4
						goto case DeviceCommands.BS4_IDENT_FINGER;
					}
					case DeviceCommands.BS4_IDENT_CARD:
					{
						//разбор пакета на наличие данных для идентификации
						if (!IdentificationData.TryParseBS4(request.Data.ToList(), out identificationData))
						{
							return;
						}

						//если распарсилось - переходим к пункту обработки бс-4
						goto case DeviceCommands.BS4_IDENT_FINGER;
					}
					case DeviceCommands.BS4_IDENT_FINGER:
					{
						if (identificationData == null)
						{
							return;
						}

						//ищем БС-4, которой пришла идентификация
						var controller = _findDeviceFunc.Invoke(request.Address);
						if (controller == null)
						{
							// The controller is looked up by the packet address, used as the
							// reader serial.
							var buffer = getDefaultDenyAnswer(request.Address, identificationData, request.Command).GetRawData().ToArray(); //контроллер запрашивает, значит в работе нет
							try { await stream.WriteAsync(buffer, 0, buffer.Length, ct); }
							catch { } //эксепшн сокета , если драйвер пишет с другой стороны в момент разрыва подключения
							return;
						}

						//пришедшая аутентификация - подходит ли к пользователю
						User existedUser = null;
						// Order of lookup: a non-zero PIN is used alone. An all-zero card is
						// identified by template only, so it finds no user without a template.
						// Otherwise the user is found by card, and when a template is present it
						// must also match that user.
						if (identificationData.PIN != 0)
						{
							existedUser = User.GetUserByPinCode(identificationData.PIN.ToString());
						}
						else if (identificationData.Card.Facility == "0" && identificationData.Card.Code == "0") //if zero-card we check by template only
						{
							if (identificationData.TemplateData.Length != 0)
							{
								TemplatesCacheHelper.Get().TryIdentify(identificationData.TemplateData, out existedUser);
							}
						}
						else
						{
							existedUser = User.GetUserByCard(identificationData.Card);
							if (existedUser != null && identificationData.TemplateData.Length != 0 && !TemplatesCacheHelper.Get().TryIdentify(identificationData.TemplateData, existedUser))
							{
								existedUser = null;
							}
						}

						//проверка - может ли пользователь пройти по данной карте в данную точку доступа в данный момент
						var mode = AccessMode.BlockStudio;
						var status = AccessStatus.Denied;
						var data = new List<byte>();
						if (existedUser != null)
						{
							var checkResult = existedUser.CheckAccessState(controller.CoreId, controller.CoreType, true, true, controller.ItvParams.GetParam("region_in"));
							
							// Maps the access check to a status and mode pair; any state not
							// listed here becomes Denied with BlockHoliday.
							switch (checkResult)
							{
								case AccessState.AccessAllowed:
									status = AccessStatus.Granted;
									mode = AccessMode.Granted;
									break;
								case AccessState.Antipassback:
									status = AccessStatus.APB;
									mode = AccessMode.BlockAntiPassBack;
									break;
								case AccessState.WrongTimezone:
								case AccessState.NeverLevel:
								case AccessState.WrongLevel:
								case AccessState.NotActive:
									status = AccessStatus.Denied;
									mode = AccessMode.BlockSchedule;
									break;
								case AccessState.UserBlocked:
								case AccessState.DateHasNotCome:
								case AccessState.CardExpired:   
								case AccessState.WrongAccessPoint:
									status = AccessStatus.Denied;
									mode = AccessMode.BlockStudio;
									break;
								default:
									status = AccessStatus.Denied;
									mode = AccessMode.BlockHoliday; //не проходил, потому что праздник, отпуск, заболел (по-любому временная причина)
									break;
							}

							data.Add((byte)status);
							uint digitUserId;
							//ID пользователя
							if (uint.TryParse(existedUser.Id, out digitUserId))
							{
								data.AddRange(BitConverter.GetBytes(digitUserId));
							}
							else
							{
								data.AddRange(Enumerable.Repeat<byte>(0, 4));
							}
						}
						else
						{
							data.Add((byte)status);
							data.AddRange(Enumerable.Repeat<byte>(0, 4)); //ID пользователя не известен
						}

						//две группы по 4 байта (ID пользователя и карта раз независимо от результата)
						var cardDigit = uint.Parse(identificationData.Card.Facility) << 16 | uint.Parse(identificationData.Card.Code);
						data.AddRange(BitConverter.GetBytes(cardDigit));
						data.AddRange(Enumerable.Repeat<byte>(0, 4));

						//одна группа по 1 байту (режим работы)
						data.Add((byte) mode);

						//одна группа по 50 байт (функции доступа)
						data.AddRange(Enumerable.Repeat<byte>(0, 50));

						if (existedUser != null)
						{
							// The length byte is the character count of the name, followed by the
							// bytes from ProtocolUtils.GetTorlarelStringBytes.
							data.Add((byte) existedUser.Name.Length); //длина строки имени пользователя
							data.AddRange(ProtocolUtils.GetTorlarelStringBytes(existedUser.Name));
						}
						else
						{
							data.Add(0); //это String пользователя
						}

						//отсылаем результат
						var answerBuffer = new DeviceRequest(request.Address, request.Command, data).GetRawData().ToArray();
						try
						{
							await stream.WriteAsync(answerBuffer, 0, answerBuffer.Length, ct);
						}
						catch { } //эксепшн сокета , если драйвер пишет с другой стороны в момент разрыва подключения
						finally
						{
							//костыль, чтобы дикая очередь не накапливалась
							GC.Collect();
						}
						break;
					}
				}
			}
		}
	}
}

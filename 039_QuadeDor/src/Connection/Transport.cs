/*
 * Keeps one TCP link to a device alive, reconnecting after failures, and exchanges packets over
 * it. Restart chains a run loop after the previous one; the loop connects, wraps the stream in a
 * Connection, and races a reader against an idle watchdog until either fails or Stop cancels.
 * Requests register a waiter under a fresh transaction id before writing. The reader queues parsed
 * packets, and a bounded set of workers either completes the matching waiter or raises the data
 * event.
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
using QuadeDor.norrinix_run.Properties;
using SharpUtils.Diagnostic;
namespace QuadeDor.Connection
{
	internal class Transport
	{
		#region EVENTS

		internal event EventHandler<PacketReceivedArgs> OnDataRecieved;
		internal event EventHandler<TransportStateArgs> OnChangeConnectState;

		#endregion

		#region PROPERTY

		internal TransportState State { get; private set; }

		#endregion

		#region FIELD

		private CancellationTokenSource _runCts;
		private Task _runTask;

		/// <summary>
		/// Pending requests by transaction id. Entries are added before the write and removed when
		/// the request ends, so a reply that arrives later is treated as unsolicited.
		/// </summary>
		private readonly ConcurrentDictionary<int, TaskCompletionSource<SphinxPacket>> _requests;
		private readonly ConcurrentQueue<SphinxPacket> _incomingQueue;
		private int _parallelCount;
		private Connection _activeConnection;
		private DateTime _lastActivityTime;
		private int _nextTransaction;

		private static readonly int PROCESSOR_COUNT = Environment.ProcessorCount;

		#endregion

		internal Transport()
		{
			// The source starts cancelled and the run task starts completed, so the first Restart
			// passes its check and starts the loop at once.
			this._runCts = new CancellationTokenSource();
			this._runCts.Cancel();

			this._runTask = Task.FromResult(true);

			this._requests = new ConcurrentDictionary<int, TaskCompletionSource<SphinxPacket>>();
			this._incomingQueue = new ConcurrentQueue<SphinxPacket>();
		}

		/// <summary>
		/// Sends without a transaction id and without waiting for a reply; a missing or dead
		/// connection and any write error are only traced.
		/// </summary>
		internal async Task SendAsync(ISerializable<IEnumerable<byte>> data)
		{
			try
			{
				var c = _activeConnection;
				if (c == null || !_activeConnection.IsAlive)
				{
					Trace.TraceWarning("sphinxdbg: SendData: No Connection");
					return;
				}

				var packet = new SphinxPacket(data);
				Trace.TraceInformation("sphinxdbg: {0}", ">>>" + packet.ToString());

				await c.WriteAsync(new SphinxPacket(data).Serialize().ToArray());
			}
			catch(Exception e)
			{
				Trace.TraceError("sphinxdbg: SendData: {0}", e.Message);
			}
		}

		// Request-response
		internal async Task<SphinxPacket> RequestAsync(ISphinxRequestData data)
		{
			var connection = this._activeConnection;
			if (connection == null || !connection.IsAlive)
			{
				await Task.Yield();
				throw new Exception("No connection");
			}

			var transId = getNextTransactionId();
			var request = new TaskCompletionSource<SphinxPacket>();
			var packet = new SphinxPacket(data, transId);

			try
			{
				// If an id is still pending after wrap-around, its old waiter is cancelled and
				// replaced.
				_requests.AddOrUpdate(
					transId,
					request,
					(_, old) =>
					{
						old.TrySetCanceled();
						return request;
					});

				Trace.TraceInformation("sphinxdbg: {0}", ">>>" + packet.ToString());

				await connection.WriteAsync(packet.Serialize().ToArray());

				// The reply reaches the waiter through a worker, or the connection ends first: a
				// faulted connection rethrows below and the catch hands that error to the waiter,
				// while a normal end cancels it.
				var firstDone = await Task.WhenAny(connection.Task, request.Task);

				await firstDone;
				if (firstDone == connection.Task)
				{
					request.TrySetCanceled();
				}
			}
			catch(Exception e)
			{
				request.TrySetException(e);
			}
			finally
			{
				TaskCompletionSource<SphinxPacket> _;
				_requests.TryRemove(transId, out _);
			}

			// Yields the reply packet, or throws the error or cancellation set above.
			return await request.Task;
		}

		internal async Task<SphinxPacket[]> RequestManyAsync(IEnumerable<ISphinxRequestData> data)
		{
			await Task.Yield();

			var connection = this._activeConnection;
			if (connection == null || !connection.IsAlive)
			{
				throw new Exception("No connection");
			}

			List<int> transactions = new List<int>();
			List<byte> bytes = new List<byte>();
			var requests = new List<TaskCompletionSource<SphinxPacket>>();
			var resultTask = Task.FromResult(new SphinxPacket[0]);
			try
			{
				int transId;
				// Every waiter is registered before the single combined write, so no fast reply
				// finds its id missing.
				foreach (var item in data)
				{
					transId = getNextTransactionId();
					var request = new TaskCompletionSource<SphinxPacket>();
					transactions.Add(transId);
					requests.Add(request);
					bytes.AddRange(new SphinxPacket(item, transId).Serialize());
					_requests.AddOrUpdate(
					transId,
					request,
					(b, old) =>
					{
						old.TrySetCanceled();
						return request;
					});
				}
				// Results come back in the order of the input items.
				resultTask = Task.WhenAll(requests.Select(r => r.Task));

				await connection.WriteAsync(bytes.ToArray());

				var firstDone = await Task.WhenAny(connection.Task, resultTask);

				await firstDone;
				if (firstDone == connection.Task)
				{
					requests.ForEach(r => r.TrySetCanceled());
				}
			}
			catch(Exception ex)
			{
				requests.ForEach(r => r.TrySetException(ex));
			}
			finally
			{
				TaskCompletionSource<SphinxPacket> _;
				transactions.ForEach(t => _requests.TryRemove(t, out _));
			}

			return await resultTask;
		}

		internal void Restart(string ipString, int port)
		{
            // While a run is active this does nothing, so Stop must come first; the new loop
            // starts only after the old run task finishes.
            if (_runCts.IsCancellationRequested)
            {
                this.Stop();
                this._runCts = new CancellationTokenSource();
                this._runTask = _runTask.ContinueWith(t => runAsync(ipString, port, _runCts.Token)).Unwrap();
            }
        }

		internal void Stop()
		{
			this._runCts.Cancel();
		}

		private async Task runAsync(string ipString, int port, CancellationToken token)
		{
			IPAddress adr;
			if (!IPAddress.TryParse(ipString, out adr))
			{
				onChangeConnectState(TransportState.Disconnected, Resources.ErrorInvalidIP);
				return;
			}

			if (port < 0 || port > 65535)
			{
				onChangeConnectState(TransportState.Disconnected, Resources.ErrorInvalidPort);
				return;
			}

			var remoteEndPoint = new IPEndPoint(adr, port);
			System.Exception lastError = null;
			var cancel = new TaskCompletionSource<bool>();
			// Cancelling the token cancels this task, which ends whichever WhenAny below is
			// pending; awaiting it then throws into the catch.
			token.Register(cancel.SetCanceled);

			while (!token.IsCancellationRequested)
			{
				try
				{
					// After a failed attempt, the loop waits one second before reconnecting.
					if (lastError != null)
					{
						await Task.Delay(1000, token);
					}


					using (var client = new TcpClient())
					{
						var connectTask = await Task.WhenAny(cancel.Task, client.ConnectAsync(remoteEndPoint.Address, remoteEndPoint.Port));
						await connectTask;

						using (_activeConnection = new Connection(client.GetStream()))
						{
							onChangeConnectState(TransportState.Connected, remoteEndPoint.ToString());
							lastError = null;

							// Ends as soon as Stop is called, the reader fails, or the watchdog's
							// ping fails; leaving the using closes the connection, which ends any
							// pending requests.
							var workTask = await Task.WhenAny(cancel.Task, workAsync(_activeConnection, token), watchConnectionAsync(token));
							await workTask;
						}

						onChangeConnectState(TransportState.Disconnected, remoteEndPoint.ToString());
					}
				}
				catch (Exception error)
				{
					Trace.TraceError("sphinxdbg: Run: {0}", error.Message);
					if (token.IsCancellationRequested && State == TransportState.Connected)
					{
						onChangeConnectState(TransportState.Disconnected, remoteEndPoint.ToString());
					}
					else if (!token.IsCancellationRequested)
					{
						// A failure with the same message as the last one is not reported again;
						// lastError is cleared on each successful connect.
						if (lastError == null || lastError.Message != error.Message)
						{
							lastError = error;
							onChangeConnectState(TransportState.Error, error.Message);
						}
					}
				}
			}
		}

		private async Task workAsync(Connection connection, CancellationToken token)
		{
			var data = new List<byte>();
			var buffer = new byte[65535];

			while (!token.IsCancellationRequested)
			{
				try
				{
					// A read error or end of stream is rethrown and ends this connection in the
					// run loop.
					var rb = await connection.ReadAsync(buffer);
					_lastActivityTime = DateTime.Now;
					data.AddRange(buffer.Take(rb));
					// New bytes are appended to data, and each packet Parse returns is queued for
					// the workers.
					SphinxPacket.Parse(data).ForEach(p => { processIncomingPacket(p,token);});
				}
				catch(Exception e)
				{
					Trace.TraceError("sphinxdbg: transport work: {0}", e.Message);
					throw;
				}
			}
		}

		private async Task watchConnectionAsync(CancellationToken token)
		{
			while (!token.IsCancellationRequested)
			{
				// Every six seconds, a link idle for over twelve seconds gets a ping; its reply
				// refreshes the activity time, and a failed ping ends the connection.
				await Task.Delay(TimeSpan.FromSeconds(6), token);
				if (DateTime.Now - _lastActivityTime > TimeSpan.FromSeconds(12))
				{
					try
					{
						var ping = await RequestAsync(new PktPing());
					}
					catch(Exception e)
					{
						Trace.TraceError("sphinxdbg: PING FAILED - {0}", e.Message);
						throw;
					}
				}
			}
		}

		private void onChangeConnectState(TransportState state, string description)
		{
			Trace.TraceInformation("sphinxdbg: onChangeConnectState: {0}", state);
			this.State = state;
			OnChangeConnectState?.Invoke(this, new TransportStateArgs(state, description));
		}

		private void processIncomingPacket(SphinxPacket packet, CancellationToken token)
		{
			this._incomingQueue.Enqueue(packet);
			startWorker(token);
		}

		private void startWorker(CancellationToken token)
		{
			// At most PROCESSOR_COUNT-1 workers (one on a single processor) drain the shared queue;
			// when that many run, the packet is left for a running worker.
			if(Interlocked.Increment(ref _parallelCount)< Math.Max(PROCESSOR_COUNT, 2))
			{
				Task.Run(() =>
				{
					SphinxPacket rcdPacket;
					while(!token.IsCancellationRequested && _incomingQueue.TryDequeue(out rcdPacket))
					{
						TaskCompletionSource<SphinxPacket> response;
						// A reply to a pending request completes that request; any other packet
						// goes to the data event, and is dropped when nobody subscribes.
						if (_requests.TryGetValue(rcdPacket.TransactionId, out response))
						{
							response.TrySetResult(rcdPacket);
						}
						else if (OnDataRecieved != null)
						{
							// Handler errors are traced and swallowed, so the worker keeps
							// draining the queue.
							try
							{
								OnDataRecieved(this, new PacketReceivedArgs(rcdPacket));
							}
							catch (Exception e)
							{
								Trace.TraceError("sphinxdbg: processData error: {0}", e.Message);
							}
						}
					}

				}).ContinueWith(t=>
				{
					Interlocked.Decrement(ref _parallelCount);
					// A packet queued while this worker was leaving found no free worker: one is started for it.
					if(!token.IsCancellationRequested && !_incomingQueue.IsEmpty)
						startWorker(token);
				});
			}
			else
			{
				Interlocked.Decrement(ref _parallelCount);
			}
		}

		private int getNextTransactionId()
		{
			// Lock-free increment: ids run from 1 to int.MaxValue and then wrap to 1, so 0 is
			// never handed out; the first call returns 1.
			var current = _nextTransaction;
			var next = current < int.MaxValue ? current + 1 : 1;
			while(Interlocked.CompareExchange(ref _nextTransaction, next, current) != current)
			{
				current = _nextTransaction;
				next = current < int.MaxValue ? current + 1 : 1;
			}

			return next;
		}
	}
}

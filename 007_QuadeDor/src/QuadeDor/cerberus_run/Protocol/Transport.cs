/*
 * Runs the serial polling loop for one station and reports link changes and incoming status and
 * mode units through events. Start creates the port connection and a worker thread. The thread
 * connects, sends ReportAllEvents until a supervision ACK arrives, then keeps sending an Ack with
 * the serial numbers of the units it last received. All exchanges, from the thread or from
 * SendCommand, go through send under one lock. Their results drive the shared link state, which
 * raises Connected and Disconnected only on transitions.
 */
using CSharpRunUtils;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace QuadeDor.cerberus_run.Protocol
{
	/// <summary>
	/// Carries one received status or mode unit to EventRecieved subscribers.
	/// </summary>
	internal class EventRecievedEventArgs : EventArgs
	{
		internal ApplicationUnit ApplicationUnit { get; private set; }

		public EventRecievedEventArgs(ApplicationUnit applicationUnit) { this.ApplicationUnit = applicationUnit; }
	}

	internal class Transport
	{
		#region Init

		private object _lockConnection;
		private Base.Connections.IConnection<Packet, Packet> _connection;

		private Thread _thread;
		private object _lockThread;

		private enum LinkState { Unknown, Yes, No }
		/// <summary>
		/// Starts as Unknown so that the first exchange, successful or failed, raises Connected or
		/// Disconnected.
		/// </summary>
		private LinkState _linkState;

		private volatile bool _isRun;

        /// <summary>
        /// Идентификатор станции
        /// </summary>
		public byte StationID { get; set; }

		public event EventHandler<EventArgs> Connected;
		public event EventHandler<EventArgs> Disconnected;
		public event EventHandler<EventRecievedEventArgs> EventRecieved;

		public Transport()
		{
			_lockConnection = new object();
			_connection = null;

			_lockThread = new object();
			_linkState = LinkState.Unknown;
			_isRun = false;

			// Station id used in the ReportAllEvents request unless a caller sets another.
			StationID = 1;
		}

		#endregion

		#region Control

		public void Start(int port, int timeout)
		{
			lock (_lockThread)
			{
				// A running thread is stopped and joined before a new connection and thread take
				// its place.
				if (_isRun) { _isRun = false; _thread.Join(); } // Для дальнейшей реализации возможной смены по ходу выполнения COM порта.

                try // Сейчас недопустимы неожиданные завершения в работе протокола.
                {
                    // Serial settings are fixed at 115200 baud, no parity, 8 data bits and one
                    // stop bit; the port name is "COM" plus the number, e.g. 3 gives COM3.
                    _connection = new Base.Connections.ComPort<Packet, Packet>(new PacketConverter(), "COM" + port.ToString(), 115200, Parity.None, 8, StopBits.One, timeout);
                }
                catch (Exception ex) { Logging.Error(ex); }

				// The thread starts even when creating the connection threw; run returns at once
				// if _connection is null.
				_thread = new Thread(run);
				_isRun = true;
				_thread.Start();
			}
		}

		/// <summary>
		/// Only clears the run flag and waits; the thread itself disconnects and resets the link
		/// state on its way out.
		/// </summary>
		public void Stop()
		{
			lock (_lockThread)
			{
                if (!_isRun) { return; }

				_isRun = false;
				_thread.Join();
			}
		}

		#endregion

		#region Commands

		/// <summary>
		/// Command replies also update the link state: any reply counts as connected, and null
		/// counts as disconnected.
		/// </summary>
		public Packet SendCommand(Packet packet)
		{
			var p = send(packet);

			if (p != null) { onConnected(); } else { onDisconnected(); }

			return p;
		}

		private Packet send(Packet packet)
		{
			lock (_lockConnection)
			{
                // No exchange is tried while the port is closed; the caller then sees null, which
                // is treated as a lost link.
                if (_connection == null || !_connection.IsConnect) { return null; }

				// Two attempts in all: a reply timeout retries once, and any other error gives up
				// at once.
				var count = 2;

				while (count > 0)
				{
					try
					{
						Logging.Debug("SerialPort << {0}", packet);

						var p = _connection.Send(packet);

						Logging.Debug("SerialPort >> {0}", p);

						return p;
					}
					catch (Base.Connections.WaitTimeException e)
					{
						Logging.Error(string.Format("Try: {0}. {1}", count, e));

						--count;
					}
					catch (Exception e)
					{
						Logging.Error(e);

						return null;
					}
				}

				return null;
			}
		}

		#endregion

		#region Thread

		private void run(object data)
		{
			if (_connection == null) { return; }

			// Serial numbers of the units in the last response, acknowledged in the next poll.
			var serials = new List<ushort>();


			while (_isRun)
			{
				// A failed connect waits one second before the next attempt so the loop does not
				// spin.
				if (!_connection.IsConnect)
				{
					try
					{
						_connection.Connect();
					}
					catch (Exception e)
					{
						Logging.Error(e);

						onDisconnected();

						Thread.Sleep(1000);
					}
				}
				else if (_linkState != LinkState.Yes)
				{
					// Until the link is confirmed, the station is asked to report all events; only
					// a supervision ACK marks the link up.
					var packet = send(Packet.Command(ApplicationUnit.Commands.ReportAllEvents, 0x01, StationID, 0, 0, 0));

					if (packet != null && packet.FrameType == Packet.FrameTypes.Supervision && packet.SupervisionFrameType == Packet.SupervisionFrameTypes.ACK)
					{
						onConnectedEx(serials, packet);
					}
					else
					{
						onDisconnected();
					}
				}
				else
				{
					// Normal poll: acknowledge the last units and read the reply. An ACK or an
					// information frame keeps the link up, and status and mode units from an
					// information frame are raised as events. Anything else marks the link down,
					// so the next pass sends ReportAllEvents again.
					var packet = send(Packet.Ack(serials));

					if (packet != null)
					{
						if (packet.FrameType == Packet.FrameTypes.Supervision && packet.SupervisionFrameType == Packet.SupervisionFrameTypes.ACK)
						{
							onConnectedEx(serials, packet);
						}
						else if (packet.FrameType == Packet.FrameTypes.Information)
						{
							onConnectedEx(serials, packet);

							foreach (var au in packet.ApplicationUnits)
							{
								if (au.SubFrameType == ApplicationUnit.SubFrameTypes.Status || au.SubFrameType == ApplicationUnit.SubFrameTypes.Mode)
								{
									onEventRecieved(au);
								}
							}
						}
						else
						{
							onDisconnected();
						}
					}
					else
					{
						onDisconnected();
					}
				}
			}

			// Runs once the run flag is cleared; resetting to Unknown lets the next Start raise a
			// fresh Connected or Disconnected.
			_connection.Disconnect();
			_linkState = LinkState.Unknown;
		}

		#endregion

		#region OnEvent

		/// <summary>
		/// Replaces the pending serials with those of the new response, so each unit is
		/// acknowledged in the poll right after it arrives.
		/// </summary>
		private void onConnectedEx(List<ushort> serials, Packet packet)
		{
			onConnected();

			serials.Clear();
			packet.ApplicationUnits.ForEach(x => { serials.Add(x.SerialNumber); });
		}

		private void onConnected()
		{
			if (_linkState == LinkState.Yes) { return; }

			_linkState = LinkState.Yes;
			var e = Connected; if (e != null) { e(this, new EventArgs()); }
		}

		private void onDisconnected()
		{
			if (_linkState == LinkState.No) { return; }

			_linkState = LinkState.No;
			var e = Disconnected; if (e != null) { e(this, new EventArgs()); }
		}

		private void onEventRecieved(ApplicationUnit applicationUnit)
		{
			var e = EventRecieved; if (e != null) { e(this, new EventRecievedEventArgs(applicationUnit)); }
		}

		#endregion
	}
}

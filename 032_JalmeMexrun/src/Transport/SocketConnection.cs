/*
 * Runs a line-based text protocol over one TCP connection. Connect opens it, and Authorization
 * sends a login line and reads the reply directly. SocketListener then loops over Receiving,
 * passing each line without "Response:" to OnEventMessage and storing the others in
 * _commandResponse. SendRequest clears that field, sends, waits a fixed delay and returns whatever
 * the listener stored by then. Authorization and SocketListener both read from the same socket, so
 * Authorization belongs before the listener starts.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JalmeMex.run.Utils;

namespace JalmeMex.run.Transport
{
	internal class SocketConnection
	{
		#region Fields
		/// <summary>
		/// Latest "Response:" line, written by SocketListener and read by SendRequest; null means
		/// none arrived yet.
		/// </summary>
		private string _commandResponse;
		#endregion

		#region  Properties

		internal IPEndPoint EndPoint { get; private set; }

		internal Socket Socket { get; private set; }

		/// <summary>
		/// Throws until Connect has created Socket, so every method here needs Connect first.
		/// </summary>
		internal bool IsConnected => Socket.Connected;
		#endregion

		#region Events

		public event Action<string> OnEventMessage;

		public event Action OnDisconnect;
		#endregion

		internal void Connect(string address, string port)
		{
			if (Socket != null && IsConnected)
			{
				Disconnect();
			}

			var ip = IPAddress.Parse(address);

			ushort endPointPort;
			// An unparsable port leaves endPointPort at 0.
			ushort.TryParse(port, out endPointPort);

			EndPoint = new IPEndPoint(ip, endPointPort);
			Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			try
			{
				Socket.Connect(EndPoint);
			}
			catch (Exception ex)
			{
				// A failed connect is only logged, so callers see it through IsConnected being
				// false.
				Logging.Error($"Socket connection Error. {ex.Message}");
			}
		}

		internal void Disconnect()
		{
			Send(@"logout();" + "\n", "Socket connection Disconnect");
			Socket.Shutdown(SocketShutdown.Both);
			Socket.Close();
		}

		internal void Send(string command, string sender)
		{
			if (!IsConnected)
			{
				Logging.Error("Sending data error. Socket disconnected.");
				return;
			}

			var data = Encoding.UTF8.GetBytes(command);
			Socket.Send(data);
			Logging.Info($"Send: {command} / Sender: {sender}");
		}

		internal async Task<string> SendRequest(string command, string sender, int millisecondsTimeout = 50)
		{
			if (!IsConnected)
			{
				return string.Empty;
			}

			_commandResponse = null;

			var data = Encoding.UTF8.GetBytes(command);
			Socket.Send(data);
			Logging.Info($"Send: {command} / Sender: {sender}");

			// No reply signal exists: a response arriving after this delay (50 ms by default) is
			// missed and an empty string is returned.
			await Task.Delay(millisecondsTimeout);

			return _commandResponse ?? string.Empty;
		}

		internal async Task SocketListener(CancellationToken token)
		{
			await Task.Yield();
			while (!token.IsCancellationRequested)
			{
				string commandResult = Receiving();
				// An empty read means the peer closed, the socket was not connected, or Receive
				// threw, and each of these ends the loop.
				if (string.IsNullOrEmpty(commandResult))
				{
					var handler = OnDisconnect;
					if (handler != null)
					{
						handler();
					}
					break;
				}
				// One read may hold several lines; each is an event or a response of its own.
				foreach (var line in commandResult.Split('\n').Where(l => l.Length > 0).Select(l => l + "\n"))
				{
					if (!line.Contains("Response:"))
					{
						var handler = OnEventMessage;
						if (handler != null)
						{
							handler(line);
						}
					}
					else
					{
						_commandResponse = line;
					}
				}
				Send(commandResult, "Process event via socket");
			}
		}

		internal string Receiving()
		{
			if (!IsConnected)
			{
				Logging.Error("Receiving data error. Socket disconnected.");
				return string.Empty;
			}

			var data = new byte[256];
			var builder = new StringBuilder();
			var decoder = Encoding.UTF8.GetDecoder();

			try
			{
				// Reads 256-byte chunks until no bytes are waiting. The shared decoder carries a
				// UTF-8 character split across two chunks into the next call.
				do
				{
					var bytes = Socket.Receive(data);
					var chars = new char[decoder.GetCharCount(data, 0, bytes)];
					var count = decoder.GetChars(data, 0, bytes, chars, 0);
					builder.Append(chars, 0, count);
				}
				while (Socket.Available > 0);
			}
			catch (Exception ex)
			{
				Logging.Error($"Receiving error. {ex.Message}");
			}

			return builder.ToString();
		}

		internal bool Authorization(string login, string pass)
		{
			var command = $@"login({login}, {pass});" + "\n";
			if (IsConnected)
			{
				Socket.Send(Encoding.UTF8.GetBytes(command));
				Logging.Info($"Send: login({login}, ***); / Sender: Authorization");
			}
			else
			{
				Logging.Error("Sending data error. Socket disconnected.");
			}
			var res = Receiving();
			// Success is any reply text containing "true".
			return res.Contains("true");
		}
	}
}

/*
 * Wraps a read/write stream and records in one task how the link ended: faulted by the first read
 * or write error or by end of stream, true on dispose, or false if the stream could not both read
 * and write.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace QuadeDor.Connection
{
	internal class Connection : IDisposable
	{
		private readonly Stream _stream;
		private readonly TaskCompletionSource<bool> _alive;


		internal bool IsAlive { get { return !_alive.Task.IsCompleted; } }

        internal Task Task
		{
			get { return _alive.Task; }
		}

		internal Connection(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			this._stream = stream;
			this._alive = new TaskCompletionSource<bool>();

			// An unusable stream is closed at once, and the connection starts dead.
			if(!_stream.CanRead || !_stream.CanWrite)
			{
				_stream.Dispose();
				_alive.SetResult(false);
			}
		}

		internal async Task WriteAsync(byte[] buffer)
		{
			try
			{
				await _stream.WriteAsync(buffer,0,buffer.Length);
			}
			catch(Exception e)
			{
				// Only the first outcome is kept, and the caller still gets the error.
				_alive.TrySetException(e);
				throw;
			}
		}

		internal async Task<int> ReadAsync(byte[] buffer)
		{
			try
			{
				var bytesRead = await _stream.ReadAsync(buffer, 0, buffer.Length);
				// Zero bytes read means the peer closed the stream.
				if(bytesRead == 0)
				{
					throw new EndOfStreamException();
				}
				return bytesRead;
			}
			catch(Exception e)
			{
				_alive.TrySetException(e);
				throw;
			}
		}

		public void Dispose(bool disposing)
		{
			// Dispose always closes the stream; only a connection still live completes with true.
			if (disposing)
			{
				_stream.Dispose();
				_alive.TrySetResult(true);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

}

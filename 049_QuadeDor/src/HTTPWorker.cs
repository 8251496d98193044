/*
 * Talks to one HTTP server at a host and port. GET calls fetch hardware, departments, cards,
 * access levels and the API version, and the JSON replies are deserialized into the J* types. PUT
 * calls send persons, cards, departments and state changes as JSON in code page 1251. The
 * constructor resolves the host and starts a one-shot reconnect timer; each tick asks for the API
 * version, and link reports online or lost to the core only when that status changes, starting or
 * stopping a background thread. That thread keeps a long GET on /online/ open, checks a separate
 * TCP socket to the same host while a read is pending, and raises OnEventReceived for each JSON
 * message it reads. A dead socket, an empty read or an exception stops the thread and restarts the
 * timer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuadeDor.JsonObjects;
using QuadeDor.xabc_run.Properties;
using SharpUtils;

namespace QuadeDor
{
	internal class HTTPWorker
	{
		/// <summary>
		/// With a blank ip, or a name that DNS can't resolve, _host and _hostIp stay null and the
		/// reconnect timer is never started.
		/// </summary>
		internal HTTPWorker(string ip, int port)
		{
			// The handler is attached before anything can start the timer; Stop detaches it again.
			_reconnectTimer.Elapsed += onReconnect;
			_port = port;
			if (!string.IsNullOrWhiteSpace( ip ) )
			{
				IPHostEntry iphe = null;
				try
				{
					// GetHostEntry throws SocketException for a name it can't resolve; that is
					// swallowed and leaves iphe null.
					iphe = Dns.GetHostEntry(ip);
				}
				catch (SocketException) { }

				if (iphe != null)
				{
					// The last address in the list is the one poolEvents opens its probe socket
					// to.
					_hostIp = iphe.AddressList.Last();
					// _host is "name:port", for example "server" and 8080 give "server:8080", and
					// every request URL below is built on it.
					_host = ( string.IsNullOrEmpty(ip) ? "localhost:" : ip + ":" ) + port;
					_reconnectTimer.Start();
				}
			}
		}
		
		#region Public methods

		/// <summary>
		/// Stops the reconnect timer for good and ends the /online/ stream, freeing its connection.
		/// </summary>
		internal void Stop()
		{
			// Detaching first means a later _reconnectTimer.Start from poolEvents no longer runs
			// onReconnect.
			_reconnectTimer.Elapsed -= onReconnect;
			_reconnectTimer.Stop();
			// Clearing the flag ends both loops in poolEvents at their next check.
			_poolActive = false;
			_onlineRequest?.Abort();
		}

		/// <summary>
		/// NullValueHandling.Ignore leaves unset JHardwareStat fields out of the body, so only the
		/// fields the caller filled are PUT to hardwares/{lid}/stat/.
		/// </summary>
		internal bool ChangeState( string lid, JPutState state )
		{
			TextWriter tr = new StringWriter();
			var ser = new JsonSerializer
			{
				MissingMemberHandling = MissingMemberHandling.Ignore,
				NullValueHandling = NullValueHandling.Ignore //- игнорирование значений NULL
			};
			ser.Serialize( tr, state );
			
			return doWriteRequest( string.Format( "http://{0}/hardwares/{1}/stat/", _host, lid ), tr.ToString() );
		}
		
		/// <summary>
		/// The reply is not parsed here; its raw JSON goes to OnEventReceived the same way stream
		/// events do, and nothing is raised if the GET fails.
		/// </summary>
		internal void GetState( string lid )
		{
			string responce;
			if( doRequest( string.Format( "http://{0}/hardwares/{1}/stat/", _host, lid ), out responce ) )
				OnEventReceived( responce );
		}

		internal bool WritePerson( string id, User userData )
		{
			TextWriter tr = new StringWriter();
			JsonSerializer ser = new JsonSerializer();
			ser.Serialize( tr, new JPerson( id, userData ) );
			return doWriteRequest( string.Format( "http://{0}/persons/{1}/", _host, id ), tr.ToString() );
		}

		/// <summary>
		/// Each card goes in its own PUT to cards/{number}/, with facility in bits 16 to 23 and
		/// code in the low 16 bits. For example, facility 12 and code 345 give 12*65536+345 =
		/// 786777.
		/// </summary>
		internal bool WritePersonCard( User userData, IReadOnlyList<User.Card> cards, bool delete, Dictionary<int, int> levelSync = null )
		{
			var ser = new JsonSerializer();
			bool res = true;
			for( int i = 0; i < cards.Count; i++ )
			{
				using( TextWriter tr = new StringWriter() )
				{
					byte facilityCode;
					ushort cardCode;
					// A facility outside 0 to 255, or a code outside 0 to 65535, fails conversion
					// and the card is skipped without changing the result.
					try { facilityCode = Convert.ToByte( cards[i].Facility ); }
					catch( Exception ) { continue; }

					try { cardCode = Convert.ToUInt16( cards[i].Code ); }
					catch( Exception ) { continue; }

					int intCard = 0;

					// A card with facility 0 and code 0 is still sent, as card 0.
					if( facilityCode != 0 || cardCode != 0 )
					{
						intCard = facilityCode << 16;
						intCard += cardCode;
					}

					ser.Serialize( tr, new JPersonCard( intCard.ToString(), userData, delete, levelSync ) );
					// &= keeps the loop going after a failure, so later cards are still sent. The
					// method returns true only if every sent PUT succeeded, and an empty list
					// gives true.
					res &= doWriteRequest( string.Format( "http://{0}/cards/{1}/", _host, intCard.ToString() ), tr.ToString() );
				}
			}

			return res;
		}

		internal bool WriteDepartment( string id, Department depData )
		{
			TextWriter tr = new StringWriter();
			JsonSerializer ser = new JsonSerializer();
			ser.Serialize( tr, new JDepartment( id, depData ) );
			return doWriteRequest( string.Format( "http://{0}/departments/{1}/", _host, id ), tr.ToString() );
		}

		/// <summary>
		/// Same GET as GetDepartmentPersonList, but Person is read as one object rather than a
		/// list. It returns null on a failed request or a reply that doesn't fit that shape.
		/// </summary>
		internal JLDepSinglePersonList GetDepartmentSinglePersonList( string depLid )
		{
			string responce = null;

			if( !doRequest( string.Format( "http://{0}/local/departments/{1}/persons/", _host, depLid ), out responce ) )
				return null;

			TextReader tr = new StringReader( responce );
			JsonSerializer ser = new JsonSerializer();
			try
			{
				return ser.Deserialize( tr, typeof( JLDepSinglePersonList ) ) as JLDepSinglePersonList;
			}
			catch { return null; }
		}

		internal JLDepPersonList GetDepartmentPersonList( string depLid )
		{
			string responce = null;

			if( !doRequest( string.Format( "http://{0}/local/departments/{1}/persons/", _host, depLid ), out responce ) )
				return null;

			TextReader tr = new StringReader( responce );
			JsonSerializer ser = new JsonSerializer();
			try
			{
				return ser.Deserialize( tr, typeof( JLDepPersonList ) ) as JLDepPersonList;
			}
			catch { return null; }
		}

		/// <summary>
		/// Returns null, and writes a trace line, when the GET fails or the JSON doesn't fit
		/// JLCardList.
		/// </summary>
		internal JLCardList	GetLocalCardList()
		{
			string responce = null;

			if( !doRequest( string.Format( "http://{0}/local/cards/", _host ), out responce ) )
			{
				Trace.WriteLine( "belnorix: GetLocalCardList !doRequest" );
				return null;
			}

			TextReader tr = new StringReader( responce );
			JsonSerializer ser = new JsonSerializer();
			try
			{
				return ser.Deserialize( tr, typeof( JLCardList ) ) as JLCardList;
			}
			catch( Exception ex )
			{
				Trace.WriteLine( "belnorix: GetLocalCardList Deserialize " + ex.Message );
				return null;
			}
		}

		internal JLDepartmentList GetDepartmentsList()
		{
			string responce = null;

			if( !doRequest( string.Format( "http://{0}/local/departments/", _host ), out responce ) )
			{
				Trace.WriteLine( "belnorix: GetDepartmentsList !doRequest" );
				return null;
			}
			
			TextReader tr = new StringReader( responce );
			JsonSerializer ser = new JsonSerializer();

			try
			{
				return ser.Deserialize( tr, typeof( JLDepartmentList ) ) as JLDepartmentList;
			}
			catch( Exception ex )
			{
				Trace.WriteLine( "belnorix: GetDepartmentsList Deserialize " + ex.Message );
				return null;
			}
		}

		internal JHardwareList GetHardwareList()
		{
			string responce = null;
			if( !doRequest( string.Format( "http://{0}/hardwares/", _host ), out responce ) )
				return null;

			try
			{
				// Every backslash is stripped from the reply before parsing, including any inside
				// string values.
				TextReader tr = new StringReader( responce.Replace( "\\", "" ) );
				JsonSerializer ser = new JsonSerializer();
				return ser.Deserialize( tr, typeof( JHardwareList ) ) as JHardwareList;
			}
			catch { return null; }
		}

		/// <summary>
		/// This call doubles as the liveness check in onReconnect.
		/// </summary>
		internal JVersion GetApiVersion()
		{
			string responce = null;
			if( !doRequest( string.Format( "http://{0}/version/", _host ), out responce ) )
				return null;

			try
			{
				TextReader tr = new StringReader( responce );
				JsonSerializer ser = new JsonSerializer();
				return ser.Deserialize( tr, typeof( JVersion ) ) as JVersion;
			}
			catch { return null; }
		}

		internal JAccesslevelList GetAccessLevels()
		{
			string responce = null;
			if( !doRequest( string.Format( "http://{0}/accesslevels/", _host ), out responce ) )
				return null;

			try
			{
				TextReader tr = new StringReader( responce );
				JsonSerializer ser = new JsonSerializer();
				return ser.Deserialize( tr, typeof( JAccesslevelList ) ) as JAccesslevelList;
			}
			catch { return null; }
		}
		
		/// <summary>
		/// Gets one JSON text per event: a whole reply from GetState, or one compact message from
		/// the event stream.
		/// </summary>
		internal delegate void EventReceived( string eventString );

		internal event EventReceived OnEventReceived;

		#endregion

		#region Private stuff

		/// <summary>
		/// Sends data as a PUT encoded in code page 1251, with one space appended first. It returns
		/// true only when a response arrives without an exception. Unlike doRequest, a failure here
		/// does not call link(false).
		/// </summary>
		private bool doWriteRequest( string uri, string data )
		{
			try
			{
				data += " ";
				var req = WebRequest.Create(uri) as HttpWebRequest;
				req.ContentType = "application/json; text/xml; encoding='1251'";
				req.KeepAlive = true;
				req.Method = "PUT";
				// ContentLength is the encoded byte count; in code page 1251 each character is one
				// byte.
				byte[] body = Encoding.GetEncoding( 1251 ).GetBytes(data);

				req.ContentLength = body.Length;
				Stream st = req.GetRequestStream();
				st.Write(body, 0, body.Length);
				var resp = req.GetResponse() as HttpWebResponse;
				st.Flush();
				st.Close();
				resp.Close();

				return true;
			}
			catch( Exception ) { return false; }
		}

		/// <summary>
		/// Success means a body was read, so responce is non-null. Any exception, such as a refused
		/// connection, a timeout or an error status, reports the link lost through link(false).
		/// </summary>
		private bool doRequest( string request, out string responce )
		{
			responce = null;
			
			try
			{
				HttpWebRequest rq = WebRequest.Create(request) as HttpWebRequest;
				rq.Accept = "application/json";
				rq.Method = "GET";
				rq.KeepAlive = false;
				// A null proxy sends the GET straight to the host, not through a system proxy.
				rq.Proxy = null;
				WebResponse response = rq.GetResponse();

				using( StreamReader resstream = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(1251), true, 80960) )
					responce = resstream.ReadToEnd();
			}
			catch
			{
				link( false );
			}

			return responce != null;
		}

		/// <summary>
		/// Only signals that the pending BeginRead has finished; poolEvents takes the byte count
		/// from EndRead.
		/// </summary>
		private void endReceiveCallback( IAsyncResult ar )
		{
			Trace.WriteLine( string.Format( "belnorix: endReceiveCallback. result {0}", ar.IsCompleted ) );
			_readComplete.Set();
		}
		
		/// <summary>
		/// Acts on the first call, when _online is still null, or on a change. For example, two
		/// failed GETs in a row send SERVER_LOST once and stop the thread once.
		/// </summary>
		private void link( bool link )
		{
			if( _online == null || link != _online )
			{
				CoreSenderSingleton.SendRootToCore( link ? "SERVER_ONLINE" : "SERVER_LOST", "" );
				setEventCycle( link );
				_online = link;
			}
		}
		
		/// <summary>
		/// true always starts a fresh thread, first stopping a live one by clearing _poolActive,
		/// waiting up to 2 s, then interrupting it. false does the same stop only when the thread
		/// is alive and active.
		/// </summary>
		private void setEventCycle( bool state )
		{
			if( state )
			{
				if( _eventPoolThread != null )
					if( _eventPoolThread.IsAlive )
					{
						_poolActive = false;
						_eventPoolThread.Join( 2000 );
						if( _eventPoolThread.IsAlive )
							_eventPoolThread.Interrupt();

						_eventPoolThread = null;
					}
				
				// The flag must be set before Start, or the new thread's loop would exit at once.
				_poolActive = true;
				_eventPoolThread = new Thread( poolEvents );
				// A background thread does not keep the process alive.
				_eventPoolThread.IsBackground = true;
				_eventPoolThread.Start();
			}
			else
				if( _eventPoolThread != null )
					if( _poolActive && _eventPoolThread.IsAlive )
					{
						_poolActive = false;
						_eventPoolThread.Join( 2000 );
						if( _eventPoolThread.IsAlive )
							_eventPoolThread.Interrupt();

						_eventPoolThread = null;
					}
		}
		
		/// <summary>
		/// Each outer pass opens a probe TCP socket to _hostIp:_port and a GET on /online/. The
		/// inner loop then reads up to _bufSize bytes at a time into the shared buf.
		/// </summary>
		private void poolEvents()
		{
			Trace.WriteLine("belnorix: poll events begun" );
			while( _poolActive )
			{
				Socket socket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
				// Binding to port 0 lets the system choose a free local port.
				socket.Bind( new IPEndPoint( IPAddress.Any, 0 ) );
				IPEndPoint endpoint = new IPEndPoint( _hostIp, _port );
				try
				{
					socket.Connect( endpoint );
				}
				catch 
				{
					// A refused connection waits 1 s and tries again for as long as _poolActive
					// stays set.
					Thread.Sleep( 1000 );
					Trace.WriteLine( "belnorix: unable to connect for keep alive" );
					continue;
				}
				
				Trace.WriteLine("belnorix: begin cycle" );
				
				// A new event each pass; the static field is what endReceiveCallback signals.
				_readComplete = new ManualResetEvent( false );
				HttpWebRequest request;
				try
				{
					request = WebRequest.Create( string.Format( "http://{0}/online/", _host ) ) as HttpWebRequest;
					request.Accept = "application/json";
					request.Method = "GET";
					request.KeepAlive = true;
					request.Connection = "Open";
					request.Proxy = null;
					// The 1000 ms timeout covers GetResponse, so the stream's headers must arrive
					// within 1 s.
					request.Timeout = 1000;
					_onlineRequest = request;
				}
				catch( Exception ) { return; }

				// A failure here closes the probe socket and retries after a pause.
				HttpWebResponse response;
				try
				{
					response = request.GetResponse() as HttpWebResponse;
				}
				catch( Exception ex )
				{
					Trace.WriteLine( "belnorix: unable to open event stream. " + ex.Message );
					socket.Close();
					Thread.Sleep( 1000 );
					continue;
				}
				while( _poolActive )
				{
					try
					{
						Stream responseStream = response.GetResponseStream();
						_readComplete.Reset();
						Trace.WriteLine( "belnorix: begin read" );
						// The read is asynchronous so that this thread can check the probe socket
						// while it waits.
						IAsyncResult res = responseStream.BeginRead( buf, 0, _bufSize, endReceiveCallback, null );
						bool constructionDead = false;
						// WaitOne(1000) returns false for each second the read is still pending.
						while( !_readComplete.WaitOne( 1000 ) )
						{
							// The test byte goes over the probe socket, not the HTTP connection. A
							// send that returns short or throws ends the cycle.
							if( socket.Send( new byte[ 1 ] ) != 1 )
							{
								Trace.WriteLine( "belnorix: keep-alive failed!" );
								constructionDead = true;
								break;
							}
							Trace.WriteLine( "belnorix: keep-alive ok" );
						}
						if( constructionDead )
						{
							setEventCycle( false );
							_reconnectTimer.Start();
							break;
						}

						Trace.WriteLine( "belnorix: begin end read" );
						int count = responseStream.EndRead( res );
						Trace.WriteLine( string.Format( "belnorix: reed completed. Count {0}", count ) );
						// A zero count means the server closed the stream.
						if( count == 0 )
						{
							Trace.WriteLine( "belnorix: Stream is empty. Need reconnect!" );
							setEventCycle( false );
							_reconnectTimer.Start();
						}
						else
							if( count < _bufSize )
							{
								// One read may hold several messages back to back; each is handed on alone.
								var messages = new JsonTextReader( new StringReader( Encoding.GetEncoding( 1251 ).GetString( buf, 0, count ) ) ) { SupportMultipleContent = true, DateParseHandling = DateParseHandling.None };
								// Read moves to the start of the next top-level value, and
								// ReadFrom consumes it. DateParseHandling.None keeps dates as the
								// original text, so two objects in one read raise two compact
								// events.
								while( messages.Read() )
									OnEventReceived( JToken.ReadFrom( messages ).ToString( Formatting.None ) );
							}
					}
					catch( Exception ex ) 
					{
						// Any exception, including one from parsing or from an OnEventReceived
						// handler, stops the cycle and restarts the timer.
						Trace.WriteLine("belnorix: ends of event cycle. " + ex.Message.ToString() );
						setEventCycle( false );
						_reconnectTimer.Start();
					}
				}

			}

			// Resetting to null makes the next link call report, whatever its value.
			_online = null;
			Trace.WriteLine("belnorix: poll events ends????" );
		}
		
		/// <summary>
		/// When the GET itself fails, doRequest has already called link(false), so the call below
		/// changes nothing. When the reply fails to deserialize, it is this call that reports the
		/// loss. With no version, the timer is restarted, so the check repeats every 1 s.
		/// </summary>
		private void onReconnect( object sender, ElapsedEventArgs e )
		{
			_reconnectTimer.Stop();
			JVersion res = GetApiVersion();
			link( res != null );

			if( res != null )
				CoreSenderSingleton.SendRootToCore("SYSTEM_MESSAGE", string.Format( Resources.ApiVersion, Utils.GetModuleVersion(), res.ApiVersionField.Value ) );
			else
				_reconnectTimer.Start();
		}
		
		/// <summary>
		/// 1048576 bytes is 1 MiB. This is both the read size and the limit below which a read is
		/// parsed.
		/// </summary>
		private const int _bufSize = 1048576;
		/// <summary>
		/// Static, so every instance shares this one buffer.
		/// </summary>
		private static byte[] buf = new byte[ _bufSize ];
		private static ManualResetEvent _readComplete;

		private string _host;
		private IPAddress _hostIp;
		private int _port;
		/// <summary>
		/// null means no status has been reported yet.
		/// </summary>
		private bool? _online = null;
		/// <summary>
		/// Loop flag for the pool thread; Stop and setEventCycle clear it.
		/// </summary>
		private bool _poolActive = false;
		private Thread _eventPoolThread;
		private HttpWebRequest _onlineRequest;
		/// <summary>
		/// AutoReset false makes each Start fire once, 1000 ms later.
		/// </summary>
		private System.Timers.Timer _reconnectTimer = new System.Timers.Timer( 1000 ) { AutoReset = false };

		#endregion
	}
}

/*
 * One event line as parsed by SocketResponseParser. Heartbeat, init and state lines fill only a
 * few properties, while general events fill all of them.
 */
using System;

namespace JalmeMex.run.Utils
{
	internal class AeosEvent
	{
		public AeosEvent()
		{

		}

		internal string Type { get; set; }
		internal string Number { get; set; }
		internal string Sender { get; set; }
		internal string Component { get; set; }
		internal string ServiceName { get; set; }
		internal string DescriptionType { get; set; }
		internal DateTime Date { get; set; }
		internal string Badge { get; set; }
		internal string Carrier { get; set; }
		internal string Department { get; set; }
		internal Direction Direction { get; set; }
		internal string Reserved { get; set; }
	}
}

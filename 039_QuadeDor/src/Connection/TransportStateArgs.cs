/*
 * Carries a transport state and its description, an endpoint, error message or resource text, to
 * handlers.
 */
using System;

namespace QuadeDor.Connection
{
	internal class TransportStateArgs : EventArgs
	{
		internal TransportState State { get; private set; }
		internal string Description { get; private set; }

		internal TransportStateArgs(TransportState state, string description)
		{
			State = state;
			Description = description;
		}
	}
}

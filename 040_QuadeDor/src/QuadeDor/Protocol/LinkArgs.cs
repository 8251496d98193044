/*
 * Event data for a link change: IsLink says whether the link is up, and Info carries text.
 */
using System;

namespace QuadeDor.Protocol
{
	sealed class LinkArgs : EventArgs
	{
		internal readonly String Info;
		internal readonly bool IsLink;

		internal LinkArgs(bool isLink, string info)
		{
			Info = info;
			IsLink = isLink;
		}
	}
}

/*
 * Owns the network link for one channel and the list of polled devices. It starts the link from
 * the ip and port parameters, restarts it when either changes and stops it on disable or delete.
 * FIND_DEVICES broadcasts on the link, and the broadcast result creates a controller child for
 * each reported address not yet in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ITV.Misc;
using QuadeDor.Protocol;
using QuadeDor.Stx1000_run.Utils;
using SharpUtils;

namespace QuadeDor
{
	class Stx1000Transport : TreeBase
	{
		private readonly Transport _transport;

		internal Stx1000Transport(Msg prms)
			: base(prms)
		{
			_transport = new Transport();
			_transport.OnLinkChanged += onLinkChanged;
			_transport.OnBroadcast += onBroadcast;
		}

		private void onLinkChanged(object sender, LinkArgs e)
		{
			SendMessage("SYSTEM_MESSAGE", e.IsLink ? Stx1000_run.Properties.Resources.ChannelOpened : string.Format(Stx1000_run.Properties.Resources.ChannelFailedFmt, e.Info));
		}

		internal void AddDevice(IPollable device)
		{
			_transport.AddDevice(device);
		}

		internal void RemoveDevice(IPollable device)
		{
			_transport.RemoveDevice(device);
		}

		protected override void onInit(Msg message)
		{
			base.onInit(message);
			// IPAddress.Parse throws on an ip string it cannot parse.
			_transport.Restart(IPAddress.Parse(ItvParams.GetParam("ip")), (UInt16)ItvParams.GetParamAsInt32("port"));
		}

		protected override void onDisable()
		{
			_transport.Stop();
		}

		protected override void onDelete()
		{
			_transport.Stop();
		}

		private bool areAnyParamChanged(Msg oldMessage, params string[] paramNames)
		{
			// Compares the raw parameter strings, so any text difference causes a restart.
			return paramNames.Any(p => ItvParams.GetParam(p) != oldMessage.GetParam(p));
		}

		protected override void onSetParams(Msg oldParams)
		{
			if (areAnyParamChanged(oldParams, "port", "ip"))
				_transport.Restart(IPAddress.Parse(ItvParams.GetParam("ip")), (UInt16)ItvParams.GetParamAsInt32("port"));
		}

		protected override void onMessage(Msg message)
		{
			switch (message.Action)
			{
				case "FIND_DEVICES":
					SendMessage("SYSTEM_MESSAGE", Stx1000_run.Properties.Resources.StartSearch);
					var findFilter = new DeviceFinder(Transport.BROADCAST_ADDRESS);
					_transport.doBroadcast();
					// The finder is registered like a controller and is polled along with the
					// others.
					_transport.AddDevice(findFilter);
					break;

				default:
					SendMessage("SYSTEM_MESSAGE", Stx1000_run.Properties.Resources.ErrorSendReact);
					break;
			}
		}

		private void onBroadcast(object sender, HashSet<byte> e)
		{
			SendMessage("SYSTEM_MESSAGE", string.Format(Stx1000_run.Properties.Resources.SearchResult, e.Count));

			var existingAddresses = FindAllChildren<Stx1000Controller>(false);
			var oldAddresses = new HashSet<byte>();
			existingAddresses.ForEach(c =>
			{
				if (c.Address.HasValue)
					oldAddresses.Add(c.Address.Value);
			});
			// Only addresses without a controller get one: found {1, 5, 9} with a controller at 5
			// creates controllers at 1 and 9. Controllers with a null address block no address.
			var newAddresses = e.Except(oldAddresses);
			foreach (var newAddress in newAddresses)
			{
				var ctorParams = new Dictionary<string, object> { { "address", newAddress } };
				CreateObject("STX1000_CNTR", CoreId, ctorParams);
				SendMessage("SYSTEM_MESSAGE", string.Format(Stx1000_run.Properties.Resources.DeviceAdded, newAddress));
			}
		}
	}
}

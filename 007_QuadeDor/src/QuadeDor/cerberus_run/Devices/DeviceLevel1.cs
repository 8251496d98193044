/*
 * Represents one line under a station. Its line number comes from the "_id" parameter, and its
 * address combines the parent station's id with that number, with device and channel left at zero.
 */
using CSharpRunUtils.IntellectTree;
using CSharpRunUtils.IntellectTree.Synchronization;

namespace QuadeDor.cerberus_run.Devices
{
	internal class DeviceLevel1 : CerberusBase
	{
		#region Init

		private ushort _lineId;

		public DeviceLevel1() { _lineId = 0x00; }

		public override void OnInit(ITV.Misc.Msg msg, bool isCreate)
		{
			base.OnInit(msg, isCreate);

			// Reading the parameters here makes the line number available right after creation,
			// not only after a later parameter change.
			OnSetParams(msg);
		}

		public override void OnSetParams(ITV.Misc.Msg msg)
		{
			base.OnSetParams(msg);

			// A missing or unparsable "_id" leaves the line number at 0, because TryParse writes 0
			// on failure.
			ushort.TryParse(msg.GetParam("_id"), out _lineId);
		}

		public override CerberusAddress GetAddress()
		{
			// Найти у родителей Connection.

			var cerberus = FindParent<Cerberus>(x => true);

			return new CerberusAddress(cerberus.StationId, LineId, 0x00, 0x00);
		}

		#endregion

		#region Identity

		public ushort LineId { get { return _lineId; } }

		public override string ToString()
		{
			return string.Format("{0} | {1}", base.ToString(), LineId);
		}

		public override SyncObject GetSyncObject()
		{
			var syncObject = base.GetSyncObject();

			// Publishes the line number in the synchronized address under the same "_id" key it is
			// read from.
			syncObject.Address.Add("_id", new SyncParam(_lineId, SyncParam.Types.Simple));

			return syncObject;
		}

		#endregion
	}
}

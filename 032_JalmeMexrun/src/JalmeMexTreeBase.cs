/*
 * A base node for this program's device tree that carries a mutable DeviceState. Its helper
 * reports one state string to the core as a set-state message for this node's CoreType and CoreId.
 * PhotographedUser holds a pair of ids that never change.
 */
using JalmeMex.run.Notices;
using JalmeMex.run.Utils;
using SharpHandlers;
using SharpUtils;

namespace JalmeMex.run
{
	class PhotographedUser
	{
		#region Properties

		internal long AeosId { get; private set; }
		internal long AeosPhotoId { get; private set; }

		#endregion

		internal PhotographedUser(long aeosId, long aeosPhotoId)
		{
			AeosId = aeosId;
			AeosPhotoId = aeosPhotoId;
		}
	}

	internal class JalmeMexTreeBase : TreeBase
	{
		#region Properties

		internal DeviceState State { get; set; }

		#endregion

		internal JalmeMexTreeBase(string id, CreateChildDelegate creator)
			: base(id, creator, true, false)
		{
		}

		internal JalmeMexTreeBase(ITV.Misc.Msg prms)
			: base(prms)
		{
		}

		internal void SendStateMessage(string state)
		{
			SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, new[] { state }));
		}
	}
}

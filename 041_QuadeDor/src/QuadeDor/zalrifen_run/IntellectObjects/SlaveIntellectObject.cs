/*
 * Device object with no added behaviour; the constructor forwards the message.
 */
using QuadeDor.zalrifen_run.IntellectObjects.Base;

namespace QuadeDor.zalrifen_run.IntellectObjects
{
    internal class SlaveIntellectObject : AbstractDeviceIntellectObject
	{
        internal SlaveIntellectObject(ITV.Misc.Msg msg) : base(msg) {}
	}
}

/*
 * Input whose zone unit number is the SDKId of its AIO parent and whose unit type is
 * LUNRemoteContr.
 */
using ITV.Misc;
using static QuadeDor.SDK;
using SharpUtils;

namespace QuadeDor {
  class AIOSVInput : QuadeDor.SVInputBase {
    internal AIOSVInput(Msg msg) : base(msg) {}
    internal override byte UNumber { get { return GetParent<AIO>().SDKId; } }
    internal override LUNs UType { get { return LUNs.LUNRemoteContr; } }
  }
}

/*
 * Input whose zone unit number is the SDKId of its AIM parent and whose unit type is
 * LUNRemoteContr.
 */
using ITV.Misc;
using static QuadeDor.SDK;
using SharpUtils;

namespace QuadeDor {
  class AIMSVInput : QuadeDor.SVInputBase {
    internal AIMSVInput(Msg msg) : base(msg) {}
    internal override byte UNumber { get { return GetParent<AIM>().SDKId; } }
    internal override LUNs UType { get { return LUNs.LUNRemoteContr; } }
  }
}

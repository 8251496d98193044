/*
 * Device object with no behaviour of its own beyond the base class; the constructor only passes
 * the message on.
 */
using BS2Net;

using CSharpRunUtils.IntellectTree;

using QuadeDor.zalrifen_run.Connection;
using QuadeDor.zalrifen_run.IntellectObjects.Base;
using QuadeDor.zalrifen_run.Utils;
using QuadeDor.zalrifen_run.Utils.Error;
using QuadeDor.zalrifen_run.Utils.Event;

namespace QuadeDor.zalrifen_run.IntellectObjects
{
    internal class ReaderIntellectObject : AbstractDeviceIntellectObject
    {
        internal ReaderIntellectObject(ITV.Misc.Msg msg) : base(msg) {}
    }
}

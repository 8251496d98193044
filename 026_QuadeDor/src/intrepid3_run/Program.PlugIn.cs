using System;
using System.Collections.Concurrent;
using System.Windows.Forms;
using ITV.COD;
using ITV.Misc;
using ITV.Misc.Utils;
using QuaroMex.Utils;
using Logger;
using SharpUtils;

namespace QuadeDor.intrepid3_run
{
    using DRAREREXMessageHandler = Action<Msg>;
    using global::Intrepid3;
    using QuadeDor;

}

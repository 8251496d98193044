/*
 * Holds a shared SDK constant, the response time value fixed at 5000.
 */
using System;

namespace QuadeDor.jalrofen_run.SDK.Data {
    static class JalrofenConsts {
        internal const Int32 TIME_RESPONSE_SDK = 5000;
    }
}

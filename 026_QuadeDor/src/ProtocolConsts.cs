/*
 * Holds protocol command codes, colour strings written as "R:G:B", and a helper that gives a
 * cell's position between start and end on a scale of 0 to 100000.
 */
namespace QuadeDor
{
    abstract internal class ProtocolConsts
    {
        protected ProtocolConsts(){}
        internal const ushort RebootSlaveCmd = 0x0002;
        internal const ushort FlushSlaveCommsCmd = 0x0003;
        
        internal const ushort GetSlaveNodeInfCmd = 0x0006;
        internal const ushort GetPollRequestCmd = 0x0100;
        
        internal const ushort GetRTCCmd = 0x0008;
        internal const ushort SetRTCCmd = 0x0009;

        internal const string COLOR_RED = "255:0:0";
        internal const string COLOR_ORANGE = "255:127:0";
        internal const string COLOR_BLUE = "0:0:255";

        /// <summary>
        /// Returns 1 unless 0 &lt;= start &lt; end and end &gt; 0. For example, start 10, end 110
        /// and cell 60 gives 50000. A cell outside the range gives a value below 0 or above 100000.
        /// </summary>
        internal static int GetDistanceToPoint(int start, int end, int cell)
        {
            int result = 1;
            if ((start >= 0) && (end > 0) && (start < end))
            {
                int dif = (end - start);
                if (dif != 0)
                {
                    result = (int) ((((double) cell - start)/dif)*100000.0); //공백 0~100.000 (0~1)
                }
            }
            return result;
        }
    }
}

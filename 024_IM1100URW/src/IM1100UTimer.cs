/*
 * Acts as a one-shot timeout flag: Start sets Interval in milliseconds, clears timedout and
 * restarts the timer. Because AutoReset is false, the Elapsed handler sets timedout only once, on
 * a pool thread. A zero or negative period makes the Interval setter throw.
 */
using System.Timers;

namespace IM1100URW
{
    public class IM1100UTimer
    {
        public System.Timers.Timer tmrComm = new System.Timers.Timer();
        public bool timedout;
        public IM1100UTimer()
        {
            timedout = false;
            tmrComm.AutoReset = false;
            tmrComm.Enabled = false;
            tmrComm.Interval = 1000.0D;
            tmrComm.Elapsed += new ElapsedEventHandler(this.OnTimedCommEvent);
        }
        public void OnTimedCommEvent(object source, ElapsedEventArgs e)
        {
            timedout = true;
            tmrComm.Stop();
        }
        public void Start(double timeoutperiod)
        {
            tmrComm.Interval = timeoutperiod;
            tmrComm.Stop();
            timedout = false;
            tmrComm.Start();
        }

    }
}

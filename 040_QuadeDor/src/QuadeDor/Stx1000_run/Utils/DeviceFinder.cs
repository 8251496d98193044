/*
 * An IPollable placeholder that holds a fixed address, reports every poll as successful without
 * sending anything, and ignores link loss.
 */
using System.Threading.Tasks;
using QuadeDor.Protocol;

namespace QuadeDor.Stx1000_run.Utils
{
    class DeviceFinder : IPollable
    {
        public byte? Address { get; }

        internal DeviceFinder(byte address)
        {
            Address = address;
        }

        async public Task<bool> Poll(Transport.DoCommandAsyncDelegate doCommandDelegate)
        {
            return true;
        }

        public void ProcessLinkLost()
        {
        }
    }
}

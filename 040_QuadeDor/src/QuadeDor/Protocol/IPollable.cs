/*
 * Contract for a device with an optional address that is polled through a command delegate and
 * told when its link is lost.
 */
using QuadeDor.Protocol;
using System.Threading.Tasks;
using static QuadeDor.Protocol.Transport;

namespace QuadeDor.Protocol
{
    internal interface IPollable
    {
        byte? Address
        {
            get;
        }

        Task<bool> Poll(DoCommandAsyncDelegate doCommandDelegate);

        void ProcessLinkLost();
    }
}

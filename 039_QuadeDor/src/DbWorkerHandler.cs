/*
 * Signature for asynchronous database work run against a transport, with cancellation.
 */
using QuadeDor.Connection;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeDor
{
    internal delegate Task DbWorkerHandler<T>(Transport tranpsport, T args, CancellationToken token);
}

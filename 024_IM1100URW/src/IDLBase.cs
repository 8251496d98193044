/*
 * Declares one member, DLSyncAsync, which takes no arguments and returns nothing.
 */
using System.Data.SqlClient;

namespace IM1100URW
{
    public interface IDLBase
    {
        void DLSyncAsync();
    }
}

/*
 * Declares four named results, ACK, NACK, LOCAL and CANCEL, with values 0 to 3.
 */
namespace Valnotra.ValnotraRun.Objects
{
    internal enum CanPassResult
    {
        ACK, NACK, LOCAL, CANCEL
    }
}

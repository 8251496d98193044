/*
 * Cursor kinds with values 0–2: off, normal or block.
 */
namespace dsc.run.Protocol.IT100
{
    internal enum CursorTypes
    {
        Off = 0, Normal = 1, Block = 2,
    }
}

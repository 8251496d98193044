/*
 * Camera button options, each a distinct bit from 0x1 to 0x20, so several can be combined with
 * bitwise OR.
 */
namespace SharpUtils
{
    public enum CamButtonsOptions
    {
        ArchEnabled = 0x1,
        TimeEnabled = 0x2,
        NameEnabled = 0x4,
        MenuEnabled = 0x8,
        RaysEnabled = 0x10,
        MicsEnabled = 0x20,
    }
}

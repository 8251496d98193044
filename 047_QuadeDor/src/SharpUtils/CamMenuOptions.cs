/*
 * Menu option values, each a distinct bit from 0x1 to 0x40, so they can be combined with bitwise
 * OR.
 */
namespace SharpUtils
{
    public enum CamMenuOptions
    {
        MenuEnabled = 0x1,
        ArmEnabled = 0x2,
        RecEnabled = 0x4,
        CamsEnabled = 0x8,
        TitlesEnabled = 0x10,
        ProcessingEnabled = 0x20,
        ExportEnabled = 0x40
    }
}

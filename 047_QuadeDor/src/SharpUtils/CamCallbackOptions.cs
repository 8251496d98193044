/*
 * Callback option bits; WithoutVideoFrame is zero, so it means no bit is set and cannot be tested
 * with a bitwise AND.
 */
namespace SharpUtils {
    public enum CamCallbackOptions : int {
        WithoutVideoFrame = 0x00,
        WithVideoFrame = 0x01,
        WithExtendedParams = 0x02,
        WithInformationLayout = 0x04,
        WithCompressedData = 0x08,
        WithoutDecode = 0x10,
    }
}

/*
 * Error codes for an SDK. BSSDK_OK is 0, then numbering jumps to 3 for ALREADY_OPENED and counts
 * up by one, so DEVICE_NOT_FOUND is 4 and INIT_ERROR is 14.
 */
namespace Torlarel.FaceMathSDK
{
    public enum BSSDKErrors
    {
        BSSDK_OK,
        BSSDK_ALREADY_OPENED = 3,
        BSSDK_DEVICE_NOT_FOUND,
        BSSDK_SCANNER_ERROR,
        BSSDK_DEVICE_NOT_OPENED,
        BSSDK_MEM,
        BSSDK_NOT_SUPPORTED,
        BSSDK_NOT_FOUND,
        BSSDK_BUSY,
        BSSDK_ENROLL_FAILED,
        BSSDK_INVALID_ARGUMENT,
        BSSDK_DEVICE_UNPLUGGED,
        BSSDK_CANCELED,
        BSSDK_TRIAL_EXPIRED,
        BSSDK_INIT_ERROR
    }
}

/*
 * Capture mode codes that RSNetDevice.SetCaptureMode casts to int and passes to the native call,
 * so each value must equal the native code.
 */
namespace RSNet
{
    public enum RSNetCaptureMode
    {
        Disabled = 0,
        RollFinger = 1,
        FlatSingleFinger = 2,
        FlatTwoFingers = 3,
        FlatLeftFourFingers = 4,
        FlatRightFourFingers = 5,
        FlatLeftPalm = 6,
        FlatRightPalm = 7,
        FlatSingleFingerEx = 18,
        FlatTwoFingersEx = 19,

        // The names 042_QuadeDor (the consumer) uses for the same codes.
        SingleFinger = FlatSingleFinger,
        /// <summary>
        /// Because an alias shares its value, ToString on that code may give either name.
        /// </summary>
        TwoFinger = FlatTwoFingers,
        LeftFourFinger = FlatLeftFourFingers,
        RightFourFinger = FlatRightFourFingers,
        RollingSingle = RollFinger
    }
}

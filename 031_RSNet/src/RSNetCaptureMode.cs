namespace RSNet
{
    /// <summary>
    /// Values skip from 7 to 18; the numbers are native codes, not positions.
    /// </summary>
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
        FlatTwoFingersEx = 19
    }
}

namespace RSNet
{
    /// <summary>
    /// Values are native codes with a gap between 10 and 21, so they cannot serve as array indexes.
    /// </summary>
    public enum RSNetSlapType
    {
        LeftFour = 1,
        RightFour = 2,
        FourFinger = 3,
        TwoThumb = 4,
        TwoFinger = 5,
        OneFinger = 6,
        OneFingerRoll = 7,
        Manual = 8,
        ManualIni = 9,
        ManualRoll = 10,
        Seal = 21,

        // The names 042_QuadeDor (the consumer) uses for the same codes.
        Single = OneFinger,
        Two = TwoFinger,
        Thumb = TwoThumb,
        Left = LeftFour,
        Right = RightFour,
        Slap_10F = OneFingerRoll // 042 passes it with its rolled-finger capture
    }
}

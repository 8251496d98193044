namespace dsc.run.Protocol.IT100
{
    /// <summary>
    /// Keypad indicator numbers 1 to 9, from Ready through AC.
    /// </summary>
    internal enum LEDs
    {
        Ready = 1,
        Armed = 2,
        Memory = 3,
        Bypass = 4,
        Trouble = 5,
        Program = 6,
        Fire = 7,
        Backlight = 8,
        AC = 9
    }
}

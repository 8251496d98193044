/*
 * Sensitivity codes cast to int by RSNetDevice.SetCaptureMode.
 */
namespace RSNet
{
    public enum RSNetSensitivityMode
    {
        Strict = 3,
        Higher = 2,
        High = 1,
        Normal = 0,
        Disabled = 4,
        Highest = Strict, // 042_QuadeDor's name
    }
}

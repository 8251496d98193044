/*
 * Holds one biometric record's index, quality, type name and data text on top of Details.
 */
namespace QuadeDor.WebAPI
{
    /// <summary>
    /// BiometricIdentifier class
    /// </summary>
    public class BiometricIdentifier : Details
    {
        public int BiometricIndex { get; set; }
        public int Quality { get; set; }
        public string BiometricType { get; set; }
        public string Data { get; set; }
    }
}

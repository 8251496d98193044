/*
 * Object type names; Root passes DEVICE to create or update device objects.
 */
namespace QuadeDor
{
    static class Objects
    {
        #region Constant

        internal const string DEVICE = "FIBERSENSYS_DEVICE";
        internal const string CHANNEL = "FIBERSENSYS_CHANNEL";

        #endregion
    }
}

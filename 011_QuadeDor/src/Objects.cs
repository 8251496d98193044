namespace QuadeDor
{
    static class Objects
    {
        #region Constant

        /// <summary>
        /// Object type names that the platform uses for created and updated objects.
        /// </summary>
        internal const string DEVICE = "GALNEVEL_DEVICE";
        internal const string CHANNEL = "GALNEVEL_CHANNEL";

        #endregion
    }
}

namespace QuadeDor
{
    /// <summary>
    /// Device type names; each one is its constant name with a GARLEREX_ prefix.
    /// </summary>
    internal static class Objects
    {
        public const string SRV = "GARLEREX_SRV";

        public const string EF127 = "GARLEREX_EF127";
        public const string DRY_CONTACT = "GARLEREX_DRY_CONTACT";
        public const string RELAY = "GARLEREX_RELAY";
        public const string EF2000 = "GARLEREX_EF2000";
        public const string SENSOR_LINE = "GARLEREX_SENSOR_LINE";

        /// <summary>
        /// Group zones are kept apart from the physical device types above.
        /// </summary>
        public const string GROUP_ZONE = "GARLEREX_GROUP_ZONE";
    }
}

/*
 * Groups internal constants for the library: a vendor and product id pair, two zero-filled data
 * strings of different lengths, and a default password string.
 */
namespace ExtentionLib
{
    class Consts
    {
        internal const int VendorId = 0x0483;
        internal const int ProductId = 0x5751;

        internal const string dataEmpty = "000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
        internal const string dataNotEmpty = "00000000000000000000000000000000";

        internal const string defaultPwd = "FFFFFFFFFFFF";
    }
}

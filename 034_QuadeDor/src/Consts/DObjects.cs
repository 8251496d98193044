/*
 * String keys naming the driver wrapper and reader objects.
 */
namespace QuadeDor.Consts {
	static class DObjects {
		internal const string PCSC_DRIVER="PCSC_WRAPPER";
		internal const string READER="PCSC_READER";
    }
}

/*
 * Supplies ready-made commands; GetUID uses class 0xFF, instruction 0xCA, LE 0.
 */
namespace QuadeDor.APDUImpl {
	static class APDUProvider {
		const byte CLA_MAIN=0xFF;
		const byte UID=0xCA;

        internal static APDU GetUID() {
			return new APDU(CLA_MAIN,UID,0x00,0x00,0x00);
		}
	}
}

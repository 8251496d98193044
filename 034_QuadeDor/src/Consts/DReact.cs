/*
 * Command names for UID read, ATR read and reinitialisation.
 */
namespace QuadeDor.Consts {
	static class DReact {
		internal const string GET_UID="GET_UID";
        internal const string GET_ATR="GET_ATR";
        internal const string REINIT="REINIT";
	}
}

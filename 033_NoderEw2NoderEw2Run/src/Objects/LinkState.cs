/*
 * Connection state of a link; UNKNOWN is the default value zero.
 */
namespace NoderEw2.NoderEw2Run.Objects {
	internal enum LinkState {
		UNKNOWN,
		LINK_SET,
		LINK_LOST
	}

}

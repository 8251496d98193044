/*
 * Exposes a reader's name and whether it is currently connected.
 */
namespace QuadeDor.Objects {
	interface IReader {
		string Name {get;}
		bool Connected {get;}
	}
}

/*
 * The three connection states the program keeps: connect, disconnect and init.
 */
namespace dsc.run {
    internal enum ConnectionState {
        CONNECT,
        DISCONNECT,
        INIT
    }
}

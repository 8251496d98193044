/*
 * Door states coded 0 to 2: temporarily open, unlock and lock.
 */
namespace QuadeDor.jalrofen_run.SDK.Server {
    enum JalrofenDoorStatus {
        TemporarilyOpen = 0,
        Unlock = 1,
        Lock = 2
    }
}

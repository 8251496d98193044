/*
 * Partition arm and disarm states, coded 3 and 4 rather than from zero.
 */
namespace QuadeDor.jalrofen_run.SDK.Server {
    enum JalrofenPartitionStatus {
        Arm = 3,
        Disarm = 4
    }
}

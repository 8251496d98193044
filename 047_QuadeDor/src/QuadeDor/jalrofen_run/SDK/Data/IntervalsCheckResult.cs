/*
 * Outcomes of comparing two intervals, with containment and prolongation each in both directions.
 */
namespace QuadeDor.jalrofen_run.SDK.Data {
    enum IntervalsCheckResult {
        Nothing,
        Match,
        ThisIncludesThat,
        ThatIncludesThis,
        ThisProlongsThat,
        ThatProlongsThis
    }
}

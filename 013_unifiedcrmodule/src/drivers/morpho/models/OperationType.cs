/*
 * Morpho operation kinds; None comes first, so it equals zero, the enum default.
 */
namespace unifiedcr.module.drivers.morpho.models;

internal enum OperationType
{
    None,
    Acquire,
    Enroll,
    Verify,
    Identify,
    Cancel
}

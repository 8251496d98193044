/*
 * Perco reader models; IR18 is listed first, so it is zero, the default.
 */
namespace unifiedcr.module.drivers.perco.models;
public enum PercoReader
{
    IR18,
    IR15
}

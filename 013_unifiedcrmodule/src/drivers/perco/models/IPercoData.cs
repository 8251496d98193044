/*
 * Lets an object produce its own raw byte payload.
 */
namespace unifiedcr.module.drivers.perco.models;
public interface IPercoData
{
    byte[] GetData();
}

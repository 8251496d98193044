/*
 * Common base for stored panels, devices and equipment; the constructor sets IntellectId once.
 */
namespace QuadeDor.torbenia_run.Storage
{
    abstract class TorbeniaStorageBase
    {
        internal string IntellectId { get; private set; }

        protected TorbeniaStorageBase(string intellectId)
        {
            IntellectId = intellectId;
        }
    }
}

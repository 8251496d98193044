// Stands in for the dralaria discovery contract: a device plug-in's search for units not yet in the core (016's Discovery window).
namespace dralaria.primitives.service.interfaces
{
    public interface IDiscovery
    {
        string Brand { get; }
        string Model { get; }
        /// <summary>The units found, one at a time, as they answer.</summary>
        IAsyncEnumerable<dralaria.primitives.dto.meta.Unit> Search(CancellationToken token);
    }
}

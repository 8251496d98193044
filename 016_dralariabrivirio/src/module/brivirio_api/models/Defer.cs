/*
 * Runs the supplied action on Dispose, so a using scope ends with it.
 */
namespace dralaria.brivirio.module.brivirio_api.models;

internal record struct Defer(Action action) : IDisposable
{
    public void Dispose() => action();
}

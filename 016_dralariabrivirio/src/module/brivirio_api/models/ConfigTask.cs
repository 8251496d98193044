/*
 * Groups a uid, an action, its cancellation source and start time.
 */
namespace dralaria.brivirio.module.brivirio_api.models;

internal record struct ConfigTask(string Uid, string Action, CancellationTokenSource CancellationSource, DateTime WasStarted);

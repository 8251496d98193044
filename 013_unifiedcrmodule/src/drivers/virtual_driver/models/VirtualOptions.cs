/*
 * Timing strings for Virtual, parsed with TimeSpan.Parse on use.
 */
namespace unifiedcr.module.drivers.virtual_driver.models;

public record VirtualOptions
{
	public string MessengerSendingInterval { get; init; } = "00:00:00.000";

	public string RequestDelay { get; init; } = "00:00:00.000";
} 

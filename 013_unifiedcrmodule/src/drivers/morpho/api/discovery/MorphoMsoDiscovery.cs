/*
 * Builds the list of readers as ReaderItems, each named by a serial number and carrying one
 * serial_number parameter. When the options list any test devices, their entries are used as
 * serial numbers instead of enumerating the device, and their properties are left empty.
 */
using unifiedcr.module.drivers.morpho.api.interfaces;
using unifiedcr.module.drivers.morpho.models;

namespace unifiedcr.module.drivers.morpho.api.discovery;

using dralaria.primitives.dto.meta;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Sagem.MorphoKit;

internal sealed class MorphoMsoDiscovery(
	IAcquisitionDevice? device,
	IOptions<MorphoMsoOptions> options,
	ILogger logger) : IMorphoDiscovery
{
	private readonly IAcquisitionDevice? _device = device;
	private readonly IOptions<MorphoMsoOptions> _options = options;
	private readonly ILogger _logger = logger;

	public ReaderItem[] GetDevices()
	{
		var result = new List<ReaderItem>();
		var isTest = _options.Value.TestDevices.Any();
		if (isTest)
		{
			_logger.LogDebug("MorphoMsoDiscovery: test device usage");
		}

		// Outside test mode the device must not be null, because it is dereferenced with the
		// null-forgiving operator.
		var devices = !isTest
			? _device!.EnumerateDevices()
			: _options.Value.TestDevices.Select(x => new AcquisitionDeviceInfo(x, "")).ToArray();

		_logger.LogDebug("MorphoMsoDiscovery: {0} devices were found", devices.Length);
		foreach (var device in devices)
		{
			var deviceParam = new Param
			{
				Id = "serial_number",
				Value = device.SerialNumber,
			};
			
			_logger.LogDebug("MorphoMsoDiscovery: device info. SerialNumber: {0}. Properties: {1}", 
				device.SerialNumber, device.Properties);
			// The serial number serves as both the item's name and its only parameter value.
			var readerItem = new ReaderItem(device.SerialNumber, [deviceParam]);
			result.Add(readerItem);
		}

		return result.ToArray();
	}
}

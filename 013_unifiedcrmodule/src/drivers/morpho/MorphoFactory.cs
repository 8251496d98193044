/*
 * Builds MSO API and discovery objects for the reader. It shares one logger, the MSO options and
 * the messenger across every call, because the container registers it as a singleton.
 * CreateMorphoMsoApi turns bad input and construction exceptions into a failed ApiResult instead
 * of throwing. CreateMsoDiscovery has no such guard.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using unifiedcr.module.drivers.extensions;
using unifiedcr.module.drivers.morpho.api;
using unifiedcr.module.drivers.morpho.api.discovery;
using unifiedcr.module.drivers.morpho.api.interfaces;
using unifiedcr.module.drivers.morpho.models;

namespace unifiedcr.module.drivers.morpho
{
    public class MorphoFactory
    {
        // services
        private readonly ILogger<MorphoFactory> logger;
        private readonly IOptions<MorphoMsoOptions> msoOptions;
        private readonly IMessenger messenger;

        public MorphoFactory(ILogger<MorphoFactory> logger,
                             IOptions<MorphoMsoOptions> msoOptions,
                             IMessenger messenger)
        {
            this.logger = logger;
            this.msoOptions = msoOptions;
            this.messenger = messenger;
        }

        /// <summary>
        /// Reads "serial_number" from props, defaulting to "". A missing or empty value fails at
        /// once, before any kit object is built.
        /// </summary>
        internal ApiResult<IMorphoApi> CreateMorphoMsoApi(dralaria.primitives.dto.meta.Param[] props, Microsoft.Extensions.Localization.IStringLocalizer localizer)
        {
            var serialNumber = props.GetStringById("serial_number", "");

            if (string.IsNullOrEmpty(serialNumber))
            {
                return new ApiResult<IMorphoApi>(null, false, "Serial number is empty");
            }

            logger.LogDebug("Creating Morpho MSO api. SerialNumber: {0}", serialNumber);
            try
            {
                // Construction is the only step that can throw here; both catch blocks log and
                // fall through to the shared failure result below.
                IMorphoApi api = new MorphoMsoApi(logger, localizer, msoOptions, messenger, serialNumber);
                return new ApiResult<IMorphoApi>(api, true);
            }
            catch (Sagem.MorphoKit.MorphoKitException e)
            {
                logger.LogError(e, "MorphoKit error");
            }
            catch (Exception e)
            {
                logger.LogError(e, "MorphoApiFactory error");
            }
            return new ApiResult<IMorphoApi>(null, false, "Failed to create Morpho MSO api");
        }

        /// <summary>
        /// Each call creates a fresh AcquisitionDevice. Any exception from the kit propagates to
        /// the caller, unlike CreateMorphoMsoApi.
        /// </summary>
        internal ApiResult<IMorphoDiscovery> CreateMsoDiscovery()
        {
            logger.LogDebug("Creating Morpho MSO discovery");
            var device = new Sagem.MorphoKit.AcquisitionDevice();
            IMorphoDiscovery discovery = new MorphoMsoDiscovery(device, msoOptions, logger);
            return new ApiResult<IMorphoDiscovery>(discovery, true);
        }

    }
}

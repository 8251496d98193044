using dralaria.brivirio.module.interfaces;
using dralaria.primitives.service.interfaces;
using Microsoft.Extensions.Logging;
using AutoMapper;
using Microsoft.Extensions.Options;
using dralaria.brivirio.module.services.handlers;
using dralaria.brivirio.module.config;

namespace dralaria.brivirio.module.services.data_importer
{
    /// <summary>
    /// Base data importer class. 
    /// </summary>
    /// <remarks>
    /// The class provides basic constructor for all importers.
    /// The class provides properties:
    /// - DriverContext - device controllers hub;
    /// - Mapper - mapper between same objects;
    /// - Logger - generic logger of the importer
    /// 
    /// The class has static property LogID with EventId(4, "brivirio"). This ID should be as an EventId for logging events.
    /// 
    /// </remarks>
    internal abstract class BaseDataImporter<TIn, TOut> : IDataImporter<TIn, TOut>
    {
        private readonly DataService spr;
        private readonly IOptions<BrivirioOptions> brivirioOptions;
        private readonly IMapper mapper;
        private readonly IDriverContext driverContext;
        private readonly ILogger<BaseDataImporter<TIn, TOut>> logger;

        /// <summary>
        /// Implemented by each importer; asmName names the source of the data.
        /// </summary>
        public abstract ValueTask<TOut> Import(string asmName, TIn data, IContextBRIVIRIO context, CancellationToken token);

        protected BaseDataImporter(DataService spr, IOptions<BrivirioOptions> brivirioOptions, IMapper mapper, IDriverContext driverContext, ILogger<BaseDataImporter<TIn, TOut>> logger)
        {
            this.spr = spr;
            this.brivirioOptions = brivirioOptions;
            this.mapper = mapper;
            this.driverContext = driverContext;
            this.logger = logger;
        }

        /// <summary>
        /// Standard .net logging event Id
        /// </summary>
        protected static EventId LogID
        {
            get
            {
                // Same id as the handlers use, so importer and handler logs share one event id.
                return new EventId(4, "brivirio");
            }
        }

        /// <summary>
        /// Controllers hub object
        /// </summary>
        protected IDriverContext DriverContext => driverContext;
        /// <summary>
        /// Shared mapper for derived importers.
        /// </summary>
        protected IMapper Mapper => mapper;
        protected ILogger Logger => logger;
        protected DataService Spr => spr;
        /// <summary>
        /// Read on each access through IOptions.
        /// </summary>
        protected BrivirioOptions BrivirioOptions => brivirioOptions.Value;
    }
}

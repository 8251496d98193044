using System.Linq;
using System.Threading.Tasks;

using lorvevia.run.Protocol.Impl;

using ITV.Misc;

using SharpUtils;

namespace lorvevia.run.Intellect.Objects
{
    /// <summary>
    /// Cabinet block object, identified by its "_id" parameter.
    /// </summary>
    internal class Block : IntellectObjectBase
    {
        internal int Id
        {
            get
            {
                return ItvParams.GetParamAsInt32("_id");
            }
        }

        internal Block(Msg prms)
            : base(prms)
        {
        }

        /// <summary>
        /// Applies one block's slot states to the direct child slots whose Id matches.
        /// </summary>
        internal void SetState(IGrouping<int, KeyPlace> state)
        {
            foreach (var place in state)
            {
                FindAllChildren<Place>(c => c.Id == place.Place, false).ForEach(c => c.SetState(place));
            }
        }

        /// <summary>
        /// A log that names a slot goes to every matching slot at any depth. This method
        /// waits until all those slots finish.
        /// </summary>
        public override async Task ProcessLog(Log log)
        {
            if (log.KeyPlace != 0)
            {
                await Task.WhenAll(FindAllChildren<Place>(p => p.Id == log.KeyPlace, true).Select(p => p.ProcessLog(log)));
            }
            else
                await base.ProcessLog(log);
        }
    }
}

/*
 * Maps an event type and subtype pair to a text description, using a table loaded once from an
 * embedded JSON resource into a concurrent dictionary. GetAllDefinitions reads definitions from a
 * session to build a fresh table of the same shape, while GetDescription answers lookups from the
 * loaded one; both key their entries with getKey.
 */
namespace QuadeDor
{
    using CfgObjects;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading.Tasks;

    public class EventsDefinitionCache
    {
        public Dictionary<ulong, LNLEventSubtypeDefinition> Sync;

        public EventsDefinitionCache()
        {
            this.Sync = new Dictionary<ulong, LNLEventSubtypeDefinition>();
        }
    }

    internal class EventsDefinitionHelper
    {
        ConcurrentDictionary<ulong, LNLEventSubtypeDefinition> _sync;

        internal EventsDefinitionHelper()
        {
            // The resource bytes are decoded with the system default encoding and deserialized
            // into EventsDefinitionCache, whose Sync dictionary seeds the lookup table.
            string json = System.Text.Encoding.Default.GetString(lenelog_run.Properties.Resources.EventsDefinitionsCache);
            EventsDefinitionCache cache = Newtonsoft.Json.JsonConvert.DeserializeObject<EventsDefinitionCache>(json);
            _sync = new ConcurrentDictionary<ulong, LNLEventSubtypeDefinition>(cache.Sync);
            GC.Collect();
        }
        
        internal async Task<EventsDefinitionCache> GetAllDefinitions(IElrevexSession session)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            List <LNLEventType> eventTypes = await APIUtils.ReadElements<LNLEventType>(session, null);
            EventsDefinitionCache cache = new EventsDefinitionCache();
            foreach (var type in eventTypes)
            {
                List<LNLEventSubtypeDefinition> eventSubTypes = await APIUtils.ReadElements<LNLEventSubtypeDefinition>(session, null);
                // Entries are keyed by getKey, so a later definition with the same key replaces an
                // earlier one.
                eventSubTypes.ForEach(d => cache.Sync[getKey(d.TypeID, d.SubtypeID)] = d);
            }
            Trace.WriteLine($"lenelog: definitions time elapsed: m: {sw.ElapsedMilliseconds/1000/60}, s {sw.ElapsedMilliseconds / 1000}, ms {sw.ElapsedMilliseconds} ({sw.ElapsedTicks} ticks)");
            sw.Stop();
            return cache;
        }

        /// <summary>
        /// Shifts the type id above the low 24 bits, ORs in the subtype and casts the result to 32
        /// bits. For type 2 and subtype 5: 2 &lt;&lt; 24 = 33554432, and OR 5 gives 33554437.
        /// </summary>
        static UInt64 getKey(long typeId, long subTypeId)
        {
            return (UInt32)((typeId << 24) | subTypeId);
        }

        internal string GetDescription(long typeId, long subTypeId)
        {
            LNLEventSubtypeDefinition v;
            if(_sync.TryGetValue(getKey(typeId, subTypeId), out v))
                return v.Description;
            // A pair with no entry in the loaded table gets this quoted placeholder text instead
            // of null.
            return "'Unknown Event Definition'";
        }
    }
}

/*
 * Collects audit trail events from a SHIP Params node. The node's first child is taken as the
 * list, whatever its name, and each of that list's children becomes one SaltoDBAuditTrail.
 */
using System.Collections.Generic;
using System.Xml;

namespace Salto.Run.Types
{
    /// <summary>
    /// OUT object from SHIP with audit trail events
    /// </summary>
    public class OutAuditTrail
    {
        /// <summary>
        /// Audit trail list
        /// </summary>
        public const string TAG_AUDIT_TRAIL = "SaltoDBAuditTrail";

        /// <summary>
        /// Audit trail event
        /// </summary>
        public const string TAG_AUDIT_TRAIL_EVENT = "SaltoDBAuditTrailEvent";

        private List<SaltoDBAuditTrail> _events;
        public List<SaltoDBAuditTrail> Events
        {
            get { return _events; }
        }

        public OutAuditTrail()
        {
            _events = new List<SaltoDBAuditTrail>();
        }

        public OutAuditTrail(XmlNode prm) : this()
        {
            // A node with no children leaves the event list empty instead of failing.
            if (!prm.HasChildNodes)
                return; 

            foreach (XmlNode node in prm.ChildNodes[0].ChildNodes)
            {
                _events.Add(new SaltoDBAuditTrail(node));
            }
        }

        /// <summary>
        /// Reads the node the same way the node constructor does, but appends to the events already
        /// held, so two calls keep both batches.
        /// </summary>
        public void LoadFromXml(XmlNode prm)
        {
            if (!prm.HasChildNodes)
                return;

            foreach (XmlNode node in prm.ChildNodes[0].ChildNodes)
            {
                _events.Add(new SaltoDBAuditTrail(node));
            }
        }
    }
}

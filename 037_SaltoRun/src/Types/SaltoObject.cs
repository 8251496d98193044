/*
 * Base for objects mirrored between Intellect and Salto, each with an id and a name on both sides.
 * TryParse(Msg) fills the object from an Intellect message, and TryParse(XmlNode) fills it from
 * SHIP XML. The two Get methods produce the data for each side, and subclasses supply the element
 * names and the parsing.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using ITV.Misc;

namespace Salto.Run.Types
{
    internal abstract class SaltoObject
    {
        internal string SaltoId { get; set; }
        internal string IntellectId { get; set; }
        internal string SaltoName { get; set; }
        internal string IntellectName { get; set; }

        internal abstract string SaltoElementName
        {
            get;
        }

        internal abstract string SaltoIdParamName
        {
            get;
        }

        internal abstract string IntellectType
        {
            get;
        }

        /// <summary>
        /// Recieving events
        /// </summary>
        /// <param name="message"> </param>
        /// <returns> true if message was parsed, false otherwise </returns>
        internal bool TryParse(Msg message)
        {
            // A message of another source type is refused, e.g. only LEVEL messages fill an
            // AccessLevel; both ids are set before the subclass parsing runs.
            if (message.SourceType != IntellectType)
                return false;

            IntellectId = message.SourceId;
            SaltoId = message.GetParam("salto_id");

            ParseMessage(message);
            return true;
        }

		/// <summary>
		/// Recieving commands
		/// </summary>
		/// <param name="node"> </param>
		/// <returns> true if message was parsed for sure, false otherwise </returns>
        internal bool TryParse(XmlNode node)
        {
            if (node == null)
                return false;

            // Only XPath errors turn into false; any other exception from ParseXml reaches the
            // caller.
            try
            {
                ParseXml(node);
            }
            catch (XPathException){ return false; }
            return true;
        }

        protected abstract void ParseMessage(Msg message);
        protected abstract void ParseXml(XmlNode node);

        internal abstract Dictionary<string, string> GetIntellectParameters(bool useIntellectId);
        internal abstract IEnumerable<XElement> GetSaltoParameters();
    }
}
